using System;
using System.Data;

namespace NsCAPDAL
{
    // Internal exams: absentees, internal marks, class attendance and the progress report.
    public partial class CAPAdminDAL
    {
        const string InternalExam = " FROM tblInternalAttendance WHERE ExamId = @p4 AND SubjectId = @p3 AND SectionId = @p2";

        // Table 0: the exam held (SerialNo, DateOfExam dd/MM/yyyy), none yet; table 1: its absentees; table 2: the class.
        public DataSet GetInternalAttendance(int branchId, int semesterId, int sectionId, int subjectId, int examId)
        {
            return DataAccess.GetDataSet("SELECT SerialNo, to_char(DateOfExam, 'DD/MM/YYYY') AS DateOfExam" + InternalExam + ";"
                + " SELECT StudentId FROM tblInternalAbsentees WHERE SerialNo IN (SELECT SerialNo" + InternalExam + ");"
                + " SELECT StudentId, RollNo, StudentName FROM tblStudents WHERE BranchId = @p0 AND SemesterId = @p1 AND SectionId = @p2 ORDER BY RollNo",
                branchId, semesterId, sectionId, subjectId, examId);
        }

        // serialNo 0 records the exam held; the absentees (StudentId) replace those saved before.
        public string SaveInternalAttendance(int serialNo, string examDate, int examId, int subjectId, int sectionId, DataTable students)
        {
            using (DataAccess db = new DataAccess(true))
            {
                if (serialNo == 0)
                    serialNo = Convert.ToInt32(db.Scalar("INSERT INTO tblInternalAttendance (ExamId, SubjectId, SectionId, DateOfExam) VALUES (@p0, @p1, @p2, @p3::date) RETURNING SerialNo",
                        examId, subjectId, sectionId, examDate));
                else
                    db.Execute("UPDATE tblInternalAttendance SET DateOfExam = @p0::date WHERE SerialNo = @p1", examDate, serialNo);
                db.Execute("DELETE FROM tblInternalAbsentees WHERE SerialNo = @p0", serialNo);
                foreach (DataRow dr in students.Rows)
                    db.Execute("INSERT INTO tblInternalAbsentees (SerialNo, StudentId) VALUES (@p0, @p1)", serialNo, Convert.ToInt32(dr["StudentId"]));
                db.Commit();
            }
            return "Attendance saved successfully";
        }

        // Table 0: the students of the batch now in presentSemester (sectionId 0: every section); table 1: their
        // internal marks in the subjects of marksSemester.
        public DataSet GetPreviousInternalMarks(int courseId, int branchId, int batchId, int marksSemester, int presentSemester, int sectionId)
        {
            const string students = " FROM tblStudents WHERE CourseId = @p0 AND BranchId = @p1 AND BatchId = @p2 AND SemesterId = @p4 AND (@p5 = 0 OR SectionId = @p5)";
            return DataAccess.GetDataSet("SELECT StudentId, RollNo, StudentName" + students + " ORDER BY RollNo;"
                + " SELECT m.StudentId, m.SubjectId, s.SubjectName, m.ExamId, n.ExamName, m.Marks FROM tblInternalMarks m"
                + " JOIN tblSubjects s ON s.SubjectId = m.SubjectId JOIN tblExamNames n ON n.SerialNo = m.ExamId"
                + " WHERE s.SemesterId = @p3 AND m.StudentId IN (SELECT StudentId" + students + ") ORDER BY s.SubjectType DESC, s.SubjectCode",
                courseId, branchId, batchId, marksSemester, presentSemester, sectionId);
        }

        // Table 0: the students of the branch and semester (StudentId, RollNo, StudentName, then the classes they
        // attended of each subject); table 1: the classes held of each subject. Only one table without subjects.
        public DataSet GetAllStudentsAttendance(int courseId, int branchId, int semesterId, int sectionId, string fromDate, string toDate, string courseName, string rollNo)
        {
            DataSet ds = DataAccess.GetDataSet("SELECT StudentId, RollNo, StudentName FROM tblStudents WHERE CourseId = @p0 AND BranchId = @p1 AND SemesterId = @p2"
                + " AND (@p3 = 0 OR SectionId = @p3) ORDER BY RollNo;"
                + " SELECT s.SubjectId, s.SubjectCode, SUM(h.ClassesHeld) AS ClassesHeld FROM tblSubjects s JOIN tblClassesHeld h ON h.SubjectId = s.SubjectId"
                + " WHERE s.CourseId = @p0 AND s.BranchId = @p1 AND s.SemesterId = @p2 GROUP BY s.SubjectId, s.SubjectCode ORDER BY s.SubjectId;"
                + " SELECT a.StudentId, a.SubjectId, SUM(a.ClassesAttended) AS Value FROM tblStudentAttendance a JOIN tblSubjects s ON s.SubjectId = a.SubjectId"
                + " WHERE s.BranchId = @p1 AND s.SemesterId = @p2 GROUP BY a.StudentId, a.SubjectId", courseId, branchId, semesterId, sectionId);
            if (ds.Tables[1].Rows.Count == 0)
                return new DataSet { Tables = { ds.Tables[0].Copy() } };
            Pivot(ds.Tables[0], "StudentId", ds.Tables[1], "SubjectCode", ds.Tables[2], 0);
            ds.Tables.RemoveAt(2);
            return ds;
        }

        // Adds to `rows` a column per subject (named by its `nameColumn`) with the Value of the `values` row of that
        // key and subject, `missing` where there is none.
        static void Pivot(DataTable rows, string keyColumn, DataTable subjects, string nameColumn, DataTable values, object missing)
        {
            foreach (DataRow subject in subjects.Rows)
            {
                DataColumn column = rows.Columns.Add(subject[nameColumn].ToString(), typeof(int));
                foreach (DataRow row in rows.Rows)
                {
                    DataRow[] value = values.Select(keyColumn + "='" + row[keyColumn] + "' AND SubjectId=" + subject["SubjectId"]);
                    row[column] = value.Length > 0 ? value[0]["Value"] : missing;
                }
            }
        }

        const string ClassOf = " FROM tblStudents WHERE CourseId = @p0 AND BranchId = @p1 AND SemesterId = @p2 AND (@p3 = 0 OR SectionId = @p3)";

        // Table 0: the class (RollNo, StudentName, PermanentAddress, StudentId); 1: their marks in the exam, a column
        // per subject's ShortForm (250: absent, null: not held); 2: classes held per month, a column per theory subject;
        // 3: the students; 4: the subjects; 5: max and pass marks of theory (T) and lab (L); 6: lab classes held.
        public DataSet GenerateProgressReport(int courseId, int branchId, int semesterId, int sectionId, int examId)
        {
            DataSet ds = DataAccess.GetDataSet("SELECT RollNo, StudentName, Address AS PermanentAddress, StudentId" + ClassOf + " ORDER BY RollNo;"
                + " SELECT RollNo FROM tblStudents WHERE StudentId IN (SELECT m.StudentId FROM tblInternalMarks m JOIN tblSubjects s ON s.SubjectId = m.SubjectId"
                + " WHERE m.ExamId = @p4 AND s.SemesterId = @p2) AND StudentId IN (SELECT StudentId" + ClassOf + ") ORDER BY RollNo;"
                + " SELECT h.MonthNYear FROM tblClassesHeld h JOIN tblSubjects s ON s.SubjectId = h.SubjectId WHERE s.BranchId = @p1 AND s.SemesterId = @p2"
                + " GROUP BY h.MonthNYear ORDER BY substr(h.MonthNYear, 4), h.MonthNYear;"
                + " SELECT StudentId" + ClassOf + ";"
                + " SELECT SubjectId, SubjectType, SubjectCode AS ShortForm, SubjectName FROM tblSubjects WHERE CourseId = @p0 AND BranchId = @p1 AND SemesterId = @p2"
                + " ORDER BY SubjectType DESC, SubjectCode;"
                + " SELECT 'T' AS SubjectType, TheoryMarks AS MaxMarks, PassMarks FROM tblSemesterInternals WHERE SemesterId = @p2 AND ExamNameId = @p4"
                + " UNION ALL SELECT 'L', LabMarks, PassMarks FROM tblSemesterInternals WHERE SemesterId = @p2 AND ExamNameId = @p4;"
                + " SELECT COALESCE(SUM(h.ClassesHeld), 0)::float FROM tblClassesHeld h JOIN tblSubjects s ON s.SubjectId = h.SubjectId"
                + " WHERE s.BranchId = @p1 AND s.SemesterId = @p2 AND s.SubjectType = 'L';"
                + " SELECT st.RollNo, m.SubjectId, CASE WHEN m.Marks = -1 THEN 250 ELSE m.Marks END AS Value FROM tblInternalMarks m"
                + " JOIN tblStudents st ON st.StudentId = m.StudentId WHERE m.ExamId = @p4;"
                + " SELECT h.MonthNYear, h.SubjectId, h.ClassesHeld AS Value FROM tblClassesHeld h", courseId, branchId, semesterId, sectionId, examId);
            Pivot(ds.Tables[1], "RollNo", ds.Tables[4], "ShortForm", ds.Tables[7], DBNull.Value);
            Pivot(ds.Tables[2], "MonthNYear", new DataView(ds.Tables[4], "SubjectType='T'", "", DataViewRowState.CurrentRows).ToTable(), "ShortForm", ds.Tables[8], 0);
            ds.Tables.RemoveAt(8);
            ds.Tables.RemoveAt(7);
            return ds;
        }
    }
}
