/*
 * Serves a student's own exam schedule as HTML fragments through Ajax calls, keyed by the roll
 * number held in Session["UserCode"]. The page registers itself for Ajax on every load; the client
 * then calls GetExamNames for an exam picker and GetStudentExamSchedule with the chosen ExamId for
 * the timetable. Both methods build markup in a StringBuilder from data-access results.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using System.Text;
using NsCAPDAL;
using Ajax;

/// <summary>
/// Created On  :   09-11-2009
/// Description :   To fetch exam schedule(offline & online) by student rollno
/// </summary>

public partial class Examinations_examschedulebyrollno : System.Web.UI.Page
{
    /// <summary>
    /// Data-access object; each Ajax method assigns a new instance before using it, so nothing
    /// carries over between calls.
    /// </summary>
    CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request so the page's client script can call the AjaxMethod
        // members below.
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_examschedulebyrollno));
    }

    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string GetExamNames()
    {
        StringBuilder strBHtml = new StringBuilder();
        if (Session["UserCode"] != null)
        {
            objAdmin = new CAPAdminDAL();
            DataTable dtExamNames = objAdmin.GetInternalExams(Session["UserCode"].ToString());
            if (dtExamNames != null)
            {
                // Choosing another exam empties divSchedule so the timetable from the previous
                // choice is not left on screen; option 0 is the placeholder, and with no exam rows
                // it is the only option.
                strBHtml.Append("<select id='ddlExamName' style='width:30%' onchange=\"divSchedule.innerHTML=''\"><option value='0'>Select</option>");
                foreach (DataRow dr in dtExamNames.Rows)
                    strBHtml.Append("<option value=" + dr["ExamId"].ToString() + ">" + dr["ExamName"].ToString() + "</option>");
                strBHtml.Append("</select>");
            }
        }
        return strBHtml.ToString();
    }

    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string GetStudentExamSchedule(int ExamId)
    {
        StringBuilder strBHtml = new StringBuilder();
        if (Session["UserCode"] != null)
        {
            objAdmin = new CAPAdminDAL();
            DataSet ds = objAdmin.GetExamScheduleByRollNo(Session["UserCode"].ToString(), ExamId);
            if (ds != null)
            {
                // Table 0 holds one row per date and time slot and table 1 holds the subjects;
                // both carry SerialNo, which links a subject to its slot.
                DataTable dtDateWithSerialNo = ds.Tables[0];
                DataTable dtSubjectsWithSerialNo = ds.Tables[1];

                if (dtDateWithSerialNo.Rows.Count > 0)
                {
                    strBHtml.Append("<table width='100%' cellspacing='0' cellpadding='2' border='0' style='background-color:White'>");
                    strBHtml.Append("<tr class='reportHeading2WithBackground'>");
                    strBHtml.Append("<td align='left' class='cellBorder'>Date</td>");
                    strBHtml.Append("<td align='left' class='cellBorder'>Time</td>");
                    strBHtml.Append("<td align='left' class='cellBorder'>Subject</td>");
                    strBHtml.Append("<td align='left' class='cellBorder'>Regular/Supply</td>");
                    strBHtml.Append("</tr>");
                    DataRow[] drSubjects;
                    string strSubjects;
                    char examType;
                    foreach (DataRow dr in dtDateWithSerialNo.Rows)
                    {
                        strBHtml.Append("<tr><td align='left' class='cellBorder'>" + dr["EDate"].ToString()
                         + "</td><td align='left' class='cellBorder'>" + dr["FromTime"].ToString() + " - " + dr["ToTime"].ToString()
                         + "</td>");
                        // Only the first subject matching the slot's SerialNo is shown; for
                        // SerialNo 3 the filter reads SerialNo=3.
                        drSubjects = dtSubjectsWithSerialNo.Select("SerialNo=" + dr["SerialNo"].ToString());
                        strSubjects = string.Empty;
                        // A slot with no matching subject gets an empty Subject cell and '-' in
                        // the Regular/Supply column.
                        examType = '-';
                        if (drSubjects.Length > 0)
                        {
                            strSubjects = drSubjects[0]["SubjectName"].ToString();
                            examType = Convert.ToChar(drSubjects[0]["examtype"]);
                        }

                        strBHtml.Append("<td align='left' class='cellBorder'>" + strSubjects + "</td>");
                            strBHtml.Append("<td align='left' class='cellBorder'>" + examType.ToString() + "</td>");
                            strBHtml.Append("</tr>");
                    }
                    strBHtml.Append("</table>");
                }
                else
                    strBHtml.Append("No schedule to selected exam");
            }
        }
        else
            strBHtml.Append("SE");
        // Returns "SE" when the session has no UserCode, an empty string when the data layer gives
        // no DataSet, and a message when the exam has no slots.
        return strBHtml.ToString();
    }
}
