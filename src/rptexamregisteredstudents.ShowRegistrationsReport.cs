/*
 * Builds the HTML reply for an Ajax request for the exam registrations report. It takes a
 * registration semester, a branch and a date range, and ends the reply with utility buttons that
 * clear #divreport and hide #trexl.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using NsCAPBAL;


public partial class rptexamregisteredstudents : System.Web.UI.Page
{

    [Ajax.AjaxMethod()]
    public string ShowRegistrationsReport(int iregsem, int ibranch, string sfromdate, string stodate)
    {

        CAPAdminDAL objAD = new CAPAdminDAL();
        CAPBAL.CAPBAL objBAL = new CAPBAL.CAPBAL();

        DataTable dt;

        // Both dates pass through General.DateConversion before they reach the data layer.
        sfromdate = General.DateConversion(sfromdate);
        stodate = General.DateConversion(stodate);

        string errMsg = string.Empty;

        dt = objAD.GetExamRegistrations(ibranch, iregsem, sfromdate, stodate, 'A', ref errMsg);



        //------fetching all data from database
        dt = objBAL.GetTableData(General.GetInt(Session["ExaminationYearChartID"].ToString()), "CAPProductionCourse");


        StringBuilder sb = new StringBuilder();
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                // When rows exist, only a closing table tag is appended.
                sb.Append("</table>");

            }
            else
            {
                sb.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            sb.Append("<span class='style24'>Error while getting data</span>");
        }

        sb.Append("</div></br> ");
        sb.Append(General.AppendUtilityButtons(false, " $('#divreport').html(''); $('#trexl').hide();"));
        // Unlike the page's other Ajax replies, this string carries no "@count" suffix.
        return sb.ToString();
    }

}
