/*
 * Exercises the exam cell's accounts pages through their page methods, signed in as "admin":
 * expenditure vouchers, grants, the grant and expenditure reports, and the conversion of rupee
 * amounts into words. Each test starts from a freshly reset database, so the voucher and receipt
 * numbers it expects, such as 4 for the first new entry, follow from the rows the reset leaves.
 * Results are HTML strings, checked by fragments they must or must not contain.
 */
using System.Data;
using System.Linq;
using System.Web;
using Npgsql;
using NsCAPDAL;
using Xunit;

namespace CAP.Tests
{
    public class ExamCellAccountsTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so this reset runs before each test and no
        /// test sees rows written by another.
        /// </summary>
        public ExamCellAccountsTests()
        {
            TestSite.ResetDatabase();
        }

        /// <summary>
        /// Builds a page of type T carrying the session of the user "admin".
        /// </summary>
        static T Page<T>() where T : new()
        {
            return TestSite.Page<T>("admin");
        }

        [Fact]
        public void ExpenditureVoucherNamesTheBankAndTheAmountInWords()
        {
            // Mode "DD" with bank 2 and branch "Koti" makes the voucher name the bank with the
            // branch in brackets. 125430 is written in the Indian system as 1,25,430: One Lakh,
            // Twenty Five Thousand, Four Hundred Thirty.
            string voucher = Page<ExamExpenditures>().saveExamExpenditure(125430, "12/04/2014", "DD", 2, "77881", "Koti", "11/04/2014", "Printing", "Vijaya Press", "U");
            Assert.Contains("No : 4 ", voucher);
            Assert.Contains("drawn on <b>Andhra Bank(Koti)", voucher);
            Assert.Contains("Rupees One Lakh Twenty Five Thousand Four Hundred Thirty Only", voucher);
        }

        [Fact]
        public void CashNeedsNoDraftDate()
        {
            // Cash ("CA") is saved with bank -1 and empty draft number, branch and date. The
            // expenditure still returns a voucher, while the grant save returns an empty string.
            Assert.Contains("by Cash", Page<ExamExpenditures>().saveExamExpenditure(900, "15/04/2014", "CA", -1, "", "", "", "Tea", "Canteen", "C"));
            Assert.Equal("", Page<ExamGrants>().saveExamGrants(900, "15/04/2014", "CA", -1, "", "", "", "Fee share", "C"));
        }

        [Fact]
        public void ExpenditureReportByDatesAndSource()
        {
            ExamExpendituresReport page = Page<ExamExpendituresReport>();
            // "B" asks for both sources and only then adds the Grant Type column. The college-only
            // report "C" leaves out rows of the other source, such as Sri Sai Printers.
            string both = page.ShowExamExpenditureReport("10/03/2014", "18/03/2014", "B");
            Assert.Contains("Grant Type", both);
            Assert.Contains(">16,500.00<", both);
            string college = page.ShowExamExpenditureReport("01/03/2014", "30/04/2014", "C");
            Assert.DoesNotContain("Grant Type", college);
            Assert.Contains("Vijaya Press", college);
            Assert.DoesNotContain("Sri Sai Printers", college);
            // A range with no entries answers "No data found" rather than an empty table.
            Assert.Contains("No data found", page.ShowExamExpenditureReport("01/01/2010", "31/12/2010", "B"));
        }

        [Fact]
        public void GrantIsSavedAndListed()
        {
            ExamGrants page = Page<ExamGrants>();
            Assert.Equal("", page.saveExamGrants(30000, "20/04/2014", "CH", 2, "4411", "Koti", "19/04/2014", "Lab exam share", "C"));
            string list = page.FillExamGrants();
            // Amounts are grouped in the Indian manner (30,000.00), and the mode code "CH" is
            // shown as Cheque.
            Assert.Contains("<td>4</td><td>20/04/2014</td><td>College</td><td align='right'>30,000.00</td><td>Cheque</td><td>Andhra Bank</td>", list);
            Assert.Contains("Exam conduct grant", list);
        }

        [Fact]
        public void OldGrantsPagePrintsTheReceiptAndItsGridListsTheGrant()
        {
            // The older grants page returns a printed receipt for the saved grant, where the newer
            // page returns an empty string.
            string receipt = Page<ExamGrantsOld31July>().saveExamGrants(21000, "13/12/2014", "DD", 1, "990", "Abids", "01/12/2014", "Supplementary", "U");
            Assert.Contains("Receipt No : 4 ", receipt);
            Assert.Contains("University", receipt);
            Assert.Contains("Rupees Twenty One Thousand Only", receipt);
            Assert.Contains("drawn on <b>State Bank of India(Abids)", receipt);

            // The grid's SqlDataSource: stored procedure with the view's named parameters and defaults.
            DataTable grid = new DataTable();
            // Calls the grid's stored procedure directly, bypassing the page. The university list
            // then holds receipts 1, 3 and the new 4 in that order, and receipt 2 is not among
            // them.
            using (NpgsqlConnection connection = new NpgsqlConnection(DataAccess.ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand("uspGetExamGrants", connection) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.AddWithValue("ToDate", "0");
                command.Parameters.AddWithValue("FromDate", "01-01-1900");
                command.Parameters.AddWithValue("RecFrom", "U");
                connection.Open();
                grid.Load(command.ExecuteReader());
            }
            Assert.Equal(new object[] { 1, 3, 4 }, grid.Rows.Cast<DataRow>().Select(r => r["Receipt No"]).ToArray());
        }

        [Fact]
        public void GrantsReportByDatesAndSource()
        {
            ExamGrantsReport page = Page<ExamGrantsReport>();
            string both = page.ShowExamGrantsReport("01/03/2014", "05/03/2014", "B");
            Assert.Contains("Received From", both);
            Assert.Contains(">65,000.00<", both);
            string university = page.ShowExamGrantsReport("01/03/2014", "30/04/2014", "U");
            Assert.DoesNotContain("Received From", university);
            // 1,75,000.00 uses Indian grouping: a lakh group, then thousands, then hundreds.
            Assert.Contains(">1,75,000.00<", university);
        }

        [Theory]
        [InlineData(0, "Zero Only")]
        [InlineData(7, "Seven Only")]
        [InlineData(13, "Thirteen Only")]
        [InlineData(40, "Forty Only")]
        [InlineData(99, "Ninety Nine Only")]
        [InlineData(105, "One Hundred Five Only")]
        [InlineData(21015, "Twenty One Thousand Fifteen Only")]
        [InlineData(100000, "One Lakh Only")]
        [InlineData(9999999, "Ninety Nine Lakh Ninety Nine Thousand Nine Hundred Ninety Nine Only")]
        [InlineData(120000001, "Twelve Crore One Only")]
        public void AmountInIndianWords(int amount, string words)
        {
            // 0 gives "Zero Only". 120000001 is 12 crore and 1, so its empty lakh, thousand and
            // hundred groups are left out: "Twelve Crore One Only".
            Assert.Equal(words, new AmountInWords.AmountInWords().ConvertIntoWords(amount));
        }
    }
}
