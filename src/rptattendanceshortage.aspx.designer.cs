// The server controls of web/Examinations/rptattendanceshortage.aspx.
public partial class Examinations_rptattendanceshortage
{
    protected global::System.Web.UI.WebControls.DropDownList ddlCourse;
    protected global::reportHead ReportHead1;
}
