using System;
using System.Data;

namespace NsCAPDAL
{
    // Exam timetable: slots (exam, date, time, scheme) and their subjects; a student's own timetable.
    public partial class CAPAdminDAL
    {
        // Table 0: the course's branches with the sections of their students ("SectionId:Name,..."); table 1: its semesters.
        public DataSet GetBranchesAndSemestersByCourseId(int courseId)
        {
            return DataAccess.GetDataSet("SELECT b.BranchId, b.BranchName AS Branch, COALESCE((SELECT string_agg(DISTINCT s.SectionId || ':' || s.SectionName, ',')"
                + " FROM tblStudents st JOIN tblSections s ON s.SectionId = st.SectionId WHERE st.BranchId = b.BranchId), '') AS Sections"
                + " FROM tblBranches b WHERE b.CourseId = @p0 ORDER BY b.BranchId;"
                + " SELECT SemesterId, SemesterName FROM tblSemesters WHERE CourseId = @p0 ORDER BY SemesterNo", courseId);
        }

        // slNo 0 adds a slot, any other value edits that slot and replaces its subjects.
        public string InsertUpdateExamsSchedule(int slNo, int examId, string examDate, string fromTime, string toTime, string scheme, DataTable subjects)
        {
            using (DataAccess db = new DataAccess(true))
            {
                if (slNo == 0)
                    slNo = Convert.ToInt32(db.Scalar("INSERT INTO tblExamSchedule (ExamId, EDate, FromTime, ToTime, Scheme) VALUES (@p0, @p1::date, @p2::time, @p3::time, @p4) RETURNING SerialNo",
                        examId, examDate, fromTime, toTime, scheme));
                else
                {
                    db.Execute("UPDATE tblExamSchedule SET ExamId = @p0, EDate = @p1::date, FromTime = @p2::time, ToTime = @p3::time, Scheme = @p4 WHERE SerialNo = @p5",
                        examId, examDate, fromTime, toTime, scheme, slNo);
                    db.Execute("DELETE FROM tblExamScheduleSubjects WHERE SerialNo = @p0", slNo);
                }
                foreach (DataRow dr in subjects.Rows)
                    db.Execute("INSERT INTO tblExamScheduleSubjects (SerialNo, SubjectId, SectionId) VALUES (@p0, @p1, @p2)",
                        slNo, Convert.ToInt32(dr["SubjectId"]), dr["SectionId"] == DBNull.Value ? null : (object)Convert.ToInt32(dr["SectionId"]));
                db.Commit();
            }
            return "Exam schedule saved successfully";
        }

        // The subjects of the slot of that exam, date, time and scheme; SectionId 0 when the subject is for every section.
        public DataTable GetExamSchedule(int examId, string examDate, string fromTime, string toTime, string scheme)
        {
            return DataAccess.GetTable("SELECT c.CourseName, se.SemesterName, b.BranchName AS Branch, COALESCE(ss.SectionId, 0) AS SectionId, s.SubjectName, s.SubjectId, es.SerialNo"
                + " FROM tblExamSchedule es JOIN tblExamScheduleSubjects ss ON ss.SerialNo = es.SerialNo JOIN tblSubjects s ON s.SubjectId = ss.SubjectId"
                + " JOIN tblCourses c ON c.CourseId = s.CourseId JOIN tblBranches b ON b.BranchId = s.BranchId JOIN tblSemesters se ON se.SemesterId = s.SemesterId"
                + " WHERE es.ExamId = @p0 AND es.EDate = @p1::date AND es.FromTime = @p2::time AND es.ToTime = @p3::time AND es.Scheme = @p4 ORDER BY es.SerialNo, s.SubjectId, ss.SectionId",
                examId, examDate, fromTime, toTime, scheme);
        }

        public string DeleteExamSchedule(int serialNo)
        {
            DataAccess.Run("DELETE FROM tblExamSchedule WHERE SerialNo = @p0", serialNo);
            return "Exam schedule deleted successfully";
        }

        // Each row (EDate yyyy-MM-dd, SubjectId) goes into the exam's slot of that date and time, made when missing;
        // a subject already in its slot is kept once. "" when saved.
        public string ImportExamSchedule(int examId, string fromTime, string toTime, string regulation, DataTable subjects)
        {
            using (DataAccess db = new DataAccess(true))
            {
                foreach (DataRow dr in subjects.Rows)
                {
                    object slNo = db.Scalar("SELECT SerialNo FROM tblExamSchedule WHERE ExamId = @p0 AND EDate = @p1::date AND FromTime = @p2::time AND ToTime = @p3::time AND Scheme = @p4",
                        examId, dr["EDate"], fromTime, toTime, regulation)
                        ?? db.Scalar("INSERT INTO tblExamSchedule (ExamId, EDate, FromTime, ToTime, Scheme) VALUES (@p0, @p1::date, @p2::time, @p3::time, @p4) RETURNING SerialNo",
                        examId, dr["EDate"], fromTime, toTime, regulation);
                    db.Execute("INSERT INTO tblExamScheduleSubjects (SerialNo, SubjectId) SELECT @p0, @p1 WHERE NOT EXISTS"
                        + " (SELECT 1 FROM tblExamScheduleSubjects WHERE SerialNo = @p0 AND SubjectId = @p1)", slNo, Convert.ToInt32(dr["SubjectId"]));
                }
                db.Commit();
            }
            return "";
        }

        // A student's subjects in the timetable: those of his course, branch, semester and regulation (R) and those he
        // registered for as supplementary (S), each in a slot for all sections or for his.
        const string StudentSlots = "SELECT es.SerialNo, es.ExamId, es.EDate, es.FromTime, es.ToTime, s.SubjectName, t.examtype FROM ("
            + "SELECT s.SubjectId, st.SectionId, 'R' AS examtype FROM tblStudents st JOIN tblSubjects s ON s.CourseId = st.CourseId AND s.BranchId = st.BranchId"
            + " AND s.SemesterId = st.SemesterId AND s.Regulation = st.Regulation WHERE st.RollNo = @p0"
            + " UNION SELECT rs.SubjectId, st.SectionId, 'S' FROM tblStudents st JOIN tblExamRegistrations r ON r.StudentId = st.StudentId"
            + " JOIN tblExamRegistrationSubjects rs ON rs.DayReceiptNo = r.DayReceiptNo AND rs.ExamType = 'S' WHERE st.RollNo = @p0) t"
            + " JOIN tblSubjects s ON s.SubjectId = t.SubjectId JOIN tblExamScheduleSubjects ss ON ss.SubjectId = t.SubjectId AND (ss.SectionId IS NULL OR ss.SectionId = t.SectionId)"
            + " JOIN tblExamSchedule es ON es.SerialNo = ss.SerialNo";

        // The exams that have subjects of the student in their timetable.
        public DataTable GetInternalExams(string rollNo)
        {
            return DataAccess.GetTable("SELECT n.SerialNo AS ExamId, n.ExamName FROM tblExamNames n WHERE n.SerialNo IN (SELECT ExamId FROM (" + StudentSlots + ") t) ORDER BY n.SerialNo", rollNo);
        }

        // Table 0: the student's slots of the exam by date and time; table 1: their subjects with R (regular) or S (supplementary).
        public DataSet GetExamScheduleByRollNo(string rollNo, int examId)
        {
            return DataAccess.GetDataSet("SELECT DISTINCT to_char(EDate, 'DD/MM/YYYY') AS EDate, to_char(FromTime, 'HH12:MI AM') AS FromTime, to_char(ToTime, 'HH12:MI AM') AS ToTime, SerialNo, EDate AS ExamDay, FromTime AS StartTime"
                + " FROM (" + StudentSlots + ") t WHERE ExamId = @p1 ORDER BY ExamDay, StartTime, SerialNo;"
                + " SELECT SerialNo, SubjectName, examtype FROM (" + StudentSlots + ") t WHERE ExamId = @p1 ORDER BY SerialNo, SubjectName", rollNo, examId);
        }
    }
}
