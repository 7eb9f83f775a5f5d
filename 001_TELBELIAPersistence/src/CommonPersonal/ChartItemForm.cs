/*
 * Edits one chart item in a dialog: the constructor loads the item's dates, value and required
 * status into the controls, OK copies them back onto the same item object, and a confirmed Delete
 * closes with Abort. The expiry row appears only for chart types with an expire date.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TELBELIA.DomainModel.Personal;
using TELBELIA.Persistence.Facade.Personal;

namespace CommonPersonal
{
    /// <summary>
    /// Edits a chart item: OK writes the fields back (the caller saves it), Delete answers Abort (the caller deletes it)
    /// </summary>
    public class ChartItemForm : Form
    {
        ChartItem item_;
        DateTimePicker dtpDate, dtpExpired;
        TextBox teValue;
        ComboBox cobRequired;

        public ChartItemForm(ChartItem item, IChartItemService service)
        {
            item_ = item;
            InitializeComponent(item.Type, item.ChartItemId > 0, !service.ReadOnly);
            Text = string.Format("{0} - {1}", service.EmployeeName, item.Type.Title);
            SetDate(dtpDate, item.Date);
            SetDate(dtpExpired, item.Expires);
            teValue.Text = item.Value;
            // The list index is used as the enum value, so this holds only while
            // ChartItemRequiredStatus values run 0, 1, 2… in the order Enum.GetNames lists them.
            cobRequired.SelectedIndex = (int)item.Required;
        }

        static void SetDate(DateTimePicker dtp, DateTime? date)
        {
            dtp.Checked = date.HasValue;
            if (date.HasValue)
                dtp.Value = date.Value;
        }

        static DateTime? GetDate(DateTimePicker dtp)
        {
            return dtp.Checked ? dtp.Value.Date : (DateTime?)null;
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            item_.Date = GetDate(dtpDate);
            item_.Value = string.IsNullOrWhiteSpace(teValue.Text) ? null : teValue.Text.Trim();
            // Expires keeps its old value when the picker is disabled, that is when the type has
            // no expire date or has an expire period.
            if (dtpExpired.Enabled)
                item_.Expires = GetDate(dtpExpired);
            item_.Required = (ChartItemRequiredStatus)cobRequired.SelectedIndex;
            DialogResult = DialogResult.OK;
        }

        void btnDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Delete this chart item?", Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                DialogResult = DialogResult.Abort;
        }

        void InitializeComponent(ChartType type, bool saved, bool editable)
        {
            ClientSize = new Size(380, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;

            dtpDate = new DateTimePicker { Name = "dtpDate", ShowCheckBox = true };
            teValue = new TextBox { Name = "teValue" };
            dtpExpired = new DateTimePicker { Name = "dtpExpired", ShowCheckBox = true, Enabled = type.ExpireDate && type.ExpirePeriod == 0 };
            cobRequired = new ComboBox { Name = "cobRequired", DropDownStyle = ComboBoxStyle.DropDownList };
            cobRequired.Items.AddRange(Enum.GetNames(typeof(ChartItemRequiredStatus)));
            int top = 12;
            foreach (var row in new[] { Tuple.Create("Date", (Control)dtpDate), Tuple.Create("Value", (Control)teValue),
                                        Tuple.Create(type.ExpirePeriod > 0 ? "Expires (" + type.ExpirePeriodInfo + ")" : "Expires", (Control)dtpExpired),
                                        Tuple.Create("Required", (Control)cobRequired) })
            {
                if (row.Item2 == dtpExpired && !type.ExpireDate)
                    continue;
                Controls.Add(new Label { Text = row.Item1, Left = 12, Top = top + 3, Width = 130 });
                row.Item2.Left = 150; row.Item2.Top = top; row.Item2.Width = 215;
                Controls.Add(row.Item2);
                top += 30;
            }
            foreach (var dtp in new[] { dtpDate, dtpExpired })
            {
                dtp.Format = DateTimePickerFormat.Custom;
                dtp.CustomFormat = "MM/dd/yyyy";
            }

            var btnOK = new Button { Name = "btnOK", Text = "OK", Left = 110, Top = top + 20, Width = 80, Enabled = editable };
            btnOK.Click += btnOK_Click;
            var btnDelete = new Button { Name = "btnDelete", Text = "Delete", Left = 197, Top = top + 20, Width = 80, Enabled = editable, Visible = saved };
            btnDelete.Click += btnDelete_Click;
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 285, Top = top + 20, Width = 80, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { btnOK, btnDelete, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(380, top + 60);
        }
    }
}
