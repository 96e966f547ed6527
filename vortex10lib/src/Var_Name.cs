namespace vortex10lib
{
    /// <summary>
    /// Names of slots in the scenario's variable arrays. vars[] holds the formula letters
    /// (A = 0 ... Z = 25) and the catastrophe lags from 26 on; specvars[] holds the specials in
    /// the order initEvaluator adds them (DAM = 2, SIRE = 3, then from 16 + nPops seven slots
    /// per individual state, of which SIREn is the fifth and DAMn the sixth).
    /// </summary>
    public enum Var_Name
    {
        // vars[]
        DISTDIFF = 3,   // D (DIST)
        KINVAL = 4,     // E (KIN)
        K = 10,
        N = 13,
        P_NUM = 15,     // P, population number
        CAT1 = 26,
        // specvars[]
        MOMID = 2,      // DAM
        DADID = 3,      // SIRE
        I1MALE = 16,    // SIRE1 is specvars[I1MALE + nPops + 4]
        I1FEM = 17      // DAM1 is specvars[I1FEM + nPops + 4]
    }

    /// <summary>
    /// Values of Scenario.KPriority: 0 truncates at random, any other value names the individual
    /// state variable that sets the order (negative: recomputed).
    /// </summary>
    public enum KTruncationPriority
    {
        Random = 0
    }
}
