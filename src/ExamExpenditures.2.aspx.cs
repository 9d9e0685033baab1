using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class ExamExpenditures : System.Web.UI.Page
{
    /// <summary>
    /// The page has no server-side logic. The dropdowns come only from the markup.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
