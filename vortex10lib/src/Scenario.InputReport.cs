/*
 * Writes a scenario's settings as plain text into two files that share one base path, built from
 * the project output path, the project name and the scenario name. The first is a .notes file that
 * holds only the notes sections that are not blank or placeholders. The second is a .inp file that
 * reports every input setting in a fixed section order. writeInput calls writeNotes first and
 * stops if it returns false, so a successful writeInput has rewritten both files. Both methods
 * return true at once for scenarios flagged isAM, isSTbase or ST. On an exception both record a
 * message in vpj.v10Error only while it still reads "OK", which keeps the first error, and then
 * return false.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace vortex10lib
{
    public partial class Scenario
    {
        /// <summary>
        /// Returns true when the .notes file is written or the scenario is skipped. Returns false
        /// when the base path is too long or when any exception is thrown while writing.
        /// </summary>
        public bool writeNotes()
        //write out just the notes assocated with the scenario
        {
            try
            {
                // These three kinds of scenario write no notes file. Returning true lets callers
                // treat the skip as a success rather than an error.
                if (isAM || isSTbase || ST) { return true; }
                //make output into path+project_scenario
                outfile = vpj.outpath + vpj.name + "_" + this.name;
                // Only the .notes file name is built here. The six-character suffix is not part of
                // the length check below.
                String inpfile = this.outfile + ".notes";

                //check path+filename length
                if (outfile.Length > 246)
                {
                    // The limit is tested on the base path before any file is opened, so an
                    // overlong name shows a message box and creates nothing.
                    MessageBox.Show("Path+Projectname+scenarioName (" + outfile + ") is too long.");
                    // Unlike the catch path, this failure leaves vpj.v10Error unchanged and
                    // reports only through the message box.
                    return false;
                }

                // Passing false for append truncates any earlier .notes file, so the file holds
                // only the notes as they are now.
                using (System.IO.StreamWriter outp = new System.IO.StreamWriter(inpfile, false))
                {

                    //coordinate with project's notes
                    if (vpj.vprojnotes.Trim() != "" && vpj.vprojnotes != "Empty") { outp.WriteLine("Project Notes: " + vpj.vprojnotes); }
                    // Each section is written only when its text is not blank after trimming and
                    // is not the literal "Empty". The blank line written before each heading keeps
                    // sections apart.
                    if (this.notes.Trim() != "" && this.notes != "Empty") { outp.WriteLine(); outp.WriteLine("Scenario notes: " + this.notes); }

                    // Settings notes also skip the text "Notes here?", compared after trimming. No
                    // other section tests for that text.
                    if (this.SceneNotes.Trim() != "" && this.SceneNotes.Trim() != "Notes here?" && this.SceneNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Scenario Settings Notes: " + this.SceneNotes); }
                    // The remaining sections follow the same order in which their notes appear in
                    // the .inp report.
                    if (this.SpeciesNotes.Trim() != "" && this.SpeciesNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Species Description Notes: " + this.SpeciesNotes); }
                    if (this.StateVarNotes.Trim() != "" && this.StateVarNotes != "Empty") { outp.WriteLine(); outp.WriteLine("State Variables Notes: " + this.StateVarNotes); }
                    if (this.DispersalNotes.Trim() != "" && this.DispersalNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Dispersal Notes: " + this.DispersalNotes); }
                    if (this.ReproSystemNotes.Trim() != "" && this.ReproSystemNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Reproductive System Notes: " + this.ReproSystemNotes); }
                    if (this.ReproRatesNotes.Trim() != "" && this.ReproRatesNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Reproductive Rates Notes: " + this.ReproRatesNotes); }
                    if (this.MortalityNotes.Trim() != "" && this.MortalityNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Mortality Notes: " + this.MortalityNotes); }
                    if (this.CatastropheNotes.Trim() != "" && this.CatastropheNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Catastrophe Notes: " + this.CatastropheNotes); }
                    if (this.MateMonopNotes.Trim() != "" && this.MateMonopNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Mate Monopolization Notes: " + this.MateMonopNotes); }
                    if (this.InitNNotes.Trim() != "" && this.InitNNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Initial Population Size Notes: " + this.InitNNotes); }
                    if (this.KNotes.Trim() != "" && this.KNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Carrying Capacity Notes: " + this.KNotes); }
                    if (this.HarvestNotes.Trim() != "" && this.HarvestNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Harvest Notes: " + this.HarvestNotes); }
                    if (this.SupplementationNotes.Trim() != "" && this.SupplementationNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Supplementation Notes: " + this.SupplementationNotes); }
                    if (this.GeneticsNotes.Trim() != "" && this.GeneticsNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Genetics Notes: " + this.GeneticsNotes); }
                    // The explicit Close ends the normal path. The using block still disposes the
                    // writer if a WriteLine throws first.
                    outp.Close();
                }//writer block
            }//try
            catch
            {
                // An existing message other than "OK" is left in place, so the earliest failure
                // recorded on the project is the one the caller sees.
                if (vpj.v10Error == "OK") { vpj.v10Error = "Error when writing Scenario notes to .notes file"; }
                return false;
            }//catch
            // Only a completed write or a skipped scenario reaches this point.
            return true;
        }//writeNotes

        /// <summary>
        /// Builds the full parameter report in one pass. Its order is: header and run settings,
        /// event sequence, extinction and inbreeding, state variables, dispersal, reproductive
        /// system, per-population rates and management, translocation, then genetics. Returns false
        /// if writeNotes fails or if any exception is thrown while writing.
        /// </summary>
        public bool writeInput()
        //write out .inp files associated with the scenario
        {

            // This is the same skip rule as in writeNotes. It is checked before the try, so
            // skipped scenarios never reach writeNotes or open a file.
            if (ST || isSTbase || isAM) { return true; }
            try
            {
                // writeNotes has already either set vpj.v10Error or shown a message box, so this
                // only passes false on. In that case the .inp file is not opened and any earlier
                // copy is left as it was.
                if (!writeNotes()) { return false; }//error handling within writeNotes
                // This rebuilds the same base path that writeNotes set. No length check is made on
                // this path.
                this.outfile = vpj.outpath + vpj.name + "_" + this.name;
                // The .inp file is overwritten on every call because append is false.
                using (System.IO.StreamWriter outp = new System.IO.StreamWriter(this.outfile + ".inp", false))
                {
                    // The banner line includes the project's version string.
                    outp.WriteLine("VORTEX " + vpj.vversion + " -- simulation of population dynamics");
                    outp.WriteLine();
                    outp.WriteLine("Project: " + vpj.name);
                    outp.WriteLine();
                    if (vpj.vprojnotes.Trim() != "" && vpj.vprojnotes != "Empty") { outp.WriteLine("Project Notes: " + vpj.vprojnotes); outp.WriteLine(); }
                    outp.WriteLine("Scenario: " + this.name);
                    outp.WriteLine();
                    string s;
                    // This is the time of writing, not a scenario setting. It is formatted with a
                    // two-digit day first, then a two-digit month, then a four-digit year.
                    DateTime today = DateTime.Now;
                    s = today.ToString("dd/MM/yyyy");
                    outp.WriteLine(s);
                    if (this.notes.Trim() != "" && this.notes != "Empty") { outp.WriteLine(); outp.WriteLine("Scenario notes: " + this.notes); }

                    outp.WriteLine();
                    // For example, nPops 3, nYears 100 and nRuns 500 print "  3 populations
                    // simulated for 100 years for 500 iterations".
                    outp.WriteLine("  " + this.nPops.ToString() + " populations simulated for " + this.nYears.ToString() + " years for " + this.nRuns.ToString() +
                        " iterations");
                    if (excludeLastPop) { outp.WriteLine("  Last population omitted from metapopulation tallies."); }
                    if (dynamicISupdate) { outp.WriteLine("  Population-level variables updated for each individual during ISupdate."); }
                    outp.WriteLine();

                    // The null test comes before Count so that a missing list is simply skipped.
                    // Only the scenario's list is tested, but the printed line joins the
                    // project-level and scenario-level option strings.
                    if (this.undocOptions != null && this.undocOptions.Count > 0)
                    {
                        outp.Write("  Undocumented options:");
                        outp.Write(" " + vpj.undocString + " " + this.undocString);
                        outp.WriteLine();
                    }

                    if (this.SceneNotes.Trim() != "" && this.SceneNotes.Trim() != "Notes here?" && this.SceneNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Scenario Settings Notes: " + this.SceneNotes); }


                    outp.WriteLine();
                    outp.WriteLine("Sequence of events in each time cycle:");
                    // Each step prints through its own ToString, in the order the scenario stores
                    // its steps.
                    foreach (Step step in this.steps)
                    {
                        outp.WriteLine("  " + step.ToString());
                    }
                    outp.WriteLine();
                    // ExtDefFunc chooses between the scenario's own extinction expression and the
                    // default rule of no males or no females.
                    if (this.ExtDefFunc)
                    {
                        outp.WriteLine("Extinction defined by: " + this.ExtDef.ToString());
                    }
                    else
                    {
                        outp.WriteLine("Extinction defined as no males or no females.");
                    }
                    if (this.SpeciesNotes.Trim() != "" && this.SpeciesNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Species Description Notes: " + this.SpeciesNotes); }
                    // lethals is printed as the percentage of lethalEquiv due to recessive
                    // lethals. The remainder is described in text, not computed.
                    if (this.InbrDepr)
                    {
                        outp.WriteLine();
                        outp.WriteLine("Inbreeding depression with a genetic load consisting of ");
                        outp.WriteLine("  " + this.lethalEquiv.ToString() + " total lethal equivalents per individual, of which");
                        outp.WriteLine("  " + this.lethals.ToString() + "% are due to recessive lethals,");
                        outp.WriteLine("  and the remainder are lethal equivalents not subjected to removal by selection.");
                    }
                    else
                    {
                        outp.WriteLine();
                        outp.WriteLine("No inbreeding depression.");
                    }
                    //state variables
                    if (this.StateVarNotes.Trim() != "" && this.StateVarNotes != "Empty") { outp.WriteLine(); outp.WriteLine("State Variables Notes: " + this.StateVarNotes); }
                    // The heading appears only when there is at least one global state variable.
                    // The loop then numbers them from 1, so gsfuncs[0] prints as GS1.
                    if (this.gstates > 0) { outp.WriteLine(); outp.WriteLine("Global state variables"); }
                    for (int j = 0; j < this.gstates; j++)
                    {
                        outp.Write("  GS" + (j + 1).ToString());
                        outp.Write(": " + this.gsfuncs[j].Label);
                        outp.Write("    Initialization: " + this.gsfuncs[j].InitState.ToString());
                        outp.WriteLine("    Transition: " + this.gsfuncs[j].TransState.ToString());

                    }
                    outp.WriteLine();
                    outp.WriteLine("Populations:");
                    // Each population holds its own psfuncs, so they are listed inside each
                    // population. One pstates count bounds every population's list, so each
                    // psfuncs needs at least pstates entries.
                    for (int k = 0; k < this.nPops; k++)
                    {

                        outp.WriteLine();
                        outp.WriteLine("  " + this.pops[k].name);
                        if (this.pstates > 0)
                        {
                            outp.WriteLine("  Population state variables");
                            for (int j = 0; j < this.pstates; j++)
                            {
                                outp.Write("  PS" + (j + 1).ToString());
                                outp.Write(": " + this.pops[k].psfuncs[j].Label);
                                outp.Write("    Initialization: " + this.pops[k].psfuncs[j].InitState.ToString());
                                outp.WriteLine("      Transition: " + this.pops[k].psfuncs[j].TransState.ToString());
                            }
                        }
                    }
                    // Individual state variables are scenario-level. Each line also shows its
                    // birth function and is numbered from 1, so isfuncs[0] prints as IS1.
                    if (this.istates > 0) { outp.WriteLine(); outp.WriteLine("Individual state variables"); }
                    for (int j = 0; j < this.istates; j++)
                    {
                        outp.Write("  IS" + (j + 1).ToString());
                        outp.Write(": " + this.isfuncs[j].Label);
                        outp.Write("    Initialization: " + this.isfuncs[j].InitState.ToString());
                        outp.Write("    Birth function: " + this.isfuncs[j].BirthState.ToString());
                        outp.WriteLine("    Transition: " + this.isfuncs[j].TransState.ToString());
                    }
                    //default variables
                    if (this.defaultVars.Count > 0) { outp.WriteLine(); outp.WriteLine("Default Variable Values"); }
                        // All default name and value pairs go on one line, each preceded by two
                        // spaces. defaultVars and defaultVals are read at the same index, so
                        // defaultVals needs at least as many entries. The WriteLine after the loop
                        // runs even when there are none.
                        for (int j = 0; j < this.defaultVars.Count; j++)
                        {
                            outp.Write("  " + this.defaultVars[j] + " = " + this.defaultVals[j].ToString());
                        }
                        outp.WriteLine();

                    // Correlation of EV and dispersal are reported only when there are two or more
                    // populations. With one population this whole block is skipped, including the
                    // dispersal notes.
                    if (this.nPops > 1)
                    {
                        outp.WriteLine();
                        outp.WriteLine("Correlation of EV among populations = " + this.evpopcorrfunc.ToString());
                        if (this.DispersalNotes.Trim() != "" && this.DispersalNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Dispersal Notes: " + this.DispersalNotes); }

                        //dispersal
                        if (this.msex != Sex.Neither)
                        {
                            // This runs only when some sex disperses. Exactly one of the three
                            // labels below matches, and the age range then completes the same
                            // line.
                            outp.WriteLine();
                            if (this.msex == Sex.Female)
                            {
                                outp.Write("Females disperse,");

                            }
                            if (this.msex == Sex.Male)
                            {
                                outp.Write("Males disperse,");
                            }
                            if (this.msex == Sex.Both)
                            {
                                outp.Write("Both sexes disperse,");
                            }
                            outp.WriteLine(" from age " + this.lmage.ToString() + " to age " + this.umage.ToString());
                            outp.WriteLine("Survival during dispersal: " + this.msurvfunc.ToString());
                            // disperseSaturated adds a line. A null emfunc means no modifier, so
                            // that line is left out.
                            if (this.disperseSaturated) { outp.WriteLine("  No dispersal into saturated populations"); }
                            if (this.emfunc != null) { outp.WriteLine("Modifier applied to dispersal matrix: " + this.emfunc.ToString()); }
                            outp.WriteLine();

                            // disperseN changes only the heading, counts or percents. The matrix
                            // values print as they are stored.
                            if (this.disperseN) { outp.WriteLine("Dispersal rates (as counts), from source (row) to destination (column):"); }
                            else { outp.WriteLine("Dispersal rates (as percents), from source (row) to destination (column):"); }

                            //write header row
                            outp.Write("                ");
                            for (int i = 0; i < this.nPops; i++)
                            {
                                // The header starts with 16 spaces for the row-label column, then
                                // one column per population: the name padded to 12 plus 2 spaces.
                                // Names longer than 12 characters are not cut, so they widen their
                                // column.
                                outp.Write(this.pops[i].name.PadRight(12) + "  ");
                            }
                            outp.WriteLine();
                            for (int i = 0; i < this.nPops; i++)
                            {
                                // Each row begins with the source population's name. Rows are
                                // sources (index i) and columns are destinations (index j).
                                outp.Write("  " + this.pops[i].name.PadRight(12) + "     ");
                                for (int j = 0; j < this.nPops; j++)
                                {
                                    // The diagonal, a population to itself, is left as 15 spaces.
                                    // Every other cell is the value padded to 13 plus a space.
                                    if (i == j)
                                    {
                                        outp.Write("               ");
                                    }
                                    else
                                    {
                                        outp.Write(this.disperse[i, j].ToString().PadRight(13) + " ");
                                    }
                                }
                                outp.WriteLine();
                            }
                        }//msex != Neither
                    }//nPops > 1
                    //Reproductive System
                    outp.WriteLine();
                    outp.WriteLine("Reproductive System:");
                    if (this.ReproSystemNotes.Trim() != "" && this.ReproSystemNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Reproductive System Notes: " + this.ReproSystemNotes); }

                    outp.WriteLine();
                    // Five mating systems are matched. Because the enum values differ, at most one
                    // line is written, and a value outside these five writes no mating line.
                    if (this.mp == MateSystem.Hermaphroditic)
                        outp.WriteLine("  Hermaphroditic breeding");
                    else if (this.mp == MateSystem.Monogamy)
                        outp.WriteLine("  Monogamy, with new selection of mates each year");
                    if (this.mp == MateSystem.Polygamy)
                        outp.WriteLine("  Polygyny, with new selection of mates each year");
                    if (this.mp == MateSystem.LTMonogamy)
                        outp.WriteLine("  Monogamy, with pairs maintained across years");
                    if (this.mp == MateSystem.LTPolygamy)
                        outp.WriteLine("  Polygyny, with pairs maintained across years");
                    outp.WriteLine("  Females breed from age " + this.fba.ToString() + " to age " + this.fmaxba.ToString());
                    outp.WriteLine("  Males breed from age " + this.mba.ToString() + " to age " + this.mmaxba.ToString());
                    outp.WriteLine("  Maximum age of survival: " + this.maxage.ToString());
                    outp.WriteLine("  Sex ratio (percent males) at birth: " + this.sexratio.ToString());
                    // A positive DepKids means offspring depend on the dam. A negative value
                    // prints its magnitude with the note that offspring survive the dam's death,
                    // so -2 prints "2 years". Zero writes neither line.
                    if (this.DepKids > 0)
                    {
                        outp.WriteLine("  Offspring are dependent on dams for " + this.DepKids.ToString() +
                            " years");
                    }
                    if (this.DepKids < 0)
                    {
                        outp.WriteLine("  Offspring remain with their dams for " + (-this.DepKids).ToString() +
                            " years, but do not die if the dam dies.");
                    }
                    outp.WriteLine();
                    outp.WriteLine("Correlation of EV between reproduction and survival = " + this.EVldcorrfunc.ToString());
                    outp.WriteLine();
                    // usingBeta only selects which of the two sampling distributions is named.
                    if (this.usingBeta)
                    { outp.WriteLine("EV sampled from Beta distributions."); }
                    else { outp.WriteLine("EV sampled from binomial distributions."); }

                    // writeMgmt becomes true when any population uses supplementation. Later it
                    // decides whether supplement allele frequencies are listed in the genetics
                    // section.
                    Boolean writeMgmt = false;
                    if (this.ReproRatesNotes.Trim() != "" && this.ReproRatesNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Reproductive Rates Notes: " + this.ReproRatesNotes); }
                    if (this.MortalityNotes.Trim() != "" && this.MortalityNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Mortality Notes: " + this.MortalityNotes); }
                    if (this.CatastropheNotes.Trim() != "" && this.CatastropheNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Catastrophe Notes: " + this.CatastropheNotes); }
                    if (this.MateMonopNotes.Trim() != "" && this.MateMonopNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Mate Monopolization Notes: " + this.MateMonopNotes); }
                    if (this.InitNNotes.Trim() != "" && this.InitNNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Initial Population Size Notes: " + this.InitNNotes); }
                    if (this.KNotes.Trim() != "" && this.KNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Carrying Capacity Notes: " + this.KNotes); }
                    if (this.HarvestNotes.Trim() != "" && this.HarvestNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Harvest Notes: " + this.HarvestNotes); }
                    if (this.SupplementationNotes.Trim() != "" && this.SupplementationNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Supplementation Notes: " + this.SupplementationNotes); }
                    // One block per population, in pops order. Most values print through the
                    // ToString of the stored function or value, without evaluating them.
                    foreach (Population p1 in this.pops)
                    {
                        outp.WriteLine();
                        outp.WriteLine();
                        outp.WriteLine("Population specific rates for " + p1.name);
                        outp.WriteLine();
                        outp.WriteLine("  Percent of adult females breeding each year: " + p1.reprofun.ToString());
                        outp.WriteLine("    with EV(SD): " + p1.reprovarfun.ToString());
                        // The same polygfun value is labeled as the male breeding pool, or as the
                        // selfing percent for hermaphrodites.
                        if (this.mp != MateSystem.Hermaphroditic)
                        {
                            outp.WriteLine("  Percent of adult males in the pool of breeders: " + p1.polygfun.ToString());
                        }
                        else
                        {
                            outp.WriteLine("  Percent selfing: " + p1.polygfun.ToString());
                        }
                        // clonal may hold a Double or some other object. A Double is reported only
                        // when it is above zero, while any other type is always reported.
                        if (p1.clonal.GetType() != typeof(Double) || (Double)p1.clonal > 0.0D)
                        {
                            outp.WriteLine("  Percent clonal reproduction: " + p1.clonal.ToString());
                        }
                        // A population with no broods array writes no brood distribution.
                        if (p1.broods != null)
                        {
                            // The list is hidden only when the entry at maxBroods begins with
                            // "100" and entry 1 is not a Double below 100. For example, a last
                            // entry of "100" with a non-Double at index 1 hides it, while a last
                            // entry of "60" shows it.
                            if (!p1.broods[this.maxBroods].ToString().StartsWith("100") || (p1.broods[1].GetType() == typeof(Double) && (Double)p1.broods[1] < 100))
                            {
                                outp.WriteLine("  Distribution of number of broods per year:");
                                // Indices run from 0 through maxBroods inclusive, so broods needs
                                // maxBroods+1 entries. Only the last entry may be the marker
                                // "=fn", and it is then described as coming from the earlier
                                // entries instead of being printed.
                                for (int j = 0; j <= this.maxBroods; j++)
                                {
                                    if (j < this.maxBroods || p1.broods[j].ToString() != "=fn")
                                    {
                                        outp.WriteLine("    " + p1.broods[j].ToString() + " percent " + j.ToString() + " broods");
                                    }
                                    else
                                    {
                                        outp.WriteLine("    Last percent for " + j.ToString() + " broods is determined by prior functions");
                                    }
                                }
                            }
                        }
                        // useFullDistr selects a per-size table over a mean and SD. The table
                        // reads litsz from index 1 through maxLitSize, so index 0 is never
                        // printed, and only the last entry may be "=fn".
                        if (this.useFullDistr)
                        {
                            outp.WriteLine("  Brood size distribution:");
                            for (int j = 1; j <= this.maxLitSize; j++)
                            {
                                if (j < this.maxLitSize || p1.litsz[j].ToString() != "=fn")
                                {
                                    outp.WriteLine("    " + p1.litsz[j].ToString() + " percent size " + j.ToString());
                                }
                                else
                                {
                                    outp.WriteLine("    Last percent for size " + j.ToString() + " is determined by prior functions");
                                }
                            }
                        }
                        else
                        {
                            outp.WriteLine("  Normal distribution of brood size with mean: " + p1.litmeanfun.ToString() + " with SD: " + p1.litsdfun.ToString());
                        }
                        outp.WriteLine();
                        outp.WriteLine("  Female annual mortality rates (as percents):");
                        // g is the first age listed: 0 when age-0 mortality is enabled, otherwise
                        // 1, which drops the line for age 0 to 1. For example, fba 3 with g 1
                        // prints ages 1–2 and 2–3, then "After age 3" from index fba.
                        int g = 0;
                        if (this.EnableAge0Mort == false)
                        {
                            g = 1;
                        }
                        for (int j = g; j < this.fba; j++)
                        {
                            int k = j + 1;
                            outp.Write("    Age " + j.ToString() + " to " + k.ToString() + ":");
                            outp.WriteLine("    " + p1.dffun[j].ToString() + " with EV(SD): " + p1.dfvarfun[j].ToString());
                        }
                        outp.Write("    After age " + this.fba.ToString() + ":");
                        // dffun and dfvarfun need entries through index fba, because the adult
                        // rate is read at that index.
                        outp.WriteLine("    " + p1.dffun[this.fba].ToString() + " with EV(SD): " + p1.dfvarfun[this.fba].ToString());
                        // Males are skipped for hermaphrodites. Otherwise they use the same
                        // starting age g, run to mba, and read the adult rate at index mba.
                        if (this.mp != MateSystem.Hermaphroditic)
                        {
                            outp.WriteLine();
                            outp.WriteLine("  Male annual mortality rates (as percents):");
                            for (int j = g; j < this.mba; j++)
                            {
                                int k = j + 1;
                                outp.Write("    Age " + j.ToString() + " to " + k.ToString() + ":");
                                outp.WriteLine("    " + p1.dmfun[j].ToString() + " with EV(SD): " + p1.dmvarfun[j].ToString());
                            }
                            outp.Write("    After age " + this.mba.ToString() + ":");
                            outp.WriteLine("    " + p1.dmfun[this.mba].ToString() + " with EV(SD): " + p1.dmvarfun[this.mba].ToString());
                        }
                        // Catastrophe labels are scenario-wide and indexed with j, while frequency
                        // and severities come from this population's cats[j]. Each cats needs at
                        // least ncats entries.
                        for (int j = 0; j < this.ncats; j++)
                        {
                            outp.WriteLine();
                            int t = j + 1;
                            outp.WriteLine("  Catastrophe " + t.ToString() + ": " + this.catlabels[j]);

                            if (p1.cats[j].local)
                            {
                                outp.WriteLine("    Local impact");
                            }
                            else
                            {
                                outp.WriteLine("    Global impact");
                            }
                            outp.WriteLine("    Frequency (%): " + p1.cats[j].cfreqfunc.ToString());
                            outp.WriteLine("    Reproduction reduced by severity multiplier: " + p1.cats[j].lcsfunc.ToString());
                            outp.WriteLine("    Survival reduced by severity multiplier: " + p1.cats[j].dcsfunc.ToString());
                        }
                        outp.WriteLine();
                        outp.WriteLine("  Initial population size:");
                        // The age header has one column per entry in f0, each padded to 5 plus a
                        // space, followed by a Total column.
                        outp.Write("        Age   ");
                        //write header row
                        for (int j = 0; j < p1.f0.Count; j++)
                        {
                            outp.Write(j.ToString().PadLeft(5) + " ");
                        }
                        outp.WriteLine("  Total");
                        //females first
                        int T = 0;
                        // T sums the female counts so that the row ends with their total. For
                        // example, f0 {10, 5} prints 10, 5 and 15.
                        outp.Write("  Females   ");
                        for (int j = 0; j < p1.f0.Count; j++)
                        {
                            T += p1.f0[j];
                            outp.Write(p1.f0[j].ToString().PadLeft(5) + " ");
                        }
                        // Write is used, not WriteLine. The female row is ended by the WriteLine
                        // that starts the male row, or by the WriteLine below for hermaphrodites.
                        outp.Write(T.ToString().PadLeft(5));

                        //and then males
                        if (this.mp != MateSystem.Hermaphroditic)
                        {
                            int M = 0;
                            outp.WriteLine();
                            outp.Write("   Males     ");
                            for (int j = 0; j < p1.m0.Count; j++)
                            {
                                M += p1.m0[j];
                                outp.Write(p1.m0[j].ToString().PadLeft(5) + " ");
                            }
                            // The male total ends this row. The WriteLine after this block then
                            // leaves a blank line before carrying capacity.
                            outp.WriteLine(M.ToString().PadLeft(5));
                        }
                        outp.WriteLine();
                        outp.WriteLine("  Carrying capacity: " + p1.kfun.ToString());
                        outp.WriteLine("    with EV(SD):  " + p1.kvarfun.ToString());
                        // Kadults, AllowK and KPriority are scenario-level settings, so these
                        // lines repeat inside every population's block.
                        if (this.Kadults == true)
                        {
                            outp.WriteLine();
                            outp.WriteLine("Carrying capacity truncation applied when K is exceeded by: " + this.KNfunc.ToString());
                        }
                        if (this.AllowK == true)
                        {
                            outp.WriteLine();
                            outp.WriteLine("Carrying capacity truncation limited to individuals meeting criterion: " + this.KAllow.ToString());
                        }
                        // The magnitude of KPriority names the IS used to order deaths, and a
                        // negative sign adds dynamic updates. For example, -2 prints "IS2, with
                        // dynamic updates" and 3 prints "IS3".
                        if (this.KPriority != 0)
                        {
                            int xx = this.KPriority;
                            if (this.KPriority < 0)
                            {
                                xx = -xx;
                            }
                            outp.Write("  Deaths due to K truncation prioritized by IS" + xx.ToString());
                            if (this.KPriority < 0)
                            {
                                outp.WriteLine(", with dynamic updates");
                            }
                            else
                            {
                                outp.WriteLine();
                            }
                        }
                        // This local hides the scenario's maxage field. It is the larger of the
                        // two breeding ages and sets how many age columns the harvest and
                        // supplementation headers show.
                        int maxage;
                        if (this.fba > this.mba)
                        { maxage = this.fba; }
                        else
                        { maxage = this.mba; }

                        // j first holds the start year for the message, then is reused as the age
                        // index in the loops below.
                        if (p1.harvest == true)
                        {
                            outp.WriteLine();
                            int j = p1.harvStart;
                            // ISHarvest 0 means a plain harvest. A nonzero value reports that the
                            // numbered IS is set to 0 over the same year range.
                            if (this.ISHarvest == 0)
                            {
                                outp.WriteLine("  Harvest from year " + j.ToString() + " through year " + p1.harvEnd.ToString() + " by increments of " + p1.harvIncr.ToString());
                            }
                            else
                            {
                                outp.WriteLine("  IS" + this.ISHarvest.ToString() + " set to 0 from year " + j.ToString() + " through year " + p1.harvEnd.ToString() + " by increments of " + p1.harvIncr.ToString());
                            }
                            // A criterion whose text is exactly "1" is taken as always true and is
                            // not printed. The same rule applies to hcritfun below.
                            if (p1.hdensfun.ToString() != "1")
                            {
                                outp.WriteLine("    when " + p1.hdensfun.ToString());
                            }
                            if (p1.hcritfun.ToString() != "1")
                            {
                                outp.WriteLine("    of individuals that " + p1.hcritfun.ToString());
                            }
                            outp.Write("        Age");
                            for (j = 0; j <= maxage; j++)
                            { outp.Write(j.ToString().PadLeft(7) + " "); }
                            outp.WriteLine();
                            // Female cells run from index 0 through fba and male cells through
                            // mba, inclusive. hffun and hmfun need that many entries, and the
                            // header follows the larger of the two ages.
                            outp.Write("    Females");
                            for (j = 0; j <= this.fba; j++)
                            {
                                outp.Write(p1.hffun[j].ToString().PadLeft(7) + " ");
                            }
                            if (this.mp != MateSystem.Hermaphroditic)
                            {
                                outp.WriteLine();
                                outp.Write("      Males");
                                for (j = 0; j <= this.mba; j++)
                                {
                                    outp.Write(p1.hmfun[j].ToString().PadLeft(7) + " ");
                                }
                            }
                        }
                        // Setting writeMgmt here makes the genetics section list supplement allele
                        // frequencies when frequency files are used.
                        if (p1.supp == true)
                        {
                            writeMgmt = true;
                            outp.WriteLine();
                            outp.WriteLine();
                            int j = p1.suppStart;
                            outp.WriteLine("  Supplementation from year " + j.ToString() + " through year " + p1.suppEnd.ToString() + " by increments of " + p1.suppIncr.ToString());
                            if (p1.sdensfun.ToString() != "1")
                            {
                                outp.WriteLine("    when " + p1.sdensfun.ToString());
                            }
                            outp.Write("        Age");
                            for (j = 0; j <= maxage; j++)
                            { outp.Write(j.ToString().PadLeft(7) + " "); }
                            outp.WriteLine();
                            outp.Write("    Females");
                            for (j = 0; j <= this.fba; j++)
                            {
                                outp.Write(p1.sffun[j].ToString().PadLeft(7) + " ");
                            }
                            if (this.mp != MateSystem.Hermaphroditic)
                            {
                                outp.WriteLine();
                                outp.Write("      Males");
                                for (j = 0; j <= this.mba; j++)
                                {
                                    outp.Write(p1.smfun[j].ToString().PadLeft(7) + " ");
                                }
                            }
                        }
                        // Ends the last harvest or supplementation row, or adds a spacer line when
                        // neither is used.
                        outp.WriteLine();
                    }
                    // A HoldingPen below 1 falls back to the last population, counted from 1. For
                    // example, nPops 4 prints "population 4".
                    if (this.translocateFlag)
                    {
                        outp.WriteLine();
                        int hp = this.HoldingPen;
                        if (hp < 1)
                        { hp = this.nPops; }
                        outp.WriteLine("Translocation via population " + hp.ToString());
                        outp.WriteLine("  with % survival during harvest: " + this.translocateSurv.ToString());
                        outp.WriteLine("  and % survival during supplementation: " + this.translocateRelSurv.ToString());
                        // Criteria that are null, blank or exactly "1" are left out as having no
                        // effect. The translocateIf check below uses the same rule.
                        if (this.translocateCriteria != null && this.translocateCriteria.ToString().Trim() != "" && this.translocateCriteria.ToString() != "1")
                        {
                            outp.WriteLine("Translocation criteria for releasing animals: " + this.translocateCriteria.ToString());
                        }
                        if (this.translocateIf != null && this.translocateIf.ToString().Trim() != "" && this.translocateIf.ToString() != "1")
                        {
                            outp.WriteLine("Criteria for Translocation (rather than Supplementation): " + this.translocateIf.ToString());
                        }
                        if (this.translocateRandomSequence == true)
                        {
                            outp.WriteLine("Translocation into populations done in random order.");
                        }
                    }
                    outp.WriteLine();
                    outp.WriteLine();
                    // genOptions becomes true when any population uses a genetic management
                    // setting, and the loop stops at the first match. A non-null maxnmates counts,
                    // and so does setKin text other than "0".
                    Boolean genOptions = false;
                    foreach (Population p1 in this.pops)
                    {
                        if (p1.maintainK == true || p1.avoidI == true || p1.MKpair == true || p1.maxnmates != null || p1.pairflag == true || p1.setKin.ToString() != "0")
                        {
                            genOptions = true;
                            break;
                        }
                    }
                    // The whole genetics section, including mutation and per-population
                    // management, is written only when at least one of these settings is present.
                    if (this.useStudbook || this.nnloci > 1 || this.readFreqFile == true || genOptions || this.mkGDflag)
                    {
                        outp.WriteLine("Genetics options:");
                        if (this.GeneticsNotes.Trim() != "" && this.GeneticsNotes != "Empty") { outp.WriteLine(); outp.WriteLine("Genetics Notes: " + this.GeneticsNotes); }

                        outp.WriteLine();
                        if (this.useStudbook)
                        {
                            outp.WriteLine("  Initial population obtained from: " + this.studfile);
                        }
                        if (this.studbookAppend)
                        {
                            outp.WriteLine("  Studbook population appended to any default initial population");
                        }
                        if (this.useStudKinships == true)
                        {
                            outp.WriteLine("  Initial kinships provided in: " + this.studKinFile);
                        }
                        if (this.mkGDflag == true)
                        {
                            outp.WriteLine("  Gene Diversity calculated from kinship matrix");
                        }
                        // tally1locus takes precedence. Otherwise other-loci wins over all-loci,
                        // and tallyWhichLoci adds its own line independently.
                        if (this.nnloci > 1)
                        {
                            outp.WriteLine("  " + this.nnloci.ToString() + " nuclear loci (and one mtDNA locus) simulated");
                            if (this.tally1locus == true)
                            {
                                outp.WriteLine("  Genetic summary statistics based only on (default) locus 1");
                            }
                            else
                            {
                                if (this.tallyOtherLoci == true)
                                {
                                    outp.WriteLine("  Genetic summary statistics based only on loci after locus 1");
                                }
                                else if (this.tallyAllLoci == true)
                                {
                                    outp.WriteLine("  Genetic summary statistics based on first and later loci");
                                }
                                if (this.tallyWhichLoci > 0)
                                {
                                    outp.WriteLine("  Genetic summary statistics based loci up through locus " + this.tallyWhichLoci.ToString());
                                }
                            }
                        }
                        // afreq holds one list per extra locus at indices 0 through floci-1. When
                        // readmtFreqFile is set, index floci holds the mtDNA frequencies, so afreq
                        // then needs floci+1 lists.
                        if (this.readFreqFile == true)
                        {
                            outp.WriteLine();
                            outp.WriteLine("  First locus is default with infinite alleles model");
                            outp.WriteLine("  Initial allele frequencies for other loci provided by " + this.afreqfile + ":");
                            int x;
                            foreach (Population p1 in this.pops)
                            {
                                outp.WriteLine("    Population: " + p1.name);
                                for (int j = 0; j < this.floci; j++)
                                {
                                    // x is the printed locus number. List index 0 is locus 2,
                                    // because locus 1 is the default locus.
                                    x = j + 2;
                                    outp.Write("      Locus " + x.ToString() + ": ");
                                    for (int k = 0; k < p1.afreq[j].Count; k++)
                                    {
                                        // Frequencies print with four decimals, for example 0.25
                                        // as 0.2500.
                                        outp.Write(p1.afreq[j][k].ToString("0.0000") + " ");
                                    }
                                    outp.WriteLine();
                                }
                                if (this.readmtFreqFile)
                                {
                                    outp.Write("      mtDNA Locus: ");
                                    for (int k = 0; k < p1.afreq[this.floci].Count; k++)
                                    {
                                        outp.Write(p1.afreq[this.floci][k].ToString("0.0000") + " ");
                                    }
                                    outp.WriteLine();
                                }
                            }
                            // suppafreq uses the same layout as afreq, with the mtDNA list at
                            // index floci. It is printed only if some population supplements.
                            if (writeMgmt)
                            {
                                outp.WriteLine("    For any Supplements: ");
                                for (int j = 0; j < this.floci; j++)
                                {
                                    x = j + 2;
                                    outp.Write("      Locus " + x.ToString() + ": ");
                                    for (int k = 0; k < this.suppafreq[j].Count; k++)
                                    {
                                        outp.Write(this.suppafreq[j][k].ToString("0.0000") + " ");
                                    }
                                    outp.WriteLine();
                                }
                                if (this.readmtFreqFile)
                                {
                                    outp.Write("      mtDNA Locus: ");
                                    for (int k = 0; k < this.suppafreq[this.floci].Count; k++)
                                    {
                                        outp.Write(this.suppafreq[this.floci][k].ToString("0.0000") + " ");
                                    }
                                    outp.WriteLine();
                                }
                            }
                            outp.WriteLine();
                        }
                        // Mutation lines are nested in the genetics section, so they appear only
                        // when that section's condition above holds.
                        if (this.MutationLoci > 0)
                        {
                            outp.WriteLine();
                            outp.WriteLine("  Mutation modeled for " + this.MutationLoci.ToString() + " loci");
                            outp.WriteLine("    with mutation rate = " + this.MutationRate.ToString());
                            outp.WriteLine();
                        }
                        // This repeats the genOptions test for each population, so only
                        // populations with some management setting get a block.
                        for (int j = 0; j < this.nPops; j++)
                        {
                            Population p1 = this.pops[j];
                            if (p1.maintainK || p1.avoidI || p1.MKpair || p1.maxnmates != null || p1.pairflag || p1.setKin.ToString() != "0")
                            {
                                outp.WriteLine();
                                outp.WriteLine("  Genetic management for population: " + p1.name);
                                if (p1.GMcriteria != null)
                                {
                                    outp.WriteLine("  GM applied if: " + p1.GMcriteria.ToString());
                                }
                                if (p1.maintainK)
                                {
                                    outp.WriteLine("  Number of pairs each year set to maintain population at carrying capacity");
                                }
                                if (p1.avoidI)
                                {
                                    outp.WriteLine("  Pairs restricted to those with inbreeding of F < " + p1.avoidinbr.ToString());
                                }
                                // breedPriority is scenario-level and takes precedence over
                                // MKpair: when it is nonzero, the mean-kinship pairing lines are
                                // not written even if MKpair is set. Its sign is handled the same
                                // way as KPriority.
                                if (this.breedPriority != 0)
                                {
                                    int xx = this.breedPriority;
                                    if (this.breedPriority < 0)
                                    {
                                        xx = -xx;
                                    }
                                    outp.Write("  Pairings prioritized by IS" + xx.ToString());
                                    if (this.breedPriority < 0)
                                    {
                                        outp.WriteLine(", with dynamic updates");
                                    }
                                    else
                                    {
                                        outp.WriteLine();
                                    }
                                }
                                else if (p1.MKpair)
                                {
                                    outp.WriteLine("  Pairings based on minimizing mean kinships");
                                    if (p1.MKdynamic)
                                    {
                                        outp.WriteLine("    with dynamic MKs");
                                    }
                                    else
                                    {
                                        outp.WriteLine("    with static MKs");
                                    }
                                }
                                // MKsubset is scenario-level, so this line repeats for every
                                // managed population.
                                if (this.MKsubset > 0)
                                {
                                    outp.WriteLine("  MK calculated for individuals with IS" + this.MKsubset.ToString() + " > 0");
                                }
                                if (p1.setKin.ToString() != "0")
                                {
                                    outp.WriteLine("  Initial kinships set to: " + p1.setKin.ToString());
                                }
                                if (p1.maxnmates != null)
                                {
                                    outp.WriteLine("  Maximum number mates = " + p1.maxnmates.ToString());
                                }
                                if (p1.pairflag)
                                {
                                    outp.WriteLine("  With mating probability = " + p1.matefunc.ToString());
                                }
                                // The retry limit is shown when either inbreeding avoidance or
                                // mating probability is used.
                                if (p1.avoidI || p1.pairflag)
                                {
                                    outp.WriteLine("  Maximum number of times to try to find a mate = " + p1.matetries.ToString());
                                }
                                // mateSplit is omitted when it is null or its text is empty.
                                if (p1.mateSplit != null && p1.mateSplit.ToString() != "")
                                {
                                    outp.WriteLine("  Separate pairs when = " + p1.mateSplit.ToString());
                                }
                            }
                        }
                    }//extra genetics options
                    // Explicit close on the normal path. The using block still disposes the writer
                    // if an exception is thrown earlier.
                    outp.Close();
                }//writer block
            }
            catch
            {
                // Keeps any earlier error message, so the first failure is the one reported on the
                // project.
                if (vpj.v10Error == "OK") { vpj.v10Error = "Error when writing Scenario input parameters to .inp file"; }
                return false;
            }//catch
            return true;
        }//writeInput
    }
}
