using System;
using System.Collections.Generic;
using System.Linq;
using EvaluatorLibrary;

namespace vortex10lib
{
    public partial class Scenario : System.Object 
    {
        /**
         * @brief Utility method. Convert floating point to integer. Probabilistically round.
         */
        public int probRound(double val)
        {
            // The cast truncates toward zero, so the fraction carries the sign of val. For 2.3 it
            // is 0.3 and the result is 3 with probability 0.3, otherwise 2. For -2.3 it is -0.3
            // and the result is -3 with probability 0.3. The expected result always equals val.
            int ival = (int)val;
            double d = val - ival;
            if (d > 0)
            {
                if (newRand.NextDouble() < d)
                    ++ival;
            }
            else if (d < 0)
                if (newRand.NextDouble() < -d)
                    --ival;
            return ival;
        }

#region BREED
/** @uml
*   \begin{figure}[htb!]
*   \caption{pb\_Breed}
*   \label{fig:pb_Breed}
*   \includegraphics[angle=90,scale=0.4]{pb_Breed-pb_Breed}
*   \end{figure}
*   }
*/
/** 
 * @brief
 * Reproduces new progeny & updates relevant counters.<br>
 * Algorithm flowchart associated with pb_Breed()
 */
private bool pb_Breed()
        {
            double fsexrat=0.0;
            int npr = 0;
            int nf1 = 0;
            double flit = 0.0;
            int mateTarget = 0;
            try
            {
                foreach (Population p in pops)
                {
                    // for all pops
                    int ct = 0;
                    int npups = 0;
                    int nf = 0;
                    if (!p.fillPopVars(false))
                        return false;

                    // LTMonogamy
                    if ((mp == MateSystem.LTMonogamy) || (mp == MateSystem.Monogamy))
                    {       // LTMonogamy definition updated 08-dec-2013
                        // first pass num females, determine breeding pairs by maximum number of males         
                        // breeding females are those in minage and breed polygyn fertil%ages, 
                        mateTarget = p.nm[mba];     // males
                        // Under monogamy the pair limit starts at the number of males in the
                        // breeding class and is scaled by the polygyny percentage; 60% of 10 males
                        // gives a target of 6 pairs. At 100% or more the target stays at the male
                        // count.
                        fill0IndVars(Sex.Male, mba);       // for polyg%-to account for N%, etc.
                        // REQS proposal based on min breed age
                        double pg = 0.01 * GetObjVal(p.polygfun);   // get polyg number
                        if (pg < 1.0)
                            mateTarget = probRound(pg * mateTarget);
                    }
                    else
                    {   //1-sex model
                        // In other two-sex systems breeding is skipped when there are no males of
                        // breeding age. The target is then the number of breeding-age females.
                        if ((mp != MateSystem.Hermaphroditic) && (p.nm[mba] <= 0))
                            continue;    // no breeding males in min breeders category
                        mateTarget = p.nf[fba];     // set by fertile females, nm[0]=assumed 50%,etc
                    }
                    if (mateTarget >= 1)
                    {
                        // When maintainK is set, the target is also capped by paircalc.
                        if (p.maintainK)
                            mateTarget = Math.Min(mateTarget, p.paircalc());     // account for max ppy
                        // STEP 7.2.3.1.A
                        for (int a = fba; a <= fmaxba; a++)
                        {
                            // STEP 7.2.3.1.a, FOREACH age that is thought to produce progeny, 
                            if (p.nff[a] == 0)
                                continue;
                            fill0IndVars(Sex.Female,a);    // note only females are used. do so each year ADDITION after Callibration
                            flit = p.getlit();
                            // getlit gives the fraction of females that do not breed. At about 1
                            // no female of this age breeds, and a negative value is treated as 0.
                            if (flit > 0.9999)      // b=1 bed=0
                                continue;           // none
                            else if (flit < 0.0)
                                flit = 0.0;
                            // STEP 7.3 best fit
                            double rFem = (1 - flit) * p.nff[a];   // all that are not pregnant     
                            // non-integer animals requires probabilistic rounding outside the function
                            npr = probRound(rFem);
                            if (npr >= 1)
                            {
                                // ct counts pairs over all ages, and ages are visited from fba
                                // upward. Once the target is reached, younger-first order decides
                                // who breeds and older ages are skipped.
                                if ((ct + npr) > mateTarget)
                                    npr = mateTarget - ct;
                                if (npr == 0)
                                    break;      // nothing to do, so exit loop
                                ct += npr;      // running total
                                // STEP 7.3.1.a
                                double cumBroodProb = 0.01 * GetObjVal(p.broods[0]); // % females that produce no brood
                                // broods[n] is the share with exactly n broods, so the broods[0]
                                // share breeds no young. The running sum is capped at 1, and the
                                // last size gets whatever remains. With maxBroods 2, broods[0] 10%
                                // and broods[1] 60%, size 1 gets 0.6 of breeders and size 2 gets 0.3.
                                for (int broodSize = 1; broodSize <= maxBroods; ++broodSize)
                                {
                                    // STEP 7.3.1.b number of broods
                                                                // note cumBroodProb never goes to 1, so last broodSite=maxBroods broods done here!
                                                                // broods[i] limited to maxBroods
                                    double cumProb;
                                    if (broodSize < maxBroods)
                                    {
                                        cumProb = 0.01 * GetObjVal(p.broods[broodSize]); // percent that produce exactly broodSize broods
                                        cumBroodProb += cumProb;
                                        if (cumBroodProb > 1.0)
                                        {
                                            // adjust so can't exceed 100%
                                            cumProb -= (cumBroodProb - 1.0);
                                            cumBroodProb = 1.0;
                                        }
                                    }
                                    else
                                        cumProb = 1.0 - cumBroodProb;     // pr of broodSize broods == maxBroods

                                    int MBs = probRound(cumProb * npr); // # females that produce broodly, produce broodSize broods
                                    if (MBs >= 1)
                                    {
                                        // STEP 7.3.1.b.2
                                        p.nbroods += MBs * broodSize;
                                        // STEP 7.3.2.a.
                                        for (int br=1; br<=broodSize;++br)
                                        {
                                            // specvars[5] exposes the current brood number so the
                                            // sex ratio and litter functions can vary by brood.
                                            specvars[5] = br;
                                            // STEP 7.3.2.a.
                                            if (mp != MateSystem.Hermaphroditic)
                                            {
                                                fsexrat = 0.01 * GetObjVal(sexratio);
                                            }
                                            if (!useFullDistr)
                                            {
                                                // STEP 7.3.1.3.a.1, simple random variate
                                                flit = GetObjVal(p.litmeanfun);
                                            }
                                            else
                                            {
                                                // STEP 7.3.1.3.a.2, more complicated  
                                                // summation from i=to lsmax p(x)*x
                                                // where p(x) is the referent prob from the distribution
                                                flit = 0;
                                                // Expected litter size from the distribution: sizes
                                                // 1..maxLitSize-1 weighted by their capped shares,
                                                // and the rest at maxLitSize. With 40% size 1, 40%
                                                // size 2 and maxLitSize 3, the mean is 0.4 + 0.8 +
                                                // 0.2*3 = 1.8.
                                                double cumCLProb = 0;
                                                for (int lsz = 1; lsz < maxLitSize; lsz++)
                                                {
                                                    double pX = 0.01 * GetObjVal(p.litsz[lsz]);	    // pr of lsz
                                                    cumCLProb += pX;
                                                    if (cumCLProb > 1.0)
                                                    {
                                                        pX -= (cumCLProb - 1.0);
                                                        cumCLProb = 1.0;
                                                    }
                                                    flit += pX * lsz;
                                                }
                                                flit += (1.0 - cumCLProb) * maxLitSize;  // remaining already filled= littersizemax
                                            }
                                            // STEP 7.3.1.3.b
                                            if (flit > 0.0)
                                                nf1 = probRound(flit * MBs);      // count up the expanded number of MBs
                                            else
                                                nf1 = 0;		// fraction
                                            npups += nf1;
                                            // fsexrat is the male share of young; nf is the male
                                            // total, and females are the remainder of npups.
                                            nf += probRound(fsexrat * nf1);       // running total of males
                                        }       // end broodsize     // END SEQ 7.3.1.b
                                    }       // end MBs>=1
                                }
                            }   // if(npr>=1)
                        }   // loop 'for a' over age
                        // STEP 7.3.3
                        p.npairs += ct;     // count running total of pairs
                        p.nprogeny += npups;    // & previous years progeny
                        specvars[6] = p.npairs;  // save results where can be queried
                        specvars[7] = p.nbroods;
                        specvars[8] = p.nprogeny;
                        // Newborns go into age class 0, so this step comes after pb_Age has
                        // emptied that class.
                        p.nmm[0] += nf;	// store number of progeny produced
                        p.nff[0] += npups - nf;
                        p.pb_Tally();	// STEP 7.3.3.a
                    }
                }
            }
            catch
            {
                if (vpj.v10Error == "OK")
                    vpj.v10Error = "Error in pb_Breed";
                return false;
            }
            return true;
        }

#endregion
#region MORT
/** @uml
*   \begin{figure}[htb!]
*   \caption[pb\_Mortality pseudo code]{pb\_Mortality pseudo code \ldots}
*   \label{fig:pb_MortalityFlowchart}
*   \includegraphics[angle=90,scale=0.6]{pb_Mortality-pb_Mortality}
*   \end{figure}
*   }
*/
/** 
* @brief Calculates population mortality & makes deaths.
*/
private bool pb_Mortality()
        {
            try
            {
                double mr;
                foreach (Population p in pops)
                {
                    if (!p.fillPopVars(false))
                        return false;
                    for (int n = 0; n <= maxage; n++)
                    {
                        // STEP 7.4.2.a, MATING=1 or 2
                        if (mp != MateSystem.Hermaphroditic)
                        {
                            // getvia gives a mortality fraction; it is capped at 1 and turned into
                            // survival. Rates below 0.0001 leave the class unchanged rather than
                            // drawing.
                            mr = p.getvia(Sex.Male, n);
                            if (mr >= 0.0001) // zero eats too much time
                            {
                                if (mr > 1) mr = 1;
                                mr = 1 - mr;   // survival rates
                                p.nmm[n] = probRound(mr * p.nmm[n]);
                            }
                        }
                        // FEMALE HERM=1 or 2
                        mr = p.getvia(Sex.Female, n);
                        // This skip also ends the male step for the age, since it comes after the
                        // male update.
                        if (mr < 0.0001)
                            continue; // zero eats too much time
                        if (mr > 1) mr = 1;
                        mr = 1 - mr;   // survival rates
                        p.nff[n] = probRound(mr * p.nff[n]);
                    }   // end for n loop over ages
                    p.pb_Tally();
                }
            }
            catch
            {
                if (vpj.v10Error == "OK")
                    vpj.v10Error = "Error in pb_Mortality";
                return false;
            }
            return true;
        }
#endregion
#region AGE
/** @uml
*   \begin{figure}[htb!]
*   \caption{pb\_Age}
*   \label{fig:pb_Age}
*   \includegraphics[angle=90,scale=0.4]{pb_Age-pb_Age}
*   \end{figure}
*   }
*/ /** 
    * @brief
    * Updates ages and makes deaths.
    * Algorithm flowchart associated with pb_Age()
 */
private bool pb_Age()
        {
            try
            {
                foreach (Population p in pops)
                {
                    if (mp != MateSystem.Hermaphroditic)
                    {
                        // Classes shift up from the oldest down so no count is overwritten before
                        // it is moved. The oldest class is overwritten, and age 0 is emptied for
                        // this year's young.
                        for (int i = maxage; i > 0; --i)	//	age males and females
                            p.nmm[i] = p.nmm[i - 1];
                        p.nmm[0] = 0;
                    }
                    for (int i = maxage; i > 0; --i)    // age males and females
                        p.nff[i] = p.nff[i - 1];
                    p.nff[0] = 0;	// newly born will be added later
                    p.pb_Tally();
                }
            }
            catch
            {
                if (vpj.v10Error == "OK")
                    vpj.v10Error = "Error in pb_Age";
                return false;
            }
            return true;
        }
#endregion
#region DISPERSE
/** @uml
*   \begin{figure}[htb!]
*   \caption{pb\_Disperse}
*   \label{fig:pb_Disperse}
*   \includegraphics[angle=90,scale=0.4]{pb_Disperse-pb_Disperse}
*   \end{figure}
*   }
*/
/** 
* @brief
* Migrates the correct number of animals into and out of the metapopulation.
* Algorithm flowchart associated with pb_Disperse()
*/
public bool pb_Disperse()
        {
            try
            {
                int j, k;

                List<int> npop = new List<int>();            // initial Ns
                foreach (Population p in pops)
                {
                    // npop tracks sizes while moves happen, so the saturation check sees animals
                    // already sent this year.
                    npop.Add(p.N);
                }
                // Population variables are cached once per population, because filling them for
                // each source and destination pair would be repeated work. The cache is restored
                // before each source is processed.
                List<List<double>> popsvars = new List<List<double>>();        // cache variables for speed
                if (dispflag || dispsurvflag)
                {
                    foreach (Population p in pops)
                    {
                        List<double> vl = new List<double>();
                        p.fillPopVars(false);
                        foreach (double d in vars)
                        {
                            vl.Add(d);
                        }
                        popsvars.Add(vl);
                    }
                }
                // create original emmigrant table depending on whether or not normalizing migrants with respect to N or not.
                for (j = 0; j < nPops; j++)
                {     // for each population source pop,
                    Population from = pops[j];
                    if (dispflag || dispsurvflag)
                    {
                        for (int ij = 0; ij < vars.Length; ij++)
                        {
                            vars[ij] = popsvars[j][ij];
                        }
                    }
                    double ntot = 0;
                    // With disperseN the rate is a share of the source's whole dispersing pool,
                    // ntot, summed over ages lmage..umage and the dispersing sexes. If that pool
                    // is empty, dividing by it yields infinity or NaN.
                    if (disperseN)
                    {
                        for (int a = 0; a <= maxage; a++)
                        {
                            if (a < lmage) continue;
                            if (a > umage) continue;
                            if (mp != MateSystem.Hermaphroditic)
                                if ((msex == Sex.Male) || (msex == Sex.Both))
                                    ntot += from.nmm[a];
                            if ((msex == Sex.Female) || (msex == Sex.Both))
                                ntot += from.nff[a];
                        }
                    }

                    for (k = 0; k < nPops; k++)
                    {         // for each destination pop
                        if (j == k)
                            continue;     // only go to different pops
                        Population dest = pops[k];
                        vars[19] = k + 1; // cached
                        // A destination already at or over k1 receives nobody from this source.
                        if ((disperseSaturated) && (npop[k] >= dest.k1))        // skip if dest pop saturated
                            continue;
                        for (int a = 0; a <= maxage; a++)
                        {
                            if ((a < lmage) || (a > umage))
                                continue;  // no males to move in this ageclass		
                            // STEP 7.5.1 FEMALES
                            if (msex != Sex.Male && msex != Sex.Neither)
                            {
                                if (from.nff[a] > 0)
                                {
                                    if (dispflag || dispsurvflag)
                                        fill0IndVars(Sex.Female, a);
                                    double dispd = GetObjVal(disperse[j, k]);
                                    double dsurv = 0.01 * GetObjVal(msurvfunc);
                                    dsurv = limitRange(dsurv, 0.0, 1.0);
                                    if (emfunc != null)
                                    {
                                        vars[3] = dispd;
                                        dispd = GetObjVal(emfunc);
                                    }
                                    int nmigy = 0;
                                    if (dispd > 0)
                                    {
                                        if (disperseN)
                                        {
                                            // With disperseN, a rate of 5 against an ntot of 50
                                            // gives 0.1 of the class; otherwise the rate is a
                                            // percentage of the class.
                                            dispd = dispd / ntot; // % of entire emigrant pool rather than of population.
                                            nmigy = probRound(dispd * from.nff[a]);
                                        }
                                        else
                                            nmigy = probRound(0.01 * dispd * from.nff[a]);
                                        if (nmigy > from.nff[a])
                                            nmigy = from.nff[a];
                                        // Moves are trimmed so the destination does not exceed k1.
                                        // Emigrants leave the source before the survival draw, so
                                        // animals that die in transit are lost to both
                                        // populations.
                                        if ((disperseSaturated) && (npop[k] + nmigy > dest.k1))
                                            nmigy = (int)dest.k1 - npop[k];
                                    }
                                    if (nmigy > 0)
                                    {
                                        from.nff[a] -= nmigy;
                                        from.nemigrants += nmigy;
                                        npop[j] -= nmigy;
                                        // decrease by imm to other pop
                                        nmigy = probRound(dsurv * nmigy);    // fraction survive
                                        dest.nff[a] += nmigy;
                                        dest.nimmigrants += nmigy;
                                        npop[k] += nmigy;
                                    }
                                }
                            }	    // end females
                            // STEP 7.5.2 MALES
                            if (mp != MateSystem.Hermaphroditic && msex != Sex.Female && msex != Sex.Neither)
                            {
                                if (from.nmm[a] > 0)
                                {
                                    if (dispflag || dispsurvflag)
                                        fill0IndVars(Sex.Male, a);
                                    double dispd = GetObjVal(disperse[j, k]);
                                    double dsurv = 0.01 * GetObjVal(msurvfunc);
                                    dsurv = limitRange(dsurv, 0.0, 1.0);
                                    if (emfunc != null)
                                    {
                                        vars[3] = dispd;
                                        dispd = GetObjVal(emfunc);
                                    }
                                    if (dispd <= 0.0)
                                        continue;   // zero eats time
                                    int nmigy = 0;
                                    if (disperseN)
                                    {
                                        dispd = dispd / ntot; // % of entire emigrant pool rather than of population.
                                        nmigy = probRound(dispd * from.nmm[a]);
                                    }
                                    else
                                        nmigy = probRound(0.01 * dispd * from.nmm[a]);
                                    if (nmigy > from.nmm[a])
                                        nmigy = from.nmm[a];
                                    if ((disperseSaturated) && (npop[k] + nmigy > dest.k1))
                                        nmigy = (int)dest.k1 - npop[k];

                                    if (nmigy >= 1)
                                    {
                                        from.nmm[a] -= nmigy;
                                        from.nemigrants += nmigy;
                                        npop[j] -= nmigy;
                                        nmigy = probRound(dsurv * nmigy);    // fraction survive
                                        dest.nmm[a] += nmigy;
                                        npop[k] += nmigy;
                                        dest.nimmigrants += nmigy;
                                    }
                                }   // nmm>0
                            }   // if hermaph==2...==3 male
                        }  // for a
                    }   // k dest pop
                    from.pb_Tally();
                } // j (source pop)
            }
            catch
            {
                if (vpj.v10Error == "OK")
                    vpj.v10Error = "Error in pb_Disperse";
                return false;
            }
            return true;
        }
#endregion
#region KTRUNCATION
/** @uml
*   \begin{figure}[htb!]
*   \caption{pb\_Ktruncation}
*   \label{fig:pb_Ktruncation}
*   \includegraphics[angle=90,scale=0.4]{pb_Ktruncation-pb_Ktruncation}
*   \end{figure}
*   }
*/
/**
* @brief
* Adjust population size due to carrying capacity constraints.<br>
* Algorithm flowchart associated with pb_Ktruncation()
*/
private bool pb_Ktruncation()
        {
            try
            {
                // STEP 7.6.2.a, two different permutation options
                foreach (Population p in pops)
                {
                    // STEP  7.6.3, two different permutation options
                    double tempN = p.N;
                    // Population variables are needed only when K or the adult count comes from an
                    // expression.
                    if (Kadults || p.kfun.GetType() == typeof(Evaluator))
                    {
                        if (!p.fillPopVars(false))
                            return false;
                    }
                    if (Kadults)
                    {
                        tempN = GetObjVal(KNfunc);	// only adults based on mating
                    }
                    if (p.kfun.GetType() == typeof(Evaluator))
                    {
                        // k1 is stored so later steps and output can use it without evaluating the
                        // expression again; Kdiff shifts it.
                        p.k1 = GetObjVal(p.kfun);   // must cache since can't call later in execution stream such as binarywriting
                        p.k1 += p.Kdiff;
                    }
                    if (tempN > p.k1)
                    {
                        // The survival fraction is k1/tempN: with tempN 120 and k1 100, each class
                        // keeps 100/120 of its animals. When Kadults is set the ratio uses the
                        // adult count but applies to every class.
                        double ratio = (tempN - p.k1) / tempN;
                        p.ntruncated += probRound(tempN - p.k1);
                        ratio = 1 - ratio;  // survivorship ratio
                        // The oldest class, maxage, is not included in the loop.
                        for (int i = 0; i < maxage; i++)
                        {
                            if (mp != MateSystem.Hermaphroditic)
                            {
                                p.nmm[i] = probRound(ratio * p.nmm[i]);
                            }
                            p.nff[i] = probRound(ratio * p.nff[i]);
                        }
                    }
                    p.pb_Tally();
                }
            }
            catch
            {
                if (vpj.v10Error == "OK")
                    vpj.v10Error = "Error in pb_Ktruncation";
                return false;
            }
            return true;
        }
#endregion
#region HARVEST & SUPPLEMENT
/** @uml
*   \begin{figure}[htb!]
*   \caption{pb\_Harvest}
*   \label{fig:pb_Harvest}
*   \includegraphics[angle=90,scale=0.4]{pb_Harvest-pb_Harvest}
*   \end{figure}
* }
*/
/**
* @brief
* Removes harvested individuals from population.
* Algorithm flowchart associated with pb_Harvest()<br>
* Age classes below the breeding age are harvested by the number given for that class,
* limited to the number available. The breeding age class and all older classes share
* one harvest number, which is spread over them in proportion to their size.
* If translocation is on, harvested animals that survive are moved into the holding pen.
 */
private bool pb_Harvest()
        {
            // A positive ISHarvest stops the step and reports failure, so the yearly cycle treats
            // it as an error.
            if (ISHarvest > 0)
                return false;   // I did this cuz there's no point in harvesting surveys

            int ihxra;
            bool bFlag=false;
            // The pen index uses the same fallback as Translocate so harvested animals go into the
            // pen that Translocate later draws from.
            int iii = HoldingPen - 1;       // make base 0  -1
            if ((iii < 0) || (iii > nPops - 1))
                iii = nPops - 1;            // default to last
            foreach (Population p in pops)
            {
                try
                {
                    if (p.harvest)
                    {
                        if (!p.fillPopVars(false))
                            return false;
                        p.hyear = false;
                        // Harvest years follow the same window, interval and density chance as
                        // supplementation.
                        if ((year <= p.harvEnd) && (year >= p.harvStart) && (((year - p.harvStart) % p.harvIncr) == 0))
                        {
                            double densd = GetObjVal(p.hdensfun);
                            if (densd >= 1.0)   // if >= can't be this year
                                p.hyear = true;
                            else if (newRand.NextDouble() < densd)      // see if harvest this pop this year
                                p.hyear = true;
                        }
                        if (p.hyear)          // many older attributes vary harvests by year
                        {
                            fill0IndVars();     // strange assumes !Gyear
                            vars[18] = 1.0;     // do males
                            // STEP 7.8.case1.A & B for maximum age-category-1
                            if (mp != MateSystem.Hermaphroditic)
                            {
                                // Male classes below breeding age are harvested by the number
                                // given for each class. hmct records the number asked for, ihmct
                                // the shortfall, and nharvested the number actually taken.
                                for (int a = 0; a < mba; a++)
                                {   // 7.8.Case1.D
                                    vars[0] = a;
                                    ihxra = probRound(GetObjVal(p.hmfun[a]));	// harvest rate for pop i (age a) male
                                    if (ihxra > 0)
                                    {
                                        // Compile the total number of animals harvested, even if not translocated.
                                        p.hmct += ihxra;

                                        // STEP 7.8.CASE1.HOPT 2,3 that makes sure enough animals to harvest if necessary
                                        if (p.nmm[a] <= ihxra)
                                        {
                                            p.ihmct += ihxra - p.nmm[a];    // get the problem count
                                            ihxra = p.nmm[a];
                                            p.nmm[a] = 0;
                                        }
                                        else
                                            p.nmm[a] -= ihxra;
                                        p.nharvested += ihxra;
                                        // Taken animals are sent to the pen only from other
                                        // populations, surviving at translocateSurv percent.
                                        if (translocateFlag && (p.popIndx != iii))
                                        {
                                            double tsurv = 0.01 * GetObjVal(translocateSurv);
                                            tsurv = limitRange(tsurv, 0.0, 1.0);
                                            ihxra = probRound(tsurv * ihxra);
                                            pops[iii].nmm[a] += ihxra;	// increments since += doesn't make sense earlier in res
                                            pops[iii].nsupplemented += ihxra;
                                        }
                                    }
                                }
                                // STEP 7.8.CASE1.C, MAXIMUM (BEST) FIT MODEL
                                double delta = 0, eps = 0;
                                bFlag = false;
                                vars[0] = mba;
                                ihxra = probRound(GetObjVal(p.hmfun[mba]));	// harvest rate for pop i (age maxage) male
                                if (ihxra > 0)
                                {
                                    // Compile the total number of animals harvested, even if not translocated.
                                    p.hmct += ihxra;

                                    // STEP 7.8.CASE1.HOPT 2,3 that makes sure enough animals to harvest if necessary
                                    if (p.nm[mba] <= ihxra)
                                    {
                                        p.ihmct += ihxra - p.nm[mba];    // get the problem count
                                        bFlag = true;
                                        ihxra = p.nm[mba];
                                        // In this branch nharvested is added once for the whole
                                        // total, not per class.
                                        p.nharvested += ihxra;
                                    }
                                    else
                                        eps = ((double)ihxra) / ((double)p.nm[mba]);      // avoid divides zero
                                    for (int a = mba; a <= maxage; a++)
                                    {
                                        if (bFlag)
                                        {
                                            ihxra = p.nmm[a];
                                            p.nmm[a] = 0;   // KILL THEM ALL
                                        }
                                        else
                                        {
                                            delta += eps*p.nmm[a];
                                            ihxra = probRound(delta);
                                            if (ihxra > p.nmm[a]) ihxra = p.nmm[a];
                                            // A negative carried remainder can round below zero,
                                            // so taking is clamped to 0..count.
                                            if (ihxra < 0) ihxra = 0;   // prob round -1.5 = -2
                                            delta -= ihxra;
                                            p.nmm[a] -= ihxra;
                                            p.nharvested += ihxra;
                                        }
                                        if (translocateFlag && (p.popIndx != iii))
                                        {
                                            double tsurv = 0.01 * GetObjVal(translocateSurv);
                                            tsurv = limitRange(tsurv, 0.0, 1.0);
                                            ihxra = probRound(tsurv * ihxra);
                                            pops[iii].nmm[a] += ihxra;	// increments since += doesn't make sense earlier in res
                                            pops[iii].nsupplemented += ihxra;
                                        }
                                    }
                                }
                            }
                            // STEP 7.8.case1.A & B for maximum age-category-1
                            // FEMALES
                            vars[18] = 0.0;     // do females
                            // The female harvest follows the male one, but it also runs in
                            // hermaphroditic systems.
                            for (int a = 0; a < fba; a++)
                            {
                                vars[0] = a;
                                ihxra = probRound(GetObjVal(p.hffun[a]));	// harvest rate for pop i (age a) female
                                if (ihxra > 0)
                                {
                                    // Compile the total number of animals harvested, even if not translocated.
                                    p.hfct += ihxra;

                                    // STEP 7.8.CASE1.HOPT 2,3 that makes sure enough animals to harvest if necessary
                                    if (p.nff[a] <= ihxra)
                                    {
                                        p.ihfct += ihxra - p.nff[a];    // get the problem count
                                        ihxra = p.nff[a];
                                        p.nff[a] = 0;
                                    }
                                    else
                                        p.nff[a] -= ihxra;
                                    p.nharvested += ihxra;
                                    if (translocateFlag && (p.popIndx != iii))
                                    {
                                        double tsurv = 0.01 * GetObjVal(translocateSurv);
                                        tsurv = limitRange(tsurv, 0.0, 1.0);
                                        ihxra = probRound(tsurv * ihxra);
                                        pops[iii].nff[a] += ihxra;	// increments since += doesn't make sense earlier in res
                                        pops[iii].nsupplemented += ihxra;
                                    }
                                }
                            }
                            // STEP 7.8.CASE1.C, MAXIMUM (BEST) FIT MODEL
                            double delf = 0, epsf = 0;
                            bFlag = false;
                            vars[0] = fba;
                            ihxra = probRound(GetObjVal(p.hffun[fba]));	// harvest rate for pop i (age maxage) female
                            if (ihxra > 0)
                            {
                                // Compile the total number of animals harvested, even if not translocated.
                                p.hfct += ihxra;

                                // STEP 7.8.CASE1.HOPT 2,3 that makes sure enough animals to harvest if necessary
                                if (p.nf[fba] <= ihxra)
                                {
                                    p.ihfct += ihxra - p.nf[fba];    // get the problem count
                                    bFlag = true;
                                    ihxra = p.nf[fba];
                                    p.nharvested += ihxra;
                                }
                                else
                                    epsf = ((double)ihxra) / (double)p.nf[fba];      // avoid divides zero
                                for (int a = fba; a <= maxage; a++)
                                {
                                    if (bFlag)
                                    {
                                        ihxra = p.nff[a];
                                        p.nff[a] = 0;   // KILL THEM ALL
                                    }
                                    else
                                    {
                                        delf += epsf * p.nff[a];
                                        ihxra = probRound(delf);
                                        if (ihxra > p.nff[a]) ihxra = p.nff[a];
                                        if (ihxra < 0) ihxra = 0;   // prob round -1.5 = -2
                                        delf -= ihxra;
                                        p.nff[a] -= ihxra;
                                        p.nharvested += ihxra;
                                    }
                                    if (translocateFlag && (p.popIndx != iii))
                                    {
                                        double tsurv = 0.01 * GetObjVal(translocateSurv);
                                        tsurv = limitRange(tsurv, 0.0, 1.0);
                                        ihxra = probRound(tsurv * ihxra);
                                        pops[iii].nff[a] += ihxra;	// increments since += doesn't make sense earlier in res
                                        pops[iii].nsupplemented += ihxra;
                                    }
                                }
                            }
                            p.pb_Tally();
                        }   // syear
                    }
                }
                catch
                {
                    if(vpj.v10Error=="OK")
                        vpj.v10Error="Error in pb_Harvest";
                    return false;
                }
            }   // for pop
            return true;

        }   // end Harvest

/** pb_supplement
*/
/** 
* @brief
* Supplements the population with additional animals. Relationships 
* of sex ratios and geographic stratification are not maintained.
*/
public bool pb_Supplement()
        {
            try
            {
                int isupp;
                foreach (Population p in pops)
                {
                    if (p.supp)
                    {
                        if (!p.fillPopVars(false))
                            return false;
                        // Supplementation adds animals directly to the counts with no holding pen
                        // draw; the schedule test matches Translocate's.
                        p.syear = false;
                        if ((year <= p.suppEnd) && (year >= p.suppStart) && (((year - p.suppStart) % p.suppIncr) == 0))
                        {
                            double densd = GetObjVal(p.sdensfun);
                            if (densd >= 1.0)   // if >= can't be this year
                                p.syear = true;
                            else if (newRand.NextDouble() < densd)      // see if supp for this pop this year
                                p.syear = true;
                        }
                        if (p.syear)          // many older attributes vary harvests by year
                        {
                            fill0IndVars();     // strange assumes !Gyear
                            if (mp != MateSystem.Hermaphroditic)
                            {
                                vars[18] = 1.0;     // do males
                                // STEP 7.8.case1.A & B for maximum age-category-1
                                for (int a = 0; a <= mba; a++)
                                {   // 7.8.Case1.D
                                    vars[0] = a;
                                    isupp = probRound(GetObjVal(p.smfun[a]));	// supplement rate for pop i (age a) male
                                    if (isupp > 0)
                                    {
                                        p.nmm[a] += isupp;
                                        p.nsupplemented += isupp;
                                    }
                                }
                            }
                            vars[18] = 0.0;     // do females
                            // STEP 7.8.case1.A & B for maximum age-category-1
                            for (int a = 0; a <= fba; a++)
                            {
                                vars[0] = a;
                                isupp = probRound(GetObjVal(p.sffun[a]));	// supplement rate for pop i (age a) female
                                if (isupp > 0)
                                {
                                    p.nff[a] += isupp;
                                    p.nsupplemented += isupp;
                                }
                            }
                            // Totals are refreshed after the counts change so later steps see the
                            // new N.
                            p.pb_Tally();
                        }   // syear
                    }
                }
            }
            catch
            {
                if (vpj.v10Error == "OK")
                    vpj.v10Error = "Error in pb_Supplement";
                return false;
            }
            return true;

        }   // end supplement
#endregion
    }   
}
