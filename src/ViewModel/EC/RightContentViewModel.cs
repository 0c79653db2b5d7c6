using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DalnoRio.Data;
using DalnoRio.Dll;
using DalnoRio.Dll.Chart;
using DalnoRio.Dll.Model;
using DalnoRio.Model;

namespace DalnoRio.ViewModel.EC
{
    /// <summary>
    /// The EC input panel: the selection request, the selection and reset commands, and the
    /// chosen fan with its installation (and, for a wall, layout) picture.
    /// </summary>
    public class RightContentViewModel : ViewModelBase
    {
        private const int ImageWidth = 600;
        private const int ImageHeight = 400;

        public RightContentViewModel()
        {
            Messenger.Default.Register<bool>(this, MessageToken.RefreshEcSelectionRequestModel, p =>
            {
                // Reselects only while a result is shown, so the boxes filling on load select nothing.
                if (GlobalData.Instance.EcFanCurrSelectionItemResult?.Count > 0)
                    Selection();
            });
            Messenger.Default.Register<FanDisplayModel>(this, MessageToken.EcSelectionFanModel, SelectionFanChanged);
        }

        private SelectionRequest selectionFanRequestModel = new SelectionRequest();

        public SelectionRequest SelectionFanRequestModel
        {
            get => selectionFanRequestModel;
            set => Set(ref selectionFanRequestModel, value);
        }

        private FanDisplayModel ecSelectionFanModel;

        /// <summary>
        /// The chosen result row.
        /// </summary>
        public FanDisplayModel EcSelectionFanModel
        {
            get => ecSelectionFanModel;
            set => Set(ref ecSelectionFanModel, value);
        }

        public RelayCommand SelectionCommand => new RelayCommand(Selection);

        public RelayCommand ResetCommand => new RelayCommand(() =>
        {
            EcSelectionFanModel = null;
            Messenger.Default.Send(true, MessageToken.EcFanSelectionReset);
        });

        /// <summary>
        /// Runs the selection on the current request; the result list is built from the shared
        /// result by the listeners of EcSelectionResultChanged.
        /// </summary>
        private void Selection()
        {
            var response = IxbedorEcDll.Selection(SelectionFanRequestModel);
            GlobalData.Instance.EcFanCurrSelectionItemResult = response.Items;
            if (!response.Base.Success)
                GlobalData.Instance.Logger.Info($"EC_Selection: {response.Base.Message}");
            Messenger.Default.Send(SelectionFanRequestModel, MessageToken.EcSelectionResultChanged);
        }

        private void SelectionFanChanged(FanDisplayModel fan)
        {
            EcSelectionFanModel = fan;
            if (fan.SelectionItem == null) return;
            var model = fan.SelectionItem.Model;
            fan.FanInstallImage = DrawPicture(new OutlineDraw
            {
                IsWall = false,
                ImpellerDiameter = model.ImpellerDiameter,
                PanelWidth = model.PanelWidth,
            });
            if (fan.IsWall)
            {
                fan.WallInstallLayoutImageUrl = DrawPicture(new OutlineDraw
                {
                    IsWall = true,
                    ImpellerDiameter = model.ImpellerDiameter,
                    PanelWidth = model.PanelWidth,
                    FanCount = fan.FanCount,
                    HorizontalCount = fan.FanHorizontalCount,
                    VerticalCount = fan.FanVerticalCount,
                    SpaceHorizontal = fan.WallSpaceWidth,
                    SpaceVertical = fan.WallSpaceHeight,
                    HorizontalCenterDistance = fan.WallSpaceWidth / fan.FanHorizontalCount,
                    VerticalCenterDistance = fan.WallSpaceHeight / fan.FanVerticalCount,
                });
            }
        }

        /// <summary>
        /// Draws into a 24-bpp bitmap and saves it as a PNG under the temp folder; returns its
        /// absolute path (a new name each time, so a shown picture is never served from cache).
        /// </summary>
        private static string DrawPicture(IDraw draw)
        {
            var bitmap = new WriteableBitmap(ImageWidth, ImageHeight, 96, 96, PixelFormats.Bgr24, null);
            draw.Update(ImageWidth, ImageHeight, bitmap);
            draw.Draw();
            string path = AppConfig.TempFileSavePath + Guid.NewGuid().ToString("N") + ".png";
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (var stream = new FileStream(path, FileMode.Create))
            {
                encoder.Save(stream);
            }
            return path;
        }
    }
}
