/*
 * Holds an outline drawing's parameters, file name and size text; SvgFileName replaces each "dxf"
 * in FileName, so "a.dxf" becomes "a.svg".
 */
using System.Collections.Generic;

namespace DalnoRio.Model.AC
{
    public class ACOutlineDimensionItem
    {
        public Dictionary<string, string> Parameters { get; set; }
        public string FileName { get; set; }
        public string LWH { get; set; }
        public string SvgFileName => FileName?.Replace("dxf", "svg");
    }
}
