/*
 * Builds parents' progress letters from external exam data, exposed as Ajax methods on an ASP.NET
 * page that can read session state. ShowStudentsList returns HTML for a checkbox list of students
 * plus a semester drop-down. The generator methods take parallel arrays indexed by student
 * position, so arrStudentId[i] pairs with arrRollNo[i], arrStudentName[i], arrGender[i] and
 * arrAddress[i]. Three generators return HTML with one page-broken letter per student.
 * GenerateExternalProgressReport_PDF instead writes a PDF file and leaves its path in the session.
 * The marks come from DataSets in which Tables[1] holds one row per student and subject, and the
 * sentinels -1 and -2 stand for "Absent" and "no mark".
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using NsCAPFunctionality;
using NsCAPDAL;
using Ajax;
using System.Web.SessionState;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;

public partial class Examinations_extprogressreport : System.Web.UI.Page, IRequiresSessionState
{
    #region Ajax Methods

    /// <summary>
    /// Returns the markup for the student picker. An empty rollno lists a whole class by course,
    /// branch, batch and section. A non-empty one looks up that single roll number. Besides the
    /// table, it returns a semester drop-down and a generate button. When exactly one student is
    /// found, it also returns a hidden field with that student's course details.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowStudentsList(int courseid, int branchId, int batch, int sectionid, string rollno)
    {
        StringBuilder output = new StringBuilder();
        CAPAdminDAL dalObj = new CAPAdminDAL();
        DataTable dtStudents = null;
        // The test compares against string.Empty only, so a null rollno takes the single-student
        // branch with a null argument.
        if (rollno == string.Empty)
        {
            dtStudents = dalObj.GetParentsAddress(courseid, branchId, batch, sectionid);
        }
        else {
            dtStudents = dalObj.GetParentsAddress(rollno);
        }
        // The scroll box is 400px tall for a class list and 75px for a single-student lookup,
        // which has one row.
        output.Append("<center><div style='width:100%;height:" + (rollno == string.Empty ? "400" : "75") + "px;overflow-y:scroll'>");
        output.Append("<table width='75%' class='popupTable' id='tblStudents' cellpadding='2' cellspacing='0' >");
        output.Append("<tr class='gvHeaderStyle'>");
        output.Append("<td>Sl.No</td>");
        // Every checkbox starts checked, so all listed students are selected by default. Both
        // handlers receive the table id and column index 1, which is where the checkboxes sit in
        // each row.
        output.Append("<td><input type='checkbox' checked='checked' onclick=\"OnClickHeaderCheckBox('tblStudents',1,this)\"/></td>");
        output.Append("<td align='left'>Roll.No</td>");
        output.Append("<td align='left'>Student Name</td>");
        output.Append("</tr>");
        // count serves as the serial number shown in each row. After the loop it equals the number
        // of rows plus one, which the single-student test further down relies on.
        int count = 1;
        // course, branch and semester stay empty unless a row supplies them in the loop below.
        string course = "";
        string branch = "";
        string semester = "";
        foreach (DataRow dr in dtStudents.Rows)
        {
            output.Append("<tr align='left'>");
            output.Append("<td>" + count + "</td>");
            output.Append("<td align='center'><input type='checkbox' checked='checked' onclick=\"OnClickRowCheckBox('tblStudents',1)\"/></td>");
            // The roll-number cell's title carries StudentId and the name cell's title carries
            // Gender, so the page holds both per row without showing extra columns. Every database
            // value is HtmlEncode'd before it enters the markup.
            output.Append("<td title='" + HttpUtility.HtmlEncode(dr["StudentId"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td>");
            output.Append("<td title='" + HttpUtility.HtmlEncode(dr["Gender"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
            output.Append("</tr>");
            // When the caller passes courseid 0, the first row fills courseid, branchId, batch and
            // the course and branch names. courseid then holds that row's cid, so later rows skip
            // this block unless that cid is itself 0. Convert.ToInt16 throws OverflowException for
            // values above 32767 and InvalidCastException for DBNull.
            if (courseid == 0)
            {
                courseid = Convert.ToInt16(dr["cid"]);
                branchId = Convert.ToInt16(dr["branchid"]);
                batch = Convert.ToInt16(dr["acadamicbatch"]);
                course = dr["course"].ToString();
                branch = dr["branch"].ToString();
            }
            // semester is taken from the first row whose semester value is non-empty. Rows with an
            // empty value leave it "" and let a later row fill it.
            if (semester == "")
            {
                semester = dr["semester"].ToString();
            }
            count++;
        }
        output.Append("</table>");
        output.Append("</div><br/>");
        // Semesters are looked up with courseid after any replacement above, so a roll-number
        // lookup still lists the semesters of the found student's course.
        DataTable dtSemesters = dalObj.getSemesters(courseid);
        // The select's name attribute carries the student's current semester text rather than a
        // form field name. The first option, value -1 labelled "-All-", is always present.
        output.Append("<select id='ddlMarksSem' name='" + HttpUtility.HtmlEncode(semester) + "'><option value='-1'>-All-</option>");
        // With a null semester table, the drop-down holds only the "-All-" option.
        if (dtSemesters != null)
        {
            foreach (DataRow dr in dtSemesters.Rows)
            {
                output.Append("<option value='" + HttpUtility.HtmlEncode(dr["semesterid"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["semestername"].ToString()) + "</option>");
            }
        }
        output.Append("</select>");
        output.Append("&nbsp;<input type='button' value='Generate Progress Report' class='buttonStyle' onclick='_generateProgressreport()'/>");   
        // count is 2 only when exactly one student row was written. The hidden field then joins
        // the values with '~', for example "3~5~12~CourseA~BranchB". The numbers are written raw
        // and the names HtmlEncode'd.
        if (count == 2)
        {
            output.Append("<input type='hidden' id='hdnvalues' value='" + courseid + "~" + branchId + "~" + batch + "~" + HttpUtility.HtmlEncode(course) + "~" + HttpUtility.HtmlEncode(branch) + "'/>");
        }
        output.Append("</center>");
        return output.ToString();
    }

    /// <summary>
    /// Builds one HTML letter per selected student from a marks table laid out with one column per
    /// subject. Rows are sorted by ExamType; the first row is read as external marks and the second
    /// as internal marks. Subject names and maximum marks come from GetSubjectsForMarks. The method
    /// returns an empty string when either data lookup yields null.
    /// </summary>
    [Ajax.AjaxMethod]
    public string GenerateExternalProgressReport_Old(int courseId, int branchId, int semesterId, int marksSemester, string marksSemName, int sectionId,
        int[] arrStudentId, string[] arrRollNo, string[] arrStudentName, string[] arrGender, string[] arrAddress)
    {
        StringBuilder output = new StringBuilder();
        CAPAdminDAL dalObj = new CAPAdminDAL();
        // If no subject table comes back, nothing else runs and the method returns "".
        DataTable dtSubjects = dalObj.GetSubjectsForMarks(courseId, branchId, marksSemester);
        if (dtSubjects != null)
        {
            CAPOldData oldDataObj = new CAPOldData();
            // This lookup goes through CAPOldData rather than CAPAdminDAL. Only Tables[1] and
            // Tables[2] of its result are read.
            DataSet dsMarks = oldDataObj.GetExternalMarks(courseId, branchId, marksSemester, semesterId, sectionId);
            if (dsMarks != null)
            {
                // dtMarks holds one column per subject after two leading columns. dtGrades holds a
                // per-subject result flag per student under the same column names, which is why
                // arrValuesField can index both tables.
                DataTable dtMarks = dsMarks.Tables[1];
                DataTable dtGrades = dsMarks.Tables[2];
                // The first two columns are skipped, so both arrays have colCount - 2 slots. k
                // starts at 0 and maps column i to slot i - 2.
                int colCount = dtMarks.Columns.Count;
                string[] arrValuesField = new string[colCount - 2];
                string[] arrTextField = new string[colCount - 2];
                DataColumnCollection dcc = dtMarks.Columns;
                int k = 0;
                double collegeMaxMarks = 0; // the maximum marks of the subjects printed
                for (int i = 2; i < colCount; i++)
                {
                    // Column names split on '_'. For "Name_12", the id 12 is looked up and both
                    // SubjectName and TotalMaxMarks come from dtSubjects. For "Name_x", TryParse
                    // fails and leaves id 0, so the prefix "Name" is used and nothing is added to
                    // the maximum. A name with no '_' leaves its slot unset.
                    string name = dtMarks.Columns[i].ColumnName;
                    string[] arrName = name.Split('_');
                    if (arrName.Length > 1)
                    {
                        int id = 0;
                        Int32.TryParse(arrName[1], out id);
                        string subjectName = "";
                        if (id == 0)
                        {
                            subjectName = arrName[0];
                        }
                        else
                        {
                            // The filter is built by string concatenation with a numeric id, so it
                            // matches SubjectId exactly. If no subject row matches, the column
                            // prefix is used as the label and its marks count toward no maximum.
                            DataRow[] drs = dtSubjects.Select("SubjectId=" + id);
                            if (drs.Length > 0)
                            {
                                subjectName = drs[0]["SubjectName"].ToString();
                                collegeMaxMarks += Convert.ToDouble(drs[0]["TotalMaxMarks"]);
                            }
                            else {
                                subjectName = arrName[0];
                            }
                        }
                        arrValuesField[k] = dtMarks.Columns[i].ColumnName;
                        arrTextField[k] = subjectName;
                    }
                    // k advances for every column, including those without '_', so slot k always
                    // stays aligned with column k + 2.
                    k++;
                }
                // From here on colCount counts subject slots. It bounds the per-subject loop for
                // every student.
                colCount=colCount-2;
                // gen is created but none of its members are used in this method.
                General gen = new General();
                output.Append("<center><div id='tblReport' style='background-color:white'>");
                // Each student gets a bordered table with page-break-after, so every letter prints
                // on its own page. A student with no marks rows produces no output at all.
                for (int i = 0; i < arrStudentId.Length; i++)
                {
                    // Sorting by ExamType fixes the row order. drows[0] supplies the external mark
                    // and drows[1], if present, the internal mark.
                    DataRow[] drows = dtMarks.Select("StudentId=" + arrStudentId[i] + "", "ExamType");
                    // drResults is indexed at [0] for every subject below, so each student with
                    // marks rows needs a row in dtGrades.
                    DataRow[] drResults = dtGrades.Select("StudentId=" + arrStudentId[i] + "");
                    if (drows.Length > 0)
                    {
                        output.Append("<table width='98%' border='1px' style='border-collapse:collapse;page-break-after:always'>");
                        output.Append("<tr><td><table width='100%' cellspacing='0' cellpadding='2'>");
                        output.Append("<tr><td>" + General.ReportHead("PROGRESS REPORT") + "</td></tr>");
                        output.Append("<tr><td>");
                        output.Append("<table width='85%' cellspacing='0' cellpadding='2'>");
                        output.Append("<tr class='reportHeading1'><td align='left'>To,<br/>");
                        // The address is encoded first and the CRLF pairs replaced afterwards, so
                        // the inserted break tags are not escaped. Lone LF characters are left as
                        // they are.
                        output.Append(HttpUtility.HtmlEncode(arrAddress[i]).Replace("\r\n", "</br>"));
                        output.Append("</td></tr>");
                        output.Append("<tr><td style='height:30px'>&nbsp;</td></tr>");
                        output.Append("<tr class='reportData2'>");
                        output.Append("<td align='left'><div style='width:75px;float:left'>&nbsp;</div>");
                        // Only an exact "F" gives "daughter"; any other value, including "f" or
                        // empty, gives "son".
                        output.Append("Dear parent your " + (arrGender[i] == "F" ? "daughter" : "son") + " " + HttpUtility.HtmlEncode(arrStudentName[i]) + "(" + HttpUtility.HtmlEncode(arrRollNo[i]) + ") scored the university marks in " + HttpUtility.HtmlEncode(marksSemName));
                        output.Append("</td></tr>");
                        // collegeMaxMarks was summed once before the student loop, so every letter
                        // shows the same maximum whatever subjects the student took.
                        output.Append("<tr class='reportHeading2'><td >" + "Max.Marks :" + collegeMaxMarks + "</td></tr>");
                        output.Append("</table>");
                        output.Append("<tr><td><table width='85%' cellspacing='0' cellpadding='2' border='1'>");
                        output.Append("<tr class='reportHeading2'><td>Sl.No</td><td align='left'>Subject</td><td colspan='2'>Marks</td><td>Total</td><td>Result</td></tr>");
                        output.Append("<tr class='reportHeading2'><td>&nbsp;</td><td>&nbsp;</td><td>Internal</td><td>External</td><td>&nbsp;</td>&nbsp;<td>&nbsp;</td></tr>");
                        // grandTotal is an int, but it is divided by the double collegeMaxMarks
                        // below, so the percentage keeps its fraction.
                        int grandTotal = 0;
                        string result = "Pass";
                        int l = 1;
                        for (int j = 0; j < colCount; j++)
                        {
                            output.Append("<tr class='reportData2'>");
                            output.Append("<td>" + l + "</td>");
                            output.Append("<td align='left'>" + HttpUtility.HtmlEncode(arrTextField[j]) + "</td>");
                            int external = 0;
                            // A DBNull external mark becomes -1. That marker prints "Absent" and
                            // keeps the whole subject out of grandTotal, internal mark included.
                            if (drows[0][arrValuesField[j]] != DBNull.Value)
                            {
                                external = Convert.ToInt16(drows[0][arrValuesField[j]]);
                            }
                            else
                            {
                                external = -1;
                            }
                            int internals = 0;
                            // With only one row for the student, or a DBNull internal value, the
                            // internal mark stays 0.
                            if (drows.Length > 1)
                            {
                                if (drows[1][arrValuesField[j]] != DBNull.Value)
                                {
                                    internals = Convert.ToInt16(drows[1][arrValuesField[j]]);
                                }
                            }
                            output.Append("<td>" + internals + "</td>");
                            // An absent subject adds nothing to grandTotal, yet its Total cell
                            // still shows the internal mark. For example, internal 18 with
                            // external absent shows Total 18 and adds 0.
                            if (external == -1)
                            {
                                output.Append("<td>Absent</td>");
                            }
                            else
                            {
                                output.Append("<td>" + external + "</td>");
                                grandTotal += internals + external;
                            }
                            // Math.Max clamps the -1 absent marker to 0, so the Total cell is the
                            // internal mark plus any real external mark.
                            output.Append("<td>" + (internals + Math.Max(external, 0)) + "</td>");
                            // Only the flag "0" marks a subject Fail and turns the letter's result
                            // to Fail. Any other text passes, including the empty string that a
                            // DBNull flag gives.
                            if (drResults[0][arrValuesField[j]].ToString() == "0")
                            {
                                output.Append("<td>Fail</td>");
                                result = "Fail";
                            }
                            else
                            {
                                output.Append("<td>Pass</td>");
                            }
                            output.Append("</tr>");
                            l++;
                        }
                        output.Append("<tr class='reportData2'><td colspan='2'>&nbsp;</td>");
                        double percentage = 0.0;
                        // The percentage is computed only when something was scored. For example,
                        // 450 out of 600 gives 75, printed "75.00". The "#.00" format prints 0 as
                        // ".00".
                        if (grandTotal > 0)
                        {
                            percentage = (grandTotal / collegeMaxMarks) * 100;
                        }
                        output.Append("<td colspan='2'>" + grandTotal + "</td>");
                        output.Append("<td>" + percentage.ToString("#.00") + "</td>");
                        output.Append("<td>"+result+"</td>");
                        output.Append("</tr>");
                        output.Append("</table></td></tr>");
                        output.Append("<tr><td>&nbsp;</td></tr>");
                        output.Append("<tr><td><table width='85%' cellspacing='0' cellpadding='1'>");
                        output.Append("<tr><td align='left'><div style='width:75px;float:left'>&nbsp;</div>");
                        output.Append("You are requested to inform to your ward to improve his/her performance. Kindly acknowledge the receipt of progress report");
                        output.Append("</td></tr>");
                        output.Append("</table></td></tr>");
                        output.Append("<tr><td style='height:30px'>&nbsp;</td></tr>");
                        output.Append("<tr><td><table width='100%' cellspacing='0' cellpadding='2'>");
                        output.Append("<tr class='reportHeading1'><td style='width:70%'>&nbsp;</td><td align='center'>PRINCIPAL</td></tr>");
                        output.Append("<tr class='reportHeading1'><td>&nbsp;</td><td align='center'>" + General.CollegeShortName + "</td></tr>");
                        output.Append("</table></td></tr>");
                        output.Append("</table>");
                        output.Append("</td></tr>");
                        output.Append("</table><br/>");
                    }
                }
                // Closes the report container and adds General's utility buttons, passing
                // "_onCancelClick()" as the script to run on cancel.
                output.Append("</div></center>");
                output.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
            }
        }
        return output.ToString();
    }

    /// <summary>
    /// Builds one HTML letter per selected student from row-per-subject data returned by
    /// CAPAdminDAL.GetExternalMarks. One layout is chosen for all students: a marks layout with
    /// internal, external and total columns and a percentage, or a grade layout with grade and
    /// result columns and an SGPA. The method returns an error span on a null DataSet and a "No
    /// marks entered" span on an empty marks table.
    /// </summary>
    [Ajax.AjaxMethod]
    public string GenerateExternalProgressReport(int courseId, int branchId, int semesterId, int marksSemester, string marksSemName, int sectionId,
        int[] arrStudentId, string[] arrRollNo, string[] arrStudentName, string[] arrGender, string[] arrAddress)
    {
        StringBuilder output = new StringBuilder();
        CAPAdminDAL dalObj = new CAPAdminDAL();
        // marksSemester selects the semester whose marks are reported. semesterId and sectionId
        // are passed through to the query as given.
        DataSet dsMarks = dalObj.GetExternalMarks(courseId, branchId, marksSemester, semesterId, sectionId);
        if (dsMarks != null)
        {
            // Tables[1] has one row per student and subject, with EMarks, IMarks, result, grade,
            // gradepoints and subjectcredits. Tables[2] maps SubjectId to a ShortForm label.
            DataTable dtMarks = dsMarks.Tables[1];
            DataTable dtGrades = dsMarks.Tables[2];

            if (dtMarks.Rows.Count > 0)
            {
                // The layout is decided once for the whole batch. If any row anywhere has an
                // external mark of 0 or more, every letter uses the marks layout; otherwise every
                // letter uses grades. Rows with null emarks do not match this filter.
                DataRow[] drsGrade = dtMarks.Select("emarks>=0");
                char layout = drsGrade.Length > 0 ? 'M' : 'G';
                DataView dv = dtMarks.DefaultView;
                // ToTable(true, ...) gives the distinct SubjectIds in the view's order. Position j
                // in this table is the same j used for arrsubjectCode and for the per-subject
                // loop.
                DataTable dtAllSubjects = dv.ToTable(true, "SubjectId");

                General gen = new General();
                string[] arrsubjectCode=new string[dtAllSubjects.Rows.Count];
                int y = 0;
                foreach (DataRow dr in dtAllSubjects.Rows)
                {
                    // The label is the ShortForm of the first matching row in dtGrades. A subject
                    // with no row there keeps a null slot and is printed blank.
                    DataRow[] drrSubjects=dtGrades.Select("SubjectId="+dr["SubjectId"].ToString());
                    // subjectCode is declared but never used.
                    string subjectCode = string.Empty;

                    if (drrSubjects.Length > 0)
                    {
                        arrsubjectCode[y] = drrSubjects[0]["ShortForm"].ToString();                    
                    }
                    y++;
                }
                output.Append("<center><div id='tblReport' style='background-color:white'>");
                for (int i = 0; i < arrStudentId.Length; i++)
                {
                    // Students without any marks row are skipped entirely, so no letter or page
                    // break is produced for them.
                    DataRow[] drStudent = dtMarks.Select("StudentId=" + arrStudentId[i]);
                    if (drStudent.Length > 0)
                    {
                        // This sums totalmaxmarks over only this student's rows in marksSemester.
                        // For example, five subjects of 100 give 500. When no row matches, Compute
                        // returns DBNull and the maximum stays 0, which also keeps the percentage
                        // at 0.
                        object objMaxMarks= dtMarks.Compute("sum(totalmaxmarks)", "studentid=" + arrStudentId[i] + " and semesterid=" + marksSemester);
                        double collegeMaxMarks=0;
                        if(objMaxMarks!=null && objMaxMarks!=DBNull.Value)
                        {
                        	collegeMaxMarks=Convert.ToDouble(objMaxMarks);
                        }
                        output.Append("<table width='98%' border='1px' style='border-collapse:collapse;page-break-after:always'>");
                        output.Append("<tr><td align='center'><table width='100%' cellspacing='0' cellpadding='2'>");
                        output.Append("<tr><td>" + General.ReportHead("PROGRESS REPORT") + "</td></tr>");
                        output.Append("<tr><td align='center'>");
                        output.Append("<table width='85%' cellspacing='0' cellpadding='2'>");
                        output.Append("<tr class='reportHeading1'><td align='left'>To,<br/>");
                        output.Append(HttpUtility.HtmlEncode(arrAddress[i]).Replace("\r\n", "</br>"));
                        output.Append("</td></tr>");
                        output.Append("<tr><td style='height:30px'>&nbsp;</td></tr>");
                        output.Append("<tr class='reportData2'>");
                        output.Append("<td align='left'><p style='text-indent:50px;line-height:25px;text-align:justify'>");
                        output.Append("Dear parent your " + (arrGender[i] == "F" ? "daughter" : "son") + " " + HttpUtility.HtmlEncode(arrStudentName[i]) + "(" + HttpUtility.HtmlEncode(arrRollNo[i]) + ") scored the university marks in " + HttpUtility.HtmlEncode(marksSemName));
                        output.Append("</p></td></tr>");
                        // The grade layout prints no maximum-marks line because it reports grades
                        // instead of a total.
                        if (layout == 'M')
                        {
                            output.Append("<tr class='reportHeading2'><td >" + "Max.Marks :" + collegeMaxMarks + "</td></tr>");
                        }
                        output.Append("</table>");
                        output.Append("<tr><td align='center'><table width='85%' cellspacing='0' cellpadding='2' border='1'>");
                        output.Append("<tr class='reportHeading2'>");
                        output.Append("<td>Sl.No</td>");
                        output.Append("<td align='left'>Subject</td>");
                        if (layout == 'M')
                        {
                            output.Append("<td colspan='2' align='center'>Marks</td><td align='center'>Total</td>");
                        }
                        else
                        {
                            output.Append("<td align='center'>Grade</td>");
                        }
                        output.Append("<td>Result</td>");
                        output.Append("</tr>");
                        if (layout == 'M')
                        {
                            // A second header row splits the Marks heading into Internal and
                            // External, matching the colspan='2' cell above.
                            output.Append("<tr class='reportHeading2'><td>&nbsp;</td><td>&nbsp;</td><td align='center'>Internal</td><td align='center'>External</td><td>&nbsp;</td>&nbsp;<td>&nbsp;</td></tr>");
                        }
                        int grandTotal = 0;
                        string result = "Pass";
                        int l = 1;
                        double totalGradePoints = 0.0;
                        double totalCredits = 0.0;
                        // Every distinct subject is tried, but subjects this student has no row
                        // for are skipped. l advances only on printed rows, so serial numbers stay
                        // consecutive.
                        for (int j = 0; j < dtAllSubjects.Rows.Count; j++)
                        {
                            drStudent = dtMarks.Select("StudentId=" + arrStudentId[i].ToString() + " And SubjectId=" 
                                + dtAllSubjects.Rows[j]["SubjectId"].ToString());
                            if (drStudent.Length > 0)
                            {
                                output.Append("<tr class='reportData2'>");
                                output.Append("<td>" + l + "</td>");
                                output.Append("<td align='left'>" + HttpUtility.HtmlEncode(arrsubjectCode[j]) + "</td>");
                                if (layout == 'M')
                                {
                                    // EMarks and IMarks are converted directly, so they must be
                                    // non-null in the marks layout: Convert.ToInt16 throws
                                    // InvalidCastException on DBNull.
                                    int external = Convert.ToInt16(drStudent[0]["EMarks"]);
                                    int internals = Convert.ToInt16(drStudent[0]["IMarks"]);
                                    int credits = Convert.ToInt16(drStudent[0]["Credits"]);
                                    output.Append("<td>" + internals + "</td>");
                                    // -1 prints "Absent" and -2 prints "-". Both keep the subject
                                    // out of grandTotal, internal mark included; only real
                                    // external marks add internal plus external.
                                    if (external == -1)
                                    {
                                        output.Append("<td>Absent</td>");
                                    }
                                    else if (external == -2)
                                    {
                                        output.Append("<td>-</td>");
                                    }
                                    else
                                    {
                                        output.Append("<td>" + external + "</td>");
                                        grandTotal += internals + external;
                                    }
                                    // Each part is clamped at 0 before adding. For example,
                                    // internal 20 with external -1 shows Total 20.
                                    output.Append("<td>" + ((internals>0?internals:0) + (external>0?external:0)) + "</td>");
                                    // The result test ignores case, so "F" or "f" prints a red
                                    // Fail and turns the whole letter to Fail.
                                    if (drStudent[0]["result"].ToString().ToUpper() == "F")
                                    {
                                        output.Append("<td style='color:Red'>Fail</td>");
                                        result = "Fail";
                                    }
                                    else
                                    {
                                        output.Append("<td>Pass</td>");
                                    }
                                }
                                else
                                {
                                    // The grade layout prints the upper-cased grade and then a
                                    // result word taken from the one-character result value.
                                    output.Append("<td align='center'>" + HttpUtility.HtmlEncode(drStudent[0]["grade"].ToString().ToUpper()) + "</td>");
                                    output.Append("<td align='center'>");
                                    // A DBNull result becomes '-', which is printed as is.
                                    // Convert.ToChar needs a one-character string and throws
                                    // FormatException for anything longer.
                                    char res = drStudent[0]["result"] != DBNull.Value ? Convert.ToChar(drStudent[0]["result"]) : '-';
                                    if (res == 'P')
                                    {                                        
                                        output.Append("Pass");
                                        // Only passed subjects with both values enter the SGPA.
                                        // Each adds gradepoints × subjectcredits to the points sum
                                        // and its credits to the credit sum; failed subjects add
                                        // nothing.
                                        if (drStudent[0]["gradepoints"] != DBNull.Value && drStudent[0]["subjectcredits"] != DBNull.Value)
                                        {
                                            totalGradePoints += Convert.ToDouble(drStudent[0]["gradepoints"]) * Convert.ToDouble(drStudent[0]["subjectcredits"]);
                                            totalCredits += Convert.ToDouble(drStudent[0]["subjectcredits"]);
                                        }
                                    }
                                    else if (res == 'F')
                                    {
                                        // A failing grade of "AB" prints "Fail(Absent)". Any other
                                        // failing grade prints plain "Fail".
                                        output.Append("Fail" + (drStudent[0]["grade"].ToString().ToUpper() == "AB" ? "(Absent)" : string.Empty));
                                        result = "Fail";
                                    }
                                    else { output.Append(res.ToString()); }
                                    output.Append("</td>");
                                }
                                output.Append("</tr>");
                                l++;
                            }
                        }
                        // percentage is reused: in the marks layout it holds the percentage and in
                        // the grade layout the SGPA.
                        double percentage = 0.0;
                        if (layout == 'M')
                        {
                            output.Append("<tr class='reportData2'><td colspan='2'>&nbsp;</td>");
                            // For example, grandTotal 412 with collegeMaxMarks 500 gives 82.4,
                            // printed "82.40".
                            if (collegeMaxMarks > 0)
                            {
                                percentage = (grandTotal / collegeMaxMarks) * 100;
                            }
                            output.Append("<td colspan='2'>" + grandTotal + "</td>");
                            output.Append("<td>" + percentage.ToString("#.00") + "</td>");
                            output.Append("<td>" + result + "</td>");
                            output.Append("</tr>");
                        }
                        else
                        {
                            output.Append("<tr class='reportData2' align='right'><td colspan='2'><b>SGPA</b></td>");
                            // For example, a passed 3-credit subject at 8 points and a passed
                            // 4-credit subject at 6 points give (24 + 24) / 7 = 6.857, printed
                            // "6.86".
                            if (totalCredits > 0)
                            {
                                percentage = totalGradePoints / totalCredits;
                            }
                            output.Append("<td align='center'><b>" + percentage.ToString("#.00") + "</b></td>");
                            output.Append("<td align='center'><b>" + result + "</b></td>");
                            output.Append("</tr>");
                        }
                        output.Append("</table></td></tr>");
                        output.Append("<tr><td>&nbsp;</td></tr>");
                        output.Append("<tr><td><table width='85%' cellspacing='0' cellpadding='1'>");
                        output.Append("<tr><td align='left' class='reportData1'><p style='text-indent:50px;line-height:25px;text-align:justify'>");
                        output.Append("You are requested to inform to your ward to improve his/her performance. Kindly acknowledge the receipt of progress report");
                        output.Append("</p></td></tr>");
                        output.Append("</table></td></tr>");
                        output.Append("<tr><td style='height:30px'>&nbsp;</td></tr>");
                        output.Append("<tr><td><table width='100%' cellspacing='0' cellpadding='2'>");
                        output.Append("<tr class='reportHeading1'><td style='width:70%'>&nbsp;</td><td align='center'>PRINCIPAL</td></tr>");
                        output.Append("<tr class='reportHeading1'><td>&nbsp;</td><td align='center'>" + General.CollegeShortName + "</td></tr>");
                        output.Append("</table></td></tr>");
                        output.Append("</table>");
                        output.Append("</td></tr>");
                        output.Append("</table><br/>");
                    }
                }
                output.Append("</div></center>");
                output.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
            }
            else
            {
                output.Append("<span class='style24'>No marks entered</span>");
            }
        }
        else {
            output.Append("<span class='style24'>Sorry, database error</span>");
        }
        return output.ToString();
    }

    /// <summary>
    /// Builds one HTML letter per student covering every semester in arrsemesterid. Each semester
    /// is printed as its own small table, two semester tables to a row. Each semester table shows
    /// marks with secured/max and a percentage, or grades with an SGPA. The letter ends with an
    /// overall figure: secured/max and a percentage in the marks layout, or a credit-weighted CGPA
    /// in the grade layout. Error and empty results are reported as spans, the same way as in
    /// GenerateExternalProgressReport.
    /// </summary>
    [Ajax.AjaxMethod]
    public string GenerateExternalProgressReport_AllSemesters(int courseId, int branchId, int semesterId, int sectionId,
        int[] arrStudentId, string[] arrRollNo, string[] arrStudentName, string[] arrGender, string[] arrAddress, int[] arrsemesterid, string[] arrsemestername,int batch)
    {
        StringBuilder output = new StringBuilder();
        CAPAdminDAL dalObj = new CAPAdminDAL();
        // -1 is passed in the marks-semester position and batch is passed as well. The semesters
        // printed are then chosen below by filtering rows on each id in arrsemesterid.
        DataSet dsMarks = dalObj.GetExternalMarks(courseId, branchId, -1, semesterId, sectionId, batch);
        if (dsMarks != null)
        {
            DataTable dtMarks = dsMarks.Tables[1];
            DataTable dtGrades = dsMarks.Tables[2];

            if (dtMarks.Rows.Count > 0)
            {
                DataView dv = dtMarks.DefaultView;
                // Distinct (SubjectId, semesterid, displayorder) triples give, per semester, the
                // list of subjects to print and the order to print them in.
                DataTable dtAllSubjects = dv.ToTable(true, "SubjectId", "semesterid","displayorder");
                General gen = new General();

                // As in the single-semester report, one row anywhere with emarks of 0 or more puts
                // every student and every semester into the marks layout.
                DataRow[] drsGrade = dtMarks.Select("emarks>=0");
                char layout = drsGrade.Length > 0 ? 'M' : 'G';
                output.Append("<center><div id='tblReport' style='background-color:white;width:210mm;height:280mm'>");
                for (int i = 0; i < arrStudentId.Length; i++)
                {
                    DataRow[] drStudent = dtMarks.Select("StudentId=" + arrStudentId[i]);
                    if (drStudent.Length > 0)
                    {

                        // collegeMaxMarks is recomputed per semester. The grand sums collect each
                        // semester's totals for this student's overall line.
                        double collegeMaxMarks = 0.0;
                        double grandMaxMarks = 0.0;
                        double grandMarksSecured = 0.0;

                        output.Append("<table width='95%' style='page-break-after:always' cellpadding='4' cellspacing='2' class='reportTable'>");
                        output.Append("<tr><td>" + General.ReportHead("PROGRESS REPORT") + "</td></tr>");
                        output.Append("<tr class='reportHeading2'><td align='left'>&nbsp;&nbsp;To,<br/>");
                        output.Append(HttpUtility.HtmlEncode(arrAddress[i]).Replace("\r\n","</br>"));
                        output.Append("</td></tr>");
                        output.Append("<tr><td>&nbsp;</td></tr>");
                        output.Append("<tr class='reportData2'>");
                        output.Append("<td align='left'><p style='text-indent:100px;text-align:justify'>");
                        output.Append("Dear parent your " + (arrGender[i] == "F" ? "daughter" : "son") + " " + HttpUtility.HtmlEncode(arrStudentName[i]) + "(" + HttpUtility.HtmlEncode(arrRollNo[i]) + ") scored the university marks.");
                        output.Append("</p></td></tr>");
                        output.Append("<tr><td valign='top' align='center'>");
                        output.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                        // trsem counts the semester cells in the current layout row. It opens a
                        // row on 1 and closes it on 2, giving two semester tables side by side.
                        int trsem = 1;
                        for (int d = 0; d < arrsemesterid.Length; d++)
                        {
                            if (trsem == 1)
                            {
                                output.Append("<tr>");
                            }
                            output.Append("<td valign='top' align='center'>");
                            // A semester in which the student has no rows still gets an empty
                            // cell, so the two-per-row pairing stays the same for every student.
                            drStudent = dtMarks.Select("studentid=" + arrStudentId[i] + " and semesterid=" + arrsemesterid[d]);
                            if (drStudent.Length > 0)
                            {
                                output.Append("<table cellpadding='2'  cellspacing='0'>");
                                output.Append("<tr><td align='left' class='reportData1' colspan='6'><b>" + HttpUtility.HtmlEncode(arrsemestername[d]) + "</b></td></tr>");
                                object objMaxMarks = dtMarks.Compute("sum(totalmaxmarks)", "studentid=" + arrStudentId[i] + " and semesterid=" + arrsemesterid[d]);
                                collegeMaxMarks = 0;
                                if (objMaxMarks != null && objMaxMarks != DBNull.Value)
                                {
                                    collegeMaxMarks = Convert.ToDouble(objMaxMarks);
                                }
                                if (layout == 'M')
                                {
                                    output.Append("<tr>");
                                    output.Append("<td class='prcellBorder'>&nbsp;</td>");
                                    output.Append("<td align='left' class='prcellBorder'>&nbsp;</td>");
                                    output.Append("<td colspan='2' class='prcellBorder'>Marks</td>");
                                    output.Append("<td class='prcellBorder'>&nbsp;</td>");
                                    output.Append("<td class='prcellBorder'>&nbsp;</td>");
                                    output.Append("</tr>");
                                    output.Append("<tr>");
                                    output.Append("<td class='prcellBorder'>Sl.No</td>");
                                    output.Append("<td class='prcellBorder'>Subject</td>");
                                    
                                    output.Append("<td class='prcellBorder'>Internal</td>");
                                    output.Append("<td class='prcellBorder'>External</td>");
                                    output.Append("<td class='prcellBorder'>Total</td>");
                                    output.Append("<td class='prcellBorder'>Result</td>");
                                    output.Append("</tr>");
                                }
                                else
                                {
                                    output.Append("<tr>");
                                    output.Append("<td class='prcellBorder'>Sl.No</td>");
                                    output.Append("<td class='prcellBorder'>Subject</td>");
                                    output.Append("<td class='prcellBorder'>Grade</td>");
                                    output.Append("<td class='prcellBorder'>Result</td>");
                                    output.Append("</tr>");
                                }
                                string result = "Pass";
                                int l = 1;
                                // Subjects for this semester are sorted by displayorder. The
                                // serial number l restarts at 1 in each semester table.
                                DataRow[] drsSubject = dtAllSubjects.Select("semesterid=" + arrsemesterid[d], "displayorder");
                                double totalMaxMarks = 0.0;
                                double totalMarksSecured = 0.0;
                                for (int j = 0; j < drsSubject.Length; j++)
                                {
                                    // The subject label is taken from drrSubjects[0], so every
                                    // subject printed needs a matching row in dtGrades.
                                    DataRow[] drrSubjects = dtGrades.Select("SubjectId=" + drsSubject[j]["SubjectId"].ToString());
                                    drStudent = dtMarks.Select("StudentId=" + arrStudentId[i].ToString() + " And SubjectId=" 
                                        + drsSubject[j]["SubjectId"].ToString());
                                    if (drStudent.Length > 0)
                                    {
                                        // The result character drives both layouts. In the marks
                                        // layout it is overridden to '-' when both marks are -2.
                                        char resultgrade=Convert.ToChar(drStudent[0]["result"]);
                                        output.Append("<tr>");
                                        output.Append("<td class='prcellBorder'>" + l + "</td>");
                                        output.Append("<td align='left' class='prcellBorder'>" + HttpUtility.HtmlEncode(drrSubjects[0]["shortform"].ToString()) + "</td>");
                                        if (layout == 'M')
                                        {
                                            int external = Convert.ToInt16(drStudent[0]["EMarks"]);
                                            int internals = Convert.ToInt16(drStudent[0]["IMarks"]);
                                            output.Append("<td class='prcellBorder'>" + internals + "</td>");
                                            // An absent external still counts the subject's
                                            // maximum, but only the internal mark, if positive, is
                                            // secured. For example, internal 15 out of 100 with
                                            // external absent adds 100 to the maximum and 15 to
                                            // the secured total.
                                            if (external == -1)
                                            {
                                                output.Append("<td class='prcellBorder'>Absent</td>");
                                                totalMaxMarks+=Convert.ToDouble(drStudent[0]["totalmaxmarks"]);
                                            }
                                            else
                                            {
                                                // Negative external values other than -1, such as
                                                // -2, print "-". Secured marks add only the positive
                                                // parts.
                                                output.Append("<td class='prcellBorder'>" + (external >=0?external.ToString():"-") + "</td>");
                                                totalMarksSecured += (internals>0?internals:0) + (external>0?external:0);
                                                // A subject with both marks -2 adds nothing to the
                                                // maximum and shows '-' as its result. For example,
                                                // two 100-mark subjects, one with no marks at all,
                                                // give a denominator of 100.
                                                if (internals == -2 && external == -2)
                                                {
                                                    resultgrade = '-';
                                                }
                                                else {
                                                    totalMaxMarks += Convert.ToDouble(drStudent[0]["totalmaxmarks"]);
                                                }
                                            }
                                            // The Total cell clamps both parts at 0, the same way
                                            // the secured total above does.
                                            output.Append("<td class='prcellBorder'>" + ((internals>0?internals:0) + (external<0?0:external)) + "</td>");
                                            if (resultgrade=='F')
                                            {
                                                output.Append("<td style='color:Red' class='prcellBorder'>Fail</td>");
                                                result = "Fail";
                                            }
                                            else
                                            {
                                                // 'P' prints "Pass"; any other non-F character, such
                                                // as '-', is printed as it is.
                                                output.Append("<td class='prcellBorder'>" + (resultgrade=='P'?"Pass":resultgrade.ToString()) + "</td>");
                                            }
                                        }
                                        else
                                        {
                                            output.Append("<td  class='prcellBorder' align='center'>" + HttpUtility.HtmlEncode(drStudent[0]["grade"].ToString()) + "</td>");
                                            output.Append("<td class='prcellBorder'>");
                                            if (resultgrade =='F')
                                            {
                                                output.Append("Fail");
                                                result = "Fail";
                                            }
                                            else { output.Append(resultgrade == 'P' ? "Pass" : resultgrade.ToString()); }
                                            output.Append("</td>");
                                            // In the grade layout the two sums are reused.
                                            // totalMaxMarks collects gradepoints × credits and
                                            // totalMarksSecured collects credits, for every
                                            // subject that has both values, failed ones included.
                                            if (drStudent[0]["gradepoints"] != DBNull.Value && drStudent[0]["subjectcredits"] != DBNull.Value)
                                            {
                                                totalMaxMarks += Convert.ToDouble(drStudent[0]["gradepoints"]) * Convert.ToDouble(drStudent[0]["subjectcredits"]);
                                                totalMarksSecured += Convert.ToDouble(drStudent[0]["subjectcredits"]);
                                            }
                                        }
                                        output.Append("</tr>");
                                        l++;
                                    }
                                }
                                double percentage = 0.0;
                                if (layout == 'M')
                                {
                                    output.Append("<tr>");

                                    if (totalMaxMarks > 0)
                                    {
                                        // The semester percentage is rounded to a whole number
                                        // before formatting, so 412/600 = 68.67 prints "69.00".
                                        // Math.Round's default rounds halves to even, so 68.5
                                        // gives 68.
                                        percentage = Math.Round((totalMarksSecured / totalMaxMarks) * 100);
                                    }
                                    output.Append("<td colspan='4' class='cellBorder'>&nbsp;</td>");
                                    // The cell shows the raw sums and the rounded percentage
                                    // together, for example "412/600: 69.00".
                                    output.Append("<td class='cellBorder'><b>" + totalMarksSecured + "/" + totalMaxMarks + ":&nbsp;" + percentage.ToString("#.00") + "</b></td>");
                                    output.Append("<td align='center' class='cellBorder'><b>" + result + "</b></td>");
                                    output.Append("</tr>");
                                }
                                else
                                {
                                    if (totalMaxMarks > 0 && totalMarksSecured > 0)
                                    {
                                        // Here totalMaxMarks / totalMarksSecured is points over
                                        // credits, which is the SGPA. For example, 58 points over
                                        // 8 credits gives 7.25.
                                        percentage = totalMaxMarks / totalMarksSecured;
                                    }
                                    output.Append("<tr >");
                                    output.Append("<td colspan='2' class='cellBorder'><b>SGPA</b></td>");
                                    output.Append("<td class='cellBorder'><b>" + percentage.ToString("#.00") + "</b></td>");
                                    output.Append("<td align='center' class='cellBorder'><b>" + result + "</b></td>");
                                    output.Append("</tr>");
                                }
                                // The grand sums add each semester's figures: marks and maxima in
                                // the marks layout, points and credits in the grade layout.
                                grandMaxMarks += totalMaxMarks;
                                grandMarksSecured += totalMarksSecured;
                                output.Append("</table>");
                            }
                            output.Append("</td>");
                            // The row also closes after the last semester even when it is odd. For
                            // example, three semesters give rows [1, 2] and [3].
                            if (trsem == 2 || d == arrsemesterid.Length - 1)
                            {
                                trsem = 1;
                                output.Append("</tr>");
                            }
                            else
                            {
                                trsem++;
                            }
                        }
                        double overallpercentage = 0.0;
                        if (layout == 'M')
                        {
                            if (grandMaxMarks > 0)
                            {
                                // The overall percentage is not rounded, unlike the per-semester
                                // figure. For example, 1100 out of 1500 gives "73.33".
                                overallpercentage = grandMarksSecured / grandMaxMarks * 100;
                            }
                            output.Append("<tr><td align='center' class='reportData2'><b>" + grandMarksSecured + "/" + grandMaxMarks + ", " + overallpercentage.ToString("#.00") + "</b></td></tr>");
                        }
                        else
                        {
                            if (grandMaxMarks > 0 && grandMarksSecured > 0)
                            {
                                // The CGPA is the credit-weighted ratio across semesters. For
                                // example, 60 points over 8 credits and 56 over 8 give 116 / 16 =
                                // 7.25.
                                overallpercentage = grandMaxMarks / grandMarksSecured;
                            }
                            output.Append("<tr><td align='center' class='reportData2'>CGPA:<b>" + overallpercentage.ToString("#.00") + "</b></td></tr>");
                        }
                        output.Append("</table>");
                        output.Append("</td></tr>");
                        output.Append("<tr><td align='left' class='reportData2'><p style='text-indent:100px'>");
                        // The pronoun follows the same exact "F" test as the greeting above.
                        output.Append("You are requested to inform to your ward to improve " + (arrGender[i] == "F" ? "her" : "his") + " performance. Kindly acknowledge the receipt of progress report");
                        output.Append("</p></td></tr>");
                        output.Append("<tr><td style='height:40px' >&nbsp;</td></tr>");
                        output.Append("<tr class='reportHeading2'  align='right'><td align='right'>PRINCIPAL</td></tr>");
                        output.Append("<tr class='reportHeading2' ><td align='right'>" + General.CollegeShortName + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</td></tr>");
                        output.Append("</table>");
                    }
                }
                output.Append("</div></center>");
                output.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
            }
            else
            {
                output.Append("<span class='style24'>No marks entered</span>");
            }
        }
        else
        {
            output.Append("<span class='style24'>Sorry, database error</span>");
        }
        return output.ToString();
    }

    /// <summary>
    /// Writes a PDF with one page per found student to a new file under TempPhotos. Each page has a
    /// header image, photo and address block, then one table per semester, using marks or grades
    /// per semester, then an overall summary and a signature block. Everything is written through a
    /// single iTextSharp Document bound to the file stream. It returns "success" and puts the file
    /// path in Session["filename"]. On any exception it returns the exception message and leaves
    /// the session untouched. It returns "No marks" or "Error while getting marks" when the data is
    /// empty or missing.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string GenerateExternalProgressReport_PDF(int courseId, int branchId, int semesterId, int sectionId,
        int[] arrStudentId,  int[] arrsemesterid, string[] arrsemestername, int batch,
        string coursename, string branch, string semester,int markssemester)
    {        
        string result = string.Empty;
        CAPAdminDAL dalObj = new CAPAdminDAL();
        // markssemester is passed in the marks-semester position and -1 in the semesterId
        // position. Rows for the individual semesters are then picked out per entry of
        // arrsemesterid.
        DataSet dsMarks = dalObj.GetExternalMarks(courseId, branchId, markssemester, -1, sectionId, batch);
        if (dsMarks != null)
        {
            // Tables[0] gives each student's rollno, studentname, paddress, fathername and gender.
            // Tables[1] gives the per-subject marks and grades. Tables[2] supplies the regulation
            // used to fetch the grade legend.
            DataTable dtStudents = dsMarks.Tables[0];
            DataTable dtMarks = dsMarks.Tables[1];
            DataTable dtResult = dsMarks.Tables[2];
            if(dtMarks.Rows.Count>0)
            {
                DataTable dtRegulation = dsMarks.Tables[3];
                string fileName = string.Empty;
                // The page size and the four equal margins are given in PDF points.
                Document doc = new Document(new iTextSharp.text.Rectangle(594.9f,841.35f), 14.16f, 14.16f, 14.16f, 14.16f);

                // All three fonts are 10-point Times-Roman. Only NormalAssignment is regular
                // weight; the other two are bold.
                Font headFont = FontFactory.GetFont("Times-Roman", 10, Font.BOLD, BaseColor.Black);
                Font NormalAssignment = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.Black);
                Font headFontNormal = FontFactory.GetFont("Times-Roman", 10, Font.BOLD, BaseColor.Black);

                string bindPath = Server.MapPath("~/TempPhotos/");
                // Every call writes a file of its own under TempPhotos, so that users running it at
                // the same time or one after another each download their own students' sheets.
                fileName = bindPath + "\\" + "extprogressreport_" + Guid.NewGuid().ToString("N") + ".pdf";
                // The using block closes the file stream even when the report fails part-way.
                // FileMode.Create makes a new file or overwrites one with the same name.
                using (FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    // The writer has to be attached before Open, because the document only sends
                    // its content to writers registered at that point.
                    PdfWriter.GetInstance(doc, fs);
                    doc.Open();
                    try
                    {
                        // semcount fixes the size of every per-semester array below. Index j
                        // always refers to arrsemesterid[j] and arrsemestername[j].
                        int semcount = arrsemesterid.Length;
                        for (int i = 0; i < arrStudentId.Length; i++)
                        {
                            // Students absent from Tables[0] are skipped, so they get no page.
                            DataRow[] drsStudent = dtStudents.Select("studentid=" + arrStudentId[i]);
                            if (drsStudent.Length > 0)
                            {
                                // Each found student starts on a new page, so one PDF holds every
                                // selected student.
                                doc.NewPage();

                                // The three column widths are relative proportions, 200:200:150.
                                // They are scaled to the locked total width of 565 points, and
                                // every block below spans or fills these three columns.
                                PdfPTable studenttable = new PdfPTable(new float[] { 200f, 200f, 150f});
                                studenttable.TotalWidth = 565;
                                studenttable.LockedWidth = true;
                                studenttable.DefaultCell.Border = 0;
                                // The header image is read from the collegeimages folder. If it
                                // cannot be loaded, GetInstance throws and the whole report
                                // returns that error message.
                                string imgHeader = Server.MapPath("~/collegeimages/") + "reporthead.png";

                                iTextSharp.text.Image headerImage = iTextSharp.text.Image.GetInstance(imgHeader);
                                headerImage.ScaleToFit(562, 64.5f);

                                PdfPCell cell = new PdfPCell(headerImage);
                                cell.Border = 0;
                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                cell.Colspan = 3;
                                studenttable.AddCell(cell);

                                // A full-width rule under the header, drawn as a line separator
                                // wrapped in a paragraph.
                                LineSeparator line = new LineSeparator(0f, 100f, BaseColor.Black, Element.ALIGN_LEFT, 1f);
                                Paragraph p = new Paragraph(new Chunk(line));
                                cell = new PdfPCell(p);
                                cell.Border = 0;
                                cell.Colspan = 3;
                                studenttable.AddCell(cell);

                                cell = new PdfPCell(new Phrase("To,", NormalAssignment));
                                cell.Border = 0;
                                cell.MinimumHeight = 55f; // with the next row as tall as the photo beside them
                                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                                studenttable.AddCell(cell);

                                // The title sits in the middle column of the same row as "To,".
                                cell = new PdfPCell(new Phrase("EXAM RESULTS SUMMARY SHEET", headFontNormal));
                                cell.Border = 0;
                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                studenttable.AddCell(cell);

                                General generalobj = new General();
                                // The photo path comes from General.ReturnStudentPhotoPathPDF
                                // using the roll number and id. An image that cannot be loaded
                                // throws and ends the report with that message.
                                string imagePath = generalobj.ReturnStudentPhotoPathPDF(drsStudent[0]["rollno"].ToString(), arrStudentId[i].ToString());

                                iTextSharp.text.Image studentPhoto = iTextSharp.text.Image.GetInstance(imagePath);
                                studentPhoto.ScaleAbsolute(100f, 100f);
                                cell = new PdfPCell(studentPhoto);
                                cell.Border = 0;
                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                // The photo takes column 3 of the "To," row and of the row below
                                // it. That is why the nested details block below spans only
                                // columns 1 and 2.
                                cell.Rowspan = 2;
                                studenttable.AddCell(cell);

                                // A single-column nested table stacks roll number, name, parent
                                // line and address lines in one cell.
                                PdfPTable studentinfo = new PdfPTable(1);
                                studentinfo.DefaultCell.Border = 0;

                                cell = new PdfPCell(new Phrase(drsStudent[0]["rollno"].ToString(), NormalAssignment));
                                cell.Border = 0;
                                cell.Colspan = 2;
                                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                                studentinfo.AddCell(cell);

                                cell = new PdfPCell(new Phrase(drsStudent[0]["studentname"].ToString(), NormalAssignment));
                                cell.Border = 0;
                                cell.Colspan = 2;
                                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                                studentinfo.AddCell(cell);

                                string address = drsStudent[0]["paddress"].ToString();
                                string fatherName = drsStudent[0]["fathername"].ToString();

                                // The gender test upper-cases first, so "f" also gives "D/o".
                                cell = new PdfPCell(new Phrase(((drsStudent[0]["gender"].ToString().ToUpper() == "F") ? "D/o" : "S/o") + " Mr. " + fatherName, NormalAssignment));
                                cell.Border = 0;
                                cell.Colspan = 2;
                                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                                studentinfo.AddCell(cell);

                                // Address parts are printed two per line, because the extra j++
                                // plus the loop's own j++ step by two. For example, "A,B,C" prints
                                // "A, B" and then "C". An empty second part leaves the first part
                                // alone on its line.
                                string[] arrAddress = address.Split(',');
                                for (int j = 0; j < arrAddress.Length; j++)
                                {
                                    string addr = arrAddress[j];
                                    j++;
                                    if (j < arrAddress.Length && arrAddress[j] != string.Empty)
                                    {
                                        addr = addr + ", " + arrAddress[j];
                                    }
                                    cell = new PdfPCell(new Phrase(addr, NormalAssignment));
                                    cell.Border = 0;
                                    cell.HorizontalAlignment = Element.ALIGN_LEFT;
                                    studentinfo.AddCell(cell);
                                }

                                // The details block takes columns 1 and 2 of the photo's second
                                // row and of the row after it. That leaves column 3 of that third
                                // row free for the roll number added next.
                                cell = new PdfPCell(studentinfo);
                                cell.Border = 0;
                                cell.VerticalAlignment = Element.ALIGN_TOP;
                                cell.Colspan = 2;
                                cell.Rowspan = 2;
                                studenttable.AddCell(cell);

                                // This roll number lands in column 3 under the photo, in bold.
                                cell = new PdfPCell(new Phrase(drsStudent[0]["rollno"].ToString(), headFontNormal));
                                cell.Border = 0;
                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                studenttable.AddCell(cell);

                                // A two-column strip holds name and report date in the first row,
                                // and branch and the semester text in the second. The branch and
                                // semester texts are printed as the caller passed them.
                                PdfPTable collegetable = new PdfPTable(new float[] { 300, 200 });
                                collegetable.DefaultCell.Border = 0;

                                PdfPCell cell1 = new PdfPCell(new Phrase("Name: " + drsStudent[0]["studentname"].ToString(), headFontNormal));
                                cell1.Border = 0;
                                cell1.HorizontalAlignment = Element.ALIGN_LEFT;
                                collegetable.AddCell(cell1);

                                cell1 = new PdfPCell(new Phrase("Report Date: " + General.IndianDateFormat(General.ConvertUTCTimeToIndianTime()), headFontNormal));
                                cell1.Border = 0;
                                cell1.HorizontalAlignment = Element.ALIGN_LEFT;
                                collegetable.AddCell(cell1);

                                collegetable.DefaultCell.Border = 0;

                                cell1 = new PdfPCell(new Phrase("Branch: " + branch, headFontNormal));
                                cell1.Border = 0;
                                cell1.HorizontalAlignment = Element.ALIGN_LEFT;
                                collegetable.AddCell(cell1);

                                collegetable.DefaultCell.Border = 0;

                                cell1 = new PdfPCell(new Phrase("Course & Semester: " + semester, headFontNormal));
                                cell1.Border = 0;
                                cell1.HorizontalAlignment = Element.ALIGN_LEFT;
                                collegetable.AddCell(cell1);

                                cell = new PdfPCell(collegetable);
                                cell.Border = 0;
                                cell.Colspan = 3;
                                studenttable.AddCell(cell);

                                // A fixed 7.5-point empty row separates the header block from the
                                // semester tables.
                                cell = new PdfPCell(new Phrase(string.Empty, NormalAssignment));
                                cell.Colspan = 3;
                                cell.Border = 0;
                                cell.FixedHeight = 7.5f;
                                studenttable.AddCell(cell);

                                // Per-semester state is kept by position j for the summary table.
                                // The flags, layout, backlogs and marks arrays fill from the marks
                                // layout; totalcredits fills in both layouts.
                                bool[] iscorrectSemester=new bool[semcount];
                                char[] gradeType=new char[semcount];
                                int[] backlogs=new int[semcount];
                                double[] totalmarks=new double[semcount];
                                double[] totalsecuredmarks=new double[semcount];
                                double[] totalcredits=new double[semcount];

                                // These accumulate across the semesters of the current student
                                // only and are reset for each new student.
                                int overallBacklogs=0;
                                bool hasmarks=false;
                                bool hasgrades=false;
                                double totalgradepoints = 0.0;
                                double totalgradecredits = 0.0;

                                for (int j = 0; j < semcount; j++)
                                {
                                    // The student's rows for one semester. When there are none,
                                    // the semester is flagged false and prints nothing.
                                    DataRow[] drStudent1 = dtMarks.Select("studentid=" + arrStudentId[i] + " and semesterid=" + arrsemesterid[j]);
                                    if (drStudent1.Length > 0)
                                    {
                                        iscorrectSemester[j] = true;
                                        char semesterLayout = 'G';
                                        // The layout is chosen per semester: any row with a real
                                        // external mark, meaning not null and not -2, makes it a
                                        // marks table. Otherwise the semester prints as a grade
                                        // table.
                                        DataRow[] drsStudentGrades = dtMarks.Select("studentid=" + arrStudentId[i] + " and semesterid=" + arrsemesterid[j] + " and (emarks is not null and emarks<>-2)");
                                        if (drsStudentGrades.Length > 0)
                                        {
                                            semesterLayout = 'M';
                                        }
                                        int backlogCount = 0;
                                        PdfPTable resulttable = null;
                                        int f = 1;
                                        gradeType[j] = semesterLayout;
                                        if (semesterLayout == 'M')
                                        {
                                            hasmarks = true;
                                            // Seven columns: S.No, code, name, internal, external,
                                            // total, credits.
                                            resulttable = new PdfPTable(new float[] { 30f, 75f, 250f, 50f, 50f, 50f, 50f });
                                            cell = new PdfPCell(new Phrase(arrsemestername[j], headFontNormal));
                                            cell.Colspan = 7;
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase("S.No", NormalAssignment));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase("Course\r\nCode", NormalAssignment));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase("Course Name", NormalAssignment));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase("Internal\r\nMarks", NormalAssignment));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase("External\r\nMarks", NormalAssignment));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase("Total\r\nMarks", NormalAssignment));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase("Credits", NormalAssignment));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            backlogCount = 0;
                                            foreach (DataRow dr in drStudent1)
                                            {
                                                double emarks = 0;
                                                double imarks = 0;
                                                double subjectCredits = 0;
                                                // DBNull internal, external and credit values become
                                                // -2, which prints "-". A stored -1 prints "A".
                                                if (dr["imarks"] != DBNull.Value)
                                                {
                                                    imarks = Convert.ToDouble(dr["imarks"]);
                                                }
                                                else
                                                {
                                                    imarks = -2;
                                                }
                                                if (dr["emarks"] != DBNull.Value)
                                                {
                                                    emarks = Convert.ToDouble(dr["emarks"]);
                                                }
                                                else
                                                {
                                                    emarks = -2;
                                                }
                                                if (dr["credits"] != DBNull.Value)
                                                {
                                                    subjectCredits = Convert.ToDouble(dr["credits"]);
                                                }
                                                else
                                                {
                                                    subjectCredits = -2;
                                                }
                                                cell = new PdfPCell(new Phrase(f.ToString(), NormalAssignment));
                                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                resulttable.AddCell(cell);
                                                cell = new PdfPCell(new Phrase(dr["subjectcode"].ToString(), NormalAssignment));
                                                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                resulttable.AddCell(cell);
                                                cell = new PdfPCell(new Phrase(dr["subjectname"].ToString(), NormalAssignment));
                                                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                resulttable.AddCell(cell);
                                                if (imarks != -2)
                                                {
                                                    cell = new PdfPCell(new Phrase((imarks == -1 ? "A" : imarks.ToString()), NormalAssignment));
                                                }
                                                else
                                                {
                                                    cell = new PdfPCell(new Phrase("-", NormalAssignment));
                                                }
                                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                resulttable.AddCell(cell);
                                                if (emarks != -2)
                                                {
                                                    cell = new PdfPCell(new Phrase((emarks == -1 ? "A" : emarks.ToString()), NormalAssignment));
                                                }
                                                else
                                                {
                                                    cell = new PdfPCell(new Phrase("-", NormalAssignment));
                                                }
                                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                resulttable.AddCell(cell);
                                                // The total is the sum of the positive marks. It
                                                // stays -2 when neither is positive, printed "-". For
                                                // example, internal 20 and external -1 gives 20.
                                                double tval = -2;
                                                if (imarks > 0)
                                                {
                                                    tval = imarks;
                                                }

                                                if (emarks > 0)
                                                {
                                                    if (tval >= 0)
                                                        tval += emarks;
                                                    else
                                                        tval = emarks;
                                                }
                                                if (tval > 0)
                                                {
                                                    totalsecuredmarks[j] += tval;
                                                }
                                                // The maximum is added for every row with a
                                                // totalmaxmarks value, absent ones included. An
                                                // absent subject therefore lowers the percentage.
                                                totalmarks[j] += (dr["totalmaxmarks"] != DBNull.Value) ? Convert.ToDouble(dr["totalmaxmarks"]) : 0;
                                                cell = new PdfPCell(new Phrase(tval == -2 ? "-" : tval.ToString(), NormalAssignment));
                                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                resulttable.AddCell(cell);
                                                // A subject counts as a backlog only when it has
                                                // credits and its result is "F" in any case. Credits
                                                // are summed only for rows that have them.
                                                if (subjectCredits != -2)
                                                {
                                                    cell = new PdfPCell(new Phrase(subjectCredits.ToString(), NormalAssignment));
                                                    if (dr["result"].ToString().ToUpper() == "F")
                                                    {
                                                        backlogCount++;
                                                    }
                                                    totalcredits[j] += subjectCredits;
                                                }
                                                else
                                                {
                                                    cell = new PdfPCell(new Phrase("-", NormalAssignment));
                                                }
                                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                resulttable.AddCell(cell);
                                                f++;
                                            }

                                            // The footer row spans 2 + 3 + 2 columns, matching the
                                            // seven-column table.
                                            Chunk backlog = new Chunk("No. Of Back Logs: ", NormalAssignment);
                                            Chunk backlogs1 = new Chunk(backlogCount.ToString(), headFontNormal);
                                            Phrase phrase = new Phrase();
                                            phrase.Add(backlog);
                                            phrase.Add(backlogs1);
                                            Paragraph paragraph = new Paragraph();
                                            paragraph.Add(phrase);
                                            cell = new PdfPCell(paragraph);
                                            cell.Colspan = 2;
                                            cell.FixedHeight = 25f;
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);

                                            // For example, 540 secured out of 700 gives 77.142857,
                                            // printed "77.14". A zero maximum prints "-".
                                            if (totalmarks[j] > 0)
                                            {
                                                backlog = new Chunk("Percentage Secured: ", NormalAssignment);
                                                backlogs1 = new Chunk(String.Format("{0:0.00}",(totalsecuredmarks[j] / totalmarks[j]) * 100), headFontNormal);
                                            }
                                            else
                                            {
                                                backlog = new Chunk("Percentage Secured: ", NormalAssignment);
                                                backlogs1 = new Chunk("-", headFontNormal);
                                            }
                                            phrase = new Phrase();
                                            phrase.Add(backlog);
                                            phrase.Add(backlogs1);
                                            paragraph = new Paragraph();
                                            paragraph.Add(phrase);
                                            cell = new PdfPCell(paragraph);
                                            cell.Colspan = 3;
                                            cell.FixedHeight = 25f;
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);

                                            backlog = new Chunk("Result: ", NormalAssignment);
                                            // The semester result is Pass only when no backlog was
                                            // counted.
                                            if (backlogCount == 0)
                                            {
                                                backlogs1 = new Chunk("Pass", headFontNormal);
                                            }
                                            else
                                            {
                                                backlogs1 = new Chunk("Fail", headFontNormal);
                                            }
                                            phrase = new Phrase();
                                            phrase.Add(backlog);
                                            phrase.Add(backlogs1);
                                            paragraph = new Paragraph();
                                            paragraph.Add(phrase);
                                            cell = new PdfPCell(paragraph);
                                            cell.Colspan = 2;
                                            cell.FixedHeight = 25f;
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);

                                            cell = new PdfPCell(resulttable);
                                            cell.Colspan = 3;
                                            cell.Border = 0;
                                            studenttable.AddCell(cell);
                                            // Only marks-layout semesters record their backlog
                                            // count here. The overall marks table reads these
                                            // values back.
                                            backlogs[j] = backlogCount;
                                        }
                                        else
                                        {
                                            hasgrades = true;
                                            // Nine columns: S.No, code, name, grade, grade points,
                                            // secured credits, level, marks range, total points.
                                            resulttable = new PdfPTable(new float[] { 20f, 50f, 150f, 50f, 50f, 50f, 55f, 75f, 50f});
                                            cell = new PdfPCell(new Phrase(arrsemestername[j], headFontNormal));
                                            cell.Colspan = 9;
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase("S.No", NormalAssignment));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase("Course\r\nCode", NormalAssignment));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase("Course Name", NormalAssignment));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase("Secured\r\nGrade\r\n(a)", NormalAssignment));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase("Grade\r\nPoints\r\n(b)", NormalAssignment));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase("Secured\r\nCredits\r\n(c)", NormalAssignment));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase("Level\r\n(d)", NormalAssignment));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase("Marks\r\nRange\r\n(d)", NormalAssignment));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase("Total\r\nPoints\r\n(b)x(c)", NormalAssignment));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            f = 1;
                                            backlogCount = 0;
                                            double points = 0.0;
                                            foreach (DataRow dr in drStudent1)
                                            {
                                                double tempgrade = 0.0;
                                                double tempcredits = 0.0;
                                                string grade = dr["grade"].ToString().ToUpper();
                                                
                                                // Missing grade points leave tempgrade at 0, which
                                                // is also counted as a backlog further down.
                                                if (dr["gradepoints"] != DBNull.Value)
                                                {
                                                    tempgrade = Convert.ToDouble(dr["gradepoints"]);                                                    
                                                }
                                                // Every subject's credits enter the semester's
                                                // credit total, but only grades other than "F" and
                                                // "AB" earn secured credits. Failed credits
                                                // therefore enlarge the SGPA denominator without
                                                // adding points.
                                                if (dr["subjectcredits"] != DBNull.Value)
                                                {
                                                    totalcredits[j] += Convert.ToDouble(dr["subjectcredits"]);
                                                    if (grade != "F" && grade!="AB")
                                                    {
                                                        tempcredits = Convert.ToDouble(dr["subjectcredits"]);
                                                    }
                                                }
                                                cell = new PdfPCell(new Phrase(f.ToString(), NormalAssignment));
                                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                resulttable.AddCell(cell);
                                                cell = new PdfPCell(new Phrase(dr["subjectcode"].ToString(), NormalAssignment));
                                                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                resulttable.AddCell(cell);
                                                cell = new PdfPCell(new Phrase(dr["subjectname"].ToString(), NormalAssignment));
                                                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                resulttable.AddCell(cell);

                                                cell = new PdfPCell(new Phrase(grade, NormalAssignment));
                                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                resulttable.AddCell(cell);

                                                cell = new PdfPCell(new Phrase(tempgrade.ToString(), NormalAssignment));
                                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                resulttable.AddCell(cell);

                                                cell = new PdfPCell(new Phrase(tempcredits.ToString(), NormalAssignment));
                                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                resulttable.AddCell(cell);

                                                cell = new PdfPCell(new Phrase(dr["gradedescription"].ToString(), NormalAssignment));
                                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                resulttable.AddCell(cell);

                                                // The range drops ".00" wherever it appears, so
                                                // "60.00" and "70.00" print ">=60 to <70". Absent
                                                // grades print "-".
                                                if (grade != "AB")
                                                {
                                                    cell = new PdfPCell(new Phrase(">=" + dr["frompercent"].ToString().Replace(".00", "") + " to <" + dr["topercent"].ToString().Replace(".00", ""), NormalAssignment));
                                                }
                                                else
                                                {
                                                    cell = new PdfPCell(new Phrase("-", NormalAssignment));
                                                }
                                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                resulttable.AddCell(cell);
                                                cell = new PdfPCell(new Phrase((tempgrade*tempcredits).ToString(), NormalAssignment));
                                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                resulttable.AddCell(cell);
                                                
                                                f++;
                                                // A subject with 0 grade points counts as a backlog,
                                                // whatever its grade letter says.
                                                if (tempgrade == 0)
                                                {
                                                    backlogCount++;
                                                }
                                                points+= tempgrade*tempcredits;
                                            }
                                            // The label spans 8 columns and the points total fills
                                            // the ninth.
                                            cell = new PdfPCell(new Phrase("Total Points Secured for "+arrsemestername[j], headFontNormal));
                                            cell.Colspan = 8;
                                            cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            cell = new PdfPCell(new Phrase(points.ToString(), headFontNormal));
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);

                                            // The footer row is three cells of 3 columns each:
                                            // backlogs, SGPA and result.
                                            Chunk backlog = new Chunk("No. Of Backlogs: ", NormalAssignment);
                                            Chunk backlogs1 = new Chunk(backlogCount.ToString(), headFontNormal);
                                            Phrase phrase = new Phrase();
                                            phrase.Add(backlog);
                                            phrase.Add(backlogs1);
                                            Paragraph paragraph = new Paragraph(phrase);
                                            cell = new PdfPCell(paragraph);
                                            cell.Colspan = 3;
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);

                                            // Grade-layout backlogs go straight into
                                            // overallBacklogs, since the backlogs array is not
                                            // filled for these semesters.
                                            overallBacklogs += backlogCount;                                            
                                            backlog = new Chunk("SGPA: ", NormalAssignment);
                                            if (totalcredits[j] > 0)
                                            {
                                                // For example, 36 points with 7 credits, one
                                                // 3-credit subject failed, gives 5.142, printed
                                                // "5.1". A zero credit total prints "-".
                                                backlogs1 = new Chunk(String.Format("{0:0.0}",(points / totalcredits[j])), headFontNormal);
                                            }
                                            else {
                                                backlogs1 = new Chunk("-", headFontNormal);
                                            }
                                            phrase = new Phrase();
                                            phrase.Add(backlog);
                                            phrase.Add(backlogs1);
                                            paragraph = new Paragraph(phrase);
                                            cell = new PdfPCell(paragraph);
                                            cell.Colspan = 3;
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);
                                            // Points and all credits are carried into the CGPA
                                            // used in the overall grade summary.
                                            totalgradepoints += points;
                                            totalgradecredits += totalcredits[j];

                                            backlog = new Chunk("Result: ", NormalAssignment);
                                            backlogs1 = new Chunk((backlogCount==0?"Pass":"Fail"), headFontNormal);
                                            phrase = new Phrase();
                                            phrase.Add(backlog);
                                            phrase.Add(backlogs1);
                                            paragraph = new Paragraph(phrase);
                                            cell = new PdfPCell(paragraph);
                                            cell.Colspan = 3;
                                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            resulttable.AddCell(cell);

                                            cell = new PdfPCell(resulttable);
                                            cell.Colspan = 3;
                                            cell.Border = 0;
                                            studenttable.AddCell(cell);
                                        }
                                    }
                                    else
                                    {
                                        iscorrectSemester[j] = false;
                                    }
                                }


                                // The summary and signature go into a separate table with the same
                                // three-column proportions as the student table.
                                PdfPTable finalresult = new PdfPTable(new float[] { 200f, 200f, 150f});
                                // The overall summary appears only when more than one semester was
                                // requested, however many of them actually have rows for this
                                // student.
                                if (semcount > 1)
                                {
                                    // If any semester used marks, the marks summary is printed and
                                    // no CGPA is shown, even when other semesters used grades.
                                    if (hasmarks)
                                    {
                                        // Eight columns: S.No, semester, backlogs, max marks,
                                        // secured marks, credits, percentage, result.
                                        PdfPTable table = new PdfPTable(new float[] { 30f, 175f, 50f, 50f, 50f, 50f, 50f, 50f});
                                        cell = new PdfPCell(new Phrase(string.Empty, NormalAssignment));
                                        cell.Colspan = 8;
                                        cell.FixedHeight = 14.6f;
                                        cell.Border = 0;
                                        cell = new PdfPCell(new Phrase("OVERALL RESULT", headFont));
                                        cell.Border = 0;
                                        cell.Colspan = 8;
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        table.AddCell(cell);
                                        cell = new PdfPCell(new Phrase("S.No", headFont));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        table.AddCell(cell);
                                        cell = new PdfPCell(new Phrase("Year & Sem", headFont));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        table.AddCell(cell);
                                        cell = new PdfPCell(new Phrase("No.of\r\nBacklogs", headFont));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        table.AddCell(cell);
                                        cell = new PdfPCell(new Phrase("Total\r\nMax\r\nMarks", headFont));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        table.AddCell(cell);
                                        cell = new PdfPCell(new Phrase("Total\r\nMarks\r\nSecured", headFont));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        table.AddCell(cell);
                                        cell = new PdfPCell(new Phrase("Total\r\nCredits\r\nSecured", headFont));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        table.AddCell(cell);
                                        cell = new PdfPCell(new Phrase("Percentage", headFont));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        table.AddCell(cell);
                                        cell = new PdfPCell(new Phrase("Result", headFont));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        table.AddCell(cell);
                                        // The count restarts here so that the overall marks row
                                        // totals the marks-layout semesters only.
                                        overallBacklogs = 0;
                                        double overalltm = 0.0;
                                        double overalltms = 0.0;
                                        double overalltc = 0.0;
                                        for (int j = 0; j < semcount; j++)
                                        {
                                            // Only semesters with rows in the marks layout get a
                                            // summary line. Grade semesters and empty semesters
                                            // are left out.
                                            if (iscorrectSemester[j])
                                            {
                                                if (gradeType[j] == 'M')
                                                {
                                                    overallBacklogs += backlogs[j];
                                                    overalltm += totalmarks[j]; overalltms += totalsecuredmarks[j]; overalltc += totalcredits[j];
                                                    // S.No is the semester's position in the requested
                                                    // list, so numbers can skip where a semester is left
                                                    // out.
                                                    cell = new PdfPCell(new Phrase(Convert.ToString(j + 1), NormalAssignment));
                                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                    cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                    table.AddCell(cell);
                                                    cell = new PdfPCell(new Phrase(arrsemestername[j], NormalAssignment));
                                                    cell.HorizontalAlignment = Element.ALIGN_LEFT;
                                                    cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                    table.AddCell(cell);
                                                    cell = new PdfPCell(new Phrase(backlogs[j].ToString(), NormalAssignment));
                                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                    cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                    table.AddCell(cell);
                                                    cell = new PdfPCell(new Phrase(totalmarks[j].ToString(), NormalAssignment));
                                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                    cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                    table.AddCell(cell);
                                                    cell = new PdfPCell(new Phrase(totalsecuredmarks[j].ToString(), NormalAssignment));
                                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                    cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                    table.AddCell(cell);
                                                    cell = new PdfPCell(new Phrase(totalcredits[j].ToString(), NormalAssignment));
                                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                    cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                    table.AddCell(cell);
                                                    if (totalmarks[j] > 0)
                                                    {
                                                        cell = new PdfPCell(new Phrase(String.Format("{0:0.00}",(totalsecuredmarks[j] / totalmarks[j]) * 100), NormalAssignment));
                                                    }
                                                    else
                                                    {
                                                        cell = new PdfPCell(new Phrase("-", NormalAssignment));
                                                    }
                                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                    cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                    table.AddCell(cell);
                                                    if (backlogs[j] == 0)
                                                    {
                                                        cell = new PdfPCell(new Phrase("Pass", NormalAssignment));
                                                    }
                                                    else
                                                    {
                                                        cell = new PdfPCell(new Phrase("Fail", NormalAssignment));
                                                    }
                                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                                    cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                                    table.AddCell(cell);
                                                }

                                            }
                                        }
                                        // The closing row totals the marks semesters listed above.
                                        cell = new PdfPCell(new Phrase("-", NormalAssignment));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        table.AddCell(cell);
                                        cell = new PdfPCell(new Phrase("Overall", headFontNormal));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        table.AddCell(cell);
                                        cell = new PdfPCell(new Phrase(overallBacklogs.ToString(), headFontNormal));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        table.AddCell(cell);
                                        cell = new PdfPCell(new Phrase(overalltm.ToString(), headFontNormal));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        table.AddCell(cell);
                                        cell = new PdfPCell(new Phrase(overalltms.ToString(), headFontNormal));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        table.AddCell(cell);
                                        cell = new PdfPCell(new Phrase(overalltc.ToString(), headFontNormal));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        table.AddCell(cell);
                                        // For example, 1620 secured out of 2100 gives 77.142857,
                                        // printed "77.14".
                                        if (overalltm > 0)
                                        {
                                            cell = new PdfPCell(new Phrase(String.Format("{0:0.00}",(overalltms / overalltm) * 100), headFontNormal));
                                        }
                                        else
                                        {
                                            cell = new PdfPCell(new Phrase("-", headFontNormal));
                                        }
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        table.AddCell(cell);
                                        // The overall result passes only when no marks semester
                                        // had a backlog.
                                        if (overallBacklogs == 0)
                                        {
                                            cell = new PdfPCell(new Phrase("Pass", headFontNormal));
                                        }
                                        else
                                        {
                                            cell = new PdfPCell(new Phrase("Fail", headFontNormal));
                                        }
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        table.AddCell(cell);
                                        cell = new PdfPCell(table);
                                        cell.Border = 0;
                                        cell.Colspan = 3;
                                        finalresult.AddCell(cell);
                                    }
                                    else if (hasgrades)
                                    {
                                        // The grade summary shows three side-by-side figures:
                                        // CGPA, equivalent percentage and overall result.
                                        PdfPTable gpp = new PdfPTable(new float[] { 175f, 200f,175f });
                                        Chunk c = new Chunk("Secured CGPA: ", NormalAssignment);
                                        Chunk gp = new Chunk();
                                        if (totalgradecredits > 0)
                                        {
                                             // The CGPA is all points over all credits, failed
                                             // credits included. For example, 116 points over 16
                                             // credits gives 7.25, printed "7.3" by the "0.0"
                                             // format.
                                             gp = new Chunk(String.Format("{0:0.0}",(totalgradepoints / totalgradecredits)), headFontNormal);
                                        }else
                                        {
                                             gp = new Chunk("-", headFontNormal);
                                        }
                                        Phrase phc = new Phrase();
                                        phc.Add(c);
                                        phc.Add(gp);
                                        p = new Paragraph(phc);
                                        cell = new PdfPCell(p);
                                        cell.Border = 0;
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        gpp.AddCell(cell);
                                        c = new Chunk("Equivalent Percentage: ", NormalAssignment);
                                        gp = new Chunk();
                                        if (totalgradecredits > 0)
                                        {
                                            // The equivalent percentage uses the unrounded CGPA:
                                            // (CGPA − 0.75) × 10. For example, 7.5 gives 67.5,
                                            // printed "67.50".
                                            gp = new Chunk(String.Format("{0:0.00}", ((totalgradepoints / totalgradecredits) - 0.75) * 10), headFontNormal);
                                        }
                                        else
                                        {
                                            gp = new Chunk("-", headFontNormal);
                                        }
                                        phc = new Phrase();
                                        phc.Add(c);
                                        phc.Add(gp);
                                        p = new Paragraph(phc);
                                        cell = new PdfPCell(p);
                                        cell.Border = 0;
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        gpp.AddCell(cell);
                                        c = new Chunk("Overall Result: ", NormalAssignment);
                                        gp = new Chunk();
                                        // Here overallBacklogs still holds the grade-layout backlogs
                                        // summed across semesters.
                                        if (overallBacklogs == 0)
                                        {
                                            gp = new Chunk("Pass", headFontNormal);
                                        }
                                        else
                                        {
                                            gp = new Chunk("Fail", headFontNormal);
                                        }
                                        phc = new Phrase();
                                        phc.Add(c);
                                        phc.Add(gp);
                                        p = new Paragraph(phc);
                                        cell = new PdfPCell(p);
                                        cell.Border = 0;
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        gpp.AddCell(cell);
                                        cell = new PdfPCell(gpp);
                                        cell.Colspan = 3;
                                        cell.Border = 0;
                                        finalresult.AddCell(cell);
                                    }
                                }
                                // A fixed-height empty row is added, and the same cell object is
                                // then set to span all three columns and added again as a second
                                // spacer.
                                cell = new PdfPCell(new Phrase(string.Empty, NormalAssignment));
                                cell.Border = 0;
                                cell.FixedHeight = 14.6f;
                                finalresult.AddCell(cell);

                                cell.Colspan = 3;
                                finalresult.AddCell(cell);

                                // The marks layout prints the signature in column 3 of three
                                // successive rows: PRINCIPAL, college name and college place. An
                                // empty two-column cell fills the left side of each row.
                                if (hasmarks)
                                {
                                    cell = new PdfPCell(new Phrase(string.Empty, NormalAssignment));
                                    cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                                    cell.Border = 0;
                                    cell.Colspan = 3;
                                    finalresult.AddCell(cell);
                                    cell = new PdfPCell(new Phrase(string.Empty, NormalAssignment));
                                    cell.Border = 0;
                                    cell.Colspan = 2;
                                    finalresult.AddCell(cell);
                                    cell = new PdfPCell(new Phrase("PRINCIPAL", headFontNormal));
                                    cell.Border = 0;
                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                    finalresult.AddCell(cell);
                                    cell = new PdfPCell(new Phrase(string.Empty, NormalAssignment));
                                    cell.Border = 0;
                                    cell.Colspan = 2;
                                    finalresult.AddCell(cell);
                                    cell = new PdfPCell(new Phrase(General.CollegeName, headFontNormal));
                                    cell.Border = 0;
                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                    finalresult.AddCell(cell);
                                    cell = new PdfPCell(new Phrase(string.Empty, NormalAssignment));
                                    cell.Border = 0;
                                    cell.Colspan = 2;
                                    finalresult.AddCell(cell);
                                    cell = new PdfPCell(new Phrase(General.CollegePlace, headFontNormal));
                                    cell.Border = 0;
                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                    finalresult.AddCell(cell);
                                }
                                else if (hasgrades)
                                {
                                    // The regulation comes from the first result row and is empty
                                    // when that table has no rows. Together with courseId it
                                    // selects the grade scale for the legend.
                                    string regulation=string.Empty;
                                    if(dtResult.Rows.Count>0)
                                    {
                                        regulation=dtResult.Rows[0]["regulation"].ToString();
                                    }
                                    DataTable dtGrades=dalObj.GetExternalGrades(courseId,regulation);
                                    PdfPTable gradeInfo = new PdfPTable(new float[] { 30, 55, 30, 60 });
                                    cell = new PdfPCell(new Phrase("Grade", headFontNormal));
                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                    gradeInfo.AddCell(cell);
                                    cell = new PdfPCell(new Phrase("Level", headFontNormal));
                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                    gradeInfo.AddCell(cell);
                                    cell = new PdfPCell(new Phrase("Gradepoints", headFontNormal));
                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                    gradeInfo.AddCell(cell);
                                    cell = new PdfPCell(new Phrase("Marks Range", headFontNormal));
                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                    gradeInfo.AddCell(cell);
                                    // Only grades with a non-empty letter are listed, highest
                                    // frompercent first.
                                    DataRow[] drsGrades=dtGrades.Select("gradeletter<>''","frompercent desc");
                                    foreach (DataRow dr in drsGrades)
                                    {
                                        cell = new PdfPCell(new Phrase(dr["gradeletter"].ToString(), NormalAssignment));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        gradeInfo.AddCell(cell);
                                        cell = new PdfPCell(new Phrase(dr["gradedescription"].ToString(), NormalAssignment));
                                        cell.HorizontalAlignment = Element.ALIGN_LEFT;
                                        gradeInfo.AddCell(cell);
                                        cell = new PdfPCell(new Phrase(dr["gradepoints"].ToString(), NormalAssignment));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        gradeInfo.AddCell(cell);
                                        cell = new PdfPCell(new Phrase(">=" + dr["frompercent"].ToString().Replace(".00", "") + " to <" + dr["topercent"].ToString().Replace(".00", ""), NormalAssignment));
                                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                        gradeInfo.AddCell(cell);
                                    }
                                    // The legend spans four rows in column 1 and an empty block
                                    // spans the same rows in column 2. Column 3 takes a blank
                                    // cell, PRINCIPAL, the college name and the college place down
                                    // those four rows.
                                    cell = new PdfPCell(gradeInfo);
                                    cell.Rowspan = 4;
                                    cell.Border = 0;
                                    finalresult.AddCell(cell);

                                    cell = new PdfPCell(new Phrase(string.Empty, NormalAssignment));
                                    cell.Rowspan = 4;
                                    cell.Border = 0;
                                    finalresult.AddCell(cell);
                                    cell = new PdfPCell(new Phrase(string.Empty, NormalAssignment));
                                    cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                                    cell.Border = 0;
                                    finalresult.AddCell(cell);
                                    cell = new PdfPCell(new Phrase("PRINCIPAL", headFontNormal));
                                    cell.Border = 0;
                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                    finalresult.AddCell(cell);
                                    cell = new PdfPCell(new Phrase(General.CollegeName, headFontNormal));
                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                    cell.Border = 0;
                                    finalresult.AddCell(cell);
                                    cell = new PdfPCell(new Phrase(General.CollegePlace, headFontNormal));
                                    cell.Border = 0;
                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                    finalresult.AddCell(cell);
                                }
                                // Added under the student table rather than into it: iTextSharp.LGPLv2.Core drops
                                // the rows that a rowspan covers (grade legend, signature) in a nested table.
                                finalresult.TotalWidth = 565;
                                finalresult.LockedWidth = true;
                                // The student table goes in first and the summary table after it,
                                // so the summary always follows the semester tables on the page.
                                doc.Add(studenttable);
                                doc.Add(finalresult);
                            }
                        }
                        // Closing the document writes out the last page and the end of the PDF file;
                        // with no page added it throws, and that is reported like any other failure.
                        doc.Close();
                    }
                    catch (Exception ex)
                    {
                        // The exception message is the method's return value. The finally block
                        // below sees a non-empty result and so leaves the session untouched.
                        result = ex.Message;
                    }
                    finally
                    {
                        // result is still empty only when every step, including Close, succeeded.
                        // Only then is the file path put under Session["filename"] and "success"
                        // returned.
                        if (result == string.Empty)
                        {
                            result = "success";
                            Session["filename"] = fileName;                            
                        }
                    }
                }
            }
            else
            {
                // A DataSet with no marks rows returns "No marks", even though the file path was
                // never set.
                result = "No marks";
            }
        }
        else {
            // A null DataSet is reported without any file being created.
            result = "Error while getting marks";
        }
        return result;
    }
    #endregion
}
