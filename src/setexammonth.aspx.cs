/*
 * Lets a user set the exam month and year for a course's semesters. Page_Load fills a course list,
 * whose change runs showSemesters in the page script, and a year list. GetExamsMonth returns an
 * HTML table of the course's semesters, with checkboxes and any month already set. SaveExamsMonth
 * takes the checked semester ids with one exam type, month and year, and hands CAPAdminDAL both a
 * delete statement for those semesters and a table of new rows; DeleteEMonth clears one semester.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

using iTextSharp.text.pdf;
using NsCAPDAL;

public partial class Examinations_setexammonth : System.Web.UI.Page
{
    CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_setexammonth));
        // Runs on every request, not only the first load, so the course list is bound again each
        // time.
        objAdmin = new CAPAdminDAL();
        ddlCourse.DataTextField = "coursename";
        ddlCourse.DataValueField = "courseid";
        // Only the first result of GetCourses(false) is bound, showing course names with course
        // ids as values.
        ddlCourse.DataSource = objAdmin.GetCourses(false)[0];
        ddlCourse.DataBind();
        ddlCourse.Attributes.Add("onchange", "showSemesters()");

        // The year list holds a "-Year-" placeholder with value 0, then the current year in Indian
        // time and the year after it; a current year Y gives Y and Y+1.
        int year = General.ConvertUTCTimeToIndianTime().Year;
        
        ddlYear.Items.Add(new ListItem("-Year-","0"));
        ddlYear.Items.Add(new ListItem(year.ToString(),year.ToString()));
        year=year+1;
        ddlYear.Items.Add(new ListItem(year.ToString(), year.ToString()));

    }

    [Ajax.AjaxMethod()]
    public string GetExamsMonth(int courseId)
    {
        StringBuilder sbr = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dtExamMonths = objAdmin.GetExamsMonth(courseId);
        // A null or empty result shows a link that calls OnEditClick(false) instead of a table.
        if (dtExamMonths != null && dtExamMonths.Rows.Count > 0)
        {
            sbr.Append("<table width='100%' id='tblSemesters' class='popupTable' cellpadding='2' cellspacing='0'>");
            sbr.Append("<tr class='gvHeaderStyle'>");
            sbr.Append("<td align='center'>Sl.No</td>");
            sbr.Append("<td></td>");
            sbr.Append("<td align='left'>Semester</td>");
            sbr.Append("<td>Exam Type</td>");
            sbr.Append("<td>Month</td>");
            sbr.Append("<td>Year</td>");
            sbr.Append("<td></td>");
            sbr.Append("</tr>");
            int slno = 1;
            foreach (DataRow drow in dtExamMonths.Rows)
            {
                sbr.Append("<tr>");
                sbr.Append("<td align='center'>" + slno + "</td>");
                // The checkbox value is the semester id.
                sbr.Append("<td><input type='checkbox' value='" + HttpUtility.HtmlAttributeEncode(drow["semesterid"].ToString()) + "'/>");
                sbr.Append("<td align='left'>" + HttpUtility.HtmlEncode(drow["semestername"].ToString()) + "</td>");
                sbr.Append("<td align='center'>");
                // Only R and S are named; any other exam type leaves the cell empty.
                if (drow["examtype"].ToString() == "R")
                {
                    sbr.Append("Regular");
                }
                else if (drow["examtype"].ToString() == "S")
                {
                    sbr.Append("Supply");
                }
                sbr.Append("</td>");
                sbr.Append("<td align='center'>");
                // A null month leaves the cell empty; otherwise General.GetMonthName turns the
                // month number into its name.
                if (drow["month"] != DBNull.Value)
                {
                    sbr.Append(General.GetMonthName(Convert.ToInt16(drow["month"]),true));
                }
                sbr.Append("</td>");
                sbr.Append("<td>"+HttpUtility.HtmlEncode(drow["year"].ToString())+"</td>");
                sbr.Append("<td>");
                // The Delete link appears only when the semester has an exam type, and it passes
                // the semester id to onDeleteEMonthClick.
                if (drow["examtype"] != DBNull.Value)
                {
                    sbr.Append("<span class='spanLink' onclick='onDeleteEMonthClick(" + drow["semesterid"].ToString() + ")'>Delete</span>");
                }
                sbr.Append("</td>");
                sbr.Append("</tr>");
                slno++;
            }
            sbr.Append("</table>");
        }
        else
        {
            sbr.Append("Click <span class='spanLink' onclick='OnEditClick(false)'>&nbsp;here&nbsp;</span>to set Exams Month-Year");
        }
        return sbr.ToString();
    }
    //Save Exam Monht
    [Ajax.AjaxMethod()]
    public string SaveExamsMonth(int[] arrSemId, string examType, int month,int year)
    {
        objAdmin = new CAPAdminDAL();

        DataTable dtExamMonth = new DataTable();
        // The column types bound the values: semester ids and months must fit in a Byte (0 to 255)
        // and years in a short, or assigning them throws.
        dtExamMonth.Columns.Add("SemesterId", typeof(Byte));
        dtExamMonth.Columns.Add("ExamType", typeof(char));
        dtExamMonth.Columns.Add("Month", typeof(Byte));
        dtExamMonth.Columns.Add("Year", typeof(short));

        StringBuilder sbrSemId = new StringBuilder();
        // Ids 3 and 5 give "delete from tblExamsMonths where semesterid in(3,5,-1)" along with two
        // new rows in dtExamMonth.
        sbrSemId.Append("delete from tblExamsMonths where semesterid in("); 
        for (int i = 0; i < arrSemId.Length; i++)
        {
            // Negative ids are left out of both the new rows and the delete list.
            if (arrSemId[i] >= 0)
            {
                DataRow drow = dtExamMonth.NewRow();
                drow["SemesterId"] = arrSemId[i];
                drow["ExamType"] = examType;
                drow["Month"] = month;
                drow["Year"] = year;
                dtExamMonth.Rows.Add(drow);
                sbrSemId.Append(arrSemId[i] + ",");
            }
        }
        // Appending -1 closes the list after the trailing comma and keeps "in()" valid when no
        // ids are given; no semester has a negative id, so only the chosen semesters are deleted.
        sbrSemId.Append("-1)");//to avoid ','
        // The delete statement and the new rows go to SaveExamMonth together, and its result
        // string is returned to the script.
        return objAdmin.SaveExamMonth(sbrSemId.ToString(), dtExamMonth);
    }
    //Delete Exam Month
    [Ajax.AjaxMethod()]
    public string DeleteEMonth(int semesterId)
    {
        objAdmin = new CAPAdminDAL();
        return objAdmin.DeleteExamMonth(semesterId);
    }

}
