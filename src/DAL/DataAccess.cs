/*
 * Wraps one open PostgreSQL connection per instance, optionally with a transaction that every
 * command of that instance joins. Transactional callers create it with true, run Execute or Scalar
 * steps, call Commit and then dispose it. Disposing without Commit rolls back, so an early return
 * undoes the earlier writes. The static shortcuts open a connection, run one statement and close
 * it.
 */
using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    // Connection handling of the data layer: PostgreSQL through Npgsql on the connection string CAPCon.
    // Values are passed as parameters @p0, @p1, ... in the order given; a char is sent as text.
    public sealed class DataAccess : IDisposable
    {
        readonly NpgsqlConnection connection;
        NpgsqlTransaction transaction;

        public DataAccess(bool inTransaction = false)
        {
            connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            if (inTransaction)
                transaction = connection.BeginTransaction();
        }

        // CAP_CONNECTION_STRING, when set, points the site or the tests at another database of this machine.
        public static string ConnectionString
        {
            get { return Environment.GetEnvironmentVariable("CAP_CONNECTION_STRING") ?? ConfigurationManager.ConnectionStrings["CAPCon"].ConnectionString; }
        }

        NpgsqlCommand Command(string sql, object[] args)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection, transaction);
            for (int i = 0; i < args.Length; i++)
                command.Parameters.AddWithValue("p" + i, args[i] == null ? DBNull.Value : args[i] is char ? args[i].ToString() : args[i]);
            return command;
        }

        public DataSet DataSet(string sql, params object[] args)
        {
            DataSet ds = new DataSet();
            // The adapter fills one table per result set, so SQL made of two semicolon-separated
            // SELECTs yields Tables[0] and Tables[1].
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(Command(sql, args)))
                adapter.Fill(ds);
            return ds;
        }

        public DataTable Table(string sql, params object[] args)
        {
            return DataSet(sql, args).Tables[0];
        }

        public int Execute(string sql, params object[] args)
        {
            using (NpgsqlCommand command = Command(sql, args))
                return command.ExecuteNonQuery();
        }

        public object Scalar(string sql, params object[] args)
        {
            using (NpgsqlCommand command = Command(sql, args))
                return command.ExecuteScalar();
        }

        public void Commit()
        {
            transaction.Commit();
            // Cleared so that Dispose does not roll back a committed transaction.
            transaction = null;
        }

        public void Dispose()
        {
            if (transaction != null)
                transaction.Rollback();
            connection.Dispose();
        }

        // One-statement shortcuts, each on a connection of its own.
        public static DataSet GetDataSet(string sql, params object[] args)
        {
            using (DataAccess db = new DataAccess())
                return db.DataSet(sql, args);
        }

        public static DataTable GetTable(string sql, params object[] args)
        {
            using (DataAccess db = new DataAccess())
                return db.Table(sql, args);
        }

        public static int Run(string sql, params object[] args)
        {
            using (DataAccess db = new DataAccess())
                return db.Execute(sql, args);
        }

        public static object GetScalar(string sql, params object[] args)
        {
            using (DataAccess db = new DataAccess())
                return db.Scalar(sql, args);
        }
    }
}
