/*
 * Tests exam registration end to end against a reset database. It covers offering a student's
 * regular and failed subjects with their fees and late fines, saving one student's or a whole
 * class's registration with its receipt, and importing registrations from a spreadsheet. It also
 * covers listing, reprinting and deleting receipts, backlog entry, and the collection,
 * registration and admission reports. Saved registrations are read back through Receipt, which
 * joins a receipt's header, its semesters and the subjects registered for each. Calls made without
 * a signed-in user answer "SE".
 */
using System.Data;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using NsCAPDAL;
using Xunit;

namespace CAP.Tests
{
    public class ExamRegistrationTests
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test starts from the reset data.
        /// </summary>
        public ExamRegistrationTests()
        {
            TestSite.ResetDatabase();
        }

        /// <summary>
        /// Returns one row per semester of a day receipt, ordered by SemesterId. Each row carries
        /// the ids of the subjects registered under that receipt and semester as a sorted comma
        /// list such as "5,6,7". A receipt number that was never saved gives an empty table.
        /// </summary>
        static DataTable Receipt(int receiptNo)
        {
            return DataAccess.GetTable("SELECT r.RegDate, r.PostedBy, rs.SemesterId, rs.ExamType, rs.Amount, rs.FineAmount,"
                + " (SELECT string_agg(SubjectId::text, ',' ORDER BY SubjectId) FROM tblExamRegistrationSubjects es WHERE es.DayReceiptNo = rs.DayReceiptNo"
                + " AND es.SemesterId = rs.SemesterId) AS Subjects FROM tblExamRegistrations r JOIN tblExamRegistrationSemesters rs ON rs.DayReceiptNo = r.DayReceiptNo"
                + " WHERE r.DayReceiptNo = @p0 ORDER BY rs.SemesterId", receiptNo);
        }

        [Fact]
        public void OneStudentRegistersRegularAndFailedSubjectsAndGetsAReceipt()
        {
            examregistration page = TestSite.Page<examregistration>("admin");
            // The date is given day first. 12A01 is offered regular I Year II Sem subjects and
            // failed I Year I Sem ones, with a grand total of 1500.00.
            string subjects = page.GetSubjects("12A01", false, "15/11/2026", true);
            Assert.Contains("title='1,1,1'", subjects);
            Assert.Contains("<a href='#asem1'>I Year I Sem</a>", subjects);
            Assert.Contains("<span id='spnGrandTotal' class='profileSubHead'>1500.00</span>", subjects);

            // The trailing arrays run in parallel, one element per semester: semester id, name,
            // comma-terminated subject ids, codes, regulations, amount, and exam type "R" or "S".
            // Semester II is given first, but Receipt reads the rows back sorted by SemesterId.
            string receipt = page.SaveRegistration(1, 1, 1, "12A01", "1500", new[] { "12A01" }, new[] { "100", "100.00" }, "15/11/2026",
                new[] { 2, 1 }, new[] { "I Year II Sem", "I Year I Sem" }, new[] { "5,6,7,", "3," }, new[] { "CS201,CS202,CS203,", "CS103," },
                new[] { "R09,R09,R09,", "R09," }, new[] { "1000.00", "300.00" }, new[] { "R", "S" });
            Assert.StartsWith("<div id='tblReport'", receipt);
            // With the reset data, 3 is the next day receipt number. The total of 1500 is printed
            // in words.
            Assert.Contains("No : 3", receipt);
            Assert.Contains("I Year I Sem Supplementary (CS103)", receipt);
            Assert.Contains("One Thousand Five Hundred Only", receipt);

            DataTable saved = Receipt(3);
            // 15/11/2026 is read day first, giving 2026-11-15.
            Assert.Equal("2026-11-15", ((System.DateTime)saved.Rows[0]["RegDate"]).ToString("yyyy-MM-dd"));
            // Row 0 is semester 1 because Receipt sorts by SemesterId. The trailing comma of "3,"
            // is not stored as an extra subject.
            Assert.Equal("1:S:300.00:3", saved.Rows[0]["SemesterId"] + ":" + saved.Rows[0]["ExamType"] + ":" + saved.Rows[0]["Amount"] + ":" + saved.Rows[0]["Subjects"]);
            Assert.Equal("2:R:1000.00:5,6,7", saved.Rows[1]["SemesterId"] + ":" + saved.Rows[1]["ExamType"] + ":" + saved.Rows[1]["Amount"] + ":" + saved.Rows[1]["Subjects"]);
            // What is registered is not offered again: only the other failed subject is left.
            subjects = page.GetSubjects("12A01", false, "15/11/2026", true);
            // The absence of "aregular" shows that no regular subjects remain. Of the failed
            // subjects, CS103 was registered, so only CS102 is still offered.
            Assert.DoesNotContain("aregular", subjects);
            Assert.Contains("CS102", subjects);
            Assert.DoesNotContain("CS103", subjects);
        }

        [Fact]
        public void AnUnknownRollNumberOrNothingLeftIsAnswered()
        {
            examregistration page = TestSite.Page<examregistration>("admin");
            // An unknown roll number and a student with nothing left to register each get a
            // message instead of a subject table. A page with no signed-in user answers "SE" to a
            // save.
            Assert.Contains("Invalid rollnumber", page.GetSubjects("XX999", false, "15/11/2026", true));
            Assert.Contains("No subjects to registration", page.GetSubjects("12A03", false, "15/11/2026", true));
            Assert.Equal("SE", TestSite.Page<examregistration>(null).SaveRegistration(1, 1, 1, "12A01", "0", new string[0], new string[0], "15/11/2026",
                new int[0], new string[0], new string[0], new string[0], new string[0], new string[0], new string[0]));
        }

        [Fact]
        public void SupplementaryFeeFollowsTheSlabOfTheSubjectCount()
        {
            // Adds subject 1 to student 1's failed subjects, so 12A01 now has three failed I Sem
            // subjects.
            DataAccess.Run("INSERT INTO tblFailedStudents (StudentId, SubjectId, Semester, Regulation) VALUES (1, 1, 1, 'R09')");
            string subjects = TestSite.Page<examregistration>("admin").GetSubjects("12A01", false, "05/11/2026", false);
            // The click handler gets parallel lists of subject counts and their fees: one or two
            // subjects cost 300.00 and three cost 500.00. With three failed subjects, semester 1
            // shows 500.00.
            Assert.Contains("_onSupplyCheckBoxClick('0,1,2,3','0,300.00,300.00,500.00',1)", subjects);
            Assert.Contains("<span id='S_1'>500.00</span>", subjects);
        }

        [Fact]
        public void LateFineFollowsTheRegistrationDate()
        {
            examregistration page = TestSite.Page<examregistration>("admin");
            // The fine in the title steps with the date: 0 on 05/11/2026, 100 on 20/11/2026 and
            // 250 from 21/11/2026. ShowStudents shows no fine span on 05/11 and shows 250.00 on
            // 25/11.
            Assert.Contains("id='spnRegFine' class='profileSubHead' title='0'", page.GetSubjects("12A04", false, "05/11/2026", true));
            Assert.Contains("id='spnRegFine' class='profileSubHead' title='100'", page.GetSubjects("12A04", false, "20/11/2026", true));
            Assert.Contains("id='spnRegFine' class='profileSubHead' title='250'", page.GetSubjects("12A04", false, "21/11/2026", true));
            Assert.DoesNotContain("spnFine", page.ShowStudents(1, 1, 2, 0, "05/11/2026"));
            Assert.Contains("<span id='spnFine'>250.00</span>", page.ShowStudents(1, 1, 2, 0, "25/11/2026"));
        }

        [Fact]
        public void RegularFeeIsTheBranchsElseThatOfEveryBranch()
        {
            examregistration page = TestSite.Page<examregistration>("admin");
            // Branch 2's regular I Sem fee is turned into a branch-0 fee of 900. Branch 1 keeps
            // its own 1000.00, while branch 2 takes the branch-0 fee. Once no regular fee is left,
            // the page asks for one to be set.
            DataAccess.Run("UPDATE tblExamFee SET BranchId = 0, TotalAmount = 900 WHERE SemesterId = 1 AND BranchId = 2 AND ExamType = 'R'");
            Assert.Contains("<span id='spnAmount' title=''>1000.00</span>", page.ShowStudents(1, 1, 1, 0, "25/11/2026"));
            Assert.Contains("<span id='spnAmount' title=''>900.00</span>", page.ShowStudents(1, 2, 1, 0, "25/11/2026"));
            DataAccess.Run("DELETE FROM tblExamFee WHERE SemesterId = 1 AND ExamType = 'R'");
            Assert.Contains("Please set exam fee", page.ShowStudents(1, 1, 1, 0, "25/11/2026"));
        }

        [Fact]
        public void AClassRegistersInBulkWithItsReceiptNumbers()
        {
            examregistration page = TestSite.Page<examregistration>("admin");
            // The class list shows the 1000.00 fee and Divya Sharma, but not 12A03.
            string students = page.ShowStudents(1, 1, 2, 0, "25/11/2026");
            Assert.Contains("<span id='spnAmount' title=''>1000.00</span>", students);
            Assert.Contains("Divya Sharma", students);
            Assert.DoesNotContain("12A03", students);

            // Only 12A04 is saved, under receipt 101, with the fee of 1000.00 and the fine of
            // 250.00. 12A03, which the class list did not show, gets no receipt 102 and is left
            // out of the printed receipts.
            string receipts = page.SaveBulkRegistration(1, 1, 2, 0, "", "25/11/2026", new[] { "12A04", "12A03" }, new[] { "101", "102" }, "1000.00",
                new[] { "Divya Sharma", "Chaitanya Reddy" }, "CSE", "I Year II Sem", "250.00", new[] { "CS201 - Mathematics II" });
            Assert.Contains("Original", receipts);
            Assert.Contains("Divya Sharma", receipts);
            Assert.DoesNotContain("Chaitanya Reddy", receipts);
            DataTable saved = Receipt(101);
            // The date is stored as typed (dd/mm/yyyy), not read month first.
            Assert.Equal("2026-11-25", ((System.DateTime)saved.Rows[0]["RegDate"]).ToString("yyyy-MM-dd"));
            // The stored subjects 5,6,7 are those of the semester, even though only one subject
            // description was passed in.
            Assert.Equal("R:1000.00:250.00:5,6,7", saved.Rows[0]["ExamType"] + ":" + saved.Rows[0]["Amount"] + ":" + saved.Rows[0]["FineAmount"] + ":" + saved.Rows[0]["Subjects"]);
            Assert.Equal(0, Receipt(102).Rows.Count);
        }

        /// <summary>
        /// Copies the test workbook into the TempPhotos folder resolved from the current request's
        /// path, where the import reads it. It then imports the named sheet signed in as userCode
        /// (E002 by default) and deletes the copy even if the import throws. fileName is only the
        /// name handed to the import.
        /// </summary>
        static string Import(string sheetName, string userCode = "E002", string fileName = "registrations.xls")
        {
            Examinations_offlineexamregistration page = TestSite.Page<Examinations_offlineexamregistration>(userCode);
            string file = HttpContext.Current.Server.MapPath("..//TempPhotos//registrations.xls");
            File.Copy(Path.Combine(TestSite.Root, "tests", "data", "registrations.xls"), file, true);
            try
            {
                return page.ImportExamRegistrations(fileName, sheetName);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ImportRegistersTheSheetsRowsAsTheImportingUser()
        {
            // The sheet's two rows become receipts 3 and 4. The supplementary row stores subject
            // 9, and PostedBy holds 2, the importing user.
            Assert.Equal("2 registration(s) imported successfully", Import("Sheet1"));
            DataTable supply = Receipt(3), regular = Receipt(4);
            Assert.Equal("1:S:300.00:9:2", supply.Rows[0]["SemesterId"] + ":" + supply.Rows[0]["ExamType"] + ":" + supply.Rows[0]["Amount"] + ":" + supply.Rows[0]["Subjects"] + ":" + supply.Rows[0]["PostedBy"]);
            Assert.Equal("2:R:1000.00:5,6", regular.Rows[0]["SemesterId"] + ":" + regular.Rows[0]["ExamType"] + ":" + regular.Rows[0]["Amount"] + ":" + regular.Rows[0]["Subjects"]);
        }

        // A browser may give the chosen file with a folder (C:\fakepath\...): the file is the one uploaded into the folder.
        [Fact]
        public void ImportReadsTheUploadedFileWhateverFolderTheNameCarries()
        {
            // Only the file name after the folder part is used, so the same copied workbook is
            // found.
            Assert.Equal("2 registration(s) imported successfully", Import("Sheet1", "E002", "C:\\fakepath\\registrations.xls"));
        }

        [Fact]
        public void ImportStopsAtAnUnknownRollNumberOrAMissingFee()
        {
            // The import stops at the first failing row with a message naming the roll number:
            // XX999 is unknown, and 25A01 finds no regular fee once it is deleted. A signed-out
            // import answers "SE". After all three calls, receipt 3 does not exist.
            Assert.Equal("Hallticket number (XX999) doesn't exist in ecap", Import("Unknown"));
            DataAccess.Run("DELETE FROM tblExamFee WHERE SemesterId = 1 AND ExamType = 'R'");
            Assert.Equal("Error at roll.no-25A01: no exam fee for regular", Import("NoFee"));
            Assert.Equal("SE", Import("Sheet1", null));
            Assert.Equal(0, Receipt(3).Rows.Count);
        }

        // A fee of every branch (branch 0) stands for a branch without its own: 25A01 (CSE) regular I Sem.
        [Fact]
        public void ImportTakesTheFeeOfEveryBranchWhereTheBranchHasNone()
        {
            // Branch 1's own regular I Sem fee is deleted, and branch 2's becomes a branch-0 fee
            // of 900. The NoFee sheet's CSE row, 25A01, therefore imports at 900.00.
            DataAccess.Run("DELETE FROM tblExamFee WHERE SemesterId = 1 AND BranchId = 1 AND ExamType = 'R';"
                + " UPDATE tblExamFee SET BranchId = 0, TotalAmount = 900 WHERE SemesterId = 1 AND BranchId = 2 AND ExamType = 'R'");
            Assert.Equal("1 registration(s) imported successfully", Import("NoFee"));
            Assert.Equal("R:900.00", Receipt(3).Rows[0]["ExamType"] + ":" + Receipt(3).Rows[0]["Amount"]);
        }

        [Fact]
        public void ReceiptsAreListedReprintedAndDeleted()
        {
            Examinations_examoldreceipt page = TestSite.Page<Examinations_examoldreceipt>("admin");
            // Each receipt in the date range is listed with the student's name, the total and the
            // full name of the user who took it.
            string list = page.GetDayRegistrations("01/11/2026", "30/11/2026", true, true);
            Assert.Contains("<td align='left'>Bhavana Rao</td><td align='right'>1500.00</td><td align='right'>Lakshmi Devi</td>", list);
            Assert.Contains("Grand Total</td><td align='right'>1500.00", page.PrintReceipt("2"));

            // Deleting receipt 2 also removes its subject rows, not only the receipt header.
            Assert.Equal("Receipt deleted successfully", page.DeleteReceipt(2));
            Assert.DoesNotContain("Bhavana Rao", page.GetDayRegistrations("01/11/2026", "30/11/2026", true, true));
            Assert.Equal(0, DataAccess.GetTable("SELECT 1 FROM tblExamRegistrationSubjects WHERE DayReceiptNo = 2").Rows.Count);
        }

        [Fact]
        public void StoredNamesAreShownAsText()
        {
            // Appends "<b>" to stored student, user and subject names and to subject codes. Each
            // page below must show them HTML-encoded as &lt;b&gt;, which proves they are written
            // out as text.
            DataAccess.Run("UPDATE tblStudents SET StudentName = StudentName || ' <b>'; UPDATE tblUsers SET CAPFullName = CAPFullName || ' <b>';"
                + " UPDATE tblSubjects SET SubjectName = SubjectName || ' <b>', SubjectCode = SubjectCode || '<b>'");
            Assert.Contains("<td align='left'>Bhavana Rao &lt;b&gt;</td><td align='right'>1500.00</td><td align='right'>Lakshmi Devi &lt;b&gt;</td>",
                TestSite.Page<Examinations_examoldreceipt>("admin").GetDayRegistrations("01/11/2026", "30/11/2026", true, true));
            examregistration page = TestSite.Page<examregistration>("admin");
            Assert.Contains("<td>CS201&lt;b&gt;</td><td>Mathematics II &lt;b&gt;</td>", page.GetSubjects("12A01", false, "15/11/2026", true));
            Assert.Contains("<td>CS102&lt;b&gt;</td><td>Programming in C &lt;b&gt;</td>", page.GetSubjects("12A01", false, "15/11/2026", true));
            string students = page.ShowStudents(1, 1, 2, 0, "25/11/2026");
            Assert.Contains("<td>Divya Sharma &lt;b&gt;</td>", students);
            // Inside the option's title attribute only the "<" is encoded, and the ">" stays as it
            // is.
            Assert.Contains("title='CS201&lt;b>'>Mathematics II &lt;b&gt;</option>", students);
            Assert.Contains("/>Programming in C &lt;b&gt;<br/>", TestSite.Page<Examinations_backlogsentry>("admin").ShowStudentDetails("12A01"));
        }

        [Fact]
        public void CollectionIsReportedByFiltersAndByEmployee()
        {
            Examinations_rptregistrationsbyreceiptno page = TestSite.Page<Examinations_rptregistrationsbyreceiptno>("admin");
            // For CSE across all semesters, the totals row reads 2,300.00 and 200.00. Narrowed to
            // "S" and I Year I Sem, only 300.00 is left. ECE has no registrations and gets "No
            // data found".
            string report = page.ShowRegistratiosnsReport(1, 0, "A", "01/11/2026", "30/11/2026", "B.Tech", "CSE", "All");
            Assert.Contains("CS201, CS202, CS203", report);
            Assert.Contains("Total</td><td align='right' class='cellBorder'>2,300.00</td><td align='right' class='cellBorder'>200.00", report);
            report = page.ShowRegistratiosnsReport(1, 1, "S", "01/11/2026", "30/11/2026", "B.Tech", "CSE", "I Year I Sem");
            Assert.Contains("Total</td><td align='right' class='cellBorder'>300.00</td>", report);
            Assert.Contains("No data found", page.ShowRegistratiosnsReport(2, 0, "A", "01/11/2026", "30/11/2026", "B.Tech", "ECE", "All"));

            // The report by employee offers a list of users, gives Lakshmi Devi's total as
            // 1,300.00, and does not list Chaitanya Reddy.
            report = page.ShowRegistratiosnsReport_ByEmployee("A", "01/11/2026", "30/11/2026", 2);
            Assert.Contains("<option value='1' >Exam Cell Administrator</option>", report);
            Assert.Contains("Lakshmi Devi Total</td><td align='right' class='cellBorder'>1,300.00", report);
            Assert.DoesNotContain("Chaitanya Reddy", report);
        }

        [Fact]
        public void RegisteredStudentsAreCountedPerSemesterAndBranch()
        {
            rptexamregisteredstudents page = TestSite.Page<rptexamregisteredstudents>("admin");
            string report = page.ShowRegistredStudents();
            // Counts are given per semester and branch. I Year I Sem CSE shows 0 and then 1; I
            // Year II Sem CSE shows 2, 0 and 2. Once every registration is deleted, the report
            // answers "No registered students".
            Assert.Contains("I Year I Sem</td><td align='left'>Computer Science and Engineering</td><td style='width:15%' align='center'>0</td><td style='width:15%' align='center'>1</td>", report);
            Assert.Contains("I Year II Sem</td><td align='left'>Computer Science and Engineering</td><td style='width:15%' align='center'>2</td><td style='width:15%' align='center'>0</td><td style='width:15%' align='center'>2</td>", report);
            Assert.Contains("</table>", page.ShowRegistrationsReport(0, 1, "01/11/2026", "30/11/2026"));
            DataAccess.Run("DELETE FROM tblExamRegistrations");
            Assert.Contains("No registered students", page.ShowRegistredStudents());
        }

        [Fact]
        public void AdmissionsAreReportedPerBranchForTheYear()
        {
            // For 2025, CSE shows 3 admissions with 25A01 and 25A03 in the following cells, and
            // ECE shows 1.
            string report = TestSite.Page<Examinations_rptadmissions>("admin").GetAsmissonsReport(2025);
            Assert.Contains("Computer Science and Engineering</td><td align='center' class='cellBorder'>3</td><td align='center' valign='top' class='cellBorder'>25A01</td><td align='center' valign='top' class='cellBorder'>25A03</td>", report);
            Assert.Contains("Electronics and Communication Engineering</td><td align='center' class='cellBorder'>1</td>", report);
        }

        [Fact]
        public void BacklogsAreShownAndReplacedOnSave()
        {
            // An unknown roll number gets a message. For 12A01 each checkbox carries its subject
            // id in title and its regulation in name, and the failed subject (2, Programming in C)
            // is checked while subject 1 is not.
            Examinations_backlogsentry page = TestSite.Page<Examinations_backlogsentry>("admin");
            Assert.Contains("Invalid roll number !", page.ShowStudentDetails("XX999"));
            string details = page.ShowStudentDetails("12A01");
            Assert.Contains("<td valign='top' title='1'>", details);
            Assert.Contains("title='2' name='R09' checked='checked'/>Programming in C", details);
            Assert.Contains("title='1' name='R09' />Mathematics I", details);

            // Each semester's subject ids and regulations are sent as comma lists ending in "|".
            // Saving semester 1 with subjects 1 and 4 leaves exactly those as student 1's
            // backlogs.
            Assert.Equal("Backlogs saved successfully", page.SaveBackLogs(1, new[] { 1 }, new[] { "1,4,|" }, new[] { "R09,R09,|" }, false));
            Assert.Equal("1,4", DataAccess.GetScalar("SELECT string_agg(SubjectId::text, ',' ORDER BY SubjectId) FROM tblFailedStudents WHERE StudentId = 1"));
            // Empty arrays with true clear student 1's backlogs, while student 2's rows stay.
            page.SaveBackLogs(1, new int[0], new string[0], new string[0], true);
            Assert.Null(DataAccess.GetScalar("SELECT 1 FROM tblFailedStudents WHERE StudentId = 1"));
            Assert.NotNull(DataAccess.GetScalar("SELECT 1 FROM tblFailedStudents WHERE StudentId = 2"));
        }
    }
}
