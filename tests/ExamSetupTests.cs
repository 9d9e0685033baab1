/*
 * Tests the exam setup pages as "admin" on a freshly reset database: invigilation designations,
 * exam fees, exam months per semester, external grade points, internal exams per semester and
 * best-of rules. Most tests add, change and delete through the page methods and then check the
 * HTML or rows that come back. A few read the tables directly through CAPAdminDAL or a count
 * query. Signed-out calls answer "SE", and the best-of save is checked to keep the old rules when
 * any part of it fails.
 */
using System.Data;
using NsCAPDAL;
using Xunit;

namespace CAP.Tests
{
    public class ExamSetupTests
    {
        public ExamSetupTests()
        {
            TestSite.ResetDatabase();
        }

        static T Page<T>() where T : new()
        {
            return TestSite.Page<T>("admin");
        }

        /// <summary>
        /// Runs a scalar query and converts the result to int. It is used both for counts and for
        /// reading back a single new id.
        /// </summary>
        static int Count(string sql, params object[] args)
        {
            return System.Convert.ToInt32(DataAccess.GetScalar(sql, args));
        }

        [Fact]
        public void Designations()
        {
            var page = Page<Examinations_Designations>();
            // The edit call carries the id, the name, the amount with two decimals and a
            // one-letter type.
            Assert.Contains("OnDesignationEditClick(3,'Squad Member','100.00','C')", page.FillDesignations(true, true));

            // The name is stored in title case ("Relief Invigilator") and 12.5 is shown as 12.50.
            // Count then finds the new DesigId by that stored name.
            page.SaveDesignation(0, "relief invigilator", true, "T", "50", "12.5", false, true);
            int id = Count("SELECT DesigId FROM tblInvDesignations WHERE Designation = 'Relief Invigilator'");
            Assert.Contains("OnDesignationEditClick(" + id + ",'Relief Invigilator','12.50','T')", page.FillDesignations(true, true));

            // A non-zero id updates that designation, so type "S" and amount 80 replace the old
            // values.
            page.SaveDesignation(id, "Relief Invigilator", false, "S", "0", "80", true, true);
            Assert.Contains("OnDesignationEditClick(" + id + ",'Relief Invigilator','80.00','S')", page.FillDesignations(true, false));

            page.DeleteDesignation(id);
            Assert.DoesNotContain("Relief", page.FillDesignations(true, true));
        }

        [Fact]
        public void DesignationNamesAreShownAsText()
        {
            var page = Page<Examinations_Designations>();
            // The reset leaves 4 designations, so this one becomes id 5.
            page.SaveDesignation(0, "Dean's Squad", true, "S", "0", "10", false, false);
            page.SaveDesignation(0, "<b>Hall</b>", true, "S", "0", "10", false, false);
            string list = page.FillDesignations(true, true);
            Assert.Contains("OnDesignationEditClick(5,'Dean\\u0027s Squad','10.00','S')", list);
            Assert.Contains("<td align='left'>&lt;B&gt;Hall&lt;/B&gt;</td>", list);
        }

        [Fact]
        public void DesignationsAnswerSEWhenSignedOut()
        {
            var page = TestSite.Page<Examinations_Designations>(null);
            // List, save and delete each answer "SE" without a signed-in user, and the table still
            // holds the 4 designations from the reset.
            Assert.Equal("SE", page.FillDesignations(true, true));
            Assert.Equal("SE", page.SaveDesignation(0, "X", true, "S", "0", "0", false, false));
            Assert.Equal("SE", page.DeleteDesignation(1));
            Assert.Equal(4, Count("SELECT COUNT(*) FROM tblInvDesignations"));
        }

        [Fact]
        public void RegularFeeIsOneAmount()
        {
            var page = Page<examfee>();
            // The regular fee is a single amount shown in a text box: 1000 after the reset.
            Assert.Contains("id='txtAmount' value='1000'", page.ShowExamFees(1, "R", 1, 2, true, true, true));

            // Id 5 overwrites that fee row with 1250.
            page.SaveExamFee(5, 1, 1, 2, "R", 1250, 0, 0);
            Assert.Contains("value='1250'", page.ShowExamFees(1, "R", 1, 2, true, true, true));

            // Once the fee is deleted, the form shows an empty row named 0 with no delete link.
            page.DeleteExamFee(5);
            string fee = page.ShowExamFees(1, "R", 1, 2, true, true, true);
            Assert.Contains("<tr name='0'>", fee);
            Assert.DoesNotContain("onExamFeeDeleteClick", fee);
        }

        [Fact]
        public void SupplementaryFeesAreRangesOfSubjectCount()
        {
            var page = Page<examfee>();
            page.SaveExamFee(0, 1, -1, 1, "S", 900, 11, 0);   // no "to": one subject count; branch -1: every branch
            // The branch -1 fee is read back under branch 0, and its ToNo of 11 equals the from
            // value.
            DataTable fees = new CAPAdminDAL().GetExamFee(1, 'S', 0, 1);
            Assert.Equal("11", fees.Rows[0]["ToNo"].ToString());

            page.SaveExamFee(2, 1, 1, 1, "S", 350, 1, 3);
            string list = page.ShowExamFees(1, "S", 1, 1, true, true, true);
            // Each row carries its id, and the from count, to count and amount appear both as text
            // and in name attributes: subjects 1 to 3 cost 350.00.
            Assert.Contains("<tr name='2'><td align='left' name='1'>1</td><td align='left' name='3'>3</td><td align='right' name='350.00'>", list);

            page.DeleteExamFee(2);
            Assert.DoesNotContain("<tr name='2'>", page.ShowExamFees(1, "S", 1, 1, true, true, true));
        }

        [Fact]
        public void ExamMonthReplacesTheChosenSemesters()
        {
            var page = Page<Examinations_setexammonth>();
            Assert.Contains("November", page.GetExamsMonth(1));

            // Semesters 1 and 3 get supplementary, May 2013. The rows come back one per semester,
            // so semester 2 keeps its regular April row.
            page.SaveExamsMonth(new[] { 1, 3 }, "S", 5, 2013);
            DataTable months = new CAPAdminDAL().GetExamsMonth(1);
            Assert.Equal("S5", months.Rows[0]["examtype"] + months.Rows[0]["month"].ToString());
            Assert.Equal("2013", months.Rows[2]["year"].ToString());
            Assert.Equal("R4", months.Rows[1]["examtype"] + months.Rows[1]["month"].ToString());

            // Deleting the month of semester 1 leaves 2 rows, and semester 3 still shows its
            // delete link.
            page.DeleteEMonth(1);
            Assert.Equal(2, Count("SELECT COUNT(*) FROM tblExamsMonths"));
            Assert.Contains("onDeleteEMonthClick(3)", page.GetExamsMonth(1));
        }

        [Fact]
        public void ExamMonthSaveKeepsSemester100()
        {
            DataAccess.Run("INSERT INTO tblSemesters (SemesterId, CourseId, SemesterName, SemesterNo) VALUES (100, 1, 'Other', 9);"
                + " INSERT INTO tblExamsMonths VALUES (100, 'R', 4, 2013)");
            // Semester 100 is not among the semesters replaced, so its month row survives the
            // save.
            Page<Examinations_setexammonth>().SaveExamsMonth(new[] { 3 }, "S", 5, 2013);
            Assert.Equal(1, Count("SELECT COUNT(*) FROM tblExamsMonths WHERE SemesterId = 100"));
        }

        [Fact]
        public void ExternalGrades()
        {
            var page = Page<Examinations_externalgradepoints>();
            // A grade row shows from and to marks with two decimals, the points, the letter and
            // the description.
            Assert.Contains("<td>90.00</td><td>100.00</td><td>10</td><td>O</td><td>Outstanding</td>", page.FillExternalGrades(1, "R09"));

            // Id 0 adds an R13 grade. The second save with the new id updates it, so 39.5 is shown
            // as 39.50 with the new description.
            page.SaveGrade(0, 1, "35", "39.99", 4, "P", "Pass", "R13");
            int id = Count("SELECT GradeId FROM tblExternalGrades WHERE Regulation = 'R13'");
            page.SaveGrade(id, 1, "35", "39.5", 4, "P", "Pass mark", "R13");
            Assert.Contains("<tr name='" + id + "'><td>1</td><td>35.00</td><td>39.50</td><td>4</td><td>P</td><td>Pass mark</td>", page.FillExternalGrades(1, "R13"));

            // A grade id removes only that grade, and 0 removes every R09 grade so the table
            // header is gone too. R13 grades are left untouched.
            page.RemoveGrade(1, 1, "R09");
            Assert.DoesNotContain("Outstanding", page.FillExternalGrades(1, "R09"));
            page.RemoveGrade(1, 0, "R09");   // Delete All
            Assert.DoesNotContain("gvHeaderStyle", page.FillExternalGrades(1, "R09"));
            Assert.Contains("Pass mark", page.FillExternalGrades(1, "R13"));
        }

        [Fact]
        public void ExternalGradesPageOpensWithoutATheme()
        {
            var page = TestSite.Page<Examinations_externalgradepoints>(null);
            // Calls the protected InitializeCulture through reflection, as the page framework
            // would, with no signed-in user. The page must then have no theme set.
            typeof(System.Web.UI.Page).GetMethod("InitializeCulture", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(page, null);
            Assert.Null(page.Theme);
        }

        [Fact]
        public void InternalExamsPerSemester()
        {
            var page = Page<Examinations_semesterinternals>();
            // The edit call lists, for semester 1, six comma-terminated lists with one element per
            // internal exam of the semester.
            Assert.Contains("_onEditClick(1,'1,2,3,','20,20,5,','25,25,0,','8,8,2,','1,2,3,','1,1,2,')", page.ShowSemesters(1));
            Assert.Contains("<option value='2'>Quiz</option>", page.ShowExamNames());

            // Only the given exams of the given semesters are replaced; no internal type stays empty.
            page.SaveSemesterExams(new[] { 1, 3 }, new[] { 3 }, new[] { 10 }, new[] { 0 }, new[] { 4 }, new[] { 3 }, new[] { 0 });
            string list = page.ShowSemesters(1);
            // Exam 3 of semester 1 takes the new values (10 marks, 4) while exams 1 and 2 keep
            // theirs. Semester 3 gets exam 3 alone. Where 0 was passed, the last list shows an
            // empty element.
            Assert.Contains("_onEditClick(1,'1,2,3,','20,20,10,','25,25,0,','8,8,4,','1,2,3,','1,1,,')", list);
            Assert.Contains("_onEditClick(3,'3,','10,','0,','4,','3,',',')", list);

            // Deleting semester 1's exams removes its edit link, while semester 2 keeps its delete
            // link.
            page.DeleteSemesterExams(1);
            Assert.DoesNotContain("_onEditClick(1,", page.ShowSemesters(1));
            Assert.Contains("_onDeleteClick(2)", page.ShowSemesters(1));
        }

        [Fact]
        public void BestOfRules()
        {
            var page = Page<Examinations_setbestofinternals>();
            // ShowSemesters returns parts separated by '~', and the edit links are in the first
            // part.
            Assert.Contains("onBestOfEditClick(1)", page.ShowSemesters(1).Split('~')[0]);
            Assert.Contains("<input type='checkbox' name='1' disabled='disabled'/>", page.ShowSemesters(1));
            Assert.Contains("id='rad_L4'", page.ShowSubjectTypes());
            Assert.Contains("value='V' id='rad_L3'", page.ShowSubjectTypes()); // Avg Of Best, not Best's B

            // The rule arrays run in parallel: subject type, calculation type, number of bests,
            // max and min percent. With "U" they are saved for semesters 1 and 2. Semester 2 reads
            // back TB2 and LP with 90.00 and 40.00, and semester 1 keeps 2 rules.
            string saved = page.SaveUpdateBestofs(new[] { 1, 2 }, new[] { "T", "L" }, new[] { "B", "P" }, new[] { 2, 0 }, "U", new[] { "0", "90" }, new[] { "0", "40" });
            Assert.Equal("Best of internals saved successfully", saved);
            DataTable rules = page.ShowSemesterBestOfs(2);
            Assert.Equal("TB2", "" + rules.Rows[0]["subjecttype"] + rules.Rows[0]["calculationtype"] + rules.Rows[0]["noofbestofs"]);
            Assert.Equal("LP90.0040.00", "" + rules.Rows[1]["subjecttype"] + rules.Rows[1]["calculationtype"] + rules.Rows[1]["noofbestofs"] + rules.Rows[1]["maxpercent"] + rules.Rows[1]["minpercent"]);
            Assert.Equal(2, page.ShowSemesterBestOfs(1).Rows.Count);

            // "D" with only semester 2 deletes that semester's rules.
            page.SaveUpdateBestofs(new[] { 2 }, new string[0], new string[0], new int[0], "D", new string[0], new string[0]);
            Assert.Empty(page.ShowSemesterBestOfs(2).Rows);
        }

        [Fact]
        public void BestOfSaveKeepsTheOldRulesWhenARowFails()
        {
            var page = Page<Examinations_setbestofinternals>();
            // Semester 99 does not exist: its insert fails after the delete, which is undone with it.
            Assert.NotEqual("Best of internals saved successfully",
                page.SaveUpdateBestofs(new[] { 1, 99 }, new[] { "T" }, new[] { "A" }, new[] { 0 }, "U", new[] { "0" }, new[] { "0" }));
            // After the failed save, semester 1 still has its 2 rules.
            Assert.Equal(2, page.ShowSemesterBestOfs(1).Rows.Count);
            // A blank percent is not a number: the message comes back and nothing is deleted.
            Assert.NotEqual("Best of internals saved successfully",
                page.SaveUpdateBestofs(new[] { 1 }, new[] { "T" }, new[] { "P" }, new[] { 0 }, "U", new[] { "" }, new[] { "" }));
            // Semester 1 is unchanged again, still with 2 rules.
            Assert.Equal(2, page.ShowSemesterBestOfs(1).Rows.Count);
        }
    }
}
