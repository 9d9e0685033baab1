/*
 * Records an exam-cell expenditure and returns a printable receipt as HTML. Page_Load exposes the
 * page's Ajax methods to client script. On the first request only, it also fills the bank list and
 * hooks the master page body's onload to ExamExpendituresLoad(). The client then calls
 * saveExamExpenditure, which stores the payment through the shared CAPStoresDAL instance. If the
 * insert succeeds it builds the receipt from the saved number and the inputs; otherwise it passes
 * the data layer's message back unchanged.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using System.Text;
using Ajax;
using NsCAPDAL;

public partial class ExamExpenditures : System.Web.UI.Page
{
    private CAPStoresDAL sdal = new CAPStoresDAL();

    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(ExamExpenditures));
        Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        if (!IsPostBack)
        {
            drpBank.DataTextField = "BankName";
            drpBank.DataValueField = "BankID";
            
            DataTable dtBanks = sdal.GetBanks();
            drpBank.DataSource = dtBanks;
            drpBank.DataBind();
            // The placeholder at index 0 carries -1, so no real BankID is selected by default.
            drpBank.Items.Insert(0, new ListItem("Select Bank", "-1"));

            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            body.Attributes.Add("onload", "ExamExpendituresLoad()");
        }
    }
  


    #region web methods

    [Ajax.AjaxMethod]
    public string saveExamExpenditure(int Amount, string DOP, string PayMethod, int BankId, string DDNo, string Branch, string DDDate, string Narration, string PaidTo, string PaidFrom)
    {
        // Both dates go through General.DateConversion before DateTime.Parse below, so they must
        // arrive in the form that method accepts. The converted DOP is also the date printed on
        // the receipt.
        DOP = General.DateConversion(DOP);
        DDDate = General.DateConversion(DDDate);

        StringBuilder sb = new StringBuilder();
        int ExpNo = 0;
        // An empty DDDate, as with a cash payment, is stored as the current time from
        // General.ConvertUTCTimeToIndianTime instead of being parsed. ExpNo is filled by the
        // insert and becomes the receipt number.
        string res = sdal.InsertExamExpenditureDetails(Amount, DateTime.Parse(DOP), PayMethod, BankId, DDNo, Branch, DDDate == "" ? General.ConvertUTCTimeToIndianTime() : DateTime.Parse(DDDate), Narration, PaidTo, PaidFrom,ref ExpNo);
        // An empty result means the insert succeeded. Any other text is treated as an error
        // message and becomes the whole response.
        if (res == "")
        {//Add Report to print
            sb.Append("<div id='tblReport' style='background-color:White;width:332px'>");
            sb.Append("<table width='95%' cellspacing='0' cellpadding='4'>");
            sb.Append("<tr><td class='reportMainHeading' align='center' colspan='3'>" + General.CollegeName + "</td></tr>");
            sb.Append("<tr><td class='reportHeading1' align='center' colspan='3'>" + General.CollegeAddress + "</td></tr>");
            sb.Append("<tr><td class='reportHeading2' align='center' colspan='3'><u>EXAMCELL EXPENDITURE</u></td></tr>");
            sb.Append("<tr><td align='left' class='reportHeading2'> No : " + ExpNo + " </td><td colspan='2' class='reportHeading2' align='right'>Date : <span class='reportData2'>" + HttpUtility.HtmlEncode(DOP) + "</span></td></tr>");
            // Commas in the pattern turn on the culture's digit grouping and ".00" always adds two
            // decimals, so 1500 shows as 1,500.00 where groups are three digits.
            sb.Append("<tr ><td align='left' class='reportHeading2'>Paid Amount </td><td>:</td><td class='reportData2' align='right'>Rs." + Amount.ToString("##,##,###.00") + "/- </td></tr>");
            sb.Append("<tr ><td align='left' class='reportHeading2'>Paid To </td><td>:</td><td class='reportData2' align='left'>" + HttpUtility.HtmlEncode(PaidTo) + " </td></tr>");

            sb.Append("<tr><td align='left' class='reportHeading2'>Amount in words </td><td>:</td><td align='left' class='reportData2'>Rupees " + new AmountInWords.AmountInWords().ConvertIntoWords(Convert.ToDecimal(Amount)) + "</td></tr>");
            
            // "CA" prints a cash line and "DD" a draft line; any other code is printed as a
            // cheque.
            if (PayMethod == "CA")
            {
                sb.Append("<tr><td colspan='3' class='reportHeading2' align='left'>by Cash</td></tr>");
            }
            else if (PayMethod == "DD")
            {
                // The bank name is found by reloading the bank list and taking the first row whose
                // BankId matches, so BankId must name an existing bank whenever this line runs.
                sb.Append("<tr><td colspan='3' class='reportHeading2' align='left'>by D.D.No : <b>" + HttpUtility.HtmlEncode(DDNo) + " </b>, dated : <b>" + HttpUtility.HtmlEncode(DDDate) + "</b> drawn on <b>" + HttpUtility.HtmlEncode(sdal.GetBanks().Select("BankId = " + BankId)[0]["BankName"].ToString()) + "(" + HttpUtility.HtmlEncode(Branch) + ")</b></td></tr>");
            }
            else
            {
                sb.Append("<tr><td colspan='3' class='reportHeading2' align='left'>by Cheque No : <b>" + HttpUtility.HtmlEncode(DDNo) + " </b>, dated : <b>" + HttpUtility.HtmlEncode(DDDate) + "</b> drawn on <b>" + HttpUtility.HtmlEncode(sdal.GetBanks().Select("BankId = " + BankId)[0]["BankName"].ToString()) + "(" + HttpUtility.HtmlEncode(Branch) + ")</b></td></tr>");
            }
            sb.Append("<tr ><td align='left' class='reportHeading2'>towards </td><td>:</td><td class='reportData2' align='left'>" + HttpUtility.HtmlEncode(Narration) + " </td></tr>");
            sb.Append("<tr><td style='height:35px'>&nbsp;</td></tr>");
            sb.Append("<tr><td align='right' colspan='3' class='reportHeading1' >...</td></tr>");
            sb.Append("<tr><td align='right' colspan='3' class='reportHeading1' >Accountant</td></tr>");

            sb.Append("</table>");
            sb.Append("</div>");
        }
        else
        {
            // On failure the data layer's message is returned as is, in place of the receipt.
            sb.Append(res);
        }

        return sb.ToString();
    }
    #endregion 
}
