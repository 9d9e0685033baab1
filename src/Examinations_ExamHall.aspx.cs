/*
 * Builds an exam-hall seating chart as an HTML string. On first load the page fills the room list
 * and sets client start-up hooks. ArrangeStudents, exposed to Ajax, gets seating rows and grid
 * size from the admin data layer and lays roll numbers out in row order, bench by bench.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Examinations_ExamHall : System.Web.UI.Page
{
    #region "Class Data"
    NsCAPDAL.CAPAdminDAL admDal = new NsCAPDAL.CAPAdminDAL();
    NsCAPDAL.CAPEmpDAL edal = new NsCAPDAL.CAPEmpDAL();
    NsCAPDAL.CAPStoresDAL sdal = new NsCAPDAL.CAPStoresDAL();
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request so client script can call the Ajax method ArrangeStudents.
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_ExamHall));
        if (!IsPostBack)
        {
            ddlRoom.DataTextField = "RoomNo";
            ddlRoom.DataValueField = "RoomId";
            ddlRoom.DataSource = admDal.GetClassRooms('T');
            ddlRoom.DataBind();
            // A "0" placeholder item sits at index 0, above the bound rooms.
            ddlRoom.Items.Insert(0, new ListItem("-Room-", "0"));

            var MyBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            // The master page body runs ExamHallOnLoad when the browser loads the page.
            MyBody.Attributes.Add("onload", "ExamHallOnLoad()");

            ctlExamHall.CourseMethods = "_setCourseId()";
        }
    }

    [Ajax.AjaxMethod]
    public string ArrangeStudents(int roomid, int crseid, int brid, int semid, int examid, int stdPerBench, bool AllowPrint)
    {
        System.Text.StringBuilder StrBuilder = new System.Text.StringBuilder();
        int TotalBenches = 0, TotalRows = 0, TotalColumns = 0;
        DataSet dsExmHall;
        // The ref outputs give the grid size that drives the loops below; the DataSet rows are
        // consumed in order.
        dsExmHall = admDal.ExamSittingArrangement(roomid, crseid, brid, semid, stdPerBench, examid, ref TotalBenches, ref TotalRows, ref TotalColumns);
        string print = AllowPrint ? "<table width='100%'><tr><td align='center'><input type='button' id='btnPrint' value='Print' class='buttonStyle'></td></tr></table>" : "";
        StrBuilder.Append("<table cellpadding='2' cellspacing='2' style='width:100%' class='gvStyle'>");
        int counter = 0;
        // Each table row holds TotalColumns benches of stdPerBench cells, plus one spacer cell per
        // bench. With 2 rows, 3 columns, 2 per bench and 5 students, the method returns during the
        // last bench of the first row.
        for (int i = 0; i < TotalRows; i++)
        {
            StrBuilder.Append("<tr>");
            for (int j = 0; j < TotalColumns; j++)
            {
                for (int b = 0; b < stdPerBench; b++)
                {
                    // Rows run out before the grid does: the open row and table are closed here.
                    if (counter >= dsExmHall.Tables[0].Rows.Count)
                    {
                        StrBuilder.Append("</tr></table>" + print);
                        return StrBuilder.ToString();
                    }
                    string color = "";
                    // Cells in even-numbered columns (0, 2, …) are shaded so adjacent benches
                    // stand apart.
                    if (j % 2 == 0) color = "style='background-color:Bisque'";
                    StrBuilder.Append("<td " + color + ">" + dsExmHall.Tables[0].Rows[counter]["RollNo"].ToString() + "</td>");
                    counter++;
                }
                // An empty spacer cell follows each bench.
                StrBuilder.Append("<td>&nbsp;&nbsp;&nbsp;</td>");
            }
            StrBuilder.Append("</tr>");
        }
        StrBuilder.Append("</table>" + print);
        return StrBuilder.ToString();
    }
}
