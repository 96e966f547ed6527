/*
 * Drives the main window end to end on project files kept in fresh temporary directories. Helpers
 * build and save projects with v10Project, open frmMain and pump its messages, and call its
 * private event handlers by reflection. Answer deals with the modal dialogs an action opens by
 * using a timer that fires inside their message loops. Results are checked on the window's
 * controls, on the project it holds in VPJ and on the files it writes. Most tests end by disposing
 * the window with No given to any dialog that opens.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using Vortex10;
using vortex10lib;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main window's jobs, each through a frmMain built on a project file the way Program
    /// builds it after the start dialog.
    /// </summary>
    public class GuiTests
    {
        static string ProjectFile(string name)
        {
            // A new GUID-named directory per project keeps the tests from sharing output folders
            // such as VOutput.
            string dir = Path.Combine(Path.GetTempPath(), "gui" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name + ".xml");
        }

        /// <summary>A saved project of two scenarios (the default one and its copy), 3 iterations of 10 years.</summary>
        static string TwoScenarioProject(string name)
        {
            string file = ProjectFile(name);
            v10Project p = new v10Project(file, true);
            // Runs and years are set before copying, so the copy starts with the same values; the
            // plot test, with eleven points per series for both scenarios, relies on this.
            p.scenes[0].nRuns = 3;
            p.scenes[0].nYears = 10;
            p.copyScenario(p.scenes[0]);
            p.name = name;
            p.rtGraphs = false;
            p.quietRuns = true;
            // Saving must succeed; on failure the assertion message is v10Error.
            Assert.True(p.SaveProject(file), p.v10Error);
            return file;
        }

        static frmMain Open(string file, bool newProject)
        {
            frmMain f = new frmMain(file, newProject);
            f.Show();
            // DoEvents lets the messages queued by Show run before a test reads or sets controls.
            Application.DoEvents();
            return f;
        }

        static T Get<T>(frmMain f, string name) where T : Control
        {
            // Single fails when a name is missing or found more than once, so a test cannot act on
            // the wrong control.
            return (T)f.Controls.Find(name, true).Single();
        }

        static void Call(frmMain f, string handler)
        {
            // The handlers are private instance methods taking (sender, EventArgs), and the form
            // itself is passed as sender.
            typeof(frmMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });
        }

        /// <summary>
        /// Runs act and answers each modal dialog it opens by clicking the button with the next
        /// text of answers; returns the texts of the dialogs seen (Mono's message box keeps its
        /// text in msgbox_text).
        /// </summary>
        static string Answer(Action act, params string[] answers)
        {
            string seen = "";
            int next = 0;
            // A Windows Forms timer ticks on the UI thread, and a modal dialog's own message loop
            // keeps dispatching those ticks, so the handler runs while act is still blocked inside
            // ShowDialog or a message box.
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d.Modal).ToList())
                {
                    // Each modal form is logged by its title and, where the field exists, its
                    // message-box text; the ?. turns a missing field into nothing.
                    seen += d.Text + ": " + d.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(d) + "\n";
                    // Mnemonic ampersands are dropped so that &Yes matches Yes; once the answers
                    // run out, or no button matches, the dialog is closed instead.
                    Button b = next < answers.Length ? Descendants(d).OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == answers[next]) : null;
                    if (b == null) { d.Close(); continue; }
                    next++;
                    b.PerformClick();
                }
            };
            t.Start();
            // The timer is stopped even if act throws, so it cannot answer dialogs opened later by
            // another test.
            try { act(); } finally { t.Stop(); }
            return seen;
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control c)
        {
            // Depth-first, each parent before its children, so buttons inside a dialog's panels
            // are found too.
            foreach (Control k in c.Controls)
            {
                yield return k;
                foreach (Control d in Descendants(k)) yield return d;
            }
        }

        [Fact]
        public void ANewProjectSavedFromTheMainWindowOpensAgainWithItsValues()
        {
            string file = ProjectFile("RoundTrip");
            using (frmMain f = Open(file, true))
            {
                Get<TextBox>(f, "txt_nYears").Text = "37";
                Get<TextBox>(f, "txtProjectNotes").Text = "owls of the north";
                // Setting Text does not raise validation, so the notes handler is called directly
                // to get the notes into the project before saving.
                Call(f, "txtProjectNotes_Validated");
                Call(f, "menuFileSave_Click");
                // No is clicked on any prompt that disposing opens.
                Answer(() => f.Dispose(), "No");
            }
            Assert.True(File.Exists(file));
            // On reopening, the project's name is expected to be RoundTrip, the file's name, and
            // the years and notes are expected to be what was saved.
            using (frmMain g = Open(file, false))
            {
                Assert.Equal("RoundTrip", g.VPJ.name);
                Assert.Equal(37, g.VPJ.scenes[0].nYears);
                Assert.Equal("37", Get<TextBox>(g, "txt_nYears").Text);
                Assert.Equal("owls of the north", Get<TextBox>(g, "txtProjectNotes").Text);
                Answer(() => g.Dispose(), "No");
            }
        }

        [Fact]
        public void ARunOfTwoScenariosFillsTheScenarioSummaryGridFromTheSumFile()
        {
            string file = TwoScenarioProject("Run");
            using (frmMain f = Open(file, false))
            {
                // The only dialog expected is Run Scenarios, answered with Run and carrying no
                // message text; removing its line must leave nothing, so any further message fails
                // the test.
                Assert.Equal("", Answer(() => Call(f, "menuSimulationRun_Click"), "Run").Replace("Run Scenarios: \n", ""));
                // The summary is read from VOutput beside the project, from a file named after the
                // project.
                string[] sum = File.ReadAllLines(Path.Combine(Path.GetDirectoryName(file), "VOutput", "Run.sum"));
                // A header, then Population1, Population2 and the metapopulation of each scenario.
                Assert.Equal(7, sum.Length);
                C1FlexGrid g = Get<C1FlexGrid>(f, "fgTO_OtherScene");
                Assert.Equal(sum.Length, g.Rows.Count);
                for (int r = 0; r < sum.Length; r++)
                {
                    string[] tok = sum[r].Split(';');
                    // Each line's semicolon-separated fields, trimmed, must match that grid row's
                    // cells in order.
                    for (int c = 0; c < tok.Length; c++) Assert.Equal(tok[c].Trim(), g[r, c]);
                }
                // Rows 1 to 6 must carry only the two scenario names in their first column.
                Assert.Equal(new[] { "Default Scenario", "Default Scenario-Copy" }, Enumerable.Range(1, 6).Select(r => (string)g[r, 0]).Distinct());
                // The run must also leave the tables-and-graphs tab in the main tab control.
                Assert.Contains(Get<TabControl>(f, "tabMain").TabPages.Cast<TabPage>(), p => p.Name == "tbpTablesGraphs");
                Answer(() => f.Dispose(), "No");
            }
        }

        [Fact]
        public void ThePlotDrawsOneSeriesPerChosenScenarioForPopulationOne()
        {
            string file = TwoScenarioProject("Plot");
            v10Project p = new v10Project(file, false);
            // N0 is read before the run, and the run goes through a separate v10Project, so the
            // window opens on results already written.
            int n0 = p.scenes[0].pops[0].N0;
            Assert.True(p.runAllScenarios(), p.v10Error);
            using (frmMain f = Open(file, false))
            {
                Call(f, "btnTG_checkAll_Click");
                Call(f, "btnTG_uncheckAllPops_Click");
                Get<TextBox>(f, "txtTG_checkpops").Text = "1";
                // All scenarios are checked, then all populations are unchecked and only
                // population 1 is checked by number, which leaves one series per scenario.
                Call(f, "btnTG_checkPops_Click");
                ChartDataSeriesCollection s = Get<C1Chart>(f, "chartTG").ChartGroups.Group0.ChartData.SeriesList;
                Assert.Equal(new[] { "Default Scenario Population1", "Default Scenario-Copy Population1" }, s.Cast<ChartDataSeries>().Select(x => x.Label));
                // N at year 0 is the initial size of the population, then one point a year.
                Assert.All(s.Cast<ChartDataSeries>(), x => Assert.Equal(11, x.Y.Length));
                // The first point of each series must equal the population's N0.
                Assert.All(s.Cast<ChartDataSeries>(), x => Assert.Equal(n0, Convert.ToDouble(x.Y[0])));
                Answer(() => f.Dispose(), "No");
            }
        }

        [Fact]
        public void AScenarioIsAddedFromATemplateAndDeletedAgain()
        {
            string file = ProjectFile("Scenes");
            using (frmMain f = Open(file, true))
            {
                // tscboCurrent is private, so it is read by reflection to check the scenario list
                // shown in the toolbar.
                ToolStripComboBox current = (ToolStripComboBox)typeof(frmMain).GetField("tscboCurrent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                // Adding a scenario opens two dialogs, each answered with OK, and yields a copy of
                // the default scenario.
                Answer(() => Call(f, "tsbInputAddScenario_Click"), "OK", "OK");
                Assert.Equal(new[] { "Default Scenario", "Default Scenario-Copy" }, f.VPJ.scenes.Select(s => s.name));
                Assert.Equal(new[] { "Default Scenario", "Default Scenario-Copy" }, current.Items.Cast<string>());
                current.SelectedIndex = 0;
                // The first scenario is selected and deleted with Yes; the name box must then show
                // the one that is left.
                Answer(() => Call(f, "tsbDeleteScenario_Click"), "Yes");
                Assert.Equal(new[] { "Default Scenario-Copy" }, f.VPJ.scenes.Select(s => s.name));
                Assert.Equal(new[] { "Default Scenario-Copy" }, current.Items.Cast<string>());
                Assert.Equal("Default Scenario-Copy", Get<TextBox>(f, "txt_name").Text);
                Answer(() => f.Dispose(), "No");
            }
        }

        [Fact]
        public void ScenarioOptionsDensityDependenceAndAFormulaCriterionComeBackOnReopening()
        {
            string file = TwoScenarioProject("Options");
            using (frmMain f = Open(file, false))
            {
                // Some options are set through the window's controls and others straight on the
                // scenario's objects; saving must write both kinds.
                Get<TextBox>(f, "txt_censusRuns").Text = "3";
                Get<CheckBox>(f, "chkHoldingPen").Checked = true;
                Get<TextBox>(f, "txt_HoldingPen").Text = "5";
                Scenario s = f.VPJ.scenes[0];
                s.delayMort0 = true;
                s.pops[0].DDRepro = true;
                s.pops[0].DDP0 = "40";
                s.pops[0].DDPK = "20";
                s.pops[0].GMcriteria = "=N>20";
                Call(f, "menuFileSave_Click");
                Answer(() => f.Dispose(), "No");
            }
            // The project is reopened straight from the file, without the window.
            v10Project reopened = new v10Project(file, false);
            Assert.Equal(5, reopened.HoldingPen);
            Scenario r = reopened.scenes[0];
            Assert.Equal(3, r.censusRuns);
            Assert.True(r.delayMort0);
            Assert.True(r.pops[0].DDRepro);
            // The density values and the criterion are compared as text, the criterion with any
            // leading = removed.
            Assert.Equal(new[] { "40", "20" }, new[] { r.pops[0].DDP0.ToString(), r.pops[0].DDPK.ToString() });
            Assert.Equal("N>20", r.pops[0].GMcriteria.ToString().TrimStart('='));
        }

        [Fact]
        public void ARenamedScenarioLetsItsButtonSwitchAndKeepsItsNameAfterReorder()
        {
            string file = TwoScenarioProject("Rename");
            using (frmMain f = Open(file, false))
            {
                ToolStripComboBox current = (ToolStripComboBox)typeof(frmMain).GetField("tscboCurrent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                ToolStrip strip = (ToolStrip)typeof(frmMain).GetField("toolStripInputScenarios", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                // After renaming through txt_name, clicking the copy's toolbar button must still
                // switch the form to that scenario.
                Get<TextBox>(f, "txt_name").Text = "Owls";
                strip.Items.OfType<ToolStripButton>().Single(b => b.Text == "Default Scenario-Copy").PerformClick();
                Assert.Equal("Default Scenario-Copy", Get<TextBox>(f, "txt_name").Text);
                // With no answers given, Answer closes the reorder dialog, so the order is
                // unchanged and the renamed first scenario must still be listed as Owls.
                Answer(() => Call(f, "tsbReorderScenarios_Click"));
                Assert.Equal(new[] { "Owls", "Default Scenario-Copy" }, current.Items.Cast<string>());
                Answer(() => f.Dispose(), "No");
            }
        }

        /// <summary>Opens the deterministic results from the menu and returns their text.</summary>
        static string DetText(frmMain f)
        {
            // Uses the same timer approach as Answer, but waits for the deterministic display,
            // takes its one text box and closes it; text stays null if that form never appears.
            string text = null;
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                frmDetDisplay d = Application.OpenForms.OfType<frmDetDisplay>().FirstOrDefault();
                if (d == null) return;
                text = Descendants(d).OfType<TextBox>().Single().Text;
                d.Close();
            };
            t.Start();
            try { Call(f, "displayDeterminToolStripMenuItem_Click"); } finally { t.Stop(); }
            return text;
        }

        [Fact]
        public void TheDeterministicResultsFollowTheScenariosMortality()
        {
            using (frmMain f = Open(TwoScenarioProject("Det"), false))
            {
                string before = DetText(f);
                Assert.Contains("lambda = ", before);
                foreach (Population p in f.VPJ.scenes[0].pops)
                    for (int i = 0; i < p.dffun.Count; i++) p.dffun[i] = 60.0;
                string after = DetText(f);
                Assert.Contains("lambda = ", after);
                Assert.NotEqual(before, after);
                Answer(() => f.Dispose(), "No");
            }
        }

        [Fact]
        public void HelpOpensAtTheShownTabsTopicAndAnUnknownTopicAtTheContents()
        {
            using (frmMain f = Open(ProjectFile("Help"), true))
            {
                TabControl tabs = Get<TabControl>(f, "tabMain");
                // The report tab is selected so LaunchHelp opens that tab's topic; an unknown
                // topic name must open the contents.
                tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Name == "tbpReport");
                f.LaunchHelp();
                Vortex10Help.VortexHelp.LaunchHelp("NoSuchTopic");
                string[] shown = Application.OpenForms.OfType<Vortex10Help.VortexHelp>().Select(h => Descendants(h).OfType<TextBox>().Single().Text).ToArray();
                // The two help windows are taken in OpenForms order, the tab's topic first; the
                // contents text must not contain doubled carriage returns.
                Assert.StartsWith("PROJECT REPORT\r\n", shown[0]);
                Assert.StartsWith("CONTENTS\r\n", shown[1]);
                Assert.DoesNotContain("\r\r", shown[1]);
                // The help windows are closed from a copied list, because closing a form changes
                // OpenForms.
                foreach (Form h in Application.OpenForms.OfType<Vortex10Help.VortexHelp>().ToList()) h.Close();
                Answer(() => f.Dispose(), "No");
            }
        }

        [Fact]
        public void QuittingAsksToSaveCancelKeepsTheWindowAndYesSavesIt()
        {
            string file = ProjectFile("Quit");
            frmMain f = Open(file, true);
            Get<TextBox>(f, "txt_nYears").Text = "44";
            // Closing prompts to save; Cancel must keep the window open and write no file.
            Assert.Contains("Would you like to save the current project?", Answer(() => f.Close(), "Cancel"));
            Assert.False(f.IsDisposed);
            Assert.False(File.Exists(file));
            // Yes must save to the project's file and close the window; the 44 years are read back
            // through a new v10Project.
            Answer(() => f.Close(), "Yes");
            Assert.True(f.IsDisposed);
            Assert.Equal(44, new v10Project(file, false).scenes[0].nYears);
        }
    }
}
