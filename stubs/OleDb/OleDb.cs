// Stand-in for the OLE DB (Jet) classes that the pages use to read an uploaded .xls sheet: Jet is Windows-only.
// Compiled into CAP.dll, so these types are used instead of the framework's own of the same name. It reads the
// file named by "data source=" with ExcelDataReader; "Select * From [Sheet$]" gives the sheet's rows, the first row
// naming the columns (HDR=YES), every value as text (ImportMixedTypes=Text), dates as dd/MM/yyyy; empty rows are skipped.
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; private set; }

        internal string FilePath
        {
            get { return Regex.Match(ConnectionString, @"data source=([^;]+)", RegexOptions.IgnoreCase).Groups[1].Value.Trim(); }
        }

        public void Open()
        {
            if (!File.Exists(FilePath))
                throw new InvalidOperationException("'" + FilePath + "' could not be found.");
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }

    public sealed class OleDbDataAdapter
    {
        readonly string sql;
        readonly OleDbConnection connection;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            sql = selectCommandText;
            connection = selectConnection;
        }

        public int Fill(DataSet dataSet)
        {
            DataTable table = new DataTable("Table");
            Fill(table);
            dataSet.Tables.Add(table);
            return table.Rows.Count;
        }

        public int Fill(DataTable table)
        {
            string sheet = Regex.Match(sql, @"\[(.*)\$\]").Groups[1].Value;
            using (FileStream stream = File.Open(connection.FilePath, FileMode.Open, FileAccess.Read))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                while (!string.Equals(reader.Name, sheet, StringComparison.OrdinalIgnoreCase))
                    if (!reader.NextResult())
                        throw new InvalidOperationException("The Microsoft Jet database engine could not find the object '" + sheet + "$'.");
                bool header = true;
                while (reader.Read())
                {
                    string[] values = new string[reader.FieldCount];
                    bool empty = true;
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = Text(reader.GetValue(i));
                        empty &= values[i] == "";
                    }
                    if (header)
                    {
                        for (int i = 0; i < values.Length; i++)
                            table.Columns.Add(values[i] == "" || table.Columns.Contains(values[i]) ? "F" + (i + 1) : values[i], typeof(string));
                        header = false;
                    }
                    else if (!empty)
                        table.Rows.Add(values);
                }
            }
            return table.Rows.Count;
        }

        static string Text(object value)
        {
            if (value is DateTime)
                return ((DateTime)value).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
        }
    }
}
