/*
 * Shows a live chart of population sizes while a simulation scenario runs. createRTGraph must be
 * called first: it stores the scenario, sets the axis ranges and fills the shared x list. After
 * that, startRTGraph and iterRTGraph add one line per population for each iteration, plus a line
 * for the metapopulation when there is more than one population. rtEnd either closes the window or
 * writes a summary of the results and offers printing and saving. The Stop button only sets a flag
 * on the scenario, which the simulation must check itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace vortex10lib
{
    /// <summary>
    /// A form that is shown as soon as it is built, so it can be drawn on while the simulation
    /// keeps control of the thread.
    /// </summary>
    public class RTgraph : Form
    {
        public RTgraph()
        {
            InitializeComponent();
            this.Show();
            btnPrintGraph.Visible = false;
            btnGraphSave.Visible = false;
        }

        /// <summary>
        /// The scenario kept by createRTGraph and read by every later call, so creating the graph
        /// must come before any other call.
        /// </summary>
        private Scenario rtScene;
        private string sceneTitle;
        /// <summary>
        /// Shared x positions from xmin to xmax, filled at the end of createRTGraph and used by
        /// iterRTGraph for every line.
        /// </summary>
        private List<double> xvals;
        private List<List<double>> yvals;
        private List<string> yLabels;
        /// <summary>
        /// Never assigned here, so the x range starts at 0 and each line holds xmax - xmin + 1
        /// points.
        /// </summary>
        private int xmin;
        private int xmax = 100;
        private int ymin;
        private int ymax = 100;

        private IContainer components;
        private C1.Win.C1Chart.C1Chart rtChart;
        private Label lblRun;
        private Button btnPrintGraph;
        private Button btnGraphSave;
        private C1.Win.C1Input.C1Button btnCancel;

        /// <summary>
        /// Sets the axes to one point per census over the whole run and draws a flat starting line
        /// at N0 for each population. With nYears = 50 and nCensus = 2, xmax is 100, giving 101
        /// points from 0 to 100. Returns false and records an error text on the scenario if
        /// anything throws.
        /// </summary>
        public bool createRTGraph(Scenario rtscene)
        {
            try
            {
                rtScene = rtscene;
                sceneTitle = rtscene.name;
                xmax = rtscene.nYears * rtscene.nCensus;
                ymax = rtscene.maxK;
                xvals = new List<double>();
                yvals = new List<List<double>>();
                yLabels = new List<string>();
                foreach (Population rtpop in rtscene.pops)
                {
                    yLabels.Add(rtpop.name);
                    List<double> nvals = new List<double>();
                    for (int ix = xmin; ix <= xmax; ix++)
                    {
                        nvals.Add(rtpop.N0);
                    }
                    yvals.Add(nvals);
                }
                // The combined metapopulation series is added last, so its index is nPops.
                if (rtscene.nPops > 1)
                {
                    MetaPopulation rtmetapop = rtscene.metapop;
                    yLabels.Add(rtmetapop.name);
                    List<double> nvals = new List<double>();
                    for (int ix = xmin; ix <= xmax; ix++)
                    {
                        nvals.Add(rtmetapop.N0);
                    }
                    yvals.Add(nvals);
                }
                rtChart.Visible = true;
                // With a single population, no legend labels are passed to the plot.
                if (rtscene.nPops == 1)
                {
                    yLabels = null;
                }
                // With one census per year, the x axis counts years; otherwise it counts censuses.
                if (rtscene.nCensus == 1)
                {
                    V10Chart.DoPlot(rtChart, sceneTitle, "Year", "Population Size", xmin, xmax, ymin, ymax, xvals, yvals, yLabels);
                }
                else
                {
                    V10Chart.DoPlot(rtChart, sceneTitle, "Census", "Population Size", xmin, xmax, ymin, ymax, xvals, yvals, yLabels);
                }

                for (int ix = xmin; ix <= xmax; ix++)
                {
                    xvals.Add(ix);
                }
            
            }
            catch
            {
                rtscene.vpj.v10Error = "Error in createRTgraph";
                return false;
            }
            return true;
        }
        //=================================================
        public bool iterRTGraph(int r)
        {
            try
            {
                lblRun.Text = "Iteration " + (r + 1).ToString();
                Update();
                // Clears the chart every rtLines iterations so old lines don't pile up. With
                // rtLines = 10, it clears before iterations 10, 20 and so on, but never before
                // iteration 0.
                if (r > 0 && r % rtScene.vpj.rtLines == 0)
                {
                    rtChart.ChartGroups.Group0.ChartData.SeriesList.RemoveAll();
                }
                for (int iPop = 0; iPop < rtScene.nPops; iPop++)
                {
                    List<double> nvals = new List<double>();
                    for (int ix = xmin; ix <= xmax; ix++)
                    {
                        nvals.Add(rtScene.pops[iPop].rtpoints[ix]);
                    }
                    // The series index matches the population's position, and the metapopulation
                    // line below uses nPops.
                    V10Chart.AddLine(rtChart, xvals, nvals, iPop, null);
                }
                if (rtScene.nPops > 1)
                {
                    List<double> nvals = new List<double>();
                    for (int ix = xmin; ix <= xmax; ix++)
                    {
                        nvals.Add(rtScene.metapop.rtpoints[ix]);
                    }
                    V10Chart.AddLine(rtChart, xvals, nvals, rtScene.nPops, null);
                }
                rtChart.Update();
                // Lets the window repaint and handle a Stop click between iterations.
                Application.DoEvents();
            }
            catch
            {
                rtScene.vpj.v10Error = "Error in iterRTgraph";
                return false;
            }
            return true;
        }

        //=================================================
        public bool startRTGraph(int r)
        {
            try
            {
                lblRun.Text = "Iteration " + (r + 1).ToString(); ;
                Update();
                List<double> xvals = new List<double>();
                xvals.Add(0);
                for (int iPop = 0; iPop < rtScene.nPops; iPop++)
                {
                    List<double> nvals = new List<double>();
                    nvals.Add(rtScene.pops[iPop].N0);
                    V10Chart.AddLine(rtChart, xvals, nvals, iPop, null);
                }
                if (rtScene.nPops > 1)
                {
                    List<double> nvals = new List<double>();
                    nvals.Add(rtScene.metapop.N0);
                    V10Chart.AddLine(rtChart, xvals, nvals, rtScene.nPops, null);
                }
                Application.DoEvents();
            }
            catch
            {
                rtScene.vpj.v10Error = "Error in createRTgraph";
                return false;
            }
            return true;
        }
        //=================================================
        public bool rtEnd(bool closeGraph)
        {
            if (closeGraph)
            {
                this.Close();
            }
            else
            {
                double lambda, sdr, prext, finalN, finalGD;
                // For one population the summary comes from that population; otherwise it comes
                // from the metapopulation. Either way it reads the census at ctCensus.
                if (rtScene.nPops == 1)
                {
                    lambda = rtScene.pops[0].slam;
                    sdr = rtScene.pops[0].vlam;
                    prext = rtScene.pe;
                    finalN = rtScene.pops[0].yrcensus[rtScene.ctCensus].sn;
                    // shet is scaled by 100 before it is shown. For example, 0.853 becomes 85.3,
                    // which the "0" format prints as 85.
                    finalGD = 100 * rtScene.pops[0].yrcensus[rtScene.ctCensus].shet;
                }
                else
                {
                    lambda = rtScene.metapop.slam;
                    sdr = rtScene.metapop.vlam;
                    prext = rtScene.pe;
                    finalN = rtScene.metapop.yrcensus[rtScene.ctCensus].sn;
                    finalGD = 100 * rtScene.metapop.yrcensus[rtScene.ctCensus].shet;
                }
                string Results = "Results: r = " + lambda.ToString("0.000") + "; SD(r) = " + sdr.ToString("0.000") + "; Pr.Extinction = " + prext.ToString("0.00") + "; N = " + finalN.ToString("0");
                // Gene diversity is added to the summary only when popbase is false.
                if (!rtScene.popbase)
                {
                    Results += "; GeneDiv = " + finalGD.ToString("0");
                }
                lblRun.Text = Results;
                // Once the run has ended, Stop is hidden and printing and saving are offered.
                btnCancel.Visible = false;
                btnPrintGraph.Visible = true;
                btnGraphSave.Visible = true;
            }
            return true;
        }
        //======================================
        private void rtChart_DoubleClick(object sender, EventArgs e)
        {
            this.rtChart.ShowProperties();
        }

        private void btnPrintGraph_Click(object sender, EventArgs e)
        {
            rtChart.PrintChart();
        }

        private void btnGraphSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "JPEG File (*.jpg) | *.jpg" +
                "|PNG File (*.png) | *.png" +
                "|WMF File (*.wmf) | *.wmf" +
                "|EMF File (*.emf) | *.emf" +
                "|Tiff File (*.tiff) | *.tiff" +
                "|Gif File (*.gif) | *.gif";
            string fnm = "";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    fnm = sfd.FileName;
                    // The image format is picked from the file name's extension, ignoring case. A
                    // name with any other ending gets a message and no file is written.
                    if (fnm.ToLower().EndsWith(".png"))
                    {
                        rtChart.SaveImage(fnm, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    else if (fnm.ToLower().EndsWith(".jpg"))
                    {
                        rtChart.SaveImage(fnm, System.Drawing.Imaging.ImageFormat.Jpeg);
                    }
                    else if (fnm.ToLower().EndsWith(".wmf"))
                    {
                        rtChart.SaveImage(fnm, System.Drawing.Imaging.ImageFormat.Wmf);
                    }
                    else if (fnm.ToLower().EndsWith(".emf"))
                    {
                        rtChart.SaveImage(fnm, System.Drawing.Imaging.ImageFormat.Emf);
                    }
                    else if (fnm.ToLower().EndsWith(".tiff"))
                    {
                        rtChart.SaveImage(fnm, System.Drawing.Imaging.ImageFormat.Tiff);
                    }
                    else if (fnm.ToLower().EndsWith(".gif"))
                    {
                        rtChart.SaveImage(fnm, System.Drawing.Imaging.ImageFormat.Gif);
                    }
                    else
                    {
                        MessageBox.Show("Unrecognized image format.");
                    }
                }
                catch
                {
                    MessageBox.Show("Failure to save the graph.");
                }
            }
            else
            {
                return;
            }
        }
        private void btnRTStop_Click(object sender, EventArgs e)
        {
            // Only raises the scenario's flag; the simulation must check rtStop to actually pause.
            rtScene.rtStop = true;
            MessageBox.Show("Vortex paused");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and their layout. btnCancel is also the form's CancelButton, so
        /// pressing Escape triggers Stop too.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RTgraph));
            this.rtChart = new C1.Win.C1Chart.C1Chart();
            this.lblRun = new Label();
            this.btnPrintGraph = new Button();
            this.btnGraphSave = new Button();
            this.btnCancel = new C1.Win.C1Input.C1Button();
            ((ISupportInitialize)(this.rtChart)).BeginInit();
            ((ISupportInitialize)(this.btnCancel)).BeginInit();
            this.SuspendLayout();
            // 
            // rtChart
            // 
            this.rtChart.Location = new Point(1, 0);
            this.rtChart.Margin = new Padding(4);
            this.rtChart.Name = "rtChart";
            this.rtChart.PropBag = resources.GetString("rtChart.PropBag");
            this.rtChart.Size = new Size(1096, 572);
            this.rtChart.TabIndex = 0;
            this.rtChart.DoubleClick += new EventHandler(this.rtChart_DoubleClick);
            // 
            // lblRun
            // 
            this.lblRun.AutoSize = true;
            this.lblRun.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblRun.Location = new Point(13, 581);
            this.lblRun.Margin = new Padding(4, 0, 4, 0);
            this.lblRun.Name = "lblRun";
            this.lblRun.Size = new Size(90, 25);
            this.lblRun.TabIndex = 5;
            this.lblRun.Text = "Iteration";
            // 
            // btnPrintGraph
            // 
            this.btnPrintGraph.Location = new Point(831, 613);
            this.btnPrintGraph.Margin = new Padding(4);
            this.btnPrintGraph.Name = "btnPrintGraph";
            this.btnPrintGraph.Size = new Size(125, 31);
            this.btnPrintGraph.TabIndex = 6;
            this.btnPrintGraph.Text = "Print Graph";
            this.btnPrintGraph.UseVisualStyleBackColor = true;
            this.btnPrintGraph.Visible = false;
            this.btnPrintGraph.Click += new EventHandler(this.btnPrintGraph_Click);
            // 
            // btnGraphSave
            // 
            this.btnGraphSave.Location = new Point(964, 613);
            this.btnGraphSave.Margin = new Padding(4);
            this.btnGraphSave.Name = "btnGraphSave";
            this.btnGraphSave.Size = new Size(132, 31);
            this.btnGraphSave.TabIndex = 7;
            this.btnGraphSave.Text = "Save Graph";
            this.btnGraphSave.UseVisualStyleBackColor = true;
            this.btnGraphSave.Visible = false;
            this.btnGraphSave.Click += new EventHandler(this.btnGraphSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.OK;
            this.btnCancel.Location = new Point(675, 616);
            this.btnCancel.Margin = new Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 28);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Stop";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = true;
            this.btnCancel.Click += new EventHandler(this.btnRTStop_Click);
            // 
            // RTgraph
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoValidate = AutoValidate.EnablePreventFocusChange;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(1110, 650);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnGraphSave);
            this.Controls.Add(this.btnPrintGraph);
            this.Controls.Add(this.lblRun);
            this.Controls.Add(this.rtChart);
            this.KeyPreview = true;
            this.Margin = new Padding(4);
            this.Name = "RTgraph";
            this.Text = "Vortex Simulations ...";
            ((ISupportInitialize)(this.rtChart)).EndInit();
            ((ISupportInitialize)(this.btnCancel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
