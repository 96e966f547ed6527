/*
 * Event handlers on the main form for the tables-and-graphs tab, the toolbar and menus, the
 * sensitivity-test summary grid, chart formatting, help topics and a few settings checkboxes. Most
 * tables-and-graphs handlers adjust combo boxes, checked lists or control visibility and then call
 * UpdateTableAndPlot to rebuild the grid and chart. The flags holdPlotUpdate and settingChkList
 * are raised around programmatic control changes; settingChkList makes the population list handler
 * return early. TGlabels is kept index-aligned with chklistTGPopulations, so every add or remove
 * on one is mirrored on the other. Toolbar buttons mostly forward to the matching menu handler.
 * After the sensitivity-test and reorder dialogs, the scenario combo and the per-scenario toolbar
 * buttons from sceneTSBIndex onward are regenerated from VPJ.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Text;
using System.Net;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;

using Vortex10Help;
using vortex10lib;
using V10FunctionEditor;

namespace Vortex10
{
    public partial class frmMain : System.Windows.Forms.Form
    {
		#region "Tables & Graphs"

        /// <summary>
        /// Rows and columns of the table must use different dimensions. If the user picks the index
        /// the columns already hold, the columns selector is moved: rows 0 sends columns to 1, rows
        /// 1 sends columns to 0, and any higher rows index sends columns to 1.
        /// </summary>
        private void cboTGRows_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        ClearSceneCheckBoxes();
            // Example: columns are on 2 and the user picks rows 2, so the final branch moves
            // columns to 1.
            if (cboTGRows.SelectedIndex == cboTGCols.SelectedIndex)
            {
                if (cboTGRows.SelectedIndex == 0) // R and C must change. Choose others.
                    cboTGCols.SelectedIndex = 1;
                else if (cboTGRows.SelectedIndex == 1)
                    cboTGCols.SelectedIndex = 0;
                else
                    cboTGCols.SelectedIndex = 1;
            }
            // The Y-spec controls are refreshed for the new row/column layout before the redraw
            // uses them.
            SetYSpecControls();
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Error bars only make sense when a mean is plotted. The match is on the item text, so
        /// "Standard Error" and "Standard Deviation" both reset the error-bar choice to index 0 and
        /// disable the box.
        /// </summary>
        private void cboTGStat_SelectedIndexChanged(object sender, System.EventArgs e)
        {
	 
           // holdPlotUpdate is raised only while the error-bar combo is changed in code. It is
           // lowered again before the single explicit redraw below.
           holdPlotUpdate = true;
            if (!cboTGStat.SelectedItem.ToString().Contains("Mean"))
            {
                cboTG_ErrorBars.SelectedIndex = 0;
                cboTG_ErrorBars.Enabled = false;
            }
            else
            {
                cboTG_ErrorBars.Enabled = true;
            }
            holdPlotUpdate = false;
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Rebuilds the statistic list to suit the chosen Y variable. det-r and medianTE offer only
        /// Mean, P[survive] and P[extinction] add Standard Error, and every other variable also
        /// offers Standard Deviation.
        /// </summary>
        private void cboTGYAxis_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			// The statistic may or may not be applicable depending on the Y-axis choice (e.g. geneDiv will not return Std. Error).

            if (cboTGYAxis.SelectedIndex < 0) return;

            // A negative index occurs when cboTG_PlotMaster clears the Y axis to -1. That early
            // return leaves the old statistic list in place until a real Y value is chosen.
            cboTGStat.Items.Clear();

            if (cboTGYAxis.SelectedItem.ToString() == "det-r" || cboTGYAxis.SelectedItem.ToString() == "medianTE")
                cboTGStat.Items.Add("Mean");
            else if (cboTGYAxis.SelectedItem.ToString() == "P[survive]" || cboTGYAxis.SelectedItem.ToString() == "P[extinction]")
            {
                cboTGStat.Items.Add("Mean");
                cboTGStat.Items.Add("Standard Error");
            }
            else
            {
                cboTGStat.Items.Add("Mean");
                cboTGStat.Items.Add("Standard Error");
                cboTGStat.Items.Add("Standard Deviation");
            }

            // Clear leaves no selection, so choosing index 0 counts as a change. That runs
            // cboTGStat_SelectedIndexChanged, which re-enables error bars for Mean and redraws.
            cboTGStat.SelectedIndex = 0;
			
        }

        /// <summary>
        /// Keeps the population list in step with the checked scenarios. Checking a scenario adds
        /// one checked row per population, named "scene pop", plus a "scene Metapopulation" row
        /// when there are two or more populations. Unchecking removes those same rows. Example:
        /// scene A with pops P1 and P2 gives rows "A P1", "A P2" and "A Metapopulation" with
        /// matching labels. If A had only P1, the row is "A P1" but the label is just "A".
        /// </summary>
        private void chklistTGScenes_SelectedValueChanged(object sender, System.EventArgs e)
        {
            chartTG.Visible = true;
            int sel_ind = chklistTGScenes.SelectedIndex;
            // While settingChkList is raised, chklistTGPopulations_SelectedValueChanged returns at
            // once, so adding or removing many rows does not redraw each time.
            settingChkList = true;
            vortex10lib.Scenario sc = VPJ.getScene(chklistTGScenes.SelectedItem.ToString());

            if (chklistTGScenes.GetItemChecked(sel_ind))
            {
                for (int scpop_count = 0; scpop_count < sc.pops.Count; scpop_count++)
                {
                    // FindStringExact prevents duplicate rows, and a matching label, when a
                    // scenario that is already listed is checked again.
                    if (chklistTGPopulations.FindStringExact(sc.name + " " + sc.pops[scpop_count].name) < 0)
                    {
                        chklistTGPopulations.Items.Add(sc.name + " " + sc.pops[scpop_count].name);
                        chklistTGPopulations.SetItemChecked(chklistTGPopulations.Items.Count - 1, true);
                        if (sc.pops.Count == 1) // Don't add the pop name if there is only one pop. Makes the naming redundant.
                            TGlabels.Add(sc.name);
                        else
                            TGlabels.Add(sc.name + " " + sc.pops[scpop_count].name);
                    }
                }
            // A scenario with a single population gets no metapopulation row, because it would
            // repeat that population.
            if(sc.pops.Count > 1)
                if (chklistTGPopulations.FindStringExact(sc.name + " " + "Metapopulation") < 0)
                    {
                        chklistTGPopulations.Items.Add(sc.name + " Metapopulation");
                        chklistTGPopulations.SetItemChecked(chklistTGPopulations.Items.Count - 1, true);
                        TGlabels.Add(sc.name + " Metapopulation");
                    }
            }
            else
                {
                for (int scpop_count = 0; scpop_count < sc.pops.Count; scpop_count++)
                    {
                        int scpop_ind = chklistTGPopulations.FindStringExact(sc.name + " " + sc.pops[scpop_count].name);
                        if (scpop_ind >= 0)
                        {
                            chklistTGPopulations.Items.RemoveAt(scpop_ind);
                            // The label is removed at the same index as the list row. This relies
                            // on TGlabels and the list items being appended and removed together.
                            TGlabels.RemoveAt(scpop_ind);
                        }
                    }
                    if (sc.pops.Count > 1) // remove metapop row as well.
                    {
                        int scpop_ind = chklistTGPopulations.FindStringExact(sc.name + " " + "Metapopulation");
                        if (scpop_ind >= 0)
                        {
                            chklistTGPopulations.Items.RemoveAt(scpop_ind);
                            TGlabels.RemoveAt(scpop_ind);
                        }
                    }
                }

            settingChkList = false;
            // If no Y variable is selected yet, such as after cboTG_PlotMaster cleared it, N-all
            // is chosen so the plot has something to show.
            if (cboTGYAxis.SelectedIndex < 0) cboTGYAxis.SelectedItem = "N-all";
            UpdateTableAndPlot();
        }

        /// <summary>
        /// With only a format argument, SaveImage puts the chart image on the clipboard, and Paste
        /// then inserts it. Moving SelectionStart to the end makes the paste append rather than
        /// overwrite. The separator is written only when the report already has text.
        /// </summary>
        private void btnGTChartSendToReport_Click(object sender, System.EventArgs e)
        {
            chartTG.SaveImage(ImageFormat.Bmp);
            rtfReport.SelectionStart = rtfReport.TextLength;
            if (rtfReport.TextLength > 0) rtfReport.AppendText("\n\r");
            rtfReport.Paste();
        }

        /// <summary>
        /// Same clipboard-and-paste sequence as the tables-and-graphs button, but for any chart
        /// passed in.
        /// </summary>
        public void chartSendToReport(C1Chart chart)
        {
            chart.SaveImage(ImageFormat.Bmp);
            rtfReport.SelectionStart = rtfReport.TextLength;
            if (rtfReport.TextLength > 0) rtfReport.AppendText("\n\r");
            rtfReport.Paste();
        }

        /// <summary>
        /// Writing the chart to a file and printing it are both handled by NormeVia.
        /// </summary>
        private void btnTGChartSave_Click(object sender, System.EventArgs e)
        {
            NormeVia.SaveChartToImageFile(chartTG);
        }

        private void btnTGChartPrint_Click(object sender, System.EventArgs e)
        {
            NormeVia.PrintChart(chartTG);
        }


        private void btnTGTableSendToReport_Click(object sender, System.EventArgs e)
        {
            
        }

        

        /// <summary>
        /// The table grid is exported or printed through NormeVia, like the chart.
        /// </summary>
        private void btnTGTableSave_Click(object sender, System.EventArgs e)
        {
            NormeVia.ExportFlexGrid(fgTG);
        }

        private void btnTGTablePrint_Click(object sender, System.EventArgs e)
        {
            NormeVia.PrintGrid(fgTG);
        }

        /// <summary>
        /// Applies a preset for each plot type and shows only the controls that type uses.
        /// </summary>
        private void cboTG_PlotMaster_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The Y axis is cleared first so that later changes do not reach
            // cboTGYAxis_SelectedIndexChanged with a stale Y value. Setting -1 itself reaches that
            // handler's early return.
            cboTGYAxis.SelectedIndex = -1; // Prevent updating while parameters messed with.
            holdPlotUpdate = true;
            cboTG_ErrorBars.SelectedIndex = 0; // Default to no error bars. Can select afterwards if parm choice is amenable.
            holdPlotUpdate = false;

            // Columns are set before rows. Columns already hold 1 when rows becomes 0, so the row
            // handler's clash rule never fires during a preset. Setting the Y item last rebuilds
            // the statistic list for it.
            if (cboTG_PlotMaster.SelectedIndex == 0) // Metapop
            {
                cboTGCols.SelectedIndex = 1;
                cboTGRows.SelectedIndex = 0;
                cboTGStat.SelectedIndex = 0;
                cboTGYAxis.SelectedItem = "N-all";
            }
            else if (cboTG_PlotMaster.SelectedIndex == 1) // Gene
            {
                // The warning does not stop the preset. Selecting an item that is not in the list
                // leaves the Y axis unselected.
                if (!cboTGYAxis.Items.Contains("GeneDiv"))
                    MessageBox.Show("Genetics not available for Population-based models.");

                cboTGCols.SelectedIndex = 1;
                cboTGRows.SelectedIndex = 0;
                cboTGStat.SelectedIndex = 0;
                cboTGYAxis.SelectedItem = "GeneDiv";
            }
            else if (cboTG_PlotMaster.SelectedIndex == 2) // Extinction
            {
                cboTGCols.SelectedIndex = 1;
                cboTGRows.SelectedIndex = 0;
                cboTGStat.SelectedIndex = 0;
                cboTGYAxis.SelectedItem = "P[survive]";
            }
            else
            {
                cboTGCols.SelectedIndex = 1;
                cboTGRows.SelectedIndex = 0;
                cboTGYAxis.SelectedIndex = 0;
            }
            // Bin width is offered only for plot types 3, 4 and 5. The panel is moved to a fixed
            // spot on the tab.
            pnlTGBinWidth.Visible = ((cboTG_PlotMaster.SelectedIndex == 3 ||
                                      cboTG_PlotMaster.SelectedIndex == 4 ||
            		                  cboTG_PlotMaster.SelectedIndex == 5)); // Pair bin width with others.

        pnlTGBinWidth.Left = 8; // Need to fix position.
        pnlTGBinWidth.Top = 35;

        // Use final can now be used with intervals, hence the extra controls...

        lblTG_PlotYear.Visible			= txtTG_PlotYear.Visible = (cboTG_PlotMaster.SelectedIndex == 4 ||
            		                                                cboTG_PlotMaster.SelectedIndex == 5);
        lblTG_Use0ForFinalYear.Visible	= txtTG_PlotYear.Visible = (cboTG_PlotMaster.SelectedIndex == 4 ||
            		                                                cboTG_PlotMaster.SelectedIndex == 5);
        // These are shown for every plot type; visibility of the bin-width panel itself is decided
        // above.
        label18.Visible                 = label21.Visible        = txtTG_PlotBinWidth.Visible = true;

                                                                        
        // The terminal/interval choice exists only for plot type 5.
        radioTG_PlotTerminal.Visible  = radioTG_PlotInterval.Visible = cboTG_PlotMaster.SelectedIndex == 5;

            // The chained assignment shows or hides all the custom-report inputs together. They
            // are shown only when the last plot type, the custom report, is chosen.
            label33.Visible = label32.Visible = txtTG_maxYears.Visible
                            = label39.Visible = label13.Visible
                            = txtTG_startYear.Visible = txtTG_interval.Visible
                            = pnlTGCustomSpec.Visible
                            = (cboTG_PlotMaster.SelectedIndex == cboTG_PlotMaster.Items.Count - 1); // Custom report option. 

            pnlTGCustomSpec.Left = 8;
            pnlTGCustomSpec.Top = 60;

            // Error bars are hidden for plot types 3 to 5, the same types that show the bin-width
            // panel.
            cboTG_ErrorBars.Visible	 = label35.Visible =	(cboTG_PlotMaster.SelectedIndex != 3 &&
                                                             cboTG_PlotMaster.SelectedIndex != 4 &&
                                                             cboTG_PlotMaster.SelectedIndex != 5);
        }

        /// <summary>
        /// Accepts only text that Convert.ToInt16 can parse and that is zero or more. "12" passes.
        /// "-3" is cancelled by the sign test, and "abc" or empty text throw FormatException, which
        /// the catch cancels. "40000" throws OverflowException because it is beyond the 16-bit
        /// range. A cancelled entry keeps focus in the box, and Validated, with its redraw, does
        /// not run.
        /// </summary>
        private void txtTG_PlotBinWidth_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                int i = Convert.ToInt16(txtTG_PlotBinWidth.Text); // Anything that can't be converted to int fails.
                if (i >= 0) e.Cancel = false;
                else e.Cancel = true;
            }
            catch
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs only after validation succeeded, so the redraw sees a usable bin width.
        /// </summary>
        private void txtTG_PlotBinWidth_Validated(object sender, System.EventArgs e)
        {
           UpdateTableAndPlot();
        }

        private void radioTG_PlotTerminal_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateTableAndPlot();
        }

        private void radioTG_PlotInterval_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Same rule as the bin-width box: an integer from 0 to 32767, or the entry is cancelled
        /// and no redraw happens.
        /// </summary>
        private void txtTG_PlotYear_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                int i = Convert.ToInt16(txtTG_PlotYear.Text); //Anything that can't be converted to int fails.
                if (i >= 0) e.Cancel = false;
                else e.Cancel = true;
            }
            catch
            {
                e.Cancel = true;
            }
        }

        private void txtTG_PlotYear_Validated(object sender, System.EventArgs e)
        {
            UpdateTableAndPlot();
        }

        #endregion
        #region "Menus and Toolstrip"

        /// <summary>
        /// Toolbar buttons forward to the matching File or Simulation menu handlers so each action
        /// runs the same code.
        /// </summary>
        private void tsbMainNew_Click(object sender, System.EventArgs e)
        {
            menuFileNewProject_Click(sender, e);
        }

        private void tsbMainOpen_Click(object sender, System.EventArgs e)
        {
            menuFileOpenProject_Click(sender, e);
        }

        private void tsbMainSave_Click(object sender, System.EventArgs e)
        {
            menuFileSave_Click(sender, e);
        }

        /// <summary>
        /// Opens the function editor, seeded with text from the focused input control when there is
        /// one. hideTestOutput marks that the result must be written back into that control. The
        /// reproductive grid case builds a formula for the editor but leaves hideTestOutput false,
        /// so its result is not written back.
        /// </summary>
        private void tsbMainFunction_Click(object sender, System.EventArgs e)
        {
            bool hideTestOutput = false;
            string args = ""; // Value to load if we click on text from output summary text box. Parse and stick into table generator.
            if (tabMain.SelectedTab == tbpInput)
            {   // Check to see if clicked on text box or flex grid. If so, we need to put the output back in that spot.
                if (currentInputPageControl.ActiveControl != null) // Clicked on a text box. Capture text and place into editor.
                {
                    // Reads the current column of the reproductive grid; a column below 1 is
                    // clamped to 1. Rows 2 to 5 supply fecundity, survival at zero, the I50 value
                    // and the exponent. Trim strips '=' from both ends of each value. The combined
                    // formula is (F-((F-S0)*((N/K)^P)))*(N/(I50+N)).
                    if (currentInputPageControl.Name == "ctrlReproductiveSystem" &&
                        currentInputPageControl.ActiveControl.Name == "fg_Repro")
                    {
                        C1FlexGrid fg = (C1FlexGrid)currentInputPageControl.ActiveControl;
                        int tcol = fg.Col;
                        if (tcol < 1) tcol = 1;
                        string fecunVal = fg[2, tcol].ToString();
                        string surv0Val = fg[3, tcol].ToString();
                        string i50Val   = fg[4, tcol].ToString();
                        string predVal  = fg[5, tcol].ToString();
                        args = "(" +  fecunVal.Trim(new char[] {'='}) + "-((" + 
                        fecunVal.Trim(new char[] {'='}) + "-" + surv0Val.Trim(new char[] {'='}) + ")" +
                        "*((N/K)^" + predVal.Trim(new char[] { '=' }) +
                        ")))*(N/(" + i50Val.Trim(new char[] {'='}) + "+N))";
                    }

                    else if (currentInputPageControl.ActiveControl.GetType() == typeof(TextBox))
                    {
                        // Only text boxes whose Tag starts with "fun" are treated as function
                        // fields. Their leading '=' is removed before editing.
                        if (((TextBox)currentInputPageControl.ActiveControl).Tag.ToString().StartsWith("fun"))
                        {
                            hideTestOutput = true;
                            args = currentInputPageControl.ActiveControl.Text.TrimStart(new char[] { '=' });
                        }
                    }
                    else if (currentInputPageControl.ActiveControl.GetType() == typeof(C1FlexGrid))
                    {
                        C1FlexGrid fg = (C1FlexGrid)currentInputPageControl.ActiveControl;
                        // For a generic grid, the last column of the current row holds a
                        // '|'-separated descriptor; its second field starting with "fun" marks the
                        // row as a function row. The current cell must be outside the fixed rows
                        // and columns.
                        if (fg.Row >= fg.Rows.Fixed && fg.Col >= fg.Cols.Fixed &&
                            fg[fg.Row, fg.Cols.Count - 1].ToString().Split('|')[1].StartsWith("fun"))
                        {
                            hideTestOutput = true;
                            if (fg.Row >= fg.Rows.Fixed && fg.Col >= fg.Cols.Fixed)
                                args = fg[fg.Row, fg.Col].ToString().TrimStart(new char[] { '=' });
                        }
                    }
                    else if (currentInputPageControl.ActiveControl.Text.StartsWith("="))
                    {
                        hideTestOutput = true;
                        args = currentInputPageControl.ActiveControl.Text.TrimStart(new char[] { '=' });
                    }
                }
            }

            V10FunctionEditForm editForm = new V10FunctionEditForm();
            // The editor works against the scenario selected in tscboCurrent.
            editForm.loadFunEditor(args, VPJ.scenes[tscboCurrent.SelectedIndex], hideTestOutput);

            DialogResult result = editForm.ShowDialog();
            // On OK, the edited function is written back with a leading "=", and the branch
            // matches the control type used when reading. Grid cells are written only if the
            // selection is still outside the fixed area.
            if (hideTestOutput && result == DialogResult.OK)
            {
                if (currentInputPageControl.ActiveControl.GetType() == typeof(TextBox))
                    ((TextBox)currentInputPageControl.ActiveControl).Text = "=" + editForm.sfunc;
                else if (currentInputPageControl.ActiveControl.GetType() == typeof(C1FlexGrid))
                {
                    C1FlexGrid z = (C1FlexGrid)currentInputPageControl.ActiveControl;
                    if (z.Row >= z.Rows.Fixed && z.Col >= z.Cols.Fixed)
                        z[z.Row, z.Col] = "=" + editForm.sfunc;
                }
                else
                    currentInputPageControl.ActiveControl.Text = "=" + editForm.sfunc;

            }
        }

        private void tsbMainRun_Click(object sender, System.EventArgs e)
        {
            menuSimulationRun_Click(sender, e);
        }

        private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            frmAbout frm = new frmAbout();
            frm.ShowDialog();
        }

        private void chkSettingsundocOptionsString_CheckedChanged(object sender, System.EventArgs e)
        {
            txtSettingsundocOptionsString.Enabled = chkSettingsundocOptionsString.Checked;
        }

        /// <summary>
        /// Opens sensitivity-test setup. Pending edits on the current page and the special settings
        /// are copied into VPJ first, so the dialog works on current data.
        /// </summary>
        private void tsbMainST_Click(object sender, System.EventArgs e)
        {
            UpdateVPJForCurrentControl();
            UpdateSpecialSettings();
            STsetup stsetup = new STsetup(VPJ, this);

            stsetup.ShowDialog();

            // The scenario combo and every toolbar button from sceneTSBIndex onward are rebuilt
            // from VPJ after the dialog. They then match whatever scenes VPJ holds.
            tscboCurrent.Items.Clear();
            while (sceneTSBIndex < toolStripInputScenarios.Items.Count)
                toolStripInputScenarios.Items.RemoveAt(sceneTSBIndex);
            
            for (int i = 0; i < VPJ.nscenes; i++)
            {
                tscboCurrent.Items.Add(VPJ.scenes[i].name);

                // Each button's Tag holds the scene's index in VPJ.scenes, and all buttons share
                // tsbInputScenarioHandler_Click.
                ToolStripButton tsb = new ToolStripButton(VPJ.scenes[i].name, null, new System.EventHandler(tsbInputScenarioHandler_Click));
                tsb.CheckOnClick = true; tsb.ForeColor = Color.MediumBlue; tsb.Tag = i;

                toolStripInputScenarios.Items.Add(tsb); // Need event handlers and tags. Ugh.
            }

            // Selects the first scene and reloads the dependent drop-downs for the new scene list.
            tscboCurrent.SelectedIndex = 0;

            LoadDropDowns();
        }

        /// <summary>
        /// Compares a version string downloaded from the UpdateAddress app setting with
        /// Application.ProductVersion. Both are split on '.' and compared numerically by major,
        /// then minor, then third field; any fourth field is ignored. Example: "10.2.5" against
        /// "10.2.3" has equal major and minor and 5 &gt; 3, so an update is offered. "10.1.9"
        /// against "10.2.0" is not an update. A failed download, fewer than three fields or
        /// non-numeric parts all end in the catch and its connection message.
        /// </summary>
        private void menuCheckForUpdates_Click(object sender, System.EventArgs e)
        {
            try
            {
                WebClient objWebClient = new WebClient();
                byte[] arrData = objWebClient.DownloadData(System.Configuration.ConfigurationManager.AppSettings["UpdateAddress"]);
                string newVers = Encoding.ASCII.GetString(arrData, 0, arrData.Length);
                objWebClient.Dispose();

                string[] newVersSplit = newVers.Split(new char[] { '.' } );
                string[] currVersSplit = Application.ProductVersion.Split(new char[] { '.' });
                bool UpdatesAreAvailable = false;

                // Multiple tester to check for updates
                if(Convert.ToInt32(newVersSplit[0]) > Convert.ToInt32(currVersSplit[0]))
                    UpdatesAreAvailable = true;
                else if(Convert.ToInt32(newVersSplit[0]) == Convert.ToInt32(currVersSplit[0]))
                {
                    if (Convert.ToInt32(newVersSplit[1]) > Convert.ToInt32(currVersSplit[1]))
                        UpdatesAreAvailable = true;
                    else if (Convert.ToInt32(newVersSplit[1]) == Convert.ToInt32(currVersSplit[1]))
                        if (Convert.ToInt32(newVersSplit[2]) > Convert.ToInt32(currVersSplit[2]))
                            UpdatesAreAvailable = true;
                }

                if (UpdatesAreAvailable)
                {
                    frmUpdate fu = new frmUpdate(newVers);
                    fu.ShowDialog();
                }
                else // No updates, just sing our praises.
                {
                    MessageBox.Show("No updates available at this time. Thanks for checking.");
                }
            }
            catch
            {
                MessageBox.Show("Unable to connect to the web to check for updates.");
            }
        }

        #endregion
        #region "Output and Graphing Stuff"

        private void btnReportPrint_Click(object sender, System.EventArgs e)
        {
            NormeVia.printRTF(rtfReport);
        }

        /// <summary>
        /// Fills the sensitivity-test summary grid from the scenario's .stsum file in the output
        /// folder. Each line is ';'-separated, and the first line sets the column count. Example: a
        /// header "Scenario;Mean;SD" gives three columns. Cells past that count are dropped, and
        /// short lines leave the remaining cells unset.
        /// </summary>
        private void cboTO_STScenarios_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int i;
            List<string> stlist_summ = NormeVia.ReadFileToList(VPJ.outpath + "\\" + VPJ.name + "_" + cboTO_STScenarios.SelectedItem.ToString() + ".stsum");
            // Check too see if we have more than one scenario. Not sure why this happens: stlists with less than 2 lines. These crash the program. Hopefully a stopgap measure.
            if (stlist_summ == null || stlist_summ.Count < 2)
            {
                // With no usable summary, the grid is shrunk to a single cell and label31 is shown
                // in its place.
                fgTO_ST.Rows.Count = 1; fgTO_ST.Cols.Count = 1;
                label31.Visible = true;
                return;
            }

            label31.Visible = false;

            // Set grid count:
            string[] tmp = stlist_summ[0].Split(new char[] { ';' });
            fgTO_ST.Rows.Count = stlist_summ.Count;
            fgTO_ST.Cols.Count = tmp.Length;

            // Fill grid:
            for (i = 0; i < fgTO_ST.Rows.Count; i++)
            {
                tmp = stlist_summ[i].Split(new char[] { ';' });
                for (int j = 0; j < fgTO_ST.Cols.Count && j < tmp.Length; j++)
                {
                    fgTO_ST[i, j] = tmp[j].Trim();
                }
            }

            fgTO_ST.AutoSizeCols();
            // Column 0 may merge repeated values, and the other columns are centred.
            fgTO_ST.Cols[0].AllowMerging = true;
            fgTO_ST.Cols[0].TextAlignFixed = TextAlignEnum.LeftCenter;
            for (i = 1; i < fgTO_ST.Cols.Count; i++)
            {
                fgTO_ST.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
                fgTO_ST.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            }
        }

        private void btnTO_STSaveAs_Click(object sender, System.EventArgs e)
        {
            NormeVia.ExportFlexGrid(fgTO_ST);
        }

        private void btnTO_STSendToReport_Click(object sender, System.EventArgs e)
        {
        }

        private void btnTO_STPrint_Click(object sender, System.EventArgs e)
        {
            NormeVia.PrintGrid(fgTO_ST);
        }

        #endregion
        #region "Double click to format charts"

        /// <summary>
        /// Double-clicking a chart opens the chart's own property editor, so users can format it by
        /// hand.
        /// </summary>
        private void chartTO_Det_DoubleClick(object sender, System.EventArgs e)
        {
            chartTO_Det.ShowProperties();
        }

        private void chartTG_DoubleClick(object sender, System.EventArgs e)
        {
            chartTG.ShowProperties();
        }

        #endregion
        #region fromhere

        #region fromhere
        /// <summary>
        /// Both refresh buttons simply force a full rebuild of the table and chart.
        /// </summary>
        private void btnUpdatePlot_Click(object sender, System.EventArgs e)
        {
            UpdateTableAndPlot();
        }
        #endregion
        /// <summary>
        /// Skips the redraw while the scene handler is editing the list, or when the selection is
        /// -1. The check-all and uncheck-all population buttons clear the selection first so that
        /// their bulk changes reach this early return.
        /// </summary>
        private void chklistTGPopulations_SelectedValueChanged(object sender, System.EventArgs e)
        {
           if (settingChkList)
                return;

            if (chklistTGPopulations.SelectedIndex == -1)
                return;

            UpdateTableAndPlot();

        }

        /// <summary>
        /// Each error-bar radio button triggers a full redraw when its checked state changes.
        /// </summary>
        private void radioTGErrorNone_CheckedChanged(object sender, System.EventArgs e)
        {
           UpdateTableAndPlot();
        }

        private void radioTGErrorSE_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateTableAndPlot();
        }

        private void radioTGErrorSD_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Needs an open project. Edits on the current page are committed before the deterministic
        /// results of the selected scenario are shown.
        /// </summary>
        private void displayDeterminToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (VPJ == null)
            {
                MessageBox.Show("There is no project open.");
                return;
            }
            UpdateVPJForCurrentControl();
            frmDetDisplay frm = new frmDetDisplay(VPJ.scenes[tscboCurrent.SelectedIndex]);
            frm.ShowDialog();
        }

        /// <summary>
        /// Row 0 of the editing grid is its header, so label k goes in row k+1. Example: three
        /// labels need four rows. The edit button is hidden while the editor is open.
        /// </summary>
        private void btnTGLabelsEdit_Click(object sender, EventArgs e)
        {
            // Show panel with labels. Only one column wide. Rows are labels.

            fgTGLabelEdits.Rows.Count = TGlabels.Count + 1;

            for (int labcount = 0; labcount < TGlabels.Count; labcount++)
                fgTGLabelEdits[labcount + 1, 0] = TGlabels[labcount];

            fgTGLabelEdits.Visible = true;
            fgTGLabelEdits.BringToFront();
            btnAcceptLabels.Visible = true;
            btnCancelLabelEdits.Visible = true;
            btnTGLabelsEdit.Visible = false;
        }

        /// <summary>
        /// Copies the edited labels back using the same one-row offset, closes the editor, then
        /// redraws with the new labels.
        /// </summary>
        private void btnAcceptLabels_Click(object sender, EventArgs e)
        {
            for (int labcount = 0; labcount < TGlabels.Count; labcount++)
                TGlabels[labcount] = fgTGLabelEdits[labcount + 1, 0].ToString();

            fgTGLabelEdits.Visible = false;
            btnAcceptLabels.Visible = false;
            btnCancelLabelEdits.Visible = false;
            btnTGLabelsEdit.Visible = true;

            UpdateTableAndPlot();
        }

        /// <summary>
        /// Cancel only hides the editor; TGlabels is unchanged.
        /// </summary>
        private void btnCancelLabelEdits_Click(object sender, EventArgs e)
        {
            fgTGLabelEdits.Visible = false;
            btnAcceptLabels.Visible = false;
            btnCancelLabelEdits.Visible = false;
            btnTGLabelsEdit.Visible = true;

        }

        /// <summary>
        /// Reorders scenarios in VPJ. If the scenario settings page is open, its name is fixed
        /// first so the dialog sees the current name.
        /// </summary>
        private void tsbReorderScenarios_Click(object sender, EventArgs e)
        {
            if (currentInputPageControl.Name == "ctrlScenarioSettings") fixSceneName();
            frmReorderScenarios frm = new frmReorderScenarios(VPJ);
            frm.ShowDialog();

            // Redraw scene name shortcuts.
            sceneTSBIndex = toolStripInputScenarios.Items.IndexOf(tscboCurrent) + 1;
            while (sceneTSBIndex < toolStripInputScenarios.Items.Count)
                toolStripInputScenarios.Items.RemoveAt(sceneTSBIndex);

            tscboCurrent.Items.Clear();
            for (int i = 0; i < VPJ.nscenes; i++)
            {
                // Names come from VPJ.scenarioNames in their new order. Tag again holds each
                // scene's index.
                tscboCurrent.Items.Add(VPJ.scenarioNames[i]);

                ToolStripButton tsb = new ToolStripButton(VPJ.scenarioNames[i], null, new System.EventHandler(tsbInputScenarioHandler_Click));
                tsb.CheckOnClick = true; tsb.ForeColor = Color.MediumBlue; tsb.Tag = i;

                toolStripInputScenarios.Items.Add(tsb); // Need event handlers and tags. Ugh.
            }

            // After rebuilding, the first scene and the scenario settings page are opened, and
            // that page's button is checked.
            tscboCurrent.SelectedIndex = 0;
            tsbInputPagesHandler_Click(tsbInputScenarioSettings, new System.EventArgs());
            tsbInputScenarioSettings.Checked = true;

        }

        /// <summary>
        /// Checking an item does not run the scene handler, so each item is also selected to raise
        /// SelectedValueChanged. If the item is already selected, changing SelectedIndex would not
        /// raise the event, so the handler is called directly. Each item is checked before it is
        /// handled, so the handler adds its rows.
        /// </summary>
        private void btnTG_checkAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < chklistTGScenes.Items.Count; i++)
            {
                chklistTGScenes.SetItemChecked(i, true);
                if (chklistTGScenes.SelectedIndex == i)
                    chklistTGScenes_SelectedValueChanged(chklistTGScenes, EventArgs.Empty);
                else
                    chklistTGScenes.SelectedIndex = i;
            }
        }

        /// <summary>
        /// Same pattern as check-all, but each item is unchecked, so the handler removes that
        /// scenario's population rows and labels.
        /// </summary>
        private void btnTG_uncheckAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < chklistTGScenes.Items.Count; i++)
            {
                chklistTGScenes.SetItemChecked(i, false);
                if (chklistTGScenes.SelectedIndex == i)
                    chklistTGScenes_SelectedValueChanged(chklistTGScenes, EventArgs.Empty);
                else
                    chklistTGScenes.SelectedIndex = i;
            }
        }

        private void btnUpdateTable_Click(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }
        /// <summary>
        /// When the scenario combo gains focus from the scenario settings page, the edited name is
        /// fixed first.
        /// </summary>
        private void tscboCurrent_Enter(object sender, EventArgs e)
        {
            if (currentInputPageControl.Name == "ctrlScenarioSettings")
                fixSceneName();
        }

        #region Menus and Toolstrip
        /// <summary>
        /// The menu item and the toolbar button share the function-editor handler.
        /// </summary>
        private void openFunctionEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbMainFunction_Click(sender, e);
        }

        private void tsbMainDet_Click(object sender, EventArgs e)
        {
            displayDeterminToolStripMenuItem_Click(sender, e);
        }

        #endregion

        #region Manual
        private void helpToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            LaunchHelp();
        }

        /// <summary>
        /// Chooses a help topic from the visible tab. On the input tab, the topic is the page
        /// control's name without its first four characters, so "ctrlReproductiveSystem" becomes
        /// "ReproductiveSystem". Text-output sub-tabs 0 to 4 map to their own topics. Any
        /// exception, such as a name shorter than four characters or a failure inside the first
        /// help call, falls back to the contents page.
        /// </summary>
        public void LaunchHelp()
        {
            // Determine which page we are on to set the appropriate topic.
            String topic = "TableContents";
            try
            {
                if (tabMain.SelectedTab == tbpProject)
                    topic = "ProjectSettings";
                else if (tabMain.SelectedTab == tbpInput)
                {
                    topic = "ScenarioSettings";
                    if (currentInputPageControl != null)
                        topic = currentInputPageControl.Name.Substring(4);
                }
                else if (tabMain.SelectedTab == tbpTextOutput)
                {
                    topic = "TextOutput";
                    if (tabTextOutput.SelectedIndex == 0)
                        topic = "InputSummary";
                    if (tabTextOutput.SelectedIndex == 1)
                        topic = "DeterministicResults";
                    if (tabTextOutput.SelectedIndex == 2)
                        topic = "OutputSummary";
                    if (tabTextOutput.SelectedIndex == 3)
                        topic = "OutputTables";
                    if (tabTextOutput.SelectedIndex == 4)
                        topic = "STTables";
                }
                else if (tabMain.SelectedTab == tbpTablesGraphs)
                    topic = "TablesGraphs";
                else if (tabMain.SelectedTab == tbpReport)
                    topic = "ProjectReport";

                VortexHelp.LaunchHelp(topic);

            }
            catch
            {
                VortexHelp.LaunchHelp("TableContents");
            }
        }

        private void tsbMainHelp_Click(object sender, EventArgs e)
        {
            LaunchHelp();
        }
        #endregion
        #endregion

        private void btnReportSave_Click(object sender, System.EventArgs e)
        {
            NormeVia.SaveRichTextBox(rtfReport);
        }

        private void manualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            VortexHelp.LaunchHelp("TableContents");
        }

        /// <summary>
        /// Clearing the selection first makes each change to the list reach the population
        /// handler's early return. Selecting row 0 at the end then gives a single redraw when the
        /// list has items.
        /// </summary>
        private void btnTG_checkAllPops_Click(object sender, EventArgs e)
        {
            chklistTGPopulations.SelectedIndex = -1;
            for (int i = 0; i < chklistTGPopulations.Items.Count; i++)
                chklistTGPopulations.SetItemChecked(i, true);
            if (chklistTGPopulations.Items.Count > 0)
                chklistTGPopulations.SelectedIndex = 0;
             
        }

        private void btnTG_uncheckAllPops_Click(object sender, EventArgs e)
        {
            chklistTGPopulations.SelectedIndex = -1;
            for (int i = 0; i < chklistTGPopulations.Items.Count; i++)
                chklistTGPopulations.SetItemChecked(i, false);
            if (chklistTGPopulations.Items.Count > 0)
                chklistTGPopulations.SelectedIndex = 0;
        }

        /// <summary>
        /// Moves to the previous scenario unless the first is already selected. Edits on the
        /// scenario settings page are committed before the selection changes.
        /// </summary>
        private void tsbBackScenario_Click(object sender, EventArgs e)
        {
            if (tscboCurrent.SelectedIndex == 0) return; // Can't go back.
            if (currentInputPageControl.Name == "ctrlScenarioSettings")
                UpdateVPJForCurrentControl();

            tscboCurrent.SelectedIndex--;
        }

        /// <summary>
        /// Mirror of the back button. It stops at the last scenario and commits scenario settings
        /// edits before moving.
        /// </summary>
        private void tsbNextScenario_Click(object sender, EventArgs e)
        {
            if (tscboCurrent.SelectedIndex == tscboCurrent.Items.Count - 1) return; // Can't go forward.
            if (currentInputPageControl.Name == "ctrlScenarioSettings")
                UpdateVPJForCurrentControl();

            tscboCurrent.SelectedIndex++;
        }


        /// <summary>
        /// The priority breeding value can be edited only while its box is checked.
        /// </summary>
        private void chkPriorityBreed_CheckedChanged(object sender, EventArgs e)
        {
            txtPriorityBreed.Enabled = chkPriorityBreed.Checked;
        }

        /// <summary>
        /// Unchecking the holding pen resets its value to "0" before disabling the box, so a hidden
        /// value is not kept.
        /// </summary>
        private void chkHoldingPen_CheckedChanged(object sender, EventArgs e)
        {
            if(!chkHoldingPen.Checked) txt_HoldingPen.Text = "0";
            txt_HoldingPen.Enabled = chkHoldingPen.Checked;
        }
    }
}
