/*
 * Serves an ASP.NET page that builds a printable progress report as HTML strings returned to
 * client script. On the first request Page_Load hooks the body onload handler and gives the
 * course, branch, semester and section picker its script call lists. It also registers the class
 * so the two AjaxMethod members can be called from the browser. FillExamNames returns a select
 * list of the internal exams for a course and semester. GenerateProgressReport reads a seven-table
 * data set plus a rank table and writes one page-breaking block per student, with theory and lab
 * marks, followed by Print and Cancel buttons. The objDal field is replaced on every call, so no
 * data layer state carries between requests.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using NsCAPDAL;
using Ajax;

/// <summary>
/// Code-behind for the report page; all output is built as markup text rather than server controls,
/// so the client script inserts the returned strings itself.
/// </summary>
public class Academics_progressreport : System.Web.UI.Page
{
    protected global::CourseBranchSemester CourseBranchSemester1;
    /// <summary>
    /// Set afresh inside each Ajax method before use, so it never needs to survive between
    /// requests.
    /// </summary>
    private CAPAdminDAL objDal;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the client proxies for the AjaxMethod
        // members stay available.
        Utility.RegisterTypeForAjax(typeof(Academics_progressreport));
        // The wiring below is only needed on first render.
        if (!IsPostBack)
        {
            HtmlGenericControl MasterBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            // Register the ajax javascript function
            if (MasterBody != null)
            {
                // The body element is looked up through the master page, and the handler is added
                // only when it exists, so a master page without MasterBody simply skips it.
                MasterBody.Attributes.Add("onload", "_onBodyLoad()");
            }
            // Set Javascript functions in the courseBranchSemester control
            CourseBranchSemester1.CourseMethods = "_onCancelClick();_fillExamTypes();";
            CourseBranchSemester1.BranchMethods = "_onCancelClick()";
            CourseBranchSemester1.SemesterMethods = "_onCancelClick();_fillExamTypes();";
            CourseBranchSemester1.SectionMethods = "_onCancelClick()";
        }
    }

    [AjaxMethod]
    public string FillExamNames(int CourseId, int SemesterId)
    {
        // Builds a complete select element with the fixed id ddlExam, so the caller can replace
        // the old list wholesale.
        StringBuilder sbExams = new StringBuilder();
        objDal = new CAPAdminDAL();
        DataTable dt = objDal.GetInternalExams(CourseId, SemesterId).Tables[0];
        // Option value 0 is the placeholder that marks no exam chosen.
        sbExams.Append("<select id='ddlExam'><option value='0'>-Select Exam-</option>");
        foreach (DataRow drExams in dt.Rows)
        {
            // Both the id and the name are HTML-encoded so that exam text cannot break the
            // generated markup; one option is written for each row of the first table.
            sbExams.Append("<option value='" + HttpUtility.HtmlEncode(drExams["ExamId"].ToString()) + "'>"
                + HttpUtility.HtmlEncode(drExams["ExamName"].ToString()) + "</option>");
        }
        sbExams.Append("</select>");
        return sbExams.ToString();
    }

    [AjaxMethod]
    public string GenerateProgressReport(int CourseId, int BranchId, int SemesterId, int Section, int ExamId, string Semester, string Branch,
        string ExamName, bool AllowPrint)
    {
         
        // Every branch below appends to this builder, so the method always returns some markup:
        // the report, a no-data message or an error message.
        StringBuilder strbReport = new StringBuilder();
        objDal = new CAPAdminDAL();
        // A null data set is the only case that yields the database error text.
        DataSet ds = objDal.GenerateProgressReport(CourseId, BranchId, SemesterId, Section, ExamId);
        if (ds != null)
        {
            bool AnyData = false;
            if (ds.Tables.Count > 0)
            {
                string RollNo, StudentName;
                // Tables are read by position, so the data layer must return them in this order:
                // students, results, conducted dates, students again, subjects, max and pass
                // marks, and class held days.
                DataTable dtmain = ds.Tables[0];
                DataTable dtresult = ds.Tables[1];
                DataTable dtconducteddate = ds.Tables[2];
                DataTable dtstudent = ds.Tables[3];
                DataTable dtsubjects = ds.Tables[4];
                DataTable dtMaxPassMarks = ds.Tables[5];
                DataTable dtclasshelddays = ds.Tables[6];
                General objGeneral = new General();
                // Ranks come from a separate call, are matched to students by RollNo further down,
                // and are not part of the data set.
                DataTable dtrank = objGeneral.ShowStudentsRank(CourseId, BranchId, SemesterId, Section, ExamId);

                // Subjects are split by SubjectType, with T for theory and L for lab; any other
                // type appears in neither section.
                DataRow[] drTheory = dtsubjects.Select("SubjectType='T'");
                DataRow[] drLab = dtsubjects.Select("SubjectType='L'");
                string strlastmonth = "";
                double totalClassesHeld = 0;
                int theorycols = dtconducteddate.Columns.Count;
                string strCol = "";
                if (dtconducteddate.Rows.Count > 0)
                {
                    // Taken from the last conducted-date row. The first two characters are parsed
                    // only to get the short month name and the text from index 3 on is kept, so a
                    // value starting with 03 followed by X at index 3 becomes "Mar, X".
                    strlastmonth = dtconducteddate.Rows[dtconducteddate.Rows.Count - 1]["MonthNYear"].ToString();
                    DateTime dttemp = DateTime.Parse(strlastmonth.Substring(0, 2) + "/01/2008");
                    strlastmonth = dttemp.ToString("MMM") + ", " + strlastmonth.Substring(3);
                    foreach (DataRow dr in drTheory)
                    {
                        // Brackets let Compute accept a short form containing spaces or symbols as
                        // a column name.
                        strCol = "[" + dr["ShortForm"].ToString() + "]";
                        // Sums that subject's column over all conducted-date rows. Sum returns
                        // DBNull when the column has no non-null values, which counts as 0, and
                        // Convert.ToInt16 throws for sums outside the Int16 range.
                        object obj = dtconducteddate.Compute("Sum(" + strCol + ")", "");
                        int tot = 0;
                        if (obj != DBNull.Value)
                        {
                            tot = Convert.ToInt16(obj);
                        }
                        totalClassesHeld =totalClassesHeld+ tot;
                    }
                    if (dtclasshelddays.Rows.Count > 0)
                    {
                        // Adds the first cell of the class held days table on top of the
                        // per-subject sums.
                        totalClassesHeld = totalClassesHeld + Convert.ToDouble(dtclasshelddays.Rows[0][0]);
                    }
                }

                // Decides at the end whether the buttons or the no-data message are shown.
                AnyData = dtmain.Rows.Count > 0;
                strbReport.Append("<div id='tblReport' style='background-color:white;'>");
                foreach (DataRow dr in dtmain.Rows)
                {
                    RollNo = dr["RollNo"].ToString();
                    StudentName = dr["StudentName"].ToString();
                    // Each student gets an outer table with page-break-after, so printing puts one
                    // student per page.
                    strbReport.Append("<table  style='page-break-after:always'><tr><td colspan='2'>");
                    strbReport.Append("<div class='reportMainHeading' align='center' >" + General.ReportHead("PROGRESS REPORT") + "</div>");

                    strbReport.Append("<br/><br/><div style='text-align:left'><table width='50%' cellspacing='0' cellpadding='2'>");
                    strbReport.Append("<tr><td style='width:10%'></td><td style='width:10%' align='left' class='reportHeading1'>To</td><td></td></tr>");
                    strbReport.Append("<tr><td></td><td colspan='2' align='left'>");
                    // Address block; name and permanent address are encoded because they come
                    // straight from the data.
                    strbReport.Append(HttpUtility.HtmlEncode(dr["StudentName"].ToString()));
                    strbReport.Append("<br/>" + HttpUtility.HtmlEncode(dr["PermanentAddress"].ToString()) );
                    strbReport.Append("</td></tr>");
                    strbReport.Append("</table></div><br/>");

                    // Only the first matching rank row is used; no match prints "-", which agrees
                    // with the note that failed students get no rank.
                    DataRow[] drrank = dtrank.Select("RollNo='" + dr["RollNo"].ToString() + "'");
                    strbReport.Append("<br/><br/><div class='reportHeading1'>PERFORMANCE IN THE " + HttpUtility.HtmlEncode(ExamName.ToUpper()) + " EXAM</div>");
                    strbReport.Append("<br/><table width='95%' cellspacing='0' cellpadding='2'>");
                    strbReport.Append("<tr align='left'><td style='width:15%' class='reportHeading2' align='right'>Name</td><td style='width:1%'>:</td>" + 
                        "<td style='width:34%' class='reportData2'>" + HttpUtility.HtmlEncode(StudentName) + "<td style='width:15%' class='reportHeading2' align='right'>Date</td><td style='width:1%'>:</td>" +
                        "<td class='reportData2'>" + General.ConvertUTCTimeToIndianTime().ToString("dd-MM-yyyy") + "</td></tr>");
                    strbReport.Append("<tr align='left'><td class='reportHeading2' align='right'>Roll No</td><td>:</td><td class='reportData2'>" + HttpUtility.HtmlEncode(RollNo) + "</td><td align='right'>Rank</td><td>:</td>");
                    strbReport.Append("<td class='reportData2' align='left'>");
                    if (drrank.Length > 0)
                    { strbReport.Append(HttpUtility.HtmlEncode(drrank[0]["Rank"].ToString())); }
                    else {strbReport.Append("-"); }
                    strbReport.Append("</td></tr>");
                    strbReport.Append("<tr align='left'><td class='reportHeading2' align='right'>Branch</td><td>:</td><td class='reportData2'>" + HttpUtility.HtmlEncode(Branch) + "</td><td align='right' class='reportHeading2'>Semester</td><td>:</td><td class='reportData2'>" + HttpUtility.HtmlEncode(Semester) + "</td></tr>");
                    strbReport.Append("</table>");

                    DataRow[] drstudid = dtstudent.Select("StudentId=" + dr["StudentId"].ToString());
                    int theorymaxmarks = 0, theorypassmarks = 0, labmaxmarks = 0, labpassmarks = 0;
                    double percentage = 0;
                    // Max and pass marks come from the first T row and the first L row, so every
                    // subject of a type shares one limit. With no such row both stay 0, and every
                    // number then passes while the percentage becomes infinity or NaN.
                    drstudid = dtMaxPassMarks.Select("SubjectType='T'");
                    if (drstudid.Length > 0)
                    {
                        theorymaxmarks = Convert.ToInt16(drstudid[0]["MaxMarks"]);
                        theorypassmarks = Convert.ToInt16(drstudid[0]["PassMarks"]);
                    }
                    drstudid = dtMaxPassMarks.Select("SubjectType='L'");
                    if (drstudid.Length > 0)
                    {
                        labmaxmarks = Convert.ToInt16(drstudid[0]["MaxMarks"]);
                        labpassmarks = Convert.ToInt16(drstudid[0]["PassMarks"]);
                    }
                    strbReport.Append("<table width='95%' cellspacing='1' cellpadding='2' border='0' style='background-color:Gray'>");
                    strbReport.Append("<tr  class='reportHeading1' style='background-color:White'><td style='width:40%' align='left'>Subject</td><td style='width:15%' align='left'>Subject Code</td>");
                    strbReport.Append("<td style='width:15%'>Marks<br/>Obtained</td><td style='width:15%'>%<br/> of marks</td><td style='width:15%'>Result</td></tr>");

                    //theory
                    strbReport.Append("<tr style='background-color:White'><td colspan='5' class='reportHeading1' style='background-color:White' align='left'>Theory</td></tr>");
                    // Gets the student's marks row, whose columns are named by subject short form;
                    // only the first match is read. This array is also used by the lab loop below,
                    // so it must not be reassigned between the two loops.
                    drstudid = dtresult.Select("RollNo='" + RollNo + "'");//rows with marks
                    DataRow[] drsub = dtsubjects.Select("SubjectType='T'"); //all theory subjects
                    foreach (DataRow dr1 in drsub)
                    {
                        string shortform = dr1["ShortForm"].ToString();
                        // A student with no result row still gets a line for every subject, filled
                        // with dashes.
                        if (drstudid.Length > 0)
                        {
                            string marksobtained = "";
                            string result = "Fail";
                            percentage = 0;
                            // A null cell means the subject was not conducted: marks show NC and
                            // both percentage and result show "-".
                            if (drstudid[0][shortform] == DBNull.Value)
                            {
                                marksobtained = "NC";
                                result = "-";
                            }
                            else if (drstudid[0][shortform].ToString() == "250")
                            {
                                // A stored value of exactly "250" prints as A. It keeps result
                                // Fail and percentage 0 and skips the numeric path.
                                marksobtained = "A";
                            }
                            else
                            {
                                marksobtained = drstudid[0][shortform].ToString();
                                // The percentage is unrounded, so 25 of 50 gives 50, while uneven
                                // ratios print with many decimals.
                                percentage = Convert.ToDouble(marksobtained) / theorymaxmarks * 100;
                                // Pass needs marks at or above the pass mark. Convert.ToInt16 on
                                // the text throws for non-integer or out-of-range values, such as
                                // a decimal mark.
                                if (Convert.ToInt16(marksobtained) >= theorypassmarks) { result = "Pass"; }
                            }

                            strbReport.Append("<tr style='background-color:White' class='reportData2'><td align='left'>" + HttpUtility.HtmlEncode(dr1["SubjectName"].ToString())
                                + "</td><td align='left'>" + HttpUtility.HtmlEncode(shortform) + "</td>");
                            // The percentage column tests marksobtained against "NC", so an A
                            // entry shows the 0 it was given.
                            strbReport.Append("<td>" + HttpUtility.HtmlEncode(marksobtained) + "</td><td>" + (marksobtained == "NC" ? "-" : percentage.ToString())
                                + "</td><td>" + result + "</td></tr>");
                        }
                        else
                        {
                            strbReport.Append("<tr style='background-color:White' class='reportData2'>" +
                            "<td align='left'>" +
                            HttpUtility.HtmlEncode(dr1["SubjectName"].ToString()) + "</td>" +
                            "<td align='left'>" + HttpUtility.HtmlEncode(shortform) + "</td>");
                            strbReport.Append("<td>-</td><td>-</td><td>-</td></tr>");
                        }
                    }

                    //Labs
                    strbReport.Append("<tr style='background-color:White'><td colspan='5' class='reportHeading1' align='left'>Lab</td></tr>");
                    // Lab rows follow the same rules as theory but use the lab max and pass marks.
                    drsub = dtsubjects.Select("SubjectType='L'");
                    foreach (DataRow dr1 in drsub)
                    {
                        string shortform = dr1["ShortForm"].ToString();
                        if (drstudid.Length > 0)
                        {
                            string marksobtained = "";
                            string result = "Fail";
                            percentage = 0;
                            if (drstudid[0][shortform] == DBNull.Value)
                            {
                                marksobtained = "NC";
                                result = "-";
                            }
                            else if (drstudid[0][shortform].ToString() == "250")
                            {
                                marksobtained = "A";
                            }
                            else
                            {
                                marksobtained = drstudid[0][shortform].ToString();
                                percentage = Convert.ToDouble(marksobtained) / labmaxmarks * 100;
                                if (Convert.ToInt16(marksobtained) >= labpassmarks) { result = "Pass"; }
                            }

                            strbReport.Append("<tr style='background-color:White' class='reportData2'><td align='left'>" + HttpUtility.HtmlEncode(dr1["SubjectName"].ToString())
                                + "</td><td align='left'>" + HttpUtility.HtmlEncode(shortform) + "</td>");
                            strbReport.Append("<td>" + HttpUtility.HtmlEncode(marksobtained) + "</td><td>" + (marksobtained == "NC" ? "-" : percentage.ToString())
                                + "</td><td>" + result + "</td></tr>");
                        }
                        else
                        {
                            strbReport.Append("<tr style='background-color:White' class='reportData2'>" +
                            "<td align='left'>" +
                            HttpUtility.HtmlEncode(dr1["SubjectName"].ToString()) + "</td>" +
                            "<td align='left'>" + HttpUtility.HtmlEncode(shortform) + "</td>");
                            strbReport.Append("<td>-</td><td>-</td><td>-</td></tr>");
                        }
                    }
                    strbReport.Append("</table>");

                    strbReport.Append("<br/><table width='95%' border='0' cellspacing='1' cellpadding='2' style='background-color:Gray'>");
                    // Blank cells with fixed height give room for handwritten remarks and
                    // signatures.
                    strbReport.Append("<tr class='reportHeading1' style='height:50px;background-color:White'><td style='width:45%' align='left' valign='top'>REMARKS</td><td align='right' style='width:45%' valign='top'>Counselor</td></tr>");
                    strbReport.Append("<tr class='reportHeading1' style='height:50px;background-color:White'><td align='left' valign='bottom'>Principal</td><td align='right' valign='bottom'>HOD</td></tr>");
                    strbReport.Append("</table>");

                    strbReport.Append("</td></tr>");
                    // Closes the outer cell and adds the legend rows below it, inside the
                    // student's page-break table.
                    strbReport.Append("<tr><td style='width:5%'></td><td align='left' class='reportData1'><br><b>Note :</b>NC=Not conducted</td></tr>");
                    strbReport.Append("<tr><td></td><td class='reportData1' align='left'>No rank to failed student</td></tr>");
                    strbReport.Append("</table>");
                }
                // The wrapper div tblReport holds every student page.
                strbReport.Append("</div>");
                if (AnyData)
                {
                    // With AllowPrint false the Print button is rendered disabled instead of left
                    // out; Cancel calls _onCancelClick, the same call the picker controls make.
                    strbReport.Append("<br/><input type='button' value='Print' class='buttonStyle'"
                        + " onclick='PrintReport()' " + (AllowPrint ? "" : "disabled='disabled'") + "/>&nbsp;<input type='button' value='Cancel' class='buttonStyle' "
                        + "onclick='_onCancelClick()' />");
                }
                else
                {
                    // Reached when the data set has tables but the first holds no students; an
                    // empty Tables collection returns an empty string instead.
                    strbReport.Append("<span class='style24'>No data found</span>");
                }
            }
        }
        else
        {
            // Shown only when the data layer returned null.
            strbReport.Append("<span class='style24'>Sorry, database error / no data ...</span>");
        }


        return strbReport.ToString();
    }
}
