/*
 * Maps internal exam types to the semesters of a course, each with maximum theory, lab and pass
 * marks, a sequence and an optional internal type. The first load binds the course list, and
 * choosing a course calls ShowSemesters for a table of its semesters, with edit and delete icons
 * on those that already have mappings. ShowExamNames returns the entry grid of exam types. The
 * client sends the checked semesters and filled exam rows to SaveSemesterExams, which passes every
 * semester and exam pair to the data layer. DeleteSemesterExams clears one semester's mappings.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using System.Text;
using NsCAPDAL;
using Ajax;

/// <summary>
/// Created On   :   04-11-2009
/// Description  :   Semester & Exam Types mapping page
/// </summary>

public class Examinations_semesterinternals : System.Web.UI.Page
{
    /// <summary>
    /// Reassigned by each method before use, so it carries no state between calls.
    /// </summary>
    CAPAdminDAL objAdmin;
    protected DropDownList ddlCourse;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_semesterinternals));
        if (!IsPostBack)
        {
            HtmlGenericControl divBody = (HtmlGenericControl)this.Master.FindControl("MasterBody");
            if (divBody != null)
                divBody.Attributes.Add("onload", "_onBodyLoad()");

            objAdmin = new CAPAdminDAL();

            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataSource = objAdmin.GetCourses(false)[0];
            ddlCourse.DataBind();
            // The placeholder is inserted after DataBind because binding replaces the item list;
            // it gives the list a 0-valued first entry.
            ddlCourse.Items.Insert(0, new ListItem("-Select-", "0"));
            ddlCourse.Attributes.Add("onchange", "_fillSemesters()");
        }
    }

    [AjaxMethod()]
    public string ShowSemesters(int courseId)
    {
        StringBuilder strB = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataSet dsSemExamNames = objAdmin.GetSemestersAndExams(courseId);
        if (dsSemExamNames != null)
        {
            DataTable dtMap, dtSemesters;
            // Table 0 lists the course's semesters and table 1 the existing exam mappings, joined
            // on SemesterId.
            dtSemesters = dsSemExamNames.Tables[0];
            dtMap = dsSemExamNames.Tables[1];

            strB.Append("<table width='100%' class='popupTable' cellspacing='0' id='tblSemesters'>");
            strB.Append("<tr class='gvHeaderStyle' align='left'><td></td><td>Semester</td><td></td><td></td></tr>");
            int semesterid, totalcount;
            string strexamnameid, strtheory, strlab, strpassmark, strsequence, strinternalids;
            DataRow[] drSelect;
            foreach (DataRow drSem in dtSemesters.Rows)
            {
                semesterid = Convert.ToInt16(drSem["SemesterId"]);
                // Each semester's mappings are found by filtering table 1, e.g. SemesterId=4.
                drSelect = dtMap.Select("SemesterId=" + semesterid);
                totalcount = drSelect.Length;
                strexamnameid = string.Empty;
                strtheory = string.Empty;
                strlab = string.Empty;
                strpassmark = string.Empty;
                strsequence = string.Empty;
                strinternalids = string.Empty;
                // Builds six parallel comma lists with one entry per mapping, each ending in a
                // trailing comma; two mappings with ExamNameId 1 and 3 give "1,3,".
                for (int j = 0; j < totalcount; j++)
                {
                    strexamnameid = strexamnameid + drSelect[j]["ExamNameId"].ToString() + ",";
                    strtheory = strtheory + drSelect[j]["TheoryMarks"].ToString() + ",";
                    strlab = strlab + drSelect[j]["LabMarks"].ToString() + ",";
                    strpassmark = strpassmark + drSelect[j]["PassMarks"].ToString() + ",";
                    strsequence = strsequence + drSelect[j]["SequenceOrder"].ToString() + ",";
                    strinternalids = strinternalids + drSelect[j]["InternalId"].ToString() + ",";
                }

                strB.Append("<tr  align='left'>");
                // The checkbox title carries the semester ID, which rows without mappings hold
                // nowhere else.
                strB.Append("<td><input type='checkbox' title='" + semesterid + "'/></td>");
                strB.Append("<td>" + drSem["SemesterName"].ToString() + "</td>");
                // Edit and delete icons appear only for semesters that already have at least one
                // mapping.
                if (totalcount > 0)
                {
                    // The six lists go to _onEditClick as quoted string arguments in matching
                    // order, so position k in each list describes the same mapping.
                    strB.Append("<td><div class='editimage' onclick=\"_onEditClick(" + semesterid + ",'" + strexamnameid + "','" + strtheory + "','" + strlab + "','" + strpassmark + "','" + strsequence + "','" + strinternalids + "')\"></div></td>");
                    strB.Append("<td><div class='deleteimage' onclick='_onDeleteClick(" + semesterid + ")'></div></td>");
                }
                strB.Append("</tr>");
            }
            strB.Append("</table>");
        }
        return strB.ToString();
    }

    [AjaxMethod()]
    public string ShowExamNames()
    {
        StringBuilder strB = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dtExamNames = objAdmin.GetExamNames();
        // A null or empty exam-name table returns a hint instead of the grid, and the internal
        // types are then not loaded.
        if (dtExamNames != null && dtExamNames.Rows.Count > 0)
        {
            // The internal-type picker is built once and copied into every exam row, so all rows
            // offer the same options.
            DataTable dtInternalTypes = objAdmin.GetInternalTypes();
            StringBuilder strDDLInternalTypes = new StringBuilder();
            strDDLInternalTypes.Append("<select>");
            // Value 0 stands for no internal type, matching SaveSemesterExams, which leaves
            // InternalId null for any id that is not positive.
            strDDLInternalTypes.Append("<option value='0'>-No-</option>");
            if (dtInternalTypes != null)
            {
                foreach (DataRow dr in dtInternalTypes.Rows)
                    strDDLInternalTypes.Append("<option value='" + dr["internalid"].ToString() + "'>" + dr["internaltype"].ToString() + "</option>");
            }
            strDDLInternalTypes.Append("</select>");

            strB.Append("<table width='100%' class='popupTable' cellspacing='0' id='tblExamNames'>");
            strB.Append("<tr class='gvHeaderStyle' >");
            strB.Append("<td colspan='2'>Exam Type</td>");
            strB.Append("<td colspan='3' align='center' >Max.Marks</td>");
            strB.Append("<td></td><td></td></tr>");
            strB.Append("<tr class='gvHeaderStyle' align='center'>");
            strB.Append("<td></td>");
            strB.Append("<td align='left'></td>");
            strB.Append("<td>Theory</td>");
            strB.Append("<td>Lab</td>");
            strB.Append("<td>Pass</td>");
            strB.Append("<td>Sequence</td>");
            strB.Append("<td>Internal <br/>Type</td>");
            strB.Append("</tr>");
            foreach (DataRow dr in dtExamNames.Rows)
            {
                strB.Append("<tr align='center'>");
                // The checkbox title carries the exam's SerialNo, and the four text boxes that
                // follow take theory, lab, pass and sequence values in that column order.
                strB.Append("<td><input type='checkbox' title='" + dr["SerialNo"].ToString() + "'/></td>");
                strB.Append("<td align='left'>" + dr["ExamName"].ToString() + "</td>");
                strB.Append("<td><input type='text' style='width:50px'/></td>");
                strB.Append("<td><input type='text' style='width:50px'/></td>");
                strB.Append("<td><input type='text' style='width:50px'/></td>");
                strB.Append("<td><input type='text' style='width:50px'/></td>");
                strB.Append("<td>" + strDDLInternalTypes.ToString() + "</td>");
                strB.Append("</tr>");
            }
            strB.Append("<tr><td colspan='7' style='white-space:nowrap'>");
            strB.Append("<input type='button' value='Save' class='buttonStyle' onclick='_saveSemExams()'/>&nbsp;<input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick()'/>");
            strB.Append("</td></tr>");
            strB.Append("</table>");
        }
        else
            strB.Append("<span class='style24'>No exam types, to enter go to examnames link</span>");
        return strB.ToString();
    }

    [AjaxMethod()]
    public string SaveSemesterExams(int[] arrSemesterId, int[] arrExamId,int[] arrTheory, int[] arrLab, int[] arrPassMark, int[] arrSequence, int[] arrInternalId)
    {
        // Byte columns hold 0 to 255 and Int16 columns up to 32767; a larger value from the client
        // fails when it is stored in the row.
        DataTable dtSemExams = new DataTable();
        dtSemExams.Columns.Add("ExamNameId", Type.GetType("System.Byte"));
        dtSemExams.Columns.Add("SemesterId", Type.GetType("System.Byte"));
        dtSemExams.Columns.Add("TheoryMarks", Type.GetType("System.Int16"));
        dtSemExams.Columns.Add("LabMarks", Type.GetType("System.Int16"));
        dtSemExams.Columns.Add("PassMarks", Type.GetType("System.Int16"));
        dtSemExams.Columns.Add("SequenceOrder", Type.GetType("System.Byte"));
        dtSemExams.Columns.Add("InternalId", Type.GetType("System.Byte"));
        string strSemesterIds = "";
        DataRow drExam;
        // Builds one row per semester and exam pair, with the outer loop over semesters and the
        // inner loop over exams; semesters 1 and 2 with exams 5 and 7 give four rows: (5,1),
        // (7,1), (5,2), (7,2).
        for (int i = 0; i < arrSemesterId.Length; i++)
        {
            strSemesterIds += arrSemesterId[i].ToString() + ",";
            // All per-exam arrays are indexed by j, so each must be at least as long as arrExamId.
            for (int j = 0; j < arrExamId.Length; j++)
            {
                drExam = dtSemExams.NewRow();
                drExam["ExamNameId"] = arrExamId[j];
                drExam["SemesterId"] = arrSemesterId[i];
                drExam["TheoryMarks"] = arrTheory[j];
                drExam["LabMarks"] = arrLab[j];
                drExam["PassMarks"] = arrPassMark[j];
                drExam["SequenceOrder"] = arrSequence[j];
                // A non-positive internal id leaves the column DBNull rather than storing 0.
                if (arrInternalId[j] > 0)
                    drExam["InternalId"] = arrInternalId[j];
                dtSemExams.Rows.Add(drExam);
            }
        }

        // Both ID lists end with a trailing comma, e.g. "1,2," and "5,7,", and are passed along
        // with the table; empty arrays give an empty table and two empty strings.
        string strexamids = string.Empty;
        for (int j = 0; j < arrExamId.Length; j++)
            strexamids += arrExamId[j] + ",";

        objAdmin = new CAPAdminDAL();
        return objAdmin.SaveSemesterInternalExams(dtSemExams, strSemesterIds, strexamids);
    }

    [AjaxMethod()]
    public string DeleteSemesterExams(int semesterId)
    {
        objAdmin = new CAPAdminDAL();
        // Returns the data layer's result string unchanged.
        return objAdmin.DeleteSemesterInternalExams(semesterId);
    }
}
