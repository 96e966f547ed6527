// Stand-in for the host program's MPopulation: population variables, age/sex tallies and the
// individuals, each with string columns whose first five are ID, Name, Sex, Age, Alive.
using System;
using System.Collections.Generic;

namespace MMMCore
{
    public class MPopulation
    {
        public List<string> VarNames = new List<string>();
        public List<Type> VarTypes = new List<Type>();
        public List<string> Vars = new List<string>();

        public List<string> IndVarNames = new List<string> { "ID", "Name", "Sex", "Age", "Alive" };
        public List<string> IndVarDefaults = new List<string> { "0", "", "0", "0", "1" };
        public List<MIndividual> IndList = new List<MIndividual>();

        public int IDindex = 0, NameIndex = 1, SexIndex = 2, AgeIndex = 3, AliveIndex = 4;

        public List<int> Males = new List<int>();
        public List<int> Females = new List<int>();
        public int Nindividuals;

        public int GetIndividualVarIndex(string name)
        {
            return IndVarNames.IndexOf(name);
        }

        /// <summary>Adds an individual column with its default value, also to every individual; returns its index.</summary>
        public int AddIndVar(string name, string defaultValue)
        {
            IndVarNames.Add(name);
            IndVarDefaults.Add(defaultValue);
            foreach (MIndividual ind in IndList) ind.Vars.Add(defaultValue);
            return IndVarNames.Count - 1;
        }

        /// <summary>Index of the individual whose Name column is name, looked for from start on first, then from 0.</summary>
        public int GetMIndividualIndexFromName(int start, string name)
        {
            for (int i = Math.Max(start, 0); i < IndList.Count; i++)
                if (IndList[i].Vars[NameIndex] == name) return i;
            for (int i = 0; i < Math.Min(start, IndList.Count); i++)
                if (IndList[i].Vars[NameIndex] == name) return i;
            return -1;
        }

        /// <summary>Counts the living individuals by sex and age (in the Age column's units) into Males and Females.</summary>
        public void tallyPopulation()
        {
            Males.Clear();
            Females.Clear();
            Nindividuals = 0;
            foreach (MIndividual ind in IndList)
            {
                if (ind.Vars[AliveIndex].StartsWith("0")) continue;
                int age;
                if (!int.TryParse(ind.Vars[AgeIndex], out age) || age < 0) age = 0;
                List<int> tally = ind.Vars[SexIndex] == "1" ? Males : Females;
                while (Males.Count <= age) Males.Add(0);
                while (Females.Count <= age) Females.Add(0);
                tally[age]++;
                Nindividuals++;
            }
        }
    }
}
