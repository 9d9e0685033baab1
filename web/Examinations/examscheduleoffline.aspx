<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="Examinations_examscheduleoffline.aspx.cs" Inherits="Examinations_examscheduleoffline" Title="Exam Timetable Import" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    function _onBodyLoad() {
        _fillSemesters();
    }
    function _courseId() {
        return document.getElementById("<%= ddlCourse.ClientID %>").value;
    }
    function _fillSemesters() {
        var html = GetResponse(Examinations_examscheduleoffline.LoadSemesterAndBranch(_courseId()).response);
        $("#divBranch").html(html[0]);
        $("#divSemester").html(html[1]);
        $("#divRegulation").html(GetResponse(Examinations_examscheduleoffline.ShowRegulations(_courseId()).response));
        _fillInternalExams();
    }
    function _fillInternalExams() {
        $("#divExam").html(GetResponse(Examinations_examscheduleoffline.LoadExams(_courseId(), $("#ddlSemester").val()).response));
    }
    function _onImportClick() {
        var file = document.getElementById("fileSheet");
        if ($("#ddlBranch").val() == "0" || $("#ddlSemester").val() == "-1" || $("#ddlExam").val() == "0") {
            setMessage("Please select the branch, semester and exam");
            return;
        }
        if ($("#txtFromTime").val() == "" || $("#txtToTime").val() == "" || file.value == "" || $("#txtSheet").val() == "") {
            setMessage("Please enter the time and the sheet name, and choose the .xls file");
            return;
        }
        // The page saves the chosen file under TempPhotos for the import to read.
        var upload = new XMLHttpRequest();
        upload.open("POST", window.location.href, false);
        upload.send(new FormData(document.forms[0]));
        var name = file.value, extension = name.substring(name.lastIndexOf("."));
        var regulation = $("#ddlRegulation").val() == "-1" ? "" : $("#ddlRegulation").val();
        var res = Examinations_examscheduleoffline.ImportExamSchedule(_courseId(), $("#ddlBranch").val(), $("#ddlSemester").val(), $("#ddlExam").val(),
            regulation, $("#txtFromTime").val(), $("#txtToTime").val(), $("#txtSheet").val(), extension);
        var result = res.error || GetResponse(res.response);
        setMessage(result == "" ? "Exam schedule imported successfully" : result);
    }
</script>
<h3>Exam Timetable Import</h3>
<table cellpadding="2">
    <tr><td>Course</td><td><asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList></td></tr>
    <tr><td>Branch</td><td><div id="divBranch"></div></td></tr>
    <tr><td>Semester</td><td><div id="divSemester"></div></td></tr>
    <tr><td>Regulation</td><td><div id="divRegulation"></div></td></tr>
    <tr><td>Exam</td><td><div id="divExam"></div></td></tr>
    <tr><td>Time</td><td><input type="text" id="txtFromTime" size="8" /> to <input type="text" id="txtToTime" size="8" /> (hh:mm)</td></tr>
    <tr><td>Excel file (.xls)</td><td><input type="file" id="fileSheet" name="fileSheet" accept=".xls" /></td></tr>
    <tr><td>Sheet name</td><td><input type="text" id="txtSheet" value="Sheet1" /> (columns: exam date, subject code)</td></tr>
    <tr><td></td><td><input type="button" value="Import" onclick="_onImportClick()" /></td></tr>
</table>
</asp:Content>
