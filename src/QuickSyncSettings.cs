/*
 * Shows two Yes/Ask/No lists, preselects each from the shared values in Statics.Synchronisations,
 * and writes the chosen answers back to those values on Save. The constructor fills both lists,
 * selects the stored answers, then keeps the main window so the save handler can post a status
 * there before closing. Save also writes both answers to the config file. Item text links the
 * lists to Statics.Answer: ToString on load, Enum.Parse on save.
 */
using System;
using System.Windows.Forms;
using QuickSync;

namespace QuickSync
{
    public class QuickSyncSettings : Form
    {
        private System.ComponentModel.IContainer components;
        private Button btnSave;
        private GroupBox gbApplicationSettings;
        private ComboBox cbSyncOnDrop;
        private Label lblSyncOnDrop;
        private Label lblSupplyBackup;
        private ComboBox cbSupplyBackupPath;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickSyncSettings));
            this.btnSave = new System.Windows.Forms.Button();
            this.gbApplicationSettings = new System.Windows.Forms.GroupBox();
            this.cbSyncOnDrop = new System.Windows.Forms.ComboBox();
            this.lblSyncOnDrop = new System.Windows.Forms.Label();
            this.lblSupplyBackup = new System.Windows.Forms.Label();
            this.cbSupplyBackupPath = new System.Windows.Forms.ComboBox();
            this.gbApplicationSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(254, 89);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // gbApplicationSettings
            // 
            this.gbApplicationSettings.Controls.Add(this.cbSyncOnDrop);
            this.gbApplicationSettings.Controls.Add(this.lblSyncOnDrop);
            this.gbApplicationSettings.Controls.Add(this.lblSupplyBackup);
            this.gbApplicationSettings.Controls.Add(this.cbSupplyBackupPath);
            this.gbApplicationSettings.Controls.Add(this.btnSave);
            this.gbApplicationSettings.Location = new System.Drawing.Point(12, 12);
            this.gbApplicationSettings.Name = "gbApplicationSettings";
            this.gbApplicationSettings.Size = new System.Drawing.Size(335, 124);
            this.gbApplicationSettings.TabIndex = 3;
            this.gbApplicationSettings.TabStop = false;
            this.gbApplicationSettings.Text = "Application Settings";
            // 
            // cbSyncOnDrop
            // 
            this.cbSyncOnDrop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSyncOnDrop.FormattingEnabled = true;
            this.cbSyncOnDrop.Location = new System.Drawing.Point(6, 89);
            this.cbSyncOnDrop.Name = "cbSyncOnDrop";
            this.cbSyncOnDrop.Size = new System.Drawing.Size(201, 21);
            this.cbSyncOnDrop.TabIndex = 4;
            // 
            // lblSyncOnDrop
            // 
            this.lblSyncOnDrop.AutoSize = true;
            this.lblSyncOnDrop.Location = new System.Drawing.Point(6, 71);
            this.lblSyncOnDrop.Name = "lblSyncOnDrop";
            this.lblSyncOnDrop.Size = new System.Drawing.Size(167, 13);
            this.lblSyncOnDrop.TabIndex = 3;
            this.lblSyncOnDrop.Text = "Synchronise files/folders on drop?";
            // 
            // lblSupplyBackup
            // 
            this.lblSupplyBackup.AutoSize = true;
            this.lblSupplyBackup.Location = new System.Drawing.Point(6, 23);
            this.lblSupplyBackup.Name = "lblSupplyBackup";
            this.lblSupplyBackup.Size = new System.Drawing.Size(204, 13);
            this.lblSupplyBackup.TabIndex = 2;
            this.lblSupplyBackup.Text = "Supply backup path on files/folders drop?";
            // 
            // cbSupplyBackupPath
            // 
            this.cbSupplyBackupPath.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSupplyBackupPath.FormattingEnabled = true;
            this.cbSupplyBackupPath.Location = new System.Drawing.Point(6, 41);
            this.cbSupplyBackupPath.Name = "cbSupplyBackupPath";
            this.cbSupplyBackupPath.Size = new System.Drawing.Size(201, 21);
            this.cbSupplyBackupPath.TabIndex = 1;
            // 
            // QuickSyncSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(359, 145);
            this.Controls.Add(this.gbApplicationSettings);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "QuickSyncSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QuickSync Settings - LorriVio Integrations";
            this.gbApplicationSettings.ResumeLayout(false);
            this.gbApplicationSettings.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Order matters: the combo boxes exist only after InitializeComponent, and SetDefaults can
        /// match only once both lists are filled.
        /// </summary>
        public QuickSyncSettings(QuickSyncMain _main)
        {
            InitializeComponent();
            CreateSyncOnDrop();
            CreateAskBackup();
            SetDefaults();
            Main = _main;
        }

        public QuickSyncMain Main { get; set; }

        /// <summary>
        /// Selects the item whose text equals the stored answer's name; with no match the index 0
        /// set by the Create methods stays, so "Yes" shows.
        /// </summary>
        private void SetDefaults()
        {
            for (int i = 0; i < cbSyncOnDrop.Items.Count; i++)
            {
                if(cbSyncOnDrop.Items[i].ToString() == Statics.Synchronisations.SynchroniseOnDrop.ToString())
                {
                    cbSyncOnDrop.SelectedIndex = i;
                }
            }

            for (int i = 0; i < cbSupplyBackupPath.Items.Count; i++)
            {
                if (cbSupplyBackupPath.Items[i].ToString() == Statics.Synchronisations.DropBackupPath.ToString())
                {
                    cbSupplyBackupPath.SelectedIndex = i;
                }
            }
        }

        private void CreateSyncOnDrop()
        {
            cbSyncOnDrop.Items.Add("Yes");
            cbSyncOnDrop.Items.Add("Ask");
            cbSyncOnDrop.Items.Add("No");
            cbSyncOnDrop.SelectedIndex = 0; //By default
        }

        private void CreateAskBackup()
        {
            cbSupplyBackupPath.Items.Add("Yes");
            cbSupplyBackupPath.Items.Add("Ask");
            cbSupplyBackupPath.Items.Add("No");
            cbSupplyBackupPath.SelectedIndex = 0; //By default
        }

        /// <summary>
        /// Enum.Parse is case-sensitive here, so each list item must spell a Statics.Answer member
        /// name exactly.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            Statics.Synchronisations.SynchroniseOnDrop = (Statics.Answer)Enum.Parse(typeof(Statics.Answer), cbSyncOnDrop.SelectedItem.ToString());
            Statics.Synchronisations.DropBackupPath = (Statics.Answer)Enum.Parse(typeof(Statics.Answer), cbSupplyBackupPath.SelectedItem.ToString());
            Statics.Synchronisations.Save();

            Main.UpdateStatusLabel("Settings Saved...", string.Empty);

            Close();
        }
    }
}
