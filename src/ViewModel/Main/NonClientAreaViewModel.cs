/*
 * Backs the window's title bar area: it exposes the version text read from the app settings at
 * construction and opens dialog windows by tag while the main mask is shown.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using DalnoRio.Data;
using DalnoRio.Dll;
using DalnoRio.Dll.Model;
using DalnoRio.Model.AC;
using DalnoRio.Tools;

namespace DalnoRio.ViewModel.Main
{
    public class NonClientAreaViewModel : ViewModelBase
    {
        private string _versionInfo;

        private string _lang;

        public NonClientAreaViewModel()
        {
            this.VersionInfo = GlobalData.Instance.AppSetting.VersionInfo;
        }

        public RelayCommand<string> OpenViewCmd => new RelayCommand<string>(OpenWindow);

        private void OpenWindow(string windowTag)
        {
            // The mask is shown first and ShowDialog blocks until the dialog closes; if the tag
            // does not resolve to a Window, the mask is hidden again here.
            Messenger.Default.Send(true, MessageToken.IsShowMainMask);
            if (AssemblyHelper.CreateInternalInstance(windowTag ?? "") is Window window)
            {
                window.Owner = Application.Current.MainWindow;
                window.ShowDialog();
            }
            else
            {
                Messenger.Default.Send(false, MessageToken.IsShowMainMask);
            }
        }

        public void OpenView(string viewName)
        {
        }

        public string VersionInfo
        {
            get => _versionInfo;
            set => Set(ref _versionInfo, value);
        }

        /// <summary>
        /// Lang is stored without change notification.
        /// </summary>
        public string Lang
        {
            get => _lang;
            set => _lang = value;
        }
    }
}
