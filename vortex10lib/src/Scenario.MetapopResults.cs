/*
 * Turns a Scenario's accumulated simulation tallies into end-of-run reports. outmend appends one
 * semicolon-separated metapopulation row to the summary file. Unless the run is ST, ST-base or AM,
 * it then writes a readable report on extinction, population size, growth rate and genetics to
 * outWriter. greport appends allele frequency and surv tables per locus to the genetics file, and
 * converts the stored sums to means in place. reportgd turns the pairwise sum and sum-of-squares
 * accumulators into means and SDs, writes the pairwise matrices to outWriter and a .gdist file,
 * and may then call reportMKdistances. Each method catches any exception and records only the
 * first error text in vpj.v10Error.
 */
using System;
using System.IO;
using C1.Win.C1Chart;
using C1.Win.C1Chart3D;
using MMMCore;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SForms = System.Windows.Forms;
using System.Linq;

namespace vortex10lib
{
    public partial class Scenario
    {
        /// <summary>
        /// Returns false only when an exception is caught. It returns true both after the full
        /// report and after the early exit for ST, ST-base and AM runs. Throughout,
        /// metapop.yrcensus[ctCensus] is read as the final census.
        /// </summary>
        bool outmend()
        {
            try
            {
                // Despite its name, probextinct is loaded with the survivor count pren[nPops]. It
                // is the divisor for the extant-only means and for the genetic SEs, and it is
                // replaced by rnr when includeExtinctGDTallies is set.
                double probextinct, probsucc;
                // nex holds the same survivor count as an integer, and nsu holds the runs that did
                // not survive.
                int nsu, nex;
                // Appends one row per call (the true argument means append). The row holds the
                // name, the run count, the literal Meta tag, then growth, extinction, final N,
                // heterozygosity, allele count and extinction-time figures, each padded to width
                // 10 after a semicolon. Where both exist, columns come as mean, SD pairs, and an
                // sne column is added only when hasNe is set.
                using (StreamWriter w = new StreamWriter(sumfilename, true))
                {

                // Write the final results table row
                
                w.Write(name.PadLeft(12) + "; " + nRuns.ToString().PadLeft(10) + ";      Meta;" + metapopr.ToString("0.0000").PadLeft(10) +
                ";" + metapop.slam.ToString("0.0000").PadLeft(10) +
                ";" + metapop.vlam.ToString("0.0000").PadLeft(10) +
                ";" + pe.ToString("0.0000").PadLeft(10) + ";" + 
                metapop.yrcensus[ctCensus].sn.ToString("0.00").PadLeft(10) + 
                ";" + metapop.yrcensus[ctCensus].ssn.ToString("0.00").PadLeft(10) +
                ";" + metapop.yrcensus[ctCensus].snn.ToString("0.00").PadLeft(10) +
                ";" + metapop.yrcensus[ctCensus].ssnn.ToString("0.00").PadLeft(10) +
                ";" + metapop.yrcensus[ctCensus].shet.ToString("0.0000").PadLeft(10) +
                ";" + metapop.yrcensus[ctCensus].sshet.ToString("0.0000").PadLeft(10) +
                 ";" + metapop.yrcensus[ctCensus].sna.ToString("0.00").PadLeft(10) +
                ";" + metapop.yrcensus[ctCensus].ssna.ToString("0.00").PadLeft(10) +
                ";" + metapop.medte.ToString().PadLeft(10) +
                ";" + metapop.ste.ToString("0.0").PadLeft(10)
                );
                
                // genetic diversity avg per locus
                if (hasNe) w.Write(";" + metapop.yrcensus[ctCensus].sne.ToString("0.00").PadLeft(10));

                    // Genetic state variables are written as mean, SD pairs. When the run is
                    // neither ST nor ST-base, every state goes here; otherwise states whose label
                    // starts with SV are held back for the end of the row.
                    for (int i = 0; i < gstates; i++) 
                    {
                        if ((ST == false && isSTbase == false) || !gsfuncs[i].Label.StartsWith("SV"))
                        {
                            w.Write(";" + metapop.yrcensus[ctCensus].sgvar[i].ToString("0.0000").PadLeft(10) +
                                ";" + metapop.yrcensus[ctCensus].ssgvar[i].ToString("0.0000").PadLeft(10));
                        }
                    }

                // Population state variables always follow, one mean, SD pair per pstates entry.
                for (int i = 0; i < pstates; i++)
                {
                    w.Write(";" + metapop.yrcensus[ctCensus].spvar[i].ToString("0.0000").PadLeft(10) + ";" +
                                  metapop.yrcensus[ctCensus].sspvar[i].ToString("0.0000").PadLeft(10));
                }

                // For ST and ST-base runs the SV-labelled genetic states close the row with their
                // means only, so each takes one column here instead of the two it takes in the
                // other layout.
                if (ST || isSTbase)
                {
                    for (int i = 0; i < gstates; i++) 
                    {
                        if (gsfuncs[i].Label.StartsWith("SV")) w.Write(";" + metapop.yrcensus[ctCensus].sgvar[i].ToString("0.0000").PadLeft(10));
                    }
                }

                w.WriteLine();
                w.Close();
                }

                // ST, ST-base and AM runs stop after the summary row, so none of the text report
                // below is written and outWriter is not touched.
                if (ST == true || isSTbase == true || isAM == true) return true;

                // Three blank lines separate this scenario's text block from whatever outWriter
                // already holds.
                outWriter.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine("In " + nRuns.ToString() + " simulations of " + name + " for " + nYears.ToString() + " years:");

                nex = (int)pren[nPops];    // the number of simulations which survived ... 
                probextinct = pren[nPops];
                nsu = nRuns - nex;         // nsu = number of simulations that went extinct

                outWriter.WriteLine("  " + nsu.ToString() + " went extinct and " + nex.ToString() + " survived.");
                outWriter.WriteLine();
                // pe and esd are computed elsewhere. The success probability on the next line is 1
                // - pe, and as a complement it has the same SE, so esd is printed again.
                outWriter.WriteLine("This gives a probability of extinction of " + pe.ToString("0.00000") + " (" + esd.ToString("0.00000") + " SE),");
                probsucc = 1.0 - pe;
                outWriter.WriteLine("  or a probability of success of          " + probsucc.ToString("0.00000") + " (" + esd.ToString("0.00000") + " SE).");

                // Report on time to extinction statistics, if not the last population and extinctions occurred.
                if (excludeLastPop == false && tne > 0)
                {
                    outWriter.WriteLine();
                    outWriter.WriteLine(tne.ToString() + " simulations went extinct at least once.");
                    // The median line is left out when the median time is zero or less.
                    if (metapop.medte > 0)                
                        outWriter.WriteLine("Median time to first extinction was " + metapop.medte.ToString() + " years.");
                    outWriter.WriteLine();
                    outWriter.WriteLine("Of those going extinct,");
                    // SE is derived as SD / sqrt(n), with n = tne runs that went extinct at least
                    // once. For example, an SD of 12.0 with tne = 36 gives an SE of 2.00.
                    double sed = metapop.sste / Math.Sqrt((double)tne);
                    outWriter.WriteLine("    mean time to first extinction was " + metapop.ste.ToString("0.00") +
                        " years (" + sed.ToString("0.00") + " SE, " + metapop.sste.ToString("0.00") + " SD).");
                }

                // recolonization statistics
                if (metapop.nrecol > 0)
                {
                    outWriter.WriteLine();
                    outWriter.WriteLine(metapop.nrecol.ToString() + " recolonizations occurred.");
                    // Same SD / sqrt(n) rule, here with n equal to the nrecol recolonizations.
                    double sed = metapop.sstrecol / Math.Sqrt((double)metapop.nrecol);
                    outWriter.WriteLine("Mean time to recolonization was " + metapop.strecol.ToString("0.00") +
                    " years (" + sed.ToString("0.00") + " SE; " + metapop.sstrecol.ToString("0.00") + " SD).");
                    // rnre is a double, so the test against .1 separates a count of zero from one
                    // or more re-extinctions.
                    if (rnre > .1)
                    {
                        outWriter.WriteLine();
                        outWriter.WriteLine(rnre.ToString() + " re-extinctions occurred.");
                        // SE of the re-extinction time uses n = rnre.
                        sed = metapop.sstre / Math.Sqrt(rnre);
                        outWriter.WriteLine("Mean time to re-extinction was " + metapop.stre.ToString("0.00") +
                            " years (" + sed.ToString("0.00") + " SE; " + metapop.sstre.ToString("0.00") + " SD).");
                    }
                    else
                    {
                        outWriter.WriteLine();
                        outWriter.WriteLine("No Re-extinctions.");
                    }
                }

                // Report all averages across simulations ...
                outWriter.WriteLine();
                outWriter.WriteLine("Means across all populations (extant and extinct) ...");
                // rnr serves as the number of runs for every all-population mean and SE in this
                // table.
                double sed2 = metapop.yrcensus[ctCensus].ssnn / Math.Sqrt(rnr);
                outWriter.WriteLine("Mean final population was " + metapop.yrcensus[ctCensus].snn.ToString("0.00") +
                    " (" + sed2.ToString("0.00") + " SE; " + metapop.yrcensus[ctCensus].ssnn.ToString("0.00") + " SD).");
                // Age columns run from 0 to maxage - 1, where maxage comes from whichever sex has
                // more juvenile classes, followed by one Adults column and one Total column. Each
                // cell is a run total divided by rnr, printed 8 wide.
                int maxage = Math.Max(fba, mba);
                outWriter.Write("   Age 0");
                for (int i = 1; i < maxage; i++) outWriter.Write("      " + i.ToString().PadLeft(2));
                outWriter.WriteLine("   Adults    Total");
                // ttmg and ttfg add up the raw male and female totals over every age class, adults
                // included, for the Total column.
                int ttmg = 0; int ttfg = 0;
                // The male row is left out for hermaphroditic mating systems; the female row is
                // always printed.
                if (mp != MateSystem.Hermaphroditic)
                {
                    double yy;
                    // tnm holds mba juvenile classes at indices 0 to mba-1 and the adult total at
                    // index mba, which is printed as the Adults column.
                    for (int j = 0; j < mba; j++)
                    {
                        yy = (double)(metapop.tnm[j]) / rnr;
                        ttmg += metapop.tnm[j];
                        outWriter.Write(yy.ToString("0.00").PadLeft(8));
                    }
                    ttmg += metapop.tnm[mba];
                    // Blank 8-wide cells fill the age columns males lack, so their Adults value
                    // lines up. For example, with mba 2 and fba 3 the male row reads age 0, age 1,
                    // blank, Adults, Total under headings 0, 1, 2, Adults, Total.
                    for (int j = mba; j < fba; j++) outWriter.Write("        ");
                    yy = (double)(metapop.tnm[mba]) / rnr;
                    outWriter.Write(yy.ToString("0.00").PadLeft(8));
                    yy = (double)ttmg / rnr;
                    outWriter.WriteLine(yy.ToString("0.00").PadLeft(10) + " Males");
                }
                for (int j = 0; j < fba; j++)
                {
                    double yy = (double)(metapop.tnf[j]) / rnr;
                    ttfg += metapop.tnf[j];
                    outWriter.Write(yy.ToString("0.00").PadLeft(8));
                }
                ttfg += metapop.tnf[fba];
                // Same padding for females when males have more juvenile classes; the braces that
                // follow only scope the temporary yy.
                for (int j = fba; j < mba; j++) outWriter.Write("        ");
                {
                    double yy = (double)(metapop.tnf[fba]) / rnr;
                    outWriter.Write(yy.ToString("0.00").PadLeft(8));
                }
                {
                    double yy = (double)ttfg / rnr;
                    outWriter.WriteLine(yy.ToString("0.00").PadLeft(10) + " Females");
                }
                // Print other averages ...
                if (nex > 0 && nex < nRuns) // no report if no extinctions or no surviving populations remain
                {
                    outWriter.WriteLine();
                    // The same tnm and tnf sums are reused here, but divided by the survivor count
                    // in probextinct instead of rnr. The SE uses the square root of that count.
                    outWriter.WriteLine("Means across extant populations only ...");
                    sed2 = metapop.yrcensus[ctCensus].ssn / Math.Sqrt(probextinct);
                    outWriter.WriteLine("Mean final N for extant populations was " + metapop.yrcensus[ctCensus].sn.ToString("0.00") +
                        " (" + sed2.ToString("0.00") + " SE; " + metapop.yrcensus[ctCensus].ssn.ToString("0.00") + " SD).");
                    maxage = Math.Max(fba, mba);
                    outWriter.Write("   Age 0");
                    for (int i = 1; i < maxage; i++) outWriter.Write("      " + i.ToString().PadLeft(2));
                    outWriter.WriteLine("   Adults    Total");
                    // The totals restart at zero because they are added up again from the same
                    // arrays for this second table.
                    ttmg = 0; ttfg = 0;
                    if (mp != MateSystem.Hermaphroditic)
                    {
                        for (int j = 0; j < mba; j++)
                        {
                            double yy = (double)(metapop.tnm[j]) / probextinct;
                            ttmg += metapop.tnm[j];
                            outWriter.Write(yy.ToString("0.00").PadLeft(8));
                        }
                        ttmg += metapop.tnm[mba];
                        for (int j = mba; j < fba; j++) outWriter.Write("        ");
                        {
                            double yy = (double)(metapop.tnm[mba]) / probextinct;
                            outWriter.Write(yy.ToString("0.00").PadLeft(8));
                        }
                        {
                            double yy = (double)ttmg / probextinct;
                            outWriter.WriteLine(yy.ToString("0.00").PadLeft(10) + " Males");
                        }
                    }
                    for (int j = 0; j < fba; j++)
                    {
                        double yy = (double)(metapop.tnf[j]) / probextinct;
                        ttfg += metapop.tnf[j];
                        outWriter.Write(yy.ToString("0.00").PadLeft(8));
                    }
                    ttfg += metapop.tnf[fba];
                    for (int j = fba; j < mba; j++) outWriter.Write("        ");
                    {
                        double yy = (double)(metapop.tnf[fba]) / probextinct;
                        outWriter.Write(yy.ToString("0.00").PadLeft(8));
                    }
                    {
                        double yy = (double)ttfg / probextinct;
                        outWriter.WriteLine(yy.ToString("0.00").PadLeft(10) + " Females");
                    }
                }



                // harvest observed r report
                if (metapop.hnlam > 1)
                {
                    // Each growth-rate block needs more than one tallied year (hnlam, snlam or
                    // nlam greater than 1) and prints mean, SE = SD / sqrt(n), and SD. The block
                    // for years without harvest is nested, so it appears only when the harvest
                    // block does.
                    outWriter.WriteLine();
                    outWriter.WriteLine("During years of harvest and/or supplementation");

                    double yy = metapop.hvlam / Math.Sqrt((double)metapop.hnlam);
                    outWriter.WriteLine("  mean growth rate (r) was " + metapop.hslam.ToString("0.0000") +
                       " (" + yy.ToString("0.0000") + " SE, " + metapop.hvlam.ToString("0.0000") + " SD)");

                    if (metapop.snlam > 1)
                    {
                        outWriter.WriteLine();
                        outWriter.WriteLine("During years without harvest or supplementation");
                        yy = metapop.svlam / Math.Sqrt((double)metapop.snlam);
                        outWriter.WriteLine("  mean growth rate (r) was " + metapop.sslam.ToString("0.0000") +
                                   " (" + yy.ToString("0.0000") + " SE, " + metapop.svlam.ToString("0.0000") + " SD)");
                    }
                }

                // The all-years growth rate is reported whether or not the harvest blocks were
                // written.
                if (metapop.nlam > 1)
                {
                    outWriter.WriteLine();
                    outWriter.WriteLine("Across all years, prior to carrying capacity truncation,");
                    double yy = metapop.vlam / Math.Sqrt((double)metapop.nlam);
                    outWriter.WriteLine("  mean growth rate (r) was " + metapop.slam.ToString("0.0000") +
                                   " (" + yy.ToString("0.0000") + " SE, " + metapop.vlam.ToString("0.0000") + " SD)");
                }

                // Genetic statistics are skipped for popbase runs.
                if (!popbase)
                {
                    outWriter.WriteLine();
                    double yy;
                    double reps2;

                    // Setting the divisor to rnr makes the SEs below use all runs rather than
                    // survivors only. Without this flag, no heading is printed and probextinct
                    // still holds the survivor count.
                    if (includeExtinctGDTallies)
                    {
                        probextinct = rnr;
                        outWriter.WriteLine("Genetic statistics across all populations, extant and extinct ...");
                    }

                    // GenDiversity statistics ...
                    if (probextinct > .1)
                    {
                        // The .1 test lets this block run only when the divisor count is at least
                        // one. reps2 = sqrt(n) turns each SD into an SE; for example, an SD of
                        // 0.0400 over 16 runs gives an SE of 0.0100.
                        reps2 = Math.Sqrt(probextinct);

                        yy = metapop.yrcensus[ctCensus].sshet / reps2;
                        outWriter.WriteLine("Final GD(expected heterozygosity) was " + metapop.yrcensus[ctCensus].shet.ToString("0.0000") +
                               " (" + yy.ToString("0.0000") + " SE; " + metapop.yrcensus[ctCensus].sshet.ToString("0.0000") + " SD)");

                        yy = metapop.yrcensus[ctCensus].sshobs / reps2;
                        outWriter.WriteLine("Final observed heterozygosity was     " + metapop.yrcensus[ctCensus].shobs.ToString("0.0000") +
                               " (" + yy.ToString("0.0000") + " SE; " + metapop.yrcensus[ctCensus].sshobs.ToString("0.0000") + " SD)");

                        yy = metapop.yrcensus[ctCensus].ssna / reps2;
                        outWriter.WriteLine("Final number of alleles was           " + metapop.yrcensus[ctCensus].sna.ToString("0.0000") +
                              " (" + yy.ToString("0.0000") + " SE; " + metapop.yrcensus[ctCensus].ssna.ToString("0.0000") + " SD)");

                        yy = metapop.yrcensus[ctCensus].ssnmt / reps2;
                        outWriter.WriteLine("Final number of mt haplotypes was     " + metapop.yrcensus[ctCensus].snmt.ToString("0.0000") +
                               " (" + yy.ToString("0.0000") + " SE; " + metapop.yrcensus[ctCensus].ssnmt.ToString("0.0000") + " SD)");

                        // The lethal-allele line appears only when there are lethal loci.
                        if (lloci > 0)
                        {
                            yy = metapop.yrcensus[ctCensus].ssnl / reps2;
                            outWriter.WriteLine("Final lethal alleles / diploid was           " + metapop.yrcensus[ctCensus].snl.ToString("0.0000") +
                            " (" + yy.ToString("0.0000") + " SE; " + metapop.yrcensus[ctCensus].ssnl.ToString("0.0000") + " SD)");
                        }

                        census yrc = metapop.yrcensus[ctCensus];
                        // Generation time T is the mean of the female and male generation times of
                        // the first population only, even when there are several populations.
                        double meantgen = (pops[0].det.fgen + pops[0].det.mgen) * .5;

                        // A zero T would make xt below a division by zero, so the case is reported
                        // instead of computed.
                        if (meantgen == 0.0)
                        {
                            outWriter.WriteLine("Ne cannot be calculated because generation time is indeterminate");
                        }
                        else if (yrc.shet > metapop.yrcensus[nCensus].shet)
                        {
                            // yrcensus[nCensus] serves as the reference heterozygosity. A final
                            // value above it gives a ratio over 1 and a negative Ne, so that case
                            // is reported as not meaningful.
                            outWriter.WriteLine("Ne is not meaningful, because gene diversity increased");
                        }
                        else
                        {
                            // xt is the elapsed generations. Solving H_t / H_0 = (1 - 1/(2Ne))^t
                            // for Ne, 1 - ratio^(1/t) gives 1/(2Ne), and .5 over that gives Ne.
                            // For example, nYears 101 and T 5 give xt = 20; a ratio of 0.9 gives
                            // 0.9^0.05 = 0.99475, 1 minus that = 0.005254, and Ne = 0.5 / 0.005254
                            // ≈ 95.17.
                            double xt = (double)(nYears - 1) / meantgen;
                            double ne = 1.0 - Math.Pow(yrc.shet / metapop.yrcensus[nCensus].shet, 1.0 / xt);
                            ne = .50 / ne;
                            outWriter.WriteLine("Mean Ne calculated from loss of gene diversity (using T from 1st population): " + ne.ToString("0.00"));
                        }
                    }

                }

                // The star rule closes this scenario's block in the text output.
                outWriter.WriteLine("*************************************************************************");
                outWriter.WriteLine();
            }
            catch
            {
                // Only the first error is recorded; a message already set elsewhere is kept.
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in outmend";
                return false;
            };

            return true;
        }

        /// <summary>
        /// Appends one section per locus to genFileName. Each section has a header of allele
        /// numbers, then two rows per population (sfreq values, then surv values), then, if there
        /// is more than one population, the same two rows for the metapopulation. Failures only set
        /// vpj.v10Error.
        /// </summary>
        void greport()
        {
            if (popbase == true)
                return;

            int nall;

            try
            {
                using (StreamWriter w = new StreamWriter(genFileName, true))
                {

                for (int locus = 0; locus < nnloci; locus++)
                {
                    // The allele count of each locus is read from the first population and used
                    // for every population and the metapopulation, so each of them must hold at
                    // least that many entries.
                    nall = pops[0].freq[locus].Count;

                    w.WriteLine();
                    w.WriteLine("$   Locus " + (locus + 1).ToString());
                    w.Write("Population;");

                    for (int i = 1; i <= nall; i++)
                        w.Write("  " + i.ToString() + ";");

                    for (int i = 0; i < nPops; i++)
                    {
                        Population p = pops[i];
                        int ipop = i + 1;

                        // Divides the per-run sums by pren[i] in place, so the sfreq and surv
                        // arrays themselves hold means afterward. A population whose pren is 0
                        // keeps its undivided values.
                        if (pren[i] > 0.0)
                        {
                            for (int j = 0; j < nall; j++)
                            {
                                p.sfreq[locus][j] /= pren[i];
                                p.surv[locus][j] /= pren[i];
                            }
                        }

                        // Population rows separate values with "; ", while the Meta rows below use
                        // ";" alone.
                        w.WriteLine();
                        w.Write(ipop.ToString() + "; ");
                        for (int j = 0; j < nall; j++)
                            w.Write(p.sfreq[locus][j].ToString("0.00000") + "; ");

                        w.WriteLine();
                        w.Write(ipop.ToString() + "; ");
                        for (int j = 0; j < nall; j++) w.Write(p.surv[locus][j].ToString("0.00000") + "; ");
                    }

                    if (nPops > 1)
                    {
                        // pren[nPops], the slot after the last population, is the metapopulation's
                        // count and its divisor.
                        if (pren[nPops] > 0.0)
                        {
                            for (int j = 0; j < nall; j++)
                            {
                                metapop.sfreq[locus][j] /= pren[nPops];
                                metapop.surv[locus][j] /= pren[nPops];
                            }
                        }

                        w.WriteLine();
                        w.Write("Meta;");
                        for (int i = 0; i < nall; i++) w.Write(metapop.sfreq[locus][i].ToString("0.00000") + ";");
                        w.WriteLine();
                        w.Write("Meta;");
                        for (int i = 0; i < nall; i++) w.Write(metapop.surv[locus][i].ToString("0.00000") + ";");
                    }
                } // for locus

                // The mitochondrial locus sits at index nnloci, after nuclear loci 0 to nnloci-1.
                // It is written with the same layout under a mtLocus heading.
                int mtnall = pops[0].freq[nnloci].Count;
                {
                    w.WriteLine();
                    w.WriteLine("$   mtLocus ");
                    w.Write("Population;");

                    for (int i = 1; i <= mtnall; i++)
                        w.Write("  " + i.ToString() + ";");

                    for (int i = 0; i < nPops; i++)
                    {
                        Population p = pops[i];
                        int ipop = i + 1;

                        if (pren[i] > 0.0)
                        {
                            for (int j = 0; j < mtnall; j++)
                            {
                                p.sfreq[nnloci][j] /= pren[i];
                                p.surv[nnloci][j] /= pren[i];
                            }
                        }

                        w.WriteLine();
                        w.Write(ipop.ToString() + "; ");
                        for (int j = 0; j < mtnall; j++)
                            w.Write(p.sfreq[nnloci][j].ToString("0.00000") + "; ");

                        w.WriteLine();
                        w.Write(ipop.ToString() + "; ");
                        for (int j = 0; j < mtnall; j++) w.Write(p.surv[nnloci][j].ToString("0.00000") + "; ");
                    }

                    if (nPops > 1)
                    {
                        if (pren[nPops] > 0.0)
                        {
                            for (int j = 0; j < mtnall; j++)
                            {
                                metapop.sfreq[nnloci][j] /= pren[nPops];
                                metapop.surv[nnloci][j] /= pren[nPops];
                            }
                        }

                        w.WriteLine();
                        w.Write("Meta;");
                        for (int i = 0; i < mtnall; i++) w.Write(metapop.sfreq[nnloci][i].ToString("0.00000") + ";");
                        w.WriteLine();
                        w.Write("Meta;");
                        for (int i = 0; i < mtnall; i++) w.Write(metapop.surv[nnloci][i].ToString("0.00000") + ";");
                    }
                } // file output scope

                w.Close();
                }

            } // try
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in greport";
            }
        }


        /// <summary>
        /// Finalizes the pairwise accumulators and writes five matrices (I, D, Jxy, Gst and sample
        /// sizes) plus the overall Gst means to outWriter and to outfile.gdist. Skipped for
        /// popbase, ST, ST-base and AM runs.
        /// </summary>
        void reportgd()
        {
            // report the pairwise gene distances...
            if (popbase == true)
                return;

            if (ST == true || isSTbase == true || isAM == true) return;

            try
            {
                int i, j;

                // gd holds per-pair sums, gd2 sums of squares and gdn counts. gd2 - gd^2/n is the
                // sum of squared deviations; it is divided by n - 1 when n > 1 and square-rooted
                // when positive. gd is divided last because the step before needs the raw sum. For
                // example, values 0.2 and 0.4 give sum 0.6 and squares 0.20; 0.20 - 0.36/2 = 0.02,
                // so the SD is 0.1414 and the mean 0.30.
                for (i = 0; i < nPops; i++)
                {
                    for (j = 0; j < nPops; j++)
                    {
                        if (gdn[i, j] > 0)
                        {
                            gd2[i, j] -= gd[i, j] * gd[i, j] / (double)gdn[i, j];
                            if (gdn[i, j] > 1) gd2[i, j] /= (double)(gdn[i, j] - 1);
                            if (gd2[i, j] > 0.0) gd2[i, j] = Math.Sqrt(gd2[i, j]);
                            gd[i, j] /= (double)gdn[i, j];
                        }
                    }
                }

                // For gst, cells with j < i take their count from gdn[j,i] and the rest from
                // gdn[i,j], so both halves share the upper-triangle counts. The lower half of gdn
                // is used only by gd.
                for (i = 0; i < nPops; i++)
                {
                    for (j = 0; j < i; j++)
                    {
                        if (gdn[j, i] > 0)
                        {
                            gst2[i, j] -= gst[i, j] * gst[i, j] / (double)gdn[j, i];
                            if (gdn[j, i] > 1) gst2[i, j] /= (double)(gdn[j, i] - 1);
                            if (gst2[i, j] > 0.0) gst2[i, j] = Math.Sqrt(gst2[i, j]);
                            gst[i, j] /= (double)gdn[j, i];
                        }
                    }
                    for (j = i; j < nPops; j++)
                    {
                        if (gdn[i, j] > 0)
                        {
                            gst2[i, j] -= gst[i, j] * gst[i, j] / (double)gdn[i, j];
                            if (gdn[i, j] > 1) gst2[i, j] /= (double)(gdn[i, j] - 1);
                            if (gst2[i, j] > 0.0) gst2[i, j] = Math.Sqrt(gst2[i, j]);
                            gst[i, j] /= (double)gdn[i, j];
                        }
                    }
                }

                // The overall Gst means, unweighted and weighted, get the same mean and SD
                // conversion, with nGst as their shared count.
                if (nGst > 0.0)
                {
                    sdGst -= meanGst * meanGst / nGst;
                    if (nGst > 1) sdGst /= (nGst - 1.0);
                    if (sdGst > 0.0) sdGst = Math.Sqrt(sdGst);
                    meanGst /= nGst;
                    sdGstWt -= meanGstWt * meanGstWt / nGst;
                    if (nGst > 1) sdGstWt /= (nGst - 1.0);
                    if (sdGstWt > 0.0) sdGstWt = Math.Sqrt(sdGstWt);
                    meanGstWt /= nGst;
                }

                // nloci is used only in headings. It starts at 1, and tallyAllLoci overrides
                // tallyOtherLoci. A positive tallyWhichLoci without tally1locus subtracts the loci
                // beyond that number; for example, nnloci 10 with all loci and tallyWhichLoci 6
                // gives 10 - 4 = 6.
                int nloci = 1;

                if (tallyOtherLoci) nloci = nnloci - 1;    // number of nuclear loci
                if (tallyAllLoci) nloci = nnloci;
                if (!tally1locus && tallyWhichLoci > 0) nloci -= nnloci - tallyWhichLoci;

                // The .gdist file is created fresh on each call (append is false). Its cells are
                // semicolon-separated and padded to 12, while outWriter gets fixed-width columns.
                StreamWriter w = new StreamWriter(outfile + ".gdist", false);

                w.WriteLine("$Scenario: " + name + "     Metapopulation genetic structure statistics");
                w.WriteLine();
                w.WriteLine("I (Genetic Identity) below diagonal, SD above diagonal, Jx on diagonal");
                w.Write("            ");
                for (i = 0; i < nPops; i++)
                    w.Write(";" + pops[i].name.PadLeft(12));
                w.WriteLine();

                outWriter.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine("Metapopulation: Genetic Structure statistics");
                outWriter.WriteLine();
                outWriter.WriteLine("Pairwise genetic identities among populations, calculated from " + nloci.ToString() + " loci");
                outWriter.WriteLine("   I below diagonal, SD across iterations above diagonal, Jx on diagonal");
                outWriter.WriteLine();
                outWriter.Write("           ");
                foreach (Population p in pops)
                    outWriter.Write((p.name + " ").PadLeft(7));

                double yy;

                for (i = 0; i < nPops; i++)  // diagonal and lower triangle
                {
                    w.Write(pops[i].name.PadLeft(12));
                    outWriter.WriteLine();
                    outWriter.Write(pops[i].name.PadLeft(15));

                    for (j = 0; j < nPops; j++)
                    {
                        if (j < i)
                            yy = gd[j, i];
                        else if (j == i)
                            yy = 1.0 - gd[j, i];
                        else
                            yy = gd2[i, j];
                        outWriter.Write(yy.ToString("  0.0000"));
                        w.Write(";" + yy.ToString("      0.0000"));
                    }
                    w.WriteLine();
                }

                w.WriteLine();
                w.WriteLine("D (Genetic Distance) below diagonal, SD above diagonal, H on diagonal");
                w.Write("            ");
                for (i = 0; i < nPops; i++)
                    w.Write(";" + pops[i].name.PadLeft(12));
                w.WriteLine();

                outWriter.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine("Pairwise genetic distances among populations, calculated from " + nloci.ToString() + " loci");
                outWriter.WriteLine("   D below diagonal, SD across iterations above diagonal, H on diagonal");
                outWriter.WriteLine();
                outWriter.Write("           ");
                foreach (Population p in pops)
                    outWriter.Write((p.name + " ").PadLeft(7));

                // In the D table the lower triangle and diagonal read gd[i,j] directly (D and H),
                // and the SD above comes transposed from gd2[j,i].
                for (i = 0; i < nPops; i++)
                {
                    w.Write(pops[i].name.PadLeft(12));
                    outWriter.WriteLine();
                    outWriter.Write(pops[i].name.PadLeft(15));

                    for (j = 0; j < nPops; j++)
                    {
                        if (j <= i) yy = gd[i, j];
                        else yy = gd2[j, i];

                        string s = yy.ToString("  0.0000");
                        // A cell whose count is below 1 prints dashes, because nothing was tallied
                        // for it.
                        if (j <= i) { if (gdn[i, j] < 1) s = "  ------"; }
                        else { if (gdn[j, i] < 1) s = "  ------"; }

                        outWriter.Write(s);
                        w.Write(";" + s.PadLeft(12));
                    }
                    w.WriteLine();
                }

                // Write out Jxy pairwise table ...
                w.WriteLine();
                w.WriteLine("Jxy, SD above diagonal, Jx on diagonal");
                w.Write("            ");
                for (i = 0; i < nPops; i++)
                    w.Write(";" + pops[i].name.PadLeft(12));
                w.WriteLine();

                outWriter.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine("Pairwise Jxy among populations");
                outWriter.WriteLine("   Jxy below diagonal, SD above diagonal, Jx on diagonal");
                outWriter.WriteLine();
                outWriter.Write("           ");
                foreach (Population p in pops)
                    outWriter.Write((p.name + " ").PadLeft(7));

                // In the Jxy table, the lower triangle and diagonal read gst from the upper
                // triangle (Jxy and Jx), and the SD above comes from gst2[i,j].
                for (i = 0; i < nPops; i++)
                {
                    w.Write(pops[i].name.PadLeft(12));
                    outWriter.WriteLine();
                    outWriter.Write(pops[i].name.PadLeft(15));

                    for (j = 0; j < nPops; j++)
                    {
                        if (j <= i) yy = gst[j, i];
                        else yy = gst2[i, j];

                        outWriter.Write(yy.ToString("  0.0000"));
                        w.Write(";" + yy.ToString("      0.0000"));
                    }
                    w.WriteLine();
                }

                // Write out the pairwise Gst (PhiST) table ...
                w.WriteLine();
                w.WriteLine("Gst below diagonal, SD above diagonal, H on diagonal");
                w.Write("            ");
                for (i = 0; i < nPops; i++)
                    w.Write(";" + pops[i].name.PadLeft(12));
                w.WriteLine();

                outWriter.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine("Pairwise Gst among populations");
                outWriter.WriteLine("   Gst below diagonal, SD above diagonal, H on diagonal");
                outWriter.WriteLine();
                outWriter.Write("           ");
                foreach (Population p in pops)
                    outWriter.Write((p.name + " ").PadLeft(7));

                // In the Gst table, the lower half of gst holds Gst, the diagonal prints 1 -
                // gst[i,i] as H, and the SD above comes transposed from gst2[j,i].
                for (i = 0; i < nPops; i++)
                {
                    w.Write(pops[i].name.PadLeft(12));
                    outWriter.WriteLine();
                    outWriter.Write(pops[i].name.PadLeft(15));

                    for (j = 0; j < nPops; j++)
                    {
                        if (j < i) yy = gst[i, j];
                        else if (j == i) yy = 1.0 - gst[i, j];
                        else yy = gst2[j, i];

                        outWriter.Write(yy.ToString("  0.0000"));
                        w.Write(";" + yy.ToString("      0.0000"));
                    }
                    w.WriteLine();
                }

                outWriter.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine("Overall mean Gst (unweighted) = " + meanGst.ToString("0.0000") +
                    "  (SD = " + sdGst.ToString("0.0000") + ")");
                outWriter.WriteLine("Overall mean Gst (weighted) = " + meanGstWt.ToString("0.0000") +
                    "  (SD = " + sdGstWt.ToString("0.0000") + ")");

                // Write out the gdn values for Nei

                w.WriteLine();
                w.WriteLine("Sample sizes (number of iterations averaged) -- n(D) below diagonal, n(I) = n(Gst) = n(Jxy) above diagonal, n(H) = n(Jx) on diagonal");
                w.Write("            ");
                for (i = 0; i < nPops; i++)
                    w.Write(";" + pops[i].name.PadLeft(12));
                w.WriteLine();

                outWriter.WriteLine();
                outWriter.WriteLine("Sample sizes (number of iterations averaged). Note: if n(D) < n(I), then some Ds were infinite and not tallied.");
                outWriter.WriteLine("   n(D) below diagonal, n(I) = n(Gst) = n(Jxy) above diagonal, n(H) = n(Jx) on diagonal");
                outWriter.WriteLine();
                outWriter.Write("           ");
                foreach (Population p in pops)
                    outWriter.Write((p.name + " ").PadLeft(7));

                // Raw gdn counts are printed untransposed, so each triangle shows the count used
                // for the matching statistic.
                for (i = 0; i < nPops; i++)
                {
                    w.Write(pops[i].name.PadLeft(12));
                    outWriter.WriteLine();
                    outWriter.Write(pops[i].name.PadLeft(15));

                    for (j = 0; j < nPops; j++)
                    {
                        int k = gdn[i, j];
                        outWriter.Write(" " + k.ToString().PadLeft(6));
                        w.Write(";" + k.ToString().PadLeft(12));
                    }
                    w.WriteLine();
                }

                outWriter.WriteLine();
                outWriter.WriteLine();

                w.WriteLine();

                // The file is closed before reportMKdistances runs, and that call happens only
                // when mkdistflag is set.
                w.Close();

                if (mkdistflag == true) reportMKdistances();
            }
            catch
            {
                // As in the other methods, only the first error text is kept.
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in reportgd";
                return;
            }
        }
    } // Scenario class
} // namespace
