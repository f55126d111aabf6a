/*
 * Exception for WaterSim errors; each message is prefixed "WaterSim Error: ", from given text or
 * WS_Strings.
 */
using System;

namespace WaterSimDRALARIA
{
    public class WaterSim_Exception : Exception
    {
        protected const string Pre = "WaterSim Error: ";

        internal WaterSim_Exception(string message) : base(Pre + message) { }
        internal WaterSim_Exception(int index) : base(Pre + WS_Strings.Get(index)) { }
    }
}
