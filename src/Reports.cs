/*
 * Builds fixed-width or tab-separated text for a yearly model report: a three-line column header
 * and one data row per provider. FullHeader fills the scenario, year and provider label columns,
 * then passes the same ReportHeader to ParamHeader for four parameter groups. AnnualFullData reads
 * the parameter values from WSim.ParamManager and joins, per provider, the labels, base outputs,
 * provider outputs, base inputs and provider inputs. Header and rows line up only when both are
 * built with the same columnSize and UseTabs.
 */
using System;

namespace WaterSimDRALARIA
{
    public class ReportHeader
    {
        public string[] Lines;

        public ReportHeader()
        {
            // Always three rows, indexed 0 to 2; any other index passed to the indexer throws.
            Lines = new string[3];
        }

        public string this[int index]
        {
            get
            {
                return Lines[index];
            }

            set
            {
                Lines[index] = value;
            }
        }

        public int Length
        {
            get
            {
                return Lines.Length;
            }
        }
    }

    public static partial class ReportClass
    {
        public static string ParamInputLabel = "Input";
        public static string ParamOutputLabel = "Output";
        /// <summary>
        /// Indexes into the two-element array that ParseLabel returns.
        /// </summary>
        const int top = 0;
        const int bottom = 1;

        /// <summary>
        /// Splits a label wider than size into two header rows. It breaks at the first space at or
        /// after index n - size. Example: "Total Water Demand" with size 10 scans from index 8,
        /// finds the space at 11, and gives top "Total Water" and bottom "Demand". A top row can
        /// still be wider than size.
        /// </summary>
        static string[] ParseLabel(string value, int size)
        {
            string[] r = new string[2];
            int n;
            int p;
            int lastspace;

            if (value.Length > size)
            {
                n = value.Length;
                p = n - size;
                lastspace = 0;
                // The loop stops at the first space because lastspace becomes non-zero; 0 doubles
                // as "no space found".
                for (int i = p; (i < n & lastspace == 0); i++)
                {
                    if (value[i] == ' ')
                        lastspace = i;
                }

                if (lastspace == 0)
                {
                    // With no space, the cut is hard: "ABCDEFGHIJKL" with size 10 gives
                    // "ABCDEFGHIJ" and "KL".
                    r[top] = value.Substring(0, size);
                    r[bottom] = value.Substring(size, p);
                }
                else
                {
                    r[top] = value.Substring(0, lastspace);
                    // Skips the space itself so the bottom row does not start with it.
                    lastspace++;
                    r[bottom] = value.Substring(lastspace, n - lastspace);
                }
            }
            else
            {
                // A label that fits goes on the bottom row, leaving top empty, so short labels sit
                // next to the data.
                r[bottom] = value;
                r[top] = "";
            }
            return r;
        } // ParseLabel

        /// <summary>Generate a string for the report header: [Year][Scenario][Provider], [BaseOutputs], [proOutput. ... [baseInput] ... [proInput]]</summary>
        public static ReportHeader FullHeader(WaterSim WSim, int columnSize, bool UseTabs, bool Use2ndLine)
        {
            ReportHeader line1 = new ReportHeader();


            string year = "Year";
            string provider = "Provider";
            string scenario = "Scenario";
            string space = "";

            // Labels are cut to columnSize - 1 so that padding leaves at least one leading space
            // as a separator. With columnSize 8, "Provider" becomes " Provide" and "Year" becomes
            // "    Year".
            if (columnSize != 0)
            {
                if (provider.Length > columnSize - 1)
                    provider = provider.Substring(0, columnSize-1);
                if (year.Length > columnSize - 1)
                    year = year.Substring(0, columnSize - 1);
                if (scenario.Length > columnSize - 1)
                    scenario = scenario.Substring(0, columnSize - 1);
            }


            // In tab mode the truncation above still applies when columnSize is non-zero, but no
            // padding is added.
            if (UseTabs)
            {
                provider = " \t" + provider;
                year = " \t" + year;
                scenario = " \t" + scenario;
                space = " \t" + space;
            }
            else
            {
                if (columnSize == 0)
                {
                    provider = " " + provider;
                    year = " " + year;
                    scenario = " " + scenario;
                    space = " " + space;
                }
                else { 
                    provider = provider.PadLeft(columnSize, ' ');
                    year = year.PadLeft(columnSize, ' ');
                    scenario = scenario.PadLeft(columnSize, ' ');
                    space = space.PadLeft(columnSize, ' ');
                }
            }
                                      
            // All three rows must be filled before ParamHeader appends its columns, so that blank
            // label cells keep the rows aligned.
            line1[1] = space + space + space; // blank second line unless Use2ndLine fills it
            if (Use2ndLine)
            {
                line1[1] = scenario + year + provider;
                line1[0] = space + space + space; //cover the data line of Param#1
            }
            else
                line1[0] = scenario + year + provider;
            line1[2] = space + space + space; // cover last line of Param#1

            // The groups are added in the same order as AnnualFullData joins base outputs,
            // provider outputs, base inputs and provider inputs; changing either order misaligns
            // headers and data.
            ParamHeader(ref line1, false, WSim, columnSize, UseTabs, Use2ndLine, WSim.ParamManager.BaseOutputs());
            ParamHeader(ref line1, false, WSim, columnSize, UseTabs, Use2ndLine, WSim.ParamManager.ProviderOutputs());
            ParamHeader(ref line1, false, WSim, columnSize, UseTabs, Use2ndLine, WSim.ParamManager.BaseInputs());
            ParamHeader(ref line1, false, WSim, columnSize, UseTabs, Use2ndLine, WSim.ParamManager.ProviderInputs());

            return line1;
        }

        /// <summary>Generate a string for a data set: [Year][Scenario][Provider],[ baseOutputs], [proOutput. ... [baseInput] ... [proInput]]</summary>
        public static string[] AnnualFullData(WaterSim WSim, string ScenarioName, int year, int columnSize, bool UseTabs)
        {
            ModelParameterClass mp;

            int n, p;
            int ni;
            int r;
            string ln = "";
            string brk = "";
            int[,] outputValues;
            int[,] inputValues;
            string s = "";
            string outputString = "";
            string inputString = "";
            // Second dimension of outputValues and inputValues. Every ProviderClass.index value must
            // be below d, or the writes into them throw IndexOutOfRangeException.
            const int d = ProviderClass.NumberOfProviders;
            ProviderStringArray result = new ProviderStringArray("");

            // In tab mode each provider row ends with a newline; in fixed-width mode no line break
            // is added.
            if (UseTabs)
                brk = System.Environment.NewLine;

            // Base outputs have one value each, so the same outputString is reused for every
            // provider row.
            foreach (eModelParam l in WSim.ParamManager.ModelParameters())
            {
                mp = WSim.ParamManager.Model_Parameter(l);
                if (mp.ParamType == modelParamtype.mptOutputBase)
                {
                    p = mp.GetInt();
                    if (!UseTabs)
                        s = p.ToString().PadLeft(columnSize, ' ');
                    else
                        s = " \t" + p.ToString();
                    outputString = outputString + s;
                }
            }

            foreach (eModelParam l in WSim.ParamManager.ModelParameters())
            {
                mp = WSim.ParamManager.Model_Parameter(l);
                if (mp.ParamType == modelParamtype.mptInputBase)
                {
                    p = mp.GetInt();
                    if (!UseTabs)
                        s = p.ToString().PadLeft(columnSize, ' ');
                    else
                        s = " \t" + p.ToString();
                    inputString = inputString + s;
                }
            }

            ProviderIntArray arr = new ProviderIntArray(0);
            n = WSim.ParamManager.NumberOfParameters(modelParamtype.mptOutputProvider);
            // The row count n must equal the number of mptOutputProvider parameters the loop below
            // meets. More parameters than n throws on the write; fewer leaves trailing rows at
            // zero.
            outputValues = new int[n, d];
            // Row r of outputValues follows the order in which ModelParameters yields provider
            // outputs. The same order drives the header.
            r = 0;
            foreach (eModelParam l in WSim.ParamManager.ModelParameters())
            {
                mp = WSim.ParamManager.Model_Parameter(l);
                if (mp.ParamType == modelParamtype.mptOutputProvider)
                {
                    // arr is reused for each parameter; its Values are replaced by that
                    // parameter's per-provider array.
                    arr.Values = mp.GetIntArray();
                    foreach (eProvider eP in ProviderClass.providers())
                    {
                        // The value is copied into the column for that provider's index, so the
                        // matrix is parameter by provider and is read back per provider below.
                        outputValues[r, ProviderClass.index(eP)] = arr.Values[ProviderClass.index(eP)];
                    }
                    r = r + 1;
                }
            }

            ni = WSim.ParamManager.NumberOfParameters(modelParamtype.mptInputProvider);
            // The same count rule as outputValues applies to mptInputProvider parameters and ni.
            inputValues = new int[ni, d];
            r = 0;
            foreach (eModelParam l in WSim.ParamManager.ModelParameters())
            {
                mp = WSim.ParamManager.Model_Parameter(l);
                if (mp.ParamType == modelParamtype.mptInputProvider)
                {
                    arr.Values = mp.GetIntArray();
                    foreach (eProvider eP in ProviderClass.providers())
                    {
                        inputValues[r, ProviderClass.index(eP)] = arr.Values[ProviderClass.index(eP)];
                    }
                    r = r + 1;
                }
            }

            // Walks each provider's column of both matrices, turning parameter-major storage into
            // one text row per provider.
            foreach (eProvider eP in ProviderClass.providers())
            {
                string ss = "";
                string si = "";
                int m = 0;
                while (m < n)
                {
                    if (UseTabs)
                        ss = ss + " \t" + outputValues[m, ProviderClass.index(eP)].ToString();
                    else
                        ss = ss + outputValues[m, ProviderClass.index(eP)].ToString().PadLeft(columnSize, ' ');
                    m = m + 1;
                }
                m = 0;
                while (m < ni)
                {
                    if (UseTabs)
                        si = si + " \t" + inputValues[m, ProviderClass.index(eP)].ToString();
                    else si = si + inputValues[m, ProviderClass.index(eP)].ToString().PadLeft(columnSize, ' ');
                    m = m + 1;
                }

                ln = ProviderClass.Label(eP);
                // A columnSize of 0 skips truncation; otherwise the provider label is cut to
                // columnSize - 1 like the header labels.
                if (columnSize > 0 && ln.Length > (columnSize - 1))
                    ln = ln.Substring(0, columnSize - 1);
                // Tab mode starts the row with a tab before the scenario, where the header uses "
                // \t", so cell contents differ slightly between the two.
                if (UseTabs)
                    ln = "\t" + ScenarioName + "\t" + year.ToString() + " \t" + ln;
                else
                    ln = ScenarioName.PadLeft(columnSize, ' ') + year.ToString().PadLeft(columnSize, ' ') + ln.PadLeft(columnSize, ' ');
                // Stored by provider index, so result order follows ProviderClass.index rather
                // than the order providers() yields.
                result.Values[ProviderClass.index(eP)] = ln + outputString + ss + inputString + si + brk;
            }
            return result.Values;
        }

    }
}
