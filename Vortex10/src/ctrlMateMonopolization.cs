/*
 * Builds the mate-monopolization input page for one scenario: a grid with one column per
 * population, a row for the breeding-pool or selfing percentage, and a clonal row that is shown
 * only when clones are enabled. The constructor lays out the grid, then hands the control to an
 * InputPage, whose GetVals loads the values. UpdateVPJ later writes them back through SetVals and
 * asks the scenario to apply them. The two buttons open a value dialog, store the answer on the
 * selected population and put a derived percentage, rounded to two places, into row 1 of that
 * column.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Vortex10
{
    public partial class ctrlMateMonopolization :  UserControl, InputPageControl
    {
        vortex10lib.Scenario Scene;
        InputPage Ip;

        public ctrlMateMonopolization(vortex10lib.Scenario scene)
        {
            InitializeComponent();
            Scene = scene; 
            // The explanation label and both calculator buttons are shown only for
            // non-hermaphroditic mating systems; VLite hides them again further down.
            if (scene.mp == vortex10lib.MateSystem.Hermaphroditic)
            {
                label4.Visible = false;
                btnBreeding.Visible = false;
                btnSuccess.Visible = false;
            }
            else
            {
                label4.Visible = true;
                btnBreeding.Visible = true;
                btnSuccess.Visible = true;
            }

            // Column 0 holds row captions and the hidden last column holds one descriptor per row,
            // so 3 populations give 5 columns with data in columns 1 to 3.
            fg_mates.Cols.Count = scene.nPops + 2;        // need two more for the data types
            fg_mates.Cols[fg_mates.Cols.Count - 1].Visible = false;

            for (int c = 1; c <= scene.nPops; c++)
            {
                fg_mates[0, c] = scene.pops[c - 1].name;    //set the pop name
            }

            if (scene.mp != vortex10lib.MateSystem.Hermaphroditic)
            {
                fg_mates[1, 0] = "% Males in breeding pool";
            }
            else
            {
                fg_mates[1, 0]  = "% Selfing";
            }

            // Each row's descriptor is a field name joined to "fun,0,100" by the library
            // delimiter, and it is set before the InputPage is created.
            fg_mates[1, fg_mates.Cols.Count - 1] = "polygfun" + vortex10lib.StaticFuncs.delim + "fun,0,100";

            if (!scene.clones && !scene.vpj.clones)
            {
                fg_mates.Rows[2].Visible = false;
            }
            else
            {
                fg_mates[2, 0] = "% Clonal reproduction";
                fg_mates.Rows[2].Visible = true;
            }
            // The clonal descriptor is written even when that row is hidden.
            fg_mates[2, fg_mates.Cols.Count -1] = "clonal" + vortex10lib.StaticFuncs.delim + "fun,0,100";

            Ip = new InputPage(this, scene);

            Ip.GetVals();

            if (scene.vpj.VLite) {
                btnBreeding.Visible = false;
                btnSuccess.Visible = false;
                label4.Visible = false;
            }

        }

        /// <summary>
        /// Returns false only when the scenario rejects the values; the error text is shown and
        /// v10Error is reset to "OK" first.
        /// </summary>
        public bool UpdateVPJ()
        {
            if (Ip.SetVals())
            {
                if (!Scene.updateMateMonopolization())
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
            // The check result goes both to e.Cancel, which keeps the edit open, and to badValue
            // on the project.
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateFlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)sender, e.Row);
        }

        private void btnBreeding_Click(object sender, EventArgs e)
        {
            // Grid column c maps to Scene.pops[c - 1]; column 0 holds captions and is excluded.
            if ((fg_mates.Col > 0) && (fg_mates.Col < fg_mates.Cols.Count))
            {
                frmGetValue g = new frmGetValue("Mate Monopolization", "% Males successfully siring offspring", Scene.pops[fg_mates.Col - 1].mbreed.ToString(), "double", "0", "100");

                if (g.ShowDialog() == DialogResult.OK)
                {
                    Scene.pops[fg_mates.Col - 1].mbreed = Convert.ToDouble(g.GetValue);
                    fg_mates[1, fg_mates.Col] = Math.Round(Scene.pops[fg_mates.Col - 1].det.polygFromBreed(Scene.pops[fg_mates.Col - 1].mbreed), 2).ToString();
                }
            }
        }

        private void btnSuccess_Click(object sender, EventArgs e)
        {
            if ((fg_mates.Col > 0) && (fg_mates.Col < fg_mates.Cols.Count))
            {
                // The empty last argument is passed where the other button passes "100" as the
                // dialog's upper limit.
                frmGetValue g = new frmGetValue("Mate Monopolization", "Mean # mates / successful sire", Scene.pops[fg_mates.Col - 1].msuccess.ToString(), "double", "0", "");

                if (g.ShowDialog() == DialogResult.OK)
                {
                    Scene.pops[fg_mates.Col - 1].msuccess = Convert.ToDouble(g.GetValue);
                    fg_mates[1, fg_mates.Col] = Math.Round(Scene.pops[fg_mates.Col - 1].det.polygFromSucc(Scene.pops[fg_mates.Col - 1].msuccess), 2).ToString();
                }
            }
        }
    }
}
