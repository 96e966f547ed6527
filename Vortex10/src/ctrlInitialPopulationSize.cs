/*
 * Shows and edits the starting population of each population of a scenario, as one total per
 * population and as per-age counts or proportions for females and, unless mating is
 * hermaphroditic, males. Each grid has a label column, one column per population and a hidden last
 * column that holds a tag string for each row. SetTableVarNames rewrites these tags whenever the
 * age-distribution mode changes. The three radio buttons pick the mode through
 * radio_CheckedChanged, which shades the grids, stores the mode flags on the Scenario and either
 * sums the per-age counts into totals or fills the age grids from the stable distribution.
 * UpdateVPJ pushes the edited values back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using vortex10lib;

namespace Vortex10
{
    public partial class ctrlInitialPopulationSize : UserControl, InputPageControl
    {
        Scenario Scene;
        InputPage Ip;
        /// <summary>
        /// True only while the constructor runs, so that radio_CheckedChanged stops before it
        /// recomputes distributions or pads lists.
        /// </summary>
        bool isLoading;
        /// <summary>
        /// Both styles are created once in the constructor and reused for all three grids.
        /// </summary>
        C1.Win.C1FlexGrid.CellStyle shaded;
        C1.Win.C1FlexGrid.CellStyle unshaded;
        public ctrlInitialPopulationSize(Scenario scene)
        {
            InitializeComponent();
            this.Scene = scene;
            this.isLoading = true;

            // Hermaphroditic scenarios have one sex, so the male grid and its label are hidden.
            if (scene.mp == MateSystem.Hermaphroditic)
            {
                label6.Visible = false;
                fg_Male.Visible = false;
            }
            else
            {
                label6.Visible = true;
                fg_Male.Visible = true;
            }

            // With nPops 2 each grid gets 4 columns: 0 for labels, 1 and 2 for populations, and 3
            // hidden for tags.
            fg_Stable.Cols.Count = fg_Female.Cols.Count = fg_Male.Cols.Count = scene.nPops + 2;
            fg_Female.Cols[fg_Female.Cols.Count - 1].Visible = fg_Male.Cols[fg_Male.Cols.Count - 1].Visible = false;
            fg_Stable.Cols[fg_Stable.Cols.Count - 1].Visible = false;
            for (int i = 1; i <= scene.nPops; i++)
            {
                // Grid column i shows population i-1.
                fg_Stable[0, i] = scene.pops[i-1].name;
                fg_Female[0, i] = scene.pops[i-1].name;
                fg_Male[0, i] = scene.pops[i-1].name;
            }

            fg_Stable[1, 0] = "Initial Population Size";
            fg_Stable[1, fg_Stable.Cols.Count - 1] = "N0func|fun,0";

            // Row 0 is the header and rows 1..maxage hold ages; SetTableVarNames may insert an
            // age-0 row above them.
            fg_Female.Rows.Count = fg_Male.Rows.Count = Scene.maxage + 1;
            if (scene.mp == MateSystem.Hermaphroditic)
                fg_Male.Rows.Count = 0;
            SetTableVarNames();

            // When a studbook is appended, a specified-counts mode is switched to proportional and
            // the counts option is locked.
            if (scene.useStudbook && scene.studbookAppend)
            {
                if (scene.SpecifiedAgeDistrib)
                {
                    scene.SpecifiedAgeDistrib = false;
                    scene.PropAgeDistrib = true;
                }
                radio_SpecifiedAgeDistrib.Enabled = false;
            }
            else
                radio_SpecifiedAgeDistrib.Enabled = true;

            // Built only after the tags and mode flags are final, since GetVals runs right away.
            Ip = new InputPage(this, scene);
            Ip.GetVals();

            shaded = fg_Female.Styles.Add("shaded");
            shaded.BackColor = Color.LightGray;
            unshaded = fg_Female.Styles.Add("unshaded");
            unshaded.BackColor = Color.White;

            // Applies shading and, in counts mode, fills the totals while isLoading still blocks
            // the rest of the handler.
            radio_CheckedChanged(null, null);
            isLoading = false;
        }

        private void SetTableVarNames()
        {
            // Rows 1..maxage are tagged first. Inserting at row 1 then pushes them down one, so
            // age 0 sits on row 1: with maxage 3, ages 1..3 move to rows 2..4. Once the age-0 row
            // is in, later calls tag the rows below it and insert no second one.
            int age0 = fg_Female.Rows.Count - Scene.maxage - 1;
            if (!Scene.PropAgeDistrib)
            {
                for (int i = 1; i <= Scene.maxage; i++)
                {
                    fg_Female[i + age0, 0] = "Age " + i.ToString();
                    fg_Female[i + age0, fg_Female.Cols.Count - 1] = "f0[" + i.ToString() + "]|int,0";
                    if (Scene.mp != MateSystem.Hermaphroditic)
                    {
                        fg_Male[i + age0, 0] = "Age " + i.ToString();
                        fg_Male[i + age0, fg_Male.Cols.Count - 1] = "m0[" + i.ToString() + "]|int,0";
                    }
                }
                if (Scene.EnableAge0InitialN)
                {
                    if (age0 == 0) fg_Female.Rows.Insert(1);
                    fg_Female[1, 0] = "Age 0";
                    fg_Female[1, fg_Female.Cols.Count - 1] = "f0[0]|int,0";
                    if (Scene.mp != MateSystem.Hermaphroditic)
                    {
                        if (age0 == 0) fg_Male.Rows.Insert(1);
                        fg_Male[1, 0] = "Age 0";
                        fg_Male[1, fg_Male.Cols.Count - 1] = "m0[0]|int,0";

                    }
                }

            }
            else
            {
                for (int i = 1; i <= Scene.maxage; i++)
                {
                    fg_Female[i + age0, 0] = "Age " + i.ToString();
                    fg_Female[i + age0, fg_Female.Cols.Count - 1] = "pf0[" + i.ToString() + "]|double,0";
                    if (Scene.mp != MateSystem.Hermaphroditic)
                    {
                        fg_Male[i + age0, 0] = "Age " + i.ToString();
                        fg_Male[i + age0, fg_Male.Cols.Count - 1] = "pm0[" + i.ToString() + "]|double,0";
                    }
                }
                if (Scene.EnableAge0InitialN)
                {
                    if (age0 == 0) fg_Female.Rows.Insert(1);
                    fg_Female[1, 0] = "Age 0";
                    fg_Female[1, fg_Female.Cols.Count - 1] = "pf0[0]|double,0";
                    if (Scene.mp != MateSystem.Hermaphroditic)
                    {
                        if (age0 == 0) fg_Male.Rows.Insert(1);
                        fg_Male[1, 0] = "Age 0";
                        fg_Male[1, fg_Male.Cols.Count - 1] = "pm0[0]|double,0";
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only when SetVals succeeds but the scenario update fails; the error is
        /// shown and v10Error reset to "OK". If SetVals returns false, the update is skipped and
        /// true is returned.
        /// </summary>
        public bool UpdateVPJ()
        {
            bool retval = true;
            if (Ip.SetVals() && !Scene.updateInitialPopulationSize())
            {
                MessageBox.Show(Scene.vpj.v10Error, "Error");
                Scene.vpj.v10Error = "OK";
                retval = false;
            }
            return retval;
        }

        #region AgeDistribution

        /// <summary>
        /// Fills one population column of the age grids from the stable age distribution computed
        /// for the total typed into the stable grid.
        /// </summary>
        private void SetAgeDist(int col)
        {
            List<int> male = new List<int>();
            List<int> female = new List<int>();
            Scene.pops[col - 1].det.iSAD(fg_Stable[1, col].ToString(), male, female);
            // On failure the error is shown and reset, and the grids are left unchanged.
            if (Scene.vpj.v10Error != "OK")
            {
                MessageBox.Show(Scene.vpj.v10Error, "Error");
                Scene.vpj.v10Error = "OK";
                return;
            }
            int skip = 0;
            if (Scene.EnableAge0InitialN)
                skip = 1;
            // The lists are indexed by age. With maxage 3 and age 0 enabled, rows 1..4 read
            // indices 0..3; without age 0, rows 1..3 read indices 1..3.
            for (int i = 1; i < fg_Female.Rows.Count; i++)
            {
                if (Scene.mp != MateSystem.Hermaphroditic)
                    fg_Male[i, col] = male[i - skip];
                fg_Female[i, col] = female[i - skip];
            }
        }

        #endregion

        #region Event Handlers

        private void txt_Validating(object sender, CancelEventArgs e)
        {
            // A bad value both cancels leaving the box and sets the project-wide badValue flag.
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateTextBox((TextBox)sender);
        }

        private void fg_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
        {
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateFlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)sender, e.Row);
        }
        /// <summary>
        /// WinForms raises CheckedChanged for both the radio that turned off and the one that
        /// turned on. The checks against the stored Scene flags make the heavier work run once per
        /// switch.
        /// </summary>
        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            fg_Stable.Enabled = radio_SAD.Checked || radio_PropAgeDistrib.Checked;
            // The totals grid is editable for stable and proportional modes, and the age grids for
            // counts and proportional modes.
            fg_Male.Enabled = fg_Female.Enabled = radio_SpecifiedAgeDistrib.Checked || radio_PropAgeDistrib.Checked;

            for (int i = 0; i < Scene.nPops; i++)
            {
                if (radio_SAD.Checked)
                {
                    fg_Female.Cols[i + 1].Style = shaded;
                    fg_Male.Cols[i + 1].Style = shaded;
                    fg_Stable.Cols[i + 1].Style = unshaded;
                }
                else if (radio_SpecifiedAgeDistrib.Checked)
                {
                    fg_Female.Cols[i + 1].Style = unshaded;
                    fg_Male.Cols[i + 1].Style = unshaded;
                    fg_Stable.Cols[i + 1].Style = shaded;
                }
                else
                {
                    fg_Female.Cols[i + 1].Style = unshaded;
                    fg_Male.Cols[i + 1].Style = unshaded;
                    fg_Stable.Cols[i + 1].Style = unshaded;
                }
            }

            if (radio_SpecifiedAgeDistrib.Checked)
            {
                // Stops before the hidden tag column.
                for (int col = 1; col < fg_Female.Cols.Count - 1; col++)
                    sumAgeDist(col);
                // The flags are stored before retagging, since SetTableVarNames picks int count
                // tags or double proportion tags from PropAgeDistrib.
                Scene.SAD = radio_SAD.Checked;
                Scene.SpecifiedAgeDistrib = radio_SpecifiedAgeDistrib.Checked;
                Scene.PropAgeDistrib = radio_PropAgeDistrib.Checked;
                SetTableVarNames();
            }

            if (isLoading)
                return;

            if (radio_SAD.Checked)
            {
                if (!Scene.SAD)
                {
                    for (int col = 1; col < fg_Female.Cols.Count - 1; col++)
                    {
                        SetAgeDist(col);
                    }
                    Scene.SAD = radio_SAD.Checked;
                    Scene.SpecifiedAgeDistrib = radio_SpecifiedAgeDistrib.Checked;
                    Scene.PropAgeDistrib = radio_PropAgeDistrib.Checked;
                    SetTableVarNames();
                }
            }
            else if (radio_PropAgeDistrib.Checked)
            {
                if ( !Scene.PropAgeDistrib)
                {
                    foreach (Population p in Scene.pops)
                    {
                        // Pads each list with zeros until it has indices 0..maxage, matching the
                        // pf0[age] and pm0[age] tags set next.
                        while (p.pf0.Count <= Scene.maxage)
                            p.pf0.Add(0);
                        while (p.pm0.Count <= Scene.maxage)
                            p.pm0.Add(0);
                    }
                    Scene.SAD = radio_SAD.Checked;
                    Scene.SpecifiedAgeDistrib = radio_SpecifiedAgeDistrib.Checked;
                    Scene.PropAgeDistrib = radio_PropAgeDistrib.Checked;
                    SetTableVarNames();
                }
            }
        }

        /// <summary>
        /// Only in stable mode does a new total redistribute that population's column.
        /// </summary>
        private void fg_Stable_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (radio_SAD.Checked)
                SetAgeDist(e.Col);
        }

        /// <summary>
        /// Totals one population column over both sexes into the stable grid. With females 5,3 and
        /// males 4,2 the total is 14. Empty cells convert to 0. The male grid is skipped when
        /// mating is hermaphroditic.
        /// </summary>
        private void sumAgeDist(int col)
        {
            int sum = 0;

            for (int i = 1; i < fg_Female.Rows.Count; i++)
            {
                if (Scene.mp != MateSystem.Hermaphroditic)
                    sum += Convert.ToInt32(fg_Male[i, col]);
                sum += Convert.ToInt32(fg_Female[i, col]);
            }

            fg_Stable[1, col] = sum;
        }

        /// <summary>
        /// Totals are kept current only in counts mode; in proportional mode the cells are not
        /// counts.
        /// </summary>
        private void fg_Female_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (radio_SpecifiedAgeDistrib.Checked)
            {
                sumAgeDist(e.Col);
            }
        }

        private void fg_Male_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (radio_SpecifiedAgeDistrib.Checked)
            {
                sumAgeDist(e.Col);
            }
        }
        #endregion

        /// <summary>
        /// Splits the width between the two age grids. With width 1056 each grid is 508 wide, and
        /// the male grid starts 10 pixels right of the female grid.
        /// </summary>
        private void ctrlInitialPopulationSize_Resize(object sender, EventArgs e)
        {
            fg_Female.Width = this.Width / 2 - 20;
            fg_Male.Left = fg_Female.Right + 10;
            fg_Male.Width = this.Width / 2 - 20;
            label6.Left = fg_Male.Left;
        }
    }

}
