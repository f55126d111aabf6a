// Stand-in for the water model that WaterSim drives, which is not part of this project: a plain
// yearly demand and deficit calculation for each provider, from the inputs it is handed.
using System;

namespace WaterSimDRALARIA
{
    internal class WaterModel
    {
        private int[] FPopulation;
        public int[] Demand;
        public int[] Demand_Deficit;
        public int Total_Demand;

        /// <summary>
        /// Starts the model again from the given population of each provider.
        /// </summary>
        public void Reset(int[] population)
        {
            FPopulation = (int[])population.Clone();
        }

        /// <summary>
        /// Runs one year: demand in acre-feet a year (325,851 gallons each), its deficit against
        /// the supply, the total demand, then grows the population by its percent.
        /// </summary>
        public void RunYear(int[] gpcd, int[] growth, int[] supply)
        {
            int n = FPopulation.Length;
            Demand = new int[n];
            Demand_Deficit = new int[n];
            Total_Demand = 0;
            for (int i = 0; i < n; i++)
            {
                Demand[i] = (int)Math.Round((double)FPopulation[i] * gpcd[i] * 365 / 325851);
                Demand_Deficit[i] = Math.Max(Demand[i] - supply[i], 0);
                Total_Demand += Demand[i];
                FPopulation[i] = (int)((long)FPopulation[i] * (100 + growth[i]) / 100);
            }
        }
    }
}
