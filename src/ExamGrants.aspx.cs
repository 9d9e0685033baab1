/*
 * Backs a page that records exam grant receipts. On the first request it fills the bank dropdown
 * and sets a client onload handler. Two Ajax methods let the browser save a grant and fetch all
 * recorded grants as an HTML table. Both go through CAPStoresDAL: saving converts the date strings
 * before parsing them, and listing builds the table markup on the server.
 */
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
using System.Text;
using System.Data.SqlTypes;
using NsCAPDAL;

public partial class ExamGrants : System.Web.UI.Page
{
    /// <summary>
    /// Shared by Page_Load and saveExamGrants; FillExamGrants replaces it with a new instance
    /// before reading.
    /// </summary>
    CAPStoresDAL sdal = new CAPStoresDAL();
    protected System.Web.UI.HtmlControls.HtmlSelect drpReceivedFrom;
    protected System.Web.UI.HtmlControls.HtmlSelect drpBank;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration lets the client script call the members marked [AjaxMethod].
        Utility.RegisterTypeForAjax(typeof(ExamGrants));
        Ajax.Utility.RegisterTypeForAjax(typeof(ExamGrants));
        
        // Binding and the onload hook run only on the first request, not on postbacks.
        if (!IsPostBack)
        {
            drpBank.DataTextField = "BankName";
            drpBank.DataValueField = "BankID";
            DataTable dt = sdal.GetBanks();
            drpBank.DataSource = dt;
            drpBank.DataBind();
            // The "Select Bank" placeholder, with the value -1, is put first so that it is selected.
            drpBank.Items.Insert(0, new ListItem("Select Bank", "-1"));
            // The master page must expose a control with the id MasterBody as an
            // HtmlGenericControl, so that ExamGrantsOnLoad runs when the browser finishes loading.
            HtmlGenericControl body = ((HtmlGenericControl)Master.FindControl("MasterBody"));
            body.Attributes.Add("onload", "ExamGrantsOnLoad()");
        }
    }
    [AjaxMethod]
    public string saveExamGrants(int Amount, string DOP, string PayMethod, int BankId,string DDNo,string Branch,string DDDate,string Narration, string ReceivedFrom)
    {
        // DateConversion must return text that DateTime.Parse accepts, because both dates are
        // parsed when the insert call is built.
        DOP = General.DateConversion(DOP);
        DDDate = General.DateConversion(DDDate);
      
        StringBuilder sb = new StringBuilder();
        int id = 0;
        // If the converted DDDate is empty, the current time from ConvertUTCTimeToIndianTime is
        // stored in its place.
        string result = sdal.InsertExamGrantsDetails(Amount, DateTime.Parse(DOP), PayMethod,BankId, DDNo, Branch, (DDDate=="")?General.ConvertUTCTimeToIndianTime():DateTime.Parse(DDDate), Narration,ReceivedFrom, ref id);
        // Any non-empty text from the insert is passed straight back to the browser; the new id
        // coming back through the ref parameter is not returned.
        if (result != "")
        {
            sb.Append(result);
        }

        return sb.ToString();
    }
    
    [AjaxMethod]
    public string FillExamGrants()
    {
        StringBuilder sb = new StringBuilder();
        sdal = new CAPStoresDAL();
        DataTable dt = sdal.GetExamCellGrant();
        // The header has eight columns, matching the eight cells appended for each row below.
        sb.Append("<table width='95%' cellpadding='2' cellspacing='0' class='popupTable'><tr class='gvHeaderStyle'><td>Receipt No</td><td>Date</td><td>Received From</td><td align='right'>Amount</td><td>Mode</td><td>Bank</td><td>D.D./Cheque No</td><td>Narration</td></tr>");
        foreach (DataRow dr in dt.Rows)
        {
            // Free-text columns are HTML-encoded, RecNo and GDate are written as they are, and
            // Amount is converted to double and formatted by IndianCultureAmount.
            sb.Append("<tr><td>" + dr["RecNo"] + "</td><td>" + dr["GDate"] + "</td><td>" + HttpUtility.HtmlEncode(dr["ReceivedFrom"].ToString()) + "</td><td align='right'>" + General.IndianCultureAmount(Convert.ToDouble(dr["Amount"]), false) + "</td>");
            // PayMethod "CA" is shown as Cash and "DD" as D.D.; any other code, including an empty
            // one, is shown as Cheque.
            sb.Append("<td>" + (dr["PayMethod"].ToString() == "CA" ? "Cash" : dr["PayMethod"].ToString() == "DD" ? "D.D." : "Cheque") + "</td><td>" + HttpUtility.HtmlEncode(dr["BankName"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["DDNo"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["Narration"].ToString()) + "</td></tr>");
        }
        sb.Append("</table>");
        return sb.ToString();

    }
}
