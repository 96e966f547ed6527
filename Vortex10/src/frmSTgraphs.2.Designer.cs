namespace Vortex10
{
    partial class frmSTgraphs
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSTgraphs));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnTG_uncheckAll = new System.Windows.Forms.Button();
            this.btnTG_checkAll = new System.Windows.Forms.Button();
            this.chklistTGPopulations = new System.Windows.Forms.CheckedListBox();
            this.chklistTGScenes = new System.Windows.Forms.CheckedListBox();
            this.pnlTGRelative = new System.Windows.Forms.Panel();
            this.radioTG_relMidpoint = new System.Windows.Forms.RadioButton();
            this.radioTG_relBase = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.cboTG_STAnalyses = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.pnlTGBinWidth = new System.Windows.Forms.Panel();
            this.lblTG_Use0ForFinalYear = new System.Windows.Forms.Label();
            this.txtTG_PlotYear = new System.Windows.Forms.TextBox();
            this.lblTG_PlotYear = new System.Windows.Forms.Label();
            this.radioTG_NotStandardizedX = new System.Windows.Forms.RadioButton();
            this.radioTG_standardizedX = new System.Windows.Forms.RadioButton();
            this.label20 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.radioTGErrorSD = new System.Windows.Forms.RadioButton();
            this.radioTGErrorSE = new System.Windows.Forms.RadioButton();
            this.radioTGErrorNone = new System.Windows.Forms.RadioButton();
            this.label35 = new System.Windows.Forms.Label();
            this.cboTG_PlotMaster = new System.Windows.Forms.ComboBox();
            this.pnlTGCustomSpec = new System.Windows.Forms.Panel();
            this.cboSpiderVar = new System.Windows.Forms.ComboBox();
            this.lblSpiderVar = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.txtTG_maxYears = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.cboTGYAxis = new System.Windows.Forms.ComboBox();
            this.lblTGIWant = new System.Windows.Forms.Label();
            this.cboTGStat = new System.Windows.Forms.ComboBox();
            this.lblTGY = new System.Windows.Forms.Label();
            this.tabTG = new System.Windows.Forms.TabControl();
            this.tbpTGChart = new System.Windows.Forms.TabPage();
            this.btnAcceptLabels = new System.Windows.Forms.Button();
            this.btnCancelLabelEdits = new System.Windows.Forms.Button();
            this.label31 = new System.Windows.Forms.Label();
            this.fgTGLabelEdits = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.chartTG = new C1.Win.C1Chart.C1Chart();
            this.panel12 = new System.Windows.Forms.Panel();
            this.btnTGLabelsRemove = new System.Windows.Forms.Button();
            this.btnTGLabelsEdit = new System.Windows.Forms.Button();
            this.btnUpdatePlot = new System.Windows.Forms.Button();
            this.btnTGChartPrint = new System.Windows.Forms.Button();
            this.btnTGChartSave = new System.Windows.Forms.Button();
            this.btnGTChartSendToReport = new System.Windows.Forms.Button();
            this.tbpTGTable = new System.Windows.Forms.TabPage();
            this.fgTG = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel13 = new System.Windows.Forms.Panel();
            this.btnUpdateTable = new System.Windows.Forms.Button();
            this.btnTGTablePrint = new System.Windows.Forms.Button();
            this.btnTGTableSave = new System.Windows.Forms.Button();
            this.btnTGTableSendToReport = new System.Windows.Forms.Button();
            this.cboTG_ErrorBars = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnlTGRelative.SuspendLayout();
            this.pnlTGBinWidth.SuspendLayout();
            this.pnlTGCustomSpec.SuspendLayout();
            this.tabTG.SuspendLayout();
            this.tbpTGChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgTGLabelEdits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTG)).BeginInit();
            this.panel12.SuspendLayout();
            this.tbpTGTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgTG)).BeginInit();
            this.panel13.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Panel1.Controls.Add(this.cboTG_ErrorBars);
            this.splitContainer1.Panel1.Controls.Add(this.btnTG_uncheckAll);
            this.splitContainer1.Panel1.Controls.Add(this.btnTG_checkAll);
            this.splitContainer1.Panel1.Controls.Add(this.chklistTGPopulations);
            this.splitContainer1.Panel1.Controls.Add(this.chklistTGScenes);
            this.splitContainer1.Panel1.Controls.Add(this.pnlTGRelative);
            this.splitContainer1.Panel1.Controls.Add(this.cboTG_STAnalyses);
            this.splitContainer1.Panel1.Controls.Add(this.label26);
            this.splitContainer1.Panel1.Controls.Add(this.label34);
            this.splitContainer1.Panel1.Controls.Add(this.label17);
            this.splitContainer1.Panel1.Controls.Add(this.pnlTGBinWidth);
            this.splitContainer1.Panel1.Controls.Add(this.radioTGErrorSD);
            this.splitContainer1.Panel1.Controls.Add(this.radioTGErrorSE);
            this.splitContainer1.Panel1.Controls.Add(this.radioTGErrorNone);
            this.splitContainer1.Panel1.Controls.Add(this.label35);
            this.splitContainer1.Panel1.Controls.Add(this.cboTG_PlotMaster);
            this.splitContainer1.Panel1.Controls.Add(this.pnlTGCustomSpec);
            this.splitContainer1.Panel1MinSize = 260;
            this.splitContainer1.Panel2.Controls.Add(this.tabTG);
            this.splitContainer1.Panel2MinSize = 100;
            this.splitContainer1.Size = new System.Drawing.Size(1312, 631);
            this.splitContainer1.SplitterDistance = 362;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 0;
            // 
            // btnTG_uncheckAll
            // 
            this.btnTG_uncheckAll.Location = new System.Drawing.Point(245, 273);
            this.btnTG_uncheckAll.Margin = new System.Windows.Forms.Padding(4);
            this.btnTG_uncheckAll.Name = "btnTG_uncheckAll";
            this.btnTG_uncheckAll.Size = new System.Drawing.Size(93, 28);
            this.btnTG_uncheckAll.TabIndex = 44;
            this.btnTG_uncheckAll.Text = "uncheck all";
            this.btnTG_uncheckAll.UseVisualStyleBackColor = true;
            this.btnTG_uncheckAll.Click += new System.EventHandler(this.btnTG_uncheckAll_Click);
            // 
            // btnTG_checkAll
            // 
            this.btnTG_checkAll.Location = new System.Drawing.Point(156, 273);
            this.btnTG_checkAll.Margin = new System.Windows.Forms.Padding(4);
            this.btnTG_checkAll.Name = "btnTG_checkAll";
            this.btnTG_checkAll.Size = new System.Drawing.Size(84, 28);
            this.btnTG_checkAll.TabIndex = 43;
            this.btnTG_checkAll.Text = "check all";
            this.btnTG_checkAll.UseVisualStyleBackColor = true;
            this.btnTG_checkAll.Click += new System.EventHandler(this.btnTG_checkAll_Click);
            // 
            // chklistTGPopulations
            // 
            this.chklistTGPopulations.CheckOnClick = true;
            this.chklistTGPopulations.FormattingEnabled = true;
            this.chklistTGPopulations.Location = new System.Drawing.Point(20, 475);
            this.chklistTGPopulations.Margin = new System.Windows.Forms.Padding(4);
            this.chklistTGPopulations.Name = "chklistTGPopulations";
            this.chklistTGPopulations.Size = new System.Drawing.Size(320, 140);
            this.chklistTGPopulations.TabIndex = 31;
            this.chklistTGPopulations.SelectedValueChanged += new System.EventHandler(this.chklistTGPopulations_SelectedValueChanged);
            // 
            // chklistTGScenes
            // 
            this.chklistTGScenes.CheckOnClick = true;
            this.chklistTGScenes.FormattingEnabled = true;
            this.chklistTGScenes.Location = new System.Drawing.Point(21, 304);
            this.chklistTGScenes.Margin = new System.Windows.Forms.Padding(4);
            this.chklistTGScenes.Name = "chklistTGScenes";
            this.chklistTGScenes.Size = new System.Drawing.Size(317, 140);
            this.chklistTGScenes.TabIndex = 28;
            this.chklistTGScenes.SelectedValueChanged += new System.EventHandler(this.chklistTGScenes_SelectedValueChanged);
            // 
            // pnlTGRelative
            // 
            this.pnlTGRelative.Controls.Add(this.radioTG_relMidpoint);
            this.pnlTGRelative.Controls.Add(this.radioTG_relBase);
            this.pnlTGRelative.Controls.Add(this.label1);
            this.pnlTGRelative.Location = new System.Drawing.Point(11, 175);
            this.pnlTGRelative.Margin = new System.Windows.Forms.Padding(4);
            this.pnlTGRelative.Name = "pnlTGRelative";
            this.pnlTGRelative.Size = new System.Drawing.Size(341, 50);
            this.pnlTGRelative.TabIndex = 38;
            // 
            // radioTG_relMidpoint
            // 
            this.radioTG_relMidpoint.AutoSize = true;
            this.radioTG_relMidpoint.Location = new System.Drawing.Point(188, 11);
            this.radioTG_relMidpoint.Margin = new System.Windows.Forms.Padding(4);
            this.radioTG_relMidpoint.Name = "radioTG_relMidpoint";
            this.radioTG_relMidpoint.Size = new System.Drawing.Size(82, 21);
            this.radioTG_relMidpoint.TabIndex = 40;
            this.radioTG_relMidpoint.Text = "Midpoint";
            this.radioTG_relMidpoint.UseVisualStyleBackColor = true;
            this.radioTG_relMidpoint.CheckedChanged += new System.EventHandler(this.radioTG_relMidpoint_CheckedChanged);
            // 
            // radioTG_relBase
            // 
            this.radioTG_relBase.AutoSize = true;
            this.radioTG_relBase.Checked = true;
            this.radioTG_relBase.Location = new System.Drawing.Point(99, 13);
            this.radioTG_relBase.Margin = new System.Windows.Forms.Padding(4);
            this.radioTG_relBase.Name = "radioTG_relBase";
            this.radioTG_relBase.Size = new System.Drawing.Size(61, 21);
            this.radioTG_relBase.TabIndex = 39;
            this.radioTG_relBase.TabStop = true;
            this.radioTG_relBase.Text = "Base";
            this.radioTG_relBase.UseVisualStyleBackColor = true;
            this.radioTG_relBase.CheckedChanged += new System.EventHandler(this.radioTG_relBase_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 15);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 17);
            this.label1.TabIndex = 38;
            this.label1.Text = "Relative to:";
            // 
            // cboTG_STAnalyses
            // 
            this.cboTG_STAnalyses.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTG_STAnalyses.FormattingEnabled = true;
            this.cboTG_STAnalyses.Location = new System.Drawing.Point(97, 15);
            this.cboTG_STAnalyses.Margin = new System.Windows.Forms.Padding(4);
            this.cboTG_STAnalyses.Name = "cboTG_STAnalyses";
            this.cboTG_STAnalyses.Size = new System.Drawing.Size(260, 24);
            this.cboTG_STAnalyses.TabIndex = 33;
            this.cboTG_STAnalyses.SelectedIndexChanged += new System.EventHandler(this.cboTG_STAnalyses_SelectedIndexChanged);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(7, 18);
            this.label26.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(86, 17);
            this.label26.TabIndex = 32;
            this.label26.Text = "ST Analysis:";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(21, 456);
            this.label34.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(227, 17);
            this.label34.TabIndex = 30;
            this.label34.Text = "Populations to be included as lines";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(5, 285);
            this.label17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(131, 17);
            this.label17.TabIndex = 29;
            this.label17.Text = "Samples to include:";
            // 
            // pnlTGBinWidth
            // 
            this.pnlTGBinWidth.Controls.Add(this.lblTG_Use0ForFinalYear);
            this.pnlTGBinWidth.Controls.Add(this.txtTG_PlotYear);
            this.pnlTGBinWidth.Controls.Add(this.lblTG_PlotYear);
            this.pnlTGBinWidth.Controls.Add(this.radioTG_NotStandardizedX);
            this.pnlTGBinWidth.Controls.Add(this.radioTG_standardizedX);
            this.pnlTGBinWidth.Controls.Add(this.label20);
            this.pnlTGBinWidth.Controls.Add(this.label18);
            this.pnlTGBinWidth.Location = new System.Drawing.Point(11, 113);
            this.pnlTGBinWidth.Margin = new System.Windows.Forms.Padding(4);
            this.pnlTGBinWidth.Name = "pnlTGBinWidth";
            this.pnlTGBinWidth.Size = new System.Drawing.Size(341, 63);
            this.pnlTGBinWidth.TabIndex = 27;
            // 
            // lblTG_Use0ForFinalYear
            // 
            this.lblTG_Use0ForFinalYear.AutoSize = true;
            this.lblTG_Use0ForFinalYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTG_Use0ForFinalYear.Location = new System.Drawing.Point(145, 91);
            this.lblTG_Use0ForFinalYear.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTG_Use0ForFinalYear.Name = "lblTG_Use0ForFinalYear";
            this.lblTG_Use0ForFinalYear.Size = new System.Drawing.Size(128, 17);
            this.lblTG_Use0ForFinalYear.TabIndex = 10;
            this.lblTG_Use0ForFinalYear.Text = "Use 0 for final year";
            // 
            // txtTG_PlotYear
            // 
            this.txtTG_PlotYear.Location = new System.Drawing.Point(87, 86);
            this.txtTG_PlotYear.Margin = new System.Windows.Forms.Padding(4);
            this.txtTG_PlotYear.Name = "txtTG_PlotYear";
            this.txtTG_PlotYear.Size = new System.Drawing.Size(53, 22);
            this.txtTG_PlotYear.TabIndex = 9;
            this.txtTG_PlotYear.Text = "0";
            this.txtTG_PlotYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtTG_PlotYear.Validated += new System.EventHandler(this.txtTG_PlotYear_Validated);
            // 
            // lblTG_PlotYear
            // 
            this.lblTG_PlotYear.AutoSize = true;
            this.lblTG_PlotYear.Location = new System.Drawing.Point(7, 66);
            this.lblTG_PlotYear.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTG_PlotYear.Name = "lblTG_PlotYear";
            this.lblTG_PlotYear.Size = new System.Drawing.Size(317, 17);
            this.lblTG_PlotYear.TabIndex = 8;
            this.lblTG_PlotYear.Text = "For which year do you want the graph displayed?";
            // 
            // radioTG_NotStandardizedX
            // 
            this.radioTG_NotStandardizedX.AutoSize = true;
            this.radioTG_NotStandardizedX.Location = new System.Drawing.Point(185, 35);
            this.radioTG_NotStandardizedX.Margin = new System.Windows.Forms.Padding(4);
            this.radioTG_NotStandardizedX.Name = "radioTG_NotStandardizedX";
            this.radioTG_NotStandardizedX.Size = new System.Drawing.Size(137, 21);
            this.radioTG_NotStandardizedX.TabIndex = 5;
            this.radioTG_NotStandardizedX.Text = "Not standardized";
            this.radioTG_NotStandardizedX.UseVisualStyleBackColor = true;
            this.radioTG_NotStandardizedX.CheckedChanged += new System.EventHandler(this.radioTG_NotStandardizedX_CheckedChanged);
            // 
            // radioTG_standardizedX
            // 
            this.radioTG_standardizedX.AutoSize = true;
            this.radioTG_standardizedX.Checked = true;
            this.radioTG_standardizedX.Location = new System.Drawing.Point(79, 34);
            this.radioTG_standardizedX.Margin = new System.Windows.Forms.Padding(4);
            this.radioTG_standardizedX.Name = "radioTG_standardizedX";
            this.radioTG_standardizedX.Size = new System.Drawing.Size(105, 21);
            this.radioTG_standardizedX.TabIndex = 4;
            this.radioTG_standardizedX.TabStop = true;
            this.radioTG_standardizedX.Text = "Standarized";
            this.radioTG_standardizedX.UseVisualStyleBackColor = true;
            this.radioTG_standardizedX.CheckedChanged += new System.EventHandler(this.radioTG_standardizedX_CheckedChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(0, 6);
            this.label20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(149, 17);
            this.label20.TabIndex = 3;
            this.label20.Text = "Spider Plot Options";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(11, 36);
            this.label18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(50, 17);
            this.label18.TabIndex = 2;
            this.label18.Text = "X-axis:";
            // 
            // radioTGErrorSD
            // 
            this.radioTGErrorSD.AutoSize = true;
            this.radioTGErrorSD.Location = new System.Drawing.Point(241, 91);
            this.radioTGErrorSD.Margin = new System.Windows.Forms.Padding(4);
            this.radioTGErrorSD.Name = "radioTGErrorSD";
            this.radioTGErrorSD.Size = new System.Drawing.Size(48, 21);
            this.radioTGErrorSD.TabIndex = 26;
            this.radioTGErrorSD.Text = "SD";
            this.radioTGErrorSD.UseVisualStyleBackColor = true;
            this.radioTGErrorSD.Visible = false;
            this.radioTGErrorSD.CheckedChanged += new System.EventHandler(this.radioTGErrorSD_CheckedChanged);
            // 
            // radioTGErrorSE
            // 
            this.radioTGErrorSE.AutoSize = true;
            this.radioTGErrorSE.Location = new System.Drawing.Point(181, 91);
            this.radioTGErrorSE.Margin = new System.Windows.Forms.Padding(4);
            this.radioTGErrorSE.Name = "radioTGErrorSE";
            this.radioTGErrorSE.Size = new System.Drawing.Size(47, 21);
            this.radioTGErrorSE.TabIndex = 25;
            this.radioTGErrorSE.Text = "SE";
            this.radioTGErrorSE.UseVisualStyleBackColor = true;
            this.radioTGErrorSE.Visible = false;
            this.radioTGErrorSE.CheckedChanged += new System.EventHandler(this.radioTGErrorSE_CheckedChanged);
            // 
            // radioTGErrorNone
            // 
            this.radioTGErrorNone.AutoSize = true;
            this.radioTGErrorNone.Checked = true;
            this.radioTGErrorNone.Location = new System.Drawing.Point(105, 91);
            this.radioTGErrorNone.Margin = new System.Windows.Forms.Padding(4);
            this.radioTGErrorNone.Name = "radioTGErrorNone";
            this.radioTGErrorNone.Size = new System.Drawing.Size(63, 21);
            this.radioTGErrorNone.TabIndex = 24;
            this.radioTGErrorNone.TabStop = true;
            this.radioTGErrorNone.Text = "None";
            this.radioTGErrorNone.UseVisualStyleBackColor = true;
            this.radioTGErrorNone.Visible = false;
            this.radioTGErrorNone.CheckedChanged += new System.EventHandler(this.radioTGErrorNone_CheckedChanged);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(24, 94);
            this.label35.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(76, 17);
            this.label35.TabIndex = 23;
            this.label35.Text = "Error bars:";
            // 
            // cboTG_PlotMaster
            // 
            this.cboTG_PlotMaster.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTG_PlotMaster.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboTG_PlotMaster.FormattingEnabled = true;
            this.cboTG_PlotMaster.Items.AddRange(new object[] {
            "N-all vs Year",
            "GeneDiv vs Year",
            "P[survive] vs Year",
            "Spider plot of N-all",
            "Spider plot of GeneDiv",
            "Spider plot of P[survive]",
            "Spider plot of stoch-r",
            "Spider plot for other variable",
            "Min-Max N-all",
            "Min-Max GeneDiv",
            "Min-Max P[survive]",
            "Min-Max stoch-r",
            "Min-Max for other variable",
            "Custom Plot..."});
            this.cboTG_PlotMaster.Location = new System.Drawing.Point(24, 49);
            this.cboTG_PlotMaster.Margin = new System.Windows.Forms.Padding(4);
            this.cboTG_PlotMaster.Name = "cboTG_PlotMaster";
            this.cboTG_PlotMaster.Size = new System.Drawing.Size(317, 25);
            this.cboTG_PlotMaster.TabIndex = 22;
            this.cboTG_PlotMaster.SelectedIndexChanged += new System.EventHandler(this.cboTG_PlotMaster_SelectedIndexChanged);
            // 
            // pnlTGCustomSpec
            // 
            this.pnlTGCustomSpec.Controls.Add(this.cboSpiderVar);
            this.pnlTGCustomSpec.Controls.Add(this.lblSpiderVar);
            this.pnlTGCustomSpec.Controls.Add(this.label33);
            this.pnlTGCustomSpec.Controls.Add(this.txtTG_maxYears);
            this.pnlTGCustomSpec.Controls.Add(this.label32);
            this.pnlTGCustomSpec.Controls.Add(this.label13);
            this.pnlTGCustomSpec.Controls.Add(this.label19);
            this.pnlTGCustomSpec.Controls.Add(this.cboTGYAxis);
            this.pnlTGCustomSpec.Controls.Add(this.lblTGIWant);
            this.pnlTGCustomSpec.Controls.Add(this.cboTGStat);
            this.pnlTGCustomSpec.Controls.Add(this.lblTGY);
            this.pnlTGCustomSpec.Location = new System.Drawing.Point(11, 113);
            this.pnlTGCustomSpec.Margin = new System.Windows.Forms.Padding(4);
            this.pnlTGCustomSpec.Name = "pnlTGCustomSpec";
            this.pnlTGCustomSpec.Size = new System.Drawing.Size(341, 153);
            this.pnlTGCustomSpec.TabIndex = 14;
            this.pnlTGCustomSpec.Visible = false;
            // 
            // cboSpiderVar
            // 
            this.cboSpiderVar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSpiderVar.FormattingEnabled = true;
            this.cboSpiderVar.Items.AddRange(new object[] {
            "Populations",
            "Years",
            "Variable(s)"});
            this.cboSpiderVar.Location = new System.Drawing.Point(125, 119);
            this.cboSpiderVar.Margin = new System.Windows.Forms.Padding(4);
            this.cboSpiderVar.Name = "cboSpiderVar";
            this.cboSpiderVar.Size = new System.Drawing.Size(183, 24);
            this.cboSpiderVar.TabIndex = 46;
            this.cboSpiderVar.SelectedIndexChanged += new System.EventHandler(this.cboSpiderVar_SelectedIndexChanged);
            // 
            // lblSpiderVar
            // 
            this.lblSpiderVar.AutoSize = true;
            this.lblSpiderVar.Location = new System.Drawing.Point(7, 125);
            this.lblSpiderVar.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSpiderVar.Name = "lblSpiderVar";
            this.lblSpiderVar.Size = new System.Drawing.Size(83, 17);
            this.lblSpiderVar.TabIndex = 45;
            this.lblSpiderVar.Text = "for variable:";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(39, 50);
            this.label33.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(141, 17);
            this.label33.TabIndex = 12;
            this.label33.Text = "(0 for data maximum)";
            // 
            // txtTG_maxYears
            // 
            this.txtTG_maxYears.Location = new System.Drawing.Point(229, 31);
            this.txtTG_maxYears.Margin = new System.Windows.Forms.Padding(4);
            this.txtTG_maxYears.Name = "txtTG_maxYears";
            this.txtTG_maxYears.Size = new System.Drawing.Size(91, 22);
            this.txtTG_maxYears.TabIndex = 11;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(0, 31);
            this.label32.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(184, 17);
            this.label32.TabIndex = 10;
            this.label32.Text = "Plot x-axis up through year: ";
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
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(4, 74);
            this.label19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(86, 17);
            this.label19.TabIndex = 9;
            this.label19.Text = "Plot (y-axis):";
            // 
            // cboTGYAxis
            // 
            this.cboTGYAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTGYAxis.FormattingEnabled = true;
            this.cboTGYAxis.Items.AddRange(new object[] {
            "Populations",
            "Years",
            "Variable(s)"});
            this.cboTGYAxis.Location = new System.Drawing.Point(139, 118);
            this.cboTGYAxis.Margin = new System.Windows.Forms.Padding(4);
            this.cboTGYAxis.Name = "cboTGYAxis";
            this.cboTGYAxis.Size = new System.Drawing.Size(183, 24);
            this.cboTGYAxis.TabIndex = 8;
            this.cboTGYAxis.SelectedIndexChanged += new System.EventHandler(this.cboTGYAxis_SelectedIndexChanged);
            // 
            // lblTGIWant
            // 
            this.lblTGIWant.AutoSize = true;
            this.lblTGIWant.Location = new System.Drawing.Point(5, 95);
            this.lblTGIWant.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTGIWant.Name = "lblTGIWant";
            this.lblTGIWant.Size = new System.Drawing.Size(72, 17);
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
            this.cboTGStat.Location = new System.Drawing.Point(139, 87);
            this.cboTGStat.Margin = new System.Windows.Forms.Padding(4);
            this.cboTGStat.Name = "cboTGStat";
            this.cboTGStat.Size = new System.Drawing.Size(183, 24);
            this.cboTGStat.TabIndex = 7;
            this.cboTGStat.SelectedIndexChanged += new System.EventHandler(this.cboTGStat_SelectedIndexChanged);
            // 
            // lblTGY
            // 
            this.lblTGY.AutoSize = true;
            this.lblTGY.Location = new System.Drawing.Point(5, 122);
            this.lblTGY.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTGY.Name = "lblTGY";
            this.lblTGY.Size = new System.Drawing.Size(78, 17);
            this.lblTGY.TabIndex = 6;
            this.lblTGY.Text = "of variable:";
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
            this.tabTG.Size = new System.Drawing.Size(945, 631);
            this.tabTG.TabIndex = 5;
            // 
            // tbpTGChart
            // 
            this.tbpTGChart.Controls.Add(this.btnAcceptLabels);
            this.tbpTGChart.Controls.Add(this.btnCancelLabelEdits);
            this.tbpTGChart.Controls.Add(this.label31);
            this.tbpTGChart.Controls.Add(this.fgTGLabelEdits);
            this.tbpTGChart.Controls.Add(this.chartTG);
            this.tbpTGChart.Controls.Add(this.panel12);
            this.tbpTGChart.Location = new System.Drawing.Point(4, 25);
            this.tbpTGChart.Margin = new System.Windows.Forms.Padding(4);
            this.tbpTGChart.Name = "tbpTGChart";
            this.tbpTGChart.Padding = new System.Windows.Forms.Padding(4);
            this.tbpTGChart.Size = new System.Drawing.Size(937, 602);
            this.tbpTGChart.TabIndex = 1;
            this.tbpTGChart.Text = "Plot";
            this.tbpTGChart.UseVisualStyleBackColor = true;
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
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label31.Location = new System.Drawing.Point(44, 201);
            this.label31.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(784, 25);
            this.label31.TabIndex = 25;
            this.label31.Text = "No ST analyses have been run. Create and Run Sensitivity Tests to view the results here.";
            // 
            // fgTGLabelEdits
            // 
            this.fgTGLabelEdits.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgTGLabelEdits.ColumnInfo = "1,0,0,0,0,95,Columns:0{Name:\"Label\";Caption:\"Line Label\";}\t";
            this.fgTGLabelEdits.ExtendLastCol = true;
            this.fgTGLabelEdits.Location = new System.Drawing.Point(259, 102);
            this.fgTGLabelEdits.Margin = new System.Windows.Forms.Padding(4);
            this.fgTGLabelEdits.Name = "fgTGLabelEdits";
            this.fgTGLabelEdits.Rows.Count = 10;
            this.fgTGLabelEdits.Rows.DefaultSize = 19;
            this.fgTGLabelEdits.Size = new System.Drawing.Size(400, 277);
            this.fgTGLabelEdits.TabIndex = 24;
            this.fgTGLabelEdits.Visible = false;
            // 
            // chartTG
            // 
            this.chartTG.AutoScroll = true;
            this.chartTG.BackColor = System.Drawing.Color.White;
            this.chartTG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartTG.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            this.chartTG.Location = new System.Drawing.Point(4, 4);
            this.chartTG.Margin = new System.Windows.Forms.Padding(4);
            this.chartTG.Name = "chartTG";
            this.chartTG.PropBag = resources.GetString("chartTG.PropBag");
            this.chartTG.Size = new System.Drawing.Size(929, 547);
            this.chartTG.TabIndex = 8;
            this.chartTG.DoubleClick += new System.EventHandler(this.chartTG_DoubleClick_1);
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.btnTGLabelsRemove);
            this.panel12.Controls.Add(this.btnTGLabelsEdit);
            this.panel12.Controls.Add(this.btnUpdatePlot);
            this.panel12.Controls.Add(this.btnTGChartPrint);
            this.panel12.Controls.Add(this.btnTGChartSave);
            this.panel12.Controls.Add(this.btnGTChartSendToReport);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel12.Location = new System.Drawing.Point(4, 551);
            this.panel12.Margin = new System.Windows.Forms.Padding(4);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(929, 47);
            this.panel12.TabIndex = 4;
            // 
            // btnTGLabelsRemove
            // 
            this.btnTGLabelsRemove.Location = new System.Drawing.Point(432, 8);
            this.btnTGLabelsRemove.Margin = new System.Windows.Forms.Padding(4);
            this.btnTGLabelsRemove.Name = "btnTGLabelsRemove";
            this.btnTGLabelsRemove.Size = new System.Drawing.Size(151, 30);
            this.btnTGLabelsRemove.TabIndex = 33;
            this.btnTGLabelsRemove.Text = "Remove Legend";
            this.btnTGLabelsRemove.UseVisualStyleBackColor = true;
            this.btnTGLabelsRemove.Click += new System.EventHandler(this.btnTGLabelsRemove_Click);
            // 
            // btnTGLabelsEdit
            // 
            this.btnTGLabelsEdit.Location = new System.Drawing.Point(591, 8);
            this.btnTGLabelsEdit.Margin = new System.Windows.Forms.Padding(4);
            this.btnTGLabelsEdit.Name = "btnTGLabelsEdit";
            this.btnTGLabelsEdit.Size = new System.Drawing.Size(151, 30);
            this.btnTGLabelsEdit.TabIndex = 21;
            this.btnTGLabelsEdit.Text = "Edit Line Labels";
            this.btnTGLabelsEdit.UseVisualStyleBackColor = true;
            this.btnTGLabelsEdit.Click += new System.EventHandler(this.btnTGLabelsEdit_Click);
            // 
            // btnUpdatePlot
            // 
            this.btnUpdatePlot.Location = new System.Drawing.Point(803, 7);
            this.btnUpdatePlot.Margin = new System.Windows.Forms.Padding(4);
            this.btnUpdatePlot.Name = "btnUpdatePlot";
            this.btnUpdatePlot.Size = new System.Drawing.Size(113, 30);
            this.btnUpdatePlot.TabIndex = 32;
            this.btnUpdatePlot.Text = "Update Plot";
            this.btnUpdatePlot.UseVisualStyleBackColor = true;
            this.btnUpdatePlot.Click += new System.EventHandler(this.btnUpdatePlot_Click);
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
            // tbpTGTable
            // 
            this.tbpTGTable.Controls.Add(this.fgTG);
            this.tbpTGTable.Controls.Add(this.panel13);
            this.tbpTGTable.Location = new System.Drawing.Point(4, 25);
            this.tbpTGTable.Margin = new System.Windows.Forms.Padding(4);
            this.tbpTGTable.Name = "tbpTGTable";
            this.tbpTGTable.Padding = new System.Windows.Forms.Padding(4);
            this.tbpTGTable.Size = new System.Drawing.Size(937, 602);
            this.tbpTGTable.TabIndex = 0;
            this.tbpTGTable.Text = "Table";
            this.tbpTGTable.UseVisualStyleBackColor = true;
            // 
            // fgTG
            // 
            this.fgTG.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgTG.AllowEditing = false;
            this.fgTG.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.FixedOnly;
            this.fgTG.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgTG.ColumnInfo = "10,1,0,0,0,85,Columns:";
            this.fgTG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgTG.Location = new System.Drawing.Point(4, 4);
            this.fgTG.Margin = new System.Windows.Forms.Padding(4);
            this.fgTG.Name = "fgTG";
            this.fgTG.Rows.DefaultSize = 17;
            this.fgTG.Size = new System.Drawing.Size(929, 547);
            this.fgTG.TabIndex = 5;
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.btnUpdateTable);
            this.panel13.Controls.Add(this.btnTGTablePrint);
            this.panel13.Controls.Add(this.btnTGTableSave);
            this.panel13.Controls.Add(this.btnTGTableSendToReport);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel13.Location = new System.Drawing.Point(4, 551);
            this.panel13.Margin = new System.Windows.Forms.Padding(4);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(929, 47);
            this.panel13.TabIndex = 4;
            // 
            // btnUpdateTable
            // 
            this.btnUpdateTable.Location = new System.Drawing.Point(805, 7);
            this.btnUpdateTable.Margin = new System.Windows.Forms.Padding(4);
            this.btnUpdateTable.Name = "btnUpdateTable";
            this.btnUpdateTable.Size = new System.Drawing.Size(113, 30);
            this.btnUpdateTable.TabIndex = 33;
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
            this.btnTGTablePrint.Click += new System.EventHandler(this.btnTGTablePrint_Click_1);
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
            this.btnTGTableSave.Click += new System.EventHandler(this.btnTGTableSave_Click_1);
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
            this.cboTG_ErrorBars.Location = new System.Drawing.Point(105, 84);
            this.cboTG_ErrorBars.Margin = new System.Windows.Forms.Padding(4);
            this.cboTG_ErrorBars.Name = "cboTG_ErrorBars";
            this.cboTG_ErrorBars.Size = new System.Drawing.Size(236, 25);
            this.cboTG_ErrorBars.TabIndex = 46;
            this.cboTG_ErrorBars.SelectedIndexChanged += new System.EventHandler(this.cboTG_ErrorBars_SelectedIndexChanged);
            // 
            // frmSTgraphs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1312, 631);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmSTgraphs";
            this.Text = "Sensitivity Test Tables & Graphs";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmSTgraphs_KeyUp);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.pnlTGRelative.ResumeLayout(false);
            this.pnlTGRelative.PerformLayout();
            this.pnlTGBinWidth.ResumeLayout(false);
            this.pnlTGBinWidth.PerformLayout();
            this.pnlTGCustomSpec.ResumeLayout(false);
            this.pnlTGCustomSpec.PerformLayout();
            this.tabTG.ResumeLayout(false);
            this.tbpTGChart.ResumeLayout(false);
            this.tbpTGChart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgTGLabelEdits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTG)).EndInit();
            this.panel12.ResumeLayout(false);
            this.tbpTGTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fgTG)).EndInit();
            this.panel13.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
