// Stand-in for the host program's MIndividual: one individual's string columns, laid out by
// its population's IndVarNames; a new one appends itself to its population's IndList.
using System.Collections.Generic;

namespace MMMCore
{
    public class MIndividual
    {
        public List<string> Vars;

        public MIndividual(MPopulation pop)
        {
            Vars = new List<string>(pop.IndVarDefaults);
            pop.IndList.Add(this);
        }
    }
}
