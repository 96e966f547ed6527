/*
 * Runs the yearly population-level steps of a scenario and writes its reports. These steps are
 * moving animals from a holding-pen population into recipient populations, summing log growth
 * rates, cutting populations back to carrying capacity, recording census and extinction
 * statistics, and writing per-run and timeseries output. Every expression is evaluated through
 * GetObjVal, so each step first loads state with fillGV, fillPopVars or fillIndivVars, and sets
 * vars[0] (age) and vars[18] (sex) where the value may depend on them. Each method catches any
 * exception, stores only the first error message in vpj.v10Error, and reports failure by returning
 * false.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace vortex10lib
{
    public partial class Scenario
    {
        /// <summary>
        /// Works in two passes. The first pass flags, through syear, the populations that receive
        /// animals this year. The second pass moves animals by sex and age class from the holding
        /// pen pops[r] into each flagged population, applying relative survival to those moved.
        /// Returns false if fillPopVars fails or anything throws.
        /// </summary>
        public bool pb_Translocate()
        {
            // Reused through each step: it starts as the requested count, is clipped to what the
            // pen holds, and is then reduced by translocation survival.
            int indiv;          //Individuals translocated

            bool tottrans = false;   //Do any populations supplement?
            // When true, animals are taken from the pen and survival is applied to them. When
            // false, the requested count is added to the recipient without being removed from
            // anywhere.
            bool sautosuppress = true;     //Should tc be applied this loop in pb_Translocate?

            // HoldingPen is one-based. A value outside 1..nPops falls back to the last population;
            // for example, HoldingPen 0 gives r = -1, which becomes nPops - 1.
            int r = HoldingPen - 1;
            if (r < 0 || r > nPops - 1) r = nPops - 1;
            try
            {
                /// This first loop determines whether supplementation is attempted by each population
                foreach (Population n in pops)        //For each pop 
                {
                    if (n.supp)
                    {
                        // Loads this population's values so that sdensfun can refer to them.
                        if (!n.fillPopVars(false))
                        {
                            return false;
                        }
                        n.syear = false;     //Build up supplementation info
                        // Supplementation happens every suppIncr years from suppStart through
                        // suppEnd. With suppStart 5 and suppIncr 3, that is years 5, 8, 11 and so
                        // on. A suppIncr of zero throws in the modulo, and the catch below then
                        // makes the method return false.
                        if ((year <= n.suppEnd) && (year >= n.suppStart) && ((year - n.suppStart) % n.suppIncr == 0))
                        {
                            // The value is used as a probability: 1 or more always supplements,
                            // and a smaller value supplements when a uniform draw falls below it.
                            double rd = GetObjVal(n.sdensfun);
                            if (rd >= 1.0) { tottrans = n.syear = true; }
                            else
                            {
                                if (newRand.NextDouble() < rd) { tottrans = n.syear = true; }
                            }
                        }
                    }
                }

                /* If (tottrans == true) then do the following mess, otherwise return true */
                /// This second loop executes supplementation, translocateRelSurv changes the number in the 
                /// supplemented animals' recipient population
                /// n is the recipient population, and fromPopn is the temp translocation pen

                if (tottrans)
                {
                    // Every recipient draws from this same pen, so animals taken for one recipient
                    // are no longer available to the next one in pops order.
                    Population fromPopn = pops[r];
                    foreach (Population n in pops)        //For each pop 
                    {
                        if (n.syear)
                        {
                            if (!n.fillPopVars(false))
                            {
                                return false;
                            }
                            // A recipient that is the pen itself never draws from the pen. Other
                            // recipients always draw from it when translocateIf is null; otherwise
                            // translocateIf is re-evaluated per age class below.
                            if (n.popIndx == r) sautosuppress = false;
                            else
                                if (translocateIf == null) sautosuppress = true;

                            // Hermaphroditic systems skip the male block; the female block below
                            // runs for all mating systems.
                            if (mp != MateSystem.Hermaphroditic)
                            {
                                // vars[18] is the sex flag that the evaluated expressions see, 1
                                // while males are handled and 0 while females are handled.
                                vars[18] = 1;      //Males
                                // Each pre-breeding age class j gets its own requested count from
                                // smfun[j].
                                for (int j = 0; j < mba; j++)      //Go from age zero to first age of breeding
                                {
                                    vars[0] = j;     //Males, this age
                                    // translocateIf is read as a probability, the same way as
                                    // sdensfun, and decides for this age class whether the animals
                                    // come from the pen.
                                    if ((n.popIndx != r) && (translocateIf != null))
                                    {
                                        double rd = GetObjVal(translocateIf);
                                        if (rd >= 1.0)
                                            sautosuppress = true;
                                        else
                                        {
                                            if (newRand.NextDouble() < rd) sautosuppress = true;
                                            else sautosuppress = false;
                                        }
                                    }
                                    indiv = probRound(GetObjVal(n.smfun[j]));
                                    if (indiv > 0)
                                    {
                                        /* This section handles holding pen and source pop recordkeeping */
                                        if (sautosuppress)
                                        {
                                            // The request is capped at the pen's males of this
                                            // age. The taken animals are removed from the pen and
                                            // counted as harvested from it.
                                            if (indiv > fromPopn.nmm[j]) indiv = fromPopn.nmm[j];
                                            fromPopn.nmm[j] -= indiv;
                                            fromPopn.nharvested += indiv;
                                        }
                                        // nsupplemented counts the animals before the survival
                                        // loss below, so it can exceed what is actually added to
                                        // nmm.
                                        n.nsupplemented += indiv;

                                        /* This section handles destination population recordkeeping */
                                        if (sautosuppress)
                                        {
                                            // translocateRelSurv is a percentage, scaled and
                                            // clamped to 0..1. For example, 80 gives 0.8, so 10
                                            // moved animals become probRound(8.0) arriving.
                                            double rs = 0.01 * GetObjVal(translocateRelSurv);
                                            rs = limitRange(rs, 0, 1);
                                            indiv = probRound(rs * indiv);
                                        }
                                        n.nmm[j] += indiv;
                                    }
                                }

                                /* Now for age of first breeding until the last age */
                                vars[0] = mba;          //Males, first age of breeding
                                // From the first breeding age upward, a single request smfun[mba]
                                // covers all older age classes together. That request is spread
                                // over them in proportion to the pen's age structure.
                                if ((n.popIndx != r) && (translocateIf != null))
                                {
                                    double rd = GetObjVal(translocateIf);
                                    if (rd >= 1.0)
                                        sautosuppress = true;
                                    else
                                    {
                                        if (newRand.NextDouble() < rd) sautosuppress = true;
                                        else sautosuppress = false;
                                    }
                                }
                                // vars[0] is still mba here, so the request is evaluated as for
                                // the first breeding age.
                                indiv = probRound(GetObjVal(n.smfun[mba]));
                                /* If indiv > 0, age at or above first reproduction */
                                if (indiv > 0)
                                {
                                    // Animals not drawn from the pen are all placed in age class
                                    // mba, and no survival loss is applied to them.
                                    if (!sautosuppress)
                                    {
                                        n.nmm[mba] += indiv;
                                        n.nsupplemented += indiv;
                                    }
                                    else
                                    {
                                        // nm[mba] is the denominator for the share taken from each
                                        // age class. When the request reaches it, every
                                        // breeding-age male in the pen is moved.
                                        bool supalltoageclass = indiv >= fromPopn.nm[mba];
                                        if (supalltoageclass)
                                        {
                                            // In this branch the harvested and supplemented totals
                                            // are updated once here, so the age loop below only
                                            // transfers survivors.
                                            indiv = fromPopn.nm[mba];
                                            fromPopn.nharvested += indiv;
                                            n.nsupplemented += indiv;
                                        }
                                        // rderr is the share of each age class to move, and rd
                                        // carries the unplaced fraction forward. With pen classes
                                        // of 5 and 5, nm[mba] 10 and indiv 3, rderr is 0.3. The
                                        // first class gets rd 1.5; if it rounds to 1, the
                                        // remaining 0.5 is added to the next class's 1.5 to give
                                        // 2, for 3 in total. In the move-all branch rderr is never
                                        // read, so a zero nm[mba] there does no harm.
                                        double rd = 0.0, rderr = (double)indiv / (double)fromPopn.nm[mba];

                                        for (int j = mba; j <= maxage; j++)      //Go from first age of breeding to maxage
                                        {
                                            vars[0] = j;
                                            // Setting vars[0] before evaluating lets the relative
                                            // survival depend on age.
                                            double rs = 0.01 * GetObjVal(translocateRelSurv);
                                            rs = limitRange(rs, 0, 1);
                                            if (supalltoageclass)
                                            {
                                                // The whole age class leaves the pen; only its
                                                // survivors are added to the recipient.
                                                int irs = fromPopn.nmm[j];
                                                irs = probRound(rs * irs);
                                                n.nmm[j] += irs;
                                                fromPopn.nmm[j] = 0;
                                            }
                                            else
                                            {
                                                rd += rderr * fromPopn.nmm[j];      //Distribute indiv over age classes
                                                indiv = probRound(rd);     //Individuals to supplement
                                                // The rounded share is kept between zero and the
                                                // animals actually present in this class.
                                                if (indiv > fromPopn.nmm[j]) indiv = fromPopn.nmm[j];
                                                if (indiv < 0) indiv = 0;
                                                // Subtracting the integer actually moved keeps the
                                                // rounding error in rd, so it carries into the next
                                                // age class instead of being lost.
                                                rd -= indiv;
                                                /* For the age-dependent mortality */
                                                fromPopn.nmm[j] -= indiv;    //Remaining animals
                                                n.nsupplemented += indiv;    //For n's accounting for supplementing
                                                fromPopn.nharvested += indiv;//For fromPopn's accounting for losing some indivs
                                                // Survival is applied only after the pen and
                                                // accounting totals have been updated with the full
                                                // number removed.
                                                indiv = probRound(rs * indiv);//Now diminish # translocated
                                                n.nmm[j] += indiv;
                                            }
                                        }/* For age of first breeding until the last age */
                                    }/* Translocation, from first breeding age to the last age */
                                }
                            }/* Males */

                            // The female block repeats the male logic, using fba, sffun, nff and
                            // nf in place of mba, smfun, nmm and nm.
                            vars[18] = 0;      //Females
                            for (int j = 0; j < fba; j++)      //Go from age zero to first age of breeding
                            {
                                vars[0] = j;     //Females, this age
                                if ((n.popIndx != r) && (translocateIf != null))
                                {
                                    double rd = GetObjVal(translocateIf);
                                    if (rd >= 1.0)
                                        sautosuppress = true;
                                    else
                                    {
                                        if (newRand.NextDouble() < rd) sautosuppress = true;
                                        else sautosuppress = false;
                                    }
                                }
                                indiv = probRound(GetObjVal(n.sffun[j]));
                                if (indiv > 0)
                                {
                                    /* This section handles holding pen and source pop recordkeeping */
                                    if (sautosuppress)
                                    {
                                        if (indiv > fromPopn.nff[j]) indiv = fromPopn.nff[j];
                                        fromPopn.nff[j] -= indiv;
                                        fromPopn.nharvested += indiv;
                                    }
                                    n.nsupplemented += indiv;

                                    /* This section handles destination population recordkeeping */
                                    if (sautosuppress)
                                    {
                                        double rs = 0.01 * GetObjVal(translocateRelSurv);
                                        rs = limitRange(rs, 0, 1);
                                        indiv = probRound(rs * indiv);
                                    }
                                    n.nff[j] += indiv;           //Individuals supplemented
                                }
                            }

                            vars[0] = fba;    //Females, at first age of breeding
                            if ((n.popIndx != r) && (translocateIf != null))
                            {
                                double rd = GetObjVal(translocateIf);
                                if (rd >= 1.0)
                                    sautosuppress = true;
                                else
                                {
                                    if (newRand.NextDouble() < rd) sautosuppress = true;
                                    else sautosuppress = false;
                                }
                            }
                            // One request, sffun[fba], covers all females from the first breeding
                            // age through maxage.
                            indiv = probRound(GetObjVal(n.sffun[fba]));
                            if (indiv > 0)
                            {
                                if (!sautosuppress)
                                {
                                    n.nff[fba] += indiv;          //Females at first age of breeding
                                    n.nsupplemented += indiv;
                                }
                                else
                                {
                                    // When the request meets or exceeds the pen's breeding-age
                                    // females, all of them are moved and the totals are updated
                                    // here once.
                                    bool supalltoageclass = indiv >= fromPopn.nf[fba];
                                    if (supalltoageclass)
                                    {
                                        indiv = fromPopn.nf[fba];
                                        fromPopn.nharvested += indiv;
                                        n.nsupplemented += indiv;
                                    }
                                    // Carries the fractional remainder across age classes, the
                                    // same way as for males.
                                    double rd = 0.0, rderr = (double)indiv / (double)fromPopn.nf[fba];

                                    for (int j = fba; j <= maxage; j++)      //Go from first age of breeding to maxage
                                    {
                                        vars[0] = j;
                                        double rs = 0.01 * GetObjVal(translocateRelSurv);
                                        rs = limitRange(rs, 0, 1);
                                        if (supalltoageclass)
                                        {
                                            indiv = fromPopn.nff[j];
                                            indiv = probRound(rs * indiv);
                                            n.nff[j] += indiv;
                                            fromPopn.nff[j] = 0;
                                        }
                                        else
                                        {
                                            // Adds this class's proportional share to the carried
                                            // remainder before rounding.
                                            rd += rderr * fromPopn.nff[j];
                                            indiv = probRound(rd);     //Individuals to supplement
                                            if (indiv > fromPopn.nff[j]) indiv = fromPopn.nff[j];
                                            if (indiv < 0) indiv = 0;
                                            rd -= indiv;
                                            fromPopn.nff[j] -= indiv;
                                            n.nsupplemented += indiv;
                                            fromPopn.nharvested += indiv;
                                            indiv = probRound(rs * indiv);
                                            n.nff[j] += indiv;           //Individuals supplemented
                                        }
                                    }
                                }
                            }
                            // Both the pen and the recipient have had age-class counts changed
                            // directly, so each is re-tallied before the next recipient is
                            // handled.
                            fromPopn.pb_Tally();
                            n.pb_Tally();
                        }
                    }
                }
            }
            catch
            {
                // Only the first error message is kept; a message already set by an earlier
                // failure is not overwritten.
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in pb_Translocate";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sums ln(lambda) and its square for each population and for the metapopulation, so that a
        /// mean and variance of growth can be formed later. The sums are kept separately for years
        /// with harvest or supplementation and for years without, and they are also added to the
        /// census entry for this census.
        /// </summary>
        private bool rCalc()
        {
            ///This method tallies the log of r (intrinsic rate of change) for the year
            bool hdisaster = false;
            try
            {
                double rd;
                // If rates are taken before Census increments ctCensus, cyr is moved ahead by one
                // so the figures go into the same slot that Census will fill.
                int cyr = ctCensus;
                if (rBeforeCensus) cyr++;

                // Global values are loaded before any population's values, since later evaluation
                // may depend on both.
                fillGV();

                foreach (Population n in pops)        // For each pop 
                {
                    // If any population was harvested or supplemented this year, the
                    // metapopulation's rate is filed with the managed years.
                    if (n.hyear || n.syear)
                    {
                        hdisaster = true;
                    }
                    // Skipping zero counts avoids ln(0) and division by zero.
                    if (n.N != 0 && n.N0 != 0 && !n.pextinct)        //Can't take ln(0), or divide by zero
                    {
                        /* Senescense leaves n.N at 0 */
                        if (!n.fillPopVars(false))
                        {
                            return false;
                        }
                        // pextinct is checked again because fillPopVars has just refreshed the
                        // population's values.
                        if (!n.pextinct)
                        {
                            // Compares Nn with N0, the count that Census stores every nCensus-th
                            // census. For example, Nn 110 with N0 100 gives ln 1.1, about 0.0953.
                            rd = Math.Log((double)n.Nn / (double)n.N0);  //Log(lambda)
                            if (n.hyear || n.syear)
                            {
                                n.hnlam++;
                                n.hslam += rd;
                                n.hvlam += rd * rd;
                            }
                            else
                            {
                                n.nlam++;
                                n.slam += rd;
                                n.vlam += rd * rd;
                            }
                            // The census entry is read into a local, updated and written back into
                            // yrcensus; the write-back keeps the change if census is a value type.
                            census ccensus = n.yrcensus[cyr];
                            ccensus.nlambda++;
                            ccensus.slambda += rd;
                            ccensus.vlambda += rd * rd;
                            n.yrcensus[cyr] = ccensus;
                        }
                    }
                }
                // The metapopulation is tracked only with more than one population. It uses N
                // rather than Nn in the ratio.
                if (nPops > 1 && !metapop.mextinct && metapop.N0 > 0 && metapop.N > 0)
                {
                    if (!metapop.fillPopVars(false))
                    {
                        return false;
                    }
                    if (!metapop.mextinct)
                    {
                        rd = Math.Log((double)metapop.N / (double)metapop.N0);  //Log(lambda)
                        if (hdisaster)
                        {
                            metapop.hnlam++;
                            metapop.hslam += rd;
                            metapop.hvlam += rd * rd;
                        }
                        else
                        {
                            metapop.nlam++;
                            metapop.slam += rd;
                            metapop.vlam += rd * rd;
                        }
                        census ccensus = metapop.yrcensus[cyr];
                        ccensus.nlambda++;
                        ccensus.slambda += rd;
                        ccensus.vlambda += rd * rd;
                        metapop.yrcensus[cyr] = ccensus;
                    }
                }
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in rCalc";
                return false;
            }
            return true;
        }

        /// <summary>
        /// For each population whose count exceeds carrying capacity k1, removes the excess by
        /// killing eligible animals. They are chosen either at random or in order of an individual
        /// state, depending on KPriority.
        /// </summary>
        private bool Ktruncation()
        {
            try
            {
                fillGV();

                foreach (Population p in pops)
                {
                    // Population values are loaded only when an expression that may read them is
                    // about to be evaluated.
                    if (Kadults || AllowK || p.kfun.GetType() == typeof(EvaluatorLibrary.Evaluator))
                    {
                        if (!p.fillPopVars(false))
                        {
                            return false;
                        }
                    }
                    // By default the population's N is compared with K. With Kadults, the value of
                    // KNfunc is compared instead.
                    double k2adults = p.N;
                    if (Kadults)
                    {
                        k2adults = GetObjVal(KNfunc);
                    }

                    // When kfun is an evaluator, K is recomputed each year and shifted by Kdiff.
                    // Otherwise the stored k1 is used unchanged.
                    if (p.kfun.GetType() == typeof(EvaluatorLibrary.Evaluator))
                    {
                        p.k1 = GetObjVal(p.kfun);
                        p.k1 += p.Kdiff;
                    }

                    if (k2adults > p.k1)
                    {
                        /// List klist will hold those animals eligible
                        List<Animal> klist = new List<Animal>();     //Holds animals for K enforcement

                        double rk2ktrunc;       //(Nn - K) as a real number
                        for (int i = 0; i < p.anims.Count; i++)
                        {
                            Animal animal = p.anims[i];
                            if (animal.alive)
                            {
                                // KAllow gives each living animal's chance of being eligible for
                                // removal. A value of 0 or less excludes it, 1 or more always
                                // includes it, and values in between use a random draw.
                                if (AllowK)
                                {
                                    animal.fillIndivVars();
                                    double kallow = GetObjVal(KAllow);
                                    if (kallow <= 0 || (kallow < 1.0 && newRand.NextDouble() > kallow))
                                        continue;
                                }
                                /* Truncate eligible animals */
                                klist.Add(animal);
                            }
                        }
                        // The number of animals above K, still as a real number.
                        rk2ktrunc = k2adults - p.k1;

                        if (KPriority == (int)KTruncationPriority.Random)
                        {
                            // Each eligible animal dies with probability excess / count. For
                            // example, a count of 120 with K 100 gives 1/6. When AllowK has left
                            // some animals out, the expected deaths are fewer than the excess.
                            double pctcut = rk2ktrunc / k2adults;
                            for (int i = 0; i < klist.Count; i++)
                            {
                                Animal animal = klist[i];
                                if ((pctcut >= 1.0) || (newRand.NextDouble() < pctcut))
                                {
                                    animal.death();
                                    p.ntruncated++;
                                }
                            }
                        }
                        else
                        {
                            // The priority methods remove a whole number of animals, capped below
                            // at the size of the eligible list.
                            int ntruncate = probRound(rk2ktrunc);

                            // The first call sorts the list by fresh random keys. The second
                            // replaces each aRand with the priority value and sorts again.
                            if (!sortK(klist, true)) { return false; }

                            if (!sortK(klist, false)) { return false; }

                            if (ntruncate > klist.Count) ntruncate = klist.Count;
                            int n = 0;
                            for (int i = 0; i < ntruncate; i++)
                            {
                                // With a stored state (positive KPriority), the sorted order stays
                                // fixed and the index n walks down it. With a recomputed state
                                // (negative KPriority), each death may change the others' values,
                                // so the head is removed, the list is re-sorted, and the front
                                // element is taken each time.
                                Animal animal = klist[n];
                                animal.death();
                                p.ntruncated++;

                                ///Sorted list must be re-sorted after each animal if priority is based on independent variable
                                if (KPriority < 0)
                                {
                                    klist.RemoveAt(0);
                                    if (!sortK(klist, false)) { return false; }
                                }
                                else
                                    ++n;
                            }
                        }
                    }
                }
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in Ktruncation";
                return false;
            }
            return true;
        }

        /// <param name="randK">bool that indicates anims are randomly sorted K</param>
        private bool sortK(List<Animal> alist, bool randK)
        {
            // Sorts animals by aRand using CompareAnims. aRand holds either a random integer or a
            // scaled individual-state value chosen by KPriority.
            try
            {
                if (randK)
                {
                    foreach (Animal animal in alist)
                    {
                        animal.aRand = newRand.Next();
                    }
                }
                else
                {
                    // The absolute value of KPriority is a one-based index into isstates and
                    // isfuncs; its sign only chooses whether the state is recomputed.
                    int n = KPriority;
                    if (n < 0) n = -n;
                    foreach (Animal animal in alist)
                    {
                        if (KPriority < 0)      //Independent variable 
                        {
                            // For negative priorities, the state is re-evaluated now from this
                            // animal's current variables and stored before use.
                            animal.fillIndivVars();
                            animal.isstates[n - 1] = GetObjVal(isfuncs[n - 1].TransState);
                        }
                        // Scaling by 10,000,000 and truncating to an integer keeps seven decimal
                        // places; for example, 0.12345678 becomes 1234567. States that differ by
                        // less than that get equal keys.
                        animal.aRand = (int)(10000000 * animal.isstates[n - 1]);   //Seven decimal digits of resolution per Independent Variable
                    }
                }
                alist.Sort(new Comparison<Animal>(CompareAnims));
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in sortK";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Counts a census. It refreshes each population's values, stores the base count N0 every
        /// nCensus-th census, writes yearly reports, and keeps per-run totals of extinction,
        /// recolonization and re-extinction times.
        /// </summary>
        private bool Census()
        {
            /* Normal year at the completion of this method, year has not yet been incremented, 
                so counting for years starts from 1 to nyears */
            if (year == 0) return true;     //Don't do stats for first (calibration) year
            // Year 0 returns early, so ctCensus counts only the censuses of simulated years.
            try
            {
                // mod is taken before ctCensus increments and cycles 1..nCensus. With nCensus 2,
                // successive censuses give 1, 2, 1, 2, and N0 is reset on each second one.
                int mod = 1 + (ctCensus % nCensus);
                ctCensus++;     //Census year in the model

                // specvars[15] exposes the running census count to evaluated expressions.
                specvars[15] = ctCensus;

                if (!popbase)
                {
                    shrink(true);
                }
                foreach (Population p in pops)
                {
                    if (!p.fillPopVars())
                    {
                        return false;
                    }
                    if (mod == nCensus) p.N0 = p.Nn;
                    p.gv(year);     //Tally GVals
                    // Yearly detail is written only for the first censusRuns runs.
                    if (censusRuns > run)
                    {
                        p.yreport(year, ctCensus);
                    }
                    // At the final census of the run, the age-class counts up to the first
                    // breeding age are added into the run totals tnm and tnf.
                    if (ctCensus == nYears * nCensus)
                    {
                        for (int j = 0; j <= mba; j++)
                        {
                            p.tnm[j] += p.nm[j];
                        }
                        for (int j = 0; j <= fba; j++)
                        {
                            p.tnf[j] += p.nf[j];
                        }
                    }
                    // extinct holds the year the current extinction began, or 0 while extant.
                    // recol holds the year of the latest recolonization, or 0 if there has been
                    // none.
                    if (p.pextinct)
                    {   //Pop census is zero or fewer
                        census ccensus = p.yrcensus[ctCensus];
                        ccensus.next++;
                        if (p.extinct == 0)       //First of potentially several extinctions this run
                        {
                            // Times are taken only at the start of an extinction; later years of
                            // the same extinction only add to next.
                            p.extinct = year;
                            if (p.recol == 0)     //First time extinct for this run
                            {
                                ccensus.stex += year;   //static Time to extinction for the timeseries 
                                ccensus.vtex += (double)year * (double)year;
                                ccensus.ntex++;
                                p.ste += year;   //We'll want to calc and report variance in time to extinction for this run, too
                                p.sste += (double)year * (double)year;
                                ccensus.ne++;
                            }
                            else                  //Re-colonized, now extinct again
                            {
                                // Re-extinction time is measured from recolonization. For example,
                                // recolonized in year 15 and extinct again in year 22 adds 7 to
                                // stre.
                                p.stre += year - p.recol;   //We'll want to calc and report variance in time to extinction for this run, too
                                p.sstre += (double)(year - p.recol) * (double)(year - p.recol);
                            }
                        }
                        p.yrcensus[ctCensus] = ccensus;
                    }
                    else    //Pop is not extinct in this census, reset extinct to zero
                    {
                        // Recolonization ends an extinction, and its length is recorded. For
                        // example, extinct from year 10 and populated again in year 15 adds 5 to
                        // strecol.
                        if (p.extinct > 0)     //This is populated, ended a string of extinctions
                        {
                            p.recol = year;
                            p.nrecol++;
                            p.strecol += year - p.extinct;
                            p.sstrecol += (double)(year - p.extinct) * (double)(year - p.extinct);
                        }
                        p.extinct = 0;
                    }
                }
                if (nPops > 1)
                {
                    // Unlike the populations, the metapopulation's N0 is taken from N before
                    // fillPopVars refreshes it.
                    if (mod == nCensus) metapop.N0 = metapop.N;
                    if (!metapop.fillPopVars())
                    {
                        return false;
                    }
                    metapop.gv(year);
                    // At the final census, the metapopulation's age-class counts are added into
                    // its run totals, as for each population.
                    if (ctCensus == nYears * nCensus)
                    {
                        for (int j = 0; j <= mba; j++)
                        {
                            metapop.tnm[j] += metapop.nm[j];
                        }
                        for (int j = 0; j <= fba; j++)
                        {
                            metapop.tnf[j] += metapop.nf[j];
                        }
                    }
                    if (metapop.mextinct)
                    {
                        census ccensus = metapop.yrcensus[ctCensus];
                        ccensus.next++;
                        /// if Extinct year == 0 means that the pop has just gone extinct
                        if (metapop.extinct == 0)       //First of potentially several extinctions this run
                        {
                            metapop.extinct = year;      // time of Extinction (btw 1 and nyrs)
                            if (metapop.recol == 0)     //First time extinct for this run
                            {
                                /// Sum of Time of Extinctions across Runs of this Scenario
                                ccensus.stex += year;   //static Time to extinction for the timeseries 
                                ccensus.vtex += (double)year * (double)year;   // variance of Time of Extinction
                                ccensus.ntex++;
                                metapop.ste += year;   //We'll want to calc and report variance in time to extinction for this run, too
                                metapop.sste += (double)year * (double)year;
                                ccensus.ne++;
                            }
                            else                  //Re-colonized, now extinct again
                            {
                                /// Sum of Times of Restoration across Censuses
                                metapop.stre += year - metapop.recol;   //We'll want to calc and report variance in time to extinction for this run, too
                                metapop.sstre += (double)(year - metapop.recol) * (double)(year - metapop.recol);
                            }
                        }
                        metapop.yrcensus[ctCensus] = ccensus;
                    }
                    else    //Pop is not extinct in this census, indicate by setting extinct to zero
                    {
                        if (metapop.extinct > 0)     //This is populated, ended a string of extinctions
                        {
                            metapop.recol = year;
                            metapop.nrecol++;
                            metapop.strecol += year - metapop.extinct;
                            metapop.sstrecol += (double)(year - metapop.extinct) * (double)(year - metapop.extinct);
                        }
                        metapop.extinct = 0;
                    }
                }
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in Census";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the scaling factors rnr, irnr (1 / runs) and irnp (1 / populations, excluding the
        /// last when excludeLastPop), then writes per-population, metapopulation and genetic
        /// reports.
        /// </summary>
        public bool report() //Timeseries output recording to OutFileName
        {
            try
            {
                rnr = nRuns;
                irnr = 1.0 / rnr;
                if (excludeLastPop) irnp = 1.0 / (nPops - 1);
                else irnp = 1.0 / nPops;

                // In these modes no file is opened here, and allele reporting also requires
                // STAllOutput.
                if (ST || isSTbase || isAM)
                {
                    foreach (Population p in pops)
                        preport(p);
                    if (nPops > 1) metareport();
                    if (!popbase && outAlleleFreqs && STAllOutput) greport();
                }
                else
                {
                    // The file is opened in append mode through the outWriter field, which
                    // preport, metareport and reportgd write to. It is closed before greport runs.
                    using (outWriter = new StreamWriter(OutFileName, true))
                    {
                        foreach (Population p in pops)
                        {
                            outWriter.WriteLine();
                            int indx = p.popIndx + 1;
                            outWriter.WriteLine("Population " + indx.ToString() + ": " + p.name);
                            preport(p);
                        }
                        if (nPops > 1)
                        {
                            outWriter.WriteLine();
                            outWriter.WriteLine("Metapopulation: ********  Metapopulation Summary  ********");
                            metareport();
                            if (!popbase)
                            {
                                reportgd();
                            }
                        }
                    }
                    if (!popbase && outAlleleFreqs)
                    {
                        greport();
                    }
                }
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in report()";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Record outcomes of each run, one line in the model's OutFile
        /// </summary>
        /// <param name="ir">Number of the run (zero-based, which we change to one-based)</param>
        private void ireport(int ir) //Reports outcome of runs
        {
            // Writes one semicolon-separated line for a run to runWriter: the run number, then
            // fields per population, then the metapopulation, then global states. With ST or
            // isSTbase it writes only when STAllOutput is set; with isAM it writes only when the
            // scenario name contains "choice(".
            if (ST || isSTbase) { if (!STAllOutput) return; }
            if (isAM && (!name.Contains("choice("))) return;
            if (popbase)
            {
                pb_ireport(ir);
                return;
            }
            try
            {
                int run = ir + 1;
                StreamWriter w = runWriter;
                w.Write(run.ToString().PadLeft(4));
                // Global state values are printed unless every population and the metapopulation
                // are extinct and includeExtinctPSTallies is off.
                bool fExtinct = includeExtinctPSTallies;
                foreach (Population p in pops)
                {
                    // het and hom are stored as percentages and printed as fractions.
                    double het = p.het * 0.01;
                    double hom = p.hom * 0.01;
                    if (p.extinct == 0)
                    {
                        fExtinct = true;    /// Print a line of data if ANY population was extant
                        // For an extant population the extinction-year field is left blank,
                        // followed by N0, He, Ho, alleles and the population states.
                        w.Write(";     ;" + p.N0.ToString().PadLeft(5) + ";" + het.ToString("0.0000") + ";" + hom.ToString("0.0000") + ";" + p.alleles.ToString("0.00"));
                        for (int j = 0; j < pstates; j++) w.Write("; " + p.psstates[j].ToString("0.00000"));
                    }
                    else
                    {
                        if (includeExtinctGDTallies)
                        {
                            w.Write(";     ;" + p.N0.ToString().PadLeft(5) + ";" + het.ToString("0.0000") + ";" + hom.ToString("0.0000") + ";" + p.alleles.ToString("0.00"));
                        }
                        else
                        {
                            // An extinct population prints its extinction year and N0, with blank
                            // genetic fields, so every row keeps the same columns.
                            w.Write(";" + p.extinct.ToString().PadLeft(5) + ";" + p.N0.ToString().PadLeft(5) + ";      ;      ;      ");
                        }
                        if (includeExtinctPSTallies)
                        {
                            for (int j = 0; j < pstates; j++) w.Write("; " + p.psstates[j].ToString("0.00000"));
                        }
                        else
                        {
                            // Blank fields in place of states keep the column count fixed.
                            for (int j = 0; j < pstates; j++) w.Write("; ");
                        }
                    }
                }

                /// Metapopulation He, Ho
                if (nPops > 1)
                {
                    double het = metapop.het * 0.01;
                    double hom = metapop.hom * 0.01;

                    // Math.Max keeps the array size non-negative if pstates is negative.
                    double[] mpPSphenotype = new double[Math.Max(pstates, 0)];
                    for (int j = 0; j < pstates; j++)
                    {
                        // Metapopulation states are the plain mean over populations, leaving out
                        // the last one when excludeLastPop.
                        int npops = nPops;
                        if (excludeLastPop) npops--;
                        for (int i = 0; i < npops; i++)
                        {
                            mpPSphenotype[j] += (pops[i]).psstates[j];
                        }
                        mpPSphenotype[j] /= npops;
                    }

                    if (metapop.extinct == 0)
                    {
                        fExtinct = true;
                        w.Write(";     ;" + metapop.N0.ToString().PadLeft(5) + ";" + het.ToString("0.0000") + ";" + hom.ToString("0.0000") + ";" + metapop.alleles.ToString("0.00"));
                        for (int j = 0; j < pstates; j++) 
                            w.Write("; " + mpPSphenotype[j].ToString("0.00000"));
                    }
                    else
                    {
                        w.Write(";" + metapop.extinct.ToString().PadLeft(5) + ";" + metapop.N0.ToString().PadLeft(5) + ";      ;      ;      ");
                        if (includeExtinctPSTallies)
                            for (int j = 0; j < pstates; j++) w.Write("; " + mpPSphenotype[j].ToString("0.00000"));
                        else
                            for (int j = 0; j < pstates; j++) w.Write("; ");
                    }
                }
                for (int j = 0; j < gstates; j++)
                {
                    if (fExtinct)
                    {
                        w.Write("; " + gsvars[j].ToString("0.00000"));
                    }
                    else
                    {
                        w.Write("; ");
                    }
                }
                w.WriteLine();
            }
            catch
            {
                // Failures are recorded but not returned, so the caller carries on after a bad
                // line.
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in ireport()";
            }
        }

        /// <summary>
        /// Writes the same run line as ireport but without the heterozygosity, homozygosity and
        /// allele columns. It uses the same rules for skipping, for blank fields when extinct and
        /// for printing global states.
        /// </summary>
        private void pb_ireport(int ir)
        {
            /* Reports outcome of run to OutFile */
            if (ST || isSTbase) { if (!STAllOutput) return; }
            if (isAM && (!name.Contains("choice("))) return;
            int run = ir + 1;
            try
            {
                StreamWriter w = runWriter;
                w.Write(run.ToString().PadLeft(4));
                bool fExtinct = includeExtinctPSTallies;

                foreach (Population p in pops)
                {
                    if (p.extinct == 0)
                    {
                        fExtinct = true;    //Print a line of data if ANY population was extant
                        w.Write(";     ;" + p.N0.ToString().PadLeft(5));
                        for (int j = 0; j < pstates; j++) w.Write("; " + p.psstates[j].ToString("0.00000"));
                    }
                    else
                    {
                        // An extinct population shows its extinction year in the field that is
                        // left blank for an extant one.
                        w.Write(";" + p.extinct.ToString().PadLeft(5) + ";" + p.N0.ToString().PadLeft(5));
                        if (includeExtinctPSTallies)
                            for (int j = 0; j < pstates; j++) w.Write("; " + p.psstates[j].ToString("0.00000"));
                        else
                            for (int j = 0; j < pstates; j++) w.Write("; ");
                    }
                }

                if (nPops > 1)
                {
                    // Means population states over all populations, or all but the last with
                    // excludeLastPop, as in ireport.
                    double[] mpPSphenotype = new double[Math.Max(pstates, 0)];
                    for (int j = 0; j < pstates; j++)
                    {
                        int npops = nPops;
                        if (excludeLastPop) npops--;
                        for (int i = 0; i < npops; i++)
                        {
                            mpPSphenotype[j] += (pops[i]).psstates[j];
                        }
                        mpPSphenotype[j] /= npops;
                    }

                    if (metapop.extinct == 0)
                    {
                        fExtinct = true;
                        w.Write(";     ;" + metapop.N0.ToString().PadLeft(5));
                        for (int j = 0; j < pstates; j++) 
                            w.Write("; " + mpPSphenotype[j].ToString("0.00000"));
                    }
                    else
                    {
                        w.Write(";" + metapop.extinct.ToString().PadLeft(5) + ";" + metapop.N0.ToString().PadLeft(5));
                        if (includeExtinctPSTallies)
                            for (int j = 0; j < pstates; j++) w.Write("; " + mpPSphenotype[j].ToString("0.00000"));
                        else
                            for (int j = 0; j < pstates; j++) w.Write("; ");
                    }
                }
                for (int j = 0; j < gstates; j++)
                {
                    if (fExtinct)
                    {
                        w.Write("; " + gsvars[j].ToString("0.00000"));
                    }
                    else
                    {
                        w.Write("; ");
                    }
                }
                w.WriteLine();
            }
            catch
            {
                // Errors are stored in vpj.v10Error only; nothing is returned to the caller.
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in pb_ireport";
            }
        }
    }
}
