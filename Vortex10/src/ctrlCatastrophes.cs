/*
 * Edits the catastrophe settings of a scenario: how many catastrophe types there are, each one's
 * label, and per-population extent, frequency and severity. A combo box picks the catastrophe
 * being edited. Each grid has a hidden last column whose cells are filled with strings naming the
 * selected catastrophe's fields before Ip.GetVals is called. Switching catastrophes first saves
 * the previous one through UpdateVPJ. Changing the count through newncats resizes Scene.catlabels
 * and every population's cats list in step, so index k in each refers to the same catastrophe.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using vortex10lib;
using C1.Win.C1FlexGrid;

namespace Vortex10
{
    public partial class ctrlCatastrophes : UserControl, InputPageControl
    {
        Scenario Scene;
        InputPage Ip;
        CellStyle shaded;
        CellStyle unshaded;
        /// <summary>
        /// Set while UpdateVPJ rebuilds the combo items, so the selection handler ignores the
        /// SelectedIndex changes this causes and does not call UpdateVPJ again.
        /// </summary>
        bool nameChange;
        /// <summary>
        /// -1 means no catastrophe is loaded into the grids yet, so the selection handler has
        /// nothing to save.
        /// </summary>
        int CurrentIndex = -1;
        public ctrlCatastrophes(Scenario scene)
        {
            InitializeComponent();
            Scene = scene;
            Ip = new InputPage(this, scene);
            // Column 0 holds row captions, columns 1..nPops hold one population each, and the last
            // column is hidden; with 3 populations that is 5 columns, and column 4 is hidden.
            fg_Freq.Cols.Count = fg_Severety.Cols.Count = scene.nPops + 2;
            fg_Freq.Cols[fg_Freq.Cols.Count - 1].Visible = fg_Severety.Cols[fg_Severety.Cols.Count - 1].Visible = false;
            for (int i = 1; i <= scene.nPops; i++)
            {
                fg_Freq[0, i] = scene.pops[i-1].name;
                fg_Severety[0, i] = scene.pops[i-1].name;
            }
            fg_Freq[1, 0] = "Local";
            fg_Freq[2, 0] = "Frequency %";
            fg_Severety[1, 0] = "Reproduction";
            fg_Severety[2, 0] = "Survival";
            for (int i = 0; i < scene.ncats; i++)
            {
                cboCats.Items.Add(scene.catlabels[i]);
            }
            txt_CatastropheNotes.Text = Scene.CatastropheNotes;
            if (Scene.ncats > 0)
            {
                // This fires cboCats_SelectedIndexChanged, which loads catastrophe 0; nothing is
                // saved first because CurrentIndex is still -1.
                cboCats.SelectedIndex = 0;
                cboCats.Enabled = true;
                fg_Freq.Enabled = true;
                fg_Severety.Enabled = true;
                txtName.Enabled = true;
            }
            else
            {
                cboCats.Enabled = false;
                fg_Freq.Enabled = false;
                fg_Severety.Enabled = false;
                txtName.Enabled = false;
            }
            // Created before txt_ncats.Text is assigned below, because that assignment fires
            // txt_ncats_TextChanged, which applies these styles.
            shaded = fg_Severety.Styles.Add("shaded");
            shaded.BackColor = Color.LightGray;
            unshaded = fg_Severety.Styles.Add("unshaded");
            unshaded.BackColor = Color.White;
            txt_ncats.Text = Scene.ncats.ToString();
        }
        public bool UpdateVPJ()
        {
            int typed;
            // A count that does not parse, or differs from the scene, is settled first; newncats
            // may itself call back into UpdateVPJ.
            if (!int.TryParse(txt_ncats.Text.Trim(), out typed) || Scene.ncats != typed)
            {
                newncats();
            }
            if (Scene.ncats == 0)
            {
                return true; // Nothing else to do
            }
            nameChange = true;
            // CurrentIndex is used as a list index here, so it must already be 0 or more whenever
            // ncats is above zero.
            if (Scene.catlabels[CurrentIndex] != txtName.Text.Trim())
            {
                Scene.catlabels[CurrentIndex] = txtName.Text.Trim();
                // We need to update the combobox display because it gets the names from the scene
                int index = cboCats.SelectedIndex;
                cboCats.Items.Clear();
                for (int i = 0; i < Scene.catlabels.Count; i++)
                {
                    cboCats.Items.Add(Scene.catlabels[i]);
                }
                cboCats.SelectedIndex = index;
            }
            nameChange = false;
            // Scene.updateCatastrophes runs only when SetVals returns true; on its failure the
            // error text is shown, reset to "OK", and false is returned.
            if (Ip.SetVals())
            {
                if (!Scene.updateCatastrophes())
                {
                    MessageBox.Show(Scene.vpj.v10Error, "Error");
                    Scene.vpj.v10Error = "OK";
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Empty text means 0 and is written back as "0". Text that does not parse, or a negative
        /// number, keeps the old count and restores its text; with an old count of 3, typing "-2"
        /// leaves it at 3.
        /// </summary>
        private int newncats()
        {
            int oldncats = Scene.ncats;
            int newncats = 0;
            if (txt_ncats.Text.Trim() != "")
            {
                if (!int.TryParse(txt_ncats.Text.Trim(), out newncats) || newncats < 0)
                {
                    newncats = oldncats;
                    txt_ncats.Text = oldncats.ToString();
                }
            }
            else
            {
                txt_ncats.Text = "0";
            }
            Scene.ncats = newncats;
            if (newncats == 0)
            {
                cboCats.Enabled = false;
                fg_Freq.Enabled = false;
                fg_Severety.Enabled = false;
                txtName.Enabled = false;
                Scene.catlabels.Clear();
                foreach (Population pop in Scene.pops)
                {
                    pop.cats.Clear();
                }
            }
            else
            {
                cboCats.Enabled = true;
                fg_Freq.Enabled = true;
                fg_Severety.Enabled = true;
                txtName.Enabled = true;
                if (newncats < oldncats)
                {
                    // Trailing entries go from the labels and from every population. With an old
                    // count of 5 and a new count of 2, RemoveRange(2, 3) drops indices 2, 3 and 4.
                    Scene.catlabels.RemoveRange(newncats, oldncats - newncats);
                    foreach (Population pop in Scene.pops)
                    {
                        pop.cats.RemoveRange(newncats, oldncats - newncats);
                    }
                    if (CurrentIndex >= 0 && CurrentIndex < newncats)
                        UpdateVPJ();
                }
                else if (newncats > oldncats)
                {
                    vortex10lib.catastrophe cat;
                    // New entries are numbered from 1, so going from 1 to 3 adds "Catastrophe2"
                    // and "Catastrophe3". Each population gets its own catastrophe object with
                    // local set to true and the three values set to 1.0.
                    for (int i = 1+oldncats; i <= newncats; i++)
                    {
                        Scene.catlabels.Add("Catastrophe" + i.ToString());
                        foreach (Population pop in Scene.pops)
                        {
                            cat = new catastrophe();
                            cat.local = true;
                            cat.cfreqfunc = 1.0;
                            cat.lcsfunc = 1.0;
                            cat.dcsfunc = 1.0;
                            pop.cats.Add(cat);
                        }
                    }
                    if (oldncats > 0) // If oldncats is zero, then we don't want to call UpdateVPJ!
                        UpdateVPJ();
                }
                // An unchanged count keeps the catastrophe shown and its unsaved edits.
                if (newncats == oldncats)
                    return newncats;
                // CurrentIndex is cleared before the items are rebuilt, so selecting index 0 loads
                // the grids without saving over it.
                cboCats.SelectedIndex = -1;
                CurrentIndex = -1;
                cboCats.Items.Clear();
                for (int i = 0; i < newncats; i++)
                {
                    cboCats.Items.Add(Scene.catlabels[i]);
                }
                cboCats.SelectedIndex = 0;
            }
            return newncats;
        }

        private void fg_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            // A false result from ValidateFlexGrid for the row cancels the edit, and the same flag
            // is kept in Scene.vpj.badValue. Only fg_Freq is wired to this handler.
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateFlexGrid(sender as C1FlexGrid, e.Row);
        }

        private void cboCats_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 while the combo box is being cleared or rebuilt.
            if (cboCats.SelectedIndex < 0)
                return;
            if (nameChange)
                return;
            if (CurrentIndex >= 0)
            {
                UpdateVPJ();
            }
            txtName.Text = Scene.catlabels[cboCats.SelectedIndex];
            // The hidden cells take the form "cats[k].field|…". For the second catastrophe, row 2
            // holds "cats[1].cfreqfunc|fun,0,100".
            fg_Freq[1, fg_Freq.Cols.Count-1] = "cats[" + cboCats.SelectedIndex.ToString() + "].local|bool";
            fg_Freq[2, fg_Freq.Cols.Count-1] = "cats[" + cboCats.SelectedIndex.ToString() + "].cfreqfunc|fun,0,100";
            fg_Severety[1, fg_Severety.Cols.Count - 1] = "cats[" + cboCats.SelectedIndex.ToString() + "].lcsfunc|fun,0,100";
            fg_Severety[2, fg_Severety.Cols.Count - 1] = "cats[" + cboCats.SelectedIndex.ToString() + "].dcsfunc|fun,0,100";
            Ip.GetVals();
            CurrentIndex = cboCats.SelectedIndex;
        }

        private void txt_ncats_Validated(object sender, EventArgs e)
        {
            // newncats already sets Scene.ncats. When it is zero, focus moves to the notes box,
            // since the other inputs are disabled.
            Scene.ncats = newncats();
            if (Scene.ncats == 0)
            {
                txt_CatastropheNotes.Focus();
            }
        }

        private void txt_ncats_TextChanged(object sender, EventArgs e)
        {
            int n;
            // This only ever enables the inputs; they are disabled in newncats once the text is
            // validated. A zero or unparsable count shades the population columns.
            if (int.TryParse(txt_ncats.Text.Trim(), out n) && (n != 0))
            {
                cboCats.Enabled = true;
                fg_Freq.Enabled = true;
                fg_Severety.Enabled = true;
                txtName.Enabled = true;
                for (int i = 0; i < Scene.nPops; i++)
                {
                    fg_Severety.Cols[i+1].Style = unshaded;
                    fg_Freq.Cols[i+1].Style = unshaded;
                }
            }
            else
            {
                for (int i = 0; i < Scene.nPops; i++)
                {
                    fg_Severety.Cols[i + 1].Style = shaded;
                    fg_Freq.Cols[i + 1].Style = shaded;
                }
            }
        }

        private void txt_CatastropheNotes_TextChanged(object sender, EventArgs e)
        {
            // Saved trimmed on every keystroke, so the scene always matches the box.
            Scene.CatastropheNotes = txt_CatastropheNotes.Text.Trim();
        }
    }
}
