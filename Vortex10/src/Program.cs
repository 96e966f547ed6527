using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Vortex10
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The date of the last start is kept beside the recent-project list; a first start
            // counts as more than 30 days, so the start dialog checks for updates.
            string lastStart = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Vortex10", "LastStart.txt");
            int days = 31;
            try { days = (int)(DateTime.Today - DateTime.Parse(File.ReadAllText(lastStart), CultureInfo.InvariantCulture)).TotalDays; }
            catch { }
            Directory.CreateDirectory(Path.GetDirectoryName(lastStart));
            File.WriteAllText(lastStart, DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            while (true)
            {
                frmStart f = new frmStart(days);
                days = 0;
                if (f.ShowDialog() != DialogResult.OK) return;
                // A project that does not load has had its message shown by LoadProject and
                // leaves VPJ unset: the start dialog is shown again.
                frmMain main = new frmMain(f.ProjectFile, f.NewProject);
                if (main.VPJ == null) continue;
                Application.Run(main);
                return;
            }
        }
    }
}
