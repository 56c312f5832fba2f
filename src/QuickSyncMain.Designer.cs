namespace QuickSync
{
    partial class QuickSyncMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickSyncMain));
            this.btnSettings = new System.Windows.Forms.Button();
            this.btnSynchronisations = new System.Windows.Forms.Button();
            this.btnSynchroniseNow = new System.Windows.Forms.Button();
            this.lblDropHere = new System.Windows.Forms.Label();
            this.gbOptions = new System.Windows.Forms.GroupBox();
            this.btnAbout = new System.Windows.Forms.Button();
            this.niQuickSync = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsNotifyIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSyncronisations = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSyncroniseNow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pbDropHere = new System.Windows.Forms.PictureBox();
            this.lblProgress = new System.Windows.Forms.Label();
            this.tmrQuickSync = new System.Windows.Forms.Timer(this.components);
            this.gbOptions.SuspendLayout();
            this.cmsNotifyIcon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDropHere)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSettings
            // 
            this.btnSettings.Location = new System.Drawing.Point(6, 86);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(124, 23);
            this.btnSettings.TabIndex = 1;
            this.btnSettings.Text = "Settings";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // btnSynchronisations
            // 
            this.btnSynchronisations.Location = new System.Drawing.Point(6, 115);
            this.btnSynchronisations.Name = "btnSynchronisations";
            this.btnSynchronisations.Size = new System.Drawing.Size(124, 23);
            this.btnSynchronisations.TabIndex = 2;
            this.btnSynchronisations.Text = "Synchronisations";
            this.btnSynchronisations.UseVisualStyleBackColor = true;
            this.btnSynchronisations.Click += new System.EventHandler(this.btnSynchronisations_Click);
            // 
            // btnSynchroniseNow
            // 
            this.btnSynchroniseNow.Location = new System.Drawing.Point(6, 144);
            this.btnSynchroniseNow.Name = "btnSynchroniseNow";
            this.btnSynchroniseNow.Size = new System.Drawing.Size(124, 23);
            this.btnSynchroniseNow.TabIndex = 3;
            this.btnSynchroniseNow.Text = "Synchronise Now";
            this.btnSynchroniseNow.UseVisualStyleBackColor = true;
            this.btnSynchroniseNow.Click += new System.EventHandler(this.btnSynchroniseNow_Click);
            // 
            // lblDropHere
            // 
            this.lblDropHere.ForeColor = System.Drawing.Color.FromArgb(46, 44, 42);
            this.lblDropHere.Location = new System.Drawing.Point(6, 16);
            this.lblDropHere.Name = "lblDropHere";
            this.lblDropHere.Size = new System.Drawing.Size(124, 46);
            this.lblDropHere.TabIndex = 4;
            this.lblDropHere.Text = "Drop Source Files or Folders...";
            // 
            // gbOptions
            // 
            this.gbOptions.Controls.Add(this.btnAbout);
            this.gbOptions.Controls.Add(this.lblDropHere);
            this.gbOptions.Controls.Add(this.btnSettings);
            this.gbOptions.Controls.Add(this.btnSynchronisations);
            this.gbOptions.Controls.Add(this.btnSynchroniseNow);
            this.gbOptions.Location = new System.Drawing.Point(218, 12);
            this.gbOptions.Name = "gbOptions";
            this.gbOptions.Size = new System.Drawing.Size(137, 200);
            this.gbOptions.TabIndex = 5;
            this.gbOptions.TabStop = false;
            this.gbOptions.Text = "Options";
            // 
            // btnAbout
            // 
            this.btnAbout.Location = new System.Drawing.Point(6, 173);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(124, 23);
            this.btnAbout.TabIndex = 5;
            this.btnAbout.Text = "About";
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // niQuickSync
            // 
            this.niQuickSync.ContextMenuStrip = this.cmsNotifyIcon;
            this.niQuickSync.Icon = ((System.Drawing.Icon)(resources.GetObject("niQuickSync.Icon")));
            this.niQuickSync.Text = "QuickSync";
            this.niQuickSync.Visible = true;
            this.niQuickSync.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.niQuickSync_MouseDoubleClick);
            // 
            // cmsNotifyIcon
            // 
            this.cmsNotifyIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSettings,
            this.tsmiSyncronisations,
            this.tsmiSyncroniseNow,
            this.toolStripSeparator2,
            this.tsmiAbout,
            this.toolStripSeparator1,
            this.tsmiExit});
            this.cmsNotifyIcon.Name = "cmsNotifyIcon";
            this.cmsNotifyIcon.Size = new System.Drawing.Size(160, 126);
            // 
            // tsmiSettings
            // 
            this.tsmiSettings.Name = "tsmiSettings";
            this.tsmiSettings.Size = new System.Drawing.Size(159, 22);
            this.tsmiSettings.Text = "Settings";
            this.tsmiSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // tsmiSyncronisations
            // 
            this.tsmiSyncronisations.Name = "tsmiSyncronisations";
            this.tsmiSyncronisations.Size = new System.Drawing.Size(159, 22);
            this.tsmiSyncronisations.Text = "Syncronisations";
            this.tsmiSyncronisations.Click += new System.EventHandler(this.btnSynchronisations_Click);
            // 
            // tsmiSyncroniseNow
            // 
            this.tsmiSyncroniseNow.Name = "tsmiSyncroniseNow";
            this.tsmiSyncroniseNow.Size = new System.Drawing.Size(159, 22);
            this.tsmiSyncroniseNow.Text = "Syncronise Now";
            this.tsmiSyncroniseNow.Click += new System.EventHandler(this.tsmiSyncroniseNow_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(156, 6);
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.Name = "tsmiAbout";
            this.tsmiAbout.Size = new System.Drawing.Size(159, 22);
            this.tsmiAbout.Text = "About";
            this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(156, 6);
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Size = new System.Drawing.Size(159, 22);
            this.tsmiExit.Text = "Exit";
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(11, 245);
            this.progressBar1.MarqueeAnimationSpeed = 10;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(342, 23);
            this.progressBar1.Step = 100;
            this.progressBar1.TabIndex = 6;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(12, 216);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 13);
            this.lblStatus.TabIndex = 7;
            // 
            // pbDropHere
            // 
            this.pbDropHere.BackColor = System.Drawing.Color.Transparent;
            this.pbDropHere.Image = ((System.Drawing.Image)(resources.GetObject("pbDropHere.Image")));
            this.pbDropHere.Location = new System.Drawing.Point(11, 12);
            this.pbDropHere.Name = "pbDropHere";
            this.pbDropHere.Size = new System.Drawing.Size(200, 200);
            this.pbDropHere.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbDropHere.TabIndex = 0;
            this.pbDropHere.TabStop = false;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(12, 229);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(0, 13);
            this.lblProgress.TabIndex = 8;
            // 
            // tmrQuickSync
            // 
            this.tmrQuickSync.Interval = 1000;
            this.tmrQuickSync.Tick += new System.EventHandler(this.tmrQuickSync_Tick);
            // 
            // QuickSyncMain
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 276);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.pbDropHere);
            this.Controls.Add(this.gbOptions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "QuickSyncMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QuickSync Main - LorriVio Integrations";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.QuickSyncMain_FormClosing);
            this.LocationChanged += new System.EventHandler(this.QuickSyncMain_LocationChanged);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.QuickSyncMain_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.QuickSyncMain_DragEnter);
            this.gbOptions.ResumeLayout(false);
            this.cmsNotifyIcon.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbDropHere)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pbDropHere;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Button btnSynchronisations;
        private System.Windows.Forms.Button btnSynchroniseNow;
        private System.Windows.Forms.Label lblDropHere;
        private System.Windows.Forms.GroupBox gbOptions;
        private System.Windows.Forms.NotifyIcon niQuickSync;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnAbout;
        private System.Windows.Forms.ContextMenuStrip cmsNotifyIcon;
        private System.Windows.Forms.ToolStripMenuItem tsmiSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmiSyncronisations;
        private System.Windows.Forms.ToolStripMenuItem tsmiSyncroniseNow;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmiAbout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Timer tmrQuickSync;
    }
}
