// Script the master page loads: helpers that the pages' markup and the HTML their code renders call.

var response = null;

// Keeps the answer of an Ajax call in `response`; "SE" means the session ended, so the user signs in again.
function GetResponse(value) {
    response = value;
    if (value == "SE") {
        window.location.href = "/Default.aspx";
    }
    return value;
}

function setMessage(text) {
    var div = document.getElementById("divMessage");
    if (div != null) {
        div.innerHTML = text;
    }
}

// Ticks or clears column `cellIndex` of every row under the header of table `tableId`.
function OnClickHeaderCheckBox(tableId, cellIndex, headerBox) {
    var rows = document.getElementById(tableId).rows;
    for (var i = 1; i < rows.length; i++) {
        var boxes = rows[i].cells[cellIndex].getElementsByTagName("input");
        if (boxes.length > 0 && !boxes[0].disabled) {
            boxes[0].checked = headerBox.checked;
        }
    }
}

// Ticks the header box of column `cellIndex` when every row's box is ticked.
function OnClickRowCheckBox(tableId, cellIndex) {
    var rows = document.getElementById(tableId).rows;
    var all = true;
    for (var i = 1; i < rows.length; i++) {
        var boxes = rows[i].cells[cellIndex].getElementsByTagName("input");
        if (boxes.length > 0 && !boxes[0].checked) {
            all = false;
        }
    }
    var header = rows[0].cells[cellIndex].getElementsByTagName("input");
    if (header.length > 0) {
        header[0].checked = all;
    }
}

// Pages once sat in an iframe of the portal; fit that frame to the page when there is one.
function ResizeIFrame() {
    if (window.frameElement != null) {
        window.frameElement.style.height = document.body.scrollHeight + "px";
    }
}

// Prints the report that holds the button (or the page's report container) in a window of its own.
function PrintReport(button) {
    var report = button ? $(button).closest("div[id]").get(0) : null;
    if (report == null) {
        report = document.getElementById("divreport") || document.getElementById("divReport");
    }
    var html = $(report).clone();
    html.find(".utilityButtons, input[type=button]").remove();
    var win = window.open("", "printwin", "left=100,top=100,width=800,height=600");
    win.document.open();
    win.document.write("<html><head><title>Report</title></head><body>" + html.html() +
        "<script>window.onload=function(){window.print();window.close();}</sc" + "ript></body></html>");
    win.document.close();
}

// Fills a select from the rows of an Ajax DataTable: first column the value, second the text.
function FillSelect(select, table, firstText) {
    select.options.length = 0;
    select.options.add(new Option(firstText || "-Select-", "0"));
    if (table == null) {
        return;
    }
    for (var i = 0; i < table.Rows.length; i++) {
        var row = table.Rows[i], keys = Object.keys(row);
        select.options.add(new Option(row[keys[1]], row[keys[0]]));
    }
}

// CourseBranchSemester.ascx: a new course brings its branches and semesters.
function CourseBranchSemester_OnCourseChange(courseId, branchId, semesterId) {
    var course = document.getElementById(courseId).value;
    FillSelect(document.getElementById(branchId), CourseBranchSemester.GetBranches(course).response);
    FillSelect(document.getElementById(semesterId), CourseBranchSemester.GetSemesters(course).response);
}

// ---- user controls and exam setup ----
// Puts into div `divId` a select `ddlId` of the regulations of the course chosen in `ddlCourse` (AjaxGeneral.GetRegulations).
// With `async` false the select is there when the function returns, so the caller may bind to it at once.
function loadRegulations(ddlCourse, divId, ddlId, async) {
    $.ajax({
        type: "POST", url: "/ajax/AjaxGeneral.ashx?m=GetRegulations", async: async, dataType: "json",
        contentType: "application/json; charset=utf-8", data: JSON.stringify([parseInt(ddlCourse.value)]),
        success: function (res) {
            var html = "<select id='" + ddlId + "'><option value='0'>-Select-</option>";
            var rows = res.response == null ? [] : res.response.Rows;
            for (var i = 0; i < rows.length; i++) {
                html += "<option>" + rows[i].regulation + "</option>";
            }
            document.getElementById(divId).innerHTML = html + "</select>";
        }
    });
}


// ---- exam cell accounts ----
// The payment fields of the exam cell entry pages (txtAmount, the date box `dateId`, ddlPayMethod, the bank select
// `bankId`, txtDDNo, txtBranch, txtDDDate, txtNarration) as the save methods take them; null, with a message, when one is missing.
function ExamCellPayment(dateId, bankId) {
    var v = function (id) { return document.getElementById(id).value.replace(/^\s+|\s+$/g, ""); };
    var amount = v("txtAmount"), method = v("ddlPayMethod"), bank = document.getElementById(bankId).value;
    if (!/^\d+$/.test(amount) || parseInt(amount, 10) == 0) { setMessage("Please enter the amount in rupees"); return null; }
    if (v(dateId) == "") { setMessage("Please enter the date"); return null; }
    if (method != "CA" && (bank == "-1" || v("txtDDNo") == "" || v("txtDDDate") == "")) {
        setMessage("Please enter the bank, number and date of the D.D./cheque");
        return null;
    }
    setMessage("");
    return [parseInt(amount, 10), v(dateId), method, method == "CA" ? -1 : parseInt(bank, 10),
        method == "CA" ? "" : v("txtDDNo"), method == "CA" ? "" : v("txtBranch"), method == "CA" ? "" : v("txtDDDate"), v("txtNarration")];
}


// ---- exam registration ----
// The file chooser of an Excel import: it offers .xls sheets.
function setJqueryBrowseControl(id) {
    $("#" + id).attr("accept", ".xls");
}


// ---- internal exams ----
// The attendance shortage report's timer (none runs) and its semester picker: #divSemesters shown as a dialog
// under defaultHeaderString; oPopupDIV is the dialog, which the page places.
var Timer = null;
var PopSemesters = {
    defaultHeaderString: "",
    oPopupDIV: null,
    showPopup: function () {
        var div = $("#divSemesters").css("position", "static");
        div.dialog({ title: this.defaultHeaderString, width: "auto", buttons: { OK: function () { $(this).dialog("close"); } } });
        div.dialog("option", "title", this.defaultHeaderString).dialog("open");
        this.oPopupDIV = div.dialog("widget").get(0);
    }
};
