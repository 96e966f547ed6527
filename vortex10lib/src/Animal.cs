/*
 * Represents one simulated individual: its identity, sex, age, parents, genotype at a set of loci
 * plus an mtDNA haplotype, state values, and its row of a triangular kinship matrix. The
 * constructor takes an ID from the scenario counter, then builds the genotype in one of three
 * ways: sampling a founder, copying a clone, or inheriting from two parents with mutation. It
 * evaluates state functions through the scenario's shared vars, specvars and isvars arrays, then
 * appends the animal to both the population's and the scenario's animal lists, with ndx set to its
 * scenario position. calcKinships relies on that order, because each row reads rows of the parents
 * and of earlier animals (lower ndx), all stored as integers scaled by 100000. MK, MKwt and MKp
 * average those entries over living animals. fillIndivVars loads this animal into the shared
 * arrays and has to run before any GetObjVal evaluation that should see this individual.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace vortex10lib
{
    public class Animal
    {
        /// <summary>
        /// Unique number taken from the scenario's nID counter, which the constructor increments
        /// before copying.
        /// </summary>
        public  int     ID;
        /// <summary>
        /// Population whose anims list holds this animal; reassign it through Pop so both
        /// populations' lists stay consistent.
        /// </summary>
        private Population MyPop;
        /// <summary>
        /// Zero-based population index copied from popIndx; it is shown to functions and output as
        /// popndx + 1.
        /// </summary>
        private int         popndx;
        public bool        alive;
        public Sex         sex;

        public int         age;
        /// <summary>
        /// Incremented through Parity: by 1 for each parent of a sexual offspring, and by 2 for the
        /// dam of a clone.
        /// </summary>
        private int    parity;
        /// <summary>
        /// For non-hermaphroditic females this is a fixed list of maxBroods slots, and slot 0 is
        /// the current mate; for other animals it grows and shrinks with each mate.
        /// </summary>
        public List<Animal> mates;
        /// <summary>
        /// Used as an extra weight in MKwt when scene.mkwt is not -1.
        /// </summary>
        public double       esize;

        public Animal      dam, sire;
        /// <summary>
        /// damID and sireID keep their default 0 for founders; sireID is set to -1 for clones.
        /// </summary>
        public int         damID, sireID;

        public bool        clone;
        public double      inb;        //actual inbreeding coef.
        /// <summary>
        /// Entry i (i &lt; ndx) is the kinship with the animal at scenario index i, and the last
        /// entry (index ndx) is self-kinship; values are scaled by 100000, so 50000 means 0.5.
        /// </summary>
        public int[]       kinships;
        /// <summary>
        /// Length is istates, plus nPops + 1 extra slots when mkpflag is set.
        /// </summary>
        public double[]    isstates;
        /// <summary>
        /// One list per state; the constructor appends the first value of each.
        /// </summary>
        public List<List<double>> isHist;
        /// <summary>
        /// Allele indices are zero-based here; output and function variables add 1.
        /// </summary>
        public struct locus
        {
            public int  mAllele;
            public int  pAllele;
        } 
        public locus[] loci;
        public int  mtDNA;
        public int aRand;

        /// <summary>
        /// Position in scenario.anims, which kinship rows are indexed by; it is -1 before the
        /// animal is registered and after death.
        /// </summary>
        public int ndx = -1;
        /// <summary>
        /// -1 means no current pairing; otherwise fillIndivVars treats it as the year the pairing
        /// began (year - mateTenure).
        /// </summary>
        public int mateTenure = -1;
        /// <summary>
        /// Fraction of the pedigree that is known: it is the mean of both parents for sexual
        /// offspring and is copied for clones. For founders with inbr below -1.01 it is inbr + 2,
        /// so inbr = -1.5 gives 0.5.
        /// </summary>
        public double known = 1.0;

        /// <summary>
        /// An inbr of -0.999 or above is used directly as the inbreeding coefficient. A lower value
        /// marks a founder drawn from the population's allele frequencies, with inbreeding taken
        /// from the population's kinship function. Errors are reported through scene.vpj.v10Error,
        /// not exceptions, and an early return leaves the animal out of every list.
        /// </summary>
        public Animal(Population p, Animal isire, Animal idam, Sex sx, int iAge, double inbr)
        {
            Scenario scene = p.scene;
            try
            {
                // The counter is incremented first, so each new ID is one more than the last ID
                // issued.
                scene.nID++;
                ID = scene.nID;
                MyPop = p;
                popndx = p.popIndx;
                sire = isire;
                dam = idam;
                age = iAge;
                sex = sx;
                alive = true;
                mates = new List<Animal>();
                // Females start with maxBroods empty slots, so slot 0 can be assigned and cleared
                // without changing the count.
                if (sex == Sex.Female)
                {
                    for (int j = 0; j < scene.maxBroods; j++)
                        mates.Add(null);
                }

                // The extra nPops + 1 slots are allocated only when population-specific mean
                // kinship is enabled.
                if (scene.mkpflag == false)
                    isstates = new double[scene.istates];
                else
                    isstates = new double[scene.istates + scene.nPops + 1];
                if (scene.ihistflag)
                {
                    isHist = new List<List<double>>();
                    for (int i1 = 0; i1 < scene.istates; i1++)
                    {
                        List<double> list = new List<double>();
                        isHist.Add(list);
                    }
                }
                // Shares the scenario's generator, so the draw order below affects every later
                // random result in the run.
                Random random = scene.newRand;
                // lloci is the count of neutral loci; loci from this index up to nloci are set
                // only by the lethal-allele step for founders and by inheritance or copying
                // otherwise.
                int lloci = scene.nnloci;
                loci = new locus[scene.nloci];
                // Loads what is known so far, with useMK false because no kinship row exists yet.
                fillIndivVars(false);
                // With only a sire given, a clone is built from that sire by moving it into the
                // dam role, but only when cloning is enabled with a positive rate.
                if ((dam == null) && (sire != null))
                {
                    if ((scene.clones == false) || (scene.pclone <= 0.0))
                    {
                        MyPop.scene.vpj.v10Error = "Error in creating individual; Dam parent is missing.";
                        return;
                    }
                    else
                    {
                        clone = true;
                        dam = sire;
                        sire = null;
                    }
                }
                else if ((dam != null) && (sire == null))
                {
                    if ((scene.clones == false) || (scene.pclone <= 0.0))
                    {
                        MyPop.scene.vpj.v10Error = "Error in creating individual; Sire parent is missing.";
                        return;
                    }
                    else
                        clone = true;
                }
                // Founder branch: alleles come from frequency tables or new unique alleles, not
                // from parents.
                if ((dam == null) && (sire == null)) // new breeder, maybe founder
                {
                    if (inbr < -1.01)
                        known = inbr + 2.0;

                    // Locus 0 always gets two brand-new alleles; newallele returns one-based
                    // values, hence the -1.
                    loci[0].mAllele = scene.newallele(0) - 1;
                    loci[0].pAllele = scene.newallele(0) - 1;
                    // Loci 1..floci are sampled from cumulative frequency list i-1, taken from the
                    // population's table for population founders and from the supplemental table
                    // otherwise.
                    for (int i = 1; i <= scene.floci; i++)
                    {
                        List<double> cumfreqs = null;
                        if (inbr < -0.999)
                            cumfreqs = Pop.cumAFreq[i - 1];
                        else
                            cumfreqs= scene.cumsuppafreq[i - 1];
                        double rand = random.NextDouble();
                        int n1;
                        // Picks the first index whose cumulative value exceeds the draw, capped at
                        // Count-1. For example, with [0.2, 0.7, 1.0] and rand 0.5 the loop stops
                        // at n1 = 1.
                        for (n1=0; n1 < cumfreqs.Count-1; n1++)
                        {
                             if (rand < cumfreqs[n1])
                                break;
                        }
                        loci[i].mAllele = n1;

                        rand = random.NextDouble();
                        for (n1=0; n1 < cumfreqs.Count-1; n1++)
                        {
                             if (rand < cumfreqs[n1])
                                break;
                        }
                        loci[i].pAllele = n1;
                    }
                    // Remaining neutral loci get new unique alleles; for population founders, loci
                    // up to studAlleles are skipped and keep the default 0 of the new array.
                    for (int i = scene.floci + 1; i < lloci; i++)
                    {
                        if (inbr < -0.999 && i <= scene.studAlleles)
                        {
                            continue;
                        }
                        else
                        {
                            loci[i].mAllele = scene.newallele(i) - 1;
                            loci[i].pAllele = scene.newallele(i) - 1;
                        }
                    }
                    // The mtDNA table sits right after the floci nuclear tables. Without a table,
                    // new unique haplotypes go only to founders with inbr >= 0 or when studmt is
                    // off; other founders keep mtDNA 0.
                    if (scene.readmtFreqFile) 
                    {
                        List<double> cumfreqs = null;
                        if (inbr < -0.999)
                            cumfreqs = Pop.cumAFreq[scene.floci];
                        else
                            cumfreqs = scene.cumsuppafreq[scene.floci];
                        double rand = random.NextDouble();
                        int n1;
                        for (n1=0; n1 < cumfreqs.Count-1; n1++)
                        {
                             if (rand < cumfreqs[n1])
                                break;
                        }
                        mtDNA = n1;
                    }
                    else if ((inbr >= 0) || (scene.studmt == false))
                        mtDNA = scene.newallele(scene.nloci) - 1;

                    // Reloads shared variables now that alleles are set; vars[2] is then
                    // overwritten with the current scenario animal count.
                    fillIndivVars(false);
                    scene.vars[2] = scene.anims.Count;
                    // When the population has a kinship function, vars[7] carries the one-based
                    // population number instead of mean kinship.
                    if (MyPop.setKinFunc)
                        scene.vars[7] = popndx+1;

                    // fillIndivVars fills these slots (offsets 20, 21 and 22 in each block of 7)
                    // with the sire's, dam's and linked animal's states. Zeroing them keeps a
                    // previous animal's values out of the founder's state functions.
                    for (int i = 0; i < scene.istates; i++)
                        scene.specvars[scene.nPops + 20 + 7 * i] = 0.0;
                    for (int i = 0; i < scene.istates; i++)
                        scene.specvars[scene.nPops + 21 + 7 * i] = 0.0;
                    for (int i = 0; i < scene.istates; i++)
                        scene.specvars[scene.nPops + 22 + 7 * i] = 0.0;

                    // Population founders take inbreeding from the kinship function; other
                    // founders use the value passed in.
                    if (inbr < -0.999)
                        inb = scene.GetObjVal(MyPop.setKin);
                    else
                        inb = inbr;

                    scene.vars[8] = inb;

                    // For each copy at every lethal locus, with probability prLeth the copy gets a
                    // fresh allele number from nalleles[i] (post-increment, so each one is
                    // distinct); otherwise it gets allele 0.
                    if (scene.InbrDepr && scene.lloci > 0 && scene.prLethalfunc != null)
                    {
                        double prLeth = scene.GetObjVal(scene.prLethalfunc);

                        for (int i = lloci; i < scene.nloci; i++)
                        {
                            if (random.NextDouble() > prLeth)
                                loci[i].mAllele = 0;
                            else
                                loci[i].mAllele = scene.nalleles[i]++;
                            if (random.NextDouble() > prLeth)
                                loci[i].pAllele = 0;
                            else
                                loci[i].pAllele = scene.nalleles[i]++;
                        }
                    }
                    // Each InitState result is written to isvars at once, so state functions
                    // evaluated later in the loop can read the earlier ones.
                    for (int i = 0; i < scene.istates; i++)
                    {
                        scene.isvars[i] = scene.GetObjVal(scene.isfuncs[i].InitState);
                        isstates[i] = scene.isvars[i];
                    }
                }
                else if (clone)
                {
                    damID = dam.ID;
                    sireID = -1;
                    sex = dam.sex;

                    // A clone adds 2 to the dam's parity, which equals the combined increment of
                    // two parents in the sexual branch.
                    dam.Parity = dam.Parity + 2;

                    // When iflag is off, a clone's inbreeding stays at its default 0.
                    if (inbr < -0.999)
                    {
                        if (scene.iflag)
                            inb = dam.inb;
                    }
                    else
                        inb = inbr;

                    known = dam.known;

                    // The clone copies all nloci loci, including lethal ones, and the haplotype,
                    // then mutation may change them below.
                    for (int i = 0; i < scene.nloci; i++)
                    {
                        loci[i].mAllele = dam.loci[i].mAllele;
                        loci[i].pAllele = dam.loci[i].pAllele;
                    }
                    mtDNA = dam.mtDNA;
                    fillIndivVars(false);
                    scene.vars[2] = scene.anims.Count;

                    // isvars is preloaded with the dam's states, so BirthState or InitState
                    // functions read her values in any slot not yet recomputed in the loop below.
                    for (int i = 0; i < scene.istates; i++)
                    {
                        scene.isvars[i] = dam.isstates[i];
                    }
                    for (int i = 0; i < scene.istates; i++)
                    {
                        // Newborns (age 0) use BirthState; animals created at an older age use
                        // InitState.
                        if (age == 0)
                        {
                            scene.isvars[i] = scene.GetObjVal(scene.isfuncs[i].BirthState);
                            isstates[i] = scene.isvars[i];
                        }
                        else
                        {
                            scene.isvars[i] = scene.GetObjVal(scene.isfuncs[i].InitState);
                            isstates[i] = scene.isvars[i];
                        }
                        // This runs on the iteration after state OIDvar was evaluated, so the
                        // linked animal's states reach the +22 slots only for functions from index
                        // OIDvar + 2 on. With OIDvar = 1 the refresh happens at i = 2.
                        if (scene.OIDvar > -1 && scene.OIDvar == i - 1)
                        {
                            int oid = (int)isstates[scene.OIDvar];
                            Animal id2 = scene.GetAnimalByID(oid);
                            for (int j = 0; j < scene.istates; j++)
                            {
                                if (id2 != null)
                                    scene.specvars[scene.nPops + 22 + 7 * j] = id2.isstates[j];
                                else
                                    scene.specvars[scene.nPops + 22 + 7 * j] = 0;
                            }
                        }
                    }

                    // Index nnloci stands for mtDNA and lower indices for nuclear loci. vars[2]
                    // gives the one-based locus number (-1 for mtDNA) and vars[4] gives the copy
                    // (1 maternal, 0 paternal), so MutationRate can vary by locus and copy.
                    for (int i = 0; i < scene.MutationLoci; i++)
                    {
                        if (i == scene.nnloci)
                        {
                            scene.vars[2] = -1;
                            scene.vars[4] = 1;
                            double mu = 0;
                            mu = scene.GetObjVal(scene.MutationRate);

                            if (mu > 0)
                            {
                                if ((random.NextDouble() < mu))
                                {
                                    if (!scene.readmtFreqFile)
                                    {
                                        mtDNA = scene.newallele(scene.nloci) - 1;
                                    }
                                    else
                                    {
                                        // Picks n1 in 1..Count-1, each with probability
                                        // 1/(Count-1), then shifts it down when it is not above
                                        // the current value, so the result is any index except the
                                        // current one. For example, with Count 4 and current 2, n1
                                        // = 1, 2 or 3 gives 0, 1 or 3.
                                        double rnd = random.NextDouble();
                                        int n1;
                                        double step = 1.0 / (scene.cumsuppafreq[scene.floci].Count - 1);
                                        for (n1 = 1; n1 < scene.cumsuppafreq[scene.floci].Count - 1; n1++)
                                        {
                                            if (rnd < step * n1)
                                                break;
                                        }
                                        if (n1 > mtDNA)
                                            mtDNA = n1;
                                        else
                                            mtDNA = n1 - 1;
                                    }
                                }
                            }
                        }
                        else if (i < scene.nnloci)
                        {
                            scene.vars[2] = i + 1;
                            scene.vars[4] = 1.0;
                            double mu = scene.GetObjVal(scene.MutationRate);

                            if (mu > 0)
                            {
                                if ((random.NextDouble() < mu))
                                {
                                    // Locus 0 and loci beyond floci mutate to a brand-new allele;
                                    // loci 1..floci mutate within frequency list i-1.
                                    if ((i == 0) || (i > scene.floci))
                                    {
                                        loci[i].mAllele = scene.newallele(i) - 1;
                                    }
                                    else
                                    {
                                        double rnd = random.NextDouble();
                                        int n1;
                                        double step = 1.0 / (scene.cumsuppafreq[i - 1].Count - 1);
                                        for (n1 = 1; n1 < scene.cumsuppafreq[i - 1].Count - 1; n1++)
                                        {
                                            if (rnd < step * n1)
                                                break;
                                        }
                                        if (n1 > loci[i].mAllele)
                                            loci[i].mAllele = n1;
                                        else
                                            loci[i].mAllele = n1 - 1;
                                    }
                                }
                            }
                            // The paternal copy is tested independently, with the rate
                            // re-evaluated under vars[4] = 0.
                            scene.vars[4] = 0;
                            mu = scene.GetObjVal(scene.MutationRate);
                            if (mu > 0)
                            {
                                if ((random.NextDouble() < mu))
                                {
                                    if ((i == 0) || (i > scene.floci))
                                    {
                                        loci[i].pAllele = scene.newallele(i) - 1;
                                    }
                                    else
                                    {
                                        double rnd = random.NextDouble();
                                        int n1;
                                        double step = 1.0 / (scene.cumsuppafreq[i - 1].Count - 1);
                                        for (n1 = 1; n1 < scene.cumsuppafreq[i - 1].Count - 1; n1++)
                                        {
                                            if (rnd < step * n1)
                                                break;
                                        }
                                        if (n1 > loci[i].pAllele)
                                            loci[i].pAllele = n1;
                                        else
                                            loci[i].pAllele = n1 - 1;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    damID = dam.ID;
                    sireID = sire.ID;
                    // Each parent gains one parity per sexual offspring.
                    sire.Parity = sire.Parity + 1;
                    dam.Parity = dam.Parity + 1;

                    // Parents' kinship is stored in the row of whichever parent has the higher
                    // ndx, at the other's index. With sire ndx 3, dam ndx 7 and dam.kinships[3] =
                    // 12500, inb becomes 0.125. If either row is null, inb is set to 0.
                    if (inbr < -0.999)
                    {
                        if (scene.iflag)
                        {
                            if (dam.kinships == null || sire.kinships == null)
                                inb = 0;
                            else
                            {
                                int js = sire.ndx;
                                int jd = dam.ndx;
                                if (jd > js)
                                    inb = 1E-5 * dam.kinships[js];
                                else
                                    inb = 1E-5 * sire.kinships[jd];
                            }
                        }
                    }
                    else
                        inb = inbr;

                    // Two parents with known 1 and 0 give 0.5.
                    known = 0.5 * (dam.known + sire.known);

                    // n1 from 0 to 3 picks the dam's copy (0 or 1 maternal, 2 or 3 paternal) and
                    // the sire's copy (0 or 2 maternal, 1 or 3 paternal), so all four combinations
                    // are equally likely and each locus is drawn independently.
                    for (int i = 0; i < scene.nloci; i++)
                    {
                        int n1 = random.Next(4);
                        if (n1 < 2)
                            loci[i].mAllele = dam.loci[i].mAllele;
                        else
                            loci[i].mAllele = dam.loci[i].pAllele;
                        if (n1 == 0 || n1 == 2)
                            loci[i].pAllele = sire.loci[i].mAllele;
                        else
                            loci[i].pAllele = sire.loci[i].pAllele;
                    }
                    // mtDNA is inherited from the dam only.
                    mtDNA = dam.mtDNA;
                    fillIndivVars(false);
                    scene.vars[2] = scene.anims.Count;

                    // As in the clone branch, the dam's states seed isvars before birth or initial
                    // states are computed in order.
                    for (int i = 0; i < scene.istates; i++)
                    {
                        scene.isvars[i] = dam.isstates[i];
                    }
                    for (int i = 0; i < scene.istates; i++)
                    {
                        if (age == 0)
                        {
                            scene.isvars[i] = scene.GetObjVal(scene.isfuncs[i].BirthState);
                            isstates[i] = scene.isvars[i];
                        }
                        else
                        {
                            scene.isvars[i] = scene.GetObjVal(scene.isfuncs[i].InitState);
                            isstates[i] = scene.isvars[i];
                        }
                        if (scene.OIDvar > -1 && scene.OIDvar == i - 1) 
                        {
                            int oid = (int)isstates[scene.OIDvar];
                            Animal id2 = scene.GetAnimalByID(oid);
                            for (int j = 0; j < scene.istates; j++)
                            {
                                if(id2 != null)
                                    scene.specvars[scene.nPops + 22 + 7 * j] = id2.isstates[j];
                                else
                                    scene.specvars[scene.nPops + 22 + 7 * j] = 0;
                            }
                        }
                    }

                    // Mutation works as in the clone branch: the rate is evaluated once per copy
                    // with vars[2] and vars[4] identifying locus and copy.
                    for (int i = 0; i < scene.MutationLoci; i++)
                    {
                        if (i == scene.nnloci)
                        {
                            scene.vars[2] = -1;
                            scene.vars[4] = 1;
                            double mu = 0;
                            mu = scene.GetObjVal(scene.MutationRate);

                            if (mu > 0)
                            {
                                if ((random.NextDouble() < mu))	//only mtDNA can change!!!!
                                {
                                    if (!scene.readmtFreqFile)
                                    {
                                        mtDNA = scene.newallele(scene.nloci) - 1;
                                    }
                                    else
                                    {
                                        // Same draw as for clones: a uniform choice among all
                                        // table indices except the current haplotype.
                                        double rnd = random.NextDouble();
                                        int n1;
                                        double step = 1.0 / (scene.cumsuppafreq[scene.floci].Count - 1);
                                        for (n1 = 1; n1 < scene.cumsuppafreq[scene.floci].Count - 1; n1++)
                                        {
                                            if (rnd < step * n1)
                                                break;
                                        }
                                        if (n1 > mtDNA)
                                            mtDNA = n1;
                                        else
                                            mtDNA = n1 - 1;
                                    }
                                }
                            }

                        }
                        else if (i < scene.nnloci)
                        {
                            scene.vars[2] = i + 1;
                            scene.vars[4] = 1.0;
                            double mu = scene.GetObjVal(scene.MutationRate);;

                            if (mu > 0)
                            {
                                if ((random.NextDouble() < mu))
                                {
                                    // New unique allele for locus 0 and loci beyond floci,
                                    // table-based change for loci 1..floci.
                                    if ((i == 0) || (i > scene.floci))
                                    {
                                        loci[i].mAllele = scene.newallele(i) - 1;
                                    }
                                    else
                                    {
                                        double rnd = random.NextDouble();
                                        int n1;
                                        double step = 1.0 / (scene.cumsuppafreq[i - 1].Count-1);
                                        for (n1 = 1; n1 < scene.cumsuppafreq[i - 1].Count - 1; n1++)
                                        {
                                            if (rnd < step * n1)
                                                break;
                                        }
                                        if (n1 > loci[i].mAllele)
                                            loci[i].mAllele = n1;
                                        else
                                            loci[i].mAllele = n1 - 1;
                                    }
                                }
                            }
                            // Paternal copy, tested with its own draw and rate.
                            scene.vars[4] = 0;
                            mu = scene.GetObjVal(scene.MutationRate);
                            if (mu > 0)
                            {
                                if ((random.NextDouble() < mu))
                                {
                                    if ((i == 0) || (i > scene.floci))
                                    {
                                        loci[i].pAllele = scene.newallele(i) - 1;
                                    }
                                    else
                                    {
                                        double rnd = random.NextDouble();
                                        int n1;
                                        double step = 1.0 / (scene.cumsuppafreq[i - 1].Count - 1);
                                        for (n1 = 1; n1 < scene.cumsuppafreq[i - 1].Count - 1; n1++)
                                        {
                                            if (rnd < step * n1)
                                                break;
                                        }
                                        if (n1 > loci[i].pAllele)
                                            loci[i].pAllele = n1;
                                        else
                                            loci[i].pAllele = n1 - 1;
                                    }
                                }
                            }
                        }
                    }
                }
                // States labelled SEX, AGE and ALIVE are copied back into the fields, so state
                // functions can change sex, age or survival at creation.
                for (int i = 0; i < scene.istates; i++)
                {
                    if (scene.isfuncs[i].Label == "SEX")
                    {
                        // Sex codes: 1 male, 0 female, any other value Both; a change of sex
                        // rebuilds mates, with empty brood slots for females.
                        double
                        sxvar = 2;
                        if (sex == Sex.Male)
                            sxvar = 1;
                        else if (sex == Sex.Female)
                            sxvar = 0;
                        if (scene.isvars[i] != sxvar)
                        {
                            if (scene.isvars[i] == 1)
                                sex = Sex.Male;
                            else if (scene.isvars[i] == 0)
                                sex = Sex.Female;
                            else
                                sex = Sex.Both;
                            mates = new List<Animal>();
                            if (sex == Sex.Female)
                            {
                                for (int j = 0; j < scene.maxBroods; j++)
                                    mates.Add(null);
                            }
                        }
                    }
                    // AGE is truncated to an integer.
                    if (scene.isfuncs[i].Label == "AGE")
                    {
                        int newage = (int)scene.isvars[i];
                        if (newage != age)
                        {
                            age = newage;
                        }
                    }

                    // An ALIVE value of 0 runs death at once.
                    if (alive && scene.isfuncs[i].Label == "ALIVE" && scene.isvars[i] == 0)
                    {
                        death();
                    }
                }
                // Records the creation-time state values as the first history entry.
                if (scene.ihistflag)
                {
                    for (int i = 0; i < scene.istates; i++)
                        isHist[i].Add(isstates[i]);
                }
                // Registration comes last, so ndx equals the position in scenario.anims that later
                // kinship rows use.
                p.anims.Add(this);
                scene.anims.Add(this);
                ndx = scene.anims.Count - 1;
            }
            catch
            {
                // Any exception is reported as text, and the animal may be left partly built and
                // unregistered.
                scene.vpj.v10Error = "Error in Animal constructor";
            }
        }
        /// <summary>
        /// Moving between populations updates both populations' lists and popndx; scenario.anims
        /// and ndx are not touched, so kinship indexing stays valid.
        /// </summary>
        public Population Pop
        {
            get { return MyPop; }
            set {
                      MyPop.anims.Remove(this);
                      MyPop = value;
                      popndx = MyPop.popIndx;
                      MyPop.anims.Add(this);
                }
        }

        /// <summary>
        /// Zero-based population index.
        /// </summary>
        public int popn
        {
            get { return popndx; }
        }

        /// <summary>
        /// Rows for dead animals are skipped by default.
        /// </summary>
        public bool calcKinships() // calculate kinship to every other animal 
        {
            return calcKinships(true); // default;
        }
        /// <summary>
        /// Builds this animal's row from its parents' rows and earlier animals' rows, so parents
        /// and every earlier animal need rows first. Returns false only if an exception occurs.
        /// </summary>
        public bool calcKinships(bool liveonly) // calculate kinship to every other animal 
        {
            Scenario scene = MyPop.scene;
            if (scene.UMK)
            {
                // With UMK set, the row is weighted by known pedigree fractions.
                return calcUMKinships(liveonly);
            }
            try
            {
                kinships = new int[ndx+1]; //Integrated with diagonal element
                                           //kinship(i,2) = 0.5 * { kinship(i,father) + kinship(i,mother) }
                                           //kinship(i,i) = 0.5 * { 1 + kinship(father,mother) }
                int s = 0;              //or
                int v = 0;              //kinship(i,i) = 0.5 * ( 1 + inbreeding(i) )
                // Founder: the diagonal is 0.5 * (1 + inb) scaled by 100000, so inb 0.1 gives
                // 55000.
                if (dam == null)
                {
                    kinships[ndx] = (int)(50000 * (1 + inb));
                    if (MyPop.setKinFunc == false)
                    {
                        // Founders with no kinship function share kinship F with everyone
                        // earlier. When F is zero, the entries keep the array's default of zero.
                        if (inb > 0)
                            for (int i = 0; i < ndx; i++)
                                kinships[i] = (int)(100000 * inb);
                    }
                    else
                    {
                        // For each earlier animal the kinship function sees this founder's states
                        // in the +21 slots, the other animal's states in the +20 slots and its
                        // population number in vars[7]. A result of 0.03 is stored as 3000.
                        fillIndivVars(false);
                        for (int i = 0; i < scene.istates; i++)
                            scene.specvars[scene.nPops + 21 + 7 * i] = isstates[i];
                        for (int i = 0; i < ndx; i++)
                        {
                            Animal ani = scene.anims[i];
                            scene.vars[7] = ani.popndx+1;
                            for (int j = 0; j < scene.istates; j++)
                                 scene.specvars[scene.nPops + 20 + 7 * j] = ani.isstates[j];
                            double dd = scene.GetObjVal(MyPop.setKin);
                            kinships[i] = (int)(100000 * dd);
                        }
                    }
                    return true;
                }
                // Kinship with animal i is the mean of the sire's and dam's kinship with i, each
                // read from the higher-index row. When i is a parent, that parent's diagonal is
                // used. The >> 1 halves with rounding down, so 25000 and 12500 give 18750.
                if (clone == false)
                {
                    int w = sire.ndx;
                    int x = dam.ndx;
                    for (int i = 0; i < ndx; i++)
                    {
                        Animal anim = scene.anims[i];
                        // Skipped dead animals keep an entry of 0.
                        if (liveonly && !anim.alive)
                            continue;
                        if (i > w)
                            s = anim.kinships[w];
                        else
                            s = sire.kinships[i];
                        if (i > x)
                            v = anim.kinships[x];
                        else
                            v = dam.kinships[i];
                        kinships[i] = ((v + s) >> 1);
                    }

                    // Self-kinship is 0.5 * (1 + inb) in scaled units.
                    if (inb == 0)
                        kinships[ndx] = 50000;
                    else
                        kinships[ndx] = 50000 + (int)(50000 * inb);
                }
                else
                {
                    // A clone takes the dam's kinship with every animal; its entry for the dam
                    // itself is the dam's self-kinship.
                    int w = dam.ndx;
                    for (int i = 0; i < ndx; i++)
                    {
                        Animal anim = scene.anims[i];
                        if (liveonly && !anim.alive)
                            continue;
                        if (i > w)
                        {
                            s = anim.kinships[w];
                        }
                        else
                            s = dam.kinships[i];
                        kinships[i] = s;
                    }
                    if (inb == 0)
                        kinships[ndx] = 50000;
                    else
                        kinships[ndx] = 50000 + (int)(50000 * inb);
                }
            }
            catch
            {
                // On failure the row may be partly filled.
                scene.vpj.v10Error = "Error in calcKinships";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same structure as calcKinships, but each parent's contribution is weighted by its known
        /// fraction and divided by twice this animal's known. With known = (kmother + kfather) / 2
        /// that is a weighted mean: kmother 1 and kfather 0 give the dam's kinship unchanged. When
        /// known is 0, the row stays all zeros, diagonal included.
        /// </summary>
        public bool calcUMKinships(bool liveonly)
        {
            Scenario scene = MyPop.scene;
            try
            {
                kinships = new int[ndx+1]; //Integrated with diagonal element
                                           //kinship(i,2) = 0.5 * { kinship(i,father) + kinship(i,mother) }
                                           //kinship(i,i) = 0.5 * { 1 + kinship(father,mother) }
                if (known == 0)
                    return true;

                int comm_parents = 0;
                int dam_kin = 0;
                int ks = 0;
                int kd = 0;
                if (dam == null)
                {
                    kinships[ndx] = (int)(50000 * (1 + inb));
                    if (MyPop.setKinFunc == false)
                    {
                        if (inb > 0)
                            for (int i = 0; i < ndx; i++)
                                kinships[i] = (int)(100000 * inb);
                    }
                    else
                    {
                        fillIndivVars(false);
                        for (int i = 0; i < scene.istates; i++)
                            scene.specvars[scene.nPops + 21 + 7 * i] = isstates[i];
                        for (int i = 0; i < ndx; i++)
                        {
                            Animal ani = scene.anims[i];
                            scene.vars[7] = ani.popndx+1;
                            for (int j = 0; j < scene.istates; j++)
                                 scene.specvars[scene.nPops + 20 + 7 * j] = ani.isstates[j];
                            double dd = scene.GetObjVal(MyPop.setKin);
                            kinships[i] = (int)(100000 * dd);
                        }
                    }
                    return true;
                }
                comm_parents = 0;
                // A clone uses the dam for both roles, and the formula then returns the dam's
                // kinship.
                Animal sr = clone ? dam : sire;
                ks = sr.ndx;
                kd = dam.ndx;
                double kfather = sr.known;
                double kmother = dam.known;
                for (int i = 0; i < ndx; i++)
                {
                  try
                  {
                    Animal anim = scene.anims[i];
                    if (liveonly && !anim.alive)
                        continue;
                    // Animals with no known pedigree keep an entry of 0.
                    if (anim.known == 0)
                        continue;
                    if (i > ks)
                        comm_parents = anim.kinships[ks];
                    else
                        comm_parents = sr.kinships[i];
                    if (i > kd)
                        dam_kin = anim.kinships[kd];
                    else
                        dam_kin = dam.kinships[i];
                    // For example, dam_kin 20000, comm_parents 10000 and both knowns 1 give (20000
                    // + 10000) / 2 = 15000.
                    kinships[i] = (int)((dam_kin * kmother + comm_parents * kfather) / (known * 2));
                  }
                  catch
                  {
                     // A failure for one animal is recorded with its indices, and the loop
                     // continues with the next animal.
                     scene.vpj.v10Error = "inb = "+inb.ToString()+"  j = "+i.ToString()+"  ndx = "+ndx.ToString()+"  js = "+ ks.ToString()+"  ks = " + comm_parents.ToString()+"  jd = "+kd.ToString()+"  kd = " + dam_kin.ToString();
                  }
                }
                if (inb == 0)
                    kinships[ndx] = 50000;
                else
                    kinships[ndx] = 50000 + (int)(50000 * inb);
            }
            catch
            {
                scene.vpj.v10Error = "Error in calcKinships";
                return false;
            }
            return true;
        }


		/// <summary>
		/// The smaller of the current age and the sex-specific age from the scenario (mba for
		/// males, fba otherwise).
		/// </summary>
		public int ageB
		{
			get
			{   
				int Ba;
				if (sex == Sex.Male)
				{
					Ba = MyPop.scene.mba;
					if (age < Ba)
						Ba = age;
				}
				else
				{
					Ba = MyPop.scene.fba;
					if (age < Ba)
						Ba = age;
				}
				return Ba;
			}
		}

        /// <summary>
        /// Removes this animal from every partner's record. A non-hermaphroditic female partner has
        /// slot 0 cleared and tenure reset; other partners drop this animal from their list. The
        /// animal's own list is cleared only while it is alive, so after death it still lists
        /// former mates.
        /// </summary>
        public bool freemate()
        {
            for (int i = mates.Count; i > 0; i--)
            {
                Animal a = mates[i - 1];
                if (a != null)
                {
                    if (a.sex == Sex.Female && Pop.scene.mp != MateSystem.Hermaphroditic)
                    {
                        a.mateTenure = -1;
                        a.mates[0] = null;
                    }
                    else
                        a.mates.Remove(this);
                }
            }
            if(alive)
                 emptyMates();
            return true;
        }
        /// <summary>
        /// Non-hermaphroditic females keep their maxBroods slots and only lose the current mate in
        /// slot 0; others get an empty list.
        /// </summary>
        public bool emptyMates()
        {
            if (sex == Sex.Female  && Pop.scene.mp != MateSystem.Hermaphroditic)
            {
                mates[0] = null;
                mateTenure = -1;
            }
            else
                mates.Clear();
            return true;
        }
        public int Parity
        {
             get { return parity; }
             set { parity = value; }
        }

        public double Inbreed
        {
            get { return inb; }
        }

        /// <summary>
        /// Mean kinship with the living animals of this animal's own population, itself included,
        /// each entry read from whichever of the two rows has the higher index. With MKsubset &gt;
        /// 0, only animals with a positive value in state MKsubset - 1 count. Under UMK, entries
        /// are weighted by each animal's known and an animal with known 0 returns 1. Two animals
        /// with entries 50000 and 25000 give 0.375.
        /// </summary>
        public double MK
        {
            get
            {
                double de = 0;
                double ui = 0;
                if (kinships == null)
                    return 0;
                double ks;
                double known_i = 1.0;
                if (MyPop.scene.UMK && known == 0.0)
                    return 1;
                foreach (Animal ma in MyPop.anims)
                {
                    if (ma.alive)
                    {
                        int mksubset = MyPop.scene.MKsubset;
                        if (mksubset > 0 && ma.isstates[mksubset - 1] <= 0)
                            continue;
                        if (MyPop.scene.UMK)
                        {
                            known_i = ma.known;
                            if (known_i == 0)
                                continue;
                        }
                        else
                            known_i = 1.0;
                        de += known_i;
                        int jj = ma.ndx;
                        if (jj < ndx)
                            ks = kinships[jj];
                        else
                            ks = ma.kinships[ndx];
                        ui += ks * known_i;
                    }
                }
                if (de == 0)
                    return 0;
                ui = ui / (de);
                return ui * 1e-5;
            }
        }
        /// <summary>
        /// Same average as MK, with each weight also multiplied by the other animal's esize when
        /// mkwt is not -1.
        /// </summary>
        public double MKwt
        {
            get
            {
                double de = 0;
                double ui = 0;
                if (kinships == null)
                    return 0;
                double ks;
                double known_i = 1.0;
                if (MyPop.scene.UMK && known == 0.0)
                    return 1;
                foreach (Animal ma in MyPop.anims)
                {
                    if (ma.alive)
                    {
                        int mksubset = MyPop.scene.MKsubset;
                        if (mksubset > 0 && ma.isstates[mksubset - 1] <= 0)
                            continue;
                        if (MyPop.scene.UMK)
                        {
                            known_i = ma.known;
                            if (known_i == 0)
                                continue;
                        }
                        else
                            known_i = 1.0;
                        if (MyPop.scene.mkwt != -1)
                            known_i *= ma.esize;
                        de += known_i;
                        int jj = ma.ndx;
                        if (jj < ndx)
                            ks = kinships[jj];
                        else
                            ks = ma.kinships[ndx];
                        ui += ks * known_i;
                    }
                }
                if (de == 0)
                    return 0;
                ui = ui / (de);
                return ui * 1e-5;
            }
        }
        /// <summary>
        /// A p below nPops selects that population (zero-based); any other p averages over every
        /// animal in the scenario. Unlike MK, there is no early return of 1 when this animal's
        /// known is 0.
        /// </summary>
        public double MKp(int p)
        {
            double de = 0;
            double ui = 0;
            if (kinships == null)
                return 0;
            double ks;
            double known_i = 1.0;
            List<Animal> list;
            if (p < MyPop.scene.nPops)
                list = MyPop.scene.pops[p].anims;
            else
                list = MyPop.scene.anims;

            foreach (Animal ma in list)
            {
                if (ma.alive)
                {
                    int mksubset = MyPop.scene.MKsubset;
                    if (mksubset > 0 && ma.isstates[mksubset - 1] <= 0)
                        continue;
                    if (MyPop.scene.UMK)
                    {
                        known_i = ma.known;
                        if (known_i == 0)
                            continue;
                    }
                    else
                        known_i = 1.0;
                    de += known_i;
                    int jj = ma.ndx;
                    if (jj < ndx)
                        ks = kinships[jj];
                    else
                        ks = ma.kinships[ndx];
                    ui += ks * known_i;
                }
            }
            if (de == 0)
                return 0;
            ui = ui / (de);
            return ui * 1e-5;
        }

        /// <summary>
        /// Writes one semicolon-separated record: ID, one-based population, M or F (anything but
        /// male is written F), alive flag, age, dam and sire IDs, and inbreeding to three decimals.
        /// Then it writes each state, the one-based mtDNA, and the maternal then paternal allele of
        /// each neutral locus; lethal loci are not written.
        /// </summary>
        public void animalput(StreamWriter animWriter)
        {
            int i;
            int popn = popndx + 1;
            animWriter.Write(ID.ToString().PadLeft(8) + ";   " + popn.ToString().PadLeft(2) + ";  " + (sex == Sex.Male ? "M" : "F") + ";  " + (alive ? "T; " : "F; ") + age.ToString().PadLeft(2) + ";  " + damID.ToString().PadLeft(8) + ";   " + sireID.ToString().PadLeft(8) + ";   " + inb.ToString("0.000").PadLeft(8));
            for (int i1 = 0; i1 < MyPop.scene.istates; i1++)
            {
                animWriter.Write(";" + isstates[i1].ToString("0.000").PadLeft(8));
            }
            int j = 1 + mtDNA;
            animWriter.Write(";  " + j.ToString().PadLeft(3));
                    for (i = 0; i < MyPop.scene.nnloci; i++)
                    {
                        int a;
                        for (a = 0; a < 2; a++)
                        {
                            j = 0;
                            if (a == 0)
                                    j = 1 + loci[i].mAllele;
                            else
                                    j = 1 + loci[i].pAllele;
                            animWriter.Write(";  " + j.ToString().PadLeft(3));
                        }
                    }
            animWriter.WriteLine();
        }
        /// <summary>
        /// Writes the record to the scenario's pedigree writer.
        /// </summary>
        private void animalput()
        {
            StreamWriter animWriter = MyPop.scene.pedWriter;
            animalput(animWriter);
        }


        /// <summary>
        /// Repeat calls return at once. DepKids gives an age limit by its magnitude, and a positive
        /// sign also kills dependent offspring. State 0 serves as a mother's count of dependent
        /// young; for example, DepKids = -2 sets limit 2 with no cascade.
        /// </summary>
        public void death()
        {
            if (alive == false)
                return;
            alive = false;
            bool death_method = true;
            int aa = MyPop.scene.DepKids;
            if (aa < 0)
            {
                aa = -aa;
                death_method = false;
            }
            if (aa > 0)
            {
                if (MyPop.scene.istates > 0)
                {
                    // An animal younger than the limit lowers its dam's dependent count by one.
                    if (age < aa)
                    {
                        if (dam != null)
                        {
                            dam.isstates[0] -= 1;
                        }
                    }

                    if (death_method)
                    {
                        // Each dependent child's death lowers this animal's state 0 through the
                        // step above, so the scan stops once the count reaches 0. It runs from the
                        // end because deaths remove entries from the list being scanned.
                        if (sex == Sex.Female && isstates[0] > 0)
                        {
                            for (int i = MyPop.anims.Count - 1; i >= 0; i--)
                            {
                                Animal anim = MyPop.anims[i];
                                if (anim.age < aa)
                                {
                                    if (anim.dam != null && anim.dam == this)
                                    {
                                        anim.death();
                                        if (isstates[0] == 0)
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The animal leaves its population's list but stays in scenario.anims, so later
            // animals' indices and kinship rows stay valid.
            MyPop.anims.Remove(this);
            if(MyPop.scene.iflag)
                kinships = null;
            ndx = -1;
            freemate();
        }
        /// <summary>
        /// Includes mean kinship in vars[7] when mkflag is set.
        /// </summary>
        public bool fillIndivVars()
        {
            return fillIndivVars(true);
        }
        /// <summary>
        /// Copies this animal's values into the scenario's shared arrays that state and rate
        /// functions read, such as age, parity, inbreeding, ID, one-based ndx and population, male
        /// flag, and the locus 0 alleles. With noIFun set, nothing is loaded.
        /// </summary>
        public bool fillIndivVars(bool useMK)
        {
            Scenario scene = MyPop.scene;
            if (scene.noIFun)
                return true;
            scene.vars[0] = age;
            scene.specvars[4] = parity;
            if(scene.mkflag && useMK)
                scene.vars[7] = MK;
            scene.vars[8] = inb;
            scene.vars[14] = ID;
            scene.vars[2] = ndx + 1;
            scene.vars[15] = popndx + 1;
            scene.vars[18] = (sex == Sex.Male) ? 1 : 0;

            scene.vars[21] = loci[0].pAllele + 1;
            scene.vars[25] = loci[0].mAllele + 1;
            if (dam != null)
                scene.specvars[2] = dam.ID;
            else
                scene.specvars[2] = 0;
            if (sire != null)
                scene.specvars[3] = sire.ID;
            else
                scene.specvars[3] = 0;
            // In each 7-slot block per state, offset 20 takes the sire's value and 21 the dam's; a
            // parent that is missing or dead gives 0.
            for (int i = 0; i < scene.istates; i++)
            {
                if (sire != null && sire.alive)
                    scene.specvars[MyPop.scene.nPops + 20 + 7 * i] = sire.isstates[i];
                else
                    scene.specvars[MyPop.scene.nPops + 20 + 7 * i] = 0;
                if (dam != null && dam.alive)
                    scene.specvars[MyPop.scene.nPops + 21 + 7 * i] = dam.isstates[i];
                else
                    scene.specvars[MyPop.scene.nPops + 21 + 7 * i] = 0;
            }
            // State OIDvar holds another animal's ID, and that animal's states fill the offset 22
            // slots, or 0 when the ID is not found.
            if (scene.OIDvar > -1 && scene.OIDvar < scene.istates)
            {
                int oid = (int)isstates[scene.OIDvar];
                Animal id2 = scene.GetAnimalByID(oid);
                for (int j = 0; j < scene.istates; j++)
                {
                    if (id2 != null)
                        scene.specvars[scene.nPops + 22 + 7 * j] = id2.isstates[j];
                    else
                        scene.specvars[scene.nPops + 22 + 7 * j] = 0;
                }
            }

            // Males and hermaphrodites get their mate count. Females get years since pairing, or
            // -1 when unpaired; year 12 with tenure 9 gives 3.
            scene.vars[11] = 0;
            if (sex == Sex.Male || scene.mp == MateSystem.Hermaphroditic)
                scene.vars[11] = mates.Count;
            else
            {
                if (mates[0] != null && mateTenure >= 0)
                    scene.vars[11] = scene.year - mateTenure;
                else
                    scene.vars[11] = -1;
            }
            if(mates.Count > 0 && mates[0] != null)
                scene.vars[16] = mates[0].ID;
            else
                scene.vars[16] = -1;

            for (int i = 0; i < scene.istates; i++)
                scene.isvars[i] = isstates[i];

            // Starting at spct: paternal then maternal allele of each neutral locus, then mtDNA,
            // then known. With nnloci 2, alleles fill four slots, followed by mtDNA and then
            // known.
            int btwo = scene.spct;

            for (int a = 0; a < scene.nnloci; a++)
            {
                scene.specvars[btwo++] = loci[a].pAllele + 1;
                scene.specvars[btwo++] = loci[a].mAllele + 1;
            }
            scene.specvars[btwo++] = mtDNA + 1;
            scene.specvars[btwo++] = known;

            // Copies this animal's state history into the scenario's history lists.
            if(MyPop.scene.ihistflag)
            { 
                for (int i = 0; i < MyPop.scene.istates; i++)
                {
                    scene.isHvars[i].Clear();
                    foreach (double d in isHist[i])
                        scene.isHvars[i].Add(d);
                }
            }

            // isvars[istates + i] gets the mean kinship with population i (zero-based). With more
            // than one population, isvars[istates + nPops] gets the mean over all animals; with
            // one population, only slot istates is filled.
            if (scene.mkpflag && useMK)
            {
                scene.isvars[scene.istates] = MKp(0);
                if (scene.nPops > 1)
                {
                    for (int i = 1; i <= scene.nPops; i++)
                    {
                        scene.isvars[scene.istates + i] = MKp(i);
                    }
                }
            }
            return true;
        }
    }
}
