/*
 * Serves an admin page whose script calls three Ajax methods: one builds an HTML table of
 * designations, one inserts or updates a designation, and one deletes one. Each method first
 * checks that Session holds a LevelId value. If it does not, the method returns the literal SE, so
 * client script must tell that marker apart from HTML or DAL result strings. All database work
 * goes through a CAPAdminDAL created inside the session-guarded branch of each call.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using Ajax;
using NsCAPDAL;

public class Examinations_Designations : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Reassigned at the start of each method's guarded branch, so no method depends on a value
    /// another one left behind.
    /// </summary>
    CAPAdminDAL objAdmin;

    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration exposes the AjaxMethod members below to page script and runs on every load,
        // postbacks included.
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_Designations));
    }

    #endregion

    #region Ajax Functions

    /// <summary>
    /// Builds the whole table as one string. The edit and delete flags only decide whether a row
    /// gets its icon, and both trailing cells are always emitted so the columns stay aligned with
    /// the header.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string FillDesignations(bool allowEdit, bool allowDelete)
    {
        StringBuilder sb = new StringBuilder();
        if (Session["LevelId"] != null)
        {
            objAdmin = new CAPAdminDAL();
            // A null table is reported as a database error, while a table with no rows falls
            // through and returns an empty string.
            DataTable dt = objAdmin.GetInvDesignations(0);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    sb.Append("<table width='95%' class='popupTable' cellspacing='0' cellpadding='2' id='tbldesignations'>");
                    sb.Append("<tr class='gvHeaderStyle'>");
                    sb.Append("<td align='left'>Designation</td>");
                    sb.Append("<td align='center'>Remunerated</td>");
                    sb.Append("<td align='left'>Calculation Type</td>");
                    sb.Append("<td align='right'>Min.Amount</td>");
                    sb.Append("<td align='right'>Amount Per<br>(Session/Student/Course)</td>");
                    sb.Append("<td align='center'>Apply TA</td>");
                    sb.Append("<td align='center'>Apply DA</td>");
                    sb.Append("<td></td>");
                    sb.Append("<td></td>");
                    sb.Append("</tr>");
                    foreach (DataRow row in dt.Rows)
                    {
                        sb.Append("<tr>");
                        sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(row["Designation"].ToString()) + "</td>");
                        // Convert.ToBoolean throws on DBNull, so the remunerated, applyta and
                        // applyda columns must hold values for a row to render.
                        sb.Append("<td align='left'>" + (Convert.ToBoolean(row["remunerated"]) ? "Yes" : "No") + "</td>");
                        sb.Append("<td align='left'>" + row["calculationtypedescription"].ToString() + "</td>");
                        sb.Append("<td align='left'>" + row["minimumamount"].ToString() + "</td>");
                        sb.Append("<td align='left'>" + row["amountperunit"].ToString() + "</td>");
                        sb.Append("<td align='left'>" + (Convert.ToBoolean(row["applyta"]) ? "Yes" : "No") + "</td>");
                        sb.Append("<td align='left'>" + (Convert.ToBoolean(row["applyda"]) ? "Yes" : "No") + "</td>");
                        sb.Append("<td>");
                        if (allowEdit)
                        {
                            // The name is JavaScript-escaped first and then attribute-encoded
                            // because it sits in a single-quoted JS string inside a double-quoted
                            // onclick; for example, O'Neil becomes O\'Neil before attribute
                            // encoding.
                            sb.Append("<div class='editimage' onclick=\"OnDesignationEditClick(" + row["DesigId"].ToString() + ",'" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(row["Designation"].ToString())) + "','" + row["Compensation"].ToString() + "','" + row["DType"].ToString() + "')\"></div>");
                        }
                        sb.Append("</td>");
                        sb.Append("<td>");
                        if (allowDelete)
                        {
                            // DesigId goes in as a bare numeric argument, so it must be a number.
                            sb.Append("<div class='deleteimage' onclick='OnDesignationDeleteClick(" + row["DesigId"].ToString() + ")'></div>");
                        }
                        sb.Append("</td>");
                        sb.Append("</tr>");
                    }
                    sb.Append("</table>");
                }
            }
            else
            {
                sb.Append("<span class='subMainHead'>Database error...</span>");
            }
        }
        else
        {
            // Returned when LevelId is absent; the save and delete methods return the same marker.
            sb.Append("SE");
        }
        return sb.ToString();
    }

    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string SaveDesignation(int desigId, string designation, bool remunerated, string calculationtype, string minimumamount, string amountperunit, bool applyta, bool applyda)
    {
        if (Session["LevelId"] != null)
        {
            objAdmin = new CAPAdminDAL();
            // Casing is normalised before the mode is chosen, so inserts and updates both store
            // the ToProperCase form.
            designation = General.ToProperCase(designation);
            // A desigId of 0 means a new record (mode I); any other id updates that record (mode
            // U).
            char mode = desigId == 0 ? 'I' : 'U';
            // char.Parse needs exactly one character and double.Parse uses the current culture, so
            // malformed input throws back to the Ajax caller instead of returning a string.
            return objAdmin.InsertUpdateInvDesignation(mode, desigId, designation, remunerated, char.Parse(calculationtype), double.Parse(minimumamount), double.Parse(amountperunit), applyta, applyda);
        }
        return "SE";
    }

    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string DeleteDesignation(int desigId)
    {
        if (Session["LevelId"] != null)
        {
            objAdmin = new CAPAdminDAL();
            // The DAL's result string is passed to the client unchanged.
            return objAdmin.DeleteInvDesignation(desigId);
        }
        return "SE";
    }

    #endregion
}
