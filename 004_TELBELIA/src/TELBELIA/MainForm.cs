/*
 * Shows the department's clients in a read-only grid and runs the program's commands, some of them
 * on the selected row. Every reload goes through LoadClients, which copies the activity choice and
 * the search text into the shared filter, binds the list it returns and reselects a client by id.
 * InitializeComponent must run before the first LoadClients, because that method reads cobActivity
 * and teSearch. Accepted SOF models are kept per ClientId in sofs_ for the life of the window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.DomainModel.Cloud.EVNENIA;
using TELBELIA.Persistence.Facade.Cloud.Common;
using TELBELIA.Persistence.Facade.Common;

namespace TELBELIA
{
    /// <summary>
    /// The main window: the department's clients and the program's commands
    /// </summary>
    public class MainForm : Form
    {
        readonly DepartmentApplicationService service_;
        readonly LocalClientListFilter filter_;
        readonly Dictionary<int, SOFModel> sofs_ = new Dictionary<int, SOFModel>();
        DataGridView gvClients;
        ComboBox cobActivity;
        TextBox teSearch;

        public MainForm(DepartmentApplicationService service)
        {
            service_ = service;
            filter_ = new LocalClientListFilter(service.ClientService) { LoadIncomingPackagesStatus = false };
            InitializeComponent();
            Text = string.Format("TELBELIA - {0} - {1}", service.Title, service.CurrentUserName);
            LoadClients(true);
        }

        ILocalClient Selected
        {
            // MultiSelect is off, so at most one row is selected. When there is no selection, or
            // the bound item is not an ILocalClient, this is null, and CloudClient and OpenSOF
            // then return without acting.
            get { return gvClients.SelectedRows.Cast<DataGridViewRow>().FirstOrDefault()?.DataBoundItem as ILocalClient; }
        }

        void LoadClients(bool force, int? selectedId = null)
        {
            // The combo index is cast straight to ActivityType. It matches only while the items
            // stay in Enum.GetNames order and the enum values run 0, 1, 2 without gaps.
            filter_.Activity = (LocalClientListFilter.ActivityType)cobActivity.SelectedIndex;
            filter_.Search = teSearch.Text;
            // The search box passes force false on each keystroke; the activity combo and the
            // commands pass true.
            var list = filter_.LoadClients(force, selectedId);
            gvClients.DataSource = list;
            filter_.SelectAndScroll(gvClients, list, selectedId);
        }

        void AddClient()
        {
            using (var form = new AddClientForm(service_.ClientService))
                if (form.ShowDialog(this) == DialogResult.OK)
                    LoadClients(true, form.Client.ClientId);
        }

        void CloudClient()
        {
            var client = Selected;
            if (client == null) return;
            // A null RemoteId makes this lifted comparison false, so both null and 0 take the
            // assignment path below.
            if (client.RemoteId > 0)
            {
                RemoteClientFacade.EditClient(client.RemoteId, service_.ClientService, () => LoadClients(true, client.ClientId), client);
                return;
            }
            string error;
            // A non-null result counts as success; a null result with an empty error shows no
            // message.
            if (RemoteClientFacade.AssignRemoteClient(client, service_.ClientService, out error) != null)
                LoadClients(true, client.ClientId);
            else if (!string.IsNullOrEmpty(error))
                MessageBox.Show(this, error, "Cloud Client");
        }

        void OpenSOF()
        {
            var client = Selected;
            if (client == null) return;
            SOFModel sof;
            // A new model is built only when none is cached for this client. An unlinked client
            // gets RemoteId 0, and a null DOB gives a null birthday.
            if (!sofs_.TryGetValue(client.ClientId, out sof))
                sof = new SOFModel
                {
                    ClientName = client.FullName,
                    RemoteId = client.RemoteId ?? 0,
                    ClientMedicaid = client.Medicaid,
                    ClientBirthday = client.DOB?.ToString("MM/dd/yyyy"),
                    ClientSex = LookupFacade.GetValue(client.SexId),
                    DateSigned = DateTime.Today,
                    ScheduleDate = DateTime.Today,
                };
            // Only OK replaces the cached model, so a cancelled edit keeps the previous one.
            using (var form = new SOFForm(sof))
                if (form.ShowDialog(this) == DialogResult.OK)
                    sofs_[client.ClientId] = form.SOF;
        }

        void ImportDrivers()
        {
            string error = null;
            if (RemoteServer.Manager.Drivers.ImportTransportDrivers(ref error))
                MessageBox.Show(this, "Transport drivers are imported", "Import Drivers");
            else
                MessageBox.Show(this, error, "Import Drivers", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        void OpenEmployeeChart()
        {
            var employee = EmployeeChartForm.SelectEmployee(this);
            if (employee != null)
                using (var form = new EmployeeChartForm(employee))
                    form.ShowDialog(this);
        }

        /// <summary>
        /// Button names are "btn" plus the title without spaces, so "Add Client" becomes
        /// "btnAddClient". The DOB format and the Eligibility colouring use column indexes 3 and 5,
        /// so inserting a column shifts them. The grid is added before the toolbar, which lets the
        /// top-docked toolbar take its strip first while the filled grid gets the rest.
        /// </summary>
        void InitializeComponent()
        {
            ClientSize = new Size(1000, 600);
            StartPosition = FormStartPosition.CenterScreen;

            var tools = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 40, Padding = new Padding(4) };
            Action<string, Action> command = (title, action) =>
            {
                var button = new Button { Name = "btn" + title.Replace(" ", ""), Text = title, AutoSize = true, Height = 28 };
                button.Click += (s, e) => action();
                tools.Controls.Add(button);
            };
            command("Users", () => CommonUserService.OpenList(!CommonUserService.HasDepartmentAdmin));
            command("Add Client", AddClient);
            command("Cloud Client", CloudClient);
            command("SOF", OpenSOF);
            command("Import Drivers", ImportDrivers);
            command("Employee Chart", OpenEmployeeChart);

            cobActivity = new ComboBox { Name = "cobActivity", DropDownStyle = ComboBoxStyle.DropDownList, Width = 90, Margin = new Padding(20, 6, 3, 3) };
            cobActivity.Items.AddRange(Enum.GetNames(typeof(LocalClientListFilter.ActivityType)));
            cobActivity.SelectedIndex = (int)LocalClientListFilter.ActivityType.All;
            cobActivity.SelectedIndexChanged += (s, e) => LoadClients(true);
            teSearch = new TextBox { Name = "teSearch", Width = 160, Margin = new Padding(3, 6, 3, 3) };
            teSearch.TextChanged += (s, e) => LoadClients(false);
            tools.Controls.Add(cobActivity);
            tools.Controls.Add(teSearch);

            gvClients = new DataGridView
            {
                Name = "gvClients", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, RowHeadersVisible = false
            };
            foreach (var column in new[] { Tuple.Create("FullName", "Name", 220), Tuple.Create("Medicaid", "Medicaid", 110),
                                           Tuple.Create("SSN", "SSN", 100), Tuple.Create("DOB", "DOB", 90), Tuple.Create("RemoteId", "Cloud #", 70),
                                           Tuple.Create("EligibilityInfo", "Eligibility", 180), Tuple.Create("PAInfo", "PA", 200) })
                gvClients.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = column.Item1, HeaderText = column.Item2, Width = column.Item3 });
            gvClients.Columns[3].DefaultCellStyle.Format = "MM/dd/yyyy";
            gvClients.CellFormatting += (s, e) =>
            {
                var client = gvClients.Rows[e.RowIndex].DataBoundItem as ILocalClient;
                if (client != null && e.ColumnIndex == 5)
                    e.CellStyle.BackColor = LocalClientListFilter.GetEligiblityStatusColor(client.EligibilityStatus);
            };

            Controls.Add(gvClients);
            Controls.Add(tools);
        }
    }
}
