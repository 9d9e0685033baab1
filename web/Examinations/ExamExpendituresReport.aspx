<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="ExamExpendituresReport.aspx.cs" Inherits="ExamExpendituresReport" Title="Expenditure Report" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    function _onShowClick() {
        var from = document.getElementById("txtFromDate").value, to = document.getElementById("txtToDate").value;
        if (from == "" || to == "") {
            setMessage("Please enter the from and to dates");
            return;
        }
        setMessage("");
        var res = ExamExpendituresReport.ShowExamExpenditureReport(from, to, document.getElementById("ctl00_CapPlaceHolder_ddlPaidFrom").value);
        document.getElementById("divreport").innerHTML = res.error ? res.error : GetResponse(res.response);
    }
</script>
<h3>Exam Cell Expenditure Report</h3>
<table cellpadding="2">
    <tr><td>From (dd/mm/yyyy)</td><td><input type="text" id="txtFromDate" /></td><td>To</td><td><input type="text" id="txtToDate" /></td></tr>
    <tr><td>Paid From</td><td>
    <asp:DropDownList ID="ddlPaidFrom" runat="server">
        <asp:ListItem Value="B" Text="Both"></asp:ListItem>
        <asp:ListItem Value="U" Text="University"></asp:ListItem>
        <asp:ListItem Value="C" Text="College"></asp:ListItem>
    </asp:DropDownList></td><td></td><td><input type="button" value="Show" onclick="_onShowClick()" /></td></tr>
</table>
<div id="divreport"></div>
</asp:Content>
