/*
 * Sets up the WPF application: process DPI awareness, the UI culture, QuestPDF settings, handlers
 * for unhandled exceptions, and an update check when the app starts. The static constructor first
 * tries SetProcessDpiAwareness from shcore.dll and falls back to SetProcessDPIAware from
 * user32.dll only when that function could not be found. The instance constructor fills GlobalData
 * before anything reads its Config or Logger, then attaches three exception handlers. Each handler
 * logs the exception, sends false under the IsShowDataMainMask token and shows a message box. The
 * startup handler asks the update checker for a version, then either reuses an installer already
 * downloaded or downloads it with WebClient, and offers to open its folder.
 */
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using DalnoRio.Data;
using DalnoRio.Dll;
using DalnoRio.Properties.Langs;
using DalnoRio.Tools;
using DalnoRio.ViewModel;

using QuestPDF;
using QuestPDF.Drawing;
using QuestPDF.Elements;
using QuestPDF.Elements.Table;
using QuestPDF.Elements.Text;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using System.Net;
using System.ComponentModel;



namespace DalnoRio
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        #region 解决DPI缩放导致界面比例不正常的问题
        /// <summary>
        /// 加载指定的DLL
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary(String libname);

        /// <summary>
        /// 释放是否进行DPI感知设置占用的系统资源
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern void FreeLibrary(IntPtr hlib);

        /// <summary>
        /// 从已打开的DLL中获取特定函数的内存地址，以便调用
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr GetProcAddress(IntPtr hlib, string procName);

        /// <summary>
        /// 设置DPI感知函数地址
        /// </summary>
        private delegate void ProcSetProcessDPIAware();

        /// <summary>
        /// 设置DPI感知函数委托
        /// </summary>
        private delegate int ProcSetProcessDpiAwareness(/*PROCESS_DPI_AWARENESS*/int value);

        /// <summary>
        /// 设置DPI感知__win7
        /// </summary>
        private static void Win7SetDPIAware()
        {
            // If user32.dll cannot be loaded, the method returns without changing DPI awareness.
            IntPtr hModual = LoadLibrary(@"user32.dll");
            if (hModual == IntPtr.Zero)
            {
                return;
            }
            // A zero address means the export is absent, and the call is skipped.
            IntPtr p = GetProcAddress(hModual, "SetProcessDPIAware"); //win7 win8
            if (p != IntPtr.Zero)
            {
                ProcSetProcessDPIAware spda = (ProcSetProcessDPIAware)Marshal.GetDelegateForFunctionPointer(p, typeof(ProcSetProcessDPIAware));
                spda();
            }
            // Runs whether or not the export was found, so the handle from LoadLibrary is always
            // released.
            FreeLibrary(hModual);
            return;
        }

        /// <summary>
        /// 设置DPI感知__win8
        /// </summary>
        private static bool Win81SetDPIAware()
        {
            // Returning false here makes the static constructor fall back to Win7SetDPIAware.
            IntPtr hModual = LoadLibrary(@"shcore.dll");
            if (hModual == IntPtr.Zero)
            {
                return false;   // not support DPI setting
            }
            IntPtr p = GetProcAddress(hModual, "SetProcessDpiAwareness");
            if (p != IntPtr.Zero)
            {
                // Values of the Windows PROCESS_DPI_AWARENESS enumeration: 2 is per-monitor
                // awareness and 1 is system-wide awareness.
                const int PROCESS_PER_MONITOR_DPI_AWARE = 2;
                const int PROCESS_SYSTEM_DPI_AWARE = 1;
                ProcSetProcessDpiAwareness spdia = (ProcSetProcessDpiAwareness)Marshal.GetDelegateForFunctionPointer(p, typeof(ProcSetProcessDpiAwareness));
                // Reflection checks whether the loaded WPF Window type exposes a DpiChanged event.
                // Per-monitor awareness is requested only when that event exists; otherwise
                // system-wide awareness is used.
                if (typeof(System.Windows.Window).GetEvent("DpiChanged") != null)
                {   //// win8.1
                    // A negative HRESULT means the call failed. The result is not acted on, and
                    // the method still returns true, so the Win7 fallback is not tried.
                    int ret = spdia(PROCESS_PER_MONITOR_DPI_AWARE);
                    if (ret < 0)
                    {
                        // else not support
                    }
                }
                else
                {
                    spdia(PROCESS_SYSTEM_DPI_AWARE);
                }
                FreeLibrary(hModual);
                // True means the function was found and called, whatever it returned.
                return true;
            }
            // The export is missing, so false sends the caller to the older API.
            FreeLibrary(hModual);
            return false;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        static App()
        {
            //尝试在win8.1及以上系统设置 DPI 感知
            if (!Win81SetDPIAware())
            {
                //如果在win8.1及以上系统设置DPI 感知失败; 则尝试在win7及以上系统设置DPI 感知
                Win7SetDPIAware();
            }
        }

        #endregion

        /// <summary>
        /// 检查更新模块
        /// </summary>
        DalnoRio.Tools.UpdateChecker checker = new UpdateChecker();

        /// <summary>
        /// 构造函数
        /// </summary>
        public App()
        {
            // Registers the legacy code-page encodings, which .NET Core and later do not provide
            // by default, so Encoding.GetEncoding can return them.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // QuestPDF configuration
            Settings.License = LicenseType.Community;
            // QuestPDF setting; PDF generation elsewhere depends on this configuration being
            // applied here at startup.
            Settings.EnableCaching = true;

            // Must run first, because the following lines read GlobalData's Config and Logger.
            GlobalData.Instance.Init();
            // Stores the result of the "PRICE" permission query for the rest of the app to read.
            GlobalData.Instance.HasPermission = IxbedorAcDll.HasPermission("PRICE");
            // Only "cn" selects zh-CN. Any other value, null included, gives en-US.
            string lang = GlobalData.Instance.Config.Lang == "cn" ? "zh-CN" : "en-US";
            System.Windows.Application.Current.Dispatcher.Thread.CurrentUICulture = new CultureInfo(lang);
            // HandyControl's own resource strings follow the same culture as the dispatcher
            // thread.
            HandyControl.Properties.Langs.Lang.Culture = new CultureInfo(lang);



            // Handlers are attached only after GlobalData is ready, so Logger exists when they
            // run. Exceptions thrown earlier in this constructor are not routed through them.
            this.DispatcherUnhandledException += App_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;

            GlobalData.Instance.Logger.Info("Application started.");

        }


        /// <summary>
        /// Handles exceptions raised on the UI dispatcher. Setting e.Handled keeps the application
        /// running.
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Send a message indicating that an exception occurred
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(false, MessageToken.IsShowDataMainMask);

            // Log the exception
            GlobalData.Instance.Logger.Error(e.Exception, "Unhandled UI exception.");

            // Display an error message to the user
            System.Windows.MessageBox.Show("An unexpected error occurred. Please contact support.", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

            // Mark the exception as handled to prevent the application from terminating
            e.Handled = true;
        }

        /// <summary>
        /// Handles exceptions from threads other than the dispatcher. Unlike the dispatcher
        /// handler, this event offers no way to mark the exception handled.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // An exception object that is not an Exception is ignored, and nothing is logged or
            // shown.
            if (e.ExceptionObject is not Exception exception) return;

            // Send a message indicating that an exception occurred
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(false, MessageToken.IsShowDataMainMask);

            // Log the exception
            GlobalData.Instance.Logger.Error(exception, "Unhandled non-UI exception.");
            
            // Display an error message to the user
            System.Windows.MessageBox.Show("A non-UI error occurred. Please contact support.", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
        }

        /// <summary>
        /// Raised when a faulted task is finalized without its exception having been read. This can
        /// happen on the finalizer thread, well after the task failed.
        /// </summary>
        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            GlobalData.Instance.Logger.Error(e.Exception, "Unobserved task exception.");
            // Send a message indicating that an exception occurred
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(false, MessageToken.IsShowDataMainMask);

            // Display an error message to the user
            System.Windows.MessageBox.Show("An asynchronous error occurred. Please contact support.", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

            // Mark the exception as observed to prevent the application from terminating
            e.SetObserved();
        }

        /// <summary>
        /// async void: an exception after the await goes to the dispatcher handler above.
        /// </summary>
        private async void Application_Startup(object sender, System.Windows.StartupEventArgs e)
        {
            VersionInfo versionInfo = await checker.CheckForUpdatesAsync();
            if (versionInfo.IsUpdateAvailable)
            {
                // Each Growl.Ask callback returns true, which lets the prompt close.
                Growl.Ask(Lang.RemindOfVersionUpdate, isConfirmed =>
                {
                    if (isConfirmed)
                    {

                        // For example, version "2.1.0" gives IXBEDOR_Selection_Software_2.1.0.exe.
                        // The check below rejects any version text that holds characters invalid
                        // in a file name, such as path separators.
                        var fileName = $"IXBEDOR_Selection_Software_{versionInfo.Version}.exe";
                        if (fileName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
                        {
                            GlobalData.Instance.Logger.Error("Invalid version string for installer file name.");
                            return true;
                        }

                        var filePath = AppConfig.TempFileSavePath + fileName;


                        // An installer with the same name from an earlier download is reused, and
                        // the download is skipped.
                        if (System.IO.File.Exists(filePath))
                        {
                            Growl.Ask(Lang.RemindOfVersionUpdate, isConfirmedInstall =>
                            {
                                if (isConfirmedInstall)
                                {
                                    // Opens Explorer at the temp folder instead of starting the
                                    // installer, so the user launches it.
                                    var processStartInfo = new ProcessStartInfo
                                    {
                                        Arguments = AppConfig.TempFileSavePath,
                                        FileName = "explorer.exe"
                                    };

                                    Process.Start(processStartInfo);
                                }

                                return true;
                            });
                            return true;
                        }


                        // Two DownloadFileCompleted handlers are attached and run in the order
                        // added. The first offers the folder on success. The second handles
                        // failure and disposes the client in every case.
                        WebClient client = new WebClient();
                        client.DownloadFileCompleted += (s, e) =>
                        {
                            // A failed download offers nothing to install; the handler below reports it.
                            if (e.Error != null) return;
                            // Reached only after a download that reported no error.
                            Growl.Ask(Lang.RemindOfVersionUpdate, isConfirmedInstall =>
                            {
                                if (isConfirmedInstall)
                                {
                                    var processStartInfo = new ProcessStartInfo
                                    {
                                        Arguments = AppConfig.TempFileSavePath,
                                        FileName = "explorer.exe"
                                    };

                                    Process.Start(processStartInfo);
                                }

                                return true;
                            });
                        };
                        // Progress is written to the console only; the UI shows none.
                        client.DownloadProgressChanged += (s, e) =>
                        {
                            Console.WriteLine(e.ProgressPercentage);
                        };
                        client.DownloadFileCompleted += (s, e) =>
                        {
                            // On failure the partial file is deleted, the error is logged, and a
                            // two-second error Growl shows its message.
                            if (e.Error != null)
                            {
                                // The partial file would be taken for a complete installer at the next start.
                                System.IO.File.Delete(filePath);
                                GlobalData.Instance.Logger.Error(e.Error, "Installer download failed.");
                                Growl.Error(new HandyControl.Data.GrowlInfo { Message = e.Error.Message, WaitTime = 2 });
                            }
                            else
                            {
                            }
                            // Disposed here, after both completion handlers have run, because the
                            // download is asynchronous and the client must outlive the prompt
                            // callback.
                            client.Dispose();
                        };
                        // 开始下载
                        client.DownloadFileAsync(new Uri(versionInfo.Install), filePath);
                    }
                    // Closes the first prompt whether or not the user confirmed.
                    return true;
                });
            }



        }
    }
}
