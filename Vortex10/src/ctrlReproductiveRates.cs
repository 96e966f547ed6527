/*
 * Builds the reproductive-rate input page: four grids with one visible column per population, plus
 * a hidden last column whose per-row text ties each row to a named value with a 0–100 range. The
 * constructor lays out the rows and labels, hands the control to an InputPage, then fills the
 * locked last row of each percent distribution so each column sums to 100. The same fill-in runs
 * after every edit of the brood or offspring grids, and the radio buttons switch which brood-size
 * grid is enabled and shaded. UpdateVPJ pushes the page back into the scenario.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Vortex10
{
    public partial class ctrlReproductiveRates : UserControl, InputPageControl
    {
        vortex10lib.Scenario Scene;
        InputPage Ip;
        /// <summary>
        /// Both styles are created in fg_Specify's style collection and used to grey out whichever
        /// brood-size grid is not selected.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle shaded;
        private C1.Win.C1FlexGrid.CellStyle unshaded;

        /// <summary>
        /// Returns false only when Ip.SetVals succeeds but the scenario rejects the values; the
        /// error text is shown and then reset to "OK". If SetVals returns false, it still returns
        /// true.
        /// </summary>
        public bool UpdateVPJ()
        {
            if (Ip.SetVals() == true) { if (Scene.updateReproductiveRates() == false) { MessageBox.Show(Scene.vpj.v10Error, "Error"); Scene.vpj.v10Error = "OK"; return false; } }
            return true;
        }

        public ctrlReproductiveRates(vortex10lib.Scenario scene)
        {
            InitializeComponent();
            Scene = scene;
            shaded = fg_Specify.Styles.Add("shaded");
            shaded.BackColor = Color.LightGray;
            unshaded = fg_Specify.Styles.Add("unshaded");
            unshaded.BackColor = Color.White;

            ColumnCollection colsn = fg_Main.Cols;
            ColumnCollection colsb = fg_BroodDist.Cols;
            // nPops + 2 columns: column 0 holds row labels, columns 1..nPops hold populations, and
            // the last column is hidden.
            fg_Normal.Cols.Count = fg_Specify.Cols.Count = colsb.Count = colsn.Count = scene.nPops + 2;
            Column ncol = fg_Main.Cols[fg_Main.Cols.Count - 1];
            Column scol = fg_BroodDist.Cols[fg_BroodDist.Cols.Count - 1];
            fg_Normal.Cols[fg_Normal.Cols.Count - 1].Visible = fg_Specify.Cols[fg_Specify.Cols.Count - 1].Visible = scol.Visible = ncol.Visible = false;

            for (int i = 1; i <= scene.nPops; i++)
            {
                fg_Main[0, i] = scene.pops[i - 1].name;
                fg_BroodDist[0, i] = scene.pops[i - 1].name;
                fg_Normal[0, i] = scene.pops[i - 1].name;
                fg_Specify[0, i] = scene.pops[i - 1].name;
            }

            fg_Main[1, 0] = "% adult females in breeding pool"; fg_Main[1, fg_Main.Cols.Count - 1] = "reprofun|fun,0,100";
            fg_Main[2, 0] = "SD in % breeding due to EV"; fg_Main[2, fg_Main.Cols.Count - 1] = "reprovarfun|fun,0,100";

            // Header row plus one row for each count from 0 to maxBroods, e.g. maxBroods 3 gives 5
            // rows.
            fg_BroodDist.Rows.Count = scene.maxBroods + 2;
            for (int i = 0; i <= scene.maxBroods; i++)
            {
                fg_BroodDist[i + 1, 0] = i.ToString() + " Broods"; fg_BroodDist[i + 1, fg_BroodDist.Cols.Count - 1] = "broods[" + i.ToString() + "]|fun,0,100";
                fg_BroodDist.Rows[i + 1].AllowEditing = true;
            }
            // The last row (maxBroods broods) is locked because SetMissingDistValues writes it as
            // the remainder.
            fg_BroodDist.Rows[fg_BroodDist.Rows.Count - 1].AllowEditing = false;

            fg_Normal[1, 0] = "Mean"; fg_Normal[1, fg_Normal.Cols.Count - 1] = "litmeanfun|fun,0,100";
            fg_Normal[2, 0] = "Standard Dev"; fg_Normal[2, fg_Normal.Cols.Count - 1] = "litsdfun|fun,0,100";
            // Header row plus rows for 1..maxLitSize offspring; the last of these becomes the
            // computed remainder.
            fg_Specify.Rows.Count = Scene.maxLitSize + 1;
            for (int i = 1; i <= Scene.maxLitSize; i++)
            {
                fg_Specify[i, 0] = i.ToString() + " Offspring";
                fg_Specify[i, fg_Specify.Cols.Count - 1] = "litsz[" + i.ToString() + "]|fun,0,100";
            }

            // InputPage is built only after the labels and hidden-column strings exist, and the
            // remainder fill runs after GetVals so it sees whatever that call put in the grids.
            Ip = new InputPage(this, scene);
            Ip.GetVals();
            for (int c = 1; c < fg_Specify.Cols.Count - 1; c++) SetMissingDistValues(fg_Specify, c);

            for (int i = 0; i < scene.nPops; i++)
            {
                if (scene.useFullDistr == true) { fg_Specify.Cols[i + 1].Style = unshaded; fg_Normal.Cols[i + 1].Style = shaded; }
                else { fg_Specify.Cols[i + 1].Style = shaded; fg_Normal.Cols[i + 1].Style = unshaded; }
                SetMissingDistValues(fg_BroodDist, i + 1);
            }
            if (scene.useFullDistr == true)
            {
                for (int i = 1; i <= Scene.maxLitSize; i++) fg_Specify.Rows[i].AllowEditing = true;
                fg_Specify.Rows[fg_Specify.Rows.Count - 1].AllowEditing = false;
            }
        }

        /// <summary>
        /// Rows between the header and the last row are the entered percents; the last row gets 100
        /// minus their sum. Blank cells become "0.0". A non-numeric cell sets the last row to "=fn"
        /// and leaves it there. If the sum passes 100, the last row becomes 0 and the excess is
        /// taken from the bottom entered row upward: for 60, 50, 5 the excess is 15, so 5 becomes 0
        /// and 50 becomes 40.
        /// </summary>
        private void SetMissingDistValues(C1.Win.C1FlexGrid.C1FlexGrid fg, int col)
        {
            bool blank = false;
            double missing = 0.0;

            for (int i = 1; i < fg.Rows.Count - 1; i++)
            {
                if (fg[i, col] == null || fg[i, col].ToString() == "")
                    fg[i, col] = "0.0";
                else
                {
                    try { missing += Convert.ToDouble(fg[i, col]); }
                    catch { fg[fg.Rows.Count - 1, col] = "=fn"; blank = true; }
                }
            }

            if (missing <= 100)
            {
                // Rounding to 8 places keeps sums like 100 - 33.3 from showing floating-point
                // noise.
                if (blank == false) fg[fg.Rows.Count - 1, col] = Math.Round(100 - missing, 8);
            }
            else
            {
                if (blank == false) fg[fg.Rows.Count - 1, col] = 0.0;
                double over = missing - 100;
                int j = fg.Rows.Count - 2;
                // j > 0 stops before the header row; non-numeric cells are skipped rather than
                // reduced.
                while (over > 0 && j > 0)
                {
                    double temp = 0.0;
                    try { temp = Convert.ToDouble(fg[j, col]); }
                    catch { j--; continue; }

                    if (temp >= over)
                    {
                        fg[j, col] = Math.Round(temp - over, 8);
                        over = 0;
                    }
                    else
                    {
                        fg[j, col] = 0.0;
                        over -= temp; j--;
                    }
                }
            }
        }

        private void txt_Validating(object sender, CancelEventArgs e)
        {
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateTextBox(((TextBox)sender));
        }

        private void fg_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            // Sets both the cancel flag and the project-wide badValue, so an invalid cell keeps
            // the edit open.
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateFlexGrid(((C1FlexGrid)sender), e.Row);
        }

        /// <summary>
        /// Mirrors the constructor's shading and row locking, driven by the checked button instead
        /// of scene.useFullDistr.
        /// </summary>
        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            fg_Normal.Enabled = radio_useNormal.Checked;
            fg_Specify.Enabled = radio_useFullDistr.Checked;
            for (int i = 0; i < Scene.nPops; i++)
            {
                if (radio_useFullDistr.Checked == true) { fg_Specify.Cols[i + 1].Style = unshaded; fg_Normal.Cols[i + 1].Style = shaded; }
                else { fg_Specify.Cols[i + 1].Style = shaded; fg_Normal.Cols[i + 1].Style = unshaded; }
            }
            if (radio_useFullDistr.Checked == true)
            {
                for (int i = 1; i <= Scene.maxLitSize; i++) fg_Specify.Rows[i].AllowEditing = true;
                fg_Specify.Rows[fg_Specify.Rows.Count - 1].AllowEditing = false;
            }
        }

        private void fg_Specify_AfterEdit(object sender, RowColEventArgs e)
        {
            SetMissingDistValues(fg_Specify, e.Col);
        }

        /// <summary>
        /// Splits the width between the two brood-size grids: at width 1050 each is 510 wide, and
        /// fg_Specify starts 10 pixels right of fg_Normal, with its radio button aligned to it.
        /// </summary>
        private void ctrlReproductiveRates_Resize(object sender, EventArgs e)
        {
            fg_Normal.Width = this.Width / 2 - 15;
            fg_Specify.Width = this.Width / 2 - 15;
            fg_Specify.Left = fg_Normal.Right + 10;
            radio_useFullDistr.Left = fg_Specify.Left;
        }

        private void fg_BroodDist_AfterEdit(object sender, RowColEventArgs e)
        {
            SetMissingDistValues(fg_BroodDist, e.Col);
        }
    }
}
