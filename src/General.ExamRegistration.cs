/*
 * Builds the HTML of an examination fee receipt from one grouped query over a registration, its
 * semesters and their subjects. It also gives image paths relative to the examination pages. The
 * receipt has one line per semester and exam type. The heading fields are read from the first
 * result row, and the amounts are summed over all rows.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using NsCAPDAL;

public partial class General
{
    // Path of an image of the site, relative to the pages under ~/Examinations/.
    public static string GetImagePath(string folder, string fileName)
    {
        // For folder "images" and file "logo.png" this gives "../images/logo.png". Nothing is
        // trimmed, so a folder that ends in "/" gives a double slash.
        return "../" + folder + "/" + fileName;
    }

    // The fee receipt numbered receiptNo: the student, each semester paid for with its subjects and fee, the late
    // fees and the total in words. The pages ask for the 'S' (semester-wise) form; no other form is kept.
    public static string GenerateExamFeeReceipt(int receiptNo, char receiptType)
    {
        // Returns one row per semester and exam type of the receipt. The LEFT JOINs keep a
        // semester that has no subjects, and its Subjects value is then null. string_agg lists the
        // subject codes sorted and comma-separated. Rows are ordered by exam type, then by
        // semester number.
        DataTable dt = DataAccess.GetTable("SELECT to_char(r.RegDate, 'DD/MM/YYYY') AS RegDate, s.RollNo, s.StudentName, b.BranchName, m.SemesterName,"
            + " rs.ExamType, rs.Amount, rs.FineAmount, string_agg(sb.SubjectCode, ', ' ORDER BY sb.SubjectCode) AS Subjects"
            + " FROM tblExamRegistrations r JOIN tblStudents s ON s.StudentId = r.StudentId JOIN tblBranches b ON b.BranchId = r.BranchId"
            + " JOIN tblExamRegistrationSemesters rs ON rs.DayReceiptNo = r.DayReceiptNo JOIN tblSemesters m ON m.SemesterId = rs.SemesterId"
            + " LEFT JOIN tblExamRegistrationSubjects es ON es.DayReceiptNo = rs.DayReceiptNo AND es.SemesterId = rs.SemesterId"
            + " LEFT JOIN tblSubjects sb ON sb.SubjectId = es.SubjectId WHERE r.DayReceiptNo = @p0"
            + " GROUP BY r.RegDate, s.RollNo, s.StudentName, b.BranchName, m.SemesterNo, m.SemesterName, rs.ExamType, rs.Amount, rs.FineAmount"
            + " ORDER BY rs.ExamType, m.SemesterNo", receiptNo);
        // An empty result means there is no registration with this number, or one with no semester
        // rows, because that join is inner. A short message is returned in place of the table.
        if (dt.Rows.Count == 0)
            return "<span class='style24'>No receipt " + receiptNo + "</span>";
        // Date, roll number, name and branch are printed once, taken from the first row.
        DataRow head = dt.Rows[0];
        StringBuilder sb = new StringBuilder("<table style='width:145mm' cellspacing='0' cellpadding='2' class='reportTable'>");
        sb.Append("<tr><td colspan='3'>" + ReportHead("EXAMINATION FEE RECEIPT") + "<hr class='hrdotted'/></td></tr>");
        sb.Append("<tr align='left'><td class='reportHeading2'>No : " + receiptNo + "</td><td colspan='2' align='right' class='reportHeading2'>Date : " + head["RegDate"] + "</td></tr>");
        sb.Append("<tr align='left'><td class='reportHeading2' colspan='3'>Roll.No : " + HttpUtility.HtmlEncode(head["RollNo"].ToString())
            + " &nbsp; Name : " + HttpUtility.HtmlEncode(head["StudentName"].ToString()) + " &nbsp; Branch : " + HttpUtility.HtmlEncode(head["BranchName"].ToString()) + "</td></tr>");
        sb.Append("<tr class='reportHeading2'><td style='width:8%'>Sl.No</td><td align='left'>Particulars</td><td align='right' style='width:15%'>Amount</td></tr>");
        double total = 0, fine = 0;
        // Sl.No counts from 1 in query order, so lines are grouped by exam type.
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow dr = dt.Rows[i];
            // The whole particulars text, subject list included, is HTML-encoded at once. A null
            // Subjects adds nothing, leaving empty parentheses after the exam type.
            sb.Append("<tr class='reportData2'><td>" + (i + 1) + "</td><td align='left'>" + HttpUtility.HtmlEncode(dr["SemesterName"] + (dr["ExamType"].ToString() == "S" ? " Supplementary" : " Regular")
                + " (" + dr["Subjects"] + ")") + "</td><td align='right'>" + string.Format("{0:0.00}", dr["Amount"]) + "</td></tr>");
            total += Convert.ToDouble(dr["Amount"]);
            fine += Convert.ToDouble(dr["FineAmount"]);
        }
        sb.Append("<tr class='reportHeading2'><td colspan='2' align='right'>Total</td><td align='right'>" + string.Format("{0:0.00}", total) + "</td></tr>");
        // The late-fee and grand-total lines appear only when the fines add up to more than zero.
        // For example, fees of 500 and 300 with fines of 0 and 50 give Total 800.00, Late Fee
        // 50.00 and Grand Total 850.00.
        if (fine > 0)
            sb.Append("<tr class='reportData2'><td colspan='2' align='right'>Late Fee</td><td align='right'>" + string.Format("{0:0.00}", fine) + "</td></tr>"
                + "<tr class='reportHeading2'><td colspan='2' align='right'>Grand Total</td><td align='right'>" + string.Format("{0:0.00}", total + fine) + "</td></tr>");
        // The amount in words is always total plus fine, so without a fine it matches the Total
        // line.
        sb.Append("<tr class='reportHeading2'><td colspan='3' align='left'>In words (" + new AmountInWords.AmountInWords().ConvertIntoWords(Convert.ToDecimal(total + fine)) + ")</td></tr>");
        sb.Append("</table>");
        return sb.ToString();
    }
}
