/*
 * Builds an attendance-shortage report page. Page_Load binds the courses and wires the client
 * handlers, GetSemesters returns a two-column checkbox table of a course's semesters, and
 * GenerateReport returns a table of students below 65 percent attendance for each branch and
 * chosen semester. GenerateReport takes semester ids and names as delimited lists, and both Ajax
 * methods create their own CAPAdminDAL.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using NsCAPDAL;
using Ajax;

public partial class Examinations_rptattendanceshortage : System.Web.UI.Page
{
    /// <summary>
    /// Null until Page_Load or one of the Ajax methods assigns it.
    /// </summary>
    private CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Examinations_rptattendanceshortage));
        if (!IsPostBack)
        {
            objAdmin = new CAPAdminDAL();
            // Only the first table from GetCourses is bound, and no placeholder item is added, so
            // the list opens on the first course.
            DataTableCollection dtC = objAdmin.GetCourses(false);
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataSource = dtC[0];
            ddlCourse.DataBind();
            
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            body.Attributes.Add("onload", "ReportOnLoad()");
            
            ddlCourse.Attributes.Add("onchange", "FillSemesters()");
        }
    }
    /// <summary>
    /// Returns the course's semesters as an HTML table of checkboxes whose values are the
    /// SemesterIds, laid out in two columns.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string GetSemesters(int CourseId)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dt;

        dt = objAdmin.getSemesters(CourseId);

        // Half the row count, rounded up, gives the number of table rows: with 7 semesters rowCount is
        // 4, so the left column holds rows 0-3 and the right column holds rows 4-6.
        double half = dt.Rows.Count / 2d;

        int rowCount = Convert.ToInt16(Math.Ceiling(half));

        sb.Append("<table id='tblSemesters' border='1' cellspacing='1' cellpadding='1' style='border-collapse:collapse;border-color:silver;border-style:solid;background-color:white'>");

        for (int i = 0; i < rowCount; i++)
        {
            sb.Append("<tr><td style='width:5%'><input type='checkbox' style='border:0'  value='" + Encode(dt.Rows[i]["SemesterId"].ToString()) + "'/></td><td style='width:35%'>" + Encode(dt.Rows[i]["SemesterName"].ToString()) + "</td>");

            // With an odd count the index i + rowCount runs past the last row in the final pass,
            // so that cell pair is left empty; with no semesters rowCount is 0 and an empty table
            // is returned.
            if(i+rowCount<dt.Rows.Count)
            {
                sb.Append("<td style='width:5%'><input type='checkbox' style='border:0' value='" + Encode(dt.Rows[i + rowCount]["SemesterId"].ToString()) + "'/></td><td style='width:35%'>" + Encode(dt.Rows[i + rowCount]["SemesterName"].ToString()) + "</td>");
            }
            else
            {
                sb.Append("<td></td><td></td>");
            }

            sb.Append("</tr>");
        }
        sb.Append("</table>");

       return sb.ToString();

    }
    /// <summary>
    /// SemesterIds is split on commas and SemesterNames on '|' into parallel arrays; the loop stops
    /// one short of the id count, so the id list must end with a comma, e.g. "3,5," gives semesters
    /// 3 and 5.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string GenerateReport(int CourseId, string Course, string SemesterIds, string SemesterNames)
    {
        objAdmin = new CAPAdminDAL();
        StringBuilder sb = new StringBuilder();
        string[] semesters = SemesterIds.Split(',');
        string[] semesternames = SemesterNames.Split('|');
        DataSet dsBranches = objAdmin.GetBranches(CourseId);

        sb.Append("<center><table width='80%' border='1' style='border-collapse:collapse;border-style:solid;border-color:black'>");

        sb.Append("<tr align='center' style='font-family:Arial;font-size:12px'><td>Class</td><td>Branch</td><td>Hall Ticket No.</td><td>Name of the student</td></tr>");

        foreach (DataRow drBranch in dsBranches.Tables[0].Rows)
        {
            string strBranch= drBranch["Branch"].ToString();
            int intBranch=int.Parse (drBranch["BranchId"].ToString());

            for (int i = 0; i < semesters.Length - 1; i++)
            {
                int intSemester = int.Parse(semesters[i]);
                string strSemester = semesternames[i];

                DataSet dsStudentsAttendance = objAdmin.GetAllStudentsAttendance(CourseId, intBranch, intSemester, 0, "", "", Course,"");

                int totHeld=0;

                // Tables[1] must exist to give classes held; its ClassesHeld rows are summed as
                // the denominator, and a total of 0 skips the semester.
                if (dsStudentsAttendance.Tables.Count > 1)
                {
                    foreach (DataRow drHeld in dsStudentsAttendance.Tables[1].Rows)
                    {
                        totHeld +=int.Parse( drHeld["ClassesHeld"].ToString());
                    }

                    if (totHeld > 0)
                    {

                        int columnCount = dsStudentsAttendance.Tables[0].Columns.Count;

                        foreach (DataRow drStud in dsStudentsAttendance.Tables[0].Rows)
                        {
                            int attTot = 0;
                            // Columns from index 3 on are summed as each student's attended
                            // classes; the first three columns are left out.
                            for (int k = 3; k < columnCount; k++)
                            {
                                attTot += int.Parse(drStud[k].ToString());
                            }

                            // Example: 52 attended of 80 held gives 65.0, which is not listed; 51
                            // gives 63.75, which is.
                            double att = (attTot * 100.0) / totHeld;

                            if (att < 65)
                            {
                                sb.Append("<tr style='font-family:Verdana;font-size:12px'><td>" + Encode(strSemester) +"</td><td>"+Encode(strBranch)+"</td><td>"+Encode(drStud["RollNo"].ToString ())+"</td><td>"+Encode(drStud["StudentName"].ToString ())+"</td></tr>");
                            }
                        }
                    }
                }
            }
        }
        sb.Append("</table>");

        return sb.ToString();
    }

    /// <summary>
    /// HTML-encodes text and also turns apostrophes into &amp;#39;, since values are written inside
    /// single-quoted attributes; null stays null.
    /// </summary>
    private static string Encode(string s)
    {
        return s == null ? null : HttpUtility.HtmlEncode(s).Replace("'", "&#39;");
    }
}
