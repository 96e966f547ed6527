using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MMMCore;
namespace vortex10lib
{
	public partial class Scenario
	{
		// First events in each model year. Sets initial animals to the minimum age,
		// blanks pedigrees at the beginning of runs, fills all the V variables,
		// appends the initial animals to the animal list
		public bool VortexYear0(int r){
			try {
				cumNorm(); // fills the initial quants[] list
				//
				run = r;  // Fixing a bug where year zero replicates carried over pedigree
				year = 0;
				if (!popbase) {
					foreach (Population pop in pops) {
						if (pop.anims != null)
							pop.anims.Clear();  // Make sure anims is empty for the year 0 setpop
					}
					if (anims != null)
						anims.Clear();
					nID = 0;  // Next New ID
					nalleles[0] = 0;  // MT Allele
					for (int i = 1 + floci; i < nnloci; i++)  // 1+floci autosomall neutral alleles
						nalleles[i] = 0;
					for (int i = nnloci; i < lloci + nnloci; i++)  // Y- or W- allele
						nalleles[i] = 1;
					if (!readmtFreqFile)
						nalleles[lloci + nnloci] = 0;  // The first Organelle allele needs to be zero (to show up in gene diversity calc)
				}

				fill0SCvars();  // Zero out the scenario-level calculated variables
				fillSCvars();  // Set the scenario level calculated variables
				if (nPops > 1)
					metapop.metak = 0;
				// P_NUM must be 1 while the K functions are evaluated here and reset to 0
				// afterwards.
				vars[(int) Var_Name.P_NUM] = 1; // Set to one since the following code calls the k-fun (which does not
				//   get "filled" during the Calc/Census step)
				foreach (Population p in pops) {
					if (!p.fill0PopVars()) return false;
					p.k1 = GetObjVal(p.kfun);
					if (nPops > 1)
						metapop.metak += p.k1;
				}
				vars[(int) Var_Name.P_NUM] = 0;  // Revert back to zero
				if (popbase) {
					// Repeat just part of the Vortex Year 0 code for popbase... ugly
					foreach (Population pop in pops) {
						if (!pop.fill0PopVars()) return false;
						pop.N0 = (int) GetObjVal(pop.N0func);
						vars[(int) Var_Name.N] = pop.N0;
						// After V10, we want this situation to cause at least one individual "somewhere"
						if (sumAgeDist(pop) != pop.N0) {
							if (SAD) {
								if (!pop.det.iSAD(pop.N0,pop.m0,pop.f0)) return false;
							} else if (PropAgeDistrib) {
								if (!pop.distributeAges(pop.N0func)) return false;
							}
						}
						if (!pop.pb_setpop()) return false;
					}
				} else {

					// If any new animals were already created by the outside studbook, leave them there
					foreach (Population p in pops) {
						p.N0 = 0;
					}
					// Set the studbook counters at zero, then catch any new studbook entries
					if (useStudbook && studAnimals != null && studAnimals.Count > 0) {
						if (!this.resetStudbook())  // Reset all the Studbook Indices to zero
							return false;
					}					
					if (!useStudbook || studbookAppend) {
						// a0 marks where this year's new animals start, so kinships are computed
						// only for animals appended by setpop below.
						int a0 = anims.Count;
						foreach (Population pop in pops) {
							if (!pop.fill0PopVars() ) return false;

							// Total new stuff
							int newPups=0;
							newPups = (int) GetObjVal(pop.N0func);
							pop.N0 += newPups;
							vars[(int)Var_Name.N] = pop.N0;

							// After V10, we want this situation to cause at least one individual "somewhere"
							if (sumAgeDist(pop) != newPups) {
								if (SAD) {
									if (!pop.det.iSAD(newPups, pop.m0, pop.f0)) return false;
								} else if (PropAgeDistrib) {
									if (!pop.distributeAges((double)newPups)) return false;
								}
							}
							// For new pops (year 0 with initial N == 0), setpop sets up the number from inN0func
							if (!pop.setpop()) return false;
						}
						if (iflag) {
							for (int i = a0; i < anims.Count; i++) {
								if (!anims[i].calcKinships()) return false;
							}
						}
					}
				}
				ctCensus = 0;  // Start the "census" step for the first report back at zero 
				// The G-variables must be filled before any fillPopVars call, which expects them
				// to be present.
				fillGV();  // Fill the G-variables before the pops and when metapop.fillPopVars is run,
				if (nPops > 1) {
					if (!metapop.fillPopVars(false)) return false; // and the pops fill.PopVars() assume that the
				} else {
					if (!pops[0].fillPopVars(false)) return false; //  pre-reported population state variables already exist.
				}
				fillSCvars();
				for (int i = 0; i < gstates; i++) {
					if (ghistflag) {
						gsHvars[i] = new List<double>();
						gsHvars[i].Add(gsvars[i]);
					}
				}
				foreach (Population pop in pops) {
					List<int> alrsub = new List<int>();
					pop.ryN.Add(alrsub);  // For Population outputs
					pop.nbroods = 0;  // Number of Broods (between 2 and breedprob*NNB)
					pop.npairs = 0;  // Number of Pairs
					pop.nprogeny = 0;  // Number of Progeny that were created beyond the calc/census
					pop.nimmigrants = 0;
					pop.nemigrants = 0;
					pop.nharvested = 0;
					pop.nsupplemented = 0;
					pop.ntruncated = 0;
					pop.extinct = 0;
					pop.recol = 0;
					pop.N0 = pop.counts();
					if (!pop.fillPopVars(true)) return false;
					for (int i = 0; i < pstates; i++) {
						pop.psstates[i] = psvars[i];  // Keep up with the PS variables
						if (plistflag)  // Output to ctd
							ppsvars[i, pop.popIndx] = psvars[i];
						if (phistflag) {  // Keep an internal history of the PS variables
							pop.psHist[i] = new List<double>();
							pop.psHist[i].Add(psvars[i]);
						}
					}
					foreach (Animal animal in pop.anims) {
						animal.fillIndivVars();
						for (int i = 0; i < istates; i++) {
							if (ihistflag) {  // Keep an internal history of the IS variables
								animal.isHist[i] = new List<double>();
								animal.isHist[i].Add(isvars[i]);
							}
							if (i >= readivar) {  // For the case where not all the IS vars are initialized by an Ivars file
								isvars[i] = this.GetObjVal(this.isfuncs[i].InitState);
								animal.isstates[i] = isvars[i];  // (Initial Transition)
							}
						}
					}
					if (!pop.gv(0)) return false;  // Initializes gv functions in year 0 when they should have been "filled"
					// Yearly reports are produced only for the first censusRuns replicates.
					if (censusRuns > this.run) {  // Repair/generalization for run-counts with no reports
						if (!pop.yreport(0, 0)) return false;
					}
				}
				if (nPops > 1) {
					List<int> alrsub = new List<int>();
					metapop.ryN.Add(alrsub);  // For Metapopulation outputs
					metapop.extinct = 0;
					metapop.recol = 0;
					metapop.N0 = metapop.counts();
					if (!metapop.fillPopVars(true)) return false;
					if (!metapop.gv(0)) return false;  // Initializes gv functions in year 0 when they should have been "filled"
				}
			} catch {
				// Only the first error message is kept; later failures leave it unchanged.
				if (vpj.v10Error == "OK") vpj.v10Error = "Error in VortexYear0";
				return false;
			}
			return true;
		}
		// Conducts steps for all other years in the model
		public bool VortexYear() {
			return this.VortexYear(run,year);
		}
		public bool VortexYear(int r, int y) {
			try {
				run = r;
				year = y;
				foreach (Population pop in pops) {
					pop.nbroods = 0;  // Number of Broods (between 2 and breedprob*NNB)
					pop.npairs = 0;  // Number of Pairs
					pop.nprogeny = 0;  // Number of Progeny that were created beyond the calc/census
					pop.nemigrants=0;
					pop.nimmigrants = 0;
					pop.nharvested=0;
					pop.nsupplemented=0;
					pop.ntruncated=0;
				}
				fillSCvars();
				// Ensure that the EV step is completed first before anything else
				if (steps[0] != Step.EV) {
					if (!EV()) return false;
				}
				foreach (Step s in steps) {
					for (int i = 0; i < nPops; i++) {
						// Current N of each population, refreshed before every step so step
						// functions see the latest counts.
						specvars[16 + i] = pops[i].N;  // (Just counts N)
					}
					switch (s) {
					case Step.EV:
						if (!EV()) return false;
						break;
					case Step.Breed:
						if (popbase) {
							if (!pb_Breed()) return false;
						} else {
							if (!Breed()) return false;
						}
						break;
					case Step.Mortality:
						if (popbase) {
							if (!pb_Mortality()) return false;
						} else {
							if (!Mortality()) return false;
						}
						break;
					case Step.Age:
						if (popbase) {
							if (!pb_Age()) return false;
						} else {
							if (!Age()) return false;
						}
						break;
					case Step.Disperse:
						if (nPops > 1) {
							if (popbase) {
								if (!pb_Disperse()) return false;
							} else {
								if (!Disperse()) return false;
							}
						}
						break;
					case Step.Harvest:
						if (popbase) {
							if (!pb_Harvest()) return false;
						} else {
							if (!Harvest()) return false;
						}
						break;
					case Step.Supplement:
						if (translocateFlag &&  nPops > 1) {
							if (popbase) {
								if (!pb_Translocate()) return false;
							} else {
								if (!Translocate()) return false;
							}
						} else if (popbase) {
							if (!pb_Supplement()) return false;
						} else {
							if (!Supplement()) return false;
						}
						break;
					case Step.rCalc:
						if (!rCalc()) return false;
						break;
					case Step.Ktruncation:
						if (popbase) {
							if (!pb_Ktruncation()) return false;
						} else {
							if (!Ktruncation()) return false;
						}
						break;
					case Step.Census:
						if (!Census()) return false;
						break;
					case Step.Pause:
						if (okPausing >= 1) {
							if ((okPausing = this.vPause(false)) < 0)
								return false;
						}
						break;
					case Step.UpdateVars:
						if (popbase) {
							if (!pb_UpdateVars()) return false;
						} else {
							if (!UpdateVars()) return false;
						}
						break;
					case Step.ISUpdate:
						if (!popbase) if (!UpdateISVars()) return false;
						break;
					case Step.PSUpdate:
						if (!this.UpdatePSVars()) return false;
						break;
					case Step.GSUpdate:
						if (!this.UpdateGSVars()) return false;
						break;
					case Step.vMacro:
						if (!v10macros.runV10Macros()) return false;
						break;
					}
				}
			} catch {
				if (vpj.v10Error == "OK") vpj.v10Error = "Error in Vortex Year " + year;
				return false;
			}
			return true;
		}
		// After all the model years... Finalize and submit reports
		public bool LastYear() {
			try {
				// The final animal listing is written only for the first fullAnimList replicates.
				if (fullAnimList > run) {  // Repeat the final animput if last run
					finalanimput();
				}
				if (popbase) {
					pb_ireport(run);
				} else {
					ireport(run);
					if (nPops > 1) {
						if (!gdist()) return false;
					}
					if (animListFlag > run) {
						if (!animreport()) return false;
					}
					if (outGenePop) {
						gpreport();
					}
				}
			} catch {
				if (vpj.v10Error == "OK") vpj.v10Error = "Error in LastYear";
				return false;
			}
			return true;
		}
		// For normal distributions with uncorrelated populations in the EV model
		public double prandn() {
			double v1,v2,s;
			do {
				// Both coordinates are uniform on [-1, 1); points outside the unit circle are
				// redrawn by the loop below.
				v1 = 2*newRand.NextDouble()-1;
				v2 = 2*newRand.NextDouble()-1;
				s = v1*v1+v2*v2; // Calc of v1^2 an v2^2
			} while (s >= 1); // Ensures sqrt(v1^2+v2^2) < 1
			
			if (s > 0) {
				// Polar (Marsaglia) method: only the v1 half of the pair is returned and the v2
				// deviate is discarded. The s > 0 guard avoids Log(0) and division by zero when
				// both draws are exactly zero.
				s = v1*Math.Sqrt((-2*Math.Log(s))/s);
			} else {
				s=0;
			}
			return s; // Normal Distribution with mean 0 and sd 1
		}
		/// <summary>
		/// Draws Gamma(alpha) scaled by beta. The integer part is a sum of aa unit exponentials,
		/// taken as -Log of a product of uniforms. The fractional part ff adds a Beta(ff, 1-ff)
		/// times Exp(1) draw. For alpha = 2.5: two exponentials plus a Beta(0.5, 0.5)*Exp(1) term.
		/// </summary>
		private double gamma(double alpha, double beta) {
			double gamma = 0;
			int aa = (int) alpha;
			double ff = alpha - aa;
			double x = 1.0;
			for (int i = 0; i < aa; i++) {
				x *= newRand.NextDouble();
			}
			if (aa > 0) gamma = -Math.Log(x);
			// Fractions below 0.001 are dropped, so an alpha under 0.001 returns 0.
			if (ff < 0.001) return beta * gamma;
			double aa0 = ff;
			double bb0 = 1 - ff;
			double pp = 1.0;
			double qq = 1.0;
			double ada = 1.0 / aa0;
			double bdb = 1.0 / bb0;
			// Rejection loop: pp and qq start at 1.0 so the loop runs at least once, and it
			// repeats until pp + qq <= 1.
			while (pp + qq > 1.0) {
				pp = Math.Pow(newRand.NextDouble(),ada);
				qq = Math.Pow(newRand.NextDouble(),bdb);
			}
			double uu = pp/(pp+qq);
			double rr = -Math.Log(newRand.NextDouble());
			gamma = gamma + uu*rr;
			return beta * gamma;
		}
		/// <summary>
		/// Beta-distributed value with the given mean and sd. The result is clamped by mean at the
		/// ends, returns mean when sd &lt;= 0, and otherwise switches method by how vv compares
		/// with the largest variance possible, mean*(1-mean).
		/// </summary>
		public double betam(double mean, double sd) {
			if (mean <= 0.0) return 0; 
			if (mean >= 1.0) return (1);
			if (sd <= 0.0) return mean;
			double vv = sd*sd;
			double ut = mean*(1.0 - mean); // variance of uniform
			// Threshold is vv < 0.04*ut, i.e. sd < 0.2*sqrt(ut). With mean 0.5, ut = 0.25, so the
			// normal shortcut is used for sd < 0.1.
			if (vv < 0.04*ut) {
				return mean + sd*prandn(); // if sd < 0.05*sd uniform, approx normal is OK
			}
			// Near the largest possible variance the Beta is almost all mass at 0 and 1. A
			// Bernoulli draw with P(1) = mean keeps the mean.
			if (vv >= 0.99*ut) {
				// approx to extreme u shapes
				return (mean > newRand.NextDouble()) ? 1 : 0;
			}
			try { // now standard alg from Sakasegawa
				// Method-of-moments parameters: a = mean*(ut/vv - 1), b = (1-mean)*(ut/vv - 1).
				// With mean 0.5 and sd 0.2: ut = 0.25, vv = 0.04, a = b = 2.625.
				double aa = ut/vv - 1.0;
				double bb = (1.0-mean)*aa;
				aa *= mean;
				int aa0 = (int) aa;
				int bb0 = (int) bb;
				double xx = 1.0;
				double yy = 1.0;
				// When both parameters are below 1, a direct rejection draw is used. Otherwise the
				// ratio of two Gamma draws gives the Beta.
				if ((aa0 == 0) && (bb0 == 0)) {
					double ada = 1.0/aa;
					double bdb = 1.0/bb;
					while (xx + yy > 1.0) {
						xx = Math.Pow(newRand.NextDouble(), ada);
						yy = Math.Pow(newRand.NextDouble(),bdb);
					}
				} else {
					xx = gamma(aa, 1.0);
					yy = gamma(bb, 1.0);
				}
				return xx/(xx+yy);
			}
			catch {return (mean > newRand.NextDouble()) ? 1 : 0;}
		}
		// To distributed normal quantiles among Populations if they are correlated
		private void cumNorm() {
			// Values are added in +/- pairs, so the sorted table is symmetric about zero and has
			// mean exactly 0.
			int half = cumCount/2;  // Rounds down if odd
			quants = new double[cumCount];
			List<double> alst = new List<double>();
			for (int i = 0; i < half; i++) {
				double tp = prandn();
				alst.Add(tp);
				alst.Add(-tp);
			}
			alst.Sort();
			for (int i = 0; i < cumCount; i++) {
				quants[i] = alst[i];
			}
		}
		/// <summary>
		/// Maps a standard normal value to a uniform value via the rank among the sorted quants (an
		/// empirical CDF). Values beyond either end map to 0.25/n or 1 - 0.25/n, never to 0 or 1.
		/// With n = 1000 the tails give 0.00025 and 0.99975.
		/// </summary>
		private double NormToU(double norm) {
			if ((quants == null) || (quants.Length < cumCount)) {
				cumNorm();
			}
			// Negative values are searched upward from the low end, non-negative ones downward
			// from the high end, which shortens the scan on each side.
			if (norm < 0) {
				if (norm < quants[0]) {
					return 0.25/quants.Length;
				}
				for (int i = 1; i < quants.Length; i++) {
					if (norm < quants[i]) {
						return i/(double) quants.Length;
					}
				}
				return 1 - 0.25/quants.Length;
			} else {
				if (norm > quants[quants.Length-1]) {
					return 1 - 0.25 / quants.Length;
				}
				for (int i = quants.Length - 2; i > 0; i--) {
					if (norm > quants[i]) {
						return (i + 1) / (double) quants.Length;
					}
				}
				return 0.25/quants.Length;
			}
		}
		// To compute the EV model
		private bool EV() {
			try {
				double yrz = 0;
				double xlz = 0;
				double xdz = 0;
				// One shared uniform per catastrophe is drawn each year. A non-local catastrophe
				// then strikes every population whose frequency exceeds that same draw, so such
				// events coincide across populations.
				for (int i = 0; i < ncats; i++) {  // To make cat occur with same prob if local or not
					gcatz[i] = newRand.NextDouble();  // A global uniform random number for each catastrophe (to stay cor
				}                                     // related)
				if (nPops > 1 && evpopcorr > 0.0001) {
					yrz = prandn();
					// Each mix keeps unit variance: c*z1 + sqrt(1-c^2)*z2 has variance c^2 +
					// (1-c^2) = 1 for independent standard normals.
					xdz = this.EVldcorr * yrz + (prandn() * Math.Sqrt(1 - (this.EVldcorr * this.EVldcorr)));
					xlz = this.EVldcorr * yrz + (prandn() * Math.Sqrt(1 - (this.EVldcorr * this.EVldcorr)));
				}
				fillGV();
				// sqrt(evpopcorr) and sqrt(1-evpopcorr) weight the shared and local deviates so
				// that the correlation between populations equals evpopcorr while each stays
				// N(0,1).
				double corlo = Math.Sqrt(evpopcorr);
				double corhi = Math.Sqrt(1 - evpopcorr);
				foreach (Population p in pops) {
					double sz = prandn();
					p.lz1 = sz;  // lz1 is for plistflag reports
					// With one population, yrz stays 0, so the local deviate is used unmixed.
					if (nPops > 1) {  // Note: for a single population their should be no need
						p.lz1 = corlo * yrz + corhi * sz;  // for these higher-level corrections
					}
					p.lz = NormToU(p.lz1);  // lz is the correlated Uniform random variate
					p.dz1 = this.EVldcorr * sz + (prandn() * Math.Sqrt(1 - (EVldcorr * EVldcorr)));
					if (nPops > 1) {  // Note: for a single population their should be no need
						p.dz1 = corlo * xdz + corhi * p.dz1;  // for these higher-level corrections
					}
					p.dz = NormToU(p.dz1);  // Dz is the correlated second Uniform random variate
					if (!p.fillPopVars(false)) return false;
					p.k1 = GetObjVal(p.kfun);
					double std = this.GetObjVal(p.kvarfun);
					// The K deviate is correlated with the same local sz by EVldcorr, then mixed
					// with the shared xlz. K is then shifted by std*sz.
					sz = (this.EVldcorr * sz + this.prandn() * Math.Sqrt(1 - this.EVldcorr * this.EVldcorr));
					if (nPops > 1) {  // Note: for a single population their should be no need
						sz = corlo * xlz + corhi * sz;  // for these higher-level corrections
					}
					p.Kdiff = std * sz;
					p.k1 = p.k1 + p.Kdiff;
					vars[(int) Var_Name.K] = p.k1;
					for (int j = 0; j < ncats; j++) {  // Catastrophe quasi-correlation
						catastrophe cat = p.cats[j];  // The if catastrophe
						cat.lag += 1;  // Increments_lag for all cats in all pops
						// cfreqfunc is a percent per year; 0.01* turns it into a probability.
						// Local catastrophes draw privately; others use the shared gcatz[j].
						if (0.01*GetObjVal(cat.cfreqfunc) > ((cat.local) ? newRand.NextDouble() : gcatz[j])) {
							// Catastrophe Freq Option
							// Catastrophe Quasi-Independence
							cat.lag = 0;
							vars[(int) Var_Name.CAT1 + j] = 0;
						}
						// The element is copied into cat, so it is stored back to keep the lag and
						// other changes when catastrophe is a value type.
						p.cats[j] = cat;  // I suspect this line is necessary because the value
						//   from the structure will show up in the "after" function
						//   and it needs to be up to date...  p.GetObjVal used this way?
					}
				}
			} catch {
				if (vpj.v10Error == "OK") vpj.v10Error = "Error in EV";
				return false;
			}
			return true;
		}
		// Sorts a list of animals for breeders, according to the Scenario breed priority flag
		private bool sortbreed(List<Animal> alist, bool mksort) {
			try {
				if (alist.Count == 0) return true;
				if (breedPriority != 0) {  // IL-variable-based breeder priority
					// breedPriority is a one-based IS-variable index. A negative sign means the
					// state is recomputed from its transition function before ranking.
					int i0 = breedPriority;
					if (i0 < 0) {
						i0 = -i0;
					}
					foreach (Animal animal in alist) {
						if (breedPriority < 0) {
							animal.fillIndivVars();
							animal.isstates[i0 - 1] = GetObjVal(isfuncs[i0 - 1].TransState);
						}
						animal.aRand = (int) (1e7*animal.isstates[i0-1]);
					}
				} else if (mksort) {  // Mate-choice/EVH/Ognz breed priority
					if (mkwt == -1) {  // Special Mate-choice Optimzation priority sort
						foreach (Animal animal in alist) {
							animal.aRand = (int) (1e7*animal.MK);
						}
					} else {  // EVH/Ognz breed priority (Mate-choice w/int weight)
						foreach (Animal animal in alist) {
							animal.aRand = (int) (1e7*animal.MKwt);
						}
					}
				} else {  // Random breed priority (omega != 0 and Random mates)
					foreach (Animal animal in alist) {
						animal.aRand = newRand.Next();
					}
				}
				alist.Sort(new Comparison<Animal>(CompareAnims));
			} catch {
				if (vpj.v10Error == "OK") vpj.v10Error = "Error in sortbreed";
				return false;
			}
			return true;
		}
		/// <summary>
		/// Ascending by aRand. Nulls sort after all animals, and two nulls compare equal.
		/// </summary>
		private static int CompareAnims(Animal a, Animal b) {
			if (a != null && b != null) {
				if (a.aRand > b.aRand) return 1;
				if (a.aRand < b.aRand) return -1;
				return 0;
			}
			if (a == null) {
				if (b == null) return 0;
				return 1;
			}
			return -1;
		}
		public double fillDadVars(Animal mom, Animal dad) {
			double xx = -1;
			for (int i = 0; i < istates; i++) {
				// The specvars layout holds 7 slots per IS variable, starting nPops + 4 past
				// I1MALE and I1FEM.
				specvars[(int)Var_Name.I1MALE + nPops + 4 + i*7] = dad.isstates[i];
				specvars[(int)Var_Name.I1FEM +  nPops + 4 + i*7] = mom.isstates[i];
			}
			specvars[(int) Var_Name.DADID] = dad.ID;
			specvars[(int) Var_Name.MOMID] = mom.ID;
			if (xISVar > -1 && yISVar > -1) { // After this point, pop-levl IL-dependent trajectories will occur
				vars[(int) Var_Name.DISTDIFF] = Math.Sqrt((mom.isstates[xISVar] - dad.isstates[xISVar]) *
				                              (mom.isstates[xISVar] - dad.isstates[xISVar]) +
				                              (mom.isstates[yISVar] - dad.isstates[yISVar]) *
				                              (mom.isstates[yISVar] - dad.isstates[yISVar]));
			}
			// Returns -1 when kinships are not tracked. Otherwise it returns the kinship, which is
			// also stored in KINVAL.
			if (kinflag) {
				xx = vars[(int) Var_Name.KINVAL] = getKinship(mom, dad);
			}
			return (xx);
		}
    }
}
