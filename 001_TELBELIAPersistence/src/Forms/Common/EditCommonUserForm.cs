/*
 * Edits a CommonUser in place: the constructor copies its fields into text boxes, and OK, after
 * checking the name, writes the trimmed values back and closes with OK, while Cancel leaves the
 * object untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TELBELIA.DomainModel.Common;

namespace TELBELIA.Persistence.Forms.Common
{
    /// <summary>
    /// Edits a local user; OK writes the fields back into the user (the caller saves it)
    /// </summary>
    public class EditCommonUserForm : Form
    {
        CommonUser user_;
        TextBox teName, teEmail, teInitials, tePassword, teRoles;
        CheckBox chkHidden;

        public EditCommonUserForm(CommonUser user)
        {
            user_ = user;
            InitializeComponent();
            teName.Text = user.Name;
            teEmail.Text = user.Email;
            teInitials.Text = user.Initials;
            teRoles.Text = user.Roles;
            chkHidden.Checked = user.IsHidden;
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(teName.Text))
            {
                MessageBox.Show("Name is empty");
                return;
            }
            user_.Name = teName.Text.Trim();
            user_.Email = teEmail.Text.Trim();
            user_.Initials = teInitials.Text.Trim();
            user_.Roles = teRoles.Text.Trim();
            user_.IsHidden = chkHidden.Checked;
            // An empty New Password keeps the stored password; any other text is encoded through
            // Utils.text before it is stored.
            if (tePassword.Text.Length > 0)
                user_.Password = Utils.text.EncodeUserPasswordBase64(tePassword.Text);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The row helper captures top, so each call puts a label and box 30 pixels below the last
        /// and names the box from its title, e.g. "New Password" gives teNewPassword.
        /// </summary>
        void InitializeComponent()
        {
            Text = "User";
            ClientSize = new Size(380, 250);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;

            int top = 12;
            Func<string, TextBox> row = title =>
            {
                Controls.Add(new Label { Text = title, Left = 12, Top = top + 3, Width = 110 });
                var box = new TextBox { Name = "te" + title.Replace(" ", ""), Left = 130, Top = top, Width = 235 };
                Controls.Add(box);
                top += 30;
                return box;
            };
            teName = row("Name");
            teEmail = row("Email");
            teInitials = row("Initials");
            tePassword = row("New Password");
            tePassword.UseSystemPasswordChar = true;
            teRoles = row("Roles");
            chkHidden = new CheckBox { Name = "chkHidden", Text = "Hidden", Left = 130, Top = top, Width = 200 };
            Controls.Add(chkHidden);

            var btnOK = new Button { Name = "btnOK", Text = "OK", Left = 180, Top = top + 40, Width = 85 };
            btnOK.Click += btnOK_Click;
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 280, Top = top + 40, Width = 85, DialogResult = DialogResult.Cancel };
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
