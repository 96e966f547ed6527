/*
 * Starts the command-line workers as separate processes, and runs repeatScenario on two CPUs, then
 * checks the files they leave in the project's output folder. MakeProject, also used by
 * PluginTests, saves a fresh project in its own temp folder. WaitFor polls a condition, and Text
 * reads a file a worker may not have written yet or may still hold open, giving "" in that case.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using vortex10lib;
using Xunit;

namespace Tests
{
    public class WorkerTests
    {
        static string Bin { get { return Path.GetDirectoryName(typeof(WorkerTests).Assembly.Location); } }

        // A project saved through the library: 'scenarios' scenarios of 'runs' iterations over 'years' years.
        internal static string MakeProject(int scenarios, int runs, int years)
        {
            string dir = Path.Combine(Path.GetTempPath(), "vw_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "Proj.xml");
            v10Project vpj = new v10Project(file, true);
            vpj.name = "Proj";
            vpj.quietRuns = true;
            vpj.rtGraphs = false;
            while (vpj.nscenes < scenarios) vpj.addScenario("Sc" + (vpj.nscenes + 1));
            foreach (Scenario sc in vpj.scenes) { sc.nRuns = runs; sc.nYears = years; }
            Assert.True(vpj.SaveProject(file), vpj.v10Error);
            return file;
        }

        static bool WaitFor(Func<bool> done, int seconds)
        {
            // The condition is tried seconds*2 times, 500 ms apart, then once more after the last
            // sleep; 180 seconds gives 360 tries plus the final one.
            for (int i = 0; i < seconds * 2; i++) { if (done()) return true; Thread.Sleep(500); }
            return done();
        }

        static string Text(string file)
        {
            // A read that fails (missing file or one still being written) counts as not ready yet.
            try { return File.ReadAllText(file); } catch { return ""; }
        }

        [Fact]
        public void MultiVortexCmdRunsBothScenariosInWorkers()
        {
            string file = MakeProject(2, 3, 5);
            v10Project vpj = new v10Project(file, false);
            string sum = vpj.outpath + "Proj.sum";
            // The project path and the second argument are each passed in double quotes, so paths
            // with spaces stay one argument.
            Process p = Process.Start(Path.Combine(Bin, "MultiVortexCmd.exe"), "\"" + file + "\" \"0,1 M2\"");
            Assert.True(p.WaitForExit(60000));
            // The process may exit before its results land. Each scenario must then have its .dat
            // file and a line in Proj.sum starting with its name padded to 12 characters and ';'.
            // The summary's text is the failure message.
            Assert.True(WaitFor(() => vpj.scenes.All(s => File.Exists(vpj.outpath + "Proj_" + s.name + ".dat")
                && Text(sum).Contains(s.name.PadLeft(12) + ";")), 180), Text(sum));
        }

        [Fact]
        public void RepeatScenarioOnTwoCpusFindsTheWorkersResults()
        {
            string file = MakeProject(1, 2, 5);
            v10Project vpj = new v10Project(file, false);
            string name = vpj.scenes[0].name;
            // Running on a task lets a hang fail through the one-minute wait instead of blocking
            // the test run.
            Task<bool> run = Task.Run(() => vpj.repeatScenario(0, 2, 2));
            Assert.True(run.Wait(TimeSpan.FromMinutes(1)), "no _Done files came");
            Assert.True(run.Result, vpj.v10Error);
            Assert.True(File.Exists(vpj.outpath + "Proj_" + name + "(1).stdat"));
            Assert.True(File.Exists(vpj.outpath + "Proj_" + name + "(2).stdat"));
            // No _Done marker may be left behind, and the project must still have its single
            // scenario.
            Assert.Empty(Directory.GetFiles(vpj.outpath, "*_Done.*"));
            Assert.Equal(1, vpj.nscenes);
        }

        [Fact]
        public void AWorkerGivenNoSuchScenarioStillWritesItsDoneMarker()
        {
            string file = MakeProject(1, 2, 5);
            string done = Path.Combine(Path.GetDirectoryName(file), "VOutput", "Proj_Done.3");
            // Standard error is redirected so the message can be read. ReadToEnd comes before
            // WaitForExit, so a full pipe cannot stall the child.
            Process p = Process.Start(new ProcessStartInfo(Path.Combine(Bin, "Vortex10Command.exe"), "\"" + file + "\" \" 7 ST M3\"") { UseShellExecute = false, RedirectStandardError = true });
            Assert.Contains("Scenario 7: could not be run", p.StandardError.ReadToEnd());
            Assert.True(p.WaitForExit(120000));
            // The project has only one scenario, yet the marker numbered after M3 must still be
            // written.
            Assert.True(File.Exists(done));
        }
    }
}
