<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="SeatingPlanReport.aspx.cs" Inherits="Examinations_SeatingPlanReport" Title="Seating Plan Print" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    function _onBodyLoad() {
        $("#txtDate").focus();
    }
    function _onShowClick() {
        var time = $("#ddlHour").val() + ":" + $("#ddlMinute").val() + " " + $("#ddlAm").val();
        $("#divReport").html(GetResponse(Examinations_SeatingPlanReport.showSeatingPlan($("#txtDate").val(), time, $("#ctl00_CapPlaceHolder_ddlRoom option:selected").text()).response));
    }
    function _onResetClick() {
        $("#divReport").html("");
    }
</script>
<h3>Seating Plan Print</h3>
<table cellpadding="2">
    <tr><td>Date (dd/mm/yyyy)</td><td><input type="text" id="txtDate" /></td></tr>
    <tr><td>Time</td><td><select id="ddlHour"><option>09</option><option selected="selected">10</option><option>11</option><option>12</option><option>01</option><option>02</option></select>
        <select id="ddlMinute"><option>00</option><option>30</option></select>
        <select id="ddlAm"><option>AM</option><option>PM</option></select></td></tr>
    <tr><td>Room</td><td><asp:DropDownList ID="ddlRoom" runat="server"></asp:DropDownList></td></tr>
    <tr><td></td><td><input type="button" value="Show" onclick="_onShowClick()" /></td></tr>
</table>
<div id="divReport"></div>
</asp:Content>
