/*
 * Runs one year's individual-based events for a scenario: breeding with mate choice and litter
 * creation, survival of newborns, mortality, aging, dispersal by rate or by fixed count, harvest
 * with optional translocation, and supplementation. Each event walks the pops and anims lists and
 * evaluates model expressions through GetObjVal. Before those calls, fillGV, fillPopVars,
 * fillIndivVars or fillDadVars must fill the variable tables the expressions read. The vars,
 * specvars and isvars slots also pass per-step values such as litter size or brood number into
 * later expressions. Each event returns false on failure and sets vpj.v10Error only if it still
 * reads "OK".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace vortex10lib
{
	public partial class Scenario
	{
		/// <summary>
		/// For each population, builds the list of breeding females (women) and candidate males
		/// (men). It keeps, breaks or reads mates according to the mating system, then gives each
		/// chosen female a sire, draws her brood count and litter sizes, and creates offspring that
		/// must pass diekid.
		/// </summary>
		bool Breed()
		{	
			// vnb is the brood count drawn for the current dam, r the litter size of the current
			// brood, and nislit the progeny target used when maintainK is combined with eprogeny.
			int numkid, vnb, r, nislit;
			double ps = 0;
			try
			{				
				fillGV();
				double inbc;
                foreach (Population p in pops)
                {
					// Running total of expected progeny for this population, compared with nislit
					// to stop breeding once the target is met.
					Double celit=0;
					if (!p.fillPopVars(false)) return false;
					// cumprob[l] is the summed share (litsz scaled by 1.0E-2) of litter sizes
					// 1..l-1; e.g. litsz[1]=20, litsz[2]=30 gives cumprob[2]=0.2 and
					// cumprob[3]=0.5. When the last entry is "=fn", the table is rebuilt for every
					// brood instead.
					double[] cumprob = new double[maxLitSize+1];
					if (useFullDistr && p.litsz[maxLitSize].ToString() != "=fn")
					{	for (int i=1; i < maxLitSize; i++) cumprob[i+1] = cumprob[i] + 1.0E-2*GetObjVal(p.litsz[i]);
					}					
					// sbrd stays true only when the draw falls below the GMcriteria value (or in
					// the top 1.0E-4). When false, mate caps, pairing tests, maintainK limits and
					// esize weighting are skipped for the year.
					bool sbrd = true;
					if (p.GMcriteria != null)
					{	double rd = newRand.NextDouble();
						if ((rd < 1.0-1.0E-4) && (rd >= GetObjVal(p.GMcriteria))) sbrd = false;
					}					
					List<Animal> women = new List<Animal>();
					List<Animal> men = new List<Animal>();
                    foreach (Animal a in p.anims)
                    {
                        if (!a.alive) continue;						
						if (sbrd && p.scene.mkwt != -1.0) a.esize = 1.0;
						if (a.sex == Sex.Female)
						{	if(a.age >= fba && a.age <= fmaxba)
							{	if (!a.fillIndivVars()) return false;
								// A female of breeding age joins women only when the draw exceeds
								// p.getlit(), so a larger getlit value lowers her chance.
								if (newRand.NextDouble() > p.getlit()) women.Add(a);
							}
							// This runs for every live female, not only those of breeding age.
							// Short-term systems drop last year's mates, older females are
							// released, and otherwise a mateSplit expression, evaluated after
							// fillDadVars on the current mate, breaks the pair with that
							// probability.
							if ((mp == MateSystem.Polygamy) || (mp == MateSystem.Monogamy) || (mp == MateSystem.Hermaphroditic)) a.emptyMates();
							else if (a.age > fmaxba) a.freemate();
							else if ((p.mateSplit != null) && (p.mateSplit.ToString() != "") && (a.mates[0] != null))
							{	fillDadVars (a, a.mates[0]);
								if (newRand.NextDouble() <= GetObjVal(p.mateSplit)) a.freemate();
							}
						}
					}					
					if (mp != MateSystem.Hermaphroditic)
					{	foreach (Animal a in p.anims)
						{	if (!a.alive || a.sex != Sex.Male) continue;					
							// A male is a candidate only within mba..mmaxba and, under LTMonogamy,
							// only while unpaired. Individual variables are refilled when polygfun
							// or maxnmates is an expression rather than a plain double.
							if((a.age >= mba) && (a.age <= mmaxba))
							{	if ((mp != MateSystem.LTMonogamy)||(a.mates.Count == 0))
								{	if ((p.polygfun.GetType() != typeof(double))
										|| ((p.maxnmates != null) && (p.maxnmates.GetType() != typeof(double))))
										a.fillIndivVars();						
									int mxn = 0;
									if (p.maxnmates != null) mxn = (int)GetObjVal(p.maxnmates);
									// Under LTPolygamy, a male who already holds maxnmates mates
									// is skipped.
									if ((sbrd) && (mxn > 0) && (a.mates.Count >= mxn) && (mp == MateSystem.LTPolygamy)) continue;
									// polygfun is a percentage, so a value of 40 admits the male
									// with probability 0.4.
									double polyg = 1.0E-2 * GetObjVal(p.polygfun);
									if ((polyg > 0) && (polyg > newRand.NextDouble())) men.Add(a);
								}
							}							
							// This runs for every live male: short-term systems clear his mates,
							// and long-term systems release them only past mmaxba.
							if ((mp != MateSystem.LTMonogamy) && (mp != MateSystem.LTPolygamy)) a.mates.Clear();
							else if (a.age > mmaxba) a.freemate();
						}						
					}
					// Individual state readMates-1 holds a partner's ID. Pairs are skipped when
					// the ID is not positive, not found by GetIndexByID, same-sexed (outside
					// hermaphroditism), dead, or in another population.
					if (readMates > 0)
					{	foreach (Animal a in p.anims)
						{	if (!a.alive) continue;						
							int xID = (int) a.isstates[readMates - 1];
							if (xID <= 0) continue;								
							xID = GetIndexByID(xID);							
							if (xID < 0) continue;							
							Animal an = anims[xID];
							if ((a.sex == an.sex) && (mp != MateSystem.Hermaphroditic)) continue;
							if (!an.alive || an.popn != a.popn) continue;
							if (a.sex == Sex.Female)
 							{	if(a.mates[0] != an)
								{	a.mateTenure = year;
									a.mates[0] = an;									
								}

								if ((mp == MateSystem.Monogamy) || (mp == MateSystem.LTMonogamy))   // Monogamy: a resets an's mate list
								{	an.freemate();
									an.mates.Add(a);
									men.Remove(an);
								}
								else
								{	int mxn = 0;									
									if (p.maxnmates != null)
									{	if (p.maxnmates.GetType() != typeof(double)) an.fillIndivVars();
										mxn = (int)GetObjVal(p.maxnmates);
									}
									// The female is added once, and the male leaves men when his
									// count reaches the cap (only while sbrd).
									if (!an.mates.Contains(a)) an.mates.Add(a);
									if ((sbrd) && (mxn > 0) && (an.mates.Count >= mxn)) men.Remove(an);
								}
							}
							else
							{	if ((mp == MateSystem.Monogamy) || (mp == MateSystem.LTMonogamy))   // Monogamy: a resets an's mate list
								{	a.mates.Clear();
									a.mates.Add(an);
									men.Remove(a);
								}
								else
								{	if (!a.mates.Contains(an)) a.mates.Add(an);
									int mxn = 0;									
									if (p.maxnmates != null)
									{	if (p.maxnmates.GetType() != typeof(double))a.fillIndivVars();
										mxn = (int)GetObjVal(p.maxnmates);
									}
									if ((sbrd) && (mxn > 0) && (a.mates.Count >= mxn)) men.Remove(a);
								}								
								// The female side mirrors the male's choice in slot 0, updating
								// tenure only on a change of partner.
								if (an.mates[0] != a)
								{	an.mateTenure = year;
									an.mates[0] = a;									
								}
							}
						}
					}					
					// Only the first eligible male in anims order is added, and only when
					// p.nm[mba] is positive.
					if ((men.Count == 0) && (mp != MateSystem.Hermaphroditic) && (p.nm[mba] > 0))   // If I have no mates, give me another chance
						foreach (Animal a in p.anims)                                            // This helps males in a tiny pop last longer
						{	if (!a.alive || a.sex != Sex.Male || a.age < mba || a.age > mmaxba) continue;
                            if ((mp == MateSystem.LTMonogamy) && (a.mates.Count > 0)) continue;
							int mxn = 0;
							if (p.maxnmates != null)
							{	if (p.maxnmates.GetType() != typeof(double)) a.fillIndivVars();
								mxn = (int)GetObjVal(p.maxnmates);
							}
							if ((sbrd) && (mxn > 0) && (a.mates.Count >= mxn) && (mp == MateSystem.LTPolygamy)) continue;
							men.Add(a);
							break;
						}
                    // The population is skipped when no male is available, unless mates come from
                    // state, pairs persist in long-term systems, or clones can breed without a
                    // sire.
                    if ((men.Count == 0) && (mp != MateSystem.Hermaphroditic) && (readMates <= 0)
                            && (mp != MateSystem.LTMonogamy) && (mp != MateSystem.LTPolygamy) && (!clones)) continue;					
					
					if ((breedPriority != 0) || (sbrd && p.MKpair)) // Sort these for either breedpriority or MKpair
					{	sortbreed (women, true);
						if (mp != MateSystem.Hermaphroditic) sortbreed (men, true);
					}

					numkid = women.Count;	// How many already out there
					nislit = 0;
					if (sbrd && p.maintainK)		// How many get to breed
					{	if (!p.MKpair && (breedPriority == 0) && !sortbreed (women, false)) return false;
						if (!eprogeny) numkid = Math.Min(p.paircalc(), numkid);
						else nislit = p.paircalc();
					}
					// A lone hermaphrodite whose selfing value is below 1.0E-4 produces nothing
					// unless clones can breed.
					if (mp == MateSystem.Hermaphroditic && women.Count == 1)
					{	if (p.polygfun.GetType() != typeof(double))women[0].fillIndivVars();                        
                            if (GetObjVal(p.polygfun) < 1.0E-4 && !clones) numkid = 0;
                    }                   
					for (int nwfm = 0; nwfm < numkid; nwfm++)			// Loop over females
					{	if (sbrd && p.maintainK && eprogeny && (nislit <= celit)) break;
						// With MKdynamic or negative breedPriority, the dam just used is dropped
						// and the lists are re-sorted, so every dam is women[0] of a fresh
						// ordering. numkid shrinks by one to match the shortened list.
						if ((nwfm > 0) && sbrd && (p.MKdynamic || (breedPriority < 0)))
						{	numkid--;
							nwfm = 0;
							women.RemoveAt(0);
							sortbreed (women, true);
							if (mp != MateSystem.Hermaphroditic) sortbreed (men, true);
						}
						Animal dam = women[nwfm];
						dam.fillIndivVars();
						Animal sire = null;
						bool isclone = false;
						if (clones) pclone = 1.0E-2*GetObjVal(p.clonal);
						if (clones && (newRand.NextDouble() < pclone)) isclone = true;
						else if ((mp != MateSystem.Hermaphroditic) && (dam.mates[0] != null))
						{	sire = dam.mates[0];
							if (!sire.alive || sire.popn != dam.popn) continue;
							inbc = fillDadVars (dam, sire);
							p.npairs++;
							specvars[6] = p.npairs;
						}
						else
						{	if ((men.Count == 0) && (mp != MateSystem.Hermaphroditic)) continue;
							int nt = 0;
							// Up to p.matetries candidates are tried. When the men list is
							// ordered, candidate nt is men[nt], and running out of men forces
							// failure by setting nt to matetries.
							for (; nt < p.matetries; nt++)
							{	bool accept;
								if (mp == MateSystem.Hermaphroditic)
								{	sire = dam;
									// selfrate is a percentage. With several hermaphrodites, the
									// dam outcrosses to a random other individual when the draw is
									// at or above it.
									double selfrate = 1.0E-2*GetObjVal(p.polygfun);
									if ((women.Count == 1) && (selfrate < 1.0E-4)) { nt = p.matetries; break; }
									if ((women.Count > 1) && (newRand.NextDouble() >= selfrate))
									{	do sire = women[newRand.Next(women.Count)];
										while (sire == dam);
									}
								}
								else if (!sbrd || (!p.MKpair && (breedPriority == 0))) sire = men[newRand.Next(men.Count)];
								else
								{	if (nt >= men.Count) { nt = p.matetries; break; }
									sire = men[nt];
								}
								accept = true;
								inbc = fillDadVars (dam, sire);
								// Without sbrd, the first candidate is accepted untested.
								if (!sbrd) break;
								if (p.pairflag)
								{	sire.fillIndivVars();
									// Sire and dam state values go into specvars at stride 7 (sire
									// at nPops+20+7k, dam at nPops+21+7k) with their IDs, so
									// matefunc can read both. They are rewritten after
									// dam.fillIndivVars so the pair's values remain in place.
									for (int k=0; k<istates; k++)
									{	specvars[nPops + 20 + 7*k] = sire.isstates[k];
										specvars[nPops + 21 + 7*k] = dam.isstates[k];
									}
									specvars[3] = sire.ID;
									specvars[2] = dam.ID;
									accept = newRand.NextDouble() <= GetObjVal(p.matefunc);
									dam.fillIndivVars();
									for (int k=0; k<istates; k++)
									{	specvars[nPops + 20 + 7*k] = sire.isstates[k];
										specvars[nPops + 21 + 7*k] = dam.isstates[k];
									}
									specvars[3] = sire.ID;
									specvars[2] = dam.ID;
								}
								if (p.avoidI)
								{	if (inbc < 0) inbc = getKinship (dam, sire);
									if (inbc > GetObjVal(p.avoidinbr)) accept = false;
								}
								// The 1-based attempt count is stored in the dam's state. A failed
								// search stores matetries+1.
								if (matetriesIS > 0) isvars[matetriesIS-1] = dam.isstates[matetriesIS-1] = nt + 1;
								if (accept) break;
							}
							if (nt >= p.matetries)
							{	if (matetriesIS > 0) isvars[matetriesIS-1] = dam.isstates[matetriesIS-1] = p.matetries + 1;
								continue;
							}
							// Monogamy binds both partners and removes the sire from men. Polygamy
							// adds the dam and drops the sire at the cap. Hermaphrodites are added
							// to each other's lists.
							if ((mp == MateSystem.Monogamy) || (mp == MateSystem.LTMonogamy))
							{	sire.mates.Clear();
								sire.mates.Add(dam);
								men.Remove(sire);
								dam.mates[0] = sire;
							}
							else if (mp != MateSystem.Hermaphroditic)
							{	if (!sire.mates.Contains(dam)) sire.mates.Add(dam);
								int mxn = 0;
								if (p.maxnmates != null)
								{	if (p.maxnmates.GetType() != typeof(double)) sire.fillIndivVars();
									mxn = (int)GetObjVal(p.maxnmates);
									if (p.maxnmates.GetType() != typeof(double)) dam.fillIndivVars();
								}
								if ((sbrd) && (mxn > 0) && (sire.mates.Count >= mxn)) men.Remove(sire);
								dam.mates[0] = sire;
							}
							else
							{	sire.mates.Add(dam);
								dam.mates.Add(sire);
							}
							dam.mateTenure = year;
							p.npairs++;
							specvars[6] = p.npairs;
						}
						// broods[nb] is the percentage of females with nb broods. The first
						// cumulative sum at or above rb picks vnb, for example broods [10, 60] and
						// rb=50 give vnb=1. Leftover mass, or a zero sum, gives maxBroods.
						List<double> cumbroods = new List<double>();
						double sumbroods = 0, meanlit = 0, meanbroods = 0, ewt;
						for (int nb = 0; nb < maxBroods; nb++)
						{	double pb = GetObjVal(p.broods[nb]);
							// The expected brood count, e.g. 0.1·0 + 0.6·1 + 0.3·2 = 1.2, where
							// the 0.3 remainder counts at maxBroods=2.
							if (eprogeny) meanbroods += 1.0E-2*pb*nb;
							sumbroods += pb;
							cumbroods.Add(sumbroods);
						}
						if (sumbroods == 0) vnb = maxBroods;
						else
						{	double rb = 100.0*newRand.NextDouble();
							int ib = 0;
							for (; ib < maxBroods; ib++) if (rb <= cumbroods[ib]) break;
							vnb = ib;
						}
						ewt = 0.5*mkwt;
						if (eprogeny)
						{	meanbroods += (1.0 - 1.0E-2*sumbroods)*maxBroods;
							if (useFullDistr)
							{	double pl = cumprob[2];
								meanlit = pl;
								for (int l = 2; l < maxLitSize; l++)
								{	pl = cumprob[l+1] - cumprob[l];
									meanlit += pl*l;
								}
								meanlit += maxLitSize*(1.0 - cumprob[maxLitSize]);
							}
							else meanlit = GetObjVal(p.litmeanfun);
							celit += meanbroods*meanlit;
							specvars[8] = celit;
							// With eprogeny and mkwt 0, each parent's esize weight is half the
							// dam's expected progeny instead of half of mkwt.
							if (sbrd && (mkwt == 0)) ewt = 0.5*meanbroods*meanlit;
						}
						if (sbrd && (ewt > 0))
						{	dam.esize += ewt;
							if (sire != null) sire.esize += ewt;
						}
						for (int nb = 0; nb < vnb; nb++)
						{	specvars[5] = nb + 1;
							if (useFullDistr)
							{	if (p.litsz[maxLitSize].ToString() == "=fn")
								{	cumprob = new double[maxLitSize+1];
									for (int l = 1; l < maxLitSize; l++) cumprob[l+1] = cumprob[l] + 1.0E-2*GetObjVal(p.litsz[l]);
								}
								double rl = newRand.NextDouble();
								// r ends at the largest size whose cumulative share is below rl,
								// or 1 if none. With the table above, rl=0.6 gives r=3.
								for (r = maxLitSize; r > 1; r--) if (rl > cumprob[r]) break;
							}
							else
							{	double lmean = GetObjVal(p.litmeanfun);
								double lsd = GetObjVal(p.litsdfun);
								double lsize = lmean;
								// Normal litter size clamped to [0, 2·lmean]. The fraction then
								// rounds up at random, so 2.3 gives 3 with probability 0.3. The
								// 1.0E-6 keeps values like 2.9999999 from truncating to 2.
								if (lsd > 0)
								{	lsize += prandn()*lsd;
									lsize = limitRange(lsize, 0.0, 2.0*lmean);
								}
								else if (lsize < 0) lsize = 0;
								r = (int)(lsize + 1.0E-6);
								lsize -= r;
								if ((lsize > 0) && (newRand.NextDouble() < lsize)) r++;
							}
							p.nbroods++;
							p.nprogeny += r;
							vars[19] = r;
							specvars[7] = p.nbroods;
							specvars[8] = p.nprogeny;
							inbc = -1.0;
							// Kinship is computed once per brood and shared by its offspring, and
							// only when inbreeding is tracked and the brood is not clonal.
							if ((r > 0) && iflag && !isclone) inbc = getKinship (dam, sire);
							// sexratio is a percentage of male offspring. Hermaphroditic offspring
							// are all Female.
							if (mp != MateSystem.Hermaphroditic) ps = 1.0E-2*GetObjVal(sexratio);
							for (int k = 0; k < r; k++)
							{	Sex ksex = Sex.Female;
								if (isclone)
								{	sire = null;
									inbc = dam.inb;
								}
								else if ((mp != MateSystem.Hermaphroditic) && (newRand.NextDouble() < ps)) ksex = Sex.Male;
								Animal kid = new Animal (p, sire, dam, ksex, 0, inbc);
								if (vpj.v10Error != "OK") return false;
								// When the kid survives and DepKids is set, the dam's state 0 goes
								// up by one. Age lowers it again when the kid reaches age DepKids.
								if (diekid(kid))
								{	if (DepKids != 0) dam.isstates[0]++;
									if (iflag) kid.calcKinships();
								}
							}
						}
					}
				}
			}
			catch
			{
				if(vpj.v10Error == "OK"  )vpj.v10Error = "Error in Breed";
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns true if the newborn survives. Homozygosity for a nonzero allele at loci
		/// nnloci..nloci-1 kills it outright.
		/// </summary>
		bool diekid(Animal akid)
		{
			double deathrate;
			for (int i=nnloci; i<nloci; i++)
			{	if ((akid.loci[i].mAllele == akid.loci[i].pAllele) && (akid.loci[i].mAllele != 0)) {kiddeath(akid); return false;}
			}
			// deathrate acts as a survival probability: 1 minus getvia, unless that mortality is
			// deferred to Mortality by delayMort0.
			deathrate = 1.0;
			if (!delayMort0) deathrate-=akid.Pop.getvia(akid);
			if (LEfunc != null)
			{	double LE=GetObjVal(LEfunc);
				// Inbreeding lowers survival, e.g. 0.7 · exp(-6·0.5·0.25) ≈ 0.33 for LE=6 and
				// inb=0.25.
				if ((LE != 0.0) && (akid.inb > 1.0E-4)) deathrate *= Math.Exp(-LE*0.5*akid.inb);
			}			
			// Values within 1.0E-6 of 1 skip the draw, and the kid dies when the draw is at or
			// above deathrate.
			if ((deathrate < 1.0-1.0E-6) && (newRand.NextDouble() >= deathrate)) kiddeath(akid);
			return akid.alive;
		}

		/// <summary>
		/// Drops the last entry of p.anims and of anims, so it must run right after the kid is
		/// constructed and before any other animal is added.
		/// </summary>
		bool kiddeath(Animal akid)
		{
			akid.alive = false;
			Population p = akid.Pop;
			if (fullAnimList > run) akid.animalput(pedWriter);
			
			int indx = p.anims.Count - 1;
			p.anims.RemoveAt(indx);
			indx = anims.Count - 1;
			anims.RemoveAt(indx);
			return true;
		}
		
		/// <summary>
		/// Each live animal dies with probability getvia. Age-0 animals are exempt unless
		/// delayMort0 holds, and values below 1.0E-6 skip the draw.
		/// </summary>
		bool Mortality()
		{	try
			{	fillGV();
				double via;
				foreach (Population p in pops)
				{	if (!p.fillPopVars(false)) return false;
					for (int i=0; i<p.anims.Count; i++)
					{	Animal a = p.anims[i];
						if ((a.age == 0) && !delayMort0) continue;
						if (!a.alive) continue;
						via = p.getvia(a);										
						if (via < 1.0E-6) continue;
						if (via >= 1.0)	a.death();
						else if (newRand.NextDouble() < via)	a.death();
						// A dead animal leaves p.anims, so the index steps back to avoid skipping
						// the one that moved into its slot.
						if (!a.alive) i--;
					}
				}
			}
			catch
			{	if(vpj.v10Error == "OK")vpj.v10Error = "Error in Mortality";
				return false;
			}
			return true;
		}
		
		bool Age()
		{	for (int i=0; i< anims.Count; i++)
			{	Animal a = anims[i];
				if (!a.alive) continue;
				// Animals at maxage die instead of aging.
				if (a.age >= maxage)	{a.death(); continue;}
				a.age++;
				// Undoes the dam's state-0 increment from Breed once the kid reaches the DepKids
				// age, whether DepKids is positive or negative.
				if ((DepKids == a.age) || (-DepKids == a.age)) {if (a.dam != null) a.dam.isstates[0]--;}
			}
			return true;
		}
		
		/// <summary>
		/// Each live animal within lmage..umage and of the dispersing sex (msex; Neither blocks
		/// both) may leave. cprob[nPops-1] is its total leaving probability, and rnum picks the
		/// destination. Popsize tracks sizes during the pass for saturation checks.
		/// </summary>
		public bool Disperse()
		{	try
			{	if (disperseN) return nDisperse();
				int j;
				int idest=-1;
				double rnum;
				double[] cprob= new double[nPops];
				if (dispflag || dispsurvflag) fillGV();
				List<int> Popsize = new List<int>();
				foreach (Population p in pops)
				{	if (dispflag || dispsurvflag){ p.fillPopVars(false); p.savePopVars(); }
					Popsize.Add(p.N);
				}

				for (int i=0; i<anims.Count; i++)		// Not in a Population list because males and females are different
				{	Animal a = anims[i];
					if (!a.alive) continue;
					if ((a.age < lmage) || (a.age > umage)) continue;
					if ((a.sex == Sex.Female) && ((msex == Sex.Male) || (msex == Sex.Neither))) continue;
					if ((a.sex == Sex.Male) && ((msex == Sex.Female) || (msex == Sex.Neither))) continue;
					if (dispflag || dispsurvflag) {if (idest!= a.popn) a.Pop.getPopVars();   a.fillIndivVars(); }
					// Rates are recomputed when the origin changes, or for every animal when
					// dispflag makes them individual-specific.
					if (dispflag || (idest!= a.popn))	{idest = a.popn;  cprob = getdisprates (idest);}
					if (cprob[nPops-1]==0) continue;	// No dispersal possible, skip
					rnum=newRand.NextDouble();
					if (rnum >= cprob[nPops-1]) continue;	// No dispersal, skip

                    a.Pop.nemigrants++; Popsize[idest] = Popsize[idest] - 1;

					double msf = 1.0E-2 * GetObjVal(msurvfunc);
					for (int nt = 0; nt < 10; nt++)
					{	if ((nt == 0) && (msf < 1.0))
						{	if (newRand.NextDouble() > msf) { a.death(); i--;  break; }
						}
						for (j=0; j<nPops; j++)					// Find that population and move
							if ((j != idest) && (rnum < cprob[j])) break;
						// A full destination becomes the new origin and rnum is redrawn within its
						// total rate. Death follows when it offers no onward route or after ten
						// tries.
						if (disperseSaturated && (Popsize[j] >= pops[j].k1))
						{
							if (nt == 9) { a.death(); i--;  break; }
							if (dispflag) pops[j].getPopVars();
							cprob = getdisprates(j);
							if (cprob[nPops - 1] < 1.0e-5) { idest = j; a.death(); i--; break; }
							rnum = cprob[nPops-1]*newRand.NextDouble();
							idest = j;
						}
						else { amove(a, j); pops[j].nimmigrants++; Popsize[j] = Popsize[j] + 1;  break; }
					}								
				}
			}
			catch
			{	if(vpj.v10Error == "OK")vpj.v10Error = "Error in Disperse";
				return false;
			}	
			return true;
		}

		/// <summary>
		/// Returns cumulative dispersal probabilities from pndx, with a zero step at pndx itself.
		/// Rates are percentages, optionally passed through emfunc with the raw rate in vars[3].
		/// </summary>
		public double[] getdisprates(int pndx)
		{	double[] cprob=new double[nPops];
			for (int i=0; i<nPops; i++)
			{	if (i!=pndx)
				{	vars[19]=i+1;					// Set stateID for defaults
					double rate = GetObjVal(disperse[pndx, i]);			// Find that rate
					if (emfunc != null)
					{	vars[3]=rate;
						cprob[i]=1.0E-2*GetObjVal(emfunc);
					}
					else cprob[i]=1.0E-2*rate;		// Kludge for percent                    			
				}
				else cprob[i]=0.0;
				if (i>0) cprob[i]+=cprob[i-1];    // Translate to cum. prob   
			}
			return cprob;
		}
		
		/// <summary>
		/// Rates are numbers of migrants, turned into whole counts by probRound. Each count is
		/// capped by the remaining candidates and, when disperseSaturated is set, by spare room
		/// under k1.
		/// </summary>
		public bool nDisperse()           // disperseN: disperse fixed number
		{
			try
			{	if (dispflag || dispsurvflag) fillGV();		
				int j,k;
				if (dispflag || dispsurvflag)	foreach (Population p in pops){  p.fillPopVars(false); p.savePopVars(); }
				for (j=0; j<nPops; j++)
				{	Population q=pops[j];       // "Origin" population
					if (dispflag || dispsurvflag) q.getPopVars();
					List<Animal> panims = new List<Animal>();
					for (int i=0; i<q.anims.Count; i++)
					{	Animal a = q.anims[i];
						if (!a.alive) continue;
						if ((a.age < lmage) || (a.age > umage)) continue;
						if ((a.sex == Sex.Female) && ((msex == Sex.Male) || (msex == Sex.Neither))) continue;
						if ((a.sex == Sex.Male) && ((msex == Sex.Female) || (msex == Sex.Neither))) continue;
						panims.Add(a);
					}
					if (panims.Count == 0) continue;
					for (int i=0; i<nPops; i++)			// Could be any population
					{	if (j==i) continue;				// No dispersal to self
						Population p=pops[i];			// "Destination" population
						vars[19] = i + 1;				// Set stateID for defaults
						double rnum=GetObjVal(disperse[j, i]);		// Find that rate
						if (emfunc != null) {vars[3]=rnum; rnum = GetObjVal(emfunc);}
						if (rnum <= 0.0) continue;
						int nmigs =	probRound(rnum);
						if (nmigs > panims.Count) nmigs = panims.Count;		// Now to find animals.  Must be smart here
						int Fsize=p.N;
						if(disperseSaturated && (Fsize+nmigs > p.k1)) nmigs = (int) p.k1 - Fsize;
						for (int m = 0; m < nmigs; m++)
						{	k=newRand.Next(panims.Count);	// Select at random, flat
							Animal a=panims[k];
							// Removal from panims stops an animal being chosen twice, even if it
							// dies on the way.
							panims.RemoveAt(k);			// Removed regardless of mortality and survival
							q.nemigrants++; 
							if (dispsurvflag) a.fillIndivVars();                            						
							double msf = 1.0E-2 * GetObjVal(msurvfunc);							
							if ((msf < 1.0) && (newRand.NextDouble() > msf))              a.death();				
							else									     { p.nimmigrants++;amove(a, i);}
						}
					}		
				}
			}
			catch
			{	if(vpj.v10Error == "OK")vpj.v10Error = "Error in nDisperse";
				return false;
			}	
			return true;
		}
		
		/// <summary>
		/// HoldingPen is 1-based, and an out-of-range value sends translocated animals to the last
		/// population. Harvest runs from harvStart to harvEnd every harvIncr years, with hdensfun
		/// giving the chance it happens that year.
		/// </summary>
		public bool Harvest()
		{	try
			{
			int dh= HoldingPen-1;
			if ((dh < 0) || (dh>nPops-1)) dh=nPops-1;
			fillGV();			
			foreach (Population p in pops)
			{
			    if(p.harvest)
				{	if (!p.fillPopVars(false)) return false;
					p.hyear=false;                    
					if ((year <= p.harvEnd) && (year >= p.harvStart) && (((year-p.harvStart) % p.harvIncr)==0))
					{	double rr=GetObjVal(p.hdensfun);
						if (rr >= 1.0) p.hyear=true;
						else if (newRand.NextDouble() < rr) p.hyear=true;
					}
					
					if(p.hyear)
					{   
					    // Harvesting
						List<Animal>[] fhc = new List<Animal>[fba+1];
						for(int a=0; a<=fba; a++){fhc[a] = new List<Animal>();}
						List<Animal>[] mhc = new List<Animal>[mba + 1];
						for(int ma=0; ma<=mba; ma++){mhc[ma] = new List<Animal>();}
						
						foreach (Animal a in p.anims)
						{	if (!a.alive) continue;
							a.fillIndivVars();
							double rr = GetObjVal(p.hcritfun);
							if (a.sex == Sex.Female)
							{	if (rr >= 1.0) {fhc[a.ageB].Add(a);}
								else if (newRand.NextDouble() < rr) {fhc[a.ageB].Add(a);}
							}
							else
							{	if(rr >= 1.0) {mhc[a.ageB].Add(a);}
								else if (newRand.NextDouble() < rr){mhc[a.ageB].Add(a);}
							}
						}
						vars[18]=1.0;	// Harvest male flag
						for(int ma=0; ma <= mba; ma++)
						{	vars[0]=ma;
							// hmct counts requested removals, ihmct the shortfall when too few
							// candidates exist, and nharvested the actual removals.
							int deaths=probRound (GetObjVal(p.hmfun[ma]));
							if (deaths<=0) continue;
							p.hmct+=deaths;   
							if(mhc[ma].Count <= deaths){p.ihmct+=(deaths-mhc[ma].Count);deaths= mhc[ma].Count;}
							p.nharvested+=deaths;
							for(int k = 0; k<deaths;k++)
							{	if(mhc[ma].Count < 1) break;
								int n = newRand.Next(mhc[ma].Count);
								Animal a = mhc[ma][n];
								// Outside the holding pen with translocation on, removed animals
								// move there if they pass translocateSurv (a percentage).
								// Otherwise they die, or have state ISHarvest-1 cleared when
								// ISHarvest is set.
								if ((p.popIndx != dh) && translocateFlag)															
								{	if (translocateSurv.GetType() != typeof(double)) a.fillIndivVars();
									double rr = 1.0E-2*GetObjVal(translocateSurv);
									if (newRand.NextDouble() > rr) a.death();
									else amove(a, dh);
								}
								else 
									if (ISHarvest < 1) a.death();
									else
									{if (istates>=ISHarvest) a.isstates[ISHarvest-1]=0; }
								mhc[ma].RemoveAt(n);
							}
						}
						vars[18]=0.0;	// Harvest female flag
						for(int a=0; a <= fba; a++)
						{	vars[0]=a;
							// Females follow the same rules per age class, with vars[18]=0 telling
							// the expressions the sex.
							int deaths=probRound (GetObjVal(p.hffun[a]));
							if (deaths<=0) continue;                    
							p.hfct+=deaths; 
							if(fhc[a].Count < deaths){p.ihfct+=(deaths-fhc[a].Count); deaths=fhc[a].Count;}
							p.nharvested+=deaths;
							for(int k = 0; k<deaths;k++)
							{	if(fhc[a].Count < 1) break;
								int n = newRand.Next(fhc[a].Count);
								Animal anim = fhc[a][n];
								if ((p.popIndx != dh) && translocateFlag)															
								{	if (translocateSurv.GetType() != typeof(double)) anim.fillIndivVars();
									double rr = 1.0E-2*GetObjVal(translocateSurv);
									if (newRand.NextDouble() > rr) anim.death();
									else amove(anim, dh);
								}
								else 
									if (ISHarvest < 1) anim.death();
									else {if (istates>=ISHarvest) anim.isstates[ISHarvest-1]=0; }
								fhc[a].RemoveAt(n);
							}
						}
					}
				}
			}
			}
			catch
			{	if(vpj.v10Error == "OK")vpj.v10Error = "Error in Harvest";
				return false;
			}	
			return true;
		}

		/// <summary>
		/// Returns false for dead animals or a move to the current population. A moved animal loses
		/// its mates.
		/// </summary>
		public bool amove(Animal anim, int pdest)
		{	if (!anim.alive) return false;
			if (anim.popn == pdest) return false;                   // same place, who cares
			Population p=pops[pdest];
			anim.Pop = p;
			anim.freemate();                                        // Since I have a new Population, I have new mates.
			return true;
		}
		
		/// <summary>
		/// Uses the same schedule test as Harvest. In a supplement year it adds probRound(smfun[a])
		/// males and probRound(sffun[a]) females of each age a, with no parents and zero
		/// inbreeding. Their kinships are computed when inbreeding is tracked.
		/// </summary>
		public bool Supplement()
		{
			try
			{	fillGV();
				int deaths;
				foreach (Population p in pops)	
				{	if (p.supp){
					if (!p.fillPopVars(false)) return false;
					p.syear=false;
					if ((year <= p.suppEnd) && (year >= p.suppStart) && (((year-p.suppStart) % p.suppIncr)==0))
					{	double rr=GetObjVal(p.sdensfun);
						if (rr >= 1.0) p.syear=true;
						else if (newRand.NextDouble() < rr) p.syear=true;
					}
					if(p.syear)
					{	vars[18]=1.0;	// supp male flag
						for(int a=0; a <= mba; a++)
						{	vars[0]=a;             
							deaths=probRound (GetObjVal(p.smfun[a]));
							p.nsupplemented+=deaths;
							for(int k=0; k<deaths;k++)
							{	Animal anim=new Animal (p, null, null,Sex.Male, a, 0.0);
								if (vpj.v10Error != "OK") return false;
								if (iflag && !anim.calcKinships()) return false;
							}
						}
						vars[18]=0.0;	// Supp female flag
						for(int a=0; a <= fba; a++)
						{	vars[0]=a;
							deaths=probRound (GetObjVal(p.sffun[a]));
							p.nsupplemented+=deaths;
							for(int k=0; k<deaths;k++)
							{	Animal anim= new Animal (p, null, null,Sex.Female, a, 0.0);
								if (vpj.v10Error != "OK") return false;
								if (iflag && !anim.calcKinships()) return false;
							}
						}
					}
					}
				}
			}
			catch
			{	if(vpj.v10Error == "OK")vpj.v10Error = "Error in Supplement";
				return false;
			}
			return true; 
		}
	}
}
