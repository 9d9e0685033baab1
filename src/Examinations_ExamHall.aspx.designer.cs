/// <summary>
/// Examinations_ExamHall class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class Examinations_ExamHall {
    
    /// <summary>
    /// ctlExamHall control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::CourseBranchSemester ctlExamHall;
    
    /// <summary>
    /// ctlExamTypes control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::ExamTypes ctlExamTypes;
    
    /// <summary>
    /// ddlRoom control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddlRoom;
}
