<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="offlineexamregistration.aspx.cs" Inherits="Examinations_offlineexamregistration" Title="" %>

<%@ Register Src="~/WUCCourseBranch.ascx" TagName="wuccoursebranch" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">

<script language="javascript" type="text/javascript">
    $(document).ready(function() {
        _onWUCBodyLoad();
        setJqueryBrowseControl("<%=ctlFile.ClientID%>");
        document.getElementById("ctl00_CapPlaceHolder_WUCCourseBranch1_ctl02").focus();
    });
    // Uploads the chosen sheet into TempPhotos (a postback of the form), then imports the rows of the named sheet.
    function _onImportClick() {
        var file = document.getElementById("<%=ctlFile.ClientID%>").files[0];
        if (file == null) {
            setMessage("Please choose the .xls file");
            return;
        }
        var request = new XMLHttpRequest();
        request.open("POST", window.location.href, false);
        request.send(new FormData(document.forms[0]));
        setMessage(GetResponse(Examinations_offlineexamregistration.ImportExamRegistrations(file.name, document.getElementById("txtSheetName").value).response));
    }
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
    <tr>
        <td align="right">Sheet name</td>
        <td></td>
        <td align="left"><input type="text" id="txtSheetName" value="Sheet1" /> <input type="button" value="Import" onclick="_onImportClick()" /></td>
    </tr>
    
</table>
</asp:Content>
