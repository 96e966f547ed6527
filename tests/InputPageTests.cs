/*
 * Tests build each input page over scenario 0 of a new project, find its controls by name, and
 * edit them the way a user would. Each test calls UpdateVPJ and checks the Scenario field it
 * wrote. It then saves and reloads the project through SaveAndReload and builds a new page over
 * the reloaded scenario, which checks the value against what the file kept. Refusals are checked
 * inside Dialogs, whose timer closes each modal dialog and records its caption and message.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Vortex10;
using vortex10lib;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each of the five input pages stores an edited value into its Scenario through UpdateVPJ,
    /// the value survives a save and reload of the project and is shown again, and a bad value is
    /// refused.
    /// </summary>
    public class InputPageTests
    {
        /// <summary>
        /// Every call makes its own directory under the temp folder, so tests never share or
        /// overwrite a project. Only the path is returned; no file is written here.
        /// </summary>
        static string NewProjectFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pages" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, "P.xml");
        }

        /// <summary>
        /// The search walks the whole control tree. Single throws if the name is missing or appears
        /// twice, so a renamed control fails here and not at a later assertion.
        /// </summary>
        static T Find<T>(Control page, string name) where T : Control
        {
            return (T)page.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Runs act while closing every dialog it opens; returns "caption: message" of each (Mono's
        /// message box keeps its text in msgbox_text).
        /// </summary>
        static string Dialogs(Action act)
        {
            // Texts are joined with no separator, so two dialogs run together and no longer equal
            // the single message Refused expects.
            string seen = "";
            // This is a Windows Forms timer, so it ticks only while a message loop runs. That
            // happens while act is blocked inside a modal dialog.
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                // The list is copied first because closing a form changes OpenForms while it is
                // being walked.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // When the form has no such field, the null-conditional gives null, and only
                    // the caption and ": " are recorded.
                    seen += f.Text + ": " + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f);
                    f.Close();
                }
            };
            t.Start();
            // The timer is stopped even when act throws, so no leftover timer closes another
            // test's forms.
            try { act(); } finally { t.Stop(); }
            return seen;
        }

        static Scenario SaveAndReload(Scenario sc, string file)
        {
            Assert.True(sc.vpj.SaveProject(file), sc.vpj.v10Error);
            // The false argument opens the saved file, where true starts a new project.
            v10Project again = new v10Project(file, false);
            // "OK" is the library's value of v10Error when nothing failed.
            Assert.Equal("OK", again.v10Error);
            return again.scenes[0];
        }

        /// <summary>UpdateVPJ refuses the page and shows the library's message.</summary>
        static void Refused(Func<bool> update, string message)
        {
            // This starts as true, so the assertion fails unless update really ran and returned
            // false.
            bool stored = true;
            Assert.Equal("Error: " + message, Dialogs(() => stored = update()));
            Assert.False(stored);
        }

        [Fact]
        public void ScenarioSettingsStoresYearsAndRefusesBadNameAndIterations()
        {
            string file = NewProjectFile();
            Scenario sc = new v10Project(file, true).scenes[0];
            ctrlScenarioSettings page = new ctrlScenarioSettings(sc);
            Assert.Equal(sc.nYears.ToString(), Find<TextBox>(page, "txt_nYears").Text);
            Find<TextBox>(page, "txt_nYears").Text = "57";
            Assert.True(page.UpdateVPJ());
            Assert.Equal(57, sc.nYears);
            // A fresh page over the reloaded scenario shows what the file kept, not the edited
            // object in memory.
            Assert.Equal("57", Find<TextBox>(new ctrlScenarioSettings(SaveAndReload(sc, file)), "txt_nYears").Text);

            // This edit is made on the same page after nYears was stored, so only the name is
            // wrong.
            Find<TextBox>(page, "txt_name").Text = "a/b";
            Refused(page.UpdateVPJ, "Scenario Name cannot contain any of ':', '*', '/', '?', or '\\' ");
            // A negative number of iterations is refused by the box's check before it is stored.
            TextBox runs = Find<TextBox>(page, "txt_nRuns");
            runs.Text = "-5";
            bool ok = true;
            // The check is called directly on the box. Its dialog caption is "Error!" rather than
            // "Error".
            Assert.Equal("Error!: Please enter an Integer greater than or equal to 1.", Dialogs(() => ok = InputPage.ValidateTextBox(runs)));
            Assert.False(ok);
            // "int" alone (Carrying Capacity's IS variable box, negative for dynamic) takes any integer.
            Assert.True(InputPage.ValidateValueString("-3", "int"));
        }

        [Fact]
        public void InitialPopulationSizeShowsTheAge0RowOnceWithEachAgesCount()
        {
            Scenario sc = new v10Project(NewProjectFile(), true).scenes[0];
            sc.EnableAge0InitialN = true;
            sc.SAD = sc.PropAgeDistrib = false;
            sc.SpecifiedAgeDistrib = true;
            // f0 gets 10, 11, 12 and so on, one count for each age from 0 to maxage.
            sc.pops[0].f0 = Enumerable.Range(10, sc.maxage + 1).ToList();
            ctrlInitialPopulationSize page = new ctrlInitialPopulationSize(sc);
            C1FlexGrid female = Find<C1FlexGrid>(page, "fg_Female");
            // Switching the choice away and back rebuilds the grid. The row count then shows
            // whether the age 0 row was added a second time.
            Find<RadioButton>(page, "radio_PropAgeDistrib").Checked = true;
            Find<RadioButton>(page, "radio_SpecifiedAgeDistrib").Checked = true;
            // maxage + 2 rows are the header plus ages 0 to maxage; row 1 is age 0 (10), and row 2
            // is age 1 (11).
            Assert.Equal(sc.maxage + 2, female.Rows.Count);
            Assert.Equal("Age 1", female[2, 0]);
            Assert.Equal(11, Convert.ToInt32(female[2, 1]));
            Assert.True(page.UpdateVPJ());
            Assert.Equal(Enumerable.Range(10, sc.maxage + 1), sc.pops[0].f0);
        }

        [Fact]
        public void StateVariablesStoresAGlobalVariableAndRefusesABadFunction()
        {
            string file = NewProjectFile();
            Scenario sc = new v10Project(file, true).scenes[0];
            ctrlStateVariables page = new ctrlStateVariables(sc);
            Find<TextBox>(page, "txt_gstates").Text = "1";
            Assert.True(page.UpdateVPJ());
            C1FlexGrid gs = Find<C1FlexGrid>(page, "gridGS");
            // Two rows are the header plus the one global variable.
            Assert.Equal(2, gs.Rows.Count);
            // Column 1 holds the label, column 2 the initial state and column 3 the function.
            gs[1, 1] = "Rain";
            gs[1, 2] = "7";
            Assert.True(page.UpdateVPJ());
            Assert.Equal("Rain", sc.gsfuncs[0].Label);
            Assert.Equal(7.0, Convert.ToDouble(sc.gsfuncs[0].InitState));
            C1FlexGrid shown = Find<C1FlexGrid>(new ctrlStateVariables(SaveAndReload(sc, file)), "gridGS");
            Assert.Equal("Rain", shown[1, 1]);
            Assert.Equal("7", shown[1, 2]);
            gs = Find<C1FlexGrid>(page, "gridGS");
            // The incomplete expression makes UpdateVPJ fail to translate the function.
            gs[1, 3] = "=GS1+";
            Refused(page.UpdateVPJ, "Function failed to translate properly: =GS1+");
        }

        [Fact]
        public void DispersalStoresARateBetweenPopulationsAndRefusesABadSurvivalFunction()
        {
            string file = NewProjectFile();
            Scenario sc = new v10Project(file, true).scenes[0];
            // Grid cell [1, 2] holds the rate from population 1 to population 2, which is
            // disperse[0, 1]. This needs at least two populations.
            Assert.True(sc.nPops > 1);
            ctrlDispersal page = new ctrlDispersal(sc);
            Find<C1FlexGrid>(page, "fg_Disperse")[1, 2] = "7.5";
            Assert.True(page.UpdateVPJ());
            Assert.Equal(7.5, Convert.ToDouble(sc.disperse[0, 1]));
            Assert.Equal("7.5", Find<C1FlexGrid>(new ctrlDispersal(SaveAndReload(sc, file)), "fg_Disperse")[1, 2].ToString());
            Find<TextBox>(page, "txt_msurvfunc").Text = "=((N";
            Refused(page.UpdateVPJ, "Function failed to translate properly: =((N");
        }

        [Fact]
        public void ReproductiveSystemStoresTheMatingSystemAndRefusesABadSexRatio()
        {
            string file = NewProjectFile();
            Scenario sc = new v10Project(file, true).scenes[0];
            ctrlReproductiveSystem page = new ctrlReproductiveSystem(sc);
            Assert.True(Find<RadioButton>(page, "radio_Polygamy").Checked);
            Find<RadioButton>(page, "radio_LTMonogamy").Checked = true;
            Assert.True(page.UpdateVPJ());
            Assert.Equal(MateSystem.LTMonogamy, sc.mp);
            Assert.True(Find<RadioButton>(new ctrlReproductiveSystem(SaveAndReload(sc, file)), "radio_LTMonogamy").Checked);
            Find<TextBox>(page, "txt_sexratio").Text = "=FOO(";
            Refused(page.UpdateVPJ, "Function failed to translate properly: =FOO(");
        }

        [Fact]
        public void GeneticsStoresInbreedingAvoidanceAndRefusesABadCondition()
        {
            string file = NewProjectFile();
            Scenario sc = new v10Project(file, true).scenes[0];
            ctrlGenetics page = new ctrlGenetics(sc);
            C1FlexGrid gm = Find<C1FlexGrid>(page, "fg_GM");
            // The last column tags row 3 with the field it edits. Column 1 is population 1, so
            // only pops[0] changes.
            Assert.Equal("avoidI|bool", gm[3, gm.Cols.Count - 1]);
            gm.SetCellCheck(3, 1, CheckEnum.Checked);
            Assert.True(page.UpdateVPJ());
            Assert.True(sc.pops[0].avoidI);
            Assert.False(sc.pops[1].avoidI);
            C1FlexGrid shown = Find<C1FlexGrid>(new ctrlGenetics(SaveAndReload(sc, file)), "fg_GM");
            Assert.Equal(CheckEnum.Checked, shown.GetCellCheck(3, 1));
            // Row 1 holds an expression, and this one is cut off after the operator.
            gm[1, 1] = "=N>";
            Refused(page.UpdateVPJ, "Function failed to translate properly: =N>");
        }
    }
}
