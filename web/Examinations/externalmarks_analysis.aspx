<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="externalmarks_analysis.aspx.cs" Inherits="Examinations_externalmarks_analysis" Title="Results Analysis" %>
<%@ Register Src="~/CourseBatchControl.ascx" TagName="CourseBatchControl" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    var page = Examinations_externalmarks_analysis;
    function $v(id) { return document.getElementById(id).value; }
    function $t(id) { var s = document.getElementById(id); return s.selectedIndex < 0 ? "" : s.options[s.selectedIndex].text; }
    function _call(type, method, args) { return GetResponse(AjaxStub.call("/ajax/" + type + ".ashx?m=" + method, args).response); }
    function _course() { return parseInt($v("ctl00_CapPlaceHolder_CourseBatchControl1_ddlcourse"), 10); }
    function _batch() { return parseInt($v("ctl00_CapPlaceHolder_CourseBatchControl1_ddlbatch"), 10); }
    function _examSystem() { return _call("AjaxGeneral", "GetExamSystem", [_course()]) || "M"; }
    // The chosen branch, or every branch of the course.
    function _branchIds() {
        var s = document.getElementById("ddlBranch"), ids = [];
        for (var i = 1; i < s.options.length; i++) {
            if (s.value == "0" || s.value == s.options[i].value) ids.push(parseInt(s.options[i].value, 10));
        }
        return ids;
    }
    function _onBodyLoad() {
        $("#ctl00_CapPlaceHolder_CourseBatchControl1_ddlcourse").change(_onCourseChange);
        var year = new Date().getFullYear(), s = document.getElementById("ddlYear");
        for (var y = year; y >= year - 15; y--) s.options.add(new Option(y, y));
    }
    function _onCourseChange() {
        FillSelect(document.getElementById("ddlBranch"), _call("CourseBranchSemester", "GetBranches", [_course()]), "All");
        FillSelect(document.getElementById("ddlSemester"), _call("CourseBranchSemester", "GetSemesters", [_course()]));
        FillSelect(document.getElementById("ddlMarksSemester"), _call("CourseBranchSemester", "GetSemesters", [_course()]));
    }
    function _valid() {
        if (_course() <= 0 || _batch() <= 0 || $v("ddlSemester") == "0" || $v("ddlMarksSemester") == "0") {
            setMessage("Please select the course, batch, current semester and marks semester");
            return false;
        }
        setMessage("");
        return true;
    }
    function _show(answer) {
        var parts = answer.split("~");
        document.getElementById("divReport").innerHTML = parts[0];
        document.getElementById("divPopups").innerHTML = parts.length > 1 ? parts[1] : "";
    }
    function _onAnalysisClick() {
        if (!_valid()) return;
        if ($v("ddlBranch") == "0" || $v("ddlSection") == "0") {
            setMessage("Please select the branch and section");
            return;
        }
        _show(GetResponse(page.ShowAnalysis(_course(), parseInt($v("ddlBranch"), 10), parseInt($v("ddlSemester"), 10), parseInt($v("ddlMarksSemester"), 10),
            parseInt($v("ddlSection"), 10), $t("ddlMarksSemester"), $t("ddlSemester"), _batch()).response));
    }
    function _onSemesterAnalysisClick() {
        if (!_valid()) return;
        _show(GetResponse(page.ShowSemesterAnalysis(_course(), parseInt($v("ddlBranch"), 10), parseInt($v("ddlSemester"), 10), parseInt($v("ddlMarksSemester"), 10),
            parseInt($v("ddlSection"), 10), $t("ddlMarksSemester"), $t("ddlSemester"), _batch(), _branchIds(), _examSystem()).response));
    }
    function _onFacultyAnalysisClick() {
        if (!_valid()) return;
        var method = $v("ddlSection") == "0" ? page.ShowFacultyAnalysis_AllSections : page.ShowFacultyAnalysis;
        _show(GetResponse(method(_course(), parseInt($v("ddlBranch"), 10), parseInt($v("ddlSemester"), 10), parseInt($v("ddlMarksSemester"), 10),
            parseInt($v("ddlSection"), 10), $t("ddlMarksSemester"), $t("ddlSemester"), $t("ctl00_CapPlaceHolder_CourseBatchControl1_ddlcourse"),
            $t("ddlBranch"), true, _batch(), _examSystem()).response));
    }
    function _onAverageClick() {
        if (!_valid()) return;
        var ids = [], s = document.getElementById("ddlMarksSemester");
        for (var i = 1; i <= s.selectedIndex; i++) ids.push(s.options[i].value);
        _show(GetResponse(page.ShowAveragePercentAnalysis(_course(), parseInt($v("ddlBranch"), 10), parseInt($v("ddlSemester"), 10), $t("ddlMarksSemester"),
            ids, _batch(), parseInt($v("ddlSection"), 10), _branchIds(), _examSystem()).response));
    }
    function _showDetails(n, count) {
        if (count == 0) return;
        $("#divPopups > div").hide();
        $("#div" + n).show();
    }
    function _divClose(n) { $("#div" + n).hide(); }
    function _onImageClick(img) { $("#" + img.id.replace("img", "tr")).toggle(); }
    function _onCancelClick() { _show(""); }
    function _onEditClick() { $("#tblEdit").show(); }
    function _onCancelClick1() { $("#tblEdit").hide(); }
    function fillFaculty(select) {
        $(select).closest("tr").find("td[name='faculty']").html(GetResponse(page.LoadFaculty(parseInt(select.value, 10)).response));
    }
    function _onUpdateClick(att) {
        var facultyIds = [], subjectIds = [], faculty = [];
        $("#tblEdit tr").each(function () {
            var subject = $(this).find("td[name]").first().attr("name"), s = $(this).find("td[name='faculty'] select").get(0);
            if (subject == null || subject == "faculty") return;
            subjectIds.push(parseInt(subject, 10));
            facultyIds.push(s ? parseInt(s.value, 10) : 0);
            faculty.push(s && s.value != "0" ? s.options[s.selectedIndex].text : "-");
        });
        var message = GetResponse(page.SaveFAnalysis(_course(), parseInt($v("ddlBranch"), 10), parseInt($v("ddlMarksSemester"), 10), parseInt($v("ddlSemester"), 10),
            parseInt($v("ddlSection"), 10), _batch(), facultyIds, subjectIds, faculty).response);
        _onFacultyAnalysisClick();
        setMessage(message);
    }
    function _onCollegeAnalysisClick() {
        var s = document.getElementById("ctl00_CapPlaceHolder_CourseBatchControl1_ddlcourse"), ids = [], names = [];
        for (var i = 1; i < s.options.length; i++) { ids.push(parseInt(s.options[i].value, 10)); names.push(s.options[i].text); }
        document.getElementById("divCollege").innerHTML = GetResponse(page.ShowCollegeAnalysis(0, parseInt($v("ddlMonth"), 10), parseInt($v("ddlYear"), 10), ids, names).response);
        $("div[name='disemestervgraph']").each(function () { _drawGraph(this); });
        $("div[name='div_analysis']").tabs();
    }
    // Bars of total, passed, failed and pass % for each branch-section column of the semester's table.
    function _drawGraph(div) {
        var rows = document.getElementById(div.id.replace("divgraph_", "tblanalysis_")).rows, colours = ["#ffa64d", "#00cc99", "#ff6666", "#cc66ff"];
        var max = 1, html = "";
        for (var c = 1; c < rows[1].cells.length - 1; c++) max = Math.max(max, parseFloat(rows[1].cells[c].innerHTML));
        for (var c = 1; c < rows[0].cells.length - 1; c++) {
            html += "<div style='display:inline-block;margin:0 12px;text-align:center;vertical-align:bottom'>";
            for (var r = 1; r <= 4; r++) {
                var value = parseFloat(rows[r].cells[c].innerHTML), height = Math.round(150 * value / (r == 4 ? 100 : max));
                html += "<div title='" + value + "' style='display:inline-block;vertical-align:bottom;width:16px;height:" + height + "px;background-color:" + colours[r - 1] + "'></div>";
            }
            html += "<br/>" + rows[0].cells[c].innerHTML + "</div>";
        }
        div.innerHTML = html;
    }
</script>
<h3>University Results Analysis</h3>
<table cellpadding="2">
    <tr><td colspan="2"><uc1:CourseBatchControl ID="CourseBatchControl1" runat="server" /></td></tr>
    <tr><td>Branch</td><td><select id="ddlBranch"><option value="0">All</option></select></td></tr>
    <tr><td>Current Semester</td><td><select id="ddlSemester"><option value="0">-Select-</option></select></td></tr>
    <tr><td>Marks Semester</td><td><select id="ddlMarksSemester"><option value="0">-Select-</option></select></td></tr>
    <tr><td>Section</td><td><select id="ddlSection"><option value="0">All</option><option value="1">A</option><option value="2">B</option><option value="3">C</option><option value="4">D</option></select></td></tr>
    <tr><td></td><td>
        <input type="button" value="Section Analysis" onclick="_onAnalysisClick()" />
        <input type="button" value="All Branches and Sections" onclick="_onSemesterAnalysisClick()" />
        <input type="button" value="Subject / Faculty Analysis" onclick="_onFacultyAnalysisClick()" />
        <input type="button" value="Average % / CGPA" onclick="_onAverageClick()" />
    </td></tr>
</table>
<div id="divMessage"></div>
<div id="divReport"></div>
<div id="divPopups"></div>
<h3>College Results Analysis</h3>
<table cellpadding="2">
    <tr><td>Exam held in</td><td>
        <select id="ddlMonth"><option value="1">January</option><option value="2">February</option><option value="3">March</option><option value="4">April</option>
            <option value="5">May</option><option value="6">June</option><option value="7">July</option><option value="8">August</option><option value="9">September</option>
            <option value="10">October</option><option value="11">November</option><option value="12">December</option></select>
        <select id="ddlYear"></select>
        <input type="button" value="Show" onclick="_onCollegeAnalysisClick()" /></td></tr>
</table>
<div id="divCollege"></div>
</asp:Content>
