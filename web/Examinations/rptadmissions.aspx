<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="rptadmissions.aspx.cs" Inherits="Examinations_rptadmissions" Title="Untitled Page" %>
<%@ Register Src="~/reportHead.ascx" TagName="reportHead" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <asp:DropDownList ID="ddlBatch" runat="server">
    </asp:DropDownList>
</asp:Content>
