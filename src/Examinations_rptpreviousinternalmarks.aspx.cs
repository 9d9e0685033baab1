/*
 * Builds an HTML report of internal marks for one semester of a course, branch, batch and section,
 * and returns it to the browser by Ajax. The DAL returns students in one table and their mark rows
 * in a second table. The distinct subjects and exams found in the mark rows set the columns: each
 * subject heading spans one cell per exam, and each student row has one cell per subject and exam
 * pair, looked up in the marks table.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using NsCAPDAL;
using Ajax;

public partial class Examinations_rptpreviousinternalmarks : System.Web.UI.Page
{
    protected global::coursebatchcontrol CourseBatchControl1;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Examinations_rptpreviousinternalmarks));
    }

    [AjaxMethod]
    public string ShowPreviousInternalMarks(int courseid,int branchid,int presentsemester,int markssemester,int batch,string reporthead,int sectionid)
    {
        StringBuilder sb = new StringBuilder();

        CAPAdminDAL objAdmin = new CAPAdminDAL();
        DataSet dsPreviousInternalMarks = objAdmin.GetPreviousInternalMarks(courseid, branchid, batch, markssemester, presentsemester,sectionid);
        // A null set or one with fewer than two tables gives the error message. Two tables with no
        // mark rows give "No data found".
        if (dsPreviousInternalMarks != null && dsPreviousInternalMarks.Tables.Count >= 2)
        {
            DataTable dtStudents = dsPreviousInternalMarks.Tables[0];
            DataTable dtSemMarks = dsPreviousInternalMarks.Tables[1];
            if (dtSemMarks.Rows.Count > 0)
            {
                // ToTable with distinct set to true keeps one row per subject or exam pair.
                // Subjects stay in the order they first appear, and the same order is used in
                // every loop below.
                DataTable dtSubjects = dtSemMarks.DefaultView.ToTable(true, "subjectid", "subjectname");
                DataTable dtExams = dtSemMarks.DefaultView.ToTable(true, "examid", "examname");

                sb.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
                sb.Append("<table width='95%' cellpadding='2' cellspacing='0'>");
                sb.Append("<tr><td align='center'>" + General.ReportHead(reporthead) + "</td></tr>");
                sb.Append("<tr><td valign='top'>");
                sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                sb.Append("<tr class='reportHeading2WithBackground'>");
                sb.Append("<td class='headcellBorder'>Sl.No</td>");
                sb.Append("<td class='headcellBorder' align='left'>Roll.No</td>");
                sb.Append("<td class='headcellBorder' align='left'>Student Name</td>");
                foreach (DataRow dr in dtSubjects.Rows)
                {
                    // colspan equals the exam count, so each subject heading sits above its exam
                    // names. For example, three subjects and two exams give six mark columns.
                    sb.Append("<td class='headcellBorder' align='center' colspan='" + dtExams.Rows.Count + "'>" + HttpUtility.HtmlEncode(dr["subjectname"].ToString()) + "</td>");
                }
                sb.Append("</tr>");

                // Exams are sorted by examid once, and this sorted order is used for both the
                // second heading row and the mark cells, so they stay aligned.
                DataRow[] drsExams = dtExams.Select(string.Empty, "examid");
                sb.Append("<tr class='reportHeading2WithBackground'>");
                sb.Append("<td colspan='3'>&nbsp;</td>");
                foreach (DataRow dr in dtSubjects.Rows)
                {
                    foreach (DataRow dre in drsExams)
                    {
                        sb.Append("<td class='headcellBorder' align='center'>" + HttpUtility.HtmlEncode(dre["examname"].ToString()) + "</td>");
                    }
                }
                sb.Append("</tr>");

                int cnt = 1;
                foreach (DataRow dr in dtStudents.Rows)
                {
                    sb.Append("<tr>");
                    sb.Append("<td class='cellBorder'>" + cnt + "</td>");
                    sb.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(dr["rollno"].ToString()) + "</td>");
                    sb.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(dr["studentname"].ToString()) + "</td>");

                    foreach (DataRow drs in dtSubjects.Rows)
                    {
                        foreach (DataRow dre in drsExams)
                        {
                            // The filter compares ids as numbers. If more than one row matches,
                            // only the first is shown.
                            DataRow[] drsMarks = dtSemMarks.Select("studentid=" + dr["studentid"].ToString() + " and subjectid=" + drs["subjectid"].ToString() + " and examid=" + dre["examid"].ToString());
                            sb.Append("<td class='cellBorder' align='center'>");
                            if (drsMarks.Length > 0)
                            {
                                // A mark of -1 is shown as "A", a mark of -2 or a missing row as a
                                // blank cell, and any other value as it is.
                                if (drsMarks[0]["marks"].ToString() != "-2")
                                {
                                    sb.Append((drsMarks[0]["marks"].ToString() == "-1") ? "A" : drsMarks[0]["marks"].ToString());
                                }
                                else
                                {
                                    sb.Append("&nbsp;");
                                }
                            }
                            else
                            {
                                sb.Append("&nbsp;");
                            }
                            sb.Append("</td>");
                        }

                    }
                    sb.Append("</tr>");
                    cnt++;
                }

                sb.Append("</table>");
                sb.Append("</td></tr>");
                sb.Append("</table>");

                sb.Append("</div>");
                // The utility buttons get a script that empties #divreport and calls ResizeIFrame.
                sb.Append("<br/>"+General.AppendUtilityButtons(true, "$('#divreport').html('');ResizeIFrame();"));
            }
            else
            {
                sb.Append("<span class='style24'>No data found !</span>");
            }
        }
        else
        {
            sb.Append("<span class='style24'>Error while getting data !</span>");
        }

        return sb.ToString();
    }
}
