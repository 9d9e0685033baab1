using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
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

        static readonly string Web = Path.Combine(Root, "web");

        // The site's folder, as a host gives it: Mono's web configuration (General.CollegeName) needs it while a
        // request is current. The upload folders are made at run time, as the start command does.
        static TestSite()
        {
            AppDomain.CurrentDomain.SetData(".appPath", Web + "/");
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            Directory.CreateDirectory(Path.Combine(Web, "TempPhotos"));
            Directory.CreateDirectory(Path.Combine(Web, "EP"));
        }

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

        // A request to the Ajax handler (~/ajax/), whose paths Server.MapPath maps into web/.
        sealed class AjaxRequest : SimpleWorkerRequest
        {
            public AjaxRequest() : base("/", Web, "ajax/page.ashx", "", new StringWriter()) { }

            public override string GetFilePath() { return "/ajax/page.ashx"; }

            public override string MapPath(string path) { return Path.Combine(Web, path.TrimStart('/')); }
        }

        // A request to the Ajax handler, signed in as the tblUsers row `userCode` (null: signed out).
        public static HttpContext Request(string userCode)
        {
            HttpContext context = new HttpContext(new AjaxRequest());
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
