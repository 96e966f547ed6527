/*
 * Shows a start dialog that lets the user begin a new project, open an existing or recent project
 * file, or quit. The caller learns the choice from the dialog result and then reads NewProject and
 * ProjectFile, which the link handlers set just before closing the dialog with OK. When the
 * product name is not "Eddy" and daysSinceOpen is over 30, the constructor downloads a version
 * string and shows the update link if that version is newer. The downloaded string is kept in ver
 * and later handed to the update form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Vortex10
{
    public class frmStart : Form
    {
        public bool NewProject;
        private string ver;
        private IContainer components;
        private Label label2;
        private Label lblVersion;
        private LinkLabel lnkNew;
        private LinkLabel lnkOpenExisting;
        private LinkLabel lnkQuit;
        private Label label1;
        private PictureBox pictureBox1;
        private LinkLabel lnkOpenRecent;
        private Label label3;
        private Label label5;
        private LinkLabel lnkUpdates;
        public string ProjectFile = "";

        public frmStart(int daysSinceOpen)
        {
            InitializeComponent();
            lblVersion.Text = "Version " + Application.ProductVersion;
            if (Application.ProductName == "Eddy")
            {
                label1.Text = "Eddy";
                label2.Text = "Educational lite version of Vortex10";
                lnkUpdates.Visible = false;
                NormeVia.CreateToolTipsFromTagsForForm(this);
                return;
            }
            // The update link stays hidden unless the check below proves a newer version, so a
            // failed download or parse leaves it hidden.
            lnkUpdates.Visible = false;
            try {
                if (daysSinceOpen > 30)
                {
                    System.Net.WebClient webClient = new System.Net.WebClient();
                    byte[] output = webClient.DownloadData(System.Configuration.ConfigurationManager.AppSettings["UpdateAddress"]);
                    ver = System.Text.Encoding.ASCII.GetString(output, 0, output.Length);
                    webClient.Dispose();
                    // Fields are compared numerically from major to patch, for example remote
                    // "10.2.0" against local "10.1.5": majors are equal and 2 > 1, so doit becomes
                    // true. If the remote text is not numeric or has too few parts, the exception
                    // is swallowed below.
                    string[] versplit = ver.Split('.');
                    string[] mysplit = Application.ProductVersion.Split('.');
                    bool doit = false;
                    if (Convert.ToInt32(versplit[0]) > Convert.ToInt32(mysplit[0]))
                    {
                        doit = true;
                    }
                    else if (Convert.ToInt32(versplit[0]) == Convert.ToInt32(mysplit[0]))
                    {
                        if (Convert.ToInt32(versplit[1]) > Convert.ToInt32(mysplit[1]))
                        {
                            doit = true;
                        }
                        else if (Convert.ToInt32(versplit[1]) == Convert.ToInt32(mysplit[1]))
                        {
                            if (Convert.ToInt32(versplit[2]) > Convert.ToInt32(mysplit[2]))
                            {
                                doit = true;
                            }
                        }
                    }
                    if (doit)
                    {
                        lnkUpdates.Visible = true;
                    }
                }
            }
            catch { }
            // Both exit paths of the constructor make this call.
            NormeVia.CreateToolTipsFromTagsForForm(this);
        }

        private void lnkNew_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            frmNewProject f = new frmNewProject();
            if (f.ShowDialog() == DialogResult.OK)
            {
                NewProject = true;
                string dir = f.ProjectFolder;
                // The trailing separator is trimmed before one is appended, so folder "C:\P\" and
                // name "Pop" give "C:\P\Pop.xml" rather than a doubled backslash.
                if (dir.EndsWith(@"\"))
                {
                    dir = dir.Substring(0, dir.Length - 1);
                }
                ProjectFile = dir + @"\" + f.ProjectName + ".xml";
                // Setting DialogResult closes the modal form, so the fields above must be assigned
                // first.
                DialogResult = DialogResult.OK;
            }
        }

        private void lnkQuit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void lnkOpen_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenFileDialog d = new OpenFileDialog();
            d.Filter = "Vortex Project File (*.xml)|*.xml";
            if (d.ShowDialog() == DialogResult.OK)
            {
                NewProject = false;
                ProjectFile = d.FileName;
                DialogResult = DialogResult.OK;
            }
        }

        private void lnkOpenRecent_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            frmRecentProjects f = new frmRecentProjects();
            // The recent-projects form is shown only if its DialogResult is not already Cancel
            // right after construction.
            if (f.DialogResult != DialogResult.Cancel)
            {
                if (f.ShowDialog() == DialogResult.OK)
                {
                    NewProject = false;
                    ProjectFile = f.ProjectFile;
                    DialogResult = DialogResult.OK;
                }
            }
        }

        private void lnkUpdates_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // ver holds the downloaded text, which is set only when the update check ran.
            frmUpdate f = new frmUpdate(ver);
            f.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The "version 0.8 beta" text set here is replaced in the constructor by the running
        /// product version.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmStart));
            this.label2 = new Label();
            this.lblVersion = new Label();
            this.lnkNew = new LinkLabel();
            this.lnkOpenExisting = new LinkLabel();
            this.lnkQuit = new LinkLabel();
            this.label1 = new Label();
            this.pictureBox1 = new PictureBox();
            this.lnkOpenRecent = new LinkLabel();
            this.label3 = new Label();
            this.label5 = new Label();
            this.lnkUpdates = new LinkLabel();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(50, 77);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(579, 38);
            this.label2.TabIndex = 1;
            this.label2.Text = "A stochastic simulation of the extinction process";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblVersion
            // 
            this.lblVersion.BackColor = Color.Transparent;
            this.lblVersion.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.Location = new Point(150, 108);
            this.lblVersion.Margin = new Padding(4, 0, 4, 0);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(356, 38);
            this.lblVersion.TabIndex = 2;
            this.lblVersion.Text = "version 0.8 beta";
            this.lblVersion.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lnkNew
            // 
            this.lnkNew.BackColor = Color.Transparent;
            this.lnkNew.Location = new Point(52, 645);
            this.lnkNew.Margin = new Padding(4, 0, 4, 0);
            this.lnkNew.Name = "lnkNew";
            this.lnkNew.Size = new Size(188, 32);
            this.lnkNew.TabIndex = 3;
            this.lnkNew.TabStop = true;
            this.lnkNew.Text = "Begin a New Project";
            this.lnkNew.TextAlign = ContentAlignment.MiddleLeft;
            this.lnkNew.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkNew_LinkClicked);
            // 
            // lnkOpenExisting
            // 
            this.lnkOpenExisting.BackColor = Color.Transparent;
            this.lnkOpenExisting.Location = new Point(353, 646);
            this.lnkOpenExisting.Margin = new Padding(4, 0, 4, 0);
            this.lnkOpenExisting.Name = "lnkOpenExisting";
            this.lnkOpenExisting.Size = new Size(57, 32);
            this.lnkOpenExisting.TabIndex = 4;
            this.lnkOpenExisting.TabStop = true;
            this.lnkOpenExisting.Text = "Existing";
            this.lnkOpenExisting.TextAlign = ContentAlignment.MiddleLeft;
            this.lnkOpenExisting.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkOpen_LinkClicked);
            // 
            // lnkQuit
            // 
            this.lnkQuit.BackColor = Color.Transparent;
            this.lnkQuit.Location = new Point(490, 646);
            this.lnkQuit.Margin = new Padding(4, 0, 4, 0);
            this.lnkQuit.Name = "lnkQuit";
            this.lnkQuit.Size = new Size(125, 35);
            this.lnkQuit.TabIndex = 6;
            this.lnkQuit.TabStop = true;
            this.lnkQuit.Text = "Quit";
            this.lnkQuit.TextAlign = ContentAlignment.MiddleLeft;
            this.lnkQuit.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkQuit_LinkClicked);
            // 
            // label1
            // 
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Franklin Gothic Medium", 50F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.SteelBlue;
            this.label1.Location = new Point(60, -14);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(521, 91);
            this.label1.TabIndex = 0;
            this.label1.Text = "Vortex 10";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new Point(104, 142);
            this.pictureBox1.Margin = new Padding(4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(425, 469);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // lnkOpenRecent
            // 
            this.lnkOpenRecent.BackColor = Color.Transparent;
            this.lnkOpenRecent.Location = new Point(425, 646);
            this.lnkOpenRecent.Margin = new Padding(4, 0, 4, 0);
            this.lnkOpenRecent.Name = "lnkOpenRecent";
            this.lnkOpenRecent.Size = new Size(57, 32);
            this.lnkOpenRecent.TabIndex = 9;
            this.lnkOpenRecent.TabStop = true;
            this.lnkOpenRecent.Text = "Recent";
            this.lnkOpenRecent.TextAlign = ContentAlignment.MiddleLeft;
            this.lnkOpenRecent.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkOpenRecent_LinkClicked);
            // 
            // label3
            // 
            this.label3.BackColor = Color.Transparent;
            this.label3.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(413, 652);
            this.label3.Margin = new Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(20, 21);
            this.label3.TabIndex = 10;
            this.label3.Text = "|";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new Point(248, 654);
            this.label5.Margin = new Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(107, 17);
            this.label5.TabIndex = 11;
            this.label5.Text = "Open a Project:";
            this.label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lnkUpdates
            // 
            this.lnkUpdates.AutoSize = true;
            this.lnkUpdates.BackColor = Color.Transparent;
            this.lnkUpdates.Font = new Font("Microsoft Sans Serif", 10.2F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lnkUpdates.LinkColor = Color.Red;
            this.lnkUpdates.Location = new Point(211, 617);
            this.lnkUpdates.Margin = new Padding(4, 0, 4, 0);
            this.lnkUpdates.Name = "lnkUpdates";
            this.lnkUpdates.Size = new Size(238, 20);
            this.lnkUpdates.TabIndex = 13;
            this.lnkUpdates.TabStop = true;
            this.lnkUpdates.Text = "Get the new Vortex update!";
            this.lnkUpdates.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkUpdates_LinkClicked);
            // 
            // frmStart
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = Color.White;
            this.ClientSize = new Size(641, 706);
            this.ControlBox = false;
            this.Controls.Add(this.lnkOpenRecent);
            this.Controls.Add(this.lnkUpdates);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lnkQuit);
            this.Controls.Add(this.lnkOpenExisting);
            this.Controls.Add(this.lnkNew);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblVersion);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4);
            this.Name = "frmStart";
            this.StartPosition = FormStartPosition.CenterScreen;
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
