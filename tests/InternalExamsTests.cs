/*
 * Checks the internal exam pages against the sample data: absentee attendance for an internal
 * exam, previous internal marks, the attendance shortage report, ranks and the progress report,
 * and question paper upload. Each test resets the database and gets its page through TestSite,
 * signed in as admin or, for attendance, as staff member E002. It then matches fragments of the
 * returned HTML or rows of a DataTable.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace CAP.Tests
{
    public class InternalExamsTests
    {
        public InternalExamsTests()
        {
            TestSite.ResetDatabase();
        }

        /// <summary>
        /// Reads the id in the title of every checked box in the student list, in page order, and
        /// joins them with commas, e.g. "1,2". With no checked box it returns "".
        /// </summary>
        static string Absentees(Examinations_internalattendance page, int examId)
        {
            string list = page.ShowStudentsList(1, 2, examId, 5, 1);
            return string.Join(",", System.Text.RegularExpressions.Regex.Matches(list, "checked='checked' title='(\\d+)'")
                .Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value));
        }

        static T Report<T>() where T : new()
        {
            return TestSite.Page<T>("admin");
        }

        [Fact]
        public void AttendanceShowsTheSavedAbsenteesAndASecondSaveReplacesThem()
        {
            Examinations_internalattendance page = TestSite.Page<Examinations_internalattendance>("E002");
            Assert.Contains("Mid II", page.FillExamTypes(1, 2));
            Assert.Contains("Data Structures Lab", page.FillSubjects(1, 1, 2));
            // Before this test saves anything, exam 1's list title already carries 1 and the saved
            // date.
            Assert.Contains("title='1|01/12/2026'", page.ShowStudentsList(1, 2, 1, 5, 1));
            Assert.Equal("3", Absentees(page, 1));

            // A second save with 1 and 2 replaces the earlier absentee 3 rather than adding to it,
            // and moves the date to 02/12/2026.
            Assert.Equal("Attendance saved successfully", page.SaveInternalAttendance(1, "02/12/2026", 1, 5, 1, new[] { 1, 2 }));
            Assert.Equal("1,2", Absentees(page, 1));
            Assert.Contains("title='1|02/12/2026'", page.ShowStudentsList(1, 2, 1, 5, 1));

            // A first save of another exam records it; no absentees at all is a save too.
            Assert.Contains("title='0|-'", page.ShowStudentsList(1, 2, 2, 5, 1));
            // Exam 2 shows 0|- before its first save, so the first call passes 0 and the next
            // passes 2.
            page.SaveInternalAttendance(0, "10/02/2027", 2, 5, 1, new[] { 3 });
            Assert.Equal("3", Absentees(page, 2));
            // Saving an empty array clears exam 2's absentees and leaves exam 1's as they were.
            page.SaveInternalAttendance(2, "10/02/2027", 2, 5, 1, new int[0]);
            Assert.Equal("", Absentees(page, 2));
            Assert.Equal("1,2", Absentees(page, 1));
        }

        [Fact]
        public void PreviousInternalMarksShowAbsentAsA()
        {
            Examinations_rptpreviousinternalmarks page = Report<Examinations_rptpreviousinternalmarks>();
            string report = page.ShowPreviousInternalMarks(1, 1, 2, 1, 1, "MARKS", 0);
            Assert.Contains("C Programming Lab", report);
            Assert.Contains("12A04", report);
            // An absent student's mark shows as A.
            Assert.Contains("<td class='cellBorder' align='center'>A</td>", report);
            // With 2 as the last argument, 12A01 is left out of the report.
            Assert.DoesNotContain("12A01", page.ShowPreviousInternalMarks(1, 1, 2, 1, 1, "MARKS", 2));
            Assert.Contains("No data found", page.ShowPreviousInternalMarks(1, 1, 2, 3, 1, "MARKS", 0));
        }

        [Fact]
        public void ShortageListsStudentsBelowSixtyFivePercentOnly()
        {
            Examinations_rptattendanceshortage page = Report<Examinations_rptattendanceshortage>();
            Assert.Contains("value='2'/></td><td style='width:35%'>I Year II Sem</td>", page.GetSemesters(1));
            // Semester ids and names go in as parallel strings, each item followed by its
            // separator. A student at exactly 65 % is not listed, so only attendance strictly
            // below 65 % counts as a shortage.
            string report = page.GenerateReport(1, "Bachelor of Technology", "1,2,", "I Year I Sem|I Year II Sem|");
            Assert.Contains("<td>I Year II Sem</td><td>Computer Science and Engineering</td><td>12A03</td>", report);
            Assert.Contains("12A04", report);
            Assert.DoesNotContain("12A02", report); // 39 of 60 is 65 %
            Assert.DoesNotContain("12A01", report);
        }

        [Fact]
        public void ProgressReportRanksByTotalWithTiesSharingARank()
        {
            Academics_progressreport page = Report<Academics_progressreport>();
            Assert.Contains("<option value='1'>Mid I</option>", page.FillExamNames(1, 2));
            DataTable ranks = new General().ShowStudentsRank(1, 1, 2, 0, 1);
            // 12A01 and 12A02 tie on total and share rank 1, so the next rank is 3, not 2. 12A03
            // gets no rank.
            Assert.Equal("12A01:1 12A02:1 12A04:3", string.Join(" ", ranks.Rows.Cast<DataRow>().Select(r => r["RollNo"] + ":" + r["Rank"])));
            // Passing 2 as the fourth argument leaves only 12A04, ranked 1.
            Assert.Equal("12A04:1", string.Join(" ", new General().ShowStudentsRank(1, 1, 2, 2, 1).Rows.Cast<DataRow>().Select(r => r["RollNo"] + ":" + r["Rank"])));

            string report = page.GenerateProgressReport(1, 1, 2, 0, 1, "I Year II Sem", "CSE", "Mid I", true);
            // 12A03 has no rank, so its report shows "-" for rank.
            Assert.Contains("12A03</td><td align='right'>Rank</td><td>:</td><td class='reportData2' align='left'>-</td>", report);
            // An absent subject reads A, 0 and Fail.
            Assert.Contains("<td align='left'>CS202</td><td>A</td><td>0</td><td>Fail</td>", report);
            Assert.Contains("<td align='left'>CS203</td><td>22</td><td>88</td><td>Pass</td>", report);
            // No marks yet in Mid II: every subject shows "-".
            Assert.Contains("<td align='left'>CS201</td><td>-</td><td>-</td><td>-</td>", page.GenerateProgressReport(1, 1, 2, 0, 2, "I Year II Sem", "CSE", "Mid II", false));
        }

        [Fact]
        public void QuestionPaperIsSavedShownAndDeleted()
        {
            Examinations_exampaper page = TestSite.Page<Examinations_exampaper>("admin");
            Assert.Contains("Mid I", page.FillExams(1, 2));
            Assert.DoesNotContain("Lab", page.FillSubjects(1, 1, 2));
            // Only .doc and .docx files are accepted; the content is sent as base64.
            Assert.Equal("Please choose a .doc or .docx file", page.SavePaper(6, 1, "paper.pdf", "AAAA"));
            Assert.Equal("Question paper uploaded", page.SavePaper(6, 1, "mid1.doc", Convert.ToBase64String(new byte[] { 1, 2 })));
            // The stored file is named from the two ids and keeps the .doc extension.
            Assert.Contains("href='../EP/P_6_1.doc'", page.GetPaper(6, 1));
            // A successful delete returns an empty string; a second delete finds no file.
            Assert.Equal("", page.DeleteFile(6, 1));
            Assert.Contains("File has not uploaded", page.GetPaper(6, 1));
            Assert.Equal("File doesn't exist", page.DeleteFile(6, 1));
        }

        [Fact]
        public void QuestionPaperListsExamNamesAsText()
        {
            NsCAPDAL.DataAccess.Run("UPDATE tblExamNames SET ExamName = 'Mid <b>I</b>' WHERE SerialNo = 1");
            // Exam names are HTML-encoded in the option text.
            Assert.Contains("<option value='1'>Mid &lt;b&gt;I&lt;/b&gt;</option>", TestSite.Page<Examinations_exampaper>("admin").FillExams(1, 2));
        }
    }
}
