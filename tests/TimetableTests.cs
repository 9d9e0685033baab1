/*
 * Exercises the timetable pages: slot entry (save, show, update, delete), spreadsheet import,
 * exam-name listing, a student's own schedule and the application form. Every test starts from the
 * rebuilt sample database. Import copies a fixture workbook to the path the upload would write and
 * deletes it afterwards, so runs do not see each other's files.
 */
using System.IO;
using System.Web;
using Xunit;

namespace CAP.Tests
{
    public class TimetableTests
    {
        public TimetableTests()
        {
            // xUnit makes a new instance for each test, so each one starts from the sample data
            // alone.
            TestSite.ResetDatabase();
        }

        [Fact]
        public void EntrySavesShowsUpdatesAndDeletesASlot()
        {
            Examinations_examschedule page = TestSite.Page<Examinations_examschedule>("admin");
            Assert.Contains("Data Structures Lab", page.LoadSubjects(1, 1, 2, "R09"));
            Assert.Contains("title='1:A,2:B'>Computer Science and Engineering", page.LoadSemesterAndBranch(1));

            // A first save passes 0; the two comma lists pair by position, and 311 shows 6 paired
            // with 2.
            page.SaveExamSchedule(0, 2, "20/02/2027", "10:00", "12:00", "R09", "5,6,", "0,2,");
            string slot = page.ShowExamSchedule(2, "20/02/2027", "10:00", "12:00", "R09");
            Assert.Contains("Mathematics II", slot);
            Assert.Contains("<td align='left'>2</td><td align='left'>Data Structures</td>", slot);
            Assert.Contains("value='Update'", slot);
            // Takes the serial number from the hidden spnSlno span: the text after its opening
            // tag, up to the next '<'; without the span the [1] index throws.
            string serialNo = slot.Split(new[] { "<span id='spnSlno' style='display:none'>" }, 2, System.StringSplitOptions.None)[1].Split('<')[0];

            // Saving again under that serial with "6," and "," keeps one entry and blanks its
            // paired value, as 318 expects.
            page.SaveExamSchedule(int.Parse(serialNo), 2, "20/02/2027", "10:00", "12:00", "R09", "6,", ",");
            slot = page.ShowExamSchedule(2, "20/02/2027", "10:00", "12:00", "R09");
            Assert.DoesNotContain("Mathematics II", slot);
            Assert.Contains("<td align='left'>&nbsp;</td><td align='left'>Data Structures</td>", slot);

            page.DeleteExamSchedule(int.Parse(serialNo));
            slot = page.ShowExamSchedule(2, "20/02/2027", "10:00", "12:00", "R09");
            Assert.DoesNotContain("Data Structures", slot);
            // Once deleted, the slot shows a Save button again instead of Update.
            Assert.Contains("value='Save'", slot);
        }

        static string Import(string sheetName)
        {
            Examinations_examscheduleoffline page = TestSite.Page<Examinations_examscheduleoffline>("admin");
            // Where the page's upload puts the file.
            string file = HttpContext.Current.Server.MapPath("..\\TempPhotos") + "\\ES_" + HttpContext.Current.Session.SessionID + ".xls";
            File.Copy(Path.Combine(TestSite.Root, "tests", "data", "timetable.xls"), file, true);
            try
            {
                return page.ImportExamSchedule(1, 1, 2, 2, "R09", "10:00", "12:00", sheetName, ".xls");
            }
            finally
            {
                // Deleted even when the import throws, so a later import never reads a leftover
                // copy.
                File.Delete(file);
            }
        }

        [Fact]
        public void ImportPutsTheSheetsSubjectsIntoTheirDatesSlots()
        {
            // An empty string means the import succeeded.
            Assert.Equal("", Import("Sheet1"));
            Examinations_examschedule page = TestSite.Page<Examinations_examschedule>("admin");
            Assert.Contains("Mathematics II", page.ShowExamSchedule(2, "09/02/2027", "10:00", "12:00", "R09"));
            string slot = page.ShowExamSchedule(2, "10/02/2027", "10:00", "12:00", "R09");
            Assert.Contains("Data Structures</td>", slot);
            Assert.Contains("Data Structures Lab", slot);
        }

        [Fact]
        public void ImportAnswersAnUnknownSubjectCodeOrAnEmptySheet()
        {
            Assert.Equal("No subject in database to code : CS999", Import("Unknown"));
            Assert.Equal("No data in excel file", Import("Empty"));
            // The extension is checked without any file being copied.
            Assert.Equal("Please choose an .xls or .xlsx file", TestSite.Page<Examinations_examscheduleoffline>("admin").ImportExamSchedule(1, 1, 2, 2, "R09", "10:00", "12:00", "Sheet1", ".txt"));
            // The failed imports leave the slot empty, shown by the Save button.
            Assert.Contains("value='Save'", TestSite.Page<Examinations_examschedule>("admin").ShowExamSchedule(2, "09/02/2027", "10:00", "12:00", "R09"));
        }

        [Fact]
        public void ImportListsExamNamesAsText()
        {
            NsCAPDAL.DataAccess.Run("UPDATE tblExamNames SET ExamName = 'Mid <b>I</b>' WHERE SerialNo = 1");
            Assert.Contains("<option value='1'>Mid &lt;b&gt;I&lt;/b&gt;</option>", TestSite.Page<Examinations_examscheduleoffline>("admin").LoadExams(1, 2));
        }

        [Fact]
        public void StudentSeesTheSlotsOfHisSubjectsSectionAndSupplementaries()
        {
            // Adds an extra slot on 16/12/2026; the student views that follow must not list Data
            // Structures Lab.
            TestSite.Page<Examinations_examschedule>("admin").SaveExamSchedule(0, 1, "16/12/2026", "10:00", "12:00", "R09", "7,", "2,");
            Examinations_examschedulebyrollno page = TestSite.Page<Examinations_examschedulebyrollno>("12A01");
            Assert.Contains("<option value=1>Mid I</option>", page.GetExamNames());
            string schedule = page.GetStudentExamSchedule(1);
            // 12A01's Mathematics II slot comes from the sample, shown with its time range and
            // exam type R.
            Assert.Contains("<td align='left' class='cellBorder'>14/12/2026</td><td align='left' class='cellBorder'>10:00 AM - 12:00 PM</td><td align='left' class='cellBorder'>Mathematics II</td><td align='left' class='cellBorder'>R</td>", schedule);
            Assert.Contains("Data Structures", schedule);
            Assert.DoesNotContain("Data Structures Lab", schedule);
            Assert.Equal("No schedule to selected exam", page.GetStudentExamSchedule(3));
            // A signed-out request gets the bare code "SE".
            Assert.Equal("SE", TestSite.Page<Examinations_examschedulebyrollno>(null).GetStudentExamSchedule(1));
            Assert.Contains("<td align='left' class='cellBorder'>Mathematics I</td><td align='left' class='cellBorder'>S</td>",
                TestSite.Page<Examinations_examschedulebyrollno>("12A02").GetStudentExamSchedule(1));
        }

        [Fact]
        public void ApplicationFormListsTheoriesThenLabs()
        {
            string form = TestSite.Page<Examinations_examapplication>("admin").GetSubjects(1, 1, 1, "R09");
            Assert.Contains("03. </td><td><input type='checkbox' style='border-width:1;border-color:Black'/></td><td align='left'>CS103</td>", form);
            // Numbered 03 and 04 in order, with the lab entry marked "(Lab)" after the theory
            // subjects.
            Assert.Contains("04. </td><td><input type='checkbox' style='border-width:1;border-color:Black'/></td><td align='left'>CS104</td><td align='left'>C Programming Lab (Lab)", form);
        }
    }
}
