using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace MultiVortexCmd
{
    class MVcmd
    {
        /// <summary>
        /// Vortex MultiCore invokation handler
        /// </summary>
        static void Main(string[] args)
        {
            if (args.Length != 0)
            {
                char[] charSeparators = new char[] { ' ', ',' };
                int Cores = 0, iRun, nQty = 0, iTmp = 0;
                List<int> Scenarios = new List<int>();
                string sIn = args[0];

                // A number that fails to parse in the list lands in the catch, so nothing is
                // launched.
                try
                {
                    if (args.Length > 1)
                    {
                        foreach (string s in args[1].Split(charSeparators, StringSplitOptions.RemoveEmptyEntries))
                        {
                            if (s.ToUpper().StartsWith("M"))
							{
                                // A bare "M" leaves the count at zero, which falls back to half
                                // the processor count below.
                                if (s.Length > 1) Cores = Convert.ToInt32(s.Substring(1));
								else Cores = 0;
							}
							else
							if (s.ToUpper().StartsWith("N"))
							{
								if (s.Length > 1) nQty = Convert.ToInt32(s.Substring(1));
							}

							else Scenarios.Add(Convert.ToInt32(s));
                        }
                    }

					if (nQty > 0)
					{
						// N adds zero-based indices, so N3 ends up running scenarios 1, 2 and 3
						// after the +1 below; these are added after any listed numbers.
						for (int i=0; i < nQty; i++) Scenarios.Add(i);
					}

					if (Cores == 0) Cores = Math.Max(1, Environment.ProcessorCount / 2); // set to half of total cores if not specified

                    if (Cores > Scenarios.Count) Cores = Scenarios.Count; // limit to number of scenarios
                    iTmp = 0; // rotating counter for assignment of artificers to scenarios
                    string[] sArt = new string[Cores]; // each artificer gets commandline to run assigned scenario...
                    for (int i = 0; i < Cores; i++) // initialize each artificer commandline with the target workspace file
                        sArt[i] = "\"" + sIn + "\" \"";

                    for (int i = 0; i < Scenarios.Count; i++) // assign each artificer an individual scenario to run
                    {
                        // Scenarios are dealt round-robin and written one-based, so five scenarios
                        // on two workers give the first " 1 3 5" and the second " 2 4".
                        sArt[iTmp] += " " + (Scenarios[i] + 1);
                        iTmp++;
                        if (iTmp >= Cores) iTmp = 0;
                    }

                    for (int i = 0; i < Cores; i++)
                    {
                        // Each worker gets its own one-based M tag inside the same quoted argument
                        // as its scenario list.
                        sArt[i] += " M" + (i + 1) + "\" \"QUIET\"";
                    }

					// The tool is looked for in the same folder as this launcher.
					string sExePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "Vortex10Command.exe");

                    for (iRun = 0; iRun < Cores; iRun++) // start each of the artificers in it's own OS level process...
					{
						Process.Start(sExePath, sArt[iRun]);
						// Launches are spaced three seconds apart rather than started all at once.
						Thread.Sleep(3000);
					}
                }
                catch
                {
                    MessageBox.Show("Error running Vortex scenarios", "MultiVortexCmd error");
                }
            }
            else
            {
                MessageBox.Show("No input file specified.", "Vortex Command Line Error");
            }
        }
    }
}
