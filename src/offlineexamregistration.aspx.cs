/*
 * Imports exam registrations from an uploaded spreadsheet. A postback first saves the uploaded
 * file into the TempPhotos folder. A later AJAX call reads one worksheet of that file and matches
 * each hall ticket number, year and semester against students, semesters, subjects and exam fees
 * loaded through CAPAdminDAL. From these matches it builds two tables: one row per student
 * semester with its fee, and one row per registered subject. Both tables go to the data layer only
 * when every spreadsheet group matched; the first row that fails to match stops the import, and
 * its message is returned instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using NsCAPDAL;
using System.Data.OleDb;
using System.IO;

public partial class Examinations_offlineexamregistration : System.Web.UI.Page
{
    /// <summary>
    /// Registers the page type with the Ajax library so client script can call
    /// ImportExamRegistrations. On a postback that carries files, only the first file is stored,
    /// under its bare name, replacing any file of the same name already in the folder.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Examinations_offlineexamregistration));
        // Path.GetFileName drops any folder part the browser sent, so an upload named
        // C:\data\reg.xls is stored as TempPhotos/reg.xls, which is the name the import call must
        // later pass.
        if (IsPostBack && Request.Files.Count > 0)
            Request.Files[0].SaveAs(Server.MapPath("~/TempPhotos/") + Path.GetFileName(Request.Files[0].FileName));
    }

    /// <summary>
    /// Read access to session state lets the method see UserId. The method never throws to the
    /// client; it always returns a status string: the data layer's result, an error naming the roll
    /// number, an exception message, "File not found", or "SE" when no user is in session.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ImportExamRegistrations(string fileName, string sheetName)
    {
        string strResult = string.Empty;
        // Convert.ToInt32 of a missing session value gives 0, and the value is used only after the
        // next check finds a user.
        int userId = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
        
        if (HttpContext.Current.Session["UserId"] != null)
        {
            // Only the name of a file of the upload folder; a ';' would end the connection string's data source.
            string name = Path.GetFileName((fileName ?? string.Empty).Replace('\\', '/'));
            fileName = HttpContext.Current.Server.MapPath("..//TempPhotos//" + name);
            if (File.Exists(fileName) && name.IndexOf(';') < 0)
            {
                // HDR=YES makes the first sheet row the column names, so the sheet needs htno,
                // year, semester and subjectcode headers. IMEX=1 with ImportMixedTypes=Text reads
                // mixed columns as text, which is why htno is trimmed and year and semester are
                // pasted into filters as their text.
                OleDbConnection OleDbCon = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;data source=" + fileName + ";Extended Properties='Excel 8.0;HDR=YES;ImportMixedTypes=Text;imex=1'");
                try
                {
                    OleDbCon.Open();
                    // Removing ']' keeps the name inside the bracketed table name, and the '$'
                    // suffix addresses a whole worksheet, so sheet name Sheet1 selects [Sheet1$].
                    string safeSheetName = (sheetName ?? string.Empty).Replace("]", string.Empty);
                    OleDbDataAdapter da = new OleDbDataAdapter("select * from [" + safeSheetName + "$]", OleDbCon);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    // Closing here releases the file once the rows are in memory; the later close
                    // in finally does nothing on an already closed connection.
                    OleDbCon.Close();
                    if (ds.Tables.Count > 0)
                    {
                        CAPAdminDAL objAdmin = new CAPAdminDAL();
                        // The result tables are read by position: 0 students by roll number, 2
                        // semesters keyed by course, year and semester of year, 3 semesters whose
                        // exam month and year are set, 4 subjects, 5 exam fees.
                        DataSet dsObj = objAdmin.GetDataForExamRegistrations();
                        if (dsObj != null)
                        {
                            if (dsObj.Tables.Count >= 3)
                            {
                                DataTable dtStudents = dsObj.Tables[0];
                                DataTable dtSemesters = dsObj.Tables[2];
                                DataTable dtSem = dsObj.Tables[3];
                                DataTable dtSub = dsObj.Tables[4];
                                DataTable dtExamFee = dsObj.Tables[5];
                                // An empty dtSem or fee table stops the import before any sheet
                                // row is examined, with a setup message instead of a per-student
                                // error.
                                if (dtSem.Rows.Count > 0)
                                {
                                    if (dtExamFee.Rows.Count > 0)
                                    {
                                        // These two tables are what the data layer receives:
                                        // dtStudentDetails holds one row per student and semester
                                        // with the fee charged, and dtStudentSubjects holds one
                                        // row per subject with the exam type that fee was chosen
                                        // for.
                                        DataTable dtStudentDetails = new DataTable();
                                        dtStudentDetails.Columns.Add("studentid", typeof(Int32));
                                        dtStudentDetails.Columns.Add("rollno", typeof(string));
                                        dtStudentDetails.Columns.Add("semesterid", typeof(byte));
                                        dtStudentDetails.Columns.Add("courseid", typeof(byte));
                                        dtStudentDetails.Columns.Add("branchid", typeof(Int16));
                                        dtStudentDetails.Columns.Add("amount", typeof(double));

                                        DataTable dtStudentSubjects = new DataTable();
                                        dtStudentSubjects.Columns.Add("studentid", typeof(Int32));
                                        dtStudentSubjects.Columns.Add("semesterid", typeof(byte));
                                        dtStudentSubjects.Columns.Add("subjectid", typeof(Int32));
                                        dtStudentSubjects.Columns.Add("regulation", typeof(string));
                                        dtStudentSubjects.Columns.Add("examtype", typeof(char));

                                        DataTable dtExcel = ds.Tables[0];
                                        DataView dtview = dtExcel.DefaultView;
                                        // ToTable(true, ...) keeps only distinct combinations, so
                                        // a student with five subject rows for year 2 semester 1
                                        // gives a single group here; the subject rows are fetched
                                        // again further down.
                                        DataTable dtStudentSemesters = dtview.ToTable(true, "htno", "year", "semester");

                                        foreach (DataRow r in dtStudentSemesters.Rows)
                                        {
                                            string htno = r["htno"].ToString().Trim();
                                            // The trimmed sheet value must equal a roll number
                                            // exactly, and one unknown roll number ends the whole
                                            // import with nothing saved.
                                            DataRow[] drs = dtStudents.Select("rollno='" + htno + "'");
                                            if(drs.Length > 0)
                                            {
                                                int courseId = Convert.ToInt16(drs[0]["cid"]);
                                                Int32 studentId = Convert.ToInt32(drs[0]["studentid"]);
                                                int branchId = Convert.ToInt32(drs[0]["branchid"]);
                                                int currSemester = Convert.ToInt32(drs[0]["semesterid"]);
                                                char studType = Convert.ToChar(drs[0]["studenttype"]);

                                                // Translates the sheet's year and semester of year
                                                // into the program's semesterid for the student's
                                                // course; for example, course 3, year 2, semester 1
                                                // picks the semester row holding those three values.
                                                drs = dtSemesters.Select("courseid=" + courseId + " and yearid=" + r["year"].ToString() + " and yearsemid=" + r["semester"].ToString());
                                                if(drs.Length > 0)
                                                {
                                                    char examtype;int semesterId = Convert.ToInt32(drs[0]["semesterid"]);
                                                    // A semester absent from dtSem is reported as having
                                                    // no exam month and year set.
                                                    DataRow[] semDrs = dtSem.Select("semesterid=" + drs[0]["semesterid"]);
                                                    if(semDrs.Length > 0)
                                                    {
                                                        double Amount;DataRow[] examFee;
                                                        // All sheet rows of this group are gathered here;
                                                        // their count is the number of subjects taken, which
                                                        // selects the supplementary fee band below.
                                                        DataRow[] importSubs = dtExcel.Select("htno='" + htno + "' and year=" + r["year"].ToString() + " and semester=" + r["semester"].ToString());
                                                        // The regular fee applies only to a regular student
                                                        // ('R') registering for their current semester.
                                                        // Every other case, including a regular student
                                                        // sitting an earlier semester, is charged as
                                                        // supplementary 'S'.
                                                        if (studType == 'R' && currSemester == semesterId)
                                                        {
                                                            examFee = dtExamFee.Select("courseid=" + courseId + " and branchid=" + branchId + 
                                                                " and semesterid=" + semesterId + " and examtype='R'");
                                                            if (examFee.Length > 0 && examFee[0]["totalamount"] != DBNull.Value)
                                                            {
                                                                Amount = Convert.ToDouble(examFee[0]["totalamount"]);
                                                            }
                                                            else
                                                            {
                                                                strResult = "Error at roll.no-" + htno + ": no exam fee for regular";
                                                                return strResult;
                                                            }
                                                            examtype = 'R';
                                                        }
                                                        else
                                                        {
                                                            // Supplementary fees are banded by subject count:
                                                            // with 3 subjects, the fee row whose fromno is 3 or
                                                            // less and whose tono is 3 or more is used, such as
                                                            // a 1 to 4 band. When bands overlap, the first
                                                            // matching row wins.
                                                            examFee = dtExamFee.Select("courseid=" + courseId + " and branchid=" + branchId + 
                                                                " and semesterid=" + semesterId + " and examtype='S' and " + importSubs.Length + ">=fromno and " + importSubs.Length + "<=tono");
                                                            if (examFee.Length > 0 && examFee[0]["totalamount"] != DBNull.Value)
                                                            {
                                                                Amount = Convert.ToDouble(examFee[0]["totalamount"]);
                                                            }
                                                            else
                                                            {
                                                                strResult = "Error at roll.no-" + htno + ": no exam fee for supply";
                                                                return strResult;
                                                            }
                                                            examtype = 'S';
                                                        }

                                                        // The details row is added before the subjects are
                                                        // checked. An invalid subject still saves nothing,
                                                        // because both tables reach the data layer only
                                                        // after the whole loop finishes.
                                                        DataRow dr = dtStudentDetails.NewRow();
                                                        dr["studentid"] = studentId;
                                                        dr["rollno"] = htno;
                                                        dr["semesterid"] = semesterId;
                                                        dr["courseid"] = courseId;
                                                        dr["branchid"] = branchId;
                                                        dr["amount"] = Amount;
                                                        dtStudentDetails.Rows.Add(dr);
                                                        foreach (DataRow r0 in importSubs)
                                                        {
                                                            // Subject codes are matched only within the resolved
                                                            // semester, so a code that is valid in another
                                                            // semester is reported as invalid. The regulation
                                                            // stored with the registration comes from the
                                                            // subject row, not from the sheet.
                                                            DataRow[] drs0 = dtSub.Select("subjectcode='" + r0["subjectcode"].ToString() + "' and semesterid=" + semesterId);
                                                            if (drs0.Length > 0)
                                                            {
                                                                dr = dtStudentSubjects.NewRow();
                                                                dr["studentid"] = studentId;
                                                                dr["semesterid"] = semesterId;
                                                                dr["subjectid"] = drs0[0]["subjectid"];
                                                                dr["regulation"] = drs0[0]["regulation"];
                                                                dr["examtype"] = examtype;
                                                                dtStudentSubjects.Rows.Add(dr);
                                                            }
                                                            else
                                                            {
                                                                strResult = "Error at roll.no " + htno + ": Invalid subject code- " + r0["subjectcode"].ToString();
                                                                return strResult;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        strResult = "Error at roll.no " + htno + ": set exam month and year";
                                                        return strResult;
                                                    }
                                                }
                                                else
                                                {
                                                    strResult = "Error at roll.no " + htno + ":Semester(s) are not mapping(ecap & excel sheet)";
                                                    return strResult;
                                                }
                                            }
                                            else
                                            {
                                                strResult = "Hallticket number (" + htno + ") doesn't exist in ecap";
                                                return strResult;
                                            }
                                        }
                                        // Reached only when every group matched. An empty
                                        // worksheet leaves no groups at all and ends with "No
                                        // students data".
                                        if (dtStudentDetails.Rows.Count > 0)
                                        {
                                            if (dtStudentSubjects.Rows.Count > 0)
                                            {
                                                // The user id read from the session is passed along,
                                                // and whatever string the data layer returns becomes
                                                // the method's result.
                                                strResult = objAdmin.ImportExamRegistrations(dtStudentDetails, dtStudentSubjects, userId);
                                            }
                                            else
                                            {
                                                strResult = "No registration subjects data";
                                            }
                                        }
                                        else
                                        {
                                            strResult = "No students data";
                                        }
                                    }
                                    else
                                    {
                                        strResult = "Please set exam fee";
                                    }
                                }
                                else
                                {
                                    strResult = "Please set exam month & year";
                                }
                            }
                            else
                            {
                                strResult = "Error when getting students and subjects data";
                            }
                        }
                        else
                        {
                            strResult = "Error when getting students and subjects data";
                        }
                    }
                    else
                    {
                        strResult = "No data in excel sheet";
                    }
                }
                catch(Exception exc)
                {
                    // Any exception, such as a missing worksheet or column, or a year value that
                    // breaks a filter expression, is returned as its message rather than failing
                    // the Ajax call.
                    strResult = exc.Message;
                }
                finally
                {
                    // The finally block also runs on every early return inside the loop, so the
                    // connection is closed on each exit path.
                    OleDbCon.Close();
                }
            }
            else
            {
                strResult = "File not found";
            }
        }
        else
        {
            strResult = "SE";
        }

        return strResult;
    }
}
