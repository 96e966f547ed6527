/*
 * Reads a macro definition file into vMacro objects at construction and later runs them against a
 * Scenario. Each block starts at a line beginning with NEW or SHARED, whose text picks the macro
 * type, and the lines up to the next such header become its commands. runV10Macros runs the macros
 * in file order: once for global or generic, once per population, or once per animal in every
 * population, refreshing variables before each run. Load failures are reported only through
 * scene.vpj.v10Error.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace vortex10lib {
    public class V10Macros {
        // Macros object for running Vortex 10 macros
        private string macrosFile;  // the name of the file with the Macro definitions.
        private Scenario scene;
        private List<vMacro> v10macros = new List<vMacro>();

        public V10Macros(Scenario Scene, string MacroFile) {
            macrosFile = MacroFile;
            scene = Scene;
            // The bool from makeV10Macros is discarded, so a failed load leaves the list empty or
            // partial.
            makeV10Macros();
        }

        private bool makeV10Macros() {
            System.IO.StreamReader sr;
            try {
                sr = new StreamReader(macrosFile);
            } catch {
                // A name that does not open as given is retried relative to the project's vpath.
                try {
                    sr = new StreamReader(scene.vpj.vpath + "/" + macrosFile);
                } catch {
                    scene.vpj.v10Error = "V10Macros File Read Failed";
                    return false;
                }
            }
            try {
                List<string> cmds;
                string lne = "";
                lne = sr.ReadLine();
                while (lne != null) {
                    // Lines starting with *, # or VALS (case-insensitive for VALS) are skipped
                    // outside a block.
                    if (lne.StartsWith("*") || lne.StartsWith("#") || lne.ToUpper().StartsWith("VALS")) { lne = sr.ReadLine(); continue; }
                    cmds = new List<string>();
                    if (lne.ToUpper().StartsWith("NEW") || lne.ToUpper().StartsWith("SHARED")) {
                        macroType _type = macroType.GENERIC;
                        // The order of checks matters: a header like "NEW GLOBAL POP" becomes
                        // GLOBAL, and a header matching none stays GENERIC.
                        if (lne.ToUpper().Contains("GLOBAL")) _type = macroType.GLOBAL;
                        else if (lne.ToUpper().Contains("POP")) _type = macroType.POPULATION;
                        else if (lne.ToUpper().Contains("IND")) _type = macroType.INDIVIDUAL;
                        lne = sr.ReadLine();
                        while (lne != null) {
                            if (lne.StartsWith("*") || lne.StartsWith("#") || lne.ToUpper().StartsWith("VALS")) { lne = sr.ReadLine(); continue; }
                            // Breaking leaves the header in lne, so the outer loop starts the next
                            // block from it without rereading.
                            if (lne.ToUpper().StartsWith("NEW") || lne.ToUpper().StartsWith("SHARED")) break;
                            if (lne.Trim() != "") cmds.Add(lne);
                            lne = sr.ReadLine();
                        }
                        vMacro m = new vMacro(scene, _type, cmds);
                        m.initMacro();
                        v10macros.Add(m);
                    } else {
                        // Lines before any NEW/SHARED header form one GENERIC macro, and here VALS
                        // lines are kept as commands.
                        while (lne != null) {
                            if (lne.StartsWith("*") || lne.StartsWith("#")) { lne = sr.ReadLine(); continue; }
                            if (lne.ToUpper().StartsWith("NEW") || lne.ToUpper().StartsWith("SHARED")) break;
                            if (lne.Trim() != "") cmds.Add(lne);
                            lne = sr.ReadLine();
                        }
                        vMacro m = new vMacro(scene, macroType.GENERIC, cmds);
                        m.initMacro();
                        v10macros.Add(m);
                    }
                }
                sr.Close();
            } catch {
                // Macros added before the exception stay in the list.
                sr.Close();
                scene.vpj.v10Error = "Error in makeV10Macros";
                return false;
            }
            return true;
        }

        public bool runV10Macros() {
            for (int i = 0; i < v10macros.Count; i++) {
                vMacro v = v10macros[i];
                if (v.mType == macroType.GLOBAL || v.mType == macroType.GENERIC) {
                    v.RunVMacro();
                } else if (v.mType == macroType.POPULATION) {
                    for (int j = 0; j < scene.pops.Count; j++) {
                        Population p = scene.pops[j];
                        // Population variables are refreshed before each run so the macro sees
                        // that population's current values.
                        p.fillPopVars();
                        v.RunVMacro(p);
                    }
                } else if (v.mType == macroType.INDIVIDUAL) {
                    for (int j = 0; j < scene.pops.Count; j++) {
                        Population p = scene.pops[j];
                        p.fillPopVars();
                        for (int k = 0; k < p.anims.Count; k++) {
                            Animal a = p.anims[k];
                            a.fillIndivVars();
                            v.RunVMacro(a);
                        }
                    }
                }
            }
            // Always true, since RunVMacro results are not checked.
            return true;
        }
    }
}
