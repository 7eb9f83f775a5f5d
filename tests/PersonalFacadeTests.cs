/*
 * Checks the personal-data facades directly against the test database: the order and filtering of
 * chart types, adding a chart type to a group and removing it, loading one employee's chart items,
 * and reading check-in employees back from the cloud. Caching facades are reset first so each test
 * reads the tables as they are, and rows a test inserts are deleted in a finally block.
 */
using System;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Personal;
using TELBELIA.Persistence.Cloud.CheckIn;
using TELBELIA.Persistence.Facade.Personal;
using Xunit;

namespace TELBELIA.Tests
{
    public class PersonalFacadeTests
    {
        [Fact]
        public void ChartTypesAreOrderedBySortThenIdAndCanBeOnlyActive()
        {
            ChartTypeFacade.Reset();
            var conn = TestDatabase.Connection;
            var active = ChartTypeFacade.Types(conn, true);

            // The active list must match the table's count of active rows and be ordered by Sort,
            // then by ChartTypeId.
            Assert.Equal(TestDatabase.Count("select count(*) from personal.chart_types where IsActive = 1"), active.Count);
            Assert.All(active, t => Assert.True(t.IsActive));
            Assert.Equal(active.OrderBy(x => x.Sort).ThenBy(x => x.ChartTypeId).Select(x => x.ChartTypeId), active.Select(x => x.ChartTypeId));
            // The seed data must hold equal Sort values, or the order check above would never
            // exercise the ChartTypeId tie-break.
            Assert.True(active.Select(x => x.Sort).Distinct().Count() < active.Count, "the data holds equal Sort values");
            // Without the true flag, Types returns every chart type, inactive ones included.
            Assert.Equal(TestDatabase.Count("select count(*) from personal.chart_types"), ChartTypeFacade.Types(conn).Count);
            Assert.Equal("Driver License", ChartTypeFacade.ById(2, conn).Title);
        }

        [Fact]
        public void ChartTypeIsAddedToAGroupAndRemovedFromIt()
        {
            var conn = TestDatabase.Connection;
            ChartTypeIndexFacade.Reset();
            string error;

            Assert.True(ChartTypeIndexFacade.AddToGroup(1, 3, conn, out error), error);
            var added = ChartTypeIndexFacade.Group(1, conn).Single(x => x.ChartTypeId == 3);
            // AddToGroup stores an index row with a new positive id; after Reset, group 1's ids
            // are read again and include type 3.
            Assert.True(added.ChartTypeIndexId > 0);
            ChartTypeIndexFacade.Reset();
            Assert.Contains(3, ChartTypeIndexFacade.GroupIds(1, conn));

            // Removing type 3 must leave type 2, which group 1 holds in the seed data.
            Assert.True(ChartTypeIndexFacade.RemoveFromGroup(1, 3, conn, out error), error);
            ChartTypeIndexFacade.Reset();
            Assert.DoesNotContain(3, ChartTypeIndexFacade.GroupIds(1, conn));
            Assert.Contains(2, ChartTypeIndexFacade.GroupIds(1, conn));
        }

        [Fact]
        public void ItemsOfOneEmployeeAreLoadedWithTheirType()
        {
            var conn = TestDatabase.Connection;
            // Leftover rows of employees 9001 and 9002 are deleted first; the insert gives 9001
            // two items and 9002 one, so the count checks the employee filter.
            TestDatabase.Execute("delete from personal.chart_items where employee in (9001, 9002)");
            TestDatabase.Execute("insert into personal.chart_items (employee, userrecord, DateRecord, Value, type, Required, Date) values " +
                                 "(9001, 1, now(), 'A1', 2, 0, '2026-01-05'), (9001, 1, now(), null, 3, 1, null), (9002, 1, now(), 'B', 2, 0, null)");
            try
            {
                var items = ChartItemFacade.GetForEmployee(9001, conn);

                Assert.Equal(2, items.Count);
                // EmployeeId is unsigned, hence the 9001u literal.
                Assert.All(items, x => Assert.Equal(9001u, x.EmployeeId));
                var license = items.Single(x => x.TypeId == 2);
                Assert.Equal("A1", license.Value);
                Assert.Equal(new DateTime(2026, 1, 5), license.Date);
                // Each item arrives with its chart type loaded, and a stored Required of 1 maps to
                // ChartItemRequiredStatus.Required.
                Assert.Equal("Driver License", license.Type.Title);
                Assert.Equal(ChartItemRequiredStatus.Required, items.Single(x => x.TypeId == 3).Required);
            }
            finally
            {
                TestDatabase.Execute("delete from personal.chart_items where employee in (9001, 9002)");
            }
        }

        [Fact]
        public void CheckInEmployeesFromTheCloudAreReadBackAlsoWithAnAmpersandInTheName()
        {
            var path = System.IO.Path.GetTempFileName();
            // The names hold an ampersand and a less-than sign, which must come back unchanged
            // after LoadFromCloud is given the temp file path.
            TestDatabase.Execute("insert into personal.vCheckInEmployees (FirstName, LastName) values ('ANN & CO', 'O<BRIEN')");
            try
            {
                CheckInEmployeeFacade.LoadFromCloud(path);
                Assert.Contains(CheckInEmployeeFacade.All, x => x.FirstName == "ANN & CO" && x.LastName == "O<BRIEN");
            }
            finally
            {
                // Removes the inserted row and the temp file even when the check fails.
                TestDatabase.Execute("delete from personal.vCheckInEmployees where FirstName = 'ANN & CO'");
                System.IO.File.Delete(path);
            }
        }
    }
}
