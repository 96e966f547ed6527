using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;


using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using vortex10lib;

namespace Vortex10
{
    /// <summary>
    /// Main Form.
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// Sends the output scenario parameters,</br>
        /// deterministic output, </br>
        /// and output data to their respecive controls.
        /// </summary>
        public void DisplayOutput()
        {
            // 1) Clear old data
            txtTO_Inp.Clear();
            cboTO_InpPop.Items.Clear();
            txtTO_Det.Clear();
            cboTO_DetPop.Items.Clear();
            txtTO_Out.Clear();
            cboTO_OutPop.Items.Clear();

            // One row and one column remain, so each grid keeps only its top-left cell until a new
            // sum file refills it.
            fgTO_OtherScene.Rows.Count = 1;
            fgTO_OtherScene.Cols.Count = 1;
            fgTO_ST.Rows.Count = 1;
            fgTO_ST.Cols.Count = 1;
            fgTO_OtherIter.Rows.Count = 1;
            fgTO_OtherIter.Cols.Count = 1;
            LoadDropDowns();

            // 2) Find the sum file
            List<string> myStrings = NormeVia.ReadFileToList(VPJ.outpath + "\\" + VPJ.name + ".sum");
            // A sum file with at most one line has no scenario rows. In that case the Tables and
            // Graphs page is hidden and label30 is shown instead.
            if (myStrings == null || myStrings.Count <= 1)
            {
                // No data to load, so remove the Table and Graph page
                if (this.tabMain.TabPages.IndexOf(tbpTablesGraphs) >= 0) { this.tabMain.TabPages.Remove(tbpTablesGraphs); }
                this.label30.Visible = true;
                return;
            }
            this.label30.Visible = false;
            if (this.tabMain.TabPages.IndexOf(tbpTablesGraphs) < 0) { this.tabMain.TabPages.Add(tbpTablesGraphs); }

            // 3) Re-size the containing grid (and columns), then fill the grid
            try
            {
                // The first line sets the starting column count. Wider lines later widen the grid,
                // and cells past a short line stay empty.
                string[] tok = myStrings[0].Split(';');

                fgTO_OtherScene.Rows.Count = myStrings.Count;
                fgTO_OtherScene.Cols.Count = tok.Length;

                for (int i = 0; i < fgTO_OtherScene.Rows.Count; i++)
                {
                    tok = myStrings[i].Split(';');
                    if (tok.Length > fgTO_OtherScene.Cols.Count) { fgTO_OtherScene.Cols.Count = tok.Length; }
                    for (int j = 0; j < fgTO_OtherScene.Cols.Count && j < tok.Length; j++)
                    {
                        fgTO_OtherScene[i, j] = tok[j].Trim();
                    }
                }

                // 4) Format table
                fgTO_OtherScene.AutoSizeCols();
                fgTO_OtherScene.Cols[0].AllowMerging = true;
                fgTO_OtherScene.Cols[0].TextAlignFixed = TextAlignEnum.LeftCenter;
                for (int j = 1; j < fgTO_OtherScene.Cols.Count; j++)
                {
                    fgTO_OtherScene.Cols[j].TextAlign = TextAlignEnum.CenterCenter;
                    fgTO_OtherScene.Cols[j].TextAlignFixed = TextAlignEnum.CenterCenter;
                }
                label30.Visible = false;
            } catch
            {
                // A parse failure shows label30 but keeps the Tables and Graphs page, which was
                // added above.
                this.label30.Visible = true;
            }

            btnTG_checkAllMeta.Visible   = false;
            btnTG_uncheckAllMeta.Visible = false;
            txtTG_checkpops.Visible      = false;
            btnTG_checkPops.Visible      = false;

            // All series lists are cleared together, because vData, vDataLabels and the
            // per-scenario GS/PS counts are filled in step.
            vData.Clear();
            vDataLabels.Clear();
            vDataHeaders.Clear();
            vDataPSVars.Clear();
            vDataGSVars.Clear();

            // The widest GS and PS counts across all listed scenarios fix the column count of
            // every vData array, so scenarios can share one set of Y-axis headers. PS counts come
            // from each scenario's first population only.
            int maxPS = 0, maxGS = 0;
            for (int i = 0; i < this.chklistTGScenes.Items.Count; i++)
            {
                Scenario tempS = VPJ.getScene(this.chklistTGScenes.Items[i].ToString());
                if (tempS != null)
                {
                    maxGS = Math.Max(maxGS, tempS.gsfuncs.Count);
                    maxPS = Math.Max(maxPS, tempS.pops[0].psfuncs.Count);
                }
            }

            // k always indexes the array just added to vData. It is incremented once per
            // population and once per metapopulation, across all scenarios.
            int k = -1;
            for (int i = 0; i < this.chklistTGScenes.Items.Count; i++)
            {
                while (vDataGSVars.Count < i) vDataGSVars.Add(0);
                while (vDataPSVars.Count < i) vDataPSVars.Add(0);
                Scenario tempS = VPJ.getScene(this.chklistTGScenes.Items[i].ToString());
                if (tempS == null) { continue; }

                List<string> timeSeries = NormeVia.ReadFileToList(VPJ.outpath + "\\" + VPJ.name + "_" + this.chklistTGScenes.Items[i].ToString() + ".dat");
                // A scenario without a .dat file adds no series; the zeros added at the top of the
                // loop keep each scenario's GS/PS counts at its list index.
                if (timeSeries == null) { continue; }
                int ndata = 0;
                string[] tok;

                try
                {
                    // Headers are built only from the first scenario whose file loads. Later
                    // scenarios reuse them.
                    if (vDataHeaders.Count == 0)
                    {
                        vDataHeaders.Add("P[survive]");
                        vDataHeaders.Add("P[extinction]");
                        vDataHeaders.Add("det-r");
                        vDataHeaders.Add("stoch-r");
                        vDataHeaders.Add("N-extant");
                        vDataHeaders.Add("N-all");
                        if (!timeSeries[6].Trim().StartsWith("Population-"))
                        {
                            vDataHeaders.Add("GeneDiv");
                            vDataHeaders.Add("Inbreeding");
                            vDataHeaders.Add("nAlleles");
                            vDataHeaders.Add("nLethals");
                        }
                        vDataHeaders.Add("TE");
                        vDataHeaders.Add("medianTE");
                    }
                    ndata = 12;
                    int nn, jj;
                    if (timeSeries[ndata].Trim().StartsWith("GSVars"))
                    {
                        int first = timeSeries[ndata].IndexOf("(") + 1;
                        vDataGSVars.Add(Convert.ToInt32(timeSeries[ndata].Substring(first, timeSeries[ndata].IndexOf(")") - first)));
                        ndata++;
                    }
                    else
                    {
                        vDataGSVars.Add(0);
                    }

                    if (timeSeries[ndata].Trim().StartsWith("PSVars"))
                    {
                        int first = timeSeries[ndata].IndexOf("(") + 1;
                        vDataPSVars.Add(Convert.ToInt32(timeSeries[ndata].Substring(first, timeSeries[ndata].IndexOf(")") - first)));
                        ndata++;
                    }
                    else
                    {
                        vDataPSVars.Add(0);
                    }
                    // Three more header lines sit between the variable-count lines and the first
                    // data row of the first population.
                    ndata += 3;

                    // First the population data
                    for (nn = 0; nn < tempS.pops.Count; nn++)
                    {
                        // Each population gets one row per census step plus one for time 0, and a
                        // column width shared by every scenario. For example, 100 years with 1
                        // census gives 101 rows, and maxGS 2 with maxPS 1 gives 31 + 6 + 3 = 40
                        // columns. Columns past this scenario's own GS and PS counts stay 0.0.
                        vData.Add(new double[tempS.nYears * tempS.nCensus + 1, 31 + maxGS * 3 + maxPS * 3]);
                        k++;
                        vDataLabels.Add(tempS.name + " " + tempS.pops[nn].name);
                        for (jj = 0; jj <= tempS.nYears * tempS.nCensus; jj++)
                        {
                            tok = timeSeries[ndata + jj].Split(';');

                            // The first 31 fields are the fixed columns. A "NaN" field is stored
                            // as 0.0, and any other unparsable field throws and ends loading of
                            // this scenario.
                            for (int kk = 0; kk < 31; kk++)    // Regular columns
                            {
                                if (tok[kk].Trim() != "NaN")
                                    vData[k][jj, kk] = Convert.ToDouble(tok[kk].Trim());
                                else
                                    vData[k][jj, kk] = 0.0;
                            }

                            // This scenario's GS variables take three columns each, directly after
                            // the fixed 31.
                            for (int kk = 31; kk < 31 + vDataGSVars[i] * 3; kk++)
                            {
                                if (tok[kk].Trim() != "NaN")
                                    vData[k][jj, kk] = Convert.ToDouble(tok[kk].Trim());
                                else
                                    vData[k][jj, kk] = 0.0;
                            }

                            // PS values follow this scenario's own GS block, at the same position
                            // in both the file line and the array.
                            int ss = 31 + vDataGSVars[i] * 3;
                            for (int kk = 31 + vDataGSVars[i] * 3; kk < 31 + vDataPSVars[i] * 3 + vDataGSVars[i] * 3; kk++)
                            {
                                if (tok[ss].Trim() != "NaN")
                                    vData[k][jj, kk] = Convert.ToDouble(tok[ss].Trim());
                                else
                                    vData[k][jj, kk] = 0.0;
                                ss++;
                            }
                        }
                        // This skips the population's rows and the next block's heading line. With
                        // 101 rows the cursor moves 102 lines.
                        ndata += tempS.nYears * tempS.nCensus + 2;
                    }

                    // Next, if appropriate, the metapopulation data
                    if (tempS.pops.Count > 1)
                    {
                        btnTG_checkAllMeta.Visible = true;
                        btnTG_uncheckAllMeta.Visible = true;
                        txtTG_checkpops.Visible = true;
                        btnTG_checkPops.Visible = true;

                        vData.Add(new double[tempS.nYears * tempS.nCensus + 1, 31 + maxGS * 3 + maxPS * 3]);
                        k++;
                        vDataLabels.Add(tempS.name + " Metapopulation");
                        for (jj = 0; jj <= tempS.nYears * tempS.nCensus; jj++)
                        {
                            tok = timeSeries[ndata + jj].Split(';');

                            for (int kk = 0; kk < 31; kk++)    // Regular columns
                            {
                                if (tok[kk].Trim() != "NaN")
                                    vData[k][jj, kk] = Convert.ToDouble(tok[kk].Trim());
                                else
                                    vData[k][jj, kk] = 0.0;
                            }

                            for (int kk = 31; kk < 31 + vDataGSVars[i] * 3; kk++)
                            {
                                if (tok[kk].Trim() != "NaN")
                                    vData[k][jj, kk] = Convert.ToDouble(tok[kk].Trim());
                                else
                                    vData[k][jj, kk] = 0.0;
                            }

                            int ss = 31 + vDataGSVars[i] * 3;
                            for (int kk = 31 + vDataGSVars[i] * 3; kk < 31 + vDataPSVars[i] * 3 + vDataGSVars[i] * 3; kk++)
                            {
                                if (tok[ss].Trim() != "NaN")
                                    vData[k][jj, kk] = Convert.ToDouble(tok[ss].Trim());
                                else
                                    vData[k][jj, kk] = 0.0;
                                ss++;
                            }
                        }
                    }
                } catch
                {
                    //++ nothing
                }
            }

            // GS and PS headers are appended after the fixed headers and numbered from 1. For
            // example, maxGS 2 and maxPS 1 add GS1, GS2 and PS1.
            for (int i = 1; i <= maxGS; i++)
            { vDataHeaders.Add("GS" + i.ToString()); }
            for (int i = 1; i <= maxPS; i++)
            { vDataHeaders.Add("PS" + i.ToString()); }
            this.cboTGYAxis.Items.Clear();
            for (int i = 0; i < vDataHeaders.Count; i++) { this.cboTGYAxis.Items.Add(vDataHeaders[i]); }
            // The plot selector is reset to its first entry after every reload.
            this.cboTG_PlotMaster.SelectedIndex = 0;
        }

        /// <summary>
        /// Create a project file in a folder.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFileNewProject_Click(object sender, EventArgs e)
        {
            if (CheckSave())
            {
                frmNewProject dlg = new frmNewProject();
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string dirName = dlg.ProjectFolder;
                    // The trailing separator is removed, so joining the folder and name never
                    // produces a doubled backslash.
                    if (dirName.EndsWith("\\")) { dirName = dirName.Substring(0, dirName.Length - 1); }
                    LoadProject(dirName + "\\" + dlg.ProjectName + ".xml", true);
                }
            }
        }

        /// <summary>
        /// Open a project file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFileOpenProject_Click(object sender, EventArgs e)
        {
            if (CheckSave())
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "Vortex Project File (*.xml)|*.xml";

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    LoadProject(dlg.FileName, false);
                }
            }
        }

        /// <summary>
        /// Open a recent project file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFileOpenRecentHandler_Click(object sender, EventArgs e)
        {
            if (CheckSave())
            {
                string file = ((ToolStripItem)sender).ToString();

                // Launch Vortex with recent project
                if (NormeVia.FileExists(file.Substring(Math.Max(file.IndexOf(":\\") - 1, file.IndexOf('/'))).Trim())) { LoadProject(file.Substring(Math.Max(file.IndexOf(":\\") - 1, file.IndexOf('/'))).Trim(), false); }
            }
        }

        /// <summary>
        /// Save a project file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFileSave_Click(object sender, EventArgs e)
        {
            if (VPJ == null)
            {
                MessageBox.Show("There is no project open.");
                return;
            }

            // Update the VPJ object with the current parameters
            UpdateVPJForCurrentControl();
            UpdateSpecialSettings();

            // Save the VPJ as a new project
            VPJ.SaveProject(null);

            // Check for an error
            if (VPJ.v10Error != "OK")
            {
                MessageBox.Show(VPJ.v10Error, "Error");
                // The error string is reset after it is shown, so the next operation does not
                // report it again.
                VPJ.v10Error = "OK";
                return;
            }

            // Set ProjectFile and title bar
            ProjectFile = VPJ.vprojfilename;
            SetTitleBar();

            //save report
            //
            rtfReport.SaveFile(VPJ.vprojfilename.Substring(0, VPJ.vprojfilename.Length - 4) + ".rtf");

            LoadDropDowns();
        }

        /// <summary>
        /// Save and rename project.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFileSaveAs_Click(object sender, EventArgs e)
        {
            if (VPJ == null)
            {
                MessageBox.Show("There is no project open.");
                return;
            }

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Vortex Project File (*.xml)|*.xml";

            // Save the project as the
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                char[] wildCards = { '*', '?' };
                // Wildcards cannot appear in a Windows file name.
                if (0 <= dlg.FileName.IndexOfAny(wildCards))
                {
                    MessageBox.Show("Project FileName cannot contain '*' or '?'");
                    return;
                }

                if (dlg.FileName.Length > 225)
                {
                    MessageBox.Show("Project FileName is too long");
                    return;
                }

                // The title bar and recent list then use the file name VPJ reports after saving,
                // not the name typed in the dialog.
                ProjectFile = dlg.FileName;

                // Update the VPJ object with the current parameters
                UpdateVPJForCurrentControl();
                UpdateSpecialSettings();

                // Save the VPJ as a new project
                VPJ.SaveProject(ProjectFile);

                // Check for an error
                if (VPJ.v10Error != "OK")
                {
                    MessageBox.Show(VPJ.v10Error, "Error");
                    VPJ.v10Error = "OK";
                    return;
                }

                //save report
                //
                rtfReport.SaveFile(VPJ.vprojfilename.Substring(0, VPJ.vprojfilename.Length - 4) + ".rtf");

                // Set ProjectFile and title bar
                ProjectFile = VPJ.vprojfilename;
                SetTitleBar();
                frmRecentProjects.UpdateFileList(VPJ.name, ProjectFile);
            }
        }

        /// <summary>
        /// Cancel closing if the user does not confirm unsaved changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        { e.Cancel = !CheckSave(); }

        /// <summary>
        /// Exit program.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFileQuit_Click(object sender, EventArgs e)
        { Close(); }

        /// <summary>
        /// This subroutine updates the VPJ structure for the active control.
        /// </summary>
        /// <returns></returns>
        private bool UpdateVPJForCurrentControl()
        {
            // Force the validation of the current control prior to leaving the field.
            currentInputPageControl.Controls[0].Focus();

            ((InputPageControl)currentInputPageControl).UpdateVPJ();

            if (currentInputPageControl.Name == "ctrlScenarioSettings")
            {
                fixSceneName();
            }

            // This always returns true. Callers that test the result therefore only stop on
            // VPJ.badValue.
            return true;
        }

        /// <summary>
        /// Make sure that VPJ variable is named exactly like its corresponding combobox item.
        /// This is only done on the scenario settings page.
        /// </summary>
        private void fixSceneName()
        {
            // Only the ctrlScenarioSettings should calls this.
            if (currentInputPageControl.Name != "ctrlScenarioSettings")
            {
                return;
            }
            string sceneName = VPJ.scenes[tscboCurrent.SelectedIndex].name;

            if (tscboCurrent.SelectedItem.ToString() != sceneName)
            {
                // Replacing the selected item may raise SelectedIndexChanged (Mono raises none).
                // The flag makes that handler return, so the page is not rebuilt for the same
                // scene, and is cleared after the replacement.
                VPJ.scenarioNames[tscboCurrent.SelectedIndex] = sceneName;
                noChange = true;
                tscboCurrent.Items[tscboCurrent.SelectedIndex] = sceneName;
                noChange = false;
                // Scenario buttons sit after sceneTSBIndex other items, in the same order as the
                // combo box items.
                toolStripInputScenarios.Items[sceneTSBIndex + tscboCurrent.SelectedIndex].Text = sceneName;
            }

        }

        /// <summary>
        /// Run the selected scenarios and display the results.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuSimulationRun_Click(object sender, EventArgs e)
        {
            // Update the VPJ object with the current parameters
            UpdateVPJForCurrentControl();
            UpdateSpecialSettings();

            // Pass to RunDialog
            frmRunScenarios dlg = new frmRunScenarios(VPJ);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // When every scenario is chosen, they are run together in one call.
                if (dlg.IncludeScenes.Count == VPJ.nscenes)
                {
                    VPJ.runAllScenarios(dlg.Stepwise);
                }
                else
                {
                    // Run only those scenarios checked
                    for (int i = 0; i < dlg.IncludeScenes.Count; i++)
                    {
                        // Every scenario except the last is run with rs set to true.
                        bool rs = i < (dlg.IncludeScenes.Count - 1);
                        // Small trick here because delayed-plotting does not apply to single scenarios
                        int n = dlg.IncludeScenes[i];
                        // ST is cleared only for this single run and then restored, so the saved
                        // setting is unchanged.
                        bool holdST = VPJ.scenes[n].ST;
                        VPJ.scenes[n].ST = false;
                        VPJ.runScenario(dlg.IncludeScenes[i], dlg.Stepwise, rs);
                        VPJ.scenes[n].ST = holdST;
                    }
                }

                // Check for an error
                if (VPJ.v10Error != "OK")
                {
                    MessageBox.Show(VPJ.v10Error, "Error");
                    VPJ.v10Error = "OK";
                    return;
                }
            }
            else
            {
                // On cancel, VPJ.multi is reset to 0. Results are still redisplayed after a
                // cancel, but not after a run error.
                if (VPJ.multi > 0) { VPJ.multi = 0; }
            }

            // Update the results for the user.
            DisplayOutput();
        }

        /// <summary>
        /// On layout change, resize txtProjectNotes to 8 pixels above bottom of tab page.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbpProject_Layout(object sender, LayoutEventArgs e)
        {
            // The notes box stretches to 8 pixels above the bottom of the page. For example, a
            // page 400 high with the box at top 100 gives a height of 292.
            txtProjectNotes.Height = tbpProject.Height - txtProjectNotes.Top - 8;
        }

        /// <summary>
        /// txtProjectName_TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtProjectName_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Validate text in txtProjectName
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtProjectName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Path separators and the drive colon are also rejected, because the name becomes part
            // of output file names.
            char[] wildCards = { '\\', '/', ':', '*', '?' };

            if (txtProjectName.Text.Trim() == "")
            {
                MessageBox.Show("Project Name cannot be blank.");
                // Cancelling keeps focus in the box until a valid name is entered.
                e.Cancel = true;
                return;
            }

            if (0 <= txtProjectName.Text.IndexOfAny(wildCards))
            {
                MessageBox.Show("Project Name cannot contain any of ':', '*', '/', '?', or '\\' ");
                e.Cancel = true;
                return;
            }

            VPJ.name = txtProjectName.Text.Trim();
            SetTitleBar();
        }

        /// <summary>
        /// Save notes in VPJ.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtProjectNotes_Validated(object sender, EventArgs e)
        {
            VPJ.vprojnotes = txtProjectNotes.Text;
        }

        /// <summary>
        /// Handles clicking of input scenario buttons on toolstrip below tabs.
        /// </summary>
        /// <param name="sender">toolStripInputScenarios</param>
        /// <param name="e"></param>
        private void tsbInputScenarioHandler_Click(object sender, EventArgs e)
        {
            // Save information for current control
            if (currentInputPageControl.Name == "ctrlScenarioSettings")
            {
                UpdateVPJForCurrentControl();
            }

            // The Tag holds the scene index. Setting SelectedIndex raises the change handler,
            // which rebuilds the page for that scene.
            tscboCurrent.SelectedIndex = (int)((ToolStripButton)sender).Tag;
        }

        /// <summary>
        /// When scenario changes, change the display and update the scenario name.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tscboCurrent_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Check to see if this annoying combobox is a-changin'
            if (noChange || tscboCurrent.SelectedIndex < 0)
            {
                noChange = false;
                return;
            }

            // Save information for current control
            if (currentInputPageControl != null)
            {
                Type lastInputType = currentInputPageControl.GetType();

                UpdateVPJForCurrentControl();

                // Close & dispose current control
                pnlInputMain.Controls.Remove(currentInputPageControl);
                currentInputPageControl.Dispose();
                currentInputPageControl = null;

                // If the scene is single-pop, don't show Dispersal page
                if (VPJ.scenes[tscboCurrent.SelectedIndex].nPops == 1)
                {
                    // A single-population scene has no dispersal page, so it falls back to
                    // scenario settings.
                    if (lastInputType == typeof(ctrlDispersal))
                    {
                        lastInputType = typeof(ctrlScenarioSettings);
                    }
                }

                // The same page type is reopened for the newly selected scene. Every page type
                // reached here needs a constructor taking a Scenario.
                currentInputPageControl = (UserControl)Activator.CreateInstance(lastInputType, VPJ.scenes[tscboCurrent.SelectedIndex]);
                pnlInputMain.Controls.Add(currentInputPageControl);
                currentInputPageControl.Dock = DockStyle.Fill;
            }

            // If one-pop or 'Description' page, disable 'Copy to other...' button
            tsbInputDispersal.Enabled = VPJ.scenes[tscboCurrent.SelectedIndex].nPops > 1;
            cboCopyPop.Items.Clear();
            btnCopyPop.Enabled = cboCopyPop.Enabled = cboCopyPopSection.Enabled = VPJ.scenes[tscboCurrent.SelectedIndex].nPops > 1;

            // Update controls that need to know the current scenario
            for (int i = 0; i < VPJ.scenes[tscboCurrent.SelectedIndex].pops.Count - 1; i++)
            {
                cboCopyPop.Items.Add(VPJ.scenes[tscboCurrent.SelectedIndex].pops[i].name);
            }
            if (cboCopyPop.Items.Count > 0) { cboCopyPop.SelectedIndex = 0; }

            // Keep 'Checked' in sync with current scenario
            for (int i = 0; i < tscboCurrent.Items.Count; i++)
            {
                ((ToolStripButton)toolStripInputScenarios.Items[sceneTSBIndex + i]).Checked = i == tscboCurrent.SelectedIndex;
            }

            // Keep 'back' and 'forward' button in sync.
            tsbBackScenario.Enabled = tscboCurrent.SelectedIndex > 0;
            tsbNextScenario.Enabled = tscboCurrent.SelectedIndex < tscboCurrent.Items.Count - 1;
        }

        /// <summary>
        /// Handle the input page buttons in toolStripInputPages
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbInputPagesHandler_Click(object sender, EventArgs e)
        {
            // Save information for current control
            if (currentInputPageControl != null)
            {
                currentInputPageControl.Controls[0].Focus();

                // A bad value found during validation keeps the current page. The button is
                // unchecked and the flag is reset, so the next click is judged afresh.
                if (VPJ.badValue || !UpdateVPJForCurrentControl())
                {
                    // If there was a bad value in the save ... prevent the tab change.
                    ((ToolStripButton)sender).Checked = false;
                    VPJ.badValue = false;
                    return;
                }
            }

            // Create new control
            UserControl newControl = null;
            if (sender == tsbInputScenarioSettings) { newControl = new ctrlScenarioSettings(VPJ.scenes[tscboCurrent.SelectedIndex]); }
            else if (sender == tsbInputSpeciesDesc) { newControl = new ctrlSpeciesDescription(VPJ.scenes[tscboCurrent.SelectedIndex]); }
            else if (sender == tsbInputLabels) { newControl = new ctrlStateVariables(VPJ.scenes[tscboCurrent.SelectedIndex]); }
            else if (sender == tsbInputDispersal) { newControl = new ctrlDispersal(VPJ.scenes[tscboCurrent.SelectedIndex]); }
            else if (sender == tsbInputReproSys) { newControl = new ctrlReproductiveSystem(VPJ.scenes[tscboCurrent.SelectedIndex]); }
            else if (sender == tsbInputReproRates) { newControl = new ctrlReproductiveRates(VPJ.scenes[tscboCurrent.SelectedIndex]); }
            else if (sender == tsbInputMortRates) { newControl = new ctrlMortalityRates(VPJ.scenes[tscboCurrent.SelectedIndex]); }
            else if (sender == tsbInputCatast) { newControl = new ctrlCatastrophes(VPJ.scenes[tscboCurrent.SelectedIndex]); }
            else if (sender == tsbInputMateMonop) { newControl = new ctrlMateMonopolization(VPJ.scenes[tscboCurrent.SelectedIndex]); }
            else if (sender == tsbInputInitPopSize) { newControl = new ctrlInitialPopulationSize(VPJ.scenes[tscboCurrent.SelectedIndex]); }
            else if (sender == tsbInputCarryingCap) { newControl = new ctrlCarryingCapacity(VPJ.scenes[tscboCurrent.SelectedIndex]); }
            else if (sender == tsbInputHarvest) { newControl = new ctrlHarvest(VPJ.scenes[tscboCurrent.SelectedIndex]); }
            else if (sender == tsbInputSupp) { newControl = new ctrlSupplementation(VPJ.scenes[tscboCurrent.SelectedIndex]); }
            else if (sender == tsbInputGenetics) { newControl = new ctrlGenetics(VPJ.scenes[tscboCurrent.SelectedIndex]); }
            else { MessageBox.Show("User clicked unauthorized button?"); }

            // The new page is added before the old one is removed and disposed, so the panel is
            // never left empty between the two steps.
            if (newControl != null) { pnlInputMain.Controls.Add(newControl); newControl.Dock = DockStyle.Fill; }

            // Close current control
            if (currentInputPageControl != null) { pnlInputMain.Controls.Remove(currentInputPageControl); currentInputPageControl.Dispose(); }

            currentInputPageControl = newControl;

            // If one-pop or 'Description' page, disable 'Copy to other...' button
            tsbInputDispersal.Enabled = VPJ.scenes[tscboCurrent.SelectedIndex].pops.Count > 1;
            cboCopyPop.Items.Clear();
            btnCopyPop.Enabled = cboCopyPop.Enabled = cboCopyPopSection.Enabled = VPJ.scenes[tscboCurrent.SelectedIndex].pops.Count > 1;

            // Update controls that need to know the current scenario
            for (int i = 0; i < VPJ.scenes[tscboCurrent.SelectedIndex].pops.Count - 1; i++)
            {
                cboCopyPop.Items.Add(VPJ.scenes[tscboCurrent.SelectedIndex].pops[i].name);
            }
            if (cboCopyPop.Items.Count > 0) { cboCopyPop.SelectedIndex = 0; }

            // Keep 'Checked' in sync
            for (int i = 0; i < toolStripInputPages.Items.Count; i++)
            {
                // Only the clicked page button stays checked.
                if (toolStripInputPages.Items[i] != sender)
                {
                    ((ToolStripButton)toolStripInputPages.Items[i]).Checked = false;
                }
            }
            NormeVia.CreateToolTipsFromTags(currentInputPageControl);
        }

        /// <summary>
        /// Copy the active page, or just PSVars, to other populations.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCopyPop_Click(object sender, EventArgs e)
        {
            if (currentInputPageControl != null)
            {
                // Section 0 copies only the active page; any other section copies the whole chosen
                // population.
                if (cboCopyPopSection.SelectedIndex == 0)
                {
                    if (currentInputPageControl.Name == "ctrlStateVariables")
                    {
                        UpdateVPJForCurrentControl();
                        // Pending edits are saved first, because the copy reads PSVars from the
                        // scenario rather than from the page.
                        VPJ.scenes[tscboCurrent.SelectedIndex].copyPSVtoLaterPops(cboCopyPop.SelectedIndex);
                    }
                    else if (currentInputPageControl.Name == "ctrlGenetics")
                    {
                        // Copy and write to controls
                        Scenario scene = VPJ.scenes[tscboCurrent.SelectedIndex];
                        scene.copyGMtoLaterPops(cboCopyPop.SelectedIndex);
                        // The copy changes the scenario directly, so the page is reloaded from it
                        // to show the copied values.
                        InputPage tempPage = new InputPage(currentInputPageControl, scene);
                        tempPage.GetVals();
                    }
                    else
                    {
                        // The copy index matches the population index, because cboCopyPop lists
                        // populations in order.
                        InputPage.CopyPopToSubsequent(currentInputPageControl, cboCopyPop.SelectedIndex);
                    }
                }
                else
                {
                    Scenario scene = VPJ.scenes[tscboCurrent.SelectedIndex];
                    scene.copyToLaterPops(scene.pops[cboCopyPop.SelectedIndex]);
                    InputPage tempPage = new InputPage(currentInputPageControl, scene);
                    tempPage.GetVals();
                }
            }

            // Check for an error
            if (VPJ.v10Error != "OK")
            {
                MessageBox.Show(VPJ.v10Error, "Error");
                VPJ.v10Error = "OK";
            }
        }

        /// <summary>
        /// Add one or more scenarios with parameters identical to the selected scenario
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbInputAddScenario_Click(object sender, EventArgs e)
        {
            if (currentInputPageControl.Name == "ctrlScenarioSettings")
            {
                fixSceneName();
            }

            // The name is fixed first, so the picker lists the scenario's current name.
            frmPicker pdlg = new frmPicker("Select a scenario to use as a base:", VPJ.scenes);
            if (pdlg.ShowDialog() == DialogResult.OK)
            {
                // See how many copies the user wants - using frmGetValue with options specified
                frmGetValue dlg = new frmGetValue("Number of Copies", "How many copies of " + pdlg.SelectedItem.ToString() + " would you like to make?", "1", "int", "1", "100");
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Update the current control to save any pending edits
                    UpdateVPJForCurrentControl();

                    // Copies are appended at the end, so the new scenes run from the old count up
                    // to nscenes.
                    int oldnscenarios = VPJ.nscenes;
                    VPJ.copyScenario((Scenario)pdlg.SelectedItem, Convert.ToInt32(dlg.GetValue));

                    // Check for an error
                    if (VPJ.v10Error != "OK")
                    {
                        MessageBox.Show(VPJ.v10Error, "Error");
                        VPJ.v10Error = "OK";
                        return;
                    }

                    // Update the drop-down box with the new scenario(s)
                    for (int n = oldnscenarios; n < VPJ.nscenes; n++)
                    {
                        tscboCurrent.Items.Add(VPJ.scenes[n].name);
                        ToolStripButton tsbTemp = new ToolStripButton(VPJ.scenes[n].name, null, new EventHandler(tsbInputScenarioHandler_Click));
                        tsbTemp.CheckOnClick = true;
                        tsbTemp.ForeColor = System.Drawing.Color.MediumBlue;
                        // The Tag is the scene index that tsbInputScenarioHandler_Click selects.
                        tsbTemp.Tag = n;
                        toolStripInputScenarios.Items.Add(tsbTemp);
                    }
                }

                // Update scenario buttons
                tsbBackScenario.Enabled = tscboCurrent.SelectedIndex > 0;
                tsbNextScenario.Enabled = tscboCurrent.SelectedIndex < tscboCurrent.Items.Count - 1;
            }
        }

        /// <summary>
        /// Delete the current scenario
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbDeleteScenario_Click(object sender, EventArgs e)
        {
            if (currentInputPageControl.Name == "ctrlScenarioSettings")
            {
                fixSceneName();
            }

            if (MessageBox.Show("Are you sure you want to delete the scenario '" + tscboCurrent.Text + "'?", "Delete Scenario", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                int k = tscboCurrent.SelectedIndex;

                // Remove from VPJ and check for an error
                VPJ.removeScenario(k);

                if (VPJ.v10Error != "OK")
                {
                    MessageBox.Show(VPJ.v10Error, "Error");
                    VPJ.v10Error = "OK";
                    return;
                }

                // Remove from DDL and set the next scenario displayed.
                tscboCurrent.Items.RemoveAt(k);
                toolStripInputScenarios.Items.RemoveAt(sceneTSBIndex + k);
                // After deletion the scene at the same index is selected, or the new last one. For
                // example, deleting index 4 of 5 selects 3. Setting the index rebuilds the page
                // for that scene.
                tscboCurrent.SelectedIndex = Math.Min(k, tscboCurrent.Items.Count - 1);

                // Fix the Tag property for remaining buttons
                for (int i = k; i < VPJ.nscenes; i++) { toolStripInputScenarios.Items[sceneTSBIndex + i].Tag = i; }

                // Refresh drop down lists, but keep position.
                LoadDropDowns();
            }
        }

        /// <summary>
        /// Once scene has been select for display, update possible reps to display.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboTO_InpScene_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtTO_Inp.Clear();
            cboTO_InpPop.Items.Clear();

            try
            {
                // Input file summary
                NormeVia.ReadFileToTextBox(VPJ.outpath + "\\" + VPJ.name + "_" + cboTO_InpScene.SelectedItem.ToString() + ".inp", txtTO_Inp);
                Scenario scene = VPJ.getScene(cboTO_InpScene.SelectedItem.ToString());
                if (scene != null)
                {
                    for (int i = 0; i < scene.pops.Count; i++)
                    { cboTO_InpPop.Items.Add(scene.pops[i].name); }
                }

                // A scene with no populations makes this throw, and the catch leaves the list
                // empty.
                cboTO_InpPop.SelectedIndex = 0;
            }
            catch
            {
                // Nothing
            }
        }

        /// <summary>
        /// When a population is selected from the cboInpPop dropdown, scroll to its data in the input summary.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboTO_InpPop_SelectedIndexChanged(object sender, EventArgs e)
        {
            int pos = txtTO_Inp.Text.IndexOf("Population specific rates for " + cboTO_InpPop.SelectedItem.ToString());
            if (pos >= 0) { txtTO_Inp.SelectionStart = pos; txtTO_Inp.ScrollToCaret(); }
        }

        /// <summary>
        /// Send the input summary to the clipboard.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTO_SendToReport_Click(object sender, EventArgs e)
        {
            // The text is moved through the clipboard, replacing its contents, and then pasted at
            // the end of the report.
            if (string.IsNullOrEmpty(txtTO_Inp.Text))
            {
                return;
            }
            Clipboard.SetText(txtTO_Inp.Text);

            rtfReport.SelectionStart = rtfReport.TextLength;
            // A separator is added only when the report already has text.
            if (rtfReport.TextLength > 0)
            { rtfReport.AppendText("\n\r"); }
            rtfReport.Paste();
        }

        /// <summary>
        /// Save the input summary.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTO_Save_Click(object sender, EventArgs e)
        { NormeVia.SaveTextBoxToFile(txtTO_Inp); }

        /// <summary>
        /// Print the input summary.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTO_Print_Click(object sender, EventArgs e)
        { NormeVia.printTextBox(txtTO_Inp); }

        /// <summary>
        /// Send the deterministic output to the clipboard.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTO_DetSendToReportTxt_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtTO_Det.Text))
            {
                return;
            }
            Clipboard.SetText(txtTO_Det.Text);

            rtfReport.SelectionStart = rtfReport.TextLength;
            if (rtfReport.TextLength > 0)
            { rtfReport.AppendText("\n\r"); }
            rtfReport.Paste();
        }

        /// <summary>
        /// Save the deterministic output.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTO_DetSaveText_Click(object sender, EventArgs e)
        { NormeVia.SaveTextBoxToFile(txtTO_Det); }

        /// <summary>
        /// Print the deterministic output.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTO_DetPrintText_Click(object sender, EventArgs e)
        { NormeVia.printTextBox(txtTO_Det); }

        /// <summary>
        /// Send the deterministic output to the clipboard.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTO_DetSendToReport_Click(object sender, EventArgs e)
        {
            // The chart bitmap goes through the clipboard, and Paste then inserts it at the end of
            // the report.
            chartTO_Det.SaveImage(System.Drawing.Imaging.ImageFormat.Bmp);

            rtfReport.SelectionStart = rtfReport.TextLength;
            if (rtfReport.TextLength > 0)
            { rtfReport.AppendText("\n\r"); }
            rtfReport.Paste();
        }

        /// <summary>
        /// Save the deterministic output.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTO_DetSaveChart_Click(object sender, EventArgs e)
        { NormeVia.SaveChartToImageFile(chartTO_Det); }

    }//=============================================================
}
