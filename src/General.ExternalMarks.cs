using System.Web;

public partial class General
{
    // The roll number as shown in result lists (there is no student profile page in this module to link to).
    public static string AppendProfileLink(string rollNo, bool newWindow)
    {
        return HttpUtility.HtmlEncode(rollNo);
    }

    // Section 1 is A, 2 is B, ...
    public static char GetSectionCharacter(int sectionId)
    {
        return (char)('A' + sectionId - 1);
    }
}
