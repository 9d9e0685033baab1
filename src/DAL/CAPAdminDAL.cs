using System;
using System.Data;

namespace NsCAPDAL
{
    // Data layer of the examinations module: one partial file per area, each with only the members its pages call.
    public partial class CAPAdminDAL
    {
        public DataTable GetExamNames()
        {
            return DataAccess.GetTable("SELECT SerialNo, ExamName, ExamType FROM tblExamNames ORDER BY SerialNo");
        }

        // serialNo 0 adds a name, any other value edits that row.
        public string SaveExamName(int serialNo, string examName, char examType)
        {
            if (serialNo == 0)
                DataAccess.Run("INSERT INTO tblExamNames (ExamName, ExamType) VALUES (@p0, @p1)", examName, examType);
            else
                DataAccess.Run("UPDATE tblExamNames SET ExamName = @p0, ExamType = @p1 WHERE SerialNo = @p2", examName, examType, serialNo);
            return "Exam name saved successfully";
        }

        public string DeleteExamName(int serialNo)
        {
            DataAccess.Run("DELETE FROM tblExamNames WHERE SerialNo = @p0", serialNo);
            return "Exam name deleted successfully";
        }
    }
}
