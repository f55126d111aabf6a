/*
 * Sets some providers' Water Supply and GPCD apart from the rest and adds a deficit tracker as a
 * process hook. It then runs the simulation one year at a time, printing the report header and
 * each year's rows. Last, it prints every provider's deficit-year count and total.
 */
using System;
using WaterSimDRALARIA;

/// <summary>
/// Runs a simulation with providers of different supplies, writes the report and then each
/// provider's deficit count and total.
/// </summary>
class Program
{
    static void Main()
    {
        WaterSim WS = new WaterSim();

        // Every provider starts at 25000 and two are changed after. SetIntArray copies all 33
        // values into the parameter.
        ProviderIntArray supply = new ProviderIntArray(25000);
        supply[eProvider.Provider_2] = 17000;
        supply[eProvider.Provider_3] = 15000;
        WS.ParamManager.Model_Parameter(eModelParam.Water_Supply).SetIntArray(supply.Values);
        ProviderIntArray gpcd = new ProviderIntArray(150);
        gpcd[eProvider.Provider_4] = 220;
        WS.ParamManager.Model_Parameter(eModelParam.GPCD).SetIntArray(gpcd.Values);

        TrackProviderDeficits tracker = new TrackProviderDeficits();
        WS.ProcessManager.AddProcess(tracker);

        WS.Simulation_Start();
        ReportHeader header = ReportClass.FullHeader(WS, 12, false, true);
        for (int i = 0; i < header.Length; i++)
            Console.WriteLine(header[i]);
        int endYear = WS.ParamManager.Model_Parameter(eModelParam.Simulation_End_Year).GetInt();
        int year = 0;
        // Simulation_Next_Year returns the year it just ran, so the loop ends once the End Year
        // itself has run. With the defaults that is 2020 to 2030, 11 years.
        while (year < endYear)
        {
            year = WS.Simulation_Next_Year();
            foreach (string row in ReportClass.AnnualFullData(WS, "Base", year, 12, false))
                Console.WriteLine(row);
        }

        Console.WriteLine();
        foreach (eProvider ep in ProviderClass.providers())
            Console.WriteLine(ProviderClass.Label(ep) + ": " + tracker.CountList[ep] + " deficit years, " + tracker.TotalList[ep] + " acre-feet");
    }
}
