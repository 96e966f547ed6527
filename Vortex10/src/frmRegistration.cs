/*
 * Edits three lines of user details stored in Registration.txt, in a Vortex10 folder under the
 * application-data folder. The constructor reads the file if it exists and fills the Name,
 * Organisation and E-mail boxes from its first three lines, in that order. Save creates the folder
 * if needed, rewrites the file with the three box values and closes with OK. Cancel leaves the
 * file as it was.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Vortex10
{
    /// <summary>
    /// The user's name, organisation and e-mail, kept on this computer in Registration.txt in the
    /// user's application-data folder (one value a line). Nothing is sent anywhere.
    /// </summary>
    public class frmRegistration : Form
    {
        private TextBox[] boxes = new TextBox[3];

        static string RegFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Vortex10", "Registration.txt"); }
        }

        public frmRegistration()
        {
            Text = "User Registration";
            ClientSize = new System.Drawing.Size(400, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            string[] labels = { "Name:", "Organisation:", "E-mail:" };
            string[] saved = File.Exists(RegFile) ? File.ReadAllLines(RegFile) : new string[0];
            for (int i = 0; i < boxes.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Left = 10, Top = 14 + 30 * i, Width = 90 });
                boxes[i] = new TextBox { Left = 100, Top = 10 + 30 * i, Width = 290 };
                // A file with fewer lines leaves the remaining boxes empty. Lines after the third
                // are ignored here and are lost at the next Save, which writes exactly three
                // lines.
                if (i < saved.Length) boxes[i].Text = saved[i];
                Controls.Add(boxes[i]);
            }
            Button btnOK = new Button { Text = "Save", Left = 230, Top = 112, Width = 75 };
            btnOK.Click += delegate
            {
                Directory.CreateDirectory(Path.GetDirectoryName(RegFile));
                File.WriteAllLines(RegFile, new string[] { boxes[0].Text, boxes[1].Text, boxes[2].Text });
                DialogResult = DialogResult.OK;
            };
            Button btnCancel = new Button { Text = "Cancel", Left = 315, Top = 112, Width = 75, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
