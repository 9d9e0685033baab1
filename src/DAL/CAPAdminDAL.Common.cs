using System.Data;

namespace NsCAPDAL
{
    // Look-ups of the college that pages of many areas call.
    public partial class CAPAdminDAL
    {
        // Table 0: the courses. The flag is kept for the callers; every course is listed either way.
        public DataTableCollection GetCourses(bool flag)
        {
            return DataAccess.GetDataSet("SELECT CourseId, CourseName, ShortForm FROM tblCourses ORDER BY CourseId").Tables;
        }

        public DataTable GetCourses()
        {
            return DataAccess.GetTable("SELECT CourseId, ShortForm AS Code, CourseName FROM tblCourses ORDER BY CourseId");
        }

        public DataTable getSemesters(int courseId)
        {
            return DataAccess.GetTable("SELECT SemesterId, SemesterName, SemesterNo FROM tblSemesters WHERE CourseId = @p0 ORDER BY SemesterNo", courseId);
        }

        // departmentId 0 lists every department.
        public DataTable GetDepartments(int departmentId)
        {
            return DataAccess.GetTable("SELECT DepartmentId, DepartmentName FROM tblDepartments WHERE @p0 = 0 OR DepartmentId = @p0 ORDER BY DepartmentName", departmentId);
        }

        // Table 0: the course's branches (the name both as Branch and BranchName); table 1: its semesters.
        public DataSet GetBranches(int courseId)
        {
            return DataAccess.GetDataSet("SELECT BranchId, BranchName AS Branch, BranchName, BranchCode FROM tblBranches WHERE CourseId = @p0 ORDER BY BranchId;"
                + " SELECT SemesterId, SemesterName FROM tblSemesters WHERE CourseId = @p0 ORDER BY SemesterNo", courseId);
        }

        public DataTable GetSubjects(int courseId, int branchId, int semesterId)
        {
            return GetSubjects(courseId, branchId, semesterId, "");
        }

        // An empty regulation lists the subjects of every regulation.
        public DataTable GetSubjects(int courseId, int branchId, int semesterId, string regulation)
        {
            return DataAccess.GetTable("SELECT SubjectId, SubjectName, SubjectCode, SubjectType, Regulation, Credits FROM tblSubjects"
                + " WHERE CourseId = @p0 AND BranchId = @p1 AND SemesterId = @p2 AND (@p3 = '' OR Regulation = @p3) ORDER BY SubjectType DESC, SubjectCode",
                courseId, branchId, semesterId, regulation);
        }
    }
}
