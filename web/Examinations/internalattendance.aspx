<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="internalattendance.aspx.cs" Inherits="Examinations_internalattendance" Title="Internal Attendance" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    function _value(id) {
        var select = document.getElementById(id);
        return select == null ? 0 : select.value;
    }
    function _cbs(id) {
        return _value("ctl00_CapPlaceHolder_CourseBranchSemester1_" + id);
    }
    function _onBodyLoad() {
        _onReset();
    }
    function _fillSubjects() {
        document.getElementById("divSubjects").innerHTML = GetResponse(Examinations_internalattendance.FillSubjects(_cbs("ctl02"), _cbs("ctl03"), _cbs("ctl04")).response);
        _onReset();
    }
    function _fillExams() {
        document.getElementById("divExams").innerHTML = GetResponse(Examinations_internalattendance.FillExamTypes(_cbs("ctl02"), _cbs("ctl04")).response);
        _onReset();
    }
    function _onReset() {
        document.getElementById("divList").innerHTML = "";
        document.getElementById("trDate").style.display = "none";
    }
    function _onShowClick() {
        if (_value("ddlExam") == 0 || _value("ddlSubject") == 0 || _cbs("ctl05") == 0) {
            setMessage("Please select the exam, subject and section");
            return;
        }
        setMessage("");
        document.getElementById("divList").innerHTML = GetResponse(Examinations_internalattendance.ShowStudentsList(_cbs("ctl03"), _cbs("ctl04"), _value("ddlExam"), _value("ddlSubject"), _cbs("ctl05")).response);
        var list = document.getElementById("tblList");
        if (list != null) {
            var date = list.title.split("|")[1];
            document.getElementById("txtDate").value = date == "-" ? "" : date;
            document.getElementById("trDate").style.display = "";
        }
    }
    function _changeRowColor(tableId, rowIndex, box) {
        document.getElementById(tableId).rows[rowIndex].style.backgroundColor = box.checked ? "#ffdddd" : "";
    }
    function _onSaveClick() {
        var date = document.getElementById("txtDate").value;
        if (date.replace(/\s/g, "") == "") {
            setMessage("Please enter the date of the exam (dd/mm/yyyy)");
            return;
        }
        var list = document.getElementById("tblList");
        var boxes = list.getElementsByTagName("input"), students = [];
        for (var i = 0; i < boxes.length; i++) {
            if (boxes[i].type == "checkbox" && boxes[i].checked) {
                students.push(parseInt(boxes[i].title));
            }
        }
        var result = Examinations_internalattendance.SaveInternalAttendance(parseInt(list.title.split("|")[0]), date, _value("ddlExam"), _value("ddlSubject"), _cbs("ctl05"), students);
        if (result.error) {
            setMessage(result.error);
            return;
        }
        _onShowClick();
        setMessage(GetResponse(result.response));
    }
</script>
<h3>Internal Exam Attendance</h3>
<uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" IsShowSection="true" />
<table cellpadding="2" cellspacing="0">
    <tr><td>Exam</td><td><div id="divExams"></div></td></tr>
    <tr><td>Subject</td><td><div id="divSubjects"></div></td></tr>
    <tr><td></td><td><input type="button" value="Show" onclick="_onShowClick()" /></td></tr>
    <tr id="trDate"><td>Date of exam</td><td><input type="text" id="txtDate" maxlength="10" /> (dd/mm/yyyy)</td></tr>
</table>
<div id="divList"></div>
</asp:Content>
