// Replacement for the maker's Utils library (not available): Utils.Dialog, the small question dialogs
// (a date, one of a list of items, a text).
using System;
using System.Drawing;
using System.Linq;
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

    /// <summary>Asks for one of the items, shown by displayMember; Value is the item shown and, after OK, the item chosen.</summary>
    public class AskItem : Form
    {
        readonly ComboBox cobValue;
        readonly string valueMember_;

        public AskItem(object[] items, string valueMember, string displayMember)
        {
            valueMember_ = valueMember;
            Text = "Select";
            ClientSize = new Size(300, 85);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            cobValue = new ComboBox { Name = "cobValue", Left = 12, Top = 12, Width = 276, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = displayMember };
            cobValue.Items.AddRange(items);
            var btnOK = new Button { Name = "btnOK", Text = "OK", Left = 122, Top = 50, Width = 80, DialogResult = DialogResult.OK };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 208, Top = 50, Width = 80, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { cobValue, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        object Key(object item) => item?.GetType().GetProperty(valueMember_)?.GetValue(item);

        public object Value
        {
            get { return cobValue.SelectedItem; }
            set { cobValue.SelectedItem = value == null ? null : cobValue.Items.Cast<object>().FirstOrDefault(x => Equals(Key(x), Key(value))); }
        }
    }

    /// <summary>Asks for a text; Value is the text shown and, after OK, the text written.</summary>
    public class AskText : Form
    {
        readonly TextBox teValue;

        public AskText()
        {
            Text = "Text";
            ClientSize = new Size(400, 160);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            teValue = new TextBox { Name = "teValue", Left = 12, Top = 12, Width = 376, Height = 100, Multiline = true };
            var btnOK = new Button { Name = "btnOK", Text = "OK", Left = 222, Top = 125, Width = 80, DialogResult = DialogResult.OK };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 308, Top = 125, Width = 80, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { teValue, btnOK, btnCancel });
            CancelButton = btnCancel;
        }

        public string Value
        {
            get { return teValue.Text; }
            set { teValue.Text = value; }
        }
    }
}
