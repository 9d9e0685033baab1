<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="examregistration.aspx.cs" Inherits="examregistration" Title="Registration" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    var cbs = "ctl00_CapPlaceHolder_CourseBranchSemester1_";
    function OnBodyLoad() {
        var d = new Date();
        document.getElementById("txtRegDate").value = ("0" + d.getDate()).slice(-2) + "/" + ("0" + (d.getMonth() + 1)).slice(-2) + "/" + d.getFullYear();
    }
    function RefreshAll(type) {
        document.getElementById("divStudent").innerHTML = "";
        if (type != "S") {
            document.getElementById("divStudents").innerHTML = "";
        }
    }
    function _onCancelClick() {
        RefreshAll();
    }
    // One student: the regular subjects and the backlogs of earlier semesters, one tab each.
    function _showSubjects() {
        RefreshAll();
        document.getElementById("divStudent").innerHTML = GetResponse(examregistration.GetSubjects(document.getElementById("txtRollNo").value, false,
            document.getElementById("txtRegDate").value, document.getElementById("chkRegular").checked).response);
        $("#divtabs").tabs();
    }
    function _amount(id) {
        var value = parseFloat($("#" + id).text());
        return isNaN(value) ? 0 : value;
    }
    // A supplementary box ticked or cleared: the fee of the semester for the number ticked, its fine, the totals.
    function _onSupplyCheckBoxClick(indexes, amounts, semesterId) {
        var count = $("input[name='S" + semesterId + "']:checked").length;
        var fees = amounts.split(",");
        var fine = $("#F_" + semesterId);
        $("#S_" + semesterId).text(parseFloat(fees[indexes.split(",").indexOf("" + count)] || 0).toFixed(2));
        fine.text(count > 0 ? parseFloat(fine.attr("title")).toFixed(2) : "0.00");
        var total = _amount("spnRegTotal"), fines = $("#spnRegFine").length > 0 ? parseFloat($("#spnRegFine").attr("title")) : 0;
        $.each($("#hdnId").val().split(":"), function (i, id) {
            if (id != "") {
                total += _amount("S_" + id);
                fines += _amount("F_" + id);
            }
        });
        $("#spnTotal").text(total.toFixed(2));
        $("#spnFineTotal").text(fines.toFixed(2));
        $("#spnGrandTotal").text((total + fines).toFixed(2));
    }
    function _saveStudentRegistration() {
        var ids = $("#tblStudent").attr("title").split(",");
        var semesters = [], names = [], subjects = [], codes = [], regulations = [], amounts = [], fines = [], types = [];
        function add(semesterId, boxes, amount, fine, type) {
            if (boxes.length == 0) return;
            var s = "", c = "", r = "";
            boxes.each(function () {
                s += this.title + ",";
                c += $(this).closest("tr").children().eq(2).text() + ",";
                r += $(this).parent().attr("title") + ",";
            });
            semesters.push(semesterId); names.push(type == "R" ? $("#spnSemester").text() : $("#td" + semesterId).text());
            subjects.push(s); codes.push(c); regulations.push(r); amounts.push(amount); fines.push(fine); types.push(type);
        }
        if ($("#tblRegular").length > 0) {
            add(parseInt($("#tblRegular").attr("title")), $("#tblRegular input:checkbox"), $("#spnRegTotal").text(), $("#spnRegFine").attr("title"), "R");
        }
        if ($("#hdnId").length > 0) {
            $.each($("#hdnId").val().split(":"), function (i, id) {
                if (id != "") add(parseInt(id), $("input[name='S" + id + "']:checked"), $("#S_" + id).text(), $("#F_" + id).text(), "S");
            });
        }
        if (semesters.length == 0) {
            setMessage("Please select the subjects");
            return;
        }
        var res = GetResponse(examregistration.SaveRegistration(parseInt(ids[0]), parseInt(ids[1]), parseInt(ids[2]), $("#spnRollNo").text(), $("#spnGrandTotal").text(),
            [$("#spnRollNo").text(), $("#spnName").text()], fines, document.getElementById("txtRegDate").value, semesters, names, subjects, codes, regulations, amounts, types).response);
        if (res.indexOf("<div id='tblReport'") == 0) {
            setMessage("Registration saved");
            RefreshAll();
            document.getElementById("divStudent").innerHTML = res + "<input type='button' value='Print' onclick='PrintReport(this)' /> <input type='button' value='Close' onclick='RefreshAll()' />";
            $("#tblReport").show();
        } else {
            setMessage(res);
        }
    }
    // A class: its students with a receipt number each.
    function _showStudents() {
        RefreshAll();
        document.getElementById("divStudents").innerHTML = GetResponse(examregistration.ShowStudents(parseInt($("#" + cbs + "ctl02").val()), parseInt($("#" + cbs + "ctl03").val()),
            parseInt($("#" + cbs + "ctl04").val()), parseInt($("#" + cbs + "ctl05").val()), document.getElementById("txtRegDate").value).response);
    }
    function _saveBulkRegistration() {
        var rolls = [], receipts = [], names = [], subjects = [];
        $("#tblStudents tr:gt(0)").each(function () {
            if ($(this).find("input:checkbox").is(":checked")) {
                rolls.push($(this).children().eq(2).text());
                names.push($(this).children().eq(3).text());
                receipts.push($(this).find("input:text").val());
            }
        });
        if (rolls.length == 0) {
            setMessage("Please select the students");
            return;
        }
        $("#ddlreg_subjects option").each(function () { subjects.push(this.title + " - " + this.text); });
        var res = GetResponse(examregistration.SaveBulkRegistration(parseInt($("#" + cbs + "ctl02").val()), parseInt($("#" + cbs + "ctl03").val()),
            parseInt($("#" + cbs + "ctl04").val()), parseInt($("#" + cbs + "ctl05").val()), $("#spnAmount").attr("title"), document.getElementById("txtRegDate").value,
            rolls, receipts, $("#spnAmount").text(), names, $("#" + cbs + "ctl03 option:selected").text(), $("#" + cbs + "ctl04 option:selected").text(),
            $("#spnFine").length > 0 ? $("#spnFine").text() : "0", subjects).response);
        document.getElementById("divStudents").innerHTML = res;
    }
</script>
<h3>Exam Registration</h3>
<table cellpadding="2">
    <tr><td>Registration date</td><td><input type="text" id="txtRegDate" size="10" /> (dd/mm/yyyy)</td></tr>
    <tr><td>Roll number</td><td><input type="text" id="txtRollNo" /> <input type="checkbox" id="chkRegular" checked="checked" />Regular subjects
        <input type="button" value="Show" onclick="_showSubjects()" /></td></tr>
</table>
<div id="divStudent"></div>
<h4>Class registration (regular)</h4>
<uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" IsShowSection="true" CourseMethods="RefreshAll()" BranchMethods="RefreshAll()" SemesterMethods="RefreshAll()" SectionMethods="RefreshAll()" />
<input type="button" value="Show students" onclick="_showStudents()" />
<div id="divStudents"></div>
</asp:Content>
