// Vortex10Command: the worker process that MultiVortexCmd and the library's sensitivity testing start.
// Usage: Vortex10Command.exe "<project.xml>" " <1-based scenario numbers> [ALL] [ST] M<k>" ["QUIET"]
// Loads the project, runs the listed scenarios one after another and, for an ST run, writes
// <outpath><name>_Done.<k> at the end, which the library's caller waits for.
using System;
using System.Collections.Generic;
using System.IO;
using vortex10lib;

namespace Vortex10Command
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0) return;
            bool st = false, all = false, quiet = false;
            string k = "";
            List<int> scenarios = new List<int>();
            for (int a = 1; a < args.Length; a++)
                foreach (string s in args[a].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int n;
                    string u = s.ToUpper();
                    if (int.TryParse(s, out n)) scenarios.Add(n);
                    else if (u == "ST") st = true;
                    else if (u == "ALL") all = true;
                    else if (u == "QUIET") quiet = true;
                    else if (u.StartsWith("M")) k = s.Substring(1);
                }

            v10Project vpj = null;
            try
            {
                vpj = new v10Project(args[0], false);
                vpj.rtGraphs = false;
                if (quiet) vpj.quietRuns = true;
                foreach (int i in scenarios)
                {
                    if (i < 1 || i > vpj.nscenes)
                    {
                        Console.Error.WriteLine("Scenario " + i + ": could not be run, the project has " + vpj.nscenes + " scenario(s)");
                        continue;
                    }
                    try
                    {
                        if (st) { vpj.scenes[i - 1].ST = true; vpj.scenes[i - 1].STAllOutput = all; }
                        if (!vpj.runScenario(i - 1, true)) Console.Error.WriteLine("Scenario " + i + ": " + vpj.v10Error);
                    }
                    catch (Exception e) { Console.Error.WriteLine("Scenario " + i + ": " + e.Message); }
                }
            }
            catch (Exception e) { Console.Error.WriteLine(e.Message); }
            finally
            {
                if (st && vpj != null) File.WriteAllText(vpj.outpath + vpj.name + "_Done." + k, "Done");
            }
        }
    }
}
