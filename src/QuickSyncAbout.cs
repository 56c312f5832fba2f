/*
 * About window, opened modally from the main window's About button and the tray's About item.
 */
using System;
using System.Windows.Forms;

namespace QuickSync
{
    public class QuickSyncAbout : Form
    {
        private Label lblProduct;
        private Label lblCompany;
        private Button btnClose;

        private void InitializeComponent()
        {
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblCompany = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.AutoSize = true;
            this.lblProduct.Location = new System.Drawing.Point(12, 15);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.TabIndex = 0;
            // 
            // lblCompany
            // 
            this.lblCompany.AutoSize = true;
            this.lblCompany.Location = new System.Drawing.Point(12, 40);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.TabIndex = 1;
            this.lblCompany.Text = "LorriVio Integrations";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(172, 70);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // QuickSyncAbout
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(259, 105);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblCompany);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuickSyncAbout";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QuickSync About - LorriVio Integrations";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public QuickSyncAbout()
        {
            InitializeComponent();
            // Filled in after InitializeComponent creates the label, from the application's
            // product name and version; the designer code leaves lblProduct's text unset.
            lblProduct.Text = Application.ProductName + " " + Application.ProductVersion;
        }
    }
}
