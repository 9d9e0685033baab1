using System.Data;

namespace NsCAPDAL
{
    // Progress letters to parents (extprogressreport): the students with their parents' address, the subjects of a
    // marks semester, and one student's results of an exam-year chart.
    public partial class CAPAdminDAL
    {
        const string ParentsAddressSql = "SELECT st.StudentId, st.RollNo, st.StudentName, st.Gender, se.SemesterName AS Semester,"
            + " st.CourseId AS cid, st.BranchId, st.BatchId AS AcadamicBatch, c.CourseName AS Course, b.BranchCode AS Branch,"
            + " 'Mr. ' || COALESCE(st.FatherName, '') || E'\\r\\n' || COALESCE(st.Address, '') AS ParentsAddress"
            + " FROM tblStudents st JOIN tblSemesters se ON se.SemesterId = st.SemesterId JOIN tblCourses c ON c.CourseId = st.CourseId"
            + " JOIN tblBranches b ON b.BranchId = st.BranchId";

        // sectionId 0 lists every section of the batch.
        public DataTable GetParentsAddress(int courseId, int branchId, int batch, int sectionId)
        {
            return DataAccess.GetTable(ParentsAddressSql + " WHERE st.CourseId = @p0 AND st.BranchId = @p1 AND st.BatchId = @p2"
                + " AND (@p3 = 0 OR st.SectionId = @p3) ORDER BY st.RollNo", courseId, branchId, batch, sectionId);
        }

        public DataTable GetParentsAddress(string rollNo)
        {
            return DataAccess.GetTable(ParentsAddressSql + " WHERE st.RollNo = @p0", rollNo.Trim());
        }

        public DataTable GetSubjectsForMarks(int courseId, int branchId, int marksSemester)
        {
            return DataAccess.GetTable("SELECT SubjectId, SubjectName, IntMaxMarks + ExtMaxMarks AS TotalMaxMarks FROM tblSubjects WHERE CourseId = @p0 AND BranchId = @p1"
                + " AND SemesterId = @p2 ORDER BY SubjectType DESC, SubjectCode", courseId, branchId, marksSemester);
        }

        // One row per subject of the semester that the student wrote in the chart's exams. Marks come as text:
        // '' none, 'AB' absent, '-' not applicable; Result 'A' for an absent subject; ExamMonth names the chart.
        public DataTable GetExternalProgressReport(long studentId, int examYearChartId, int semesterId)
        {
            return DataAccess.GetTable("SELECT st.RollNo, st.StudentName AS Name, c.CourseName AS Course, st.Regulation AS RegulationCode,"
                + " b.BranchName AS Branch, ch.Description AS ExamMonth, s.SubjectCode, s.SubjectName AS Description,"
                + " CASE WHEN m.IMarks IS NULL THEN '' WHEN m.IMarks = -1 THEN 'AB' WHEN m.IMarks < 0 THEN '-' ELSE m.IMarks::int::text END AS Internal,"
                + " CASE WHEN m.EMarks IS NULL THEN '-' WHEN m.EMarks = -1 THEN 'AB' WHEN m.EMarks < 0 THEN '-' ELSE m.EMarks::int::text END AS External,"
                + " GREATEST(COALESCE(m.IMarks, 0), 0) + GREATEST(COALESCE(m.EMarks, 0), 0) AS Total, COALESCE(m.Grade, '') AS Grade,"
                + " CASE WHEN m.EMarks = -1 OR m.Grade = 'AB' THEN 'A' ELSE m.Result END AS Result, s.Credits::int::text AS Credits"
                + " FROM tblExternalMarks m JOIN tblStudents st ON st.StudentId = m.StudentId JOIN tblSubjects s ON s.SubjectId = m.SubjectId"
                + " JOIN tblCourses c ON c.CourseId = st.CourseId JOIN tblBranches b ON b.BranchId = st.BranchId"
                + " JOIN tblExamYearCharts ch ON ch.HeldMonth = m.HeldMonth AND ch.HeldYear = m.HeldYear"
                + " WHERE m.StudentId = @p0 AND ch.ExamYearChartId = @p1 AND s.SemesterId = @p2 ORDER BY s.SubjectType DESC, s.SubjectCode",
                (int)studentId, examYearChartId, semesterId);
        }
    }
}
