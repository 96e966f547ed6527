/*
 * Moves animals out of a holding-pen population into the other populations that are due for
 * supplementation this year. A first pass sets each population's syear flag from its supplement
 * schedule and density function, and the method returns early if no population is due. Live
 * animals in the holding pen are then sorted into buckets by sex and ageB. Populations are visited
 * in index order, or in random order with the holding pen last. For each age, the count from smfun
 * or sffun is met either by creating new animals or by drawing animals at random from the pen
 * buckets. Drawn animals may be screened by translocateCriteria, and then either die or are moved
 * with amove. The vars array is shared state: vars[0], vars[18] and vars[19] must be set before
 * each GetObjVal call that reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace vortex10lib
{
    partial class Scenario
    {
        /** @uml
         *   \begin{figure}[htb!]
         *   \caption{Translocate flow chart \ldots}
         *   \label{fig:Translocate_flowchart}
         *   \includegraphics[angle=90,scale=0.4]{Translocate_flowchart-Translocate}
         *   \end{figure}
         *   }
         */
        /** 
         * @brief Translocate animals from the holding pen into the populations supplemented this year.
         * For each sex and age the number to move comes from the supplementation functions.
         * Animals are picked at random from the holding pen, optionally filtered by the
         * translocation criteria, and survive the move with the relative survival rate.
         * Supplementing the holding pen itself, or a population whose translocation condition
         * fails, adds new animals instead.
         */
        /**@vir
         *   \begin{figure}[htb!]
         *   \caption[Translocate pseudo code]{Translocate pseudo code \ldots}
         *   \label{fig:Translocate_phcode}
         *   \includegraphics[scale=0.6]{Translocate_flowchart-Translocate}
         *   \end{figure}
         *   }
         */
        public bool Translocate()       // act on any  pending translocations, if any
        {
            // reqs updated 08-dec-2013 to define regulated behavior
            try
            {
                // suppflag records whether any population is due this year. emig picks between
                // drawing animals from the holding pen (true) and creating new animals (false).
                bool suppflag = false, emig = true;
                // find MPops index of holding pen, mod wrap around if needed
                int iii = HoldingPen - 1;       // make base 0  -1
                // HoldingPen is one-based. An index outside 0..nPops-1 falls back to the last
                // population: with nPops 4, HoldingPen 0 gives -1 and HoldingPen 5 gives 4, and
                // both become 3.
                if ((iii < 0) || (iii > nPops - 1))
                    iii = nPops - 1;            // default to last
                // set up to query by age vars, ASSUMES denspopvar queries by age!!!
                fillGV();
                // determine if supp OR hmode==plan
                foreach (Population MPOP in pops)
                {
                    // syear is cleared for every population here, so a population without supp
                    // keeps syear false and is skipped in the second pass.
                    MPOP.syear = false;
                    // Execute only if MPOP.supp is true.
                    if (MPOP.supp)
                    {
                        if (!MPOP.fillPopVars(false))
                            return false;
                        // A population is due only inside its supplement window and on years that
                        // are a whole number of increments past the start. With start 5, end 12
                        // and increment 3, years 5, 8 and 11 qualify.
                        if ((year <= MPOP.suppEnd) && (year >= MPOP.suppStart) && (((year - MPOP.suppStart) % MPOP.suppIncr) == 0))
                        {
                            double densd = GetObjVal(MPOP.sdensfun);
                            // The density function acts as a probability. A value of 1 or more
                            // always supplements; otherwise a uniform draw below it does, so 0.25
                            // passes about one eligible year in four.
                            if (densd >= 1.0)   // if >= can't be this year
                                suppflag = MPOP.syear = true;
                            else if (newRand.NextDouble() < densd)      // see if supp for this pop this year
                                suppflag = MPOP.syear = true;
                        }
                    }
                }
                // Returning here skips building the buckets when nothing is due.
                if (!suppflag)
                    return true;    // none to translocate

                // create array per sex of list of animals by age
                List<List<Animal>> male = new List<List<Animal>>();
                // Male buckets cover ages 0..mba and female buckets cover ages 0..fba. The pen
                // loop indexes them by ageB, so ageB has to stay within those ranges.
                for (int a = 0; a <= mba; a++)
                {
                    male.Add(new List<Animal>());
                }

                List<List<Animal>> female = new List<List<Animal>>();
                for (int a = 0; a <= fba; a++)
                {
                    female.Add(new List<Animal>());
                }

                // get the holding pen animals
                foreach (Animal A in pops[iii].anims)
                {
                    if (A.alive)
                    {
                        // Any animal that is not female goes into the male buckets.
                        if (A.sex == Sex.Female)
                            female[A.ageB].Add(A);
                        else
                            male[A.ageB].Add(A);
                    }
                }

                // get order of pops to use for supplementation
                int[] popblist = new int[nPops];
                // Population indexes other than the pen are drawn without replacement. With nPops
                // 4 and the pen at 1, t starts as {0,2,3}, those three indexes fill slots 0..2 in
                // random order, and slot 3 gets 1.
                if (translocateRandomSequence)
                {
                    List<int> t = new List<int>();
                    int j = 0;
                    for (int i = 0; i < nPops; i++)
                    {
                        if (i != iii)
                            t.Add(i);
                    }
                    j = 0;
                    for (int i = 0; i < nPops; i++)
                    {
                        if (i != iii)
                        {
                            int jrand = newRand.Next(t.Count);
                            popblist[j++] = t[jrand];
                            t.RemoveAt(jrand);
                        }
                    }
                    // The loop above fills exactly nPops-1 slots, which leaves the last slot for
                    // the holding pen, so the pen is handled after the other populations.
                    popblist[nPops - 1] = iii;      // put holding Pen last
                }
                else
                {
                    // In index order the holding pen is visited at its own position, so
                    // populations after it see a pen that may already hold new animals.
                    for (int i = 0; i < nPops; i++)
                        popblist[i] = i;    // go in order of population index number
                }
                foreach (int ipop in popblist)
                {
                    Population MPOP = pops[ipop];
                    if (MPOP.syear)
                    {
                        if (!MPOP.fillPopVars(false))
                            return false;
                        // The pen supplements itself with new animals. Other populations draw from
                        // the pen unless translocateIf is set, in which case the per-age test
                        // below decides.
                        if (MPOP.popIndx == iii)
                            emig = false;
                        else if (translocateIf == null)
                            emig = true;
                        // set up to query by age vars, ASSUMES denspopvar queries by age!!!
                        vars[18] = 1.0;     // male
                        // vars[18] is the sex flag and vars[19] is the one-based destination
                        // number. With vars[0] as the age, these feed the translocateIf, smfun and
                        // criteria evaluations below.
                        vars[19] = MPOP.popIndx + 1;        // dest pop #
                        for (int a = 0; a <= mba; a++)
                        {
                            vars[0] = a;
                            // translocateIf is evaluated again for each age as a probability. If
                            // it fails, that age is filled with new animals instead of pen
                            // animals.
                            if ((MPOP.popIndx != iii) && (translocateIf != null))
                            {
                                double v = GetObjVal(translocateIf);
                                if (v >= 1.0)
                                    emig = true;
                                else if (newRand.NextDouble() < v)
                                {
                                    emig = true;
                                }
                                else
                                    emig = false;
                            }
                            // Occassionally move an extra animal (randomly).
                            int prval = probRound(GetObjVal(MPOP.smfun[a]));
                            // For other populations the request is capped at what the pen bucket
                            // holds. The pen itself can receive the full count as new animals.
                            if ((male[a].Count < prval) && (MPOP.popIndx != iii))      // take what's there
                            {
                                prval = male[a].Count;
                            }
                            if (prval > 0)
                            {
                                // New animals are created at age a, and the whole count is added
                                // to nsupplemented at once.
                                if (!emig)
                                {
                                    MPOP.nsupplemented += prval;
                                    for (int j = 0; j < prval; j++)
                                    {
                                        Animal A = new Animal(MPOP, null, null, Sex.Male, a,0.0);     // mark kinship to ancestral pop
                                        // The constructor can set vpj.v10Error, so it is checked
                                        // after every animal.
                                        if (vpj.v10Error != "OK")
                                            return false;
                                        if (iflag && !A.calcKinships())
                                            return false;
                                    }
                                }
                                else
                                {
                                    List<Animal> sortMale = new List<Animal>();
                                    // A criterion whose text is "1" always passes, so screening is
                                    // skipped and no copy is made. The copy shrinks as animals are
                                    // tested, so each pen animal is evaluated at most once for
                                    // this age and population.
                                    if ((translocateCriteria != null) && (translocateCriteria.ToString() != "1"))
                                    {
                                        foreach (Animal A in male[a])
                                        {
                                            sortMale.Add(A);    // make copy to select from
                                        }
                                    }
                                    for (int j = 0; j < prval; j++)
                                    {
                                        if (male[a].Count < 1)
                                            break;
                                        int ir = newRand.Next(male[a].Count);
                                        Animal A = male[a][ir];
                                        if ((translocateCriteria != null) && (translocateCriteria.ToString() != "1"))
                                        {
                                            // An animal that is no longer in the copy has already
                                            // been tested and rejected. Another is drawn from the
                                            // remaining candidates while any are left.
                                            if (!sortMale.Contains(A) && (sortMale.Count > 0))
                                            {
                                                ir = newRand.Next(sortMale.Count);
                                                A = sortMale[ir];
                                            }
                                            double crit = 1;
                                            bool pass = false;
                                            // Each candidate is removed from the copy once tested.
                                            // A value of 1 or more passes, 0 or less fails, and a
                                            // value in between passes when a uniform draw is at or
                                            // below it. On a failure the next random candidate is
                                            // tried.
                                            while (!pass && (sortMale.Count > 0))
                                            {
                                                A.fillIndivVars();
                                                crit = GetObjVal(translocateCriteria);
                                                sortMale.Remove(A);
                                                if (crit >= 1.0)
                                                    pass = true;
                                                else if ((crit <= 0.0) || (crit < newRand.NextDouble()))
                                                {
                                                    if (sortMale.Count > 0)
                                                    {
                                                        ir = newRand.Next(sortMale.Count);
                                                        A = sortMale[ir];
                                                    }
                                                }
                                                else
                                                    pass = true;
                                            }
                                            // If every candidate failed, no further animals of
                                            // this age move to this population.
                                            if (!pass)
                                                break;
                                        }
                                        // Each selected animal counts as supplemented whether or
                                        // not it survives the move. With translocateRelSurv 80,
                                        // about 80% are moved and the rest die.
                                        double surv = 0.01 * GetObjVal(translocateRelSurv);
                                        if (newRand.NextDouble() > surv)
                                        {
                                            A.death();
                                        }
                                        else
                                            amove(A, MPOP.popIndx);
                                        // Removing the animal from the bucket stops it being
                                        // picked again and shrinks what later populations can
                                        // take.
                                        male[a].Remove(A);      // so don't take same animal
                                        MPOP.nsupplemented++;
                                    }
                                }
                            }
                        }
                        // Females go through the same steps as males, using sffun and buckets
                        // bounded by fba.
                        vars[18] = 0.0;     // female
                        for (int a = 0; a <= fba; a++)
                        {
                            vars[0] = a;
                            if ((MPOP.popIndx != iii) && (translocateIf != null))
                            {
                                double v = GetObjVal(translocateIf);
                                if (v >= 1.0)
                                    emig = true;
                                else if (newRand.NextDouble() < v)
                                {
                                    emig = true;
                                }
                                else
                                    emig = false;
                            }

                            // Occassionally move an extra animal (randomly).
                            int prval = probRound(GetObjVal(MPOP.sffun[a]));
                            if ((female[a].Count < prval) && (MPOP.popIndx != iii))      // take what's there
                            {
                                prval = female[a].Count;
                            }
                            if (prval > 0)
                            {
                                if (!emig)
                                {
                                    MPOP.nsupplemented += prval;
                                    for (int j = 0; j < prval; j++)
                                    {
                                        Animal A = new Animal(MPOP, null, null, Sex.Female, a,0.0);     // mark kinship to ancestral pop
                                        if(vpj.v10Error!="OK")
                                            return false;
                                        if (iflag && !A.calcKinships())
                                            return false;
                                    }
                                }
                                else
                                {
                                    List<Animal> sortFemale = new List<Animal>();
                                    if ((translocateCriteria != null) && (translocateCriteria.ToString() != "1"))
                                    {
                                        foreach (Animal A in female[a])
                                        {
                                            sortFemale.Add(A);    // make copy to select from
                                        }
                                    }
                                    for (int j = 0; j < prval; j++)
                                    {
                                        if (female[a].Count < 1)
                                            break;
                                        int ir = newRand.Next(female[a].Count);
                                        Animal A = female[a][ir];
                                        if ((translocateCriteria != null) && (translocateCriteria.ToString() != "1"))
                                        {
                                            if (!sortFemale.Contains(A) && (sortFemale.Count > 0))
                                            {
                                                ir = newRand.Next(sortFemale.Count);
                                                A = sortFemale[ir];
                                            }
                                            double crit = 1.0;
                                            bool pass = false;
                                            while (!pass && (sortFemale.Count>0))
                                            {
                                                A.fillIndivVars();       // recalc each time
                                                crit = GetObjVal(translocateCriteria);
                                                sortFemale.Remove(A);
                                                if (crit >= 1)
                                                    pass = true;
                                                else if ((crit <= 0) || (crit < newRand.NextDouble()))
                                                {
                                                    if (sortFemale.Count > 0)
                                                    {
                                                        ir = newRand.Next(sortFemale.Count);
                                                        A = sortFemale[ir];
                                                    }
                                                }
                                                else
                                                    pass = true;
                                            }
                                            if (!pass)
                                                break;
                                        }
                                        // Here the count goes up before the survival draw, which
                                        // is the same total as in the male loop.
                                        MPOP.nsupplemented++;

                                        double surv = 0.01 * GetObjVal(translocateRelSurv);
                                        if (newRand.NextDouble() > surv)
                                        {
                                            A.death();
                                        }
                                        else
                                            amove(A, MPOP.popIndx);
                                        female[a].Remove(A);      // so don't take same animal
                                    }
                                }
                            }
                        }
                    }  // if MPOP.syear
                }  // foreach MPOP
            }
            catch
            {
                // Only the first error message is kept: a message already set by a callee is not
                // overwritten.
                if (vpj.v10Error == "OK")
                    vpj.v10Error = "Error in Translocate";
                return false;
            }
            return true;
        }
    }
}
