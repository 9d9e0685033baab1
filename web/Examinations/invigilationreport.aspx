<%@ Page Title="Invigilations Report" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    Inherits="Examinations_invigilationreport" Culture="auto:en-US" UICulture="auto:en-US" Codebehind="invigilationreport.aspx.cs" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script type="text/javascript">
    function _fillEmployees() {
        var dept = document.getElementById("ctl00_CapPlaceHolder_ddlDepartment").value;
        var employees = document.getElementById("ctl00_CapPlaceHolder_ddlEmployee");
        if (dept == "-1") {
            employees.options.length = 0;
            employees.options.add(new Option("-Select-", "-1"));
        } else {
            FillSelect(employees, Examinations_invigilationreport.getEmployees(dept).response);
            employees.remove(0);
        }
        document.getElementById("divreport").innerHTML = "";
    }
    function _onShowClick() {
        var dept = document.getElementById("ctl00_CapPlaceHolder_ddlDepartment").value;
        var from = document.getElementById("txtFromDate").value, to = document.getElementById("txtToDate").value;
        if (dept == "-1" || from == "" || to == "") {
            setMessage("Please select the department and enter the from and to dates");
            return;
        }
        setMessage("");
        var res = Examinations_invigilationreport.ShowInvigilationsReport(dept, document.getElementById("ctl00_CapPlaceHolder_ddlEmployee").value, from, to);
        document.getElementById("divreport").innerHTML = res.error ? res.error : GetResponse(res.response);
    }
</script>

    <table  cellspacing="0" cellpadding="4" class="mainTableWithBackground" style="width:40%">
        <tr>
            <td style="width: 40%" align="right">
                Department</td>
            <td style="width: 1%">
                :</td>
            <td align="left">
                <asp:DropDownList ID="ddlDepartment" runat="server" Width="125px">
                </asp:DropDownList>
            </td>
        </tr>
        <tr>
            <td style="width: 40%" align="right">
                Employee</td>
            <td style="width: 1%">
                :</td>
            <td align="left">
                <asp:DropDownList ID="ddlEmployee" runat="server" Width="125px">
                </asp:DropDownList>
            </td>
        </tr>
        <tr>
            <td align="right">From (dd/mm/yyyy)</td><td>:</td>
            <td align="left"><input type="text" id="txtFromDate" /></td>
        </tr>
        <tr>
            <td align="right">To</td><td>:</td>
            <td align="left"><input type="text" id="txtToDate" /> <input type="button" value="Show" onclick="_onShowClick()" /></td>
        </tr>
    </table>
    <div id="divreport"></div>
    </asp:Content>
