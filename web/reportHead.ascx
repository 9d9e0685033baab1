<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="reportHead.ascx.cs" Inherits="reportHead" %>
<div id="divHead" runat="server"></div>
