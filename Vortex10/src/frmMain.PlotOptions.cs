using System;
using System.Windows.Forms;
using Microsoft.Win32;
using vortex10lib;

namespace Vortex10
{
    public partial class frmMain : Form
    {
        #region User registration and help file stuff

        private void acknowledgementsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CALLAREL.frmCALLAREL2 f = new CALLAREL.frmCALLAREL2(true);
            f.ShowDialog();
        }

        private void userRegistrationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmRegistration f = new frmRegistration();
            f.ShowDialog();
        }
        #endregion


        private void btnTGLabelsRemove_Click(object sender, EventArgs e)
        {
            // Toggles from the stored state; the returned value is not needed here.
            ShowLegend(!showLegend);
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Sets the legend display state for grouped plot results. Used mainly for output results.
        /// </summary>
        /// <param name="show">Show the legend.</param>
        private bool ShowLegend(bool show)
        {
            showLegend = show;
            if (show)
            {
                btnTGLabelsRemove.Text = "Remove Legend";
                // The edit button is offered only while the legend is shown.
                btnTGLabelsEdit.Visible = true;
            }
            else
            {
                btnTGLabelsRemove.Text = "Show Legend";
                btnTGLabelsEdit.Visible = false;
            }
            return showLegend;
        }

        private void cboTG_ErrorBars_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }

        private void btnTG_checkAllMeta_Click(object sender, EventArgs e)
        {
            // CLear the selection status
            chklistTGPopulations.SelectedIndex = -1;

            // Loop through the items and check all the metapopulation items
            for (int i = 0; i < chklistTGPopulations.Items.Count; i++)
            {
                // This is a case-sensitive substring match, so any entry whose text contains
                // "Metapopulation" is ticked.
                if (chklistTGPopulations.Items[i].ToString().Contains("Metapopulation"))
                {
                    chklistTGPopulations.SetItemChecked(i, true);
                }
            }

            // Select the first item
            if (chklistTGPopulations.Items.Count > 0)
            {
                // Clearing the selection to -1 first means setting index 0 here always changes the
                // selection, even when the first item was already selected.
                chklistTGPopulations.SelectedIndex = 0;
            }
        }

        private void btnTG_uncheckAllMeta_Click(object sender, EventArgs e)
        {
            // CLear the selection status
            chklistTGPopulations.SelectedIndex = -1;

            // Loop through the items and uncheck all the metapopulation items
            for (int i = 0; i < chklistTGPopulations.Items.Count; i++)
            {
                // Uses the same substring match as the check-all button, so exactly the entries it
                // ticks are unticked here.
                if (chklistTGPopulations.Items[i].ToString().Contains("Metapopulation"))
                {
                    chklistTGPopulations.SetItemChecked(i, false);
                }
            }

            // Select the first item
            if (chklistTGPopulations.Items.Count > 0)
            {
                chklistTGPopulations.SelectedIndex = 0;
            }
        }

        private void btnTG_checkPops_Click(object sender, EventArgs e)
        {
            Scenario scene;

            int popnumber;
            // Text that is not a whole number does nothing.
            if (!int.TryParse(txtTG_checkpops.Text, out popnumber))
            {
                return;
            }

            // Do nothing for out of range values
            if (popnumber < 1)
            {
                return;
            }

            // Check for the same population (in the selected index) if present
            for (int i = 0; i < chklistTGScenes.CheckedItems.Count; i++)
            {
                // Only ticked scenarios are visited; merely highlighted ones are skipped.
                scene = VPJ.getScene(chklistTGScenes.CheckedItems[i].ToString());

                // Do nothing for this scen if it doesn't have at least this pop number
                if (scene.nPops < popnumber)
                {
                    continue;
                }
                //Form the pop name, then get its index in the list box
                string str = scene.name + " " + scene.pops[popnumber - 1].name;
                // The name is built as scene name, a space, then population name, and is found
                // only if the list entries use this exact text.
                int popindex = chklistTGPopulations.Items.IndexOf(str);
                chklistTGPopulations.SetItemChecked(popindex, true);
            }

            // Select the first item
            if (chklistTGPopulations.Items.Count > 0)
            {
                chklistTGPopulations.SelectedIndex = 0;
            }

            UpdateTableAndPlot();
        }

        private void chkMKsubset_CheckedChanged(object sender, EventArgs e)
        {
            // The subset field can be edited only while its box is ticked.
            txtMKsubset.Enabled = chkMKsubset.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    }
}
