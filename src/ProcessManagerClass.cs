/*
 * Keeps a registry of simulation processes, each a handler paired with a process type, and runs
 * them for a given year against the owning WaterSim. A handler/type pair may be registered only
 * once. EvokeProcesses calls every registered process of the requested type, and any handler that
 * returns false or throws is recorded in an error list whose count persists until
 * ClearProcessErrors resets it.
 */
namespace WaterSimDRALARIA
{
using System;
using System.Collections.Generic;

public class  ProcessManagerClass
{
    private WaterSim FWSim;
    /// <summary>
    /// Registered processes in insertion order, which is also the order EvokeProcesses runs them.
    /// </summary>
    private List<ProcessClass> FProcessList = new List<ProcessClass>();
    private List<ProcessClass> _ProcessErrorList = new List<ProcessClass>();
    private int _ProcessErrorCount = 0;
    
    
    internal ProcessManagerClass(WaterSim WSim)
    {
        FWSim = WSim;
    }

    public void AddProcess(ProcessMethod pm, ProcessType pt, string name)
    {
        if (!inList(pm, pt))
        {
            ProcessClass pc = new ProcessClass(pm,pt,name);
            // Links the new process back to the manager that owns it.
            pc._processManager = this;
            FProcessList.Add(pc);
        }
        else throw new WaterSim_Exception(WS_Strings.Get(15) + name + ' ' + pt.ToString());
    }

    public void AddProcess(ProcessClass pc)
    {
        if ((!inList(pc))&(pc!=null))
        {
            pc._processManager = this;
            FProcessList.Add(pc);
        }
        else throw new WaterSim_Exception(WS_Strings.Get(15) + pc.ProcessName + ' ' + pc.TypeOfProcess.ToString());
    }


    /// <summary>
    /// A match needs both the same handler delegate and the same type, so one handler can be
    /// registered once per process type.
    /// </summary>
    public bool inList(ProcessMethod pm, ProcessType pt)
    {
        return FProcessList.Exists(delegate(ProcessClass pc)
        {
            return (pc.ProcessHandler == pm & pc.TypeOfProcess == pt);
        });
    }

    public bool inList(ProcessClass pc)
    {
        return FProcessList.Exists(delegate(ProcessClass lpc)
        { return lpc==pc; });
    }

    public ProcessClass GetProcess(ProcessMethod pm, ProcessType pt)
    {
        return FProcessList.Find(delegate(ProcessClass pc)
        { return (pc.ProcessHandler == pm & pc.TypeOfProcess == pt); });
    }

    public bool DeleteProcess(ProcessClass pc)
    {
        return FProcessList.Remove(pc);
    }

    /// <summary>
    /// When no pair matches, GetProcess yields null and Remove then returns false.
    /// </summary>
    public bool DeleteProcess(ProcessMethod pm, ProcessType pt)
    {
        ProcessClass pc = GetProcess(pm, pt);
        return FProcessList.Remove(pc);
    }


  
    internal bool EvokeProcesses(ProcessType pt, int year)
    {
        bool result = true;
        foreach (ProcessClass pc in FProcessList)
        {
            if (pc.TypeOfProcess == pt)
            {
                try
                {
                    // A failure does not stop the loop: the remaining processes of this type still
                    // run, and the method returns false if any one failed.
                    if (!pc.ProcessHandler(year, FWSim, pt)) 
                    {
                        SetProcessError(pc, "");
                        result = false; 
                    }
                    
                }
                catch (Exception e)
                {
                    SetProcessError(pc, e.Message);
                    result = false;
                }
            }
        }
        return result;
    }

    public bool isProcessError
    {
        get { return  _ProcessErrorCount > 0 ; }
    }

    public int ProcessErrorCount
    {
        get { return _ProcessErrorCount; }
    }

    private void SetProcessError(ProcessClass pc, string exceptionMessage)
    {
        // The count and the list grow and clear together, so the count equals the list length,
        // which ProcessErrorList relies on for its bounds check.
        _ProcessErrorCount += 1;
        pc.ErrorMessage = exceptionMessage;
        _ProcessErrorList.Add(pc);
    }

    internal void ClearProcessErrors()
    {
        _ProcessErrorList.Clear();
        _ProcessErrorCount = 0;
    }

    public ProcessClass ProcessErrorList(int index)
    {
        if (index > -1 & index < _ProcessErrorCount)
            return _ProcessErrorList[index];
        else
            throw new WaterSim_Exception("Invlaid index for Process Error list");
    }

}
}
