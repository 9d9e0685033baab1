<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="ExamGrants.aspx.cs" Inherits="ExamGrants" Title="Exam Grants" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    function ExamGrantsOnLoad() {
        document.getElementById("divGrants").innerHTML = GetResponse(ExamGrants.FillExamGrants().response);
    }
    function _onSaveClick() {
        var payment = ExamCellPayment("txtDate", "ctl00_CapPlaceHolder_drpBank");
        if (payment == null) {
            return;
        }
        var res = ExamGrants.saveExamGrants.apply(null, payment.concat([document.getElementById("ctl00_CapPlaceHolder_drpReceivedFrom").value]));
        if (res.error) {
            setMessage(res.error);
            return;
        }
        setMessage(GetResponse(res.response) == "" ? "Grant saved successfully" : res.response);
        ExamGrantsOnLoad();
    }
</script>
<h3>Exam Cell Grants Received</h3>
<table cellpadding="2">
    <tr><td>Date (dd/mm/yyyy)</td><td><input type="text" id="txtDate" /></td></tr>
    <tr><td>Amount (Rs.)</td><td><input type="text" id="txtAmount" /></td></tr>
    <tr><td>Received From</td><td>
    <select id="drpReceivedFrom" runat="server">
        <option value="U" selected="selected">University</option>
        <option value="C">College</option>
    </select></td></tr>
    <tr><td>Payment by</td><td><select id="ddlPayMethod"><option value="CA">Cash</option><option value="DD">D.D.</option><option value="CH">Cheque</option></select></td></tr>
    <tr><td>Bank</td><td><select id="drpBank" runat="server"></select></td></tr>
    <tr><td>D.D./Cheque No</td><td><input type="text" id="txtDDNo" /></td></tr>
    <tr><td>Bank Branch</td><td><input type="text" id="txtBranch" /></td></tr>
    <tr><td>D.D./Cheque Date (dd/mm/yyyy)</td><td><input type="text" id="txtDDDate" /></td></tr>
    <tr><td>Towards</td><td><input type="text" id="txtNarration" /></td></tr>
    <tr><td></td><td><input type="button" value="Save" onclick="_onSaveClick()" /></td></tr>
</table>
<div id="divGrants"></div>
</asp:Content>
