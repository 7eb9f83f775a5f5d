// Replacement for the maker's DBMapper library (not available): the SQL engine behind the facades.
// Real MySQL (MariaDB) through MySqlConnector; rows are bound to properties by mapped column name.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DBMapper.Service;

namespace DBMapper
{
    internal static class Db
    {
        /// <summary>Transactions opened by Transactor/TransactorWC, used by commands on their connection.</summary>
        internal static readonly Dictionary<IDbConnection, IDbTransaction> Ambient = new Dictionary<IDbConnection, IDbTransaction>();

        internal static BaseMap MapOf(Type type)
        {
            try { return BaseMap.For(type); }
            catch (InvalidOperationException) { return null; }
        }

        static BaseMap Map<T>() => BaseMap.For(typeof(T));

        static string Table<T>(SQLQuery<T> query = null) => query?.FromTable ?? Map<T>().SqlTable;

        static string Quote(ColumnMap c) => "`" + c.Name + "`";

        /// <summary>The given connection, or the default one; opened if closed.</summary>
        internal static IDbConnection Open(IDbConnection conn)
        {
            if (conn == null)
            {
                if (Connector.Default == null) throw new InvalidOperationException("No default connection");
                conn = Connector.Default.Connection;
            }
            if (conn.State != ConnectionState.Open) conn.Open();
            return conn;
        }

        internal static IDbCommand Command(IDbConnection conn, IDbTransaction tran, string sql, IList<object> values = null)
        {
            conn = Open(conn);
            var cmd = conn.CreateCommand();
            IDbTransaction ambient;
            cmd.Transaction = tran ?? (Ambient.TryGetValue(conn, out ambient) ? ambient : null);
            cmd.CommandText = sql;
            for (int i = 0; values != null && i < values.Count; i++)
            {
                var p = cmd.CreateParameter();
                p.ParameterName = "@p" + i;
                p.Value = values[i] ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        internal static object ToDb(object value)
        {
            if (value != null && value.GetType().IsEnum) return Convert.ToInt64(value);
            return value;
        }

        internal static object FromDb(object value, Type type)
        {
            if (value == null || value is DBNull) return null;
            var t = Nullable.GetUnderlyingType(type) ?? type;
            if (t.IsInstanceOfType(value)) return value;
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (t == typeof(bool)) return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            if (t == typeof(TimeSpan) && value is DateTime d) return d.TimeOfDay;
            return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
        }

        /// <summary>Reads the command's rows into new T's: mapped column names first, else property names.</summary>
        internal static List<T> Read<T>(IDbCommand cmd)
        {
            var map = MapOf(typeof(T));
            var result = new List<T>();
            using (var reader = cmd.ExecuteReader())
            {
                var setters = new PropertyInfo[reader.FieldCount];
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    var name = reader.GetName(i);
                    setters[i] = map?.Find(name)?.Property ??
                                 typeof(T).GetProperties().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase) &&
                                                                              p.GetSetMethod() != null && BaseMap.IsScalar(p.PropertyType));
                }
                while (reader.Read())
                {
                    var item = Activator.CreateInstance<T>();
                    for (int i = 0; i < setters.Length; i++)
                        if (setters[i] != null && !reader.IsDBNull(i))
                            setters[i].SetValue(item, FromDb(reader.GetValue(i), setters[i].PropertyType));
                    result.Add(item);
                }
            }
            return result;
        }

        static IEnumerable<ColumnMap> Selected<T>(LambdaExpression[] columns) =>
            columns.SelectMany(BaseMap.Members).Select(p => Map<T>().ForProperty(p) ?? new ColumnMap { Property = p, Name = p.Name });

        internal static List<T> List<T>(IDbConnection conn, SQLQuery<T> query, LambdaExpression[] columns)
        {
            query = query ?? new SQLQuery<T>();
            var select = columns != null && columns.Length > 0 ? string.Join(", ", Selected<T>(columns).Select(Quote)) : "*";
            var sql = "SELECT " + select + " FROM " + Table(query) + query.WhereClause;
            using (var cmd = Command(conn, null, sql, query.Values))
                return Read<T>(cmd);
        }

        static object Value(ColumnMap c, object item) => ToDb(c.Property.GetValue(item));

        static bool IsNew(ColumnMap key, object item) => Convert.ToInt64(key.Property.GetValue(item)) <= 0;

        static ColumnMap Key<T>()
        {
            var key = Map<T>().Key;
            if (key == null) throw new InvalidOperationException(typeof(T).Name + " has no identity");
            return key;
        }

        static int Execute(IDbConnection conn, IDbTransaction tran, string sql, IList<object> values)
        {
            using (var cmd = Command(conn, tran, sql, values))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>Inserts when the identity is not set (and writes the new id back), else updates by identity.</summary>
        internal static void Save<T>(IDbConnection conn, IDbTransaction tran, T item)
        {
            var key = Key<T>();
            var columns = Map<T>().Columns.Where(c => c != key && !c.IsGenerated).ToList();
            if (!IsNew(key, item))
            {
                Update(conn, tran, item, columns);
                return;
            }
            Execute(conn, tran, "INSERT INTO " + Table<T>() + " (" + string.Join(", ", columns.Select(Quote)) + ") VALUES (" +
                                string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")", columns.Select(c => Value(c, item)).ToList());
            using (var cmd = Command(conn, tran, "SELECT LAST_INSERT_ID()"))
                key.Property.SetValue(item, FromDb(cmd.ExecuteScalar(), key.Property.PropertyType));
        }

        internal static void Update<T>(IDbConnection conn, IDbTransaction tran, T item, IEnumerable<ColumnMap> columns)
        {
            var key = Key<T>();
            var list = columns.ToList();
            Execute(conn, tran, "UPDATE " + Table<T>() + " SET " + string.Join(", ", list.Select((c, i) => Quote(c) + " = @p" + i)) +
                                " WHERE " + Quote(key) + " = @p" + list.Count, list.Select(c => Value(c, item)).Concat(new[] { Value(key, item) }).ToList());
        }

        internal static void Update<T>(IDbConnection conn, IDbTransaction tran, T item, LambdaExpression[] columns) =>
            Update(conn, tran, item, Selected<T>(columns));

        internal static void Delete<T>(IDbConnection conn, IDbTransaction tran, T item)
        {
            var key = Key<T>();
            Execute(conn, tran, "DELETE FROM " + Table<T>() + " WHERE " + Quote(key) + " = @p0", new[] { Value(key, item) });
        }

        internal static void Delete<T>(IDbConnection conn, IDbTransaction tran, SQLQuery<T> query) =>
            Execute(conn, tran, "DELETE FROM " + Table(query) + query.WhereClause, query.Values);

        /// <summary>INSERT ... ON DUPLICATE KEY UPDATE, in batches (each reported to done); ids are written where set, not read back.</summary>
        internal static void Upsert<T>(IDbConnection conn, IDbTransaction tran, List<T> items, int? batchSize, LambdaExpression[] updateColumns,
                                       Action<int> done = null)
        {
            var key = Map<T>().Key;
            var columns = Map<T>().Columns.Where(c => !c.IsGenerated).ToList();
            var update = updateColumns != null && updateColumns.Length > 0 ? Selected<T>(updateColumns).ToList() : columns.Where(c => c != key).ToList();
            int size = batchSize > 0 ? batchSize.Value : Math.Max(items.Count, 1);
            for (int start = 0; start < items.Count; start += size)
            {
                var batch = items.Skip(start).Take(size).ToList();
                var values = new List<object>();
                var rows = batch.Select(item => "(" + string.Join(", ", columns.Select(c =>
                {
                    values.Add(c == key && IsNew(key, item) ? null : Value(c, item));
                    return "@p" + (values.Count - 1);
                })) + ")");
                Execute(conn, tran, "INSERT INTO " + Table<T>() + " (" + string.Join(", ", columns.Select(Quote)) + ") VALUES " + string.Join(", ", rows) +
                                    " ON DUPLICATE KEY UPDATE " + string.Join(", ", update.Select(c => Quote(c) + " = VALUES(" + Quote(c) + ")")), values);
                done?.Invoke(start + batch.Count);
            }
        }
    }
}
