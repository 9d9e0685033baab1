using System.Data;
using System.Text;
using System.Web;
using NsCAPDAL;

public partial class General
{
    // A select of the semester's internal exams (id ddlExam) that runs `onChange`.
    public string ShowInternalExams(int courseId, int semesterId, string onChange)
    {
        return SelectList("ddlExam", onChange, true, new CAPAdminDAL().GetInternalExams(courseId, semesterId).Tables[0], "ExamId", "ExamName");
    }

    // A select of the subjects (id ddlSubject) that runs `onChange`: theory subjects only when asked, "-Select-" first when asked.
    public string ShowSubjects(int courseId, int branchId, int semesterId, bool theoryOnly, string onChange, bool withSelect)
    {
        DataTable subjects = new CAPAdminDAL().GetSubjects(courseId, branchId, semesterId);
        return SelectList("ddlSubject", onChange, withSelect, new DataView(subjects, theoryOnly ? "SubjectType='T'" : "", "", DataViewRowState.CurrentRows).ToTable(), "SubjectId", "SubjectName");
    }

    static string SelectList(string id, string onChange, bool withSelect, DataTable table, string valueColumn, string textColumn)
    {
        StringBuilder sb = new StringBuilder("<select id='" + id + "' onchange=\"" + HttpUtility.HtmlAttributeEncode(onChange) + "\">");
        if (withSelect)
            sb.Append("<option value='0'>-Select-</option>");
        foreach (DataRow dr in table.Rows)
            sb.Append("<option value='" + HttpUtility.HtmlAttributeEncode(dr[valueColumn].ToString()) + "'>" + HttpUtility.HtmlEncode(dr[textColumn].ToString()) + "</option>");
        return sb.Append("</select>").ToString();
    }

    // The ranks of the class in the internal exam by total marks (ties share a rank); a student who failed or was
    // absent in a subject has none.
    public DataTable ShowStudentsRank(int courseId, int branchId, int semesterId, int sectionId, int examId)
    {
        return DataAccess.GetTable("SELECT RollNo, RANK() OVER (ORDER BY Total DESC) AS Rank FROM (SELECT st.RollNo, SUM(m.Marks) AS Total,"
            + " bool_and(m.Marks >= si.PassMarks) AS Passed FROM tblStudents st JOIN tblInternalMarks m ON m.StudentId = st.StudentId AND m.ExamId = @p4"
            + " JOIN tblSubjects s ON s.SubjectId = m.SubjectId AND s.SemesterId = st.SemesterId"
            + " JOIN tblSemesterInternals si ON si.SemesterId = s.SemesterId AND si.ExamNameId = m.ExamId"
            + " WHERE st.CourseId = @p0 AND st.BranchId = @p1 AND st.SemesterId = @p2 AND (@p3 = 0 OR st.SectionId = @p3) GROUP BY st.RollNo) t"
            + " WHERE Passed ORDER BY Rank, RollNo", courseId, branchId, semesterId, sectionId, examId);
    }
}
