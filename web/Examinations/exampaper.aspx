<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="exampaper.aspx.cs" Inherits="Examinations_exampaper" Title="Question Papers" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    function _value(id) {
        var select = document.getElementById(id);
        return select == null ? 0 : select.value;
    }
    function _cbs(id) {
        return _value("ctl00_CapPlaceHolder_CourseBranchSemester1_" + id);
    }
    function _onBodyLoad() {
        _fillExams();
        _fillSubjects();
    }
    function _fillExams() {
        document.getElementById("divExams").innerHTML = GetResponse(Examinations_exampaper.FillExams(_cbs("ctl02"), _cbs("ctl04")).response);
        _showFile();
    }
    function _fillSubjects() {
        document.getElementById("divSubjects").innerHTML = GetResponse(Examinations_exampaper.FillSubjects(_cbs("ctl02"), _cbs("ctl03"), _cbs("ctl04")).response);
        _showFile();
    }
    function _showFile() {
        var subject = _value("ddlSubject"), exam = _value("ddlExam");
        document.getElementById("divPaper").innerHTML = subject == 0 || exam == 0 ? "" : GetResponse(Examinations_exampaper.GetPaper(subject, exam).response);
        document.getElementById("trUpload").style.display = subject == 0 || exam == 0 ? "none" : "";
    }
    function _onDeleteClick(subjectId, examId) {
        if (confirm("Do you want to delete this question paper?")) {
            var result = GetResponse(Examinations_exampaper.DeleteFile(subjectId, examId).response);
            setMessage(result == "" ? "Question paper deleted" : result);
            _showFile();
        }
    }
    function _onUploadClick() {
        var file = document.getElementById("filePaper").files[0];
        if (file == null || !/\.docx?$/i.test(file.name)) {
            setMessage("Please choose a .doc or .docx file");
            return;
        }
        var reader = new FileReader();
        reader.onload = function () {
            var data = reader.result.substring(reader.result.indexOf(",") + 1);
            setMessage(GetResponse(Examinations_exampaper.SavePaper(_value("ddlSubject"), _value("ddlExam"), file.name, data).response));
            _showFile();
        };
        reader.readAsDataURL(file);
    }
</script>
<h3>Question Papers</h3>
<uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
<table cellpadding="2" cellspacing="0">
    <tr><td>Exam</td><td><div id="divExams"></div></td></tr>
    <tr><td>Subject</td><td><div id="divSubjects"></div></td></tr>
    <tr><td>Paper</td><td><div id="divPaper"></div></td></tr>
    <tr id="trUpload"><td>Upload</td><td><input type="file" id="filePaper" accept=".doc,.docx" /> <input type="button" value="Upload" onclick="_onUploadClick()" /></td></tr>
</table>
</asp:Content>
