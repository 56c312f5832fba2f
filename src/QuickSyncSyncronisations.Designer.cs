namespace QuickSync
{
    partial class QuickSyncSyncronisations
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickSyncSyncronisations));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("QuickSync");
            this.lblSource = new System.Windows.Forms.Label();
            this.lblDestination = new System.Windows.Forms.Label();
            this.lblOverwrite = new System.Windows.Forms.Label();
            this.lblMatchOnBinary = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pbQuickSync = new System.Windows.Forms.PictureBox();
            this.tcQuickSync = new System.Windows.Forms.TabControl();
            this.tpInterval = new System.Windows.Forms.TabPage();
            this.cbActiveInterval = new System.Windows.Forms.CheckBox();
            this.nudDays = new System.Windows.Forms.NumericUpDown();
            this.lblDays = new System.Windows.Forms.Label();
            this.lblSynchronisationInterval = new System.Windows.Forms.Label();
            this.nudHours = new System.Windows.Forms.NumericUpDown();
            this.lblHours = new System.Windows.Forms.Label();
            this.lblMinutes = new System.Windows.Forms.Label();
            this.lblSeconds = new System.Windows.Forms.Label();
            this.nudMinutes = new System.Windows.Forms.NumericUpDown();
            this.nudSeconds = new System.Windows.Forms.NumericUpDown();
            this.tpDate = new System.Windows.Forms.TabPage();
            this.cbActiveDate = new System.Windows.Forms.CheckBox();
            this.nudHourDate = new System.Windows.Forms.NumericUpDown();
            this.lblHourDate = new System.Windows.Forms.Label();
            this.lblMinutesDate = new System.Windows.Forms.Label();
            this.lblSecondsDate = new System.Windows.Forms.Label();
            this.nudMinuteDate = new System.Windows.Forms.NumericUpDown();
            this.nudSecondsDate = new System.Windows.Forms.NumericUpDown();
            this.lblDateDate = new System.Windows.Forms.Label();
            this.dtpQuickSync = new System.Windows.Forms.DateTimePicker();
            this.btnSynchroniseNow = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnBackupPath = new System.Windows.Forms.Button();
            this.btnDestination = new System.Windows.Forms.Button();
            this.btnSource = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.tbBackupPath = new System.Windows.Forms.TextBox();
            this.cbMatchOnBinary = new System.Windows.Forms.CheckBox();
            this.cbOverwrite = new System.Windows.Forms.ComboBox();
            this.tbSource = new System.Windows.Forms.TextBox();
            this.tbDestination = new System.Windows.Forms.TextBox();
            this.lblBackupPath = new System.Windows.Forms.Label();
            this.lblQuickSync = new System.Windows.Forms.Label();
            this.ofdSelectFile = new System.Windows.Forms.OpenFileDialog();
            this.fbdSelectFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.tvQuickSync = new System.Windows.Forms.TreeView();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbQuickSync)).BeginInit();
            this.tcQuickSync.SuspendLayout();
            this.tpInterval.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSeconds)).BeginInit();
            this.tpDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudHourDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinuteDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSecondsDate)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSource
            // 
            this.lblSource.AutoSize = true;
            this.lblSource.Location = new System.Drawing.Point(21, 27);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(47, 13);
            this.lblSource.TabIndex = 1;
            this.lblSource.Text = "Source: ";
            // 
            // lblDestination
            // 
            this.lblDestination.AutoSize = true;
            this.lblDestination.Location = new System.Drawing.Point(21, 57);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Size = new System.Drawing.Size(66, 13);
            this.lblDestination.TabIndex = 2;
            this.lblDestination.Text = "Destination: ";
            // 
            // lblOverwrite
            // 
            this.lblOverwrite.AutoSize = true;
            this.lblOverwrite.Location = new System.Drawing.Point(21, 87);
            this.lblOverwrite.Name = "lblOverwrite";
            this.lblOverwrite.Size = new System.Drawing.Size(55, 13);
            this.lblOverwrite.TabIndex = 3;
            this.lblOverwrite.Text = "Overwrite:";
            // 
            // lblMatchOnBinary
            // 
            this.lblMatchOnBinary.AutoSize = true;
            this.lblMatchOnBinary.Location = new System.Drawing.Point(21, 117);
            this.lblMatchOnBinary.Name = "lblMatchOnBinary";
            this.lblMatchOnBinary.Size = new System.Drawing.Size(90, 13);
            this.lblMatchOnBinary.TabIndex = 4;
            this.lblMatchOnBinary.Text = "Match on Binary: ";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tcQuickSync);
            this.groupBox1.Controls.Add(this.btnSynchroniseNow);
            this.groupBox1.Controls.Add(this.btnDelete);
            this.groupBox1.Controls.Add(this.btnBackupPath);
            this.groupBox1.Controls.Add(this.btnDestination);
            this.groupBox1.Controls.Add(this.btnSource);
            this.groupBox1.Controls.Add(this.btnSave);
            this.groupBox1.Controls.Add(this.tbBackupPath);
            this.groupBox1.Controls.Add(this.cbMatchOnBinary);
            this.groupBox1.Controls.Add(this.cbOverwrite);
            this.groupBox1.Controls.Add(this.tbSource);
            this.groupBox1.Controls.Add(this.tbDestination);
            this.groupBox1.Controls.Add(this.lblBackupPath);
            this.groupBox1.Controls.Add(this.lblSource);
            this.groupBox1.Controls.Add(this.lblMatchOnBinary);
            this.groupBox1.Controls.Add(this.lblDestination);
            this.groupBox1.Controls.Add(this.lblOverwrite);
            this.groupBox1.Controls.Add(this.lblQuickSync);
            this.groupBox1.Controls.Add(this.pbQuickSync);
            this.groupBox1.Location = new System.Drawing.Point(221, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(321, 364);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Options";
            // 
            // pbQuickSync
            // 
            this.pbQuickSync.Image = ((System.Drawing.Image)(resources.GetObject("pbQuickSync.Image")));
            this.pbQuickSync.Location = new System.Drawing.Point(13, 19);
            this.pbQuickSync.Name = "pbQuickSync";
            this.pbQuickSync.Size = new System.Drawing.Size(295, 237);
            this.pbQuickSync.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbQuickSync.TabIndex = 28;
            this.pbQuickSync.TabStop = false;
            // 
            // tcQuickSync
            // 
            this.tcQuickSync.Controls.Add(this.tpInterval);
            this.tcQuickSync.Controls.Add(this.tpDate);
            this.tcQuickSync.Location = new System.Drawing.Point(5, 170);
            this.tcQuickSync.Name = "tcQuickSync";
            this.tcQuickSync.SelectedIndex = 0;
            this.tcQuickSync.Size = new System.Drawing.Size(312, 160);
            this.tcQuickSync.TabIndex = 27;
            // 
            // tpInterval
            // 
            this.tpInterval.Controls.Add(this.cbActiveInterval);
            this.tpInterval.Controls.Add(this.nudDays);
            this.tpInterval.Controls.Add(this.lblDays);
            this.tpInterval.Controls.Add(this.lblSynchronisationInterval);
            this.tpInterval.Controls.Add(this.nudHours);
            this.tpInterval.Controls.Add(this.lblHours);
            this.tpInterval.Controls.Add(this.lblMinutes);
            this.tpInterval.Controls.Add(this.lblSeconds);
            this.tpInterval.Controls.Add(this.nudMinutes);
            this.tpInterval.Controls.Add(this.nudSeconds);
            this.tpInterval.Location = new System.Drawing.Point(4, 22);
            this.tpInterval.Name = "tpInterval";
            this.tpInterval.Padding = new System.Windows.Forms.Padding(3);
            this.tpInterval.Size = new System.Drawing.Size(304, 134);
            this.tpInterval.TabIndex = 0;
            this.tpInterval.Text = "Interval";
            this.tpInterval.UseVisualStyleBackColor = true;
            // 
            // cbActiveInterval
            // 
            this.cbActiveInterval.AutoSize = true;
            this.cbActiveInterval.Location = new System.Drawing.Point(6, 114);
            this.cbActiveInterval.Name = "cbActiveInterval";
            this.cbActiveInterval.Size = new System.Drawing.Size(156, 17);
            this.cbActiveInterval.TabIndex = 36;
            this.cbActiveInterval.Text = "Use Interval to Synchronise";
            this.cbActiveInterval.UseVisualStyleBackColor = true;
            // 
            // nudDays
            // 
            this.nudDays.Location = new System.Drawing.Point(168, 20);
            this.nudDays.Name = "nudDays";
            this.nudDays.Size = new System.Drawing.Size(81, 20);
            this.nudDays.TabIndex = 11;
            // 
            // lblDays
            // 
            this.lblDays.AutoSize = true;
            this.lblDays.Location = new System.Drawing.Point(49, 23);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(31, 13);
            this.lblDays.TabIndex = 12;
            this.lblDays.Text = "Days";
            // 
            // lblSynchronisationInterval
            // 
            this.lblSynchronisationInterval.AutoSize = true;
            this.lblSynchronisationInterval.Location = new System.Drawing.Point(5, 6);
            this.lblSynchronisationInterval.Name = "lblSynchronisationInterval";
            this.lblSynchronisationInterval.Size = new System.Drawing.Size(101, 13);
            this.lblSynchronisationInterval.TabIndex = 13;
            this.lblSynchronisationInterval.Text = "Synchronise Every: ";
            // 
            // nudHours
            // 
            this.nudHours.Location = new System.Drawing.Point(168, 45);
            this.nudHours.Name = "nudHours";
            this.nudHours.Size = new System.Drawing.Size(81, 20);
            this.nudHours.TabIndex = 14;
            // 
            // lblHours
            // 
            this.lblHours.AutoSize = true;
            this.lblHours.Location = new System.Drawing.Point(49, 48);
            this.lblHours.Name = "lblHours";
            this.lblHours.Size = new System.Drawing.Size(35, 13);
            this.lblHours.TabIndex = 15;
            this.lblHours.Text = "Hours";
            // 
            // lblMinutes
            // 
            this.lblMinutes.AutoSize = true;
            this.lblMinutes.Location = new System.Drawing.Point(48, 73);
            this.lblMinutes.Name = "lblMinutes";
            this.lblMinutes.Size = new System.Drawing.Size(44, 13);
            this.lblMinutes.TabIndex = 16;
            this.lblMinutes.Text = "Minutes";
            // 
            // lblSeconds
            // 
            this.lblSeconds.AutoSize = true;
            this.lblSeconds.Location = new System.Drawing.Point(49, 97);
            this.lblSeconds.Name = "lblSeconds";
            this.lblSeconds.Size = new System.Drawing.Size(49, 13);
            this.lblSeconds.TabIndex = 20;
            this.lblSeconds.Text = "Seconds";
            // 
            // nudMinutes
            // 
            this.nudMinutes.Location = new System.Drawing.Point(168, 70);
            this.nudMinutes.Name = "nudMinutes";
            this.nudMinutes.Size = new System.Drawing.Size(81, 20);
            this.nudMinutes.TabIndex = 18;
            // 
            // nudSeconds
            // 
            this.nudSeconds.Location = new System.Drawing.Point(168, 95);
            this.nudSeconds.Name = "nudSeconds";
            this.nudSeconds.Size = new System.Drawing.Size(81, 20);
            this.nudSeconds.TabIndex = 19;
            // 
            // tpDate
            // 
            this.tpDate.Controls.Add(this.cbActiveDate);
            this.tpDate.Controls.Add(this.nudHourDate);
            this.tpDate.Controls.Add(this.lblHourDate);
            this.tpDate.Controls.Add(this.lblMinutesDate);
            this.tpDate.Controls.Add(this.lblSecondsDate);
            this.tpDate.Controls.Add(this.nudMinuteDate);
            this.tpDate.Controls.Add(this.nudSecondsDate);
            this.tpDate.Controls.Add(this.lblDateDate);
            this.tpDate.Controls.Add(this.dtpQuickSync);
            this.tpDate.Location = new System.Drawing.Point(4, 22);
            this.tpDate.Name = "tpDate";
            this.tpDate.Padding = new System.Windows.Forms.Padding(3);
            this.tpDate.Size = new System.Drawing.Size(304, 134);
            this.tpDate.TabIndex = 1;
            this.tpDate.Text = "Date";
            this.tpDate.UseVisualStyleBackColor = true;
            // 
            // cbActiveDate
            // 
            this.cbActiveDate.AutoSize = true;
            this.cbActiveDate.Location = new System.Drawing.Point(15, 111);
            this.cbActiveDate.Name = "cbActiveDate";
            this.cbActiveDate.Size = new System.Drawing.Size(144, 17);
            this.cbActiveDate.TabIndex = 35;
            this.cbActiveDate.Text = "Use Date to Synchronise";
            this.cbActiveDate.UseVisualStyleBackColor = true;
            // 
            // nudHourDate
            // 
            this.nudHourDate.Location = new System.Drawing.Point(85, 36);
            this.nudHourDate.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.nudHourDate.Name = "nudHourDate";
            this.nudHourDate.Size = new System.Drawing.Size(213, 20);
            this.nudHourDate.TabIndex = 29;
            // 
            // lblHourDate
            // 
            this.lblHourDate.AutoSize = true;
            this.lblHourDate.Location = new System.Drawing.Point(12, 38);
            this.lblHourDate.Name = "lblHourDate";
            this.lblHourDate.Size = new System.Drawing.Size(44, 13);
            this.lblHourDate.TabIndex = 30;
            this.lblHourDate.Text = "Hour(H)";
            // 
            // lblMinutesDate
            // 
            this.lblMinutesDate.AutoSize = true;
            this.lblMinutesDate.Location = new System.Drawing.Point(11, 64);
            this.lblMinutesDate.Name = "lblMinutesDate";
            this.lblMinutesDate.Size = new System.Drawing.Size(68, 13);
            this.lblMinutesDate.TabIndex = 31;
            this.lblMinutesDate.Text = "Minutes(MM)";
            // 
            // lblSecondsDate
            // 
            this.lblSecondsDate.AutoSize = true;
            this.lblSecondsDate.Location = new System.Drawing.Point(12, 90);
            this.lblSecondsDate.Name = "lblSecondsDate";
            this.lblSecondsDate.Size = new System.Drawing.Size(69, 13);
            this.lblSecondsDate.TabIndex = 34;
            this.lblSecondsDate.Text = "Seconds(SS)";
            // 
            // nudMinuteDate
            // 
            this.nudMinuteDate.Location = new System.Drawing.Point(85, 62);
            this.nudMinuteDate.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudMinuteDate.Name = "nudMinuteDate";
            this.nudMinuteDate.Size = new System.Drawing.Size(213, 20);
            this.nudMinuteDate.TabIndex = 32;
            // 
            // nudSecondsDate
            // 
            this.nudSecondsDate.Location = new System.Drawing.Point(85, 88);
            this.nudSecondsDate.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudSecondsDate.Name = "nudSecondsDate";
            this.nudSecondsDate.Size = new System.Drawing.Size(213, 20);
            this.nudSecondsDate.TabIndex = 33;
            // 
            // lblDateDate
            // 
            this.lblDateDate.AutoSize = true;
            this.lblDateDate.Location = new System.Drawing.Point(11, 12);
            this.lblDateDate.Name = "lblDateDate";
            this.lblDateDate.Size = new System.Drawing.Size(36, 13);
            this.lblDateDate.TabIndex = 28;
            this.lblDateDate.Text = "Date: ";
            // 
            // dtpQuickSync
            // 
            this.dtpQuickSync.Location = new System.Drawing.Point(85, 10);
            this.dtpQuickSync.Name = "dtpQuickSync";
            this.dtpQuickSync.Size = new System.Drawing.Size(213, 20);
            this.dtpQuickSync.TabIndex = 0;
            // 
            // btnSynchroniseNow
            // 
            this.btnSynchroniseNow.Location = new System.Drawing.Point(6, 335);
            this.btnSynchroniseNow.Name = "btnSynchroniseNow";
            this.btnSynchroniseNow.Size = new System.Drawing.Size(108, 23);
            this.btnSynchroniseNow.TabIndex = 26;
            this.btnSynchroniseNow.Text = "Synchronise Now";
            this.btnSynchroniseNow.UseVisualStyleBackColor = true;
            this.btnSynchroniseNow.Click += new System.EventHandler(this.btnSynchroniseNow_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(159, 335);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 25;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnBackupPath
            // 
            this.btnBackupPath.Location = new System.Drawing.Point(266, 143);
            this.btnBackupPath.Name = "btnBackupPath";
            this.btnBackupPath.Size = new System.Drawing.Size(52, 20);
            this.btnBackupPath.TabIndex = 24;
            this.btnBackupPath.Text = "Browse";
            this.btnBackupPath.UseVisualStyleBackColor = true;
            this.btnBackupPath.Click += new System.EventHandler(this.btnBackupPath_Click);
            // 
            // btnDestination
            // 
            this.btnDestination.Location = new System.Drawing.Point(266, 53);
            this.btnDestination.Name = "btnDestination";
            this.btnDestination.Size = new System.Drawing.Size(52, 20);
            this.btnDestination.TabIndex = 23;
            this.btnDestination.Text = "Browse";
            this.btnDestination.UseVisualStyleBackColor = true;
            this.btnDestination.Click += new System.EventHandler(this.btnDestination_Click);
            // 
            // btnSource
            // 
            this.btnSource.Location = new System.Drawing.Point(266, 23);
            this.btnSource.Name = "btnSource";
            this.btnSource.Size = new System.Drawing.Size(52, 20);
            this.btnSource.TabIndex = 22;
            this.btnSource.Text = "Browse";
            this.btnSource.UseVisualStyleBackColor = true;
            this.btnSource.Click += new System.EventHandler(this.btnSource_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(240, 335);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 21;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tbBackupPath
            // 
            this.tbBackupPath.Location = new System.Drawing.Point(117, 144);
            this.tbBackupPath.Name = "tbBackupPath";
            this.tbBackupPath.Size = new System.Drawing.Size(148, 20);
            this.tbBackupPath.TabIndex = 10;
            // 
            // cbMatchOnBinary
            // 
            this.cbMatchOnBinary.AutoSize = true;
            this.cbMatchOnBinary.Location = new System.Drawing.Point(118, 117);
            this.cbMatchOnBinary.Name = "cbMatchOnBinary";
            this.cbMatchOnBinary.Size = new System.Drawing.Size(86, 17);
            this.cbMatchOnBinary.TabIndex = 9;
            this.cbMatchOnBinary.Text = "Yes (Ticked)";
            this.cbMatchOnBinary.UseVisualStyleBackColor = true;
            // 
            // cbOverwrite
            // 
            this.cbOverwrite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOverwrite.FormattingEnabled = true;
            this.cbOverwrite.Location = new System.Drawing.Point(117, 84);
            this.cbOverwrite.Name = "cbOverwrite";
            this.cbOverwrite.Size = new System.Drawing.Size(148, 21);
            this.cbOverwrite.TabIndex = 8;
            // 
            // tbSource
            // 
            this.tbSource.Location = new System.Drawing.Point(117, 24);
            this.tbSource.Name = "tbSource";
            this.tbSource.Size = new System.Drawing.Size(148, 20);
            this.tbSource.TabIndex = 7;
            // 
            // tbDestination
            // 
            this.tbDestination.Location = new System.Drawing.Point(117, 54);
            this.tbDestination.Name = "tbDestination";
            this.tbDestination.Size = new System.Drawing.Size(148, 20);
            this.tbDestination.TabIndex = 6;
            // 
            // lblBackupPath
            // 
            this.lblBackupPath.AutoSize = true;
            this.lblBackupPath.Location = new System.Drawing.Point(21, 147);
            this.lblBackupPath.Name = "lblBackupPath";
            this.lblBackupPath.Size = new System.Drawing.Size(75, 13);
            this.lblBackupPath.TabIndex = 5;
            this.lblBackupPath.Text = "Backup Path: ";
            // 
            // lblQuickSync
            // 
            this.lblQuickSync.AutoSize = true;
            this.lblQuickSync.Font = new System.Drawing.Font("Arial", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuickSync.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(46)))), ((int)(((byte)(44)))), ((int)(((byte)(42)))));
            this.lblQuickSync.Location = new System.Drawing.Point(73, 276);
            this.lblQuickSync.Name = "lblQuickSync";
            this.lblQuickSync.Size = new System.Drawing.Size(179, 39);
            this.lblQuickSync.TabIndex = 37;
            this.lblQuickSync.Text = "QuickSync";
            // 
            // ofdSelectFile
            // 
            this.ofdSelectFile.FileName = "openFileDialog1";
            // 
            // tvQuickSync
            // 
            this.tvQuickSync.Location = new System.Drawing.Point(12, 14);
            this.tvQuickSync.Name = "tvQuickSync";
            treeNode1.Name = "rtNode";
            treeNode1.Text = "QuickSync";
            this.tvQuickSync.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.tvQuickSync.Size = new System.Drawing.Size(201, 368);
            this.tvQuickSync.TabIndex = 6;
            this.tvQuickSync.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvQuickSync_AfterSelect);
            // 
            // QuickSyncSyncronisations
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(562, 394);
            this.Controls.Add(this.tvQuickSync);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "QuickSyncSyncronisations";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QuickSync Syncronisations - LorriVio Integrations";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.QuickSyncSyncronisations_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbQuickSync)).EndInit();
            this.tcQuickSync.ResumeLayout(false);
            this.tpInterval.ResumeLayout(false);
            this.tpInterval.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSeconds)).EndInit();
            this.tpDate.ResumeLayout(false);
            this.tpDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudHourDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinuteDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSecondsDate)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.Label lblDestination;
        private System.Windows.Forms.Label lblOverwrite;
        private System.Windows.Forms.Label lblMatchOnBinary;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblMinutes;
        private System.Windows.Forms.Label lblHours;
        private System.Windows.Forms.NumericUpDown nudHours;
        private System.Windows.Forms.Label lblSynchronisationInterval;
        private System.Windows.Forms.Label lblDays;
        private System.Windows.Forms.NumericUpDown nudDays;
        private System.Windows.Forms.TextBox tbBackupPath;
        private System.Windows.Forms.CheckBox cbMatchOnBinary;
        private System.Windows.Forms.ComboBox cbOverwrite;
        private System.Windows.Forms.TextBox tbSource;
        private System.Windows.Forms.TextBox tbDestination;
        private System.Windows.Forms.Label lblBackupPath;
        private System.Windows.Forms.Label lblSeconds;
        private System.Windows.Forms.NumericUpDown nudSeconds;
        private System.Windows.Forms.NumericUpDown nudMinutes;
        private System.Windows.Forms.Button btnBackupPath;
        private System.Windows.Forms.Button btnDestination;
        private System.Windows.Forms.Button btnSource;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.OpenFileDialog ofdSelectFile;
        private System.Windows.Forms.FolderBrowserDialog fbdSelectFolder;
        private System.Windows.Forms.Button btnSynchroniseNow;
        private System.Windows.Forms.TabControl tcQuickSync;
        private System.Windows.Forms.TabPage tpInterval;
        private System.Windows.Forms.TabPage tpDate;
        private System.Windows.Forms.DateTimePicker dtpQuickSync;
        private System.Windows.Forms.NumericUpDown nudHourDate;
        private System.Windows.Forms.Label lblHourDate;
        private System.Windows.Forms.Label lblMinutesDate;
        private System.Windows.Forms.Label lblSecondsDate;
        private System.Windows.Forms.NumericUpDown nudMinuteDate;
        private System.Windows.Forms.NumericUpDown nudSecondsDate;
        private System.Windows.Forms.Label lblDateDate;
        private System.Windows.Forms.CheckBox cbActiveInterval;
        private System.Windows.Forms.CheckBox cbActiveDate;
        private System.Windows.Forms.TreeView tvQuickSync;
        private System.Windows.Forms.PictureBox pbQuickSync;
        private System.Windows.Forms.Label lblQuickSync;
    }
}
