/*
 * Builds the HTML of one student's external-exam progress report for the browser to request over
 * Ajax. Page_Load registers this page class and AjaxGeneral with the Ajax library so the client
 * can call ShowProgressReport. That method reads the session, fetches one row per subject through
 * CAPAdminDAL, and writes four parts: a header, a roll/name strip, a marks table with column
 * totals, and an optional remarks row. The reply is the HTML, then "@", then a count: the fetched
 * row count, or 0 when the fetch returned null. The one exception is the bare "SE" sent when the
 * session has no exam academic year.
 */
using System;
using System.Data;
using System.Net.Mail;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using NsCAPBAL;


public partial class Examinations_extprogressreport : System.Web.UI.Page
{

    public string remarks = string.Empty;


    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration sits outside the postback check, so the client proxies for both classes are
        // registered on every request to the page.
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_extprogressreport));
        Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));

        if (!Page.IsPostBack)
        {

        }
    }

    /// <summary>
    /// Read access to session state is requested because the method checks
    /// Session["Exam_AcademicYearID"]. stuid, examyearchartid and semval go to the data layer. sem
    /// is only displayed.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string ShowProgressReport(long stuid, int examyearchartid, string sem, int semval)
    {
        // "SE" carries no "@count" suffix, so the caller has to test for it before splitting the
        // reply on "@".
        if (Session["Exam_AcademicYearID"] == null)
            return "SE";
        //Table data fetching
        CAPAdminDAL objAD = new CAPAdminDAL();

        DataTable dt;

        string studentname = string.Empty;

        // Whatever the academic year value, the report is fetched with the same stuid,
        // examyearchartid and semval, so only the presence of the session value affects the
        // outcome.
        if (General.GetInt(Session["Exam_AcademicYearID"].ToString()) == 10)
        {
            dt = objAD.GetExternalProgressReport(stuid, examyearchartid, semval);



        }
        else
        {

            dt = objAD.GetExternalProgressReport(stuid, examyearchartid, semval);


        }

        

            // A null table is treated as a failed fetch and gets an error span with a count of
            // "0". An empty table gets the "No data found" message further down.
            if (dt != null)
            {
                StringBuilder sb = new StringBuilder();
                if (dt.Rows.Count > 0)
                {
                    // The logo path is built from the ClientName app setting. If that key is
                    // missing, AppSettings returns null and the ToString call throws.
                    string logoImage = "<img src='../CAPFiles/" + System.Configuration.ConfigurationManager.AppSettings["ClientName"].ToString() + "/thumbnails/logo.png' width='50' height='50'  style='margin:3;float:right' />";

                    // These labels are paired by index with subHeadingvalues below, so
                    // General.ReportHead needs both arrays in the same order and of the same
                    // length (five here).
                    string[] subheadings = { "Course", "RegulationCode", "Branch", "Sem", "Month" };

                    // The header fields are read from the first row only, on the basis that every
                    // row of the result carries the same student, course, branch and exam month.
                    string roll = dt.Rows[0]["RollNo"].ToString();
                    if (dt.Rows[0]["Name"].ToString() == string.Empty)
                    {
                        studentname = string.Empty;
                    }
                    else
                    {
                        studentname = dt.Rows[0]["Name"].ToString();
                    }

                    string course = dt.Rows[0]["Course"].ToString();
                    string regulation = dt.Rows[0]["RegulationCode"].ToString();
                    string branch = dt.Rows[0]["Branch"].ToString();


                    // sem comes from the caller and is HTML-encoded. The other values are written
                    // exactly as the data layer returned them.
                    string[] subHeadingvalues = { course, regulation, branch, HttpUtility.HtmlEncode(sem), dt.Rows[0]["ExamMonth"].ToString() };

                    sb.Append("<table width='850px' align='center' cellpadding='0' cellspacing='0'>");

                    sb.Append("<tr ><td align='center' width='49%'>" + logoImage + "</td>");
                    sb.Append("<td align='center' class='reportTitle'>" + "RIVERSIDE TECHNICAL INSTITUTE" + "<br />" + "(Autonomous)" + "<br />" + "(Main Road, Springfield - 000 000)" + "<br />" + "W.E.F from 2008 Admitted Batch" + "</td>");
                    sb.Append("<td align='left'><img src='../CAPFiles/jntuk-logo.jpg' width='50' height='50' style='margin:3;float:left' /></td>");
                    sb.Append("</tr>");


                    sb.Append("<tr><td colspan='3' align='left'>" + General.ReportHead("Progress Report", subheadings, subHeadingvalues) + "</td></tr>");



                    // Nested one-row table that shows the roll number and the student name above
                    // the marks grid.
                    sb.Append("<tr><td colspan='3' align='left' valign='top'>");
                    sb.Append("<table cellpadding='0' cellspacing='0' width='100%' align='left'>");
                    sb.Append("<tr>");
                    sb.Append("<td align='left' width='81px'>Roll No.</td>");
                    sb.Append("<td width='10px'को;पः</td>");
                    sb.Append("<td align='left'><span style='letter-spcing:3px;'>" + roll + "</span></td>");
                    sb.Append("<td align='CENTER' width='6px'></td>");
                    sb.Append("<td  align='right'>Name</td>");
                    sb.Append("<td width='10px'को;पः</td>");
                    sb.Append("<td align='left' colspan='6'><span style='letter-spcing:3px;'>" + studentname + "</span></td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td >&nbsp;</td>");
                    sb.Append("</tr>");
                    sb.Append("</table>");
                    sb.Append("</td></tr>");


                    sb.Append("<tr>");
                    sb.Append("<td colspan='3' align='center' valign='top'>");
                    // Marks grid with nine columns. The header order here must match the cell
                    // order written for each row in the loop, and the colspan of 9 on the remarks
                    // row.
                    sb.Append("<table cellpadding='2' style='border-spacing:4' cellspacing='0' width='100%' align='center'>");
                    sb.Append("<tr class='reportHeading3WithBorder'>");
                    sb.Append("<td align='left' class='headcellBorder'><b>Sl.No</b></td>");
                    sb.Append("<td align='left'  class='headcellBorder'><b>Code</b></td>");
                    sb.Append("<td align='left'  class='headcellBorder'><b>Title</b></td>");
                    sb.Append("<td align='left'  class='headcellBorder'><b>Internals</b></td>");
                    sb.Append("<td align='left'  class='headcellBorder'><b>Externals</b></td>");
                    sb.Append("<td align='left'  class='headcellBorder'><b>Total</b></td>");
                    sb.Append("<td align='left'  class='headcellBorder'><b>Grade</b></td>");
                    sb.Append("<td align='left'  class='headcellBorder'><b>Result</b></td>");
                    sb.Append("<td align='left'  class='headcellBorder'><b>Credits</b></td>");
                    sb.Append("</tr>");
                    // Running sums for the footer row. grandtotal comes from the Total column,
                    // internalTotal and externalTotal from the Internal and External columns, and
                    // studentSecuredCredits from passed subjects only.
                    double grandtotal = 0;

                    double internalTotal = 0;
                    double externalTotal = 0;
                    double studentSecuredCredits = 0;


                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            int sno = i + 1;
                            sb.Append("<tr>");
                            sb.Append("<td align='left' class='cellBorder'>" + sno.ToString() + "</td>");
                            sb.Append("<td align='left' class='cellBorder'>" + dt.Rows[i]["subjectCode"].ToString() + "</td>");
                            sb.Append("<td align='left' class='cellBorder'>" + dt.Rows[i]["Description"].ToString() + "</td>");

                            // An empty value and "AB" both show a dash and add nothing. Any other
                            // value is shown as given, and unless it is "-" it is added through
                            // Convert.ToInt32, which throws on text that isn't a whole number.
                            // Example: internals 20, AB and 25 give internalTotal 45.
                            if (dt.Rows[i]["Internal"].ToString() == string.Empty)
                            {

                                sb.Append("<td align='left' class='cellBorder'>-</td>");
                            }
                            else if (dt.Rows[i]["Internal"].ToString() == "AB")
                            {

                               
                                sb.Append("<td align='left' class='cellBorder'>-</td>");
                            }
                            else
                            {

                                sb.Append("<td align='left' class='cellBorder'>" + dt.Rows[i]["Internal"].ToString() + "</td>");
                                if (dt.Rows[i]["Internal"].ToString() != "-")
                                    internalTotal = internalTotal + Convert.ToInt32(dt.Rows[i]["Internal"].ToString());
                            }

                            // Externals follow the same rules as internals: empty or "AB" shows a
                            // dash and isn't summed, "-" is shown but not summed, and other values
                            // must parse as integers.
                            if (dt.Rows[i]["External"].ToString() == string.Empty)
                            {

                                sb.Append("<td align='left' class='cellBorder'>-</td>");
                            }
                            else if (dt.Rows[i]["External"].ToString() == "AB")
                            {

                                sb.Append("<td align='left' class='cellBorder'>-</td>");
                            }
                            else
                            {
                                sb.Append("<td align='left' class='cellBorder'>" + dt.Rows[i]["External"].ToString() + "</td>");
                                if (dt.Rows[i]["External"].ToString() != "-")
                                    externalTotal = externalTotal + Convert.ToInt32(dt.Rows[i]["External"].ToString());
                            }


                            sb.Append("<td align='left' class='cellBorder'>" + dt.Rows[i]["Total"].ToString() + "</td>");
                            grandtotal = grandtotal + Convert.ToDouble(dt.Rows[i]["Total"].ToString());

                            // A missing grade is shown as a dash.
                            if (dt.Rows[i]["Grade"].ToString() == string.Empty)
                            {
                                sb.Append("<td align='left' class='cellBorder'>-</td>");

                            }
                            else
                            {
                                sb.Append("<td align='left' class='cellBorder'>" + dt.Rows[i]["Grade"].ToString() + "</td>");
                            }

                            // The checks run in order. Result "P" shows Pass. Result "A" shows a
                            // red Fail. Otherwise Grade "F" shows a red Fail. Any other Result
                            // text is printed as is. Example: Result "F" with Grade "F" prints a
                            // red Fail, but Result "F" with Grade "D" prints the raw "F".
                            if (dt.Rows[i]["Result"].ToString() == "P")
                            {

                                sb.Append("<td align='left' class='cellBorder'>Pass</td>");
                            }
                            else if (dt.Rows[i]["Result"].ToString() == "A")
                            {

                                sb.Append("<td align='left' class='cellBorder' style='color:Red'>Fail</td>");

                            }
                            else if (dt.Rows[i]["Grade"].ToString() == "F")
                            {

                                sb.Append("<td align='left' class='cellBorder' style='color:Red'>Fail</td>");

                            }
                            else
                            {
                                sb.Append("<td align='left' class='cellBorder'>" + dt.Rows[i]["Result"].ToString() + "</td>");
                            }

                            sb.Append("<td align='right' class='cellBorder'>" + dt.Rows[i]["Credits"].ToString() + "</td>");

                            // Credits count toward the secured total only on rows whose Result is
                            // "P", and a "-" is skipped. Example: a passed 3-credit subject and a
                            // failed 4-credit subject give 3.
                            if (dt.Rows[i]["Result"].ToString() == "P")
                            {
                                if (dt.Rows[i]["Credits"].ToString() != "-")
                                    studentSecuredCredits = studentSecuredCredits + Convert.ToInt32(dt.Rows[i]["Credits"].ToString());

                            }
                            sb.Append("</tr>");
                        }
                        // Footer row. The three sums sit under Internals, Externals and Total, and
                        // the secured credits sit under Credits. The other cells are left blank so
                        // the columns line up.
                        sb.Append("<tr class='reportHeading3WithBackground'>");
                        sb.Append("<td align='left' class='headcellBorder'>&nbsp;</td>");
                        sb.Append("<td align='left' class='headcellBorder'>&nbsp;</td>");
                        sb.Append("<td align='right'  class='headcellBorder'><b>Total Marks&nbsp;</b></td>");
                        sb.Append("<td align='left'  class='headcellBorder'><b>" + internalTotal + "</b></td>");
                        sb.Append("<td align='left'  class='headcellBorder'><b>" + externalTotal + "</b></td>");
                        sb.Append("<td align='left'  class='headcellBorder'><b>" + grandtotal + "</b></td>");
                        sb.Append("<td align='left'  class='headcellBorder'>&nbsp;</td>");
                        sb.Append("<td align='left'  class='headcellBorder'>&nbsp;</td>");
                        sb.Append("<td align='right'  class='headcellBorder'><b>" + studentSecuredCredits + "</b></td>");
                        sb.Append("</tr>");
                        int absent = 0;
                        int fail = 0;

                        // DataTable.Select counts rows whose Result is exactly 'A', then rows
                        // whose Result is exactly 'F'. A row shown as Fail only because its Grade
                        // is "F" falls into neither count.
                        DataRow[] dr = dt.Select("Result='A'");
                        if (dr.Length > 0)
                        {
                            absent = dr.Length;
                        }

                        DataRow[] dr1 = dt.Select("Result='F'");
                        if (dr1.Length > 0)
                        {
                            fail = dr1.Length;
                        }

                        // The remarks row is added only when at least one subject is counted as
                        // absent or failed. It spans all nine columns.
                        int remaining = absent + fail;

                        if (remaining > 0)
                        {
                            sb.Append("<tr>");
                            sb.Append("<td  colspan='9' class='cellBorder' style='color:Red'>Remarks: Student has for " + absent + " Subjects and failed in " + fail + " Subjects</td>");
                            sb.Append("</tr>");
                        }
                        sb.Append("</table>");
                        sb.Append("</td></tr>");


                        sb.Append("</table>");
                        sb.Append("</div></div></br> ");

                        // The false flag and the script are handed to
                        // General.AppendUtilityButtons. The script text clears the #divreport
                        // element.
                        sb.Append(General.AppendUtilityButtons(false, "divreport;$('#divreport').html('')"));

                    }

                    // The count after "@" is the number of subject rows, not the number of
                    // students.
                    return sb.ToString() + "@" + dt.Rows.Count.ToString();
                }
                else
                {
                    // With no rows, the reply is a message naming the encoded sem value, followed
                    // by "@0".
                    sb = new StringBuilder();
                    sb.Append("<span class='style24'>No data found for year:" + HttpUtility.HtmlEncode(sem) + "</span>");

                    return sb.ToString() + "@" + dt.Rows.Count.ToString();
                }
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<span class='style24'>Error while getting data</span>");

                return sb.ToString() + "@" + "0";
            }

    }



}
