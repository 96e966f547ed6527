/*
 * A user control for entering annual mortality rates, and the standard deviation (SD) of each due
 * to EV, by age class and population, with one grid for females and one for males. The constructor
 * sizes both grids from the scenario's population count, its fba and mba ages and its age-0
 * option, labels each row, and writes a tag string into a hidden last column. It then hands the
 * control to an InputPage, which loads the current values. UpdateVPJ later writes the edits back
 * and runs Scene.updateMortality, and the validation handlers record bad input in
 * Scene.vpj.badValue.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Vortex10
{
    public partial class ctrlMortalityRates : UserControl, InputPageControl
    {
        private vortex10lib.Scenario Scene;
        private InputPage Ip;

        public ctrlMortalityRates(vortex10lib.Scenario scene)
        {
                InitializeComponent();
                Scene = scene;

                // An asexual scenario has no male rates, so the male grid, its label and the copy
                // button are hidden.
                if (scene.mp == vortex10lib.MateSystem.Asexual)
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

                // Column 0 holds row labels, columns 1..nPops hold one population each, and the
                // last column is hidden and holds the row tags; nPops = 2 gives 4 columns, with
                // column 3 hidden.
                fg_Female.Cols.Count = fg_Male.Cols.Count = scene.nPops + 2;
                fg_Female.Cols[fg_Female.Cols.Count - 1].Visible = fg_Male.Cols[fg_Male.Cols.Count - 1].Visible = false;

                int i;
                for (i = 1; i <= scene.nPops; i++)
                {
                    fg_Female[0, i] = scene.pops[i - 1].name;
                    fg_Male[0, i] = scene.pops[i - 1].name;
                }

                // Row 0 is the header and each age class takes a mean row and an SD row. For
                // example, fba = 3 with age 0 enabled gives 9 rows, and without it 7 rows. fba = 0
                // gives 3 rows, holding only the "after age 0" pair.
                if (scene.EnableAge0Mort || (scene.fba == 0))
                    fg_Female.Rows.Count = scene.fba * 2 + 3;
                else
                    fg_Female.Rows.Count = scene.fba * 2 + 1;

                // Rows 1 and 2 are reserved here for age-0 mortality, which is filled in further
                // down.
                int c = 1;

                if (scene.EnableAge0Mort && scene.fba > 0)
                    c = 3;

                for (i = 1; i < scene.fba; i++)
                {
                    fg_Female[c, 0] = "Mortality from age " + i.ToString() + " to " + (i + 1).ToString();
                    // The hidden column gets a tag string that carries the age index for this row.
                    fg_Female[c++, fg_Female.Cols.Count - 1] = "dffun[" + i + "]|fun,0,100";
                    fg_Female[c, 0] = "SD in " + i.ToString() + " to " + (i + 1).ToString() + " mortality due to EV";
                    fg_Female[c++, fg_Female.Cols.Count - 1] = "dfvarfun[" + i + "]|fun,0,100";
                }

                fg_Female[c, 0] = "Annual mortality after age " + scene.fba;
                fg_Female[c++, fg_Female.Cols.Count - 1] = "dffun[" + scene.fba + "]|fun,0,100";
                fg_Female[c, 0] = "SD in mortality after age " + scene.fba;
                fg_Female[c++, fg_Female.Cols.Count - 1] = "dfvarfun[" + scene.fba + "]|fun,0,100";

                if (scene.EnableAge0Mort || (scene.mba == 0))
                    fg_Male.Rows.Count = scene.mba * 2 + 3;
                else
                    fg_Male.Rows.Count = scene.mba * 2 + 1;

                c = 1;
                if (scene.EnableAge0Mort && scene.mba > 0)
                    c = 3;

                for (i = 1; i < scene.mba; i++)
                {
                    fg_Male[c, 0] = "Mortality from age " + i.ToString() + " to " + (i + 1).ToString();

                    fg_Male[c++, fg_Male.Cols.Count - 1] = "dmfun[" + i + "]|fun,0,100";
                    fg_Male[c, 0] = "SD in " + i.ToString() + " to " + (i + 1).ToString() + " mortality due to EV";
                    fg_Male[c++, fg_Male.Cols.Count - 1] = "dmvarfun[" + i + "]|fun,0,100";
                }
                // For asexual scenarios the male "after age" rows are left blank, although the row
                // count still includes them.
                if (scene.mp != vortex10lib.MateSystem.Asexual)
                {
                    fg_Male[c, 0] = "Annual mortality after age " + scene.mba;
                    fg_Male[c++, fg_Male.Cols.Count - 1] = "dmfun[" + scene.mba + "]|fun,0,100";
                    fg_Male[c, 0] = "SD in mortality after age " + scene.mba;
                    fg_Male[c++, fg_Male.Cols.Count - 1] = "dmvarfun[" + scene.mba + "]|fun,0,100";
                }

                // These fill the rows 1 and 2 reserved above, but only for a sex whose age (fba or
                // mba) is above 0.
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

                // The InputPage is created only after every tag is in place, so that GetVals can
                // fill the grids.
                Ip = new InputPage(this, scene);
                Ip.GetVals();
        }



        /// <summary>
        /// Returns false only when SetVals succeeds but updateMortality fails. In that case the
        /// error is shown and v10Error is reset to "OK"; when SetVals fails, the method returns
        /// true.
        /// </summary>
        public bool UpdateVPJ()
        {
            if (Ip.SetVals())
            {
                if (!Scene.updateMortality())
                {
                    MessageBox.Show(Scene.vpj.v10Error, "Error");
                    Scene.vpj.v10Error = "OK";
                    return false;
                }
            }
            return true;
        }

        private void txt_Validating(object sender, CancelEventArgs e)
        {
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateTextBox((TextBox)sender);
        }

        private void fg_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
        {
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateFlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)sender, e.Row);
        }

        /// <summary>
        /// Copies only the population cells, leaving out the header row, the label column and the
        /// hidden tag column. The Math.Min guard limits the copy to shared rows, so 9 female rows
        /// and 7 male rows copy rows 1 to 6 by position.
        /// </summary>
        private void btnCopyFtoM_Click(object sender, EventArgs e)
        {
            int rows = Math.Min(fg_Female.Rows.Count, fg_Male.Rows.Count);
            for (int i = 1; i < rows; i++)
            {
                for (int j = 1; j < fg_Female.Cols.Count - 1; j++)
                {
                    fg_Male[i, j] = fg_Female[i, j];
                }
            }
        }

        private void ctrlMortalityRates_Resize(object sender, EventArgs e)
        {
            // Keeps the grids clear of the notes box with a 40-pixel margin; a width of 800 and
            // notes 243 wide give grids 517 wide.
            fg_Female.Width = (this.Width - txt_MortalityNotes.Width) - 40;
            fg_Male.Width = (this.Width - txt_MortalityNotes.Width) - 40;
        }
    }
}
