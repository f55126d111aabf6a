/*
 * Post-run process that, for each provider, counts the years with a positive demand deficit and
 * sums those deficits until ClearDeficitCounts resets both arrays.
 */
namespace WaterSimDRALARIA
{
public class TrackProviderDeficits : ProcessClass
{
    public ProviderIntArray CountList = new ProviderIntArray(0);
    public ProviderDoubleArray TotalList = new ProviderDoubleArray(0);

    public TrackProviderDeficits()
        : base()
    {
        FName = "Count Provider Deficits";
        FProcess = this.CountProcessMethod;
        FProcessType = ProcessType.ptPost;
    }

    /// <summary>
    /// Called with any type other than ptPost, it does nothing and returns false, which the manager
    /// records as a process error.
    /// </summary>
    public bool CountProcessMethod(int year, WaterSim WSim, ProcessType pt)
    {
        if (pt == ProcessType.ptPost)
        {
            ProviderIntArray deficits = WSim.Demand_Deficit.getvalues();
            // look at the deficits for each provider
            foreach (eProvider efp in ProviderClass.providers())
            {
                if (deficits[efp] > 0)
                {
                    // For example, deficits of 5 and 3 in two years give a count of 2 and a total
                    // of 8.
                    CountList[efp]++;
                    TotalList[efp] += deficits[efp];
                }
            }
            return true;
        }
        else
            return false;
    }

    public void ClearDeficitCounts()
    {
        // clear count list
        for (int i = 0; i < TotalList.Length; i++)
            TotalList[i] = 0;
        for (int i = 0; i < CountList.Length; i++)
            CountList[i] = 0;
    }
}
}
