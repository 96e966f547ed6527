using System.Collections.Generic;

namespace vortex10lib
{
    public enum Sex
    {
        Female, Male, Both, Neither
    }

    public enum MateSystem
    {
        Monogamy, Polygamy, LTMonogamy, LTPolygamy, Hermaphroditic
    }

    /// <summary>
    /// The kinds of yearly step a simulation sequence can run.
    /// </summary>
    public enum Step
    {
        Breed, Mortality, Age, Disperse, Harvest, Supplement, rCalc, Ktruncation, UpdateVars, GSUpdate, PSUpdate, ISUpdate, Census, EV, Pause, vMacro
    }

    /// <summary>
    /// Control-flow and action kinds for a macro step; sReturn in step holds its associated
    /// integer.
    /// </summary>
    public enum StepName
    {
        DO, WHILE, DOWHILE, IF, ELSE, CONTINUE, BREAK, GOTO, ASSIGN, END, PAUSE, IMPORT, EXPORT, RETURN
    }

    /// <summary>
    /// Running tallies across runs. Most fields come as a sum and a sum of squares pair (s/ss
    /// prefixes), and the lambda and tex fields carry sum, sum of squares (an SD after the analysis) and count.
    /// </summary>
    public struct census
    {
        public double sn;
        public double ssn;
        public double snn;
        public double ssnn;
        public double shobs;
        public double sshobs;
        public double shet;
        public double sshet;
        public double sne;
        public double sna;
        public double ssna;
        public double snl;
        public double ssnl;
        public double snmt;
        public double ssnmt;
        public double slambda;
        public double vlambda;
        public double nlambda;
        public double stex;
        public double vtex;
        public double ntex;
        public int next;
        public List<double> spvar;
        public List<double> sspvar;
        public List<double> sgvar;
        public List<double> ssgvar;
        public int ne;
        public int en;
        public double pe;
    }

    public enum macroType
    {
        GLOBAL, POPULATION, INDIVIDUAL, GENERIC
    }

    public struct step
    {
        public StepName sType;
        public int sReturn;
        public object stepEval;
    }
    
}
