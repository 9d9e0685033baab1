using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ajax;
using NsCAPStore;
using System.Text;
using System.Data.SqlTypes;
using AmountInWordsConverter;
using NsCAPDAL;

public partial class ExamGrants : System.Web.UI.Page
{
    CAPStoresDAL sdal = new CAPStoresDAL();
    protected System.Web.UI.HtmlControls.HtmlSelect drpReceivedFrom;
    protected System.Web.UI.HtmlControls.HtmlSelect drpBank;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the page's [AjaxMethod] members so the browser script can call them; the next
        // line makes the same registration again through the qualified name.
        Utility.RegisterTypeForAjax(typeof(ExamGrants));
        Ajax.Utility.RegisterTypeForAjax(typeof(ExamGrants));
        
        if (!IsPostBack)
        {
            drpBank.DataTextField = "BankName";
            drpBank.DataValueField = "BankID";
            DataTable dt = sdal.GetBanks();
            drpBank.DataSource = dt;
            drpBank.DataBind();
            // The "Select Bank" placeholder is added after DataBind, so it sits last in the list
            // rather than first, with the value -1.
            drpBank.Items.Add(new ListItem("Select Bank", "-1"));
            HtmlGenericControl div = ((HtmlGenericControl)Master.FindControl("MasterBody"));
            div.Attributes.Add("onload", "ExamGrantsOnLoad()");
        }
    }
    [AjaxMethod]
    public string saveExamGrants(int Amount, string DOP, string PayMethod, int BankId,string DDNo,string Branch,string DDDate,string Narration, string ReceivedFrom)
    {
        DOP = General.DateConversion(DOP);
        DDDate = General.DateConversion(DDDate);
      
        string result = string.Empty;
        StringBuilder strResult = new StringBuilder();
        StringBuilder sb = new StringBuilder();
        int id = 0;
        // An empty cheque/DD date falls back to the current Indian time, so DateTime.Parse is
        // never called on an empty string; an empty or malformed DOP still throws here.
        result = sdal.InsertExamGrantsDetails(Amount, DateTime.Parse(DOP), PayMethod,BankId, DDNo, Branch, (DDDate=="")?General.ConvertUTCTimeToIndianTime():DateTime.Parse(DDDate), Narration,ReceivedFrom, out id);
        // Any non-empty text from the insert is passed straight back to the browser; the new id
        // coming back through the out parameter is not returned.
        if (result != "")
        {
            sb.Append(result);
        }

        strResult.Append(sb);
        return strResult.ToString();
    }
    
    [AjaxMethod]
    public string FillExamGrants()
    {
        StringBuilder sb = new StringBuilder();
        sdal = new CAPStoresDAL();
        // The grants table is fetched, but nothing is built from it, so this call always returns
        // an empty string.
        DataTable dt = sdal.GetExamCellGrant();
        
        return sb.ToString();

    }
}
