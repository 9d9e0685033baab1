using System;
using System.Data;

namespace NsCAPDAL
{
    // Exam registrations (issue 6 owns them; the minimum the seating pages read until its version lands).
    public partial class CAPAdminDAL
    {
        // One row per registration (a student's subjects of one semester) dated fromDate..toDate (yyyy-MM-dd):
        // branchId 0 and regSemester -1 are any, examType 'A' is regular and supply.
        public DataTable GetExamRegistrations(int branchId, int regSemester, string fromDate, string toDate, char examType, ref string errMsg)
        {
            try
            {
                return DataAccess.GetTable("SELECT r.Amount AS amount, r.FineAmount AS fineamount, sm.SemesterName AS semester, st.RollNo AS rollno,"
                    + " st.StudentName AS studentname, COUNT(*) AS noofsubjects, string_agg(s.SubjectCode, ', ' ORDER BY s.SubjectCode) AS subjects,"
                    + " r.DayReceiptNo AS dayreceiptno, to_char(r.DOR, 'DD/MM/YYYY') AS rdate, MIN(rs.ExamType) AS examtype, r.PostedBy AS postedby,"
                    + " u.CAPFullName AS employeename, r.DOR AS dor FROM tblExamRegistrations r"
                    + " JOIN tblExamRegistrationSubjects rs ON rs.RegistrationId = r.RegistrationId JOIN tblSubjects s ON s.SubjectId = rs.SubjectId"
                    + " JOIN tblStudents st ON st.StudentId = r.StudentId JOIN tblSemesters sm ON sm.SemesterId = r.SemesterId LEFT JOIN tblUsers u ON u.UserId = r.PostedBy"
                    + " WHERE (@p0 = 0 OR r.BranchId = @p0) AND (@p1 = -1 OR r.SemesterId = @p1) AND r.DOR BETWEEN @p2::date AND @p3::date"
                    + " GROUP BY r.RegistrationId, sm.SemesterName, st.RollNo, st.StudentName, u.CAPFullName"
                    + " HAVING @p4 = 'A' OR MIN(rs.ExamType) = @p4 ORDER BY st.RollNo, r.DOR",
                    branchId, regSemester, fromDate, toDate, examType);
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
        }
    }
}
