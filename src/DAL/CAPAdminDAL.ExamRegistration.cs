using System;
using System.Data;

namespace NsCAPDAL
{
    // Exam registration and fee receipts: a receipt (tblExamRegistrations, numbered by DayReceiptNo) pays for one or
    // more semesters of a student (tblExamRegistrationSemesters), each with its subjects (tblExamRegistrationSubjects).
    // Backlogs (tblFailedStudents) are the subjects a student may register as supplementary.
    public partial class CAPAdminDAL
    {
        const string SubjectsNotRegistered = " AND NOT EXISTS (SELECT 1 FROM tblExamRegistrationSubjects es JOIN tblExamRegistrations r"
            + " ON r.DayReceiptNo = es.DayReceiptNo WHERE r.StudentId = s.StudentId AND es.SubjectId = sb.SubjectId)";

        // No tables for an unknown roll number; the student, the semesters and subjects of the backlogs not yet
        // registered, the fees of the student's branch (its own first, then those of every branch), the late fine of each semester on regDate and, when asked,
        // the regular subjects of the current semester not yet registered. fineAmount: the late fine of the current semester.
        public DataSet GetSubjectsForExamRegistration(string rollNo, string regDate, bool includeRegular, ref double fineAmount)
        {
            const string student = " FROM tblStudents s JOIN tblSubjects sb ON sb.CourseId = s.CourseId AND sb.BranchId = s.BranchId";
            string sql = "SELECT s.StudentId, s.CourseId, s.BranchId, s.StudentName, b.BranchName AS Branch, m.SemesterName AS Semester, s.SemesterId"
                + " FROM tblStudents s JOIN tblBranches b ON b.BranchId = s.BranchId JOIN tblSemesters m ON m.SemesterId = s.SemesterId WHERE s.RollNo = @p0;"
                + " SELECT DISTINCT m.SemesterId, m.SemesterName, m.SemesterNo FROM tblStudents s JOIN tblFailedStudents f ON f.StudentId = s.StudentId"
                + " JOIN tblSemesters m ON m.SemesterId = f.Semester WHERE s.RollNo = @p0 ORDER BY m.SemesterNo;"
                + " SELECT f.Semester, COALESCE(f.Regulation, sb.Regulation) AS Regulation, sb.SubjectId, sb.SubjectCode AS ShortForm, sb.SubjectName"
                + student + " JOIN tblFailedStudents f ON f.StudentId = s.StudentId AND f.SubjectId = sb.SubjectId WHERE s.RollNo = @p0"
                + SubjectsNotRegistered + " ORDER BY sb.SubjectCode;"
                + " SELECT f.ExamType, f.SemesterId, f.FromNo, f.ToNo, f.TotalAmount FROM tblStudents s JOIN tblExamFee f ON f.CourseId = s.CourseId"
                + " AND f.BranchId IN (s.BranchId, 0) WHERE s.RollNo = @p0 ORDER BY f.BranchId DESC, f.FromNo;"
                + " SELECT m.SemesterId, f.Amount FROM tblStudents s JOIN tblSemesters m ON m.CourseId = s.CourseId LEFT JOIN tblExamLateFines f"
                + " ON f.SemesterId = m.SemesterId AND @p1::date BETWEEN f.FromDate AND f.ToDate WHERE s.RollNo = @p0;";
            if (includeRegular)
                sql += " SELECT NULL::int AS ElectiveId, sb.SubjectId, sb.Regulation, sb.SubjectCode AS ShortForm, sb.SubjectName" + student
                    + " AND sb.SemesterId = s.SemesterId AND sb.Regulation = s.Regulation WHERE s.RollNo = @p0 AND s.StudentType = 'R'"
                    + SubjectsNotRegistered + " ORDER BY sb.SubjectType DESC, sb.SubjectCode;";
            DataSet ds = DataAccess.GetDataSet(sql, rollNo, regDate);
            if (ds.Tables[0].Rows.Count == 0)
                return new DataSet();
            foreach (DataRow fine in ds.Tables[4].Select("SemesterId = " + ds.Tables[0].Rows[0]["SemesterId"] + " AND Amount IS NOT NULL"))
                fineAmount = Convert.ToDouble(fine["Amount"]);
            return ds;
        }

        // One receipt for the semesters chosen, numbered next; registrationId gets its number. "" when saved.
        public string InsertExamRegistration(int studentId, int courseId, int branchId, string rollNo, ref int registrationId, string regDate,
            int[] semesterIds, string[] amounts, DataTable[] subjects, string[] fineAmounts, int userId)
        {
            using (DataAccess db = new DataAccess(true))
            {
                registrationId = Convert.ToInt32(db.Scalar("SELECT COALESCE(MAX(DayReceiptNo), 0) + 1 FROM tblExamRegistrations"));
                db.Execute("INSERT INTO tblExamRegistrations (DayReceiptNo, StudentId, CourseId, BranchId, RegDate, PostedBy) VALUES (@p0, @p1, @p2, @p3, @p4::date, @p5)",
                    registrationId, studentId, courseId, branchId, regDate, userId);
                for (int i = 0; i < semesterIds.Length; i++)
                {
                    db.Execute("INSERT INTO tblExamRegistrationSemesters (DayReceiptNo, SemesterId, ExamType, Amount, FineAmount) VALUES (@p0, @p1, @p2, @p3, @p4)",
                        registrationId, semesterIds[i], subjects[i].Rows[0]["examtype"], Convert.ToDecimal(amounts[i]), Convert.ToDecimal(fineAmounts[i]));
                    foreach (DataRow dr in subjects[i].Rows)
                        db.Execute("INSERT INTO tblExamRegistrationSubjects (DayReceiptNo, SemesterId, SubjectId, Regulation, ExamType) VALUES (@p0, @p1, @p2, @p3, @p4)",
                            registrationId, semesterIds[i], dr["SubjectID"], dr["Regulation"], dr["examtype"]);
                }
                db.Commit();
            }
            return "";
        }

        // Table 0: the regular students of the class (section 0: every section) not yet registered for the semester;
        // table 1: the subjects of the semester; table 2: the late fine on regDate. amount: the regular fee (the branch's, else
        // that of every branch); error when there is none.
        public DataSet ShowStudentsForExamRegistration(int courseId, int branchId, int semesterId, int section, ref double amount,
            ref string message, ref string error, string regDate)
        {
            object fee = DataAccess.GetScalar("SELECT TotalAmount FROM tblExamFee WHERE CourseId = @p0 AND BranchId IN (@p1, 0)"
                + " AND SemesterId = @p2 AND ExamType = 'R' ORDER BY BranchId DESC LIMIT 1",
                courseId, branchId, semesterId);
            if (fee == null)
            {
                error = "Please set exam fee";
                return null;
            }
            amount = Convert.ToDouble(fee);
            const string students = " FROM tblStudents s WHERE s.CourseId = @p0 AND s.BranchId = @p1 AND s.SemesterId = @p2"
                + " AND (@p3 = 0 OR s.SectionId = @p3) AND s.StudentType = 'R' AND NOT EXISTS (SELECT 1 FROM tblExamRegistrations r"
                + " JOIN tblExamRegistrationSemesters rs ON rs.DayReceiptNo = r.DayReceiptNo WHERE r.StudentId = s.StudentId AND rs.SemesterId = @p2)";
            return DataAccess.GetDataSet("SELECT s.StudentId, s.RollNo, s.StudentName" + students + " ORDER BY s.RollNo;"
                + " SELECT SubjectId, SubjectCode AS ShortForm, SubjectName FROM tblSubjects WHERE CourseId = @p0 AND BranchId = @p1 AND SemesterId = @p2"
                + " AND Regulation IN (SELECT s.Regulation" + students + ") ORDER BY SubjectType DESC, SubjectCode;"
                + " SELECT Amount AS FineAmount FROM tblExamLateFines WHERE SemesterId = @p2 AND @p4::date BETWEEN FromDate AND ToDate;",
                courseId, branchId, semesterId, section, regDate);
        }

        // Regular registration of each roll number under its receipt number, with the subjects of its regulation.
        // succeedList[i]: the receipt number, or "~" when the number is not a free whole number or the student is
        // not of the class or already registered for the semester.
        public string InsertBulkRegistration(int courseId, int branchId, int semesterId, int section, string regDate, string examMonth,
            string[] rollNos, string[] receiptNos, double amount, ref string[] succeedList, double fine, int userId)
        {
            using (DataAccess db = new DataAccess(true))
            {
                for (int i = 0; i < rollNos.Length; i++)
                {
                    int receiptNo;
                    object studentId = db.Scalar("SELECT s.StudentId FROM tblStudents s WHERE s.RollNo = @p0 AND s.CourseId = @p1 AND s.BranchId = @p2"
                        + " AND s.SemesterId = @p3 AND NOT EXISTS (SELECT 1 FROM tblExamRegistrations r JOIN tblExamRegistrationSemesters rs"
                        + " ON rs.DayReceiptNo = r.DayReceiptNo WHERE r.StudentId = s.StudentId AND rs.SemesterId = @p3)", rollNos[i], courseId, branchId, semesterId);
                    if (studentId == null || !int.TryParse(receiptNos[i], out receiptNo)
                        || db.Scalar("SELECT 1 FROM tblExamRegistrations WHERE DayReceiptNo = @p0", receiptNo) != null)
                    {
                        succeedList[i] = "~";
                        continue;
                    }
                    db.Execute("INSERT INTO tblExamRegistrations (DayReceiptNo, StudentId, CourseId, BranchId, RegDate, PostedBy) VALUES (@p0, @p1, @p2, @p3, @p4::date, @p5);"
                        + " INSERT INTO tblExamRegistrationSemesters (DayReceiptNo, SemesterId, ExamType, Amount, FineAmount) VALUES (@p0, @p6, 'R', @p7, @p8);"
                        + " INSERT INTO tblExamRegistrationSubjects (DayReceiptNo, SemesterId, SubjectId, Regulation, ExamType) SELECT @p0, @p6, sb.SubjectId, sb.Regulation, 'R'"
                        + " FROM tblStudents s JOIN tblSubjects sb ON sb.CourseId = s.CourseId AND sb.BranchId = s.BranchId AND sb.SemesterId = @p6"
                        + " AND sb.Regulation = s.Regulation WHERE s.StudentId = @p1;",
                        receiptNo, studentId, courseId, branchId, regDate, userId, semesterId, amount, fine);
                    succeedList[i] = receiptNo.ToString();
                }
                db.Commit();
            }
            return "";
        }

        // Tables: 0 students, 1 courses, 2 semesters by year and semester of the year, 3 semesters whose exam month is
        // set, 4 subjects, 5 exam fees.
        public DataSet GetDataForExamRegistrations()
        {
            return DataAccess.GetDataSet("SELECT RollNo, CourseId AS cid, StudentId, BranchId, SemesterId, StudentType FROM tblStudents;"
                + " SELECT CourseId, CourseName FROM tblCourses;"
                + " SELECT CourseId, (SemesterNo + 1) / 2 AS YearId, 2 - SemesterNo % 2 AS YearSemId, SemesterId FROM tblSemesters;"
                + " SELECT DISTINCT SemesterId FROM tblExamsMonths;"
                + " SELECT SubjectCode, SemesterId, SubjectId, Regulation FROM tblSubjects;"
                // A fee of branch 0 is every branch's that has none of its own for the semester and exam type.
                + " SELECT f.CourseId, b.BranchId, f.SemesterId, f.ExamType, f.FromNo, f.ToNo, f.TotalAmount FROM tblExamFee f"
                + " JOIN tblBranches b ON b.CourseId = f.CourseId AND f.BranchId IN (b.BranchId, 0) WHERE f.BranchId = b.BranchId OR NOT EXISTS"
                + " (SELECT 1 FROM tblExamFee o WHERE o.BranchId = b.BranchId AND o.SemesterId = f.SemesterId AND o.ExamType = f.ExamType);");
        }

        // One receipt, dated today, per row of details, with the subjects of that student and semester.
        public string ImportExamRegistrations(DataTable details, DataTable subjects, int userId)
        {
            using (DataAccess db = new DataAccess(true))
            {
                foreach (DataRow dr in details.Rows)
                {
                    DataRow[] rows = subjects.Select("studentid = " + dr["studentid"] + " AND semesterid = " + dr["semesterid"]);
                    int receiptNo = Convert.ToInt32(db.Scalar("SELECT COALESCE(MAX(DayReceiptNo), 0) + 1 FROM tblExamRegistrations"));
                    db.Execute("INSERT INTO tblExamRegistrations (DayReceiptNo, StudentId, CourseId, BranchId, RegDate, PostedBy) VALUES (@p0, @p1, @p2, @p3, CURRENT_DATE, @p4);"
                        + " INSERT INTO tblExamRegistrationSemesters (DayReceiptNo, SemesterId, ExamType, Amount) VALUES (@p0, @p5, @p6, @p7);",
                        receiptNo, dr["studentid"], (int)(byte)dr["courseid"], dr["branchid"], userId, (int)(byte)dr["semesterid"], rows[0]["examtype"], dr["amount"]);
                    foreach (DataRow sub in rows)
                        db.Execute("INSERT INTO tblExamRegistrationSubjects (DayReceiptNo, SemesterId, SubjectId, Regulation, ExamType) VALUES (@p0, @p1, @p2, @p3, @p4)",
                            receiptNo, (int)(byte)sub["semesterid"], sub["subjectid"], sub["regulation"], sub["examtype"]);
                }
                db.Commit();
            }
            return details.Rows.Count + " registration(s) imported successfully";
        }

        // One row per semester of a receipt registered between the dates (branchId 0: every branch, regSemester 0 or
        // less: every semester, examType 'A': both types); errMsg tells a database error.
        public DataTable GetExamRegistrations(int branchId, int regSemester, string fromDate, string toDate, char examType, ref string errMsg)
        {
            try
            {
                return DataAccess.GetTable("SELECT rs.Amount, rs.FineAmount, m.SemesterName AS Semester, s.RollNo, s.StudentName, COUNT(es.SubjectId) AS NoOfSubjects,"
                    + " string_agg(sb.SubjectCode, ', ' ORDER BY sb.SubjectCode) AS Subjects, r.DayReceiptNo, to_char(r.RegDate, 'DD/MM/YYYY') AS RDate,"
                    + " rs.ExamType, r.PostedBy, u.CAPFullName AS EmployeeName, r.RegDate AS DOR"
                    + " FROM tblExamRegistrations r JOIN tblExamRegistrationSemesters rs ON rs.DayReceiptNo = r.DayReceiptNo"
                    + " LEFT JOIN tblExamRegistrationSubjects es ON es.DayReceiptNo = rs.DayReceiptNo AND es.SemesterId = rs.SemesterId"
                    + " LEFT JOIN tblSubjects sb ON sb.SubjectId = es.SubjectId JOIN tblStudents s ON s.StudentId = r.StudentId"
                    + " JOIN tblSemesters m ON m.SemesterId = rs.SemesterId LEFT JOIN tblUsers u ON u.UserId = r.PostedBy"
                    + " WHERE (@p0 = 0 OR r.BranchId = @p0) AND (@p1 <= 0 OR rs.SemesterId = @p1) AND r.RegDate BETWEEN @p2::date AND @p3::date"
                    + " AND (@p4 = 'A' OR rs.ExamType = @p4)"
                    + " GROUP BY r.DayReceiptNo, rs.SemesterId, rs.ExamType, rs.Amount, rs.FineAmount, m.SemesterName, m.SemesterNo, s.RollNo, s.StudentName, u.CAPFullName"
                    + " ORDER BY r.RegDate, r.DayReceiptNo, m.SemesterNo", branchId, regSemester, fromDate, toDate, examType);
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
        }

        // Table 0: the receipts between the dates (examType 'A': every receipt, else those with a semester of that type).
        public DataSet GetExamRegisteredStudents(string fromDate, string toDate, char examType)
        {
            return DataAccess.GetDataSet("SELECT r.DayReceiptNo, to_char(r.RegDate, 'DD/MM/YYYY') AS DOR, s.RollNo, s.StudentName,"
                + " SUM(rs.Amount + rs.FineAmount) AS ReceiptAmount, u.CAPFullName AS EmployeeName"
                + " FROM tblExamRegistrations r JOIN tblExamRegistrationSemesters rs ON rs.DayReceiptNo = r.DayReceiptNo"
                + " JOIN tblStudents s ON s.StudentId = r.StudentId LEFT JOIN tblUsers u ON u.UserId = r.PostedBy"
                + " WHERE r.RegDate BETWEEN @p0::date AND @p1::date GROUP BY r.DayReceiptNo, s.RollNo, s.StudentName, u.CAPFullName"
                + " HAVING @p2 = 'A' OR bool_or(rs.ExamType = @p2) ORDER BY r.RegDate, r.DayReceiptNo", fromDate, toDate, examType);
        }

        // Students registered per semester and branch, regular and supplementary.
        public DataTable GetExamRegisteredStudents()
        {
            return DataAccess.GetTable("SELECT COUNT(DISTINCT r.StudentId) FILTER (WHERE rs.ExamType = 'R') AS Registrations,"
                + " COUNT(DISTINCT r.StudentId) FILTER (WHERE rs.ExamType = 'S') AS SupplyRegistrations, m.SemesterName, b.BranchName"
                + " FROM tblExamRegistrations r JOIN tblExamRegistrationSemesters rs ON rs.DayReceiptNo = r.DayReceiptNo"
                + " JOIN tblSemesters m ON m.SemesterId = rs.SemesterId JOIN tblBranches b ON b.BranchId = r.BranchId"
                + " GROUP BY m.SemesterNo, m.SemesterName, b.BranchId, b.BranchName ORDER BY m.SemesterNo, b.BranchId");
        }

        public string DeleteExamRegistrationReceipt(int receiptNo)
        {
            return DataAccess.Run("DELETE FROM tblExamRegistrations WHERE DayReceiptNo = @p0", receiptNo) > 0
                ? "Receipt deleted successfully" : "Receipt not found";
        }

        // Students who joined in the year batch, per branch, with their first and last roll numbers.
        public DataTable AdmissionsReport(int batch)
        {
            return DataAccess.GetTable("SELECT b.BranchName, COUNT(*) AS NoOfStudents, MIN(s.RollNo) AS FromRollNo, MAX(s.RollNo) AS ToRollNo"
                + " FROM tblStudents s JOIN tblBranches b ON b.BranchId = s.BranchId WHERE s.JoiningYear = @p0 GROUP BY b.BranchId, b.BranchName ORDER BY b.BranchId", batch);
        }

        // No tables for an unknown roll number; else the student, the semesters before the current one, their subjects
        // of the student's branch and regulation, and the student's backlogs.
        public DataSet ShowDetailsToBacklogsEntry(string rollNo)
        {
            DataSet ds = DataAccess.GetDataSet("SELECT s.StudentName, c.SemesterName AS Semester, b.BranchName AS Branch, s.StudentId"
                + " FROM tblStudents s JOIN tblBranches b ON b.BranchId = s.BranchId JOIN tblSemesters c ON c.SemesterId = s.SemesterId WHERE s.RollNo = @p0;"
                + " SELECT m.SemesterName, m.SemesterId FROM tblStudents s JOIN tblSemesters c ON c.SemesterId = s.SemesterId"
                + " JOIN tblSemesters m ON m.CourseId = s.CourseId AND m.SemesterNo < c.SemesterNo WHERE s.RollNo = @p0 ORDER BY m.SemesterNo;"
                + " SELECT sb.SemesterId, sb.SubjectId, sb.Regulation, sb.SubjectName FROM tblStudents s JOIN tblSubjects sb ON sb.CourseId = s.CourseId"
                + " AND sb.BranchId = s.BranchId AND sb.Regulation = s.Regulation WHERE s.RollNo = @p0 ORDER BY sb.SubjectType DESC, sb.SubjectCode;"
                + " SELECT f.SubjectId FROM tblStudents s JOIN tblFailedStudents f ON f.StudentId = s.StudentId WHERE s.RollNo = @p0;", rollNo);
            return ds.Tables[0].Rows.Count == 0 ? new DataSet() : ds;
        }

        // Runs the page's delete SQL, then saves the rows, in one transaction.
        public string SaveStudentBacklogs(string sql, DataTable backlogs)
        {
            using (DataAccess db = new DataAccess(true))
            {
                db.Execute(sql);
                foreach (DataRow dr in backlogs.Rows)
                    db.Execute("INSERT INTO tblFailedStudents (StudentId, SubjectId, Semester, Regulation) VALUES (@p0, @p1, @p2, @p3)",
                        dr["StudentId"], (int)(short)dr["SubjectId"], (int)(short)dr["Semester"], dr["Regulation"]);
                db.Commit();
            }
            return "Backlogs saved successfully";
        }
    }
}
