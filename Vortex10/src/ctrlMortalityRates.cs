/*
 * Builds an input page for age-specific mortality rates. The constructor sizes a female and a male
 * grid from the scenario's population count and breeding ages, labels each row, and writes a row
 * key into a hidden last column. It then hands the control to an InputPage, which loads the
 * values. UpdateVPJ later writes the edited values back through the same InputPage and asks the
 * scenario to apply them. The edit handlers record bad input in the scenario's badValue flag, and
 * a button copies female rates into the male grid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using vortex10lib;

namespace Vortex10
{
    public partial class ctrlMortalityRates : UserControl, InputPageControl
    {
        /// <summary>
        /// Scenario whose populations, breeding ages and flags shape the grids; it is also where
        /// UpdateVPJ writes the values.
        /// </summary>
        Scenario Scene;
        InputPage Ip;
        
        public ctrlMortalityRates(Scenario scene)
        {
            InitializeComponent();
            Scene = scene;
            if (scene.mp == MateSystem.Hermaphroditic)
            {
                btnCopyFtoM.Visible = false;
                fg_Male.Visible = false;
                label4.Visible = false;
            }
            else
            {
                btnCopyFtoM.Visible = true;
                fg_Male.Visible = true;
                label4.Visible = true;
            }
            // Column 0 holds row labels, columns 1 to nPops hold one population each, and the
            // last, hidden column holds a key per row such as dffun[2]|fun,0,100.
            fg_Female.Cols.Count = fg_Male.Cols.Count = scene.nPops + 2;
            fg_Female.Cols[fg_Female.Cols.Count - 1].Visible = fg_Male.Cols[fg_Male.Cols.Count - 1].Visible= false;
            for (int p=1;p<=scene.nPops;p++)
            {
                fg_Female[0, p] = scene.pops[p - 1].name;
                fg_Male[0, p] = scene.pops[p - 1].name;
            }
            // Rows are one header plus a mean and SD pair per age class. For example, with fba = 3
            // and age-0 mortality on, there are 3*2+3 = 9 rows: rows 1-2 are age 0 to 1, the loop
            // fills rows 3-6 for ages 1-2 and 2-3, and rows 7-8 take the rate after age 3. With
            // fba = 0 the two rows hold the after-age-0 keys instead.
            if (scene.EnableAge0Mort || scene.fba == 0)
                fg_Female.Rows.Count = scene.fba * 2 + 3;
            else
                fg_Female.Rows.Count = scene.fba * 2 + 1;
            int r = 1;
            if (scene.EnableAge0Mort && scene.fba > 0)
                r = 3;
            for (int a=1;a<scene.fba;a++)
            {
                fg_Female[r, 0] = "Mortality from age " + a + " to " + (a + 1);
                fg_Female[r++, fg_Female.Cols.Count - 1] = "dffun[" + a + "]|fun,0,100";
                fg_Female[r, 0] = "SD in " + a + " to " + (a + 1) + " mortality due to EV";
                fg_Female[r++, fg_Female.Cols.Count - 1] = "dfvarfun[" + a + "]|fun,0,100";
            }
            fg_Female[r, 0] = "Annual mortality after age " + scene.fba;
            fg_Female[r++, fg_Female.Cols.Count - 1] = "dffun[" + scene.fba + "]|fun,0,100";
            fg_Female[r, 0] = "SD in mortality after age " + scene.fba;
            fg_Female[r++, fg_Female.Cols.Count - 1] = "dfvarfun[" + scene.fba + "]|fun,0,100";
            if (scene.EnableAge0Mort || scene.mba == 0)
                fg_Male.Rows.Count = scene.mba * 2 + 3;
            else
                fg_Male.Rows.Count = scene.mba * 2 + 1;
            r = 1;
            if (scene.EnableAge0Mort && scene.mba > 0)
                r = 3;
            for (int a = 1; a < scene.mba; a++)
            {
                fg_Male[r, 0] = "Mortality from age " + a + " to " + (a + 1);
                fg_Male[r++, fg_Male.Cols.Count - 1] = "dmfun[" + a + "]|fun,0,100";
                fg_Male[r, 0] = "SD in " + a + " to " + (a + 1) + " mortality due to EV";
                fg_Male[r++, fg_Male.Cols.Count - 1] = "dmvarfun[" + a + "]|fun,0,100";
            }
            // For hermaphroditic scenarios the male grid is hidden and these last two rows are
            // left unfilled.
            if (scene.mp != MateSystem.Hermaphroditic )
            {
                fg_Male[r, 0] = "Annual mortality after age " + scene.mba;
                fg_Male[r++, fg_Male.Cols.Count - 1] = "dmfun[" + scene.mba + "]|fun,0,100";
                fg_Male[r, 0] = "SD in mortality after age " + scene.mba;
                fg_Male[r++, fg_Male.Cols.Count - 1] = "dmvarfun[" + scene.mba + "]|fun,0,100";
            }
            // Written last, into rows 1 and 2, which the start index of 3 left free.
            if (scene.EnableAge0Mort)
            {
                if (scene.fba > 0)
                {
                    fg_Female[1, 0] = "Mortality from age 0 to 1";
                    fg_Female[1, fg_Female.Cols.Count - 1] = "dffun[0]|fun,0,100";
                    fg_Female[2, 0] = "SD in 0 to 1 mortality due to EV";
                    fg_Female[2, fg_Female.Cols.Count - 1] = "dfvarfun[0]|fun,0,100";
                }
                if (scene.mba > 0)
                {
                    fg_Male[1, 0] = "Mortality from age 0 to 1";
                    fg_Male[1, fg_Male.Cols.Count - 1] = "dmfun[0]|fun,0,100";
                    fg_Male[2, 0] = "SD in 0 to 1 mortality due to EV";
                    fg_Male[2, fg_Male.Cols.Count - 1] = "dmvarfun[0]|fun,0,100";
                }
            }
            // Built only after every row key is in place, so GetVals runs on the full grid.
            Ip = new InputPage(this, scene);
            Ip.GetVals();
            if (scene.vpj.VLite || scene.popbase)
            {
                chk_delayMort0.Visible = false;
                label2.Visible = false;
            }
            else
            {
                label2.Visible = true;
                chk_delayMort0.Visible = true;
            }
        }


        /// <summary>
        /// Returns false only when SetVals succeeds and updateMortality then fails; the error text
        /// is shown and then reset to "OK". When SetVals returns false, updateMortality is not
        /// called.
        /// </summary>
        public bool UpdateVPJ()
        {
            if (Ip.SetVals() && !Scene.updateMortality())
            {
                MessageBox.Show(Scene.vpj.v10Error, "Error");
                Scene.vpj.v10Error = "OK";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Cancelling keeps focus in the text box until the value passes, and badValue mirrors the
        /// result.
        /// </summary>
        private void txt_Validating(object sender, CancelEventArgs e)
        {
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateTextBox((TextBox)sender);
        }

        /// <summary>
        /// Cancelling rejects the grid edit for that row; badValue records whether the last edit
        /// failed.
        /// </summary>
        private void fg_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
        {
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateFlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)sender, e.Row);
        }

        /// <summary>
        /// Copies rows by index, only up to the shorter grid, and skips column 0 and the hidden key
        /// column so the male labels and keys stay. Rows are matched by position, so when female
        /// and male breeding ages differ, a row may hold a different age class in each grid.
        /// </summary>
        private void btnCopyFtoM_Click(object sender, EventArgs e)
        {
            for (int r = 1; r < fg_Female.Rows.Count; r++)
            {
                if (r >= fg_Male.Rows.Count)
                    break;
                for (int c = 1; c < fg_Female.Cols.Count - 1; c++)
                    fg_Male[r, c] = fg_Female[r, c];
            }
        }

        /// <summary>
        /// Keeps both grids beside the notes box; at the designer size this gives 1004 - 302 - 40 =
        /// 662 pixels.
        /// </summary>
        private void ctrlMortalityRates_Resize(object sender, EventArgs e)
        {
            fg_Female.Width = this.Width - txt_MortalityNotes.Width - 40;
            fg_Male.Width = this.Width - txt_MortalityNotes.Width - 40;
        }

    }
}
