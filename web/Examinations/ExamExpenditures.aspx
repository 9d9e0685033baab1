<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="ExamExpenditures.aspx.cs" Inherits="ExamExpenditures" Title="Expenditures" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    function ExamExpendituresLoad() {
        document.getElementById("txtDate").focus();
    }
    function _onSaveClick() {
        var payment = ExamCellPayment("txtDate", "ctl00_CapPlaceHolder_drpBank");
        if (payment == null) {
            return;
        }
        var paidTo = document.getElementById("txtPaidTo").value;
        if (paidTo.replace(/\s/g, "") == "") {
            setMessage("Please enter to whom it is paid");
            return;
        }
        var res = ExamExpenditures.saveExamExpenditure.apply(null, payment.concat([paidTo, document.getElementById("ctl00_CapPlaceHolder_drpPaidFrom").value]));
        if (res.error) {
            setMessage(res.error);
            return;
        }
        document.getElementById("divReport").innerHTML = GetResponse(res.response);
        document.getElementById("btnPrint").style.display = res.response.indexOf("tblReport") >= 0 ? "" : "none";
    }
</script>
<h3>Exam Cell Expenditure</h3>
<table cellpadding="2">
    <tr><td>Date (dd/mm/yyyy)</td><td><input type="text" id="txtDate" /></td></tr>
    <tr><td>Amount (Rs.)</td><td><input type="text" id="txtAmount" /></td></tr>
    <tr><td>Paid From</td><td>
    <select id="drpPaidFrom" runat="server">
        <option value="U" selected="selected">University</option>
        <option value="C">College</option>
    </select></td></tr>
    <tr><td>Paid To</td><td><input type="text" id="txtPaidTo" /></td></tr>
    <tr><td>Payment by</td><td><select id="ddlPayMethod"><option value="CA">Cash</option><option value="DD">D.D.</option><option value="CH">Cheque</option></select></td></tr>
    <tr><td>Bank</td><td>
    <select id="drpBank" runat="server">
    </select></td></tr>
    <tr><td>D.D./Cheque No</td><td><input type="text" id="txtDDNo" /></td></tr>
    <tr><td>Bank Branch</td><td><input type="text" id="txtBranch" /></td></tr>
    <tr><td>D.D./Cheque Date (dd/mm/yyyy)</td><td><input type="text" id="txtDDDate" /></td></tr>
    <tr><td>Towards</td><td><input type="text" id="txtNarration" /></td></tr>
    <tr><td></td><td><input type="button" value="Save" onclick="_onSaveClick()" /> <input type="button" id="btnPrint" value="Print Voucher" style="display:none" onclick="PrintReport()" /></td></tr>
</table>
<div id="divReport"></div>
</asp:Content>
