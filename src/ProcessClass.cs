/*
 * Wraps a per-year process hook with its timing type and name so a process manager can hold and
 * run it. Each instance keeps a back-reference to its manager. Disposing it removes it from that
 * manager's list if it is still registered, then drops both the hook and the reference.
 */
using System;

namespace WaterSimDRALARIA
{
    /// <summary>
    /// When a process runs: ptPre before a model year, ptPost after it.
    /// </summary>
    public enum ProcessType
    {
        ptUnknown,
        ptPre,
        ptPost
    }

    /// <summary>
    /// A process hook, called with the year, the WaterSim and the hook's type; false means it
    /// failed.
    /// </summary>
    public delegate bool ProcessMethod(int year, WaterSim WSim, ProcessType pt);

    public class ProcessClass : IDisposable
    {
        protected ProcessMethod FProcess = null;
        protected ProcessType FProcessType = ProcessType.ptUnknown;
        protected string FName = "";
        protected string FErrorMessage = "";
        /// <summary>
        /// Back-reference to the owning manager, set from inside the assembly; Dispose uses it to
        /// unregister this process.
        /// </summary>
        internal ProcessManagerClass _processManager = null;

        public ProcessClass() { }
        public ProcessClass(ProcessMethod pm, ProcessType pt, string name)
        {
            FProcess = pm;
            FProcessType = pt;
            FName = name;
        }

        ~ProcessClass()
        {
            // Passes false, so finalization does nothing; unregistering and clearing fields happen
            // only through an explicit Dispose call.
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_processManager != null)
                {
                    // Removal is attempted only while the manager still lists this process, so a
                    // process already deleted is not deleted twice.
                    if (_processManager.inList(this))
                        _processManager.DeleteProcess(this);
                }
                FProcess = null;
                _processManager = null;
             }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        public ProcessMethod ProcessHandler
        {
            get
            {
                return FProcess;
            }
        }

        public ProcessType TypeOfProcess
        {
            get
            {
                return FProcessType;
            }
        }

        public string ProcessName
        {
            get
            {
                return FName;
            }
        }

        public virtual string ErrorMessage
        {
            get
            {
                return FErrorMessage;
            }
            set
            {
                FErrorMessage = value;
            }
        }
    }
}
