<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="progressreport.aspx.cs" Inherits="Academics_progressreport" Title="Progress Report" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    function _cbs(id) {
        return document.getElementById("ctl00_CapPlaceHolder_CourseBranchSemester1_" + id);
    }
    function _text(select) {
        return select.options[select.selectedIndex].text;
    }
    function _onBodyLoad() {
        _fillExamTypes();
    }
    function _onCancelClick() {
        document.getElementById("divReport").innerHTML = "";
    }
    function _fillExamTypes() {
        document.getElementById("divExams").innerHTML = GetResponse(Academics_progressreport.FillExamNames(_cbs("ctl02").value, _cbs("ctl04").value).response);
    }
    function _onShowClick() {
        var exam = document.getElementById("ddlExam");
        if (_cbs("ctl02").value == 0 || _cbs("ctl03").value == 0 || _cbs("ctl04").value == 0 || exam.value == 0) {
            setMessage("Please select the course, branch, semester and exam");
            return;
        }
        setMessage("");
        document.getElementById("divReport").innerHTML = GetResponse(Academics_progressreport.GenerateProgressReport(_cbs("ctl02").value, _cbs("ctl03").value,
            _cbs("ctl04").value, _cbs("ctl05").value, exam.value, _text(_cbs("ctl04")), _text(_cbs("ctl03")), _text(exam), true).response);
    }
</script>
<h3>Internal Progress Report</h3>
<uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" IsShowSection="true" />
<table cellpadding="2" cellspacing="0">
    <tr><td>Exam</td><td><div id="divExams"></div></td></tr>
    <tr><td></td><td><input type="button" value="Show" onclick="_onShowClick()" /></td></tr>
</table>
<div id="divReport"></div>
</asp:Content>
