using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public partial class Examinations_externalgradepoints : System.Web.UI.Page
{
    /// <summary>
    /// Theme must be assigned here because Web Forms rejects Page.Theme changes after PreInit.
    /// </summary>
    protected override void InitializeCulture()
    {
        // A session holding no "theme" value (new or expired) shows the page without a theme.
        if (Session["theme"] != null)
            Page.Theme = Session["theme"].ToString();
        base.InitializeCulture();
    }
}
