/*
 * Shows a fixed-size dialog announcing a newer version and where to get it. The constructor builds
 * the designer layout first, then fills the two visible labels. Both link labels start hidden;
 * when clicked, each passes its own text to Process.Start.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;


namespace Vortex10
{
    public class frmUpdate : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblUpdate;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.LinkLabel linkFullInstallation;
        private System.Windows.Forms.Label lblInstallation;
        private System.Windows.Forms.LinkLabel linkFullInstallationZip;
        private System.Windows.Forms.Label lblInstallationNotes4;

        public frmUpdate(string ver)
        {
            InitializeComponent();
            // A null version leaves the headline empty instead of showing "A newer version ()
            // ...".
            if (ver != null)
            {
                lblUpdate.Text = "A newer version (" + ver + ") of Vortex10 is available!";
             }
            else
            {
                lblUpdate.Text = "";
            }
            lblInstallation.Text = "Go to http://downloads.example/vortex/ to get the latest version.";
            JPUtils.CreateToolTipsFromTagsForForm(this);
        }

        private void frmUpdate_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void linkFullInstallation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link's displayed text is the launch target, so editing the Text property in
            // InitializeComponent changes what opens.
            System.Diagnostics.Process.Start(linkFullInstallation.Text);
        }

        private void linkFullInstallationZip_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(linkFullInstallationZip.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. button1's DialogResult of OK closes a modal ShowDialog without needing
        /// a click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblUpdate = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.linkFullInstallation = new System.Windows.Forms.LinkLabel();
            this.lblInstallation = new System.Windows.Forms.Label();
            this.linkFullInstallationZip = new System.Windows.Forms.LinkLabel();
            this.lblInstallationNotes4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblUpdate
            // 
            this.lblUpdate.AutoSize = true;
            this.lblUpdate.Location = new System.Drawing.Point(16, 11);
            this.lblUpdate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUpdate.MaximumSize = new System.Drawing.Size(507, 0);
            this.lblUpdate.Name = "lblUpdate";
            this.lblUpdate.Size = new System.Drawing.Size(46, 17);
            this.lblUpdate.TabIndex = 0;
            this.lblUpdate.Text = "label1";
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(634, 163);
            this.button1.Margin = new System.Windows.Forms.Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(81, 33);
            this.button1.TabIndex = 2;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // linkFullInstallation
            // 
            this.linkFullInstallation.AutoSize = true;
            this.linkFullInstallation.Location = new System.Drawing.Point(16, 129);
            this.linkFullInstallation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkFullInstallation.Name = "linkFullInstallation";
            this.linkFullInstallation.Size = new System.Drawing.Size(273, 17);
            this.linkFullInstallation.TabIndex = 3;
            this.linkFullInstallation.TabStop = true;
            this.linkFullInstallation.Text = "http://installer.example/pmx/PMxInstallation.msi";
            this.linkFullInstallation.Visible = false;
            this.linkFullInstallation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFullInstallation_LinkClicked);
            // 
            // lblInstallation
            // 
            this.lblInstallation.AutoSize = true;
            this.lblInstallation.Location = new System.Drawing.Point(16, 81);
            this.lblInstallation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInstallation.MaximumSize = new System.Drawing.Size(507, 0);
            this.lblInstallation.Name = "lblInstallation";
            this.lblInstallation.Size = new System.Drawing.Size(46, 17);
            this.lblInstallation.TabIndex = 4;
            this.lblInstallation.Text = "label1";
            // 
            // linkFullInstallationZip
            // 
            this.linkFullInstallationZip.AutoSize = true;
            this.linkFullInstallationZip.Location = new System.Drawing.Point(16, 190);
            this.linkFullInstallationZip.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkFullInstallationZip.Name = "linkFullInstallationZip";
            this.linkFullInstallationZip.Size = new System.Drawing.Size(273, 17);
            this.linkFullInstallationZip.TabIndex = 41;
            this.linkFullInstallationZip.TabStop = true;
            this.linkFullInstallationZip.Text = "http://installer.example/pmx/PMxInstallation.msi";
            this.linkFullInstallationZip.Visible = false;
            this.linkFullInstallationZip.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFullInstallationZip_LinkClicked);
            // 
            // lblInstallationNotes4
            // 
            this.lblInstallationNotes4.AutoSize = true;
            this.lblInstallationNotes4.Location = new System.Drawing.Point(16, 163);
            this.lblInstallationNotes4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInstallationNotes4.MaximumSize = new System.Drawing.Size(507, 0);
            this.lblInstallationNotes4.Name = "lblInstallationNotes4";
            this.lblInstallationNotes4.Size = new System.Drawing.Size(61, 17);
            this.lblInstallationNotes4.TabIndex = 43;
            this.lblInstallationNotes4.Text = "Notes ...";
            this.lblInstallationNotes4.Visible = false;
            // 
            // frmUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(728, 213);
            this.Controls.Add(this.lblInstallationNotes4);
            this.Controls.Add(this.linkFullInstallationZip);
            this.Controls.Add(this.lblInstallation);
            this.Controls.Add(this.linkFullInstallation);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lblUpdate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpdate";
            this.Text = "Update Vortex!";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmUpdate_KeyUp);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

     }
}
