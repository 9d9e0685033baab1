<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="rptregistrationsbyreceiptno.aspx.cs" Inherits="Examinations_rptregistrationsbyreceiptno" Title="Fee Collection" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    var cbs = "#ctl00_CapPlaceHolder_CourseBranchSemester1_";
    function _selected(id) {
        return $(cbs + id).val() > 0 ? $(cbs + id + " option:selected").text() : "All";
    }
    function _showReport() {
        document.getElementById("divreport").innerHTML = GetResponse(Examinations_rptregistrationsbyreceiptno.ShowRegistratiosnsReport(parseInt($(cbs + "ctl03").val()),
            parseInt($(cbs + "ctl04").val()), $("#ddlExamType").val(), $("#txtFromDate").val(), $("#txtToDate").val(), _selected("ctl02"), _selected("ctl03"), _selected("ctl04")).response);
    }
    function _showByEmployee() {
        var employee = $("#ddlemp").length > 0 ? parseInt($("#ddlemp").val()) : 0;
        document.getElementById("divreport").innerHTML = GetResponse(Examinations_rptregistrationsbyreceiptno.ShowRegistratiosnsReport_ByEmployee($("#ddlExamType").val(),
            $("#txtFromDate").val(), $("#txtToDate").val(), employee).response);
    }
    $(document).on("change", "#ddlemp", _showByEmployee);
</script>
<h3>Exam Fee Collection</h3>
<uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
<table cellpadding="2">
    <tr><td>Exam type</td><td><select id="ddlExamType"><option value="A">Regular &amp; Supply</option><option value="R">Regular</option><option value="S">Supply</option></select></td></tr>
    <tr><td>From</td><td><input type="text" id="txtFromDate" size="10" /> To <input type="text" id="txtToDate" size="10" /> (dd/mm/yyyy)</td></tr>
    <tr><td></td><td><input type="button" value="Show" onclick="_showReport()" /> <input type="button" value="By employee" onclick="_showByEmployee()" /></td></tr>
</table>
<div id="divreport"></div>
</asp:Content>
