// Controls of ~/Examinations/examapplication.aspx.
public partial class Examinations_examapplication
{
    protected global::CourseBranchSemester CourseBranchSemester1;
}
