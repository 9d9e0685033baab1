// Controls of ~/CourseBatchControl.ascx that coursebatchcontrol.cs uses.
public partial class coursebatchcontrol
{
    protected global::System.Web.UI.WebControls.DropDownList ddlcourse;
    protected global::System.Web.UI.WebControls.DropDownList ddlbatch;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow trddlcourse;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow trddlbatch;
}
