using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1Chart;
using vortex10lib;
using System.Xml.XPath;
using System.Drawing;
using System.Drawing.Printing;

namespace Vortex10
    {
    public partial class frmMain : System.Windows.Forms.Form
        {
#if false // older copy of UpdateTableAndPlot; the fuller one in frmMain.TableAndPlot.cs is built
        /// <summary> Resize the Trajectory Graphs Tab plot and data grid.
        /// </summary>
        private void UpdateTableAndPlot()
            {
            // While holdPlotUpdate is set, callers are changing several controls in a row, and
            // redrawing after each change would waste work or read a half-updated selection.
            if (holdPlotUpdate) return;
            // With no scenario checked or any selector unset there is nothing to show, so only the
            // data rows are emptied and the chart keeps its previous series.
            if (chklistTGScenes.CheckedItems.Count == 0  ||  cboTGCols.SelectedIndex < 0 
                || cboTGRows.SelectedIndex < 0  ||  cboTGStat.SelectedIndex < 0  ||  cboTGYAxis.SelectedIndex < 0)
                {
                fgTG.Rows.Count = 0;                
                return;
                }
            // Both groups are cleared before rebuilding: Group0 holds the trajectory lines and
            // Group1 the error bars, and new series are appended below.
            chartTG.ChartGroups.Group0.ChartData.SeriesList.Clear();
            chartTG.ChartGroups.Group1.ChartData.SeriesList.Clear();
            chartTG.Legend.Visible = showLegend;

            // xvar is the grid row being filled, k the grid column, and n the data index inside
            // one scenario.
            int i, j, k, n, xvar;
            // The x-axis value of each column in the data grid.
            List<object> gridX = new List<object>();
            // The y-axis label of each row in the data grid.
            List<string> rowLbl = new List<string>();
            // Row values in the data grid = y-axis
            object[,] gridY = null;
            // gridLB and gridUB stay null unless error bars are requested, and the rest of the
            // method uses that null to mean "no error bars".
            object[,] gridLB = null;
            object[,] gridUB = null;

            int maxYear = 0;
            int maxCensus = 0;
            int maxx = 0;

            int minyear = 0;
            int minx = 0;
            // These defaults (no cap, start at 0, every column) apply to every plot type except
            // the custom theme, which may override them below.
            int stepper = 1;
            int maxYrCensus = 100;
            List<Scenario> selScenes = new List<Scenario>();
            for (i = 0; i < chklistTGScenes.CheckedItems.Count; i++)
                {
                // Scenarios are looked up by the text shown in the checked list, so that text must
                // match a scenario name exactly.
                selScenes.Add(VPJ.getScene(chklistTGScenes.CheckedItems[i].ToString()));
                }
            string lbl = "";

            if (cboTG_PlotMaster.SelectedIndex == 3)    // Time to extinction distributions   
                {
                chartTG.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
                // Each entry is one checked population's distribution, a list of (x, frequency)
                // pairs, kept in the same order as rowLbl.
                List<List<double[]>> freqs = new  List<List<double[]>>();
                for (i = 0; i < selScenes.Count; i++)
                    {
                    for (j = 0; j < selScenes[i].pops.Count; j++)
                        {
                        lbl = selScenes[i].name + " " + selScenes[i].pops[j].name;
                        if (chklistTGPopulations.CheckedItems.Contains(lbl)) 
                            {
                            // TGlabels is indexed by the item's position in the full population
                            // list, not in the checked list, so both lists must keep the same
                            // order.
                            rowLbl.Add(TGlabels[chklistTGPopulations.FindStringExact(lbl)]);
                            // Convert.ToInt16 throws on empty or non-numeric text and on values
                            // above 32767, so the bin width box must hold a valid number.
                            freqs.Add(selScenes[i].pops[j].getTEbinDist(System.Convert.ToInt16(txtTG_PlotBinWidth.Text)));
                            }
                        }
                    // The metapopulation row exists only when a scenario has more than one
                    // population, matching how the checked list is built.
                    if (selScenes[i].pops.Count > 1)
                        {
                        lbl = selScenes[i].name + " Metapopulation";
                        if (chklistTGPopulations.CheckedItems.Contains(lbl))
                            {
                            rowLbl.Add(TGlabels[chklistTGPopulations.FindStringExact(lbl)]);
                            freqs.Add(selScenes[i].metapop.getTEbinDist(System.Convert.ToInt16(txtTG_PlotBinWidth.Text)));
                            }
                        }
                    }
                int mina = 0;
                // selScenes cannot be empty here because the check above returned when no scenario
                // was checked.
                int maxa = selScenes[0].nYears;
                for (i = 1; i<selScenes.Count; i++)
                    {
                    if (selScenes[i].nYears > maxa) maxa = selScenes[i].nYears;
                    }
                int xLoc = 0;
                // One column per year from 0 to the longest run; for example nYears 100 gives 101
                // columns.
                for (i = 0; i <= maxa; i++)
                    gridX.Add(i);
                gridY = new object[rowLbl.Count, 1 + maxa];
                for (i = 0; i < rowLbl.Count; i++)
                    {
                    for (j = 0; j < freqs[i].Count; j++)
                        {
                        xLoc = (int)freqs[i][j][0];
                        // Bins at or past maxa + 1 have no column and are dropped; bins never
                        // reported stay null and are pruned later.
                        if (xLoc < 1 + maxa) gridY[i, xLoc] = freqs[i][j][1];
                        }
                    // Forcing a zero in the first column gives every row a value there, so no
                    // series starts partway along the axis.
                    if (gridY[i,mina] == null) gridY[i,mina] = 0.0;
                    }
                chartTG.ChartArea.AxisY.Text = "Frequency";
                chartTG.ChartArea.AxisX.Max = maxa;
                chartTG.ChartArea.AxisX.Min = mina;
                } // End plot T/E distribution
            else if (cboTG_PlotMaster.SelectedIndex == 4)    // Population size distributions
                {
                chartTG.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
                List<List<double[]>> nums = new  List<List<double[]>>();
                for (i = 0; i < selScenes.Count; i++)
                    {
                    for (j = 0; j < selScenes[i].pops.Count; j++)
                        {
                        lbl = selScenes[i].name + " " + selScenes[i].pops[j].name;
                        if (chklistTGPopulations.CheckedItems.Contains(lbl)) 
                            {
                            rowLbl.Add(TGlabels[chklistTGPopulations.FindStringExact(lbl)]);
                            nums.Add(selScenes[i].pops[j].getNbinDist(System.Convert.ToInt16(txtTG_PlotYear.Text), System.Convert.ToInt16(txtTG_PlotBinWidth.Text)));
                            }
                        }
                    if (selScenes[i].pops.Count > 1)
                        {
                        lbl = selScenes[i].name + " Metapopulation";
                        if (chklistTGPopulations.CheckedItems.Contains(lbl))
                            {
                            rowLbl.Add(TGlabels[chklistTGPopulations.FindStringExact(lbl)]);
                            nums.Add(selScenes[i].metapop.getNbinDist(System.Convert.ToInt16(txtTG_PlotYear.Text), System.Convert.ToInt16(txtTG_PlotBinWidth.Text)));
                            }
                        }
                    }
                // minn and maxb become the smallest and largest bin positions over all rows; maxb
                // stays -1 only if no row has any bin.
                int minn = 0;
                int maxb = -1;
                int xLoc = 0;
                for (i = 0; i < rowLbl.Count; i++)
                    {
                    for (j = 0; j < nums[i].Count; j++)
                        {
                        xLoc = (int)nums[i][j][0];
                        // The first bin seen sets minn, because maxb is still negative only before
                        // the first data point.
                        if (maxb < 0) minn = xLoc;
                        if (xLoc > maxb) maxb = xLoc;
                        if (xLoc < minn) minn = xLoc;
                        }
                    }
                // With no bins in any row the method returns here, before the grid and chart are
                // rebuilt.
                if (maxb < 0)
                    return;
                for (i = 0; i <= maxb; i++)
                    gridX.Add(i);
                // Columns run from 0, not from minn, so a bin's x value can be used directly as
                // its column index.
                gridY = new object[rowLbl.Count, 1 + maxb];
                for (i = 0; i < rowLbl.Count; i++)
                    {
                    for (j = 0; j < nums[i].Count; j++)
                        {
                        xLoc = (int)nums[i][j][0];
                        if (xLoc < 1 + maxb) gridY[i, xLoc] = nums[i][j][1];
                        }
                    // Filling a zero at the lowest occupied bin makes each row start at the same x
                    // as the others.
                    if (gridY[i,minn] == null) gridY[i,minn] = 0.0;
                    }
                chartTG.ChartArea.AxisY.Text = "Frequency";
                chartTG.ChartArea.AxisX.Max = maxb;
                chartTG.ChartArea.AxisX.Min = minn;
                }    // End plot N distribution
            else if (cboTG_PlotMaster.SelectedIndex == 5)    // Quasi-extinction frequencies
                {
                chartTG.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
                List<List<double[]>> nums = new  List<List<double[]>>();
                for (i = 0; i < selScenes.Count; i++)
                    {
                    for (j = 0; j < selScenes[i].pops.Count; j++)
                        {
                        lbl = selScenes[i].name + " " + selScenes[i].pops[j].name;
                        if (chklistTGPopulations.CheckedItems.Contains(lbl)) 
                            {
                            rowLbl.Add(TGlabels[chklistTGPopulations.FindStringExact(lbl)]);
                            // Terminal mode uses getQuasiBinTerm and the other mode uses
                            // getQuasiBin; both take the same year and bin-width inputs.
                            if (radioTG_PlotTerminal.Checked)
                                nums.Add(selScenes[i].pops[j].getQuasiBinTerm(System.Convert.ToInt16(txtTG_PlotYear.Text), System.Convert.ToInt16(txtTG_PlotBinWidth.Text)));
                            else
                                nums.Add(selScenes[i].pops[j].getQuasiBin(System.Convert.ToInt16(txtTG_PlotYear.Text), System.Convert.ToInt16(txtTG_PlotBinWidth.Text)));
                            }
                        }
                    if (selScenes[i].pops.Count > 1)
                        {
                        lbl = selScenes[i].name + " Metapopulation";
                        if (chklistTGPopulations.CheckedItems.Contains(lbl))
                            {
                            rowLbl.Add(TGlabels[chklistTGPopulations.FindStringExact(lbl)]);
                            if (radioTG_PlotTerminal.Checked)
                                nums.Add(selScenes[i].metapop.getQuasiBinTerm(System.Convert.ToInt16(txtTG_PlotYear.Text), System.Convert.ToInt16(txtTG_PlotBinWidth.Text)));
                            else
                                nums.Add(selScenes[i].metapop.getQuasiBin(System.Convert.ToInt16(txtTG_PlotYear.Text), System.Convert.ToInt16(txtTG_PlotBinWidth.Text)));
                            }
                        }
                    }
                int minn = 0;
                int maxb = -1;
                int xLoc = 0;
                for (i = 0; i < rowLbl.Count; i++)
                    {
                    for (j = 0; j < nums[i].Count; j++)
                        {
                        xLoc = (int)nums[i][j][0];
                        if (maxb < 0) minn = xLoc;
                        if (xLoc > maxb) maxb = xLoc;
                        if (xLoc < minn) minn = xLoc;
                        }
                    }
                if (maxb < 0)
                    return;
                // The axis starts one bin below the lowest occupied bin, unless that bin is
                // already 0; for example bins at 3..9 give an axis from 2.
                if (minn > 0) minn--;
                for (i = 0; i <= maxb; i++)
                    gridX.Add(i);
                gridY = new object[rowLbl.Count, 1 + maxb];
                for (i = 0; i < rowLbl.Count; i++)
                    {
                    for (j = 0; j < nums[i].Count; j++)
                        {
                        xLoc = (int)nums[i][j][0];
                        if (xLoc < 1 + maxb) gridY[i, xLoc] = nums[i][j][1];
                        }
                    // Because minn may have moved down one bin, this zero may sit one column
                    // before the first real value and start the line at zero.
                    if (gridY[i,minn] == null) gridY[i,minn] = 0.0;
                    }
                chartTG.ChartArea.AxisY.Text = "Frequency";
                chartTG.ChartArea.AxisX.Max = maxb;
                chartTG.ChartArea.AxisX.Min = minn;
                }    // End plot quasi extinction distribution
            else
                {   //normal variable plot
                maxx = 0;
                minyear = 0;
                stepper = 1;
                // The custom theme is always the last Plot Master entry, and only it reads the
                // x-axis limit, start and interval boxes.
                if (cboTG_PlotMaster.SelectedIndex == cboTG_PlotMaster.Items.Count - 1)
                    { // custom themes are at the end of Plot Master
                    //impose thresholds on the x-axis, if any
                    if (txtTG_maxYears != null  &&  txtTG_maxYears.Text != ""  &&  txtTG_maxYears.Text != "0"  && txtTG_maxYears.Text.ToLower() != "end")
                        {
                        // Convert.ToInt32 throws on non-numeric text; negative entries are clamped
                        // to 0 after parsing.
                        maxx = System.Convert.ToInt32(txtTG_maxYears.Text);
                        if (maxx < 0) maxx = 0;
                        }
                    if (txtTG_startYear != null  &&  txtTG_startYear.Text != ""  &&  txtTG_startYear.Text != "0")
                        {
                        minyear = System.Convert.ToInt32(txtTG_startYear.Text);
                        if (minyear < 0) minyear = 0;
                        }
                    // An interval of 1 is the default, so parsing is skipped for it; values below
                    // 1 are clamped to 1 so the modulo below never divides by zero.
                    if (txtTG_interval != null  &&  txtTG_interval.Text != ""  &&  txtTG_interval.Text != "1")
                        {
                        stepper = System.Convert.ToInt32(txtTG_interval.Text);
                        if (stepper < 1) stepper = 1;
                        }
                    }
                chartTG.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
                // Trajectories are filled only when columns are years; with any other column
                // choice gridY stays null.
                if (cboTGCols.SelectedItem.ToString() == "Years")
                    {
                    for (i = 0; i < selScenes.Count; i++)
                        {
                        maxYear = Math.Max(maxYear,selScenes[i].nYears);
                        maxCensus = Math.Max(maxCensus, selScenes[i].nCensus);
                        }
                    // The grid has one column per census point of the longest and densest
                    // scenario; for example 100 years with 2 censuses gives 200.
                    maxYrCensus = maxYear * maxCensus;

                    // A positive maxx caps the axis; for example maxx 50 with 200 census points
                    // keeps columns 0..50.
                    if (maxx > 0  &&  maxYrCensus > maxx) maxYrCensus = maxx;
                    minx = minyear;
                    chartTG.ChartArea.AxisX.Max = maxYrCensus;
                    chartTG.ChartArea.AxisX.Min = minx;
                    for (i = 0; i <= maxYrCensus; i++)
                        {
                        // Columns before the start or off the interval get a null x and are
                        // dropped later; for example start 10 and interval 5 keep 10, 15, 20 and
                        // so on.
                        if (i < minx  ||  (i - minx) % stepper != 0)
                            gridX.Add(null);
                        else
                            gridX.Add(i);
                        }
                    if (cboTGRows.SelectedItem.ToString() == "Populations")
                        {
                        for (i = 0; i < selScenes.Count; i++)
                            {
                            for (j = 0; j < selScenes[i].pops.Count; j++)
                                {
                                lbl = selScenes[i].name + " " + selScenes[i].pops[j].name;
                                if (chklistTGPopulations.CheckedItems.Contains(lbl)) 
                                    {
                                    // Normal selection of a population.
                                    rowLbl.Add(TGlabels[chklistTGPopulations.FindStringExact(lbl)]);
                                    }
                                }
                            if (selScenes[i].pops.Count > 1)
                                {
                                lbl = selScenes[i].name + " Metapopulation";
                                if (chklistTGPopulations.CheckedItems.Contains(lbl)) 
                                    {
                                    // Normal selection of a population.
                                    rowLbl.Add(TGlabels[chklistTGPopulations.FindStringExact(lbl)]);
                                    }
                                }
                            }
                        // gridY has exactly one column per gridX entry, so column k in both refers
                        // to the same x.
                        gridY = new object[rowLbl.Count, gridX.Count];
                        // Index 0 of the error bar list means no error bars; any other choice
                        // allocates bound arrays the same size as gridY.
                        if (cboTG_ErrorBars.SelectedIndex > 0)
                            { // Value of error bars not zero
                            gridLB = new object[rowLbl.Count, gridX.Count];
                            gridUB = new object[rowLbl.Count, gridX.Count];
                            }
                        // The fill below must visit populations in the same order used to build
                        // rowLbl, so row xvar lines up with its label.
                        xvar = 0;
                        for (i = 0; i < selScenes.Count; i++)
                            {
                            // indx is the scenario's position in the full scenario list, not among
                            // the checked ones.
                            int indx = chklistTGScenes.Items.IndexOf(selScenes[i].name);
                            // rowlimit is the last data index this scenario holds; shorter
                            // scenarios stop early and leave their later columns null.
                            int rowlimit = selScenes[i].nYears * selScenes[i].nCensus;
                            for (j = 0; j < selScenes[i].pops.Count; j++)
                                {
                                if (chklistTGPopulations.CheckedItems.Contains(selScenes[i].name + " " + selScenes[i].pops[j].name)) 
                                    {
                                    // A negative row means no data row was found, and that
                                    // population is drawn as zeros.
                                    int poprow = GetDataRow(selScenes[i], selScenes[i].pops[j]);
                                    k = 0;
                                    n = 0;
                                    // The loop ends at whichever comes first, the scenario's own
                                    // data or the last grid column.
                                    while (n <= rowlimit && k <= maxYrCensus)
                                        {
                                        if (poprow < 0)
                                            gridY[xvar,k] = 0;
                                        else
                                            {
                                            // A null result leaves the cell empty; empty cells get
                                            // no error bar and are skipped when plotting.
                                            gridY[xvar, k] = GetPopDataPoint(indx, poprow, cboTGYAxis.SelectedItem.ToString(), cboTGStat.SelectedItem.ToString(), n);
                                            if (gridLB != null  &&  gridY[xvar,k] != null)
                                                {
                                                double errbarwidth = 0;
                                                // SE and SD use the standard error or deviation
                                                // directly as the half-width of the bar.
                                                if (cboTG_ErrorBars.SelectedItem.ToString().StartsWith("SE"))
                                                    errbarwidth = Convert.ToDouble(GetPopDataPoint(indx, poprow, cboTGYAxis.SelectedItem.ToString(), "Standard Error", n));
                                                else if (cboTG_ErrorBars.SelectedItem.ToString() == "SD")
                                                    errbarwidth = Convert.ToDouble(GetPopDataPoint(indx, poprow, cboTGYAxis.SelectedItem.ToString(), "Standard Deviation", n));
                                                else if (cboTG_ErrorBars.SelectedItem.ToString().Contains("CI"))
                                                    {
                                                    // CI widths come from the standard error and the run
                                                    // count; distribution widths come from the standard
                                                    // deviation.
                                                    errbarwidth = Convert.ToDouble(GetPopDataPoint(indx, poprow, cboTGYAxis.SelectedItem.ToString(), "Standard Error", n));
                                                    if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                                        errbarwidth = stats.ConfidenceInterval(errbarwidth,95, (double)selScenes[i].nRuns);
                                                    else errbarwidth = stats.ConfidenceInterval(errbarwidth,90, (double)selScenes[i].nRuns);
                                                    }
                                                else if (cboTG_ErrorBars.SelectedItem.ToString().Contains("distribution"))
                                                    {
                                                    errbarwidth = Convert.ToDouble(GetPopDataPoint(indx, poprow, cboTGYAxis.SelectedItem.ToString(), "Standard Deviation", n));
                                                    if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                                        errbarwidth = stats.ConfidenceInterval(errbarwidth,95, (double)selScenes[i].nRuns);
                                                    else errbarwidth = stats.ConfidenceInterval(errbarwidth,90, (double)selScenes[i].nRuns);
                                                    }    
                                                // Bars are symmetric: the value minus and plus the
                                                // same width.
                                                gridLB[xvar,k] = Convert.ToDouble(gridY[xvar,k]) - errbarwidth;
                                                gridUB[xvar,k] = Convert.ToDouble(gridY[xvar,k]) + errbarwidth;
                                                }
                                            }
                                        n++;
                                        k++;
                                        // A scenario with fewer censuses per year than the densest
                                        // one skips grid columns to stay aligned in time; for
                                        // example with maxCensus 2 and nCensus 1, k goes 0, 2, 4
                                        // while n goes 0, 1, 2.
                                        if (selScenes[i].nCensus > 0  &&  selScenes[i].nCensus < maxCensus)  k+=(maxCensus / selScenes[i].nCensus) - 1;
                                        }
                                    // xvar advances only for checked populations, keeping rows in
                                    // step with rowLbl.
                                    xvar++;
                                    }
                                }
                            // The metapopulation row comes after the scenario's own populations,
                            // the same order used when building rowLbl.
                            if ((selScenes[i].pops.Count) > 1 && chklistTGPopulations.CheckedItems.Contains(selScenes[i].name + " Metapopulation")) 
                                {
                                k = 0;
                                n = 0;
                                int metarow = GetDataRow(selScenes[i], "Metapopulation");
                                while (n <= rowlimit && k <= maxYrCensus)
                                    {
                                    if (metarow < 0)
                                        gridY[xvar,k] = 0;
                                    else
                                        {
                                        gridY[xvar, k] = GetPopDataPoint(indx, metarow, cboTGYAxis.SelectedItem.ToString(), cboTGStat.SelectedItem.ToString(), n);
                                        if (gridLB != null  &&  gridY[xvar,k] != null)
                                            {   
                                            double errbarwidth = 0;
                                            if (cboTG_ErrorBars.SelectedItem.ToString().StartsWith("SE"))
                                                errbarwidth = Convert.ToDouble(GetPopDataPoint(indx, GetDataRow(selScenes[i], "Metapopulation"), cboTGYAxis.SelectedItem.ToString(), "Standard Error", n));
                                            else if (cboTG_ErrorBars.SelectedItem.ToString() == "SD")
                                                errbarwidth = Convert.ToDouble(GetPopDataPoint(indx, GetDataRow(selScenes[i], "Metapopulation"), cboTGYAxis.SelectedItem.ToString(), "Standard Deviation", n));
                                            else if (cboTG_ErrorBars.SelectedItem.ToString().Contains("CI"))
                                                {
                                                errbarwidth = Convert.ToDouble(GetPopDataPoint(indx, GetDataRow(selScenes[i], "Metapopulation"), cboTGYAxis.SelectedItem.ToString(), "Standard Error", n));
                                                if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                                    errbarwidth = stats.ConfidenceInterval(errbarwidth,95, (double)selScenes[i].nRuns);
                                                else errbarwidth = stats.ConfidenceInterval(errbarwidth,90, (double)selScenes[i].nRuns);
                                                }
                                            else if (cboTG_ErrorBars.SelectedItem.ToString().Contains("distribution"))
                                                {
                                                errbarwidth = Convert.ToDouble(GetPopDataPoint(indx, GetDataRow(selScenes[i], "Metapopulation"), cboTGYAxis.SelectedItem.ToString(), "Standard Deviation", n));
                                                if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                                    errbarwidth = stats.ConfidenceInterval(errbarwidth,95, (double)selScenes[i].nRuns);
                                                else errbarwidth = stats.ConfidenceInterval(errbarwidth,90,(double)selScenes[i].nRuns);
                                                }    
                                            gridLB[xvar, k] = Convert.ToDouble(gridY[xvar, k]) - errbarwidth;
                                            gridUB[xvar, k] = Convert.ToDouble(gridY[xvar, k]) + errbarwidth;
                                            }
                                        }
                                    k++;
                                    n++;
                                    // The metapopulation uses the same column skipping as the
                                    // single populations so all rows share one time axis.
                                    if (selScenes[i].nCensus > 0  &&  selScenes[i].nCensus < maxCensus) k+=(maxCensus / selScenes[i].nCensus) - 1;
                                    }
                                xvar++;
                                }
                            }
                        }
                    }
                // When the statistic box is hidden the variable name alone labels the axis.
                if (cboTGStat.Visible)
                    chartTG.ChartArea.AxisY.Text = cboTGStat.SelectedItem.ToString() + "(" + cboTGYAxis.SelectedItem.ToString() + ")";
                else
                    chartTG.ChartArea.AxisY.Text = cboTGYAxis.SelectedItem.ToString();
                }       // end normal variable plot

            // Clean up x-values: get rid of x with no y values.
            int x = 0;
            // Only columns with at least one non-null value in some row are kept; x counts how
            // many survive.
            for (j = 0; j < gridX.Count; j++) 
                {
                if (gridX[j] != null)
                    {
                    bool keep = false;
                    for (i = 0; gridY != null  &&  i < gridY.GetLength(0); i++)
                        {
                        if (gridY[i, j] != null)
                            {
                            keep = true;
                            break;
                            }
                        }
                    if (keep)
                        x++;
                    else
                        gridX[j] = null;
                    }
                }
            // Two fixed rows hold the header label and the x value, and the data rows follow them.
            fgTG.Rows.Count = rowLbl.Count + 2;
            fgTG.Rows.Fixed = 2;
            // Column 0 holds the row labels, so there are x data columns after it.
            fgTG.Cols.Count = x + 1;
            if (x > 0)
                {
                int c= 1;
                string label = cboTGCols.SelectedItem.ToString();
                // With more than one census per year each column is a census rather than a year.
                if (label == "Years")
                    {
                    if (maxCensus > 1)
                        label = "Census";
                    else
                        label = "Year";
                    }
                for (i = 0; i < gridX.Count; i++) 
                    {
                    if (gridX[i] != null)
                        {
                        if (cboTG_PlotMaster.SelectedIndex == 3)        // Time to extinction distributions
                            fgTG[0, c] = "Year";
                        else if (cboTG_PlotMaster.SelectedIndex == 4  ||  cboTG_PlotMaster.SelectedIndex == 5) // population size or quasi-extinct distributions
                            fgTG[0, c] = "N";
                        else
                            fgTG[0, c] = label;
                        // Row 1 keeps the x values, which the chart series read back below.
                        fgTG[1, c] = gridX[i];
                        c++;
                        }
                    }
                if (cboTG_PlotMaster.SelectedIndex == 3  ||  cboTG_PlotMaster.SelectedIndex == 4  ||  cboTG_PlotMaster.SelectedIndex == 5)
                    fgTG[1, 0] = "Population";
                else
                    fgTG[1, 0] = cboTGRows.SelectedItem.ToString();
                for (i = 0; i < rowLbl.Count; i++)
                    {
                    fgTG[i + 2, 0] = rowLbl[i];
                    int dataCol = 1;
                    for (j = 0; j < gridX.Count; j++)
                        {
                        if (gridX[j] != null)
                            fgTG[i + 2, dataCol++] = gridY[i,j];
                        }
                    }
                fgTG.AutoSizeCols();
                fgTG.Rows[0].AllowMerging = true;
                // Left-align the row labels.
                fgTG.Cols[0].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                // Center the numbers.
                for (i = 1; i < fgTG.Cols.Count; i++)
                    {
                    fgTG.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                    fgTG.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                    }
                // set the X axis label
                chartTG.ChartArea.AxisX.Text = fgTG[0, 1].ToString();
                // Chart series are built from the grid, not from gridY, so series order follows
                // grid row order.
                for (i = fgTG.Rows.Fixed; i < fgTG.Rows.Count; i++)
                    {
                    ChartDataSeries cds = new ChartDataSeries(); 
                    chartTG.ChartGroups.Group0.ChartData.SeriesList.Add(cds); 
                    cds.Label = fgTG[i, 0].ToString();
                    cds.LegendEntry = true;
                    cds.SymbolStyle.Shape = SymbolShapeEnum.None;
                    cds.LineStyle.Thickness = 2;
                    // Colors repeat once there are more series than colors.
                    cds.LineStyle.Color = colorList[(i - fgTG.Rows.Fixed) % colorList.Count];	
                    for (j = 1; j < fgTG.Cols.Count; j++) 
                        {
                        // Null cells are skipped, so a series can have gaps in its x values.
                        if (fgTG[i, j] != null)
                            { 
                            cds.Y.Add(fgTG[i, j]); 
                            cds.X.Add(fgTG[1, j]); 
                            } 
                        } 
                    }
                } // end if at least one data point to plot
            double minConf = 0;
            double maxConf = 0;
            if (gridLB != null  &&  gridLB.GetLength(0) > 0) //Error bars are plotted
                {
                chartTG.ChartGroups.Group1.ChartType = Chart2DTypeEnum.HiLoOpenClose;
                chartTG.ChartGroups.Group1.HiLoData.FullWidth = true;
                minConf = Convert.ToDouble(gridLB[0, 0]);
                maxConf = Convert.ToDouble(gridUB[0, 0]);
                for (i = 0; i <= gridLB.GetUpperBound(0); i++) 
                    { 
                    ChartDataSeries errBars = new ChartDataSeries(); 
                    chartTG.ChartGroups.Group1.ChartData.SeriesList.Add(errBars);
                    // Error bar series i takes the color of trajectory series i, which relies on
                    // both being built in the same row order.
                    errBars.LineStyle.Color = chartTG.ChartGroups.Group0.ChartData[i].LineStyle.Color;
                    errBars.LegendEntry = false;
                    for (j = 0; j <= gridLB.GetUpperBound(1); j++) 
                        {
                        // The same start and interval filter as the grid columns applies here, so
                        // bars appear only at shown x values.
                        if (j >= minyear  &&  j <= maxYear * maxCensus && (j - minyear) % stepper == 0 &&  gridLB[i,j] != null)
                            {
                            errBars.X.Add(j); 
                            errBars.Y.Add(gridLB[i, j]); 
                            // In a HiLoOpenClose group Y and Y2 both take the lower bound and Y1
                            // and Y3 the upper, so each bar draws as a plain vertical range.
                            errBars.Y2.Add(gridLB[i, j]); 
                            double val = Convert.ToDouble(gridLB[i, j]);
                            if (val < minConf) minConf = val; 
                            errBars.Y1.Add(gridUB[i, j]); 
                            errBars.Y3.Add(gridUB[i, j]); 
                            val = Convert.ToDouble(gridUB[i, j]);
                            if (val > maxConf) maxConf = val; 
                            } 
                        } 
                    } 
                // The y-axis range is fixed to the span of the bars so none is clipped; the
                // overrides below may narrow it again.
                chartTG.ChartArea.AxisY.Max = maxConf;
                chartTG.ChartArea.AxisY2.Max = maxConf;
                chartTG.ChartArea.AxisY.Min = minConf;
                chartTG.ChartArea.AxisY2.Min = minConf;
                }
            else
                {
                chartTG.ChartArea.AxisY.AutoMax = true;
                chartTG.ChartArea.AxisY.AutoMin = true;
                }
            // These overrides run after the error bar range so the theme limits win; the custom
            // theme (index 6) gets them only for the matching Mean variable.
            if (cboTG_PlotMaster.SelectedIndex == 1  ||  (cboTG_PlotMaster.SelectedIndex == 6 && cboTGStat.SelectedItem.ToString() == "Mean" && cboTGYAxis.SelectedItem.ToString() == "GeneDiv"))
                { // Mean heterozygosity, max is 1
                chartTG.ChartArea.AxisY.Max = 1;
                if (gridLB == null)
                    {
                    chartTG.ChartArea.AxisY.AutoMin = true;
                    }
                else
                    {
                    chartTG.ChartArea.AxisY.Min = minConf;
                    chartTG.ChartArea.AxisY2.Max = 1;
                    chartTG.ChartArea.AxisY2.Min = minConf;
                    }
                // Lower bars can fall below zero, but heterozygosity cannot, so the axis is
                // clamped at 0.
                if (chartTG.ChartArea.AxisY.Min < 0) 
                    chartTG.ChartArea.AxisY.Min = 0;
                if (chartTG.ChartArea.AxisY2.Min < 0) 
                    chartTG.ChartArea.AxisY2.Min = 0;
                }
            else if (cboTG_PlotMaster.SelectedIndex == 0  ||  (cboTG_PlotMaster.SelectedIndex == 6 && cboTGStat.SelectedItem.ToString() == "Mean" && cboTGYAxis.SelectedItem.ToString() == "N-all"))
                { // Mean population
                chartTG.ChartArea.AxisY.Min = 0;
                chartTG.ChartArea.AxisY2.Min = 0;
                }
            else if (cboTG_PlotMaster.SelectedIndex == 0  ||  (cboTG_PlotMaster.SelectedIndex == 6 && cboTGStat.SelectedItem.ToString() == "Mean" && cboTGYAxis.SelectedItem.ToString() == "N-extant"))
                { // Mean population
                chartTG.ChartArea.AxisY.Min = 0;
                chartTG.ChartArea.AxisY2.Min = 0;
                }
            else if (cboTG_PlotMaster.SelectedIndex == 2  ||  (cboTG_PlotMaster.SelectedIndex == 6 && cboTGStat.SelectedItem.ToString() == "Mean" && cboTGYAxis.SelectedItem.ToString() == "P[survive]"))
                { // probability of survival
                // The limit of 1.01 leaves a little room above a survival probability of 1.
                chartTG.ChartArea.AxisY.Max = 1.01;
                chartTG.ChartArea.AxisY2.Max = 1.01;
                chartTG.ChartArea.AxisY.Min = 0;
                chartTG.ChartArea.AxisY2.Min = 0;
                }
            // Reset axis values.
            chartTG.ChartArea.AxisY.AutoMajor = true;
            chartTG.ChartArea.AxisY.AutoMinor = true;
            if (gridLB != null)
                {
                chartTG.ChartArea.AxisY2.AutoMajor = true;
                chartTG.ChartArea.AxisY2.AutoMinor = true;
                }
            chartTG.ChartArea.AxisX.ValueLabels.Clear();
            chartTG.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.Values; 
            chartTG.ChartArea.AxisX.AutoMajor = true;
            chartTG.ChartArea.AxisX.TickMinor = TickMarksEnum.Inside; 
            chartTG.ChartArea.AxisX.AutoMinor = true;
            // Custom tick spacing is needed only when the interval skips columns; otherwise the
            // chart chooses its own.
            if (stepper > 1)
                {
                calcTicks(minx, maxYrCensus, stepper);
                chartTG.ChartArea.AxisX.AutoMajor = false;
                chartTG.ChartArea.AxisX.UnitMajor = majorTickInt;
                // A minor interval of 0 means no clean subdivision was found, so minor ticks are
                // hidden.
                if (minorTickInt == 0)
                    chartTG.ChartArea.AxisX.TickMinor = TickMarksEnum.None; 
                else
                    {
                    chartTG.ChartArea.AxisX.AutoMinor = false;
                    chartTG.ChartArea.AxisX.UnitMinor = minorTickInt;
                    }
                }
            return;
            }   // end UpdateTableAndPlot
#endif


        /// <summary> From a desired interval between two values, calculate the major tick interval and the minor tick interval.
        /// Results stored in majorTickInt and minorTickInt.
        /// Minor tick interval = 0 if the number of intervals per major tick is not a multiple of 2, 3, or 5.
        /// </summary> 
        /// <param name="startval">Smaller value.</param>
        /// <param name="endval">Larger value.</param>
        /// <param name="interval">Desired interval between values.</param>
        private void calcTicks(int startval, int endval, int interval)
            {
            // Aims for about 10 major ticks over the range, counted in steps of interval.
            int major = 1;
            int minor = 0;
            // Integer division; for example range 0..200 with interval 5 gives 40 steps and a
            // major of 4 steps.
            major = ((endval-startval) / interval) / 10;
            if (major < 1) major = 1;
            // A major of 0 or 1 step is not subdivided, so minor stays 0.
            if (major > 1)
                {
                // The divisors are tried in the order 2, 3, 5; for example 4 gives 2, 9 gives 3,
                // and 7 gives no minor ticks.
                if (major % 2 == 0) 
                    minor = major / 2;
                else if (major % 3 == 0)
                    minor = major / 3;
                else if (major % 5 == 0)
                    minor = major / 5;
                }
            // Step counts are turned back into axis units; for example 4 and 2 steps with interval
            // 5 become 20 and 10.
            major *= interval;
            minor *= interval;
            majorTickInt = major;
            minorTickInt = minor;
            }




        /// <summary> Clear all check boxes and force Population/Scenes 
        /// information back to default values.
        /// </summary>
        private void ClearSceneCheckBoxes()
            {
            // Clear
            if (chklistTGScenes.CheckedItems.Count > 0)
                for (int i = 0; i < chklistTGScenes.Items.Count; i++) 
                    chklistTGScenes.SetItemChecked(i, false);
            }



        /// <summary> Set up Y-specification controls according to the dynamic 
        /// combo boxes of [Populations], [Years], [End Stat], or 
        /// [Any Variable].
        /// </summary>
        private void SetYSpecControls()
            {
            // The variable list is rebuilt only for the years-against-populations layouts, in
            // either orientation.
            if ((cboTGCols.SelectedItem.ToString() == "Populations" && cboTGRows.SelectedItem.ToString() == "Years")
                || (cboTGCols.SelectedItem.ToString() == "Years" && cboTGRows.SelectedItem.ToString() == "Populations"))
                {
                // The label doubles as a marker of whether the variable list is already loaded, so
                // the list is not rebuilt on every change.
                if (lblTGY.Text != "of variable")
                    {
                    lblTGY.Text = "of variable";
                    lblTGIWant.Visible = cboTGStat.Visible = true;
                    cboTGYAxis.Items.Clear();
                    for (int i = 0; i < vDataHeaders.Count; i++)
                        cboTGYAxis.Items.Add(vDataHeaders[i]);
                    }
                }
            // The first variable is selected so the plot always has a y variable.
            if (cboTGYAxis.Items.Count > 0) cboTGYAxis.SelectedIndex = 0;
            }

        private void cboTGCols_SelectedIndexChanged(object sender, EventArgs e)
            {
            // Changing the layout clears the scenario choices, so the redraw below shows an empty
            // plot until scenarios are checked again.
            ClearSceneCheckBoxes();
            // Rows and columns must differ, so a clash moves rows to the other of the first two
            // choices.
            if (cboTGRows.SelectedIndex == cboTGCols.SelectedIndex)
                {
                if (cboTGCols.SelectedIndex == 0) 
                    cboTGRows.SelectedIndex = 1;
                else if (cboTGCols.SelectedIndex == 1) 
                    cboTGRows.SelectedIndex = 0;
                else 
                    cboTGRows.SelectedIndex = 1;
                }
        
            if (cboTGRows.SelectedIndex >= 0) SetYSpecControls();
            UpdateTableAndPlot();
            }
        }
    }
