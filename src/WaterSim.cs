namespace WaterSimDRALARIA
{
    /// <summary>
    /// Runs the water model one year at a time over the providers, calling the pre hooks of its
    /// ProcessManager before each model year and the post hooks after it.
    /// </summary>
    public class WaterSim
    {
        private ProcessManagerClass FProcessManager;
        private ParameterManagerClass FParamManager = new ParameterManagerClass();
        private WaterModel FModel = new WaterModel();
        private int FYear;

        public WaterSim()
        {
            FProcessManager = new ProcessManagerClass(this);
        }

        public ProcessManagerClass ProcessManager
        {
            get
            {
                return FProcessManager;
            }
        }

        public ParameterManagerClass ParamManager
        {
            get
            {
                return FParamManager;
            }
        }

        /// <summary>
        /// The Demand Deficit parameter; its getvalues() gives this year's deficits.
        /// </summary>
        public ModelParameterClass Demand_Deficit
        {
            get
            {
                return FParamManager.Model_Parameter(eModelParam.Demand_Deficit);
            }
        }

        /// <summary>
        /// Clears the process errors, sets the year to the Simulation Start Year and starts the
        /// model again from the Population input.
        /// </summary>
        public void Simulation_Start()
        {
            FProcessManager.ClearProcessErrors();
            FYear = FParamManager.Model_Parameter(eModelParam.Simulation_Start_Year).GetInt();
            FModel.Reset(FParamManager.Model_Parameter(eModelParam.Population).GetIntArray());
        }

        /// <summary>
        /// Runs the pre hooks, the model's year with the inputs as they stand, writes its results
        /// into the output parameters and runs the post hooks. Returns the year it ran.
        /// </summary>
        public int Simulation_Next_Year()
        {
            int year = FYear;
            FProcessManager.EvokeProcesses(ProcessType.ptPre, year);
            FModel.RunYear(FParamManager.Model_Parameter(eModelParam.GPCD).GetIntArray(),
                FParamManager.Model_Parameter(eModelParam.Population_Growth).GetIntArray(),
                FParamManager.Model_Parameter(eModelParam.Water_Supply).GetIntArray());
            FParamManager.Model_Parameter(eModelParam.Demand).SetIntArray(FModel.Demand);
            FParamManager.Model_Parameter(eModelParam.Demand_Deficit).SetIntArray(FModel.Demand_Deficit);
            FParamManager.Model_Parameter(eModelParam.Total_Demand).SetInt(FModel.Total_Demand);
            FProcessManager.EvokeProcesses(ProcessType.ptPost, year);
            FYear = year + 1;
            return year;
        }

        /// <summary>
        /// Runs every remaining year up to the Simulation End Year.
        /// </summary>
        public void Simulation_All_Years()
        {
            while (FYear <= FParamManager.Model_Parameter(eModelParam.Simulation_End_Year).GetInt())
                Simulation_Next_Year();
        }
    }
}
