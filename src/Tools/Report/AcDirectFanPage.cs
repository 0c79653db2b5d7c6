/*
 * Builds one report page for a single fan selection as a QuestPDF dynamic component. The page is a
 * twelve-column table: header cells for contact, version and operating conditions, then a
 * performance-curve image, a two-column parameter list and an optional outline drawing. Compose
 * returns the whole table at once and reports no further content. The curve bytes and the outline
 * image path are kept in fields after the first compose, so later compose calls on the same
 * instance reuse them instead of drawing again. SetHeader, SetItem and ToFormat keep cell styling
 * and number rounding the same throughout.
 */
using QuestPDF.Elements;
using QuestPDF.Elements.Table;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using QuestPDF.Skia;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using DalnoRio.Data;
using DalnoRio.Dll;
using DalnoRio.Dll.Model;
using DalnoRio.Model.AC;
using DalnoRio.Properties.Langs;

namespace DalnoRio.Tools.Report
{
    /// <summary>
    /// Implements IDynamicComponent, so QuestPDF calls Compose during layout with the space
    /// available; AcFanReportPdf creates one instance per page for SelectionMode "1".
    /// </summary>
    public class AcDirectFanPage: IDynamicComponent
    {
        /// <summary>
        /// Source of every cell value; nested members such as ACFanSelectionRequestModel and
        /// SelectionFanItem.AcSelectionFanItem are dereferenced directly, so they must be set
        /// before the page is composed.
        /// </summary>
        private ACFanDisplayModel _info;

        /// <summary>
        /// PNG bytes of the performance curve; null means the curve has not been drawn yet for this
        /// instance.
        /// </summary>
        private byte[] pQByte;



        /// <summary>
        /// Path of the rendered outline drawing; it stays empty when the model has no outline item
        /// or conversion fails, and then row 27 is not added.
        /// </summary>
        private string outLineImage = "";

        public AcDirectFanPage(ACFanDisplayModel basicInfo) {
            _info = basicInfo;
        }


        /// <summary>
        /// HasMoreContent false tells QuestPDF the full table is produced in this one call, so the
        /// component is not continued onto further pages.
        /// </summary>
        public DynamicComponentComposeResult Compose(DynamicContext context)
        {
            return new DynamicComponentComposeResult
            {
                Content = ComposeContent(context),
                // set this parameter to indicate when the last element was already displayed
                HasMoreContent = false
            };
        }
        /// <summary>
        /// The element is given the exact available width, which the fixed columns plus one
        /// relative column then share.
        /// </summary>
        IDynamicElement ComposeContent(DynamicContext context)
        {
            return context.CreateElement(container =>
            {


                container.Width(context.AvailableSize.Width).Table(table =>
                {

                    // Two 90-point label/value columns, nine 30-point columns used only as span
                    // units for header and curve cells, and one relative column taking the
                    // remaining width; every ColumnSpan below assumes these 12 columns.
                    table.ColumnsDefinition(column =>
                    {
                        column.ConstantColumn(90);
                        column.ConstantColumn(90);
                        column.ConstantColumn(30);
                        column.ConstantColumn(30);
                        column.ConstantColumn(30);
                        column.ConstantColumn(30);
                        column.ConstantColumn(30);
                        column.ConstantColumn(30);
                        column.ConstantColumn(30);
                        column.ConstantColumn(30);
                        column.ConstantColumn(30);
                        column.RelativeColumn();

                    });

                    // Row 1 spans all 12 columns with the contact number and the app version.
                    SetHeader(table.Cell().Row(1).ColumnSpan(12), "TEL:0555-01230123 "+Lang.Version + "："+ GlobalData.Instance.AppSetting.VersionInfo);
                    // Logo fills column 1 for rows 2 to 5; its path is built from the application
                    // base directory with backslash separators.
                    table.Cell().Row(2).RowSpan(4).ColumnSpan(1).Border(0.1f).BorderColor(Colors.Black).AlignCenter().AlignMiddle().Padding(7).Image(AppDomain.CurrentDomain.BaseDirectory + "Resource\\Img\\yilidablack.jpg").FitArea();

                    // Rows 2 to 5 pair a left cell covering columns 2 to 6 with a right cell
                    // covering columns 7 to 12.
                    SetHeader(table.Cell().Row(2).Column(2).ColumnSpan(5), string.Format("{0}:{1}", Lang.Index, _info.Index));
                    SetHeader(table.Cell().Row(2).Column(7).ColumnSpan(6), Lang.AcReportInputQ + ":" + _info.ACFanSelectionRequestModel.QDisplayAndUnit );
               
                    SetHeader(table.Cell().Row(3).Column(2).ColumnSpan(5), Lang.AcReportProject + ":" + _info.ProjectInfo);
                    // PresType "0" selects the Pt label and any other value the Ps label; both
                    // branches show PsDisplayAndUnit as the value.
                    if (_info.ACFanSelectionRequestModel.PresType == "0")
                    {
                        SetHeader(table.Cell().Row(3).Column(7).ColumnSpan(6), Lang.Pt + ":" + _info.ACFanSelectionRequestModel.PsDisplayAndUnit);
                    }
                    else
                    {
                        SetHeader(table.Cell().Row(3).Column(7).ColumnSpan(6), Lang.Ps + ":" + _info.ACFanSelectionRequestModel.PsDisplayAndUnit);
                    }
                 
                    SetHeader(table.Cell().Row(4).Column(2).ColumnSpan(5), Lang.EquipmentNumber+":" + _info.EquipmentNo);
                    SetHeader(table.Cell().Row(4).Column(7).ColumnSpan(6), Lang.EcReportTemperature+":" + _info.ACFanSelectionRequestModel.Temperature + " ℃");
                    // The date is the local time at compose, not a value from the model.
                    SetHeader(table.Cell().Row(5).Column(2).ColumnSpan(5), Lang.EcReportDate + ":" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    SetHeader(table.Cell().Row(5).Column(7).ColumnSpan(6), Lang.Altitude + ":" + _info.ACFanSelectionRequestModel.AltitudeDisplayUnit);


                    // Drawing happens only on the first compose of this instance; later calls
                    // reuse pQByte.
                    if (pQByte == null)
                    {
                        // A new GUID per drawing gives each curve its own temp file name.
                        string path = $"{AppConfig.TempFileSavePath}ACDetailPQ{Guid.NewGuid()}.png";
                        // PresType "1" picks static pressure for the axis name and for the fan's
                        // point, any other value total pressure; InputX/InputY carry the requested
                        // duty point and FactX/FactY the selected fan's point, at 430 by 500.
                        // AirDensity goes through double.Parse, which throws on non-numeric text.
                        var dataRequest = new ACDrawCurveRequest() { MultiCurve = _info.IsShowMultiSpeedCurve, Width = 430, Height=500, DrawSystemLine = true, FileName = path, Title = _info.FullName, YName = _info.ACFanSelectionRequestModel.PresType == "1" ? "SPRES" : "TPRES", InputX = Convert.ToDouble(_info.ACFanSelectionRequestModel.Flow), InputY = Convert.ToDouble(_info.ACFanSelectionRequestModel.Pres), FactX = Convert.ToDouble(_info.SelectionFanItem.AcSelectionFanItem.AirVolume), FactY = Convert.ToDouble(_info.ACFanSelectionRequestModel.PresType == "1" ? _info.SelectionFanItem.AcSelectionFanItem.StaticPressure : _info.SelectionFanItem.AcSelectionFanItem.TotalPressure), YUnit = "Pa", XUnit = "m3/h", Density = double.Parse(_info.ACFanSelectionRequestModel.AirDensity) };
                        dataRequest.Fans = new List<ACCurveFanParameter>();
                        // Only the selected fan's curve is added, with its own selection mode and
                        // a line width of 2.
                        dataRequest.Fans.Add(new ACCurveFanParameter
                        {
                            CurveParameters = _info.SelectionFanItem.AcSelectionFanItem.CurveParameters,
                            SelectionMode = _info.SelectionFanItem.AcSelectionFanItem.SelectionMode,
                             LineWidth = 2
                        });
                        var result = IxbedorAcDll.DrawCurveBytes(dataRequest);
                        pQByte = result.Item2;


                        // A failed drawing is raised as an exception with the library's message,
                        // which stops generation of the whole PDF.
                        if (!result.Item1.Success)
                        {
                            throw new Exception(result.Item1.Message);
                        }
                    }

                    // The curve covers rows 6 to 26 in columns 3 to 12, beside the parameter list
                    // in columns 1 and 2.
                    table.Cell().Row(6).RowSpan(21).Column(3).ColumnSpan(10).Border(0.1f).BorderColor(Colors.Black).AlignCenter().AlignMiddle().Padding(7).Image(pQByte).FitArea();


                    // Section title row spanning both parameter columns on a green background.
                    table.Cell().Row(6).Column(1).ColumnSpan(2).Element(item =>
                       item.Border(0.2f)
                       .BorderColor(Colors.Black)
                       .Background(Color.FromRGB(57, 164, 75))
                                ).AlignCenter().AlignMiddle().Padding(7).Text(Lang.FanParameters ?? "").FontSize(6).FontColor(Colors.Black);

                    SetItem(table.Cell().Row(7).Column(1), Lang.FanName??"");
                    SetItem(table.Cell().Row(7).Column(2), _info.FullName??"");

                    SetItem(table.Cell().Row(8).Column(1), Lang.Q ?? "");
                    SetItem(table.Cell().Row(8).Column(2),_info.AirVolumeDisplay?? "");
                    SetItem(table.Cell().Row(9).Column(1), Lang.EcReportTotalPressure ?? "");
                    SetItem(table.Cell().Row(9).Column(2), _info.TotalPressDisplayAndUnit ?? "");
                    SetItem(table.Cell().Row(10).Column(1), Lang.EcReportStaticPressure ?? "");
                    SetItem(table.Cell().Row(10).Column(2), _info.StaticPressDisplayAndUnit ?? "");
                    SetItem(table.Cell().Row(11).Column(1), Lang.FanSpeed ?? "");
                    SetItem(table.Cell().Row(11).Column(2), _info.FanSpeedDisplayAndUnit ?? "");
                    SetItem(table.Cell().Row(12).Column(1), Lang.Noise+"LwA");
                    // Noise values arrive as strings and are rounded to whole numbers by ToFormat.
                    SetItem(table.Cell().Row(12).Column(2), ToFormat(_info.SelectionFanItem.AcSelectionFanItem.dBA) ?? "");
                    SetItem(table.Cell().Row(13).Column(1), Lang.Noise + "LpA");
                    SetItem(table.Cell().Row(13).Column(2), ToFormat(_info.SelectionFanItem.AcSelectionFanItem.LpA) ?? "");

                    SetItem(table.Cell().Row(14).Column(1), Lang.MotorPower+"/"+Lang.NumberOfPoles);
                    SetItem(table.Cell().Row(14).Column(2), _info.MotorPowerDisplay ?? "");

                    SetItem(table.Cell().Row(15).Column(1), Lang.EcReportRatedCurrent ?? "");
                    // Currents are rounded and given an "A" suffix; ToFormat of null yields "0 A".
                    SetItem(table.Cell().Row(15).Column(2), ToFormat(_info.SelectionFanItem.AcSelectionFanItem.RatedCurrent) + " A");
                    SetItem(table.Cell().Row(16).Column(1), Lang.UsingCurrent ?? "");
                    SetItem(table.Cell().Row(16).Column(2), ToFormat(_info.SelectionFanItem.AcSelectionFanItem.Current) + " A");

                    SetItem(table.Cell().Row(17).Column(1), Lang.AcReportElectricalCharact ?? "");
                    SetItem(table.Cell().Row(17).Column(2), _info.SelectionFanItem.AcSelectionFanItem.ElectricalCharacteristics+ " ");
                    // Second section title, again spanning both parameter columns.
                    table.Cell().Row(18).Column(1).ColumnSpan(2).Element(item =>
                                item.Border(0.2f)
                               .BorderColor(Colors.Black)
                               .Background(Color.FromRGB(57, 164, 75))
                                        ).AlignCenter().AlignMiddle().Padding(7).Text(Lang.ApproxWeight ?? "").FontSize(6).FontColor(Colors.Black);
                    SetItem(table.Cell().Row(19).Column(1), Lang.ApproxWeight??"");
                    SetItem(table.Cell().Row(19).Column(2),_info.WeightDisplayAndUnit?? "");

                    // Rows 20 to 26 are blank filler rows that carry the parameter column down to
                    // row 26, the last row spanned by the curve; each keeps SetItem's 10-point
                    // minimum height.
                    SetItem(table.Cell().Row(20).Column(1), "" );
                    SetItem(table.Cell().Row(20).Column(2), " ");
                    SetItem(table.Cell().Row(21).Column(1), "");
                    SetItem(table.Cell().Row(21).Column(2), " ");
                    SetItem(table.Cell().Row(22).Column(1), "");
                    SetItem(table.Cell().Row(22).Column(2), " ");

                    SetItem(table.Cell().Row(23).Column(1), "");
                    SetItem(table.Cell().Row(23).Column(2), " ");
                    SetItem(table.Cell().Row(24).Column(1), "");
                    SetItem(table.Cell().Row(24).Column(2), " ");
                    SetItem(table.Cell().Row(25).Column(1), "");
                    SetItem(table.Cell().Row(25).Column(2), " ");

                    SetItem(table.Cell().Row(26).Column(1), "");
                    SetItem(table.Cell().Row(26).Column(2), " ");




                    // The DXF outline is converted once, at 800 by 300, and only when the model
                    // has an outline item; Item1 reports success and Item2 is the image file path.
                    if (string.IsNullOrEmpty(outLineImage) && _info.ACOutlineDimensionItem != null)
                    {
                        var result = DxfConvertHelper.Convert(AppDomain.CurrentDomain.BaseDirectory + "Resource\\Img\\dxf\\" + _info.ACOutlineDimensionItem.FileName, _info.ACOutlineDimensionItem.Parameters,800,300, isShowDxf: false);
                        if (result.Item1)
                        {
                            outLineImage = result.Item2;
                        }
                    }

                    if (!string.IsNullOrEmpty(outLineImage))
                    {
                        // The file is opened only while the image cell is built and is released
                        // when the using block ends.
                        using (FileStream stream = File.Open(outLineImage, FileMode.Open))
                        {
                            // Row 27 spans all 12 columns below the curve and parameter list.
                            table.Cell().Row(27).ColumnSpan(12).Border(0.1f).BorderColor(Colors.Black).AlignCenter().AlignMiddle().Padding(7).Image(stream).FitArea();
                        }

                    }


                   

                });


            });
        }
        string ToFormat(string data)
        {
            return Math.Round(Convert.ToDouble(data), 0).ToString();
        }
        /// <summary>
        /// Header cell: thin black border, 3.5-point padding, 6-point text.
        /// </summary>
        void SetHeader(IContainer container, string text)
        {
            container.Border(0.2f)
                .BorderColor(Colors.Black).Padding(3.5f).Text(text).FontSize(6);
        }
        /// <summary>
        /// Parameter cell: left-aligned with a 10-point minimum height so even empty filler rows
        /// keep a visible size.
        /// </summary>
        void SetItem(IContainer container, string text)
        {
            container.Border(0.2f)
                .AlignLeft()
             .BorderColor(Colors.Black)
             .MinHeight(10, Unit.Point)
             .Padding(3.5f)
             .Text(text).FontSize(6);
        }


    }
}
