/*
 * Each test gets a project from MakeProject, runs scenario 0 through Run and reads the output
 * files. SumRows parses the project's .sum file into rows of trimmed fields, and OutText reads the
 * scenario's .det or .out text. Column positions used in the .sum rows: 1 runs, 2 population name,
 * 6 PE, 7 N-extant, 9 N-all, 15 median TE, 16 mean TE, 18 the first global state. Every run starts
 * from the same small setup of 5 runs, 10 years, N 300 and K 600 in each population, and change
 * alters it before the save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using vortex10lib;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs projects through the simulation library. Each project is made with the library itself
    /// (a new v10Project changed through its scenario, saved with SaveProject) and read back from
    /// the saved file before it runs.
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// change gets the project directory so it can write a studbook, macro or R file next to
        /// the project and refer to it by plain name. It runs after the defaults, so it can
        /// override them, as with nRuns 3.
        /// </summary>
        private static v10Project MakeProject(Action<Scenario, string> change)
        {
            string dir = Path.Combine(Path.GetTempPath(), "vlib_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "proj.xml");
            v10Project made = new v10Project(file, true);
            Scenario s = made.scenes[0];
            s.nRuns = 5;
            s.nYears = 10;
            foreach (Population p in s.pops)
            {
                p.N0func = 300.0;
                p.Kbase = "600";
            }
            change(s, dir);
            Assert.True(made.SaveProject(file), made.v10Error);
            // The run uses the reloaded project, so it sees only what the file kept. rtGraphs and
            // quietRuns are set after loading.
            v10Project prj = new v10Project(file, false);
            Assert.Equal("OK", prj.v10Error);
            prj.rtGraphs = false;
            prj.quietRuns = true;
            return prj;
        }

        private static void Run(v10Project prj, bool closeGraph)
        {
            Assert.True(prj.runScenario(0, closeGraph), prj.v10Error);
        }

        // The .sum rows of the run: population name -> columns.
        private static string[][] SumRows(v10Project prj)
        {
            // Skip(1) drops the header, and blank lines are dropped. Each remaining line is split
            // on ';' and every field is trimmed.
            return File.ReadAllLines(prj.outpath + prj.name + ".sum").Skip(1)
                .Where(l => l.Trim() != "")
                .Select(l => l.Split(';').Select(c => c.Trim()).ToArray()).ToArray();
        }

        private static string OutText(v10Project prj, string ext)
        {
            // Scenario output files are named project_scenario plus the extension.
            return File.ReadAllText(prj.outpath + prj.name + "_" + prj.scenes[0].name + ext);
        }

        [Fact]
        public void AQuietRunOfALargeStablePopulationWritesItsInputAndNoExtinction()
        {
            v10Project prj = MakeProject((s, dir) => { });
            Run(prj, true);

            string[][] rows = SumRows(prj);
            // One row for each population, then the "Meta" row for the metapopulation.
            Assert.Equal(new[] { "Population1", "Population2", "Meta" }, rows.Select(r => r[2]).ToArray());
            foreach (string[] r in rows)
            {
                Assert.Equal("5", r[1]);                      // nRuns
                Assert.Equal(0.0, double.Parse(r[6]));        // PE
                Assert.True(double.Parse(r[7]) > 100);        // N-extant
            }
            string det = OutText(prj, ".det");
            // Each line appears once for each of the two populations and never for Meta.
            Assert.Equal(2, det.Split('\n').Count(l => l.Contains("Initial population size, N = 300")));
            Assert.Equal(2, det.Split('\n').Count(l => l.Contains("Initial carrying capacity, K = 600")));
            string outp = OutText(prj, ".out");
            // Line endings are normalised so the check holds with either "\r\n" or "\n".
            Assert.Contains("Year 0\n     N[Extinct] =    0, P[E] =  0.000\n     N[Surviving] =  5, P[S] =  1.000\n     N[1st extinct] =  0, P[1st extinct] =  0.000\n     Mean size (all populations) = 300.00",
                outp.Replace("\r\n", "\n"));
        }

        [Fact]
        public void AHermaphroditicPopulationIsNotCountedExtinctForWantOfMales()
        {
            // The reproductive system is updated from the new flags and must succeed before the
            // save; ExtDef1Sex is checked after the reload.
            v10Project prj = MakeProject((s, dir) => { s.Polygamy = false; s.Hermaphroditic = true; Assert.True(s.updateReproductiveSystem()); });
            Assert.True(prj.scenes[0].ExtDef1Sex);
            Run(prj, true);

            foreach (string[] r in SumRows(prj))
                Assert.True(double.Parse(r[7]) > 100);        // N-extant, metapopulation too
        }

        [Fact]
        public void FullMortalityGivesExtinctionOneInTheFirstYearForEveryPopulation()
        {
            v10Project prj = MakeProject((s, dir) =>
            {
                foreach (Population p in s.pops)
                {
                    // A mortality of 100 at every age kills everything in year 1. PE is 1, N is 0
                    // and the median and mean time to extinction are both 1.
                    for (int i = 0; i < p.dffun.Count; i++) p.dffun[i] = 100.0;
                    for (int i = 0; i < p.dmfun.Count; i++) p.dmfun[i] = 100.0;
                }
            });
            Run(prj, true);

            foreach (string[] r in SumRows(prj))
            {
                Assert.Equal(1.0, double.Parse(r[6]));        // PE
                Assert.Equal(0.0, double.Parse(r[9]));        // N-all
                Assert.Equal("1", r[15]);                     // medianTE
                Assert.Equal(1.0, double.Parse(r[16]));       // mean TE, metapopulation too
            }
        }

        [Fact]
        public void PopulationBasedDeathsTakeTheFemalesWhereNoMaleDies()
        {
            v10Project prj = MakeProject((s, dir) =>
            {
                // Females die at 100 and males at 0, so every row, Meta included, still shows PE
                // 1.
                s.popbase = true;
                foreach (Population p in s.pops)
                {
                    for (int i = 0; i < p.dffun.Count; i++) p.dffun[i] = 100.0;
                    for (int i = 0; i < p.dmfun.Count; i++) p.dmfun[i] = 0.0;
                }
            });
            Run(prj, true);

            foreach (string[] r in SumRows(prj))
                Assert.Equal(1.0, double.Parse(r[6]));        // PE: no female is left to breed
        }

        [Fact]
        public void ARunThatIsNotQuietShowsItsProgressWindowAndLeavesItWithTheResult()
        {
            v10Project prj = MakeProject((s, dir) => { s.nRuns = 3; });
            prj.quietRuns = false;
            // closeGraph false leaves the progress window open, so the test can inspect it.
            Run(prj, false);

            // Single fails if an earlier test left a Running window open, so the window is closed
            // in finally.
            Running win = Application.OpenForms.OfType<Running>().Single();
            try
            {
                Assert.True(win.Visible);
                Assert.Equal("Running " + prj.scenes[0].name, win.Text);
                Assert.StartsWith("Finished 3 iterations", win.Controls[0].Text);
            }
            finally { win.Close(); }
            // The three rows are the two populations and Meta; they do not count the three
            // iterations.
            Assert.Equal(3, SumRows(prj).Length);
        }

        [Fact]
        public void AStudbookGivesTheStartingPopulationItsLivingAnimals()
        {
            v10Project prj = MakeProject((s, dir) =>
            {
                // IDs 1 to 12 alternate F (odd) and M (even), with age 2 + i % 4 between 2 and 5.
                // Only IDs 1 to 10 are alive; ID 3, for example, is a living female aged 5.
                string[] lines = new[] { "ID,Dam,Sire,Sex,Age,Alive" }
                    .Concat(Enumerable.Range(1, 12).Select(i => i + ",UNK,UNK," + (i % 2 == 0 ? "M" : "F") + "," + (2 + i % 4) + "," + (i <= 10 ? "1" : "0")))
                    .ToArray();
                File.WriteAllLines(Path.Combine(dir, "stud.csv"), lines);
                s.useStudbook = true;
                s.studfile = "stud.csv";
            });
            Assert.True(prj.scenes[0].useStudbook);
            Run(prj, true);

            // Splitting on "Year 0\n" leaves the text before the first Year 0 in [0]. [1] starts
            // Population1's section and [2] Population2's.
            string[] year0 = OutText(prj, ".out").Replace("\r\n", "\n").Split(new[] { "Year 0\n" }, StringSplitOptions.None);
            Assert.Contains("Mean size (all populations) = 10.00 (0.00 SE", year0[1]);   // Population1: the 10 living
            Assert.Contains("Mean size (all populations) = 0.00 (0.00 SE", year0[2]);    // Population2: none
        }

        [Fact]
        public void AMacroStepRunsEveryYear()
        {
            v10Project prj = MakeProject((s, dir) =>
            {
                // The macro declares a global and adds 1 to GS1. With the step placed before
                // Census, 10 years take GS1 from 0 to 10.
                File.WriteAllLines(Path.Combine(dir, "m.txt"), new[] { "NEW GLOBAL", "GS1 = GS1 + 1" });
                s.gstates = 1;
                // Arguments are the label, the initial value "0" and the function "=GS1", which
                // keeps the value from year to year.
                s.gsfuncs.Add(new statevar(s, "GS1", "0", "=GS1"));
                s.outGSvars = 1;
                s.macroFile = "m.txt";
                s.steps.Insert(s.steps.IndexOf(Step.Census), Step.vMacro);
            });
            Run(prj, true);

            foreach (string[] r in SumRows(prj))
                Assert.Equal(10.0, double.Parse(r[18]));      // GS1 after 10 years
        }

        [Fact]
        public void TheRInitialisationFileDefinesFunctionsForTheScenariosFormulas()
        {
            v10Project prj = MakeProject((s, dir) =>
            {
                // The R file defines startValue to return 123. GS1 starts at REVAL(startValue()),
                // and its "=GS1" function keeps it at 123.
                File.WriteAllText(Path.Combine(dir, "init.R"), "startValue <- function() 123\n");
                s.Rfile = "init.R";
                s.gstates = 1;
                s.gsfuncs.Add(new statevar(s, "GS1", "=REVAL(startValue())", "=GS1"));
                s.outGSvars = 1;
            });
            Run(prj, true);

            foreach (string[] r in SumRows(prj))
                Assert.Equal(123.0, double.Parse(r[18]));     // GS1 as R gave it
        }

        [Fact]
        public void TheMedianIsTheMiddleValue()
        {
            // The five values sorted are 1 to 5, so the middle one is 3. Four values have no
            // single middle, so 2 and 3 average to 2.5.
            Assert.Equal(3.0, stats.Median(new List<double> { 5, 1, 4, 2, 3 }));
            Assert.Equal(2.5, stats.Median(new List<double> { 4, 1, 3, 2 }));
        }

        [Fact]
        public void AProjectReadBackFromItsFileSavesTheSameFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "vlib_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            v10Project made = new v10Project(Path.Combine(dir, "a.xml"), true);
            made.scenes[0].nYears = 25;
            made.scenes[0].nRuns = 7;
            made.scenes[0].pops[1].name = "Second";
            Assert.True(made.SaveProject(Path.Combine(dir, "a.xml")), made.v10Error);
            v10Project prj = new v10Project(Path.Combine(dir, "a.xml"), false);
            // Writing the reloaded project to a second file and comparing the text checks that
            // reading loses nothing that saving writes.
            Assert.True(prj.SaveProject(Path.Combine(dir, "b.xml")), prj.v10Error);
            Assert.Equal(File.ReadAllText(Path.Combine(dir, "a.xml")), File.ReadAllText(Path.Combine(dir, "b.xml")));
        }
    }
}
