using System;
using System.IO;
using System.Web;

// Progress letters: the college's short name and place under the principal's signature, dates, student photos.
public partial class General
{
    public static string CollegeShortName { get { return Setting("CollegeShortName"); } }

    public static string CollegePlace { get { return Setting("CollegePlace"); } }

    public static string IndianDateFormat(DateTime date)
    {
        return date.ToString("dd/MM/yyyy");
    }

    // The student's photo (~/StudentPhotos/<roll no>.jpg) as a file path, or a blank one when there is none.
    public string ReturnStudentPhotoPathPDF(string rollNo, string studentId)
    {
        string photo = HttpContext.Current.Server.MapPath("~/StudentPhotos/" + rollNo + ".jpg");
        return File.Exists(photo) ? photo : HttpContext.Current.Server.MapPath("~/collegeimages/nophoto.png");
    }
}
