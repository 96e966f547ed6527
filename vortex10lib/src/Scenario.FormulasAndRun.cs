/*
 * Scans formula text for tokens that switch on scenario features, turns raw user entries into
 * doubles, Evaluators or macros, evaluates them, and drives a whole scenario run. translateObject
 * and translateThing normalise entries, and GetObjVal evaluates what they produce against the
 * scenario's shared variable arrays, which calcMaxK writes before evaluating. runScenario checks
 * names, caps options, writes inputs, sets up the run, loops runIter over the iterations and
 * reports, putting back the ST and studbook settings it changes. readDatFile rebuilds per-census
 * tallies from a semicolon-separated results file for the first iter0 iterations. Errors travel
 * through vpj.v10Error, where "OK" means nothing has failed yet.
 */
using System;
using System.IO;
using C1.Win.C1Chart3D;
using C1.Win.C1Chart;
using MMMCore;
using System.Collections.Generic;
using EvaluatorLibrary;

namespace vortex10lib
{
    public partial class Scenario
    {
        #region IFlagCheck
        /// <summary>
        /// Scans one function's text for tokens and switches on the matching scenario flags. Every
        /// flag here is only ever set, never cleared, so calling it for each function in turn
        /// builds up what the whole scenario uses. It returns iflag in all cases but one: false
        /// when ILIST meets an earlier ISHIST or ISLIST in a function that is not a population one
        /// (popFun false). With inMacro set, evaluator initialisation and the trial check are
        /// skipped.
        /// </summary>
        public bool iflagcheck(Evaluator ifunc, bool popFun, bool inMacro)
        {

            // A missing function adds no tokens, so the current iflag comes back unchanged.
            if (ifunc == null)
                return iflag;
            
            if (!mkflag)
            {
                // H or MK turns on both mkflag and iflag, except when the text also holds PY, in
                // which case this step sets neither.
                if (ifunc.contains("H") || ifunc.contains("MK"))
                {
                    if (!ifunc.ToString().Contains("PY"))
                    {
                        mkflag = true;
                        iflag = true;
                    }
                }
            }
            if (!mkpflag)
            {
                // Looks for MK followed by a number, starting from MK1 when a is 0; the first
                // match sets mkpflag and iflag and ends the search.
                for (int a = 0; a <= (nPops); a++)
                {
                    if (ifunc.ToString().Contains("MK" + (a + 1).ToString()))
                    {
                        mkpflag = true;
                        iflag = true;
                        break;
                    }
                }
            }
            if (!mkpflag)
            {
                // MKMETA counts like a numbered MK token and sets the same two flags.
                if (ifunc.ToString().Contains("MKMETA"))
                {
                    mkpflag = true;
                    iflag = true;
                }
            }
            if (!gdistflag)
            {
                if (ifunc.ToString().Contains("GDIST"))
                {
                    gdistflag = true;
                    genflag = true;
                }
            }
            if (!genflag)
            {
                if (ifunc.contains("G") || ifunc.contains("I"))
                    genflag = true;
            }
            if (!kinflag)
            {
                if (ifunc.ToString().Contains("KIN"))
                {
                    kinflag = true;
                    iflag = true;
                }
            }
            if (!iflag)
            {
                if (ifunc.contains("I"))
                    iflag = true;
            }
            if (!isflag)
            {
                // Each of these names a summary over individual states, and any one of them sets
                // isflag.
                if (ifunc.FuncStr.Contains("ITOT") || ifunc.FuncStr.Contains("ISUM") || ifunc.FuncStr.Contains("IMEAN") || ifunc.FuncStr.Contains("IMAX") || ifunc.FuncStr.Contains("IMIN"))
                    isflag = true;
            }
            if (!ghistflag)
            {
                if (ifunc.FuncStr.Contains("GSHIST") || ifunc.FuncStr.Contains("GSLIST"))
                    ghistflag = true;
            }
            if (!phistflag)
            {
                if (ifunc.FuncStr.Contains("PSHIST") || ifunc.FuncStr.Contains("PSLIST"))
                    phistflag = true;
            }
            if (!plistflag)
            {
                if (ifunc.FuncStr.Contains("PPS") || ifunc.FuncStr.Contains("PLIST"))
                    plistflag = true;
            }
            if (!ihistflag)
            {
                if (ifunc.FuncStr.Contains("ISHIST") || ifunc.FuncStr.Contains("ISLIST"))
                    ihistflag = true;
            }
            if (!ilistflag)
            {
                // ihistflag is tested just above, so a single function holding both ISHIST and
                // ILIST already meets the conflict here when popFun is false.
                if (ifunc.FuncStr.Contains("ILIST"))
                {
                    ilistflag = true;
                    if (!popFun && ihistflag)
                    {
                        // The message is written only when no error is recorded yet, so the first
                        // error reported is the one kept.
                        if(vpj.v10Error=="OK")
                        vpj.v10Error = "Both ISHIST (or ISLIST) and ILIST are being used in this scenario. ILIST therefore cannot be used within a function assigned to an Individual state or input variable, but can only be used within a Population state or variable.";
                        return false;
                    }
                }
            }

            // A failed initEvaluator ends the scan but still returns iflag rather than false.
            if (!inMacro)
            if (!initEvaluator(ifunc, popFun, inMacro))
                return iflag;

            // Functions containing REVAL, and any inside a macro, are not test-evaluated; a failed
            // check overwrites v10Error even if it held an earlier message, and still returns
            // iflag.
            if (!ifunc.FuncStr.Contains("REVAL"))
            if (!inMacro)
            if (!ifunc.checkEval())
            {
                vpj.v10Error =  "Function failed check: "+ifunc.ToString();
                return iflag;
            }

            return iflag;
        }
        /// <summary>
        /// Dispatches on the stored value's kind: null, empty text and plain doubles carry no
        /// tokens, so iflag is returned as is; a vMacro returns the result of its own initMacro;
        /// anything else must be an Evaluator or the cast throws.
        /// </summary>
        private bool iflagcheck(Object ifunc)
        {
            if (ifunc == null || ifunc.ToString() == "") return iflag;
            if (ifunc.GetType() == typeof(double)) return iflag;
            if (ifunc.GetType() == typeof(vMacro)) return ((vMacro)ifunc).initMacro();

            return iflagcheck((Evaluator)ifunc);
        }

        /// <summary>
        /// Builds a density-dependent formula string from four parts, trimming '=' from both ends
        /// of each so they nest in one expression. For P0 "=50", PK "20", Allee "0" and slope "2"
        /// the result is "=(50-((50-20)*((N/K)^2)))*(N/(0+N))": at N equal to K the bracket reduces
        /// to PK, and the whole is scaled by N/(Allee+N).
        /// </summary>
        private string makeDDfunc(object P0, object PK, object Allee, object slope)
        {
            return "=(" + 
                P0.ToString().Trim(new char[] {'='}) + 
                "-((" + P0.ToString().Trim(new char[] { '=' })  + 
                "-" + PK.ToString().Trim(new char[] { '=' }) + ")*((N/K)^" + 
                slope.ToString().Trim(new char[] { '=' }) + 
                ")))*(N/(" +
                Allee.ToString().Trim(new char[] { '=' }) + "+N))";
        }
        #endregion
        /// <summary>
        /// Estimates the largest total population the scenario can hold, used when real-time graphs
        /// are on. For each population it takes the yearly maximum of K plus twice the yearly
        /// maximum of its K variation, raised to N0 if lower, sums these and adds 20%. Example: max
        /// K 100 and max variation 10 give 120 for one population; two such populations give 240,
        /// and the result is 288.
        /// </summary>
        int calcMaxK()
        {
            int maxKtot=0;
            int max, tmax, max210;
            foreach (Population p in pops)
            {
                // With excludeLastPop the final population adds nothing; otherwise, when K or its
                // variation is a formula rather than a constant, fillPopVars(true) runs before the
                // formulas are evaluated.
                if (excludeLastPop && p.popIndx == (nPops - 1))
                {
                    continue;
                }
                else if (p.kfun.GetType() != typeof(double) || p.kvarfun.GetType() != typeof(double))
                    p.fillPopVars(true);
                max = 0;
                max210 = 0;
                for (int y = 1; y <= nYears; y++)
                {
                    // vars[24] is set to the year before each evaluation, so year-dependent K
                    // formulas are sampled for every year from 1 to nYears; it is left holding
                    // nYears afterwards.
                    vars[24] = y;
                    // The cast to int truncates, so a K of 99.9 counts as 99.
                    tmax = (int)GetObjVal(p.kfun);
                    if (tmax > max)
                        max = tmax;
                    tmax = (int)GetObjVal(p.kvarfun);
                    if (tmax > max210)
                        max210 = tmax;
                }
                max = max + 2 * max210;
                if (max < p.N0) max = p.N0;
                maxKtot += max;
            }
            // The 20% margin is applied once to the sum and the product truncated, e.g. 241
            // becomes 289.
            maxKtot = (int)(1.20 * maxKtot);
            return maxKtot;
        }
        /// <summary>
        /// Evaluators are copied with copyEvalSmall and macros rebuilt from their macro file, so
        /// the copy does not share those objects; every other value, including boxed numbers and
        /// strings, comes back as the same object.
        /// </summary>
        public object copyObject(object ob)
        {
            if (ob == null)
                return null;
            object newob=null;
            // The match is on exact type, so a subclass of Evaluator or vMacro falls through and
            // is returned as is.
            if (ob.GetType() == typeof(Evaluator))
                newob = ((Evaluator)ob).copyEvalSmall();
            else if (ob.GetType() == typeof(vMacro))
                newob = copyVMacro((vMacro)ob);
            else
                newob = ob;
            return newob;
        }
        /// <summary>
        /// Normalises a user entry into something GetObjVal can evaluate. null, "" and "Empty"
        /// become 0.0 and ints become doubles; Evaluators and vMacros pass through, "=fn" stays as
        /// text, and macro calls become a vMacro. Text starting with '=' becomes an Evaluator,
        /// other text a number when it parses and an Evaluator when it does not. Any other object
        /// type fails the string cast and throws.
        /// </summary>
        public object translateObject(object o)
        {
            if (o== null)
            {
                o = 0.0;
                return o;
            }
            if (o.GetType() == typeof(double))
                return o;
            if (o.GetType() == typeof(int))
            {
                o = Convert.ToDouble(o);
                return (double)o;
            }
            if (o.GetType() == typeof(Evaluator))
                return o;
            if (o.GetType() == typeof(vMacro))
                return o;

            string funcStr = (string)o;
            if (funcStr == "Empty" || funcStr == "")
            {
                o = 0.0;
                return o;
            }
            // "=fn" is returned as a plain string and is not compiled.
            if (funcStr == "=fn")
                return funcStr;
            String stup = funcStr.ToUpper();
            if (stup.StartsWith("=MACRO(") || stup.StartsWith("MACRO(") || stup.StartsWith("=VMACRO(") || stup.StartsWith("VMACRO("))
            {
                // The macro file name is taken from between the first quote and the next one, or
                // between the brackets when unquoted: =MACRO("run.vm") and MACRO(run.vm) both give
                // run.vm, which is then trimmed.
                int ql = funcStr.IndexOf('"');
                if (ql < 0) ql = funcStr.IndexOf('(');
                funcStr = funcStr.Substring(ql + 1);
                ql = funcStr.IndexOf('"');
                if (ql < 0) ql = funcStr.IndexOf(')');
                funcStr = funcStr.Remove(ql);
                o = new vMacro(this, funcStr.Trim());
                return o;
            }

            // funcStr has at least one character here because empty text returned above.
            if (funcStr[0] == '=')
                o = new Evaluator(funcStr);
            else
            {
                // A parse failure falls back to an Evaluator, so text without a leading '=', such
                // as N*2, still becomes a formula object.
                try { o = Convert.ToDouble(funcStr); }
                catch { o = new Evaluator(funcStr); };
            }
            return o;
        }
        /// <summary>
        /// Works like translateObject but keeps formulas as text. An Evaluator comes back as its
        /// string, and text starting with '=' or failing to parse is returned as a string. Numeric
        /// text becomes a double, and null, "" and "Empty" become 0.0. Macro calls are refused:
        /// v10Error is set and 0.0 returned.
        /// </summary>
        public object translateThing(Object o)
        {
            if (o == null)
            {
                o = 0.0;
                return o;
            }
            if (o.GetType() == typeof(double))
                return o;
            if (o.GetType() == typeof(int))
            {
                o = Convert.ToDouble(o);
                return (double)o;
            }
            if (o.GetType() == typeof(Evaluator))
                return o.ToString();

            String funcStr = (string)o;
            String stup = funcStr.ToUpper();
            // The macro test runs before the empty test; both give 0.0, but only a macro records
            // an error.
            if (stup.StartsWith("=MACRO(") || stup.StartsWith("MACRO(") || stup.StartsWith("=VMACRO(") || stup.StartsWith("VMACRO("))
            {
                vpj.v10Error = "Cannot use VMacro (" + funcStr + ") for this variable.";
                return 0.0;
            }
            if (funcStr == "Empty" || funcStr == "")
            {
                o = 0.0;
                return o;
            }
            if (funcStr[0] == '=')
            {
                return funcStr;
            }
            //  to enable entering numbers in string form: funcStr = '65
            else
            {
                // Numeric text such as "65" becomes 65.0; text that does not parse is returned
                // unchanged as a string.
                try
                {
                    o = Convert.ToDouble(funcStr);
                }
                catch { return funcStr; };
            }
            return o;
        }

        /// <summary>
        /// Evaluates any value translateObject produces: doubles directly, Evaluators against the
        /// scenario's shared variable arrays, and vMacros by running them. Any other type, such as
        /// a leftover string, sets v10Error to "Bad object" and yields 0.0; a null throws at
        /// GetType.
        /// </summary>
        public double GetObjVal(Object o)
        {
            if (o.GetType() == typeof(double))
                return (double)o;
            if (o.GetType() == typeof(Evaluator))
                return ((Evaluator)o).doEval(vars, specvars, gsvars, psvars, isvars, ppsvars, gsHvars, psHvars, isHvars);
            if (o.GetType() == typeof(vMacro))
                return ((vMacro)o).RunVMacro();

            vpj.v10Error = "Bad object";
            return 0.0;
        }

        /// <summary>
        /// The new macro is built only from this scenario and the base macro's file name.
        /// </summary>
        public vMacro copyVMacro(vMacro vmBase)
        {
            return new vMacro(this, vmBase.macrofile);
        }
        /// <summary>
        /// Returns 1 when the entry is a formula that initialises and evaluates without throwing,
        /// and -1 when initialisation fails or evaluation throws. Returns 0 when the entry
        /// translates to something other than an Evaluator, such as a number or a macro.
        /// </summary>
        public int testEvaluator(object e)
        {
            e = translateObject(e);
            if (e.GetType() == typeof(Evaluator))
            {
                try
                {
                    Evaluator eval = ((Evaluator)e);
                    if (!initEvaluator(eval, false, false, true))
                        return -1;
                    fill0SCvars();
                    resetDefaultVars();
                    eval.doEval(vars, specvars, gsvars, psvars, isvars, ppsvars);
                }
                catch { return -1; }
                return 1;
            }
                
            return 0;
        }
        /// <summary>
        /// Fails, with a v10Error message, when another scenario in the project has this name (its
        /// own slot, scIndex, is skipped) or when any two populations share a name. Names are
        /// compared exactly, so names differing only in case count as distinct.
        /// </summary>
        bool testScName()
        {
            for (int i = 0; i < vpj.nscenes; i++)
                if (i != scIndex)
                    if (name == vpj.scenarioNames[i])
                    {
                        vpj.v10Error = "Duplicate scenario names";
                        return false;
                    }
            for (int i=0; i < nPops; i++)
                for (int j=i+1; j <nPops; j++)
                    if (pops[i].name == pops[j].name)
                    {
                        vpj.v10Error = "Duplicate population names";
                        return false;
                    }
            return true;
        }


        /// <summary>
        /// The getter returns the form the setter kept: upper case, with leading and trailing
        /// spaces and semicolons removed.
        /// </summary>
        public string undocOptionsString
        {
            get 
            {
                return undocString;
            }

            set
            {
                // Each assignment rebuilds undocOptions and resets keepAwake to true first, so S
                // or SLEEP must be in the current string to take effect. popbase, quietRuns,
                // outHFlag, eprogeny, UMK and clones are only switched on here and keep any
                // earlier true value.
                char[] c = { ' ', ';' };

                undocOptions = new List<string>();
                vpj.keepAwake = true;
                undocString = "";
                if (value.Trim(c) == "")
                    return;
                undocString = value.ToUpper().Trim(c);
                // Spaces and semicolons both separate options, so "PB; EMK0.5" yields PB and
                // EMK0.5; the empty pieces between adjacent separators are skipped.
                string[] options = undocString.Split(c);
                foreach (string s in options)
                {
                    if (s.Trim().Length > 0)
                    {
                        if(s.StartsWith("PB") || s.StartsWith("POP"))
                            popbase = true;
                        if (s.StartsWith("QUIET"))
                            vpj.quietRuns = true;
                        if (s == "S" || s.ToUpper() == "SLEEP")
                            vpj.keepAwake = false;
                        // Any option starting with H, except those starting with HP, switches on
                        // outHFlag.
                        if (s[0] == 'H'  && (!s.StartsWith("HP")))
                            outHFlag = true;
                        if (s.StartsWith("EMK"))
                        {
                            // The number after EMK sets mkwt, e.g. EMK0.5 gives 0.5, while a bare
                            // EMK gives 0.0.
                            if (s.Length > 3)
                                mkwt = Convert.ToDouble(s.Substring(3));
                            else
                                mkwt = 0.0;
                        }
                        if (s.StartsWith("EP"))
                            eprogeny = true;
                        if (s.StartsWith("UNK"))
                            UMK = true;
                        if (s.StartsWith("CLONE"))
                            clones = true;
                        // PS, GS and LINES must be followed by an integer: PS3 sets outPSvars to 3
                        // and LINES20 sets rtLines to 20, while a non-numeric suffix makes the
                        // setter throw.
                        if (s.StartsWith("PS"))
                            outPSvars = Convert.ToInt32(s.Substring(2));
                        if (s.StartsWith("GS"))
                            outGSvars = Convert.ToInt32(s.Substring(2));
                        if (s.StartsWith("LINES"))
                            vpj.rtLines = Convert.ToInt32(s.Substring(5));
                            
                        undocOptions.Add(s.Trim(c));
                    }
                }

            }
        }
        /// <summary>
        /// The project's output and tally options replace the scenario's; then the main-window
        /// options fill it in as copyNewSpecialOptionsToScenario does, and the project's
        /// undocumented options are appended.
        /// </summary>
        public bool copyOldSpecialOptionsToScenario()
        {
            outNFlag = vpj.outNFlag;
            outHFlag = vpj.outHFlag;
            outPSvars = vpj.outPSvars;
            outGSvars = vpj.outGSvars;
            includeExtinctPSTallies = vpj.includeExtinctPSTallies;
            includeExtinctGDTallies = vpj.includeExtinctGDTallies;
            censusRuns = vpj.censusRuns;
            animListFlag = vpj.animListFlag;
            fullAnimList = vpj.fullAnimList;
            delayMort0 = vpj.delayMort0;

            excludeLastPop = vpj.excludeLastPop;
            ISHarvest = vpj.ISHarvest;
            copyNewSpecialOptionsToScenario();
            if (vpj.undocOptions != null)
            {
                foreach (string s in vpj.undocOptions)
                    undocOptions.Add(s);
            }
            return true;
        }

        /// <summary>
        /// The options that the main window sets on the project fill in the scenario where it
        /// leaves them unset: breedPriority only when the project value is non-zero, MKsubset only
        /// when the scenario's is negative, and HoldingPen only when the scenario's is below 1. The
        /// two boolean options can only be switched on from the project.
        /// </summary>
        public bool copyNewSpecialOptionsToScenario()
        {
            if(vpj.breedPriority !=0)
                breedPriority = vpj.breedPriority;
            if(MKsubset<0)
                MKsubset = vpj.MKsubset;
            if(HoldingPen<1)
                HoldingPen = vpj.HoldingPen;
            if (vpj.translocateRandomSequence)
                translocateRandomSequence = vpj.translocateRandomSequence;
            if (vpj.dynamicISupdate)
                dynamicISupdate = vpj.dynamicISupdate;
            return true;
        }

        /// <summary>
        /// Copies the project's settings into the scenario before a run. eprogeny, UMK and mkwt are
        /// replaced outright, while popbase is only switched on, and only when neither ST nor
        /// isSTbase is set. Then the special options and the step list follow.
        /// </summary>
        public bool copySettingsToScenario()
        {
            eprogeny = vpj.eprogeny;
            UMK = vpj.UMK;
            mkwt = vpj.mkwt;
            if (!ST && (!isSTbase) && vpj.popbase)
                popbase = true;
            copyOldSpecialOptionsToScenario();

            // A new list is built, so adding or removing scenario steps later leaves the project's
            // list untouched.
            steps = new List<Step>();
            for (int i = 0; i < vpj.steps.Count; i++)
                steps.Add(vpj.steps[i]);

            setSteps();
            return true;
        }

        /// <summary>
        /// Both shorter overloads pass false for each flag they omit.
        /// </summary>
        public bool runScenario()
        {
            return runScenario(false, false);
            
        }
        public bool runScenario(bool closeGraph)
        {
            return runScenario(closeGraph, false);
        }
        /// <summary>
        /// Runs every iteration of the scenario and writes the report; with runSTbase it runs with
        /// ST switched off. Once the try begins, the finally block puts back ST and, for
        /// population-based runs, useStudbook on every exit. Returns false at the first failed
        /// stage, with the reason in v10Error.
        /// </summary>
        public bool runScenario(bool closeGraph, bool runSTbase)
        {
            if (!testScName()) return false;
            // v10Error is reset only after the name test, so a duplicate-name message survives;
            // later steps mostly write only while it still reads "OK".
            vpj.v10Error = "OK";
            okPausing = 1;
            resumeRun = vpj.resumeRuns;

            isSTbase = runSTbase;
            bool firstST = ST;
            if (runSTbase)
                ST = false;

            checkUndocOptions();
            // The macro set is built only when a vMacro step is in the step list.
            if (steps.Contains(Step.vMacro))
                v10macros = new V10Macros(this, macroFile);
            // Output and option counts are capped at the number of states that exist, e.g.
            // outPSvars 5 with pstates 3 becomes 3.
            if (outPSvars > pstates)
                outPSvars = pstates;
            if (ISHarvest > istates)
                ISHarvest = istates;
            if (outGSvars > gstates)
                outGSvars = gstates;
            if (breedPriority > istates)
                breedPriority = istates;
            if (MKsubset > istates)
                MKsubset = istates;
            bool firstSB = useStudbook;
            
            try
            {

                if (!writeInput())
                    return false;
                if (!detWrite())
                    return false;

                rTEs = new List<List<int>>();

                // The individual-based path needs at least one individual state when dependent
                // offspring are on, while the population-based path turns the studbook off for the
                // run.
                if (!popbase)
                {
                    if(DepKids != 0 && istates < 1)
                    {
                        vpj.v10Error = "Dependent offspring option was set without the necessary IS1 variable.";
                        return false;
                    }
                    if (!setScenario()) return false;
                    if (!startScenario()) return false;
                }
                else
                {
                    useStudbook = false;
                    if (!setScenario()) return false;
                    if (!pb_startScenario()) return false;
                }
                int actualRuns;

                // With real-time graphs, the animal lists and nID are reset and maxK is worked out
                // from the K formulas before the graph is created; otherwise a progress window
                // opens unless runs are quiet.
                if (vpj.rtGraphs)
                {
                    foreach (Population p in pops)
                    {
                        if (p.anims != null)
                            p.anims.Clear();
                    }
                    if (anims != null)
                        anims.Clear();
                    nID = 0;
                    maxK = calcMaxK();

                    rtplot = new RTgraph();
                    rtplot.createRTGraph(this);
                }
                else if (!vpj.quietRuns)
                {
                     running = new Running(name);
                }
                actualRuns = nRuns;
                // Starts at iter0, so a resumed run continues after the iterations already
                // completed. A failed iteration lowers nRuns to i+1, which ends the loop and makes
                // the report cover the iterations up to the failed one. nRuns is restored only on the
                // success path.
                for (int i = iter0; i < nRuns; i++)
                {
                    if (!runIter(i))
                    {
                        if (vpj.v10Error == "OK")
                        vpj.v10Error = "Simulation failed at iteration " + (i + 1).ToString();
                        nRuns = i + 1;
                    }

                    // The progress window is told the 1-based count of iterations done.
                    if (!vpj.quietRuns && !vpj.rtGraphs)
                        running.iterationUpdate(i+1);
                }
                // The report runs even after a failed iteration; only a failing report, close or
                // exception makes the method return false.
                if (!report()) return false;
                if (vpj.rtGraphs)
                    rtplot.rtEnd(closeGraph);
                else if(!vpj.quietRuns)
                    running.runningEnd(this, closeGraph);
                if (!closeFiles()) return false;
                if (popbase) // Need this for now, because in future I will be moving stuff around
                    useStudbook = firstSB;
                if (runSTbase)
                    ST = firstST;
                // nRuns is set back from the copy taken before the loop, undoing any lowering by a
                // failed iteration.
                nRuns = actualRuns;

            }            
            catch {
                // On an exception, "Error in runScenario" is recorded only when no more specific
                // message is there.
                if (runSTbase)
                     ST = firstST;
                if (popbase) // Need this for now, because in future I will be moving stuff around
                     useStudbook = firstSB;
                if(vpj.v10Error=="OK")
                vpj.v10Error = "Error in runScenario";
                return false; }
            finally
            {
                if (runSTbase)
                    ST = firstST;
                if (popbase)
                    useStudbook = firstSB;
            }
          // isSTbase is cleared only when the run gets to the end without returning early.
          isSTbase = false;

            return true;
        }

        
        /// <summary>
        /// Rebuilds each census's tallies from the results file for the first iter0 iterations.
        /// Returns false when iter0 is below 1, or when a section header or census index does not
        /// match. It also returns false when reading or parsing fails in any way, including a file
        /// that ends early.
        /// </summary>
        private bool readDatFile()
        {
            if (iter0 <= 0)
                return false;

            double[] undo = { 0.0, 0.0, 1.0 };
            double iter = (double)iter0;
            int pin;

            try
            {
                // Fourteen fixed header lines precede the first population block, plus one more
                // when global states exist and one more when population states exist.
                using (StreamReader sr = new System.IO.StreamReader(DatFileName))
                {
                    for (int j = 0; j < 14; j++)
                        sr.ReadLine();
                    if (gstates > 0)
                        sr.ReadLine();
                    if (pstates > 0)
                        sr.ReadLine();
                    for (int pix = 0; pix < nPops; pix++)
                    {
                        Population thispop = pops[pix];

                        #region population
                        pin = pix + 1;
                        // Each population block must start with "Population n", n counted from 1,
                        // followed by nYears*nCensus+1 rows indexed from 0.
                        if (!sr.ReadLine().StartsWith("Population " + pin.ToString()))
                        {
                            sr.Close();
                            return false;
                        }

                        for (int q = 0; q <= (nYears * nCensus); q++)
                        {
                            census thisCensus = thispop.yrcensus[q];

                            string[] sl = sr.ReadLine().Split(';');
                            if (q != Convert.ToInt32(sl[0]))
                            {
                                sr.Close();
                                return false;
                            }
                            #region lambda
                            // Columns 6, 8 and 7 go to undoStats as mean, variance and third
                            // argument; row 0 takes iter0 as nlambda instead of undo[0].
                            double mean = Convert.ToDouble(sl[6]);
                            double ser = Convert.ToDouble(sl[7]);
                            double var = Convert.ToDouble(sl[8]);

                            undo = undoStats(mean, var, ser);
                            if (q == 0)
                                thisCensus.nlambda = iter;
                            else
                                thisCensus.nlambda = undo[0];
                            thisCensus.slambda = undo[1];
                            thisCensus.vlambda = undo[2];
                            #endregion
                            #region conventional wisdom
                            // From here each statistic reads a mean column and the variance two
                            // columns on (9/11, 12/14 through 27/29); the column between is not
                            // read.
                            mean = Convert.ToDouble(sl[9]);
                            var = Convert.ToDouble(sl[11]);
                            undo = undoStats(mean, var, thisCensus.en);
                            thisCensus.sn = undo[1];
                            thisCensus.ssn = undo[2];

                            mean = Convert.ToDouble(sl[12]);
                            var = Convert.ToDouble(sl[14]);
                            undo = undoStats(mean, var, iter0);
                            thisCensus.snn = undo[1];
                            thisCensus.ssnn = undo[2];

                            // Genetic tallies use iter0 when extinct iterations are included and
                            // the census's en otherwise.
                            int entmp = iter0;
                            if (!includeExtinctGDTallies)
                                entmp = thisCensus.en;
                            mean = Convert.ToDouble(sl[15]);
                            var = Convert.ToDouble(sl[17]);
                            undo = undoStats(mean, var, entmp);
                            thisCensus.shet = undo[1];
                            thisCensus.sshet = undo[2];

                            // Column 18 is subtracted from 1 before it is turned back into
                            // tallies.
                            mean = 1.0 - Convert.ToDouble(sl[18]);
                            var = Convert.ToDouble(sl[20]);
                            undo = undoStats(mean, var, entmp);
                            thisCensus.shobs = undo[1];
                            thisCensus.sshobs = undo[2];

                            mean = Convert.ToDouble(sl[21]);
                            var = Convert.ToDouble(sl[23]);
                            undo = undoStats(mean, var, entmp);
                            thisCensus.sna = undo[1];
                            thisCensus.ssna = undo[2];

                            mean = Convert.ToDouble(sl[24]);
                            var = Convert.ToDouble(sl[26]);
                            undo = undoStats(mean, var, entmp);
                            thisCensus.snl = undo[1];
                            thisCensus.ssnl = undo[2];
                            #endregion
                            #region extinctions
                            mean = Convert.ToDouble(sl[27]);
                            var = Convert.ToDouble(sl[29]);
                            // Extinction tallies pass ne to undoStats and also store it as ntex.
                            undo = undoStats(mean, var, thisCensus.ne);
                            thisCensus.ntex = thisCensus.ne;
                            thisCensus.stex = undo[1];
                            thisCensus.vtex = undo[2];
                            #endregion
                            #region state variables
                            int entmp2 = iter0;
                            if (!includeExtinctPSTallies)
                                entmp2 = thisCensus.en;

                            // State columns start at 31, three per state, with global states
                            // before population states; with 2 global states the population states
                            // start at column 37. Only each state's first and third columns feed
                            // the tallies.
                            int j = 31;
                            for (int i = 0; i < gstates; i++)
                            {
                                mean = Convert.ToDouble(sl[j++]);
                                ser = Convert.ToDouble(sl[j++]);
                                var = Convert.ToDouble(sl[j++]);
                                // Global states whose label starts with SV always use iter0; the
                                // rest follow includeExtinctPSTallies like the population states.
                                if(!gsfuncs[i].Label.StartsWith("SV"))
                                    undo = undoStats(mean, var, entmp2);
                                else
                                    undo = undoStats(mean, var, iter0);
                                thisCensus.sgvar[i] = undo[1];
                                thisCensus.ssgvar[i] = undo[2];
                            }
                            for (int i = 0; i < pstates; i++)
                            {
                                mean = Convert.ToDouble(sl[j++]);
                                ser = Convert.ToDouble(sl[j++]);
                                var = Convert.ToDouble(sl[j++]);

                                undo = undoStats(mean, var, entmp2);
                                thisCensus.spvar[i] = undo[1];
                                thisCensus.sspvar[i] = undo[2];
                            }
                            #endregion
                            // Writing the row back keeps the update whether census is a struct or
                            // a class.
                            thispop.yrcensus[q] = thisCensus;
                        }
                        #endregion
                    }
                    #region metapopulation
                    // A "Metapopulation" block follows only when there is more than one
                    // population, and it uses the same columns.
                    if (nPops > 1)
                    {
                        if (!sr.ReadLine().StartsWith("Metapopulation"))
                        {
                            sr.Close();
                            return false;
                        }

                        for (int q = 0; q <= (nYears * nCensus); q++)
                        {
                            census thisCensus = metapop.yrcensus[q];

                            string[] sl = sr.ReadLine().Split(';');
                            if (q != Convert.ToInt32(sl[0]))
                            {
                                sr.Close();
                                return false;
                            }
                            #region lambda
                            double mean = Convert.ToDouble(sl[6]);
                            double ser = Convert.ToDouble(sl[7]);
                            double var = Convert.ToDouble(sl[8]);

                            undo = undoStats(mean, var, ser);
                            if (q == 0)
                                thisCensus.nlambda = iter;
                            else
                                thisCensus.nlambda = undo[0];
                            thisCensus.slambda = undo[1];
                            thisCensus.vlambda = undo[2];
                            #endregion
                            #region conventional wisdom
                            mean = Convert.ToDouble(sl[9]);
                            var = Convert.ToDouble(sl[11]);
                            undo = undoStats(mean, var, thisCensus.en);
                            thisCensus.sn = undo[1];
                            thisCensus.ssn = undo[2];

                            mean = Convert.ToDouble(sl[12]);
                            var = Convert.ToDouble(sl[14]);
                            undo = undoStats(mean, var, iter0);
                            thisCensus.snn = undo[1];
                            thisCensus.ssnn = undo[2];

                            int entmp = iter0;
                            if (!includeExtinctGDTallies)
                                entmp = thisCensus.en;
                            mean = Convert.ToDouble(sl[15]);
                            var = Convert.ToDouble(sl[17]);
                            undo = undoStats(mean, var, entmp);
                            thisCensus.shet = undo[1];
                            thisCensus.sshet = undo[2];

                            mean = Convert.ToDouble(sl[18]);
                            var = Convert.ToDouble(sl[20]);
                            undo = undoStats(mean, var, entmp);
                            thisCensus.shobs = undo[1];
                            thisCensus.sshobs = undo[2];

                            mean = Convert.ToDouble(sl[21]);
                            var = Convert.ToDouble(sl[23]);
                            undo = undoStats(mean, var, entmp);
                            thisCensus.sna = undo[1];
                            thisCensus.ssna = undo[2];

                            mean = Convert.ToDouble(sl[24]);
                            var = Convert.ToDouble(sl[26]);
                            undo = undoStats(mean, var, entmp);
                            thisCensus.snl = undo[1];
                            thisCensus.ssnl = undo[2];
                            #endregion
                            #region extinctions
                            mean = Convert.ToDouble(sl[27]);
                            var = Convert.ToDouble(sl[29]);
                            undo = undoStats(mean, var, thisCensus.ne);
                            thisCensus.ntex = thisCensus.ne;
                            thisCensus.stex = undo[1];
                            thisCensus.vtex = undo[2];
                            #endregion
                            #region state variables
                            int entmp2 = iter0;
                            if (!includeExtinctPSTallies)
                                entmp2 = thisCensus.en;

                            int j = 31;
                            for (int i = 0; i < gstates; i++)
                            {
                                mean = Convert.ToDouble(sl[j++]);
                                ser = Convert.ToDouble(sl[j++]);
                                var = Convert.ToDouble(sl[j++]);
                                if (!gsfuncs[i].Label.StartsWith("SV"))
                                    undo = undoStats(mean, var, entmp2);
                                else
                                    undo = undoStats(mean, var, iter0);
                                thisCensus.sgvar[i] = undo[1];
                                thisCensus.ssgvar[i] = undo[2];
                            }
                            for (int i = 0; i < pstates; i++)
                            {
                                mean = Convert.ToDouble(sl[j++]);
                                ser = Convert.ToDouble(sl[j++]);
                                var = Convert.ToDouble(sl[j++]);

                                undo = undoStats(mean, var, entmp2);
                                thisCensus.spvar[i] = undo[1];
                                thisCensus.sspvar[i] = undo[2];
                            }
                            #endregion
                            metapop.yrcensus[q] = thisCensus;
                        }
                    }
                    #endregion
                    sr.Close();
                }
            }
            catch { return false; }

            return true;
        }
    }

}
