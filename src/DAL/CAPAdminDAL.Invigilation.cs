using System;
using System.Data;

namespace NsCAPDAL
{
    // Invigilation: remuneration per member of staff and date, duties posted to the exams of the timetable, and
    // the report of duties. Exam dates come back and go in as dd/mm/yyyy, times as hh:mm.
    public partial class CAPAdminDAL
    {
        // Every member of staff of the department, with the remuneration row of that date (yyyy-MM-dd) if any:
        // SerialNo 0 and Amount 0 when there is none.
        public DataTable GetInvigilations(int deptId, string invDate)
        {
            return DataAccess.GetTable("SELECT COALESCE(i.SerialNo, 0) AS SerialNo, e.EmployeeId, e.EmployeeCode, e.EmployeeName,"
                + " COALESCE(i.Amount, 0) AS Amount, COALESCE(i.Remarks, '') AS Remarks FROM tblEmployees e"
                + " LEFT JOIN tblInvigilations i ON i.EmployeeId = e.EmployeeId AND i.IDate = @p1::date"
                + " WHERE e.DepartmentId = @p0 ORDER BY e.EmployeeCode", deptId, invDate);
        }

        // Runs the page's update statements and inserts the new rows in one transaction.
        public string SaveInvigilations(string updateSql, DataTable inserts)
        {
            using (DataAccess db = new DataAccess(true))
            {
                if (updateSql.Trim() != string.Empty)
                    db.Execute(updateSql);
                foreach (DataRow row in inserts.Rows)
                    db.Execute("INSERT INTO tblInvigilations (EmployeeId, IDate, Amount, Remarks) VALUES (@p0, @p1, @p2, @p3)",
                        row["EmployeeId"], row["IDate"], row["Amount"], row["Remarks"]);
                db.Commit();
            }
            return "Invigilation remuneration saved successfully";
        }

        public string DeleteInvigilationDetails(int serialNo)
        {
            DataAccess.Run("DELETE FROM tblInvigilations WHERE SerialNo = @p0", serialNo);
            return "Invigilation remuneration deleted successfully";
        }

        public DataTable GetCourseBranches(int courseId)
        {
            return DataAccess.GetTable("SELECT BranchId, BranchName FROM tblBranches WHERE CourseId = @p0 ORDER BY BranchName", courseId);
        }

        // The timetabled exams of the course and branch, one row per date and subject, with the number of staff posted.
        public DataTable GetExamsDetails(int courseId, int branchId)
        {
            return DataAccess.GetTable("SELECT DISTINCT sub.SubjectId AS SubjectID, s.EDate, to_char(s.EDate, 'DD/MM/YYYY') AS ExamDate, to_char(s.EDate, 'FMDay') AS Day,"
                + " to_char(s.FromTime, 'HH24:MI') AS FromTime, to_char(s.ToTime, 'HH24:MI') AS ToTime, sem.SemesterName, sub.SubjectName,"
                + " (SELECT count(*) FROM tblInvigilationDuties d WHERE d.EDate = s.EDate AND d.SubjectId = sub.SubjectId) AS DutiesAssigned"
                + " FROM tblExamSchedule s JOIN tblExamScheduleSubjects ss ON ss.SerialNo = s.SerialNo JOIN tblSubjects sub ON sub.SubjectId = ss.SubjectId"
                + " JOIN tblSemesters sem ON sem.SemesterId = sub.SemesterId WHERE sub.CourseId = @p0 AND sub.BranchId = @p1"
                + " ORDER BY s.EDate, FromTime, sub.SubjectName", courseId, branchId);
        }

        // Table 0: the staff posted to this exam (Assigned Y, with their invigilation designation) and the staff with
        // no duty elsewhere whose time overlaps fromTime-toTime on examDate. Table 1: the invigilation designations.
        public DataSet GetFreeStaff(string examDate, string fromTime, string toTime, string dAssigned, int subjectId)
        {
            return DataAccess.GetDataSet("SELECT CASE WHEN d.DutyId IS NULL THEN 'N' ELSE 'Y' END AS Assigned, COALESCE(d.DesigId, 0) AS invDesignation,"
                + " e.EmployeeCode, e.EmployeeName, e.Designation, dp.DepartmentName FROM tblEmployees e JOIN tblDepartments dp ON dp.DepartmentId = e.DepartmentId"
                + " LEFT JOIN tblInvigilationDuties d ON d.EmployeeId = e.EmployeeId AND d.EDate = to_date(@p0, 'DD/MM/YYYY') AND d.SubjectId = @p3"
                + " WHERE NOT EXISTS (SELECT 1 FROM tblInvigilationDuties o JOIN tblExamScheduleSubjects ss ON ss.SubjectId = o.SubjectId"
                + " JOIN tblExamSchedule s ON s.SerialNo = ss.SerialNo AND s.EDate = o.EDate"
                + " WHERE o.EmployeeId = e.EmployeeId AND o.EDate = to_date(@p0, 'DD/MM/YYYY') AND o.SubjectId <> @p3 AND s.FromTime < @p2::time AND s.ToTime > @p1::time)"
                + " ORDER BY dp.DepartmentName, e.EmployeeCode;"
                + " SELECT DesigId, Designation FROM tblInvDesignations ORDER BY DesigId", examDate, fromTime, toTime, subjectId);
        }

        // The staff posted to the exam of the subject on edate become exactly those given, each with its designation.
        public string postInvDuties(string edate, int subjectId, string[] ecode, int[] desig)
        {
            using (DataAccess db = new DataAccess(true))
            {
                db.Execute("DELETE FROM tblInvigilationDuties WHERE EDate = to_date(@p0, 'DD/MM/YYYY') AND SubjectId = @p1", edate, subjectId);
                for (int i = 0; i < ecode.Length; i++)
                    db.Execute("INSERT INTO tblInvigilationDuties (EDate, SubjectId, EmployeeId, DesigId)"
                        + " SELECT to_date(@p0, 'DD/MM/YYYY'), @p1, EmployeeId, @p3 FROM tblEmployees WHERE EmployeeCode = @p2", edate, subjectId, ecode[i], desig[i]);
                db.Commit();
            }
            return "Invigilation duties posted successfully";
        }

        public DataTable getEmployees(int departmentId)
        {
            return DataAccess.GetTable("SELECT EmployeeId, EmployeeName FROM tblEmployees WHERE DepartmentId = @p0 ORDER BY EmployeeName", departmentId);
        }

        // Table 0: the duties of the department's staff (empId 0) or of one employee between the dates (dd/mm/yyyy),
        // each paid as one unit of its designation: the amount per unit, at least the minimum; nothing when not
        // remunerated. Table 1: the department's or the employee's name.
        public DataSet ShowInvDetails(int deptId, int empId, string fromDate, string toDate)
        {
            return DataAccess.GetDataSet("SELECT CASE WHEN g.Remunerated THEN GREATEST(g.MinimumAmount, g.AmountPerUnit) ELSE 0 END AS Compensation,"
                + " to_char(d.EDate, 'DD/MM/YYYY') AS EDate, e.EmployeeCode, e.EmployeeName, c.CourseName, s.SubjectName, g.Designation"
                + " FROM tblInvigilationDuties d JOIN tblEmployees e ON e.EmployeeId = d.EmployeeId JOIN tblSubjects s ON s.SubjectId = d.SubjectId"
                + " JOIN tblCourses c ON c.CourseId = s.CourseId JOIN tblInvDesignations g ON g.DesigId = d.DesigId"
                + " WHERE e.DepartmentId = @p0 AND (@p1 = 0 OR d.EmployeeId = @p1) AND d.EDate BETWEEN to_date(@p2, 'DD/MM/YYYY') AND to_date(@p3, 'DD/MM/YYYY')"
                + " ORDER BY d.EDate, e.EmployeeCode;"
                + " SELECT CASE WHEN @p1 = 0 THEN (SELECT DepartmentName FROM tblDepartments WHERE DepartmentId = @p0)"
                + " ELSE (SELECT EmployeeName FROM tblEmployees WHERE EmployeeId = @p1) END", deptId, empId, fromDate, toDate);
        }
    }
}
