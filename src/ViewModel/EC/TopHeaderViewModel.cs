using GalaSoft.MvvmLight.Messaging;
using DalnoRio.Dll.Model;

namespace DalnoRio.ViewModel.EC
{
    /// <summary>
    /// Backs the EC page header.
    /// </summary>
    public class TopHeaderViewModel : PageHeaderViewModel
    {
        public TopHeaderViewModel() : base(MessageToken.SettingEcCurrPage)
        {
        }

        protected override void ShowPage(string page)
        {
            // The single fan and fan wall pages share the EC request; each starts in its own mode,
            // with the last result cleared so that the new page's boxes do not reselect.
            if (page == "UserControl.EC.SingleFan" || page == "UserControl.EC.FanWall")
            {
                Messenger.Default.Send(true, MessageToken.EcFanSelectionReset);
                ViewModelLocator.Instance.ECRightContent.SelectionFanRequestModel = new SelectionRequest
                {
                    IsWall = page == "UserControl.EC.FanWall",
                };
            }
            base.ShowPage(page);
        }
    }
}
