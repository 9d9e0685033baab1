<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="Examinations_examschedule.aspx.cs" Inherits="Examinations_examschedule" Title="Exam Timetable" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    function _onBodyLoad() {
        $("#txtDate").datepicker({ dateFormat: "dd/mm/yy" });
        _fillExams();
    }
    function _courseId() {
        return document.getElementById("<%= ddlCourse.ClientID %>").value;
    }
    function _value(id, empty) {
        var e = document.getElementById(id);
        return (e == null || e.value == empty) ? "" : e.value;
    }
    function _loadSemesters() {
        var html = GetResponse(Examinations_examschedule.LoadSemesterAndBranch(_courseId()).response).split("~");
        $("#divBranch").html(html[0]);
        $("#divSemester").html(html.length > 1 ? html[1] : "");
        $("#divRegulation").html(GetResponse(Examinations_examschedule.ShowRegulations(_courseId()).response));
        $("#ddlRegulation").change(_loadSubjects);
        _fillSections(document.getElementById("ddlBranch"));
        $("#divSubjects").html("");
    }
    function _fillExams() {
        $("#divExam").html(GetResponse(Examinations_examschedule.LoadExams(_courseId(), 0).response));
    }
    // The branch option's title lists its sections as "SectionId:Name,...".
    function _fillSections(branch) {
        var select = document.getElementById("ddlSection");
        select.options.length = 0;
        select.options.add(new Option("-All-", "0"));
        var title = branch == null || branch.selectedIndex < 0 ? "" : branch.options[branch.selectedIndex].title;
        $.each(title == "" ? [] : title.split(","), function (i, s) {
            select.options.add(new Option(s.split(":")[1], s.split(":")[0]));
        });
        _loadSubjects();
    }
    function _loadSubjects() {
        if (_value("ddlBranch", "0") == "" || _value("ddlSemester", "0") == "") {
            $("#divSubjects").html("");
            return;
        }
        $("#divSubjects").html(GetResponse(Examinations_examschedule.LoadSubjects(_courseId(), _value("ddlBranch"), _value("ddlSemester"), _value("ddlRegulation", "0")).response));
    }
    function _showSchedule() {
        if (_value("ddlExam") == "" || _value("txtDate") == "" || _value("txtFromTime") == "" || _value("txtToTime") == "") {
            setMessage("Please select the exam and enter the date and time");
            return;
        }
        setMessage("");
        $("#divSchedule").html(GetResponse(Examinations_examschedule.ShowExamSchedule(_value("ddlExam"), _value("txtDate"), _value("txtFromTime"), _value("txtToTime"), _value("ddlRegulation", "0")).response));
    }
    function _onAddClick() {
        var table = document.getElementById("tblSubjects");
        var subject = document.getElementById("ddlSubject");
        if (table == null) {
            setMessage("Please show the slot first");
            return;
        }
        if (subject.value == "0") {
            setMessage("Please select the subject");
            return;
        }
        var section = _value("ddlSection", "0");
        var row = table.insertRow(-1);
        var cells = [$("#<%= ddlCourse.ClientID %> option:selected").text(), $("#ddlSemester option:selected").text(), $("#ddlBranch option:selected").text(),
            section == "" ? "\u00a0" : section, subject.options[subject.selectedIndex].text, subject.value];
        for (var i = 0; i < cells.length; i++) {
            var cell = row.insertCell(-1);
            cell.align = "left";
            cell.appendChild(document.createTextNode(cells[i]));
        }
        row.cells[5].style.display = "none";
        row.insertCell(-1).innerHTML = "<span class='spanLink' onclick='_rowRemove(" + (table.rows.length - 1) + ")'>Remove</span>";
        document.getElementById("btnSave").disabled = false;
    }
    // n: the row's position among the data rows; the rows below it move up one.
    function _rowRemove(n) {
        var table = document.getElementById("tblSubjects");
        table.deleteRow(n);
        for (var i = n; i < table.rows.length; i++) {
            table.rows[i].cells[6].innerHTML = "<span class='spanLink' onclick='_rowRemove(" + i + ")'>Remove</span>";
        }
        document.getElementById("btnSave").disabled = false;
    }
    function _saveSchedule() {
        var rows = document.getElementById("tblSubjects").rows;
        var subjectIds = "", sections = "";
        for (var i = 1; i < rows.length; i++) {
            subjectIds += $.trim($(rows[i].cells[5]).text()) + ",";
            sections += $.trim($(rows[i].cells[3]).text().replace(/\u00a0/g, "")) + ",";
        }
        var slNo = document.getElementById("spnSlno") == null ? 0 : $("#spnSlno").text();
        setMessage(GetResponse(Examinations_examschedule.SaveExamSchedule(slNo, _value("ddlExam"), _value("txtDate"), _value("txtFromTime"), _value("txtToTime"), _value("ddlRegulation", "0"), subjectIds, sections).response));
        _refreshSchedule();
    }
    function _deleteSchedule() {
        if (confirm("Do you want to delete this slot?")) {
            setMessage(GetResponse(Examinations_examschedule.DeleteExamSchedule($("#spnSlno").text()).response));
            _refreshSchedule();
        }
    }
    function _refreshSchedule() {
        var message = $("#divMessage").html();
        _showSchedule();
        setMessage(message);
    }
</script>
<h3>Exam Timetable</h3>
<table cellpadding="2">
    <tr><td>Exam</td><td><div id="divExam"></div></td></tr>
    <tr><td>Date</td><td><input type="text" id="txtDate" /> (dd/mm/yyyy)</td></tr>
    <tr><td>Time</td><td><input type="text" id="txtFromTime" size="8" /> to <input type="text" id="txtToTime" size="8" /> (hh:mm)</td></tr>
    <tr><td>Course</td><td><asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList></td></tr>
    <tr><td>Scheme</td><td><div id="divRegulation"></div></td></tr>
    <tr><td></td><td><input type="button" value="Show" onclick="_showSchedule()" /></td></tr>
    <tr><td>Branch</td><td><div id="divBranch"></div></td></tr>
    <tr><td>Semester</td><td><div id="divSemester"></div></td></tr>
    <tr><td>Section</td><td><select id="ddlSection"><option value="0">-All-</option></select></td></tr>
    <tr><td>Subject</td><td><div id="divSubjects"></div></td></tr>
</table>
<div id="divSchedule"></div>
</asp:Content>
