// Replacement for the maker's DBMapper library (not available): connections, transactions, raw commands.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using MySqlConnector;

namespace DBMapper.Service
{
    public interface IConnector
    {
        IDbConnection Connection { get; }
    }

    /// <summary>One open MySQL connection per connection string; Default is the program's implicit connection.</summary>
    public class Connector : IConnector
    {
        public static IConnector Default { get; set; }

        readonly string connectionString_;
        MySqlConnection connection_;

        public Connector(string connectionString) { connectionString_ = connectionString; }

        public IDbConnection Connection
        {
            get
            {
                if (connection_ == null) connection_ = new MySqlConnection(connectionString_);
                if (connection_.State == ConnectionState.Broken) connection_.Close();
                if (connection_.State != ConnectionState.Open) connection_.Open();
                return connection_;
            }
        }
    }

    public static class TransactorWC
    {
        public delegate void InTranProcess(IDbConnection conn, IDbTransaction tran);

        public static bool Run(IDbConnection conn, InTranProcess process)
        {
            string error;
            return Run(conn, process, out error);
        }

        /// <summary>Runs the process in a transaction on conn: commits, or rolls back and hands back the error.</summary>
        public static bool Run(IDbConnection conn, InTranProcess process, out string error)
        {
            error = string.Empty;
            conn = Db.Open(conn);
            IDbTransaction outer;
            if (Db.Ambient.TryGetValue(conn, out outer))
            {
                process(conn, outer);
                return true;
            }
            var tran = conn.BeginTransaction();
            Db.Ambient[conn] = tran;
            try
            {
                process(conn, tran);
                tran.Commit();
                return true;
            }
            catch (Exception e)
            {
                tran.Rollback();
                error = e.Message;
                return false;
            }
            finally
            {
                Db.Ambient.Remove(conn);
            }
        }
    }

    /// <summary>A transaction on the default connection, used by the facades called inside it.</summary>
    public static class Transactor
    {
        public static bool Run(Action action, out string error) =>
            TransactorWC.Run(null, (c, t) => action(), out error);
    }

    /// <summary>Writes on an explicit connection and transaction.</summary>
    public static class SaverWC
    {
        public static void Update<T>(T item, IDbConnection conn, IDbTransaction tran, params Expression<Func<T, object>>[] columns) =>
            Db.Update(conn, tran, item, columns);

        /// <summary>INSERT ... ON DUPLICATE KEY UPDATE of the given columns, in batches, showing the progress.</summary>
        public static void FastInsertOnDuplicateUpdate<T>(List<T> items, IDbConnection conn, IDbTransaction tran, int? batchSize,
                                                          Utils.IProgressForm progress, params Expression<Func<T, object>>[] updateColumns)
        {
            progress?.Range(0, items.Count);
            Db.Upsert(conn, tran, items, batchSize, updateColumns, done => progress?.Progress(done));
        }

        /// <summary>Saves the item in a transaction of its own.</summary>
        public static void SaveInTransaction<T>(T item, IDbConnection conn)
        {
            string error;
            if (!TransactorWC.Run(conn, (c, t) => Db.Save(c, t, item), out error))
                throw new InvalidOperationException(error);
        }
    }

    /// <summary>Raw SQL on the default connection.</summary>
    public class SQLCommand
    {
        readonly string sql_;
        public SQLCommand(string sql) { sql_ = sql; }
        public IDbCommand CreateCommand() => Db.Command(null, null, sql_);
    }

    public static class Loader
    {
        public static List<T> LoadColumn<T>(IDbCommand cmd, string column)
        {
            if (cmd.Connection.State != ConnectionState.Open) cmd.Connection.Open();
            var result = new List<T>();
            using (var reader = cmd.ExecuteReader())
                while (reader.Read())
                    result.Add((T)Db.FromDb(reader[column], typeof(T)));
            return result;
        }
    }
}

namespace DBMapper.Service.Handpunch { internal static class Namespace { } }
