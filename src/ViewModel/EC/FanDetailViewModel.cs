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
            Messenger.Default.Register<FanDisplayModel>(this, MessageToken.EcSelectionFanModel, ShowFan);
            Messenger.Default.Register<bool>(this, MessageToken.EcFanSelectionReset, p => ShowFan(null));
            Messenger.Default.Register<bool>(this, MessageToken.EcDetailPQImageSizeChanged, p => DrawPQ());
            Messenger.Default.Register<bool>(this, MessageToken.EcDetailIQImageSizeChanged, p => DrawIQ());
        }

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
            private set => Set(ref currFan, value);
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
            if (operatingPoint == null) return;
            var response = IxbedorEcDll.Selection(new SelectionRequest
            {
                ModelName = CurrFan.Name,
                Q = q,
                QUnit = ConstDefine.MhUnit,
                P = ps,
                PsOrPtUnit = "Pa",
                PressureType = "Ps",
                Density = double.Parse(CurrFan.Density)
            });
            var item = response.Items.FirstOrDefault();
            if (item == null)
            {
                Growl.Warning(new GrowlInfo { Message = response.Base.Message, WaitTime = 1 });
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

        private void ShowFan(FanDisplayModel fan)
        {
            CurrFan = fan;
            ResetOperationPoint();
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
            (ECCurveContext, PQImage) = Draw("PQ", PQWidth, PQHeight);
        }

        private void DrawIQ()
        {
            IQImage = Draw("IQ", IQWidth, IQHeight).Item2;
        }

        private (ECDrawCurveResponse, ImageSource) Draw(string curveType, int width, int height)
        {
            if (operatingPoint == null) return (null, null);
            var (response, stream) = SingleFanViewModel.DrawCurve(CurrFan, operatingPoint, curveType, width, height);
            return (response, SingleFanViewModel.ToImage(stream));
        }
    }
}
