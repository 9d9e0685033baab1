// General members of the seating pages.
public partial class General
{
    // The college heading of the seating arrangement.
    public static string VELTEVIOReportHead()
    {
        return ReportHead(string.Empty);
    }
}
