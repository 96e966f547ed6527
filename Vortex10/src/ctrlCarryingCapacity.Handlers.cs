/*
 * Edits a scenario's carrying-capacity inputs through two flex grids, checkboxes and text boxes.
 * The constructor sizes both grids to one column per population plus a hidden last column, writes
 * row labels and per-row strings such as "Kbase|fun,0" into that column, then builds an InputPage,
 * which loads values with GetVals. UpdateVPJ writes them back with SetVals and then asks the
 * scenario to update its capacity. The validating handlers set both the event's Cancel and the
 * shared vpj.badValue flag, and the checkbox handlers keep each dependent text box enabled only
 * while its box is checked.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using C1.Win.C1FlexGrid;
using vortex10lib;


namespace Vortex10
{
    public partial class ctrlCarryingCapacity : UserControl, InputPageControl
    {
        Scenario Scene;
        InputPage Ip;
        CellStyle shaded, unshaded;
        
        #region constructor

        public ctrlCarryingCapacity(Scenario scene)
        {
            InitializeComponent();
            Scene = scene;

            // Column 0 holds the row labels and the extra last column is hidden. With 2
            // populations, columns 1 and 2 are populations and column 3 is hidden, so the count is
            // 4.
            fg_K.Cols.Count = fg_ChangeK.Cols.Count = scene.nPops+2;
            fg_K.Cols[fg_K.Cols.Count - 1].Visible = fg_ChangeK.Cols[fg_ChangeK.Cols.Count - 1].Visible = false;

            #region column headings
            for (int p = 1; p <= scene.nPops; p++)
            {
                // Grid column p is one-based because column 0 holds labels, while pops is
                // zero-based, hence p - 1.
                fg_K[0, p] = scene.pops[p - 1].name;
                fg_ChangeK[0, p] = scene.pops[p - 1].name;
            }
            #endregion

            #region rows and the variables they hold - row names
            // the fg_K control
            fg_K.Rows.Count = 3;
            fg_ChangeK.Rows.Count = 4;

            fg_K[1, 0] = "Carrying Capacity (K)";
            fg_K[1, fg_K.Cols.Count - 1] = "Kbase|fun,0";

            fg_K[2, 0] = "SD in K due to EV";
            fg_K[2, fg_K.Cols.Count - 1] = "kvarfun|fun,0";

            // the fg_ChangeK control
            fg_ChangeK[1, 0] = "Future change in K?";
            // This uses fg_K's column count to index fg_ChangeK, which works because both grids
            // were given the same count above.
            fg_ChangeK[1, fg_K.Cols.Count - 1] = "KChange|bool";
            fg_ChangeK[2, 0] = "Over how many years?";
            fg_ChangeK[2, fg_K.Cols.Count - 1] = "dKY|int,0";
            fg_ChangeK[3, 0] = "% Annual increase or decrease";
            fg_ChangeK[3, fg_K.Cols.Count - 1] = "dK|fun";
            #endregion

            #region general controls

            Ip = new InputPage(this, scene);

            // This runs only after the labels and hidden-column strings are in place, and before
            // the enable states below read the checkboxes.
            Ip.GetVals();

            if (scene.popbase)
            {
                chk_AllowK.Enabled = chkPriorityK.Enabled =
                txt_KAllow.Enabled = txt_KPriority.Enabled = false;
            }
            else
            {
                chk_AllowK.Enabled = chkPriorityK.Enabled = true;
                // Any nonzero KPriority checks the box, since negative values select dynamic
                // priority and 0 means none.
                chkPriorityK.Checked = (scene.KPriority != 0);
                txt_KPriority.Enabled = chkPriorityK.Checked;
                txt_KAllow.Enabled = chk_AllowK.Checked;
            }

            // The same two style objects are reused by fg_ChangeK_CellChecked, so a population's
            // column is gray whenever its K change is off.
            shaded = fg_ChangeK.Styles.Add("shaded");
            shaded.BackColor = Color.LightGray;
            unshaded = fg_ChangeK.Styles.Add("unshaded");
            unshaded.BackColor = Color.White;

            for (int i = 0; i < scene.nPops; i++)
            {
                if (scene.pops[i].KChange)
                {
                    fg_ChangeK.Cols[i + 1].Style = unshaded;
                }
                else
                {
                    fg_ChangeK.Cols[i + 1].Style = shaded;
                }
            }

            if (scene.vpj.VLite)
            {
                // lite version has no pop-based capacity
                chk_AllowK.Visible = chk_Kadults.Visible = chkPriorityK.Visible = 
                    txt_KAllow.Visible = txt_KNfunc.Visible = txt_KPriority.Visible = 
                    label3.Visible = label4.Visible = label5.Visible = label39.Visible = false;
            }
            #endregion
        }

        #endregion

        #region update VPS object from GUI

        // This function regenerates only the elements of the VPS object from this page

        public bool UpdateVPJ()
        {
            // gets K's parameters
            if (Ip.SetVals())
            {
                if (!Scene.updateCarryingCapacity())
                {
                    // The error text is reset to "OK" after it is shown, so a later check does not
                    // report a stale message.
                    MessageBox.Show(Scene.vpj.v10Error, "Error");
                    Scene.vpj.v10Error = "OK";
                    return false;
                }
            }

            return true;
        }
        #endregion 

        #region Validate Handlers
        private void txt_Validating(object sender, CancelEventArgs e)
        {
            // A failed check keeps focus in the box through Cancel and also records the failure in
            // the shared badValue flag.
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateTextBox((TextBox)(sender));
        }

        private void fg_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            C1FlexGrid fg = (C1FlexGrid)(sender);
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateFlexGrid(fg, e.Row);
        }

        #endregion

        private void fg_ChangeK_CellChecked(object sender, RowColEventArgs e)
        {
            // The shading follows the checkbox in row 1 of the clicked column, whatever row raised
            // the event.
            if (fg_ChangeK.GetCellCheck(1, e.Col) == CheckEnum.Checked)
            {
                fg_ChangeK.Cols[e.Col].Style = unshaded;
            }
            else
            {
                fg_ChangeK.Cols[e.Col].Style = shaded;
            } 
        }

        private void chk_Kadults_CheckedChanged(object sender, EventArgs e)
        {
            txt_KNfunc.Enabled = chk_Kadults.Checked;
        }

        private void chkPriorityK_CheckedChanged(object sender, EventArgs e)
        {
            if (chkPriorityK.Checked)
            {
                txt_KPriority.Enabled = true;
            }
            else
            {
                // Unchecking resets the priority to 0, which the label defines as no
                // prioritization.
                txt_KPriority.Text = "0";
                txt_KPriority.Enabled = false;
            }
        }

        private void chk_AllowK_CheckedChanged(object sender, EventArgs e)
        {
            txt_KAllow.Enabled = chk_AllowK.Checked;
        }
    }
}
