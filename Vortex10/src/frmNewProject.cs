/*
 * Modal dialog that collects a folder and a name for a new project. The folder can be typed, or
 * picked with Browse, which copies a FolderBrowserDialog's chosen path into the folder box. OK
 * checks the folder and then the name, shows the first failure in red and keeps the form open.
 * Only when both checks pass is DialogResult set to OK, after which the caller reads ProjectFolder
 * and ProjectName.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Vortex10
{
    /// <summary>
    /// Asks for the folder and the name of a new project; OK only when the folder exists and the
    /// name is given.
    /// </summary>
    public class frmNewProject : Form
    {
        private TextBox txtFolder = new TextBox();
        private TextBox txtName = new TextBox();
        private Label lblError = new Label();

        /// <summary>
        /// Both properties trim the box text, so the caller never gets leading or trailing blanks,
        /// and a name of only spaces counts as empty.
        /// </summary>
        public string ProjectFolder { get { return txtFolder.Text.Trim(); } }
        public string ProjectName { get { return txtName.Text.Trim(); } }

        public frmNewProject()
        {
            Text = "New Project";
            ClientSize = new System.Drawing.Size(460, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "Project folder:", Left = 10, Top = 14, Width = 100 });
            txtFolder.SetBounds(110, 10, 250, 22);
            txtFolder.Name = "txtFolder";
            Button btnBrowse = new Button { Text = "Browse...", Left = 370, Top = 9, Width = 80 };
            btnBrowse.Click += delegate
            {
                FolderBrowserDialog d = new FolderBrowserDialog();
                if (d.ShowDialog() == DialogResult.OK) txtFolder.Text = d.SelectedPath;
            };
            Controls.Add(new Label { Text = "Project name:", Left = 10, Top = 46, Width = 100 });
            txtName.SetBounds(110, 42, 250, 22);
            txtName.Name = "txtName";
            lblError.SetBounds(10, 76, 440, 20);
            lblError.ForeColor = System.Drawing.Color.Red;
            Button btnOK = new Button { Text = "OK", Left = 290, Top = 110, Width = 75, Name = "btnOK" };
            btnOK.Click += delegate
            {
                // Directory.Exists is false for an empty path or for the path of a file, so both
                // are refused. The name is checked only after the folder passes, so just one
                // message shows at a time.
                if (!Directory.Exists(ProjectFolder)) lblError.Text = "Please choose an existing folder.";
                else if (ProjectName.Length == 0) lblError.Text = "Please enter a project name.";
                else DialogResult = DialogResult.OK;
            };
            Button btnCancel = new Button { Text = "Cancel", Left = 375, Top = 110, Width = 75, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { txtFolder, btnBrowse, txtName, lblError, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
