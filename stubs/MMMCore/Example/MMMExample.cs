// Example of the host program's part when it runs vortex10lib as a yearly plug-in, through the
// MMMCore stand-in: one MPopulation per population, two iterations of ten years, and each year's
// population sizes as read back from the MDataSet.
// Usage: MMMExample.exe <project.xml> [1-based scenario number]
using System;
using MMMCore;
using vortex10lib;

namespace MMMExample
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            int sc = args.Length > 1 ? Convert.ToInt32(args[1]) - 1 : 0;
            v10Project vpj = new v10Project(args[0], false);
            if (!vpj.Initialize(args[0], sc, 10, 2)) return;
            for (int r = 0; r < 2; r++)
            {
                MDataSet data = new MDataSet();
                for (int p = 0; p < vpj.MMscenario.nPops; p++) data.Populations.Add(new MPopulation());
                if (!vpj.MMVortexYear0(data, 0, r)) return;
                Print(data, r, 0);
                for (int y = 0; y < 10; y++)
                {
                    if (!vpj.Simulate(data, 0, r, y)) return;
                    Print(data, r, y + 1);
                }
            }
            vpj.CloseDLL();
        }

        static void Print(MDataSet data, int r, int y)
        {
            Console.Write("Iteration " + (r + 1) + " year " + y + ":");
            foreach (MPopulation mpop in data.Populations) Console.Write(" " + mpop.Nindividuals);
            Console.WriteLine();
        }
    }
}
