/*
 * Builds a read-only text report of one scenario's deterministic results and shows it in a
 * monospaced box that fills the form above a Close button. The scenario's updateDetInitN is called
 * first. When it returns false, the report holds only the project's v10Error text. Otherwise each
 * population in scene.pops adds a block of values read from its det object, in list order.
 */
using System;
using System.Text;
using System.Windows.Forms;
using vortex10lib;

namespace Vortex10
{
    /// <summary>
    /// Shows the scenario's deterministic results, computed by the library's Determin from the
    /// current inputs: r, lambda, R0, generation times and the stable age distribution of each
    /// population.
    /// </summary>
    public class frmDetDisplay : Form
    {
        public frmDetDisplay(Scenario scene)
        {
            Text = "Deterministic Results: " + scene.name;
            ClientSize = new System.Drawing.Size(520, 460);
            StartPosition = FormStartPosition.CenterParent;
            TextBox txt = new TextBox { Name = "txtDet", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            txt.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9);
            Button btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { txt, btnClose });
            CancelButton = btnClose;

            StringBuilder sb = new StringBuilder();
            if (!scene.updateDetInitN())
            {
                sb.Append(scene.vpj.v10Error);
                // Once the error has been shown it is set back to "OK", the same way
                // frmReorderScenarios clears it after its message.
                scene.vpj.v10Error = "OK";
            }
            else foreach (Population p in scene.pops)
            {
                Determin d = p.det;
                sb.Append("Population " + (p.popIndx + 1) + ": " + p.name + "\r\n\r\n");
                sb.Append("  r = " + d.r.ToString("0.0000") + "   lambda = " + d.lambda.ToString("0.0000") + "   R0 = " + d.R0.ToString("0.0000") + "\r\n");
                sb.Append("  Generation time: females = " + d.FemaleGT.ToString("0.00") + ", males = " + d.MaleGT.ToString("0.00") + "\r\n\r\n");
                sb.Append("  Stable age distribution:\r\n  Age   females   males\r\n");
                // There is one row per age, and the row count is SADfemale's length. SADmale is
                // read with the same index, so it is expected to have at least that many entries.
                // Values are rounded to three places, so 0.12345 prints as 0.123.
                for (int i = 0; i < d.SADfemale.Length; i++)
                    sb.Append("  " + i.ToString().PadLeft(3) + "   " + d.SADfemale[i].ToString("0.000") + "     " + d.SADmale[i].ToString("0.000") + "\r\n");
                sb.Append("\r\n");
            }
            txt.Text = sb.ToString();
            // Puts the caret at the start with nothing selected, so the report does not open
            // highlighted when the box takes focus.
            txt.Select(0, 0);
        }
    }
}
