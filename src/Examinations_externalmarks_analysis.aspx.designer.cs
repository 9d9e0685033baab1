/// <summary>
/// Examinations_externalmarks_analysis class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class Examinations_externalmarks_analysis {
    
    /// <summary>
    /// CourseBatchControl1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::coursebatchcontrol CourseBatchControl1;
}
