using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using LiveCharts;
using LiveCharts.Wpf;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DalnoRio.Dll;
using DalnoRio.Dll.Model;
using DalnoRio.Model;
using DalnoRio.Properties.Langs;

namespace DalnoRio.ViewModel.EC
{
    /// <summary>
    /// The single-fan and fan-wall pages: the chosen fan's PQ and Mix pictures and its noise
    /// bands.
    /// </summary>
    public class SingleFanViewModel : ViewModelBase
    {
        public SingleFanViewModel()
        {
            NoiseSeries = new SeriesCollection { new ColumnSeries { Title = Lang.InSWL, Values = noiseValues } };
            Messenger.Default.Register<FanDisplayModel>(this, MessageToken.EcSelectionFanModel, ShowFan);
            Messenger.Default.Register<bool>(this, MessageToken.EcPQImageSizeChanged, p => PQImage = Draw("PQ", PQWidth, PQHeight));
            Messenger.Default.Register<bool>(this, MessageToken.EcMixImageSizeChanged, p => MixImage = Draw("Mix", MixWidth, MixHeight));
            Messenger.Default.Register<bool>(this, MessageToken.EcFanSelectionReset, p => ShowFan(null));
        }

        private FanDisplayModel currFan;

        /// <summary>
        /// Set by the single-fan page's canvases; the wall page shows the pictures scaled, so
        /// they start at a size of their own.
        /// </summary>
        public int PQWidth { get; set; } = 600;
        public int PQHeight { get; set; } = 400;
        public int MixWidth { get; set; } = 600;
        public int MixHeight { get; set; } = 400;

        private ImageSource pqImage;

        public ImageSource PQImage
        {
            get => pqImage;
            set => Set(ref pqImage, value);
        }

        private ImageSource mixImage;

        public ImageSource MixImage
        {
            get => mixImage;
            set => Set(ref mixImage, value);
        }

        /// <summary>
        /// Inlet sound power of the operating point in the eight octave bands, 63 Hz to 8 kHz.
        /// </summary>
        private readonly ChartValues<double> noiseValues = new ChartValues<double>();

        public SeriesCollection NoiseSeries { get; }

        public string[] NoiseLabels { get; } = { "63", "125", "250", "500", "1000", "2000", "4000", "8000" };

        /// <summary>
        /// Shows the chosen row (none clears the pictures and the bands).
        /// </summary>
        private void ShowFan(FanDisplayModel fan)
        {
            currFan = fan;
            PQImage = Draw("PQ", PQWidth, PQHeight);
            MixImage = Draw("Mix", MixWidth, MixHeight);
            noiseValues.Clear();
            var swl = fan?.SelectionItem?.OperatingPoint.In_SWL;
            if (swl == null) return;
            foreach (var value in new[] { swl.Hz63, swl.Hz125, swl.Hz250, swl.Hz500, swl.Hz1000, swl.Hz2000, swl.Hz4000, swl.Hz8000 })
                noiseValues.Add(value);
        }

        private ImageSource Draw(string curveType, int width, int height) =>
            currFan?.SelectionItem == null ? null : ToImage(DrawCurve(currFan, currFan.SelectionItem.OperatingPoint, curveType, width, height).Item2);

        /// <summary>
        /// The curve picture of the row's fan at the operating point (Q m³/s, Ps Pa) and the
        /// row's air density.
        /// </summary>
        public static (ECDrawCurveResponse, Stream) DrawCurve(FanDisplayModel fan, TestPoint point, string curveType, int width, int height)
        {
            return IxbedorEcDll.DrawCurve(new DrawCurveRequest
            {
                Width = width,
                Height = height,
                ModelName = fan.Name,
                CurveType = curveType,
                Q = point.Q,
                P = point.Ps,
                Density = double.Parse(fan.Density)
            });
        }

        /// <summary>
        /// A frozen picture read fully from the PNG stream; none when nothing was drawn.
        /// </summary>
        public static ImageSource ToImage(Stream stream)
        {
            if (stream == null) return null;
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.StreamSource = stream;
            bitmap.EndInit();
            bitmap.Freeze();
            return bitmap;
        }
    }
}
