/*
 * Serves an exam application page: on first load it wires the page body and the
 * CourseBranchSemester1 control to client script, and it exposes two Ajax methods for that script
 * to call. GetSubjects fetches the subjects for a course, branch, semester and regulation through
 * CAPAdminDAL. It returns an HTML fragment that lists them as numbered checkbox rows in two
 * side-by-side columns, with theory subjects first and labs after them. ShowRegulations returns
 * whatever General.FillRegulations builds for a course.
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


public partial class Examinations_examapplication : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request, postbacks included, because it sits before the
        // IsPostBack check.
        Utility.RegisterTypeForAjax(typeof(Examinations_examapplication));
        if (!IsPostBack)
        {
            HtmlGenericControl bodyMaster = (HtmlGenericControl)Master.FindControl("MasterBody");
            bodyMaster.Attributes.Add("onload", "OnBodyLoad()");
            // These strings are client-side calls handed to the control for course, branch and
            // semester changes, and only a course change also runs _fillRegulations().
            this.CourseBranchSemester1.CourseMethods = "RefreshApplication();_fillRegulations()";
            CourseBranchSemester1.BranchMethods = "RefreshApplication()";
            CourseBranchSemester1.SemesterMethods = "RefreshApplication()";
        }
    }

    [AjaxMethod]
    public string GetSubjects(int CourseId, int BranchId, int SemesterId, string regulation)
    {
        StringBuilder strSubjects = new StringBuilder();
        CAPAdminDAL objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetSubjects(CourseId, BranchId, SemesterId,regulation);
        DataRow[] theories = dt.Select("SubjectType='T'");
        DataRow[] labs = dt.Select("SubjectType='L'");
        int theoriesLength = theories.Length;
        int labsLength = labs.Length;
        // Each column gets at most maxRecords rows, using integer division; for example, 3
        // theories and 2 labs give 5/2+1 = 3.
        int maxRecords = (theoriesLength + labsLength) / 2 + 1;
        strSubjects.Append("<table width='100%' border='1' style='border-collapse:collapse;border-style:solid;border-color:black' class='gvStyle'>");
        // count indexes the array in use, sno is the displayed number and isTheories picks the
        // array; all three carry over from the first loop into the second.
        int count = 0;int sno=1;
        bool isTheories = true;
        strSubjects.Append("<tr><td align='left'><table>");
        for (int i = 1; i <= maxRecords; i++)
        {
            if (isTheories)
            {
                if (count < theoriesLength)
                {
                    strSubjects.Append("<tr><td align='left'>" + sno.ToString().PadLeft(2,'0')+ ". </td><td><input type='checkbox' style='border-width:1;border-color:Black'/></td><td align='left'>" + theories[count]["SubjectCode"].ToString() + "</td><td align='left'>" + theories[count]["SubjectName"].ToString() + "</td></tr>");
                }
            }
            else
            {
                if (count < labsLength)
                {
                    strSubjects.Append("<tr><td align='left'>" + sno.ToString().PadLeft(2, '0') + ". </td><td><input type='checkbox' style='border-width:1;border-color:Black'/></td><td align='left'>" + labs[count]["SubjectCode"].ToString() + "</td><td align='left'>" + labs[count]["SubjectName"].ToString() + " (Lab)</td></tr>");
                }
            }
            // sno still advances on a pass that writes no row.
            count += 1;
            // Once the theories are used up, the code switches to labs and restarts count; with 3
            // theories, the third pass writes theory 03 and switches, so labs start at number 04.
            if (isTheories && count >= theoriesLength)
            {
                isTheories = false;
                count = 0;
            }
            sno += 1;
        }
        strSubjects.Append("</table></td>");
        strSubjects.Append("<td align='left'><table>");
        // The second column resumes where the first stopped; with 2 labs and 3 passes it writes 04
        // and 05, and its last pass writes nothing.
        for (int i = 1; i <= maxRecords; i++)
        {
            if (isTheories)
            {
                if (count < theoriesLength)
                {
                    strSubjects.Append("<tr><td align='left'>" + sno.ToString().PadLeft(2, '0') + ". </td><td><input type='checkbox' style='border-width:1;border-color:Black'/></td><td align='left'>" + theories[count]["SubjectCode"].ToString() + "</td><td align='left'>" + theories[count]["SubjectName"].ToString() + "</td></tr>");
                }
            }
            else
            {
                if (count < labsLength)
                {
                    strSubjects.Append("<tr><td align='left'>" + sno.ToString().PadLeft(2, '0') + ". </td><td><input type='checkbox' style='border-width:1;border-color:Black'/></td><td align='left'>" + labs[count]["SubjectCode"].ToString() + "</td><td align='left'>" + labs[count]["SubjectName"].ToString() + " (Lab)</td></tr>");
                }
            }
            count += 1;
            if (isTheories && count >= theoriesLength)
            {
                isTheories = false;
                count = 0;
            }
            sno += 1;
        }
        strSubjects.Append("</table></td></tr></table>");
        return strSubjects.ToString();
    }

    [AjaxMethod]
    public string ShowRegulations(int courseId)
    {
        General objGen = new General();
        return objGen.FillRegulations(courseId, "-1", "-Select-");
    }
}
