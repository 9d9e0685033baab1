/*
 * Serves a page for setting up exam seating plans, where apart from Page_Load every method answers
 * an Ajax call by returning an HTML fragment or a plain value for the page's client script.
 * Page_Load fills the course and room lists once. The client then asks for regulations, semesters,
 * branches and subjects, lists a subject's registrations with From/To radio buttons, saves or
 * checks a plan for a roll-number range, and renders the printable room grid. Every method assigns
 * a new CAPAdminDAL to objAdmin before using it, so no call relies on state left by another.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using System.Text;
using NsCAPDAL;

public class Examinations_SeatingPlan1 : System.Web.UI.Page
{
    /// <summary>
    /// Bound in Page_Load with the room number as option text and the bench count as option value.
    /// </summary>
    protected DropDownList ddlRoom;
    protected HtmlInputText txtBenches;
    protected DropDownList ddlCourse;
    /// <summary>
    /// Reassigned at the start of every method, so no method needs another to have run first.
    /// </summary>
    CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the methods marked as Ajax methods stay
        // callable from client script.
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_SeatingPlan1));
        // The lists are bound only on the first request and are not rebound on postback.
        if (!IsPostBack)
        {
            objAdmin = new CAPAdminDAL();
            // Only the first table of the result is used, with CourseName shown and CourseId as
            // each option's value.
            DataTable dtCourse = objAdmin.GetCourses(false)[0];
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataSource = dtCourse;
            ddlCourse.DataBind();
            // Both client handlers run on every course change, in the order written.
            ddlCourse.Attributes.Add("onchange", "_showBranches();_fillRegulations()");

            ddlRoom.DataTextField = "RoomNo";
            // The option value is the room's bench count, not an id, so the room number is
            // available only as the option text.
            ddlRoom.DataValueField = "Benches";

            DataTable dt = objAdmin.GetClassRooms('T');
            ddlRoom.DataSource = dt;
            ddlRoom.DataBind();
            // The master page's body gets the _onBodyLoad hook only when a control named
            // MasterBody is found; without it the page loads with no hook.
            HtmlGenericControl objBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (objBody != null)
            {
                objBody.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    /// <summary>
    /// Returns a select with id ddlRegulation whose first option, "Select", has value 0, followed
    /// by one option per regulation that uses the regulation text as both value and label. A
    /// CourseId of 0 or less calls GetRegulations with no course, so the list is not limited to one
    /// course.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowRegulations(int CourseId)
    {
        objAdmin = new CAPAdminDAL();
        StringBuilder sbPopUp = new StringBuilder();
        DataTable dtRegulations = null;
        if (CourseId > 0)
        {
            dtRegulations = objAdmin.GetRegulations(CourseId);
        }
        else
        {
            dtRegulations = objAdmin.GetRegulations();
        }
        sbPopUp.Append("<select id='ddlRegulation' onchange = '_fillSubjects()' style= 'width:125px'>");
        sbPopUp.Append("<option value='0'>Select</option>");
        foreach (DataRow drRegulation in dtRegulations.Rows)
        {
            sbPopUp.Append("<option value='" + drRegulation["Regulation"].ToString() + "'>" + drRegulation["Regulation"].ToString() + "</option>");
        }
        sbPopUp.Append("</select>");
        return sbPopUp.ToString();
    }

    /// <summary>
    /// Returns the semester select and, only when the course has branches, a '~' followed by the
    /// branch select. Table 0 of the result holds branches and table 1 holds semesters. For a
    /// course with branches the result looks like "&lt;select id='ddlSemester'...&gt;~&lt;select
    /// id='ddlBranch'...&gt;". A null data set gives an empty string.
    /// </summary>
    [Ajax.AjaxMethod]
    public string FillBranchAndSemester(int CourseId)
    {
        StringBuilder sbPopUp = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataSet dsBranchSem = objAdmin.GetBranches(CourseId);
        if (dsBranchSem != null)
        {
            DataTable dtBranch = dsBranchSem.Tables[0];
            DataTable dtSem = dsBranchSem.Tables[1];
            sbPopUp.Append("<select id='ddlSemester' onchange='_fillSubjects()'><option value='0'>-Select Semester-</option>");
            foreach (DataRow drSem in dtSem.Rows)
            {
                sbPopUp.Append("<option value='" + drSem["SemesterId"].ToString() + "'>" + drSem["SemesterName"].ToString() + "</option>");
            }
            sbPopUp.Append("</select>");
            if (dtBranch.Rows.Count > 0)
            {
                sbPopUp.Append("~<select id='ddlBranch' onchange='_fillSubjects()'><option value='0'>-Select Branch-</option>");
                foreach (DataRow drBranch in dtBranch.Rows)
                {
                    sbPopUp.Append("<option value='" + drBranch["BranchId"].ToString() + "'>" + drBranch["BranchName"].ToString() + "</option>");
                }
                sbPopUp.Append("</select>");
            }
        }
        return sbPopUp.ToString();
    }

    /// <summary>
    /// Returns a ddlSubject select built from the subjects ShowSubjects finds for the given date,
    /// course, branch, semester and regulation. When the result is null or has no rows, a message
    /// span is returned instead, so the client receives no ddlSubject element.
    /// </summary>
    [Ajax.AjaxMethod]
    public string FillSubjects(string date, int CourseId, int BranchId, int SemesterId, string regulation)
    {
        StringBuilder sbPopUp = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dtSubjects = objAdmin.ShowSubjects(date, CourseId, BranchId, SemesterId, regulation);
        if (dtSubjects != null && dtSubjects.Rows.Count > 0)
        {
            sbPopUp.Append("<select id='ddlSubject'><option value='0'>-Select Subject-</option>");
            foreach (DataRow drSub in dtSubjects.Rows)
            {
                sbPopUp.Append("<option value='" + drSub["SubjectId"].ToString() + "'>" + drSub["SubjectName"].ToString() + "</option>");
            }
            sbPopUp.Append("</select>");
        }
        else
        {
            sbPopUp.Append("<span class = 'style24'> Examinations Time Table not entered. Please check...</span>");
        }
        return sbPopUp.ToString();
    }

    /// <summary>
    /// Joins the time parts as "hr:min am", so "10", "00" and "AM" give "10:00 AM". The result is
    /// the availablebenches value of the first row, or "-1" when no row is found, which keeps "no
    /// data" apart from a real count of 0.
    /// </summary>
    [Ajax.AjaxMethod]
    public string getBenches(string date, string hr, string min, string am, string room)
    {
        objAdmin = new CAPAdminDAL();
        string benches = "-1";
        string examtime = hr + ":" + min + " " + am;
        DataTable dt = objAdmin.getBenches(date, examtime, room);
        if (dt.Rows.Count > 0)
        {
            benches = dt.Rows[0]["availablebenches"].ToString();
        }
        return benches;
    }

    /// <summary>
    /// Returns a set selector whose first option, "--", has value 0, then one table row per
    /// registration numbered from 1. Row N has radio buttons with ids rdb1N and rdb2N. Each
    /// button's title holds the roll number, and N is passed to _fromrollno or _torollno. All From
    /// buttons share the name Rdb1 and all To buttons share Rdb2, so only one From and one To can
    /// be picked in the whole list. Save and Generate Seating Plan buttons follow the rows. With no
    /// registrations, only a message is returned.
    /// </summary>
    [Ajax.AjaxMethod]
    public string showRegistrations(int course, int branch, int semester, string regulation, int subject, string doe)
    {
        StringBuilder sbPopUp = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        string btnCaption = "Save";
        DataTable dtRegistrations = objAdmin.getRegistrations(course, branch, semester, regulation, subject, doe);
        sbPopUp.Append("<center><table width='80%' class = 'popupTable' cellspacing='0' cellpadding='2'>");
        if (dtRegistrations.Rows.Count > 0)
        {
            sbPopUp.Append("<tr><td style = 'width:50%' align = 'right'>Set</td><td style = 'width:1%'>:</td><td align = 'left'>");
            sbPopUp.Append("<select id = 'ddlSet' style = 'width:75px' ><option value = '0'> -- </option><option value = '1'>1</option><option value = '2'>2</option>");
            sbPopUp.Append("<option value = '3'>3</option><option value = '4'>4</option></select></td></tr></table>");
            sbPopUp.Append("<table width = '80%'id = 'tblstudents' class = 'popupTable' cellspacing = '0' cellpadding = '2'>");
            sbPopUp.Append("<tr class = 'gvHeaderStyle' ><td align = 'left' class = 'cellBorder'>Sl.No</td><td align = 'center' class = 'cellBorder'>From</td><td align = 'center' class = 'cellBorder'>To</td><td align = 'left' class = 'cellBorder'>Roll No</td><td align = 'left' class = 'cellBorder'>Student Name</td></tr>");
            int count = 1;
            foreach (DataRow drReg in dtRegistrations.Rows)
            {
                sbPopUp.Append("<tr>");
                sbPopUp.Append("<td align = 'left' class = 'cellBorder'>" + count + "</td>");
                sbPopUp.Append("<td align = 'center' class = 'cellBorder'>" + "<input type = 'radio' name = 'Rdb1' id = 'rdb1" + count + "' title = '" + drReg["RollNo"].ToString() + "' onclick = '_fromrollno(" + count + ",this)' /></td>");
                sbPopUp.Append("<td align = 'center' class = 'cellBorder'>" + "<input type = 'radio' name = 'Rdb2' id = 'rdb2" + count + "' title = '" + drReg["RollNo"].ToString() + "' onclick = '_torollno(" + count + ", this)'/></td>");
                sbPopUp.Append("<td align = 'left' class = 'cellBorder'>" + drReg["RollNo"].ToString() + "</td>");
                sbPopUp.Append("<td align = 'left' class = 'cellBorder'>" + drReg["StudentName"].ToString() + "</td>");
                sbPopUp.Append("</tr>");
                count++;
            }
            sbPopUp.Append("</table>");
            sbPopUp.Append("<table width = '80%' class = 'popupTable' cellspacing = '0' cellpadding = '2'>");
            sbPopUp.Append("<tr><td align = 'center'> <input type = 'button' id = 'btnSave' class = 'buttonStyle' value = '" + btnCaption + "' onclick = '_saveSeatingPlan()'/></td></tr>");
            sbPopUp.Append("<tr><td align = 'center'> <input type = 'button' id = 'btngsplan' class = 'buttonStyle' value = 'Generate Seating Plan' onclick = '_generateSeatingPlan()'/></td></tr>");
            sbPopUp.Append("</table>");
            sbPopUp.Append("</center>");
        }
        else
        {
            sbPopUp.Append("<center><span class = 'style24'> No Registrations...</span></center>");
        }
        return sbPopUp.ToString();
    }

    /// <summary>
    /// Passes the roll-number range frollno to trollno, the chosen set and the exam keys to
    /// insertSeatingPlan, and returns its string unchanged.
    /// </summary>
    [Ajax.AjaxMethod]
    public string saveSeatingPlan(string date, string room, int course, int branch, int semester, string regulation, int subject, int set, string frollno, string trollno)
    {
        objAdmin = new CAPAdminDAL();
        return objAdmin.insertSeatingPlan(date, room, course, branch, semester, regulation, subject, set, frollno, trollno);
    }

    /// <summary>
    /// Returns the text of the found column from the first row of checkSeatingPlan's result, so
    /// that call must return at least one row.
    /// </summary>
    [Ajax.AjaxMethod]
    public string checkSeatPlan(string date, string room, string regulation, int subjectid)
    {
        objAdmin = new CAPAdminDAL();

        DataTable dt = objAdmin.checkSeatingPlan(date, room, regulation, subjectid);

        return dt.Rows[0]["found"].ToString();
    }

    /// <summary>
    /// Table 0 of the result holds the exam rows (course, semester, exam type, subject). Table 1
    /// holds one row per seat, with rowindex, colindex, rollno and setid. The report is built only
    /// when both tables have rows; otherwise a message is returned.
    /// </summary>
    [Ajax.AjaxMethod]
    public string showSeatingPlan(string date, string time, string room)
    {
        StringBuilder html= new StringBuilder();
        
        objAdmin = new NsCAPDAL.CAPAdminDAL();

        DataSet ds = objAdmin.showSeatingPlan(date, time, room);

        DataTable dt = ds.Tables[0];
        DataTable dtRooms = ds.Tables[1];
        if (dt.Rows.Count > 0 && dtRooms.Rows.Count > 0)
        {
            html.Append("<div style='background-color:White;' id='tblReport'>");
            html.Append("<table width = '95%' border='0'>");
            html.Append("<tr><td>");
            html.Append(General.VELTEVIOReportHead());
            html.Append("</td></tr>");
            html.Append("<tr><td class='reportHeading1' align='center'>SEATING ARRANGMENT</td></tr>");

            html.Append("<tr><td align='center'>");
            html.Append("<table width='100%' cellspacing='0' class='cellBorder' cellpadding='2' border='0' >");
            // The end time is always the start plus three hours, so a time of "10:00 AM" shows as
            // "10:00 AM-01:00 PM". Parsing uses Convert.ToDateTime and the current culture.
            DateTime startTime = Convert.ToDateTime(time);
            DateTime endTime = startTime.AddHours(3);
            string endTimeText = endTime.ToString("hh:mm tt");
            string ttime = time + "-" + endTimeText;
            string cname="";
            DataView viewexam = dt.DefaultView;
            // ToTable with true keeps distinct course, semester and exam-type combinations. Two
            // students of the same course, semester and exam type therefore add only one
            // "Course-Semester-Type," entry.
            DataTable dtexam = viewexam.ToTable(true, "CourseName", "SemesterName", "ExamType");
            foreach (DataRow drExam1 in dtexam.Rows)
                {
                    cname= cname + drExam1["CourseName"].ToString() + "-" + drExam1["SemesterName"].ToString() + "-" + drExam1["ExamType"].ToString() + ",";
                }
            // dt has at least one row here, so cname ends with a comma and removing the last
            // character stays in range. The same holds for subjname below.
            cname= cname.Remove(cname.Length-1);
            DataView viewsubj = dt.DefaultView;
            DataTable dtSubj = viewsubj.ToTable(true, "SubjectName");
            string subjname = "";
            foreach (DataRow drSub in dtSubj.Rows)
                {
                  subjname = subjname + drSub["SubjectName"].ToString() + ",";
                }
            subjname = subjname.Remove(subjname.Length - 1);

            html.Append("<tr align='left'><td  class='headcellBorder'>Name of Exam</td>" +
                             "<td  class='datacellBorder'>" + cname + "</td>");
            html.Append("<td class='headcellBorder' align='left'>Date</td>");
            html.Append("<td class='datacellBorder'>" + date + ", " + ttime + "</td>" + "</tr>");
            
            html.Append("<tr  align='left'><td class='headcellBorder'>Subject</td>" + "<td class='datacellBorder'>" + subjname + "</td>");
            html.Append("<td class='headcellBorder'>Hall No:</td><td class='datacellBorder'>" + room + "</td>" + "</tr>");
          
            html.Append("</table>");
            html.Append("</td></tr>");

            html.Append("<tr><td>&nbsp;</td></tr>");
            html.Append("<tr><td>");
            html.Append("<table cellspacing='1' width='100%' cellpadding='10' border='0'>");
            DataView view1 = dtRooms.DefaultView;
            // The numbers of distinct rowindex and colindex values set the grid size; for example,
            // rows 1 to 3 and columns 1 to 4 give a 3 by 4 grid. The loops visit indexes 1 to
            // those counts, so indexes are expected to start at 1 with no gaps.
            DataTable dtRows = view1.ToTable(true, "rowindex");
            DataView view2 = dtRooms.DefaultView;
            DataTable dtCols = view2.ToTable(true, "colindex");
            
            string rollno = "";
            string setid = "";
            int registeredStudents = 0;
            for (int i = 1; i <= dtRows.Rows.Count; i++)
            {
                html.Append("<tr style='background-color:White'>");
                html.Append("<td align='left' class='reportHeading1' style='width:10%'>");
                html.Append("<table width='90%' cellspacing='0' border='0' cellpadding='2'>");
                html.Append("<tr><td>H.T.No :</td></tr>");
                html.Append("<tr><td>Set No :</td></tr>");
                html.Append("</table></td>");
              
                for (int j = 1; j <= dtCols.Rows.Count; j++)
                {
                    // A position with no seat row adds no cell, which makes that printed row
                    // shorter. When several rows match, only the first is used.
                    DataRow[] drRooms=dtRooms.Select("rowindex="+i+" and colindex="+j);
                    if(drRooms.Length>=1)
                    {
                        rollno= drRooms[0]["rollno"].ToString();
                        // A roll number of "0" marks an empty seat: it is not counted and prints
                        // blank. A setid of "0" prints as "-".
                        if(!rollno.Equals("0"))
                            registeredStudents++;
                        setid= drRooms[0]["setid"].ToString();
                        html.Append("<td class='reportData1' style='width:15%'>");
                        html.Append("<table  class='cellBorder' cellspacing='0' width='75%'  cellpadding='5'>");
                        html.Append("<tr><td class='cellBorder'>" + ((rollno != "0") ? rollno : "&nbsp;") + "</td></tr>");
                        html.Append("<tr><td align='center' class='cellBorder' >" + ((setid != "0") ? setid : "-") + "</td></tr>");
                        html.Append("</table>");
                        html.Append("</td>");
                    }
                }
                html.Append("</tr>");
            }
            html.Append("</table>");

            html.Append("</td></tr>");
            html.Append("<tr><td>&nbsp;</td></tr>"); 

            html.Append("<tr><td>");
            html.Append("<table width='100%' cellspacing='0' cellpadding='2' border='0' class='cellBorder'>");
            html.Append("<tr style='background-color:White'>");
            // The registered count is the number of filled seats found while walking the grid. The
            // absent and present counts are left blank.
            html.Append("<td style='width:33%' align='left' class='headcellBorder'>No. Registered:&nbsp;"+ registeredStudents +"</td>");
            html.Append("<td style='33%' align='left' class='headcellBorder'>No. Absent:</td>");
            html.Append("<td style='33%' class='headcellBorder' align='left'>No. Present:</td></tr>");
            html.Append("</table>");
            html.Append("</td></tr>");

            html.Append("<tr><td align='left' class='reportData1' >Note: Cross the box containing the Hall Ticket number when the candidate is absent</td></tr>");

            html.Append("<tr><td style='height:100px'>&nbsp;</td></tr>");
            html.Append("<tr><td>");
            html.Append("<table width='100%' border='0' class='reportData1'>");
            html.Append("<tr><td colspan='2' style='height:75px'>&nbsp;</td></tr>");
            html.Append("<tr class='reportMainHeading'>");
            html.Append("<td align='left'>Signature of\t " + "Invigilator</td>");
            html.Append("<td align='right'>Signature of Chief Superintendent</td></tr>");
            html.Append("</table>");
            html.Append("</td></tr>");
            html.Append("</table>");
            html.Append("</div><br/>");
            html.Append(General.AppendUtilityButtons(true, "_onResetClick()"));
        }
        else
        {
            html.Append("<span class='style24'> Seating plan could not be generated....</span>");
        }
        return html.ToString();
    }

    /// <summary>
    /// Passes the date, room and subject to deleteSeatingPlanforSubject and returns its string
    /// unchanged.
    /// </summary>
    [Ajax.AjaxMethod]
    public string deleteSeatingPlan(string date, string room,int subjectid)
    {
        objAdmin = new CAPAdminDAL();
        return objAdmin.deleteSeatingPlanforSubject(date, room,subjectid);
    }
}
