/*
 * Tests the exam names page as "admin" on a reset database: listing, adding, editing and deleting
 * a name with its one-character type, and how a name is escaped in its edit link.
 */
using System.Data;
using NsCAPDAL;
using Xunit;

namespace CAP.Tests
{
    public class ExamNamesTests
    {
        public ExamNamesTests()
        {
            TestSite.ResetDatabase();
        }

        static Examinations_examnames Page()
        {
            return TestSite.Page<Examinations_examnames>("admin");
        }

        [Fact]
        public void ListAddEditDelete()
        {
            Examinations_examnames page = Page();
            Assert.Contains("Mid I", page.FillExamNames());

            // Serial number 0 adds a new name. The serial number the database gives it is then
            // read back to find its edit link.
            page.SaveExamName(0, "Semester Final", "O");
            DataRow added = new CAPAdminDAL().GetExamNames().Select("ExamName = 'Semester Final'")[0];
            int serialNo = (int)added["SerialNo"];
            Assert.Contains("_onEditClick(" + serialNo + ",'Semester Final','O')", page.FillExamNames());

            // A non-zero serial number updates that row in place, so the old name no longer
            // appears in the list.
            page.SaveExamName(serialNo, "Semester End", "D");
            string list = page.FillExamNames();
            Assert.Contains("_onEditClick(" + serialNo + ",'Semester End','D')", list);
            Assert.DoesNotContain("Semester Final", list);

            page.DeleteExamName(serialNo);
            Assert.DoesNotContain("Semester End", page.FillExamNames());
        }

        [Fact]
        public void ExamTypeMustBeOneCharacter()
        {
            // A two-character type throws FormatException, and nothing is saved.
            Assert.Throws<System.FormatException>(() => Page().SaveExamName(0, "Weekly Test", "DO"));
            Assert.DoesNotContain("Weekly Test", Page().FillExamNames());
        }

        [Fact]
        public void QuotesInANameAreEscapedForTheEditLink()
        {
            Page().SaveExamName(0, "Mid 'A'", "D");
            // The quote is backslash-escaped for the script string and then HTML-encoded as &#39;.
            Assert.Contains("Mid \\&#39;A\\&#39;", Page().FillExamNames());
        }
    }
}
