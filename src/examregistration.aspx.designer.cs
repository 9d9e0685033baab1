    /// <summary>
    /// examregistration class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class examregistration {
        
        /// <summary>
        /// CourseBranchSemester1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::CourseBranchSemester CourseBranchSemester1;
    }
