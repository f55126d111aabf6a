/*
 * Drives WaterSim end to end under xUnit. NewSim gives every provider the same inputs, so each
 * year's demand is easy to work out by hand. The tests check the yearly outputs, the order and
 * error handling of pre and post hooks, looking up and removing hooks, the deficit tracker, and
 * the column layout of the report header and rows. Param and SetProvider are shortcuts;
 * SetProvider changes one provider of a provider parameter and keeps the rest.
 */
using System;
using System.Collections.Generic;
using WaterSimDRALARIA;
using Xunit;

/// <summary>
/// Runs the library as a caller does: a WaterSim, its process hooks and its report.
/// </summary>
public class WaterSimTests
{
    /// <summary>
    /// Every provider: population 325851 and GPCD 10, so demand is 3650 in 2020; growth 10 %;
    /// supply 4000. The run ends in 2022.
    /// </summary>
    static WaterSim NewSim()
    {
        WaterSim ws = new WaterSim();
        // With population 325851 the demand formula's division cancels: 325851 × 10 × 365 / 325851
        // = 3650 acre-feet.
        Param(ws, eModelParam.Population).SetInt(325851);
        Param(ws, eModelParam.GPCD).SetInt(10);
        Param(ws, eModelParam.Population_Growth).SetInt(10);
        Param(ws, eModelParam.Water_Supply).SetInt(4000);
        // The start year stays 2020, so a full run covers 2020, 2021 and 2022.
        Param(ws, eModelParam.Simulation_End_Year).SetInt(2022);
        return ws;
    }

    static ModelParameterClass Param(WaterSim ws, eModelParam ep)
    {
        return ws.ParamManager.Model_Parameter(ep);
    }

    static void SetProvider(WaterSim ws, eModelParam ep, eProvider provider, int value)
    {
        // getvalues returns a copy, so the change only takes effect once the whole array is
        // written back.
        ProviderIntArray values = Param(ws, ep).getvalues();
        values[provider] = value;
        Param(ws, ep).SetIntArray(values.Values);
    }

    [Fact]
    public void RunsEachYearFromTheInputs()
    {
        WaterSim ws = NewSim();
        ws.Simulation_Start();
        Assert.Equal(2020, ws.Simulation_Next_Year());
        Assert.Equal(3650, Param(ws, eModelParam.Demand).GetIntArray()[0]);
        Assert.Equal(0, Param(ws, eModelParam.Demand_Deficit).GetIntArray()[0]);
        // Total Demand sums all 33 providers: 33 × 3650 = 120450.
        Assert.Equal(3650 * 33, Param(ws, eModelParam.Total_Demand).GetInt());

        // 2021: population 358436, demand 4015; 2022: 394279 in whole numbers, demand 4416.
        ws.Simulation_All_Years();
        // Simulation_All_Years goes on from 2021, where Next_Year left the year, so the outputs
        // now hold 2022. Index 32 is Provider 33.
        Assert.Equal(4416, Param(ws, eModelParam.Demand).GetIntArray()[32]);
        Assert.Equal(416, ws.Demand_Deficit.getvalues()[eProvider.Provider_33]);
        Assert.Equal(4416 * 33, Param(ws, eModelParam.Total_Demand).GetInt());

        // A new simulation starts again from the Population input.
        ws.Simulation_Start();
        // Simulation_Start resets the year to 2020 and the population to the unchanged Population
        // input.
        Assert.Equal(2020, ws.Simulation_Next_Year());
        Assert.Equal(3650, Param(ws, eModelParam.Demand).GetIntArray()[0]);
    }

    [Fact]
    public void HooksRunInOrderAroundTheModelYear()
    {
        WaterSim ws = NewSim();
        List<string> log = new List<string>();
        ws.ProcessManager.AddProcess((y, w, pt) =>
        {
            Assert.Same(ws, w);
            // The GPCD written here stays in the parameter for later years as well.
            Param(w, eModelParam.GPCD).SetInt(20);
            log.Add("pre1 " + y + " " + pt);
            return true;
        }, ProcessType.ptPre, "pre1");
        ws.ProcessManager.AddProcess(new ProcessClass((y, w, pt) =>
        {
            // Demand is written before the post hooks run: 325851 × 20 × 365 / 325851 = 7300.
            log.Add("post " + y + " " + pt + " " + Param(w, eModelParam.Demand).GetIntArray()[0]);
            return true;
        }, ProcessType.ptPost, "post"));
        ws.ProcessManager.AddProcess((y, w, pt) => { log.Add("pre2 " + y); return true; }, ProcessType.ptPre, "pre2");
        ws.Simulation_Start();
        ws.Simulation_Next_Year();
        // The pre hook's GPCD of 20 is used that same year.
        Assert.Equal(new[] { "pre1 2020 ptPre", "pre2 2020", "post 2020 ptPost 7300" }, log);

        TrackProviderDeficits tracker = new TrackProviderDeficits();
        ws.ProcessManager.AddProcess(tracker);
        // Adding the same tracker a second time throws. The expected message ends with the process
        // name and its type.
        WaterSim_Exception e = Assert.Throws<WaterSim_Exception>(() => ws.ProcessManager.AddProcess(tracker));
        Assert.Equal("WaterSim Error: Process already added: Count Provider Deficits ptPost", e.Message);
        // A different name doesn't help: the same method with the same type counts as already
        // added.
        e = Assert.Throws<WaterSim_Exception>(() => ws.ProcessManager.AddProcess(tracker.CountProcessMethod, ProcessType.ptPost, "again"));
        Assert.Equal("WaterSim Error: Process already added: again ptPost", e.Message);
        // The same method with another type is no duplicate.
        ws.ProcessManager.AddProcess(tracker.CountProcessMethod, ProcessType.ptPre, "again");
    }

    [Fact]
    public void HookErrorsAreRecordedUntilTheNextStart()
    {
        WaterSim ws = NewSim();
        ProcessManagerClass pm = ws.ProcessManager;
        int runs = 0;
        // The deficit counter returns false when it runs as a pre hook.
        pm.AddProcess(new TrackProviderDeficits().CountProcessMethod, ProcessType.ptPre, "counter as pre");
        // Registered before "runs", which shows that a throwing hook doesn't stop the hooks after
        // it.
        pm.AddProcess((y, w, pt) => { throw new InvalidOperationException("broken"); }, ProcessType.ptPost, "thrower");
        pm.AddProcess((y, w, pt) => { runs++; return true; }, ProcessType.ptPost, "runs");
        ws.Simulation_Start();
        ws.Simulation_Next_Year();
        Assert.True(pm.isProcessError);
        // Two errors in the year: the false return, recorded with an empty message, and the
        // exception, recorded with its message.
        Assert.Equal(2, pm.ProcessErrorCount);
        Assert.Equal("counter as pre", pm.ProcessErrorList(0).ProcessName);
        Assert.Equal("", pm.ProcessErrorList(0).ErrorMessage);
        Assert.Equal("broken", pm.ProcessErrorList(1).ErrorMessage);
        Assert.Equal(1, runs);
        // Indexes outside 0 to ProcessErrorCount - 1 throw.
        Assert.Throws<WaterSim_Exception>(() => pm.ProcessErrorList(2));
        Assert.Throws<WaterSim_Exception>(() => pm.ProcessErrorList(-1));

        ws.Simulation_Start();
        Assert.False(pm.isProcessError);
        ws.Simulation_All_Years();
        // Errors accumulate over the full run: three years with two errors each gives 6.
        Assert.Equal(6, pm.ProcessErrorCount);
    }

    [Fact]
    public void LookUpAndRemoveHooks()
    {
        WaterSim ws = NewSim();
        ProcessManagerClass pm = ws.ProcessManager;
        int runs = 0;
        ProcessMethod count = (y, w, pt) => { runs++; return true; };
        pm.AddProcess(count, ProcessType.ptPre, "pre");
        pm.AddProcess(count, ProcessType.ptPost, "post");
        // The same method is added under two types, so the type decides which entry is found.
        ProcessClass pre = pm.GetProcess(count, ProcessType.ptPre);
        Assert.Equal("pre", pre.ProcessName);
        Assert.True(pm.inList(pre));
        Assert.True(pm.DeleteProcess(count, ProcessType.ptPost));
        Assert.False(pm.inList(count, ProcessType.ptPost));
        Assert.False(pm.DeleteProcess(count, ProcessType.ptPost));
        ws.Simulation_Start();
        ws.Simulation_Next_Year();
        // Only the pre entry is left, so the year adds one run.
        Assert.Equal(1, runs);

        pre.Dispose();
        Assert.False(pm.inList(pre));
        // Dispose took the entry out of the manager's list, so this second year, 2021, runs no
        // hook.
        ws.Simulation_Next_Year();
        Assert.Equal(1, runs);

        TrackProviderDeficits tracker = new TrackProviderDeficits();
        pm.AddProcess(tracker);
        Assert.True(pm.DeleteProcess(tracker));
        Assert.False(pm.inList(tracker));
    }

    [Fact]
    public void TrackProviderDeficitsCountsAndTotalsDeficitYears()
    {
        WaterSim ws = NewSim();
        Param(ws, eModelParam.Water_Supply).SetInt(5000);
        SetProvider(ws, eModelParam.Water_Supply, eProvider.Provider_2, 4000);
        TrackProviderDeficits tracker = new TrackProviderDeficits();
        ws.ProcessManager.AddProcess(tracker);
        ws.Simulation_Start();
        ws.Simulation_All_Years();
        // Provider 2 is short by 15 in 2021 and by 416 in 2022; the others never are.
        Assert.Equal(2, tracker.CountList[eProvider.Provider_2]);
        // 15 in 2021 plus 416 in 2022, from demand of 4015 and 4416 against a supply of 4000. The
        // 3650 of 2020 is within supply.
        Assert.Equal(431, tracker.TotalList[eProvider.Provider_2]);
        Assert.Equal(0, tracker.CountList[eProvider.Provider_1]);
        Assert.Equal(0, tracker.TotalList[eProvider.Provider_3]);

        tracker.ClearDeficitCounts();
        Assert.Equal(0, tracker.CountList[eProvider.Provider_2]);
        Assert.Equal(0, tracker.TotalList[eProvider.Provider_2]);
    }

    [Fact]
    public void HeaderColumnsStandOverTheDataColumns()
    {
        WaterSim ws = NewSim();
        ws.Simulation_Start();
        int year = ws.Simulation_Next_Year();
        string row = ReportClass.AnnualFullData(ws, "Base", year, 12, false)[0];
        ReportHeader split = ReportClass.FullHeader(ws, 12, false, true);
        ReportHeader whole = ReportClass.FullHeader(ws, 12, false, false);
        for (int i = 0; i < 3; i++)
        {
            // Each header line must be as long as a data row for the columns to line up.
            Assert.Equal(row.Length, split[i].Length);
            Assert.Equal(row.Length, whole[i].Length);
        }
        string tabRow = ReportClass.AnnualFullData(ws, "Base", year, 12, true)[0];
        ReportHeader tabs = ReportClass.FullHeader(ws, 12, true, true);
        // With tabs the check is on cell count, since tab-separated text has no fixed width.
        for (int i = 0; i < 3; i++)
            Assert.Equal(tabRow.Split('\t').Length, tabs[i].Split('\t').Length);

        // Columns of 12 after Scenario, Year and Provider: Total Demand first, GPCD seventh.
        Assert.Equal("    Scenario        Year    Provider", split[1].Substring(0, 36));
        // Three leading columns of 12 take characters 0 to 35, and Total Demand's column starts at
        // 36.
        Assert.Equal("       Total", split[0].Substring(36, 12));
        Assert.Equal("      Demand", split[1].Substring(36, 12));
        Assert.Equal("      Output", split[2].Substring(36, 12));
        Assert.Equal("            ", split[0].Substring(108, 12));
        Assert.Equal("        GPCD", split[1].Substring(108, 12));
        Assert.Equal("       Input", split[2].Substring(108, 12));
        // Without the split, "Simulation Start Year" is cut to 11 characters and padded to 12,
        // giving " Simulation " at 72.
        Assert.Equal(" Simulation ", whole[0].Substring(72, 12));
        // A label as long as the column is cut as in the data rows, keeping a separating blank.
        Assert.Equal(" Scenari    Year Provide", ReportClass.FullHeader(ws, 8, false, false)[0].Substring(0, 24));
    }

    [Fact]
    public void OneRowPerProviderInTheHeaderOrder()
    {
        WaterSim ws = NewSim();
        SetProvider(ws, eModelParam.Water_Supply, eProvider.Provider_2, 3000);
        ws.Simulation_Start();
        int year = ws.Simulation_Next_Year();
        string[] rows = ReportClass.AnnualFullData(ws, "Base", year, 12, true);
        Assert.Equal(33, rows.Length);
        // Tab cells start with " \t", so the split begins with an empty cell. Deficit is 3650 −
        // 3000 = 650, and the values follow the header's column order.
        Assert.Equal(new[] { "", "Base", "2020", "Provider 2", "120450", "3650", "650", "2020", "2022", "325851", "10", "10", "3000" },
            Array.ConvertAll(rows[1].Split('\t'), s => s.Trim()));
        // "Provider 12" has 11 characters, so it fits a column of 12 without being cut.
        Assert.StartsWith("        Base        2020 Provider 12      120450", ReportClass.AnnualFullData(ws, "Base", year, 12, false)[11]);
        // A label longer than the column is cut to columnSize - 1.
        Assert.StartsWith("  Base  2020 Provi", ReportClass.AnnualFullData(ws, "Base", year, 6, false)[0]);
    }
}
