/*
 * Shows one employee's chart items in a DataGridView. Each row is tagged with a ChartType and
 * filled from the IChartItemService passed to SetEmployee. SetEmployee has to run before the grid
 * is clicked, because the click handlers read service_ without a null check. Reset rebuilds every
 * row and bulk-loads file packages into packages_, and FillRow reads that cache. Double-clicking a
 * row cycles its required status or opens an editor, then saves or deletes the item in a
 * TransactorWC transaction. Right-clicking the files column opens a menu to edit, add or open
 * files, and the mass actions stamp a date on checked rows, batch-save them and force a full
 * Reset.
 */
using Database.Connection;
using DBMapper;
using DBMapper.Service;
using TELBELIA.DomainModel.Common;
using TELBELIA.DomainModel.Personal;
using TELBELIA.Persistence.Facade.Common;
using TELBELIA.Persistence.Facade.Personal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utils;

namespace CommonPersonal
{

    public class EmployeeChartWidget
    {
        /// <summary>
        /// Each row's Tag holds the ChartType that the row shows, and the handlers find the chart
        /// item through it.
        /// </summary>
        DataGridView gv_ = null;
        /// <summary>
        /// Passed to ChartTypeFacade.Types in Reset, so changing it only takes effect on the next
        /// forced Reset.
        /// </summary>
        public bool OnlyActive = true;
        /// <summary>
        /// Stays null until SetEmployee is called.
        /// </summary>
        IChartItemService service_ = null;
        public EmployeeChartWidget(DataGridView gv)
        {
            gv_ = gv;
            gv_.AutoGenerateColumns = false;
            gv_.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(gv__CellMouseDoubleClick);
            gv.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_CellMouseClick);
            // The grid is disabled unless the user is a department admin or has the "training"
            // role; the remote HR_CHART role is checked again in each editing action.
            gv.Enabled = CommonUserService.HasDepartmentAdmin || CommonUserService.Current.HasRole("training");
        }

        void gv_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A header click gives a RowIndex of -1, so it is ignored here, and read-only mode
            // blocks both checking rows and the file menu.
            if (service_.ReadOnly || e.RowIndex < 0)
                return;

            if (e.Button == MouseButtons.Left && gv_.Columns[e.ColumnIndex].Name == "chk")
            {
                var value = gv_.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                // Null, an empty string or false becomes true, and anything that converts to true
                // becomes false; for example, the first click on a new row turns null into true.
                value = (value != null && (value as string) != "" && Convert.ToBoolean(value)) ? false : true;

                gv_.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = value;
            }
            else if (e.Button == MouseButtons.Right)
            {
                var ct = gv_.Rows[e.RowIndex].Tag as ChartType;

                if (ct != null && !string.IsNullOrEmpty(service_.SSN))
                {
                    // The HR_CHART remote role is required before any menu is built, whether or
                    // not the service is read-only.
                    bool telbelia_hr = RemoteUserService.HasRemoteRole(new[] { "HR_CHART" });

                    if (!telbelia_hr)
                    {
                        MessageBox.Show("You need permissions for work with chart");
                        return;
                    }

                    // Only the files column gets a menu; a right-click on any other column does
                    // nothing after passing the role check.
                    if (e.ColumnIndex == gv_.Columns["ccFiles"].Index)
                    {
                        ContextMenu cm = new ContextMenu();

                        {
                            MenuItem mi = new MenuItem("Edit");
                            // The tag carries the ChartType and the row index, so the handler can
                            // refresh that row once it finishes.
                            mi.Tag = new object[] { ct, e.RowIndex };
                            cm.MenuItems.Add(mi);
                            mi.Click += new EventHandler(EditFiles);
                        }

                        {
                            MenuItem mi = new MenuItem("Add File");
                            mi.Tag = new object[] { ct, e.RowIndex };
                            cm.MenuItems.Add(mi);
                            mi.Click += new EventHandler(AddFile);
                        }

                        {
                            MenuItem mi = new MenuItem("Add File From Scanner");
                            mi.Tag = new object[] { ct, e.RowIndex };
                            cm.MenuItems.Add(mi);
                            mi.Click += new EventHandler(AddFromScanner);
                        }

                        // The package is fetched fresh here instead of from packages_, so the menu
                        // lists the files that are stored now.
                        var ctfiles = NetworkFilePackage.Get(
                            "empchart",
                            ChartItemFacade.FilesUID(service_.SSN, ct.ChartTypeId), null);

                        // The separator and the file entries are added only when the package has
                        // at least one UID.
                        if (ctfiles != null && ctfiles.UIDS.Length != 0)
                        {
                            cm.MenuItems.Add("-");

                            foreach (var f in ctfiles.Files(null))
                            {
                                MenuItem mi = new MenuItem(string.Format("[{0}] {1}",
                                    f.EffectiveDate == null ? new string(' ', 8) : DTime.ToMMddyy(f.EffectiveDate, "/"),
                                    f.FullTitle));
                                mi.Tag = f;
                                mi.Click += new EventHandler(OpenFile_Click);
                                cm.MenuItems.Add(mi);
                            }
                        }

                        // The menu opens at the top-left corner of the clicked cell.
                        cm.Show(gv_, gv_.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Location);
                    }
                }
            }
        }

        void OpenFile_Click(object sender, EventArgs e)
        {
            var f = (sender as MenuItem).Tag as NetworkFile;

            if (f != null)
            {
                f.View();
            }
        }

        void EditFiles(object sender, EventArgs e)
        {
            if (service_.ReadOnly)
                return;

            // The sender's tag is the ChartType and row pair set when the menu was built; any
            // other shape of tag is ignored.
            var tag = (sender as MenuItem).Tag as object[];

            if (tag != null && tag.Length == 2)
            {
                var type = tag[0] as ChartType; var row = Convert.ToInt32(tag[1]);

                if (type != null && row >= 0)
                {
                    var form = new NetworkFilePackageForm(
                        "empchart",
                        ChartItemFacade.FilesUID(service_.SSN, type.ChartTypeId),
                        true, true);
                    form.ReadOnly = service_.ReadOnly;
                    form.ShowDialog();
                    // ResetChart runs before FillRow, so the row is refilled from reloaded chart
                    // data; FillRow's default force of true also re-fetches that type's package.
                    service_.ResetChart();
                    FillRow(row);
                }
            }
        }

        void AddFile(object sender, EventArgs e)
        {
            if (service_.ReadOnly)
                return;

            var tag = (sender as MenuItem).Tag as object[];

            if (tag != null && tag.Length == 2)
            {
                var type = tag[0] as ChartType; var row = Convert.ToInt32(tag[1]);

                if (type != null && row >= 0)
                {
                    NetworkFileParams form_params = new NetworkFileParams(
                            "empchart",
                        ChartItemFacade.FilesUID(service_.SSN, type.ChartTypeId));

                    // The chart and row are refreshed only when the add reports success.
                    if (NetworkFilePackage.AddWithDate(form_params, null, false))
                    {
                        service_.ResetChart();
                        FillRow(row);
                    }
                }
            }
        }

        void AddFromScanner(object sender, EventArgs e)
        {
            if (service_.ReadOnly)
                return;

            var tag = (sender as MenuItem).Tag as object[];

            if (tag != null && tag.Length == 2)
            {
                var type = tag[0] as ChartType; var row = Convert.ToInt32(tag[1]);

                if (type != null && row >= 0)
                {
                    ScanFolderBrowser fd = new ScanFolderBrowser();
                    if (fd.ShowDialog() == DialogResult.OK)
                    {
                        NetworkFileParams form_params = new NetworkFileParams(
                        "empchart",
                        ChartItemFacade.FilesUID(service_.SSN, type.ChartTypeId));

                        // When more than one page was scanned, the package editor opens so the
                        // pages can be reviewed; a single page skips it. The refresh below runs
                        // whenever the folder dialog returned OK, even if the add failed.
                        if (NetworkFile.SelectedPage.AddFromScannerWithDate(
                            fd.Files.ToList(),
                            form_params) &&
                            fd.Files.Length > 1)
                        {
                            var form = new NetworkFilePackageForm(
                                "empchart",
                                ChartItemFacade.FilesUID(service_.SSN, type.ChartTypeId),
                                true, true);
                            form.ReadOnly = service_.ReadOnly;
                            form.ShowDialog();
                        }

                        service_.ResetChart();
                        FillRow(row);
                    }
                }
            }
        }

        void gv__CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            ChartType ct = gv_.Rows[e.RowIndex].Tag as ChartType;
            if (ct != null && !string.IsNullOrEmpty(service_.SSN))
            {
                // In read-only mode the HR_CHART check is skipped, so viewers can still open the
                // forms, which are set to read-only.
                if (!service_.ReadOnly)
                {
                    bool telbelia_hr = RemoteUserService.HasRemoteRole(new[] { "HR_CHART" });

                    if (!telbelia_hr)
                    {
                        MessageBox.Show("You need permissions for work with this chart item");
                        return;
                    }
                }

                if (e.ColumnIndex == gv_.Columns["ccFiles"].Index)
                {
                    NetworkFilePackageForm form = new NetworkFilePackageForm(
                        "empchart",
                        ChartItemFacade.FilesUID(service_.SSN, ct.ChartTypeId),
                        true, true);
                    form.ReadOnly = service_.ReadOnly;
                    form.ShowDialog();
                    service_.ResetChart();
                    FillRow(e.RowIndex);
                }
                else
                {
                    // An item that does not exist yet is created through the service; it is saved
                    // only if the result below is OK.
                    var it = service_.Get(ct.ChartTypeId) ?? service_.Create(ct.ChartTypeId);

                    DialogResult dr = DialogResult.None;

                    if (e.ColumnIndex == gv_.Columns["cRequired"].Index)
                    {
                        // Steps through the three required states by integer value, 0 to 1 to 2
                        // and back to 0, and marks the result OK so the change is saved without a
                        // form.
                        it.Required = (ChartItemRequiredStatus)(((int)it.Required + 1) % 3);
                        dr = DialogResult.OK;
                    }
                    else
                    {
                        var form = new ChartItemForm(it, service_);
                        dr = form.ShowDialog();
                    }

                    // OK saves the item and Abort deletes it; any other dialog result discards the
                    // change and leaves the row as it was.
                    if (dr == DialogResult.OK || dr == DialogResult.Abort)
                    {
                        // The delegate runs inside the transaction that TransactorWC.Run opens on
                        // the service's connection.
                        TransactorWC.InTranProcess process = delegate (IDbConnection c, IDbTransaction t)
                        {
                            if (dr == DialogResult.OK)
                                BaseFacadeWC<ChartItem>.Instance.Save(c, t, it);
                            else
                            if (dr == DialogResult.Abort)
                                BaseFacadeWC<ChartItem>.Instance.Delete(c, t, it);
                        };

                        string result;

                        // A failure message is shown, but the chart is still reloaded and the row
                        // refilled afterwards.
                        if (!TransactorWC.Run(service_.Connection, process, out result))
                        {
                            MessageBox.Show(result);
                        }
                        service_.ResetChart();
                        FillRow(e.RowIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Reset is called without force by default, so once the grid has been built, switching to
        /// another service leaves the old rows in place unless force is true.
        /// </summary>
        public void SetEmployee(IChartItemService service, bool force = false)
        {
            service_ = service;
            Reset(force);
        }

        /// <summary>
        /// Maps each chart type to its file package. Reset replaces the whole map with the result
        /// of AllFiles, where a type with no package is stored with a null value.
        /// </summary>
        Dictionary<ChartType, NetworkFilePackage> packages_ = new Dictionary<ChartType, NetworkFilePackage>();

        NetworkFilePackage GetPackage(ChartType type, bool force = false)
        {
            // With force, the cached entry is dropped so the package is fetched again.
            if (force)
                packages_.Remove(type);

            // A null stored by AllFiles still counts as cached, so without force that type returns
            // null without a new lookup.
            if (!packages_.ContainsKey(type))
                packages_[type] = Files(service_.SSN, type);

            return packages_.ContainsKey(type) ? packages_[type] : null;
        }

        public static NetworkFilePackage Files(string ssn, ChartType ct)
        {
            return NetworkFilePackage.Get(
                "empchart",
                ChartItemFacade.FilesUID(ssn, ct.ChartTypeId),
                null
                );
        }

        /// <summary>
        /// Fetches every type's package with one GetPackageList call and maps the results back by
        /// UID. Types missing from the result get null, so every type passed in ends up with a key.
        /// </summary>
        public static Dictionary<ChartType, NetworkFilePackage> AllFiles(string ssn, ChartType[] ct)
        {
            var keys = ct.Select((x) => ChartItemFacade.FilesUID(ssn, x.ChartTypeId)).ToList();

            var nf = NetworkFilePackage.GetPackageList(
                "empchart",
                keys.ToArray(), null);

            var res = new Dictionary<ChartType, NetworkFilePackage>();

            foreach (var x in ct)
            {
                string uid = ChartItemFacade.FilesUID(ssn, x.ChartTypeId);
                res[x] = nf.ContainsKey(uid) ? nf[uid] : null;
            }

            return res;
        }

        /// <summary>
        /// With force left at true, the row's package is re-fetched; Reset passes false to use the
        /// bulk-loaded map.
        /// </summary>
        private void FillRow(int n, bool force = true)
        {
            var ct = gv_.Rows[n].Tag as ChartType;

            if (ct != null)
            {
                gv_["ccTitle", n].Value = ct.Title;

                // With no SSN, only the title is filled, and the other cells keep what they had,
                // which is empty on a newly added row.
                if (string.IsNullOrEmpty(service_.SSN))
                    return;

                var ctfiles = GetPackage(ct, force);

                var ci = service_.Get(ct.ChartTypeId);

                if (ci != null)
                {
                    gv_["ccDate", n].Value = DTime.ToMMddyyyy(ci.Date, "/");
                    gv_["ccValue", n].Value = ci.Value;
                    gv_["ccExpired", n].Value = ci.Expires == null ? "" :
                        DTime.ToMMddyyyy((DateTime)ci.Expires, "/");
                    gv_["cRequired", n].Value = ci.RequiredText;
                    // Optional items are shown gray and all others light green; the empty-row
                    // branch below uses the same colors from the type's default.
                    gv_.Rows[n].DefaultCellStyle.BackColor = ci.IsRealOptional ? System.Drawing.Color.Gray : System.Drawing.Color.LightGreen;

                }
                else
                {
                    gv_["ccDate", n].Value = "";
                    gv_["ccValue", n].Value = "";
                    gv_["ccExpired", n].Value = "";
                    // With no item yet, the required text comes from the chart type's default.
                    gv_["cRequired", n].Value = ct.Optional ? "Optional( default)" : "Required( default)";
                    gv_.Rows[n].DefaultCellStyle.BackColor = ct.Optional ? System.Drawing.Color.Gray : System.Drawing.Color.LightGreen;

                }

                gv_["ccFiles", n].Value = ctfiles == null ? "" : ctfiles.Info;
            }
        }

        #region Mass Actions

        /// <summary>
        /// Returns false when the service is read-only, the HR_CHART role is missing, no checked
        /// item is left or the date dialog is cancelled; only a true result gives a date.
        /// </summary>
        private bool PrepareSetDate(bool expired, out DateTime? date, out List<ChartItem> items)
        {
            date = null;
            items = new List<ChartItem>();

            if (service_.ReadOnly)
                return false;

            bool telbelia_hr = RemoteUserService.HasRemoteRole(new[] { "HR_CHART" });

            if (!telbelia_hr)
            {
                MessageBox.Show("You need permissions for work with this chart");
                return false;
            }

            items = GetCheckedItems().ToList();
            // For expiry dates, items whose type has no expire date are dropped, and if none
            // remain, the method returns quietly.
            if (expired) items.RemoveAll(x => x.Type.ExpireDate == false);
            if (!items.Any())
                return false;

            Utils.Dialog.AskDate fd = new Utils.Dialog.AskDate();
            fd.Value = DateTime.Today;

            if (fd.ShowDialog() != DialogResult.OK)
                return false;

            date = fd.Value;
            return true;
        }

        public void SetDate()
        {
            DateTime? date; List<ChartItem> items;

            if (!PrepareSetDate(false, out date, out items))
                return;

            // The new date is set on the items before the transaction, and Reset(true) below
            // rebuilds the grid from the service even when the save fails.
            items.ForEach(i => i.Date = date);

            TransactorWC.InTranProcess process = delegate (IDbConnection c, IDbTransaction t)
             {
                 BaseFacadeWC<ChartItem>.Instance.FastSaveWidthoutId(c, t, items, 100);
             };

            string result;

            if (!TransactorWC.Run(service_.Connection, process, out result))
            {
                MessageBox.Show(result);
            }

            Reset(true);
        }

        /// <summary>
        /// Returns the chart items of checked rows that have an existing item; checked rows without
        /// one are skipped, so the mass actions never create items.
        /// </summary>
        IList<ChartItem> GetCheckedItems()
        {
            var items = new List<ChartItem>();

            foreach (DataGridViewRow row in gv_.Rows)
            {
                var value = row.Cells["chk"].Value;
                // Uses the same truthiness test as the toggle in the click handler.
                var check = value != null && (value as string) != "" && Convert.ToBoolean(value);

                if (!check)
                    continue;

                var ct = gv_.Rows[row.Index].Tag as ChartType;

                if (ct == null || string.IsNullOrEmpty(service_.SSN))
                    continue;

                var ci = service_.Get(ct.ChartTypeId);

                if (ci == null)
                    continue;

                items.Add(ci);
            }

            return items;
        }

        public void SetExpiredDate()
        {
            DateTime? date; List<ChartItem> items;

            if (!PrepareSetDate(true, out date, out items))
                return;

            items.ForEach(i => i.Expired = date);

            TransactorWC.InTranProcess process = delegate (IDbConnection c, IDbTransaction t)
            {
                BaseFacadeWC<ChartItem>.Instance.FastSaveWidthoutId(c, t, items, 100);
            };

            string result;

            if (!TransactorWC.Run(service_.Connection, process, out result))
            {
                MessageBox.Show(result);
            }

            Reset(true);
        }

        #endregion

        /// <summary>
        /// Set once the grid has been fully built; after that, Reset without force does nothing.
        /// </summary>
        bool reseted_ = false;

        public void Reset(bool force = false)
        {
            if (reseted_ && !force)
                return;

            // Rows are cleared before the null check, so with no service the grid is left empty
            // and reseted_ stays false.
            gv_.Rows.Clear();

            if (service_ == null)
                return;

            service_.ResetChart();

            // All packages are loaded before any row is added, so FillRow(n, false) reads from
            // this map instead of fetching one type at a time.
            packages_ = AllFiles(
                service_.SSN,
                ChartTypeFacade.Types(service_.Connection, OnlyActive).ToArray()
                );

            // When there is no GetGroupId delegate, or it returns 0, every type is listed; only a
            // positive group id limits the rows to the types indexed in that group.
            int group_id = service_.GetGroupId != null ? service_.GetGroupId() : 0;
            var ctids = new HashSet<int>(group_id == 0 ? new List<int>() :
                ChartTypeIndexFacade.GroupIds(group_id, service_.Connection));

            foreach (ChartType ct in ChartTypeFacade.Types(service_.Connection, OnlyActive))
            {
                if (group_id > 0 && !ctids.Contains(ct.ChartTypeId))
                    continue;

                int n = gv_.Rows.Add();
                gv_.Rows[n].Tag = ct;

                FillRow(n, false);
            }

            reseted_ = true;
        }
    }
}
