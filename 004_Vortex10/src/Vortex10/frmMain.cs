/*
 * Backs the main window of the Vortex10 project editor: file menu commands, running simulations,
 * moving between input pages and scenarios, and loading simulation output for display. Most
 * handlers share the project object VPJ, the input page in currentInputPageControl, the noChange
 * flag and the offset sceneTSBIndex, which maps a scenario index to its button in
 * toolStripInputScenarios. Before saving, running or switching pages, handlers call
 * UpdateVPJForCurrentControl so edits still in the visible page reach VPJ, then copy any renamed
 * scenario into the combo and its button. After a run, DisplayOutput reads the .sum and .dat files
 * from VPJ.outpath and fills the summary grid and the vData arrays used for tables and graphs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Report;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using System.IO;
using Vortex10Utils;
using EnumHarvTraitOptions = vortex10lib.vortex10.HarvTraitOptions;
using EnumOutputOptions = vortex10lib.vortex10.OutputOptions;
using HelpFileReader;
using JSONParse;

namespace Vortex10
{
    public partial class frmMain : System.Windows.Forms.Form
    {
       
        #region Public & Private Methods

        /// <summary>
        /// Rebuilds every output view from files on disk. It first clears the text views and grids,
        /// then reads the semicolon-separated summary file into fgTO_OtherScene, then parses one
        /// .dat file per scenario listed in chklistTGScenes into vData, vDataLabels and the
        /// state-variable counts. Finally it builds the list of values offered on the Y-axis combo.
        /// </summary>
        private void DisplayOutput()
        {
            txtTO_Inp.Clear();
            cboTO_InpPop.Items.Clear();
            txtTO_Det.Clear();
            cboTO_DetPop.Items.Clear();
            txtTO_Out.Clear();
            cboTO_OutPop.Items.Clear();
            // Cutting each grid down to one row and one column removes results left from an
            // earlier run before new data is loaded.
            fgTO_OtherScene.Rows.Count = 1;
            fgTO_OtherScene.Cols.Count = 1;
            fgTO_ST.Rows.Count = 1;
            fgTO_ST.Cols.Count = 1;
            fgTO_OtherIter.Rows.Count = 1;
            fgTO_OtherIter.Cols.Count = 1;
            LoadDropDowns();
            // The summary file sits in the output folder and is named after the project, e.g.
            // outpath "C:\out" with name "Owl" gives "C:\out\Owl.sum".
            List<string> otherSceneData = JPUtils.ReadFileToList(VPJ.outpath + "\\" + VPJ.name + ".sum");
            // A missing file, or one holding only a header line, means there are no results. The
            // Tables/Graphs tab is hidden and label30 is shown. The method returns here, so no
            // .dat file is read in this case.
            if (otherSceneData == null || otherSceneData.Count <= 1)
            {
                // IndexOf is checked before Remove here and before Add below, so the tab is never
                // removed twice or added twice.
                if (tabMain.TabPages.IndexOf(tbpTablesGraphs) >= 0)
                {
                    tabMain.TabPages.Remove(tbpTablesGraphs);
                }
                label30.Visible = true;
                return;
            }
            else
            {
                label30.Visible = false;
                if (tabMain.TabPages.IndexOf(tbpTablesGraphs) < 0)
                {
                    tabMain.TabPages.Add(tbpTablesGraphs);
                }
            }

            try
            {
                // The column count starts from the first line's field count and widens below if a
                // later line has more fields.
                string[] parts = otherSceneData[0].Split(';');
                fgTO_OtherScene.Rows.Count = otherSceneData.Count; ;
                fgTO_OtherScene.Cols.Count = parts.Length; ;
                for (int r = 0; r < fgTO_OtherScene.Rows.Count; r++)
                {
                    parts = otherSceneData[r].Split(';');
                    if (parts.Length > fgTO_OtherScene.Cols.Count)
                    {
                        fgTO_OtherScene.Cols.Count = parts.Length;
                    }
                    // The bound on parts.Length leaves the trailing cells of a shorter line empty
                    // instead of indexing past its fields.
                    for (int c = 0; c < fgTO_OtherScene.Cols.Count && c < parts.Length; c++)
                    {
                        fgTO_OtherScene[r, c] = parts[c].Trim();
                    }
                }
                fgTO_OtherScene.AutoSizeCols();
                // Merging is allowed on the first column so that repeated labels in neighbouring
                // rows can show as one cell.
                fgTO_OtherScene.Cols[0].AllowMerging = true;
                fgTO_OtherScene.Cols[0].TextAlignFixed = TextAlignEnum.LeftCenter;
                for (int c = 1; c < fgTO_OtherScene.Cols.Count; c++)
                {
                    fgTO_OtherScene.Cols[c].TextAlign = TextAlignEnum.CenterCenter;
                    fgTO_OtherScene.Cols[c].TextAlignFixed = TextAlignEnum.CenterCenter;
                }
                label30.Visible = false;
            }
            catch
            {
                // A parse failure in the summary only shows label30. Execution goes on to load the
                // per-scenario data.
                label30.Visible = true;
            }
            // done with other scenario output

            // Load the other output
            vData.Clear();
            vDataLabels.Clear();
            vDataHeaders.Clear();
            vDataPSVars.Clear();
            vDataGSVars.Clear();
            // MaxGS and MaxPS hold the largest global and population state-function counts over
            // the listed scenarios. They fix the width of every vData array, so all series share
            // one column layout: 31 fixed columns, then MaxGS*3 GS columns, then MaxPS*3 PS
            // columns. For example, MaxGS=2 and MaxPS=1 give width 31+6+3=40.
            int MaxPS = 0;
            int MaxGS = 0;
            int ci;
            vortex10lib.Scenario v;
            for (ci = 0; ci < chklistTGScenes.Items.Count; ci++ )
            {
                v = VPJ.getScene(chklistTGScenes.Items[ci].ToString());
                if (v != null)
                {
                    MaxGS = Math.Max(MaxGS, v.gsfuncs.Count);
                    // Only the first population's psfuncs count is consulted for each scenario.
                    MaxPS = Math.Max(MaxPS, v.pops[0].psfuncs.Count);
                }
            }
            List<string> lines;
            string[] aad;
            int vd, nVars, nSets;
            int vdc;
            int pos;
            int Npops;
            int rr;
            // vdc is the index in vData of the array being filled. It rises by one for each
            // finished population block and for each metapopulation block.
            vdc = 0;
            // Each pass first pads vDataGSVars and vDataPSVars with zeros up to ci. This keeps
            // vDataGSVars[ci] and vDataPSVars[ci] aligned with the scenario index even when
            // earlier scenarios were skipped because they were not found or had no .dat file.
            for (ci = 0; ci < chklistTGScenes.Items.Count; ci++)
            {
                while (vDataGSVars.Count < ci) vDataGSVars.Add(0);
                while (vDataPSVars.Count < ci) vDataPSVars.Add(0);
                v = VPJ.getScene(chklistTGScenes.Items[ci].ToString());
                if (v != null)
                { 
                    // Each scenario's data file is named project_scenario.dat in the output
                    // folder, e.g. "C:\out\Owl_Base.dat".
                    lines = JPUtils.ReadFileToList(VPJ.outpath + "\\" + VPJ.name + "_" + chklistTGScenes.Items[ci].ToString() + ".dat");
                    if (lines != null)
                    {
                        try
                        {
                            if (vDataHeaders.Count == 0)
                            {
                                vDataHeaders.Add("P[survive]");
                                vDataHeaders.Add("P[extinction]");
                                vDataHeaders.Add("Det.r");
                                vDataHeaders.Add("Stoch.r");
                                vDataHeaders.Add("N[extant]");
                                vDataHeaders.Add("N[all]");
                                if (!lines[6].Trim().StartsWith("Population-"))
                                {
                                    vDataHeaders.Add("GeneDiv");
                                    vDataHeaders.Add("Inbreeding");
                                    vDataHeaders.Add("#Alleles");
                                    vDataHeaders.Add("#Lethals");
                                }
                                vDataHeaders.Add("TE");
                                vDataHeaders.Add("MedianTE");
                            }
                            // The optional GSVars and PSVars lines are looked for at fixed index
                            // 12. Each count is read from between its parentheses. For a line
                            // "GSVars (3)", vd points just past "(" and the substring up to ")"
                            // gives 3. A missing line records 0 and does not advance pos.
                            pos = 12;
                            if (lines[pos].Trim().StartsWith("GSVars"))
                            {
                                vd = lines[pos].IndexOf("(") + 1;
                                vDataGSVars.Add(Convert.ToInt32(lines[pos].Substring(vd, lines[pos].IndexOf(")") - vd)));
                                pos++;
                            }
                            else
                            {
                                vDataGSVars.Add(0);
                            }
                            if (lines[pos].Trim().StartsWith("PSVars"))
                            {
                                vd = lines[pos].IndexOf("(") + 1;
                                vDataPSVars.Add(Convert.ToInt32(lines[pos].Substring(vd, lines[pos].IndexOf(")") - vd)));
                                pos++;
                            }
                            else
                            {
                                vDataPSVars.Add(0);
                            }
                            // Skips three more lines to reach the first population block. Each
                            // block has nYears+1 rows, one per year from 0 to nYears.
                            pos += 3;
                            for (Npops = 0; Npops < v.pops.Count; Npops++)
                            {
                                // One array per population. Rows are years and columns follow the
                                // shared layout set by MaxGS and MaxPS.
                                vData.Add(new double[v.nYears + 1, 31 + MaxGS * 3 + MaxPS * 3]);
                                for (rr = 0; rr <= v.nYears; rr++)
                                {
                                    aad = lines[pos + rr].Split(';');
                                    for (int ii = 0; ii < 31; ii++)
                                    {
                                        if (aad[ii].Trim() != "NaN")
                                            vData[vdc][rr, ii] = Convert.ToDouble(aad[ii].Trim());
                                        else
                                            vData[vdc][rr, ii] = 0.0;

                                    }
                                    // This scenario's GS columns follow column 30 directly in the
                                    // file, so they keep the same index in the array.
                                    for (int ii = 31; ii < 31 + vDataGSVars[ci] * 3; ii++)
                                    {
                                        if (aad[ii].Trim() != "NaN")
                                            vData[vdc][rr, ii] = Convert.ToDouble(aad[ii].Trim());
                                        else
                                            vData[vdc][rr, ii] = 0.0;

                                    }
                                    // In the file, PS columns begin right after this scenario's
                                    // own GS columns. In the array they are stored after all
                                    // MaxGS*3 GS slots so they line up across scenarios. For
                                    // example, GSVars=1, MaxGS=2 and PSVars=1 move file columns 34
                                    // to 36 into array columns 37 to 39.
                                    nVars = 31 + vDataGSVars[ci] * 3;
                                    for (int ii = 31 + MaxGS * 3; ii < 31 + vDataPSVars[ci] * 3 + MaxGS * 3; ii++)
                                    {
                                        if (aad[nVars].Trim() != "NaN")
                                            vData[vdc][rr, ii] = Convert.ToDouble(aad[nVars].Trim());
                                        else
                                            vData[vdc][rr, ii] = 0.0;

                                        nVars++;
                                    }
                                }
                                // Moves past the nYears+1 data rows plus one separating line to
                                // the start of the next block.
                                pos += v.nYears + 2;
                                vdc++;
                                // A label is added only after the array is complete, so labels and
                                // finished arrays stay paired one to one.
                                vDataLabels.Add(v.name + " " + v.pops[Npops].name);
                            } // end for (Npops...
                            // A scenario with more than one population has one more block after
                            // the population blocks. It is parsed the same way and labelled as the
                            // metapopulation.
                            if (v.pops.Count > 1)
                            {
                                vData.Add(new double[v.nYears + 1, 31 + MaxGS * 3 + MaxPS * 3]);
                                for (rr = 0; rr <= v.nYears; rr++)
                                {
                                    aad = lines[pos + rr].Split(';');
                                    for (int ii = 0; ii < 31; ii++)
                                    {
                                        if (aad[ii].Trim() != "NaN")
                                            vData[vdc][rr, ii] = Convert.ToDouble(aad[ii].Trim());
                                        else
                                            vData[vdc][rr, ii] = 0.0;

                                    }
                                    for (int ii = 31; ii < 31 + vDataGSVars[ci] * 3; ii++)
                                    {
                                        if (aad[ii].Trim() != "NaN")
                                            vData[vdc][rr, ii] = Convert.ToDouble(aad[ii].Trim());
                                        else
                                            vData[vdc][rr, ii] = 0.0;

                                    }
                                    nVars = 31 + vDataGSVars[ci] * 3;
                                    for (int ii = 31 + MaxGS * 3; ii < 31 + vDataPSVars[ci] * 3 + MaxGS * 3; ii++)
                                    {
                                        if (aad[nVars].Trim() != "NaN")
                                            vData[vdc][rr, ii] = Convert.ToDouble(aad[nVars].Trim());
                                        else
                                            vData[vdc][rr, ii] = 0.0;

                                        nVars++;
                                    }
                                }
                                vdc++;
                                vDataLabels.Add(v.name + " Metapopulation");
                            }
                        }
                        catch
                        {
                            // On a parse error, only the array allocated but not yet counted is
                            // dropped. Arrays already finished for this scenario, and their
                            // labels, stay in place.
                            vData.RemoveRange(vdc, vData.Count - vdc);
                        }
                    }
                }
            }
            // GS and PS labels are numbered from 1 and placed after the fixed labels, e.g. MaxGS=2
            // adds "GS1" and "GS2".
            for (int k1 = 1; k1 <= MaxGS; k1++)
            {
                vDataHeaders.Add("GS" + k1.ToString());
            }
            for (int k2 = 1; k2 <= MaxPS; k2++)
            {
                vDataHeaders.Add("PS" + k2.ToString());
            }
            cboTGYAxis.Items.Clear();
            for(int k=0; k<vDataHeaders.Count; k++)
            {
                cboTGYAxis.Items.Add(vDataHeaders[k]);
            }
            // Resets the plot selector to its first entry once the new data is loaded.
            cboTG_PlotMaster.SelectedIndex = 0;
        }
        #endregion Public & Private Methods

        #region Toolbar File Methods
        /// <summary>
        /// Runs only when CheckSave returns true. A confirmed dialog then loads a new project file
        /// named after the chosen project, inside the chosen folder.
        /// </summary>
        private void menuFileNewProject_Click(object sender, EventArgs e)
        {
            if (CheckSave() == true)
            {
                frmNewProject f = new frmNewProject();
                if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string path = f.ProjectFolder;
                    // A trailing backslash is removed so the folder and file name are joined by
                    // exactly one separator.
                    if (path.EndsWith("\\"))
                    {
                        path = path.Substring(0, path.Length - 1);
                    }
                    LoadProject(path + "\\" + f.ProjectName + ".xml", true);
                }
            }
        }

        private void menuFileOpenProject_Click(object sender, EventArgs e)
        {
            if (CheckSave() == true)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "Vortex Project File (*.xml)|*.xml| Vortex VPJ File (*.vpj)|*.vpj";
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    LoadProject(ofd.FileName, false);
                }
            }
        }

        private void menuFileOpenRecentHandler_Click(object sender, EventArgs e)
        {
            if (CheckSave() == true)
            {
                // The menu item's text holds the file path after a prefix. The path is taken from
                // one character before ":\", so the drive letter is kept, e.g. "1 C:\Proj\a.xml"
                // gives "C:\Proj\a.xml". Only drive-letter paths can be found this way.
                string newFile = sender.ToString();
                if (JPUtils.FileExists(newFile.Substring(newFile.IndexOf(":\\") - 1).Trim()))
                {
                    LoadProject(newFile.Substring(newFile.IndexOf(":\\") - 1).Trim(), false);
                }
            }
        }

        /// <summary>
        /// Saves to the project's current file. Edits in the open page are pushed into VPJ first,
        /// and the scenario name is synced in case it was just changed.
        /// </summary>
        private void menuFileSave_Click(object sender, EventArgs e)
        {
            if (VPJ == null)
            {
                MessageBox.Show("There is no project open.");
                return;
            }
            UpdateVPJForCurrentControl();
            if (tscboCurrent.SelectedItem.ToString() != VPJ.scenes[tscboCurrent.SelectedIndex].name)
            {
                // noChange makes the next tscboCurrent_SelectedIndexChanged call return at once,
                // so replacing the selected item's text does not rebuild the input page.
                noChange = true;
                tscboCurrent.Items[tscboCurrent.SelectedIndex] = VPJ.scenes[tscboCurrent.SelectedIndex].name;
                toolStripInputScenarios.Items[sceneTSBIndex + tscboCurrent.SelectedIndex].Text = VPJ.scenes[tscboCurrent.SelectedIndex].name;
            }
            UpdateSpecialSettings();
            // Passing null saves to the project's current file name. Errors come back in
            // VPJ.v10Error, where "OK" means success, and it is reset to "OK" after being shown.
            VPJ.SaveProject(null); 
            if (VPJ.v10Error != "OK")
            {
                MessageBox.Show(VPJ.v10Error, "Error");
                VPJ.v10Error = "OK";
                return;
            }
            ProjectFile = VPJ.vprojfilename;
            SetTitleBar();
            // The report is saved next to the project by replacing the last four characters of its
            // path, e.g. "C:\p\Owl.xml" becomes "C:\p\Owl.rtf".
            rtfReport.SaveFile(VPJ.vprojfilename.Substring(0, VPJ.vprojfilename.Length - 4) + ".rtf");
            LoadDropDowns();
        }

        /// <summary>
        /// Saves under a file name the user chooses. Names containing '*' or '?' are rejected
        /// before anything is written, and the new name is added to the recent project list.
        /// </summary>
        private void menuFileSaveAs_Click(object sender, EventArgs e)
        {
            if (VPJ == null)
            {
                MessageBox.Show("There is no project open.");
                return;
            }
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Vortex Project File (*.xml)|*.xml";
            DialogResult retval = sfd.ShowDialog();
            if (retval == DialogResult.OK)
            {
                char[] bad = { '*', '?' };
                if (0 <= sfd.FileName.IndexOfAny(bad))
                {
                    MessageBox.Show("Project FileName cannot contain '*' or '?'");
                    return;
                }
                ProjectFile = sfd.FileName;
                UpdateVPJForCurrentControl();
                UpdateSpecialSettings();
                VPJ.SaveProject(ProjectFile);
                if (VPJ.v10Error != "OK")
                {
                    MessageBox.Show(VPJ.v10Error, "Error");
                    VPJ.v10Error = "OK";
                    return;
                }
                rtfReport.SaveFile(VPJ.vprojfilename.Substring(0, VPJ.vprojfilename.Length - 4) + ".rtf");
                ProjectFile = VPJ.vprojfilename;
                SetTitleBar();
                frmRecentProjects.UpdateFileList(VPJ.name, ProjectFile);
            }
        }

        /// <summary>
        /// Closing is cancelled whenever CheckSave returns false.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !CheckSave();
        }

        private void menuFileQuit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion Toolbar File Methods

        #region Toolbar Simulation Methods

        /// <summary>
        /// Moving focus to the page's first child makes any control still being edited lose focus
        /// and finish its validation. Only then does UpdateVPJ copy the page's values into the
        /// scenario. The method returns true in every case.
        /// </summary>
        private bool UpdateVPJForCurrentControl()
        {
            currentInputPageControl.Controls[0].Focus();
            ((InputPageControl)currentInputPageControl).UpdateVPJ();
            return true;
        }
        /// <summary>
        /// Pushes pending edits, asks which scenarios to run and runs them. Then it reports any
        /// error and reloads the output views.
        /// </summary>
        private void menuSimulationRun_Click(object sender, EventArgs e)
        {
            UpdateVPJForCurrentControl();
            if (tscboCurrent.SelectedItem.ToString() != VPJ.scenes[tscboCurrent.SelectedIndex].name)
            {
                noChange = true;
                tscboCurrent.Items[tscboCurrent.SelectedIndex] = VPJ.scenes[tscboCurrent.SelectedIndex].name;
                toolStripInputScenarios.Items[sceneTSBIndex + tscboCurrent.SelectedIndex].Text = VPJ.scenes[tscboCurrent.SelectedIndex].name;
            }
            UpdateSpecialSettings();

            frmRunScenarios f = new frmRunScenarios(VPJ);
            if (f.ShowDialog() == DialogResult.OK)
            {
                if (!VPJ.quietRuns && !VPJ.rtGraphs)
                {
                    DialogResult ret = MessageBox.Show("Click OK to proceed, and then wait for simulations to finish ...", "Vortex10 simulations", MessageBoxButtons.OKCancel);
                    if (ret == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                // Equal counts mean every scenario was picked, so the whole project is run in one
                // call.
                if (f.IncludeScenes.Count == VPJ.nscenes)
                {
                    VPJ.runAllScenarios(f.Stepwise);
                }
                else
                {
                    for (int k = 0; k < f.IncludeScenes.Count; k++)
                    {
                        // The third argument to runScenario is true for every picked scenario
                        // except the final one in the list.
                        bool lastScenario = (k < (f.IncludeScenes.Count - 1));
                        int Sidx = f.IncludeScenes[k];
                        bool ShowTables = VPJ.scenes[Sidx].ST;
                        // The scenario's ST flag is cleared for its individual run and restored
                        // afterwards, so the saved setting is unchanged.
                        VPJ.scenes[Sidx].ST = false;
                        VPJ.runScenario(f.IncludeScenes[k], f.Stepwise, lastScenario);
                        VPJ.scenes[Sidx].ST = ShowTables;
                    }
                }
                if (VPJ.v10Error != "OK")
                {
                    MessageBox.Show(VPJ.v10Error, "Error");
                    VPJ.v10Error = "OK";
                    return;
                }
                if (!VPJ.quietRuns && !VPJ.rtGraphs)
                {
                    MessageBox.Show("Finished!", "Vortex10 simulations");
                }
                DisplayOutput();
            }
        }

        #endregion Toolbar Simulation Methods

        #region Project Handlers

        /// <summary>
        /// Stretches the notes box down to 8 pixels above the bottom of the project tab.
        /// </summary>
        private void tbpProject_Layout(object sender, LayoutEventArgs e)
        {
            txtProjectNotes.Height = tbpProject.Height - txtProjectNotes.Top - 8;
        }

        private void txtProjectName_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Cancelling validation keeps focus in the box until the name is non-blank and free of
        /// path separators, ':', '*' and '?'. Only then is it stored in VPJ and shown in the title
        /// bar.
        /// </summary>
        private void txtProjectName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            char[] bad = {'\\',  '/', ':', '*', '?'};
            if (txtProjectName.Text.Trim() == "")
            {
                MessageBox.Show("Project Name cannot be blank.");
                e.Cancel = true;
                return;
            }
            if (0 <= txtProjectName.Text.IndexOfAny(bad))
            {
                MessageBox.Show("Project Name cannot contain any of ':', '*', '/', '?', or '\\' ");
                e.Cancel = true;
                return;
            }
            VPJ.name = txtProjectName.Text.Trim();
            SetTitleBar();
        }

        private void txtProjectNotes_Validated(object sender, EventArgs e)
        {
            VPJ.vprojnotes = txtProjectNotes.Text;
        }

        #endregion Project Handlers

        #region Scenario Handlers

        /// <summary>
        /// On the scenario settings page, where a scenario can be renamed, edits are pushed and the
        /// name is synced before switching. The clicked button's Tag holds its scenario index.
        /// Setting SelectedIndex runs tscboCurrent_SelectedIndexChanged, which rebuilds the page.
        /// </summary>
        private void tsbInputScenarioHandler_Click(object sender, EventArgs e)
        {
            if (currentInputPageControl.Name == "ctrlScenarioSettings")
            {
                UpdateVPJForCurrentControl();
                if (tscboCurrent.SelectedItem.ToString() != VPJ.scenes[tscboCurrent.SelectedIndex].name)
                {
                    noChange = true;
                    tscboCurrent.Items[tscboCurrent.SelectedIndex] = VPJ.scenes[tscboCurrent.SelectedIndex].name;
                    toolStripInputScenarios.Items[sceneTSBIndex + tscboCurrent.SelectedIndex].Text = VPJ.scenes[tscboCurrent.SelectedIndex].name;
                }
            }
            this.tscboCurrent.SelectedIndex = (int)((ToolStripButton)sender).Tag;
        }

        /// <summary>
        /// Rebuilds the visible input page for the newly selected scenario. The old page's edits
        /// are saved and the old page is disposed. A page of the same type is then created with the
        /// new scenario as its constructor argument.
        /// </summary>
        private void tscboCurrent_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (noChange)
            {
                noChange = false;
                return;
            }

            if (currentInputPageControl != null)
            {
                Type ct = currentInputPageControl.GetType();
                UpdateVPJForCurrentControl();
                pnlInputMain.Controls.Remove(currentInputPageControl);
                currentInputPageControl.Dispose();
                currentInputPageControl = null;
                // A scenario with one population has no dispersal page, so the scenario settings
                // page is shown instead.
                if (VPJ.scenes[tscboCurrent.SelectedIndex].nPops == 1 && ct == typeof(ctrlDispersal))
                {
                    ct = typeof(ctrlScenarioSettings);
                }
                currentInputPageControl = (UserControl)Activator.CreateInstance(ct, VPJ.scenes[tscboCurrent.SelectedIndex]);
                pnlInputMain.Controls.Add(currentInputPageControl);
                currentInputPageControl.Dock = DockStyle.Fill;
            }
            tsbInputDispersal.Enabled = VPJ.scenes[tscboCurrent.SelectedIndex].nPops > 1;
            cboCopyPop.Items.Clear();
            // Copying between populations needs at least two populations. The source list holds
            // every population except the last, since the last has no later population to copy to.
            cboCopyPop.Enabled = cboCopyPopSection.Enabled = btnCopyPop.Enabled = (VPJ.scenes[tscboCurrent.SelectedIndex].nPops > 1);
            for (int k = 0; k < VPJ.scenes[tscboCurrent.SelectedIndex].pops.Count - 1; k++)
            {
                cboCopyPop.Items.Add(VPJ.scenes[tscboCurrent.SelectedIndex].pops[k].name);
            }
            if (cboCopyPop.Items.Count > 0)
            {
                cboCopyPop.SelectedIndex = 0;
            }
            // Only the button of the selected scenario stays checked.
            for (int k = 0; k < this.tscboCurrent.Items.Count; k++)
            {
                ((ToolStripButton)(toolStripInputScenarios.Items[sceneTSBIndex + k])).Checked = (k == this.tscboCurrent.SelectedIndex);
            }
        }

        /// <summary>
        /// Replaces the input page with the one for the clicked toolbar button, bound to the
        /// selected scenario. If the open page holds a bad value, the switch is refused and the
        /// clicked button is unchecked.
        /// </summary>
        private void tsbInputPagesHandler_Click(object sender, EventArgs e)
        {
            if (currentInputPageControl != null)
            {
                currentInputPageControl.Controls[0].Focus();
                if (VPJ.badValue || UpdateVPJForCurrentControl() == false)
                {
                    ((ToolStripButton)sender).Checked = false;
                    VPJ.badValue = false;
                    return;
                }
                if (currentInputPageControl.Name == "ctrlScenarioSettings")
                {
                    if (tscboCurrent.SelectedItem.ToString() != VPJ.scenes[tscboCurrent.SelectedIndex].name)
                    {
                        noChange = true;
                        tscboCurrent.Items[tscboCurrent.SelectedIndex] = VPJ.scenes[tscboCurrent.SelectedIndex].name;
                        toolStripInputScenarios.Items[sceneTSBIndex + tscboCurrent.SelectedIndex].Text = VPJ.scenes[tscboCurrent.SelectedIndex].name;
                    }
                }
            }

            UserControl newPage = null;
            if (sender == tsbInputScenarioSettings)
            {
                newPage = new ctrlScenarioSettings(VPJ.scenes[tscboCurrent.SelectedIndex]);
            }
            else if (sender == tsbInputSpeciesDesc)
            {
                newPage = new ctrlSpeciesDescription(VPJ.scenes[tscboCurrent.SelectedIndex]);
            }
            else if (sender == tsbInputLabels)
            {
                newPage = new ctrlStateVars(VPJ.scenes[tscboCurrent.SelectedIndex]);
            }
            else if (sender == tsbInputDispersal)
            {
                newPage = new ctrlDispersal(VPJ.scenes[tscboCurrent.SelectedIndex]);
            }
            else if (sender == tsbInputReproSys)
            {
                newPage = new ctrlReproductiveSystem(VPJ.scenes[tscboCurrent.SelectedIndex]);
            }
            else if (sender == tsbInputReproRates)
            {
                newPage = new ctrlReproductiveRates(VPJ.scenes[tscboCurrent.SelectedIndex]);
            }
            else if (sender == tsbInputMortRates)
            {
                newPage = new ctrlMortalityRates(VPJ.scenes[tscboCurrent.SelectedIndex]);
            }
            else if (sender == tsbInputCatast)
            {
                newPage = new ctrlCatastrophes(VPJ.scenes[tscboCurrent.SelectedIndex]);
            }
            else if (sender == tsbInputMateMonop)
            {
                newPage = new ctrlMateMonop(VPJ.scenes[tscboCurrent.SelectedIndex]);
            }
            else if (sender == tsbInputInitPopSize)
            {
                newPage = new ctrlInitialPopSize(VPJ.scenes[tscboCurrent.SelectedIndex]);
            }
            else if (sender == tsbInputCarryingCap)
            {
                newPage = new ctrlCarryingCapacity(VPJ.scenes[tscboCurrent.SelectedIndex]);
            }
            else if (sender == tsbInputHarvest)
            {
                newPage = new ctrlHarvest(VPJ.scenes[tscboCurrent.SelectedIndex]);
            }
            else if (sender == tsbInputSupp)
            {
                newPage = new ctrlSupplementation(VPJ.scenes[tscboCurrent.SelectedIndex]);
            }
            else if (sender == tsbInputGenetics)
            {
                newPage = new ctrlGeneticManagement(VPJ.scenes[tscboCurrent.SelectedIndex]);
            }
            else
            {
                MessageBox.Show("User clicked unauthorized button?");
            }
            // The new page is added before the old page is removed and disposed.
            if (newPage != null)
            {
                pnlInputMain.Controls.Add(newPage);
                newPage.Dock = DockStyle.Fill;
            }

            if (currentInputPageControl != null)
            {
                pnlInputMain.Controls.Remove(currentInputPageControl);
                currentInputPageControl.Dispose();
            }
            currentInputPageControl = newPage;
            tsbInputDispersal.Enabled = VPJ.scenes[tscboCurrent.SelectedIndex].pops.Count > 1;
            cboCopyPop.Items.Clear();
            cboCopyPop.Enabled = cboCopyPopSection.Enabled = btnCopyPop.Enabled = (VPJ.scenes[tscboCurrent.SelectedIndex].pops.Count > 1);
            for (int k = 0; k < VPJ.scenes[tscboCurrent.SelectedIndex].pops.Count - 1; k++)
            {
                cboCopyPop.Items.Add(VPJ.scenes[tscboCurrent.SelectedIndex].pops[k].name);
            }
            if (cboCopyPop.Items.Count > 0)
            {
                cboCopyPop.SelectedIndex = 0;
            }

            // Unchecks every page button except the one that was clicked.
            for (int k = 0; k < toolStripInputPages.Items.Count; k++)
            {
                if (toolStripInputPages.Items[k] != sender)
                {
                    ((ToolStripButton)(toolStripInputPages.Items[k])).Checked = false;
                }
            }
            // Builds tooltips for the new page from its controls' Tag values.
            JPUtils.CreateToolTipsFromTags(currentInputPageControl);
        }

        /// <summary>
        /// Copies the chosen population's settings to all later populations, either for the open
        /// page only (section 0) or for all input pages. The state-variable page pushes its edits
        /// first. The genetic management page and the all-pages case copy inside the scenario and
        /// then reload the open page with GetVals so it shows the copied values.
        /// </summary>
        private void btnCopyPop_Click(object sender, EventArgs e)
        {
            if (currentInputPageControl != null)
            {
                if (cboCopyPopSection.SelectedIndex == 0) // this input page
                { 
                    if (currentInputPageControl.Name == "ctrlStateVars")
                    {
                        UpdateVPJForCurrentControl();
                        vortex10lib.Scenario ths = VPJ.scenes[tscboCurrent.SelectedIndex];
                        ths.copyPSVtoLaterPops(cboCopyPop.SelectedIndex);
                    }
                    else if (currentInputPageControl.Name == "ctrlGeneticManagement")
                    {
                        vortex10lib.Scenario ths = VPJ.scenes[tscboCurrent.SelectedIndex];
                        ths.copyGMtoLaterPops(cboCopyPop.SelectedIndex);
                        InputPage ipl = new InputPage(currentInputPageControl, ths);
                        ipl.GetVals();
                    }
                    else
                    {
                        InputPage.CopyPopToSubsequent(currentInputPageControl, cboCopyPop.SelectedIndex);
                    }
                }
                else // all input pages
                {
                    vortex10lib.Scenario s = VPJ.scenes[tscboCurrent.SelectedIndex];
                    s.copyToLaterPops(s.pops[cboCopyPop.SelectedIndex]);
                    InputPage ip = new InputPage(currentInputPageControl, s);
                    ip.GetVals();
                }
            }
            if (VPJ.v10Error != "OK")
            {
                MessageBox.Show(VPJ.v10Error, "Error");
                VPJ.v10Error = "OK";
            }
        }

        /// <summary>
        /// Makes one or more copies of a chosen scenario. Scenarios added by the copy get a combo
        /// entry and a toolbar button whose Tag is their index, for use by
        /// tsbInputScenarioHandler_Click.
        /// </summary>
        private void tsbInputAddScenario_Click(object sender, EventArgs e)
        {
            frmPicker f = new frmPicker("Select a scenario to use as a base:", VPJ.scenes);
            if (f.ShowDialog() == DialogResult.OK)
            {
                // Asks how many copies to make, with 1 as the default.
                frmGetValue f2 = new frmGetValue("Number of Copies", "How many copies of " + f.SelectedItem.ToString() + " would you like to make?", "1", "int", "1", "100");
                if (f2.ShowDialog() == DialogResult.OK)
                {
                    UpdateVPJForCurrentControl();
                    // start holds the scenario count before copying, so the loop below touches
                    // only the new scenarios.
                    int start = VPJ.nscenes;
                    VPJ.copyScenario((vortex10lib.Scenario)f.SelectedItem, Convert.ToInt32(f2.GetValue));
                    if (VPJ.v10Error != "OK")
                    {
                        MessageBox.Show(VPJ.v10Error, "Error");
                        VPJ.v10Error = "OK";
                        return;
                    }
                    for (int k = start; k < VPJ.nscenes; k++)
                    {
                        this.tscboCurrent.Items.Add(VPJ.scenes[k].name);
                        ToolStripButton tsb = new ToolStripButton(VPJ.scenes[k].name, null, new System.EventHandler(tsbInputScenarioHandler_Click));
                        tsb.CheckOnClick = true;
                        tsb.ForeColor = System.Drawing.Color.MediumBlue;
                        tsb.Tag = k;
                        toolStripInputScenarios.Items.Add(tsb);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the selected scenario from VPJ first. If that reports an error, the combo and
        /// buttons are left as they were.
        /// </summary>
        private void tsbDeleteScenario_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete the scenario '" + tscboCurrent.Text + "'?", "Delete Scenario", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                int remove = tscboCurrent.SelectedIndex;
                VPJ.removeScenario(remove);
                if (VPJ.v10Error != "OK")
                {
                    MessageBox.Show(VPJ.v10Error, "Error");
                    VPJ.v10Error = "OK";
                    return;
                }
                tscboCurrent.Items.RemoveAt(remove);
                toolStripInputScenarios.Items.RemoveAt(sceneTSBIndex + remove);
                // The selection stays at the same index, or moves to the last scenario when the
                // last one was deleted.
                tscboCurrent.SelectedIndex = Math.Min(remove, tscboCurrent.Items.Count - 1);
                // Buttons after the deleted one each move down one place, so their Tag indexes are
                // renumbered. For example, deleting index 1 of 4 retags the old buttons 2 and 3 as
                // 1 and 2.
                for (int k = remove; k < VPJ.nscenes; k++)
                {
                    toolStripInputScenarios.Items[sceneTSBIndex + k].Tag = k;
                }
                LoadDropDowns();
            }
        }

        #endregion Scenario Handlers

        #region Output Handlers

        /// <summary>
        /// Loads the selected scenario's .inp file into the text box and lists its populations. Any
        /// exception is swallowed, which leaves the box empty and the population list empty or
        /// partly filled.
        /// </summary>
        private void cboTO_InpScene_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtTO_Inp.Clear();
            cboTO_InpPop.Items.Clear();
            try
            {
                JPUtils.ReadFileToTextBox(VPJ.outpath + "\\" + VPJ.name + "_" + cboTO_InpScene.SelectedItem.ToString() + ".inp", txtTO_Inp);
                vortex10lib.Scenario s = VPJ.getScene(cboTO_InpScene.SelectedItem.ToString());
                if (s != null)
                {
                    for (int k = 0; k < s.pops.Count; k++)
                    {
                        cboTO_InpPop.Items.Add(s.pops[k].name);
                    }
                }
                cboTO_InpPop.SelectedIndex = 0;
            }
            catch
            {
            }
        }

        private void cboTO_InpPop_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Scrolls to the heading for the chosen population. If the heading is not found, the
            // caret stays where it was.
            int popStart = txtTO_Inp.Text.IndexOf("Population specific rates for " + cboTO_InpPop.SelectedItem.ToString());
            if (popStart >= 0)
            {
                txtTO_Inp.SelectionStart = popStart;
            }
            txtTO_Inp.ScrollToCaret();
        }


        /// <summary>
        /// Appends the input text to the report through the clipboard, which replaces the
        /// clipboard's contents. The caret is moved to the end first, and a line break goes in
        /// before the paste when the report already has text.
        /// </summary>
        private void btnTO_SendToReport_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtTO_Inp.Text))
            {
                return;
            }
            System.Windows.Forms.Clipboard.SetText(txtTO_Inp.Text);
            rtfReport.SelectionStart = rtfReport.TextLength;
            if (rtfReport.TextLength > 0)
            {
                rtfReport.AppendText("\n\r");
            }
            rtfReport.Paste();
        }

        #endregion Output Handlers

    }
}
