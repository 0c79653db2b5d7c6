using System.Collections.Generic;
using DalnoRio.Model.AC;

namespace DalnoRio.Dll.Model
{
    /// <summary>
    /// EC selection: the requested flow Q in QUnit and pressure P in PsOrPtUnit (static pressure
    /// when PressureType is "Ps", total when "Pt"), the air conditions, the series to search
    /// (comma separated, all when empty) and, for a fan wall, the installation space in mm.
    /// </summary>
    public class SelectionRequest
    {
        public string SeriesName { get; set; } = "";
        public double Q { get; set; } = 5000;
        public string QUnit { get; set; } = "m³/h";
        public double P { get; set; } = 300;
        public string PsOrPtUnit { get; set; } = "Pa";
        public string PressureType { get; set; } = "Ps";
        public double? Density { get; set; } = 1.2;
        public double? Altitude { get; set; } = 0;
        public double? Temperature { get; set; } = 20;
        public bool IsWall { get; set; }
        public double SpaceWidth { get; set; }
        public double SpaceHeight { get; set; }
        /// <summary>
        /// When set, only this model is searched (the detail page's operating point).
        /// </summary>
        public string ModelName { get; set; }
    }

    /// <summary>
    /// One fitting fan: its data, the operating point per fan (Q in m³/s, pressures in Pa) and,
    /// for a wall, the fan count and layout.
    /// </summary>
    public class SelectionItem
    {
        public FanModel Model;
        public TestPoint OperatingPoint;
        public string FanType;
        public double ControlVoltage;
        public int Count;
        public int HorizontalCount;
        public int VerticalCount;
    }

    public class SelectionResponse
    {
        public BaseResponse Base;
        public List<SelectionItem> Items;
    }

    /// <summary>
    /// EC curve picture of one model: CurveType "PQ" (pressure, with the operating point),
    /// "IQ" (current) or "Mix" (pressure, power and current), at Width x Height pixels.
    /// Q is in m³/s and P in Pa, as in TestPoint.
    /// </summary>
    public class DrawCurveRequest
    {
        public string FileName { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public string ModelName { get; set; }
        public string CurveType { get; set; } = "PQ";
        public double Q { get; set; }
        public double P { get; set; }
        public double Density { get; set; } = 1.2;
    }

    /// <summary>
    /// The plot geometry of the picture drawn: margins and size in pixels, X in m³/h, Y in Pa.
    /// </summary>
    public class ECDrawCurveResponse
    {
        public BaseResponse Base;
        public double LeftSpace;
        public double RightSpace;
        public double TopSpace;
        public double BottomSpace;
        public double Width;
        public double Height;
        public double Xmin;
        public double Xmax;
        public double Ymin;
        public double Ymax;
    }

    /// <summary>
    /// AC curve picture: the fans' curves (one, or all results with MultiCurve), the design
    /// point (InputX, InputY) with its system line and the actual point (FactX, FactY).
    /// </summary>
    public class ACDrawCurveRequest
    {
        public bool MultiCurve { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool DrawSystemLine { get; set; }
        public string FileName { get; set; }
        public string Title { get; set; }
        public string YName { get; set; }
        public double InputX { get; set; }
        public double InputY { get; set; }
        public double FactX { get; set; }
        public double FactY { get; set; }
        public string YUnit { get; set; }
        public string XUnit { get; set; }
        public double Density { get; set; }
        public List<ACCurveFanParameter> Fans { get; set; }
    }

    public class ACCurveFanParameter
    {
        public string CurveParameters { get; set; }
        public string SelectionMode { get; set; }
        public int LineWidth { get; set; }
        public string LineColor { get; set; }
    }
}
