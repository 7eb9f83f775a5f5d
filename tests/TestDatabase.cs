using System.Data;
using DBMapper.Service;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TELBELIA.Tests
{
    /// <summary>The department's database on this machine's MariaDB, loaded from db/, as the program's default connection.</summary>
    static class TestDatabase
    {
        public const string Local = "Server=127.0.0.1;Port=3306;User Id=telbelia;Password=telbelia;Database=telbelia_dep1";

        static Connector connector_;

        public static IDbConnection Connection
        {
            get
            {
                if (connector_ == null) Connector.Default = connector_ = new Connector(Local);
                return connector_.Connection;
            }
        }

        public static int Execute(string sql)
        {
            using (var cmd = Connection.CreateCommand())
            {
                cmd.CommandText = sql;
                return cmd.ExecuteNonQuery();
            }
        }

        public static long Count(string sql)
        {
            using (var cmd = Connection.CreateCommand())
            {
                cmd.CommandText = sql;
                return System.Convert.ToInt64(cmd.ExecuteScalar());
            }
        }
    }
}
