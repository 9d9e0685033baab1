/*
 * Produces the admissions report for an academic year chosen from a batch list. Page_Load fills
 * ddlBatch on the first request, and client script later calls GetAsmissonsReport with the chosen
 * year. That method returns the whole report as HTML: one row per branch with its admission count
 * and first and last roll numbers, followed by print buttons.
 */
using System;
using System.Data;
using System.Text;
using Ajax;
using NsCAPDAL;

public partial class Examinations_rptadmissions : System.Web.UI.Page
{
    /// <summary>
    /// Each call to GetAsmissonsReport assigns a new CAPAdminDAL here.
    /// </summary>
    CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_rptadmissions));
        if (!IsPostBack)
        {
            // Fills six entries, from the current year down to five years back, newest first; the
            // year comes from General.ConvertUTCTimeToIndianTime.
            int year = General.ConvertUTCTimeToIndianTime().Year;
            for (int i = 0; i <= 5; i++)
            {
                ddlBatch.Items.Add(year.ToString());
                year--;
            }
            // The master page must provide an HtmlGenericControl with id MasterBody; ReportOnLoad
            // runs when the page loads.
            System.Web.UI.HtmlControls.HtmlGenericControl masterBody = (System.Web.UI.HtmlControls.HtmlGenericControl)Master.FindControl("MasterBody");
            masterBody.Attributes.Add("onload", "ReportOnLoad()");
        }
    }
    [Ajax.AjaxMethod]
    public string GetAsmissonsReport(int Batch)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.AdmissionsReport(Batch);
        // The heading names the academic year as Batch followed by Batch + 1.
        int yr = Batch + 1;
        sb.Append("<center><div id='tblReport' style='background-color:White'>");
        sb.Append("<table width='95%' cellspacing='0'>");
        string reportHeading = "No Of Students Admitted in the Academic Year " + Batch + " - " + yr.ToString();
        sb.Append("<tr><td align='center'>" + General.ReportHead(reportHeading) + "</td></tr>");
        sb.Append("<tr><td>");
        sb.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
        sb.Append("<tr class='reportHeading2WithBackground'><td rowspan='2' class='cellBorder'>S.No.</td>");
        sb.Append("<td rowspan='2' class='cellBorder'>Branch</td>");
        sb.Append("<td rowspan='2' class='cellBorder'>No. of students admitted</td>");
        sb.Append("<td align='center' colspan='2' valign='top' class='cellBorder'>*Roll Numbers allotted</td>");
        sb.Append("<td align='center' rowspan='2'  class='cellBorder'>Remarks</td></tr>");
        sb.Append("<tr class='reportHeading2WithBackground'><td valign='top' align='center' class='cellBorder'>From</td>");
        sb.Append("<td valign='top' align='center' class='cellBorder'>To</td></tr>");
        // A null table leaves only the header rows. Data rows are numbered from 1, and the Remarks
        // cell is left blank for hand-written notes.
        if (dt != null)
        {
            int i = 1;
            foreach (DataRow dr in dt.Rows)
            {
                sb.Append("<tr><td align='center' class='cellBorder'>" + i.ToString() + "</td>");
                sb.Append("<td align='left' class='cellBorder'>" + dr["BranchName"].ToString() + "</td>");
                sb.Append("<td align='center' class='cellBorder'>" + dr["NoOfStudents"].ToString() + "</td>");
                sb.Append("<td align='center' valign='top' class='cellBorder'>" + dr["FromRollNo"].ToString() + "</td>");
                sb.Append("<td align='center' valign='top' class='cellBorder'>" + dr["ToRollNo"].ToString() + "</td>");
                sb.Append("<td align='center'  class='cellBorder'>&nbsp;</td></tr>");
                i++;
            }
        }
        sb.Append("</table></td></tr></table>");
        sb.Append("<br/></br><div style='text-align:right' class='reportMainHeading'><b>PRINCIPAL</b></div>");
        sb.Append("</div></center>");
        // Utility buttons follow the report; cancel calls OnCancelClick.
        sb.Append(General.AppendUtilityButtons(true, "OnCancelClick()"));
        return sb.ToString();
    }
}
