/*
 * Imports an offline exam schedule from an uploaded Excel sheet. The first load binds the course
 * list, and the branch, semester and exam pickers are filled by LoadSemesterAndBranch and
 * LoadExams as the user chooses. A postback carrying a file saves it under TempPhotos as ES_ plus
 * the session ID and the file's extension. ImportExamSchedule rebuilds that path from the session
 * ID and the extension the client sends, so the upload must come first and in the same session.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using System.Data.OleDb;
using System.Text;
using NsCAPDAL;
using Ajax;

/// <summary>
/// Created On  :   09-11-2009
/// Description :   Exam schedule (offline)
/// </summary>
public class Examinations_examscheduleoffline : System.Web.UI.Page
{
    protected DropDownList ddlCourse;
    CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_examscheduleoffline));
        // Course binding and the client hooks are set only on the first request; later postbacks
        // only store an uploaded file, if one is present.
        if (!IsPostBack)
        {
            objAdmin = new CAPAdminDAL();
            DataTable dtCourse = objAdmin.GetCourses(false)[0];
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataSource = dtCourse;
            ddlCourse.DataBind();
            ddlCourse.Attributes.Add("onchange", "_fillInternalExams()");
            HtmlGenericControl divBody = (HtmlGenericControl)this.Master.FindControl("MasterBody");
            if (divBody != null)
                divBody.Attributes.Add("onload", "_onBodyLoad()");
            ddlCourse.Attributes.Add("onchange", "_fillSemesters()");
        }
        else if (Request.Files.Count > 0)
            Request.Files[0].SaveAs(Server.MapPath("~/TempPhotos") + "\\ES_" + Session.SessionID + System.IO.Path.GetExtension(Request.Files[0].FileName));
    }

    [AjaxMethod()]
    public string[] LoadSemesterAndBranch(int courseId)
    {
        // Element 0 receives the branch picker and element 1 the semester picker; both stay null
        // when the data layer returns no DataSet.
        string[] ArrHtml = new string[2];
        StringBuilder strBHtml = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataSet dsSemAndBranch = objAdmin.GetBranchesAndSemestersByCourseId(courseId);
        if (dsSemAndBranch != null)
        {
            strBHtml.Append("<select id='ddlBranch'><option value='0'>-Select Branch-</option>");
            foreach (DataRow dr in dsSemAndBranch.Tables[0].Rows)
                strBHtml.Append("<option value='" + dr["BranchId"].ToString() + "'>" + dr["Branch"].ToString() + "</option>");
            strBHtml.Append("</select>");
            ArrHtml[0] = strBHtml.ToString();

            strBHtml = new StringBuilder();
            // The semester picker uses -1 as its placeholder value, unlike 0 in the branch and
            // exam pickers, and changing it reloads the exam list.
            strBHtml.Append("<select id='ddlSemester' onchange=\"_fillInternalExams()\"><option value='-1'>-Select Semester-</option>");
            foreach (DataRow dr in dsSemAndBranch.Tables[1].Rows)
                strBHtml.Append("<option value='" + dr["SemesterId"].ToString() + "'>" + dr["SemesterName"].ToString() + "</option>");
            strBHtml.Append("</select>");
            ArrHtml[1] = strBHtml.ToString();
        }
        return ArrHtml;
    }

    [AjaxMethod()]
    public string LoadExams(int courseId,int semesterId)
    {
        StringBuilder strBHtml = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataSet dsExams = objAdmin.GetInternalExams(courseId,semesterId);
        DataTable dtInternalExams = null;
        // The table count is checked so an empty DataSet yields an empty string instead of an
        // index error.
        if (dsExams != null && dsExams.Tables.Count > 0)
        {
            dtInternalExams = dsExams.Tables[0];
        }
        if (dtInternalExams != null)
        {
            strBHtml.Append("<select id='ddlExam'><option value='0'>-Select Exam-</option>");
            foreach (DataRow dr in dtInternalExams.Rows)
                strBHtml.Append("<option value='" + dr["ExamId"].ToString() + "'>" + HttpUtility.HtmlEncode(dr["ExamName"].ToString()) + "</option>");
            strBHtml.Append("</select>");
        }
        return strBHtml.ToString();
    }

    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string ImportExamSchedule(int courseId, int branchId, int semesterId, int examId, string regulation, string fromTime, string toTime, string sheetName, string fileExtension)
    {
        string strError = "";
        // Only the Excel extensions of the uploaded sheet are taken, so the client's text stays out of the path and the connection string.
        if (!string.Equals(fileExtension, ".xls", StringComparison.OrdinalIgnoreCase) && !string.Equals(fileExtension, ".xlsx", StringComparison.OrdinalIgnoreCase))
            return "Please choose an .xls or .xlsx file";
        // Built from the session ID and the checked extension, this matches the name Page_Load
        // gave the upload, e.g. ES_ followed by the session ID and .xls.
        string filePath = HttpContext.Current.Server.MapPath("..\\TempPhotos") + "\\ES_" + Session.SessionID + fileExtension;
        // HDR=YES makes the sheet's first row the column names, and IMEX=1 with
        // ImportMixedTypes=Text reads mixed columns as text, so dates and codes arrive as strings.
        string excelConnString = "Provider=Microsoft.Jet.OlEDB.4.0;data source=" + filePath + ";Extended Properties='Excel 8.0;HDR=YES;ImportMixedTypes=Text;imex=1'";
        DataTable dtImportResults = new DataTable();
        using (OleDbConnection excelConn = new OleDbConnection(excelConnString))
        {
            excelConn.Open();
            // Stripping ] keeps the name inside the bracketed table name; a sheet called Sheet1 is
            // read as [Sheet1$], and a null name gives [$].
            string strSQl = "Select * From [" + (sheetName ?? "").Replace("]", "") + "$]";
            OleDbDataAdapter excelAdp = new OleDbDataAdapter(strSQl, excelConn);
            excelAdp.Fill(dtImportResults);
        }
        if (dtImportResults.Rows.Count > 0)
        {
            objAdmin = new CAPAdminDAL();
            DataTable dtSubjects;
            // A non-empty regulation narrows the subject lookup; an empty one uses the overload
            // without it.
            if (regulation != "")
                dtSubjects = objAdmin.GetSubjects(courseId, branchId, semesterId, regulation);
            else
                dtSubjects = objAdmin.GetSubjects(courseId, branchId, semesterId);
            if (dtSubjects.Rows.Count > 0)
            {
                DataTable dtList = new DataTable();
                dtList.Columns.Add("EDate", typeof(string));
                dtList.Columns.Add("SubjectId", typeof(short));
                DataRow[] drSub;
                string edate;
                DataRow drNew;
                foreach (DataRow dr in dtImportResults.Rows)
                {
                    // Column 0 is the date and column 1 the subject code; single quotes are
                    // doubled so a code like O'1 stays a valid filter literal.
                    drSub = dtSubjects.Select("SubjectCode='" + dr[1].ToString().Trim().Replace("'", "''") + "'");
                    // The first code with no matching subject ends the whole import with that code
                    // in the message, before anything is saved.
                    if (drSub.Length > 0)
                    {
                        //For Date Conversion
                        edate = dr[0].ToString();
                        edate = General.DateConversion(edate);
                        drNew = dtList.NewRow();
                        drNew["EDate"] = edate;
                        drNew["SubjectId"] = drSub[0]["SubjectId"];
                        dtList.Rows.Add(drNew);
                    }
                    else
                        return "No subject in database to code : " + dr[1].ToString();
                }
                // An empty string from the data layer counts as success; any other text is
                // returned to the client as the error.
                strError = objAdmin.ImportExamSchedule(examId, fromTime, toTime, regulation, dtList);
            }
            else
                strError = "No subjects";
        }
        else
            strError = "No data in excel file";
        // The uploaded file is removed only after a successful import; every error path, including
        // the early return for an unknown code, leaves it in place.
        if (strError == "" && System.IO.File.Exists(filePath))
            System.IO.File.Delete(filePath);
        return strError;
    }

    [AjaxMethod()]
    public string ShowRegulations(int courseId)
    {
        General objGen = new General();
        return objGen.FillRegulations(courseId, "-1", "-Select-");
    }
}
