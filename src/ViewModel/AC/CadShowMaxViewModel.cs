/*
 * Remembers the last fan announced on the AC selection fan message and, whenever Update is called
 * with the window's size, renders that fan's outline through
 * AcFanSelectionViewModel.ConvertOutline into the bound OutlineImage.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using DalnoRio.Model.AC;

namespace DalnoRio.ViewModel.AC
{
    /// <summary>
    /// The enlarged outline window: the current fan's outline rendered at the window's size.
    /// </summary>
    public class CadShowMaxViewModel : ViewModelBase
    {
        public CadShowMaxViewModel()
        {
            // Only stores the fan; the picture changes on the next Update call.
            Messenger.Default.Register<ACFanDisplayModel>(this, MessageToken.AcSelectionFanModel, fan => currFan = fan);
        }

        private ACFanDisplayModel currFan;

        private string outlineImage;

        public string OutlineImage
        {
            get => outlineImage;
            set => Set(ref outlineImage, value);
        }

        public void Update(int width, int height)
        {
            OutlineImage = AcFanSelectionViewModel.ConvertOutline(currFan, width, height);
        }
    }
}
