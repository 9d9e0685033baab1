namespace ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScope()]
    public class examinations_examgrantsold31july_aspx : global::ExamGrantsOld31July, System.Web.IHttpHandler {

        private static bool @__initialized;

        private static object @__stringResource;

        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public examinations_examgrantsold31july_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Examinations/ExamGrantsOld31July.aspx";
            if ((global::ASP.examinations_examgrantsold31july_aspx.@__initialized == false)) {
                global::ASP.examinations_examgrantsold31july_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[4];
                dependencies[0] = "~/Examinations/ExamGrantsOld31July.aspx";
                dependencies[1] = "~/CAPMaster.master";
                dependencies[2] = "~/CAPMaster.master.cs";
                dependencies[3] = "~/Examinations/ExamGrantsOld31July.aspx.cs";
                global::ASP.examinations_examgrantsold31july_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.examinations_examgrantsold31july_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control2() {
            System.Web.UI.WebControls.ListItem @__ctrl;

            #line 99 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            #line default
            #line 99 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Value = "U";
            #line default
            #line 99 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Text = "University";
            #line default
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control3() {
            System.Web.UI.WebControls.ListItem @__ctrl;

            #line 100 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            #line default
            #line 100 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Value = "C";
            #line default
            #line 100 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Text = "College";
            #line default
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlSelect @__BuildControldrpReceivedFrom() {
            System.Web.UI.HtmlControls.HtmlSelect @__ctrl;

            #line 97 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlSelect();
            #line default
            #line 97 "~/Examinations/ExamGrantsOld31July.aspx"
            this.drpReceivedFrom = @__ctrl;
            #line default
            #line 97 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.TemplateControl = this;
            #line default
            #line 97 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.ID = "drpReceivedFrom";
            #line default
            System.Web.UI.WebControls.ListItem @__ctrl1 = this.@__BuildControl__control2();

            #line 99 "~/Examinations/ExamGrantsOld31July.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            #line default
            System.Web.UI.WebControls.ListItem @__ctrl2 = this.@__BuildControl__control3();

            #line 100 "~/Examinations/ExamGrantsOld31July.aspx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            #line default
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputText @__BuildControltxtDate() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;

            #line 113 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            #line default
            #line 113 "~/Examinations/ExamGrantsOld31July.aspx"
            this.txtDate = @__ctrl;
            #line default
            #line 113 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.TemplateControl = this;
            #line default
            #line 113 "~/Examinations/ExamGrantsOld31July.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            #line default
            #line 113 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.ID = "txtDate";
            #line default
            #line 113 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Name = "txtDate";
            #line default
            #line 113 "~/Examinations/ExamGrantsOld31July.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("readonly", "readonly");
            #line default
            #line 113 "~/Examinations/ExamGrantsOld31July.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("tabindex", "-1");
            #line default
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlSelect @__BuildControldrpBank() {
            System.Web.UI.HtmlControls.HtmlSelect @__ctrl;

            #line 114 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlSelect();
            #line default
            #line 114 "~/Examinations/ExamGrantsOld31July.aspx"
            this.drpBank = @__ctrl;
            #line default
            #line 114 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.TemplateControl = this;
            #line default
            #line 114 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.ID = "drpBank";
            #line default
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control4(System.Web.UI.WebControls.TableItemStyle @__ctrl) {
            @__ctrl.BackColor = System.Drawing.Color.FromArgb(239, 243, 251);
            @__ctrl.Font.Names = new string[] {
                    "Verdana"};
            @__ctrl.Font.Size = new System.Web.UI.WebControls.FontUnit(new System.Web.UI.WebControls.Unit(12, System.Web.UI.WebControls.UnitType.Pixel));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control5(System.Web.UI.WebControls.TableItemStyle @__ctrl) {
            @__ctrl.BackColor = System.Drawing.Color.FromArgb(124, 159, 215);

            #line 126 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Font.Bold = true;
            #line default
            #line 126 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Font.Names = new string[] {
                    "Verdana"};
            #line default
            #line 126 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Font.Size = new System.Web.UI.WebControls.FontUnit(new System.Web.UI.WebControls.Unit(12, System.Web.UI.WebControls.UnitType.Pixel));
            #line default
            #line 126 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.ForeColor = System.Drawing.Color.White;
            #line default
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control6(System.Web.UI.WebControls.TableItemStyle @__ctrl) {
            @__ctrl.BackColor = System.Drawing.Color.FromArgb(36, 97, 191);

            #line 130 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.ForeColor = System.Drawing.Color.White;
            #line default
            #line 130 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
            #line default
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control7(System.Web.UI.WebControls.TableItemStyle @__ctrl) {
            @__ctrl.BackColor = System.Drawing.Color.FromArgb(209, 221, 241);

            #line 131 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Font.Bold = true;
            #line default
            #line 131 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            #line default
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control8(System.Web.UI.WebControls.TableItemStyle @__ctrl) {
            @__ctrl.BackColor = System.Drawing.Color.FromArgb(124, 159, 215);

            #line 128 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Font.Bold = true;
            #line default
            #line 128 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Font.Names = new string[] {
                    "Verdana"};
            #line default
            #line 128 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Font.Size = new System.Web.UI.WebControls.FontUnit(new System.Web.UI.WebControls.Unit(12, System.Web.UI.WebControls.UnitType.Pixel));
            #line default
            #line 128 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.ForeColor = System.Drawing.Color.White;
            #line default
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control9(System.Web.UI.WebControls.TableItemStyle @__ctrl) {
            @__ctrl.BackColor = System.Drawing.Color.FromArgb(36, 97, 191);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control10(System.Web.UI.WebControls.TableItemStyle @__ctrl) {
            @__ctrl.BackColor = System.Drawing.Color.White;
            @__ctrl.Font.Names = new string[] {
                    "Verdana"};
            @__ctrl.Font.Size = new System.Web.UI.WebControls.FontUnit(new System.Web.UI.WebControls.Unit(12, System.Web.UI.WebControls.UnitType.Pixel));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.GridView @__BuildControlgvResults() {
            System.Web.UI.WebControls.GridView @__ctrl;

            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl = new System.Web.UI.WebControls.GridView();
            #line default
            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            this.gvResults = @__ctrl;
            #line default
            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.TemplateControl = this;
            #line default
            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            #line default
            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.ID = "gvResults";
            #line default
            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.CellPadding = 4;
            #line default
            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.DataSourceID = "sds";
            #line default
            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            #line default
            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.GridLines = System.Web.UI.WebControls.GridLines.None;
            #line default
            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.ShowFooter = true;
            #line default

            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            this.@__BuildControl__control4(@__ctrl.RowStyle);
            #line default

            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            this.@__BuildControl__control5(@__ctrl.FooterStyle);
            #line default

            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            this.@__BuildControl__control6(@__ctrl.PagerStyle);
            #line default

            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            this.@__BuildControl__control7(@__ctrl.SelectedRowStyle);
            #line default

            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            this.@__BuildControl__control8(@__ctrl.HeaderStyle);
            #line default

            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            this.@__BuildControl__control9(@__ctrl.EditRowStyle);
            #line default

            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            this.@__BuildControl__control10(@__ctrl.AlternatingRowStyle);
            #line default
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Parameter @__BuildControl__control12() {
            System.Web.UI.WebControls.Parameter @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Parameter();

            #line 151 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Name = "ToDate";
            #line default
            #line 151 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.DefaultValue = "0";
            #line default
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Parameter @__BuildControl__control13() {
            System.Web.UI.WebControls.Parameter @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Parameter();

            #line 152 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Name = "FromDate";
            #line default
            #line 152 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.DefaultValue = "01-01-1900";
            #line default
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ControlParameter @__BuildControl__control14() {
            System.Web.UI.WebControls.ControlParameter @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ControlParameter();

            #line 153 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.ControlID = "drpReceivedFrom";
            #line default
            #line 153 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.PropertyName = "Value";
            #line default
            #line 153 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Name = "RecFrom";
            #line default
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control11(System.Web.UI.WebControls.ParameterCollection @__ctrl) {
            System.Web.UI.WebControls.Parameter @__parameter1 = this.@__BuildControl__control12();

            #line 151 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Add(@__parameter1);
            #line default
            System.Web.UI.WebControls.Parameter @__parameter2 = this.@__BuildControl__control13();

            #line 152 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Add(@__parameter2);
            #line default
            System.Web.UI.WebControls.ControlParameter @__parameter3 = this.@__BuildControl__control14();

            #line 153 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Add(@__parameter3);
            #line default
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.SqlDataSource @__BuildControlsds() {
            System.Web.UI.WebControls.SqlDataSource @__ctrl;

            #line 150 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl = new System.Web.UI.WebControls.SqlDataSource();
            #line default
            #line 150 "~/Examinations/ExamGrantsOld31July.aspx"
            this.sds = @__ctrl;
            #line default
            #line 150 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.TemplateControl = this;
            #line default
            #line 150 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.ID = "sds";
            #line default
            #line 150 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.ConnectionString = System.Convert.ToString(System.Web.Compilation.ConnectionStringsExpressionBuilder.GetConnectionString("CAPCon"), System.Globalization.CultureInfo.CurrentCulture);
            #line default
            #line 150 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.SelectCommand = "uspGetExamGrants";
            #line default
            #line 150 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.SelectCommandType = System.Web.UI.WebControls.SqlDataSourceCommandType.StoredProcedure;
            #line default

            #line 150 "~/Examinations/ExamGrantsOld31July.aspx"
            this.@__BuildControl__control11(@__ctrl.SelectParameters);
            #line default
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.HtmlControls.HtmlSelect @__ctrl1 = this.@__BuildControldrpReceivedFrom();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            #line 97 "~/Examinations/ExamGrantsOld31July.aspx"
            @__parser.AddParsedSubObject(@__ctrl1);
            #line default
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl2 = this.@__BuildControltxtDate();

            #line 113 "~/Examinations/ExamGrantsOld31July.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);
            #line default
            System.Web.UI.HtmlControls.HtmlSelect @__ctrl3 = this.@__BuildControldrpBank();

            #line 114 "~/Examinations/ExamGrantsOld31July.aspx"
            @__parser.AddParsedSubObject(@__ctrl3);
            #line default
            System.Web.UI.WebControls.GridView @__ctrl4 = this.@__BuildControlgvResults();

            #line 124 "~/Examinations/ExamGrantsOld31July.aspx"
            @__parser.AddParsedSubObject(@__ctrl4);
            #line default
            System.Web.UI.WebControls.SqlDataSource @__ctrl5 = this.@__BuildControlsds();

            #line 150 "~/Examinations/ExamGrantsOld31July.aspx"
            @__parser.AddParsedSubObject(@__ctrl5);
            #line default

            #line 92 "~/Examinations/ExamGrantsOld31July.aspx"
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
            #line default
        }

        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.WriteUTF8ResourceString(@__w, 157701, 2163, true);
            @__w.Write(this.txtDate.ClientID);
            this.WriteUTF8ResourceString(@__w, 159864, 278, true);
            @__w.Write(this.drpBank.ClientID);
            @__w.Write("\").value;\r\n    } \r\n    try\r\n    {  \r\n        var eAmount=document.getElementById(\'txtAmount\');\r\n        var eNarr=document.getElementById(\"txtNarration\");\r\n        var eReceivedFrom=document.getElementById(\"");
            @__w.Write(this.drpReceivedFrom.ClientID);
            this.WriteUTF8ResourceString(@__w, 160142, 2529, true);
            parameterContainer.Controls[0].RenderControl(@__w);
            this.WriteUTF8ResourceString(@__w, 162671, 400, true);
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n                <a href=\"javascript:void(0)\" onclick=\"if(self.Pop)Pop.PopCalendar(");
            @__w.Write(this.txtDate.ClientID);
            this.WriteUTF8ResourceString(@__w, 163071, 2554, true);
            parameterContainer.Controls[2].RenderControl(@__w);
            this.WriteUTF8ResourceString(@__w, 165625, 2152, true);
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n                    ");
            parameterContainer.Controls[4].RenderControl(@__w);
            this.WriteUTF8ResourceString(@__w, 167777, 429, true);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(examinations_examgrantsold31july_aspx @__ctrl) {

            #line 89 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.MasterPageFile = "~/CAPMaster.master";
            #line default
            #line 90 "~/Examinations/ExamGrantsOld31July.aspx"
            @__ctrl.Title = "ExamGrantsOld31July";
            #line default
            #line 89 "~/Examinations/ExamGrantsOld31July.aspx"
            this.InitializeCulture();
            #line default
            this.AddContentTemplate("CapPlaceHolder", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            #line 91 "~/Examinations/ExamGrantsOld31July.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            #line default
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            #line 89 "~/Examinations/ExamGrantsOld31July.aspx"
            this.SetStringResourcePointer(global::ASP.examinations_examgrantsold31july_aspx.@__stringResource, 0);
            #line default
            #line 89 "~/Examinations/ExamGrantsOld31July.aspx"
            this.@__BuildControlTree(this);
            #line default
            #line 89 "~/Examinations/ExamGrantsOld31July.aspx"
            this.AddWrappedFileDependencies(global::ASP.examinations_examgrantsold31july_aspx.@__fileDependencies);
            #line default
            #line 89 "~/Examinations/ExamGrantsOld31July.aspx"
            this.Request.ValidateInput();
            #line default
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -419338390;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
