<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="examoldreceipt.aspx.cs" Inherits="Examinations_examoldreceipt" Title="Fee Receipts" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    function _showReceipts() {
        document.getElementById("divPrint").innerHTML = "";
        document.getElementById("divReceipts").innerHTML = GetResponse(Examinations_examoldreceipt.GetDayRegistrations(document.getElementById("txtFromDate").value,
            document.getElementById("txtToDate").value, true, true).response);
    }
    function onReceiptPrintClick(receiptNo) {
        document.getElementById("divPrint").innerHTML = GetResponse(Examinations_examoldreceipt.PrintReceipt("" + receiptNo).response)
            + "<input type='button' value='Print' onclick='PrintReport(this)' /> <input type='button' value='Close' onclick=\"$('#divPrint').html('')\" />";
        $("#tblReport").show();
    }
    function onReceiptDeleteClick(receiptNo) {
        if (confirm("Do you want to delete receipt " + receiptNo + "?")) {
            setMessage(GetResponse(Examinations_examoldreceipt.DeleteReceipt(receiptNo).response));
            _showReceipts();
        }
    }
</script>
<h3>Exam Fee Receipts</h3>
From <input type="text" id="txtFromDate" size="10" /> To <input type="text" id="txtToDate" size="10" /> (dd/mm/yyyy)
<input type="button" value="Show" onclick="_showReceipts()" />
<div id="divReceipts"></div>
<div id="divPrint"></div>
</asp:Content>
