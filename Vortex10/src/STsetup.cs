using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using vortex10lib;

namespace Vortex10
{
    /// <summary>
    /// Sensitivity testing setup: picks or creates an ST analysis (VPJ.STs), edits its variables,
    /// method and CPUs, and saves, removes or runs it. A finished run refreshes the main window's
    /// output and opens frmSTgraphs on the results.
    /// </summary>
    public class STsetup : Form
    {
        private v10Project VPJ;
        private frmMain frmMain;
        private STscenario ST;
        private ComboBox cboSTAnalyses = new ComboBox(), cboBase = new ComboBox();
        private TextBox txtName = new TextBox();
        private DataGridView dgvVars = new DataGridView();
        private RadioButton radioSampled = new RadioButton(), radioLHS = new RadioButton(), radioSingleFactor = new RadioButton(), radioFactorial = new RadioButton();
        private NumericUpDown nudSamples = new NumericUpDown(), nudCPUs = new NumericUpDown();
        private CheckBox chkPopBased = new CheckBox(), chkAllOutput = new CheckBox();

        public STsetup(v10Project vpj, frmMain fMain)
        {
            VPJ = vpj;
            frmMain = fMain;
            Text = "Sensitivity Testing";
            ClientSize = new Size(800, 430);
            StartPosition = FormStartPosition.CenterParent;
            Place(new Label(), 10, 13, 90, "ST analysis:");
            Place(cboSTAnalyses, 100, 10, 200, "").DropDownStyle = ComboBoxStyle.DropDownList;
            cboSTAnalyses.SelectedIndexChanged += (s, e) => ShowST();
            Place(new Label(), 320, 13, 70, "New name:");
            Place(txtName, 390, 10, 130, "SensitivityTest");
            Place(new Label(), 530, 13, 40, "Base:");
            Place(cboBase, 570, 10, 130, "").DropDownStyle = ComboBoxStyle.DropDownList;
            Place(new Button(), 710, 8, 80, "New").Click += btnNew_Click;
            Place(dgvVars, 10, 45, 780, "").Height = 220;
            foreach (string col in new string[] { "Label", "Description", "Base", "Min", "Max", "Increment", "Values (a;b;c)" })
                dgvVars.Columns.Add(col, col);
            // ApplyST never reads the label column back. addSTvar assigns the labels again.
            dgvVars.Columns[0].ReadOnly = true;
            dgvVars.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvVars.Columns[1].FillWeight = 250;
            Place(radioSampled, 10, 275, 150, "Sampled, samples:").Checked = true;
            Place(radioLHS, 10, 300, 150, "Latin hypercube");
            Place(radioSingleFactor, 10, 325, 150, "Single-factor");
            Place(radioFactorial, 10, 350, 150, "Factorial");
            Place(nudSamples, 165, 275, 70, "").Maximum = 100000;
            Place(new Label(), 280, 277, 50, "CPUs:");
            Place(nudCPUs, 330, 275, 60, "").Minimum = 1;
            nudCPUs.Maximum = 256;
            Place(chkPopBased, 280, 305, 250, "Population-based model (PB)");
            Place(chkAllOutput, 280, 330, 250, "All output files for each run");
            // Nothing is saved when the grid does not parse.
            Place(new Button(), 10, 390, 90, "Save").Click += (s, e) => { if (ApplyST()) ST.saveSTs(); };
            Place(new Button(), 110, 390, 90, "Remove").Click += btnRemove_Click;
            Place(new Button(), 210, 390, 90, "Run").Click += (s, e) => RunST();
            Place(new Button(), 700, 390, 90, "Close").Click += (s, e) => Close();
            // Only scenarios that are not ST scenarios are offered as bases.
            for (int i = 0; i < VPJ.nscenes; i++)
                if (!VPJ.scenes[i].ST)
                    cboBase.Items.Add(VPJ.scenes[i]);
            if (cboBase.Items.Count > 0)
                cboBase.SelectedIndex = 0;
            LoadAnalyses(0);
        }

        private T Place<T>(T c, int x, int y, int w, string text) where T : Control
        {
            c.SetBounds(x, y, w, c.Height);
            c.Text = text;
            Controls.Add(c);
            return c;
        }

        private void LoadAnalyses(int sel)
        {
            ST = null;
            cboSTAnalyses.Items.Clear();
            if (VPJ.STs != null)
                foreach (STscenario st in VPJ.STs)
                    cboSTAnalyses.Items.Add(st.STname);
            // With the list just cleared, setting SelectedIndex fires ShowST. An out-of-range
            // index, as on an empty list, calls it directly to clear the grid.
            if (sel < cboSTAnalyses.Items.Count)
                cboSTAnalyses.SelectedIndex = sel;
            else
                ShowST();
        }

        private void ShowST()
        {
            // The combo is filled from VPJ.STs in order, so its index is the list index.
            ST = (cboSTAnalyses.SelectedIndex < 0) ? null : VPJ.STs[cboSTAnalyses.SelectedIndex];
            dgvVars.Rows.Clear();
            dgvVars.Enabled = ST != null;
            if (ST == null)
                return;
            // Exactly one button ends up checked. The flags rank Sampled, then LHS, then
            // SingleFactor, with Factorial when none is set.
            radioSampled.Checked = ST.Sampled;
            radioLHS.Checked = !ST.Sampled && ST.LHS;
            radioSingleFactor.Checked = !ST.Sampled && !ST.LHS && ST.SingleFactor;
            radioFactorial.Checked = !ST.Sampled && !ST.LHS && !ST.SingleFactor;
            nudSamples.Value = ST.nSamples;
            // nudCPUs.Minimum is 1, and a Value below the minimum throws.
            nudCPUs.Value = Math.Max(1, ST.CPUs);
            foreach (STscenario.STvar v in ST.STvars)
                dgvVars.Rows.Add(v.GSlabel, v.description, v.baseVal, v.minVal, v.maxVal, v.incr, (v.Vals == null) ? "" : string.Join(";", v.Vals));
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            // The name is checked against every scenario name, not only ST analyses.
            if (name == "" || VPJ.getScene(name) != null || cboBase.SelectedItem == null)
            {
                MessageBox.Show("Choose a base scenario and a name that no scenario has yet.", "Vortex10 ST");
                return;
            }
            new STscenario(VPJ, (Scenario)cboBase.SelectedItem, name);
            LoadAnalyses(VPJ.STs.Count - 1);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (ST == null || MessageBox.Show("Remove ST analysis " + ST.STname + " and its scenario?", "Vortex10 ST", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            if (!ST.removeST())
                MessageBox.Show("Error removing " + ST.STname + ": " + VPJ.v10Error, "Vortex10 ST");
            // The list is rebuilt even when removal failed, so it shows whatever VPJ.STs now
            // holds.
            LoadAnalyses(0);
        }

        /// <summary>
        /// An empty or null cell counts as 0. Text that is not a number throws, and ApplyST catches
        /// it.
        /// </summary>
        private static double Num(object cell)
        {
            string s = (cell == null) ? "" : cell.ToString().Trim();
            return (s == "") ? 0 : Convert.ToDouble(s);
        }

        /// <summary>
        /// Stores the method and the grid's variables in the analysis. The variables own
        /// consecutive gsfuncs slots of the base scenario from the first one's "GS" label on;
        /// those slots are dropped and addSTvar builds them again from the grid.
        /// </summary>
        private bool ApplyST()
        {
            if (ST == null)
                return false;
            dgvVars.EndEdit();
            // Every row is parsed before the analysis is touched, so a bad cell leaves the method,
            // variables and slots unchanged.
            List<object[]> vars = new List<object[]>();
            try
            {
                foreach (DataGridViewRow r in dgvVars.Rows)
                {
                    if (r.IsNewRow)
                        continue;
                    List<double> vals = new List<double>();
                    // Values split on ';' or space, with empties dropped: "1; 2;;3" gives 1, 2, 3.
                    // An empty cell gives an empty list.
                    foreach (string v in Convert.ToString(r.Cells[6].Value).Split(new char[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        vals.Add(Convert.ToDouble(v));
                    vars.Add(new object[] { Convert.ToString(r.Cells[1].Value), Num(r.Cells[2].Value), Num(r.Cells[3].Value), Num(r.Cells[4].Value), Num(r.Cells[5].Value), vals });
                }
            }
            catch
            {
                MessageBox.Show("Each ST variable needs numbers for its base, min, max and increment, and values separated by ';'.", "Vortex10 ST");
                return false;
            }
            ST.Sampled = radioSampled.Checked;
            ST.LHS = radioLHS.Checked;
            ST.SingleFactor = radioSingleFactor.Checked;
            ST.nSamples = (int)nudSamples.Value;
            ST.CPUs = (int)nudCPUs.Value;
            // k0 is the zero-based gsfuncs index of the first variable's slot, taken from its
            // label after "GS". For labels GS5..GS7 over 8 slots, k0 is 4 and slots 4 to 6 go,
            // leaving 5. With no variables k0 is the count, so nothing is removed.
            int k0 = (ST.STvars.Count > 0) ? Convert.ToInt32(ST.STvars[0].GSlabel.Substring(2)) - 1 : ST.STbase.gsfuncs.Count;
            // Math.Min keeps the range inside the list when fewer slots follow k0 than there are
            // variables.
            ST.STbase.gsfuncs.RemoveRange(k0, Math.Min(ST.STvars.Count, ST.STbase.gsfuncs.Count - k0));
            // gstates must match the slot count before addSTvar appends the new slots.
            ST.STbase.gstates = ST.STbase.gsfuncs.Count;
            ST.STvars.Clear();
            foreach (object[] v in vars)
                ST.addSTvar((string)v[0], null, null, (double)v[1], (double)v[2], (double)v[3], (double)v[4], (List<double>)v[5]);
            ShowST();
            return true;
        }

        /// <summary>
        /// Runs the analysis through the worker processes (or here with one CPU), then refreshes
        /// the main window's output and opens the ST tables and graphs.
        /// </summary>
        public bool RunST()
        {
            if (!ApplyST())
                return false;
            if (ST.STvars.Count == 0)
            {
                MessageBox.Show("Add at least one ST variable first.", "Vortex10 ST");
                return false;
            }
            // runSTs blocks this thread until the run ends.
            Cursor.Current = Cursors.WaitCursor;
            bool ok = ST.runSTs(chkPopBased.Checked, chkAllOutput.Checked);
            Cursor.Current = Cursors.Default;
            if (!ok)
            {
                MessageBox.Show("ST analysis " + ST.STname + " did not finish: " + VPJ.v10Error, "Vortex10 ST");
                return false;
            }
            // Without a main window only the graphs window opens.
            if (frmMain != null)
                frmMain.DisplayOutput();
            new frmSTgraphs(VPJ, frmMain).Show();
            return true;
        }
    }
}
