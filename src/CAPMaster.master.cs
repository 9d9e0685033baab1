// Code-behind of the site's master page: the body MasterBody, whose onload the pages set, and the menu.
public partial class CAPMaster : System.Web.UI.MasterPage
{
}
