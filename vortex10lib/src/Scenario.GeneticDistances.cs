/*
 * Writes a scenario's per-iteration output files and computes genetic distance tallies between
 * populations. Similarities between populations come either from allele-frequency products (gdist,
 * gdisty, FreqToJxy) or from mean pairwise kinship (MKdist, and gdisty when mkdistflag is set).
 * They are gathered into population-by-population matrices and turned into Nei identity and
 * distance, Gst-style differentiation and whole-metapopulation values. gdist and MKdist add each
 * iteration's values to running sums, squares and counts held in scenario fields, while gdisty
 * returns a new matrix. The report methods write through scenario-owned writers, which closeFiles
 * closes, or through files they open themselves. Most methods catch any exception, record a
 * message in vpj.v10Error only while it still reads "OK", and signal failure through their return
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using MMMCore;


namespace vortex10lib
{
	public partial class Scenario
	{
        /// <summary>
        /// Rebuilds rTEs from the .run file and appends one integer per population list for each
        /// data line. Returns false if the file cannot be opened or a field fails to parse or
        /// index, and true otherwise.
        /// </summary>
        public bool readTERunfiles()
        {
            // read in the .run file written out in a run and re-initialize the TE counters
            // List is: rTEs[0] for metapopulation, rTE[1..n] for each pop
            // Contents are Bottleneck TEs, n CC TE's
            rTEs = new List<List<int>>();
            string astr;
            string[] s;

            for (int i = 0; i < nPops; i++)
            {
                rTEs.Add(new List<int>());
            } // for i

            // A single-population scenario gets no extra list, so rTEs.Count is nPops there and
            // nPops + 1 otherwise.
            if (nPops > 1)
            {
                rTEs.Add(new List<int>());
            }

            try
            {
                // Builds the base name the same way writeout does when it is given no name, so the
                // reader looks for the file that was written during the run.
                if ((outfile == null) || (outfile.Length == 0))
                {
                    outfile = vpj.outpath + vpj.name + "_" + name;
                }

                using (StreamReader tr = new StreamReader(outfile + ".run"))
                {
                    // The first three lines are headers and are discarded before the data lines
                    // are read.
                    astr = tr.ReadLine();
                    astr = tr.ReadLine();
                    astr = tr.ReadLine();
                    while ((astr = tr.ReadLine()) != null)
                    {
                        s = astr.Split(';');
                        // Fields come in groups per population, each five wide (two in popbase
                        // models), and the counter is taken from the group's first field after the
                        // leading column. With tei = 5, fields 1, 6 and 11 go to rTEs[0], rTEs[1]
                        // and rTEs[2].
                        int tei = 5;
                        if (popbase) tei = 2;
                        for (int i = 1, j = 0; i < s.Length; i += tei, j++)
                        {
                            // A blank field is stored as zero so every list still gets one entry
                            // per line; a non-numeric field throws, and the method then returns
                            // false.
                            if (s[i].Trim() == "") rTEs[j].Add(0);
                            else rTEs[j].Add(Convert.ToInt32(s[i]));
                        } // for i
                    } // while
                    tr.Close();
                }
            }
            catch
            {
                return false;
            }

            return true;
        } // readTERunfiles()


        /// <summary>
        /// Closes and disposes the writers the scenario uses for its output in a fixed order, and
        /// stops early for some run kinds. Any exception records an error and returns false.
        /// </summary>
        public bool closeFiles()
        {
            // if no output, don't close the file
            if (((ST || isSTbase) && (!STAllOutput))) return true;
            try
            {
                // PSWriter is indexed by output population state variable, so each population
                // holds outPSvars writers to close.
                for (int i = 0; i < outPSvars; i++)
                {
                    foreach (Population p in pops)
                    {
                        p.PSWriter[i].Close();
                        p.PSWriter[i].Dispose();
                    }
                } // for i
                for (int i = 0; i < outGSvars; i++)
                {
                    GSWriter[i].Close();
                    GSWriter[i].Dispose();
                }
                // pedWriter is closed only when fullAnimList is positive.
                if (fullAnimList > 0)
                {
                    pedWriter.Close();
                    pedWriter.Dispose();
                }
                // For isAM scenarios whose name lacks "choice", the method returns here, so
                // runWriter and the later writers are not closed; every other isAM scenario stops
                // right after runWriter.
                if (isAM && (!name.Contains("choice"))) return true;

                runWriter.Close();
                runWriter.Dispose();
                if (isAM) return true;

                // YrWriter, NWriter and HWriter are each closed only under the flag that governs
                // their output. HWriter is skipped for popbase models, and the metapopulation
                // writers are touched only when there is more than one population.
                if (censusRuns > 0)
                {
                    YrWriter.Close();
                    YrWriter.Dispose();
                }

                if (outNFlag)
                {
                    foreach (Population p in pops)
                    {
                        p.NWriter.Close();
                        p.NWriter.Dispose();
                    }
                    if (nPops > 1)
                    {
                        metapop.NWriter.Close();
                        metapop.NWriter.Dispose();
                    }
                } // if outNFlag

                if (outHFlag && (!popbase))
                {
                    foreach (Population p in pops)
                    {
                        p.HWriter.Close();
                        p.HWriter.Dispose();
                    }
                    if (nPops > 1)
                    {
                        metapop.HWriter.Close();
                        metapop.HWriter.Dispose();
                    }
                } // if outHFlag
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in closeFiles";
                return false;
            }

            return true;
        } // closeFiles()


        /// <summary>
        /// Writes the current value of each output global state variable to that variable's own
        /// writer, with four decimals. y == 0 starts a new line with no separator, and later years
        /// append "; value", so years become columns. For example, 1.5 then 2 give the line
        /// "1.5000; 2.0000".
        /// </summary>
        public bool GSreport(int y)
        {
            try
            {
                for (int i = 0; i < outGSvars; i++)
                {
                    if (y == 0)
                    {
                        GSWriter[i].WriteLine();
                        GSWriter[i].Write(gsvars[i].ToString("0.0000"));
                    }
                    else GSWriter[i].Write("; " + gsvars[i].ToString("0.0000"));
                }  // for i gsfunc output i
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in GSreport";
                return false;
            }

            return true;
        } // GSreport()


        /// <summary>
        /// Appends the live animals at the end of the current iteration to animFileName, after a
        /// blank line, an "$Iteration n" marker and a header row. The header holds the individual
        /// state labels padded to eight characters, mtDNA, then a maternal and paternal column per
        /// neutral locus (a1m; a1p; a2m; ...). Rows come from Animal.animalput, so the header has
        /// to match what that method writes.
        /// </summary>
        bool animreport()
        {
            // this report is for output of final animals when fullAnimList is true.
            try
            {
                // run is zero-based, so the marker numbers iterations from 1.
                int j = run + 1;
                using (StreamWriter animout = new StreamWriter(animFileName, true))
                {
                    animout.WriteLine();
                    animout.WriteLine("$Iteration " + j.ToString());
                    animout.Write("     ID;  Pop;Sex; Alive; Age;  DamID; SireID;   F;  ");
                    for (int i = 0; i < istates; i++)
                    {
                        animout.Write(isfuncs[i].Label.PadRight(8));
                        animout.Write(";");
                    }
                    animout.Write(" mtDNA");
                    for (int i = 0; i < nnloci; i++)
                    {
                        animout.Write(";  a" + (i + 1).ToString() + "m;  a" + (i + 1).ToString() + "p");
                    }
                    animout.WriteLine();

                    // write out the animals ...
                    foreach (Animal an in anims)
                    {
                        if (an.alive) an.animalput(animout);
                    }
                    animout.Close();
                }
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in animreport";
                return false;
            }

            return true;
        } // animreport()


        /// <summary>
        /// Writes the end-of-iteration section to the shared pedWriter. For full models it writes
        /// every animal in anims through animalput. For popbase models it writes, for each
        /// population, a male row and a female row of counts for ages 0 through maxage. Errors are
        /// recorded but not returned.
        /// </summary>
        void finalanimput()
        {
            // this report is for output of requested animal results.
            try
            {
                // only output final animal list. This might be backwards animal list, if fullAnimList negative.
                if (!popbase) foreach (Animal an in anims) an.animalput(pedWriter);
                else
                {
                    // popbase case
                    for (int i = 0; i < nPops; i++)
                    {
                        pops[i].counts();
                        // Rows start with the one-based population number, for example "1; Males;
                        // 3; 5; ..." for ages 0, 1 and so on.
                        pedWriter.Write((i + 1).ToString() + "; Males");
                        for (int j = 0; j <= maxage; j++)
                        {
                            pedWriter.Write("; " + pops[i].nmm[j].ToString());
                        }
                        pedWriter.WriteLine();

                        pedWriter.Write((i + 1).ToString() + "; Females");
                        for (int j = 0; j <= maxage; j++)
                        {
                            pedWriter.Write("; " + pops[i].nff[j].ToString());
                        }
                        pedWriter.WriteLine();
                    } // for each pop i
                }

                int nextIter = run + 2;
                // Opens the next iteration's section only if another iteration follows and
                // fullAnimList exceeds the number done so far. With nRuns = 3 and fullAnimList =
                // 2: after run 0 the header "$Iteration 2" is written, and after run 1 nothing is,
                // because 2 > 2 fails.
                if ((run + 1 < nRuns) && (fullAnimList > run + 1))
                {
                    pedWriter.WriteLine();
                    pedWriter.WriteLine("$Iteration " + nextIter.ToString());
                }
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in finalanimput";
            }
        } // finalanimput()


        /// <summary>
        /// Writes one Genepop-style text file per iteration, named outfile_N.gp with N = run + 1,
        /// listing each live animal of each population with its genotype at every neutral locus.
        /// outfile must already hold the base name, as writeout sets it. Errors are recorded but
        /// not returned.
        /// </summary>
        void gpreport()
        {
            // write out a Genepop-toptap format file
            if (popbase) return;		// only for Full models
            try
            {
                // Generate a .gp file for each iteration
                int loci = 1;
                int firstLocus = 0;
                loci = nnloci;
                int ii = run + 1;
                using (StreamWriter output = new StreamWriter(outfile + "_" + ii.ToString() + ".gp", false))
                {
                    output.WriteLine(name + "  Iteration " + ii.ToString() + "    Pop; ID; Sex; Age, Genotypes");
                    // The second header line names the loci Loc1 through Loc<nnloci>, comma
                    // separated; firstLocus is fixed at 0 here, so every neutral locus is listed.
                    output.Write(" Loc" + (firstLocus + 1).ToString());
                    for (int i = firstLocus + 2; i <= loci; i++) output.Write(", Loc" + i.ToString());

                    for (int j = 0; j < nPops; j++)
                    {
                        output.WriteLine();
                        // Each population block begins with a "pop" line, which the Genepop layout
                        // uses to separate populations.
                        output.Write("pop");
                        foreach (Animal m in pops[j].anims)
                        {
                            if (m.alive)
                            {
                                int pa = j + 1;
                                string sexStr = "F";
                                if (m.sex == Sex.Male) sexStr = "M";
                                double imm = m.Inbreed;
                                output.WriteLine();
                                output.Write("P" + pa.ToString() + "; I" + m.ID.ToString() + "; " + sexStr + "; " + m.age.ToString() + ", ");
                                for (int i = 0; i < nnloci; i++)
                                {
                                    int mm = m.loci[i].mAllele + 1;
                                    int pp = m.loci[i].pAllele + 1;
                                    // Alleles are shifted to one-based numbers, zero-padded to
                                    // three digits and joined per locus, so allele indices 0 and
                                    // 11 print as "001012".
                                    output.Write(" " + mm.ToString().PadLeft(3, '0') + pp.ToString().PadLeft(3, '0'));
                                } // for locus i

                            } // if m.alive
                        } // foreach Animal m

                    } // for each pop j
                    output.Close();
                }
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in genepop output";
            }
        } // gpreport()


        /// <summary>
        /// Kinship counterpart of gdist. It averages getKinship over every pair of live animals
        /// within and between populations, visiting only j &lt;= i and pairing each animal with
        /// itself within its own population. It then adds this iteration's pairwise and
        /// whole-metapopulation measures to the MK* running sums, squares and counts. Returns false
        /// when the flag is off, when kinships were not calculated, or on an exception.
        /// </summary>
        bool MKdist()
        {
            // get the kinship-based GDist measure, following Melbourne & Hastings, Nature, 2008
            if (!mkdistflag) return false;
            if (!iflag)
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Attempt to calculate MK-based GDist matrices, but kinships were not calculated.";
                return false;
            }

            try
            {
                int i, j;
                double MKt2m = 0.0;
                int n = 0;
                double[,] MKgdp = new double[nPops, nPops];
                int[,] MKpn = new int[nPops, nPops];

                for (i = 0; i < nPops; i++)
                {
                    // A population is skipped when extinct unless includeExtinctGDTallies is set
                    // and it still has animals (Nn > 0). The same test guards every loop below, so
                    // a skipped population adds nothing to any sum.
                    if (pops[i].pextinct && (!includeExtinctGDTallies || pops[i].Nn == 0)) continue;
                    for (int u = 0; u < pops[i].anims.Count; u++)
                    {
                        Animal a = pops[i].anims[u];
                        if (!a.alive) continue;
                        for (j = 0; j <= i; j++)
                        {
                            if (pops[j].pextinct && (!includeExtinctGDTallies || pops[j].Nn == 0)) continue;
                            for (int v = 0; v < pops[j].anims.Count; v++)
                            {
                                Animal b = pops[j].anims[v];
                                if (!b.alive) continue;
                                double k = getKinship(a, b);
                                MKgdp[i, j] += k;
                                MKpn[i, j]++;
                                // Pairs between populations are counted twice in the overall mean,
                                // standing for both orderings, because only j <= i is visited. For
                                // populations of 2 and 3 animals that gives 4 + 9 within pairs
                                // plus 2 × 6 between, so n = 25 = 5².
                                if (i != j)
                                {
                                    MKt2m += (k * 2);
                                    n += 2;
                                }
                                else
                                {
                                    MKt2m += k;
                                    n++;
                                } // if / else
                            } // for v
                        } // for j
                    } // for u
                } // for i

                MKt2m /= n;
                // MKt, MKt2 and MKtn hold the sum, sum of squares and count of the overall mean
                // kinship across iterations, from which a mean and standard deviation can be
                // formed.
                MKt += MKt2m;
                MKt2 += (MKt2m * MKt2m);
                MKtn++;

                double MKh = 0.0;

                double MKt2mp = 0.0;
                double MKt2p = 0.0;
                double MKthp = 0.0;
                double MKp = 0.0;
                for (i = 0; i < nPops; i++)
                {
                    if (pops[i].pextinct && (!includeExtinctGDTallies || pops[i].Nn == 0)) continue;
                    MKp++;
                    for (j = 0; j <= i; j++)
                    {
                        if (pops[j].pextinct && (!includeExtinctGDTallies || pops[j].Nn == 0)) continue;
                        // Turns each pair sum into a mean kinship; a cell with no pairs stays 0.
                        if (MKpn[i, j] > 0) MKgdp[i, j] /= MKpn[i, j];

                        // MKb holds two measures. Its diagonal and upper triangle, indexed [j, i]
                        // with j <= i, get the mean kinship itself, and its lower triangle gets
                        // the pairwise differentiation value computed below.
                        MKb[j, i] += MKgdp[i, j];
                        MKb2[j, i] += (MKgdp[i, j] * MKgdp[i, j]);
                        MKbn[j, i]++;
                    } // for j
                    // The diagonal of MKgd tallies within-population diversity as 1 minus mean
                    // kinship, for example 1 − 0.25 = 0.75.
                    MKgd[i, i] += (1.0 - MKgdp[i, i]);
                    MKgd2[i, i] += (1.0 - MKgdp[i, i]) * (1.0 - MKgdp[i, i]);
                    MKgdn[i, i]++;
                    for (j = 0; j < i; j++)
                    {
                        if (pops[j].pextinct && (!includeExtinctGDTallies || pops[j].Nn == 0)) continue;
                        // Kinship analogue of Nei's identity: the between-population mean kinship
                        // divided by the geometric mean of the two within values, stored above the
                        // diagonal. Its negative log goes below the diagonal only when the
                        // identity is positive, so MKgdn[i, j] can count fewer iterations than
                        // MKgdn[j, i].
                        double ghk = MKgdp[i, j] / Math.Sqrt(MKgdp[i, i] * MKgdp[j, j]);
                        MKgd[j, i] += ghk;
                        MKgd2[j, i] += (ghk * ghk);
                        MKgdn[j, i]++;
                        if (ghk > 0)
                        {
                            ghk = -Math.Log(ghk);
                            MKgd[i, j] += ghk;
                            MKgd2[i, j] += (ghk * ghk);
                            MKgdn[i, j]++;
                        } // if ghk 

                        // ghk is the mean within kinship minus the between kinship, and ghk4 =
                        // (ghk/2) / (1 − mean within + ghk/2). With within values 0.3 and 0.2 and
                        // between 0.1: ghk = 0.15, ghk2 = 0.075, ghk3 = 0.75, ghk4 = 0.075 / 0.825
                        // ≈ 0.091.
                        ghk = 0.5 * (MKgdp[i, i] + MKgdp[j, j]) - MKgdp[i, j];
                        double ghk2 = 0.5 * ghk;
                        MKt2mp += (2.0 * ghk);
                        double ghk3 = 1.0 - (MKgdp[i, i] + MKgdp[j, j]) * 0.5;
                        double ghk4 = ghk2 / (ghk3 + ghk2);
                        MKb[i, j] += ghk4;
                        MKb2[i, j] += (ghk4 * ghk4);
                        MKbn[i, j]++;

                    } // for j
                    MKh += MKgdp[i, i];
                    // MKt2p and MKthp are the numerator and denominator of an Nn-weighted mean of
                    // within-population kinship, used for the weighted statistic.
                    MKt2p += (MKgdp[i, i] * pops[i].Nn);
                    MKthp += pops[i].Nn;
                } // for i


                if (MKp > 0)
                {
                    // Whole-metapopulation value: the summed pairwise differences, each already
                    // doubled for both orderings, are divided by the squared number of counted
                    // populations and set against the mean within kinship MKh.
                    MKt2mp /= (MKp * MKp);
                    MKh /= MKp;
                    double ghkm = MKt2mp / (1.0 - MKh + MKt2mp);
                    meanMKGst += ghkm;
                    sdMKGst += ghkm * ghkm;
                    nMKGst++;

                    MKt2p /= MKthp;
                    // The weighted form compares the size-weighted within kinship with the overall
                    // mean kinship MKt2m as (within − overall) / (1 − overall). nMKGst serves as
                    // the count for both the weighted and unweighted sums.
                    ghkm = (MKt2p - MKt2m) / (1.0 - MKt2m);
                    meanMKGstWt += ghkm;
                    sdMKGstWt += ghkm * ghkm;
                } // if MKp
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in MKdist()";
                return false;
            }

            return true;
        } // MKdist()



        /// <summary>
        /// For full models with several populations, builds J[i, j]: for each tallied locus, sum
        /// over alleles the product of the two populations' allele frequencies, then average over
        /// loci. From J it adds this iteration's Nei identity and distance, pairwise Gst-style
        /// values and whole-metapopulation Gst values to running sums with squares and counts. When
        /// mkdistflag is set it then calls MKdist, whose result does not change this method's
        /// return value.
        /// </summary>
        bool gdist()
        {
            // this calculates Whitlock-McCauley and hmst genetic distance measures from intial to current year (presumabaly equilibirum state)
            if (popbase) return false;
            if (nPops == 1) return false;
            try
            {


                int loci = 1;
                int firstLocus = 0;
                double freqip, freqkp;
                int i, j;
                double[,] freqipkp = new double[nPops, nPops];

                // Loci range: only locus 0 by default; otherwise all nnloci, or the first
                // tallyWhichLoci. tallyOtherLoci drops locus 0, and loci − firstLocus is the
                // divisor. For example, nnloci = 10, tallyWhichLoci = 0 and tallyOtherLoci set
                // give loci 1 to 9 and a divisor of 9.
                if (!tally1locus)
                {
                    loci = nnloci;
                    if (tallyWhichLoci > 0) loci = tallyWhichLoci;
                }

                if (tallyOtherLoci) firstLocus = 1;


                for (i = 0; i < nPops; i++)
                {
                    //add i's freqs over all alleles
                    if (pops[i].pextinct && (!includeExtinctGDTallies || pops[i].Nn == 0)) continue;
                    for (int l = firstLocus; l < loci; l++)
                    {
                        for (int a = 0; a < pops[i].freq[l].Count; a++)
                        {
                            freqip = pops[i].freq[l][a];
                            if (freqip == 0.0) continue;         // allele i does not exist in pop and cannot contribute to Jxy.
                            for (j = 0; j <= i; j++)
                            {
                                if (pops[j].pextinct && (!includeExtinctGDTallies || pops[j].Nn == 0)) continue;
                                // Allele a is looked up at the same index in population j, so
                                // every population's frequency list for a locus must be at least
                                // as long as population i's.
                                freqkp = pops[j].freq[l][a];
                                if (freqkp <= 0.0) continue;
                                freqipkp[i, j] += (freqip * freqkp);     // add (a_i * a_k) to Jxy.
                            } // for j
                        } // for a : allele a
                    } // for l : locus l
                    for (j = 0; j <= i; j++)
                    {
                        freqipkp[i, j] /= (loci - firstLocus);
                    }
                } // for i : population i

                // now calculate the whitlock-McCauley stuff
                double HS = 0;
                double DST = 0;
                double DST2 = 0;
                double HST = 0;
                double sg = 0;
                double ng = 0.0;
                for (i = 0; i < nPops; i++)
                {
                    if (pops[i].pextinct && (!includeExtinctGDTallies || pops[i].Nn == 0)) continue;
                    // The diagonal of gd tallies gene diversity 1 − J[i, i]; frequencies of 0.5
                    // and 0.5 at every locus give J = 0.5 and a diversity of 0.5.
                    double GSii = 1.0 - freqipkp[i, i];
                    gd[i, i] += GSii;
                    gd2[i, i] += GSii * GSii;
                    gdn[i, i]++;

                    ng++;
                    for (j = 0; j < i; j++)
                    {
                        if (pops[j].pextinct && (!includeExtinctGDTallies || pops[j].Nn == 0)) continue;
                        if (freqipkp[i, j] > 0.000001)
                        {
                            double GSij = freqipkp[i, j] / Math.Sqrt(freqipkp[i, i] * freqipkp[j, j]);
                            double GSji = -Math.Log(GSij);
                            gdn[i, j]++;
                            gd[i, j] += GSji;
                            gd2[i, j] += (GSji * GSji);
                            gd[j, i] += GSij;
                            gd2[j, i] += (GSij * GSij);
                        } // FR 993, 2012
                        gdn[j, i]++;

                        // HST related
                        double Gxy = (freqipkp[i, i] + freqipkp[j, j] + 2.0 * freqipkp[i, j]) * 0.25;
                        double Gst = (freqipkp[i, i] + freqipkp[j, j]) * 0.5 - freqipkp[i, j];
                        double GstOslash = Gst * 0.5 / (1.0 - Gxy);
                        gst[i, j] += GstOslash;
                        gst[j, i] += freqipkp[i, j];

                        gst2[i, j] += (GstOslash) * (GstOslash);
                        gst2[j, i] += (freqipkp[i, j]) * (freqipkp[i, j]);

                        // DST adds each pairwise difference twice, once per ordering, and is
                        // divided by ng² later.
                        DST += 2.0 * Gst;
                    } // j

                    gst[i, i] += freqipkp[i, i];
                    gst2[i, i] += (freqipkp[i, i] * freqipkp[i, i]);
                    HS += freqipkp[i, i];
                    sg += 1.0;
                    // HST and DST2 are the numerator and denominator of an Nn-weighted mean of
                    // J[i, i].
                    HST += pops[i].Nn * freqipkp[i, i];
                    DST2 += pops[i].Nn;

                } // for i

                // Whole-metapopulation values need at least two counted populations. Because &&
                // binds tighter than ||, the metapopulation test reads: not extinct, or (extinct
                // ones included and Nn > 0).
                if (sg > 1.0 && ng > 0.0)        // ng ensures no calc based on extinct populations
                {
                    if (!metapop.mextinct || includeExtinctGDTallies && metapop.Nn > 0)
                    {
                        double sT = 0.0;
                        // sT is the metapopulation's mean homozygosity over the same loci.
                        for (int l = firstLocus; l < loci; l++)
                        {
                            for (int a = 0; a < metapop.freq[l].Count; a++)
                            {
                                if (metapop.freq[l][a] == 0.0) continue;
                                sT += (metapop.freq[l][a] * metapop.freq[l][a]);
                            }
                        }
                        sT /= (loci - firstLocus);
                        HS /= sg;
                        DST /= ng * ng;
                        // Two populations with HS = 0.5 and one pair difference of 0.2 give DST =
                        // 0.4 / 4 = 0.1, and the value 0.1 / (0.5 + 0.1) ≈ 0.167. The weighted
                        // form below is (HST − sT) / (1 − sT), and nGst counts both forms.
                        double GstOslash1 = DST / (1.0 - HS + DST);
                        meanGst += GstOslash1;
                        sdGst += GstOslash1 * GstOslash1;
                        HST /= DST2;
                        GstOslash1 = (HST - sT) / (1.0 - sT);
                        meanGstWt += GstOslash1;
                        sdGstWt += GstOslash1 * GstOslash1;
                        nGst++;
                    }
                }
                if (mkdistflag) MKdist();
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in gdist()";
                return false;
            }

            return true;
        } // gdist()


        /// <summary>
        /// Returns a new nPops × nPops matrix for the chosen GDistMetric without touching the
        /// running tallies. Off-diagonal entries compare pairs of populations; each diagonal entry
        /// compares one population with the whole metapopulation. Similarity is mean kinship when
        /// mkdistflag is set and mean allele-frequency products otherwise. Returns null for popbase
        /// models or on error, and an empty matrix for zero populations.
        /// </summary>
        double[,] gdisty()
        {
            // GDistMetric options are:
            // 0 -> -ln I : Nei distance
            // 1 -> Nei ID : I = pi_xy/sqrt(pi_x*pi_y)
            // 2 -> H_xy
            // 3 -> G_st



            // I_xy = omega_xy/(omega_x * omega_y)
            // where omega_xy = sum_a(freq_a,x * freq_a,y)
            // eqn 2: http://www.oup.com/pdf/bioinformatics/suppl/btl139/Supp_Morrill_Vijay_Supplemental.htm
            if (popbase) return null;
            double[,] S = new double[nPops, nPops];
            if (nPops == 0) return S;
            try
            {


                int loci = 1;
                int firstLocus = 0;
                int i, j;
                double fackp, freqkp;
                // hj, nj and MKt are locals, and the local MKgdn below hides the field of the same
                // name, so the tallies updated by MKdist are unchanged here.
                double[] hj = new double[nPops];		// for MK kinship diversity metric
                int[] nj = new int[nPops];		// for MK 
                double MKt = 0;					// for MK diversity metric mean

                if (mkdistflag)
                {
                    int[,] MKgdn = new int[nPops, nPops];
                    int MKn = 0;
                    for (i = 0; i < nPops; i++)
                    {
                        if (pops[i].pextinct && (!includeExtinctGDTallies || pops[i].Nn == 0)) continue;
                        for (int u = 0; u < pops[i].anims.Count; u++)
                        {
                            Animal a = pops[i].anims[u];
                            if (!a.alive) continue;
                            for (j = 0; j <= i; j++)
                            {
                                if (pops[j].pextinct && (!includeExtinctGDTallies || pops[j].Nn == 0)) continue;
                                for (int v = 0; v < pops[j].anims.Count; v++)
                                {
                                    Animal b = pops[j].anims[v];
                                    if (!b.alive) continue;
                                    double k = getKinship(a, b);
                                    S[i, j] += k;
                                    MKgdn[i, j]++;
                                } // for b
                            } // for j
                            // hj[i] averages the kinship of each live animal of population i with
                            // every live animal in the scenario's anims list, and MKt averages
                            // over all of those pairs. Together they give the metapopulation
                            // reference used for the diagonal.
                            for (int y = 0; y < anims.Count; y++)
                            {
                                Animal b = anims[y];
                                if (!b.alive) continue;
                                double k = getKinship(a, b);
                                hj[i] += k;
                                nj[i]++;
                                MKt += k;
                                MKn++;
                            } // for y
                        } // for u
                        for (j = 0; j <= i; j++)
                        {
                            if (MKgdn[i, j] > 0) S[i, j] /= MKgdn[i, j];
                        }
                    } // for i

                    for (i = 0; i < nPops; i++) if (nj[i] > 0) hj[i] /= nj[i];
                    MKt /= MKn;
                } // if mkdistflag
                else
                {
                    if (!tally1locus)
                    {
                        loci = nnloci;
                        if (tallyWhichLoci > 0) loci = tallyWhichLoci;
                    }

                    if (tallyOtherLoci) firstLocus = 1;
                    // pjk = sum_((freq,j)*(freq,k)) / loci
                    // RE eqn 8 in above ref
                    // E[S] = ((1+a)/2)*(1-pjk)
                    for (i = 0; i < nPops; i++)
                    {
                        if (pops[i].pextinct && (!includeExtinctGDTallies || pops[i].Nn == 0)) continue;
                        for (int l = firstLocus; l < loci; l++)
                        {
                            for (int a = 0; a < pops[i].freq[l].Count; a++)
                            {
                                double freqip = pops[i].freq[l][a];
                                if (freqip == 0.0) continue;         // allele i does not exist in pop and cannot contribute to Jxy.
                                for (j = 0; j <= i; j++)
                                {
                                    if (pops[j].pextinct && (!includeExtinctGDTallies || pops[j].Nn == 0)) continue;
                                    freqkp = pops[j].freq[l][a];
                                    if (freqkp <= 0.0) continue;
                                    S[i, j] += (freqip * freqkp);     // add (a_i * a_k) to Jxy.
                                } // for j
                            } // for a : allele a
                            // hj[i] is the locus-averaged sum over alleles of population frequency
                            // times metapopulation frequency, the between term for population i
                            // against the whole metapopulation.
                            for (int a = 0; a < pops[i].freq[l].Count; a++)
                            {
                                double freqip = pops[i].freq[l][a];
                                if (freqip == 0.0 || metapop.freq[l][a] <= 0.0) continue;
                                hj[i] += freqip * metapop.freq[l][a];
                            } // for a
                        } // for l : locus l
                        for (j = 0; j <= i; j++)
                        {
                            S[i, j] /= (loci - firstLocus);
                        }
                        hj[i] /= (loci - firstLocus);
                    } // for i : population i
                    // Here MKt is the metapopulation's mean homozygosity over the same loci, which
                    // serves as the metapopulation's within term.
                    for (int l = firstLocus; l < loci; l++)
                    {
                        for (int a = 0; a < metapop.freq[l].Count; a++)
                        {
                            fackp = metapop.freq[l][a];
                            if (fackp <= 0.0) continue;         // allele i does not exist in pop and cannot contribute to Jxy.
                            MKt += (fackp * fackp);     // add (a_i * a_k) to Jxy.
                        }
                    }
                    MKt /= (loci - firstLocus);
                } // not kinship-based measure

                // The pairwise pass reads the untransformed S[i, i] and S[j, j], so it must run
                // before the diagonal pass below, which overwrites them.
                for (i = 0; i < nPops; i++)
                {
                    if (pops[i].pextinct && (!includeExtinctGDTallies || pops[i].Nn == 0)) continue;
                    for (j = 0; j < i; j++)
                    {
                        if (pops[j].pextinct && (!includeExtinctGDTallies || pops[j].Nn == 0)) continue;
                        double d1, d2, d3, d4;
                        // On a positive similarity: metric 1 gives I = S[i,j] / √(S[i,i]·S[j,j]),
                        // metric 2 copies the raw between value, metric 3 gives the Gst-style
                        // value as in gdist, and any other value gives −ln I. With S[i,j] = 0.3
                        // and both within values 0.5: I = 0.6 and −ln I ≈ 0.51.
                        if (S[i, j] > 0)
                        {
                            if (GDistMetric == 1)
                            {
                                // Nei's I_ID
                                d1 = S[i, j] / Math.Sqrt(S[i, i] * S[j, j]);
                                S[i, j] = d1; S[j, i] = d1;
                            }
                            else if (GDistMetric == 2)
                            {
                                S[j, i] = S[i, j];				// for H_xy option -- take replaced value
                            }
                            else if (GDistMetric == 3)
                            {
                                // Gst or Dps/(1-Pxy) of Jost 2008
                                // Note that (after Jost and Meirmans and Hedrick) this uses average of Hx and Hy 
                                // rather than whole env. Ht in e.g., Weir (2.19)
                                d1 = (S[i, i] + S[j, j] + 2.0 * S[i, j]) * 0.25;
                                d2 = ((S[i, i] + S[j, j]) * 0.5 - S[i, j]) * 0.5 / (1.0 - d1);
                                S[i, j] = d2; S[j, i] = d2;
                            }
                            else
                            {
                                // Nei's I_ID dist I = pi_xy/sqrt(pi_x*pi_y)
                                // Nei's DST is -ln(Nei's I)
                                d1 = -Math.Log(S[i, j] / Math.Sqrt(S[i, i] * S[j, j]));
                                S[i, j] = d1; S[j, i] = d1;
                            }
                        }
                        else
                        {
                            // With no shared similarity, metric 0 stores −1 as a no-data marker.
                            // Metric 3 applies its formula with S[i, j] = 0, which reduces to d3 /
                            // (1 − d3). Other metrics store 0.
                            if (GDistMetric == 0)
                            {
                                S[i, j] = -1.0;
                                S[j, i] = -1.0;				// An invalid GDist value indicating no data to compute GST and not GDist 
                            }
                            else
                                if (GDistMetric == 3)
                                {
                                    // Gst or Dps of Jost
                                    d3 = (S[i, i] + S[j, j]) * 0.25;
                                    d4 = d3 / (1.0 - d3);
                                    S[i, j] = d4;
                                    S[j, i] = d4;
                                }
                                else
                                {
                                    S[i, j] = 0.0;
                                    S[j, i] = 0.0;
                                } // else	
                        } // else
                    } // for j
                } // for i

                // The diagonal pass uses hj[i] as the between term and MKt as the metapopulation's
                // within term in the same formulas. Populations skipped earlier have hj[i] = 0 and
                // fall to the fallback branch, so they still receive −1, 0 or the metric 3 value.
                for (i = 0; i < nPops; i++)
                {
                    if (hj[i] > 0 && S[i, i] > 0 && MKt > 0)
                    {
                        if (GDistMetric == 1)
                        {
                            double d1 = hj[i] / Math.Sqrt(S[i, i] * MKt);
                            S[i, i] = d1;
                        }
                        else
                            if (GDistMetric == 2)
                        {
                            S[i, i] = hj[i];
                        }                            // for H_xy option -- take replaced values
                        else if (GDistMetric == 3)
                        {
                            // With S[i,i] = 0.5, MKt = 0.4 and hj = 0.35: d2 = (0.5 + 0.4 + 0.7) /
                            // 4 = 0.4, and d3 = (0.45 − 0.35) × 0.5 / 0.6 ≈ 0.083.
                            double d2 = (S[i, i] + MKt + 2.0 * hj[i]) * 0.25;
                            double d3 = ((S[i, i] + MKt) * 0.5 - hj[i]) * 0.5 / (1.0 - d2);
                            S[i, i] = d3;
                        }
                        else
                        {
                            double d1 = -Math.Log(hj[i] / Math.Sqrt(S[i, i] * MKt));
                            S[i, i] = d1;
                        }
                    }
                    else
                    {
                        if (GDistMetric == 0)
                        {
                            S[i, i] = -1.0;
                        }
                        else
                        {
                            if (GDistMetric == 3)
                            {
                                // Gst or Dps of Jost
                                double d1 = (S[i, i] + MKt) * 0.25;
                                double d2 = d1 / (1.0 - d1);
                                S[i, i] = d2;
                            }
                            else
                            {
                                S[i, i] = 0.0;
                            }
                        }
                    }
                }

            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in gdisty()";
                return null;
            }

            return S;
        } // gdisty()


        /// <summary>
        /// Returns the symmetric matrix of summed allele-frequency products from each population's
        /// afreq lists, averaged over floci loci, for every population with no extinction filter.
        /// Zero populations or a popbase model return the unfilled matrix, and an error returns
        /// null.
        /// </summary>
        double[,] FreqToJxy()
        {
            // This is a matrix of Janzen J values between all populations
            double[,] Jxy = new double[nPops, nPops];
            if ((nPops == 0) || popbase) return Jxy;
            try
            {
                for (int i = 0; i < nPops; i++)
                {
                    for (int l = 0; l < floci; l++)
                    {
                        for (int n = 0; n < pops[i].afreq[l].Count; n++)
                        {
                            double freqip = pops[i].afreq[l][n];
                            if (freqip == 0.0) continue;		// allele i does not exist in pop and cannot contribute to Jxy.
                            for (int j = 0; j <= i; j++)
                            {
                                double freqkp = pops[j].afreq[l][n];
                                if (freqkp <= 0.0) continue;
                                Jxy[i, j] += (freqip * freqkp);	// add (a_i * a_k) to Jxy.
                            } // for j
                        } // for n
                    } // for l
                    //copy to the other triangle
                    for (int j = 0; j <= i; j++)
                    {
                        // Cell [i, j] with j <= i is only added to while i is the outer index, so
                        // dividing and mirroring once per row is correct. With floci = 2 and
                        // per-locus sums of 0.6 and 0.4, both [i, j] and [j, i] become 0.5.
                        Jxy[i, j] /= floci;
                        Jxy[j, i] = Jxy[i, j];
                    }
                } // for i
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in FreqToJxy()";
                return null;
            }
            return Jxy;
        } // FreqToJxy()


        /// <summary>
        /// Sets outfile and writes one text snapshot per population. outfile is built from
        /// vpj.outpath plus the project and scenario names when fname is null; otherwise it is
        /// fname with every ".txt" removed. Each snapshot holds a header line, the global and
        /// population state labels and values, and for full models a row per live animal. Returns
        /// outfile even when writing fails; the failure is only recorded in vpj.v10Error.
        /// </summary>
        public string writeout(string fname)
        {
            // writeout() returns the filename of the output
            if (fname == null) outfile = vpj.outpath + vpj.name + "_" + name;
            else outfile = fname.Replace(".txt", "");

            try
            {
                foreach (Population p in pops)
                {
                    string poutfile;
                    // With several populations each file takes the population name as a suffix.
                    // For example, base "out/P_S" and population "North" give "out/P_S_North.txt".
                    if (nPops > 1) poutfile = outfile + "_" + p.name + ".txt";
                    else poutfile = outfile + ".txt";
                    using (StreamWriter pwriter = new StreamWriter(poutfile, false))
                    {
                        pwriter.WriteLine("Project = " + vpj.name + "; Scenario = " + name + "; Population = " + p.name +
                            "; Iteration = " + (run + 1).ToString() + "; Year = " + year.ToString());
                        pwriter.WriteLine(gstates.ToString() + " Global State Variables");
                        // Labels and values are semicolon separated, with no separator after the
                        // last; when there are none, two placeholder lines keep the block the same
                        // length.
                        if (gstates > 0)
                        {
                            for (int i = 0; i < (gstates - 1); i++) pwriter.Write(gsfuncs[i].Label + "; ");
                            pwriter.WriteLine(gsfuncs[gstates - 1].Label);
                            for (int i = 0; i < (gstates - 1); i++) pwriter.Write(gsvars[i].ToString() + "; ");
                            pwriter.WriteLine(gsvars[gstates - 1]);
                        }
                        else
                        {
                            pwriter.WriteLine("No GSvars");
                            pwriter.WriteLine("0");
                        }
                        pwriter.WriteLine(pstates.ToString() + " Population State Variables");
                        if (pstates > 0)
                        {
                            for (int i = 0; i < (pstates - 1); i++) pwriter.Write(p.psfuncs[i].Label + "; ");
                            pwriter.WriteLine(p.psfuncs[pstates - 1].Label);
                            // The values come from p.psstates and the labels from p.psfuncs, so each
                            // population file shows that population's own values.
                            for (int i = 0; i < (pstates - 1); i++) pwriter.Write(p.psstates[i].ToString() + "; ");
                            pwriter.WriteLine(p.psstates[pstates - 1]);
                        }
                        else
                        {
                            pwriter.WriteLine("No PSvars");
                            pwriter.WriteLine("0");
                        }
                        // individual/animal restults
                        if (!popbase)
                        {
                            pwriter.WriteLine(istates.ToString() + " Individual State Variables");
                            pwriter.Write("Name; Index; Age; Sex; Alive;  DamID; SireID;   F");
                            for (int i = 0; i < istates; i++) pwriter.Write("; " + isfuncs[i].Label);
                            pwriter.Write("; mtDNA");
                            for (int i = 0; i < p.scene.nnloci; i++) pwriter.Write("; a" + (i + 1).ToString() + "m; a" + (i + 1).ToString() + "p");
                            pwriter.WriteLine();
                            for (int i = 0; i < p.anims.Count; i++)
                            {
                                Animal a = p.anims[i];
                                if (a.alive)
                                {
                                    // Index is the animal's position in p.anims, dead animals
                                    // included, so gaps can appear. The Alive column always reads
                                    // 1 because only live animals are written. mtDNA and alleles
                                    // are printed one-based.
                                    pwriter.Write(a.ID.ToString() + "; " + i.ToString() + "; " + a.age.ToString() +
                                        "; " + a.sex + "; " + (a.alive ? "1" : "0") +
                                        "; " + a.damID.ToString() + "; " + a.sireID.ToString() + "; " + a.inb.ToString("0.000"));
                                    for (int j = 0; j < istates; j++) pwriter.Write("; " + a.isstates[j].ToString());
                                    pwriter.Write("; " + (1 + a.mtDNA).ToString());
                                    for (int j = 0; j < p.scene.nnloci; j++)
                                    {
                                        int a1 = 1 + a.loci[j].mAllele;
                                        int a2 = 1 + a.loci[j].pAllele;
                                        pwriter.Write("; " + a1.ToString() + "; " + a2.ToString());
                                    } // for each neutral locus j
                                    pwriter.WriteLine();
                                } // if animal is alive
                            } // foreach animal
                        } // if (!popbase)
                        pwriter.Close();
                    } // pwriter
                } // for each pop p
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in writeout";
            }
            return outfile;
        } // writeout(scenario)


        /// <summary>
        /// Case-insensitive linear search of MData.VarNames that returns the first matching
        /// position, or −1 when nothing matches. An exception is recorded in vpj.v10Error.
        /// </summary>
        int GetGlVarIndex(MDataSet MData, string varname)
        {
            // This function returns the global scenario variable index of the first match of varname in MMM's MData object
            // Pre-condition: MData must be valid; MData.VarNames must also be valid.

            int i = 0;
            try
            {
                for (i = 0; i < MData.VarNames.Count; i++)
                {
                    if (varname.ToUpper() == MData.VarNames[i].ToUpper()) break;
                } // for i
                if (i == MData.VarNames.Count) return -1;
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in GetGlVarIndex";
            }

            return i;
        } // GetGlVarIndex


        public bool mapMMVarsYear0(MDataSet MData, int startingPopIndex)
        {
            // This function initializes variables and indexes suited for trapping and setting within MMM object Mdata:

            // (Project - wide) Vortex GSVAR names are mapped to MMM MData.VarNames[] when MData is 0,
            //		through AddVar()
            // (Population-wide) Vortex PSVAR names are mapped to MMM MData.Populations[startPopIndex+i].VarNames[]
            //		for i = 0..nPops-1
            // (Individual-level variables) Vortex ISVAR names are mapped to MMM MData.Populations[startPopIndex+i].VarNames[]
            // for i = 0..nPops-1
            // vIndex[] contains the mapping of Vortex to MMM variables
            // so for Vortex variable i, VarNames[vIndex[i]] is the corresponding MMM variable
            // similarly contains mapping of MMM variables VarNames[vIndex] to Vortex variables

            // Populations must exist on entry

            try
            {
                // number of Vortex variables of each type will not change during run
                gVarIndex = new int[gstates];
                pVarIndex = new int[pstates];
                iVarIndex = new int[istates];

                for (int i = 0; i < gstates; i++)
                {
                    // does the variable already exist in MMM?
                    int located = MData.GetVarIndex(GSNames[i]);
                    // A non-negative GetVarIndex result means the name already exists; otherwise
                    // the index returned by AddVar for the new variable is stored.
                    if (located >= 0) gVarIndex[i] = located;   // yes - record location             
                    else gVarIndex[i] = MData.AddVar(GSNames[i], GetObjVal(gsfuncs[i].InitState), typeof(double));
                    // no - create var with Vortex initial value, which is used subsequently to calculate t = 0 GS vars
                } //for i

                for (int p = 0; p < nPops; p++)
                {
                    MPopulation mpop = MData.Populations[startingPopIndex + p];
                    for (int i = 0; i < pstates; i++)
                    {
                        // Population state variables are appended in Vortex order as upper-cased
                        // names, each with a string of that population's own initial value.
                        mpop.VarNames.Add(PSNames[i].ToUpper());
                        mpop.VarTypes.Add(typeof(System.String));
                        mpop.Vars.Add(GetObjVal(pops[p].psfuncs[i].InitState).ToString());
                        pVarIndex[i] = i;		// mpop.Vars[] and Vortex pstates entries have same index										
                    }

                    // MMM pop must have suffieciently numerous variables to accommodate becoming a breeding or reproducing object
                    IDindex = mpop.IDindex;
                    NameIndex = mpop.NameIndex;
                    SexIndex = mpop.SexIndex;
                    AgeIndex = mpop.AgeIndex;
                    AliveIndex = mpop.AliveIndex;

                    // mapping individual-level variables and adding state variables outside v10 such as dam and sire IDs

                    for (int i = 0; i < istates; i++) mpop.AddIndVar(ISNames[i], GetObjVal(isfuncs[i].InitState).ToString());
                    // Dam and Sire are looked up in upper case first, then in mixed case, and are
                    // added with the value "0" only if neither form is found.
                    damIndex = mpop.GetIndividualVarIndex("DAM");
                    if (damIndex < 0) damIndex = mpop.GetIndividualVarIndex("Dam");
                    sireIndex = mpop.GetIndividualVarIndex("SIRE");
                    if (sireIndex < 0) sireIndex = mpop.GetIndividualVarIndex("Sire");
                    // add DamID and SireID variables in case they're not already there (e.g. breeding projects)
                    if (damIndex < 0) damIndex = mpop.AddIndVar("Dam", "0");
                    if (sireIndex < 0) sireIndex = mpop.AddIndVar("Sire", "0");
                }

                for (int i = 0; i < istates; i++)
                {
                    // Vortex individual variable 0 maps to MMM slot 5, and variable 2 maps to slot
                    // 7.
                    iVarIndex[i] = i + 5;		// for now, mpop.Vars[] and pops[].isstates[] have misaligned indices
                }
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in mapMMvarsYear0";
                return false;
            }

            return true;
        } // mapMMvarsYear0()


    } // class Scenario
} // namespace
