using System.Data;

namespace NsCAPDAL
{
    // Internal exams per semester belong to the exam setup area; this is the one member the timetable import calls.
    public partial class CAPAdminDAL
    {
        // Table 0: the exams mapped to the semester (ExamId is the exam name's SerialNo).
        public DataSet GetInternalExams(int courseId, int semesterId)
        {
            return DataAccess.GetDataSet("SELECT n.SerialNo AS ExamId, n.ExamName FROM tblSemesterInternals si JOIN tblExamNames n ON n.SerialNo = si.ExamNameId"
                + " JOIN tblSemesters s ON s.SemesterId = si.SemesterId WHERE s.CourseId = @p0 AND si.SemesterId = @p1 ORDER BY si.SequenceOrder", courseId, semesterId);
        }
    }
}
