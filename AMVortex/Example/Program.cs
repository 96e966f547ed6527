// Example: opens the outcome-distribution dialog on two made-up lists of outcomes (observed outcome 40, bins of 5).
using System;
using System.Collections.Generic;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main()
    {
        Random r = new Random(7);
        List<double> planA = new List<double>(), planB = new List<double>();
        for (int i = 0; i < 500; i++)
        {
            planA.Add(Math.Round(40 + 20 * (r.NextDouble() + r.NextDouble() - 1)));
            planB.Add(Math.Round(55 + 25 * (r.NextDouble() + r.NextDouble() - 1)));
        }
        Application.Run(new AMVortex.OutcomeDistribGraphs("Final population size", new List<List<double>> { planA, planB }, 40, 5, new List<string> { "Plan A", "Plan B" }, 9));
    }
}
