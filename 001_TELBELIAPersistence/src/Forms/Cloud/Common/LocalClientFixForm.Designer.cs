namespace TELBELIA.Persistence.Forms.Cloud.Common
{
    partial class LocalClientFixForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gvFields = new System.Windows.Forms.DataGridView();
            this.cField = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cAction = new System.Windows.Forms.DataGridViewButtonColumn();
            this.cRemote = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSave = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gvFields)).BeginInit();
            this.SuspendLayout();
            // 
            // gvFields
            // 
            this.gvFields.AllowUserToAddRows = false;
            this.gvFields.AllowUserToDeleteRows = false;
            this.gvFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvFields.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cField,
            this.cLocal,
            this.cAction,
            this.cRemote});
            this.gvFields.Dock = System.Windows.Forms.DockStyle.Top;
            this.gvFields.Location = new System.Drawing.Point(0, 0);
            this.gvFields.Name = "gvFields";
            this.gvFields.ReadOnly = true;
            this.gvFields.RowHeadersVisible = false;
            this.gvFields.Size = new System.Drawing.Size(936, 466);
            this.gvFields.TabIndex = 35;
            this.gvFields.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvFields_CellContentClick);
            // 
            // cField
            // 
            this.cField.HeaderText = "Field";
            this.cField.Name = "cField";
            this.cField.ReadOnly = true;
            // 
            // cLocal
            // 
            this.cLocal.HeaderText = "Local Client";
            this.cLocal.Name = "cLocal";
            this.cLocal.ReadOnly = true;
            // 
            // cAction
            // 
            this.cAction.HeaderText = "";
            this.cAction.Name = "cAction";
            this.cAction.ReadOnly = true;
            this.cAction.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.cAction.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // cRemote
            // 
            this.cRemote.HeaderText = "Central Database";
            this.cRemote.Name = "cRemote";
            this.cRemote.ReadOnly = true;
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(793, 472);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(131, 52);
            this.btnSave.TabIndex = 36;
            this.btnSave.Text = "SAVE";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // LocalClientFixForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(936, 545);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.gvFields);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "LocalClientFixForm";
            this.Text = "Client Form";
            ((System.ComponentModel.ISupportInitialize)(this.gvFields)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView gvFields;
        private System.Windows.Forms.DataGridViewTextBoxColumn cField;
        private System.Windows.Forms.DataGridViewTextBoxColumn cLocal;
        private System.Windows.Forms.DataGridViewButtonColumn cAction;
        private System.Windows.Forms.DataGridViewTextBoxColumn cRemote;
        private System.Windows.Forms.Button btnSave;
    }
}
