<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="rptadmissions.aspx.cs" Inherits="Examinations_rptadmissions" Title="Untitled Page" %>
<%@ Register Src="~/reportHead.ascx" TagName="reportHead" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    function ReportOnLoad() {
        document.getElementById("divreport").innerHTML = GetResponse(Examinations_rptadmissions.GetAsmissonsReport(parseInt(document.getElementById("<%=ddlBatch.ClientID%>").value)).response);
    }
    function OnCancelClick() {
        document.getElementById("divreport").innerHTML = "";
    }
</script>
    Academic year
    <asp:DropDownList ID="ddlBatch" runat="server" onchange="ReportOnLoad()">
    </asp:DropDownList>
<div id="divreport"></div>
</asp:Content>
