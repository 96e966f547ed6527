/*
 * Tests the "ST" analysis, run either through the STsetup dialog or directly through runSTs, and
 * the frmSTgraphs form that plots it. MakeST saves a project with the analysis and reopens it from
 * the file, so each test works on the project as loaded. Results are checked in the .stsum summary
 * or in the form's chart and grid controls, found by name. Two tests overwrite the .stsum rows
 * with known numbers after the run, so the graph's binning and axis limits are tested on values
 * chosen in the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using Vortex10;
using vortex10lib;
using Xunit;

namespace Tests
{
    public class STTests
    {
        // A saved, reopened project (two populations, 3 iterations of 5 years) with a factorial analysis "ST" of one variable over 1, 2 and 3.
        static v10Project MakeST(int cpus, bool singleFactor = false)
        {
            // A fresh folder per call keeps the tests' output files apart.
            string dir = Path.Combine(Path.GetTempPath(), "st_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "Proj.xml");
            v10Project vpj = new v10Project(file, true);
            vpj.name = "Proj";
            vpj.scenes[0].nRuns = 3;
            vpj.scenes[0].nYears = 5;
            STscenario st = new STscenario(vpj, vpj.scenes[0], "ST");
            st.Sampled = false;
            st.addSTvar("Test var", null, null, 2, 1, 3, 1, new List<double>());
            // The second variable runs over 4 and 5; with SingleFactor each run varies one
            // variable at a time.
            if (singleFactor) { st.SingleFactor = true; st.addSTvar("Second var", null, null, 4, 4, 5, 1, new List<double>()); }
            // On failure, the library's error text becomes the assertion message.
            Assert.True(vpj.SaveProject(file), vpj.v10Error);
            vpj = new v10Project(file, false);
            vpj.quietRuns = true;
            // CPUs is set on the reloaded project's analysis, after the save, so it applies to
            // this run only.
            vpj.STs[0].CPUs = cpus;
            return vpj;
        }

        static T Find<T>(Form f, string name) where T : Control
        {
            // searchAllChildren is true, so controls inside nested containers are found; a missing
            // name throws on [0] and fails the test.
            return (T)f.Controls.Find(name, true)[0];
        }

        static void CloseForms()
        {
            // The open forms are copied to a list first, because closing a form removes it from
            // Application.OpenForms while the loop runs.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Close();
        }

        [Fact]
        public void STsetupRunsTheAnalysisOnTwoWorkersIntoItsStsum()
        {
            v10Project vpj = MakeST(2);
            using (STsetup dlg = new STsetup(vpj, null))
                Assert.True(dlg.RunST());
            CloseForms();
            // Skip(1) drops the header line. Fields are separated by ';', with the scenario name
            // in column 0 and the population in column 2. Only Meta rows are kept, sorted by name.
            List<string[]> meta = File.ReadAllLines(vpj.outpath + "Proj_ST.stsum").Skip(1).Select(l => l.Split(';'))
                .Where(s => s[2].Trim() == "Meta").OrderBy(s => s[0].Trim()).ToList();
            Assert.Equal(new[] { "ST(1)", "ST(2)", "ST(3)" }, meta.Select(s => s[0].Trim()));
            // The last field holds the variable's level, so each of the three scenarios ran with
            // its own value: 1, 2 and 3.
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, meta.Select(s => Convert.ToDouble(s.Last())));
            Assert.Single(vpj.STs[0].STbase.gsfuncs);
            Assert.Equal(2, vpj.nscenes);
        }

        [Fact]
        public void STgraphsDrawsOneSpiderLinePerVariableAndOneYearLinePerCheckedRun()
        {
            v10Project vpj = MakeST(1);
            Assert.True(vpj.STs[0].runSTs(false, false));
            using (frmSTgraphs g = new frmSTgraphs(vpj, null))
            {
                g.Show();
                // This is the chart's live series list, so later assertions see the series redrawn
                // after each selection change.
                ChartDataSeriesCollection lines = Find<C1Chart>(g, "chartTG").ChartGroups.Group0.ChartData.SeriesList;
                // With plot index 3, the single variable gives one series with a point for each of
                // its 3 levels.
                Find<ComboBox>(g, "cboTG_PlotMaster").SelectedIndex = 3;
                Assert.Single(lines);
                Assert.Equal(3, lines[0].X.Length);
                // Back on plot 0, each run is checked and selected in turn. That gives one series
                // per run, 3 in all, each with 6 points for the 5-year runs.
                Find<ComboBox>(g, "cboTG_PlotMaster").SelectedIndex = 0;
                CheckedListBox runs = Find<CheckedListBox>(g, "chklistTGScenes");
                for (int i = 0; i < runs.Items.Count; i++)
                {
                    runs.SetItemChecked(i, true);
                    runs.SelectedIndex = i;
                }
                Assert.Equal(3, lines.Count);
                Assert.Equal(6, lines[0].X.Length);
            }
        }

        // Single factor over two variables, 1..3 then 4..5, on two populations: the runs' rows are binned by their run numbers.
        [Fact]
        public void TheSingleFactorSpiderPlotBinsEachRunUnderItsOwnVariable()
        {
            v10Project vpj = MakeST(1, true);
            Assert.True(vpj.STs[0].runSTs(false, false));
            string stsum = vpj.outpath + "Proj_ST.stsum";
            // The header is kept from the real file; all result rows are replaced.
            List<string> lines = new List<string> { File.ReadLines(stsum).First() };
            for (int k = 1; k <= 5; k++)
                foreach (string pop in new[] { "Pop1", "Pop2", "Meta" })
                    lines.Add("ST(" + k + ");3;" + pop + ";0;0;0;0;0;0;" + 100 * k + ";0;0;0;0;0;0;0;0;" + (k < 4 ? k : 2) + ";" + (k < 4 ? 4 : k));
            File.WriteAllLines(stsum, lines);
            using (frmSTgraphs g = new frmSTgraphs(vpj, null))
            {
                g.Show();
                Find<ComboBox>(g, "cboTG_PlotMaster").SelectedIndex = 3;
                C1FlexGrid grid = Find<C1FlexGrid>(g, "fgTG");
                // Row 2 of the grid holds the first variable's three runs with values 100, 200 and
                // 300. Row 3 holds the second variable's runs with 400 and 500. Each cell pairs a
                // position with the value.
                Assert.Equal(new object[] { "0.000; 100.000", "50.000; 200.000", "100.000; 300.000", "50.000; 400.000", "100.000; 500.000" },
                    new[] { grid[2, 1], grid[2, 2], grid[2, 3], grid[3, 1], grid[3, 2] });
            }
        }

        // N-all falls from 200 at the first level to 100 at the last, and no base row was run: the Y axis must hold the whole bar.
        [Fact]
        public void AMinMaxBarOfAFallingResultStaysInsideTheYAxis()
        {
            v10Project vpj = MakeST(1);
            Assert.True(vpj.STs[0].runSTs(false, false));
            string stsum = vpj.outpath + "Proj_ST.stsum";
            List<string> lines = new List<string> { File.ReadLines(stsum).First() };
            for (int k = 1; k <= 3; k++)
                lines.Add("ST(" + k + ");3;Meta;0;0;0;0;0;0;" + (250 - 50 * k) + ";0;0;0;0;0;0;0;0;" + k);
            File.WriteAllLines(stsum, lines);
            using (frmSTgraphs g = new frmSTgraphs(vpj, null))
            {
                g.Show();
                // Plot index 8 is the one drawing the min-max bar in Group1.
                Find<ComboBox>(g, "cboTG_PlotMaster").SelectedIndex = 8;
                C1Chart chart = Find<C1Chart>(g, "chartTG");
                ChartDataSeries bar = chart.ChartGroups.Group1.ChartData.SeriesList[0];
                // The bar runs from the first level's 200 down to the last level's 100.
                Assert.Equal(new object[] { 200.0, 100.0 }, new[] { bar.Y[0], bar.Y1[0] });
                // The axis must reach below 100 and above 200, with no more than 50 of margin on
                // either side.
                Assert.InRange(chart.ChartArea.AxisY.Min, 50, 100);
                Assert.InRange(chart.ChartArea.AxisY.Max, 200, 250);
            }
        }
    }
}
