/*
 * Records an exam cell grant and builds a printable receipt for it. Page_Load fills the bank list
 * and today's date on first display, and rebinds the grants grid on postback. The page type is
 * registered for Ajax so that page script can call saveExamGrants directly. saveExamGrants stores
 * the grant through the stores data layer, which hands back a receipt number by reference, and
 * returns either receipt HTML or the data layer's status text unchanged. The data layer object
 * belongs to the page instance and serves both the bank lookups and the insert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using System.Text;
using AmountInWords;
using NsCAPDAL;


public class ExamGrantsOld31July : System.Web.UI.Page
{
    protected HtmlSelect drpReceivedFrom;
    protected HtmlInputText txtDate;
    protected HtmlSelect drpBank;
    protected GridView gvResults;
    protected SqlDataSource sds;

    private CAPStoresDAL sdal = new CAPStoresDAL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before the postback check, so registration happens on first load and on postback
        // alike.
        Utility.RegisterTypeForAjax(typeof(ExamGrantsOld31July));

        if (!IsPostBack)
        {
            drpBank.DataTextField = "BankName";
            drpBank.DataValueField = "BankID";
            DataTable dt = sdal.GetBanks();
            drpBank.DataSource = dt;
            drpBank.DataBind();
            // The "Select Bank" entry, with value -1, is put first so that it is selected.
            drpBank.Items.Insert(0, new ListItem("Select Bank", "-1"));
            // The date box starts at today's date in Indian time, formatted dd/MM/yyyy.
            // saveExamGrants later runs that text through General.DateConversion before parsing
            // it.
            txtDate.Value = General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy");
             HtmlGenericControl bodytag = (HtmlGenericControl)Master.FindControl("MasterBody");
            // Hooks the page script ExamGrantsOnLoad to the master page's body onload, on first
            // display only.
            bodytag.Attributes.Add("onload", "ExamGrantsOnLoad()");
        }
        else
        {
            // "Show Grants" reads the grants again, so a grant saved since the page was shown is listed.
            gvResults.DataBind();
        }

    }

    [AjaxMethod]
    public string saveExamGrants(int Amount, string DOP, string PayMethod, int BankId, string DDNo, string Branch, string DDDate, string Narration, string ReceivedFrom)
    {
        DOP = General.DateConversion(DOP);        
        DDDate = General.DateConversion(DDDate);
        StringBuilder sbF = new StringBuilder();
        StringBuilder sb = new StringBuilder();
        int iRecNo = 0;
        // If the converted DD date is empty, the current Indian time is stored instead. The data
        // layer fills iRecNo with the receipt number and returns an empty string on success. Any
        // other text counts as failure.
        string retStatus = sdal.InsertExamGrantsDetails(Amount, DateTime.Parse(DOP), PayMethod, BankId, DDNo, Branch, DDDate == "" ? General.ConvertUTCTimeToIndianTime() : DateTime.Parse(DDDate), Narration, ReceivedFrom,ref iRecNo);
        if (retStatus == "")
        {
            sb.Append("<td style='width:332px'>");
            sb.Append("<table width='100%' cellspacing='0' cellpadding='4'>");
            sb.Append("<tr><td class='reportMainHeading' align='center' colspan='3'>" + General.CollegeName + "</td></tr>");
            sb.Append("<tr><td class='reportHeading1' align='center' colspan='3'>" + General.CollegeAddress + "</td></tr>");
            sb.Append("<tr><td class='reportHeading2' align='center' colspan='3'><u>EXAM CELL GRANT RECEIPT</u></td></tr>");
            // DOP is already the converted text from General.DateConversion, so the receipt shows
            // the date in that converted form.
            sb.Append("<tr><td align='left' class='reportHeading2'>Receipt No : " + iRecNo + " </td><td colspan='2' class='reportHeading2' align='right'>Date : <span class='reportData2'>" + HttpUtility.HtmlEncode(DOP) + "</span></td></tr>");


            // In a custom format, the commas only switch on grouping. Group sizes come from the
            // current culture, not from the comma positions. For example, 1500 prints as 1,500.00
            // under en-US.
            sb.Append("<tr ><td align='left' class='reportHeading2'>Received Amount </td><td>:</td><td class='reportData2' align='right'>Rs." + Amount.ToString("##,##,###.00") + "/- </td></tr>");
            // Any value other than U is printed as College.
            sb.Append("<tr ><td align='left' class='reportHeading2'>Received From </td><td>:</td><td class='reportData2' align='left'>" + (ReceivedFrom == "U" ? "University" : "College") + " </td></tr>");          
            sb.Append("<tr><td align='left' class='reportHeading2'>Amount in words </td><td>:</td><td class='reportData2' align='left'>Rupees "+new AmountInWords.AmountInWords().ConvertIntoWords(Amount)+"</td></tr>");
          
            // CA prints the cash line and DD prints the draft line. Any other code falls through
            // to the cheque wording, which reuses DDNo and DDDate as the cheque number and date.
            if (PayMethod == "CA")
            {
                sb.Append("<tr><td colspan='3' class='reportHeading2' align='left'>by Cash</td></tr>");
            }
            else if (PayMethod == "DD")
            {
               // The bank name comes from a fresh GetBanks table filtered on BankId, taking the
               // first matching row.
               sb.Append("<tr><td colspan='3' class='reportHeading2' align='left'>by D.D.No : <b>" + HttpUtility.HtmlEncode(DDNo) + " </b>, dated : <b>" + HttpUtility.HtmlEncode(DDDate) + "</b> drawn on <b>" + HttpUtility.HtmlEncode(sdal.GetBanks().Select("BankId = " + BankId)[0]["BankName"].ToString()) + "(" + HttpUtility.HtmlEncode(Branch) + ")</b></td></tr>");
            }
            else
            {
                 sb.Append("<tr><td colspan='3' class='reportHeading2' align='left'>by Cheque No : <b>" + HttpUtility.HtmlEncode(DDNo) + " </b>, dated : <b>" + HttpUtility.HtmlEncode(DDDate) + "</b> drawn on <b>" + HttpUtility.HtmlEncode(sdal.GetBanks().Select("BankId = " + BankId)[0]["BankName"].ToString()) + "(" + HttpUtility.HtmlEncode(Branch) + ")</b></td></tr>");
            }
            sb.Append("<tr ><td align='left' class='reportHeading2'>towards </td><td>:</td><td class='reportData2' align='left'>" + HttpUtility.HtmlEncode(Narration) + " </td></tr>");
                   
            sb.Append("<tr><td style='height:35px'>&nbsp;</td></tr>");
            sb.Append("<tr><td align='right' colspan='3' class='reportHeading1' >Thank You</td></tr>");
            sb.Append("<tr><td align='right' colspan='3' class='reportHeading1' >Accountant</td></tr>");
            sb.Append("</table>");
            sb.Append("</td>");
            // sb holds the receipt cell followed by an empty cell that draws a black right border.
            // sbF then wraps them in the tblreport div as a single-row table.
            sb.Append("<td style='border-right-color:Black;border-right-style:solid;border-right-width:1px'></td>");
            sbF.Append("<div id='tblreport'><table style='size:landscape' width='100%' cellspacing='0' cellpadding='2'><tr>");
            sbF.Append(sb.ToString());
            sbF.Append("</tr></table></div>");
        }
        else
        {
            // On failure the data layer's text is returned as it is, without the tblreport
            // wrapper.
            sbF.Append(retStatus);
        }
        return sbF.ToString();
    }
}
