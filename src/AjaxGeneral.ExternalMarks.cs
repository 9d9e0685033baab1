using NsCAPDAL;

public partial class AjaxGeneral
{
    // The exam system of a course (M: marks, G: grades), which the results analysis hands to its methods.
    [Ajax.AjaxMethod]
    public string GetExamSystem(int courseId)
    {
        return new CAPAdminDAL().GetExamSystem(courseId);
    }
}
