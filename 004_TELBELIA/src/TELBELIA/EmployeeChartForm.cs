using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CommonPersonal;
using TELBELIA.DomainModel.Personal;
using TELBELIA.Persistence.Facade.Common;
using TELBELIA.Persistence.Facade.Personal;

namespace TELBELIA
{
    /// <summary>
    /// An employee's chart: EmployeeChartWidget on its grid, and the mass Set Date / Set Expired Date
    /// </summary>
    public class EmployeeChartForm : Form
    {
        EmployeeChartWidget widget_;
        DataGridView gvChart;

        public EmployeeChartForm(CommonEmployee employee)
        {
            var service = new ChartItemService(employee);
            InitializeComponent();
            Text = "Employee Chart - " + service.EmployeeName;
            widget_ = new EmployeeChartWidget(gvChart);
            widget_.SetEmployee(service);
        }

        /// <summary>
        /// Asks for an employee of personal.employees; null when cancelled
        /// </summary>
        public static CommonEmployee SelectEmployee(IWin32Window owner)
        {
            var employees = CommonEmployeeFacade.Instance.List(ApplicationService.Current.LocalConnection)
                                                .OrderBy(x => x.LastName).ThenBy(x => x.FirstName)
                                                .Select(x => new { Name = string.Format("{0}, {1}", x.LastName, x.FirstName), Employee = x }).ToArray();
            using (var form = new Form { Text = "Employee", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent,
                                         ClientSize = new Size(300, 90), MaximizeBox = false, MinimizeBox = false })
            {
                var cobEmployee = new ComboBox { Name = "cobEmployee", Left = 12, Top = 12, Width = 276, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
                cobEmployee.Items.AddRange(employees);
                if (employees.Length > 0) cobEmployee.SelectedIndex = 0;
                var btnOK = new Button { Name = "btnOK", Text = "OK", Left = 122, Top = 52, Width = 80, DialogResult = DialogResult.OK };
                var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 208, Top = 52, Width = 80, DialogResult = DialogResult.Cancel };
                form.Controls.AddRange(new Control[] { cobEmployee, btnOK, btnCancel });
                form.AcceptButton = btnOK;
                form.CancelButton = btnCancel;
                if (form.ShowDialog(owner) != DialogResult.OK || cobEmployee.SelectedIndex < 0)
                    return null;
                return employees[cobEmployee.SelectedIndex].Employee;
            }
        }

        void InitializeComponent()
        {
            ClientSize = new Size(860, 480);
            StartPosition = FormStartPosition.CenterParent;

            var tools = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 40, Padding = new Padding(4) };
            var btnSetDate = new Button { Name = "btnSetDate", Text = "Set Date", AutoSize = true, Height = 28 };
            btnSetDate.Click += (s, e) => widget_.SetDate();
            var btnSetExpiredDate = new Button { Name = "btnSetExpiredDate", Text = "Set Expired Date", AutoSize = true, Height = 28 };
            btnSetExpiredDate.Click += (s, e) => widget_.SetExpiredDate();
            tools.Controls.AddRange(new Control[] { btnSetDate, btnSetExpiredDate });

            gvChart = new DataGridView
            {
                Name = "gvChart", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                RowHeadersVisible = false, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.CellSelect
            };
            gvChart.Columns.Add(new DataGridViewCheckBoxColumn { Name = "chk", HeaderText = "", Width = 30 });
            foreach (var column in new[] { Tuple.Create("ccTitle", "Title", 200), Tuple.Create("ccDate", "Date", 90), Tuple.Create("ccValue", "Value", 150),
                                           Tuple.Create("ccExpired", "Expires", 90), Tuple.Create("cRequired", "Required", 130), Tuple.Create("ccFiles", "Files", 150) })
                gvChart.Columns.Add(new DataGridViewTextBoxColumn { Name = column.Item1, HeaderText = column.Item2, Width = column.Item3 });
            foreach (DataGridViewColumn column in gvChart.Columns)
                column.SortMode = DataGridViewColumnSortMode.NotSortable;

            Controls.Add(gvChart);
            Controls.Add(tools);
        }
    }
}
