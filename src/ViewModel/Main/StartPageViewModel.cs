using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using DalnoRio.Dll.Model;
using DalnoRio.Model.AC;
using DalnoRio.Tools;

namespace DalnoRio.ViewModel.Main
{
    /// <summary>
    /// Backs the start page: opens the EC, AC ("Air") or engineering ("Project") selection the
    /// same way the default entry of MainContentViewModel does.
    /// </summary>
    public class StartPageViewModel : ViewModelBase
    {
        public RelayCommand<string> StartCmd => new RelayCommand<string>(Start);

        private void Start(string fanScoutType)
        {
            if (fanScoutType == "EC")
            {
                // The last result is cleared and the request set first, so the page that loads with
                // it starts in single-fan mode and does not reselect.
                Messenger.Default.Send(true, MessageToken.EcFanSelectionReset);
                ViewModelLocator.Instance.ECRightContent.SelectionFanRequestModel = new SelectionRequest
                {
                    IsWall = false,
                };
                object page = AssemblyHelper.CreateInternalInstance("UserControl.EC.SingleFan");
                Messenger.Default.Send(page, MessageToken.LoadShowContent);
                Messenger.Default.Send("UserControl.EC.SingleFan", MessageToken.SettingEcCurrPage);
            }
            else if (fanScoutType == "Air")
            {
                object page = AssemblyHelper.CreateInternalInstance("UserControl.AC.FanSelection");
                Messenger.Default.Send(page, MessageToken.LoadShowContent);
                Messenger.Default.Send("UserControl.AC.FanSelection", MessageToken.SettingAcCurrPage);
                Messenger.Default.Send(new ACFanSelectionRequestModel()
                {
                    EngineeringSelection = "false"
                }, MessageToken.AcSelectionRequestModel);
            }
            else if (fanScoutType == "Project")
            {
                Messenger.Default.Send("true", MessageToken.AcSelectionType);
                object page = AssemblyHelper.CreateInternalInstance("UserControl.AC.FanSelection");
                Messenger.Default.Send(page, MessageToken.LoadShowContent);
                Messenger.Default.Send("UserControl.AC.FanSelection", MessageToken.SettingAcCurrPage);
                Messenger.Default.Send(new ACFanSelectionRequestModel()
                {
                    EngineeringSelection = "true"
                }, MessageToken.AcSelectionRequestModel);
            }
        }
    }
}
