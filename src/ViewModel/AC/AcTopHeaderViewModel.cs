using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Data;
using System.Windows.Media;
using DalnoRio.Tools;

namespace DalnoRio.ViewModel.AC
{
    /// <summary>
    /// Backs the AC page header: marks the current page and switches among the AC pages and back
    /// to the start page.
    /// </summary>
    public class AcTopHeaderViewModel : ViewModelBase
    {
        private string currPage;

        public AcTopHeaderViewModel()
        {
            Messenger.Default.Register<string>(this, MessageToken.SettingAcCurrPage, page => CurrPage = page);
        }

        /// <summary>
        /// Name of the page shown, e.g. "UserControl.AC.FanSelection".
        /// </summary>
        public string CurrPage
        {
            get => currPage;
            set
            {
                if (Set(ref currPage, value))
                    RaisePropertyChanged(Binding.IndexerName);
            }
        }

        /// <summary>
        /// Background of the header button of the given page: the current page's is marked.
        /// </summary>
        public Brush this[string page] => page == CurrPage ? ColorConstDefine.EcCurrPageBackGroundColor : Brushes.White;

        public RelayCommand<string> ShowPageCmd => new RelayCommand<string>(ShowPage);

        private void ShowPage(string page)
        {
            Messenger.Default.Send(AssemblyHelper.CreateInternalInstance(page), MessageToken.LoadShowContent);
            if (page != "UserControl.Main.StartPage")
                Messenger.Default.Send(page, MessageToken.SettingAcCurrPage);
        }
    }
}
