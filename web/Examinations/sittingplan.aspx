<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="sittingplan.aspx.cs" Inherits="Examinations_sittingplan" Title="Sitting Plan" %>
<%@ Register Src="../CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<%@ Register Src="../reportHead.ascx" TagName="reportHead" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    var P = Examinations_sittingplan, cbs = "#ctl00_CapPlaceHolder_CourseBranchSemester1_";
    function OnBodyLoad() {
        _fillBranchSem();
    }
    // Sitting plan of one subject and room.
    function FillSubjects() {
        $("#divreport").html("");
        $("#divSubjects").html(GetResponse(P.FillSubjects($(cbs + "ctl02").val(), $(cbs + "ctl04").val(), $(cbs + "ctl03").val()).response));
    }
    function _onShowSittingPlan() {
        var subject = $("input[name=radSubject]:checked"), room = $("#ctl00_CapPlaceHolder_ddlRoom")[0];
        if (subject.length == 0 || room.selectedIndex == 0) { setMessage("Please select the subject and the room"); return; }
        setMessage("");
        var bench = $("#ctl00_CapPlaceHolder_ddlBenches")[0].options[room.selectedIndex], perBench = parseInt($("#ddlPerBench").val(), 10);
        $("#divreport").html(GetResponse(P.ShowSittingPlan($(cbs + "ctl02").val(), $(cbs + "ctl04").val(), $(cbs + "ctl03").val(), subject.val(),
            parseInt(room.value, 10) * perBench, bench.value, bench.text, perBench, $("#ddlStartSet").val(), $(cbs + "ctl02 option:selected").text(),
            $(cbs + "ctl04 option:selected").text(), $("#tdSubject_" + subject.attr("id").split("_")[1]).text(), room.options[room.selectedIndex].text,
            $(cbs + "ctl05").val()).response) + "<input type='button' value='Print' onclick='PrintReport(this)' />");
    }
    // Sitting plan reports from the exam registrations.
    function _fillBranchSem() {
        var res = GetResponse(P.GetCourseBranchSemData($("#ctl00_CapPlaceHolder_ddlCourse").val()).response);
        var data = res.substring(0, res.lastIndexOf("@")), branches = {}, semesters = {};
        var ddlBranch = $("#ddlRepBranch")[0], ddlSem = $("#ddlRepSemester")[0];
        ddlBranch.options.length = ddlSem.options.length = 0;
        if (res.substring(res.lastIndexOf("@") + 1) != "0") {
            ddlBranch.options.add(new Option("-All-", "0"));
            ddlSem.options.add(new Option("-All-", "-1"));
        }
        $.each(data.split("~"), function (i, row) {
            var f = row.split("\u00a7");
            if (f.length < 4) return;
            if (!branches[f[0]]) { branches[f[0]] = 1; ddlBranch.options.add(new Option(f[1], f[0])); }
            if (!semesters[f[2]]) { semesters[f[2]] = 1; ddlSem.options.add(new Option(f[3], f[2])); }
        });
    }
    function _onShowReport() {
        var plan = $("#ddlPlan").val(), examType = $("#ddlExamType").val(), from = $("#txtFromDate").val(), to = $("#txtToDate").val();
        var branchId = $("#ddlRepBranch").val(), sem = $("#ddlRepSemester").val(), no = parseInt($("#txtNo").val(), 10);
        var course = $("#ctl00_CapPlaceHolder_ddlCourse option:selected").text(), branch = $("#ddlRepBranch option:selected").text();
        var semester = $("#ddlRepSemester option:selected").text(), subject = $("#txtSubject").val(), random = $("#chkRandom")[0].checked, set = $("#ddlSet").val();
        if (from == "" || to == "" || !(no > 0)) { setMessage("Please enter the dates and the students per section"); return; }
        setMessage("");
        var res;
        if (plan == "R") res = P.ShowRoomPlan(branchId, sem, examType, from, to, no, course, branch, semester, random, set);
        else if (plan == "B") res = P.ShowBenchPlan(branchId, sem, examType, from, to, no, course, branch, semester);
        else if (plan == "C") res = P.ShowCustomPlan(branchId, sem, examType, from, to, course, branch, semester, subject, "", random, set);
        else if (plan == "S") res = P.ShowSubjectWisePlan(branchId, sem, examType, from, to, course, branch, semester, subject, "", random, set);
        else res = P.ShowElectivePlan(branchId, sem, examType, from, to, no, course, branch, semester, subject, "");
        var html = GetResponse(res.response) || res.error;
        $("#divreport").html("<div id='divSittingReport'>" + html.substring(0, html.lastIndexOf("@")));
        ResizeIFrame();
    }
</script>
<h3>Sitting Plan</h3>
<table cellpadding="2">
<tr><td valign="top">
    <b>One subject and room</b>
    <uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
    <div id="divSubjects"></div>
    <table cellpadding="2">
        <tr><td>Room</td><td><asp:DropDownList ID="ddlRoom" runat="server"></asp:DropDownList><asp:DropDownList ID="ddlBenches" runat="server"></asp:DropDownList></td></tr>
        <tr><td>Students per bench</td><td><select id="ddlPerBench"><option>1</option><option selected="selected">2</option><option>3</option></select></td></tr>
        <tr><td>First set</td><td><select id="ddlStartSet"><option>1</option><option>2</option><option>3</option><option>4</option></select></td></tr>
        <tr><td></td><td><input type="button" value="Show" onclick="_onShowSittingPlan()" /></td></tr>
    </table>
</td><td valign="top">
    <b>From registrations</b>
    <table cellpadding="2">
        <tr><td>Course</td><td><asp:DropDownList ID="ddlCourse" runat="server" onchange="_fillBranchSem()"></asp:DropDownList></td></tr>
        <tr><td>Branch</td><td><select id="ddlRepBranch"></select></td></tr>
        <tr><td>Registration semester</td><td><select id="ddlRepSemester"></select></td></tr>
        <tr><td>Exam</td><td><asp:DropDownList ID="ddlExam" runat="server"></asp:DropDownList></td></tr>
        <tr><td>Registered from / to (dd/mm/yyyy)</td><td><input type="text" id="txtFromDate" size="10" /> <input type="text" id="txtToDate" size="10" /></td></tr>
        <tr><td>Exam type</td><td><select id="ddlExamType"><option value="A">Regular &amp; Supply</option><option value="R">Regular</option><option value="S">Supply</option></select></td></tr>
        <tr><td>Plan</td><td><select id="ddlPlan"><option value="R">Room-wise</option><option value="B">Bench-wise</option><option value="C">Custom</option>
            <option value="S">Subject-wise</option><option value="E">Elective</option></select></td></tr>
        <tr><td>Students per section</td><td><input type="text" id="txtNo" size="4" value="2" /></td></tr>
        <tr><td>Subject (custom, subject-wise)</td><td><input type="text" id="txtSubject" /></td></tr>
        <tr><td>Hall sections</td><td><input type="checkbox" id="chkRandom" /> random, or set <select id="ddlSet"><option>1</option><option>2</option><option>3</option><option>4</option></select></td></tr>
        <tr><td></td><td><input type="button" value="Show" onclick="_onShowReport()" /></td></tr>
    </table>
</td></tr>
</table>
<div id="divreport"></div>
</asp:Content>
