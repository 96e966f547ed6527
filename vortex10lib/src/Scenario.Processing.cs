/*
 * Turns a scenario's raw settings into a ready-to-run state: processScenario loads an optional R
 * file, counts loci, rewrites each population's expression strings with translateObject and checks
 * that the functions have what they need. It then builds the default-value tables through
 * processDefaultVars, evaluates and clamps the two correlation values, and copies scenario-wide
 * values into each population before computing that population's starting size and age
 * distribution. Failures come back as false, with the reason left in vpj.v10Error. A message
 * already stored there is never overwritten by the generic message in the catch blocks.
 */
using System;
using System.IO;
using System.Windows.Forms;
using EvaluatorLibrary;

namespace vortex10lib
{
    public partial class Scenario
    {
        /// <summary>
        /// Builds five default tables from the parallel lists defaultVars (names) and defaultVals
        /// (values); entry i of one list pairs with entry i of the other. Each slot starts at -1.0
        /// and keeps it unless a name addresses it. Returns false on any exception. A suffix that
        /// is not a number, such as "ISX" reaching the IS branch, makes Convert.ToInt32 throw, so
        /// one bad name fails the whole table.
        /// </summary>
        bool processDefaultVars()
        {
            try
            {
                // The first 26 slots are single letters A..Z, followed by one slot per category,
                // so CAT1 lands at 26 and CAT<ncats> at ncats+25, the last index.
                varsDefault = new double[26 + ncats];
                // Layout: 16 fixed slots, then nPops NN slots, 7 slots per individual state, 2 per
                // locus, and 2 trailing slots. With nPops=2, istates=3, nnloci=1 the length is
                // 16+2+21+2+2=43.
                specvarsDefault = new double[16 + nPops + 7 * istates + 2 * nnloci + 2];
                isvarsDefault = new double[istates];
                psvarsDefault = new double[pstates];
                gsvarsDefault = new double[gstates];

                for (int i = 0; i < varsDefault.Length; i++)
                {
                    varsDefault[i] = -1.0;
                }
                for (int i = 0; i < specvarsDefault.Length; i++)
                {
                    specvarsDefault[i] = -1.0;
                }
                for (int i = 0; i < isvarsDefault.Length; i++)
                {
                    isvarsDefault[i] = -1.0;
                }
                for (int i = 0; i < psvarsDefault.Length; i++)
                {
                    psvarsDefault[i] = -1.0;
                }
                for (int i = 0; i < gsvarsDefault.Length; i++)
                {
                    gsvarsDefault[i] = -1.0;
                }

                for (int i = 0; i < defaultVars.Count; i++)
                {
                    // Names are upper-cased and trimmed, but labels below are only upper-cased, so
                    // a label with surrounding spaces never matches.
                    String varname = defaultVars[i].ToUpper().Trim();
                    bool found = false;
                    // State labels are tested before any built-in name. A label match sets every
                    // slot whose label matches and skips the keyword mapping entirely, so a state
                    // labelled "KIN" would hide the KIN alias.
                    for (int j = 0; j < istates; j++)
                    {
                        if (varname == isfuncs[j].Label.ToUpper())
                        {
                            isvarsDefault[j] = defaultVals[i];
                            found = true;
                        }
                    }
                    for (int j = 0; j < pstates; j++)
                    {
                        // Population-state labels come only from the first population, so the
                        // table assumes every population shares pops[0]'s labels.
                        if (varname == pops[0].psfuncs[j].Label.ToUpper())
                        {
                            psvarsDefault[j] = defaultVals[i];
                            found = true;
                        }
                    }
                    for (int j = 0; j < gstates; j++)
                    {
                        if (varname == gsfuncs[j].Label.ToUpper())
                        {
                            gsvarsDefault[j] = defaultVals[i];
                            found = true;
                        }
                    }
                    // Aliases are rewritten to single letters before the length test, so TARGET
                    // and PP both end up in slot T, INDEX and LOCUS both in C, and KIN and MALLELE
                    // both in E.
                    if (!found)
                    {
                        if (varname == "TARGET")
                        {
                            varname = "T";
                        }
                        if (varname == "PP")
                        {
                            varname = "T";
                        }
                        if (varname == "MATE")
                        {
                            varname = "Q";
                        }
                        if (varname == "NMATES")
                        {
                            varname = "L";
                        }
                        if (varname == "PAIRTENURE")
                        {
                            varname = "L";
                        }
                        if (varname == "ID")
                        {
                            varname = "O";
                        }
                        if (varname == "INDEX")
                        {
                            varname = "C";
                        }
                        if (varname == "MK")
                        {
                            varname = "H";
                        }
                        if (varname == "KIN")
                        {
                            varname = "E";
                        }
                        if (varname == "LOCUS")
                        {
                            varname = "C";
                        }
                        if (varname == "MALLELE")
                        {
                            varname = "E";
                        }
                        if (varname.Length == 1)
                        {
                            // Maps 'A'..'Z' to 0..25. The range test drops one-character names
                            // that are not letters, such as "1", which give j outside 0..25.
                            int j = varname[0] - 'A';
                            if ((j >= 0) && (j < 26))
                            {
                                varsDefault[j] = defaultVals[i];
                            }
                        }
                        else if (varname.StartsWith("CAT") || varname.StartsWith("VAR"))
                        {
                            // The numeric suffix is 1-based: VAR3 writes slot 3+25=28.
                            int j = Convert.ToInt32(varname.Substring(3));
                            if ((j > 0) && (j <= ncats))
                            {
                                varsDefault[j + 25] = defaultVals[i];
                            }
                        }
                        else if (varname == "EXTINCT")
                        {
                            // Exact names are tested before the prefix rules further down. "SIRE"
                            // and "DAM" alone land in slots 3 and 2, while "SIRE2" or "DAM2" fall
                            // through to the per-state SIRE/DAM prefix rules. Slot 0 is not
                            // written by any name.
                            specvarsDefault[1] = defaultVals[i];
                        }
                        else if (varname == "SIRE")
                        {
                            specvarsDefault[3] = defaultVals[i];
                        }
                        else if (varname == "DAM")
                        {
                            specvarsDefault[2] = defaultVals[i];
                        }
                        else if (varname == "PARITY")
                        {
                            specvarsDefault[4] = defaultVals[i];
                        }
                        else if (varname == "BROOD")
                        {
                            specvarsDefault[5] = defaultVals[i];
                        }
                        else if (varname == "PAIRS")
                        {
                            specvarsDefault[6] = defaultVals[i];
                        }
                        else if (varname == "BROODS")
                        {
                            specvarsDefault[7] = defaultVals[i];
                        }
                        else if ((varname == "PROGENY") || (varname == "EPROGENY"))
                        {
                            specvarsDefault[8] = defaultVals[i];
                        }
                        else if (varname == "BREEDRECS")
                        {
                            specvarsDefault[9] = defaultVals[i];
                        }
                        else if (varname == "EMIGRANTS")
                        {
                            specvarsDefault[10] = defaultVals[i];
                        }
                        else if (varname == "IMMIGRANTS")
                        {
                            specvarsDefault[11] = defaultVals[i];
                        }
                        else if (varname == "HARVESTS")
                        {
                            specvarsDefault[12] = defaultVals[i];
                        }
                        else if (varname == "SUPPLEMENTS")
                        {
                            specvarsDefault[13] = defaultVals[i];
                        }
                        else if (varname == "TRUNCATED")
                        {
                            specvarsDefault[14] = defaultVals[i];
                        }
                        else if (varname == "CENSUS")
                        {
                            specvarsDefault[15] = defaultVals[i];
                        }

                        else if (varname.StartsWith("NN"))
                        {
                            int j = Convert.ToInt32(varname.Substring(2));
                            if ((j > 0) && (j <= nPops))
                            {
                                // NN1..NN<nPops> fill slots 16 to 15+nPops, just after the 16
                                // fixed slots.
                                specvarsDefault[j + 15] = defaultVals[i];
                            }
                        }
                        else if (varname.StartsWith("ITOT"))
                        {
                            int j = Convert.ToInt32(varname.Substring(4));
                            if ((j > 0) && (j <= istates))
                            {
                                // Each individual state j owns seven consecutive slots starting at
                                // 7j+nPops+9: ITOT, IMEAN, IMAX, IMIN, SIRE, DAM, OIS. With
                                // nPops=2, state 1 uses 18..24 and state 3 uses 32..38, ending
                                // right before the locus block.
                                specvarsDefault[j * 7 + nPops + 9] = defaultVals[i];
                            }
                        }
                        else if (varname.StartsWith("IMEAN"))
                        {
                            int j = Convert.ToInt32(varname.Substring(5));
                            if ((j > 0) && (j <= istates))
                            {
                                specvarsDefault[j * 7 + nPops + 10] = defaultVals[i];
                            }
                        }
                        else if (varname.StartsWith("IMAX"))
                        {
                            int j = Convert.ToInt32(varname.Substring(4));
                            if ((j > 0) && (j <= istates))
                            {
                                specvarsDefault[j * 7 + nPops + 11] = defaultVals[i];
                            }
                        }
                        else if (varname.StartsWith("IMIN"))
                        {
                            int j = Convert.ToInt32(varname.Substring(4));
                            if ((j > 0) && (j <= istates))
                            {
                                specvarsDefault[j * 7 + nPops + 12] = defaultVals[i];
                            }
                        }
                        else if (varname.StartsWith("SIRE"))
                        {
                            int j = Convert.ToInt32(varname.Substring(4));
                            if ((j > 0) && (j <= istates))
                            {
                                specvarsDefault[j * 7 + nPops + 13] = defaultVals[i];
                            }
                        }
                        else if (varname.StartsWith("DAM"))
                        {
                            int j = Convert.ToInt32(varname.Substring(3));
                            if ((j > 0) && (j <= istates))
                            {
                                specvarsDefault[j * 7 + nPops + 14] = defaultVals[i];
                            }
                        }
                        else if (varname.StartsWith("OIS"))
                        {
                            int j = Convert.ToInt32(varname.Substring(3));
                            if ((j > 0) && (j <= istates))
                            {
                                specvarsDefault[j * 7 + nPops + 15] = defaultVals[i];
                            }
                        }
                        else if (varname.StartsWith("VV"))
                        {
                            int j = Convert.ToInt32(varname.Substring(2));
                            if ((j > 0) && (j <= nnloci))
                            {
                                // Each locus j uses two slots after the state block, VV first and
                                // ZZ second. With nPops=2, istates=3, VV1 is 2+2+14+21=39 and ZZ1
                                // is 40.
                                specvarsDefault[j * 2 + nPops + 14 + istates * 7] = defaultVals[i];
                            }
                        }
                        else if (varname.StartsWith("ZZ"))
                        {
                            int j = Convert.ToInt32(varname.Substring(2));
                            if ((j > 0) && (j <= nnloci))
                            {
                                specvarsDefault[j * 2 + nPops + 15 + istates * 7] = defaultVals[i];
                            }
                        }
                        else if (varname == "MT")
                        {
                            // MT and KNOWN take the last two slots. In the example, MT is
                            // 2+2+16+21=41 and KNOWN is 42, the final index of a length-43 array.
                            specvarsDefault[nnloci * 2 + nPops + 16 + istates * 7] = defaultVals[i];
                        }
                        else if (varname == "KNOWN")
                        {
                            specvarsDefault[nnloci * 2 + nPops + 17 + istates * 7] = defaultVals[i];
                        }
                        else if (varname.StartsWith("IS"))
                        {
                            // Positional form of a state reference: IS1 addresses the same slot as
                            // the first state's label. These prefix tests run after IMEAN, IMAX,
                            // IMIN and IMMIGRANTS were already handled, so those names never reach
                            // here.
                            int j = Convert.ToInt32(varname.Substring(2));
                            if ((j > 0) && (j <= istates))
                            {
                                isvarsDefault[j - 1] = defaultVals[i];
                            }
                        }
                        else if (varname.StartsWith("PS"))
                        {
                            int j = Convert.ToInt32(varname.Substring(2));
                            if ((j > 0) && (j <= pstates))
                            {
                                psvarsDefault[j - 1] = defaultVals[i];
                            }
                        }
                        else if (varname.StartsWith("GS"))
                        {
                            int j = Convert.ToInt32(varname.Substring(2));
                            if ((j > 0) && (j <= gstates))
                            {
                                gsvarsDefault[j - 1] = defaultVals[i];
                            }
                        }
                    }
                }
            }
            catch
            {
                // The generic message is used only when no earlier step recorded a more specific
                // one.
                if (vpj.v10Error == "OK")
                {
                    vpj.v10Error = "Error processing default vars";
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ordered pipeline: the R macro, loci, expression translation, checkFuncNeeds and default
        /// tables must all succeed before any expression is evaluated. The per-population loop then
        /// depends on the clamped correlations and on OIDvar being set. Returns true only if every
        /// step succeeds and vpj.v10Error is still "OK" at the end.
        /// </summary>
        public bool processScenario()
        {
            try
            {
                // A null or blank Rfile skips R loading. Otherwise the path is tried as given
                // first, then relative to vpj.vpath. Rfile is overwritten with the joined path
                // even when that second lookup also fails.
                if (Rfile != null)
                {
                    if (Rfile.Trim() != "")
                    {
                        if (File.Exists(Rfile) == false)
                        {
                            Rfile = vpj.vpath + "/" + Rfile;
                            if (File.Exists(Rfile) == false)
                            {
                                vpj.v10Error = "Unable to find R initialization file";
                                return false;
                            }
                        }
                        EvaluatorLibrary.R.Rmacro(Rfile);
                    }
                }

                // iflag is recomputed on every call, so it reflects only the current values of the
                // two flags.
                iflag = false;
                if ((mkdistflag == true) || (mkGDflag == true))
                {
                    iflag = true;
                }

                String test;
                if (popbase == false)
                {
                    // A negative count from setLoci means failure and aborts the run. MutationLoci
                    // is capped at nloci+1: with 4 loci, a request for 9 becomes 5.
                    nloci = setLoci();
                    if (nloci < 0)
                    {
                        return false;
                    }
                    if (MutationLoci > nloci + 1)
                    {
                        MutationLoci = nloci + 1;
                    }
                }
                else
                {
                    nloci = 0;
                }

                // fill in ops of scenario
                foreach (Population pop in pops)
                {
                    test = pop.Kbase;
                    if (pop.KChange == true)
                    {
                        // Builds the carrying-capacity expression Kbase*(1+MIN((Y-1);dKY)*dK/100),
                        // stripping leading and trailing '=' from each part. For Kbase "=100", dKY
                        // "=10", dK "=5" the result is "=(100)*(1+(MIN((Y-1);10)*(5)/100))". At
                        // Y=21 that is 100*(1+10*5/100)=150, and the value stays flat after the
                        // dKY cap is reached.
                        test = "=(" + pop.Kbase.Trim('=') + ")*(1+(MIN((Y-1);" + pop.dKY.Trim('=') + ")*(" + pop.dK.Trim('=') + ")/100))";
                    }
                    // The translated forms replace the stored strings, so later evaluation via
                    // GetObjVal works on the translated objects.
                    pop.kfun = translateObject(test);
                    pop.N0func = translateObject(pop.N0func);

                    pop.kvarfun = translateObject(pop.kvarfun);
                }

                KNfunc = translateObject(KNfunc);
                KAllow = translateObject(KAllow);

                // Function requirements are checked only after all scenario-level expressions
                // above are translated.
                if (checkFuncNeeds() == false)
                {
                    return false;
                }

                // Default tables are built before fill0SCvars and resetDefaultVars run. The
                // correlation expressions below are evaluated after both calls.
                if (processDefaultVars() == false)
                {
                    return false;
                }

                fill0SCvars();
                resetDefaultVars();
                evpopcorr = GetObjVal(evpopcorrfunc);
                EVldcorr = GetObjVal(EVldcorrfunc);
                // Both correlations are clamped into [-1, 1]: for example 1.3 becomes 1.0 and -2
                // becomes -1.0.
                if (evpopcorr < -1.0)
                {
                    evpopcorr = -1.0;
                }
                if (evpopcorr > 1.0)
                {
                    evpopcorr = 1.0;
                }
                if (EVldcorr < -1.0)
                {
                    EVldcorr = -1.0;
                }
                if (EVldcorr > 1.0)
                {
                    EVldcorr = 1.0;
                }

                // Only the upper bound is checked. A value above the number of individual states
                // shows a message box and sets the option to 0, and processing continues rather
                // than failing.
                if (matetriesIS > istates)
                {
                    MessageBox.Show("ISvar for MateTries is not valid. The option will be turned off.");
                    matetriesIS = 0;
                }

                for (int i = 0; i < istates; i++)
                {
                    // If several labels equal "OID", the last one wins. If none match, OIDvar
                    // keeps its previous value.
                    if (isfuncs[i].Label.ToUpper() == "OID")
                    {
                        OIDvar = i;
                    }
                }

                foreach (Population pop in pops)
                {
                    // Scenario-wide values are pushed into each population before fill0PopVars, so
                    // the population's setup sees the current settings.
                    pop.fba = fba;
                    pop.mba = mba;
                    pop.fmaxba = fmaxba;
                    pop.mmaxba = mmaxba;
                    pop.evpopcorr = evpopcorr;
                    pop.evldcorr = EVldcorr;

                    if (pop.fill0PopVars() == false)
                    {
                        return false;
                    }

                    // The initial-size expression result is truncated toward zero by the int cast:
                    // 12.9 becomes 12.
                    pop.N0 = (int)GetObjVal(pop.N0func);
                    pop.k1 = GetObjVal(pop.kfun);
                    if (nPops > 1)
                    {
                        // metak is only added to here, never reset. The per-population capacities
                        // are summed only when there is more than one population.
                        metapop.metak += pop.k1;
                    }

                    // The test uses exact runtime type, so a subclass of Evaluator gives false. A
                    // null setKin throws at GetType, which the catch block turns into a failure.
                    pop.setKinFunc = (pop.setKin.GetType() == typeof(EvaluatorLibrary.Evaluator));

                    // A new Determin is created for each population on every run, after N0 and k1
                    // are known.
                    pop.det = new Determin(pop);

                    // Three ways to seed ages. SAD uses iSAD when N0 is positive, or sets both sex
                    // lists to maxage+1 zeros when it is not. Without SAD or a specified
                    // distribution, distributeAges spreads N0. With a specified distribution, N0
                    // is recomputed from the lists.
                    if (SAD == true)
                    {
                        if (pop.N0 > 0)
                        {
                            pop.det.iSAD(pop.N0, pop.m0, pop.f0);
                        }
                        else
                        {
                            pop.m0.Clear();
                            pop.f0.Clear();
                            for (int j = 0; j <= maxage; j++)
                            {
                                pop.m0.Add(0);
                            }
                            for (int j = 0; j <= maxage; j++)
                            {
                                pop.f0.Add(0);
                            }
                        }
                    }
                    else if (SpecifiedAgeDistrib == false)
                    {
                        if (!pop.distributeAges(pop.N0))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // A specified age distribution overrides the N0 expression evaluated
                        // above: N0 becomes the total of both lists, so m0 {3,2} and f0 {4,1} give
                        // 10.
                        pop.N0 = 0;
                        for (int j = 0; j < pop.m0.Count; j++)
                        {
                            pop.N0 += pop.m0[j];
                        }
                        for (int j = 0; j < pop.f0.Count; j++)
                        {
                            pop.N0 += pop.f0[j];
                        }
                    }
                }


                // Catches errors that a callee recorded in vpj.v10Error without returning false
                // itself.
                if (vpj.v10Error != "OK")
                {
                    return false;
                }
            }
            catch
            {
                if (vpj.v10Error == "OK")
                {
                    // Names the scenario in the message so a failing scenario can be identified
                    // among several. The message is set only if no step reported a cause first.
                    vpj.v10Error = "Error when processing Scenario input for " + name;
                }
                return false;
            }

            return true;
        }
    }
}
