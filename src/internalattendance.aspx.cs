/*
 * Records absentees for an internal exam through Ajax calls from the page script. Page_Load
 * registers the page for Ajax and hands script calls to the course, branch and semester selector.
 * FillExamTypes and FillSubjects return HTML built by General. ShowStudentsList returns a checkbox
 * table of all students, with already saved entries ticked. SaveInternalAttendance sends ticked
 * student ids to the admin data layer. The exam's serial number and date are written into the
 * table's title attribute, and the save call takes a serial number and exam date as arguments.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using NsCAPDAL;
using Ajax;


public class Examinations_internalattendance : System.Web.UI.Page
{
    protected global::CourseBranchSemester CourseBranchSemester1;
    General objGen;
    CAPAdminDAL objAdmin;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Examinations_internalattendance));

        if (!IsPostBack)
        {
            HtmlGenericControl bodytag = (HtmlGenericControl)Master.FindControl("MasterBody");
            // The onload hook is added only when the master page exposes a MasterBody control.
            if (bodytag != null)
            {
                bodytag.Attributes.Add("onload", "_onBodyLoad()");
            }
            CourseBranchSemester1.BranchMethods = "_fillSubjects()";
            // Set on first display only. The semester hook refills both subjects and exam types,
            // while the branch hook refills only subjects.
            CourseBranchSemester1.SemesterMethods = "_fillSubjects();_fillExams()";
        }

       
    }

    [AjaxMethod]
    public string FillExamTypes(int courseId, int semesterId)
    {
        objGen = new General();
        return objGen.ShowInternalExams(courseId, semesterId, "_onReset()");
    }

    [AjaxMethod]
    public string FillSubjects(int courseId, int branchId, int semesterId)
    {
        objGen = new General();
        return objGen.ShowSubjects(courseId, branchId, semesterId, false, "_onReset()",true);
    }

    [AjaxMethod]
    public string ShowStudentsList(int branchId, int semesterId, int examId, int subjectId, int sectionId)
    {
        StringBuilder sbf = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // The result holds three tables in a fixed order: exam info with SerialNo and DateOfExam,
        // the students already saved, and the full student list. Here sectionId is passed before
        // subjectId.
        DataSet ds = objAdmin.GetInternalAttendance(branchId, semesterId, sectionId, subjectId, examId);
        if (ds != null)
        {
            DataTable dtInfo = ds.Tables[0];
            DataTable dtStudents = ds.Tables[1];
            DataTable dtAllStudents = ds.Tables[2];
            int iSerialNo = 0;
            string strDate = "-";
            // Without an info row, the serial stays 0 and the date stays "-". The title then reads
            // 0|- and no box is pre-ticked.
            if (dtInfo.Rows.Count > 0)
            {
                iSerialNo = Convert.ToInt16(dtInfo.Rows[0]["SerialNo"]);
                strDate = dtInfo.Rows[0]["DateOfExam"].ToString();
            }
            sbf.Append("<table width='85%' id='tblList' class='popupTable' cellspacing='0' title='" + iSerialNo + "|" + strDate + "'>");
            sbf.Append("<tr class='gvHeaderStyle'><td>Sl.No</td><td align='left'>Roll.No</td><td align='left'>Student Name</td><td>Select</td></tr>");
            sbf.Append("<tr><td colspan='4' class='profileSubHead'>Check absentees</td></tr>");

            int sno = 1;
            foreach (DataRow dr in dtAllStudents.Rows)
            {
                sbf.Append("<tr><td>" + sno + "</td>");
                sbf.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td><td align='left'>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                bool bChecked = false;
                // Saved students are looked up only when the exam already has a serial number.
                if (iSerialNo > 0)
                {
                    DataRow[] oRow = dtStudents.Select("StudentId=" + dr["StudentId"].ToString());
                    if (oRow.Length > 0)
                    {
                        bChecked = true;
                    }
                }
                // sno is incremented before the checkbox is written. The first student therefore
                // passes 2, which is that row's index in tblList after the header and sub-heading
                // rows.
                sno++;
                // Each checkbox's title carries the StudentId, so script can read the id from the
                // ticked box.
                sbf.Append("<td><input type='checkbox' " + (bChecked ? "checked='checked'" : "") + " title='" + dr["StudentId"].ToString() + "' onclick=\"_changeRowColor('tblList'," + sno + ",this)\"/></td>");
                sbf.Append("</tr>");
            }
            sbf.Append("<tr><td colspan='4' style='white-space:nowrap'><input type='button' value='Save' class='buttonStyle' onclick='_onSaveClick()'>&nbsp;");
            sbf.Append("<input type='button' value='Cancel' onclick='_onReset()' class='buttonStyle'/></td></tr>");
            sbf.Append("</table>");
        }
        else 
        {
            // A null DataSet returns only this message, with no table.
            sbf.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return sbf.ToString();
    }

    [AjaxMethod]
    public string SaveInternalAttendance(int serialNo, string examDate, int examId, int subjectId, int sectionId, int[] arrStudent)
    {
        // The exam date text is converted before it reaches the data layer.
        examDate = General.DateConversion(examDate);
        DataTable dtStudents = new DataTable();
        dtStudents.Columns.Add("SerialNo", System.Type.GetType("System.Int16"));
        dtStudents.Columns.Add("StudentId", System.Type.GetType("System.Int32"));
        for (int i = 0; i < arrStudent.Length; i++)
        {
            // Only positive ids become rows, each stamped with the same serialNo. For example, ids
            // [12, 0, 7] give two rows.
            if (arrStudent[i] > 0)
            {
                DataRow dr = dtStudents.NewRow();
                dr["SerialNo"] = serialNo;
                dr["StudentId"] = arrStudent[i];
                dtStudents.Rows.Add(dr);
            }
        }
        objAdmin = new CAPAdminDAL();
        return objAdmin.SaveInternalAttendance(serialNo, examDate, examId, subjectId, sectionId, dtStudents);
    }
}
