/*
 * Builds an HTML report of exam cell grants over a date range, which the client requests through
 * an Ajax call. Page_Load registers this page and AjaxGeneral for Ajax and wires the source
 * dropdown to clear any shown report. ShowExamGrantsReport converts both dates, fetches rows
 * through CAPStoresDAL and returns markup. The markup is either a table of serial number, optional
 * source, date and amount with a total row, or a message when there is no data or the fetch
 * returns null.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using NsCAPDAL;
using System.Text;
using System.Data;
public partial class ExamGrantsReport : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(ExamGrantsReport));
        Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));

        // Changing the source clears the rendered report, so a report built for the previous
        // source is not left on screen, then resizes the hosting frame.
        ddlRecFrom.Attributes.Add("onchange", "$('#divreport').html('');ResizeIFrame();");
    }

    [Ajax.AjaxMethod]
    public string ShowExamGrantsReport(string fromdate, string todate, string receivedfrom)
    {
        StringBuilder sb = new StringBuilder();
        CAPStoresDAL sdal = new CAPStoresDAL();

        fromdate = General.DateConversion(fromdate);
        todate = General.DateConversion(todate);

        // char.Parse throws unless receivedfrom is exactly one character.
        DataTable dt = sdal.GetExamCellGrant(fromdate, todate, char.Parse(receivedfrom));

        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                sb.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
                sb.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
                // The heading shows the converted dates, not the strings the client sent.
                sb.Append("<tr><td align='center'>" + General.ReportHead("EXAM CELL GRANT REPORT FOR DATE RANGE " + fromdate + " - " + todate) + "</td></tr>");
                sb.Append("<tr><td valign='top'>");
                sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                sb.Append("<tr class='reportHeading2WithBackground'>");
                sb.Append("<td class='headcellBorder' align='center'>Sl.No</td>");
                // The "B" test here, in the row loop and in the colspan below must agree, or cells
                // shift out of their columns.
                if (receivedfrom == "B")
                {
                    sb.Append("<td class='headcellBorder' align='left'>Received From</td>");
                }
                sb.Append("<td class='headcellBorder' align='center'>Date</td>");
                sb.Append("<td class='headcellBorder' align='right'>Amount</td>");
                sb.Append("</tr>");

                int Sno = 1;
                // Total sums the raw amounts rather than the formatted text; for example, rows of
                // 100 and 250.5 give 350.5.
                double Total = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    sb.Append("<tr>");
                    sb.Append("<td class='cellBorder' align='center'>" + Sno + "</td>");
                    if (receivedfrom == "B")
                    {
                        sb.Append("<td class='cellBorder' align='center'>" + HttpUtility.HtmlEncode(dr["ReceivedFrom"].ToString()) + "</td>");
                    }
                    sb.Append("<td class='cellBorder' align='center'>" + dr["GDate"].ToString() + "</td>");
                    sb.Append("<td class='cellBorder' align='right'>" + General.IndianCultureAmount(Convert.ToDouble(dr["amount"]), false) + "</td>");
                    sb.Append("</tr>");
                    Total += Convert.ToDouble(dr["amount"]);
                    Sno += 1;
                }
                sb.Append("<tr class='reportHeading2WithBackground'>");
                // The Total label spans every column before Amount: Sl.No, Received From and Date
                // make 3 when receivedfrom is "B", otherwise 2.
                sb.Append("<td colspan='" + (receivedfrom == "B" ? "3" : "2") + "' class='headcellBorder'>Total</td>");
                sb.Append("<td align='right' class='headcellBorder'>" + General.IndianCultureAmount(Total, false) + "</td>");
                sb.Append("</tr>");
                sb.Append("</table>");
                sb.Append("</td></tr>");
                
                sb.Append("</table>");
                sb.Append("</div>");
                sb.Append("</br>" + General.AppendUtilityButtons(true, "$('#divreport').html('');ResizeIFrame();"));
            }
            else
            {
                sb.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            // A null table is reported apart from an empty one, which shows "No data found"
            // instead.
            sb.Append("<span class='style24'>Error while getting data</span>");
        }
        return sb.ToString();
    }
}
