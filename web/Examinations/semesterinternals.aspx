<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeBehind="Examinations_semesterinternals.aspx.cs" Inherits="Examinations_semesterinternals"
    Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
<script type="text/javascript">
    function _onBodyLoad() {
        $("#_chkAll").click(function () {
            $("#tblSemesters input[type=checkbox]").prop("checked", this.checked);
        });
        _onCancelClick();
    }
    function _fillSemesters() {
        document.getElementById("divSemesters").innerHTML = Examinations_semesterinternals.ShowSemesters(parseInt($("#<%=ddlCourse.ClientID %>").val())).response;
    }
    // Each list holds the semester's exams in the same order, each value followed by a comma.
    function _onEditClick(semId, examIds, theory, lab, pass, seq, internalIds) {
        _onCancelClick();
        $("#tblSemesters input[title=" + semId + "]").prop("checked", true);
        var lists = [theory.split(","), lab.split(","), pass.split(","), seq.split(",")], ids = examIds.split(","), internals = internalIds.split(",");
        for (var i = 0; i < ids.length - 1; i++) {
            var row = $("#tblExamNames input[title=" + ids[i] + "]").prop("checked", true).closest("tr");
            row.find("input[type=text]").each(function (j) { this.value = lists[j][i]; });
            row.find("select").val(internals[i] || "0");
        }
    }
    function _onDeleteClick(semId) {
        if (confirm("Do you want to delete the internal exams of this semester?")) {
            setMessage(Examinations_semesterinternals.DeleteSemesterExams(semId).response);
            _onCancelClick();
            _fillSemesters();
        }
    }
    function _saveSemExams() {
        var semIds = $("#tblSemesters input:checked").map(function () { return parseInt(this.title); }).get();
        var rows = $("#tblExamNames input[type=checkbox]:checked").closest("tr");
        if (semIds.length == 0 || rows.length == 0) {
            setMessage("Please tick the semesters and the exams");
            return;
        }
        var values = [[], [], [], [], [], []];
        rows.each(function () {
            var row = $(this);
            values[0].push(parseInt(row.find("input[type=checkbox]").attr("title")));
            row.find("input[type=text]").each(function (j) { values[j + 1].push(parseInt(this.value) || 0); });
            values[5].push(parseInt(row.find("select").val()));
        });
        var res = Examinations_semesterinternals.SaveSemesterExams(semIds, values[0], values[1], values[2], values[3], values[4], values[5]);
        setMessage(res.error || res.response);
        _onCancelClick();
        _fillSemesters();
    }
    function _onCancelClick() {
        document.getElementById("divExamNames").innerHTML = Examinations_semesterinternals.ShowExamNames().response;
        $("#tblSemesters input[type=checkbox], #_chkAll").prop("checked", false);
    }
</script>
    <table style="width:989px; height:500px; background-color:White;background-repeat:repeat-x;
   background-image:url('../Images/img2.JPG');vertical-align:top"  cellspacing="0">
    <tr>
    <td align="center" colspan="4" class="style11" background="../images/tabletitle.jpg">
    <b>Semester Internals</b>
    </td>
    </tr>
    <tr >
    <td class="style23" align="right" style="width: 134px">
    Course :</td>
    <td style="width: 192px">
        <asp:DropDownList ID="ddlCourse" runat="server" CssClass="ddlstyle" 
            Width="177px">
        </asp:DropDownList>
    </td>
    </tr>
    </table>
   <BR />
   <table  style="width: 291px">
   <tr style="background-color:Green">
    <th style="width: 27px" >
        <input type='checkbox'  id='_chkAll'/>
    </th>
    <th style="width: 240px;text-align:left;background-color:Green">---Semester Name---</th></tr>
   
   </table> 
    <div id="divSemesters" style="border-top-width:0;border-left-width:0; border-right-width:0; border-bottom-width:0;height:325px; overflow:auto;width:291px;border: thin inset #FFFFFF;" >
   
    </div>
    <div id="divExamNames"></div>
</asp:Content>
