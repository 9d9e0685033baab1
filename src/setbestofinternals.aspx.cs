/*
 * Binds the course list into ddlCourse, and works out how many days remain in the exam schedule
 * window read through CAPAdminDAL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;

public partial class Examinations_setbestofinternals : System.Web.UI.Page
{
    /// <summary>
    /// Clearing first stops repeated calls from adding duplicate items; if GetCourses returns null,
    /// the list stays empty.
    /// </summary>
    private void BindCourses()
    {
        ddlCourse.Items.Clear();

        CAPAdminDAL objAD = new CAPAdminDAL();

        DataTable dt = objAD.GetCourses();

        if (dt != null)
        {
            ddlCourse.DataTextField = "code";
            ddlCourse.DataValueField = "courseid";

            ddlCourse.DataSource = dt;
            ddlCourse.DataBind();
        }
    }


    /// <summary>
    /// Uses only the first row of GetExamScheduleData(0) and keeps the count in the local
    /// remainingdays.
    /// </summary>
    [Ajax.AjaxMethod]
    public void GetRemaindaysToPublish()
    {
        CAPAdminDAL objAD = new CAPAdminDAL();

        DataTable dt = objAD.GetExamScheduleData(0);

        if (dt.Rows.Count > 0)
        {
            string remainingdays;
            DateTime startdate = Convert.ToDateTime(dt.Rows[0]["startdate"]);
            DateTime enddate = Convert.ToDateTime(dt.Rows[0]["enddate"]);
            DateTime currentDate = System.DateTime.Now;

            // The comparison uses the full value of Now, time of day included, against the end
            // date plus one day.
            if (currentDate == enddate.AddDays(1))
            {
                remainingdays = "0";
            }
            else
            {
                // When the start and end dates are equal, the result is 0 rather than a count.
                if (enddate != startdate)
                {
                    // The count includes the end day: an end date three days after today gives 3 +
                    // 1 = 4. Convert.ToInt32 rounds any fractional days to the nearest whole
                    // number.
                    remainingdays = (Convert.ToInt32((enddate - System.DateTime.Today).TotalDays) + 1).ToString();
                }
                else
                {
                    remainingdays = "0";
                }
            }
        }
    }
}
