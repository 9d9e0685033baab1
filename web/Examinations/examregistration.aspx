<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="examregistration.aspx.cs" Inherits="examregistration" Title="Registration" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
</asp:Content>
