<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="extprogressreport.aspx.cs" Inherits="Examinations_extprogressreport" Title="Progress Letters" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    var cbs = "ctl00_CapPlaceHolder_CourseBranchSemester1_";
    function _value(id) { return document.getElementById(id).value; }
    function _id(id) { return parseInt(_value(id)) || 0; }
    function _text(id) { var s = document.getElementById(id); return s.selectedIndex < 0 ? "" : s.options[s.selectedIndex].text; }
    function _onCourseChange() {
        _onCancelClick();
        FillSelect(document.getElementById("ddlBatch"), GetResponse(AjaxGeneral.GetBatches(_id(cbs + "ctl02")).response));
    }
    function _showStudents() {
        _onCancelClick();
        var rollNo = _value("txtRollNo").replace(/^\s+|\s+$/g, "");
        if (rollNo == "" && (_id(cbs + "ctl02") == 0 || _id(cbs + "ctl03") == 0 || _id("ddlBatch") == 0)) {
            setMessage("Please select the course, branch and batch, or enter a roll number");
            return;
        }
        setMessage("");
        // A roll number finds the student's own class (course 0).
        var res = rollNo != "" ? Examinations_extprogressreport.ShowStudentsList(0, 0, 0, 0, rollNo)
            : Examinations_extprogressreport.ShowStudentsList(_id(cbs + "ctl02"), _id(cbs + "ctl03"), _id("ddlBatch"), _id(cbs + "ctl05"), rollNo);
        document.getElementById("divStudents").innerHTML = res.error ? res.error : GetResponse(res.response);
    }
    // The class as picked above, or, for one roll number, as the list tells it (hdnvalues).
    function _classOf() {
        var hdn = document.getElementById("hdnvalues");
        if (hdn != null && _value("txtRollNo") != "") {
            var v = hdn.value.split("~");
            return { course: v[0], branch: v[1], batch: v[2], courseName: v[3], branchName: v[4], semester: 0, section: 0 };
        }
        return { course: _id(cbs + "ctl02"), branch: _id(cbs + "ctl03"), batch: _id("ddlBatch"), courseName: _text(cbs + "ctl02"),
            branchName: _text(cbs + "ctl03"), semester: _id(cbs + "ctl04"), section: _id(cbs + "ctl05") };
    }
    function _generateProgressreport() {
        var c = _classOf(), ids = [], rolls = [], names = [], genders = [], addresses = [], semIds = [], semNames = [];
        var rows = document.getElementById("tblStudents").rows;
        for (var i = 1; i < rows.length; i++) {
            if (!rows[i].cells[1].getElementsByTagName("input")[0].checked) continue;
            ids.push(parseInt(rows[i].cells[2].title));
            rolls.push($(rows[i].cells[2]).text());
            names.push($(rows[i].cells[3]).text());
            genders.push(rows[i].cells[3].title);
        }
        if (ids.length == 0) {
            setMessage("Please select the students");
            return;
        }
        var marksSem = _value("ddlMarksSem"), marksSemName = _text("ddlMarksSem");
        var options = document.getElementById("ddlMarksSem").options;
        for (var i = 1; i < options.length; i++) {
            if (marksSem == -1 || options[i].value == marksSem) {
                semIds.push(parseInt(options[i].value));
                semNames.push(options[i].text);
            }
        }
        var type = _value("ddlReportType"), res;
        setMessage("");
        if (type == "P") {
            res = Examinations_extprogressreport.GenerateExternalProgressReport_PDF(c.course, c.branch, -1, c.section, ids, semIds, semNames, c.batch,
                c.courseName, c.branchName, c.courseName + " " + document.getElementById("ddlMarksSem").name, marksSem);
            if (GetResponse(res.response) == "success") {
                setMessage("The result summary sheets are ready: <a href='DownloadFile.ashx'>download the PDF</a>");
                window.location.href = "DownloadFile.ashx";
            } else {
                setMessage(res.error ? res.error : res.response);
            }
            return;
        }
        if (type == "R") {
            if (marksSem == -1) {
                setMessage("Please select the marks semester");
                return;
            }
            res = Examinations_extprogressreport.ShowProgressReport(ids[0], <%= Session["ExaminationYearChartID"] ?? 0 %>, marksSemName, marksSem);
            document.getElementById("divreport").innerHTML = res.error ? res.error : GetResponse(res.response).split("@")[0];
            return;
        }
        for (var i = 0; i < rolls.length; i++) {
            var address = GetResponse(AjaxGeneral.GetParentsAddress(rolls[i]).response);
            addresses.push(address != null && address.Rows.length > 0 ? address.Rows[0].parentsaddress : "");
        }
        if (marksSem == -1 && type == "L") {
            res = Examinations_extprogressreport.GenerateExternalProgressReport_AllSemesters(c.course, c.branch, c.semester, c.section,
                ids, rolls, names, genders, addresses, semIds, semNames, c.batch);
        } else if (marksSem == -1) {
            setMessage("Please select the marks semester");
            return;
        } else {
            res = Examinations_extprogressreport[type == "O" ? "GenerateExternalProgressReport_Old" : "GenerateExternalProgressReport"](c.course, c.branch,
                c.semester, marksSem, marksSemName, c.section, ids, rolls, names, genders, addresses);
        }
        document.getElementById("divreport").innerHTML = res.error ? res.error : GetResponse(res.response);
    }
    function _onCancelClick() {
        document.getElementById("divreport").innerHTML = "";
    }
</script>
<h3>Progress Letters to Parents</h3>
<table cellpadding="2">
    <tr><td colspan="2"><uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" IsShowSection="true" CourseMethods="_onCourseChange();" BranchMethods="_onCancelClick();" /></td></tr>
    <tr><td>Batch</td><td><select id="ddlBatch"><option value="0">-Select-</option></select></td></tr>
    <tr><td>or Roll No</td><td><input type="text" id="txtRollNo" maxlength="20" /></td></tr>
    <tr><td>Report</td><td><select id="ddlReportType">
        <option value="L">Letter to parents</option>
        <option value="O">Letter to parents (old marks layout)</option>
        <option value="P">Result summary sheet (PDF)</option>
        <option value="R">Progress report of the exam-year chart (first student)</option>
    </select></td></tr>
    <tr><td></td><td><input type="button" value="Show Students" onclick="_showStudents()" /></td></tr>
</table>
<div id="divMessage"></div>
<div id="divStudents"></div>
<div id="divreport"></div>
</asp:Content>
