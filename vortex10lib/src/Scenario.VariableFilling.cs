/*
 * Fills and resets the numeric tables that a scenario's state functions read: vars, specvars, the
 * individual, population and global state arrays, and their history lists. fill0SCvars sizes every
 * table from the state, population, category and locus counts and evaluates each global and
 * population state's initial expression. The other fill methods index into the arrays it creates,
 * so it must run first. fillSCvars refreshes run, year, census and population sizes and the two
 * environmental correlations, and fillGV and fillGDist add genetic summaries. fill0IndVars and
 * resetDefaultVars put slots back to their defaults, where a default of -1 means keep the computed
 * value; two static helpers write and read text files as lists of lines.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Windows.Forms;
using C1.Win.C1Chart;

namespace vortex10lib
{
    public partial class Scenario
    {
        #region public methods
        /// <summary>
        /// When noFun is set, only population counts are recomputed and the current evpopcorr, kept
        /// in [0,1], is copied to every population. Otherwise run, year, system type, census and
        /// population sizes are written into vars and specvars, and both correlations are
        /// re-evaluated from their functions.
        /// </summary>
        public void fillSCvars()
        {
            if (noFun)
            {
                for (int ij = 0; ij < nPops; ij++)
                {
                    pops[ij].counts();

                    // Keeps the value in [0,1] before a population receives it; e.g. -0.2 becomes
                    // 0 and 1.3 becomes 1.
                    if (evpopcorr < 0) evpopcorr = 0;
                    if (evpopcorr > 1) evpopcorr = 1;
                    pops[ij].evpopcorr = evpopcorr;
                }
            }
            else
            {
                // run is zero-based, so the first run is exposed as 1.
                vars[17] = this.run + 1; //run
                vars[24] = year; //curYear
                vars[1] = (ST == true) ? 1 : 0; //systype

                #region specvars
                specvars[0] = scIndex + 1;
                specvars[15] = ctCensus;
                // Population sizes fill specvars[16] onward, one slot per population, matching the
                // layout fill0SCvars allocates.
                for (int sic = 0; sic < nPops; sic++)
                {
                    specvars[16 + sic] = pops[sic].N;
                }
                // Evaluated once per call and shared, so every population gets the same
                // correlation.
                evpopcorr = GetObjVal(evpopcorrfunc);
                if (evpopcorr < 0) evpopcorr = 0;
                if (evpopcorr > 1) evpopcorr = 1;
                for (int ij = 0; ij < nPops; ij++)
                    pops[ij].evpopcorr = evpopcorr;

                // Unlike evpopcorr, this correlation may be negative, so its range is [-1,1]; e.g.
                // -1.5 becomes -1.
                EVldcorr = GetObjVal(EVldcorrfunc);
                if (EVldcorr < -1) EVldcorr = -1;
                if (EVldcorr > 1) EVldcorr = 1;
                for (int ij = 0; ij < nPops; ij++)
                    pops[ij].evldcorr = EVldcorr;
                #endregion
            }
        }

        /// <summary>
        /// Does nothing when genetics are off or popbase is set; with more than one population, the
        /// metapopulation summary and the distance matrix are also computed.
        /// </summary>
        public void fillGV()
        {//genetics
            if (!genflag) return;
            if (popbase) return;
            foreach (Population p in pops)
            {
                p.gvLite();
            }
            if (nPops > 1)
            {
                metapop.gvLite();
                fillGDist();
            }
        }

        /// <summary>
        /// Stores each row of the nPops by nPops matrix from gdisty in psHvars after the pstates
        /// history lists. It replaces the row lists rather than appending, so only the latest
        /// matrix is kept. It needs psHvars sized pstates + nPops, which fill0SCvars provides when
        /// gdistflag is set.
        /// </summary>
        public void fillGDist()
        {
            if (!gdistflag) return;
            if (popbase) return;
            double[,] G = gdisty();
            for (int j = 0; j < nPops; j++)
            {
                psHvars[pstates + j] = new List<double>();
                for (int k = 0; k < nPops; k++)
                {
                    psHvars[pstates + j].Add(G[j, k]);
                }
            }
        }

        /// <summary>
        /// Sizes and initialises every variable table for a run and evaluates initial state values.
        /// Any exception is swallowed and reported only through vpj.v10Error.
        /// </summary>
        public void fill0SCvars()
        {//sets vars
            try
            {
                gsvars = new double[gstates];
                psvars = new double[pstates];
                ppsvars = new double[pstates, nPops];
                foreach (Population p in pops)
                {
                    p.psstates = new double[pstates];
                }
                // With mkpflag, isvars gets nPops + 1 extra slots after the istates ones.
                if (!mkpflag)
                    isvars = new double[istates];
                else isvars = new double[istates + nPops + 1];

                if (ghistflag)
                {
                    gsHvars = new List<List<double>>();

                    for (int i = 0; i < gstates; i++)
                    {
                        List<double> s = new List<double>();
                        gsHvars.Add(s);
                    }
                }
                else
                    gsHvars = null;
                // psHvars holds both population-state history and the genetic distance rows, so it
                // is built when either is enabled.
                if (phistflag || gdistflag)
                {
                    psHvars = new List<List<double>>();
                    for (int i = 0; i < pstates; i++)
                    {
                        List<double> s = new List<double>();
                        psHvars.Add(s);
                    }
                    if (phistflag)
                    {
                        foreach (Population p in pops)
                        {
                            p.psHist = new List<List<double>>();
                            for (int i = 0; i < pstates; i++)
                            {
                                List<double> s = new List<double>();
                                p.psHist.Add(s);
                            }
                        }
                    }
                    else
                    {
                        foreach (Population p in pops)
                        {
                            p.psHist = null;
                        }
                    }
                    // The extra nPops lists sit at indices pstates to pstates + nPops - 1, the
                    // slots fillGDist overwrites.
                    if (gdistflag)
                    {
                        if (psHvars == null) psHvars = new List<List<double>>();
                        for (int i = 0; i < nPops; i++)
                        {
                            List<double> s = new List<double>();
                            psHvars.Add(s);
                        }
                    }
                }
                else
                    psHvars = null;
                if (ihistflag || ilistflag)
                {
                    isHvars = new List<List<double>>();
                    for (int i = 0; i < istates; i++)
                    {
                        List<double> s = new List<double>();
                        isHvars.Add(s);
                    }
                }
                else
                    isHvars = null;
                // The specvars layout is 16 scalar slots, then one per population, seven per
                // individual state, two per locus, and finally fst and db. E.g. nPops = 2, istates
                // = 3 and nnloci = 4 give spct = 39 and 49 slots, with locus pairs from 39, fst at
                // 47 and db at 48.
                spct = 16 + nPops; spct += 7 * istates;
                // The first 26 vars slots are fixed; one more per category follows.
                vars = new double[26 + ncats];
                specvars = new double[spct + nnloci * 2 + 2];

                vars[17] = this.run + 1; //run
                vars[24] = 1; //curYear
                vars[0] = fba; //fbapo
                vars[2] = 1; //fbashpo
                vars[7] = 0; //mothpo
                vars[11] = 0; //momipo
                vars[14] = 1;
                vars[16] = -1; //dampo
                vars[18] = 0; //sexpo
                vars[21] = 0;
                vars[25] = 1;
                vars[1] = (ST == true) ? 1 : 0; //systype
                vars[3] = 0;
                vars[4] = 0;
                vars[19] = 1;

                for (int jk = 0; jk < istates; jk++)
                    isvars[jk] = 0;

                vars[13] = 100;
                vars[5] = 50;
                vars[9] = 50;
                vars[10] = 100; //capacity base for harvests
                vars[12] = 50; //density dep constant on M
                vars[15] = 1;  //!!should be curr pop index, but Vortex doesn't do this
                vars[20] = 50; //capacity base for RI
                vars[22] = 50; //capacity base for FM1
                vars[23] = 50; //capacity base for FM2
                vars[6] = 100;
                vars[8] = 0;
                // Each category slot starts at nYears + 100, a value larger than nYears.
                for (int i = 26; i < 26 + ncats; i++)
                {
                    this.vars[i] = nYears + 100;
                }

                #region specvars
                specvars[0] = scIndex + 1;
                specvars[1] = 0;
                specvars[2] = 0;
                specvars[3] = 0;
                specvars[4] = 0;
                specvars[5] = 1;
                specvars[6] = 0;
                specvars[7] = 0;
                specvars[8] = 0;
                specvars[9] = 0;
                specvars[10] = 0;
                specvars[11] = 0;
                specvars[12] = 0;
                specvars[13] = 0;
                specvars[14] = 0;
                specvars[15] = 0;
                // Sums the initial sizes N0, skipping the last population when excludeLastPop is
                // set; e.g. N0 of 50, 30 and 20 with the flag gives 80. The sum replaces the 100
                // set earlier in vars[13].
                int minN = 0;
                for (int j = 0; j < nPops; j++)
                {
                    if ((!excludeLastPop) || (j < nPops - 1))
                        minN += pops[j].N0;
                    specvars[16 + j] = 100;
                }
                vars[13] = minN;
                int cpt = 16 + nPops + 0;
                // Seven slots per individual state, in the order named in the trailing comments.
                for (int cat = 0; cat < istates; cat++)
                {
                    specvars[cpt++] = 100; //finit
                    specvars[cpt++] = 1;   //fanx
                    specvars[cpt++] = 1;   //fanxb
                    specvars[cpt++] = 0;   //femmort
                    specvars[cpt++] = 0;   //harv mort xx
                    specvars[cpt++] = 0;   //harv remove
                    specvars[cpt++] = 0;   //evcorr
                }
                int gs = 16 + nPops + 7 * istates;
                for (int row = 0; row < nnloci; row++)
                {
                    specvars[gs++] = 0; //theta
                    specvars[gs++] = 1; //a/r
                }
                specvars[gs++] = 0; //fst
                specvars[gs++] = 1; //db
                #endregion
                // -1 means no default: every other entry overrides the value computed above, so a
                // default array longer than its target throws into the catch below.
                for (int i = 0; i < varsDefault.Length; i++)
                {
                    if (varsDefault[i] != -1)
                    {
                        this.vars[i] = varsDefault[i];
                    }
                }
                for (int i = 0; i < specvarsDefault.Length; i++)
                {
                    if (specvarsDefault[i] != -1)
                    {
                        this.specvars[i] = specvarsDefault[i];
                    }
                }
                for (int i = 0; i < isvarsDefault.Length; i++)
                {
                    if (isvarsDefault[i] != -1)
                    {
                        this.isvars[i] = isvarsDefault[i];
                    }
                }
                for (int i = 0; i < psvarsDefault.Length; i++)
                {
                    if (psvarsDefault[i] != -1)
                    {
                        this.psvars[i] = psvarsDefault[i];
                    }
                }
                for (int i = 0; i < gsvarsDefault.Length; i++)
                {
                    if (gsvarsDefault[i] != -1)
                    {
                        this.gsvars[i] = gsvarsDefault[i];
                    }
                }

                // Global states are evaluated in index order. When vpj.extGVars has a non-null
                // entry for a state, that value replaces the state's initial expression before
                // evaluation. The result is also the first history entry.
                for (int i = 0; i < gstates; i++)
                {
                    if (vpj.extGVars.Count > i && vpj.extGVars[i] != null)
                    {
                        gsfuncs[i].InitState = translateObject(vpj.extGVars[i]);

                    }
                    gsvars[i] = GetObjVal(gsfuncs[i].InitState);
                    if (ghistflag) gsHvars[i].Add(gsvars[i]);
                }
                // The outer loop runs over states and the inner one over populations, so state j
                // is evaluated for every population before state j + 1. Before each evaluation,
                // vars[13] gets the current population's N0 unless a default fixes it, and
                // vars[15] gets its one-based index.
                for (int j = 0; j < pstates; j++)
                {
                    foreach (Population p in pops)
                    {
                        if (varsDefault[13] == -1)
                            vars[13] = p.N0; //at init


                        vars[15] = p.popIndx + 1;
                        // psvars is shared across populations and still holds the previous
                        // population's values, so this population's earlier states are copied back
                        // before state j is evaluated. With one population it already holds them.
                        if (nPops > 1)
                        {
                            for (int k = 0; k < j; k++)
                            {
                                psvars[k] = p.psstates[k];
                            }
                        }
                        // The result goes to the population's own psstates and, when enabled, to
                        // the per-population table and its history list.
                        psvars[j] = GetObjVal(p.psfuncs[j].InitState);
                        p.psstates[j] = psvars[j];
                        if (plistflag) ppsvars[j, p.popIndx] = psvars[j];
                        if (phistflag) p.psHist[j].Add(psvars[j]);
                    }
                }
            }
            catch
            {
                // Only the first error message is kept; a later failure does not overwrite an
                // earlier one.
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in fill0SCvars";
            }
        }

        /// <summary>
        /// Re-applies the defaults that are not -1 for individual, population and global state
        /// values. Population defaults are also copied into every population's psstates and, with
        /// plistflag, into ppsvars. Returns true whenever it completes.
        /// </summary>
        public bool resetDefaultVars()
        {
            for (int i = 0; i < isvarsDefault.Length; i++)
            {
                if (isvarsDefault[i] != -1)
                {
                    this.isvars[i] = isvarsDefault[i];
                }
            }
            for (int i = 0; i < psvarsDefault.Length; i++)
            {
                if (psvarsDefault[i] != -1)
                {
                    this.psvars[i] = psvarsDefault[i];
                    foreach (Population p in pops)
                    {
                        p.psstates[i] = psvars[i];
                        if (plistflag) ppsvars[i, p.popIndx] = psvars[i];
                    }
                }
            }
            for (int i = 0; i < gsvarsDefault.Length; i++)
            {
                if (gsvarsDefault[i] != -1)
                {
                    this.gsvars[i] = gsvarsDefault[i];
                }
            }
            return true;
        }

        /// <summary>
        /// Resets individual values, then sets vars[0] to aig and vars[18] to 1 for Male and 0
        /// otherwise. These two override any varsDefault entries the reset applied. Returns false
        /// if the reset failed.
        /// </summary>
        public bool fill0IndVars(Sex sx, int aig)
        {
            if (!fill0IndVars()) return false;
            vars[0] = aig;
            if (sx == Sex.Male) vars[18] = 1;
            else vars[18] = 0;
            return true;
        }

        /// <summary>
        /// Resets the per-individual slots of vars, isvars and specvars: each slot gets a fixed
        /// start value, then its default entry unless that is -1. Some start values differ from
        /// fill0SCvars, e.g. vars[21] is 1 and vars[25] is 2 here versus 0 and 1 there. If anything
        /// throws, it records an error and returns false.
        /// </summary>
        public bool fill0IndVars()
        {
            try
            {
                vars[0] = fba;
                vars[2] = 1;
                vars[7] = 0;
                vars[11] = 0;
                vars[14] = 1;
                vars[16] = -1;
                vars[18] = 0;
                vars[21] = 1;
                vars[25] = 2;
                vars[4] = 0;
                if (varsDefault[0] != -1)
                {
                    vars[0] = varsDefault[0]; //idpo, fbapo
                }
                if (varsDefault[2] != -1)
                {
                    vars[2] = varsDefault[2]; //fbashpo
                }
                if (varsDefault[7] != -1)
                {
                    vars[7] = varsDefault[7]; //mothpo
                }
                if (varsDefault[11] != -1)
                {
                    vars[11] = varsDefault[11]; //momipo
                }
                if (varsDefault[14] != -1)
                {
                    vars[14] = varsDefault[14];
                }
                if (varsDefault[16] != -1)
                {
                    vars[16] = varsDefault[16]; //dampo
                }
                if (varsDefault[18] != -1)
                {
                    vars[18] = varsDefault[18]; //sexpo
                }
                if (varsDefault[21] != -1)
                {
                    vars[21] = varsDefault[21];
                }
                if (varsDefault[25] != -1)
                {
                    vars[25] = varsDefault[25];
                }
                if (varsDefault[4] != -1)
                {
                    vars[4] = varsDefault[4];
                }
                // Every individual state starts at 0 unless it has a default; this reads
                // isvarsDefault at indices 0 to istates - 1.
                for (int i = 0; i < istates; i++)
                {
                    isvars[i] = 0;
                    if (isvarsDefault[i] != -1)
                    {
                        isvars[i] = isvarsDefault[i]; //curAge:SX IC functions
                    }
                }
                specvars[0] = scIndex + 1;
                specvars[2] = 0;
                specvars[3] = 0;
                specvars[4] = 0;
                if (specvarsDefault[2] != -1)
                {
                    specvars[2] = specvarsDefault[2];
                }
                if (specvarsDefault[3] != -1)
                {
                    specvars[3] = specvarsDefault[3];
                }
                if (specvarsDefault[4] != -1)
                {
                    specvars[4] = specvarsDefault[4];
                }

                for (int cat = 0; cat < istates; cat++)
                {
                    // Points at the 5th slot of this state's 7-slot block, which starts at
                    // 16 + nPops + 7*cat; the three slots reset here hold the sire's, the dam's and
                    // the other-ID animal's state, as Animal.fillIndivVars fills them.
                    int i = 20 + nPops + 7 * cat;
                    specvars[i] = 0;
                    if (specvarsDefault[i] != -1)
                    {
                        specvars[i] = specvarsDefault[i];
                    }
                    specvars[++i] = 0;
                    if (specvarsDefault[i] != -1)
                    {
                        specvars[i] = specvarsDefault[i];
                    }
                    specvars[++i] = 0;
                    if (specvarsDefault[i] != -1)
                    {
                        specvars[i] = specvarsDefault[i];
                    }
                }

                // Genetic slots start after the individual-state blocks, at the same offset
                // fill0SCvars uses. The start values here are theta 1, a/r 2, and fst and db 1.
                int gs = 16 + nPops + 7 * istates;
                for (int row = 0; row < nnloci; row++)
                {
                    specvars[gs] = 1; //theta
                    if (specvarsDefault[gs] != -1)
                    {
                        specvars[gs] = specvarsDefault[gs];
                    }
                    gs++;
                    specvars[gs] = 2; //a/r
                    if (specvarsDefault[gs] != -1)
                    {
                        specvars[gs] = specvarsDefault[gs];
                    }
                    gs++;
                }
                specvars[gs] = 1; //fst
                if (specvarsDefault[gs] != -1)
                {
                    specvars[gs] = specvarsDefault[gs];
                }
                gs++;
                specvars[gs] = 1; //db
                if (specvarsDefault[gs] != -1)
                {
                    specvars[gs] = specvarsDefault[gs];
                }
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in sc.fill0IndVars";
                return false;
            }
            return true;
        }
        #endregion
        #region private fields
        #endregion
        #region custom functions
        /// <summary>
        /// Writes each string as one line, creating or overwriting the file, and returns false
        /// instead of throwing when any step fails.
        /// </summary>
        public static bool WriteListToFile(string fileName, List<string> list)
        {
            try
            {
                StreamWriter sw = new StreamWriter(fileName);
                for (int i = 0; i < list.Count; i++)
                {
                    sw.WriteLine(list[i]);
                }
                sw.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads without trimming.
        /// </summary>
        public static List<string> ReadFileToList(string fileName)
        {
            return ReadFileToList(fileName, false);
        }

        /// <summary>
        /// Returns null when the file does not exist. Otherwise it returns one entry per line in
        /// file order, each trimmed of surrounding whitespace when trim is true; an empty file
        /// gives an empty list.
        /// </summary>
        public static List<string> ReadFileToList(string fileName, bool trim)
        {
            if (!File.Exists(fileName))
                return null;
            string newLine = "";
            List<string> list = new List<string>();
            using (StreamReader fs = new StreamReader(fileName))
            {
                // ReadLine returns null at the end of the file, which ends the loop without adding
                // an entry.
                while (newLine != null)
                {
                    newLine = fs.ReadLine();
                    if (newLine != null)
                    {
                        if (trim) list.Add(newLine.Trim());
                        else list.Add(newLine);
                    }
                }
                fs.Close();
            }
            return list;
        }

        #endregion
    }
}
