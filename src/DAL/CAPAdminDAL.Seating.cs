using System.Data;

namespace NsCAPDAL
{
    // Exam halls, seating plans and sitting plans. A seating plan seats one student per bench of a room
    // (NoOfRows x NoOfColumns) for an exam date and time; the time is that of the subject's timetable slot.
    public partial class CAPAdminDAL
    {
        // The flag (room type) is kept for the callers; every room is listed. Benches = rows x columns.
        public DataTable GetClassRooms(char roomType)
        {
            return DataAccess.GetTable("SELECT RoomId, RoomNo, NoOfRows * NoOfColumns AS Benches, NoOfRows AS BenchRows, NoOfColumns AS BenchColumns,"
                + " StudentsPerBench FROM tblClassRooms ORDER BY RoomNo");
        }

        public DataTable GetRegulations()
        {
            return DataAccess.GetTable("SELECT DISTINCT Regulation FROM tblRegulations ORDER BY Regulation");
        }

        // The roll numbers registered for the course, branch and semester (regular or supplementary), with the room's grid.
        public DataSet ExamSittingArrangement(int roomId, int courseId, int branchId, int semesterId, int studentsPerBench, int examId,
            ref int totalBenches, ref int totalRows, ref int totalColumns)
        {
            DataTable room = DataAccess.GetTable("SELECT NoOfRows, NoOfColumns FROM tblClassRooms WHERE RoomId = @p0", roomId);
            if (room.Rows.Count > 0)
            {
                totalRows = (int)room.Rows[0]["NoOfRows"];
                totalColumns = (int)room.Rows[0]["NoOfColumns"];
                totalBenches = totalRows * totalColumns;
            }
            return DataAccess.GetDataSet("SELECT DISTINCT st.RollNo FROM tblExamRegistrations r JOIN tblExamRegistrationSemesters rs ON rs.DayReceiptNo = r.DayReceiptNo"
                + " JOIN tblStudents st ON st.StudentId = r.StudentId WHERE r.CourseId = @p0 AND r.BranchId = @p1 AND rs.SemesterId = @p2 ORDER BY st.RollNo",
                courseId, branchId, semesterId);
        }

        // Subjects of the class written on the date (dd/mm/yyyy) by the timetable; regulation "0" or "" is any.
        public DataTable ShowSubjects(string date, int courseId, int branchId, int semesterId, string regulation)
        {
            return DataAccess.GetTable("SELECT DISTINCT s.SubjectId, s.SubjectName FROM tblExamSchedule e"
                + " JOIN tblExamScheduleSubjects es ON es.SerialNo = e.SerialNo JOIN tblSubjects s ON s.SubjectId = es.SubjectId"
                + " WHERE e.EDate = @p0::date AND s.CourseId = @p1 AND s.BranchId = @p2 AND s.SemesterId = @p3 AND (@p4 IN ('', '0') OR s.Regulation = @p4)"
                + " ORDER BY s.SubjectName", General.DateConversion(date), courseId, branchId, semesterId, regulation ?? "");
        }

        // Benches of the room (by room number) not yet taken at that date and time ("10:00 AM").
        public DataTable getBenches(string date, string time, string room)
        {
            return DataAccess.GetTable("SELECT r.NoOfRows * r.NoOfColumns - (SELECT COUNT(*) FROM tblSeatingPlan p"
                + " WHERE p.ExamDate = @p0::date AND p.ExamTime = @p1::time AND p.RoomNo = r.RoomNo) AS availablebenches"
                + " FROM tblClassRooms r WHERE r.RoomNo = @p2", General.DateConversion(date), time, room);
        }

        // Students registered for the subject who have no seat yet on the exam date.
        public DataTable getRegistrations(int courseId, int branchId, int semesterId, string regulation, int subjectId, string examDate)
        {
            return DataAccess.GetTable("SELECT DISTINCT st.RollNo, st.StudentName FROM tblExamRegistrationSubjects rs"
                + " JOIN tblExamRegistrations r ON r.DayReceiptNo = rs.DayReceiptNo JOIN tblStudents st ON st.StudentId = r.StudentId"
                + " WHERE rs.SubjectId = @p0 AND NOT EXISTS (SELECT 1 FROM tblSeatingPlan p WHERE p.ExamDate = @p1::date AND p.RollNo = st.RollNo"
                + " AND p.SubjectId = rs.SubjectId) ORDER BY st.RollNo", subjectId, General.DateConversion(examDate));
        }

        // Seats the subject's unseated registrations from fromRollNo to toRollNo on the room's free benches, column by column,
        // at the time of the subject's timetable slot on that date.
        public string insertSeatingPlan(string date, string room, int courseId, int branchId, int semesterId, string regulation, int subjectId,
            int setId, string fromRollNo, string toRollNo)
        {
            date = General.DateConversion(date);
            using (DataAccess db = new DataAccess(true))
            {
                object time = db.Scalar("SELECT e.FromTime FROM tblExamSchedule e JOIN tblExamScheduleSubjects es ON es.SerialNo = e.SerialNo"
                    + " WHERE e.EDate = @p0::date AND es.SubjectId = @p1 ORDER BY e.SerialNo LIMIT 1", date, subjectId);
                if (time == null)
                    return "Time table not entered for the subject on this date";
                const string free = "SELECT rw, cl, row_number() OVER (ORDER BY cl, rw) AS n FROM tblClassRooms r, generate_series(1, r.NoOfRows) rw,"
                    + " generate_series(1, r.NoOfColumns) cl WHERE r.RoomNo = @p1 AND NOT EXISTS (SELECT 1 FROM tblSeatingPlan p WHERE p.ExamDate = @p0::date"
                    + " AND p.ExamTime = @p2::time AND p.RoomNo = @p1 AND p.RowIndex = rw AND p.ColIndex = cl)";
                const string students = "SELECT st.RollNo, MIN(rs.ExamType) AS ExamType, row_number() OVER (ORDER BY st.RollNo) AS n"
                    + " FROM tblExamRegistrationSubjects rs JOIN tblExamRegistrations r ON r.DayReceiptNo = rs.DayReceiptNo JOIN tblStudents st ON st.StudentId = r.StudentId"
                    + " WHERE rs.SubjectId = @p3 AND st.RollNo BETWEEN @p4 AND @p5"
                    + " AND NOT EXISTS (SELECT 1 FROM tblSeatingPlan p WHERE p.ExamDate = @p0::date AND p.RollNo = st.RollNo AND p.SubjectId = rs.SubjectId)"
                    + " GROUP BY st.RollNo";
                object[] args = { date, room, time.ToString(), subjectId, fromRollNo, toRollNo, setId };
                long freeBenches = (long)db.Scalar("SELECT COUNT(*) FROM (" + free + ") f", args);
                long count = (long)db.Scalar("SELECT COUNT(*) FROM (" + students + ") s", args);
                if (count == 0)
                    return "No students to seat in the chosen range";
                if (count > freeBenches)
                    return "Only " + freeBenches + " benches are free in room " + room;
                db.Execute("INSERT INTO tblSeatingPlan (ExamDate, ExamTime, RoomNo, RowIndex, ColIndex, RollNo, SetId, SubjectId, ExamType)"
                    + " SELECT @p0::date, @p2::time, @p1, f.rw, f.cl, s.RollNo, @p6, @p3, s.ExamType FROM (" + students + ") s JOIN (" + free + ") f ON f.n = s.n", args);
                db.Commit();
                return count + " students seated in room " + room;
            }
        }

        public DataTable checkSeatingPlan(string date, string room, string regulation, int subjectId)
        {
            return DataAccess.GetTable("SELECT COUNT(*) AS found FROM tblSeatingPlan p JOIN tblSubjects s ON s.SubjectId = p.SubjectId"
                + " WHERE p.ExamDate = @p0::date AND p.RoomNo = @p1 AND p.SubjectId = @p2 AND (@p3 IN ('', '0') OR s.Regulation = @p3)",
                General.DateConversion(date), room, subjectId, regulation ?? "");
        }

        // Table 0: course, semester, exam type and subject of each seat; table 1: every bench of the room with its
        // roll number and set ("0" when empty).
        public DataSet showSeatingPlan(string date, string time, string room)
        {
            return DataAccess.GetDataSet("SELECT c.CourseName, sm.SemesterName, CASE p.ExamType WHEN 'S' THEN 'Supply' ELSE 'Regular' END AS ExamType, s.SubjectName"
                + " FROM tblSeatingPlan p JOIN tblSubjects s ON s.SubjectId = p.SubjectId JOIN tblCourses c ON c.CourseId = s.CourseId"
                + " JOIN tblSemesters sm ON sm.SemesterId = s.SemesterId WHERE p.ExamDate = @p0::date AND p.ExamTime = @p1::time AND p.RoomNo = @p2"
                + " ORDER BY p.ColIndex, p.RowIndex;"
                + " SELECT rw AS rowindex, cl AS colindex, COALESCE(p.RollNo, '0') AS rollno, COALESCE(p.SetId, 0) AS setid"
                + " FROM tblClassRooms r CROSS JOIN generate_series(1, r.NoOfRows) rw CROSS JOIN generate_series(1, r.NoOfColumns) cl"
                + " LEFT JOIN tblSeatingPlan p ON p.ExamDate = @p0::date AND p.ExamTime = @p1::time AND p.RoomNo = r.RoomNo AND p.RowIndex = rw AND p.ColIndex = cl"
                + " WHERE r.RoomNo = @p2 ORDER BY rw, cl", General.DateConversion(date), time, room);
        }

        public string deleteSeatingPlanforSubject(string date, string room, int subjectId)
        {
            int count = DataAccess.Run("DELETE FROM tblSeatingPlan WHERE ExamDate = @p0::date AND RoomNo = @p1 AND SubjectId = @p2",
                General.DateConversion(date), room, subjectId);
            return count + " seats deleted";
        }

        // Roll numbers registered for the subject, of one section (0: all).
        public DataTable GetExamRegisteredStudents(int courseId, int branchId, int semesterId, int subjectId, int sectionId)
        {
            return DataAccess.GetTable("SELECT DISTINCT st.RollNo FROM tblExamRegistrationSubjects rs"
                + " JOIN tblExamRegistrations r ON r.DayReceiptNo = rs.DayReceiptNo JOIN tblStudents st ON st.StudentId = r.StudentId WHERE rs.SubjectId = @p0 AND (@p1 = 0 OR st.SectionId = @p1) ORDER BY st.RollNo",
                subjectId, sectionId);
        }

        // Timetable slots with a subject of the branch (0: any).
        public DataTable GetExaminationScheduleData(int branchId, string fromDate, string toDate)
        {
            return DataAccess.GetTable("SELECT DISTINCT e.SerialNo AS examscheduleid, n.ExamName || ' ' || to_char(e.EDate, 'DD/MM/YYYY') || ' ' || to_char(e.FromTime, 'HH:MI AM') AS exam, e.EDate"
                + " FROM tblExamSchedule e JOIN tblExamNames n ON n.SerialNo = e.ExamId JOIN tblExamScheduleSubjects es ON es.SerialNo = e.SerialNo"
                + " JOIN tblSubjects s ON s.SubjectId = es.SubjectId WHERE @p0 = 0 OR s.BranchId = @p0 ORDER BY e.EDate, 1", branchId);
        }

        const string BranchSemesters = "SELECT b.BranchId, b.BranchCode AS Branch, sm.SemesterId, sm.SemesterName AS Semester FROM tblBranches b"
            + " JOIN tblSemesters sm ON sm.CourseId = b.CourseId WHERE b.CourseId = @p0";

        // Branch and semester pairs of the course for a student's branch.
        public DataTable GetBranchSemData(int courseId, int branchId)
        {
            return DataAccess.GetTable(BranchSemesters + " AND b.BranchId = @p1 ORDER BY b.BranchId, sm.SemesterNo", courseId, branchId);
        }

        // Branch and semester pairs of the course that the user may see: every branch, or the user's own branch when set.
        public DataTable GetUserAllowedBranches(int courseId, string userName, CAPBAL.StaffDetails staff)
        {
            return DataAccess.GetTable(BranchSemesters + " AND NOT EXISTS (SELECT 1 FROM tblUsers u WHERE u.UserName = @p1 AND u.BranchID > 0 AND u.BranchID <> b.BranchId)"
                + " ORDER BY b.BranchId, sm.SemesterNo", courseId, userName);
        }

        // One row per registered subject (subject-wise), with the columns of GetExamRegistrations; subjectCode "" is any.
        public DataTable GetExamSubjectAttendance(int courseBranchId, int branchId, int regSemester, bool regular, bool supply, bool names,
            string subjectCode, string fromDate, string toDate, char examType, bool absentOnly)
        {
            return DataAccess.GetTable("SELECT sm.SemesterName AS semester, st.RollNo AS rollno, st.StudentName AS studentname, 1 AS noofsubjects,"
                + " s.SubjectName AS subjects, rs.ExamType AS examtype FROM tblExamRegistrationSubjects rs JOIN tblExamRegistrations r ON r.DayReceiptNo = rs.DayReceiptNo JOIN tblStudents st ON st.StudentId = r.StudentId"
                + " JOIN tblSubjects s ON s.SubjectId = rs.SubjectId JOIN tblSemesters sm ON sm.SemesterId = rs.SemesterId"
                + " WHERE (@p0 = 0 OR r.BranchId = @p0) AND (@p1 <= 0 OR rs.SemesterId = @p1) AND (@p2 = '' OR s.SubjectCode = @p2)"
                + " AND r.RegDate BETWEEN @p3::date AND @p4::date AND (@p5 = 'A' OR rs.ExamType = @p5) ORDER BY s.SubjectCode, st.RollNo",
                branchId, regSemester, subjectCode ?? "", fromDate, toDate, examType);
        }
    }
}
