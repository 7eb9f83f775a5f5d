/*
 * Collects a new client's Medicaid, SSN, name and birth date in masked fields and hands them to
 * AddClientWidget; the dialog closes with OK and sets Client only when the widget's validation or
 * the cloud lookup yields a local client.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using TELBELIA.Persistence.Facade.Common;
using LocalClientService = TELBELIA.Persistence.Facade.Common.LocalClientService;
using TELBELIA.Persistence.Forms.Cloud.Common;

namespace TELBELIA
{
    /// <summary>
    /// Adds a client: the fields of AddClientWidget; "Add" validates and creates the client where it is missing,
    /// "Find in Cloud" adds a client from the cloud by Medicaid or SSN
    /// </summary>
    public class AddClientForm : Form
    {
        readonly LocalClientService service_;
        AddClientWidget widget_;

        public ILocalClient Client { get; private set; }

        public AddClientForm(LocalClientService service)
        {
            service_ = service;
            InitializeComponent();
        }

        void btnAdd_Click(object sender, EventArgs e)
        {
            string message = string.Empty;
            bool valid = widget_.Validate(ref message, service_);
            // A valid result with no ResultClient, or a failure without a message, keeps the
            // dialog open without any notice.
            if (valid && widget_.ResultClient != null)
            {
                Client = widget_.ResultClient;
                DialogResult = DialogResult.OK;
            }
            else if (!valid && !string.IsNullOrEmpty(message))
                MessageBox.Show(this, message, Text);
        }

        void btnFind_Click(object sender, EventArgs e)
        {
            var result = RemoteClientFacade.AddLocalClient(widget_, service_);
            // When the cloud lookup gives no local client the dialog stays open and Client is not
            // set.
            if (result.LocalClient != null)
            {
                Client = result.LocalClient;
                DialogResult = DialogResult.OK;
            }
        }

        void InitializeComponent()
        {
            Text = "Add Client";
            ClientSize = new Size(380, 230);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;

            var medicaid = new MaskedTextBox { Name = "teMedicaid", Mask = "000000000000" };
            var ssn = new MaskedTextBox { Name = "teSSN", Mask = "000-00-0000" };
            var first = new TextBox { Name = "teFirstName" };
            var last = new TextBox { Name = "teLastName" };
            var dob = new DateTimePicker { Name = "dtpDOB", Format = DateTimePickerFormat.Custom, CustomFormat = "MM/dd/yyyy" };
            int top = 12;
            foreach (var row in new[] { Tuple.Create("Medicaid", (Control)medicaid), Tuple.Create("SSN", (Control)ssn),
                                        Tuple.Create("First Name", (Control)first), Tuple.Create("Last Name", (Control)last),
                                        Tuple.Create("Date of Birth", (Control)dob) })
            {
                Controls.Add(new Label { Text = row.Item1, Left = 12, Top = top + 3, Width = 110 });
                row.Item2.Left = 130; row.Item2.Top = top; row.Item2.Width = 235;
                Controls.Add(row.Item2);
                top += 30;
            }
            widget_ = new AddClientWidget(medicaid, ssn, first, last, dob);

            var btnAdd = new Button { Name = "btnAdd", Text = "Add", Left = 130, Top = top + 20, Width = 75 };
            btnAdd.Click += btnAdd_Click;
            var btnFind = new Button { Name = "btnFind", Text = "Find in Cloud", Left = 210, Top = top + 20, Width = 95 };
            btnFind.Click += btnFind_Click;
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 310, Top = top + 20, Width = 60, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { btnAdd, btnFind, btnCancel });
            CancelButton = btnCancel;
        }
    }
}
