/*
 * Builds a frequency histogram for each series of values and plots them on one chart, with a
 * vertical marker at an observed outcome. The constructor does the work in order: it widens the
 * value range to a bin grid centred on the outcome, counts each sorted series into that grid,
 * derives x labels at bin centres, builds the marker line, then passes everything to V10Chart.
 * InitializeComponent must run first because it creates the chart these calls draw into.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Chart;
using vortex10lib;

namespace AMVortex
{

    /// <summary>
    /// Shows the binned frequency distributions of outcomes with a marker at the observed outcome.
    /// </summary>
    public class OutcomeDistribGraphs : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private C1.Win.C1Chart.C1Chart DistribChart;
        /// <summary>
        /// vals needs at least yLabels.Count series, and each one is sorted in place.
        /// </summary>
        public OutcomeDistribGraphs(string testVar, List<List<double>> vals, double outcome, double bin, List<string> yLabels, int truth)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            List<double> Xlabels = new List<double>();
            List<List<double>> YDistribs = new List<List<double>>();
            //count the bins needed
            //build the xAxis labels


            double minVal = V10Chart.ListMin(vals);
            double maxVal = V10Chart.ListMax(vals);
            // The grid edges step out from outcome ± half a bin, so the outcome sits at a bin
            // centre. Example: outcome 5, bin 2 and values from 1 to 9 give newMax 10 and newMin
            // 0.
            double newMax = outcome + bin * 0.5;
            while (newMax <= maxVal)
            {
                newMax += bin;
            }

            bool isMinZero = (minVal == 0.0);
            double newMin = minVal;
            newMin = outcome - bin * 0.5;
            while (newMin >= minVal)
            {
                newMin -= bin;
            }
            double newBin;
            for (int j = 0; j < yLabels.Count; j++)
            {

                List<double> tmpYs = new List<double>();
                // A nonzero minimum gets an extra empty leading bin, and the label loop starts one
                // bin lower to match it.
                if (!isMinZero)
                    tmpYs.Add(0.0);
                List<double> tmpVal = vals[j];
                // The counting below depends on ascending order.
                tmpVal.Sort();
                int count = 0;
                double curMax = newMin + bin;
                foreach (double v in tmpVal)
                {
                    // Each bin is (curMax - bin, curMax], and a value past the edge can emit
                    // several empty bins. With newMin 0, bin 2 and values 1, 3, 3, 9, this emits
                    // 1, 2, 0, 0.
                    while (v > curMax)
                    {
                        tmpYs.Add(count);
                        curMax += bin;
                        count = 0;
                    }
                    {
                        count++;
                    }
                }
                // This adds the last count. Padding then runs until the edge passes newMax + bin,
                // so every series has the same length. The example becomes 0,1,2,0,0,1,0,0.
                tmpYs.Add(count);
                //need any extra ?
                while (curMax <= (newMax + bin))
                {
                    tmpYs.Add(0);
                    curMax += bin;
                }
                YDistribs.Add(tmpYs);
            }
            double yMin = 0.0;
            double yMax = V10Chart.ListMax(YDistribs);
            //
            //will need to build the correct x and y values for the outcome line
            //
            List<double> truthLineXs = new List<double>();
            List<double> truthLineYs = new List<double>();
            int truthIndex = -1;
            // With newMin 0 and bin 2, the labels run -1, 1, 3, 5 and so on.
            newBin = isMinZero ? newMin : newMin - bin;
            int len = YDistribs[0].Count;
            for (int i = 0; i < len; i++)
            {
                double tmpLabel = newBin + 0.5 * bin;
                //check if 0,0 was added
                if (((isMinZero) && i == 0))
                {
                    // When the minimum is zero, the first label is pinned at 0.0 rather than its
                    // bin centre.
                    Xlabels.Add(0.0);
                }
                else
                {
                    Xlabels.Add(tmpLabel);
                }
                // The first bin whose upper edge exceeds the outcome gets a spike from 0 to yMax
                // and back at the outcome. Other bins add baseline points. In the example this is
                // index 3, labelled 5.
                if (truthIndex < 0 && outcome < (newBin + bin))
                {
                    truthLineXs.Add(outcome);
                    truthLineYs.Add(0.0);
                    truthLineXs.Add(outcome);
                    truthLineYs.Add(yMax);
                    truthLineXs.Add(outcome);
                    truthLineYs.Add(0.0);
                    truthIndex = i;
                }
                else
                {
                    truthLineXs.Add(tmpLabel);
                    truthLineYs.Add(0.0);
                }
                newBin += bin;
            }
            // The axis limits become the first and last label centres.
            newMax = Xlabels[Xlabels.Count - 1];
            newMin = Xlabels[0];
            V10Chart.DoPlot(DistribChart, "Distribution of Outcomes",
                testVar, "Frequency", newMin, newMax, yMin, yMax,
                Xlabels, YDistribs, yLabels);
            V10Chart.AddLine(DistribChart, truthLineXs, truthLineYs, truth, null);
            // The form shows itself once it is constructed.
            this.Show();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutcomeDistribGraphs));
            this.DistribChart = new C1.Win.C1Chart.C1Chart();
            ((System.ComponentModel.ISupportInitialize)(this.DistribChart)).BeginInit();
            this.SuspendLayout();
            // 
            // DistribChart
            // 
            this.DistribChart.Location = new System.Drawing.Point(1, 1);
            this.DistribChart.Margin = new System.Windows.Forms.Padding(4);
            this.DistribChart.Name = "DistribChart";
            this.DistribChart.PropBag = resources.GetString("DistribChart.PropBag");
            this.DistribChart.Size = new System.Drawing.Size(735, 471);
            this.DistribChart.TabIndex = 1;
            // 
            // OutcomeDistribGraphs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(739, 471);
            this.Controls.Add(this.DistribChart);
            this.Name = "OutcomeDistribGraphs";
            this.Text = "Outcome Distributions";
            ((System.ComponentModel.ISupportInitialize)(this.DistribChart)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
