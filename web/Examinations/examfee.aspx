<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="examfee.aspx.cs" Inherits="examfee" Title="Exam Fees" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    var cbs = "ctl00_CapPlaceHolder_CourseBranchSemester1_";
    function _selected(n) {
        return parseInt(document.getElementById(cbs + "ctl0" + n).value || "0");
    }
    function clearExamFeeData() {
        document.getElementById("divExamFees").innerHTML = "";
    }
    function _showExamFees() {
        if (_selected(2) == 0 || _selected(4) == 0) {
            setMessage("Please select the course and semester");
            return;
        }
        document.getElementById("divExamFees").innerHTML = examfee.ShowExamFees(_selected(2), $("#ddlExamType").val(), _selected(3), _selected(4), true, true, true).response;
    }
    function validate(e) {
        var key = e.which || e.keyCode;
        if (key > 31 && (key < 48 || key > 57) && key != 46) {
            e.preventDefault();
        }
    }
    // The row's name is its serial number (0: a new row); a regular fee has one amount box.
    function onExamFeeSaveClick(button) {
        var row = $(button).closest("tr"), examType = $("#ddlExamType").val(), boxes = row.find("input[type=text]");
        var amount = examType == "R" ? $("#txtAmount").val() : boxes.eq(2).val();
        var fromNo = examType == "R" ? 0 : parseInt(boxes.eq(0).val() || "0"), toNo = examType == "R" ? 0 : parseInt(boxes.eq(1).val() || "0");
        if (amount == "" || (examType == "S" && fromNo == 0)) {
            setMessage("Please enter the amount" + (examType == "S" ? " and the range of subjects" : ""));
            return;
        }
        setMessage(examfee.SaveExamFee(parseInt(row.attr("name")), _selected(2), _selected(3), _selected(4), examType, parseFloat(amount), fromNo, toNo).response);
        _showExamFees();
    }
    function onExamFeeEditClick(link) {
        var row = $(link).closest("tr"), cells = row.children("td");
        for (var i = 0; i < 3; i++) {
            cells.eq(i).html("<input type='text' style='width:" + (i == 2 ? 100 : 50) + "px' onkeypress='validate(event)' value='" + cells.eq(i).attr("name") + "'/>");
        }
        cells.eq(3).html("<span class='spanLink' onclick='onExamFeeSaveClick(this)'>Save</span>");
        cells.eq(4).html("<span class='spanLink' onclick='_showExamFees()'>Cancel</span>");
    }
    function onExamFeeDeleteClick(serialNo) {
        if (confirm("Do you want to delete this fee?")) {
            setMessage(examfee.DeleteExamFee(serialNo).response);
            _showExamFees();
        }
    }
</script>
<h3>Exam Fees</h3>
<uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
<table cellpadding="2">
    <tr><td>Exam Type</td><td><select id="ddlExamType" onchange="clearExamFeeData()"><option value="R">Regular</option><option value="S">Supplementary</option></select>
        <input type="button" value="Show" onclick="_showExamFees()" /></td></tr>
</table>
<div id="divExamFees"></div>
</asp:Content>
