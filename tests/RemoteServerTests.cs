/*
 * Runs the transport-driver import, the provider list and the manager's record copies against live
 * databases and checks each result with direct SQL read through Column. Tests that write rows mark
 * them, by an SSN prefix or by the highest driver id before the run, and delete them in a finally
 * block so the shared tables return to their earlier contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TELBELIA.RemoteServer;
using Xunit;

namespace TELBELIA.Tests
{
    /// <summary>Importing transport drivers on this machine's MariaDB: Manager.Drivers.ImportTransportDrivers and Provider.All.</summary>
    public class RemoteServerTests
    {
        const string Settings = "Server=127.0.0.1;Port=3306;User Id=telbelia;Password=telbelia;Database=";

        /// <summary>
        /// xUnit builds a new instance for each test, so this setup runs before every test and
        /// points both connections back at their databases even if another test changed them.
        /// </summary>
        public RemoteServerTests()
        {
            // as the program's Main does: the local connection and the remote server, both on 127.0.0.1
            CMN.Adapt.ConnectionString = Settings + "personal";
            RemoteServer.Environment.Configure(Settings + "telbelia_local");
        }

        [Fact]
        public void ImportTransportDriversAddsTheDepartment4EmployeesNotYetDriversOnce()
        {
            // ours (SSN 977-07-*): A and B in department 4, A already a driver; C in department 5
            TestDatabase.Execute("insert into personal.employees (LastName, FirstName, SSN) values ('Test','A','977-07-0001'),('Test','B','977-07-0002'),('Test','C','977-07-0003')");
            // C is enrolled in department 5 and A and B in 4, so only B should be imported: A is
            // excluded as an existing driver and C by its department.
            TestDatabase.Execute("insert into personal.dep_enroll (employee, department) select id, if(SSN='977-07-0003', 5, 4) from personal.employees where SSN like '977-07-%'");
            TestDatabase.Execute("insert into telbelia_local.drivers (ssn, firstname, lastname) values ('977-07-0001','A','Test')");
            // The highest driver id before the run, 0 on an empty table, lets the added query
            // below pick out exactly the rows the import inserts.
            var lastDriver = Column("select coalesce(max(id), 0) from telbelia_local.drivers")[0];
            var added = "select ssn from telbelia_local.drivers where id > " + lastDriver;
            try
            {
                // The expectation is built from the whole table, not only the test's employees, so
                // any other department 4 employee without a driver must also be imported; <=> also
                // treats two null SSNs as equal.
                var expected = Column("select e.ssn from personal.employees e inner join personal.dep_enroll dep on dep.employee = e.id " +
                                      "where dep.department=4 and not exists (select 1 from telbelia_local.drivers d where d.ssn <=> e.ssn)");
                Assert.Contains("977-07-0002", expected);

                string error = null;
                Assert.True(Manager.Drivers.ImportTransportDrivers(ref error), error);
                Assert.Equal(expected.OrderBy(s => s), Column(added).OrderBy(s => s));
                Assert.Equal(new[] { "B Test" }, Column("select concat(firstname, ' ', lastname) from telbelia_local.drivers where ssn = '977-07-0002'"));

                // A second run must insert nothing, so the number of rows above the saved id still
                // equals the expected count.
                Assert.True(Manager.Drivers.ImportTransportDrivers(ref error), error);
                Assert.Equal(expected.Count, Column(added).Count);
            }
            finally
            {
                TestDatabase.Execute("delete from telbelia_local.drivers where id > " + lastDriver + " or ssn like '977-07-%'");
                // Enrollments are found through a join on the test employees, so they must be
                // deleted while those employee rows still exist.
                TestDatabase.Execute("delete dep from personal.dep_enroll dep inner join personal.employees e on e.id = dep.employee where e.SSN like '977-07-%'");
                TestDatabase.Execute("delete from personal.employees where SSN like '977-07-%'");
            }
        }

        [Fact]
        public void ProviderAllReadsTheProvidersFields()
        {
            // Keys and values of a dictionary enumerate in the same order, so the SQL column list
            // and the joined getter values line up field by field.
            var fields = new Dictionary<string, Func<Provider, object>>
            {
                ["ProviderId"] = p => p.ProviderId.ToString(), ["Name"] = p => p.Name, ["Description"] = p => p.Description,
                ["Address"] = p => p.Address, ["Address2"] = p => p.Address2, ["City"] = p => p.City, ["State"] = p => p.State,
                ["Zip"] = p => p.Zip, ["REF"] = p => p.REF, ["MCD"] = p => p.MCD, ["NPI"] = p => p.NPI, ["BSE"] = p => p.BSE,
            };
            // coalesce turns a null column into an empty string, matching the ?? fallback below,
            // so a provider with no Address2 gives an empty field between two separators on both
            // sides.
            var rows = Column("select concat_ws('|', " + string.Join(", ", fields.Keys.Select(f => "coalesce(" + f + ", '')")) + ") from telbelia_global.provider");

            var all = Provider.All;
            Assert.NotEmpty(all);
            Assert.Equal(rows.OrderBy(r => r), all.Select(p => string.Join("|", fields.Values.Select(f => f(p) ?? ""))).OrderBy(r => r));
        }

        class Driver : CMN.DBItem<Driver> { }

        class SameSSN : sql.IRecordEqualer<Driver>
        {
            public bool IsEqual(Driver a, Driver b) => a.getString("ssn") == b.getString("ssn");
        }

        /// <summary>Manager's copy of the remote records into the local table (AppendTableToLocal or ReplaceTableOnLocal), which must report success.</summary>
        static void CopyToLocal(string method, List<Driver> local, List<Driver> remote, SameSSN comparer)
        {
            var args = new object[] { local, remote, "", comparer };
            // Only the overload whose first parameter is not a string is taken; Single throws if
            // none or several match.
            var copy = typeof(Manager).GetMethods(BindingFlags.NonPublic | BindingFlags.Static)
                                      .Single(m => m.Name == method && m.GetParameters()[0].ParameterType != typeof(string));
            // If the third parameter is by-ref, Invoke writes its final value back into args, and
            // that text becomes the failure message.
            Assert.True((bool)copy.MakeGenericMethod(typeof(Driver)).Invoke(null, args), (string)args[2]);
        }

        [Fact]
        public void RemoteRecordsAreCopiedToTheLocalTableAndTheCopyReportsItsSuccess()
        {
            Driver.DBTable = "telbelia_local.drivers";
            Func<string, Driver> driver = ssn => { var d = new Driver(); d.Fields["ssn"] = ssn; return d; };
            var local = new List<Driver> { driver("977-08-0001") };
            var remote = new List<Driver> { driver("977-08-0001"), driver("977-08-0002") };
            var copied = "select ssn from telbelia_local.drivers where ssn like '977-08-%' order by ssn";
            try
            {
                // The comparer matches the remote 0001 to the local one by SSN, so only 0002 is
                // appended.
                CopyToLocal("AppendTableToLocal", local, remote, new SameSSN());
                Assert.Equal(new[] { "977-08-0002" }, Column(copied));

                CopyToLocal("ReplaceTableOnLocal", local, remote, null);
                // With no comparer, both remote records are written on top of the 0002 already
                // appended, so 0002 appears twice.
                Assert.Equal(new[] { "977-08-0001", "977-08-0002", "977-08-0002" }, Column(copied));
            }
            finally
            {
                TestDatabase.Execute("delete from telbelia_local.drivers where ssn like '977-08-%'");
            }
        }

        /// <summary>
        /// Returns the first column of every row as text, null for a database null, over the
        /// connection TestDatabase supplies.
        /// </summary>
        static List<string> Column(string sql)
        {
            var values = new List<string>();
            using (var cmd = TestDatabase.Connection.CreateCommand())
            {
                cmd.CommandText = sql;
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read()) values.Add(reader.IsDBNull(0) ? null : Convert.ToString(reader.GetValue(0)));
            }
            return values;
        }
    }
}
