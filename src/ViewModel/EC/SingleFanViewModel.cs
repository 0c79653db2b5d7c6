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
            NoiseSeries = new SeriesCollection { new ColumnSeries { Title = Lang.InSWL, Values = NoiseValues } };
            Messenger.Default.Register<SelectionRequest>(this, MessageToken.EcSelectionResultChanged, p => request = p);
            Messenger.Default.Register<FanDisplayModel>(this, MessageToken.EcSelectionFanModel, fan =>
            {
                currFan = fan;
                DrawPQ();
                DrawMix();
                SetNoise();
            });
            Messenger.Default.Register<bool>(this, MessageToken.EcPQImageSizeChanged, p => DrawPQ());
            Messenger.Default.Register<bool>(this, MessageToken.EcMixImageSizeChanged, p => DrawMix());
            Messenger.Default.Register<bool>(this, MessageToken.EcFanSelectionReset, p =>
            {
                currFan = null;
                PQImage = null;
                MixImage = null;
                SetNoise();
            });
        }

        private SelectionRequest request;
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
        public ChartValues<double> NoiseValues { get; } = new ChartValues<double>();

        public SeriesCollection NoiseSeries { get; }

        public string[] NoiseLabels { get; } = { "63", "125", "250", "500", "1000", "2000", "4000", "8000" };

        private void DrawPQ()
        {
            var image = DrawCurve("PQ", PQWidth, PQHeight);
            if (image != null) PQImage = image;
        }

        private void DrawMix()
        {
            var image = DrawCurve("Mix", MixWidth, MixHeight);
            if (image != null) MixImage = image;
        }

        private ImageSource DrawCurve(string curveType, int width, int height)
        {
            var item = currFan?.SelectionItem;
            if (item == null || width <= 0 || height <= 0) return null;
            var (response, stream) = IxbedorEcDll.DrawCurve(new DrawCurveRequest
            {
                Width = width,
                Height = height,
                ModelName = item.Model.Name,
                CurveType = curveType,
                Q = item.OperatingPoint.Q,
                P = item.OperatingPoint.Ps,
                Density = request?.Density ?? 1.2
            });
            return response.Base.Success ? ToImage(stream) : null;
        }

        private void SetNoise()
        {
            NoiseValues.Clear();
            var swl = currFan?.SelectionItem?.OperatingPoint?.In_SWL;
            if (swl == null) return;
            foreach (var value in new[] { swl.Hz63, swl.Hz125, swl.Hz250, swl.Hz500, swl.Hz1000, swl.Hz2000, swl.Hz4000, swl.Hz8000 })
                NoiseValues.Add(value);
        }

        /// <summary>
        /// A frozen picture read fully from the PNG stream.
        /// </summary>
        public static ImageSource ToImage(Stream stream)
        {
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
