// Replacement for the maker's CMN/sql record layer (not available): the connection side of `sql`.
// Only what the RemoteServer code calls; real SQL through MySqlConnector.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using MySqlConnector;

namespace sql
{
    /// <summary>One database: Open hands out its connection, opened (again) when needed.</summary>
    public class database
    {
        IDbConnection conn_;

        internal database(string connectionString) { ConnectionString = connectionString; }

        internal string ConnectionString { get; }

        public IDbConnection Open
        {
            get
            {
                if (conn_ == null) conn_ = new MySqlConnection(ConnectionString);
                if (conn_.State != ConnectionState.Open) { conn_.Close(); conn_.Open(); }
                return conn_;
            }
        }

        /// <summary>A command for sql on conn; the fields of values (may be null) become its parameters.</summary>
        public static IDbCommand Select(IDbConnection conn, string sql, IRecord values)
        {
            var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            if (values != null)
                foreach (var field in values.Fields) AddParam(cmd, field.Key, field.Value);
            return cmd;
        }

        /// <summary>name without '@' (MySqlConnector matches @name and name alike).</summary>
        public static void AddParam(IDbCommand cmd, string name, object value)
        {
            var p = cmd.CreateParameter();
            p.ParameterName = name;
            p.Value = value ?? DBNull.Value;
            cmd.Parameters.Add(p);
        }
    }

    public class MySqlDatabase : database
    {
        public MySqlDatabase(string machine, string database, string user, string password)
            : base(new MySqlConnectionStringBuilder { Server = machine, Port = 3306, Database = database, UserID = user, Password = password }.ConnectionString)
        {
        }
    }

    public static class select
    {
        /// <summary>Reads the rows of cmd into new records (column → value); false with the message on error.</summary>
        public static bool LoadRecords<T>(IDbCommand cmd, List<T> target, ref string error) where T : IRecord, new()
        {
            try
            {
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                    {
                        var record = new T();
                        for (var i = 0; i < reader.FieldCount; i++)
                            record.Fields[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        target.Add(record);
                    }
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }
    }

    public static class DB
    {
        public static IDbTransaction BeginTransaction(IDbConnection conn) => conn.BeginTransaction();

        internal static IDictionary<string, object> NewFields() => new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal static string GetString(IRecord record, string field)
        {
            object value;
            return record.Fields.TryGetValue(field, out value) && value != null ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
        }

        /// <summary>Insert into table when the record's id is 0 or absent (the new id is written back), else update by id.</summary>
        internal static bool Save(IRecord record, string table, IDbConnection conn, IDbTransaction tran, ref string error)
        {
            try
            {
                object id;
                record.Fields.TryGetValue("id", out id);
                var insert = id == null || Convert.ToInt64(id) == 0;
                var columns = record.Fields.Keys.Where(c => !c.Equals("id", StringComparison.OrdinalIgnoreCase)).ToList();
                var sql = insert
                    ? string.Format("insert into {0} ({1}) values ({2})", table, string.Join(",", columns), string.Join(",", columns.Select(c => "@" + c)))
                    : string.Format("update {0} set {1} where id=@id", table, string.Join(",", columns.Select(c => c + "=@" + c)));

                using (var cmd = database.Select(conn, sql, record))
                {
                    cmd.Transaction = tran;
                    cmd.ExecuteNonQuery();
                    if (insert) record.Fields["id"] = ((MySqlCommand)cmd).LastInsertedId;
                }
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }
    }
}
