/*
 * Records the exam cell's expenditures and grants and reads them back for listings and date-range
 * reports. Each call opens its own connection through the DataAccess shortcuts, so an insert
 * commits at once. The inserts hand the new row's number back through a ref parameter and return
 * "", and a database failure surfaces as an Npgsql exception rather than as a message.
 */
using System;
using System.Data;

namespace NsCAPDAL
{
    // Exam cell accounts: banks, expenditures paid and grants received, with their reports.
    public class CAPStoresDAL
    {
        public DataTable GetBanks()
        {
            return DataAccess.GetTable("SELECT BankId, BankName FROM tblBanks ORDER BY BankName");
        }

        // "" when saved; expNo gets the voucher number.
        public string InsertExamExpenditureDetails(int amount, DateTime paidDate, string payMethod, int bankId, string ddNo, string branch, DateTime ddDate, string narration, string paidTo, string paidFrom, ref int expNo)
        {
            // RETURNING makes the insert yield the generated voucher number as a scalar; expNo is
            // assigned only after the insert succeeds, so after an exception it keeps the caller's
            // value.
            expNo = Convert.ToInt32(DataAccess.GetScalar("INSERT INTO tblExamExpenditures (Amount, PaidDate, PayMethod, BankId, DDNo, Branch, DDDate, Narration, PaidTo, PaidFrom)"
                + " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9) RETURNING ExpNo",
                amount, paidDate, payMethod, bankId, ddNo, branch, ddDate, narration, paidTo, paidFrom));
            return "";
        }

        // "" when saved; recNo gets the receipt number.
        public string InsertExamGrantsDetails(int amount, DateTime grantDate, string payMethod, int bankId, string ddNo, string branch, DateTime ddDate, string narration, string receivedFrom, ref int recNo)
        {
            // Same pattern as the expenditure insert, with the receipt number going to recNo.
            recNo = Convert.ToInt32(DataAccess.GetScalar("INSERT INTO tblExamGrants (Amount, GrantDate, PayMethod, BankId, DDNo, Branch, DDDate, Narration, ReceivedFrom)"
                + " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8) RETURNING RecNo",
                amount, grantDate, payMethod, bankId, ddNo, branch, ddDate, narration, receivedFrom));
            return "";
        }

        // Dates as yyyy-MM-dd; paidFrom 'B' takes both sources.
        public DataTable GetExamCellExpenditure(string fromDate, string toDate, char paidFrom)
        {
            // BETWEEN includes both end days. The char is sent as text, so 'U' lists only
            // university payments, 'B' lists every row, and any stored code but 'U' shows as
            // College.
            return DataAccess.GetTable("SELECT CASE e.PaidFrom WHEN 'U' THEN 'University' ELSE 'College' END AS GrantType, to_char(e.PaidDate, 'DD/MM/YYYY') AS PaidDate,"
                + " e.Amount, e.PaidTo, e.Narration AS Purpose FROM tblExamExpenditures e"
                + " WHERE e.PaidDate BETWEEN @p0::date AND @p1::date AND (@p2 = 'B' OR e.PaidFrom = @p2) ORDER BY e.PaidDate, e.ExpNo",
                fromDate, toDate, paidFrom);
        }

        public DataTable GetExamCellGrant()
        {
            // The left join keeps a grant whose BankId matches no bank, with a null BankName.
            return DataAccess.GetTable("SELECT g.RecNo, to_char(g.GrantDate, 'DD/MM/YYYY') AS GDate, CASE g.ReceivedFrom WHEN 'U' THEN 'University' ELSE 'College' END AS ReceivedFrom,"
                + " g.Amount, g.PayMethod, b.BankName, g.DDNo, g.Narration FROM tblExamGrants g LEFT JOIN tblBanks b ON b.BankId = g.BankId ORDER BY g.GrantDate, g.RecNo");
        }

        // Dates as yyyy-MM-dd; receivedFrom 'B' takes both sources.
        public DataTable GetExamCellGrant(string fromDate, string toDate, char receivedFrom)
        {
            return DataAccess.GetTable("SELECT CASE g.ReceivedFrom WHEN 'U' THEN 'University' ELSE 'College' END AS ReceivedFrom, to_char(g.GrantDate, 'DD/MM/YYYY') AS GDate, g.Amount"
                + " FROM tblExamGrants g WHERE g.GrantDate BETWEEN @p0::date AND @p1::date AND (@p2 = 'B' OR g.ReceivedFrom = @p2) ORDER BY g.GrantDate, g.RecNo",
                fromDate, toDate, receivedFrom);
        }
    }
}
