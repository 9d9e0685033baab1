/*
 * Builds an exam seating-plan report as one HTML string for client script to show. On the first
 * load, Page_Load fills the room list and hooks a body onload handler. The script then calls
 * showSeatingPlan through Ajax with a date, time and room, and it asks CAPAdminDAL for a DataSet
 * with two tables. The first table supplies the exam and subject header and the second the seat
 * grid, whose row and column indexes are read as starting at 1. A roll number of "0" marks an
 * empty seat, which stays blank and is left out of the registered count.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using NsCAPDAL;
public partial class Examinations_SeatingPlanReport : System.Web.UI.Page
{
    CAPAdminDAL objAdmin;
    protected DropDownList ddlRoom;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this page type with the Ajax library so that methods marked Ajax.AjaxMethod,
        // such as showSeatingPlan, can be called from the page's script.
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_SeatingPlanReport));
        if (!IsPostBack)
        {
            objAdmin = new CAPAdminDAL();
            // Each item shows the room number as its text and carries the room's Benches value as
            // its item value.
            ddlRoom.DataTextField = "RoomNo";
            ddlRoom.DataValueField = "Benches";
            DataTable dtrooms = objAdmin.GetClassRooms('T');
            ddlRoom.DataSource = dtrooms;
            ddlRoom.DataBind();
            // If the master page's body element is found, it gets _onBodyLoad as its onload
            // handler so the page script starts when the body loads; a null result is skipped.
            HtmlGenericControl divBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (divBody != null)
            {
                divBody.Attributes.Add("onload", "_onBodyLoad()");
            }

        }
    }

    //Generate Seating Plan
    [Ajax.AjaxMethod()]
    public string showSeatingPlan( string date,string time, string room)
    {
        StringBuilder sbr = new StringBuilder();
        // Each Ajax method makes its own CAPAdminDAL instead of relying on the one set in
        // Page_Load.
        objAdmin = new CAPAdminDAL();
        DataSet dsSeatingPlan = objAdmin.showSeatingPlan( date, time, room);
        // Table 0 carries the exam description rows (course, semester, exam type, subject); table
        // 1 carries one row per seat with rowindex, colindex, rollno and setid.
        DataTable dtInformation = dsSeatingPlan.Tables[0];
        DataTable dtData = dsSeatingPlan.Tables[1];
       
        // Both tables must have rows, or only the failure message is returned. This also
        // guarantees at least one distinct exam and one distinct subject below, so the Remove
        // calls that drop the trailing comma never run on an empty string.
        if (dtInformation.Rows.Count > 0 && dtData.Rows.Count > 0)
        {
            sbr.Append("<div style='background-color:White;' id='tblReport'>");
            sbr.Append("<table width = '95%' border='0'>");
            sbr.Append("<tr><td>");
            sbr.Append(General.VELTEVIOReportHead());
            sbr.Append("</td></tr>");
            sbr.Append("<tr><td class='reportHeading1' align='center'>SEATING ARRANGMENT</td></tr>");
            sbr.Append("<tr><td align='center'>");
            sbr.Append("<table width='100%' cellspacing='0' class='cellBorder' cellpadding='2' border='0' >");
            // The slot is taken as three hours from the given start: a time of "10:00 AM" ends at
            // "01:00 PM", so timeRange reads "10:00 AM-01:00 PM". A time that cannot be parsed
            // throws here.
            DateTime dt = Convert.ToDateTime(time);
            string endTime;
            endTime = dt.AddHours(3).ToString("hh:mm tt");
            string timeRange = time + "-" + endTime;
            string examName = "";
            // ToTable with true keeps only distinct course, semester and exam-type triples, so an
            // exam with several subjects is added once. Each triple is joined as
            // course-semester-type followed by a comma.
            DataTable dtType = dtInformation.DefaultView.ToTable(true, new string[] { "CourseName", "SemesterName", "ExamType" });
            foreach (DataRow drow in dtType.Rows)
            {
                examName = examName+drow["CourseName"].ToString() + "-" + drow["SemesterName"].ToString() + "-" + drow["ExamType"].ToString()+",";
            }
            examName = examName.Remove(examName.Length - 1);
            DataTable dtSubjects = dtInformation.DefaultView.ToTable(true, new string[] { "SubjectName" });
            string subject="";
            foreach (DataRow drow in dtSubjects.Rows)
            {
                subject = subject + drow["SubjectName"].ToString() + ",";
            }
            subject = subject.Remove(subject.Length - 1);
            sbr.Append("<tr align='left'><td  class='headcellBorder'>Name of Exam</td><td  class='datacellBorder'>" + HttpUtility.HtmlEncode(examName) + "</td>");
            sbr.Append("<td class='headcellBorder' align='left'>Date</td>");
            sbr.Append("<td class='datacellBorder'>" + HttpUtility.HtmlEncode(date) + ", "+HttpUtility.HtmlEncode(timeRange)+"</td></tr>");

            sbr.Append("<tr  align='left'><td class='headcellBorder'>Subject</td><td class='datacellBorder'>" + HttpUtility.HtmlEncode(subject) + "</td>");
            sbr.Append("<td class='headcellBorder'>Hall No:</td><td class='datacellBorder'>" + HttpUtility.HtmlEncode(room) + "</td></tr>");
            sbr.Append("</table>");
            sbr.Append("</td></tr>");
            sbr.Append("<tr><td>&nbsp;</td></tr>");
            sbr.Append("<tr><td>");
            sbr.Append("<table cellspacing='1' width='100%' cellpadding='10' border='0'>");
            // The counts of distinct rowindex and colindex values set the grid size, and the loops
            // run from 1 up to those counts. They assume indexes 1, 2, 3 without gaps: rowindex
            // values 1, 2, 4 give three rows, and row 4 is never drawn.
            DataTable dtRows = dtData.DefaultView.ToTable(true, new string[] { "rowindex" });
            DataTable dtColumns = dtData.DefaultView.ToTable(true, new string[] { "colindex" });
            string rollNo="",setId="";
            int cntStudents = 0;
            for (int i = 1; i <= dtRows.Rows.Count; i++)
            {
               
              // Each grid row starts with a label cell naming the two lines of every seat box:
              // hall ticket number above set number.
              sbr.Append("<tr style='background-color:White'>");
                sbr.Append("<td align='left' class='reportHeading1' style='width:10%'>");
                sbr.Append("<table width='90%' cellspacing='0' border='0' cellpadding='2'>");
                sbr.Append("<tr><td>H.T.No :</td></tr><tr><td>Set No :</td></tr>");
                sbr.Append("</table></td>");
                for (int j = 1; j <= dtColumns.Rows.Count; j++)
                {
                    // Looks up the seat at row i, column j. A missing seat adds no cell, so that
                    // row ends up shorter than the others.
                    DataRow[] drows = dtData.Select("rowindex=" + i + " and colindex=" + j);
                    if (drows.Length >= 1)
                    {
                        rollNo = drows[0]["rollno"].ToString();
                        // A roll number of "0" is not counted and shows as a blank box; a set id
                        // of "0" shows as "-".
                        if (!rollNo.Equals("0"))
                        {
                            cntStudents++;
                        }
                        setId = drows[0]["setid"].ToString();
                        sbr.Append("<td class='reportData1' style='width:15%'>");
                        sbr.Append("<table  class='cellBorder' cellspacing='0' width='75%'  cellpadding='5'>");
                        sbr.Append("<tr><td class='cellBorder'>" + (rollNo != "0" ? HttpUtility.HtmlEncode(rollNo) : "&nbsp;") + "</td></tr>");
                        sbr.Append("<tr><td align='center' class='cellBorder' >" + (setId != "0" ? HttpUtility.HtmlEncode(setId) : "-") + "</td></tr>");
                        sbr.Append("</table>");
                        sbr.Append("</td>");
                    }
                }
                sbr.Append("</tr>");
            }            
            sbr.Append("</table>");
            sbr.Append("</td></tr>");
            sbr.Append("<tr><td>&nbsp;</td></tr>");
            sbr.Append("<tr><td>");
            sbr.Append("<table width='100%' cellspacing='0' cellpadding='2' border='0' class='cellBorder'>");
            sbr.Append("<tr style='background-color:White'>");
            // The registered figure is the count of non-empty seats in the grid; the absent and
            // present cells are left blank for writing in.
            sbr.Append("<td style='width:33%' align='left' class='headcellBorder'>No. Registered:&nbsp;" + cntStudents + "</td>");
            sbr.Append("<td style='width:33%' align='left' class='headcellBorder'>No. Absent:</td><td style='width:33%' class='headcellBorder' align='left'>No. Present:</td></tr>");
            sbr.Append("</table>");
            sbr.Append("</td></tr>");
            sbr.Append("<tr><td align='left' class='reportData1' >Note: Cross the box containing the Hall Ticket number when the candidate is absent</td></tr>");
            sbr.Append("<tr><td style='height:100px'>&nbsp;</td></tr>");
            sbr.Append("<tr><td>");
            sbr.Append("<table width='100%' border='0' class='reportData1'>");
            sbr.Append("<tr><td colspan='2' style='height:75px'>&nbsp;</td></tr>");
            sbr.Append("<tr class='reportMainHeading'><td align='left'>Signature of Invigilator</td><td align='right'>Signature of Chief Superintendent</td></tr>");
            sbr.Append("</table>");
            sbr.Append("</td></tr>");
            sbr.Append("</table>");
            sbr.Append("</div><br/>");
            // Adds the utility buttons, passing _onResetClick() as the reset handler.
            sbr.Append(General.AppendUtilityButtons(true, "_onResetClick()"));
            
        }
        else
        {
            sbr.Append("<span class='style24'> Seating plan could not be generated....</span>");
        }
     return sbr.ToString();
    }
}
