/*
 * Shows and edits a scenario's supplementation settings in three grids and a few text boxes. Each
 * grid has a label column, one column per population and a hidden last column whose cell in each
 * row holds a descriptor of the form "name|type,…". InputPage relies on these descriptors, so the
 * constructor must finish labelling rows before it creates InputPage and loads values with
 * GetVals. UpdateVPJ writes the edits back with SetVals and then runs the scenario's
 * supplementation update. Columns are shaded grey for populations that are not being supplemented.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using vortex10lib;

namespace Vortex10
{
    public partial class ctrlSupplementation : UserControl, InputPageControl
    {
        Scenario Scene;
        /// <summary>
        /// Created only after every grid row and descriptor is in place, so it sees the final
        /// layout.
        /// </summary>
        InputPage Ip;
        CellStyle shaded;
        CellStyle unshaded;

        public ctrlSupplementation(Scenario scene)
        {
            InitializeComponent();
            Scene = scene;

            // Column 0 holds row labels and columns 1..nPops hold one population each. The extra
            // last column is hidden. For example, nPops = 2 gives 4 columns, and column 3 is
            // hidden.
            fg_Supp.Cols.Count = fg_Female.Cols.Count = fg_Male.Cols.Count = scene.nPops + 2;
            fg_Supp.Cols[fg_Supp.Cols.Count - 1].Visible = fg_Female.Cols[fg_Female.Cols.Count - 1].Visible = fg_Male.Cols[fg_Male.Cols.Count - 1].Visible = false;
            if(scene.mp == MateSystem.Hermaphroditic)
            {
                label2.Visible = false;
                fg_Male.Visible = false;
            }
            else
            {
                label2.Visible = true;
                fg_Male.Visible = true;
            }

            // Population i is shown in column i + 1 because column 0 holds the labels.
            for (int pop = 1; pop <= scene.nPops; pop++)
                fg_Supp[0, pop] = fg_Female[0, pop] = fg_Male[0, pop] = scene.pops[pop - 1].name;

            // In each hidden cell, the field name comes before "|" and the type and any extra
            // values come after it.
            fg_Supp[1, 0] = "Population supplemented?"; fg_Supp[1, fg_Supp.Cols.Count - 1] = "supp|bool";
            fg_Supp[2, 0] = "First year of supplement"; fg_Supp[2, fg_Supp.Cols.Count - 1] = "suppStart|int,1";
            fg_Supp[3, 0] = "Last year of supplement"; fg_Supp[3, fg_Supp.Cols.Count - 1] = "suppEnd|int,1";
            fg_Supp[4, 0] = "Interval between supplements"; fg_Supp[4, fg_Supp.Cols.Count - 1] = "suppIncr|int,1";
            fg_Supp[5, 0] = "Optional criteria for supplements"; fg_Supp[5, fg_Supp.Cols.Count - 1] = "sdensfun|fun";

            // Row 0 is the header, and rows 1..fba hold one age class each. With fba = 3, rows 1
            // and 2 read "age 1 to 2" and "age 2 to 3", and row 3 is the open-ended "after age 3".
            fg_Female.Rows.Count = scene.fba + 1;
            fg_Male.Rows.Count = scene.mba + 1;

            for (int i = 1; i < scene.fba; i++ )
            {
                fg_Female[i, 0] = "Supplement from age " + i.ToString() + " to " + (i+1).ToString();
                fg_Female[i, fg_Female.Cols.Count - 1] = "sffun[" + i.ToString() + "]|fun,0,100";
            }
            fg_Female[scene.fba, 0] = "Supplement from after age " + scene.fba.ToString();
            fg_Female[scene.fba, fg_Female.Cols.Count - 1] = "sffun[" + scene.fba.ToString() + "]|fun,0,100";

            if (scene.mp != MateSystem.Hermaphroditic)
            {
                for (int i = 1; i < scene.mba; i++)
                {
                    fg_Male[i, 0] = "Supplement from age " + i.ToString() + " to " + (i + 1).ToString();
                    fg_Male[i, fg_Male.Cols.Count - 1] = "smfun[" + i.ToString() + "]|fun,0,100";
                }
                fg_Male[scene.mba, 0] = "Supplement from after age " + scene.mba.ToString();
                fg_Male[scene.mba, fg_Male.Cols.Count - 1] = "smfun[" + scene.mba.ToString() + "]|fun,0,100";
            }

            // Inserting at row 1 moves every age row down by one. Age 0 then sits at row 1 and age
            // i at row i + 1. Using fg_Supp's column count gives the same hidden column index,
            // because all three grids were given the same count above.
            if(scene.EnableAge0Supplement)
            {
                fg_Female.Rows.Insert(1);
                fg_Female[1, 0] = "Supplement from age 0 to 1";
                fg_Female[1, fg_Supp.Cols.Count - 1] = "sffun[0]|fun,0,100";

                if(scene.mp != MateSystem.Hermaphroditic)
                {
                    fg_Male.Rows.Insert(1);
                    fg_Male[1, 0] = "Supplement from age 0 to 1";
                    fg_Male[1, fg_Supp.Cols.Count - 1] = "smfun[0]|fun,0,100";
                }
            }

            Ip = new InputPage(this, Scene);
            // The text boxes' Enabled states are read after GetVals, so they follow whatever state
            // it leaves the checkbox in.
            Ip.GetVals();
            txt_translocateRelSurv.Enabled = chk_translocateFlag.Checked;
            txt_translocateCriteria.Enabled = chk_translocateFlag.Checked;
            txt_translocateIf.Enabled = chk_translocateFlag.Checked;

            shaded = fg_Male.Styles.Add("shaded");
            shaded.BackColor = Color.LightGray;
            unshaded = fg_Male.Styles.Add("unshaded");
            unshaded.BackColor = Color.White;
            // The shading starts from each population's supp value, and fg_Supp_CellChecked later
            // keeps it in step with the checkbox in row 1.
            for (int pop = 0; pop < Scene.nPops; pop++)
                if (scene.pops[pop].supp)
                    fg_Male.Cols[pop + 1].Style = fg_Female.Cols[pop + 1].Style = fg_Supp.Cols[pop + 1].Style = unshaded;
                else
                    fg_Male.Cols[pop + 1].Style = fg_Female.Cols[pop + 1].Style = fg_Supp.Cols[pop + 1].Style = shaded;
            if (Scene.vpj.VLite) // Turn off translocation options since they aren't necessary for super-parameterized models
            {
                label5.Visible = label6.Visible = false;
                label3.Visible = false;
                chk_translocateFlag.Visible = false;
                txt_translocateCriteria.Visible = false;
                txt_translocateIf.Visible = false;
                txt_translocateRelSurv.Visible = false;
            }
        }

        #region InputPageControl members

        /// <summary>
        /// Returns false only when SetVals succeeds and the update leaves an error text. The error
        /// is shown and then reset to "OK" so that the next call starts clean.
        /// </summary>
        public bool UpdateVPJ()
        {
            if (Ip.SetVals())
            {
                Scene.updateSupplementation();
                if (Scene.vpj.v10Error != "OK")
                {
                    MessageBox.Show(Scene.vpj.v10Error, "Error");
                    Scene.vpj.v10Error = "OK";
                    return false;
                }
            }
            return true;
        }

        #endregion
        #region control event handlers

        private void txt_Validating(object sender, CancelEventArgs e)
        { // All validation is in here - we don't need to reassign events
            // Cancelling the event keeps focus in the box. The shared badValue flag gets the same
            // result, so it is cleared again once the value is valid.
            e.Cancel = Scene.vpj.badValue = !InputPage.ValidateTextBox((TextBox)sender); // Can't add this member to InputPageControl interface because doesn't make any sense for non-TextBox controls
        }
 
        private void fg_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            // Validates only the edited row, whose hidden descriptor supplies its type.
            e.Cancel = Scene.vpj.badValue = !InputPage.ValidateFlexGrid((C1FlexGrid)sender, e.Row);
        }

        #endregion
        private void chk_translocateFlag_CheckedChanged(object sender, EventArgs e)
        {
            txt_translocateRelSurv.Enabled = chk_translocateFlag.Checked;
            txt_translocateCriteria.Enabled = chk_translocateFlag.Checked;
            txt_translocateIf.Enabled = chk_translocateFlag.Checked;
        }

        private void fg_Supp_CellChecked(object sender, RowColEventArgs e)
        {
            // Only row 1 ("Population supplemented?") decides the shading, whichever cell raised
            // the event. The same column in all three grids is restyled together so that they stay
            // in step.
            if (this.fg_Supp.GetCellCheck(1, e.Col) == CheckEnum.Checked)
            {
                this.fg_Male.Cols[e.Col].Style = unshaded;
                this.fg_Female.Cols[e.Col].Style = unshaded;
                this.fg_Supp.Cols[e.Col].Style = unshaded;
            }
            else
            {
                this.fg_Male.Cols[e.Col].Style = shaded;
                this.fg_Female.Cols[e.Col].Style = shaded;
                this.fg_Supp.Cols[e.Col].Style = shaded;
            }
        }
    }
}
