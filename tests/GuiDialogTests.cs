/*
 * Drives the program's dialogs the way a user would. Each test opens a dialog with ShowDialog, and
 * because that call blocks until the dialog closes, a Shown handler fills its controls and clicks
 * its buttons from inside the modal loop. The results are checked afterwards through DialogResult
 * and the values the dialog exposes. Tests that write the recent-projects or registration lists
 * under ApplicationData first read the old contents, then restore them or delete the file in a
 * finally block. NewProject gives each call a fresh temporary directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using vortex10lib;
using Vortex10;
using Xunit;

namespace Tests
{
    public class GuiDialogTests
    {
        static T Find<T>(Form f, string name) where T : Control
        {
            // Searches nested controls too and takes the first match; a missing name throws rather
            // than returning null.
            return (T)f.Controls.Find(name, true)[0];
        }

        static v10Project NewProject(int scenes)
        {
            string dir = Path.Combine(Path.GetTempPath(), "GuiDialogTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            v10Project vpj = new v10Project(Path.Combine(dir, "T.xml"), true);
            // The new project starts with one scenario, and copyScenario is asked for scenes-1
            // copies of it; the run dialog test relies on three scenarios.
            if (scenes > 1) vpj.copyScenario(vpj.scenes[0], scenes - 1);
            return vpj;
        }

        [Fact]
        public void GetValueRefusesAnOutOfRangeValueAndTakesAGoodOne()
        {
            // The bounds are 1 and 100, so 101 must be refused with a message about integers and 7
            // must be accepted.
            frmGetValue dlg = new frmGetValue("Number of Copies", "How many copies?", "1", "int", "1", "100");
            DialogResult afterBad = DialogResult.Abort;
            string error = null;
            dlg.Shown += delegate
            {
                Find<TextBox>(dlg, "txtValue").Text = "101";
                Find<Button>(dlg, "btnOK").PerformClick();
                // None here shows that the first click left the dialog open; only the second,
                // valid click ends ShowDialog with OK.
                afterBad = dlg.DialogResult;
                error = Find<Label>(dlg, "lblError").Text;
                Find<TextBox>(dlg, "txtValue").Text = "7";
                Find<Button>(dlg, "btnOK").PerformClick();
            };
            Assert.Equal(DialogResult.OK, dlg.ShowDialog());
            Assert.Equal(DialogResult.None, afterBad);
            Assert.Contains("integer", error);
            Assert.Equal("7", dlg.GetValue);
        }

        [Fact]
        public void TheStartDialogAfterAMonthAsksForTheVersionAndShowsTheUpdateLink()
        {
            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:18765/");
            // The listener on the loopback port answers one request with the version string
            // 99.0.0, and the finally block stops it even if the assertion fails.
            server.Start();
            server.BeginGetContext(ar =>
            {
                HttpListenerContext c = server.EndGetContext(ar);
                byte[] reply = Encoding.ASCII.GetBytes("99.0.0");
                c.Response.OutputStream.Write(reply, 0, reply.Length);
                c.Response.Close();
            }, null);
            try
            {
                using (frmStart f = new frmStart(31))
                {
                    f.Show();
                    Assert.True(Find<LinkLabel>(f, "lnkUpdates").Visible);
                }
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void RecentProjectsAreKeptNewestFirstAndOpened()
        {
            string listFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Vortex10", "RecentProjects.txt");
            // The current list is kept so the finally block can restore it; if there was none, the
            // file written here is deleted instead.
            string saved = File.Exists(listFile) ? File.ReadAllText(listFile) : null;
            try
            {
                frmRecentProjects.UpdateFileList("A", "/data/A.xml");
                frmRecentProjects.UpdateFileList("B", "/data/B.xml");
                // Adding A again moves it to the front instead of adding a second entry, so the
                // list reads A then B, each as name - path.
                List<string> list = frmRecentProjects.UpdateFileList("A", "/data/A.xml");
                Assert.Equal("A - /data/A.xml", list[0]);
                Assert.Equal("B - /data/B.xml", list[1]);
                Assert.Equal(1, list.FindAll(s => s.EndsWith("/data/A.xml")).Count);

                frmRecentProjects dlg = new frmRecentProjects();
                dlg.Shown += delegate
                {
                    // Index 1 is B's entry, since the newest entry comes first.
                    Find<ListBox>(dlg, "lstFiles").SelectedIndex = 1;
                    Find<Button>(dlg, "btnOK").PerformClick();
                };
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
                Assert.Equal("/data/B.xml", dlg.ProjectFile);
            }
            finally
            {
                if (saved == null) File.Delete(listFile); else File.WriteAllText(listFile, saved);
            }
        }

        [Fact]
        public void ARegistrationSavedIsShownAgain()
        {
            string regFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Vortex10", "Registration.txt");
            // Kept for restoring, in the same way as the recent-projects list.
            string saved = File.Exists(regFile) ? File.ReadAllText(regFile) : null;
            try
            {
                frmRegistration dlg = new frmRegistration();
                dlg.Shown += delegate
                {
                    List<TextBox> boxes = new List<TextBox>();
                    // The text boxes are taken in the order of dlg.Controls and the first three
                    // get a name, an organization and an address; AcceptButton is clicked as Enter
                    // would click it.
                    foreach (Control c in dlg.Controls) if (c is TextBox) boxes.Add((TextBox)c);
                    boxes[0].Text = "Ann Owl"; boxes[1].Text = "Zoo"; boxes[2].Text = "ann@zoo.test";
                    ((Button)dlg.AcceptButton).PerformClick();
                };
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
                List<string> shown = new List<string>();
                // A fresh dialog loads what the first one saved, so its boxes must hold the same
                // three texts in the same order.
                foreach (Control c in new frmRegistration().Controls) if (c is TextBox) shown.Add(c.Text);
                Assert.Equal(new[] { "Ann Owl", "Zoo", "ann@zoo.test" }, shown);
            }
            finally
            {
                if (saved == null) File.Delete(regFile); else File.WriteAllText(regFile, saved);
            }
        }

        [Fact]
        public void RunScenariosGivesTheTickedScenariosAndThePauseMode()
        {
            v10Project vpj = NewProject(3);
            frmRunScenarios dlg = new frmRunScenarios(vpj);
            dlg.Shown += delegate
            {
                // Unticking the second of three scenarios leaves indices 0 and 2 in IncludeScenes,
                // and the third entry of cboStep gives Stepwise 2.
                Find<CheckedListBox>(dlg, "chkScenes").SetItemChecked(1, false);
                Find<ComboBox>(dlg, "cboStep").SelectedIndex = 2;
                Find<Button>(dlg, "btnOK").PerformClick();
            };
            Assert.Equal(DialogResult.OK, dlg.ShowDialog());
            Assert.Equal(new List<int> { 0, 2 }, dlg.IncludeScenes);
            Assert.Equal(2, dlg.Stepwise);
        }

        [Fact]
        public void ReorderMovesTheScenarioInTheProject()
        {
            v10Project vpj = NewProject(2);
            string first = vpj.scenes[0].name;
            frmReorderScenarios dlg = new frmReorderScenarios(vpj);
            dlg.Shown += delegate
            {
                // Moving the first scenario down must change both scenes and scenarioNames; the
                // dialog is closed without OK.
                Find<Button>(dlg, "btnDown").PerformClick();
                dlg.Close();
            };
            dlg.ShowDialog();
            Assert.Equal(first, vpj.scenes[1].name);
            Assert.Equal(first, vpj.scenarioNames[1]);
        }

        [Fact]
        public void FunctionEditorTestsTheFormulaWithTheScenario()
        {
            v10Project vpj = NewProject(1);
            V10FunctionEditor.V10FunctionEditForm dlg = new V10FunctionEditor.V10FunctionEditForm();
            // The formula is loaded without a leading =, and the scenario given here is what Test
            // evaluates it against.
            dlg.loadFunEditor("N*2", vpj.scenes[0], true);
            string good = null, bad = null;
            dlg.Shown += delegate
            {
                Find<Button>(dlg, "btnTest").PerformClick();
                good = Find<Label>(dlg, "lblResult").Text;
                // An unclosed parenthesis must be reported as a formula that cannot be evaluated.
                Find<TextBox>(dlg, "txtFunc").Text = "N*(2";
                Find<Button>(dlg, "btnTest").PerformClick();
                bad = Find<Label>(dlg, "lblResult").Text;
                Find<TextBox>(dlg, "txtFunc").Text = "=N*3";
                Find<Button>(dlg, "btnOK").PerformClick();
            };
            Assert.Equal(DialogResult.OK, dlg.ShowDialog());
            Assert.Contains("valid", good);
            Assert.Contains("cannot be evaluated", bad);
            // The text typed with a leading = comes back in sfunc without it.
            Assert.Equal("N*3", dlg.sfunc);
        }
    }
}
