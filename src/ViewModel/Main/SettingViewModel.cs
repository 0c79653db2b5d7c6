using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using HandyControl.Controls;
using HandyControl.Data;
using DalnoRio.Data;

namespace DalnoRio.ViewModel.Main
{
    /// <summary>
    /// Backs the settings window: language and default entry. Saved into the user's config; they
    /// take effect at the next start, where App and MainContentViewModel read them.
    /// </summary>
    public class SettingViewModel : ViewModelBase
    {
        private string lang;

        private bool isDefaultChoose;

        private string fanScoutType;

        public SettingViewModel()
        {
            Lang = GlobalData.Instance.Config.Lang;
            IsDefaultChoose = GlobalData.Instance.Config.IsDefaultChoose;
            FanScoutType = GlobalData.Instance.Config.FanScoutType;
        }

        /// <summary>
        /// "cn" or "en".
        /// </summary>
        public string Lang
        {
            get => lang;
            set => Set(ref lang, value);
        }

        public bool IsDefaultChoose
        {
            get => isDefaultChoose;
            set => Set(ref isDefaultChoose, value);
        }

        /// <summary>
        /// "EC", "Air" or "Project".
        /// </summary>
        public string FanScoutType
        {
            get => fanScoutType;
            set => Set(ref fanScoutType, value);
        }

        public RelayCommand SaveCommand => new RelayCommand(Save);

        private void Save()
        {
            GlobalData.Instance.Config.Lang = Lang;
            GlobalData.Instance.Config.IsDefaultChoose = IsDefaultChoose;
            GlobalData.Instance.Config.FanScoutType = FanScoutType;
            GlobalData.Instance.Save();
            Growl.Info(new GrowlInfo
            {
                Message = Properties.Langs.Lang.SaveSuccess,
                WaitTime = 1
            });
        }
    }
}
