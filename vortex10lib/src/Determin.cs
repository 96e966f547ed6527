/*
 * Derives a deterministic life table from a population's scenario rate functions: age-specific
 * mortality per sex, female fecundity mx with brood, litter-size and catastrophe effects, then R0,
 * the Euler-Lotka growth rate r, generation times, stable age distributions and the adult
 * male-to-female ratio. The constructor runs loadPop, which calls recalcPop to build the
 * catastrophe array before fecundity needs it; any failure sets r to -99.99 and R0 and generation
 * times to 0. Afterwards detWrite appends a report, growN projects N, the iSAD overloads split an
 * initial N into integer counts per age and sex, and the polygyny methods invert a rate by
 * bisection.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EvaluatorLibrary;

namespace vortex10lib
{
    public class Determin
    {
        /// <summary>
        /// Population whose scenario supplies the rate functions; assigned in loadPop and then read
        /// by recalcPop, detWrite and both iSAD overloads, so recalcPop cannot run before loadPop
        /// sets it.
        /// </summary>
        private Population pop;
        /// <summary>
        /// Copied from the scenario's EnableAge0Mort; when false, age 0 gets zero mortality and is
        /// also exempt from catastrophe survival effects, in both loadPop and recalcPop.
        /// </summary>
        private bool enable0mort;

        /// <summary>
        /// First age of the female fecundity range: mx and the Euler-Lotka sums run from here to
        /// fmaxba, and female mortality for every age at or above it uses the dffun entry at this
        /// index.
        /// </summary>
        private int fba;

        /// <summary>
        /// Male counterpart of fba: male mortality at ages at or above it uses the dmfun entry at
        /// this index, and it opens the male range used for male generation time and the adult sex
        /// ratio.
        /// </summary>
        private int mba;

        /// <summary>
        /// Last age included in female fecundity; mx is sized fmaxba + 1 and ages above it never
        /// enter R0 or the growth-rate search.
        /// </summary>
        private int fmaxba;

        /// <summary>
        /// Last age of the male range summed for male generation time and for mf.
        /// </summary>
        private int mmaxba;

        /// <summary>
        /// Oldest age class; the life-table and stable-age arrays hold maxage + 1 entries.
        /// </summary>
        private int maxage;

        /// <summary>
        /// Deterministic form of one catastrophe. Each rate it touches is multiplied by 0.01 *
        /// cfreq * effect + 1 - 0.01 * cfreq, the expected factor when the effect applies in cfreq
        /// percent of years; cfreq 10 and effect 0.5 give 0.05 + 0.9 = 0.95.
        /// </summary>
        public struct detcatastrophe
        {
            /// <summary>
            /// Frequency in percent, clamped to 0..100 in recalcPop.
            /// </summary>
            public double cfreq;

            /// <summary>
            /// Multiplier on reproduction in catastrophe years, used as a proportion and only
            /// clamped below at 0.
            /// </summary>
            public double lcs;

            /// <summary>
            /// Multiplier on survival in catastrophe years, only clamped below at 0.
            /// </summary>
            public double dcs;
        }

        /// <summary>
        /// Built by recalcPop with ncats entries; loadPop reads it in its fecundity and survival
        /// loops, which is why recalcPop is called before them.
        /// </summary>
        private detcatastrophe[] cats;

        /// <summary>
        /// Catastrophe count from the scenario; sizes cats and bounds every catastrophe loop.
        /// </summary>
        private int ncats;

        /// <summary>
        /// Litter-size percentages times the mean brood count, maxlitsz + 1 entries with the last
        /// holding the remainder to 100; null when the full distribution is not used, which
        /// switches fecundity to litmean.
        /// </summary>
        private double[] litsz;

        /// <summary>
        /// Number of brood entries read from pop.broods; the brood array has one more slot for the
        /// remainder to 100 percent.
        /// </summary>
        private int maxbroods;

        /// <summary>
        /// Number of litter-size entries read from pop.litsz; litsz gets one extra slot for the
        /// remainder.
        /// </summary>
        private int maxlitsz;

        /// <summary>
        /// Reproduction function value at load time, clamped to 0..100; read afterwards only by the
        /// polygyny methods.
        /// </summary>
        private double repro;

        /// <summary>
        /// Mean offspring per breeding female from brood weights and the litter-mean function,
        /// floored at 0; stays 0 unless useNormal is on and litmeanfun exists.
        /// </summary>
        private double litmean;

        /// <summary>
        /// Proportion of males at birth, the scenario sex ratio / 100 clamped to 0..1; 0 for
        /// hermaphrodites so every (1 - sr) factor is 1.
        /// </summary>
        private double sr;

        /// <summary>
        /// Net reproductive rate, the sum of flx * mx over fba..fmaxba; 0 after failure.
        /// </summary>
        private double fR0;

        /// <summary>
        /// Deterministic r; -99.99 marks failure or a non-positive R0, which makes lambda
        /// effectively 0.
        /// </summary>
        private double rdet;

        /// <summary>
        /// Female generation time: ln(R0) / r when R0 lies outside 1 ± 0.0001, otherwise the
        /// lx*mx-weighted mean age; 0 on failure.
        /// </summary>
        public double fgen;

        /// <summary>
        /// Male generation time derived from male survivorship over mba..mmaxba; 0 when R0 is not
        /// positive and for hermaphrodites.
        /// </summary>
        public double mgen;

        /// <summary>
        /// Stable age proportions for males; after a successful loadPop, sadm and sadf together sum
        /// to 1 over all ages and both sexes.
        /// </summary>
        private double[] sadm;

        /// <summary>
        /// Stable age proportions for females, normalised jointly with sadm.
        /// </summary>
        private double[] sadf;

        /// <summary>
        /// Female offspring per female at each age from fba to fmaxba, after breeding percentage,
        /// litter size, catastrophes and the female share; entries below fba stay 0.
        /// </summary>
        private double[] mx;

        /// <summary>
        /// Female survivorship, flx[0] = 1 and flx[x + 1] = flx[x] * fpx[x].
        /// </summary>
        private double[] flx;

        /// <summary>
        /// Female annual survival per age, including catastrophe effects.
        /// </summary>
        private double[] fpx;

        /// <summary>
        /// Female mortality per age: percent while being filled, then a proportion recomputed as 1
        /// - fpx in the survival loop.
        /// </summary>
        private double[] fqx;

        /// <summary>
        /// Male survivorship, built like flx; null for hermaphrodites.
        /// </summary>
        private double[] mlx;

        /// <summary>
        /// Male annual survival per age including catastrophes; null for hermaphrodites.
        /// </summary>
        private double[] mpx;

        /// <summary>
        /// Male mortality, percent then proportion like fqx; allocated only when the mating system
        /// is not hermaphroditic.
        /// </summary>
        private double[] mqx;

        /// <summary>
        /// Adult males per adult female in the stable distribution; stays 1 by default and when
        /// there are no adult females, and is 0 for hermaphrodites.
        /// </summary>
        private double mf = 1;

        /// <summary>
        /// Project whose v10Error string is tested before reporting an error; errors are shown or
        /// recorded only while it still equals "OK".
        /// </summary>
        private v10Project vpj;

        // those needed for storing additional (only) output
        public bool age0class;

        /// <summary>
        /// Age-0 survivors per female from recalcPop: mean litter output after catastrophes times
        /// age-0 survival, combined across sexes by the sex ratio; no breeding percentage enters
        /// it.
        /// </summary>
        public double Mx;

        /// <summary>
        /// Female mortality as proportions for ages 0..fba, catastrophe-adjusted, filled by
        /// recalcPop.
        /// </summary>
        public double[] fQx;

        /// <summary>
        /// Male counterpart of fQx for ages 0..mba; allocated even for hermaphrodites but then left
        /// at zeros.
        /// </summary>
        public double[] mQx;

        /// <summary>
        /// Carrying capacity pop.k1 truncated to int at load time, reported by detWrite.
        /// </summary>
        public int initk;

        public Determin(Population p)
        {
            vpj = p.vpj;
            enable0mort = p.scene.EnableAge0Mort;

            // Sized before loading so the stable-age properties return arrays even when loadPop
            // fails.
            sadm = new double[p.scene.maxage + 1];
            sadf = new double[p.scene.maxage + 1];

            try
            {
                // A false return or any exception resets the growth figures to their failure
                // values, so the constructor does not throw from loading.
                if (!loadPop(p))
                {
                    fR0 = 0;
                    rdet = -99.99;
                    fgen = 0;
                    mgen = 0;
                }
            }
            catch
            {
                fR0 = 0;
                rdet = -99.99;
                fgen = 0;
                mgen = 0;
            }
        } // end of constructor


        public double r
        {
            get { return rdet; }
        }

        /// <summary>
        /// e^r; the failure value -99.99 makes this practically 0, and r = 0 gives 1.
        /// </summary>
        public double lambda
        {
            get { return Math.Exp(rdet); }
        }

        public double R0
        {
            get { return fR0; }
        }

        public double FemaleGT
        {
            get { return fgen; }
        }

        public double MaleGT
        {
            get { return mgen; }
        }

        /// <summary>
        /// Plain mean of both generation times; for hermaphrodites mgen stays 0, so this equals
        /// fgen / 2.
        /// </summary>
        public double MeanGT
        {
            get { return 0.5 * (fgen + mgen); }
        }

        public double[] SADmale
        {
            // Returns the internal array itself, so changes by a caller alter what detWrite and
            // iSAD read; the same holds for the other array properties.
            get { return sadm; }
        }

        public double[] SADfemale
        {
            get { return sadf; }
        }

        public double[] MaleLx
        {
            get { return mlx; }
        }

        public double[] MalePx
        {
            get { return mpx; }
        }

        public double[] MaleQx
        {
            get { return mqx; }
        }

        public double[] FemaleLx
        {
            get { return flx; }
        }

        public double[] FemalePx
        {
            get { return fpx; }
        }

        public double[] FemaleQx
        {
            get { return fqx; }
        }

        public double mfRatio
        {
            get { return mf; }
        }

        // only initial values are used
        private bool loadPop(Population p)
        {
            // Initial lambda guess R0^(1/T) handed to findlamb.
            double mask1;

            // Lambda used to discount survivorship in the stable age distribution; left at 0 when
            // R0 is not positive.
            double maskLam2 = 0;

            // Becomes sons per breeding male, used for male generation time.
            double sumxlx;

            try
            {
                pop = p;
                Scenario vm = pop.scene;

                // Zeroes the scenario's individual variables so the functions below are read at a
                // baseline; the per-age loops call an overload with a sex and age instead.
                vm.fill0IndVars();

                initk = (int)pop.k1;

                fba = vm.fba;
                mba = vm.mba;
                fmaxba = vm.fmaxba;
                mmaxba = vm.mmaxba;

                maxage = vm.maxage;
                ncats = vm.ncats;
                maxbroods = vm.maxBroods;

                maxlitsz = vm.maxLitSize;

                // get male/female sex ratio if not hermaphroditic
                if (vm.mp != MateSystem.Hermaphroditic)
                {
                    // The sex ratio is entered in percent; 0.01 converts it and the clamp keeps it
                    // a proportion, e.g. 55 becomes 0.55 and 120 becomes 1.
                    sr = 0.01 * vm.GetObjVal(vm.sexratio);
                    if (sr < 0)
                    {
                        sr = 0;
                    }
                    else if (sr > 1)
                    {
                        sr = 1;
                    }
                }
                else
                {
                    // Hermaphrodites have no males, so all offspring count as female.
                    sr = 0;
                }

                // Reproduction function at baseline variables, clamped to 0..100 percent and kept
                // for the polygyny methods.
                repro = vm.GetObjVal(pop.reprofun);

                if (repro > 100)
                {
                    repro = 100;
                }
                else if (repro < 0)
                {
                    repro = 0;
                }

                // get the spec litter distribution array directly from the input file

                double[] specls = new double[maxbroods + 1];

                double specsum = 0;

                // Must precede the fecundity and survival loops because it allocates and fills
                // cats; it also recomputes sr and the litter values and fills fQx, mQx and Mx.
                recalcPop();

                // get age0 structure values for initial male and female N's by age
                age0class = vm.EnableAge0InitialN;

                double i = 0;

                // fqx holds percentages until the survival loop scales them; mqx exists only for
                // non-hermaphrodites, and each later male step tests the mating system again
                // before touching it.
                fqx = new double[maxage + 1];
                if (pop.scene.mp != MateSystem.Hermaphroditic) {
                                   mqx = new double[maxage + 1];  
                }
                    
                    // generate mortality arrays
                    for (int x = 0; x <= maxage; x++)
                    {
                        // Sets the individual variables to a female of age x before the mortality
                        // function is read.
                        vm.fill0IndVars(Sex.Female, x);

                        if (!enable0mort && (x == 0))   // allow 0 mortality at age 0
                        {
                            fqx[x] = 0;

                        }  else {
                                 // Ages at or above fba reuse the dffun entry at index fba, so
                                 // with fba 2 ages 2 through maxage all share dffun[2].
                                 fqx[x] = vm.GetObjVal(pop.dffun[Math.Min(x, fba)]);
                        }


                        if (fqx[x] < 0)
                        {
                                fqx[x] = 0;
                        }
                        else if (fqx[x] > 100)
                        {
                                fqx[x] = 100;
                        }

                        if (pop.scene.mp != MateSystem.Hermaphroditic)
                        {
                                // Same age-0 exemption as for females; the male sex and age are
                                // set only when the function is actually read.
                                if (!enable0mort && (x == 0))   // allow 0 mortality at age 0
                                {
                                    mqx[x] = 0;
                                }
                                else
                                {
                                    vm.fill0IndVars(Sex.Male, x); 

                                    // Ages at or above mba share the dmfun entry at index mba.
                                    mqx[x] = vm.GetObjVal(pop.dmfun[Math.Min(x, mba)]);


                                    if (mqx[x] < 0)
                                    {
                                        mqx[x] = 0;
                                    }
                                    else if (mqx[x] > 100)
                                    {
                                        mqx[x] = 100;
                                    }
                                }
                        }


                    }  // end of mort rate for loop generation

                    

                    // calc number of surviving offspring
                    // repro is constant but litter sizes etc can vary

                    mx = new double[fmaxba + 1];

                    // Fecundity for each female age from fba to fmaxba; brood and litter values
                    // are re-evaluated at every age, right after the individual variables are set
                    // for that age.
                    for (int x = fba; x <= fmaxba; x++)
                    {
                        vm.fill0IndVars(Sex.Female, x);

                        // Percent of females of this age that breed, clamped to 0..100.
                        mx[x] = vm.GetObjVal(pop.reprofun);

                        if (mx[x] < 0)    // check to make sure not <0 or >100
                        {
                            mx[x] = 0;
                        }
                        else if (mx[x] > 100)
                        {
                            mx[x] = 100;
                        }

                        // calc and fill array with specified litter distribution


                        specls = new double[maxbroods + 1];

                        specsum = 0;

                        // The first maxbroods entries come from the brood functions and the last
                        // slot takes the remainder to 100, so the weights always total 100.
                        for (int b = 0; b < maxbroods; b++)
                        {
                            specls[b] = vm.GetObjVal(pop.broods[b]);

                            specsum += specls[b];
                            
                        }

                        specls[maxbroods] = 100 - specsum;

                        // calc and fill litter means

                        litmean = 0;

                        // Expected offspring per breeding female: each brood count b adds its
                        // weight times the litter means for broods 1..b, with specvars[5] set to
                        // the brood number before each read. Example: specls[1] = 60, specls[2] =
                        // 40 and a litter mean of 3 give 0.6 * 3 + 0.4 * (3 + 3) = 4.2. Index 0
                        // never contributes.
                        if (vm.useNormal && pop.litmeanfun != null)
                        {
                            for (int b = 1; b <= maxbroods; b++)
                            {
                                if (specls[b] > 0)
                                {
                                    for (int bi = 1; bi <= b; bi++)
                                    {
                                        vm.specvars[5] = bi;

                                        litmean += specls[b] * 0.01 *
                                              vm.GetObjVal(pop.litmeanfun);
                               
                                    }
                                  

                                }

                            }

                            if (litmean < 0)    // check for neg numbers
                            {
                                litmean = 0;
                            }
                        }





                        // calc and fill full litter array distribution if full distribution is needed

                        double littestsum = 0;

                        // Full-distribution path: meanlocls is the mean brood count, and each
                        // litter-size percentage is scaled by it so the later sum yields offspring
                        // per breeding female per year; the last slot takes the remainder to 100.
                        if ((pop.litsz != null) && vm.useFullDistr)
                        {
                            double meanlocls = 0;

                            for (int b = 1; b <= maxbroods; b++)
                            {
                                meanlocls += 0.01 * specls[b] * b;
                            }

                            litsz = new double[maxlitsz + 1];

                            for (int bi = 0; bi < maxlitsz; bi++)
                            {
                                litsz[bi] = vm.GetObjVal(pop.litsz[bi]);

                                littestsum += litsz[bi];

                                litsz[bi] = litsz[bi] * meanlocls;
                            }

                            litsz[maxlitsz] = meanlocls * (100 - littestsum);
                        }
                        else
                        {
                            litsz = null;
                        }

                        // The 0.0001 removes both percent scales, of litsz and of mx. Example: mx
                        // 50, meanlocls 1, litsz[1] = 30 and litsz[2] = 70 give 0.0001 * (30 +
                        // 140) = 0.017, so mx becomes 0.85, i.e. 0.5 * 1.7.
                        if (litsz != null)
                        {
                            double meanlitsz = 0;

                            for (int b = 1; b <= maxlitsz; b++)
                            {
                                meanlitsz += 0.0001 * litsz[b] * b;
                            }

                            mx[x] *= meanlitsz;
                        }
                        else
                        {
                            // Normal path: breeding percent as a proportion times litmean; litmean
                            // 0 makes mx 0.
                            mx[x] = 0.01 * mx[x] * litmean;
                        }


                        // Calculate catastrophes for reproduction
                        //
                        // Note: If multiple catastrophes exist
                        // loop on all catastrophes
                        //
                        for (int bi = 0; bi < ncats; bi++)  // ncats = number of cats earlier
                        {
                            // Each catastrophe scales fecundity by its expected reproduction
                            // factor; factors multiply, so two at 0.95 give about 0.9025.
                            mx[x] *= (0.01 * cats[bi].cfreq * cats[bi].lcs) +
                                     1.0 - (0.01 * cats[bi].cfreq);
                        }
                        

                        // Keeps only female offspring, so R0 below counts daughters per female.
                        mx[x] *= (1 - sr);    // calc mx = repro x sex ratio (1-sr)

                    }  // end of mx loop for repro


                    // Calculation of deterministic growth rate r
                    // with the Euler-Lotka equation

                    flx = new double[maxage + 1];
                    fpx = new double[maxage + 1];

                    flx[0] = 1.0;

    // calc px and qx female rates

                    for (int x = 0; x <= maxage; x++)
                    {
                        // Converts percent to a proportion; catastrophes are then folded into
                        // survival and fqx is recomputed as 1 - fpx, so the two stay
                        // complementary.
                        fqx[x] *= 0.01;
                        fpx[x] = (1.0 - fqx[x]);

                        // Calculation of catastrophes for mortality:
                        //   If multiple catastrophes exist then loop on catastrophes.
                        if (enable0mort || x > 0)
                        {   
                            // recalc the individual cat effects on fpx also
                            for (int bi = 0; bi < ncats; bi++)
                            {
                                // Skipped at age 0 when age-0 mortality is disabled, keeping that
                                // survival at exactly 1.
                                fpx[x] *= (0.01 * cats[bi].cfreq * cats[bi].dcs) +
                                          1.0 - (0.01 * cats[bi].cfreq);
                            }
                            fqx[x] = 1.0 - fpx[x];
                        }  
                    }


                    // calc lx female rates to set the mx rates for the repro
                    // rates are calc only to age fmaxba
                    // all individuals > fmaxba are therefore
                    // missed in the Euler-Lotka equation (assumption)

                    
                    double c1 = 0;
                    double c2 = 0;
                  

                    for (int x = 0; x < maxage; x++)
                    {
                        // Survival at age x carries survivorship to age x + 1, so only
                        // fpx[0..maxage-1] enter flx.
                        flx[x + 1] = flx[x] * (fpx[x]);
                    }

                    // c1 is R0 and c2 / c1 the mean age of mothers in a cohort. Example: mx 1 at
                    // ages 2 and 3 with flx 0.5 and 0.25 gives c1 0.75, c2 1.75, T 2.33.
                    for (int x = fba; x <= fmaxba; x++)
                    {
                        double mx1 = flx[x] * mx[x];
                        c1 += mx1;
                        c2 += x * mx1;
                    }

                    fR0 = c1;

                    if (fR0 > 0)
                    {
                        fgen = c2 / c1;

                        // Calculation of roots of Euler-Lotka equation

                        if ((fR0 < 0.9999) || (fR0 > 1.0001))
                        {
                            mask1 = Math.Pow(fR0, 1 / fgen);
                            maskLam2 = findlamb(mask1, flx);

                            if (maskLam2 > 0)
                            {
                                rdet = Math.Log(maskLam2);
                                // Replaces the cohort mean with ln(R0) / r, so that lambda raised
                                // to this generation time equals R0.
                                fgen = Math.Log(fR0) / rdet;
                            }
                            else
                            {
                                rdet = -99.99;
                                fgen = 0;
                            }
                        }
                        else
                        {
                            maskLam2 = 1;
                            rdet = 0;
                        }

                        // Unnormalised female stable ages: survivorship discounted by lambda^x and
                        // weighted by the female share; age 0 is 1 - sr as flx[0] is 1, and i
                        // accumulates the total for normalising.
                        sadf[0] = (1 - sr);   // prop of females by age
                        i = sadf[0];
                        for (int x = 1; x <= maxage; x++)
                        {
                            sadf[x] = (1 - sr) * flx[x] / Math.Pow(maskLam2, x);
                            i += sadf[x];
                        }
                    }
                    else
                    {
                        // Without a positive R0 there is no growth rate, so only newborns keep
                        // weight and later ages are 0.
                        rdet = -99.99;
                        fgen = 0;
                        maskLam2 = 0;

                        sadf[0] = (1 - sr);
                        i = sadf[0];
                        for (int x = 1; x <= maxage; x++)
                        {
                            sadf[x] = 0;
                        }
                    }
                        // end of female stable initial age dist calcs


                    // Calculation of stable age distribution
                    // for males if not hermaphrodic


                    if (pop.scene.mp != MateSystem.Hermaphroditic)  
                    {
                        // Male survival mirrors the female loop, with the same catastrophe
                        // survival factors and the same age-0 exemption.
                        mlx = new double[maxage + 1];
                        mpx = new double[maxage + 1];

                        mlx[0] = 1.0;

                        // generate px's
                        for (int x = 0; x <= maxage; x++)
                        {
                            mqx[x] *= 0.01;
                            mpx[x] = (1.0 - mqx[x]);

                            if (enable0mort || x > 0)
                            {
                                for (int bi = 0; bi < ncats; bi++)      // recalc the individual cat effects on mpx also
                                {
                                    mpx[x] *= (0.01 * cats[bi].cfreq * cats[bi].dcs) +
                                              1.0 - (0.01 * cats[bi].cfreq);
                                }
                                mqx[x] = 1.0 - mpx[x];
                            }

                        }


                        // calc lx and rates
                        for (int x = 0; x < maxage; x++)
                        {
                            mlx[x + 1] = mlx[x] * (mpx[x]);
                        }

                        // Stable age structure
                        sadm[0] = sr;   // freq
                        // Males add to the same total i as females, so the final proportions cover
                        // both sexes.
                        i += sadm[0];
                        if (fR0 > 0)
                        {
                            for (int x = 1; x <= maxage; x++)
                            {
                                // Male stable ages are discounted by the lambda found from
                                // females; males never enter the growth-rate search.
                                sadm[x] = sr * mlx[x] / Math.Pow(maskLam2, x);

                                i += sadm[x];
                            }


                            double avmla;
                            double sumlx;
                            double sumxlx2;

                            sumxlx = 0;
                            avmla = 0;
                            sumlx = 0;

                            // avmla sums male survivorship over mba..mmaxba and sumlx the
                            // age-weighted sum, so sumlx / avmla is the survivorship-weighted mean
                            // male breeding age used when r is near 0.
                            for (int x = mba; x <= mmaxba; x++)
                            {
                                avmla += mlx[x];
                                sumlx += x * mlx[x];
                            }

                            // Daughters produced in the stable population, divided next by the
                            // breeding males' share and rescaled by sr / (1 - sr) from daughters
                            // to sons, giving sons per breeding male.
                            for (int x = fba; x <= fmaxba; x++)
                            {
                                sumxlx += mx[x] * sadf[x];
                            }

                            sumxlx2 = 0;

                            for (int x = mba; x <= mmaxba; x++)
                            {
                                sumxlx2 += sadm[x];
                            }

                            sumxlx /= sumxlx2;
                            sumxlx *= sr / (1 - sr);

                            // With r away from 0, mgen = ln(avmla * sumxlx) / r, the same form as
                            // ln(R0) / r with avmla * sumxlx in place of R0.
                            if ((rdet < -0.0001) || (rdet > 0.0001))
                            {
                                mgen = Math.Log(avmla * sumxlx) / rdet;
                            }
                            else
                            {
                                mgen = sumlx / avmla;

                            }
                        }
                        else
                        {
                            // Without a positive R0 males also keep weight only at age 0.
                            mgen = 0;

                            for (int x = 1; x <= maxage; x++)
                            {
                                sadm[x] = 0;
                            }
                        }

                        // should be a frequency => out of female + male proportions

                        double msum = 0;
                        double fsum = 0;

                        // Dividing by i turns both arrays into proportions of the whole
                        // population; msum and fsum collect each sex's breeding-range share, so
                        // breeding shares of 0.2 males and 0.25 females give mf 0.8.
                        for (int x = 0; x <= maxage; x++)
                        {
                            sadm[x] /= i;

                            if ((x >= mba) && (x <= mmaxba))
                            {
                                msum += sadm[x];
                            }

                            sadf[x] /= i;

                            if ((x >= fba) && (x <= fmaxba))
                            {
                                fsum += sadf[x];
                            }

                        }

                        if (fsum > 0)
                        {
                            mf = msum / fsum;
                        }
                        else
                        {
                            mf = 1;
                        }
                    }  // end Male SAD calculations
                    else  // hermaphroditic adjustments
                    {
                        // Hermaphrodites: only sadf is normalised, and mf 0 makes the polygyny
                        // methods skip their division.
                        for (int x = 0; x <= maxage; x++)
                        {
                            sadf[x] /= i;
                        }

                        mf = 0;
                    }
                }
             
            catch
            {
                // Shows the message only while the project holds no earlier error; returning false
                // makes the constructor set the failure values.
                if (vpj.v10Error == "OK")
                {
                    MessageBox.Show("Error in Determininistic calculations. Re-check all input values.");
                }

                return false;
            }


            return true;
        }




        // This function recalculates the initial rates of the determin data structures
        //   with fixed values of 0 for all function variables
        public bool recalcPop()
        {
            // Reads pop, ncats, maxbroods, maxlitsz, fba and mba, so it needs loadPop to have set
            // them; it overwrites sr, litmean, litsz and cats, which loadPop's loops use.
            Scenario vm = pop.scene;

            if (vm.mp != MateSystem.Hermaphroditic)
            {
                // Same sex-ratio rule as in loadPop.
                sr = 0.01 * vm.GetObjVal(vm.sexratio);
                if (sr < 0)
                {
                    sr = 0;
                }
                else if (sr > 1)
                {
                    sr = 1;
                }
            }
            else
            {
                sr = 0;
            }


            // get the spec litter distribution array directly from the input file

            double[] specls = new double[maxbroods + 1];

            double specsum = 0;

            // Brood weights as in loadPop, with the remainder in the last slot.
            for (int x = 0; x < maxbroods; x++)
            {
                specls[x] = vm.GetObjVal(pop.broods[x]);

                specsum += specls[x];
            }

            specls[maxbroods] = 100 - specsum;

            // recalc and fill litter means


            litmean = 0;

            // Litter mean as in loadPop's fecundity loop, but evaluated once rather than per age.
            if (vm.useNormal && pop.litmeanfun != null)
            {
                for (int b = 1; b <= maxbroods; b++)
                {
                    if (specls[b] > 0)
                    {
                        for (int bi = 1; bi <= b; bi++)
                        {
                            vm.specvars[5] = bi;

                            litmean += specls[b] * 0.01 *
                                  vm.GetObjVal(pop.litmeanfun);

                        }


                    }

                }

                if (litmean < 0)    // check for neg numbers
                {
                    litmean = 0;
                }
            }





            // calc and fill full litter array distribution if full distribution is needed

            double littestsum = 0;

            // Same scaled litter-size array as in loadPop; null disables it and leaves litmean in
            // charge.
            if ((pop.litsz != null) && vm.useFullDistr)
            {
                double meanlocls = 0;

                for (int b = 1; b <= maxbroods; b++)
                {
                    meanlocls += 0.01 * specls[b] * b;
                }

                litsz = new double[maxlitsz + 1];

                for (int bi = 0; bi < maxlitsz; bi++)
                {
                    litsz[bi] = vm.GetObjVal(pop.litsz[bi]);

                    littestsum += litsz[bi];

                    litsz[bi] = litsz[bi] * meanlocls;
                }

                litsz[maxlitsz] = meanlocls * (100 - littestsum);
            }
            else
            {
                litsz = null;
            }



            // Setup variables for catastrophes calculations

            cats = new detcatastrophe[ncats];

            // Each catastrophe's frequency and effects are read from its functions; frequency is a
            // percent capped at 100, while the two effects are multipliers only kept non-negative.
            for (int i = 0; i < ncats; i++)
            {
                detcatastrophe tcat;

                tcat = new detcatastrophe();


                tcat.cfreq = vm.GetObjVal(pop.cats[i].cfreqfunc);

                if (tcat.cfreq > 100)
                {
                    tcat.cfreq = 100;
                }
                else if (tcat.cfreq < 0)
                {
                    tcat.cfreq = 0;
                }


                tcat.dcs = vm.GetObjVal(pop.cats[i].dcsfunc);

                if (tcat.dcs < 0)
                {
                    tcat.dcs = 0;
                }

                tcat.lcs = vm.GetObjVal(pop.cats[i].lcsfunc);

                if (tcat.lcs < 0)
                {
                    tcat.lcs = 0;
                }


                cats[i] = tcat;
            }

            // Calculate catastrophes for reproduction
            //
            // Note: If multiple catastrophes exist
            // loop on all catastrophes
            //            

            double tcatmx = 0;

            // tcatmx is mean offspring per breeding female, from litsz when present (0.01 removes
            // its percent) or litmean otherwise, then multiplied by each catastrophe's
            // reproduction factor.
            if (litsz != null)
            {
                for (int b = 1; b <= maxlitsz; b++)
                {
                    tcatmx += 0.01 * litsz[b] * b;
                }
            }
            else
            {
                tcatmx = litmean;
            }

            for (int i = 0; i < ncats; i++)  // ncats == number of cats earlier
            {
                tcatmx *= (0.01 * cats[i].cfreq * cats[i].lcs) +
                                1.0 - (0.01 * cats[i].cfreq);
            }

            // Per-age mortality only up to fba and mba, as proportions clamped to 0..1, unlike
            // loadPop's percent arrays.
            fQx = new double[fba + 1];
            mQx = new double[mba + 1];


            // generate mortality rates for females 


             vm.fill0IndVars();   // all function evals to 0

            // Ages 0..fba read dffun[x] directly, so dffun needs at least fba + 1 entries; no
            // per-age sex or age is set here.
            for (int x = 0; x <= fba; x++)
            {
                if (!enable0mort && (x == 0))   // allow 0 mortality at age 0
                {
                    fQx[x] = 0;

                }
                else
                {
                    fQx[x] = vm.GetObjVal(pop.dffun[x]);
                }


                // Converted before clamping, so the clamp is to 0..1.
                fQx[x] *= 0.01;

                if (fQx[x] < 0)
                {
                    fQx[x] = 0;
                }
                else if (fQx[x] > 1)
                {
                    fQx[x] = 1;
                }

                // calc fpx from qx, repeat function from above
                double fpx2 = (1.0 - fQx[x]);

                // Same age-0 exemption and catastrophe factor as in loadPop; fpx2 outlives the
                // branch so its age-0 value feeds Mx.
                if (enable0mort || x > 0)
                { 
                    for (int bi = 0; bi < ncats; bi++)      // fpx just symbolic here for catastrophes
                    {
                     fpx2 *= (0.01 * cats[bi].cfreq * cats[bi].dcs) +
                            1.0 - (0.01 * cats[bi].cfreq);
                    }
                    fQx[x] = 1.0 - fpx2;
                }

                // save Mx calc for output
                if (x == 0)
                {
                     // Only age 0 feeds Mx; tcatmx 2, survival 0.8 and sr 0.5 give a female part
                     // of 0.8.
                     Mx = tcatmx * fpx2 * (1 - sr);   // fpx2 is fpx[x] from above repeated generation of fpx
                }


            }
            

            if (pop.scene.mp != MateSystem.Hermaphroditic)
            {
               

                // Repeats the female steps with dmfun and mpx2; the age-0 survival adds the male
                // share of Mx.
                for (int x = 0; x <= mba; x++)
                {
                    if (!enable0mort && (x == 0))   // allow 0 mortality at age 0
                    {
                        mQx[x] = 0;

                    }
                    else
                    {
                        mQx[x] = vm.GetObjVal(pop.dmfun[x]);
                    }

                    mQx[x] *= 0.01;

                    if (mQx[x] < 0)
                    {
                        mQx[x] = 0;
                    }
                    else if (mQx[x] > 1)
                    {
                        mQx[x] = 1;
                    }

                    // calc mpx from qx, repeat function from above
                    double mpx2 = (1.0 - mQx[x]);

                    if (enable0mort || x > 0)
                    {
                        for (int bi = 0; bi < ncats; bi++)      // mpx just symbolic here for catastrophes
                        {
                            mpx2 *= (0.01 * cats[bi].cfreq * cats[bi].dcs) +
                                   1.0 - (0.01 * cats[bi].cfreq);
                        }
                        mQx[x] = 1.0 - mpx2;
                    }

                    // save Mx calc for output
                    if (x == 0)
                    {
                        Mx += tcatmx * (mpx2) * sr;  // if hermaph, sr is set to 0 above and no new Mx is added
                    }

                }
            }  

            // The only return is true; exceptions propagate to the caller, which for loadPop lands
            // in its catch.
            return true;
       }  // end of recalc max mort and repro params




        /// <summary>
        /// Solves the Euler-Lotka equation, sum of mx[x] * lx[x] / lambda^x over fba..fmaxba equal
        /// to 1, by bisection from the guess lamb0. The sum falls as lambda rises, so a sum above 1
        /// puts the root higher: the guess becomes the lower bound and lamb0 * tsum the upper, and
        /// the reverse below 1. A guess of 1.189 with sum 1.1 brackets 1.189 to 1.308.
        /// </summary>
        private double findlamb(double lamb0, double[] lx)
        {
            double lambt1 = lamb0;
            double lambt2 = lamb0;

            double tsum = 0;

            double d1;
            
            // set up the range of guesses for the true lambda

            for (int i = fba; i <= fmaxba; i++)
            {
                tsum += mx[i] * lx[i] / Math.Pow(lamb0, i);
            }

            if (tsum > 1)
            {
                lambt2 = lamb0 * tsum;
            }
            else
            {
                lambt1 = lamb0 * tsum;
            }

            // Calculate a new lambda
            int imax = 1000;
            // Stops once the sum is within 0.00001 of 1, otherwise the midpoint replaces the bound
            // on its side; after 1000 halvings the last midpoint is returned.
            for (int iter = 0; iter < imax; iter++)
            {
                lamb0 = (lambt1 + lambt2) / 2;

                tsum = 0;

                for (int i = fba; i <= fmaxba; i++)
                {
                    tsum += mx[i] * lx[i] / Math.Pow(lamb0, i);   // Euler-Lotka
                }

                d1 = Math.Abs(tsum - 1);

                if (d1 < 0.00001)  
                {
                    return lamb0;   // converged
                }
                else if (tsum > 1)
                {
                    lambt1 = lamb0;
                }
                else
                {
                    lambt2 = lamb0;
                }

            }


            return lamb0;
        }



        

        /// <summary>
        /// Appends one population's deterministic report to the scenario's DetFile, opened in
        /// append mode so successive populations accumulate in one file. The hermaphroditic branch
        /// prints only female columns and an unformatted generation time. On an exception it
        /// records an error in the project if none is set and returns false.
        /// </summary>
        public bool detWrite()
        {
            try
            {
                StreamWriter sdet = new StreamWriter(pop.scene.DetFile, true);

                // Population number shown 1-based; i is reused afterwards as the age counter.
                int i = pop.popIndx + 1;
                sdet.WriteLine("Population " + i.ToString() + ": " + pop.name);
                sdet.WriteLine();

                sdet.WriteLine("Deterministic population growth rate:");
                sdet.WriteLine("(Caution: Deterministic growth rate may not be " +
                               "meaningful if functions were used for some demographic rates.)");
                sdet.WriteLine();
                sdet.WriteLine("     r = " + rdet.ToString("0.0000"));
                sdet.WriteLine();
                sdet.WriteLine("     lambda = " + lambda.ToString("0.0000"));

                sdet.WriteLine();
                sdet.WriteLine("     R0 = " + fR0.ToString("0.0000"));

                if (pop.scene.mp != MateSystem.Hermaphroditic)
                {
                    sdet.WriteLine();
                    sdet.WriteLine("   Generation time for:");
                    sdet.WriteLine("    females = " + fgen.ToString("0.00"));
                    sdet.WriteLine("    males = " + mgen.ToString("0.00"));
                    sdet.WriteLine();
                    sdet.WriteLine("Stable age distribution:");
                    sdet.WriteLine("  Age class    females    males");

                    for (i = 0; i <= maxage; i++)
                    {
                        sdet.WriteLine("    " + i.ToString("0").PadLeft(3) + "        " +
                                       sadf[i].ToString("0.000") + "      " +
                                       sadm[i].ToString("0.000"));
                    }

                    sdet.WriteLine();
                    sdet.WriteLine("Ratio of adult males to adult females: " + mf.ToString("0.000"));
                }
                else
                {
                    sdet.WriteLine();
                    sdet.WriteLine("   Generation time = " + fgen.ToString());
                    sdet.WriteLine();
                    sdet.WriteLine("Stable age distribution:");
                    sdet.WriteLine("  Age class    females");
                    sdet.WriteLine();
                    for (i = 0; i <= maxage; i++)
                    {
                        sdet.WriteLine("    " + i.ToString("0").PadLeft(3) + "        " +
                                       sadf[i].ToString("0.000"));
                    }
                }

                sdet.WriteLine();
                sdet.WriteLine("Initial population size, N = " + pop.N0.ToString());
                // Truncated carrying capacity captured in loadPop.
                sdet.WriteLine("Initial carrying capacity, K = " + initk.ToString());
                sdet.WriteLine();
                sdet.WriteLine();

                sdet.Close();
            }
            catch
            {
                if (vpj.v10Error == "OK")
                {
                    vpj.v10Error = "Error in Determin.detWrite";
                }
                return false;
            }

            return true;
        }




        /// <summary>
        /// Projects N0 by e^r per year and, for non-negative years, returns years + 1 values, the
        /// start plus one per year. The running value is never capped; only the recorded value is
        /// limited to K. Example: N0 100, r 0.1, K 120 gives 100, 110.5, then 120.
        /// </summary>
        public List<double> growN(int years, int N0, int K)
        {
            List<double> tnt = new List<double>();
            double nt;

            nt = (double) N0;

            tnt.Add(nt);

            for (int it = 0; it < years; it++)
            {
                nt *= Math.Exp(rdet);

                if (nt < K)
                {
                    tnt.Add(nt);
                }
                else
                {
                    tnt.Add(K);
                }

            }
            for (int it = tnt.Count; it <= years; it++)
            {
                tnt.Add(tnt[it-1]);
            }

            return tnt;
        }



        /// <summary>
        /// Resolves the initial size into pop.N0, then fills the lists through the int overload. An
        /// int is used as is; a string is translated first, and an evaluator is initialised and
        /// read with scenario and population variables zeroed, the result truncated to int. An
        /// exception records an error and returns false without touching the lists.
        /// </summary>
        public bool iSAD(object Neval, List<int> isadm, List<int> isadf)
        {
            try
            {
                // check to see if N is still a function evaluator
                // and if so, convert it to a number
                if (Neval.GetType() == typeof(int))
                {
                    pop.N0 = (int)Neval;
                }
                else
                {
                    if (Neval.GetType() == typeof(string))
                    {
                        Neval = pop.scene.translateObject(Neval);
                    }

                    if (Neval.GetType() == typeof(EvaluatorLibrary.Evaluator))
                    {
                        pop.scene.initEvaluator((Evaluator)Neval, true);
                        pop.scene.fill0SCvars();
                        pop.fill0PopVars();
                    }

                    pop.N0 = (int)pop.scene.GetObjVal(Neval);
                }
            }
            catch
            {
                if (vpj.v10Error == "OK")
                {
                    vpj.v10Error = "Error in Determin.iSAD";
                }
                return false;
            }

            return iSAD(pop.N0, isadm, isadf);
        }

        /// <summary>
        /// Turns the stable age distribution into integer counts per age and sex totalling N,
        /// written into the caller's lists, which are cleared and refilled with maxage + 1 zeros; N
        /// of 0 or less leaves them all zero.
        /// </summary>
        public bool iSAD(int N, List<int> isadm, List<int> isadf)
        {
            double[] lsadm; // versions of sadm/f with age0class adjustment
            double[] lsadf;

            try
            {
                lsadm = new double[maxage + 1];
                lsadf = new double[maxage + 1];

                isadf.Clear();
                isadm.Clear();
               
                for (int i = 0; i <= maxage; i++)
                {
                    isadf.Add(0);
                    isadm.Add(0);
                }

                double cf;
                double cm;

                int m1;

                double nm;
                nm = N;

                m1 = 0;

                if (pop.scene.mp != MateSystem.Hermaphroditic)
                {
                    // copy vars so they can be adjusted when there is no age 0 class


                     for (int i = 0; i <= maxage; i++)
                    {
                        lsadf[i] = sadf[i];
                    }

                    for (int i = 0; i <= maxage; i++)
                    {
                        lsadm[i] = sadm[i];
                    }

                    // Without an initial age-0 class, ages 1..maxage are divided by 1 minus both
                    // age-0 shares, read before index 0 is cleared; shares 0.2 and 0.15 scale
                    // every other age by 1 / 0.65. Without a positive R0 only age 0 had weight, so
                    // it moves to age 1.
                    if (!age0class)
                    {
                        // adjust lsadm/lsadf (age0 not present, set to 0s)
                        //   to freqs w/o age0 prop

                        if (fR0 > 0)
                        {
                            for (int x = 1; x <= maxage; x++)
                            {
                                lsadf[x] /= (1 - (lsadf[0] + lsadm[0]));
                                lsadm[x] /= (1 - (lsadf[0] + lsadm[0]));
                            }
                        } else
                        {
                                lsadf[1] = lsadf[0];   // all of the population would be age 0
                                lsadm[1] = lsadm[0];   //     => move it to age 1
                        }

                        lsadf[0] = 0;
                        lsadm[0] = 0;

                    }

                    if (N > 0)
                    {

                        // Rounds age by age with carry: cf and cm hold the current age's share
                        // plus the rounding error left from earlier ages, so cumulative counts
                        // follow cumulative proportions. N 10 and cf 0.25 give 3 females, and 0.05
                        // is taken from the next share. Females come first at each age, so once
                        // the total reaches N the rest stay 0.
                        cf = lsadf[0];
                        cm = lsadm[0];

                        for (int x = 0; x <= maxage; x++)
                        {
                            isadf[x] = (int)(0.5 + (nm * cf));

                            m1 += isadf[x];
                            if (m1 >= N)
                            {
                                break;
                            }

                            isadm[x] = (int)(0.5 + (nm * cm));
                            m1 += isadm[x];
                            if (m1 >= N)
                            {
                                break;
                            }

                            if (x == maxage)
                            {
                                break;
                            }

                            cf += lsadf[x + 1] - (isadf[x] / nm);
                            cm += lsadm[x + 1] - (isadm[x] / nm);


                        }

                        // A shortfall goes to the oldest age class, alternating female and male.
                        while (m1 < N)
                        {
                            isadf[maxage]++;
                            m1++;
                            if (m1 < N)
                            {
                                isadm[maxage]++;
                                m1++;
                            }
                        }

                        // An excess is removed one at a time from the oldest non-zero male class,
                        // then the oldest non-zero female class, alternating until the total
                        // equals N.
                        while (m1 > N)
                        {
                            int la = maxage + 1;

                            do
                            {
                                la--;

                            } while ((isadm[la] == 0) && (la > 0));

                            isadm[la]--;
                            m1--;

                            if (m1 > N)
                            {
                                la = maxage + 1;

                                do
                                {
                                    la--;

                                } while ((isadf[la] == 0) && (la > 0));

                                isadf[la]--;
                                m1--;
                            }
                        }
                    }
                }
                else
                {
                    
                    // Hermaphrodites: the same steps on females alone, rescaling by 1 minus the
                    // age-0 female share.
                    for (int i = 0; i <= maxage; i++)
                    {
                        lsadf[i] = sadf[i];
                    }

                    if (!age0class)
                    {
                        if (fR0 > 0)
                        {
                            for (int x = 1; x <= maxage; x++)
                            {
                                lsadf[x] /= (1 - lsadf[0]);
                            }
                        } else
                        {
                                lsadf[1] = lsadf[0];            // all of the population would be age 0
                                                                //     => move it to age 1
                        }

                        lsadf[0] = 0;
                        
                    }

                    if (N > 0)
                    {                      

                        cf = lsadf[0];
                        for (int x = 0; x <= maxage; x++)
                        {
                            isadf[x] = (int)(0.5 + (nm * cf));

                            m1 += isadf[x];
                            if (m1 >= N)
                            {
                                break;
                            }

                            if (x == maxage)
                            {
                                break;
                            }

                            cf += lsadf[x + 1] - (isadf[x] / nm);


                        }

                        // Shortfall added to the oldest female class.
                        while (m1 < N)
                        {
                            isadf[maxage]++;
                            m1++;
                        }

                        // Excess removed from the oldest non-zero female class.
                        while (m1 > N)
                        {
                            int la = maxage + 1;

                            do
                            {
                                la--;
                            } while ((isadf[la] == 0) && (la > 0));

                            isadf[la]--;
                            m1--;

                        }
                    }
                }
            }
            catch
            {
                if (vpj.v10Error == "OK")
                {
                    vpj.v10Error = "Error in Determin.iSAD";
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sum of the list's counts, 0 for an empty list.
        /// </summary>
        private int listSum(List<int> myL)
        {
            int s = 0;

            foreach (int i in myL)
            {
                s += i;
            }

            return s;
        }



        // Polygyny analysis 
        public double polygFromBreed(double mbreed)
        {
            // Get the maximum number of successful offspring per mother
            // This equates to the yearly offspring/yearly mating
            // in Ewens equations.
            // Females alone produce offspring in Vortex. There is no repro from
            // males.

            double ORphi = 0.01 * repro;


            // scale the repro percentage by the sex ratio,
            // so that division by %mf is your actual repro rate.
            if (mf > 0.00001)
            {
                // Repro 60 with mf 0.5 gives 1.2; hermaphrodites, with mf 0, keep repro / 100.
                ORphi /= mf;
            }

            mbreed *= 0.01;       // converts % to proportion

            // estmate returns a proportion, scaled here to a percent; it yields 0 when either
            // input is below 0.00001.
            double mfreturn = 100 * estmate(ORphi, mbreed);
            
            return mfreturn;
        }

        /// <summary>
        /// Uses the same per-male rate as polygFromBreed and passes that rate divided by msucc to
        /// estmate. Returns -1 only if an exception occurs; with a positive rate, msucc 0 gives an
        /// infinite target, for which estmate returns 1 and this returns 100.
        /// </summary>
        public double polygFromSucc(double msucc)
        {
            double mfreturn;

            double theta;
            double yrOR1;

            mfreturn = -1;
            try
            {

                yrOR1 = 0.01 * repro;

                if (mf > 0.00001)
                {
                    yrOR1 /= mf;
                }

                theta = yrOR1 / msucc;

                mfreturn = 100 * estmate(yrOR1, theta);
            }
            catch
            {
            }

            return mfreturn;
        }



        // iterative estimation by bisection
        private double estmate(double pl, double mbreed1)  
        {
            double mtheta;
            double mbreed;

            mtheta = 1;

            // Returns 0 when either input is below 0.00001. Otherwise finds theta with theta * (1
            // - e^(-pl / theta)) equal to mbreed1, bisecting on m = pl / theta; the expression
            // equals 1 - e^(-pl) at theta 1 and falls as m grows, so a target at or above that
            // returns 1 at once.
            if ((pl < 0.00001) || (mbreed1 < 0.00001))
            {
                return 0;
            }
            else
            {
                double mth1;
                double mth2;
                mth1 = pl;
                mbreed = 1 - Math.Exp(-mth1);

                if (mbreed1 >= mbreed)
                {
                    return 1;
                }
                else
                {
                    // The bracket runs from m = pl (theta 1) to m = pl / mbreed1 (theta mbreed1),
                    // where the expression is below the target, so the result lies between mbreed1
                    // and 1. For pl 1 and target 0.5, m 1.5 gives 0.518, raising the lower bound;
                    // m 1.75 gives 0.472, lowering the upper one.
                    mth2 = pl / mbreed1;
                    int nits = 0;  // max 1000 iterations to find theta
                    
                    while (Math.Abs(mbreed1 - mbreed) > 0.00001)  // use abs so that function will work in both dirs
                    {
                        // Gives up with 0 once the counter passes 1000.
                        if (nits > 1000)
                        {
                            return 0;
                        }

                        double mmid = (mth1 + mth2) * 0.5;
                        mtheta = pl / mmid;

                        mbreed = mtheta * (1 - Math.Exp(-mmid));

                        if (mbreed1 > mbreed)
                        {
                            mth2 = mmid;
                        }
                        else
                        {
                            mth1 = mmid;
                        }

                        nits++;
                    }

                    return mtheta;
                }
            }
        }  // end of estmate

    }
}
