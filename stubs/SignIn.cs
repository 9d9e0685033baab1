// Stand-in for the site's sign-in, which is not part of this module and is not rebuilt here. Registered at
// ~/Default.aspx: it lists the rows of tblUsers and signs the chosen user in by copying the session keys that the
// pages read from that row (a student's UserCode is the roll number), then opens the menu. It checks nothing else.
using System.Data;
using System.Web;
using System.Web.SessionState;
using NsCAPDAL;

public class SignIn : IHttpHandler, IRequiresSessionState
{
    static readonly string[] Keys = { "UserId", "UserCode", "UserName", "Role", "RoleID", "RoleType", "LevelId", "BranchID",
        "BranchCode", "CourseID", "CAPFullName", "theme", "Exam_AcademicYearID", "ExaminationYearChartID" };

    public bool IsReusable { get { return true; } }

    public void ProcessRequest(HttpContext context)
    {
        context.Session.Clear();
        string userCode = context.Request.Form["UserCode"];
        if (!string.IsNullOrEmpty(userCode))
        {
            DataTable user = DataAccess.GetTable("SELECT * FROM tblUsers WHERE UserCode = @p0", userCode);
            if (user.Rows.Count == 1)
            {
                foreach (string key in Keys)
                    if (user.Columns.Contains(key) && !(user.Rows[0][key] is System.DBNull))
                        context.Session[key] = user.Rows[0][key];
                context.Response.Redirect("~/Home.aspx");
                return;
            }
        }
        context.Response.ContentType = "text/html";
        context.Response.Write("<html><head><title>Sign in</title></head><body><h3>Sign in</h3><form method='post' action='Default.aspx'>"
            + "<select name='UserCode' id='UserCode'>");
        foreach (DataRow row in DataAccess.GetTable("SELECT UserCode, UserName, Role FROM tblUsers ORDER BY UserId").Rows)
            context.Response.Write("<option value='" + HttpUtility.HtmlAttributeEncode(row["UserCode"].ToString()) + "'>"
                + HttpUtility.HtmlEncode(row["UserCode"] + " - " + row["UserName"] + " (" + row["Role"] + ")") + "</option>");
        context.Response.Write("</select> <input type='submit' id='btnSignIn' value='Sign in' /></form></body></html>");
    }
}
