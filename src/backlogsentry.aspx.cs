/*
 * Looks up a student by roll number and edits which subjects are recorded as the student's
 * backlogs. ShowStudentDetails returns an HTML form with one checkbox per subject, grouped by
 * semester. Ids are stored in title attributes and regulations in name attributes. SaveBackLogs
 * takes the choices back as delimited strings per semester, builds a delete statement and a table
 * of new rows, and hands both to SaveStudentBacklogs.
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
using NsCAPDAL;
using System.Text;

public class Examinations_backlogsentry : System.Web.UI.Page
{
    CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request so the Ajax methods below can be called from client script.
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_backlogsentry));
        if (!IsPostBack)
        {
            HtmlGenericControl objBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (objBody != null)
            {
                objBody.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    /// <summary>
    /// Uses four tables from ShowDetailsToBacklogsEntry: the student, the semesters, the subjects
    /// to list and the subjects to pre-check. A listed subject's box is checked when its SubjectId
    /// appears in table 3. The outer table's title holds StudentId, each subject cell's title holds
    /// SemesterId, and each checkbox has the SubjectId as title and the Regulation as name.
    /// Displayed text is HTML-encoded.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowStudentDetails(string rollNo)
    {
        StringBuilder sbPopUp = new StringBuilder();
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        DataSet ds = objAdmin.ShowDetailsToBacklogsEntry(rollNo);
        // A null data set, or one with no tables, gives the invalid roll number message.
        if (ds != null && ds.Tables.Count > 0)
        {
            DataTable dtStudent = ds.Tables[0];
            DataTable dtSemester = ds.Tables[1];
            DataTable dtSelectedSubjects = ds.Tables[2];
            DataTable dtSubjects = ds.Tables[3];
            DataRow drStudent = dtStudent.Rows[0];
            sbPopUp.Append("<center><table width='95%' class='popupTable' cellspacing='0' cellpadding='2'>");
            sbPopUp.Append("<tr class='gvHeaderStyle'><td colspan='3'>Student Details</td></tr>");
            sbPopUp.Append("<tr><td style='width:40%' align='right'>Student Name</td><td style='width:1%'>:</td><td align='left'>" + HttpUtility.HtmlEncode(drStudent["StudentName"].ToString()) + "</td></tr>");
            sbPopUp.Append("<tr><td align='right'>Semester</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drStudent["Semester"].ToString()) + "</td></tr>");
            // The branch row appears only when the branch is neither null nor empty.
            if (drStudent["Branch"] != DBNull.Value && drStudent["Branch"].ToString() != "")
            {
                sbPopUp.Append("<tr><td align='right'>Branch</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drStudent["Branch"].ToString()) + "</td></tr>");
            }
            sbPopUp.Append("<tr><td colspan='3'>");
            sbPopUp.Append("<table width='100%' cellspacing='0' border='1' id='tblSubjects' title='" + drStudent["StudentId"].ToString() + "'>");
            sbPopUp.Append("<tr class='gvHeaderStyle'><td style='width:50%' align='left'>Semester</td><td align='left'>Subjects</td></tr>");
            string checkedVal;
            foreach (DataRow drSem in dtSemester.Rows)
            {
                sbPopUp.Append("<tr align='left'><td valign='top'  >" + HttpUtility.HtmlEncode(drSem["SemesterName"].ToString()) + "</td>");
                DataRow[] drSelectedSubs = dtSelectedSubjects.Select("SemesterId=" + drSem["SemesterId"].ToString());
                sbPopUp.Append("<td valign='top' title='" + drSem["SemesterId"].ToString() + "'>");
                foreach (DataRow drSubject in drSelectedSubs)
                {
                    DataRow[] drSubjects = dtSubjects.Select("SubjectId=" + drSubject["SubjectId"].ToString());
                    checkedVal = drSubjects.Length > 0 ? "checked='checked'" : "";
                    sbPopUp.Append("<input type='checkbox' title='" + drSubject["SubjectId"].ToString() + "' name='" + drSubject["Regulation"].ToString() + "' " +
                                        checkedVal + "/>" + HttpUtility.HtmlEncode(drSubject["SubjectName"].ToString()) + "<br/>");
                }
                sbPopUp.Append("</td></tr>");
            }

            sbPopUp.Append("</table>");
            sbPopUp.Append("</td></tr>");
            sbPopUp.Append("</table></center>");
            sbPopUp.Append("</br><input type='button' value='Save' class='buttonStyle' onclick='_onSaveClick()'>&nbsp;");
            sbPopUp.Append("<input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick()'>");
        }
        else
        {
            sbPopUp.Append("<span class='style24'>Invalid roll number !</span>");
        }
        return sbPopUp.ToString();
    }

    /// <summary>
    /// arrSemester, arrSubjects and arrRegulation are parallel, one entry per semester. Each
    /// subject entry holds '|'-separated groups of ','-separated ids, with every group and id
    /// ending in its delimiter, which is why the loops stop one short. For example, "12,15,|" gives
    /// one group, and that group gives SubjectIds 12 and 15. The regulation string has the same
    /// shape, and a group of "-" leaves Regulation as DBNull. When isDeleteAll is true, no rows are
    /// built and every backlog row for the student is deleted.
    /// </summary>
    [Ajax.AjaxMethod]
    public string SaveBackLogs(int studentId, int[] arrSemester, string[] arrSubjects, string[] arrRegulation,bool isDeleteAll)
    {
        DataTable dtBacklogs = new DataTable();
        // SubjectId and Semester are Int16, so the id strings are converted when a row is filled,
        // and values outside that range fail.
        dtBacklogs.Columns.Add("StudentId", Type.GetType("System.Int32"));
        dtBacklogs.Columns.Add("SubjectId", Type.GetType("System.Int16"));
        dtBacklogs.Columns.Add("Semester", Type.GetType("System.Int16"));
        dtBacklogs.Columns.Add("Regulation", Type.GetType("System.String"));

        StringBuilder sbDelete = new StringBuilder();
        if (!isDeleteAll)
        {
            // The delete names only the semesters sent; for example, semesters 3 and 4 give
            // "In(3,4)", so other semesters' rows are kept.
            sbDelete.Append("Delete From tblFailedStudents Where StudentId=" + studentId + " And Semester In(");
            for (int i = 0; i < arrSemester.Length; i++)
            {
                if (i == 0)
                {
                    sbDelete.Append(arrSemester[i]);
                }
                else
                {
                    sbDelete.Append("," + arrSemester[i]);
                }

                string[] arrSubs = arrSubjects[i].Split('|');
                string[] arrReg = arrRegulation[i].Split('|');
                for (int j = 0; j < arrSubs.Length - 1; j++)
                {
                    string[] arrSubjs = arrSubs[j].Split(',');
                    string[] arrRegs = arrReg[j].Split(',');
                    for (int k = 0; k < arrSubjs.Length - 1; k++)
                    {
                        DataRow drBacklog = dtBacklogs.NewRow();
                        drBacklog["StudentId"] = studentId;
                        drBacklog["SubjectId"] = arrSubjs[k];
                        drBacklog["Semester"] = arrSemester[i];
                        if (arrReg[j] != "-")
                        {
                            drBacklog["Regulation"] = arrRegs[k];
                        }
                        dtBacklogs.Rows.Add(drBacklog);
                    }
                }
            }
            sbDelete.Append(")");
        }
        else
        {
            sbDelete.Append("Delete From tblFailedStudents Where StudentId=" + studentId);
        }
        objAdmin = new CAPAdminDAL();
        // Passes the delete text and the new rows to SaveStudentBacklogs together and returns its
        // string unchanged.
        return objAdmin.SaveStudentBacklogs(sbDelete.ToString(),dtBacklogs);
    }
}
