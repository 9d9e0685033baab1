/*
 * Backs an exam fee page with three Ajax methods for client script. ShowExamFees renders the
 * stored fees for a course, exam type, branch and semester as an HTML fragment, SaveExamFee
 * inserts or updates one fee record, and DeleteExamFee removes one by serial number. Exam type "R"
 * holds a single amount, while other types hold rows that map a range of subject counts to an
 * amount. Each method creates its own CAPAdminDAL, and the rendered rows carry their serial number
 * in markup for the Edit, Delete and Save handlers.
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

public partial class examfee : System.Web.UI.Page
{
    /// <summary>
    /// Each Ajax method assigns this field before using it, so nothing persists between calls.
    /// </summary>
    CAPAdminDAL objAdmin;
    
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on every request, postbacks included.
        Utility.RegisterTypeForAjax(typeof(examfee));
        if(!IsPostBack)
        {
            // Any change of course, branch or semester calls clearExamFeeData() in client script.
            CourseBranchSemester1.CourseMethods = "clearExamFeeData()";
            CourseBranchSemester1.BranchMethods = "clearExamFeeData()";
            CourseBranchSemester1.SemesterMethods = "clearExamFeeData()";
        }
    }

    [AjaxMethod]
    public string ShowExamFees(int courseId, string examType, int branchId, int semesterId, 
        bool allowNew, bool allowEdit, bool allowDelete)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // A negative branch id is queried as 0, and SaveExamFee applies the same clamp when it
        // stores.
        branchId = (branchId < 0) ? 0 : branchId;
        // char.Parse needs exactly one character, otherwise it throws before the DAL is called.
        DataTable dt = objAdmin.GetExamFee(courseId, char.Parse(examType),branchId,semesterId);
        if (dt != null)
        {
            double Amount = 0;
            int serNo = 0;
            // With no rows, Amount and serNo stay 0, so the "R" form shows 0 in a row named 0 with
            // no Delete button. Convert.ToInt16 throws OverflowException for a SerialNo outside
            // the Int16 range.
            if(dt.Rows.Count > 0)
            {
                Amount = Convert.ToDouble(dt.Rows[0]["TotalAmount"]);
                serNo = Convert.ToInt16(dt.Rows[0]["SerialNo"]);
            }
            // The "R" form reads only the first row and ignores any others.
            if (examType == "R")
            {
                sb.Append("<table width='50%' cellpadding='2' cellspacing='0' class='popupTable'>");
                sb.Append(string.Format("<tr name='{0}'><td align='left'>Amount</td>", serNo));
                sb.Append("<td align='left' nowrap='nowrap'>");
                sb.Append(string.Format("<input type='text' id='txtAmount' value='{0}' onkeypress='validate(event)'/>&nbsp;", Amount));
                if (allowNew)
                {
                    sb.Append("<input type='button' value='Save' class='buttonStyle' onclick='onExamFeeSaveClick(this)'/>");
                }
                // Delete is offered only for an existing record (serNo > 0) and only when
                // allowDelete is set.
                if (serNo > 0)
                {
                    if (allowDelete)
                    {
                        sb.Append(string.Format("<input type='button' value='Delete' class='buttonStyle' onclick='onExamFeeDeleteClick({0})'/>", serNo));
                    }
                }
                sb.Append("</td>");
                sb.Append("</tr>");
                sb.Append("</table>");
            }
            else
            {
                sb.Append("<table width='75%' cellpadding='2' cellspacing='0' class='popupTable'>");
                sb.Append("<tr class='gvHeaderStyle'>");
                sb.Append("<td colspan='2' align='left'>No.Of Subjects Range</td><td colspan='3'></td>");
                sb.Append("</tr>");
                sb.Append("<tr class='gvHeaderStyle'>");
                sb.Append("<td align='left'>From</td><td align='left'>To</td><td align='right'>Amount</td><td></td><td></td>");
                sb.Append("</tr>");
                foreach (DataRow r in dt.Rows)
                {
                    // The name attributes repeat SerialNo and each cell's value in the markup; the
                    // Edit handler receives the clicked element through this.
                    sb.Append("<tr name='" + r["SerialNo"].ToString() + "'>");
                    sb.Append("<td align='left' name='" + r["FromNo"].ToString() + "'>" + r["FromNo"].ToString() + "</td>");
                    sb.Append("<td align='left' name='" + r["ToNo"].ToString() + "'>" + r["ToNo"].ToString() + "</td>");
                    sb.Append("<td align='right' name='" + r["TotalAmount"].ToString() + "'>" + r["TotalAmount"].ToString() + "</td>");
                    sb.Append("<td nowrap='nowrap'>");
                    if (allowEdit)
                    {
                        sb.Append("<span class='spanLink' onclick='onExamFeeEditClick(this)' >Edit</span>");
                    }
                    sb.Append("</td>");
                    sb.Append("<td>");
                    if (allowDelete)
                    {
                        sb.Append("<span class='spanLink' onclick='onExamFeeDeleteClick(" + r["SerialNo"].ToString() + ")'>Delete</span>");
                    }
                    sb.Append("</td>");
                    sb.Append("</tr>");
                }
                if (allowNew)
                {
                    // The new-entry row is named 0, the same serial number the "R" form carries
                    // when no record exists.
                    sb.Append("<tr name='0'>");
                    sb.Append("<td align='left'><input type='text' style='width:50px' onkeypress='validate(event)'/></td>");
                    sb.Append("<td align='left'><input type='text' style='width:50px' onkeypress='validate(event)'/></td>");
                    sb.Append("<td align='right'><input type='text' style='width:100px' onkeypress='validate(event)'/></td>");
                    sb.Append("<td><span class='spanLink' onclick='onExamFeeSaveClick(this)'>Save</span></td>");
                    sb.Append("<td></td>");
                    sb.Append("</tr>");
                }
                sb.Append("</table>");
            }
        }
        else
        {
            // A null table yields this message, while an empty table still renders the headers and
            // the new-entry row.
            sb.Append("<span class='subMainHead'>Sorry, database error...</span>");
        }
        return sb.ToString();
    }

    [AjaxMethod]
    public string SaveExamFee(int serialNo, int courseId,int branchId,int semesterId,
        string examType,double totalAmount,int fromNo,int toNo)
    {
        objAdmin = new CAPAdminDAL();
        // For "S", a To of 0 becomes the From value, so fromNo 4 with toNo 0 is saved as the range
        // 4–4; other types keep toNo as given.
        if(examType=="S" && toNo==0)
        {
            toNo = fromNo;
        }
        branchId = (branchId < 0) ? 0 : branchId;
        // The DAL's string result goes back to the script unchanged.
        return objAdmin.InsertUpdateExamFee(serialNo, courseId, branchId, semesterId,
             char.Parse(examType), totalAmount, fromNo, toNo);
    }

    [AjaxMethod]
    public string DeleteExamFee(int serialNo)
    {
        objAdmin = new CAPAdminDAL();
        // The DAL's string result goes back to the script unchanged.
        return objAdmin.DeleteExamFee(serialNo);
    }
}
