/*
 * Stores the model's parameters in an array indexed by eModelParam, so each enum member reaches
 * its entry by its integer value and the two orders must match. Every parameter keeps 33 slots
 * whatever its type: a base parameter writes all of them and reads slot 0. Values go in and out by
 * copy. GetIntArray and getvalues return clones, and SetIntArray copies into the stored array.
 * ParameterManagerClass walks the indices in order and filters them by modelParamtype to give the
 * input and output groups.
 */
using System.Collections.Generic;

namespace WaterSimDRALARIA
{
    /// <summary>
    /// The model's parameters, in the fixed order of ParameterManagerClass.ModelParameters.
    /// </summary>
    public enum eModelParam
    {
        /// <summary>
        /// Each member's value is its index into FParameters, so adding or reordering a member
        /// needs the same change there.
        /// </summary>
        Simulation_Start_Year,
        Simulation_End_Year,
        Total_Demand,
        Population,
        GPCD,
        Population_Growth,
        Water_Supply,
        Demand,
        Demand_Deficit
    }

    public enum modelParamtype
    {
        mptOutputBase,
        mptOutputProvider,
        mptInputBase,
        mptInputProvider
    }

    /// <summary>
    /// One model parameter: a base parameter holds one value, a provider parameter one value for
    /// each provider, by ProviderClass.index.
    /// </summary>
    public class ModelParameterClass
    {
        protected string FLabel;
        protected modelParamtype FParamType;
        /// <summary>
        /// There are 33 slots even for a base parameter, so SetInt and GetInt work the same way for
        /// both kinds.
        /// </summary>
        protected ProviderIntArray FValues = new ProviderIntArray();

        internal ModelParameterClass(string label, modelParamtype pt, int value)
        {
            FLabel = label;
            FParamType = pt;
            SetInt(value);
        }

        public string Label
        {
            get
            {
                return FLabel;
            }
        }

        public modelParamtype ParamType
        {
            get
            {
                return FParamType;
            }
        }

        public int GetInt()
        {
            // Slot 0 holds the base value, or Provider 1's value for a provider parameter.
            return FValues[0];
        }

        /// <summary>
        /// Sets the value; for a provider parameter, every provider's value.
        /// </summary>
        public void SetInt(int value)
        {
            for (int i = 0; i < FValues.Length; i++)
                FValues[i] = value;
        }

        public int[] GetIntArray()
        {
            // A clone, so changing the returned array leaves the parameter unchanged.
            return (int[])FValues.Values.Clone();
        }

        public void SetIntArray(int[] values)
        {
            // Copies from index 0. A shorter array leaves the later providers as they were, and a
            // longer array or null throws.
            values.CopyTo(FValues.Values, 0);
        }

        public ProviderIntArray getvalues()
        {
            ProviderIntArray result = new ProviderIntArray();
            result.Values = GetIntArray();
            return result;
        }
    }

    /// <summary>
    /// Holds every model parameter with its label, type and starting value.
    /// </summary>
    public class ParameterManagerClass
    {
        /// <summary>
        /// Entries follow the eModelParam order. The constructor's value fills every provider slot,
        /// e.g. Population starts at 100000 for each of the 33.
        /// </summary>
        private ModelParameterClass[] FParameters = new ModelParameterClass[]
        {
            new ModelParameterClass("Simulation Start Year", modelParamtype.mptInputBase, 2020),
            new ModelParameterClass("Simulation End Year", modelParamtype.mptInputBase, 2030),
            new ModelParameterClass("Total Demand", modelParamtype.mptOutputBase, 0),
            new ModelParameterClass("Population", modelParamtype.mptInputProvider, 100000),
            new ModelParameterClass("GPCD", modelParamtype.mptInputProvider, 150),
            new ModelParameterClass("Population Growth", modelParamtype.mptInputProvider, 2),
            new ModelParameterClass("Water Supply", modelParamtype.mptInputProvider, 17000),
            new ModelParameterClass("Demand", modelParamtype.mptOutputProvider, 0),
            new ModelParameterClass("Demand Deficit", modelParamtype.mptOutputProvider, 0)
        };

        internal ParameterManagerClass() { }

        /// <summary>
        /// Yields every parameter in the fixed order; the report's columns follow it.
        /// </summary>
        public IEnumerable<eModelParam> ModelParameters()
        {
            // Casts each index, 0 to 8, back to eModelParam, relying on the enum and the array
            // having the same 9 entries in the same order.
            for (int i = 0; i < FParameters.Length; i++)
                yield return (eModelParam)i;
        }

        public ModelParameterClass Model_Parameter(eModelParam ep)
        {
            return FParameters[(int)ep];
        }

        public int NumberOfParameters(modelParamtype pt)
        {
            // Counts by walking the filtered enumeration. For example, mptInputProvider gives 4:
            // Population, GPCD, Population Growth and Water Supply.
            int count = 0;
            foreach (eModelParam ep in ParametersOfType(pt))
                count++;
            return count;
        }

        public IEnumerable<eModelParam> BaseOutputs()
        {
            return ParametersOfType(modelParamtype.mptOutputBase);
        }

        public IEnumerable<eModelParam> ProviderOutputs()
        {
            return ParametersOfType(modelParamtype.mptOutputProvider);
        }

        public IEnumerable<eModelParam> BaseInputs()
        {
            return ParametersOfType(modelParamtype.mptInputBase);
        }

        public IEnumerable<eModelParam> ProviderInputs()
        {
            return ParametersOfType(modelParamtype.mptInputProvider);
        }

        /// <summary>
        /// Yields the parameters of one type, in the order of ModelParameters.
        /// </summary>
        private IEnumerable<eModelParam> ParametersOfType(modelParamtype pt)
        {
            foreach (eModelParam ep in ModelParameters())
            {
                if (Model_Parameter(ep).ParamType == pt)
                    yield return ep;
            }
        }
    }
}
