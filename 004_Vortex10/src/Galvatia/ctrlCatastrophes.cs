/*
 * Edits a scenario's catastrophe types through a count box, a picker, a label field and two
 * per-population grids. Each grid has a hidden last column holding strings that name fields of the
 * selected catastrophe (such as "cats[2].cfreqfunc|fun,0,100"). cboCats_SelectedIndexChanged
 * rewrites these strings before calling Ip.GetVals. Changing the count goes through newncats,
 * which resizes catlabels and every population's cats list together. UpdateVPJ commits pending
 * edits and is called before switching to another catastrophe, so the previous one's values are
 * written first.
 */
using System;
using System.Windows.Forms;

namespace Galvatia
{
    public partial class ctrlCatastrophes : UserControl, InputPageControl
    {
        galvatialib.Scenario Scene;
        InputPage Ip;
        /// <summary>
        /// Index of the catastrophe currently loaded into the controls, or -1 if none. UpdateVPJ
        /// indexes catlabels with it, and the selection handler skips saving while it is -1.
        /// </summary>
        int CurrentIndex = -1;
        /// <summary>
        /// True while UpdateVPJ rebuilds the combo items, so that re-selecting does not run the
        /// selection handler and re-enter UpdateVPJ.
        /// </summary>
        bool nameChange;

        C1.Win.C1FlexGrid.CellStyle shaded;
        C1.Win.C1FlexGrid.CellStyle unshaded;

        public ctrlCatastrophes(galvatialib.Scenario scene)
        {
            InitializeComponent();
            Scene = scene;
            Ip = new InputPage(this, scene);

            // Column 0 holds row headers, then one column per population, then the hidden binding
            // column. With 2 populations that gives 4 columns: 1–2 hold data and 3 is hidden.
            fg_Freq.Cols.Count = fg_Severety.Cols.Count = scene.nPops + 2;
            fg_Freq.Cols[fg_Freq.Cols.Count - 1].Visible = fg_Severety.Cols[fg_Severety.Cols.Count - 1].Visible = false;
            for (int i = 1; i <= scene.nPops; i++)
            {
                fg_Freq[0, i] = scene.pops[i - 1].name;
                fg_Severety[0, i] = scene.pops[i - 1].name;
            }
            fg_Freq[1, 0] = "Local"; fg_Freq[2, 0] = "Frequency %";
            fg_Severety[1, 0] = "Reproduction"; fg_Severety[2, 0] = "Survival";

            for (int i = 0; i < scene.ncats; i++)
                cboCats.Items.Add(scene.catlabels[i]);
            if (Scene.ncats > 0)
            {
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
            shaded = fg_Severety.Styles.Add("shaded"); shaded.BackColor = System.Drawing.Color.LightGray;
            unshaded = fg_Severety.Styles.Add("unshaded"); unshaded.BackColor = System.Drawing.Color.White;
            // Setting the text fires txt_ncats_TextChanged, which uses the shaded and unshaded
            // styles, so those styles must already exist.
            txt_ncats.Text = Scene.ncats.ToString();
        }

        // Update the VPJ with the new input
        public bool UpdateVPJ()
        {
            int typed;
            // Bad or changed count text is applied first, so catlabels and the populations' cats
            // match before the label is saved.
            if (!int.TryParse(txt_ncats.Text.Trim(), out typed) || Scene.ncats != typed)
                newncats();
            if (Scene.ncats == 0) return true;
            nameChange = true;
            // When the label has changed, the combo items are rebuilt so the new label appears in
            // the list.
            if (Scene.catlabels[CurrentIndex] != txtName.Text.Trim())
            {
                Scene.catlabels[CurrentIndex] = txtName.Text.Trim();
                // Also, need to update the comboBox
                int idx = cboCats.SelectedIndex;
                cboCats.Items.Clear();
                for (int i = 0; i < Scene.catlabels.Count; i++)
                    cboCats.Items.Add(Scene.catlabels[i]);
                cboCats.SelectedIndex = idx;
            }
            nameChange = false;
            // updateCatastrophes runs only when SetVals succeeds. Its error is shown once and then
            // reset to "OK".
            if (Ip.SetVals() && !Scene.updateCatastrophes())
            {
                MessageBox.Show(Scene.vpj.v10Error, "Error");
                Scene.vpj.v10Error = "OK";
                return false;
            }
            return true;
        }

        private int newncats()
        {
            int ncat = Scene.ncats;
            int newval = 0;
            // Empty text counts as zero, and unparseable text reverts to the old count. For
            // example, with ncats 3 and text "x", newval becomes 3 and the text "3".
            if (txt_ncats.Text.Trim() != "")
            {
                if (!int.TryParse(txt_ncats.Text.Trim(), out newval))
                {
                    newval = ncat;
                    txt_ncats.Text = ncat.ToString();
                }
            }
            else
                txt_ncats.Text = "0";
            Scene.ncats = newval;
            if (newval == 0)
            {  // disable the fillers
                cboCats.Enabled = false;
                fg_Freq.Enabled = false;
                fg_Severety.Enabled = false;
                txtName.Enabled = false;
                // Going to zero discards every label and catastrophe, so raising the count later
                // creates defaults rather than restoring old values.
                Scene.catlabels.Clear();
                foreach (galvatialib.Population p in Scene.pops)
                    p.cats.Clear();
                return 0;
            }
            else
            {  // enable the fillers
                cboCats.Enabled = true;
                fg_Freq.Enabled = true;
                fg_Severety.Enabled = true;
                txtName.Enabled = true;
            }
            if (newval == ncat) return newval;
            // According to newval, add or delete labels and structure entries as required
            if (newval < ncat)
            {
                // Shrinking drops trailing entries: with ncat 5 and newval 3, indices 3 and 4 are
                // removed from the labels and from each population.
                Scene.catlabels.RemoveRange(newval, ncat - newval);
                foreach (galvatialib.Population p in Scene.pops)
                    p.cats.RemoveRange(newval, ncat - newval);
            }
            else if (newval > ncat)
            {
                // With ncat 2 and newval 4, this adds "Catastrophe3" and "Catastrophe4". Each
                // population gets a local catastrophe with all three multipliers at 1.0.
                for (int i = 1 + ncat; i <= newval; i++)
                {
                    Scene.catlabels.Add("Catastrophe" + i.ToString());
                    foreach (galvatialib.Population p in Scene.pops)
                    {
                        galvatialib.catastrophe cat = new galvatialib.catastrophe();
                        cat.local = true; cat.cfreqfunc = 1.0; cat.lcsfunc = 1.0; cat.dcsfunc = 1.0;
                        p.cats.Add(cat);
                    }
                }
                // Scene.ncats already equals the parsed text here, so UpdateVPJ does not call
                // newncats again. It commits edits of the catastrophe still loaded.
                if (ncat > 0) UpdateVPJ();
            }
            // Reestablish what is on the screen
            cboCats.SelectedIndex = -1; CurrentIndex = -1;
            cboCats.Items.Clear();
            for (int i = 0; i < newval; i++)
                cboCats.Items.Add(Scene.catlabels[i]);
            // CurrentIndex was reset to -1 just above, so this selection loads catastrophe 0
            // without saving into an index that may no longer exist.
            cboCats.SelectedIndex = 0;
            return newval;
        }

        private void fg_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
        {
            // The rejection is also stored in badValue. Only fg_Freq is wired to this handler.
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateFlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)sender, e.Row);
        }

        private void cboCats_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is -1 while the combo is being cleared.
            if (cboCats.SelectedIndex < 0) return;
            if (nameChange) return;
            if (CurrentIndex >= 0)
                UpdateVPJ();
            txtName.Text = Scene.catlabels[cboCats.SelectedIndex];
            // The selected index is embedded in each binding string, so GetVals reads the chosen
            // catastrophe of every population.
            fg_Freq[1, fg_Freq.Cols.Count - 1] = "cats[" + cboCats.SelectedIndex.ToString() + "].local|bool";
            fg_Freq[2, fg_Freq.Cols.Count - 1] = "cats[" + cboCats.SelectedIndex.ToString() + "].cfreqfunc|fun,0,100";
            fg_Severety[1, fg_Severety.Cols.Count - 1] = "cats[" + cboCats.SelectedIndex.ToString() + "].lcsfunc|fun,0,100";
            fg_Severety[2, fg_Severety.Cols.Count - 1] = "cats[" + cboCats.SelectedIndex.ToString() + "].dcsfunc|fun,0,100";
            Ip.GetVals();
            CurrentIndex = cboCats.SelectedIndex;
        }

        private void txt_ncats_Validated(object sender, EventArgs e)
        {
            // Focus moves to the notes box when no catastrophes remain.
            Scene.ncats = newncats();
            if (Scene.ncats == 0)
                txt_CatastropheNotes.Focus();
        }

        private void txt_ncats_TextChanged(object sender, EventArgs e)
        {
            int typed;
            // A zero or invalid count only shades the columns here; disabling happens in newncats
            // on Validated. A positive count re-enables the controls at once.
            if (txt_ncats.Text.Trim() == "" || !int.TryParse(txt_ncats.Text.Trim(), out typed) || typed == 0)
            {  // shade the fillers
                for (int i = 0; i < Scene.nPops; i++)
                {
                    fg_Severety.Cols[i + 1].Style = shaded; fg_Freq.Cols[i + 1].Style = shaded;
                }
            }
            else
            {  // unshade the fillers
                cboCats.Enabled = true;
                fg_Freq.Enabled = true;
                fg_Severety.Enabled = true;
                txtName.Enabled = true;
                for (int i = 0; i < Scene.nPops; i++)
                {
                    fg_Severety.Cols[i + 1].Style = unshaded; fg_Freq.Cols[i + 1].Style = unshaded;
                }
            }
        }
    }
}
