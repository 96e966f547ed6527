/*
 * Rebuilds a scenario's accumulated statistics from a results text file and prepares the
 * accumulators a run fills. readOutFile walks the file population by population, then the
 * metapopulation when there is more than one population. It parses each printed mean and SD and
 * uses undoStats to turn them back into a count, a sum and a sum of squares, which it writes into
 * the census records and population totals. startScenario, or pb_startScenario for
 * population-based runs, allocates and zeroes those same per-census and per-population
 * accumulators, so they must exist before readOutFile writes into them. runIter drives one
 * iteration through year 0, the yearly steps and the closing year, with optional pausing between
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1Chart3D;
using EvaluatorLibrary;
using System.IO;

namespace vortex10lib
{
    public partial class Scenario
    {
        /// <summary>
        /// Returns true only when the whole file parses, and false when iter0 is not positive or on
        /// any exception. Those exceptions include a null line at end of file or a marker missing
        /// from a line. Values already written into yrcensus or population fields before a failure
        /// stay in place.
        /// </summary>
        bool readOutFile()
        {
            // Counts and age tallies are rebuilt by scaling per-iteration means by iter0, so a
            // non-positive iteration count leaves nothing to rebuild.
            if (iter0 <= 0) return false;
            double[] mean = new double[3];
            double a, SD;
            int n, i;
            // Double copy of iter0, used later to scale the age-class means back to totals.
            double iter = iter0;
            string lin = "";
            try
            {
                int j, k;
                using (StreamReader sr = new StreamReader(OutFileName))
                {
                    // The first four lines of the file carry no values that this method reads.
                    for (k = 0; k < 4; k++) sr.ReadLine();  // skip header lines
                    for (j = 0; j < nPops; j++)
                    {
                        Population p = pops[j];
                        // Population headers in the file are numbered from 1, while pops is
                        // indexed from 0.
                        n = j + 1;
                        lin = sr.ReadLine();
                        while (!lin.StartsWith("Population " + n.ToString())) lin = sr.ReadLine();
                        tne = 0;
                        // Covers census indices 0 through nYears*nCensus inclusive, which matches
                        // the yrcensus length of nYears*nCensus+1 set by startScenario.
                        for (k = 0; k <= nYears * nCensus; k++)
                        {
                            census c = p.yrcensus[k];
                            // Maps the census index to the printed year number. For example, with
                            // nCensus = 2, k = 0, 1, 2, 3 gives years 0, 1, 1, 2; with nCensus = 1
                            // the year equals k.
                            i = (int)Math.Ceiling((double)k / (double)nCensus);
                            while (!lin.StartsWith("Year " + i.ToString())) lin = sr.ReadLine();

                            lin = sr.ReadLine();
                            // Keeps only the text after the first '=', so the count of extinct
                            // runs comes first on the line.
                            lin = lin.Substring(1 + lin.IndexOf('='));
                            // The count ends two characters before the "P[E]" label; only those
                            // leading characters are converted to an int.
                            i = lin.IndexOf("P[E]") - 2;
                            c.next = Convert.ToInt32(lin.Substring(0, i));
                            lin = lin.Substring(i);
                            // After moving to the label, the text after its '=' is the extinction
                            // probability itself.
                            lin = lin.Substring(1 + lin.IndexOf('='));
                            c.pe = Convert.ToDouble(lin);
                            //   extant simulations
                            lin = sr.ReadLine();
                            lin = lin.Substring(1 + lin.IndexOf('='));
                            i = lin.IndexOf("P[S]") - 2;
                            // Number of runs still extant at this census; it decides whether the
                            // haplotype line appears below.
                            c.en = Convert.ToInt32(lin.Substring(0, i));
                            // Denominator for the haplotype statistics. When extinct runs are
                            // included in the genetic tallies it is every iteration; otherwise it
                            // is only the extant runs.
                            int en = iter0;
                            if (!includeExtinctGDTallies) en = c.en;
                            lin = sr.ReadLine();
                            lin = lin.Substring(1 + lin.IndexOf('='));
                            i = lin.IndexOf("P[1") - 2;
                            // Count read from the text in front of the "P[1" label.
                            c.ne = Convert.ToInt32(lin.Substring(0, i));
                            // Running total of this census count across the years; the extinction
                            // block below may overwrite tne with a count taken from the file.
                            tne += c.ne;
                            lin = sr.ReadLine();
                            // The haplotype line is parsed only when runs survive at this census
                            // or extinct runs are tallied; otherwise its sums are zeroed.
                            if (c.en > 0 || includeExtinctGDTallies)
                            {
                                // Skips forward past any intervening lines until the haplotype
                                // line is found.
                                do
                                {
                                    lin = sr.ReadLine();
                                }
                                while (!lin.Contains("mt haplotypes"));
                                lin = lin.Substring(1 + lin.IndexOf('='));
                                i = lin.IndexOf('(');
                                // The mean is the number between '=' and the opening parenthesis.
                                a = Convert.ToDouble(lin.Substring(0, i));
                                i = lin.IndexOf("SE");
                                // Skips the "SE" and the separator after it, which places the SD
                                // value in front. Only the SD value is parsed.
                                lin = lin.Substring(3 + i);
                                i = lin.IndexOf("SD");
                                SD = Convert.ToDouble(lin.Substring(0, i));
                                // undoStats returns count, sum and sum of squares; only the sum
                                // and sum of squares are stored here.
                                mean = undoStats(a, SD, en);
                                c.snmt = mean[1];
                                c.ssnmt = mean[2];
                            }
                            else
                            {
                                c.snmt = 0;
                                c.ssnmt = 0;
                            }
                            p.yrcensus[k] = c;
                        }
                        //  time to extinction statistics
                        do
                        {
                            lin = sr.ReadLine();
                        }
                        while (!lin.Contains(" simulations of "));
                        sr.ReadLine(); sr.ReadLine(); sr.ReadLine(); sr.ReadLine(); sr.ReadLine();
                        lin = sr.ReadLine();
                        // A line starting with "Means" means no extinction figures were printed,
                        // so the time-to-extinction sums keep the zeros set at start.
                        if (!lin.StartsWith("Means"))
                        {
                            // The leading number before "sim" is the count of runs that went
                            // extinct; it becomes the n for the mean time to first extinction.
                            tne = Convert.ToInt32(lin.Substring(0, lin.IndexOf("sim")));
                            do
                            {
                                lin = sr.ReadLine();
                            }
                            while (!lin.Contains("mean time to first extinction was"));
                            // The offset of 3 skips "was" and the single character after it, which
                            // leaves the number of years at the front.
                            lin = lin.Substring(3 + lin.IndexOf("was"));
                            i = lin.IndexOf("years");
                            a = Convert.ToDouble(lin.Substring(0, i));
                            i = lin.IndexOf("SE");
                            lin = lin.Substring(3 + i);
                            i = lin.IndexOf("SD");
                            SD = Convert.ToDouble(lin.Substring(0, i));
                            // Example: mean 1.05, SD 2.52 and tne = 8 give sum 8.4 and sum of
                            // squares 7*6.3504 + 8*1.1025 = 53.2728.
                            mean = undoStats(a, SD, tne);
                            p.ste = mean[1];
                            p.sste = mean[2];

                            // One line sits between the first-extinction line and the optional
                            // recolonization line.
                            sr.ReadLine();
                            lin = sr.ReadLine();
                            // The recolonization block is optional. When present it consumes its
                            // own lines and leaves lin on the line after it, so the re-extinction
                            // test below sees the right line.
                            if (lin.Contains("recolonizations"))
                            {
                                p.nrecol = Convert.ToInt32(lin.Substring(0, lin.IndexOf("recol")));
                                lin = sr.ReadLine();
                                lin = lin.Substring(3 + lin.IndexOf("was"));
                                i = lin.IndexOf("years");
                                a = Convert.ToDouble(lin.Substring(0, i));
                                i = lin.IndexOf("SE");
                                lin = lin.Substring(3 + i);
                                i = lin.IndexOf("SD");
                                SD = Convert.ToDouble(lin.Substring(0, i));
                                mean = undoStats(a, SD, p.nrecol);
                                p.strecol = mean[1];
                                p.sstrecol = mean[2];
                                sr.ReadLine();
                                lin = sr.ReadLine();
                            }
                            if (lin.Contains("re-extinctions"))
                            {
                                // Reuses n for the re-extinction count; n is reassigned from j at
                                // the start of the next population, so the header search is
                                // unaffected.
                                n = Convert.ToInt32(lin.Substring(0, lin.IndexOf("re-ext")));
                                lin = sr.ReadLine();
                                lin = lin.Substring(3 + lin.IndexOf("was"));
                                i = lin.IndexOf("years");
                                a = Convert.ToDouble(lin.Substring(0, i));
                                i = lin.IndexOf("SE");
                                lin = lin.Substring(3 + i);
                                i = lin.IndexOf("SD");
                                SD = Convert.ToDouble(lin.Substring(0, i));
                                mean = undoStats(a, SD, n);
                                p.stre = mean[1];
                                p.sstre = mean[2];
                                sr.ReadLine();
                                lin = sr.ReadLine();
                            }
                        }
                        // Two lines are skipped before the age-class rows, which may or may not be
                        // present.
                        sr.ReadLine();
                        sr.ReadLine();
                        lin = sr.ReadLine();
                        int bi;            // beginning index
                        // Each male age class 0..mba is printed as a per-iteration mean with two
                        // decimals.
                        if (lin.Contains("Males"))
                        {
                            for (k = 0; k <= mba; k++)
                            {
                                // comma or period separated index
                                if (vpj.IsCurrentFormatEU) bi = lin.IndexOf(',') + 3;
                                else bi = lin.IndexOf('.') + 3;
                                // The mean is scaled by the iteration count and rounded half up.
                                // Example: 12.34 with 100 iterations gives 1234.0, plus 0.5
                                // truncates to 1234.
                                p.tnm[k] = (int)(0.5 + iter * Convert.ToDouble(lin.Substring(0, bi)));
                                // Drops the parsed number, so the next age class begins this
                                // string.
                                lin = lin.Substring(bi);
                            }
                            lin = sr.ReadLine();
                        }

                        // Female age classes 0..fba are parsed the same way as males, and are read
                        // only if that row follows.
                        if (lin.Contains("Females"))
                        {
                            for (k = 0; k <= fba; k++)
                            {
                                // comma or period separated index
                                if (vpj.IsCurrentFormatEU) bi = lin.IndexOf(',') + 3;
                                else bi = lin.IndexOf('.') + 3;
                                p.tnf[k] = (int)(0.5 + iter * Convert.ToDouble(lin.Substring(0, bi)));
                                lin = lin.Substring(bi);
                            }
                            lin = sr.ReadLine();
                        }
                    }


                    // The metapopulation section exists only for more than one population, and its
                    // per-census block has more lines than a single population's.
                    if (nPops > 1)
                    {   // Metapopulation
                        lin = sr.ReadLine();
                        while (!lin.StartsWith("Metapopulation:")) lin = sr.ReadLine();
                        // tne restarts for the metapopulation, as it did for each population.
                        tne = 0;
                        for (k = 0; k <= nYears * nCensus; k++)
                        {
                            census c = metapop.yrcensus[k];
                            i = (int)Math.Ceiling((double)k / (double)nCensus);
                            while (!lin.StartsWith("Year " + i.ToString())) lin = sr.ReadLine();

                            lin = sr.ReadLine();
                            lin = lin.Substring(1 + lin.IndexOf('='));
                            i = lin.IndexOf("P[E") - 2;
                            c.next = Convert.ToInt32(lin.Substring(0, i));
                            lin = lin.Substring(i);
                            lin = lin.Substring(1 + lin.IndexOf('='));
                            c.pe = Convert.ToDouble(lin);
                            lin = sr.ReadLine();
                            lin = lin.Substring(1 + lin.IndexOf('='));
                            i = lin.IndexOf("P[S]") - 2;
                            c.en = Convert.ToInt32(lin.Substring(0, i));
                            // Same choice of denominator as for single populations, used for the
                            // haplotype statistics below.
                            int en = iter0;
                            if (!includeExtinctGDTallies) en = c.en;
                            lin = sr.ReadLine();
                            lin = lin.Substring(1 + lin.IndexOf('='));
                            i = lin.IndexOf("P[1") - 2;
                            c.ne = Convert.ToInt32(lin.Substring(0, i));
                            tne += c.ne;
                            // mean # pops	all	0.3500(30.3000 pops)	SE=0.0690	SD=0.1924	C.V.=54.9579%
                            lin = sr.ReadLine();
                            lin = lin.Substring(1 + lin.IndexOf('='));
                            i = lin.IndexOf('(');
                            a = Convert.ToDouble(lin.Substring(0, i));
                            i = lin.IndexOf("SE");
                            lin = lin.Substring(3 + i);
                            i = lin.IndexOf("SD");
                            SD = Convert.ToDouble(lin.Substring(0, i));
                            mean = undoStats(a, SD, iter0);
                            c.snn = mean[1];
                            c.ssnn = mean[2];
                            // The mean-size line appears only when some runs are extant; one line
                            // before it is skipped.
                            if (c.en > 0)
                            {
                                lin = sr.ReadLine();
                                // mean pop size	all	200.4237 (141.5000 individuals)	SE= 3.2499	SD= 9.0628	C.V.=6.4040% 
                                lin = sr.ReadLine();
                                lin = lin.Substring(1 + lin.IndexOf('='));
                                i = lin.IndexOf('(');
                                a = Convert.ToDouble(lin.Substring(0, i));
                                i = lin.IndexOf("SE");
                                lin = lin.Substring(3 + i);
                                i = lin.IndexOf("SD");
                                SD = Convert.ToDouble(lin.Substring(0, i));
                                // Population size is averaged over extant runs only, so c.en is
                                // its n.
                                mean = undoStats(a, SD, c.en);
                                c.sn = mean[1];
                                c.ssn = mean[2];
                            }

                            //  total mt haplotypes                               2.0600(4 alleles)
                            if (includeExtinctGDTallies || c.en > 0)
                            {
                                do
                                {
                                    lin = sr.ReadLine();
                                }
                                while (!lin.Contains("mt haplotypes"));
                                lin = lin.Substring(1 + lin.IndexOf('='));
                                i = lin.IndexOf('(');
                                a = Convert.ToDouble(lin.Substring(0, i));
                                i = lin.IndexOf("SE");
                                lin = lin.Substring(3 + i);
                                i = lin.IndexOf("SD");
                                SD = Convert.ToDouble(lin.Substring(0, i));
                                mean = undoStats(a, SD, en);
                                c.snmt = mean[1];
                                c.ssnmt = mean[2];
                            }
                            else
                            {
                                c.snmt = 0;
                                c.ssnmt = 0;
                            }
                            metapop.yrcensus[k] = c;
                        }
                        //	mean time to first extinction was 1.05 years (0.90 SE, 2.52 SD).
                        do
                        {
                            lin = sr.ReadLine();
                        } while (!lin.Contains(" simulations of "));
                        // The metapopulation extinction summary follows the same layout as a
                        // single population's, including the optional recolonization and
                        // re-extinction blocks.
                        sr.ReadLine(); sr.ReadLine(); sr.ReadLine(); sr.ReadLine(); sr.ReadLine();
                        lin = sr.ReadLine();
                        if (!lin.StartsWith("Means"))
                        {
                            tne = Convert.ToInt32(lin.Substring(0, lin.IndexOf("sim")));
                            do
                            {
                                lin = sr.ReadLine();
                            } while (!lin.Contains("mean time to first extinction was"));
                            lin = lin.Substring(3 + lin.IndexOf("was"));
                            i = lin.IndexOf("years");
                            a = Convert.ToDouble(lin.Substring(0, i));
                            i = lin.IndexOf("SE");
                            lin = lin.Substring(3 + i);
                            i = lin.IndexOf("SD");
                            SD = Convert.ToDouble(lin.Substring(0, i));
                            mean = undoStats(a, SD, tne);
                            metapop.ste = mean[1];
                            metapop.sste = mean[2];

                            sr.ReadLine();
                            lin = sr.ReadLine();
                            if (lin.Contains("recolonizations"))
                            {
                                metapop.nrecol = Convert.ToInt32(lin.Substring(0, lin.IndexOf("recol")));
                                lin = sr.ReadLine();
                                lin = lin.Substring(3 + lin.IndexOf("was"));
                                i = lin.IndexOf("years");
                                a = Convert.ToDouble(lin.Substring(0, i));
                                i = lin.IndexOf("SE");
                                lin = lin.Substring(3 + i);
                                i = lin.IndexOf("SD");
                                SD = Convert.ToDouble(lin.Substring(0, i));
                                mean = undoStats(a, SD, metapop.nrecol);
                                metapop.strecol = mean[1];
                                metapop.sstrecol = mean[2];
                                sr.ReadLine();
                                lin = sr.ReadLine();
                            }
                            if (lin.Contains("re-extinctions"))
                            {
                                n = Convert.ToInt32(lin.Substring(0, lin.IndexOf("re-ext")));
                                lin = sr.ReadLine();
                                lin = lin.Substring(3 + lin.IndexOf("was"));
                                i = lin.IndexOf("years");
                                a = Convert.ToDouble(lin.Substring(0, i));
                                i = lin.IndexOf("SE");
                                lin = lin.Substring(3 + i);
                                i = lin.IndexOf("SD");
                                SD = Convert.ToDouble(lin.Substring(0, i));
                                mean = undoStats(a, SD, n);
                                metapop.stre = mean[1];
                                metapop.sstre = mean[2];
                                sr.ReadLine();
                                lin = sr.ReadLine();
                            }
                        }
                        // Metapopulation age-class rows use the same two-decimal format, parsed
                        // with i as the cut index.
                        sr.ReadLine();
                        sr.ReadLine();
                        lin = sr.ReadLine();
                        if (lin.Contains("Males"))
                        {
                            for (k = 0; k <= mba; k++)
                            {
                                // comma or period separated index
                                if (vpj.IsCurrentFormatEU) i = lin.IndexOf(',') + 3;
                                else i = lin.IndexOf('.') + 3;
                                metapop.tnm[k] = (int)(0.5 + iter * Convert.ToDouble(lin.Substring(0, i)));
                                lin = lin.Substring(i);
                            }
                            lin = sr.ReadLine();
                        }

                        if (lin.Contains("Females"))
                        {
                            for (k = 0; k <= fba; k++)
                            {
                                // comma or period separated index
                                if (vpj.IsCurrentFormatEU) i = lin.IndexOf(',') + 3;
                                else i = lin.IndexOf('.') + 3;
                                metapop.tnf[k] = (int)(0.5 + iter * Convert.ToDouble(lin.Substring(0, i)));
                                lin = lin.Substring(i);
                            }
                            lin = sr.ReadLine();
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Inverts a printed mean and sample SD over n values. It returns [n, n*mean, (n-1)*SD^2 +
        /// n*mean^2], which is the count, sum and sum of squares. Example: mean 2, SD 1, n 5 gives
        /// [5, 10, 24], and (24 - 10*10/5)/4 = 1 recovers the variance.
        /// </summary>
        double[] undoStats(double mean, double SD, int n)
        {
            // get mean, fill/return N, EX, Exsq
            double[] sts = new double[3];
            // given mean over n measurements, return sum and sum of squares and n(round)
            double j = n;       // total simulations
            sts[0] = j;
            // Both zero is treated as a value that was not printed, so only the count is returned
            // and the sums stay zero.
            if (mean == 0 && SD == 0) return sts;   // not read
            double EX = j * mean;
            sts[1] = EX;
            // With no spread every value equals the mean, so the sum of squares is n*mean^2.
            if (SD == 0) { sts[2] = mean * mean * j; return sts; }
            double EXsq = (j - 1) * SD * SD + mean * mean * j;
            sts[2] = EXsq;
            return sts;
        }

        /// <summary>
        /// Same inversion when n is not printed. n is recovered as SD^2/SE^2, rounded to the
        /// nearest integer. Example: SD 2.52 and SE 0.90 give 6.3504/0.81 = 7.84, which rounds to
        /// 8.
        /// </summary>
        double[] undoStats(double mean, double SD, double SE)
        {
            // Local variable that hides the field of the same name within this method.
            double iter0;
            // get mean, fill/return N, EX, Exsq
            double[] sts = new double[3];
            if (mean == 0 && SD == 0) return sts;   // not read
            // A zero SD or SE would make the ratio undefined or zero, so a single observation
            // equal to the mean is assumed.
            if (SD == 0 || SE == 0) { sts[0] = 1; sts[1] = mean; sts[2] = mean * mean; return sts; }
            iter0 = SD * SD / (SE * SE);
            iter0 = (int)(iter0 + 0.5); // N or TN, total simulations
            double EX = iter0 * mean;   //   EX or TEX
            double EXsq = (iter0 - 1) * SD * SD + mean * mean * iter0;  //   EXsq of TEXsq
            sts[0] = iter0; sts[1] = EX;
            sts[2] = EXsq;
            return sts;
        }



        /// <summary>
        /// Collects the labels of the global, population and individual state functions into name
        /// arrays. Population labels come from the first population only.
        /// </summary>
        public bool setScenario()
        {
            try
            {
                GSNames = new string[gstates];
                PSNames = new string[pstates];
                ISNames = new string[istates];
                for (int i = 0; i < gstates; i++) GSNames[i] = gsfuncs[i].Label;
                for (int i = 0; i < pstates; i++) PSNames[i] = pops[0].psfuncs[i].Label;
                for (int i = 0; i < istates; i++)
                {
                    ISNames[i] = isfuncs[i].Label;
                    // Individual-state indices are recorded only for iteration-based runs. They
                    // are stored 1-based, so 0 keeps meaning "not found".
                    if (!popbase)        // Iteration-Based
                    {
                        // readMates is overwritten only when it is already non-zero, so a zero
                        // value is left unchanged.
                        if (readMates != 0 && ISNames[i] == "MATE") readMates = i + 1;      // readMates > 0 if no update requested
                        if (ISNames[i] == "POPULATION") readPops = i + 1;                   // readPops must be > 0 (always for Iteration Based)
                    }
                }
            }
            catch
            {
                // Keeps any earlier, more specific error message; this generic text is set only
                // when none was recorded.
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in setScenario";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Prepares a scenario before its iterations. It runs an optional R initialization file,
        /// then allocates and zeroes every per-population and metapopulation accumulator.
        /// </summary>
        public bool startScenario()
        {
            if (Rfile != null && Rfile.Trim() != "")
            {
                // A name that is not found as given is retried relative to the project path.
                if (!File.Exists(Rfile))
                {
                    Rfile = vpj.vpath + @"/" + Rfile;
                    if (!File.Exists(Rfile))
                    {
                        vpj.v10Error = "Unable to find R initialization file";
                        return false;
                    }
                }
                R.Rmacro(Rfile);
            }

            // Population-based runs use their own, smaller set-up and skip everything below.
            if (popbase) return pb_startScenario();
            try
            {
                cumAFreqs();
                List<double> v1, v2;
                foreach (Population p in pops)
                {
                    if (vpj.rtGraphs) p.rtpoints = new double[nYears * nCensus + 1];
                    // The lag is set beyond the run's length, so no category can register as
                    // overdue during the run.
                    for (int i = 0; i < ncats; i++) p.cats[i].lag = nYears + 100; // repro check for following nYears
                    p.ryN = new List<List<int>>();  // list of ages for each year censused
                    p.freq = new List<List<double>>();
                    // One zeroed frequency list per entry 0..nnloci-1, each sized by its allele
                    // count. The list sized by nalleles[nloci] is appended last, at index nnloci.
                    for (int i = 0; i < nnloci; i++)
                    {
                        v1 = new List<double>();
                        for (int j = 0; j < nalleles[i]; j++) v1.Add(0);
                        p.freq.Add(v1);
                    }
                    v2 = new List<double>();
                    for (int i = 0; i < nalleles[nloci]; i++) v2.Add(0);
                    p.freq.Add(v2);
                    // Summed frequencies and survival lists are built only when allele frequencies
                    // are to be output, with the same shape as freq.
                    if (outAlleleFreqs)
                    {      // output allele frequencies for loci and mtDNA
                        p.sfreq = new List<List<double>>();
                        p.surv = new List<List<double>>();
                        for (int i = 0; i < nnloci; i++)
                        {
                            v1 = new List<double>();
                            for (int j = 0; j < nalleles[i]; j++) v1.Add(0.0);
                            p.sfreq.Add(v1);
                            v1 = new List<double>();
                            for (int j = 0; j < nalleles[i]; j++) v1.Add(0.0);
                            p.surv.Add(v1);
                        }
                        v2 = new List<double>();
                        for (int i = 0; i < nalleles[nloci]; i++) v2.Add(0.0);
                        p.sfreq.Add(v2);
                        v2 = new List<double>();
                        for (int i = 0; i < nalleles[nloci]; i++) v2.Add(0.0);
                        p.surv.Add(v2);
                    }
                    // Age tallies are indexed 0..mba for males and 0..fba for females; readOutFile
                    // fills the tn arrays over those same ranges.
                    p.tnm = new int[mba + 1];
                    p.nm = new int[mba + 1];
                    p.tnf = new int[fba + 1];
                    p.nf = new int[fba + 1];
                    p.ihmct = p.ihfct = p.hmct = p.hfct = 0;
                    p.hslam = p.hvlam = p.slam = p.sslam = p.svlam = p.vlam = 0;
                    p.nlam = p.snlam = p.hnlam = 0;
                    p.ste = p.stre = p.strecol = p.sstrecol = p.sstre = p.sste = 0;
                    p.recol = p.nrecol = p.extinct = p.medte = 0;
                }
                // Metapopulation accumulators and the pairwise nPops-by-nPops distance and
                // differentiation matrices are needed only with several populations.
                if (nPops > 1)
                {      // Metapopulation statistics
                    if (vpj.rtGraphs) metapop.rtpoints = new double[nYears * nCensus + 1];
                    metapopr = 0;
                    metapop.ryN = new List<List<int>>();
                    metapop.freq = new List<List<double>>();
                    for (int i = 0; i < nnloci; i++)
                    {
                        v1 = new List<double>();
                        for (int j = 0; j < nalleles[i]; j++) v1.Add(0);
                        metapop.freq.Add(v1);
                    }
                    v2 = new List<double>();
                    for (int i = 0; i < nalleles[nloci]; i++) v2.Add(0);
                    metapop.freq.Add(v2);
                    if (outAlleleFreqs)
                    {      // output allele frequencies for loci and mtDNA
                        metapop.sfreq = new List<List<double>>();
                        metapop.surv = new List<List<double>>();
                        for (int i = 0; i < nnloci; i++)
                        {
                            v1 = new List<double>();
                            for (int j = 0; j < nalleles[i]; j++) v1.Add(0.0);
                            metapop.sfreq.Add(v1);
                            v1 = new List<double>();
                            for (int j = 0; j < nalleles[i]; j++) v1.Add(0.0);
                            metapop.surv.Add(v1);
                        }
                        v2 = new List<double>();
                        for (int i = 0; i < nalleles[nloci]; i++) v2.Add(0.0);
                        metapop.sfreq.Add(v2);
                        v2 = new List<double>();
                        for (int i = 0; i < nalleles[nloci]; i++) v2.Add(0.0);
                        metapop.surv.Add(v2);
                    }
                    metapop.tnm = new int[mba + 1];
                    metapop.nm = new int[mba + 1];
                    metapop.tnf = new int[fba + 1];
                    metapop.nf = new int[fba + 1];
                    metapop.hslam = metapop.hvlam = metapop.slam = metapop.sslam = metapop.svlam = metapop.vlam = 0;
                    metapop.nlam = metapop.snlam = metapop.hnlam = 0;
                    metapop.ste = metapop.stre = metapop.strecol = metapop.sstrecol = metapop.sstre = metapop.sste = 0;
                    metapop.recol = metapop.nrecol = metapop.extinct = metapop.medte = 0;

                    gd = new double[nPops, nPops];
                    gd2 = new double[nPops, nPops];
                    gdn = new int[nPops, nPops];
                    gst = new double[nPops, nPops];
                    gst2 = new double[nPops, nPops];
                    meanGstWt = sdGst = sdGstWt = meanGst = nGst = 0;
                    MKgd = new double[nPops, nPops];
                    MKgd2 = new double[nPops, nPops];
                    MKgdn = new double[nPops, nPops];
                    MKb = new double[nPops, nPops];
                    MKb2 = new double[nPops, nPops];
                    MKbn = new double[nPops, nPops];
                    MKt = MKt2 = MKtn = 0;
                    meanMKGstWt = meanMKGst = nMKGst = 0;
                    sdMKGst = sdMKGstWt = 0;
                }
                foreach (Population p in pops)
                {        // pops accumulates census stats
                    // One census record per census point, with index 0 for the starting state.
                    // Each record holds zeroed sum and sum-of-squares lists, one entry per
                    // population state and one per global state.
                    p.yrcensus = new census[nYears * nCensus + 1];
                    for (int i = 0; i <= nYears * nCensus; i++)
                    {
                        census c = new census();
                        c.spvar = new List<double>();   // yr census accumulators
                        c.sspvar = new List<double>();
                        for (int j = 0; j < pstates; j++)
                        {
                            c.spvar.Add(0.0);
                            c.sspvar.Add(0.0);
                        }
                        c.sgvar = new List<double>();
                        c.ssgvar = new List<double>();
                        for (int j = 0; j < gstates; j++)
                        {
                            c.sgvar.Add(0.0);
                            c.ssgvar.Add(0.0);
                        }
                        p.yrcensus[i] = c;
                    }
                }
                if (nPops > 1)
                {              // metapopulation
                    metapop.yrcensus = new census[nYears * nCensus + 1];
                    for (int i = 0; i <= nYears * nCensus; i++)
                    {
                        census c = new census();
                        c.spvar = new List<double>();
                        c.sspvar = new List<double>();
                        for (int j = 0; j < pstates; j++)
                        {
                            c.spvar.Add(0.0);
                            c.sspvar.Add(0.0);
                        }
                        c.sgvar = new List<double>();
                        c.ssgvar = new List<double>();
                        for (int j = 0; j < gstates; j++)
                        {
                            c.sgvar.Add(0.0);
                            c.ssgvar.Add(0.0);
                        }
                        metapop.yrcensus[i] = c;
                    }
                }
                // The animal lists and the ID counter restart, so a new scenario starts from an
                // empty list of animals.
                anims = new List<Animal>();     // not to be cumulative for another SP scenario
                studAnims = new List<Animal>(); // not to be cumulative for another SP scenario.
                nID = 0;
                // The studbook is read before setfiles and finished after it, and either failure
                // stops the set-up.
                if (useStudbook)
                {
                    studAnimals = new List<StudAnimal>();
                    if (!readStudfile(studfile)) return false;
                }

                if (!setfiles()) return false;
                if (useStudbook && !finishStudbookRead()) return false;
                gcatz = new double[ncats];
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in startScenario";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set-up for population-based runs. It zeroes the demographic accumulators and adds
        /// per-age arrays sized maxage+1, but builds no allele-frequency lists or genetic-distance
        /// matrices.
        /// </summary>
        public bool pb_startScenario()
        {
            // A resume request does not apply to this mode; the user is told and the flag is
            // cleared.
            if (resumeRun)
            {
                MessageBox.Show("No need to Resume runs with a population-based simulation.", "Vortex Message",
                         MessageBoxButtons.OK);
                resumeRun = false;
            }
            try
            {
                foreach (Population p in pops)
                {
                    if (vpj.rtGraphs) p.rtpoints = new double[nYears * nCensus + 1];
                    for (int i = 0; i < ncats; i++) p.cats[i].lag = nYears + 100; // repro check for following nYears
                    p.ryN = new List<List<int>>();  // list of ages for each year censused
                    p.tnm = new int[mba + 1];
                    p.nm = new int[mba + 1];
                    p.tnf = new int[fba + 1];
                    p.nf = new int[fba + 1];
                    p.nmm = new int[maxage + 1];
                    p.nff = new int[maxage + 1];
                    p.ihmct = p.ihfct = p.hmct = p.hfct = 0;
                    p.hslam = p.hvlam = p.slam = p.sslam = p.svlam = p.vlam = 0;
                    p.nlam = p.snlam = p.hnlam = 0;
                    p.ste = p.stre = p.strecol = p.sstrecol = p.sstre = p.sste = 0;
                    p.recol = p.nrecol = p.extinct = p.medte = 0;
                }
                if (nPops > 1)
                {      // Metapopulation statistics
                    if (vpj.rtGraphs) metapop.rtpoints = new double[nYears * nCensus + 1];
                    metapopr = 0;
                    metapop.ryN = new List<List<int>>();
                    metapop.tnm = new int[mba + 1];
                    metapop.nm = new int[mba + 1];
                    metapop.tnf = new int[fba + 1];
                    metapop.nf = new int[fba + 1];
                    metapop.hslam = metapop.hvlam = metapop.slam = metapop.sslam = metapop.svlam = metapop.vlam = 0;
                    metapop.nlam = metapop.snlam = metapop.hnlam = 0;
                    metapop.ste = metapop.stre = metapop.strecol = metapop.sstrecol = metapop.sstre = metapop.sste = 0;
                    metapop.recol = metapop.nrecol = metapop.extinct = metapop.medte = 0;
                }
                foreach (Population p in pops)
                {        // pops accumulates census stats
                    p.yrcensus = new census[nYears * nCensus + 1];
                    for (int i = 0; i <= nYears * nCensus; i++)
                    {
                        census c = new census();
                        c.spvar = new List<double>();   // yr census accumulators
                        c.sspvar = new List<double>();
                        for (int j = 0; j < pstates; j++)
                        {
                            c.spvar.Add(0.0);
                            c.sspvar.Add(0.0);
                        }
                        c.sgvar = new List<double>();
                        c.ssgvar = new List<double>();
                        for (int j = 0; j < gstates; j++)
                        {
                            c.sgvar.Add(0.0);
                            c.ssgvar.Add(0.0);
                        }
                        p.yrcensus[i] = c;
                    }
                }
                if (nPops > 1)
                {              // metapopulation
                    metapop.yrcensus = new census[nYears * nCensus + 1];
                    for (int i = 0; i <= nYears * nCensus; i++)
                    {
                        census c = new census();
                        c.spvar = new List<double>();
                        c.sspvar = new List<double>();
                        for (int j = 0; j < pstates; j++)
                        {
                            c.spvar.Add(0.0);
                            c.sspvar.Add(0.0);
                        }
                        c.sgvar = new List<double>();
                        c.ssgvar = new List<double>();
                        for (int j = 0; j < gstates; j++)
                        {
                            c.sgvar.Add(0.0);
                            c.ssgvar.Add(0.0);
                        }
                        metapop.yrcensus[i] = c;
                    }
                }
                // Get Studbook, if desired.
                if (useStudbook && !pb_readStudfile(studfile)) return false;
                gcatz = new double[ncats];
                if (!setfiles()) return false;
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in startScenario";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs one iteration r: year 0, then years 1..nYears, then the closing step. It returns
        /// false when any step fails or the user stops the run.
        /// </summary>
        public bool runIter(int r)
        {
            try
            {
                if (!VortexYear0(r)) return false;
                int y, e;
                for (y = 1; y <= nYears; y++)
                {
                    if (!VortexYear(r, y)) return false;
                    // In step mode 2 the run pauses after every year. The pause result becomes the
                    // new mode, and a negative value stops the run.
                    if (vpj.stepWise == 2)
                    {    // step last iteration
                        vpj.stepWise = e = vPause(false);
                        if (e < 0) return false;        //  stop run
                    }
                }
                if (!LastYear()) return false;
                if (vpj.rtGraphs) rtplot.iterRTGraph(r);
                // Sets the run count so that this iteration is the last one.
                if (rtStop) nRuns = r + 1;
                // Mode 1 pauses once per iteration after writing the animal list. Yes continues in
                // that mode, No stops, and Cancel switches pausing off.
                if (vpj.stepWise == 1)
                {     // pause after xxx last iteration
                    string lis = writeout(null);
                    DialogResult res = MessageBox.Show("Vortex has paused at iteration " + (r + 1).ToString() +
                        "... with the Animal List sent to " + lis +
                        " txt file(s)\n\rHit Yes to proceed one step, No to stop the simulation, and Cancel to proceed without further pausing at each step.",
                    "Vortex10 Simulations", MessageBoxButtons.YesNoCancel);
                    if (res == DialogResult.Cancel) vpj.stepWise = 0;
                    else if (res == DialogResult.No) return false;
                }
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in runIter";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Runs the iteration numbered by the current run field.
        /// </summary>
        public bool runIter(){ return runIter(run); }

        /// <summary>
        /// Totals the initial female and male age-distribution counts across all ages.
        /// </summary>
        int sumAgeDist(Population pop)
        {       // age dist defined from Table 3
            int n = 0;
            for (int i = 0; i < pop.f0.Count; i++) n += pop.f0[i];
            for (int i = 0; i < pop.m0.Count; i++) n += pop.m0[i];
            return n;
        }
    }
}
