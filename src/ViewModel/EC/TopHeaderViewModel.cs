using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Data;
using System.Windows.Media;
using DalnoRio.Dll.Model;
using DalnoRio.Tools;

namespace DalnoRio.ViewModel.EC
{
    /// <summary>
    /// Backs the EC page header: marks the current page and switches among the EC pages and back
    /// to the start page.
    /// </summary>
    public class TopHeaderViewModel : ViewModelBase
    {
        private string currPage;

        public TopHeaderViewModel()
        {
            Messenger.Default.Register<string>(this, MessageToken.SettingEcCurrPage, page => CurrPage = page);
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

        private void ShowPage(string page)
        {
            object content = AssemblyHelper.CreateInternalInstance(page);
            Messenger.Default.Send(content, MessageToken.LoadShowContent);
            if (page == "UserControl.Main.StartPage")
                return;

            // The single fan and fan wall pages share the EC request; each starts in its own mode.
            if (page == "UserControl.EC.SingleFan" || page == "UserControl.EC.FanWall")
            {
                ViewModelLocator.Instance.ECRightContent.SelectionFanRequestModel = new SelectionRequest
                {
                    IsWall = page == "UserControl.EC.FanWall",
                };
            }
            Messenger.Default.Send(page, MessageToken.SettingEcCurrPage);
        }
    }
}
