using System;
using System.Data;
using System.Linq;

namespace NsCAPDAL
{
    // Exam setup: invigilation designations, exam fees, exam months, external grades, internal exams per
    // semester and best-of rules.
    public partial class CAPAdminDAL
    {
        // desigId 0 lists every designation. Compensation and DType are the amount per unit and the
        // calculation type under the names the edit link reads.
        public DataTable GetInvDesignations(int desigId)
        {
            return DataAccess.GetTable("SELECT DesigId, Designation, Remunerated, CalculationType,"
                + " CASE CalculationType WHEN 'S' THEN 'Per Session' WHEN 'T' THEN 'Per Student' WHEN 'C' THEN 'Per Course' END AS CalculationTypeDescription,"
                + " MinimumAmount, AmountPerUnit, ApplyTA, ApplyDA, AmountPerUnit AS Compensation, CalculationType AS DType"
                + " FROM tblInvDesignations WHERE @p0 = 0 OR DesigId = @p0 ORDER BY DesigId", desigId);
        }

        // mode 'I' adds a designation, 'U' edits row desigId.
        public string InsertUpdateInvDesignation(char mode, int desigId, string designation, bool remunerated, char calculationType,
            double minimumAmount, double amountPerUnit, bool applyTA, bool applyDA)
        {
            if (mode == 'I')
                DataAccess.Run("INSERT INTO tblInvDesignations (Designation, Remunerated, CalculationType, MinimumAmount, AmountPerUnit, ApplyTA, ApplyDA)"
                    + " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)", designation, remunerated, calculationType, minimumAmount, amountPerUnit, applyTA, applyDA);
            else
                DataAccess.Run("UPDATE tblInvDesignations SET Designation = @p0, Remunerated = @p1, CalculationType = @p2, MinimumAmount = @p3,"
                    + " AmountPerUnit = @p4, ApplyTA = @p5, ApplyDA = @p6 WHERE DesigId = @p7",
                    designation, remunerated, calculationType, minimumAmount, amountPerUnit, applyTA, applyDA, desigId);
            return "Designation saved successfully";
        }

        public string DeleteInvDesignation(int desigId)
        {
            DataAccess.Run("DELETE FROM tblInvDesignations WHERE DesigId = @p0", desigId);
            return "Designation deleted successfully";
        }

        // Exam type R: the one regular fee row; S: the supplementary fee ranges by number of subjects.
        public DataTable GetExamFee(int courseId, char examType, int branchId, int semesterId)
        {
            return DataAccess.GetTable("SELECT SerialNo, FromNo, ToNo, TotalAmount FROM tblExamFee"
                + " WHERE CourseId = @p0 AND ExamType = @p1 AND BranchId = @p2 AND SemesterId = @p3 ORDER BY FromNo",
                courseId, examType, branchId, semesterId);
        }

        // serialNo 0 adds a fee, any other value edits that row.
        public string InsertUpdateExamFee(int serialNo, int courseId, int branchId, int semesterId, char examType, double totalAmount, int fromNo, int toNo)
        {
            if (serialNo == 0)
                DataAccess.Run("INSERT INTO tblExamFee (CourseId, BranchId, SemesterId, ExamType, TotalAmount, FromNo, ToNo) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                    courseId, branchId, semesterId, examType, totalAmount, fromNo, toNo);
            else
                DataAccess.Run("UPDATE tblExamFee SET TotalAmount = @p0, FromNo = @p1, ToNo = @p2 WHERE SerialNo = @p3", totalAmount, fromNo, toNo, serialNo);
            return "Exam fee saved successfully";
        }

        public string DeleteExamFee(int serialNo)
        {
            DataAccess.Run("DELETE FROM tblExamFee WHERE SerialNo = @p0", serialNo);
            return "Exam fee deleted successfully";
        }

        // Every semester of the course with its exam month, if set.
        public DataTable GetExamsMonth(int courseId)
        {
            return DataAccess.GetTable("SELECT s.SemesterId, s.SemesterName, m.ExamType, m.Month, m.Year FROM tblSemesters s"
                + " LEFT JOIN tblExamsMonths m ON m.SemesterId = s.SemesterId WHERE s.CourseId = @p0 ORDER BY s.SemesterNo", courseId);
        }

        // Runs the page's delete and saves its rows in one transaction.
        public string SaveExamMonth(string deleteSql, DataTable months)
        {
            Save(deleteSql, "tblExamsMonths", months);
            return "Exams month saved successfully";
        }

        public string DeleteExamMonth(int semesterId)
        {
            DataAccess.Run("DELETE FROM tblExamsMonths WHERE SemesterId = @p0", semesterId);
            return "Exams month deleted successfully";
        }

        public DataTable GetExternalGrades(int courseId, string regulation)
        {
            return DataAccess.GetTable("SELECT GradeId, FromPercent, ToPercent, GradePoints, GradeLetter, GradeDescription FROM tblExternalGrades"
                + " WHERE CourseId = @p0 AND Regulation = @p1 ORDER BY FromPercent DESC", courseId, regulation);
        }

        // gradeId 0 adds a grade, any other value edits that row.
        public string InsertUpdateExternalGrade(int gradeId, int courseId, double fromPercent, double toPercent, int gradePoints, string gradeLetter,
            string gradeDescription, string regulation)
        {
            if (gradeId == 0)
                DataAccess.Run("INSERT INTO tblExternalGrades (CourseId, Regulation, FromPercent, ToPercent, GradePoints, GradeLetter, GradeDescription)"
                    + " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)", courseId, regulation, fromPercent, toPercent, gradePoints, gradeLetter, gradeDescription);
            else
                DataAccess.Run("UPDATE tblExternalGrades SET FromPercent = @p0, ToPercent = @p1, GradePoints = @p2, GradeLetter = @p3, GradeDescription = @p4"
                    + " WHERE GradeId = @p5", fromPercent, toPercent, gradePoints, gradeLetter, gradeDescription, gradeId);
            return "Grade saved successfully";
        }

        // gradeId 0 deletes every grade of the course and regulation.
        public string DeleteExternalGrade(int gradeId, int courseId, string regulation)
        {
            DataAccess.Run("DELETE FROM tblExternalGrades WHERE CourseId = @p0 AND Regulation = @p1 AND (@p2 = 0 OR GradeId = @p2)", courseId, regulation, gradeId);
            return "Grade deleted successfully";
        }

        // Table 0: the semesters of the course; table 1: their internal exams.
        public DataSet GetSemestersAndExams(int courseId)
        {
            return DataAccess.GetDataSet("SELECT SemesterId, SemesterName FROM tblSemesters WHERE CourseId = @p0 ORDER BY SemesterNo;"
                + " SELECT i.SemesterId, i.ExamNameId, i.TheoryMarks, i.LabMarks, i.PassMarks, i.SequenceOrder, i.InternalId FROM tblSemesterInternals i"
                + " JOIN tblSemesters s ON s.SemesterId = i.SemesterId WHERE s.CourseId = @p0 ORDER BY i.SemesterId, i.SequenceOrder", courseId);
        }

        public DataTable GetInternalTypes()
        {
            return DataAccess.GetTable("SELECT InternalId, InternalType FROM tblInternalTypes ORDER BY InternalId");
        }

        // Replaces the given exams of the given semesters (both lists end with a comma) by the rows.
        public string SaveSemesterInternalExams(DataTable exams, string semesterIds, string examIds)
        {
            Save("DELETE FROM tblSemesterInternals WHERE SemesterId = ANY(@p0) AND ExamNameId = ANY(@p1)", "tblSemesterInternals", exams, Ids(semesterIds), Ids(examIds));
            return "Internal exams saved successfully";
        }

        public string DeleteSemesterInternalExams(int semesterId)
        {
            DataAccess.Run("DELETE FROM tblSemesterInternals WHERE SemesterId = @p0", semesterId);
            return "Internal exams deleted successfully";
        }

        // EnteredStatus: how many best-of rules the semester has.
        public DataTable GetBestOfInternalSemesters(int courseId)
        {
            return DataAccess.GetTable("SELECT s.SemesterId, s.SemesterName, COUNT(b.SemesterId) AS EnteredStatus FROM tblSemesters s"
                + " LEFT JOIN tblBestOfInternals b ON b.SemesterId = s.SemesterId WHERE s.CourseId = @p0"
                + " GROUP BY s.SemesterId, s.SemesterName, s.SemesterNo ORDER BY s.SemesterNo", courseId);
        }

        // Runs the page's delete and saves its rows in one transaction.
        public string SaveBestOfInternals(string deleteSql, DataTable bestOfs)
        {
            Save(deleteSql, "tblBestOfInternals", bestOfs);
            return "Best of internals saved successfully";
        }

        public DataTable GetSemesterBestOfs(int semesterId)
        {
            return DataAccess.GetTable("SELECT SubjectType, CalculationType, NoOfBestOfs, MaxPercent, MinPercent FROM tblBestOfInternals"
                + " WHERE SemesterId = @p0 ORDER BY SubjectType DESC", semesterId);
        }

        // The first and last date of the timetable of exam examId (0: of every exam); no row when there is none.
        public DataTable GetExamScheduleData(int examId)
        {
            return DataAccess.GetTable("SELECT MIN(EDate) AS StartDate, MAX(EDate) AS EndDate FROM tblExamSchedule WHERE @p0 = 0 OR ExamId = @p0 HAVING COUNT(*) > 0", examId);
        }

        public DataTable GetRegulations(int courseId)
        {
            return DataAccess.GetTable("SELECT DISTINCT Regulation FROM tblRegulations WHERE CourseId = @p0 ORDER BY Regulation", courseId);
        }

        // Runs deleteSql, then inserts the rows into table under their column names, in one transaction.
        static void Save(string deleteSql, string table, DataTable rows, params object[] deleteArgs)
        {
            string[] columns = rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
            string insert = "INSERT INTO " + table + " (" + string.Join(", ", columns) + ") VALUES ("
                + string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")";
            using (DataAccess db = new DataAccess(true))
            {
                db.Execute(deleteSql, deleteArgs);
                foreach (DataRow row in rows.Rows)
                    db.Execute(insert, row.ItemArray);
                db.Commit();
            }
        }

        static int[] Ids(string list)
        {
            return list.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        }
    }
}
