/*
 * Lists exam names as an HTML table and passes edit, save and delete requests from the page's
 * script to CAPAdminDAL. FillExamNames gives each row edit and delete icons whose onclick calls
 * carry the row's SerialNo. EncodeJsArgument makes the name and type text fit inside those calls,
 * and SaveExamName and DeleteExamName receive the SerialNo back.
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

using iTextSharp.text.pdf;
using iTextSharp.text;
using NsCAPDAL;

public partial class Examinations_examnames : System.Web.UI.Page
{
    CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_examnames));
        if (!IsPostBack)
        {
            HtmlGenericControl divBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (divBody != null)
            {
                divBody.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }
    //show all Exam Names
    [Ajax.AjaxMethod()]
    public string FillExamNames()
    {
        StringBuilder sbr = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dtExams = objAdmin.GetExamNames();
        // A null table gives an empty string, so the client gets no table at all.
        if (dtExams != null)
        {
            sbr.Append("<table width='60%' class='popupTable' cellpadding='2' cellspacing='0' id='tblexams'>");
            sbr.Append("<tr class='gvHeaderStyle'>");
            sbr.Append("<td align='left'>Sl.No</td>");
            sbr.Append("<td align='left'>Exam Name</td>");
            sbr.Append("<td align='left' style='display:none'>Exam Type</td>");
            sbr.Append("<td align='center'></td>");
            sbr.Append("<td align='center'></td>");
            sbr.Append("</tr>");
            // slno is only the displayed running number; the SerialNo column is the key passed to
            // the edit and delete handlers.
            int slno=1;
            int serialNo;string examName,examType;
            foreach (DataRow drow in dtExams.Rows)
            {
                // Convert.ToInt16 throws if SerialNo is above 32767.
                serialNo = Convert.ToInt16(drow["SerialNo"]);
                examName = drow["ExamName"].ToString();
                sbr.Append("<tr align='left'><td>"+slno+"</td>");
                sbr.Append("<td>"+HttpUtility.HtmlEncode(drow["ExamName"].ToString())+"</td>");
                examType =drow["ExamType"].ToString();
                // Maps the stored one-letter code for the hidden column: D becomes Descriptive, O
                // becomes Objective, and any other value, including empty, becomes both.
                if(examType=="D")
                {
                    examType="Descriptive";
                }
                else if(examType=="O")
                {
                    examType ="Objective";
                }
                else
                {
                    examType ="Descriptive,Objective";
                }
                sbr.Append("<td style='display:none'>" + examType + "</td>");
                // The edit call gets the raw one-letter ExamType code rather than the expanded
                // text, the form SaveExamName turns back into a char.
                sbr.Append("<td><div class='editimage' onclick=\"_onEditClick(" + serialNo + ",'" + EncodeJsArgument(examName) + "','"+EncodeJsArgument(drow["ExamType"].ToString())+"')\"></div></td>");
                sbr.Append("<td><div class='deleteimage' onclick=\"_onDeleteClick(" + serialNo + ")\"></div></td>");
                sbr.Append("</tr>");
                slno++;
            }
            sbr.Append("</table>");
        }
        return sbr.ToString();
    }
    private static string EncodeJsArgument(string value)
    {
        // Backslashes are doubled first so the escapes added after them are not doubled again.
        // Quotes and line breaks are then escaped for a single-quoted script string, and the
        // result is HTML-attribute-encoded because it sits inside a double-quoted onclick. For
        // example, Term's becomes Term\'s.
        return HttpUtility.HtmlAttributeEncode(value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n"));
    }
    //Save Exam Name
    [Ajax.AjaxMethod()]
    public string SaveExamName(int serialNo,string examName,string examType)
    {
        objAdmin = new CAPAdminDAL();
        // Convert.ToChar needs examType to be exactly one character: a longer or empty string
        // throws FormatException, and null throws ArgumentNullException.
        return objAdmin.SaveExamName(serialNo,examName, Convert.ToChar(examType));
    }
    //Delete Exam Name
    [Ajax.AjaxMethod()]
    public string DeleteExamName(int serialNo)
    {
        objAdmin = new CAPAdminDAL();
        return objAdmin.DeleteExamName(serialNo);
    }
}
