/*
 * Reshapes the external marks of a class so that each student's marks read across one row with one
 * column per subject. The subject columns are built first from the distinct subjects of the marks
 * table, and then each student's mark rows fill two pivot tables that share those columns.
 */
using System;
using System.Data;
using NsCAPDAL;

namespace NsCAPFunctionality
{
    // The external marks in the older layout: one column per subject, named "<code>_<subject id>".
    public class CAPOldData
    {
        // Table 0 the students; table 1 two rows per student, ExamType E (external marks, NULL when absent) and
        // I (internal marks); table 2 one row per student, "1" passed or "0" failed per subject.
        public DataSet GetExternalMarks(int courseId, int branchId, int marksSemester, int semesterId, int sectionId)
        {
            DataSet marks = new CAPAdminDAL().GetExternalMarks(courseId, branchId, marksSemester, semesterId, sectionId);
            DataTable byExam = new DataTable(), results = new DataTable();
            byExam.Columns.Add("StudentId", typeof(int));
            byExam.Columns.Add("ExamType", typeof(string));
            results.Columns.Add("StudentId", typeof(int));
            // Each distinct SubjectId and SubjectCode pair gives one column, e.g. code CS101 and
            // id 7 give CS101_7; a subject a student has no row for stays DBNull for him.
            foreach (DataRow mark in marks.Tables[1].DefaultView.ToTable(true, "SubjectId", "SubjectCode").Rows)
            {
                string column = mark["SubjectCode"] + "_" + mark["SubjectId"];
                byExam.Columns.Add(column, typeof(int));
                results.Columns.Add(column, typeof(string));
            }
            foreach (DataRow student in marks.Tables[0].Rows)
            {
                DataRow[] rows = marks.Tables[1].Select("StudentId=" + student["StudentId"]);
                // A student with no mark rows gets no row in tables 1 and 2 but stays in table 0.
                if (rows.Length == 0)
                    continue;
                DataRow external = byExam.Rows.Add(student["StudentId"], "E"), internals = byExam.Rows.Add(student["StudentId"], "I");
                DataRow result = results.Rows.Add(student["StudentId"]);
                foreach (DataRow mark in rows)
                {
                    string column = mark["SubjectCode"] + "_" + mark["SubjectId"];
                    // Negative marks are codes rather than scores, so they become DBNull like a
                    // missing mark.
                    external[column] = mark["EMarks"] != DBNull.Value && Convert.ToInt32(mark["EMarks"]) >= 0 ? mark["EMarks"] : DBNull.Value;
                    internals[column] = mark["IMarks"] != DBNull.Value && Convert.ToInt32(mark["IMarks"]) >= 0 ? mark["IMarks"] : DBNull.Value;
                    // Any Result other than F, null included, counts as passed.
                    result[column] = mark["Result"].ToString() == "F" ? "0" : "1";
                }
            }
            DataSet ds = new DataSet();
            // Copied because a DataTable can belong to only one DataSet.
            ds.Tables.Add(marks.Tables[0].Copy());
            ds.Tables.Add(byExam);
            ds.Tables.Add(results);
            return ds;
        }
    }
}
