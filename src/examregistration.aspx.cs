public partial class examregistration : System.Web.UI.Page
{
}
