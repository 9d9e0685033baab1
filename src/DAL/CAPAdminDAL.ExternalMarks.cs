/*
 * Reads and saves the university results of a class, filtered by course, branch, semester, section
 * and batch. The shared SQL fragments ClassFilter and MarksOfClass are built from positional
 * parameters @p0 to @p5. Every query passes its values in the order course, branch, marks
 * semester, semester, section, batch. GetExternalMarks returns the marks sheet as several tables.
 * GetFacultyAnalysis gives subject-wise counts and hands the batch through att to
 * SaveFacultyAnalysys, which overwrites the saved rows. GetCollegeResultAnalysis counts students
 * passing every subject in exams held in a given month and year.
 */
using System.Data;

namespace NsCAPDAL
{
    // University (external) results: the marks or grades of a class, the subject and faculty analysis, the college analysis.
    public partial class CAPAdminDAL
    {
        // The students of the class: branch 0, semester -1, section 0 and batch 0 mean all.
        const string ClassFilter = " st.CourseId = @p0 AND (@p1 = 0 OR st.BranchId = @p1) AND (@p3 <= 0 OR st.SemesterId = @p3)"
            + " AND (@p4 <= 0 OR st.SectionId = @p4) AND (@p5 <= 0 OR st.BatchId = @p5)";

        // The results of those students for the marks semester (-1: all semesters).
        const string MarksOfClass = " FROM tblExternalMarks m JOIN tblStudents st ON st.StudentId = m.StudentId JOIN tblSubjects su ON su.SubjectId = m.SubjectId"
            + " LEFT JOIN tblExternalGrades g ON g.CourseId = st.CourseId AND g.Regulation = st.Regulation AND g.GradeLetter = m.Grade"
            + " WHERE" + ClassFilter + " AND (@p2 <= 0 OR su.SemesterId = @p2)";

        public string GetExamSystem(int courseId)
        {
            // Returns the course's ExamSystem code; the faculty analysis compares the same column
            // with 'G' to decide what HighMark means.
            return (string)DataAccess.GetScalar("SELECT ExamSystem FROM tblCourses WHERE CourseId = @p0", courseId);
        }

        public DataSet GetExternalMarks(int courseId, int branchId, int marksSemester, int semesterId, int sectionId)
        {
            // Passes batch 0, which ClassFilter's (@p5 <= 0 OR ...) reads as every batch.
            return GetExternalMarks(courseId, branchId, marksSemester, semesterId, sectionId, 0);
        }

        // Table 0: students; 1: one row per student and subject (Total and Credits count only what was secured);
        // 2: subjects; 3: regulations; 4: the semesters with results when marksSemester is -1, else the course's exam system.
        public DataSet GetExternalMarks(int courseId, int branchId, int marksSemester, int semesterId, int sectionId, int batch)
        {
            // Absent marks of -1 are clamped to 0 by GREATEST before summing, so EMarks -1 with
            // IMarks 18 gives Total 18. Credits are counted only when Result is 'P'. A grade with
            // no row in tblExternalGrades gives GradePoints 0, and so FinalGradePoints 0.
            // dense_rank gives a subject the same DisplayOrder for every student. The subjects
            // table keeps only subjects with a result for the class, via the IN subquery.
            string sql = "SELECT st.StudentId, st.RollNo, st.StudentName, st.FatherName, st.Address AS PAddress, st.Gender FROM tblStudents st WHERE" + ClassFilter + " ORDER BY st.RollNo;"
                + " SELECT m.StudentId, m.SubjectId, su.SemesterId, dense_rank() OVER (ORDER BY su.SemesterId, su.SubjectType DESC, su.SubjectCode) AS DisplayOrder,"
                + " m.EMarks, m.IMarks, GREATEST(m.EMarks, 0) + GREATEST(m.IMarks, 0) AS Total, su.IntMaxMarks + su.ExtMaxMarks AS TotalMaxMarks,"
                + " CASE WHEN m.Result = 'P' THEN su.Credits ELSE 0 END AS Credits, m.Result, m.Grade, COALESCE(g.GradePoints, 0) AS GradePoints,"
                + " su.Credits AS SubjectCredits, COALESCE(g.GradePoints, 0) * su.Credits AS FinalGradePoints, su.SubjectCode, su.SubjectName,"
                + " g.GradeDescription, g.FromPercent, g.ToPercent" + MarksOfClass + " ORDER BY st.RollNo, DisplayOrder;"
                + " SELECT su.SubjectId, su.SubjectCode AS ShortForm, su.IntMaxMarks AS TotalIntMaxMarks, su.ExtMaxMarks, su.Regulation FROM tblSubjects su"
                + " WHERE su.SubjectId IN (SELECT m.SubjectId" + MarksOfClass + ") ORDER BY su.SemesterId, su.SubjectType DESC, su.SubjectCode;"
                + " SELECT DISTINCT st.Regulation FROM tblStudents st WHERE" + ClassFilter + ";";
            // The Replace puts the tblSemesters join just before MarksOfClass's single LEFT JOIN,
            // adding SemesterName and SemesterNo. Table 4 therefore has a different shape
            // depending on whether marksSemester is -1.
            if (marksSemester == -1)
                sql += " SELECT DISTINCT su.SemesterId, sm.SemesterName, sm.SemesterNo" + MarksOfClass.Replace(" LEFT JOIN", " JOIN tblSemesters sm ON sm.SemesterId = su.SemesterId LEFT JOIN") + " ORDER BY sm.SemesterNo";
            else
                sql += " SELECT ExamSystem FROM tblCourses WHERE CourseId = @p0";
            // The argument order binds @p0 to @p5. Swapping marksSemester (@p2) and semesterId
            // (@p3) would filter subjects by the students' semester and students by the marks
            // semester.
            return DataAccess.GetDataSet(sql, courseId, branchId, marksSemester, semesterId, sectionId, batch);
        }

        // One row per subject and section: registered, attended (not absent), passed, the highest total (grades: how many got
        // the top grade), the commonest grade, and the faculty saved for it. att carries the batch on to SaveFacultyAnalysys.
        public DataTable GetFacultyAnalysis(int courseId, int branchId, int marksSemester, int semesterId, int sectionId, char analysisType, int batch, ref string att)
        {
            // Set from batch so that the caller can hand it back to SaveFacultyAnalysys, which
            // parses it as the BatchId.
            att = batch.ToString();
            // The Replace inserts the extra joins before MarksOfClass's WHERE. For ExamSystem 'G',
            // HighMark counts the students whose grade points equal the highest points of their
            // course and regulation. Otherwise it is the highest clamped total. A null EMarks or
            // Grade still counts as attended through IS DISTINCT FROM. MinMarks and AvgMarks leave
            // out EMarks -1 and become 0 when every student was absent.
            return DataAccess.GetTable("SELECT su.SubjectId, su.SubjectName, su.SemesterId, st.SectionId, dense_rank() OVER (ORDER BY su.SubjectType DESC, su.SubjectCode) AS DisplayOrder,"
                + " count(*) AS NoOfReg, count(*) FILTER (WHERE m.EMarks IS DISTINCT FROM -1 AND m.Grade IS DISTINCT FROM 'AB') AS NoOfAttend,"
                + " count(*) FILTER (WHERE m.Result = 'P') AS NoOfPass,"
                + " CASE WHEN c.ExamSystem = 'G' THEN count(*) FILTER (WHERE g.GradePoints = t.TopPoints) ELSE max(GREATEST(m.EMarks, 0) + GREATEST(m.IMarks, 0)) END AS HighMark,"
                + " COALESCE(min(GREATEST(m.EMarks, 0) + GREATEST(m.IMarks, 0)) FILTER (WHERE m.EMarks <> -1), 0) AS MinMarks,"
                + " COALESCE(round(avg(GREATEST(m.EMarks, 0) + GREATEST(m.IMarks, 0)) FILTER (WHERE m.EMarks <> -1)), 0) AS AvgMarks,"
                + " COALESCE(mode() WITHIN GROUP (ORDER BY m.Grade), '') AS MaxObtainedGrade,"
                + " COALESCE(fa.Faculty, '') AS Faculty, COALESCE(fa.FacultyId, 0) AS FacultyId, COALESCE(e.DepartmentId, 0) AS DepartmentId"
                + MarksOfClass.Replace(" WHERE", " JOIN tblCourses c ON c.CourseId = st.CourseId"
                    + " LEFT JOIN (SELECT CourseId, Regulation, max(GradePoints) AS TopPoints FROM tblExternalGrades GROUP BY CourseId, Regulation) t ON t.CourseId = st.CourseId AND t.Regulation = st.Regulation"
                    + " LEFT JOIN tblFacultyAnalysis fa ON fa.SubjectId = su.SubjectId AND fa.SectionId = st.SectionId AND fa.BatchId = st.BatchId"
                    + " LEFT JOIN tblEmployees e ON e.EmployeeId = fa.FacultyId WHERE")
                + " GROUP BY su.SubjectId, su.SubjectName, su.SemesterId, st.SectionId, su.SubjectType, su.SubjectCode, c.ExamSystem, fa.Faculty, fa.FacultyId, e.DepartmentId"
                + " ORDER BY DisplayOrder, st.SectionId",
                courseId, branchId, marksSemester, semesterId, sectionId, batch);
        }

        // The rows replace what was saved for the same batch (att), subject and section.
        public string SaveFacultyAnalysys(DataTable dt, string att, int marksSemester, int sectionId)
        {
            // All deletes and inserts of every row go through this one DataAccess and are
            // committed once, after the loop.
            using (DataAccess db = new DataAccess(true))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Unboxing with (int)(short) and (int)(byte) needs the column to hold exactly
                    // Int16 or Byte; any other type throws InvalidCastException. Lower-case names
                    // such as "subjectid" still resolve, because DataRow lookup by name falls back
                    // to ignoring case. Deleting first makes a repeated save replace the earlier
                    // row rather than duplicate it.
                    db.Execute("DELETE FROM tblFacultyAnalysis WHERE BatchId = @p0 AND SubjectId = @p1 AND SectionId = @p2", int.Parse(att), (int)(short)dr["subjectid"], (int)(byte)dr["SectionId"]);
                    db.Execute("INSERT INTO tblFacultyAnalysis (BatchId, SemesterId, SectionId, SubjectId, SubjectName, Faculty, FacultyId, NoOfReg, NoOfAttend, NoOfPass, HighMark, MinMarks, AvgMarks, MaxObtainedGrade)"
                        + " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13)",
                        int.Parse(att), (int)(byte)dr["SemesterId"], (int)(byte)dr["SectionId"], (int)(short)dr["subjectid"], dr["SubjectName"], dr["Faculty"],
                        (int)(short)dr["facultyid"], (int)(short)dr["NoOfReg"], (int)(short)dr["NoOfAttend"], (int)(short)dr["NoOfPass"], (int)(short)dr["HighMark"],
                        (int)(short)dr["minmarks"], (int)(short)dr["avgmarks"], dr["maxobtainedgrade"]);
                }
                // Without this Commit the rows written in the loop are not committed.
                db.Commit();
            }
            return "Faculty analysis saved successfully";
        }

        // Per course, semester, batch, branch and section: the students who wrote exams held in that month and year,
        // and how many of them passed every subject (course 0: all courses).
        public DataTable GetCollegeResultAnalysis(int courseId, int heldMonth, int heldYear)
        {
            return DataAccess.GetTable("SELECT r.CourseId, r.SemesterId, sm.SemesterName, b.BatchName AS Batch, br.BranchCode AS Branch, r.SectionId,"
                + " count(*) AS TotalStudents, count(*) FILTER (WHERE r.Passed) AS PassedStudents, count(*) FILTER (WHERE NOT r.Passed) AS FailedStudents,"
                + " round(100.0 * count(*) FILTER (WHERE r.Passed) / count(*), 2) AS PassPercent"
                + " FROM (SELECT st.CourseId, su.SemesterId, st.BatchId, st.BranchId, st.SectionId, st.StudentId, bool_and(m.Result = 'P') AS Passed"
                + " FROM tblExternalMarks m JOIN tblStudents st ON st.StudentId = m.StudentId JOIN tblSubjects su ON su.SubjectId = m.SubjectId"
                + " WHERE m.HeldMonth = @p1 AND m.HeldYear = @p2 AND (@p0 = 0 OR st.CourseId = @p0)"
                + " GROUP BY st.CourseId, su.SemesterId, st.BatchId, st.BranchId, st.SectionId, st.StudentId) r"
                + " JOIN tblSemesters sm ON sm.SemesterId = r.SemesterId JOIN tblBatches b ON b.BatchId = r.BatchId JOIN tblBranches br ON br.BranchId = r.BranchId"
                + " GROUP BY r.CourseId, r.SemesterId, sm.SemesterName, b.BatchName, br.BranchCode, r.SectionId ORDER BY r.CourseId, r.SemesterId, br.BranchCode, r.SectionId",
                courseId, heldMonth, heldYear);
        }
    }
}
