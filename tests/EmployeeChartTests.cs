/*
 * Drives the employee chart widget against the test database: the chart types and items it lists
 * for one seeded employee, the Required status that a double-click cycles and stores, and the file
 * summary it shows for a chart type. Start logs in the admin user, clears the chart-type caches
 * and builds a grid with the columns the widget fills; Service picks the employee whose id is
 * EmployeeId. Each test deletes the rows and files it created in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonPersonal;
using Database.Connection;
using DBMapper;
using TELBELIA.DomainModel.Personal;
using TELBELIA.Persistence.Facade.Common;
using TELBELIA.Persistence.Facade.Personal;
using Xunit;
using File = System.IO.File;

namespace TELBELIA.Tests
{
    public class EmployeeChartTests
    {
        /// <summary>
        /// The seeded employee whose chart the tests edit; the second test's query and cleanup also
        /// filter on it.
        /// </summary>
        const int EmployeeId = 3;

        /// <summary>The grid EmployeeChartWidget expects, the program's start and the login of Admin.</summary>
        /// <summary>A grid whose double-click a test raises the way a user's double-click does.</summary>
        class Grid : DataGridView
        {
            /// <summary>
            /// OnCellMouseDoubleClick is protected, so this subclass calls it, and the widget's
            /// handlers run just as they would for a left double-click on that cell.
            /// </summary>
            public void DoubleClickCell(string column, DataGridViewRow row) =>
                OnCellMouseDoubleClick(new DataGridViewCellMouseEventArgs(Columns[column].Index, row.Index, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
        }

        /// <summary>The widget's own handler of a click on a column header (row -1), which Mono's grid does not raise.</summary>
        static void ClickHeader(EmployeeChartWidget widget, string handler, DataGridView gv, string column, MouseButtons button) =>
            typeof(EmployeeChartWidget).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                                       .Invoke(widget, new object[] { gv, new DataGridViewCellMouseEventArgs(gv.Columns[column].Index, -1, 0, 0, new MouseEventArgs(button, 1, 0, 0, 0)) });

        static Grid Start()
        {
            TestDatabase.Start();
            // The admin login with id 1 becomes the current user, whose id the widget later stores
            // as userrecord.
            Assert.True(CommonUserService.Login(1, "admin"));
            RemoteUserService.LoadRemoteUser(CommonUserService.Current);
            // Both Reset calls clear what these facades keep between calls, so a group change made
            // by another test is read afresh.
            ChartTypeFacade.Reset();
            ChartTypeIndexFacade.Reset();

            // With AllowUserToAddRows off, the grid holds only the rows the widget adds, which the
            // title lists and Row rely on.
            var gv = new Grid { AllowUserToAddRows = false };
            gv.Columns.Add(new DataGridViewCheckBoxColumn { Name = "chk" });
            foreach (var name in new[] { "ccTitle", "ccDate", "ccValue", "ccExpired", "cRequired", "ccFiles" })
                gv.Columns.Add(name, name);
            return gv;
        }

        static ChartItemService Service()
        {
            // Lists every employee on the test connection and keeps the one with EmployeeId; the
            // ChartItemService works for that employee.
            var employee = CommonEmployeeFacade.Instance.List(TestDatabase.Connection).Single(x => x.EmployeeId == EmployeeId);
            return new ChartItemService(employee);
        }

        /// <summary>
        /// Single fails the test when no row, or more than one row, carries the title.
        /// </summary>
        static DataGridViewRow Row(DataGridView gv, string title) =>
            gv.Rows.Cast<DataGridViewRow>().Single(x => (string)x.Cells["ccTitle"].Value == title);

        /// <summary>
        /// Items whose ChartItemId is still 0 or less are skipped; only the others are deleted by
        /// id.
        /// </summary>
        static void Delete(List<ChartItem> items) =>
            items.Where(x => x.ChartItemId > 0).ToList().ForEach(x => TestDatabase.Execute("delete from personal.chart_items where id = " + x.ChartItemId));

        [Fact]
        public void SetEmployeeShowsEveryActiveChartTypeWithTheEmployeesItemsAndOnlyTheGroupsTypesWhenAGroupIsNamed()
        {
            var gv = Start();
            var service = Service();
            // The employee gets a Driver License item with every field set and a CPR item with
            // only a date; Application and Training get no item.
            var license = service.Create(2);
            license.Date = new DateTime(2026, 1, 5);
            license.Value = "D-77";
            license.Expired = new DateTime(2027, 1, 5);
            license.Required = ChartItemRequiredStatus.Optional;
            var cpr = service.Create(3);
            cpr.Date = new DateTime(2025, 2, 1);
            var items = new List<ChartItem> { license, cpr };
            try
            {
                // The items are saved before the widget is built, so SetEmployee reads them from
                // the database.
                items.ForEach(x => BaseFacadeWC<ChartItem>.Instance.Save(service.Connection, null, x));
                var widget = new EmployeeChartWidget(gv);
                widget.SetEmployee(service);

                // Every active chart type gets a row, whether or not the employee has an item for
                // it.
                Assert.Equal(new[] { "Driver License", "CPR Certificate", "Application", "Training" },
                             gv.Rows.Cast<DataGridViewRow>().Select(x => x.Cells["ccTitle"].Value));
                var row = Row(gv, "Driver License");
                Assert.Equal(new object[] { "01/05/2026", "D-77", "01/05/2027", "Optional" },
                             new[] { "ccDate", "ccValue", "ccExpired", "cRequired" }.Select(x => row.Cells[x].Value));
                row = Row(gv, "CPR Certificate");
                // The CPR item had no expiry or status set, yet the widget shows an expiry two
                // years after 02/01/2025 and marks its status as a default.
                Assert.Equal(new object[] { "02/01/2025", "02/01/2027", "Optional (default)" },
                             new[] { "ccDate", "ccExpired", "cRequired" }.Select(x => row.Cells[x].Value));
                row = Row(gv, "Application");
                // Application has no item, so its date is empty and its status is the default
                // Required.
                Assert.Equal(new object[] { "", "Required( default)" }, new[] { "ccDate", "cRequired" }.Select(x => row.Cells[x].Value));

                // Once GetGroupId returns 1, Reset(true) reloads only group 1's chart types,
                // leaving Driver License with the employee's stored value.
                service.GetGroupId = () => 1;
                widget.Reset(true);
                Assert.Equal(new[] { "Driver License" }, gv.Rows.Cast<DataGridViewRow>().Select(x => x.Cells["ccTitle"].Value));
                Assert.Equal("D-77", Row(gv, "Driver License").Cells["ccValue"].Value);
            }
            finally
            {
                Delete(items);
            }
        }

        [Fact]
        public void ADoubleClickOnTheRequiredCellStoresTheNextStatusAndShowsItAndAClickOnAHeaderDoesNothing()
        {
            var gv = Start();
            var widget = new EmployeeChartWidget(gv);
            widget.SetEmployee(Service());
            // Selects this employee's items of chart type 5, the Training row, for the checks and
            // for the cleanup.
            var where = $" from personal.chart_items where employee = {EmployeeId} and type = 5";
            try
            {
                var row = Row(gv, "Training");
                // Training has no stored item yet, so it shows the default status.
                Assert.Equal("Required( default)", row.Cells["cRequired"].Value);

                // Header clicks, with row -1, on the Required, check-box and files columns, with
                // left and right buttons, must leave the status unchanged.
                ClickHeader(widget, "gv__CellMouseDoubleClick", gv, "cRequired", MouseButtons.Left);
                ClickHeader(widget, "gv_CellMouseClick", gv, "chk", MouseButtons.Left);
                ClickHeader(widget, "gv_CellMouseClick", gv, "ccFiles", MouseButtons.Right);
                Assert.Equal("Required( default)", row.Cells["cRequired"].Value);

                gv.DoubleClickCell("cRequired", row);
                Assert.Equal("Required", row.Cells["cRequired"].Value);
                // The first double-click stores an item with Required = 1 and userrecord 1, the
                // admin logged in by Start, and the cell drops the default mark.
                Assert.Equal(1, TestDatabase.Count("select count(*)" + where + " and Required = 1 and userrecord = 1"));

                gv.DoubleClickCell("cRequired", row);
                Assert.Equal("Optional", row.Cells["cRequired"].Value);
                // A second double-click moves the status on to Optional, stored as Required = 2.
                Assert.Equal(1, TestDatabase.Count("select count(*)" + where + " and Required = 2"));
            }
            finally
            {
                TestDatabase.Execute("delete" + where);
            }
        }

        [Fact]
        public void AFileAddedToAChartTypeShowsInItsFilesCellAndIsStoredWhereWriteFilePutsIt()
        {
            var gv = Start();
            var service = Service();
            // FilesUID gives the group key of the employee's files for chart type 1; files left
            // under that key by an earlier run are deleted first.
            var uid = ChartItemFacade.FilesUID(service.SSN, 1);
            // A unique temp file name keeps runs apart, and that name is later expected as the
            // stored file's title.
            var path = Path.Combine(Path.GetTempPath(), "application-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(path, "signed application");
            TestDatabase.Execute($"delete from telbelia_global.file where GroupKey = '{uid}'");
            try
            {
                // Adds the file under the key with 3 February 2026 as its date, which the
                // Application row then shows.
                new NetworkFileParams(ChartItemFacade.FileSection, uid).Add(path, new DateTime(2026, 2, 3));
                var widget = new EmployeeChartWidget(gv);
                widget.SetEmployee(service);

                // The files cell counts the files and shows the date, while Training, which has
                // none, shows an empty string.
                Assert.Equal("1 file, 02/03/2026", Row(gv, "Application").Cells["ccFiles"].Value);
                Assert.Equal("", Row(gv, "Training").Cells["ccFiles"].Value);
                var file = EmployeeChartWidget.Files(service.SSN, ChartTypeFacade.ById(1, service.Connection)).Files(null).Single();
                Assert.Equal(Path.GetFileName(path), file.FullTitle);
                // FileFacade.FilePath locates the stored copy, which must hold the text of the
                // source file.
                Assert.Equal("signed application", File.ReadAllText(FileFacade.FilePath(file.File)));

                // After Deactivate the file no longer counts, so the reloaded Application cell is
                // empty.
                file.Deactivate();
                widget.Reset(true);
                Assert.Equal("", Row(gv, "Application").Cells["ccFiles"].Value);
            }
            finally
            {
                // Deletes the stored copies from disk, then the rows naming them, then the temp
                // source file.
                foreach (var f in BaseFacadeWC<TELBELIA.DomainModel.Personal.File>.Instance.List(null).Where(x => x.GroupKey == uid))
                    File.Delete(FileFacade.FilePath(f));
                TestDatabase.Execute($"delete from telbelia_global.file where GroupKey = '{uid}'");
                File.Delete(path);
            }
        }
    }
}
