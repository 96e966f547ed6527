using C1.Win.C1FlexGrid;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Vortex10 {
    public partial class frmMain : Form {
        /// <summary>
        /// Designer-built layout; controls are suspended first so layout runs once at the end.
        /// </summary>
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.tabMain = new System.Windows.Forms.TabControl();
			this.tbpProject = new System.Windows.Forms.TabPage();
			this.chkDynamicISupdate = new System.Windows.Forms.CheckBox();
			this.txtMKsubset = new System.Windows.Forms.TextBox();
			this.chkMKsubset = new System.Windows.Forms.CheckBox();
			this.chk_TranslocateRandomSequence = new System.Windows.Forms.CheckBox();
			this.label23 = new System.Windows.Forms.Label();
			this.txt_HoldingPen = new System.Windows.Forms.TextBox();
			this.chkHoldingPen = new System.Windows.Forms.CheckBox();
			this.label38 = new System.Windows.Forms.Label();
			this.txtPriorityBreed = new System.Windows.Forms.TextBox();
			this.chkPriorityBreed = new System.Windows.Forms.CheckBox();
			this.txtSettingsundocOptionsString = new System.Windows.Forms.TextBox();
			this.chkSettingsundocOptionsString = new System.Windows.Forms.CheckBox();
			this.chkSettingsquietRuns = new System.Windows.Forms.CheckBox();
			this.chkSettingsrtGraphs = new System.Windows.Forms.CheckBox();
			this.label22 = new System.Windows.Forms.Label();
			this.txtProjectNotes = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtProjectName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tbpInput = new System.Windows.Forms.TabPage();
			this.pnlInputMain = new System.Windows.Forms.Panel();
			this.pnlInputLeft = new System.Windows.Forms.Panel();
			this.btnCopyPop = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.cboCopyPopSection = new System.Windows.Forms.ComboBox();
			this.cboCopyPop = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.toolStripInputPages = new System.Windows.Forms.ToolStrip();
			this.tsbInputScenarioSettings = new System.Windows.Forms.ToolStripButton();
			this.tsbInputSpeciesDesc = new System.Windows.Forms.ToolStripButton();
			this.tsbInputLabels = new System.Windows.Forms.ToolStripButton();
			this.tsbInputDispersal = new System.Windows.Forms.ToolStripButton();
			this.tsbInputReproSys = new System.Windows.Forms.ToolStripButton();
			this.tsbInputReproRates = new System.Windows.Forms.ToolStripButton();
			this.tsbInputMortRates = new System.Windows.Forms.ToolStripButton();
			this.tsbInputCatast = new System.Windows.Forms.ToolStripButton();
			this.tsbInputMateMonop = new System.Windows.Forms.ToolStripButton();
			this.tsbInputInitPopSize = new System.Windows.Forms.ToolStripButton();
			this.tsbInputCarryingCap = new System.Windows.Forms.ToolStripButton();
			this.tsbInputHarvest = new System.Windows.Forms.ToolStripButton();
			this.tsbInputSupp = new System.Windows.Forms.ToolStripButton();
			this.tsbInputGenetics = new System.Windows.Forms.ToolStripButton();
			this.toolStripInputScenarios = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
			this.tsbInputAddScenario = new System.Windows.Forms.ToolStripButton();
			this.tsbDeleteScenario = new System.Windows.Forms.ToolStripButton();
			this.tsbReorderScenarios = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbBackScenario = new System.Windows.Forms.ToolStripButton();
			this.tsbNextScenario = new System.Windows.Forms.ToolStripButton();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.tscboCurrent = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.tbpTextOutput = new System.Windows.Forms.TabPage();
			this.tabTextOutput = new System.Windows.Forms.TabControl();
			this.tabTextOutput_Inp = new System.Windows.Forms.TabPage();
			this.txtTO_Inp = new System.Windows.Forms.TextBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnTO_Print = new System.Windows.Forms.Button();
			this.btnTO_Save = new System.Windows.Forms.Button();
			this.btnTO_SendToReport = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cboTO_InpPop = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.cboTO_InpScene = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.tabTextOutput_Det = new System.Windows.Forms.TabPage();
			this.splitTO_Det = new System.Windows.Forms.SplitContainer();
			this.txtTO_Det = new System.Windows.Forms.TextBox();
			this.panel5 = new System.Windows.Forms.Panel();
			this.btnTO_DetPrintText = new System.Windows.Forms.Button();
			this.btnTO_DetSaveText = new System.Windows.Forms.Button();
			this.btnTO_DetSendToReportTxt = new System.Windows.Forms.Button();
			this.label28 = new System.Windows.Forms.Label();
			this.chartTO_Det = new C1.Win.C1Chart.C1Chart();
			this.panel7 = new System.Windows.Forms.Panel();
			this.btnTO_DetPrintChart = new System.Windows.Forms.Button();
			this.btnTO_DetSaveChart = new System.Windows.Forms.Button();
			this.btnTO_DetSendToReport = new System.Windows.Forms.Button();
			this.panel6 = new System.Windows.Forms.Panel();
			this.cboTO_DetPop = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.cboTO_DetScene = new System.Windows.Forms.ComboBox();
			this.label10 = new System.Windows.Forms.Label();
			this.tabTextOutput_Out = new System.Windows.Forms.TabPage();
			this.label29 = new System.Windows.Forms.Label();
			this.txtTO_Out = new System.Windows.Forms.TextBox();
			this.panel8 = new System.Windows.Forms.Panel();
			this.btnTO_OutPrint = new System.Windows.Forms.Button();
			this.btnTO_OutSave = new System.Windows.Forms.Button();
			this.btnTO_OutSendToReport = new System.Windows.Forms.Button();
			this.panel9 = new System.Windows.Forms.Panel();
			this.cboTO_OutPop = new System.Windows.Forms.ComboBox();
			this.label11 = new System.Windows.Forms.Label();
			this.cboTO_OutScene = new System.Windows.Forms.ComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.tabTextOutput_Other = new System.Windows.Forms.TabPage();
			this.tabTO_Other = new System.Windows.Forms.TabControl();
			this.tbpTO_OtherScene = new System.Windows.Forms.TabPage();
			this.label30 = new System.Windows.Forms.Label();
			this.fgTO_OtherScene = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.tbpTO_OtherIter = new System.Windows.Forms.TabPage();
			this.fgTO_OtherIter = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panel11 = new System.Windows.Forms.Panel();
			this.cboTO_OtherScene = new System.Windows.Forms.ComboBox();
			this.label14 = new System.Windows.Forms.Label();
			this.tbpTO_OtherGDist = new System.Windows.Forms.TabPage();
			this.label25 = new System.Windows.Forms.Label();
			this.fgTO_OtherGDist = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panel16 = new System.Windows.Forms.Panel();
			this.label37 = new System.Windows.Forms.Label();
			this.cboTO_OtherGDist = new System.Windows.Forms.ComboBox();
			this.label36 = new System.Windows.Forms.Label();
			this.cboTO_OtherScene2 = new System.Windows.Forms.ComboBox();
			this.label24 = new System.Windows.Forms.Label();
			this.panel10 = new System.Windows.Forms.Panel();
			this.btnTO_OtherPrint = new System.Windows.Forms.Button();
			this.btnTO_OtherSave = new System.Windows.Forms.Button();
			this.tabTextOutput_ST = new System.Windows.Forms.TabPage();
			this.fgTO_ST = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.label31 = new System.Windows.Forms.Label();
			this.panel15 = new System.Windows.Forms.Panel();
			this.btnTO_STPrint = new System.Windows.Forms.Button();
			this.btnTO_STSaveAs = new System.Windows.Forms.Button();
			this.panel14 = new System.Windows.Forms.Panel();
			this.cboTO_STScenarios = new System.Windows.Forms.ComboBox();
			this.label26 = new System.Windows.Forms.Label();
			this.tbpTablesGraphs = new System.Windows.Forms.TabPage();
			this.splitTG = new System.Windows.Forms.SplitContainer();
			this.btnTG_checkPops = new System.Windows.Forms.Button();
			this.txtTG_checkpops = new System.Windows.Forms.TextBox();
			this.btnTG_uncheckAllMeta = new System.Windows.Forms.Button();
			this.btnTG_checkAllMeta = new System.Windows.Forms.Button();
			this.cboTG_ErrorBars = new System.Windows.Forms.ComboBox();
			this.btnTG_uncheckAllPops = new System.Windows.Forms.Button();
			this.btnTG_checkAllPops = new System.Windows.Forms.Button();
			this.pnlTGCustomSpec = new System.Windows.Forms.Panel();
			this.txtTG_interval = new System.Windows.Forms.TextBox();
			this.label39 = new System.Windows.Forms.Label();
			this.txtTG_startYear = new System.Windows.Forms.TextBox();
			this.label33 = new System.Windows.Forms.Label();
			this.txtTG_maxYears = new System.Windows.Forms.TextBox();
			this.label32 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.cboTGCols = new System.Windows.Forms.ComboBox();
			this.label19 = new System.Windows.Forms.Label();
			this.cboTGRows = new System.Windows.Forms.ComboBox();
			this.cboTGYAxis = new System.Windows.Forms.ComboBox();
			this.lblTGIWant = new System.Windows.Forms.Label();
			this.cboTGStat = new System.Windows.Forms.ComboBox();
			this.lblTGY = new System.Windows.Forms.Label();
			this.btnTG_uncheckAll = new System.Windows.Forms.Button();
			this.btnTG_checkAll = new System.Windows.Forms.Button();
			this.pnlTGBinWidth = new System.Windows.Forms.Panel();
			this.lblTG_Use0ForFinalYear = new System.Windows.Forms.Label();
			this.txtTG_PlotYear = new System.Windows.Forms.TextBox();
			this.lblTG_PlotYear = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.txtTG_PlotBinWidth = new System.Windows.Forms.TextBox();
			this.radioTG_PlotInterval = new System.Windows.Forms.RadioButton();
			this.radioTG_PlotTerminal = new System.Windows.Forms.RadioButton();
			this.label20 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.radioTGErrorSD = new System.Windows.Forms.RadioButton();
			this.radioTGErrorSE = new System.Windows.Forms.RadioButton();
			this.radioTGErrorNone = new System.Windows.Forms.RadioButton();
			this.label35 = new System.Windows.Forms.Label();
			this.chklistTGPopulations = new System.Windows.Forms.CheckedListBox();
			this.label34 = new System.Windows.Forms.Label();
			this.cboTG_PlotMaster = new System.Windows.Forms.ComboBox();
			this.label17 = new System.Windows.Forms.Label();
			this.chklistTGScenes = new System.Windows.Forms.CheckedListBox();
			this.tabTG = new System.Windows.Forms.TabControl();
			this.tbpTGChart = new System.Windows.Forms.TabPage();
			this.btnCancelLabelEdits = new System.Windows.Forms.Button();
			this.btnAcceptLabels = new System.Windows.Forms.Button();
			this.fgTGLabelEdits = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.chartTG = new C1.Win.C1Chart.C1Chart();
			this.panel12 = new System.Windows.Forms.Panel();
			this.btnTGLabelsRemove = new System.Windows.Forms.Button();
			this.btnTGLabelsEdit = new System.Windows.Forms.Button();
			this.btnTGChartPrint = new System.Windows.Forms.Button();
			this.btnTGChartSave = new System.Windows.Forms.Button();
			this.btnGTChartSendToReport = new System.Windows.Forms.Button();
			this.btnUpdatePlot = new System.Windows.Forms.Button();
			this.tbpTGTable = new System.Windows.Forms.TabPage();
			this.fgTG = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panel13 = new System.Windows.Forms.Panel();
			this.btnUpdateTable = new System.Windows.Forms.Button();
			this.btnTGTablePrint = new System.Windows.Forms.Button();
			this.btnTGTableSave = new System.Windows.Forms.Button();
			this.btnTGTableSendToReport = new System.Windows.Forms.Button();
			this.tbpReport = new System.Windows.Forms.TabPage();
			this.rtfReport = new System.Windows.Forms.RichTextBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.btnReportPrint = new System.Windows.Forms.Button();
			this.btnReportSave = new System.Windows.Forms.Button();
			this.panel4 = new System.Windows.Forms.Panel();
			this.menuStripMain = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileNewProject = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileOpenProject = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileOpenRecent = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileSave = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileQuit = new System.Windows.Forms.ToolStripMenuItem();
			this.simulationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSimulationRun = new System.Windows.Forms.ToolStripMenuItem();
			this.displayDeterminToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openFunctionEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.manualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCheckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
			this.acknowledgementsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.userRegistrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tsbMainNew = new System.Windows.Forms.ToolStripButton();
			this.tsbMainOpen = new System.Windows.Forms.ToolStripButton();
			this.tsbMainSave = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbMainHelp = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbMainFunction = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbMainDet = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbMainRun = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbMainST = new System.Windows.Forms.ToolStripButton();
			this.printDialogMain = new System.Windows.Forms.PrintDialog();
			this.tabMain.SuspendLayout();
			this.tbpProject.SuspendLayout();
			this.tbpInput.SuspendLayout();
			this.pnlInputLeft.SuspendLayout();
			this.toolStripInputPages.SuspendLayout();
			this.toolStripInputScenarios.SuspendLayout();
			this.tbpTextOutput.SuspendLayout();
			this.tabTextOutput.SuspendLayout();
			this.tabTextOutput_Inp.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tabTextOutput_Det.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitTO_Det)).BeginInit();
			this.splitTO_Det.Panel1.SuspendLayout();
			this.splitTO_Det.Panel2.SuspendLayout();
			this.splitTO_Det.SuspendLayout();
			this.panel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chartTO_Det)).BeginInit();
			this.panel7.SuspendLayout();
			this.panel6.SuspendLayout();
			this.tabTextOutput_Out.SuspendLayout();
			this.panel8.SuspendLayout();
			this.panel9.SuspendLayout();
			this.tabTextOutput_Other.SuspendLayout();
			this.tabTO_Other.SuspendLayout();
			this.tbpTO_OtherScene.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgTO_OtherScene)).BeginInit();
			this.tbpTO_OtherIter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgTO_OtherIter)).BeginInit();
			this.panel11.SuspendLayout();
			this.tbpTO_OtherGDist.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgTO_OtherGDist)).BeginInit();
			this.panel16.SuspendLayout();
			this.panel10.SuspendLayout();
			this.tabTextOutput_ST.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgTO_ST)).BeginInit();
			this.panel15.SuspendLayout();
			this.panel14.SuspendLayout();
			this.tbpTablesGraphs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitTG)).BeginInit();
			this.splitTG.Panel1.SuspendLayout();
			this.splitTG.Panel2.SuspendLayout();
			this.splitTG.SuspendLayout();
			this.pnlTGCustomSpec.SuspendLayout();
			this.pnlTGBinWidth.SuspendLayout();
			this.tabTG.SuspendLayout();
			this.tbpTGChart.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgTGLabelEdits)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartTG)).BeginInit();
			this.panel12.SuspendLayout();
			this.tbpTGTable.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgTG)).BeginInit();
			this.panel13.SuspendLayout();
			this.tbpReport.SuspendLayout();
			this.panel3.SuspendLayout();
			this.menuStripMain.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabMain
			// 
			this.tabMain.Controls.Add(this.tbpProject);
			this.tabMain.Controls.Add(this.tbpInput);
			this.tabMain.Controls.Add(this.tbpTextOutput);
			this.tabMain.Controls.Add(this.tbpTablesGraphs);
			this.tabMain.Controls.Add(this.tbpReport);
			this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabMain.Location = new System.Drawing.Point(0, 55);
			this.tabMain.Margin = new System.Windows.Forms.Padding(4);
			this.tabMain.Name = "tabMain";
			this.tabMain.SelectedIndex = 0;
			this.tabMain.Size = new System.Drawing.Size(1312, 784);
			this.tabMain.TabIndex = 0;
			// 
			// tbpProject
			// 
			this.tbpProject.BackColor = System.Drawing.Color.Transparent;
			this.tbpProject.Controls.Add(this.chkDynamicISupdate);
			this.tbpProject.Controls.Add(this.txtMKsubset);
			this.tbpProject.Controls.Add(this.chkMKsubset);
			this.tbpProject.Controls.Add(this.chk_TranslocateRandomSequence);
			this.tbpProject.Controls.Add(this.label23);
			this.tbpProject.Controls.Add(this.txt_HoldingPen);
			this.tbpProject.Controls.Add(this.chkHoldingPen);
			this.tbpProject.Controls.Add(this.label38);
			this.tbpProject.Controls.Add(this.txtPriorityBreed);
			this.tbpProject.Controls.Add(this.chkPriorityBreed);
			this.tbpProject.Controls.Add(this.txtSettingsundocOptionsString);
			this.tbpProject.Controls.Add(this.chkSettingsundocOptionsString);
			this.tbpProject.Controls.Add(this.chkSettingsquietRuns);
			this.tbpProject.Controls.Add(this.chkSettingsrtGraphs);
			this.tbpProject.Controls.Add(this.label22);
			this.tbpProject.Controls.Add(this.txtProjectNotes);
			this.tbpProject.Controls.Add(this.label2);
			this.tbpProject.Controls.Add(this.txtProjectName);
			this.tbpProject.Controls.Add(this.label1);
			this.tbpProject.Location = new System.Drawing.Point(4, 25);
			this.tbpProject.Margin = new System.Windows.Forms.Padding(4);
			this.tbpProject.Name = "tbpProject";
			this.tbpProject.Padding = new System.Windows.Forms.Padding(4);
			this.tbpProject.Size = new System.Drawing.Size(1304, 755);
			this.tbpProject.TabIndex = 0;
			this.tbpProject.Text = "Project Settings";
			this.tbpProject.UseVisualStyleBackColor = true;
			this.tbpProject.Layout += new System.Windows.Forms.LayoutEventHandler(this.tbpProject_Layout);
			// 
			// chkDynamicISupdate
			// 
			this.chkDynamicISupdate.AutoSize = true;
			this.chkDynamicISupdate.Location = new System.Drawing.Point(749, 180);
			this.chkDynamicISupdate.Margin = new System.Windows.Forms.Padding(4);
			this.chkDynamicISupdate.Name = "chkDynamicISupdate";
			this.chkDynamicISupdate.Size = new System.Drawing.Size(423, 20);
			this.chkDynamicISupdate.TabIndex = 40;
			this.chkDynamicISupdate.Tag = "This option will update population variables between each individual during ISupdate";
			this.chkDynamicISupdate.Text = "Update population variables before each individual\'s ISvar update";
			this.chkDynamicISupdate.UseVisualStyleBackColor = true;
			// 
			// txtMKsubset
			// 
			this.txtMKsubset.Enabled = false;
			this.txtMKsubset.Location = new System.Drawing.Point(1122, 150);
			this.txtMKsubset.Margin = new System.Windows.Forms.Padding(4);
			this.txtMKsubset.Name = "txtMKsubset";
			this.txtMKsubset.Size = new System.Drawing.Size(51, 22);
			this.txtMKsubset.TabIndex = 39;
			this.txtMKsubset.Text = "1";
			this.txtMKsubset.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// chkMKsubset
			// 
			this.chkMKsubset.AutoSize = true;
			this.chkMKsubset.Location = new System.Drawing.Point(749, 150);
			this.chkMKsubset.Margin = new System.Windows.Forms.Padding(4);
			this.chkMKsubset.Name = "chkMKsubset";
			this.chkMKsubset.Size = new System.Drawing.Size(339, 20);
			this.chkMKsubset.TabIndex = 38;
			this.chkMKsubset.Tag = "";
			this.chkMKsubset.Text = "Calculate MK against individuals with ISvar > 0, for IS:";
			this.chkMKsubset.UseVisualStyleBackColor = true;
			this.chkMKsubset.CheckedChanged += new System.EventHandler(this.chkMKsubset_CheckedChanged);
			// 
			// chk_TranslocateRandomSequence
			// 
			this.chk_TranslocateRandomSequence.AutoSize = true;
			this.chk_TranslocateRandomSequence.Location = new System.Drawing.Point(749, 288);
			this.chk_TranslocateRandomSequence.Margin = new System.Windows.Forms.Padding(4);
			this.chk_TranslocateRandomSequence.Name = "chk_TranslocateRandomSequence";
			this.chk_TranslocateRandomSequence.Size = new System.Drawing.Size(436, 20);
			this.chk_TranslocateRandomSequence.TabIndex = 37;
			this.chk_TranslocateRandomSequence.Tag = "The default is that individuals are released sequentially to the populations";
			this.chk_TranslocateRandomSequence.Text = "Select order of recipient populations at random for each translocation";
			this.chk_TranslocateRandomSequence.UseVisualStyleBackColor = true;
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(746, 237);
			this.label23.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(136, 16);
			this.label23.TabIndex = 36;
			this.label23.Tag = "";
			this.label23.Text = "Translocation options";
			// 
			// txt_HoldingPen
			// 
			this.txt_HoldingPen.Enabled = false;
			this.txt_HoldingPen.Location = new System.Drawing.Point(979, 257);
			this.txt_HoldingPen.Margin = new System.Windows.Forms.Padding(4);
			this.txt_HoldingPen.Name = "txt_HoldingPen";
			this.txt_HoldingPen.Size = new System.Drawing.Size(51, 22);
			this.txt_HoldingPen.TabIndex = 35;
			this.txt_HoldingPen.Text = "0";
			this.txt_HoldingPen.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// chkHoldingPen
			// 
			this.chkHoldingPen.AutoSize = true;
			this.chkHoldingPen.Location = new System.Drawing.Point(749, 259);
			this.chkHoldingPen.Margin = new System.Windows.Forms.Padding(4);
			this.chkHoldingPen.Name = "chkHoldingPen";
			this.chkHoldingPen.Size = new System.Drawing.Size(212, 20);
			this.chkHoldingPen.TabIndex = 34;
			this.chkHoldingPen.Tag = "The default is that the last population is used";
			this.chkHoldingPen.Text = "Use as the holding population: ";
			this.chkHoldingPen.UseVisualStyleBackColor = true;
			this.chkHoldingPen.CheckedChanged += new System.EventHandler(this.chkHoldingPen_CheckedChanged);
			// 
			// label38
			// 
			this.label38.AutoSize = true;
			this.label38.Location = new System.Drawing.Point(1080, 123);
			this.label38.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(164, 16);
			this.label38.TabIndex = 33;
			this.label38.Tag = "";
			this.label38.Text = "(use negative for dynamic)";
			// 
			// txtPriorityBreed
			// 
			this.txtPriorityBreed.Enabled = false;
			this.txtPriorityBreed.Location = new System.Drawing.Point(1020, 119);
			this.txtPriorityBreed.Margin = new System.Windows.Forms.Padding(4);
			this.txtPriorityBreed.Name = "txtPriorityBreed";
			this.txtPriorityBreed.Size = new System.Drawing.Size(51, 22);
			this.txtPriorityBreed.TabIndex = 32;
			this.txtPriorityBreed.Text = "1";
			this.txtPriorityBreed.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// chkPriorityBreed
			// 
			this.chkPriorityBreed.AutoSize = true;
			this.chkPriorityBreed.Location = new System.Drawing.Point(749, 121);
			this.chkPriorityBreed.Margin = new System.Windows.Forms.Padding(4);
			this.chkPriorityBreed.Name = "chkPriorityBreed";
			this.chkPriorityBreed.Size = new System.Drawing.Size(237, 20);
			this.chkPriorityBreed.TabIndex = 31;
			this.chkPriorityBreed.Tag = "";
			this.chkPriorityBreed.Text = "Prioritize breeding based on ISvar: ";
			this.chkPriorityBreed.UseVisualStyleBackColor = true;
			this.chkPriorityBreed.CheckedChanged += new System.EventHandler(this.chkPriorityBreed_CheckedChanged);
			// 
			// txtSettingsundocOptionsString
			// 
			this.txtSettingsundocOptionsString.Enabled = false;
			this.txtSettingsundocOptionsString.Location = new System.Drawing.Point(965, 348);
			this.txtSettingsundocOptionsString.Margin = new System.Windows.Forms.Padding(4);
			this.txtSettingsundocOptionsString.Name = "txtSettingsundocOptionsString";
			this.txtSettingsundocOptionsString.Size = new System.Drawing.Size(224, 22);
			this.txtSettingsundocOptionsString.TabIndex = 22;
			this.txtSettingsundocOptionsString.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// chkSettingsundocOptionsString
			// 
			this.chkSettingsundocOptionsString.AutoSize = true;
			this.chkSettingsundocOptionsString.Location = new System.Drawing.Point(749, 348);
			this.chkSettingsundocOptionsString.Margin = new System.Windows.Forms.Padding(4);
			this.chkSettingsundocOptionsString.Name = "chkSettingsundocOptionsString";
			this.chkSettingsundocOptionsString.Size = new System.Drawing.Size(196, 20);
			this.chkSettingsundocOptionsString.TabIndex = 21;
			this.chkSettingsundocOptionsString.Tag = "These are options that are still under testing, and not yet available for general" +
    " use.";
			this.chkSettingsundocOptionsString.Text = "Use undocumented options:";
			this.chkSettingsundocOptionsString.UseVisualStyleBackColor = true;
			this.chkSettingsundocOptionsString.CheckedChanged += new System.EventHandler(this.chkSettingsundocOptionsString_CheckedChanged);
			// 
			// chkSettingsquietRuns
			// 
			this.chkSettingsquietRuns.AutoSize = true;
			this.chkSettingsquietRuns.Location = new System.Drawing.Point(749, 95);
			this.chkSettingsquietRuns.Margin = new System.Windows.Forms.Padding(4);
			this.chkSettingsquietRuns.Name = "chkSettingsquietRuns";
			this.chkSettingsquietRuns.Size = new System.Drawing.Size(230, 20);
			this.chkSettingsquietRuns.TabIndex = 7;
			this.chkSettingsquietRuns.Tag = "This option can be useful if Vortex is being controlled by an external shell prog" +
    "ram.";
			this.chkSettingsquietRuns.Text = "Do not show messages during run";
			this.chkSettingsquietRuns.UseVisualStyleBackColor = true;
			// 
			// chkSettingsrtGraphs
			// 
			this.chkSettingsrtGraphs.AutoSize = true;
			this.chkSettingsrtGraphs.Location = new System.Drawing.Point(749, 66);
			this.chkSettingsrtGraphs.Margin = new System.Windows.Forms.Padding(4);
			this.chkSettingsrtGraphs.Name = "chkSettingsrtGraphs";
			this.chkSettingsrtGraphs.Size = new System.Drawing.Size(244, 20);
			this.chkSettingsrtGraphs.TabIndex = 6;
			this.chkSettingsrtGraphs.Tag = "This can speed up analyses, and is useful if the simulations will be run unattend" +
    "ed.";
			this.chkSettingsrtGraphs.Text = "Do not show graphs during iterations";
			this.chkSettingsrtGraphs.UseVisualStyleBackColor = true;
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label22.Location = new System.Drawing.Point(727, 36);
			this.label22.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(122, 17);
			this.label22.TabIndex = 5;
			this.label22.Text = "Special Options";
			// 
			// txtProjectNotes
			// 
			this.txtProjectNotes.Location = new System.Drawing.Point(20, 102);
			this.txtProjectNotes.Margin = new System.Windows.Forms.Padding(4);
			this.txtProjectNotes.Multiline = true;
			this.txtProjectNotes.Name = "txtProjectNotes";
			this.txtProjectNotes.Size = new System.Drawing.Size(665, 283);
			this.txtProjectNotes.TabIndex = 4;
			this.txtProjectNotes.Validated += new System.EventHandler(this.txtProjectNotes_Validated);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 73);
			this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(153, 16);
			this.label2.TabIndex = 3;
			this.label2.Tag = "Include any notes that are useful or maybe even necessary to document what this p" +
    "roject is about.";
			this.label2.Text = "Project Notes and Users";
			// 
			// txtProjectName
			// 
			this.txtProjectName.Location = new System.Drawing.Point(147, 32);
			this.txtProjectName.Margin = new System.Windows.Forms.Padding(4);
			this.txtProjectName.Name = "txtProjectName";
			this.txtProjectName.Size = new System.Drawing.Size(539, 22);
			this.txtProjectName.TabIndex = 2;
			this.txtProjectName.Tag = "Choose a name for the project";
			this.txtProjectName.TextChanged += new System.EventHandler(this.txtProjectName_TextChanged);
			this.txtProjectName.Validating += new System.ComponentModel.CancelEventHandler(this.txtProjectName_Validating);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 36);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(89, 16);
			this.label1.TabIndex = 1;
			this.label1.Tag = "A project name can be almost anything, but it will be used in the filenames for " +
    "output files, so do not use any characters (such as \'\\\', \'/\', \'*\', or \'?\') that" +
    " might be invalid within a filename.";
			this.label1.Text = "Project Name";
			// 
			// tbpInput
			// 
			this.tbpInput.BackColor = System.Drawing.Color.Transparent;
			this.tbpInput.Controls.Add(this.pnlInputMain);
			this.tbpInput.Controls.Add(this.pnlInputLeft);
			this.tbpInput.Controls.Add(this.toolStripInputScenarios);
			this.tbpInput.Location = new System.Drawing.Point(4, 25);
			this.tbpInput.Margin = new System.Windows.Forms.Padding(4);
			this.tbpInput.Name = "tbpInput";
			this.tbpInput.Padding = new System.Windows.Forms.Padding(4);
			this.tbpInput.Size = new System.Drawing.Size(1304, 755);
			this.tbpInput.TabIndex = 1;
			this.tbpInput.Text = "Simulation Input";
			this.tbpInput.UseVisualStyleBackColor = true;
			// 
			// pnlInputMain
			// 
			this.pnlInputMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlInputMain.Location = new System.Drawing.Point(213, 32);
			this.pnlInputMain.Margin = new System.Windows.Forms.Padding(4);
			this.pnlInputMain.Name = "pnlInputMain";
			this.pnlInputMain.Size = new System.Drawing.Size(1087, 719);
			this.pnlInputMain.TabIndex = 4;
			// 
			// pnlInputLeft
			// 
			this.pnlInputLeft.Controls.Add(this.btnCopyPop);
			this.pnlInputLeft.Controls.Add(this.label4);
			this.pnlInputLeft.Controls.Add(this.cboCopyPopSection);
			this.pnlInputLeft.Controls.Add(this.cboCopyPop);
			this.pnlInputLeft.Controls.Add(this.label3);
			this.pnlInputLeft.Controls.Add(this.toolStripInputPages);
			this.pnlInputLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlInputLeft.Location = new System.Drawing.Point(4, 32);
			this.pnlInputLeft.Margin = new System.Windows.Forms.Padding(4);
			this.pnlInputLeft.Name = "pnlInputLeft";
			this.pnlInputLeft.Size = new System.Drawing.Size(209, 719);
			this.pnlInputLeft.TabIndex = 0;
			// 
			// btnCopyPop
			// 
			this.btnCopyPop.Location = new System.Drawing.Point(116, 500);
			this.btnCopyPop.Margin = new System.Windows.Forms.Padding(4);
			this.btnCopyPop.Name = "btnCopyPop";
			this.btnCopyPop.Size = new System.Drawing.Size(75, 28);
			this.btnCopyPop.TabIndex = 0;
			this.btnCopyPop.Text = "Copy";
			this.btnCopyPop.UseVisualStyleBackColor = true;
			this.btnCopyPop.Click += new System.EventHandler(this.btnCopyPop_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(11, 481);
			this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(164, 16);
			this.label4.TabIndex = 10;
			this.label4.Text = "to subsequent populations";
			// 
			// cboCopyPopSection
			// 
			this.cboCopyPopSection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCopyPopSection.FormattingEnabled = true;
			this.cboCopyPopSection.Items.AddRange(new object[] {
            "this section",
            "all sections"});
			this.cboCopyPopSection.Location = new System.Drawing.Point(15, 452);
			this.cboCopyPopSection.Margin = new System.Windows.Forms.Padding(4);
			this.cboCopyPopSection.Name = "cboCopyPopSection";
			this.cboCopyPopSection.Size = new System.Drawing.Size(176, 24);
			this.cboCopyPopSection.TabIndex = 9;
			// 
			// cboCopyPop
			// 
			this.cboCopyPop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCopyPop.FormattingEnabled = true;
			this.cboCopyPop.Location = new System.Drawing.Point(15, 421);
			this.cboCopyPop.Margin = new System.Windows.Forms.Padding(4);
			this.cboCopyPop.Name = "cboCopyPop";
			this.cboCopyPop.Size = new System.Drawing.Size(176, 24);
			this.cboCopyPop.TabIndex = 8;
			this.cboCopyPop.Tag = "Choose a population from which values should be copied";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(11, 401);
			this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(142, 16);
			this.label3.TabIndex = 7;
			this.label3.Text = "Copy input values from";
			// 
			// toolStripInputPages
			// 
			this.toolStripInputPages.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripInputPages.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripInputPages.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.toolStripInputPages.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbInputScenarioSettings,
            this.tsbInputSpeciesDesc,
            this.tsbInputLabels,
            this.tsbInputDispersal,
            this.tsbInputReproSys,
            this.tsbInputReproRates,
            this.tsbInputMortRates,
            this.tsbInputCatast,
            this.tsbInputMateMonop,
            this.tsbInputInitPopSize,
            this.tsbInputCarryingCap,
            this.tsbInputHarvest,
            this.tsbInputSupp,
            this.tsbInputGenetics});
			this.toolStripInputPages.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this.toolStripInputPages.Location = new System.Drawing.Point(15, 14);
			this.toolStripInputPages.Name = "toolStripInputPages";
			this.toolStripInputPages.Size = new System.Drawing.Size(165, 380);
			this.toolStripInputPages.TabIndex = 0;
			this.toolStripInputPages.Text = "toolStrip1";
			// 
			// tsbInputScenarioSettings
			// 
			this.tsbInputScenarioSettings.CheckOnClick = true;
			this.tsbInputScenarioSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbInputScenarioSettings.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsbInputScenarioSettings.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbInputScenarioSettings.Image = ((System.Drawing.Image)(resources.GetObject("tsbInputScenarioSettings.Image")));
			this.tsbInputScenarioSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInputScenarioSettings.Name = "tsbInputScenarioSettings";
			this.tsbInputScenarioSettings.Size = new System.Drawing.Size(163, 24);
			this.tsbInputScenarioSettings.Text = "Scenario Settings";
			this.tsbInputScenarioSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsbInputScenarioSettings.Click += new System.EventHandler(this.tsbInputPagesHandler_Click);
			// 
			// tsbInputSpeciesDesc
			// 
			this.tsbInputSpeciesDesc.CheckOnClick = true;
			this.tsbInputSpeciesDesc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbInputSpeciesDesc.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsbInputSpeciesDesc.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbInputSpeciesDesc.Image = ((System.Drawing.Image)(resources.GetObject("tsbInputSpeciesDesc.Image")));
			this.tsbInputSpeciesDesc.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInputSpeciesDesc.Name = "tsbInputSpeciesDesc";
			this.tsbInputSpeciesDesc.Size = new System.Drawing.Size(163, 24);
			this.tsbInputSpeciesDesc.Text = "Species Description";
			this.tsbInputSpeciesDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsbInputSpeciesDesc.Click += new System.EventHandler(this.tsbInputPagesHandler_Click);
			// 
			// tsbInputLabels
			// 
			this.tsbInputLabels.CheckOnClick = true;
			this.tsbInputLabels.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbInputLabels.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsbInputLabels.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbInputLabels.Image = ((System.Drawing.Image)(resources.GetObject("tsbInputLabels.Image")));
			this.tsbInputLabels.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInputLabels.Name = "tsbInputLabels";
			this.tsbInputLabels.Size = new System.Drawing.Size(163, 24);
			this.tsbInputLabels.Text = "State Variables";
			this.tsbInputLabels.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsbInputLabels.Click += new System.EventHandler(this.tsbInputPagesHandler_Click);
			// 
			// tsbInputDispersal
			// 
			this.tsbInputDispersal.CheckOnClick = true;
			this.tsbInputDispersal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbInputDispersal.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsbInputDispersal.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbInputDispersal.Image = ((System.Drawing.Image)(resources.GetObject("tsbInputDispersal.Image")));
			this.tsbInputDispersal.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInputDispersal.Name = "tsbInputDispersal";
			this.tsbInputDispersal.Size = new System.Drawing.Size(163, 24);
			this.tsbInputDispersal.Text = "Dispersal";
			this.tsbInputDispersal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsbInputDispersal.Click += new System.EventHandler(this.tsbInputPagesHandler_Click);
			// 
			// tsbInputReproSys
			// 
			this.tsbInputReproSys.CheckOnClick = true;
			this.tsbInputReproSys.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbInputReproSys.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsbInputReproSys.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbInputReproSys.Image = ((System.Drawing.Image)(resources.GetObject("tsbInputReproSys.Image")));
			this.tsbInputReproSys.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInputReproSys.Name = "tsbInputReproSys";
			this.tsbInputReproSys.Size = new System.Drawing.Size(163, 24);
			this.tsbInputReproSys.Text = "Reproductive System";
			this.tsbInputReproSys.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsbInputReproSys.Click += new System.EventHandler(this.tsbInputPagesHandler_Click);
			// 
			// tsbInputReproRates
			// 
			this.tsbInputReproRates.CheckOnClick = true;
			this.tsbInputReproRates.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbInputReproRates.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsbInputReproRates.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbInputReproRates.Image = ((System.Drawing.Image)(resources.GetObject("tsbInputReproRates.Image")));
			this.tsbInputReproRates.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInputReproRates.Name = "tsbInputReproRates";
			this.tsbInputReproRates.Size = new System.Drawing.Size(163, 24);
			this.tsbInputReproRates.Text = "Reproductive Rates";
			this.tsbInputReproRates.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsbInputReproRates.Click += new System.EventHandler(this.tsbInputPagesHandler_Click);
			// 
			// tsbInputMortRates
			// 
			this.tsbInputMortRates.CheckOnClick = true;
			this.tsbInputMortRates.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbInputMortRates.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsbInputMortRates.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbInputMortRates.Image = ((System.Drawing.Image)(resources.GetObject("tsbInputMortRates.Image")));
			this.tsbInputMortRates.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInputMortRates.Name = "tsbInputMortRates";
			this.tsbInputMortRates.Size = new System.Drawing.Size(163, 24);
			this.tsbInputMortRates.Text = "Mortality Rates";
			this.tsbInputMortRates.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsbInputMortRates.Click += new System.EventHandler(this.tsbInputPagesHandler_Click);
			// 
			// tsbInputCatast
			// 
			this.tsbInputCatast.CheckOnClick = true;
			this.tsbInputCatast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbInputCatast.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsbInputCatast.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbInputCatast.Image = ((System.Drawing.Image)(resources.GetObject("tsbInputCatast.Image")));
			this.tsbInputCatast.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInputCatast.Name = "tsbInputCatast";
			this.tsbInputCatast.Size = new System.Drawing.Size(163, 24);
			this.tsbInputCatast.Text = "Catastrophes";
			this.tsbInputCatast.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsbInputCatast.Click += new System.EventHandler(this.tsbInputPagesHandler_Click);
			// 
			// tsbInputMateMonop
			// 
			this.tsbInputMateMonop.CheckOnClick = true;
			this.tsbInputMateMonop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbInputMateMonop.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsbInputMateMonop.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbInputMateMonop.Image = ((System.Drawing.Image)(resources.GetObject("tsbInputMateMonop.Image")));
			this.tsbInputMateMonop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInputMateMonop.Name = "tsbInputMateMonop";
			this.tsbInputMateMonop.Size = new System.Drawing.Size(163, 24);
			this.tsbInputMateMonop.Text = "Mate Monopolization";
			this.tsbInputMateMonop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsbInputMateMonop.Click += new System.EventHandler(this.tsbInputPagesHandler_Click);
			// 
			// tsbInputInitPopSize
			// 
			this.tsbInputInitPopSize.CheckOnClick = true;
			this.tsbInputInitPopSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbInputInitPopSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsbInputInitPopSize.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbInputInitPopSize.Image = ((System.Drawing.Image)(resources.GetObject("tsbInputInitPopSize.Image")));
			this.tsbInputInitPopSize.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInputInitPopSize.Name = "tsbInputInitPopSize";
			this.tsbInputInitPopSize.Size = new System.Drawing.Size(163, 24);
			this.tsbInputInitPopSize.Text = "Initial Population Size";
			this.tsbInputInitPopSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsbInputInitPopSize.Click += new System.EventHandler(this.tsbInputPagesHandler_Click);
			// 
			// tsbInputCarryingCap
			// 
			this.tsbInputCarryingCap.CheckOnClick = true;
			this.tsbInputCarryingCap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbInputCarryingCap.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsbInputCarryingCap.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbInputCarryingCap.Image = ((System.Drawing.Image)(resources.GetObject("tsbInputCarryingCap.Image")));
			this.tsbInputCarryingCap.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInputCarryingCap.Name = "tsbInputCarryingCap";
			this.tsbInputCarryingCap.Size = new System.Drawing.Size(163, 24);
			this.tsbInputCarryingCap.Text = "Carrying Capacity";
			this.tsbInputCarryingCap.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsbInputCarryingCap.Click += new System.EventHandler(this.tsbInputPagesHandler_Click);
			// 
			// tsbInputHarvest
			// 
			this.tsbInputHarvest.CheckOnClick = true;
			this.tsbInputHarvest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbInputHarvest.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsbInputHarvest.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbInputHarvest.Image = ((System.Drawing.Image)(resources.GetObject("tsbInputHarvest.Image")));
			this.tsbInputHarvest.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInputHarvest.Name = "tsbInputHarvest";
			this.tsbInputHarvest.Size = new System.Drawing.Size(163, 24);
			this.tsbInputHarvest.Text = "Harvest";
			this.tsbInputHarvest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsbInputHarvest.Click += new System.EventHandler(this.tsbInputPagesHandler_Click);
			// 
			// tsbInputSupp
			// 
			this.tsbInputSupp.CheckOnClick = true;
			this.tsbInputSupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbInputSupp.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsbInputSupp.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbInputSupp.Image = ((System.Drawing.Image)(resources.GetObject("tsbInputSupp.Image")));
			this.tsbInputSupp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInputSupp.Name = "tsbInputSupp";
			this.tsbInputSupp.Size = new System.Drawing.Size(163, 24);
			this.tsbInputSupp.Text = "Supplementation";
			this.tsbInputSupp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsbInputSupp.Click += new System.EventHandler(this.tsbInputPagesHandler_Click);
			// 
			// tsbInputGenetics
			// 
			this.tsbInputGenetics.CheckOnClick = true;
			this.tsbInputGenetics.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbInputGenetics.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsbInputGenetics.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbInputGenetics.Image = ((System.Drawing.Image)(resources.GetObject("tsbInputGenetics.Image")));
			this.tsbInputGenetics.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInputGenetics.Name = "tsbInputGenetics";
			this.tsbInputGenetics.Size = new System.Drawing.Size(163, 24);
			this.tsbInputGenetics.Text = "Genetics";
			this.tsbInputGenetics.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsbInputGenetics.Click += new System.EventHandler(this.tsbInputPagesHandler_Click);
			// 
			// toolStripInputScenarios
			// 
			this.toolStripInputScenarios.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripInputScenarios.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.toolStripInputScenarios.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.tsbInputAddScenario,
            this.tsbDeleteScenario,
            this.tsbReorderScenarios,
            this.toolStripSeparator1,
            this.tsbBackScenario,
            this.tsbNextScenario,
            this.toolStripLabel1,
            this.tscboCurrent,
            this.toolStripButton1});
			this.toolStripInputScenarios.Location = new System.Drawing.Point(4, 4);
			this.toolStripInputScenarios.Name = "toolStripInputScenarios";
			this.toolStripInputScenarios.Size = new System.Drawing.Size(1296, 28);
			this.toolStripInputScenarios.TabIndex = 3;
			this.toolStripInputScenarios.Text = "toolStrip1";
			// 
			// toolStripLabel2
			// 
			this.toolStripLabel2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.toolStripLabel2.Name = "toolStripLabel2";
			this.toolStripLabel2.Size = new System.Drawing.Size(79, 25);
			this.toolStripLabel2.Text = "Scenarios:";
			// 
			// tsbInputAddScenario
			// 
			this.tsbInputAddScenario.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbInputAddScenario.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbInputAddScenario.Image = ((System.Drawing.Image)(resources.GetObject("tsbInputAddScenario.Image")));
			this.tsbInputAddScenario.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbInputAddScenario.Name = "tsbInputAddScenario";
			this.tsbInputAddScenario.Size = new System.Drawing.Size(41, 25);
			this.tsbInputAddScenario.Text = "Add";
			this.tsbInputAddScenario.ToolTipText = "Add a new scenario, using an existing one as the template";
			this.tsbInputAddScenario.Click += new System.EventHandler(this.tsbInputAddScenario_Click);
			// 
			// tsbDeleteScenario
			// 
			this.tsbDeleteScenario.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbDeleteScenario.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbDeleteScenario.Image = ((System.Drawing.Image)(resources.GetObject("tsbDeleteScenario.Image")));
			this.tsbDeleteScenario.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDeleteScenario.Name = "tsbDeleteScenario";
			this.tsbDeleteScenario.Size = new System.Drawing.Size(57, 25);
			this.tsbDeleteScenario.Text = "Delete";
			this.tsbDeleteScenario.ToolTipText = "Delete the current scenario";
			this.tsbDeleteScenario.Click += new System.EventHandler(this.tsbDeleteScenario_Click);
			// 
			// tsbReorderScenarios
			// 
			this.tsbReorderScenarios.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbReorderScenarios.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbReorderScenarios.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbReorderScenarios.Name = "tsbReorderScenarios";
			this.tsbReorderScenarios.Size = new System.Drawing.Size(66, 25);
			this.tsbReorderScenarios.Text = "Reorder";
			this.tsbReorderScenarios.ToolTipText = "Change the order of scenarios";
			this.tsbReorderScenarios.Click += new System.EventHandler(this.tsbReorderScenarios_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 28);
			// 
			// tsbBackScenario
			// 
			this.tsbBackScenario.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbBackScenario.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbBackScenario.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbBackScenario.Name = "tsbBackScenario";
			this.tsbBackScenario.Size = new System.Drawing.Size(33, 25);
			this.tsbBackScenario.Text = "<<";
			this.tsbBackScenario.ToolTipText = "Go to prior scenario";
			this.tsbBackScenario.Click += new System.EventHandler(this.tsbBackScenario_Click);
			// 
			// tsbNextScenario
			// 
			this.tsbNextScenario.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbNextScenario.ForeColor = System.Drawing.Color.MediumBlue;
			this.tsbNextScenario.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbNextScenario.Name = "tsbNextScenario";
			this.tsbNextScenario.Size = new System.Drawing.Size(33, 25);
			this.tsbNextScenario.Text = ">>";
			this.tsbNextScenario.ToolTipText = "Go to next scenario";
			this.tsbNextScenario.Click += new System.EventHandler(this.tsbNextScenario_Click);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(66, 25);
			this.toolStripLabel1.Text = "Current:";
			// 
			// tscboCurrent
			// 
			this.tscboCurrent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tscboCurrent.Name = "tscboCurrent";
			this.tscboCurrent.Size = new System.Drawing.Size(265, 28);
			this.tscboCurrent.ToolTipText = "Use dropdown list to select a scenario to edit";
			this.tscboCurrent.SelectedIndexChanged += new System.EventHandler(this.tscboCurrent_SelectedIndexChanged);
			this.tscboCurrent.Enter += new System.EventHandler(this.tscboCurrent_Enter);
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(29, 25);
			this.toolStripButton1.Text = "toolStripButton1";
			// 
			// tbpTextOutput
			// 
			this.tbpTextOutput.BackColor = System.Drawing.Color.Transparent;
			this.tbpTextOutput.Controls.Add(this.tabTextOutput);
			this.tbpTextOutput.Location = new System.Drawing.Point(4, 25);
			this.tbpTextOutput.Margin = new System.Windows.Forms.Padding(4);
			this.tbpTextOutput.Name = "tbpTextOutput";
			this.tbpTextOutput.Size = new System.Drawing.Size(1304, 755);
			this.tbpTextOutput.TabIndex = 2;
			this.tbpTextOutput.Text = "Text Output";
			this.tbpTextOutput.UseVisualStyleBackColor = true;
			// 
			// tabTextOutput
			// 
			this.tabTextOutput.Controls.Add(this.tabTextOutput_Inp);
			this.tabTextOutput.Controls.Add(this.tabTextOutput_Det);
			this.tabTextOutput.Controls.Add(this.tabTextOutput_Out);
			this.tabTextOutput.Controls.Add(this.tabTextOutput_Other);
			this.tabTextOutput.Controls.Add(this.tabTextOutput_ST);
			this.tabTextOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabTextOutput.Location = new System.Drawing.Point(0, 0);
			this.tabTextOutput.Margin = new System.Windows.Forms.Padding(4);
			this.tabTextOutput.Name = "tabTextOutput";
			this.tabTextOutput.SelectedIndex = 0;
			this.tabTextOutput.Size = new System.Drawing.Size(1304, 755);
			this.tabTextOutput.TabIndex = 0;
			// 
			// tabTextOutput_Inp
			// 
			this.tabTextOutput_Inp.Controls.Add(this.txtTO_Inp);
			this.tabTextOutput_Inp.Controls.Add(this.panel2);
			this.tabTextOutput_Inp.Controls.Add(this.panel1);
			this.tabTextOutput_Inp.Controls.Add(this.label27);
			this.tabTextOutput_Inp.Location = new System.Drawing.Point(4, 25);
			this.tabTextOutput_Inp.Margin = new System.Windows.Forms.Padding(4);
			this.tabTextOutput_Inp.Name = "tabTextOutput_Inp";
			this.tabTextOutput_Inp.Padding = new System.Windows.Forms.Padding(4);
			this.tabTextOutput_Inp.Size = new System.Drawing.Size(1296, 726);
			this.tabTextOutput_Inp.TabIndex = 0;
			this.tabTextOutput_Inp.Text = "Input Summary";
			this.tabTextOutput_Inp.UseVisualStyleBackColor = true;
			// 
			// txtTO_Inp
			// 
			this.txtTO_Inp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtTO_Inp.Location = new System.Drawing.Point(4, 59);
			this.txtTO_Inp.Margin = new System.Windows.Forms.Padding(4);
			this.txtTO_Inp.Multiline = true;
			this.txtTO_Inp.Name = "txtTO_Inp";
			this.txtTO_Inp.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtTO_Inp.Size = new System.Drawing.Size(1288, 616);
			this.txtTO_Inp.TabIndex = 4;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btnTO_Print);
			this.panel2.Controls.Add(this.btnTO_Save);
			this.panel2.Controls.Add(this.btnTO_SendToReport);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(4, 675);
			this.panel2.Margin = new System.Windows.Forms.Padding(4);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1288, 47);
			this.panel2.TabIndex = 1;
			// 
			// btnTO_Print
			// 
			this.btnTO_Print.Location = new System.Drawing.Point(241, 7);
			this.btnTO_Print.Margin = new System.Windows.Forms.Padding(4);
			this.btnTO_Print.Name = "btnTO_Print";
			this.btnTO_Print.Size = new System.Drawing.Size(89, 30);
			this.btnTO_Print.TabIndex = 2;
			this.btnTO_Print.Text = "Print...";
			this.btnTO_Print.UseVisualStyleBackColor = true;
			this.btnTO_Print.Click += new System.EventHandler(this.btnTO_Print_Click);
			// 
			// btnTO_Save
			// 
			this.btnTO_Save.Location = new System.Drawing.Point(144, 7);
			this.btnTO_Save.Margin = new System.Windows.Forms.Padding(4);
			this.btnTO_Save.Name = "btnTO_Save";
			this.btnTO_Save.Size = new System.Drawing.Size(89, 30);
			this.btnTO_Save.TabIndex = 1;
			this.btnTO_Save.Text = "Save As...";
			this.btnTO_Save.UseVisualStyleBackColor = true;
			this.btnTO_Save.Click += new System.EventHandler(this.btnTO_Save_Click);
			// 
			// btnTO_SendToReport
			// 
			this.btnTO_SendToReport.Location = new System.Drawing.Point(8, 7);
			this.btnTO_SendToReport.Margin = new System.Windows.Forms.Padding(4);
			this.btnTO_SendToReport.Name = "btnTO_SendToReport";
			this.btnTO_SendToReport.Size = new System.Drawing.Size(128, 30);
			this.btnTO_SendToReport.TabIndex = 0;
			this.btnTO_SendToReport.Text = "Send to Report";
			this.btnTO_SendToReport.UseVisualStyleBackColor = true;
			this.btnTO_SendToReport.Click += new System.EventHandler(this.btnTO_SendToReport_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cboTO_InpPop);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.cboTO_InpScene);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(4, 4);
			this.panel1.Margin = new System.Windows.Forms.Padding(4);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1288, 55);
			this.panel1.TabIndex = 0;
			// 
			// cboTO_InpPop
			// 
			this.cboTO_InpPop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTO_InpPop.FormattingEnabled = true;
			this.cboTO_InpPop.Location = new System.Drawing.Point(561, 11);
			this.cboTO_InpPop.Margin = new System.Windows.Forms.Padding(4);
			this.cboTO_InpPop.Name = "cboTO_InpPop";
			this.cboTO_InpPop.Size = new System.Drawing.Size(335, 24);
			this.cboTO_InpPop.TabIndex = 3;
			this.cboTO_InpPop.SelectedIndexChanged += new System.EventHandler(this.cboTO_InpPop_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(484, 15);
			this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(74, 16);
			this.label6.TabIndex = 2;
			this.label6.Text = "Population:";
			// 
			// cboTO_InpScene
			// 
			this.cboTO_InpScene.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTO_InpScene.FormattingEnabled = true;
			this.cboTO_InpScene.Location = new System.Drawing.Point(81, 11);
			this.cboTO_InpScene.Margin = new System.Windows.Forms.Padding(4);
			this.cboTO_InpScene.Name = "cboTO_InpScene";
			this.cboTO_InpScene.Size = new System.Drawing.Size(335, 24);
			this.cboTO_InpScene.TabIndex = 1;
			this.cboTO_InpScene.SelectedIndexChanged += new System.EventHandler(this.cboTO_InpScene_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(4, 15);
			this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 16);
			this.label5.TabIndex = 0;
			this.label5.Text = "Scenario:";
			// 
			// label27
			// 
			this.label27.AutoSize = true;
			this.label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label27.Location = new System.Drawing.Point(128, 197);
			this.label27.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(934, 25);
			this.label27.TabIndex = 3;
			this.label27.Text = "No scenarios have yet been saved. Create and save a scenario to be able to view " +
    "the Input Summary here.";
			// 
			// tabTextOutput_Det
			// 
			this.tabTextOutput_Det.Controls.Add(this.splitTO_Det);
			this.tabTextOutput_Det.Controls.Add(this.panel6);
			this.tabTextOutput_Det.Location = new System.Drawing.Point(4, 25);
			this.tabTextOutput_Det.Margin = new System.Windows.Forms.Padding(4);
			this.tabTextOutput_Det.Name = "tabTextOutput_Det";
			this.tabTextOutput_Det.Padding = new System.Windows.Forms.Padding(4);
			this.tabTextOutput_Det.Size = new System.Drawing.Size(1296, 726);
			this.tabTextOutput_Det.TabIndex = 1;
			this.tabTextOutput_Det.Text = "Deterministic Results";
			this.tabTextOutput_Det.UseVisualStyleBackColor = true;
			// 
			// splitTO_Det
			// 
			this.splitTO_Det.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitTO_Det.Location = new System.Drawing.Point(4, 59);
			this.splitTO_Det.Margin = new System.Windows.Forms.Padding(4);
			this.splitTO_Det.Name = "splitTO_Det";
			// 
			// splitTO_Det.Panel1
			// 
			this.splitTO_Det.Panel1.Controls.Add(this.txtTO_Det);
			this.splitTO_Det.Panel1.Controls.Add(this.panel5);
			this.splitTO_Det.Panel1MinSize = 100;
			// 
			// splitTO_Det.Panel2
			// 
			this.splitTO_Det.Panel2.Controls.Add(this.label28);
			this.splitTO_Det.Panel2.Controls.Add(this.chartTO_Det);
			this.splitTO_Det.Panel2.Controls.Add(this.panel7);
			this.splitTO_Det.Panel2MinSize = 100;
			this.splitTO_Det.Size = new System.Drawing.Size(1288, 663);
			this.splitTO_Det.SplitterDistance = 600;
			this.splitTO_Det.SplitterWidth = 5;
			this.splitTO_Det.TabIndex = 5;
			// 
			// txtTO_Det
			// 
			this.txtTO_Det.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtTO_Det.Location = new System.Drawing.Point(0, 0);
			this.txtTO_Det.Margin = new System.Windows.Forms.Padding(4);
			this.txtTO_Det.Multiline = true;
			this.txtTO_Det.Name = "txtTO_Det";
			this.txtTO_Det.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtTO_Det.Size = new System.Drawing.Size(600, 616);
			this.txtTO_Det.TabIndex = 6;
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.btnTO_DetPrintText);
			this.panel5.Controls.Add(this.btnTO_DetSaveText);
			this.panel5.Controls.Add(this.btnTO_DetSendToReportTxt);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel5.Location = new System.Drawing.Point(0, 616);
			this.panel5.Margin = new System.Windows.Forms.Padding(4);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(600, 47);
			this.panel5.TabIndex = 5;
			// 
			// btnTO_DetPrintText
			// 
			this.btnTO_DetPrintText.Location = new System.Drawing.Point(241, 7);
			this.btnTO_DetPrintText.Margin = new System.Windows.Forms.Padding(4);
			this.btnTO_DetPrintText.Name = "btnTO_DetPrintText";
			this.btnTO_DetPrintText.Size = new System.Drawing.Size(89, 30);
			this.btnTO_DetPrintText.TabIndex = 2;
			this.btnTO_DetPrintText.Text = "Print...";
			this.btnTO_DetPrintText.UseVisualStyleBackColor = true;
			this.btnTO_DetPrintText.Click += new System.EventHandler(this.btnTO_DetPrintText_Click);
			// 
			// btnTO_DetSaveText
			// 
			this.btnTO_DetSaveText.Location = new System.Drawing.Point(144, 7);
			this.btnTO_DetSaveText.Margin = new System.Windows.Forms.Padding(4);
			this.btnTO_DetSaveText.Name = "btnTO_DetSaveText";
			this.btnTO_DetSaveText.Size = new System.Drawing.Size(89, 30);
			this.btnTO_DetSaveText.TabIndex = 1;
			this.btnTO_DetSaveText.Text = "Save As...";
			this.btnTO_DetSaveText.UseVisualStyleBackColor = true;
			this.btnTO_DetSaveText.Click += new System.EventHandler(this.btnTO_DetSaveText_Click);
			// 
			// btnTO_DetSendToReportTxt
			// 
			this.btnTO_DetSendToReportTxt.Location = new System.Drawing.Point(8, 7);
			this.btnTO_DetSendToReportTxt.Margin = new System.Windows.Forms.Padding(4);
			this.btnTO_DetSendToReportTxt.Name = "btnTO_DetSendToReportTxt";
			this.btnTO_DetSendToReportTxt.Size = new System.Drawing.Size(128, 30);
			this.btnTO_DetSendToReportTxt.TabIndex = 0;
			this.btnTO_DetSendToReportTxt.Text = "Send to Report";
			this.btnTO_DetSendToReportTxt.UseVisualStyleBackColor = true;
			this.btnTO_DetSendToReportTxt.Click += new System.EventHandler(this.btnTO_DetSendToReportTxt_Click);
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label28.Location = new System.Drawing.Point(-483, 140);
			this.label28.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(982, 25);
			this.label28.TabIndex = 7;
			this.label28.Text = "No scenarios have yet been saved. Create and save a scenario to be able to view " +
    "the Deterministic Results here.";
			// 
			// chartTO_Det
			// 
			this.chartTO_Det.BackColor = System.Drawing.Color.White;
			this.chartTO_Det.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartTO_Det.Location = new System.Drawing.Point(0, 0);
			this.chartTO_Det.Margin = new System.Windows.Forms.Padding(4);
			this.chartTO_Det.Name = "chartTO_Det";
			this.chartTO_Det.PropBag = resources.GetString("chartTO_Det.PropBag");
			this.chartTO_Det.Size = new System.Drawing.Size(683, 616);
			this.chartTO_Det.TabIndex = 7;
			this.chartTO_Det.DoubleClick += new System.EventHandler(this.chartTO_Det_DoubleClick);
			// 
			// panel7
			// 
			this.panel7.Controls.Add(this.btnTO_DetPrintChart);
			this.panel7.Controls.Add(this.btnTO_DetSaveChart);
			this.panel7.Controls.Add(this.btnTO_DetSendToReport);
			this.panel7.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel7.Location = new System.Drawing.Point(0, 616);
			this.panel7.Margin = new System.Windows.Forms.Padding(4);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(683, 47);
			this.panel7.TabIndex = 6;
			// 
			// btnTO_DetPrintChart
			// 
			this.btnTO_DetPrintChart.Location = new System.Drawing.Point(241, 7);
			this.btnTO_DetPrintChart.Margin = new System.Windows.Forms.Padding(4);
			this.btnTO_DetPrintChart.Name = "btnTO_DetPrintChart";
			this.btnTO_DetPrintChart.Size = new System.Drawing.Size(89, 30);
			this.btnTO_DetPrintChart.TabIndex = 2;
			this.btnTO_DetPrintChart.Text = "Print...";
			this.btnTO_DetPrintChart.UseVisualStyleBackColor = true;
			this.btnTO_DetPrintChart.Click += new System.EventHandler(this.btnTO_DetPrintChart_Click);
			// 
			// btnTO_DetSaveChart
			// 
			this.btnTO_DetSaveChart.Location = new System.Drawing.Point(144, 7);
			this.btnTO_DetSaveChart.Margin = new System.Windows.Forms.Padding(4);
			this.btnTO_DetSaveChart.Name = "btnTO_DetSaveChart";
			this.btnTO_DetSaveChart.Size = new System.Drawing.Size(89, 30);
			this.btnTO_DetSaveChart.TabIndex = 1;
			this.btnTO_DetSaveChart.Text = "Save As...";
			this.btnTO_DetSaveChart.UseVisualStyleBackColor = true;
			this.btnTO_DetSaveChart.Click += new System.EventHandler(this.btnTO_DetSaveChart_Click);
			// 
			// btnTO_DetSendToReport
			// 
			this.btnTO_DetSendToReport.Location = new System.Drawing.Point(8, 7);
			this.btnTO_DetSendToReport.Margin = new System.Windows.Forms.Padding(4);
			this.btnTO_DetSendToReport.Name = "btnTO_DetSendToReport";
			this.btnTO_DetSendToReport.Size = new System.Drawing.Size(128, 30);
			this.btnTO_DetSendToReport.TabIndex = 0;
			this.btnTO_DetSendToReport.Text = "Send to Report";
			this.btnTO_DetSendToReport.UseVisualStyleBackColor = true;
			this.btnTO_DetSendToReport.Click += new System.EventHandler(this.btnTO_DetSendToReport_Click);
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.cboTO_DetPop);
			this.panel6.Controls.Add(this.label9);
			this.panel6.Controls.Add(this.cboTO_DetScene);
			this.panel6.Controls.Add(this.label10);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel6.Location = new System.Drawing.Point(4, 4);
			this.panel6.Margin = new System.Windows.Forms.Padding(4);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(1288, 55);
			this.panel6.TabIndex = 3;
			// 
			// cboTO_DetPop
			// 
			this.cboTO_DetPop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTO_DetPop.FormattingEnabled = true;
			this.cboTO_DetPop.Location = new System.Drawing.Point(561, 11);
			this.cboTO_DetPop.Margin = new System.Windows.Forms.Padding(4);
			this.cboTO_DetPop.Name = "cboTO_DetPop";
			this.cboTO_DetPop.Size = new System.Drawing.Size(335, 24);
			this.cboTO_DetPop.TabIndex = 3;
			this.cboTO_DetPop.SelectedIndexChanged += new System.EventHandler(this.cboTO_DetPops_SelectedIndexChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(484, 15);
			this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(74, 16);
			this.label9.TabIndex = 2;
			this.label9.Text = "Population:";
			// 
			// cboTO_DetScene
			// 
			this.cboTO_DetScene.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTO_DetScene.FormattingEnabled = true;
			this.cboTO_DetScene.Location = new System.Drawing.Point(81, 11);
			this.cboTO_DetScene.Margin = new System.Windows.Forms.Padding(4);
			this.cboTO_DetScene.Name = "cboTO_DetScene";
			this.cboTO_DetScene.Size = new System.Drawing.Size(335, 24);
			this.cboTO_DetScene.TabIndex = 1;
			this.cboTO_DetScene.SelectedIndexChanged += new System.EventHandler(this.cboTO_DetScenes_SelectedIndexChanged);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(4, 15);
			this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(64, 16);
			this.label10.TabIndex = 0;
			this.label10.Text = "Scenario:";
			// 
			// tabTextOutput_Out
			// 
			this.tabTextOutput_Out.Controls.Add(this.label29);
			this.tabTextOutput_Out.Controls.Add(this.txtTO_Out);
			this.tabTextOutput_Out.Controls.Add(this.panel8);
			this.tabTextOutput_Out.Controls.Add(this.panel9);
			this.tabTextOutput_Out.Location = new System.Drawing.Point(4, 25);
			this.tabTextOutput_Out.Margin = new System.Windows.Forms.Padding(4);
			this.tabTextOutput_Out.Name = "tabTextOutput_Out";
			this.tabTextOutput_Out.Size = new System.Drawing.Size(1296, 726);
			this.tabTextOutput_Out.TabIndex = 2;
			this.tabTextOutput_Out.Text = "Output Summary";
			this.tabTextOutput_Out.UseVisualStyleBackColor = true;
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label29.Location = new System.Drawing.Point(139, 235);
			this.label29.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(825, 25);
			this.label29.TabIndex = 6;
			this.label29.Text = "No scenarios have yet been run. Run scenarios to be able to view the Output Summa" +
    "ries here.";
			// 
			// txtTO_Out
			// 
			this.txtTO_Out.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtTO_Out.Location = new System.Drawing.Point(0, 55);
			this.txtTO_Out.Margin = new System.Windows.Forms.Padding(4);
			this.txtTO_Out.Multiline = true;
			this.txtTO_Out.Name = "txtTO_Out";
			this.txtTO_Out.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtTO_Out.Size = new System.Drawing.Size(1296, 624);
			this.txtTO_Out.TabIndex = 5;
			// 
			// panel8
			// 
			this.panel8.Controls.Add(this.btnTO_OutPrint);
			this.panel8.Controls.Add(this.btnTO_OutSave);
			this.panel8.Controls.Add(this.btnTO_OutSendToReport);
			this.panel8.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel8.Location = new System.Drawing.Point(0, 679);
			this.panel8.Margin = new System.Windows.Forms.Padding(4);
			this.panel8.Name = "panel8";
			this.panel8.Size = new System.Drawing.Size(1296, 47);
			this.panel8.TabIndex = 4;
			// 
			// btnTO_OutPrint
			// 
			this.btnTO_OutPrint.Location = new System.Drawing.Point(241, 7);
			this.btnTO_OutPrint.Margin = new System.Windows.Forms.Padding(4);
			this.btnTO_OutPrint.Name = "btnTO_OutPrint";
			this.btnTO_OutPrint.Size = new System.Drawing.Size(89, 30);
			this.btnTO_OutPrint.TabIndex = 2;
			this.btnTO_OutPrint.Text = "Print...";
			this.btnTO_OutPrint.UseVisualStyleBackColor = true;
			this.btnTO_OutPrint.Click += new System.EventHandler(this.btnTO_OutPrint_Click);
			// 
			// btnTO_OutSave
			// 
			this.btnTO_OutSave.Location = new System.Drawing.Point(144, 7);
			this.btnTO_OutSave.Margin = new System.Windows.Forms.Padding(4);
			this.btnTO_OutSave.Name = "btnTO_OutSave";
			this.btnTO_OutSave.Size = new System.Drawing.Size(89, 30);
			this.btnTO_OutSave.TabIndex = 1;
			this.btnTO_OutSave.Text = "Save As...";
			this.btnTO_OutSave.UseVisualStyleBackColor = true;
			this.btnTO_OutSave.Click += new System.EventHandler(this.btnTO_OutSave_Click);
			// 
			// btnTO_OutSendToReport
			// 
			this.btnTO_OutSendToReport.Location = new System.Drawing.Point(8, 7);
			this.btnTO_OutSendToReport.Margin = new System.Windows.Forms.Padding(4);
			this.btnTO_OutSendToReport.Name = "btnTO_OutSendToReport";
			this.btnTO_OutSendToReport.Size = new System.Drawing.Size(128, 30);
			this.btnTO_OutSendToReport.TabIndex = 0;
			this.btnTO_OutSendToReport.Text = "Send to Report";
			this.btnTO_OutSendToReport.UseVisualStyleBackColor = true;
			this.btnTO_OutSendToReport.Click += new System.EventHandler(this.btnTO_OutSendToReport_Click);
			// 
			// panel9
			// 
			this.panel9.Controls.Add(this.cboTO_OutPop);
			this.panel9.Controls.Add(this.label11);
			this.panel9.Controls.Add(this.cboTO_OutScene);
			this.panel9.Controls.Add(this.label12);
			this.panel9.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel9.Location = new System.Drawing.Point(0, 0);
			this.panel9.Margin = new System.Windows.Forms.Padding(4);
			this.panel9.Name = "panel9";
			this.panel9.Size = new System.Drawing.Size(1296, 55);
			this.panel9.TabIndex = 3;
			// 
			// cboTO_OutPop
			// 
			this.cboTO_OutPop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTO_OutPop.FormattingEnabled = true;
			this.cboTO_OutPop.Location = new System.Drawing.Point(561, 11);
			this.cboTO_OutPop.Margin = new System.Windows.Forms.Padding(4);
			this.cboTO_OutPop.Name = "cboTO_OutPop";
			this.cboTO_OutPop.Size = new System.Drawing.Size(335, 24);
			this.cboTO_OutPop.TabIndex = 3;
			this.cboTO_OutPop.SelectedIndexChanged += new System.EventHandler(this.cboTO_OutPop_SelectedIndexChanged);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(484, 15);
			this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(74, 16);
			this.label11.TabIndex = 2;
			this.label11.Text = "Population:";
			// 
			// cboTO_OutScene
			// 
			this.cboTO_OutScene.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTO_OutScene.FormattingEnabled = true;
			this.cboTO_OutScene.Location = new System.Drawing.Point(81, 11);
			this.cboTO_OutScene.Margin = new System.Windows.Forms.Padding(4);
			this.cboTO_OutScene.Name = "cboTO_OutScene";
			this.cboTO_OutScene.Size = new System.Drawing.Size(335, 24);
			this.cboTO_OutScene.TabIndex = 1;
			this.cboTO_OutScene.SelectedIndexChanged += new System.EventHandler(this.cboTO_OutScene_SelectedIndexChanged);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(4, 15);
			this.label12.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(64, 16);
			this.label12.TabIndex = 0;
			this.label12.Text = "Scenario:";
			// 
			// tabTextOutput_Other
			// 
			this.tabTextOutput_Other.Controls.Add(this.tabTO_Other);
			this.tabTextOutput_Other.Controls.Add(this.panel10);
			this.tabTextOutput_Other.Location = new System.Drawing.Point(4, 25);
			this.tabTextOutput_Other.Margin = new System.Windows.Forms.Padding(4);
			this.tabTextOutput_Other.Name = "tabTextOutput_Other";
			this.tabTextOutput_Other.Size = new System.Drawing.Size(1296, 726);
			this.tabTextOutput_Other.TabIndex = 3;
			this.tabTextOutput_Other.Text = "Output Tables";
			this.tabTextOutput_Other.UseVisualStyleBackColor = true;
			// 
			// tabTO_Other
			// 
			this.tabTO_Other.Appearance = System.Windows.Forms.TabAppearance.Buttons;
			this.tabTO_Other.Controls.Add(this.tbpTO_OtherScene);
			this.tabTO_Other.Controls.Add(this.tbpTO_OtherIter);
			this.tabTO_Other.Controls.Add(this.tbpTO_OtherGDist);
			this.tabTO_Other.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabTO_Other.Location = new System.Drawing.Point(0, 0);
			this.tabTO_Other.Margin = new System.Windows.Forms.Padding(4);
			this.tabTO_Other.Name = "tabTO_Other";
			this.tabTO_Other.SelectedIndex = 0;
			this.tabTO_Other.Size = new System.Drawing.Size(1296, 679);
			this.tabTO_Other.TabIndex = 3;
			// 
			// tbpTO_OtherScene
			// 
			this.tbpTO_OtherScene.Controls.Add(this.label30);
			this.tbpTO_OtherScene.Controls.Add(this.fgTO_OtherScene);
			this.tbpTO_OtherScene.Location = new System.Drawing.Point(4, 28);
			this.tbpTO_OtherScene.Margin = new System.Windows.Forms.Padding(4);
			this.tbpTO_OtherScene.Name = "tbpTO_OtherScene";
			this.tbpTO_OtherScene.Padding = new System.Windows.Forms.Padding(4);
			this.tbpTO_OtherScene.Size = new System.Drawing.Size(1288, 647);
			this.tbpTO_OtherScene.TabIndex = 0;
			this.tbpTO_OtherScene.Text = "Scenario Summaries";
			this.tbpTO_OtherScene.UseVisualStyleBackColor = true;
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label30.Location = new System.Drawing.Point(193, 230);
			this.label30.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(786, 25);
			this.label30.TabIndex = 7;
			this.label30.Text = "No scenarios have yet been run. Run scenarios to be able to view the Output Table" +
    "s here.";
			// 
			// fgTO_OtherScene
			// 
			this.fgTO_OtherScene.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.Both;
			this.fgTO_OtherScene.AllowEditing = false;
			this.fgTO_OtherScene.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Nodes;
			this.fgTO_OtherScene.ColumnInfo = "10,1,0,0,0,85,Columns:";
			this.fgTO_OtherScene.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
			this.fgTO_OtherScene.ColumnPickerInfo.ShowColumnMenuItem = false;
			this.fgTO_OtherScene.ColumnPickerInfo.ShowToolButton = false;
			this.fgTO_OtherScene.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgTO_OtherScene.Location = new System.Drawing.Point(4, 4);
			this.fgTO_OtherScene.Margin = new System.Windows.Forms.Padding(4);
			this.fgTO_OtherScene.Name = "fgTO_OtherScene";
			this.fgTO_OtherScene.Rows.DefaultSize = 17;
			this.fgTO_OtherScene.Size = new System.Drawing.Size(1280, 639);
			this.fgTO_OtherScene.TabIndex = 3;
			this.fgTO_OtherScene.UseCompatibleTextRendering = false;
			// 
			// tbpTO_OtherIter
			// 
			this.tbpTO_OtherIter.Controls.Add(this.fgTO_OtherIter);
			this.tbpTO_OtherIter.Controls.Add(this.panel11);
			this.tbpTO_OtherIter.Location = new System.Drawing.Point(4, 28);
			this.tbpTO_OtherIter.Margin = new System.Windows.Forms.Padding(4);
			this.tbpTO_OtherIter.Name = "tbpTO_OtherIter";
			this.tbpTO_OtherIter.Padding = new System.Windows.Forms.Padding(4);
			this.tbpTO_OtherIter.Size = new System.Drawing.Size(1288, 647);
			this.tbpTO_OtherIter.TabIndex = 1;
			this.tbpTO_OtherIter.Text = "Iteration Summaries";
			this.tbpTO_OtherIter.UseVisualStyleBackColor = true;
			// 
			// fgTO_OtherIter
			// 
			this.fgTO_OtherIter.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.fgTO_OtherIter.AllowEditing = false;
			this.fgTO_OtherIter.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Nodes;
			this.fgTO_OtherIter.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.fgTO_OtherIter.ColumnInfo = "10,1,0,0,0,85,Columns:";
			this.fgTO_OtherIter.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
			this.fgTO_OtherIter.ColumnPickerInfo.ShowColumnMenuItem = false;
			this.fgTO_OtherIter.ColumnPickerInfo.ShowToolButton = false;
			this.fgTO_OtherIter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgTO_OtherIter.Location = new System.Drawing.Point(4, 59);
			this.fgTO_OtherIter.Margin = new System.Windows.Forms.Padding(4);
			this.fgTO_OtherIter.Name = "fgTO_OtherIter";
			this.fgTO_OtherIter.Rows.DefaultSize = 17;
			this.fgTO_OtherIter.Rows.Fixed = 2;
			this.fgTO_OtherIter.Size = new System.Drawing.Size(1280, 584);
			this.fgTO_OtherIter.TabIndex = 2;
			this.fgTO_OtherIter.UseCompatibleTextRendering = false;
			// 
			// panel11
			// 
			this.panel11.Controls.Add(this.cboTO_OtherScene);
			this.panel11.Controls.Add(this.label14);
			this.panel11.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel11.Location = new System.Drawing.Point(4, 4);
			this.panel11.Margin = new System.Windows.Forms.Padding(4);
			this.panel11.Name = "panel11";
			this.panel11.Size = new System.Drawing.Size(1280, 55);
			this.panel11.TabIndex = 1;
			// 
			// cboTO_OtherScene
			// 
			this.cboTO_OtherScene.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTO_OtherScene.FormattingEnabled = true;
			this.cboTO_OtherScene.Location = new System.Drawing.Point(81, 11);
			this.cboTO_OtherScene.Margin = new System.Windows.Forms.Padding(4);
			this.cboTO_OtherScene.Name = "cboTO_OtherScene";
			this.cboTO_OtherScene.Size = new System.Drawing.Size(335, 24);
			this.cboTO_OtherScene.TabIndex = 1;
			this.cboTO_OtherScene.SelectedIndexChanged += new System.EventHandler(this.cboTO_OtherScene_SelectedIndexChanged);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(4, 15);
			this.label14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(64, 16);
			this.label14.TabIndex = 0;
			this.label14.Text = "Scenario:";
			// 
			// tbpTO_OtherGDist
			// 
			this.tbpTO_OtherGDist.Controls.Add(this.label25);
			this.tbpTO_OtherGDist.Controls.Add(this.fgTO_OtherGDist);
			this.tbpTO_OtherGDist.Controls.Add(this.panel16);
			this.tbpTO_OtherGDist.Location = new System.Drawing.Point(4, 28);
			this.tbpTO_OtherGDist.Name = "tbpTO_OtherGDist";
			this.tbpTO_OtherGDist.Padding = new System.Windows.Forms.Padding(3);
			this.tbpTO_OtherGDist.Size = new System.Drawing.Size(1288, 647);
			this.tbpTO_OtherGDist.TabIndex = 2;
			this.tbpTO_OtherGDist.Text = "Metapopulation Structure";
			this.tbpTO_OtherGDist.UseVisualStyleBackColor = true;
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label25.Location = new System.Drawing.Point(107, 195);
			this.label25.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(647, 25);
			this.label25.TabIndex = 8;
			this.label25.Text = "No scenarios with metapopulations (#populations > 1) have yet been run. ";
			// 
			// fgTO_OtherGDist
			// 
			this.fgTO_OtherGDist.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.fgTO_OtherGDist.AllowEditing = false;
			this.fgTO_OtherGDist.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Nodes;
			this.fgTO_OtherGDist.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.fgTO_OtherGDist.ColumnInfo = "10,1,0,0,0,85,Columns:";
			this.fgTO_OtherGDist.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
			this.fgTO_OtherGDist.ColumnPickerInfo.ShowColumnMenuItem = false;
			this.fgTO_OtherGDist.ColumnPickerInfo.ShowToolButton = false;
			this.fgTO_OtherGDist.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgTO_OtherGDist.Location = new System.Drawing.Point(3, 67);
			this.fgTO_OtherGDist.Margin = new System.Windows.Forms.Padding(4);
			this.fgTO_OtherGDist.Name = "fgTO_OtherGDist";
			this.fgTO_OtherGDist.Rows.DefaultSize = 17;
			this.fgTO_OtherGDist.Size = new System.Drawing.Size(1282, 577);
			this.fgTO_OtherGDist.TabIndex = 4;
			this.fgTO_OtherGDist.UseCompatibleTextRendering = false;
			// 
			// panel16
			// 
			this.panel16.Controls.Add(this.label37);
			this.panel16.Controls.Add(this.cboTO_OtherGDist);
			this.panel16.Controls.Add(this.label36);
			this.panel16.Controls.Add(this.cboTO_OtherScene2);
			this.panel16.Controls.Add(this.label24);
			this.panel16.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel16.Location = new System.Drawing.Point(3, 3);
			this.panel16.Margin = new System.Windows.Forms.Padding(4);
			this.panel16.Name = "panel16";
			this.panel16.Size = new System.Drawing.Size(1282, 64);
			this.panel16.TabIndex = 3;
			// 
			// label37
			// 
			this.label37.AutoSize = true;
			this.label37.Location = new System.Drawing.Point(770, 23);
			this.label37.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(311, 16);
			this.label37.TabIndex = 4;
			this.label37.Text = "Genetic Identity (I) below; SD above; Jx on diagonal";
			// 
			// cboTO_OtherGDist
			// 
			this.cboTO_OtherGDist.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTO_OtherGDist.FormattingEnabled = true;
			this.cboTO_OtherGDist.Location = new System.Drawing.Point(606, 21);
			this.cboTO_OtherGDist.Margin = new System.Windows.Forms.Padding(4);
			this.cboTO_OtherGDist.Name = "cboTO_OtherGDist";
			this.cboTO_OtherGDist.Size = new System.Drawing.Size(145, 24);
			this.cboTO_OtherGDist.TabIndex = 3;
			this.cboTO_OtherGDist.SelectedIndexChanged += new System.EventHandler(this.cboTO_OtherGDist_SelectedIndexChanged);
			// 
			// label36
			// 
			this.label36.AutoSize = true;
			this.label36.Location = new System.Drawing.Point(438, 24);
			this.label36.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(156, 16);
			this.label36.TabIndex = 2;
			this.label36.Text = "Genetic metric to display:";
			// 
			// cboTO_OtherScene2
			// 
			this.cboTO_OtherScene2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTO_OtherScene2.FormattingEnabled = true;
			this.cboTO_OtherScene2.Location = new System.Drawing.Point(81, 20);
			this.cboTO_OtherScene2.Margin = new System.Windows.Forms.Padding(4);
			this.cboTO_OtherScene2.Name = "cboTO_OtherScene2";
			this.cboTO_OtherScene2.Size = new System.Drawing.Size(335, 24);
			this.cboTO_OtherScene2.TabIndex = 1;
			this.cboTO_OtherScene2.SelectedIndexChanged += new System.EventHandler(this.cboTO_OtherScene2_SelectedIndexChanged);
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(4, 24);
			this.label24.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(64, 16);
			this.label24.TabIndex = 0;
			this.label24.Text = "Scenario:";
			// 
			// panel10
			// 
			this.panel10.Controls.Add(this.btnTO_OtherPrint);
			this.panel10.Controls.Add(this.btnTO_OtherSave);
			this.panel10.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel10.Location = new System.Drawing.Point(0, 679);
			this.panel10.Margin = new System.Windows.Forms.Padding(4);
			this.panel10.Name = "panel10";
			this.panel10.Size = new System.Drawing.Size(1296, 47);
			this.panel10.TabIndex = 2;
			// 
			// btnTO_OtherPrint
			// 
			this.btnTO_OtherPrint.Location = new System.Drawing.Point(107, 7);
			this.btnTO_OtherPrint.Margin = new System.Windows.Forms.Padding(4);
			this.btnTO_OtherPrint.Name = "btnTO_OtherPrint";
			this.btnTO_OtherPrint.Size = new System.Drawing.Size(89, 30);
			this.btnTO_OtherPrint.TabIndex = 2;
			this.btnTO_OtherPrint.Text = "Print...";
			this.btnTO_OtherPrint.UseVisualStyleBackColor = true;
			this.btnTO_OtherPrint.Click += new System.EventHandler(this.btnTO_OtherPrint_Click);
			// 
			// btnTO_OtherSave
			// 
			this.btnTO_OtherSave.Location = new System.Drawing.Point(9, 7);
			this.btnTO_OtherSave.Margin = new System.Windows.Forms.Padding(4);
			this.btnTO_OtherSave.Name = "btnTO_OtherSave";
			this.btnTO_OtherSave.Size = new System.Drawing.Size(89, 30);
			this.btnTO_OtherSave.TabIndex = 1;
			this.btnTO_OtherSave.Text = "Save As...";
			this.btnTO_OtherSave.UseVisualStyleBackColor = true;
			this.btnTO_OtherSave.Click += new System.EventHandler(this.btnTO_OtherSave_Click);
			// 
			// tabTextOutput_ST
			// 
			this.tabTextOutput_ST.Controls.Add(this.fgTO_ST);
			this.tabTextOutput_ST.Controls.Add(this.label31);
			this.tabTextOutput_ST.Controls.Add(this.panel15);
			this.tabTextOutput_ST.Controls.Add(this.panel14);
			this.tabTextOutput_ST.Location = new System.Drawing.Point(4, 25);
			this.tabTextOutput_ST.Margin = new System.Windows.Forms.Padding(4);
			this.tabTextOutput_ST.Name = "tabTextOutput_ST";
			this.tabTextOutput_ST.Size = new System.Drawing.Size(1296, 726);
			this.tabTextOutput_ST.TabIndex = 4;
			this.tabTextOutput_ST.Text = "ST Tables";
			this.tabTextOutput_ST.UseVisualStyleBackColor = true;
			// 
			// fgTO_ST
			// 
			this.fgTO_ST.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.Both;
			this.fgTO_ST.AllowEditing = false;
			this.fgTO_ST.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Nodes;
			this.fgTO_ST.ColumnInfo = "10,1,0,0,0,95,Columns:";
			this.fgTO_ST.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
			this.fgTO_ST.ColumnPickerInfo.ShowColumnMenuItem = false;
			this.fgTO_ST.ColumnPickerInfo.ShowToolButton = false;
			this.fgTO_ST.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgTO_ST.Location = new System.Drawing.Point(0, 55);
			this.fgTO_ST.Margin = new System.Windows.Forms.Padding(4);
			this.fgTO_ST.Name = "fgTO_ST";
			this.fgTO_ST.Rows.DefaultSize = 19;
			this.fgTO_ST.Size = new System.Drawing.Size(1296, 624);
			this.fgTO_ST.TabIndex = 8;
			this.fgTO_ST.UseCompatibleTextRendering = false;
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label31.Location = new System.Drawing.Point(112, 270);
			this.label31.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(906, 25);
			this.label31.TabIndex = 7;
			this.label31.Text = "No ST analyses have been run. Create and Run Sensitivity Tests to be able to vie" +
    "w the ST results here.";
			// 
			// panel15
			// 
			this.panel15.Controls.Add(this.btnTO_STPrint);
			this.panel15.Controls.Add(this.btnTO_STSaveAs);
			this.panel15.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel15.Location = new System.Drawing.Point(0, 679);
			this.panel15.Margin = new System.Windows.Forms.Padding(4);
			this.panel15.Name = "panel15";
			this.panel15.Size = new System.Drawing.Size(1296, 47);
			this.panel15.TabIndex = 5;
			// 
			// btnTO_STPrint
			// 
			this.btnTO_STPrint.Location = new System.Drawing.Point(105, 9);
			this.btnTO_STPrint.Margin = new System.Windows.Forms.Padding(4);
			this.btnTO_STPrint.Name = "btnTO_STPrint";
			this.btnTO_STPrint.Size = new System.Drawing.Size(89, 30);
			this.btnTO_STPrint.TabIndex = 2;
			this.btnTO_STPrint.Text = "Print...";
			this.btnTO_STPrint.UseVisualStyleBackColor = true;
			this.btnTO_STPrint.Click += new System.EventHandler(this.btnTO_STPrint_Click);
			// 
			// btnTO_STSaveAs
			// 
			this.btnTO_STSaveAs.Location = new System.Drawing.Point(8, 9);
			this.btnTO_STSaveAs.Margin = new System.Windows.Forms.Padding(4);
			this.btnTO_STSaveAs.Name = "btnTO_STSaveAs";
			this.btnTO_STSaveAs.Size = new System.Drawing.Size(89, 30);
			this.btnTO_STSaveAs.TabIndex = 1;
			this.btnTO_STSaveAs.Text = "Save As...";
			this.btnTO_STSaveAs.UseVisualStyleBackColor = true;
			this.btnTO_STSaveAs.Click += new System.EventHandler(this.btnTO_STSaveAs_Click);
			// 
			// panel14
			// 
			this.panel14.Controls.Add(this.cboTO_STScenarios);
			this.panel14.Controls.Add(this.label26);
			this.panel14.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel14.Location = new System.Drawing.Point(0, 0);
			this.panel14.Margin = new System.Windows.Forms.Padding(4);
			this.panel14.Name = "panel14";
			this.panel14.Size = new System.Drawing.Size(1296, 55);
			this.panel14.TabIndex = 3;
			// 
			// cboTO_STScenarios
			// 
			this.cboTO_STScenarios.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTO_STScenarios.FormattingEnabled = true;
			this.cboTO_STScenarios.Location = new System.Drawing.Point(81, 11);
			this.cboTO_STScenarios.Margin = new System.Windows.Forms.Padding(4);
			this.cboTO_STScenarios.Name = "cboTO_STScenarios";
			this.cboTO_STScenarios.Size = new System.Drawing.Size(335, 24);
			this.cboTO_STScenarios.TabIndex = 1;
			this.cboTO_STScenarios.SelectedIndexChanged += new System.EventHandler(this.cboTO_STScenarios_SelectedIndexChanged);
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(4, 15);
			this.label26.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(64, 16);
			this.label26.TabIndex = 0;
			this.label26.Text = "Scenario:";
			// 
			// tbpTablesGraphs
			// 
			this.tbpTablesGraphs.BackColor = System.Drawing.Color.Transparent;
			this.tbpTablesGraphs.Controls.Add(this.splitTG);
			this.tbpTablesGraphs.Location = new System.Drawing.Point(4, 25);
			this.tbpTablesGraphs.Margin = new System.Windows.Forms.Padding(4);
			this.tbpTablesGraphs.Name = "tbpTablesGraphs";
			this.tbpTablesGraphs.Size = new System.Drawing.Size(1304, 755);
			this.tbpTablesGraphs.TabIndex = 3;
			this.tbpTablesGraphs.Text = "Tables and Graphs";
			this.tbpTablesGraphs.UseVisualStyleBackColor = true;
			// 
			// splitTG
			// 
			this.splitTG.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitTG.Location = new System.Drawing.Point(0, 0);
			this.splitTG.Margin = new System.Windows.Forms.Padding(4);
			this.splitTG.Name = "splitTG";
			// 
			// splitTG.Panel1
			// 
			this.splitTG.Panel1.Controls.Add(this.btnTG_checkPops);
			this.splitTG.Panel1.Controls.Add(this.txtTG_checkpops);
			this.splitTG.Panel1.Controls.Add(this.btnTG_uncheckAllMeta);
			this.splitTG.Panel1.Controls.Add(this.btnTG_checkAllMeta);
			this.splitTG.Panel1.Controls.Add(this.cboTG_ErrorBars);
			this.splitTG.Panel1.Controls.Add(this.btnTG_uncheckAllPops);
			this.splitTG.Panel1.Controls.Add(this.btnTG_checkAllPops);
			this.splitTG.Panel1.Controls.Add(this.pnlTGCustomSpec);
			this.splitTG.Panel1.Controls.Add(this.btnTG_uncheckAll);
			this.splitTG.Panel1.Controls.Add(this.btnTG_checkAll);
			this.splitTG.Panel1.Controls.Add(this.pnlTGBinWidth);
			this.splitTG.Panel1.Controls.Add(this.radioTGErrorSD);
			this.splitTG.Panel1.Controls.Add(this.radioTGErrorSE);
			this.splitTG.Panel1.Controls.Add(this.radioTGErrorNone);
			this.splitTG.Panel1.Controls.Add(this.label35);
			this.splitTG.Panel1.Controls.Add(this.chklistTGPopulations);
			this.splitTG.Panel1.Controls.Add(this.label34);
			this.splitTG.Panel1.Controls.Add(this.cboTG_PlotMaster);
			this.splitTG.Panel1.Controls.Add(this.label17);
			this.splitTG.Panel1.Controls.Add(this.chklistTGScenes);
			this.splitTG.Panel1MinSize = 350;
			// 
			// splitTG.Panel2
			// 
			this.splitTG.Panel2.Controls.Add(this.tabTG);
			this.splitTG.Panel2MinSize = 100;
			this.splitTG.Size = new System.Drawing.Size(1304, 755);
			this.splitTG.SplitterDistance = 386;
			this.splitTG.SplitterWidth = 5;
			this.splitTG.TabIndex = 0;
			// 
			// btnTG_checkPops
			// 
			this.btnTG_checkPops.Location = new System.Drawing.Point(104, 674);
			this.btnTG_checkPops.Margin = new System.Windows.Forms.Padding(4);
			this.btnTG_checkPops.Name = "btnTG_checkPops";
			this.btnTG_checkPops.Size = new System.Drawing.Size(182, 30);
			this.btnTG_checkPops.TabIndex = 50;
			this.btnTG_checkPops.Text = "check populations #:";
			this.btnTG_checkPops.UseVisualStyleBackColor = true;
			this.btnTG_checkPops.Click += new System.EventHandler(this.btnTG_checkPops_Click);
			// 
			// txtTG_checkpops
			// 
			this.txtTG_checkpops.Location = new System.Drawing.Point(291, 675);
			this.txtTG_checkpops.Margin = new System.Windows.Forms.Padding(4);
			this.txtTG_checkpops.Name = "txtTG_checkpops";
			this.txtTG_checkpops.Size = new System.Drawing.Size(41, 22);
			this.txtTG_checkpops.TabIndex = 49;
			this.txtTG_checkpops.Text = "0";
			// 
			// btnTG_uncheckAllMeta
			// 
			this.btnTG_uncheckAllMeta.Location = new System.Drawing.Point(208, 640);
			this.btnTG_uncheckAllMeta.Margin = new System.Windows.Forms.Padding(4);
			this.btnTG_uncheckAllMeta.Name = "btnTG_uncheckAllMeta";
			this.btnTG_uncheckAllMeta.Size = new System.Drawing.Size(124, 28);
			this.btnTG_uncheckAllMeta.TabIndex = 47;
			this.btnTG_uncheckAllMeta.Text = "uncheck metas";
			this.btnTG_uncheckAllMeta.UseVisualStyleBackColor = true;
			this.btnTG_uncheckAllMeta.Click += new System.EventHandler(this.btnTG_uncheckAllMeta_Click);
			// 
			// btnTG_checkAllMeta
			// 
			this.btnTG_checkAllMeta.Location = new System.Drawing.Point(104, 640);
			this.btnTG_checkAllMeta.Margin = new System.Windows.Forms.Padding(4);
			this.btnTG_checkAllMeta.Name = "btnTG_checkAllMeta";
			this.btnTG_checkAllMeta.Size = new System.Drawing.Size(102, 28);
			this.btnTG_checkAllMeta.TabIndex = 46;
			this.btnTG_checkAllMeta.Text = "check metas";
			this.btnTG_checkAllMeta.UseVisualStyleBackColor = true;
			this.btnTG_checkAllMeta.Click += new System.EventHandler(this.btnTG_checkAllMeta_Click);
			// 
			// cboTG_ErrorBars
			// 
			this.cboTG_ErrorBars.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTG_ErrorBars.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboTG_ErrorBars.FormattingEnabled = true;
			this.cboTG_ErrorBars.Items.AddRange(new object[] {
            "None",
            "SE of mean",
            "SD",
            "approx. 90% of distribution",
            "approx. 95% of distribution",
            "90% CI of mean",
            "95% CI of mean"});
			this.cboTG_ErrorBars.Location = new System.Drawing.Point(96, 39);
			this.cboTG_ErrorBars.Margin = new System.Windows.Forms.Padding(4);
			this.cboTG_ErrorBars.Name = "cboTG_ErrorBars";
			this.cboTG_ErrorBars.Size = new System.Drawing.Size(236, 25);
			this.cboTG_ErrorBars.TabIndex = 45;
			this.cboTG_ErrorBars.SelectedIndexChanged += new System.EventHandler(this.cboTG_ErrorBars_SelectedIndexChanged);
			// 
			// btnTG_uncheckAllPops
			// 
			this.btnTG_uncheckAllPops.Location = new System.Drawing.Point(245, 430);
			this.btnTG_uncheckAllPops.Margin = new System.Windows.Forms.Padding(4);
			this.btnTG_uncheckAllPops.Name = "btnTG_uncheckAllPops";
			this.btnTG_uncheckAllPops.Size = new System.Drawing.Size(93, 28);
			this.btnTG_uncheckAllPops.TabIndex = 44;
			this.btnTG_uncheckAllPops.Text = "uncheck all";
			this.btnTG_uncheckAllPops.UseVisualStyleBackColor = true;
			this.btnTG_uncheckAllPops.Click += new System.EventHandler(this.btnTG_uncheckAllPops_Click);
			// 
			// btnTG_checkAllPops
			// 
			this.btnTG_checkAllPops.Location = new System.Drawing.Point(159, 430);
			this.btnTG_checkAllPops.Margin = new System.Windows.Forms.Padding(4);
			this.btnTG_checkAllPops.Name = "btnTG_checkAllPops";
			this.btnTG_checkAllPops.Size = new System.Drawing.Size(84, 28);
			this.btnTG_checkAllPops.TabIndex = 43;
			this.btnTG_checkAllPops.Text = "check all";
			this.btnTG_checkAllPops.UseVisualStyleBackColor = true;
			this.btnTG_checkAllPops.Click += new System.EventHandler(this.btnTG_checkAllPops_Click);
			// 
			// pnlTGCustomSpec
			// 
			this.pnlTGCustomSpec.Controls.Add(this.txtTG_interval);
			this.pnlTGCustomSpec.Controls.Add(this.label39);
			this.pnlTGCustomSpec.Controls.Add(this.txtTG_startYear);
			this.pnlTGCustomSpec.Controls.Add(this.label33);
			this.pnlTGCustomSpec.Controls.Add(this.txtTG_maxYears);
			this.pnlTGCustomSpec.Controls.Add(this.label32);
			this.pnlTGCustomSpec.Controls.Add(this.label13);
			this.pnlTGCustomSpec.Controls.Add(this.label15);
			this.pnlTGCustomSpec.Controls.Add(this.label16);
			this.pnlTGCustomSpec.Controls.Add(this.cboTGCols);
			this.pnlTGCustomSpec.Controls.Add(this.label19);
			this.pnlTGCustomSpec.Controls.Add(this.cboTGRows);
			this.pnlTGCustomSpec.Controls.Add(this.cboTGYAxis);
			this.pnlTGCustomSpec.Controls.Add(this.lblTGIWant);
			this.pnlTGCustomSpec.Controls.Add(this.cboTGStat);
			this.pnlTGCustomSpec.Controls.Add(this.lblTGY);
			this.pnlTGCustomSpec.Location = new System.Drawing.Point(50, 265);
			this.pnlTGCustomSpec.Margin = new System.Windows.Forms.Padding(4);
			this.pnlTGCustomSpec.Name = "pnlTGCustomSpec";
			this.pnlTGCustomSpec.Size = new System.Drawing.Size(341, 139);
			this.pnlTGCustomSpec.TabIndex = 13;
			this.pnlTGCustomSpec.Visible = false;
			// 
			// txtTG_interval
			// 
			this.txtTG_interval.Location = new System.Drawing.Point(213, 49);
			this.txtTG_interval.Margin = new System.Windows.Forms.Padding(4);
			this.txtTG_interval.Name = "txtTG_interval";
			this.txtTG_interval.Size = new System.Drawing.Size(41, 22);
			this.txtTG_interval.TabIndex = 15;
			this.txtTG_interval.Text = "1";
			// 
			// label39
			// 
			this.label39.AutoSize = true;
			this.label39.Location = new System.Drawing.Point(171, 29);
			this.label39.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(100, 16);
			this.label39.TabIndex = 14;
			this.label39.Text = "through census:";
			// 
			// txtTG_startYear
			// 
			this.txtTG_startYear.Location = new System.Drawing.Point(120, 28);
			this.txtTG_startYear.Margin = new System.Windows.Forms.Padding(4);
			this.txtTG_startYear.Name = "txtTG_startYear";
			this.txtTG_startYear.Size = new System.Drawing.Size(41, 22);
			this.txtTG_startYear.TabIndex = 13;
			this.txtTG_startYear.Text = "0";
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.Location = new System.Drawing.Point(88, 51);
			this.label33.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(116, 16);
			this.label33.TabIndex = 12;
			this.label33.Text = "at census interval: ";
			// 
			// txtTG_maxYears
			// 
			this.txtTG_maxYears.Location = new System.Drawing.Point(283, 27);
			this.txtTG_maxYears.Margin = new System.Windows.Forms.Padding(4);
			this.txtTG_maxYears.Name = "txtTG_maxYears";
			this.txtTG_maxYears.Size = new System.Drawing.Size(51, 22);
			this.txtTG_maxYears.TabIndex = 11;
			this.txtTG_maxYears.Text = "end";
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(1, 28);
			this.label32.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(111, 16);
			this.label32.TabIndex = 10;
			this.label32.Text = "Plot from census: ";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label13.Location = new System.Drawing.Point(0, 7);
			this.label13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(236, 17);
			this.label13.TabIndex = 0;
			this.label13.Text = "Custom Plot Data Specification:";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(0, 176);
			this.label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(107, 16);
			this.label15.TabIndex = 1;
			this.label15.Text = "Columns (x-axis):";
			this.label15.Visible = false;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(0, 209);
			this.label16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(83, 16);
			this.label16.TabIndex = 2;
			this.label16.Text = "Rows (lines):";
			this.label16.Visible = false;
			// 
			// cboTGCols
			// 
			this.cboTGCols.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTGCols.FormattingEnabled = true;
			this.cboTGCols.Items.AddRange(new object[] {
            "Populations",
            "Years",
            "Variable(s)"});
			this.cboTGCols.Location = new System.Drawing.Point(139, 172);
			this.cboTGCols.Margin = new System.Windows.Forms.Padding(4);
			this.cboTGCols.Name = "cboTGCols";
			this.cboTGCols.Size = new System.Drawing.Size(183, 24);
			this.cboTGCols.TabIndex = 3;
			this.cboTGCols.Visible = false;
			this.cboTGCols.SelectedIndexChanged += new System.EventHandler(this.cboTGCols_SelectedIndexChanged);
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(4, 68);
			this.label19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(79, 16);
			this.label19.TabIndex = 9;
			this.label19.Text = "Plot (y-axis):";
			// 
			// cboTGRows
			// 
			this.cboTGRows.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTGRows.FormattingEnabled = true;
			this.cboTGRows.Items.AddRange(new object[] {
            "Populations",
            "Years",
            "Variable(s)"});
			this.cboTGRows.Location = new System.Drawing.Point(139, 206);
			this.cboTGRows.Margin = new System.Windows.Forms.Padding(4);
			this.cboTGRows.Name = "cboTGRows";
			this.cboTGRows.Size = new System.Drawing.Size(183, 24);
			this.cboTGRows.TabIndex = 4;
			this.cboTGRows.Visible = false;
			this.cboTGRows.SelectedIndexChanged += new System.EventHandler(this.cboTGRows_SelectedIndexChanged);
			// 
			// cboTGYAxis
			// 
			this.cboTGYAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTGYAxis.FormattingEnabled = true;
			this.cboTGYAxis.Items.AddRange(new object[] {
            "Populations",
            "Years",
            "Variable(s)"});
			this.cboTGYAxis.Location = new System.Drawing.Point(139, 107);
			this.cboTGYAxis.Margin = new System.Windows.Forms.Padding(4);
			this.cboTGYAxis.Name = "cboTGYAxis";
			this.cboTGYAxis.Size = new System.Drawing.Size(183, 24);
			this.cboTGYAxis.TabIndex = 8;
			this.cboTGYAxis.SelectedIndexChanged += new System.EventHandler(this.cboTGYAxis_SelectedIndexChanged);
			// 
			// lblTGIWant
			// 
			this.lblTGIWant.AutoSize = true;
			this.lblTGIWant.Location = new System.Drawing.Point(5, 89);
			this.lblTGIWant.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblTGIWant.Name = "lblTGIWant";
			this.lblTGIWant.Size = new System.Drawing.Size(64, 16);
			this.lblTGIWant.TabIndex = 5;
			this.lblTGIWant.Text = "I want the:";
			// 
			// cboTGStat
			// 
			this.cboTGStat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTGStat.FormattingEnabled = true;
			this.cboTGStat.Items.AddRange(new object[] {
            "Populations",
            "Years",
            "Variable(s)"});
			this.cboTGStat.Location = new System.Drawing.Point(139, 76);
			this.cboTGStat.Margin = new System.Windows.Forms.Padding(4);
			this.cboTGStat.Name = "cboTGStat";
			this.cboTGStat.Size = new System.Drawing.Size(183, 24);
			this.cboTGStat.TabIndex = 7;
			this.cboTGStat.SelectedIndexChanged += new System.EventHandler(this.cboTGStat_SelectedIndexChanged);
			// 
			// lblTGY
			// 
			this.lblTGY.AutoSize = true;
			this.lblTGY.Location = new System.Drawing.Point(5, 116);
			this.lblTGY.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblTGY.Name = "lblTGY";
			this.lblTGY.Size = new System.Drawing.Size(147, 16);
			this.lblTGY.TabIndex = 6;
			this.lblTGY.Text = "of variable: _setbycode";
			// 
			// btnTG_uncheckAll
			// 
			this.btnTG_uncheckAll.Location = new System.Drawing.Point(246, 222);
			this.btnTG_uncheckAll.Margin = new System.Windows.Forms.Padding(4);
			this.btnTG_uncheckAll.Name = "btnTG_uncheckAll";
			this.btnTG_uncheckAll.Size = new System.Drawing.Size(93, 28);
			this.btnTG_uncheckAll.TabIndex = 42;
			this.btnTG_uncheckAll.Text = "uncheck all";
			this.btnTG_uncheckAll.UseVisualStyleBackColor = true;
			this.btnTG_uncheckAll.Click += new System.EventHandler(this.btnTG_uncheckAll_Click);
			// 
			// btnTG_checkAll
			// 
			this.btnTG_checkAll.Location = new System.Drawing.Point(161, 222);
			this.btnTG_checkAll.Margin = new System.Windows.Forms.Padding(4);
			this.btnTG_checkAll.Name = "btnTG_checkAll";
			this.btnTG_checkAll.Size = new System.Drawing.Size(84, 28);
			this.btnTG_checkAll.TabIndex = 41;
			this.btnTG_checkAll.Text = "check all";
			this.btnTG_checkAll.UseVisualStyleBackColor = true;
			this.btnTG_checkAll.Click += new System.EventHandler(this.btnTG_checkAll_Click);
			// 
			// pnlTGBinWidth
			// 
			this.pnlTGBinWidth.Controls.Add(this.lblTG_Use0ForFinalYear);
			this.pnlTGBinWidth.Controls.Add(this.txtTG_PlotYear);
			this.pnlTGBinWidth.Controls.Add(this.lblTG_PlotYear);
			this.pnlTGBinWidth.Controls.Add(this.label21);
			this.pnlTGBinWidth.Controls.Add(this.txtTG_PlotBinWidth);
			this.pnlTGBinWidth.Controls.Add(this.radioTG_PlotInterval);
			this.pnlTGBinWidth.Controls.Add(this.radioTG_PlotTerminal);
			this.pnlTGBinWidth.Controls.Add(this.label20);
			this.pnlTGBinWidth.Controls.Add(this.label18);
			this.pnlTGBinWidth.Location = new System.Drawing.Point(52, 86);
			this.pnlTGBinWidth.Margin = new System.Windows.Forms.Padding(4);
			this.pnlTGBinWidth.Name = "pnlTGBinWidth";
			this.pnlTGBinWidth.Size = new System.Drawing.Size(327, 143);
			this.pnlTGBinWidth.TabIndex = 14;
			// 
			// lblTG_Use0ForFinalYear
			// 
			this.lblTG_Use0ForFinalYear.AutoSize = true;
			this.lblTG_Use0ForFinalYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTG_Use0ForFinalYear.Location = new System.Drawing.Point(141, 96);
			this.lblTG_Use0ForFinalYear.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblTG_Use0ForFinalYear.Name = "lblTG_Use0ForFinalYear";
			this.lblTG_Use0ForFinalYear.Size = new System.Drawing.Size(128, 17);
			this.lblTG_Use0ForFinalYear.TabIndex = 10;
			this.lblTG_Use0ForFinalYear.Text = "Use 0 for final year";
			// 
			// txtTG_PlotYear
			// 
			this.txtTG_PlotYear.Location = new System.Drawing.Point(79, 92);
			this.txtTG_PlotYear.Margin = new System.Windows.Forms.Padding(4);
			this.txtTG_PlotYear.Name = "txtTG_PlotYear";
			this.txtTG_PlotYear.Size = new System.Drawing.Size(53, 22);
			this.txtTG_PlotYear.TabIndex = 9;
			this.txtTG_PlotYear.Text = "0";
			this.txtTG_PlotYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtTG_PlotYear.Validating += new System.ComponentModel.CancelEventHandler(this.txtTG_PlotYear_Validating);
			this.txtTG_PlotYear.Validated += new System.EventHandler(this.txtTG_PlotYear_Validated);
			// 
			// lblTG_PlotYear
			// 
			this.lblTG_PlotYear.AutoSize = true;
			this.lblTG_PlotYear.Location = new System.Drawing.Point(0, 66);
			this.lblTG_PlotYear.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblTG_PlotYear.Name = "lblTG_PlotYear";
			this.lblTG_PlotYear.Size = new System.Drawing.Size(303, 16);
			this.lblTG_PlotYear.TabIndex = 8;
			this.lblTG_PlotYear.Text = "For which years do you want the graph displayed?";
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label21.Location = new System.Drawing.Point(136, 41);
			this.label21.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(181, 17);
			this.label21.TabIndex = 7;
			this.label21.Text = "Use 0 for automatic binning";
			// 
			// txtTG_PlotBinWidth
			// 
			this.txtTG_PlotBinWidth.Location = new System.Drawing.Point(79, 34);
			this.txtTG_PlotBinWidth.Margin = new System.Windows.Forms.Padding(4);
			this.txtTG_PlotBinWidth.Name = "txtTG_PlotBinWidth";
			this.txtTG_PlotBinWidth.Size = new System.Drawing.Size(53, 22);
			this.txtTG_PlotBinWidth.TabIndex = 6;
			this.txtTG_PlotBinWidth.Text = "0";
			this.txtTG_PlotBinWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtTG_PlotBinWidth.Validating += new System.ComponentModel.CancelEventHandler(this.txtTG_PlotBinWidth_Validating);
			this.txtTG_PlotBinWidth.Validated += new System.EventHandler(this.txtTG_PlotBinWidth_Validated);
			// 
			// radioTG_PlotInterval
			// 
			this.radioTG_PlotInterval.AutoSize = true;
			this.radioTG_PlotInterval.Location = new System.Drawing.Point(108, 119);
			this.radioTG_PlotInterval.Margin = new System.Windows.Forms.Padding(4);
			this.radioTG_PlotInterval.Name = "radioTG_PlotInterval";
			this.radioTG_PlotInterval.Size = new System.Drawing.Size(71, 20);
			this.radioTG_PlotInterval.TabIndex = 5;
			this.radioTG_PlotInterval.Text = "Interval";
			this.radioTG_PlotInterval.UseVisualStyleBackColor = true;
			this.radioTG_PlotInterval.CheckedChanged += new System.EventHandler(this.radioTG_PlotInterval_CheckedChanged);
			// 
			// radioTG_PlotTerminal
			// 
			this.radioTG_PlotTerminal.AutoSize = true;
			this.radioTG_PlotTerminal.Checked = true;
			this.radioTG_PlotTerminal.Location = new System.Drawing.Point(13, 118);
			this.radioTG_PlotTerminal.Margin = new System.Windows.Forms.Padding(4);
			this.radioTG_PlotTerminal.Name = "radioTG_PlotTerminal";
			this.radioTG_PlotTerminal.Size = new System.Drawing.Size(81, 20);
			this.radioTG_PlotTerminal.TabIndex = 4;
			this.radioTG_PlotTerminal.TabStop = true;
			this.radioTG_PlotTerminal.Text = "Terminal";
			this.radioTG_PlotTerminal.UseVisualStyleBackColor = true;
			this.radioTG_PlotTerminal.CheckedChanged += new System.EventHandler(this.radioTG_PlotTerminal_CheckedChanged);
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label20.Location = new System.Drawing.Point(0, 12);
			this.label20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(97, 17);
			this.label20.TabIndex = 3;
			this.label20.Text = "Plot Options";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(0, 39);
			this.label18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(62, 16);
			this.label18.TabIndex = 2;
			this.label18.Text = "Bin width:";
			// 
			// radioTGErrorSD
			// 
			this.radioTGErrorSD.AutoSize = true;
			this.radioTGErrorSD.Location = new System.Drawing.Point(232, 39);
			this.radioTGErrorSD.Margin = new System.Windows.Forms.Padding(4);
			this.radioTGErrorSD.Name = "radioTGErrorSD";
			this.radioTGErrorSD.Size = new System.Drawing.Size(47, 20);
			this.radioTGErrorSD.TabIndex = 21;
			this.radioTGErrorSD.Text = "SD";
			this.radioTGErrorSD.UseVisualStyleBackColor = true;
			this.radioTGErrorSD.Visible = false;
			this.radioTGErrorSD.CheckedChanged += new System.EventHandler(this.radioTGErrorSD_CheckedChanged);
			// 
			// radioTGErrorSE
			// 
			this.radioTGErrorSE.AutoSize = true;
			this.radioTGErrorSE.Location = new System.Drawing.Point(172, 39);
			this.radioTGErrorSE.Margin = new System.Windows.Forms.Padding(4);
			this.radioTGErrorSE.Name = "radioTGErrorSE";
			this.radioTGErrorSE.Size = new System.Drawing.Size(46, 20);
			this.radioTGErrorSE.TabIndex = 20;
			this.radioTGErrorSE.Text = "SE";
			this.radioTGErrorSE.UseVisualStyleBackColor = true;
			this.radioTGErrorSE.Visible = false;
			this.radioTGErrorSE.CheckedChanged += new System.EventHandler(this.radioTGErrorSE_CheckedChanged);
			// 
			// radioTGErrorNone
			// 
			this.radioTGErrorNone.AutoSize = true;
			this.radioTGErrorNone.Checked = true;
			this.radioTGErrorNone.Location = new System.Drawing.Point(96, 39);
			this.radioTGErrorNone.Margin = new System.Windows.Forms.Padding(4);
			this.radioTGErrorNone.Name = "radioTGErrorNone";
			this.radioTGErrorNone.Size = new System.Drawing.Size(61, 20);
			this.radioTGErrorNone.TabIndex = 19;
			this.radioTGErrorNone.TabStop = true;
			this.radioTGErrorNone.Text = "None";
			this.radioTGErrorNone.UseVisualStyleBackColor = true;
			this.radioTGErrorNone.Visible = false;
			this.radioTGErrorNone.CheckedChanged += new System.EventHandler(this.radioTGErrorNone_CheckedChanged);
			// 
			// label35
			// 
			this.label35.AutoSize = true;
			this.label35.Location = new System.Drawing.Point(15, 42);
			this.label35.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(69, 16);
			this.label35.TabIndex = 18;
			this.label35.Text = "Error bars:";
			// 
			// chklistTGPopulations
			// 
			this.chklistTGPopulations.CheckOnClick = true;
			this.chklistTGPopulations.FormattingEnabled = true;
			this.chklistTGPopulations.Location = new System.Drawing.Point(18, 474);
			this.chklistTGPopulations.Margin = new System.Windows.Forms.Padding(4);
			this.chklistTGPopulations.Name = "chklistTGPopulations";
			this.chklistTGPopulations.Size = new System.Drawing.Size(351, 157);
			this.chklistTGPopulations.TabIndex = 17;
			this.chklistTGPopulations.SelectedValueChanged += new System.EventHandler(this.chklistTGPopulations_SelectedValueChanged);
			// 
			// label34
			// 
			this.label34.AutoSize = true;
			this.label34.Location = new System.Drawing.Point(8, 430);
			this.label34.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(138, 16);
			this.label34.TabIndex = 13;
			this.label34.Text = "Populations to include";
			// 
			// cboTG_PlotMaster
			// 
			this.cboTG_PlotMaster.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTG_PlotMaster.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboTG_PlotMaster.FormattingEnabled = true;
			this.cboTG_PlotMaster.Items.AddRange(new object[] {
            "N vs Year",
            "GD vs Year",
            "P[survive] vs Year",
            "Frequency Distribution of TE",
            "Frequency Distribution of N by Year",
            "Quasi-extinction: QE Prob vs Threshold",
            "Custom Plot..."});
			this.cboTG_PlotMaster.Location = new System.Drawing.Point(15, 7);
			this.cboTG_PlotMaster.Margin = new System.Windows.Forms.Padding(4);
			this.cboTG_PlotMaster.Name = "cboTG_PlotMaster";
			this.cboTG_PlotMaster.Size = new System.Drawing.Size(317, 25);
			this.cboTG_PlotMaster.TabIndex = 12;
			this.cboTG_PlotMaster.SelectedIndexChanged += new System.EventHandler(this.cboTG_PlotMaster_SelectedIndexChanged);
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(8, 236);
			this.label17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(131, 16);
			this.label17.TabIndex = 11;
			this.label17.Text = "Scenarios to include:";
			// 
			// chklistTGScenes
			// 
			this.chklistTGScenes.CheckOnClick = true;
			this.chklistTGScenes.FormattingEnabled = true;
			this.chklistTGScenes.Location = new System.Drawing.Point(13, 257);
			this.chklistTGScenes.Margin = new System.Windows.Forms.Padding(4);
			this.chklistTGScenes.Name = "chklistTGScenes";
			this.chklistTGScenes.Size = new System.Drawing.Size(317, 157);
			this.chklistTGScenes.TabIndex = 10;
			this.chklistTGScenes.SelectedValueChanged += new System.EventHandler(this.chklistTGScenes_SelectedValueChanged);
			// 
			// tabTG
			// 
			this.tabTG.Controls.Add(this.tbpTGChart);
			this.tabTG.Controls.Add(this.tbpTGTable);
			this.tabTG.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabTG.Location = new System.Drawing.Point(0, 0);
			this.tabTG.Margin = new System.Windows.Forms.Padding(4);
			this.tabTG.Name = "tabTG";
			this.tabTG.SelectedIndex = 0;
			this.tabTG.Size = new System.Drawing.Size(913, 755);
			this.tabTG.TabIndex = 4;
			// 
			// tbpTGChart
			// 
			this.tbpTGChart.Controls.Add(this.fgTGLabelEdits);
			this.tbpTGChart.Controls.Add(this.btnCancelLabelEdits);
			this.tbpTGChart.Controls.Add(this.btnAcceptLabels);
			this.tbpTGChart.Controls.Add(this.panel12);
			this.tbpTGChart.Controls.Add(this.chartTG);
			this.tbpTGChart.Location = new System.Drawing.Point(4, 25);
			this.tbpTGChart.Margin = new System.Windows.Forms.Padding(4);
			this.tbpTGChart.Name = "tbpTGChart";
			this.tbpTGChart.Padding = new System.Windows.Forms.Padding(4);
			this.tbpTGChart.Size = new System.Drawing.Size(905, 726);
			this.tbpTGChart.TabIndex = 1;
			this.tbpTGChart.Text = "Plot";
			this.tbpTGChart.UseVisualStyleBackColor = true;
			// 
			// btnCancelLabelEdits
			// 
			this.btnCancelLabelEdits.Location = new System.Drawing.Point(512, 388);
			this.btnCancelLabelEdits.Margin = new System.Windows.Forms.Padding(4);
			this.btnCancelLabelEdits.Name = "btnCancelLabelEdits";
			this.btnCancelLabelEdits.Size = new System.Drawing.Size(148, 30);
			this.btnCancelLabelEdits.TabIndex = 23;
			this.btnCancelLabelEdits.Text = "Cancel Label Edits";
			this.btnCancelLabelEdits.UseVisualStyleBackColor = true;
			this.btnCancelLabelEdits.Visible = false;
			this.btnCancelLabelEdits.Click += new System.EventHandler(this.btnCancelLabelEdits_Click);
			// 
			// btnAcceptLabels
			// 
			this.btnAcceptLabels.Location = new System.Drawing.Point(259, 388);
			this.btnAcceptLabels.Margin = new System.Windows.Forms.Padding(4);
			this.btnAcceptLabels.Name = "btnAcceptLabels";
			this.btnAcceptLabels.Size = new System.Drawing.Size(147, 30);
			this.btnAcceptLabels.TabIndex = 22;
			this.btnAcceptLabels.Text = "Accept Label Edits";
			this.btnAcceptLabels.UseVisualStyleBackColor = true;
			this.btnAcceptLabels.Visible = false;
			this.btnAcceptLabels.Click += new System.EventHandler(this.btnAcceptLabels_Click);
			// 
			// fgTGLabelEdits
			// 
			this.fgTGLabelEdits.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.fgTGLabelEdits.ColumnInfo = "1,0,0,0,0,95,Columns:0{Name:\"Label\";Caption:\"Line Label\";}\t";
			this.fgTGLabelEdits.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
			this.fgTGLabelEdits.ColumnPickerInfo.ShowColumnMenuItem = false;
			this.fgTGLabelEdits.ColumnPickerInfo.ShowToolButton = false;
			this.fgTGLabelEdits.ExtendLastCol = true;
			this.fgTGLabelEdits.Location = new System.Drawing.Point(259, 102);
			this.fgTGLabelEdits.Margin = new System.Windows.Forms.Padding(4);
			this.fgTGLabelEdits.Name = "fgTGLabelEdits";
			this.fgTGLabelEdits.Rows.Count = 10;
			this.fgTGLabelEdits.Rows.DefaultSize = 19;
			this.fgTGLabelEdits.Size = new System.Drawing.Size(400, 277);
			this.fgTGLabelEdits.TabIndex = 24;
			this.fgTGLabelEdits.UseCompatibleTextRendering = false;
			this.fgTGLabelEdits.Visible = false;
			// 
			// chartTG
			// 
			this.chartTG.AutoScroll = true;
			this.chartTG.BackColor = System.Drawing.Color.White;
			this.chartTG.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartTG.Location = new System.Drawing.Point(4, 4);
			this.chartTG.Margin = new System.Windows.Forms.Padding(4);
			this.chartTG.Name = "chartTG";
			this.chartTG.PropBag = resources.GetString("chartTG.PropBag");
			this.chartTG.Size = new System.Drawing.Size(897, 718);
			this.chartTG.TabIndex = 8;
			this.chartTG.DoubleClick += new System.EventHandler(this.chartTG_DoubleClick);
			// 
			// panel12
			// 
			this.panel12.Controls.Add(this.btnTGLabelsRemove);
			this.panel12.Controls.Add(this.btnTGLabelsEdit);
			this.panel12.Controls.Add(this.btnTGChartPrint);
			this.panel12.Controls.Add(this.btnTGChartSave);
			this.panel12.Controls.Add(this.btnGTChartSendToReport);
			this.panel12.Controls.Add(this.btnUpdatePlot);
			this.panel12.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel12.Location = new System.Drawing.Point(4, 675);
			this.panel12.Margin = new System.Windows.Forms.Padding(4);
			this.panel12.Name = "panel12";
			this.panel12.Size = new System.Drawing.Size(897, 47);
			this.panel12.TabIndex = 4;
			// 
			// btnTGLabelsRemove
			// 
			this.btnTGLabelsRemove.Location = new System.Drawing.Point(349, 8);
			this.btnTGLabelsRemove.Margin = new System.Windows.Forms.Padding(4);
			this.btnTGLabelsRemove.Name = "btnTGLabelsRemove";
			this.btnTGLabelsRemove.Size = new System.Drawing.Size(151, 30);
			this.btnTGLabelsRemove.TabIndex = 22;
			this.btnTGLabelsRemove.Text = "Remove Legend";
			this.btnTGLabelsRemove.UseVisualStyleBackColor = true;
			this.btnTGLabelsRemove.Click += new System.EventHandler(this.btnTGLabelsRemove_Click);
			// 
			// btnTGLabelsEdit
			// 
			this.btnTGLabelsEdit.Location = new System.Drawing.Point(505, 7);
			this.btnTGLabelsEdit.Margin = new System.Windows.Forms.Padding(4);
			this.btnTGLabelsEdit.Name = "btnTGLabelsEdit";
			this.btnTGLabelsEdit.Size = new System.Drawing.Size(150, 30);
			this.btnTGLabelsEdit.TabIndex = 21;
			this.btnTGLabelsEdit.Text = "Edit Line Labels";
			this.btnTGLabelsEdit.UseVisualStyleBackColor = true;
			this.btnTGLabelsEdit.Click += new System.EventHandler(this.btnTGLabelsEdit_Click);
			// 
			// btnTGChartPrint
			// 
			this.btnTGChartPrint.Location = new System.Drawing.Point(241, 7);
			this.btnTGChartPrint.Margin = new System.Windows.Forms.Padding(4);
			this.btnTGChartPrint.Name = "btnTGChartPrint";
			this.btnTGChartPrint.Size = new System.Drawing.Size(89, 30);
			this.btnTGChartPrint.TabIndex = 2;
			this.btnTGChartPrint.Text = "Print...";
			this.btnTGChartPrint.UseVisualStyleBackColor = true;
			this.btnTGChartPrint.Click += new System.EventHandler(this.btnTGChartPrint_Click);
			// 
			// btnTGChartSave
			// 
			this.btnTGChartSave.Location = new System.Drawing.Point(144, 7);
			this.btnTGChartSave.Margin = new System.Windows.Forms.Padding(4);
			this.btnTGChartSave.Name = "btnTGChartSave";
			this.btnTGChartSave.Size = new System.Drawing.Size(89, 30);
			this.btnTGChartSave.TabIndex = 1;
			this.btnTGChartSave.Text = "Save As...";
			this.btnTGChartSave.UseVisualStyleBackColor = true;
			this.btnTGChartSave.Click += new System.EventHandler(this.btnTGChartSave_Click);
			// 
			// btnGTChartSendToReport
			// 
			this.btnGTChartSendToReport.Location = new System.Drawing.Point(8, 7);
			this.btnGTChartSendToReport.Margin = new System.Windows.Forms.Padding(4);
			this.btnGTChartSendToReport.Name = "btnGTChartSendToReport";
			this.btnGTChartSendToReport.Size = new System.Drawing.Size(128, 30);
			this.btnGTChartSendToReport.TabIndex = 0;
			this.btnGTChartSendToReport.Text = "Send to Report";
			this.btnGTChartSendToReport.UseVisualStyleBackColor = true;
			this.btnGTChartSendToReport.Click += new System.EventHandler(this.btnGTChartSendToReport_Click);
			// 
			// btnUpdatePlot
			// 
			this.btnUpdatePlot.Location = new System.Drawing.Point(664, 8);
			this.btnUpdatePlot.Margin = new System.Windows.Forms.Padding(4);
			this.btnUpdatePlot.Name = "btnUpdatePlot";
			this.btnUpdatePlot.Size = new System.Drawing.Size(113, 30);
			this.btnUpdatePlot.TabIndex = 15;
			this.btnUpdatePlot.Text = "Update Plot";
			this.btnUpdatePlot.UseVisualStyleBackColor = true;
			this.btnUpdatePlot.Click += new System.EventHandler(this.btnUpdatePlot_Click);
			// 
			// tbpTGTable
			// 
			this.tbpTGTable.Controls.Add(this.fgTG);
			this.tbpTGTable.Controls.Add(this.panel13);
			this.tbpTGTable.Location = new System.Drawing.Point(4, 25);
			this.tbpTGTable.Margin = new System.Windows.Forms.Padding(4);
			this.tbpTGTable.Name = "tbpTGTable";
			this.tbpTGTable.Padding = new System.Windows.Forms.Padding(4);
			this.tbpTGTable.Size = new System.Drawing.Size(905, 726);
			this.tbpTGTable.TabIndex = 0;
			this.tbpTGTable.Text = "Table";
			this.tbpTGTable.UseVisualStyleBackColor = true;
			// 
			// fgTG
			// 
			this.fgTG.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.fgTG.AllowEditing = false;
			this.fgTG.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Nodes;
			this.fgTG.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.fgTG.ColumnInfo = "10,1,0,0,0,85,Columns:";
			this.fgTG.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
			this.fgTG.ColumnPickerInfo.ShowColumnMenuItem = false;
			this.fgTG.ColumnPickerInfo.ShowToolButton = false;
			this.fgTG.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgTG.Location = new System.Drawing.Point(4, 4);
			this.fgTG.Margin = new System.Windows.Forms.Padding(4);
			this.fgTG.Name = "fgTG";
			this.fgTG.Rows.DefaultSize = 17;
			this.fgTG.Size = new System.Drawing.Size(897, 671);
			this.fgTG.TabIndex = 5;
			this.fgTG.UseCompatibleTextRendering = false;
			// 
			// panel13
			// 
			this.panel13.Controls.Add(this.btnUpdateTable);
			this.panel13.Controls.Add(this.btnTGTablePrint);
			this.panel13.Controls.Add(this.btnTGTableSave);
			this.panel13.Controls.Add(this.btnTGTableSendToReport);
			this.panel13.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel13.Location = new System.Drawing.Point(4, 675);
			this.panel13.Margin = new System.Windows.Forms.Padding(4);
			this.panel13.Name = "panel13";
			this.panel13.Size = new System.Drawing.Size(897, 47);
			this.panel13.TabIndex = 4;
			// 
			// btnUpdateTable
			// 
			this.btnUpdateTable.Location = new System.Drawing.Point(773, 7);
			this.btnUpdateTable.Margin = new System.Windows.Forms.Padding(4);
			this.btnUpdateTable.Name = "btnUpdateTable";
			this.btnUpdateTable.Size = new System.Drawing.Size(113, 30);
			this.btnUpdateTable.TabIndex = 16;
			this.btnUpdateTable.Text = "Update Table";
			this.btnUpdateTable.UseVisualStyleBackColor = true;
			this.btnUpdateTable.Click += new System.EventHandler(this.btnUpdateTable_Click);
			// 
			// btnTGTablePrint
			// 
			this.btnTGTablePrint.Location = new System.Drawing.Point(241, 7);
			this.btnTGTablePrint.Margin = new System.Windows.Forms.Padding(4);
			this.btnTGTablePrint.Name = "btnTGTablePrint";
			this.btnTGTablePrint.Size = new System.Drawing.Size(89, 30);
			this.btnTGTablePrint.TabIndex = 2;
			this.btnTGTablePrint.Text = "Print...";
			this.btnTGTablePrint.UseVisualStyleBackColor = true;
			this.btnTGTablePrint.Click += new System.EventHandler(this.btnTGTablePrint_Click);
			// 
			// btnTGTableSave
			// 
			this.btnTGTableSave.Location = new System.Drawing.Point(144, 7);
			this.btnTGTableSave.Margin = new System.Windows.Forms.Padding(4);
			this.btnTGTableSave.Name = "btnTGTableSave";
			this.btnTGTableSave.Size = new System.Drawing.Size(89, 30);
			this.btnTGTableSave.TabIndex = 1;
			this.btnTGTableSave.Text = "Save As...";
			this.btnTGTableSave.UseVisualStyleBackColor = true;
			this.btnTGTableSave.Click += new System.EventHandler(this.btnTGTableSave_Click);
			// 
			// btnTGTableSendToReport
			// 
			this.btnTGTableSendToReport.Location = new System.Drawing.Point(8, 7);
			this.btnTGTableSendToReport.Margin = new System.Windows.Forms.Padding(4);
			this.btnTGTableSendToReport.Name = "btnTGTableSendToReport";
			this.btnTGTableSendToReport.Size = new System.Drawing.Size(128, 30);
			this.btnTGTableSendToReport.TabIndex = 0;
			this.btnTGTableSendToReport.Text = "Send to Report";
			this.btnTGTableSendToReport.UseVisualStyleBackColor = true;
			this.btnTGTableSendToReport.Visible = false;
			this.btnTGTableSendToReport.Click += new System.EventHandler(this.btnTGTableSendToReport_Click);
			// 
			// tbpReport
			// 
			this.tbpReport.BackColor = System.Drawing.Color.Transparent;
			this.tbpReport.Controls.Add(this.rtfReport);
			this.tbpReport.Controls.Add(this.panel3);
			this.tbpReport.Controls.Add(this.panel4);
			this.tbpReport.Location = new System.Drawing.Point(4, 25);
			this.tbpReport.Margin = new System.Windows.Forms.Padding(4);
			this.tbpReport.Name = "tbpReport";
			this.tbpReport.Size = new System.Drawing.Size(1304, 755);
			this.tbpReport.TabIndex = 4;
			this.tbpReport.Text = "Project Report";
			this.tbpReport.UseVisualStyleBackColor = true;
			// 
			// rtfReport
			// 
			this.rtfReport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtfReport.Location = new System.Drawing.Point(0, 55);
			this.rtfReport.Margin = new System.Windows.Forms.Padding(4);
			this.rtfReport.Name = "rtfReport";
			this.rtfReport.Size = new System.Drawing.Size(1304, 653);
			this.rtfReport.TabIndex = 5;
			this.rtfReport.Text = "";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.btnReportPrint);
			this.panel3.Controls.Add(this.btnReportSave);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 708);
			this.panel3.Margin = new System.Windows.Forms.Padding(4);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(1304, 47);
			this.panel3.TabIndex = 4;
			// 
			// btnReportPrint
			// 
			this.btnReportPrint.Location = new System.Drawing.Point(108, 7);
			this.btnReportPrint.Margin = new System.Windows.Forms.Padding(4);
			this.btnReportPrint.Name = "btnReportPrint";
			this.btnReportPrint.Size = new System.Drawing.Size(89, 30);
			this.btnReportPrint.TabIndex = 2;
			this.btnReportPrint.Text = "Print...";
			this.btnReportPrint.UseVisualStyleBackColor = true;
			this.btnReportPrint.Click += new System.EventHandler(this.btnReportPrint_Click);
			// 
			// btnReportSave
			// 
			this.btnReportSave.Location = new System.Drawing.Point(11, 7);
			this.btnReportSave.Margin = new System.Windows.Forms.Padding(4);
			this.btnReportSave.Name = "btnReportSave";
			this.btnReportSave.Size = new System.Drawing.Size(89, 30);
			this.btnReportSave.TabIndex = 1;
			this.btnReportSave.Text = "Save As...";
			this.btnReportSave.UseVisualStyleBackColor = true;
			this.btnReportSave.Click += new System.EventHandler(this.btnReportSave_Click);
			// 
			// panel4
			// 
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Margin = new System.Windows.Forms.Padding(4);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(1304, 55);
			this.panel4.TabIndex = 3;
			// 
			// menuStripMain
			// 
			this.menuStripMain.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.simulationToolStripMenuItem,
            this.helpToolStripMenuItem});
			this.menuStripMain.Location = new System.Drawing.Point(0, 0);
			this.menuStripMain.Name = "menuStripMain";
			this.menuStripMain.Size = new System.Drawing.Size(1312, 28);
			this.menuStripMain.TabIndex = 6;
			this.menuStripMain.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileNewProject,
            this.menuFileOpenProject,
            this.menuFileOpenRecent,
            this.menuFileSave,
            this.menuFileSaveAs,
            this.menuFileQuit});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(46, 24);
			this.fileToolStripMenuItem.Text = "File";
			this.fileToolStripMenuItem.ToolTipText = "File menu options (Open, Save, etc.)";
			// 
			// menuFileNewProject
			// 
			this.menuFileNewProject.Name = "menuFileNewProject";
			this.menuFileNewProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.menuFileNewProject.Size = new System.Drawing.Size(242, 26);
			this.menuFileNewProject.Text = "New Project";
			this.menuFileNewProject.Click += new System.EventHandler(this.menuFileNewProject_Click);
			// 
			// menuFileOpenProject
			// 
			this.menuFileOpenProject.Name = "menuFileOpenProject";
			this.menuFileOpenProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.menuFileOpenProject.Size = new System.Drawing.Size(242, 26);
			this.menuFileOpenProject.Text = "Open Project...";
			this.menuFileOpenProject.Click += new System.EventHandler(this.menuFileOpenProject_Click);
			// 
			// menuFileOpenRecent
			// 
			this.menuFileOpenRecent.Name = "menuFileOpenRecent";
			this.menuFileOpenRecent.Size = new System.Drawing.Size(242, 26);
			this.menuFileOpenRecent.Text = "Open Recent";
			// 
			// menuFileSave
			// 
			this.menuFileSave.Name = "menuFileSave";
			this.menuFileSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.menuFileSave.Size = new System.Drawing.Size(242, 26);
			this.menuFileSave.Text = "Save";
			this.menuFileSave.Click += new System.EventHandler(this.menuFileSave_Click);
			// 
			// menuFileSaveAs
			// 
			this.menuFileSaveAs.Name = "menuFileSaveAs";
			this.menuFileSaveAs.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
            | System.Windows.Forms.Keys.S)));
			this.menuFileSaveAs.Size = new System.Drawing.Size(242, 26);
			this.menuFileSaveAs.Text = "Save As...";
			this.menuFileSaveAs.Click += new System.EventHandler(this.menuFileSaveAs_Click);
			// 
			// menuFileQuit
			// 
			this.menuFileQuit.Name = "menuFileQuit";
			this.menuFileQuit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
			this.menuFileQuit.Size = new System.Drawing.Size(242, 26);
			this.menuFileQuit.Text = "Quit";
			this.menuFileQuit.Click += new System.EventHandler(this.menuFileQuit_Click);
			// 
			// simulationToolStripMenuItem
			// 
			this.simulationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSimulationRun,
            this.displayDeterminToolStripMenuItem,
            this.openFunctionEditorToolStripMenuItem});
			this.simulationToolStripMenuItem.Name = "simulationToolStripMenuItem";
			this.simulationToolStripMenuItem.Size = new System.Drawing.Size(94, 24);
			this.simulationToolStripMenuItem.Text = "Simulation";
			this.simulationToolStripMenuItem.ToolTipText = "Run the simulation for some or all scenarios";
			// 
			// menuSimulationRun
			// 
			this.menuSimulationRun.Name = "menuSimulationRun";
			this.menuSimulationRun.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.menuSimulationRun.Size = new System.Drawing.Size(315, 26);
			this.menuSimulationRun.Text = "Run Simulation...";
			this.menuSimulationRun.Click += new System.EventHandler(this.menuSimulationRun_Click);
			// 
			// displayDeterminToolStripMenuItem
			// 
			this.displayDeterminToolStripMenuItem.Name = "displayDeterminToolStripMenuItem";
			this.displayDeterminToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
			this.displayDeterminToolStripMenuItem.Size = new System.Drawing.Size(315, 26);
			this.displayDeterminToolStripMenuItem.Text = "Deterministic calculations";
			this.displayDeterminToolStripMenuItem.ToolTipText = "Mean deterministic growth rate can be displayed while entering input. ";
			this.displayDeterminToolStripMenuItem.Click += new System.EventHandler(this.displayDeterminToolStripMenuItem_Click);
			// 
			// openFunctionEditorToolStripMenuItem
			// 
			this.openFunctionEditorToolStripMenuItem.Name = "openFunctionEditorToolStripMenuItem";
			this.openFunctionEditorToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.openFunctionEditorToolStripMenuItem.Size = new System.Drawing.Size(315, 26);
			this.openFunctionEditorToolStripMenuItem.Text = "Open Function Editor";
			this.openFunctionEditorToolStripMenuItem.Click += new System.EventHandler(this.openFunctionEditorToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem1,
            this.manualToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.menuCheckForUpdates,
            this.acknowledgementsToolStripMenuItem,
            this.userRegistrationToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.ShortcutKeyDisplayString = "F1";
			this.helpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(55, 24);
			this.helpToolStripMenuItem.Text = "Help";
			this.helpToolStripMenuItem.ToolTipText = "Access \"About\" and Updates. But Help is not yet available.";
			// 
			// helpToolStripMenuItem1
			// 
			this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
			this.helpToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.helpToolStripMenuItem1.Size = new System.Drawing.Size(239, 26);
			this.helpToolStripMenuItem1.Text = "Help";
			this.helpToolStripMenuItem1.Click += new System.EventHandler(this.helpToolStripMenuItem1_Click);
			// 
			// manualToolStripMenuItem
			// 
			this.manualToolStripMenuItem.Name = "manualToolStripMenuItem";
			this.manualToolStripMenuItem.Size = new System.Drawing.Size(239, 26);
			this.manualToolStripMenuItem.Text = "Manual";
			this.manualToolStripMenuItem.Click += new System.EventHandler(this.manualToolStripMenuItem_Click);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(239, 26);
			this.aboutToolStripMenuItem.Text = "About";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// menuCheckForUpdates
			// 
			this.menuCheckForUpdates.Name = "menuCheckForUpdates";
			this.menuCheckForUpdates.Size = new System.Drawing.Size(239, 26);
			this.menuCheckForUpdates.Text = "Check for Updates";
			this.menuCheckForUpdates.Click += new System.EventHandler(this.menuCheckForUpdates_Click);
			// 
			// acknowledgementsToolStripMenuItem
			// 
			this.acknowledgementsToolStripMenuItem.Name = "acknowledgementsToolStripMenuItem";
			this.acknowledgementsToolStripMenuItem.Size = new System.Drawing.Size(239, 26);
			this.acknowledgementsToolStripMenuItem.Text = "Support Conservation!";
			this.acknowledgementsToolStripMenuItem.Click += new System.EventHandler(this.acknowledgementsToolStripMenuItem_Click);
			// 
			// userRegistrationToolStripMenuItem
			// 
			this.userRegistrationToolStripMenuItem.Name = "userRegistrationToolStripMenuItem";
			this.userRegistrationToolStripMenuItem.Size = new System.Drawing.Size(239, 26);
			this.userRegistrationToolStripMenuItem.Text = "User Registration";
			this.userRegistrationToolStripMenuItem.Click += new System.EventHandler(this.userRegistrationToolStripMenuItem_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(181, 6);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(67, 24);
			this.button1.TabIndex = 2;
			this.button1.Text = "Print...";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(108, 6);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(67, 24);
			this.button2.TabIndex = 1;
			this.button2.Text = "Save As...";
			this.button2.UseVisualStyleBackColor = true;
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(6, 6);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(96, 24);
			this.button3.TabIndex = 0;
			this.button3.Text = "Send to Report";
			this.button3.UseVisualStyleBackColor = true;
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new System.Drawing.Point(421, 9);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(252, 24);
			this.comboBox1.TabIndex = 3;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(363, 12);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(60, 13);
			this.label7.TabIndex = 2;
			this.label7.Text = "Population:";
			// 
			// comboBox2
			// 
			this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox2.FormattingEnabled = true;
			this.comboBox2.Location = new System.Drawing.Point(61, 9);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(252, 24);
			this.comboBox2.TabIndex = 1;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(3, 12);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(52, 13);
			this.label8.TabIndex = 0;
			this.label8.Text = "Scenario:";
			// 
			// toolStrip1
			// 
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbMainNew,
            this.tsbMainOpen,
            this.tsbMainSave,
            this.toolStripSeparator2,
            this.tsbMainHelp,
            this.toolStripSeparator4,
            this.tsbMainFunction,
            this.toolStripSeparator3,
            this.tsbMainDet,
            this.toolStripSeparator5,
            this.tsbMainRun,
            this.toolStripSeparator6,
            this.tsbMainST});
			this.toolStrip1.Location = new System.Drawing.Point(0, 28);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(1312, 27);
			this.toolStrip1.TabIndex = 7;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// tsbMainNew
			// 
			this.tsbMainNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbMainNew.Image = ((System.Drawing.Image)(resources.GetObject("tsbMainNew.Image")));
			this.tsbMainNew.ImageTransparentColor = System.Drawing.Color.Black;
			this.tsbMainNew.Name = "tsbMainNew";
			this.tsbMainNew.Size = new System.Drawing.Size(29, 24);
			this.tsbMainNew.Text = "toolStripButton1";
			this.tsbMainNew.ToolTipText = "Create a new Project.";
			this.tsbMainNew.Click += new System.EventHandler(this.tsbMainNew_Click);
			// 
			// tsbMainOpen
			// 
			this.tsbMainOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbMainOpen.Image = ((System.Drawing.Image)(resources.GetObject("tsbMainOpen.Image")));
			this.tsbMainOpen.ImageTransparentColor = System.Drawing.Color.Black;
			this.tsbMainOpen.Name = "tsbMainOpen";
			this.tsbMainOpen.Size = new System.Drawing.Size(29, 24);
			this.tsbMainOpen.Text = "toolStripButton2";
			this.tsbMainOpen.ToolTipText = "Open an existing Project.";
			this.tsbMainOpen.Click += new System.EventHandler(this.tsbMainOpen_Click);
			// 
			// tsbMainSave
			// 
			this.tsbMainSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbMainSave.Image = ((System.Drawing.Image)(resources.GetObject("tsbMainSave.Image")));
			this.tsbMainSave.ImageTransparentColor = System.Drawing.Color.Black;
			this.tsbMainSave.Name = "tsbMainSave";
			this.tsbMainSave.Size = new System.Drawing.Size(29, 24);
			this.tsbMainSave.Text = "toolStripButton3";
			this.tsbMainSave.ToolTipText = "Save your current project.";
			this.tsbMainSave.Click += new System.EventHandler(this.tsbMainSave_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
			// 
			// tsbMainHelp
			// 
			this.tsbMainHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbMainHelp.Image = ((System.Drawing.Image)(resources.GetObject("tsbMainHelp.Image")));
			this.tsbMainHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbMainHelp.Name = "tsbMainHelp";
			this.tsbMainHelp.Size = new System.Drawing.Size(29, 24);
			this.tsbMainHelp.Text = "toolStripButton1";
			this.tsbMainHelp.ToolTipText = "Help";
			this.tsbMainHelp.Click += new System.EventHandler(this.tsbMainHelp_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 27);
			// 
			// tsbMainFunction
			// 
			this.tsbMainFunction.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbMainFunction.Image = ((System.Drawing.Image)(resources.GetObject("tsbMainFunction.Image")));
			this.tsbMainFunction.ImageTransparentColor = System.Drawing.Color.Black;
			this.tsbMainFunction.Name = "tsbMainFunction";
			this.tsbMainFunction.Size = new System.Drawing.Size(29, 24);
			this.tsbMainFunction.Text = "toolStripButton4";
			this.tsbMainFunction.ToolTipText = "Test functions for use as input parameters. (Ctrl-F)";
			this.tsbMainFunction.Click += new System.EventHandler(this.tsbMainFunction_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
			// 
			// tsbMainDet
			// 
			this.tsbMainDet.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbMainDet.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbMainDet.Name = "tsbMainDet";
			this.tsbMainDet.Size = new System.Drawing.Size(40, 24);
			this.tsbMainDet.Text = "Det.";
			this.tsbMainDet.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.tsbMainDet.ToolTipText = "Deterministic calculations (ctrl-D)";
			this.tsbMainDet.Click += new System.EventHandler(this.tsbMainDet_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 27);
			// 
			// tsbMainRun
			// 
			this.tsbMainRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbMainRun.Image = ((System.Drawing.Image)(resources.GetObject("tsbMainRun.Image")));
			this.tsbMainRun.ImageTransparentColor = System.Drawing.Color.Black;
			this.tsbMainRun.Name = "tsbMainRun";
			this.tsbMainRun.Size = new System.Drawing.Size(29, 24);
			this.tsbMainRun.Tag = "";
			this.tsbMainRun.Text = "toolStripButton5";
			this.tsbMainRun.ToolTipText = "Run the simulation (F5)";
			this.tsbMainRun.Click += new System.EventHandler(this.tsbMainRun_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(6, 27);
			// 
			// tsbMainST
			// 
			this.tsbMainST.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbMainST.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbMainST.Name = "tsbMainST";
			this.tsbMainST.Size = new System.Drawing.Size(29, 24);
			this.tsbMainST.Tag = "";
			this.tsbMainST.Text = "ST";
			this.tsbMainST.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.tsbMainST.ToolTipText = "Run automated sensitivity tests of uncertain parameters.";
			this.tsbMainST.Click += new System.EventHandler(this.tsbMainST_Click);
			// 
			// printDialogMain
			// 
			this.printDialogMain.AllowCurrentPage = true;
			this.printDialogMain.AllowSomePages = true;
			this.printDialogMain.UseEXDialog = true;
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(1312, 839);
			this.Controls.Add(this.tabMain);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.menuStripMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Vortex 10";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.tabMain.ResumeLayout(false);
			this.tbpProject.ResumeLayout(false);
			this.tbpProject.PerformLayout();
			this.tbpInput.ResumeLayout(false);
			this.tbpInput.PerformLayout();
			this.pnlInputLeft.ResumeLayout(false);
			this.pnlInputLeft.PerformLayout();
			this.toolStripInputPages.ResumeLayout(false);
			this.toolStripInputPages.PerformLayout();
			this.toolStripInputScenarios.ResumeLayout(false);
			this.toolStripInputScenarios.PerformLayout();
			this.tbpTextOutput.ResumeLayout(false);
			this.tabTextOutput.ResumeLayout(false);
			this.tabTextOutput_Inp.ResumeLayout(false);
			this.tabTextOutput_Inp.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.tabTextOutput_Det.ResumeLayout(false);
			this.splitTO_Det.Panel1.ResumeLayout(false);
			this.splitTO_Det.Panel1.PerformLayout();
			this.splitTO_Det.Panel2.ResumeLayout(false);
			this.splitTO_Det.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitTO_Det)).EndInit();
			this.splitTO_Det.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chartTO_Det)).EndInit();
			this.panel7.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.panel6.PerformLayout();
			this.tabTextOutput_Out.ResumeLayout(false);
			this.tabTextOutput_Out.PerformLayout();
			this.panel8.ResumeLayout(false);
			this.panel9.ResumeLayout(false);
			this.panel9.PerformLayout();
			this.tabTextOutput_Other.ResumeLayout(false);
			this.tabTO_Other.ResumeLayout(false);
			this.tbpTO_OtherScene.ResumeLayout(false);
			this.tbpTO_OtherScene.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgTO_OtherScene)).EndInit();
			this.tbpTO_OtherIter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fgTO_OtherIter)).EndInit();
			this.panel11.ResumeLayout(false);
			this.panel11.PerformLayout();
			this.tbpTO_OtherGDist.ResumeLayout(false);
			this.tbpTO_OtherGDist.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgTO_OtherGDist)).EndInit();
			this.panel16.ResumeLayout(false);
			this.panel16.PerformLayout();
			this.panel10.ResumeLayout(false);
			this.tabTextOutput_ST.ResumeLayout(false);
			this.tabTextOutput_ST.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgTO_ST)).EndInit();
			this.panel15.ResumeLayout(false);
			this.panel14.ResumeLayout(false);
			this.panel14.PerformLayout();
			this.tbpTablesGraphs.ResumeLayout(false);
			this.splitTG.Panel1.ResumeLayout(false);
			this.splitTG.Panel1.PerformLayout();
			this.splitTG.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitTG)).EndInit();
			this.splitTG.ResumeLayout(false);
			this.pnlTGCustomSpec.ResumeLayout(false);
			this.pnlTGCustomSpec.PerformLayout();
			this.pnlTGBinWidth.ResumeLayout(false);
			this.pnlTGBinWidth.PerformLayout();
			this.tabTG.ResumeLayout(false);
			this.tbpTGChart.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fgTGLabelEdits)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartTG)).EndInit();
			this.panel12.ResumeLayout(false);
			this.tbpTGTable.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fgTG)).EndInit();
			this.panel13.ResumeLayout(false);
			this.tbpReport.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.menuStripMain.ResumeLayout(false);
			this.menuStripMain.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
