// Values of the site that pages compare session values with.
public static class Constants
{
    // Session["Role"] of a signed-in student, upper case.
    public const string UserRole_Student = "STUDENT";
}
