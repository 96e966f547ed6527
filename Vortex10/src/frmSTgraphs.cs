/*
 * Shows sensitivity-test (ST) results for the project's analyses as a table in fgTG and a chart in
 * chartTG, in three families chosen through cboTG_PlotMaster. Time-series plots use per-sample
 * .stdat files: DisplayOutput reads them into vData, with one array per population and sample plus
 * a metapopulation array. Spider and min-max plots use the analysis's .stsum summary instead:
 * fetchSTsumVars reads its header, then getSTfactorResults sorts every run's result by the ST
 * variable level that run used. Nearly every control handler ends in UpdateTableAndPlot, which
 * clears the grid and chart series and rebuilds them for the current selections. holdPlotUpdate
 * and settingChkList are raised while one handler changes other controls, so the chained change
 * events do not redraw partway through, and TGlabels must stay index-aligned with the items of
 * chklistTGPopulations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using Vortex10Help;
using vortex10lib;

namespace Vortex10
{
    public partial class frmSTgraphs : Form
    {
        /// <summary>
        /// Supplies the output folder, project name and the list of ST analyses; every file path is
        /// built as outpath\name_X.ext from it.
        /// </summary>
        private v10Project VPJ;
        private frmMain frmMain;
        /// <summary>
        /// Variable names offered in cboTGYAxis: a fixed list set by the first sample read,
        /// followed by GS1..GSn and PS1..PSn sized to the largest counts found in any sample.
        /// </summary>
        private List<string> vDataHeaders = new List<string>();
        /// <summary>
        /// One array per population per sample, plus a metapopulation array per sample when there
        /// are several populations. Rows are census points 0..nYears*nCensus and columns are the
        /// semicolon-separated fields of each data line, so GetPopDataPoint can address them by
        /// fixed column numbers.
        /// </summary>
        private List<double[,]> vData = new List<double[,]>();
        /// <summary>
        /// Parallel to vData: entry k is "sample population" (or "sample Metapopulation") for
        /// vData[k], which is what GetDataRow searches.
        /// </summary>
        private List<string> vDataLabels = new List<string>();
        /// <summary>
        /// Number of population-state variable triples per sample, one entry per sample read and in
        /// reading order; it sets where the PS columns start after the GS block.
        /// </summary>
        private List<int> vDataPSVars = new List<int>();
        /// <summary>
        /// Number of global-state variable triples per sample, parallel to vDataPSVars; GS columns
        /// start right after the 31 fixed columns.
        /// </summary>
        private List<int> vDataGSVars = new List<int>();
        private string STname = "";
        /// <summary>
        /// Legend text for each entry of chklistTGPopulations, at the same index. Entries are added
        /// and removed together with the list items, and the user can rename them through the label
        /// editor.
        /// </summary>
        private List<string> TGlabels = new List<string>();
        /// <summary>
        /// One "SVn:description" entry per ST variable, rebuilt by DisplayOutput; it supplies the
        /// spider-plot series names and the row headings of the spider table.
        /// </summary>
        private List<string> SpiderLabels = new List<string>();
        /// <summary>
        /// While true, UpdateTableAndPlot returns at once, so a handler can reset other controls
        /// without each change triggering its own redraw.
        /// </summary>
        private bool holdPlotUpdate = false;
        /// <summary>
        /// -999.999 marks "no base row read yet". It is compared exactly, so only
        /// getSTfactorResults should assign it, either that marker or a value read from the base
        /// row.
        /// </summary>
        private double BaseResult = -999.999;
        private STscenario STanalysis;
        private Scenario ScBase;
        private List<Color> colorList;
        /// <summary>
        /// [sample, ST variable] values, read from the SV columns of row 0 of each sample's first
        /// population; they become the "sample:v1; v2" part of the line labels.
        /// </summary>
        private double[,] Svals;
        /// <summary>
        /// Raised while the sample handler edits the population list, so that the population list's
        /// own handler skips its redraw.
        /// </summary>
        private bool settingChkList = false;
        /// <summary>
        /// Names of the non-SV result columns in the .stsum header, in order. An index tc into this
        /// list is read from field 3+tc of each data row, which matches the file only while every
        /// SV column follows the result columns.
        /// </summary>
        private List<string> stsumVars;
        /// <summary>
        /// Field positions of the SV columns in .stsum rows, one per ST variable in header order;
        /// getSTfactorResults reads a run's variable value from them.
        /// </summary>
        private List<int> svvars;
        private List<string> stsumstrings;
        /// <summary>
        /// Indexed [ST variable][level][run]: each run's result value, grouped under the level of
        /// the variable that run was nearest to.
        /// </summary>
        private List<List<List<double>>> STresults;
        /// <summary>
        /// Kept across redraws; the spider and time-series branches apply it to chartTG.Legend, and
        /// ShowLegend keeps the two legend buttons in step with it.
        /// </summary>
        private bool showLegend = true;

        /// <summary>
        /// Only analyses with a summary file are listed. Selecting the first one loads its data
        /// through the change handler before colorList exists; this causes no problem because no
        /// sample is checked yet, so every redraw triggered along the way returns before it draws
        /// anything.
        /// </summary>
        public frmSTgraphs(v10Project vpj, frmMain fMain)
        {
            InitializeComponent();
            VPJ = vpj;
            frmMain = fMain;
            cboTG_STAnalyses.Items.Clear();
            for (int i = 0; i < VPJ.STs.Count; i++)
            {
                // An analysis counts as run when outpath\projectname_STname.stsum exists.
                if (JPUtils.FileExists(VPJ.outpath + "\\" + VPJ.name + "_" + VPJ.STs[i].STname + ".stsum"))
                    cboTG_STAnalyses.Items.Add(VPJ.STs[i].STname);
            }
            // Stays hidden until UpdateTableAndPlot gets far enough to draw; when there is no
            // analysis, label31's message takes its place.
            chartTG.Visible = false;
            if (cboTG_STAnalyses.Items.Count > 0)
            {
                label31.Visible = false;
                // Fires cboTG_STAnalyses_SelectedIndexChanged, which runs DisplayOutput and ends
                // by selecting the first plot type.
                cboTG_STAnalyses.SelectedIndex = 0;
                cboTG_PlotMaster.SelectedIndex = 0;
            }
            else
            {
                label31.Visible = true;
            }
            // Series colours. Spider lines use colorList[(c+1)%7], so Blue stays free for the
            // baseline markers, while time-series lines start at Blue. The eighth line wraps back
            // to a colour already used.
            colorList = new List<Color>();
            colorList.Add(Color.Blue);
            colorList.Add(Color.Red);
            colorList.Add(Color.LimeGreen);
            colorList.Add(Color.DarkViolet);
            colorList.Add(Color.Black);
            colorList.Add(Color.DeepSkyBlue);
            colorList.Add(Color.LightSeaGreen);
            // Builds tool tips from the controls' Tag values.
            JPUtils.CreateToolTipsFromTagsForForm(this);
        }

        /// <summary>
        /// Looks up the chosen analysis by name and stores it, its base scenario and its name for
        /// the loaders below. If no analysis matches, the form reports an error and closes.
        /// </summary>
        private void cboTG_STAnalyses_SelectedIndexChanged(object sender, EventArgs e)
        {
            STanalysis = null;
            for (int i = 0; i < VPJ.STs.Count; i++)
            {
                if (cboTG_STAnalyses.SelectedItem.ToString() == VPJ.STs[i].STname)
                {
                    STanalysis = VPJ.STs[i];
                    ScBase = STanalysis.STbase;
                    STname = STanalysis.STname;
                    break;
                }
            }
            if (STanalysis == null)
            {
                MessageBox.Show("Error in STAnalysis Tables & Graphs");
                Close();
                return;
            }
            // Clearing the plot type first guarantees that DisplayOutput's later assignment of
            // index 0 counts as a change, so the plot-type handler runs and sets up the panels for
            // the new data.
            cboTG_PlotMaster.SelectedIndex = -1;
            DisplayOutput();
        }

        /// <summary>
        /// Rebuilds the sample list from the .stdat files on disk and empties the population list
        /// and both label lists, since those entries refer to the previous samples.
        /// </summary>
        private void LoadDropDowns()
        {
            chklistTGScenes.Items.Clear();
            chklistTGPopulations.Items.Clear();
            TGlabels.Clear();
            SpiderLabels.Clear();
            // The base sample is listed only if its "(Base)" data file exists; numbered samples
            // follow.
            if (JPUtils.FileExists(VPJ.outpath + "\\" + VPJ.name + "_" + STname + "(Base).stdat"))
                chklistTGScenes.Items.Add(STname + "(Base)");
            // Probes "(1)", "(2)" and so on, and stops at the first missing number. For example,
            // with (1), (2) and (4) present, only (1) and (2) are listed.
            for (int i = 1; true; i++)
            {
                if (JPUtils.FileExists(VPJ.outpath + "\\" + VPJ.name + "_" + STname + "(" + i.ToString() + ").stdat"))
                {
                    chklistTGScenes.Items.Add(STname + "(" + i.ToString() + ")");
                }
                else
                    break;
            }
        }

        /// <summary>
        /// Loads every listed sample's .stdat into vData and vDataLabels, records its GS/PS counts
        /// and SV values, then refreshes the Y-axis, stat and spider-variable choices. It finally
        /// selects the first plot type, and that selection triggers the first real redraw.
        /// </summary>
        private void DisplayOutput()
        {
            Cursor.Current = Cursors.WaitCursor;
            LoadDropDowns();
            vData.Clear();
            vDataLabels.Clear();
            vDataHeaders.Clear();
            vDataGSVars.Clear();
            vDataPSVars.Clear();
            int scene, pop;
            int maxPSVars = 0, maxGSVars = 0, c;
            List<int> SVcol = new List<int>();
            int cnt = 0;

            // Samples are read in list order, so vData entries for sample s come after all entries
            // for earlier samples.
            for (scene = 0; scene < chklistTGScenes.Items.Count; scene++)
            {
                List<string> fdata = JPUtils.ReadFileToList(VPJ.outpath + "\\" + VPJ.name + "_" + chklistTGScenes.Items[scene].ToString() + ".stdat");
                // An unreadable file is skipped without adding anything, including its GS/PS count
                // entries.
                if (fdata == null)
                    continue;
                try
                {
                    string sname = chklistTGScenes.Items[scene].ToString();
                    if (vDataHeaders.Count == 0)
                    {
                        vDataHeaders.Add("P[survive]");
                        vDataHeaders.Add("P[extinction]");
                        vDataHeaders.Add("det-r");
                        vDataHeaders.Add("stoch-r");
                        vDataHeaders.Add("N-extant");
                        vDataHeaders.Add("N-all");
                        if (!fdata[6].Trim().StartsWith("Population-"))
                        {
                            vDataHeaders.Add("GeneDiv");
                            vDataHeaders.Add("Inbreeding");
                            vDataHeaders.Add("nAlleles");
                            vDataHeaders.Add("nLethals");
                        }
                        vDataHeaders.Add("TE");
                        vDataHeaders.Add("medianTE");
                    }
                    int lnum = 12;
                    if (fdata[lnum].Trim().StartsWith("GSVars"))
                    {
                        // Takes the digits between the parentheses, e.g. "GSVars(2)" gives 2.
                        int i = fdata[lnum].IndexOf("(") + 1;
                        vDataGSVars.Add(Convert.ToInt32(fdata[lnum].Substring(i, fdata[lnum].IndexOf(")") - i)));
                        maxGSVars = Math.Max(maxGSVars, vDataGSVars[scene]);
                        lnum++;
                    }
                    else vDataGSVars.Add(0);
                    if (fdata[lnum].Trim().StartsWith("PSVars"))
                    {
                        int i = fdata[lnum].IndexOf("(") + 1;
                        vDataPSVars.Add(Convert.ToInt32(fdata[lnum].Substring(i, fdata[lnum].IndexOf(")") - i)));
                        maxPSVars = Math.Max(maxPSVars, vDataPSVars[scene]);
                        lnum++;
                    }
                    else vDataPSVars.Add(0);
                    // Only the first sample's column header is scanned: fields from position 31 on
                    // that start with "SV" mark where the ST variable values sit in each data
                    // line.
                    if (scene == 0)
                    {
                        string[] s = fdata[lnum].Split(';');
                        for (int i = 31; i < s.Length; i++)
                        {
                            if (s[i].StartsWith("SV"))
                                SVcol.Add(i);
                        }
                        // Sized by sample count and ST variable count; a later sample fills its
                        // own row.
                        Svals = new double[chklistTGScenes.Items.Count, STanalysis.STvars.Count];
                    }
                    // Numeric data starts three lines below the column header line.
                    int dnum = lnum + 3;
                    int mPSvar, dataNum;
                    // Column count: 31 fixed fields plus a mean/SE/SD triple for each GS and each
                    // PS variable. For example, 2 GS and 1 PS give 31+3+6 = 40.
                    mPSvar = 31 + vDataPSVars[scene] * 3 + vDataGSVars[scene] * 3;
                    dataNum = 0;
                    // Each population block holds nYears*nCensus+1 lines, one per census point
                    // from 0. For example, 100 years with 1 census gives 101 lines.
                    for (pop = 0; pop < ScBase.pops.Count; pop++)
                    {
                        // A line with more fields than the array has columns throws, which lands
                        // in the catch below and ends this sample's reading.
                        vData.Add(new double[ScBase.nYears * ScBase.nCensus + 1, mPSvar]);
                        for (c = 0; c <= ScBase.nYears * ScBase.nCensus; c++)
                        {
                            string[] ss = fdata[dnum + c].Split(';');
                            for (int v = 0; v < ss.Length; v++)
                                vData[cnt][c, v] = Convert.ToDouble(ss[v].Trim());
                        }
                        // Moves past the block and one extra line to the next population's first
                        // data line, e.g. 102 lines on when there are 101 census points.
                        dnum += ScBase.nYears * ScBase.nCensus + 2;
                        // Remembers the first population's array of this sample; its row 0
                        // supplies the SV values.
                        if (pop == 0)
                            dataNum = cnt;
                        cnt++;
                        vDataLabels.Add(sname + " " + ScBase.pops[pop].name);
                    }

                    
                    // pop is reused here as the SV index.
                    for (pop = 0; pop < SVcol.Count; pop++)
                        Svals[scene, pop] = vData[dataNum][0, SVcol[pop]];
                    // With several populations, a metapopulation block in the same layout follows
                    // the last population.
                    if (ScBase.pops.Count > 1) //add metapopulation data
                    {
                        vData.Add(new double[ScBase.nYears * ScBase.nCensus + 1, mPSvar]);
                        for (c = 0; c <= ScBase.nYears * ScBase.nCensus; c++)
                        {
                            string[] ss = fdata[dnum + c].Split(';');
                            for (int v = 0; v < ss.Length; v++)
                                vData[cnt][c, v] = Convert.ToDouble(ss[v].Trim());
                        }
                        cnt++;
                        vDataLabels.Add(sname + " Metapopulation");
                    }




                }
                catch
                {

                }

                Cursor.Current = Cursors.Default;
            }
            // GS and PS names are numbered from 1 up to the largest count in any sample; for a
            // sample with fewer, GetPopDataPoint returns null for the extra names.
            for (c = 1; c <= maxGSVars; c++)
                vDataHeaders.Add("GS" + c.ToString());
            for (c = 1; c <= maxPSVars; c++)
                vDataHeaders.Add("PS" + c.ToString());
            // Spider labels are rebuilt here, so any label edits made through the editor are lost
            // each time an analysis is loaded.
            SpiderLabels.Clear();
            for (int i = 0; i < STanalysis.STvars.Count; i++)
                SpiderLabels.Add("SV" + (i + 1).ToString() + ":" + STanalysis.STvars[i].description);
            cboTGYAxis.Items.Clear();
            for (int i = 0; i < vDataHeaders.Count; i++)
                cboTGYAxis.Items.Add(vDataHeaders[i]);
            // Index 5 is "N-all" in the fixed list. Selecting it rebuilds the stat choices, and
            // that triggers a redraw.
            cboTGYAxis.SelectedIndex = 5;
            // Names offered for "other variable" spider and min-max plots. The choice is looked up
            // by name among the .stsum columns, and N-all is used when it is not there.
            cboSpiderVar.Items.Clear();
            cboSpiderVar.Items.Add("N-extant");
            cboSpiderVar.Items.Add("nAlleles");
            cboSpiderVar.Items.Add("medianTE");
            cboSpiderVar.Items.Add("meanTE");
            // Global-state labels starting with "SV" are skipped; they are offered nowhere in this
            // list.
            for (int i = 0; i < ScBase.gstates; i++)
            {
                if (!ScBase.gsfuncs[i].Label.StartsWith("SV"))
                    cboSpiderVar.Items.Add(ScBase.gsfuncs[i].Label);
            }
            // Population-state labels come from the first population only.
            for (int i = 0; i < ScBase.pstates; i++)
            {
                cboSpiderVar.Items.Add(ScBase.pops[0].psfuncs[i].Label);
            }
            cboSpiderVar.SelectedIndex = 0;
            // Triggers cboTG_PlotMaster_SelectedIndexChanged, which can happen because the
            // analysis handler cleared the selection to -1 first.
            cboTG_PlotMaster.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns one value, as a boxed double, from vData[dataRow] at census row year. The column
        /// follows from the variable name and the stat: any stat starting with "Mean" takes the
        /// first column of the variable's group, exactly "Standard Error" takes the next, and any
        /// other stat takes the third. Null means there is no value, either because the year is
        /// past the data or the variable has no such column for this sample, and callers skip
        /// drawing it.
        /// </summary>
        private object GetPopDataPoint(int loadedSceneIndex, int dataRow, string varName, string stat, int year)
        {
            // For example, with 101 rows, year 101 and above return null.
            if (year >= vData[dataRow].GetLength(0))
                return null;
            // P[survive] has only a mean and an SE column, so any non-mean stat gets the SE column
            // here.
            if (varName == "P[survive]")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 1];
                else
                    return vData[dataRow][year, 2];
            }
            else if (varName == "P[extinction]")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 3];
                else
                    return vData[dataRow][year, 4];
            }
            else if (varName == "det-r")
            {
                //no mean or error
                return stat.StartsWith("Mean") ? (object)vData[dataRow][year, 5] : null;
            }
            else if (varName == "stoch-r")
            {
                // Three-column groups run from column 6 in steps of three up to TE at 27..29.
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 6];
                else if (stat == "Standard Error")
                    return vData[dataRow][year, 7];
                else
                    return vData[dataRow][year, 8];
            }
            else if (varName == "N-extant")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 9];
                else if (stat == "Standard Error")
                    return vData[dataRow][year, 10];
                else
                    return vData[dataRow][year, 11];
            }
            else if (varName == "N-all")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 12];
                else if (stat == "Standard Error")
                    return vData[dataRow][year, 13];
                else
                    return vData[dataRow][year, 14];
            }
            else if (varName == "GeneDiv")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 15];
                else if (stat == "Standard Error")
                    return vData[dataRow][year, 16];
                else
                    return vData[dataRow][year, 17];
            }
            else if (varName.StartsWith("Inbr"))
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 18];
                else if (stat == "Standard Error")
                    return vData[dataRow][year, 19];
                else
                    return vData[dataRow][year, 20];
            }
            else if (varName == "nAlleles")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 21];
                else if (stat == "Standard Error")
                    return vData[dataRow][year, 22];
                else
                    return vData[dataRow][year, 23];
            }
            else if (varName == "nLethals")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 24];
                else if (stat == "Standard Error")
                    return vData[dataRow][year, 25];
                else
                    return vData[dataRow][year, 26];
            }
            else if (varName == "TE")
            {
                if (stat.StartsWith("Mean"))
                    return vData[dataRow][year, 27];
                else if (stat == "Standard Error")
                    return vData[dataRow][year, 28];
                else
                    return vData[dataRow][year, 29];
            }
            else if (varName == "medianTE")
            {
                //no mean or error
                return stat.StartsWith("Mean") ? (object)vData[dataRow][year, 30] : null;
            }
            else if (varName.StartsWith("GS"))
            {
                // "GS3" gives gs 2, i.e. columns 37, 38 and 39. GS numbers past this sample's
                // count return null.
                int gs = -1 + Convert.ToInt32(varName.Substring(2, varName.Length - 2));
                if (gs < vDataGSVars[loadedSceneIndex])
                {
                    if (stat.StartsWith("Mean"))
                        return vData[dataRow][year, 30 + gs * 3 + 1];
                    else if (stat == "Standard Error")
                        return vData[dataRow][year, 30 + gs * 3 + 2];
                    else
                        return vData[dataRow][year, 30 + gs * 3 + 3];
                }
                else
                    return null;
            }
            else if (varName.StartsWith("PS"))
            {
                // PS columns follow this sample's GS block. For example, with 2 GS variables,
                // "PS1" gives columns 37..39.
                int ps = -1 + Convert.ToInt32(varName.Substring(2, varName.Length - 2));
                if (ps < vDataPSVars[loadedSceneIndex])
                {
                    if (stat.StartsWith("Mean"))
                        return vData[dataRow][year, 30 + vDataGSVars[loadedSceneIndex] * 3 + ps * 3 + 1];
                    else if (stat == "Standard Error")
                        return vData[dataRow][year, 30 + vDataGSVars[loadedSceneIndex] * 3 + ps * 3 + 2];
                    else
                        return vData[dataRow][year, 30 + vDataGSVars[loadedSceneIndex] * 3 + ps * 3 + 3];
                }
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Returns -1 when the sample or population was never loaded; the callers then write 0 for
        /// that row.
        /// </summary>
        private int GetDataRow(string scname, string popName)
        {
            return vDataLabels.IndexOf(scname + " " + popName);
        }

        /// <summary>
        /// Rebuilds the table and chart for the current selections. Plot types 3-7 are spider
        /// plots, 8-12 are min-max plots, and all other indices, including 0-2, the custom plot
        /// (13) and no selection, are time-series plots. Both chart groups are cleared before
        /// drawing: group 0 carries lines and markers, and group 1 carries error bars or min-max
        /// bars.
        /// </summary>
        private void UpdateTableAndPlot()
        {
            // Set by handlers that change several controls in a row, so only their final call
            // redraws.
            if (holdPlotUpdate)
                return;
            // Summary-based plots do not use the time-series table, so it is emptied before being
            // rebuilt.
            if (cboTG_PlotMaster.SelectedIndex == 3 || cboTG_PlotMaster.SelectedIndex == 4 || cboTG_PlotMaster.SelectedIndex == 5 || cboTG_PlotMaster.SelectedIndex == 6 || cboTG_PlotMaster.SelectedIndex == 7)
            {
                fgTG.Rows.Count = 0;
                //spider plot             
            }
            else if (cboTG_PlotMaster.SelectedIndex == 8 || cboTG_PlotMaster.SelectedIndex == 9 || cboTG_PlotMaster.SelectedIndex == 10 || cboTG_PlotMaster.SelectedIndex == 11 || cboTG_PlotMaster.SelectedIndex == 12)
            {
                fgTG.Rows.Count = 0;
                //min-max plot
            }
            else
            {
                // A time-series plot needs at least one checked sample and both a stat and a
                // variable; otherwise the table is emptied and the previous chart is left as it
                // is.
                if (chklistTGScenes.CheckedItems.Count == 0 || cboTGStat.SelectedIndex < 0 || cboTGYAxis.SelectedIndex < 0)
                {
                    fgTG.Rows.Count = 0;
                    return;
                }
            }
            Cursor.Current = Cursors.WaitCursor;
            chartTG.Visible = true;
            // Reapplies the legend state to the buttons, since the branches below change their
            // visibility.
            ShowLegend(showLegend);
            chartTG.ChartGroups.Group0.ChartData.SeriesList.Clear();
            chartTG.ChartGroups.Group1.ChartData.SeriesList.Clear();
            int c, i;
            int j, k, pop;
            List<string> Rlabels = new List<string>();
            object[,] rtable = null;
            object[,] chartMin = null;
            object[,] chartMax = null;
            if (cboTG_PlotMaster.SelectedIndex == 3 || cboTG_PlotMaster.SelectedIndex == 4 || cboTG_PlotMaster.SelectedIndex == 5 || cboTG_PlotMaster.SelectedIndex == 6 || cboTG_PlotMaster.SelectedIndex == 7)
            {
                // A missing .stsum, or one without data rows, brings back the "no analyses"
                // message in place of the chart.
                if (!fetchSTsumVars())
                {
                    label31.Visible = true;
                    chartTG.Visible = false;
                    Cursor.Current = Cursors.Default;
                    return;
                }
                label31.Visible = false;
                chartTG.Visible = true;
                chklistTGPopulations.Visible = false;
                chklistTGScenes.Visible = false;
                btnTG_checkAll.Visible = btnTG_uncheckAll.Visible = label17.Visible = label34.Visible = false;
                pnlTGBinWidth.Visible = true;
                // The Base/Midpoint choice only matters for standardized X values.
                pnlTGRelative.Visible = radioTG_standardizedX.Checked;
                btnTGLabelsEdit.Visible = showLegend;
                //RunSTstats
                int tc = -1;
                // tc selects the result column. The P[survive] plot reads the "PE" column, and
                // getSTfactorResults turns it into 1-PE for plot types 5 and 10.
                if (cboTG_PlotMaster.SelectedIndex == 3)
                    tc = stsumVars.IndexOf("N-all");
                else if (cboTG_PlotMaster.SelectedIndex == 4)
                {
                    if (!cboTGYAxis.Items.Contains("GeneDiv"))
                        MessageBox.Show("Genetics not available for Population-based models.");
                    tc = stsumVars.IndexOf("GeneDiv");
                }
                else if (cboTG_PlotMaster.SelectedIndex == 5)
                    tc = stsumVars.IndexOf("PE");
                else if (cboTG_PlotMaster.SelectedIndex == 6)
                {
                    // The header may spell this column "stoc-r", so both spellings are tried.
                    tc = stsumVars.IndexOf("stoch-r");
                    if (tc < 0)
                        tc = stsumVars.IndexOf("stoc-r");
                }
                else if (cboTG_PlotMaster.SelectedIndex == 7)
                {
                    // An "other variable" name that is not a .stsum column falls back to N-all.
                    tc = stsumVars.IndexOf(cboSpiderVar.SelectedItem.ToString());
                    if (tc < 0)
                        tc = stsumVars.IndexOf("N-all");
                }

                if (tc < 0)
                {
                    MessageBox.Show("Something is wrong in Spider plots: can't find selected plot");
                    Cursor.Current = Cursors.Default;
                    return;
                }
                // Refills STresults and BaseResult for column tc; a false return has already shown
                // its own message when the file could not be read.
                if (!getSTfactorResults(tc))
                {
                    MessageBox.Show("ST did not use discrete values; cannot show Spider plot.");
                    Cursor.Current = Cursors.Default;
                    return;
                }

                //save bin values and averages here, then override them if using standardized x values.
                List<List<double>> allbins = new List<List<double>>();
                List<List<double>> allbinAvgs = new List<List<double>>();
                double minX = 0;
                double maxX = 100;
                //fix relative X values
                List<double> mins = new List<double>();
                List<double> maxs = new List<double>();
                // For each ST variable and level, the result is averaged over the runs at that
                // level, and the level value becomes the X position. The lowest and highest level
                // values are tracked per variable for standardizing.
                for (i = 0; i < SpiderLabels.Count; i++)
                {
                    List<double> BinsThisVar = new List<double>();
                    List<double> BinAvgsThisVar = new List<double>();
                    for (j = 0; j < STresults[i].Count; j++)
                    {
                        // A level that no run matched has an empty list; where its mean formats as
                        // "NaN" the table cell is left blank, and the chart skips holes.
                        double avg = vortex10lib.stats.Mean(STresults[i][j]);
                        BinAvgsThisVar.Add(avg);
                        double bin = STanalysis.SVvals[i][j];
                        BinsThisVar.Add(bin);
                        if (j == 0)
                        {
                            mins.Add(bin);
                            maxs.Add(bin);
                        }
                        else
                        {
                            if (mins[i] > bin)
                                mins[i] = bin;
                            if (maxs[i] < bin)
                                maxs[i] = bin;
                        }
                    }
                    allbinAvgs.Add(BinAvgsThisVar);
                    allbins.Add(BinsThisVar);
                }
                //x = 100 *(x-mid)/(max-min)
                if (radioTG_standardizedX.Checked)
                {
                    // Relative to Base: the range is twice the larger distance from the base value
                    // to an end, so the base lands at 50 and the farther end at 0 or 100. For
                    // example, base 10 and levels 5..25 give a range of 30, so 5 maps to 33.3, 10
                    // to 50 and 25 to 100.
                    if (radioTG_relBase.Checked)
                    {
                        for (i = 0; i < SpiderLabels.Count; i++)
                        {
                            double baseval = STanalysis.STvars[i].baseVal;
                            double rang1 = baseval - mins[i];
                            double rang2 = maxs[i] - baseval;
                            double rang;
                            if (rang2 > rang1)
                                rang = 2 * rang2;
                            else
                                rang = 2 * rang1;
                            for (j = 0; j < STresults[i].Count; j++)
                                allbins[i][j] = 50 + 100 * (allbins[i][j] - baseval) / rang;
                        }
                    }
                    else
                    {
                        // Relative to Midpoint: the lowest level maps to 0 and the highest to 100.
                        // For example, levels 2..6 have midpoint 4 and range 4, so 3 maps to 25.
                        for (i = 0; i < SpiderLabels.Count; i++)
                        {
                            double rang = maxs[i] - mins[i];
                            double midpt = 0.5 * (maxs[i] + mins[i]);
                            for (j = 0; j < STresults[i].Count; j++)
                                allbins[i][j] = 50 + 100 * (allbins[i][j] - midpt) / rang;
                        }
                    }
                }
                else
                {
                    // Raw values: the X range spans the lowest and highest levels of all variables
                    // together; standardized plots keep the default 0..100.
                    minX = mins[0];
                    maxX = maxs[0];
                    for (i = 1; i < SpiderLabels.Count; i++)
                    {
                        if (minX > mins[i])
                            minX = mins[i];
                        if (maxX < maxs[i])
                            maxX = maxs[i];
                    }
                }

                // One table row per ST variable below two fixed heading rows, with as many value
                // columns as the variable that has the most levels.
                fgTG.Rows.Count = SpiderLabels.Count + 2;
                fgTG.Rows.Fixed = 2;
                int res0Count = STresults[0].Count;
                for (i = 1; i < STresults.Count; i++)
                {
                    if (STresults[i].Count > res0Count)
                        res0Count = STresults[i].Count;
                }
                fgTG.Cols.Count = res0Count + 1;
                string label = "SV level; ";
                // When the column is the fourth .stsum variable (tc 3), the heading and Y title
                // read "P[survive]" instead of the header name.
                if (tc == 3)
                    label += "P[survive]";
                else label += stsumVars[tc];
                for (i = 1; i < fgTG.Cols.Count; i++)
                    fgTG[0, i] = label;
                fgTG[1, 0] = "ST variable";
                for (i = 0; i < SpiderLabels.Count; i++)
                {
                    fgTG[i + 2, 0] = SpiderLabels[i];
                    for (j = 0; j < STresults[i].Count; j++)
                    {
                        // Each cell holds "X position; mean", both to three decimals, using the
                        // standardized X when that option is on.
                        string tt = allbinAvgs[i][j].ToString("0.000");
                        if (tt != "NaN")
                            fgTG[i + 2, j + 1] = allbins[i][j].ToString("0.000") + "; " + tt;
                        else
                            fgTG[i + 2, j + 1] = "";
                    }
                }
                fgTG.AutoSizeCols();
                // Turns on merging for the heading row, whose value cells all hold the same text.
                fgTG.Rows[0].AllowMerging = true;
                fgTG.Cols[0].TextAlignFixed = TextAlignEnum.LeftCenter;
                for (i = 1; i < fgTG.Cols.Count; i++)
                {
                    fgTG.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
                    fgTG.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                }

                chartTG.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
                chartTG.Legend.Visible = showLegend;
                if (radioTG_standardizedX.Checked)
                {
                    if (radioTG_relBase.Checked)
                        chartTG.ChartArea.AxisX.Text = "Value of tested ST variable relative to Base";
                    else
                        chartTG.ChartArea.AxisX.Text = "Value of tested ST variable relative to Midpoint";
                }
                else
                    chartTG.ChartArea.AxisX.Text = "Value of tested ST variable";
                chartTG.ChartArea.AxisY.Text = stsumVars[tc];
                if (tc == 3)
                    chartTG.ChartArea.AxisY.Text = "P[survive]";
                // The Y range starts from the first mean and widens over every plotted mean, then
                // over the error-bar ends below.
                double min=Convert.ToDouble(allbinAvgs[0][0]);
                double max = Convert.ToDouble(allbinAvgs[0][0]);
                for (c = 0; c < SpiderLabels.Count; c++)
                {
                    C1.Win.C1Chart.ChartDataSeries w = new C1.Win.C1Chart.ChartDataSeries();
                    chartTG.ChartGroups.Group0.ChartData.SeriesList.Add(w);
                    w.Label = SpiderLabels[c];
                    w.LegendEntry = true;
                    w.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
                    w.LineStyle.Thickness = 2;
                    // Line c is paired with colour c+1, leaving colorList[0] for the baseline
                    // marker.
                    w.LineStyle.Color = colorList[(c + 1) % colorList.Count];
                    for (j = 0; j < STresults[c].Count; j++)
                    {
                        w.X.Add(allbins[c][j]);
                        w.Y.Add(allbinAvgs[c][j]);
                        if (allbinAvgs[c][j] < min)
                            min = allbinAvgs[c][j];
                        if (allbinAvgs[c][j] > max)
                            max = allbinAvgs[c][j];
                    }
                    // ExcludeHoles leaves out points whose Y is a hole value instead of drawing
                    // them.
                    w.Display = C1.Win.C1Chart.SeriesDisplayEnum.ExcludeHoles;
                }
                // 0..100 when standardized, otherwise the combined level range computed above.
                chartTG.ChartArea.AxisX.Max = maxX;
                chartTG.ChartArea.AxisX.Min = minX;
                //Draw Base Line
                if (BaseResult != -999.999)
                {
                    // Drawn only when a base row was read. Relative to Base, every variable's base
                    // value maps to X = 50, so one diamond there is enough. Otherwise each
                    // variable gets its own diamond at its base value in that line's colour, and
                    // this series carries no points and only provides the single "Baseline" legend
                    // entry.
                    C1.Win.C1Chart.ChartDataSeries w2 = new C1.Win.C1Chart.ChartDataSeries();
                    chartTG.ChartGroups.Group0.ChartData.SeriesList.Add(w2);
                    w2.Label = "Baseline";
                    w2.LegendEntry = true;
                    w2.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.Diamond;
                    w2.SymbolStyle.Color = colorList[0];
                    w2.SymbolStyle.Size = 10;
                    w2.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.None;
                    if (radioTG_standardizedX.Checked && radioTG_relBase.Checked)
                    {
                        w2.X.Add(50);
                        w2.Y.Add(BaseResult);
                    }
                    else
                    {
                        for (i = 0; i < SpiderLabels.Count; i++)
                        {
                            C1.Win.C1Chart.ChartDataSeries w = new C1.Win.C1Chart.ChartDataSeries();
                            chartTG.ChartGroups.Group0.ChartData.SeriesList.Add(w);
                            w.Label = "Baseline";
                            w.LegendEntry = false;
                            w.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.Diamond;
                            w.SymbolStyle.Color = colorList[(i + 1) % colorList.Count];
                            w.SymbolStyle.Size = 10;
                            w.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.None;
                            // Relative to Midpoint, the base value goes through the same 0..100
                            // mapping as that variable's levels.
                            double baseval = STanalysis.STvars[i].baseVal;
                            if (radioTG_standardizedX.Checked)
                            {
                                var rang = maxs[i] - mins[i];
                                var midpt = 0.5 * (maxs[i] + mins[i]);
                                baseval = 50 + 100 * (baseval - midpt) / rang;
                            }
                            w.X.Add(baseval);
                            w.Y.Add(BaseResult);
                        }
                    }
                }

                //add error bars here if not "None" selected
                if (cboTG_ErrorBars.SelectedIndex > 0)
                {
                    // Error bars around each level's mean: SD or SE of the runs at that level, or
                    // those values passed to ConfidenceInterval with 90 or 95 and the base
                    // scenario's run count, for the "CI of mean" and "% of distribution" choices
                    // respectively.
                    List<List<double>> minallbinAvgs = new List<List<double>>();
                    List<List<double>> maxallbinAvgs = new List<List<double>>();
                    for (i = 0; i < SpiderLabels.Count; i++)
                    {
                        List<double> lowends = new List<double>();
                        List<double> highends = new List<double>();
                        double spread;
                        for (j = 0; j < STresults[i].Count; j++)
                        {
                            if (cboTG_ErrorBars.SelectedItem.ToString() == "SD")
                                spread = vortex10lib.stats.StandardDev(STresults[i][j]);
                            else if (cboTG_ErrorBars.SelectedItem.ToString().StartsWith("SE"))
                                spread = vortex10lib.stats.StandardError(STresults[i][j]);
                            else if (cboTG_ErrorBars.SelectedItem.ToString().Contains("CI"))
                            {
                                spread = vortex10lib.stats.StandardError(STresults[i][j]);
                                if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                    spread = vortex10lib.stats.ConfidenceInterval(spread, 95, ScBase.nRuns);
                                else spread = vortex10lib.stats.ConfidenceInterval(spread, 90, ScBase.nRuns);
                            }
                            else //use this for the 90 or 95% of distribution values
                            {
                                spread = vortex10lib.stats.StandardDev(STresults[i][j]);
                                if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                    spread = vortex10lib.stats.ConfidenceInterval(spread, 95, ScBase.nRuns);
                                else spread = vortex10lib.stats.ConfidenceInterval(spread, 90, ScBase.nRuns);
                            }
                            lowends.Add(allbinAvgs[i][j] - spread);
                            highends.Add(allbinAvgs[i][j] + spread);
                        }
                        maxallbinAvgs.Add(highends);
                        minallbinAvgs.Add(lowends);
                    }
                    // Each bar is given its low end in Y and Y2 and its high end in Y1 and Y3;
                    // both lists follow the level order of its line.
                    chartTG.ChartGroups.Group1.ChartType = Chart2DTypeEnum.HiLoOpenClose;
                    chartTG.ChartGroups.Group1.HiLoData.FullWidth = true;
                    for (i = 0; i < minallbinAvgs.Count; i++)
                    {
                        C1.Win.C1Chart.ChartDataSeries w = new C1.Win.C1Chart.ChartDataSeries();
                        chartTG.ChartGroups.Group1.ChartData.SeriesList.Add(w);
                        // Bar series i takes the colour of group-0 series i, which is spider line
                        // i because the lines were added before any baseline series.
                        w.LineStyle.Color = chartTG.ChartGroups.Group0.ChartData[i].LineStyle.Color;
                        w.LegendEntry = false;
                        for (j = 0; j < minallbinAvgs[i].Count; j++)
                        {
                            w.X.Add(allbins[i][j]);
                            w.Y.Add(minallbinAvgs[i][j]);
                            w.Y2.Add(minallbinAvgs[i][j]);
                            double tempy = Convert.ToDouble(minallbinAvgs[i][j]);
                            if (tempy < min)
                                min = tempy;
                            w.Y1.Add(maxallbinAvgs[i][j]);
                            w.Y3.Add(maxallbinAvgs[i][j]);
                            tempy = Convert.ToDouble(maxallbinAvgs[i][j]);
                            if (tempy > max)
                                max = tempy;
                        }

                    }
                }
                // The padding is 5% of each limit's size, outwards: a maximum of 200 becomes 210, a
                // minimum of 40 becomes 38 and one of -0.02 becomes -0.021.
                chartTG.ChartArea.AxisY.Max = max + Math.Abs(max) * 0.05;
                chartTG.ChartArea.AxisY2.Max = max + Math.Abs(max) * 0.05;
                chartTG.ChartArea.AxisY.Min = min - Math.Abs(min) * 0.05;
                chartTG.ChartArea.AxisY2.Min = min - Math.Abs(min) * 0.05;
                chartTG.ChartArea.AxisY.AutoMajor = true;
                chartTG.ChartArea.AxisY.AutoMinor = true;
                chartTG.ChartArea.AxisY2.AutoMajor = true;
                chartTG.ChartArea.AxisY2.AutoMinor = true;
                chartTG.ChartArea.AxisX.AutoMajor = true;
                chartTG.ChartArea.AxisX.AutoMinor = true;
                // stoch-r gets a fixed major step based on the Y span: below 0.1 it is 0.01, below
                // 0.2 it is 0.02, otherwise 0.05.
                if (cboTG_PlotMaster.SelectedIndex == 6) //adjust axis values for example where SpiderPlot show increase in stoch r but view is limited to lower part
                {
                    chartTG.ChartArea.AxisY.AutoMajor = false;
                    chartTG.ChartArea.AxisY2.AutoMajor = false;
                    if (max - min < 0.1)
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.01;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.01;
                    }
                    else if (max - min < 0.2)
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.02;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.02;
                    }
                    else
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.05;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.05;
                    }
                }
                else if (cboTG_PlotMaster.SelectedIndex == 4 || cboTG_PlotMaster.SelectedIndex == 5)
                {
                    // GeneDiv and P[survive] spider plots run up to 1, starting at 95% of the
                    // lowest value drawn. The major step depends on that value: above 0.9 gives
                    // 0.01, above 0.8 gives 0.02, else 0.05. For example, a lowest value of 0.85
                    // starts the axis at 0.8075 with steps of 0.02.
                    chartTG.ChartArea.AxisY.Max = 1;
                    chartTG.ChartArea.AxisY2.Max = 1;
                    chartTG.ChartArea.AxisY.Min = min * 0.95;
                    chartTG.ChartArea.AxisY2.Min = min * 0.95;
                    chartTG.ChartArea.AxisY.AutoMajor = false;
                    chartTG.ChartArea.AxisY2.AutoMajor = false;
                    if (min > 0.9)
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.01;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.01;
                    }
                    else if (min > 0.8)
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.02;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.02;
                    }
                    else
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.05;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.05;
                    }
                }
                chartTG.ChartArea.AxisX.ValueLabels.Clear();
                chartTG.ChartArea.AxisX.AnnoMethod = C1.Win.C1Chart.AnnotationMethodEnum.Values;
                chartTG.ChartArea.AxisX.TickMinor = C1.Win.C1Chart.TickMarksEnum.Outside;
            }
            else if (cboTG_PlotMaster.SelectedIndex == 8 || cboTG_PlotMaster.SelectedIndex == 9 || cboTG_PlotMaster.SelectedIndex == 10 || cboTG_PlotMaster.SelectedIndex == 11 || cboTG_PlotMaster.SelectedIndex == 12)
            {
                // Min-max plot: one vertical bar per ST variable, running from the mean result at
                // its first level to the mean at its last level, with a box at the base result.
                if (!fetchSTsumVars())
                {
                    label31.Visible = true;
                    chartTG.Visible = false;
                    return;
                }
                label31.Visible = false;
                chartTG.Visible = true;
                chklistTGPopulations.Visible = false;
                chklistTGScenes.Visible = false;
                btnTG_checkAll.Visible = btnTG_uncheckAll.Visible = label17.Visible = label34.Visible = false;
                pnlTGBinWidth.Visible = false;
                pnlTGCustomSpec.Visible = false;
                // Only the "other variable" min-max plot shows the spider-variable chooser.
                if (cboTG_PlotMaster.SelectedIndex == 12)
                {
                    pnlTGCustomSpec.Visible = true;
                    lblSpiderVar.Visible = true;
                    cboSpiderVar.Visible = true;
                }
                else
                {
                    pnlTGCustomSpec.Visible = false;
                    lblSpiderVar.Visible = false;
                    cboSpiderVar.Visible = false;
                }
                pnlTGRelative.Visible = false;
                btnTGLabelsEdit.Visible = false;
                btnTGLabelsRemove.Visible = false; 
                //RunSTstats
                int tc = -1;
                // Same column choice as the spider plots; plot type 10 also reads PE and is turned
                // into 1-PE.
                if (cboTG_PlotMaster.SelectedIndex == 8)
                    tc = stsumVars.IndexOf("N-all");
                else if (cboTG_PlotMaster.SelectedIndex == 9)
                {
                    if (!cboTGYAxis.Items.Contains("GeneDiv"))
                        MessageBox.Show("Genetics not available for Population-based models.");
                    tc = stsumVars.IndexOf("GeneDiv");
                }
                else if (cboTG_PlotMaster.SelectedIndex == 10)
                    tc = stsumVars.IndexOf("PE");
                else if (cboTG_PlotMaster.SelectedIndex == 11)
                {
                    tc = stsumVars.IndexOf("stoch-r");
                    if (tc < 0)
                        tc = stsumVars.IndexOf("stoc-r");
                }
                else if (cboTG_PlotMaster.SelectedIndex == 12)
                {
                    tc = stsumVars.IndexOf(cboSpiderVar.SelectedItem.ToString());
                    if (tc < 0)
                        tc = stsumVars.IndexOf("N-all");
                }

                if (tc < 0)
                {
                    MessageBox.Show("Something is wrong in Min-Max plots: can't find selected plot");
                    Cursor.Current = Cursors.Default;
                    return;
                }
                if (!getSTfactorResults(tc))
                {
                    MessageBox.Show("ST did not use discrete values; cannot show Min-Max plot.");
                    Cursor.Current = Cursors.Default;
                    return;
                }
                chartTG.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
                chartTG.ChartArea.AxisX.Text = "ST variable";
                chartTG.ChartArea.AxisY.Text = stsumVars[tc];
                if (tc == 3)
                    chartTG.ChartArea.AxisY.Text = "P[survive]";
                chartTG.Legend.Visible = false;
                // Variables sit at X = 1..n with one unit of margin on each side, and are labelled
                // by their descriptions through ValueLabels.
                chartTG.ChartArea.AxisX.Max = STanalysis.STvars.Count + 1;
                chartTG.ChartArea.AxisX.Min = 0;
                chartTG.ChartArea.AxisX.AnnoMethod = C1.Win.C1Chart.AnnotationMethodEnum.ValueLabels;
                chartTG.ChartArea.AxisX.ValueLabels.Clear();
                // One base box per variable, all at the same height, since the base run is shared.
                if (BaseResult != -999.999)
                {
                    C1.Win.C1Chart.ChartDataSeries w2 = new C1.Win.C1Chart.ChartDataSeries();
                    chartTG.ChartGroups.Group0.ChartData.SeriesList.Add(w2);
                    w2.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.Box;
                    w2.SymbolStyle.Color = colorList[0];
                    w2.SymbolStyle.Size = 10;
                    w2.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.None;
                    for (c = 0; c < STanalysis.STvars.Count; c++)
                    {
                        w2.X.Add(c + 1);
                        w2.Y.Add(BaseResult);
                    }
                }
                //RunSTstats
                List<double> mins = new List<double>();
                List<double> maxs = new List<double>();
                // "mins" holds the mean at the first level and "maxs" the mean at the last level;
                // either can be the larger, so the Y range below compares both.
                for (i = 0; i < STanalysis.STvars.Count; i++)
                {
                    mins.Add(vortex10lib.stats.Mean(STresults[i][0]));
                    maxs.Add(vortex10lib.stats.Mean(STresults[i].Last()));
                }
                // The bars go in group 1 as HiLo bars, in a single series coloured colorList[0].
                chartTG.ChartGroups.Group1.ChartType = Chart2DTypeEnum.HiLoOpenClose;
                chartTG.ChartGroups.Group1.HiLoData.FullWidth = true;
                // Seeded from the base result so the baseline markers stay inside the Y range when
                // a base row was read; without one, from the first variable's low end.
                double minY = (BaseResult != -999.999) ? BaseResult : mins[0];
                double maxY = (BaseResult != -999.999) ? BaseResult : mins[0];
                C1.Win.C1Chart.ChartDataSeries w = new C1.Win.C1Chart.ChartDataSeries();
                chartTG.ChartGroups.Group1.ChartData.SeriesList.Add(w);
                w.LineStyle.Color = colorList[0]; 
                // Each bar gets its first-level mean in Y and Y2 and its last-level mean in Y1 and
                // Y3.
                for (k = 0; k < STanalysis.STvars.Count; k++)
                {
                    C1.Win.C1Chart.ValueLabel lab = new C1.Win.C1Chart.ValueLabel();
                    lab.Text = STanalysis.STvars[k].description;
                    lab.NumericValue = k + 1;
                    chartTG.ChartArea.AxisX.ValueLabels.Add(lab);
                    chartTG.ChartArea.AxisX.ValueLabels[k].NumericValue = k + 1;
                    w.X.Add(k + 1);
                    w.Y.Add(mins[k]);
                    w.Y2.Add(mins[k]);
                    double tempy = Math.Min(mins[k], maxs[k]);
                    if (tempy < minY)
                        minY = tempy;
                    w.Y1.Add(maxs[k]);
                    w.Y3.Add(maxs[k]);
                    tempy = Math.Max(mins[k], maxs[k]);
                    if (tempy > maxY)
                        maxY = tempy;
                }
                // 5% padding outward on each end, as in the spider plot.
                chartTG.ChartArea.AxisY.Max = maxY + Math.Abs(maxY) * 0.05;
                chartTG.ChartArea.AxisY2.Max = maxY + Math.Abs(maxY) * 0.05;
                chartTG.ChartArea.AxisY.Min = minY - Math.Abs(minY) * 0.05;
                chartTG.ChartArea.AxisY2.Min = minY - Math.Abs(minY) * 0.05;
                chartTG.ChartArea.AxisY.AutoMajor = true;
                chartTG.ChartArea.AxisY.AutoMinor = true;
                chartTG.ChartArea.AxisY2.AutoMajor = true;
                chartTG.ChartArea.AxisY2.AutoMinor = true;
                chartTG.ChartArea.AxisX.AutoMajor = true;
                // Minor ticks are turned off so that only the labelled variable positions are
                // marked.
                chartTG.ChartArea.AxisX.AutoMinor = false;
                chartTG.ChartArea.AxisX.UnitMinor = 0;
                // GeneDiv and P[survive] get the same 1-capped axis and step rules as the spider
                // plots.
                if (cboTG_PlotMaster.SelectedIndex == 9)
                {
                    chartTG.ChartArea.AxisY.Max = 1;
                    chartTG.ChartArea.AxisY2.Max = 1;
                    chartTG.ChartArea.AxisY.Min = minY * 0.95;
                    chartTG.ChartArea.AxisY2.Min = minY * 0.95;
                    chartTG.ChartArea.AxisY.AutoMajor = false;
                    chartTG.ChartArea.AxisY2.AutoMajor = false;
                    if (minY > 0.9)
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.01;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.01;
                    }
                    else if (minY > 0.8)
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.02;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.02;
                    }
                    else
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.05;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.05;
                    }
                }
                else if (cboTG_PlotMaster.SelectedIndex == 10)
                {
                    chartTG.ChartArea.AxisY.Max = 1;
                    chartTG.ChartArea.AxisY2.Max = 1;
                    chartTG.ChartArea.AxisY.Min = minY * 0.95;
                    chartTG.ChartArea.AxisY2.Min = minY * 0.95;
                    chartTG.ChartArea.AxisY.AutoMajor = false;
                    chartTG.ChartArea.AxisY2.AutoMajor = false;
                    if (minY > 0.9)
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.01;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.01;
                    }
                    else if (minY > 0.8)
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.02;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.02;
                    }
                    else
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.05;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.05;
                    }
                }
                // stoch-r gets the same span-based major step as its spider plot.
                if (cboTG_PlotMaster.SelectedIndex == 11) //adjust axis values for where the plot shows increase in stoch r but view is limited to lower part
                {
                    chartTG.ChartArea.AxisY.AutoMajor = false;
                    chartTG.ChartArea.AxisY2.AutoMajor = false;
                    if (maxY - minY < 0.1)
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.01;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.01;
                    }
                    else if (maxY - minY < 0.2)
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.02;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.02;
                    }
                    else
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.05;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.05;
                    }
                }
            }
            else //normal plot
            {
                // Time-series plot: one line per checked population of each checked sample, with
                // the census point on X and the chosen variable and stat on Y.
                chklistTGPopulations.Visible = true;
                chklistTGScenes.Visible = true;
                btnTG_checkAll.Visible = btnTG_uncheckAll.Visible = label17.Visible = label34.Visible = true;
                pnlTGBinWidth.Visible = false;
                pnlTGRelative.Visible = false;
                //RunSTnormal
                List<string> seriesLabels = new List<string>();
                string lab;
                // Samples are taken in the order they appear in the list, and both the label loop
                // and the value loop below rely on that same order.
                for (c = 0; c < chklistTGScenes.CheckedItems.Count; c++)
                    seriesLabels.Add(chklistTGScenes.CheckedItems[c].ToString());
                pnlTGCustomSpec.Visible = true;
                int ly = 0;
                // Only the custom plot (the last item) reads the year limit; a non-number there
                // makes Convert.ToInt32 throw.
                if (cboTG_PlotMaster.SelectedIndex == cboTG_PlotMaster.Items.Count - 1 && txtTG_maxYears != null && txtTG_maxYears.Text != "")
                    ly = Convert.ToInt32(txtTG_maxYears.Text);
                chartTG.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
                chartTG.Legend.Visible = showLegend;
                // yearMax is nYears, reduced to the limit when the limit is positive and smaller.
                // For example, nYears 100, 2 censuses and a limit of 50 give columns 0..100.
                int yearMax = ScBase.nYears;
                int poppydataPerYear = ScBase.nCensus;
                if (ly > 0 && yearMax > ly)
                    yearMax = ly;
                // X positions are census indices 0..yearMax*nCensus, not years.
                List<object> vCol = new List<object>();
                for (c = 0; c <= yearMax * poppydataPerYear; c++)
                    vCol.Add(c);
                //collect labels of the selected scenarios and populations
                for (c = 0; c < seriesLabels.Count; c++)
                {
                    for(pop = 0; pop < ScBase.pops.Count; pop++)
                    {
                        // Rows are collected per sample: its checked populations first, then its
                        // metapopulation. Each row's label is the TGlabels entry at that item's
                        // position in the population list.
                        lab = seriesLabels[c] + " " + ScBase.pops[pop].name;
                        if (chklistTGPopulations.CheckedItems.Contains(lab))
                            Rlabels.Add(TGlabels[chklistTGPopulations.FindStringExact(lab)]);
                    }
                    if (ScBase.pops.Count > 1)
                    {
                        lab = seriesLabels[c] + " Metapopulation";
                        if (chklistTGPopulations.CheckedItems.Contains(lab))
                            Rlabels.Add(TGlabels[chklistTGPopulations.FindStringExact(lab)]);
                    }
                }
                // Row i of rtable must belong to Rlabels[i], so the value loop below walks samples
                // and populations in exactly the same order.
                rtable = new object[Rlabels.Count, vCol.Count];
                // Error-bar ends are kept only when a bar type other than None is chosen; a null
                // chartMin means no bars.
                if (cboTG_ErrorBars.SelectedIndex > 0)
                {
                    chartMin = new object[Rlabels.Count, vCol.Count];
                    chartMax = new object[Rlabels.Count, vCol.Count];
                }
                i = 0;
                for (c = 0; c < seriesLabels.Count; c++)
                {
                    // The sample's position in the sample list picks its GS/PS counts for
                    // GetPopDataPoint.
                    int loadedSceneIndex = chklistTGScenes.Items.IndexOf(seriesLabels[c]);
                    for(pop = 0; pop < ScBase.pops.Count; pop++)
                    {
                        if (!chklistTGPopulations.CheckedItems.Contains(seriesLabels[c] + " " + ScBase.pops[pop].name))
                            continue;
                        int r = GetDataRow(seriesLabels[c], ScBase.pops[pop].name);
                        // Stops at the shorter of the data length and the year limit.
                        for (j = 0; j <= ScBase.nYears * ScBase.nCensus && j <= yearMax * poppydataPerYear; j++)//
                        {
                            // A row for a sample that was never loaded is filled with zeros.
                            if (r < 0)
                                rtable[i, j] = 0;
                            else
                            {
                                rtable[i, j] = GetPopDataPoint(loadedSceneIndex, r, cboTGYAxis.SelectedItem.ToString(), cboTGStat.SelectedItem.ToString(), j);
                                if (chartMin != null && rtable[i, j] != null)
                                {
                                    double deltaY = 0;
                                    // The bar half-width is chosen the same way as for spider
                                    // plots, but read from this variable's own SE or SD columns;
                                    // for example, "95% CI of mean" passes the SE column and 95 to
                                    // ConfidenceInterval.
                                    if (cboTG_ErrorBars.SelectedItem.ToString().StartsWith("SE"))
                                        deltaY = Convert.ToDouble(GetPopDataPoint(loadedSceneIndex, r, cboTGYAxis.SelectedItem.ToString(), "Standard Error", j));
                                    else if (cboTG_ErrorBars.SelectedItem.ToString() == "SD")
                                        deltaY = Convert.ToDouble(GetPopDataPoint(loadedSceneIndex, r, cboTGYAxis.SelectedItem.ToString(), "Standard Deviation", j));
                                    else if (cboTG_ErrorBars.SelectedItem.ToString().Contains("CI"))
                                    {
                                        deltaY = Convert.ToDouble(GetPopDataPoint(loadedSceneIndex, r, cboTGYAxis.SelectedItem.ToString(), "Standard Error", j));
                                        if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                            deltaY = vortex10lib.stats.ConfidenceInterval(deltaY, 95, ScBase.nRuns);
                                        else deltaY = vortex10lib.stats.ConfidenceInterval(deltaY, 90, ScBase.nRuns);
                                    }
                                    else if (cboTG_ErrorBars.SelectedItem.ToString().Contains("distribution"))
                                    {
                                        deltaY = Convert.ToDouble(GetPopDataPoint(loadedSceneIndex, r, cboTGYAxis.SelectedItem.ToString(), "Standard Deviation", j));
                                        if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                            deltaY = vortex10lib.stats.ConfidenceInterval(deltaY, 95, ScBase.nRuns);
                                        else deltaY = vortex10lib.stats.ConfidenceInterval(deltaY, 90, ScBase.nRuns);
                                    }
                                    // A null value gets no bar ends, and its cells stay null.
                                    chartMin[i, j] = Convert.ToDouble(rtable[i, j]) - deltaY;
                                    chartMax[i, j] = Convert.ToDouble(rtable[i, j]) + deltaY;
                                }
                            }
                        }
                        i++;
                    }
                    // The metapopulation row follows the sample's populations, matching its place
                    // in Rlabels.
                    if (ScBase.pops.Count > 1 && chklistTGPopulations.CheckedItems.Contains(seriesLabels[c] + " Metapopulation"))
                    {
                        for (j = 0; j <= ScBase.nYears * ScBase.nCensus  && j <= yearMax * poppydataPerYear; j++)
                        {
                            int r = GetDataRow(seriesLabels[c], "Metapopulation");
                            if(r < 0)
                                rtable[i, j] = 0;
                            else
                            {
                                rtable[i, j] = GetPopDataPoint(loadedSceneIndex, r, cboTGYAxis.SelectedItem.ToString(), cboTGStat.SelectedItem.ToString(), j);
                                if (chartMin != null && rtable[i, j] != null)
                                {
                                    double deltaY = 0;
                                    if (cboTG_ErrorBars.SelectedItem.ToString().StartsWith("SE"))
                                        deltaY = Convert.ToDouble(GetPopDataPoint(loadedSceneIndex, GetDataRow(seriesLabels[c], "Metapopulation"), cboTGYAxis.SelectedItem.ToString(), "Standard Error", j)); 
                                    else if (cboTG_ErrorBars.SelectedItem.ToString() == "SD")
                                        deltaY = Convert.ToDouble(GetPopDataPoint(loadedSceneIndex, GetDataRow(seriesLabels[c], "Metapopulation"), cboTGYAxis.SelectedItem.ToString(), "Standard Deviation", j)); 
                                    else if (cboTG_ErrorBars.SelectedItem.ToString().Contains("CI"))
                                    {
                                        deltaY = Convert.ToDouble(GetPopDataPoint(loadedSceneIndex, r, cboTGYAxis.SelectedItem.ToString(), "Standard Error", j));
                                        if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                            deltaY = vortex10lib.stats.ConfidenceInterval(deltaY, 95, ScBase.nRuns);
                                        else deltaY = vortex10lib.stats.ConfidenceInterval(deltaY, 90, ScBase.nRuns);
                                    }
                                    else if (cboTG_ErrorBars.SelectedItem.ToString().Contains("distribution"))
                                    {
                                        deltaY = Convert.ToDouble(GetPopDataPoint(loadedSceneIndex, r, cboTGYAxis.SelectedItem.ToString(), "Standard Deviation", j));
                                        if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95"))
                                            deltaY = vortex10lib.stats.ConfidenceInterval(deltaY, 95, ScBase.nRuns);
                                        else deltaY = vortex10lib.stats.ConfidenceInterval(deltaY, 90, ScBase.nRuns);
                                    }
                                    chartMin[i, j] = Convert.ToDouble(rtable[i, j]) - deltaY;
                                    chartMax[i, j] = Convert.ToDouble(rtable[i, j]) + deltaY;
                                }
                            }
                        }
                        i++;
                    }
                }
                // Only the custom plot shows the stat chooser, giving titles like "Mean(N-all)";
                // the preset plots show the variable name alone.
                if (cboTGStat.Visible)
                    chartTG.ChartArea.AxisY.Text = cboTGStat.SelectedItem.ToString() + "(" + cboTGYAxis.SelectedItem.ToString() + ")";
                else chartTG.ChartArea.AxisY.Text = cboTGYAxis.SelectedItem.ToString();

                //Grid
                fgTG.Rows.Count = Rlabels.Count + 2;
                // Two fixed heading rows: row 0 says "Years", or "Census" when there are several
                // censuses per year, and row 1 holds each column's census index.
                fgTG.Rows.Fixed = 2;
                fgTG.Cols.Count = vCol.Count + 1;
                lab = "Years";
                if (poppydataPerYear > 1)
                    lab = "Census";
                if (vCol.Count > 0)
                {
                    for (c = 0; c < vCol.Count; c++)
                    {
                        fgTG[0, c + 1] = lab;
                        fgTG[1, c + 1] = vCol[c];
                    }

                    fgTG[1, 0] = "Populations";
                    for (c = 0; c < Rlabels.Count; c++)
                    {
                        fgTG[c + 2, 0] = Rlabels[c];
                        for (j = 0; j < vCol.Count; j++)
                            fgTG[c + 2, j + 1] = rtable[c, j];
                    }
                    fgTG.AutoSizeCols();
                    fgTG.Rows[0].AllowMerging = true;
                    fgTG.Cols[0].TextAlignFixed = TextAlignEnum.LeftCenter;
                    for (i = 1; i < fgTG.Cols.Count; i++)
                    {
                        fgTG.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
                        fgTG.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    }
                    // The X-axis title reuses the heading text.
                    chartTG.ChartArea.AxisX.Text = fgTG[0, 1].ToString();

                    //Graph
                    for (c = fgTG.Rows.Fixed; c < fgTG.Rows.Count; c++)
                    {
                        // Lines are built back from the grid: one per data row, named by its row
                        // heading, coloured from Blue onward, with X taken from heading row 1
                        // whenever it parses as a number.
                        C1.Win.C1Chart.ChartDataSeries w = new C1.Win.C1Chart.ChartDataSeries();
                        chartTG.ChartGroups.Group0.ChartData.SeriesList.Add(w);
                        w.Label = fgTG[c, 0].ToString();
                        w.LegendEntry = true;
                        w.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
                        w.LineStyle.Thickness = 2;
                        w.LineStyle.Color = colorList[(c - fgTG.Rows.Fixed) % colorList.Count];
                        for (i = 1; i < fgTG.Cols.Count; i++)
                        {
                            if (fgTG[1, i] != null && JPUtils.IsDouble(fgTG[1, i].ToString()))
                                w.X.Add(fgTG[1, i]);
                            else w.X.Add(i - 1);
                            // Null cells add no Y value.
                            if (fgTG[c, i] != null)
                                w.Y.Add(fgTG[c, i]);
                        }
                    }

                    // The X axis ends at the last census shown.
                    chartTG.ChartArea.AxisX.Max = yearMax * poppydataPerYear;
                    chartTG.ChartArea.AxisX.Min = 0;
                }
                double minY = 0;
                double maxY = 0;
                // With error bars, the Y range is exactly the lowest bar bottom to the highest bar
                // top, with no padding; without them, the chart picks its own range.
                if (chartMin != null && chartMin.GetLength(0) > 0)
                {
                    chartTG.ChartGroups.Group1.ChartType = Chart2DTypeEnum.HiLoOpenClose;
                    chartTG.ChartGroups.Group1.HiLoData.FullWidth = true;
                    // Seeded from the first row's first census point.
                    minY=Convert.ToDouble(chartMin[0, 0]);
                    maxY = Convert.ToDouble(chartMax[0, 0]);
                    for (c = 0; c <= chartMin.GetUpperBound(0); c++)
                    {
                        C1.Win.C1Chart.ChartDataSeries w = new C1.Win.C1Chart.ChartDataSeries();
                        chartTG.ChartGroups.Group1.ChartData.SeriesList.Add(w);
                        w.LineStyle.Color = chartTG.ChartGroups.Group0.ChartData[c].LineStyle.Color;
                        w.LegendEntry = false;
                        for (j = 0; j <= chartMin.GetUpperBound(1); j++)
                        {
                            // Bars sit at X = census index j.
                            w.X.Add(j);
                            if (chartMin[c, j] != null)
                            {
                                w.Y.Add(chartMin[c, j]);
                                w.Y2.Add(chartMin[c, j]);
                                double tempy = Convert.ToDouble(chartMin[c, j]);
                                if (tempy<minY)
                                    minY = tempy;
                            }
                            if (chartMax[c, j] != null)
                            {
                                w.Y1.Add(chartMax[c, j]);
                                w.Y3.Add(chartMax[c, j]);
                                double tempy = Convert.ToDouble(chartMax[c, j]);
                                if (tempy > maxY)
                                    maxY = tempy;
                            }
                        }
                    }
                    chartTG.ChartArea.AxisY.Max = maxY;
                    chartTG.ChartArea.AxisY2.Max = maxY;
                    chartTG.ChartArea.AxisY.Min = minY;
                    chartTG.ChartArea.AxisY2.Min = minY;
                }
                else
                {
                    chartTG.ChartArea.AxisY.AutoMax = true;
                    chartTG.ChartArea.AxisY.AutoMin = true;
                }
                // Fixed ranges for the presets and for the matching custom choices. Mean GeneDiv
                // is capped at 1 with its bottom kept at or above 0, mean N-all and mean N-extant
                // start at 0, and mean P[survive] runs 0..1.01.
                if (cboTG_PlotMaster.SelectedIndex == 1 || ((cboTG_PlotMaster.SelectedIndex == 13 && cboTGYAxis.SelectedItem.ToString() == "GeneDiv" && cboTGStat.SelectedItem.ToString() == "Mean")))
                {
                    //report relative het between 0-1
                    chartTG.ChartArea.AxisY.Max = 1;
                    // Without bars there is no computed minimum, so the chart picks the bottom.
                    if (chartMin == null)
                        chartTG.ChartArea.AxisY.AutoMin = true;
                    else
                    {
                        chartTG.ChartArea.AxisY.Min = minY;
                        chartTG.ChartArea.AxisY2.Max = 1;
                        chartTG.ChartArea.AxisY2.Min = minY;
                    }
                    if (chartTG.ChartArea.AxisY.Min < 0)
                        chartTG.ChartArea.AxisY.Min = 0;
                    if (chartTG.ChartArea.AxisY2.Min < 0)
                        chartTG.ChartArea.AxisY2.Min = 0;
                }
                else if (cboTG_PlotMaster.SelectedIndex == 0 || ((cboTG_PlotMaster.SelectedIndex == 13 && cboTGYAxis.SelectedItem.ToString() == "N-all" && cboTGStat.SelectedItem.ToString() == "Mean")))
                {
                    //never negative
                    chartTG.ChartArea.AxisY.Min = 0;
                    chartTG.ChartArea.AxisY2.Min = 0;
                }
                else if (cboTG_PlotMaster.SelectedIndex == 0 || ((cboTG_PlotMaster.SelectedIndex == 13 && cboTGYAxis.SelectedItem.ToString() == "N-extant" && cboTGStat.SelectedItem.ToString() == "Mean")))
                {
                    //never negative
                    chartTG.ChartArea.AxisY.Min = 0;
                    chartTG.ChartArea.AxisY2.Min = 0;
                }
                else if (cboTG_PlotMaster.SelectedIndex == 2 || ((cboTG_PlotMaster.SelectedIndex == 13 && cboTGYAxis.SelectedItem.ToString() == "P[survive]" && cboTGStat.SelectedItem.ToString() == "Mean")))
                {
                    chartTG.ChartArea.AxisY.Max = 1.01;
                    chartTG.ChartArea.AxisY2.Max = 1.01;
                    chartTG.ChartArea.AxisY.Min = 0;
                    chartTG.ChartArea.AxisY2.Min = 0;
                }
                // Restores numeric X labels and automatic ticks, which a previous min-max plot may
                // have switched to value labels.
                chartTG.ChartArea.AxisX.ValueLabels.Clear();
                chartTG.ChartArea.AxisX.AnnoMethod = C1.Win.C1Chart.AnnotationMethodEnum.Values;
                chartTG.ChartArea.AxisX.AutoMajor = true;
                chartTG.ChartArea.AxisX.TickMinor = C1.Win.C1Chart.TickMarksEnum.Outside;
                chartTG.ChartArea.AxisX.AutoMinor = true;
                chartTG.ChartArea.AxisY2.AutoMajor = true;
                chartTG.ChartArea.AxisY2.AutoMinor = true;
                chartTG.ChartArea.AxisY.AutoMajor = true;
                chartTG.ChartArea.AxisY.AutoMinor = true;
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Any stat other than Mean is itself a spread, so error bars are reset to None and locked.
        /// The hold keeps that reset from redrawing on its own, and the single redraw happens at
        /// the end.
        /// </summary>
        private void cboTGStat_SelectedIndexChanged(object sender, EventArgs e)
        {
            holdPlotUpdate = true;
            if (!cboTGStat.SelectedItem.ToString().Contains("Mean"))
            {
                //these choices have become errors rather than being averaged across the summary already.
                cboTG_ErrorBars.SelectedIndex = 0;
                cboTG_ErrorBars.Enabled = false;
            }
            else cboTG_ErrorBars.Enabled = true;
            holdPlotUpdate = false;
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Rebuilds the stat choices to match the columns GetPopDataPoint has for the variable.
        /// det-r and medianTE offer only Mean, P[survive] and P[extinction] offer Mean and Standard
        /// Error, and every other variable offers all three.
        /// </summary>
        private void cboTGYAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores clearing, which the plot-type handler does on purpose before choosing a
            // variable.
            if (cboTGYAxis.SelectedIndex < 0)
                return;
            cboTGStat.Items.Clear();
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
            // Moving from an empty list to index 0 raises cboTGStat's change event, and that
            // handler redraws.
            cboTGStat.SelectedIndex = 0;
        }

        /// <summary>
        /// Keeps the population list in step with the sample list. Selecting a checked sample adds
        /// its populations, with legend labels such as "ST(1):0.5; 10", and selecting an unchecked
        /// one removes them. TGlabels changes at the same indices as the list items each time.
        /// </summary>
        private void chklistTGScenes_SelectedValueChanged(object sender, EventArgs e)
        {
            // With nothing selected there is no sample to add or remove.
            int c = chklistTGScenes.SelectedIndex;
            if (c < 0)
                return;
            settingChkList = true;
            string vLab = chklistTGScenes.SelectedItem.ToString();
            if (chklistTGScenes.GetItemChecked(c))
            {
                //add pops to chklistTGPopulations
                string tlabel = vLab + ":" + Svals[c, 0].ToString();
                // The label lists the sample's value of every ST variable, separated by "; ".
                for (int sv = 1; sv < STanalysis.STvars.Count; sv++)
                    tlabel += "; " + Svals[c, sv].ToString();
                for (int i = 0; i < ScBase.pops.Count; i++)
                {
                    // Entries already present are left alone, so selecting the same checked sample
                    // again adds nothing.
                    if (chklistTGPopulations.FindStringExact(vLab + " " + ScBase.pops[i].name) < 0)
                    {
                        chklistTGPopulations.Items.Add(vLab + " " + ScBase.pops[i].name);
                        // A single-population model has its one population checked; with several
                        // populations, each one starts unchecked and only the metapopulation
                        // starts checked.
                        if (i == 0 && ScBase.nPops == 1) //only one population
                            chklistTGPopulations.SetItemChecked(chklistTGPopulations.Items.Count - 1, true);
                        else
                            chklistTGPopulations.SetItemChecked(chklistTGPopulations.Items.Count - 1, false);
                        // Both the item and its label are appended at the end, so they share the
                        // same index.
                        if (ScBase.pops.Count == 1)
                            TGlabels.Add(tlabel);
                        else
                            TGlabels.Add(tlabel + " " + ScBase.pops[i].name);
                    }
                }
                if (ScBase.pops.Count > 1 && chklistTGPopulations.FindStringExact(vLab + " Metapopulation") < 0)
                {
                    chklistTGPopulations.Items.Add(vLab + " Metapopulation");
                    chklistTGPopulations.SetItemChecked(chklistTGPopulations.Items.Count - 1, true);
                    TGlabels.Add(tlabel + " Metapopulation");
                }
            }
            else
            {
                //remove pops from chklistTGPopulations
                for (int i = 0; i < ScBase.pops.Count; i++)
                {
                    // The item and its label are removed at the same index to keep the two lists
                    // aligned.
                    int f = chklistTGPopulations.FindStringExact(vLab + " " + ScBase.pops[i].name);
                    if (f >= 0)
                    {
                        chklistTGPopulations.Items.RemoveAt(f);
                        TGlabels.RemoveAt(f);
                    }
                }
                if (ScBase.pops.Count > 1)
                {
                    int l = chklistTGPopulations.FindStringExact(vLab + " Metapopulation");
                    if (l >= 0)
                    {
                        chklistTGPopulations.Items.RemoveAt(l);
                        TGlabels.RemoveAt(l);
                    }
                }
            }
            // The population list's handler was skipped during the edits, so one redraw covers
            // them.
            settingChkList = false;
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Passes the chart to the main form's report.
        /// </summary>
        private void btnGTChartSendToReport_Click(object sender, EventArgs e)
        {
            frmMain.chartSendToReport(chartTG);
        }

        private void btnTGChartSave_Click(object sender, EventArgs e)
        {
            JPUtils.SaveChartToImageFile(chartTG);
        }

        private void btnTGChartPrint_Click(object sender, EventArgs e)
        {
            JPUtils.PrintChart(chartTG);
        }

        private void btnTGTableSave_Click(object sender, EventArgs e)
        {
            JPUtils.ExportFlexGrid(fgTG);
        }

        private void btnTGTablePrint_Click(object sender, EventArgs e)
        {
            JPUtils.PrintGrid(fgTG);
        }

        /// <summary>
        /// Sets up the controls for the chosen plot type. The preset time-series types choose their
        /// variable, and that selection chain, through Y axis then stat, redraws before the
        /// visibility settings further down in this method are applied.
        /// </summary>
        private void cboTG_PlotMaster_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboTG_PlotMaster.SelectedIndex < 0)
                return;
            // Clearing the Y variable first makes the assignment below a real change even when it
            // is the same variable; the handler ignores -1.
            cboTGYAxis.SelectedIndex = -1;
            // Error bars go back to None without their handler redrawing.
            holdPlotUpdate = true;
            cboTG_ErrorBars.SelectedIndex = 0;
            holdPlotUpdate = false;
            if (cboTG_PlotMaster.SelectedIndex == 0)
            {
                cboTGStat.SelectedIndex = 0;
                cboTGYAxis.SelectedItem = "N-all";
            }
            else if (cboTG_PlotMaster.SelectedIndex == 1)
            {
                // Without genetics, GeneDiv is not a choice, so the assignment below leaves the
                // selection at -1 and nothing redraws.
                if (!cboTGYAxis.Items.Contains("GeneDiv"))
                    MessageBox.Show("Genetics not available for Population-based models.");
                cboTGStat.SelectedIndex = 0;
                cboTGYAxis.SelectedItem = "GeneDiv";
            }
            else if (cboTG_PlotMaster.SelectedIndex == 2)
            {
                cboTGStat.SelectedIndex = 0;
                cboTGYAxis.SelectedItem = "P[survive]";
            }
            else
                cboTGYAxis.SelectedIndex = 0;
            bool spiderPlot = cboTG_PlotMaster.SelectedIndex == 3 || cboTG_PlotMaster.SelectedIndex == 4 || cboTG_PlotMaster.SelectedIndex == 5 || cboTG_PlotMaster.SelectedIndex == 6 || cboTG_PlotMaster.SelectedIndex == 7;
            bool minMaxPlot = cboTG_PlotMaster.SelectedIndex == 8 || cboTG_PlotMaster.SelectedIndex == 9 || cboTG_PlotMaster.SelectedIndex == 10 || cboTG_PlotMaster.SelectedIndex == 11 || cboTG_PlotMaster.SelectedIndex == 12;
            // Spider plots hide the sample and population lists and show the X-axis options.
            // Summary-based plots also hide the error-bar chooser.
            if (spiderPlot)
            {
                btnTG_checkAll.Visible = btnTG_uncheckAll.Visible =label17.Visible= label34.Visible = chklistTGPopulations.Visible = chklistTGScenes.Visible = false;
                pnlTGBinWidth.Visible = true;
                pnlTGRelative.Visible = true;
                cboTG_ErrorBars.Visible = false;
                label35.Visible = false;
            }
            else if (minMaxPlot)
            {
                btnTG_checkAll.Visible = btnTG_uncheckAll.Visible = label17.Visible = label34.Visible = chklistTGPopulations.Visible = chklistTGScenes.Visible = false;
                pnlTGBinWidth.Visible = false;
                pnlTGRelative.Visible = false;
                cboTG_ErrorBars.Visible = false;
                label35.Visible = false;
            }
            else
            {
                btnTG_checkAll.Visible = btnTG_uncheckAll.Visible = label17.Visible= label34.Visible = chklistTGPopulations.Visible = chklistTGScenes.Visible = true;
                pnlTGBinWidth.Visible = false;
                pnlTGRelative.Visible = false;
                cboTG_ErrorBars.Visible = true;
                label35.Visible = true;
            }
            // The plot-year box and its hint are hidden for every plot type.
            lblTG_PlotYear.Visible = txtTG_PlotYear.Visible = false;
            lblTG_Use0ForFinalYear.Visible = false;


            // Only the last item, "Custom Plot...", shows the year limit, variable and stat
            // controls.
            bool specifiedPlot = cboTG_PlotMaster.SelectedIndex == cboTG_PlotMaster.Items.Count - 1;
            pnlTGCustomSpec.Visible = specifiedPlot;
            label33.Visible = label32.Visible = txtTG_maxYears.Visible = label13.Visible = specifiedPlot;
            lblTGIWant.Visible = label19.Visible = cboTGStat.Visible = lblTGY.Visible = cboTGYAxis.Visible = specifiedPlot;
            // The two "other variable" types reuse the custom panel to show just the
            // spider-variable chooser.
            if (cboTG_PlotMaster.SelectedIndex == 7 || cboTG_PlotMaster.SelectedIndex == 12)//Configure for plotting by data (yearly) instead of survival
            {
                lblSpiderVar.Visible = true;
                cboSpiderVar.Visible = true;
                pnlTGCustomSpec.Visible = true;
                lblTGIWant.Visible = false;
                cboTGStat.Visible = false;
                label19.Visible = false;
                label13.Visible = false;
                label32.Visible = false;
                label33.Visible = false;
                txtTG_maxYears.Visible = false;
                cboTGYAxis.Visible = false;
                lblTGY.Visible = false;
            }
            else
            {
                lblSpiderVar.Visible = false;
                cboSpiderVar.Visible = false;
            }
        }

        private void txtTG_PlotYear_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                int i = Convert.ToInt16(txtTG_PlotYear.Text);
                e.Cancel = i < 0;
            }
            catch
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Redraws once the plot-year text has been accepted.
        /// </summary>
        private void txtTG_PlotYear_Validated(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }

        private void chartTG_DoubleClick(object sender, EventArgs e)
        {
            chartTG.ShowProperties();
        }

        /// <summary>
        /// Manual redraw with the current selections.
        /// </summary>
        private void btnUpdatePlot_Click(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Checking or selecting a population redraws, except while the sample handler is
        /// rebuilding the list.
        /// </summary>
        private void chklistTGPopulations_SelectedValueChanged(object sender, EventArgs e)
        {
            if (settingChkList)
                return;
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
        /// Opens the label editor over the chart. Spider types (3-7) edit SpiderLabels and the
        /// others edit TGlabels, one grid row per label below the heading row.
        /// </summary>
        private void btnTGLabelsEdit_Click(object sender, EventArgs e)
        {
            if (cboTG_PlotMaster.SelectedIndex > 2 && cboTG_PlotMaster.SelectedIndex < 8)
            {
                fgTGLabelEdits.Rows.Count = SpiderLabels.Count + 1;
                for (int i = 0; i < SpiderLabels.Count; i++)
                    fgTGLabelEdits[i + 1, 0] = SpiderLabels[i];
            }
            else
            {
                fgTGLabelEdits.Rows.Count = TGlabels.Count + 1;
                for (int i = 0; i < TGlabels.Count; i++)
                    fgTGLabelEdits[i + 1, 0] = TGlabels[i];
            }
            fgTGLabelEdits.Visible = true;
            fgTGLabelEdits.BringToFront();
            btnAcceptLabels.Visible = true;
            btnCancelLabelEdits.Visible = true;
            btnTGLabelsEdit.Visible = false;
            btnAcceptLabels.BringToFront();
            btnCancelLabelEdits.BringToFront();
            btnTGLabelsEdit.BringToFront();
        }

        /// <summary>
        /// Copies the grid text back into the same label list it was filled from, in row order,
        /// then hides the editor and redraws with the new names.
        /// </summary>
        private void btnAcceptLabels_Click(object sender, EventArgs e)
        {
            if (cboTG_PlotMaster.SelectedIndex > 2 && cboTG_PlotMaster.SelectedIndex < 8)
            {
                for (int i = 0; i < SpiderLabels.Count; i++)
                {
                    // Grid row i+1 holds label i, matching how the editor was filled.
                    SpiderLabels[i] = fgTGLabelEdits[i + 1, 0].ToString();
                }
            }
            else
            {
                for (int i = 0; i < TGlabels.Count; i++)
                {
                    TGlabels[i] = fgTGLabelEdits[i + 1, 0].ToString();
                }
            }
            fgTGLabelEdits.Visible = false;
            btnAcceptLabels.Visible = false;
            btnCancelLabelEdits.Visible = false;
            btnTGLabelsEdit.Visible = true;
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Hides the editor without copying anything back.
        /// </summary>
        private void btnCancelLabelEdits_Click(object sender, EventArgs e)
        {
            fgTGLabelEdits.Visible = false;
            btnAcceptLabels.Visible = false;
            btnCancelLabelEdits.Visible = false;
            btnTGLabelsEdit.Visible = true;
        }

        /// <summary>
        /// Fills STresults with every .stsum row's value of result column resVar, placed under the
        /// level of each ST variable the row varied, and sets BaseResult from the "(Base)" row. It
        /// returns false when the level values cannot be set up, a row is short or parsing fails.
        /// fetchSTsumVars must have run first, since this reads stsumstrings, stsumVars and svvars.
        /// </summary>
        private bool getSTfactorResults(int resVar)
        {
            // setSTvals prepares SVvals, the level values used as bins; the caller reports a false
            // result as an ST without discrete values.
            if(!STanalysis.setSTvals(STanalysis.LHS))
                return false;
            try
            {
                STresults = new List<List<List<double>>>();
                // Reset before reading, so a summary without a base row leaves the marker and no
                // baseline is drawn.
                BaseResult = -999.999;
                for (int i = 0; i < STanalysis.STvars.Count; i++)
                {
                    List<List<double>> SVlayer = new List<List<double>>();
                    for (int j = 0; j < STanalysis.SVvals[i].Count; j++)
                    {
                        List<double> results = new List<double>();
                        SVlayer.Add(results);
                    }
                    STresults.Add(SVlayer);
                }
                string[] s;
                for (int i = 1; i < stsumstrings.Count; i++)
                {
                    s = stsumstrings[i].Split(';');
                    // Each row needs at least the three leading fields plus every result and SV
                    // field.
                    if (s.Length < (3 + stsumVars.Count + svvars.Count))
                    {
                        MessageBox.Show("Error in stsum file; missing results. Try re-running the ST analysis.");
                        return false;
                    }
                    // With several populations, only the metapopulation rows ("Meta" in the third
                    // field) are used.
                    if (STanalysis.STbase.nPops > 1 && s[2].Trim() != "Meta")
                        continue;
                    // For the P[survive] plots (5 and 10), the PE value is stored as 1-PE.
                    if (s[0].Contains("(Base)"))
                    {
                        BaseResult = Convert.ToDouble(s[(3 + resVar)]);
                        if (cboTG_PlotMaster.SelectedIndex == 5 || cboTG_PlotMaster.SelectedIndex == 10)
                            BaseResult = 1 - BaseResult;
                    }
                    else
                    {
                        int minVarToCheck = 0, maxVarToCheck, imip = 0;
                        maxVarToCheck = STanalysis.STvars.Count;
                        // In a single-factor analysis, each run varies one variable. Runs are
                        // numbered through the variables' levels in turn: with 3 and 4 levels,
                        // runs 1-3 belong to the first variable and runs 4-7 to the second.
                        if (STanalysis.SingleFactor)
                        {
                            // The run number k of the row's "Name(k)" says which variable it varies.
                            int run = Convert.ToInt32(s[0].Substring(s[0].LastIndexOf('(') + 1).Trim().TrimEnd(')'));
                            for (int j = 0; j < STanalysis.STvars.Count; j++)
                            {
                                imip += STanalysis.SVvals[j].Count;
                                if (run - 1 < imip)
                                {
                                    minVarToCheck = j;
                                    break;
                                } 
                            }
                            maxVarToCheck = minVarToCheck + 1;
                        }
                        // A multi-factor row counts toward every variable, each at its own level.
                        for (int j = minVarToCheck; j < maxVarToCheck; j++)
                        {
                            int tbin = 0;
                            double sim = Convert.ToDouble(s[svvars[j]]);
                            // A zero value cannot be used as a divisor, so it is matched exactly
                            // from level 1 on; with no match it stays at level 0.
                            if (sim == 0)
                            {
                                for (int k = 1; k < STanalysis.SVvals[j].Count; k++)
                                {
                                    if (sim == STanalysis.SVvals[j][k])
                                    {
                                        tbin = k;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Otherwise the level whose ratio to the run's value is nearest 1
                                // wins. For example, with levels 0.5, 1 and 2 and a value of 0.9,
                                // the ratios are 0.56, 1.11 and 2.22, so level 1 is chosen.
                                double lrat = STanalysis.SVvals[j][0] / sim;
                                for (int k = 1; k < STanalysis.SVvals[j].Count; k++)
                                {
                                    double trat = STanalysis.SVvals[j][k] / sim;
                                    if (Math.Abs(trat - 1) < Math.Abs(lrat - 1))
                                    {
                                        tbin = k;
                                        lrat = trat;
                                    }

                                }
                            }
                            double v = Convert.ToDouble(s[3 + resVar]);
                            if (cboTG_PlotMaster.SelectedIndex == 5 || cboTG_PlotMaster.SelectedIndex == 10)
                                v = 1 - v;

                            // The same result value is added once for each variable that the row
                            // counts toward.
                            STresults[j][tbin].Add(v);
                        }
                    }


                }
            }
            catch
            {
                MessageBox.Show("Error getting ST results.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the analysis's .stsum and splits its header, from field 3 on, into result names
        /// (stsumVars) and SV column positions (svvars). It returns false when the file is missing,
        /// has no data row, or reading throws.
        /// </summary>
        private bool fetchSTsumVars()
        {
            try
            {
                stsumVars = new List<string>();
                svvars = new List<int>();
                stsumstrings = JPUtils.ReadFileToList(VPJ.outpath + "\\" + VPJ.name + "_" + STanalysis.STname + ".stsum");
                if (stsumstrings == null || stsumstrings.Count < 2)
                    return false;
                string[] s = stsumstrings[0].Split(';');
                for (int i = 3; i < s.Length; i++)
                {
                    if (s[i].Trim().StartsWith("SV"))
                        svvars.Add(i);
                    else
                        stsumVars.Add(s[i].Trim());
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        private void radioTG_standardizedX_CheckedChanged(object sender, EventArgs e)
        {
            // The Base/Midpoint choice is shown only while X is standardized.
            pnlTGRelative.Visible = radioTG_standardizedX.Checked;
            UpdateTableAndPlot();
        }

        private void radioTG_NotStandardizedX_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }

        private void radioTG_relBase_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }

        private void radioTG_relMidpoint_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }

        private void chartTG_DoubleClick_1(object sender, EventArgs e)
        {
            chartTG.ShowProperties();
        }

        /// <summary>
        /// Checks each sample in turn. Setting SelectedIndex to a new index fires the sample
        /// handler, which adds that sample's populations; when the index is already selected no
        /// event fires, so the handler is called directly. Each sample redraws once.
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
        /// Works like check all, with each call removing the sample's populations.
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
        /// KeyPreview is on, so F1 opens help from any control on the form.
        /// </summary>
        private void frmSTgraphs_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
                VortexHelp.LaunchHelp("STGraphs");
        }

        private void btnTGTableSendToReport_Click(object sender, EventArgs e)
        {

        }

        private void btnTGTableSave_Click_1(object sender, EventArgs e)
        {
            JPUtils.ExportFlexGrid(fgTG);
        }

        /// <summary>
        /// Toggles the legend state, then redraws so the chart applies it.
        /// </summary>
        private void btnTGLabelsRemove_Click(object sender, EventArgs e)
        {
            if (showLegend)
                ShowLegend(false);
            else
                ShowLegend(true);
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Stores the state and sets the legend button's text to the opposite action. The label
        /// edit button is shown only while the legend is, and the new state is returned.
        /// </summary>
        private bool ShowLegend(bool show)
        {
            showLegend = show;
            btnTGLabelsRemove.Visible = true;
            if (show)
            {
                btnTGLabelsRemove.Text = "Remove Legend";
                btnTGLabelsEdit.Visible = true;
            }
            else
            {
                btnTGLabelsRemove.Text = "Show Legend";
                btnTGLabelsEdit.Visible = false;
            }
            return showLegend;
        }

        private void cboSpiderVar_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores clearing when DisplayOutput refills the list.
            if (cboSpiderVar.SelectedIndex < 0)
                return;
            UpdateTableAndPlot();
        }

        /// <summary>
        /// Redraws for the new error-bar choice, unless holdPlotUpdate is set during a reset.
        /// </summary>
        private void cboTG_ErrorBars_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }

        private void btnTGTablePrint_Click_1(object sender, EventArgs e)
        {
            JPUtils.PrintGrid(fgTG);
        }
    }
}
