/*
 * Loads a scenario's genetic and starting-population inputs: kinships from a matrix or pairwise
 * file, initial age-sex counts from a studbook or pedigree file, and per-locus allele frequencies
 * that cumAFreqs later turns into running sums. setLoci sizes nalleles from the
 * inbreeding-depression settings and calls readAfreqs, so cumAFreqs depends on it having run.
 * readStudKins hands its still-open reader to readKinPairs when the file is pairwise.
 * checkUndocOptions turns short option codes into flags, and checkFuncNeeds runs every configured
 * function through iflagcheck or checkPopFunc. Most readers return false and write vpj.v10Error
 * only while it still reads "OK", so the first failure is the one kept; readAfreqs shows a message
 * box instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using EvaluatorLibrary;
using System.Reflection;
using MMMCore;
using C1.Win.C1Chart;
using C1.Win.C1Chart3D;

namespace vortex10lib
{
    public partial class Scenario
    {
        /// <summary>
        /// Reads a kinship file into studkinID (upper-cased IDs in file order) and studkin, an
        /// n-by-n integer matrix holding kinship times 100000, so 0.0625 is stored as 6250. IDs
        /// come either on one delimited line or one per line. Values follow either as a
        /// lower-triangular matrix or as ID-ID-value pairs handled by readKinPairs. Any open or
        /// parse failure records KinshipsFileReadFailed and returns false.
        /// </summary>
        private bool readStudKins(string filename)
        {
            string line;
            string[] toks;
            char[] delims = new char[] { ';', ':', ' ', '\t' };
            StreamReader objReader;
            bool PairEntries = false;
            // The name is tried as given first, then relative to vpj.vpath; the read is abandoned
            // only if both opens fail.
            try { objReader = new StreamReader(filename); }
            catch
            {
                try { objReader = new StreamReader(vpj.vpath + "/" + filename); }
                catch
                {
                    // The error is recorded only when no earlier error is pending, so an earlier
                    // message is never overwritten.
                    if (vpj.v10Error == "OK") vpj.v10Error = "KinshipsFileReadFailed";
                    return false;
                }
            }
            try
            {
                studkinID = new List<string>();
                line = objReader.ReadLine();
                // A PAIRWISE marker may sit on any header or comment line, so each line skipped
                // before the IDs is checked for it.
                if (line.ToUpper().Contains("PAIRWISE")) PairEntries = true;
                // Blank lines and lines starting with *, # or $ are comments. Running out of lines
                // here leaves line null, and the resulting exception is caught below as a read
                // failure.
                while (line.Trim() == "" || line[0] == '*' || line[0] == '#' || line[0] == '$')
                {
                    line = objReader.ReadLine();
                    if (line.ToUpper().Contains("PAIRWISE")) PairEntries = true;
                }
                toks = line.Split(delims, StringSplitOptions.RemoveEmptyEntries);
                int n = toks.Length;
                // More than one token means every ID is on this line. A single token starts the
                // one-ID-per-line layout.
                if (n > 1)
                {
                    for (int i = 0; i < n; i++) studkinID.Add(toks[i].Trim().ToUpper());
                    line = objReader.ReadLine();
                }
                else
                {
                    // Collects one ID per line until a KINSHIPS or PAIRWISE marker line, or until
                    // a line splits into several tokens. In that last case the line stays in line
                    // and becomes the first matrix row read below.
                    do
                    {
                        studkinID.Add(line.Trim().ToUpper());
                        line = objReader.ReadLine();
                        while (line.Trim() == "" || line[0] == '*' || line[0] == '#' || line[0] == '$')
                        {
                            line = objReader.ReadLine();
                        }
                        line = line.ToUpper().Trim();
                        if (line.Contains("KINSHIPS"))
                        {
                            break;
                        }
                        if (line.Contains("PAIRWISE"))
                        {
                            PairEntries = true;
                            break;
                        }
                        toks = line.Split(delims, StringSplitOptions.RemoveEmptyEntries);
                        n = toks.Length;
                    } while (n == 1);
                }
                n = studkinID.Count;
                // Every cell starts at -200000 to mark a kinship the file does not give. Values at
                // or below -0.999 are skipped below, so those cells keep this marker.
                studkin = new int[n, n];
                for (int i = 0; i < n; i++)
                    for (int j = 0; j < n; j++) studkin[i, j] = -200000;
                // Pairwise data continues on the same open reader, and readKinPairs closes it.
                if (PairEntries || line.ToUpper().Contains("PAIRWISE")) return readKinPairs(objReader);
                int r = 0, startcol = 0;
                while (line != null)
                {
                    line = line.ToUpper().Trim();
                    if (line != "" && line[0] != '*' && line[0] != '#' && line[0] != '$'
                        && !line.Contains("KINSHIPS"))
                    {
                        toks = line.Split(delims, StringSplitOptions.RemoveEmptyEntries);
                        // If the first row begins with the first ID, every row is taken to carry a
                        // leading label column, which shifts all value columns by one.
                        if (r == 0 && studkinID[0] == toks[0]) startcol = 1;
                        // Row r gives kinships to the r earlier IDs, mirrored so the matrix stays
                        // symmetric. For example, row 2 reading 0.1 0.05 0.5 sets [2,0] and [0,2]
                        // to 10000, [2,1] and [1,2] to 5000, and [2,2] to 50000.
                        for (int c = 0; c < r; c++)
                        {
                            double idinb = Convert.ToDouble(toks[c + startcol]);
                            if (idinb > -0.999) studkin[r, c] = studkin[c, r] = (int)(100000.0 * idinb);
                        }
                        double selfk = Convert.ToDouble(toks[r + startcol]);
                        if (selfk > -0.999) studkin[r, r] = (int)(100000.0 * selfk);
                        // Only data lines advance r, so comment lines and KINSHIPS marker lines
                        // may sit between rows.
                        r++;
                    }
                    line = objReader.ReadLine();
                }
                objReader.Close();
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "KinshipsFileReadFailed";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the pairwise part of a kinship file from the reader readStudKins passes in, one
        /// "ID1 ID2 kinship" line at a time, and writes the scaled value into both studkin[id1,id2]
        /// and studkin[id2,id1]. IDs are matched after upper-casing, the same way studkinID was
        /// built. Lines with fewer than three tokens, or naming an ID not in studkinID, are
        /// skipped. A non-numeric value aborts with KinshipsFileReadFailed.
        /// </summary>
        private bool readKinPairs(StreamReader objReader)
        {
            string line;
            string[] toks;
            char[] delims = new char[] { ';', ':', ' ', '\t' };
            try
            {
                line = objReader.ReadLine();
                do
                {
                    line = line.ToUpper().Trim();
                    if (line != "" && line[0] != '*' && line[0] != '#' && line[0] != '$')
                    {
                        toks = line.Split(delims, StringSplitOptions.RemoveEmptyEntries);
                        if (toks.Length >= 3)
                        {
                            int id1 = studkinID.IndexOf(toks[0]);
                            int id2 = studkinID.IndexOf(toks[1]);
                            if (id1 >= 0 && id2 >= 0)
                            {
                                double idinb = Convert.ToDouble(toks[2]);
                                // Uses the same 100000 scaling and -0.999 cut-off as the matrix
                                // layout, so 0.25 becomes 25000.
                                if (idinb > -0.999) studkin[id2, id1] = studkin[id1, id2] = (int)(100000.0 * idinb);
                            }
                        }
                    }
                    line = objReader.ReadLine();
                } while (line != null);
                objReader.Close();
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "KinshipsFileReadFailed";
                return false;
            }

            return true;
        }
        /// <summary>
        /// Passes no target population, so each line's population column decides where an animal
        /// goes, unless there is only one population.
        /// </summary>
        private bool pb_readStudfile(string filename)
        {
            return pb_readStudfile(filename, null);
        }
        /// <summary>
        /// Fills the initial age-sex counts m0 and f0, for ages 0 to maxage, from a studbook or
        /// pedigree file. With pop given, every counted animal goes into it. With pop null, each
        /// line's population column picks the population, falling back to pops[0] when the header
        /// has no such column. A file whose second line starts with the age-sex structure heading
        /// is read as ready-made count tables instead.
        /// </summary>
        private bool pb_readStudfile(string filename, Population pop)
        {
            if (nPops == 1) pop = pops[0];
            string line;
            string[] toks;

            StreamReader objReader;
            Sex sx;
            int age;
            bool OK;
            DateTime today, hatchday;
            bool ped;

            // Counts are zeroed first because animals are tallied by incrementing. With pop null,
            // every population is cleared.
            if (pop == null)
            {
                foreach (Population popx in pops)
                {
                    for (int x = 0; x <= maxage; x++)
                    {
                        popx.f0[x] = 0;
                        popx.m0[x] = 0;
                    }
                }
            }
            else
            {
                for (int x = 0; x <= maxage; x++)
                {
                    pop.f0[x] = 0;
                    pop.m0[x] = 0;
                }
            }

            today = DateTime.Today;
            // Any name containing .ped selects the fixed-column pedigree layout instead of
            // header-driven column positions.
            ped = (filename.ToLower().Contains(".ped"));
            try { objReader = new StreamReader(filename); }
            catch
            {
                try { objReader = new StreamReader(vpj.vpath + "/" + filename); }
                catch
                {
                    if (vpj.v10Error == "OK") vpj.v10Error = "StudbookFileReadFailed";
                    return false;
                }
            }
            try
            {
                // Pedigree files carry two extra leading lines, which are skipped.
                if (ped)
                {
                    line = objReader.ReadLine();
                    if (line == null) return readStudError();
                    line = objReader.ReadLine();
                    if (line == null) return readStudError();
                }
                line = objReader.ReadLine();
                line = objReader.ReadLine();
                // In the age-sex table layout, three more lines are skipped. Each population then
                // gives a male line and a female line of semicolon-separated counts, where toks[x
                // + 2] holds age x. With maxage 2, fields 2, 3 and 4 give ages 0, 1 and 2.
                if (line.StartsWith("Population age-sex structure"))
                {
                    line = objReader.ReadLine();
                    line = objReader.ReadLine();
                    line = objReader.ReadLine();
                    for (int i = 0; i < nPops; i++)
                    {
                        line = objReader.ReadLine();
                        toks = line.Split(new char[] { ';' });
                        for (int x = 0; x <= maxage; x++)
                            pops[i].m0[x] = Convert.ToInt32(toks[x + 2].Trim());
                        line = objReader.ReadLine();
                        toks = line.Split(new char[] { ';' });
                        for (int x = 0; x <= maxage; x++)
                            pops[i].f0[x] = Convert.ToInt32(toks[x + 2].Trim());
                    }
                    return true;
                }
                while ((line = objReader.ReadLine()) != null)
                {
                    line = line.Trim();
                    // A header line, recognised by one of these leading column names, sets
                    // fieldplace to the column positions used for the data lines after it, so it
                    // must come before them.
                    if (line.StartsWith("ID") || line.StartsWith("#ID") || line.StartsWith("# ID") ||
                        line.StartsWith("GAN") || line.StartsWith("UNIQUEID") || line.StartsWith("STUD_ID"))
                    {
                        readFieldPlaces(line);
                        // With an explicit pop, the population column is ignored. With no pop and
                        // no population column, everything goes to pops[0]. Pedigree files use
                        // column 8.
                        if (pop != null) fieldplace.Population = -1;
                        else if (fieldplace.Population < 0) pop = pops[0];
                        else if (ped) fieldplace.Population = 8;
                    }
                    else if (!(line == "" || line[0] == '#' || line[0] == '*' ||
                        line.StartsWith("Iteration") || line.StartsWith("$Iteration")))
                    {

                        if (ped)
                        {
                            toks = line.Split(cdelims);
                            // Pedigree columns are fixed. Column 3 is sex, where 0 or a leading
                            // f/F means female. Column 4 excludes the animal when it is 0 or
                            // starts with f/F, and column 5 excludes it when it is 1 or starts
                            // with t/T. Column 6 is a yyyymmdd birth date.
                            if (toks[3] == "0" || toks[3][0] == 'f' || toks[3][0] == 'F') sx = Sex.Female; else sx = Sex.Male;
                            OK = true;
                            if (toks[4] == "0" || toks[4][0] == 'F' || toks[4][0] == 'f') OK = false;
                            if (toks[5] == "1" || toks[5][0] == 'T' || toks[5][0] == 't') OK = false;

                            string dby = toks[6].Trim();
                            // Excluded animals and dates shorter than eight characters get age 0;
                            // excluded animals are not counted anyway.
                            if (!OK || dby.Length < 8) age = 0;
                            else
                            {
                                hatchday = DateTime.Parse(dby.Substring(0, 4) + "-" + dby.Substring(4, 2)
                                    + "-" + dby.Substring(6, 2));
                                age = (today - hatchday).Days;
                                // Adding 183 days before dividing rounds to the nearest whole
                                // year. For example, 500 days gives 683 / 365.25 = 1.87, truncated
                                // to 1, while 600 days gives 2.14, truncated to 2.
                                age = (int)((age + 183) / 365.25);
                            }

                            if (nPops > 1 && fieldplace.Population >= 0)
                            {
                                // Population codes in the file are 1-based, and any code outside 1
                                // to nPops aborts the read.
                                int pn = Convert.ToInt32(toks[8]) - 1;
                                if (pn < 0 || pn >= nPops)
                                {
                                    vpj.v10Error = "Invalid population code in studbook file";
                                    return false;
                                }
                                pop = pops[pn];
                            }
                        }
                        else
                        {
                            toks = line.Split(cdelims);
                            if (nPops > 1)
                            {
                                int pn = 0;
                                if (fieldplace.Population >= 0)
                                {
                                    pn = Convert.ToInt32(toks[fieldplace.Population]) - 1;
                                    if (pn < 0 || pn >= nPops)
                                    {
                                        vpj.v10Error = "Invalid population code in studbook file";
                                        return false;
                                    }
                                    pop = pops[pn];
                                }
                            }
                            string sex = toks[fieldplace.Sex];
                            // In the header-driven layout, a sex of 1 or a leading f/F means
                            // female and anything else is male. This differs from the pedigree
                            // layout, where 0 means female.
                            if (sex == "1" || sex[0] == 'f' || sex[0] == 'F') sx = Sex.Female;
                            else sx = Sex.Male;
                            // With no age column every animal counts as age 0, and negative ages
                            // are clamped to 0.
                            if (fieldplace.Age < 0) age = 0;
                            else age = Convert.ToInt32(toks[fieldplace.Age]);
                            if (age < 0) age = 0;
                            OK = true;
                            // The selected and alive columns are used only at positions above 0. A
                            // value of 0 or one starting with f/F excludes the animal.
                            if (fieldplace.Selected > 0)
                            {
                                string sel = toks[fieldplace.Selected];
                                if (sel == "0" || sel[0] == 'F' || sel[0] == 'f') OK = false;
                            }
                            if (fieldplace.Alive > 0)
                            {
                                string alive = toks[fieldplace.Alive];
                                if (alive == "0" || alive[0] == 'F' || alive[0] == 'f') OK = false;
                            }
                        }
                        // Animals older than maxage are dropped rather than clamped, since m0 and
                        // f0 have only maxage + 1 slots.
                        if (OK && age > maxage) OK = false;

                        if (OK)
                        {
                            if (sx == Sex.Male) pop.m0[age]++; else pop.f0[age]++;
                        }
                    }
                }
                objReader.Close();
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "StudbookFileReadFailed";
                return false;
            }

            return true;
        }
        /// <summary>
        /// Re-initialises each StudAnimal against this scenario. Each living animal in anims is
        /// counted again into its population's N0. Each dead one is removed from its population's
        /// anims list, and its kinships are cleared when iflag is set. shrink(true) runs last. Any
        /// exception records an error and returns false.
        /// </summary>
        private bool resetStudbook()
        {
            try
            {
                foreach (StudAnimal x in studAnimals) x.ReInit(this);
                foreach (Animal an in anims)
                {
                    if (an.alive) an.Pop.N0++;
                    else
                    {
                        if (an.Pop.scene.iflag) an.kinships = null;
                        an.Pop.anims.Remove(an);
                    }
                }
                shrink(true);
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error re-setting studbook";
                return false;
            }

            return true;
        }
        /// <summary>
        /// Reads allele frequencies per locus, first for every population and then for supplemented
        /// animals, scaling each line to sum to 1. After # and blank lines are skipped, the first
        /// data line is passed over and the second lists the allele count of each locus. One
        /// frequency line per locus follows for each population, then one per locus for
        /// supplements. Errors show a message box and return false, and setLoci then discards the
        /// partial results.
        /// </summary>
        private bool readAfreqs(string filename)
        {
            suppafreq = new List<List<double>>();
            int i, j;

            StreamReader objReader;
            try { objReader = new StreamReader(filename); }
            catch
            {
                try { objReader = new StreamReader(vpj.vpath + "/" + filename); }
                catch
                {
                    MessageBox.Show("Allele Frequency file could not be opened.");
                    return false;
                }
            }
            string line = "";
            string[] stoks;
            char[] delims = new char[] { ' ', ';', '\t' };

            try
            {
                line = objReader.ReadLine();
                while (line == "" || line[0] == '#') line = objReader.ReadLine();
                line = objReader.ReadLine();
                while (line == "" || line[0] == '#') line = objReader.ReadLine();
                stoks = line.Split(delims, StringSplitOptions.RemoveEmptyEntries);
                // nalleles already holds the placeholder 0 from setLoci, so locus i's count lands
                // at nalleles[i + 1]. The loop leaves i equal to the number of counts.
                for (i = 0; i <= stoks.GetUpperBound(0); i++) nalleles.Add(Convert.ToInt32(stoks[i]));
                floci = i;
                // A file listing at least nnloci loci is taken to include the extra locus that
                // setLoci treats as the mtDNA locus. nnloci is raised to the file's count, and
                // floci drops by one once reading ends. For example, 5 counts with nnloci 4 leave
                // nnloci at 5 and floci at 4.
                if (nnloci <= floci)
                {
                    readmtFreqFile = true;
                    nnloci = floci;
                }
                else readmtFreqFile = false;

                for (int ypop = 0; ypop < nPops; ypop++)
                {
                    pops[ypop].afreq = new List<List<double>>();
                    for (i = 0; i < floci; i++)
                    {
                        line = objReader.ReadLine();
                        while (line != null && (line == "" || line[0] == '#')) line = objReader.ReadLine();
                        if (line == null) break;

                        List<double> afs = new List<double>();
                        stoks = line.Split(delims, StringSplitOptions.RemoveEmptyEntries);
                        // More values than the declared allele count is a format error; fewer
                        // values are padded with zeros below.
                        if (nalleles[i + 1] <= stoks.GetUpperBound(0))    // trap error
                        {
                            MessageBox.Show("Allele Frequency file format is incorrect.");
                            return false;
                        }
                        double sumalfq = 0.0;
                        for (j = 0; j <= stoks.GetUpperBound(0); j++)
                        {
                            double tokvar = Convert.ToDouble(stoks[j]);
                            sumalfq += tokvar;
                        }
                        // A zero or negative total cannot serve as a divisor for scaling, so such
                        // a line is rejected.
                        if (sumalfq <= 0.0)
                        {
                            MessageBox.Show("Missing allele frequencies in file.");
                            return false;
                        }
                        // Each value is divided by the line total, so "2 1 1" becomes 0.5, 0.25,
                        // 0.25.
                        for (j = 0; j <= stoks.GetUpperBound(0); j++)
                        {
                            double tokvar = Convert.ToDouble(stoks[j]);
                            afs.Add(tokvar / sumalfq);
                        }
                        for (j = afs.Count; j < (nalleles[i + 1]); j++) afs.Add(0.0);      // just in case
                        pops[ypop].afreq.Add(afs);
                    }
                    // When the file runs out, a population with no lines reuses the previous
                    // population's lists, and the first population must have at least one line. A
                    // population cut short repeats its last locus line for the remaining loci.
                    if (i < floci)      // must have run out
                    {
                        if (i == 0)
                        {
                            if (ypop == 0)
                            {
                                MessageBox.Show("Allele Frequency file format is incorrect.");
                                return false;
                            }
                            else
                            {
                                for (j = 0; j < floci; j++) pops[ypop].afreq.Add(pops[ypop - 1].afreq[j]);
                            }
                        }
                        else for (j = i; j < floci; j++) pops[ypop].afreq.Add(pops[ypop].afreq[j - 1]);
                    }
                }
                // Supplement lines follow the same rules. If there are none, the last population's
                // lists are reused.
                suppafreq = new List<List<double>>();
                for (i = 0; i < floci; i++)
                {
                    line = objReader.ReadLine();
                    while (line != null && (line == "" || line[0] == '#')) line = objReader.ReadLine();
                    if (line == null) break;
                    List<double> afs = new List<double>();
                    stoks = line.Split(delims, StringSplitOptions.RemoveEmptyEntries);
                    if (nalleles[i + 1] <= stoks.GetUpperBound(0))    // trap error
                    {
                        MessageBox.Show("Allele Frequency file format is incorrect for Supplements.");
                        return false;
                    }
                    double sumalfq = 0.0;
                    for (j = 0; j <= stoks.GetUpperBound(0); j++)
                    {
                        double tokvar = Convert.ToDouble(stoks[j]);
                        sumalfq += tokvar;
                    }
                    if (sumalfq <= 0.0)
                    {
                        MessageBox.Show("Missing allele frequencies in file.");
                        return false;
                    }
                    for (j = 0; j <= stoks.GetUpperBound(0); j++)
                    {
                        double tokvar = Convert.ToDouble(stoks[j]);
                        afs.Add(tokvar / sumalfq);
                    }
                    for (j = afs.Count; j < (nalleles[i + 1]); j++) afs.Add(0.0);      // just in case
                    suppafreq.Add(afs);
                }
                if (i == 0)
                {
                    for (j = 0; j < floci; j++) suppafreq.Add(pops[nPops - 1].afreq[j]);
                }
                else for (j = i; j < floci; j++) suppafreq.Add(suppafreq[j - 1]);

                objReader.Close();
                objReader.Dispose();

                // From here floci counts only the loci before the extra one; cumAFreqs adds that
                // locus back.
                if (readmtFreqFile) floci--;

                // Optionally sets starting kinships. FreqToJxy gives a population-by-population
                // matrix. With one population, setKin becomes the constant kmat[0,0]. With
                // several, row ypop becomes a sum of (PY=k)*(value) terms with k = xpop + 1. For
                // example, row 0 of two populations gives "=(PY=1)*(0.050000)+(PY=2)*(0.010000)".
                if (Freq2Kinships)
                {
                    try
                    {
                        double[,] kmat = FreqToJxy();
                        for (int ypop = 0; ypop < nPops; ypop++)
                        {
                            string would = "=";
                            if (nPops == 1)
                            {
                                would = kmat[0, 0].ToString("0.000000");
                            }
                            else
                            {
                                for (int xpop = 0; xpop < nPops; xpop++)
                                {
                                    would = would + "(PY=" + (xpop + 1).ToString() + ")*("
                                        + kmat[ypop, xpop].ToString("0.000000") + ")+";
                                }
                            }
                            would = would.TrimEnd('+');
                            if (would.Length > 1) pops[ypop].setKin = translateObject(would);
                        }
                    }
                    catch
                    {
                        MessageBox.Show("Error in specifying starting kinships from allele frequency file.");
                        return false;
                    }
                }
            }
            catch
            {
                MessageBox.Show("Allele Frequency file format is incorrect.");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Turns each population's afreq and suppafreq into running sums per locus, so 0.5, 0.25,
        /// 0.25 becomes 0.5, 0.75, 1.0, and the last entry is the scaled total of 1. It covers
        /// floci loci plus the extra locus when readmtFreqFile is set. It therefore needs
        /// readAfreqs to have filled that many lists, each with at least one value.
        /// </summary>
        private void cumAFreqs()
        {
            int nloci = floci;
            if (readmtFreqFile) nloci++;

            cumsuppafreq = new List<List<double>>();
            for (int yp = 0; yp < nPops; yp++) pops[yp].cumAFreq = new List<List<double>>();
            for (int i = 0; i < nloci; i++)
            {
                for (int ypops = 0; ypops < nPops; ypops++)
                {
                    List<double> cs = new List<double>();
                    cs.Add(pops[ypops].afreq[i][0]);
                    for (int j = 1; j < pops[ypops].afreq[i].Count; j++) cs.Add(cs[j - 1] + pops[ypops].afreq[i][j]);
                    pops[ypops].cumAFreq.Add(cs);
                }
                List<double> cs2 = new List<double>();
                cs2.Add(suppafreq[i][0]);
                for (int j = 1; j < suppafreq[i].Count; j++) cs2.Add(cs2[j - 1] + suppafreq[i][j]);
                cumsuppafreq.Add(cs2);
            }
        }
        /// <summary>
        /// Increments the allele count at locus loc and returns the new count. When pops[0] has
        /// fewer frequency slots than that count, a zero slot is added to every population's freq,
        /// and to metapop's when there are several populations. surv and sfreq grow as well when
        /// outAlleleFreqs is set.
        /// </summary>
        public int newallele(int loc)
        {
            int loc2 = loc;
            // Loci beyond nnloci all share the tally lists at index nnloci, while nalleles is
            // still indexed by loc itself.
            if (loc > nnloci) loc2 = nnloci;

            nalleles[loc]++;
            if (pops[0].freq[loc2].Count < nalleles[loc])
            {
                foreach (Population p in pops)
                {
                    p.freq[loc2].Add(0.0);
                    if (outAlleleFreqs)
                    {
                        p.surv[loc2].Add(0.0);
                        p.sfreq[loc2].Add(0.0);
                    }
                }
                if (nPops > 1)
                {
                    metapop.freq[loc2].Add(0.0);
                    if (outAlleleFreqs)
                    {
                        metapop.surv[loc2].Add(0.0);
                        metapop.sfreq[loc2].Add(0.0);
                    }
                }
            }
            return nalleles[loc];
        }
        /// <summary>
        /// Sets up inbreeding-depression loci and the per-locus allele counts, and returns nloci =
        /// nnloci + lloci. lethalEquiv and lethals may each be a double or an expression. The
        /// branches split lethal equivalents between lloci lethal loci, whose per-allele value is
        /// prLethalfunc, and a remaining equivalent LEfunc. A non-zero remainder, or any expression
        /// remainder, sets iflag.
        /// </summary>
        private int setLoci()
        {
            // A constant zero lethal-equivalent turns inbreeding depression off.
            if (lethalEquiv.GetType() == typeof(double) && (double)lethalEquiv == 0.0) InbrDepr = false;
            if (InbrDepr)
            {
                if (lethals.GetType() == typeof(double) && lethalEquiv.GetType() == typeof(double))
                {
                    // lethals is the percentage of lethalEquiv carried by lethal alleles. With
                    // lethals 50 and lethalEquiv 6.29, lethGenes is 3.145, and lloci, if below
                    // 6.29, becomes (int)(0.5 + 6.29) = 6. prLethalfunc is then 3.145 / 12 ≈
                    // 0.262, and LEfunc keeps the other 3.145.
                    double lethGenes = (double)lethals * 0.01 * (double)lethalEquiv;
                    if (lethGenes <= 0.0)
                    {
                        lloci = 0;
                        LEfunc = (double)lethalEquiv;
                        prLethalfunc = null;
                    }
                    else
                    {
                        if (lethGenes * 2.0 > lloci) lloci = (int)(0.5 + 2.0 * lethGenes);
                        prLethalfunc = lethGenes / (2 * lloci);
                        LEfunc = (double)lethalEquiv - lethGenes;
                    }
                    if ((double)LEfunc != 0.0) iflag = true;      // can't use pre-calculated inbreeding eqvt.
                }
                else
                {
                    if (lethals.GetType() == typeof(double) && (double)lethals <= 0.0)
                    {
                        lloci = 0;
                        prLethalfunc = null;
                        LEfunc = translateObject(lethalEquiv);
                        iflag = true;
                    }
                    else
                    {
                        // With an expression, lloci is fixed at 20, and 0.025 equals 1 / (2 * 20),
                        // matching lethGenes / (2 * lloci) in the constant branch. The expressions
                        // have their outer '=' trimmed so they can be nested inside new ones.
                        lloci = 20;
                        if (lethals.GetType() == typeof(double) && (double)lethals >= 100.0)
                        {
                            LEfunc = null;
                            string temp = "=0.025*(" + lethalEquiv.ToString().Trim('=') + ")";
                            prLethalfunc = translateObject(temp);
                        }
                        else
                        {
                            string temp = "=0.01*0.025*(" + lethals.ToString().Trim('=') + ")*(" + lethalEquiv.ToString().Trim('=') + ")";
                            prLethalfunc = translateObject(temp);
                            temp = "=(" + lethalEquiv.ToString().Trim('=') + ")*(1-(0.01*(" + lethals.ToString().Trim('=') + ")))";
                            LEfunc = translateObject(temp);
                            iflag = true;
                        }
                    }
                }
            }
            else
            {
                lloci = 0;
                LEfunc = null;
                prLethalfunc = null;
            }
            // nalleles[0] is a placeholder, so locus i's count sits at index i + 1.
            nalleles = new List<int>();
            nalleles.Add(0);
            if (readFreqFile || readmtFreqFile)
            {
                int tempnnloci = nnloci;
                // If the read fails, everything readAfreqs may have filled is discarded and nnloci
                // is restored, so setup continues without file frequencies.
                if (!readAfreqs(afreqfile))
                {
                    suppafreq = new List<List<double>>();
                    for (int ypop = 0; ypop < nPops; ypop++) pops[ypop].afreq = new List<List<double>>();
                    nalleles = new List<int>();
                    nalleles.Add(0);
                    readFreqFile = false;
                    readmtFreqFile = false;
                    floci = 0;
                    nnloci = tempnnloci;
                }
            }
            else floci = 0;
            int i;
            int nmtalleles = 0;
            // The extra locus's allele count is moved from just after the file's loci to the very
            // end, after the lethal loci.
            if (readmtFreqFile)
            {
                nmtalleles = nalleles[1 + floci];
                nalleles.RemoveAt(1 + floci);
            }
            // Loci without file frequencies get 0 alleles, and each lethal locus gets 1.
            for (i = 1 + floci; i < nnloci; i++) nalleles.Add(0);
            for (i = 0; i < lloci; i++) nalleles.Add(1);
            nloci = nnloci + lloci;
            if (readmtFreqFile) nalleles.Add(nmtalleles);    // add mtdna dummy locus
            else nalleles.Add(0);
            return nloci;
        }
        public bool checkUndocOptions()
        {
            readMates = 0;
            readMatesByName = false;
            readivar = 0;
            GDistMetric = 0;
            useStudKinships = false;
            eprogeny = false;
            // -1 means no EMK code was given; a bare EMK sets 0.
            mkwt = -1.0;
            UMK = false;
            clones = false;
            tallyWhichLoci = 0;

            List<string> undocs = new List<string>();
            foreach (string s in undocOptions) undocs.Add(s);
            foreach (string s in vpj.undocOptions) undocs.Add(s);

            try
            {
                foreach (string undoc in undocs)
                {
                    if (undoc.StartsWith("KM")) // use kinships from mate selection routine
                    {
                        useStudKinships = true;
                        iflag = true;
                    }
                    else if (undoc.StartsWith("EMK"))
                    {
                        if (undoc.Length > 3) mkwt = Convert.ToDouble(undoc.Substring(3));
                        else mkwt = 0.0;
                    }
                    else if (undoc.StartsWith("EP")) eprogeny = true;
                    else if (undoc == "UNK") UMK = true;
                    else if (undoc.StartsWith("CLONE")) clones = true;
                    else if (undoc.StartsWith("GDM"))
                    {
                        // GDM without a number leaves the metric at 0, and values above 3 also
                        // fall back to 0.
                        if (undoc.Length > 3) GDistMetric = Convert.ToInt32(undoc.Substring(3));
                        if (GDistMetric > 3) GDistMetric = 0;
                    }
                    else if (undoc.StartsWith("GL"))
                    {
                        if (undoc.Length > 2) tallyWhichLoci = Convert.ToInt32(undoc.Substring(2));
                    }
                    else if (undoc == "ST") ST = true;
                    else if (undoc[0] == 'S') vpj.keepAwake = false;
                    else if (undoc[0] == 'P') readMates = -1;
                    else if (undoc == "Q")
                    {
                        readMates = -1;
                        readMatesByName = true;
                    }
                    else if (undoc[0] == 'I')
                    {
                        readivar = 1;
                        if (undoc.Length > 1) readivar = Convert.ToInt32(undoc.Substring(1));
                    }
                }
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error when checking Undocumented options";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Runs every configured function through iflagcheck, or through checkPopFunc for
        /// population-level ones; either may set iflag or record an error. It also forces iflag
        /// when a population uses MKpair, avoidI or a setKin other than "0". It sets dispflag or
        /// dispsurvflag when dispersal settings are not plain doubles. It notes which
        /// individual-state variables are labelled as X and Y coordinates.
        /// </summary>
        private bool checkFuncNeeds()
        {
            try
            {
                iflagcheck(prLethalfunc);
                iflagcheck(LEfunc);
                if (!ExtDef1Sex)
                    checkPopFunc(ExtDef);
                iflagcheck(sexratio);
                iflagcheck(EVldcorrfunc);
                iflagcheck(evpopcorrfunc);
                checkPopFunc(KNfunc);
                iflagcheck(KAllow);
                for (int i = 0; i < istates; i++)
                {
                    iflagcheck(isfuncs[i].BirthState);
                    iflagcheck(isfuncs[i].InitState);
                    iflagcheck(isfuncs[i].TransState);
                    if (isfuncs[i].Label == "X" || isfuncs[i].Label == "XCOORD") xISVar = i;
                    if (isfuncs[i].Label == "Y" || isfuncs[i].Label == "YCOORD") yISVar = i;
                }
                for (int ypop = 0; ypop < nPops; ypop++)
                {
                    for (int j = 0; j < pstates; j++)
                    {
                        checkPopFunc(pops[ypop].psfuncs[j].InitState);
                        checkPopFunc(pops[ypop].psfuncs[j].TransState);
                    }
                }
                for (int j = 0; j < gstates; j++)
                {
                    checkPopFunc(gsfuncs[j].InitState);
                    checkPopFunc(gsfuncs[j].TransState);
                    // A global-state initial function may not mention any of these individual,
                    // mate, locus or population names. The first match records an error and
                    // returns false.
                    if (gsfuncs[j].InitState.GetType() == typeof(EvaluatorLibrary.Evaluator))
                    {
                        EvaluatorLibrary.Evaluator evfun = (EvaluatorLibrary.Evaluator)gsfuncs[j].InitState;
                        if (evfun.contains("C") || evfun.contains("A") || evfun.contains("D") || evfun.contains("F")
                            || evfun.contains("G") || evfun.contains("H") || evfun.contains("I") || evfun.contains("J")
                            || evfun.contains("K") || evfun.contains("L") || evfun.contains("M") || evfun.contains("O")
                            || evfun.contains("P") || evfun.contains("Q") || evfun.contains("S") || evfun.contains("T")
                            || evfun.contains("U") || evfun.contains("V") || evfun.contains("W") || evfun.contains("X")
                            || evfun.contains("Z") || evfun.contains("BROODSIZE") || evfun.contains("TARGET") || evfun.contains("PP")
                            || evfun.contains("PY") || evfun.contains("MK") || evfun.contains("PX") || evfun.contains("MATE")
                            || evfun.contains("NMATES") || evfun.contains("PAIRTENURE") || evfun.contains("ID") || evfun.contains("INDEX")
                            || evfun.contains("LOCUS") || evfun.contains("KIN") || evfun.contains("MTALLELE") || evfun.contains("DIST"))
                        {
                            vpj.v10Error = "Invalid variable in GSvar Initialization"; return false;
                        }
                    }
                }
                iflagcheck(translocateCriteria);
                iflagcheck(translocateSurv);
                iflagcheck(translocateRelSurv);
                iflagcheck(translocateIf);
                if (nPops > 1)
                {
                    iflagcheck(emfunc);
                    iflagcheck(msurvfunc);
                    // dispsurvflag is considered only when emfunc is null or a double.
                    if (emfunc != null && emfunc.GetType() != typeof(double)) dispflag = true;
                    else if (msurvfunc.GetType() != typeof(double)) dispsurvflag = true;
                    for (int i = 0; i < nPops; i++)
                    {
                        for (int j = 0; j < nPops; j++)
                        {
                            if (i != j)
                            {
                                iflagcheck(disperse[i, j]);
                                // Only off-diagonal dispersal entries are checked; the diagonal is
                                // not read here.
                                if (disperse[i, j].GetType() != typeof(double)) dispflag = true;
                            }
                        }
                    }
                }
                foreach (Population p in pops)
                {
                    if (p.GMcriteria != null) checkPopFunc(p.GMcriteria);
                    if (p.pairflag) iflagcheck(p.matefunc);
                    if (p.MKpair) iflag = true;
                    if (p.avoidI) iflag = true;
                    if (p.setKin.ToString() != "0") iflag = true;
                    iflagcheck(p.setKin);
                    iflagcheck(p.avoidinbr);
                    iflagcheck(p.maxnmates);
                    iflagcheck(p.mateSplit);
                    iflagcheck(p.reprofun);
                    iflagcheck(p.reprovarfun);
                    if (useNormal)
                    {
                        iflagcheck(p.litmeanfun);
                        iflagcheck(p.litsdfun);
                    }
                    for (int j = 0; j < maxBroods; j++) iflagcheck(p.broods[j]);
                    if (useFullDistr) for (int j = 0; j < maxLitSize; j++) iflagcheck(p.litsz[j]);
                    for (int j = 0; j <= fba; j++) iflagcheck(p.dffun[j]);
                    for (int j = 0; j <= mba; j++) iflagcheck(p.dmfun[j]);
                    for (int j = 0; j <= fba; j++) iflagcheck(p.dfvarfun[j]);
                    for (int j = 0; j <= mba; j++) iflagcheck(p.dmvarfun[j]);
                    iflagcheck(p.polygfun);
                    iflagcheck(p.clonal);

                    checkPopFunc(p.N0func);
                    checkPopFunc(p.kfun);
                    checkPopFunc(p.kvarfun);

                    for (int j = 0; j < ncats; j++)
                    {
                        checkPopFunc(p.cats[j].cfreqfunc);
                        iflagcheck(p.cats[j].lcsfunc);
                        iflagcheck(p.cats[j].dcsfunc);
                    }
                    checkPopFunc(p.hdensfun);
                    iflagcheck(p.hcritfun);
                    checkPopFunc(p.sdensfun);
                    // Harvest and supplement functions at index 0 are checked only when the
                    // matching age-0 option is enabled.
                    int c = 1;
                    if (EnableAge0Harvest) c = 0;
                    for (int j = c; j < p.hmfun.Count; j++) iflagcheck(p.hmfun[j]);
                    for (int j = c; j < p.hffun.Count; j++) iflagcheck(p.hffun[j]);
                    c = 1;
                    if (EnableAge0Supplement) c = 0;
                    for (int j = c; j < p.smfun.Count; j++) iflagcheck(p.smfun[j]);
                    for (int j = c; j < p.sffun.Count; j++) iflagcheck(p.sffun[j]);
                }
                // checkPopFunc records errors without throwing, so this check is where they become
                // a false return.
                if (vpj.v10Error != "OK") return false;
            }
            catch
            {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error when checking function needs";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Null and doubles leave iflag unchanged and return it. A vMacro is only initialised. A
        /// string is translated first, and the result is cast to Evaluator, so any other type
        /// throws to the caller's catch.
        /// </summary>
        private bool checkPopFunc(object pfunc)
        {
            if (pfunc == null) return iflag;
            if (pfunc.GetType() == typeof(double)) return iflag;
            if (pfunc.GetType() == typeof(vMacro))
            {
                ((vMacro)pfunc).initMacro();
                return iflag;
            }
            if (pfunc.GetType() == typeof(string)) pfunc = translateObject(pfunc);

            return checkPopFunc((EvaluatorLibrary.Evaluator)pfunc);
        }
        /// <summary>
        /// Records an error when a population function names any individual-level variable, but
        /// still goes on to iflagcheck with popFun true. The error therefore surfaces only through
        /// v10Error.
        /// </summary>
        private bool checkPopFunc(EvaluatorLibrary.Evaluator peval)
        {
            if (peval.contains("C") || peval.contains("A") || peval.contains("H") || peval.contains("L")
                || peval.contains("O") || peval.contains("Q") || peval.contains("S") || peval.contains("V")
                || peval.contains("Z") || peval.contains("MK") || peval.contains("MATE")
                || peval.contains("NMATES") || peval.contains("PAIRTENURE") || peval.contains("ID") || peval.contains("INDEX")
                || peval.contains("LOCUS") || peval.contains("KIN") || peval.contains("MTALLELE"))
            {
                vpj.v10Error = "Attempt to use an Individual variable in a Population function";
            }
            return iflagcheck(peval, true);
        }
        /// <summary>
        /// Shorthand that passes false for both popFun and the last flag.
        /// </summary>
        private bool iflagcheck(EvaluatorLibrary.Evaluator ifunc)
        {
            return iflagcheck(ifunc, false, false);
        }
        private bool iflagcheck(EvaluatorLibrary.Evaluator ifunc, bool popFun)
        {
            return iflagcheck(ifunc, popFun, false);
        }
    }
}
