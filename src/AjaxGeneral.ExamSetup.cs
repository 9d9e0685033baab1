using System.Data;
using NsCAPDAL;

public partial class AjaxGeneral
{
    // The regulations of a course, for loadRegulations in common.js.
    [Ajax.AjaxMethod]
    public DataTable GetRegulations(int courseId)
    {
        return new CAPAdminDAL().GetRegulations(courseId);
    }
}
