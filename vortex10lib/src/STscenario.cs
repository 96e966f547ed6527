/*
 * Sets up and runs sensitivity tests: each test variable becomes a global-state function on a
 * dedicated base scenario. Runs either repeat that scenario with sampled values, or copy it once
 * per factorial combination, single-factor value or Latin Hypercube draw. The constructor finds or
 * creates the base scenario and registers the test with the project, addSTvar is called once per
 * variable, and runSTs then dispatches on the Sampled, LHS and SingleFactor flags. setSTvals turns
 * each variable's range or list into the value lists in SVvals that the copying methods read.
 * saveSTs builds the same scenario sets in a separate project file instead of running them.
 */
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;

namespace vortex10lib
{
	public class STscenario
	{
		/// <summary>
		/// Settings of one test variable; a non-empty Vals takes precedence over the min, max and
		/// increment range.
		/// </summary>
		public struct STvar
		{
			public string description;
			public string GSlabel;
			public double baseVal;
			public double minVal;
			public double maxVal;
			public double incr;
			public List<double> Vals;
		}

		/// <summary>
		/// Carries the test variables as gsfuncs and is the template every test copy is taken from.
		/// </summary>
		public Scenario STbase;

		public string STname = "SensitivityTest";
		/// <summary>
		/// Mode flags are checked in this order: Sampled first, then LHS, then SingleFactor, with
		/// full factorial as the fallback.
		/// </summary>
		public bool Sampled = true;
		public int nSamples = 10;
		/// <summary>
		/// runSTs resets this to nSamples, and factorial and single-factor runs overwrite it with
		/// the number of scenarios they actually made.
		/// </summary>
		public int nSampled = 10;
		public bool LHS = false;
		public bool SingleFactor = false;
		/// <summary>
		/// Above 1, runs are split across that many external processes; below 2, each scenario runs
		/// in this process.
		/// </summary>
		public int CPUs;

		v10Project vpj;
		/// <summary>
		/// Taken from the base scenario; it seeds the formulas built by addSTvar and drives the LHS
		/// draws.
		/// </summary>
		System.Random aRand;

		public List<STvar> STvars = new List<STvar>();
		/// <summary>
		/// One entry per test variable, in STvars order; an entry is null when the variable has
		/// neither a list nor a nonzero increment.
		/// </summary>
		public List<List<double>> SVvals;
		int nVars { get { return STvars.Count; } }


		/// <summary>
		/// A null or empty name keeps the default. An existing scenario of that name is reused;
		/// otherwise one is made from the template and appended. The project's STs list is created
		/// on first use.
		/// </summary>
		public STscenario(v10Project vproject, Scenario template, string name)
		{
			vpj = vproject;
			if (name != null && name != "")
				STname = name;
			STbase = vpj.getScene(STname);
			if (STbase == null)
			{
				STbase = new Scenario(vpj, STname, template);
				vpj.scenes.Add(STbase);
			}
			STbase.ST = true;
			aRand = STbase.newRand;
			if (vpj.STs == null)
				vpj.STs = new List<STscenario>();
			vpj.STs.Add(this);
		}
		/// <summary>
		/// The ST mark is cleared before removal, so if the project refuses to remove the scenario,
		/// false is returned with the test still registered but unmarked.
		/// </summary>
		public bool removeST()
		{
			STbase.ST = false;
			if (!vpj.removeScenario(STbase))
				return false;
			if (vpj.STs != null)
				vpj.STs.Remove(this);
			return true;
		}

		/// <summary>
		/// popbase is restored to its prior value and STAllOutput is cleared afterwards. The result
		/// is always true, whatever the chosen method returns.
		/// </summary>
		public bool runSTs(bool runPB, bool allOutput)
		{
			bool pb = STbase.popbase;
			if (runPB)
				STbase.popbase = true;
			STbase.STAllOutput = allOutput;
			nSampled = nSamples;
			if (Sampled)
				vpj.repeatScenario(STbase, nSamples, CPUs);
			else
				if (LHS)
					LHS_ST();
				else
					if (SingleFactor)
						SingleFactorST();
					else
						factorialST();
			STbase.popbase = pb;
			STbase.STAllOutput = false;
			return true;
		}

		public bool saveSTs()
		{
			try
			{
				// For example, proj.xml becomes projSTs.xml.
				string ASpath = vpj.vprojfilename.Replace(".xml", "STs.xml");
				v10Project vST = new v10Project(ASpath, true);
				vpj.copySpecialOptions(vST);
				vST.copyScenario(STbase, STbase.name);
				// After the base copy is added, the scenario at index 0 is removed, and the
				// sampled branch then copies whatever is at index 0.
				vST.removeScenario(0);
				vST.rtGraphs = false;
				// Sampled tests need no value lists: each copy is identical and named base(j), and
				// the seeds in addSTvar's formulas include SCENE.
				if (Sampled)
				{
					for (int j = 1; j <= nSamples; j++)
					{
						string scene = STbase.name + "(" + j + ")";
						int scx = vST.copyScenario(0, scene);
						if (scx < 0)
						{
							MessageBox.Show("Error saving STanalysis " + STname + " scenarios as a separate project");
							return false;
						}
						vST.scenes[scx].ST = true;
					}
				}
				else
					if (LHS)
					{
						if (!makeLHS_ST(vST))
						{
							MessageBox.Show("Error saving STanalysis " + STname + " scenarios as a separate project");
							return false;
						}
					}
					else
						if (SingleFactor)
						{
							if (!makeSingleFactorSTscenes(vST))
							{
								MessageBox.Show("Error saving STanalysis " + STname + " scenarios as a separate project");
								return false;
							}
						}
						else
							if (!makefactorialST(vST))
							{
								MessageBox.Show("Error saving STanalysis " + STname + " scenarios as a separate project");
								return false;
							}
				vST.SaveProject(ASpath);
				MessageBox.Show("Scenarios for STanalysis " + STname + " have been saved in project file: " + ASpath);
			}
			catch
			{
				MessageBox.Show("Error saving STanalysis " + STname + " scenarios as a separate project");
				return false;
			}
			return true;
		}


		// Add a sensitivity test variable with range of values between minVal and maxVal incrementing by increment
		public int addSTvar(string descr, double baseval, double minval, double maxval)
		{
			return addSTvar(descr, baseval, minval, maxval, 0, null);
		}
		public int addSTvar(string descr, double baseval, double minval, double maxval, double increment)
		{
			return addSTvar(descr, baseval, minval, maxval, increment, null);
		}
		// Add a sensitivity test variable with values from a list
		public int addSTvar(string descr, double baseval, List<double> vlist)
		{
			return addSTvar(descr, baseval, 0, 0, 0, vlist);
		}
		public int addSTvar(string descr, double baseval, double minval, double maxval, double increment, List<double> vlist)
		{
			return addSTvar(descr, null, null, baseval, minval, maxval, increment, vlist);
		}
		/// <summary>
		/// rs is a per-variable offset in 0..999 added to 123*SCENE, so variables draw differently
		/// within one scenario. Default labels follow current counts: with two variables and four
		/// gsfuncs, the new ones are SV3 and GS5. Returns the new variable count.
		/// </summary>
		public int addSTvar(string descr, string svlabel, string gssyn, double baseval, double minval, double maxval, double increment, List<double> vlist)
		{
			int rs = aRand.Next(1000);
			STvar stv = new STvar();
			if (svlabel == null)
				svlabel = "SV" + (nVars + 1);
			int ngs = 1 + STbase.gsfuncs.Count;
			if (gssyn == null)
				gssyn = "GS" + ngs;
			stv.GSlabel = gssyn;
			stv.description = descr;
			stv.baseVal = baseval;
			stv.minVal = minval;
			stv.maxVal = maxval;
			stv.incr = increment;
			stv.Vals = vlist;

			string state;
			// Factorial and LHS tests store only the base value because their copies get InitState
			// set directly. Sampled and single-factor tests get a formula that gives the base
			// value when ST is 0 and a draw otherwise.
			if (!Sampled && !SingleFactor)
				state = baseval.ToString();
			else
			{
				if (vlist != null && vlist.Count > 0)
				{
					state = "=ST*(SCHOOSE((" + rs + "+123*SCENE)";
					for (int i = 0; i < vlist.Count; i++)
						state += (";" + vlist[i]);
					state += "))+((ST=0)*" + baseval + ")";
				}
				else
					if (increment > 0)
					{
						state = "=ST*(SCHOOSE((" + rs + "+123*SCENE)";
						// The 1e-8 guards against a quotient just under a whole number: min 0, max
						// 0.3 and increment 0.1 give 2.9999999999999996, which becomes 3. So nv is
						// 4, giving 0, 0.1, 0.2 and 0.3.
						int nv = 1 + (int)(0.00000001 + (maxval - minval) / increment);
						double v = minval;
						for (int j = 0; j < nv; j++, v += increment)
							state += (";" + v.ToString("F10").TrimEnd(new char[] { '0' }));
						state += "))+((ST=0)*" + baseval + ")";
					}
					else
					{
						// With no list and no positive increment, the value is drawn uniformly
						// between min and max.
						state = "=ST*(SUNIFORM(" + minval + ";" + maxval + ";(" + rs + "+123*SCENE)))";
						state += "+((ST=0)*" + baseval + ")";
					}
			}
			// Test variables occupy consecutive gsfunc slots in the order added, which the run
			// methods rely on through k0.
			statevar gsfunc = new statevar(STbase, svlabel, state, "=" + gssyn);
			STbase.gsfuncs.Add(gsfunc);
			STbase.gstates = ngs;
			STvars.Add(stv);
			return nVars;
		}

		/// <summary>
		/// New scenarios are appended from index bscx and removed again at the end. Real-time
		/// graphs are off during the runs and restored on success.
		/// </summary>
		public bool factorialST()
		{
			int bscx = vpj.nscenes;
			int nPCs = CPUs;
			bool ongraphs = vpj.rtGraphs;
			vpj.rtGraphs = false;
			// Every variable needs a value list here; one with neither a list nor an increment
			// makes setSTvals return false and aborts the test.
			if (!setSTvals(false))
				return false;
			// scale holds mixed-radix place values, with the last variable varying fastest. Counts
			// 3 and 2 give scale {2, 1} and ns 6, and k 5 maps to indices 5/2%3 = 2 and 5%2 = 1.
			int[] scale = new int[nVars];
			int ns = 1;
			for (int j = nVars - 1; j >= 0; j--)
			{
				if (SVvals[j] == null || SVvals[j].Count < 1)
					return false;
				scale[j] = ns;
				ns *= SVvals[j].Count;
			}
			// k0 is the gsfunc index of the first test variable, parsed from a label of the form
			// GSn, so GS5 gives 4. A label without digits after its first two characters makes the
			// parse throw.
			int k0 = System.Convert.ToInt32(STvars[0].GSlabel.Substring(2)) - 1;
			for (int k = 0; k < ns; k++)
			{
				string scene = STname + "(" + (k + 1) + ")";
				int scx = vpj.copyScenario(STbase, scene);
				if (scx < 0)
					return false;
				Scenario stsc = vpj.scenes[scx];
				for (int i = 0; i < nVars; i++)
				{
					int ii = k;
					if (k > 0)
					{
						ii = k / scale[i];
						ii %= SVvals[i].Count;
					}
					stsc.gsfuncs[k0 + i].InitState = SVvals[i][ii];
				}
				stsc.checkUndocOptions();
				// With one CPU, each copy is processed and run at once; otherwise copies are only
				// built here and run by the external processes below.
				if (nPCs < 2)
				{
					stsc.processScenario();
					if (!stsc.runScenario(true))
						return false;
				}
			}
			if (nPCs > 1)
			{
				// The project, including the new copies, is saved to a run file that the external
				// processes read.
				string runfile = vpj.vpath + "/" + vpj.name + "_STrunfile.xml";
				vpj.SaveXMLProject(runfile);
				int nRuns = vpj.nscenes - bscx;
				if (nPCs > nRuns)
					nPCs = nRuns;
				int ix = 0;
				string[] cmds = new string[nPCs];
				for (int n = 0; n < nPCs; n++)
					cmds[n] = "\"" + runfile + "\" \"";
				// Scenario numbers are dealt round-robin: with bscx 2, five runs and two
				// processes, the first process gets 3 5 7 and the second 4 6.
				for (int n = 1; n <= nRuns; n++)
				{
					cmds[ix] += (" " + (bscx + n));
					ix++;
					if (ix >= nPCs)
						ix = 0;
				}
				string apath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Vortex10Command.exe");
				for (int n = 0; n < nPCs; n++)
				{
					if (STbase.STAllOutput)
						cmds[n] += " ALL";
					// Each command's second quoted argument ends with ST and a process tag M1, M2
					// and so on; launches are spaced two seconds apart.
					cmds[n] += (" ST M" + (n + 1) + "\"");
					Process.Start(apath, cmds[n]);
					Thread.Sleep(2000);
				}
				// Process n is expected to create outpath + name + _Done.n. This thread polls
				// every five seconds until every such file exists, then pauses three seconds
				// before deleting them and the run file.
				string[] donepaths = new string[nPCs];
				for (int n = 0; n < nPCs; n++)
					donepaths[n] = vpj.outpath + vpj.name + "_Done." + (n + 1);
				for (int n = 0; n < nPCs; n++)
				{
					while (!File.Exists(donepaths[n]))
						Thread.Sleep(5000);
				}
				Thread.Sleep(3000);
				File.Delete(runfile);
				for (int n = 0; n < nPCs; n++)
					File.Delete(donepaths[n]);
			}
			nSampled = ns;
			// Removal runs from the last scene down to index bscx, so lower indices stay valid
			// while later ones go.
			for (int apx = vpj.nscenes; apx > bscx; apx--)
				if (!vpj.removeScenario(apx - 1))
					return false;
			vpj.rtGraphs = ongraphs;
			if (!vpj.quietRuns)
				MessageBox.Show("Finished with ST runs!", "Vortex10 simulations");
			return true;
		}

		/// <summary>
		/// Builds the same factorial set as factorialST inside vST without running anything; any
		/// exception yields false.
		/// </summary>
		bool makefactorialST(v10Project vST)
		{
			try
			{
				if (!setSTvals(false))
					return false;
				int[] scale = new int[nVars];
				int ns = 1;
				for (int j = nVars - 1; j >= 0; j--)
				{
					if (SVvals[j] == null || SVvals[j].Count < 1)
						return false;
					scale[j] = ns;
					ns *= SVvals[j].Count;
				}
				int k0 = System.Convert.ToInt32(STvars[0].GSlabel.Substring(2)) - 1;
				for (int k = 0; k < ns; k++)
				{
					string scene = STname + "(" + (k + 1) + ")";
					int scx = vST.copyScenario(STbase, scene);
					if (scx < 0)
						return false;
					Scenario stsc = vST.scenes[scx];
					for (int i = 0; i < nVars; i++)
					{
						int ii = k;
						if (k > 0)
						{
							ii = k / scale[i];
							ii %= SVvals[i].Count;
						}
						stsc.gsfuncs[k0 + i].InitState = SVvals[i][ii];
					}
				}
			}
			catch { return false; }
			return true;
		}

		/// <summary>
		/// Varies one variable at a time, with all others at their base values; per-factor copies
		/// are taken from a rebuilt (Base) scene.
		/// </summary>
		public bool SingleFactorST()
		{
			int bscx = vpj.nscenes;
			int nPCs = CPUs;
			bool ongraphs = vpj.rtGraphs;
			vpj.rtGraphs = false;
			// The result is ignored here: a variable without a list gets a null entry and takes
			// the sampling branch below.
			setSTvals(false);
			int k0 = System.Convert.ToInt32(STvars[0].GSlabel.Substring(2)) - 1;
			int nfacs = 0;
			Scenario stsc;
			string scene = STname + "(Base)";
			vpj.removeScenario(scene);
			// Reread after removing any old (Base) scene, so the new Base sits at index bscx and
			// is removed with the other copies at the end.
			bscx = vpj.nscenes;
			int scx = vpj.copyScenario(STbase, scene);
			if (scx < 0)
				return false;
			stsc = vpj.scenes[scx];
			for (int i = 0; i < nVars; i++)
			{
				// Variable i takes the base scenario's value and every other variable is reset to
				// its baseVal, overwriting the previous pass.
				for (int j = 0; j < nVars; j++)
					if (j == i)
						stsc.gsfuncs[k0 + j].InitState = STbase.gsfuncs[k0 + j].InitState;
					else
						stsc.gsfuncs[k0 + j].InitState = STvars[j].baseVal;
				// Without a value list, nSamples identical copies are made and their values come
				// from the formula built by addSTvar.
				if (SVvals[i] == null || SVvals[i].Count < 1)
					for (int k = 0; k < nSamples; k++)
					{
						nfacs++;
						scene = STname + "(" + nfacs + ")";
						scx = vpj.copyScenario(stsc, scene);
						if (scx < 0)
							return false;
						Scenario fsc = vpj.scenes[scx];
						fsc.checkUndocOptions();
						if (nPCs < 2)
						{
							fsc.processScenario();
							if (!fsc.runScenario(true))
								return false;
						}
					}
				else
					for (int k = 0; k < SVvals[i].Count; k++)
					{
						nfacs++;
						scene = STname + "(" + nfacs + ")";
						scx = vpj.copyScenario(stsc, scene);
						if (scx < 0)
							return false;
						Scenario fsc = vpj.scenes[scx];
						fsc.checkUndocOptions();
						fsc.gsfuncs[k0 + i].InitState = SVvals[i][k];
						if (nPCs < 2)
						{
							fsc.processScenario();
							if (!fsc.runScenario(true))
								return false;
						}
					}
			}
			if (nPCs > 1)
			{
				string runfile = vpj.vpath + "/" + vpj.name + "_STrunfile.xml";
				vpj.SaveXMLProject(runfile);
				if (nPCs > nfacs)
					nPCs = nfacs;
				int ix = 0;
				string[] cmds = new string[nPCs];
				for (int n = 0; n < nPCs; n++)
					cmds[n] = "\"" + runfile + "\" \"";
				for (int n = 1; n <= nfacs; n++)
				{
					// The extra 1 skips the Base scene: with bscx 4, factor scenes are numbered
					// from 6.
					cmds[ix] += (" " + (bscx + +1 + n));
					ix++;
					if (ix >= nPCs)
						ix = 0;
				}
				string apath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Vortex10Command.exe");
				for (int n = 0; n < nPCs; n++)
				{
					if (STbase.STAllOutput)
						cmds[n] += " ALL";
					cmds[n] += (" ST M" + (n + 1) + "\"");
					Process.Start(apath, cmds[n]);
					Thread.Sleep(2000);
				}
				string[] donepaths = new string[nPCs];
				for (int n = 0; n < nPCs; n++)
					donepaths[n] = vpj.outpath + vpj.name + "_Done." + (n + 1);
				for (int n = 0; n < nPCs; n++)
				{
					while (!File.Exists(donepaths[n]))
						Thread.Sleep(5000);
				}
				Thread.Sleep(3000);
				File.Delete(runfile);
				for (int n = 0; n < nPCs; n++)
					File.Delete(donepaths[n]);
			}
			nSampled = nfacs;
			for (int apx = vpj.nscenes; apx > bscx; apx--)
				if (!vpj.removeScenario(apx - 1))
					return false;
			vpj.rtGraphs = ongraphs;
			if (!vpj.quietRuns)
				MessageBox.Show("Finished with ST runs!", "Vortex10 simulations");
			return true;
		}


		/// <summary>
		/// Unlike the run, a fresh (Base) copy is added for each variable, and the other variables'
		/// values are set on it before the factor copies are taken.
		/// </summary>
		bool makeSingleFactorSTscenes(v10Project vST)
		{
			try
			{
				setSTvals(false);
				int k0 = System.Convert.ToInt32(STvars[0].GSlabel.Substring(2)) - 1;
				int nfacs = 0;
				for (int i = 0; i < nVars; i++)
				{
					string scene = STname + "(Base)";
					int scx = vST.copyScenario(STbase, scene);
					if (scx < 0)
						return false;
					Scenario stsc = vST.scenes[scx];
					for (int j = 0; j < nVars; j++)
					{
						if (j != i)
							stsc.gsfuncs[k0 + j].InitState = STvars[j].baseVal;
					}
					//NB: if there is no list of values for factor i, random samples are used, as in multivariate sampling
					if (SVvals[i] == null || SVvals[i].Count < 1)
						for (int k = 0; k < nSamples; k++)
						{
							nfacs++;
							scene = STname + "(" + nfacs + ")";
							scx = vST.copyScenario(stsc, scene);
							if (scx < 0)
								return false;
						}
					else
						for (int k = 0; k < SVvals[i].Count; k++)
						{
							nfacs++;
							scene = STname + "(" + nfacs + ")";
							scx = vST.copyScenario(stsc, scene);
							if (scx < 0)
								return false;
							Scenario fsc = vST.scenes[scx];
							fsc.gsfuncs[k0 + i].InitState = SVvals[i][k];
						}
				}
			}
			catch { return false; }
			return true;
		}

		// Latin Hypercube Sampling
		double takedbl(List<double> dlist)
		{
			// Repeated calls sample the list without replacement; callers check for an empty list
			// first.
			int ri = aRand.Next(dlist.Count);
			double d = dlist[ri];
			dlist.RemoveAt(ri);
			return d;
		}
		/// <summary>
		/// Each of nSamples scenarios takes one value per variable, without replacement, so each
		/// list is shuffled independently and paired across variables. A list shorter than nSamples
		/// runs out and stops the test.
		/// </summary>
		public bool LHS_ST()
		{
			int bscx = vpj.nscenes;
			int nPCs = CPUs;
			bool ongraphs = vpj.rtGraphs;
			vpj.rtGraphs = false;
			if (!setSTvals(true))
				return false;
			if (SVvals.Count != nVars)
			{
				MessageBox.Show("Wrong number of arrays for LHS. ST cannot run.", "Vortex10 ST error");
				vpj.rtGraphs = ongraphs;
				return false;
			}
			int k0 = System.Convert.ToInt32(STvars[0].GSlabel.Substring(2)) - 1;
			for (int k = 0; k < nSamples; k++)
			{
				string scene = STname + "(" + (k + 1) + ")";
				int scx = vpj.copyScenario(STbase, scene);
				if (scx < 0)
					return false;
				Scenario lhsc = vpj.scenes[scx];
				for (int i = 0; i < nVars; i++)
				{
					if (SVvals[i] == null || SVvals[i].Count < 1)
					{
						MessageBox.Show("Array for LHS is of the wrong length. ST will terminate.", "Vortex10 ST error");
						// Scenes added so far are removed before the error return.
						for (int j = vpj.nscenes; j > bscx; j--)
							if (!vpj.removeScenario(j - 1))
								return false;
						return false;
					}
					double d = takedbl(SVvals[i]);
					lhsc.gsfuncs[k0 + i].InitState = d;
				}
				lhsc.checkUndocOptions();
				if (nPCs < 2)
				{
					lhsc.processScenario();
					if (!lhsc.runScenario(true))
						return false;
				}
			}
			if (nPCs > 1)
			{
				string runfile = vpj.vpath + "/" + vpj.name + "_STrunfile.xml";
				vpj.SaveXMLProject(runfile);
				int nRuns = vpj.nscenes - bscx;
				if (nPCs > nRuns)
					nPCs = nRuns;
				int ix = 0;
				string[] cmds = new string[nPCs];
				for (int n = 0; n < nPCs; n++)
					cmds[n] = "\"" + runfile + "\" \"";
				for (int n = 1; n <= nRuns; n++)
				{
					cmds[ix] += (" " + (bscx + n));
					ix++;
					if (ix >= nPCs)
						ix = 0;
				}
				string apath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Vortex10Command.exe");
				for (int n = 0; n < nPCs; n++)
				{
					if (STbase.STAllOutput)
						cmds[n] += " ALL";
					cmds[n] += (" ST M" + (n + 1) + "\"");
					Process.Start(apath, cmds[n]);
					Thread.Sleep(2000);
				}
				string[] donepaths = new string[nPCs];
				for (int n = 0; n < nPCs; n++)
					donepaths[n] = vpj.outpath + vpj.name + "_Done." + (n + 1);
				for (int n = 0; n < nPCs; n++)
				{
					while (!File.Exists(donepaths[n]))
						Thread.Sleep(5000);
				}
				Thread.Sleep(3000);
				File.Delete(runfile);
				for (int n = 0; n < nPCs; n++)
					File.Delete(donepaths[n]);
			}
			// nSampled keeps the value set by runSTs.
			vpj.rtGraphs = ongraphs;
			for (int j = vpj.nscenes; j > bscx; j--)
				if (!vpj.removeScenario(j - 1))
					return false;
			if (!vpj.quietRuns)
				MessageBox.Show("Finished with ST runs!", "Vortex10 simulations");
			return true;
		}

		/// <summary>
		/// Draws from the same SVvals lists, so a fresh setSTvals call comes first to refill them.
		/// </summary>
		bool makeLHS_ST(v10Project vST)
		{
			try
			{
				if (!setSTvals(true))
					return false;
				if (SVvals.Count != nVars)
				{
					MessageBox.Show("Wrong number of arrays for LHS. ST cannot be run.", "Vortex10 ST error");
					return false;
				}
				int k0 = System.Convert.ToInt32(STvars[0].GSlabel.Substring(2)) - 1;
				for (int k = 0; k < nSamples; k++)
				{
					string scene = STname + "(" + (k + 1) + ")";
					int scx = vST.copyScenario(STbase, scene);
					if (scx < 0)
						return false;
					Scenario lhsc = vST.scenes[scx];
					for (int i = 0; i < nVars; i++)
					{
						if (SVvals[i] == null || SVvals[i].Count < 1)
						{
							MessageBox.Show("Array for LHS is of the wrong length. ST will not be saved.", "Vortex10 ST error");
							return false;
						}
						double d = takedbl(SVvals[i]);
						lhsc.gsfuncs[k0 + i].InitState = d;
					}
				}
			}
			catch { return false; }
			return true;
		}

		// all lists must be the same length for Latin Hypercube runs
		public bool setSTvals(bool isLHS)
		{
			// Rebuilt on every call, so lists consumed by an earlier LHS draw are refilled.
			SVvals = new List<List<double>>();
			bool rv = true;
			for (int i = 0; i < nVars; i++)
			{
				STvar stv = STvars[i];
				List<double> svals;
				// An explicit value list is used when given (copied, since LHS draws remove
				// values); otherwise the list is built from the range.
				if (stv.Vals != null && stv.Vals.Count > 0)
					svals = new List<double>(stv.Vals);
				else
				{
					if (stv.incr == 0)
					{
						// The null keeps positions aligned with STvars. The false result stops
						// factorial and LHS callers; single-factor callers ignore it.
						SVvals.Add(null);
						rv = false;
						continue;
					}
					else
					{
						svals = new List<double>();
						// Same count rule as addSTvar: min 1, max 2 and increment 0.5 give 3
						// values, namely 1, 1.5 and 2.
						int n = 1 + (int)(0.00000001 + (stv.maxVal - stv.minVal) / stv.incr);
						double x = stv.minVal;
						for (int j = 0; j < n; j++)
						{
							svals.Add(x);
							x += stv.incr;
						}
					}
				}
				SVvals.Add(svals);
			}
			return rv;
		}

	} // END of class STscenario
} // END of namespace vortex10lib
