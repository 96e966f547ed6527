/*
 * Holds every setting of one simulation scenario and keeps its population list, dispersal matrix,
 * step order and state-variable lists consistent with each other. All six constructors funnel into
 * makeScenario, which registers the scenario's slot in the owning v10Project, creates empty lists,
 * and then fills the settings from text lines, a file, built-in defaults or a copy of another
 * scenario before handing off to processScenario. setSteps derives the age-0 flags, census count
 * and rBeforeCensus from the order of steps, and is rerun whenever steps change.
 * updateScenarioSettings validates edits and grows or shrinks pops and disperse to match nPops.
 * Failures return false and record a message in vpj.v10Error only if it still reads "OK", so the
 * first error is kept.
 */
using System;
using System.Collections.Generic;

namespace vortex10lib {
    public partial class Scenario
    {
        #region Publicly Accessible Fields

        //Should not be set in the file for saving
        //In GUI, MetaPopSettings page
        public bool popbase;
        //In GUI, ReproSystemSettings page
        public bool ST; //Not saved in save2ScenarioFile, should be saved with Population
        public bool STAllOutput;//Not saved in save2ScenarioFile

        //These Should not be set in the file for saving
        public bool isSTbase;//Not saved in save2ScenarioFile, should be saved with Population
        public bool isAM;

        //In GUI, ViewChartTableResults form
        public V10Macros v10macros;
        //In GUI, Settings Any Step
        public string macroFile;
        public int readMates;//Should not be set in the file for saving, ? could make a Study Book with the data for saving
        public bool readMatesByName;
        public int readPops;//Should not be set in the file for saving,
        public bool ExtDefFunc;//? not used any more
        public bool excludeLastPop;//Should not be set in the file for saving,
        public bool outHFlag;//output Extinction Summary file -- automatically set to true by Extinction model to false if in an R script
        public int outPSvars;//In GUI, OutputSettings page
        public int outGSvars;//In GUI, OutputSettings page
        public int censusRuns;//In GUI, OutputSettings page
        public int animListFlag;//in AnimList file output: 0 = non, 1 = at last census, 2 = at extinction
        public int fullAnimList;//In GUI, OutputSettings page
        public bool includeExtinctPSTallies;//In GUI, OutputSettings page
        public bool includeExtinctGDTallies;//In GUI, OutputSettings page

        //In GUI, Population.NewAging
        public List<Step> steps;
        /// <summary>
        /// These EnableAge0 flags are written only by setSteps and are true when the matching step
        /// sits between a Breed step and the next Age step.
        /// </summary>
        public bool EnableAge0Breed;
        public bool EnableAge0Mort;
        public bool EnableAge0Disperse;
        public bool EnableAge0InitialN;
        public bool EnableAge0Harvest;
        public bool EnableAge0Supplement;
        public bool EnableAge0Census;

        //Calced from steps, not set in file
        public int nCensus;

        //In GUI, GeneticsPage
        public int MutationLoci;//definition of LE = 6.29 ln(2N)
        //In GUI, StateVars page
        public int istates;
        public int pstates;
        public int gstates;
        /// <summary>
        /// Created empty in makeScenario before any reading or copying, so copyScenario can add to
        /// it directly.
        /// </summary>
        public List<statevar> gsfuncs;
        public List<statevar> isfuncs;
        //In GUI, DispersalSettings
        public bool disperseSaturated;//Should not be set in the file for saving,
        public bool disperseN;
        /// <summary>
        /// nPops by nPops matrix, indexed [from, to] as ReorderPops permutes both indices together;
        /// it is allocated only when there is more than one population and may hold doubles or
        /// other objects, which is why cells are duplicated with copyObject.
        /// </summary>
        public object[,] disperse;
        //In GUI, Reproduction Settings
        public bool Monogamy;
        public bool Hermaphroditic;
        public bool LTMonogamy;
        public bool LTPolygamy;
        //In GUI, MortalitySettings
        public double pclone;
        public int DepKids;
        //In GUI, Population Inits page
        public bool useFullDistr;
        public bool delayMort0;//default false
        public List<string> catlabels;
        public bool SpecifiedAgeDistrib;
        public bool PropAgeDistrib;
        public bool Kadults;
        public int KPriority;
        public bool AllowK;
        //In GUI, HarvestSettings
        public int ISHarvest;
        public bool translocateFlag;
        public object translocateIf;
        public object translocateCriteria;
        public bool translocateRandomSequence;
        public int HoldingPen;
        public bool dynamicISupdate;
        public bool useStudbook;
        public string studfile;
        public bool studbookAppend;
        public bool useStudKinships;
        public string studKinFile;
        public bool tallyOtherLoci;
        public bool tallyAllLoci;
        public int tallyWhichLoci;
        public bool readFreqFile;
        public string afreqfile;
        public bool Freq2Kinships;
        public int breedPriority;
        public bool readmtFreqFile;
        public bool outGenePop;
        public bool outAlleleFreqs;
        public bool mkdistflag;
        public int GDistMetric;
        public bool mkGDflag;
        public int matetriesIS;
        public bool eprogeny;
        public bool UMK;
        public bool clones;
        //In GUI, RStep
        public string Rfile;
        //Internal Fields
        //Should not be set in the file for saving,
        public v10Project vpj;
        public int scIndex;
        public string outfile;
        /// <summary>
        /// Start as null and are set only by code outside this part of the class.
        /// </summary>
        RTgraph rtplot = null;
        Running running = null;
        public bool rtStop;
        public System.IO.StreamWriter[] GSWriter;
        public string GSFileName;

        public EvaluatorLibrary.Evaluator ExtDef;
        object emfunc;
        object LEfunc;
        public object prLethalfunc;

        public int readivar;
        public int floci;//use as first locus if tallyOtherLoci is true
        public List<int> nalleles;
        private List<List<double>> suppafreq;
        public List<List<double>> cumsuppafreq;
        private int cumCount = 20000;
        /// <summary>
        /// Kept ordered by popIndx; updateScenarioSettings adds or trims entries so that Count
        /// matches nPops, and ReorderPops rewrites popIndx after permuting.
        /// </summary>
        public List<Population> pops;
        /// <summary>
        /// Left null when there is a single population; updateScenarioSettings clears it for nPops
        /// of 1 and creates it when more populations appear.
        /// </summary>
        public MetaPopulation metapop;
        public List<Animal> anims;

        public string[] GSNames, PSNames, ISNames;

        public int spct;//sort of no record flag
        //vars are the basic values for Settings
        public double[] vars;
        //specvars include Scenario name
        public double[] specvars;
        public double[] gsvars;
        public double[] psvars;
        public double[] isvars;
        public double[,] ppsvars;
        public List<List<double>> gsHvars, psHvars, isHvars;
        //defaultVars include values from Scenario file that may not fit in
        //specvars, gsvars, isvars or psvars
        public List<string> defaultVars;
        public List<double> defaultVals;
        public double[] varsDefault, specvarsDefault, isvarsDefault,
                        psvarsDefault, gsvarsDefault;
        /// <summary>
        /// Each scenario gets its own System.Random made with the parameterless constructor, so it
        /// is seeded from the system clock.
        /// </summary>
        public Random newRand;
        public bool noFun = true;
        public bool noIFun = true;
        public int year; public int run; public int nID = 0;
        double[] gcatz;
        public bool iflag, mkflag, kinflag, isflag, ihistflag, ilistflag,
                    phistflag, plistflag, ghistflag, dispflag, dispsurvflag,
                    mkpflag, gdistflag, genflag;
        public int studAlleles;
        public bool studmt;

        public string DetFile;//Detailed output
        private String DatFileName;//summary output
        public string YrFileName; public System.IO.StreamWriter YrWriter;
        private String genFileName;
        private String OutFileName;
        private String runFileName;
        private String animFileName;
        private String pedFileName;
        private String sumfilename;
        public int okPausing = 1;//0 = never, 1 = based on choice, 2 = yes all the time
        /// <summary>
        /// Static, so one value is shared by every Scenario instance in the process.
        /// </summary>
        static bool didConversion = false;

        FieldPlace fieldplace;
        public List<StudAnimal> studAnimals;
        private List<Animal> studAnims;
        private int[] studndx;
        private int[,] studkin;
        private List<string> studkinID;
        private int iter0;
        public bool resumeRun;
        public double[] quants;
        public int ctCensus;
        private double rnr;
        private double irnr;
        private double irnp;
        private double esd;
        private System.IO.StreamWriter outWriter;
        private List<double> pren;
        public double pe;
        private int tne;
        private double rnre;
        private double oldGD;
        private double newext;
        private double metapopr;
        public System.IO.StreamWriter pedWriter;
        public System.IO.StreamWriter runWriter;
        public List<List<int>> rTEs;
        private double[,] MKgd;
        private double[,] MKgd2;
        private double[,] MKgdn;
        private double[,] MKb;
        private double[,] MKb2;
        private double[,] MKbn;
        private double MKt;
        private double MKt2;
        private double MKtn;
        private double meanMKGst;
        private double sdMKGst;
        private double meanMKGstWt;
        private double sdMKGstWt;
        private double nMKGst;
        private double[,] gd;
        private double[,] gd2;
        private int[,] gdn;
        private double[,] gst;
        private double[,] gst2;
        private double meanGst;
        private double sdGst;
        private double meanGstWt;
        private double sdGstWt;
        private double nGst;
        private int[] gVarIndex;
        private int[] pVarIndex;
        private int[] iVarIndex;

        /// <summary>
        /// Returned by ToString and written into vpj.scenarioNames at scIndex by makeScenario;
        /// updateScenarioSettings rejects names containing backslash, slash, colon, asterisk or
        /// question mark.
        /// </summary>
        public string name = "Default Scenario";
        public string notes = "";
        public string SceneNotes = "";
        public string SpeciesNotes = "";
        public string StateVarNotes = "";
        public string DispersalNotes = "";
        public string ReproSystemNotes = "";
        public string ReproRatesNotes = "";
        public string MortalityNotes = "";
        public string CatastropheNotes = "";
        public string MateMonopNotes = "";
        public string InitNNotes = "";
        public string KNotes = "";
        public string HarvestNotes = "";
        public string SupplementationNotes = "";
        public string GeneticsNotes = "";
        public int nYears = 100;
        public int nRuns = 100;
        public int YrDays = 365;
        public bool ExtDef1Sex = true;
        public string ExtDefN = "";
        /// <summary>
        /// makeScenario reads this initial value of 2 before any file or base scenario is applied,
        /// and defaultScenario sets it to 2 again.
        /// </summary>
        public int nPops = 2;
        public bool outNFlag = true;
        public string undocString = "";
        public List<string> undocOptions = new List<string>();
        public bool rBeforeCensus = true;
        public bool InbrDepr = true;
        /// <summary>
        /// Settings typed as object may hold a number or a string, as the initial values here show;
        /// they are duplicated with copyObject and turned into numbers through translateObject and
        /// GetObjVal where those are used.
        /// </summary>
        public object lethalEquiv = 6.29;
        public object lethals = 50.0;
        public object MutationRate = 0.0;
        public bool usingBeta = true;
        public double EVldcorr = 0.5;
        public object EVldcorrfunc = 0.5;
        public double evpopcorr = 0.5;
        public object evpopcorrfunc = 0.5;
        public int lmage = 1;
        public int umage = 5;
        public bool fdisp = true;
        public bool mdisp = true;
        public object msurvfunc = 50.0;
        public string dispersalModifier = "";
        public bool Polygamy = true;
        public int fba = 2;
        public int mba = 2;
        public int fmaxba = 10;
        public int mmaxba = 10;
        public int maxage = 10;
        public int maxBroods = 1;
        public int maxLitSize = 2;
        public object sexratio = 50.0;
        public bool useNormal = true;
        public int ncats = 2;
        public bool SAD = true;
        public object KNfunc = "=N";
        public object KAllow = "1";
        public object translocateSurv = 100.0;
        public object translocateRelSurv = 100.0;
        public int nnloci = 1;
        public bool tally1locus = true;
        /// <summary>
        /// Negative initial values such as -1 here and in the index fields below act as unset
        /// markers until a file or copy replaces them.
        /// </summary>
        public int MKsubset = -1;
        public double mkwt = -1.0;
        private Sex msex = Sex.Both;
        public MateSystem mp = MateSystem.Polygamy;
        public int lloci = 5;
        public int nloci = 1;
        public int OIDvar = -1;
        public int maxK = 100;
        public int xISVar = -1;
        public int yISVar = -1;
        /// <summary>
        /// Delimiters comma, semicolon, colon and tab, kept as a char array in the form
        /// String.Split accepts.
        /// </summary>
        private char[] cdelims = { ',', ';', ':', '\t' };
        public bool hasNe = true;
        private int IDindex = -1;
        private int NameIndex = -1;
        private int SexIndex = -1;
        private int AgeIndex = -1;
        private int AliveIndex = -1;
        private int damIndex = -1;
        private int sireIndex = -1;
        #endregion
        #region Constructor

        //this sort of constructor is used both by the GUI and during iterations
        public Scenario(v10Project prj, int sc, List<string> FileText)
        {
            // Passes the text lines through with no name, so the scenario keeps whatever name
            // ReadScenario sets.
            makeScenario(prj, sc, null, null, FileText, null);
        }
        //this constructor is used by the GUI for creating a new Scenario
        public Scenario(v10Project prj, int sc, string sname)
        {
            // With only a name, makeScenario takes the defaultScenario branch.
            makeScenario(prj, sc, sname, null, null, null);
        }
        //this constructor is used by the GUI for loading an existing Scenario file
        public Scenario(v10Project prj, int sc, string sname, string filename)
        {
            // The filename steers makeScenario to ReadScenario(sc, filename); sname, when not
            // null, then replaces the name read from the file.
            makeScenario(prj, sc, sname, filename, null, null);
        }
        //this constructor is only used to generate the default scenario## files
        public Scenario(v10Project prj, int sc)
        {
            // With no name, no file and no base, the scenario is filled by defaultScenario and
            // keeps the name "Default Scenario".
            makeScenario(prj, sc, null, null, null, null);
        }
        //these both are used by Deltastars
        public Scenario(v10Project prj, string sname)
        {
            // An index of -1 makes makeScenario append this scenario after the project's existing
            // ones.
            makeScenario(prj, -1, sname, null, null, null);
        }
        public Scenario(v10Project prj, string sname, Scenario scBase)
        {
            // Appends a new scenario and fills it by copying every setting and population from
            // scBase.
            makeScenario(prj, -1, sname, null, null, scBase);
        }
        #endregion

        /// <summary>
        /// Lets list controls and string formatting show the scenario's name.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
        #region Make Scenario constructor
        //called from 6 constructors, 
        //  four include a scenario index: sc>=0 from R, read from file; 
        //     sc<0 from another scenario.
        //  two are name only, from deltas,
        //if special case of Null scenario, has sname and no FileText or filename 
        //  or scBase -- should skip any checks in final "if"
        //copy only should have null filename and FileText

        private bool makeScenario(v10Project prj, int sc, string sname, string filename,
                            List<string> FileText, Scenario scBase)
        {
            // Any exception while building ends here with false; processScenario is reached only
            // if every step succeeds.
            try {
                vpj = prj;
                // A negative index appends: with vpj.nscenes at 3 and sc of -1, scIndex becomes 3
                // and nscenes becomes 4. An explicit sc of 5 with nscenes at 3 raises nscenes to
                // 6.
                if (sc < 0) scIndex = vpj.nscenes;
                else scIndex = sc;
                if (scIndex >= vpj.nscenes) vpj.nscenes = scIndex + 1;
                // Each constructed scenario starts with a fresh clock-seeded random generator.
                this.newRand = new Random();


                // Field initializers run before this body, so nPops is still its initial 2 here
                // and the flag is taken from the project; copyScenario later overwrites it from
                // the base scenario.
                if (nPops > 1) this.translocateFlag = vpj.translocateFlag;
                else this.translocateFlag = false;
                translocateSurv = copyObject(vpj.translocateSurv);

                // Runs before the lists below are created and before any file or base scenario is
                // applied, so those sources can override what it sets.
                copySettingsToScenario();

                // Fresh lists are made here because ReadScenario, defaultScenario and copyScenario
                // all add to them rather than create them.
                pops = new List<Population>();
                gsfuncs = new List<statevar>();
                isfuncs = new List<statevar>();
                catlabels = new List<string>();
                defaultVars = new List<string>();
                defaultVals = new List<double>();
                
                //order is important here -- the last one if multiple is found is the one kept
                if (FileText != null) {
                    // The chain takes the first source that is present: FileText over filename,
                    // then defaults when there is no base, and the base copy only when the other
                    // three do not apply.
                    if (!ReadScenario(sc, FileText)) return false;
                }
                else if (filename != null) {
                    if (!ReadScenario(sc, filename)) return false;
                } else if (scBase == null) {
                    if (!defaultScenario()) return false;
                } else {
                    if (!copyScenario(scBase)) return false;
                }

                // Output counts cannot exceed the number of defined state variables: outGSvars of
                // 5 with gstates of 3 becomes 3.
                if (this.outGSvars > this.gstates) this.outGSvars = this.gstates;
                if (this.outPSvars > this.pstates) this.outPSvars = this.pstates;

                //need to make sure that there are enough scenarios in the project
                //because this scenario constructor could be called from
                //the converter
                if (sname != null) this.name = sname;
                while(vpj.scenarioNames.Count<vpj.nscenes) vpj.scenarioNames.Add("Null scenario");
                // Pads the project's name list with "Null scenario" placeholders so scIndex is a
                // valid position: with 3 names and scIndex 5, two placeholders fill positions 3
                // and 4 before position 5 is set.
                vpj.scenarioNames[scIndex] = this.name;
            } catch {
                // Keeps an earlier, more specific message instead of replacing it with this
                // general one.
                if (vpj.v10Error == "OK")  vpj.v10Error = "Error when making Scenario";
                return (false);
            }
            // The result of processScenario becomes the result of construction.
            return (processScenario());
        }

        /// <summary>
        /// Copies every setting from scBase into this scenario, building separate lists, state
        /// variables and populations so later edits to one do not alter the other; object-typed
        /// settings go through copyObject.
        /// </summary>
        private bool copyScenario(Scenario scBase)
        {
            try {
                this.ST = scBase.ST;
                this.STAllOutput = scBase.STAllOutput;
                this.popbase = scBase.popbase;
                this.ghistflag = scBase.ghistflag;
                this.iflag = scBase.iflag;
                this.mkflag = scBase.mkflag;
                this.kinflag = scBase.kinflag;
                this.ihistflag = scBase.ihistflag;
                this.isflag = scBase.isflag;
                this.ilistflag = scBase.ilistflag;
                this.phistflag = scBase.phistflag;
                this.plistflag = scBase.plistflag;
                this.dispflag = scBase.dispflag;
                this.dispsurvflag = scBase.dispsurvflag;
                this.mkpflag = scBase.mkpflag;
                this.gdistflag = scBase.gdistflag;
                this.genflag = scBase.genflag;
                this.censusRuns = scBase.censusRuns;
                this.animListFlag = scBase.animListFlag;
                this.fullAnimList = scBase.fullAnimList;
                this.includeExtinctGDTallies = scBase.includeExtinctGDTallies;
                this.includeExtinctPSTallies = scBase.includeExtinctPSTallies;
                this.breedPriority = scBase.breedPriority;
                this.MKsubset = scBase.MKsubset;
                this.outHFlag = scBase.outHFlag;
                this.outNFlag = scBase.outNFlag;
                this.outPSvars = scBase.outPSvars;
                this.outGSvars = scBase.outGSvars;
                this.usingBeta = scBase.usingBeta;
                this.Rfile = scBase.Rfile;
                this.macroFile = scBase.macroFile;
                this.delayMort0 = scBase.delayMort0;
                this.DepKids = scBase.DepKids;
                this.notes = scBase.notes;

                this.SceneNotes = scBase.SceneNotes;
                this.SpeciesNotes = scBase.SpeciesNotes;
                this.StateVarNotes = scBase.StateVarNotes;
                this.DispersalNotes = scBase.DispersalNotes;
                this.ReproSystemNotes = scBase.ReproSystemNotes;
                this.ReproRatesNotes = scBase.ReproRatesNotes;
                this.MortalityNotes = scBase.MortalityNotes;
                this.CatastropheNotes = scBase.CatastropheNotes;
                this.MateMonopNotes = scBase.MateMonopNotes;
                this.InitNNotes = scBase.InitNNotes;
                this.KNotes = scBase.KNotes;
                this.HarvestNotes = scBase.HarvestNotes;
                this.SupplementationNotes = scBase.SupplementationNotes;
                this.GeneticsNotes = scBase.GeneticsNotes;
                // A new list, so adding or reordering steps here leaves the base scenario's list
                // untouched; setSteps then recomputes the derived age-0 flags and census count for
                // this copy.
                this.steps = new List<Step>();
                for (int i = 0; i < scBase.steps.Count; i++) this.steps.Add(scBase.steps[i]);
                if (!setSteps()) return false;
                this.notes = scBase.notes;
                this.translocateFlag = scBase.translocateFlag;
                this.translocateSurv = copyObject(scBase.translocateSurv);
                this.translocateRelSurv = copyObject(scBase.translocateRelSurv);
                this.translocateCriteria = copyObject(scBase.translocateCriteria);
                this.translocateRandomSequence = scBase.translocateRandomSequence;
                this.translocateIf = copyObject(scBase.translocateIf);
                this.HoldingPen = scBase.HoldingPen;
                this.dynamicISupdate = scBase.dynamicISupdate;
                this.excludeLastPop = scBase.excludeLastPop;
                this.disperseSaturated = scBase.disperseSaturated;
                this.readMates = scBase.readMates;
                this.readPops = scBase.readPops;
                this.eprogeny = scBase.eprogeny;
                this.mkwt = scBase.mkwt;
                this.UMK = scBase.UMK;
                this.clones = scBase.clones;

                this.nYears = scBase.nYears;
                this.nRuns = scBase.nRuns;
                this.YrDays = scBase.YrDays;
                // The extinction definition evaluator is duplicated with copyEvalSmall, or left
                // null when the base has none.
                if (scBase.ExtDef == null) this.ExtDef = null;
                else this.ExtDef = scBase.ExtDef.copyEvalSmall();
                this.ExtDef1Sex = scBase.ExtDef1Sex;
                this.ExtDefFunc = scBase.ExtDefFunc;
                this.ExtDefN = scBase.ExtDefN;
                this.nPops = scBase.nPops;

                this.HoldingPen = scBase.HoldingPen;
                this.dynamicISupdate = scBase.dynamicISupdate;
                this.undocString = scBase.undocString;
                this.undocOptions = new List<string>();
                // The list is rebuilt item by item so the two scenarios do not share one List
                // instance.
                foreach (string o in scBase.undocOptions) this.undocOptions.Add(o);

                this.InbrDepr = scBase.InbrDepr;
                this.lethalEquiv = scBase.lethalEquiv;
                this.lethals = scBase.lethals;
                this.EVldcorr = scBase.EVldcorr;
                this.EVldcorrfunc = copyObject(scBase.EVldcorrfunc);
                this.evpopcorr = scBase.evpopcorr;
                this.evpopcorrfunc = copyObject(scBase.evpopcorrfunc);
                this.ncats = scBase.ncats;
                this.istates = scBase.istates;
                this.pstates = scBase.pstates;
                this.gstates = scBase.gstates;
                // Copies only the first gstates and istates entries through the statevar copy
                // constructor, so the base lists must hold at least that many.
                for (int i = 0; i < this.gstates; i++) this.gsfuncs.Add(new statevar(scBase.gsfuncs[i]));
                for (int i = 0; i < this.istates; i++) this.isfuncs.Add(new statevar(scBase.isfuncs[i]));
                this.defaultVars = new List<string>();
                foreach (string v in scBase.defaultVars) this.defaultVars.Add(v);
                this.defaultVals = new List<double>();
                foreach (double v in scBase.defaultVals) this.defaultVals.Add(v);

                this.lmage = scBase.lmage;
                this.umage = scBase.umage;
                this.fdisp = scBase.fdisp;
                this.mdisp = scBase.mdisp;
                this.msurvfunc = copyObject(scBase.msurvfunc);
                this.dispersalModifier = scBase.dispersalModifier;
                this.disperseN = scBase.disperseN;
                this.Monogamy = scBase.Monogamy;
                this.Polygamy = scBase.Polygamy;
                this.Hermaphroditic = scBase.Hermaphroditic;
                this.LTMonogamy = scBase.LTMonogamy;
                this.LTPolygamy = scBase.LTPolygamy;
                this.fba = scBase.fba;
                this.mba = scBase.mba;
                this.fmaxba = scBase.fmaxba;
                this.mmaxba = scBase.mmaxba;
                this.maxage = scBase.maxage;
                this.maxBroods = scBase.maxBroods;
                this.maxLitSize = scBase.maxLitSize;
                this.sexratio = copyObject(scBase.sexratio);
                this.useNormal = scBase.useNormal;
                this.useFullDistr = scBase.useFullDistr;
                this.catlabels = new List<string>();
                // Copies exactly ncats labels, so scBase.catlabels must have at least ncats
                // entries; any extra base labels are dropped here.
                for (int i = 0; i < this.ncats; i++) this.catlabels.Add(scBase.catlabels[i]);
                //on output, actually number of catastrophe labels is allowed to 
                //be greater than number of catastrophes.  Fix on input
                this.SAD = scBase.SAD;
                this.SpecifiedAgeDistrib = scBase.SpecifiedAgeDistrib;
                this.PropAgeDistrib = scBase.PropAgeDistrib;
                this.KNfunc = copyObject(scBase.KNfunc);
                this.Kadults = scBase.Kadults;
                this.KPriority = scBase.KPriority;
                this.KAllow = copyObject(scBase.KAllow);
                this.AllowK = scBase.AllowK;
                this.useStudbook = scBase.useStudbook;
                this.studbookAppend = scBase.studbookAppend;
                this.studfile = scBase.studfile;
                this.nnloci = scBase.nnloci;
                this.tally1locus = scBase.tally1locus;
                this.tallyAllLoci = scBase.tallyAllLoci;
                this.tallyOtherLoci = scBase.tallyOtherLoci;
                this.tallyWhichLoci = scBase.tallyWhichLoci;
                this.readFreqFile = scBase.readFreqFile;
                this.afreqfile = scBase.afreqfile;
                this.mkdistflag = scBase.mkdistflag;
                this.GDistMetric = scBase.GDistMetric;
                this.mkGDflag = scBase.mkGDflag;
                this.matetriesIS = scBase.matetriesIS;
                this.useStudKinships = scBase.useStudKinships;
                this.readmtFreqFile = scBase.readmtFreqFile;
                this.outGenePop = scBase.outGenePop;
                this.outAlleleFreqs = scBase.outAlleleFreqs;


                this.msex = scBase.msex;
                this.emfunc = copyObject(scBase.emfunc);
                this.mp = scBase.mp;

                this.lethals = copyObject(scBase.lethals);
                this.lethalEquiv = copyObject(scBase.lethalEquiv);
                this.prLethalfunc = copyObject(scBase.prLethalfunc);
                this.LEfunc = copyObject(scBase.LEfunc);

                this.readivar = scBase.readivar;

                // Each population is rebuilt with its index and the base's name, then filled by
                // copyPopulation; scBase.pops must hold at least nPops entries, and a failed copy
                // aborts the whole scenario.
                for (int p = 0; p < this.nPops; p++) {
                    Population b = scBase.pops[p];
                    Population pNew = new Population(this, p, b.name);
                    if (!pNew.copyPopulation(b)) return (false);
                    pNew.nPops = this.nPops;
                    this.pops.Add(pNew);
                }
                // With a single population, metapop and disperse remain null in the new scenario.
                if (this.nPops > 1) {
                    this.metapop = new MetaPopulation(this, this.nPops);
                    this.metapop.nPops = this.nPops;

                    this.disperse = new object[nPops, nPops];
                    for (int d1 = 0; d1 < this.nPops; d1++) {
                        for (int d2 = 0; d2 < this.nPops; d2++) {
                            // Every cell, including the diagonal, is duplicated through
                            // copyObject.
                            this.disperse[d1, d2] = copyObject(scBase.disperse[d1, d2]);
                        }
                    }
                }
            } catch {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error copying Scenario";
                return (false);
            }
            return (true);
        }
        #endregion
        #region defaultScenario
        /// <summary>
        /// Builds a two-population scenario with numbered catastrophe labels, default populations
        /// and a dispersal matrix that keeps all animals in their own population.
        /// </summary>
        private bool defaultScenario()
        {
            try
            {
                // With the default ncats of 2 this adds "Catastrophe1" and "Catastrophe2".
                for (int n = 1; n <= this.ncats; n++)
                    this.catlabels.Add("Catastrophe" + n.ToString());
                this.nPops = 2;
                HoldingPen = 0;
                this.dynamicISupdate = false;
                for (int i1 = 1; i1 <= this.nPops; i1++)
                {
                    string s = "Population" + i1.ToString();
                    // Populations are numbered from 1 in their names but from 0 in their index,
                    // giving Population1 at index 0 and Population2 at index 1.
                    Population pNew = new Population(this, i1 - 1, s);
                    pNew.nPops = this.nPops;
                    // Added to pops before defaultPopulation runs, so that method can already find
                    // the population in its scenario's list.
                    this.pops.Add(pNew);
                    if (!pNew.defaultPopulation()) return (false);
                } //end of creation of each population
                if (this.nPops > 1)
                {
                    this.metapop = new MetaPopulation(this, this.nPops);
                    this.metapop.nPops = this.nPops;

                    // The diagonal gets 100.0 and every off-diagonal cell 0.0; for two populations
                    // the matrix is [[100, 0], [0, 100]].
                    this.disperse = new object[this.nPops, this.nPops];
                    for (int d1 = 0; d1 < this.nPops; d1++)
                    {
                        this.disperse[d1, d1] = 100.0;
                        for (int d2 = 0; d2 < d1; d2++)
                        {
                            this.disperse[d1, d2] = 0.0;
                            this.disperse[d2, d1] = 0.0;
                        }
                    }
                }
            }
            catch
            {
                if (vpj.v10Error == "OK")  vpj.v10Error = "Error creating default Scenario";
                return (false);
            }
            return (true); //all done --- no errors
        }
        #endregion
        #region updateScenarioSettings
        /// <summary>
        /// Maps a step name, compared without regard to case, to a Step value and appends it; an
        /// unknown name returns false and adds nothing. Callers must run setSteps afterwards,
        /// because this does not refresh the derived flags.
        /// </summary>
        private bool addStep(string sstep)
        {
            switch (sstep.ToLower())
            {
                case "ev":
                    this.steps.Add(Step.EV);
                    break;
                case "breed":
                    this.steps.Add(Step.Breed);
                    break;
                case "mortality":
                    this.steps.Add(Step.Mortality);
                    break;
                case "age":
                    this.steps.Add(Step.Age);
                    break;
                case "disperse":
                    this.steps.Add(Step.Disperse);
                    break;
                case "harvest":
                    this.steps.Add(Step.Harvest);
                    break;
                case "supplement":
                    this.steps.Add(Step.Supplement);
                    break;
                case "updatevars":
                    this.steps.Add(Step.UpdateVars);
                    break;
                case "isupdate":
                    this.steps.Add(Step.ISUpdate);
                    break;
                case "psupdate":
                    this.steps.Add(Step.PSUpdate);
                    break;
                case "gsupdate":
                    this.steps.Add(Step.GSUpdate);
                    break;
                case "ktruncation":
                    this.steps.Add(Step.Ktruncation);
                    break;
                case "rcalc":
                    this.steps.Add(Step.rCalc);
                    break;
                case "census":
                    this.steps.Add(Step.Census);
                    break;
                case "pause":
                    this.steps.Add(Step.Pause);
                    break;
                case "vmacro":
                    this.steps.Add(Step.vMacro);
                    break;
                default:
                    return false;
            }
            return true;
        }
        /// <summary>
        /// age0 is true while no newborns exist in the year: before the first Breed and after each
        /// Age. A step reached while it is false turns on its EnableAge0 flag. With the default
        /// order, Breed clears age0, Mortality sets EnableAge0Mort, Age restores age0, and Disperse
        /// through Census set nothing; rCalc precedes Census so rBeforeCensus stays true and
        /// nCensus is 1.
        /// </summary>
        private bool setSteps()
        {
            bool rcalc = false;
            bool age0 = true;
            // All derived values are reset first so flags left over from an earlier step order
            // cannot survive.
            this.nCensus = 0;
            this.EnableAge0Breed = false;
            this.EnableAge0Mort = false;
            this.EnableAge0Disperse = false;
            this.EnableAge0InitialN = false;
            this.EnableAge0Harvest = false;
            this.EnableAge0Supplement = false;
            this.EnableAge0Census = false;
            this.rBeforeCensus = true;
            foreach (Step s in this.steps)
            {
                switch (s)
                {
                    case Step.Breed:
                        // A second Breed with no Age step between it and an earlier Breed means
                        // age-0 animals could breed.
                        if (!age0) this.EnableAge0Breed = true;
                        age0 = false;
                        break;
                    case Step.Mortality:
                        if (!age0) this.EnableAge0Mort = true;
                        break;
                    case Step.Age:
                        age0 = true;
                        break;
                    case Step.Disperse:
                        if (!age0) this.EnableAge0Disperse = true;
                        break;
                    case Step.Harvest:
                        if (!age0) this.EnableAge0Harvest = true;
                        break;
                    case Step.Supplement:
                        if (!age0) this.EnableAge0Supplement = true;
                        break;
                    case Step.Census:
                        if (!age0) this.EnableAge0Census = true;
                        // rBeforeCensus becomes false if any Census step comes before the first
                        // rCalc step.
                        if (!rcalc) this.rBeforeCensus = false;
                        this.nCensus++;
                        break;
                    case Step.rCalc:
                        rcalc = true;
                        break;
                }
            }
            // If the last Breed is not followed by an Age step, the year ends with age-0 animals,
            // so they are allowed in the initial population.
            if (age0) this.EnableAge0InitialN = false;
            else this.EnableAge0InitialN = true;
            // Always returns true; the bool return only lets callers chain it with other checks.
            return true;
        }
        /// <summary>
        /// Validates the edited settings, re-derives step flags and the extinction definition, then
        /// resizes pops, disperse and metapop to match nPops before rerunning processScenario.
        /// </summary>
        public bool updateScenarioSettings()
        {
            //some final checks before going forward
            char[] illegals = { '\\', '/', ':', '*', '?' };
            // Rejects names with these characters before anything else is touched, since the
            // message lists them for the user.
            if (this.name.IndexOfAny(illegals) >= 0)
            {
                this.vpj.v10Error = "Scenario Name cannot contain any of ':', '*', '/', '?', or '\\' ";
                return (false);
            }
            // Runs before the population checks, so step flags are refreshed even if a later check
            // fails.
            if (!setSteps()) return false;
            if (!this.transformExtDef()) return (false);
            if (this.nPops < 1)
            {
                this.vpj.v10Error = "Must have at least one population.";
                return (false);
            }

            try
            {
                // Caps HoldingPen at the population count: a value of 5 with 3 populations becomes
                // 3.
                if (this.HoldingPen > this.nPops) this.HoldingPen = this.nPops;
                int ipc = pops.Count;
                if (this.nPops > ipc)
                {
                    //need to add populations
                    for (int ip = ipc + 1; ip <= nPops; ip++)
                    {
                        Population pNew = new Population(this, ip - 1, "Population" + ip.ToString());
                        // Each added population starts as a copy of the last existing one: with 2
                        // populations and nPops raised to 4, Population3 and Population4 are
                        // copied from pops[1]. This needs at least one population already present.
                        if (!pNew.copyPopulation(this.pops[ipc - 1])) return (false);
                        this.pops.Add(pNew);
                    }

                    // Only off-diagonal cells are carried over; with ipc of 1 there are none, so a
                    // null disperse is never read.
                    object[,] oldDisperse = new object[ipc, ipc];
                    for (int i1 = 0; i1 < ipc; i1++)
                        for (int i2 = 0; i2 < ipc; i2++)
                            if (i1 != i2) oldDisperse[i1, i2] = this.disperse[i1, i2];
                    this.disperse = new object[this.nPops, this.nPops];
                    for (int i1 = 0; i1 < this.nPops; i1++)
                    {
                        for (int i2 = 0; i2 < this.nPops; i2++)
                        {
                            // Old pairs keep their values, pairs involving a new population start
                            // at 0.0, and diagonal cells of the new matrix are not assigned.
                            if (i1 != i2)
                            {
                                if (i1 < ipc && i2 < ipc) this.disperse[i1, i2] = oldDisperse[i1, i2];
                                else this.disperse[i1, i2] = 0.0;
                            }
                        }
                    }

                }
                else if (this.nPops < ipc)
                {
                    // Drops trailing populations so the highest indices are removed first.
                    this.pops.RemoveRange(this.nPops, ipc - this.nPops);
                }
                // A single population has no metapopulation; one is made when the count rises
                // above one and none exists yet.
                if (this.nPops == 1)
                    this.metapop = null;
                else if (this.metapop == null)
                    this.metapop = new MetaPopulation(this, this.nPops);
                // Every population and the metapopulation are told the new count so their own
                // loops use the same size.
                foreach (Population p in this.pops)
                    p.nPops = this.nPops;
                if (this.nPops > 1) this.metapop.nPops = this.nPops;
                if (!processScenario()) return (false);
            }
            catch { 
                if (vpj.v10Error == "OK") vpj.v10Error = "Error updating Scenario Settings";
                return (false); 
            }
            return (true);
        }
        /// <summary>
        /// oldOrder[i] gives the old index of the population that moves to position i: with {1, 0},
        /// the two populations swap and disperse[0, 1] takes the old disperse[1, 0]. It must be a
        /// permutation of 0 to nPops-1; a repeated index would put the same Population object in
        /// two positions.
        /// </summary>
        public bool ReorderPops(List<int> oldOrder)
        {
            try {
                // Snapshots the current list and matrix first, since the loop below overwrites
                // pops and disperse in place while still reading old positions.
                List<Population> newPop = new List<Population>();
                object[,] newDisp = new object[this.nPops, this.nPops];
                for (int i = 0; i < this.nPops; i++){
                    newPop.Add(this.pops[i]);
                    for (int j = 0; j < this.nPops; j++){
                        newDisp[i, j] = copyObject(disperse[i, j]);
                    }
                }
                for (int i = 0; i < nPops; i++)
                {
                    this.pops[i] = newPop[oldOrder[i]];
                    // popIndx is rewritten so each population's own index matches its new
                    // position.
                    this.pops[i].popIndx = i;
                    for (int j = 0; j < this.nPops; j++) this.disperse[i, j] = copyObject(newDisp[oldOrder[i], oldOrder[j]]);
                }
            } catch {
                if (vpj.v10Error == "OK") vpj.v10Error = "Error in ReorderPops";
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Replaces the step list with the thirteen-step default order and recomputes the derived
        /// flags, returning the result of setSteps.
        /// </summary>
        public bool ResetDefaultSteps()
        {
            this.steps.Clear();

            this.steps.Add(Step.EV);
            this.steps.Add(Step.Breed);
            this.steps.Add(Step.Mortality);
            this.steps.Add(Step.Age);
            this.steps.Add(Step.Disperse);
            this.steps.Add(Step.Harvest);
            this.steps.Add(Step.Supplement);
            this.steps.Add(Step.rCalc);
            this.steps.Add(Step.Ktruncation);
            this.steps.Add(Step.GSUpdate);
            this.steps.Add(Step.PSUpdate);
            this.steps.Add(Step.ISUpdate);
            this.steps.Add(Step.Census);
            return setSteps();
        }
        #endregion
        #region copyToAllPops
        /// <summary>
        /// Overwrites every population except the source, found by its popIndx, with
        /// copyPopulation; it stops at the first failure, leaving populations already processed
        /// changed.
        /// </summary>
        public bool copyToAllPops(Population psource)
        //this routine swallows the GUI list too
        {
            for (int i = 0; i < this.nPops; i++) {
                if (i != psource.popIndx) {
                    if (!this.pops[i].copyPopulation(psource)) return (false);
                }
            }
            return (true);
        }
        /// <summary>
        /// Copies only into populations with a higher index than the source, so earlier populations
        /// keep their settings.
        /// </summary>
        public bool copyToLaterPops(Population psource)
        //this routine swallows the GUI list too
        {
            for (int i = psource.popIndx + 1; i < this.nPops; i++) {
                if (!this.pops[i].copyPopulation(psource)) return (false);
            }
            return (true);
        }
        /// <summary>
        /// Same pattern as copyToAllPops, but only the part taken by getGM is copied from the
        /// population at popIndx.
        /// </summary>
        public bool copyGMtoAllPops(int popIndx)
        //this routine swallows the GUI list too
        {
            for (int i = 0; i < this.nPops; i++) {
                if (i != popIndx) {
                    if (!this.pops[i].getGM(this.pops[popIndx])) return (false);
                }
            }
            return (true);
        }
        /// <summary>
        /// Copies through getGM from the population at popIndx into each later population only.
        /// </summary>
        public bool copyGMtoLaterPops(int popIndx)
        //this routine swallows the GUI list too
        {
            for (int i = popIndx + 1; i < this.nPops; i++) {
                if (!this.pops[i].getGM(this.pops[popIndx])) return (false);
            }
            return (true);
        }
        /// <summary>
        /// Each later population gets fresh statevar copies of the first pstates functions, so
        /// populations do not share statevar objects; every later population must already have at
        /// least pstates entries. Always returns true.
        /// </summary>
        public bool copyPSVtoLaterPops(int popIndx) {
            for (int i = popIndx + 1; i < this.nPops; i++) {
                for (int ipsv = 0; ipsv < this.pstates; ipsv++) {
                    this.pops[i].psfuncs[ipsv] = new statevar(this.pops[popIndx].psfuncs[ipsv]);
                }
            }
            return (true);
        }
        #endregion

        #region updateSpeciesDescription
        /// <summary>
        /// Re-evaluates the two correlation settings, pushes them to each population, and brings
        /// the catastrophe lists of the scenario and of every population to ncats entries before
        /// rerunning processScenario.
        /// </summary>
        public bool updateSpeciesDescription()
        {
            //the TwoEVs might be just the "default" or could have values set
            //from a state variable
            //from the definition of the correlation, get proper one
            try {
            this.evpopcorrfunc = translateObject(this.evpopcorrfunc);
                // The evaluated correlation is clamped to the range -1 to 1, so a value of 1.3
                // becomes 1.0 and -2 becomes -1.0.
                this.evpopcorr = GetObjVal(this.evpopcorrfunc);
                if (this.evpopcorr < -1.0) this.evpopcorr = -1.0;
                if (this.evpopcorr > 1.0) this.evpopcorr = 1.0;
                foreach (Population p in this.pops) p.evpopcorr = this.evpopcorr;

                this.EVldcorrfunc = translateObject(this.EVldcorrfunc);
                this.EVldcorr = GetObjVal(this.EVldcorrfunc);
                if (this.EVldcorr < -1.0) this.EVldcorr = -1.0;
                if (this.EVldcorr > 1.0) this.EVldcorr = 1.0;
                foreach (Population p in this.pops) p.evldcorr = this.EVldcorr;

                // The first population's catastrophe count stands for all of them, and catlabels
                // is trimmed by the same amount, so all these lists must be the same length.
                int oldCount = pops[0].cats.Count;
                if (this.ncats < oldCount) {
                    //remove extra catastrophes
                    this.catlabels.RemoveRange(this.ncats, oldCount - this.ncats);
                    foreach (Population p in this.pops) p.cats.RemoveRange(this.ncats, oldCount - this.ncats);
                } else {
                    // Adds the missing catastrophes with numbered labels: going from 2 to 4 adds
                    // "Catastrophe3" and "Catastrophe4", and each population gets its own
                    // non-local entry whose three functions are 1.0.
                    for (int i = 1 + oldCount; i <= this.ncats; i++) {
                        this.catlabels.Add("Catastrophe" + i.ToString());
                        foreach (Population p in this.pops) {
                            catastrophe f = new catastrophe();
                            f.local = false;
                            f.cfreqfunc = 1.0;
                            f.lcsfunc = 1.0;
                            f.dcsfunc = 1.0;
                            p.cats.Add(f);
                        }
                    }
                }
            }
            catch { 
                if (vpj.v10Error == "OK") 
                    vpj.v10Error = "Error when updating Species Description values."; 
                return (false); 
            }
            // Runs processScenario only after both correlations and the catastrophe lists are
            // consistent.
            return (this.processScenario());
        }

        #endregion 
        #region State Variables
        //statevar constructors need the name of the vars

        public int AddGSVar()
        {
            // The new variable is named from the next count: with two existing, it is "GS3" and
            // gstates becomes 3. The new count is returned.
            int n = this.gsfuncs.Count + 1;
            statevar newStateVar = new statevar(this, "GS" + n.ToString());
            this.gsfuncs.Add(newStateVar);
            this.gstates = n;
            return n;
        }
        public int RemoveGSVar()
        {
            // Removes the last function; on an empty list RemoveAt(-1) throws
            // ArgumentOutOfRangeException, since nothing here catches it.
            int n = this.gsfuncs.Count - 1;
            this.gsfuncs.RemoveAt(n);
            this.gstates = n;
            return n;
        }

        public int AddISVar()
        {
            // Same numbering as AddGSVar: with two existing, the new one is "IS3" and istates
            // becomes 3.
            int n = this.isfuncs.Count + 1;
            statevar newStateVar = new statevar(this, "IS" + n.ToString());
            this.isfuncs.Add(newStateVar);
            this.istates = n;
            return n;
        }
        public int RemoveISVar()
        {
            // Removes the last individual state function and sets istates to the remaining count.
            int n = this.isfuncs.Count - 1;
            this.isfuncs.RemoveAt(n);
            this.istates = n;
            return n;
        }

        public int AddPSVar()
        {
            // The count is taken from the first population, so every population must hold the same
            // number of PS functions.
            int n = this.pops[0].psfuncs.Count + 1;
            statevar newStateVar = new statevar(this, "PS" + n.ToString());
            // One template is built and each population receives its own copy, so the populations
            // do not share a statevar object.
            foreach (Population p in this.pops) p.psfuncs.Add(new statevar(newStateVar));
            this.pstates = n;
            return n;
        }
        public int RemovePSVar()
        {
            // Removes the last PS function from every population at the same position and sets
            // pstates to the remaining count.
            int n = this.pops[0].psfuncs.Count - 1;
            foreach (Population p in this.pops) p.psfuncs.RemoveAt(n);
            this.pstates = n;
            return n;
        }
        #endregion
    }
}
