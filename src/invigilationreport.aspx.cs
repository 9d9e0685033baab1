/*
 * Builds an HTML report of invigilation duties and their remuneration over a date range, for a
 * whole department or for one of its staff. On the first request Page_Load fills the department
 * list and wires its change event to the client function _fillEmployees(). The employee list
 * starts with only a placeholder. getEmployees supplies a department's staff with an "-All-" entry
 * of id 0 at the top. ShowInvigilationsReport uses that 0 to choose between a department-wide
 * table with employee columns and a single-employee table. Each Ajax method creates its own
 * CAPAdminDAL rather than reusing the one made in Page_Load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using NsCAPDAL;
using Ajax;
using System.Text;
public class Examinations_invigilationreport : System.Web.UI.Page
{
    protected DropDownList ddlDepartment;
    protected DropDownList ddlEmployee;
    /// <summary>
    /// Reassigned in every method before use, so it carries no state from one call to the next.
    /// </summary>
    private CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_invigilationreport));
        if (!IsPostBack)
        {
            objAdmin = new CAPAdminDAL();
            DataTable dt = objAdmin.GetDepartments(0);
            if (dt != null)
            {
                ddlDepartment.DataTextField = "DepartmentName";
                ddlDepartment.DataValueField = "DepartmentId";
                ddlDepartment.DataSource = dt;
                ddlDepartment.DataBind();
                // The department placeholder is added only when departments were returned; the
                // employee list always gets one.
                ddlDepartment.Items.Insert(0, new ListItem("-Select-", "-1"));
            }
            ddlEmployee.Items.Insert(0, new ListItem("-Select-", "-1"));
            ddlDepartment.Attributes.Add("onchange", "_fillEmployees()");
        }
    }

    [Ajax.AjaxMethod]
    public string ShowInvigilationsReport(int deptId, int empId, string fromDate, string toDate)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();

        // Tables[0] holds the duty rows, and the first cell of Tables[1] supplies the name shown
        // in the report heading.
        DataSet ds = objAdmin.ShowInvDetails(deptId, empId, fromDate, toDate);

        // A null DataSet is reported as a database error, and an empty duty table as no data
        // found.
        if (ds != null)
        {
            DataTable dt = ds.Tables[0];

            DataTable dtName = ds.Tables[1];

            if (dt.Rows.Count > 0)
            {
                // An empId of 0 is the "-All-" entry from getEmployees. Every employee of the
                // department is listed, so employee code and name columns are added.
                if (empId == 0)
                {
                    sb.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
                    sb.Append(General.ReportHead(@"INVIGILATION DUTIES OF STAFF OF " + dtName.Rows[0][0].ToString() + "  DEPARTMENT DURING THE PERIOD BETWEEN " + fromDate + " AND " + toDate));
                    sb.Append("<table cellspacing='0' border='1' width='100%'>");
                    sb.Append("<tr class='reportHeading1'><td align='left'>Exam Date</td><td align='left'>Emp.Code</td>" +
                        "<td align='left'>Employee Name</td><td align='left'>Course</td><td align='left'>Subject</td>" +
                        "<td align='left'>Inv. Designation</td><td align='left'>Remuneration</td>");

                    // Sums Compensation over all rows, parsed from its text. Rows of 500 and 750.5
                    // give 1250.5, printed with default double formatting.
                    double total = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        total = total + Convert.ToDouble(dr["Compensation"].ToString());
                        sb.Append("<tr class='reportData1'><td align='left'>" + dr["EDate"].ToString() + "</td>");
                        sb.Append("<td align='left'>" + dr["EmployeeCode"].ToString() + "</td>");
                        sb.Append("<td align='left'>" + dr["EmployeeName"].ToString() + "</td>");
                        sb.Append("<td align='left'>" + dr["CourseName"].ToString() + "</td>");
                        sb.Append("<td align='left'>" + dr["SubjectName"].ToString() + "</td>");
                        sb.Append("<td align='left'>" + dr["Designation"].ToString() + "</td>");
                        sb.Append("<td align='left'>" + dr["Compensation"].ToString() + "</td>");
                        sb.Append("</tr>");
                    }
                    // colspan 6 covers every column before Remuneration, so the total lines up
                    // under that column.
                    sb.Append("<tr class='reportHeading2WithBackground'><td colspan='6' align='right' class='cellBorder'> " +
                        "TOTAL REMUNERATION PAYABLE: </td><td align='left' class='cellBorder'>" + total + "</td></tr></table></div>");
                }
                else
                {
                    sb.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
                    sb.Append(General.ReportHead(@"INVIGILATION DUTIES OF " + dtName.Rows[0][0].ToString() + "  DURING THE PERIOD BETWEEN " + fromDate + " AND " + toDate));
                    sb.Append("<table cellspacing='0' border='1' width='100%'>");
                    sb.Append("<tr class='reportHeading1'><td align='left'>Exam Date</td><td align='left'>Course</td>" +
                        "<td align='left'>Subject</td><td align='left'>Inv. Designation</td><td align='left'>Remuneration</td>");

                    double total = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        total = total + Convert.ToDouble(dr["Compensation"].ToString());
                        sb.Append("<tr class='reportData1'><td align='left'>" + dr["EDate"].ToString() + "</td>");
                        sb.Append("<td align='left'>" + dr["CourseName"].ToString() + "</td>");

                        sb.Append("<td align='left'>" + dr["SubjectName"].ToString() + "</td>");
                        sb.Append("<td align='left'>" + dr["Designation"].ToString() + "</td>");
                        sb.Append("<td align='left'>" + dr["Compensation"].ToString() + "</td>");
                        sb.Append("</tr>");
                    }

                    // Only four columns precede Remuneration in the single-employee table, hence
                    // colspan 4.
                    sb.Append("<tr class='reportHeading2WithBackground'><td colspan='4' align='right' class='cellBorder'>" +
                        " TOTAL REMUNERATION PAYABLE: </td><td align='left' class='cellBorder'>" + total + "</td></tr></table></div>");
                }
            }
            else
            {
                sb.Append("<span class='style24'>No data found !</span>");
            }
        }
        else
        {
            sb.Append("<span class='style24'>Sorry, database error !</span>");
        }

        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public DataTable getEmployees(int DepartmentId)
    {
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.getEmployees(DepartmentId);
        // The new row is inserted at index 0 so that "-All-" with id 0 heads the list; its other
        // columns stay empty.
        DataRow dr = dt.NewRow();
        dr["EmployeeID"] = 0;
        dr["EmployeeName"] = "-All-";
        dt.Rows.InsertAt(dr, 0);
        return dt;
    }
}
