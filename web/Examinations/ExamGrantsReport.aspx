<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="ExamGrantsReport.aspx.cs" Inherits="ExamGrantsReport" Title="ExamGrantsReport" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    function _onShowClick() {
        var from = document.getElementById("txtFromDate").value, to = document.getElementById("txtToDate").value;
        if (from == "" || to == "") {
            setMessage("Please enter the from and to dates");
            return;
        }
        setMessage("");
        var res = ExamGrantsReport.ShowExamGrantsReport(from, to, document.getElementById("ctl00_CapPlaceHolder_ddlRecFrom").value);
        document.getElementById("divreport").innerHTML = res.error ? res.error : GetResponse(res.response);
    }
</script>
<h3>Exam Cell Grants Report</h3>
<table cellpadding="2">
    <tr><td>From (dd/mm/yyyy)</td><td><input type="text" id="txtFromDate" /></td><td>To</td><td><input type="text" id="txtToDate" /></td></tr>
    <tr><td>Received From</td><td>
    <asp:DropDownList ID="ddlRecFrom" runat="server">
        <asp:ListItem Value="B" Text="Both"></asp:ListItem>
        <asp:ListItem Value="U" Text="University"></asp:ListItem>
        <asp:ListItem Value="C" Text="College"></asp:ListItem>
    </asp:DropDownList></td><td></td><td><input type="button" value="Show" onclick="_onShowClick()" /></td></tr>
</table>
<div id="divreport"></div>
</asp:Content>
