/*
 * Builds the fgTG summary grid and the chartTG plot from the scenarios checked in chklistTGScenes,
 * in one method whose path is picked by the position selected in cboTG_PlotMaster. Positions 3, 4
 * and 5 turn per-population bin distributions into frequency rows over a shared integer x axis.
 * Every other position walks census steps and fetches one statistic per step through
 * GetPopDataPoint, with optional error bars. Each branch fills the same three structures: the
 * plotData object array, its colList column headers and its rowList row labels. Shared code then
 * drops empty columns, writes the grid, draws one line per grid row and overlays error bars as a
 * second chart group, before Y-axis ranges and X tick spacing are set last.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Vortex10
{
    public partial class frmMain : Form
    {
	
        /// <summary>
        /// Rebuilds the grid and both chart groups from scratch on each call, reading every input
        /// from the form's controls rather than from parameters; nothing computed by an earlier
        /// call is reused.
        /// </summary>
        private void UpdateTableAndPlot()
        {
            // While holdPlotUpdate is true the call does nothing, so grid, series and axes stay
            // exactly as the last refresh left them.
            if (holdPlotUpdate)
            {
                return;
            }
            // Without at least one checked scene and a selection in each of the four combo boxes
            // there is nothing to tabulate; the grid is emptied, but the chart keeps its old
            // series because clearing happens only below this check.
            if (chklistTGScenes.CheckedItems.Count == 0 || cboTGCols.SelectedIndex < 0 || cboTGRows.SelectedIndex < 0 ||
                cboTGStat.SelectedIndex < 0 || cboTGYAxis.SelectedIndex < 0)
            {
                fgTG.Rows.Count = 0;
                return;
            }
            // Both groups are emptied before any branch runs: Group0 holds one line per grid row
            // and Group1 holds the error bars, so without this the previous refresh's series would
            // be drawn beside the new ones.
            chartTG.ChartGroups.Group0.ChartData.SeriesList.Clear();
            chartTG.ChartGroups.Group1.ChartData.SeriesList.Clear();
            chartTG.Legend.Visible = showLegend;
            // Shared counters reused by every branch; after the branches, i is reset and reused to
            // count the columns that survive pruning.
            int i, j, k, m;
            // One entry per plotData column: the x value shown as a header, or null for a column
            // hidden from both grid and chart.
            List<object> colList = new List<object>();
            // Display labels for the plotData rows, in the same order; the row index here, in
            // plotData and in the Group0 series list must stay aligned.
            List<string> rowList = new List<string>();
            // Null cells in plotData mean no value: the grid shows them blank and the chart skips
            // them.
            object[,] plotData = null;
            // The two error-bar arrays stay null unless the default branch is asked for error
            // bars, and later code tests eBarDown against null to decide whether to draw bars.
            object[,] eBarDown = null;
            object[,] eBarUp = null;
            // maxYear and maxCensus are filled only when the columns are Years; the grid header
            // and the error-bar loop read them afterwards.
            int maxYear = 0;
            int maxCensus = 0;
            // yearLimit, startYear and axInt come from text boxes only in the last plot mode;
            // axInt of 1 keeps every column.
            int yearLimit = 0;
            int startYear = 0;
            int axInt = 1;
            int axStart = 0;
            // axLim keeps this default of 100 outside the Years path, and is read by the tick code
            // only when axInt is above 1.
            int axLim = 100;
            // Scene names are resolved to scenario objects in checked order, and that order
            // decides the order of rows in grid and chart.
            List<vortex10lib.Scenario> RunOns = new List<vortex10lib.Scenario>();
            for (i = 0; i < chklistTGScenes.CheckedItems.Count; i++)
            {
                RunOns.Add(VPJ.getScene(chklistTGScenes.CheckedItems[i].ToString()));
            }
            string label = "";
            // Position 3 charts the distribution returned by getTEbinDist, one row per checked
            // population or metapopulation; each bin is a pair whose first element is the x column
            // and whose second is the frequency.
            if (cboTG_PlotMaster.SelectedIndex == 3)
            {
                chartTG.ChartGroups.Group0.ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
                List<List<double[]>> temGroup = new List<List<double[]>>();
                for (i = 0; i < RunOns.Count; i++)
                {
                    for (j = 0; j < RunOns[i].pops.Count; j++)
                    {
                        // Row labels must match the item text in chklistTGPopulations exactly, as
                        // the scene name, a space and the population name.
                        label = RunOns[i].name + " " + RunOns[i].pops[j].name;
                        if (chklistTGPopulations.CheckedItems.Contains(label))
                        {
                            // TGlabels is indexed in step with the items of chklistTGPopulations,
                            // so the item's position picks the label shown in the grid; this
                            // branch adds a row label and a bin list together to keep the two
                            // lists aligned.
                            rowList.Add(TGlabels[chklistTGPopulations.FindStringExact(label)]);
                            // The bin-width text must parse as a 16-bit integer or Convert.ToInt16
                            // throws.
                            temGroup.Add(RunOns[i].pops[j].getTEbinDist(Convert.ToInt16(txtTG_PlotBinWidth.Text)));
                        }
                    }
                    // A metapopulation row is offered only for scenarios with more than one
                    // population, and its label ends in " Metapopulation".
                    if (RunOns[i].pops.Count > 1)
                    {
                        label = RunOns[i].name + " Metapopulation";
                        if (chklistTGPopulations.CheckedItems.Contains(label))
                        {
                            rowList.Add(TGlabels[chklistTGPopulations.FindStringExact(label)]);
                            temGroup.Add(RunOns[i].metapop.getTEbinDist(Convert.ToInt16(txtTG_PlotBinWidth.Text)));
                        }
                    }
                }
                // The x axis runs from 0 to the longest nYears among the selected scenarios; with
                // scenarios of 50 and 100 years, columns 0 to 100 are created, 101 in all.
                axStart = 0;
                int axEnd = RunOns[0].nYears;
                for (i = 1; i < RunOns.Count; i++)
                {
                    if (RunOns[i].nYears > axEnd)
                    {
                        axEnd = RunOns[i].nYears;
                    }
                }
                int x = 0;
                for (i = 0; i <= axEnd; i++)
                {
                    colList.Add(i);
                }
                // Each bin's x value, truncated to int, becomes its column; bins whose x lies past
                // axEnd are dropped rather than widening the array.
                plotData = new object[rowList.Count, 1 + axEnd];
                for (i = 0; i < rowList.Count; i++)
                {
                    for (j = 0; j < temGroup[i].Count; j++)
                    {
                        x = (int)temGroup[i][j][0];
                        if (x < 1 + axEnd)
                        {
                            plotData[i, x] = temGroup[i][j][1];
                        }
                    }
                    // A row with no bin in the first column gets 0.0 there, so every line starts
                    // at zero and that column survives the later pruning of empty columns.
                    if (plotData[i, axStart] == null)
                    {
                        plotData[i, axStart] = 0.0;
                    }
                }
                // X limits are set here for this mode; the shared code further down adjusts only Y
                // ranges and X tick spacing.
                chartTG.ChartArea.AxisY.Text = "Frequency";
                chartTG.ChartArea.AxisX.Max = axEnd;
                chartTG.ChartArea.AxisX.Min = axStart;
            }
            else if (cboTG_PlotMaster.SelectedIndex == 4)
            {
                // Position 4 charts getNbinDist for the year in txtTG_PlotYear with the bin width
                // from txtTG_PlotBinWidth, both parsed as 16-bit integers.
                chartTG.ChartGroups.Group0.ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
                List<List<double[]>> temGroup = new List<List<double[]>>();
                for (i = 0; i < RunOns.Count; i++)
                {
                    for (j = 0; j < RunOns[i].pops.Count; j++)
                    {
                        label = RunOns[i].name + " " + RunOns[i].pops[j].name;
                        if (chklistTGPopulations.CheckedItems.Contains(label))
                        {
                            rowList.Add(TGlabels[chklistTGPopulations.FindStringExact(label)]);
                            temGroup.Add(RunOns[i].pops[j].getNbinDist(Convert.ToInt16(txtTG_PlotYear.Text), Convert.ToInt16(txtTG_PlotBinWidth.Text)));
                        }
                    }
                    if (RunOns[i].pops.Count > 1)
                    {
                        label = RunOns[i].name + " Metapopulation";
                        if (chklistTGPopulations.CheckedItems.Contains(label))
                        {
                            rowList.Add(TGlabels[chklistTGPopulations.FindStringExact(label)]);
                            temGroup.Add(RunOns[i].metapop.getNbinDist(Convert.ToInt16(txtTG_PlotYear.Text), Convert.ToInt16(txtTG_PlotBinWidth.Text)));
                        }
                    }
                }
                axStart = 0;
                // An axEnd of -1 marks that no bin has been seen yet; the first bin seeds axStart,
                // and later bins widen the range both ways, so bins at 20, 40 and 60 give axStart
                // 20 and axEnd 60.
                int axEnd = -1;
                int x = 0;
                for (i = 0; i < rowList.Count; i++)
                {
                    for (j = 0; j < temGroup[i].Count; j++)
                    {
                        x = (int)temGroup[i][j][0];
                        if (axEnd < 0)
                        {
                            axStart = x;
                        }
                        if (x > axEnd)
                        {
                            axEnd = x;
                        }
                        if (x < axStart)
                        {
                            axStart = x;
                        }
                    }
                }
                // When no selected row has any bin, the method returns here with the chart series
                // already cleared and the grid left as before.
                if (axEnd < 0)
                {
                    return;
                }
                // Columns from 0 are still created even when axStart is higher; those below
                // axStart receive no values and are removed by the pruning pass after the
                // branches.
                for (i = 0; i <= axEnd; i++)
                {
                    colList.Add(i);
                }
                plotData = new object[rowList.Count, 1 + axEnd];
                for (i = 0; i < rowList.Count; i++)
                {
                    for (j = 0; j < temGroup[i].Count; j++)
                    {
                        x = (int)temGroup[i][j][0];
                        if (x < 1 + axEnd)
                        {
                            plotData[i, x] = temGroup[i][j][1];
                        }
                    }
                    // Only the axStart column is zero-filled, and only for rows that have no bin
                    // of their own at that x.
                    if (plotData[i, axStart] == null)
                    {
                        plotData[i, axStart] = 0.0;
                    }
                }
                chartTG.ChartArea.AxisY.Text = "Frequency";
                chartTG.ChartArea.AxisX.Max = axEnd;
                chartTG.ChartArea.AxisX.Min = axStart;
            }
            else if (cboTG_PlotMaster.SelectedIndex == 5)
            {
                // Position 5 takes getQuasiBinTerm when radioTG_PlotTerminal is checked and
                // getQuasiBin otherwise, with the same year and bin-width inputs as position 4.
                chartTG.ChartGroups.Group0.ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
                List<List<double[]>> temGroup = new List<List<double[]>>();
                for (i = 0; i < RunOns.Count; i++)
                {
                    for (j = 0; j < RunOns[i].pops.Count; j++)
                    {
                        label = RunOns[i].name + " " + RunOns[i].pops[j].name;
                        if (chklistTGPopulations.CheckedItems.Contains(label))
                        {
                            rowList.Add(TGlabels[chklistTGPopulations.FindStringExact(label)]);
                            if (radioTG_PlotTerminal.Checked)
                            {
                                temGroup.Add(RunOns[i].pops[j].getQuasiBinTerm(Convert.ToInt16(txtTG_PlotYear.Text), Convert.ToInt16(txtTG_PlotBinWidth.Text)));
                            }
                            else
                            {
                                temGroup.Add(RunOns[i].pops[j].getQuasiBin(Convert.ToInt16(txtTG_PlotYear.Text), Convert.ToInt16(txtTG_PlotBinWidth.Text)));
                            }
                        }
                    }
                    if (RunOns[i].pops.Count > 1)
                    {
                        label = RunOns[i].name + " Metapopulation";
                        if (chklistTGPopulations.CheckedItems.Contains(label))
                        {
                            rowList.Add(TGlabels[chklistTGPopulations.FindStringExact(label)]);
                            if (radioTG_PlotTerminal.Checked)
                            {
                                temGroup.Add(RunOns[i].metapop.getQuasiBinTerm(Convert.ToInt16(txtTG_PlotYear.Text), Convert.ToInt16(txtTG_PlotBinWidth.Text)));
                            }
                            else
                            {
                                temGroup.Add(RunOns[i].metapop.getQuasiBin(Convert.ToInt16(txtTG_PlotYear.Text), Convert.ToInt16(txtTG_PlotBinWidth.Text)));
                            }
                        }
                    }
                }
                axStart = 0;
                int axEnd = -1;
                int x = 0;
                for (i = 0; i < rowList.Count; i++)
                {
                    for (j = 0; j < temGroup[i].Count; j++)
                    {
                        x = (int)temGroup[i][j][0];
                        if (axEnd < 0)
                        {
                            axStart = x;
                        }
                        if (x > axEnd)
                        {
                            axEnd = x;
                        }
                        if (x < axStart)
                        {
                            axStart = x;
                        }
                    }
                }
                if (axEnd < 0)
                {
                    return;
                }
                // The start moves one column left when it can; since no bin lies below the
                // original start, every row then receives a 0.0 there, so a lowest bin at 20 puts
                // a zero at column 19 in each row.
                if (axStart > 0)
                {
                    axStart--;
                }
                for (i = 0; i <= axEnd; i++)
                {
                    colList.Add(i);
                }
                plotData = new object[rowList.Count, 1 + axEnd];
                for (i = 0; i < rowList.Count; i++)
                {
                    for (j = 0; j < temGroup[i].Count; j++)
                    {
                        x = (int)temGroup[i][j][0];
                        if (x < 1 + axEnd)
                        {
                            plotData[i, x] = temGroup[i][j][1];
                        }
                    }
                    if (plotData[i, axStart] == null)
                    {
                        plotData[i, axStart] = 0.0;
                    }
                }
                chartTG.ChartArea.AxisY.Text = "Frequency";
                chartTG.ChartArea.AxisX.Max = axEnd;
                chartTG.ChartArea.AxisX.Min = axStart;
            }
			else
			{
				// The default branch covers every position other than 3, 4 and 5, and resets the
				// range settings so values from a previous mode do not carry over.
				yearLimit = 0;
                startYear = 0;
                axInt = 1;
                // The year-range boxes apply only when the last plot mode is selected; empty text,
                // "0" or "end" in any case mean no upper limit, and other non-numeric text makes
                // Convert.ToInt32 throw.
                if (cboTG_PlotMaster.SelectedIndex == cboTG_PlotMaster.Items.Count - 1)
                {
                    if (txtTG_maxYears != null && txtTG_maxYears.Text != "" && txtTG_maxYears.Text != "0" && txtTG_maxYears.Text.ToLower() != "end")
                    {
                        yearLimit = Convert.ToInt32(txtTG_maxYears.Text);
                        if (yearLimit < 0)
                        {
                            yearLimit = 0;
                        }
                    }
                    // A negative start year is clamped to 0.
                    if (txtTG_startYear != null && txtTG_startYear.Text != "" && txtTG_startYear.Text != "0")
                    {
                        startYear = Convert.ToInt32(txtTG_startYear.Text);
                        if (startYear < 0)
                        {
                            startYear = 0;
                        }
                    }
                    // An interval below 1 is clamped to 1, and 1 keeps every column.
                    if (txtTG_interval != null && txtTG_interval.Text != "" && txtTG_interval.Text != "1")
                    {
                        axInt = Convert.ToInt32(txtTG_interval.Text);
                        if (axInt < 1)
                        {
                            axInt = 1;
                        }
                    }
                }
                chartTG.ChartGroups.Group0.ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
                // Only a Years column choice fills colList and plotData; with any other choice
                // both stay empty or null, so the grid is left with just its two header rows and
                // no series are drawn.
                if (cboTGCols.SelectedItem.ToString() == "Years")
                {
                    for (i = 0; i < RunOns.Count; i++)
                    {
                        // The shared axis covers the longest scenario at the finest census rate
                        // found among the selected scenarios.
                        maxCensus = Math.Max(maxCensus, RunOns[i].nCensus);
                        maxYear = Math.Max(maxYear, RunOns[i].nYears);
                    }
                    // One column per census step, so 100 years at 2 censuses per year gives axLim
                    // 200; yearLimit caps this count of census steps, not a count of years,
                    // whenever maxCensus is above 1.
                    axLim = maxYear * maxCensus;
                    if (yearLimit > 0 && axLim > yearLimit)
                    {
                        axLim = yearLimit;
                    }
                    axStart = startYear;
                    chartTG.ChartArea.AxisX.Max = axLim;
                    chartTG.ChartArea.AxisX.Min = axStart;
                    // Columns before the start or off the interval are kept in the array but
                    // marked null; with start 10, interval 5 and axLim 30, only 10, 15, 20, 25 and
                    // 30 are shown.
                    for (i = 0; i <= axLim; i++)
                    {
                        if (i < axStart || (i - axStart) % axInt != 0)
                        {
                            colList.Add(null);
                        }
                        else
                        {
                            colList.Add(i);
                        }
                    }
                    // Rows are filled only for the Populations row choice; any other choice leaves
                    // rowList empty.
                    if (cboTGRows.SelectedItem.ToString() == "Populations")
                    {
                        //To get population-specific data, list out category-specific row labels
                        for (i = 0; i < RunOns.Count; i++)
                        {
                            for (j = 0; j < RunOns[i].pops.Count; j++)
                            {
                                label = RunOns[i].name + " " + RunOns[i].pops[j].name;
                                if (chklistTGPopulations.CheckedItems.Contains(label))
                                {
                                    rowList.Add(TGlabels[chklistTGPopulations.FindStringExact(label)]);
                                }
                            }
                            if (RunOns[i].pops.Count > 1)
                            {
                                label = RunOns[i].name + " Metapopulation";
                                if (chklistTGPopulations.CheckedItems.Contains(label))
                                {
                                    rowList.Add(TGlabels[chklistTGPopulations.FindStringExact(label)]);
                                }
                            }
                        }
                        // plotData spans the full 0 to axLim range, including hidden columns, so a
                        // census step's column index is the same in every row.
                        plotData = new object[rowList.Count, colList.Count];
                        // Position 0 of cboTG_ErrorBars means no bars, so the bar arrays are
                        // created only for later positions.
                        if (cboTG_ErrorBars.SelectedIndex > 0)
                        {
                            eBarDown = new object[rowList.Count, colList.Count];
                            eBarUp = new object[rowList.Count, colList.Count];
                        }
                        // m is the plotData row being filled; it must advance through scenarios
                        // and populations in the same order and under the same checks that built
                        // rowList, or values land under the wrong label.
                        m = 0;
                        for (i = 0; i < RunOns.Count; i++)
                        {
                            // k is the scene's position among all items of chklistTGScenes, not
                            // among the checked ones, and is what GetPopDataPoint receives.
                            k = chklistTGScenes.Items.IndexOf(RunOns[i].name);
                            // Total census steps for this scenario; the loop below reads steps 0
                            // through census inclusive.
                            int census = RunOns[i].nYears * RunOns[i].nCensus;
                            for (j = 0; j < RunOns[i].pops.Count; j++)
                            {
                                if (chklistTGPopulations.CheckedItems.Contains(RunOns[i].name + " " + RunOns[i].pops[j].name))
                                {
                                    // With a distribution-type error bar the population starts
                                    // this refresh with a fresh, empty rySV list.
                                    if (cboTG_ErrorBars.SelectedItem.ToString().Contains("distribution"))
                                    {
                                        //Make empty lists for the standard vars if we need them for their distribution 
                                        RunOns[i].pops[j].rySV = new List<List<double>>();
                                    }
                                    // A negative data row fills the whole row with zeros instead
                                    // of calling GetPopDataPoint.
                                    int r = GetDataRow(RunOns[i], RunOns[i].pops[j]);
                                    int row = 0;
                                    int c = 0;
                                    // The walk stops at whichever ends first, this scenario's
                                    // census steps or the last column of the shared axis.
                                    while (c <= census && row <= axLim)
                                    {
                                        if (r < 0)
                                        {
                                            plotData[m, row] = 0;
                                        }
                                        else
                                        {
                                            plotData[m, row] = GetPopDataPoint(k, r, cboTGYAxis.SelectedItem.ToString(), cboTGStat.SelectedItem.ToString(), c);
                                            // Bars are computed only where a value was returned,
                                            // so a null point never gets a bar.
                                            if (eBarDown != null && plotData[m, row] != null)
                                            {
                                                if (cboTG_ErrorBars.SelectedItem.ToString().Contains("distribution"))
                                                {
                                                    string sVname = (string)cboTGYAxis.SelectedItem;
                                                    // The file name serves only the FileExists tests
                                                    // below; the population name is appended unless the
                                                    // Y-axis name contains "GS".
                                                    string fileName = VPJ.outpath + VPJ.name + "_" + RunOns[i].name;
                                                    if (!sVname.Contains("GS"))
                                                    {
                                                        fileName = fileName + "_" + RunOns[i].pops[j].name;
                                                    }
                                                    // Mode 0, or the last mode plotting N-all, takes
                                                    // percentiles of N; an error-bar item containing
                                                    // "95" picks the 5th and 95th, any other the 10th
                                                    // and 90th.
                                                    if (cboTG_PlotMaster.SelectedIndex == 0 || (cboTG_PlotMaster.SelectedIndex == cboTG_PlotMaster.Items.Count - 1 && sVname == "N-all"))
                                                    {
                                                        if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                                        {
                                                            eBarDown[m, row] = RunOns[i].pops[j].getNpercentile(0.05, c);
                                                            eBarUp[m, row] = RunOns[i].pops[j].getNpercentile(0.95, c);
                                                        }
                                                        else
                                                        {
                                                            eBarDown[m, row] = RunOns[i].pops[j].getNpercentile(0.10, c);
                                                            eBarUp[m, row] = RunOns[i].pops[j].getNpercentile(0.90, c);
                                                        }
                                                    }
                                                    else if ((cboTG_PlotMaster.SelectedIndex == 1 || (cboTG_PlotMaster.SelectedIndex == cboTG_PlotMaster.Items.Count - 1 && sVname == "GeneDiv")) && NormeVia.FileExists(fileName + ".GD"))
                                                    {
                                                        // Reached in mode 1, or in the last mode plotting
                                                        // GeneDiv, and only if the ".GD" file exists;
                                                        // without that file the chain falls through to the
                                                        // later tests.
                                                        if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                                        {
                                                            eBarDown[m, row] = RunOns[i].pops[j].getGDpercentile(0.05, c);
                                                            eBarUp[m, row] = RunOns[i].pops[j].getGDpercentile(0.95, c);
                                                        }
                                                        else
                                                        {
                                                            eBarDown[m, row] = RunOns[i].pops[j].getGDpercentile(0.10, c);
                                                            eBarUp[m, row] = RunOns[i].pops[j].getGDpercentile(0.90, c);
                                                        }
                                                    }
                                                    else if (cboTG_PlotMaster.SelectedIndex == cboTG_PlotMaster.Items.Count - 1 && cboTGYAxis.SelectedIndex > 11 && NormeVia.FileExists(fileName + "." + sVname))
                                                    {
                                                        // Reached in the last mode when the Y-axis position
                                                        // is above 11 and a file named after the variable
                                                        // exists; the variable name is passed to
                                                        // getSVpercentile.
                                                        if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                                        {
                                                            eBarDown[m, row] = RunOns[i].pops[j].getSVpercentile(sVname, 0.05, c);
                                                            eBarUp[m, row] = RunOns[i].pops[j].getSVpercentile(sVname, 0.95, c);
                                                        }
                                                        else
                                                        {
                                                            eBarDown[m, row] = RunOns[i].pops[j].getSVpercentile(sVname, 0.10, c);
                                                            eBarUp[m, row] = RunOns[i].pops[j].getSVpercentile(sVname, 0.90, c);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Fallback for distribution bars: the standard
                                                        // deviation at this step is turned into a half-width
                                                        // by ConfidenceInterval at 95 or 90 with the run
                                                        // count, and the bar sits symmetrically around the
                                                        // value.
                                                        double deviation = Convert.ToDouble(GetPopDataPoint(k, r, cboTGYAxis.SelectedItem.ToString(), "Standard Deviation", c));
                                                        if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                                        {
                                                            deviation = vortex10lib.stats.ConfidenceInterval(deviation, 95, (double)RunOns[i].nRuns);
                                                        }
                                                        else
                                                        {
                                                            deviation = vortex10lib.stats.ConfidenceInterval(deviation, 90, (double)RunOns[i].nRuns);
                                                        }
                                                        eBarDown[m, row] = Convert.ToDouble(plotData[m, row]) - deviation;
                                                        eBarUp[m, row] = Convert.ToDouble(plotData[m, row]) + deviation;
                                                    }
                                                }
                                                else
                                                {
                                                    // Items that match none of the tests below leave
                                                    // errorValue at 0, which draws bars of zero height
                                                    // at each point.
                                                    double errorValue = 0.0;
                                                    // The SE prefix is tested first, so any item
                                                    // starting with "SE" is treated as a plain standard
                                                    // error even if it also contains "CI".
                                                    if (cboTG_ErrorBars.SelectedItem.ToString().StartsWith("SE"))
                                                    {
                                                        errorValue = Convert.ToDouble(GetPopDataPoint(k, r, cboTGYAxis.SelectedItem.ToString(), "Standard Error", c));
                                                    }
                                                    else if (cboTG_ErrorBars.SelectedItem.ToString() == "SD")
                                                    {
                                                        errorValue = Convert.ToDouble(GetPopDataPoint(k, r, cboTGYAxis.SelectedItem.ToString(), "Standard Deviation", c));
                                                    }
                                                    else if (cboTG_ErrorBars.SelectedItem.ToString().Contains("CI"))
                                                    {
                                                        // CI bars start from the standard error and widen it
                                                        // through ConfidenceInterval at 95 or 90 with the
                                                        // scenario's run count.
                                                        errorValue = Convert.ToDouble(GetPopDataPoint(k, r, cboTGYAxis.SelectedItem.ToString(), "Standard Error", c));
                                                        if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                                        {
                                                            errorValue = vortex10lib.stats.ConfidenceInterval(errorValue, 95, (double)RunOns[i].nRuns);
                                                        }
                                                        else
                                                        {
                                                            errorValue = vortex10lib.stats.ConfidenceInterval(errorValue, 90, (double)RunOns[i].nRuns);
                                                        }
                                                    }
                                                    eBarDown[m, row] = Convert.ToDouble(plotData[m, row]) - errorValue;
                                                    eBarUp[m, row] = Convert.ToDouble(plotData[m, row]) + errorValue;
                                                }
                                            }
                                        }
                                        // A scenario censused less often than the finest one is
                                        // spread over the shared axis: with maxCensus 4 and
                                        // nCensus 2 each step moves two columns, leaving the
                                        // skipped columns null; integer division means maxCensus 3
                                        // with nCensus 2 moves only one column per step.
                                        row = row + 1;
                                        c = c + 1;
                                        if (RunOns[i].nCensus < maxCensus)
                                        {
                                            row = row + (maxCensus / RunOns[i].nCensus) - 1;
                                        }
                                    }
                                    // m advances only for checked populations, matching the rows
                                    // added to rowList.
                                    m = m + 1;
                                }
                            }
                            // The metapopulation row mirrors the population loop and is added
                            // after that scenario's populations, the same place it was added to
                            // rowList.
                            if (RunOns[i].pops.Count > 1 && chklistTGPopulations.CheckedItems.Contains(RunOns[i].name + " Metapopulation"))
                            {

                                int row = 0;
                                int c = 0;
                                // Unlike the population rows, the metapopulation's rySV is reset
                                // whatever error-bar type is selected.
                                RunOns[i].metapop.rySV = new List<List<double>>();
                                int r = GetDataRow(RunOns[i], "Metapopulation");
                                // The same walk as above: values from census step c, columns
                                // spread out when this scenario has fewer censuses per year than
                                // maxCensus.
                                while (c <= census && row <= axLim)
                                {
                                    if (r < 0)
                                    {
                                        plotData[m, row] = 0;
                                    }
                                    else
                                    {
                                        plotData[m, row] = GetPopDataPoint(k, r, cboTGYAxis.SelectedItem.ToString(), cboTGStat.SelectedItem.ToString(), c);
                                        if (eBarDown != null && plotData[m, row] != null)
                                        {
                                            if (cboTG_ErrorBars.SelectedItem.ToString().Contains("distribution"))
                                            {
                                                string sVname = (string)cboTGYAxis.SelectedItem;
                                                string fileName = VPJ.outpath + VPJ.name + "_" + RunOns[i].name;
                                                if (!sVname.Contains("GS"))
                                                {
                                                    fileName = fileName + "_" + RunOns[i].metapop.name;
                                                }
                                                // Here the N percentile case in the last mode is
                                                // chosen by Y-axis position 5, while the population
                                                // loop tests the name "N-all".
                                                if (cboTG_PlotMaster.SelectedIndex == 0 || (cboTG_PlotMaster.SelectedIndex == cboTG_PlotMaster.Items.Count - 1 && cboTGYAxis.SelectedIndex == 5))
                                                {
                                                    if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                                    {
                                                        eBarDown[m, row] = RunOns[i].metapop.getNpercentile(0.05, c);
                                                        eBarUp[m, row] = RunOns[i].metapop.getNpercentile(0.95, c);
                                                    }
                                                    else
                                                    {
                                                        eBarDown[m, row] = RunOns[i].metapop.getNpercentile(0.10, c);
                                                        eBarUp[m, row] = RunOns[i].metapop.getNpercentile(0.90, c);
                                                    }
                                                }
                                                else if ((cboTG_PlotMaster.SelectedIndex == 1 || (cboTG_PlotMaster.SelectedIndex == cboTG_PlotMaster.Items.Count - 1 && sVname == "GeneDiv")) && NormeVia.FileExists(fileName + ".GD"))
                                                {
                                                    if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                                    {
                                                        eBarDown[m, row] = RunOns[i].metapop.getGDpercentile(0.05, c);
                                                        eBarUp[m, row] = RunOns[i].metapop.getGDpercentile(0.95, c);
                                                    }
                                                    else
                                                    {
                                                        eBarDown[m, row] = RunOns[i].metapop.getGDpercentile(0.10, c);
                                                        eBarUp[m, row] = RunOns[i].metapop.getGDpercentile(0.90, c);
                                                    }
                                                }
                                                else if (cboTG_PlotMaster.SelectedIndex == cboTG_PlotMaster.Items.Count - 1 && cboTGYAxis.SelectedIndex > 11 && NormeVia.FileExists(fileName + "." + sVname))
                                                {
                                                    if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                                    {
                                                        eBarDown[m, row] = RunOns[i].metapop.getSVpercentile(sVname, 0.05, c);
                                                        eBarUp[m, row] = RunOns[i].metapop.getSVpercentile(sVname, 0.95, c);
                                                    }
                                                    else
                                                    {
                                                        eBarDown[m, row] = RunOns[i].metapop.getSVpercentile(sVname, 0.10, c);
                                                        eBarUp[m, row] = RunOns[i].metapop.getSVpercentile(sVname, 0.90, c);
                                                    }
                                                }
                                                else
                                                {
                                                    // The metapopulation data row is looked up again by
                                                    // name for each error value; it is the same row held
                                                    // in r.
                                                    double deviation = Convert.ToDouble(GetPopDataPoint(k, GetDataRow(RunOns[i], "Metapopulation"),
                                                                            cboTGYAxis.SelectedItem.ToString(), "Standard Deviation", c));
                                                    if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                                    {
                                                        deviation = vortex10lib.stats.ConfidenceInterval(deviation, 95, (double)RunOns[i].nRuns);
                                                    }
                                                    else
                                                    {
                                                        deviation = vortex10lib.stats.ConfidenceInterval(deviation, 90, (double)RunOns[i].nRuns);
                                                    }
                                                    eBarDown[m, row] = Convert.ToDouble(plotData[m, row]) - deviation;
                                                    eBarUp[m, row] = Convert.ToDouble(plotData[m, row]) + deviation;
                                                }
                                            }
                                            else
                                            {
                                                double errorValue = 0.0;
                                                if (cboTG_ErrorBars.SelectedItem.ToString().StartsWith("SE"))
                                                {
                                                    errorValue = Convert.ToDouble(GetPopDataPoint(k, GetDataRow(RunOns[i], "Metapopulation"),
                                                                           cboTGYAxis.SelectedItem.ToString(), "Standard Error", c));
                                                }
                                                else if (cboTG_ErrorBars.SelectedItem.ToString() == "SD")
                                                {
                                                    errorValue = Convert.ToDouble(GetPopDataPoint(k, GetDataRow(RunOns[i], "Metapopulation"),
                                                                           cboTGYAxis.SelectedItem.ToString(), "Standard Deviation", c));
                                                }
                                                else if (cboTG_ErrorBars.SelectedItem.ToString().Contains("CI"))
                                                {
                                                    errorValue = Convert.ToDouble(GetPopDataPoint(k, GetDataRow(RunOns[i], "Metapopulation"),
                                                                            cboTGYAxis.SelectedItem.ToString(), "Standard Error", c));
                                                    if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                                    {
                                                        errorValue = vortex10lib.stats.ConfidenceInterval(errorValue, 95, (double)RunOns[i].nRuns);
                                                    }
                                                    else
                                                    {
                                                        errorValue = vortex10lib.stats.ConfidenceInterval(errorValue, 90, (double)RunOns[i].nRuns);
                                                    }
                                                }
                                                eBarDown[m, row] = Convert.ToDouble(plotData[m, row]) - errorValue;
                                                eBarUp[m, row] = Convert.ToDouble(plotData[m, row]) + errorValue;
                                            }
                                        }
                                    }
                                    row = row + 1;
                                    c = c + 1;
                                    if (RunOns[i].nCensus < maxCensus)
                                    {
                                        row = row + (maxCensus / RunOns[i].nCensus) - 1;
                                    }
                                }
                                m = m + 1;
                            }
                        }
                    }
                }
                // When the statistic selector is visible the axis title reads as the statistic
                // applied to the variable.
                if (cboTGStat.Visible)
                {
                    chartTG.ChartArea.AxisY.Text = cboTGStat.SelectedItem.ToString() + "(" + cboTGYAxis.SelectedItem.ToString() + ")";
                }
                else
                {
                    chartTG.ChartArea.AxisY.Text = cboTGYAxis.SelectedItem.ToString();
                }
            }
			// Pruning pass: any column that is shown but has no value in any row is marked null,
			// and i counts the columns that remain; when plotData is null every column is dropped.
			i = 0;
            for (j=0; j < colList.Count; j++)
            {
                if (colList[j] != null)
                {
                    bool keepCol = false;
                    for (k = 0; plotData != null && k < plotData.GetLength(0); k++)
                    {
                        if (plotData[k, j] != null)
                        {
                            keepCol = true;
                            break;
                        }
                    }
                    if (keepCol)
                    {
                        i++;
                    }
                    else 
                    {
                        colList[j] = null;
                    }
                }
            }
            // Grid layout: row 0 holds the axis label, row 1 the x values, column 0 the row
            // labels, and one further column for each surviving column.
            fgTG.Rows.Count = rowList.Count + 2;
            fgTG.Rows.Fixed = 2;
            fgTG.Cols.Count = i + 1;
            // If no column survives, the grid keeps its row count but gets no labels or values,
            // and no series are drawn.
            if (i > 0)
            {
                j = 1;
                string axislab = cboTGCols.SelectedItem.ToString();
                // The Years header becomes Census when any selected scenario has more than one
                // census per year.
                if (axislab == "Years")
                {
                    if (maxCensus > 1)
                    {
                        axislab = "Census";
                    }
                    else
                    {
                        axislab = "Year";
                    }
                }
                for (i = 0; i < colList.Count; i++)
                {
                    if (colList[i] != null)
                    {
                        // The header label depends on the mode: Year for position 3, N for
                        // positions 4 and 5, otherwise the column label chosen above.
                        if (cboTG_PlotMaster.SelectedIndex == 3)
                        {
                            fgTG[0, j] = "Year";
                        }
                        else if (cboTG_PlotMaster.SelectedIndex == 4 || cboTG_PlotMaster.SelectedIndex == 5)
                        {
                            fgTG[0, j] = "N";
                        }
                        else
                        {
                            fgTG[0, j] = axislab;
                        }
                        // Row 1 carries the x value of each surviving column; the chart later
                        // takes its X values from this row.
                        fgTG[1, j] = colList[i];
                        j = j + 1;
                    }
                }
                if (cboTG_PlotMaster.SelectedIndex == 3 || cboTG_PlotMaster.SelectedIndex == 4 || cboTG_PlotMaster.SelectedIndex == 5)
                {
                    fgTG[1, 0] = "Population";
                }
                else 
                {
                    fgTG[1, 0] = cboTGRows.SelectedItem.ToString();
                }
                for (i = 0; i < rowList.Count; i++)
                {
                    fgTG[i + 2, 0] = rowList[i];
                    // c walks only the surviving columns, so the grid's columns are packed
                    // together even where plotData has gaps between them.
                    int c = 1;
                    for (k = 0; k < colList.Count; k++)
                    {
                        if (colList[k] != null)
                        {
                            fgTG[i + 2, c] = plotData[i, k];
                            c = c + 1;
                        }
                    }
                }
                fgTG.AutoSizeCols();
                // Row 0 repeats one label across every column and is allowed to merge so it can
                // read as one header.
                fgTG.Rows[0].AllowMerging = true;
                fgTG.Cols[0].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                for (i = 1; i < fgTG.Cols.Count; i++)
                {
                    fgTG.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                    fgTG.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                }
                // The X-axis title is copied from the header of the first data column.
                chartTG.ChartArea.AxisX.Text = fgTG[0, 1].ToString();
                // One Group0 series per data row, in grid order, so series index equals plotData
                // row index, which the error-bar loop relies on for its colours.
                for (i = fgTG.Rows.Fixed; i < fgTG.Rows.Count; i++)
                {
                    C1.Win.C1Chart.ChartDataSeries plot1 = new C1.Win.C1Chart.ChartDataSeries();
                    chartTG.ChartGroups.Group0.ChartData.SeriesList.Add(plot1);
                    plot1.Label = fgTG[i, 0].ToString();
                    plot1.LegendEntry = true;
                    plot1.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
                    plot1.LineStyle.Thickness = 2;
                    // Colours cycle through colorList by modulo, so with 8 colours the ninth row
                    // reuses the first.
                    plot1.LineStyle.Color = colorList[(i - fgTG.Rows.Fixed) % colorList.Count];
                    for (j = 1; j < fgTG.Cols.Count; j++)
                    {
                        // Blank cells are skipped, so a series simply has no point there and its
                        // line runs on from the last value before the gap to the first value after
                        // it.
                        if (fgTG[i, j] != null)
                        {
                            plot1.Y.Add(fgTG[i, j]);
                            plot1.X.Add(fgTG[1, j]);
                        }
                    }
                }
            }
            double eBarMin = 0.0;
            double eBarMax = 0.0;
            // Error bars go into Group1 as HiLoOpenClose series drawn at full width, one per
            // plotData row.
            if (eBarDown != null && eBarDown.GetLength(0) > 0 )
            {
				chartTG.ChartGroups.Group1.ChartType = C1.Win.C1Chart.Chart2DTypeEnum.HiLoOpenClose;
                chartTG.ChartGroups.Group1.HiLoData.FullWidth = true;
                eBarMin = Convert.ToDouble(eBarDown[0, 0]);
                eBarMax = Convert.ToDouble(eBarUp[0, 0]);

                for (i = 0; i <= eBarDown.GetUpperBound(0); i++)
                {
                    C1.Win.C1Chart.ChartDataSeries plot2 = new C1.Win.C1Chart.ChartDataSeries();
                    chartTG.ChartGroups.Group1.ChartData.SeriesList.Add(plot2);
                    // Each bar series takes the colour of the line with the same index, which
                    // exists only if grid columns survived pruning.
                    plot2.LineStyle.Color = chartTG.ChartGroups.Group0.ChartData[i].LineStyle.Color;
                    plot2.LegendEntry = false;
                    for (j = 0; j <= eBarDown.GetUpperBound(1); j++)
                    {
                            // Bars are placed only on columns that pass the same start and
                            // interval rule used for colList, and only where a lower bound was
                            // stored.
                            if (j >= axStart && j <= (maxYear * maxCensus) && (j - axStart) % axInt == 0 && eBarDown[i, j] != null)
                            {
                                plot2.X.Add(j);
                                // The lower bound is stored in Y and Y2 and the upper bound in Y1
                                // and Y3, so each bar spans from one bound to the other.
                                plot2.Y.Add(eBarDown[i, j]);
                                plot2.Y2.Add(eBarDown[i, j]);
                                double tem = Convert.ToDouble(eBarDown[i, j]);
                                if (tem < eBarMin)
                                {
                                    eBarMin = tem;
                                }

                                plot2.Y1.Add(eBarUp[i, j]);
                                plot2.Y3.Add(eBarUp[i, j]);
                                tem = Convert.ToDouble(eBarUp[i, j]);
                                if (tem > eBarMax)
                                {
                                    eBarMax = tem;
                                }
                            }
                    }
                }
                // Both Y axes are fixed to the full span of the bars, so no bar is clipped and the
                // two groups share one scale.
                chartTG.ChartArea.AxisY.Max = eBarMax; 
                chartTG.ChartArea.AxisY2.Max = eBarMax;
                chartTG.ChartArea.AxisY.Min = eBarMin;
                chartTG.ChartArea.AxisY2.Min = eBarMin;
            }
            else
            {
                // Without bars the chart picks its own Y range.
                chartTG.ChartArea.AxisY.AutoMax = true;
                chartTG.ChartArea.AxisY.AutoMin = true;
            }
            // Per-variable Y limits are applied after the bar range and so override it: gene
            // diversity is capped at 1.0, with the minimum from the bars or automatic, and never
            // below zero.
            if (cboTG_PlotMaster.SelectedIndex == 1 || (cboTG_PlotMaster.SelectedIndex == 6 && (cboTGStat.SelectedItem.ToString() == "Mean" && cboTGYAxis.SelectedItem.ToString() == "GeneDiv")))
            {
                chartTG.ChartArea.AxisY.Max = 1.0;
                if (eBarDown == null)
                {
                    chartTG.ChartArea.AxisY.AutoMin = true;
                }
                else
                {
                    chartTG.ChartArea.AxisY.Min = eBarMin;
                    chartTG.ChartArea.AxisY2.Max = 1.0;
                    chartTG.ChartArea.AxisY2.Min = eBarMin;
                }
                if (chartTG.ChartArea.AxisY.Min < 0.0)
                {
                    chartTG.ChartArea.AxisY.Min = 0.0;
                }
                if (chartTG.ChartArea.AxisY2.Min < 0.0)
                {
                    chartTG.ChartArea.AxisY2.Min = 0.0;
                }
            }
            else if (cboTG_PlotMaster.SelectedIndex == 0 || (cboTG_PlotMaster.SelectedIndex == 6 && (cboTGStat.SelectedItem.ToString() == "Mean" && cboTGYAxis.SelectedItem.ToString() == "N-all")))
            {
                // Population sizes are plotted from zero on both Y axes.
                chartTG.ChartArea.AxisY.Min = 0.0;
                chartTG.ChartArea.AxisY2.Min = 0.0;
            }
            else if (cboTG_PlotMaster.SelectedIndex == 0 || (cboTG_PlotMaster.SelectedIndex == 6 && (cboTGStat.SelectedItem.ToString() == "Mean" && cboTGYAxis.SelectedItem.ToString() == "N-extant")))
            {
                // Position 0 is already handled by the branch above, so this branch is reached
                // only for the Mean of N-extant in mode 6.
                chartTG.ChartArea.AxisY.Min = 0.0;
                chartTG.ChartArea.AxisY2.Min = 0.0;
            }
            else if (cboTG_PlotMaster.SelectedIndex == 2 || (cboTG_PlotMaster.SelectedIndex == 6 && (cboTGStat.SelectedItem.ToString() == "Mean" && cboTGYAxis.SelectedItem.ToString() == "P[survive]")))
            {
                // Survival probability runs from 0 to 1.01, leaving a little room above a value of
                // 1.
                chartTG.ChartArea.AxisY.Max = 1.01;
                chartTG.ChartArea.AxisY2.Max = 1.01;
                chartTG.ChartArea.AxisY.Min = 0.0;
                chartTG.ChartArea.AxisY2.Min = 0.0;
            }
            // Major and minor Y ticks are always left to the chart; Y2 ticks are set only when
            // bars exist.
            chartTG.ChartArea.AxisY.AutoMajor = true;
            chartTG.ChartArea.AxisY.AutoMinor = true;
            if (eBarDown != null)
            {
                chartTG.ChartArea.AxisY2.AutoMajor = true;
                chartTG.ChartArea.AxisY2.AutoMinor = true;
            }
            chartTG.ChartArea.AxisX.ValueLabels.Clear();
            // X labels show the numeric values themselves, with any value labels from a previous
            // refresh removed.
            chartTG.ChartArea.AxisX.AnnoMethod = C1.Win.C1Chart.AnnotationMethodEnum.Values;
            chartTG.ChartArea.AxisX.AutoMajor = true;
            chartTG.ChartArea.AxisX.TickMinor = C1.Win.C1Chart.TickMarksEnum.Outside;
            chartTG.ChartArea.AxisX.AutoMinor = true;
            // A custom interval replaces automatic X ticks with the spacing left in majorTickInt
            // and minorTickInt once calcTicks has run for the start, limit and interval; a minor
            // spacing of 0 turns minor ticks off.
            if (axInt > 1)
            {
                calcTicks(axStart, axLim, axInt);
                chartTG.ChartArea.AxisX.AutoMajor = false;
                chartTG.ChartArea.AxisX.UnitMajor = majorTickInt;
                if (minorTickInt == 0)
                {
                    chartTG.ChartArea.AxisX.TickMinor = C1.Win.C1Chart.TickMarksEnum.None;
                }
                else
                {
                    chartTG.ChartArea.AxisX.AutoMinor = false;
                    chartTG.ChartArea.AxisX.UnitMinor = minorTickInt;
                }
            }
        }

    }
}
