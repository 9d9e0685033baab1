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
        function _onLoad() {
        }
        function OnBodyLoad() {
        }
        function _selected(id) {
            return document.getElementById("ctl00_CapPlaceHolder_CourseBranchSemester1_" + id).value;
        }
        function _fillRegulations() {
            $("#divRegulation").html(GetResponse(Examinations_examapplication.ShowRegulations(_selected("ctl02")).response));
            $("#ddlRegulation").change(RefreshApplication);
        }
        function RefreshApplication() {
            var regulation = $("#ddlRegulation").val();
            if (_selected("ctl02") == "0" || _selected("ctl03") == "0" || _selected("ctl04") == "0") {
                $("#divApplication").html("");
                return;
            }
            $("#divApplication").html("<h3>Examination Application</h3>" + GetResponse(Examinations_examapplication.GetSubjects(_selected("ctl02"), _selected("ctl03"), _selected("ctl04"),
                regulation == null || regulation == "-1" ? "" : regulation).response) + "<br/><input type='button' value='Print' onclick='PrintReport(this)' />");
        }
    </script>
<uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
Regulation <span id="divRegulation"></span>
<div id="divApplication"></div>
</asp:Content>
