using System;
using System.Windows.Forms;

namespace Vortex10
{
    /// <summary>
    /// The program's name and version.
    /// </summary>
    public class frmAbout : Form
    {
        public frmAbout()
        {
            // The name and version come from the assembly's product attributes through
            // Application.
            Text = "About " + Application.ProductName;
            ClientSize = new System.Drawing.Size(320, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Label lbl = new Label { Left = 10, Top = 10, Width = 300, Height = 60, Name = "lblAbout" };
            lbl.Text = Application.ProductName + "\r\nVersion " + Application.ProductVersion + "\r\nPopulation viability simulation";
            // DialogResult closes the modal dialog without a click handler, and AcceptButton lets
            // Enter do the same.
            Button btnOK = new Button { Text = "OK", Left = 235, Top = 84, Width = 75, DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { lbl, btnOK });
            AcceptButton = btnOK;
        }
    }
}
