/*
 * Each label is a mutable public static field rather than a const, so any assignment at run time
 * changes the text every later reader shows.
 */
namespace DalnoRio.Tools
{
    /// <summary>
    /// Unit labels shown beside values.
    /// </summary>
    public static class ConstDefine
    {
        public static string MUnit = "m";
        public static string DentisyUnit = "kg/m³";
        public static string MhUnit = "m³/h";
        public static string PercentUnit = "%";
        public static string SpeedUnit = "r/min";
        public static string VelocityUnit = "m/s";
        public static string KwUnit = "kW";
        public static string PowerUnit = "V";
        public static string TempUnit = "℃";
        public static string KgUnit = "kg";
    }
}
