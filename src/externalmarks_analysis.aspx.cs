/*
 * Builds exam-result analyses as HTML strings and returns them through methods marked
 * [AjaxMethod], so client script can fetch them. The data comes from CAPAdminDAL and CAPEmpDAL,
 * and per-student totals are computed in memory. An examsystem of "M" takes the marks path, which
 * sorts students into seven percentage bands; any other value takes the grade path, which sorts
 * them into Failed plus three SGPA or CGPA bands. Band reports return a summary table, a '~', then
 * one hidden popup div per band. The faculty report returns its table, a '~' and an edit grid
 * whose choices SaveFAnalysis stores.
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
using System.Text;
using System.IO;
using Ajax;

public partial class Examinations_externalmarks_analysis : System.Web.UI.Page
{
    /// <summary>
    /// Shared data-access handle. Every method that uses it first assigns a fresh CAPAdminDAL, so
    /// no method depends on what an earlier call left in this field.
    /// </summary>
    private CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this page class with the Ajax library so that its [AjaxMethod] members can be
        // called from client script. This runs on every request, postbacks included, before the
        // first-load check below.
        Utility.RegisterTypeForAjax(typeof(Examinations_externalmarks_analysis));
        if (!this.IsPostBack)
        {
            // The master page must contain a control with id MasterBody; otherwise FindControl
            // returns null and the Attributes call throws. The added onload attribute makes the
            // browser run _onBodyLoad when the page finishes loading, and it is added only on the
            // first, non-postback load.
            HtmlGenericControl MasterBody = (HtmlGenericControl)this.Master.FindControl("MasterBody");
            MasterBody.Attributes.Add("onload", "_onBodyLoad()");
        }
    }
    /// <summary>
    /// Merges the band analysis of every branch in arrbranchid into one report. Each branch is
    /// analysed by ShowBranchAnalysis or ShowBranchAnalysis_Grade, and their rows and counts are
    /// combined, so the summary counts are totals over all listed branches. An empty arrbranchid
    /// still returns the summary with all counts 0 and popups holding only their header rows.
    /// </summary>
    [AjaxMethod]
    public string ShowSemesterAnalysis(int CourseId, int BranchId, int SemesterId, int MarksSemester, int Section, string SelectedSemester, string CurrentSemester, int batch, int[] arrbranchid,string examsystem)
    {
        StringBuilder strreport = new StringBuilder();
        
        // Only the exact string "M" selects the seven percentage bands. Any other value, null
        // included, falls to the grade path with four bands.
        if (examsystem == "M")
        {
            // One builder per band: index 0 holds 0-39% and index 6 holds 90-100%. Each builder
            // opens a hidden div with ids div1 to div7 and a header row whose X cell calls
            // _divClose with the same 1-based number. The div id suffix, the _divClose argument
            // and the _showDetails band number below must stay in step.
            StringBuilder[] strandsectionwiseanalysis = new StringBuilder[7];
            for (int index = 0; index < 7; index++)
            {
                strandsectionwiseanalysis[index] = new StringBuilder();
                strandsectionwiseanalysis[index].Append("<div id='div" + Convert.ToString(index + 1) + "' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
                strandsectionwiseanalysis[index].Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:5%'>Sl.No</td><td style='width:15%' align='left'>Roll.No</td>");
                strandsectionwiseanalysis[index].Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Result</td><td style='width:10%'>%</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(" + Convert.ToString(index + 1) + ")'><b>X</b></td></tr>");
            }
            int range1 = 0;
            int range2 = 0;
            int range3 = 0;
            int range4 = 0;
            int range5 = 0;
            int range6 = 0;
            int range7 = 0;
            // For each branch, ShowBranchAnalysis returns seven builders that hold only that
            // branch's student rows, and it returns the band counts through out parameters.
            // Example: branch A has 3 students in band 2 and branch B has 5, so the summary shows
            // 8 and popup div2 lists 8 rows. Serial numbers and img/tr ids come from each branch's
            // own counters, so inside a popup they restart at 1 for each branch.
            for (int index = 0; index < arrbranchid.Length; index++)
            {
                int range1branch = 0;
                int range2branch = 0;
                int range3branch = 0;
                int range4branch = 0;
                int range5branch = 0;
                int range6branch = 0;
                int range7branch = 0;
                StringBuilder[] strbranchwiseanalysis = ShowBranchAnalysis(CourseId, arrbranchid[index], SemesterId, MarksSemester, Section, SelectedSemester, CurrentSemester, batch, out range1branch, out range2branch, out range3branch, out range4branch, out range5branch, out range6branch, out range7branch);
                for (int x = 0; x < 7; x++)
                {
                    strandsectionwiseanalysis[x].Append(strbranchwiseanalysis[x].ToString());
                }
                range1 += range1branch;
                range2 += range2branch;
                range3 += range3branch;
                range4 += range4branch;
                range5 += range5branch;
                range6 += range6branch;
                range7 += range7branch;
            }
            // Each popup's table and div are closed only after every branch has added its rows;
            // closing them inside the loop would leave later rows outside the table.
            for (int index = 0; index < 7; index++)
            {
                strandsectionwiseanalysis[index].Append("</table></div>");
            }
            // The summary is a row of band labels over a row of counts. Each count is a spanLink
            // whose onclick passes the 1-based band number and the count; for example, 8 students
            // at 40-49% give _showDetails(2,8). That band number is the suffix of the matching
            // popup div id.
            strreport.Append("<div id='tblReport'><table width='100%' cellpadding='0' cellspacing='1'>");
            strreport.Append("<tr class=='gvHeaderStyle'>");
            strreport.Append("<td style='width:14%'>0 - 39%</td>");
            strreport.Append("<td style='width:14%'>40 - 49%</td>");
            strreport.Append("<td style='width:14%'>50 - 59%</td>");
            strreport.Append("<td style='width:14%'>60 - 69%</td>");
            strreport.Append("<td style='width:14%'>70 - 79%</td>");
            strreport.Append("<td style='width:14%'>80 - 89%</td>");
            strreport.Append("<td style='width:14%'>90 - 100%</td>");
            strreport.Append("</tr>");
            strreport.Append("<tr><td colspan='7'>&nbsp;</td></tr>");

            strreport.Append("<tr>");
            strreport.Append("<td><span class='spanLink' onclick='_showDetails(1," + range1 + ")'>" + range1 + "</span></td>");
            strreport.Append("<td><span class='spanLink' onclick='_showDetails(2," + range2 + ")'>" + range2 + "</span></td>");
            strreport.Append("<td><span class='spanLink' onclick='_showDetails(3," + range3 + ")'>" + range3 + "</span></td>");
            strreport.Append("<td><span class='spanLink' onclick='_showDetails(4," + range4 + ")'>" + range4 + "</span></td>");
            strreport.Append("<td><span class='spanLink' onclick='_showDetails(5," + range5 + ")'>" + range5 + "</span></td>");
            strreport.Append("<td><span class='spanLink' onclick='_showDetails(6," + range6 + ")'>" + range6 + "</span></td>");
            strreport.Append("<td><span class='spanLink' onclick='_showDetails(7," + range7 + ")'>" + range7 + "</span></td>");
            strreport.Append("</tr>");
            // The returned string is the summary, a '~', then the seven popup divs in band order,
            // div1 first.
            strreport.Append("</table></div>~");
            for (int index = 0; index < 7; index++)
            {
                strreport.Append(strandsectionwiseanalysis[index].ToString());
            }
        }
        else
        {
            // Grade path: index 0 holds failed students and indexes 1 to 3 hold the SGPA bands.
            // The last data column in the popup header is SGPA instead of %.
            StringBuilder[] strandsectionwiseanalysis = new StringBuilder[4];
            for (int index = 0; index < 4; index++)
            {
                strandsectionwiseanalysis[index] = new StringBuilder();
                strandsectionwiseanalysis[index].Append("<div id='div" + Convert.ToString(index + 1) + "' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
                strandsectionwiseanalysis[index].Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:5%'>Sl.No</td><td style='width:15%' align='left'>Roll.No</td>");
                strandsectionwiseanalysis[index].Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Result</td><td style='width:10%'>SGPA</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(" + Convert.ToString(index + 1) + ")'><b>X</b></td></tr>");
            }
            int range1 = 0;
            int range2 = 0;
            int range3 = 0;
            int range4 = 0;
            // Uses the same merge as the marks path, with ShowBranchAnalysis_Grade and four out
            // counts per branch summed into range1..range4.
            for (int index = 0; index < arrbranchid.Length; index++)
            {
                int range1branch = 0;
                int range2branch = 0;
                int range3branch = 0;
                int range4branch = 0;
                StringBuilder[] strbranchwiseanalysis = ShowBranchAnalysis_Grade(CourseId, arrbranchid[index], SemesterId, MarksSemester, Section, SelectedSemester, CurrentSemester, batch, out range1branch, out range2branch, out range3branch, out range4branch);
                for (int x = 0; x < 4; x++)
                {
                    strandsectionwiseanalysis[x].Append(strbranchwiseanalysis[x].ToString());
                }
                range1 += range1branch;
                range2 += range2branch;
                range3 += range3branch;
                range4 += range4branch;
            }
            for (int index = 0; index < 4; index++)
            {
                strandsectionwiseanalysis[index].Append("</table></div>");
            }
            strreport.Append("<div id='tblReport'><table width='100%' cellpadding='0' cellspacing='1'>");
            strreport.Append("<tr class=='gvHeaderStyle'>");
            strreport.Append("<td style='width:14%'>Failed</td>");
            strreport.Append("<td style='width:14%'>1-6 SGPA</td>");
            strreport.Append("<td style='width:14%'>6-8 SGPA%</td>");
            strreport.Append("<td style='width:14%'>8-10 SGPA</td>");
            strreport.Append("</tr>");
            strreport.Append("<tr><td colspan='7'>&nbsp;</td></tr>");

            strreport.Append("<tr>");
            // Four count links call _showDetails with bands 1 to 4, matching div1 to div4 built
            // above.
            strreport.Append("<td><span class='spanLink' onclick='_showDetails(1," + range1 + ")'>" + range1 + "</span></td>");
            strreport.Append("<td><span class='spanLink' onclick='_showDetails(2," + range2 + ")'>" + range2 + "</span></td>");
            strreport.Append("<td><span class='spanLink' onclick='_showDetails(3," + range3 + ")'>" + range3 + "</span></td>");
            strreport.Append("<td><span class='spanLink' onclick='_showDetails(4," + range4 + ")'>" + range4 + "</span></td>");

            strreport.Append("</tr>");

            // Same layout as the marks path: summary, '~', then the four popups in order.
            strreport.Append("</table></div>~");
            for (int index = 0; index < 4; index++)
            {
                strreport.Append(strandsectionwiseanalysis[index].ToString());
            }
        }
        // When there are no branches, the result still holds the summary with zero counts and the
        // empty popups.
        return strreport.ToString();
    }

    /// <summary>
    /// Computes, for one branch, each student's total-mark percentage and sorts the students into
    /// seven bands. It returns one builder of row markup per band, without the popup wrapper, which
    /// the caller adds, and returns the band sizes through range1..range7. All counts are zeroed
    /// first, so when the data set is null or has no tables the caller receives zeros and seven
    /// empty builders.
    /// </summary>
    private StringBuilder[] ShowBranchAnalysis(int CourseId,int BranchId,int SemesterId,int MarksSemester,int Section,string SelectedSemester,string CurrentSemester,int batch,out int range1,out int range2,out int range3,out int range4,out int range5,out int range6,out int range7)
    {
        range1 = 0;
        range2 = 0;
        range3 = 0;
        range4 = 0;
        range5 = 0;
        range6 = 0;
        range7 = 0;
        // Arguments go to GetExternalMarks in the order CourseId, BranchId, MarksSemester,
        // SemesterId, Section, batch. This differs from this method's own parameter order, so keep
        // it when editing.
        objAdmin = new CAPAdminDAL();
        StringBuilder[] strandsectionwiseanalysis = new StringBuilder[7];
        for (int index = 0; index < 7; index++)
        {
            strandsectionwiseanalysis[index] = new StringBuilder();
        }
        DataSet dsrecords = objAdmin.GetExternalMarks(CourseId, BranchId, MarksSemester, SemesterId, Section,batch);
        // Only Tables.Count > 0 is checked, yet tables 0 to 3 are read: 0 holds students with
        // StudentId, RollNo and StudentName, 1 holds marks rows per student and subject, and 2
        // holds subject details with ShortForm and the maxima. A data set with fewer than four
        // tables throws on the first missing index.
        if (dsrecords != null && dsrecords.Tables.Count > 0)
        {
            DataTable dt = dsrecords.Tables[0];
            DataTable dtmarks = dsrecords.Tables[1];
            DataTable dtsubject = dsrecords.Tables[2];
            DataTable dt1 = dsrecords.Tables[3];
            DataView view1 = dtmarks.DefaultView;
            // ToTable(true, "SubjectId") yields the distinct subject ids found in the marks, in
            // first-seen order. This order fixes the column order of the subject header and of
            // every student's marks row. The added maxmarks column caches each subject's combined
            // maximum for the loop below.
            DataTable dts = view1.ToTable(true, "SubjectId");
            dts.Columns.Add("maxmarks", typeof(double));
            StringBuilder strsubheader = new StringBuilder();
            strsubheader.Append("<tr class='gvHeaderStyle'>");
            // A subject's maximum is its internal maximum plus its external maximum, each counted
            // only when non-null and positive. Example: totalintmaxmarks 25 and extmaxmarks 75
            // give 100; a null internal maximum with 75 external gives 75. A subject id missing
            // from table 2 gets 0 and no header cell.
            foreach (DataRow dr in dts.Rows)
            {
                DataRow[] drsub = dtsubject.Select("SubjectId=" + dr["SubjectId"].ToString());
                if (drsub.Length > 0)
                {
                    strsubheader.Append("<td>" + drsub[0]["ShortForm"].ToString() + "</td>");
                    double maxmarks = 0;
                    if (drsub[0]["totalintmaxmarks"] != DBNull.Value && Convert.ToDouble(drsub[0]["totalintmaxmarks"]) > 0)
                    {
                        maxmarks = Convert.ToDouble(drsub[0]["totalintmaxmarks"]);
                    }
                    if (drsub[0]["extmaxmarks"] != DBNull.Value && Convert.ToDouble(drsub[0]["extmaxmarks"]) > 0)
                    {
                        maxmarks += Convert.ToDouble(drsub[0]["extmaxmarks"]);
                    }
                    dr["maxmarks"] = maxmarks;
                }
                else
                {
                    dr["maxmarks"] = 0;
                }
            }
            // Commits the maxmarks edits so the distinct-subject rows are left in the Unchanged
            // state.
            dts.AcceptChanges();
            strsubheader.Append("</tr>");
            // Note row spanning one column per distinct subject. The whole header block is copied
            // into every student's expandable detail table.
            strsubheader.Append("<tr><td colspan='" + dts.Rows.Count + "'>Following marks are total External+Internal</td></tr>");

            DataColumnCollection dts1 = dtmarks.Columns;
            General gn = new General();
            StringBuilder strrange1 = new StringBuilder();
            StringBuilder strrange2 = new StringBuilder();
            StringBuilder strrange3 = new StringBuilder();
            StringBuilder strrange4 = new StringBuilder();
            StringBuilder strrange5 = new StringBuilder();
            StringBuilder strrange6 = new StringBuilder();
            StringBuilder strrange7 = new StringBuilder();

            // Students with no marks rows are skipped and counted in no band. For every other
            // student, each subject in dts is looked up, and only subjects with a marks row add to
            // the totals. The percentage is therefore taken over the subjects the student actually
            // has.
            foreach (DataRow dr in dt.Rows)
            {
                DataRow[] drmarks = dtmarks.Select("StudentId=" + dr["StudentId"].ToString());
                if (drmarks.Length > 0)
                {
                    string strresults = "";
                    StringBuilder strsubmarks = new StringBuilder();
                    strsubmarks.Append("<tr>");
                    double obtfinalmarks1 = 0;
                    double totalmaxmarks = 0;
                    foreach (DataRow dr1 in dts.Rows)
                    {
                        drmarks = dtmarks.Select("StudentId=" + dr["StudentId"].ToString() + " And SubjectId=" + dr1["SubjectId"].ToString());
                        if (drmarks.Length > 0)
                        {
                            // The subject's maximum joins the denominator as soon as the student
                            // has a row for it, even when the paper was marked absent.
                            totalmaxmarks += Convert.ToDouble(dr1["maxmarks"]);
                            double emarks = 0;
                            if (drmarks[0]["EMarks"] != DBNull.Value)
                            {
                                emarks = Convert.ToDouble(drmarks[0]["EMarks"]);
                            }
                            // An EMarks of -1 is shown as "A", and a null EMarks counts as 0. The
                            // display text is built from the raw value before the clamp, so it
                            // keeps the "A" while the total uses 0. Example: EMarks -1 and IMarks
                            // 18 give a total of 18, shown as "18<br/>( A + 18 )".
                            string submarks = "( " + ((emarks == -1) ? "A" : emarks.ToString());
                            emarks = Math.Max(emarks, 0); // an absent paper counts as 0 in the total
                            if (drmarks[0]["IMarks"] != DBNull.Value)
                            {
                                // Internal marks are added only when positive, so -1 or 0 leave
                                // the total unchanged; the text shows "A" only for an IMarks of
                                // exactly "-1". A null IMarks is shown as "+ 0)". Example: EMarks
                                // 45 and IMarks 18 give the cell "63<br/>( 45 + 18 )".
                                emarks += (Convert.ToDouble(drmarks[0]["IMarks"]) > 0) ? Convert.ToDouble(drmarks[0]["IMarks"]) : 0;
                                submarks += " + " + (drmarks[0]["IMarks"].ToString() == "-1" ? "A" : drmarks[0]["IMarks"].ToString()) + " )";
                            }
                            else
                            {
                                submarks += " + 0)";
                            }
                            // After the clamp and the positive-only addition, emarks cannot be
                            // negative here, so this guard only skips zeros.
                            obtfinalmarks1 += (emarks > 0) ? emarks : 0;
                            strsubmarks.Append("<td>" + emarks + "<br/>" + submarks + "</td>");
                            // A subject fails the student when its result is "F" or null. Once
                            // strresults is "Fail", later subjects never reset it.
                            if (drmarks[0]["result"] != DBNull.Value)
                            {
                                if (drmarks[0]["result"].ToString() == "F")
                                {
                                    strresults = "Fail";
                                }
                            }
                            else
                            {
                                strresults = "Fail";
                            }
                        }
                    }
                    strsubmarks.Append("</tr>");
                    // sclass starts as red and is cleared only for a pass, so a failing student's
                    // Result cell renders red in every band.
                    string sclass = "style='color:Red'";
                    double percent1 = 0;
                    // percent1 stays 0 when no maxima were found, which puts the student in the
                    // lowest band. Example: 80 and 15 obtained over two 100-mark subjects give 95
                    // / 200 × 100 = 47.5%.
                    if (totalmaxmarks > 0)
                    {
                        percent1 = obtfinalmarks1 / totalmaxmarks * 100;
                    }
                    if (strresults == string.Empty)
                    {
                        strresults = "Pass";
                        sclass = string.Empty;
                    }
                    string strRollno = General.AppendProfileLink(dr["RollNo"].ToString(), true);
                    // Bands are tested in order, so the lower bounds (>39, >49, ...) only see
                    // values not already caught: 39.5 lands in band 1, 47.5 in band 2 and 49.99 in
                    // band 2. The effective bands are [0,40), [40,50), ... [80,90) and [90,100]. A
                    // value above 100, or a NaN, matches none, and the student appears in no band.
                    if (percent1 >= 0 && percent1 < 40)
                    {
                        range1++;
                        // Each student adds two rows. The first is a visible row whose plus image
                        // has id img{band}_{serial} and passes itself to _onImageClick. The second
                        // is a hidden row with id tr{band}_{serial} that holds the subject header
                        // and marks. The band is 0-based and the serial is the counter just
                        // incremented; for example, the second student at 50-59% gets img2_2 and
                        // tr2_2.
                        strrange1.Append("<tr><td><img src='../Images/plus.jpg' id='img0_" + range1 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range1 + "</td><td align='left'>" + strRollno + "</td>");
                        // The lowest band always prints Fail in red, whatever strresults holds.
                        // The "#.00" format prints 47.5 as 47.50 and 0 as .00, because '#'
                        // suppresses the leading zero.
                        strrange1.Append("<td align='left'>" + dr["StudentName"].ToString() + "</td><td style='color:Red'>Fail</td><td>" + percent1.ToString("#.00") + "</td></tr>");
                        strrange1.Append("<tr id='tr0_" + range1 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0' >");
                        strrange1.Append(strsubheader.ToString());
                        strrange1.Append(strsubmarks.ToString());
                        strrange1.Append("</table></td></tr>");
                    }
                    else if (percent1 > 39 && percent1 < 50)
                    {
                        range2++;
                        strrange2.Append("<tr><td><img src='../Images/plus.jpg' id='img1_" + range2 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range2 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                        strrange2.Append("<td " + sclass + ">" + strresults + "</td><td>" + percent1.ToString("#.00") + "</td></tr>");
                        strrange2.Append("<tr id='tr1_" + range2 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                        strrange2.Append(strsubheader.ToString());
                        strrange2.Append(strsubmarks.ToString());
                        strrange2.Append("</table></td></tr>");
                    }
                    else if (percent1 > 49 && percent1 < 60)
                    {
                        range3++;
                        strrange3.Append("<tr><td><img src='../Images/plus.jpg' id='img2_" + range3 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range3 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                        strrange3.Append("<td " + sclass + ">" + strresults + "</td><td>" + percent1.ToString("#.00") + "</td></tr>");
                        strrange3.Append("<tr id='tr2_" + range3 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                        strrange3.Append(strsubheader.ToString());
                        strrange3.Append(strsubmarks.ToString());
                        strrange3.Append("</table></td></tr>");
                    }
                    else if (percent1 > 59 && percent1 < 70)
                    {
                        range4++;
                        strrange4.Append("<tr><td><img src='../Images/plus.jpg' id='img3_" + range4 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range4 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                        strrange4.Append("<td " + sclass + ">" + strresults + "</td><td>" + percent1.ToString("#.00") + "</td></tr>");
                        strrange4.Append("<tr id='tr3_" + range4 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                        strrange4.Append(strsubheader.ToString());
                        strrange4.Append(strsubmarks.ToString());
                        strrange4.Append("</table></td></tr>");
                    }
                    else if (percent1 > 69 && percent1 < 80)
                    {
                        range5++;
                        strrange5.Append("<tr><td><img src='../Images/plus.jpg' id='img4_" + range5 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range5 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                        strrange5.Append("<td " + sclass + ">" + strresults + "</td><td>" + percent1.ToString("#.00") + "</td></tr>");
                        strrange5.Append("<tr id='tr4_" + range5 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                        strrange5.Append(strsubheader.ToString());
                        strrange5.Append(strsubmarks.ToString());
                        strrange5.Append("</table></td></tr>");
                    }
                    else if (percent1 > 79 && percent1 < 90)
                    {
                        range6++;
                        strrange6.Append("<tr><td><img src='../Images/plus.jpg' id='img5_" + range6 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range6 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                        strrange6.Append("<td " + sclass + ">" + strresults + "</td><td>" + percent1.ToString("#.00") + "</td></tr>");
                        strrange6.Append("<tr id='tr5_" + range6 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                        strrange6.Append(strsubheader.ToString());
                        strrange6.Append(strsubmarks.ToString());
                        strrange6.Append("</table></td></tr>");
                    }
                    else if (percent1 > 89 && percent1 <= 100)
                    {
                        range7++;
                        strrange7.Append("<tr><td><img src='../Images/plus.jpg' id='img6_" + range7 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range7 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                        strrange7.Append("<td " + sclass + ">" + strresults + "</td><td>" + percent1.ToString("#.00") + "</td></tr>");
                        strrange7.Append("<tr id='tr6_" + range7 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2' cellspacing='0'>");
                        strrange7.Append(strsubheader.ToString());
                        strrange7.Append(strsubmarks.ToString());
                        strrange7.Append("</table></td></tr>");
                    }
                }
            }
            // Band rows are appended only after every student has been placed; builder indexes 0
            // to 6 correspond to range1 to range7.
            strandsectionwiseanalysis[0].Append(strrange1.ToString());
            strandsectionwiseanalysis[1].Append(strrange2.ToString());
            strandsectionwiseanalysis[2].Append(strrange3.ToString());
            strandsectionwiseanalysis[3].Append(strrange4.ToString());
            strandsectionwiseanalysis[4].Append(strrange5.ToString());
            strandsectionwiseanalysis[5].Append(strrange6.ToString());
            strandsectionwiseanalysis[6].Append(strrange7.ToString());
        }
        return strandsectionwiseanalysis;
    }

    /// <summary>
    /// For one branch, computes each student's credit-weighted SGPA from grade points and sorts the
    /// students into Failed plus three SGPA bands. It returns the row markup per band, without the
    /// popup wrapper, and the band sizes through range1..range4. Its table expectations and its
    /// behaviour on a null or empty data set are the same as in ShowBranchAnalysis.
    /// </summary>
    private StringBuilder[] ShowBranchAnalysis_Grade(int CourseId, int BranchId, int SemesterId, int MarksSemester, int Section, string SelectedSemester, string CurrentSemester, int batch, out int range1, out int range2, out int range3, out int range4)
    {
        range1 = 0;
        range2 = 0;
        range3 = 0;
        range4 = 0;
        objAdmin = new CAPAdminDAL();
        StringBuilder[] strandsectionwiseanalysis = new StringBuilder[4];
        for (int index = 0; index < 4; index++)
        {
            strandsectionwiseanalysis[index] = new StringBuilder();
        }
        DataSet dsrecords = objAdmin.GetExternalMarks(CourseId, BranchId, MarksSemester, SemesterId, Section, batch);
        if (dsrecords != null && dsrecords.Tables.Count > 0)
        {
            DataTable dt = dsrecords.Tables[0];
            DataTable dtmarks = dsrecords.Tables[1];
            DataTable dtsubject = dsrecords.Tables[2];
            DataTable dt1 = dsrecords.Tables[3];
            DataView view1 = dtmarks.DefaultView;
            DataTable dts = view1.ToTable(true, "SubjectId");
            // The header holds only subject short forms, with no note row, because the detail
            // cells show letter grades instead of marks.
            StringBuilder strsubheader = new StringBuilder();
            strsubheader.Append("<tr class='gvHeaderStyle'>");
            foreach (DataRow dr in dts.Rows)
            {
                DataRow[] drsub = dtsubject.Select("SubjectId=" + dr["SubjectId"].ToString());
                if (drsub.Length > 0)
                {
                    strsubheader.Append("<td>" + drsub[0]["ShortForm"].ToString() + "</td>");
                }
            }
            strsubheader.Append("</tr>");
            DataColumnCollection dts1 = dtmarks.Columns;
            General gn = new General();
            StringBuilder strrange1 = new StringBuilder();
            StringBuilder strrange2 = new StringBuilder();
            StringBuilder strrange3 = new StringBuilder();
            StringBuilder strrange4 = new StringBuilder();

            foreach (DataRow dr in dt.Rows)
            {
                DataRow[] drmarks = dtmarks.Select("StudentId=" + dr["StudentId"].ToString());
                if (drmarks.Length > 0)
                {
                    string strresults = "";
                    StringBuilder strsubmarks = new StringBuilder();
                    strsubmarks.Append("<tr>");
                    double gradepoints = 0;
                    double credits = 0;
                    foreach (DataRow dr1 in dts.Rows)
                    {
                        drmarks = dtmarks.Select("StudentId=" + dr["StudentId"].ToString() + " And SubjectId=" + dr1["SubjectId"].ToString());
                        if (drmarks.Length > 0)
                        {
                            strsubmarks.Append("<td>" + drmarks[0]["grade"].ToString() + "</td>");
                            if (drmarks[0]["grade"].ToString() == "F" || drmarks[0]["grade"].ToString() == "AB")
                            {
                                strresults = "Fail";
                            }
                            gradepoints += (Convert.ToDouble(drmarks[0]["gradepoints"])) * Convert.ToDouble(drmarks[0]["subjectcredits"]);
                            credits += Convert.ToDouble(drmarks[0]["subjectcredits"]);
                        }
                    }
                    strsubmarks.Append("</tr>");
                    string sclass = "style='color:Red'";
                    double sgpa = 0;
                    // SGPA is computed only for non-failing students with positive weighted
                    // points. Failing students keep 0 and get an empty value cell in their row.
                    if (strresults != "Fail" && gradepoints > 0)
                    {
                        sgpa = gradepoints / credits;
                    }
                    if (strresults == string.Empty)
                    {
                        strresults = "Pass";
                        sclass = string.Empty;
                    }
                    string strRollno = General.AppendProfileLink(dr["RollNo"].ToString(), true);
                    // Tests run in order: Fail, then [1,6), [6,8), and >=8. A passing student
                    // whose SGPA is below 1, including 0 when all grade points are 0, matches no
                    // band and is left out. Example: 7.57 lands in band 3 with ids img2_n and
                    // tr2_n.
                    if (strresults == "Fail")
                    {
                        range1++;
                        strrange1.Append("<tr><td><img src='../Images/plus.jpg' id='img0_" + range1 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range1 + "</td><td align='left'>" + strRollno + "</td>");
                        strrange1.Append("<td align='left'>" + dr["StudentName"].ToString() + "</td><td style='color:Red'>Fail</td><td></td></tr>");
                        strrange1.Append("<tr id='tr0_" + range1 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0' >");
                        strrange1.Append(strsubheader.ToString());
                        strrange1.Append(strsubmarks.ToString());
                        strrange1.Append("</table></td></tr>");
                    }
                    else if (sgpa >= 1 && sgpa < 6)
                    {
                        range2++;
                        strrange2.Append("<tr><td><img src='../Images/plus.jpg' id='img1_" + range2 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range2 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                        strrange2.Append("<td " + sclass + ">" + strresults + "</td><td>" + sgpa.ToString("#.00") + "</td></tr>");
                        strrange2.Append("<tr id='tr1_" + range2 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                        strrange2.Append(strsubheader.ToString());
                        strrange2.Append(strsubmarks.ToString());
                        strrange2.Append("</table></td></tr>");
                    }
                    else if (sgpa >= 6 && sgpa < 8)
                    {
                        range3++;
                        strrange3.Append("<tr><td><img src='../Images/plus.jpg' id='img2_" + range3 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range3 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                        strrange3.Append("<td " + sclass + ">" + strresults + "</td><td>" + sgpa.ToString("#.00") + "</td></tr>");
                        strrange3.Append("<tr id='tr2_" + range3 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                        strrange3.Append(strsubheader.ToString());
                        strrange3.Append(strsubmarks.ToString());
                        strrange3.Append("</table></td></tr>");
                    }
                    else if (sgpa >= 8)
                    {
                        range4++;
                        strrange4.Append("<tr><td><img src='../Images/plus.jpg' id='img3_" + range4 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range4 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                        strrange4.Append("<td " + sclass + ">" + strresults + "</td><td>" + sgpa.ToString("#.00") + "</td></tr>");
                        strrange4.Append("<tr id='tr3_" + range4 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                        strrange4.Append(strsubheader.ToString());
                        strrange4.Append(strsubmarks.ToString());
                        strrange4.Append("</table></td></tr>");
                    }
                }
            }
            // Builder 0 receives the failed students, and builders 1 to 3 the SGPA bands in
            // ascending order.
            strandsectionwiseanalysis[0].Append(strrange1.ToString());
            strandsectionwiseanalysis[1].Append(strrange2.ToString());
            strandsectionwiseanalysis[2].Append(strrange3.ToString());
            strandsectionwiseanalysis[3].Append(strrange4.ToString());
        }
        return strandsectionwiseanalysis;
    }
    /// <summary>
    /// Single-branch report that builds its whole output, popup wrappers included, and takes the
    /// marks-or-grade choice from the data instead of from a parameter. The output layout matches
    /// ShowSemesterAnalysis: a summary, a '~', then the popups.
    /// </summary>
    [AjaxMethod]
    public string ShowAnalysis(int CourseId, int BranchId, int SemesterId, int MarksSemester, int Section, string SelectedSemester, string CurrentSemester, int batch)
    {
        StringBuilder strrecords = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataSet dsrecords = objAdmin.GetExternalMarks(CourseId, BranchId, MarksSemester, SemesterId, Section, batch);
        // Tables 0 to 4 are read. The first row of table 4 supplies examsystem, and 'M' is assumed
        // when that table has no rows. Convert.ToChar requires the stored value to be exactly one
        // character.
        if (dsrecords != null && dsrecords.Tables.Count > 0)
        {
            DataTable dt = dsrecords.Tables[0];
            DataTable dtmarks = dsrecords.Tables[1];
            DataTable dtsubject = dsrecords.Tables[2];
            DataTable dt1 = dsrecords.Tables[3];
            DataTable dtchart = dsrecords.Tables[4];
            DataView view1 = dtmarks.DefaultView;
            DataTable dts = view1.ToTable(true, "SubjectId");
            char examsystem = 'M';
            if (dtchart.Rows.Count > 0)
            {
                examsystem = Convert.ToChar(dtchart.Rows[0]["examsystem"]);
            }
            // The subject header is built before the path is chosen, so both paths share the short
            // forms; only the marks path appends the note row.
            StringBuilder strsubheader = new StringBuilder();
            strsubheader.Append("<tr class='gvHeaderStyle'>");
            foreach (DataRow dr in dts.Rows)
            {
                DataRow[] drsub = dtsubject.Select("SubjectId=" + dr["SubjectId"].ToString());
                if (drsub.Length > 0)
                {
                    strsubheader.Append("<td>" + drsub[0]["ShortForm"].ToString() + "</td>");
                }
            }
            strsubheader.Append("</tr>");
            int range1 = 0;
            int range2 = 0;
            int range3 = 0;
            int range4 = 0;
            int range5 = 0;
            int range6 = 0;
            int range7 = 0;

            StringBuilder strrange1 = new StringBuilder();
            StringBuilder strrange2 = new StringBuilder();
            StringBuilder strrange3 = new StringBuilder();
            StringBuilder strrange4 = new StringBuilder();
            StringBuilder strrange5 = new StringBuilder();
            StringBuilder strrange6 = new StringBuilder();
            StringBuilder strrange7 = new StringBuilder();
            if (examsystem == 'M')
            {
                strsubheader.Append("<tr><td colspan='" + dts.Rows.Count + "'>Following marks are total External+Internal</td></tr>");

                DataColumnCollection dts1 = dtmarks.Columns;
                General gn = new General();

                // The seven popup wrappers use the same div ids and _divClose numbers as in
                // ShowSemesterAnalysis, so both reports share the same client-side ids.
                strrange1.Append("<div id='div1' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
                strrange1.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:5%'>Sl.No</td><td style='width:15%' align='left'>Roll.No</td>");
                strrange1.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Result</td><td style='width:10%'>%</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(1)'><b>X</b></td></tr>");
                strrange2.Append("<div id='div2' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
                strrange2.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
                strrange2.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Result</td><td style='width:10%'>%</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(2)'><b>X</b></td></tr>");
                strrange3.Append("<div id='div3' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
                strrange3.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
                strrange3.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Result</td><td style='width:10%'>%</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(3)'><b>X</b></td></tr>");
                strrange4.Append("<div id='div4' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
                strrange4.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
                strrange4.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Result</td><td style='width:10%'>%</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(4)'><b>X</b></td></tr>");
                strrange5.Append("<div id='div5' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
                strrange5.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
                strrange5.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Result</td><td style='width:10%'>%</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(5)'><b>X</b></td></tr>");
                strrange6.Append("<div id='div6' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
                strrange6.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
                strrange6.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Result</td><td style='width:10%'>%</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(6)'><b>X</b></td></tr>");
                strrange7.Append("<div id='div7' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
                strrange7.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
                strrange7.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Result</td><td style='width:10%'>%</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(7)'><b>X</b></td></tr>");
                // The marks are handled as in ShowBranchAnalysis: absent external marks count as
                // 0, internal marks are added only when positive, and a null or "F" result fails
                // the student.
                foreach (DataRow dr in dt.Rows)
                {
                    DataRow[] drmarks = dtmarks.Select("StudentId=" + dr["StudentId"].ToString());
                    if (drmarks.Length > 0)
                    {
                        string strresults = "";
                        StringBuilder strsubmarks = new StringBuilder();
                        strsubmarks.Append("<tr>");
                        double obtfinalmarks1 = 0;
                        foreach (DataRow dr1 in dts.Rows)
                        {
                            drmarks = dtmarks.Select("StudentId=" + dr["StudentId"].ToString() + " And SubjectId=" + dr1["SubjectId"].ToString());
                            if (drmarks.Length > 0)
                            {

                                double emarks = 0;
                                if (drmarks[0]["EMarks"] != DBNull.Value)
                                {
                                    emarks = Convert.ToDouble(drmarks[0]["EMarks"]);
                                }
                                string submarks = "( " + ((emarks == -1) ? "A" : emarks.ToString());
                                emarks = Math.Max(emarks, 0); // an absent paper counts as 0 in the total
                                if (drmarks[0]["IMarks"] != DBNull.Value)
                                {
                                    emarks += (Convert.ToDouble(drmarks[0]["IMarks"]) > 0) ? Convert.ToDouble(drmarks[0]["IMarks"]) : 0;
                                    submarks += " + " + (drmarks[0]["IMarks"].ToString() == "-1" ? "A" : drmarks[0]["IMarks"].ToString()) + " )";
                                }
                                else
                                {
                                    submarks += " + 0)";
                                }
                                obtfinalmarks1 += (emarks > 0) ? emarks : 0;
                                strsubmarks.Append("<td>" + emarks + "<br/>" + submarks + "</td>");
                                if (drmarks[0]["result"] != DBNull.Value)
                                {
                                    if (drmarks[0]["result"].ToString() == "F")
                                    {
                                        strresults = "Fail";
                                    }
                                }
                                else
                                {
                                    strresults = "Fail";
                                }
                            }
                        }
                        strsubmarks.Append("</tr>");
                        string sclass = "style='color:Red'";
                        // The denominator here is the sum of the totalmaxmarks column over all of
                        // the student's marks rows, taken from the data instead of being built
                        // from the subject maxima. Example: rows with 100, 100 and 50 give 250,
                        // and 190 obtained gives 76%, band 70-79. A null or zero sum leaves the
                        // percentage at 0, the lowest band.
                        object objsum = dtmarks.Compute("sum(totalmaxmarks)", "studentid=" + dr["studentid"].ToString());
                        double percent1 = 0;
                        if (objsum != null && objsum != DBNull.Value && Convert.ToDouble(objsum) > 0)
                        {
                            percent1 = obtfinalmarks1 / Convert.ToDouble(objsum) * 100;
                        }
                        if (strresults == string.Empty)
                        {
                            strresults = "Pass";
                            sclass = string.Empty;
                        }
                        string strRollno = General.AppendProfileLink(dr["RollNo"].ToString(), true);
                        // The same ordered band tests as in ShowBranchAnalysis, giving effective
                        // bands [0,40) through [90,100].
                        if (percent1 >= 0 && percent1 < 40)
                        {
                            range1++;
                            strrange1.Append("<tr><td><img src='../Images/plus.jpg' id='img0_" + range1 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range1 + "</td><td align='left'>" + strRollno + "</td>");
                            strrange1.Append("<td align='left'>" + dr["StudentName"].ToString() + "</td><td style='color:Red'>Fail</td><td>" + percent1.ToString("#.00") + "</td></tr>");
                            strrange1.Append("<tr id='tr0_" + range1 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0' >");
                            strrange1.Append(strsubheader.ToString());
                            strrange1.Append(strsubmarks.ToString());
                            strrange1.Append("</table></td></tr>");
                        }
                        else if (percent1 > 39 && percent1 < 50)
                        {
                            range2++;
                            strrange2.Append("<tr><td><img src='../Images/plus.jpg' id='img1_" + range2 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range2 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                            strrange2.Append("<td " + sclass + ">" + strresults + "</td><td>" + percent1.ToString("#.00") + "</td></tr>");
                            strrange2.Append("<tr id='tr1_" + range2 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                            strrange2.Append(strsubheader.ToString());
                            strrange2.Append(strsubmarks.ToString());
                            strrange2.Append("</table></td></tr>");
                        }
                        else if (percent1 > 49 && percent1 < 60)
                        {
                            range3++;
                            strrange3.Append("<tr><td><img src='../Images/plus.jpg' id='img2_" + range3 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range3 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                            strrange3.Append("<td " + sclass + ">" + strresults + "</td><td>" + percent1.ToString("#.00") + "</td></tr>");
                            strrange3.Append("<tr id='tr2_" + range3 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                            strrange3.Append(strsubheader.ToString());
                            strrange3.Append(strsubmarks.ToString());
                            strrange3.Append("</table></td></tr>");
                        }
                        else if (percent1 > 59 && percent1 < 70)
                        {
                            range4++;
                            strrange4.Append("<tr><td><img src='../Images/plus.jpg' id='img3_" + range4 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range4 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                            strrange4.Append("<td " + sclass + ">" + strresults + "</td><td>" + percent1.ToString("#.00") + "</td></tr>");
                            strrange4.Append("<tr id='tr3_" + range4 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                            strrange4.Append(strsubheader.ToString());
                            strrange4.Append(strsubmarks.ToString());
                            strrange4.Append("</table></td></tr>");
                        }
                        else if (percent1 > 69 && percent1 < 80)
                        {
                            range5++;
                            strrange5.Append("<tr><td><img src='../Images/plus.jpg' id='img4_" + range5 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range5 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                            strrange5.Append("<td " + sclass + ">" + strresults + "</td><td>" + percent1.ToString("#.00") + "</td></tr>");
                            strrange5.Append("<tr id='tr4_" + range5 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                            strrange5.Append(strsubheader.ToString());
                            strrange5.Append(strsubmarks.ToString());
                            strrange5.Append("</table></td></tr>");
                        }
                        else if (percent1 > 79 && percent1 < 90)
                        {
                            range6++;
                            strrange6.Append("<tr><td><img src='../Images/plus.jpg' id='img5_" + range6 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range6 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                            strrange6.Append("<td " + sclass + ">" + strresults + "</td><td>" + percent1.ToString("#.00") + "</td></tr>");
                            strrange6.Append("<tr id='tr5_" + range6 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                            strrange6.Append(strsubheader.ToString());
                            strrange6.Append(strsubmarks.ToString());
                            strrange6.Append("</table></td></tr>");
                        }
                        else if (percent1 > 89 && percent1 <= 100)
                        {
                            range7++;
                            strrange7.Append("<tr><td><img src='../Images/plus.jpg' id='img6_" + range7 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range7 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                            strrange7.Append("<td " + sclass + ">" + strresults + "</td><td>" + percent1.ToString("#.00") + "</td></tr>");
                            strrange7.Append("<tr id='tr6_" + range7 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2' cellspacing='0'>");
                            strrange7.Append(strsubheader.ToString());
                            strrange7.Append(strsubmarks.ToString());
                            strrange7.Append("</table></td></tr>");
                        }
                    }
                }
                // The tables are closed after the loop, then the summary, the '~' and popups div1
                // to div7 are written in order.
                strrange1.Append("</table></div>");
                strrange2.Append("</table></div>");
                strrange3.Append("</table></div>");
                strrange4.Append("</table></div>");
                strrange5.Append("</table></div>");
                strrange6.Append("</table></div>");
                strrange7.Append("</table></div>");
                strrecords.Append("<div id='tblReport'><table width='100%' cellpadding='0' cellspacing='1'>");
                strrecords.Append("<tr class=='gvHeaderStyle'><td style='width:14%'>0 - 39%</td><td style='width:14%'>40 - 49%</td><td style='width:14%'>50 - 59%</td>");
                strrecords.Append("<td style='width:14%'>60 - 69%</td><td style='width:14%'>70 - 79%</td><td style='width:14%'>80 - 89%</td>");
                strrecords.Append("<td style='width:14%'>90 - 100%</td></tr><tr><td colspan='7'>&nbsp;</td></tr>");
                strrecords.Append("<tr><td><span class='spanLink' onclick='_showDetails(1," + range1 + ")'>" + range1 + "</span></td><td><span class='spanLink' onclick='_showDetails(2," + range2 + ")'>" + range2 + "</span></td>");
                strrecords.Append("<td><span class='spanLink' onclick='_showDetails(3," + range3 + ")'>" + range3 + "</span></td><td><span class='spanLink' onclick='_showDetails(4," + range4 + ")'>" + range4 + "</span></td>");
                strrecords.Append("<td><span class='spanLink' onclick='_showDetails(5," + range5 + ")'>" + range5 + "</span></td><td><span class='spanLink' onclick='_showDetails(6," + range6 + ")'>" + range6 + "</span></td>");
                strrecords.Append("<td><span class='spanLink' onclick='_showDetails(7," + range7 + ")'>" + range7 + "</span></td></tr>");
                strrecords.Append("</table></div>~");
                strrecords.Append(strrange1.ToString());
                strrecords.Append(strrange2.ToString());
                strrecords.Append(strrange3.ToString());
                strrecords.Append(strrange4.ToString());
                strrecords.Append(strrange5.ToString());
                strrecords.Append(strrange6.ToString());
                strrecords.Append(strrange7.ToString());
            }
            else
            {
                // The regulation comes from the first subject row and is empty when table 2 has no
                // rows; it is passed to GetExternalGrades together with CourseId.
                string regulation = string.Empty;
                if (dtsubject.Rows.Count > 0)
                {
                    regulation = dtsubject.Rows[0]["regulation"].ToString();
                }
                DataTable dtgrades = objAdmin.GetExternalGrades(CourseId, regulation);

                // The Failed popup leaves its value header cell empty; the other three popups
                // label it SGPA.
                strrange1.Append("<div id='div1' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
                strrange1.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:5%'>Sl.No</td><td style='width:15%' align='left'>Roll.No</td>");
                strrange1.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Result</td><td style='width:10%'></td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(1)'><b>X</b></td></tr>");
                strrange2.Append("<div id='div2' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
                strrange2.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
                strrange2.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Result</td><td style='width:10%'>SGPA</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(2)'><b>X</b></td></tr>");
                strrange3.Append("<div id='div3' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
                strrange3.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
                strrange3.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Result</td><td style='width:10%'>SGPA</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(3)'><b>X</b></td></tr>");
                strrange4.Append("<div id='div4' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
                strrange4.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
                strrange4.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Result</td><td style='width:10%'>SGPA</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(4)'><b>X</b></td></tr>");
                foreach (DataRow dr in dt.Rows)
                {
                    DataRow[] drmarks = dtmarks.Select("StudentId=" + dr["StudentId"].ToString());
                    if (drmarks.Length > 0)
                    {
                        string strresults = "";
                        StringBuilder strsubmarks = new StringBuilder();
                        strsubmarks.Append("<tr>");
                        double gradepoints = 0;
                        double credits = 0;
                        // Here F or AB subjects are left out of the weighted sums. Because SGPA is
                        // only computed for non-failing students, the SGPA equals the one from
                        // ShowBranchAnalysis_Grade.
                        foreach (DataRow dr1 in dts.Rows)
                        {
                            drmarks = dtmarks.Select("StudentId=" + dr["StudentId"].ToString() + " And SubjectId=" + dr1["SubjectId"].ToString());
                            if (drmarks.Length > 0)
                            {
                                strsubmarks.Append("<td>" + drmarks[0]["grade"].ToString() + "</td>");
                                if (drmarks[0]["grade"].ToString() == "F" || drmarks[0]["grade"].ToString() == "AB")
                                {
                                    strresults = "Fail";
                                }
                                else
                                {
                                    gradepoints += Convert.ToDouble(drmarks[0]["gradepoints"]) * Convert.ToDouble(drmarks[0]["subjectcredits"]);
                                    credits += Convert.ToDouble(drmarks[0]["subjectcredits"]);
                                }
                            }
                        }
                        strsubmarks.Append("</tr>");
                        object objsum = dtmarks.Compute("sum(totalmaxmarks)", "studentid=" + dr["studentid"].ToString());
                        double sgpa = 0;
                        // The guard is on credits, not grade points, so a passing student whose
                        // grade points are all 0 gets SGPA 0 without dividing by zero. Example: 53
                        // / 7 = 7.57.
                        if (strresults != "Fail" && credits > 0)
                        {
                            sgpa = gradepoints / credits;
                        }
                        if (strresults == string.Empty)
                        {
                            strresults = "Pass";
                            string sclass = string.Empty;
                        }
                        string strRollno = General.AppendProfileLink(dr["RollNo"].ToString(), true);
                        // Bands here are Fail, [1,6], (6,8] and >8, so 6.0 counts under 1-6 and
                        // 8.0 under 6-8. ShowBranchAnalysis_Grade splits them as [6,8) and >=8.
                        // Passing rows print "Pass" directly, and an SGPA below 1 matches no band.
                        if (strresults == "Fail")
                        {
                            range1++;
                            strrange1.Append("<tr><td><img src='../Images/plus.jpg' id='img0_" + range1 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range1 + "</td><td align='left'>" + strRollno + "</td>");
                            strrange1.Append("<td align='left'>" + dr["StudentName"].ToString() + "</td><td style='color:Red'>Fail</td><td></td></tr>");
                            strrange1.Append("<tr id='tr0_" + range1 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0' >");
                            strrange1.Append(strsubheader.ToString());
                            strrange1.Append(strsubmarks.ToString());
                            strrange1.Append("</table></td></tr>");
                        }
                        else if (sgpa >= 1 && sgpa <= 6)
                        {
                            range2++;
                            strrange2.Append("<tr><td><img src='../Images/plus.jpg' id='img1_" + range2 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range2 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                            strrange2.Append("<td>Pass</td><td>" + sgpa.ToString("#.00") + "</td></tr>");
                            strrange2.Append("<tr id='tr1_" + range2 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                            strrange2.Append(strsubheader.ToString());
                            strrange2.Append(strsubmarks.ToString());
                            strrange2.Append("</table></td></tr>");
                        }
                        else if (sgpa > 6 && sgpa <= 8)
                        {
                            range3++;
                            strrange3.Append("<tr><td><img src='../Images/plus.jpg' id='img2_" + range3 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range3 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                            strrange3.Append("<td>Pass</td><td>" + sgpa.ToString("#.00") + "</td></tr>");
                            strrange3.Append("<tr id='tr2_" + range3 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                            strrange3.Append(strsubheader.ToString());
                            strrange3.Append(strsubmarks.ToString());
                            strrange3.Append("</table></td></tr>");
                        }
                        else if (sgpa > 8)
                        {
                            range4++;
                            strrange4.Append("<tr><td><img src='../Images/plus.jpg' id='img3_" + range4 + "' onclick='_onImageClick(this)' title='Expand to view marks'/></td><td>" + range4 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                            strrange4.Append("<td>Pass</td><td>" + sgpa.ToString("#.00") + "</td></tr>");
                            strrange4.Append("<tr id='tr3_" + range4 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                            strrange4.Append(strsubheader.ToString());
                            strrange4.Append(strsubmarks.ToString());
                            strrange4.Append("</table></td></tr>");
                        }
                    }
                }
                // The four tables are closed, then the summary with Failed, 1-6, 6-8 and 8-10
                // labels, a '~', and popups div1 to div4 are written in order.
                strrange1.Append("</table></div>");
                strrange2.Append("</table></div>");
                strrange3.Append("</table></div>");
                strrange4.Append("</table></div>");
                strrecords.Append("<div id='tblReport'><table width='100%' cellpadding='0' cellspacing='1'>");
                strrecords.Append("<tr class=='gvHeaderStyle'><td style='width:14%'>Failed</td><td style='width:14%'>1-6 SGPA</td><td style='width:14%'>6-8 SGPA</td>");
                strrecords.Append("<td style='width:14%'>8-10 SGPA</td></tr><tr><td colspan='4'>&nbsp;</td></tr>");
                strrecords.Append("<tr><td><span class='spanLink' onclick='_showDetails(1," + range1 + ")'>" + range1 + "</span></td><td><span class='spanLink' onclick='_showDetails(2," + range2 + ")'>" + range2 + "</span></td>");
                strrecords.Append("<td><span class='spanLink' onclick='_showDetails(3," + range3 + ")'>" + range3 + "</span></td><td><span class='spanLink' onclick='_showDetails(4," + range4 + ")'>" + range4 + "</span></td></tr>");
                strrecords.Append("</table></div>~");
                strrecords.Append(strrange1.ToString());
                strrecords.Append(strrange2.ToString());
                strrecords.Append(strrange3.ToString());
                strrecords.Append(strrange4.ToString());
            }
        }
        return strrecords.ToString();
    }
    /// <summary>
    /// Builds the per-subject result table for one section, with faculty names, registered,
    /// attended and passed counts, plus a hidden edit grid for changing the faculty. The result is
    /// the report, a '~', then the grid. When there is no data, it is a single "No data found" span
    /// with no '~'.
    /// </summary>
    [AjaxMethod]
    public string ShowFacultyAnalysis(int CourseId, int BranchId, int SemesterId, int MarksSemester, int Section, string SelectedSemester, string CurrentSemester, string courseName, string branchName, bool allowEdit,int batch,string examsystem)
    {
        StringBuilder strrecords = new StringBuilder();
        StringBuilder strfaculty = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        string att = "";
        // GetFacultyAnalysis is called with 'F' and fills att through its ref argument. att is
        // later written as the argument of the Update button's _onUpdateClick call.
        DataTable dt = objAdmin.GetFacultyAnalysis(CourseId, BranchId, MarksSemester, SemesterId, Section, 'F',batch, ref att);
        if (dt != null && dt.Rows.Count > 0)
        {
            // A single department dropdown is bound once from GetDepartments(0), with "Select"/-1
            // inserted first and onchange calling fillFaculty(this). The same control is rendered
            // again for every row with a different selection, so all rows share the same options.
            DataTable dt2 = objAdmin.GetDepartments(0);
            DropDownList ddldept = new DropDownList();
            ddldept.DataTextField = "DepartmentName";
            ddldept.DataValueField = "DepartmentId";
            ddldept.DataSource = dt2;
            ddldept.DataBind();
            ddldept.Items.Insert(0, new ListItem("Select", "-1"));
            ddldept.Attributes.Add("onchange", "fillFaculty(this)");
            strrecords.Append("<center><div id='tblReport'  style='background-color:White'>");
            strrecords.Append(General.ReportHead("UNIVERSITY EXAM RESULT ANALYSIS"));
            // The caller-supplied text is HTML-encoded before use. The branch name appears only
            // when BranchId > 0, and the section label comes from General.GetSectionCharacter.
            // SelectedSemester and CurrentSemester must be non-null for ToUpper.
            string heading = HttpUtility.HtmlEncode(SelectedSemester.ToUpper()) + " ANALYSIS OF " + HttpUtility.HtmlEncode(courseName) + ", " + HttpUtility.HtmlEncode(CurrentSemester.ToUpper()) + " " + ((BranchId > 0) ? HttpUtility.HtmlEncode(branchName) : "") + "(Section- " + General.GetSectionCharacter(Section) + ")";
            strrecords.Append("<div class='reportHeading1'>" + heading + "</div>");
            strrecords.Append("<table width='100%' cellpadding='2' cellspacing='0' id='tblAReport'>");
            strfaculty.Append("<table width='95%' cellspacing='0' cellpadding='2' id='tblEdit' class='popupTable' style='display:none'>");
            strfaculty.Append("<tr class='gvHeaderStyle' align='left'><td>S.No</td><td>Subject</td><td>Department</td><td>Name of the Faculty</td></tr>");
            // The marks header ends with % of pass and Highest Marks. The grade header adds a last
            // column for the most frequent grade, filled from maxobtainedgrade. The second header
            // row puts the Reg, Attend and Pass labels under Total No of Students.
            if (examsystem == "M")
            {
                strrecords.Append("<tr class='reportHeading2WithBackground'>");
                strrecords.Append("<td class='cellBorder'>S.No</td><td class='cellBorder'>Subject</td><td class='cellBorder'>Name of the Faculty</td>");
                strrecords.Append("<td colspan='3' align='center' class='cellBorder' align='center'>Total No of Students</td>");
                strrecords.Append("<td class='cellBorder' align='center'>% of pass</td><td class='cellBorder' align='center'>Highest Marks</td>");
                strrecords.Append("</tr>");
                strrecords.Append("<tr class='reportHeading2WithBackground'><td >&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td>");
                strrecords.Append("<td class='cellBorder'>No.of Reg</td><td class='cellBorder'>No.of Attend</td><td class='cellBorder'>No.of pass</td>");
                strrecords.Append("<td>&nbsp;</td><td>&nbsp;</td>");
                strrecords.Append("</tr>");
            }
            else
            {
                strrecords.Append("<tr class='reportHeading2WithBackground'>");
                strrecords.Append("<td class='cellBorder'>S.No</td><td class='cellBorder'>Subject</td><td class='cellBorder'>Name of the Faculty</td>");
                strrecords.Append("<td colspan='3' align='center' class='cellBorder'>Total No of Students</td>");
                strrecords.Append("<td class='cellBorder' align='center'>Pass %</td><td class='cellBorder' align='center'>No.Of Students<br/>Obtained</br>Top Grade</td><td class='cellBorder' align='center'>Grade Got</br>More Students</td>");
                strrecords.Append("</tr>");
                strrecords.Append("<tr class='reportHeading2WithBackground'><td >&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td>");
                strrecords.Append("<td class='cellBorder' align='center'>No.of Reg</td><td class='cellBorder' align='center'>No.of Attend</td><td class='cellBorder' align='center'>No.of pass</td>");
                strrecords.Append("<td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td>");
                strrecords.Append("</tr>");
            }
            int sno = 1;
            // Only rows with NoOfAttend >= 0 are listed, in displayorder. sno numbers the listed
            // rows from 1 and is shared by the report and the edit grid, so row n in both refers
            // to the same subject.
            DataRow[] dr = dt.Select("NoOfAttend>=0", "displayorder");
            foreach (DataRow dr1 in dr)
            {
                double attended = Convert.ToDouble(dr1["NoOfAttend"]);
                double passed = Convert.ToDouble(dr1["NoOfPass"]);
                strrecords.Append("<tr><td class='cellBorder'>" + sno + "</td>");
                strrecords.Append("<td align='left' class='cellBorder' >" + dr1["SubjectName"].ToString() + "</td>");
                strrecords.Append("<td align='left' class='cellBorder'>" + dr1["Faculty"].ToString() + "</td>");
                strrecords.Append("<td class='cellBorder' align='center'>" + dr1["NoOfReg"].ToString() + "</td>");
                strrecords.Append("<td class='cellBorder' align='center'>" + attended + "</td>");
                strrecords.Append("<td class='cellBorder' align='center'>" + passed + "</td>");
                // The pass percentage is taken over attended students and rounded to a whole
                // number by Math.Round, which rounds halves to even: 38 of 45 gives 84.44, which
                // becomes 84, and 33 of 40 gives 82.5, which becomes 82. With no attendees the
                // result is 0.
                double passpercent = (attended > 0) ? Math.Round((passed / attended) * 100) : 0;
                strrecords.Append("<td class='cellBorder' align='center'>" + passpercent + "</td>");
                strrecords.Append("<td class='cellBorder' align='center'>" + dr1["HighMark"].ToString() + "</td>");
                // Only an examsystem of exactly "G" adds the maxobtainedgrade cell.
                if(examsystem == "G")
                    strrecords.Append("<td class='cellBorder' align='center'>" + dr1["maxobtainedgrade"].ToString() + "</td>");
                strrecords.Append("</tr>");
                StringWriter strWriter = new StringWriter();
                HtmlTextWriter htmlWriter = new HtmlTextWriter(strWriter);
                // SelectedIndex is reset to 0, the "Select" item, before each row so the previous
                // row's choice does not carry over. A departmentid of "0" keeps "Select". An id
                // not among the items gives IndexOf -1, which clears the selection.
                ddldept.SelectedIndex = 0;
                if (dr1["departmentid"].ToString() != "0")
                {
                    ddldept.SelectedIndex = ddldept.Items.IndexOf(ddldept.Items.FindByValue(dr1["departmentid"].ToString()));
                }
                // RenderControl writes the dropdown's HTML into a StringWriter outside the page's
                // own render, and the captured text is placed in the department cell.
                ddldept.RenderControl(htmlWriter);
                string strddl = htmlWriter.InnerWriter.ToString();
                strWriter.Close();
                htmlWriter.Close();
                strfaculty.Append("<tr align='left'>");
                strfaculty.Append("<td>" + sno + "</td>");
                // The subject cell carries the subjectid in its name attribute, and the faculty
                // cell is named "faculty". These are the per-subject values the edit grid exposes.
                strfaculty.Append("<td align='left'  name='" + dr1["subjectid"].ToString() + "'>" + dr1["SubjectName"].ToString() + "</td>");
                strfaculty.Append("<td align='left'>" + strddl + "</td>");
                strfaculty.Append("<td name='faculty'>");
                // A faculty dropdown is built only when the row already has a facultyid other than
                // "0". It lists employees from GetEmployeesListVELTEVIO(0, 'A', 0, 'T') and
                // preselects the saved faculty; otherwise the cell stays empty. The employee list
                // is queried again for every such row.
                if (dr1["facultyid"].ToString() != "0")
                {
                    CAPEmpDAL objEmployee = new CAPEmpDAL();
                    DropDownList ddlfaculty = new DropDownList();
                    ddlfaculty.DataTextField = "employeename";
                    ddlfaculty.DataValueField = "employeeid";
                    ddlfaculty.DataSource = objEmployee.GetEmployeesListVELTEVIO(0, 'A', 0, 'T');
                    ddlfaculty.DataBind();
                    ddlfaculty.SelectedIndex = ddlfaculty.Items.IndexOf(ddlfaculty.Items.FindByValue(dr1["facultyid"].ToString()));
                    strWriter = new StringWriter();
                    htmlWriter = new HtmlTextWriter(strWriter);
                    ddlfaculty.RenderControl(htmlWriter);
                    strfaculty.Append(htmlWriter.InnerWriter.ToString());
                }
                strfaculty.Append("</td>");
                strfaculty.Append("</tr>");
                sno++;
            }
            strrecords.Append("</table>");
            strrecords.Append("</div></center>");
            strrecords.Append("<table id='tblBottom'><tr align='left'>");
            strrecords.Append("<td><input type='button' value='Print' class='buttonStyle' onclick='PrintReport()'/></td>");
            strrecords.Append("<td><input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick()'/></td>");
            // The Update Faculty button, which calls _onEditClick, is added only when allowEdit is
            // true; Print and Cancel are always present.
            if (allowEdit)
            {
                strrecords.Append("<td><input type='button' value='Update Faculty' class='buttonStyle' onclick='_onEditClick()'/>");
            }
            strrecords.Append("</tr></table>");
            // The edit grid ends with Update and Cancel buttons and is appended after a '~', so
            // the report and the grid can be told apart in the returned string.
            strfaculty.Append("<tr><td colspan='3' style='white-space:nowrap'><input type='button' value='Update' class='buttonStyle' onclick=\"_onUpdateClick('" + att + "')\"/>");
            strfaculty.Append("<input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick1()'/></td></tr>");
            strfaculty.Append("</table>");
            strrecords.Append("~" + strfaculty.ToString());
        }
        else
        {
            strrecords.Append("<span class='style24'>No data found</span>");
        }
        return strrecords.ToString();
    }

    /// <summary>
    /// All-sections variant. It passes section 0 to GetFacultyAnalysis and adds up each subject's
    /// rows into one line, with no faculty column and no edit grid. The Section parameter is not
    /// used for the query.
    /// </summary>
    [AjaxMethod]
    public string ShowFacultyAnalysis_AllSections(int CourseId, int BranchId, int SemesterId, int MarksSemester, int Section, string SelectedSemester, string CurrentSemester, string courseName, string branchName, bool allowEdit, int batch, string examsystem)
    {
        StringBuilder strrecords = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        string att = "";
        DataTable dt = objAdmin.GetFacultyAnalysis(CourseId, BranchId, MarksSemester, SemesterId, 0, 'F', batch, ref att);
        if (dt != null && dt.Rows.Count > 0)
        {
            strrecords.Append("<center><div id='tblReport'  style='background-color:White'>");
            strrecords.Append(General.ReportHead("UNIVERSITY EXAM RESULT ANALYSIS"));
            string heading = HttpUtility.HtmlEncode(SelectedSemester.ToUpper()) + " ANALYSIS OF " + HttpUtility.HtmlEncode(courseName) + ", " + HttpUtility.HtmlEncode(CurrentSemester.ToUpper()) + " " + ((BranchId > 0) ? HttpUtility.HtmlEncode(branchName) : "");
            strrecords.Append("<div class='reportHeading1'>" + heading + "</div>");
            strrecords.Append("<table width='100%' cellpadding='2' cellspacing='0' id='tblAReport'>");
            if (examsystem == "M")
            {
                strrecords.Append("<tr class='reportHeading2WithBackground'>");
                strrecords.Append("<td class='cellBorder'>S.No</td><td class='cellBorder'>Subject</td>");
                strrecords.Append("<td colspan='3' align='center' class='cellBorder' align='center'>Total No of Students</td>");
                strrecords.Append("<td class='cellBorder' align='center'>% of pass</td><td class='cellBorder' align='center'>Highest Marks</td>");
                strrecords.Append("</tr>");
                strrecords.Append("<tr class='reportHeading2WithBackground'><td >&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td>");
                strrecords.Append("<td class='cellBorder'>No.of Reg</td><td class='cellBorder'>No.of Attend</td><td class='cellBorder'>No.of pass</td>");
                strrecords.Append("</tr>");
            }
            else
            {
                strrecords.Append("<tr class='reportHeading2WithBackground'>");
                strrecords.Append("<td class='cellBorder'>S.No</td>");
                strrecords.Append("<td class='cellBorder'>Subject</td>");
                strrecords.Append("<td colspan='3' align='center' class='cellBorder'>Total No of Students</td>");
                strrecords.Append("<td class='cellBorder' align='center'>Pass %</td>");
                strrecords.Append("</tr>");
                strrecords.Append("<tr class='reportHeading2WithBackground'>");
                strrecords.Append("<td >&nbsp;</td>");
                strrecords.Append("<td>&nbsp;</td>");
                strrecords.Append("<td class='cellBorder' align='center'>No.of Reg</td><td class='cellBorder' align='center'>No.of Attend</td><td class='cellBorder' align='center'>No.of pass</td><td>&nbsp;</td>");
                strrecords.Append("</tr>");
            }
            int sno = 1;
            DataView dv = dt.DefaultView;
            // The distinct subject ids are listed in first-seen order. For each one, NoOfReg,
            // NoOfAttend and NoOfPass are summed over all matching rows, and a null sum leaves 0.
            // Unlike the single-section report, rows are not filtered on NoOfAttend >= 0 before
            // summing.
            DataTable dst = dv.ToTable(true, "subjectid");
            DataRow[] drchk = dt.Select("NoOfAttend>=0");
            foreach (DataRow dr in dst.Rows)
            {
                DataRow[] dr1 = dt.Select("subjectid=" + dr["subjectid"].ToString());
                object result1 = dt.Compute("sum(NoOfReg)", "subjectid=" + dr["subjectid"].ToString());
                double registered = 0;
                if (result1 != null && result1 != DBNull.Value)
                {
                    registered = Convert.ToDouble(result1);
                }
                result1 = dt.Compute("sum(NoOfAttend)", "subjectid=" + dr["subjectid"].ToString());
                double attended = 0;
                if (result1 != null && result1 != DBNull.Value)
                {
                    attended = Convert.ToDouble(result1);
                }
                double passed = 0;
                result1 = dt.Compute("sum(NoOfPass)", "subjectid=" + dr["subjectid"].ToString());
                if (result1 != null && result1 != DBNull.Value)
                {
                    passed = Convert.ToDouble(result1);
                }
                strrecords.Append("<tr><td class='cellBorder'>" + sno + "</td>");
                // The subject name is taken from the first row for that subject.
                strrecords.Append("<td align='left' class='cellBorder' >" + dr1[0]["SubjectName"].ToString() + "</td>");
                strrecords.Append("<td class='cellBorder' align='center'>" + registered + "</td>");
                strrecords.Append("<td class='cellBorder' align='center'>" + attended + "</td>");
                strrecords.Append("<td class='cellBorder' align='center'>" + passed + "</td>");
                // The pass percentage uses the summed counts. Example: attended 58 and 55 and
                // passed 50 and 40 give 90 of 113, which is 79.6 and rounds to 80.
                double passpercent = (attended > 0) ? Math.Round((passed / attended) * 100) : 0;
                strrecords.Append("<td class='cellBorder' align='center'>" + passpercent + "</td>");
                strrecords.Append("</tr>");
                sno++;
            }
            strrecords.Append("</table>");
            strrecords.Append("</div></center>");
            strrecords.Append("<table id='tblBottom'><tr align='left'>");
            strrecords.Append("<td><input type='button' value='Print' class='buttonStyle' onclick='PrintReport()'/></td>");
            strrecords.Append("<td><input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick()'/></td>");
            strrecords.Append("</tr></table>");
        }
        else
        {
            strrecords.Append("<span class='style24'>No data found</span>");
        }
        return strrecords.ToString();
    }
    /// <summary>
    /// Reports, for every student of the listed branches, an average over semesters. An examsystem
    /// of "M" gives an average percentage in seven bands; any other value gives a CGPA in Failed
    /// plus three bands. arrIds is handed unchanged to the helper methods. The output keeps the
    /// usual summary, '~' and popup layout.
    /// </summary>
    [AjaxMethod]
    public string ShowAveragePercentAnalysis(int courseId, int branchId, int semesterId, string selectedSemester, string[] arrIds, int batch, int sectionId, int[] arrbranchid,string examsystem)
    {
        StringBuilder strrecords = new StringBuilder();
        int range1 = 0;
        int range2 = 0;
        int range3 = 0;
        int range4 = 0;
        int range5 = 0;
        int range6 = 0;
        int range7 = 0;

        StringBuilder strrange1 = new StringBuilder();
        StringBuilder strrange2 = new StringBuilder();
        StringBuilder strrange3 = new StringBuilder();
        StringBuilder strrange4 = new StringBuilder();
        StringBuilder strrange5 = new StringBuilder();
        StringBuilder strrange6 = new StringBuilder();
        StringBuilder strrange7 = new StringBuilder();
        if (examsystem == "M")
        {
            strrange1.Append("<div id='div1' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
            strrange1.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:5%'>Sl.No</td><td style='width:15%' align='left'>Roll.No</td>");
            strrange1.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Avg.%</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(1)'><b>X</b></td></tr>");
            strrange2.Append("<div id='div2' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
            strrange2.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
            strrange2.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Avg.%</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(2)'><b>X</b></td></tr>");
            strrange3.Append("<div id='div3' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
            strrange3.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
            strrange3.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Avg.%</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(3)'><b>X</b></td></tr>");
            strrange4.Append("<div id='div4' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
            strrange4.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
            strrange4.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Avg.%</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(4)'><b>X</b></td></tr>");
            strrange5.Append("<div id='div5' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
            strrange5.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
            strrange5.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Avg.%</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(5)'><b>X</b></td></tr>");
            strrange6.Append("<div id='div6' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
            strrange6.Append("<table width='100%' class='popupTable' id='tbldetails' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
            strrange6.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Avg.%</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(6)'><b>X</b></td></tr>");
            strrange7.Append("<div id='div7' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
            strrange7.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
            strrange7.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>Avg.%</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(7)'><b>X</b></td></tr>");
            // dt1 starts with no columns. The first branch that returns rows supplies its schema
            // through Clone, and rows from every branch are then imported into dt1. If no branch
            // returns rows, dt1 stays empty and every count is 0.
            DataTable dt1 = new DataTable();
            for (int index = 0; index < arrbranchid.Length; index++)
            {
                DataTable dt = CalculateAveragePercent(courseId, arrbranchid[index], semesterId, arrIds, batch, sectionId);
                if (dt != null && dt.Rows.Count > 0)
                {
                    if (dt1.Columns.Count == 0)
                    {
                        dt1 = dt.Clone();
                    }
                    foreach (DataRow dr in dt.Rows)
                    {
                        dt1.ImportRow(dr);
                    }
                }
            }
            // AvgPercent comes from CalculateAveragePercent, and the same ordered band tests give
            // [0,40) through [90,100]. These rows have no expand image, and each hidden tr holds
            // an empty table, which keeps the tr{band}_{n} ids of the other reports. Band 1 rows
            // add a Fail cell before the percentage.
            foreach (DataRow dr in dt1.Rows)
            {
                double percent1 = Convert.ToDouble(dr["AvgPercent"]);
                string strRollno = General.AppendProfileLink(dr["RollNo"].ToString(), true);
                if (percent1 >= 0 && percent1 < 40)
                {
                    range1++;
                    strrange1.Append("<tr><td></td><td>" + range1 + "</td><td align='left'>" + strRollno + "</td>");
                    strrange1.Append("<td align='left'>" + dr["StudentName"].ToString() + "</td><td>Fail</td><td>" + percent1.ToString("#.00") + "</td></tr>");
                    strrange1.Append("<tr id='tr0_" + range1 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0' >");
                    strrange1.Append("</table></td></tr>");
                }
                else if (percent1 > 39 && percent1 < 50)
                {
                    range2++;
                    strrange2.Append("<tr><td></td><td>" + range2 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                    strrange2.Append("<td>" + percent1.ToString("#.00") + "</td></tr>");
                    strrange2.Append("<tr id='tr1_" + range2 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                    strrange2.Append("</table></td></tr>");
                }
                else if (percent1 > 49 && percent1 < 60)
                {
                    range3++;
                    strrange3.Append("<tr><td></td><td>" + range3 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                    strrange3.Append("<td>" + percent1.ToString("#.00") + "</td></tr>");
                    strrange3.Append("<tr id='tr2_" + range3 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                    strrange3.Append("</table></td></tr>");
                }
                else if (percent1 > 59 && percent1 < 70)
                {
                    range4++;
                    strrange4.Append("<tr><td></td><td>" + range4 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                    strrange4.Append("<td>" + percent1.ToString("#.00") + "</td></tr>");
                    strrange4.Append("<tr id='tr3_" + range4 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                    strrange4.Append("</table></td></tr>");
                }
                else if (percent1 > 69 && percent1 < 80)
                {
                    range5++;
                    strrange5.Append("<tr><td></td><td>" + range5 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                    strrange5.Append("<td>" + percent1.ToString("#.00") + "</td></tr>");
                    strrange5.Append("<tr id='tr4_" + range5 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                    strrange5.Append("</table></td></tr>");
                }
                else if (percent1 > 79 && percent1 < 90)
                {
                    range6++;
                    strrange6.Append("<tr><td></td><td>" + range6 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                    strrange6.Append("<td>" + percent1.ToString("#.00") + "</td></tr>");
                    strrange6.Append("<tr id='tr5_" + range6 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                    strrange6.Append("</table></td></tr>");
                }
                else if (percent1 > 89 && percent1 <= 100)
                {
                    range7++;
                    strrange7.Append("<tr><td></td><td>" + range7 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                    strrange7.Append("<td>" + percent1.ToString("#.00") + "</td></tr>");
                    strrange7.Append("<tr id='tr6_" + range7 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2' cellspacing='0'>");
                    strrange7.Append("</table></td></tr>");
                }
            }
            strrange1.Append("</table></div>");
            strrange2.Append("</table></div>");
            strrange3.Append("</table></div>");
            strrange4.Append("</table></div>");
            strrange5.Append("</table></div>");
            strrange6.Append("</table></div>");
            strrange7.Append("</table></div>");
            // The summary uses the same seven labels and _showDetails links as the single-semester
            // reports.
            strrecords.Append("<div id='tblReport'><table width='100%' cellpadding='0' cellspacing='1'>");
            strrecords.Append("<tr class=='gvHeaderStyle'><td style='width:14%'>0 - 39%</td><td style='width:14%'>40 - 49%</td><td style='width:14%'>50 - 59%</td>");
            strrecords.Append("<td style='width:14%'>60 - 69%</td><td style='width:14%'>70 - 79%</td><td style='width:14%'>80 - 89%</td>");
            strrecords.Append("<td style='width:14%'>90 - 100%</td></tr><tr><td colspan='7'>&nbsp;</td></tr>");
            strrecords.Append("<tr><td><span class='spanLink' onclick='_showDetails(1," + range1 + ")'>" + range1 + "</span></td><td><span class='spanLink' onclick='_showDetails(2," + range2 + ")'>" + range2 + "</span></td>");
            strrecords.Append("<td><span class='spanLink' onclick='_showDetails(3," + range3 + ")'>" + range3 + "</span></td><td><span class='spanLink' onclick='_showDetails(4," + range4 + ")'>" + range4 + "</span></td>");
            strrecords.Append("<td><span class='spanLink' onclick='_showDetails(5," + range5 + ")'>" + range5 + "</span></td><td><span class='spanLink' onclick='_showDetails(6," + range6 + ")'>" + range6 + "</span></td>");
            strrecords.Append("<td><span class='spanLink' onclick='_showDetails(7," + range7 + ")'>" + range7 + "</span></td></tr>");
            strrecords.Append("</table></div>~");
            strrecords.Append(strrange1.ToString());
            strrecords.Append(strrange2.ToString());
            strrecords.Append(strrange3.ToString());
            strrecords.Append(strrange4.ToString());
            strrecords.Append(strrange5.ToString());
            strrecords.Append(strrange6.ToString());
            strrecords.Append(strrange7.ToString());
        }
        else
        {
            strrange1.Append("<div id='div1' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
            strrange1.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:5%'>Sl.No</td><td style='width:15%' align='left'>Roll.No</td>");
            strrange1.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>CGPA</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(1)'><b>X</b></td></tr>");
            strrange2.Append("<div id='div2' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
            strrange2.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
            strrange2.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>CGPA</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(2)'><b>X</b></td></tr>");
            strrange3.Append("<div id='div3' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
            strrange3.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
            strrange3.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>CGPA</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(3)'><b>X</b></td></tr>");
            strrange4.Append("<div id='div4' style='width:95%;display:none;left:50px;top:100px;' class='popupTable'>");
            strrange4.Append("<table width='100%' class='innerTable' cellspacing='0'><tr class='gvHeaderStyle'><td style='width:5%'></td><td style='width:10%'>Sl.No</td><td style='width:20%' align='left'>Roll.No</td>");
            strrange4.Append("<td style='width:50%' align='left'>Name</td><td style='width:10%'>CGPA</td><td align='right' style='font-family:Arial;font-size:16;color:Blue;cursor:hand' onclick='_divClose(4)'><b>X</b></td></tr>");
            // The same merge as the marks path, using the per-branch tables from
            // CalculateAveragePercent_Grade.
            DataTable dt1 = new DataTable();
            for (int index = 0; index < arrbranchid.Length; index++)
            {
                DataTable dt = CalculateAveragePercent_Grade(courseId, arrbranchid[index], semesterId, arrIds, batch, sectionId);
                if (dt != null && dt.Rows.Count > 0)
                {
                    if (dt1.Columns.Count == 0)
                    {
                        dt1 = dt.Clone();
                    }
                    foreach (DataRow dr in dt.Rows)
                    {
                        dt1.ImportRow(dr);
                    }
                }
            }
            // A CGPA of exactly 0 counts as Failed; CalculateAveragePercent_Grade returns 0 for
            // any student with an F or AB grade. The remaining bands are [1,6), [6,8) and >=8, so
            // a value between 0 and 1 falls in none.
            foreach (DataRow dr in dt1.Rows)
            {
                double cgpa = Convert.ToDouble(dr["cgpa"]);
                string strRollno = General.AppendProfileLink(dr["RollNo"].ToString(), true);
                if (cgpa == 0)
                {
                    range1++;
                    strrange1.Append("<tr><td></td><td>" + range1 + "</td><td align='left'>" + strRollno + "</td>");
                    strrange1.Append("<td align='left'>" + dr["StudentName"].ToString() + "</td><td>Fail</td><td></td></tr>");
                    strrange1.Append("<tr id='tr0_" + range1 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0' >");
                    strrange1.Append("</table></td></tr>");
                }
                else if (cgpa >= 1 && cgpa < 6)
                {
                    range2++;
                    strrange2.Append("<tr><td></td><td>" + range2 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                    strrange2.Append("<td>" + cgpa.ToString("#.00") + "</td></tr>");
                    strrange2.Append("<tr id='tr1_" + range2 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                    strrange2.Append("</table></td></tr>");
                }
                else if (cgpa >= 6 && cgpa < 8)
                {
                    range3++;
                    strrange3.Append("<tr><td></td><td>" + range3 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                    strrange3.Append("<td>" + cgpa.ToString("#.00") + "</td></tr>");
                    strrange3.Append("<tr id='tr2_" + range3 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                    strrange3.Append("</table></td></tr>");
                }
                else if (cgpa >= 8)
                {
                    range4++;
                    strrange4.Append("<tr><td></td><td>" + range4 + "</td><td align='left'>" + strRollno + "</td><td align='left'>" + dr["StudentName"].ToString() + "</td>");
                    strrange4.Append("<td>" + cgpa.ToString("#.00") + "</td></tr>");
                    strrange4.Append("<tr id='tr3_" + range4 + "' style='display:none'><td></td><td colspan='4'><table width='100%' class='popupTable' cellpadding='2'  cellspacing='0'>");
                    strrange4.Append("</table></td></tr>");
                }
            }
            strrange1.Append("</table></div>");
            strrange2.Append("</table></div>");
            strrange3.Append("</table></div>");
            strrange4.Append("</table></div>");
            // Four count links call _showDetails with bands 1 to 4, matching popups div1 to div4.
            strrecords.Append("<div id='tblReport'><table width='100%' cellpadding='0' cellspacing='1'>");
            strrecords.Append("<tr class=='gvHeaderStyle'>");
            strrecords.Append("<td style='width:14%'>Failed</td><td style='width:14%'>1-6 CGPA</td><td style='width:14%'>6-8 CGPA</td>");
            strrecords.Append("<td style='width:14%'>8-10 CGPA</td>");
            strrecords.Append("</tr>");
            strrecords.Append("<tr><td><span class='spanLink' onclick='_showDetails(1," + range1 + ")'>" + range1 + "</span></td><td><span class='spanLink' onclick='_showDetails(2," + range2 + ")'>" + range2 + "</span></td>");
            strrecords.Append("<td><span class='spanLink' onclick='_showDetails(3," + range3 + ")'>" + range3 + "</span></td><td><span class='spanLink' onclick='_showDetails(4," + range4 + ")'>" + range4 + "</span></td>");
            strrecords.Append("</tr>");
            strrecords.Append("</table></div>~");
            strrecords.Append(strrange1.ToString());
            strrecords.Append(strrange2.ToString());
            strrecords.Append(strrange3.ToString());
            strrecords.Append(strrange4.ToString());
        }
        return strrecords.ToString();
    }

    /// <summary>
    /// Returns one row per student in table 0, with RollNo, StudentName and AvgPercent, covering
    /// all the marks rows GetExternalMarks returns. Students without marks are included too.
    /// </summary>
    private DataTable CalculateAveragePercent(int CourseId, int BranchId, int SemesterId, string[] ArrSemId, int batch, int SectionId)
    {
        int totalsem = ArrSemId.Length;
        DataTable dt2 = new DataTable();
        dt2.Columns.Add("RollNo", Type.GetType("System.String"));
        dt2.Columns.Add("StudentName", Type.GetType("System.String"));
        dt2.Columns.Add("AvgPercent", Type.GetType("System.Double"));
        objAdmin = new CAPAdminDAL();
        // Passes -1 in the argument position where the other methods pass MarksSemester.
        DataSet dsrecords = objAdmin.GetExternalMarks(CourseId, BranchId, -1, SemesterId, SectionId, batch);
        // Only null is checked, yet tables 0 to 4 are read, so the data set must carry at least
        // five tables.
        if (dsrecords != null)
        {
            DataTable dt = dsrecords.Tables[0];
            DataTable dtmarks = dsrecords.Tables[1];
            DataTable dtsubject = dsrecords.Tables[2];
            DataTable dt1 = dsrecords.Tables[3];
            DataTable dtsemester = dsrecords.Tables[4];
            dtsemester.Columns.Add("SemMaxMarks", typeof(double));
            dtsemester.Columns.Add("SemCredits", typeof(double));
            StringBuilder strsubheader = new StringBuilder();
            General gn = new General();
            DataView dv = dtmarks.DefaultView;
            DataTable dtsubjects = dv.ToTable(true, "SemesterId", "SubjectId");
            foreach (DataRow dr in dtsemester.Rows)
            {
                string semname = dr["SemesterName"].ToString();
                int semesterid = Convert.ToInt16(dr["SemesterId"]);
                semname = semname.Replace("Semester", "Sem");
                // A new double array holds zeros, so every semester row gets 0 in both added
                // columns.
                double[] total = new double[2];
                dr["SemMaxMarks"] = total[0];
                dr["SemCredits"] = total[1];
            }
            dtsemester.AcceptChanges();
            foreach (DataRow dr in dt.Rows)
            {
                int studentid = Convert.ToInt32(dr["StudentId"]);
                double obtotalmarks = 0;
                double maxmarks = 0;

                // The denominator is the sum of totalmaxmarks over the student's marks rows. The
                // numerator sums Total only where Total > 0, so absent or negative totals count as
                // 0 while their maxima still count. Example: 320 obtained over 500 gives 64%, band
                // 60-69.
                object result1 = dtmarks.Compute("sum(totalmaxmarks)", "studentid=" + dr["studentid"].ToString());
                if (result1 != null && result1 != DBNull.Value)
                {
                    maxmarks = Convert.ToDouble(result1);
                }

                result1 = dtmarks.Compute("Sum(Total)", "StudentId=" + dr["StudentId"].ToString() + " And Total>0");
                if (result1 != null && result1 != DBNull.Value)
                {
                    obtotalmarks = Convert.ToDouble(result1);
                }
                result1 = dtmarks.Compute("Sum(Credits)", "StudentId=" + dr["StudentId"].ToString() + " And Credits>0");
                if (result1 != null && result1 != DBNull.Value)
                {
                    double credits = Convert.ToDouble(result1);
                }
                // This is plain double division. A student with no maxima gets 0/0, which is NaN,
                // or a positive value over 0, which is infinity; either matches no band in
                // ShowAveragePercentAnalysis.
                double percent = (obtotalmarks / maxmarks) * 100;
                DataRow newrow = dt2.NewRow();
                newrow["RollNo"] = dr["RollNo"];
                newrow["StudentName"] = dr["StudentName"];
                newrow["AvgPercent"] = percent;
                dt2.Rows.Add(newrow);
            }
            dt.AcceptChanges();
        }
        return dt2;
    }

    /// <summary>
    /// Returns one row per student with RollNo, StudentName and cgpa. The CGPA is the sum of
    /// finalgradepoints over the sum of subjectcredits across all returned marks rows, or 0 when
    /// any grade is F or AB. Example: sums of 53 and 7 give 7.57, band 6-8.
    /// </summary>
    private DataTable CalculateAveragePercent_Grade(int CourseId, int BranchId, int SemesterId, string[] ArrSemId, int batch, int SectionId)
    {
        int totalsem = ArrSemId.Length;
        DataTable dt2 = new DataTable();
        dt2.Columns.Add("RollNo", Type.GetType("System.String"));
        dt2.Columns.Add("StudentName", Type.GetType("System.String"));
        dt2.Columns.Add("cgpa", Type.GetType("System.Double"));
        objAdmin = new CAPAdminDAL();
        DataSet dsrecords = objAdmin.GetExternalMarks(CourseId, BranchId, -1, SemesterId, SectionId, batch);
        if (dsrecords != null)
        {
            DataTable dt = dsrecords.Tables[0];
            DataTable dtmarks = dsrecords.Tables[1];
            foreach (DataRow dr in dt.Rows)
            {
                int studentid = Convert.ToInt32(dr["StudentId"]);
                double cgpa = 0;
                // The parentheses make the student condition apply to both grades; without them
                // every F row of any student would match.
                DataRow[] drs = dtmarks.Select("studentid=" + dr["studentid"].ToString() + " and (grade='F' or grade='AB')");
                if (drs.Length == 0)
                {
                    double gradepoints = 0;
                    double credits = 0;
                    object result1 = dtmarks.Compute("sum(finalgradepoints)", "studentid="+dr["studentid"]);
                    if (result1 != null && result1 != DBNull.Value)
                    {
                        gradepoints = Convert.ToDouble(result1);
                    }
                    result1 = dtmarks.Compute("sum(subjectcredits)", "studentid=" + dr["studentid"]);
                    if (result1 != null && result1 != DBNull.Value)
                    {
                        credits = Convert.ToDouble(result1);
                    }
                    // A student with credits summing to 0 gets NaN or infinity, which matches no
                    // band in the caller.
                    cgpa = gradepoints / credits;
                }
                DataRow newrow = dt2.NewRow();
                newrow["RollNo"] = dr["RollNo"];
                newrow["StudentName"] = dr["StudentName"];
                newrow["cgpa"] = cgpa;
                dt2.Rows.Add(newrow);
            }
            dt.AcceptChanges();
        }
        return dt2;
    }
    /// <summary>
    /// Stores the faculty chosen for each subject. arrsubjectid, arrfacultyid and arrfaculty are
    /// parallel arrays matched by index, and the other two must be at least as long as
    /// arrsubjectid. The current figures are fetched again with the same arguments the report used.
    /// The result of SaveFacultyAnalysys is returned unchanged.
    /// </summary>
    [AjaxMethod]
    public string SaveFAnalysis(int courseid, int branchid, int markssemester, int currentsemesterid, int section,int batch, int[] arrfacultyid, int[] arrsubjectid, string[] arrfaculty)
    {
        string att = string.Empty;
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetFacultyAnalysis(courseid, branchid, markssemester, currentsemesterid, section, 'F',batch, ref att);
        DataTable dt1 = new DataTable();
        // The columns are narrow: byte for semester and section, and short for counts, marks and
        // ids. Assigning a value that does not fit throws.
        dt1.Columns.Add("SemesterId", typeof(byte));
        dt1.Columns.Add("SectionId", typeof(byte));
        dt1.Columns.Add("SubjectName", typeof(string));
        dt1.Columns.Add("Faculty", typeof(string));
        dt1.Columns.Add("NoOfReg", typeof(short));
        dt1.Columns.Add("NoOfAttend", typeof(short));
        dt1.Columns.Add("NoOfPass", typeof(short));
        dt1.Columns.Add("HighMark", typeof(short));
        dt1.Columns.Add("facultyid", typeof(short));
        dt1.Columns.Add("subjectid", typeof(short));
        dt1.Columns.Add("minmarks", typeof(short));
        dt1.Columns.Add("avgmarks", typeof(short));
        dt1.Columns.Add("maxobtainedgrade", typeof(string));
        for (int index = 0; index < arrsubjectid.Length; index++)
        {
            // For each submitted subject id, the first matching analysis row supplies the counts,
            // and ids with no match are skipped. A faculty name of "-" keeps the stored name;
            // facultyid always takes the submitted value.
            DataRow[] dr = dt.Select("subjectid=" + arrsubjectid[index]);
            if (dr.Length > 0)
            {
                DataRow dr1 = dt1.NewRow();
                dr1["SemesterId"] = dr[0]["semesterid"];
                dr1["SectionId"] = dr[0]["sectionid"];
                dr1["SubjectName"] = dr[0]["subjectname"];
                dr1["Faculty"] = (arrfaculty[index] == "-") ? dr[0]["faculty"] : arrfaculty[index];
                dr1["NoOfReg"] = dr[0]["NoOfReg"];
                dr1["NoOfAttend"] = dr[0]["NoOfAttend"];
                dr1["NoOfPass"] = dr[0]["NoOfPass"];
                dr1["HighMark"] = dr[0]["HighMark"];
                dr1["facultyid"] = arrfacultyid[index];
                dr1["subjectid"] = dr[0]["subjectid"];
                dr1["minmarks"] = dr[0]["minmarks"];
                dr1["avgmarks"] = dr[0]["avgmarks"];
                dr1["maxobtainedgrade"] = dr[0]["maxobtainedgrade"];
                dt1.Rows.Add(dr1);
            }
        }
        objAdmin = new CAPAdminDAL();
        return objAdmin.SaveFacultyAnalysys(dt1, att, markssemester, section);
    }
    /// <summary>
    /// Returns a bare select element listing one department's employees, with value '0' "-Select
    /// Faculty-" first. It uses the same GetEmployeesListVELTEVIO flags as the preselected dropdown
    /// in ShowFacultyAnalysis, but filtered to departmentid.
    /// </summary>
    [AjaxMethod]
    public string LoadFaculty(int departmentid)
    {
        StringBuilder strfaculty = new StringBuilder();
        CAPEmpDAL objEmployee = new CAPEmpDAL();
        DataTable dtfaculty = objEmployee.GetEmployeesListVELTEVIO(departmentid, 'A', 0, 'T');
        strfaculty.Append("<select>");
        strfaculty.Append("<option value='0'>-Select Faculty-</option>");
        foreach (DataRow dr in dtfaculty.Rows)
        {
            strfaculty.Append("<option value='" + dr["employeeid"].ToString() + "'>" + dr["employeename"].ToString() + "</option>");
        }
        strfaculty.Append("</select>");
        return strfaculty.ToString();
    }
    /// <summary>
    /// Builds college-wide results for one course and exam month/year. For each id in arrcourseid
    /// that has rows, it writes a list of semester links and, per semester, a table of
    /// branch-section columns with totals. A null table returns an error span; an empty table
    /// returns "No data found".
    /// </summary>
    [AjaxMethod]
    public string ShowCollegeAnalysis(int courseid, int heldmonth, int heldyear, int[] arrcourseid, string[] arrcoursename)
    {
        StringBuilder strrecords = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetCollegeResultAnalysis(courseid, heldmonth, heldyear);
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                DataView dv = dt.DefaultView;
                // The distinct course, semester, semester name and batch combinations are taken,
                // and each course's combinations are sorted by semesterid. Each combination
                // becomes a link to #semester_{id} and a div with that id.
                DataTable dtd = dv.ToTable(true, "courseid", "semesterid", "semestername", "batch");
                for (int index = 0; index < arrcourseid.Length; index++)
                {
                    DataRow[] drr = dt.Select("courseid=" + arrcourseid[index]);
                    if (drr.Length > 0)
                    {
                        DataRow[] dr1 = dtd.Select("courseid=" + arrcourseid[index], "semesterid");
                        strrecords.Append("<div name='div_analysis' >");
                        strrecords.Append("<ul>");
                        foreach (DataRow dr in dr1)
                        {
                            strrecords.Append("<li><a href='#semester_" + dr["semesterid"].ToString() + "'>" + dr["semestername"].ToString() + ", " + dr["batch"].ToString() + "</a></li>");
                        }
                        strrecords.Append("</ul>");
                        foreach (DataRow dr in dr1)
                        {
                            // The batch is compared as a quoted string. Single quotes are doubled,
                            // which is how DataTable filter syntax escapes them.
                            DataRow[] dr2 = dt.Select("courseid=" + dr["courseid"].ToString() + " and semesterid=" + dr["semesterid"].ToString() + " and batch='" + dr["batch"].ToString().Replace("'", "''") + "'");
                            strrecords.Append("<div id='semester_" + dr["semesterid"].ToString() + "'>");
                            strrecords.Append("<table width='100%' cellpadding='2' cellspacing='0' id='tblanalysis_" + dr["semesterid"].ToString() + "'>");
                            // The table is built column by column. The header row gains one cell
                            // per branch-section, and four separate builders collect the total,
                            // pass, fail and pass % cells; they are appended after the loop, each
                            // ending with a Total cell.
                            StringBuilder totalstudents = new StringBuilder();
                            StringBuilder passedstudents = new StringBuilder();
                            StringBuilder failedstudents = new StringBuilder();
                            StringBuilder passpercent = new StringBuilder();
                            strrecords.Append("<tr class='reportHeading2WithBackground'>");
                            strrecords.Append("<td class='headcellBorder' align='left'>Branch</td>");
                            totalstudents.Append("<td class='cellBorder' align='left'>Total<br/>Students</td>");
                            passedstudents.Append("<td class='cellBorder' align='left'>Pass</td>");
                            failedstudents.Append("<td class='cellBorder' align='left'>Fail</td>");
                            passpercent.Append("<td class='cellBorder' align='left'>Pass %</td>");
                            int totalstudetns = 0, totalpass = 0, totalfail = 0;
                            foreach (DataRow d in dr2)
                            {

                                // Each column heading is the branch name followed by the character
                                // General.GetSectionCharacter gives for sectionid.
                                strrecords.Append("<td align='center' class='headcellBorder'>" + d["branch"].ToString() + "- " + General.GetSectionCharacter(Convert.ToInt16(d["sectionid"])) + "</td>");
                                totalstudents.Append("<td align='right' class='cellBorder'>" + d["totalstudents"].ToString() + "</td>");
                                passedstudents.Append("<td align='right' class='cellBorder'>" + d["passedstudents"].ToString() + "</td>");
                                failedstudents.Append("<td align='right' class='cellBorder'>" + d["failedstudents"].ToString() + "</td>");
                                passpercent.Append("<td align='right' class='cellBorder'>" + d["passpercent"].ToString() + "</td>");
                                // Convert.ToInt16 requires each count to fit in a short, or it
                                // throws.
                                totalstudetns += Convert.ToInt16(d["totalstudents"]);
                                totalpass += Convert.ToInt16(d["passedstudents"]);
                                totalfail += Convert.ToInt16(d["failedstudents"]);
                            }
                            strrecords.Append("<td align='right' class='cellBorder'>Total</td>");
                            strrecords.Append("</tr>");
                            totalstudents.Append("<td align='right' class='cellBorder'>" + totalstudetns + "</td>");
                            totalstudents.Append("</tr>");
                            passedstudents.Append("<td align='right' class='cellBorder'>" + totalpass + "</td>");
                            passedstudents.Append("</tr>");
                            failedstudents.Append("<td align='right' class='cellBorder'>" + totalfail + "</td>");
                            failedstudents.Append("</tr>");
                            // The overall pass percentage comes from the summed counts, not from
                            // averaging the column percentages: 180 passed of 240 gives 75. With
                            // zero total students the double division yields NaN, and that is what
                            // gets printed.
                            passpercent.Append("<td align='right' class='cellBorder'>" + Math.Round((Convert.ToDouble(totalpass) / totalstudetns)*100 ,0)+ "</td>");
                            passpercent.Append("</tr>");
                            strrecords.Append(totalstudents.ToString());
                            strrecords.Append(passedstudents.ToString());
                            strrecords.Append(failedstudents.ToString());
                            strrecords.Append(passpercent.ToString());
                            strrecords.Append("</table>");
                            // Each semester gets an empty div, divgraph_{semesterid}, named
                            // disemestervgraph. The colour legend below labels its four series.
                            strrecords.Append("<div id='divgraph_" + dr["semesterid"].ToString() + "' name='disemestervgraph'></div>");
                            strrecords.Append("</div>");
                        }
                        strrecords.Append("</div><br/>");
                    }
                }
                // The legend is written once, after all courses, with one colour swatch each for
                // total, passed, failed and pass %.
                strrecords.Append("<br/>");
                strrecords.Append("<div class='gvStyle'>");
                strrecords.Append("<div style='background-color:#ffa64d;width:20px;height:20px;float:left'></div><div style='float:left'>&nbsp;&nbsp;Total students&nbsp;&nbsp;&nbsp;</div>");
                strrecords.Append("<div style='background-color:#00cc99;width:20px;height:20px;float:left'></div><div style='float:left'>&nbsp;&nbsp;Passed students&nbsp;&nbsp;&nbsp;</div>");
                strrecords.Append("<div style='background-color:#ff6666;width:20px;height:20px;float:left'></div><div style='float:left'>&nbsp;&nbsp;Failed students&nbsp;&nbsp;&nbsp;</div>");
                strrecords.Append("<div style='background-color:#cc66ff;width:20px;height:20px;float:left'></div><div style='float:left'>&nbsp;&nbsp;Pass %&nbsp;&nbsp;&nbsp;</div>");
                strrecords.Append("</div>");
            }
            else
            {
                strrecords.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            strrecords.Append("<span class='style24'>Error while getting analysis</span>");
        }
        return strrecords.ToString();
    }
}
