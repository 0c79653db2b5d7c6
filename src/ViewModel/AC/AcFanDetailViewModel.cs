/*
 * The detail page's view model. Each fan message redraws the single-fan PQ picture through
 * AcFanSelectionViewModel.DrawCurve and refills the eight noise bars. Size-change messages redraw
 * the PQ picture or the outline at the sizes the view has set. DrawCurve and ConvertOutline return
 * null while a size is zero, so images appear only after the view reports its sizes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using DalnoRio.Model.AC;
using DalnoRio.Properties.Langs;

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
            // The series holds noiseValues itself, so SetNoise updates the chart by clearing and
            // adding values without building a new series.
            NoiseSeries = new SeriesCollection { new ColumnSeries { Title = Lang.Noise, Values = noiseValues } };
            Messenger.Default.Register<ACFanDisplayModel>(this, MessageToken.AcSelectionFanModel, fan =>
            {
                currFan = fan;
                DrawPQ();
                SetNoise();
            });
            Messenger.Default.Register<bool>(this, MessageToken.AcDetailPQImageSizeChanged, p => DrawPQ());
            // The outline is redrawn only by this message or a direct UpdateOutline call, not when
            // the fan changes.
            Messenger.Default.Register<bool>(this, MessageToken.AcDetailOutlineImageSizeChanged, p => UpdateOutline(currFan));
        }

        private ACFanDisplayModel currFan;

        /// <summary>
        /// The view writes these sizes before sending the size messages. A size of zero makes the
        /// drawing methods return null.
        /// </summary>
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
        private readonly ChartValues<double> noiseValues = new ChartValues<double>();

        public SeriesCollection NoiseSeries { get; }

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
            // A null outline (no dimension file, zero size or a failed conversion) leaves the CAD
            // view's last picture in place.
            if (OutlineImage != null)
                ViewModelLocator.Instance.ACCadShow.OutlineImage = OutlineImage;
        }

        private void SetNoise()
        {
            // Clearing first means a fan without selection data shows an empty chart rather than
            // the previous fan's bars.
            noiseValues.Clear();
            var fan = currFan?.SelectionFanItem?.AcSelectionFanItem;
            if (fan == null)
                return;
            // The eight values are added in band order, so the bars line up with NoiseLabels.
            foreach (var dB in new[] { fan.dB_1, fan.dB_2, fan.dB_3, fan.dB_4, fan.dB_5, fan.dB_6, fan.dB_7, fan.dB_8 })
                noiseValues.Add(Convert.ToDouble(dB));
        }
    }
}
