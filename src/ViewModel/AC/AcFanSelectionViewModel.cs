using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using HandyControl.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Media;
using DalnoRio.Data;
using DalnoRio.Dll;
using DalnoRio.Dll.Model;
using DalnoRio.Model.AC;
using DalnoRio.Properties.Langs;
using DalnoRio.Tools;
using DalnoRio.ViewModel.EC;

namespace DalnoRio.ViewModel.AC
{
    /// <summary>
    /// The AC selection page: the current fan's PQ picture, the curves of all results and the
    /// current fan's outline.
    /// </summary>
    public class AcFanSelectionViewModel : ViewModelBase
    {
        public AcFanSelectionViewModel()
        {
            Messenger.Default.Register<ACFanDisplayModel>(this, MessageToken.AcSelectionFanModel, fan =>
            {
                currFan = fan;
                DrawPQ();
                DrawPQChart();
            });
            Messenger.Default.Register<bool>(this, MessageToken.AcPQImageSizeChanged, p => DrawPQ());
            Messenger.Default.Register<bool>(this, MessageToken.AcFanSelectionPQChartImageSizeChanged, p => DrawPQChart());
        }

        private ACFanDisplayModel currFan;

        public int PQWidth { get; set; }
        public int PQHeight { get; set; }
        public int PQChartWidth { get; set; }
        public int PQChartHeight { get; set; }

        private ImageSource pqImage;

        public ImageSource PQImage
        {
            get => pqImage;
            set => Set(ref pqImage, value);
        }

        private ImageSource pqChartImage;

        public ImageSource PQChartImage
        {
            get => pqChartImage;
            set => Set(ref pqChartImage, value);
        }

        private string outlineImage;

        /// <summary>
        /// Path of the current fan's rendered outline bitmap.
        /// </summary>
        public string OutlineImage
        {
            get => outlineImage;
            set => Set(ref outlineImage, value);
        }

        private void DrawPQ()
        {
            PQImage = DrawCurve(currFan, new List<ACFanDisplayModel> { currFan }, false, PQWidth, PQHeight);
        }

        /// <summary>
        /// All results' curves in their rows' colours, with the current fan's design point.
        /// </summary>
        private void DrawPQChart()
        {
            PQChartImage = DrawCurve(currFan, ViewModelLocator.Instance.ACFanDataList.DataList, true, PQChartWidth, PQChartHeight);
        }

        /// <summary>
        /// Renders the current fan's outline (its dimension as the right content last requested
        /// it) and shows it in the page's CAD view.
        /// </summary>
        public void UpdateOutline(ACFanDisplayModel fan)
        {
            OutlineImage = ConvertOutline(fan, 800, 300);
            ViewModelLocator.Instance.ACCadShow.OutlineImage = OutlineImage;
        }

        /// <summary>
        /// The curve picture of the fans, with the fan's design point and actual point as the
        /// report page passes them; null without a fan, a size or a successful draw.
        /// </summary>
        public static ImageSource DrawCurve(ACFanDisplayModel fan, List<ACFanDisplayModel> fans, bool multiCurve, int width, int height)
        {
            if (fan == null || width <= 0 || height <= 0) return null;
            var request = new ACDrawCurveRequest
            {
                MultiCurve = multiCurve || fan.IsShowMultiSpeedCurve,
                Width = width,
                Height = height,
                DrawSystemLine = true,
                Title = fan.FullName,
                YName = fan.ACFanSelectionRequestModel.PresType == "1" ? "SPRES" : "TPRES",
                InputX = Convert.ToDouble(fan.ACFanSelectionRequestModel.Flow),
                InputY = Convert.ToDouble(fan.ACFanSelectionRequestModel.Pres),
                FactX = Convert.ToDouble(fan.SelectionFanItem.AcSelectionFanItem.AirVolume),
                FactY = Convert.ToDouble(fan.ACFanSelectionRequestModel.PresType == "1" ? fan.SelectionFanItem.AcSelectionFanItem.StaticPressure : fan.SelectionFanItem.AcSelectionFanItem.TotalPressure),
                YUnit = "Pa",
                XUnit = "m3/h",
                Density = double.Parse(fan.ACFanSelectionRequestModel.AirDensity),
                Fans = fans.Select(p => new ACCurveFanParameter
                {
                    CurveParameters = p.SelectionFanItem.AcSelectionFanItem.CurveParameters,
                    SelectionMode = p.SelectionFanItem.AcSelectionFanItem.SelectionMode,
                    LineWidth = 2,
                    LineColor = p.LineColor
                }).ToList()
            };
            var (response, stream) = IxbedorAcDll.DrawCurve(request);
            return response.Success ? SingleFanViewModel.ToImage(stream) : null;
        }

        /// <summary>
        /// The fan's outline template of Resource/Img/dxf/ filled with its dimension parameters and
        /// rendered as a bitmap of the given size; its path, or null when there is none.
        /// </summary>
        public static string ConvertOutline(ACFanDisplayModel fan, int width, int height)
        {
            var dimension = fan?.ACOutlineDimensionItem;
            if (string.IsNullOrEmpty(dimension?.FileName) || width <= 0 || height <= 0) return null;
            var result = DxfConvertHelper.Convert(DxfTemplate(dimension), dimension.Parameters, width, height, isShowDxf: false);
            if (!result.Item1)
            {
                GlobalData.Instance.Logger.Error(result.Item2);
                return null;
            }
            return result.Item2;
        }

        /// <summary>
        /// Opens the current fan's filled outline DXF with the program the system has for it.
        /// </summary>
        public void OpenDxfFile()
        {
            var dimension = currFan?.ACOutlineDimensionItem;
            if (string.IsNullOrEmpty(dimension?.FileName))
            {
                Growl.Warning(new GrowlInfo { Message = Lang.AcRemindOfNoDimensionDiagram, WaitTime = 1 });
                return;
            }
            var result = DxfConvertHelper.Convert(DxfTemplate(dimension), dimension.Parameters, 0, 0);
            if (result.Item1)
                Process.Start(new ProcessStartInfo(result.Item2) { UseShellExecute = true });
            else
                Growl.Warning(new GrowlInfo { Message = result.Item2, WaitTime = 1 });
        }

        private static string DxfTemplate(ACOutlineDimensionItem dimension)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", "Img", "dxf", dimension.FileName);
        }
    }
}
