/*
 * Window with no logic of its own beyond its XAML, except that closing it broadcasts false on the
 * IsShowMainMask token through the default messenger.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;

namespace DalnoRio.UserControl.EC
{
    /// <summary>
    /// InputParam.xaml 的交互逻辑
    /// </summary>
    public partial class InputParam : HandyControl.Controls.Window
    {
        public InputParam()
        {
            InitializeComponent();
        }

        private void ecInputParam_Closed(object sender, EventArgs e)
        {
            Messenger.Default.Send<bool>(false, ViewModel.MessageToken.IsShowMainMask);
        }
    }
}
