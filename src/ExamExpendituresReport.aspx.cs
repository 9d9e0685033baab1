/*
 * Builds an HTML report of exam cell expenditures for a date range and payment source, and returns
 * it as a string to client script through an Ajax-registered page method. Page_Load registers the
 * page for Ajax calls. It also wires the payment-source dropdown to clear the report area whenever
 * the selection changes. ShowExamExpenditureReport converts both dates, fetches rows from the data
 * layer, and emits a table with one line per expenditure and a closing total row. When no rows
 * come back, or the fetch returns null, it emits a short message instead. The "B" payment source
 * adds a grant type column, which widens the total row's label.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Ajax;
using NsCAPDAL;

public class ExamExpendituresReport : System.Web.UI.Page
{
    protected DropDownList ddlPaidFrom;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every load, including postbacks, so the client proxies for both
        // this page and the shared general methods stay available.
        Utility.RegisterTypeForAjax(typeof(ExamExpendituresReport));
        Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        // Clearing divreport on change stops a report from staying visible under a payment source
        // it was not built for.
        ddlPaidFrom.Attributes.Add("onchange", "$('#divreport').html('');ResizeIFrame();");
    }

    [AjaxMethod]
    public string ShowExamExpenditureReport(string fromdate, string todate, string paidfrom)
    {
        NsCAPDAL.CAPStoresDAL objDal = new CAPStoresDAL();
        StringBuilder strbReport = new StringBuilder();
        // The converted strings are used both for the query and for the report heading below.
        fromdate = General.DateConversion(fromdate);
        todate = General.DateConversion(todate);

        // char.Parse requires paidfrom to be exactly one character, so an empty or longer string
        // throws before any query runs. A null table is reported as a fetch error, which is
        // distinct from an empty result.
        DataTable dt = objDal.GetExamCellExpenditure(fromdate, todate, char.Parse(paidfrom));

        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                strbReport.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
                strbReport.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
                strbReport.Append("<tr><td align='center'>" + General.ReportHead("EXAM CELL EXPENDITURE REPORT FOR DATE RANGE " + HttpUtility.HtmlEncode(fromdate) + " - " + HttpUtility.HtmlEncode(todate))+ "</td></tr>");
                strbReport.Append("<tr><td valign='top'>");
                strbReport.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                strbReport.Append("<tr class='reportHeading2WithBackground'>");
                strbReport.Append("<td class='headcellBorder' align='center'>Sl.No</td>");
                // The grant type column depends on this same "B" check in the header, in each row
                // and in the total row's colspan, so all three must change together.
                if (paidfrom == "B")
                {
                    strbReport.Append("<td class='headcellBorder' align='left'>Grant Type</td>");
                }
                strbReport.Append("<td class='headcellBorder' align='center'>Date</td>");
                strbReport.Append("<td class='headcellBorder' align='right'>Amount</td>");
                strbReport.Append("<td class='headcellBorder' align='left'>Paid To</td>");
                strbReport.Append("<td class='headcellBorder' align='left'>Purpose</td>");
                strbReport.Append("</tr>");
                int sno = 1;
                // The total is summed from the same amount column that each row formats, so it
                // matches the listed amounts.
                double total = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    strbReport.Append("<tr>");
                    strbReport.Append("<td class='cellBorder' align='center'>" + sno + "</td>");
                    if (paidfrom == "B")
                    {
                        strbReport.Append("<td class='cellBorder' align='center'>" + HttpUtility.HtmlEncode(dr["GrantType"].ToString()) + "</td>");
                    }
                    strbReport.Append("<td class='cellBorder' align='center'>" + HttpUtility.HtmlEncode(dr["PaidDate"].ToString()) + "</td>");
                    strbReport.Append("<td class='cellBorder' align='right'>" + General.IndianCultureAmount(Convert.ToDouble(dr["amount"]), false) + "</td>");
                    strbReport.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["PaidTo"].ToString()) + "</td>");
                    strbReport.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["Purpose"].ToString()) + "</td>");
                    strbReport.Append("</tr>");
                    total +=Convert.ToDouble(dr["amount"]);
                    sno = sno + 1;
                }

                strbReport.Append("<tr class='reportHeading2WithBackground'>");
                // The label spans every column before Amount, so the total lands under the
                // amounts. For "B" that is three columns (Sl.No, Grant Type, Date); otherwise it
                // is two (Sl.No, Date).
                strbReport.Append("<td colspan='" + (paidfrom == "B" ? "3" : "2") + "' class='headcellBorder'>Total</td>");
                strbReport.Append("<td align='right' class='headcellBorder'>" + General.IndianCultureAmount(total, false) + "</td>");
                // This empty cell fills the Paid To and Purpose columns so the total row is as
                // wide as the data rows.
                strbReport.Append("<td class='headcellBorder' colspan='2'>&nbsp;</td>");
                strbReport.Append("</tr>");
                strbReport.Append("</table>");
                strbReport.Append("</td></tr>");                
                strbReport.Append("</table>");
                strbReport.Append("</div>");
                // The utility buttons get the same clearing script as the dropdown, so either one
                // empties the report area the same way.
                strbReport.Append("</br>" + General.AppendUtilityButtons(true, "$('#divreport').html('');ResizeIFrame();"));
            }
            else
            {
                strbReport.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            strbReport.Append("<span class='style24'>Error while getting data</span>");
        }
        return strbReport.ToString();
    }
}
