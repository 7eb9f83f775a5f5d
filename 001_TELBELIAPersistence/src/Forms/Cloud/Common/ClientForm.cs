/*
 * A dialog that shows one cloud Client in text boxes, a date picker and three lookup combo boxes,
 * and writes the edits back into that same Client object. FillClient copies the client into the
 * controls. btnSave_Click copies the controls back, hands the client to the Save callback and
 * closes the form. The permission decides whether the input controls are enabled.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using LocalClientService = TELBELIA.Persistence.Facade.Common.LocalClientService;

namespace TELBELIA.Persistence.Forms.Cloud.Common
{
    /// <summary>
    /// Edits a client of the central (cloud) database
    /// </summary>
    public class ClientForm : Form
    {
        /// <summary>
        /// The cloud client form that is open for editing, if any
        /// </summary>
        public static ClientForm EditForm { get; set; }

        /// <summary>
        /// Called with the client when SAVE is pressed
        /// </summary>
        public Action<Client> Save { get; set; }

        Client client_;
        TextBox teMedicaid, teSSN, teLegalFirst, teLegalLast, teLegalMiddle, teFirst, teLast, teMiddle;
        DateTimePicker dtpBirth;
        ComboBox cobSex, cobRace, cobMarital;
        Button btnSave;

        public ClientForm(Client client, LocalClientService service, ClientEditPermission permission)
        {
            InitializeComponent();
            FillClient(client);

            // Without the EditAll flag, every direct child that is not a label or button is
            // disabled; Save stays usable.
            bool editable = (permission & ClientEditPermission.EditAll) != 0;
            foreach (Control c in Controls)
                if (!(c is Label) && !(c is Button)) c.Enabled = editable;
        }

        public void SetSaveTitle(string title)
        {
            btnSave.Text = title;
        }

        public void FillClient(Client client)
        {
            client_ = client;
            if (client == null) return;
            teMedicaid.Text = client.Medicaid;
            teSSN.Text = client.SSNCode;
            teLegalFirst.Text = client.LegalFirstName;
            teLegalLast.Text = client.LegalLastName;
            teLegalMiddle.Text = client.LegalMiddleName;
            teFirst.Text = client.FirstName;
            teLast.Text = client.LastName;
            teMiddle.Text = client.MiddleName;
            // DateTime.MinValue marks an unknown birth date: the picker shows today but unchecked,
            // and Save turns an unchecked picker back into MinValue.
            dtpBirth.Value = client.BirthDate == DateTime.MinValue ? DateTime.Today : client.BirthDate;
            dtpBirth.Checked = client.BirthDate != DateTime.MinValue;
            SelectLookup(cobSex, client.Sex);
            SelectLookup(cobRace, client.Race);
            SelectLookup(cobMarital, client.Marital);
        }

        static void SelectLookup(ComboBox combo, int? id)
        {
            // A null id searches for -1, which matches no item, so the selection is cleared; an id
            // missing from the list clears it too.
            combo.SelectedItem = combo.Items.Cast<LookupItem>().FirstOrDefault(x => x.Id == (id ?? -1));
        }

        static int? Lookup(ComboBox combo)
        {
            var id = (combo.SelectedItem as LookupItem)?.Id ?? -1;
            // No selection, or an id of zero or less, is stored as null.
            return id > 0 ? id : (int?)null;
        }

        void btnSave_Click(object sender, EventArgs e)
        {
            // Blank Medicaid and SSN become null, whereas the names are trimmed and kept even when
            // empty.
            client_.Medicaid = string.IsNullOrWhiteSpace(teMedicaid.Text) ? null : teMedicaid.Text.Trim();
            client_.SSNCode = string.IsNullOrWhiteSpace(teSSN.Text) ? null : teSSN.Text.Trim();
            client_.LegalFirstName = teLegalFirst.Text.Trim();
            client_.LegalLastName = teLegalLast.Text.Trim();
            client_.LegalMiddleName = teLegalMiddle.Text.Trim();
            client_.FirstName = teFirst.Text.Trim();
            client_.LastName = teLast.Text.Trim();
            client_.MiddleName = teMiddle.Text.Trim();
            client_.BirthDate = dtpBirth.Checked ? dtpBirth.Value.Date : DateTime.MinValue;
            client_.Sex = Lookup(cobSex);
            client_.Race = Lookup(cobRace);
            client_.Marital = Lookup(cobMarital);

            // The client is changed in place before the callback runs; the form closes whether or
            // not Save is set.
            Save?.Invoke(client_);
            Close();
        }

        class LookupItem
        {
            public int Id { get; set; }
            public string Value { get; set; }
            public override string ToString() { return Value; }
        }

        /// <summary>
        /// The row lambda places a label and its control, then moves top down 30 pixels, so the
        /// call order sets the screen order; the buttons sit 20 pixels below the last row.
        /// </summary>
        void InitializeComponent()
        {
            Text = "Client";
            ClientSize = new Size(420, 470);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;

            int top = 12;
            Func<string, Control, Control> row = (title, control) =>
            {
                Controls.Add(new Label { Text = title, Left = 12, Top = top + 3, Width = 130 });
                control.Left = 150; control.Top = top; control.Width = 255;
                Controls.Add(control);
                top += 30;
                return control;
            };
            teMedicaid = (TextBox)row("Medicaid", new TextBox { Name = "teMedicaid" });
            teSSN = (TextBox)row("SSN", new TextBox { Name = "teSSN" });
            teLegalLast = (TextBox)row("Legal Last Name", new TextBox { Name = "teLegalLast" });
            teLegalFirst = (TextBox)row("Legal First Name", new TextBox { Name = "teLegalFirst" });
            teLegalMiddle = (TextBox)row("Legal Middle Name", new TextBox { Name = "teLegalMiddle" });
            teLast = (TextBox)row("Last Name", new TextBox { Name = "teLast" });
            teFirst = (TextBox)row("First Name", new TextBox { Name = "teFirst" });
            teMiddle = (TextBox)row("Middle Name", new TextBox { Name = "teMiddle" });
            dtpBirth = (DateTimePicker)row("Date of Birth", new DateTimePicker { Name = "dtpBirth", Format = DateTimePickerFormat.Custom, CustomFormat = "MM/dd/yyyy", ShowCheckBox = true });
            cobSex = (ComboBox)row("Sex", LookupCombo("cobSex", LookupField.Sex));
            cobRace = (ComboBox)row("Race", LookupCombo("cobRace", LookupField.Race));
            cobMarital = (ComboBox)row("Marital Status", LookupCombo("cobMarital", LookupField.Marital));

            btnSave = new Button { Name = "btnSave", Text = "Save", Left = 150, Top = top + 20, Width = 120, Height = 30 };
            btnSave.Click += btnSave_Click;
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 285, Top = top + 20, Width = 120, Height = 30, DialogResult = DialogResult.Cancel };
            btnCancel.Click += (s, e) => Close();
            Controls.Add(btnSave);
            Controls.Add(btnCancel);
            CancelButton = btnCancel;
        }

        static ComboBox LookupCombo(string name, LookupField field)
        {
            var combo = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList };
            // Items come from LookupFacade.GetValues for the field with an empty second argument;
            // each keeps its LookupValueId and shows its Value through ToString.
            combo.Items.AddRange(LookupFacade.GetValues((int)field, "").Select(x => new LookupItem { Id = x.LookupValueId, Value = x.Value }).ToArray());
            return combo;
        }
    }
}
