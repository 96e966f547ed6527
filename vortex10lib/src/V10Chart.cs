/*
 * Sets a C1Chart's title, axis labels and fixed axis ranges, then replaces its series with one
 * line per y list via AddLine, each drawn against the shared x values. ListMin and ListMax find
 * the smallest and largest value across nested lists, usable as axis limits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using C1.Win.C1Chart;

namespace vortex10lib
{
    /// <summary>
    /// Fills a C1Chart with lines: one series per list of y values, drawn against the x values.
    /// </summary>
    public static class V10Chart
    {
        private static readonly Color[] lineColors = { Color.Blue, Color.Red, Color.Green, Color.Orange,
            Color.Purple, Color.Brown, Color.Magenta, Color.DarkCyan, Color.Olive, Color.Black };

        public static void DoPlot(C1Chart chart, string title, string xLabel, string yLabel,
            double xmin, double xmax, double ymin, double ymax,
            List<double> xvals, List<List<double>> yvals, List<string> yLabels)
        {
            chart.Header.Text = title;
            chart.ChartArea.AxisX.Text = xLabel;
            chart.ChartArea.AxisY.Text = yLabel;
            chart.ChartArea.AxisX.Min = xmin;
            chart.ChartArea.AxisX.Max = xmax;
            chart.ChartArea.AxisY.Min = ymin;
            chart.ChartArea.AxisY.Max = ymax;
            // Clearing first makes a repeated call replace the lines instead of stacking them on
            // the previous ones.
            chart.ChartGroups.Group0.ChartData.SeriesList.Clear();
            // When yLabels is not null it needs at least as many entries as yvals, since it is
            // indexed by j.
            for (int j = 0; j < yvals.Count; j++)
                AddLine(chart, xvals, yvals[j], j, (yLabels == null) ? null : yLabels[j]);
            chart.Legend.Visible = (yLabels != null);
        }

        /// <summary>
        /// Adds a line in the colour of series index; label null leaves it out of the legend.
        /// </summary>
        public static void AddLine(C1Chart chart, List<double> xvals, List<double> yvals, int index, string label)
        {
            ChartDataSeries s = new ChartDataSeries();
            chart.ChartGroups.Group0.ChartData.SeriesList.Add(s);
            s.Label = (label == null) ? "" : label;
            s.LegendEntry = (label != null);
            s.SymbolStyle.Shape = SymbolShapeEnum.None;
            s.LineStyle.Thickness = 2;
            // Colours cycle after ten series: index 12 gets Green (12 % 10 = 2), and Math.Abs
            // keeps a negative index in range, so -3 gets Orange.
            s.LineStyle.Color = lineColors[Math.Abs(index) % lineColors.Length];
            // Points past the shorter list are dropped: 5 x values with 3 y values draw 3 points.
            for (int i = 0; i < Math.Min(xvals.Count, yvals.Count); i++)
            {
                s.X.Add(xvals[i]);
                s.Y.Add(yvals[i]);
            }
        }

        public static double ListMin(List<List<double>> lists)
        {
            // With no values at all the result stays double.MaxValue.
            double min = double.MaxValue;
            foreach (List<double> l in lists)
                foreach (double v in l)
                    if (v < min) min = v;
            return min;
        }

        public static double ListMax(List<List<double>> lists)
        {
            // With no values at all the result stays double.MinValue.
            double max = double.MinValue;
            foreach (List<double> l in lists)
                foreach (double v in l)
                    if (v > max) max = v;
            return max;
        }
    }
}
