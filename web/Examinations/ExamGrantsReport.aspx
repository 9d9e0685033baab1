<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="ExamGrantsReport.aspx.cs" Inherits="ExamGrantsReport" Title="ExamGrantsReport" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <asp:DropDownList ID="ddlRecFrom" runat="server">
        <asp:ListItem Value="B" Text="Both"></asp:ListItem>
        <asp:ListItem Value="U" Text="University"></asp:ListItem>
        <asp:ListItem Value="C" Text="College"></asp:ListItem>
    </asp:DropDownList>
</asp:Content>
