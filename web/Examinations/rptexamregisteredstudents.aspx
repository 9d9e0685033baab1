<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="rptexamregisteredstudents.aspx.cs" Inherits="rptexamregisteredstudents" Title="Registered Students" %>
<%@ Register Src="~/reportHead.ascx" TagName="reportHead" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    function ShowReport() {
        document.getElementById("divreport").innerHTML = GetResponse(rptexamregisteredstudents.ShowRegistredStudents().response);
    }
</script>
<div id="tblReport">
<uc1:reportHead ID="ReportHead1" runat="server" RType="STUDENTS REGISTERED FOR THE EXAMINATIONS" />
<div id="divreport"></div>
<input type="button" value="Print" onclick="PrintReport(this)" />
</div>
</asp:Content>
