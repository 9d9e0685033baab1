<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="invigilationfee.aspx.cs" Inherits="invigilationfee" Title="Invigilation Fee" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    // The remuneration grid and the free-staff grid both render table tblStaff and call _onCBClick and
    // _onSaveClick: only one of them is shown at a time, and `mode` tells which one it is.
    var mode = "", exam = null;
    function OnBodyLoad() {
        _showGrid("", "");
    }
    function _showGrid(which, html) {
        mode = which;
        document.getElementById("divFee").innerHTML = which == "fee" ? html : "";
        document.getElementById("divDuty").innerHTML = which == "duty" ? html : "";
    }
    function _onCBClick(j, cb) {
        if (mode == "fee") {
            document.getElementById("txtamount_" + j).disabled = !cb.checked;
            document.getElementById("txtremarks_" + j).disabled = !cb.checked;
        } else {
            document.getElementById("_ddlDesg" + j).disabled = !cb.checked;
        }
    }
    function _onSaveClick() {
        if (mode == "fee") {
            _saveInvigilations();
        } else {
            _postDuties();
        }
    }
    function _onCancelClick() {
        _showGrid("", "");
    }

    // Remuneration
    function _showInvigilations() {
        var dept = document.getElementById("ctl00_CapPlaceHolder_ddlDepartment").value, date = document.getElementById("txtDate").value;
        if (date == "") {
            setMessage("Please enter the date");
            return;
        }
        _showGrid("fee", GetResponse(invigilationfee.ShowInvigilations(dept, date).response));
    }
    function _saveInvigilations() {
        var rows = document.getElementById("tblStaff").rows, ids = "", serials = "", amounts = "", remarks = "";
        for (var j = 1; j < rows.length; j++) {
            var cb = document.getElementById("chk_" + j);
            if (cb == null || !cb.checked) {
                continue;
            }
            var amount = document.getElementById("txtamount_" + j).value;
            if (!/^\d+(\.\d+)?$/.test(amount)) {
                setMessage("Please enter the amount of each ticked member of staff");
                return;
            }
            ids += cb.title + ",";
            serials += cb.parentNode.title + ",";
            amounts += amount + "|";
            remarks += document.getElementById("txtremarks_" + j).value + "~";
        }
        if (ids == "") {
            setMessage("Please tick the staff to save");
            return;
        }
        var res = invigilationfee.SaveInvigilations(document.getElementById("txtDate").value, ids, serials, amounts, remarks);
        _showInvigilations();
        setMessage(res.error ? res.error : GetResponse(res.response));
    }
    function _onDeleteClick(serialNo, j, link) {
        if (confirm("Do you want to delete this remuneration?")) {
            var res = invigilationfee.DeleteTransaction(serialNo);
            _showInvigilations();
            setMessage(GetResponse(res.response));
        }
    }

    // Post duties
    function _fillBranches() {
        FillSelect(document.getElementById("ctl00_CapPlaceHolder_ddlBranch"), invigilationfee.getBranches(document.getElementById("ctl00_CapPlaceHolder_ddlCourse").value).response);
        _showExams();
    }
    function _showExams() {
        var course = document.getElementById("ctl00_CapPlaceHolder_ddlCourse").value, branch = document.getElementById("ctl00_CapPlaceHolder_ddlBranch").value;
        exam = null;
        if (mode == "duty") {
            _showGrid("", "");
        }
        document.getElementById("divExams").innerHTML = course > 0 && branch > 0 ? GetResponse(invigilationfee.ShowExams(course, branch).response) : "";
    }
    function _onRBClick(j, rb) {
        var cells = rb.parentNode.parentNode.cells;
        exam = { date: cells[1].innerText, from: cells[3].innerText, to: cells[4].innerText, assigned: cells[7].innerText, subjectId: parseInt(rb.title, 10), index: j };
        _showGrid("duty", GetResponse(invigilationfee.ShowFreeStaff(exam.date, exam.from, exam.to, exam.assigned, exam.subjectId).response));
        // Mono marks a disabled select with a class only: the designation of an unticked row is disabled here.
        for (var i = 1; document.getElementById("chk1_" + i) != null; i++) {
            _onCBClick(i, document.getElementById("chk1_" + i));
        }
    }
    function _postDuties() {
        var rows = document.getElementById("tblStaff").rows, codes = [], desigs = [];
        for (var j = 1; j < rows.length; j++) {
            var cb = document.getElementById("chk1_" + j);
            if (cb == null || !cb.checked) {
                continue;
            }
            var desig = parseInt(document.getElementById("_ddlDesg" + j).value, 10);
            if (desig == 0) {
                setMessage("Please select the invigilation designation of each ticked member of staff");
                return;
            }
            codes.push(cb.parentNode.parentNode.cells[1].innerText);
            desigs.push(desig);
        }
        var res = invigilationfee.PostInvDuties(exam.date, exam.subjectId, codes, desigs), index = exam.index;
        _showExams();
        var rb = document.getElementById("chk_" + index);
        rb.checked = true;
        _onRBClick(index, rb);
        setMessage(res.error ? res.error : GetResponse(res.response));
    }
</script>
<h3>Invigilation Remuneration</h3>
<table cellpadding="2">
    <tr><td>Department</td><td>
        <asp:DropDownList ID="ddlDepartment" runat="server" DataSourceID="odsDepartments" DataTextField="DepartmentName" DataValueField="DepartmentId"></asp:DropDownList>
        <asp:ObjectDataSource ID="odsDepartments" runat="server" TypeName="NsCAPDAL.CAPAdminDAL" SelectMethod="GetDepartments">
            <SelectParameters><asp:Parameter Name="departmentId" Type="Int32" DefaultValue="0" /></SelectParameters>
        </asp:ObjectDataSource></td></tr>
    <tr><td>Date (dd/mm/yyyy)</td><td><input type="text" id="txtDate" /> <input type="button" value="Show Staff" onclick="_showInvigilations()" /></td></tr>
</table>
<div id="divFee"></div>
<h3>Post Invigilation Duties</h3>
    <table>
        <tr>
            <td align="right" style="width: 40%">
                Course</td>
            <td style="width: 1%">
                :</td>
            <td>
                <asp:DropDownList ID="ddlCourse" runat="server" Width="125px" OnSelectedIndexChanged="ddlCourse_SelectedIndexChanged">
                </asp:DropDownList></td>
        </tr>
         <tr>
            <td align="right" style="width: 40%">
                Branch</td>
            <td style="width: 1%">
                :</td>
            <td>
                <asp:DropDownList ID="ddlBranch" runat="server" Width="125px" onchange="_showExams()">
                </asp:DropDownList></td>
        </tr>
    </table>
<div id="divExams"></div>
<div id="divDuty"></div>
</asp:Content>
