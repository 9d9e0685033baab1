namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScope()]
    public class examinations_rptpreviousinternalmarks_aspx : global::Examinations_rptpreviousinternalmarks, System.Web.IHttpHandler {

        private static bool @__initialized;

        private static object @__stringResource;

        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public examinations_rptpreviousinternalmarks_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Examinations/rptpreviousinternalmarks.aspx";
            if ((global::ASP.examinations_rptpreviousinternalmarks_aspx.@__initialized == false)) {
                global::ASP.examinations_rptpreviousinternalmarks_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[6];
                dependencies[0] = "~/Examinations/rptpreviousinternalmarks.aspx";
                dependencies[1] = "~/CAPMaster.master";
                dependencies[2] = "~/CAPMaster.master.cs";
                dependencies[3] = "~/Examinations/rptpreviousinternalmarks.aspx.cs";
                dependencies[4] = "~/CourseBatchControl.ascx";
                dependencies[5] = "~/CourseBatchControl.ascx.cs";
                global::ASP.examinations_rptpreviousinternalmarks_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.examinations_rptpreviousinternalmarks_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private global::coursebatchcontrol @__BuildControlCourseBatchControl1() {
            #line 10 "~/Examinations/rptpreviousinternalmarks.aspx"
            global::coursebatchcontrol __ctrl;
            #line default
            #line 1 "~/CourseBatchControl.ascx"
            __ctrl = new global::coursebatchcontrol();
            #line default
            #line 11 "~/Examinations/rptpreviousinternalmarks.aspx"
            this.CourseBatchControl1 = __ctrl;
            #line default
            #line 10 "~/Examinations/rptpreviousinternalmarks.aspx"
            __ctrl.InitializeAsUserControl(this.Page);
            #line default
            #line 10 "~/Examinations/rptpreviousinternalmarks.aspx"
            __ctrl.ID = "CourseBatchControl1";
            #line default
            return __ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(237137, 1776, true));
            global::coursebatchcontrol @__ctrl1 = this.@__BuildControlCourseBatchControl1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(238913, 323, true));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(examinations_rptpreviousinternalmarks_aspx @__ctrl) {

            #line 8 "~/Examinations/rptpreviousinternalmarks.aspx"
            @__ctrl.Title = "";
            #line default
            #line 8 "~/Examinations/rptpreviousinternalmarks.aspx"
            @__ctrl.MasterPageFile = "~/CAPMaster.master";
            #line default
            #line 8 "~/Examinations/rptpreviousinternalmarks.aspx"
            this.InitializeCulture();
            #line default
            this.AddContentTemplate("CapPlaceHolder", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            #line 7 "~/Examinations/rptpreviousinternalmarks.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            #line default
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            #line 8 "~/Examinations/rptpreviousinternalmarks.aspx"
            this.SetStringResourcePointer(global::ASP.examinations_rptpreviousinternalmarks_aspx.@__stringResource, 0);
            #line default
            #line 8 "~/Examinations/rptpreviousinternalmarks.aspx"
            this.@__BuildControlTree(this);
            #line default
            #line 8 "~/Examinations/rptpreviousinternalmarks.aspx"
            this.AddWrappedFileDependencies(global::ASP.examinations_rptpreviousinternalmarks_aspx.@__fileDependencies);
            #line default
            #line 8 "~/Examinations/rptpreviousinternalmarks.aspx"
            this.Request.ValidateInput();
            #line default
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1578553107;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
