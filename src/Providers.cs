namespace WaterSimDRALARIA
{
    /// <summary>
    /// The water providers of the model, in index order.
    /// </summary>
    public enum eProvider
    {
        Provider_1, Provider_2, Provider_3, Provider_4, Provider_5, Provider_6, Provider_7,
        Provider_8, Provider_9, Provider_10, Provider_11, Provider_12, Provider_13, Provider_14,
        Provider_15, Provider_16, Provider_17, Provider_18, Provider_19, Provider_20, Provider_21,
        Provider_22, Provider_23, Provider_24, Provider_25, Provider_26, Provider_27, Provider_28,
        Provider_29, Provider_30, Provider_31, Provider_32, Provider_33
    }

    public static class ProviderClass
    {
        internal const int NumberOfProviders = 33;

        /// <summary>
        /// Yields every provider in index order.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<eProvider> providers()
        {
            for (int i = 0; i < NumberOfProviders; i++)
                yield return (eProvider)i;
        }

        /// <summary>
        /// The provider's position in a provider array, 0 to 32.
        /// </summary>
        public static int index(eProvider ep)
        {
            return (int)ep;
        }

        /// <summary>
        /// A plain label such as "Provider 12".
        /// </summary>
        public static string Label(eProvider ep)
        {
            return "Provider " + (index(ep) + 1).ToString();
        }
    }

    /// <summary>
    /// One value for each provider, read and set by eProvider or by index.
    /// </summary>
    public class ProviderArray<T>
    {
        public T[] Values = new T[ProviderClass.NumberOfProviders];

        public ProviderArray() { }

        /// <summary>
        /// Sets every provider to value.
        /// </summary>
        public ProviderArray(T value)
        {
            for (int i = 0; i < Values.Length; i++)
                Values[i] = value;
        }

        public T this[eProvider ep]
        {
            get
            {
                return Values[ProviderClass.index(ep)];
            }

            set
            {
                Values[ProviderClass.index(ep)] = value;
            }
        }

        public T this[int index]
        {
            get
            {
                return Values[index];
            }

            set
            {
                Values[index] = value;
            }
        }

        public int Length
        {
            get
            {
                return Values.Length;
            }
        }
    }

    public class ProviderIntArray : ProviderArray<int>
    {
        public ProviderIntArray() { }
        public ProviderIntArray(int value) : base(value) { }
    }

    public class ProviderDoubleArray : ProviderArray<double>
    {
        public ProviderDoubleArray(double value) : base(value) { }
    }

    public class ProviderStringArray : ProviderArray<string>
    {
        public ProviderStringArray(string value) : base(value) { }
    }
}
