using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using NsCAPDAL;

// Code-behind of ~/WUCCourseBranch.ascx: a course selector (client id ..._ctl02) and the branches of the chosen
// course (..._ctl03), which the control's _onWUCBodyLoad fills through CourseBranchSemester.GetBranches.
public partial class WUCCourseBranch : System.Web.UI.UserControl
{
    protected HtmlSelect ctl02, ctl03;

    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(CourseBranchSemester));
        if (IsPostBack)
            return;
        ctl02.Items.Add(new ListItem("-Select-", "0"));
        foreach (System.Data.DataRow dr in new CAPAdminDAL().GetCourses().Rows)
            ctl02.Items.Add(new ListItem(dr["CourseName"].ToString(), dr["CourseId"].ToString()));
    }
}
