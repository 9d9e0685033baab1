using System.Data;

namespace NsCAPDAL
{
    // Employees of the college, as the examination pages look them up.
    public class CAPEmpDAL
    {
        // The employees of a department (0: all). Status, level and type are kept for the callers: every employee is listed.
        public DataTable GetEmployeesListVELTEVIO(int departmentId, char status, int level, char employeeType)
        {
            return DataAccess.GetTable("SELECT EmployeeId, EmployeeName FROM tblEmployees WHERE @p0 = 0 OR DepartmentId = @p0 ORDER BY EmployeeName", departmentId);
        }
    }
}
