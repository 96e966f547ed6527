using System;
using C1.Win.C1Chart;
using EvaluatorLibrary;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MMMCore;


namespace vortex10lib
{
    public partial class Scenario
    {
        /// <summary>
        /// Convert all of the vortex populations to MPopulations
        /// </summary>
        /// <param name="MData">MData in which to create the populations</param>
        /// <returns>true on success</returns>
        public bool MMbreakout(MDataSet MData, int startingPopIndex)
        {
            try
            {

                int age, sex, alive;

                // update selected global variables values
                for (int i = 0; i < gstates; i++)
                    if (gVarIndex[i] >= 0) MData.SetVarVal(gVarIndex[i], gsvars[i]);
                for (int i = 0; i < nPops; i++)
                {
                    Population pop = pops[i];
                    MPopulation mpop = MData.Populations[startingPopIndex + i];

                    // update selected population level state variables values
                    for (int j = 0; j < pstates; j++)
                        if (pVarIndex[j] >= 0)
                            mpop.Vars[pVarIndex[j]] = pop.psstates[j].ToString();

                    if (popbase)  // population level tally only
                        mpop.Nindividuals = MMtally(mpop, pop);  // Nindividuals is a property built in to the DataSet to speed output
                    else
                    { // individuals still alive
                        int nind = 0;
                        // Slots of IndList that no living animal claims stay false and are removed
                        // once every animal has been written; a new array is allocated every call,
                        // so there are no stale flags from an earlier call.
                        bool[] cflag = new bool[mpop.IndList.Count]; // parallel to IndList, true if animal IDs carried over from previous output
                        for (int j = 0; j < cflag.Length; j++) cflag[j] = false;
                        int j2 = 0;
                        foreach (Animal a in pop.anims)  // walk through list of all animals, alive and dead
                            if (a.alive)  // any that are alive 
                            {
                                MIndividual mind;
                                // nind counts the matches found so far and is passed as a search
                                // hint, so the lookup is fastest when living animals keep the
                                // order they had in the previous output.
                                int ind = mpop.GetMIndividualIndexFromName(nind, a.ID.ToString());  // based on prior index in this list, then string search
                                // Only the matched slot is flagged; an MIndividual made for a
                                // newborn is never flagged here, so the removal pass further down
                                // relies on the constructor not putting it into IndList at a
                                // position below cflag.Length.
                                if (ind >= 0) // found animal in list
                                {
                                    mind = mpop.IndList[ind];
                                    cflag[ind] = true;
                                    nind++;
                                }
                                else
                                    mind = new MIndividual(mpop);  // new animal was born

                                // The ID column is renumbered 0, 1, 2... in the order living
                                // animals are met, while NameIndex carries the lasting animal ID
                                // that later lookups depend on.
                                mind.Vars[IDindex] = j2.ToString(); j2++;
                                mind.Vars[NameIndex] = a.ID.ToString();  // update animal attributes in individual model
                                // Vortex keeps age in whole years, but the individual model holds
                                // it in days; for example, age 3 with YrDays 365 is written as
                                // 1095. MMreadback turns this back into years by dividing by
                                // YrDays and rounding.
                                age = a.age * YrDays;
                                mind.Vars[AgeIndex] = age.ToString();
                                sex = (a.sex == Sex.Male) ? 1 : 0;
                                mind.Vars[SexIndex] = sex.ToString();
                                alive = (a.alive) ? 1 : 0;
                                mind.Vars[AliveIndex] = alive.ToString();
                                // Index 0 counts as "no column" for the dam and sire here, unlike
                                // the state variable maps, where only a negative index is skipped.
                                if ((damIndex > 0) && (a.dam != null)) mind.Vars[damIndex] = a.dam.ID.ToString();
                                if ((sireIndex > 0) && (a.sire != null)) mind.Vars[sireIndex] = a.sire.ID.ToString();

                                // update selected individual state variables values
                                for (int j = 0; j < istates; j++)
                                    if (iVarIndex[j] >= 0)
                                        mind.Vars[iVarIndex[j]] = a.isstates[j].ToString();
                            }
                        // The walk runs from the end backwards so that RemoveAt does not move
                        // entries that are still to be checked; for example, removing slot 5 first
                        // leaves slots 0 to 4 unchanged.
                        if (cflag.Length > 0)
                            for (int i2 = cflag.Length - 1; i2 >= 0; i2--)
                                if (!cflag[i2])
                                    mpop.IndList.RemoveAt(i2);

                        // Counts are recomputed only after the removals, so they reflect the
                        // surviving individuals alone.
                        mpop.tallyPopulation(); // compute sex counts by age if possible
                    }
                }
            }
            catch
            {
                // An error message set earlier by a deeper call is kept; the generic message is
                // written only when none has been recorded yet.
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in MMbreakout";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Take the age and sex tallies from a vortex population and put them in an MPopulation
        /// </summary>
        /// <param name="mpop">destination of the tallies</param>
        /// <param name="pop">source of the tallies</param>
        /// <returns>number of individuals in the tallies</returns>
        private int MMtally(MPopulation mpop, Population pop)
        {
            // called to break out all vortex populations to minimaps
            int ntot = 0;
            // Copies census slots 0..maxage, which is maxage+1 entries for each sex, and returns
            // -1 if the population arrays are shorter than that.
            try
            {
                // terminal tally at the maximum defined age
                // read in the age based census data
                mpop.Males.Clear();
                mpop.Females.Clear();
                // The lists are cleared first, so that repeated breakouts replace the tallies
                // rather than adding to them.
                for (int slot = 0; slot <= maxage; slot++)
                {
                    mpop.Males.Add(pop.nmm[slot]);
                    mpop.Females.Add(pop.nff[slot]);
                    ntot += pop.nmm[slot] + pop.nff[slot];
                }
            }
            catch
            {
                return -1;
            }
            return ntot;
        }

        /// <summary>
        /// Take the age and sex tallies from  a minipop and put them in a vortex population
        /// </summary>
        /// <param name="mpop"></param>
        /// <returns>true on success</returns>
        private bool MMreadTally(MPopulation mpop, Population pop)
        {
            try
            {
                // terminal tally at the maximum defined age
                // read in the age based census data
                for (int slot = 0; slot <= maxage; slot++)
                {
                    // Slots the MPopulation lacks are set to 0, so a shorter or empty tally list
                    // never leaves stale counts behind; extra entries beyond maxage are ignored.
                    if (mpop.Males.Count > slot)
                        pop.nmm[slot] = mpop.Males[slot];
                    else
                        pop.nmm[slot] = 0;
                    if (mpop.Females.Count > slot)
                        pop.nff[slot] = mpop.Females[slot];
                    else
                        pop.nff[slot] = 0;
                }
            }
            catch
            {
                // MMreadback ignores this return value, so a failed tally read passes unnoticed
                // there.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Putback repopulated MMPopulations into a simulation
        /// </summary>
        /// <param name="MData">MData from which to get the new stuff</param>
        /// <returns>true on success</returns>
        public bool MMreadback(MDataSet MData, int startingPopIndex)
        {
            try
            {
                Animal a;
                int aid = -1, age = -1;
                Sex sex = Sex.Male;
                bool alive = true;

                // update selected global variables values
                for (int i = 0; i < gstates; i++)
                    if (gVarIndex[i] >= 0) gsvars[i] = MData.GetVarDouble(gVarIndex[i]);

                // Every animal starts out dead, and only those present in some MPopulation are
                // revived below; anyone missing from the dataset stays dead and is removed at the
                // next shrink.
                if (!popbase)  // if individuals loaded, set them all dead before bringing in break outs
                {
                    foreach (Animal a0 in anims)
                        a0.alive = false;
                }

                for (int i = 0; i < nPops; i++) // walk through all MPopulations in MDataSet
                {
                    // The search position carries over from the last animal found, so that lists
                    // kept in the same order as anims are matched in close to linear time.
                    int damx = 0; // starting index for back search for dam

                    Population pop = pops[i];
                    MPopulation mpop = MData.Populations[startingPopIndex + i];

                    // update selected population level state variables values
                    for (int i0 = 0; i0 < pstates; i0++)
                    {
                        if (pVarIndex[i0] >= 0)
                            pop.psstates[i0] = Convert.ToDouble(mpop.Vars[pVarIndex[i0]]);
                        // The population list table is refreshed even for variables that have no
                        // dataset column, so it matches psstates.
                        if (plistflag)
                            ppsvars[i0, pop.popIndx] = pop.psstates[i0];
                    }

                    if (popbase)
                    {
                        MMreadTally(mpop, pop);
                        pop.counts();

                    }
                    else // individual models - the whole shootin' match
                    {
                        for (int j = 0; j < mpop.IndList.Count; j++)  // walk through all minianimals in minipop
                        {
                            MIndividual minind = mpop.IndList[j];

                            sex = Sex.Male;
                            alive = true;
                            aid = -1;
                            // Throws if the Name field is not an integer; the outer catch then
                            // turns this into a "MMreadback" error.
                            aid = Convert.ToInt32(minind.Vars[NameIndex]);
                            age = Convert.ToInt32(minind.Vars[AgeIndex]);
                            if (Convert.ToInt32(minind.Vars[SexIndex]) == 0)
                                sex = Sex.Female;
                            // Only the first character is checked, so any value starting with '0'
                            // counts as dead; an empty string makes the index throw.
                            if (minind.Vars[AliveIndex][0] == '0')
                                alive = false;
                            int animx = GetIndexByID(aid, damx);
                            if (animx < 0) // not found: need to create new animal - on pop level
                            {
                                int daid = -1;
                                if (damIndex > 0) daid = Convert.ToInt32(minind.Vars[damIndex]);
                                // The dam ID is turned into a position in anims; a missing or
                                // unknown ID gives -1, and the animal is then created without
                                // parents.
                                daid = GetIndexByID(daid);
                                int said = -1;
                                if (sireIndex > 0) said = Convert.ToInt32(minind.Vars[sireIndex]);
                                said = GetIndexByID(said);

                                // Days are turned back into whole years with rounding; for
                                // example, 550 days with YrDays 365 gives 1.51, which becomes 2.
                                age = (int)(0.5 + ((double)age / (double)YrDays));
                                // Parents are kept only when both are found, so an animal with
                                // just one known parent is created with neither.
                                if (said >= 0 && daid >= 0)
                                    a = new Animal(pop, anims[said], anims[daid], sex, age, -1);
                                else
                                    a = new Animal(pop, null, null, sex, age, -1);
                                // The Animal constructor reports failure through vpj.v10Error
                                // rather than an exception.
                                if (vpj.v10Error != "OK") return false;

                                // Kinships have to be calculated right away, because the shrink
                                // step compacts the kinships arrays and assumes every living
                                // animal has one.
                                if (iflag)
                                    if (!a.calcKinships()) return false;
                            }
                            else // found
                            {
                                damx = animx;
                                a = anims[damx];
                                if (alive) a.alive = true;
                                else a.death();
                                // A sex change first releases the current mate bonds, so that no
                                // partner is left holding a pairing of the wrong sex. An animal of
                                // both sexes goes out as 0 and stays so when 0 comes back.
                                if (a.sex != sex && !(a.sex == Sex.Both && sex == Sex.Female))  // if sex change
                                {
                                    a.freemate();
                                    a.sex = sex;
                                }
                                // Here i is the population being read, so an animal listed under a
                                // different MPopulation is moved into it.
                                if (a.popn != i)  // if popn change
                                    amove(a, i);
                            }
                            // update selected individual state variables values
                            for (int i1 = 0; i1 < istates; i1++)
                                if (iVarIndex[i1] >= 0)
                                    a.isstates[i1] = Convert.ToDouble(minind.Vars[iVarIndex[i1]]);
                        }
                        pop.counts();
                    }
                }  // end of loop over repops
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in MMreadback";
                return false;
            }
            return true;
        }

        #region "PauseMode"
        /// <summary>
        /// Read in values from a vortex output into a vortex scenario
        /// </summary>
        /// <param name="filename">File to read in</param>
        /// <returns>true on success</returns>
        public bool readback(string filename)
        {
            // called by user step back through pause
            /*	read back values from a .txt file
				First file contains global basevar values
				Second file contains popbase values
				file is split into first 3 colums of space delimited, followed by 
				either t space delimited tokens per line that are the basevars
				or the istate variables and allele values for each individual in each population
				*/

            if (filename == null)
                filename = vpj.outpath + vpj.name + "_" + name;
            else
                filename = filename.Replace(".txt", "");

            string fname;
            string[] aefields;
            char[] charSeparators = new char[] { ' ', ';' };
            List<string> InStates = new List<string>();
            List<string> PopStates = new List<string>();
            List<string> labels = new List<string>();
            List<double> istatevals = new List<double>();
            double state_var, basevar;
            int k, age, prevAnim = 0, AID = 0, t;
            Sex sex;
            bool alive;
            int damID = 0, sireID = 0, mtdna;
            int[] locim, locip;
            Animal a;
            try
            {
                foreach (Population pop in this.pops)
                {

                    // With several populations each one has its own file named with its suffix;
                    // with a single population the bare name is tried first, and the suffixed name
                    // is used as a fallback if that fails.
                    if (nPops > 1)
                        fname = filename + "_" + pop.name + ".txt";
                    else
                        fname = filename + ".txt";
                    StreamReader s0;
                    try
                    {
                        s0 = new StreamReader(fname);
                    }
                    catch
                    {
                        // may be an old style file
                        try
                        {
                            fname = filename + "_" + pop.name + ".txt";
                            s0 = new StreamReader(fname);
                        }
                        catch
                        {
                            vpj.v10Error = "ProjectFileReadFailed";
                            return false;
                        }
                    }
                    string line = "";
                    // read the header record
                    line = s0.ReadLine();
                    // An optional Project record may come before the header and is skipped.
                    if (line.StartsWith("Project"))
                        line = s0.ReadLine();  // skip the Project record

                    if (line.Contains("Global"))
                    { // globalvar names
                        int nLabel;
                        nLabel = line.IndexOf("Global");
                        // The header line begins with the number of labels, followed by the word
                        // "Global"; for example, "3 Global" gives 3.
                        int nlab0 = Convert.ToInt32(line.Remove(nLabel).Trim());
                        // Labels that match no global state variable are ignored; a count of zero
                        // still uses the two lines that follow.
                        if (nlab0 > 0)
                        {
                            // get the statevar labels
                            line = s0.ReadLine();
                            aefields = line.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 0; i < nlab0; i++)
                                InStates.Add(aefields[i]);
                            // get the statevar values
                            line = s0.ReadLine();
                            aefields = line.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                            for (int j = 0; j < nlab0; j++)
                            {
                                basevar = Convert.ToDouble(aefields[j]);
                                for (int l = 0; l < gstates; l++)
                                {
                                    // Values are matched to variables by label, not by position,
                                    // so the file columns may come in any order.
                                    if (InStates[j] == gsfuncs[l].Label)
                                    {
                                        gsvars[l] = basevar;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            line = s0.ReadLine(); // short line
                            line = s0.ReadLine(); // short line
                        }
                        // see if done with global data
                        line = s0.ReadLine();
                    }

                    if (line.Contains("Population"))
                    { //popbasevarnames
                        int nLabel;
                        nLabel = line.IndexOf("Population");
                        int nlab0 = Convert.ToInt32(line.Remove(nLabel).Trim());
                        if (nlab0 > 0)
                        {
                            // get the popvar names
                            line = s0.ReadLine();
                            aefields = line.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                            for (int j = 0; j < nlab0; j++)
                                PopStates.Add(aefields[j]);
                            // get the popvar values
                            line = s0.ReadLine(); // read PopBase line
                            aefields = line.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                            for (int j = 0; j < nlab0; j++)
                            {
                                state_var = Convert.ToDouble(aefields[j]);
                                for (int l = 0; l < pstates; l++)
                                {
                                    if (PopStates[j] == pop.psfuncs[l].Label)
                                    {
                                        pop.psstates[l] = state_var;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            line = s0.ReadLine(); // short line
                            line = s0.ReadLine(); // short line
                        }
                        // see if done with population data
                        if (popbase) { s0.Close(); continue; }
                        line = s0.ReadLine();
                    }

                    // now Individual data
                    if (line.Contains("Individual"))
                        line = s0.ReadLine(); // read Individual headings

                    // This line gives the column headings that every later individual line is read
                    // against.
                    aefields = line.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string field in aefields)
                    {
                        // labels and istatevals are never cleared between populations, so headings
                        // are added after the earlier ones and the index i would select the
                        // headings read first; this logic assumes a single heading set.
                        labels.Add(field.Trim());
                        istatevals.Add((double)0);
                    }

                    // Animals missing from the file stay dead; only those listed are revived.
                    foreach (Animal a0 in pop.anims)
                        a0.alive = false;

                    while ((line = s0.ReadLine()) != null)
                    {
                        //read the 1rst breeder
                        sex = Sex.Male;
                        alive = true;
                        locim = new int[nnloci];
                        locip = new int[nnloci];
                        mtdna = 0;
                        aefields = line.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                        age = -1;
                        t = aefields.Length;  // number of tokens in this line
                        // A line with more tokens than there are headings makes labels[i] throw; a
                        // shorter line leaves the missing columns at their default values.
                        for (int i = 0; i < t; ++i)
                        {
                            if (labels[i] == "Index")
                            { //read individual counter
                            }
                            else if (labels[i] == "F")
                            { // should never happen
                            }
                            else if (labels[i] == "Name")
                            { // read the name (ID)
                                AID = Convert.ToInt32(aefields[i]);
                            }
                            else if (labels[i] == "SireID")
                            { // read sire ID
                                sireID = Convert.ToInt32(aefields[i]);
                            }
                            else if (labels[i] == "DamID")
                            { // read dam id
                                damID = Convert.ToInt32(aefields[i]);
                            }
                            else if (labels[i] == "Age")
                            { // read age
                                // Ages are given in years and rounded to the nearest whole year;
                                // -1 means no age column, so an existing animal keeps its current
                                // age.
                                age = (int)(0.5 + Convert.ToDouble(aefields[i]));
                            }
                            else if (labels[i] == "Sex")
                            { // read the sex
                                if (aefields[i].Trim().ToLower().StartsWith("f"))
                                    sex = Sex.Female;
                                else
                                    sex = Sex.Male;
                            }
                            else if (labels[i] == "Alive")
                            { // read alive
                                if (aefields[i].Trim().StartsWith("0"))
                                    alive = false;
                            }
                            else // position must be in one of the individual state variables
                            {
                                bool flag = false;
                                for (k = 0; k < istates; k++)
                                {
                                    if (labels[i] == isfuncs[k].Label)
                                    {
                                        // The value is stored by state variable index k, so a
                                        // column that is missing keeps the value read from the
                                        // previous line.
                                        istatevals[k] = Convert.ToDouble(aefields[i]);
                                        flag = true;
                                        break;
                                    }
                                }
                                if (!flag)
                                {
                                    if (labels[i] == "mtDNA")
                                    {
                                        mtdna = Convert.ToInt32(aefields[i]);
                                    }
                                    else
                                        for (k = 0; k < nnloci; k++)
                                        {
                                            // Allele columns are named a1m/a1p, a2m/a2p, and so
                                            // on, counting loci from 1, so k=0 matches a1m.
                                            if (labels[i] == "a" + (k + 1).ToString() + "m")
                                            {
                                                locim[k] = Convert.ToInt32(aefields[i]);
                                                break;
                                            }
                                            else if (labels[i] == "a" + (k + 1).ToString() + "p")
                                            {
                                                locip[k] = Convert.ToInt32(aefields[i]);
                                                break;
                                            }
                                        }
                                }
                            }
                        }

                        // now update this animal
                        prevAnim = GetIndexByID(AID, prevAnim + 1);
                        if (prevAnim >= 0)
                        {
                            a = anims[prevAnim];
                            if (alive) a.alive = true;
                            else a.death();
                            a.sex = sex;
                            if (age >= 0) a.age = age;
                        }
                        else
                        { // new individual
                            // After a new animal the search hint goes back to 0, because the new
                            // animal's position is unknown.
                            prevAnim = 0;
                            // sireID and damID carry over from the previous line when these
                            // columns are missing, so an unknown parent ID gives null for that
                            // parent.
                            a = new Animal(pop, GetAnimalByID(sireID), GetAnimalByID(damID), sex, age, -1);
                            if (vpj.v10Error != "OK") return false;
                            if (iflag)
                                if (!a.calcKinships()) return false;
                        }
                        for (k = 0; k < istates; k++)
                            a.isstates[k] = istatevals[k];
                        // In the file, alleles and mtDNA count from 1 with 0 meaning "keep the
                        // current value"; inside the program they count from 0, so 3 is stored as
                        // 2.
                        if (mtdna > 0)
                            a.mtDNA = mtdna - 1;
                        for (k = 0; k < nnloci; k++)
                        {
                            if (locim[k] > 0)
                                a.loci[k].mAllele = locim[k] - 1;
                            if (locip[k] > 0)
                                a.loci[k].pAllele = locip[k] - 1;
                        }

                    }
                    s0.Close();
                }
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in readback";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Pause the simulation executing in a macro and export individual data for the next step
        /// </summary>
        /// <param name="inMacro">true if simulation is running in macro mode</param>
        /// <returns>0 if simulation is to run to completion, 1 continue with pause, 2 one step and pause again, -1 for a error</returns>
        public int vPause(bool inMacro)
        {
            // The animal list is written out before the dialog, so the user can edit these files
            // while the run is paused.
            string workpath = writeout(null);
            DialogResult result;
            if (inMacro)
                result = MessageBox.Show("Vortex has paused at year " + year.ToString() + " ... with the Animal List sent to " + workpath + " text files. \n\r Hit OK to proceed, or Cancel to proceed without further pausing.", "Vortex10 Simulations", MessageBoxButtons.OKCancel);
            else
                result = MessageBox.Show("Vortex has paused at year " + year.ToString() + " ... with the Animal List sent to " + workpath + " text files. \n\r Hit Yes to proceed one step, No to stop the simulation, and Cancel to proceed without further pausing at each step.", "Vortex10 Simulations", MessageBoxButtons.YesNoCancel);

            // The files are read back no matter which button was chosen, so edits made during the
            // pause are always applied.
            if (!readback(workpath)) return -1;

            // 2 proceeds one step and pauses again; 1 keeps pausing; 0 runs on without pausing;
            // -1 stops the run.
            if (result == DialogResult.Yes)
                return 2;  // one step
            else if (result == DialogResult.OK)
                return 1;   // in pause mode
            else if (result == DialogResult.Cancel)
                return 0;   // terminate pauses
            else if (result == DialogResult.No)
                return -1;  // terminate everything
            else
                return 2;  // pause
        }
        #endregion
        /// <summary>
        /// The order matters: population formulas can read global values, and individual formulas
        /// can read both, so each level has to be up to date before the next one is computed.
        /// </summary>
        private bool UpdateVars()
        {
            /*	Update all variables in order
			1 global
			2 population
			3 individual
			*/
            if (!UpdateGSVars()) return false;  // if erroneous, shut down project, return false
            if (!UpdatePSVars()) return false;  // if erroneous, shut down project, return false
            if ((!popbase) && (!UpdateISVars())) return false;  // if erroneous, shut down project, return false
            return true;
        }

        /// <summary>
        /// A precursor to the parallelism of updating variables
        /// </summary>
        /// <returns></returns>
        private bool pb_UpdateVars()
        {
            /*	Update all variables in order
			1 global
			2 population
			*/
            if (!UpdateGSVars()) return false;  // if erroneous, shut down project, return false
            if (!UpdatePSVars()) return false;  // if erroneous, shut down project, return false
            return true;
        }

        private bool writeGSvars()
        {
            // used for debugging
            StreamWriter sr;
            // The file is written to the current working directory and replaced on every call.
            sr = new StreamWriter("GSvars.txt", false);
            for (int i = 0; i < gstates; i++)
            {
                sr.Write(gsfuncs[i].Label + " ");
            }
            sr.WriteLine();
            for (int i = 0; i < gstates; i++)
            {
                sr.Write(gsvars[i].ToString() + " ");
            }
            sr.WriteLine();
            sr.Close();

            return true;
        }

        public int getStateVarIndex(string lbl)
        {
            for (int i = 0; i < gstates; i++)
            {
                if (gsfuncs[i].Label == lbl) return i;
            }
            return -1;
        }

        private bool UpdateGSVars()
        {
            /* update global state variables
			1. fill populations with scenario level variables.
			2. calculate global states using the populations
			*/
            try
            {
                if (gstates > 0) // need to do something
                {
                    // fillGV has to come before the population fill, so that formulas see the
                    // current scenario values.
                    fillGV();  // set initial values for functions
                    if (nPops > 1)
                    {
                        if (!metapop.fillPopVars(false)) return false;
                    }
                    else
                    {
                        if (!pops[0].fillPopVars(false)) return false;
                    }
                    for (int i = 0; i < gstates; i++)
                    {
                        // Each formula is evaluated after every earlier global variable has
                        // already been updated, so GS2 can use the new GS1.
                        gsvars[i] = GetObjVal(gsfuncs[i].TransState); // compile the functions
                        if (ghistflag)
                        {
                            gsHvars[i].Add(gsvars[i]);  // keep values in list for histories
                        }
                    }

                }
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in UpdateGSVars";
                return false;
            }
            return true;
        }

        private bool UpdatePSVars()
        {
            /* population level state variables
			1. fill the population with the appropriate variables
			2. update the population variables
			*/

            try
            {
                if (pstates > 0)  // if there is some work to do
                {
                    fillGV();
                    foreach (Population p in pops)  // for all populations
                    {
                        if (!p.fillPopVars(false)) return false;
                        for (int i = 0; i < pstates; i++)
                        {
                            // psvars is shared scratch space that each population overwrites; the
                            // lasting values are held in psstates and ppsvars.
                            psvars[i] = GetObjVal(p.psfuncs[i].TransState); // compile the functions
                            p.psstates[i] = psvars[i];
                            if (plistflag)
                                ppsvars[i, p.popIndx] = psvars[i];
                            if (phistflag)
                            {
                                p.psHist[i].Add(psvars[i]);  // keep values in list for histories
                                psHvars[i].Add(psvars[i]);  // keep values in list for histories
                            }
                        }
                    }
                }
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in UpdatePSVars";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Population-based runs have no individuals, so calling this for one counts as a failure.
        /// </summary>
        private bool UpdateISVars()
        {
            /* update individual state variables
			1. fill an animal with all of the animal variables including the popvars.
			2. calculate individual states for all animals from state equations in scenario
			*/

            if (popbase) return false;

            if (istates == 0) return true;
            try
            {
                fillGV();  // set initial values for locally indexed functions
                // A copy is made because amove and death below can change the population lists
                // while this loop is running; dead animals are included too.
                List<Animal> alive_animself = new List<Animal>(); ;
                for (int p = 0; p < nPops; p++)
                {
                    foreach (Animal a in pops[p].anims)
                        alive_animself.Add(a);
                }
                int locPopn = -1;
                foreach (Animal a in alive_animself)
                {
                    // Population variables are refilled only when the population changes, unless
                    // dynamicISupdate asks for a refresh for every animal so that earlier updates
                    // in the same pass are seen.
                    if ((locPopn != a.popn) || dynamicISupdate)
                    {
                        locPopn = a.popn;
                        if (!a.Pop.fillPopVars(false)) return false; // updates local copy of population state variables
                    }
                    a.fillIndivVars(); // updates the global variable array
                    for (int i = 0; i < istates; i++)
                    {
                        isvars[i] = GetObjVal(isfuncs[i].TransState); // compute the value

                        a.isstates[i] = isvars[i];// store it
                        if ((isfuncs[i].Label == "DAM") && (a.damID != (int)a.isstates[i]))// if there is a change in dam
                        {
                            a.damID = (int)a.isstates[i];
                            Animal damOld = a.dam;
                            a.dam = GetAnimalByID(a.damID);
                            // A negative DepKids gives the age limit as its absolute value; a
                            // young animal switching dams moves its dependency count, kept in
                            // isstates[0], from the old dam to the new one.
                            if (DepKids != 0)     // take care of move depedency tracking
                                if ((a.age < DepKids) || (a.age < -DepKids))
                                {
                                    if (damOld != null) damOld.isstates[0]--;
                                    if (a.dam != null) a.dam.isstates[0]++;
                                }
                        }
                        if ((isfuncs[i].Label == "SIRE") && (a.sireID != (int)a.isstates[i]))      // check for change in sire
                        {
                            a.sireID = (int)a.isstates[i];
                            a.sire = GetAnimalByID(a.sireID);
                        }
                        if (isfuncs[i].Label == "SEX")
                        {
                            double sex = 2; // both sex
                            if (a.sex == Sex.Male) sex = 1;
                            else if (a.sex == Sex.Female) sex = 0;
                            // The formula codes sex as 1 for male, 0 for female and any other
                            // value for both; any change releases the current mates and resets the
                            // mates list.
                            if (isvars[i] != sex)
                            {
                                a.freemate();
                                if (isvars[i] == 1) a.sex = Sex.Male;
                                else if (isvars[i] == 0) a.sex = Sex.Female;
                                else a.sex = Sex.Both;
                                a.mates = new List<Animal>();
                                // Females get one null mate slot for each brood, up to maxBroods;
                                // males start with an empty list.
                                if (a.sex == Sex.Female)
                                {
                                    for (int j = 0; j < maxBroods; j++)
                                        a.mates.Add(null);
                                }
                            }
                        }
                        if (isfuncs[i].Label == "AGE")
                        {
                            int age = (int)isvars[i];
                            if (age != a.age)
                                a.age = age;
                        }
                        // ALIVE can only kill an animal here, never bring it back.
                        if (a.alive)
                        {
                            if (isfuncs[i].Label == "ALIVE")
                            {
                                if (isvars[i] == 0)  // anim dies
                                    a.death();
                            }
                        }
                        if (ihistflag)
                        {
                            a.isHist[i].Add(isvars[i]);  // keep values in list for histories
                            isHvars[i].Add(isvars[i]);  // keep values in list for histories
                        }
                    }
                    if (readPops > 0)
                    {
                        if (a.alive)
                        {
                            // readPops is a 1-based state variable index whose value holds a
                            // 1-based population number; for example, a value of 2 means pops[1].
                            // Values outside 1..nPops are ignored.
                            int npnew = -1 + (int)isvars[readPops - 1]; // new pop index
                            if ((npnew != a.popn) && (npnew >= 0) && (npnew < nPops))  // move this animal
                            {
                                a.Pop.nemigrants++;
                                this.pops[npnew].nimmigrants++;

                                amove(a, npnew); // animal locations are updated
                            }
                        }
                    }
                }

            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in UpdateISVars";
                return false;
            }
            return true;
        }

        public int shrink()
        {
            return shrink(true);
        }

        /// <summary>
        /// Returns the number of living animals or census entries left; putanim allows dead animals
        /// to be written to the pedigree file.
        /// </summary>
        public int shrink(bool putanim)
        {
            /* remove the dead from the living.  */
            try
            {
                if (popbase)
                {  // shrink all the population level animal arrays 
                    if (nPops == 1)
                        return pops[0].counts(); // got it down to 0..maxage
                    else
                        return metapop.counts(); // up to maxage+2 0=daughter, 1=son, 2..maxage+2 <-- age+2
                }
                else
                {
                    // Dead animals are written to the pedigree only in runs numbered below
                    // fullAnimList.
                    bool putout = (fullAnimList > run) && putanim;
                    int n = anims.Count;
                    if (n == 0)
                    { return 0; }
                    int k;
                    // Kinships are stored as a lower triangle indexed by ndx. Each living animal
                    // keeps only the entries for living animals up to and including itself, so
                    // each row's positions match the new ndx values given out below.
                    if (iflag)  // if compiling ped records
                    {
                        for (k = 0; k < n; k++)
                        {
                            Animal a = anims[k];
                            if (a.alive)
                            {
                                int[] tempkins = new int[n];
                                int j = 0;
                                // The loop goes up to k inclusive, so the animal's kinship with
                                // itself is kept as the last entry.
                                for (int i = 0; i <= k; i++)
                                {
                                    if (anims[i].alive)
                                    {
                                        int id0 = anims[i].ndx;
                                        tempkins[j++] = a.kinships[id0];

                                    }
                                }
                                a.kinships = new int[j];
                                for (int i = 0; i < j; i++)
                                    a.kinships[i] = tempkins[i];
                            }
                        }
                    }
                    // This compacts the list in place while keeping order; each animal's ndx is
                    // updated to match its new position, which getKinship depends on.
                    int m = 0;  // new index
                    for (k = 0; k < n; k++)  // clean house
                    {
                        Animal a0 = anims[k];
                        if (!a0.alive)  // and need record for full anim list
                        {
                            if (putout) a0.animalput(pedWriter);
                        }
                        else
                        {
                            a0.ndx = m;
                            anims[m] = a0;
                            m++;
                        }
                    }
                    anims.RemoveRange(m, n - m);
                }
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in shrink";
            }

            // Even after an error, the current count is returned; the failure is reported only
            // through vpj.v10Error.
            return anims.Count;
        }

        public double getKinship(Animal a1, Animal a2)
        {
            double kin;
            // The kinship is read from the row of the animal with the higher index, because rows
            // hold entries only for lower indexes. Values are stored scaled by 100000, so a stored
            // 25000 gives 0.25.
            if (a1.ndx > a2.ndx)
                kin = 0.00001 * a1.kinships[a2.ndx];
            else
                kin = 0.00001 * a2.kinships[a1.ndx];
            return kin;
        }

        /// <summary>
        /// Find the animal correspnding to an ID
        /// </summary>
        /// <param name="aid">ID of animal</param>
        /// <returns>the animal, null if not found</returns>
        public Animal GetAnimalByID(int aid)
        {
            for (int ind = 0; ind < anims.Count; ind++)
                if (anims[ind].ID == aid) return anims[ind];
            return null;
        }

        /// <summary>
        /// Find the index of the animal by ID
        /// </summary>
        /// <param name="aid">the ID</param>
        /// <returns>the index, -1 if not found</returns>
        public int GetIndexByID(int aid)
        {
            for (int ind = 0; ind < anims.Count; ind++)
                if (anims[ind].ID == aid) return ind;
            return -1;
        }

        /// <summary>
        /// Searches from start to the end, then wraps around to the entries before start, so every
        /// animal is checked exactly once.
        /// </summary>
        private int GetIndexByID(int aid, int start)
        {
            int ind = start;
            for (; ind < anims.Count; ind++)
                if (anims[ind].ID == aid) return ind;
            ind = 0;
            for (; ind < start; ind++)
                if (anims[ind].ID == aid) return ind;
            return -1;
        }

        public bool initEvaluator(Evaluator func)
        {
            return initEvaluator(func, false, false);
        }

        public bool initEvaluator(Evaluator func, bool popfun, bool inMacro)
        {
            return initEvaluator(func, popfun, inMacro, false);
        }

        public bool initEvaluator(Evaluator func, bool popfun)
        {
            return initEvaluator(func, popfun, false, false);
        }

        public bool initEvaluator(Evaluator func, bool popfun, bool inMacro, bool noClean)
        {
            // set up the synonymy's

            // Before any calls to addSynonymy you should call:
            // myEvaluatorObj.ClearSynonymies();

            // The second parameter of the call to addSynonmy is the name of the replacement that the parser will see
            // you should implement a function with the Evaluator name (the first parameter) and use the
            // second parameter to decide which value to return.  Note that many "synonyms" will share the
            // be replaced with the same word (letter) in the second parameter.
            // for example the following uses the VarRef Evaluator library.
            // all 3 Synonyms mean broodsize to the evaluator. The replacements for ID and KIN are
            // different because they have differnt syntax. (uses ( and [ after the function name) 
            if (!popfun)
                noIFun = false;
            // Synonymies replace names in a formula with the evaluator's internal symbols before
            // translation; several names can map to one symbol, and that symbol's handler tells
            // them apart by the arguments given.
            noFun = false;  // assume no functions loaded
            try
            {
                func.clearSynonymies();
                func.addSynonymy("BROODSIZE", "T");
                func.addSynonymy("TARGET", "T");
                func.addSynonymy("PP", "T");
                // note: this does not apply to Abundance evaluator
                func.addSynonymy("PY", "H");
                func.addSynonymy("PX", "P");
                func.addSynonymy("MATE", "Q");
                func.addSynonymy("NMATES", "L");
                func.addSynonymy("PAIRTENURE", "L");
                func.addSynonymy("ID", "O");
                func.addSynonymy("INDEX", "C");
                func.addSynonymy("MK", "H");
                func.addSynonymy("KIN", "E");
                func.addSynonymy("LOCUS", "C");
                func.addSynonymy("MTALLELE", "E");
                func.addSynonymy("DIST", "D");
                func.addSynonymy("CAT", "VAR");
                func.addSynonymy("ST", "B");  //sample time for state variable



                if (phistflag)
                {
                    func.addSynonymy("PSLIST", "LISTC");
                    for (int i = 1; i <= pstates; i++)
                        func.addSynonymy("PSLIST" + i.ToString(), "LISTC" + i.ToString());
                }

                if (plistflag)
                {
                    func.addSynonymy("PLIST", "LISTA");
                    for (int i = 1; i <= pstates; i++)
                        func.addSynonymy("PLIST" + i.ToString(), "LISTA" + i.ToString());
                }

                if (phistflag || gdistflag) // DIST function sets up NUMLISTS
                {
                    for (int i = 1; i <= pstates; i++)
                        func.addSynonymy("PSHIST" + i.ToString(), "NUMLISTC" + i.ToString());
                }

                if (ghistflag)
                {
                    func.addSynonymy("GSLIST", "LISTB");
                    for (int i = 1; i <= gstates; i++)
                    {
                        func.addSynonymy("GSHIST" + i.ToString(), "NUMLISTB" + i.ToString());
                        func.addSynonymy("GSLIST" + i.ToString(), "LISTB" + i.ToString());
                    }
                }

                if (ihistflag)
                {
                    func.addSynonymy("ISLIST", "LISTD");
                    for (int i = 1; i <= istates; i++)
                    {
                        func.addSynonymy("ISHIST" + i.ToString(), "NUMLISTD" + i.ToString());
                        func.addSynonymy("ISLIST" + i.ToString(), "LISTD" + i.ToString());
                    }
                }

                if (ilistflag)
                {
                    func.addSynonymy("ILIST", "LISTD");
                    for (int i = 1; i <= istates; i++)
                        func.addSynonymy("ILIST" + i.ToString(), "LISTD" + i.ToString());
                }

                if (mkpflag)
                {	// we use ITOT, but the IScount array is way smalles and pointers are automatically set up
                    // The loop runs to nPops inclusive, so MK names are made for 1..nPops+1,
                    // numbered after the individual state slots, and MKMETA takes the last of
                    // these.
                    for (int i = 0; i <= nPops; i++)
                        func.addSynonymy("MK" + (i + 1).ToString(), "IS" + (istates + 1 + i).ToString());
                    func.addSynonymy("MKMETA", "IS" + (istates + nPops + 1).ToString());
                }
                // setup specials

                if (gdistflag)
                    func.addSynonymy("GDIST", "GDIST" + pstates.ToString()); // maximum dimensionality of pops

                func.clearSpecials();

                func.addSpecial("SCENE");
                func.addSpecial("EXTINCT");
                func.addSpecial("DAM");
                func.addSpecial("SIRE");
                func.addSpecial("PARITY");  // no of previous breeding acts
                func.addSpecial("BROOD");  // mrrn entries in brood array
                func.addSpecial("PAIRS");  // number of mating pairs
                func.addSpecial("BROODS");  // number of breeding dams
                func.addSpecial("PROGENY");  // number of pups
                func.addSpecial("BREEDRECS");  // number of mate pairings recorded
                func.addSpecial("EMIGRANTS");   // change in popn size due to emigrations, not natural mortality
                func.addSpecial("IMMIGRANTS");   // change in popn size due to immigrations, not natural mortality
                func.addSpecial("HARVESTS");    // this is cumulative catch taken
                func.addSpecial("SUPPLEMENTS");    // net since pop level alterations
                func.addSpecial("TRUNCATED");    // net since pop level alterations
                func.addSpecial("CENSUS");    // number of points in the age+sex based census at maxage
                for (int i = 1; i <= nPops; i++)
                    func.addSpecial("NN" + i.ToString());
                for (int i = 1; i <= istates; i++)
                {
                    func.addSpecial("ITOT" + i.ToString());
                    func.addSpecial("IMEAN" + i.ToString());
                    func.addSpecial("IMAX" + i.ToString());
                    func.addSpecial("IMIN" + i.ToString());
                    // observed system and return values, eg SIRE1
                    func.addSpecial("SIRE" + i.ToString());
                    func.addSpecial("DAM" + i.ToString());
                    func.addSpecial("OIS" + i.ToString());

                }
                for (int i = 1; i <= nnloci; i++) // ibreed
                {
                    // Allele for this locus
                    func.addSpecial("VV" + i.ToString());
                    func.addSpecial("ZZ" + i.ToString());
                    // The forms VV(n) and ZZ(n) are rewritten into the special names VVn and ZZn
                    // before translation.
                    func.FuncStr = func.FuncStr.Replace("VV(" + i.ToString() + ")", "VV" + i.ToString());
                    func.FuncStr = func.FuncStr.Replace("ZZ(" + i.ToString() + ")", "ZZ" + i.ToString());
                }
                // Now the MtDNA allele
                func.addSpecial("MT");

                // Array to see if acceptable genotype
                func.addSpecial("KNOWN");

                for (int i = 0; i < istates; i++)
                {
                    int ij = i + 1;
                    string iss = "IS" + ij.ToString();
                    func.addSynonymy("X" + ij.ToString(), "DAM" + ij.ToString());
                    func.addSynonymy("Y" + ij.ToString(), "SIRE" + ij.ToString());
                    if (isflag) // if calculating observed founder ancestry
                        func.addSynonymy("ISUM" + ij.ToString(), "ITOT" + ij.ToString());
                    if (isfuncs[i].Label.ToUpper() == "X")
                        func.addSynonymy("XCOORD", iss);
                    if (isfuncs[i].Label.ToUpper() == "Y")
                        func.addSynonymy("YCOORD", iss);
                    // Labels of a single character are skipped, so they cannot clash with the
                    // evaluator's one-letter symbols.
                    if ((isfuncs[i].Label.Length > 1) && (isfuncs[i].Label.ToUpper() != "MATE") && (isfuncs[i].Label != iss))
                        func.addSynonymy(isfuncs[i].Label.Replace(" ", "").ToUpper(), iss);
                }
                // special cases
                func.addSynonymy("DAMID", "DAM"); // internally dam is an animal ID
                func.addSynonymy("SIREID", "SIRE"); // internally sire is an animal ID



                for (int i = 0; i < pstates; i++)
                {
                    int ij = i + 1;
                    string pss = "PS" + ij.ToString();
                    // The labels of population 0 give the names for every population, so all
                    // populations need the same labels.
                    if ((pops[0].psfuncs[i].Label.Length > 1) && (pops[0].psfuncs[i].Label != pss))
                        func.addSynonymy(pops[0].psfuncs[i].Label.Replace(" ", "").ToUpper(), pss);
                }

                // putting these here caused disaster what with not knowing if the SVs had been populated
                for (int i = 1; i < 11; i++)
                    func.addSynonymy("SV" + i.ToString(), "GS" + i.ToString());

                for (int i = 0; i < gstates; i++)
                {
                    int ij = i + 1;
                    string gss = "GS" + ij.ToString();
                    if ((gsfuncs[i].Label.Length > 1) && (gsfuncs[i].Label != gss))
                        func.addSynonymy(gsfuncs[i].Label.Replace(" ", "").ToUpper(), gss);
                }

                if (!inMacro)
                {
                    // In macro mode translation is put off, and the synonymies are left in place
                    // for later use.
                    if (!func.Translate())
                    {
                        vpj.v10Error = "Function failed to translate properly: " + func.ToString();
                        return false;
                    }
                    if (!noClean)
                    {
                        func.clearSynonymies();
                        func.clearSpecials();
                    }
                }

            }
            catch
            {
                if (vpj.v10Error == "OK")
                    vpj.v10Error = "Error in initialization of function: " + ((func == null) ? "Missing Name" : func.ToString());
                return false;
            }

            return true;
        }
    }
}
