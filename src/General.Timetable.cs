/*
 * Renders a course's regulations as a select with id ddlRegulation. The caller's default option
 * comes first, and every value and text is encoded.
 */
using System.Data;
using System.Text;
using System.Web;
using NsCAPDAL;

public partial class General
{
    // A select of the course's regulations (id ddlRegulation), the default option first.
    public string FillRegulations(int courseId, string defaultValue, string defaultText)
    {
        StringBuilder sb = new StringBuilder("<select id='ddlRegulation'><option value='" + HttpUtility.HtmlAttributeEncode(defaultValue) + "'>" + HttpUtility.HtmlEncode(defaultText) + "</option>");
        // Each regulation supplies both the option value and its visible text.
        foreach (DataRow dr in new CAPAdminDAL().GetRegulations(courseId).Rows)
            sb.Append("<option value='" + HttpUtility.HtmlAttributeEncode(dr["Regulation"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["Regulation"].ToString()) + "</option>");
        return sb.Append("</select>").ToString();
    }
}
