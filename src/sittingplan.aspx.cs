/*
 * Prepares an exam sitting plan by choosing a subject for a course, branch and semester, then
 * laying the registered students out over a room's bench grid as printable HTML. Page_Load
 * redirects when a required session value is missing, binds the room data and points the
 * CourseBranchSemester control's change handlers at the client FillSubjects() script. The Ajax
 * FillSubjects returns the subject radio list. ShowSittingPlan takes the chosen subject and room
 * layout and fills a rows-by-seats grid column by column with hall ticket numbers and cycling set
 * codes. It renders the grid with a spacer after each bench.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using NsCAPDAL;
using Ajax;
using System.Text;
using System.Data;
public partial class Examinations_sittingplan : System.Web.UI.Page
{
    private CAPAdminDAL objAdmin;
    protected global::CourseBranchSemester CourseBranchSemester1;
    protected DropDownList ddlRoom;
    protected DropDownList ddlBenches;
    protected DropDownList ddlExam, ddlCourse;
    protected global::reportHead ReportHead1;
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_sittingplan));
        Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        if (!IsPostBack)
        {
            // Checked only on the first request; any missing session value sends the user back to
            // Default.aspx.
            if (Session["RoleType"] == null || Session["CAPFullName"] == null || Session["RoleID"] == null || Session["Role"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            body.Attributes.Add("onload", "OnBodyLoad()");

            CourseBranchSemester1.CourseMethods = "FillSubjects()";
            CourseBranchSemester1.SemesterMethods = "FillSubjects()";
            CourseBranchSemester1.BranchMethods = "FillSubjects()";
            CourseBranchSemester1.SectionMethods = "FillSubjects()";
            CourseBranchSemester1.IsShowSection = true;
            objAdmin = new CAPAdminDAL();

            ddlRoom.DataTextField = "RoomNo";
            // The room's value is its Benches column, so the selected item gives the client the
            // bench count.
            ddlRoom.DataValueField = "Benches";
            DataTable dt = objAdmin.GetClassRooms('T');
            ddlRoom.DataSource = dt;
            ddlRoom.DataBind();
            
            // Bound to the same table as ddlRoom, so the same index gives that room's BenchRows
            // (text) and BenchColumns (value). It is hidden and only carries data.
            ddlBenches.DataTextField = "BenchRows";
            ddlBenches.DataValueField = "BenchColumns";
            ddlBenches.DataSource = dt;
            ddlBenches.DataBind();
            ddlBenches.Style.Add("display", "none");

            BindCourses();
            BindExamSchedule();
            BindRooms();
            BindBenches();

            // Students get branch and course preset from session, but only when BranchID is
            // present; every other role starts with zeros and an empty code.
            if (Session["Role"].ToString().ToUpper().Trim() == Constants.UserRole_Student)
            {
                if (Session["BranchID"] != null)
                {
                    this.CourseBranchSemester1.BranchID = General.GetInt(Session["BranchID"].ToString());
                    this.CourseBranchSemester1.BranchCode = Session["BranchCode"].ToString();
                    this.CourseBranchSemester1.CourseID = General.GetInt(Session["CourseID"].ToString());
                }
            }
            else
            {
                this.CourseBranchSemester1.BranchID = 0;
                this.CourseBranchSemester1.BranchCode = string.Empty;
                this.CourseBranchSemester1.CourseID = 0;
            }
        }
    }

    [Ajax.AjaxMethod]
    public string FillSubjects(int CourseId, int SemesterId, int BranchId)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();

        DataTable dtSubjects = objAdmin.GetSubjects(CourseId, BranchId, SemesterId);
        // Only subjects whose SubjectType is T or L are offered.
        DataRow[] rows = dtSubjects.Select("SubjectType='T' Or SubjectType='L'");
        int rowsLength = rows.Length;
        // With no matching subjects the method returns an empty string.
        if (rowsLength > 0)
        {
            // Four subjects go in each table row, with the row count rounded up. For example, 10
            // subjects give ceil(2.5) = 3 rows, and the last row holds two subjects with no filler
            // cells.
            int i = Convert.ToInt16(Math.Ceiling((rowsLength / 4.0)));
            int k = 0;
            //Add the table Header
            sb.Append("<table class='innerTable' width='100%' id='tblSubjects' border='0' cellpadding=2' cellspacing='0'><tr><td colspan='8' class='gvHeaderStyle'>Subjects</td></tr>");

            for (int j = 1; j <= i; j++)
            {
                sb.Append("<tr>");
                for (int l = 0; l < 4; l++)
                {
                    if (k < rowsLength)
                    {
                        DataRow row = rows[k];
                        // k numbers the radios and name cells across all rows, so radSubject_k and
                        // tdSubject_k pair a subject's id with its shown name. All radios share
                        // one name, so only one subject can be chosen.
                        sb.Append("<td style='width:3%'><input type='radio' value='" + row["SubjectId"].ToString() + "' name='radSubject' id='radSubject_" + k.ToString() + "'/></td><td style='width:20%' id='tdSubject_" + k.ToString() + "'>" + HttpUtility.HtmlEncode(row["SubjectName"].ToString()) + "</td>");
                        k++;
                    }
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");
        }
        return sb.ToString();
    }

    [AjaxMethod]
    public string ShowSittingPlan(int CourseId, int SemesterId, int BranchId, int SubjectId, int RoomCapacity, int NoOfBenches, int NoOfRows, int NoOfStudentsPerBench, int SetNo, string Course, string Semester, string Subject, string RoomNo, int SectionId)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();

        DataTable dt = objAdmin.GetExamRegisteredStudents(CourseId, BranchId, SemesterId, SubjectId, SectionId);
        int RCount = dt.Rows.Count;
        if (RCount > 0)
        {
            // A plan is built only when every registered student fits the room capacity; otherwise
            // a message shows both counts.
            if (RCount <= RoomCapacity)
            {
                bool isLoop = true;
                // Seats per row equal benches times students per bench, e.g. 2 benches of 2 give 4
                // seats.
                int NoOfStudents = NoOfBenches * NoOfStudentsPerBench;
                // Both grids are indexed [row, seat]. Cells left unfilled stay null and render
                // blank.
                string[,] BenchRollNos = new string[NoOfRows, NoOfStudents];
                string[,] Setcode = new string[NoOfRows, NoOfStudents];
                int i = 0, j;
                int l = 0;
                while (i < RCount)
                {
                    l = 0;
                    while (l < NoOfStudents)
                    {
                        // Students fill one seat column from top to bottom before moving to the
                        // next. With 3 rows, 4 seats and 7 students, column 0 gets students 1-3,
                        // column 1 gets 4-6 and row 0 of column 2 gets the seventh.
                        for (j = 0; j < NoOfRows; j++)
                        {
                            if (i < RCount)
                            {
                                BenchRollNos[j, l] = dt.Rows[i]["RollNo"].ToString();
                                Setcode[j, l] = SetNo.ToString();
                            }
                            else
                            {
                                // Running out of students clears isLoop, which also ends the two
                                // enclosing loops.
                                isLoop = false;
                                break;
                            }
                            i++;
                            // Consecutive students get set codes that cycle up to 4 and back to 1
                            // from the given SetNo, so starting at 3 gives 3, 4, 1, 2, 3 and so
                            // on.
                            if (SetNo + 1 <= 4)
                                SetNo = SetNo + 1;
                            else
                                SetNo = 1;

                        }
                        l++;
                        if (!isLoop)
                            break;
                    }
                    if (!isLoop)
                        break;
                }
                // cntst counts seats within the current bench while the grid is rendered.
                int cntst = 1;
                string st = "silver";

                //SITTING PLAN HEADING
                sb.Append("<table width='100%' border='0'><tr><td style='font-family:Arial;font-size:16px;font-weight:bold' align='center'>SITTING PLAN</td></tr>");
                sb.Append("<tr><td ><table width='100%' border='1' style='border-collapse:collapse;border-color:Gray;font-family:Arial;font-size:12px'>");
                sb.Append("<tr><td style='width:15%' align='left'><b>Name of Exam :</b></td><td style='width:35%' align='left'>" + HttpUtility.HtmlEncode(Course) + ", " + HttpUtility.HtmlEncode(Semester) + "</td>");
                // The printed date is the current date from General.ConvertUTCTimeToIndianTime,
                // not a date taken from the exam.
                sb.Append("<td style='width:10%' align='left'><b>Date :</b></td><td align='left'>" + General.ConvertUTCTimeToIndianTime().ToString("dd-MM-yyyy") + "</td></tr>");
                sb.Append("<tr><td align='left'><b>Subject :</b></td><td align='left'>" + HttpUtility.HtmlEncode(Subject) + "</td>");
                sb.Append("<td align='left'><b>Hall No :</b></td><td align='left'>" + HttpUtility.HtmlEncode(RoomNo) + "</td></tr>");
                sb.Append("</table></td></tr>");
                sb.Append("</table><br/>");

                
                sb.Append("<table width='100%' class='innerTable' cellspacing='0' cellpadding='2' border='1' style='font-family:Verdana;font-size:12px;border-collapse:collapse;border-style:solid;border-color:Black'>");
                for (i = 0; i < NoOfRows; i++)
                {
                    sb.Append("<tr>");
                    // Each row begins with a label cell naming the two lines in every seat: the
                    // hall ticket number above the set number.
                    sb.Append("<td align='left' style='width:10%'><table width='100%' border='1' style='border-collapse:collapse;border-color:gray'><tr><td>H.T.No :</td></tr><tr><td>Set No :</td></tr></table></td>");
                    for (l = 0; l < NoOfStudents; l++)
                    {
                        string Val = BenchRollNos[i, l] == null ? "" : BenchRollNos[i, l];
                        string SVal = Setcode[i, l] == null ? "" : Setcode[i, l];
                        // Empty seats get a borderless inner table, so only occupied seats appear
                        // as boxes.
                        sb.Append("<td style='width:10%'><table " + (Val == "" ? "" : "border='1' style='border-collapse:collapse;border-color:gray'") + "> " + "<tr><td>" + Val + "</td></tr><tr><td align='center'>" + SVal + "</td></tr></table></td>");
                        // A narrow spacer cell follows every NoOfStudentsPerBench seats to
                        // separate benches. With 2 per bench a row reads seat, seat, gap, seat,
                        // seat, gap.
                        if (cntst == NoOfStudentsPerBench)
                        {
                            sb.Append("<td style='width:5%'>&nbsp;</td>");
                            cntst = 1;
                            st = st == "silver" ? "gray" : "silver";
                        }
                        else
                        {
                            cntst++;
                        }
                    }
                    sb.Append("</tr>");
                }
                sb.Append("</table><br/>");
                sb.Append("<table width='100%' style='font-family:Arial;font-size:12px;font-weight:bold;border-collapse:collapse;border-color:Gray;border-style:Solid' border='1'>");
                // The absent and present counts are left blank to be filled in on the printed
                // sheet.
                sb.Append("<tr><td style='width:33%' align='left'>No. Registered:&nbsp;" + RCount.ToString() + "</td><td style='width:33%' align='left'>No. Absent:</td><td style='width:33%' align='left'>No. Present:</td></tr>");
                sb.Append("</table>");
                sb.Append("<table width='100%' border='0' style='font-family:Arial;font-size:13px'><tr><td align='left' colspan='2' >Note: Cross the box containing the Hall Ticket number when the candidate is absent</td></tr>");
                sb.Append("<tr><td colspan='2' style='height:75px'>&nbsp;</td></tr>");
                sb.Append("<tr><td align='left'>Signature of\t Invigilator</td><td align='right'>Signature of Chief Superintendent</td></tr>");
                sb.Append("</table>");
            }
            else
            {
                sb.Append("<span class='subMainHead'>Room Capacity : " + RoomCapacity + "</br>Registered Students : " + RCount + "</br>So, can't prepare sitting plan</span>");
            }
        }
        else
        {
            // When no students are registered for the subject, this message replaces the plan.
            sb.Append("<span class='subMainHead'>No students registered to this subject</span>");
        }
        return sb.ToString();
    }
}
