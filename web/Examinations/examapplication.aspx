<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="examapplication.aspx.cs" Inherits="Examinations_examapplication"  Title="Untitled Page" %>
<%@ Register src="../CourseBranchSemester.ascx" tagname="CourseBranchSemester" tagprefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<link type="text/css" href="../css/ui.theme.css" rel="stylesheet" />
    <link type="text/css" href="../css/ui.core.css" rel="stylesheet" />
<link type="text/css" href="../css/ui.tabs.css" rel="stylesheet" />
    <script language="javascript" type="text/javascript">
        $(document).ready(function() {
            _onLoad();
            document.getElementById("ctl00_CapPlaceHolder_CourseBranchSemester1_ctl02").focus();
        });
    </script>
<uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
</asp:Content>
