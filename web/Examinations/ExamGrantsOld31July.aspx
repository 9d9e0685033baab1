<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="examgrantsold31July.aspx.cs" Inherits="ExamGrantsOld31July" Title="ExamGrantsOld31July" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    function ExamGrantsOnLoad() {
        document.getElementById("txtAmount").focus();
        $("#ctl00_CapPlaceHolder_txtDate").datepicker({ dateFormat: "dd/mm/yy" });
    }
    function _onSaveClick() {
        var payment = ExamCellPayment("ctl00_CapPlaceHolder_txtDate", "ctl00_CapPlaceHolder_drpBank");
        if (payment == null) {
            return;
        }
        var res = ExamGrantsOld31July.saveExamGrants.apply(null, payment.concat([document.getElementById("ctl00_CapPlaceHolder_drpReceivedFrom").value]));
        if (res.error) {
            setMessage(res.error);
            return;
        }
        document.getElementById("divReport").innerHTML = GetResponse(res.response);
        document.getElementById("btnPrint").style.display = res.response.indexOf("tblreport") >= 0 ? "" : "none";
    }
</script>
<h3>Exam Cell Grant Receipt</h3>
<table cellpadding="2">
    <tr><td>Received From</td><td>
    <select id="drpReceivedFrom" runat="server">
        <option value="U">University</option>
        <option value="C">College</option>
    </select> <input type="submit" value="Show Grants" /></td></tr>
    <tr><td>Date</td><td><input type="text" id="txtDate" runat="server" readonly="readonly" tabindex="-1" /></td></tr>
    <tr><td>Amount (Rs.)</td><td><input type="text" id="txtAmount" /></td></tr>
    <tr><td>Payment by</td><td><select id="ddlPayMethod"><option value="CA">Cash</option><option value="DD">D.D.</option><option value="CH">Cheque</option></select></td></tr>
    <tr><td>Bank</td><td><select id="drpBank" runat="server"></select></td></tr>
    <tr><td>D.D./Cheque No</td><td><input type="text" id="txtDDNo" /></td></tr>
    <tr><td>Bank Branch</td><td><input type="text" id="txtBranch" /></td></tr>
    <tr><td>D.D./Cheque Date (dd/mm/yyyy)</td><td><input type="text" id="txtDDDate" /></td></tr>
    <tr><td>Towards</td><td><input type="text" id="txtNarration" /></td></tr>
    <tr><td></td><td><input type="button" value="Save" onclick="_onSaveClick()" /> <input type="button" id="btnPrint" value="Print Receipt" style="display:none" onclick="PrintReport()" /></td></tr>
</table>
<div id="divReport"></div>
<asp:GridView ID="gvResults" runat="server" DataSourceID="sds" ShowFooter="true" CellPadding="4" GridLines="None"></asp:GridView>
<asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:CAPCon %>" ProviderName="Npgsql"
    SelectCommand="uspGetExamGrants" SelectCommandType="StoredProcedure">
    <SelectParameters>
        <asp:Parameter Name="ToDate" DefaultValue="0" />
        <asp:Parameter Name="FromDate" DefaultValue="01-01-1900" />
        <asp:ControlParameter Name="RecFrom" ControlID="drpReceivedFrom" PropertyName="Value" />
    </SelectParameters>
</asp:SqlDataSource>
</asp:Content>
