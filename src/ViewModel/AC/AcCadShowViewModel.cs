using GalaSoft.MvvmLight;

namespace DalnoRio.ViewModel.AC
{
    /// <summary>
    /// The CAD view of the AC pages: the current fan's outline as last rendered.
    /// </summary>
    public class AcCadShowViewModel : ViewModelBase
    {
        private string outlineImage;

        public string OutlineImage
        {
            get => outlineImage;
            set => Set(ref outlineImage, value);
        }
    }
}
