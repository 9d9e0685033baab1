public partial class ExamGrantsReport : System.Web.UI.Page
{
}
