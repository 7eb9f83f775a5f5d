/*
 * Shows one employee's chart items in a grid driven by EmployeeChartWidget, with toolbar buttons
 * passing Set Date and Set Expired Date to the widget; SelectEmployee picks the employee first.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CommonPersonal;
using DBMapper.Mappers;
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
            // The widget needs gvChart, which exists only after InitializeComponent; the toolbar
            // lambdas read widget_ when clicked, so it is set by then.
            widget_ = new EmployeeChartWidget(gvChart);
            widget_.SetEmployee(service);
        }

        /// <summary>
        /// Asks for an employee of personal.employees; null when cancelled
        /// </summary>
        public static CommonEmployee SelectEmployee(IWin32Window owner)
        {
            // Employees are sorted by last then first name, each KeyItem holding the id, a "Last,
            // First" label and the employee; the first is preselected, or none when the list is
            // empty.
            var employees = CommonEmployeeFacade.Instance.List(ApplicationService.Current.LocalConnection)
                                                .OrderBy(x => x.LastName).ThenBy(x => x.FirstName)
                                                .Select(x => new KeyItem(x.EmployeeId, string.Format("{0}, {1}", x.LastName, x.FirstName), x)).ToArray();
            using (var form = new Utils.Dialog.AskItem(employees, "Key", "Name") { Text = "Employee", Value = employees.FirstOrDefault() })
                return form.ShowDialog(owner) == DialogResult.OK ? (form.Value as KeyItem)?.Value as CommonEmployee : null;
        }

        /// <summary>
        /// The grid is added before the toolbar so that docking places the toolbar at the top first
        /// and lets the grid fill the rest.
        /// </summary>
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
