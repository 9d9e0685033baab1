using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Xunit;

namespace CAP.Tests
{
    // Sample: B.Tech CSE (course 1, branch 1, batch 1, section 1) in marks, 12A01-12A03 in section A, 12A03 absent
    // in CS101; MBA (course 2, branch 3, batch 3) in grades, 12M01-12M04 (ids 11-14), 12M04 failed MB102, absent MB103.
    public class ProgressLettersTests
    {
        static readonly int[] Cse = { 1, 2, 3 }, Mba = { 11, 12, 13, 14 };

        public ProgressLettersTests()
        {
            TestSite.ResetDatabase();
        }

        static Examinations_extprogressreport Page()
        {
            return TestSite.Page<Examinations_extprogressreport>("admin");
        }

        static string Letter(int course, int branch, int marksSemester, int[] ids, bool old = false)
        {
            string[] text = new string[ids.Length];
            for (int i = 0; i < ids.Length; i++)
                text[i] = "x";
            return old ? Page().GenerateExternalProgressReport_Old(course, branch, 0, marksSemester, "I Year I Sem", 1, ids, text, text, text, text)
                : Page().GenerateExternalProgressReport(course, branch, 0, marksSemester, "I Year I Sem", 1, ids, text, text, text, text);
        }

        static string AllSemesters(int course, int branch, int batch, int[] ids, int[] semesters)
        {
            string[] text = { "x", "x" };
            return Page().GenerateExternalProgressReport_AllSemesters(course, branch, 0, 1, ids, text, text, text, text, semesters, new[] { "I", "II" }, batch);
        }

        [Fact]
        public void StudentsOfAClassOrOneRollNumber()
        {
            string list = Page().ShowStudentsList(1, 1, 1, 1, "");
            Assert.Contains("<td title='3'>12A03</td>", list);
            Assert.DoesNotContain("12A04", list);
            Assert.Contains("<select id='ddlMarksSem' name='I Year II Sem'>", list);
            Assert.DoesNotContain("hdnvalues", list);

            Assert.Contains("id='hdnvalues' value='2~3~3~Master of Business Administration~MBA'", Page().ShowStudentsList(0, 0, 0, 0, "12M04"));
            Assert.DoesNotContain("<td title=", Page().ShowStudentsList(0, 0, 0, 0, "99X99"));
        }

        [Fact]
        public void LetterOfOneSemesterInMarks()
        {
            string letter = Letter(1, 1, 1, Cse);
            Assert.Contains("Max.Marks :400", letter);
            Assert.Contains("<td colspan='2'>260</td><td>65.00</td>", letter);
            Assert.Contains("<td>15</td><td>Absent</td><td>15</td><td style='color:Red'>Fail</td>", letter);
        }

        // SGPA over the passed subjects only: 12M01 (10x4 + 9x4 + 8x3) / 11, 12M04 5x4 / 4.
        [Fact]
        public void LetterOfOneSemesterInGradesGivesSgpa()
        {
            string letter = Letter(2, 3, 9, Mba);
            Assert.Contains("<b>9.09</b>", letter);
            Assert.Contains("<b>5.00</b>", letter);
            Assert.Contains("Fail(Absent)", letter);
            Assert.DoesNotContain("Max.Marks", letter);
        }

        [Fact]
        public void LetterInTheOldMarksLayout()
        {
            string letter = Letter(1, 1, 1, Cse, true);
            Assert.Contains("Max.Marks :400", letter);
            Assert.Contains("<td colspan='2'>260</td><td>65.00</td>", letter);
            Assert.Contains("<td align='left'>Mathematics I</td><td>15</td><td>Absent</td><td>15</td>", letter);
            Assert.Equal(3, Regex.Matches(letter, "PROGRESS REPORT").Count);
        }

        // Marks: secured over maximum of both semesters. Grades: CGPA counts failed and absent credits with 0 points,
        // 12M04 (20 + 38) / (11 + 7).
        [Fact]
        public void LetterOfAllSemestersGivesPercentageOrCgpa()
        {
            Assert.Contains("480/700, 68.57", AllSemesters(1, 1, 1, new[] { 1 }, new[] { 1, 2 }));
            string letter = AllSemesters(2, 3, 3, new[] { 11, 14 }, new[] { 9, 10 });
            Assert.Contains("CGPA:<b>9.28</b>", letter);
            Assert.Contains("CGPA:<b>3.22</b>", letter);
        }

        // The PDF of the students' semesters I and II of MBA, and the file named in the session.
        static string Pdf(int[] ids, out string fileName)
        {
            Examinations_extprogressreport page = Page();
            string result = page.GenerateExternalProgressReport_PDF(2, 3, -1, 1, ids, new[] { 9, 10 }, new[] { "I", "II" }, 3, "MBA", "MBA", "MBA", -1);
            fileName = (string)page.Session["filename"];
            return result;
        }

        // The text drawn on the pages: every stream of the file inflated (zlib: two header bytes, then deflate).
        static string PageText(byte[] pdf)
        {
            string raw = Encoding.GetEncoding(28591).GetString(pdf), text = "";
            foreach (Match m in Regex.Matches(raw, @"(?<!end)stream\r?\n"))
            {
                int start = m.Index + m.Length + 2;
                try
                {
                    using (DeflateStream z = new DeflateStream(new MemoryStream(pdf, start, raw.IndexOf("endstream", start) - start), CompressionMode.Decompress))
                        text += new StreamReader(z, Encoding.GetEncoding(28591)).ReadToEnd();
                }
                catch (InvalidDataException) { }
            }
            return text;
        }

        // A second user's sheet, made after the first, is a file of its own and leaves the first user's file as it was.
        [Fact]
        public void ResultSummaryPdfHasOnePagePerStudent()
        {
            string file, other;
            Assert.Equal("success", Pdf(Mba, out file));
            Assert.Equal("success", Pdf(new[] { 11 }, out other));
            Assert.NotEqual(file, other);
            string pdf = System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(file));
            Assert.StartsWith("%PDF", pdf);
            Assert.Equal(4, Regex.Matches(pdf, @"/Type\s*/Page[^s]").Count);
            // Every page starts with its title row.
            Assert.Equal(4, Regex.Matches(PageText(File.ReadAllBytes(file)), @"\(EXAM RESULTS SUMMARY SHEET\)").Count);

            Assert.Equal("The document has no pages.", Pdf(new[] { 99 }, out file));
            Assert.Null(file);
        }

        // Chart 1 (November 2012): 12A03 absent in CS101; 12M04 failed MB102 and absent in MB103.
        [Fact]
        public void ProgressReportOfAnExamYearChartCountsAbsentAndFailed()
        {
            Examinations_extprogressreport page = Page();
            ConfigurationManager.AppSettings["ClientName"] = "SCE"; // Mono's System.Web gives the tests no appSettings.
            string report = page.ShowProgressReport(3, 1, "I Year I Sem", 1);
            Assert.EndsWith("@4", report);
            Assert.Contains("November 2012", report);
            Assert.Contains("has for 1 Subjects and failed in 0 Subjects", report);
            Assert.Contains("has for 1 Subjects and failed in 1 Subjects", Page().ShowProgressReport(14, 1, "I Year I Sem", 9));
            Assert.StartsWith("<span class='style24'>No data found", Page().ShowProgressReport(3, 2, "I Year I Sem", 1));
        }

        // The semester's name is shown as text; a signed-out user is asked to sign in again.
        [Fact]
        public void ProgressReportShowsTheSemesterAsTextAndNeedsASignedInUser()
        {
            ConfigurationManager.AppSettings["ClientName"] = "SCE";
            Assert.Contains("<td align='left'>I Year &lt;b&gt;I&lt;/b&gt; Sem</td>", Page().ShowProgressReport(3, 1, "I Year <b>I</b> Sem", 1));
            Assert.StartsWith("<span class='style24'>No data found for year:I Year &lt;b&gt;", Page().ShowProgressReport(3, 2, "I Year <b>I</b> Sem", 1));
            Assert.Equal("SE", TestSite.Page<Examinations_extprogressreport>(null).ShowProgressReport(3, 1, "I Year I Sem", 1));
        }
    }
}
