using System;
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
            frmStart f = new frmStart(0);
            if (f.ShowDialog() == DialogResult.OK)
            {
                Application.Run(new frmMain(f.ProjectFile, f.NewProject));
            }
        }
    }
}
