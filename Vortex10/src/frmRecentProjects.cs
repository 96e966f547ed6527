using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Vortex10
{
    /// <summary>
    /// The recently used project files, newest first, kept in RecentProjects.txt in the user's
    /// application-data folder (one "name TAB path" line each). As a dialog it lists them and
    /// gives the chosen ProjectFile; with no files its DialogResult is Cancel.
    /// </summary>
    public class frmRecentProjects : Form
    {
        private ListBox lstFiles = new ListBox();
        private List<string> paths = new List<string>();

        public string ProjectFile;

        static string ListFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Vortex10", "RecentProjects.txt"); }
        }

        static List<string[]> ReadList()
        {
            List<string[]> list = new List<string[]>();
            if (File.Exists(ListFile))
                foreach (string line in File.ReadAllLines(ListFile))
                    if (line.Contains("\t")) list.Add(line.Split('\t'));
            return list;
        }

        /// <summary>
        /// Puts the project at the top of the list (at most 10 files) and returns the list as
        /// "name - path" texts.
        /// </summary>
        public static List<string> UpdateFileList(string name, string path)
        {
            List<string[]> list = ReadList();
            list.RemoveAll(delegate (string[] p) { return p[1] == path; });
            list.Insert(0, new string[] { name, path });
            if (list.Count > 10) list.RemoveRange(10, list.Count - 10);
            List<string> lines = new List<string>();
            List<string> shown = new List<string>();
            foreach (string[] p in list)
            {
                lines.Add(p[0] + "\t" + p[1]);
                shown.Add(p[0] + " - " + p[1]);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(ListFile));
            File.WriteAllLines(ListFile, lines.ToArray());
            return shown;
        }

        public frmRecentProjects()
        {
            Text = "Open Recent Project";
            ClientSize = new System.Drawing.Size(520, 260);
            StartPosition = FormStartPosition.CenterParent;
            lstFiles.SetBounds(10, 10, 500, 200);
            lstFiles.Name = "lstFiles";
            foreach (string[] p in ReadList())
            {
                lstFiles.Items.Add(p[0] + " - " + p[1]);
                paths.Add(p[1]);
            }
            if (paths.Count > 0) lstFiles.SelectedIndex = 0;
            else DialogResult = DialogResult.Cancel;
            Button btnOK = new Button { Text = "Open", Left = 350, Top = 222, Width = 75, Name = "btnOK" };
            btnOK.Click += delegate
            {
                if (lstFiles.SelectedIndex < 0) return;
                ProjectFile = paths[lstFiles.SelectedIndex];
                DialogResult = DialogResult.OK;
            };
            lstFiles.DoubleClick += delegate { btnOK.PerformClick(); };
            Button btnCancel = new Button { Text = "Cancel", Left = 435, Top = 222, Width = 75, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { lstFiles, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
