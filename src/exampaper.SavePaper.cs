using System;
using System.IO;
using Ajax;

public partial class Examinations_exampaper
{
    // Saves the chosen .doc or .docx (base64) as the paper of the subject and exam, in place of the one there.
    [AjaxMethod]
    public string SavePaper(int subjectId, int examId, string fileName, string data)
    {
        string extension = Path.GetExtension(fileName).ToLowerInvariant();
        if (extension != ".doc" && extension != ".docx")
            return "Please choose a .doc or .docx file";
        string docPath = System.Web.HttpContext.Current.Server.MapPath("..//EP") + @"\P_" + subjectId + "_" + examId;
        File.Delete(docPath + ".doc");
        File.Delete(docPath + ".docx");
        File.WriteAllBytes(docPath + extension, Convert.FromBase64String(data));
        return "Question paper uploaded";
    }
}
