/*
 * Two WinForms dialogs over stored network files. NetworkFilePackageForm lists the active files of
 * one section and uid in a grid. It keeps each row's NetworkFile in the row's Tag, so Open and
 * Deactivate act on the selected row, and it reloads the grid from the database after each add or
 * deactivation. ScanFolderBrowser lets the user pick a folder and check files in it, and Files
 * returns the checked names joined to that folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Database.Connection
{
    /// <summary>
    /// The files of a package: add, open, deactivate (unless read-only)
    /// </summary>
    public class NetworkFilePackageForm : Form
    {
        readonly NetworkFileParams params_;
        readonly bool canAdd_, canDeactivate_;
        DataGridView gvFiles;
        Button btnAdd, btnOpen, btnDeactivate;

        /// <summary>
        /// InitializeComponent must run before ReadOnly and LoadFiles, which use the controls it
        /// creates; canAdd and canDeactivate are upper limits that ReadOnly can only narrow.
        /// </summary>
        public NetworkFilePackageForm(string section, string uid, bool canAdd, bool canDeactivate)
        {
            params_ = new NetworkFileParams(section, uid);
            canAdd_ = canAdd;
            canDeactivate_ = canDeactivate;
            InitializeComponent();
            ReadOnly = false;
            Text = "Files " + uid;
            LoadFiles();
        }

        /// <summary>
        /// Write-only: true hides Add and Deactivate, while false shows each only if its
        /// constructor flag allows it.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                btnAdd.Visible = canAdd_ && !value;
                btnDeactivate.Visible = canDeactivate_ && !value;
            }
        }

        NetworkFile Selected
        {
            get { return gvFiles.CurrentRow == null ? null : gvFiles.CurrentRow.Tag as NetworkFile; }
        }

        void LoadFiles()
        {
            gvFiles.Rows.Clear();
            // Get returns null when the uid has no active files, which leaves the grid empty.
            var package = NetworkFilePackage.Get(params_.Section, params_.UID, null);
            if (package == null)
                return;
            foreach (var f in package.Files(null))
            {
                int n = gvFiles.Rows.Add(DTime.ToMMddyyyy(f.EffectiveDate, "/"), f.FullTitle, f.File.Size, f.File.UserCreate);
                // Selected reads the NetworkFile back from this Tag.
                gvFiles.Rows[n].Tag = f;
            }
        }

        void btnAdd_Click(object sender, EventArgs e)
        {
            if (NetworkFilePackage.AddWithDate(params_, this, true))
                LoadFiles();
        }

        void btnOpen_Click(object sender, EventArgs e)
        {
            if (Selected != null)
                Selected.View();
        }

        void btnDeactivate_Click(object sender, EventArgs e)
        {
            var f = Selected;
            // With no row selected, or if the user answers No, nothing changes.
            if (f != null && MessageBox.Show(this, "Deactivate " + f.FullTitle + "?", Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                f.Deactivate();
                LoadFiles();
            }
        }

        void InitializeComponent()
        {
            ClientSize = new Size(560, 330);
            StartPosition = FormStartPosition.CenterScreen;

            gvFiles = new DataGridView
            {
                Name = "gvFiles", Left = 12, Top = 12, Width = 536, Height = 270, ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, RowHeadersVisible = false,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            gvFiles.Columns.Add("cDate", "Date");
            gvFiles.Columns.Add("cTitle", "Title");
            gvFiles.Columns.Add("cSize", "Size");
            gvFiles.Columns.Add("cUser", "Added by");
            gvFiles.Columns["cTitle"].Width = 230;
            gvFiles.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) btnOpen_Click(s, e); };

            btnAdd = new Button { Name = "btnAdd", Text = "Add", Left = 12, Top = 292, Width = 90, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnAdd.Click += btnAdd_Click;
            btnOpen = new Button { Name = "btnOpen", Text = "Open", Left = 112, Top = 292, Width = 90, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnOpen.Click += btnOpen_Click;
            btnDeactivate = new Button { Name = "btnDeactivate", Text = "Deactivate", Left = 212, Top = 292, Width = 90, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnDeactivate.Click += btnDeactivate_Click;
            var btnClose = new Button { Name = "btnClose", Text = "Close", Left = 458, Top = 292, Width = 90, DialogResult = DialogResult.Cancel,
                                        Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { gvFiles, btnAdd, btnOpen, btnDeactivate, btnClose });
            CancelButton = btnClose;
        }
    }

    /// <summary>
    /// Stand-in for the scanner (a device): picks the scanner's files from the folder the scanner saves to
    /// </summary>
    public class ScanFolderBrowser : Form
    {
        /// <summary>
        /// Static, so a folder chosen in one dialog becomes the default of the next one; it starts
        /// at My Documents.
        /// </summary>
        static string folder_ = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        TextBox teFolder;
        CheckedListBox clbFiles;

        public ScanFolderBrowser()
        {
            InitializeComponent();
            // Setting the text fires teFolder_TextChanged, which loads the list when the folder
            // exists.
            teFolder.Text = folder_;
        }

        public string[] Files
        {
            get { return clbFiles.CheckedItems.Cast<string>().Select(x => Path.Combine(folder_, x)).ToArray(); }
        }

        void LoadFiles()
        {
            clbFiles.Items.Clear();
            if (Directory.Exists(folder_))
                clbFiles.Items.AddRange(Directory.GetFiles(folder_).Select(Path.GetFileName).OrderBy(x => x).ToArray());
        }

        void teFolder_TextChanged(object sender, EventArgs e)
        {
            // Text that is not an existing folder is ignored, so the last valid folder and its
            // list stay.
            if (Directory.Exists(teFolder.Text))
            {
                folder_ = teFolder.Text;
                LoadFiles();
            }
        }

        void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var fd = new FolderBrowserDialog { SelectedPath = folder_ })
                if (fd.ShowDialog(this) == DialogResult.OK)
                    teFolder.Text = fd.SelectedPath;
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            // With nothing checked, OK leaves the dialog open.
            if (clbFiles.CheckedItems.Count > 0)
                DialogResult = DialogResult.OK;
        }

        void InitializeComponent()
        {
            Text = "Scanned Files";
            ClientSize = new Size(420, 330);
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;

            teFolder = new TextBox { Name = "teFolder", Left = 12, Top = 12, Width = 356, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            teFolder.TextChanged += teFolder_TextChanged;
            var btnBrowse = new Button { Name = "btnBrowse", Text = "...", Left = 374, Top = 11, Width = 34, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnBrowse.Click += btnBrowse_Click;
            clbFiles = new CheckedListBox
            {
                Name = "clbFiles", Left = 12, Top = 42, Width = 396, Height = 240, CheckOnClick = true,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            var btnOK = new Button { Name = "btnOK", Text = "OK", Left = 232, Top = 292, Width = 85, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnOK.Click += btnOK_Click;
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 323, Top = 292, Width = 85, DialogResult = DialogResult.Cancel,
                                         Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { teFolder, btnBrowse, clbFiles, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
