/*
 * Drives the seating pages (exam hall, seating plan entry and report, sitting plans) through their
 * Ajax methods against a freshly rebuilt sample database and checks the HTML or text each returns.
 * Each test gets a new instance, so the constructor's reset and extra registrations run before
 * every test, and tests run one at a time because of TestSite's assembly attribute. Most checks
 * reduce a page to its roll numbers with RollNos and compare their order, or sort them where the
 * order is random. Several tests change rooms, registrations or names first and then read the
 * pages that depend on them.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using NsCAPDAL;
using Xunit;

namespace CAP.Tests
{
    // The sample seats 12A02 and 12A03 (Mathematics II, set 1) in room 101 (3 rows x 2 columns) on 14/12/2026 at 10:00 AM;
    // 12A01-12A04 of CSE II Sem are registered for its subjects, 12A02 and 12A04 also for Mathematics I (supply).
    public class SeatingTests
    {
        /// <summary>
        /// The sample's exam day for Mathematics II; 16/12/2026 is used as a day with no timetable
        /// entry.
        /// </summary>
        const string Date = "14/12/2026";

        public SeatingTests()
        {
            // The rebuilt database is changed further by the inserts. row_number over RollNo gives
            // 12A01 receipt 101 and 12A04 receipt 102. Both get regular II Sem rows for every
            // branch 1, semester 2 subject, and 102 also gets CS101 as supply, so four students
            // sit Mathematics II.
            TestSite.ResetDatabase();
            // Two more registrations for Mathematics II's slot: 12A01 and 12A04 (also Mathematics I as supply).
            DataAccess.Run(@"INSERT INTO tblExamRegistrations (DayReceiptNo, StudentId, CourseId, BranchId, RegDate, PostedBy)
    SELECT 100 + row_number() OVER (ORDER BY RollNo), StudentId, CourseId, BranchId, '2026-11-20', 1 FROM tblStudents WHERE RollNo IN ('12A01', '12A04');
INSERT INTO tblExamRegistrationSemesters (DayReceiptNo, SemesterId, ExamType, Amount, FineAmount) VALUES
    (101, 2, 'R', 1200, 100), (102, 2, 'R', 1200, 100), (102, 1, 'S', 400, 100);
INSERT INTO tblExamRegistrationSubjects (DayReceiptNo, SemesterId, SubjectId, Regulation, ExamType)
    SELECT r.n, 2, s.SubjectId, s.Regulation, 'R' FROM (VALUES (101), (102)) r (n), tblSubjects s WHERE s.BranchId = 1 AND s.SemesterId = 2
    UNION ALL SELECT 102, 1, SubjectId, Regulation, 'S' FROM tblSubjects WHERE SubjectCode = 'CS101';");
        }

        static int SubjectId(string code)
        {
            // The code must exist in tblSubjects; with no row the scalar is null and the unboxing
            // cast throws.
            return (int)DataAccess.GetScalar("SELECT SubjectId FROM tblSubjects WHERE SubjectCode = @p0", code);
        }

        // The roll numbers of a page's HTML in the order they stand.
        static string RollNos(string html)
        {
            // Every match counts, so a roll number printed twice in the HTML appears twice in the
            // result.
            return string.Join(" ", Regex.Matches(html, @"12[AE]0\d").Cast<Match>().Select(m => m.Value));
        }

        [Fact]
        public void ExamHallFillsBenchesRowByRowAndPrintsAPartFilledRoom()
        {
            Examinations_ExamHall page = TestSite.Page<Examinations_ExamHall>("admin");
            // Expects all four registered II Sem students, including the two the sample has not
            // seated.
            string hall = page.ArrangeStudents(1, 1, 1, 2, 1, 2, true);
            Assert.Equal("12A01 12A02 12A03 12A04", RollNos(hall));
            // Expects the first row to hold 12A01 and 12A02 with a blank cell before 12A03.
            Assert.Contains("<tr><td style='background-color:Bisque'>12A01</td><td style='background-color:Bisque'>12A02</td><td>&nbsp;&nbsp;&nbsp;</td><td >12A03</td>", hall);
            Assert.Contains("id='btnPrint'", hall);
            // I Sem: only the two registered for it (as supply), not the class of 25A01-25A03.
            string supply = page.ArrangeStudents(1, 1, 1, 1, 1, 1, false);
            // Only receipt 102 (12A04) and the sample's 12A02 carry I Sem as supply, so these two
            // alone are listed.
            Assert.Equal("12A02 12A04", RollNos(supply));
            // The call whose last argument is false is expected to return no print button.
            Assert.DoesNotContain("btnPrint", supply);
        }

        [Fact]
        public void SeatingPlanEntry()
        {
            Examinations_SeatingPlan1 page = TestSite.Page<Examinations_SeatingPlan1>("admin");
            int maths = SubjectId("CS201");
            Assert.Contains("<option value='" + maths + "'>Mathematics II</option>", page.FillSubjects(Date, 1, 1, 2, "0"));
            Assert.Contains("Time Table not entered", page.FillSubjects("16/12/2026", 1, 1, 2, "0"));
            Assert.Contains("<option value='2'>I Year II Sem</option>", page.FillBranchAndSemester(1));
            Assert.Contains("~<select id='ddlBranch' onchange='_fillSubjects()'><option value='0'>-Select Branch-</option><option value='1'>Computer Science", page.FillBranchAndSemester(1));
            // Room 101 has 3 x 2 = 6 benches and the sample fills 2, leaving 4.
            Assert.Equal("4", page.getBenches(Date, "10", "00", "AM", "101"));
            string students = page.showRegistrations(1, 1, 2, "0", maths, Date);
            // Four registered minus the two already seated (12A02, 12A03) leaves two radio
            // buttons.
            Assert.Equal(2, Regex.Matches(students, "name = 'Rdb1'").Count);
            Assert.Contains("title = '12A01' onclick = '_fromrollno(1,this)'", students);

            Assert.Equal("2 students seated in room 101", page.saveSeatingPlan(Date, "101", 1, 1, 2, "0", maths, 2, "12A01", "12A04"));
            // After two more seats, 6 - 2 - 2 = 2 free; the lowercase "am" is expected to give the
            // same count.
            Assert.Equal("2", page.getBenches(Date, "10", "00", "am", "101"));
            Assert.Contains("No Registrations", page.showRegistrations(1, 1, 2, "0", maths, Date));
            // Sample 2 plus the 2 just saved gives 4 seats for the subject in the room.
            Assert.Equal("4", page.checkSeatPlan(Date, "101", "R09", maths));

            Assert.Equal("4 seats deleted", page.deleteSeatingPlan(Date, "101", maths));
            Assert.Equal("0", page.checkSeatPlan(Date, "101", "R09", maths));
            // With all 4 deleted the room is back to its full 3 x 2 = 6.
            Assert.Equal("6", page.getBenches(Date, "10", "00", "AM", "101"));
        }

        [Fact]
        public void SeatingPlanFillsFreeBenchesColumnByColumnAndRefusesARangeBeyondThem()
        {
            Examinations_SeatingPlan1 page = TestSite.Page<Examinations_SeatingPlan1>("admin");
            int maths = SubjectId("CS201");
            DataAccess.Run("UPDATE tblClassRooms SET NoOfRows = 1 WHERE RoomNo = '101'");
            // A single row is too small for the requested range, so the save is expected to fail.
            Assert.Equal("Only 1 benches are free in room 101", page.saveSeatingPlan(Date, "101", 1, 1, 2, "R09", maths, 3, "12A01", "12A04"));
            // Still the sample's 2 seats: the refused save wrote nothing.
            Assert.Equal("2", page.checkSeatPlan(Date, "101", "0", maths));

            DataAccess.Run("UPDATE tblClassRooms SET NoOfRows = 3 WHERE RoomNo = '101'");
            page.saveSeatingPlan(Date, "101", 1, 1, 2, "R09", maths, 3, "12A01", "12A04");
            string plan = TestSite.Page<Examinations_SeatingPlanReport>("admin").showSeatingPlan(Date, "10:00 AM", "101");
            // The expected order interleaves the new students with the sample's, as filling
            // columns rather than rows gives.
            Assert.Equal("12A02 12A04 12A03 12A01", RollNos(plan));
            Assert.Contains("<tr><td class='cellBorder'>12A04</td></tr><tr><td align='center' class='cellBorder' >3</td>", plan);
        }

        [Fact]
        public void SeatingPlanPrint()
        {
            string plan = TestSite.Page<Examinations_SeatingPlanReport>("admin").showSeatingPlan(Date, "10:00 AM", "101");
            Assert.Equal("12A02 12A03", RollNos(plan));
            Assert.Contains("Mathematics II", plan);
            // The sample seats two students for this slot.
            Assert.Contains("No. Registered:&nbsp;2", plan);
            Assert.Contains("10:00 AM-01:00 PM", plan);
            // The entry page's own report is expected to list the same two students.
            Assert.Equal("12A02 12A03", RollNos(TestSite.Page<Examinations_SeatingPlan1>("admin").showSeatingPlan(Date, "10:00 AM", "101")));
            // No plan exists for the afternoon slot.
            Assert.Contains("could not be generated", TestSite.Page<Examinations_SeatingPlanReport>("admin").showSeatingPlan(Date, "02:00 PM", "101"));
        }

        [Fact]
        public void SittingPlanGoesDownTheColumnsWithRotatingSets()
        {
            Examinations_sittingplan page = TestSite.Page<Examinations_sittingplan>("admin");
            int maths = SubjectId("CS201");
            Assert.Contains("value='" + maths + "' name='radSubject'", page.FillSubjects(1, 2, 1));
            // 3 rows of 2 benches with 2 students each, starting with set 3.
            string plan = page.ShowSittingPlan(1, 2, 1, maths, 12, 2, 3, 2, 3, "B.Tech", "I Year II Sem", "Mathematics II", "101", 0);
            // Roll numbers come out down each column, so the order differs from roll order.
            Assert.Equal("12A01 12A04 12A02 12A03", RollNos(plan));
            Assert.Contains("<tr><td>12A01</td></tr><tr><td align='center'>3</td>", plan);
            Assert.Contains("<tr><td>12A02</td></tr><tr><td align='center'>4</td>", plan);
            // Sets run 3, 4, 1, 2 in roll order, wrapping back to 1 after 4.
            Assert.Contains("<tr><td>12A03</td></tr><tr><td align='center'>1</td>", plan);
            Assert.Contains("<tr><td>12A04</td></tr><tr><td align='center'>2</td>", plan);
            // Different layout numbers that cannot hold the plan are expected to be refused.
            Assert.Contains("can't prepare", page.ShowSittingPlan(1, 2, 1, maths, 3, 1, 3, 1, 1, "B.Tech", "I Year II Sem", "Mathematics II", "101", 0));
            // EC102 belongs to no registration added here or in the sample.
            Assert.Contains("No students registered", page.ShowSittingPlan(1, 2, 1, SubjectId("EC102"), 12, 2, 3, 2, 1, "B.Tech", "I Year II Sem", "Network Theory", "101", 0));
        }

        [Fact]
        public void SittingPlanReports()
        {
            Examinations_sittingplan page = TestSite.Page<Examinations_sittingplan>("admin");
            string room = page.ShowRoomPlan(1, -1, "A", "01/11/2026", "30/11/2026", 2, "B.Tech", "CSE", "-All-", false, "2");
            // The number after the last '@' is six, one for each registration row of the sample.
            Assert.EndsWith("@6", room);
            Assert.Equal(3, Regex.Matches(room, "Hall Section:B").Count);
            Assert.Contains("Supply", room);
            string bench = page.ShowBenchPlan(1, 2, "R", "01/11/2026", "30/11/2026", 2, "B.Tech", "CSE", "I Year II Sem");
            // Only the part from the last '@' on is kept, so the roll numbers are compared apart
            // from the count.
            Assert.Equal("12A03 12A02 12A01 12A04@4", RollNos(bench) + bench.Substring(bench.LastIndexOf('@')));
            Assert.Contains("Hall Section:A", page.ShowCustomPlan(1, -1, "A", "01/11/2026", "30/11/2026", "B.Tech", "CSE", "-All-", "", "", false, "1"));
            Assert.EndsWith("@14", page.ShowSubjectWisePlan(1, -1, "A", "01/11/2026", "30/11/2026", "B.Tech", "CSE", "-All-", "", "", true, "1"));
            Assert.Equal("12A02 12A04", RollNos(page.ShowElectivePlan(1, 1, "S", "01/11/2026", "30/11/2026", 1, "B.Tech", "CSE", "I Year I Sem", "", "")));
            // Branch 2 has no data, and the count after '@' is 0.
            Assert.EndsWith("No data found</span>@0", page.ShowRoomPlan(2, -1, "A", "01/11/2026", "30/11/2026", 2, "B.Tech", "ECE", "-All-", false, "1"));
        }

        // Random sections differ only in their labels: one student each lists all six rows of the sample.
        [Fact]
        public void RandomHallSectionsListEveryRegisteredStudent()
        {
            Examinations_sittingplan page = TestSite.Page<Examinations_sittingplan>("admin");
            // Run on a worker task so that a plan that never finishes fails after 20 seconds
            // instead of hanging the run.
            Task<string> plan = Task.Run(() => page.ShowRoomPlan(1, -1, "A", "01/11/2026", "30/11/2026", 1, "B.Tech", "CSE", "-All-", true, "1"));
            Assert.True(plan.Wait(20000), "the room plan never ends");
            Assert.Equal(6, Regex.Matches(plan.Result, "Hall Section:[A-Z0-9]{6}<").Count);
            // Sorted, since random sections give no fixed order; 12A02 and 12A04 appear twice,
            // once for each semester they registered.
            Assert.Equal("12A01 12A02 12A02 12A03 12A04 12A04", string.Join(" ", RollNos(plan.Result).Split(' ').OrderBy(r => r)));
        }

        // Five rows (without 12A01's receipt): the last section is part-filled, every student is listed once.
        [Fact]
        public void PartFilledLastSectionIsListed()
        {
            // Removing receipt 101's semester rows drops 12A01, leaving 12A02 twice, 12A03 and
            // 12A04 twice.
            DataAccess.Run("DELETE FROM tblExamRegistrationSemesters WHERE DayReceiptNo = 101");
            Examinations_sittingplan page = TestSite.Page<Examinations_sittingplan>("admin");
            string room = page.ShowRoomPlan(1, -1, "A", "01/11/2026", "30/11/2026", 2, "B.Tech", "CSE", "-All-", false, "1");
            Assert.Equal(3, Regex.Matches(room, "Hall Section:A<").Count);
            string custom = page.ShowCustomPlan(1, -1, "A", "01/11/2026", "30/11/2026", "B.Tech", "CSE", "-All-", "", "", false, "1");
            // Both plans are compared sorted, so each remaining row must be listed exactly once.
            foreach (string plan in new[] { room, custom })
                Assert.Equal("12A02 12A02 12A03 12A04 12A04", string.Join(" ", RollNos(plan).Split(' ').OrderBy(r => r)));
        }

        // Names, subject names and codes are shown as text in every sitting plan and the subject list.
        [Fact]
        public void SittingPlansShowStoredNamesAsText()
        {
            // Markup is stored in a student name, a subject name and a subject code, which the
            // pages must show as text.
            DataAccess.Run("UPDATE tblStudents SET StudentName = 'Anil <b>Kumar</b>' WHERE RollNo = '12A01';"
                + " UPDATE tblSubjects SET SubjectName = 'Mathematics <i>II</i>', SubjectCode = 'CS<u>201' WHERE SubjectCode = 'CS201'");
            Examinations_sittingplan page = TestSite.Page<Examinations_sittingplan>("admin");
            string[] plans = { page.ShowRoomPlan(1, -1, "A", "01/11/2026", "30/11/2026", 2, "B.Tech", "CSE", "-All-", false, "1"),
                page.ShowBenchPlan(1, -1, "A", "01/11/2026", "30/11/2026", 2, "B.Tech", "CSE", "-All-"),
                page.ShowCustomPlan(1, -1, "A", "01/11/2026", "30/11/2026", "B.Tech", "CSE", "-All-", "", "", false, "1"),
                page.ShowSubjectWisePlan(1, -1, "A", "01/11/2026", "30/11/2026", "B.Tech", "CSE", "-All-", "", "", false, "1"),
                page.ShowElectivePlan(1, -1, "A", "01/11/2026", "30/11/2026", 2, "B.Tech", "CSE", "-All-", "", "") };
            foreach (string plan in plans)
            {
                Assert.Contains("Anil &lt;b&gt;Kumar&lt;/b&gt;", plan);
                Assert.DoesNotContain("<b>Kumar", plan);
                Assert.DoesNotContain("<i>II", plan);
                Assert.DoesNotContain("CS<u>", plan);
            }
            // Only the subject-wise plan is expected to print the subject name, and only the room
            // plan the code.
            Assert.Contains("Mathematics &lt;i&gt;II&lt;/i&gt;", plans[3]);
            Assert.Contains("CS&lt;u&gt;201", plans[0]);
            Assert.Contains(">Mathematics &lt;i&gt;II&lt;/i&gt;</td>", page.FillSubjects(1, 2, 1));
        }

        [Fact]
        public void BranchAndSemesterOptionsFollowTheUser()
        {
            // Fields are separated by '§' and entries by '~', with a count after '@'.
            Assert.Contains("1§CSE§2§I Year II Sem~", TestSite.Page<Examinations_sittingplan>("admin").GetCourseBranchSemData(1));
            Assert.EndsWith("@16", TestSite.Page<Examinations_sittingplan>("admin").GetCourseBranchSemData(1));
            string staff = TestSite.Page<Examinations_sittingplan>("E002").GetCourseBranchSemData(1);
            // E002 gets a smaller count than admin's 16 and no ECE entries.
            Assert.EndsWith("@8", staff);
            Assert.DoesNotContain("ECE", staff);
            // Course 0 yields only the placeholder entry with a count of 0.
            Assert.Equal("0§Select Branch§0§Select Sem@0", TestSite.Page<Examinations_sittingplan>("admin").GetCourseBranchSemData(0));
        }
    }
}
