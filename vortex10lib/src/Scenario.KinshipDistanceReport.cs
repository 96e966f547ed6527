using System;
using System.IO;

namespace vortex10lib
{
    public partial class Scenario
    {
        // Generates and appends tables and statistics for population-genetic structure calculated via the kinship (gene-drop) method
        bool reportMKdistances()
        {
            try
            {
                // completes calculations of the means and SDs
                for (int i = 0; i < nPops; i++)
                  for (int j = 0; j < nPops; j++)
                    {
                      if (MKgdn[i, j] > 0)   // complete calculation of mean and variance of MKgd
                        {
                            // Sum-of-squares variance: subtract (sum x)^2/n from the accumulated
                            // sum of x^2 before the mean is formed, since MKgd still holds the raw
                            // sum here. Example: values 1 and 3 give sum 4, sum of squares 10, so
                            // 10 - 16/2 = 2, then 2/(2-1) = 2, SD about 1.414.
                            MKgd2[i, j] -= (MKgd[i, j] * MKgd[i, j]) / MKgdn[i, j];
                            // With a single replicate the remainder is not divided, so it stays at
                            // about zero.
                            if (MKgdn[i, j] > 1)
                                MKgd2[i, j] = MKgd2[i, j] / (MKgdn[i, j] - 1);
                            // A non-positive remainder (one replicate, or rounding that leaves a
                            // tiny negative) is left as it is rather than passed to Sqrt, which
                            // would give NaN.
                            if (MKgd2[i, j] > 0)
                                MKgd2[i, j] = System.Math.Sqrt(MKgd2[i, j]);
                            // The sum becomes the mean only after the variance step above has used
                            // it, so these two steps cannot be swapped.
                            MKgd[i, j] /= MKgdn[i, j];
                        }
                      if (MKbn[i, j] > 0)
                        {
                            // Same sum-of-squares completion for MKb, using its own count MKbn,
                            // since the two measures can be recorded in a different number of
                            // iterations.
                            MKb2[i, j] -= (MKb[i, j] * MKb[i, j]) / MKbn[i, j];
                            if (MKbn[i, j] > 1)
                                MKb2[i, j] = MKb2[i, j] / (MKbn[i, j] - 1);
                            if (MKb2[i, j] > 0)
                                MKb2[i, j] = System.Math.Sqrt(MKb2[i, j]);
                            MKb[i, j] /= MKbn[i, j];
                        }
                    }
                if (nMKGst > 0)
                {
                    // Both Gst series share the count nMKGst, so the unweighted and weighted
                    // values must be accumulated together.
                    sdMKGst -= meanMKGst * meanMKGst / nMKGst;
                    if (nMKGst > 1)
                        sdMKGst /= nMKGst - 1;
                    if (sdMKGst > 0)
                        sdMKGst = System.Math.Sqrt(sdMKGst);
                    meanMKGst /= nMKGst;
                    // The weighted mean is still a raw sum at this point; it is divided only after
                    // its SD is complete.
                    sdMKGstWt -= meanMKGstWt * meanMKGstWt / nMKGst;
                    if (nMKGst > 1)
                        sdMKGstWt /= nMKGst - 1;
                    if (sdMKGstWt > 0)
                        sdMKGstWt = System.Math.Sqrt(sdMKGstWt);
                    meanMKGstWt /= nMKGst;
                }
                // output results into the case/group summary .gdist file
                StreamWriter distdump = new StreamWriter(outfile + ".gdist", true);
                distdump.WriteLine();
                distdump.WriteLine(" Metapopulation genetic structure statistics -- calculated from kinship matrix");
                distdump.WriteLine();
                distdump.WriteLine("I (Genetic Identity) below diagonal, SD above diagonal, Jx on diagonal");
                // A blank 12-character corner cell keeps the population-name header aligned with
                // the name written at the start of each row.
                distdump.Write("            ");
                for (int i = 0; i < nPops; i++)
                    distdump.Write(";" + pops[i].name.PadLeft(12));
                distdump.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine("Pairwise genetic identities among populations, calculated from kinship matrix");
                outWriter.WriteLine("   I below diagonal, SD across iterations above diagonal, Jx on diagonal");
                outWriter.WriteLine();
                outWriter.Write("           ");
                foreach (Population p in pops)
                    outWriter.Write((p.name + " ").PadLeft(7));
                // Even if they're not being used in the current analysis, it is still a better idea to go ahead and 
                //   write out the complete contents of these arrays, relying on their default initialization to zero.
                for (int i = 0; i < nPops; i++)
                {
                    // append to the .gdist file for Excel/Calc/generic viewing; add the population name to start the line
                    distdump.Write(pops[i].name.PadLeft(12));
                    // append the same string to the .out file for a human-readable version; 
                    //   for the .out file, put each population on a different line
                    outWriter.WriteLine();
                    // The readable report puts each population on its own row, while the header
                    // above used 7-character columns.
                    outWriter.Write(pops[i].name.PadLeft(15));
                    for (int j = 0; j < nPops; j++)
                    {
                        double putval;
                        // The identity table reads MKgd transposed below the diagonal and MKgd2 in
                        // the upper triangle. Each cell holds its own pair's statistic, so the
                        // full square holds means, SDs and diagonal values without overlap.
                        if (j < i)
                            putval = MKgd[j, i];
                        else if (j == i)
                            putval = 1 - MKgd[j, i];
                        else
                            putval = MKgd2[i, j];         // SD upon MKgd
                        outWriter.Write(putval.ToString("  0.0000"));
                        distdump.Write(";" + putval.ToString("      0.0000"));
                    }
                    distdump.WriteLine();
                }
                distdump.WriteLine();
                distdump.WriteLine("D (Genetic Distance) below diagonal, SD above diagonal, H on diagonal");
                distdump.Write("            ");
                for (int i = 0; i < nPops; i++)
                    distdump.Write(";" + pops[i].name.PadLeft(12));
                distdump.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine("Pairwise genetic distances among populations, calculated from kinship matrix");
                outWriter.WriteLine("   D below diagonal, SD across iterations above diagonal, H on diagonal");
                outWriter.WriteLine();
                outWriter.Write("           ");
                foreach (Population p in pops)
                    outWriter.Write((p.name + " ").PadLeft(7));
                for (int i = 0; i < nPops; i++)
                {
                    // append to the .gdist file for Excel/Calc/generic viewing; add the population name to start the line
                    distdump.Write(pops[i].name.PadLeft(12));
                    // append the same string to the .out file for a human-readable version; put each population on a different line
                    outWriter.WriteLine();
                    outWriter.Write(pops[i].name.PadLeft(15));
                    for (int j = 0; j < nPops; j++)
                    {
                        double putval;
                        // The distance table reads the same arrays with the indices the other way
                        // round from the identity table, so the two tables show the opposite
                        // triangle of each matrix.
                        if (j < i)
                            putval = MKgd[i, j];                   // Kosman-Leonard measure of genetic similarity
                        else if (j == i)
                            putval = MKgd[i, j];
                        else
                            putval = MKgd2[j, i];                  // SD of similarity measure
                        string outbuff = putval.ToString("  0.0000");
                        // Cells are replaced by dashes where gdn for that pair is below one. The
                        // check uses the lower-triangle index order so that a cell and its SD
                        // partner test the same gdn element.
                        if (j <= i)
                        {
                            if (gdn[i, j] < 1)
                                outbuff = "  ------";
                        }
                        else if (gdn[j, i] < 1)
                            outbuff = "  ------";
                        outWriter.Write(outbuff);
                        // The .gdist file gets the same text, dashes included, padded to 12
                        // characters so the semicolon columns line up with the header.
                        distdump.Write(";" + outbuff.PadLeft(12));
                    }
                    distdump.WriteLine();
                }
                distdump.WriteLine();
                distdump.WriteLine("MKb below diagonal, SD above diagonal, MKw on diagonal");
                distdump.Write("            ");
                for (int i = 0; i < nPops; i++)
                    distdump.Write(";" + pops[i].name.PadLeft(12));
                distdump.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine("Pairwise MKb among populations, calculated from kinship matrix");
                outWriter.WriteLine("   MKb below diagonal, SD across iterations above diagonal, MKw on diagonal");
                outWriter.WriteLine();
                outWriter.Write("           ");
                foreach (Population p in pops)
                    outWriter.Write((p.name + " ").PadLeft(7));
                for (int i = 0; i < nPops; i++)
                {
                    // append to the .gdist file for Excel/Calc/generic viewing; add the population name to start the line
                    distdump.Write(pops[i].name.PadLeft(12));
                    // append the same string to the .out file for a human-readable version; put each population on a different line
                    outWriter.WriteLine();
                    outWriter.Write(pops[i].name.PadLeft(15));
                    for (int j = 0; j < nPops; j++)
                    {
                        double putval;
                        // MKb is read transposed below the diagonal, while the Gst table below
                        // reads it untransposed. This keeps the two tables apart when the arrays
                        // are square-filled.
                        if (j < i)
                            putval = MKb[j, i];
                        else if (j == i)
                            putval = 1 - MKgd[i, j];
                        else
                            putval = MKb2[i, j];
                        outWriter.Write(putval.ToString("  0.0000"));
                        distdump.Write(";" + putval.ToString("      0.0000"));
                    }
                    distdump.WriteLine();
                }
                distdump.WriteLine();
                distdump.WriteLine("Gst below diagonal, SD above diagonal, H on diagonal");
                distdump.Write("            ");
                for (int i = 0; i < nPops; i++)
                    distdump.Write(";" + pops[i].name.PadLeft(12));
                distdump.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine("Pairwise Gst among populations, calculated from kinship matrix");
                outWriter.WriteLine("   Gst below diagonal, SD across iterations above diagonal, H on diagonal");
                outWriter.WriteLine();
                outWriter.Write("           ");
                foreach (Population p in pops)
                    outWriter.Write((p.name + " ").PadLeft(7));
                for (int i = 0; i < nPops; i++)
                {
                    // append to the .gdist file for Excel/Calc/generic viewing; add the population name to start the line
                    distdump.Write(pops[i].name.PadLeft(12));
                    // append the same string to the .out file for a human-readable version; put each population on a different line
                    outWriter.WriteLine();
                    outWriter.Write(pops[i].name.PadLeft(15));
                    for (int j = 0; j < nPops; j++)
                    {
                        double putval;
                        if (j < i)
                            putval = MKb[i, j];
                        else if (j == i)
                            putval = MKgd[i, j];
                        else
                            putval = MKb2[j, i];                  // SD across iterations
                        outWriter.Write(putval.ToString("  0.0000"));
                        distdump.Write(";" + putval.ToString("      0.0000"));
                    }
                    distdump.WriteLine();
                }
                outWriter.WriteLine();
                outWriter.WriteLine();
                outWriter.WriteLine("Overall mean Gst (unweighted) = " + meanMKGst.ToString("0.0000") + "  (SD = " + sdMKGst.ToString("0.0000") + ")");
                outWriter.WriteLine("Overall mean Gst (weighted) = " + meanMKGstWt.ToString("0.0000") + "  (SD = " + sdMKGstWt.ToString("0.0000") + ")");
                if (MKtn > 0)
                {
                    // The overall sum of squares becomes a variance only after the mean
                    // correction; the SD is then taken and the sum divided, the same order as
                    // above.
                    MKt2 -= MKt * MKt / MKtn;                           // now, MKt2 is the Var(MKt)
                    if (MKtn > 1)
                       MKt2 = MKt2/(MKtn - 1);
                    if (MKt2 > 0)
                        MKt2 = System.Math.Sqrt(MKt2);
                    MKt /= MKtn;                                       // finish the mean
                    outWriter.WriteLine();
                    // Gene diversity is reported as one minus the mean of MKt.
                    outWriter.WriteLine("Overall Gene Diversity, based on kinship matrix = " + (1 - MKt).ToString("0.0000") + "  (SD = " + MKt2.ToString("0.0000") + ")");
                }
                outWriter.WriteLine();
                outWriter.WriteLine();
                // If an exception is thrown before this point, the .gdist writer is never closed.
                distdump.Close();
            }
            catch
            {
                // An earlier error message is kept; only "OK" is replaced, so the first failure is
                // the one reported.
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in reportMKdistances";
                return false;
            }
            return true;
        }
    }

}
