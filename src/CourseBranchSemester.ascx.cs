using System;
using System.Data;
using System.Web.UI.HtmlControls;
using NsCAPDAL;

// Code-behind of ~/CourseBranchSemester.ascx: course, branch, semester (and section when IsShowSection) selectors
// filled from the database. Their client ids end in ctl02 (course), ctl03 (branch), ctl04 (semester) and ctl05
// (section); on change each runs the page's CourseMethods, BranchMethods, SemesterMethods or SectionMethods.
// A page may fix the course and branch (CourseID, BranchID, BranchCode), as for a user of one branch.
public partial class CourseBranchSemester : System.Web.UI.UserControl
{
    protected HtmlSelect ctl02, ctl03, ctl04, ctl05;
    protected HtmlTableRow trSection;

    public string CourseMethods { get; set; }
    public string BranchMethods { get; set; }
    public string SemesterMethods { get; set; }
    public string SectionMethods { get; set; }
    public bool IsShowSection { get; set; }
    public int CourseID { get; set; }
    public int BranchID { get; set; }
    public string BranchCode { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(CourseBranchSemester));
        Fill(ctl02, DataAccess.GetTable("SELECT CourseId, CourseName FROM tblCourses WHERE @p0 = 0 OR CourseId = @p0 ORDER BY CourseId", CourseID), CourseID);
        if (CourseID > 0)
        {
            Fill(ctl03, GetBranches(CourseID), 0);
            Fill(ctl04, GetSemesters(CourseID), 0);
        }
        if (BranchID > 0)
            Fill(ctl03, DataAccess.GetTable("SELECT BranchId, BranchCode FROM tblBranches WHERE BranchId = @p0", BranchID), BranchID);
        Fill(ctl05, DataAccess.GetTable("SELECT SectionId, SectionName FROM tblSections ORDER BY SectionName"), 0);
        trSection.Visible = IsShowSection;
        ctl02.Attributes["onchange"] = "CourseBranchSemester_OnCourseChange('" + ctl02.ClientID + "','" + ctl03.ClientID + "','" + ctl04.ClientID + "');" + CourseMethods;
        ctl03.Attributes["onchange"] = BranchMethods;
        ctl04.Attributes["onchange"] = SemesterMethods;
        ctl05.Attributes["onchange"] = SectionMethods;
    }

    static void Fill(HtmlSelect select, DataTable table, int selected)
    {
        select.Items.Clear();
        if (selected == 0)
            select.Items.Add(new System.Web.UI.WebControls.ListItem("-Select-", "0"));
        foreach (DataRow row in table.Rows)
            select.Items.Add(new System.Web.UI.WebControls.ListItem(row[1].ToString(), row[0].ToString()));
    }

    [Ajax.AjaxMethod]
    public DataTable GetBranches(int courseId)
    {
        return DataAccess.GetTable("SELECT BranchId, BranchCode FROM tblBranches WHERE CourseId = @p0 ORDER BY BranchId", courseId);
    }

    [Ajax.AjaxMethod]
    public DataTable GetSemesters(int courseId)
    {
        return DataAccess.GetTable("SELECT SemesterId, SemesterName FROM tblSemesters WHERE CourseId = @p0 ORDER BY SemesterNo", courseId);
    }
}
