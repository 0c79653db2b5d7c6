using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Data;
using System.Windows.Media;
using DalnoRio.Tools;

namespace DalnoRio.ViewModel
{
    /// <summary>
    /// Backs a side's page header: marks the current page, received on the side's token, and
    /// switches among the side's pages and back to the start page.
    /// </summary>
    public class PageHeaderViewModel : ViewModelBase
    {
        private readonly string currPageToken;
        private string currPage;

        public PageHeaderViewModel(string currPageToken)
        {
            this.currPageToken = currPageToken;
            Messenger.Default.Register<string>(this, currPageToken, page => CurrPage = page);
        }

        /// <summary>
        /// Name of the page shown, e.g. "UserControl.EC.SingleFan".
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

        protected virtual void ShowPage(string page)
        {
            Messenger.Default.Send(AssemblyHelper.CreateInternalInstance(page), MessageToken.LoadShowContent);
            if (page != "UserControl.Main.StartPage")
                Messenger.Default.Send(page, currPageToken);
        }
    }
}
