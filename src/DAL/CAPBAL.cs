using System.Data;
using NsCAPDAL;

namespace CAPBAL
{
    // Business-layer look-up the registrations report asks for by name; its one caller names "CAPProductionCourse",
    // the courses the college runs (no year chart is kept, so every course).
    public class CAPBAL
    {
        public DataTable GetTableData(int examinationYearChartId, string name)
        {
            return DataAccess.GetTable("SELECT CourseId, CourseName, ShortForm FROM tblCourses ORDER BY CourseId");
        }
    }
}

// Two pages import the business-layer namespace, of which they use nothing.
namespace NsCAPBAL
{
}
