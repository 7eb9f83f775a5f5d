using System.Collections.Generic;

using MySqlConnector;

namespace TELBELIA.RemoteServer
{
    /// <summary>The remote database servers that Manager reaches, filled at start from the program's settings.</summary>
    public class Environment
    {
        public class DBServerInfo
        {
            public string Machine { get; set; }
            public string Database { get; set; }
            public string User { get; set; }
            public string Password { get; set; }
        }

        public enum ServerID
        {
            REMOTE69_64_72_45
        }

        public static Dictionary<ServerID, DBServerInfo> Servers { get; } = new Dictionary<ServerID, DBServerInfo>();

        /// <summary>Points REMOTE69_64_72_45 at the server of connectionString (here this machine's MariaDB); port 3306.</summary>
        public static void Configure(string connectionString)
        {
            var cs = new MySqlConnectionStringBuilder(connectionString);
            Servers[ServerID.REMOTE69_64_72_45] = new DBServerInfo { Machine = cs.Server, Database = cs.Database, User = cs.UserID, Password = cs.Password };
        }
    }
}
