<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="Examinations_rptpreviousinternalmarks.aspx.cs" Inherits="Examinations_rptpreviousinternalmarks" Title="Previous Internal Marks" %>
<%@ Register Src="~/CourseBatchControl.ascx" TagName="CourseBatchControl" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    // The branches and semesters of a course come from the selector control's Ajax methods.
    var CourseBranchSemester = {
        GetBranches: function () { return AjaxStub.call("/ajax/CourseBranchSemester.ashx?m=GetBranches", arguments); },
        GetSemesters: function () { return AjaxStub.call("/ajax/CourseBranchSemester.ashx?m=GetSemesters", arguments); }
    };
    var courseId = "ctl00_CapPlaceHolder_CourseBatchControl1_ddlcourse";
    $(function () {
        $("#" + courseId).change(function () {
            CourseBranchSemester_OnCourseChange(courseId, "ddlBranch", "ddlPresentSemester");
            $("#ddlMarksSemester").html($("#ddlPresentSemester").html());
            $("#divreport").html("");
        });
    });
    function _onShowClick() {
        var batch = document.getElementById("ctl00_CapPlaceHolder_CourseBatchControl1_ddlbatch").value;
        var branch = $("#ddlBranch").val(), present = $("#ddlPresentSemester").val(), marks = $("#ddlMarksSemester").val();
        if ($("#" + courseId).val() == 0 || batch == 0 || branch == 0 || present == 0 || marks == 0) {
            setMessage("Please select the course, batch, branch and semesters");
            return;
        }
        setMessage("");
        $("#divreport").html(GetResponse(Examinations_rptpreviousinternalmarks.ShowPreviousInternalMarks($("#" + courseId).val(), branch, present, marks, batch,
            $("#txtReportHead").val(), document.getElementById("ctl00_CapPlaceHolder_ddlSection").value).response));
        ResizeIFrame();
    }
</script>
<h3>Previous Internal Marks</h3>
<uc1:CourseBatchControl ID="CourseBatchControl1" runat="server" />
<table cellpadding="2" cellspacing="0">
    <tr><td>Branch</td><td><select id="ddlBranch"><option value="0">-Select-</option></select></td></tr>
    <tr><td>Present semester</td><td><select id="ddlPresentSemester"><option value="0">-Select-</option></select></td></tr>
    <tr><td>Marks of semester</td><td><select id="ddlMarksSemester"><option value="0">-Select-</option></select></td></tr>
    <tr><td>Section</td><td><asp:DropDownList ID="ddlSection" runat="server" AppendDataBoundItems="true" DataSourceID="sdsSections" DataTextField="SectionName" DataValueField="SectionId">
        <asp:ListItem Value="0">-All-</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>Report head</td><td><input type="text" id="txtReportHead" value="PREVIOUS INTERNAL MARKS" size="40" /></td></tr>
    <tr><td></td><td><input type="button" value="Show" onclick="_onShowClick()" /></td></tr>
</table>
<asp:SqlDataSource ID="sdsSections" runat="server" ConnectionString="<%$ ConnectionStrings:CAPCon %>" ProviderName="Npgsql"
    SelectCommand="SELECT SectionId, SectionName FROM tblSections ORDER BY SectionName"></asp:SqlDataSource>
<div id="divreport"></div>
</asp:Content>
