using System;
using System.Collections.Generic;
using System.Linq;

namespace vortex10lib
{
    /// <summary>
    /// StudAnimal is used to store animals that will form the basis of the animals in a simulation run.
    /// It differs from an animal in that it carries no information about its future genotype.
    /// </summary>
    public class StudAnimal
    {
        /// <summary>
        /// Dispose of an animal.
        /// </summary>
        public void Dispose()
        {
        }
        #region properties
        /// <summary>
        /// The index of the animal in the scenario animal list.
        /// </summary>
        public int ndx = -1;
        /// <summary>
        /// The index of the animal's mother in the scenario animal list (-1 if unknown).
        /// </summary>
        public int ndam = -1;
        /// <summary>
        /// The index of the animal's father in the scenario animal list (-1 if unknown).
        /// </summary>
        public int nsire = -1;
        /// <summary>
        /// The number of the population the animal is in.
        /// </summary>
        public int popn;
        /// <summary>
        /// Whether the animal is alive or not.
        /// </summary>
        public bool alive;
        /// <summary>
        /// The animal's sex.
        /// </summary>
        public Sex sex;
        /// <summary>
        /// The age of the animal.
        /// </summary>
        public int age;
        /// <summary>
        /// The number of litters the animal has given birth to (assuming the animal is female).
        /// </summary>
        public int parity;
        /// <summary>
        /// The inbreeding coefficient of the animal.
        /// </summary>
        public double inb;
        /// <summary>
        /// The known inbreeding of animals that are probably but not certainly inbred.
        /// </summary>
        public double known = 1.0;
        /// <summary>
        /// The list of kin animals given by KIN commands.
        /// </summary>
        public int[] kinships;
        /// <summary>
        /// A list of the states the animal contributes to any individual state variables.
        /// </summary>
        public List<double> isstates;
        /// <summary>
        /// Array of loci given by LOCUS commands, used if the animal is stud animal or is in an initial population.
        /// </summary>
        public locus[] loci;
        /// <summary>
        /// The allele of the animal's mitochondrial DNA.
        /// </summary>
        public int mtDNA;
        /// <summary>
        /// A short structure that contains the two alleles at a locus.
        /// </summary>
        public struct locus { /// Maternal allele 
            public int mAllele; /// Paternal allele
            public int pAllele;
        }
        /// <summary>
        /// The ID of the animal.
        /// </summary>
        public string sID;
        /// <summary>
        /// The ID of the dam of the animal.
        /// </summary>
        public string sDam;
        /// <summary>
        /// The ID of the sire of the animal.
        /// </summary>
        public string sSire;
        #endregion properties

        public StudAnimal(Animal anim)
        {
            // A null source leaves every field at its default, with both parent indices at -1 and
            // loci null.
            if (anim == null) return;
            ndx = anim.ndx;
            popn = anim.popn;
            if (anim.sire != null) nsire = anim.sire.ndx;
            if (anim.dam != null) ndam = anim.dam.ndx;
            age = anim.age;
            parity = anim.Parity;
            sex = anim.sex;
            alive = anim.alive;
            inb = anim.inb;
            known = anim.known;
            // The else belongs to the inner if: kinships is set to null for dead animals only when
            // iflag is on, and is left null when iflag is off.
            if (anim.Pop.scene.iflag)
                if (alive)
                {
                    kinships = new int[anim.kinships.Length];
                    for (int ik = 0; ik < anim.kinships.Length; ik++)
                        kinships[ik] = anim.kinships[ik];
                }
                else kinships = null;
            isstates = new List<double>();
            foreach (double sAnim in anim.isstates) isstates.Add(sAnim);
            if (anim.Pop.scene.studAlleles > 0)
            {
                loci = new locus[anim.Pop.scene.nnloci];
                // Loci are numbered from 1, so the array needs nnloci greater than studAlleles,
                // and element 0 is never filled.
                for (int il = 1; il <= anim.Pop.scene.studAlleles; il++)
                {
                    loci[il].mAllele = anim.loci[il].mAllele;
                    loci[il].pAllele = anim.loci[il].pAllele;
                }
            }
            if (anim.Pop.scene.studmt) mtDNA = anim.mtDNA;
        }
        /// <summary>
        /// Rebuilds a live Animal from the snapshot and assigns new alleles where the snapshot has
        /// -1 and the dam is unknown.
        /// </summary>
        public Animal ReInit(Scenario sc)
        {
            Animal sir = null, dm = null;
            Population pop = sc.pops[popn];
            if (ndam >= 0) dm = sc.anims[ndam];
            else inb = -1;
            if (nsire >= 0) sir = sc.anims[nsire];
            else inb = -1;
            double _inb = inb;
            // With a parent unknown, inb is -1; a known value below 0.99 is folded in as -2 +
            // known, so known 0.75 is passed on as -1.25.
            if (inb == -1 && known < 0.99) _inb = -2 + known;
            Animal animI = new Animal(pop,
                sir, dm, sex, age, _inb);
            // A failed construction is reported through v10Error, and no partial animal is
            // returned.
            if (sc.vpj.v10Error != "OK") return null;
            animI.ndx = ndx;
            animI.alive = alive;
            // known is only carried over when the dam is missing, since otherwise inbreeding comes
            // from the pedigree.
            if (dm == null) animI.known = known;
            if (alive && sc.iflag)
            {
                // This relies on kinships having been copied at capture, which happened only for
                // animals that were alive while iflag was set.
                animI.kinships = new int[kinships.Length];
                for (int ik = 0; ik < kinships.Length; ik++)
                    animI.kinships[ik] = kinships[ik];
            }
            // The snapshot must hold at least istates entries, or this indexing throws.
            for (int ik = 0; ik < sc.istates; ik++) animI.isstates[ik] = isstates[ik];
            for (int il = 1; il <= sc.studAlleles; il++)
            {
                if (loci[il].mAllele != -1)
                {
                    animI.loci[il].mAllele = loci[il].mAllele;
                    // nalleles must stay above the largest allele in use; a stored allele of 4
                    // raises the count to at least 5.
                    if (sc.nalleles[il] <= loci[il].mAllele)
                    {
                        sc.nalleles[il] = loci[il].mAllele + 1;
                    }
                }
                else if (dm == null)
                {
                    // The new allele is one less than the value newallele returns, and it is
                    // written back into the snapshot so that later runs reuse the same allele
                    // instead of making another.
                    animI.loci[il].mAllele = sc.newallele(il) - 1;
                    loci[il].mAllele = animI.loci[il].mAllele;
                }
                if (loci[il].pAllele != -1)
                {
                    if (sc.nalleles[il] <= loci[il].pAllele)
                    {
                        sc.nalleles[il] = loci[il].pAllele + 1;
                    }
                    animI.loci[il].pAllele = loci[il].pAllele;
                }
                else if (dm == null)
                {
                    animI.loci[il].pAllele = sc.newallele(il) - 1;
                    loci[il].pAllele = animI.loci[il].pAllele;
                }
            }
            if (sc.studmt)
            {
                if (mtDNA != -1)
                {
                    animI.mtDNA = mtDNA;
                    // The mitochondrial allele count is kept in the nalleles slot at index nloci.
                    if (sc.nalleles[sc.nloci] <= mtDNA)
                    {
                        sc.nalleles[sc.nloci] = mtDNA + 1;
                    }
                }
                else if (dm == null)
                {
                    animI.mtDNA = sc.newallele(sc.nloci) - 1;
                    mtDNA = animI.mtDNA;
                }
            }
            return animI;
        }
    }
}
