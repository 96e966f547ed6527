/*
 * Brings a scenario's settings back into a consistent state after one section of its input has
 * changed, and includes helpers to build the extinction test and to read a scenario from a file.
 * Most update methods follow the same pattern: set vpj.v10Error to "OK", resize per-population
 * lists to the current counts and age limits, pass each expression-bearing field through
 * translateObject, and then return the result of processScenario. If an exception is thrown, the
 * catch block writes a message for that section only when v10Error still reads "OK", so any more
 * specific message recorded earlier survives, and the method returns false. The
 * reproductive-system update sizes the brood, litter, age-specific and initial-count lists that
 * the rate, mortality, harvest and supplementation updates later index by position.
 */
namespace vortex10lib
{
    using EvaluatorLibrary;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class Scenario
    {
        /// <summary>
        /// Resizes the global, population and individual state-variable lists to gstates, pstates
        /// and istates. Each list is cut to that length or extended with new statevar entries, and
        /// then every entry's expressions are translated. For example, with 5 entries and gstates
        /// of 3, RemoveRange(3, 2) drops the last two. With 1 entry and gstates of 3, entries are
        /// appended at i = 1 and i = 2.
        /// </summary>
        public bool updateStateVars()
        {
            // Resetting to "OK" lets the catch block tell whether translateObject has already
            // recorded a more specific message.
            this.vpj.v10Error = "OK";
            try
            {
                // count is taken before truncation, so the test count <= i is true only for
                // indices beyond the original length. Every earlier index already exists, so each
                // new statevar lands exactly at index i.
                int count = this.gsfuncs.Count;
                if (count > this.gstates)
                {
                    this.gsfuncs.RemoveRange(this.gstates, count - this.gstates);
                }
                for (int i = 0; i < this.gstates; i++)
                {
                    if (count <= i)
                    {
                        statevar item = new statevar(this, i);
                        this.gsfuncs.Add(item);
                    }
                    // Existing and newly created entries are translated the same way, so new
                    // defaults pass through translateObject too.
                    this.gsfuncs[i].InitState = this.translateObject(this.gsfuncs[i].InitState);
                    this.gsfuncs[i].TransState = this.translateObject(this.gsfuncs[i].TransState);
                }
                for (int j = 0; j < this.nPops; j++)
                {
                    Population population = this.pops[j];
                    // Each population keeps its own psfuncs list, sized to the shared pstates
                    // count with the same truncate-or-append rule as the global list.
                    int num4 = population.psfuncs.Count;
                    if (num4 > this.pstates)
                    {
                        population.psfuncs.RemoveRange(this.pstates, num4 - this.pstates);
                    }
                    for (int k = 0; k < this.pstates; k++)
                    {
                        if (num4 <= k)
                        {
                            statevar popState = new statevar(this, k);
                            population.psfuncs.Add(popState);
                        }
                        population.psfuncs[k].InitState = this.translateObject(population.psfuncs[k].InitState);
                        population.psfuncs[k].TransState = this.translateObject(population.psfuncs[k].TransState);
                    }
                }
                // count is reused for the individual-state list. Individual states carry a
                // BirthState expression in addition to the init and transition expressions.
                count = this.isfuncs.Count;
                if (count > this.istates)
                {
                    this.isfuncs.RemoveRange(this.istates, count - this.istates);
                }
                for (int m = 0; m < this.istates; m++)
                {
                    if (count <= m)
                    {
                        statevar indState = new statevar(this, m);
                        this.isfuncs.Add(indState);
                    }
                    this.isfuncs[m].BirthState = this.translateObject(this.isfuncs[m].BirthState);
                    this.isfuncs[m].InitState = this.translateObject(this.isfuncs[m].InitState);
                    this.isfuncs[m].TransState = this.translateObject(this.isfuncs[m].TransState);
                }
            }
            catch
            {
                if (this.vpj.v10Error == "OK")
                {
                    this.vpj.v10Error = "Error updating State Variables";
                }
                return false;
            }
            // Success requires both that the lists were rebuilt without an exception and that
            // processScenario succeeds.
            return this.processScenario();
        }

        /// <summary>
        /// Derives the dispersing sex from fdisp and mdisp, then translates the survival, modifier
        /// and pairwise dispersal expressions. A single-population scenario returns true at once,
        /// without translating anything and without calling processScenario.
        /// </summary>
        public bool updateDispersal()
        {
            this.vpj.v10Error = "OK";
            if (this.nPops == 1)
            {
                return true;
            }
            try
            {
                // When both fdisp and mdisp are true, none of the three branches applies and msex
                // keeps its previous value.
                if (this.fdisp && !this.mdisp)
                {
                    this.msex = Sex.Female;
                }
                if (!this.fdisp && this.mdisp)
                {
                    this.msex = Sex.Male;
                }
                if (!this.fdisp && !this.mdisp)
                {
                    this.msex = Sex.Neither;
                }
                this.msurvfunc = this.translateObject(this.msurvfunc);
                // The trim comes before the comparisons, so " =D " with spaces matches the same
                // cases as "=D".
                this.dispersalModifier = this.dispersalModifier.Trim();
                // An empty modifier and the expressions "=D" and "=D*1" all leave emfunc null
                // instead of being translated.
                if (((this.dispersalModifier == "Empty") || (this.dispersalModifier == "")) || ((this.dispersalModifier == "=D") || (this.dispersalModifier == "=D*1")))
                {
                    this.emfunc = null;
                }
                else
                {
                    this.emfunc = this.translateObject(this.dispersalModifier);
                }
                // Only off-diagonal entries of disperse are translated; the diagonal entries [i,
                // i] are left as they are.
                for (int i = 0; i < this.nPops; i++)
                {
                    for (int j = 0; j < this.nPops; j++)
                    {
                        if (i != j)
                        {
                            this.disperse[i, j] = this.translateObject(this.disperse[i, j]);
                        }
                    }
                }
            }
            catch
            {
                if (this.vpj.v10Error == "OK")
                {
                    this.vpj.v10Error = "Error updating Dispersal";
                }
                return false;
            }
            return this.processScenario();
        }

        /// <summary>
        /// Reconciles the reproductive settings with each population's lists. It clamps the maximum
        /// breeding ages, picks the mating system, and sizes the brood, litter-size, age-specific
        /// rate and initial age lists. Every list ends up matching fba, mba, maxBroods, maxLitSize
        /// and maxage.
        /// </summary>
        public bool updateReproductiveSystem()
        {
            this.vpj.v10Error = "OK";
            try
            {
                // Clamps fmaxba into the range from fba to maxage. For example, with fba 4, fmaxba
                // 2 and maxage 20, the result is 4. If fba exceeds maxage, the second check wins
                // and the result is maxage.
                if (this.fmaxba < this.fba)
                {
                    this.fmaxba = this.fba;
                }
                if (this.fmaxba > this.maxage)
                {
                    this.fmaxba = this.maxage;
                }
                if (this.mmaxba < this.mba)
                {
                    this.mmaxba = this.mba;
                }
                if (this.mmaxba > this.maxage)
                {
                    this.mmaxba = this.maxage;
                }
                // The first flag found true decides the mating system, checked in this order. If
                // none is set, mp keeps its earlier value.
                if (this.Monogamy)
                {
                    this.mp = MateSystem.Monogamy;
                }
                else if (this.Polygamy)
                {
                    this.mp = MateSystem.Polygamy;
                }
                else if (this.Hermaphroditic)
                {
                    this.mp = MateSystem.Hermaphroditic;
                    // Setting mba to -1 flows into pop.mba further down. If a later call switches
                    // away from Hermaphroditic, the male loop then starts at j = 0 and builds
                    // fresh male lists.
                    this.mba = -1;
                }
                else if (this.LTMonogamy)
                {
                    this.mp = MateSystem.LTMonogamy;
                }
                else if (this.LTPolygamy)
                {
                    this.mp = MateSystem.LTPolygamy;
                }
                foreach (Population pop in this.pops)
                {
                    bool flag;
                    // broods holds maxBroods + 1 entries, indexed 0 to maxBroods. Its last entry
                    // may be the string "=fn", which is kept in the final slot through any resize.
                    int num = pop.broods.Count;
                    flag = false;
                    if ((num > 0) && (pop.broods[num - 1].ToString() == "=fn"))
                    {
                        flag = true;
                    }
                    // Example: broods [0, 60, "=fn"] with maxBroods 4. The marker is first
                    // replaced by 0.0, the list is padded to [0, 60, 0, 0, 0], and then index 4 is
                    // set back to "=fn". A list that already has maxBroods + 1 entries also takes
                    // this branch and is not padded.
                    if (num <= this.maxBroods)
                    {
                        if (flag)
                        {
                            pop.broods[num - 1] = 0.0;
                        }
                        // An empty list is seeded with 0.0 and 100.0 before padding.
                        if (num == 0)
                        {
                            pop.broods.Add(0.0);
                            pop.broods.Add(100.0);
                        }
                        num = pop.broods.Count;
                        for (int m = num; m <= this.maxBroods; m++)
                        {
                            pop.broods.Add(0.0);
                        }
                        if (flag)
                        {
                            pop.broods[this.maxBroods] = "=fn";
                        }
                    }
                    else if (num > (this.maxBroods + 1))
                    {
                        // A longer list is cut back to maxBroods + 1 entries, and the marker is
                        // written over the new last entry.
                        pop.broods.RemoveRange(this.maxBroods + 1, num - (this.maxBroods + 1));
                        if (flag)
                        {
                            pop.broods[this.maxBroods] = "=fn";
                        }
                    }
                    // A maxLitSize of 0 selects the normal-distribution litter model. A missing
                    // mean defaults to 2.5 and a missing standard deviation to 1.0.
                    if (this.maxLitSize == 0)
                    {
                        this.useFullDistr = false;
                        this.useNormal = true;
                        if (pop.litmeanfun == null)
                        {
                            pop.litmeanfun = 2.5;
                        }
                        if (pop.litsdfun == null)
                        {
                            pop.litsdfun = 1.0;
                        }
                    }
                    else
                    {
                        // litsz follows the same size and "=fn" handling as broods, with
                        // maxLitSize as the last index.
                        if (pop.litsz == null)
                        {
                            pop.litsz = new List<object>();
                        }
                        num = pop.litsz.Count;
                        flag = false;
                        if ((num > 0) && (pop.litsz[num - 1].ToString() == "=fn"))
                        {
                            flag = true;
                        }
                        if (num <= this.maxLitSize)
                        {
                            if (flag)
                            {
                                pop.litsz[num - 1] = 0.0;
                            }
                            if (num == 0)
                            {
                                pop.litsz.Add(0.0);
                                pop.litsz.Add(100.0);
                            }
                            num = pop.litsz.Count;
                            for (int n = num; n <= this.maxLitSize; n++)
                            {
                                pop.litsz.Add(0.0);
                            }
                            if (flag)
                            {
                                pop.litsz[this.maxLitSize] = "=fn";
                            }
                        }
                        else if (num > (this.maxLitSize + 1))
                        {
                            pop.litsz.RemoveRange(this.maxLitSize + 1, num - (this.maxLitSize + 1));
                        }
                    }
                    // The female age-specific lists hold pop.fba + 1 entries, indexed 0 to fba.
                    // For example, with pop.fba 5 and fba 3, RemoveRange(4, 2) drops indices 4 and
                    // 5.
                    if (pop.fba > this.fba)
                    {
                        pop.dffun.RemoveRange(this.fba + 1, pop.fba - this.fba);
                        pop.dfvarfun.RemoveRange(this.fba + 1, pop.fba - this.fba);
                        pop.hffun.RemoveRange(this.fba + 1, pop.fba - this.fba);
                        pop.sffun.RemoveRange(this.fba + 1, pop.fba - this.fba);
                    }
                    // Growing a list copies the previous age's value forward. For example, going
                    // from pop.fba 2 to fba 4, index 3 copies index 2 and index 4 copies index 3.
                    for (int i = pop.fba + 1; i <= this.fba; i++)
                    {
                        pop.dffun.Add(this.copyObject(pop.dffun[i - 1]));
                        pop.dfvarfun.Add(this.copyObject(pop.dfvarfun[i - 1]));
                        pop.hffun.Add(this.copyObject(pop.hffun[i - 1]));
                        pop.sffun.Add(this.copyObject(pop.sffun[i - 1]));
                    }
                    // pop.fba must be updated only after the resize, because the resize arithmetic
                    // above reads the old value.
                    pop.fba = this.fba;
                    pop.fmaxba = this.fmaxba;
                    if (this.mp != MateSystem.Hermaphroditic)
                    {
                        if (pop.mba > this.mba)
                        {
                            pop.dmfun.RemoveRange(this.mba + 1, pop.mba - this.mba);
                            pop.dmvarfun.RemoveRange(this.mba + 1, pop.mba - this.mba);
                            pop.hmfun.RemoveRange(this.mba + 1, pop.mba - this.mba);
                            pop.smfun.RemoveRange(this.mba + 1, pop.mba - this.mba);
                        }
                        for (int j = pop.mba + 1; j <= this.mba; j++)
                        {
                            // Reaching j = 0 means pop.mba was -1, so the male lists are created
                            // from scratch with a single 0.0 entry each.
                            if (j == 0)
                            {
                                pop.dmfun = new List<object>();
                                pop.dmfun = new List<object>();
                                pop.dmvarfun = new List<object>();
                                pop.hmfun = new List<object>();
                                pop.smfun = new List<object>();
                                pop.dmfun.Add(0.0);
                                pop.dmvarfun.Add(0.0);
                                pop.hmfun.Add(0.0);
                                pop.smfun.Add(0.0);
                            }
                            else
                            {
                                pop.dmfun.Add(this.copyObject(pop.dmfun[j - 1]));
                                pop.dmvarfun.Add(this.copyObject(pop.dmvarfun[j - 1]));
                                pop.hmfun.Add(this.copyObject(pop.hmfun[j - 1]));
                                pop.smfun.Add(this.copyObject(pop.smfun[j - 1]));
                            }
                        }
                    }
                    pop.mba = this.mba;
                    pop.mmaxba = this.mmaxba;
                    // A density-dependent population gets a fresh reprofun built from its DD
                    // parameters by makeDDfunc and then translated.
                    if (pop.DDRepro)
                    {
                        pop.reprofun = this.translateObject(this.makeDDfunc(pop.DDP0, pop.DDPK, pop.DDAllee, pop.DDSlope));
                    }
                    // The initial female counts by age are sized to maxage + 1 entries, padded
                    // with 0 or cut back.
                    num = pop.f0.Count;
                    for (int k = num; k <= this.maxage; k++)
                    {
                        pop.f0.Add(0);
                    }
                    if (num > (this.maxage + 1))
                    {
                        pop.f0.RemoveRange(this.maxage + 1, num - (this.maxage + 1));
                    }
                    // The proportional age lists pf0 and pm0 are resized only when PropAgeDistrib
                    // is set.
                    if (this.PropAgeDistrib)
                    {
                        num = pop.pf0.Count;
                        for (int num6 = num; num6 <= this.maxage; num6++)
                        {
                            pop.pf0.Add(0.0);
                        }
                        if (num > (this.maxage + 1))
                        {
                            pop.pf0.RemoveRange(this.maxage + 1, num - (this.maxage + 1));
                        }
                    }
                    // The male initial-count lists are resized only for non-hermaphroditic
                    // systems.
                    if (this.mp != MateSystem.Hermaphroditic)
                    {
                        num = pop.m0.Count;
                        for (int num4 = num; num4 <= this.maxage; num4++)
                        {
                            pop.m0.Add(0);
                        }
                        if (num > (this.maxage + 1))
                        {
                            pop.m0.RemoveRange(this.maxage + 1, num - (this.maxage + 1));
                        }
                        if (this.PropAgeDistrib)
                        {
                            num = pop.pm0.Count;
                            for (int num8 = num; num8 <= this.maxage; num8++)
                            {
                                pop.pm0.Add(0.0);
                            }
                            if (num > (this.maxage + 1))
                            {
                                pop.pm0.RemoveRange(this.maxage + 1, num - (this.maxage + 1));
                            }
                        }
                    }
                }
                // With more than one population, the metapopulation is given the same breeding-age
                // limits.
                if (this.nPops > 1)
                {
                    this.metapop.fba = this.fba;
                    this.metapop.mba = this.mba;
                    this.metapop.fmaxba = this.fmaxba;
                    this.metapop.mmaxba = this.mmaxba;
                }
                if (this.mp != MateSystem.Hermaphroditic)
                {
                    this.sexratio = this.translateObject(this.sexratio);
                }
            }
            catch
            {
                if (this.vpj.v10Error == "OK")
                {
                    this.vpj.v10Error = "Error updating Reproductive System";
                }
                return false;
            }
            return this.processScenario();
        }

        /// <summary>
        /// Translates each population's reproduction expressions. It indexes broods from 0 to
        /// maxBroods and, when useFullDistr is set, litsz from 0 to maxLitSize, so it relies on
        /// updateReproductiveSystem having sized those lists. A shorter list throws inside the try
        /// block, and the method then reports "Error updating Reproductive Rates".
        /// </summary>
        public bool updateReproductiveRates()
        {
            this.vpj.v10Error = "OK";
            try
            {
                foreach (Population pop in this.pops)
                {
                    pop.reprofun = this.translateObject(pop.reprofun);
                    pop.reprovarfun = this.translateObject(pop.reprovarfun);
                    for (int i = 0; i <= this.maxBroods; i++)
                    {
                        pop.broods[i] = this.translateObject(pop.broods[i]);
                    }
                    // useFullDistr chooses between the per-size litter list and the mean/SD pair,
                    // and useNormal is set to the opposite choice.
                    if (this.useFullDistr)
                    {
                        this.useNormal = false;
                        for (int j = 0; j <= this.maxLitSize; j++)
                        {
                            pop.litsz[j] = this.translateObject(pop.litsz[j]);
                        }
                    }
                    else
                    {
                        this.useNormal = true;
                        pop.litmeanfun = this.translateObject(pop.litmeanfun);
                        pop.litsdfun = this.translateObject(pop.litsdfun);
                    }
                }
            }
            catch
            {
                if (this.vpj.v10Error == "OK")
                {
                    this.vpj.v10Error = "Error updating Reproductive Rates";
                }
                return false;
            }
            return this.processScenario();
        }

        /// <summary>
        /// Translates the mortality expressions. The female lists are indexed 0 to fba and the male
        /// lists 0 to mba. When mba is -1, as in the hermaphroditic case, the male loop does not
        /// run.
        /// </summary>
        public bool updateMortality()
        {
            this.vpj.v10Error = "OK";
            try
            {
                foreach (Population pop in this.pops)
                {
                    for (int i = 0; i <= this.fba; i++)
                    {
                        pop.dffun[i] = this.translateObject(pop.dffun[i]);
                        pop.dfvarfun[i] = this.translateObject(pop.dfvarfun[i]);
                    }
                    for (int j = 0; j <= this.mba; j++)
                    {
                        pop.dmfun[j] = this.translateObject(pop.dmfun[j]);
                        pop.dmvarfun[j] = this.translateObject(pop.dmvarfun[j]);
                    }
                }
            }
            catch
            {
                if (this.vpj.v10Error == "OK")
                {
                    this.vpj.v10Error = "Error updating Mortality Rates";
                }
                return false;
            }
            return this.processScenario();
        }

        /// <summary>
        /// With no catastrophes, nothing is translated and only processScenario runs.
        /// </summary>
        public bool updateCatastrophes()
        {
            this.vpj.v10Error = "OK";
            if (this.ncats == 0)
            {
                return this.processScenario();
            }
            try
            {
                foreach (Population pop in this.pops)
                {
                    for (int i = 0; i < this.ncats; i++)
                    {
                        // Catastrophes are stored per population, and each one is indexed by the
                        // shared ncats count.
                        catastrophe catastrophe = pop.cats[i];
                        catastrophe.cfreqfunc = this.translateObject(catastrophe.cfreqfunc);
                        catastrophe.lcsfunc = this.translateObject(catastrophe.lcsfunc);
                        catastrophe.dcsfunc = this.translateObject(catastrophe.dcsfunc);
                    }
                }
                // translateObject can record an error in v10Error without throwing, so the message
                // is checked after the loop and the method stops before processScenario.
                if (this.vpj.v10Error != "OK")
                {
                    return false;
                }
            }
            catch
            {
                if (this.vpj.v10Error == "OK")
                {
                    this.vpj.v10Error = "Error updating Catastrophes";
                }
                return false;
            }
            return this.processScenario();
        }

        /// <summary>
        /// Translates each population's polygfun and clonal expressions.
        /// </summary>
        public bool updateMateMonopolization()
        {
            this.vpj.v10Error = "OK";
            try
            {
                for (int i = 0; i < this.nPops; i++)
                {
                    this.pops[i].polygfun = this.translateObject(this.pops[i].polygfun);
                    this.pops[i].clonal = this.translateObject(this.pops[i].clonal);
                }
            }
            catch
            {
                if (this.vpj.v10Error == "OK")
                {
                    this.vpj.v10Error = "Error updating Mate Monopolization";
                }
                return false;
            }
            return this.processScenario();
        }

        /// <summary>
        /// Settles each population's initial size in one of three ways. With SpecifiedAgeDistrib,
        /// N0 becomes the sum of the male and female counts by age. With SAD, pop.det.iSAD is
        /// called. With PropAgeDistrib, pop.distributeAges is called.
        /// </summary>
        public bool updateInitialPopulationSize()
        {
            this.vpj.v10Error = "OK";
            try
            {
                foreach (Population pop in this.pops)
                {
                    if (this.SpecifiedAgeDistrib)
                    {
                        // For example, m0 [0, 3, 2] and f0 [0, 4, 1] give N0 = 10, and N0func is
                        // then translated from that total.
                        pop.N0 = 0;
                        for (int i = 0; i < pop.m0.Count; i++)
                        {
                            pop.N0 += pop.m0[i];
                        }
                        for (int j = 0; j < pop.f0.Count; j++)
                        {
                            pop.N0 += pop.f0[j];
                        }
                        pop.N0func = this.translateObject(pop.N0);
                    }
                    else
                    {
                        if (this.SAD)
                        {
                            // A false result from iSAD or distributeAges returns at once. The
                            // remaining populations are skipped, processScenario is not called,
                            // and no message is set here.
                            if (!pop.det.iSAD(pop.N0func, pop.m0, pop.f0))
                            {
                                return false;
                            }
                        }
                        else if (this.PropAgeDistrib && !pop.distributeAges(pop.N0func))
                        {
                            return false;
                        }
                    }
                }
            }
            catch
            {
                if (this.vpj.v10Error == "OK")
                {
                    this.vpj.v10Error = "Error updating Initial Population Size";
                }
                return false;
            }
            return this.processScenario();
        }

        /// <summary>
        /// No settings are reconciled here, and v10Error is not reset; only processScenario runs.
        /// </summary>
        public bool updateCarryingCapacity()
        {
            return this.processScenario();
        }

        /// <summary>
        /// Normalises the harvest settings. A missing or blank density or criterion expression
        /// becomes the number 1.0; anything else is translated. The age-specific harvest
        /// expressions are translated from age 1 upward, or from age 0 when EnableAge0Harvest is
        /// set.
        /// </summary>
        public bool updateHarvest()
        {
            this.vpj.v10Error = "OK";
            try
            {
                foreach (Population pop in this.pops)
                {
                    int index;
                    if ((pop.hdensfun == null) || (pop.hdensfun.ToString() == ""))
                    {
                        pop.hdensfun = 1.0;
                    }
                    else
                    {
                        pop.hdensfun = this.translateObject(pop.hdensfun);
                    }
                    if ((pop.hcritfun == null) || (pop.hcritfun.ToString() == ""))
                    {
                        pop.hcritfun = 1.0;
                    }
                    else
                    {
                        pop.hcritfun = this.translateObject(pop.hcritfun);
                    }
                    // Unless age-0 harvest is enabled, index 0 of hffun and hmfun is left
                    // untranslated.
                    int num2 = 1;
                    if (this.EnableAge0Harvest)
                    {
                        num2 = 0;
                    }
                    for (index = num2; index < pop.hffun.Count; index++)
                    {
                        pop.hffun[index] = this.translateObject(pop.hffun[index]);
                    }
                    for (index = num2; index < pop.hmfun.Count; index++)
                    {
                        pop.hmfun[index] = this.translateObject(pop.hmfun[index]);
                    }
                }
                // Translocation is switched off when there is only one population.
                if (this.nPops == 1)
                {
                    this.translocateFlag = false;
                }
                // A blank survival value becomes the string "100.0" and then goes through
                // translateObject like any supplied value.
                if ((this.translocateSurv == null) || (this.translocateSurv.ToString() == ""))
                {
                    this.translocateSurv = "100.0";
                }
                this.translocateSurv = this.translateObject(this.translocateSurv);
            }
            catch
            {
                if (this.vpj.v10Error == "OK")
                {
                    this.vpj.v10Error = "Error updating Harvest";
                }
                return false;
            }
            return this.processScenario();
        }

        /// <summary>
        /// Normalises the supplementation and translocation settings. A blank sdensfun,
        /// translocateRelSurv or translocateIf gets a default string ("1", "100.0" or "1") that is
        /// then translated. A blank translocateCriteria becomes null. The age-specific supplement
        /// expressions start at age 1 unless EnableAge0Supplement is set.
        /// </summary>
        public bool updateSupplementation()
        {
            this.vpj.v10Error = "OK";
            try
            {
                foreach (Population pop in this.pops)
                {
                    int index;
                    if ((pop.sdensfun == null) || (pop.sdensfun.ToString() == ""))
                    {
                        pop.sdensfun = "1";
                    }
                    pop.sdensfun = this.translateObject(pop.sdensfun);
                    int num2 = 1;
                    if (this.EnableAge0Supplement)
                    {
                        num2 = 0;
                    }
                    for (index = num2; index < pop.sffun.Count; index++)
                    {
                        pop.sffun[index] = this.translateObject(pop.sffun[index]);
                    }
                    for (index = num2; index < pop.smfun.Count; index++)
                    {
                        pop.smfun[index] = this.translateObject(pop.smfun[index]);
                    }
                }
                if (this.nPops == 1)
                {
                    this.translocateFlag = false;
                }
                if ((this.translocateCriteria == null) || (this.translocateCriteria.ToString() == ""))
                {
                    this.translocateCriteria = null;
                }
                else
                {
                    this.translocateCriteria = this.translateObject(this.translocateCriteria);
                }
                if ((this.translocateRelSurv == null) || (this.translocateRelSurv.ToString() == ""))
                {
                    this.translocateRelSurv = "100.0";
                }
                this.translocateRelSurv = this.translateObject(this.translocateRelSurv);
                if ((this.translocateIf == null) || (this.translocateIf.ToString() == ""))
                {
                    this.translocateIf = "1";
                }
                this.translocateIf = this.translateObject(this.translocateIf);
            }
            catch
            {
                if (this.vpj.v10Error == "OK")
                {
                    this.vpj.v10Error = "Error updating Supplementation";
                }
                return false;
            }
            return this.processScenario();
        }

        /// <summary>
        /// Normalises each population's genetic-management settings. Expressions that are blank or
        /// equal to a neutral value become null or a default string before translation, and the MK
        /// flags and pairflag are derived from the other settings.
        /// </summary>
        public bool updateGeneticManagement()
        {
            this.vpj.v10Error = "OK";
            try
            {
                this.readmtFreqFile = this.readFreqFile;
                foreach (Population pop in this.pops)
                {
                    char[] trimChars;
                    // A GMcriteria of "1" or blank is stored as null instead of being translated.
                    if (((pop.GMcriteria == null) || (pop.GMcriteria.ToString().Trim() == "1")) || (pop.GMcriteria.ToString().Trim() == ""))
                    {
                        pop.GMcriteria = null;
                    }
                    else
                    {
                        pop.GMcriteria = this.translateObject(pop.GMcriteria);
                    }
                    // With MKpair set, MKdynamic becomes the opposite of MKstatic. Otherwise both
                    // are cleared.
                    if (pop.MKpair)
                    {
                        pop.MKdynamic = !pop.MKstatic;
                    }
                    else
                    {
                        pop.MKstatic = pop.MKdynamic = false;
                    }
                    // Trimming both '0' and ' ' makes any zero-valued text match. For example,
                    // "0.00" trims to "." and "000" trims to "", so both become null. "10" trims
                    // to "1" and is translated as given. The trim only changes the test, not the
                    // stored value.
                    trimChars = new char[] { '0', ' ' };
                    if (((pop.maxnmates == null) ||
                        (pop.maxnmates.ToString().Trim(trimChars) == "")) ||
                        (pop.maxnmates.ToString().Trim(trimChars) == "."))
                    {
                        pop.maxnmates = null;
                    }
                    else
                    {
                        pop.maxnmates = this.translateObject(pop.maxnmates);
                    }
                    // A zero or blank setKin is stored as "0" and then translated.
                    if (((pop.setKin == null) || (pop.setKin.ToString().Trim(trimChars) == "")) || (pop.setKin.ToString().Trim(trimChars) == "."))
                    {
                        pop.setKin = "0";
                    }
                    pop.setKin = this.translateObject(pop.setKin);
                    // Only a trimmed result of "" counts as blank here. A value such as "0.0",
                    // which trims to ".", is translated as it stands.
                    if ((pop.avoidinbr == null) || (pop.avoidinbr.ToString().Trim(trimChars) == ""))
                    {
                        pop.avoidinbr = "1";
                    }
                    pop.avoidinbr = this.translateObject(pop.avoidinbr);
                    // A matefunc of "1" or blank clears pairflag and stores null. Any other value
                    // sets pairflag and is translated.
                    if (((pop.matefunc == null) || (pop.matefunc.ToString().Trim() == "1")) || (pop.matefunc.ToString().Trim() == ""))
                    {
                        pop.pairflag = false;
                        pop.matefunc = null;
                    }
                    else
                    {
                        pop.pairflag = true;
                        pop.matefunc = this.translateObject(pop.matefunc);
                    }
                    // A mateSplit of "0" or blank is stored as null.
                    if (((pop.mateSplit == null) || (pop.mateSplit.ToString().Trim() == "0")) || (pop.mateSplit.ToString().Trim() == ""))
                    {
                        pop.mateSplit = null;
                    }
                    else
                    {
                        pop.mateSplit = this.translateObject(pop.mateSplit);
                    }
                }
            }
            catch
            {
                if (this.vpj.v10Error == "OK")
                {
                    this.vpj.v10Error = "Error updating Genetic Management";
                }
                return false;
            }
            return this.processScenario();
        }

        /// <summary>
        /// Clamps var to the range from rmin to rmax. For example, limitRange(120, 0, 100) returns
        /// 100 and limitRange(-5, 0, 100) returns 0. The lower bound is checked first, so it wins
        /// if rmin is greater than rmax.
        /// </summary>
        public double limitRange(double var, double rmin, double rmax)
        {
            if (var < rmin)
            {
                return rmin;
            }
            if (var > rmax)
            {
                return rmax;
            }
            return var;
        }

        /// <summary>
        /// Builds the ExtDef evaluator from ExtDefN when ExtDefFunc is set; otherwise it sets
        /// ExtDef1Sex and clears ExtDefN. When ExtDefN starts with '=', every leading '=' is
        /// removed and the rest becomes the expression. Otherwise ExtDefN is read as an integer, so
        /// "10" becomes "N&lt;10". An empty or non-integer ExtDefN throws, and the method returns
        /// false.
        /// </summary>
        private bool transformExtDef()
        {
            char[] trimChars = new char[] { '=' };
            try
            {
                if (this.ExtDefFunc)
                {
                    this.ExtDef1Sex = false;
                    if (this.ExtDefN[0] == '=')
                    {
                        this.ExtDef = new Evaluator(this.ExtDefN.TrimStart(trimChars));
                    }
                    else
                    {
                        this.ExtDef = new Evaluator("N<" + Convert.ToInt32(this.ExtDefN));
                    }
                }
                else
                {
                    this.ExtDef1Sex = true;
                    this.ExtDefN = "";
                }
            }
            catch
            {
                if (this.vpj.v10Error == "OK")
                {
                    this.vpj.v10Error = "Error transforming Extinction Definition";
                }
                return false;
            }
            return true;
        }

        private bool ReadScenario(int sc, List<string> FileText)
        {
            return this.ReadScenario(sc, null, FileText);
        }

        private bool ReadScenario(int sc, string filename)
        {
            return this.ReadScenario(sc, filename, null);
        }

        /// <summary>
        /// Only a non-null filename leads to ReadXMLScenario. When the read succeeds, a
        /// MetaPopulation is created if there is more than one population, and the step setup then
        /// runs. A failed read whose message is still "OK" gets the generic message "Error reading
        /// Scenario".
        /// </summary>
        private bool ReadScenario(int sc, string filename, List<string> FileText)
        {
            bool v10Script = false;
            if (filename != null)
            {
                v10Script = this.ReadXMLScenario(sc, filename);
            }
            if (v10Script)
            {
                if (this.nPops > 1)
                {
                    this.metapop = new MetaPopulation(this, nPops);
                    this.metapop.nPops = this.nPops;
                }
                // The result of checkUndocOptions replaces the read result and becomes the return
                // value. setSteps still runs either way, and its failure returns false.
                v10Script = this.checkUndocOptions();
                if (!this.setSteps())
                {
                    return false;
                }
            }
            else if (this.vpj.v10Error == "OK")
            {
                this.vpj.v10Error = "Error reading Scenario";
            }
            return v10Script;
        }
    }
}
