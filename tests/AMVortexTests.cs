using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AMVortex;
using C1.Win.C1Chart;
using Xunit;

namespace Tests
{
    public class AMVortexTests
    {
        static C1Chart ChartOf(Form f)
        {
            return f.Controls.OfType<C1Chart>().Single();
        }

        static List<double> Values(ChartDataArray a)
        {
            List<double> l = new List<double>();
            for (int i = 0; i < a.Length; i++) l.Add((double)a[i]);
            return l;
        }

        // Outcome 10, bins of 2: the edges are 3, 5, ..., 19 and each bin is drawn at its centre, after a leading zero at 2.
        // 6 follows 5 in the next bin, and 10 comes after an empty bin (7, 9], so neither may be lost.
        [Fact]
        public void TheBinsCountEveryOutcomeAndTheObservedOneSitsInTheMiddleOfItsBin()
        {
            List<double> a = new List<double> { 14, 5, 6, 7, 10, 10, 11 }, b = new List<double> { 8, 9.5, 12 };
            using (OutcomeDistribGraphs f = new OutcomeDistribGraphs("N", new List<List<double>> { a, b }, 10, 2, new List<string> { "A", "B" }, 9))
            {
                ChartDataSeriesCollection s = ChartOf(f).ChartGroups.Group0.ChartData.SeriesList;
                Assert.Equal(3, s.Count);
                Assert.Equal(new List<double> { 2, 4, 6, 8, 10, 12, 14, 16, 18 }, Values(s[0].X));
                Assert.Equal(new List<double> { 0, 1, 2, 0, 3, 0, 1, 0, 0 }, Values(s[0].Y));
                Assert.Equal(new List<double> { 0, 0, 0, 1, 1, 1, 0, 0, 0 }, Values(s[1].Y));
                List<double> tx = Values(s[2].X), ty = Values(s[2].Y);
                int top = ty.IndexOf(3);
                Assert.Equal(10, tx[top]);
                Assert.Equal(3, Values(s[0].Y)[Values(s[0].X).IndexOf(tx[top])]);
            }
        }

        // With a zero among the outcomes no leading zero is added, and the first bin, centred at -1, is drawn at 0.
        [Fact]
        public void WithAZeroOutcomeTheFirstBinIsDrawnAtZero()
        {
            List<double> a = new List<double> { 4, 0, 3, 0 };
            using (OutcomeDistribGraphs f = new OutcomeDistribGraphs("N", new List<List<double>> { a }, 5, 3, new List<string> { "A" }, 9))
            {
                ChartDataSeries s = ChartOf(f).ChartGroups.Group0.ChartData.SeriesList[0];
                Assert.Equal(new List<double> { 0, 2, 5, 8, 11 }, Values(s.X));
                Assert.Equal(new List<double> { 2, 1, 1, 0, 0 }, Values(s.Y));
            }
        }
    }
}
