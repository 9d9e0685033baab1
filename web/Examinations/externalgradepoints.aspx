<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" enableEventValidation="false" CodeBehind="externalgradepoints.aspx.cs" Inherits="Examinations_externalgradepoints" Title="" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
<script language="javascript" type="text/javascript">
    var gradeid = 0;
    $(document).ready(function() {
    });
    function fillGrades() {
        $("#divgrades").empty();
        var courseid = $("#<%=ddlcourse.ClientID %>").val();

        if (courseid == "") {
            alert('<%=Resources.Attendance.PleaseSelectCourse%>');
            $("#<%=ddlcourse.ClientID %>").focus();
            return false;
        }

        $.ajax({
            type: "POST",
            url: "../ajax/Examinations_externalgradepoints.ashx?m=FillExternalGrades",
            data: JSON.stringify([parseInt(courseid), $("#ddlregulation").val()]),
            contentType: "application/json; charset=utf-8",
            dataType: "json",
            // call back function
            success: function(msg) {
                $("#divgrades").empty().append(msg.response);
            },
            error: function(info) {

            }
        });
    }
    function onNewGradeClick() {
        gradeid = 0;
        $("#tblgrade input[type=text]").val("");
        $("#tblgrade").show();
    }
    function onEditGradeClick(div) {
        var row = $(div).closest("tr"), cells = row.children("td"), boxes = $("#tblgrade input[type=text]");
        gradeid = parseInt(row.attr("name"));
        for (var i = 0; i < 5; i++) {
            boxes.eq(i).val(cells.eq(i + 1).text());
        }
        $("#tblgrade").show();
    }
    function onSaveGradeClick() {
        var boxes = $("#tblgrade input[type=text]");
        if (boxes.eq(0).val() == "" || boxes.eq(1).val() == "" || boxes.eq(2).val() == "" || boxes.eq(3).val() == "") {
            alert("Please enter the percentages, points and letter");
            return;
        }
        var res = Examinations_externalgradepoints.SaveGrade(gradeid, parseInt($("#<%=ddlcourse.ClientID %>").val()), boxes.eq(0).val(), boxes.eq(1).val(),
            parseInt(boxes.eq(2).val()), boxes.eq(3).val(), boxes.eq(4).val(), $("#ddlregulation").val());
        setMessage(res.error || res.response);
        $("#tblgrade").hide();
        fillGrades();
    }
    // flag -1: every grade of the course and regulation (gradeid 0).
    function onDeleteGradeClick(flag, id) {
        if (confirm(flag == -1 ? "Do you want to delete all the grades?" : "Do you want to delete this grade?")) {
            setMessage(Examinations_externalgradepoints.RemoveGrade(parseInt($("#<%=ddlcourse.ClientID %>").val()), id, $("#ddlregulation").val()).response);
            fillGrades();
        }
    }
</script>
<table width="200px">
    <tr>
        <td><asp:DropDownList ID="ddlcourse" runat="server"></asp:DropDownList></td>
        <td><div id="divregulation"></div></td>
    </tr>
</table>
<table id="tblgrade" cellpadding="2" style="display:none">
    <tr><td>From %</td><td>To %</td><td>Points</td><td>Letter</td><td>Description</td><td></td></tr>
    <tr><td><input type="text" size="5" /></td><td><input type="text" size="5" /></td><td><input type="text" size="3" /></td><td><input type="text" size="3" /></td>
        <td><input type="text" /></td><td><input type="button" value="Save" onclick="onSaveGradeClick()" /> <input type="button" value="Cancel" onclick="$('#tblgrade').hide()" /></td></tr>
</table>
<div id="divgrades"></div>
</asp:Content>
