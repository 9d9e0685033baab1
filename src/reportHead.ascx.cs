using System;
using System.Web.UI.HtmlControls;

// Code-behind of ~/reportHead.ascx: the college's report heading for the report type RType, in divHead.
public partial class reportHead : System.Web.UI.UserControl
{
    protected HtmlGenericControl divHead;

    public string RType { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        divHead.InnerHtml = General.ReportHead(RType ?? string.Empty);
    }
}
