<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="offlineexamregistration.aspx.cs" Inherits="Examinations_offlineexamregistration" Title="" %>

<%@ Register Src="~/WUCCourseBranch.ascx" TagName="wuccoursebranch" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">

<script language="javascript" type="text/javascript">
    $(document).ready(function() {
        _onWUCBodyLoad();
        setJqueryBrowseControl("<%=ctlFile.ClientID%>");
        document.getElementById("ctl00_CapPlaceHolder_WUCCourseBranch1_ctl02").focus();
    });
</script>

<table>
    <tr>
        <td style="width:40%" align="right"></td>
        <td style="width:4%"></td>
        <td align="left">
            <uc1:wuccoursebranch ID="WUCCourseBranch1" runat="server" />
    </td></tr>
    <tr>
        <td style="width:40%" align="right"></td>
        <td style="width:1%"></td>
        <td align="left"><asp:FileUpload ID="ctlFile" runat="server" />
        </td>
    </tr>
    
</table>
</asp:Content>
