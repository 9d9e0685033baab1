<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="Examinations_examschedulebyrollno.aspx.cs" Inherits="Examinations_examschedulebyrollno" Title="My Exam Timetable" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    $(document).ready(function () {
        $("#divExams").html(GetResponse(Examinations_examschedulebyrollno.GetExamNames().response));
    });
    function _onShowClick() {
        if ($("#ddlExamName").val() == "0") {
            setMessage("Please select the exam");
            return;
        }
        setMessage("");
        divSchedule.innerHTML = GetResponse(Examinations_examschedulebyrollno.GetStudentExamSchedule($("#ddlExamName").val()).response);
    }
</script>
<h3>My Exam Timetable</h3>
<div id="divExams"></div>
<input type="button" value="Show" onclick="_onShowClick()" />
<div id="divSchedule"></div>
</asp:Content>
