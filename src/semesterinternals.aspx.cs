using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NsCAPDAL;
using Ajax;

public partial class Examinations_semesterinternals : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Examinations_semesterinternals));
        if (!IsPostBack)
        {
            objAdmin = new CAPAdminDAL();
            DataTableCollection dtC = objAdmin.GetCourses(false);
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataSource = dtC[0];
            ddlCourse.DataBind();
            // The "-Select-" placeholder has value "0", so a course id of 0 means no course
            // chosen.
            ddlCourse.Items.Insert(0, new ListItem("-Select-", "0"));
        }
    }
}
