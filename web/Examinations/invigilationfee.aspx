<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="invigilationfee.aspx.cs" Inherits="invigilationfee" Title="Invigilation Fee" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <table>
        <tr>
            <td>
                <asp:DropDownList ID="ddlCourse" runat="server" Width="125px" OnSelectedIndexChanged="ddlCourse_SelectedIndexChanged">
                </asp:DropDownList></td>
        </tr>
         <tr>
            <td align="right" style="width: 40%">
                Branch</td>
            <td style="width: 1%">
                :</td>
            <td>
                <asp:DropDownList ID="ddlBranch" runat="server" Width="125px">
                </asp:DropDownList></td>
        </tr>
    </table>
</asp:Content>
