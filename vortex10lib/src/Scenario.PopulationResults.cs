/*
 * Formats simulation results for a population or metapopulation as plain text on outWriter, and
 * appends one summary row per population to the file named by sumfilename. The two outyear
 * overloads print one census block from the statistics accumulated in yrcensus. outend prints the
 * end-of-simulation summary from census ctCensus. Each mean is shown with its SD (the ss* fields)
 * and an SE, which is the SD divided by the square root of the sample size: rnr for all runs, or
 * the number of surviving runs for extant-only figures. The ST, isSTbase and isAM flags suppress
 * the text report, though outend still writes the summary row; caught exceptions are recorded in
 * vpj.v10Error only if no earlier error is stored there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace vortex10lib
{
    public partial class Scenario
    {

        /// <summary>
        /// Writes the census block for step y of one population to outWriter, reading the
        /// accumulated statistics in pop.yrcensus[y]. When nCensus is above 1, y counts censuses,
        /// not calendar years. Nothing is returned; a failure leaves the block partly written and
        /// is reported only through vpj.v10Error.
        /// </summary>
        private void outyear(Population pop, int y)
        {
            // In ST, isSTbase or isAM mode no per-census text is written at all. The early return
            // comes before the try, so these modes also leave v10Error untouched.
            if (ST || isSTbase || isAM) return;   // Variables recorded elsewhere here settable for SV's
            try
            {
                double sd;
                // y must lie within pop.yrcensus; an out-of-range index is caught below and
                // recorded as an error.
                census cx = pop.yrcensus[y];
                // The surviving-run count is kept as a double because it is the divisor for
                // standard errors of the extant-only means below, while rnr is the divisor for
                // means over all runs.
                double nsave = cx.en;
                outWriter.WriteLine();
                // With one census per year the step index is printed as the year; otherwise it is
                // split into a year and a census number within that year.
                if (nCensus == 1)
                    outWriter.WriteLine("Year " + y.ToString());
                else
                {
                    // The ceiling maps steps 1..nCensus to year 1, steps nCensus+1..2*nCensus to
                    // year 2, and so on; nCensus = 4 and y = 6 give year 2.
                    int nyr = (int)Math.Ceiling((double)y / nCensus);
                    // The census number cycles 1..nCensus within each year: y = 6 and nCensus = 4
                    // give 1 + 5 % 4 = 2, so the line reads "Year 2; Census 2". For y = 0, the C#
                    // remainder of -1 is -1, which prints "Year 0; Census 0".
                    int cens = 1 + (y - 1) % nCensus;
                    outWriter.WriteLine("Year " + nyr.ToString() + "; Census " + cens.ToString());
                }
                outWriter.WriteLine("     N[Extinct] =    " 
                    + cx.next.ToString() + ", P[E] =  " + cx.pe.ToString("0.000"));
                // The survival probability is printed as the complement of the stored extinction
                // probability, not computed from the surviving count.
                double pex = 1.0 - cx.pe;
                outWriter.WriteLine("     N[Surviving] =  " + cx.en.ToString() + ", P[S] =  " + pex.ToString("0.000"));
                // Fraction of runs that had gone extinct at least once by this census: cx.ne runs
                // out of rnr, so 12 of 100 prints 0.120.
                pex = cx.ne / rnr;
                outWriter.WriteLine("     N[1st extinct] =  " + (cx.ne).ToString()
                    + ", P[1st extinct] =  " + pex.ToString("0.000"));
                // The ss* fields hold standard deviations, and the SE is the SD divided by the
                // square root of the sample size, here every run (rnr). An SD of 10 over 100 runs
                // prints as 1.00 SE.
                sd = cx.ssnn / Math.Sqrt(rnr);
                outWriter.WriteLine("     Mean size (all populations) = " + cx.snn.ToString("0.00")
                    + " (" + sd.ToString("0.00") + " SE; " + cx.ssnn.ToString("0.00") + " SD)");
                // Genetic statistics are printed in exactly one place. When
                // includeExtinctGDTallies is set they appear here, averaged over all runs; when it
                // is not, they appear in the extant-only section below. popbase suppresses them in
                // both places.
                if (!popbase && includeExtinctGDTallies)
                {
                    sd = cx.sshet / Math.Sqrt(rnr);
                    outWriter.WriteLine("     GD(expected heterozygosity) =  " + cx.shet.ToString("0.0000")
                        + " (" + sd.ToString("0.0000") + " SE; " + cx.sshet.ToString("0.0000") + " SD)");
                    sd = cx.sshobs / Math.Sqrt(rnr);
                    outWriter.WriteLine("     Observed heterozygosity =  " + cx.shobs.ToString("0.0000")
                        + " (" + sd.ToString("0.0000") + " SE; " + cx.sshobs.ToString("0.0000") + " SD)");
                    sd = cx.ssna / Math.Sqrt(rnr);
                    outWriter.WriteLine("     Number of extant alleles = " + cx.sna.ToString("0.00")
                        + " (" + sd.ToString("0.00") + " SE; " + cx.ssna.ToString("0.00") + " SD)");
                    sd = cx.ssnmt / Math.Sqrt(rnr);
                    outWriter.WriteLine("     Number of mt haplotypes =  " + cx.snmt.ToString("0.00")
                        + " (" + sd.ToString("0.00") + " SE; " + cx.ssnmt.ToString("0.00") + " SD)");
                    // The lethal-allele line appears only when lloci is above zero.
                    if (lloci > 0)
                    {
                        sd = cx.ssnl / Math.Sqrt(rnr);
                        outWriter.WriteLine("     Lethal alleles / diploid = " + cx.snl.ToString("0.00")
                        + " (" + sd.ToString("0.00") + " SE; " + cx.ssnl.ToString("0.00") + " SD)");
                    }
                    // No Ne line is written for the initial census y = 0. sne carries codes: a
                    // positive value is the estimate, 0 means gene diversity rose, and -1 means
                    // generation time is indeterminate. Any other negative value prints nothing.
                    if (y > 0)
                    {
                        if (cx.sne > 0)
                            outWriter.WriteLine("     Ne calculated from loss of gene diversity = " + cx.sne.ToString("0.00"));
                        else if (cx.sne == 0)
                            outWriter.WriteLine("     Ne is not meaningful because gene diversity increased");
                        else if (cx.sne == -1)
                            outWriter.WriteLine("     Ne cannot be calculated because generation time is indeterminate");
                    }
                }
                // The extant-only section is skipped when no run survives, so nsave is never zero
                // in the square roots below.
                if (cx.en > 0)
                {
                    // Same SD-to-SE conversion, but the sample is the surviving runs: an SD of 8
                    // with 16 survivors gives an SE of 2.00.
                    sd = cx.ssn / Math.Sqrt(nsave);
                    outWriter.WriteLine("  Means across extant populations only:");
                    outWriter.WriteLine("     Population size =          " + cx.sn.ToString("0.00")
                        + " (" + sd.ToString("0.00") + " SE; " + cx.ssn.ToString("0.00") + " SD)");
                    // Mirror of the all-runs genetic block above, with nsave as the sample size.
                    // The two conditions on includeExtinctGDTallies exclude each other, so the
                    // genetic lines never print twice.
                    if (!popbase && !includeExtinctGDTallies)
                    {
                        sd = cx.sshet / Math.Sqrt(nsave);
                        outWriter.WriteLine("     GD(expected heterozygosity) =  " + cx.shet.ToString("0.0000")
                            + " (" + sd.ToString("0.0000") + " SE; " + cx.sshet.ToString("0.0000") + " SD)");
                        sd = cx.sshobs / Math.Sqrt(nsave);
                        outWriter.WriteLine("     Observed heterozygosity =  " + cx.shobs.ToString("0.0000")
                            + " (" + sd.ToString("0.0000") + " SE; " + cx.sshobs.ToString("0.0000") + " SD)");
                        sd = cx.ssna / Math.Sqrt(nsave);
                        outWriter.WriteLine("     Number of extant alleles = " + cx.sna.ToString("0.00")
                            + " (" + sd.ToString("0.00") + " SE; " + cx.ssna.ToString("0.00") + " SD)");
                        sd = cx.ssnmt / Math.Sqrt(nsave);
                        outWriter.WriteLine("     Number of mt haplotypes =  " + cx.snmt.ToString("0.00")
                            + " (" + sd.ToString("0.00") + " SE; " + cx.ssnmt.ToString("0.00") + " SD)");
                        if (lloci > 0)
                        {
                            sd = cx.ssnl / Math.Sqrt(nsave);
                            outWriter.WriteLine("     Lethal alleles / diploid = " + cx.snl.ToString("0.00")
                            + " (" + sd.ToString("0.00") + " SE; " + cx.ssnl.ToString("0.00") + " SD)");
                        }
                        if (y > 0)
                        {
                            if (cx.sne > 0)
                                outWriter.WriteLine("     Ne calculated from loss of gene diversity = " + cx.sne.ToString("0.00"));
                            else if (cx.sne == 0)
                                outWriter.WriteLine("     Ne is not meaningful because gene diversity increased");
                            else if (cx.sne == -1)
                                outWriter.WriteLine("     Ne cannot be calculated because generation time is indeterminate");
                        }
                    }
                }
            }
            catch
            {
                // Only the first error message is kept. v10Error is overwritten only while it
                // still reads "OK", so a later failure cannot mask an earlier one.
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in outyear";
                // The exception is swallowed; callers can see it only through vpj.v10Error.
                return;
            }
        }

        /// <summary>
        /// Metapopulation counterpart of outyear(Population, int). It reads the metapopulation's
        /// yrcensus[y] and produces the same block layout. A change to the report format made in
        /// only one of the two methods makes population and metapopulation output differ.
        /// </summary>
        private void outyear(MetaPopulation pop, int y)
        {
            // Same suppression rule as for single populations: no per-census text is written in
            // ST, isSTbase or isAM mode.
            if (ST || isSTbase || isAM) return;   // Variables recorded elsewhere here settable for SVs
            try
            {
                double sd;
                census cx = pop.yrcensus[y];
                double nsave = cx.en;
                outWriter.WriteLine();
                if (nCensus == 1) 
                    outWriter.WriteLine("Year " + y.ToString());
                else
                {
                    // Same step-to-year split: y = 8 with nCensus = 4 gives year 2, census 4.
                    int nyr = (int)Math.Ceiling((double)y / nCensus);
                    int cens = 1 + (y - 1) % nCensus;
                    outWriter.WriteLine("Year " + nyr.ToString() + "; Census " + cens.ToString());
                }
                outWriter.WriteLine("     N[Extinct] =    "
                    + cx.next.ToString() + ", P[E] =  " + cx.pe.ToString("0.000"));
                double pex = 1.0 - cx.pe;
                outWriter.WriteLine("     N[Surviving] =  " + cx.en.ToString() + ", P[S] =  " + pex.ToString("0.000"));
                // First-extinction probability over all rnr runs.
                pex = cx.ne / rnr; 
                outWriter.WriteLine("     N[1st extinct] =  " + (cx.ne).ToString()
                    + ", P[1st extinct] =  " + pex.ToString("0.000"));
                sd = cx.ssnn / Math.Sqrt(rnr);
                outWriter.WriteLine("     Mean size (all populations) = " + cx.snn.ToString("0.00")
                    + " (" + sd.ToString("0.00") + " SE; " + cx.ssnn.ToString("0.00") + " SD)");
                // Genetic block over all runs; the extant-only block below handles the opposite
                // includeExtinctGDTallies setting.
                if (!popbase && includeExtinctGDTallies)
                {
                    sd = cx.sshet / Math.Sqrt(rnr);
                    outWriter.WriteLine("     GD(expected heterozygosity) =  " + cx.shet.ToString("0.0000")
                        + " (" + sd.ToString("0.0000") + " SE; " + cx.sshet.ToString("0.0000") + " SD)");
                    sd = cx.sshobs / Math.Sqrt(rnr);
                    outWriter.WriteLine("     Observed heterozygosity =  " + cx.shobs.ToString("0.0000")
                        + " (" + sd.ToString("0.0000") + " SE; " + cx.sshobs.ToString("0.0000") + " SD)");
                    sd = cx.ssna / Math.Sqrt(rnr);
                    outWriter.WriteLine("     Number of extant alleles = " + cx.sna.ToString("0.00")
                        + " (" + sd.ToString("0.00") + " SE; " + cx.ssna.ToString("0.00") + " SD)");
                    sd = cx.ssnmt / Math.Sqrt(rnr);
                    outWriter.WriteLine("     Number of mt haplotypes =  " + cx.snmt.ToString("0.00")
                        + " (" + sd.ToString("0.00") + " SE; " + cx.ssnmt.ToString("0.00") + " SD)");
                    if (lloci > 0)
                    {
                        sd = cx.ssnl / Math.Sqrt(rnr);
                        outWriter.WriteLine("     Lethal alleles / diploid = " + cx.snl.ToString("0.00")
                        + " (" + sd.ToString("0.00") + " SE; " + cx.ssnl.ToString("0.00") + " SD)");
                    }
                    // Same Ne codes as in the population version: only a positive value, 0 or -1
                    // produces a line.
                    if (y > 0)
                    {
                        if (cx.sne > 0)
                            outWriter.WriteLine("     Ne calculated from loss of gene diversity = " + cx.sne.ToString("0.00"));
                        else if (cx.sne == 0)
                            outWriter.WriteLine("     Ne is not meaningful because gene diversity increased");
                        else if (cx.sne == -1)
                            outWriter.WriteLine("     Ne cannot be calculated because generation time is indeterminate");
                    }
                }

                // Guards the divisions by sqrt(nsave) for the case where every run has gone
                // extinct.
                if (cx.en > 0)
                {
                    sd = cx.ssn / Math.Sqrt(nsave);
                    outWriter.WriteLine("  Means across extant populations only:");
                    outWriter.WriteLine("     Population size =          " + cx.sn.ToString("0.00")
                        + " (" + sd.ToString("0.00") + " SE; " + cx.ssn.ToString("0.00") + " SD)");
                    if (!popbase && !includeExtinctGDTallies)
                    {
                        sd = cx.sshet / Math.Sqrt(nsave);
                        outWriter.WriteLine("     GD(expected heterozygosity) =  " + cx.shet.ToString("0.0000")
                            + " (" + sd.ToString("0.0000") + " SE; " + cx.sshet.ToString("0.0000") + " SD)");
                        sd = cx.sshobs / Math.Sqrt(nsave);
                        outWriter.WriteLine("     Observed heterozygosity =  " + cx.shobs.ToString("0.0000")
                            + " (" + sd.ToString("0.0000") + " SE; " + cx.sshobs.ToString("0.0000") + " SD)");
                        sd = cx.ssna / Math.Sqrt(nsave);
                        outWriter.WriteLine("     Number of extant alleles = " + cx.sna.ToString("0.00")
                            + " (" + sd.ToString("0.00") + " SE; " + cx.ssna.ToString("0.00") + " SD)");
                        sd = cx.ssnmt / Math.Sqrt(nsave);
                        outWriter.WriteLine("     Number of mt haplotypes =  " + cx.snmt.ToString("0.00")
                            + " (" + sd.ToString("0.00") + " SE; " + cx.ssnmt.ToString("0.00") + " SD)");
                        if (lloci > 0)
                        {
                            sd = cx.ssnl / Math.Sqrt(nsave);
                            outWriter.WriteLine("     Lethal alleles / diploid = " + cx.snl.ToString("0.00")
                            + " (" + sd.ToString("0.00") + " SE; " + cx.ssnl.ToString("0.00") + " SD)");
                        }
                        if (y > 0)
                        {
                            if (cx.sne > 0)
                                outWriter.WriteLine("     Ne calculated from loss of gene diversity = " + cx.sne.ToString("0.00"));
                            else if (cx.sne == 0)
                                outWriter.WriteLine("     Ne is not meaningful, because gene diversity increased");
                            else if (cx.sne == -1)
                                outWriter.WriteLine("     Ne cannot be calculated because generation time is indeterminate");
                        }
                    }
                }
            }
            catch
            {
                // A distinct message lets a reader of the first stored error tell the
                // metapopulation report apart from the population report.
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in outyear(metapop)";
                return;
            }
        }

        /// <summary>
        /// Finishes the results for one population. It first appends the population's summary row
        /// to sumfilename. Then, outside ST, isSTbase and isAM modes, it writes the final narrative
        /// report for census ctCensus to outWriter. It returns false only if an exception was
        /// caught; by then the summary row may already be appended and the report may be partial.
        /// </summary>
        private bool outend(Population pop)
        {
            try
            {
                // The true argument opens the file for appending, so each call adds one row after
                // any rows already there. The using block closes the file before the text report
                // starts.
                using (StreamWriter sw = new StreamWriter(sumfilename, true))
                {
                    // A semicolon in question will protect spaces within it when the file is read later
                    census cx = pop.yrcensus[ctCensus];
                    // Fields are fixed-width and semicolon-separated. The column set depends on
                    // hasNe, gstates, pstates and the ST flags, so any reader must use the same
                    // settings to line the columns up.
                    sw.Write(name.PadLeft(12)); // label to protect an initial blank in reading this line later
                    sw.Write("; " + nRuns.ToString().PadLeft(10));
                    sw.Write(";" + pop.name.PadLeft(10));
                    sw.Write(";" + pop.det.r.ToString("0.0000").PadLeft(10));
                    sw.Write(";" + pop.slam.ToString("0.0000").PadLeft(10));
                    sw.Write(";" + pop.vlam.ToString("0.0000").PadLeft(10));
                    // This pe is the scenario-level extinction probability, not the census field
                    // cx.pe that outyear prints.
                    sw.Write(";" + pe.ToString("0.0000").PadLeft(10));
                    sw.Write(";" + cx.sn.ToString("0.00").PadLeft(10));
                    sw.Write(";" + cx.ssn.ToString("0.00").PadLeft(10));
                    sw.Write(";" + cx.snn.ToString("0.00").PadLeft(10));
                    sw.Write(";" + cx.ssnn.ToString("0.00").PadLeft(10));
                    sw.Write(";" + cx.shet.ToString("0.0000").PadLeft(10));
                    sw.Write(";" + cx.sshet.ToString("0.0000").PadLeft(10));
                    sw.Write(";" + cx.sna.ToString("0.00").PadLeft(10));
                    sw.Write(";" + cx.ssna.ToString("0.00").PadLeft(10));
                    sw.Write(";" + pop.medte.ToString().PadLeft(10));
                    sw.Write(";" + pop.ste.ToString("0.0").PadLeft(10));
                    // The Ne column exists only when hasNe is set; including it shifts every later
                    // column by one.
                    if (hasNe)
                        sw.Write(";" + cx.sne.ToString("0.00").PadLeft(10));
                    // Operator precedence makes this (!ST && !isSTbase) || !StartsWith("SV"). In
                    // ordinary runs, every global state variable gets a mean and SD pair. In ST or
                    // isSTbase runs, variables labelled "SV" are held back for the end of the row.
                    for (int i = 0; i < gstates; i++)
                        if (!ST && !isSTbase || !gsfuncs[i].Label.StartsWith("SV"))
                        {
                            sw.Write(";" + cx.sgvar[i].ToString("0.0000").PadLeft(10));
                            sw.Write(";" + cx.ssgvar[i].ToString("0.0000").PadLeft(10));
                        }
                    // Each population state variable contributes a mean and SD pair.
                    for (int i = 0; i < pstates; i++)
                    {
                        sw.Write(";" + cx.spvar[i].ToString("0.0000").PadLeft(10));
                        sw.Write(";" + cx.sspvar[i].ToString("0.0000").PadLeft(10));
                    }
                    // In ST or isSTbase runs, the SV-labelled variables are appended last, one
                    // value each from gsvars with no SD column. Ordinary runs write nothing here.
                    if (ST || isSTbase)
                        for (int i = 0; i < gstates; i++)
                            if (gsfuncs[i].Label.StartsWith("SV"))
                                sw.Write(";" + gsvars[i].ToString("0.0000").PadLeft(10));
                    sw.WriteLine();
                    sw.Close();
                }
                // The summary row above is written in every mode; only the narrative report below
                // is skipped for ST, isSTbase and isAM.
                if (ST || isSTbase || isAM)
                    return true;   // Variables recorded elsewhere here settable for SV's

                census cxe = pop.yrcensus[ctCensus];
                outWriter.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine("In " + nRuns.ToString() + " simulations of " + name + " for " + nYears.ToString() + " years:");
                // pren holds the surviving-run count per population. The cast drops any fraction
                // for the printed counts, while nExtant keeps the double for use as a divisor.
                // With nRuns = 500 and pren = 430, the report says 70 went extinct.
                int i2 = (int)pren[pop.popIndx];
                double nExtant = pren[pop.popIndx];
                double d;
                int cnt = nRuns - i2;
                outWriter.WriteLine("  " + cnt.ToString() + " went extinct and " + i2.ToString() + " survived.");
                outWriter.WriteLine();
                // The success line repeats the extinction SE, because a probability and its
                // complement share one standard error.
                outWriter.WriteLine("This gives a probability of extinction of " + pe.ToString("0.00000") + " (" + esd.ToString("0.00000") + " SE),");
                double d2 = 1.0 - pe; outWriter.WriteLine("  or a probability of success of          " + d2.ToString("0.00000") + " (" + esd.ToString("0.00000") + " SE).");
                // When excludeLastPop is set, the population with the highest index skips the
                // first-extinction section.
                if (!excludeLastPop || pop.popIndx < nPops - 1)
                {
                    // tne is a scenario-level count of runs with at least one extinction. The SE
                    // of the mean time divides the SD by its square root, so an SD of 6 over 9
                    // runs gives 2.00.
                    if (tne > 0)
                    {
                        outWriter.WriteLine();
                        outWriter.WriteLine(tne.ToString() + " simulations went extinct at least once.");
                        // A median of zero is not printed.
                        if (pop.medte > 0)
                        {
                            outWriter.WriteLine("Median time to first extinction was " + pop.medte.ToString() + " years.");
                        }
                        outWriter.WriteLine();
                        outWriter.WriteLine("Of those going extinct,");
                        d = pop.sste / Math.Sqrt((double)(tne));
                        outWriter.WriteLine("    mean time to first extinction was " + pop.ste.ToString("0.00") + " years ("
                            + d.ToString("0.00") + " SE, " + pop.sste.ToString("0.00") + " SD).");
                    }
                }
                // Recolonization and re-extinction details appear only if at least one
                // recolonization happened.
                if (pop.nrecol > 0)
                {
                    outWriter.WriteLine();
                    outWriter.WriteLine(pop.nrecol.ToString() + " recolonizations occurred.");
                    d = pop.sstrecol / Math.Sqrt((double)(pop.nrecol));
                    outWriter.WriteLine("Mean time to recolonization was " + pop.strecol.ToString("0.00") + " years ("
                        + d.ToString("0.00") + " SE; " + pop.sstrecol.ToString("0.00") + " SD).");
                    // rnre is compared against 0.1 rather than 0, so any value at or below 0.1
                    // prints "No Re-extinctions."
                    if (rnre > 0.1)
                    {
                        outWriter.WriteLine();
                        outWriter.WriteLine(rnre.ToString() + " re-extinctions occurred.");
                        d = pop.sstre / Math.Sqrt(rnre);
                        outWriter.WriteLine("Mean time to re-extinction was " + pop.stre.ToString("0.00") + " years ("
                            + d.ToString("0.00") + " SE; " + pop.sstre.ToString("0.00") + " SD).");
                    }
                    else
                    {
                        outWriter.WriteLine();
                        outWriter.WriteLine("No Re-extinctions.");
                    }
                }
                outWriter.WriteLine();
                outWriter.WriteLine("Means across all populations (extant and extinct) ...");
                // cx2 is the final census; it feeds both the final-size lines and the genetic
                // summary below.
                census cx2 = cxe;
                d = cx2.ssnn / Math.Sqrt(rnr);
                outWriter.WriteLine("Mean final population was " + cx2.snn.ToString("0.00") + " ("
                    + d.ToString("0.00") + " SE; " + cx2.ssnn.ToString("0.00") + " SD).");
                // The age table has Max(fba, mba) age columns, one per age class of the sex that
                // matures later. Each column is 8 characters wide, matching "   Age 0", and the
                // adult and total columns follow.
                int x = Math.Max(fba, mba);
                // for PadLeft(8)
                outWriter.Write("   Age 0");
                for (int i1 = 1; i1 < x; i1++)
                    outWriter.Write("      " + i1.ToString().PadLeft(2));
                outWriter.WriteLine("   Adults    Total");
                int sum1 = 0, sum2 = 0;
                // Hermaphroditic systems print only the female row.
                if (mp != MateSystem.Hermaphroditic)
                {
                    // Juvenile male classes 0..mba-1 are averaged over rnr and summed. tnm[mba]
                    // then adds the adults to the total, so tnm needs mba + 1 entries.
                    for (int i3 = 0; i3 < mba; i3++)
                    {
                        d = pop.tnm[i3] / rnr;
                        sum1 += pop.tnm[i3];
                        outWriter.Write(d.ToString("0.00").PadLeft(8));
                    }
                    sum1 += pop.tnm[mba];
                    // Blank 8-character cells pad the male row when males mature earlier, so the
                    // Adults column lines up. With mba = 2 and fba = 3, one blank follows the two
                    // juvenile cells.
                    for (int i3 = mba; i3 < fba; i3++)
                        outWriter.Write("        ");
                    d = pop.tnm[mba] / rnr;
                    outWriter.Write(d.ToString("0.00").PadLeft(8));
                    d = sum1 / rnr;
                    outWriter.WriteLine(d.ToString("0.00").PadLeft(10) + " Males");
                }
                // The female row follows the same pattern with tnf and fba, padded when females
                // mature earlier than males.
                for (int i4 = 0; i4 < fba; i4++)
                {
                    d = pop.tnf[i4] / rnr;
                    sum2 += pop.tnf[i4];
                    outWriter.Write(d.ToString("0.00").PadLeft(8));
                }
                sum2 += pop.tnf[fba];
                for (int i4 = fba; i4 < mba; i4++)
                    outWriter.Write("        ");
                d = pop.tnf[fba] / rnr;
                outWriter.Write(d.ToString("0.00").PadLeft(8));
                d = sum2 / rnr;
                outWriter.WriteLine(d.ToString("0.00").PadLeft(10) + " Females");
                // The extant-only table is printed only when some but not all runs survive. If all
                // survived it would repeat the table above; if none survived there would be no
                // divisor.
                if (i2 > 0 && i2 < nRuns)
                {
                    outWriter.WriteLine();
                    outWriter.WriteLine("Means across extant populations only ...");
                    d = cx2.ssn / Math.Sqrt(nExtant);
                    outWriter.WriteLine("Mean final N for extant populations was " + cx2.sn.ToString("0.00") + " ("
                        + d.ToString("0.00") + " SE; " + cx2.ssn.ToString("0.00") + " SD).");
                    outWriter.Write("   Age 0");
                    for (int i1 = 1; i1 < x; i1++)
                        outWriter.Write("      " + i1.ToString().PadLeft(2));
                    outWriter.WriteLine("   Adults    Total");
                    int sum1b = 0, sum2b = 0;
                    if (mp != MateSystem.Hermaphroditic)
                    {
                        for (int i3 = 0; i3 < mba; i3++)
                        {
                            // The same totals are divided by the surviving runs instead of rnr. A
                            // total of 50 over 100 runs shows 0.50 above, but 2.00 here with 25
                            // survivors.
                            d = pop.tnm[i3] / nExtant;
                            sum1b += pop.tnm[i3];
                            outWriter.Write(d.ToString("0.00").PadLeft(8));
                        }
                        sum1b += pop.tnm[mba];
                        for (int i3 = mba; i3 < fba; i3++)
                            outWriter.Write("        ");
                        d = pop.tnm[mba] / nExtant;
                        outWriter.Write(d.ToString("0.00").PadLeft(8));
                        d = sum1b / nExtant;
                        outWriter.WriteLine(d.ToString("0.00").PadLeft(10) + " Males");
                    }
                    for (int i4 = 0; i4 < fba; i4++)
                    {
                        d = pop.tnf[i4] / nExtant;
                        sum2b += pop.tnf[i4];
                        outWriter.Write(d.ToString("0.00").PadLeft(8));
                    }
                    sum2b += pop.tnf[fba];
                    for (int i4 = fba; i4 < mba; i4++)
                        outWriter.Write("        ");
                    d = pop.tnf[fba] / nExtant;
                    outWriter.Write(d.ToString("0.00").PadLeft(8));
                    d = sum2b / nExtant;
                    outWriter.WriteLine(d.ToString("0.00").PadLeft(10) + " Females");
                }
                // The harvest/supplementation growth rate is shown only for more than one
                // simulation-year. The undisturbed-years line is nested inside, so it prints only
                // alongside the harvest line.
                if (pop.hnlam > 1)
                {
                    outWriter.WriteLine();
                    outWriter.WriteLine("During " + pop.hnlam.ToString() + " simulation-years of harvest and/or supplementation");
                    d = pop.hvlam / Math.Sqrt((double)pop.hnlam);
                    outWriter.WriteLine("  mean growth rate (r) was " + pop.hslam.ToString("0.0000") + " ("
                        + d.ToString("0.0000") + " SE, " + pop.hvlam.ToString("0.0000") + " SD)");
                    if (pop.snlam > 1)
                    {
                        outWriter.WriteLine();
                        outWriter.WriteLine("During " + pop.snlam.ToString() + " simulation-years without harvest or supplementation");
                        d = pop.svlam / Math.Sqrt((double)pop.snlam);
                        outWriter.WriteLine("  mean growth rate (r) was " + pop.sslam.ToString("0.0000") + " ("
                            + d.ToString("0.0000") + " SE, " + pop.svlam.ToString("0.0000") + " SD)");
                    }
                }
                // Overall growth rate before carrying-capacity truncation, shown when more than
                // one year contributed.
                if (pop.nlam > 1)
                {
                    outWriter.WriteLine();
                    outWriter.WriteLine("Across all years, prior to carrying capacity truncation,");
                    d = pop.vlam / Math.Sqrt((double)pop.nlam);
                    outWriter.WriteLine("  mean growth rate (r) was " + pop.slam.ToString("0.0000") + " ("
                        + d.ToString("0.0000") + " SE, " + pop.vlam.ToString("0.0000") + " SD)");
                }
                // Harvest shortfall counts are reported only when harvEnd is positive; the male
                // line is omitted for hermaphroditic systems.
                if (pop.harvEnd > 0)
                {
                    outWriter.WriteLine();
                    outWriter.WriteLine(pop.ihfct.ToString() + " of " + pop.hfct.ToString() + " harvests of females could not be completed because of insufficient animals.");
                    if (mp != MateSystem.Hermaphroditic)
                        outWriter.WriteLine(pop.ihmct.ToString() + " of " + pop.hmct.ToString() + " harvests of males could not be completed because of insufficient animals.");
                }
                if (!popbase)
                {
                    outWriter.WriteLine();
                    double dd = rnr;
                    // With includeExtinctGDTallies set, the sample size becomes every run (rnr),
                    // matching the all-runs wording; otherwise it stays the number of survivors.
                    if (includeExtinctGDTallies)
                    {
                        nExtant = rnr;
                        outWriter.WriteLine("Genetic statistics across all populations, extant and extinct ...");
                    }
                    else
                    {
                        outWriter.WriteLine("Genetic statistics across extant populations ...");
                    }
                    // All final genetic lines are skipped when the sample size is zero, which
                    // happens when no run survived and extinct runs are not tallied.
                    if (nExtant > 0)
                    {
                        dd = cx2.sshet / Math.Sqrt(nExtant);
                        outWriter.WriteLine("Final gene diversity (exp. het.) was   "
                            + cx2.shet.ToString("0.0000") + " (" + dd.ToString("0.0000") + " SE; "
                            + cx2.sshet.ToString("0.0000") + " SD)");
                        dd = cx2.sshobs / Math.Sqrt(nExtant);
                        outWriter.WriteLine("Final observed heterozygosity was     "
                            + cx2.shobs.ToString("0.0000") + " (" + dd.ToString("0.0000") + " SE; "
                            + cx2.sshobs.ToString("0.0000") + " SD)");
                        dd = cx2.ssna / Math.Sqrt(nExtant);
                        outWriter.WriteLine("Final number of alleles was           "
                            + cx2.sna.ToString("0.00") + " (" + dd.ToString("0.00") + " SE; "
                            + cx2.ssna.ToString("0.00") + " SD)");
                        dd = cx2.ssnmt / Math.Sqrt(nExtant);
                        outWriter.WriteLine("Final number of mt haplotypes was     "
                            + cx2.snmt.ToString("0.00") + " (" + dd.ToString("0.00") + " SE; "
                            + cx2.ssnmt.ToString("0.00") + " SD)");
                        if (lloci > 0)
                        {
                            dd = cx2.ssnl / Math.Sqrt(nExtant);
                            outWriter.WriteLine("Final lethal alleles / diploid was    "
                            + cx2.snl.ToString("0.000") + " (" + dd.ToString("0.000") + " SE; "
                            + cx2.ssnl.ToString("0.000") + " SD)");
                        }
                        // The Ne baseline is census index nCensus, not census 0; the loss of gene
                        // diversity is measured from there to the final census.
                        census cxf = pop.yrcensus[nCensus];
                        // Generation time is the mean of the female and male generation times; a
                        // value of zero leaves the number of generations undefined.
                        double df = (pop.det.fgen + pop.det.mgen) * 0.5;
                        if (df == 0)
                            outWriter.WriteLine("Ne cannot be calculated because generation time is indeterminate");
                        else if (cx2.shet > cxf.shet)
                            outWriter.WriteLine("Ne is not meaningful, because gene diversity increased");
                        else
                        {
                            // Ne comes from the decay H_t = H_0 (1 - 1/(2Ne))^g, where g
                            // generations span nYears - 1 years. The per-generation loss is 1 -
                            // (H_t/H_0)^(1/g), and Ne = 1/(2 loss). For example, H_0 = 0.9, H_t =
                            // 0.81, nYears = 21 and generation time 5 give g = 4, a loss of 0.0260
                            // and Ne of about 19.23.
                            double gend = (nYears - 1) / df;
                            double del = 1.0 - Math.Pow((cx2.shet / cxf.shet), (1.0 / gend));
                            del = 1.0 / (2.0 * del);
                            outWriter.WriteLine("Mean Ne calculated from loss of gene diversity: " + del.ToString("0.00"));
                        }
                    }
                }
                // The separator line closes this population's report block.
                outWriter.WriteLine("*************************************************************************");
                outWriter.WriteLine();
            }
            catch
            {
                // As in outyear, only the first error is kept; the false return also lets the
                // caller detect the failure directly.
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in outend()";
                return false;
            }
            // Reached only after the summary row and, where enabled, the full report have been
            // written.
            return true;
        }
    }
}
