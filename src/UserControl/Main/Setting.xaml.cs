/*
 * A settings window that, when closed, sends false on IsShowMainMask so listeners on that token
 * can hide the main window's mask.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using DalnoRio.ViewModel;

namespace DalnoRio.UserControl.Main
{
    /// <summary>
    /// 设置：语言与默认录入
    /// </summary>
    public partial class Setting : HandyControl.Controls.Window
    {
        public Setting()
        {
            InitializeComponent();
        }

        private void setting_Closed(object sender, EventArgs e)
        {
            Messenger.Default.Send(false, MessageToken.IsShowMainMask);
        }
    }
}
