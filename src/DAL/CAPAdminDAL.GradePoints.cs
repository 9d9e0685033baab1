using System.Data;

namespace NsCAPDAL
{
    // External grade bands (issue 3 owns them; written here only for the result analysis until theirs lands).
    public partial class CAPAdminDAL
    {
        public DataTable GetExternalGrades(int courseId, string regulation)
        {
            return DataAccess.GetTable("SELECT GradeId, FromPercent, ToPercent, GradePoints, GradeLetter, GradeDescription FROM tblExternalGradePoints"
                + " WHERE CourseId = @p0 AND Regulation = @p1 ORDER BY FromPercent DESC", courseId, regulation);
        }
    }
}
