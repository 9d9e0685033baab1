<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="SeatingPlan1.aspx.cs" Inherits="Examinations_SeatingPlan1" Title="Seating Plan" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    var P = Examinations_SeatingPlan1, fromRollNo = "", toRollNo = "", fromIndex = 0, toIndex = 0;
    function _val(id) { var e = document.getElementById(id); return e == null ? "0" : e.value; }
    function _date() { return $("#txtDate").val(); }
    function _time() { return $("#ddlHour").val() + ":" + $("#ddlMinute").val() + " " + $("#ddlAm").val(); }
    function _room() { return $("#ctl00_CapPlaceHolder_ddlRoom option:selected").text(); }
    function _onBodyLoad() {
        _showBranches();
        _fillRegulations();
    }
    function _showBranches() {
        var parts = GetResponse(P.FillBranchAndSemester($("#ctl00_CapPlaceHolder_ddlCourse").val()).response).split("~");
        $("#divSemester").html(parts[0]);
        $("#divBranch").html(parts.length > 1 ? parts[1] : "");
        _fillSubjects();
    }
    function _fillRegulations() {
        $("#divRegulation").html(GetResponse(P.ShowRegulations($("#ctl00_CapPlaceHolder_ddlCourse").val()).response));
    }
    function _fillSubjects() {
        $("#divStudents").html("");
        if (_date() == "") { $("#divSubject").html(""); return; }
        $("#divSubject").html(GetResponse(P.FillSubjects(_date(), $("#ctl00_CapPlaceHolder_ddlCourse").val(), _val("ddlBranch"), _val("ddlSemester"), _val("ddlRegulation")).response));
        $("#ddlSubject").change(_showRegistrations);
    }
    function _getBenches() {
        var benches = GetResponse(P.getBenches(_date(), $("#ddlHour").val(), $("#ddlMinute").val(), $("#ddlAm").val(), _room()).response);
        $("#ctl00_CapPlaceHolder_txtBenches").val(benches);
        return parseInt(benches, 10);
    }
    function _showRegistrations() {
        fromRollNo = toRollNo = ""; fromIndex = toIndex = 0;
        if (_val("ddlSubject") == "0") { $("#divStudents").html(""); return; }
        _getBenches();
        $("#divStudents").html(GetResponse(P.showRegistrations($("#ctl00_CapPlaceHolder_ddlCourse").val(), _val("ddlBranch"), _val("ddlSemester"), _val("ddlRegulation"), _val("ddlSubject"), _date()).response));
    }
    function _fromrollno(n, rdb) { fromIndex = n; fromRollNo = rdb.title; }
    function _torollno(n, rdb) { toIndex = n; toRollNo = rdb.title; }
    function _saveSeatingPlan() {
        if (fromRollNo == "" || toRollNo == "" || toIndex < fromIndex) { setMessage("Please choose the From and To roll numbers"); return; }
        if (toIndex - fromIndex + 1 > _getBenches()) { setMessage("Only " + $("#ctl00_CapPlaceHolder_txtBenches").val() + " benches are free in the room"); return; }
        setMessage(GetResponse(P.saveSeatingPlan(_date(), _room(), $("#ctl00_CapPlaceHolder_ddlCourse").val(), _val("ddlBranch"), _val("ddlSemester"), _val("ddlRegulation"),
            _val("ddlSubject"), _val("ddlSet"), fromRollNo, toRollNo).response));
        _showRegistrations();
    }
    function _checkSeatingPlan() {
        var found = GetResponse(P.checkSeatPlan(_date(), _room(), _val("ddlRegulation"), _val("ddlSubject")).response);
        setMessage(found != "0" ? "A seating plan of this subject exists in room " + _room() + " (" + found + " seats)" : "No seating plan of this subject in room " + _room());
        return found;
    }
    function _deleteSeatingPlan() {
        if (_checkSeatingPlan() != "0" && confirm("Delete the seating plan of this subject in room " + _room() + "?")) {
            setMessage(GetResponse(P.deleteSeatingPlan(_date(), _room(), _val("ddlSubject")).response));
            _showRegistrations();
        }
    }
    function _generateSeatingPlan() {
        $("#divReport").html(GetResponse(P.showSeatingPlan(_date(), _time(), _room()).response));
    }
    function _onResetClick() {
        $("#divReport").html("");
    }
</script>
<h3>Seating Plan</h3>
<table cellpadding="2">
    <tr><td>Course</td><td><asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList></td>
        <td>Regulation</td><td><div id="divRegulation"></div></td></tr>
    <tr><td>Semester</td><td><div id="divSemester"></div></td><td>Branch</td><td><div id="divBranch"></div></td></tr>
    <tr><td>Date (dd/mm/yyyy)</td><td><input type="text" id="txtDate" onchange="_fillSubjects()" /></td>
        <td>Time</td><td><select id="ddlHour"><option>09</option><option selected="selected">10</option><option>11</option><option>12</option><option>01</option><option>02</option></select>
            <select id="ddlMinute"><option>00</option><option>30</option></select>
            <select id="ddlAm"><option>AM</option><option>PM</option></select></td></tr>
    <tr><td>Subject</td><td colspan="3"><div id="divSubject"></div></td></tr>
    <tr><td>Room</td><td><asp:DropDownList ID="ddlRoom" runat="server" onchange="_showRegistrations()"></asp:DropDownList></td>
        <td>Free benches</td><td><input type="text" id="txtBenches" runat="server" readonly="readonly" size="4" /></td></tr>
    <tr><td></td><td colspan="3"><input type="button" value="Check plan" onclick="_checkSeatingPlan()" />
        <input type="button" value="Delete plan" onclick="_deleteSeatingPlan()" /></td></tr>
</table>
<div id="divStudents"></div>
<div id="divReport"></div>
</asp:Content>
