namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class examinations_exampaper_aspx : global::Examinations_exampaper, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public examinations_exampaper_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Examinations/exampaper.aspx";
            if ((ASP.examinations_exampaper_aspx.@__initialized == false)) {
                ASP.examinations_exampaper_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[6];
                dependencies[0] = "~/Examinations/exampaper.aspx";
                dependencies[1] = "~/CAPMaster.master";
                dependencies[2] = "~/CAPMaster.master.cs";
                dependencies[3] = "~/Examinations/exampaper.aspx.cs";
                dependencies[4] = "~/CourseBranchSemester.ascx";
                dependencies[5] = "~/CourseBranchSemester.ascx.cs";
                ASP.examinations_exampaper_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.examinations_exampaper_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::CourseBranchSemester @__BuildControlCourseBranchSemester1() {
            global::CourseBranchSemester @__ctrl;
            global::CourseBranchSemester @__ctrl1;
            @__ctrl1 = new global::CourseBranchSemester();
            this.CourseBranchSemester1 = @__ctrl1;
            @__ctrl = @__ctrl1;
            @__ctrl1.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "CourseBranchSemester1";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(216852, 1946, true));
            global::CourseBranchSemester @__ctrl1 = this.@__BuildControlCourseBranchSemester1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(218798, 849, true));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.examinations_exampaper_aspx @__ctrl) {
            @__ctrl.MasterPageFile = "~/CAPMaster.master";
            @__ctrl.Title = "Untitled Page";
            this.InitializeCulture();
            this.AddContentTemplate("CapPlaceHolder", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(ASP.examinations_exampaper_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.examinations_exampaper_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1768829502;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
