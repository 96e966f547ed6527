/*
 * Prepares every output file for one scenario run, and reads back saved per-year series so that a
 * multi-iteration run can resume. setfiles builds a file stem from the project output path,
 * project name and scenario name, then picks a summary file by mode. A new summary file gets a
 * header row. An existing one is filtered through a temp file that keeps headers and other
 * scenarios' rows, and the result goes to vpj.sortsumfile. When resuming, the completed-iteration
 * count iter0 comes from this scenario's old summary row, and prior data is reloaded before the
 * writers the simulation fills later are opened, in append mode when resuming. The read methods
 * parse semicolon-separated rows after two header lines into per-population lists, and reset those
 * lists to empty on any failure.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;

namespace vortex10lib
{
#region class Scenario
    public partial class Scenario
    {
    // Scenario methods
        private bool setfiles()
        {
            // iter0 stays 0 unless a resume below reads a completed count from this scenario's
            // summary row; later code starts from iteration iter0 + 1.
            iter0 = 0;          // To resume a multiple-iteration run, <= iter0 iterations already completed.
            try
            {
                // outfile is the stem shared by every per-scenario file; for output path "out\",
                // project "P" and scenario "S" it is "out\P_S", and suffixes such as ".dat",
                // ".run" or "_Pop1.N" are appended to it later.
                outfile = vpj.outpath + vpj.name + "_" + name;
                // Only the stem is checked here; suffixes and population names added later make
                // the final paths longer than this.
                if (outfile.Length > 246)
                {
                    MessageBox.Show("Path+Projectname+scenarioName (" + outfile + ") is too long.");
                    return false;
                }
                // Here the summary file is named from the scenario name with its last
                // parenthesised tail cut off, so "Run(3)" and "Run(4)" both write to
                // "P_Run.stsum"; a name without "(" is used whole.
                if (ST || isSTbase)
                {
                    string basename = name;
                    if (name.Contains("("))
                        basename = name.Remove(name.LastIndexOf('('));
                    sumfilename = vpj.outpath + vpj.name + "_" + basename + ".stsum";
                    DatFileName = outfile + ".stdat";
                    // Unless STAllOutput is set, the per-year outputs are switched off by clearing
                    // their flags and counts, so the writer-opening code further down skips those
                    // files; GenePop and the pedigree and animation lists are cleared in either
                    // case.
                    if (!STAllOutput)
                    {
                        censusRuns = 0;
                        outNFlag = false;
                        outHFlag = false;
                        outPSvars = 0;
                        outGSvars = 0;
                        outAlleleFreqs = false;
                    }
                    outGenePop = false;
                    fullAnimList = 0;
                    animListFlag = 0;
                }
                else if (isAM)
                {
                    // Resuming is refused in this mode: OK clears resumeRun so prior files are
                    // overwritten, and Cancel makes setfiles return false before any file is
                    // touched.
                    if (resumeRun)
                    {
                        DialogResult res = MessageBox.Show("Cannot resume iterations within VortexAM. \r\nHit OK to replace prior iterations, Cancel to exit and not replace.",
                            "VortexAM error", MessageBoxButtons.OKCancel);
                        if (res == DialogResult.OK)
                            resumeRun = false;
                        else return false;
                    }
                    // This summary file is named per project, not per scenario, and every optional
                    // output is disabled; DatFileName is not set because the isAM return further
                    // down comes before the .dat file is created.
                    sumfilename = vpj.outpath + vpj.name + ".AMsum";
                    censusRuns = 0;
                    outNFlag = false;
                    outHFlag = false;
                    outPSvars = 0;
                    outGSvars = 0;
                    outAlleleFreqs = false;
                    outGenePop = false;
                    animListFlag = 0;
                }
                else
                {
                    sumfilename = vpj.outpath + vpj.name + ".sum";
                    DatFileName = outfile + ".dat";
                }
                // A nonzero vpj.multi is appended to the summary name, e.g. multi 2 gives
                // "P.sum2", and the same suffix goes on the temp name below, so each multi value
                // has its own pair of files.
                if (vpj.multi > 0)
                    sumfilename += vpj.multi.ToString();
                vpj.sumfile = null;
                StreamWriter swtemp = null;
                StreamReader sr = null;
                FileStream fs = null;
                string tempname = vpj.name + "_sumfile.tmp";
                if (vpj.multi > 0)
                    tempname += vpj.multi.ToString();
                // Each attempt that throws is retried after a one-second pause; the tenth failure
                // sets the error text and returns false, so at most about nine seconds are spent
                // waiting.
                for (int cnt = 0; cnt < 10; cnt++)
                {
                    try
                    {
                        vpj.sumfile = new FileStream(sumfilename, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                        // A file under 5 bytes is treated as having no prior results; a resume is
                        // then impossible because there is no row to read a count from, so it
                        // falls back to a fresh start.
                        if (vpj.sumfile.Length < 5)    // create a new .sum file
                        {
                            if (resumeRun)      // Resume an M-year-N-iteration project with some iterations completed.
                            {
                                iter0 = 0;
                                resumeRun = false;
                            }
                            // The writer starts at position 0 of the just-opened file, so the
                            // header replaces any few stray bytes that were there.
                            using (swtemp = new StreamWriter(vpj.sumfile))
                            {
                                // Columns after the fixed ones depend on mode: per-state columns
                                // in the branch below, or a single StateVars/SD pair otherwise.
                                swtemp.Write("    Scenario;     nRuns;Population;     det-r;   stoch-r;     SD(r);        PE;  N-extant; SD(N-ext);     N-all; SD(N-all);   GeneDiv;    SD(GD);  nAlleles;    SD(nA);  medianTE;    meanTE;    meanNe");
                                if (ST || isSTbase)
                                {
                                    int i;
                                    // Global state labels not starting with "SV" get a value/SD
                                    // pair, then each population-state label from pops[0] gets a
                                    // pair, and "SV" globals come last without SD; with globals
                                    // "A","SV1" and one population state "B" this gives "; A;
                                    // SD(GS1); B; SD(PS1); SV1", where the SD index is the label's
                                    // original position.
                                    for (i = 0; i < gstates; i++)
                                        if (!gsfuncs[i].Label.StartsWith("SV"))
                                            swtemp.Write("; " + gsfuncs[i].Label + "; SD(GS" + (i + 1).ToString() + ")");
                                    for (i = 0; i < pstates; i++)
                                        swtemp.Write("; " + pops[0].psfuncs[i].Label + "; SD(PS" + (i + 1).ToString() + ")");
                                    for (i = 0; i < gstates; i++)
                                        if (gsfuncs[i].Label.StartsWith("SV"))
                                            swtemp.Write("; " + gsfuncs[i].Label);
                                    swtemp.WriteLine();
                                }
                                else
                                    swtemp.WriteLine("; StateVars; SD(StateVars)");
                                swtemp.Close();
                            }
                            vpj.sumfile.Close();
                        }
                        else    // sumfile.Length >= 5; keep prior results of other scenarios
                        {
                            // Prior results exist, so they are copied line by line into a temp
                            // file in the output folder, keeping headers and other scenarios' rows
                            // and dropping this scenario's own row.
                            using (fs = new FileStream(vpj.outpath + tempname, FileMode.Create, FileAccess.ReadWrite))
                            {
                                string title;
                                using (swtemp = new StreamWriter(fs))
                                {
                                    using (sr = new StreamReader(vpj.sumfile))
                                    {
                                        // Lines are trimmed and blank ones skipped; header lines
                                        // are always kept, and a header without a "meanNe" column
                                        // clears hasNe, which is never set back to true here.
                                        while ((title = sr.ReadLine()) != null)
                                        {
                                            title = title.Trim();
                                            if (title != "")
                                            {
                                                if (title.StartsWith("Scenario;"))
                                                {
                                                    if (!title.Contains("meanNe"))
                                                        hasNe = false;
                                                    swtemp.WriteLine(title);
                                                }
                                                else
                                                    for (int i = 0; i < vpj.scenarioNames.Count; i++)
                                                    {
                                                        // A data row belongs to the first listed scenario
                                                        // whose name plus ";" it starts with; a row matching
                                                        // no name is dropped unless the "(Base)" check below
                                                        // keeps it.
                                                        if (title.StartsWith(vpj.scenarioNames[i] + ";"))
                                                        {
                                                            // This scenario's own old row is not copied, because
                                                            // this run's results replace it; on resume its
                                                            // second column (nRuns) becomes iter0.
                                                            if (vpj.scenarioNames[i] + ";" == name + ";") // overwrite prior scenario result in sum file
                                                            {
                                                                // The iter0 == 0 guard means only the first matching
                                                                // row sets the resume count.
                                                                if (resumeRun && iter0 == 0)
                                                                {
                                                                    // For row "S;   25;..." and name "S", pos is 2, the
                                                                    // remainder "   25;..." is cut at its first ';', and
                                                                    // Convert.ToInt32 accepts the surrounding spaces,
                                                                    // giving iter0 = 25; a non-numeric value throws into
                                                                    // the retry catch below.
                                                                    int pos = vpj.scenarioNames[i].Length + 1;
                                                                    string str = title.Substring(pos);
                                                                    pos = str.IndexOf(';');
                                                                    str = str.Substring(0, pos);
                                                                    iter0 = Convert.ToInt32(str);
                                                                    // All requested iterations are already done: OK
                                                                    // restarts from iteration 1, and Cancel returns
                                                                    // false from inside the using blocks, which still
                                                                    // close the open streams.
                                                                    if (iter0 >= nRuns)
                                                                    {
                                                                        DialogResult res = MessageBox.Show("No more iterations to Resume. \r\nHit OK to replace prior iterations, Cancel to exit and not replace.", "Resume error", MessageBoxButtons.OKCancel);
                                                                        if (res == DialogResult.OK)
                                                                        {
                                                                            resumeRun = false;
                                                                            iter0 = 0;
                                                                        }
                                                                        else return false;
                                                                    }
                                                                }
                                                            }
                                                            else
                                                                swtemp.WriteLine(title);
                                                            break;
                                                        }
                                                        // In ST mode, a row containing "(Base)" that did not
                                                        // match the current name is kept and the name search
                                                        // stops, so it is written once.
                                                        if (ST && (title.Trim()).Contains("(Base)"))
                                                        {
                                                            swtemp.WriteLine(title);
                                                            break;
                                                        }
                                                    }
                                            }
                                        }
                                        sr.Close();
                                    }
                                    swtemp.Close();
                                }
                                fs.Close();
                            }
                            vpj.sumfile.Close();
                            // Both streams are closed before this call so that vpj.sortsumfile can
                            // open the temp file and the summary path itself.
                            vpj.sortsumfile(vpj.outpath + tempname, sumfilename);
                        }
                        // Setting cnt to 10 ends the loop after a successful attempt.
                        cnt = 10;   // no errors thrown this time, exit loop
                    }
                    catch
                    {
                        // On the last attempt the message is stored only when vpj.v10Error still
                        // holds "OK", so an earlier error text is not overwritten.
                        if (cnt == 9)
                        {
                            if (vpj.v10Error == "OK")
                                vpj.v10Error = "Error creating sum file for output.";
                            return false;
                        }
                        // Any stream left open by the failed attempt is closed so the next attempt
                        // can reopen the same files; closing an already-closed stream does not
                        // throw.
                        if (vpj.sumfile != null)
                            vpj.sumfile.Close();
                        if (fs != null)
                            fs.Close();
                        if (sr != null)
                            sr.Close();
                        if (swtemp != null)
                            swtemp.Close();
                        Thread.Sleep(1000);
                    }   // end catch
                }   // end for (tried up to 10 times)
            }
            catch
            {
                // Catches failures outside the retry loop, such as string handling on the paths,
                // using the same keep-the-first-error rule.
                if (vpj.v10Error == "OK")
                    vpj.v10Error = "Error creating sumfile for output";
                return false;
            }

            OutFileName = outfile + ".out";
            // The prior-data readers run in order and stop at the first failure; the user then
            // picks Yes to restart (iter0 0, resumeRun false, so every writer below truncates) or
            // No to return false. The .N data is read only when outNFlag is set.
            if (resumeRun)
            {
                if (!readOutFile())
                {
                    DialogResult res = MessageBox.Show("Reading .out data from prior iterations failed. \n\r Possible causes: No prior iterations to Resume; or Scenario input was changed. \n\r Do you want to re-start at iteration 1?", "Unable to resume Scenario " + name, MessageBoxButtons.YesNo);
                    if (res == DialogResult.Yes)
                    {
                        iter0 = 0;
                        resumeRun = false;
                    }
                    else return false;
                }
                else if (!readDatFile())
                {
                    DialogResult res = MessageBox.Show("Reading .dat data from prior iterations failed. \n\r Possible causes: No prior iterations to Resume; or Scenario input was changed. \n\r Do you want to re-start at iteration 1?", "Unable to resume Scenario " + name, MessageBoxButtons.YesNo);
                    if (res == DialogResult.Yes)
                    {
                        iter0 = 0;
                        resumeRun = false;
                    }
                    else return false;
                }
                else if (outNFlag && !readNfiles())
                {
                    DialogResult res = MessageBox.Show("Reading .N data from prior iterations failed. \n\r Possible causes: No prior iterations to Resume; or Scenario input was changed. \n\r Do you want to re-start at iteration 1?", "Unable to resume Scenario " + name, MessageBoxButtons.YesNo);
                    if (res == DialogResult.Yes)
                    {
                        iter0 = 0;
                        resumeRun = false;
                    }
                    else return false;
                }
            }
            StreamWriter sw, sw2;
            try
            {
                // One file "<stem>.GS<i>" per requested global state variable; its header names a
                // column for year 0 and then each year, or each year-census pair when nCensus > 1,
                // e.g. nYears 2 and nCensus 2 give "GS1(0); GS1(1-1); GS1(1-2); GS1(2-1);
                // GS1(2-2)".
                if (outGSvars > 0)
                {
                    GSWriter = new StreamWriter[outGSvars];
                    for (int i = 0; i < outGSvars; i++)
                    {
                        string s = (i + 1).ToString();
                        GSFileName = outfile + ".GS" + s;
                        // The second StreamWriter argument is the append flag: when resuming, new
                        // rows follow the saved iterations and no header is written; otherwise the
                        // file is truncated.
                        GSWriter[i] = new StreamWriter(GSFileName, resumeRun);
                        if (!resumeRun)
                        {
                            GSWriter[i].WriteLine("$Scenario: " + name);
                            GSWriter[i].Write("GS" + s + "(0)");
                            if (nCensus == 1)
                            {
                                for (int j = 1; j <= nYears; j++)
                                    GSWriter[i].Write("; GS" + s + "(" + j.ToString() + ")");
                            }
                            else
                            {
                                for (int j = 1; j <= nYears; j++)
                                    for (int k = 1; k <= nCensus; k++)
                                        GSWriter[i].Write("; GS" + s + "(" + j.ToString() + "-" + k.ToString() + ")");
                            }
                        }
                    }
                }
                // Every population's PSWriter array is allocated before the loop, because the loop
                // runs over variables first and then populations; each population gets a file
                // "<stem>_<pop>.PS<i>".
                if (outPSvars > 0)
                {
                    foreach (Population pat in pops)
                        pat.PSWriter = new StreamWriter[outPSvars];
                    for (int i = 0; i < outPSvars; i++)
                    {
                        string s = (i + 1).ToString();
                        foreach (Population pat in pops)
                        {
                            string pname = outfile + "_" + pat.name + ".PS" + s;
                            pat.PSWriter[i] = new StreamWriter(pname, resumeRun);
                            if (!resumeRun)
                            {
                                pat.PSWriter[i].WriteLine("$Scenario: " + name + "    Population: " + pat.name);
                                pat.PSWriter[i].Write("PS" + s + "(0)");
                                if (nCensus == 1)
                                {
                                    for (int j = 1; j <= nYears; j++)
                                        pat.PSWriter[i].Write("; PS" + s + "(" + j.ToString() + ")");
                                }
                                else
                                {
                                    for (int j = 1; j <= nYears; j++)
                                        for (int k = 1; k <= nCensus; k++)
                                            pat.PSWriter[i].Write("; PS" + s + "(" + j.ToString() + "-" + k.ToString() + ")");
                                }
                            }
                        }
                    }
                }
                // Individual-based pedigree header: the fixed fields, each individual-state label
                // padded to 9 characters, one mtDNA column, then a maternal and a paternal allele
                // column per locus (a1m; a1p; a2m; ...). A population-based run instead writes an
                // age-sex table header with columns Age0 to Age<maxage>. A new file ends with the
                // "$Iteration 1" marker.
                if (fullAnimList > 0)     // create Pedigree file
                {
                    pedFileName = outfile + ".all";
                    pedWriter = new StreamWriter(pedFileName, resumeRun);
                    if (!resumeRun)
                    {
                        pedWriter.WriteLine("$Scenario: " + name);
                        int i;
                        if (!popbase)
                        {
                            pedWriter.WriteLine();
                            pedWriter.Write("     ID;  Pop;Sex; Alive; Age;  damID; sireID;    F; ");
                            for (i = 0; i < istates; i++)
                                pedWriter.Write(isfuncs[i].Label.PadLeft(9) + ";");
                            pedWriter.Write("mtDNA");     // single mtDNA locus
                            for (i = 0; i < nnloci; i++)
                                pedWriter.Write("; a" + (i + 1).ToString() + "m; a" + (i + 1).ToString() + "p");
                        }
                        else // popbase
                        {
                            pedWriter.WriteLine("Population age-sex structure");
                            pedWriter.Write("     Pop;  Sex ");
                            for (i = 0; i <= maxage; i++)
                                pedWriter.Write(";  Age" + i.ToString());
                        }
                        pedWriter.WriteLine();
                        pedWriter.WriteLine();
                        pedWriter.WriteLine("$Iteration 1");
                    }
                    else if (iter0 < fullAnimList && nRuns > fullAnimList)
                    {
                        // When resuming, the next iteration's marker is appended only if that
                        // iteration is still among the first fullAnimList listed, and only when
                        // nRuns exceeds fullAnimList; e.g. iter0 3, fullAnimList 5, nRuns 10
                        // writes "$Iteration 4".
                        pedWriter.WriteLine();
                        pedWriter.WriteLine("$Iteration " + (iter0 + 1).ToString());
                    }
                }
                if (isAM && !name.Contains("choice("))       // AM prescription is not a list of prescriptions
                    return true;

                // By operator precedence this reads (!ST && !isSTbase) || STAllOutput, so either
                // kind of ST run gets a .run file only when all output is requested.
                if (!ST && !isSTbase || STAllOutput)
                {
                    runFileName = outfile + ".run";
                    // The .run header has two rows whose cells line up: the first names the owner
                    // of each column (a population, Metapopulation, or Global), and the second
                    // names the field. The leading "    " cell sits above "Iteration".
                    runWriter = new StreamWriter(runFileName, resumeRun);
                    if (!resumeRun)
                    {
                        runWriter.WriteLine("$Scenario: " + name);
                        runWriter.Write("    ");
                        if (!popbase)
                        {
                            // Each population block has five fixed fields plus one per population
                            // state. With nPops 2 the loop below adds nPops more blocks after the
                            // first, covering the second population and the metapopulation, which
                            // matches the three owner blocks written in the first row.
                            for (int i = 0; i < nPops; i++)
                            {
                                runWriter.Write("; " + pops[i].name + ";" + pops[i].name + ";" + pops[i].name + ";" + pops[i].name + ";" + pops[i].name);
                                for (int j = 1; j <= pstates; j++)
                                    runWriter.Write(";" + pops[i].name);
                            }
                            if (nPops > 1)
                            {
                                runWriter.Write("; Metapopulation;Metapopulation;Metapopulation;Metapopulation;Metapopulation");
                                for (int j = 1; j <= pstates; j++)
                                    runWriter.Write(";Metapopulation");
                            }
                            for (int i = 1; i <= gstates; i++)
                                runWriter.Write("; Global");
                            runWriter.WriteLine();
                            runWriter.Write("Iteration;YrExt;   N;GeneDiv;Inbreed;nAlleles");
                            for (int i = 1; i <= pstates; i++)
                                runWriter.Write("; PS" + i.ToString());
                            if (nPops > 1)
                            {
                                for (int j = 0; j < nPops; j++)
                                {
                                    runWriter.Write(";YrExt;  N;GeneDiv;Inbreed;nAlleles");
                                    for (int i = 1; i <= pstates; i++)
                                        runWriter.Write("; PS" + i.ToString());
                                }
                            }
                            for (int i = 1; i <= gstates; i++)
                                runWriter.Write("; GS" + i.ToString());
                        }
                        else    // popbase
                        {
                            // The population-based layout has only YrExt and N per block, with the
                            // same owner and block alignment as the individual-based layout.
                            for (int i = 0; i < nPops; i++)
                            {
                                runWriter.Write("; " + pops[i].name + ";" + pops[i].name);
                                for (int j = 1; j <= pstates; j++)
                                    runWriter.Write(";" + pops[i].name);
                            }
                            if (nPops > 1)
                            {
                                runWriter.Write("; Metapopulation;Metapopulation");
                                for (int j = 1; j <= pstates; j++)
                                    runWriter.Write(";Metapopulation");
                            }
                            for (int i = 1; i <= gstates; i++)
                                runWriter.Write("; Global");
                            runWriter.WriteLine();
                            runWriter.Write("Iteration;YrExt;   N");
                            for (int i = 1; i <= pstates; i++)
                                runWriter.Write("; PS" + i.ToString());
                            if (nPops > 1)
                            {
                                for (int j = 0; j < nPops; j++)
                                {
                                    runWriter.Write(";YrExt;  N");
                                    for (int i = 1; i <= pstates; i++)
                                        runWriter.Write("; PS" + i.ToString());
                                }
                            }
                            for (int i = 1; i <= gstates; i++)
                                runWriter.Write("; GS" + i.ToString());
                        }
                        runWriter.WriteLine();
                    }
                }   // end if (!ST || STAllOutput)

                if (isAM) return true;  // Don't do .dat and .out files for AM optimization

    // create the .dat file for output
                using (sw = new StreamWriter(DatFileName, false))
                {
                    // The .dat file is always truncated, even when resuming, and the saved .dat
                    // data was already read above. The opening lines describe the record fields in
                    // order.
                    sw.WriteLine("    Year (Census)");
                    sw.WriteLine("    Proportion of populations extant, SE");
                    sw.WriteLine("    Proportion of populations going extinct for the first time in year, SE");
                    sw.WriteLine("    Deterministic growth, Stochastic growth, SE, SD");
                    sw.WriteLine("    Mean population size (across extant populations), SE, SD");
                    sw.WriteLine("    Mean population size (across all populations), SE, SD");
                    if (!popbase)
                    {
                        sw.WriteLine("    Mean gene diversity (expected heterozygosity), SE, SD");
                        sw.WriteLine("    Mean inbreeding coefficient, SE, SD");
                        sw.WriteLine("    Mean number of alleles, SE, SD");
                        sw.WriteLine("    Mean number of lethal alleles, SE, SD");
                    }
                    else
                    {
                        // A placeholder plus three blank lines take the place of the four genetic
                        // description lines, so the remaining lines keep their positions in
                        // population-based runs.
                        sw.WriteLine("    Population-based model: No genetic data (12 skipped fields)");
                        sw.WriteLine();
                        sw.WriteLine();
                        sw.WriteLine();
                    }
                    sw.WriteLine("    Mean time to extinction, SE, SD");
                    sw.WriteLine("    Median time to extinction");
                    if (gstates > 0)
                        sw.WriteLine("    GSVars(" + gstates.ToString() + "): Mean, SE, SD");
                    if (pstates > 0)
                        sw.WriteLine("    PSVars(" + pstates.ToString() + "): Mean, SE, SD");
                    // The 31 fixed columns include the genetic ones even in population-based runs;
                    // each global and population state then adds a value, SE and SD column, with
                    // population-state labels taken from pops[0].
                    sw.Write("Year;PExtant;SE(PExtant);PExtinct;SE(PExtinct);det-r;stoch-r;SE(r);SD(r);N-extant;SE(N-extant);SD(N-extant);N-all;SE(N-all);SD(N-all);GeneDiv;SE(GD);SD(GD);Inbreed;SE(Inbr);SD(Inbr);nAlleles;SE(nAlleles);SD(nAlleles);nLethals;SE(nLethals);SD(nLethals);TE;SE(TE);SD(TE);medianTE");
                    for (int j = 0; j < gstates; j++)
                    {
                        string s = gsfuncs[j].Label;
                        sw.Write(";" + s + ";SE(" + s + ");SD(" + s + ")");
                    }
                    for (int j = 0; j < pstates; j++)
                    {
                        string s = pops[0].psfuncs[j].Label;
                        sw.Write(";" + s + ";SE(" + s + ");SD(" + s + ")");
                    }
                    sw.WriteLine();
                    // The scenario name follows the column header on its own line.
                    sw.WriteLine(name);
                    sw.Close();
                }
                // An ST run without STAllOutput stops after the .dat file, so the .yr, .N, .GD and
                // .gen files are not created.
                if ((ST || isSTbase) && !STAllOutput)
                    return true;

                // The .yr header has the population names padded to 25 characters. Each population
                // then gets 13 fixed census columns plus one column per global state and one per
                // population state, so the GS columns repeat in every population block.
                if (censusRuns > 0)         // create .yr file for output
                {
                    YrFileName = outfile + ".yr";
                    YrWriter = new StreamWriter(YrFileName, resumeRun);
                    if (!resumeRun)
                    {
                        YrWriter.WriteLine("$Scenario: " + name);
                        YrWriter.Write("$Populations: ");
                        for (int i = 0; i < nPops; i++)
                            YrWriter.Write(pops[i].name.PadRight(25));
                        YrWriter.WriteLine();
                        YrWriter.Write("Year (Census)");
                        for (int i = 0; i < nPops; i++)
                        {
                            YrWriter.Write(";    N;   AM;   AF;  Subadults; Juv; nDams; nBroods; nProgeny; nImmigrants; nEmigrants; nHarvested; nSupplemented; nTruncated");
                            for (int j = 1; j <= gstates; j++)
                                YrWriter.Write("; GS" + j.ToString());
                            for (int j = 1; j <= pstates; j++)
                                YrWriter.Write("; PS" + j.ToString());
                        }
                        YrWriter.WriteLine();
                    }
                }
                // One .N file per population, plus "<stem>_Metapopulation.N" when there is more
                // than one population, using the same year or year-census column names as the GS
                // files; readNfiles later skips the two header lines written here.
                if (outNFlag)
                {
                    foreach (Population pat in pops)
                    {
                        string pname = outfile + "_" + pat.name + ".N";
                        pat.NWriter = new StreamWriter(pname, resumeRun);
                        if (!resumeRun)
                        {
                            pat.NWriter.WriteLine("$Scenario: " + name + "    Population: " + pat.name);
                            pat.NWriter.Write("N(0)");
                            if (nCensus == 1)
                            {
                                for (int i = 1; i <= nYears; i++)
                                    pat.NWriter.Write("; N(" + i.ToString() + ")");
                            }
                            else
                            {
                                for (int i = 1; i <= nYears; i++)
                                    for (int j = 1; j <= nCensus; j++)
                                        pat.NWriter.Write("; N(" + i.ToString() + "-" + j.ToString() + ")");
                            }
                        }
                    }
                    if (nPops > 1)
                    {
                        string mname = outfile + "_Metapopulation.N";
                        metapop.NWriter = new StreamWriter(mname, resumeRun);
                        if (!resumeRun)
                        {
                            metapop.NWriter.WriteLine("$Scenario: " + name + "    Metapopulation");
                            metapop.NWriter.Write("N(0)");
                            if (nCensus == 1)
                            {
                                for (int i = 1; i <= nYears; i++)
                                    metapop.NWriter.Write("; N(" + i.ToString() + ")");
                            }
                            else
                            {
                                for (int i = 1; i <= nYears; i++)
                                    for (int j = 1; j <= nCensus; j++)
                                        metapop.NWriter.Write("; N(" + i.ToString() + "-" + j.ToString() + ")");
                            }
                        }
                    }
                }   // end scenario->outNflag

                // Gene diversity files exist only in individual-based runs and follow the same
                // per-population and metapopulation layout as the .N files.
                if (!popbase && outHFlag)
                {
                    foreach (Population pat in pops)
                    {
                        string pname = outfile + "_" + pat.name + ".GD";
                        pat.HWriter = new StreamWriter(pname, resumeRun);
                        if (!resumeRun)
                        {
                            pat.HWriter.WriteLine("$Scenario: " + name + "    Population: " + pat.name);
                            pat.HWriter.Write("GD(0)");
                            if (nCensus == 1)
                            {
                                for (int i = 1; i <= nYears; i++)
                                    pat.HWriter.Write("; GD(" + i.ToString() + ")");
                            }
                            else
                            {
                                for (int i = 1; i <= nYears; i++)
                                    for (int j = 1; j <= nCensus; j++)
                                        pat.HWriter.Write("; GD(" + i.ToString() + "-" + j.ToString() + ")");
                            }
                        }
                    }
                    if (nPops > 1)
                    {
                        string mname = outfile + "_Metapopulation.GD";
                        metapop.HWriter = new StreamWriter(mname, resumeRun);
                        if (!resumeRun)
                        {
                            metapop.HWriter.WriteLine("$Scenario: " + name + "    Metapopulation");
                            metapop.HWriter.Write("GD(0)");
                            if (nCensus == 1)
                            {
                                for (int i = 1; i <= nYears; i++)
                                    metapop.HWriter.Write("; GD(" + i.ToString() + ")");
                            }
                            else
                            {
                                for (int i = 1; i <= nYears; i++)
                                    for (int j = 1; j <= nCensus; j++)
                                        metapop.HWriter.Write("; GD(" + i.ToString() + "-" + j.ToString() + ")");
                            }
                        }
                    }
                }   // end scenario->outHFlag

                if (!popbase && outAlleleFreqs)
                {
                    // The .gen file is always truncated and gets only its title lines here.
                    genFileName = outfile + ".gen";
                    using (sw = new StreamWriter(genFileName, false))
                    {
                        sw.WriteLine("$Scenario: " + name);
                        sw.WriteLine("$  Final allele frequencies and probabilities of retention, tallied across extant populations.");
                        sw.Write("     ");
                        sw.Close();
                    }
                }

                // ST runs that reach this point (only with STAllOutput) still skip the .out and
                // animation files.
                if (ST || isSTbase)
                    return true;
            // create the .out file for output
                using (sw = new StreamWriter(OutFileName, false))
                {
                    // The .out file is always truncated, even when resuming; any saved .out data
                    // was already read above.
                    sw.WriteLine("Results from VORTEX " + vpj.vversion.ToString());
                    if (vpj.popbase)
                    {
                        sw.WriteLine();
                        sw.WriteLine("  Ran as a population-based model");
                        sw.WriteLine();
                    }
                    sw.WriteLine("Project: " + vpj.name);
                    sw.WriteLine("Scenario: " + name);
                    sw.Close();
                    if (!popbase && (animListFlag > 0))  // for animation file
                    {
                        // Only the header of the animation file is written; it is closed at once,
                        // appended to on resume, and opened inside the .out using block after sw
                        // has been closed.
                        animFileName = outfile + ".ani";
                        sw2 = new StreamWriter(animFileName, resumeRun);
                        if (!resumeRun)
                        {
                            sw2.WriteLine("$Scenario: " + name);
                        }
                        sw2.Close();
                    }
                }
            }
            catch
            {
                // Any failure while opening the writers returns false, keeping the first recorded
                // error text.
                if (vpj.v10Error == "OK")
                    vpj.v10Error = "Error creating files for output";
                return false;
            }
            return true;
        }   // end setfiles

        public bool readNfiles()
        {
            // Rebuilds each population's ryN from "<stem>_<pop>.N", one list per data row, with
            // cells split on ';'; e.g. "50;48;47" becomes [50, 48, 47]. Any failure, such as a
            // missing file or a cell that is not an integer (including the empty cell produced by
            // a trailing ';'), leaves every ryN empty and returns false.
            try
            {
                // When setfiles has not run, the stem is rebuilt with the same formula so the
                // paths match the files it wrote.
                if (outfile == null || outfile.Length == 0)
                    outfile = vpj.outpath + vpj.name + "_" + name;
                foreach (Population pat in pops)
                {
                    using (StreamReader sr = new StreamReader(outfile + "_" + pat.name + ".N"))
                    {
                        pat.ryN = new List<List<int>>();
                        // Two lines are skipped: the "$Scenario" line and the column-name line.
                        string row = sr.ReadLine();   // skip header lines
                        row = sr.ReadLine();
                        while ((row = sr.ReadLine()) != null)
                        {
                            List<int> tempint = new List<int>();
                            string[] splitrow = row.Split(new char[] { ';' });
                            for (int i = 0; i < splitrow.Length; i++)
                                tempint.Add(Convert.ToInt32(splitrow[i]));
                            pat.ryN.Add(tempint);
                        }
                        sr.Close();
                    }
                }
                // The metapopulation file is looked up by metapop.name, while setfiles writes
                // "_Metapopulation.N", so the two must agree for this read to succeed.
                if (nPops > 1)
                {
                    metapop.ryN = new List<List<int>>();
                    using (StreamReader sr = new StreamReader(outfile + "_" + metapop.name + ".N"))
                    {
                        string row = sr.ReadLine();
                        row = sr.ReadLine();
                        while ((row = sr.ReadLine()) != null)
                        {
                            List<int> tempint = new List<int>();
                            string[] splitrow = row.Split(new char[] { ';' });
                            for (int i = 0; i < splitrow.Length; i++)
                                tempint.Add(Convert.ToInt32(splitrow[i]));
                            metapop.ryN.Add(tempint);
                        }
                        sr.Close();
                    }
                }
            }
            catch
            {
                // The lists are reset for all populations, including any that had loaded before
                // the failure, so callers never see partial data.
                foreach (Population pat in pops)
                    pat.ryN = new List<List<int>>();
                if (nPops > 1)
                    metapop.ryN = new List<List<int>>();
                return false;
            }
            return true;
        }
        public bool readGDfiles()
        {
            try
            {
                if (outfile == null || outfile.Length == 0)
                    outfile = vpj.outpath + vpj.name + "_" + name;
                foreach (Population pat in pops)
                {
                    using (StreamReader sr = new StreamReader(outfile + "_" + pat.name + ".GD"))
                    {
                        pat.ryGD = new List<List<double>>();
                        string row = sr.ReadLine();   // skip header lines
                        row = sr.ReadLine();
                        while ((row = sr.ReadLine()) != null)
                        {
                            List<double> tempint = new List<double>();
                            string[] splitrow = row.Split(new char[] { ';' });
                            for (int i = 0; i < splitrow.Length; i++)
                                tempint.Add(Convert.ToDouble(splitrow[i]));
                            pat.ryGD.Add(tempint);
                        }
                        sr.Close();
                    }
                }
                if (nPops > 1)
                {
                    metapop.ryGD = new List<List<double>>();
                    using (StreamReader sr = new StreamReader(outfile + "_" + metapop.name + ".GD"))
                    {
                        string row = sr.ReadLine();
                        row = sr.ReadLine();
                        while ((row = sr.ReadLine()) != null)
                        {
                            List<double> tempint = new List<double>();
                            string[] splitrow = row.Split(new char[] { ';' });
                            for (int i = 0; i < splitrow.Length; i++)
                                tempint.Add(Convert.ToDouble(splitrow[i]));
                            metapop.ryGD.Add(tempint);
                        }
                        sr.Close();
                    }
                }
            }
            catch
            {
                foreach (Population pat in pops)
                    pat.ryGD = new List<List<double>>();
                if (nPops > 1)
                    metapop.ryGD = new List<List<double>>();
                return false;
            }
            return true;
        }
        public bool readPSfiles(string sv)
        {
            // sv is the file extension, e.g. "PS1" reads "<stem>_<pop>.PS1" into each population's
            // rySV, with the same two skipped header lines and the same all-or-nothing reset on
            // failure.
            try
            {
                if (outfile == null || outfile.Length == 0)
                    outfile = vpj.outpath + vpj.name + "_" + name;
                foreach (Population pat in pops)
                {
                    using (StreamReader sr = new StreamReader(outfile + "_" + pat.name + "." + sv))
                    {
                        pat.rySV = new List<List<double>>();
                        string row = sr.ReadLine();   // skip header lines
                        row = sr.ReadLine();
                        while ((row = sr.ReadLine()) != null)
                        {
                            List<double> tempint = new List<double>();
                            string[] splitrow = row.Split(new char[] { ';' });
                            for (int i = 0; i < splitrow.Length; i++)
                                tempint.Add(Convert.ToDouble(splitrow[i]));
                            pat.rySV.Add(tempint);
                        }
                        sr.Close();
                    }
                }
                // No metapopulation PS file is written by setfiles, so the metapopulation's rySV
                // is just emptied.
                if (nPops > 1)
                    metapop.rySV = new List<List<double>>();
            }
            catch
            {
                foreach (Population pat in pops)
                    pat.rySV = new List<List<double>>();
                if (nPops > 1)
                    metapop.rySV = new List<List<double>>();
                return false;
            }
            return true;
        }
        public bool readGSfiles(string sv)
        {
            // Reads the single global file "<stem>.<sv>", e.g. "GS2", because global states have
            // no per-population files.
            try
            {
                if (outfile == null || outfile.Length == 0)
                    outfile = vpj.outpath + vpj.name + "_" + name;
                using (StreamReader sr = new StreamReader(outfile + "." + sv))
                {
                    // The lists are reset only after the file opened successfully; a missing file
                    // goes straight to the catch, which empties them anyway.
                    for (int i = 0; i < pops.Count; i++)
                        pops[i].rySV = new List<List<double>>();
                    if (nPops > 1)
                        metapop.rySV = new List<List<double>>();
                    string row = sr.ReadLine();   // skip header lines
                    row = sr.ReadLine();
                    while ((row = sr.ReadLine()) != null)
                    {
                        List<double> tempint = new List<double>();
                        string[] splitrow = row.Split(new char[] { ';' });
                        for (int i = 0; i < splitrow.Length; i++)
                            tempint.Add(Convert.ToDouble(splitrow[i]));
                        // The same row list object is added to every population's and the
                        // metapopulation's rySV, so all of them share rows and a change made
                        // through one is seen by all.
                        for (int i = 0; i < pops.Count; i++)
                            pops[i].rySV.Add(tempint);
                        if (nPops > 1)
                            metapop.rySV.Add(tempint);
                    }
                    sr.Close();
                }
            }
            catch
            {
                foreach (Population pat in pops)
                    pat.rySV = new List<List<double>>();
                if (nPops > 1)
                    metapop.rySV = new List<List<double>>();
                return false;
            }
            return true;
        }
    }
#endregion
}   // end namespace vortex10lib
