/*
 * Drives an exam-schedule editor whose client script calls these Ajax methods step by step.
 * Choosing a course loads branch and semester lists, then subjects (filtered by regulation when
 * one is given) and exam names. ShowExamSchedule renders the subjects already scheduled for an
 * exam slot, and SaveExamSchedule or DeleteExamSchedule writes the changes back. Each method
 * returns an HTML fragment or a DAL message and creates its own CAPAdminDAL rather than reusing
 * the one from Page_Load.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using Ajax;

public partial class Examinations_examschedule : System.Web.UI.Page
{
    /// <summary>
    /// Reassigned by every method before use, so no data is carried from one call to the next.
    /// </summary>
    CAPAdminDAL objAdmin;
    protected System.Web.UI.WebControls.DropDownList ddlCourse;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Examinations_examschedule));
        if (!IsPostBack)
        {
            // The onload hook is added only when the master page has a MasterBody control;
            // otherwise it is skipped quietly.
            HtmlGenericControl div = ((HtmlGenericControl)Master.FindControl("MasterBody"));
            if (div != null)
            {
                div.Attributes.Add("onload", "_onBodyLoad()");
            }

            objAdmin = new CAPAdminDAL();

            // Only the first table of the set from GetCourses is bound. A placeholder row with
            // CourseId 0 is inserted at index 0, so "-Select-" comes first and is selected.
            DataTable dt = objAdmin.GetCourses(false)[0];
            DataRow dr = dt.NewRow();
            dr["CourseId"] = 0;
            dr["CourseName"] = "-Select-";
            dt.Rows.InsertAt(dr, 0);

            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataSource = dt;
            ddlCourse.DataBind();
            // Changing the course runs both client functions, so the semester lists and the exam
            // list reload together.
            ddlCourse.Attributes.Add("onchange", "_loadSemesters();_fillExams();");
        }
    }

    /// <summary>
    /// LOADS SEMESTERS AND BRANCH
    /// </summary>
    /// <param name="CourseId"></param>
    /// <returns></returns>
    [AjaxMethod]
    public string LoadSemesterAndBranch(int CourseId)
    {
        StringBuilder sb = new StringBuilder();

        objAdmin = new CAPAdminDAL();
        DataSet dsSemAndBranch = objAdmin.GetBranchesAndSemestersByCourseId(CourseId);
        // A null DataSet returns an empty string. The method expects branches in Tables[0] and
        // semesters in Tables[1].
        if (dsSemAndBranch != null)
        {
            sb.Append("<select id='ddlBranch' onchange='_fillSections(this)'><option value='0'>-Select Branch-</option>");
            foreach (DataRow dr in dsSemAndBranch.Tables[0].Rows)
            {
                // Each branch option carries its Sections column, HTML-encoded, in the title
                // attribute.
                sb.Append("<option value='" + dr["BranchId"].ToString() + "' title='"+HttpUtility.HtmlEncode(dr["Sections"].ToString())+"'>" + HttpUtility.HtmlEncode(dr["Branch"].ToString()) + "</option>");
            }
            sb.Append("</select>");

            // The "~" separates the two selects, giving "<select id='ddlBranch'>…</select>~<select
            // id='ddlSemester'>…</select>", so the client must split on it.
            sb.Append("~<select id='ddlSemester' onchange='_loadSubjects();'><option value='0'>-Select Semester-</option>");
            foreach (DataRow dr in dsSemAndBranch.Tables[1].Rows)
            {
                sb.Append("<option value='" + dr["SemesterId"].ToString() + "'>" + HttpUtility.HtmlEncode(dr["SemesterName"].ToString()) + "</option>");
            }
            sb.Append("</select>");
        }

        return sb.ToString();
    }

    /// <summary>
    /// LOADS SUBJECTS
    /// </summary>
    /// <param name="CourseId"></param>
    /// <param name="BranchId"></param>
    /// <param name="SemesterId"></param>
    /// <returns></returns>
    [AjaxMethod]
    public string LoadSubjects(int CourseId, int BranchId, int SemesterId,string regulation)
    {
        StringBuilder sb = new StringBuilder();

        objAdmin = new CAPAdminDAL();
        DataTable dtSubjects;
        // An empty regulation uses the three-argument overload; any other value is passed on as an
        // extra filter.
        if (regulation == "")
        {
            dtSubjects = objAdmin.GetSubjects(CourseId, BranchId, SemesterId);
        }
        else
        {
            dtSubjects = objAdmin.GetSubjects(CourseId, BranchId, SemesterId,regulation);
        }

        if (dtSubjects != null)
        {
            sb.Append("<div style='float:left'><select id='ddlSubject'><option value='0'>-Select Subject-</option>");
            foreach (DataRow dr in dtSubjects.Rows)
            {
                sb.Append("<option value='" + dr["SubjectId"].ToString() + "'>" + HttpUtility.HtmlEncode(dr["SubjectName"].ToString()) + "</option>");
            }
            // The Add button is emitted only together with the subject list; a null table returns
            // an empty string.
            sb.Append("</select></div><div style='float:left'><input type='button' value='Add' class='buttonStyle' onclick='_onAddClick()'/></div>");
        }
        return sb.ToString();
    }

    /// <summary>
    /// LOADS EXAMS
    /// </summary>
    /// <param name="CourseId"></param>
    /// <param name="SemesterId"></param>
    /// <returns></returns>
    [AjaxMethod]
    public string LoadExams(int CourseId,int SemesterId)
    {
        StringBuilder sb = new StringBuilder();

        objAdmin = new CAPAdminDAL();
        DataTable dtExams = objAdmin.GetExamNames();
        if (dtExams != null)
        {
            // There is no placeholder option, so the first exam returned is selected by default.
            // Option values are SerialNo.
            sb.Append("<select id='ddlExam'>");
            foreach (DataRow dr in dtExams.Rows)
            {
                sb.Append("<option value='" + dr["SerialNo"].ToString() + "'>" + HttpUtility.HtmlEncode(dr["ExamName"].ToString()) + "</option>");
            }
            sb.Append("</select>");
        }

        return sb.ToString();
    }

    /// <summary>
    /// SAVE EXAM SCHEDULE
    /// </summary>
    /// <param name="ExamId"></param>
    /// <param name="ExamDate"></param>
    /// <param name="FTime"></param>
    /// <param name="TTime"></param>
    /// <param name="Scheme"></param>
    /// <param name="StrSubjectIds"></param>
    /// <param name="StrSections"></param>
    /// <returns></returns>
    [AjaxMethod]
    public string SaveExamSchedule(int SlNo, int ExamId, string ExamDate, string FTime, string TTime, string Scheme, string StrSubjectIds,string StrSections)
    {
        ExamDate = General.DateConversion(ExamDate);

        // The DataRow converts the string ids assigned below to these column types. A non-numeric
        // id, a section above 255 or a subject above 32767 fails when it is assigned.
        DataTable dtExamScheduleNew = new DataTable();
        dtExamScheduleNew.Columns.Add("SerialNo", System.Type.GetType("System.Int32"));
        dtExamScheduleNew.Columns.Add("SectionId", System.Type.GetType("System.Byte"));
        dtExamScheduleNew.Columns.Add("SubjectId", System.Type.GetType("System.Int16"));
        
        string[] subjectIds = StrSubjectIds.Split(',');
        string[] sectionIds = StrSections.Split(',');
        
        // StrSubjectIds is expected to end with a comma, so the empty final element is skipped.
        // For example, "12,15," splits into three parts and adds two rows. StrSections must have
        // at least as many entries as there are subjects.
        for (int i = 0; i < subjectIds.Length - 1; i++)
        {
            DataRow dr = dtExamScheduleNew.NewRow();
            dr["SerialNo"] = SlNo;
            // A blank section or "0" leaves SectionId as DBNull.
            if (sectionIds[i].Trim() != "" && sectionIds[i] != "0")
            {
                dr["SectionId"] = sectionIds[i];
            }
            dr["SubjectId"] = subjectIds[i];
            dtExamScheduleNew.Rows.Add(dr);
        }

        objAdmin = new CAPAdminDAL();
        // SlNo goes both into every row and into the call itself. The DAL's result string is
        // returned to the client unchanged.
        return objAdmin.InsertUpdateExamsSchedule(SlNo, ExamId, ExamDate, FTime, TTime, Scheme, dtExamScheduleNew);
    }

    /// <summary>
    /// SHOW EXAM SCHEDULE
    /// </summary>
    /// <param name="ExamId"></param>
    /// <param name="ExamDate"></param>
    /// <param name="FTime"></param>
    /// <param name="TTime"></param>
    /// <param name="Scheme"></param>
    /// <returns></returns>
    [AjaxMethod]
    public string ShowExamSchedule(int ExamId, string ExamDate, string FTime, string TTime, string Scheme)
    {
        StringBuilder sb = new StringBuilder();

        ExamDate = General.DateConversion(ExamDate);
        objAdmin = new CAPAdminDAL();
        DataTable dtExam = objAdmin.GetExamSchedule(ExamId, ExamDate, FTime, TTime, Scheme);
        sb.Append("<table id='tblSubjects' width='90%' class='popupTable' cellspacing='0' cellpadding='2'>");
        sb.Append("<tr class='gvHeaderStyle'><td style='width: 10%' align='left'>Course</td>");
        sb.Append("<td style='width: 25%' align='left'>Semester</td><td style='width: 10%' align='left'>Branch</td>");
        sb.Append("<td style='width: 10%'>Section</td><td align='left'>Subject</td><td style='display: none'>subjectid</td><td></td></tr>");

        // cnt numbers the rows for _rowRemove. After three rows it ends at 4, and any value above
        // 1 means a schedule already exists.
        int cnt = 1;
        if (dtExam != null)
        {
            foreach (DataRow dr in dtExam.Rows)
            {
                sb.Append("<tr>");
                sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["CourseName"].ToString()) + "</td>");
                sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["SemesterName"].ToString()) + "</td>");
                sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["Branch"].ToString()) + "</td>");
                // A SectionId of "0" is shown as a blank cell.
                if (dr["SectionId"].ToString() != "0")
                { sb.Append("<td align='left'>" + dr["SectionId"].ToString() + "</td>"); }
                else
                { sb.Append("<td align='left'>&nbsp;</td>"); }
                sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["SubjectName"].ToString()) + "</td>");
                sb.Append("<td align='left' style='display:none'>" + dr["SubjectId"].ToString() + "</td>");
                sb.Append("<td><span class='spanLink' onclick='_rowRemove(" + cnt + ")'>Remove</span></td>");
                sb.Append("</tr>");
                cnt++;
            }
        }
        // The save button starts disabled. It reads "Update" when rows were found and "Save" when
        // none were.
        sb.Append("</table><br/><input type='button' id='btnSave' disabled='disabled' class='buttonStyle' value='" + ((cnt > 1) ? "Update" : "Save") + "' onclick='_saveSchedule()'/>");

        if (cnt > 1)
        {
            sb.Append("<input type='button' value='Delete' class='buttonStyle' onclick='_deleteSchedule()'>");
            // The hidden span carries the first row's SerialNo, which the client needs for delete
            // and update.
            sb.Append("<span id='spnSlno' style='display:none'>" + dtExam.Rows[0]["SerialNo"].ToString() + "</span>");
        }
        sb.Append("<input type='button' value='Cancel' class='buttonStyle' onclick='_refreshSchedule()'>");

        return sb.ToString();
    }

    /// <summary>
    /// DELETE EXAM SCHEDULE
    /// </summary>
    /// <param name="SerialNo"></param>
    /// <returns></returns>
    [AjaxMethod]
    public string DeleteExamSchedule(int SerialNo)
    {
        objAdmin = new CAPAdminDAL();
        return objAdmin.DeleteExamSchedule(SerialNo);
    }

    [AjaxMethod]
    public string  ShowRegulations(int courseId)
    {
        General Generalobj = new General();
        // Returns the regulation list for the course, with a "-Select-" placeholder whose value is
        // "0".
        return Generalobj.FillRegulations(courseId, "0", "-Select-");
    }
}
