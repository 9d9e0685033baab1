/*
 * Streams, as an attachment, the file whose full path an earlier page stored in the session under
 * "filename". Read-only session access is enough, since the handler only reads that key.
 */
using System.IO;
using System.Web;
using System.Web.SessionState;

// ~/Examinations/DownloadFile.ashx: sends the file that a page wrote and named in Session["filename"] (the result PDF).
public class DownloadFile : IHttpHandler, IReadOnlySessionState
{
    public bool IsReusable { get { return true; } }

    public void ProcessRequest(HttpContext context)
    {
        string fileName = context.Session["filename"] as string;
        // A missing key, a value that is not a string, or a path whose file no longer exists all
        // get a 404 with a short text body.
        if (fileName == null || !File.Exists(fileName))
        {
            context.Response.StatusCode = 404;
            context.Response.Write("No file to download");
            return;
        }
        // The extension test is case-sensitive, so a ".PDF" file is sent as
        // application/octet-stream.
        context.Response.ContentType = Path.GetExtension(fileName) == ".pdf" ? "application/pdf" : "application/octet-stream";
        context.Response.AddHeader("Content-Disposition", "attachment; filename=" + Path.GetFileName(fileName));
        context.Response.WriteFile(fileName);
    }
}
