/*
 * Manages per-semester settings for how internal marks are combined for each subject type. For
 * each type there is a calculation type (A, B, V or P), an optional number of best-ofs and
 * optional max and min percents. ShowSubjectTypes renders the grid for entering these, and
 * ShowSemesters lists semesters that already have settings beside checkboxes for the rest.
 * SaveUpdateBestofs turns parallel arrays into a delete statement and new rows, and passes both to
 * SaveBestOfInternals. ShowSemesterBestOfs returns the stored settings of one semester for
 * editing.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using NsCAPDAL;
using Ajax;

public partial class Examinations_setbestofinternals : System.Web.UI.Page
{

    CAPAdminDAL objAdmin;
    protected System.Web.UI.WebControls.DropDownList ddlCourse;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Examinations_setbestofinternals));
        // AjaxGeneral is registered as well, so the page script can call its Ajax methods too.
        Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        if (!IsPostBack)
        {
            objAdmin = new CAPAdminDAL();

            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataSource = objAdmin.GetCourses(true)[0];
            ddlCourse.DataBind();
            // The placeholder is inserted after binding, so it comes first with the value "0".
            ddlCourse.Items.Insert(0, new System.Web.UI.WebControls.ListItem("-Select Course-", "0"));
            ddlCourse.Attributes.Add("onchange", "fillSemesters(this)");
        }
    }

    /// <summary>
    /// This function returns a table of subjecttypes
    /// </summary>
    /// <returns></returns>
    [AjaxMethod]
    public string ShowSubjectTypes()
    {
        StringBuilder strTable = new StringBuilder();
        strTable.Append("<table width='100%' id='tblSubjectTypes' class='popupTable' cellpadding='2' cellspacing='0'>");
        strTable.Append("<tr class='gvHeaderStyle'>");
        strTable.Append("<td>Subject Type</td>");
        strTable.Append("<td align='center'>Average/Best Of</td>");
        strTable.Append("<td align='center'>No.Of<br/>Best Ofs</td>");
        strTable.Append("<td align='center'>Max & Min %</td>");
        strTable.Append("</tr>");
        DataTable dt = General.GetSubjectTypes();
        char subjectType;
        foreach (DataRow dr in dt.Rows)
        {
            subjectType = Convert.ToChar(dr["SubjectType"]);
            // The subject type character is used as the row name, the radio group name and the
            // best-of text box name, and it forms the radio ids rad_X1 to rad_X4.
            strTable.Append("<tr name='" + subjectType + "'>");
            strTable.Append("<td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["TypeDescription"])) + "</td>");
            strTable.Append("<td nowrap='nowrap' align='center'>");
            strTable.Append("<input type='radio' value='A' id='rad_" + subjectType + "1' name='" + subjectType + "' onclick=\"onBestRBClick('" + subjectType + "','A',this)\"/>Average&nbsp;");
            strTable.Append("<input type='radio' value='B' id='rad_" + subjectType + "2' name='" + subjectType + "' onclick=\"onBestRBClick('" + subjectType + "','B',this)\"/>Best&nbsp;");
            // This radio submits the value 'V', while its click handler receives 'AB'.
            strTable.Append("<input type='radio' value='V' id='rad_" + subjectType + "3'  name='" + subjectType + "' onclick=\"onBestRBClick('" + subjectType + "','AB',this)\"/>Avg Of Best");
            strTable.Append("<input type='radio' value='P' id='rad_" + subjectType + "4'  name='" + subjectType + "' onclick=\"onBestRBClick('" + subjectType + "','P',this)\"/>Percent");
            strTable.Append("</td>");
            // The count and percent boxes start hidden.
            strTable.Append("<td align='center'><input type='text' name='" + subjectType + "'  style='width:30px;display:none;text-align:center' /></td>");
            strTable.Append("<td nowrap='nowrap' align='center'>");
            strTable.Append("<input type='text' name='max'  style='width:30px;display:none;text-align:center' />&nbsp;");
            strTable.Append("<input type='text' name='min'  style='width:30px;display:none;text-align:center' />");
            strTable.Append("</td>");
            strTable.Append("</tr>");
        }

        strTable.Append("</table>");
        return strTable.ToString();

    }

    /// <summary>
    /// Show semesters
    /// </summary>
    /// <param name="courseId"></param>
    /// <returns></returns>
    [AjaxMethod]
    public string ShowSemesters(int courseId)
    {
        StringBuilder strSemesters = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetBestOfInternalSemesters(courseId);
        // Only semesters with EnteredStatus above 0, sorted by semesterid, appear in the edit and
        // delete table. If there are none, that part is empty.
        DataRow[] drEntered = dt.Select("EnteredStatus>0", "semesterid");
        if (drEntered.Length > 0)
        {
            strSemesters.Append("<table width='50%' class='popupTable' cellpadding='2' cellspacing='0' id='tblBestSemesters'>");
            strSemesters.Append("<tr class='gvHeaderStyle'><td>Semester</td><td>Edit</td><td>Delete</td></tr>");
            foreach (DataRow dre in drEntered)
            {
                strSemesters.Append("<tr>");
                strSemesters.Append("<td>" + HttpUtility.HtmlEncode(dre["SemesterName"].ToString()) + "</td>");
                strSemesters.Append("<td><span class='spanLink' onclick='onBestOfEditClick(" + dre["SemesterId"].ToString() + ")'>Edit</span></td>");
                strSemesters.Append("<td><span class='spanLink' onclick='onBestOfDeleteClick(" + dre["SemesterId"].ToString() + ")'>Delete</span></td>");
            }
            strSemesters.Append("</table>");
        }

        //for new adding of best of

        strSemesters.Append("~");
        // The "~" above always separates the two parts. When nothing is entered yet, the response
        // starts with "~".
        strSemesters.Append("<table width='100%' cellpadding='2' cellspacing='0' id='tblSemesters' class='popupTable'>");
        foreach (DataRow dr in dt.Rows)
        {
            strSemesters.Append("<tr>");
            // Each checkbox is named by SemesterId and is disabled unless EnteredStatus is "0", so
            // only semesters without settings can be picked for a new entry.
            strSemesters.Append("<td><input type='checkbox' name='" + dr["SemesterId"].ToString() + "' " + ((dr["EnteredStatus"].ToString() == "0") ? "" : "disabled='disabled'") + "/></td>");
            strSemesters.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["SemesterName"].ToString()) + "</td>");
            strSemesters.Append("</tr>");
        }
        strSemesters.Append("</table>");

        return strSemesters.ToString();
    }

    /// <summary>
    /// Save the Best Ofs
    /// </summary>
    /// <param name="arrSemId"></param>
    /// <param name="arrSubjectType"></param>
    /// <param name="arrCalType"></param>
    /// <param name="arrNoOfBestOfs"></param>
    /// <returns></returns>
    [AjaxMethod]
    public string SaveUpdateBestofs(int[] arrSemId, string[] arrSubjectType, string[] arrCalType, int[] arrNoOfBestOfs, string mode, string[] arrmaxpercent, string[] arrminpercent)
    {
        string output = string.Empty;
        StringBuilder sbDelete = new StringBuilder();
        // Mode "D" deletes only arrSemId[0]. Any other mode deletes every listed semester before
        // the new rows are saved.
        if (mode != "D")
        {
            sbDelete.Append("Delete From tblBestOfInternals Where SemesterId In(");
        }
        else
        {
            sbDelete.Append("Delete From tblBestOfInternals Where SemesterId=" + arrSemId[0]);
        }

        DataTable dtSemesters = new DataTable();
        dtSemesters.Columns.Add("SemesterId", typeof(byte));
        // SubjectType and CalculationType take the string array entries, so each entry must
        // convert to a single character.
        dtSemesters.Columns.Add("SubjectType", typeof(char));
        dtSemesters.Columns.Add("CalculationType", typeof(char));
        dtSemesters.Columns.Add("NoOfBestOfs", typeof(byte));
        dtSemesters.Columns.Add("maxpercent", typeof(double));
        dtSemesters.Columns.Add("minpercent", typeof(double));
        try
        {
            if (mode != "D")
            {
                // One row is added for every pair of semester and subject type. For example,
                // semesters 4 and 5 with three types give six rows and "… In(4,5,-1)". The closing
                // -1 absorbs the trailing comma, and an empty arrSemId gives "In(-1)".
                for (int i = 0; i < arrSemId.Length; i++)
                {
                    sbDelete.Append(arrSemId[i] + ",");
                    // arrCalType, arrNoOfBestOfs, arrmaxpercent and arrminpercent are indexed by
                    // j, so each must be at least as long as arrSubjectType.
                    for (int j = 0; j < arrSubjectType.Length; j++)
                    {
                        DataRow drNew = dtSemesters.NewRow();
                        drNew["SemesterId"] = arrSemId[i];
                        drNew["SubjectType"] = arrSubjectType[j];
                        drNew["CalculationType"] = arrCalType[j];
                        // A count of zero or less, and percents that parse to zero or less, are
                        // left as DBNull. Non-numeric percent text throws a FormatException.
                        if (arrNoOfBestOfs[j] > 0)
                        {
                            drNew["NoOfBestOfs"] = arrNoOfBestOfs[j];
                        }
                        if (Convert.ToDouble(arrmaxpercent[j])>0)
                        {
                            drNew["maxpercent"] = arrmaxpercent[j];
                        }
                        if (Convert.ToDouble(arrminpercent[j]) > 0)
                        {
                            drNew["minpercent"] = arrminpercent[j];
                        }
                        dtSemesters.Rows.Add(drNew);
                    }
                }
                sbDelete.Append("-1)");
            }
            objAdmin = new CAPAdminDAL();
            // In mode "D" the table is empty, so only the delete runs.
            output = objAdmin.SaveBestOfInternals(sbDelete.ToString(), dtSemesters);
        }
        catch (Exception ex)
        {
            // Any failure, such as a bad array length or an unparsable percent, is returned as its
            // message text rather than thrown to the caller.
            output = ex.Message;
        }

        return output;
    }

    /// <summary>
    /// this function returns a data table of bestofs for a semester
    /// </summary>
    /// <param name="semesterId"></param>
    /// <returns></returns>
    [AjaxMethod]
    public DataTable ShowSemesterBestOfs(int semesterId)
    {
        // The DataTable itself is returned to the Ajax caller, not HTML.
        objAdmin = new CAPAdminDAL();
        return objAdmin.GetSemesterBestOfs(semesterId);
    }

}
