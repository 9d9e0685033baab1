/*
 * Checks the external-marks analysis page against the sample result data. It covers section and
 * all-branch distributions by percentage band for the marks course and by SGPA band for the grades
 * course, subject-wise faculty tables, saving faculty against subjects, averages over semesters
 * and the college table of one exam month. Each test starts from a reset database, resolves ids
 * from natural keys through the small lookup helpers, calls one page method as admin and searches
 * the returned HTML for exact fragments. Distributions are matched through their
 * _showDetails(band,count) links: 12A02 and 12A03 at 40 % and 45 % give (2,2), and 12A01 at 65 %
 * gives (4,1).
 */
using System;
using NsCAPDAL;
using Xunit;

namespace CAP.Tests
{
    // Sample: B.Tech (marks) CSE section A 12A01 65 %, 12A02 40 %, 12A03 45 % with CS101 absent (fail); section B 12A04 89.5 %;
    // ECE 12E01 75 %, 12E02 55 %. MBA (grades) semester I SGPA 12M01 9.09, 12M02 6.00, 12M03 8.00, 12M04 failed.
    public class ExternalMarksAnalysisTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this reset runs before each one. Tests
        /// such as PercentageBandEdges rewrite marks, and those changes would otherwise carry into
        /// the others.
        /// </summary>
        public ExternalMarksAnalysisTests()
        {
            TestSite.ResetDatabase();
        }

        /// <summary>
        /// Each call makes a fresh page signed in as the admin user.
        /// </summary>
        static Examinations_externalmarks_analysis Page()
        {
            return TestSite.Page<Examinations_externalmarks_analysis>("admin");
        }

        static int Id(string sql, params object[] args)
        {
            return Convert.ToInt32(DataAccess.GetScalar(sql, args));
        }

        /// <summary>
        /// Ids are looked up by short form, code or number rather than written as literals, so the
        /// tests hold whatever ids the reset assigns.
        /// </summary>
        static int Course(string shortForm) { return Id("SELECT CourseId FROM tblCourses WHERE ShortForm = @p0", shortForm); }
        static int Branch(string code) { return Id("SELECT BranchId FROM tblBranches WHERE BranchCode = @p0", code); }
        /// <summary>
        /// The batch is found only through the course's id, not by a code of its own.
        /// </summary>
        static int Batch(string course) { return Id("SELECT BatchId FROM tblBatches WHERE CourseId = @p0", Course(course)); }
        static int Semester(string course, int no) { return Id("SELECT SemesterId FROM tblSemesters WHERE CourseId = @p0 AND SemesterNo = @p1", Course(course), no); }
        static int Subject(string code) { return Id("SELECT SubjectId FROM tblSubjects WHERE SubjectCode = @p0", code); }

        static string Section(string course, string branch, int section)
        {
            // Every section report here covers semesters 1 and 2 of the course, with semester 2's
            // id passed first, then the section and the two labels.
            return Page().ShowAnalysis(Course(course), Branch(branch), Semester(course, 2), Semester(course, 1), section, "I Sem", "II Sem", Batch(course));
        }

        static string Faculty(bool allSections, string course, string branch, string system)
        {
            // m is semester 1 and s is semester 2; both calls below pass s before m and fix the
            // section at 1.
            int c = Course(course), b = Branch(branch), m = Semester(course, 1), s = Semester(course, 2);
            // The all-sections call passes false and the single-section call passes true in the
            // same position. system is "M" or "G" to match the marks or grades scheme the sample
            // gives the course.
            return allSections ? Page().ShowFacultyAnalysis_AllSections(c, b, s, m, 1, "I Sem", "II Sem", course, branch, false, Batch(course), system)
                : Page().ShowFacultyAnalysis(c, b, s, m, 1, "I Sem", "II Sem", course, branch, true, Batch(course), system);
        }

        static string Row(string roll, string name, string result)
        {
            // Builds the expected tail of one student's row: the end of the roll cell, a
            // left-aligned name cell and a result cell, red for anything but "Pass". The pass cell
            // keeps a space before '>'. For example, Row("12A03", "Chaitanya Reddy", "Fail") ends
            // in "<td style='color:Red'>Fail</td>".
            return roll + "</td><td align='left'>" + name + "</td><td" + (result == "Pass" ? " >" : " style='color:Red'>") + result + "</td>";
        }

        [Fact]
        public void SectionDistributionByPercentage()
        {
            // Section 1 of CSE holds 12A01 to 12A03; a student of section B must not appear, as
            // checked by name below.
            string report = Section("B.Tech", "CSE", 1);
            // 40 % and 45 % both fall in band 2, so the count is two; 12A03 is counted there
            // although it fails.
            Assert.Contains("_showDetails(2,2)", report);
            // 12A01's 65 % is the only entry in band 4.
            Assert.Contains("_showDetails(4,1)", report);
            Assert.Contains(Row("12A02", "Bhavana Rao", "Pass"), report);
            Assert.Contains(Row("12A03", "Chaitanya Reddy", "Fail"), report);
            Assert.Contains("<td>15<br/>( A + 15 )</td>", report); // the absent paper counts as 0
            Assert.DoesNotContain("Divya Sharma", report);
        }

        [Fact]
        public void SectionDistributionBySgpaWeighsGradePointsByCredits()
        {
            string report = Section("MBA", "MBA", 1);
            // With SGPA, band 1 holds the failures, and band 4 holds one student of this section.
            // The course as a whole has two students in band 4, as AllBranchesAndSections shows.
            Assert.Contains("_showDetails(1,1)", report);
            Assert.Contains("_showDetails(4,1)", report);
            // SGPA weighs grade points by credits. For 12M01 in the sample, (10×4 + 9×4 + 8×3) /
            // 11 = 100 / 11 = 9.09.
            Assert.Contains("Gita Menon</td><td>Pass</td><td>9.09</td>", report);
            Assert.Contains("Harish Goud</td><td>Pass</td><td>6.00</td>", report);
            Assert.Contains("<td style='width:14%'>Failed</td><td style='width:14%'>1-6 SGPA</td>", report); // four SGPA headings over the four counts
            // A grades report carries no percentage band headings.
            Assert.DoesNotContain("0 - 39%", report);
            // The band-4 link closes the table, so four SGPA bands are drawn and no more.
            Assert.Contains("_showDetails(4,1)'>1</span></td></tr></table>", report);
        }

        [Fact]
        public void PercentageBandEdges()
        {
            // Sets every marks row of 12A01 to 10 + 40, and every row of 12A03 to 20 + 40 marked
            // as passed. This moves both students onto band boundaries while 12A02 stays at 40 %.
            DataAccess.Run("UPDATE tblExternalMarks SET IMarks = 10, EMarks = 40 WHERE StudentId = (SELECT StudentId FROM tblStudents WHERE RollNo = '12A01')");
            DataAccess.Run("UPDATE tblExternalMarks SET IMarks = 20, EMarks = 40, Result = 'P' WHERE StudentId = (SELECT StudentId FROM tblStudents WHERE RollNo = '12A03')");
            string report = Section("B.Tech", "CSE", 1);
            // Band 1 stays empty and band 2 counts only 12A02, so a score of exactly 40 % belongs
            // to the upper band; 12A01 and 12A03 then fill bands 3 and 4, one each.
            Assert.Contains("_showDetails(1,0)", report);
            Assert.Contains("_showDetails(2,1)", report);
            Assert.Contains("_showDetails(3,1)", report);
            Assert.Contains("_showDetails(4,1)", report);
        }

        [Fact]
        public void AllBranchesAndSections()
        {
            Examinations_externalmarks_analysis page = Page();
            int[] branches = { Branch("CSE"), Branch("ECE") };
            // Branch 0 and section 0, together with an explicit branch list, take every listed
            // branch and section. "M" goes with the marks course.
            string report = page.ShowSemesterAnalysis(Course("B.Tech"), 0, Semester("B.Tech", 2), Semester("B.Tech", 1), 0, "I Sem", "II Sem", Batch("B.Tech"), branches, "M");
            // Across CSE and ECE the six students spread as follows: 40 % and 45 % into band 2, 55
            // % into 3, 65 % into 4, 75 % into 5 and 89.5 % into 6.
            foreach (string band in new[] { "(2,2)", "(3,1)", "(4,1)", "(5,1)", "(6,1)" })
                Assert.Contains("_showDetails" + band, report);
            Assert.Contains(Row("12A03", "Chaitanya Reddy", "Fail"), report);
            Assert.Contains("<td>15<br/>( A + 15 )</td>", report);

            report = page.ShowSemesterAnalysis(Course("MBA"), 0, Semester("MBA", 2), Semester("MBA", 1), 0, "I Sem", "II Sem", Batch("MBA"), new[] { Branch("MBA") }, "G");
            // In grades an SGPA of exactly 6.00 is counted in band 3, leaving band 2 empty. The
            // 9.09 and 8.00 share band 4, and the failed student is in band 1.
            foreach (string band in new[] { "(1,1)", "(2,0)", "(3,1)", "(4,2)" })
                Assert.Contains("_showDetails" + band, report);
            // Unlike the section report, this report writes the result cell as "<td >", so the
            // expected fragment differs by that space.
            Assert.Contains("Harish Goud</td><td >Pass</td><td>6.00</td>", report);
        }

        [Fact]
        public void SubjectAndFacultyAnalysis()
        {
            string report = Faculty(false, "B.Tech", "CSE", "M");
            Assert.Contains("Mathematics I</td><td align='left' class='cellBorder'>Padma Priya</td><td class='cellBorder' align='center'>3</td>"
                + "<td class='cellBorder' align='center'>2</td><td class='cellBorder' align='center'>2</td><td class='cellBorder' align='center'>100</td>"
                + "<td class='cellBorder' align='center'>60</td>", report);
            Assert.Contains("_onUpdateClick('" + Batch("B.Tech") + "')", report);

            report = Faculty(true, "B.Tech", "CSE", "M");
            Assert.Contains("Mathematics I</td><td class='cellBorder' align='center'>4</td><td class='cellBorder' align='center'>3</td><td class='cellBorder' align='center'>3</td>", report);

            report = Faculty(false, "MBA", "MBA", "G");
            // With no faculty saved the faculty cell is empty, and the grades system adds a column
            // after the counts, here holding A.
            Assert.Contains("Managerial Economics</td><td align='left' class='cellBorder'></td><td class='cellBorder' align='center'>4</td>"
                + "<td class='cellBorder' align='center'>3</td><td class='cellBorder' align='center'>3</td><td class='cellBorder' align='center'>100</td>"
                + "<td class='cellBorder' align='center'>0</td><td class='cellBorder' align='center'>A</td>", report);
            // B.Tech semester 8 has no marks in the sample, so the page answers with "No data
            // found".
            Assert.Contains("No data found", Page().ShowFacultyAnalysis(Course("B.Tech"), Branch("CSE"), 0, Semester("B.Tech", 8), 1, "", "", "", "", false, 0, "M"));
        }

        [Fact]
        public void EditAndSaveFaculty()
        {
            Examinations_externalmarks_analysis page = Page();
            // Faculty are listed by department: Lakshmi Devi of Computer Science is offered and
            // Rajesh Varma is not.
            string list = page.LoadFaculty(Id("SELECT DepartmentId FROM tblDepartments WHERE DepartmentName = 'Computer Science'"));
            int lakshmi = Id("SELECT EmployeeId FROM tblEmployees WHERE EmployeeCode = 'E002'");
            Assert.Contains("<option value='" + lakshmi + "'>Lakshmi Devi</option>", list);
            Assert.DoesNotContain("Rajesh Varma", list);

            int padma = Id("SELECT EmployeeId FROM tblEmployees WHERE EmployeeCode = 'E004'");
            string saved = page.SaveFAnalysis(Course("B.Tech"), Branch("CSE"), Semester("B.Tech", 1), Semester("B.Tech", 2), 1, Batch("B.Tech"),
                new[] { padma, lakshmi }, new[] { Subject("CS101"), Subject("CS102") }, new[] { "-", "Lakshmi Devi" });
            Assert.Equal("Faculty analysis saved successfully", saved);
            string report = Faculty(false, "B.Tech", "CSE", "M");
            Assert.Contains("Mathematics I</td><td align='left' class='cellBorder'>Padma Priya</td>", report);
            Assert.Contains("Programming in C</td><td align='left' class='cellBorder'>Lakshmi Devi</td>", report);
            // One row is stored per saved subject.
            Assert.Equal(2L, DataAccess.GetScalar("SELECT count(*) FROM tblFacultyAnalysis"));
            // NoOfReg records the section's three registered students for CS102.
            Assert.Equal(3, Id("SELECT NoOfReg FROM tblFacultyAnalysis WHERE SubjectId = @p0", Subject("CS102")));
        }

        [Fact]
        public void AveragePercentAndCgpaOverSemesters()
        {
            Examinations_externalmarks_analysis page = Page();
            string report = page.ShowAveragePercentAnalysis(Course("B.Tech"), 0, Semester("B.Tech", 2), "", new string[0], Batch("B.Tech"), 0, new[] { Branch("CSE") }, "M");
            foreach (string band in new[] { "(2,1)", "(3,1)", "(4,1)", "(7,1)" })
                Assert.Contains("_showDetails" + band, report);
            // The average is secured marks over maximum marks across the semesters, e.g. 480 / 700
            // = 68.57.
            Assert.Contains("Anil Kumar</td><td>68.57</td>", report);

            // For the grades course the same method reports CGPA, with the same band counts as the
            // all-branch SGPA report.
            report = page.ShowAveragePercentAnalysis(Course("MBA"), 0, Semester("MBA", 2), "", new string[0], Batch("MBA"), 0, new[] { Branch("MBA") }, "G");
            foreach (string band in new[] { "(1,1)", "(2,0)", "(3,1)", "(4,2)" })
                Assert.Contains("_showDetails" + band, report);
            Assert.Contains("Harish Goud</td><td>6.00</td>", report);
            Assert.Contains("Indira Patel</td><td>8.00</td>", report);
        }

        [Fact]
        public void CollegeAnalysisCountsAStudentPassedOnlyWhenEverySubjectIs()
        {
            int btech = Course("B.Tech"), mba = Course("MBA"), sem1 = Semester("B.Tech", 1);
            // Month 11 and year 2012 select the November 2012 exams. Each semester gets an anchor
            // link and a graph div keyed by its id.
            string report = Page().ShowCollegeAnalysis(0, 11, 2012, new[] { btech, mba }, new[] { "B.Tech", "MBA" });
            Assert.Contains("<a href='#semester_" + sem1 + "'>I Year I Sem, 2012-2016</a>", report);
            Assert.Contains("<div id='divgraph_" + Semester("MBA", 1) + "' name='disemestervgraph'>", report);
            // The search is narrowed to B.Tech semester 1's table, so the MBA table cannot satisfy
            // the assertions.
            string cse = report.Substring(report.IndexOf("id='tblanalysis_" + sem1 + "'"));
            Assert.Contains("CSE- A</td><td align='center' class='headcellBorder'>CSE- B</td><td align='center' class='headcellBorder'>ECE- A</td>", cse);
            // The columns are CSE- A, CSE- B and ECE- A, then the total: 3 + 1 + 2 = 6.
            Assert.Contains("Total<br/>Students</td><td align='right' class='cellBorder'>3</td><td align='right' class='cellBorder'>1</td><td align='right' class='cellBorder'>2</td><td align='right' class='cellBorder'>6</td>", cse);
            // Only 12A03 fails: its absence in CS101 fails that subject, and one failed subject
            // fails the student.
            Assert.Contains("Fail</td><td align='right' class='cellBorder'>1</td><td align='right' class='cellBorder'>0</td><td align='right' class='cellBorder'>0</td><td align='right' class='cellBorder'>1</td>", cse);
            // CSE- A passes 2 of 3 students, which is 66.67 %.
            Assert.Contains("Pass %</td><td align='right' class='cellBorder'>66.67</td>", cse);
            // The sample has no exam in May 2012.
            Assert.Contains("No data found", Page().ShowCollegeAnalysis(0, 5, 2012, new[] { btech }, new[] { "B.Tech" }));
        }

        [Fact]
        public void CollegeAnalysisTableHoldsOnlyItsOwnBatch()
        {
            // Adds a passing CS101 result for student 25A01 in the same November 2012 exam.
            DataAccess.Run("INSERT INTO tblExternalMarks (StudentId, SubjectId, IMarks, EMarks, Result, HeldMonth, HeldYear)"
                + " SELECT StudentId, @p0, 20, 50, 'P', 11, 2012 FROM tblStudents WHERE RollNo = '25A01'", Subject("CS101"));
            string report = Page().ShowCollegeAnalysis(0, 11, 2012, new[] { Course("B.Tech") }, new[] { "B.Tech" });
            // The table's counts stay 3, 1, 2 and 6, so the added student is not counted in it.
            Assert.Contains("Total<br/>Students</td><td align='right' class='cellBorder'>3</td><td align='right' class='cellBorder'>1</td><td align='right' class='cellBorder'>2</td><td align='right' class='cellBorder'>6</td>", report);
            // A table with only a CSE- A column before Total appears as well.
            Assert.Contains("Branch</td><td align='center' class='headcellBorder'>CSE- A</td><td align='right' class='cellBorder'>Total</td>", report);
        }
    }
}
