/*
 * Keeps the shared request model's altitude, temperature and air density in step with two text
 * boxes on an EC fan panel. A valid edit stores the typed value, recomputes density, then
 * broadcasts a refresh message so listeners re-read the request model. The altitude handler reads
 * the stored temperature and the temperature handler reads the stored altitude, so each pairs with
 * the other's last valid value. A keystroke filter rejects text that would not parse as a
 * non-negative number, and two image clicks open the model's install images in a viewer.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using HandyControl.Data;
using System;
using System.Windows.Controls;
using DalnoRio.Properties.Langs;
using DalnoRio.ViewModel;
using TextBox = System.Windows.Controls.TextBox;

namespace DalnoRio.UserControl.EC
{
    /// <summary>
    /// RightContent.xaml 的交互逻辑
    /// </summary>
    public partial class RightContent : System.Windows.Controls.UserControl
    {
        public RightContent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 海拔修改事件，同时修改空气密度
        /// </summary>
        private void AltitudeTxtBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Empty or non-numeric altitude shows a short error toast and leaves altitude and
            // density untouched.
            if (string.IsNullOrEmpty((sender as TextBox).Text) || !double.TryParse((sender as TextBox).Text, out _))
            {
                Growl.Error(new GrowlInfo
                {
                    Message = Lang.CheckAltitudeTips,
                    WaitTime = 1
                });
                return;
            }
            //计算空气密度
            // The temperature is the last one entered (20 °C until one is).
            double resultTemperature = Convert.ToDouble(ViewModelLocator.Instance.ECRightContent.SelectionFanRequestModel.Temperature);
            // Pressure falls by a factor of 0.885 per 1000 m, so 2000 m gives 101325 × 0.783,
            // about 79,360 Pa.
            double resultPressure = 101325.0 * Math.Pow(0.885, Convert.ToDouble((sender as TextBox)!.Text) / 1000.0);
            ViewModelLocator.Instance.ECRightContent.SelectionFanRequestModel.Altitude = Convert.ToDouble((sender as TextBox)!.Text);
            // Density is 1.2 at 293 K and 101325 Pa, scaled by pressure and inverse temperature.
            // At 20 °C, 0 m gives 1.2, and 1000 m gives 1.062.
            ViewModelLocator.Instance.ECRightContent.SelectionFanRequestModel.Density = Math.Round(1.2 * resultPressure * 293 / 101325 / (resultTemperature + 273), 3);
            // Sent only after altitude and density are both set, so receivers see a matching pair.
            Messenger.Default.Send(true, MessageToken.RefreshEcSelectionRequestModel);
        }

        /// <summary>
        /// 温度修改事件，同时修改空气密度
        /// </summary>
        private void TemperatureTxtBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // A lone minus sign and empty text return quietly, so typing a negative temperature
            // does not raise a toast midway.
            if (string.IsNullOrEmpty((sender as TextBox).Text) || (sender as TextBox).Text == "-") return;
            if (string.IsNullOrEmpty((sender as TextBox).Text) || !double.TryParse((sender as TextBox).Text, out _))
            {
                Growl.Error(new GrowlInfo
                {
                    Message = Lang.CheckTemperatureTips,
                    WaitTime = 1
                });
                return;
            }
            //计算空气密度
            double resultTemperature = Convert.ToDouble(this.TemperatureTxtBox.Text);
            // Pressure here comes from the last valid altitude, so an empty or unfinished altitude
            // box does not stop the temperature.
            double resultPressure = 101325.0 * Math.Pow(0.885, Convert.ToDouble(ViewModelLocator.Instance.ECRightContent.SelectionFanRequestModel.Altitude) / 1000.0);
            // Stored only after parsing succeeds, so the altitude handler never reads a half-typed
            // temperature.
            ViewModelLocator.Instance.ECRightContent.SelectionFanRequestModel.Temperature = Convert.ToDouble((sender as TextBox)!.Text);
            // At 0 °C and 0 m this is 1.2 × 293 / 273, rounding to 1.288.
            ViewModelLocator.Instance.ECRightContent.SelectionFanRequestModel.Density = Math.Round(1.2 * resultPressure * 293 / 101325 / (resultTemperature + 273), 3);
            Messenger.Default.Send(true, MessageToken.RefreshEcSelectionRequestModel);
        }

        /// <summary>
        /// 判断是否是非法字符
        /// </summary>
        private void TextBoxInt_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // Tests the text as if the keystroke were appended at the end: "5" then "a" fails
                // to parse and is swallowed via Handled, while a leading "-" alone also fails, so
                // negatives cannot be started.
                if (double.TryParse((sender as TextBox).Text + e.Text, out double value))
                    if (value >= 0.0) return;
                e.Handled = true;
            }
            catch (Exception)
            {
            }
        }


        private void FanInstallImage_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The stored string goes straight into new Uri, so it must be an absolute URI.
            HandyControl.Controls.ImageBrowser imageBrowser = new HandyControl.Controls.ImageBrowser(new Uri(ViewModelLocator.Instance.ECRightContent.EcSelectionFanModel.FanInstallImage));
            imageBrowser.Show();
        }

        private void FanInstalllayoutImage_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Same viewer flow, using the wall layout image URL.
            HandyControl.Controls.ImageBrowser imageBrowser = new HandyControl.Controls.ImageBrowser(new Uri(ViewModelLocator.Instance.ECRightContent.EcSelectionFanModel.WallInstallLayoutImageUrl));
            imageBrowser.Show();
        }
    }
}
