<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="examnames.aspx.cs" Inherits="Examinations_examnames" Title="Exam Names" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    var editSerialNo = 0;
    function _onBodyLoad() {
        _fillExamNames();
    }
    function _fillExamNames() {
        document.getElementById("divExamNames").innerHTML = GetResponse(Examinations_examnames.FillExamNames().response);
    }
    function _onEditClick(serialNo, examName, examType) {
        editSerialNo = serialNo;
        document.getElementById("txtExamName").value = examName;
        document.getElementById("ddlExamType").value = examType == "O" ? "O" : "D";
    }
    function _onDeleteClick(serialNo) {
        if (confirm("Do you want to delete this exam name?")) {
            var res = Examinations_examnames.DeleteExamName(serialNo);
            setMessage(res.error || GetResponse(res.response));
            _onCancelClick();
            _fillExamNames();
        }
    }
    function _onSaveClick() {
        var examName = document.getElementById("txtExamName").value;
        if (examName.replace(/\s/g, "") == "") {
            setMessage("Please enter the exam name");
            return;
        }
        setMessage(GetResponse(Examinations_examnames.SaveExamName(editSerialNo, examName, document.getElementById("ddlExamType").value).response));
        _onCancelClick();
        _fillExamNames();
    }
    function _onCancelClick() {
        editSerialNo = 0;
        document.getElementById("txtExamName").value = "";
        document.getElementById("ddlExamType").value = "D";
    }
</script>
<h3>Exam Names</h3>
<table cellpadding="2">
    <tr><td>Exam Name</td><td><input type="text" id="txtExamName" maxlength="50" /></td></tr>
    <tr><td>Exam Type</td><td><select id="ddlExamType"><option value="D">Descriptive</option><option value="O">Objective</option></select></td></tr>
    <tr><td></td><td><input type="button" id="btnSave" value="Save" onclick="_onSaveClick()" /> <input type="button" value="Cancel" onclick="_onCancelClick()" /></td></tr>
</table>
<div id="divExamNames"></div>
</asp:Content>
