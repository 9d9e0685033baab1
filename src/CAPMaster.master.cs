using System;
using System.Web.UI;
using System.Web.UI.WebControls;

// Code-behind of the site's master page: the body MasterBody, whose onload the pages set, and the menu.
public partial class CAPMaster : System.Web.UI.MasterPage
{
    // The lists bound in markup (SqlDataSource) read the same database as the data layer.
    protected void Page_Init(object sender, EventArgs e)
    {
        SetConnectionString(Page);
    }

    static void SetConnectionString(Control control)
    {
        foreach (Control child in control.Controls)
        {
            SqlDataSource source = child as SqlDataSource;
            if (source != null)
                source.ConnectionString = NsCAPDAL.DataAccess.ConnectionString;
            SetConnectionString(child);
        }
    }
}
