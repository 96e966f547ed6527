/*
 * Checks the formula evaluator on scenarios of a new temporary project. NewScenario builds one,
 * lets a test change it, then runs updateScenarioSettings and processScenario as a run would. Eval
 * translates a formula, initializes it against that scenario and returns its value. Variables are
 * written straight into sc.vars before each evaluation, so every expected value depends on the
 * writes made just above it, even those from earlier steps of the same test.
 */
using System.Collections.Generic;
using System.IO;
using EvaluatorLibrary;
using vortex10lib;
using Xunit;

namespace Tests
{
    public class EvaluatorTests
    {
        // A new project's default scenario, prepared for a run as the program does it.
        static Scenario NewScenario(string name, System.Action<Scenario> setup, bool ready = true)
        {
            // Each caller passes its own name, so each test's project sits in its own directory
            // under the temp folder.
            string dir = Path.Combine(Path.GetTempPath(), "evtests_" + name);
            Directory.CreateDirectory(dir);
            var prj = new v10Project(Path.Combine(dir, "Proj.xml"), true);
            Scenario sc = prj.scenes[0];
            setup?.Invoke(sc);
            // Comparing with ready lets a caller expect preparation to fail, as the
            // individual-variable case does, and then read v10Error; the && skips processScenario
            // when the settings update fails.
            Assert.True((sc.updateScenarioSettings() && sc.processScenario()) == ready, prj.v10Error);
            return sc;
        }

        static double Eval(Scenario sc, string formula)
        {
            object o = sc.translateObject(formula);
            // The evaluator has to be initialized against the scenario before GetObjVal; on
            // failure the assertion message is v10Error.
            Assert.True(sc.initEvaluator((Evaluator)o, true), sc.vpj.v10Error);
            return sc.GetObjVal(o);
        }

        [Fact]
        public void ExampleFormulasGiveTheirValues()
        {
            Scenario sc = NewScenario("examples", s => { s.pops[0].KChange = true; s.pops[0].Kbase = "100"; s.pops[0].dKY = "10"; s.pops[0].dK = "2"; });
            sc.vars[24] = 5;                                      // Y: K grows 2% a year for 10 years
            Assert.Equal(108, sc.GetObjVal(sc.pops[0].kfun), 9);
            sc.vars[13] = 40; sc.vars[10] = 100;                   // N, K
            // With N 40 and K 100: (N/K)^2 is 0.16, 30*0.16 is 4.8, 50-4.8 is 45.2, and N/(0+N) is
            // 1.
            Assert.Equal(45.2, Eval(sc, "=(50-((50-20)*((N/K)^2)))*(N/(0+N))"), 9);
            sc.vars[7] = 2;                                        // PY is H
            Assert.Equal(0.234567, Eval(sc, "=(PY=1)*(0.123456)+(PY=2)*(0.234567)"), 9);
            string st = "=ST*(SCHOOSE((7+123*SCENE);1;2;3))+((ST=0)*2)";
            sc.vars[1] = 1;
            // The pick must be one of 1, 2, 3 and must repeat on a second evaluation; after
            // vars[1] goes to 0 the same formula must give 2.
            double pick = Eval(sc, st);
            Assert.Contains(pick, new double[] { 1, 2, 3 });
            Assert.Equal(pick, Eval(sc, st));
            sc.vars[1] = 0;
            Assert.Equal(2, Eval(sc, st));
        }

        [Fact]
        public void ExtinctionDefinitionUsesN()
        {
            Scenario sc = NewScenario("extinct", s => { s.ExtDefFunc = true; s.ExtDefN = "5"; });
            Assert.Equal("N<5", sc.ExtDef.ToString());
            sc.vars[13] = 4;
            // N of 4 counts as extinct and 5 does not, so the rule is strictly below ExtDefN.
            Assert.True(sc.pops[0].isextinct());
            sc.vars[13] = 5;
            Assert.False(sc.pops[0].isextinct());
        }

        [Fact]
        public void AFormulaThatDoesNotParseIsReported()
        {
            Scenario sc = NewScenario("bad", null);
            // A formula with an unclosed parenthesis gives -1 and leaves its text in v10Error.
            Assert.Equal(-1, sc.testEvaluator("=(N+K"));
            Assert.Equal("Function failed to translate properly: =(N+K", sc.vpj.v10Error);
        }

        [Fact]
        public void LabelsAreWholeNameSynonymsAndContainsMatchesWholeNames()
        {
            Scenario sc = NewScenario("names", s => { s.gsfuncs.Add(new statevar(s, "KK", "=7", "=GS1")); s.gstates = 1; s.pops[0].Kbase = "=100*SCENE"; });
            Assert.Equal(100, sc.GetObjVal(sc.pops[0].kfun));      // SCENE holds no individual variable C
            sc.vars[10] = 100;
            // KK, the global state variable added above with formula 7, is used by its label: 7
            // plus K of 100 gives 107.
            Assert.Equal(107, Eval(sc, "=KK+K"));
            // Preparation is expected to fail here, because a population's K formula uses A.
            Scenario bad = NewScenario("indiv", s => s.pops[0].Kbase = "=100+A", false);
            Assert.Equal("Attempt to use an Individual variable in a Population function", bad.vpj.v10Error);
        }

        [Fact]
        public void MacroStepsEvaluateTheirFormulas()
        {
            Scenario sc = NewScenario("macro", null);
            var m = new vMacro(sc, macroType.GLOBAL, new List<string> { "TWICE = N*2", "IF TWICE>10", "RETURN TWICE+SCENE", "END", "RETURN 0" });
            m.initMacro();
            Assert.Equal("OK", sc.vpj.v10Error);
            sc.vars[13] = 6;
            // N of 6 makes TWICE 12, which is above 10, so the IF branch returns 12 plus SCENE; 13
            // means SCENE is 1 here, as the K of 100*SCENE above also shows.
            Assert.Equal(13, m.RunVMacro());
            sc.vars[13] = 2;
            Assert.Equal(0, m.RunVMacro());

            // CONTINUE and BREAK in a DOWHILE loop; an ELSE after a closed inner IF.
            var loop = new vMacro(sc, macroType.GLOBAL, new List<string> { "COUNT = 0", "TOTAL = 0", "DOWHILE COUNT<5", "COUNT = COUNT+1",
                "IF COUNT=2", "CONTINUE", "END", "IF COUNT=4", "BREAK", "END", "TOTAL = TOTAL+COUNT", "END",
                "IF N>5", "IF N>100", "RETURN 0", "END", "ELSE", "RETURN 1", "END", "RETURN TOTAL" });
            loop.initMacro();
            Assert.Equal("OK", sc.vpj.v10Error);
            // N is still 2. The loop adds 1 and 3, skips 2 by CONTINUE and leaves at 4 by BREAK,
            // so TOTAL is 4, but N>5 fails and the ELSE returns 1. With N at 6 the inner IF is
            // false, the ELSE belongs to the outer IF and is skipped, and RETURN TOTAL gives 4.
            Assert.Equal(1, loop.RunVMacro());
            sc.vars[13] = 6;
            Assert.Equal(4, loop.RunVMacro());
        }
    }
}
