<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="coursebatchcontrol.cs" Inherits="coursebatchcontrol" %>
<table cellpadding="2" cellspacing="0">
    <tr id="trddlcourse" runat="server">
        <td>Course</td>
        <td><asp:DropDownList ID="ddlcourse" runat="server" AppendDataBoundItems="true" DataSourceID="sdsCourses" DataTextField="CourseName" DataValueField="CourseId"></asp:DropDownList></td>
    </tr>
    <tr id="trddlbatch" runat="server">
        <td>Batch</td>
        <td><asp:DropDownList ID="ddlbatch" runat="server" AppendDataBoundItems="true" DataSourceID="sdsBatches" DataTextField="BatchName" DataValueField="BatchId"></asp:DropDownList></td>
    </tr>
</table>
<asp:SqlDataSource ID="sdsCourses" runat="server" ConnectionString="<%$ ConnectionStrings:CAPCon %>" ProviderName="Npgsql"
    SelectCommand="SELECT CourseId, CourseName FROM tblCourses ORDER BY CourseId"></asp:SqlDataSource>
<asp:SqlDataSource ID="sdsBatches" runat="server" ConnectionString="<%$ ConnectionStrings:CAPCon %>" ProviderName="Npgsql"
    SelectCommand="SELECT BatchId, BatchName FROM tblBatches ORDER BY BatchName"></asp:SqlDataSource>
