/*
 * Wraps a course dropdown and a batch dropdown, each in its own table row, and exposes the lists
 * and rows through read-only properties so a host page can fill the lists or hide a row.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public partial class coursebatchcontrol: System.Web.UI.UserControl {
    protected void Page_Load(object sender, EventArgs e) {
        // Index 0 puts the prompt first, and its value "0" lets callers treat a selection of "0"
        // as no choice made.
        ddlcourse.Items.Insert(0, new ListItem("Select Course", "0"));
        ddlbatch.Items.Insert(0, new ListItem("Select Batch", "0"));
    }
    public DropDownList DdlCourse {
        get {

            return ddlcourse;
        }
    }

    public DropDownList DdlBatch {
        get {

            return ddlbatch;
        }
    }
    /// <summary>
    /// Exposes the whole row so a page can hide the batch label and list together.
    /// </summary>
    public HtmlTableRow TrDdlBatch
    {
        get
        {

            return trddlbatch;
        }
    }
    public HtmlTableRow TrDdlCourse
    {
        get
        {

            return trddlcourse;
        }
    }

}
