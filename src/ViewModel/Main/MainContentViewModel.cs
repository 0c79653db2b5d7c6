/*
 * Holds the view that fills the main window area and picks the first one at startup. With no saved
 * token, or one the native library rejects, the authorization view is shown; with a valid token
 * the shared data is initialized and either the configured default fan page or the start page is
 * created. Later views arrive through the LoadShowContent message, which replaces Content and
 * disposes the old view if it is disposable. Two boolean messages toggle the main and data mask
 * overlays, which both start collapsed.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows;
using DalnoRio.Data;
using DalnoRio.Dll;
using DalnoRio.Dll.Model;
using DalnoRio.Model.AC;
using DalnoRio.Tools;

namespace DalnoRio.ViewModel.Main
{
    public class MainContentViewModel : ViewModelBase
    {
        private object content;
        private Visibility maskVisibility = Visibility.Collapsed;
        private Visibility dataMaskVisibility = Visibility.Collapsed;
        
        public MainContentViewModel()
        {
            // A new instance starts with Content null, so the startup view is chosen here and set
            // directly, before the LoadShowContent handler is registered.
            if (Content == null)
            {
                if (string.IsNullOrEmpty(GlobalData.Instance.Config.Token))
                    Content = AssemblyHelper.CreateInternalInstance("UserControl.Main.Authorize");
                else
                {
                    var response = IxbedorAcDll.CheckAuth(new AuthenticationRequest
                    {
                        Token = GlobalData.Instance.Config.Token
                    });

                    if (!response.Base.Success)
                        Content = AssemblyHelper.CreateInternalInstance("UserControl.Main.Authorize"); // token 失效，还需重新授权
                    else
                    {
                        // Init and the permission lookup run only after the token is accepted, in
                        // the same order that Active in AuthorizeViewModel uses after saving a new
                        // token.
                        GlobalData.Instance.Init();
                        GlobalData.Instance.HasPermission = IxbedorAcDll.HasPermission("PRICE");

                        // 判断是否启用默认首页展示
                        if (GlobalData.Instance.Config.IsDefaultChoose)
                        {
                            // Only EC, Air and Project are matched; any other FanScoutType with
                            // the default page enabled leaves Content null.
                            if (GlobalData.Instance.Config.FanScoutType == "EC")
                            {
                                Content = AssemblyHelper.CreateInternalInstance("UserControl.EC.SingleFan");
                                // The EC request model is assigned on the shared right-content
                                // view model from the locator, which already exists because it is
                                // registered for immediate creation.
                                ViewModelLocator.Instance.ECRightContent.SelectionFanRequestModel = new SelectionRequest
                                {
                                    IsWall = false,
                                };
                                Messenger.Default.Send("UserControl.EC.SingleFan", MessageToken.SettingEcCurrPage);
                            }
                            else if (GlobalData.Instance.Config.FanScoutType == "Air")
                            {
                                Content = AssemblyHelper.CreateInternalInstance("UserControl.AC.FanSelection");
                                Messenger.Default.Send("UserControl.AC.FanSelection", MessageToken.SettingAcCurrPage);
                                // The Air and Project entries send request models that differ only
                                // in this string, false here and true in the Project branch.
                                Messenger.Default.Send(new ACFanSelectionRequestModel()
                                {
                                    EngineeringSelection = "false"
                                }, MessageToken.AcSelectionRequestModel);
                            }
                            else if (GlobalData.Instance.Config.FanScoutType == "Project")
                            {
                                // This is sent before the fan selection view is created, so only
                                // recipients already registered receive it; the Air branch sends
                                // no such message.
                                Messenger.Default.Send("true",MessageToken.AcSelectionType);
                                Content = AssemblyHelper.CreateInternalInstance("UserControl.AC.FanSelection");
                                Messenger.Default.Send("UserControl.AC.FanSelection", MessageToken.SettingAcCurrPage);
                                Messenger.Default.Send(new ACFanSelectionRequestModel()
                                {
                                    EngineeringSelection = "true"
                                }, MessageToken.AcSelectionRequestModel);
                            }
                        }
                        else
                        {
                            Content = AssemblyHelper.CreateInternalInstance("UserControl.Main.StartPage");
                        }
                    }
                }
            }

            UpdateMainContent();
            Messenger.Default.Register<bool>(this, MessageToken.IsShowMainMask, IsShowMask);
            Messenger.Default.Register<bool>(this, MessageToken.IsShowDataMainMask, isShow => {
                if (isShow)
                {
                    DataMaskVisibility = Visibility.Visible;
                }
                else
                    DataMaskVisibility = Visibility.Collapsed;
            });
        }

        /// <summary>
        /// 显示或隐藏主窗体的遮罩层
        /// </summary>
        /// <param name="isShowMask"></param>
        private void IsShowMask(bool isShowMask)
        {
            // MainViewModel and NonClientAreaViewModel send true before opening a dialog and false
            // when no dialog opens.
            if (isShowMask)
                MaskVisibility = Visibility.Visible;
            else
                MaskVisibility = Visibility.Collapsed;
        }

        public object Content
        {
            get => content;
            set => Set(ref content, value);
        }

        public Visibility MaskVisibility
        {
            get => maskVisibility;
            set => Set(ref maskVisibility, value);
        }

        public Visibility DataMaskVisibility
        {
            get => dataMaskVisibility;
            set => Set(ref dataMaskVisibility, value);
        }

        private void UpdateMainContent()
        {
            Messenger.Default.Register<object>(this, MessageToken.LoadShowContent, obj =>
            {
                // The outgoing view is disposed before it is replaced, so a disposable view must
                // not be shown again after another LoadShowContent message.
                if (Content is IDisposable disposable)
                {
                    disposable.Dispose();
                }
                Content = obj;
            }, true);
        }
    }
}
