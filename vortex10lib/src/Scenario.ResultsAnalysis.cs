/*
 * Turns the per-census tallies summed over all simulation runs into means, standard deviations and
 * standard errors, and writes them out. preport handles one population and metareport handles the
 * metapopulation. Each walks census 0 through nYears*nCensus and converts raw sums and sums of
 * squares in place to mean and sample SD. It writes each converted record back, then calls outyear
 * and the matching outdaty overload for it. Afterwards it finalizes the lambda, extinction-time
 * and recolonization totals and calls outend or outmend. Shared fields such as tne, newext, pren
 * and metapopr carry state between these methods, so censuses must be visited in order and every
 * population must reach outdaty at census 0 before the metapopulation does.
 */
using System;
using System.Collections.Generic;
using MMMCore;
using System.Windows.Forms;
using System.IO;

namespace vortex10lib
{
    /// <summary>
    /// Performs all analysis operations on a project 
    /// </summary>
    
    public partial class Scenario
    {
            /// <summary>
            /// Finalizes one population's run tallies. One recurrence repeats throughout: from a
            /// count n, a sum s and a sum of squares ss, the sample variance is (ss - s*s/n)/(n-1).
            /// That becomes an SD through Math.Sqrt only above a tiny floor, so rounding that
            /// leaves a near-zero or slightly negative variance gives 0. Then s is divided by n to
            /// give the mean. Example: n=4, s=10, ss=30 gives variance (30-25)/3 = 1.667, SD 1.291
            /// and mean 2.5. Each value is converted exactly once, so a second call on the same
            /// population would treat means as sums.
            /// </summary>
            private void preport(Population pop)
            {
                try
                {
                    // tne is a field holding the running count of extinctions over the censuses
                    // seen so far; outdaty reads it after each census to work out how many
                    // extinctions happened at that census alone.
                    tne = 0;
                    // After the census loop, ren holds the v.en count of the final census. That
                    // value is appended to pren and also enters the recolonization divisor.
                    double ren = 0;
                    int ii;
                    
                    int i;
                    double rn;

                  
                    // pren collects one final v.en count per report. It is recreated only when the
                    // population with index 0 is reported, so reports are expected to start from
                    // that population.
                    if (pop.popIndx == 0)
                    {
                        pren = new List<double>();
                    }

                    // sb is the mean of the two generation values in pop.det. It serves as the
                    // exponent in the heterozygosity ratio that gives sne, and a value of 0 or
                    // less marks sne with -1 instead.
                    double sb = (pop.det.fgen + pop.det.mgen) * .5;
                    // oldGD holds the mean heterozygosity of the previous census boundary;
                    // starting it at 0 makes the first boundary record sne = 0.
                    oldGD = 0;
                    

                    #region Aggregate Analysis
                    //years
                    for (ii = 0; ii <= nYears * nCensus; ii++)
                    {
                        // The loop covers nYears*nCensus+1 records, index 0 included. Each record
                        // is read here, converted step by step, and stored back at the end of the
                        // body before outyear and outdaty see it.
                        var v = pop.yrcensus[ii];
                        // nc converts the census index to a year count, rounding up: with
                        // nCensus=2, ii=3 gives ceil(1.5) = 2.
                        int nc = (int)(Math.Ceiling((double)ii / nCensus));
                        tne += v.ne;
                        // medte is set at the first census, while it is still 0, where cumulative
                        // extinctions reach half the runs. With nRuns=100 it takes the nc of the
                        // census where tne first reaches 50.
                        if (pop.medte == 0 && tne * 2 >= nRuns)
                        {
                            pop.medte = nc;
                        }
                        // pne is this census's next count. v.en becomes the remaining runs (nRuns
                        // minus next); it is the divisor for the N statistics and, when extinct
                        // runs are excluded, for the other tallies too.
                        double pne = v.next;
                        v.en = nRuns - v.next;
                        ren = v.en;
                        // snn and ssnn are taken over all runs (rnr). With one run or fewer, the
                        // SD is set to 0 and snn is left as a raw sum.
                        if (rnr > 1.1)
                        {
                            v.ssnn = (v.ssnn - v.snn * v.snn * irnr) / (rnr - 1);
                            if (v.ssnn > .00000001)
                            {
                                v.ssnn = Math.Sqrt(v.ssnn);
                            }
                            else
                            {
                                v.ssnn = 0;
                            }
                            v.snn /= rnr;
                        }
                        else
                        {
                            v.ssnn = 0;
                        }

                        // sn and ssn use only the v.en runs, with rec = 1/ren standing in for the
                        // division. With one such run or fewer, sn stays unscaled and its SD is 0.
                        if (v.en > 1)
                        {
                            double rec = 1 / ren;
                            v.ssn = (v.ssn - v.sn * v.sn * rec) / (ren - 1);
                            if (v.ssn > .00000001)
                            {
                                v.ssn = Math.Sqrt(v.ssn);
                            }
                            else
                            {
                                v.ssn = 0;
                            }
                            v.sn *= rec;
                        }
                        else
                        {
                            v.ssn = 0;
                        }

                        // rn and ir are the divisor and its reciprocal for the genetic-diversity
                        // tallies. By default they cover all runs; when includeExtinctGDTallies is
                        // off they cover only the v.en runs. With no such runs ir becomes 0, so
                        // the means come out 0 instead of dividing by zero.
                        rn = rnr;
                        double ir = irnr;
                        if (!includeExtinctGDTallies)
                        {
                            rn = ren;
                            if (ren > 0.1)
                            {
                                ir = 1 / ren;
                            }
                            else
                            {
                                ir = 0;
                            }
                        }
                        // The genetic statistics are converted only when popbase is false;
                        // otherwise they keep their stored values.
                        if (!popbase)
                        {
                            if (rn > 1.1)
                            {
                                v.sshet = (v.sshet - v.shet * v.shet * ir) / (rn - 1);
                                if (v.sshet > .00000001)
                                {
                                    v.sshet = Math.Sqrt(v.sshet);
                                }
                                else
                                {
                                    v.sshet = 0;
                                }
                                // shet must already be a mean here, because the boundary step
                                // below compares it with the previous boundary's mean.
                                v.shet *= ir;
                                // sne is computed only on census indices that are multiples of
                                // nCensus; other censuses get -2. It measures the drop in mean
                                // heterozygosity between boundaries as sne = 0.5 / (1 -
                                // (shet/oldGD)^sb). Example: oldGD=0.50, shet=0.49, sb=2 gives
                                // 0.98^2 = 0.9604, ratio 0.0396, sne about 12.63. A rise in
                                // heterozygosity gives 0, and sb of 0 or less gives -1.
                                if (ii % nCensus == 0)
                                {
                                    if (oldGD > 0)
                                    {
                                        if (sb > 0)
                                        {
                                            if (v.shet > oldGD)
                                            {
                                                v.sne = 0;
                                            }
                                            else
                                            {
                                                double ratio = 1 - Math.Pow((v.shet / oldGD), sb);
                                                v.sne = 0.5 / ratio;
                                            }
                                        }
                                        else
                                        {
                                            v.sne = -1;
                                        }
                                    }
                                    else
                                    {
                                        v.sne = 0;
                                    }
                                    // oldGD advances only at boundaries, so each ratio compares
                                    // two consecutive boundary censuses.
                                    oldGD = v.shet;
                                }
                                else
                                {
                                    v.sne = -2;
                                }
                                // Observed heterozygosity, sna and snmt use the same divisor rn
                                // and scale ir as shet, so all genetic columns share one run
                                // basis.
                                v.sshobs = (v.sshobs - v.shobs * v.shobs * ir) / (rn - 1);
                                if (v.sshobs > .00000001)
                                {
                                    v.sshobs = Math.Sqrt(v.sshobs);
                                }
                                else
                                {
                                    v.sshobs = 0;
                                }
                                v.shobs *= ir;

                                v.ssna = (v.ssna - v.sna * v.sna * ir) / (rn - 1);
                                if (v.ssna > .00000001)
                                {
                                    v.ssna = Math.Sqrt(v.ssna);
                                }
                                else
                                {
                                    v.ssna = 0;
                                }
                                v.sna *= ir;

                                v.ssnmt = (v.ssnmt - v.snmt * v.snmt * ir) / (rn - 1);
                                if (v.ssnmt > .00000001)
                                {
                                    v.ssnmt = Math.Sqrt(v.ssnmt);
                                }
                                else
                                {
                                    v.ssnmt = 0;
                                }
                                v.snmt *= ir;

                                // The snl/ssnl tallies are converted only when lloci is positive;
                                // otherwise they keep their stored values.
                                if (lloci > 0)
                                {
                                    v.ssnl = (v.ssnl - v.snl * v.snl * ir) / (rn - 1);
                                    if (v.ssnl > .00000001)
                                    {
                                        v.ssnl = Math.Sqrt(v.ssnl);
                                    }
                                    else
                                    {
                                        v.ssnl = 0;
                                    }
                                    v.snl *= ir;
                                }
                            }
                            else
                            {
                                // With rn of 1 or less, every genetic SD is zeroed and the sums
                                // stay unscaled.
                                v.ssnmt = v.sshet = v.sshobs = v.ssna = 0;
                                if (lloci > 0) v.ssnl = 0;
                            }
                        }

                        // The same divisor choice applies to the pstates and gstates arrays, this
                        // time controlled by includeExtinctPSTallies; en is the reciprocal.
                        rn = rnr;
                        double en = irnr;
                        if (!includeExtinctPSTallies)
                        {
                            rn = ren;
                            if (ren > 0.1)
                            {
                                en = 1 / ren;
                            }
                            else
                            {
                                en = 0;
                            }
                        }
                        // Each spvar mean is scaled by en even when its SD is zeroed, so the mean
                        // column is always a per-run value.
                        for (i = 0; i < pstates; i++)
                        {
                            if (rn > 1.1)
                            {
                                v.sspvar[i] = (v.sspvar[i] - v.spvar[i] * v.spvar[i] * en) / (rn - 1);
                                if (v.sspvar[i] > .00000001)
                                {
                                    v.sspvar[i] = Math.Sqrt(v.sspvar[i]);
                                }
                                else { v.sspvar[i] = 0; }
                            }
                            else { v.sspvar[i] = 0; }
                            v.spvar[i] *= en;
                        }
                        for (i = 0; i < gstates; i++)
                        {
                            double rn2 = rn;
                            double ir2 = en;
                            // gstates whose gsfuncs label starts with "SV" are always divided over
                            // all runs, overriding the extinct-tally setting; the others follow rn
                            // and en. The SD guard still tests rn, so an SV entry gets a zero SD
                            // whenever rn is 1 or less.
                            if (gsfuncs[i].Label.StartsWith("SV"))
                            {
                                rn2 = rnr;
                                ir2 = irnr;
                            }
                            if (rn > 1.1)
                            {
                                v.ssgvar[i] = (v.ssgvar[i] - v.sgvar[i] * v.sgvar[i] * ir2) / (rn2 - 1);
                                if (v.ssgvar[i] > .00000001)
                                {
                                    v.ssgvar[i] = Math.Sqrt(v.ssgvar[i]);
                                }
                                else { v.ssgvar[i] = 0; }
                            }
                            else { v.ssgvar[i] = 0; }
                            v.sgvar[i] = v.sgvar[i] * ir2;
                        }

                        // pe is the next count as a fraction of all runs, and esd is its binomial
                        // standard error sqrt(pe(1-pe)/runs). Example: pe=0.2 with 100 runs gives
                        // sqrt(0.16/100) = 0.04. Values at or below the floor give 0.
                        v.pe = pne * irnr;
                        esd = v.pe * (1 - v.pe);
                        if (esd > .0000001)
                        {
                            esd = Math.Sqrt(esd * irnr);
                        }
                        else
                        {
                            esd = 0;
                        }

                        // Lambda uses its own count nlambda and a looser floor of 1e-6. With
                        // nlambda of 1 or less, vlambda keeps its stored value; with nlambda at 0,
                        // slambda stays a raw sum.
                        if (v.nlambda > 1.1)
                        {
                            v.vlambda = (v.vlambda - v.slambda * v.slambda / v.nlambda) / (v.nlambda - 1);
                            if (v.vlambda > .000001)
                            {
                                v.vlambda = Math.Sqrt(v.vlambda);
                            }
                            else { v.vlambda = 0; }
                        }
                        if (v.nlambda > 0.1) v.slambda /= v.nlambda;

                        // Before this census's time-to-extinction tallies are converted, its raw
                        // count, sum and sum of squares are added into the next census, which
                        // makes these tallies cumulative over censuses. Doing it after the
                        // conversion would carry means and SDs forward instead. The last census
                        // has no successor.
                        if (ii < nYears * nCensus)
                        {
                            var v2 = pop.yrcensus[ii + 1];
                            v2.ntex += v.ntex;
                            v2.stex += v.stex;
                            v2.vtex += v.vtex;
                            pop.yrcensus[ii + 1] = v2;
                        }
                        // This census's cumulative time-to-extinction tallies now become a mean
                        // and SD; with no entries, stex becomes 0.
                        if (v.ntex > 1.1)
                        {
                            v.vtex = (v.vtex - v.stex * v.stex / v.ntex) / (v.ntex - 1);
                            if (v.vtex > .0000001)
                            {
                                v.vtex = Math.Sqrt(v.vtex);
                            }
                            else { v.vtex = 0; }
                        }
                        else { v.vtex = 0; }
                        if (v.ntex > .1) v.stex = v.stex / v.ntex;
                        else { v.stex = 0; }


                        // The converted record is stored before the output calls, which read it
                        // back from pop.yrcensus.
                        pop.yrcensus[ii] = v;
                        outyear(pop, ii);
                        outdaty(pop, ii);
                    }
                    // ene receives the total extinction count below and is later subtracted in the
                    // recolonization divisor.
                    double ene = 0;
                    // When hnlam is positive, three lambda results come out. snlam/svlam/sslam are
                    // the mean and SD of the nlam tallies alone, taken from a copy before pooling.
                    // hnlam/hvlam/hslam become the mean and SD of the h-prefixed tallies alone.
                    // nlam/vlam/slam, after the h tallies are added, give the pooled result.
                    // Example: nlam=10 and hnlam=5 give snlam=10 and a pooled nlam of 15.
                    if (pop.hnlam > 0)
                    {
                        pop.snlam = pop.nlam;
                        pop.svlam = pop.vlam;
                        pop.sslam = pop.slam;
                        if (pop.snlam > 1)
                        {
                            pop.svlam -= pop.sslam * pop.sslam / pop.snlam;
                            pop.svlam /= (pop.snlam - 1);
                            if (pop.svlam > .0000001)
                            {
                                pop.svlam = Math.Sqrt(pop.svlam);
                            }
                            else
                            {
                                pop.svlam = 0;
                            }
                        }
                        else pop.svlam = 0;
                        if (pop.snlam > 0) pop.sslam /= pop.snlam;
                        pop.nlam += pop.hnlam;
                        pop.vlam += pop.hvlam;
                        pop.slam += pop.hslam;
                        if (pop.hnlam > 1)
                        {
                            pop.hvlam -= pop.hslam * pop.hslam / pop.hnlam;
                            pop.hvlam /= (pop.hnlam - 1);
                            if (pop.hvlam > .0000001)
                            {
                                pop.hvlam = Math.Sqrt(pop.hvlam);
                            }
                            else
                            {
                                pop.hvlam = 0;
                            }
                        }
                        else pop.hvlam = 0;
                        // hnlam is positive on this branch, so this division always has a nonzero
                        // divisor.
                        pop.hslam /= pop.hnlam;
                    }
                    // This gives the pooled lambda mean and SD, or the plain nlam result when
                    // there were no h tallies.
                    if (pop.nlam > 1)
                    {
                        pop.vlam -= pop.slam * pop.slam / pop.nlam;
                        pop.vlam /= (pop.nlam - 1);
                        if (pop.vlam > .0000001)
                        {
                            pop.vlam = Math.Sqrt(pop.vlam);
                        }
                        else { pop.vlam = 0; }
                    }
                    else { pop.vlam = 0; }
                    if (pop.nlam > 0) pop.slam /= pop.nlam;

                    // Appends this population's final v.en count to pren.
                    pren.Add(ren);


                    // ste and sste become the mean and SD over tne extinctions. With no
                    // extinctions ste becomes 0 and sste keeps its stored value.
                    if (tne > 0)
                    {
                        ene = tne;
                        if (tne > 1)
                        {
                            pop.sste = (pop.sste - pop.ste * pop.ste / ene) / (ene - 1);
                            if (pop.sste > .0000001)
                            {
                                pop.sste = Math.Sqrt(pop.sste);
                            }
                            else
                            {
                                pop.sste = 0;
                            }
                        }
                        else { pop.sste = 0; }

                        pop.ste = pop.ste / ene;
                    }
                    else
                    {
                        pop.ste = 0;
                    }

                    // When excludeLastPop is set, the population with index nPops-1 goes straight
                    // to outend, and its recolonization statistics are not converted.
                    if (excludeLastPop)
                    {
                        if (pop.popIndx == nPops - 1)
                        {
                            outend(pop);
                            return;
                        }
                    }





                    // Recolonization statistics are converted only when strecol exceeds 0.1:
                    // strecol/sstrecol over nrecol entries, then stre/sstre over rnre.
                    if (pop.strecol > 0.1)
                    {
                        double nrecol = pop.nrecol;
                        if (nrecol > 1.1)
                        {
                            pop.sstrecol = (pop.sstrecol - pop.strecol * pop.strecol / nrecol) / (nrecol - 1);
                            if (pop.sstrecol > .0000001)
                            {
                                pop.sstrecol = Math.Sqrt(pop.sstrecol);
                            }
                            else
                            {
                                pop.sstrecol = 0;
                            }
                        }
                        else pop.sstrecol = 0;
                        pop.strecol /= nrecol;
                        // rnre is a field. It starts at rnr when pop.N exceeds 0.1 (otherwise 0)
                        // and is then shifted by nrecol minus the extinction and final v.en
                        // counts. Example: rnr=100, N above 0.1, nrecol=5, ene=30, ren=70 gives
                        // 100 + 5 - 100 = 5.
                        rnre = 0;
                        if (pop.stre > 0.1)
                        {
                            if (pop.N > 0.1)
                            {
                                rnre = rnr;
                            }
                            rnre += nrecol - (ene + ren);
                            if (rnre > 1.1)
                            {
                                pop.sstre = (pop.sstre - pop.stre * pop.stre / rnre) / (rnre - 1);
                                if (pop.sstre > .0000001)
                                {
                                    pop.sstre = Math.Sqrt(pop.sstre);
                                }
                                else
                                {
                                    pop.sstre = 0;
                                }
                            }
                            else pop.sstre = 0;
                            pop.stre /= rnre;
                        }
                    }
                    // On the normal path this writes the end-of-run summary for the population.
                    outend(pop);
                    return;
                    #endregion

                }
                catch
                {
                    // Any exception ends the report without being rethrown. Only the first message
                    // is kept, because the text is replaced only while it still reads OK.
                    if (vpj.v10Error == "OK")
                    {
                        vpj.v10Error = "Error in preport()";
                    }
                }
            }

           
            #region Metapopulation Report - Based on preport()

            /// <summary>
            /// Preports all of the data and them prints the results.
            /// </summary>
            private void metareport()
            {
                #region Metapop Report
                // Mirrors preport for the metapopulation, with these differences. sb comes from
                // the first population's det. The previous-boundary heterozygosity is the local
                // prevGD rather than the oldGD field. One rn test guards both the pstates and
                // gstates conversions. There is no excludeLastPop exit, pren is not recreated, and
                // outmend writes the summary.
                try
                {
                    tne = 0;
                    double ren = 0;
                    int ii;
                    // metap and metapop refer to the same object: reads go through metap, and some
                    // write-backs go through metapop.
                    MetaPopulation metap = metapop;
                    int i;
                    double rn;

                    // The generation exponent is taken from pops[0], so at least one population
                    // must exist.
                    double sb = (pops[0].det.fgen + pops[0].det.mgen) * .5;
                    double prevGD = 0;

                    #region Aggregate Analysis
                    //years
                    for (ii = 0; ii <= nYears * nCensus; ii++)
                    {
                        var v = metap.yrcensus[ii];
                        int nc = (int)(Math.Ceiling((double)ii / nCensus));
                        // Cumulative metapopulation extinctions, read by the MetaPopulation
                        // overload of outdaty after each census.
                        tne += v.ne;
                        if (metap.medte == 0 && tne * 2 >= nRuns)
                        {
                            metap.medte = nc;
                        }
                        double pne = v.next;
                        v.en = nRuns - v.next;
                        ren = v.en;
                        if (rnr > 1.1)
                        {
                            v.ssnn = (v.ssnn - v.snn * v.snn * irnr) / (rnr - 1);
                            if (v.ssnn > .00000001)
                            {
                                v.ssnn = Math.Sqrt(v.ssnn);
                            }
                            else
                            {
                                v.ssnn = 0;
                            }
                            v.snn *= irnr;
                        }
                        else
                        {
                            v.ssnn = 0;
                        }

                        if (v.en > 1)
                        {
                            // This divides by ren directly, which matches preport's reciprocal
                            // form.
                            v.ssn = (v.ssn - v.sn * v.sn / ren) / (ren - 1);
                            if (v.ssn > .00000001)
                            {
                                v.ssn = Math.Sqrt(v.ssn);
                            }
                            else
                            {
                                v.ssn = 0;
                            }
                            v.sn /= ren;
                        }
                        else
                        {
                            v.ssn = 0;
                        }

                        rn = rnr;
                        double ir = irnr;   // 1/runs
                        if (!includeExtinctGDTallies)
                        {
                            rn = ren;
                            if (ren > 0.1)
                            {
                                ir = 1 / ren;
                            }
                            else
                            {
                                ir = 0;
                            }
                        }
                        if (!popbase)
                        {
                            if (rn > 1.1)
                            {
                                v.sshet = (v.sshet - v.shet * v.shet * ir) / (rn - 1);
                                if (v.sshet > .00000001)
                                {
                                    v.sshet = Math.Sqrt(v.sshet);
                                }
                                else
                                {
                                    v.sshet = 0;
                                }
                                v.shet *= ir;
                                // Heterozygosity-based sne as in preport; prevGD starts at 0, so
                                // the first boundary records 0.
                                if (ii % nCensus == 0)
                                {
                                    if (prevGD > 0)
                                    {
                                        if (sb > 0)
                                        {
                                            if (v.shet > prevGD)
                                            {
                                                v.sne = 0;
                                            }
                                            else
                                            {
                                                double ratio = 1 - Math.Pow((v.shet / prevGD), sb);
                                                v.sne = 0.5 / ratio;
                                            }
                                        }
                                        else
                                        {
                                            v.sne = -1;
                                        }
                                    }
                                    else
                                    {
                                        v.sne = 0;
                                    }
                                    prevGD = v.shet;
                                }
                                else
                                {
                                    v.sne = -2;
                                }
                                v.sshobs = (v.sshobs - v.shobs * v.shobs * ir) / (rn - 1);
                                if (v.sshobs > .00000001)
                                {
                                    v.sshobs = Math.Sqrt(v.sshobs);
                                }
                                else
                                {
                                    v.sshobs = 0;
                                }
                                v.shobs *= ir;

                                v.ssna = (v.ssna - v.sna * v.sna * ir) / (rn - 1);
                                if (v.ssna > .00000001)
                                {
                                    v.ssna = Math.Sqrt(v.ssna);
                                }
                                else
                                {
                                    v.ssna = 0;
                                }
                                v.sna *= ir;

                                v.ssnmt = (v.ssnmt - v.snmt * v.snmt * ir) / (rn - 1);
                                if (v.ssnmt > .00000001)
                                {
                                    v.ssnmt = Math.Sqrt(v.ssnmt);
                                }
                                else
                                {
                                    v.ssnmt = 0;
                                }
                                v.snmt *= ir;

                                if (lloci > 0)
                                {
                                    v.ssnl = (v.ssnl - v.snl * v.snl * ir) / (rn - 1);
                                    if (v.ssnl > .00000001)
                                    {
                                        v.ssnl = Math.Sqrt(v.ssnl);
                                    }
                                    else
                                    {
                                        v.ssnl = 0;
                                    }
                                    v.snl *= ir;
                                }
                            }
                            else
                            {
                                v.ssnmt = v.sshet = v.sshobs = v.ssna = 0;
                                if (lloci > 0) v.ssnl = 0;
                            }
                        }

                        rn = rnr;
                        double en = irnr;
                        if (!includeExtinctPSTallies)
                        {
                            rn = ren;
                            if (ren > 0.1)
                            {
                                en = 1 / ren;
                            }
                            else
                            {
                                en = 0;
                            }
                        }
                        // Here a single rn test covers both arrays. In the else branch the SDs are
                        // zeroed but the means are still scaled: spvar by en, SV-labelled sgvar by
                        // irnr and the rest by en.
                        if (rn > 1.1)
                        {
                            for (i = 0; i < pstates; i++)
                            {
                                    v.sspvar[i] = (v.sspvar[i] - v.spvar[i] * v.spvar[i] * en) / (rn - 1);
                                    if (v.sspvar[i] > .00000001)
                                    {
                                        v.sspvar[i] = Math.Sqrt(v.sspvar[i]);
                                    }
                                    else { v.sspvar[i] = 0; }
                                v.spvar[i] = v.spvar[i] * en;
                            }
                            for (i = 0; i < gstates; i++)
                            {
                                double rn2 = rn;
                                double ir2 = en;
                                // SV-labelled gstates use all runs for both the mean and the SD.
                                if (gsfuncs[i].Label.StartsWith("SV"))
                                {
                                    rn2 = rnr;
                                    ir2 = irnr;
                                }
                                    v.ssgvar[i] = (v.ssgvar[i] - v.sgvar[i] * v.sgvar[i] * ir2) / (rn2 - 1);
                                    if (v.ssgvar[i] > .00000001)
                                    {
                                        v.ssgvar[i] = Math.Sqrt(v.ssgvar[i]);
                                    }
                                    else { v.ssgvar[i] = 0; }
                                v.sgvar[i] = v.sgvar[i] * ir2;
                            }
                        }
                        else
                        {
                            for (i = 0; i < pstates; i++)
                            {
                                v.sspvar[i] = 0;
                                v.spvar[i] = v.spvar[i] * en;
                            }
                            for (i = 0; i < gstates; i++)
                            {
                                v.ssgvar[i] = 0;
                                if (gsfuncs[i].Label.StartsWith("SV"))
                                {
                                    v.sgvar[i] = v.sgvar[i] * irnr;
                                }
                                else
                                {
                                    v.sgvar[i] = v.sgvar[i] * en;
                                }
                            }
                        }

                        // Binomial standard error of the metapopulation's next fraction, computed
                        // as in preport.
                        v.pe = pne * irnr;
                        esd = v.pe * (1 - v.pe);
                        if (esd > .0000001)
                        {
                            esd = Math.Sqrt(esd * irnr);
                        }
                        else
                        {
                            esd = 0;
                        }

                        if (v.nlambda > 1.1)
                        {
                            v.vlambda = (v.vlambda - v.slambda * v.slambda / v.nlambda) / (v.nlambda - 1);
                            if (v.vlambda > .000001)
                            {
                                v.vlambda = Math.Sqrt(v.vlambda);
                            }
                            else { v.vlambda = 0; }
                        }
                        if (v.nlambda > 0.1) v.slambda /= v.nlambda;

                        // The raw time-to-extinction sums are carried forward before they are
                        // converted, making them cumulative as in preport.
                        if (ii < nYears * nCensus)
                        {
                            var v2 = metap.yrcensus[ii + 1];
                            v2.ntex += v.ntex;
                            v2.stex += v.stex;
                            v2.vtex += v.vtex;
                            metapop.yrcensus[ii + 1] = v2;
                        }
                        if (v.ntex > 1.1)
                        {
                            v.vtex = (v.vtex - v.stex * v.stex / v.ntex) / (v.ntex - 1);
                            if (v.vtex > .0000001)
                            {
                                v.vtex = Math.Sqrt(v.vtex);
                            }
                            else { v.vtex = 0; }
                        }
                        else { v.vtex = 0; }
                        if (v.ntex > .1) v.stex = v.stex / v.ntex;
                        else { v.stex = 0; }


                        // The record is stored before outyear and outdaty read it, and stored
                        // again afterwards.
                        metapop.yrcensus[ii] = v;
                        outyear(metapop, ii);
                        outdaty(metapop, ii);
                        metapop.yrcensus[ii] = v;
                    }
                    double ene = 0;
                    // The same three-way lambda split as in preport: the nlam-only, h-only and
                    // pooled results.
                    if (metap.hnlam > 0)
                    {
                        metap.snlam = metap.nlam;
                        metap.svlam = metap.vlam;
                        metap.sslam = metap.slam;
                        if (metap.snlam > 1)
                        {
                            metap.svlam -= metap.sslam * metap.sslam / metap.snlam;
                            metap.svlam /= (metap.snlam - 1);
                            if (metap.svlam > .0000001)
                            {
                                metap.svlam = Math.Sqrt(metap.svlam);
                            }
                            else
                            {
                                metap.svlam = 0;
                            }
                        }
                        else metap.svlam = 0;
                        if (metap.snlam > 0) metap.sslam /= metap.snlam;
                        metap.nlam += metap.hnlam;
                        metap.vlam += metap.hvlam;
                        metap.slam += metap.hslam;
                        if (metap.hnlam > 1)
                        {
                            metap.hvlam -= metap.hslam * metap.hslam / metap.hnlam;
                            metap.hvlam /= (metap.hnlam - 1);
                            if (metap.hvlam > .0000001)
                            {
                                metap.hvlam = Math.Sqrt(metap.hvlam);
                            }
                            else
                            {
                                metap.hvlam = 0;
                            }
                        }
                        else metap.hvlam = 0;
                        metap.hslam /= metap.hnlam;
                    }
                    if (metap.nlam > 1)
                    {
                        metap.vlam -= metap.slam * metap.slam / metap.nlam;
                        metap.vlam /= (metap.nlam - 1);
                        if (metap.vlam > .0000001)
                        {
                            metap.vlam = Math.Sqrt(metap.vlam);
                        }
                        else { metap.vlam = 0; }
                    }
                    else { metap.vlam = 0; }
                    if (metap.nlam > 0) metap.slam /= metap.nlam;

                    // Appends the metapopulation's final v.en count to pren; the list is not
                    // recreated here.
                    pren.Add(ren);


                    if (tne > 0)
                    {
                        ene = tne;
                        if (tne > 1)
                        {
                            metap.sste = (metap.sste - metap.ste * metap.ste / ene) / (ene - 1);
                            if (metap.sste > .0000001)
                            {
                                metap.sste = Math.Sqrt(metap.sste);
                            }
                            else
                            {
                                metap.sste = 0;
                            }
                        }
                        else { metap.sste = 0; }

                        metap.ste = metap.ste / ene;
                    }
                    else
                    {
                        metap.ste = 0;
                    }


                    // Recolonization totals are converted as in preport, with rnre again derived
                    // from rnr, nrecol, ene and ren.
                    if (metap.strecol > 0.1)
                    {
                        double nrecol = metap.nrecol;
                        if (nrecol > 1.1)
                        {
                            metap.sstrecol = (metap.sstrecol - metap.strecol * metap.strecol / nrecol) / (nrecol - 1);
                            if (metap.sstrecol > .0000001)
                            {
                                metap.sstrecol = Math.Sqrt(metap.sstrecol);
                            }
                            else
                            {
                                metap.sstrecol = 0;
                            }
                        }
                        else metap.sstrecol = 0;
                        metap.strecol /= nrecol;
                        rnre = 0;
                        if (metap.stre > 0.1)
                        {
                            if (metap.N > 0.1)
                            {
                                rnre = rnr;
                            }
                            rnre += nrecol - (ene + ren);
                            if (rnre > 1.1)
                            {
                                metap.sstre = (metap.sstre - metap.stre * metap.stre / rnre) / (rnre - 1);
                                if (metap.sstre > .0000001)
                                {
                                    metap.sstre = Math.Sqrt(metap.sstre);
                                }
                                else
                                {
                                    metap.sstre = 0;
                                }
                            }
                            else metap.sstre = 0;
                            metap.stre /= rnre;
                        }
                    }
                    // Writes the metapopulation's end-of-run summary.
                    outmend();
                    return;
                    #endregion
                }
                catch
                {
                    // Same first-error-wins handling as preport.
                    if (vpj.v10Error == "OK")
                    {
                        vpj.v10Error = "Error in metareport";
                    }
                }
                #endregion
            }
            #endregion

            #region Write Data Files
            /// <summary>
            /// Appends one census line for a population to DatFileName. Means and SDs come from the
            /// record preport has just converted; each standard error is derived here as the SD
            /// divided by the square root of the run count used for that tally. Before the isAM
            /// exit it also updates shared state: metapopr at census 0 and newext at every census.
            /// </summary>
            private void outdaty(Population pop, int y)
            {
                try
                {
                    #region Vars
                    // At census 0 each population adds r weighted by k1 to metapopr, and the
                    // metapopulation overload divides the total by metak. Example: r=0.1 with
                    // k1=100 and r=0.2 with k1=300, and metak=400, give (10+60)/400 = 0.175.
                    if (y == 0)
                    {
                        metapopr += pop.det.r * pop.k1;
                    }
                    // pe is a field and is left holding this census's extinction fraction.
                    census v = pop.yrcensus[y];
                    pe = v.pe;
                    // e11 is the binomial standard error of pe: pe=0.2 over 100 runs gives 0.04.
                    // The column written is 1 - pe, alongside this SE.
                    double e11 = pe * (1 - pe) * irnr;
                    if (e11 > 0)
                    {
                        e11 = System.Math.Sqrt(e11);
                    }

                    double ppe = 1 - pe;

                    // newext holds the previous census's cumulative tne; subtracting gives the
                    // extinctions at this census alone, and it is then set to tne for the next
                    // call. Example: previous total 12 and tne now 15 over 100 runs give 3 new
                    // extinctions, pe1 = 0.03 and e33 = sqrt(0.03*0.97/100) = 0.0171. This relies
                    // on one call per census, in order, starting at 0, right after tne is updated.
                    if (y == 0)
                    {
                        newext = 0;
                    }
                    newext = (tne - newext);
                    double pe1 = newext * irnr;
                    double e33 = pe1 * (1 - pe1) * irnr;
                    if (e33 > 0)
                    {
                        e33 = System.Math.Sqrt(e33);
                    }
                    newext = tne;

                    double e22 = 0;
                    double ssn1 = 0;
                    double ssnn = 0;
                    double et = 0;
                    double hfe = 0;
                    double oe = 0;
                    double e12 = 0;
                    // ssnn is the SE of snn over all runs. ssn1 uses the v.en runs and stays 0
                    // when there is at most one such run.
                    ssnn = v.ssnn / System.Math.Sqrt(rnr);
                    double z = v.en;
                    if (z > 1.1)
                    {
                        ssn1 = v.ssn / System.Math.Sqrt(z);
                    }
                    // Genetic SEs use the same run count as preport's divisor: v.en, or rnr when
                    // extinct runs are included. When that count is 1 or less, all of them stay 0.
                    if (includeExtinctGDTallies)
                    {
                        z = rnr;
                    }
                    if (z > 1.1)
                    {
                        e22 = 1 / System.Math.Sqrt(z);
                        if (!popbase)
                        {
                            et = v.sshet * e22;
                            hfe = v.sshobs * e22;
                            oe = v.ssna * e22;
                            if (lloci > 0)
                            {
                                e12 = v.ssnl * e22;
                            }
                        }
                    }
                    
                    double e31;
                    // The column written is 1 minus the mean observed heterozygosity.
                    double hfe1 = 1 - v.shobs;
                    double e32 = 0.0;

                    #endregion

                    // Don't save all of these files if this is for AM files 
                    if (isAM) { return; }

                    // The file is opened in append mode, so each call adds a line after those from
                    // earlier censuses and populations. The using block disposes the writer even
                    // if a write throws.
                    using (StreamWriter dstr2 = new StreamWriter(DatFileName, true))
                    {
                        // At census 0, a header line with the 1-based population number and the
                        // name comes before the data.
                        if (y == 0)
                        {
                            int popNum = pop.popIndx + 1;
                            dstr2.WriteLine("Population " + popNum + ": " + pop.name);
                        }
                        // Fields are separated by "; ": census, 1 - pe, its SE, the new-extinction
                        // fraction, its SE, and r. Each later group is mean; SE; SD.
                        dstr2.Write(y + "; " + ppe.ToString("0.0000") + "; " + e11.ToString("0.0000") + "; " + pe1.ToString("0.0000") + "; " + e33.ToString("0.0000") + "; " + pop.det.r.ToString("0.0000"));
                        // Without lambda entries, fixed zero fields keep the column count the same
                        // on every line.
                        if (v.nlambda > 0.0)
                        {
                            e32 = v.vlambda / System.Math.Sqrt(v.nlambda);
                            dstr2.Write("; " + v.slambda.ToString("0.0000") + "; " + e32.ToString("0.0000") + "; " + v.vlambda.ToString("0.0000"));
                        }
                        else
                        {
                            dstr2.Write(";      0;      0;      0");
                        }
                        dstr2.Write("; " + v.sn.ToString("0.00") + "; " + ssn1.ToString("0.00") + "; " + v.ssn.ToString("0.00") + "; " + v.snn.ToString("0.00") + "; " + ssnn.ToString("0.00") + "; " + v.ssnn.ToString("0.00") + "; " + v.shet.ToString("0.0000") + "; " + et.ToString("0.0000") + "; " + v.sshet.ToString("0.0000") + "; " + hfe1.ToString("0.0000") + "; " + hfe.ToString("0.0000") + "; " + v.sshobs.ToString("0.0000") + "; " + v.sna.ToString("0.00") + "; " + oe.ToString("0.00") + "; " + v.ssna.ToString("0.00"));
                        // The snl columns are written even when lloci is 0. et, hfe, oe and e12
                        // stay 0 in the cases skipped above.
                        dstr2.Write("; " + v.snl.ToString("0.00") + "; " + e12.ToString("0.00") + "; " + v.ssnl.ToString("0.00"));
                        e31 = 0;
                        // The time-to-extinction SE needs more than one entry; otherwise it is
                        // written as 0.
                        if (v.ntex > 1)
                        {
                            e31 = v.vtex / System.Math.Sqrt(v.ntex);
                        }
                        dstr2.Write("; " + v.stex.ToString("0.00") + "; " + e31.ToString("0.00") + "; " + v.vtex.ToString("0.00"));
                        // medte is written once it is below y+1; otherwise the field is 0.
                        if (pop.medte < y + 1)
                        {
                            dstr2.Write("; " + pop.medte.ToString());
                        }
                        else
                        {
                            dstr2.Write("; 0");
                        }
                        // z is the SE scale for the state variables: 1/sqrt of v.en, or of rnr
                        // when extinct runs are included, matching preport's choice. If that count
                        // is 1 or less, z keeps the raw count, but preport has already zeroed
                        // those SDs, so the SE comes out 0.
                        z = v.en;
                        if (includeExtinctPSTallies)
                        {
                            z = rnr;
                        }
                        if (z > 1.1)
                        {
                            z = 1 / System.Math.Sqrt(z);
                        }
                        for (int i = 0; i < gstates; i++)
                        {
                            // SV-labelled gstates always take their SE over all runs, matching how
                            // preport scaled them.
                            if (gsfuncs[i].Label.StartsWith("SV"))
                            {
                                e31 = v.ssgvar[i] / System.Math.Sqrt(rnr);
                            }
                            else
                            {
                                e31 = v.ssgvar[i] * z;
                            }
                            dstr2.Write("; " + v.sgvar[i].ToString("0.0000") + "; " + e31.ToString("0.0000") + "; " + v.ssgvar[i].ToString("0.0000"));
                        }
                        for (int i = 0; i < pstates; i++)
                        {
                            e31 = v.sspvar[i] * z;
                            dstr2.Write("; " + v.spvar[i].ToString("0.0000") + "; " + e31.ToString("0.0000") + "; " + v.sspvar[i].ToString("0.0000"));
                        }
                        dstr2.WriteLine();
                        dstr2.Close();

                    }

                }
                catch
                {
                    // Same first-error-wins handling as the report methods.
                    if (vpj.v10Error == "OK")
                    {
                        vpj.v10Error = "Error in outdaty()";
                    }
                }
            }

            /// <summary>
            /// Writes the metapopulation's census line in the same layout as the population
            /// overload. It uses a "Metapopulation" header and puts metapopr in place of r. It
            /// relies on the population overloads having already added to metapopr at census 0.
            /// </summary>
            private void outdaty(MetaPopulation metapop, int y)
            {
                try
                {
                    #region Vars
                    if (y == 0)
                    {
                        // Turns the k1-weighted sum of r into a mean by dividing by metak. This
                        // happens once, at census 0.
                        metapopr /= metapop.metak;
                    }
                    census v = metapop.yrcensus[y];
                    pe = v.pe;
                    double e11 = pe * (1 - pe) * irnr;
                    if (e11 > 0)
                    {
                        e11 = System.Math.Sqrt(e11);
                    }

                    double ppe = 1 - pe;

                    if (y == 0)
                    {
                        newext = 0;
                    }
                    // newext works as in the population overload, now against metareport's tne.
                    // The reset at census 0 keeps the previous population's count out.
                    newext = (tne - newext);
                    double pe1 = newext * irnr;
                    double e33 = pe1 * (1 - pe1) * irnr;
                    if (e33 > 0)
                    {
                        e33 = System.Math.Sqrt(e33);
                    }
                    newext = tne;

                    double e22 = 0;
                    double ssn1 = 0;
                    double ssnn = 0;
                    double et = 0;
                    double hfe = 0;
                    double oe = 0;
                    double e12 = 0;
                    ssnn = v.ssnn / System.Math.Sqrt(rnr);
                    double z = v.en;
                    if (z > 1.1)
                    {
                        ssn1 = v.ssn / System.Math.Sqrt(z);
                    }
                    if (includeExtinctGDTallies)
                    {
                        z = rnr;
                    }
                    if (z > 1.1)
                    {
                        e22 = 1 / System.Math.Sqrt(z);
                        if (!popbase)
                        {
                            et = v.sshet * e22;
                            hfe = v.sshobs * e22;
                            oe = v.ssna * e22;
                            if (lloci > 0)
                            {
                                e12 = v.ssnl * e22;
                            }
                        }
                    }
                    
                    double hfe1 = 1 - v.shobs;
                    double e32 = 0.0;
                    double e31 = 0.0;
                    #endregion

                    // Don not save all of these data files when running the variation analyses
                    if (isAM) { return; }

                    using (StreamWriter dstr2 = new StreamWriter(DatFileName, true))
                    {
                        
                        if (y == 0 && !isAM)
                        {
                            dstr2.WriteLine("Metapopulation");
                        }
                        // metapopr fills the sixth column where the population lines carry r.
                        dstr2.Write(y + "; " + ppe.ToString("0.0000") + "; " + e11.ToString("0.0000") + "; " + pe1.ToString("0.0000") + "; " + e33.ToString("0.0000") + "; " + metapopr.ToString("0.0000"));
                        if (v.nlambda > 0.0)
                        {
                            e32 = v.vlambda / System.Math.Sqrt(v.nlambda);
                            dstr2.Write("; " + v.slambda.ToString("0.0000") + "; " + e32.ToString("0.0000") + "; " + v.vlambda.ToString("0.0000"));
                        }
                        else
                        {
                            dstr2.Write(";      0;      0;      0");
                        }
                        dstr2.Write("; " + v.sn.ToString("0.00") + "; " + ssn1.ToString("0.00") + "; " + v.ssn.ToString("0.00") + "; " + v.snn.ToString("0.00") + "; " + ssnn.ToString("0.00") + "; " + v.ssnn.ToString("0.00") + "; " + v.shet.ToString("0.0000") + "; " + et.ToString("0.0000") + "; " + v.sshet.ToString("0.0000") + "; " + hfe1.ToString("0.0000") + "; " + hfe.ToString("0.0000") + "; " + v.sshobs.ToString("0.0000") + "; " + v.sna.ToString("0.00") + "; " + oe.ToString("0.00") + "; " + v.ssna.ToString("0.00"));
                        dstr2.Write("; " + v.snl.ToString("0.00") + "; " + e12.ToString("0.00") + "; " + v.ssnl.ToString("0.00"));
                        e31 = 0;
                        if (v.ntex > 1)
                        {
                            e31 = v.vtex / System.Math.Sqrt(v.ntex);
                        }
                        dstr2.Write("; " + v.stex.ToString("0.00") + "; " + e31.ToString("0.00") + "; " + v.vtex.ToString("0.00"));
                        if (metapop.medte < y + 1)
                        {
                            dstr2.Write("; " + metapop.medte.ToString());
                        }
                        else
                        {
                            dstr2.Write("; 0");
                        }
                        z = v.en;
                        if (includeExtinctPSTallies)
                        {
                            z = rnr;
                        }
                        if (z > 1.1)
                        {
                            z = 1 / System.Math.Sqrt(z);
                        }
                        for (int i = 0; i < gstates; i++)
                        {
                            if (gsfuncs[i].Label.StartsWith("SV"))
                            {
                                e31 = v.ssgvar[i] / System.Math.Sqrt(rnr);
                            }
                            else
                            {
                                e31 = v.ssgvar[i] * z;
                            }
                            dstr2.Write("; " + v.sgvar[i].ToString("0.0000") + "; " + e31.ToString("0.0000") + "; " + v.ssgvar[i].ToString("0.0000"));
                        }
                        for (int i = 0; i < pstates; i++)
                        {
                            e31 = v.sspvar[i] * z;
                            dstr2.Write("; " + v.spvar[i].ToString("0.0000") + "; " + e31.ToString("0.0000") + "; " + v.sspvar[i].ToString("0.0000"));
                        }
                        dstr2.WriteLine();

                        dstr2.Close();
                    }

                }
                catch
                {
                    if (vpj.v10Error == "OK")
                    {
                        vpj.v10Error = "Error in outdaty(metapop)";
                    }
                }
            }

            #endregion


    }
}
