/*
 * A dialog that edits an SOFModel in place. The constructor fills the address list and builds one
 * mobility checkbox per entry in SOFModel.Mobilities, then FillSOF copies the model into the
 * controls and rebuilds the schedule table with one date picker per shift. Shift pickers write
 * their dates straight into their shift. All other fields reach the model only through CaptureSOF,
 * which runs on SAVE and when the signed date changes. While FillSOF runs, blockSignal_ keeps the
 * change handlers from firing.
 */
using DBMapper;
using DBMapper.Mappers;
using TELBELIA.DomainModel.Cloud.EVNENIA;
using TELBELIA.Persistence;
using TELBELIA.Persistence.Facade;
using TELBELIA.Persistence.Facade.Cloud.Common;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TELBELIA.DomainModel.Cloud.EVNENIA
{
    public class SOFForm : Form
    {
        /// <summary>
        /// The caller's own model instance; the SOF property returns this same reference, so edits
        /// made here are visible to the caller.
        /// </summary>
        private SOFModel sof_;

        private Label label1;
        private TextBox teName;
        private DateTimePicker dtpSigned;
        private Label label5;
        private Label label6;
        private TextBox teManager;
        private TextBox tePhone;
        private Label label7;
        private GroupBox gbMob;
        private GroupBox groupBox3;
        private RadioButton rRound;
        private RadioButton rOneWay;
        private Label label8;
        private GroupBox groupBox4;
        private RadioButton rNoPublic;
        private RadioButton rYesPublic;
        private Label label9;
        private TextBox teNotReason;
        private GroupBox groupBox5;
        private TextBox teComment;
        private FlowLayoutPanel gbMobility;
        /// <summary>
        /// Maps each mobility flag to its checkbox; filled once in the constructor, then read by
        /// both FillSOF and CaptureSOF.
        /// </summary>
        private System.Collections.Generic.Dictionary<SOFMobilityType, CheckBox> chkMobility = new System.Collections.Generic.Dictionary<SOFMobilityType, CheckBox>();
        private TableLayoutPanel tblScheduleInfo;
        private RadioButton rbNew;
        private RadioButton rbRenewal;
        private ComboBox cobAddresses;
        private Label label2;
        private RadioButton rbChange;
        /// <summary>
        /// True while FillSOF sets control values, so their ValueChanged handlers return early;
        /// without it, setting dtpSigned.Value would re-enter dtpSigned_ValueChanged and call
        /// FillSOF again.
        /// </summary>
        private bool blockSignal_ = false;
        private Label label3;
        private TextBox teFax;
        private Button button2;
        private System.ComponentModel.IContainer components = null;

        public SOFForm(SOFModel sof)
        {
            sof_ = sof;

            // Must run first, because it creates cobAddresses and gbMobility, which the loops
            // below use.
            InitializeComponent();

            foreach (var addr in SOFLocationModel.Locations)
            {
                // Each item's key is the item count at insert time, so keys run 0, 1, 2 in list
                // order; FillSOF later matches the model's location by comparing its Description
                // with each item's Name.
                var o = new KeyItem(cobAddresses.Items.Count, addr.Description, addr);
                cobAddresses.Items.Add(o);
            }

            cobAddresses.DisplayMember = "Name";

            foreach (var m in SOFModel.Mobilities.Keys)
            {
                var chk = new CheckBox();
                chk.Text = SOFModel.Mobilities[m];
                chk.Tag = m;

                gbMobility.Controls.Add(chk);
                chkMobility.Add(m, chk);
            }

            // Runs after the address items and checkboxes exist, so FillSOF can select and check
            // them.
            FillSOF(sof_);
        }

        /// <summary>
        /// Copies every model field into the controls. It rebuilds the schedule table from scratch
        /// each time, so it is safe to call again after the model changes.
        /// </summary>
        void FillSOF(SOFModel sof)
        {
            blockSignal_ = true;

            teName.Text = sof.ClientName;

            // One header row plus one row per shift, plus one spare; for example, 3 shifts give
            // RowCount 5, with rows 0 to 3 used.
            tblScheduleInfo.RowCount = sof.Shifts.Count + 2;
            tblScheduleInfo.RowStyles.Clear();
            // ToList takes a copy, because disposing a control removes it from this collection
            // during the loop; Clear alone would detach the old controls without disposing them.
            foreach (var c in tblScheduleInfo.Controls.Cast<Control>().ToList()) c.Dispose();
            tblScheduleInfo.Controls.Clear();

            // Add starts-at row
            int row = 0;
            tblScheduleInfo.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            var lblAt = new Label
            {
                Text = "Schedule starts at: " + sof.ScheduleDate.ToString("MM/dd/yyyy"),
                Dock = DockStyle.Fill,
                AutoSize = true
            };
            tblScheduleInfo.Controls.Add(lblAt, 0, row);
            tblScheduleInfo.SetColumnSpan(lblAt, 2);

            dtpSigned.Value = sof.DateSigned;
            // The signed date stays editable only until the form has a DataFormId.
            dtpSigned.Enabled = !sof.DataFormId.HasValue;  // already saved and signed

            foreach (var shift in sof.Shifts)
            {
                row++;
                tblScheduleInfo.RowStyles.Add(new RowStyle(SizeType.AutoSize));

                var lblShift = new Label
                {
                    Text = string.Format("\n Shift: {0}, Apointment Time: {1}, Return Pickup Time: {2}, {3}x Week ({4}), First Day:", shift.Shift,
                        (DateTime.Today + shift.Apointment).ToString("hh:mm tt"), 
                        (DateTime.Today + shift.Return).ToString("hh:mm tt"),
                        shift.WeekDaysCount, shift.WeekDaysText),
                    Dock = DockStyle.Fill,
                    AutoSize = true,
                    TextAlign = ContentAlignment.TopLeft
                    
                };
                tblScheduleInfo.Controls.Add(lblShift, 0, row);

                var dtp = new DateTimePicker
                {
                    Value = shift.FirstDay.Date,
                    Dock = DockStyle.Fill,
                };

                // Value is set in the initializer before this handler is attached, so creating the
                // picker raises no change; Tag links the picker to the shift it edits.
                dtp.ValueChanged += dtp_ValueChanged;
                dtp.Tag = shift;
                tblScheduleInfo.Controls.Add(dtp, 1, row);
            }

            // Replaces the designer's 50% first column so the shift labels size to their text.
            tblScheduleInfo.ColumnStyles[0] = new ColumnStyle(SizeType.AutoSize);

            foreach (var m in chkMobility.Keys)
            {
                var chk = chkMobility[m];
                // A box is checked when its flag's bits overlap the model's Mobility; for example,
                // Mobility 5 (1|4) checks the boxes for flags 1 and 4.
                chk.Checked = (sof.Mobility & m) != 0;
            }

            rbNew.Checked = sof.Type == SOFType.New;
            rbRenewal.Checked = sof.Type == SOFType.Renewal;
            rbChange.Checked = sof.Type == SOFType.Change;
            
            rRound.Checked = sof.RoundTrip;
            rOneWay.Checked = !sof.RoundTrip;

            rYesPublic.Checked = sof.UsePublic;
            rNoPublic.Checked = !sof.UsePublic;

            teNotReason.Text = sof.WhyNotUsePublic;

            teManager.Text = sof.ManagerName;
            tePhone.Text = sof.ManagerPhone;
            teFax.Text = sof.ManagerFax;

            teComment.Text = sof.Comment;


            KeyItem selected = null;

            // The last item whose Name equals the location's Description wins; with no location or
            // no match, selected stays null and the selection is cleared.
            foreach (var o in cobAddresses.Items)
            {
                if (o is KeyItem && sof.Location != null && sof.Location.Description == (o as KeyItem).Name)
                    selected = o as KeyItem;
            }

            cobAddresses.SelectedItem = selected;

            blockSignal_ = false;
        }

        private void dtp_ValueChanged(object sender, EventArgs e)
        {
            if (blockSignal_)
                return;

            if (sender is DateTimePicker dtp)
            {
                // Only the date part is stored, directly on the shift, so these edits need no
                // CaptureSOF.
                if (dtp.Tag is SOFShiftModel shft)
                {
                    shft.FirstDay = dtp.Value.Date;
                }
            }
        }


        /// <summary>
        /// Reads the controls back into sof_. The client name is skipped because its box is
        /// read-only, and shift first days are skipped because their pickers already wrote them.
        /// </summary>
        void CaptureSOF()
        {
            sof_.ManagerName = teManager.Text;
            sof_.ManagerPhone = tePhone.Text;
            sof_.ManagerFax = teFax.Text;

            sof_.Comment = teComment.Text;

            sof_.DateSigned = dtpSigned.Value;

            // When neither New nor Renewal is checked, the type falls back to Change.
            sof_.Type = rbNew.Checked ? SOFType.New : rbRenewal.Checked ? SOFType.Renewal : SOFType.Change;
            sof_.RoundTrip = rRound.Checked;
            sof_.UsePublic = rYesPublic.Checked;
            // The reason is discarded whenever public transport is answered yes.
            sof_.WhyNotUsePublic = sof_.UsePublic ? "" : teNotReason.Text;
            sof_.Mobility = SOFMobilityType.None;

            foreach (var e in chkMobility.Keys)
            {
                // Mobility was reset to None, so summing the checked flags rebuilds it; for
                // distinct single-bit flags this equals OR, e.g. 1 and 4 give 5.
                if (chkMobility[e].Checked) sof_.Mobility += (int)e;
            }

            // Null when no address is selected.
            sof_.Location = (cobAddresses.SelectedItem as KeyItem)?.Value as SOFLocationModel;
        }

        private void dtpSigned_ValueChanged(object sender, EventArgs e)
        {
            if (blockSignal_)
                return;

            // Capture comes first so the user's unsaved edits survive, since FillSOF below
            // overwrites every control from the model.
            CaptureSOF();

            foreach (var shft in sof_.Shifts)
                shft.DefaultFirstVisitDay(sof_.DateSigned, sof_.ScheduleDate);

            FillSOF(sof_);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is OK, so a modal ShowDialog returns OK once this capture
            // has run.
            CaptureSOF();
        }

        /// <summary>
        /// Returns processed model
        /// </summary>
        public SOFModel SOF
        {
            get
            {
                return sof_;
            }
        }


        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The default radio choices here are replaced by FillSOF, and dtpSigned's
        /// ValueChanged is wired here, which is why FillSOF needs blockSignal_.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.teName = new System.Windows.Forms.TextBox();
            this.dtpSigned = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.teManager = new System.Windows.Forms.TextBox();
            this.tePhone = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.gbMob = new System.Windows.Forms.GroupBox();
            this.gbMobility = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rRound = new System.Windows.Forms.RadioButton();
            this.rOneWay = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rNoPublic = new System.Windows.Forms.RadioButton();
            this.rYesPublic = new System.Windows.Forms.RadioButton();
            this.label9 = new System.Windows.Forms.Label();
            this.teNotReason = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.teComment = new System.Windows.Forms.TextBox();
            this.tblScheduleInfo = new System.Windows.Forms.TableLayoutPanel();
            this.rbNew = new System.Windows.Forms.RadioButton();
            this.rbRenewal = new System.Windows.Forms.RadioButton();
            this.cobAddresses = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.rbChange = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.teFax = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.gbMob.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Client\'s Name:";
            // 
            // teName
            // 
            this.teName.Location = new System.Drawing.Point(140, 6);
            this.teName.Name = "teName";
            this.teName.ReadOnly = true;
            this.teName.Size = new System.Drawing.Size(988, 20);
            this.teName.TabIndex = 1;
            // 
            // dtpSigned
            // 
            this.dtpSigned.Location = new System.Drawing.Point(82, 221);
            this.dtpSigned.Name = "dtpSigned";
            this.dtpSigned.Size = new System.Drawing.Size(200, 20);
            this.dtpSigned.TabIndex = 10;
            this.dtpSigned.ValueChanged += new System.EventHandler(this.dtpSigned_ValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 225);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Date signed";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 250);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(52, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "Manager:";
            // 
            // teManager
            // 
            this.teManager.Location = new System.Drawing.Point(82, 247);
            this.teManager.Name = "teManager";
            this.teManager.Size = new System.Drawing.Size(167, 20);
            this.teManager.TabIndex = 13;
            // 
            // tePhone
            // 
            this.tePhone.Location = new System.Drawing.Point(299, 248);
            this.tePhone.Name = "tePhone";
            this.tePhone.Size = new System.Drawing.Size(90, 20);
            this.tePhone.TabIndex = 14;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(255, 250);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(38, 13);
            this.label7.TabIndex = 15;
            this.label7.Text = "Phone";
            // 
            // gbMob
            // 
            this.gbMob.Controls.Add(this.gbMobility);
            this.gbMob.Location = new System.Drawing.Point(12, 283);
            this.gbMob.Name = "gbMob";
            this.gbMob.Size = new System.Drawing.Size(1116, 54);
            this.gbMob.TabIndex = 16;
            this.gbMob.TabStop = false;
            this.gbMob.Text = "Mobility";
            // 
            // gbMobility
            // 
            this.gbMobility.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMobility.Location = new System.Drawing.Point(3, 16);
            this.gbMobility.Name = "gbMobility";
            this.gbMobility.Size = new System.Drawing.Size(1110, 35);
            this.gbMobility.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rRound);
            this.groupBox3.Controls.Add(this.rOneWay);
            this.groupBox3.Location = new System.Drawing.Point(15, 334);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(412, 48);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            // 
            // rRound
            // 
            this.rRound.AutoSize = true;
            this.rRound.Checked = true;
            this.rRound.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.rRound.Location = new System.Drawing.Point(168, 20);
            this.rRound.Name = "rRound";
            this.rRound.Size = new System.Drawing.Size(126, 17);
            this.rRound.TabIndex = 1;
            this.rRound.TabStop = true;
            this.rRound.Text = "Round Trip Transport";
            this.rRound.UseVisualStyleBackColor = true;
            // 
            // rOneWay
            // 
            this.rOneWay.AutoSize = true;
            this.rOneWay.Location = new System.Drawing.Point(7, 20);
            this.rOneWay.Name = "rOneWay";
            this.rOneWay.Size = new System.Drawing.Size(118, 17);
            this.rOneWay.TabIndex = 0;
            this.rOneWay.Text = "One Way Transport";
            this.rOneWay.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(15, 398);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(246, 13);
            this.label8.TabIndex = 18;
            this.label8.Text = "Can this Member use public transportation (Marta)?";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.rNoPublic);
            this.groupBox4.Controls.Add(this.rYesPublic);
            this.groupBox4.Location = new System.Drawing.Point(267, 389);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(160, 28);
            this.groupBox4.TabIndex = 19;
            this.groupBox4.TabStop = false;
            // 
            // rNoPublic
            // 
            this.rNoPublic.AutoSize = true;
            this.rNoPublic.Checked = true;
            this.rNoPublic.Location = new System.Drawing.Point(68, 7);
            this.rNoPublic.Name = "rNoPublic";
            this.rNoPublic.Size = new System.Drawing.Size(39, 17);
            this.rNoPublic.TabIndex = 1;
            this.rNoPublic.TabStop = true;
            this.rNoPublic.Text = "No";
            this.rNoPublic.UseVisualStyleBackColor = true;
            // 
            // rYesPublic
            // 
            this.rYesPublic.AutoSize = true;
            this.rYesPublic.Location = new System.Drawing.Point(7, 7);
            this.rYesPublic.Name = "rYesPublic";
            this.rYesPublic.Size = new System.Drawing.Size(43, 17);
            this.rYesPublic.TabIndex = 0;
            this.rYesPublic.Text = "Yes";
            this.rYesPublic.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(15, 423);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 13);
            this.label9.TabIndex = 20;
            this.label9.Text = "If no, why not?";
            // 
            // teNotReason
            // 
            this.teNotReason.Location = new System.Drawing.Point(99, 423);
            this.teNotReason.Name = "teNotReason";
            this.teNotReason.Size = new System.Drawing.Size(328, 20);
            this.teNotReason.TabIndex = 21;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.teComment);
            this.groupBox5.Location = new System.Drawing.Point(445, 343);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(683, 100);
            this.groupBox5.TabIndex = 22;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Comment:";
            // 
            // teComment
            // 
            this.teComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.teComment.Location = new System.Drawing.Point(3, 16);
            this.teComment.Multiline = true;
            this.teComment.Name = "teComment";
            this.teComment.Size = new System.Drawing.Size(677, 81);
            this.teComment.TabIndex = 0;
            // 
            // tblScheduleInfo
            // 
            this.tblScheduleInfo.ColumnCount = 2;
            this.tblScheduleInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblScheduleInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblScheduleInfo.Location = new System.Drawing.Point(12, 32);
            this.tblScheduleInfo.Name = "tblScheduleInfo";
            this.tblScheduleInfo.RowCount = 2;
            this.tblScheduleInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblScheduleInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblScheduleInfo.Size = new System.Drawing.Size(1116, 183);
            this.tblScheduleInfo.TabIndex = 24;
            // 
            // rbNew
            // 
            this.rbNew.AutoSize = true;
            this.rbNew.Location = new System.Drawing.Point(539, 251);
            this.rbNew.Name = "rbNew";
            this.rbNew.Size = new System.Drawing.Size(47, 17);
            this.rbNew.TabIndex = 25;
            this.rbNew.Text = "New";
            this.rbNew.UseVisualStyleBackColor = true;
            // 
            // rbRenewal
            // 
            this.rbRenewal.AutoSize = true;
            this.rbRenewal.Checked = true;
            this.rbRenewal.Location = new System.Drawing.Point(592, 251);
            this.rbRenewal.Name = "rbRenewal";
            this.rbRenewal.Size = new System.Drawing.Size(67, 17);
            this.rbRenewal.TabIndex = 26;
            this.rbRenewal.TabStop = true;
            this.rbRenewal.Text = "Renewal";
            this.rbRenewal.UseVisualStyleBackColor = true;
            // 
            // cobAddresses
            // 
            this.cobAddresses.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobAddresses.FormattingEnabled = true;
            this.cobAddresses.Location = new System.Drawing.Point(732, 248);
            this.cobAddresses.Name = "cobAddresses";
            this.cobAddresses.Size = new System.Drawing.Size(396, 21);
            this.cobAddresses.TabIndex = 27;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(732, 229);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(102, 13);
            this.label2.TabIndex = 28;
            this.label2.Text = "Address of services:";
            // 
            // rbChange
            // 
            this.rbChange.AutoSize = true;
            this.rbChange.Location = new System.Drawing.Point(665, 250);
            this.rbChange.Name = "rbChange";
            this.rbChange.Size = new System.Drawing.Size(62, 17);
            this.rbChange.TabIndex = 29;
            this.rbChange.Text = "Change";
            this.rbChange.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(395, 250);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 13);
            this.label3.TabIndex = 30;
            this.label3.Text = "Fax";
            // 
            // teFax
            // 
            this.teFax.Location = new System.Drawing.Point(423, 248);
            this.teFax.Name = "teFax";
            this.teFax.Size = new System.Drawing.Size(99, 20);
            this.teFax.TabIndex = 31;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button2.Location = new System.Drawing.Point(12, 457);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(415, 23);
            this.button2.TabIndex = 32;
            this.button2.Text = "SAVE";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // SOFForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1175, 492);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.teFax);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.rbChange);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cobAddresses);
            this.Controls.Add(this.rbRenewal);
            this.Controls.Add(this.rbNew);
            this.Controls.Add(this.tblScheduleInfo);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.teNotReason);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.gbMob);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tePhone);
            this.Controls.Add(this.teManager);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.dtpSigned);
            this.Controls.Add(this.teName);
            this.Controls.Add(this.label1);
            this.Name = "SOFForm";
            this.Text = "Sourtheastrans Standing Order";
            this.gbMob.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }

}
