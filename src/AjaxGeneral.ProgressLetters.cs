using System.Data;
using NsCAPDAL;

// Progress letters: the list of students carries no address, so the page asks for each student's parents' address.
public partial class AjaxGeneral
{
    [Ajax.AjaxMethod]
    public DataTable GetParentsAddress(string rollNo)
    {
        return new CAPAdminDAL().GetParentsAddress(rollNo);
    }

    [Ajax.AjaxMethod]
    public DataTable GetBatches(int courseId)
    {
        return DataAccess.GetTable("SELECT BatchId, BatchName FROM tblBatches WHERE CourseId = @p0 ORDER BY BatchName", courseId);
    }
}
