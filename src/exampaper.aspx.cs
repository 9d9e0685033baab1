/*
 * Backs an exam-paper page where script picks a course, branch and semester, then lists exams and
 * subjects and offers download or delete for an uploaded Word file. Page_Load wires the selector's
 * change hooks to the client functions that call FillExams and FillSubjects. Both generated lists
 * call _showFile on change. GetPaper and DeleteFile find the paper through the naming scheme
 * P_subjectId_examId in the EP folder, and both check .doc before .docx.
 */
using System;
using System.Web.UI.HtmlControls;
using Ajax;
using NsCAPDAL;
using System.Data;
using System.Text;

public partial class Examinations_exampaper : System.Web.UI.Page
{
    CAPAdminDAL objAdmin;

    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_exampaper));
        // The body onload and the selector hooks are set only on the first request.
        if (!IsPostBack)
        {
            HtmlGenericControl bodyTag = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (bodyTag != null)
            {
                bodyTag.Attributes.Add("onload", "_onBodyLoad()");
            }

            // Any change of course, semester or branch refreshes both lists, so an exam or subject
            // chosen earlier is replaced.
            CourseBranchSemester1.CourseMethods = "_fillExams();_fillSubjects()";
            CourseBranchSemester1.SemesterMethods = "_fillExams();_fillSubjects()";
            CourseBranchSemester1.BranchMethods = "_fillExams();_fillSubjects()";
        }
    }

    #endregion

    #region Ajax Functions

    [AjaxMethod]
    public string FillExams(int courseId, int semesterId)
    {
        StringBuilder sb = new StringBuilder();
        // The placeholder with value 0 is always present, so a courseId of 0 or less yields a list
        // holding only that option.
        sb.Append("<select id='ddlExam' onchange='_showFile()'><option value='0'>-Select</option>");
        if (courseId > 0)
        {
            objAdmin = new CAPAdminDAL();
            // Only the first table of the returned DataSet is read.
            DataTable dt = objAdmin.GetInternalExams(courseId,semesterId).Tables[0];
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    sb.Append("<option value='" + row["ExamId"].ToString() + "'>" + System.Web.HttpUtility.HtmlEncode(row["ExamName"].ToString()) + "</option>");
                }
            }
        }
        sb.Append("</select>");
        return sb.ToString();
    }

    [AjaxMethod]
    public string FillSubjects(int courseId, int branchId,int semesterId)
    {
        General objGen = new General();
        // The _showFile() argument matches the exam list's onchange handler.
        return objGen.ShowSubjects(courseId, branchId, semesterId, true, "_showFile()", true);          
    }

    [AjaxMethod]
    public string GetPaper(int subjectId, int examId)
    {
        string paperHtml;

        // For example, subjectId 12 and examId 3 give a server path ending in P_12_3 and a link
        // ../EP/P_12_3, and the extension found below is appended to the link.
        string docPath = System.Web.HttpContext.Current.Server.MapPath("..//EP") + @"\P_" + subjectId + "_" + examId;

        string downloadFileName = "../EP/P_" + subjectId + "_" + examId;

        bool fileExists = true;

        // .doc is checked first, so if both extensions exist the .docx file is never offered.
        if (System.IO.File.Exists(docPath + ".doc") == true)
        {
            downloadFileName = downloadFileName + ".doc";
        }
        else if (System.IO.File.Exists(docPath + ".docx") == true)
        {
            downloadFileName = downloadFileName + ".docx";
        }
        else
        {
            fileExists = false;
        }

        if (fileExists == true)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<table width='100%' cellspacing='0'>");
            sb.Append("<tr><td style='width:30px'><a href='" + downloadFileName + "'  target='_blank'><img border='0' src='../Images/download.jpg' title='download'/></a></td><td align='left'>Download</td></tr>");
            // The ids are written as bare numbers into the onclick call.
            sb.Append("<tr><td><a href='#'  onclick='_onDeleteClick(" + subjectId.ToString() + "," + examId.ToString() + ")'><img border='0' src='../Images/_close.jpg' title='delete' width='20px' height='20px'/></a></td><td align='left'>Delete</td></tr>");
            sb.Append("</table>");
            paperHtml = sb.ToString();
        }
        else
        {
            paperHtml = "<span class='style24'>File has not uploaded...</span>";
        }
        return paperHtml;
    }

    [AjaxMethod]
    public string DeleteFile(int subjectId,int examId)
    {
        // An empty result means the file was deleted; otherwise the text is an exception message
        // or the not-found notice.
        string errorString = string.Empty;
        bool isDeleted = false;

        try
        {
            string docPath = System.Web.HttpContext.Current.Server.MapPath("..//EP") + @"\P_" + subjectId + "_" + examId;

            // Only one file is removed per call, and .doc takes precedence as in GetPaper.
            if (System.IO.File.Exists(docPath + ".doc") == true)
            {
                System.IO.File.Delete(docPath + ".doc");
                isDeleted = true;
            }
            else if (System.IO.File.Exists(docPath + ".docx") == true)
            {
                System.IO.File.Delete(docPath + ".docx");
                isDeleted = true;
            }
        }
        catch (Exception ex)
        {
            errorString = ex.Message;
        }

        // This test passes only when no file matched and nothing threw, so the not-found text
        // never replaces an exception message.
        if (isDeleted == false && errorString == string.Empty)
        {
            errorString = "File doesn't exist";
        }

        return errorString;
    }

    #endregion
}
