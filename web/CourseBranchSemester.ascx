<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CourseBranchSemester.ascx.cs" Inherits="CourseBranchSemester" %>
<table cellpadding="2" cellspacing="0">
    <tr><td>Course</td><td><select id="ctl02" runat="server"></select></td></tr>
    <tr><td>Branch</td><td><select id="ctl03" runat="server"></select></td></tr>
    <tr><td>Semester</td><td><select id="ctl04" runat="server"></select></td></tr>
    <tr id="trSection" runat="server"><td>Section</td><td><select id="ctl05" runat="server"></select></td></tr>
</table>
