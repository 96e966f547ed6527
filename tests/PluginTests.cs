/*
 * Checks that individuals the host flags as dead in the shared data set are removed by the next
 * simulated year. A one-scenario project from WorkerTests.MakeProject is initialized and given its
 * year-0 data. Every individual of the first population is then marked with "0" in its alive
 * column, and one year is simulated.
 */
using System.Linq;
using MMMCore;
using vortex10lib;
using Xunit;

namespace Tests
{
    public class PluginTests
    {
        [Fact]
        public void IndividualsTheHostMarksDeadAreGoneTheNextYear()
        {
            string file = WorkerTests.MakeProject(1, 1, 3);
            v10Project vpj = new v10Project(file, false);
            Assert.True(vpj.Initialize(file, 0, 3, 1));
            MDataSet data = new MDataSet();
            // The data set gets one empty MPopulation per population of the scenario, for
            // MMVortexYear0 to fill.
            for (int p = 0; p < vpj.MMscenario.nPops; p++) data.Populations.Add(new MPopulation());
            Assert.True(vpj.MMVortexYear0(data, 0, 0));
            MPopulation first = data.Populations[0];
            Assert.True(first.Nindividuals > 0);
            // Names are taken before the kill, so the check after Simulate can look for any of
            // these individuals still listed.
            string[] killed = first.IndList.Select(i => i.Vars[first.NameIndex]).ToArray();
            foreach (MIndividual ind in first.IndList) ind.Vars[first.AliveIndex] = "0";

            Assert.True(vpj.Simulate(data, 0, 0, 0));
            // Both the library's own count and the data set's count must have dropped to zero.
            Assert.Equal(0, vpj.MMscenario.pops[0].N);
            Assert.Equal(0, first.Nindividuals);
            Assert.DoesNotContain(first.IndList, i => killed.Contains(i.Vars[first.NameIndex]));
            // The second population was not touched, so it must still hold individuals.
            Assert.True(data.Populations[1].Nindividuals > 0);
        }
    }
}
