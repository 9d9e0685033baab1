using System;
using System.Configuration;
using System.Globalization;
using System.Text;
using System.Web;

// Shared helpers of the site that the pages call; one partial file per area, each with only the members called.
public partial class General
{
    static string Setting(string key)
    {
        return ConfigurationManager.AppSettings[key] ?? string.Empty;
    }

    public static string CollegeName { get { return Setting("CollegeName"); } }

    public static string CollegeAddress { get { return Setting("CollegeAddress"); } }

    // Dates are typed as dd/mm/yyyy in the pages; the data layer gets them as yyyy-MM-dd. An empty date stays empty.
    public static string DateConversion(string date)
    {
        if (date.Trim() == string.Empty)
            return string.Empty;
        return DateTime.ParseExact(date.Trim(), new[] { "dd/MM/yyyy", "d/M/yyyy", "dd-MM-yyyy", "d-M-yyyy", "yyyy-MM-dd" },
            CultureInfo.InvariantCulture, DateTimeStyles.None).ToString("yyyy-MM-dd");
    }

    public static DateTime ConvertUTCTimeToIndianTime()
    {
        return DateTime.UtcNow.AddHours(5.5);
    }

    public static int GetInt(string value)
    {
        int result;
        return int.TryParse(value, out result) ? result : 0;
    }

    // Amount with Indian digit grouping (12,34,567.00), with the rupee sign when asked.
    public static string IndianCultureAmount(double amount, bool withSymbol)
    {
        NumberFormatInfo format = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
        format.NumberGroupSizes = new[] { 3, 2 };
        return (withSymbol ? "Rs. " : string.Empty) + amount.ToString("N2", format);
    }

    public static string ReportHead(string title)
    {
        return ReportHead(title, new string[0], new string[0]);
    }

    // College name and address over the report title, then one line per filter and its value.
    public static string ReportHead(string title, string[] filters, string[] values)
    {
        StringBuilder sb = new StringBuilder("<table width='100%' cellpadding='2' cellspacing='0' class='reportHead'>");
        sb.Append("<tr><td align='center' class='reportMainHeading' colspan='2'>" + HttpUtility.HtmlEncode(CollegeName) + "</td></tr>");
        sb.Append("<tr><td align='center' class='reportHeading1' colspan='2'>" + HttpUtility.HtmlEncode(CollegeAddress) + "</td></tr>");
        sb.Append("<tr><td align='center' class='reportHeading2' colspan='2'><b>" + title + "</b></td></tr>");
        for (int i = 0; i < filters.Length; i++)
            sb.Append("<tr><td align='right' width='50%'><b>" + filters[i] + " :</b></td><td align='left'>" + (i < values.Length ? values[i] : string.Empty) + "</td></tr>");
        sb.Append("</table>");
        return sb.ToString();
    }

    // The buttons under a report: Print (when asked) prints the report around them, Close runs the page's script.
    public static string AppendUtilityButtons(bool showPrint, string closeScript)
    {
        StringBuilder sb = new StringBuilder("<div class='utilityButtons'>");
        if (showPrint)
            sb.Append("<input type='button' value='Print' onclick='PrintReport(this)' />&nbsp;");
        sb.Append("<input type='button' value='Close' onclick=\"" + HttpUtility.HtmlAttributeEncode(closeScript) + "\" />");
        sb.Append("</div>");
        return sb.ToString();
    }
}
