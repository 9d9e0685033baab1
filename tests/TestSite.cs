using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using NsCAPDAL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CAP.Tests
{
    // What the site gives a page's Ajax method: a request with its session, and a database holding the sample college.
    public static class TestSite
    {
        public static readonly string Root = FindRoot();

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "db", "schema.sql")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        // Rebuilds the test database from db/schema.sql and db/sample.sql.
        public static void ResetDatabase()
        {
            using (DataAccess db = new DataAccess())
            {
                db.Execute("DROP SCHEMA public CASCADE; CREATE SCHEMA public;");
                db.Execute(File.ReadAllText(Path.Combine(Root, "db", "schema.sql")));
                db.Execute(File.ReadAllText(Path.Combine(Root, "db", "sample.sql")));
            }
        }

        // A page object as the Ajax handler makes it, for a request signed in as `userCode` (null: signed out).
        // Mono's Page reads its configuration from the hosting environment when a request is current, so the
        // page is made before the request.
        public static T Page<T>(string userCode) where T : new()
        {
            HttpContext.Current = null;
            T page = new T();
            Request(userCode);
            return page;
        }

        // A request to `page` under ~/Examinations/, signed in as the tblUsers row `userCode` (null: signed out).
        public static HttpContext Request(string userCode, string page = "Examinations/page.aspx")
        {
            HttpContext context = new HttpContext(new HttpRequest("", "http://localhost/" + page, ""), new HttpResponse(new StringWriter()));
            HttpSessionStateContainer session = new HttpSessionStateContainer("test", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            if (userCode != null)
            {
                System.Data.DataTable user = DataAccess.GetTable("SELECT * FROM tblUsers WHERE UserCode = @p0", userCode);
                foreach (System.Data.DataColumn column in user.Columns)
                    context.Session[column.ColumnName] = user.Rows[0][column];
            }
            HttpContext.Current = context;
            return context;
        }
    }
}
