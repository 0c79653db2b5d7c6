using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using HandyControl.Data;
using System;
using System.Linq;
using System.Windows.Media;
using DalnoRio.Dll;
using DalnoRio.Dll.Model;
using DalnoRio.Model;
using DalnoRio.Tools;

namespace DalnoRio.ViewModel.EC
{
    /// <summary>
    /// The EC detail page: the chosen fan's PQ and IQ pictures at its current operating point,
    /// which a click on the PQ picture moves and a right click resets to the selected point.
    /// </summary>
    public class FanDetailViewModel : ViewModelBase
    {
        public FanDetailViewModel()
        {
            Messenger.Default.Register<SelectionRequest>(this, MessageToken.EcSelectionResultChanged, p => request = p);
            Messenger.Default.Register<FanDisplayModel>(this, MessageToken.EcSelectionFanModel, fan =>
            {
                CurrFan = fan;
                ResetOperationPoint();
            });
            Messenger.Default.Register<bool>(this, MessageToken.EcDetailPQImageSizeChanged, p => DrawPQ());
            Messenger.Default.Register<bool>(this, MessageToken.EcDetailIQImageSizeChanged, p => DrawIQ());
        }

        private SelectionRequest request;
        private TestPoint operatingPoint;

        public int PQWidth { get; set; }
        public int PQHeight { get; set; }
        public int IQWidth { get; set; }
        public int IQHeight { get; set; }

        /// <summary>
        /// Plot geometry of the PQ picture last drawn (X in m³/h, Y in Pa).
        /// </summary>
        public ECDrawCurveResponse ECCurveContext { get; private set; }

        private FanDisplayModel currFan;

        public FanDisplayModel CurrFan
        {
            get => currFan;
            set => Set(ref currFan, value);
        }

        private string operatingPointText;

        /// <summary>
        /// Flow and static pressure of the operating point shown.
        /// </summary>
        public string OperatingPointText
        {
            get => operatingPointText;
            set => Set(ref operatingPointText, value);
        }

        private ImageSource pqImage;

        public ImageSource PQImage
        {
            get => pqImage;
            set => Set(ref pqImage, value);
        }

        private ImageSource iqImage;

        public ImageSource IQImage
        {
            get => iqImage;
            set => Set(ref iqImage, value);
        }

        /// <summary>
        /// Moves the operating point to where the system curve through (q m³/h, ps Pa) meets this
        /// fan's curve, and redraws.
        /// </summary>
        public void ChangeOperationPoint(double q, double ps)
        {
            var model = CurrFan?.SelectionItem?.Model;
            if (model == null) return;
            var response = IxbedorEcDll.Selection(new SelectionRequest
            {
                ModelName = model.Name,
                Q = q,
                QUnit = ConstDefine.MhUnit,
                P = ps,
                PsOrPtUnit = "Pa",
                PressureType = "Ps",
                Density = request?.Density ?? 1.2,
                Altitude = request?.Altitude ?? 0,
                Temperature = request?.Temperature ?? 20
            });
            var item = response?.Items?.FirstOrDefault();
            if (item == null)
            {
                Growl.Warning(new GrowlInfo { Message = response?.Base?.Message, WaitTime = 1 });
                return;
            }
            SetOperationPoint(item.OperatingPoint);
        }

        /// <summary>
        /// Returns to the operating point of the selection and redraws.
        /// </summary>
        public void ResetOperationPoint()
        {
            SetOperationPoint(CurrFan?.SelectionItem?.OperatingPoint);
        }

        private void SetOperationPoint(TestPoint point)
        {
            operatingPoint = point;
            OperatingPointText = point == null ? "" : $"Q: {Math.Round(point.Q * 3600, 0)} {ConstDefine.MhUnit}, Ps: {Math.Round(point.Ps, 1)} Pa";
            DrawPQ();
            DrawIQ();
        }

        private void DrawPQ()
        {
            var (response, image) = DrawCurve("PQ", PQWidth, PQHeight);
            if (image == null) return;
            ECCurveContext = response;
            PQImage = image;
        }

        private void DrawIQ()
        {
            var (_, image) = DrawCurve("IQ", IQWidth, IQHeight);
            if (image != null) IQImage = image;
        }

        private (ECDrawCurveResponse, ImageSource) DrawCurve(string curveType, int width, int height)
        {
            var model = CurrFan?.SelectionItem?.Model;
            if (model == null || operatingPoint == null || width <= 0 || height <= 0) return (null, null);
            var (response, stream) = IxbedorEcDll.DrawCurve(new DrawCurveRequest
            {
                Width = width,
                Height = height,
                ModelName = model.Name,
                CurveType = curveType,
                Q = operatingPoint.Q,
                P = operatingPoint.Ps,
                Density = request?.Density ?? 1.2
            });
            return (response, response.Base.Success ? SingleFanViewModel.ToImage(stream) : null);
        }
    }
}
