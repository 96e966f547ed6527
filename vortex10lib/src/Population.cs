using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using EvaluatorLibrary;

using static vortex10lib.Sex;
using static vortex10lib.MateSystem;
using static System.Math;

namespace vortex10lib {
   public class Population {
      /// <summary>
      /// Snapshot filled by savePopVars and read back by getPopVars. Lists are copies, so later
      /// changes to the scene arrays do not reach the snapshot.
      /// </summary>
      private struct pvarstruct {
         public List<double> vars;                //copy of scene.vars
         public List<double> specvars;            //copy of scene.specvars
         public List<double> psvars;              //individual state variables
         public List<List<double>> psHvars;       //history of ps state variables
         public List<List<double>> isHvars;       //history of is state variables
      }

      /// <summary>
      /// One sorted table of beta draws for a single (mean, sd) pair. quants has cumCount entries
      /// and is read by percentile().
      /// </summary>
      private struct cBeta {
         public double mean;
         public double sd;
         public double[] quants;
      }

      public Scenario scene;
      public int nPops;
      /// <summary>
      /// fba and mba are the last age-class indices for females and males. nf/nm and the per-age
      /// rate lists are indexed from 0 through these, and any older animal is counted in the last
      /// class.
      /// </summary>
      public int fba;
      public int mba;
      public int fmaxba;
      public int mmaxba;
      public double evpopcorr;

      //gene management output
      public double evldcorr;
      public object GMcriteria;

      //MS section:
      public bool maintainK;
      public bool avoidI;
      public bool MKpair;
      public bool MKdynamic;
      public bool DDRepro;

      //kinship etc
      public bool pairflag;
      public bool setKinFunc;

      public object avoidinbr = 1.0;         //if avoid inbreeding, inbr must be less than this
      public bool MKstatic = true;
      public object maxnmates;
      public object matefunc;
      public object mateSplit;

      public string name;

      //variable part of scenario that is population-specific
      public List<statevar> psfuncs;
      public int matetries = 10;
      /// <summary>
      /// Filled by defaultPopulation with maxBroods zeros and a final 100, so all the weight starts
      /// on the last entry.
      /// </summary>
      public List<object> broods;
      public List<object> litsz;
      public List<object> dffun;
      public List<object> dfvarfun;
      public List<object> dmfun;
      public List<object> dmvarfun;
      public List<catastrophe> cats;
      public double mbreed;
      public double msuccess;

      //population-specific section
      public List<int> m0;    //initial counts of males (one for each age)
      public List<int> f0;    //initial counts of females

      public List<double> pm0;    //distribution of males by age
      public List<double> pf0;    //distribution of females by age
      public object setKin = 0.0;
      public object DDP0 = "50";
      public object DDPK = "25";
      public object DDAllee = "1";
      public object DDSlope = "2";
      public object reprofun = 50.0;
      public object reprovarfun = 10.0;
      public object litmeanfun = 2.5;
      public object litsdfun = 1.0;
      public object polygfun = 100.0;
      public object clonal = 0.0;
      public int N0 = 50;
      public object N0func = 50;
      public string Kbase = "100";
      public object kvarfun = 0.0;
      /// <summary>
      /// Indexed by the iBeta number from getvia/getlit. Index 0 serves litter rates, 1..1+fba
      /// serve female ages and 2+fba onward serve male ages, so each age and sex keeps its own
      /// cached table.
      /// </summary>
      private List<cBeta> cBetas = new List<cBeta>();
      /// <summary>
      /// Number of beta draws per table. percentile() maps a fraction onto indices 0..cumCount-1.
      /// </summary>
      private int cumCount = 1000;

      public string dKY = "5";
      public string dK = "-10";
      public bool KChange;
      public bool harvest;
      public int harvStart;
      public int harvEnd;
      public int harvIncr;
      public object hdensfun = 1.0;
      public object hcritfun = 1.0;
      public List<object> hffun;
      public List<object> hmfun;
      public bool supp;
      public int suppStart;
      public int suppEnd;
      public int suppIncr;
      public object sdensfun;
      public List<object> sffun;
      public List<object> smfun;

      public object kfun = 100.0;

      //========================================================
      //dynamic part
      //========================================================
      public int popIndx;      //index of population in list
      /// <summary>
      /// Individual-based mode only. Dead animals stay in the list and every loop filters on alive.
      /// </summary>
      public List<Animal> anims;
      public double[] psstates;
      public List<List<double>> psHist;

      /// <summary>
      /// Read as the target size in paircalc and written to scene.vars[10].
      /// </summary>
      public double k1;
      public double Kdiff;
      /// <summary>
      /// lz/lz1 and dz/dz1 are the random offsets passed to EVrate: lz for litter rates, dz for
      /// survival. The first of each pair drives the binomial and beta paths; the second drives the
      /// rectangular path.
      /// </summary>
      public double lz;
      public double lz1;
      public double dz;
      public double dz1;

      /// <summary>
      /// Cached by counts(). Nn, Nmales, Nfemales, isextinct, yreport and gv read these without
      /// recounting, so they are stale until counts() runs again.
      /// </summary>
      private int mN;   //number of living animals
      private int mNmales;
      private int mNfemales;

      /// <summary>
      /// Sized by age class (0..mba or 0..fba), not by age. counts() zeroes them before each tally.
      /// </summary>
      public int[] nm;     //number of living males by age
      public int[] nf;     //number living females by age
      public int[] tnm; //turnover number of males by age (living - entering) only used for output in yreport
      public int[] tnf;    //turnover numbers of living females

      /// <summary>
      /// Per-year-of-age counts (0..scene.maxage) used in population-based mode. pb_Tally folds
      /// them into nm/nf.
      /// </summary>
      public int[] nmm;
      public int[] nff;

      //------------------------------------
      public int nbroods = 0;
      public int nprogeny = 0;
      public int npairs = 0;
      public int nimmigrants = 0;
      public int nemigrants = 0;
      public int nharvested = 0;
      public int nsupplemented = 0;
      public int ntruncated = 0;

      public bool hyear;
      public bool syear;

      public int ihmct;
      public int ihfct;
      public int hmct;
      public int hfct;

      //------------------------------------
      public int nlam;
      public double slam;
      public double vlam;
      public int hnlam;
      public double hslam;
      public double hvlam;
      public int snlam;
      public double sslam;
      public double svlam;

      public bool pextinct;

      public int nrecol;
      public int recol;
      public int extinct;

      public double ste;
      public double sste;
      public double stre;
      public double sstre;
      public double strecol;
      public double sstrecol;
      public census[] yrcensus;
      public int medte;
      public StreamWriter NWriter;
      public StreamWriter HWriter;
      public StreamWriter[] PSWriter;
      /// <summary>
      /// One list per run, holding N for each census in order. Filled by gv/pgv during a run or by
      /// scene.readNfiles afterwards.
      /// </summary>
      public List<List<int>> ryN;
      public List<List<double>> ryGD;
      public List<List<double>> rySV;
      /// <summary>
      /// One slot per census plus the initial one, written at index scene.ctCensus by gv/pgv.
      /// </summary>
      public double[] rtpoints;

      //variables below are computed for calculations in runtime
      public double het;
      public double hom;
      public double alleles;
      public List<List<double>> afreq;
      public List<List<double>> cumAFreq;
      /// <summary>
      /// Per-locus allele frequency rows. Row scene.nnloci receives mtDNA frequencies at the final
      /// census.
      /// </summary>
      public List<List<double>> freq;
      public List<List<double>> surv;
      public List<List<double>> sfreq;
      public Determin det;
      public v10Project vpj;

      /// <summary>
      /// The try/catch pattern used throughout sets vpj.v10Error only while it still reads "OK", so
      /// the first error message in a run is kept. vpj is assigned before the try so that the catch
      /// can reach it.
      /// </summary>
      public Population(Scenario sc, int indx, String pname) {
         scene = sc;
         vpj = sc.vpj;
         try {
            name = pname;
            popIndx = indx;
            fba = sc.fba;
            mba = sc.mba;
            fmaxba = sc.fmaxba;
            mmaxba = sc.mmaxba;
            evpopcorr = sc.evpopcorr;

            // Only allocated when real-time graphs are enabled, so gv and pgv check the same flag
            // before writing to it.
            if (vpj.rtGraphs) {
               rtpoints = new double[sc.nYears * sc.nCensus + 1];
            }
            // Every input list starts empty. defaultPopulation or copyPopulation must fill them
            // before any rate lookup indexes them.
            psfuncs = new List<statevar>();
            litsz = new List<object>();
            broods = new List<object>();
            dffun = new List<object>();
            dfvarfun = new List<object>();
            dmfun = new List<object>();
            dmvarfun = new List<object>();
            cats = new List<catastrophe>();

            m0 = new List<int>();
            f0 = new List<int>();
            pm0 = new List<double>();
            pf0 = new List<double>();
            hffun = new List<object>();
            hmfun = new List<object>();
            sffun = new List<object>();
            smfun = new List<object>();
            anims = new List<Animal>();
         }
         catch {
            if (vpj.v10Error == "OK") {
               vpj.v10Error = "Error in Population constructor";
            }
         }
      }

      /// <summary>
      /// Fills the empty input lists with default values, sized from the scenario's current
      /// maxBroods, maxLitSize, ncats, fba, mba and maxage. Calling it on lists that are already
      /// filled appends a second set of entries instead of replacing the first.
      /// </summary>
      public bool defaultPopulation() {
         try {
            // broods ends up with maxBroods+1 entries, and litsz with maxLitSize+1 zeros.
            for (int i = 0; i < scene.maxBroods; i++) {
               broods.Add(0.0);
            }
            broods.Add(100.0);
            for (int i = 0; i <= scene.maxLitSize; i++) {
               litsz.Add(0.0);
            }
            for (int i = 0; i < scene.ncats; i++) {
               catastrophe cat = new catastrophe();
               cat.local = true;
               cat.cfreqfunc = 1.0;
               cat.lcsfunc = 1.0;
               cat.dcsfunc = 1.0;
               cats.Add(cat);
            }
            // Index 0 of each survival list holds the first-year value (50, variation 10), and
            // indices 1..fba hold 10 and 3. Each list therefore has fba+1 entries, matching the nf
            // classes.
            dffun.Add(50.0);
            dfvarfun.Add(10.0);
            hffun.Add(0.0);
            sffun.Add(0.0);
            for (int i = 1; i <= fba; i++) {
               dffun.Add(10.0);
               dfvarfun.Add(3.0);
               hffun.Add(0.0);
               sffun.Add(0.0);
            }
            // Hermaphroditic scenarios get no male lists at all, so every male-rate lookup is
            // guarded by the same MateSystem test.
            if (scene.mp != MateSystem.Hermaphroditic) {
               hmfun.Add(0.0);
               smfun.Add(0.0);
               dmfun.Add(50.0);
               dmvarfun.Add(10.0);
               for (int i = 1; i <= mba; i++) {
                  dmfun.Add(10.0);
                  dmvarfun.Add(3.0);
                  hmfun.Add(0.0);
                  smfun.Add(0.0);
               }
            }
            // One initial count and one age proportion per year of age, 0..maxage.
            for (int i = 0; i <= scene.maxage; i++) {
               m0.Add(0);
               f0.Add(0);
               pm0.Add(0);
               pf0.Add(0);
            }
         }
         catch {
            if (vpj.v10Error == "OK") {
               vpj.v10Error = "Error in defaultPopulation";
            }
            return false;
         }
         return true;
      }

      /// <summary>
      /// Evaluator and vMacro objects are duplicated so the two populations do not share parsed
      /// state. The test is an exact GetType match, so a derived type is returned unchanged.
      /// Numbers and strings are returned as the same reference.
      /// </summary>
      private object copyObject(object ob) {
         if (ob == null) {
            return null;
         }
         if (ob.GetType() == typeof(Evaluator)) {
            return ((Evaluator)ob).copyEvalSmall();
         }
         if (ob.GetType() == typeof(vMacro)) {
            return scene.copyVMacro((vMacro)ob);
         }
         return ob;
      }

      /// <summary>
      /// Copies the input settings of psource, not its animals or running tallies. psource's lists
      /// must have at least scene.pstates, scene.ncats, fba+1 and (if not hermaphroditic) mba+1
      /// entries, or the indexer throws and the catch returns false.
      /// </summary>
      public bool copyPopulation(Population psource) {
         try {
            psfuncs = new List<statevar>();
            for (int i = 0; i < scene.pstates; i++) {
               statevar newVar = new statevar(psource.psfuncs[i]);
               psfuncs.Add(newVar);
            }
            // The density-dependence settings are assigned directly, not through copyObject, so
            // both populations hold the same objects.
            DDRepro = psource.DDRepro;
            DDP0 = psource.DDP0;
            DDPK = psource.DDPK;
            DDAllee = psource.DDAllee;
            DDSlope = psource.DDSlope;
            reprofun = copyObject(psource.reprofun);
            reprovarfun = copyObject(psource.reprovarfun);
            broods = new List<object>();
            foreach (object o in psource.broods) {
               broods.Add(copyObject(o));
            }
            litmeanfun = copyObject(psource.litmeanfun);
            litsdfun = copyObject(psource.litsdfun);
            // A null litsz in the source stays null here rather than becoming an empty list.
            if (psource.litsz != null) {
               litsz = new List<object>();
               foreach (object o in psource.litsz) {
                  litsz.Add(copyObject(o));
               }
            }
            else {
               litsz = null;
            }
            cats = new List<catastrophe>();
            for (int i = 0; i < scene.ncats; i++) {
               catastrophe cat = new catastrophe();
               catastrophe oldcat = psource.cats[i];
               cat.local = oldcat.local;
               cat.cfreqfunc = copyObject(oldcat.cfreqfunc);
               cat.lcsfunc = copyObject(oldcat.lcsfunc);
               cat.dcsfunc = copyObject(oldcat.dcsfunc);
               cats.Add(cat);
            }
            dffun = new List<object>();
            dfvarfun = new List<object>();
            dmfun = new List<object>();
            dmvarfun = new List<object>();
            hffun = new List<object>();
            sffun = new List<object>();
            hmfun = new List<object>();
            smfun = new List<object>();
            // Indices run 0..fba inclusive to match the fba+1 entries that defaultPopulation
            // creates.
            for (int i = 0; i <= fba; i++) {
               dffun.Add(copyObject(psource.dffun[i]));
               dfvarfun.Add(copyObject(psource.dfvarfun[i]));
               hffun.Add(copyObject(psource.hffun[i]));
               sffun.Add(copyObject(psource.sffun[i]));
            }
            if (scene.mp != MateSystem.Hermaphroditic) {
               for (int i = 0; i <= mba; i++) {
                  dmfun.Add(copyObject(psource.dmfun[i]));
                  dmvarfun.Add(copyObject(psource.dmvarfun[i]));
                  hmfun.Add(copyObject(psource.hmfun[i]));
                  smfun.Add(copyObject(psource.smfun[i]));
               }
            }

            polygfun = copyObject(psource.polygfun);
            mbreed = psource.mbreed;
            msuccess = psource.msuccess;

            clonal = copyObject(psource.clonal);
            N0func = copyObject(psource.N0func);
            N0 = psource.N0;
            // Initial counts and age proportions are copied element by element, so editing this
            // population's lists leaves psource untouched.
            m0 = new List<int>();
            f0 = new List<int>();
            foreach (int i in psource.m0) {
               m0.Add(i);
            }
            foreach (int i in psource.f0) {
               f0.Add(i);
            }
            pm0 = new List<double>();
            pf0 = new List<double>();
            foreach (double d in psource.pm0) {
               pm0.Add(d);
            }
            foreach (double d in psource.pf0) {
               pf0.Add(d);
            }
            Kbase = psource.Kbase;
            kvarfun = copyObject(psource.kvarfun);
            KChange = psource.KChange;
            dKY = psource.dKY;
            dK = psource.dK;
            harvest = psource.harvest;
            harvStart = psource.harvStart;
            harvEnd = psource.harvEnd;
            harvIncr = psource.harvIncr;
            hdensfun = copyObject(psource.hdensfun);
            hcritfun = copyObject(psource.hcritfun);
            supp = psource.supp;
            suppStart = psource.suppStart;
            suppEnd = psource.suppEnd;
            suppIncr = psource.suppIncr;
            sdensfun = copyObject(psource.sdensfun);

            GMcriteria = copyObject(psource.GMcriteria);
            maintainK = psource.maintainK;
            avoidI = psource.avoidI;
            avoidinbr = copyObject(psource.avoidinbr);
            MKpair = psource.MKpair;
            MKdynamic = psource.MKdynamic;
            MKstatic = psource.MKstatic;
            setKin = copyObject(psource.setKin);
            setKinFunc = psource.setKinFunc;
            maxnmates = copyObject(psource.maxnmates);
            matefunc = copyObject(psource.matefunc);
            mateSplit = copyObject(psource.mateSplit);
            pairflag = psource.pairflag;
            matetries = psource.matetries;
         }
         catch {
            if (vpj.v10Error == "OK") {
               vpj.v10Error = "Error in copyPopulation";
            }
            return false;
         }
         return true;

      }

      /// <summary>
      /// Takes the gene-management and mating settings from pop. Each expression object is rebuilt
      /// from its ToString() text through scene.translateObject, so this population gets a freshly
      /// translated object rather than a shared one.
      /// </summary>
      public bool getGM(Population pop) {
         try {
            if (pop.GMcriteria == null) {
               GMcriteria = null;
            }
            else {
               // A null source stays null for GMcriteria, maxnmates, matefunc and mateSplit.
               // setKin instead falls back to 0.0.
               GMcriteria = scene.translateObject(pop.GMcriteria.ToString());
            }
            maintainK = pop.maintainK;
            avoidI = pop.avoidI;
            avoidinbr = scene.translateObject(pop.avoidinbr.ToString());
            MKpair = pop.MKpair;
            MKdynamic = pop.MKdynamic;
            MKstatic = pop.MKstatic;
            if (pop.setKin == null) {
               setKin = 0.0;
            }
            else {    
               setKin = scene.translateObject(pop.setKin.ToString());
            }
            if (pop.maxnmates == null) {
               maxnmates = null;
            }
            else {
               maxnmates = scene.translateObject(pop.maxnmates.ToString());
            }
            if (pop.matefunc == null) {
               matefunc = null;
            }
            else {
               matefunc = scene.translateObject(pop.matefunc.ToString());
            }
            pairflag = pop.pairflag;
            matetries = pop.matetries;
            if (pop.mateSplit == null) {
               mateSplit = null;
            }
            else {
               mateSplit = scene.translateObject(pop.mateSplit.ToString());
            }
         }
         catch {
            if (vpj.v10Error == "OK") {
               vpj.v10Error = "Error in getGM";
            }
            return false;
         }
         return true;
      }

      /// <summary>
      /// Creates the starting individuals from f0 and m0, oldest ages first and females before
      /// males. Each animal gets this population, null parents and the sentinel -1.0 as its last
      /// argument. A null result is treated as failure.
      /// </summary>
      public bool setpop() {
         try {
            for (int age = scene.maxage; age >= 0; age--) {  //female
               for (int k = 0; k < f0[age]; k++) {
                  if (new Animal(this, null, null, Sex.Female, age, -1.0) == null) {
                     if (vpj.v10Error == "OK") {
                        vpj.v10Error = "Error in setpop";
                     }
                     return false;
                  }
               }
            }
            // Hermaphroditic runs create only the female pass, so m0 is ignored.
            if (scene.mp != MateSystem.Hermaphroditic) {
               for (int age = scene.maxage; age >= 0; age--) {  //male
                  for (int k = 0; k < m0[age]; k++) {
                     if (new Animal(this, null, null, Sex.Male, age, -1.0) == null) {
                        if (vpj.v10Error == "OK") {
                           vpj.v10Error = "Error in setpop";
                        }
                        return false;
                     }
                  }
               }
            }
         }
         catch {
            if (vpj.v10Error == "OK") {
               vpj.v10Error = "Error in setpop";
            }
            return false;
         }
         return true;
      }

      /// <summary>
      /// Population-based counterpart of setpop. nff and nmm must already be allocated with
      /// maxage+1 slots; the male array is left alone for hermaphroditic runs.
      /// </summary>
      public bool pb_setpop() {
         for (int i = 0; i <= scene.maxage; i++) {
            nff[i] = f0[i];
            if (scene.mp != MateSystem.Hermaphroditic) {
               nmm[i] = m0[i];
            }
         }
         return true;
      }

      /// <summary>
      /// Converts an initial-size setting to a number, then hands it to the double overload. Boxed
      /// int and double are used directly. A string is translated into an expression first.
      /// </summary>
      public bool distributeAges(object on0) {
         double dn0;
         if (on0.GetType() == typeof(int) || on0.GetType() == typeof(double)) {
            dn0 = Convert.ToDouble(on0);
         }
         else {
            if (on0.GetType() == typeof(string)) {
               on0 = scene.translateObject(on0);
            }
            // An Evaluator is evaluated against zeroed scenario variables plus this population's
            // index and state variables, so those must be loaded before scene.initEvaluator and
            // GetObjVal.
            if (on0.GetType() == typeof(Evaluator)) {
               scene.fill0SCvars();
               if (!fill0PopVars()) {
                  return false;
               }
               scene.initEvaluator((Evaluator)on0, true);
            }
            dn0 = scene.GetObjVal(on0);
         }
         return distributeAges(dn0);
      }

      /// <summary>
      /// Splits dn0 animals across ages using pf0 and pm0 as weights, normalised by their combined
      /// sum. The running total dsum and the assigned total k1 carry on from females into males, so
      /// rounding never drifts. Example: dn0=10, pf0=pm0=[0.5,0.5] gives sum 2; the female steps
      /// give dsum 2.5 then 5, which round to cumulative 3 and 5, so f0=[3,2]; the male steps give
      /// dsum 7.5 and 10, so m0=[3,2], a total of exactly 10.
      /// </summary>
      public bool distributeAges(double dn0) {
         try {
            double sum = 0;
            double dsum = 0;
            int k1;
            // In hermaphroditic runs pm0 is left out of the sum, so females receive all dn0
            // animals.
            if (scene.mp != MateSystem.Hermaphroditic) {
               for (int i = 0; i < pm0.Count; i++) {
                  sum += pm0[i];
               }
            }
            for (int i = 0; i < pf0.Count; i++) {
               sum += pf0[i];
            }
            //distribute ages
            //will be modified by N0f() in getMatingLists 

            f0.Clear();
            // Both pf0 and pm0 must have at least maxage+1 entries. A zero total weight makes each
            // share NaN before the int cast.
            k1 = 0;
            for (int i = 0; i <= scene.maxage; i++) {
               dsum += dn0 * pf0[i] / sum;
               int k2 = ((int)(0.5 + dsum)) - k1;
               k1 += k2;
               f0.Add(k2);
            }
            if (scene.mp != MateSystem.Hermaphroditic) {
               m0.Clear();
               for (int i = 0; i <= scene.maxage; i++) {
                  dsum += dn0 * pm0[i] / sum;
                  int k2 = ((int)(0.5 + dsum)) - k1;
                  k1 += k2;
                  m0.Add(k2);
               }
            }
         }
         catch {
            if (vpj.v10Error == "OK") {
               vpj.v10Error = "Error assigning age distribution";
            }
            return false;
         }
         return true;
      }

      //--------------------DYNAMICS--------------------------------

      public List<double> growN() {
         // The deterministic projection over scene.nYears starts from N0 and det.initk. det must
         // be set before this is called.
         return det.growN(scene.nYears, N0, det.initk);
      }

      /// <summary>
      /// Recounts the living population into nm/nf and the cached totals, and returns the total.
      /// Every other method that reads mN or the age arrays relies on this having run first in the
      /// current step.
      /// </summary>
      public int counts() {
         int k = 0;
         int km = 0;
         int kf = 0;
         for (int i = 0; i <= mba; i++) nm[i] = 0;
         for (int i = 0; i <= fba; i++) nf[i] = 0;
         // Individual mode: only alive animals are counted, indexed by their age class ageB. An
         // animal of a sex other than Male or Female adds to the total but to neither sex count.
         if (!scene.popbase) {
            foreach (Animal animal in anims) {
               if (animal.alive) {
                  k++;
                  if (animal.sex == Sex.Male) {
                     km++;
                     nm[animal.ageB]++;
                  }
                  if (animal.sex == Sex.Female) {
                     kf++;
                     nf[animal.ageB]++;
                  }
               }
            }
         }
         else {
            // Population mode: pb_Tally fills nm/nf from nmm/nff and returns the total over all
            // ages. The sex totals are then summed from the age-class arrays.
            k = pb_Tally();
            for (int i = 0; i <= mba; i++) {
               km += nm[i];
            }
            for (int i = 0; i <= fba; i++) {
               kf += nf[i];
            }
         }
         mN = k;
         mNfemales = kf;
         mNmales = km;
         return k;
      }

      /// <summary>
      /// Reading N recounts every time. Use Nn for the cached value when counts() has just run.
      /// </summary>
      public int N {
         get {
            return counts();
         }
      }

      public int Nn {
         get {
            return mN;
         }
      }

      public int Nfemales {
         get {
            return mNfemales;
         }
      }
      public int Nmales {
         get {
            return mNmales;
         }
      }

      /// <summary>
      /// Sets and returns pextinct using the totals from the last counts() call. Under the one-sex
      /// definition the loss of either sex counts as extinction. Otherwise the scenario's
      /// extinction expression is evaluated and any value above 0.1 counts as extinct.
      /// </summary>
      public bool isextinct() {
         if (scene.ExtDef1Sex) {
            // With the one-sex definition, extinction means either sex is absent; hermaphroditic
            // populations have no males, so only females are checked.
            pextinct = ((scene.mp != MateSystem.Hermaphroditic && mNmales == 0) || mNfemales == 0);
            return pextinct;
         }
         if (scene.GetObjVal(scene.ExtDef) > 0.1) {
            pextinct = true;
            return true;
         }
         pextinct = false;
         return false;
      }

      /// <summary>
      /// Nreport, Hreport and PSreport each write one text line per run. Year 0 starts a new line,
      /// and later years append "; value". Output is skipped when scene.ST is set without
      /// STAllOutput.
      /// </summary>
      private bool Nreport(int y) {
         if (scene.ST && !scene.STAllOutput) {
            return true;
         }
         try {
            if (y == 0) {
               NWriter.WriteLine();
               NWriter.Write(mN.ToString());
            }
            else {
               NWriter.Write("; " + mN.ToString());
            }
         }
         catch {
            if (vpj.v10Error == "OK") {
               vpj.v10Error = "Error in Nreport";
            }   
            return false;
         }
         return true;
      }

      private bool Hreport(int y, double he) {
         if (scene.ST && !scene.STAllOutput) {
            return true;
         }
         try {
            if (y == 0) {
               HWriter.WriteLine();
               HWriter.Write(he.ToString("0.0000"));
            }
            else {
               HWriter.Write("; " + he.ToString("0.0000"));
            }
         }
         catch {
            if (vpj.v10Error == "OK") {
               vpj.v10Error = "Error in Hreport";
            }
            return false;
         }
         return true;
      }

      /// <summary>
      /// One writer per output state variable. scene.outPSvars must not exceed psstates.Length or
      /// the PSWriter length.
      /// </summary>
      private bool PSreport(int y) {
         if (scene.ST && !scene.STAllOutput) {
            return true;
         }
         try {
            for (int i = 0; i < scene.outPSvars; i++) {
               if (y == 0) {
                  PSWriter[i].WriteLine();
                  PSWriter[i].Write(psstates[i].ToString("0.0000"));
               }
               else {
                  PSWriter[i].Write("; " + psstates[i].ToString("0.0000"));
               }
            }
         }
         catch {
            if (vpj.v10Error == "OK") {
               vpj.v10Error = "Error in PSreport";
            }
            return false;
         }
         return true;
      }

      /// <summary>
      /// Writes one census row shared by all populations. Population 0 opens the row with the
      /// iteration header (year 0 only), year and optional census index. Each population appends
      /// its own columns. The last population, index nPops-1, ends the line, so populations must be
      /// reported in index order.
      /// </summary>
      public bool yreport(int y, int ctc) {
         if (scene.ST && !scene.STAllOutput) { return true; }
         try {
            int rp = scene.run + 1;
            if (popIndx == 0) { //print global info
               if (y == 0) {
                  scene.YrWriter.WriteLine("Iteration " + rp.ToString());
               }
               scene.YrWriter.Write(y.ToString());
               if (scene.nCensus > 1) {
                  scene.YrWriter.Write("; " + ctc.ToString());
               }
            }
            // kt counts the youngest animals: class 0, plus class 1 when there are more than two
            // classes. It does the same for males unless the run is hermaphroditic.
            int kt = nf[0];
            if (fba > 1) {
               kt += nf[1];
            }
            if (scene.mp != MateSystem.Hermaphroditic) {
               kt += nm[0];
               if (mba > 1) {
                  kt += nm[1];
               }
            }
            // Columns after N are adults (the terminal classes), then the remainder, then kt.
            // Example: mN=100, nm[mba]=30, nf[fba]=35, kt=20 gives 30; 35; 15; 20. Hermaphroditic
            // rows write 0 for adult males.
            scene.YrWriter.Write("; " + mN.ToString() + "; ");
            if (scene.mp != MateSystem.Hermaphroditic) {
               scene.YrWriter.Write(nm[mba].ToString() + "; " + nf[fba].ToString() + "; " + (mN - (nm[mba] + nf[fba] + kt)).ToString() + "; " + kt.ToString() + "; ");
            }
            else {
               scene.YrWriter.Write("0; " + nf[fba].ToString() + "; " + (mN - (nf[fba] + kt)).ToString() + "; " + kt.ToString() + "; ");
            }
            scene.YrWriter.Write(npairs.ToString() + "; " + nbroods.ToString() + "; " + nprogeny.ToString() + "; ");
            scene.YrWriter.Write(nimmigrants.ToString() + "; " + nemigrants.ToString() + "; " + nharvested.ToString() + "; " + nsupplemented.ToString());
            scene.YrWriter.Write("; " + ntruncated.ToString());
            // Global state variables come before this population's state variables. Both use three
            // decimals, unlike the four used in the per-run files.
            for (int i = 0; i < scene.gstates; i++) {
               scene.YrWriter.Write("; " + scene.gsvars[i].ToString("0.000"));
            }
            for (int i = 0; i < scene.pstates; i++) {
               scene.YrWriter.Write("; " + psstates[i].ToString("0.000"));
            }
            if (popIndx == nPops - 1) {
               scene.YrWriter.WriteLine();
            }
         }
         catch {
            if (vpj.v10Error == "OK") {
               vpj.v10Error = "Error in yreport";
            }
            return false;
         }
         return true;
      }

      /// <summary>
      /// Returns the cumulative distribution, across runs, of each run's minimum N over census
      /// indices 0..yQ. When ryN is empty it first loads the N files, and it returns an empty list
      /// if that fails.
      /// </summary>
      public List<double> getQuasi(int yQ) {
         //yQ (from s_qtNyr, default=0) is one less than number of years at which qualis are calculated
         if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0) {
            if (!scene.readNfiles()) {
               return new List<double>();
            }
         }
         // yQ of 0, or one past the data, means the last census. Example: a run with N 50, 40, 45
         // and yQ=0 becomes yQ=2 and contributes 40.
         if (yQ == 0 || yQ >= ryN[0].Count) {
            yQ = ryN[0].Count - 1;
         }
         List<int> rN = new List<int>();
         int q1, i, q2;
         for (q2 = 0; q2 < ryN.Count; q2++) {
            q1 = ryN[q2][0];
            for (i = 1; i <= yQ; i++) {
               if (q1 > ryN[q2][i]) {
                  q1 = ryN[q2][i];
               }
            }
            rN.Add(q1);
         }
         return stats.cumFreqDistN(rN);
      }

      /// <summary>
      /// Like getQuasi, but uses each run's N at census yQ rather than the minimum up to it.
      /// </summary>
      public List<double> getQuasiTerm(int yQ) {
         //yQ (from s_qtNyr, default=0) is one less than number of years at which qualis are calculated
         if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0) {
            if (!scene.readNfiles()) {
               return new List<double>();
            }
         }
         if (yQ == 0 || yQ >= ryN[0].Count) {
            yQ = ryN[0].Count - 1;
         }
         return stats.cumFreqDistN(stats.subList(ryN, yQ));
      }

      //bin/binsize may be 0
      //bins are defined as those values less than or equal to their index
      //  so (0-bin, 1-bin, 2-bin...
      //returns an array of double[2], with bin index (0 for N=0), and frequency
      //calculates cumulative frequencies
      public List<double[]> getQuasiBin(int yQ, int bin) {
         // Each returned entry is {N, cumulative frequency}. An entry for N=0 is added only when
         // its frequency is nonzero, and a final entry always carries the last cumulative value.
         List<double[]> freqs = new List<double[]>();
         double[] d = new double[2];

         if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0) {
            if (!scene.readNfiles()) {
               return freqs;
            }
         }
         if (yQ == 0 || yQ >= ryN[0].Count) {
            yQ = ryN[0].Count - 1;
         }
         List<int> rN = new List<int>();
         int q1, i, q2;
         for (q2 = 0; q2 < ryN.Count; q2++) {
            q1 = ryN[q2][0];
            for (i = 1; i <= yQ; i++) {
               if (q1 > ryN[q2][i]) {
                  q1 = ryN[q2][i];
               }
            }
            rN.Add(q1);
         }
         // With no runs there is nothing to bin.
         if (rN.Count == 0) {
            return freqs;
         }
         List<double> cumN = stats.cumFreqDistN(rN);

         if (cumN[0] > 0) {
            d[0] = 0;
            d[1] = cumN[0];
            freqs.Add(d);
         }
         // Automatic bin width is i0*(max-min)/n in integer arithmetic, where i0 depends on the
         // number of runs. Example: 25 runs spanning N 0..100 gives 4*100/25=16. Fewer than 10
         // runs use n=10 and i0=1, so the width is range/10.
         if (bin == 0) { //try to find a reasonable bin size
            int t0, t1;
            t0 = stats.minList(rN);
            t1 = stats.maxList(rN);
            int n = rN.Count;
            int i0 = 5;
            if (n > 29) {
               i0 = 5;
            }
            else if (n < 10) {
               n = 10;
               i0 = 1;
            }
            else if (n < 20) {
               i0 = 3;
            }
            else if (n < 30) {
               i0 = 4;
            }
            bin = i0 * (t1 - t0) / n;
         }
         // A width below 1, including an automatic width of 0 when every run has the same N, is
         // raised to 1.
         if (bin < 1) {
            bin = 1;
         }
         // Points at multiples of bin are skipped until the first nonzero cumulative value, so the
         // curve does not begin with a run of zeros. Once a nonzero point has been seen, every
         // later point is emitted.
         bool nzz = freqs.Count > 0;
         for (i = bin; i < cumN.Count - 1; i += bin) {
            if (cumN[i] > 0) {
               nzz = true;
            }
            if (nzz) {
               d = new double[2];
               d[0] = i;
               d[1] = cumN[i];
               freqs.Add(d);
            }
         }
         //always do the last one
         d = new double[2];
         // i is the first multiple of bin at or past cumN.Count-1, so the final x can lie beyond
         // the last N observed.
         d[0] = i;
         d[1] = cumN[cumN.Count - 1];
         freqs.Add(d);
         return freqs;
      }

      /// <summary>
      /// Same binning as getQuasiBin, but over each run's N at census yQ instead of its minimum.
      /// </summary>
      public List<double[]> getQuasiBinTerm(int yQ, int bin) {
         List<double[]> freqs = new List<double[]>();
         double[] d = new double[2];

         if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0) {
            if (!scene.readNfiles()) {
               return freqs;
            }
         }
         // Checked again after loading, because the N series may still be empty after a successful
         // read.
         if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0) {
            return freqs;
         }
         if (yQ == 0 || yQ >= ryN[0].Count) {
            yQ = ryN[0].Count - 1;
         }
         List<int> rN = stats.subList(ryN, yQ);
         if (rN.Count == 0) {
            return freqs;
         }
         List<double> cumN = stats.cumFreqDistN(rN);

         if (cumN[0] > 0) {
            d[0] = 0;
            d[1] = cumN[0];
            freqs.Add(d);
         }
         //Here we must worry about getting ALL of the freqs, whether or not N>0;
         //temptation is to build and edit a new array with bin=1
         if (bin == 0) { //try to find a reasonable bin size
            int t0, t1;
            t0 = stats.minList(rN);
            t1 = stats.maxList(rN);
            int n = rN.Count;
            int i0 = 5;
            if (n > 29) {
               i0 = 5;
            }
            else if (n < 10) {
               n = 10;
               i0 = 1;
            }
            else if (n < 20) {
               i0 = 3;
            }
            else if (n < 30) {
               i0 = 4;
            }
            bin = i0 * (t1 - t0) / n;
         }
         if (bin < 1) {
            bin = 1;
         }
         bool nzz = freqs.Count > 0;
         int i;
         for (i = bin; i < cumN.Count - 1; i += bin) {
            if (cumN[i] > 0) {
               nzz = true;
            }
            if (nzz) {
               d = new double[2];
               d[0] = i;
               d[1] = cumN[i];
               freqs.Add(d);
            }
         }
         //always do the last one
         d = new double[2];
         d[0] = i;
         d[1] = cumN[cumN.Count - 1];
         freqs.Add(d);
         return freqs;
      }

      /// <summary>
      /// Plain (non-cumulative) frequency distribution of N across runs at census yr. yr of 0 means
      /// the last census.
      /// </summary>
      public List<double> getNdist(int yr) {
         if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0) {
            if (!scene.readNfiles()) {
               return new List<double>();
            }
         }
         if (yr == 0 || yr >= ryN[0].Count) {
            yr = ryN[0].Count - 1;
         }
         return stats.freqDistN(stats.subList(ryN, yr));
      }

      /// <summary>
      /// Builds a binned, non-cumulative histogram of N at census yr for plotting. Extinct runs
      /// (index 0) get their own point only when nonzero, and the remaining counts are binned and
      /// framed by zero-height end points.
      /// </summary>
      public List<double[]> getNbinDist(int yr, int bin) {
         List<double[]> freqs = new List<double[]>();
         double[] d = new double[2];

         if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0) {
            if (!scene.readNfiles()) {
               return freqs;
            }
         }
         if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0) {
            return freqs;
         }
         if (yr == 0 || yr >= ryN[0].Count) {
            yr = ryN[0].Count - 1;
         }
         List<int> rN = stats.subList(ryN, yr);
         List<double> fN = stats.freqDistN(rN);
         if (fN[0] > 0) {
            d[0] = 0;
            d[1] = fN[0];
            freqs.Add(d);
         }
         fN.RemoveAt(0);  //we only analyze it above
         if (fN.Count == 0) {
            return freqs;
         }
         // Automatic bin width uses the same rule as getQuasiBin, applied to rN after
         // stats.trimList. It is skipped when nothing remains.
         if (bin == 0) { //try to find a reasonable bin size
            rN = stats.trimList(rN);
            int n = rN.Count;
            if (n > 0) {
               int t0, t1;
               t0 = stats.minList(rN);
               t1 = stats.maxList(rN);
               int i0 = 5;
               if (n > 29) {
                  i0 = 5;
               }
               else if (n < 10) {
                  n = 10;
                  i0 = 1;
               }
               else if (n < 20) {
                  i0 = 3;
               }
               else if (n < 30) {
                  i0 = 4;
               }
               bin = i0 * (t1 - t0) / n;
            }
         }
         if (bin < 1) {
            bin = 1;
         }
         //use fdata here to make the y increasing, and then trim off the zeros, so that there are no undefined
         //   parts of the graph; apply same trimming procedure in the graph program
         fN = stats.binData(fN, bin);
         // ct is the number of bins that stats.trimList removed. The surviving bins are shifted
         // right by that many widths so each keeps its original x position.
         int ct = fN.Count;

         fN = stats.trimList(fN);
         ct -= fN.Count;
         // A zero-height opening point at ct*bin is added when trimming removed bins or when no
         // extinct point was emitted, so the plot starts from zero.
         if (freqs.Count == 0 || ct > 0) { //need to display only if frequency is nonzero
            d = new double[2];
            d[0] = ct * bin;
            d[1] = 0;
            freqs.Add(d);
         }
         //bins biased upward (if i bin=2, i>0 applies to 3 & 4);  should not apply to count 0
         for (int i = 0; i < fN.Count; i++) {
            d = new double[2];
            // Bin i covers the counts that follow the previous edge and is plotted at its upper
            // edge. Example: bin=5, ct=2 puts the first bar at x=15, after the opening point at
            // 10.
            d[0] = (i + 1 + ct) * bin;
            d[1] = fN[i];
            freqs.Add(d);
         }
         d = new double[2];
         // A closing zero point one width past the last bar ends the plot at zero.
         d[0] = (fN.Count + 1 + ct) * bin;
         d[1] = 0;
         freqs.Add(d);
         return freqs;
      }

      /// <summary>
      /// Frequency distribution of this population's per-run extinction times from scene.rTEs,
      /// loaded from the run files when empty. Entry 0 is forced to 0, so values of 0 do not show
      /// in the distribution.
      /// </summary>
      public List<double> getTEdist() {
         List<int> li = new List<int>();
         if (scene.rTEs == null || scene.rTEs.Count == 0 || scene.rTEs[popIndx] == null || scene.rTEs[popIndx].Count == 0) {
            if (!scene.readTERunfiles()) {
               return new List<double>();
            }
         }
         foreach (int i in scene.rTEs[popIndx]) {
            li.Add(i);
         }
         List<double> fN = stats.freqDistN(li);
         // freqDistN must return at least one entry here, or this assignment throws.
         fN[0] = 0;
         return fN;
      }

      /// <summary>
      /// Binned version of getTEdist. Unlike getNbinDist, it always emits the opening zero point,
      /// because there is no separate zero category.
      /// </summary>
      public List<double[]> getTEbinDist(int bin) {
         List<int> li = new List<int>();
         List<double[]> freqs = new List<double[]>();
         double[] d = new double[2];

         if (scene.rTEs == null || scene.rTEs.Count == 0 ||scene.rTEs[popIndx] == null || scene.rTEs[popIndx].Count == 0) {
            if (!scene.readTERunfiles()) {
               return freqs;
            }
         }
         foreach (int i in scene.rTEs[popIndx]) {
            li.Add(i);
         }
         List<double> fN = stats.freqDistN(li);
         if (fN.Count == 0) {
            return freqs;
         }
         fN.RemoveAt(0);
         if (fN.Count == 0) {
            return freqs;
         }

         if (bin == 0) { //try to find a reasonable bin size
            li = stats.trimList(li);
            int n = li.Count;
            if (n > 0) {
               int t0, t1;
               t0 = stats.minList(li);
               t1 = stats.maxList(li);
               int i0 = 5;
               if (n > 29) {
                  i0 = 5;
               }
               else if (n < 10) {
                  n = 10;
                  i0 = 1;
               }
               else if (n < 20) {
                  i0 = 3;
               }
               else if (n < 30) {
                  i0 = 4;
               }
               bin = i0 * (t1 - t0) / n;
            }
         }
         if (bin < 1) {
            bin = 1;
         }
         //use fdata here to make the y increasing, and then trim off the zeros, so that there are no undefined
         //   parts of the graph; apply same trimming procedure in the graph program
         fN = stats.binData(fN, bin);
         int ct = fN.Count;
         fN = stats.trimList(fN);
         ct -= fN.Count;

         //need to display zero frequency whether or not there are 0 frequencies
         d = new double[2];
         // Positions follow the same shifted upper-edge rule as getNbinDist. The opening and
         // closing points have zero height.
         d[0] = ct * bin;
         d[1] = 0;
         freqs.Add(d);
         //bins biased upward (if i bin=2, i>0 applies to 3 & 4);  should not apply to count 0
         for (int i = 0; i < fN.Count; i++) {
            d = new double[2];
            d[0] = (i + 1 + ct) * bin;
            d[1] = fN[i];
            freqs.Add(d);
         }
         d = new double[2];
         d[0] = (fN.Count + 1 + ct) * bin;
         d[1] = 0;
         freqs.Add(d);
         return freqs;
      }

      /// <summary>
      /// Unlike the distribution methods, yr=0 here means census 0; only an index past the end is
      /// clamped to the last census. A failed file load returns 0.
      /// </summary>
      public double getNpercentile(double pct, int yr) {
         if (ryN == null || ryN.Count == 0 || ryN[0] == null || ryN[0].Count == 0) {
            if (!scene.readNfiles()) {
               return 0;
            }
         }
         if (yr >= ryN[0].Count) {
            yr = ryN[0].Count - 1;
         }
         return stats.percentile(stats.subList(ryN, yr), pct);
      }

      /// <summary>
      /// Same as getNpercentile, for the gene-diversity series in ryGD, which is loaded by
      /// scene.readGDfiles when empty.
      /// </summary>
      public double getGDpercentile(double pct, int yr) {
         if (ryGD == null || ryGD.Count == 0 || ryGD[0] == null || ryGD[0].Count == 0) {
            if (!scene.readGDfiles()) {
               return 0;
            }
         }
         if (yr >= ryGD[0].Count) {
            yr = ryGD[0].Count - 1;
         }
         return stats.percentile(stats.subList(ryGD, yr), pct);
      }

      /// <summary>
      /// rySV holds one state variable at a time. Names starting with "GS" load global-state files,
      /// and any other name loads population-state files. Any exception, including an out-of-range
      /// index, yields 0.
      /// </summary>
      public double getSVpercentile(string svar, double pct, int yr) {
         //if not initialized, call ReadPSfiles first
         try {
            if (rySV == null || rySV.Count == 0 || rySV[0] == null || rySV[0].Count == 0) {
               // Files are only read when rySV is empty, so a different svar reuses whatever
               // variable was loaded before.
               if (svar.StartsWith("GS")) {
                  if (!scene.readGSfiles(svar)) {
                     return 0;
                  }
               }
               else {
                  if (!scene.readPSfiles(svar)) {
                     return 0;
                  }
               }
            }
            if (yr >= rySV[0].Count) {
               yr = rySV[0].Count - 1;
            } 
            return stats.percentile(stats.subList(rySV, yr), pct);
         }
         catch {
            return 0;
         }
      }

      /// <summary>
      /// Gene diversity from kinship: 1 minus the mean kinship over all ordered pairs of living
      /// animals, self-pairs included. Example: two animals with self-kinship 0.5 and kinship 0 to
      /// each other give a sum of 1, divided by 4, so 0.75. Kinships must already have been
      /// computed (scene.iflag), otherwise it returns -1 and records the error.
      /// </summary>
      private double gvK() {
         if (!scene.iflag) {
            if (vpj.v10Error == "OK") {
               vpj.v10Error = "Attempt to calculate MK-based Gene Diversity, but kinships were not calculated.";
            }
            return -1;
         }
         // When scene.UMK is set, the weighted version below is used instead.
         if (scene.UMK) { 
            return gvUMK(); 
         }
         double sump = 0;
         double k = 0;
         // Quadratic in anims.Count, dead entries included, since both loops scan the whole list.
         for (int i = 0; i < anims.Count; i++) {
            Animal ai = anims[i];
            if (ai.alive) {
               k++;
               for (int ii = 0; ii < anims.Count; ii++) {
                  Animal aii = anims[ii];
                  if (aii.alive) {
                     double kin = scene.getKinship(ai, aii);
                     sump += kin;
                  }
               }
            }
         }
         if (k == 0) { return 0; }

         // k counts living animals, so dividing by k*k averages over every ordered pair.
         sump /= (k * k);
         return 1.0 - sump;
      }

      /// <summary>
      /// Like gvK, but each pair's kinship is weighted by the product of the two animals' known
      /// values, and the total is divided by the square of the summed known values. Animals whose
      /// known value is 0 are left out entirely. With every known value equal to 1 the result
      /// matches gvK.
      /// </summary>
      private double gvUMK() {
         double sump = 0;
         double k = 0;
         double kini = 1;
         double kinj = 1;

         //known = 1 + .5*(ageInd - 1)  if dams are known
         //        1 + .5*ageInd        if sire and dam are known
         for (int i = 0; i < anims.Count; i++) {
            Animal ai = anims[i];
            if (ai.alive) {
               kini = ai.known;
               if (kini == 0) { continue; }
               // k sums weights rather than counting animals. Example: known values 1 and 0.5 give
               // k=1.5, so the divisor is 2.25.
               k += kini;
               for (int ii = 0; ii < anims.Count; ii++) {
                  Animal aii = anims[ii];
                  if (aii.alive) {
                     kinj = aii.known;
                     if (kinj == 0) { continue; }
                     double kin = scene.getKinship(ai, aii);
                     sump += kin * kini * kinj;
                  }
               }
            }
         }
         if (k == 0) { return 0; }

         sump /= (k * k);
         return 1.0 - sump;
      }

      /// <summary>
      /// Records census scene.ctCensus for the current run. It first writes the enabled per-run
      /// report lines, then adds N, state variables and genetic measures into the sums and sums of
      /// squares in yrcensus, for later means and spreads. Population-based runs stop at pgv
      /// because they carry no genotypes. Mutates ryN, het, hom, alleles and freq.
      /// </summary>
      public bool gv(int y) {
         if (scene.outNFlag && !Nreport(y)) {
            return false;
         }
         if (scene.outPSvars > 0 && !PSreport(y)) {
            return false;
         }
         // Global state variables are shared, so only the last population writes them, once per
         // census.
         if (scene.outGSvars > 0 && popIndx == (nPops - 1) && !scene.GSreport(y)) {
            return false;
         }
         if (scene.popbase) {
            return pgv(y);
         }
         try {
            int c = scene.ctCensus;
            if (vpj.rtGraphs) {
               rtpoints[c] = mN;
            }

            int rp = scene.run;

            // ryN[scene.run] must already exist. Each call appends one census value, so the series
            // index equals the census count.
            ryN[rp].Add(mN);
            census cpop = yrcensus[c];
            // While extinct, and unless the scene asks otherwise, only global variables whose
            // label starts with "SV" keep accumulating. Other state sums then cover surviving runs
            // only.
            if (!pextinct || scene.includeExtinctPSTallies) {
               for (int i = 0; i < scene.pstates; i++) {
                  cpop.spvar[i] += psstates[i];
                  cpop.sspvar[i] += psstates[i] * psstates[i];
               }
               for (int i = 0; i < scene.gstates; i++) {    //SV, GS and GG
                  cpop.sgvar[i] += scene.gsvars[i];
                  cpop.ssgvar[i] += scene.gsvars[i] * scene.gsvars[i];
               }
            }
            else {
               for (int i = 0; i < scene.gstates; i++) {
                  if (scene.gsfuncs[i].Label.StartsWith("SV")) {
                     cpop.sgvar[i] += scene.gsvars[i];
                     cpop.ssgvar[i] += scene.gsvars[i] * scene.gsvars[i];
                  }
               }
            }
            // Zero animals means no genetic tally. The census copy is stored back before returning
            // so the N and state sums are kept.
            if (mN == 0) {
               het = 0;
               hom = 0;
               alleles = 0;
               yrcensus[c] = cpop;
               return true;
            }

            double sumhet = 0;
            double sumfixed = 0;
            double isfx = 0;    //number of alleles summed over loci
            double pr = mN;
            double frac = 1.0 / pr;
            // snn/ssnn include extinct runs that still have animals. sn/ssn below are added only
            // for runs not flagged extinct.
            cpop.snn += pr;
            cpop.ssnn += pr * pr;
            // An extinct run adds to genetic sums only when scene.includeExtinctGDTallies is set.
            if (pextinct) {
               //could desire calculation of heterozygosity at this point
               if (!scene.includeExtinctGDTallies) {
                  yrcensus[c] = cpop;
                  return true;
               }
            }
            else {
               cpop.sn += pr;
               cpop.ssn += pr * pr;
            }
            int nnalleles;
            int ileft, nloci;

            // Loci tallied are [ileft, nloci). tally1locus restricts this to locus 0,
            // tallyWhichLoci caps the count, and tallyOtherLoci skips locus 0.
            nloci = 1;
            if (!scene.tally1locus) {
               nloci = scene.nnloci;
               if (scene.tallyWhichLoci > 0) {
                  nloci = scene.tallyWhichLoci;
               }
            }

            ileft = 0;
            if (scene.tallyOtherLoci) {
               ileft = 1;
            }

            for (int iloc = ileft; iloc < nloci; iloc++) {
               double ishet = 0;   //for heterozygosity
               double isna = 0;    //for number of alleles
               double pt = 0;

               nnalleles = scene.nalleles[iloc];
               // Allele indices are used directly as array indices, so every mAllele and pAllele
               // must be below scene.nalleles for that locus.
               int[] tally = new int[nnalleles];

               foreach (Animal animal in anims) {
						if (!animal.alive) { continue; }  //skip the dead ones
                  tally[animal.loci[iloc].mAllele]++;   //tally both alleles at the locus
                  tally[animal.loci[iloc].pAllele]++;   
                  // pt counts homozygous individuals.
                  if (animal.loci[iloc].mAllele == animal.loci[iloc].pAllele) { 
                     pt++;
                  }
               }
               if (scene.gdistflag) {
                  for (int i = 0; i < nnalleles; i++) {
                     // With gdistflag, freq holds each allele's share of the 2N gene copies:
                     // tally/(2N).
                     freq[iloc][i] =  ((frac / 2) * tally[i]);
                  }
               }
               // frac*tally*tally*0.25*frac equals (tally/2N)^2, so ishet becomes the sum of
               // squared allele frequencies. Example: N=2 with tallies 3 and 1 gives
               // 0.5625+0.0625=0.625, so gene diversity is 0.375.
               for (int i = 0; i < nnalleles; i++) {
                  if (tally[i] > 0) {
                     isna++;
                     //for gene diveresity, add in squared frequency of this allele
                     ishet += frac * tally[i] * tally[i] * .25 * frac;
                  }
               }

               //first compute gene diversity across loci for gene diversity and number of alleles calcs
               pt = 1.0 - pt * frac;
               // pt has just become observed heterozygosity, 1 minus the homozygous fraction.
               // ishet becomes expected heterozygosity, 1 minus the sum of squares.
               ishet = 1.0 - ishet;
               sumhet += ishet;
               sumfixed += pt;
               isfx += isna;
            }
            // Averages over the loci actually tallied. isfx becomes the mean count of alleles
            // present per locus.
            double dLoci = (nloci - ileft);
            sumhet /= dLoci;
            sumfixed /= dLoci;
            isfx /= dLoci;
            // The kinship-based value overrides only the diversity figure. Observed heterozygosity
            // and allele counts still come from genotypes.
            if (scene.mkGDflag) { //replace GD figure by MK-specific calculation
               sumhet = gvK();
            }
            het = 100.0 * sumhet;
            // hom is 100 times the mean homozygous fraction, while het is gene diversity as a
            // percentage.
            hom = 100.0 * (1.0 - sumfixed);
            alleles = isfx;

            if (scene.outHFlag) {
               Hreport(y, sumhet);
            }
            // The census sums use the 0..1 values, not the percentages stored in het and hom.
            cpop.shet += sumhet;
            cpop.sshet += sumhet * sumhet;
            cpop.shobs += sumfixed;
            cpop.sshobs += sumfixed * sumfixed;
            cpop.sna += isfx;
            cpop.ssna += isfx * isfx;
            // For loci nnloci..nloci-1 this counts non-zero alleles over all living animals, then
            // divides by N, giving the mean number of non-zero copies per individual.
            if (scene.lloci > 0) {
               double lfixed = 0;
               foreach (Animal animal in anims) {
						if (!animal.alive) {
							continue;  //skip the dead ones
						}
                  for (int iloc = scene.nnloci; iloc < scene.nloci; iloc++) {
                     if (animal.loci[iloc].mAllele != 0) {
                        lfixed++;
                     }
                     if (animal.loci[iloc].pAllele != 0) {
                        lfixed++;
                     }
                  }
               }
               lfixed *= frac;
               cpop.snl += lfixed;
               cpop.ssnl += lfixed * lfixed;
            }

            // calculate mtDNA alleles
            double mttfd = 0;
            // The mtDNA allele count is stored at index scene.nloci of scene.nalleles, one past
            // the nuclear loci. snmt sums the number of distinct haplotypes present.
            nnalleles = scene.nalleles[scene.nloci];   //mtDNA
            int[] tallymt = new int[nnalleles];
            foreach (Animal animal in anims) {
					if (!animal.alive) { continue; }  //skip the dead ones
               tallymt[animal.mtDNA]++;  //tally mt alleles
            }
            for (int i = 0; i < nnalleles; i++) {
					if (tallymt[i] > 0) {
						mttfd++;
					}
				}
            cpop.snmt += mttfd;
            cpop.ssnmt += mttfd * mttfd;
				yrcensus[c] = cpop;

            // Only at the final census (index nYears*nCensus) are full allele frequencies stored.
            // surv counts, per allele, the runs in which it is still present, and sfreq sums its
            // frequency across those runs.
            if (c == (scene.nYears * scene.nCensus)) {
               //calculate gene allele frequencies for last year
               ileft = scene.nnloci;
               // mtDNA frequencies go into freq row scene.nnloci and use frac=1/N, since each
               // animal carries one haplotype.
               nnalleles = scene.nalleles[scene.nloci];   //mtDNA
               tallymt = new int[nnalleles];   //reuse for mtDNA which is now loaded into ileft location
               foreach (Animal animal in anims) {
                  if (!animal.alive) { continue; }  //skip the dead ones
                  tallymt[animal.mtDNA]++;  //tally mt alleles
               }
               for (int i = 0; i < nnalleles; i++) {
                  freq[ileft][i] = frac * tallymt[i];
                  if (scene.outAlleleFreqs && tallymt[i] > 0) {
                     surv[ileft][i] += 1;
                     sfreq[ileft][i] += freq[ileft][i];
                  }
               }
               // Halving frac switches to the diploid denominator 2N for the nuclear loci below.
               frac *= 0.5;
               for (int iloc = 0; iloc < scene.nnloci; iloc++) {
                  nnalleles = scene.nalleles[iloc];
                  int[] tally = new int[nnalleles];

                  foreach (Animal animal in anims) {
                     if (!animal.alive) {
                        continue; //skip the dead ones
                     }
                     tally[animal.loci[iloc].mAllele]++;   //tally both alleles
                     tally[animal.loci[iloc].pAllele]++;
                  }
                  for (int i = 0; i < nnalleles; i++) {
                     freq[iloc][i] = (frac * tally[i]);
                     if (scene.outAlleleFreqs && tally[i] > 0) {
                        surv[iloc][i] += 1;
                        sfreq[iloc][i] += freq[iloc][i];
                     }
                  }

               }

            }
         }
         catch {
            if (vpj.v10Error == "OK") {
               vpj.v10Error = "Error in gv";
            }
            return false;
         }
         return true;
      }

      /// <summary>
      /// Population-based version of gv. It tallies N and state variables only, with no genetics.
      /// Its sequence and the extinct-run rules match gv.
      /// </summary>
      public bool pgv(int y) {
         try {
            int c = scene.ctCensus;
            if (vpj.rtGraphs) {
               rtpoints[c] = mN;
            }

            int rp = scene.run;

            ryN[rp].Add(mN);
            census cpop = yrcensus[c];
            if (!pextinct || scene.includeExtinctPSTallies) {
               for (int i = 0; i < scene.pstates; i++) {
                  cpop.spvar[i] += psstates[i];
                  cpop.sspvar[i] += psstates[i] * psstates[i];
               }
               for (int i = 0; i < scene.gstates; i++) {    //SV, GS, GG
                  cpop.sgvar[i] += scene.gsvars[i];
                  cpop.ssgvar[i] += scene.gsvars[i] * scene.gsvars[i];
               }
            }
            else {
               for (int i = 0; i < scene.gstates; i++) {
                  if (scene.gsfuncs[i].Label.StartsWith("SV")) {
                     cpop.sgvar[i] += scene.gsvars[i];
                     cpop.ssgvar[i] += scene.gsvars[i] * scene.gsvars[i];
                  }
               }
            }
            if (mN == 0) {
               yrcensus[c] = cpop;
               return true;
            }

            double pr = mN;
            cpop.snn += pr;
            cpop.ssnn += pr * pr;
            // Extinct runs add to snn/ssnn above but not to sn/ssn.
            if (pextinct) {
               yrcensus[c] = cpop;
               return true;
            }
            cpop.sn += pr;
            cpop.ssn += pr * pr;

            yrcensus[c] = cpop;
         }
         catch {
            if (vpj.v10Error == "OK") {
               vpj.v10Error = "Error in pgv";
            }
            return false;
         }
         return true;
      }

      /// <summary>
      /// Recomputes het and hom from genotypes without touching any census sums. fillPopVars uses
      /// it so expressions can read current diversity. Returns false in population-based mode,
      /// where no genotypes exist.
      /// </summary>
      public bool gvLite() {
         // With mN of 0 it resets het and hom. Unlike gv, it leaves alleles unchanged.
         if (scene.popbase) { return false; }
         try {
            if (mN == 0) {
               het = 0;
               hom = 0;
               return true;
            }

            double sumhet = 0;
            double sumfixed = 0;
            double pr = mN;
            double frac = 1.0/pr;
               
            int nloci, iloc;

            int ileft = 0;
            nloci = 1;
            if (!scene.tally1locus) {
               nloci = scene.nnloci;
               if (scene.tallyWhichLoci > 0) {
                  nloci = scene.tallyWhichLoci;
               }
            }
            if (scene.tallyOtherLoci) {
               ileft = 1;
            }
            for (iloc = ileft; iloc < nloci; iloc++) {
               double ishet = 0;   //for heterozygosity
               double pt = 0;

               int nnalleles = scene.nalleles[iloc];
               int[] tally = new int[nnalleles];

               foreach (Animal animal in anims) {
                  if (!animal.alive) { continue; }  //skip the dead ones
                  tally[animal.loci[iloc].mAllele]++;   //tally both alleles
                  tally[animal.loci[iloc].pAllele]++;
                  if (animal.loci[iloc].mAllele == animal.loci[iloc].pAllele) { 
                     pt++;
                  }
               }
               if (scene.gdistflag) {
                  for (int i = 0; i < nnalleles; i++) {
                     freq[iloc][i] = (frac / 2) * tally[i];
                  }
               }
               for (int i = 0; i < nnalleles; i++) {
                  if (tally[i] > 0) {
                     //for gene diveresity, add in squared frequency of this allele
                     ishet += .25 * frac * tally[i] * frac * tally[i];
                  }
               }

               //first compute gene diversity across loci for gene diversity and number of alleles calcs
               pt = 1.0 - pt * frac;
               ishet = 1.0 - ishet;
               sumhet += ishet;
               sumfixed += pt;
            }
            double dLoci = (nloci - ileft);
            sumhet /= dLoci;
            sumfixed /= dLoci;
            if (scene.mkGDflag) { //replace GD figure by MK-specific calculation
               sumhet = gvK();
            }
            het = 100.0 * sumhet;
            hom = 100.0 * (1.0 - sumfixed);
         }
         catch {
            if (vpj.v10Error == "OK") {
               vpj.v10Error = "Error in gvLite";
            }
            return false;
         }
         return true;
      }

      public bool fillPopVars() {
         return fillPopVars(true);
      }

      /// <summary>
      /// Loads this population's current values into the scenario's shared vars, specvars and
      /// psvars arrays so the scenario's expressions evaluate against it. Populations share those
      /// arrays, so this must be called again whenever evaluation switches to another population.
      /// </summary>
      public bool fillPopVars(bool doGVLite) {
         // Refreshes mN, nm/nf and the sex totals that every value below depends on.
         counts();
         for (int i = 0; i < scene.pstates; i++) {
            scene.psvars[i] = psstates[i];
         }
         // With noFun set only the state variables and the extinction flag are refreshed, and the
         // vars/specvars slots keep their old values.
         if (scene.noFun) { 
            isextinct();
            return true; 
         }

         try {
            // Run before het and hom are copied into vars[6] and vars[8], so they reflect the
            // current animals.
            if (doGVLite) { gvLite(); }
            scene.vars[13] = mN;  //allani
            // td first collects the youngest classes, as in yreport. This value goes into vars[9].
            int td = 0;
            td += nf[0];
            if (scene.mp != MateSystem.Hermaphroditic) {
               td += nm[0];
            }
            if (fba > 1) {
               td += nf[1];
            }
            if (mba > 1) {
               td += nm[1];
            }
            // Fixed slots: 5 adult females, 9 youngest classes, 10 k1, 12 adult males (0 when
            // hermaphroditic), 15 the one-based population number.
            scene.vars[5]  = nf[fba];
            scene.vars[9]  = td;
            scene.vars[10] = k1;
            if (scene.mp != MateSystem.Hermaphroditic) {
               scene.vars[12] = nm[mba];
            }
            else {
               scene.vars[12] = 0;
            }
            scene.vars[15] = popIndx + 1;
            // td is reused for everyone else: the total minus youngest and adults. It lands in
            // vars[20].
            td = mN - (td + nf[fba]);
            if (scene.mp != MateSystem.Hermaphroditic) {
               td -= nm[mba];
               scene.vars[22] = mNmales;   // using counts() calculated mNmales
            }
            else {
               scene.vars[22] = 0;
            }
            scene.vars[23] = mNfemales;   // using counts() calculated mNfemales


            scene.vars[6]  = het;
            scene.vars[8]  = hom;

            scene.vars[20]  = td;
            // Slots 26 onward hold each catastrophe's lag, so vars must have at least 26+ncats
            // entries.
            for (int i = 0; i < scene.ncats; i++) {
               scene.vars[26 + i] = cats[i].lag;
            }
            // Event counters for the current year go into specvars 6 to 14. specvars[9] is written
            // separately by paircalc.
            scene.specvars[6]  = npairs;
            scene.specvars[7]  = nbroods;
            scene.specvars[8]  = nprogeny;
            
            scene.specvars[10] = nemigrants;
            scene.specvars[11] = nimmigrants;
            scene.specvars[12] = nharvested;
            scene.specvars[13] = nsupplemented;
            scene.specvars[14] = ntruncated;
            // The psHvars and isHvars lists are cleared and refilled rather than replaced, so
            // references to them held elsewhere see the new values.
            if (scene.phistflag) {
               for (int i = 0; i < scene.pstates; i++) {
                  scene.psHvars[i].Clear();
                  foreach (double d in psHist[i]) {
                     scene.psHvars[i].Add(d);
                  }
               }
            }
            if (scene.ilistflag && !scene.popbase) {
               for (int i = 0; i < scene.istates; i++) {
                  scene.isHvars[i].Clear();
                  foreach (Animal a0 in anims) {
                     if (a0.alive) {
                        scene.isHvars[i].Add(a0.isstates[i]);
                     }
                  }
               }
            }
            // Summary of individual states over living animals. The first living animal seeds max
            // and min, and later ones widen them.
            if (scene.isflag && scene.istates > 0 && !scene.popbase) {
               double[] foo = new double[scene.istates];
               double[] maxx = new double[scene.istates];
               double[] minn = new double[scene.istates];
               bool first = true;
               foreach (Animal a0 in anims) {
                  if (a0.alive) {
                     for (int j = 0; j < scene.istates; j++) {
                        double tmpx = a0.isstates[j];
                        foo[j] += tmpx;
                        if (first) {
                           minn[j] = maxx[j] = tmpx;
                        }
                        else {
                           if (tmpx > maxx[j]) { maxx[j] = tmpx; }
                           if (tmpx < minn[j]) { minn[j] = tmpx; }
                        }
                     }
                     first = false;
                  }
               }
               //isvars: total (by pop, all), mean (by pop, all), max (by pop, all)  min (by pop, all), skewness, std dev, variance
               //there are 16 vars initially, 0-15 and then nPops locations for pop counts; this makes skswness start at 16+nPops
               int ixx = 16 + nPops;
               // Each state variable takes seven specvars slots starting at 16+nPops: total, mean
               // (0 when mN is 0), max, min, then three zeros. Example: nPops=2 puts state 0 at
               // 18..24 and state 1 at 25..31.
               for (int i = 0; i < scene.istates; i++) {
                  scene.specvars[ixx++] = foo[i];
                  if (mN > 0) {
                     scene.specvars[ixx++] = foo[i] / mN;
                  }
                  else {
                     scene.specvars[ixx++] = 0;
                  }
                  scene.specvars[ixx++] = maxx[i];
                  scene.specvars[ixx++] = minn[i];
                  scene.specvars[ixx++] = 0; //stdev
                  scene.specvars[ixx++] = 0; //var
                  scene.specvars[ixx++] = 0; //skewness
               }
            }
  
            
            // isextinct runs last so it uses the counts refreshed above, and specvars[1] stores
            // the result as 1 or 0.
            isextinct();
            scene.specvars[1]  = pextinct ? 1 : 0;
         }
         catch {
            if (vpj.v10Error == "OK") {
               vpj.v10Error = "Error in fillPopVars";
            }
            return false;
         }
         return true;
      }

      /// <summary>
      /// Minimal loading for evaluating initial-size expressions before any animals exist: only the
      /// population number and state variables are set.
      /// </summary>
      public bool fill0PopVars() {
         scene.vars[15] = popIndx + 1;
         for (int i = 0; i < scene.pstates; i++) {
            scene.psvars[i] = psstates[i];
         }
         return true;
      }

      /// <summary>
      /// Holds the last snapshot from savePopVars. Until that runs its lists are null, so
      /// getPopVars must not be called first.
      /// </summary>
      private pvarstruct pvsave;

      /// <summary>
      /// Copies the current scenario variable arrays, this population's psstates, and the enabled
      /// history lists into pvsave.
      /// </summary>
      public bool savePopVars() {
         pvsave = new pvarstruct();
         pvsave.vars = new List<double>();
         pvsave.specvars = new List<double>();
         pvsave.psvars = new List<double>();
         pvsave.psHvars = new List<List<double>>();
         pvsave.isHvars = new List<List<double>>();

         foreach (double d in scene.vars) {
            pvsave.vars.Add(d);
         }
         foreach (double d in scene.specvars) {
            pvsave.specvars.Add(d);
         }
         foreach (double d in psstates) {
            pvsave.psvars.Add(d);
         }
         // The population-state history comes from this population's psHist, and the
         // individual-state history from the scenario's isHvars. getPopVars puts each back where
         // it came from.
         if (scene.phistflag) {
            for (int i = 0; i < scene.pstates; i++) {
               pvsave.psHvars.Add(new List<double>());
               foreach (double d in psHist[i]) {
                  pvsave.psHvars[i].Add(d);
               }
            }
         }
         if (scene.ilistflag && !scene.popbase) {
            for (int i = 0; i < scene.istates; i++) {
               pvsave.isHvars.Add(new List<double>());
               foreach (double d in scene.isHvars[i]) {
                  pvsave.isHvars[i].Add(d);
               }
            }
         }
         return true;
      }

      /// <summary>
      /// Restores the snapshot from savePopVars. The scenario arrays must not have changed length
      /// since then, because the loops run to the current lengths.
      /// </summary>
      public bool getPopVars() {
         for (int i = 0; i < scene.vars.Length; i++) {
            scene.vars[i] = pvsave.vars[i];
         }
         for (int i = 0; i < scene.specvars.Length; i++) {
            scene.specvars[i] = pvsave.specvars[i];
         }
         for (int i = 0; i < scene.pstates; i++) {
            scene.psvars[i] = pvsave.psvars[i];
         }
         // psHist and scene.isHvars entries are replaced with new lists rather than refilled.
         if (scene.phistflag) {
            for (int i = 0; i < scene.pstates; i++) {
               psHist[i] = new List<double>(); ;
               foreach (double d in pvsave.psHvars[i]) {
                  psHist[i].Add(d);
               }
            }
         }
         if (scene.ilistflag && !scene.popbase) {
            for (int i = 0; i < scene.istates; i++) {
               scene.isHvars[i] = new List<double>();
               foreach (double d in pvsave.isHvars[i]) {
                  scene.isHvars[i].Add(d);
               }
            }
         }
         return true;
      }

      /// <summary>
      /// Population-based estimate of this year's progeny. It projects the losses expected from the
      /// current age classes and adds the gap between the target k1 and N0. The result is also
      /// written to specvars[9]. Example: k1=100, N0=80 and projected losses of 10 give 30; divided
      /// by det.Mx=2 and rounded, that gives 15.
      /// </summary>
      public int paircalc() {
         int prog = 0;
         double bfodder = 0;
         // det's per-age arrays are refreshed first unless noFun is set.
         if (!scene.noFun) { det.recalcPop(); }
         //anims is subset of all entering new year; calculate mature entering
         int nfa = 0, nfm = 0;
         // nfa/nfm count animals already at scene.maxage, all of which are treated as lost. In
         // individual mode any animal not Female goes into nfm.
         if (!scene.popbase) {
            foreach (Animal animal in anims) {
               if (animal.alive && animal.age == scene.maxage) {
                  if (animal.sex == Sex.Female) {
                     nfa++;
                  }
                  else {
                     nfm++;
                  }
               }
            }
         }
         else {
            nfa = nff[scene.maxage];
            nfm = nmm[scene.maxage];
         }
         //need population per female just born last year
         bfodder = nfm + nfa;
         //ages below max
         for (int i = 0; i < fba; i++) {
				bfodder += (det.fQx[i] * nf[i]);
			}    

         //terminal category for females
         bfodder += det.fQx[fba] * (nf[fba] - nfa);
         // Each class below the terminal one contributes det.fQx or det.mQx times its count. The
         // terminal class excludes the animals already counted at maxage, so they are not counted
         // twice.
         for (int i = 0; i < mba; i++) {
            bfodder += det.mQx[i] * nm[i];
         }

         //terminal category for males
         bfodder += det.mQx[mba] * (nm[mba] - nfm);

         // No progeny are requested when netkt is zero or negative.
         double netkt = k1 - N0 + bfodder;
         if (netkt > 0) {
            if (!scene.eprogeny) {
               prog = (int)(0.5 + netkt / det.Mx);
            }
            else {
               // With eprogeny, netkt is divided by qmx, which is 1 minus the sex-ratio-weighted
               // age-0 values of det.mQx and det.fQx. Example: eratio 0.5 and both values 0.4 give
               // qmx 0.6, so 30 becomes 50. Hermaphroditic runs keep eratio 0 and use only the
               // female value.
               double eratio = 0.0;
               if (scene.mp != MateSystem.Hermaphroditic) {
                  scene.fill0IndVars(Sex.Female, 0);
                  eratio = 0.01 * scene.GetObjVal(scene.sexratio);
               }
               // The division applies only when qmx lies strictly between 0 and 1. Otherwise netkt
               // is rounded unchanged.
               double qmx = 1.0 - (eratio * det.mQx[0] + (1.0 - eratio) * det.fQx[0]);
               if (qmx > 0 && qmx < 1.0) {
                  netkt /= qmx;
               }
               prog = (int)(0.5 + netkt);
            }
         }
         scene.specvars[9] = prog;
         return prog;
      }

      /// <summary>
      /// Converts the reproduction percentage from reprofun into the complementary fraction, varied
      /// by EVrate, and then applies each catastrophe active this year. 0 percent returns 1 at
      /// once, before catastrophes are applied, and 100 percent gives 0. Example: 50 percent with
      /// no variation gives 0.5, and a catastrophe with lcsfunc 0.8 gives 1-0.8*0.5=0.6.
      /// </summary>
      public double getlit() {
         double v, lit;
         v = scene.GetObjVal(reprofun);
         v = scene.limitRange(v, 0.0, 100.0);
         if (v == 0) {
				return 1;
			}

         if (v < 100) {
            v = 1.0 - 0.01 * v;
            double vc = 0.01 * scene.GetObjVal(reprovarfun);
            // The EVrate result is cached and recomputed only when the rate, its variation or lz
            // changes. Changes in lz1 alone do not trigger a recompute.
            if (v != oldlit || lz != oldlz || vc != oldlvar) {
               lit1 = EVrate(v, vc, lz, lz1, 0);
               oldlit = v;
               oldlz = lz;
               oldlvar = vc;
            }
            lit = lit1;
         }
         else {
				lit = 0;
			}
         // A catastrophe applies when its lag is 0. Each one scales the distance from 1 by its
         // factor, so several compound.
         for (int i = 0; i < scene.ncats; i++) {
            catastrophe cp = cats[i];
            if (cp.lag == 0) {
               double q = scene.GetObjVal(cp.lcsfunc);
               lit = 1.0 - q * (1.0 - lit);
            }
         }
         return lit;
      }

      /// <summary>
      /// Caches for getlit and both getvia overloads. The survival cache holds one entry shared by
      /// all ages and sexes, so alternating calls recompute each time their inputs differ.
      /// </summary>
      double oldvia = 0.0, oldlit = 0.0, oldlz = 0.0, oldlvar = 0.0, lit1 = 1.0;
      double oldz = 0.0, oldvar = 0.0, via1 = 1.0;

      /// <summary>
      /// Survival-rate lookup for one animal, using its age class ageB and sex. It evaluates the
      /// rate and variation expressions, varies the rate through EVrate with dz, then applies
      /// active catastrophes. Example: base rate 0.5 with a catastrophe factor 0.5 gives 0.75.
      /// </summary>
      public double getvia(Animal anim) {
         double via, vvia;
         int aa = anim.ageB;
         int iBeta = 0;
         // When age-0 mortality is disabled, an animal in class 0 gets 0 straight away and its
         // expressions are not evaluated.
         if (!scene.EnableAge0Mort && aa == 0) { return 0; }

         // Loads this animal's variables so dffun and dmfun expressions evaluate for it. Anything
         // other than Female uses the male lists.
         anim.fillIndivVars();
         if (anim.sex == Sex.Female) {
            via = 0.01 * scene.GetObjVal(dffun[aa]);
            via = scene.limitRange(via, 0.0, 1.0);
            vvia = 0.01 * scene.GetObjVal(dfvarfun[aa]);
            // iBeta gives each sex and age class its own beta cache: females 1..1+fba, males 2+fba
            // onward.
            iBeta = 1 + aa;
         }
         else {
            via = 0.01 * scene.GetObjVal(dmfun[aa]);
            via = scene.limitRange(via, 0.0, 1.0);
            vvia = 0.01 * scene.GetObjVal(dmvarfun[aa]);
            iBeta = 2 + fba + aa;
         }
         //if changed, recompute
         if (via != oldvia || vvia != oldvar || dz != oldz) {
            // Only via, vvia and dz are compared, so a change in dz1 alone reuses the cached
            // value.
            oldvia = via;
            oldvar = vvia;
            oldz = dz;
            via1 = EVrate(via, vvia, dz, dz1,  iBeta);
         }
         double ret = via1;

         for (int i = 0; i < scene.ncats; i++) {
            catastrophe cp = cats[i];
            if (cp.lag == 0) {
               double q = scene.GetObjVal(cp.dcsfunc);
               ret = 1.0 - q * (1.0 - ret);
            }
         }
         return ret;
      }

      /// <summary>
      /// Same as the other overload but for a sex and age with no animal. Ages above the last class
      /// read the last class's rates, while fill0IndVars still receives the real age aig.
      /// </summary>
      public double getvia(Sex sx, int aig) {
         double via, vvia;
         int aa = aig;
         int iBeta = 0;
         if (!scene.EnableAge0Mort && aig == 0) {
            return 0;
         }
         if (sx == Sex.Female) {
            if (aig > fba) {
               aa = fba;
            }
            //fill in age from aig - parameter makes is effectively different
            scene.fill0IndVars(Sex.Female, aig);
            // aa has been capped to the last class so the list index stays within the fba+1
            // entries.
            via = 0.01 * scene.GetObjVal(dffun[aa]);
            via = scene.limitRange(via, 0.0, 1.0);
            vvia = 0.01 * scene.GetObjVal(dfvarfun[aa]);
            iBeta = 1 + aa;
         }
         else {
            if (aig > mba) {
               aa = mba;
            }
            scene.fill0IndVars(Sex.Male, aig);
            via = 0.01 * scene.GetObjVal(dmfun[aa]);
            via = scene.limitRange(via, 0.0, 1.0);
            vvia = 0.01 * scene.GetObjVal(dmvarfun[aa]);
            iBeta = 2 + fba + aa;
         }
         //if changed, recompute
         if (via != oldvia || vvia != oldvar || dz != oldz) {
            oldvia = via;
            oldvar = vvia;
            oldz = dz;
            via1 = EVrate(via, vvia, dz, dz1, iBeta);
         }
         double ret = via1;

         for (int i = 0; i < scene.ncats; i++) {
            catastrophe cp = cats[i];

            if (cp.lag == 0) {
               double q = scene.GetObjVal(cp.dcsfunc);
               ret = 1.0 - q * (1.0 - ret);
            }
         }
         return ret;
      }

      //z and z1 parameters are offsets from random distribution from a table of random normal variables; 
      //these would not be the parameters to use if it needed to be set up like a lethal equivalents tournament,
      //where the same random number is supposed to be used thoughout

      private double EVrate(double rate0, double var, double z, double z1, int iBeta) {
         //rate0 is the parent probabilty; rate is the variant
         //using var*z1 may look just like a binomial--it is often easier not

         int i;
         // Negligible variation, or a rate within 0.001 of 0 or 1, leaves the rate unchanged.
         if (var < 0.001) {
            return rate0;
         }
         if (rate0 < 0.001 || rate0 > 0.999) {
            return rate0;
         }
         // With beta enabled, z picks a quantile from the cached beta table for iBeta. Otherwise
         // adjustv chooses between a binomial step and a rectangular spread.
         if (scene.usingBeta) {
            rate0 = invBeta(rate0, var, z, iBeta);
         }
         else {
            double min, max;
            // Because of the checks above, adjustv here returns either a trial count of 1 or more,
            // or -1.
            i = adjustv(rate0, var);
            if (i > 0) {    //use binomial to finish adjusting the value to bin
               rate0 = findbinom(i, rate0, z);
            }
            else if (i < 0) { //cannot use binomial or beta -- has to be a rectangular distribution
               // The rectangular range is centred on rate0 and reaches the nearer bound. Example:
               // 0.7 gives [0.4, 1.0] and 0.3 gives [0.0, 0.6], so the mean stays at rate0.
               if (rate0 > 0.5) {
                  max = 1.0;
                  min = (2.0 * rate0) - 1.0;
               }
               else {
                  max = 2.0 * rate0;
                  min = 0.0;
               }

               // This path uses z1, while the binomial and beta paths use z.
               rate0 = rate0 + var * z1;
               rate0 = scene.limitRange(rate0, min, max);
            }
         }
         return rate0;
      }

      //adjust variance to within bounds; return 0 if can use beta, 1 if strict binomial, -1 if rectangular
      private int adjustv(double p, double sd) {
         // Returns the number of binomial trials whose variance p(1-p)/n matches sd squared, plus
         // 0.5 for rounding. Counts above 25 return -1, selecting the rectangular spread. Example:
         // p=0.5, sd=0.2 gives 6.75, so 6 trials; p=0.5, sd=0.1 gives 25.5, so -1.
         int nn;
         //assumes nothing has been done to adjust things
         if (0.001 > sd) {
            return 0;
         }
         // Out-of-range inputs return 0, the same value EVrate's own checks already screen out.
         if (0.999 < p || p < 0.001) {
            return 0;
         }
         //nn = the number of trials needed to get this level of variance
         //nn = p(1-p)/sd^2 is exact for binomial
         //Moment-matching "Gaussian Estimators": n = p(1-p)/var - 1	
         //Lognormal estimators: n = -4*ln(var/p) - 4

         double fodder = 0.5 + (p * (1.0 - p) / (sd * sd));
         if (fodder > 25.0) {
            return -1;
         }
         // The int cast truncates, and the result is never allowed below 1.
         nn = (int)fodder;
         if (nn < 1) {
            nn = 1;
         }
         return nn;
      }

      //find values for n p for n events; must be combined with the mean
      private double findbinom(int n, double p, double z) {
         // Walks the binomial(n, p) cumulative distribution upward from 0 successes until it
         // reaches z. The result is that number of successes divided by n. Example: n=2, p=0.5,
         // z=0.5 gives P(0)=0.25, then P(0)+P(1)=0.75, so 1 success and a return of 0.5. p stays
         // at or below 0.999 here, so q is never 0.
         int max, inc;
         double value, q, pr;
         q = 1.0 - p;
         pr = p / q;
         inc = n + 1;
         // po starts at P(0)=q^n. Each pass turns P(k-1) into P(k) with the ratio (p/q)(n-k+1)/k.
         double po = Pow(q, n);
         value = po;
         // The loop stops after at most n steps, so the return lies between 0 and 1.
         for (max = 1; (value < z) && (max < inc); max++) {
            po = po * pr * ((double)(inc - max)) / ((double)max);
            value += po;
         }
         po = (double)(max - 1) / ((double)n);
         return po;
      }

      /// <summary>
      /// Recomputes the table for index i only when it is missing or its mean or sd differ, then
      /// reads the quantile at fraction z.
      /// </summary>
      private double invBeta(double mean, double sd, double z, int i) {
         if (cBetas.Count <= i || cBetas[i].mean != mean || cBetas[i].sd != sd) {
            cumBeta(mean, sd, i); 
         }
         return percentile(cBetas[i].quants, z);
      }

      //for one set of cummulative betas
      private void cumBeta(double mean, double sd, int i) {
         //store the results
         cBeta cb;
         // Pads the list with placeholder entries of mean -1 so index i exists. A placeholder
         // never matches a real mean, so invBeta rebuilds it on first use.
         while (cBetas.Count <= i) {
            cb = new cBeta();
            cb.mean = -1;
            cBetas.Add(cb);
         }
         cb = new cBeta();
         cb.mean = mean;
         cb.sd = sd;
         cb.quants = new double[cumCount];

         // Draws cumCount samples from scene.betam and sorts them, so entry j is roughly the
         // (j+1)/cumCount quantile. The table therefore varies with the random draws each time it
         // is rebuilt.
         List<double> li = new List<double>();
         for (int j = 0; j < cumCount; j++) {
            li.Add(scene.betam(mean, sd));
         }
         li.Sort();
         for (int j = 0; j < cumCount; j++) {
            cb.quants[j] = li[j];
         }
         cBetas[i] = cb;
      }

      /// <summary>
      /// Maps a fraction to a table index: pct of 1 or more returns the last entry, and small
      /// values fall to index 0. Example: pct=0.25 gives index 249 of 1000.
      /// </summary>
      private double percentile(double[] dlist, double pct) {
         if (pct >= 1.0) {
            return dlist[cumCount - 1];
         }
         int k = ((int)(pct * cumCount)) - 1;
         if (k < 0) {
            k = 0;
         }
         return dlist[k];
      }

      /// <summary>
      /// Folds the per-age counts nmm/nff into the age-class arrays nm/nf and returns the total
      /// over all ages. Ages above mba or fba are added into the terminal class. The ascending loop
      /// sets that class from its own age first, so the later additions land on a fresh value.
      /// </summary>
      public int pb_Tally() {
         int tot = 0;
         for (int i = 0; i <= scene.maxage; i++) {
            if (scene.mp != MateSystem.Hermaphroditic) {
               if (i > mba) {
                  nm[mba] += nmm[i];
               }
               else {
                  nm[i] = nmm[i];
               }
               tot += nmm[i];
            }
            // Females are tallied even in hermaphroditic runs, where the male branch is skipped
            // and contributes nothing to the total.
            if (i > fba) {
               nf[fba] += nff[i];
            }
            else {
               nf[i] = nff[i];
            }
            tot += nff[i];
         }
         return tot;
      }
   }
}
