<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ExamTypes.ascx.cs" Inherits="ExamTypes" %>
<select id="ddlExamType" runat="server"></select>
