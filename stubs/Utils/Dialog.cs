// Replacement for the maker's Utils library (not available): Utils.Dialog, the small question dialogs.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Utils.Dialog
{
    /// <summary>Asks for a date; Value is the date shown and, after OK, the date chosen.</summary>
    public class AskDate : Form
    {
        readonly DateTimePicker dtpValue;

        public AskDate()
        {
            Text = "Date";
            ClientSize = new Size(250, 85);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            dtpValue = new DateTimePicker { Name = "dtpValue", Left = 12, Top = 12, Width = 226, Format = DateTimePickerFormat.Custom, CustomFormat = "MM/dd/yyyy" };
            var btnOK = new Button { Name = "btnOK", Text = "OK", Left = 72, Top = 50, Width = 80, DialogResult = DialogResult.OK };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 158, Top = 50, Width = 80, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { dtpValue, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public DateTime Value
        {
            get { return dtpValue.Value.Date; }
            set { dtpValue.Value = value; }
        }
    }
}
