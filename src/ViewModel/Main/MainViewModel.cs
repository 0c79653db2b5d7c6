using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using DalnoRio.Dll;
using DalnoRio.Tools;

namespace DalnoRio.ViewModel.Main
{
    /// <summary>
    /// Opens a window by tag as a modal dialog over the main window.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        public RelayCommand<string> OpenViewCmd => new RelayCommand<string>(OpenWindow);

        private void OpenWindow(string windowTag)
        {
            // The main mask is shown before the dialog opens; the dialog hides it when it closes, and
            // it is hidden here when no dialog opens.
            Messenger.Default.Send(true, MessageToken.IsShowMainMask);
            // A null tag becomes an empty string. Only a result that is a Window is shown.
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
    }
}
