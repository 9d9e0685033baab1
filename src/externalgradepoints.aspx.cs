/*
 * Maintains external grade bands per course and regulation, where each band maps a percentage
 * range to points, a letter and a description. On first load the page fills the course dropdown
 * and attaches client script, so picking a course loads regulations and picking a regulation
 * refills the grade list. FillExternalGrades returns an HTML grid whose edit and delete handlers
 * are keyed on each grade id. SaveGrade and RemoveGrade pass edits straight to the data layer and
 * return its string result. Each Ajax method creates its own data access object rather than
 * relying on the one assigned in Page_Load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using Ajax;
using System.Text;
public partial class Examinations_externalgradepoints : System.Web.UI.Page
{
    /// <summary>
    /// Every method that uses this field assigns a fresh instance first, so no state is carried
    /// between calls through it.
    /// </summary>
    private CAPAdminDAL objdal;
    protected DropDownList ddlcourse;
    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on every request, not only the first, so client calls still work after
        // postbacks.
        Utility.RegisterTypeForAjax(typeof(Examinations_externalgradepoints));
        if (!IsPostBack)
        {
            objdal = new CAPAdminDAL();
            //Getting courses
            ddlcourse.DataTextField = "coursename";
            ddlcourse.DataValueField = "courseid";
            // GetCourses returns a collection, and only its first table is bound to the dropdown.
            ddlcourse.DataSource = objdal.GetCourses(false)[0];
            ddlcourse.DataBind();
            // The "-1" placeholder stands for no course chosen and sits above the bound courses.
            ddlcourse.Items.Insert(0, new ListItem("Select Course", "-1"));
            //Binding event to ddlcourse
            ddlcourse.Attributes.Add("onchange", "$('#divgrades').html('');loadRegulations(this,'divregulation','ddlregulation',false);$('#ddlregulation').change(function(){fillGrades();});");
        }
    }
    
    [AjaxMethod]
    public string FillExternalGrades(int courseid, string regulation)
    {
        StringBuilder strb = new StringBuilder();
        objdal = new CAPAdminDAL();
        DataTable dt = objdal.GetExternalGrades(courseid,regulation);
        if (dt != null)
        {
            strb.Append("<table width='90%' cellpadding='2' cellspacing='0'>");
            strb.Append("<tr><td align='center'><input type='button' class='newbuttonStyle' value='New Grade' onclick='onNewGradeClick()'/></td></tr>");
            strb.Append("</table>");
            // The New Grade button and the table shell are emitted even when there are no rows, so
            // the first grade can be added to an empty list.
            strb.Append("<table width='90%' class='popupTable' cellpadding='2' cellspacing='0' id='tblgrades'>"); 
            if (dt.Rows.Count > 0)
            {
                strb.Append("<tr class='gvHeaderStyle'>");
                strb.Append("<td>Sl.No</td>");
                strb.Append("<td>From %</td>");
                strb.Append("<td>To %</td>");
                strb.Append("<td>Points</td>");
                strb.Append("<td>Letter</td>");
                strb.Append("<td>Description</td>");
                strb.Append("<td></td>");
                strb.Append("<td></td>");
                strb.Append("</tr>");
                int sno = 1;
                foreach (DataRow dr in dt.Rows)
                {
                    // The row's name attribute holds the grade id, because the edit handler
                    // receives only the clicked element.
                    strb.Append("<tr name='" + HttpUtility.HtmlEncode(dr["gradeid"].ToString()) + "'>");
                    strb.Append("<td>" + sno + "</td>");
                    strb.Append("<td>" + HttpUtility.HtmlEncode(dr["frompercent"].ToString()) + "</td>");
                    strb.Append("<td>" + HttpUtility.HtmlEncode(dr["topercent"].ToString()) + "</td>");
                    strb.Append("<td>" + HttpUtility.HtmlEncode(dr["gradepoints"].ToString()) + "</td>");
                    strb.Append("<td>" + HttpUtility.HtmlEncode(dr["gradeletter"].ToString()) + "</td>");
                    strb.Append("<td>" + HttpUtility.HtmlEncode(dr["gradedescription"].ToString()) + "</td>");
                    strb.Append("<td><div class='editimage' onclick=\"onEditGradeClick(this)\"></div></td>");
                    // A single-row delete passes 0 with the grade id, while Delete All below
                    // passes -1 with 0, and the client handler tells the two apart by these
                    // values.
                    strb.Append("<td><div class='deleteimage' onclick=\"onDeleteGradeClick(0," + dr["gradeid"].ToString() + ")\"></div></td>");
                    strb.Append("</tr>");
                    sno = sno + 1;
                }
                strb.Append("<tr><td colspan='7' align='center'><input type='button' value='Delete All' class='buttonStyle' onclick=\"onDeleteGradeClick(-1,0)\"/></td></tr>");
            }
            strb.Append("</table>");
        }
        else
        {
            strb.Append("<span class='style24'>Sorry, database error when getting grades</span>");
        }
        return strb.ToString();
    }
    [AjaxMethod]
    public string SaveGrade(int gradeid, int courseid, string frompercent, string topercent, int gradepoints, string gradeletter, string gradedescription, string regulation)
    {
        objdal = new CAPAdminDAL();
        // Double.Parse throws on empty or non-numeric percent strings before the data layer is
        // called, and it parses using the server's current culture.
        return objdal.InsertUpdateExternalGrade(gradeid, courseid, Double.Parse(frompercent), Double.Parse(topercent), gradepoints, gradeletter, gradedescription, regulation);
    }
    [AjaxMethod]
    public string RemoveGrade(int courseid, int gradeid, string regulation)
    {
        objdal = new CAPAdminDAL();
        // The data layer takes gradeid before courseid, which is the reverse of this method's
        // parameter order.
        return objdal.DeleteExternalGrade(gradeid, courseid, regulation);
    }
}
