using System.Collections.Generic;

namespace WaterSimDRALARIA
{
    public static partial class ReportClass
    {
        /// <summary>
        /// Appends one column to each of the three header lines for every parameter of group, in
        /// the group's order: the label (split over lines 0 and 1 with Use2ndLine, else whole on
        /// line 0), then Input or Output on line 2. ClearLines starts the lines afresh first.
        /// </summary>
        static void ParamHeader(ref ReportHeader line, bool ClearLines, WaterSim WSim, int columnSize, bool UseTabs, bool Use2ndLine, IEnumerable<eModelParam> group)
        {
            if (ClearLines)
                line = new ReportHeader();
            foreach (eModelParam ep in group)
            {
                ModelParameterClass mp = WSim.ParamManager.Model_Parameter(ep);
                string[] cells = new string[3];
                if (Use2ndLine)
                    ParseLabel(mp.Label, System.Math.Max(columnSize - 1, 0)).CopyTo(cells, 0);
                else
                {
                    cells[top] = mp.Label;
                    cells[bottom] = "";
                }
                if (mp.ParamType == modelParamtype.mptInputBase || mp.ParamType == modelParamtype.mptInputProvider)
                    cells[2] = ParamInputLabel;
                else
                    cells[2] = ParamOutputLabel;

                for (int k = 0; k < cells.Length; k++)
                {
                    string s = cells[k];
                    // Cut to columnSize - 1, as FullHeader and AnnualFullData do, so that a
                    // separating blank stays.
                    if (columnSize != 0 && s.Length > columnSize - 1)
                        s = s.Substring(0, columnSize - 1);
                    if (UseTabs)
                        s = " \t" + s;
                    else if (columnSize == 0)
                        s = " " + s;
                    else
                        s = s.PadLeft(columnSize, ' ');
                    line[k] = line[k] + s;
                }
            }
        }
    }
}
