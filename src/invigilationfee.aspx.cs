/*
 * Serves a page whose Ajax methods return HTML fragments or data for client script to place. One
 * flow lists the invigilation fees of a department's staff on a date, saves new and changed fees,
 * and deletes entries. A second flow lists exams for a course and branch, lists the staff free
 * during a chosen exam along with an invigilation designation for each, and posts those duties.
 * Page_Load binds the course list and wires the client handlers on the first request only. Each
 * Ajax method assigns a fresh CAPAdminDAL before use, and database text written into markup is
 * passed through Encode.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.IO;
using Ajax;
using NsCAPDAL;

public partial class invigilationfee : System.Web.UI.Page
{
    /// <summary>
    /// Created with the page and used by Page_Load; every Ajax method below replaces it with a new
    /// instance before calling it.
    /// </summary>
    CAPAdminDAL objAdmin = new CAPAdminDAL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the methods marked as Ajax methods stay
        // callable from client script.
        Utility.RegisterTypeForAjax(typeof(invigilationfee));
        if (!IsPostBack)
        {
            // Only the first table returned by GetCourses is bound, and its CourseId and
            // CourseName columns give each item's value and text.
            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataSource = objAdmin.GetCourses(false)[0];
            ddlCourse.DataBind();
            // Both lists get a '-Select-' item with value -1 at index 0; the branch list gets no
            // other items from server code, and the course list's onchange calls _fillBranches.
            ddlCourse.Items.Insert(0, new ListItem("-Select-", "-1"));
            ddlBranch.Items.Insert(0, new ListItem("-Select-", "-1"));
            ddlCourse.Attributes.Add("onchange", "_fillBranches()");
            
            // FindControl yields null if the master has no MasterBody control, and the next line
            // would then throw.
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            body.Attributes.Add("onload", "OnBodyLoad()");
        }
    }
    /// <summary>
    /// Returns an HTML table of staff for deptId on invDate, a 'No data found' span when the query
    /// gives no rows, or a database-error span when it gives null; invDate passes through
    /// General.DateConversion first.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string ShowInvigilations(int deptId,string invDate)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        invDate = General.DateConversion(invDate);
        DataTable dt = objAdmin.GetInvigilations(deptId,invDate);
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                sb.Append("<table width='90%' class='popupTable' cellspacing='0' id='tblStaff'>");
                sb.Append("<tr align='left' class='gvHeaderStyle'><td style='width:5%'></td><td style='width:15%'>Emp.Code</td>");
                sb.Append("<td style='width:30%'>Emp.Name</td><td style='width:10%' align='right'>Amount</td><td style='width:20%'>Remarks</td><td style='width:5%'></td></tr>");

                //---Selection	EmployeeId	EmployeeCode	EmployeeName	Amount	Remarks	SerialNo	
                int j = 1;
                String strChecked, strDisabled;
                int intSlNo;
                String strFee;
                foreach (DataRow dr in dt.Rows)
                {
                    strChecked = "";
                    strDisabled = "";
                    // SerialNo sets each row's state: above 0, the checkbox starts checked, the
                    // boxes are editable and a Delete link is added; 0 or below leaves the
                    // checkbox unchecked and disables the amount and remarks boxes.
                    intSlNo = Convert.ToInt32(dr["SerialNo"].ToString());
                    if (intSlNo > 0)
                    {
                        strChecked = "checked='checked'";
                    }
                    else
                    {
                        strDisabled = "disabled='disabled'";
                    }

                    // The serial number goes into the first cell's title and the employee id into
                    // the checkbox's title; j numbers the ids chk_j, txtamount_j and txtremarks_j
                    // and is passed to the click handlers.
                    sb.Append( "<tr align='left'><td title='" + intSlNo + "'>" + "<input type='checkbox' id='chk_" + j + "' title='" + Encode(dr["EmployeeId"].ToString()) + "' " + strChecked + " onclick='_onCBClick(" + j + ",this)'/></td>");
                    sb.Append("<td>" + Encode(dr["EmployeeCode"].ToString()) + "</td><td>" + Encode(dr["EmployeeName"].ToString()) + "</td>");
                    // Only an amount whose text is exactly "0" shows as an empty box; any other
                    // text, "0.00" included, is shown as it is.
                    strFee = dr["Amount"].ToString()=="0"? "" : dr["Amount"].ToString();
                    sb.Append("<td>" + "<input type='text' style='text-align:right;width:100px' id='txtamount_" + j +"' value='"+Encode(strFee)+"' "+ strDisabled +" title='"+Encode(strFee)+"'/>"+"</td>");
                    sb.Append("<td>" + "<input type='text' maxlength='100' id='txtremarks_" + j + "' value='"+Encode(dr["Remarks"].ToString()) + "' style='width:98%' "+ strDisabled +" title='"+Encode(dr["Remarks"].ToString()) + "'/>" + "</td>");
                    sb.Append("<td>");
                    if(intSlNo>0)
                    {
                        sb.Append("<span class='spanLink' onclick='_onDeleteClick(" + intSlNo + "," + j + ",this)'>Delete</span>");
                    }
                    sb.Append("</td></tr>");
                    j++;
                }
                // j starts at 1 and grows by one per row, so it exceeds 1 whenever a row was
                // written, and Save and Cancel then close the table.
                if (j > 1)
                {
                    sb.Append("<tr><td colspan='3' align='right'><input type='button' value='Save' class='buttonStyle' onclick='_onSaveClick()'/></td>");
                    sb.Append("<td colspan='2' align='left'><input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick()'/></td></tr>");
                }
                sb.Append("</table>");
            }
            else
            {
                sb.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            sb.Append("<span class='style24'>Sorry, database error</span>");
        }
        return sb.ToString();
    }
    /// <summary>
    /// Takes parallel lists from the client: employee ids and serial numbers split on commas,
    /// amounts on '|' and remarks on '~'. The loop stops one short of the id count, so the lists
    /// must end with their separator; for example, "5,7," splits into three parts and yields two
    /// entries.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string SaveInvigilations(string iDate, string strEmpId, string strSlNo, string strAmount, string strRemarks)
    {
        iDate = General.DateConversion(iDate);
        // New entries collect as rows of dt while changes to stored ones build up in sb as UPDATE
        // statements; both go to the DAL in one call at the end.
        StringBuilder sb = new StringBuilder();
        DataTable dt = new DataTable();
        //---dbo.tblInvigilations (	SerialNo,	EmployeeId,	IDate,	Amount,	Remarks)
        dt.Columns.Add("SerialNo", Type.GetType("System.Int32"));
        // SerialNo is left unset on added rows; the string values assigned below are converted to
        // these column types when set.
        dt.Columns.Add("EmployeeId", Type.GetType("System.Int16"));
        dt.Columns.Add("IDate", Type.GetType("System.DateTime"));
        dt.Columns.Add("Amount", Type.GetType("System.Single"));
        dt.Columns.Add("Remarks", Type.GetType("System.String"));

        String[] strEmpIds = strEmpId.Split(',');
        String[] strSlNos = strSlNo.Split(',');
        String[] strFees = strAmount.Split('|');
        String[] strRems = strRemarks.Split('~');
        
        for (int i = 0; i < strEmpIds.Length - 1;i++)
        {
            // A serial of "0" adds a row to dt; any other non-empty serial becomes an UPDATE of
            // that serial; an empty string skips the entry.
            if (strSlNos[i] == "0")
            {
                float amount;
                // As for an update, a fee that fails to parse (an empty box among them) skips the row.
                if (!float.TryParse(strFees[i], NumberStyles.Float, CultureInfo.InvariantCulture, out amount))
                {
                    continue;
                }
                DataRow dr = dt.NewRow();
                dr["EmployeeId"] = strEmpIds[i];
                dr["IDate"] = iDate;
                dr["Amount"] = amount;
                dr["Remarks"] = strRems[i];

                dt.Rows.Add(dr);
            }
            else if (strSlNos[i] != "")
            {
                float fee;
                int slNo;
                if (!float.TryParse(strFees[i], NumberStyles.Float, CultureInfo.InvariantCulture, out fee) || !int.TryParse(strSlNos[i], out slNo))
                {
                    continue;
                }
                // Single quotes in remarks are doubled because the text sits inside a quoted SQL
                // literal; fee and serial are written from their parsed numbers. Example: fee
                // "150.5" and serial 12 give "Set Amount=150.5 ... Where SerialNo=12;".
                string remarks = (strRems[i] ?? "").Replace("'", "''");
                sb.Append(" Update tblInvigilations Set Amount=" + fee.ToString(CultureInfo.InvariantCulture) + ",Remarks='" + remarks +"' Where SerialNo="+slNo+";");
            }
        }
        objAdmin = new CAPAdminDAL();
        // The UPDATE batch may be empty and dt may have no rows; both are passed as they stand,
        // and the DAL's string result goes back to the client.
        return objAdmin.SaveInvigilations(sb.ToString(), dt);
    }
    /// <summary>
    /// Deletes by the serial number that ShowInvigilations placed in a row's Delete link, returning
    /// the DAL's message string.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string DeleteTransaction(int serialNo)
    {
        objAdmin = new CAPAdminDAL();
        return objAdmin.DeleteInvigilationDetails(serialNo);
    }
    /// <summary>
    /// The branch table for CourseId goes back to the client script as a DataTable, not as markup.
    /// </summary>
    [Ajax.AjaxMethod()]
    public DataTable getBranches(int CourseId)
    {
        objAdmin = new CAPAdminDAL();
        return objAdmin.GetCourseBranches(CourseId);
    }

    #region "Post Duties"
    /// <summary>
    /// Lists exams as rows of radio buttons that share the name Rdb, so only one can be checked at
    /// a time; SubjectID is kept in the first cell's title and the radio's title, with the same
    /// empty and null responses as ShowInvigilations.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string ShowExams(int CourseId, int BranchId)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetExamsDetails(CourseId,BranchId);
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                sb.Append("<table width='90%' class='popupTable' cellspacing='0' id='tblExams'>");
                sb.Append("<tr align='left' class='gvHeaderStyle'><td style='width:5%'>Select</td><td style='width:15%'>Examination Date</td>");
                sb.Append("<td style='width:15%' align='left'>Day</td><td style='width:12%' align='left'>From Time</td><td style='width:12%' align='left'>To Time</td><td style='width:20%'>Semester Name</td><td style='width:25%'>Subject</td><td style='width:5%' align='left'>Duties Assigned</td><td style='width:5%'></td></tr>");

                //---Selection"	ExamDate	Day	FromTime	ToTime	SemesterName	SubjectID	SubCode	SubjectName"
                int j = 1;
                int subId;
                foreach (DataRow dr in dt.Rows)
                {
                    subId = Convert.ToInt32(dr["SubjectID"].ToString());
                    sb.Append("<tr align='left'><td title='" + subId + "'>" + "<input type='radio' name = 'Rdb' id='chk_" + j + "' title='" + Encode(dr["SubjectID"].ToString()) + "' onclick='_onRBClick(" + j + ",this)'/></td>");
                    sb.Append("<td>" + Encode(dr["ExamDate"].ToString()) + "</td><td>" + Encode(dr["Day"].ToString()) + "</td><td>" + Encode(dr["FromTime"].ToString()) + "</td>");
                    sb.Append("<td>" + Encode(dr["ToTime"].ToString()) + "</td><td>" + Encode(dr["SemesterName"].ToString()) + "</td>");
                    sb.Append("<td>" + Encode(dr["SubjectName"].ToString()) + "</td>");
                    sb.Append("<td align='center'>" + Encode(dr["DutiesAssigned"].ToString()) + "</td>");
                    sb.Append("</td></tr>");

                    j++;
                }
                sb.Append("</table>");
            }
            else
            {
                sb.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            sb.Append("<span class='style24'>Sorry, database error</span>");
        }
        return sb.ToString();
    }

    [Ajax.AjaxMethod()]
    public string ShowFreeStaff(string examDate, string fromTime, string toTime,string dAssigned,int subjectId)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // Tables[0] of the result holds the staff rows and Tables[1] the designations offered in
        // each row's drop-down.
        DataSet ds = objAdmin.GetFreeStaff(examDate, fromTime, toTime, dAssigned, subjectId);
        if (ds != null)
        {
            DataTable dtData = ds.Tables[0];
            DataTable dtDesg = ds.Tables[1];
                
            // A '-Select-' item with DesigID 0 is put first, so index 0 is the unselected state
            // that each row resets to.
            DataRow row = dtDesg.NewRow();
            row["DesigID"] = 0;
            row["Designation"] = "-Select-";
            dtDesg.Rows.InsertAt(row, 0);
            // One DropDownList is bound once and rendered once per row; only its ID, selection and
            // Enabled change between rows.
            DropDownList ddl = new DropDownList();
            ddl.DataTextField = "Designation";
            ddl.DataValueField = "DesigID";
            ddl.DataSource = dtDesg;
            ddl.DataBind();
            ddl.Enabled = false;
            String strChecked = "";
            String btnText = "Save";
            if (dtData.Rows.Count > 0)
            {
                sb.Append("<div >Staff having free time on " + Encode(examDate) + " between " + Encode(fromTime) + " and  " + Encode(toTime) + " </div>");
                sb.Append("<table width='90%' class='popupTable' cellspacing='0' id='tblStaff'>");
                sb.Append("<tr align='left' class='gvHeaderStyle'><td style='width:5%'>Select</td><td style='width:15%'>Employee Code</td>");
                sb.Append("<td style='width:12%' align='left'>Employee Name</td><td style='width:12%' align='left'>Designation</td><td style='width:20%'>Department</td><td style='width:25%'>Select Inv. Designation</td><td style='width:5%'></td></tr>");

                int j = 1;
                foreach (DataRow dr in dtData.Rows)
                {
                    // The selection and Enabled must be reset per row; otherwise an assigned row's
                    // designation and enabled state would carry into the next unassigned row's
                    // markup.
                    ddl.SelectedIndex = 0;
                    ddl.Enabled = false;
                    ddl.ID = "_ddlDesg" + j;
                    StringWriter writer = new StringWriter();
                    HtmlTextWriter html = new HtmlTextWriter(writer);

                    // An Assigned value of "Y" checks the box, selects the stored invDesignation
                    // and enables the list; it also turns the button text to Update for the whole
                    // table, since btnText is never set back.
                    if (dr["Assigned"].ToString() == "Y")
                    {
                        strChecked = "checked='checked'";
                        int desgId = Convert.ToInt32(dr["invDesignation"].ToString());
                        ddl.SelectedValue = desgId.ToString();
                        ddl.Enabled = true;
                        btnText = "Update";
                    }
                    else
                    {
                        strChecked = "";
                    }
                    sb.Append("<tr align='left'><td><input type='checkbox' id='chk1_" + j + "' " + strChecked + " title = ' " + j + "' onclick='_onCBClick(" + j + ", this)'/></td>");
                    sb.Append("<td>" + Encode(dr["EmployeeCode"].ToString()) + "</td><td>" + Encode(dr["EmployeeName"].ToString()) + "</td>");
                    sb.Append("<td>" + Encode(dr["Designation"].ToString()) + "</td>");

                    sb.Append("<td>" + Encode(dr["DepartmentName"].ToString()) + "</td>");
                    // A fresh StringWriter per row holds just this row's select markup, with its
                    // ID built from _ddlDesg and j.
                    ddl.RenderControl(html);
                    sb.Append("<td align='left'>" + html.InnerWriter.ToString() + "</td>");
                    sb.Append("</td></tr>");
                   
                    j++;
                }
                sb.Append("<tr><td></td></tr>");
                sb.Append("<tr><td colspan='6'><input type='button' value= ' " + btnText + "' class='buttonStyle' onclick='_onSaveClick()'/></td></tr>");
                sb.Append("</table>");
            }
            else
            {
                sb.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            sb.Append("<span class='style24'>Sorry, database error</span>");
        }
        return sb.ToString();
    }
    /// <summary>
    /// ecode and desig are parallel arrays from the client for the exam date and subject; they go
    /// to the DAL unchanged, and its string result is returned.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string PostInvDuties(string edate,int SubjectId, string[] ecode, int[] desig)
    {
        objAdmin = new CAPAdminDAL();
        return objAdmin.postInvDuties(edate, SubjectId, ecode, desig);
    }

    #endregion

    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void ddlCourse_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// HTML-encodes text and also turns apostrophes into &amp;#39;, since the generated markup puts
    /// values inside single-quoted attributes; null stays null, which concatenates as an empty
    /// string.
    /// </summary>
    private static string Encode(string s)
    {
        return s == null ? null : HttpUtility.HtmlEncode(s).Replace("'", "&#39;");
    }
}
