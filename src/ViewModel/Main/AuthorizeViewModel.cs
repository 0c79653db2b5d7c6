/*
 * Handles product activation: the constructor asks the native library for a PIN and auth data, and
 * Active checks the entered password and agreement flag, validates the password as a token through
 * the library, saves the returned token and tells the main content area to show the start page.
 * Pin, Pwd and IsAccept raise change notification when set; AuthInfo does not.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using HandyControl.Data;
using DalnoRio.Data;
using DalnoRio.Dll;
using DalnoRio.Model.AC;
using DalnoRio.Properties.Langs;
using DalnoRio.Tools;

namespace DalnoRio.ViewModel.Main
{
    public class AuthorizeViewModel : ViewModelBase
    {
        private string pin;

        private string pwd;

        private bool isAccept;

        public string Pin
        {
            get => pin;
            set => Set(ref pin, value);
        }

        public string Pwd
        {
            get => pwd;
            set => Set(ref pwd, value);
        }

        public string AuthInfo { get; set; }

        public bool IsAccept
        {
            get => isAccept;
            set => Set(ref isAccept, value);
        }

        public AuthorizeViewModel()
        {
            // If the PIN request fails, Pin stays null, so Active stops at its first check and
            // only shows the password reminder.
            BaseResponse baseResponse = IxbedorAcDll.GetPin();
            if (!baseResponse.Success)
            {
                Growl.Info(new GrowlInfo
                {
                    Message = baseResponse.Message,
                    WaitTime = 1
                });
                return;
            }

            Pin = baseResponse.Message;
            AuthInfo = baseResponse.Data;
        }

        public RelayCommand<object> ActiveCommand => new RelayCommand<object>(Active);

        public void Active(object param)
        {
            if (string.IsNullOrEmpty(Pin) || string.IsNullOrEmpty(Pwd))
            {
                Growl.Info(new GrowlInfo
                {
                    Message = Lang.AuthRemindOfPwd,
                    WaitTime = 1
                });
                return;
            }

            if (!this.IsAccept)
            {
                Growl.Info(new GrowlInfo
                {
                    Message = Lang.AuthRemindOfAgree,
                    WaitTime = 1
                });
                return;
            }

            // The library is initialized here, immediately before the entered password is sent to
            // it as the token to check.
            IxbedorAcDll.DllInit();
            var response = IxbedorAcDll.CheckAuth(new Dll.Model.AuthenticationRequest
            {
                Token = Pwd
            });
            // For a null response the growl gets a null message, because the message is read
            // through null-conditional access.
            if (response == null || !response.Base.Success)
            {
                Growl.Info(new GrowlInfo
                {
                    Message = response?.Base?.Message,
                    WaitTime = 1
                });
                return;
            }

            // The token is written and saved before Init, so on the next start
            // MainContentViewModel finds a non-empty token and checks it, rather than going
            // straight to this view.
            GlobalData.Instance.Config.Token = response.Token;
            GlobalData.Instance.Save();
            GlobalData.Instance.Init();
            GlobalData.Instance.HasPermission = IxbedorAcDll.HasPermission("PRICE");

            // 发送后，加载默认显示界面
            Messenger.Default.Send(AssemblyHelper.CreateInternalInstance("UserControl.Main.StartPage"), MessageToken.LoadShowContent);
        }
    }
}
