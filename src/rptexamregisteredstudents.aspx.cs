/*
 * Produces a printable summary of exam registrations for each semester and branch. On the first
 * request, Page_Load registers the Ajax type and sets the body's onload to the client function
 * ShowReport. ShowRegistredStudents reads the counts from CAPAdminDAL and returns an HTML table in
 * which each row shows regular and supplementary counts and their total, or a message when there
 * is no data.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;
using NsCAPDAL;
using System.Data;
using Ajax;

public partial class rptexamregisteredstudents : System.Web.UI.Page
{
    protected global::reportHead ReportHead1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Registration happens only on the first request; a postback does not repeat it.
            Utility.RegisterTypeForAjax(typeof(rptexamregisteredstudents));
            HtmlGenericControl div = ((HtmlGenericControl)Master.FindControl("MasterBody"));
            // The master page must provide MasterBody for the onload hook to be set.
            div.Attributes.Add("onload", "ShowReport()");
        }
    }

    [AjaxMethod]
    public string ShowRegistredStudents()
    {
        StringBuilder sb = new StringBuilder();
        CAPAdminDAL adminobj = new CAPAdminDAL();
        DataTable dt = adminobj.GetExamRegisteredStudents();
        // A null table gives "Database error", and an empty one gives "No registered students".
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                // The header has three labelled columns and a cell spanning three more, with a
                // nested table for the Regular, Supplementary and Total labels. Each data row has
                // six cells, and the Regulation cell is left blank.
                sb.Append("<center><table border='1' bordercolor='black' style='border-collapse: collapse;font-name:Verdana;font-size:12px' width:100%'>");
                sb.Append("<tr style='font-family:Arial;font-size:12px'><td style='width: 10%'>Regulation</td>");
                sb.Append("<td style='width: 15%'>Examination<br />(including Sem.)</td>");
                sb.Append("<td style='width:30%'>Branch</td>");
                sb.Append("<td colspan='3'>");
                sb.Append("<table width='100%' border='0' cellpadding='0' cellspacing='0'>");
                sb.Append("<tr><td colspan='3' align='center'>Number of students registered</td></tr>");
                sb.Append("<tr><td colspan='3'><hr /></td></tr>");
                sb.Append("<tr><td style='width:25%' align='center'>Regular</td><td style='width:20%' align='center'>Supplementary</td><td style='width:20%' align='center'>Total</td></tr>");
                sb.Append("</table></td></tr>");

                int Regular, Supplementary;
                foreach (DataRow dr in dt.Rows)
                {
                    // Both counts are parsed from text, so an empty or non-numeric value throws a
                    // FormatException. For example, 40 regular and 5 supplementary show a total of
                    // 45.
                    Regular = int.Parse(dr["Registrations"].ToString());
                    Supplementary = int.Parse(dr["SupplyRegistrations"].ToString());
                    sb.Append("<tr><td>&nbsp;</td><td align='left'>" + HttpUtility.HtmlEncode(dr["SemesterName"].ToString()) + "</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["BranchName"].ToString()) + "</td>");
                    sb.Append("<td style='width:15%' align='center'>" + Regular.ToString() + "</td>");
                    sb.Append("<td style='width:15%' align='center'>" + Supplementary.ToString() + "</td>");
                    sb.Append("<td style='width:15%' align='center'>" + Convert.ToString(Regular + Supplementary) + "</td></tr>");
                }
                sb.Append("</table></center><br /><br />");
                sb.Append("<div style='text-align:right'>PRINCIPAL</div>");
            }
            else
            {
                sb.Append("<span id='spnError' class='subMainHead'>No registered students</span>");
            }
        }
        else
        {
            sb.Append("<span id='spnError' class='subMainHead'>Database error</span>");
        }
        return sb.ToString();

    }
}
