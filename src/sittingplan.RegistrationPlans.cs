/*
 * Drives the exam sitting-plan page. It fills the exam, course, room and bench dropdowns from
 * CAPAdminDAL and the session, and answers Ajax calls from the browser. GetCourseBranchSemData
 * returns branch and semester options as delimited text. The Show...Plan methods each fetch exam
 * registrations or subject attendance, cut the rows into consecutive sections, and render one HTML
 * table with running serial and seat numbers. Every plan reply is the HTML, then "@", then the
 * fetched row count, or 0 on error. Some plans label each section with a code from
 * GenerateRandomString or with a letter worked out from the set number.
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


public partial class Examinations_sittingplan : System.Web.UI.Page
{
    /// <summary>
    /// Fills ddlExam from the examination schedule of the branch held in session. "-Select-" with
    /// value 0 always ends up first, whether the fetch returned rows, returned null, or no branch
    /// was in session.
    /// </summary>
    private void BindExamSchedule()
    {
        if (Session["BranchID"] != null)
        {
            CAPAdminDAL objAD = new CAPAdminDAL();

            DataTable dt = objAD.GetExaminationScheduleData(General.GetInt(Session["BranchID"].ToString()), string.Empty, string.Empty);

            if (dt != null)
            {
                ddlExam.DataSource = dt;
                // The examscheduleid column must exist in the result, because a name lookup that
                // fails returns null and the ToString call then throws.
                ddlExam.DataValueField = dt.Columns["examscheduleid"].ToString();
                ddlExam.DataTextField = "exam";
                ddlExam.DataBind();
            }
            ddlExam.Items.Insert(0, new ListItem("-Select-", "0"));
        }
        else
        {
            ddlExam.Items.Insert(0, new ListItem("-Select-", "0"));
        }
    }


    /// <summary>
    /// Students get a locked course list preselected to their session CourseID. Every other role
    /// gets an editable list with "All" (value 0) at the top. The role is upper-cased and trimmed
    /// before it is compared, so case and surrounding spaces don't matter.
    /// </summary>
    private void BindCourses()
    {
        if (Session["Role"].ToString().ToUpper().Trim() == Constants.UserRole_Student)
        {
            ddlCourse.Enabled = false;
        }
        else
        {
            ddlCourse.Enabled = true;
        }

        CAPAdminDAL objAD = new CAPAdminDAL();
        DataTable dt = objAD.GetCourses();
        if (dt != null)
        {
            ddlCourse.DataSource = dt;
            ddlCourse.DataValueField = dt.Columns["courseid"].ToString();
            ddlCourse.DataTextField = dt.Columns["code"].ToString();
            ddlCourse.DataBind();

            if (Session["Role"].ToString().ToUpper().Trim() == Constants.UserRole_Student)
            {
                if (Session["CourseID"] != null)
                {
                    ddlCourse.SelectedValue = Session["CourseID"].ToString();
                }
            }
            else
            {
                ddlCourse.Items.Insert(0, new ListItem("All", "0"));
            }
        }
    }



    /// <summary>
    /// Returns branch and semester options for a course as text. Records are joined by "~" and the
    /// fields in each record by "§", followed by "@" and the row count. Example: two rows give
    /// "5§CSE§3§III~6§ECE§3§III@2".
    /// </summary>
    [Ajax.AjaxMethod]
    public string GetCourseBranchSemData(int courseid)
    {
        CAPAdminDAL objAD = new CAPAdminDAL();

        DataTable dtBranchData = new DataTable();

        StringBuilder sb = new StringBuilder();
        if (courseid > 0)
        {

            // Students see only the branch stored in their session. Other users get the branches
            // that GetUserAllowedBranches allows for their user name.
            if (Session["Role"].ToString().ToUpper().Trim() == Constants.UserRole_Student)
            {
                dtBranchData = objAD.GetBranchSemData(courseid, General.GetInt(Session["BranchID"].ToString()));
            }
            else
            {
                CAPBAL.StaffDetails objSD = new CAPBAL.StaffDetails();
                objSD.UserName = Session["UserName"].ToString();

                dtBranchData = objAD.GetUserAllowedBranches(courseid, Session["UserName"].ToString(), objSD);
            }
        }
        else
        {
            // With no course chosen, a single placeholder record is returned. dtBranchData stays
            // the new empty table, so the reply ends in "@0".
            sb.Append("0§Select Branch§0§Select Sem");
        }
        foreach (DataRow dr in dtBranchData.Rows)
        {
            // Fields are taken by position, so the query's first four columns must be branch
            // value, branch text, semester value and semester text, in that order. The "~" goes in
            // only once something has already been written.
            sb.Append((sb.Length > 0 ? "~" : "") + dr[0] + "§" + dr[1] + "§" + dr[2] + "§" + dr[3]);
        }
        return sb.ToString() + "@" + dtBranchData.Rows.Count.ToString();

    }


    /// <summary>
    /// Seeds the room list with only the "-Select-" placeholder, value 0.
    /// </summary>
    private void BindRooms()
    {
        ddlRoom.Items.Insert(0, new ListItem("-Select-", "0"));

    }

    [Ajax.AjaxMethod]
    public string GetRoomData()
    {
        StringBuilder sb = new StringBuilder();

        return sb.ToString();
    }


    /// <summary>
    /// Seeds the bench list with only the "-Select-" placeholder, value 0.
    /// </summary>
    private void BindBenches()
    {
        ddlBenches.Items.Insert(0, new ListItem("-Select-", "0"));
    }


    [Ajax.AjaxMethod]
    public void BindNoOfBenches(int roomid)
    {

    }


    /// <summary>
    /// Sitting plan in which every block of no students forms a hall section with its own label.
    /// coursename, branch and semester are used only in the report header. isRandom and set decide
    /// how each section is labelled.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowRoomPlan(int branchid, int regsemester, string examtype, string fromdate, string todate, int no, string coursename, string branch, string semester, bool isRandom, string set)
    {
        CAPAdminDAL objAD = new CAPAdminDAL();

        DataTable dt;

        // The dates are converted once and reused, so the header's Date Range shows the converted
        // form that was sent to the query.
        fromdate = General.DateConversion(fromdate);
        todate = General.DateConversion(todate);

        string errMsg = string.Empty;

        // char.Parse throws unless examtype is exactly one character. The same letter selects the
        // header label and decides whether the Exam Type column appears.
        dt = objAD.GetExamRegistrations(branchid, regsemester, fromdate, todate, char.Parse(examtype), ref errMsg);


        StringBuilder sb = new StringBuilder();
        // Any message from the data layer takes priority over the table. The reply becomes that
        // message followed by "@0", even if rows came back.
        if (errMsg == string.Empty)
        {
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {

                    string examDesc = string.Empty;
                    // "A" means regular and supplementary together, "R" means regular, and any
                    // other letter is labelled as supplementary.
                    if (examtype == "A") { examDesc = "Regular & Supply"; }
                    else if (examtype == "R") { examDesc = "Regular"; }
                    else { examDesc = "Supply"; }




                    // Filter labels and values are paired by index for General.ReportHead. A label
                    // added here needs a matching value at the same position below.
                    string[] arrFilters = { "Course", "Branch", "Registration Semester", "Date Range", "Exam Type" };


                    string[] arrFiltersValues = { coursename,
                                            branch,                                           
                                            semester,
                                            fromdate + " To " + todate,
                                            examDesc
                                        };

                    sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                    sb.Append("<tr><td align='center'>" + General.ReportHead("EXAM SITTING PLAN", arrFilters, arrFiltersValues) + "</td></tr>"); //Report title

                    sb.Append("<tr><td valign='top'><table width='100%' cellpadding='2' cellspacing='0'>"); //main table

                    sb.Append("<tr class='reportHeading3WithBackground'>");
                    sb.Append("<td align='center' class='headcellBorder'>Sl.No</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Sem</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Roll.No</td>");
                    sb.Append("<td align='left' class='headcellBorder'>Student Name</td>");
                    sb.Append("<td align='center' class='headcellBorder'>No.of<br/>Subjects</td>");
                    sb.Append("<td align='left' class='headcellBorder'>Subjects</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Bench.No</td>");
                    // The Exam Type column exists only for "A". The row loop adds the matching
                    // cell under the same check, so header and body stay aligned.
                    if (examtype == "A")
                    {
                        sb.Append("<td align='center' class='headcellBorder'>Exam Type</td>");
                    }
                    sb.Append("</tr>");

                    //------------data---------------------------

                    int sno = 1;
                    int studcount = dt.Rows.Count;
                    int seatno = 1;

                    // Number of sections, rounded up. Example: 14 students with no = 6 give 3
                    // sections, covering rows 1–6, 7–12 and 13–14. no must be at least 1 for any
                    // row to be laid out.
                    double sectionCount = Math.Ceiling((double)studcount / no);
                    string rand = string.Empty;




                    for (int j = 1; j <= sectionCount; j++)
                    {
                        if (isRandom)
                        {
                            rand = GenerateRandomString(6);
                        }
                        else
                        {
                            // With a fixed set, the label is the character whose code is set + 64:
                            // set "1" gives "A" and set "2" gives "B". Every section then gets the
                            // same letter. A set that isn't numeric makes Convert.ToInt16 throw.
                            rand = Convert.ToChar(Convert.ToInt16(set) + 64).ToString();
                        }



                        sb.Append("<tr>");
                        // The section heading spans nine columns, whether or not the Exam Type
                        // column is present.
                        sb.Append("<td align='left' colspan='9'>Hall Section:" + rand + "</td>");
                        sb.Append("</tr>");
                        // seccount is the 1-based number of the last row in section j, capped at
                        // the row count so the final section can be short.
                        int seccount = Math.Min(no * j, studcount);

                        // r starts at sno, which keeps growing across sections, so each section
                        // continues where the previous one stopped rather than starting again at
                        // row 1.
                        for (int r = sno; r <= seccount; r++)
                        {
                            // The loop counters are 1-based, while DataTable rows are indexed from
                            // 0.
                            int value = r - 1;
                            DataRow row = dt.Rows[value];

                            sb.Append("<tr>");

                            sb.Append("<td align='center' class='cellBorder'>" + sno.ToString() + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["semester"].ToString() + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["rollno"].ToString() + "</td>");
                            sb.Append("<td align='lefy' class='cellBorder'>" + HttpUtility.HtmlEncode(row["studentname"].ToString()) + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["noofsubjects"].ToString() + "</td>");
                            sb.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(row["subjects"].ToString()) + "</td>");

                            sb.Append("<td align='center' class='cellBorder'>" + seatno.ToString() + "</td>");
                            if (examtype == "A")
                            {
                                // Within a combined plan, only an examtype of "S" is shown as
                                // Supply. Every other value is shown as Regular.
                                sb.Append("<td align='center' class='cellBorder'>" + (row["examtype"].ToString() == "S" ? "Supply" : "Regular") + "</td>");
                            }

                            sb.Append("</tr>");

                            sno++;
                            // seatno is never reset per section, so seat numbers run from 1 to the
                            // total row count, in step with sno.
                            seatno++;
                        }


                    }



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


            // The suffix is the number of registration rows fetched, or 0 when the fetch returned
            // null.
            return sb.ToString() + "@" + (dt != null ? dt.Rows.Count : 0).ToString();
        }
        else
        {
            sb.Append("<span class='style24'>Error:" + errMsg + "</span>");
            return sb.ToString() + "@" + "0";
        }


    }



    /// <summary>
    /// Same fetch and layout as ShowRoomPlan, but without section headings. The Bench.No column
    /// holds the section index, so each bench groups up to no consecutive students.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowBenchPlan(int branchid, int regsemester, string examtype, string fromdate, string todate, int no, string coursename, string branch, string semester)
    {

        CAPAdminDAL objAD = new CAPAdminDAL();

        DataTable dt;

        fromdate = General.DateConversion(fromdate);
        todate = General.DateConversion(todate);

        string errMsg = string.Empty;

        dt = objAD.GetExamRegistrations(branchid, regsemester, fromdate, todate, char.Parse(examtype), ref errMsg);

        StringBuilder sb = new StringBuilder();
        if (errMsg == string.Empty)
        {
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {

                    string examDesc = string.Empty;
                    if (examtype == "A") { examDesc = "Regular & Supply"; }
                    else if (examtype == "R") { examDesc = "Regular"; }
                    else { examDesc = "Supply"; }




                    string[] arrFilters = { "Course", "Branch", "Registration Semester", "Date Range", "Exam Type" };


                    string[] arrFiltersValues = { coursename,
                                            branch,                                           
                                            semester,
                                            fromdate + " To " + todate,
                                            examDesc
                                        };

                    sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                    sb.Append("<tr><td align='center'>" + General.ReportHead("EXAM SITTING PLAN", arrFilters, arrFiltersValues) + "</td></tr>"); //Report title

                    sb.Append("<tr><td valign='top'><table width='100%' cellpadding='2' cellspacing='0'>"); //main table

                    sb.Append("<tr class='reportHeading3WithBackground'>");
                    sb.Append("<td align='center' class='headcellBorder'>Sl.No</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Sem</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Roll.No</td>");
                    sb.Append("<td align='left' class='headcellBorder'>Student Name</td>");
                    sb.Append("<td align='center' class='headcellBorder'>No.of<br/>Subjects</td>");
                    sb.Append("<td align='left' class='headcellBorder'>Subjects</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Bench.No</td>");
                    if (examtype == "A")
                    {
                        sb.Append("<td align='center' class='headcellBorder'>Exam Type</td>");
                    }
                    sb.Append("</tr>");

                    //------------data---------------------------

                    int sno = 1;
                    int studcount = dt.Rows.Count;
                    int seatno = 1;
                    // Example: 7 students with no = 3 give 3 benches. Rows 1–3 go on bench 1, rows
                    // 4–6 on bench 2, and row 7 on bench 3.
                    double sectionCount = Math.Ceiling((double)studcount / no);

                    for (int j = 1; j <= sectionCount; j++)
                    {
                        int seccount = Math.Min(no * j, studcount);
                        for (int r = sno; r <= seccount; r++)
                        {
                            int value = r - 1;
                            DataRow row = dt.Rows[value];
                            sb.Append("<tr>");
                            // The Sl.No cell shows seatno, which always equals sno here.
                            sb.Append("<td align='center' class='cellBorder'>" + seatno.ToString() + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["semester"].ToString() + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["rollno"].ToString() + "</td>");
                            sb.Append("<td align='lefy' class='cellBorder'>" + HttpUtility.HtmlEncode(row["studentname"].ToString()) + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["noofsubjects"].ToString() + "</td>");
                            sb.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(row["subjects"].ToString()) + "</td>");

                            // The bench number is j, the current section, not the running seat
                            // number.
                            sb.Append("<td align='center' class='cellBorder'>" + j.ToString() + "</td>");
                            if (examtype == "A")
                            {
                                sb.Append("<td align='center' class='cellBorder'>" + (row["examtype"].ToString() == "S" ? "Supply" : "Regular") + "</td>");
                            }

                            sb.Append("</tr>");
                            sno++;
                            seatno++;
                        }

                    }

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


            return sb.ToString() + "@" + (dt != null ? dt.Rows.Count : 0).ToString();
        }
        else
        {
            sb.Append("<span class='style24'>Error:" + errMsg + "</span>");
            return sb.ToString() + "@" + "0";
        }
    }


    /// <summary>
    /// Sitting plan in sections of a fixed size of 6 registration rows, with the subject shown in
    /// the report header. Sections are labelled the same way as in ShowRoomPlan.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowCustomPlan(int branchid, int regsemester, string examtype, string fromdate, string todate, string coursename, string branch, string semester, string subject, string sub, bool isRandom, string set)
    {
        CAPAdminDAL objAD = new CAPAdminDAL();

        DataTable dt;

        fromdate = General.DateConversion(fromdate);
        todate = General.DateConversion(todate);

        string errMsg = string.Empty;

        dt = objAD.GetExamRegistrations(branchid, regsemester, fromdate, todate, char.Parse(examtype), ref errMsg);


        StringBuilder sb = new StringBuilder();
        if (errMsg == string.Empty)
        {
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {

                    string examDesc = string.Empty;
                    if (examtype == "A") { examDesc = "Regular & Supply"; }
                    else if (examtype == "R") { examDesc = "Regular"; }
                    else { examDesc = "Supply"; }




                    // This header adds a Subject entry, so it holds six label/value pairs instead
                    // of five.
                    string[] arrFilters = { "Course", "Branch", "Registration Semester", "Subject", "Date Range", "Exam Type" };


                    string[] arrFiltersValues = { coursename,
                                            branch,                                           
                                            semester, subject,
                                            fromdate + " To " + todate,
                                            examDesc
                                        };

                    sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                    sb.Append("<tr><td align='center'>" + General.ReportHead("EXAM SITTING PLAN", arrFilters, arrFiltersValues) + "</td></tr>"); //Report title

                    sb.Append("<tr><td valign='top'><table width='100%' cellpadding='2' cellspacing='0'>"); //main table

                    sb.Append("<tr class='reportHeading3WithBackground'>");
                    sb.Append("<td align='center' class='headcellBorder'>Sl.No</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Sem</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Roll.No</td>");
                    sb.Append("<td align='left' class='headcellBorder'>Student Name</td>");
                    sb.Append("<td align='center' class='headcellBorder'>No.of<br/>Subjects</td>");
                    sb.Append("<td align='left' class='headcellBorder'>Subjects</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Bench.No</td>");
                    if (examtype == "A")
                    {
                        sb.Append("<td align='center' class='headcellBorder'>Exam Type</td>");
                    }
                    sb.Append("</tr>");

                    //------------data---------------------------

                    int sno = 1;
                    int studcount = dt.Rows.Count;
                    int seatno = 1;
                    // The section size is fixed at 6. Example: 14 rows give 3 sections, covering
                    // rows 1–6, 7–12 and 13–14.
                    double sectionCount = Math.Ceiling((double)studcount / 6);

                    string rand = string.Empty;

                    for (int j = 1; j <= sectionCount; j++)
                    {
                        if (isRandom)
                        {
                            rand = GenerateRandomString(6);
                        }
                        else
                        {
                            rand = Convert.ToChar(Convert.ToInt16(set) + 64).ToString();
                        }




                        // Last row of section j, capped at the row count, with the same size of 6
                        // used for sectionCount.
                        int seccount = Math.Min(6 * j, studcount);
                        sb.Append("<tr>");
                        sb.Append("<td align='left' colspan='9'>Hall Section:" + rand + "</td>");
                        sb.Append("</tr>");



                        for (int r = sno; r <= seccount; r++)
                        {
                            int value = r - 1;
                            DataRow row = dt.Rows[value];

                            sb.Append("<tr>");

                            sb.Append("<td align='center' class='cellBorder'>" + sno.ToString() + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["semester"].ToString() + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["rollno"].ToString() + "</td>");
                            sb.Append("<td align='lefy' class='cellBorder'>" + HttpUtility.HtmlEncode(row["studentname"].ToString()) + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["noofsubjects"].ToString() + "</td>");
                            sb.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(row["subjects"].ToString()) + "</td>");

                            sb.Append("<td align='center' class='cellBorder'>" + seatno.ToString() + "</td>");
                            if (examtype == "A")
                            {
                                sb.Append("<td align='center' class='cellBorder'>" + (row["examtype"].ToString() == "S" ? "Supply" : "Regular") + "</td>");
                            }

                            sb.Append("</tr>");
                            sno++;
                            seatno++;
                        }


                    }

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


            return sb.ToString() + "@" + (dt != null ? dt.Rows.Count : 0).ToString();
        }
        else
        {
            sb.Append("<span class='style24'>Error:" + errMsg + "</span>");
            return sb.ToString() + "@" + "0";
        }
    }

    /// <summary>
    /// Same layout as ShowCustomPlan, in sections of 6, but the rows come from the exam subject
    /// attendance query. That query must therefore return the semester, rollno, studentname,
    /// noofsubjects and subjects columns, plus examtype when "A" is chosen.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowSubjectWisePlan(int branchid, int regsemester, string examtype, string fromdate, string todate, string coursename, string branch, string semester, string subject, string sub, bool isRandom, string set)
    {
        CAPAdminDAL objAD = new CAPAdminDAL();

        DataTable dt;

        fromdate = General.DateConversion(fromdate);
        todate = General.DateConversion(todate);

        string errMsg = string.Empty;

        // branchid is passed in both of the first two positions, with fixed true flags, an empty
        // filter string and a final false. This call takes no errMsg, so errMsg stays empty and
        // the outcome depends only on dt.
        dt = objAD.GetExamSubjectAttendance(branchid, branchid, regsemester, true, true, true, string.Empty, fromdate, todate, char.Parse(examtype), false);

        StringBuilder sb = new StringBuilder();
        if (errMsg == string.Empty)
        {
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {


                    string examDesc = string.Empty;
                    if (examtype == "A") { examDesc = "Regular & Supply"; }
                    else if (examtype == "R") { examDesc = "Regular"; }
                    else { examDesc = "Supply"; }




                    string[] arrFilters = { "Course", "Branch", "Registration Semester", "Subject", "Date Range", "Exam Type" };


                    string[] arrFiltersValues = { coursename,
                                            branch,                                           
                                            semester, subject,
                                            fromdate + " To " + todate,
                                            examDesc
                                        };

                    sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                    sb.Append("<tr><td align='center'>" + General.ReportHead("EXAM SITTING PLAN", arrFilters, arrFiltersValues) + "</td></tr>"); //Report title

                    sb.Append("<tr><td valign='top'><table width='100%' cellpadding='2' cellspacing='0'>"); //main table

                    sb.Append("<tr class='reportHeading3WithBackground'>");
                    sb.Append("<td align='center' class='headcellBorder'>Sl.No</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Sem</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Roll.No</td>");
                    sb.Append("<td align='left' class='headcellBorder'>Student Name</td>");
                    sb.Append("<td align='center' class='headcellBorder'>No.of<br/>Subjects</td>");
                    sb.Append("<td align='left' class='headcellBorder'>Subjects</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Bench.No</td>");
                    if (examtype == "A")
                    {
                        sb.Append("<td align='center' class='headcellBorder'>Exam Type</td>");
                    }
                    sb.Append("</tr>");

                    //------------data---------------------------

                    int sno = 1;
                    int studcount = dt.Rows.Count;
                    int seatno = 1;
                    // Sections of 6 rows, as in ShowCustomPlan. Example: 7 rows give 2 sections of
                    // 6 and 1.
                    double sectionCount = Math.Ceiling((double)studcount / 6);

                    string rand = string.Empty;

                    for (int j = 1; j <= sectionCount; j++)
                    {
                        if (isRandom)
                        {
                            rand = GenerateRandomString(6);
                        }
                        else
                        {
                            rand = Convert.ToChar(Convert.ToInt16(set) + 64).ToString();
                        }

                        int seccount = Math.Min(6 * j, studcount);
                        sb.Append("<tr>");
                        sb.Append("<td align='left' colspan='9'>Hall Section:" + rand + "</td>");
                        sb.Append("</tr>");
                        for (int r = sno; r <= seccount; r++)
                        {
                            int value = r - 1;
                            DataRow row = dt.Rows[value];

                            sb.Append("<tr>");

                            sb.Append("<td align='center' class='cellBorder'>" + sno.ToString() + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["semester"].ToString() + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["rollno"].ToString() + "</td>");
                            sb.Append("<td align='lefy' class='cellBorder'>" + HttpUtility.HtmlEncode(row["studentname"].ToString()) + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["noofsubjects"].ToString() + "</td>");
                            sb.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(row["subjects"].ToString()) + "</td>");

                            sb.Append("<td align='center' class='cellBorder'>" + seatno.ToString() + "</td>");
                            if (examtype == "A")
                            {
                                sb.Append("<td align='center' class='cellBorder'>" + (row["examtype"].ToString() == "S" ? "Supply" : "Regular") + "</td>");
                            }

                            sb.Append("</tr>");
                            sno++;
                            seatno++;
                        }


                    }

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


            return sb.ToString() + "@" + (dt != null ? dt.Rows.Count : 0).ToString();
        }
        else
        {
            sb.Append("<span class='style24'>Error:" + errMsg + "</span>");
            return sb.ToString() + "@" + "0";
        }
    }


    /// <summary>
    /// Same query and row layout as ShowRoomPlan, but without section headings. The no parameter
    /// only drives the section arithmetic, so the rows come out as one continuous list numbered
    /// 1..n.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowElectivePlan(int branchid, int regsemester, string examtype, string fromdate, string todate, int no, string coursename, string branch, string semester, string subject, string sub)
    {
        CAPAdminDAL objAD = new CAPAdminDAL();

        DataTable dt;

        fromdate = General.DateConversion(fromdate);
        todate = General.DateConversion(todate);

        string errMsg = string.Empty;

        dt = objAD.GetExamRegistrations(branchid, regsemester, fromdate, todate, char.Parse(examtype), ref errMsg);


        StringBuilder sb = new StringBuilder();
        if (errMsg == string.Empty)
        {
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {

                    string examDesc = string.Empty;
                    if (examtype == "A") { examDesc = "Regular & Supply"; }
                    else if (examtype == "R") { examDesc = "Regular"; }
                    else { examDesc = "Supply"; }




                    string[] arrFilters = { "Course", "Branch", "Registration Semester", "Date Range", "Exam Type" };


                    string[] arrFiltersValues = { coursename,
                                            branch,                                           
                                            semester,
                                            fromdate + " To " + todate,
                                            examDesc
                                        };

                    sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                    sb.Append("<tr><td align='center'>" + General.ReportHead("EXAM SITTING PLAN", arrFilters, arrFiltersValues) + "</td></tr>"); //Report title

                    sb.Append("<tr><td valign='top'><table width='100%' cellpadding='2' cellspacing='0'>"); //main table

                    sb.Append("<tr class='reportHeading3WithBackground'>");
                    sb.Append("<td align='center' class='headcellBorder'>Sl.No</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Sem</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Roll.No</td>");
                    sb.Append("<td align='left' class='headcellBorder'>Student Name</td>");
                    sb.Append("<td align='center' class='headcellBorder'>No.of<br/>Subjects</td>");
                    sb.Append("<td align='left' class='headcellBorder'>Subjects</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Bench.No</td>");
                    if (examtype == "A")
                    {
                        sb.Append("<td align='center' class='headcellBorder'>Exam Type</td>");
                    }
                    sb.Append("</tr>");

                    //------------data---------------------------

                    int sno = 1;
                    int studcount = dt.Rows.Count;
                    int seatno = 1;
                    // Because no headings are written between sections, the result doesn't depend
                    // on how no divides the rows, as long as no is at least 1.
                    double sectionCount = Math.Ceiling((double)studcount / no);

                    for (int j = 1; j <= sectionCount; j++)
                    {
                        int seccount = Math.Min(no * j, studcount);
                        for (int r = sno; r <= seccount; r++)
                        {
                            int value = r - 1;
                            DataRow row = dt.Rows[value];

                            sb.Append("<tr>");

                            sb.Append("<td align='center' class='cellBorder'>" + sno.ToString() + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["semester"].ToString() + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["rollno"].ToString() + "</td>");
                            sb.Append("<td align='lefy' class='cellBorder'>" + HttpUtility.HtmlEncode(row["studentname"].ToString()) + "</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + row["noofsubjects"].ToString() + "</td>");
                            sb.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(row["subjects"].ToString()) + "</td>");

                            sb.Append("<td align='center' class='cellBorder'>" + seatno.ToString() + "</td>");
                            if (examtype == "A")
                            {
                                sb.Append("<td align='center' class='cellBorder'>" + (row["examtype"].ToString() == "S" ? "Supply" : "Regular") + "</td>");
                            }

                            sb.Append("</tr>");
                            sno++;
                            seatno++;
                        }

                    }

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


            return sb.ToString() + "@" + (dt != null ? dt.Rows.Count : 0).ToString();
        }
        else
        {
            sb.Append("<span class='style24'>Error:" + errMsg + "</span>");
            return sb.ToString() + "@" + "0";
        }

    }




    /// <summary>
    /// Builds a code of no characters, each picked from the 36 uppercase letters and digits.
    /// ran.Next(0, 36) returns 0 to 35, so every index is valid. With no = 0 the result is an empty
    /// string.
    /// </summary>
    public static string GenerateRandomString(int no)
    {
        string characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890";
        string finalresult = "";
        // A new Random is created on each call and seeded from the clock by the parameterless
        // constructor.
        Random ran = new Random();
        for (int i = 0; i < no; i++)
        {
            int a = ran.Next(0, characters.Length);
            finalresult = finalresult + characters.Substring(a, 1);
        }
        // The half-second pause spaces out calls, so the Random created by the next call starts
        // from a later clock value. Each randomly labelled section therefore adds 500 ms to the
        // report.
        System.Threading.Thread.Sleep(500);
        return finalresult;
    }
}
