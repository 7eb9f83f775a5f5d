/*
 * Starts the program's department application service against two databases on the local server
 * and runs raw SQL through that service's local connection. Start registers the service as current
 * before initializing it, and Connection starts a default one when none is current. Tests share
 * that current service and the same database rows, so the assembly attribute makes them run one at
 * a time.
 */
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using TELBELIA.Persistence.Facade.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TELBELIA.Tests
{
    /// <summary>The databases on this machine's MariaDB, loaded from db/, joined the way the program's Main joins them.</summary>
    static class TestDatabase
    {
        public const string Local = "Server=127.0.0.1;Port=3306;User Id=telbelia;Password=telbelia;Database=telbelia_dep1";
        public const string Cloud = "Server=127.0.0.1;Port=3306;User Id=telbelia;Password=telbelia;Database=telbelia_global";

        /// <summary>The program's application service for a department, as current.</summary>
        public static DepartmentApplicationService Start(string department = "DEP1", string usersTable = "users")
        {
            var connections = new ConnectionStringSettingsCollection
            {
                new ConnectionStringSettings("Local", Local), new ConnectionStringSettings("Cloud", Cloud)
            };
            var settings = new NameValueCollection
            {
                { "Company", "Test" }, { "Department", department }, { "DepartmentType", "EVNENIA" }, { "UsersTable", usersTable }
            };
            var service = new DepartmentApplicationService(settings, connections);
            ClientApplicationService.Current = service;
            service.Initialize();
            return service;
        }

        public static IDbConnection Connection
        {
            // With no current service, the default DEP1 service over the users table is started
            // first.
            get { return (ApplicationService.Current ?? Start()).LocalConnection; }
        }

        public static int Execute(string sql)
        {
            using (var cmd = Connection.CreateCommand())
            {
                cmd.CommandText = sql;
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A query that returns no row gives a null scalar, which Convert.ToInt64 turns into 0.
        /// </summary>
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
