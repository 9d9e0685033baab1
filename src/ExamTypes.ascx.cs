using System;
using System.Data;
using System.Web.UI.HtmlControls;
using NsCAPDAL;

// Code-behind of ~/ExamTypes.ascx: a select of the exam names (value SerialNo), client id ending in ddlExamType.
public partial class ExamTypes : System.Web.UI.UserControl
{
    protected HtmlSelect ddlExamType;

    protected void Page_Load(object sender, EventArgs e)
    {
        ddlExamType.Items.Clear();
        ddlExamType.Items.Add(new System.Web.UI.WebControls.ListItem("-Exam-", "0"));
        foreach (DataRow row in new CAPAdminDAL().GetExamNames().Rows)
            ddlExamType.Items.Add(new System.Web.UI.WebControls.ListItem(row["ExamName"].ToString(), row["SerialNo"].ToString()));
    }
}
