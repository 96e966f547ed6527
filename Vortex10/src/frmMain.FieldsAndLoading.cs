/*
 * Holds the main form's state and control fields, and the code that opens a project and fills the
 * form from it. The constructor builds the controls first, then LoadProject creates a v10Project
 * from the file. A project is rejected on an exception, a null result or a v10Error other than
 * "OK"; otherwise it is stored in VPJ and its settings are pushed into the project checkboxes, the
 * scenario toolbar and combo, the report box and the plot color list. The constructor then hides
 * features when the project is in VLite mode. LoadDropDowns refills the output-tab pickers from
 * the files found in the output folder, and CheckSave offers a save before the current project
 * could be lost.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using vortex10lib;
using System.Drawing.Imaging;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using System.Linq;
using System.Xml.Linq;

namespace Vortex10
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Set only by LoadProject, and only after the new project passes its error checks, so a
        /// failed load leaves this at whatever it held before. On a first failed load it stays
        /// null, which is why the constructor and CheckSave test it for null.
        /// </summary>
        public v10Project VPJ; //the project file, as created by the VPJ type :)
        /// <summary>
        /// Stored next to VPJ during a successful load; SetTitleBar reads it, so it must be
        /// assigned before the title is rebuilt.
        /// </summary>
        public string ProjectFile = "";  //path to the project file that was loaded
        /// <summary>
        /// Copied from VPJ in the constructor after loading, and false whenever no project could be
        /// loaded.
        /// </summary>
        public bool VLite = false; //flag for a more streamlined version

        /// <summary>
        /// Toolbar position of the first per-scenario button, one past the scenario combo box.
        /// LoadProject removes everything from here to the end before adding new buttons, so a
        /// reload does not stack a second set.
        /// </summary>
        private int sceneTSBIndex = -1; 

        /// <summary>
        /// The vData fields are not used by the code shown here.
        /// </summary>
        private List<string> vDataHeaders = new List<string>();
        private List<double[,]> vData = new List<double[,]>();
        private List<string> vDataLabels = new List<string>();
        private List<int> vDataPSVars = new List<int>();
        private List<int> vDataGSVars = new List<int>();
        
        //variables for control within the Output plots tab
        private double majorTickInt = 1.0;
        /// <summary>
        /// Cleared by LoadDropDowns along with the plot pickers, so labels do not carry over from
        /// earlier output.
        /// </summary>
        private List<string> TGlabels = new List<string>();  //this is the list of MB and generic strings (i.e., "R0") that can be applied to given offspring index to have it present on Y axis when OX >= 0
        private bool showLegend = true;
        private UserControl currentInputPageControl; //this is the control used to set the parameters on the input pages
        private bool holdPlotUpdate = false; //used to control behavior of updatePlot function in certain situations
        /// <summary>
        /// Rebuilt on every project load with the same seven colors in the same order, so
        /// population number n gets the same color each time a project is opened.
        /// </summary>
        private List<Color> colorList; //this is the list of colors to use in populations on plot, assigned at project load to help maintain constancy

        /// <summary>
        /// Not referenced by the code shown here.
        /// </summary>
        private bool noChange;
        private int gdistIndex;
        private int sc;
        private double minorTickInt;
        private bool settingChkList;

        /// <summary>
        /// Component fields created by InitializeComponent. The constructor calls that before
        /// anything else because LoadProject and the VLite block read and change many of these
        /// controls.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tbpInput;
        private System.Windows.Forms.TabPage tbpReport;
        private System.Windows.Forms.TabPage tbpTextOutput;
        private System.Windows.Forms.TabPage tbpTablesGraphs;
        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuFileNewProject;
        private System.Windows.Forms.ToolStripMenuItem menuFileOpenProject;
        private System.Windows.Forms.ToolStripMenuItem menuFileSave;
        private System.Windows.Forms.ToolStripMenuItem menuFileSaveAs;
        private System.Windows.Forms.ToolStripMenuItem menuFileQuit;
        private System.Windows.Forms.Panel pnlInputLeft;
        private System.Windows.Forms.ToolStrip toolStripInputPages;
        private System.Windows.Forms.ToolStripButton tsbInputScenarioSettings;
        private System.Windows.Forms.ToolStripButton tsbInputSpeciesDesc;
        private System.Windows.Forms.ToolStripButton tsbInputLabels;
        private System.Windows.Forms.ToolStripButton tsbInputDispersal;
        private System.Windows.Forms.ToolStripButton tsbInputReproSys;
        private System.Windows.Forms.ToolStripButton tsbInputReproRates;
        private System.Windows.Forms.ToolStripButton tsbInputMortRates;
        private System.Windows.Forms.ToolStripButton tsbInputCatast;
        private System.Windows.Forms.ToolStripButton tsbInputMateMonop;
        private System.Windows.Forms.ToolStripButton tsbInputInitPopSize;
        private System.Windows.Forms.ToolStripButton tsbInputCarryingCap;
        private System.Windows.Forms.ToolStripButton tsbInputHarvest;
        private System.Windows.Forms.ToolStripButton tsbInputSupp;
        private System.Windows.Forms.ToolStripButton tsbInputGenetics;
        private System.Windows.Forms.ToolStrip toolStripInputScenarios;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripButton tsbInputAddScenario;
        private System.Windows.Forms.ToolStripButton tsbDeleteScenario;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox tscboCurrent;
        private System.Windows.Forms.Panel pnlInputMain;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnCopyPop;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cboCopyPopSection;
        private System.Windows.Forms.ComboBox cboCopyPop;
        private System.Windows.Forms.ToolStripMenuItem simulationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuSimulationRun;
        private System.Windows.Forms.TabControl tabTextOutput;
        private System.Windows.Forms.TabPage tabTextOutput_Inp;
        private System.Windows.Forms.TabPage tabTextOutput_Det;
        private System.Windows.Forms.TabPage tabTextOutput_Out;
        private System.Windows.Forms.TabPage tabTextOutput_Other;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cboTO_InpPop;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cboTO_InpScene;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnTO_SendToReport;
        private System.Windows.Forms.Button btnTO_Print;
        private System.Windows.Forms.Button btnTO_Save;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnReportPrint;
        private System.Windows.Forms.Button btnReportSave;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.SplitContainer splitTO_Det;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.ComboBox cboTO_DetPop;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cboTO_DetScene;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtTO_Det;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button btnTO_DetPrintText;
        private System.Windows.Forms.Button btnTO_DetSaveText;
        private System.Windows.Forms.Button btnTO_DetSendToReportTxt;
        private C1.Win.C1Chart.C1Chart chartTO_Det;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Button btnTO_DetPrintChart;
        private System.Windows.Forms.Button btnTO_DetSaveChart;
        private System.Windows.Forms.Button btnTO_DetSendToReport;
        private System.Windows.Forms.TextBox txtTO_Out;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Button btnTO_OutPrint;
        private System.Windows.Forms.Button btnTO_OutSave;
        private System.Windows.Forms.Button btnTO_OutSendToReport;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.ComboBox cboTO_OutPop;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cboTO_OutScene;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.RichTextBox rtfReport;
        private System.Windows.Forms.TabControl tabTO_Other;
        private System.Windows.Forms.TabPage tbpTO_OtherScene;
        private System.Windows.Forms.TabPage tbpTO_OtherIter;
        private C1.Win.C1FlexGrid.C1FlexGrid fgTO_OtherIter;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.ComboBox cboTO_OtherScene;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Button btnTO_OtherPrint;
        private System.Windows.Forms.Button btnTO_OtherSave;
        private C1.Win.C1FlexGrid.C1FlexGrid fgTO_OtherScene;
        private System.Windows.Forms.SplitContainer splitTG;
        private System.Windows.Forms.ComboBox cboTGRows;
        private System.Windows.Forms.ComboBox cboTGCols;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cboTGYAxis;
        private System.Windows.Forms.ComboBox cboTGStat;
        private System.Windows.Forms.Label lblTGY;
        private System.Windows.Forms.Label lblTGIWant;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TabControl tabTG;
        private System.Windows.Forms.TabPage tbpTGTable;
        private System.Windows.Forms.TabPage tbpTGChart;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Button btnTGTablePrint;
        private System.Windows.Forms.Button btnTGTableSave;
        private System.Windows.Forms.Button btnTGTableSendToReport;
        private C1.Win.C1Chart.C1Chart chartTG;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Button btnTGChartPrint;
        private System.Windows.Forms.Button btnTGChartSave;
        private System.Windows.Forms.Button btnGTChartSendToReport;
        private C1.Win.C1FlexGrid.C1FlexGrid fgTG;
        private System.Windows.Forms.ComboBox cboTG_PlotMaster;
        private System.Windows.Forms.Panel pnlTGCustomSpec;
        private System.Windows.Forms.Panel pnlTGBinWidth;
        private System.Windows.Forms.RadioButton radioTG_PlotInterval;
        private System.Windows.Forms.RadioButton radioTG_PlotTerminal;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox txtTG_PlotBinWidth;
        private System.Windows.Forms.TextBox txtTG_PlotYear;
        private System.Windows.Forms.Label lblTG_PlotYear;
        private System.Windows.Forms.Button btnUpdatePlot;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbMainNew;
        private System.Windows.Forms.ToolStripButton tsbMainOpen;
        private System.Windows.Forms.ToolStripButton tsbMainSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbMainFunction;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbMainRun;
        private System.Windows.Forms.ToolStripButton tsbMainHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsbMainST;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Label lblTG_Use0ForFinalYear;
        private System.Windows.Forms.ToolStripMenuItem menuCheckForUpdates;
        private System.Windows.Forms.PrintDialog printDialogMain;
        private System.Windows.Forms.TabPage tabTextOutput_ST;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.ComboBox cboTO_STScenarios;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.Button btnTO_STPrint;
        private System.Windows.Forms.Button btnTO_STSaveAs;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TextBox txtTG_maxYears;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.CheckedListBox chklistTGScenes;
        private System.Windows.Forms.CheckedListBox chklistTGPopulations;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.RadioButton radioTGErrorSD;
        private System.Windows.Forms.RadioButton radioTGErrorSE;
        private System.Windows.Forms.RadioButton radioTGErrorNone;
        private System.Windows.Forms.ToolStripMenuItem displayDeterminToolStripMenuItem;
        private C1.Win.C1FlexGrid.C1FlexGrid fgTGLabelEdits;
        private System.Windows.Forms.Button btnTGLabelsEdit;
        private System.Windows.Forms.Button btnAcceptLabels;
        private System.Windows.Forms.Button btnCancelLabelEdits;
        private System.Windows.Forms.ToolStripButton tsbReorderScenarios;
        private System.Windows.Forms.ToolStripMenuItem menuFileOpenRecent;
        private System.Windows.Forms.TextBox txtTO_Inp;
        private C1.Win.C1FlexGrid.C1FlexGrid fgTO_ST;
        private System.Windows.Forms.Button btnTG_uncheckAll;
        private System.Windows.Forms.Button btnTG_checkAll;
        private System.Windows.Forms.Button btnUpdateTable;
        private System.Windows.Forms.ToolStripMenuItem openFunctionEditorToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tsbMainDet;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem manualToolStripMenuItem;
        private System.Windows.Forms.Button btnTG_uncheckAllPops;
        private System.Windows.Forms.Button btnTG_checkAllPops;
        private System.Windows.Forms.ToolStripButton tsbBackScenario;
        private System.Windows.Forms.ToolStripButton tsbNextScenario;
        private System.Windows.Forms.TextBox txtTG_interval;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.TextBox txtTG_startYear;
        private System.Windows.Forms.ToolStripMenuItem acknowledgementsToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.TabPage tbpTO_OtherGDist;
        private C1.Win.C1FlexGrid.C1FlexGrid fgTO_OtherGDist;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.ComboBox cboTO_OtherScene2;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox cboTO_OtherGDist;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.ToolStripMenuItem userRegistrationToolStripMenuItem;
        private System.Windows.Forms.TabPage tbpProject;
        private System.Windows.Forms.TextBox txtMKsubset;
        private System.Windows.Forms.CheckBox chkMKsubset;
        private System.Windows.Forms.CheckBox chk_TranslocateRandomSequence;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox txt_HoldingPen;
        private System.Windows.Forms.CheckBox chkHoldingPen;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox txtPriorityBreed;
        private System.Windows.Forms.CheckBox chkPriorityBreed;
        private System.Windows.Forms.TextBox txtSettingsundocOptionsString;
        private System.Windows.Forms.CheckBox chkSettingsundocOptionsString;
        private System.Windows.Forms.CheckBox chkSettingsquietRuns;
        private System.Windows.Forms.CheckBox chkSettingsrtGraphs;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtProjectNotes;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtProjectName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnTGLabelsRemove;
        private System.Windows.Forms.ComboBox cboTG_ErrorBars;
        private System.Windows.Forms.CheckBox chkDynamicISupdate;
        private System.Windows.Forms.Button btnTG_uncheckAllMeta;
        private System.Windows.Forms.Button btnTG_checkAllMeta;
        private System.Windows.Forms.TextBox txtTG_checkpops;
        private System.Windows.Forms.Button btnTG_checkPops;

        //constructor - loads the given project file, either new or existing
        public frmMain(string projectFile, bool newProject)
        {
            // Must run first: every control used below is created here.
            InitializeComponent();

            // May return early and leave VPJ null if the file cannot be read or the project
            // reports an error; the form still opens.
            LoadProject(projectFile, newProject);

            // The null check keeps a failed load from throwing here; a failed load simply leaves
            // the full interface shown.
            VLite = VPJ != null && VPJ.VLite;  //assigned at v10Project type construction.   For now, no ST or MB and seems to work on files that include them
            // Runs after LoadProject, so the title set here replaces the one SetTitleBar just
            // wrote.
            if (VLite)
            {
                // Another later call to SetTitleBar would put back the standard title.
                this.Text = "Eddy";
                // Hides input pages, toolbar buttons and project options that are not offered in
                // this mode. Their values stay in the loaded project and are only kept from view.
                tsbInputLabels.Visible = false;
                tsbInputGenetics.Visible = false;
                tsbInputMateMonop.Visible = false;
                tsbMainFunction.Visible = false;
                tsbMainST.Visible = false;
                chkDynamicISupdate.Visible = false;
                chk_TranslocateRandomSequence.Visible = false;
                txt_HoldingPen.Visible = false;
                chkHoldingPen.Visible = false;
                txtPriorityBreed.Visible = false;
                chkPriorityBreed.Visible = false;
                txtMKsubset.Visible = false;
                chkMKsubset.Visible = false;
                txtSettingsundocOptionsString.Visible = false;
                chkSettingsundocOptionsString.Visible = false;
                chkSettingsquietRuns.Visible = false;
                // Chained assignment: both labels are hidden by one statement.
                label38.Visible = label23.Visible = false;
                // The tab page is taken out of the tab control rather than hidden, since a TabPage
                // cannot be hidden on its own.
                tabTextOutput.TabPages.Remove(tabTextOutput_ST);
                openFunctionEditorToolStripMenuItem.Visible = false;
            }

            // Runs whether or not the load succeeded, so the copy-section combo always starts on
            // its first entry.
            cboCopyPopSection.SelectedIndex = 0;
        }

        //loads the project file (either created new or loaded) - calls the constructor, does some environment work, initializes controls
        private void LoadProject(string projectFile, bool newProject)
        {           
            //we'll create the project file variable and pass it back
            v10Project tempVPJ = null;
            // Any exception from the v10Project constructor is reported and ends the load here,
            // before VPJ or any control is touched.
            try
            {
                // newProject is passed straight through; the same path is used whether the file is
                // being created or read.
                tempVPJ = new v10Project(projectFile, newProject);
            }
            catch (Exception ex)
            {
                // Shows the exception's message to the user.
                MessageBox.Show("Failed to load Vortex Project: " + ex.Message);
                return;
            }

            //first, check for errors in the v10Project constructor.  returns what is needed
            if (tempVPJ == null)
            {
                // Guard for a null project; the load stops before anything else happens.
                MessageBox.Show("Error when creating or reading project", "Error");
                return;
            }
            else if (tempVPJ.v10Error != "OK")
            {
                // The project carries its own error text. It is shown, then reset to "OK" before
                // the object is discarded.
                MessageBox.Show(tempVPJ.v10Error, "Error");
                tempVPJ.v10Error = "OK";
                return;
            }

            // From here on the form works with the new project; all checks above must pass first.
            VPJ = tempVPJ;

            ProjectFile = projectFile;
            // Takes the text after the last backslash or forward slash. When the path has neither,
            // LastIndexOfAny gives -1, the +1 makes it 0, and the whole string is kept.
            string tempfilename = projectFile.Substring(projectFile.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            // Drops the last four characters, assuming a dot plus three-letter extension:
            // "C:\work\Run1.abc" gives "Run1.abc", then "Run1". This overwrites whatever name the
            // project object held.
            VPJ.name = tempfilename.Substring(0, tempfilename.Length - 4);
            // Needs both VPJ.name and ProjectFile, which are set just above.
            SetTitleBar();
            // The returned list drives the Open Recent menu built next.
            List<string> rfiles = frmRecentProjects.UpdateFileList(VPJ.name, projectFile);

            //load up the recently opened file path as listed in that file
            menuFileOpenRecent.DropDownItems.Clear();
            // Each recent path becomes one menu item with the path as its text, and all items
            // share one click handler.
            for (int i = 0; i < rfiles.Count; i++)
            {
                // Added with a null image; the handler is bound to each item as it is added.
                this.menuFileOpenRecent.DropDownItems.Add(rfiles[i], null,
                    new System.EventHandler(this.menuFileOpenRecentHandler_Click));
            }

            //set initial controls and toggle
            txtProjectName.Text = VPJ.name;
            // Project name and notes are copied into the Project tab text boxes.
            txtProjectNotes.Text = VPJ.vprojnotes;

            // Zero means the option is off. Then the box is unchecked and the text box keeps
            // whatever it already showed.
            if (VPJ.breedPriority != 0)
            {
                chkPriorityBreed.Checked = true;
                txtPriorityBreed.Text = VPJ.breedPriority.ToString();
            }
            else
            {
                chkPriorityBreed.Checked = false;
            }

            // Same zero-means-off rule as breedPriority.
            if (VPJ.MKsubset != 0)
            {
                chkMKsubset.Checked = true;
                txtMKsubset.Text = VPJ.MKsubset.ToString();
            }
            else
            {
                chkMKsubset.Checked = false;
            }

            // Tested with > 0 rather than != 0, so a negative value also leaves the option
            // unchecked.
            if (VPJ.HoldingPen > 0)
            {
                chkHoldingPen.Checked = true;
                txt_HoldingPen.Text = VPJ.HoldingPen.ToString();
            }
            else
            {
                chkHoldingPen.Checked = false;
            }

            // Plain boolean options are copied straight to their checkboxes.
            chk_TranslocateRandomSequence.Checked = VPJ.translocateRandomSequence;
            chkDynamicISupdate.Checked = VPJ.dynamicISupdate;
            chkSettingsquietRuns.Checked = VPJ.quietRuns;
            // Inverted: the checkbox is checked when rtGraphs is false.
            chkSettingsrtGraphs.Checked = !VPJ.rtGraphs;

            // Both the literal "EMPTY" and a blank or whitespace-only string count as no options.
            // Only other text checks the box and fills the text box.
            if (VPJ.undocOptionsString != "EMPTY" && VPJ.undocOptionsString.Trim() != "")
            {
                chkSettingsundocOptionsString.Checked = true;
                txtSettingsundocOptionsString.Text = VPJ.undocOptionsString;
            }
            else
            {
                chkSettingsundocOptionsString.Checked = false;
            }

            //create the toolstrip items for the scenarios after the combobox
            sceneTSBIndex = toolStripInputScenarios.Items.IndexOf(tscboCurrent) + 1;
            // The count shrinks with each RemoveAt, so the loop ends once nothing follows the
            // combo box.
            while (sceneTSBIndex < toolStripInputScenarios.Items.Count)
            {
                toolStripInputScenarios.Items.RemoveAt(sceneTSBIndex);
            }
            // The combo is emptied too, so both it and the buttons are rebuilt from the current
            // project only.
            tscboCurrent.Items.Clear();

            // Adds one combo entry and one toolbar button per scenario, in the order of
            // VPJ.scenarioNames.
            for (int i = 0; i < VPJ.nscenes; i++)
            {
                tscboCurrent.Items.Add(VPJ.scenarioNames[i]);
                // All scenario buttons share tsbInputScenarioHandler_Click. The handler tells them
                // apart by the Tag set below.
                ToolStripButton tsb = new ToolStripButton(VPJ.scenarioNames[i], null, new System.EventHandler(this.tsbInputScenarioHandler_Click));
                // CheckOnClick lets a button stay pressed after it is clicked.
                tsb.CheckOnClick = true;
                tsb.ForeColor = System.Drawing.Color.MediumBlue;
                // Tag holds the scenario's zero-based index, matching its position in
                // tscboCurrent.
                tsb.Tag = i;
                toolStripInputScenarios.Items.Add(tsb);

            }
            // Selects the first scenario, so the project is expected to contain at least one.
            tscboCurrent.SelectedIndex = 0;

            // Calls the input-page click handler directly as if Scenario Settings were pressed, so
            // the settings page opens on the scenario just selected.
            tsbInputPagesHandler_Click(tsbInputScenarioSettings, new EventArgs()); //press the first tsbutton on the left to force it loading in first scenario on settings
            // Marks the button as pressed after the simulated click.
            tsbInputScenarioSettings.Checked = true;

            // Cleared even when no saved report exists, so a previous project's report does not
            // remain.
            rtfReport.Clear();
            // The report sits next to the project file under the same base path with ".rtf" in
            // place of the four-character suffix, e.g. "C:\work\Run1.abc" becomes
            // "C:\work\Run1.rtf".
            if (JPUtils.FileExists(projectFile.Substring(0, projectFile.Length - 4) + ".rtf"))
            {
                rtfReport.LoadFile(projectFile.Substring(0, projectFile.Length - 4) + ".rtf");
            }
            // The output chart starts hidden after each load.
            chartTG.Visible = false;
            //setup the default colors and order in which they will be assigned
            colorList = new List<Color>();
            // Assignment order matters: the first population plotted gets blue, the second red,
            // and so on.
            colorList.Add(Color.Blue);
            colorList.Add(Color.Red);
            colorList.Add(Color.LimeGreen);
            colorList.Add(Color.DarkViolet);
            colorList.Add(Color.Black);
            colorList.Add(Color.DeepSkyBlue);
            colorList.Add(Color.LightSeaGreen);

            //load in the dropbowns in all the output files with scenarios that actually have all the necessary files.
            DisplayOutput();

            // Called last, after every control has been set up for this project.
            JPUtils.CreateToolTipsFromTagsForForm(this);
        }

        //sets the title bar text when project is initially loaded or loaded second (or more times)...also when saved under other name.
        private void SetTitleBar()
        {
            // Shows the project name and the full file path, e.g. "Vortex 10 - Run1 -
            // C:\work\Run1.abc".
            this.Text = "Vortex 10 - " + VPJ.name + " - " + ProjectFile;
        }

        //checks if save is needed - occurs in a few situations that might cause a loss of the current project - handler (b)
        private bool CheckSave()
        {
            // With no project loaded there is nothing to save, so the caller may go ahead.
            if (VPJ == null)
            {
                return true;
            }
            // Callers should act only when this returns true. Yes saves through the normal Save
            // handler then returns true, No returns true, and Cancel returns false.
            DialogResult res = MessageBox.Show("Would you like to save the current project?", "Save", MessageBoxButtons.YesNoCancel);
            if (res == DialogResult.Yes)
            {
                // Reuses the File > Save handler.
                menuFileSave_Click(this, new EventArgs());
            }
            return res != DialogResult.Cancel;
        }

        //displays the output when project open - which files are available - at project open or after run completed
        private void LoadDropDowns()
        {
            // Every picker is emptied first, so scenarios whose files were deleted since the last
            // call drop out.
            cboTO_InpScene.Items.Clear();
            cboTO_DetScene.Items.Clear();
            cboTO_OutScene.Items.Clear();
            cboTO_OtherScene.Items.Clear();
            cboTO_OtherScene2.Items.Clear();
            cboTO_OtherGDist.Items.Clear();
            chklistTGScenes.Items.Clear();
            cboTO_STScenarios.Items.Clear();
            // The population list and TGlabels are only cleared here, not refilled.
            chklistTGPopulations.Items.Clear();
            TGlabels.Clear();


            // Walks VPJ.scenes; each output picker gets only the scenarios whose matching file
            // exists.
            for (int i = 0; i < VPJ.scenes.Count; i++)
            {

                //if the .inp, .det, and .out files exist in project -> add that scenario name to that classes' dropdown(s)
                //and also adds it to the plot options for populations (model outputs and ST summary tabs)
                if (JPUtils.FileExists(VPJ.outpath + "\\" + VPJ.name + "_" + VPJ.scenes[i].name + ".inp"))
                {
                    // File paths are built as outpath\project_scenario.ext, e.g. outpath "C:\out",
                    // project "Run1", scene "Base" gives "C:\out\Run1_Base.inp".
                    cboTO_InpScene.Items.Add(VPJ.scenes[i].name);
                }
                if (JPUtils.FileExists(VPJ.outpath + "\\" + VPJ.name + "_" + VPJ.scenes[i].name + ".det"))
                {
                    cboTO_DetScene.Items.Add(VPJ.scenes[i].name);
                }
                if (JPUtils.FileExists(VPJ.outpath + "\\" + VPJ.name + "_" + VPJ.scenes[i].name + ".out"))
                {
                    cboTO_OutScene.Items.Add(VPJ.scenes[i].name);
                }
                // The .run file feeds the per-run grid picker on the Other tab.
                if (JPUtils.FileExists(VPJ.outpath + "\\" + VPJ.name + "_" + VPJ.scenes[i].name + ".run"))
                {
                    cboTO_OtherScene.Items.Add(VPJ.scenes[i].name);
                }
                // Presence of a .gdist file feeds the second Other-tab scenario picker.
                if (JPUtils.FileExists(VPJ.outpath + "\\" + VPJ.name + "_" + VPJ.scenes[i].name + ".gdist"))
                {
                    cboTO_OtherScene2.Items.Add(VPJ.scenes[i].name);
                }
                // A .stsum file puts the scenario in the ST summary picker.
                if (JPUtils.FileExists(VPJ.outpath + "\\" + VPJ.name + "_" + VPJ.scenes[i].name + ".stsum"))
                {
                    cboTO_STScenarios.Items.Add(VPJ.scenes[i].name);
                }
                // A .dat file makes the scenario available in the plot scenario checklist. Items
                // are added unchecked.
                if (JPUtils.FileExists(VPJ.outpath + "\\" + VPJ.name + "_" + VPJ.scenes[i].name + ".dat"))
                {
                    chklistTGScenes.Items.Add(VPJ.scenes[i].name);
                }

            }

            // Each picker follows the same rule: with at least one entry its no-output label is
            // hidden and the first entry is selected, otherwise the label is shown.
            if (cboTO_InpScene.Items.Count > 0)
            {
                label27.Visible = false;
                cboTO_InpScene.SelectedIndex = 0;   //triggers update
            }
            else
            {
                label27.Visible = true;
            }

            if (cboTO_DetScene.Items.Count > 0)
            {
                label28.Visible = false;
                // Setting SelectedIndex raises the combo's change event, so the matching view
                // loads its first scenario right away.
                cboTO_DetScene.SelectedIndex = 0;
            }
            else
            {
                label28.Visible = true;
            }

            if (cboTO_OutScene.Items.Count > 0)
            {
                label29.Visible = false;
                cboTO_OutScene.SelectedIndex = 0;
            }
            else
            {
                label29.Visible = true;
            }

            if (cboTO_OtherScene.Items.Count > 0)
            {
                label30.Visible = false;
                cboTO_OtherScene.SelectedIndex = 0;
            }
            else
            {
                label30.Visible = true;
            }

            // The gdist picker also toggles label37 and enables the dependent cboTO_OtherGDist
            // combo only when there is something to pick.
            if (cboTO_OtherScene2.Items.Count > 0)
            {
                label25.Visible = false;
                label37.Visible = true;
                cboTO_OtherScene2.SelectedIndex = 0;
                cboTO_OtherGDist.Enabled = true;
            }
            else
            {
                // Left disabled so no distribution can be chosen when no scenario has a .gdist
                // file.
                cboTO_OtherGDist.Enabled = false;
                label25.Visible = true;
                label37.Visible = false;
            }

            // The ST summary picker follows the same rule; if the VLite constructor removed its
            // tab, the combo is still filled and selected.
            if (cboTO_STScenarios.Items.Count > 0)
            {
                label31.Visible = false;
                cboTO_STScenarios.SelectedIndex = 0;
            }
            else
            {
                label31.Visible = true;
            }
        }
    }
}
