// Replacement for the maker's CMN/sql record layer (not available): `CMN`, the default local
// connection and the typed record base. Only what the RemoteServer code calls.
using System;
using System.Collections.Generic;
using System.Data;
using sql;

namespace CMN
{
    public static class Adapt
    {
        static database db_;

        /// <summary>The local database; the program sets it at its start.</summary>
        public static string ConnectionString
        {
            get { return db_?.ConnectionString; }
            set { db_ = new database(value); }
        }

        /// <summary>The default local connection, open.</summary>
        public static IDbConnection Open
        {
            get
            {
                if (db_ == null) throw new InvalidOperationException("CMN.Adapt.ConnectionString is not set");
                return db_.Open;
            }
        }
    }

    /// <summary>A typed record; DBCreate inserts it into DBTable (by default the type's name).</summary>
    public class DBItem<T> : IRecord
    {
        public static string DBTable { get; set; } = typeof(T).Name;

        public IDictionary<string, object> Fields { get; } = DB.NewFields();

        public int Id
        {
            get { return getInt("id"); }
            set { Fields["id"] = value; }
        }

        public int getInt(string field)
        {
            object value;
            return Fields.TryGetValue(field, out value) && value != null ? Convert.ToInt32(value) : 0;
        }

        public string getString(string field) => DB.GetString(this, field);

        public bool DBCreate(IDbConnection conn, IDbTransaction tran, ref string error)
        {
            Id = 0;
            return DB.Save(this, DBTable, conn, tran, ref error);
        }
    }
}
