// Stand-in for the host program's MDataSet (the data set that the host passes to the
// library's plug-in calls): global variables and populations, only the members the library calls.
using System;
using System.Collections.Generic;

namespace MMMCore
{
    public class MDataSet
    {
        public List<string> VarNames = new List<string>();
        public List<Type> VarTypes = new List<Type>();
        public List<string> Vars = new List<string>();
        public List<MPopulation> Populations = new List<MPopulation>();

        public int GetVarIndex(string name)
        {
            for (int i = 0; i < VarNames.Count; i++)
                if (string.Equals(VarNames[i], name, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        public int AddVar(string name, object value, Type type)
        {
            VarNames.Add(name);
            VarTypes.Add(type);
            Vars.Add(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            return VarNames.Count - 1;
        }

        public void SetVarVal(int index, object value)
        {
            Vars[index] = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public double GetVarDouble(int index)
        {
            return Convert.ToDouble(Vars[index], System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
