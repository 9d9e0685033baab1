/*
 * An ASP.NET page that exposes three Ajax-callable methods for exam registration receipts. One
 * lists the receipts in a date range as an HTML table string, one returns a receipt's markup for
 * printing, and one deletes a receipt. Page_Load registers the types so client script can reach
 * these methods. Each listed row can carry print and delete buttons wired to client handlers with
 * that row's dayreceiptno. The other two methods each take a receipt number from the caller.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using System.Text;
using NsCAPDAL;
using Ajax;

/// <summary>
/// Created On  :   10-11-2009
/// Description :   Exam registration receipts maintanance
/// </summary>

public class Examinations_examoldreceipt : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registering on each load lets client script call the [AjaxMethod] members of this page
        // and of AjaxGeneral.
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_examoldreceipt));
        Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
    }

    [AjaxMethod()]
    public string GetDayRegistrations(string fromdate, string todate, bool allowprint, bool allowdelete)
    {
        StringBuilder strB = new StringBuilder();
        CAPAdminDAL objAdmin = new CAPAdminDAL();
        // Both dates pass through General.DateConversion before the query, and the 'A' argument is
        // passed as it stands.
        fromdate = General.DateConversion(fromdate);
        todate = General.DateConversion(todate);
        DataSet ds = objAdmin.GetExamRegisteredStudents(fromdate, todate,'A');
        // A null DataSet yields the database error message, while an empty first table yields "No
        // data found"; either way the caller gets a string.
        if (ds != null)
        {
            DataTable dt = ds.Tables[0];
            if (dt.Rows.Count > 0)
            {
                strB.Append("<table width='100%' cellspacing='0' cellpadding='2' class='popupTable' id='tblexamreceipts'>");
                strB.Append("<tr class='gvHeaderStyle'>");
                strB.Append("<td align='center'>S.No</td>");
                strB.Append("<td align='center'>Receipt.No</td>");
                strB.Append("<td align='center'>Date</td>");
                strB.Append("<td align='left'>Roll.No</td>");
                strB.Append("<td align='left'>Student Name</td>");
                strB.Append("<td align='right'>Amount</td>");
                strB.Append("<td align='right'>Posted By</td>");
                strB.Append("<td></td>");
                strB.Append("<td></td>");
                strB.Append("</tr>");
                // The serial number is a running 1-based count independent of the receipt number,
                // so the third row shows 3 whatever its dayreceiptno is.
                int sno = 1;
                foreach (DataRow dr in dt.Rows)
                {
                    strB.Append("<tr>");
                    strB.Append("<td align='center'>" + sno + "</td>");
                    strB.Append("<td align='center'>" + dr["dayreceiptno"].ToString() + "</td>");
                    strB.Append("<td align='center'>" + dr["dor"].ToString() + "</td>");
                    // Roll number, student name and employee name are HTML-encoded, while the
                    // receipt number, date and amount are written as returned.
                    strB.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["rollno"].ToString()) + "</td>");
                    strB.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["studentname"].ToString()) + "</td>");
                    strB.Append("<td align='right'>" + dr["receiptamount"].ToString() + "</td>");
                    strB.Append("<td align='right'>" + HttpUtility.HtmlEncode(dr["employeename"].ToString()) + "</td>");
                    // Both action cells are written for every row so the columns line up with the
                    // header; only the div inside depends on allowprint or allowdelete.
                    strB.Append("<td align='center'>");
                    if (allowprint)
                        strB.Append("<div class='printimage' onclick='onReceiptPrintClick(" + dr["dayreceiptno"].ToString() + ")'></div>");
                    strB.Append("</td>");
                    strB.Append("<td align='center'>");
                    if (allowdelete)
                        strB.Append("<div class='deleteimage' onclick='onReceiptDeleteClick(" + dr["dayreceiptno"].ToString() + ")'></div>");
                    strB.Append("</td>");
                    strB.Append("</tr>");
                    sno = sno + 1;
                }
                strB.Append("</table>");
            }
            else
                strB.Append("<span class='style24'>No data found</span>");
        }
        else
            strB.Append("<span class='style24'>Sorry, database error !</span>");
        return strB.ToString();
    }

    [AjaxMethod()]
    public string PrintReceipt(string receiptNo)
    {
        StringBuilder strB = new StringBuilder();
        // The wrapper starts hidden with a fixed size in millimetres and horizontal scrolling.
        strB.Append("<div id='tblReport' style='background-color:White;display:none;width:300mm;height:275mm;overflow-x:scroll'>");
        // Convert.ToInt32 throws FormatException on non-numeric text and turns null into 0; 'S' is
        // passed as it stands.
        strB.Append(General.GenerateExamFeeReceipt(Convert.ToInt32(receiptNo), 'S'));
        strB.Append("</div>");
        return strB.ToString();
    }

    [AjaxMethod()]
    public string DeleteReceipt(int receiptNo)
    {
        CAPAdminDAL objAdmin = new CAPAdminDAL();
        // The DAL's string result goes back to the Ajax caller unchanged.
        return objAdmin.DeleteExamRegistrationReceipt(receiptNo);
    }
}
