/*
 * Serves an exam registration page whose server methods are called from client script and return
 * HTML fragments rather than data. For one student, GetSemesters and GetSubjects build the subject
 * form with fees, fines and totals. SaveRegistration then stores the chosen subjects and returns a
 * printable receipt. For a whole class, ShowStudents lists the students and SaveBulkRegistration
 * saves them and prints one ReceiptGeneration receipt per saved roll number. Each Ajax method
 * builds its own CAPAdminDAL, and both saving methods need a UserId in session. Ids and title
 * attributes written into the markup are how client script reads values back for the next call.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using NsCAPDAL;




    public partial class examregistration : System.Web.UI.Page
    {
        /// <summary>
        /// Shared data access object; each Ajax method assigns a new CAPAdminDAL before using it,
        /// so nothing passes from one call to the next through this field.
        /// </summary>
        CAPAdminDAL objAdmin;
        protected void Page_Load(object sender, EventArgs e)
        {


            // Registers this page type so client script can call its Ajax.AjaxMethod methods;
            // AjaxGeneral is registered as well so the same page can reach that class's methods
            // too.
            Ajax.Utility.RegisterTypeForAjax(typeof(examregistration));
            Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
            if (!IsPostBack)
            {
                // Only on the first request. The master page must contain an HtmlGenericControl
                // with id MasterBody, otherwise the cast yields null and Attributes.Add throws.
                // OnBodyLoad then runs the client-side setup when the page loads.
                System.Web.UI.HtmlControls.HtmlGenericControl objbody = (System.Web.UI.HtmlControls.HtmlGenericControl)Master.FindControl("MasterBody");
                objbody.Attributes.Add("onload", "OnBodyLoad()");
            }


        }

        /// <summary>
        /// Returns the full markup of a select with id ddlSemester instead of raw data; changing it
        /// calls the client function RefreshAll.
        /// </summary>
        [Ajax.AjaxMethod]
        public string GetSemesters(int CourseId)
        {
            StringBuilder sbTable = new StringBuilder();
            objAdmin = new CAPAdminDAL();

            sbTable.Append("<select id='ddlSemester' onchange='RefreshAll()'>");
            sbTable.Append("<option value='-1'>-Select Semester-</option>");

            // A CourseId of zero or less skips the database, leaving only the placeholder option
            // whose value is -1.
            if (CourseId > 0)
            {
                DataTable dtSemester = objAdmin.getSemesters(CourseId);
                foreach (DataRow dr in dtSemester.Rows)
                {
                    sbTable.Append("<option value='" + dr["SemesterId"].ToString() + "'>" + dr["SemesterName"].ToString() + "</option>");
                }
            }

            sbTable.Append("</select>");
            return sbTable.ToString();
        }

        /// <summary>
        /// Builds the registration form for one roll number: a student header, a tab for regular
        /// subjects and one per supplementary semester, fee and fine rows per tab, and overall
        /// totals. includeRegular asks for the current semester's regular subjects and is switched
        /// off below when none come back.
        /// </summary>
        [Ajax.AjaxMethod]
        public string GetSubjects(string RollNo, bool AllowNew, string regDate,bool includeRegular)
        {
            StringBuilder sbTable = new StringBuilder();

            objAdmin = new CAPAdminDAL();
            // The date goes through General.DateConversion before reaching the DAL, which also
            // returns a fine through semesterFine by ref.
            regDate = General.DateConversion(regDate);
            double semesterFine = 0;

            DataSet ds = objAdmin.GetSubjectsForExamRegistration(RollNo, regDate,includeRegular, ref semesterFine);
            // Table layout the code reads: 0 student, 1 supplementary semesters, 2 supplementary
            // subjects, 3 fee slabs, 4 fines, 5 regular subjects and 6 electives taken, with 5 and
            // 6 optional. Three tables or fewer produce the invalid roll number message at the
            // end.
            int tablecount = ds.Tables.Count;
            if (tablecount > 2)
            {
                DataTable dtSupply = ds.Tables[1];
                DataTable dtSupplySubjects = ds.Tables[2];
                DataTable dtAmount = ds.Tables[3];
                DataTable dtFine = ds.Tables[4];
                // If table 5 is absent this stays an empty table, so the check below turns regular
                // registration off.
                DataTable dtRegularSubjects = new DataTable();
                if (tablecount > 5)
                {
                    dtRegularSubjects = ds.Tables[5];
                }
                bool hasSupply = dtSupplySubjects.Rows.Count > 0;
                if (includeRegular)
                {
                    includeRegular = dtRegularSubjects.Rows.Count > 0;
                }
                // With neither regular nor supplementary subjects, the method only returns the "No
                // subjects" message.
                if (includeRegular || hasSupply)
                {
                    double RegularAmount = 0;
                    double fineAmount = 0;
                    double grandTotal = 0;
                    int semesterId = 0;
                    // The first row of table 0 is taken as the student. Its ids go into the title
                    // of tblStudent as "StudentId,CourseId,BranchId", for example "41,2,5", for
                    // client script to read back.
                    DataRow drStudent = ds.Tables[0].Rows[0];
                    string sStudent = drStudent["StudentId"].ToString() + "," + drStudent["CourseId"].ToString() + "," + drStudent["BranchId"].ToString();
                    sbTable.Append("<table width='100%' cellspacing='0' cellpadding='2' class='popupTable' id='tblStudent' title='" + sStudent + "'>");
                    sbTable.Append("<tr><td style='width:30%' align='right'>RollNo</td><td style='width:1%'>:</td><td align='left'><span id='spnRollNo'>" + HttpUtility.HtmlEncode(RollNo) + "</span></td></tr>");
                    sbTable.Append("<tr><td align='right'>Student Name</td><td>:</td><td align='left'><span id='spnName'>" + HttpUtility.HtmlEncode(drStudent["StudentName"].ToString()) + "</span></td></tr>");
                    if (drStudent["Branch"] != DBNull.Value && drStudent["Branch"].ToString() != "")
                    {
                        sbTable.Append("<tr><td align='right'>Branch</td><td>:</td><td align='left'><span id='spnBranch'>" + HttpUtility.HtmlEncode(drStudent["Branch"].ToString()) + "</span></td></tr>");
                    }
                    // semesterId is set from the student row only when Semester is non-empty.
                    // Otherwise it stays 0, and the regular fee and fine lookups below search for
                    // SemesterId=0.
                    if (drStudent["Semester"] != DBNull.Value && drStudent["Semester"].ToString() != "")
                    {
                        sbTable.Append("<tr><td align='right'>Semester</td><td>:</td><td align='left'><span id='spnSemester'>" + HttpUtility.HtmlEncode(drStudent["Semester"].ToString()) + "</span></td></tr>");
                        semesterId = Convert.ToInt16(drStudent["SemesterId"]);
                    }
                    sbTable.Append("</table></br>");

                    int slno = 1;

                    // Tab anchors point at the div ids written later, aregular and asem{id}. A
                    // semester gets a tab only if it has at least one supplementary subject, the
                    // same test the supplementary loop uses before writing its div, so tabs and
                    // panels stay matched.
                    sbTable.Append("<div id='divtabs'>");
                    sbTable.Append("<ul>");
                    if (includeRegular)
                    {
                        sbTable.Append("<li><a href='#aregular'>Regular</a></li>");
                    }
                    if (hasSupply)
                    {
                        foreach (DataRow drSemester in dtSupply.Rows)
                        {
                            if (dtSupplySubjects.Select("Semester=" + drSemester["semesterid"].ToString()).Length > 0)
                            {
                                sbTable.Append("<li><a href='#asem" + drSemester["semesterid"].ToString() + "'>" + HttpUtility.HtmlEncode(drSemester["semestername"].ToString()) + "</a></li>");
                            }
                        }
                    }
                    sbTable.Append("</ul>");

                    if (includeRegular)
                    {

                        // Table 6 lists the electives the student has taken. When it is missing it
                        // stays empty, which hides every regular subject that has an ElectiveId.
                        DataTable dtRegularTaken = new DataTable();
                        if (tablecount > 6)
                        {
                            dtRegularTaken = ds.Tables[6];
                        }

                        // The regular fee is the TotalAmount of the first 'R' row for this
                        // semester; with no matching row it stays 0.
                        DataRow[] drAmount = dtAmount.Select("ExamType='R' And SemesterId=" + semesterId);
                        if (drAmount.Length > 0)
                        {
                            RegularAmount = Convert.ToDouble(drAmount[0]["TotalAmount"]);
                        }
                        // A fine row for the semester with a non-null Amount replaces the fine the
                        // DAL returned by ref; otherwise the DAL value is kept.
                        DataRow[] drFine = dtFine.Select("SemesterId=" + semesterId);
                        if (drFine.Length > 0 && drFine[0]["Amount"] != DBNull.Value)
                        {
                            semesterFine = Convert.ToDouble(drFine[0]["Amount"]);
                        }


                        sbTable.Append("<div id='aregular'>");
                        // The table's title carries semesterId so client script knows which
                        // semester the regular subjects belong to.
                        sbTable.Append("<table width='100%' cellspacing='0' cellpadding='2' class='popupTable' id='tblRegular' title='" + semesterId + "'>");
                        sbTable.Append("<tr class='gvHeaderStyle' style='display:none'><td colspan='4'>Regular Subjects</td></tr>");
                        sbTable.Append("<tr class='gvHeaderStyle' align='left'><td style='width:5%'>Sl.No</td>");
                        sbTable.Append("<td style='width:5%'></td><td style='width:10%'>Code</td><td>Subject Name</td></tr>");
                        foreach (DataRow drRegular in dtRegularSubjects.Rows)
                        {
                            int electiveId = 0;
                            // A null ElectiveId counts as 0, meaning the subject is always listed.
                            // A positive one lists the subject only when dtRegularTaken has a row
                            // whose ElectiveId equals this subject's subjectid.
                            if (drRegular["ElectiveId"] != DBNull.Value)
                            {
                                electiveId = Convert.ToInt16(drRegular["ElectiveId"]);
                            }
                            bool showSubject = true;
                            if (electiveId > 0)
                            {
                                DataRow[] drElectiveTaken = dtRegularTaken.Select("ElectiveId=" + drRegular["subjectid"].ToString());
                                if (drElectiveTaken.Length == 0)
                                {
                                    showSubject = false;
                                }
                            }
                            if (showSubject)
                            {
                                sbTable.Append("<tr align='left'>");
                                sbTable.Append("<td>" + slno + "</td>");
                                // The checkbox is both disabled and checked, so every listed
                                // regular subject is registered. Its title holds SubjectId and the
                                // cell title holds Regulation; these are the values gathered on
                                // submit.
                                sbTable.Append("<td title='" + drRegular["Regulation"].ToString() + "'><input type='checkbox' disabled='disabled' checked='checked' title='" + drRegular["SubjectId"].ToString() + "'/></td>");
                                sbTable.Append("<td>" + HttpUtility.HtmlEncode(drRegular["ShortForm"].ToString()) + "</td>");
                                sbTable.Append("<td>" + HttpUtility.HtmlEncode(drRegular["SubjectName"].ToString()) + "</td>");
                                sbTable.Append("</tr>");
                                slno++;
                            }
                        }
                        sbTable.Append("</table>");

                        sbTable.Append("<br/><table width='100%' cellpadding='2' cellspacing='0'>");
                        sbTable.Append("<tr>");
                        // The format "#.00" prints zero as ".00", not "0.00". spnRegFine also
                        // keeps the unformatted fine in its title for the client.
                        sbTable.Append("<td align='left'><label class='profileSubHead'>Amount :</label><span id='spnRegTotal' class='profileSubHead'>" + RegularAmount.ToString("#.00") + "</span></td>");
                        sbTable.Append("<td align='right'><label class='profileSubHead'>Fine :</label><span id='spnRegFine' class='profileSubHead' title='" + semesterFine + "'>" + semesterFine.ToString("#.00") + "</span></td>");
                        sbTable.Append("</table>");
                        sbTable.Append("</div>");

                        // The overall totals start from the regular figures, and the supplementary
                        // loop adds to them.
                        grandTotal = RegularAmount;
                        fineAmount = semesterFine;
                    }
                    if (hasSupply)
                    {

                        // slist collects the id of every semester that gets a panel, each followed
                        // by a colon, for example "3:5:". It ends up in the hidden input hdnId.
                        string slist = "";

                        foreach (DataRow drSemester in dtSupply.Rows)
                        {
                            // Reset per semester, so a semester without a fine row shows 0 rather
                            // than carrying over the previous semester's fine or the regular fine.
                            semesterFine = 0;

                            semesterId = Convert.ToInt16(drSemester["SemesterId"]);
                            string SemesterName = drSemester["SemesterName"].ToString();
                            DataRow[] drSubjects = dtSupplySubjects.Select("Semester=" + semesterId);
                            int subjectCount = drSubjects.Length;
                            if (subjectCount > 0)
                            {
                                sbTable.Append("<div id='asem" + drSemester["semesterid"].ToString() + "'><table width='100%' cellpadding='2' cellspacing='0' name='tbl_supply' class='popupTable'>");
                                sbTable.Append("<tr class='gvHeaderStyle' align='left'><td style='width:5%'>Sl.No</td>");
                                sbTable.Append("<td style='width:5%'></td><td style='width:10%'>Code</td><td>Subject Name</td></tr>");

                                // Fee slab lookup: the first 'S' row for this semester whose
                                // FromNo..ToNo range contains the subject count. For example,
                                // slabs 1–2 at 500 and 3–5 at 800 with three subjects give 800; a
                                // count that matches no slab gives 0.
                                DataRow[] drAmount = dtAmount.Select("ExamType='S' And SemesterId=" + semesterId + " And " + subjectCount + ">=FromNo And " + subjectCount + "<=ToNo");
                                double supplyAmount = 0;
                                if (drAmount.Length > 0)
                                {
                                    supplyAmount = Convert.ToDouble(drAmount[0]["TotalAmount"]);
                                }

                                DataRow[] drFine = dtFine.Select("SemesterId=" + semesterId);
                                if (drFine.Length > 0 && drFine[0]["Amount"] != DBNull.Value)
                                {
                                    semesterFine = Convert.ToDouble(drFine[0]["Amount"]);
                                }

                                // Serial numbers restart at 1 inside each semester panel.
                                slno = 1;
                                string sIndex = "0";
                                string sAmount = "0";

                                // Precomputes the fee for every count from 1 to subjectCount so
                                // the client can recompute the amount as boxes are unchecked. With
                                // the slabs above and three subjects, sIndex becomes "0,1,2,3" and
                                // sAmount "0,500,500,800". The leading 0 is the entry for no
                                // subjects, and a count with no slab adds 0.
                                for (int i = 1; i <= subjectCount; i++)
                                {
                                    sIndex = sIndex+","+i.ToString();
                                    drAmount = dtAmount.Select("ExamType='S' And SemesterId=" + semesterId + " And " + i + ">=FromNo And " + i + "<=ToNo");
                                    if (drAmount.Length > 0)
                                    {
                                        sAmount = sAmount+","+drAmount[0]["TotalAmount"].ToString();
                                    }
                                    else
                                    {
                                        sAmount = sAmount+",0";
                                    }
                                }

                                sbTable.Append("<tr class='gvHeaderStyle' style='display:none'><td colspan='5' align='left' id='td" + semesterId + "'>" + HttpUtility.HtmlEncode(SemesterName) + "</td></tr>");
                                foreach (DataRow drSupply in drSubjects)
                                {
                                    sbTable.Append("<tr align='left'>");
                                    sbTable.Append("<td>" + slno + "</td>");
                                    sbTable.Append("<td title='" + drSupply["Regulation"].ToString() + "'>");
                                    // Boxes are grouped by the name S{semesterId}, carry SubjectId
                                    // in their title and start checked. Each click hands that
                                    // semester's count-to-fee lists and its id to
                                    // _onSupplyCheckBoxClick.
                                    sbTable.Append("<input type='checkbox' title='" + drSupply["SubjectId"].ToString() + "' name='S" + semesterId + "' checked='checked' onclick=\"_onSupplyCheckBoxClick('" + sIndex + "','" + sAmount + "'," + semesterId + ")\"/>");
                                    sbTable.Append("</td>");
                                    sbTable.Append("<td>" + HttpUtility.HtmlEncode(drSupply["ShortForm"].ToString()) + "</td>");
                                    sbTable.Append("<td>" + HttpUtility.HtmlEncode(drSupply["SubjectName"].ToString()) + "</td>");
                                    sbTable.Append("</tr>");
                                    slno++;
                                }
                                // The amount and fine spans use the ids S_{semesterId} and
                                // F_{semesterId}; the fine span repeats its value in the title.
                                sbTable.Append("<tr class='profileSubHead'><td align='right' colspan='2'>Amount:</td><td colspan='3'><span id='S_"+semesterId+"'>"+supplyAmount.ToString("#.00")+"</span></td></tr>");
                                sbTable.Append("<tr class='profileSubHead'><td colspan='2' align='right'>Fine:</td><td colspan='3'><span id='F_" + semesterId + "' title='" + semesterFine.ToString("#.00") + "'>" + semesterFine.ToString("#.00") + "</span></td></tr>");
                                slist = slist + semesterId + ":";
                                // Only semesters that produced a panel add to the totals, matching
                                // what is shown on screen.
                                grandTotal = grandTotal + supplyAmount;
                                fineAmount = fineAmount + semesterFine;
                                sbTable.Append("</table></div>");
                            }
                        }
                        sbTable.Append("<input type='hidden' id='hdnId' value=\"" + slist + "\"/>");
                    }
                    sbTable.Append("</div>");
                    // Total Amount shows the fees before fines. For example, regular 1200 plus
                    // supplementary 800 is 2000.00; with fines of 100 and 50, Total Fine is 150.00
                    // and Grand Total is 2150.00. With no fine, the fine row is left out and Grand
                    // Total equals Total Amount.
                    sbTable.Append("</br><table width='95%' cellpadding='2' cellspacing='0'>");
                    sbTable.Append("<tr>");
                    sbTable.Append("<td align='left' style='width:20%'><label class='profileSubHead'>Total Amount</label></td><td align='left'><span id='spnTotal' class='profileSubHead'>" + grandTotal.ToString("#.00") + "</span></td>");
                    sbTable.Append("</tr>");
                    if (fineAmount > 0)
                    {
                        grandTotal += fineAmount;
                        sbTable.Append("<tr>");
                        sbTable.Append("<td align='left'><label class='profileSubHead'>Total Fine</label></td><td align='left'><span id='spnFineTotal' class='profileSubHead'>" + fineAmount.ToString("#.00") + "</span></td>");
                        sbTable.Append("</tr>");
                    }
                    sbTable.Append("<tr>");
                    sbTable.Append("<td align='left'><label class='profileSubHead'>Grand Total</label></td><td align='left'><span id='spnGrandTotal' class='profileSubHead'>" + grandTotal.ToString("#.00") + "</span></td>");
                    sbTable.Append("</tr>");

                    sbTable.Append("<tr>");
                    sbTable.Append("<td align='left' colspan='2' nowrap='nowrap'>");
                    // Submit calls _saveStudentRegistration; Cancel calls RefreshAll with 'S'.
                    sbTable.Append("<input type='button' value='Submit' class='buttonStyle' onclick='_saveStudentRegistration()'/>");
                    sbTable.Append("<input type='button' value='Cancel' class='buttonStyle' onclick=\"RefreshAll('S')\"/>");
                    sbTable.Append("</td>");
                    sbTable.Append("</tr>");
                    sbTable.Append("</table>");
                }
                else
                {
                    sbTable.Append("<span class='style24'>No subjects to registration !</span>");
                }
            }
            else
            {
                sbTable.Append("<span class='style24'>Invalid rollnumber / database error !</span>");
            }
            return sbTable.ToString();
        }
        /// <summary>
        /// Reading the session is needed for UserId. The arrays are parallel per semester:
        /// arrSemesterId[i] goes with arrSubjectIds[i], arrRegulations[i] and arrExamType[i].
        /// Returns the receipt markup on success, the DAL's message on failure, and "SE" when there
        /// is no UserId in session.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
        public string SaveRegistration(int studentId, int courseId, int branchId, string rollNo, string amount, string[] arrStudent, string[] fineAmount, string regDate, int[] arrSemesterId, string[] arrSemesterName, string[] arrSubjectIds, string[] arrSubjectCode, string[] arrRegulations, string[] arrAmount,string[] arrExamType)
        {
            string sResult = "";
            if (Session["UserId"] != null)
            {
                int UserId = (int)Session["UserId"];
                // One subject table per semester, all passed together to InsertExamRegistration.
                DataTable[] dtSubjects = new DataTable[arrSemesterId.Length];
                for (int i = 0; i < arrSemesterId.Length; i++)
                {
                    dtSubjects[i] = new DataTable();
                    dtSubjects[i].Columns.Add("SlNo", System.Type.GetType("System.Int32"));
                    dtSubjects[i].Columns.Add("RollNo", System.Type.GetType("System.String"));
                    dtSubjects[i].Columns.Add("SubjectID", System.Type.GetType("System.Int32"));
                    dtSubjects[i].Columns.Add("Regulation", System.Type.GetType("System.String"));
                    dtSubjects[i].Columns.Add("examtype", typeof(char));
                    // Both lists are comma separated. The inner loop stops one short of the split
                    // length, so the last piece is dropped and a trailing comma is expected:
                    // "12,15," splits into three pieces and gives two rows. arrRegulations[i]
                    // needs at least as many pieces as there are subjects.
                    string[] arrSubjects = arrSubjectIds[i].Split(',');
                    string[] arrReg = arrRegulations[i].Split(',');
                    for (int j = 0; j < arrSubjects.Length - 1; j++)
                    {
                        DataRow dr = dtSubjects[i].NewRow();
                        dr["RollNo"] = rollNo;
                        dr["SubjectID"] = arrSubjects[j];
                        dr["Regulation"] = arrReg[j];
                        // Every subject of a semester takes that semester's exam type from
                        // arrExamType[i].
                        dr["examtype"] = arrExamType[i];
                        dtSubjects[i].Rows.Add(dr);
                    }
                }
                // After General.DateConversion, hyphens are turned into spaces; this text goes to
                // the DAL and is parsed later by Convert.ToDateTime.
                regDate = General.DateConversion(regDate);
                regDate = regDate.Replace('-', ' ');

                objAdmin = new CAPAdminDAL();
                int registrationId = 0;
                double fineTotal=0;
                for (int i = 0; i < fineAmount.Length; i++)
                {
                    fineTotal += Convert.ToDouble(fineAmount[i]);
                }
                // An empty result means success and sets registrationId by ref. The receipt is
                // then generated from that id with type 'S'. Any other text is returned unchanged
                // as the error.
                sResult = objAdmin.InsertExamRegistration(studentId,courseId,branchId,rollNo, ref registrationId, regDate, arrSemesterId, arrAmount, dtSubjects,fineAmount,UserId);
                if (sResult == "")
                {
                    StringBuilder sbreceipt = new StringBuilder();
                    regDate = Convert.ToDateTime(regDate).ToString("dd/MM/yyyy");
                    // The receipt sits in a hidden tblReport div sized 300mm by 275mm, for the
                    // client to reveal.
                    sbreceipt.Append("<div id='tblReport' style='background-color:White;display:none;width:300mm;height:275mm;overflow-x:scroll'>");
                    sbreceipt.Append(General.GenerateExamFeeReceipt(registrationId,'S'));
                    sbreceipt.Append("</div>");
                    return sbreceipt.ToString();
                }
            }
            else
            {
                sResult = "SE";
            }
            return sResult;
        }

        /// <summary>
        /// Builds two receipt copies side by side in one table row, headed "Original" and
        /// "Duplicate", each 145mm wide with the college logo, name and address. studentDetails
        /// must hold roll number, name and semester in that order. RegistrationType 'S' prints one
        /// line per semester with its amount. Any other type lists subjects only, with a single
        /// amount.
        /// </summary>
        private string ReceiptGeneration(string receiptNo, string[] arrSemName, string[] arrSubjects, string[] arrAmount,
            string ReportName, string payDate, string[] studentDetails, double fineAmount, char RegistrationType)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
            string[] copies=new string[2];
            copies[0] = "Original";
            copies[1]="Duplicate";
            sb.Append("<tr>");
            // The 8mm spacer cell is added only after the first copy, so it separates the two
            // copies.
            for (int copy = 0; copy < 2;copy++)
            {
                sb.Append("<td valign='top'>");
                    sb.Append("<div style='width:145mm'>");
                sb.Append("<table width='100%' cellspacing='0' cellpadding='2' class='reportTable'>");
                sb.Append("<tr><td valign='top' rowspan='3' align='center'><img src='"+General.GetImagePath("collegeimages","logo_small.gif")+"' border='0' /></td>");
                sb.Append("<td class='reportHeading2' align='center'>" + General.CollegeName + "</td>");
                sb.Append("</tr>");
                sb.Append("<tr><td class='reportHeading2' align='center'>" + General.CollegeAddress + "</td></tr>");
                sb.Append("<tr><td class='reportHeading2' align='center'>" + copies[copy] + "</td></tr>");
                sb.Append("<tr><td colspan='2'><hr class='hrdotted'/>&nbsp;</td></tr>");
                sb.Append("<tr><td colspan='2' valign='top'>");
                sb.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
                sb.Append("<tr>");
                sb.Append("<td align='left' class='reportHeading2'>No</td><td style='width:1%'>:</td><td class='reportData2' align='left'>" + HttpUtility.HtmlEncode(receiptNo) + "</td>");
                sb.Append("</tr>");
                sb.Append("<tr align='left'>");
                sb.Append("<td class='reportHeading2'>Date</td><td>:</td><td class='reportData2'>" + HttpUtility.HtmlEncode(payDate) + "</td>");
                sb.Append("</tr>");
                sb.Append("<tr align='left'><td class='reportHeading2'>Roll.No</td><td>:</td><td class='reportData2' align='left'>" + HttpUtility.HtmlEncode(studentDetails[0]) + "</td></tr>");
                sb.Append("<tr><td class='reportHeading2' align='left'>Name</td><td>:</td><td class='reportData2' align='left'>" + HttpUtility.HtmlEncode(studentDetails[1]) + "</td></tr>");
                sb.Append("<tr align='left'><td class='reportHeading2'>Semester</td><td>:</td><td class='reportData2' align='left'>" + HttpUtility.HtmlEncode(studentDetails[2]) + "</td></tr>");
                sb.Append("</table></td></tr>");
                sb.Append("<tr><td colspan='2'><hr class='hrdotted'/></td></tr>");
                sb.Append("<tr><td colspan='2' valign='top'>");
                sb.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
                // arrSemName, arrSubjects and arrAmount are parallel here, with arrSubjects[i]
                // printed in brackets after the semester. For example, amounts "500" and "800"
                // with a fine of 100 print Total 1300.00, Late Fee 100.00 and Grand Total 1400.00,
                // and the words are for 1400.
                if (RegistrationType == 'S')
                {
                    sb.Append("<tr class='reportHeading2'>");
                    sb.Append("<td style='width:3%'>Sl.No</td>");
                    sb.Append("<td  align='left'>Particulars</td>");
                    sb.Append("<td align='right' style='width:10%'>Amount</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr><td colspan='3'><hr class='hrdotted'/></td></tr>");
                    double total = 0;
                    for (int i = 0; i < arrSemName.Length; i++)
                    {

                        sb.Append("<tr class='reportData2' >");
                        sb.Append("<td>" + System.Convert.ToString(i + 1) + "</td>");
                        sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(arrSemName[i]) + "("+HttpUtility.HtmlEncode(arrSubjects[i])+")</td>");
                        sb.Append("<td align='right'>" + HttpUtility.HtmlEncode(arrAmount[i]) + "</td>");
                        sb.Append("</tr>");
                        total += Convert.ToDouble(arrAmount[i]);
                    }
                    sb.Append("<tr><td colspan='3'><hr class='hrdotted'/></td></tr>");
                    sb.Append("<tr class='reportHeading2' ><td colspan='2' align='right'>Total</td><td align='right'>" + String.Format("{0:0.00}", total) + "</td></tr>");
                    if (fineAmount > 0)
                    {
                        total += fineAmount;
                        sb.Append("<tr class='reportData2'><td align='left' colspan='2'>Late Fee</td><td align='right'>" + String.Format("{0:0.00}", fineAmount) + "</td></tr>");
                        sb.Append("<tr class='reportHeading2' ><td colspan='2' align='left'>Grand Total</td><td align='right'>" + String.Format("{0:0.00}", total) + "</td></tr>");
                    }
                    // The words are built from total after any fine, so they match the Grand Total
                    // when a fine exists and the Total otherwise.
                    AmountInWords.AmountInWords newAmount = new AmountInWords.AmountInWords();
                    sb.Append("<tr class='reportHeading2'><td colspan='3' align='left'>In words (" + newAmount.ConvertIntoWords(Convert.ToDecimal(total)) + ")</td></tr>");
                    sb.Append("<tr><td colspan='3'><hr class='hrdotted'/></td></tr>");
                }
                else
                {
                    sb.Append("<tr class='reportHeading2'>");
                    sb.Append("<td style='width:3%'>Sl.No</td>");
                    sb.Append("<td  align='left'>Particulars</td>");
                    sb.Append("</tr>");
                    // Outside type 'S', only arrAmount[0] is used as the amount, however many
                    // subjects are listed.
                    double total = System.Convert.ToDouble(arrAmount[0]);
                    for (int i = 0; i < arrSubjects.Length; i++)
                    {

                        sb.Append("<tr class='reportData2' >");
                        sb.Append("<td>" + System.Convert.ToString(i + 1) + "</td>");
                        sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(arrSubjects[i]) + "</td>");
                        sb.Append("</tr>");
                    }
                    sb.Append("<tr><td colspan='2'><hr class='hrdotted'/></td></tr>");
                    sb.Append("<tr class='reportData2' ><td align='left'>Amount</td><td align='right'>" + String.Format("{0:0.00}", total) + "</td></tr>");
                    if (fineAmount > 0)
                    {
                        total += fineAmount;
                        sb.Append("<tr class='reportData2'><td align='left'>Late Fee</td><td align='right'>" + String.Format("{0:0.00}", fineAmount) + "</td></tr>");
                        sb.Append("<tr class='reportHeading2' ><td align='left'>Grand Total</td><td align='right'>" + String.Format("{0:0.00}", total) + "</td></tr>");
                    }
                    AmountInWords.AmountInWords newAmount = new AmountInWords.AmountInWords();
                    sb.Append("<tr class='reportHeading2'><td colspan='2' align='right'>" + newAmount.ConvertIntoWords(Convert.ToDecimal(total)) + "</td></tr>");
                    sb.Append("<tr><td colspan='2'><hr class='hrdotted'/></td></tr>");
                }
                sb.Append("</table></td></tr>");
                sb.Append("</table>");
                    sb.Append("</div>");
                sb.Append("</td>");
                if (copy !=1)
                {
                    sb.Append("<td style='width:8mm'>&nbsp;</td>");
                }
            }
            sb.Append("</tr>");
            sb.Append("</table>");
            return sb.ToString();
        }

        /// <summary>
        /// Lists the students of a course, branch, semester and section for bulk registration. The
        /// DAL returns the fee Amount, a message and an error text by ref. The tables read are 0
        /// students, 1 elective subjects and 2 fine.
        /// </summary>
        [Ajax.AjaxMethod]
        public string ShowStudents(int courseId, int branchId, int semesterId,int section,string regDate)
        {
            StringBuilder sbTable = new StringBuilder();
            objAdmin = new CAPAdminDAL();
            double Amount = 0;
            string sMessage = "";
            string sError="";

            regDate = General.DateConversion(regDate);
            DataSet ds=objAdmin.ShowStudentsForExamRegistration(courseId,branchId,semesterId,section,ref Amount,ref sMessage,ref sError,regDate);
            // A non-empty error, or a null DataSet, shows sError instead; when only the DataSet is
            // null that text can be empty.
            if (sError == "" && ds != null)
            {
                DataTable dtStudent = ds.Tables[0];
                DataTable dtElective = ds.Tables[1];
                DataTable dtFine = ds.Tables[2];

                if (dtStudent.Rows.Count > 0)
                {
                    double fineAmount = 0;
                    // The fine comes from the first fine row; when there is no row or it is null
                    // it stays 0, and the fine line is left out.
                    if (dtFine.Rows.Count > 0 && dtFine.Rows[0]["FineAmount"]!=DBNull.Value)
                    {
                        fineAmount = Convert.ToDouble(dtFine.Rows[0]["FineAmount"]);
                    }
                    sbTable.Append("<table width='80%' cellspacing='0' cellpadding='2'>");
                    sbTable.Append("<tr><td style='width:50%' align='right'>Amount</td><td style='width:1%'>:</td>");
                    // The DAL's message travels in the title of spnAmount.
                    sbTable.Append("<td align='left'><span id='spnAmount' title='" + sMessage + "'>" + Amount.ToString("#.00") + "</span></td>");
                    sbTable.Append("</tr>");
                    if (fineAmount > 0)
                    {
                        sbTable.Append("<tr><td align='right'>Fine Amount</td><td>:</td>");
                        sbTable.Append("<td align='left'><span id='spnFine'>" + fineAmount.ToString("#.00") + "</span></td>");
                        sbTable.Append("</tr>");
                    }
                    sbTable.Append("</table>");

                    sbTable.Append("<table width='100%' class='popupTable' id='tblStudents' cellpadding='2' cellspacing='0'>");
                    sbTable.Append("<tr class='gvHeaderStyle' align='left'><td>Sl.No</td><td><input type='checkbox' onclick=\"OnClickHeaderCheckBox('tblStudents',1,this)\"/></td><td>Roll.No</td><td>Student Name</td><td>Receipt.No</td></tr>");
                    int slno = 1;
                    foreach (DataRow dr in dtStudent.Rows)
                    {
                        sbTable.Append("<tr align='left'>");
                        sbTable.Append("<td>" + slno + "</td>");
                        // chk_n and txt_n share the slno counter starting at 1, so client script
                        // can pair each ticked student with the receipt number typed on the same
                        // row. The checkbox title holds StudentId.
                        sbTable.Append("<td><input type='checkbox' title='" + dr["StudentId"].ToString() + "' onclick=\"OnClickRowCheckBox('tblStudents',1)\" id='chk_" + slno.ToString() + "'/></td>");
                        sbTable.Append("<td>" + HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td>");
                        sbTable.Append("<td>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                        sbTable.Append("<td><input type='text' id='txt_" + slno.ToString() + "'/></td>");
                        sbTable.Append("</tr>");
                        slno++;
                    }
                    sbTable.Append("</table>");
                    // The hidden select ddlreg_subjects passes the elective subject list to the
                    // client: value is subjectid, title is the encoded shortform, text is
                    // subjectname.
                    sbTable.Append("<select id='ddlreg_subjects' style='display:none'>");
                    foreach (DataRow dr in dtElective.Rows)
                    {
                        sbTable.Append("<option value='" + dr["subjectid"].ToString() + "' title='" + HttpUtility.HtmlAttributeEncode(dr["shortform"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["subjectname"].ToString()) + "</option>");
                    }
                    sbTable.Append("</select>");

                    sbTable.Append("<br/><div style='float:left'><input type='button' value='Save' class='buttonStyle' onclick='_saveBulkRegistration()'/></div>");
                     sbTable.Append("<div style='float:left'><input type='button' value='Cancel' onclick='_onCancelClick()' class='buttonStyle'/></div>");

                }
                else
                {
                    sbTable.Append("<span class='style24'>No students</span>");
                }
            }
            else
            {
                sbTable.Append("<span class='style24'>" + sError + "</span>");
            }
            return sbTable.ToString();
        }

        /// <summary>
        /// Needs read/write session access and a UserId. arrRollNo, arrReceiptNo and arrName are
        /// parallel. The DAL fills arrSucceedList at the same length with a receipt number per
        /// roll, or "~" for a roll that was not saved.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string SaveBulkRegistration(int courseId, int branchId, int semesterId,int section, string examMonth,string regDate, string[] arrRollNo, string[] arrReceiptNo, string amount, string[] arrName, string branchName, string semesterName, string fineAmount, string[] arrsubjects)
        {
            StringBuilder sb = new StringBuilder();
            if (Session["UserId"] != null)
            {
                int userId = Convert.ToInt16(Session["UserId"]);
                objAdmin = new CAPAdminDAL();
                int rollCount = arrRollNo.Length;
                string[] arrSucceedList = new string[rollCount];
                string sResult;
                // One-element arrays let the single semester name and amount go through
                // ReceiptGeneration's array parameters.
                string[] arrSemesterName = { semesterName };
                string[] arrAmount = { amount };
                // amount and fineAmount are parsed while the arguments are built, so text that is
                // not a number throws before the DAL is called.
                sResult = objAdmin.InsertBulkRegistration(courseId, branchId, semesterId,section, General.DateConversion(regDate), examMonth, arrRollNo, arrReceiptNo, Convert.ToDouble(amount), ref arrSucceedList,double.Parse(fineAmount),userId);
                if (sResult == "")
                {
                    double fineTotal = double.Parse(fineAmount);
                    sb.Append("<div id='tblReport' style='background-color:White'>");
                    for (int i = 0; i < rollCount; i++)
                    {
                        // Rolls marked "~" get no receipt.
                        if (arrSucceedList[i] != "~")
                        {
                            sb.Append("<center>");
                            // Each receipt sits in a 330mm by 275mm block. The block at the last
                            // index of arrRollNo has no page break; every earlier one forces a new
                            // page after it.
                            if (i<rollCount-1)
                            {
                                sb.Append("<div style='width:330mm;height:275mm;letter-spacing:0px;table-layout:fixed; padding-top:10px;page-break-after:always'>");
                            }
                            else
                            {
                                sb.Append("<div style='width:330mm;height:275mm;letter-spacing:0px;table-layout:fixed; padding-top:10px;'>");
                            }
                            string[] studentDetails = { arrRollNo[i], arrName[i], semesterName};
                            // Type 'R' uses the non-semester layout: the subjects in arrsubjects
                            // are listed, the amount is the shared amount, and the same fine
                            // applies to every student. regDate goes in as received, not
                            // converted.
                            sb.Append(ReceiptGeneration(arrSucceedList[i], arrSemesterName, arrsubjects, arrAmount,  "COLLEGE COPY", regDate, studentDetails, fineTotal, 'R'));
                            sb.Append("</div>");
                            sb.Append("</center>");
                        }
                    }
                    sb.Append("</div>");
                    // Print and utility buttons follow the receipts; cancel calls _onCancelClick.
                    sb.Append("<br>" +General.AppendUtilityButtons(true,"_onCancelClick()"));
                }
                else
                {
                    // On failure, the DAL's message is the whole response.
                    sb.Append(sResult);
                }
            }
            else
            {
                sb.Append("SE");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds a single-copy fee receipt with a Regular line and an optional Fine line. For
        /// example, amount "1200" and fine 100 give a Total of 1300.00. amount must parse as a
        /// double, or double.Parse throws.
        /// </summary>
        private string AppendReceipt(string rollNo, string studentName, string branch, string semester, string receiptNo, string regDate, string amount, double fine)
        {
            StringBuilder sbReceipt = new StringBuilder();
            sbReceipt.Append("<table width='100%' border='1px' cellspacing='0' cellpadding='2'>");
            sbReceipt.Append("<tr><td><table width='100%' border='0' cellspacing='2' cellpadding='2'>");

            sbReceipt.Append("<tr><td colspan='6'>" + General.ReportHead("EXAMINATION FEE RECEIPT") + "</td></tr>");
            sbReceipt.Append("<tr><td colspan='6'><hr class='hrdotted'/></td></tr>");
            sbReceipt.Append("<tr><td class='reportHeading2' align='left'>No</td><td colspan='2'  class='reportData1' align='left'>" + HttpUtility.HtmlEncode(receiptNo) + "</td>");
            sbReceipt.Append("<td class='reportHeading2'>Date</td><td colspan='2'  class='reportData1' align='left'>" + HttpUtility.HtmlEncode(regDate) + "</td>");
            sbReceipt.Append("</tr>");
            sbReceipt.Append("<tr><td class='reportHeading2' align='left'>Name</td><td colspan='5' class='reportData1' align='left'>" + HttpUtility.HtmlEncode(studentName) + "</td></tr>");
            sbReceipt.Append("<tr><td style='width:10%' class='reportHeading2' align='left'>Year</td><td style='width:20%' align='left'>" + HttpUtility.HtmlEncode(semester) + "</td>");
            sbReceipt.Append("<td style='width:10%' class='reportHeading2' align='left'>Branch</td><td style='width:20%' class='reportHeading2' align='left'>" + HttpUtility.HtmlEncode(branch) + "</td>");
            sbReceipt.Append("<td style='width:10%' class='reportHeading2' align='left'>Roll.No</td><td class='reportData1' align='left'>" + HttpUtility.HtmlEncode(rollNo) + "</td></tr>");
            sbReceipt.Append("<tr><td colspan='6'><hr class='hrdotted'/></td></tr>");
            sbReceipt.Append("<tr><td colspan='6'><table width='90%' cellpadding='0' cellspacing='0' style='border-collapse:collapse;' border='1'>");
            sbReceipt.Append("<tr class='reportHeading2'><td align='center' style='width:50%'>Particulars</td><td align='right'>Amount</td></tr>");
            sbReceipt.Append("<tr><td colspan='2'><table width='100%' border='0'>");
            sbReceipt.Append("<tr class='reportData1' ><td style='width:50%' align='center'>Regular</td><td align='right'>" + HttpUtility.HtmlEncode(amount) + "</td></tr>");
            // The Fine row appears only for a positive fine; the total still adds fine either way.
            if (fine > 0)
            {
                sbReceipt.Append("<tr class='reportData1' ><td align='center'>Fine</td><td align='right'>" + fine.ToString("#.00") + "</td></tr>");
            }
            sbReceipt.Append("<tr><td colspan='2' style='height:50px'>&nbsp;</td></tr>");
            double grandTotal = double.Parse(amount)+fine;
            sbReceipt.Append("<tr class='reportHeading2'><td>Total</td><td align='right'>" + grandTotal.ToString("#.00") + "</td></tr>");
            sbReceipt.Append("</table></td></tr>");
            sbReceipt.Append("</table></td></tr>");
            sbReceipt.Append("</table></td></tr>");
            sbReceipt.Append("</table>");
            return sbReceipt.ToString();
        }
    }
