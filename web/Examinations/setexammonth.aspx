<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="setexammonth.aspx.cs" Inherits="Examinations_setexammonth" Title="Exam Month and Year" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    $(document).ready(function () {
        showSemesters();
    });
    function showSemesters() {
        document.getElementById("divSemesters").innerHTML = Examinations_setexammonth.GetExamsMonth(parseInt($("#<%=ddlCourse.ClientID %>").val())).response;
    }
    // isEdit false: the form starts empty.
    function OnEditClick(isEdit) {
        if (!isEdit) {
            $("#ddlExamType, #ddlMonth, #<%=ddlYear.ClientID %>").prop("selectedIndex", 0);
        }
        $("#tblSetMonth").show();
    }
    function _onSaveClick() {
        var semIds = $("#tblSemesters input:checked").map(function () { return parseInt(this.value); }).get();
        var month = parseInt($("#ddlMonth").val()), year = parseInt($("#<%=ddlYear.ClientID %>").val());
        if (semIds.length == 0 || month == 0 || year == 0) {
            setMessage("Please tick the semesters and select the month and year");
            return;
        }
        setMessage(Examinations_setexammonth.SaveExamsMonth(semIds, $("#ddlExamType").val(), month, year).response);
        showSemesters();
    }
    function onDeleteEMonthClick(semId) {
        if (confirm("Do you want to delete the exams month of this semester?")) {
            setMessage(Examinations_setexammonth.DeleteEMonth(semId).response);
            showSemesters();
        }
    }
</script>
<h3>Exam Month and Year</h3>
Course <asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList>
<div id="divSemesters"></div>
<table id="tblSetMonth" cellpadding="2">
    <tr><td>Exam Type</td><td><select id="ddlExamType"><option value="R">Regular</option><option value="S">Supply</option></select></td></tr>
    <tr><td>Month</td><td><select id="ddlMonth"><option value="0">-Month-</option><option value="1">January</option><option value="2">February</option><option value="3">March</option>
        <option value="4">April</option><option value="5">May</option><option value="6">June</option><option value="7">July</option><option value="8">August</option>
        <option value="9">September</option><option value="10">October</option><option value="11">November</option><option value="12">December</option></select>
        <asp:DropDownList ID="ddlYear" runat="server"></asp:DropDownList></td></tr>
    <tr><td></td><td><input type="button" value="Save" onclick="_onSaveClick()" /></td></tr>
</table>
</asp:Content>
