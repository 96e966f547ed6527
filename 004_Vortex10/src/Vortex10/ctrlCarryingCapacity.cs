/*
 * Builds the carrying-capacity input page. The constructor sizes both grids to one column per
 * population, plus a hidden last column that holds a per-row descriptor string such as
 * "Kbase|fun,0". It then labels rows and columns and lets InputPage copy scenario values into the
 * controls. UpdateVPJ writes the controls back through InputPage and asks the scenario to apply
 * the carrying-capacity settings. Checkbox handlers keep each paired text box enabled only while
 * its box is checked. Shading in the change grid tracks each population's KChange flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using vortex10lib;

namespace Vortex10
{
	/// <summary>
	/// Summary description for ctrlCarryingCapacity.
	/// </summary>
	public partial class ctrlCarryingCapacity : System.Windows.Forms.UserControl, InputPageControl
	{
        private Scenario Scene;
		private InputPage Ip;

        C1.Win.C1FlexGrid.CellStyle shaded;
        C1.Win.C1FlexGrid.CellStyle unshaded;

		public ctrlCarryingCapacity(Scenario scene)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            Scene = scene;
            // Column 0 holds row labels and columns 1..nPops hold populations, so nPops = 2 gives
            // 4 columns with column 3 hidden.
            fg_K.Cols.Count = fg_ChangeK.Cols.Count = scene.nPops + 2;
            fg_K.Cols[fg_K.Cols.Count - 1].Visible = fg_ChangeK.Cols[fg_ChangeK.Cols.Count - 1].Visible = false;
            for (int p = 1; p <= scene.nPops; p++)
            {
                // Populations are 0-based in scene.pops while their grid columns start at 1, hence
                // p - 1.
                fg_K[0, p]              = scene.pops[p - 1].name;
                fg_ChangeK[0, p]        = scene.pops[p - 1].name;
            }
            // set the row names in each grid
            fg_K.Rows.Count = 3;
            fg_ChangeK.Rows.Count = 4;
            fg_K[1, 0] = "Carrying Capacity (K)";
            fg_K[1, fg_K.Cols.Count - 1] = "Kbase|fun,0";
            fg_K[2, 0] = "SD in K due to EV";
            fg_K[2, fg_K.Cols.Count - 1] = "kvarfun|fun,0";

            fg_ChangeK[1, 0]            = "Future change in K?";
            fg_ChangeK[1, fg_ChangeK.Cols.Count - 1] = "KChange|bool";
            fg_ChangeK[2, 0]            = "Over how many years?";
            fg_ChangeK[2, fg_ChangeK.Cols.Count - 1] = "dKY|int,0";
            fg_ChangeK[3, 0]            = "% Annual increase or decrease";
            fg_ChangeK[3, fg_ChangeK.Cols.Count - 1] = "dK|fun";

            // The rows and their descriptor cells are filled in before InputPage is built and
            // GetVals runs.
            Ip = new InputPage(this, scene);

            Ip.GetVals();

            // With popbase set, all four truncation controls are disabled. Otherwise the priority
            // box is checked for any nonzero KPriority, and each text box follows its box's
            // current state.
            if (scene.popbase)
            {
                this.chk_AllowK.Enabled = this.chkPriorityK.Enabled = this.txt_KAllow.Enabled = this.txt_KPriority.Enabled = false;
            }
            else
            {
                this.chk_AllowK.Enabled = this.chkPriorityK.Enabled = true;
                this.chkPriorityK.Checked = scene.KPriority != 0;
                this.txt_KPriority.Enabled = chkPriorityK.Checked;
                this.txt_KAllow.Enabled = chk_AllowK.Checked;
            }
            // Population c sits in column c + 1. It is white when KChange is on and light gray
            // when it is off.
            shaded = fg_ChangeK.Styles.Add("shaded");
            shaded.BackColor = Color.LightGray;
            unshaded = fg_ChangeK.Styles.Add("unshaded");
            unshaded.BackColor = Color.White;

            for (int c = 0; c < scene.nPops; c++)
            {
                if(scene.pops[c].KChange)
                {
                    fg_ChangeK.Cols[c+1].Style = unshaded;
                }
                else
                {
                    fg_ChangeK.Cols[c+1].Style = shaded;
                }
            }

        }

        public bool UpdateVPJ()
        {
            // user has clicked "next" in input parameters pane. This is where we call
			// "setvals" which will transfer values from form into V-Pod.
			// this function returns true if things are OK, or false if there's a V-Pop error
			// we also use this function to check for other errors e.g. illogical data.
            if (Ip.SetVals())
            {
                // The error is shown and v10Error is reset to "OK" so the next check starts clean.
                // This is the only path that returns false.
                if (!Scene.updateCarryingCapacity())
                {
                    System.Windows.Forms.MessageBox.Show(Scene.vpj.v10Error, "Error");
                    Scene.vpj.v10Error = "OK";
                    return false;
                }
            }

            return true;
        }

        private void txt_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        private void fg_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
        {
            // The same result sets both badValue and e.Cancel, so a rejected row edit is refused
            // and also flagged on the scenario.
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateFlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)sender, e.Row);
        }

        private void fg_ChangeK_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Shading is read from the check state in row 1 of the column, not from the cell that
            // raised the event.
            if (this.fg_ChangeK.GetCellCheck(1, e.Col) == C1.Win.C1FlexGrid.CheckEnum.Checked)
            {
                this.fg_ChangeK.Cols[e.Col].Style = unshaded;
            }
            else
            {
                this.fg_ChangeK.Cols[e.Col].Style = shaded;
            }
       }

        private void chk_Kadults_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chk_Kadults.Checked == true) this.txt_KNfunc.Enabled = true;
            else this.txt_KNfunc.Enabled = false;
        }

        private void chkPriorityK_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkPriorityK.Checked == false)
            {
                // Resetting to "0" matches the constructor's KPriority != 0 test and the label's
                // "0 for none".
                this.txt_KPriority.Text = "0";
                this.txt_KPriority.Enabled = false;
            }
            else
            {
                this.txt_KPriority.Enabled = true;
            }
        }

        private void chk_AllowK_CheckedChanged(object sender, System.EventArgs e)
        {
            this.txt_KAllow.Enabled = chk_AllowK.Checked;
        }
    }
}
