/*
 * Builds HTML fragments for an exam-registration report, which client script fetches through Ajax
 * calls and puts into the page. Page_Load registers this page class and AjaxGeneral with the Ajax
 * library. Both report methods convert the date strings with General.DateConversion and read rows
 * from CAPAdminDAL.GetExamRegistrations. Each then returns either a table with serial numbers and
 * money totals, or a one-line message. The second method groups the rows by the postedby column
 * and adds an employee drop-down. Nothing is shared between calls, since each call creates its own
 * StringBuilder and data-access object.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;


public class Examinations_rptregistrationsbyreceiptno : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The Ajax library only exposes methods marked with Ajax.AjaxMethod on types registered
        // here, so both report methods below depend on this registration.
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_rptregistrationsbyreceiptno));
        Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
    }


    /// <summary>
    /// Report for one branch and registration semester: branchid and regsemester drive the query,
    /// while coursename, branch and semester only feed the header text. examtype must be exactly
    /// one character, because char.Parse throws on an empty or longer string. "A" adds an Exam Type
    /// column, "R" is labelled Regular, and any other value is labelled Supply.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowRegistratiosnsReport(int branchid, int regsemester, string examtype, string fromdate, string todate, string coursename, string branch, string semester)
    {
        StringBuilder sb = new StringBuilder();

        CAPAdminDAL objAD = new CAPAdminDAL();

        string errMsg = string.Empty;

        // The converted values, not the caller's strings, go to the query and also to the header's
        // Date Range entry, which reads as "<from> To <to>".
        fromdate = General.DateConversion(fromdate);
        todate = General.DateConversion(todate);

        // errMsg is filled through ref, and an empty message counts as success. After that, a null
        // table and an empty table each get their own message.
        DataTable dt = objAD.GetExamRegistrations(branchid, regsemester, fromdate, todate, char.Parse(examtype), ref errMsg);

        if (errMsg == string.Empty)
        {
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // examDesc is only the header label; the query receives the raw examtype
                    // character.
                    string examDesc;
                    if (examtype == "A") { examDesc = "Regular & Supply"; }
                    else if (examtype == "R") { examDesc = "Regular"; }
                    else { examDesc = "Supply"; }

                    // The filter names and values are paired by index, so a new filter needs an
                    // entry at the same position in both arrays.
                    string[] arrFilters = { "Course", "Branch", "Registration Semester", "Date Range", "Exam Type" };

                    string[] arrFiltersValues = { coursename,
                                            branch,
                                            semester,
                                            fromdate + " To " + todate,
                                            examDesc
                                        };

                    sb.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
                    sb.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
                    sb.Append("<tr><td align='center'>" + General.ReportHead("EXAM REGISTRATIONS", arrFilters, arrFiltersValues) + "</td></tr>"); //Report title

                    sb.Append("<tr><td valign='top'><table width='100%' cellpadding='2' cellspacing='0'>"); //main table

                    sb.Append("<tr class='reportHeading2WithBackground'>");
                    sb.Append("<td align='center' class='headcellBorder'>Sl.No</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Semester</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Roll.No</td>");
                    sb.Append("<td align='left' class='headcellBorder'>Student Name</td>");
                    sb.Append("<td align='center' class='headcellBorder'>No.of<br/>Subjects</td>");
                    sb.Append("<td align='left' class='headcellBorder'>Subjects</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Receipt.No</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Date</td>");
                    sb.Append("<td align='right' class='headcellBorder'>Amount</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Fine Charges</td>");
                    // This header cell and the row cell for "A" further down must stay under the
                    // same condition, or the columns shift out of line.
                    if (examtype == "A")
                    {
                        sb.Append("<td align='center' class='headcellBorder'>Exam Type</td>");
                    }
                    sb.Append("</tr>");

                    // sno numbers rows from 1 in table order. The totals add up the unformatted
                    // doubles, not the displayed text.
                    int sno = 1;
                    double totalAmount = 0;
                    double totalFine = 0;

                    foreach (DataRow row in dt.Rows)
                    {
                        double amount = Convert.ToDouble(row["amount"]);
                        double fine = Convert.ToDouble(row["fineamount"]);

                        sb.Append("<tr>");
                        sb.Append("<td align='center' class='cellBorder'>" + sno + "</td>");
                        sb.Append("<td align='center' class='cellBorder'>" + row["semester"].ToString() + "</td>");
                        sb.Append("<td align='center' class='cellBorder'>" + row["rollno"].ToString() + "</td>");
                        sb.Append("<td align='lefy' class='cellBorder'>" + row["studentname"].ToString() + "</td>");
                        sb.Append("<td align='center' class='cellBorder'>" + row["noofsubjects"].ToString() + "</td>");
                        sb.Append("<td align='left' class='cellBorder'>" + row["subjects"].ToString() + "</td>");
                        sb.Append("<td align='center' class='cellBorder'>" + row["dayreceiptno"].ToString() + "</td>");
                        sb.Append("<td align='center' class='cellBorder'>" + row["rdate"].ToString() + "</td>");
                        sb.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(amount, false) + "</td>");
                        sb.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(fine, false) + "</td>");
                        if (examtype == "A")
                        {
                            // Any examtype other than "S" is shown as Regular.
                            sb.Append("<td align='center' class='cellBorder'>" + (row["examtype"].ToString() == "S" ? "Supply" : "Regular") + "</td>");
                        }
                        sb.Append("</tr>");

                        sno++;
                        totalAmount += amount;
                        totalFine += fine;
                    }

                    sb.Append("<tr class='reportHeading2'>");
                    // The label spans the first eight columns, so the two sums sit under Amount
                    // and Fine Charges.
                    sb.Append("<td colspan='8' align='right' class='cellBorder'>Total</td>");
                    sb.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(totalAmount, false) + "</td>");
                    sb.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(totalFine, false) + "</td>");
                    sb.Append("</tr>");

                    sb.Append("</table></td></tr>"); //closing main table

                    sb.Append("</table>");

                    sb.Append("</div></br>");

                    // The utility buttons receive a script snippet that empties the divreport
                    // element and then calls ResizeIFrame.
                    sb.Append(General.AppendUtilityButtons(true, "$('#divreport').html('');ResizeIFrame();"));
                }
                else
                {
                    sb.Append("<span class='style24'>No data found</span>");
                }
            }
            else
            {
                sb.Append("<span class='style24'>Error while getting data</span>");
            }
        }
        else
        {
            // The error text from the data layer is shown to the user as it is.
            sb.Append("<span class='style24'>Error:" + errMsg + "</span>");
        }

        return sb.ToString();
    }


    /// <summary>
    /// Report grouped by the employee in postedby. It always queries with branch 0 and semester -1,
    /// whatever the caller passes. An employeeid above 0 limits the groups to that postedby value;
    /// otherwise every employee whose postedby is above 0 gets a group. The examtype rules are the
    /// same as in the method above.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowRegistratiosnsReport_ByEmployee(string examtype, string fromdate, string todate, int employeeid)
    {
        StringBuilder sb = new StringBuilder();

        CAPAdminDAL objAD = new CAPAdminDAL();

        string errMsg = string.Empty;

        fromdate = General.DateConversion(fromdate);
        todate = General.DateConversion(todate);

        DataTable dt = objAD.GetExamRegistrations(0, -1, fromdate, todate, char.Parse(examtype), ref errMsg);

        if (errMsg == string.Empty)
        {
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // ToTable with distinct set to true keeps one row per postedby/employeename
                    // pair. Each pair then appears once in the drop-down and in the grouping loop,
                    // but the same postedby with two different names would yield two entries.
                    DataTable dtEmployees = dt.DefaultView.ToTable(true, "postedby", "employeename");

                    DataRow[] employees;
                    // Only this filtered array drives the groups, while the drop-down below lists
                    // every distinct pair. For example, employeeid 5 reports only postedby 5, yet
                    // every employee stays selectable, with 5 marked selected.
                    if (employeeid > 0)
                    {
                        employees = dtEmployees.Select("postedby=" + employeeid);
                    }
                    else
                    {
                        employees = dtEmployees.Select("postedby>0");
                    }

                    sb.Append("<table width='95%' cellpadding='2' cellspacing='0'>");
                    sb.Append("<tr>");
                    sb.Append("<td style='width:40%' align='right'>Employee:</td>");
                    sb.Append("<td align='left'>");
                    sb.Append("<select id='ddlemp' >");
                    sb.Append("<option value='0'>-All-</option>");
                    foreach (DataRow emp in dtEmployees.Rows)
                    {
                        // The match is a string comparison with employeeid. When employeeid is 0
                        // and no postedby is "0", no option gets the selected attribute, so the
                        // browser shows the first one, -All-.
                        sb.Append("<option value='" + emp["postedby"].ToString() + "' " + (emp["postedby"].ToString() == employeeid.ToString() ? "selected='selected'" : "") + ">" + emp["employeename"].ToString() + "</option>");
                    }
                    sb.Append("</select>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("</table>");

                    sb.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
                    sb.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
                    sb.Append("<tr><td align='center'>" + General.ReportHead("EXAM REGISTRATIONS BY EMPLOYEE") + "</td></tr>"); //Report title

                    sb.Append("<tr><td valign='top'><table width='100%' cellpadding='2' cellspacing='0'>"); //main table

                    sb.Append("<tr class='reportHeading2WithBackground'>");
                    sb.Append("<td align='center' class='headcellBorder'>Sl.No</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Receipt.No</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Date</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Roll.No</td>");
                    sb.Append("<td align='left' class='headcellBorder'>Student Name</td>");
                    sb.Append("<td align='right' class='headcellBorder'>Amount Paid</td>");
                    sb.Append("<td align='right' class='headcellBorder'>Fine Charges</td>");
                    if (examtype == "A")
                    {
                        sb.Append("<td align='center' class='headcellBorder'>Exam Type</td>");
                    }
                    sb.Append("</tr>");

                    // sno and the grand totals are declared outside the employee loop, so serial
                    // numbers run on across groups instead of restarting for each employee.
                    int sno = 1;
                    double grandAmount = 0;
                    double grandFine = 0;

                    foreach (DataRow emp in employees)
                    {
                        // Each group takes its rows from the full table by that employee's
                        // postedby value, sorted by the dor column.
                        DataRow[] rows = dt.Select("postedby=" + emp["postedby"].ToString(), "dor");
                        double empAmount = 0;
                        double empFine = 0;

                        // A heading row names the employee before that employee's rows.
                        sb.Append("<tr><td align='left' colspan='7' class='reportHeading2'>Employee Name:" + emp["employeename"].ToString() + "</td></tr>");

                        foreach (DataRow row in rows)
                        {
                            double amount = Convert.ToDouble(row["amount"]);
                            double fine = Convert.ToDouble(row["fineamount"]);

                            sb.Append("<tr>");
                            sb.Append("<td align='center' class='cellBorder'>" + sno + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["dayreceiptno"].ToString() + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["rdate"].ToString() + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["rollno"].ToString() + "</td>");
                            sb.Append("<td align='lefy' class='cellBorder'>" + row["studentname"].ToString() + "</td>");
                            sb.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(amount, false) + "</td>");
                            sb.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(fine, false) + "</td>");
                            if (examtype == "A")
                            {
                                sb.Append("<td align='center' class='cellBorder'>" + (row["examtype"].ToString() == "S" ? "Supply" : "Regular") + "</td>");
                            }
                            sb.Append("</tr>");

                            sno++;
                            empAmount += amount;
                            empFine += fine;
                        }

                        sb.Append("<tr class='reportHeading2'>");
                        // The label spans five columns, so the employee subtotals line up under
                        // Amount Paid and Fine Charges.
                        sb.Append("<td colspan='5' align='right' class='cellBorder'>" + emp["employeename"].ToString() + " Total</td>");
                        sb.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(empAmount, false) + "</td>");
                        sb.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(empFine, false) + "</td>");
                        sb.Append("</tr>");

                        // Grand totals add up the subtotals of the listed groups only. Two
                        // employees with 100 and 250 paid give 350, and a report filtered to one
                        // employee has a grand total equal to that employee's subtotal.
                        grandAmount += empAmount;
                        grandFine += empFine;
                    }

                    sb.Append("<tr class='reportHeading2'>");
                    sb.Append("<td colspan='5' align='right' class='cellBorder'>Grand Total</td>");
                    sb.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(grandAmount, false) + "</td>");
                    sb.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(grandFine, false) + "</td>");
                    sb.Append("</tr>");

                    sb.Append("</table></td></tr>"); //closing main table

                    sb.Append("</table>");

                    sb.Append("</div></br>");

                    sb.Append(General.AppendUtilityButtons(true, "$('#divreport').html('');ResizeIFrame();"));
                }
                else
                {
                    sb.Append("<span class='style24'>No data found</span>");
                }
            }
            else
            {
                sb.Append("<span class='style24'>Error while getting data</span>");
            }
        }
        else
        {
            sb.Append("<span class='style24'>Error:" + errMsg + "</span>");
        }

        return sb.ToString();
    }
}
