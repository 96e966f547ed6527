/*
 * Sums per-population results into metapopulation totals and adds per-census statistics across
 * simulation runs. fillPopVars calls counts to sum sizes, sex totals and per-index arrays from
 * scene.pops into private fields. It then writes those totals into the scene's vars and specvars
 * tables and sets the extinction flag through isextinct. gv, or pgv when scene.popbase is set,
 * reads the cached mN and mextinct without recounting, so it must run after those calls. It
 * appends mN to the current run's row of ryN and adds sums and sums of squares into the census
 * record for scene.ctCensus. The get* methods turn the per-run rows into distributions and
 * percentiles, loading them through the scene's file readers when empty.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace vortex10lib
{
    /// <summary>
    /// The constructor sets only the scenario links, the four mba/fba bounds and rtpoints. nm, nf,
    /// yrcensus, ryN, freq, surv, sfreq and the writers must be assigned by other code before
    /// counts, gv or the reports use them.
    /// </summary>
    public class MetaPopulation
    {
        public string name = "Metapopulation";
        public Scenario scene;
        /// <summary>
        /// Used both as the number of populations and as an index: nPops - 1 is the population left
        /// out when scene.excludeLastPop is set, and nPops is the slot of scene.rTEs read for the
        /// metapopulation.
        /// </summary>
        public int nPops;

        public int mba;
        public int fba;
        public int mmaxba;
        public int fmaxba;

        /// <summary>
        /// Cached by counts and read by Nn, Nfemales, Nmales, isextinct, gv and fillPopVars, so
        /// these go stale until counts runs again.
        /// </summary>
        int mN, mNmales, mNfemales;
        public int N0;

        public int nlam;
        public double slam;
        public double vlam;

        public int hnlam;
        public double hslam;
        public double hvlam;
        public int snlam;
        public double sslam;
        public double svlam;

        
        /// <summary>
        /// counts zeroes nm and nf, then refills them with the element-wise sum of each counted
        /// population's arrays over indices 0..mba and 0..fba inclusive, so they need at least mba
        /// + 1 and fba + 1 elements.
        /// </summary>
        public int[] nm, nf, tnm, tnf;
        /// <summary>
        /// Sum of k1 over every population in scene.pops, including the last one even when
        /// excludeLastPop is set, because fillPopVars does not skip it here.
        /// </summary>
        public double metak;
        public int nrecol, recol;
        public int extinct;

        public double ste;
        public double sste;
        public double stre;
        public double sstre;
        public double strecol;
        public double sstrecol;

        public int medte;

        /// <summary>
        /// Written only by isextinct; gv and pgv read it to decide which tallies a census gets.
        /// </summary>
        public bool mextinct;

        /// <summary>
        /// Indexed by scene.ctCensus. Each tally method reads the entry, adds to it and stores it
        /// back before every normal return, so the update is kept whether census is a value or a
        /// reference type.
        /// </summary>
        public census[] yrcensus;

        public StreamWriter NWriter;
        public StreamWriter HWriter;

        /// <summary>
        /// Allocated only when vpj.rtGraphs is set, with nYears * nCensus + 1 slots so ctCensus can
        /// run from 0 up to nYears * nCensus inclusive.
        /// </summary>
        public double[] rtpoints;
        /// <summary>
        /// One inner list per run; gv and pgv append one count per census, so column j of every row
        /// is census j. The getters clamp indices against the length of ryN[0].
        /// </summary>
        public List<List<int>> ryN;
        public List<List<double>> ryGD;
        public List<List<double>> rySV;

        public double het, hom, alleles;
        /// <summary>
        /// Indexed [locus][allele]. Nuclear loci hold count / (2N); in the final census, row
        /// scene.nnloci receives the mtDNA frequencies as count / N. surv counts the runs in which
        /// an allele was present, and sfreq sums its frequencies.
        /// </summary>
        public List<List<double>> freq;
        public List<List<double>> surv;
        public List<List<double>> sfreq;

        public v10Project vpj;

        /// <summary>
        /// indx is not read. Only the first error is kept, because v10Error is overwritten only
        /// while it still reads "OK"; the other catch blocks follow the same rule.
        /// </summary>
        public MetaPopulation(Scenario sc, int indx)
        {
            try
            {
                scene = sc;
                vpj = sc.vpj;
                name = "Metapopulation";
                if (vpj.rtGraphs)
                {
                    rtpoints = new double[sc.nYears * scene.nCensus + 1];
                }
                fba = sc.fba;
                mba = sc.mba;
                fmaxba = sc.fmaxba;
                mmaxba = sc.mmaxba;

            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in MetaPopulation constructor";
            }
        }

        /// <summary>
        /// Returns the total N over the counted populations and caches N, male and female totals.
        /// For example, pops of 40 and 60 give 100. When excludeLastPop is set, the loop stops at
        /// the population whose popIndx is nPops - 1.
        /// </summary>
        public int counts()
        {
            int cnt, tm, tf;

            cnt = 0;
            tm = 0;
            tf = 0;
            // The arrays are zeroed first because the loop below adds into them in place; without
            // this, each call would add onto the previous totals.
            for (int i = 0; i <= fba; i++) nf[i] = 0;
            for (int i = 0; i <= mba; i++) nm[i] = 0;
            foreach (Population p in scene.pops)
            {
                if (scene.excludeLastPop && p.popIndx == nPops - 1) break;  // the last is the supplier pop & not part of metapop census result
                cnt += p.N;
                // Hermaphroditic scenarios leave the male total at 0, so under ExtDef1Sex
                // isextinct checks only the female total for them.
                if (scene.mp != MateSystem.Hermaphroditic)
                    tm += p.Nmales;
                // Females are added for every mating system, so a hermaphroditic metapopulation's
                // size shows up in mNfemales.
                tf += p.Nfemales;
                for (int i = 0; i <= mba; i++) nm[i] += p.nm[i];
                for (int i = 0; i <= fba; i++) nf[i] += p.nf[i];
            }
            // These cached values are what Nn, gv and isextinct use, so a caller that changes
            // populations must call counts (or N) before them.
            mN = cnt;
            mNfemales = tf;
            mNmales = tm;
            return cnt;
        }

        /// <summary>
        /// Every read of N reruns counts, which rewrites nm, nf and the cached totals. Nfemales and
        /// Nmales return whatever the last counts call stored.
        /// </summary>
        public int N { get { return counts(); } }
        public int Nn { get { return mN; } }  // same as N but avoids recounting
        public int Nfemales { get { return mNfemales; } }
        public int Nmales { get { return mNmales; } }

        /// <summary>
        /// Under ExtDef1Sex, 5 females and 0 males is extinct for a two-sex system but not for a
        /// hermaphroditic one, because the male test is skipped there. Otherwise the scenario's
        /// objective value for ExtDef decides.
        /// </summary>
        public bool isextinct()
        {
            if (scene.ExtDef1Sex)
            {
                mextinct = (mNfemales == 0 || (scene.mp != MateSystem.Hermaphroditic && mNmales == 0));
            }
            else
            {
                // Only values above 0.1 count as extinct, so 0 and exactly 0.1 both leave mextinct
                // false.
                if (scene.GetObjVal(scene.ExtDef) > 0.1)
                    mextinct = true;
                else
                    mextinct = false;
            }
            return mextinct;
        }

        /// <summary>
        /// Builds one text line per run: census 0 starts a new line, and later censuses append ";
        /// n". For example, 120, 118 and 95 produce "120; 118; 95". Nothing is written when ST is
        /// set without STAllOutput.
        /// </summary>
        private bool Nreport(int y)
        {
            if (scene.ST && !scene.STAllOutput) return true;
            if (y == 0)
            {
                NWriter.WriteLine();
                NWriter.Write(mN.ToString());
            }
            else
            {
                NWriter.Write("; " + mN.ToString());
            }
            return true;
        }

        /// <summary>
        /// Same layout as Nreport, but each value is printed with four decimals. gv passes the
        /// unscaled fraction avhet, not the percentage kept in the het field, so 0.87321 appears as
        /// "0.8732".
        /// </summary>
        private bool Hreport(int y, double het)
        {
            if (scene.ST && !scene.STAllOutput) return true;
            if (y == 0)
            {
                HWriter.WriteLine();
                HWriter.Write(het.ToString("0.0000"));
            }
            else
            {
                HWriter.Write("; " + het.ToString("0.0000"));
            }
            return true;
        }

        /// <summary>
        /// For each run, keeps the smallest N seen from census 0 through yQ and returns
        /// stats.cumFreqDistN of those minima. For example, a run with counts 50, 30, 40 and yQ = 2
        /// contributes 30. An empty list comes back when nothing can be loaded.
        /// </summary>
        public List<double> getQuasi(int yQ)
        {
            List<int> itemp;

            if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0)
            {
                if (!scene.readNfiles())
                    return new List<double>();
            }

            // A yQ past the recorded censuses is clamped to the last one. Here yQ = 0 keeps its
            // meaning and uses census 0 only.
            if (yQ >= ryN[0].Count)
                yQ = ryN[0].Count - 1;

            itemp = new List<int>();
            for (int i = 0; i < ryN.Count; i++)
            {
                int a = ryN[i][0];
                for (int j = 1; j <= yQ; j++)
                {
                    if (a > ryN[i][j]) a = ryN[i][j];
                }
                itemp.Add(a);
            }
            return stats.cumFreqDistN(itemp);
        }

        /// <summary>
        /// Uses only the values stats.subList takes from ryN for census yQ, not a running minimum.
        /// Unlike getQuasi, yQ = 0 is mapped to the last census.
        /// </summary>
        public List<double> getQuasiTerm(int yQ)
        {
            if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0)
            {
                if (!scene.readNfiles())
                    return new List<double>();
            }

            if (yQ == 0 || yQ >= ryN[0].Count)
                yQ = ryN[0].Count - 1;

            return stats.cumFreqDistN(stats.subList(ryN, yQ));
        }

        /// <summary>
        /// Returns (x, y) points of the cumulative distribution of per-run minima sampled every bin
        /// values. A leading (0, ftemp[0]) point is added when that value is positive.
        /// </summary>
        public List<double[]> getQuasiBin(int yQ, int bin)
        {
            List<int> itemp;
            List<double> ftemp;
            // The first array may be added as the zero point; every later point gets a new array,
            // because rtn stores references and reusing one array would change points already
            // added.
            double[] pair = new double[2];

            List<double[]> rtn = new List<double[]>();

            if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0)
            {
                if (!scene.readNfiles())
                    return rtn;
            }
            if (yQ == 0 || yQ >= ryN[0].Count)
                yQ = ryN[0].Count - 1;
            itemp = new List<int>();

            for (int i = 0; i < ryN.Count; i++)
            {
                int a = ryN[i][0];
                for (int j = 1; j <= yQ; j++)
                {
                    if (a > ryN[i][j]) a = ryN[i][j];
                }
                itemp.Add(a);
            }
            if (itemp.Count == 0)
                return rtn;

            ftemp = stats.cumFreqDistN(itemp);
            if (ftemp[0] > 0.0)
            {
                pair[0] = 0;
                pair[1] = ftemp[0];
                rtn.Add(pair);
            }
            if (bin == 0)
            {
                int max = stats.maxList(itemp), min = stats.minList(itemp);
                // Default width uses integer division. For example, minima from 10 to 210 over 100
                // runs give 5 * 200 / 100 = 10, and any result below 1 becomes 1 next.
                bin = 5 * (max - min) / itemp.Count;
            }
            if (bin < 1) bin = 1;

            // Leading points with zero value are dropped until the first positive one. Once the
            // zero point has been added, every later sample is kept.
            bool start = rtn.Count > 0;

            int i2;
            // For example, with 35 values and bin 10, points are made at 10, 20 and 30. The loop
            // then leaves i2 at 40, and the closing point below puts the last value, ftemp[34], at
            // x = 40.
            for (i2 = bin; i2 < ftemp.Count - 1; i2 += bin)
            {
                if (ftemp[i2] > 0.0)
                    start = true;
                if (start)
                {
                    pair = new double[2];
                    pair[0] = i2;
                    pair[1] = ftemp[i2];
                    rtn.Add(pair);
                }
            }
            pair = new double[2];
            pair[0] = i2;
            pair[1] = ftemp[ftemp.Count - 1];
            rtn.Add(pair);

            return rtn;
        }

        /// <summary>
        /// Same binning as getQuasiBin, but applied to the census-yQ values from stats.subList
        /// instead of per-run minima, with yQ = 0 meaning the last census.
        /// </summary>
        public List<double[]> getQuasiBinTerm(int yQ, int bin)
        {
            List<int> itemp;
            List<double> ftemp;
            double[] pair = new double[2];

            List<double[]> rtn = new List<double[]>();

            if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0)
            {
                if (!scene.readNfiles())
                    return rtn;
            }

            // Checked again after loading, since readNfiles can report success while ryN is still
            // empty, and the indexing below needs ryN[0].
            if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0)
            {
                return rtn;
            }

            if (yQ == 0 || yQ >= ryN[0].Count)
                yQ = ryN[0].Count - 1;

            itemp = stats.subList(ryN, yQ);

            if (itemp.Count == 0)
                return rtn;

            ftemp = stats.cumFreqDistN(itemp);
            if (ftemp[0] > 0.0)
            {
                pair[0] = 0;
                pair[1] = ftemp[0];
                rtn.Add(pair);
            }

            if (bin == 0)
            {
                int max = stats.maxList(itemp), min = stats.minList(itemp);
                bin = 5 * (max - min) / itemp.Count;
            }
            if (bin < 1) bin = 1;

            bool start = rtn.Count > 0;

            int i;
            for (i = bin; i < ftemp.Count - 1; i += bin)
            {
                if (ftemp[i] > 0.0)
                    start = true;
                if (start)
                {
                    pair = new double[2];
                    pair[0] = i;
                    pair[1] = ftemp[i];
                    rtn.Add(pair);
                }
            }
            pair = new double[2];
            pair[0] = i;
            pair[1] = ftemp[ftemp.Count - 1];
            rtn.Add(pair);

            return rtn;
        }

        /// <summary>
        /// Frequency distribution of the census-yr values over runs. Here yr = 0 selects census 0;
        /// only an index past the end is clamped.
        /// </summary>
        public List<double> getNdist(int yr)
        {
            if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0)
            {
                if (!scene.readNfiles())
                    return new List<double>();
            }

            if (yr >= ryN[0].Count)
                yr = ryN[0].Count - 1;

            return stats.freqDistN(stats.subList(ryN, yr));
        }

        /// <summary>
        /// Reads the list at scene.rTEs[nPops], one past the last population index. The first
        /// element of the returned distribution is always set to 0.
        /// </summary>
        public List<double> getTEdist()
        {
            List<int> it = new List<int>();

            if (scene.rTEs == null || scene.rTEs.Count == 0 || scene.rTEs[nPops] == null || scene.rTEs[nPops].Count == 0)
            {
                if (!scene.readTERunfiles())
                    return new List<double>();
            }

            foreach (int v in scene.rTEs[nPops])
            {
                it.Add(v);
            }
            List<double> rtn = stats.freqDistN(it);
            rtn[0] = 0.0;
            return rtn;
        }

        /// <summary>
        /// Binned frequency distribution of N at census yr, returned as (x, y) points. A positive
        /// count at index 0 becomes a (0, value) point and is then removed before binning, so the
        /// bins cover only the values after it.
        /// </summary>
        public List<double[]> getNbinDist(int yr, int bin)
        {
            List<double[]> rtl = new List<double[]>();
            double[] pr = new double[2];

            if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0)
            {
                if (!scene.readNfiles())
                    return rtl;
            }
            if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0)
            {
                return rtl;
            }
            if (yr == 0 || yr >= ryN[0].Count)
                yr = ryN[0].Count - 1;
            List<int> rd = stats.subList(ryN, yr);
            List<double> freqs = stats.freqDistN(rd);
            if (freqs[0] > 0.0)
            {
                pr[0] = 0;
                pr[1] = freqs[0];
                rtl.Add(pr);
            }
            freqs.RemoveAt(0);
            // If everything sat at index 0, only the zero point, or nothing, is returned.
            if (freqs.Count == 0) return rtl;
            if (bin == 0)
            {
                // The default width scales with the number of entries left after trimList. For
                // example, 40 entries use mult 5, 25 use 4 and 15 use 3. Fewer than 10 use mult 1
                // with the divisor raised to 10. So 15 entries from 20 to 80 give 3 * 60 / 15 =
                // 12, and 4 entries from 0 to 100 give 100 / 10 = 10.
                rd = stats.trimList(rd);
                int j = rd.Count;
                if (j > 0)
                {
                    int min = stats.minList(rd), max = stats.maxList(rd), mult = 5;
                    if (j > 29)
                        mult = 5;
                    else if (j < 10)
                    {
                        j = 10;
                        mult = 1;
                    }
                    else if (j < 20)
                        mult = 3;
                    else if (j < 30)
                        mult = 4;
                    bin = mult * (max - min) / j;
                }
            }
            if (bin < 1) bin = 1;
            freqs = stats.binData(freqs, bin);

            // skip is how many bins trimList dropped. The remaining bins are placed after them, so
            // bin x sits at (x + skip + 1) * bin; with bin 10 and skip 2, the first kept bin is at
            // x = 30.
            int skip = freqs.Count;
            freqs = stats.trimList(freqs);
            skip -= freqs.Count;
            // A zero-height start point at skip * bin is added when there was no zero point or
            // when bins were dropped. The final zero point one bin past the last kept bin closes
            // the outline.
            if (rtl.Count == 0 || skip > 0)
            {
                pr = new double[2];
                pr[0] = skip * bin;
                pr[1] = 0;
                rtl.Add(pr);
            }
            for (int x = 0; x < freqs.Count; x++)
            {
                pr = new double[2];
                pr[0] = (x + skip + 1) * bin;
                pr[1] = freqs[x];
                rtl.Add(pr);
            }
            pr = new double[2];
            pr[0] = (freqs.Count + skip + 1) * bin;
            pr[1] = 0.0;
            rtl.Add(pr);

            return rtl;
        }

        /// <summary>
        /// Same binning and placement as getNbinDist, applied to scene.rTEs[nPops]. Index 0 is
        /// always dropped without adding a point, and the zero-height start point is always added.
        /// </summary>
        public List<double[]> getTEbinDist(int bin)
        {
            List<int> it = new List<int>();
            List<double[]> rtn = new List<double[]>();
            double[] pr = new double[2];

            if (scene.rTEs == null || scene.rTEs.Count == 0 || scene.rTEs[nPops] == null || scene.rTEs[nPops].Count == 0)
            {
                if (!scene.readTERunfiles())
                    return rtn;
            }

            if (scene.rTEs == null || scene.rTEs.Count == 0 || scene.rTEs[nPops] == null || scene.rTEs[nPops].Count == 0)
            {
                return rtn;
            }

            foreach (int v in scene.rTEs[nPops])
            {
                it.Add(v);
            }

            List<double> freqs = stats.freqDistN(it);
            freqs.RemoveAt(0);
            if (freqs.Count == 0) return rtn;
            if (bin == 0)
            {
                it = stats.trimList(it);
                int j = it.Count;
                if (j > 0)
                {
                    int min = stats.minList(it), max = stats.maxList(it), mult = 5;
                    if (j > 29)
                        mult = 5;
                    else if (j < 10)
                    {
                        j = 10;
                        mult = 1;
                    }
                    else if (j < 20)
                        mult = 3;
                    else if (j < 30)
                        mult = 4;
                    bin = mult * (max - min) / j;
                }
            }
            if (bin < 1) bin = 1;
            freqs = stats.binData(freqs, bin);

            int skip = freqs.Count;
            freqs = stats.trimList(freqs);
            skip -= freqs.Count;
            pr = new double[2];
            pr[0] = skip * bin;
            pr[1] = 0;
            rtn.Add(pr);
            for (int x = 0; x < freqs.Count; x++)
            {
                pr = new double[2];
                pr[0] = (x + skip + 1) * bin;
                pr[1] = freqs[x];
                rtn.Add(pr);
            }
            pr = new double[2];
            pr[0] = (freqs.Count + skip + 1) * bin;
            pr[1] = 0.0;
            rtn.Add(pr);
            return rtn;
        }

        /// <summary>
        /// Percentile pct of the census-yr values over runs, using stats.percentile. It returns 0.0
        /// when no data can be loaded; yr = 0 means census 0.
        /// </summary>
        public double getNpercentile(double pct, int yr)
        {
            if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0)
            {
                if (!scene.readNfiles())
                    return 0.0;
            }

            if (yr >= ryN[0].Count)
                yr = ryN[0].Count - 1;

            return stats.percentile(stats.subList(ryN, yr), pct);
        }

        /// <summary>
        /// Same as getNpercentile, for ryGD loaded by scene.readGDfiles.
        /// </summary>
        public double getGDpercentile(double pct, int yr)
        {
            if (ryGD == null || ryGD.Count == 0 || ryGD[0] == null || ryGD[0].Count == 0)
            {
                if (!scene.readGDfiles())
                    return 0.0;
            }

            if (yr >= ryGD[0].Count)
                yr = ryGD[0].Count - 1;

            return stats.percentile(stats.subList(ryGD, yr), pct);
        }

        /// <summary>
        /// The reader is picked by prefix: names starting with "GS" go to readGSfiles, others to
        /// readPSfiles. When rySV already holds data, svar is not consulted and the loaded rows are
        /// used as they are. Any exception yields 0.0.
        /// </summary>
        public double getSVpercentile(string svar, double pct, int yr)
        {
            try
            {
                if (rySV == null || rySV.Count == 0 || rySV[0] == null || rySV[0].Count == 0)
                {
                    if(svar.StartsWith("GS"))
                    {
                        if (!scene.readGSfiles(svar))
                            return 0.0;
                    }
                    else if (!scene.readPSfiles(svar))
                        return 0.0;
                }

                if (yr >= rySV[0].Count)
                    yr = rySV[0].Count - 1;

                return stats.percentile(stats.subList(rySV, yr), pct);
            }
            catch
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Tallies one census. In order, it writes N, records the graph point, appends N to the
        /// run's row, tallies state variables, then adds N sums, then gene diversity, lethal-locus
        /// and mtDNA tallies. The last census also stores allele frequencies. It hands off to pgv
        /// for population-based scenarios.
        /// </summary>
        public bool gv(int y)
        {
            if (scene.popbase)
            {
                return pgv(y);
            }

            try
            {
                double res, avhet, avhom, avna, len, nr;
                int nal;

                census ypca;
                int[] itemp;

                if (scene.outNFlag) Nreport(y);

                int cyr = scene.ctCensus;  // current census indx, the 1st is #0

                if (vpj.rtGraphs) rtpoints[cyr] = mN;

                int run = scene.run;
                // ryN must already hold a row for scene.run; each call appends one entry, so it
                // must be called exactly once per census.
                ryN[run].Add(mN);

                ypca = yrcensus[cyr];
                // Each population state is averaged over the counted populations before being
                // summed. For example, values 2, 4 and 9, where the third population is extinct
                // and extinct tallies are off, give (2 + 4) / 2 = 3.
                if (!mextinct || scene.includeExtinctPSTallies)
                {
                    //tally over Pops
                    for (int ps = 0; ps < scene.pstates; ps++)
                    {
                        double sumps = 0.0;
                        int ni = nPops;
                        if (scene.excludeLastPop) ni--;
                        int nrlive = 0;
                        for (int i = 0; i < ni; i++)
                        {
                            if (scene.includeExtinctPSTallies || !scene.pops[i].pextinct)
                            {
                                sumps += scene.pops[i].psstates[ps];
                                nrlive++;
                            }
                        }
                        // With no contributing population, sumps stays 0 and 0 is still added to
                        // the sums.
                        if (nrlive > 0) sumps /= nrlive;
                        ypca.spvar[ps] += sumps;
                        ypca.sspvar[ps] += sumps * sumps;
                    }
                    for (int gs = 0; gs < scene.gstates; gs++)
                    {
                        ypca.sgvar[gs] += scene.gsvars[gs];
                        ypca.ssgvar[gs] += scene.gsvars[gs] * scene.gsvars[gs];
                    }
                }
                else
                {
                    // if excludeExtinctPSTallie is set then the PSTs may contain partial year results & must be excluded
                    // the IST and SVs are always included
                    for (int gs = 0; gs < scene.gstates; gs++)
                    {
                        // Only global states whose label starts with "SV" are tallied for an
                        // extinct metapopulation when extinct tallies are off.
                        if (scene.gsfuncs[gs].Label.StartsWith("SV"))
                        {
                            ypca.sgvar[gs] += scene.gsvars[gs];
                            ypca.ssgvar[gs] += scene.gsvars[gs] * scene.gsvars[gs];
                        }
                    }
                }

                // An empty metapopulation zeroes the genetic fields and adds nothing to the N
                // sums, so snn and sn cover only censuses with animals.
                if (mN == 0)
                {
                    het = hom = alleles = 0;
                    yrcensus[cyr] = ypca;
                    return true;
                }

                //  mixed population is at the end of the pop table, and is not separatable, except it records its drift for the extinct
                res = avhet = avhom = avna = 0;
                nr = mN;
                double invn = 1.0 / nr;

                // snn and ssnn take every census with N > 0, including extinct ones, while sn and
                // ssn below take only non-extinct ones. Extinct censuses skip the genetic tallies
                // unless includeExtinctGDTallies is set.
                ypca.snn += nr;
                ypca.ssnn += nr * nr;
                if (mextinct)
                {
                    if (!scene.includeExtinctGDTallies)
                    {
                        yrcensus[cyr] = ypca;
                        return true;
                    }
                }
                else
                {
                    ypca.sn += nr;
                    ypca.ssn += nr * nr;
                }

                // The default locus range is [0, 1). Without tally1locus it becomes [0, nnloci),
                // or [0, tallyWhichLoci) when that is positive, and tallyOtherLoci moves the start
                // to 1. For example, nnloci 10 with tallyOtherLoci gives loci 1..9 and len 9.
                int beg, end;
                beg = 0;
                end = 1;
                if (!scene.tally1locus)
                {
                    end = scene.nnloci;
                    if (scene.tallyWhichLoci > 0)
                        end = scene.tallyWhichLoci;
                }
                if (scene.tallyOtherLoci)
                    beg = 1;
                for (int loc = beg; loc < end; loc++)
                {
                    // These locals shadow the het and hom fields, which is why the results below
                    // are written through this.
                    double pr, het, hom;
                    pr = het = hom = 0;
                    nal = scene.nalleles[loc];
                    int[] things = new int[nal];

                    foreach (Animal an in scene.anims)
                    {
                        if (an.alive && (!scene.excludeLastPop || an.popn != nPops - 1))
                        {
                            things[an.loci[loc].mAllele]++;
                            things[an.loci[loc].pAllele]++;
                            if (an.loci[loc].mAllele == an.loci[loc].pAllele)
                                hom++;
                        }
                    }

                    // Expected heterozygosity is 1 minus the sum of squared allele frequencies,
                    // where frequency = count / (2N). For example, animals AA and AB give counts A
                    // = 3 and B = 1, so 1 - (0.75² + 0.25²) = 0.375. One homozygote out of two
                    // gives 1 - 1/2 = 0.5 observed.
                    for (int al = 0; al < nal; al++)
                    {
                        if (scene.gdistflag)
                            freq[loc][al] = .5 * invn * things[al];
                        if (things[al] > 0)
                        {
                            pr++;
                            het += invn * things[al] * things[al] * 0.25 * invn;
                        }
                    }
                    hom = 1.0 - hom * invn;        // this is the proportion observed heterozygotes
                    het = 1.0 - het;               // this is the calculated heterozygotes
                    avhet += het;
                    avhom += hom;
                    avna += pr;
                }
                len = end - beg;
                avhet /= len;
                avhom /= len;
                avna /= len;
                // With mkGDflag set, the allele-count value is replaced by the kinship-based one,
                // which is -1 when kinships were not calculated.
                if (scene.mkGDflag) avhet = gvK();

                // Stored as percentages. hom holds the homozygote percentage, 100 × (1 - mean
                // observed heterozygosity), and alleles holds the mean number of distinct alleles
                // per locus.
                this.het = 100.0 * avhet;
                this.hom = 100.0 * (1 - avhom);
                this.alleles = avna;

                if (scene.outHFlag) Hreport(y, avhet);

                ypca.shet += avhet;
                ypca.sshet += avhet * avhet;
                ypca.shobs += avhom;
                ypca.sshobs += avhom * avhom;

                ypca.sna += avna;
                ypca.ssna += avna * avna;

                // Counts non-zero alleles at loci nnloci..nloci-1 over living counted animals and
                // divides by N. For example, two animals with one such locus carrying (0,3) and
                // (2,5) give 3 / 2 = 1.5.
                if (scene.lloci > 0)
                {
                    //  nr heterozygosity at the lethal loci
                    res = 0;
                    foreach (Animal an in scene.anims)
                    {
                        if (an.alive && (!scene.excludeLastPop || an.popn != nPops - 1))
                        {
                            for (int l = scene.nnloci; l < scene.nloci; l++)
                            {
                                if (an.loci[l].mAllele != 0) { res++; }
                                if (an.loci[l].pAllele != 0) { res++; }
                            }
                        }
                    }
                    res *= invn;
                    ypca.snl += res;
                    ypca.ssnl += res * res;
                }

                // number of mtDNA alleles
                res = 0;
                // an.mtDNA indexes the count array, so its values must be below
                // scene.nalleles[scene.nloci]. res is the number of distinct values present.
                nal = scene.nalleles[scene.nloci];
                itemp = new int[nal];

                foreach (Animal an in scene.anims)
                {
                    if (an.alive && (!scene.excludeLastPop || an.popn != nPops - 1))
                    {
                        itemp[an.mtDNA]++;
                    }
                }

                for (int al = 0; al < nal; al++)
                {
                    if (itemp[al] > 0)
                        res++;
                }
                ypca.snmt += res;
                ypca.ssnmt += res * res;

                yrcensus[cyr] = ypca;

                //get these values for the last year
                if (cyr == scene.nYears * scene.nCensus)
                {
                    // This block runs only in the final census of a run. mtDNA frequencies use
                    // count / N because each animal carries one copy, and they are stored in row
                    // scene.nnloci.
                    int loc = scene.nnloci;
                    nal = scene.nalleles[scene.nloci];
                    itemp = new int[nal];

                    foreach (Animal an in scene.anims)
                    {
                        if (an.alive && (!scene.excludeLastPop || an.popn != nPops - 1))
                        {
                            itemp[an.mtDNA]++;
                        }
                    }

                    // write the cumulative frequencies
                    for (int al = 0; al < nal; al++)        // nexp*2.0
                    {
                        freq[loc][al] = invn * itemp[al];
                        if (scene.outAlleleFreqs && itemp[al] > 0)
                        {
                            surv[loc][al] += 1;
                            sfreq[loc][al] += freq[loc][al];
                        }
                    }
                    // When outAlleleFreqs is set, surv and sfreq keep adding across runs, giving
                    // per-allele presence counts and frequency sums over the runs.
                    for (int l = 0; l < scene.nnloci; l++)
                    {
                        nal = scene.nalleles[l];
                        itemp = new int[nal];
                        foreach (Animal an in scene.anims)
                        {
                            if (an.alive && (!scene.excludeLastPop || an.popn != nPops - 1))
                            {
                                itemp[an.loci[l].mAllele]++;
                                itemp[an.loci[l].pAllele]++;
                            }
                        }
                        for (int a = 0; a < nal; a++)        // nexp*2.0
                        {
                            freq[l][a] = 0.5 * invn * itemp[a];
                            if (scene.outAlleleFreqs && itemp[a] > 0)
                            {
                                surv[l][a] += 1;
                                sfreq[l][a] += freq[l][a];
                            }
                        }
                    }
                }
            }
            catch
            {
                // descriptive error message
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in MetaPopulation.gv";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Mean kinship over every ordered pair of living animals, self-pairs included, subtracted
        /// from 1. For example, two animals with self-kinship 0.5 and mutual kinship 0 give 1 - 1.0
        /// / 4 = 0.75. The cost grows with the square of the animal list, and animals of an
        /// excluded last population are not filtered out here.
        /// </summary>
        private double gvK()
        {
            if (!scene.iflag)
            {
                if (vpj.v10Error == "OK")
                    vpj.v10Error = "Attempt to calculate MK-based Gene Diversity, but kinships were not calculated.";
                return -1.0;
            }

            if (scene.UMK) return gvUMK();

            double Howo = 0;
            int popsz = 0;
            for (int i = 0; i < scene.anims.Count; i++)
            {
                Animal ii = scene.anims[i];
                if (ii.alive)
                {
                    popsz++;
                    for (int j = 0; j < scene.anims.Count; j++)
                    {
                        Animal jj = scene.anims[j];
                        if (jj.alive)
                        {
                            double kij = scene.getKinship(ii, jj);
                            Howo += kij;
                        }
                    }
                }
            }
            // With no living animals, it returns 0 instead of dividing by zero.
            if (popsz == 0) return 0.0;
            Howo /= (popsz * popsz);
            return 1.0 - Howo;
        }

        /// <summary>
        /// Weights each pair's kinship by the product of the two animals' known values and divides
        /// by the squared sum of those values. Animals with known = 0 drop out entirely. For
        /// example, all known = 1 reduces this to gvK.
        /// </summary>
        private double gvUMK()
        {
            double HowoUMK = 0;
            double popcerts = 0;
            double ki = 1.0;
            double kj = 1.0;
            for (int i = 0; i < scene.anims.Count; i++)
            {
                Animal ii = scene.anims[i];
                if (ii.alive)
                {
                    ki = ii.known;
                    if (ki == 0.0) continue;
                    popcerts += ki;
                    for (int j = 0; j < scene.anims.Count; j++)
                    {
                        Animal jj = scene.anims[j];
                        if (jj.alive)
                        {
                            kj = jj.known;
                            if(kj == 0.0) continue;
                            double kij = scene.getKinship(ii, jj);
                            HowoUMK += kij * ki * kj;
                        }
                    }
                }
            }
            if (popcerts == 0.0) return 0.0;
            HowoUMK /= (popcerts * popcerts);
            return 1.0 - HowoUMK;
        }

        /// <summary>
        /// Recomputes only the het and hom fields from allele counts, with no tallies, no reports
        /// and no allele-count update, using the cached mN. It returns false without doing anything
        /// for population-based scenarios.
        /// </summary>
        public bool gvLite()
        {
            if (scene.popbase) { return false; }
            try
            {
                int nal;
                double avhet, avhom, len, nr;

                // With mN at 0, it clears het and hom and returns before the 1/N step.
                if (mN == 0)
                {
                    het = 0;
                    hom = 0;
                    return true;
                }
                avhet = avhom = 0;
                nr = mN;
                double invn = 1.0 / nr;

                int beg, end;
                beg = 0;
                end = 1;
                if (!scene.tally1locus)
                {
                    end = scene.nnloci;
                    if (scene.tallyWhichLoci > 0)
                        end = scene.tallyWhichLoci;
                }
                if (scene.tallyOtherLoci)
                    beg = 1;
                for (int loc = beg; loc < end; loc++)
                {
                    double het, hom;
                    het = hom = 0;
                    nal = scene.nalleles[loc];
                    int[] things = new int[nal];

                    foreach (Animal an in scene.anims)
                    {
                        if (an.alive && (!scene.excludeLastPop || an.popn != nPops - 1))
                        {
                            things[an.loci[loc].mAllele]++;
                            things[an.loci[loc].pAllele]++;
                            if (an.loci[loc].mAllele == an.loci[loc].pAllele)
                                hom++;
                        }
                    }

                    for (int al = 0; al < nal; al++)
                    {
                        if (scene.gdistflag)
                            freq[loc][al] = .5 * invn * things[al];
                        if (things[al] > 0)
                        {
                            het += invn * things[al] * things[al] * 0.25 * invn;
                        }
                    }
                    hom = 1.0 - hom * invn;        // this is the proportion observed heterozygotes
                    het = 1.0 - het;               // this is the calculated heterozygotes
                    avhet += het;
                    avhom += hom;
                }
                len = end - beg;
                avhet /= len;
                avhom /= len;

                this.het = 100.0 * avhet;
                this.hom = 100.0 * (1 - avhom);
            }
            catch
            {
                // descriptive error message
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in MetaPopulation.gv";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Population-based version of gv. It does the N report, graph point, run row and
        /// state-variable tallies the same way, then the N sums, with no genetic work. An extinct
        /// metapopulation always returns after snn, since there is no GD-tally option here.
        /// </summary>
        public bool pgv(int y)
        {
            try
            {
                census ypca;

                if (scene.outNFlag) Nreport(y);

                int cyr = scene.ctCensus;  // current census indx, the 1st is #0

                if (vpj.rtGraphs) rtpoints[cyr] = mN;

                int run = scene.run;
                ryN[run].Add(mN);

                ypca = yrcensus[cyr];
                if (!mextinct || scene.includeExtinctPSTallies)
                {
                    //tally over Pops
                    for (int ps = 0; ps < scene.pstates; ps++)
                    {
                        double sumps = 0.0;
                        int ni = nPops;
                        if (scene.excludeLastPop) ni--;
                        int nrlive = 0;
                        for (int i = 0; i < ni; i++)
                        {
                            if (scene.includeExtinctPSTallies || !scene.pops[i].pextinct)
                            {
                                sumps += scene.pops[i].psstates[ps];
                                nrlive++;
                            }
                        }
                        if (nrlive > 0) sumps /= nrlive;
                        ypca.spvar[ps] += sumps;
                        ypca.sspvar[ps] += sumps * sumps;
                    }
                    for (int gs = 0; gs < scene.gstates; gs++)
                    {
                        ypca.sgvar[gs] += scene.gsvars[gs];
                        ypca.ssgvar[gs] += scene.gsvars[gs] * scene.gsvars[gs];
                    }
                }
                else
                {
                    // if excludeExtinctPSTallie is set then the PSTs may contain partial year results & must be excluded
                    // the IST and SVs are always included
                    for (int gs = 0; gs < scene.gstates; gs++)
                    {
                        if (scene.gsfuncs[gs].Label.StartsWith("SV"))
                        {
                            ypca.sgvar[gs] += scene.gsvars[gs];
                            ypca.ssgvar[gs] += scene.gsvars[gs] * scene.gsvars[gs];
                        }
                    }
                }

                if (mN == 0)
                {
                    yrcensus[cyr] = ypca;
                    return true;
                }
                
                double nr = mN;
                ypca.snn += nr;
                ypca.ssnn += nr * nr;
                if (mextinct)
                {
                    yrcensus[cyr] = ypca;
                    return true;
                }
                ypca.sn += nr;
                ypca.ssn += nr * nr;
                
                yrcensus[cyr] = ypca;
            }
            catch
            {
                // descriptive error message
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in MetaPopulation.pgv";
                return false;
            }
            return true;
        }

        public bool fillPopVars()
        {
            // By default, fillPopVars refreshes het and hom through gvLite before copying them
            // into vars.
            return fillPopVars(true);
        }

        /// <summary>
        /// Must run before gv each census, since it calls counts and isextinct, whose cached mN and
        /// mextinct gv then reads. With scene.noFun set, it stops after the sums and the extinction
        /// flag.
        /// </summary>
        public bool fillPopVars(bool doGVLite)
        {
            try
            {
                int a;
                int ba;

                counts();
                metak = 0;
                // psvars and metak sum over every population in scene.pops, with no excludeLastPop
                // check.
                for (int ps = 0; ps < scene.pstates; ps++) scene.psvars[ps] = 0.0;
                foreach (Population p in scene.pops)
                {
                    metak += p.k1;
                    for (int ps = 0; ps < scene.pstates; ps++) scene.psvars[ps] += p.psstates[ps];
                }

                if (scene.noFun)
                {
                    isextinct();
                    return true;
                }

                if (doGVLite) gvLite();

                scene.vars[13] = mN;
                scene.vars[5] = nf[fba];
                // For example, with nf[0]=10, nm[0]=12, nf[1]=8, nm[1]=7 and fba = mba = 3, ba is
                // 37. nm[0] is skipped for hermaphroditic systems, but nm[1] is still added
                // whenever mba > 1.
                ba = 0;
                ba += nf[0];
                if (scene.mp != MateSystem.Hermaphroditic) ba += nm[0];
                if (fba > 1) ba += nf[1];
                if (mba > 1) ba += nm[1];

                scene.vars[9] = ba;
                if (scene.mp != MateSystem.Hermaphroditic)
                {
                    scene.vars[12] = nm[mba];
                }
                else
                {
                    scene.vars[12] = 0;
                }
                scene.vars[15] = 0;

                // Continuing the example, with nf[3]=20, nm[3]=15 and mN=100, vars[20] becomes 100
                // - 37 - 20 - 15 = 28; the nm[mba] term is left out for hermaphroditic systems.
                a = mN - (ba + nf[fba]);
                if (scene.mp != MateSystem.Hermaphroditic)
                {
                    a -= nm[mba];
                }
                scene.vars[20] = a;
                if (scene.mp != MateSystem.Hermaphroditic)
                {
                    scene.vars[22] = mNmales;
                }
                else
                {
                    scene.vars[22] = 0;
                }
                scene.vars[23] = mNfemales;
                // het and hom come from gvLite just above, or keep their previous values when
                // doGVLite is false.
                scene.vars[6] = het;
                scene.vars[8] = hom;
                scene.vars[10] = metak;
                for (int cat = 0; cat < scene.ncats; cat++)
                    scene.vars[26 + cat] = scene.nYears + 100;     // exclude no matings unless one occurs

                //						Vortex v10 specVars tally the population sums/averages
                int pairs, broods, progeny, immigrants, emigrants, harvested, supplemented, truncated;
                pairs = broods = progeny = immigrants = emigrants = harvested = supplemented = truncated = 0;
                // Per-population counters are summed over every population, with no exclusion,
                // into specvars slots 6–8 and 10–14; slot 9 is not written here.
                foreach (Population p in scene.pops)
                {
                    pairs += p.npairs;
                    broods += p.nbroods;
                    progeny += p.nprogeny;
                    immigrants += p.nimmigrants;
                    emigrants += p.nemigrants;
                    harvested += p.nharvested;
                    supplemented += p.nsupplemented;
                    truncated += p.ntruncated;
                }
                scene.specvars[6] = pairs; scene.specvars[7] = broods;
                scene.specvars[8] = progeny; scene.specvars[10] = emigrants;
                scene.specvars[11] = immigrants; scene.specvars[12] = harvested;
                scene.specvars[13] = supplemented; scene.specvars[14] = truncated;

                // Each individual-state list is cleared and refilled from every living animal,
                // including animals of an excluded last population.
                if (scene.ilistflag && !scene.popbase)
                {
                    for (int i = 0; i < scene.istates; i++)
                    {
                        scene.isHvars[i].Clear();
                        foreach (Animal anx in scene.anims)
                        {
                            if (anx.alive)
                                scene.isHvars[i].Add(anx.isstates[i]);
                        }
                    }
                }

                // For each individual state, this writes seven slots starting at 16 + nPops: the
                // sum, the sum divided by mN, the maximum, the minimum, and three zeros. For
                // example, nPops 3 with two states fills slots 19–25 and 26–32.
                if (scene.isflag && scene.istates > 0 && !scene.popbase)
                {
                    double[] isstate = new double[scene.istates];
                    double[] ist2ndx = new double[scene.istates];
                    double[] ist2ndn = new double[scene.istates];
                    // first lets the first living animal set both the max and min, so these do not
                    // start from 0.
                    bool first = true;
                    foreach (Animal anx in scene.anims)
                    {
                        if (anx.alive)
                        {
                            for (int s = 0; s < scene.istates; s++)
                            {
                                double isst = anx.isstates[s];
                                isstate[s] += isst;
                                if (first)
                                    ist2ndn[s] = ist2ndx[s] = isst;
                                else
                                {
                                    if (isst > ist2ndx[s]) ist2ndx[s] = isst;
                                    if (isst < ist2ndn[s]) ist2ndn[s] = isst;
                                }
                            }
                            first = false;
                        }
                    }
                    int idx = 16 + nPops;
                    for (int s = 0; s < scene.istates; s++)
                    {
                        scene.specvars[idx++] = isstate[s];
                        scene.specvars[idx++] = isstate[s] / mN;
                        scene.specvars[idx++] = ist2ndx[s];
                        scene.specvars[idx++] = ist2ndn[s];
                        scene.specvars[idx++] = 0;
                        scene.specvars[idx++] = 0;
                        scene.specvars[idx++] = 0;
                    }
                }

                // Extinction is decided from the totals counts just cached.
                isextinct();
                scene.specvars[1] = mextinct ? 1 : 0;

                // Population-based scenarios return here, before the genetic distribution is
                // filled.
                if (scene.popbase) { return true; }
                if (scene.gdistflag)
                    scene.fillGDist();
            }
            catch
            {
                // descriptive error message
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in MetaPopulation.fillPopVars";
                return false;
            }
            return true;
        }
    }
}
