/*
 * Composes a one-page PDF report for one AC fan as a QuestPDF dynamic component laid out on a
 * twelve-column table. The base class fills the header, the common parameter rows and the chart,
 * and asks the subclass's KindSection for extra rows; their count decides how far the chart
 * reaches and where the outline sits. The chart comes as PNG bytes from IxbedorAcDll and the
 * outline from a DXF conversion, and both are kept on the instance so a later compose reuses them.
 */
using QuestPDF.Elements;
using QuestPDF.Elements.Table;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using DalnoRio.Data;
using DalnoRio.Dll;
using DalnoRio.Dll.Model;
using DalnoRio.Model.AC;
using DalnoRio.Properties.Langs;

namespace DalnoRio.Tools.Report
{
    /// <summary>
    /// Page of one fan laid out as AcDirectFanPage: header, performance curve, the common parameter
    /// table and the outline drawing, plus a section of what the drive kind adds (KindSection).
    /// </summary>
    public abstract class AcFanPageBase : IDynamicComponent
    {
        protected readonly ACFanDisplayModel _info;

        /// <summary>
        /// PNG bytes of the performance chart; null until the first compose draws them, then
        /// reused.
        /// </summary>
        private byte[] pQByte;

        /// <summary>
        /// Path of the converted outline picture; empty means not yet converted or the conversion
        /// failed, so the next compose tries again.
        /// </summary>
        private string outLineImage = "";

        protected AcFanPageBase(ACFanDisplayModel basicInfo)
        {
            _info = basicInfo;
        }

        /// <summary>
        /// Title and label/value rows of the section the drive kind adds below the weight.
        /// </summary>
        protected abstract (string title, List<(string label, string value)> rows) KindSection();

        /// <summary>
        /// Returns the whole page at once; HasMoreContent false tells QuestPDF there is no
        /// continuation on a following page.
        /// </summary>
        public DynamicComponentComposeResult Compose(DynamicContext context)
        {
            return new DynamicComponentComposeResult
            {
                Content = ComposeContent(context),
                HasMoreContent = false
            };
        }

        IDynamicElement ComposeContent(DynamicContext context)
        {
            var fan = _info.SelectionFanItem.AcSelectionFanItem;
            var request = _info.ACFanSelectionRequestModel;
            var (title, rows) = KindSection();
            // The kind rows start at row 21; the chart spans down to the last of them (at least
            // row 26, as on the direct-drive page) and the outline drawing follows.
            int lastRow = Math.Max(26, 20 + rows.Count);
            // Example: the pipe and axial pages have 6 kind rows, so lastRow is 26 and no filler
            // is added. The belt page with a pulley set has 11, giving lastRow 31, a chart over
            // rows 6 to 31 and the outline in row 32. Without a pulley set it has 2, so lastRow
            // stays 26 with 4 blank rows.
            return context.CreateElement(container =>
            {
                container.Width(context.AvailableSize.Width).Table(table =>
                {
                    // Twelve columns in all: label and value at 90 points, nine at 30 and one
                    // taking the rest, which is why full-width cells span 12 and the chart spans
                    // columns 3 to 12.
                    table.ColumnsDefinition(column =>
                    {
                        column.ConstantColumn(90);
                        column.ConstantColumn(90);
                        for (int i = 0; i < 9; i++)
                            column.ConstantColumn(30);
                        column.RelativeColumn();
                    });

                    SetHeader(table.Cell().Row(1).ColumnSpan(12), "TEL:0555-01230123 " + Lang.Version + "：" + GlobalData.Instance.AppSetting.VersionInfo);
                    // The logo fills column 1 of rows 2 to 5, beside the header cells in columns 2
                    // to 12.
                    table.Cell().Row(2).RowSpan(4).ColumnSpan(1).Border(0.1f).BorderColor(Colors.Black).AlignCenter().AlignMiddle().Padding(7).Image(AppDomain.CurrentDomain.BaseDirectory + "Resource\\Img\\yilidablack.jpg").FitArea();
                    SetHeader(table.Cell().Row(2).Column(2).ColumnSpan(5), string.Format("{0}:{1}", Lang.Index, _info.Index));
                    SetHeader(table.Cell().Row(2).Column(7).ColumnSpan(6), Lang.AcReportInputQ + ":" + request.QDisplayAndUnit);
                    SetHeader(table.Cell().Row(3).Column(2).ColumnSpan(5), Lang.AcReportProject + ":" + _info.ProjectInfo);
                    // PresType "0" labels the value as total pressure and any other value as
                    // static.
                    SetHeader(table.Cell().Row(3).Column(7).ColumnSpan(6), (request.PresType == "0" ? Lang.Pt : Lang.Ps) + ":" + request.PsDisplayAndUnit);
                    SetHeader(table.Cell().Row(4).Column(2).ColumnSpan(5), Lang.EquipmentNumber + ":" + _info.EquipmentNo);
                    SetHeader(table.Cell().Row(4).Column(7).ColumnSpan(6), Lang.EcReportTemperature + ":" + request.Temperature + " ℃");
                    SetHeader(table.Cell().Row(5).Column(2).ColumnSpan(5), Lang.EcReportDate + ":" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    SetHeader(table.Cell().Row(5).Column(7).ColumnSpan(6), Lang.Altitude + ":" + request.AltitudeDisplayUnit);

                    // Only the first compose calls the native library; later ones reuse the cached
                    // bytes.
                    if (pQByte == null)
                    {
                        var dataRequest = new ACDrawCurveRequest() { MultiCurve = _info.IsShowMultiSpeedCurve, Width = 430, Height = 500, DrawSystemLine = true, FileName = $"{AppConfig.TempFileSavePath}ACDetailPQ{Guid.NewGuid()}.png", Title = _info.FullName, YName = request.PresType == "1" ? "SPRES" : "TPRES", InputX = Convert.ToDouble(request.Flow), InputY = Convert.ToDouble(request.Pres), FactX = Convert.ToDouble(fan.AirVolume), FactY = Convert.ToDouble(request.PresType == "1" ? fan.StaticPressure : fan.TotalPressure), YUnit = "Pa", XUnit = "m3/h", Density = double.Parse(request.AirDensity) };
                        dataRequest.Fans = new List<ACCurveFanParameter> { new ACCurveFanParameter { CurveParameters = fan.CurveParameters, SelectionMode = fan.SelectionMode, LineWidth = 2 } };
                        var result = IxbedorAcDll.DrawCurveBytes(dataRequest);
                        pQByte = result.Item2;
                        // A failed drawing throws with the library's message, which propagates out
                        // of Compose.
                        if (!result.Item1.Success)
                        {
                            throw new Exception(result.Item1.Message);
                        }
                    }
                    // RowSpan lastRow - 5 runs the chart from row 6 to lastRow, level with the
                    // last kind row.
                    table.Cell().Row(6).RowSpan((uint)(lastRow - 5)).Column(3).ColumnSpan(10).Border(0.1f).BorderColor(Colors.Black).AlignCenter().AlignMiddle().Padding(7).Image(pQByte).FitArea();

                    SetTitle(table.Cell().Row(6).Column(1).ColumnSpan(2), Lang.FanParameters);
                    var common = new List<(string, string)>
                    {
                        (Lang.FanName, _info.FullName),
                        (Lang.Q, _info.AirVolumeDisplay),
                        (Lang.EcReportTotalPressure, _info.TotalPressDisplayAndUnit),
                        (Lang.EcReportStaticPressure, _info.StaticPressDisplayAndUnit),
                        (Lang.FanSpeed, _info.FanSpeedDisplayAndUnit),
                        (Lang.Noise + "LwA", ToFormat(fan.dBA)),
                        (Lang.Noise + "LpA", ToFormat(fan.LpA)),
                        (Lang.MotorPower + "/" + Lang.NumberOfPoles, _info.MotorPowerDisplay),
                        (Lang.EcReportRatedCurrent, ToFormat(fan.RatedCurrent) + " A"),
                        (Lang.UsingCurrent, ToFormat(fan.Current) + " A"),
                        (Lang.AcReportElectricalCharact, fan.ElectricalCharacteristics + " "),
                    };
                    // The 11 common rows take rows 7 to 17, so the weight title and value sit at
                    // 18 and 19 and the kind title at 20; a twelfth common row would land on row
                    // 18.
                    SetRows(table, 7, common);
                    SetTitle(table.Cell().Row(18).Column(1).ColumnSpan(2), Lang.ApproxWeight);
                    SetRows(table, 19, new List<(string, string)> { (Lang.ApproxWeight, _info.WeightDisplayAndUnit) });

                    SetTitle(table.Cell().Row(20).Column(1).ColumnSpan(2), title);
                    // Blank filler rows keep the parameter column as tall as the chart.
                    SetRows(table, 21, rows.Concat(Enumerable.Repeat(("", " "), lastRow - 20 - rows.Count)).ToList());

                    // Converted only when the fan has outline data and no earlier compose
                    // succeeded; the DXF is rendered at 800 by 300.
                    if (string.IsNullOrEmpty(outLineImage) && _info.ACOutlineDimensionItem != null)
                    {
                        var result = DxfConvertHelper.Convert(AppDomain.CurrentDomain.BaseDirectory + "Resource\\Img\\dxf\\" + _info.ACOutlineDimensionItem.FileName, _info.ACOutlineDimensionItem.Parameters, 800, 300, isShowDxf: false);
                        if (result.Item1)
                        {
                            outLineImage = result.Item2;
                        }
                    }
                    if (!string.IsNullOrEmpty(outLineImage))
                    {
                        // FileMode.Open throws when the picture file is missing; the stream is
                        // closed when the using block ends, right after the cell is described.
                        using (FileStream stream = File.Open(outLineImage, FileMode.Open))
                        {
                            // Row lastRow + 1 puts the outline directly under the chart and the
                            // parameter column, across all 12 columns.
                            table.Cell().Row((uint)(lastRow + 1)).ColumnSpan(12).Border(0.1f).BorderColor(Colors.Black).AlignCenter().AlignMiddle().Padding(7).Image(stream).FitArea();
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Rounds a numeric string to a whole number, as AcDirectFanPage does.
        /// </summary>
        protected static string ToFormat(string data)
        {
            return Math.Round(Convert.ToDouble(data), 0).ToString();
        }

        /// <summary>
        /// Writes each pair into its own row from firstRow down, label in column 1 and value in
        /// column 2, with null shown as empty.
        /// </summary>
        void SetRows(TableDescriptor table, int firstRow, List<(string label, string value)> rows)
        {
            for (int i = 0; i < rows.Count; i++)
            {
                SetItem(table.Cell().Row((uint)(firstRow + i)).Column(1), rows[i].label ?? "");
                SetItem(table.Cell().Row((uint)(firstRow + i)).Column(2), rows[i].value ?? "");
            }
        }

        void SetTitle(IContainer container, string text)
        {
            container.Element(item => item.Border(0.2f).BorderColor(Colors.Black).Background(Color.FromRGB(57, 164, 75)))
                .AlignCenter().AlignMiddle().Padding(7).Text(text ?? "").FontSize(6).FontColor(Colors.Black);
        }

        void SetHeader(IContainer container, string text)
        {
            container.Border(0.2f).BorderColor(Colors.Black).Padding(3.5f).Text(text).FontSize(6);
        }

        void SetItem(IContainer container, string text)
        {
            // MinHeight keeps blank filler rows at least 10 points tall, so they still take up
            // space beside the chart.
            container.Border(0.2f).AlignLeft().BorderColor(Colors.Black).MinHeight(10, Unit.Point).Padding(3.5f).Text(text).FontSize(6);
        }
    }

    /// <summary>
    /// Page of a belt-drive fan (SelectionMode "0"): adds the motor and the chosen belt pulley set.
    /// </summary>
    public class AcBeltFanPage : AcFanPageBase
    {
        public AcBeltFanPage(ACFanDisplayModel basicInfo) : base(basicInfo) { }

        protected override (string title, List<(string label, string value)> rows) KindSection()
        {
            // May be null; then only the motor and weight rows are shown.
            var belt = _info.BeltPulleySelectionItem;
            var rows = new List<(string, string)>
            {
                (Lang.MotorModel, _info.ACMotorBrandGroupModel?.BrandName + " " + _info.ACMotorBrandGroupModel?.CurrSpecsName),
                (Lang.OverallWeight, _info.ActualWeightDisplayAndUnit),
            };
            // The pulley rows are added only with a belt selection, which stretches the chart down
            // to row 31.
            if (belt != null)
            {
                rows.AddRange(new List<(string, string)>
                {
                    (Lang.AcReportMotorSpeed, belt.ActualFanSpeedDisplayAndUnit),
                    (Lang.AcMotorPulley, belt.MotorDiamDisplayAndUnit + " " + belt.MotorConeSleeve),
                    (Lang.FanPulley, belt.FanDiamDisplayAndUnit + " " + belt.FanConeSleeve),
                    (Lang.Belt, belt.BeltType + " × " + belt.BeltCount),
                    (Lang.AcReportBeltLength, belt.BeltLengthDisplayAndUnit),
                    (Lang.CenterDistance, belt.CenterDistance + "mm"),
                    (Lang.BeltSpeed1, belt.BeltMoveSpeedDisplay),
                    (Lang.SpeedDifference, belt.FanSpeedDiffDisplayAndUnit),
                    (Lang.RecommBearingL1, belt.L10Display),
                });
            }
            return (Lang.BeltParameters, rows);
        }
    }
}
