<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="backlogsentry.aspx.cs" Inherits="Examinations_backlogsentry" Title="Backlogs Entry" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    function _onBodyLoad() {
        document.getElementById("txtRollNo").focus();
    }
    function _showStudent() {
        setMessage("");
        document.getElementById("divStudent").innerHTML = GetResponse(Examinations_backlogsentry.ShowStudentDetails(document.getElementById("txtRollNo").value).response);
    }
    // Each semester's ticked subjects as "id,id,|" with their regulations; nothing ticked clears every backlog.
    function _onSaveClick() {
        var semesters = [], subjects = [], regulations = [];
        $("#tblSubjects td[title]").each(function () {
            var s = "", r = "";
            $(this).find("input:checked").each(function () {
                s += this.title + ",";
                r += this.name + ",";
            });
            semesters.push(parseInt(this.title));
            subjects.push(s + "|");
            regulations.push(r + "|");
        });
        var deleteAll = $("#tblSubjects input:checked").length == 0;
        setMessage(GetResponse(Examinations_backlogsentry.SaveBackLogs(parseInt($("#tblSubjects").attr("title")), semesters, subjects, regulations, deleteAll).response));
    }
    function _onCancelClick() {
        document.getElementById("divStudent").innerHTML = "";
        document.getElementById("txtRollNo").value = "";
    }
</script>
<h3>Backlogs Entry</h3>
Roll number <input type="text" id="txtRollNo" /> <input type="button" value="Show" onclick="_showStudent()" />
<div id="divStudent"></div>
</asp:Content>
