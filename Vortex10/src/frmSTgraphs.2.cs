/*
 * Lets the user pick a sensitivity-test analysis whose summary file exists, loads every sample's
 * .stdat time series into memory, and shows the results as a line plot with a table, a spider
 * plot, or a min-max bar plot. Choosing an analysis runs DisplayOutput, which rebuilds the
 * scenario list, the in-memory matrices and the drop-downs, then picks the first plot type.
 * cboTG_PlotMaster_SelectedIndexChanged sets which option panels are visible, and almost every
 * control event ends in UpdateTableAndPlot, which rebuilds both the chart and the table from
 * current state. Spider and min-max plots read the .stsum summary through fetchSTsumVars and then
 * getSTfactorResults, which groups results by the tested level of each ST variable. The flags
 * holdPlotUpdate and settingChkList stop redraws while the code itself is changing controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using vortex10lib;
using C1.Win.C1Chart;
using Vortex10Help;

namespace Vortex10
{

    public partial class frmSTgraphs : Form
    {

        /// <summary>
        /// Project that supplies the output folder, the project name and the list of ST analyses;
        /// every file path in this form is built as outpath + "\" + name + "_" + a scenario or
        /// analysis name + an extension.
        /// </summary>
        v10Project VPJ;
        /// <summary>
        /// While true, UpdateTableAndPlot returns at once; set around control changes made in code
        /// so that one user action leads to a single redraw.
        /// </summary>
        bool holdPlotUpdate = false;
        /// <summary>
        /// Analysis picked in cboTG_STAnalyses; stays null until the first selection, and most
        /// methods below dereference it without a check.
        /// </summary>
        STscenario STanalysis;
        /// <summary>
        /// Base scenario of the selected analysis; its pops, nYears, nCensus, nRuns, gstates and
        /// pstates set the shape of every loaded matrix and drop-down.
        /// </summary>
        Scenario ScBase;
        /// <summary>
        /// Whether the chart legend is drawn; changed only through ShowLegend.
        /// </summary>
        bool showLegend = true;


        /// <summary>
        /// Variable names offered in cboTGYAxis, built once per DisplayOutput from the first
        /// scenario file that loads, followed by GS1..GSn and PS1..PSn.
        /// </summary>
        private List<string> vDataHeaders = new List<string>();
        /// <summary>
        /// One matrix per scenario and population, plus one metapopulation matrix per scenario when
        /// there are several populations; rows are time steps 0..nYears*nCensus and columns are the
        /// semicolon fields of a .stdat data line.
        /// </summary>
        private List<double[,]> vData = new List<double[,]>();
        /// <summary>
        /// Parallel to vData: entry k is "&lt;scenario&gt; &lt;population&gt;" for matrix k, so
        /// GetDataRow finds a matrix by text.
        /// </summary>
        private List<string> vDataLabels = new List<string>();
        /// <summary>
        /// Count of PS variables in each loaded scenario, indexed by the scenario's position in
        /// chklistTGScenes.
        /// </summary>
        private List<int> vDataPSVars = new List<int>();
        /// <summary>
        /// Count of GS variables in each loaded scenario, indexed the same way as vDataPSVars.
        /// </summary>
        private List<int> vDataGSVars = new List<int>();
        /// <summary>
        /// Name of the selected analysis; part of every .stdat and .stsum file name.
        /// </summary>
        private string STname = "";

        /// <summary>
        /// Line labels kept parallel to chklistTGPopulations.Items: entry k labels item k, so
        /// adding and removing must always happen to both at the same index.
        /// </summary>
        private List<string> TGlabels = new List<string>();
        /// <summary>
        /// One legend label per ST variable for spider plots, in the order of STanalysis.STvars.
        /// </summary>
        private List<string> SpiderLabels = new List<string>();
        /// <summary>
        /// Result of the base scenario read from the .stsum file; the value -999.999 means no base
        /// row was found, and the baseline markers are then left out.
        /// </summary>
        double BaseResult = -999.999;

        /// <summary>
        /// Main window, used only to send the chart to the report.
        /// </summary>
        private frmMain frmMain;

        /// <summary>
        /// Seven line colors, chosen by index modulo the list length so any number of series can be
        /// drawn.
        /// </summary>
        List<System.Drawing.Color> colorList;
        /// <summary>
        /// Values of the SV columns at time 0 of each scenario's first population, indexed
        /// [scenario position, ST variable]; used to build line labels.
        /// </summary>
        double[,] Svals;
        /// <summary>
        /// True while chklistTGScenes_SelectedValueChanged is adding or removing population
        /// entries, so the population list's own handler does not redraw on each change.
        /// </summary>
        bool settingChkList;

        /// <summary>
        /// Names of the non-SV result columns of the .stsum header, taken from column 3 onward.
        /// </summary>
        List<string> stsumVars;
        /// <summary>
        /// Column positions of the SV columns in the .stsum header, one per ST variable in header
        /// order.
        /// </summary>
        List<int> svvars;
        List<string> stsumstrings;
        /// <summary>
        /// Spider and min-max data as STresults[variable][level] = list of results from every
        /// sample run at that level.
        /// </summary>
        List<List<List<double>>> STresults;
        /// <summary>
        /// Control fields; InitializeComponent creates them, sets their layout and wires their
        /// events.
        /// </summary>
        private ComboBox cboTG_ErrorBars;
        private Button btnTG_uncheckAll;
        private Button btnTG_checkAll;
        private CheckedListBox chklistTGPopulations;
        private CheckedListBox chklistTGScenes;
        private Panel pnlTGRelative;
        private RadioButton radioTG_relMidpoint;
        private RadioButton radioTG_relBase;
        private Label label1;
        private ComboBox cboTG_STAnalyses;
        private Label label26;
        private Label label34;
        private Label label17;
        private Panel pnlTGBinWidth;
        private Label lblTG_Use0ForFinalYear;
        private TextBox txtTG_PlotYear;
        private Label lblTG_PlotYear;
        private RadioButton radioTG_NotStandardizedX;
        private RadioButton radioTG_standardizedX;
        private Label label20;
        private Label label18;
        private RadioButton radioTGErrorSD;
        private RadioButton radioTGErrorSE;
        private RadioButton radioTGErrorNone;
        private Label label35;
        private ComboBox cboTG_PlotMaster;
        private Panel pnlTGCustomSpec;
        private ComboBox cboSpiderVar;
        private Label lblSpiderVar;
        private Label label33;
        private TextBox txtTG_maxYears;
        private Label label32;
        private Label label13;
        private Label label19;
        private ComboBox cboTGYAxis;
        private Label lblTGIWant;
        private ComboBox cboTGStat;
        private Label lblTGY;
        private TabControl tabTG;
        private TabPage tbpTGChart;
        private Label label31;
        private Button btnCancelLabelEdits;
        private Button btnAcceptLabels;
        private C1.Win.C1FlexGrid.C1FlexGrid fgTGLabelEdits;
        private C1Chart chartTG;
        private Panel panel12;
        private Button btnTGLabelsRemove;
        private Button btnTGLabelsEdit;
        private Button btnUpdatePlot;
        private Button btnTGChartPrint;
        private Button btnTGChartSave;
        private Button btnGTChartSendToReport;
        private TabPage tbpTGTable;
        private C1.Win.C1FlexGrid.C1FlexGrid fgTG;
        private Panel panel13;
        private Button btnUpdateTable;
        private Button btnTGTablePrint;
        private Button btnTGTableSave;
        private Button btnTGTableSendToReport;
        
        public frmSTgraphs(v10Project vpj, frmMain fMain)
        {
            // Controls must exist before the lines below fill them.
            InitializeComponent();
            VPJ = vpj;
            frmMain = fMain;
            cboTG_STAnalyses.Items.Clear();
            // Only analyses whose .stsum summary file exists are listed, so analyses that were
            // never run do not appear.
            for (int i = 0; i < VPJ.STs.Count; i++) if (ZaltaVia.NormeVia.FileExists(VPJ.outpath + "\\" + VPJ.name +  "_" + VPJ.STs[i].STname + ".stsum")) cboTG_STAnalyses.Items.Add(VPJ.STs[i].STname);
            // The chart stays hidden until UpdateTableAndPlot has drawn something into it.
            chartTG.Visible = false;
            if (cboTG_STAnalyses.Items.Count > 0)
            {
                // Hides the "No ST analyses have been run" message because there is at least one
                // analysis to show.
                label31.Visible = false;
                // This raises cboTG_STAnalyses_SelectedIndexChanged, which loads all data through
                // DisplayOutput before the plot type below is set.
                cboTG_STAnalyses.SelectedIndex = 0;
                // DisplayOutput has already set the plot type to 0, so this assignment changes
                // nothing and raises no second event.
                cboTG_PlotMaster.SelectedIndex = 0;         // set stripchart as default
            }
            else label31.Visible = true;

            // Blue comes first and is used for baseline markers and the first line of a time plot.
            colorList = new List<System.Drawing.Color>();
            colorList.Add(System.Drawing.Color.Blue);
            colorList.Add(System.Drawing.Color.Red);
            colorList.Add(System.Drawing.Color.LimeGreen);
            colorList.Add(System.Drawing.Color.DarkViolet);
            colorList.Add(System.Drawing.Color.Black);
            colorList.Add(System.Drawing.Color.DeepSkyBlue);
            colorList.Add(System.Drawing.Color.LightSeaGreen);

            // Builds tooltips for the form's controls from their Tag values.
            ZaltaVia.NormeVia.CreateToolTipsFromTagsForForm(this);
        }

        /* ****************************************************************************************************** */
        /* Combo box for selecting ST analysis
         * ****************************************************************************************************** */

        private void cboTG_STAnalyses_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first so that a name with no matching analysis is caught by the null test
            // below.
            STanalysis = null;
            for (int i = 0; i < VPJ.STs.Count; i++) {
                if (cboTG_STAnalyses.SelectedItem.ToString() == VPJ.STs[i].STname) {
                    STanalysis = VPJ.STs[i];
                    ScBase = STanalysis.STbase;
                    STname = STanalysis.STname;
                    break; }
            }
            // No analysis matches the selected name, so the form reports the error and closes.
            if (STanalysis == null) {
                MessageBox.Show("Error in STAnalysis Tables & Graphs");
                this.Close();
                return; }
            // Clearing the plot type first means that DisplayOutput's final assignment of 0 counts
            // as a change, so the plot-type handler runs and panels and plot are rebuilt; the
            // handler ignores this -1.
            cboTG_PlotMaster.SelectedIndex = -1;
            DisplayOutput();
        }
        /* ****************************************************************************************************** */

        /* ****************************************************************************************************** */
        /* Change menu on left based on analysis chosen
         * ****************************************************************************************************** */
        private void LoadDropDowns()
        {
            // Both check lists and both label lists are emptied together so that TGlabels stays
            // aligned with chklistTGPopulations.
            chklistTGScenes.Items.Clear();
            chklistTGPopulations.Items.Clear();
            TGlabels.Clear();
            SpiderLabels.Clear();

            // The base sample is listed first, then samples 1..nSampled; a sample whose .stdat
            // file is missing is skipped, so a list position need not equal the sample number.
            if (ZaltaVia.NormeVia.FileExists(VPJ.outpath +  "\\" + VPJ.name +  "_" + STname + "(Base).stdat")) chklistTGScenes.Items.Add(STname + "(Base)");
            for (int c = 1; c <= STanalysis.nSampled; c++)
            {
                if (ZaltaVia.NormeVia.FileExists(VPJ.outpath + "\\" + VPJ.name + "_" + STname + "(" + c.ToString() + ").stdat")) chklistTGScenes.Items.Add(STname + "(" + c.ToString() + ")");
            }
        }

        /* ****************************************************************************************************** 
         * Display table and graphs for selected analysis and year
         * ****************************************************************************************************** */
        private void DisplayOutput()
        {
            // Reloads everything for the selected analysis: scenario list, matrices, headers,
            // Svals and drop-downs.
            Cursor.Current = Cursors.WaitCursor;
            LoadDropDowns();
            vData.Clear();
            vDataLabels.Clear();
            vDataHeaders.Clear();
            vDataGSVars.Clear();
            vDataPSVars.Clear();

            // gcols and pcols keep the largest GS and PS counts over all scenarios so that the
            // headers cover every scenario; asIndx keeps the vData index of this scenario's first
            // population; n counts matrices added so far.
            int pcols = 0, gcols = 0, rw, pop, asIndx = 0;
            List<int> Svars = new List<int>();
            int n = 0;
            for (int c = 0; c < chklistTGScenes.Items.Count; c++)
            {
                // Each scenario in the list has its own .stdat file, named after the list text.
                List<string> sl = ZaltaVia.NormeVia.ReadFileToList(VPJ.outpath + "\\" + VPJ.name +  "_" + chklistTGScenes.Items[c].ToString() + ".stdat");
                // A file that cannot be read is skipped; any parse failure inside the block is
                // swallowed by the empty catch, and that scenario is then only partly loaded.
                if (sl != null)
                try
                {
                    // Prefix for the vDataLabels entries of this scenario.
                    string sx = chklistTGScenes.Items[c].ToString();
                    // HEADERS
                    if (vDataHeaders.Count == 0)
                    {
                        // These fixed names fill cboTGYAxis in this order, so index 5 is "N-all";
                        // the indexes must stay in step with the column map in GetPopDataPoint.
                        vDataHeaders.Add("P[survive]");
                        vDataHeaders.Add("P[extinction]");
                        vDataHeaders.Add("det-r");
                        vDataHeaders.Add("stoch-r");
                        vDataHeaders.Add("N-extant");
                        vDataHeaders.Add("N-all");
                        // ADD METAPOP ONLY ACOLS
                        if (!sl[6].Trim().StartsWith("Population-"))
                        {
                            vDataHeaders.Add("GeneDiv");
                            vDataHeaders.Add("Inbreeding");
                            vDataHeaders.Add("nAlleles");
                            vDataHeaders.Add("nLethals");
                        }
                        vDataHeaders.Add("TE");
                        vDataHeaders.Add("medianTE");
                    }
                    rw = 12;
                    if (sl[rw].Trim().StartsWith("GSVars"))
                    {
                        // The count is the text between the parentheses: for "GSVars(2)", j points
                        // just past "(" and the substring of length 1 gives 2.
                        int j = sl[rw].IndexOf("(") + 1;
                        vDataGSVars.Add(Convert.ToInt32(sl[rw].Substring(j, sl[rw].IndexOf(")") - j)));
                        // Keeps the largest GS count seen so far so that enough GS headers are
                        // made.
                        gcols = Math.Max(gcols, vDataGSVars[c]);
                        rw++;
                    }
                    else vDataGSVars.Add(0);



                    // Same parse for the optional PS count; a scenario without the line is stored
                    // with 0.
                    if (sl[rw].Trim().StartsWith("PSVars"))
                    {
                        int j = sl[rw].IndexOf("(") + 1;
                        vDataPSVars.Add(Convert.ToInt32(sl[rw].Substring(j, sl[rw].IndexOf(")") - j)));
                        pcols = Math.Max(pcols, vDataPSVars[c]);
                        rw++;
                    }
                    else vDataPSVars.Add(0);

                    // Get indices of SV vars to read
                    if (c == 0)
                    {
                        // From the header line of the first scenario only, records every column at
                        // 31 or beyond whose name starts with "SV"; Svals is sized from the
                        // scenario count and ST variable count at the same moment.
                        string[] strr = sl[rw].Split(';');
                        for (int v = 31; v < strr.Length; v++) if (strr[v].StartsWith("SV")) { Svars.Add(v); }
                        Svals = new double[chklistTGScenes.Items.Count, STanalysis.STvars.Count];
                    }

                    // Column count of each matrix: 31 fixed columns plus three per GS and three
                    // per PS variable; for example 2 GS and 1 PS give 31 + 6 + 3 = 40.
                    int vtp = 31 + vDataPSVars[c] * 3 + vDataGSVars[c] * 3;
                    // Reset for each scenario so that Svals is read from this scenario's own first
                    // population.
                    asIndx = 0;
                    // The first data line of the first population lies three lines below the
                    // header line.
                    rw += 3;
                    for (pop = 0; pop < ScBase.pops.Count; pop++)
                    {
                        // nYears*nCensus + 1 rows cover time step 0 through the last step
                        // inclusive; for example 50 years with 2 censuses give 101 rows.
                        vData.Add(new double[(ScBase.nYears * ScBase.nCensus + 1), vtp]);
                        for (int j = 0; j <= ScBase.nYears * ScBase.nCensus; j++)
                        {
                            // Each time step is one line; every field becomes a double, and a
                            // field that is not a number throws into the catch below.
                            string[] strr = sl[rw + j].Split(';');
                            for (int v = 0; v < strr.Length; v++) vData[n][j, v] = Convert.ToDouble(strr[v].Trim());
                        }
                        // Moves past this block's nYears*nCensus + 1 data lines and one more line
                        // to the start of the next population block.
                        rw += ScBase.nYears * ScBase.nCensus + 2;
                        // Remembers the matrix of the first population, whose time-0 row supplies
                        // this scenario's SV values.
                        if (pop == 0) asIndx = n;
                        n++;
                        // Label order matches vData order, which GetDataRow relies on.
                        vDataLabels.Add(sx + " " + ScBase.pops[pop].name);
                    }
                    // get base values for SV vars
                    for (int v = 0; v < Svars.Count; v++) Svals[c, v] = vData[asIndx][0, Svars[v]];
                    // Load Metapopuation 
                    if (ScBase.pops.Count > 1)
                    {
                        // With more than one population, the metapopulation block follows the last
                        // population block and is read with the same layout.
                        vData.Add(new double[(ScBase.nYears * ScBase.nCensus + 1), vtp]);
                        for (int j = 0; j <= ScBase.nYears * ScBase.nCensus; j++)
                        {
                            string[] strr = sl[rw + j].Split(';');
                            for (int v = 0; v < strr.Length; v++) vData[n][j, v] = Convert.ToDouble(strr[v].Trim());
                        }
                        n++;
                        vDataLabels.Add(sx + " Metapopulation");
                    }
                }
                catch { }
                // Restored on each pass through the loop, so the wait cursor only covers the first
                // scenario's load.
                Cursor.Current = Cursors.Default;
            }
            // GS and PS headers are appended after the fixed ones; GetPopDataPoint turns "GSk" and
            // "PSk" back into column positions.
            for (int c = 1; c <= gcols; c++) vDataHeaders.Add("GS" + c.ToString());
            for (int c = 1; c <= pcols; c++) vDataHeaders.Add("PS" + c.ToString());

            // Fill list of labeles for spiderplot
            SpiderLabels.Clear();
            // One spider label per ST variable, as "SV<number>:<description>", for example "SV1:"
            // followed by the first variable's description.
            for (int i = 0; i < STanalysis.STvars.Count; i++)
            {
                SpiderLabels.Add("SV" + (i + 1).ToString() + ":" + STanalysis.STvars[i].description );
            }

            // Fill combo boxes
            cboTGYAxis.Items.Clear();
            // Rebuilding the y-axis list first resets its selection; the assignment below then
            // raises cboTGYAxis_SelectedIndexChanged, which rebuilds the stat list.
            for (int c = 0; c < vDataHeaders.Count; c++) cboTGYAxis.Items.Add(vDataHeaders[c]);
            // Index 5 of the headers built above is "N-all".
            cboTGYAxis.SelectedIndex = 5;           // display N-all

            // Custom drop-down for Spider Plots: need metapopulation and later GeneDiv, inbr, etc if appropriate
            cboSpiderVar.Items.Clear();
            // Choices for "other variable" plots are names looked up later in the .stsum header;
            // when a name is not found there, the plot falls back to N-all.
            cboSpiderVar.Items.Add("N-extant");
            cboSpiderVar.Items.Add("nAlleles");
            cboSpiderVar.Items.Add("medianTE");
            cboSpiderVar.Items.Add("meanTE");
            for (int v = 0; v < ScBase.gstates; v++)
            {
                // Global-state labels starting with "SV" are left out, since those columns are the
                // tested variables themselves.
                if (!ScBase.gsfuncs[v].Label.StartsWith("SV")) cboSpiderVar.Items.Add(ScBase.gsfuncs[v].Label);
            }
            for (int v = 0; v < ScBase.pstates; v++)
            {
                // Population-state labels come from the first population only.
                cboSpiderVar.Items.Add(ScBase.pops[0].psfuncs[v].Label);
            }
            // Raises cboSpiderVar_SelectedIndexChanged, which asks for a redraw.
            cboSpiderVar.SelectedIndex = 0;


            // Because the analysis handler first set this to -1, this is a change and the
            // plot-type handler runs.
            cboTG_PlotMaster.SelectedIndex = 0;     // default stripchart
        }


        /* Get the indexed datapoint from one of the loaded scenarios: This is clumsy since indices are based on layout of .out files
        * ************************************************************************************************** */
        private object GetPopDataPoint(int loadedSceneIndex, int dataRow, string varName, string stat, int year)
        {
            // get year-1 since first row = y0
            if (year >= vData[dataRow].GetLength(0)) return null;

            // Column map of a .stdat matrix: each variable has a run of columns, and the method
            // picks one by stat text; "Mean..." gives the first, "Standard Error" the second, and
            // any other text the third, so "N-all" with "Standard Deviation" reads column 14.
            // P[survive] and P[extinction] have only two columns each, so any non-mean text gives
            // their second column. A year past the last row gives null.
            if (varName == "P[survive]")
            {
                if (stat.StartsWith("Mean")) return vData[dataRow][year, 1];
                else return vData[dataRow][year, 2];
            }
            if (varName == "P[extinction]")
            {
                if (stat.StartsWith("Mean")) return vData[dataRow][year, 3];
                else return vData[dataRow][year, 4];
            }
            // det-r has only a mean column; asking for any other stat gives null.
            if (varName == "det-r") 
                return stat.StartsWith("Mean") ? (object)vData[dataRow][year, 5] : null;
            if (varName == "stoch-r")
            {
                if (stat.StartsWith("Mean")) return vData[dataRow][year, 6];
                else if (stat == "Standard Error") return vData[dataRow][year, 7];
                else return vData[dataRow][year, 8];
            }
            if (varName == "N-extant")
            {
                if (stat.StartsWith("Mean")) return vData[dataRow][year, 9];
                else if (stat == "Standard Error") return vData[dataRow][year, 10];
                else return vData[dataRow][year, 11];
            }
            if (varName == "N-all")
            {
                if (stat.StartsWith("Mean")) return vData[dataRow][year, 12];
                else if (stat == "Standard Error") return vData[dataRow][year, 13];
                else return vData[dataRow][year, 14];
            }
            if (varName == "GeneDiv")
            {
                if (stat.StartsWith("Mean")) return vData[dataRow][year, 15];
                else if (stat == "Standard Error") return vData[dataRow][year, 16];
                else return vData[dataRow][year, 17];
            }
            // Matches the header "Inbreeding" by its prefix.
            if (varName.StartsWith("Inbr"))
            {
                if (stat.StartsWith("Mean")) return vData[dataRow][year, 18];
                else if (stat == "Standard Error") return vData[dataRow][year, 19];
                else return vData[dataRow][year, 20];
            }
            if (varName == "nAlleles")
            {
                if (stat.StartsWith("Mean")) return vData[dataRow][year, 21];
                else if (stat == "Standard Error") return vData[dataRow][year, 22];
                else return vData[dataRow][year, 23];
            }
            if (varName == "nLethals")
            {
                if (stat.StartsWith("Mean")) return vData[dataRow][year, 24];
                else if (stat == "Standard Error") return vData[dataRow][year, 25];
                else return vData[dataRow][year, 26];
            }
            // Read from columns 27 to 29; medianTE has only the single column 30 that follows.
            if (varName == "TE")
            {
                if (stat.StartsWith("Mean")) return vData[dataRow][year, 27];
                else if (stat == "Standard Error") return vData[dataRow][year, 28];
                else return vData[dataRow][year, 29];
            }
            if (varName == "medianTE")
            {
                return stat.StartsWith("Mean") ? (object)vData[dataRow][year, 30] : null;
            }
            if (varName.StartsWith("GS"))
            {
                // "GSk" gives ivar = k - 1 and columns 30 + 3*ivar + 1..3; for "GS2", ivar is 1
                // and the mean is column 34.
                int ivar = -1 + Convert.ToInt32(varName.Substring(2, varName.Length - 2));
                // A scenario with fewer GS variables than the header list gets null for the extra
                // ones.
                if (ivar < vDataGSVars[loadedSceneIndex])         // loadedSceneIndex = which base scenario are we looking at
                {
                    if (stat.StartsWith("Mean")) return vData[dataRow][year, 30 + ivar*3+1];
                    else if (stat == "Standard Error") return vData[dataRow][year, 30 + ivar*3+2];
                    else return vData[dataRow][year, 30 + ivar * 3 + 3];
                }
                else return null;
            }

           
            if (varName.StartsWith("PS"))
            {
                // PS columns follow all GS columns of the same scenario; with 2 GS variables,
                // "PS1" has its mean at 30 + 6 + 0 + 1 = 37.
                int ivar = -1 + Convert.ToInt32(varName.Substring(2, varName.Length - 2));
                // The PS count of the scenario that owns the row sets the limit; a higher index
                // gives null.
                if (ivar < vDataPSVars[loadedSceneIndex])
                {
                    if (stat.StartsWith("Mean")) return vData[dataRow][year, 30 + vDataGSVars[loadedSceneIndex] * 3 + ivar*3 + 1];
                    else if (stat == "Standard Error") return vData[dataRow][year, 30 + vDataGSVars[loadedSceneIndex] * 3 + ivar*3 + 2];
                    else return vData[dataRow][year, 30 + vDataGSVars[loadedSceneIndex] * 3 + ivar*3 + 3];
                }
                else return null;
            }
            // An unknown variable name gives null, which leaves an empty table cell.
            return null;
        }


        /// <summary>
        /// Returns -1 when no matrix has that label; callers then write 0 for the whole line.
        /// </summary>
        private int GetDataRow(string scname, string popName)
        {
            return vDataLabels.IndexOf(scname + " " + popName);
        }


        /* ************************************************************************************************** 
         * Update table and plot
         * ************************************************************************************************** */

        private void UpdateTableAndPlot()
        {
            // Plot-type indexes: 0-2 are fixed time plots, 3-7 spider plots, 8-12 min-max plots
            // and 13, the last item, the custom plot.
            if (holdPlotUpdate) return;

            // Get collection
            if (cboTG_PlotMaster.SelectedIndex == 3 || cboTG_PlotMaster.SelectedIndex == 4 || cboTG_PlotMaster.SelectedIndex == 5 || cboTG_PlotMaster.SelectedIndex == 6 || cboTG_PlotMaster.SelectedIndex == 7)  // spider plots
            {
                // NOP - just make sure table is cleared out
                fgTG.Rows.Count = 0;
            }
            else if (cboTG_PlotMaster.SelectedIndex == 8 || cboTG_PlotMaster.SelectedIndex == 9 || cboTG_PlotMaster.SelectedIndex == 10 || cboTG_PlotMaster.SelectedIndex == 11 || cboTG_PlotMaster.SelectedIndex == 12)  // min-max plots
            {
                // NOP - just make sure table is cleared out
                fgTG.Rows.Count = 0;
            }
            else if (chklistTGScenes.CheckedItems.Count == 0 || cboTGStat.SelectedIndex < 0 || cboTGYAxis.SelectedIndex < 0) { fgTG.Rows.Count = 0; return; }



            // Reached for spider and min-max types after the table has been emptied, and for other
            // types only when at least one scenario is checked and both a stat and a variable are
            // selected.
            Cursor.Current = Cursors.WaitCursor;
            chartTG.Visible = true;
        
            // The names do not match their use: in the spider branch x1 and y1 hold the running
            // minimum and maximum of plotted y values.
            double x1=0, x2=0, y1 = 0, y2 = 0;
            // Re-applies the legend button text and visibility from the current setting before the
            // series are rebuilt.
            ShowLegend(showLegend);
           
            // Group0 holds the lines or markers and Group1 the hi-lo bars used for error bars and
            // min-max ranges; both are cleared so that no old series remain.
            chartTG.ChartGroups.Group0.ChartData.SeriesList.Clear();                // erase chart
            chartTG.ChartGroups.Group1.ChartData.SeriesList.Clear();

            // DO SPIDER PLOT
            if (cboTG_PlotMaster.SelectedIndex == 3 || cboTG_PlotMaster.SelectedIndex == 4 || cboTG_PlotMaster.SelectedIndex == 5 || cboTG_PlotMaster.SelectedIndex == 6 || cboTG_PlotMaster.SelectedIndex == 7)
            {
                // Without a readable .stsum file with at least one data line, the "no ST analyses"
                // message replaces the chart.
                if (!fetchSTsumVars())
                {
                    label31.Visible = true;
                    chartTG.Visible = false;
                    Cursor.Current = Cursors.Default;
                    return;
                }
                label31.Visible = false;
                chartTG.Visible = true;
              
                // Spider plots are built from the .stsum file, not from the loaded scenarios, so
                // the scenario and population lists are hidden.
                chklistTGPopulations.Visible = chklistTGScenes.Visible = label17.Visible = label34.Visible = btnTG_checkAll.Visible = btnTG_uncheckAll.Visible = false;
                pnlTGBinWidth.Visible = true;
                // XAxis
                pnlTGRelative.Visible = radioTG_standardizedX.Checked;
                // The edit-labels button is only offered while the legend is shown.
                btnTGLabelsEdit.Visible = showLegend;
                
                // Index into stsumVars of the result column to plot; getSTfactorResults reads it
                // at column yindx + 3.
                int yindx = -1;

                // The P[survive] spider plot reads the "PE" column; getSTfactorResults stores 1
                // minus that value for this plot type.
                if (cboTG_PlotMaster.SelectedIndex == 3) yindx = stsumVars.IndexOf("N-all");
                else if (cboTG_PlotMaster.SelectedIndex == 4) { if (!cboTGYAxis.Items.Contains("GeneDiv")) MessageBox.Show("Genetics not available for Population-based models.");
                    yindx = stsumVars.IndexOf("GeneDiv"); }
                else if (cboTG_PlotMaster.SelectedIndex == 5) yindx = stsumVars.IndexOf("PE");
                else if (cboTG_PlotMaster.SelectedIndex == 6)
                {
                    yindx = stsumVars.IndexOf("stoch-r");
                    if (yindx < 0) yindx = stsumVars.IndexOf("stoc-r");                    // 2.5.0: there is a bug in 2.4.x output that lists "stoc-r"
                }
                else if (cboTG_PlotMaster.SelectedIndex == 7)
                {
                    // The chosen "other variable" is looked up by name; when the .stsum header
                    // lacks it, N-all is plotted.
                    yindx = stsumVars.IndexOf(cboSpiderVar.SelectedItem.ToString());
                    if (yindx < 0) yindx = stsumVars.IndexOf("N-all");
                }
                if (yindx < 0) { MessageBox.Show("Something is wrong in Spider plots: can't find selected plot"); Cursor.Current = Cursors.Default; return; }  // no stsum data for chosen option

                // Fills STresults and BaseResult; false means the tested values could not be set
                // up or the file was malformed.
                if (!getSTfactorResults(yindx))
                {
                    MessageBox.Show("ST did not use discrete values; cannot show Spider plot."); Cursor.Current = Cursors.Default; return;
                }

                // get SV vals, mean results
                List<List<double>> vals = new List<List<double>>();
                List<List<double>> meanres = new List<List<double>>();

                // Fixed 0..100 axis for the standardized views; the raw view replaces it below.
                double xmin = 0.0, xmax = 100.0;

                // Smallest and largest tested level of each ST variable, used for standardizing
                // and for the raw axis range.
                List<double> sxmin = new List<double>();
                List<double> sxmax = new List<double>();
                for (int c=0; c<SpiderLabels.Count; c++)
                {
                    List<double> dr = new List<double>();
                    List<double> dv = new List<double>();
                    
                    for (int i = 0; i < STresults[c].Count; i++)
                    {
                        // Each point is the mean of all results collected at that level.
                        double rsum = stats.Mean(STresults[c][i]);
                        dr.Add(rsum);

                        // The tested level itself becomes the x value before any standardizing.
                        double indOfThingTested = STanalysis.SVvals[c][i];
                        dv.Add(indOfThingTested);

                        if (i == 0) {
                            sxmin.Add(indOfThingTested);
                            sxmax.Add(indOfThingTested);
                        }
                        else {
                            if (sxmin[c] > indOfThingTested) sxmin[c] = indOfThingTested; 
                            if (sxmax[c] < indOfThingTested) sxmax[c] = indOfThingTested;  
                        }
                    }
                    meanres.Add(dr);
                    vals.Add(dv);
                }

                // range of Svars to plot = shift x-axis: center on 50
                if (radioTG_standardizedX.Checked)
                {
                    // Relative to base: the base value maps to 50 and the longer side of the
                    // tested range maps to half the axis; for base 10 and levels 5..20, the span
                    // is 2 * 10 = 20, so level 20 maps to 100 and level 5 to 25.
                    if (radioTG_relBase.Checked)
                    {
                        // center on 50 = base value
                        for (int c = 0; c < SpiderLabels.Count; c++)
                        {
                            double basept = STanalysis.STvars[c].baseVal;
                            double xloat = ((double)basept) - sxmin[c];
                            double hixat = sxmax[c] - ((double)basept);
                            if (hixat > xloat) xloat = 2.0 * hixat;
                            else xloat = 2.0 * xloat;

                            for (int i = 0; i < STresults[c].Count; i++)
                            {
                                vals[c][i] = 50.0 + 100.0 * (vals[c][i] -((double)(basept))) / xloat;
                            }
                        }
                    }
                    else
                    {
                        // center on 50 = midpoint; 0 = min, 100 = max
                        for (int c = 0; c < SpiderLabels.Count; c++)
                        {
                            // Relative to midpoint: the smallest level maps to 0 and the largest
                            // to 100; for levels 5..20, the midpoint is 12.5 and the span 15, so 5
                            // gives 0 and 20 gives 100.
                            double xloat = sxmax[c] - sxmin[c];
                            double xhiat = 0.5 * (sxmax[c] + sxmin[c]);
                            for (int i = 0; i < STresults[c].Count; i++)
                            {
                                vals[c][i] = 50.0 + 100.0 * (vals[c][i] - xhiat) / xloat;
                            }
                        }
                    }
                }
                else
                {
                    // Raw values: one x range from the smallest level of any variable to the
                    // largest of any variable.
                    xmin = sxmin[0];
                    xmax = sxmax[0];
                    for (int c = 1; c < SpiderLabels.Count; c++)
                    {
                        if (xmin > sxmin[c]) xmin = sxmin[c];
                        if (xmax < sxmax[c]) xmax = sxmax[c];
                    }
                }

                // sizes OK: load into table
                fgTG.Rows.Count = SpiderLabels.Count + 2;
                // Row 0 holds the merged column caption and row 1 the row header caption; ST
                // variables start at row 2.
                fgTG.Rows.Fixed = 2;

                // Enough columns for the variable with the most tested levels; shorter rows leave
                // their extra cells empty.
                int xcols = STresults[0].Count;
                for (int c=1;c<STresults.Count;c++) if (STresults[c].Count > xcols) xcols = STresults[c].Count;

                fgTG.Cols.Count = xcols + 1;        
                string xxs = "SV level; ";
                // When yindx is 3 the caption reads "P[survive]" instead of the column name, and
                // the y-axis title does the same below.
                if (yindx == 3) xxs += "P[survive]";
                else xxs += stsumVars[yindx];
                for (int c = 1; c < fgTG.Cols.Count; c++) fgTG[0, c] = xxs;
                fgTG[1, 0] = "ST variable";
                for (int c = 0; c < SpiderLabels.Count; c++)
                {
                    fgTG[c + 2, 0] = SpiderLabels[c];
                    for (int i = 0; i < STresults[c].Count; i++)
                    {
                        // Each cell shows "x value; mean result", for example "25.000; 112.340"; a
                        // mean that formats as "NaN" leaves the cell blank.
                        string ss = meanres[c][i].ToString("0.000");
                        if (ss != "NaN") fgTG[c + 2, i + 1] = vals[c][i].ToString("0.000") + "; " + ss;
                        else fgTG[c + 2, i + 1] = "";
                       
                    }
                }
                
                fgTG.AutoSizeCols();
                // Lets the repeated caption in row 0 merge into one heading.
                fgTG.Rows[0].AllowMerging = true;
                fgTG.Cols[0].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                for (int c = 1; c < fgTG.Cols.Count; c++)
                {
                    fgTG.Cols[c].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                    fgTG.Cols[c].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                }

                // An XY plot, so each series takes its own x values rather than shared categories.
                chartTG.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
                chartTG.Legend.Visible = showLegend;
                if (radioTG_standardizedX.Checked)
                {
                    if (radioTG_relBase.Checked) chartTG.ChartArea.AxisX.Text = "Value of tested ST variable relative to Base";
                    else chartTG.ChartArea.AxisX.Text = "Value of tested ST variable relative to Midpoint";
                }
                else chartTG.ChartArea.AxisX.Text = "Value of tested ST variable";
                chartTG.ChartArea.AxisY.Text = stsumVars[yindx];
                if (yindx == 3) chartTG.ChartArea.AxisY.Text = "P[survive]";

                // Chart
                x1 = Convert.ToDouble(meanres[0][0]);
                // Both running bounds start at the first mean and widen as every mean is added.
                y1 = Convert.ToDouble(meanres[0][0]);
                for (int c = 0; c < SpiderLabels.Count; c++)
                {
                    ChartDataSeries axx = new ChartDataSeries();
                    chartTG.ChartGroups.Group0.ChartData.SeriesList.Add(axx);
                    axx.Label = SpiderLabels[c];
                    axx.LegendEntry = true;
                    axx.SymbolStyle.Shape = SymbolShapeEnum.None;
                    axx.LineStyle.Thickness = 2;
                    // Colors start at index 1 so that Blue, index 0, stays free for the baseline
                    // marker.
                    axx.LineStyle.Color = colorList[(c+1) % colorList.Count];
                    for (int i = 0; i < STresults[c].Count; i++)
                    {
                        axx.X.Add(vals[c][i]);
                        axx.Y.Add(meanres[c][i]);
                        if (meanres[c][i] < x1) x1 = meanres[c][i];
                        if (meanres[c][i] > y1) y1 = meanres[c][i];
                    }
                    // Points that are holes in the data are left out of the line.
                    axx.Display = SeriesDisplayEnum.ExcludeHoles;
                }
                chartTG.ChartArea.AxisX.Max = xmax;
                chartTG.ChartArea.AxisX.Min = xmin;

                // Put base line back in                
                if (BaseResult != -999.999)
                {
                    // Relative to base, a single blue diamond at x = 50 marks the base result for
                    // all variables at once.
                    ChartDataSeries axw = new ChartDataSeries();
                    chartTG.ChartGroups.Group0.ChartData.SeriesList.Add(axw);
                    axw.Label = "Baseline";
                    axw.LegendEntry = true;
                    axw.SymbolStyle.Shape = SymbolShapeEnum.Diamond;
                    axw.SymbolStyle.Color = colorList[0];
                    axw.SymbolStyle.Size = 10;
                    axw.LineStyle.Pattern = LinePatternEnum.None;

                    if (radioTG_standardizedX.Checked && radioTG_relBase.Checked) 
                    {
                        axw.X.Add(50.0);
                        axw.Y.Add(BaseResult);
                    }
                    else
                    {
                        // stuff in maxes etc
                        for (int c = 0; c < SpiderLabels.Count; c++)
                        {
                            // Otherwise each variable gets its own diamond, in the same color as
                            // its line, at its own base value; only the first series added above
                            // keeps a legend entry.
                            axw = new ChartDataSeries();
                            chartTG.ChartGroups.Group0.ChartData.SeriesList.Add(axw);
                            axw.Label = "Baseline";
                            axw.LegendEntry = false;
                            axw.SymbolStyle.Shape = SymbolShapeEnum.Diamond;
                            axw.SymbolStyle.Color = colorList[(c + 1) % colorList.Count];
                            axw.SymbolStyle.Size = 10;
                            axw.LineStyle.Pattern = LinePatternEnum.None;
                            double xloat = STanalysis.STvars[c].baseVal;
                            if (radioTG_standardizedX.Checked)
                            {
                                double xiat = sxmax[c] - sxmin[c];
                                double axiat = 0.5 * (sxmax[c] + sxmin[c]);
                                // Uses the midpoint mapping; for example base 10 with levels 5..20
                                // gives 50 + 100 * (10 - 12.5) / 15 ≈ 33.3.
                                xloat = 50.0 + 100.0 * (xloat - axiat) / xiat;
                            }
                            axw.X.Add(xloat);
                            axw.Y.Add(BaseResult);
                        }
                    }
                }
                
                // ERROR BARS
                if (cboTG_ErrorBars.SelectedIndex > 0)
                {
                    // Index 0 of cboTG_ErrorBars is "None"; any other choice builds lower and
                    // upper limits for every point.
                    List<List<double>> lowerlim = new List<List<double>>();
                    List<List<double>> upperlim = new List<List<double>>();

                    // get error stat
                    for (int c = 0; c < SpiderLabels.Count; c++)
                    {
                        double errstat;
                        List<double> low = new List<double>();
                        List<double> up = new List<double>();
                        for (int i = 0; i < STresults[c].Count; i++)
                        {
                            // "SD" uses the standard deviation and "SE of mean" the standard
                            // error; CI choices pass the standard error and "approx." choices pass
                            // the standard deviation to stats.ConfidenceInterval with 95 or 90 and
                            // the base scenario's run count.
                            if (cboTG_ErrorBars.SelectedItem.ToString() == "SD") errstat = stats.StandardDev(STresults[c][i]);
                            else if (cboTG_ErrorBars.SelectedItem.ToString().StartsWith("SE")) errstat = stats.StandardError(STresults[c][i]);
                            else if (cboTG_ErrorBars.SelectedItem.ToString().Contains("CI")) { errstat = stats.StandardError(STresults[c][i]);
                                if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95")) errstat = stats.ConfidenceInterval(errstat, 95.0, ScBase.nRuns);
                                else errstat = stats.ConfidenceInterval(errstat, 90.0, ScBase.nRuns); }
                            else //if contains "approx"
                            {
                                errstat = stats.StandardDev(STresults[c][i]);
                                if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95")) errstat = stats.ConfidenceInterval(errstat, 95.0, ScBase.nRuns);
                                else errstat = stats.ConfidenceInterval(errstat, 90.0,ScBase.nRuns); }

                            // Limits are the mean minus and plus the error value.
                            low.Add(meanres[c][i] - errstat);
                            up.Add(meanres[c][i] + errstat);
                        }
                        lowerlim.Add(low);
                        upperlim.Add(up);
                    }

                    // In the hi-lo group, Y and Y2 get the lower limit and Y1 and Y3 the upper, so
                    // each bar spans the lower to the upper limit.
                    chartTG.ChartGroups.Group1.ChartType = Chart2DTypeEnum.HiLoOpenClose; ;
                    chartTG.ChartGroups.Group1.HiLoData.FullWidth = true;

                    for (int c = 0; c < lowerlim.Count; c++)
                    {
                        ChartDataSeries axx = new ChartDataSeries();
                        chartTG.ChartGroups.Group1.ChartData.SeriesList.Add(axx);
                        // Each error series copies the color of line c, which relies on Group0
                        // holding the spider lines first, in the same order.
                        axx.LineStyle.Color = chartTG.ChartGroups.Group0.ChartData[c].LineStyle.Color;
                        axx.LegendEntry = false;
                        for (int i = 0; i < lowerlim[c].Count; i++)
                        {
                            axx.X.Add(vals[c][i]);
                            axx.Y.Add(lowerlim[c][i]);
                            axx.Y2.Add(lowerlim[c][i]);
                            double zx = Convert.ToDouble(lowerlim[c][i]);
                            // The y bounds widen to include the error bars so that none is
                            // clipped.
                            if (zx < x1) x1 = zx;
                            axx.Y1.Add(upperlim[c][i]);
                            axx.Y3.Add(upperlim[c][i]);
                            zx = Convert.ToDouble(upperlim[c][i]);
                            if (zx > y1) y1 = zx;
                        }
                    }
                }
                    // Both y axes get 5% of margin based on the magnitude of each bound; for a top
                    // of 200 and a bottom of -0.02, the range is -0.021 to 210.
                    chartTG.ChartArea.AxisY.Max = y1 + Math.Abs(y1) * 0.05;
                    chartTG.ChartArea.AxisY2.Max = y1 + Math.Abs(y1) * 0.05;
                    chartTG.ChartArea.AxisY.Min = x1 - Math.Abs(x1) * 0.05;
                    chartTG.ChartArea.AxisY2.Min = x1 - Math.Abs(x1) * 0.05;
                    chartTG.ChartArea.AxisY.AutoMajor = true;
                    chartTG.ChartArea.AxisY.AutoMinor = true;
                    chartTG.ChartArea.AxisY2.AutoMajor = true;
                    chartTG.ChartArea.AxisY2.AutoMinor = true;
                    chartTG.ChartArea.AxisX.AutoMajor = true;
                    chartTG.ChartArea.AxisX.AutoMinor = true;

                    // scaling
                    if (cboTG_PlotMaster.SelectedIndex == 6)           // SR axis
                    {
                        // For stoch-r the major tick step follows the plotted range: below 0.1 it
                        // is 0.01, below 0.2 it is 0.02, otherwise 0.05.
                        chartTG.ChartArea.AxisY.AutoMajor = false;
                        chartTG.ChartArea.AxisY2.AutoMajor = false;
                        if (y1 - x1 < 0.1) 
                        {
                            chartTG.ChartArea.AxisY.UnitMajor = 0.01;
                            chartTG.ChartArea.AxisY2.UnitMajor = 0.01;
                        }
                        else if (y1 - x1 < 0.2) 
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
                    else if (cboTG_PlotMaster.SelectedIndex == 4 || cboTG_PlotMaster.SelectedIndex == 5)  // GeneDiv or P[survive], extinc
                    {
                        // GeneDiv and the P[survive] spider plot end at 1.0 and start at 95% of
                        // the lowest value; the tick step is finer when that lowest value is
                        // closer to 1.
                        chartTG.ChartArea.AxisY.Max = 1.0;
                        chartTG.ChartArea.AxisY2.Max = 1.0;
                        chartTG.ChartArea.AxisY.Min = x1 * 0.95;
                        chartTG.ChartArea.AxisY2.Min = x1 * 0.95;
                        chartTG.ChartArea.AxisY.AutoMajor = false;
                        chartTG.ChartArea.AxisY2.AutoMajor = false;
                        if (x1 > 0.9) 
                        {
                            chartTG.ChartArea.AxisY.UnitMajor = 0.01;
                            chartTG.ChartArea.AxisY2.UnitMajor = 0.01;
                        }
                        else if (x1 > 0.8) 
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


                // Drops the variable-name labels a min-max plot may have left on the x axis and
                // goes back to numeric labels.
                chartTG.ChartArea.AxisX.ValueLabels.Clear();            // erase the value labels
                chartTG.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.Values;
                chartTG.ChartArea.AxisX.TickMinor = TickMarksEnum.Outside;

            }                       // end Spider Plot
            // DO MIN-MAX BAR PLOTS
            else if (cboTG_PlotMaster.SelectedIndex == 8 || cboTG_PlotMaster.SelectedIndex == 9 || cboTG_PlotMaster.SelectedIndex == 10 || cboTG_PlotMaster.SelectedIndex == 11 || cboTG_PlotMaster.SelectedIndex == 12)
            {
                // Same .stsum check as the spider branch; min-max bars are also built from the
                // summary file.
                if (!fetchSTsumVars())
                {
                    label31.Visible = true;
                    chartTG.Visible = false;
                    return;
                }
                label31.Visible = false;
                chartTG.Visible = true;

                chklistTGPopulations.Visible = chklistTGScenes.Visible = label17.Visible = label34.Visible = btnTG_checkAll.Visible = btnTG_uncheckAll.Visible = false;
                pnlTGBinWidth.Visible = false;
          
                pnlTGCustomSpec.Visible = false;
                // Only the "other variable" min-max type shows the variable chooser inside the
                // custom panel.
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

                int yindx = -1;
                // Same mapping from plot type to result column as the spider branch: 8 N-all, 9
                // GeneDiv, 10 PE (stored as 1 minus the value), 11 stoch-r, 12 chosen variable.
                if (cboTG_PlotMaster.SelectedIndex == 8) yindx = stsumVars.IndexOf("N-all");
                else if (cboTG_PlotMaster.SelectedIndex == 9)
                {
                    if (!cboTGYAxis.Items.Contains("GeneDiv")) MessageBox.Show("Genetics not available for Population-based models.");
                    yindx = stsumVars.IndexOf("GeneDiv");
                }
                else if (cboTG_PlotMaster.SelectedIndex == 10) yindx = stsumVars.IndexOf("PE");
                else if (cboTG_PlotMaster.SelectedIndex == 11)
                {
                    yindx = stsumVars.IndexOf("stoch-r");
                    if (yindx < 0) yindx = stsumVars.IndexOf("stoc-r");                    // 2.5.0: there is a bug in 2.4.x output that lists "stoc-r"
                }
                else if (cboTG_PlotMaster.SelectedIndex == 12)
                {
                    yindx = stsumVars.IndexOf(cboSpiderVar.SelectedItem.ToString());
                    if (yindx < 0) yindx = stsumVars.IndexOf("N-all");
                }
                if (yindx < 0) { MessageBox.Show("Something is wrong in Min-Max plots: can't find selected plot"); Cursor.Current = Cursors.Default; return; }  // no stsum data for chosen option

                if (!getSTfactorResults(yindx)) 
                {
                    MessageBox.Show("ST did not use discrete values; cannot show Min-Max plot."); Cursor.Current = Cursors.Default; return;
                }

                chartTG.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
                chartTG.ChartArea.AxisX.Text = "ST variable";
                chartTG.ChartArea.AxisY.Text = stsumVars[yindx];
                if (yindx == 3) chartTG.ChartArea.AxisY.Text = "P[survive]";
                chartTG.Legend.Visible = false;
                // Variable i is drawn at x = i + 1, so an axis from 0 to count + 1 leaves a half
                // slot of room at each end.
                chartTG.ChartArea.AxisX.Max = STanalysis.STvars.Count+1;
                chartTG.ChartArea.AxisX.Min = 0;
                chartTG.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.ValueLabels;
                // Cleared before the loop below adds one text label per variable.
                chartTG.ChartArea.AxisX.ValueLabels.Clear();            // erase the value labels   

                if (BaseResult != -999.999)
                {
                    // One blue box per variable at the base result, so each bar can be compared
                    // with the base.
                    ChartDataSeries axw = new ChartDataSeries();
                    chartTG.ChartGroups.Group0.ChartData.SeriesList.Add(axw);
                    axw.SymbolStyle.Shape = SymbolShapeEnum.Box;
                    axw.SymbolStyle.Color = colorList[0];
                    axw.SymbolStyle.Size = 10;
                    axw.LineStyle.Pattern = LinePatternEnum.None;
                    for (int i = 0; i < STanalysis.STvars.Count; i++)
                    {
                        axw.X.Add(i + 1);
                        axw.Y.Add(BaseResult);
                    }
                }


                // get MIN and MAX results for each variable

                List<double> reslo = new List<double>();
                List<double> reshi = new List<double>();

                for (int c = 0; c < STanalysis.STvars.Count; c++)
                {
                    // The two ends are the means at the first and the last stored level, in SVvals
                    // order, not the smallest and largest mean.
                    reslo.Add(stats.Mean(STresults[c][0]));
                    reshi.Add(stats.Mean(STresults[c][STresults[c].Count-1]));
                }


                chartTG.ChartGroups.Group1.ChartType = Chart2DTypeEnum.HiLoOpenClose; ;
                chartTG.ChartGroups.Group1.HiLoData.FullWidth = true;

                // The y range starts from the base result so that the baseline boxes fall inside
                // it.
                double y11 = Convert.ToDouble(BaseResult);
                double y12 = Convert.ToDouble(BaseResult);
                ChartDataSeries ax1 = new ChartDataSeries();
                chartTG.ChartGroups.Group1.ChartData.SeriesList.Add(ax1);
                // All min-max bars share one series and one color.
                ax1.LineStyle.Color = colorList[0];
 
                for (int i = 0; i < STanalysis.STvars.Count; i++)
                {
                    // Each x position gets the variable's description as its axis label.
                    ValueLabel v = new ValueLabel();
                    v.Text = STanalysis.STvars[i].description;
                    v.NumericValue = i + 1;
                    chartTG.ChartArea.AxisX.ValueLabels.Add(v);
                    chartTG.ChartArea.AxisX.ValueLabels[i].NumericValue = i + 1;
                    ax1.X.Add(i + 1);
                    ax1.Y.Add(reslo[i]);
                    // As in the spider error bars, Y and Y2 take the first-level mean and Y1 and
                    // Y3 the last-level mean, so each bar spans the two.
                    ax1.Y2.Add(reslo[i]);
                    double zx = Convert.ToDouble(reslo[i]);
                    if (zx < y11) y11 = zx;
                    ax1.Y1.Add(reshi[i]);
                    ax1.Y3.Add(reshi[i]);
                    zx = Convert.ToDouble(reshi[i]);
                    if (zx > y12) y12 = zx;
                }
                // Same 5% margin rule as the spider plot, computed from the bar ends and the base
                // result.
                chartTG.ChartArea.AxisY.Max = y12 + Math.Abs(y12) * 0.05;
                chartTG.ChartArea.AxisY2.Max = y12 + Math.Abs(y12) * 0.05;
                chartTG.ChartArea.AxisY.Min = y11 - Math.Abs(y11) * 0.05;
                chartTG.ChartArea.AxisY2.Min = y11 - Math.Abs(y11) * 0.05;
                chartTG.ChartArea.AxisY.AutoMajor = true;
                chartTG.ChartArea.AxisY.AutoMinor = true;
                chartTG.ChartArea.AxisY2.AutoMajor = true;
                chartTG.ChartArea.AxisY2.AutoMinor = true;
                chartTG.ChartArea.AxisX.AutoMajor = true;
                chartTG.ChartArea.AxisX.AutoMinor = false;
                chartTG.ChartArea.AxisX.UnitMinor = 0;

                // GeneDiv min-max: axis tops out at 1.0, starts at 95% of the lowest value, and
                // uses a finer tick step when that value is above 0.9 or 0.8.
                if (cboTG_PlotMaster.SelectedIndex == 9)           // axis of proportions; set round number to scale; print year
                {
                    chartTG.ChartArea.AxisY.Max = 1.0;
                    chartTG.ChartArea.AxisY2.Max = 1.0;
                    chartTG.ChartArea.AxisY.Min = y11 * 0.95;
                    chartTG.ChartArea.AxisY2.Min = y11 * 0.95;
                    chartTG.ChartArea.AxisY.AutoMajor = false;
                    chartTG.ChartArea.AxisY2.AutoMajor = false;
                    if (y11 > 0.9) 
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.01;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.01;
                    }
                    else if (y11 > 0.8) 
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
                else if (cboTG_PlotMaster.SelectedIndex == 10)           // get smart with axis of proportions; set round number to scale; print year
                {
                    chartTG.ChartArea.AxisY.Max = 1.0;
                    chartTG.ChartArea.AxisY2.Max = 1.0;
                    chartTG.ChartArea.AxisY.Min = y11 * 0.95;
                    chartTG.ChartArea.AxisY2.Min = y11 * 0.95;
                    chartTG.ChartArea.AxisY.AutoMajor = false;
                    chartTG.ChartArea.AxisY2.AutoMajor = false;
                    if (y11 > 0.9) 
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.01;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.01;
                    }
                    else if (y11 > 0.8) 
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

                // stoch-r min-max uses the same range-based tick steps as the stoch-r spider plot.
                if (cboTG_PlotMaster.SelectedIndex == 11)           // R axis
                {
                    chartTG.ChartArea.AxisY.AutoMajor = false;
                    chartTG.ChartArea.AxisY2.AutoMajor = false;
                    if (y12 - y11 < 0.1) 
                    {
                        chartTG.ChartArea.AxisY.UnitMajor = 0.01;
                        chartTG.ChartArea.AxisY2.UnitMajor = 0.01;
                    }
                    else if (y12 - y11 < 0.2) 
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
            }                       // end Min-Max Plot
            // other custom plots
            else
            {
                // Time plot branch: one line per checked scenario and population, x = time step, y
                // = the chosen stat of the chosen variable.
                object[,] vals = null;
                List<object> Xvals = new List<object>();
                List<string> chklistVisScenes = new List<string>();
                List<string> lineLabels = new List<string>();

                // create list of checked scenarios
                for (int c = 0; c < chklistTGScenes.CheckedItems.Count; c++)
                    chklistVisScenes.Add(chklistTGScenes.CheckedItems[c].ToString());


                // Time plots pick their lines from the scenario and population lists, so these are
                // shown again.
                chklistTGPopulations.Visible = chklistTGScenes.Visible = true;
                label17.Visible = label34.Visible = btnTG_checkAll.Visible = btnTG_uncheckAll.Visible = true;
                pnlTGBinWidth.Visible = false;
                pnlTGRelative.Visible = false;
                pnlTGCustomSpec.Visible = true;
                int xyears = 0;
                // Only the last plot type, the custom plot, reads the year limit; blank text or 0
                // keeps every year.
                if (cboTG_PlotMaster.SelectedIndex == cboTG_PlotMaster.Items.Count - 1)         // custom
                {
                    if (txtTG_maxYears != null && txtTG_maxYears.Text != "")
                        xyears = Convert.ToInt32(txtTG_maxYears.Text);              // if = 0 then do all years
                }
                chartTG.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
                chartTG.Legend.Visible = showLegend;

                // The limit only shortens the series: nYears 100 with a limit of 50 gives 50, and
                // with nCensus 2 that is 101 x values, 0..100.
                int tMaxYears = ScBase.nYears;
                int tMaxCensus = ScBase.nCensus;
                if (xyears > 0 && tMaxYears > xyears) tMaxYears = xyears;

                for (int i = 0; i <= tMaxYears * tMaxCensus; i++) Xvals.Add(i);

                string s;
                // Line labels come from TGlabels at the index of the matching population entry,
                // which holds because TGlabels is kept parallel to chklistTGPopulations.
                for (int i = 0; i < chklistVisScenes.Count; i++)
                {
                    for (int j = 0; j < ScBase.pops.Count; j++)
                    {
                        s = chklistVisScenes[i] + " " + ScBase.pops[j].name;
                        if (chklistTGPopulations.CheckedItems.Contains(s))
                            lineLabels.Add(TGlabels[chklistTGPopulations.FindStringExact(s)]);
                    }
                    if (ScBase.pops.Count > 1)
                    {
                        s = chklistVisScenes[i] + " Metapopulation";
                        if (chklistTGPopulations.CheckedItems.Contains(s))
                            lineLabels.Add(TGlabels[chklistTGPopulations.FindStringExact(s)]);
                    }
                }

                // One row per line to draw and one column per time step; error limit arrays exist
                // only when error bars are chosen.
                vals = new object[lineLabels.Count, Xvals.Count];
                object[,] EBlower = null;
                object[,] EBupper = null;
                if (cboTG_ErrorBars.SelectedIndex > 0)
                {
                    EBlower = new object[lineLabels.Count, Xvals.Count];
                    EBupper = new object[lineLabels.Count, Xvals.Count];
                }

                // Next row of vals to fill; it moves only for checked populations, so rows stay in
                // the same order as lineLabels.
                int lbl = 0;
                for (int i = 0; i < chklistTGScenes.CheckedItems.Count; i++)
                {
                    // Position of the scenario in the full list, which is how vDataGSVars and
                    // vDataPSVars are indexed inside GetPopDataPoint.
                    int sceneIndx = chklistTGScenes.Items.IndexOf(chklistTGScenes.CheckedItems[i].ToString());
                    for (int j = 0; j < ScBase.pops.Count; j++)
                    {
                        if (chklistTGPopulations.CheckedItems.Contains(chklistTGScenes.CheckedItems[i].ToString() + " " + ScBase.pops[j].name))
                        {
                            int dtrow = GetDataRow(chklistTGScenes.CheckedItems[i].ToString(), ScBase.pops[j].name);
                            // Stops at the end of the data or at the year limit, whichever comes
                            // first.
                            for (int k = 0; k <= ScBase.nYears * ScBase.nCensus && k <= tMaxYears*tMaxCensus; k++)
                            {
                                // A missing matrix gives a line of zeros.
                                if (dtrow < 0) vals[lbl, k] = 0;
                                else
                                {
                                    vals[lbl, k] = GetPopDataPoint(sceneIndx, dtrow, cboTGYAxis.SelectedItem.ToString(), cboTGStat.SelectedItem.ToString(), k);
                                    // Error limits are only computed for points that have a value;
                                    // the others stay null and draw no bar.
                                    if (EBlower != null && vals[lbl, k] != null)
                                    {
                                        double err = 0;
                                        // Same error choices as the spider branch, but the SE and
                                        // SD come straight from the stored columns of the chosen
                                        // variable.
                                        if (cboTG_ErrorBars.SelectedItem.ToString().StartsWith("SE"))
                                            err = Convert.ToDouble(GetPopDataPoint(sceneIndx, dtrow, cboTGYAxis.SelectedItem.ToString(), "Standard Error", k));
                                        else if (cboTG_ErrorBars.SelectedItem.ToString() == "SD")
                                            err = Convert.ToDouble(GetPopDataPoint(sceneIndx, dtrow, cboTGYAxis.SelectedItem.ToString(), "Standard Deviation", k));
                                        else if (cboTG_ErrorBars.SelectedItem.ToString().Contains("CI")) 
                                        {
                                            err = Convert.ToDouble(GetPopDataPoint(sceneIndx, dtrow, cboTGYAxis.SelectedItem.ToString(), "Standard Error", k));
                                            if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95")) err = stats.ConfidenceInterval(err, 95.0, ScBase.nRuns);
                                            else err = stats.ConfidenceInterval(err, 90.0, ScBase.nRuns);
                                        }
                                        else if (cboTG_ErrorBars.SelectedItem.ToString().Contains("distribution"))
                                        {
                                            err = Convert.ToDouble(GetPopDataPoint(sceneIndx, dtrow, cboTGYAxis.SelectedItem.ToString(), "Standard Deviation", k));
                                            if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95")) err = stats.ConfidenceInterval(err, 95.0, ScBase.nRuns);
                                            else err = stats.ConfidenceInterval(err, 90.0, ScBase.nRuns);
                                        }

                                        // Lower and upper limit of the bar for this line and time
                                        // step.
                                        EBlower[lbl, k] = Convert.ToDouble(vals[lbl, k]) - err;
                                        EBupper[lbl, k] = Convert.ToDouble(vals[lbl, k]) + err;   
                                    }
                                }
                            }
                            lbl++;
                        }
                    }
                    // The metapopulation line follows the scenario's populations, matching the
                    // order used to build lineLabels.
                    if (ScBase.pops.Count > 1 && chklistTGPopulations.CheckedItems.Contains(chklistTGScenes.CheckedItems[i].ToString() + " Metapopulation"))
                    {
                        for (int k = 0; k <= ScBase.nYears * ScBase.nCensus && k <= tMaxYears * tMaxCensus; k++)
                        {
                            int dtrow = GetDataRow(chklistTGScenes.CheckedItems[i].ToString(), "Metapopulation");
                            if (dtrow < 0) vals[lbl, k] = 0;
                            else
                            {
                                vals[lbl, k] = GetPopDataPoint(sceneIndx, dtrow, cboTGYAxis.SelectedItem.ToString(), cboTGStat.SelectedItem.ToString(), k);
                                if (EBlower != null && vals[lbl, k] != null)
                                {
                                    double err = 0;
                                    if (cboTG_ErrorBars.SelectedItem.ToString().StartsWith("SE"))
                                        err = Convert.ToDouble(GetPopDataPoint(sceneIndx, GetDataRow(chklistTGScenes.CheckedItems[i].ToString(), "Metapopulation"), cboTGYAxis.SelectedItem.ToString(), "Standard Error", k));
                                    else if (cboTG_ErrorBars.SelectedItem.ToString() == "SD")
                                        err = Convert.ToDouble(GetPopDataPoint(sceneIndx, GetDataRow(chklistTGScenes.CheckedItems[i].ToString(), "Metapopulation"), cboTGYAxis.SelectedItem.ToString(), "Standard Deviation", k));
                                    else if (cboTG_ErrorBars.SelectedItem.ToString().Contains("CI")) 
                                    {
                                        err = Convert.ToDouble(GetPopDataPoint(sceneIndx, dtrow, cboTGYAxis.SelectedItem.ToString(), "Standard Error", k));
                                        if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95")) err = stats.ConfidenceInterval(err, 95.0, ScBase.nRuns);
                                        else err = stats.ConfidenceInterval(err, 90.0, ScBase.nRuns);
                                    }
                                    else if (cboTG_ErrorBars.SelectedItem.ToString().Contains("distribution"))
                                    {
                                        err = Convert.ToDouble(GetPopDataPoint(sceneIndx, dtrow, cboTGYAxis.SelectedItem.ToString(), "Standard Deviation", k));
                                        if (cboTG_ErrorBars.SelectedItem.ToString().Contains("95")) err = stats.ConfidenceInterval(err, 95.0, ScBase.nRuns);
                                        else err = stats.ConfidenceInterval(err, 90.0, ScBase.nRuns);
                                    }

                                    EBlower[lbl, k] = Convert.ToDouble(vals[lbl, k]) - err;
                                    EBupper[lbl, k] = Convert.ToDouble(vals[lbl, k]) + err;
                                }
                            }

                            }
                        lbl++;
                    }
                }

                // With the custom controls visible the axis reads, for example, "Mean(N-all)";
                // otherwise only the variable name.
                if (cboTGStat.Visible) chartTG.ChartArea.AxisY.Text = cboTGStat.SelectedItem.ToString() + "(" + cboTGYAxis.SelectedItem.ToString() + ")";
                else chartTG.ChartArea.AxisY.Text = cboTGYAxis.SelectedItem.ToString();

                fgTG.Rows.Count = lineLabels.Count + 2;
                fgTG.Rows.Fixed = 2;
                fgTG.Cols.Count = Xvals.Count + 1;
                // Column caption is "Census" when there is more than one census per year.
                string sr = "Years";
                if (ScBase.nCensus > 1) sr = "Census";
                if (Xvals.Count > 0)
                {
                    for (int i = 0; i < Xvals.Count; i++)
                    {
                        fgTG[0, i + 1] = sr;
                        // Row 1 holds the time step, which the chart below reads as the x value.
                        fgTG[1, i + 1] = Xvals[i];
                    }
                    fgTG[1, 0] = "Populations";
                    for (int i = 0; i < lineLabels.Count; i++)
                    {
                        fgTG[i + 2, 0] = lineLabels[i];
                        for (int j = 0; j < Xvals.Count; j++)
                            fgTG[i + 2, j + 1] = vals[i, j];
                    }
                    fgTG.AutoSizeCols();
                    fgTG.Rows[0].AllowMerging = true;
                    fgTG.Cols[0].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                    for (int i = 1; i < fgTG.Cols.Count; i++)
                    {
                        fgTG.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                        fgTG.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                    }

                    // The x-axis title copies the column caption, "Years" or "Census".
                    chartTG.ChartArea.AxisX.Text = fgTG[0, 1].ToString();
                 

                    
                    // Chart series are built from the table rows, so a change to the table layout
                    // changes the chart too.
                    for (int i = fgTG.Rows.Fixed; i < fgTG.Rows.Count; i++)
                    {
                        ChartDataSeries axx = new ChartDataSeries();
                        chartTG.ChartGroups.Group0.ChartData.SeriesList.Add(axx);
                        axx.Label = fgTG[i, 0].ToString();
                        axx.LegendEntry = true;
                        axx.SymbolStyle.Shape = SymbolShapeEnum.None;
                        axx.LineStyle.Thickness = 2;
                        // Colors cycle from Blue, one per line.
                        axx.LineStyle.Color = colorList[(i - fgTG.Rows.Fixed) % colorList.Count];
            
                        for (int j = 1; j < fgTG.Cols.Count; j++)
                        {
                            // The x value is taken from row 1 when it parses as a number,
                            // otherwise from the column position; null data cells add no y value.
                            if (fgTG[1, j] != null && ZaltaVia.NormeVia.IsDouble(fgTG[1, j].ToString()))  axx.X.Add(fgTG[1, j]);
                            else axx.X.Add(j - 1);
                            if (fgTG[i, j] != null) axx.Y.Add(fgTG[i, j]);
                        }
                  
                    }
                 
                        // The x axis runs from step 0 to the last plotted step.
                        chartTG.ChartArea.AxisX.Max = tMaxYears*tMaxCensus;                      
                        chartTG.ChartArea.AxisX.Min = 0; 
                }

                double rmin = 0, rmax = 0;
                // With error bars, the y axes are fitted exactly to the lowest lower limit and
                // highest upper limit, with no margin.
                if (EBlower != null && EBlower.GetLength(0) > 0)
                {
                    chartTG.ChartGroups.Group1.ChartType = Chart2DTypeEnum.HiLoOpenClose; ;
                    chartTG.ChartGroups.Group1.HiLoData.FullWidth = true;
                    rmin = Convert.ToDouble(EBlower[0, 0]);
                    rmax = Convert.ToDouble(EBupper[0, 0]);
                    for (int i = 0; i <= EBlower.GetUpperBound(0); i++)
                    {
                        ChartDataSeries axx = new ChartDataSeries();
                        chartTG.ChartGroups.Group1.ChartData.SeriesList.Add(axx);
                        // Each error series copies the color of line i; Group0 holds only these
                        // lines in this branch, so the indexes match.
                        axx.LineStyle.Color = chartTG.ChartGroups.Group0.ChartData[i].LineStyle.Color;
                        axx.LegendEntry = false;
                        for (int j = 0; j <= EBlower.GetUpperBound(1); j++)
                        {
                            // Error bars use the column position as x, which matches the lines
                            // while the time steps are 0, 1, 2 and so on.
                            axx.X.Add(j);
                            if (EBlower[i, j] != null) 
                            {
                                axx.Y.Add(EBlower[i, j]);
                                axx.Y2.Add(EBlower[i, j]);
                                double zx = Convert.ToDouble(EBlower[i, j]);
                                if (zx < rmin) rmin = zx;
                            }
                            if (EBupper[i, j] != null)
                            {
                                axx.Y1.Add(EBupper[i, j]);
                                axx.Y3.Add(EBupper[i, j]);
                                double zx = Convert.ToDouble(EBupper[i, j]);
                                if (zx > rmax) rmax = zx;
                            }

                        }
                    }
                    chartTG.ChartArea.AxisY.Max = rmax;
                    chartTG.ChartArea.AxisY2.Max = rmax;
                    chartTG.ChartArea.AxisY.Min = rmin;
                    chartTG.ChartArea.AxisY2.Min = rmin;
                }
                else
                {
                    // Without error bars the chart picks the y range itself, before the
                    // per-variable settings below.
                    chartTG.ChartArea.AxisY.AutoMax = true;
                    chartTG.ChartArea.AxisY.AutoMin = true;
                }

                // GeneDiv, whether the fixed choice or the custom plot with Mean: the axis ends at
                // 1.0 and any negative bottom is raised to 0.
                if (cboTG_PlotMaster.SelectedIndex == 1  || (cboTG_PlotMaster.SelectedIndex == 13 && cboTGYAxis.SelectedItem.ToString() == "GeneDiv" && cboTGStat.SelectedItem.ToString()=="Mean"))      // GeneDiv
                {
                    chartTG.ChartArea.AxisY.Max = 1.0;
                    if (EBlower == null) chartTG.ChartArea.AxisY.AutoMin = true;       // this is a max plot but no error bars
                    else
                    {
                        chartTG.ChartArea.AxisY.Min = rmin;
                        chartTG.ChartArea.AxisY2.Max = 1.0;
                        chartTG.ChartArea.AxisY2.Min = rmin;
                    }

                    if (chartTG.ChartArea.AxisY.Min < 0) chartTG.ChartArea.AxisY.Min = 0;
                    if (chartTG.ChartArea.AxisY2.Min < 0) chartTG.ChartArea.AxisY2.Min = 0;
                }
                else if (cboTG_PlotMaster.SelectedIndex == 0 || (cboTG_PlotMaster.SelectedIndex == 13 && cboTGYAxis.SelectedItem.ToString() == "N-all" && cboTGStat.SelectedItem.ToString()=="Mean"))      // N-all
                {
                    // N-all with a mean: the y axis starts at 0.
                    chartTG.ChartArea.AxisY.Min = 0;
                    chartTG.ChartArea.AxisY2.Min = 0;
                }
                else if (cboTG_PlotMaster.SelectedIndex == 0 || (cboTG_PlotMaster.SelectedIndex == 13 && cboTGYAxis.SelectedItem.ToString() == "N-extant" && cboTGStat.SelectedItem.ToString()=="Mean"))      // N-extann
                {
                    chartTG.ChartArea.AxisY.Min = 0;
                    chartTG.ChartArea.AxisY2.Min = 0;
                }
                else if (cboTG_PlotMaster.SelectedIndex == 2 || (cboTG_PlotMaster.SelectedIndex == 13 && cboTGYAxis.SelectedItem.ToString() == "P[survive]" && cboTGStat.SelectedItem.ToString() == "Mean"))      // P[surv]
                {
                    // P[survive] runs from 0 to 1.01, leaving a little room above 1.
                    chartTG.ChartArea.AxisY.Max = 1.01;
                    chartTG.ChartArea.AxisY2.Max = 1.01;
                    chartTG.ChartArea.AxisY.Min = 0;
                    chartTG.ChartArea.AxisY2.Min = 0;
                }

                // Resets the x axis that a min-max plot may have switched to variable-name labels.
                chartTG.ChartArea.AxisX.ValueLabels.Clear();            // erase the custom value labels
                chartTG.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.Values;  // reset to default annotation
                chartTG.ChartArea.AxisX.AutoMajor = true;
                chartTG.ChartArea.AxisX.TickMinor = TickMarksEnum.Outside;
                chartTG.ChartArea.AxisX.AutoMinor = true;
                chartTG.ChartArea.AxisY2.AutoMajor = true;
                chartTG.ChartArea.AxisY2.AutoMinor = true;
                chartTG.ChartArea.AxisY.AutoMajor = true;
                chartTG.ChartArea.AxisY.AutoMinor = true;

            }           // end catch-all plots

            // Restores the cursor on the normal exit of every branch.
            Cursor.Current = Cursors.Default;
        }

        private void cboTGStat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the error-bar choice below would raise its own redraw; the flag keeps that
            // back so that only the final call redraws.
            holdPlotUpdate = true;
            // Error bars are only offered for a Mean; for any other stat they are set to "None"
            // and disabled.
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

        private void cboTGYAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboTGYAxis.SelectedIndex < 0) return;
            
            // The stat choices match the columns GetPopDataPoint has: det-r and medianTE have only
            // a mean, P[survive] and P[extinction] have a mean and SE, and every other variable
            // has all three.
            cboTGStat.Items.Clear();
            if (cboTGYAxis.SelectedItem.ToString() == "det-r" || cboTGYAxis.SelectedItem.ToString() == "medianTE") cboTGStat.Items.Add("Mean");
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
            // Selecting a stat raises cboTGStat_SelectedIndexChanged, which redraws.
            cboTGStat.SelectedIndex = 0;
        }

        private void chklistTGScenes_SelectedValueChanged(object sender, EventArgs e)
        {
            // Reacts to the highlighted item; btnTG_checkAll and btnTG_uncheckAll select each item
            // in turn so that this handler runs for each one.
            int i = chklistTGScenes.SelectedIndex;
            if (i < 0) return;

            // Stops chklistTGPopulations from redrawing while entries are added or removed below.
            settingChkList = true;

            string s = chklistTGScenes.SelectedItem.ToString();
            if (chklistTGScenes.GetItemChecked(i))
            {
                // Label text is "<scenario>:" followed by that scenario's SV values, for example
                // "A(3):0.5; 12"; row i of Svals matches list position i.
                string piu = s + ":" + Svals[i,0].ToString();
                for (int v=1;v<STanalysis.STvars.Count;v++) piu += "; " + Svals[i, v].ToString();
                for (int p = 0; p < ScBase.pops.Count; p++)
                {
                    // Only entries not yet present are added, so re-checking a scenario does not
                    // duplicate lines.
                    if (chklistTGPopulations.FindStringExact(s + " " + ScBase.pops[p].name) < 0)
                    {
                        chklistTGPopulations.Items.Add(s + " " + ScBase.pops[p].name);
                        // A single-population model gets its line checked at once; with several
                        // populations each population starts unchecked and only the metapopulation
                        // line starts checked.
                        if (p == 0 && ScBase.nPops == 1)
                        { chklistTGPopulations.SetItemChecked(chklistTGPopulations.Items.Count - 1, true); }
                        else chklistTGPopulations.SetItemChecked(chklistTGPopulations.Items.Count - 1, false);
                        // With one population the label leaves out the population name.
                        if (ScBase.pops.Count == 1 )  TGlabels.Add(piu );
                        else TGlabels.Add(piu + " " + ScBase.pops[p].name);
                    }
                }
                if (ScBase.pops.Count > 1 && chklistTGPopulations.FindStringExact(s + " Metapopulation") < 0)
                {
                    chklistTGPopulations.Items.Add(s + " " + "Metapopulation");
                    chklistTGPopulations.SetItemChecked(chklistTGPopulations.Items.Count - 1, true);
                    TGlabels.Add(piu + " Metapopulation");
                }
            }
            else
            {
                // Unchecking removes the scenario's entries and their labels at the same index,
                // keeping TGlabels aligned with the list.
                for (int p = 0; p < ScBase.pops.Count; p++)
                {
                    int idx = chklistTGPopulations.FindStringExact(s + " " + ScBase.pops[p].name);
                    if (idx >= 0)
                    {
                        chklistTGPopulations.Items.RemoveAt(idx);
                        TGlabels.RemoveAt(idx);
                    }
                }
                if (ScBase.pops.Count > 1)
                {
                    int idx = chklistTGPopulations.FindStringExact(s + " " + "Metapopulation");
                    if (idx >= 0)
                    {
                        chklistTGPopulations.Items.RemoveAt(idx);
                        TGlabels.RemoveAt(idx);
                    }
                }
            }
            settingChkList = false;
            // One redraw after all entries for this scenario have changed.
            UpdateTableAndPlot();
        }

        /* ****************************************************************************************************** 
         * Graph: Send To Report; Save As; Print
         * ****************************************************************************************************** */
        private void btnGTChartSendToReport_Click(object sender, EventArgs e)
        {
            // The main window copies the current chart into the report.
            frmMain.chartSendToReport(chartTG);
        }

        private void btnTGChartSave_Click(object sender, EventArgs e)
        {
            // Asks for a file and writes the chart as an image.
            ZaltaVia.NormeVia.SaveChartToImageFile(chartTG);
        }

        private void btnTGChartPrint_Click(object sender, EventArgs e)
        {
            ZaltaVia.NormeVia.PrintChart(chartTG);
        }
        /* ****************************************************************************************************** */

        /* ****************************************************************************************************** 
         * Table: permits print, save as
         * ****************************************************************************************************** */
      
        private void btnTGTableSave_Click(object sender, EventArgs e)
        {
            // Exports the table through the shared grid export helper.
            ZaltaVia.NormeVia.ExportFlexGrid(fgTG);
       }

        private void btnTGTablePrint_Click(object sender, EventArgs e)
        {
            ZaltaVia.NormeVia.PrintGrid(fgTG);
        }
        /* ****************************************************************************************************** */

       

        private void cboTG_PlotMaster_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores -1, which the analysis handler sets before reloading data.
            if (cboTG_PlotMaster.SelectedIndex < 0) return;

            // Clearing the y-axis selection first means the assignment below always counts as a
            // change and rebuilds the stat list.
            cboTGYAxis.SelectedIndex = -1;
            // Resetting the error bars to "None" must not redraw on its own, so the flag holds
            // redraws during that change.
            holdPlotUpdate = true;
            cboTG_ErrorBars.SelectedIndex = 0;
            holdPlotUpdate = false;
            if (cboTG_PlotMaster.SelectedIndex == 0)      // N-all
            {
                cboTGStat.SelectedIndex = 0;                // mean
                // Setting the y variable raises cboTGYAxis_SelectedIndexChanged, which rebuilds
                // the stat list and selects its first item, and that redraws.
                cboTGYAxis.SelectedItem = "N-all";
            }
            else if (cboTG_PlotMaster.SelectedIndex == 1)   // GeneDiv
            {
                // The warning does not stop the change; if "GeneDiv" is missing, the selection
                // does not take that value.
                if (!cboTGYAxis.Items.Contains("GeneDiv")) MessageBox.Show("Genetics not available for Population-based models.");
                cboTGStat.SelectedIndex = 0;                // mean
                cboTGYAxis.SelectedItem = "GeneDiv";
            }
            else if (cboTG_PlotMaster.SelectedIndex == 2)   // P[survive]
            {
                cboTGStat.SelectedIndex = 0;                // mean
                cboTGYAxis.SelectedItem = "P[survive]";
            }
            else cboTGYAxis.SelectedIndex = 0;


            // Index groups used here and in UpdateTableAndPlot: 3-7 spider, 8-12 min-max,
            // everything else a time plot.
            bool spider = cboTG_PlotMaster.SelectedIndex == 3 || cboTG_PlotMaster.SelectedIndex == 4 || cboTG_PlotMaster.SelectedIndex == 5 || cboTG_PlotMaster.SelectedIndex == 6 || cboTG_PlotMaster.SelectedIndex == 7;

           
            bool minmax = cboTG_PlotMaster.SelectedIndex == 8 || cboTG_PlotMaster.SelectedIndex == 9 || cboTG_PlotMaster.SelectedIndex == 10 || cboTG_PlotMaster.SelectedIndex == 11 || cboTG_PlotMaster.SelectedIndex == 12;

            if (spider)         // spider plot: N-all, GeneDiv, pZ, PE, R, other
            {
                // Spider plots hide the scenario lists and show the x-axis options and error bars.
                chklistTGPopulations.Visible = chklistTGScenes.Visible = false;
                label17.Visible = label34.Visible = btnTG_checkAll.Visible = btnTG_uncheckAll.Visible = false;
                pnlTGBinWidth.Visible = true;
                pnlTGRelative.Visible = true;
                cboTG_ErrorBars.Visible = true;
                label35.Visible = true;
            }
            else if (minmax)    // minmax
            {
                // Min-max plots hide the scenario lists, the x-axis options and the error-bar
                // choice.
                chklistTGPopulations.Visible = chklistTGScenes.Visible = false;
                label17.Visible = label34.Visible = btnTG_checkAll.Visible = btnTG_uncheckAll.Visible = false;
                pnlTGBinWidth.Visible = false;
                pnlTGRelative.Visible = false;
                cboTG_ErrorBars.Visible = false;
                label35.Visible=false;
            }
            else              // custom plot
            {
                // Time plots show the scenario lists and error bars but not the spider options.
                chklistTGPopulations.Visible = chklistTGScenes.Visible = true;
                label17.Visible = label34.Visible = btnTG_checkAll.Visible = btnTG_uncheckAll.Visible = true;
                pnlTGBinWidth.Visible = false;
                pnlTGRelative.Visible = false;
                cboTG_ErrorBars.Visible = true;
                label35.Visible = true;
            }

            // The single-year controls are hidden for every plot type.
            txtTG_PlotYear.Visible = lblTG_PlotYear.Visible = lblTG_Use0ForFinalYear.Visible =  false;
            // Only the last item, the custom plot, shows the variable, stat and year-limit
            // controls.
            bool cuss = cboTG_PlotMaster.SelectedIndex == cboTG_PlotMaster.Items.Count - 1;
            pnlTGCustomSpec.Visible = label13.Visible = txtTG_maxYears.Visible = label32.Visible = label33.Visible = cuss;
            cboTGStat.Visible = lblTGIWant.Visible = label19.Visible = cboTGYAxis.Visible = lblTGY.Visible = cuss;

            // The two "other variable" types reuse the custom panel but show only the variable
            // chooser in it.
            if (cboTG_PlotMaster.SelectedIndex == 7 || cboTG_PlotMaster.SelectedIndex == 12)         // spider plot variable of choice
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

        private void txtTG_PlotYear_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Rejects text that is not a whole number within Int16 range, or a negative one, so
            // focus stays in the box.
            try
            {
                int x = Convert.ToInt16(txtTG_PlotYear.Text);
                e.Cancel = x < 0;
            }
            catch
            {
                e.Cancel = true;
            }        
        }

        private void txtTG_PlotYear_Validated(object sender, EventArgs e)
        {
            // Redraws once the year text has been accepted.
            UpdateTableAndPlot();
        }

        private void chartTG_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the chart opens the chart library's property editor.
            chartTG.ShowProperties();
        }

        private void btnUpdatePlot_Click(object sender, EventArgs e)
        {
            // Manual redraw with the current settings.
            UpdateTableAndPlot();
        }

        private void chklistTGPopulations_SelectedValueChanged(object sender, EventArgs e)
        {
            // Ignores the events raised while the scenario handler is adding or removing entries.
            if (settingChkList) return;
            UpdateTableAndPlot();
        }

        private void radioTGErrorNone_CheckedChanged(object sender, EventArgs e)
        {
            // Redraws for this error-bar option.
            UpdateTableAndPlot();
        }

        private void radioTGErrorSE_CheckedChanged(object sender, EventArgs e)
        {
            // Redraws for this error-bar option.
            UpdateTableAndPlot();
        }

        private void radioTGErrorSD_CheckedChanged(object sender, EventArgs e)
        {
            // Redraws for this error-bar option.
            UpdateTableAndPlot();
        }
        /* *******************************************************************
         * Edit labels on plot line
         * ******************************************************************* */
        private void btnTGLabelsEdit_Click(object sender, EventArgs e)
        {
            // Types 3-7 edit the spider labels, any other type edits the time-plot labels; grid
            // row 0 is the header, so labels start at row 1.
            if (cboTG_PlotMaster.SelectedIndex > 2 && cboTG_PlotMaster.SelectedIndex < 8)  // spider plot
            {
                fgTGLabelEdits.Rows.Count = SpiderLabels.Count + 1;
                for (int i = 0; i < SpiderLabels.Count; i++) fgTGLabelEdits[i + 1, 0] = SpiderLabels[i];
            }
            else
            {
                fgTGLabelEdits.Rows.Count = TGlabels.Count + 1;
                for (int i = 0; i < TGlabels.Count; i++) fgTGLabelEdits[i + 1, 0] = TGlabels[i];
            }
            // The edit grid sits over the chart until it is accepted or cancelled.
            fgTGLabelEdits.Visible = true;
            fgTGLabelEdits.BringToFront();

            btnAcceptLabels.Visible = true;
            btnCancelLabelEdits.Visible = true;
            btnTGLabelsEdit.Visible = false;
        }

        private void btnAcceptLabels_Click(object sender, EventArgs e)
        {
            if (cboTG_PlotMaster.SelectedIndex > 2 && cboTG_PlotMaster.SelectedIndex < 8)  // spider plot
            {
                // Copies the edited text back by position, so the label count must not change
                // between opening and accepting the editor.
                for (int i = 0; i < SpiderLabels.Count; i++) SpiderLabels[i] = fgTGLabelEdits[i + 1, 0].ToString();
            }
            else
            {
                for (int i = 0; i < TGlabels.Count; i++) TGlabels[i] = fgTGLabelEdits[i + 1, 0].ToString();
            }

            fgTGLabelEdits.Visible = false;
            btnAcceptLabels.Visible = false;
            btnCancelLabelEdits.Visible = false;
            btnTGLabelsEdit.Visible = true;
            // Redraws so that the legend shows the new labels.
            UpdateTableAndPlot();
        }

        private void btnCancelLabelEdits_Click(object sender, EventArgs e)
        {
            // Closes the editor without copying, so the stored labels stay as they were.
            fgTGLabelEdits.Visible = false;
            btnAcceptLabels.Visible = false;
            btnCancelLabelEdits.Visible = false;
            btnTGLabelsEdit.Visible = true;
        }
        /* ******************************************************************* */



        /* *******************************************************************
         * ST: collects STresults
         * ******************************************************************* */
        private bool getSTfactorResults(int resVar)
        {
            // setSTvals on the analysis, given its LHS setting, must succeed before any level
            // values can be used; otherwise nothing is collected and the caller reports that
            // discrete values were not used.
            if (!STanalysis.setSTvals(STanalysis.LHS)) return false;
          
            // set up data collectors
            try
            {
                // One list per ST variable and one inner list per tested level, filled from the
                // summary rows below.
                STresults = new List<List<List<double>>>();
                // Reset so that a file without a base row leaves the sentinel and the baseline
                // markers are left out.
                BaseResult = -999.999;

                for (int i = 0; i < STanalysis.STvars.Count; i++) 
                { 
                    List<List<double>> dl = new List<List<double>>();
                    for (int j = 0; j < STanalysis.SVvals[i].Count; j++)
                    {
                        List<double> dr = new List<double>();
                        dl.Add(dr);
                    }
                    STresults.Add(dl);
                }

                for (int s = 1; s < stsumstrings.Count; s++)
                {
                    string[] strrz = stsumstrings[s].Split(';');
                    // A row must have the 3 leading fields, one field per result column and one
                    // per SV column.
                    if (strrz.Length < (3 + stsumVars.Count + svvars.Count)) { MessageBox.Show("Error in stsum file; missing results. Try re-running the ST analysis."); return false; }
                    // With more than one population, only rows whose third field is "Meta" are
                    // used, so each run counts once.
                    if (STanalysis.STbase.nPops > 1 && strrz[2].Trim() != "Meta") continue;       // with several populations only collect metapopulation rows
                    
                    // if base scenario, stash result and move on
                    if (strrz[0].Contains("(Base)"))
                    {                        
                        // The base row's value is stored for the baseline markers and not added to
                        // any level.
                        BaseResult = Convert.ToDouble(strrz[resVar + 3]);
                        // For the P[survive] spider and min-max types, the stored value is 1 minus
                        // the PE value.
                        if (cboTG_PlotMaster.SelectedIndex == 5 || cboTG_PlotMaster.SelectedIndex == 10) BaseResult = 1.0 - BaseResult;          
                        continue; 
                    }

                    // find each SV and find best SVval
                    for (int v = 0; v < STanalysis.STvars.Count; v++)
                    {
                        // find approximate index for sampled SVs
                        int vindx = 0;
                        // The sampled value of variable v in this row, read from its SV column.
                        double ss = Convert.ToDouble(strrz[svvars[v]]);
                        if (ss == 0)              // no ratio - just match
                        {
                           // A sampled value of 0 is matched exactly against levels 1 onward; with
                           // no match it stays at level 0.
                           for (int q = 1; q < STanalysis.SVvals[v].Count; q++)
                            {
                                if (ss == STanalysis.SVvals[v][q])
                                {
                                   vindx=q;
                                   break;
                                }
                            }
                        }
                        else
                        {
                            // Otherwise the level whose ratio to the sampled value is closest to 1
                            // wins; for levels 0.5, 1.0 and 1.5 and a sample of 0.98, the ratios
                            // are 0.51, 1.02 and 1.53, so level 1 is chosen.
                            double rat = STanalysis.SVvals[v][0] / ss;
                            for (int q = 1; q < STanalysis.SVvals[v].Count; q++)
                            {
                                double mrat = STanalysis.SVvals[v][q] / ss;
                                if (Math.Abs(mrat-1.0) < Math.Abs(rat - 1.0))     // closer to 1 is better
                                {
                                    vindx=q;
                                    rat = mrat;
                                }
                            }
                        }

                        double rsum = Convert.ToDouble(strrz[resVar + 3]);        // get result; + 3 offset based on assumption that stsum files will have [ScenarioName;Pop; Value] + statistic rows

                        // Same 1 minus value conversion for the P[survive] plot types as for the
                        // base row.
                        if (cboTG_PlotMaster.SelectedIndex == 5 || cboTG_PlotMaster.SelectedIndex == 10) rsum = 1.0 - rsum;
                        // Every row adds its result once to each ST variable, in the bin of that
                        // variable's matched level.
                        STresults[v][vindx].Add(rsum);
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

        private bool fetchSTsumVars()
        {                    
            // read in stsum file
            try
            {
                // Rebuilt from the header on every call, so a re-run analysis is picked up.
                stsumVars = new List<string>();
                svvars = new List<int>();
                stsumstrings = ZaltaVia.NormeVia.ReadFileToList(VPJ.outpath + "\\" + VPJ.name +  "_" + STanalysis.STname + ".stsum");
                // Fewer than two lines means a header with no results, which callers treat as no
                // analysis to show.
                if (stsumstrings == null || stsumstrings.Count < 2) return false;
                string[] strrz = stsumstrings[0].Split(';');
                // Columns 0 to 2 are leading fields; from column 3, "SV" columns are kept by
                // position and all others by name. getSTfactorResults reads the result of
                // stsumVars index k at column k + 3, which holds when every result column comes
                // before the SV columns.
                for (int i = 3; i < strrz.Length; i++) {
                    if (strrz[i].Trim().StartsWith("SV")) svvars.Add(i);
                    else stsumVars.Add(strrz[i].Trim()); }
            }
            catch { return false; }
            
            return true;
        }

        private void radioTG_standardizedX_CheckedChanged(object sender, EventArgs e)
        {
            // The base or midpoint choice only matters when the x axis is standardized, so it is
            // shown only then.
            pnlTGRelative.Visible = radioTG_standardizedX.Checked;
            UpdateTableAndPlot();
        }

        private void radioTG_NotStandardizedX_CheckedChanged(object sender, EventArgs e)
        {
            // Redraws with the changed x-axis setting.
            UpdateTableAndPlot();
        }

        private void radioTG_relBase_CheckedChanged(object sender, EventArgs e)
        {
            // Redraws with the changed reference point.
            UpdateTableAndPlot();
        }

        private void radioTG_relMidpoint_CheckedChanged(object sender, EventArgs e)
        {
            // Redraws with the changed reference point.
            UpdateTableAndPlot();
        }

        private void chartTG_DoubleClick_1(object sender, EventArgs e)
        {
            // Double-clicking the chart opens the chart library's property editor; this is the
            // handler wired in InitializeComponent.
            chartTG.ShowProperties();
        }

        private void btnTG_checkAll_Click(object sender, EventArgs e)
        {
            // Checking an item alone does not add its populations; selecting it raises
            // chklistTGScenes_SelectedValueChanged, which adds them and redraws once per scenario.
            for (int c=0; c < chklistTGScenes.Items.Count; c++)
            {
                chklistTGScenes.SetItemChecked(c, true);
                chklistTGScenes.SelectedIndex = c;
            }
        }

        private void btnTG_uncheckAll_Click(object sender, EventArgs e)
        {
            for (int c = 0; c < chklistTGScenes.Items.Count; c++)
            {
                // Selecting each item after unchecking it lets the scenario handler remove its
                // populations and labels.
                chklistTGScenes.SetItemChecked(c, false);
                chklistTGScenes.SelectedIndex = c;
            }

        }

        private void btnUpdateTable_Click(object sender, EventArgs e)
        {
            UpdateTableAndPlot();
        }

        private void frmSTgraphs_KeyUp(object sender, KeyEventArgs e)
        {
            // F1 opens the help page for this form; the form gets the key first because KeyPreview
            // is set in InitializeComponent.
            if (e.KeyCode == Keys.F1) VortexHelp.LaunchHelp("STGraphs");
        }

        private void btnTGTableSendToReport_Click(object sender, EventArgs e)
        {

        }

        private void btnTGTableSave_Click_1(object sender, EventArgs e)
        {
            // Exports the table; this is the handler wired to the table's Save As button.
            ZaltaVia.NormeVia.ExportFlexGrid(fgTG);
        }

        // Legend button
        private void btnTGLabelsRemove_Click(object sender, EventArgs e)
        {
            // Toggles the legend and redraws; ShowLegend updates the button text.
            ShowLegend(!showLegend);
            UpdateTableAndPlot();
        }

        private bool ShowLegend(bool show)
        {
            // The remove button always stays visible and its text tells which way it will toggle;
            // the edit-labels button only appears while the legend is shown.
            showLegend = show;
            btnTGLabelsRemove.Visible = true;
            if (show) { btnTGLabelsRemove.Text = "Remove Legend"; btnTGLabelsEdit.Visible = true; }
            else { btnTGLabelsRemove.Text = "Show Legend"; btnTGLabelsEdit.Visible = false; }
            return showLegend;
        }

        // Dropdown list of nonstandard variables including other SV
        private void cboSpiderVar_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the -1 that appears while the list is being rebuilt in DisplayOutput.
            if (cboSpiderVar.SelectedIndex < 0) return;
            UpdateTableAndPlot();
        }

        // error bars for chart
        private void cboTG_ErrorBars_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change of error-bar type redraws, unless holdPlotUpdate is set.
            UpdateTableAndPlot();
        }

        private void btnTGTablePrint_Click_1(object sender, EventArgs e)
        {
            // Prints the table; this is the handler wired to the table's Print button.
            ZaltaVia.NormeVia.PrintGrid(fgTG);
        }
    }
}
