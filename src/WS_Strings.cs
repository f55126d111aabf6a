using System.Collections.Generic;

namespace WaterSimDRALARIA
{
    /// <summary>
    /// The library's messages, asked for by index.
    /// </summary>
    internal static class WS_Strings
    {
        private static Dictionary<int, string> FStrings = new Dictionary<int, string>
        {
            { 15, "Process already added: " }
        };

        public static string Get(int index)
        {
            return FStrings[index];
        }
    }
}
