<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WUCCourseBranch.ascx.cs" Inherits="WUCCourseBranch" %>
<script type="text/javascript">
    // The page runs it once loaded: the branches of the course shown.
    function _onWUCBodyLoad() {
        FillSelect(document.getElementById("<%=ctl03.ClientID%>"), CourseBranchSemester.GetBranches(document.getElementById("<%=ctl02.ClientID%>").value).response);
    }
</script>
Course <select id="ctl02" runat="server" onchange="_onWUCBodyLoad()"></select>
Branch <select id="ctl03" runat="server"></select>
