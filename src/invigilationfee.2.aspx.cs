using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class invigilationfee : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// This handler is wired to ddlCourse in the markup, so it must keep this signature.
    /// </summary>
    protected void ddlCourse_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
}
