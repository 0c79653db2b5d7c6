using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using LiveCharts;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using DalnoRio.Model.AC;

namespace DalnoRio.ViewModel.AC
{
    /// <summary>
    /// The AC detail page: the current fan's PQ picture and outline at the page's sizes and its
    /// octave-band noise.
    /// </summary>
    public class AcFanDetailViewModel : ViewModelBase
    {
        public AcFanDetailViewModel()
        {
            Messenger.Default.Register<ACFanDisplayModel>(this, MessageToken.AcSelectionFanModel, fan =>
            {
                currFan = fan;
                DrawPQ();
                SetNoise();
            });
            Messenger.Default.Register<bool>(this, MessageToken.AcDetailPQImageSizeChanged, p => DrawPQ());
            Messenger.Default.Register<bool>(this, MessageToken.AcDetailOutlineImageSizeChanged, p => UpdateOutline(currFan));
        }

        private ACFanDisplayModel currFan;

        public int PQWidth { get; set; }
        public int PQHeight { get; set; }
        public int OutlineWidth { get; set; }
        public int OutlineHeight { get; set; }

        private ImageSource pqImage;

        public ImageSource PQImage
        {
            get => pqImage;
            set => Set(ref pqImage, value);
        }

        private string outlineImage;

        public string OutlineImage
        {
            get => outlineImage;
            set => Set(ref outlineImage, value);
        }

        /// <summary>
        /// Sound power of the fan in the eight octave bands, 63 Hz to 8 kHz.
        /// </summary>
        private ChartValues<double> noiseValues = new ChartValues<double>();

        public ChartValues<double> NoiseValues
        {
            get => noiseValues;
            set => Set(ref noiseValues, value);
        }

        public string[] NoiseLabels { get; } = { "63", "125", "250", "500", "1000", "2000", "4000", "8000" };

        private void DrawPQ()
        {
            PQImage = AcFanSelectionViewModel.DrawCurve(currFan, new List<ACFanDisplayModel> { currFan }, false, PQWidth, PQHeight);
        }

        /// <summary>
        /// Renders the current fan's outline at the page's outline size and shows it in the CAD
        /// view.
        /// </summary>
        public void UpdateOutline(ACFanDisplayModel fan)
        {
            OutlineImage = AcFanSelectionViewModel.ConvertOutline(fan, OutlineWidth, OutlineHeight);
            if (OutlineImage != null)
                ViewModelLocator.Instance.ACCadShow.OutlineImage = OutlineImage;
        }

        private void SetNoise()
        {
            var fan = currFan?.SelectionFanItem?.AcSelectionFanItem;
            NoiseValues = fan == null ? new ChartValues<double>() : new ChartValues<double>
            {
                Convert.ToDouble(fan.dB_1), Convert.ToDouble(fan.dB_2), Convert.ToDouble(fan.dB_3), Convert.ToDouble(fan.dB_4),
                Convert.ToDouble(fan.dB_5), Convert.ToDouble(fan.dB_6), Convert.ToDouble(fan.dB_7), Convert.ToDouble(fan.dB_8)
            };
        }
    }
}
