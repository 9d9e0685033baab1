using System.Data;
using System.Globalization;

// Helpers of the exam setup pages.
public partial class General
{
    // "john smith" → "John Smith".
    public static string ToProperCase(string text)
    {
        return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(text.ToLower());
    }

    // month 1-12; fullName false gives the short form (Nov).
    public static string GetMonthName(short month, bool fullName)
    {
        DateTimeFormatInfo format = CultureInfo.InvariantCulture.DateTimeFormat;
        return fullName ? format.GetMonthName(month) : format.GetAbbreviatedMonthName(month);
    }

    // The subject types of tblSubjects.
    public static DataTable GetSubjectTypes()
    {
        DataTable types = new DataTable();
        types.Columns.Add("SubjectType", typeof(char));
        types.Columns.Add("TypeDescription", typeof(string));
        types.Rows.Add('T', "Theory");
        types.Rows.Add('L', "Lab");
        return types;
    }
}
