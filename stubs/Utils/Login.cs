// Replacement for the maker's Utils library (not available): the login dialog.
// A list of users, a password box; OK calls the login method and the dialog stays open on a refusal.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Utils.Service
{
    public static class Login
    {
        public delegate List<object> LoadUsersMethod();
        public delegate bool LoginUserMethod(int userId, string password);

        public static bool Authentificate(LoadUsersMethod load, LoginUserMethod login, string valueMember, string displayMember)
        {
            using (var form = new Form { Text = "Login", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen,
                                         ClientSize = new Size(300, 130), MaximizeBox = false, MinimizeBox = false })
            {
                var users = new ComboBox { Left = 90, Top = 15, Width = 195, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = displayMember };
                users.Items.AddRange(load().ToArray());
                if (users.Items.Count > 0) users.SelectedIndex = 0;
                var password = new TextBox { Left = 90, Top = 50, Width = 195, UseSystemPasswordChar = true };
                var ok = new Button { Text = "OK", Left = 120, Top = 90, Width = 75 };
                var cancel = new Button { Text = "Cancel", Left = 210, Top = 90, Width = 75, DialogResult = DialogResult.Cancel };
                form.Controls.AddRange(new Control[] {
                    new Label { Text = "User", Left = 15, Top = 18, Width = 70 }, users,
                    new Label { Text = "Password", Left = 15, Top = 53, Width = 70 }, password, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                ok.Click += (s, e) =>
                {
                    var user = users.SelectedItem;
                    if (user == null) return;
                    var id = Convert.ToInt32(user.GetType().GetProperty(valueMember).GetValue(user));
                    if (login(id, password.Text))
                    {
                        form.DialogResult = DialogResult.OK;
                        return;
                    }
                    MessageBox.Show(form, "Wrong password", "Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    password.Text = "";
                    password.Focus();
                };
                return form.ShowDialog() == DialogResult.OK;
            }
        }
    }
}
