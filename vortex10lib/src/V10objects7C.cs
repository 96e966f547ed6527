/*
 * Parses a small line-based macro language into a list of steps and runs them with a simple
 * interpreter over the Scenario's variable arrays. processStep turns each line into one step and
 * links IF/ELSE/END, DO/WHILE and DOWHILE/END pairs by storing jump indices in sReturn. A second
 * pass in makeVMacro then links BREAK and CONTINUE and rejects any step left without a target.
 * initMacro must run next: it builds the special-variable names, prepares and translates each
 * Evaluator step, and decides which variable table each assigned name writes to. RunVMacro then
 * walks the steps with a program counter, evaluating conditions and assignments through GetObjVal.
 * Parse and setup problems are mostly reported by setting scene.vpj.v10Error instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EvaluatorLibrary;
using System.IO;

namespace vortex10lib
{
    //   Macros
    public class vMacro
    {
        /// <summary>
        /// File lookups, error messages and shared variable arrays all go through this Scenario,
        /// and copies made by copyVMacro share the same one.
        /// </summary>
        private Scenario scene;
        /// <summary>
        /// Name the macro was loaded from, kept as given. It stays empty when the macro is built
        /// from strings, and then ToString leaves it out.
        /// </summary>
        public string macrofile = "";
        /// <summary>
        /// Set by the NEW or SHARED header when read from a file. GLOBAL and POPULATION make
        /// evaluators be prepared with a true flag, and POPULATION or INDIVIDUAL let RunVMacro look
        /// up a missing population or individual.
        /// </summary>
        public macroType mType = macroType.GENERIC;
        /// <summary>
        /// The program. For flow steps sReturn is the index to jump to, and for ASSIGN it is the
        /// slot in mVars of the name being assigned.
        /// </summary>
        public List<step> steps = new List<step>();
        /// <summary>
        /// Names assigned by ASSIGN steps, in first-seen order. A repeated name reuses its slot,
        /// but each LIST step appends its own CT entry.
        /// </summary>
        public List<string> mVars = new List<string>();
        /// <summary>
        /// A name's position here is its slot in the stateVars array that RunVMacro builds, whose
        /// leading slots are copied from scene.specvars by position.
        /// </summary>
        public List<string> specialVars = new List<string>();
        /// <summary>
        /// Grown by LIST steps to at least the highest list number used, and copied by copyVMacro.
        /// </summary>
        private List<List<double>> dlists = new List<List<double>>();
        /// <summary>
        /// These five lists run parallel to mVars and are filled by initMacro. For each name at
        /// most one holds an index of 0 or more, naming the table its assignment writes to, and the
        /// others are negative.
        /// </summary>
        private List<int> globalVarIndex = new List<int>();
        private List<int> popVarIndex = new List<int>();
        private List<int> indVarIndex = new List<int>();
        private List<int> specVarIndex = new List<int>();
        private List<int> VarIndex = new List<int>();



        /// <summary>
        /// Leaves the step list empty. copyVMacro uses this and fills the fields itself.
        /// </summary>
        public vMacro(Scenario sc)
        {
            scene = sc;
        }

        /// <summary>
        /// Parses the named file, and mType comes from the file's header line.
        /// </summary>
        public vMacro(Scenario sc, string filename)
        {
            scene = sc;
            makeVMacro(filename);
        }

        /// <summary>
        /// Parses the given lines directly with the given type. At least one line must yield a
        /// step, because makeVMacro reads the last step.
        /// </summary>
        public vMacro(Scenario sc, macroType mt, List<string> stepStrings)
        {
            scene = sc;
            mType = mt;
            makeVMacro(stepStrings);
        }

        private void makeVMacro(string filename)
        {
            StreamReader TF;
            macrofile = filename;
            // A name that fails to open is tried again under the project path vpath.
            try
            {
                TF = new StreamReader(filename);
            }
            catch
            {
                try
                {
                    TF = new StreamReader(scene.vpj.vpath + "/" + filename);
                }
                catch
                {
                    scene.vpj.v10Error = "VMacro File Read Failed: " + filename;
                    return;
                }
            }
            try
            {
                List<string> stepStrings = new List<string>();
                string s = "";

                s = TF.ReadLine();
                // Lines are upper-cased before any test, so keywords and names in the main file
                // are case-insensitive.
                while (s != null)
                {
                    s = s.ToUpper();

                    // Lines starting with *, # or VALS are skipped and never become steps, so GOTO
                    // numbers count step lines only.
                    if (s.StartsWith("*") || s.StartsWith("#") || s.StartsWith("VALS"))
                    {
                        s = TF.ReadLine();
                    }
                    else
                    {
                        // A header sets the type, and a second header met after steps were
                        // collected ends reading, so only the first block is kept. GLOBAL is
                        // tested before POP, and POP before IND. A header with none of them leaves
                        // GENERIC.
                        if (s.StartsWith("NEW") || s.StartsWith("SHARED"))
                        {
                            if (stepStrings.Count > 0) break;
                            mType = macroType.GENERIC;
                            if (s.Contains("GLOBAL")) mType = macroType.GLOBAL;
                            else if (s.Contains("POP")) mType = macroType.POPULATION;
                            else if (s.Contains("IND")) mType = macroType.INDIVIDUAL;
                            s = TF.ReadLine();
                        }
                        else
                        {
                            if (s.Trim() != "") stepStrings.Add(s);
                            s = TF.ReadLine();
                        }
                    }
                }
                TF.Close();
                makeVMacro(stepStrings);
            }
            catch
            {
                // The generic message is written only while the error text is still OK, so an
                // earlier, more specific error is kept.
                TF.Close();
                if (scene.vpj.v10Error == "OK") scene.vpj.v10Error = "Error in makeVMacro";
            }
        }

        /// <summary>
        /// processStep links the block structures as each line arrives. The loop below then links
        /// BREAK and CONTINUE, whose targets depend on loop ends known only after all lines are
        /// parsed.
        /// </summary>
        private void makeVMacro(List<string> stepStrings)
        {
            int i;
            step s;

            for (int ndx = 0; ndx < stepStrings.Count; ndx++)
            {
                if (stepStrings[ndx] != null && stepStrings[ndx].Trim() != "") processStep(stepStrings[ndx]);
            }
            // Falling through the last step thus reaches a RETURN without an expression, and
            // RunVMacro then returns the value of the last assignment it ran, or 0.
            if (steps[steps.Count - 1].sType != StepName.RETURN)
            {
                step newStep = new step();
                newStep.sType = StepName.RETURN;
                newStep.sReturn = steps.Count + 1;
                steps.Add(newStep);
            }
            for (i = 0; i < steps.Count; i++)
            {
                s = steps[i];
                // CONTINUE jumps to the nearest earlier DO or DOWHILE whose loop still encloses
                // it. For DO the target is the index of its WHILE, so the condition is tested
                // again. For DOWHILE it is the DOWHILE itself, which tests its condition again.
                if (s.sType == StepName.CONTINUE)
                {
                    for (int j = i - 1; j >= 0; j--)
                    {
                        if ((steps[j].sType == StepName.DO || steps[j].sType == StepName.DOWHILE) && steps[j].sReturn > i)
                        {
                            s.sReturn = steps[j].sType == StepName.DOWHILE ? j : steps[j].sReturn;
                            // The entry is replaced with the updated step, so the new target is
                            // stored even if step is a value type.
                            steps.RemoveAt(i);
                            steps.Insert(i, s);
                            break;
                        }
                    }
                }
                else if (s.sType == StepName.BREAK)
                {
                    // Same search as for CONTINUE: a loop whose closing step lies before this
                    // BREAK, or that was never closed and still has sReturn -1, is passed over.
                    for (int j = i - 1; j >= 0; j--)
                    {
                        if ((steps[j].sType == StepName.DO || steps[j].sType == StepName.DOWHILE) && steps[j].sReturn > i)
                        {
                            // For DO, BREAK goes one past the loop's sReturn; its WHILE is at
                            // sReturn, so this lands on the step after the WHILE. For DOWHILE,
                            // sReturn is already just past its END.
                            s.sReturn = steps[j].sType == StepName.DOWHILE ? steps[j].sReturn : 1 + steps[j].sReturn;
                            steps.RemoveAt(i);
                            steps.Insert(i, s);
                            break;
                        }
                    }
                }
                // A step still negative here was never linked. That is an unmatched DO, WHILE, IF,
                // DOWHILE, END, ELSE, BREAK or CONTINUE, or a GOTO below 1. Setup stops with an
                // error at the first such step.
                if (steps[i].sReturn < 0)
                {
                    scene.vpj.v10Error = "V10Macro.ImproperMacroFlow";
                    return;
                }
            }
        }

        /// <summary>
        /// Must be called before RunVMacro, which reads the index lists filled here. Returns the
        /// result of the last scene.iflagcheck call, or scene.iflag when no step holds an
        /// Evaluator.
        /// </summary>
        public bool initMacro()
        {
            bool savef;
            savef = scene.iflag;
            // The list is rebuilt in a fixed order: sixteen fixed names, one NN per population,
            // seven per individual state, two for each of 1 to nnloci, then MT and KNOWN. With 2
            // populations, 1 individual state and no loci that gives 16+2+7+0+2 = 27 names.
            specialVars.Clear();
            specialVars.Add("SCENE");
            specialVars.Add("EXTINCT");
            specialVars.Add("DAM");
            specialVars.Add("SIRE");
            specialVars.Add("PARITY");
            specialVars.Add("BROOD");
            specialVars.Add("PAIRS"); // reproducing pairs in a mating
            specialVars.Add("BROODS");
            specialVars.Add("PROGENY");
            specialVars.Add("BREEDRECS");
            specialVars.Add("EMIGRANTS");
            specialVars.Add("IMMIGRANTS");
            specialVars.Add("HARVESTS");
            specialVars.Add("SUPPLEMENTS");
            specialVars.Add("TRUNCATED");
            specialVars.Add("CENSUS");
            for (int ndx = 1; ndx <= scene.nPops; ndx++)
            {
                specialVars.Add("NN" + ndx.ToString());
            }
            for (int ndx = 1; ndx <= scene.istates; ndx++)
            {
                specialVars.Add("ITOT" + ndx.ToString());
                specialVars.Add("IMEAN" + ndx.ToString());
                specialVars.Add("IMAX" + ndx.ToString());
                specialVars.Add("IMIN" + ndx.ToString());
                specialVars.Add("SIRE" + ndx.ToString());
                specialVars.Add("DAM" + ndx.ToString());
                specialVars.Add("OIS" + ndx.ToString());
            }
            for (int ndx = 1; ndx <= scene.nnloci; ndx++)
            {
                specialVars.Add("VV" + ndx.ToString());
                specialVars.Add("ZZ" + ndx.ToString());
            }
            specialVars.Add("MT");
            specialVars.Add("KNOWN");
            // Each Evaluator step is checked and prepared, with the bool argument true for GLOBAL
            // and POPULATION macros. Steps holding a double or another object are skipped.
            foreach (step s1 in steps)
            {
                if ((s1.stepEval != null) && (s1.stepEval.GetType() == typeof(Evaluator)))
                {
                    savef = scene.iflagcheck((Evaluator)s1.stepEval, mType == macroType.GLOBAL || mType == macroType.POPULATION, true);
                    scene.initEvaluator((Evaluator)s1.stepEval, mType == macroType.GLOBAL || mType == macroType.POPULATION, true);
                }
            }
            // Each assigned name is resolved once, in the order internal, global, population,
            // individual, special, and the first match wins. A single character at or after A
            // therefore always becomes an internal variable.
            for (int ndx = 0; ndx < mVars.Count; ndx++)
            {
                globalVarIndex.Add(-1);
                popVarIndex.Add(-1);
                indVarIndex.Add(-1);
                specVarIndex.Add(-1);
                VarIndex.Add(-1);
                string mvar = mVars[ndx];

                VarIndex[ndx] = GetVarIndex(mvar);
                if (VarIndex[ndx] > -1) continue;
                globalVarIndex[ndx] = GetGlobalVarIndex(mvar);
                if (globalVarIndex[ndx] > -1) continue;
                popVarIndex[ndx] = GetPopulationVarIndex(mvar);
                if (popVarIndex[ndx] > -1) continue;
                indVarIndex[ndx] = GetIndividualVarIndex(mvar);
                if (indVarIndex[ndx] > -1) continue;
                specVarIndex[ndx] = GetSpecVarIndex(mvar);
                if (specVarIndex[ndx] > -1) continue;
                // A name found nowhere becomes a new special variable. It is appended to
                // specialVars and registered with every Evaluator step, and the value addSpecial
                // returns for the first one, less one, is stored as its slot. If no step holds an
                // Evaluator, the name stays unresolved and assigning it in RunVMacro throws.
                for (int j = 0; j < steps.Count; j++)
                {
                    step s = steps[j];
                    if ((s.stepEval != null) && (s.stepEval.GetType() == typeof(Evaluator)))
                    {
                        if (specVarIndex[ndx] < 0)
                        {
                            specialVars.Add(mvar);
                            specVarIndex[ndx] = -1 + ((Evaluator)s.stepEval).addSpecial(mvar);
                        }
                        else ((Evaluator)s.stepEval).addSpecial(mvar);
                    }
                }
            }
            // Runs only after all addSpecial calls above, so every added name is registered with
            // each Evaluator before it translates. The first failure stops setup with an error
            // naming that expression.
            foreach (step s1 in steps)
            {
                if ((s1.stepEval != null) && (s1.stepEval.GetType() == typeof(Evaluator)))
                {
                    Evaluator eval = (Evaluator)s1.stepEval;
                    if (!eval.Translate())
                    {
                        scene.vpj.v10Error = "Function failed to translate properly: " + eval.ToString();
                        return savef;
                    }
                    eval.clearSynonymies();
                }
            }
            return savef;
        }

        /// <summary>
        /// Turns one script line into a step and appends it, or for FILE= appends another file's
        /// steps in place. The first token, split on =, space and (, picks the kind. Expression
        /// text is cut at fixed offsets, so a line must begin with its keyword. On a parse failure
        /// it sets v10Error, adds no step and returns false.
        /// </summary>
        public bool processStep(string stepStr)
        {
            char[] delimStr = { '=', ' ', '(' };
            char[] delimStr1 = { '=', ' ' };
            char[] delimStr2 = { '(', ')', '[', ']', '{', '}', ' ' };
            int i;
            step stepA;
            // Lines of the included file go to processStep as they are. They are not upper-cased,
            // comment and header lines are not skipped, and a FILE= line among them includes a
            // further file.
            if (stepStr.StartsWith("FILE=")) //read in script from external file (will nest)
            {
                string nextFile = stepStr.Substring(5);
                StreamReader TF;
                try
                {
                    TF = new StreamReader(nextFile);
                }
                catch
                {
                    try
                    {
                        TF = new StreamReader(scene.vpj.vpath + "/" + nextFile);
                    }
                    catch
                    {
                        scene.vpj.v10Error = "Processing macro step (" + stepStr + ") failed";
                        return false;
                    }
                }
                string s = "";
                while (s != null)
                {
                    s = TF.ReadLine();
                    if (s != null && s != "" && s.Trim() != "") processStep(s);
                }
                TF.Close();
            }
            else
            {
                try
                {
                    step newStep = new step();
                    // -1 marks a step whose target is still unknown. Kinds that never jump set
                    // their own value below.
                    newStep.sReturn = -1;
                    char[] delimStr3 = { '"', ' ', ')' };
                    string[] s = stepStr.Split(delimStr, StringSplitOptions.RemoveEmptyEntries);
                    switch (s[0].ToUpper())
                    {
                        case "EXPORT":
                            newStep.sType = StepName.EXPORT;
                            // The file name is the second token with quotes, spaces and ) trimmed
                            // from both ends, so EXPORT("OUT.TXT") gives OUT.TXT.
                            if (s.Length > 1) newStep.stepEval = s[1].Trim(delimStr3);
                            else newStep.stepEval = null;
                            // A value of 0 keeps the link check in makeVMacro from rejecting the
                            // step. RunVMacro does not read it for EXPORT, IMPORT or PAUSE.
                            newStep.sReturn = 0;
                            break;
                        case "IMPORT":
                            newStep.sType = StepName.IMPORT;
                            if (s.Length > 1) newStep.stepEval = s[1].Trim(delimStr3);
                            else newStep.stepEval = null;
                            newStep.sReturn = 0;
                            break;
                        case "PAUSE":
                            newStep.sType = StepName.PAUSE;
                            newStep.sReturn = 0;
                            break;
                        case "IF":
                            newStep.sType = StepName.IF;
                            // The condition is all text after the keyword, cut at a fixed offset
                            // of two characters. DOWHILE and WHILE below use offsets of seven and
                            // five.
                            newStep.stepEval = scene.translateObject(stepStr.Substring(2).Trim());
                            break;
                        case "DO":
                            newStep.sType = StepName.DO;
                            break;
                        case "DOWHILE":
                            newStep.sType = StepName.DOWHILE;
                            newStep.stepEval = scene.translateObject(stepStr.Substring(7).Trim());
                            break;
                        case "WHILE":
                            newStep.sType = StepName.WHILE;
                            newStep.stepEval = scene.translateObject(stepStr.Substring(5).Trim());
                            // WHILE closes the nearest earlier DO not already closed, and each
                            // WHILE met on the way back cancels one DO. The DO gets the WHILE's
                            // index and the WHILE gets the DO's, so DO at 3 and WHILE at 7 give 7
                            // and 3.
                            int nwhile = 0;
                            for (i = steps.Count - 1; i >= 0; i--)
                            {
                                stepA = steps[i];
                                if (stepA.sType == StepName.WHILE) nwhile++;
                                else if (stepA.sType == StepName.DO)
                                {
                                    if (nwhile == 0)
                                    {
                                        stepA.sReturn = steps.Count;
                                        newStep.sReturn = i;
                                        steps.RemoveAt(i);
                                        steps.Insert(i, stepA);
                                        break;
                                    }
                                    else nwhile--;
                                }
                            }
                            break;
                        case "GOTO":
                            newStep.sType = StepName.GOTO;
                            // The number is 1-based and counts steps, not file lines, so GOTO(4)
                            // jumps to index 3. Brackets and spaces around it are trimmed.
                            newStep.sReturn = -1 + Convert.ToInt32(stepStr.Substring(4).Trim(delimStr2));
                            break;
                        case "ENDIF":
                        case "END":
                        case "ENDWHILE":
                            newStep.sType = StepName.END;
                            // END closes the nearest unmatched DOWHILE or IF. Nested ENDs are
                            // counted, so a DOWHILE or IF that an earlier END closed is skipped.
                            int nif = 0;
                            for (i = steps.Count - 1; i >= 0; i--)
                            {
                                stepA = steps[i];
                                if (stepA.sType == StepName.END) nif++;
                                else if (stepA.sType == StepName.DOWHILE)
                                {
                                    if (nif == 0)
                                    {
                                        newStep.sReturn = i;
                                        // The DOWHILE gets the index just past this END, so a
                                        // false test leaves the loop. The END keeps the DOWHILE's
                                        // index, so the loop tests again. DOWHILE at 2 and END at
                                        // 6 give 7 and 2.
                                        stepA.sReturn = steps.Count + 1;
                                        steps.RemoveAt(i);
                                        steps.Insert(i, stepA);
                                        break;
                                    }
                                    else nif--;
                                }
                                if (stepA.sType == StepName.IF)
                                {
                                    if (nif == 0)
                                    {
                                        // Without ELSE, the IF's false branch goes just past this
                                        // END. With ELSE, the IF's sReturn is one past the ELSE,
                                        // so nn is the ELSE's index: the IF takes the ELSE's old
                                        // target and the ELSE is sent past this END. IF 0, ELSE 2,
                                        // END 4 give IF 3, ELSE 5, END 5.
                                        newStep.sReturn = steps.Count + 1;
                                        if (stepA.sReturn < 0) stepA.sReturn = steps.Count + 1;
                                        else
                                        {
                                            int nn = stepA.sReturn - 1;
                                            step stepB = steps[nn];
                                            stepA.sReturn = stepB.sReturn;
                                            stepB.sReturn = steps.Count + 1;
                                            steps.RemoveAt(nn);
                                            steps.Insert(nn, stepB);
                                        }
                                        steps.RemoveAt(i);
                                        steps.Insert(i, stepA);
                                        break;
                                    }
                                    else nif--;
                                }
                            }
                            break;
                        case "ELSE":
                            newStep.sType = StepName.ELSE;
                            // ELSE attaches to the nearest earlier IF not already closed by an
                            // END. Both targets point just past the ELSE until END rewires them.
                            int nelse = 0;
                            for (i = steps.Count - 1; i >= 0; i--)
                            {
                                stepA = steps[i];
                                if (stepA.sType == StepName.END) nelse++;
                                else if (stepA.sType == StepName.DOWHILE && nelse > 0) nelse--;
                                else if (stepA.sType == StepName.IF)
                                {
                                    if (nelse > 0)
                                    {
                                        nelse--;
                                        continue;
                                    }
                                    newStep.sReturn = steps.Count + 1;
                                    stepA.sReturn = steps.Count + 1;
                                    steps.RemoveAt(i);
                                    steps.Insert(i, stepA);
                                    break;
                                }
                            }
                            break;
                        case "BREAK":
                            newStep.sType = StepName.BREAK;
                            break;
                        case "LOOP":
                        case "CONTINUE":
                            newStep.sType = StepName.CONTINUE;
                            break;
                        case "RETURN":
                        case "QUIT":
                        case "EXIT":
                            newStep.sType = StepName.RETURN;
                            // The value is the text after the keyword, so RETURN(A*2) gives (A*2).
                            // A bare RETURN keeps stepEval null.
                            if (s.Length > 1) newStep.stepEval = scene.translateObject(stepStr.Substring(s[0].Length).Trim());
                            // RunVMacro ends the loop itself for RETURN, so this index only has to
                            // be non-negative for the link check.
                            newStep.sReturn = steps.Count + 1;
                            break;
                        case "LIST":
                            newStep.sType = StepName.ASSIGN;
                            // The list number is the second token with brackets trimmed. The text
                            // after = is wrapped as RETURNLIST(i;expr), so LIST(2)=A+1 becomes
                            // slot CT2 with RETURNLIST(2;A+1).
                            i = Convert.ToInt32(s[1].Trim(delimStr2));
                            //CT can be changed from a single element into a list by
                            //using the LIST function.  The list is numbered beginning with
                            //one, so that L(1,3) is the third entry in the first list.
                            while (i > dlists.Count)
                            {
                                dlists.Add(new List<double>());
                            }
                            newStep.sReturn = mVars.Count;
                            mVars.Add("CT" + i.ToString());
                            int j1 = stepStr.IndexOf('=');
                            string s1 = "RETURNLIST(" + i.ToString() + ";" + stepStr.Substring(j1 + 1).TrimStart(delimStr1) + ")";
                            // Built as an Evaluator directly, not through scene.translateObject
                            // like the other expressions.
                            newStep.stepEval = new Evaluator(s1);
                            break;
                        default:
                            // Any other first token is a variable being assigned. The expression
                            // starts one character after the name, with leading = and spaces
                            // dropped, so A = B+1 and A=B+1 both give B+1.
                            newStep.sType = StepName.ASSIGN;
                            for (i = 0; i < mVars.Count; i++)
                            {
                                if (s[0] == mVars[i])
                                {
                                    newStep.sReturn = i;
                                    break;
                                }
                            }
                            if (i == mVars.Count)
                            {
                                mVars.Add(s[0]);
                                newStep.sReturn = i;
                            }
                            string s2 = stepStr.Substring(1 + s[0].Length).TrimStart(delimStr1);
                            newStep.stepEval = scene.translateObject(s2);
                            break;
                    }
                    steps.Add(newStep);
                }
                catch
                {
                    scene.vpj.v10Error = "Processing macro step (" + stepStr + ") failed";
                    return false;
                }
            }
            return true;
        }

        private int GetVarIndex(string mvar)
        {  //returns var index for macro internal variables - 'A' to 'Y' or CAT(i) or VAR(i)
            //-1 means fail
            int indx = -1;
            try
            {
                // A single character gives its offset from A, so A is 0 and Y is 24. CAT(i) or
                // VAR(i) gives 25 + i, so VAR(3) is 28. A CAT or VAR name whose rest is not an
                // integer falls to the catch and gives -1.
                if (mvar.Length == 1)
                {
                    return (mvar[0] - 'A');
                }
                char[] delim = { '(', ')' };
                if (mvar.StartsWith("CAT") || mvar.StartsWith("VAR"))
                {
                    mvar = mvar.Substring(3).Trim(delim);
                    indx = 25 + Convert.ToInt32(mvar);
                }
            }
            catch { }
            return indx;
        }
        private int GetSpecVarIndex(string mvar)
        {  //returns var index for spec state variables = -1 means fail
            int i;
            // Looks the name up in specialVars, so it gives the right slot only after initMacro
            // has rebuilt that list.
            for (i = 0; i < specialVars.Count; i++)
            {
                if (mvar == specialVars[i]) break;
            }
            if (i == specialVars.Count) i = -1;
            return i;
        }
        private int GetIndividualVarIndex(string mvar)
        {  //returns var index for individual state variables = -1 means fail
            int i;
            for (i = 0; i < scene.istates; i++)
            {
                // Matches either the state's Label or its 1-based generic name, so IS3 is index 2.
                // The population and global lookups below use PS and GS the same way.
                if ((mvar == scene.isfuncs[i].Label) || (mvar == ("IS" + (i + 1).ToString()))) break;
            }
            if (i == scene.istates) i = -1;
            return i;
        }
        private int GetPopulationVarIndex(string mvar)
        {  //returns var index for population state variables = -1 means fail
            int i;
            // Only the labels of pops[0] are checked, so at least one population must exist.
            Population p = scene.pops[0];
            for (i = 0; i < scene.pstates; i++)
            {
                if ((mvar == p.psfuncs[i].Label) || (mvar == ("PS" + (i + 1).ToString()))) break;
            }
            if (i == scene.pstates) i = -1;
            return i;
        }
        private int GetGlobalVarIndex(string mvar)
        {  //returns var index for global state variables = -1 means fail
            int i;
            for (i = 0; i < scene.gstates; i++)
            {
                if ((mvar == scene.gsfuncs[i].Label) || (mvar == ("GS" + (i + 1).ToString()))) break;
            }
            if (i == scene.gstates) i = -1;
            return i;
        }

        /// <summary>
        /// Steps are copied through scene.copyObject, the lists element by element and the resolved
        /// index lists as they are. The copy therefore carries the same variable resolution without
        /// parsing again, and it shares the same Scenario.
        /// </summary>
        public vMacro copyVMacro()
        {
            vMacro vCopy = new vMacro(scene);
            foreach (step s in steps)
            {
                step sCopy = new step();
                sCopy.sReturn = s.sReturn;
                sCopy.sType = s.sType;
                sCopy.stepEval = scene.copyObject(s.stepEval);
                vCopy.steps.Add(sCopy);
            }
            if (dlists != null)
            {
                for (int ndx = 0; ndx < dlists.Count; ndx++)
                {
                    List<double> l = new List<double>();
                    if (dlists[ndx] != null)
                    {
                        for (int ndy = 0; ndy < dlists[ndx].Count; ndy++)
                        {
                            l.Add(dlists[ndx][ndy]);
                        }
                    }
                    vCopy.dlists.Add(l);
                }
            }
            vCopy.macrofile = macrofile;
            vCopy.mType = mType;
            foreach (string s in mVars)
            {
                vCopy.mVars.Add(s);
            }
            foreach (string s in specialVars)
            {
                vCopy.specialVars.Add(s);
            }
            foreach (int i in globalVarIndex)
            {
                vCopy.globalVarIndex.Add(i);
            }
            foreach (int i in popVarIndex)
            {
                vCopy.popVarIndex.Add(i);
            }
            foreach (int i in indVarIndex)
            {
                vCopy.indVarIndex.Add(i);
            }
            foreach (int i in VarIndex)
            {
                vCopy.VarIndex.Add(i);
            }
            foreach (int i in specVarIndex)
            {
                vCopy.specVarIndex.Add(i);
            }
            return vCopy;
        }

        public override string ToString()
        {
            // Formula-style text for the macro: =VMACRO, or =VMACRO("name") when it was loaded
            // from a file.
            if (macrofile == "") return "=VMACRO";
            return "=VMACRO(\"" + macrofile + "\")";
        }

        public double RunVMacro()
        {
            // With no population or individual given, POPULATION and INDIVIDUAL macros find them
            // through scene.vars when an assignment needs them.
            return RunVMacro(null, null);
        }

        public double RunVMacro(Population pop)
        {
            return RunVMacro(pop, null);
        }

        public double RunVMacro(Animal anim)
        {
            // The individual's own population is passed as pop.
            return RunVMacro(anim.Pop, anim);
        }

        /// <summary>
        /// Interprets the steps with i as program counter until i reaches steps.Count. Internal and
        /// special variables live in copies made here and last only for this run, while global,
        /// population and individual assignments write into the Scenario and the given objects.
        /// Returns the RETURN expression if one runs, else the last assigned value, or 0.
        /// </summary>
        public double RunVMacro(Population pop, Animal ind)
        {
            double val = 0.0;

            // One slot per special name. The leading slots copy scene.specvars, and the rest,
            // names added by initMacro, start at 0 on each run.
            double[] stateVars = new double[specialVars.Count];
            for (int ndx = 0; ndx < scene.specvars.Length; ndx++)
            {
                stateVars[ndx] = scene.specvars[ndx];
            }
            // Internal variables start from the Scenario's values, but assignments write only to
            // varj, so they leave scene.vars unchanged.
            double[] varj = new double[scene.vars.Length];
            for (int j = 0; j < varj.Length; j++)
            {
                varj[j] = scene.vars[j];
            }

            int i = 0;
            while (i < steps.Count)
            {
                step step = steps[i];
                switch (step.sType)
                {
                    case StepName.EXPORT:
                        if (step.stepEval == null) scene.writeout(null);
                        else
                        {
                            string stepStr = step.stepEval.ToString();
                            // A name with no slash or backslash is joined to vpj.outpath by plain
                            // concatenation, so OUT.TXT becomes outpath followed by OUT.TXT. A
                            // name with a path is used as given.
                            if (!stepStr.Contains("\\") && !stepStr.Contains("/")) stepStr = scene.vpj.outpath + stepStr;
                            scene.writeout(stepStr);
                        }
                        i++;
                        break;
                    case StepName.IMPORT:
                        if (step.stepEval == null) scene.readback(null);
                        else
                        {
                            string stepStr = step.stepEval.ToString();
                            if (!stepStr.Contains("\\") && !stepStr.Contains("/")) stepStr = scene.vpj.outpath + stepStr;
                            scene.readback(stepStr);
                        }
                        i++;
                        break;
                    case StepName.PAUSE:
                        // Pausing happens only while okPausing is at least 1, and vPause's result
                        // is stored back, so a result below 1 skips later PAUSE steps.
                        if (scene.okPausing >= 1) scene.okPausing = scene.vPause(true);
                        i++;
                        break;//End of case 
                    case StepName.IF:
                    case StepName.DOWHILE:
                        // A condition is false only when it evaluates to exactly 0. False jumps to
                        // sReturn, which is past the END or just after the ELSE, and true enters
                        // the block.
                        if (0 == GetObjVal(step.stepEval, varj, stateVars)) i = step.sReturn;
                        else i++;
                        break;
                    case StepName.CONTINUE:
                    case StepName.BREAK:
                    case StepName.GOTO:
                        // Targets were fixed at parse time, and one at or past the end stops the
                        // loop.
                        i = step.sReturn;
                        break;
                    case StepName.END:
                        i = step.sReturn;
                        break;//End of case 
                    case StepName.ELSE:
                        i = step.sReturn;
                        break;//End of case 
                    case StepName.DO:
                        i++;//Adds one to index
                        break;
                    case StepName.WHILE:
                        // WHILE reverses the test: 0 leaves the loop, and anything else jumps back
                        // to its DO, which then steps into the body.
                        if (0 == GetObjVal(step.stepEval, varj, stateVars)) i++;
                        else i = step.sReturn;
                        break;
                    case StepName.ASSIGN:
                        int ri = step.sReturn;
                        val = GetObjVal(step.stepEval, varj, stateVars);
                        i++;
                        // The lists are tried in initMacro's order, so a slot resolved there has
                        // at most one non-negative entry.
                        int varIndex = VarIndex[ri];
                        if (varIndex >= 0)
                        {
                            varj[varIndex] = val;
                        }
                        else if ((varIndex = globalVarIndex[ri]) >= 0)
                        {
                            scene.gsvars[varIndex] = val;
                        }
                        else if ((varIndex = popVarIndex[ri]) >= 0)
                        {
                            // A missing population is read from scene.vars[15] as a 1-based
                            // number, but only for POPULATION or INDIVIDUAL macros. Since pop is a
                            // parameter, the lookup holds for the rest of this run.
                            if (pop == null)
                            { //wasn't passed in at macro start
                                if (mType == macroType.INDIVIDUAL || mType == macroType.POPULATION)
                                {
                                    pop = scene.pops[-1 + (int)scene.vars[15]];
                                }
                            }
                            // Both the population's own state and the Scenario's shared array get
                            // the value. With no population, only the shared array changes.
                            if (pop != null) pop.psstates[varIndex] = val;
                            scene.psvars[varIndex] = val;
                        }
                        else if ((varIndex = indVarIndex[ri]) >= 0)
                        {
                            scene.isvars[varIndex] = val;
                            // A missing individual is looked up by the ID in scene.vars[14], only
                            // for INDIVIDUAL macros. When ind stays null, only scene.isvars
                            // changes.
                            if (ind == null && mType == macroType.INDIVIDUAL)
                            {
                                ind = scene.GetAnimalByID((int)scene.vars[14]);
                            }
                            if (ind != null)
                            {
                                ind.isstates[varIndex] = val;
                                string vname = mVars[ri];
                                // Assigning P or POPULATION a different 1-based population number
                                // moves the individual and updates the emigrant and immigrant
                                // counts. Out-of-range numbers update vars[15] only. The current
                                // population is pop, or the individual's own when pop is not set.
                                if ((vname == "P" || vname == "POPULATION"))
                                {
                                    if (val != (pop ?? ind.Pop).popIndx + 1) //Then moving the bugger...
                                    {
                                        scene.vars[15] = val;
                                        int nPop = (int)val - 1; //0-indexed
                                        if (nPop >= 0 && nPop < scene.nPops)
                                        {
                                            ind.Pop.nemigrants++;
                                            scene.pops[nPop].nimmigrants++;
                                            scene.amove(ind, nPop);
                                        }
                                    }
                                }
                            }
                        }
                        else if ((varIndex = specVarIndex[ri]) >= 0)
                        {
                            stateVars[varIndex] = val;
                        }
                        else
                        { //shouldn't happen we shouldn't get to this point...
                            throw new System.Exception("MacroError: missing internal var");
                        }
                        break;
                    case StepName.RETURN:
                        // Setting i to the count ends the while loop after this step, and any
                        // value expression is then evaluated into val.
                        i = steps.Count; //terminate loop
                        if (step.stepEval != null) val = GetObjVal(step.stepEval, varj, stateVars);
                        break;
                }
            }
            return val;

        }

        /// <summary>
        /// Dispatches on the exact runtime type of a step's value. A double is returned as is. An
        /// Evaluator runs against this run's local vars and special vars plus the Scenario's state
        /// arrays. Any other type sets v10Error and gives 0.
        /// </summary>
        private double GetObjVal(object o, double[] Vars, double[] specVars)
        {
            if (o.GetType() == typeof(double)) return (double)o;
            if (o.GetType() == typeof(Evaluator))
            {
                return ((Evaluator)o).doEval(Vars,
                                               specVars,
                                                scene.gsvars,
                                                scene.psvars,
                                                scene.isvars,
                                                scene.ppsvars,
                                                scene.gsHvars,
                                                scene.psHvars,
                                                scene.isHvars);
            }
            if (o.GetType() == typeof(vMacro))
            {
                // The nested macro runs with no population or individual and makes its own copies
                // from the Scenario, so it does not see this run's local variables.
                return ((vMacro)o).RunVMacro();
            }
            scene.vpj.v10Error = "Bad object";
            return 0.0;
        }
    }


    /// <summary>
    /// Holds three object-typed fields, an int and a bool, all public, with no logic. The
    /// parameterless constructor leaves them at their defaults of null, 0 and false.
    /// </summary>
    public class catastrophe
    {
        public object cfreqfunc;
        public object lcsfunc;
        public object dcsfunc;
        public int lag;
        public bool local;

        public catastrophe() { }
    }
}
