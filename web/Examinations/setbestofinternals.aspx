<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="Examinations_setbestofinternals.aspx.cs" Inherits="Examinations_setbestofinternals" Title="Best-of Rules for Internal Marks" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    var editSemId = 0;
    $(document).ready(function () {
        _onCancelClick();
    });
    function fillSemesters(ddl) {
        var parts = ddl.value == "0" ? ["", ""] : Examinations_setbestofinternals.ShowSemesters(parseInt(ddl.value)).response.split("~");
        document.getElementById("divBestSemesters").innerHTML = parts[0];
        document.getElementById("divSemesters").innerHTML = parts[1];
        _onCancelClick();
    }
    // Best and Avg Of Best take the number of best ofs, Percent the max and min percent.
    function onBestRBClick(type, calType, radio) {
        var row = $("#tblSubjectTypes tr[name='" + type + "']");
        row.find("input[type=text][name='" + type + "']").toggle(calType == "B" || calType == "AB");
        row.find("input[name=max], input[name=min]").toggle(calType == "P");
    }
    function onBestOfEditClick(semId) {
        _onCancelClick();
        editSemId = semId;
        var rows = Examinations_setbestofinternals.ShowSemesterBestOfs(semId).response.Rows;
        for (var i = 0; i < rows.length; i++) {
            var type = rows[i].subjecttype, radio = $("#rad_" + type + { A: 1, B: 2, V: 3, P: 4 }[rows[i].calculationtype]);
            radio.prop("checked", true).click();
            var row = $("#tblSubjectTypes tr[name='" + type + "']");
            row.find("input[type=text][name='" + type + "']").val(rows[i].noofbestofs || "");
            row.find("input[name=max]").val(rows[i].maxpercent || "");
            row.find("input[name=min]").val(rows[i].minpercent || "");
        }
        setMessage("Editing " + $("#tblSemesters input[name=" + semId + "]").closest("tr").text());
    }
    function onBestOfDeleteClick(semId) {
        if (confirm("Do you want to delete the best-of rules of this semester?")) {
            setMessage(Examinations_setbestofinternals.SaveUpdateBestofs([semId], [], [], [], "D", [], []).response);
            fillSemesters(document.getElementById("<%=ddlCourse.ClientID %>"));
        }
    }
    function _onSaveClick() {
        var semIds = editSemId > 0 ? [editSemId] : $("#tblSemesters input:checked").map(function () { return parseInt(this.name); }).get();
        var types = [], calTypes = [], bestOfs = [], maxs = [], mins = [];
        $("#tblSubjectTypes tr[name]").each(function () {
            var row = $(this), type = row.attr("name");
            types.push(type);
            calTypes.push(row.find("input[type=radio]:checked").val() || "");
            bestOfs.push(parseInt(row.find("input[type=text][name='" + type + "']").val()) || 0);
            maxs.push(row.find("input[name=max]").val() || "0");
            mins.push(row.find("input[name=min]").val() || "0");
        });
        if (semIds.length == 0 || calTypes.indexOf("") >= 0) {
            setMessage("Please tick the semesters and choose a calculation for every subject type");
            return;
        }
        setMessage(Examinations_setbestofinternals.SaveUpdateBestofs(semIds, types, calTypes, bestOfs, editSemId > 0 ? "U" : "I", maxs, mins).response);
        fillSemesters(document.getElementById("<%=ddlCourse.ClientID %>"));
    }
    function _onCancelClick() {
        editSemId = 0;
        document.getElementById("divSubjectTypes").innerHTML = Examinations_setbestofinternals.ShowSubjectTypes().response;
    }
</script>
<h3>Best-of Rules for Internal Marks</h3>
Course <asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList>
<div id="divBestSemesters"></div>
<div id="divSemesters"></div>
<div id="divSubjectTypes"></div>
<input type="button" value="Save" onclick="_onSaveClick()" /> <input type="button" value="Cancel" onclick="_onCancelClick()" />
</asp:Content>
