using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows;
using DalnoRio.ViewModel;

namespace DalnoRio.UserControl.AC
{
    /// <summary>
    /// The current fan's outline enlarged in a window of its own.
    /// </summary>
    public partial class CadShowMax : HandyControl.Controls.Window
    {
        public CadShowMax()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The outline is rendered anew at the window's size whenever that changes.
        /// </summary>
        private void OutlineGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            int width = (int)OutlineGrid.ActualWidth;
            int height = (int)OutlineGrid.ActualHeight;
            if (width > 0 && height > 0)
            {
                ViewModelLocator.Instance.ACCadShowMax.Update(width, height);
            }
        }

        private void cadShowMax_Closed(object sender, EventArgs e)
        {
            // Closing this window tells listeners to hide the main window's mask.
            Messenger.Default.Send(false, MessageToken.IsShowMainMask);
        }
    }
}
