<%@ Page Title="Invigilations Report" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    Inherits="Examinations_invigilationreport" Culture="auto:en-US" UICulture="auto:en-US" Codebehind="invigilationreport.aspx.cs" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">

    <table  cellspacing="0" cellpadding="4" class="mainTableWithBackground" style="width:40%">
        <tr>
            <td style="width: 40%" align="right">
                Department</td>
            <td style="width: 1%">
                :</td>
            <td align="left">
                <asp:DropDownList ID="ddlDepartment" runat="server" Width="125px">
                </asp:DropDownList>
            </td>
        </tr>
        <tr>
            <td style="width: 40%" align="right">
                Employee</td>
            <td style="width: 1%">
                :</td>
            <td align="left">
                <asp:DropDownList ID="ddlEmployee" runat="server" Width="125px">
                </asp:DropDownList>
            </td>
        </tr>
    </table>
    </asp:Content>
