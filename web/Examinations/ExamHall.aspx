<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="Examinations_ExamHall.aspx.cs" Inherits="Examinations_ExamHall" Title="Exam Hall" %>
<%@ Register Src="../CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<%@ Register Src="../ExamTypes.ascx" TagName="ExamTypes" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    var cbs = "ctl00_CapPlaceHolder_ctlExamHall_";
    function ExamHallOnLoad() {
        _setCourseId();
    }
    function _setCourseId() {
        $("#divExamHall").html("");
    }
    function _onArrangeClick() {
        var roomId = $("#ctl00_CapPlaceHolder_ddlRoom").val(), examId = $("#ctl00_CapPlaceHolder_ctlExamTypes_ddlExamType").val();
        var courseId = $("#" + cbs + "ctl02").val(), branchId = $("#" + cbs + "ctl03").val(), semesterId = $("#" + cbs + "ctl04").val();
        if (roomId == "0" || courseId == "0" || branchId == "0" || semesterId == "0" || examId == "0") {
            setMessage("Please select the room, course, branch, semester and exam");
            return;
        }
        setMessage("");
        $("#divExamHall").html(GetResponse(Examinations_ExamHall.ArrangeStudents(roomId, courseId, branchId, semesterId, examId, $("#ddlPerBench").val(), true).response));
        $("#btnPrint").click(function () { PrintReport(this); });
    }
</script>
<h3>Exam Hall</h3>
<uc1:CourseBranchSemester ID="ctlExamHall" runat="server" />
<table cellpadding="2">
    <tr><td>Exam</td><td><uc1:ExamTypes ID="ctlExamTypes" runat="server" /></td></tr>
    <tr><td>Room</td><td><asp:DropDownList ID="ddlRoom" runat="server"></asp:DropDownList></td></tr>
    <tr><td>Students per bench</td><td><select id="ddlPerBench"><option>1</option><option selected="selected">2</option><option>3</option></select></td></tr>
    <tr><td></td><td><input type="button" id="btnArrange" value="Arrange" onclick="_onArrangeClick()" /></td></tr>
</table>
<div id="divExamHall"></div>
</asp:Content>
