<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="ExamExpenditures.aspx.cs" Inherits="ExamExpenditures" Title="Expenditures" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <select id="drpPaidFrom" runat="server">
        <option value="U" selected="selected">University</option>
        <option value="C">College</option>
    </select>
    <select id="drpBank" runat="server">
    </select>
</asp:Content>
