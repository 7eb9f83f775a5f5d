// Replacement for the maker's CMN/sql record layer (not available): the records of `sql`.
// A record holds its row as column → value (case-insensitive names).
using System.Collections.Generic;
using System.Data;

namespace sql
{
    public interface IRecord
    {
        IDictionary<string, object> Fields { get; }
    }

    public interface IRecordEqualer<T>
    {
        bool IsEqual(T a, T b);
    }

    public class DBRecord
    {
        /// <summary>A row of any table; DBSave writes it to DBTable.</summary>
        public class Item : IRecord
        {
            public static string DBTable { get; set; }

            public IDictionary<string, object> Fields { get; } = DB.NewFields();

            public string getString(string field) => DB.GetString(this, field);

            public bool DBSave(IDbConnection conn, IDbTransaction tran, ref string error) => DB.Save(this, DBTable, conn, tran, ref error);
        }
    }
}
