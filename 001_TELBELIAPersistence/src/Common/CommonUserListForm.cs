/*
 * Shows the department's users in a read-only grid and, unless opened read-only, passes Add and
 * Edit to CommonUserService; the grid is reloaded only when that service reports a change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TELBELIA.DomainModel.Common;
using TELBELIA.Persistence.Facade.Common;

namespace TELBELIA.Persistence.Common
{
    /// <summary>
    /// The department's local users; Add and Edit open the user form, unless read-only
    /// </summary>
    public class CommonUserListForm : Form
    {
        DataGridView gvUsers;
        Button btnAdd, btnEdit;

        public CommonUserListForm(bool readOnly)
        {
            InitializeComponent();
            btnAdd.Enabled = btnEdit.Enabled = !readOnly;
            LoadUsers();
        }

        void LoadUsers()
        {
            gvUsers.DataSource = CommonUserService.GetWithoutRemote(true);
        }

        void btnAdd_Click(object sender, EventArgs e)
        {
            if (CommonUserService.AddNew())
                LoadUsers();
        }

        void btnEdit_Click(object sender, EventArgs e)
        {
            var user = gvUsers.CurrentRow?.DataBoundItem as CommonUser;
            if (user != null && CommonUserService.Edit(user))
                LoadUsers();
        }

        /// <summary>
        /// Double-clicking a row runs Edit only while the Edit button is enabled, and a
        /// double-click on the header row, whose row index is -1, is ignored.
        /// </summary>
        void InitializeComponent()
        {
            Text = "Users";
            ClientSize = new Size(640, 400);
            StartPosition = FormStartPosition.CenterParent;

            gvUsers = new DataGridView
            {
                Name = "gvUsers", Left = 12, Top = 12, Width = 616, Height = 335, ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoGenerateColumns = false,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            gvUsers.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name", HeaderText = "Name", Width = 200 });
            gvUsers.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Email", HeaderText = "Email", Width = 200 });
            gvUsers.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Initials", HeaderText = "Initials", Width = 60 });
            gvUsers.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Roles", HeaderText = "Roles", Width = 120 });
            gvUsers.CellDoubleClick += (s, e) => { if (btnEdit.Enabled && e.RowIndex >= 0) btnEdit_Click(s, e); };

            btnAdd = new Button { Name = "btnAdd", Text = "Add", Left = 12, Top = 357, Width = 90, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnAdd.Click += btnAdd_Click;
            btnEdit = new Button { Name = "btnEdit", Text = "Edit", Left = 112, Top = 357, Width = 90, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnEdit.Click += btnEdit_Click;
            var btnClose = new Button { Name = "btnClose", Text = "Close", Left = 538, Top = 357, Width = 90, DialogResult = DialogResult.Cancel,
                                        Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { gvUsers, btnAdd, btnEdit, btnClose });
            CancelButton = btnClose;
        }
    }
}
