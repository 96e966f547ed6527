/*
 * Handles the main form's project, scenario and output work: file menu commands, running
 * simulations, moving between scenarios and input pages, and loading run results into grids and
 * graphing arrays. The form shows one input page at a time in pnlInputMain, held in
 * currentInputPageControl and built around the scenario chosen in tscboCurrent. Before a save, a
 * run or a page or scenario switch, UpdateVPJForCurrentControl pushes that page's edits into VPJ,
 * so any new command that reads VPJ should call it first. Three things share the same scenario
 * index k: VPJ.scenes[k], tscboCurrent.Items[k] and the toolstrip button at sceneTSBIndex + k,
 * whose Tag holds k. After a run, DisplayOutput reads the .sum and .dat files from VPJ.outpath
 * into the grids and into the vData lists that the graph tab reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

using vortex10lib;

namespace Vortex10 {
    public partial class frmMain : Form {
        /// <summary>
        /// Rebuilds every output view from the files of the last run. It first resets the views,
        /// then shows the .sum table, then parses one .dat file per scenario listed in
        /// chklistTGScenes into vData. Each entry of vData is a year-by-column array for one
        /// population or metapopulation, and vDataLabels holds its name at the same index.
        /// </summary>
        public void DisplayOutput() {
            // Each text view and its population combo are emptied, so nothing from an earlier
            // project or run stays on screen if the reads below fail.
            txtTO_Inp.Clear();
            cboTO_InpPop.Items.Clear();

            txtTO_Det.Clear();
            cboTO_DetPop.Items.Clear();

            txtTO_Out.Clear();
            cboTO_OutPop.Items.Clear();

            // Shrinking each grid to one row and one column drops all old cells. The code below
            // sets the size again from the file it reads.
            fgTO_OtherScene.Rows.Count = 1;
            fgTO_OtherScene.Cols.Count = 1;
            fgTO_ST.Rows.Count = 1;
            fgTO_ST.Cols.Count = 1;
            fgTO_OtherIter.Rows.Count = 1;
            fgTO_OtherIter.Cols.Count = 1;

            LoadDropDowns();

            List<String> lines;
            // The summary file is <outpath>\<project name>.sum and holds one semicolon-separated
            // row per line, with the header row first.
            lines = JPUtils.ReadFileToList(VPJ.outpath + "\\" + VPJ.name + ".sum");

            // A missing file comes back as null. A file with one line or fewer has at most a
            // header, so the results tab is hidden and label30 is shown. The method then returns
            // before any graph data is built.
            if (lines == null || lines.Count <= 1) {
                if (tabMain.TabPages.IndexOf(tbpTablesGraphs) >= 0) {
                    tabMain.TabPages.Remove(tbpTablesGraphs);
                }
                label30.Visible = true;
                return;
            } else {
                label30.Visible = false;
                // Adding the tab only when IndexOf reports it absent keeps repeated runs from
                // adding it twice.
                if (tabMain.TabPages.IndexOf(tbpTablesGraphs) < 0) {
                    tabMain.TabPages.Add(tbpTablesGraphs);
                }
            }

            try {
                String[] fields;
                fields = lines[0].Split(';');
                // The grid gets one row per file line, and its column count starts at the number
                // of fields in the header line.
                fgTO_OtherScene.Rows.Count = lines.Count;
                fgTO_OtherScene.Cols.Count = fields.Length;

                for (int i = 0; i < fgTO_OtherScene.Rows.Count; i++) {
                    fields = lines[i].Split(';');
                    // A data row with more fields than the header widens the grid. A shorter row
                    // leaves its extra cells empty, because the inner loop also stops at
                    // fields.Length.
                    if (fields.Length > fgTO_OtherScene.Cols.Count) {
                        fgTO_OtherScene.Cols.Count = fields.Length;
                    }
                    for (int j = 0; j < fgTO_OtherScene.Cols.Count && j < fields.Length; j++) {
                        fgTO_OtherScene[i, j] = fields[j].Trim();
                    }
                }

                fgTO_OtherScene.AutoSizeCols();
                // The first column is left-aligned and may merge equal cells, while every other
                // column is centred.
                fgTO_OtherScene.Cols[0].AllowMerging = true;
                fgTO_OtherScene.Cols[0].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                for (int i = 1; i < fgTO_OtherScene.Cols.Count; i++) {
                    fgTO_OtherScene.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                    fgTO_OtherScene.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                }

                label30.Visible = false;
            } catch {
                label30.Visible = true;
            }

            //*** New graph stuff **********
            btnTG_checkAllMeta.Visible = false;
            btnTG_uncheckAllMeta.Visible = false;
            txtTG_checkpops.Visible = false;
            btnTG_checkPops.Visible = false;

            // The lists are cleared together, since vData and vDataLabels are matched by position
            // and vDataGSVars and vDataPSVars are matched by scenario index i.
            vData.Clear();
            vDataLabels.Clear();
            vDataHeaders.Clear();
            vDataPSVars.Clear();
            vDataGSVars.Clear();

            // The largest GS and PS function counts across the listed scenarios fix one column
            // width for every data array, so each graph can index every array the same way. For
            // example, maxGSVar 2 and maxPSVar 1 give 31 + 6 + 3 = 40 columns.
            int maxPSVar = 0;
            int maxGSVar = 0;
            for (int i = 0; i < chklistTGScenes.Items.Count; i++) {
                Scenario s = VPJ.getScene(chklistTGScenes.Items[i].ToString());
                if (s != null) {
                    maxGSVar = Math.Max(maxGSVar, s.gsfuncs.Count);
                    // PS counts come from pops[0] only, so this step needs each scenario it finds
                    // to have at least one population.
                    maxPSVar = Math.Max(maxPSVar, s.pops[0].psfuncs.Count);
                }
            }

            // arraycnt starts at -1 and goes up as each array is added, so it always indexes the
            // newest entry in vData.
            int arraycnt = -1;
            for (int i = 0; i < chklistTGScenes.Items.Count; i++) {
                while (vDataGSVars.Count < i) vDataGSVars.Add(0);
                while (vDataPSVars.Count < i) vDataPSVars.Add(0);
                // A listed name with no matching scenario adds nothing for this i. The padding
                // loops at the top of the next pass then add a 0, so vDataGSVars[i] still belongs
                // to scenario i.
                Scenario s = VPJ.getScene(chklistTGScenes.Items[i].ToString());
                if (s != null) {
                    // Each scenario's data file is <outpath>\<project>_<scenario name>.dat.
                    List<String> rawData = JPUtils.ReadFileToList(VPJ.outpath + "\\" + VPJ.name + "_" + chklistTGScenes.Items[i].ToString() + ".dat");
                    if (rawData != null) {
                        // Any failure while parsing this file, such as a short line or a bad
                        // number, ends the work for this scenario without a message. Arrays
                        // already added for its earlier populations stay in vData.
                        try {
                            // Headers are built only once, from the first file that gets this far,
                            // and later scenarios reuse them.
                            if (vDataHeaders.Count == 0) {
                                vDataHeaders.Add("P[survive]");
                                vDataHeaders.Add("P[extinction]");
                                vDataHeaders.Add("det-r");
                                vDataHeaders.Add("stoch-r");
                                vDataHeaders.Add("N-extant");
                                vDataHeaders.Add("N-all");
                                if (!rawData[6].Trim().StartsWith("Population-")) {
                                    vDataHeaders.Add("GeneDiv");
                                    vDataHeaders.Add("Inbreeding");
                                    vDataHeaders.Add("nAlleles");
                                    vDataHeaders.Add("nLethals");
                                }
                                vDataHeaders.Add("TE");
                                vDataHeaders.Add("medianTE");
                            }
                            int ptr;
                            // Parsing of the optional GSVars and PSVars lines starts at line index
                            // 12 of the file.
                            ptr = 12;
                            if (rawData[ptr].Trim().StartsWith("GSVars")) {
                                int sptr;
                                sptr = rawData[ptr].IndexOf("(") + 1;
                                // The count is the text between the parentheses. For a line such
                                // as "GSVars (3)", sptr points just past '(' and the substring
                                // runs to ')', which gives 3. ptr moves on only when the line is
                                // present.
                                vDataGSVars.Add(Convert.ToInt32(rawData[ptr].Substring(sptr, rawData[ptr].IndexOf(")") - sptr)));
                                ptr++;
                            } else {
                                vDataGSVars.Add(0);
                            }
                            if (rawData[ptr].Trim().StartsWith("PSVars")) {
                                int sptr;
                                sptr = rawData[ptr].IndexOf("(") + 1;
                                vDataPSVars.Add(Convert.ToInt32(rawData[ptr].Substring(sptr, rawData[ptr].IndexOf(")") - sptr)));
                                ptr++;
                            } else {
                                // Without a PSVars line this scenario records 0, and ptr stays put
                                // so the next step counts from the same line.
                                vDataPSVars.Add(0);
                            }
                            // Three more lines are skipped to reach the first data row of the
                            // first population.
                            ptr += 3;
                            int j, endpt;
                            for (int pop = 0; pop < s.pops.Count; pop++) {
                                // Each population gets nYears * nCensus + 1 rows, so year 0 has
                                // its own row. For example, 50 years with 2 censuses give 101
                                // rows.
                                vData.Add(new Double[(s.nYears * s.nCensus) + 1, 31 + (maxGSVar * 3) + (maxPSVar * 3)]);
                                arraycnt++;
                                vDataLabels.Add(s.name + " " + s.pops[pop].name);
                                for (int year = 0; year <= s.nYears * s.nCensus; year++) {
                                    String[] fields;
                                    fields = rawData[ptr + year].Split(';');
                                    // The first 31 fields map straight to columns 0 to 30, and
                                    // "NaN" is stored as 0.0.
                                    for (int col = 0; col < 31; col++) {
                                        if (fields[col].Trim() != "NaN") {
                                            vData[arraycnt][year, col] = (Convert.ToDouble(fields[col].Trim()));
                                        } else {
                                            vData[arraycnt][year, col] = 0.0;
                                        }
                                    }
                                    // This scenario's own GS count sets how many columns are read,
                                    // three per function. With fewer functions than maxGSVar, the
                                    // remaining columns stay 0.0.
                                    for (int col = 31; col < 31 + (vDataGSVars[i] * 3); col++) {
                                        if (fields[col].Trim() != "NaN") {
                                            vData[arraycnt][year, col] = (Convert.ToDouble(fields[col].Trim()));
                                        } else {
                                            vData[arraycnt][year, col] = 0.0;
                                        }
                                    }
                                    // endpt starts at the first PS field and moves in step with j,
                                    // so PS values fill the columns right after this scenario's GS
                                    // columns.
                                    endpt = 31 + (vDataGSVars[i] * 3);
                                    for (j = 31 + (vDataGSVars[i] * 3); j < 31 + (vDataPSVars[i] * 3) + (vDataGSVars[i] * 3); j++) {
                                        if (fields[endpt].Trim() != "NaN") {
                                            vData[arraycnt][year, j] = (Convert.ToDouble(fields[endpt].Trim()));
                                        } else {
                                            vData[arraycnt][year, j] = 0.0;
                                        }
                                        endpt++;
                                    }
                                }
                                // ptr moves past this population's rows and one more line. With
                                // 101 rows it moves 102 lines, to the start of the next
                                // population's block.
                                ptr += ((s.nYears * s.nCensus) + 2);
                            }
                            // A metapopulation block comes only when there is more than one
                            // population, and it starts where the last population's block ended.
                            // It also shows the buttons and text box for checking metapopulation
                            // curves or picking populations.
                            if (s.pops.Count > 1) {
                                btnTG_checkAllMeta.Visible = true;
                                btnTG_uncheckAllMeta.Visible = true;
                                txtTG_checkpops.Visible = true;
                                btnTG_checkPops.Visible = true;
                                // The metapopulation array has the same shape as a population
                                // array and is parsed the same way, column by column.
                                vData.Add(new Double[(s.nYears * s.nCensus) + 1, 31 + (maxGSVar * 3) + (maxPSVar * 3)]);
                                arraycnt++;
                                vDataLabels.Add(s.name + " Metapopulation");
                                for (int year = 0; year <= s.nYears * s.nCensus; year++) {
                                    String[] fields;
                                    fields = rawData[ptr + year].Split(';');
                                    for (int col = 0; col < 31; col++) {
                                        if (fields[col].Trim() != "NaN") {
                                            vData[arraycnt][year, col] = (Convert.ToDouble(fields[col].Trim()));
                                        } else {
                                            vData[arraycnt][year, col] = 0.0;
                                        }
                                    }
                                    for (int col = 31; col < 31 + (vDataGSVars[i] * 3); col++) {
                                        if (fields[col].Trim() != "NaN") {
                                            vData[arraycnt][year, col] = (Convert.ToDouble(fields[col].Trim()));
                                        } else {
                                            vData[arraycnt][year, col] = 0.0;
                                        }
                                    }
                                    endpt = 31 + (vDataGSVars[i] * 3);
                                    for (j = 31 + (vDataGSVars[i] * 3); j < 31 + (vDataPSVars[i] * 3) + (vDataGSVars[i] * 3); j++) {
                                        if (fields[endpt].Trim() != "NaN") {
                                            vData[arraycnt][year, j] = (Convert.ToDouble(fields[endpt].Trim()));
                                        } else {
                                            vData[arraycnt][year, j] = 0.0;
                                        }
                                        endpt++;
                                    }
                                }
                            }
                        } catch {
                        }
                    }
                }
            }

            // Populate graphing tab.
            for (int i = 1; i <= maxGSVar; i++) {
                // GS headers follow the base headers as GS1 to GSn, using the largest count across
                // scenarios. For example, maxGSVar 2 adds GS1 and GS2.
                vDataHeaders.Add("GS" + i.ToString());
            }
            for (int i = 1; i <= maxPSVar; i++) {
                // PS headers follow the GS headers, numbered in the same way.
                vDataHeaders.Add("PS" + i.ToString());
            }

            // The Y-axis choices are rebuilt from the finished header list, so they change with
            // each run's genetics and function counts.
            cboTGYAxis.Items.Clear();
            for (int i = 0; i < vDataHeaders.Count; i++) {
                cboTGYAxis.Items.Add(vDataHeaders[i]);
            }
            // Resetting the plot selector to its first entry moves the graph tab back to its
            // starting choice after each load.
            cboTG_PlotMaster.SelectedIndex = 0;
        }

        /// <summary>
        /// Offers to save the current project first, and stops if CheckSave returns false.
        /// Otherwise it asks for a folder and a name, then loads &lt;folder&gt;\&lt;name&gt;.xml as
        /// a new project.
        /// </summary>
        private void menuFileNewProject_Click(object sender, EventArgs e) {
            if (CheckSave()) {
                frmNewProject dialog = new frmNewProject();
                if (dialog.ShowDialog() == DialogResult.OK) {
                    String pfloc;
                    pfloc = dialog.ProjectFolder;
                    // One trailing backslash is removed so the joined path does not contain a
                    // doubled separator.
                    if (pfloc.EndsWith("\\")) {
                        pfloc = pfloc.Substring(0, pfloc.Length - 1);
                    }
                    LoadProject(pfloc + "\\" + dialog.ProjectName + ".xml", true);
                }
            }
        }

        /// <summary>
        /// Opens an existing project chosen in a file dialog. Both the .xml and .vpj filters go
        /// through LoadProject with the new-project flag set to false.
        /// </summary>
        private void menuFileOpenProject_Click(object sender, EventArgs e) {  // Added .xml loading 2015/08/06
            if (CheckSave()) {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = "Vortex Project File (*.xml)|*.xml| Vortex VPJ File (*.vpj)|*.vpj";
                if (dialog.ShowDialog() == DialogResult.OK) {
                    LoadProject(dialog.FileName, false);
                }
            }
        }

        /// <summary>
        /// Opens a project from a recent-files menu item, whose text holds the path along with
        /// other text.
        /// </summary>
        private void menuFileOpenRecentHandler_Click(object sender, EventArgs e) {  // Added .xml loading 2015/08/06
            if (CheckSave()) {
                String fn;
                fn = ((ToolStripItem)sender).ToString();
                // The path is taken from the character before ":\", which is the drive letter, to
                // the end. For "3 Wolves C:\vx\wolves.xml" this gives "C:\vx\wolves.xml". The code
                // needs the menu text to contain a drive path, and it loads nothing if that file
                // is gone.
                if (JPUtils.FileExists(fn.Substring(fn.IndexOf(":\\") - 1).Trim())) {
                    LoadProject(fn.Substring(fn.IndexOf(":\\") - 1).Trim(), false);
                }
            }
        }

        /// <summary>
        /// Saves the project to its current file after pushing in the open page's edits and the
        /// special settings.
        /// </summary>
        private void menuFileSave_Click(object sender, EventArgs e) {
            if (VPJ == null) {
                MessageBox.Show("There is no project open.");
                return;
            }

            UpdateVPJForCurrentControl();
            UpdateSpecialSettings();
            VPJ.SaveProject(null);
            // After SaveProject, v10Error holds "OK" or a message. It is shown and set back to
            // "OK" so later checks start clean.
            if (VPJ.v10Error != "OK") {
                MessageBox.Show(VPJ.v10Error, "Error");
                VPJ.v10Error = "OK";
                return;
            }
            ProjectFile = VPJ.vprojfilename;
            SetTitleBar();
            // The report is saved beside the project with the last four characters of the name
            // swapped for ".rtf". For example, "C:\vx\wolves.xml" becomes "C:\vx\wolves.rtf".
            rtfReport.SaveFile(VPJ.vprojfilename.Substring(0, VPJ.vprojfilename.Length - 4) + ".rtf");
            // The dropdowns are loaded again after the save, so they match the saved project.
            LoadDropDowns();
        }

        /// <summary>
        /// Saves under a new name. Names containing '*' or '?' and names longer than 225 characters
        /// are refused before anything is written.
        /// </summary>
        private void menuFileSaveAs_Click(object sender, EventArgs e) {
            if (VPJ == null) {
                MessageBox.Show("There is no project open.");
                return;
            }
            SaveFileDialog dialog;
            char[] chrsToCheck = new char[] { '*', '?' };
            dialog = new SaveFileDialog();
            dialog.Filter = "Vortex Project File (*.xml)|*.xml";
            if (dialog.ShowDialog() == DialogResult.OK) {
                if (0 <= dialog.FileName.IndexOfAny(chrsToCheck)) {
                    MessageBox.Show("Project FileName cannot contain '*' or '?'");
                    return;
                }
                if (dialog.FileName.Length > 225) {
                    MessageBox.Show("Project FileName is too long");
                    return;
                }
                // ProjectFile takes the chosen name first, then takes vprojfilename after a
                // successful save, so it matches what SaveProject actually used.
                ProjectFile = dialog.FileName;
                UpdateVPJForCurrentControl();
                UpdateSpecialSettings();
                VPJ.SaveProject(ProjectFile);
                if (VPJ.v10Error != "OK") {
                    MessageBox.Show(VPJ.v10Error, "Error");
                    VPJ.v10Error = "OK";
                    return;
                }
                rtfReport.SaveFile(VPJ.vprojfilename.Substring(0, VPJ.vprojfilename.Length - 4) + ".rtf");
                ProjectFile = VPJ.vprojfilename;
                SetTitleBar();
                // Only a save under a new name updates the recent-projects list.
                frmRecentProjects.UpdateFileList(VPJ.name, ProjectFile);
            }
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e) {
            // If CheckSave returns false, the close is cancelled and the form stays open.
            e.Cancel = !CheckSave();
        }

        private void menuFileQuit_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Pushes the current input page's values into the scenario it was built for. If that page
        /// is the scenario settings page, it then syncs the scenario name into the combo and
        /// buttons.
        /// </summary>
        private bool UpdateVPJForCurrentControl() {
            this.currentInputPageControl.Controls[0].Focus();  // This is to transfer any content in the textbox or list box currenty under focus.
            ((InputPageControl)this.currentInputPageControl).UpdateVPJ();
            if (this.currentInputPageControl.Name == "ctrlScenarioSettings") {
                fixSceneName();
            }
            return true;
        }

        /// <summary>
        /// Copies an edited scenario name into the combo entry and the toolstrip button for the
        /// selected scenario. This keeps all three matched by index.
        /// </summary>
        private void fixSceneName() {
            if (this.currentInputPageControl.Name != "ctrlScenarioSettings") {
                return;
            }
            // The scene name can be modified via the ctrlScenarioSettings.SceneName textbox. This allows the
            // tscboCurrent combobox and toolStripInputScenarios buttons to be updated.
            String newName;
            // The combo index is used as an index into VPJ.scenes, which depends on the two lists
            // staying in the same order.
            newName = VPJ.scenes[this.tscboCurrent.SelectedIndex].name;
            if (this.tscboCurrent.SelectedItem.ToString() != newName) {
                // Replacing the selected combo item can raise SelectedIndexChanged. The flag makes
                // that handler return once, instead of rebuilding the input page.
                noChange = true;
                this.tscboCurrent.Items[this.tscboCurrent.SelectedIndex] = newName;
                toolStripInputScenarios.Items[sceneTSBIndex + this.tscboCurrent.SelectedIndex].Text = newName;
            }
        }

        /// <summary>
        /// Saves pending edits, runs the scenarios chosen in the dialog, then reloads all output.
        /// </summary>
        private void menuSimulationRun_Click(object sender, EventArgs e) {
            UpdateVPJForCurrentControl();
            UpdateSpecialSettings();

            frmRunScenarios frm = new frmRunScenarios(VPJ);
            if (frm.ShowDialog() == DialogResult.OK) {
                // When every scenario is chosen, the whole set runs in one call. Otherwise each
                // chosen scenario runs on its own.
                if (frm.IncludeScenes.Count == VPJ.nscenes) {
                    VPJ.runAllScenarios(frm.Stepwise);
                } else {
                    for (int i = 0; i < frm.IncludeScenes.Count; i++) {
                        // The last argument is true for every scenario except the last one chosen.
                        // With three chosen, the values are true, true, false.
                        Boolean NOS = (i < frm.IncludeScenes.Count - 1);
                        int x = frm.IncludeScenes[i];
                        Boolean tmpST = VPJ.scenes[x].ST;
                        // ST is cleared for the single run and then set back, so the scenario
                        // keeps its stored value after the run.
                        VPJ.scenes[x].ST = false;
                        VPJ.runScenario(frm.IncludeScenes[i], frm.Stepwise, NOS);
                        VPJ.scenes[x].ST = tmpST;
                    }
                }
                if (VPJ.v10Error != "OK") {
                    MessageBox.Show(VPJ.v10Error, "Error");
                    VPJ.v10Error = "OK";
                    return;
                }
            } else {
                // Scenarios were not run, so reset nMulti.
                if (VPJ.multi > 0) {
                    // When the dialog is cancelled, multi is set back to zero.
                    VPJ.multi = 0;
                }
            }
            // Output is reloaded after a cancelled dialog too. It is skipped only when a run error
            // makes the method return.
            DisplayOutput();
        }

        private void tbpProject_Layout(object sender, LayoutEventArgs e) {
            // The notes box fills the rest of the tab below its top edge, leaving 8 pixels at the
            // bottom.
            txtProjectNotes.Height = tbpProject.Height - txtProjectNotes.Top - 8;
        }

        private void txtProjectName_TextChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Blocks focus from leaving the box while the name is blank or contains a path or wildcard
        /// character. Only a valid trimmed name is copied into VPJ.name and the title bar.
        /// </summary>
        private void txtProjectName_Validating(object sender, CancelEventArgs e) {
            char[] chrsToCheck = new char[] { '\\', '/', ':', '*', '?' };
            if (txtProjectName.Text.Trim() == "") {
                MessageBox.Show("Project Name cannot be blank.");
                e.Cancel = true;
                return;
            }
            if (0 <= txtProjectName.Text.IndexOfAny(chrsToCheck)) {
                MessageBox.Show("Project Name cannot contain any of ':', '*', '/', '?', or '\\' ");
                e.Cancel = true;
                return;
            }
            VPJ.name = txtProjectName.Text.Trim();
            SetTitleBar();
        }

        private void txtProjectNotes_Validated(object sender, EventArgs e) {
            // Notes reach the project only when the box loses focus after an edit.
            VPJ.vprojnotes = txtProjectNotes.Text;
        }

        /// <summary>
        /// Switches scenarios from a toolstrip button. The button's Tag holds its scenario index,
        /// and setting SelectedIndex runs tscboCurrent_SelectedIndexChanged.
        /// </summary>
        private void tsbInputScenarioHandler_Click(object sender, EventArgs e) {
            if (currentInputPageControl.Name == "ctrlScenarioSettings") {
                // Save information on current scenario before allowing selection of new scenario.
                UpdateVPJForCurrentControl();
            }
            tscboCurrent.SelectedIndex = (int)((ToolStripButton)sender).Tag;
        }

        /// <summary>
        /// Rebuilds the current input page for the newly selected scenario. It keeps the same page
        /// type and updates the Dispersal button, the copy panel and the scenario buttons.
        /// </summary>
        private void tscboCurrent_SelectedIndexChanged(object sender, EventArgs e) {
            if (noChange) {
                noChange = false;  // This is being set to true in a number of places where tscboCurrent.Items[tscboCurrent.SelectedIndex] = is executed!
                return;
            }
            Type typ = null;

            if (this.currentInputPageControl != null) {
                // The old page's type is recorded, and its edits are saved into its own scenario
                // before it is removed and disposed.
                typ = this.currentInputPageControl.GetType();
                UpdateVPJForCurrentControl();
                this.pnlInputMain.Controls.Remove(this.currentInputPageControl);
                this.currentInputPageControl.Dispose();
                this.currentInputPageControl = null;
                // Handle the case where we are currently displaying the Dispersal page, but moving to a scenario that does not have a Pop 2. 
                if ((this.VPJ.scenes[tscboCurrent.SelectedIndex].nPops == 1) && (typ == typeof(ctrlDispersal))) {
                    typ = typeof(ctrlScenarioSettings);
                }
                // The new page is built by reflection with the scenario as its only constructor
                // argument. Every page type that can reach this point needs a public constructor
                // that takes a Scenario.
                this.currentInputPageControl = (UserControl)Activator.CreateInstance(typ, new object[] { this.VPJ.scenes[tscboCurrent.SelectedIndex] });
                this.pnlInputMain.Controls.Add(this.currentInputPageControl);
                this.currentInputPageControl.Dock = DockStyle.Fill;
            }

            tsbInputDispersal.Enabled = VPJ.scenes[tscboCurrent.SelectedIndex].nPops > 1;
            // Copy panel
            cboCopyPop.Items.Clear();
            // Copying between populations needs at least two, so the copy controls are disabled
            // for single-population scenarios.
            btnCopyPop.Enabled = cboCopyPopSection.Enabled = cboCopyPop.Enabled = (VPJ.scenes[tscboCurrent.SelectedIndex].nPops > 1);
            // The last population is left out of the source list, because copying goes to later
            // populations. With three populations, only the first two are offered.
            for (int i = 0; i < VPJ.scenes[tscboCurrent.SelectedIndex].pops.Count - 1; i++) {
                cboCopyPop.Items.Add(VPJ.scenes[tscboCurrent.SelectedIndex].pops[i].name);
            }
            if (cboCopyPop.Items.Count > 0) {
                cboCopyPop.SelectedIndex = 0;
            }
            // Update the scenario control buttons
            for (int i = 0; i < tscboCurrent.Items.Count; i++) {
                ((ToolStripButton)toolStripInputScenarios.Items[sceneTSBIndex + i]).Checked = (i == tscboCurrent.SelectedIndex);
            }
            // Back and Next are enabled only when there is an earlier or a later scenario in the
            // combo.
            tsbBackScenario.Enabled = (tscboCurrent.SelectedIndex > 0);
            tsbNextScenario.Enabled = (tscboCurrent.SelectedIndex < tscboCurrent.Items.Count - 1);
        }

        /// <summary>
        /// Replaces the input page with the one for the clicked toolstrip button, built for the
        /// current scenario.
        /// </summary>
        private void tsbInputPagesHandler_Click(object sender, EventArgs e) {
            if (currentInputPageControl != null) {
                this.currentInputPageControl.Controls[0].Focus();  // This is to transfer any content in the textbox or list box currenty under focus.
                // If VPJ.badValue is already set, the switch is refused, the button is unchecked
                // and the flag is cleared. Because of the short circuit,
                // UpdateVPJForCurrentControl runs only when badValue is false.
                if (VPJ.badValue || !UpdateVPJForCurrentControl()) {
                    ((ToolStripButton)sender).Checked = false;
                    VPJ.badValue = false;
                    return;
                }
            }
            // Each branch compares the sender with a known button. Any other sender leaves uc
            // null, and the current page is then removed with nothing to replace it.
            UserControl uc = null;
            if (sender == tsbInputScenarioSettings) {
                uc = new ctrlScenarioSettings(VPJ.scenes[tscboCurrent.SelectedIndex]);
            } else if (sender == tsbInputSpeciesDesc) {
                uc = new ctrlSpeciesDescription(VPJ.scenes[tscboCurrent.SelectedIndex]);
            } else if (sender == tsbInputLabels) {
                uc = new ctrlStateVariables(VPJ.scenes[tscboCurrent.SelectedIndex]);
            } else if (sender == tsbInputDispersal) {
                uc = new ctrlDispersal(VPJ.scenes[tscboCurrent.SelectedIndex]);
            } else if (sender == tsbInputReproSys) {
                uc = new ctrlReproductiveSystem(VPJ.scenes[tscboCurrent.SelectedIndex]);
            } else if (sender == tsbInputReproRates) {
                uc = new ctrlReproductiveRates(VPJ.scenes[tscboCurrent.SelectedIndex]);
            } else if (sender == tsbInputMortRates) {
                uc = new ctrlMortalityRates(VPJ.scenes[tscboCurrent.SelectedIndex]);
            } else if (sender == tsbInputCatast) {
                uc = new ctrlCatastrophes(VPJ.scenes[tscboCurrent.SelectedIndex]);
            } else if (sender == tsbInputMateMonop) {
                uc = new ctrlMateMonopolization(VPJ.scenes[tscboCurrent.SelectedIndex]);
            } else if (sender == tsbInputInitPopSize) {
                uc = new ctrlInitialPopulationSize(VPJ.scenes[tscboCurrent.SelectedIndex]);
            } else if (sender == tsbInputCarryingCap) {
                uc = new ctrlCarryingCapacity(VPJ.scenes[tscboCurrent.SelectedIndex]);
            } else if (sender == tsbInputHarvest) {
                uc = new ctrlHarvest(VPJ.scenes[tscboCurrent.SelectedIndex]);
            } else if (sender == tsbInputSupp) {
                uc = new ctrlSupplementation(VPJ.scenes[tscboCurrent.SelectedIndex]);
            } else if (sender == tsbInputGenetics) {
                uc = new ctrlGenetics(VPJ.scenes[tscboCurrent.SelectedIndex]);
            } else {
                MessageBox.Show("User clicked unauthorized button?");
            }

            // The new page is docked into the panel before the old one is removed and disposed.
            if (uc != null) {
                this.pnlInputMain.Controls.Add(uc);
                uc.Dock = DockStyle.Fill;
            }
            if (currentInputPageControl != null) {
                this.pnlInputMain.Controls.Remove(this.currentInputPageControl);
                this.currentInputPageControl.Dispose();
            }
            this.currentInputPageControl = uc;
            // Dispersal needs a second population, so its button is enabled only when pops.Count
            // is greater than one.
            tsbInputDispersal.Enabled = VPJ.scenes[tscboCurrent.SelectedIndex].pops.Count > 1;
            // Copy panel
            cboCopyPop.Items.Clear();
            btnCopyPop.Enabled = cboCopyPopSection.Enabled = cboCopyPop.Enabled = (VPJ.scenes[tscboCurrent.SelectedIndex].pops.Count > 1);
            for (int i = 0; i < VPJ.scenes[tscboCurrent.SelectedIndex].pops.Count - 1; i++) {
                cboCopyPop.Items.Add(VPJ.scenes[tscboCurrent.SelectedIndex].pops[i].name);
            }
            if (cboCopyPop.Items.Count > 0) {
                cboCopyPop.SelectedIndex = 0;
            }
            // Ensure no other buttons in toolStripInputPages are also checked....
            for (int i = 0; i < toolStripInputPages.Items.Count; i++) {
                // Every item in the strip is cast to ToolStripButton, so only buttons may sit in
                // toolStripInputPages. This leaves only the clicked button checked.
                if (toolStripInputPages.Items[i] != sender) {
                    ((ToolStripButton)toolStripInputPages.Items[i]).Checked = false;
                }
            }
            // Tooltips are built from the Tag values of the new page's controls.
            JPUtils.CreateToolTipsFromTags(this.currentInputPageControl);
        }

        /// <summary>
        /// Copies one population's settings to other populations of the current scenario, using the
        /// copy panel choices.
        /// </summary>
        private void btnCopyPop_Click(object sender, EventArgs e) {
            if (this.currentInputPageControl != null) {
                // Section index 0 copies only the fields of the current page. Any other index
                // copies the whole population with copyToLaterPops.
                if (cboCopyPopSection.SelectedIndex == 0) {  // Copy Pop n to all subsequent pops (advanced)
                    if (this.currentInputPageControl.Name == "ctrlStateVariables") {
                        // Copying PS Functions across populations is handled specially because
                        // the contents of the PSFuncs list box is not part of the InputPage
                        // values framework and not easily managed by it.
                        UpdateVPJForCurrentControl();
                        // The page's edits are saved into the scenario before the PS functions are
                        // copied from the chosen source population.
                        VPJ.scenes[tscboCurrent.SelectedIndex].copyPSVtoLaterPops(this.cboCopyPop.SelectedIndex);
                    } else if (this.currentInputPageControl.Name == "ctrlGenetics") {
                        // Copying Genetic Markers and GM Functions also handled specially...
                        Scenario s = VPJ.scenes[tscboCurrent.SelectedIndex];
                        s.copyGMtoLaterPops(this.cboCopyPop.SelectedIndex);
                        // After markers are copied in the scenario, a new InputPage reads the
                        // values back into the controls so the page shows them.
                        InputPage ip = new InputPage(this.currentInputPageControl, s);
                        ip.GetVals();
                    } else {
                        InputPage.CopyPopToSubsequent(this.currentInputPageControl, this.cboCopyPop.SelectedIndex);
                    }
                } else {  // Copy Pop n to all other pops (simple)
                    Scenario s = VPJ.scenes[tscboCurrent.SelectedIndex];
                    // The source is the population object at the chosen index. GetVals then
                    // refreshes the open page from the changed scenario.
                    s.copyToLaterPops(s.pops[cboCopyPop.SelectedIndex]);
                    InputPage ip = new InputPage(currentInputPageControl, s);
                    ip.GetVals();
                }
            }
            // Errors from any copy path come back through v10Error and are shown once, then set
            // back to "OK".
            if (VPJ.v10Error != "OK") {
                MessageBox.Show(VPJ.v10Error, "Error");
                VPJ.v10Error = "OK";
                return;
            }
        }

        /// <summary>
        /// Adds copies of a scenario the user picks, then adds a combo entry and a toolstrip button
        /// for each new scenario.
        /// </summary>
        private void tsbInputAddScenario_Click(object sender, EventArgs e) {
            if (currentInputPageControl.Name == "ctrlScenarioSettings") {
                // The scene name can be modified via the ctrlScenarioSettings.SceneName textbox. This allows the
                // tscboCurrent combobox and toolStripInputScenarios buttons to be given the new name when we come back
                // to a different tab (see fixSceneName function). However, tscboCurrent_SelectedIndexChanged isn't firing
                // when a new scenario is created (?), so check and update the menu before proceeding
                fixSceneName();
            }
            frmPicker picker = new frmPicker("Select a scenario to use as a base:", VPJ.scenes);
            if (picker.ShowDialog() == DialogResult.OK) {
                // The copy count dialog starts at "1" and is given "1" and "100" as bounds. The
                // value is converted with Convert.ToInt32 before use.
                frmGetValue dialog = new frmGetValue("Number of Copies", "How many copies of " + picker.SelectedItem.ToString() + " would you like to make?", "1", "int", "1", "100");
                if (dialog.ShowDialog() == DialogResult.OK) {
                    UpdateVPJForCurrentControl();
                    // spos is the scenario count before copying. New scenarios are appended from
                    // there, so with 3 scenarios and 2 copies the loop adds indices 3 and 4.
                    int spos = VPJ.nscenes;
                    VPJ.copyScenario((Scenario)picker.SelectedItem, Convert.ToInt32(dialog.GetValue));
                    if (VPJ.v10Error != "OK") {
                        MessageBox.Show(VPJ.v10Error, "Error");
                        VPJ.v10Error = "OK";
                        return;
                    }
                    for (int i = spos; i < VPJ.nscenes; i++) {
                        this.tscboCurrent.Items.Add(VPJ.scenes[i].name);
                        ToolStripButton tsb = new ToolStripButton(VPJ.scenes[i].name, null, new EventHandler(tsbInputScenarioHandler_Click));
                        tsb.CheckOnClick = true;
                        tsb.ForeColor = Color.MediumBlue;
                        // The Tag holds the scenario index, which the shared click handler uses as
                        // the combo index.
                        tsb.Tag = i;
                        this.toolStripInputScenarios.Items.Add(tsb);
                    }
                }
                // Back and Next are updated whenever a base scenario was picked, even if the count
                // dialog was cancelled.
                tsbBackScenario.Enabled = (tscboCurrent.SelectedIndex > 0);
                tsbNextScenario.Enabled = (tscboCurrent.SelectedIndex < tscboCurrent.Items.Count - 1);
            }
        }

        /// <summary>
        /// Deletes the selected scenario after the user confirms. It then removes its combo entry
        /// and button and renumbers the buttons after it.
        /// </summary>
        private void tsbDeleteScenario_Click(object sender, EventArgs e) {
            if (currentInputPageControl.Name == "ctrlScenarioSettings") {
                // The scene name can be modified via the ctrlScenarioSettings.SceneName textbox. This allows the
                // tscboCurrent combobox and toolStripInputScenarios buttons to be given the new name when we come back
                // to a different tab (see fixSceneName function). However, tscboCurrent_SelectedIndexChanged isn't firing
                // when a new scenario is deleted (?), so check and update the menu before proceeding
                fixSceneName();
            }
            // Confirm and delete current scenario
            if (MessageBox.Show("Are you sure you want to delete the scenario '" + this.tscboCurrent.Text + "'?", "Delete Scenario", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                int pos;
                pos = this.tscboCurrent.SelectedIndex;
                VPJ.removeScenario(pos);
                if (VPJ.v10Error != "OK") {
                    MessageBox.Show(VPJ.v10Error, "Error");
                    VPJ.v10Error = "OK";
                    return;
                }
                // The combo entry and the button go at the same index that was removed from VPJ,
                // which keeps the three lists matched.
                this.tscboCurrent.Items.RemoveAt(pos);
                this.toolStripInputScenarios.Items.RemoveAt(sceneTSBIndex + pos);
                // The same position stays selected unless the last scenario was deleted. In that
                // case the new last one is chosen, so deleting index 3 of 4 selects index 2.
                this.tscboCurrent.SelectedIndex = Math.Min(pos, this.tscboCurrent.Items.Count - 1);
                // Later buttons move down one place, so their Tags are renumbered to match.
                // Deleting index 1 of 4 retags the old buttons 2 and 3 as 1 and 2.
                for (int i = pos; i < VPJ.nscenes; i++) {
                    this.toolStripInputScenarios.Items[sceneTSBIndex + i].Tag = i;
                }
                // The dropdowns are reloaded so the deleted scenario no longer appears in them.
                LoadDropDowns();
            }
        }

        /// <summary>
        /// Loads the chosen scenario's .inp file into the text view and lists its populations for
        /// the jump combo.
        /// </summary>
        private void cboTO_InpScene_SelectedIndexChanged(object sender, EventArgs e) {
            txtTO_Inp.Clear();
            cboTO_InpPop.Items.Clear();
            try {
                JPUtils.ReadFileToTextBox(VPJ.outpath + "\\" + VPJ.name + "_" + cboTO_InpScene.SelectedItem.ToString() + ".inp", txtTO_Inp);
                Scenario s = VPJ.getScene(cboTO_InpScene.SelectedItem.ToString());
                if (s != null) {
                    for (int i = 0; i < s.pops.Count; i++) {
                        cboTO_InpPop.Items.Add(s.pops[i].name);
                    }
                }
                // Selecting the first population runs the jump handler. Any failure, such as a
                // missing file or a scenario with no populations, is swallowed, and the view may
                // then stay empty.
                cboTO_InpPop.SelectedIndex = 0;
            } catch {
            }
        }

        private void cboTO_InpPop_SelectedIndexChanged(object sender, EventArgs e) {
            // This jumps to the selected population's section. If the text is not found, IndexOf
            // returns -1, which the setter would reject, so the caret is left where it is.
            int pos = txtTO_Inp.Text.IndexOf("Population specific rates for " + cboTO_InpPop.SelectedItem.ToString());
            if (pos >= 0) {
                txtTO_Inp.SelectionStart = pos;
                txtTO_Inp.ScrollToCaret();
            }
        }

        /// <summary>
        /// Appends the input text to the end of the report by putting it on the clipboard and
        /// pasting. Whatever the clipboard held before is replaced.
        /// </summary>
        private void btnTO_SendToReport_Click(object sender, EventArgs e) {
            if (String.IsNullOrEmpty(txtTO_Inp.Text)) {
                return;
            }
            Clipboard.SetText(txtTO_Inp.Text);
            // The caret is moved to the end so the paste appends, and a line break separates the
            // new text from any existing report text.
            rtfReport.SelectionStart = rtfReport.TextLength;
            if (rtfReport.TextLength > 0) {
                rtfReport.AppendText("\n\r");
            }
            rtfReport.Paste();
        }

        private void btnTO_Save_Click(object sender, EventArgs e) {
            JPUtils.SaveTextBoxToFile(txtTO_Inp);
        }

        private void btnTO_Print_Click(object sender, EventArgs e) {
            JPUtils.printTextBox(txtTO_Inp);
        }

        /// <summary>
        /// Works like the input-text version, but for the deterministic text view, and it has no
        /// check for empty text.
        /// </summary>
        private void btnTO_DetSendToReportTxt_Click(object sender, EventArgs e) {
            Clipboard.SetText(txtTO_Det.Text);
            rtfReport.SelectionStart = rtfReport.TextLength;
            if (rtfReport.TextLength > 0) {
                rtfReport.AppendText("\n\r");
            }
            rtfReport.Paste();
        }

        private void btnTO_DetSaveText_Click(object sender, EventArgs e) {
            JPUtils.SaveTextBoxToFile(txtTO_Det);
        }

        private void btnTO_DetPrintText_Click(object sender, EventArgs e) {
            JPUtils.printTextBox(txtTO_Det);
        }

        private void btnTO_DetSendToReport_Click(object sender, EventArgs e) {
            // The paste below inserts whatever the clipboard holds at the end of the report, after
            // a separator when the report is not empty.
            chartTO_Det.SaveImage(System.Drawing.Imaging.ImageFormat.Bmp);
            rtfReport.SelectionStart = rtfReport.TextLength;
            if (rtfReport.TextLength > 0) {
                rtfReport.AppendText("\n\r");
            }
            rtfReport.Paste();
        }

        private void btnTO_DetSaveChart_Click(object sender, EventArgs e) {
            // Writing the chart to an image file is left to JPUtils.SaveChartToImageFile.
            JPUtils.SaveChartToImageFile(chartTO_Det);
        }
    }
}
