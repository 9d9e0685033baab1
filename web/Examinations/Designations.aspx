<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="Designations.aspx.cs" Inherits="Examinations_Designations" Title="Invigilation Designations" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    var editDesigId = 0;
    $(document).ready(function () {
        _fillDesignations();
    });
    function _fillDesignations() {
        document.getElementById("divDesignations").innerHTML = GetResponse(Examinations_Designations.FillDesignations(true, true).response);
    }
    // The other values are read from the row's cells.
    function OnDesignationEditClick(desigId, designation, compensation, dtype) {
        var cells = $("#tbldesignations div.editimage[onclick^='OnDesignationEditClick(" + desigId + ",']").closest("tr").children("td");
        editDesigId = desigId;
        $("#txtDesignation").val(designation);
        $("#chkRemunerated").prop("checked", cells.eq(1).text() == "Yes");
        $("#ddlCalculationType").val(dtype);
        $("#txtMinimumAmount").val(cells.eq(3).text());
        $("#txtAmountPerUnit").val(compensation);
        $("#chkApplyTA").prop("checked", cells.eq(5).text() == "Yes");
        $("#chkApplyDA").prop("checked", cells.eq(6).text() == "Yes");
    }
    function OnDesignationDeleteClick(desigId) {
        if (confirm("Do you want to delete this designation?")) {
            setMessage(GetResponse(Examinations_Designations.DeleteDesignation(desigId).response));
            _onCancelClick();
            _fillDesignations();
        }
    }
    function _onSaveClick() {
        var designation = $("#txtDesignation").val();
        if (designation.replace(/\s/g, "") == "") {
            setMessage("Please enter the designation");
            return;
        }
        var res = Examinations_Designations.SaveDesignation(editDesigId, designation, $("#chkRemunerated").prop("checked"), $("#ddlCalculationType").val(),
            $("#txtMinimumAmount").val() || "0", $("#txtAmountPerUnit").val() || "0", $("#chkApplyTA").prop("checked"), $("#chkApplyDA").prop("checked"));
        setMessage(res.error || GetResponse(res.response));
        if (!res.error) {
            _onCancelClick();
            _fillDesignations();
        }
    }
    function _onCancelClick() {
        editDesigId = 0;
        $("#txtDesignation, #txtMinimumAmount, #txtAmountPerUnit").val("");
        $("#chkRemunerated").prop("checked", true);
        $("#chkApplyTA, #chkApplyDA").prop("checked", false);
        $("#ddlCalculationType").val("S");
    }
</script>
<h3>Invigilation Designations</h3>
<table cellpadding="2">
    <tr><td>Designation</td><td><input type="text" id="txtDesignation" maxlength="50" /></td></tr>
    <tr><td>Remunerated</td><td><input type="checkbox" id="chkRemunerated" checked="checked" /></td></tr>
    <tr><td>Calculation Type</td><td><select id="ddlCalculationType"><option value="S">Per Session</option><option value="T">Per Student</option><option value="C">Per Course</option></select></td></tr>
    <tr><td>Min. Amount</td><td><input type="text" id="txtMinimumAmount" /></td></tr>
    <tr><td>Amount Per Unit</td><td><input type="text" id="txtAmountPerUnit" /></td></tr>
    <tr><td>Apply TA</td><td><input type="checkbox" id="chkApplyTA" /> Apply DA <input type="checkbox" id="chkApplyDA" /></td></tr>
    <tr><td></td><td><input type="button" value="Save" onclick="_onSaveClick()" /> <input type="button" value="Cancel" onclick="_onCancelClick()" /></td></tr>
</table>
<div id="divDesignations"></div>
</asp:Content>
