/*
 * Event handlers and helpers for the main window's tables-and-graphs tab, text output, report,
 * toolbar and help, most of which end by calling UpdateTableAndPlot to redraw. The column, row,
 * Y-variable and statistic drop-downs form a chain: changing one resets the next, and the last
 * change in the chain triggers the redraw. The holdPlotUpdate and settingChkList flags are raised
 * around programmatic control changes so that intermediate events stay quiet. TGlabels is kept
 * index-for-index with the populations check list so that labels can be edited and removed in
 * step. Toolbar buttons forward to menu handlers, and scenario lists are rebuilt from VPJ after
 * the dialogs that can change it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using vortex10lib;
using Vortex10Help;
using System.Text;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using System.ComponentModel.Design.Serialization;
using System.Net;
using System.Drawing.Imaging;

namespace Vortex10
{
    public partial class frmMain : Form
    {
        #region table and chart grid management
        /// <summary>
        /// Derives the major and minor chart tick spacing from a range and base interval, aiming at
        /// about ten major steps. Example: start 0, end 1000, interval 10 gives (100/10)=10, which
        /// is even, so minorDivisor is 5, majorTickInt is 100 and minorTickInt is 50. If the
        /// quotient is 1 or less, or not a multiple of 2, 3 or 5 (for example 7), minorTickInt
        /// stays 0. An interval of 0 throws DivideByZeroException.
        /// </summary>
        private void calcTicks(int startval, int endval, int interval)
        {
            int divisor = 1;
            int minorDivisor = 0;

            // minor tick interval = interval / minorDivisor
            divisor = ((endval - startval) / interval) / 10;
            if (divisor > 1)
            {
                // Each matching branch halves with integer division, so a divisor of 9 gives a
                // minor count of 4.
                if (divisor % 2 == 0) { minorDivisor = divisor / 2; }
                else if (divisor % 3 == 0) { minorDivisor = divisor / 2; }
                else if (divisor % 5 == 0) { minorDivisor = divisor / 2; }
            }

            // major = interval * divisor
            divisor = divisor * interval;
            minorDivisor = minorDivisor * interval;
            majorTickInt = divisor;
            minorTickInt = minorDivisor;
        }
        #endregion

        #region General GUI building and event control

        #region General Graph/Table events and support
        /// <summary>
        /// Unchecks every scene; the count test only skips the loop when nothing is checked.
        /// </summary>
        private void ClearSceneCheckBoxes()
        {
            if (chklistTGScenes.CheckedItems.Count > 0)
            {
                for (int i = 0; i < chklistTGScenes.Items.Count; i++)
                {
                    chklistTGScenes.SetItemChecked(i, false);
                }
            }
        }

        /// <summary>
        /// Repopulates the Y-variable list from vDataHeaders only for the Populations × Years
        /// layout, and only when the label does not already read "of variable". The label text
        /// therefore doubles as a marker that the list is already loaded.
        /// </summary>
        private void SetYSpecControls()
        {
            if ((cboTGCols.SelectedItem.ToString() == "Populations" && cboTGRows.SelectedItem.ToString() == "Years") || (cboTGCols.SelectedItem.ToString() == "Years" && cboTGRows.SelectedItem.ToString() == "Populations"))
            {
                if (lblTGY.Text != "of variable")
                {
                    lblTGY.Text = "of variable";
                    lblTGIWant.Visible = cboTGStat.Visible = true;
                    cboTGYAxis.Items.Clear();
                    for (int i = 0; i < vDataHeaders.Count; i++)
                    {
                        cboTGYAxis.Items.Add(vDataHeaders[i]);
                    }
                }
            }
            // Runs even when the list was not reloaded. When the index actually changes,
            // cboTGYAxis_SelectedIndexChanged rebuilds the statistic list, which in turn leads to
            // a redraw.
            if (cboTGYAxis.Items.Count > 0) { cboTGYAxis.SelectedIndex = 0; }
        }

        /// <summary>
        /// Keeps the column and row choices distinct before redrawing.
        /// </summary>
        private void cboTGCols_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearSceneCheckBoxes();

            // If both boxes now show the same item, the row box is moved away: 0 becomes 1, 1
            // becomes 0, and any other index becomes 1. Setting the row index raises the row
            // handler, which also calls UpdateTableAndPlot.
            if (cboTGRows.SelectedIndex == cboTGCols.SelectedIndex)
            {
                if (cboTGCols.SelectedIndex == 0) { cboTGRows.SelectedIndex = 1; }
                else if (cboTGCols.SelectedIndex == 1) { cboTGRows.SelectedIndex = 0; }
                else { cboTGRows.SelectedIndex = 1; }
            }

            // SetYSpecControls reads cboTGRows.SelectedItem, so it is skipped while the row box
            // has no selection.
            if (cboTGRows.SelectedIndex >= 0) { SetYSpecControls(); }
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Mirror of the column handler. It moves the column box off a clashing choice using the
        /// same 0/1 swap.
        /// </summary>
        private void cboTGRows_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearSceneCheckBoxes();
            if (cboTGRows.SelectedIndex == cboTGCols.SelectedIndex)
            {
                if (cboTGRows.SelectedIndex == 0) { cboTGCols.SelectedIndex = 1; }
                else if (cboTGRows.SelectedIndex == 1) { cboTGCols.SelectedIndex = 0; }
                else { cboTGCols.SelectedIndex = 1; }
            }

            SetYSpecControls();
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Statistics whose text does not contain "Mean" get no error bars: the selector is reset
        /// to its first entry and locked. Mean-based statistics re-enable it.
        /// </summary>
        private void cboTGStat_SelectedIndexChanged(object sender, EventArgs e)
        {
            holdPlotUpdate = true; // set this so the UpdateTableAndPlot() call triggered by the [plot master] dropboxes is restricted 
            //to the last one, and it only does the update once when it is set up properly at the very end
            // stop doing error bar stuff when we deal with anything but means
            if (cboTGStat.SelectedItem.ToString().Contains("Mean") == false)
            {
                cboTG_ErrorBars.SelectedIndex = 0; // no errors
                cboTG_ErrorBars.Enabled = false;
            }
            else
            {
                cboTG_ErrorBars.Enabled = true;
            }
            // Cleared before the explicit update below, so that this one call is not held back.
            holdPlotUpdate = false;

            UpdateTableAndPlot();
        }

        /// <summary>
        /// An index of -1 is set on purpose by cboTG_PlotMaster_SelectedIndexChanged, so returning
        /// here avoids a rebuild and redraw mid-setup.
        /// </summary>
        private void cboTGYAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboTGYAxis.SelectedIndex < 0) { return; }

            // Y-axis changed, reload statistics cbo
            cboTGStat.Items.Clear();
            // The offered statistics depend on the variable: det-r and medianTE allow only Mean;
            // P[survive] and P[extinction] add Standard Error; every other variable also gets
            // Standard Deviation.
            if (cboTGYAxis.SelectedItem.ToString() == "det-r" || cboTGYAxis.SelectedItem.ToString() == "medianTE")
            {
                cboTGStat.Items.Add("Mean");
            }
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
            // Selecting the first statistic raises cboTGStat_SelectedIndexChanged, which performs
            // the redraw for this Y-axis change.
            cboTGStat.SelectedIndex = 0;
        }

        /// <summary>
        /// Adds or removes a scenario's populations in the populations check list, according to
        /// whether the selected scene item is now checked. Each entry is named "scene population".
        /// TGlabels gains or loses an entry at the same index, so the two lists must stay in the
        /// same order.
        /// </summary>
        private void chklistTGScenes_SelectedValueChanged(object sender, EventArgs e)
        {
            chartTG.Visible = true; //don't update the chart before you add some data to it
            int idx = chklistTGScenes.SelectedIndex;
            // Suppresses chklistTGPopulations_SelectedValueChanged while items are added or
            // removed below.
            settingChkList = true;
            Scenario newscene = VPJ.getScene(chklistTGScenes.SelectedItem.ToString());

            if (chklistTGScenes.GetItemChecked(idx))
            {
                for (int i = 0; i < newscene.pops.Count; i++) // stick the populations in the populations box (even if only one, atm)
                {
                    // FindStringExact prevents duplicate entries when a scene is checked again.
                    if (chklistTGPopulations.FindStringExact(newscene.name + " " + newscene.pops[i].name) < 0)
                    {
                        chklistTGPopulations.Items.Add(newscene.name + " " + newscene.pops[i].name);
                        chklistTGPopulations.SetItemChecked(chklistTGPopulations.Items.Count - 1, true);
                        // A single-population scene is labelled by scene name alone; otherwise the
                        // label carries the population name too.
                        if (newscene.pops.Count == 1) { TGlabels.Add(newscene.name); }
                        else { TGlabels.Add(newscene.name + " " + newscene.pops[i].name); }
                    }
                }
                // The metapopulation entry exists only for scenes with more than one population.
                if (newscene.pops.Count > 1 && chklistTGPopulations.FindStringExact(newscene.name + " Metapopulation") < 0) // if there is more than one population, add the metapop
                {
                    chklistTGPopulations.Items.Add(newscene.name + " Metapopulation");
                    chklistTGPopulations.SetItemChecked(chklistTGPopulations.Items.Count - 1, true);
                    TGlabels.Add(newscene.name + " Metapopulation");
                }
            }
            else
            {
                // take all the stuff out
                for (int i = 0; i < newscene.pops.Count; i++) // take the populations of the populations box (even if only one, atm)
                {
                    int idx2 = chklistTGPopulations.FindStringExact(newscene.name + " " + newscene.pops[i].name);
                    // The same index is removed from both lists, which relies on TGlabels matching
                    // the check-list order.
                    if (idx2 >= 0) { chklistTGPopulations.Items.RemoveAt(idx2); TGlabels.RemoveAt(idx2); }
                }
                if (newscene.pops.Count > 1) // take out the metapop
                {
                    int idx2 = chklistTGPopulations.FindStringExact(newscene.name + " Metapopulation");
                    if (idx2 >= 0) { chklistTGPopulations.Items.RemoveAt(idx2); TGlabels.RemoveAt(idx2); }
                }

            }
            settingChkList = false;
            // With no Y variable chosen yet, picking N-all rebuilds the statistic list before the
            // redraw.
            if (cboTGYAxis.SelectedIndex < 0)
            {
                cboTGYAxis.SelectedItem = "N-all";
            }
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Copies the chart as a bitmap through the clipboard and pastes it at the end of the
        /// report. A line break is added first when the report already has text.
        /// </summary>
        private void btnGTChartSendToReport_Click(object sender, EventArgs e)
        {
            chartTG.SaveImage(System.Drawing.Imaging.ImageFormat.Bmp); // puts the chart in the clipboard
            rtfReport.SelectionStart = rtfReport.TextLength;
            if (rtfReport.TextLength > 0)
            {
                rtfReport.AppendText("\n\r");
            }
            rtfReport.Paste();
        }

        /// <summary>
        /// Same clipboard paste as the tables-and-graphs chart button, but for any chart passed in.
        /// It replaces whatever the clipboard held.
        /// </summary>
        public void chartSendToReport(C1.Win.C1Chart.C1Chart chart)
        {
            chart.SaveImage(System.Drawing.Imaging.ImageFormat.Bmp); // puts the chart in the clipboard
            rtfReport.SelectionStart = rtfReport.TextLength;
            if (rtfReport.TextLength > 0)
            {
                rtfReport.AppendText("\n\r");
            }
            rtfReport.Paste();
        }

        private void btnTGChartSave_Click(object sender, EventArgs e)
        {
            NormeVia.SaveChartToImageFile(chartTG);
        }

        private void btnTGChartPrint_Click(object sender, EventArgs e)
        {
            NormeVia.PrintChart(chartTG);
        }

        private void btnTGTableSendToReport_Click(object sender, EventArgs e)
        {
        }

        private void btnTGTableSave_Click(object sender, EventArgs e)
        {
            NormeVia.ExportFlexGrid(fgTG);
        }

        private void btnTGTablePrint_Click(object sender, EventArgs e)
        {
            NormeVia.PrintGrid(fgTG);
        }

        /// <summary>
        /// Applies a preset plot type by setting rows, columns, statistic and Y variable, then
        /// shows only the option panels that type uses.
        /// </summary>
        private void cboTG_PlotMaster_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the Y axis makes its handler return early while the other boxes change.
            // Assigning the Y axis last rebuilds the statistics, and that triggers one final
            // redraw.
            cboTGYAxis.SelectedIndex = -1; // do this to avoid updating the table.
            holdPlotUpdate = true; // hold the plot update while the error bars are reset
            cboTG_ErrorBars.SelectedIndex = 0;
            holdPlotUpdate = false;

            // Index 0: population size (N-all) by year; 1: gene diversity; 2: P[survive]; any
            // other index: the first Y variable.
            if (cboTG_PlotMaster.SelectedIndex == 0)
            {
                cboTGCols.SelectedIndex = 1; // year
                cboTGRows.SelectedIndex = 0; // pops
                cboTGStat.SelectedIndex = 0;
                cboTGYAxis.SelectedItem = "N-all";
            }
            else if (cboTG_PlotMaster.SelectedIndex == 1) // pop: Gene Diversity results
            {
                // GeneDiv appears in the Y list only when genetic output exists, so its absence is
                // reported to the user. The assignment below is still attempted.
                if (!cboTGYAxis.Items.Contains("GeneDiv")) { MessageBox.Show("Genetics not available for Population-based models."); }
                cboTGCols.SelectedIndex = 1; // year
                cboTGRows.SelectedIndex = 0; // pops
                cboTGStat.SelectedIndex = 0; // mean
                cboTGYAxis.SelectedItem = "GeneDiv";
            }
            else if (cboTG_PlotMaster.SelectedIndex == 2)
            {
                cboTGCols.SelectedIndex = 1; // year
                cboTGRows.SelectedIndex = 0;  // pops
                cboTGStat.SelectedIndex = 0;
                cboTGYAxis.SelectedItem = "P[survive]";
            }
            else
            {
                cboTGCols.SelectedIndex = 1; // year
                cboTGRows.SelectedIndex = 0; // pops
                cboTGYAxis.SelectedIndex = 0;
            }
            // Indices 3, 4 and 5 use a bin width and hide the error-bar selector (see the last
            // line). Indices 4 and 5 also take a plot year, and 5 adds the terminal/interval
            // choice.
            pnlTGBinWidth.Visible = (cboTG_PlotMaster.SelectedIndex == 3 || cboTG_PlotMaster.SelectedIndex == 4 || cboTG_PlotMaster.SelectedIndex == 5);
            pnlTGBinWidth.Left = 8;
            pnlTGBinWidth.Top = 35;

            lblTG_PlotYear.Visible = txtTG_PlotYear.Visible = (cboTG_PlotMaster.SelectedIndex == 4 || cboTG_PlotMaster.SelectedIndex == 5);
            lblTG_Use0ForFinalYear.Visible = txtTG_PlotYear.Visible = (cboTG_PlotMaster.SelectedIndex == 4 || cboTG_PlotMaster.SelectedIndex == 5);
            label18.Visible = label21.Visible = txtTG_PlotBinWidth.Visible = true;

            radioTG_PlotTerminal.Visible = radioTG_PlotInterval.Visible = (cboTG_PlotMaster.SelectedIndex == 5);

            // The custom start-year, interval and max-years controls are shown only for the last
            // entry in the plot-type list.
            label13.Visible =
            txtTG_interval.Visible =
            txtTG_startYear.Visible =
            label39.Visible =
            label32.Visible =
            label33.Visible =
            txtTG_maxYears.Visible =
            pnlTGCustomSpec.Visible = (cboTG_PlotMaster.SelectedIndex == cboTG_PlotMaster.Items.Count - 1);

            pnlTGCustomSpec.Left = 8;
            pnlTGCustomSpec.Top = 60;
            cboTG_ErrorBars.Visible = label35.Visible = (cboTG_PlotMaster.SelectedIndex != 3 && cboTG_PlotMaster.SelectedIndex != 4 && cboTG_PlotMaster.SelectedIndex != 5);
        }
        #endregion

        #region TG-Plot and Hist events
        /// <summary>
        /// Accepts only text that converts to a 16-bit integer of at least 0. Non-numeric text, or
        /// a value beyond the Int16 range, throws and cancels, which keeps focus in the box.
        /// </summary>
        private void txtTG_PlotBinWidth_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                int val = Convert.ToInt16(txtTG_PlotBinWidth.Text);
                if (val < 0) { e.Cancel = true; }
                else { e.Cancel = false; }
            }
            catch { e.Cancel = true; }
        }

        /// <summary>
        /// Raised only after validation passes, so the redraw always sees an accepted bin width.
        /// </summary>
        private void txtTG_PlotBinWidth_Validated(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }

        private void radioTG_PlotTerminal_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }

        private void radioTG_PlotInterval_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Same rule as the bin width: a non-negative Int16, so 0 is accepted.
        /// </summary>
        private void txtTG_PlotYear_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                int val = Convert.ToInt16(txtTG_PlotYear.Text);
                if (val < 0) { e.Cancel = true; }
                else { e.Cancel = false; }
            }
            catch { e.Cancel = true; }
        }

        private void txtTG_PlotYear_Validated(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }
        #endregion

        #region General Control Event Handlers

        private void tsbMainNew_Click(object sender, EventArgs e)
        {
            // folder shortcut
            this.menuFileNewProject_Click(sender, e);
        }

        private void tsbMainOpen_Click(object sender, EventArgs e)
        {
            // open folder shortcut
            this.menuFileOpenProject_Click(sender, e);
        }

        private void tsbMainSave_Click(object sender, EventArgs e)
        {
            // save shortcut
            this.menuFileSave_Click(sender, e);
        }

        /// <summary>
        /// Opens the function editor, seeding it from the focused input control on the Input tab.
        /// The edited function is written back only for controls recognised as custom-function
        /// fields.
        /// </summary>
        private void tsbMainFunction_Click(object sender, EventArgs e)
        {
            bool iscustom = false;
            string function = "";
            if (tabMain.SelectedTab == tbpInput && currentInputPageControl.ActiveControl != null)
            {
                // For the reproduction grid, a density-dependence expression is built from the
                // current column. Rows 2–5 hold det, f, N0 and b. Example: "=50", "=20", "=5",
                // "=2" gives (50-((50-20)*((N/K)^2)))*(N/(5+N)). This path leaves iscustom false,
                // so the result is not copied back.
                if (currentInputPageControl.Name == "ctrlReproductiveSystem" && currentInputPageControl.ActiveControl.Name == "fg_Repro")
                {
                    C1FlexGrid fNT = ((C1FlexGrid)currentInputPageControl.ActiveControl);
                    int col = fNT.Col;
                    // Column 0 is the label column, so the cursor is moved to the first data
                    // column.
                    if (col < 1) { col = 1; }
                    string det = fNT[2, col].ToString();
                    string f = fNT[3, col].ToString();
                    string N0 = fNT[4, col].ToString();
                    string b = fNT[5, col].ToString();
                    function = "(" + det.Trim('=') + "-((" + det.Trim('=') + "-" + f.Trim('=') + ")*((N/K)^" + b.Trim('=') + ")))*(N/(" + N0.Trim('=') + "+N))";
                }
                else if (currentInputPageControl.ActiveControl.GetType() == typeof(TextBox))
                {
                    // Text boxes are treated as function fields when their Tag starts with "fun".
                    if (((TextBox)currentInputPageControl.ActiveControl).Tag.ToString().StartsWith("fun"))
                    {
                        iscustom = true;
                        function = currentInputPageControl.ActiveControl.Text.TrimStart('=');
                    }
                }
                else if (currentInputPageControl.ActiveControl.GetType() == typeof(C1FlexGrid))
                {
                    C1FlexGrid fg = (C1FlexGrid)currentInputPageControl.ActiveControl;
                    // In other grids, the last cell of the current row holds a '|'-separated
                    // string whose second part marks function rows. The cursor must also be
                    // outside the fixed rows and columns.
                    if (fg.Row >= fg.Rows.Fixed && fg.Col >= fg.Cols.Fixed && fg[fg.Row, fg.Cols.Count - 1].ToString().Split('|')[1].StartsWith("fun"))
                    {
                        iscustom = true;
                        if (fg.Row >= fg.Rows.Fixed && fg.Col >= fg.Cols.Fixed)
                        {
                            function = fg[fg.Row, fg.Col].ToString().TrimStart('=');
                        }
                    }
                }
                else if (currentInputPageControl.ActiveControl.Text.StartsWith("="))
                {
                    iscustom = true;
                    function = currentInputPageControl.ActiveControl.Text.TrimStart('=');
                }
            }
            V10FunctionEditForm ff = new V10FunctionEditForm();
            // The editor receives the scenario selected in tscboCurrent, so that combo must have a
            // valid selection.
            ff.loadFunEditor(function, VPJ.scenes[tscboCurrent.SelectedIndex], iscustom);

            DialogResult dr = ff.ShowDialog();
            // Results are stored with a leading "=", matching the prefix stripped when the
            // function was read.
            if (iscustom && dr == DialogResult.OK)
            {
                if (currentInputPageControl.ActiveControl.GetType() == typeof(TextBox))
                {
                    ((TextBox)currentInputPageControl.ActiveControl).Text = "=" + ff.sfunc;
                }
                else if (currentInputPageControl.ActiveControl.GetType() == typeof(C1FlexGrid))
                {
                    C1FlexGrid fg = (C1FlexGrid)currentInputPageControl.ActiveControl;
                    if (fg.Row >= fg.Rows.Fixed && fg.Col >= fg.Cols.Fixed)
                    {
                        fg[fg.Row, fg.Col] = "=" + ff.sfunc;
                    }
                }
                else
                {
                    currentInputPageControl.ActiveControl.Text = "=" + ff.sfunc;
                }
            }
        }

        private void tsbMainRun_Click(object sender, EventArgs e)
        {
            this.menuSimulationRun_Click(sender, e);
        }
        #endregion

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmAbout f = new frmAbout();
            f.ShowDialog();
        }


        private void chkSettingsundocOptionsString_CheckedChanged(object sender, EventArgs e)
        {
            txtSettingsundocOptionsString.Enabled = chkSettingsundocOptionsString.Checked;
        }

        /// <summary>
        /// Before the ST dialog runs, the current page is saved into VPJ; the scenario combo and
        /// toolbar buttons are rebuilt afterwards because the dialog is given VPJ.
        /// </summary>
        private void tsbMainST_Click(object sender, EventArgs e)
        {
            // on the way out, make sure the VPJ is updated with the iscurrent scenario so if you click through
            // randomly you don't have to straighten it out right away
            UpdateVPJForCurrentControl();
            UpdateSpecialSettings();
            // launch ST
            STsetup st = new STsetup(VPJ, this);
            st.ShowDialog();

            tscboCurrent.Items.Clear();
            // Removes every scenario button from sceneTSBIndex onward. Toolbar items before that
            // index are kept.
            while (sceneTSBIndex < toolStripInputScenarios.Items.Count)
            {
                toolStripInputScenarios.Items.RemoveAt(sceneTSBIndex);
            }
            for (int i = 0; i < VPJ.nscenes; i++)
            {
                tscboCurrent.Items.Add(VPJ.scenes[i].name);
                ToolStripButton temp = new ToolStripButton(VPJ.scenes[i].name, null, tsbInputScenarioHandler_Click);
                temp.CheckOnClick = true;
                temp.ForeColor = Color.MediumBlue;
                // The button's Tag holds the scenario's index in VPJ.scenes, for use by
                // tsbInputScenarioHandler_Click.
                temp.Tag = i;
                toolStripInputScenarios.Items.Add(temp);
            }
            // Assumes at least one scenario remains; with none, setting index 0 throws.
            tscboCurrent.SelectedIndex = 0;
            LoadDropDowns();
        }

        /// <summary>
        /// Downloads a dotted version string and compares major, minor and third parts numerically
        /// against Application.ProductVersion. A later part counts only when all earlier parts are
        /// equal. Example: remote 10.2.5 against local 10.2.3 matches the first two parts, and 5
        /// &gt; 3 reports an update.
        /// </summary>
        private void menuCheckForUpdates_Click(object sender, EventArgs e)
        {
            try
            {
                // check the webpage for Vortex updates
                WebClient clientweb = new System.Net.WebClient();
                byte[] buf = clientweb.DownloadData("https://updates.example/software/vortex10version.php");
                // ASCII decoding of the response bytes.
                String fileString = System.Text.Encoding.ASCII.GetString(buf, 0, buf.Length);
                clientweb.Dispose();

                // check against this version
                String[] lately = fileString.Split('.');
                String[] thismoment = System.Windows.Forms.Application.ProductVersion.Split('.');
                bool newupdate = false;
                if (Convert.ToInt32(lately[0]) > Convert.ToInt32(thismoment[0]))
                {
                    newupdate = true;
                }
                else if (Convert.ToInt32(lately[0]) == Convert.ToInt32(thismoment[0]))
                {
                    if (Convert.ToInt32(lately[1]) > Convert.ToInt32(thismoment[1]))
                    {
                        newupdate = true;
                    }
                    else if (Convert.ToInt32(lately[1]) == Convert.ToInt32(thismoment[1]))
                    {
                        if (Convert.ToInt32(lately[2]) > Convert.ToInt32(thismoment[2]))
                        {
                            newupdate = true;
                        }
                    }
                }
                if (newupdate)
                {
                    frmUpdate f = new frmUpdate(fileString);
                    f.ShowDialog();
                }
                else { MessageBox.Show("No updates available at this time. Thanks for checking."); }
            }
            catch
            {
                MessageBox.Show("Unable to connect to the web to check for updates.");
            }
        }

        private void btnReportPrint_Click(object sender, EventArgs e)
        {
            NormeVia.printRTF(rtfReport);
        }
        #endregion

        #region Text Output events
        /// <summary>
        /// Loads the selected scenario's semicolon-separated .stsum file from the output folder
        /// into the grid.
        /// </summary>
        private void cboTO_STScenarios_SelectedIndexChanged(object sender, EventArgs e)
        {
            // new scenarios, new file... 
            List<String> lines = NormeVia.ReadFileToList(VPJ.outpath + "\\" + VPJ.name + "_" + cboTO_STScenarios.SelectedItem.ToString() + ".stsum");
            // A missing file or one with fewer than two lines collapses the grid to one cell and
            // shows the notice label instead.
            if (lines == null || lines.Count < 2)
            {
                fgTO_ST.Rows.Count = 1;
                fgTO_ST.Cols.Count = 1;
                label31.Visible = true;
                return;
            }
            label31.Visible = false;
            String[] temp = lines[0].Split(';');
            fgTO_ST.Rows.Count = lines.Count;
            // The column count comes from the first line. Later lines with more fields are cut
            // off, and shorter ones leave their remaining cells unchanged.
            fgTO_ST.Cols.Count = temp.Length;
            for (int r = 0; r < fgTO_ST.Rows.Count; r++)
            {
                temp = lines[r].Split(';');
                for (int c = 0; c < fgTO_ST.Cols.Count && c < temp.Length; c++)
                {
                    fgTO_ST[r, c] = temp[c].Trim();
                }
            }
            fgTO_ST.AutoSizeCols();
            fgTO_ST.Cols[0].AllowMerging = true;
            fgTO_ST.Cols[0].TextAlignFixed = TextAlignEnum.LeftCenter;
            for (int i = 1; i < fgTO_ST.Cols.Count; i++)
            {
                fgTO_ST.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
                fgTO_ST.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            }
        }

        private void btnTO_STSaveAs_Click(object sender, EventArgs e)
        {
            NormeVia.ExportFlexGrid(fgTO_ST);
        }

        private void btnTO_STSendToReport_Click(object sender, EventArgs e)
        {
        }

        private void btnTO_STPrint_Click(object sender, EventArgs e)
        {
            NormeVia.PrintGrid(fgTO_ST);
        }

        private void chartTO_Det_DoubleClick(object sender, EventArgs e)
        {
            chartTO_Det.ShowProperties();
        }
        private void chartTG_DoubleClick(object sender, EventArgs e)
        {
            chartTG.ShowProperties();
        }
        #endregion

        private void btnUpdatePlot_Click(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Ignores events caused by chklistTGScenes_SelectedValueChanged rebuilding the list, and
        /// events with no selection.
        /// </summary>
        private void chklistTGPopulations_SelectedValueChanged(object sender, EventArgs e)
        {
            if (settingChkList) { return; }
            if (chklistTGPopulations.SelectedIndex == -1) { return; }
            UpdateTableAndPlot();
        }

        private void radioTGErrorNone_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }

        private void radioTGErrorSE_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }

        private void radioTGErrorSD_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Syncs the current input page into VPJ first, so the dialog shows the scenario as
        /// currently edited.
        /// </summary>
        private void displayDeterminToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (VPJ == null)
            {
                MessageBox.Show("There is no project open.");
                return;
            }
            UpdateVPJForCurrentControl();
            frmDetDisplay fff = new frmDetDisplay(VPJ.scenes[tscboCurrent.SelectedIndex]);
            fff.ShowDialog();
        }

        /// <summary>
        /// Copies TGlabels into the edit grid starting at row 1, since row 0 is the header. The
        /// edit grid and its accept/cancel buttons then replace the edit button.
        /// </summary>
        private void btnTGLabelsEdit_Click(object sender, EventArgs e)
        {
            fgTGLabelEdits.Rows.Count = TGlabels.Count + 1;
            for (int i = 0; i < TGlabels.Count; i++)
            {
                fgTGLabelEdits[i + 1, 0] = TGlabels[i];
            }
            fgTGLabelEdits.Visible = true;
            fgTGLabelEdits.BringToFront();
            btnAcceptLabels.Visible = true;
            btnCancelLabelEdits.Visible = true;
            btnTGLabelsEdit.Visible = false;
        }

        private void btnAcceptLabels_Click(object sender, EventArgs e)
        {
            // Writes back row i+1 to label i. This requires that the label count has not changed
            // since the editor opened.
            for (int i = 0; i < TGlabels.Count; i++)
            {
                TGlabels[i] = fgTGLabelEdits[i + 1, 0].ToString();
            }
            fgTGLabelEdits.Visible = false;
            btnAcceptLabels.Visible = false;
            btnCancelLabelEdits.Visible = false;
            btnTGLabelsEdit.Visible = true;
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Discards edits: the labels are untouched and no redraw is done.
        /// </summary>
        private void btnCancelLabelEdits_Click(object sender, EventArgs e)
        {
            fgTGLabelEdits.Visible = false;
            btnAcceptLabels.Visible = false;
            btnCancelLabelEdits.Visible = false;
            btnTGLabelsEdit.Visible = true;
        }

        private void tsbReorderScenarios_Click(object sender, EventArgs e)
        {
            // fix the name in case they were editing
            if (currentInputPageControl.Name == "ctrlScenarioSettings")
            {
                fixSceneName();
            }

            frmReorderScenarios f = new frmReorderScenarios(VPJ);
            f.ShowDialog();

            // Scenario buttons begin directly after tscboCurrent. The index is recomputed here,
            // then everything from it onward is removed and recreated in the new order.
            sceneTSBIndex = toolStripInputScenarios.Items.IndexOf(tscboCurrent) + 1; // remove up to but not including this index in TSBs
            while (sceneTSBIndex < toolStripInputScenarios.Items.Count)
            {
                toolStripInputScenarios.Items.RemoveAt(sceneTSBIndex);
            }

            tscboCurrent.Items.Clear();
            for (int i = 0; i < VPJ.nscenes; i++)
            {
                // Names come from VPJ.scenarioNames here, while tsbMainST_Click uses
                // scenes[i].name.
                tscboCurrent.Items.Add(VPJ.scenarioNames[i]);
                ToolStripButton temp = new ToolStripButton(VPJ.scenarioNames[i], null, tsbInputScenarioHandler_Click);
                temp.CheckOnClick = true;
                temp.ForeColor = Color.MediumBlue;
                temp.Tag = i;
                toolStripInputScenarios.Items.Add(temp);
            }
            tscboCurrent.SelectedIndex = 0;
            // Returns the input tab to the scenario settings page for the first scenario.
            tsbInputPagesHandler_Click(tsbInputScenarioSettings, new EventArgs());
            tsbInputScenarioSettings.Checked = true;
        }

        /// <summary>
        /// Checking an item does not raise SelectedValueChanged, so each item is selected in turn
        /// to run the scene handler. The handler is called directly when the item is already
        /// selected, since reselecting it raises no event.
        /// </summary>
        private void btnTG_checkAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < chklistTGScenes.Items.Count; i++)
            {
                chklistTGScenes.SetItemChecked(i, true);
                if (chklistTGScenes.SelectedIndex == i) { chklistTGScenes_SelectedValueChanged(chklistTGScenes, EventArgs.Empty); }
                else { chklistTGScenes.SelectedIndex = i; }
            }
        }

        /// <summary>
        /// Unchecks each item, then relies on the selection change to remove its populations.
        /// </summary>
        private void btnTG_uncheckAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < chklistTGScenes.Items.Count; i++)
            {
                chklistTGScenes.SetItemChecked(i, false);
                chklistTGScenes.SelectedIndex = i;
            }
        }

        private void btnUpdateTable_Click(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Commits a scenario name being edited before the user can switch scenarios from the
        /// combo.
        /// </summary>
        private void tscboCurrent_Enter(object sender, EventArgs e)
        {
            if (currentInputPageControl.Name == "ctrlScenarioSettings")
            {
                fixSceneName();
            }
        }

        private void openFunctionEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tsbMainFunction_Click(sender, e);
        }

        private void tsbMainDet_Click(object sender, EventArgs e)
        {
            this.displayDeterminToolStripMenuItem_Click(sender, e);
        }

        private void helpToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            LaunchHelp();
        }

        /// <summary>
        /// Picks a help topic from the active main tab and, on some tabs, its sub-page. An input
        /// page's topic is its control name minus its first four characters, for example
        /// "ctrlReproductiveSystem" becomes "ReproductiveSystem".
        /// </summary>
        public void LaunchHelp()
        {
            string currenthelp = "TableContents";
            try
            {
                if (tabMain.SelectedIndex == 0) { currenthelp = "ProjectSettings"; }
                else if (tabMain.SelectedIndex == 1)
                {
                    currenthelp = "ScenarioSettings";
                    if (currentInputPageControl != null)
                    {
                        currenthelp = currentInputPageControl.Name.Substring(4);
                    }
                }
                else if (tabMain.SelectedIndex == 2)
                {
                    currenthelp = "TextOutput";
                    if (tabTextOutput.SelectedIndex == 0) { currenthelp = "InputSummary"; }
                    if (tabTextOutput.SelectedIndex == 1) { currenthelp = "DeterministicResults"; }
                    if (tabTextOutput.SelectedIndex == 2) { currenthelp = "OutputSummary"; }
                    if (tabTextOutput.SelectedIndex == 3) { currenthelp = "OutputTables"; }
                    if (tabTextOutput.SelectedIndex == 4) { currenthelp = "STTables"; }
                }
                else if (tabMain.SelectedIndex == 3) { currenthelp = "TablesGraphs"; }
                else if (tabMain.SelectedIndex == 4) { currenthelp = "ProjectReport"; }
                VortexHelp.LaunchHelp(currenthelp);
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

        private void btnReportSave_Click(object sender, EventArgs e)
        {
            NormeVia.SaveRichTextBox(rtfReport);
        }
    }
}
