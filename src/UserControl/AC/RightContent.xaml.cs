/*
 * Does the same altitude-and-temperature density calculation as the fan smart view, but against
 * the ACRightContent view model's SelectionFanRequestModel and the RefreshAcSelectionRequestModel
 * token. Clicks on outlet borders execute OuletCommand or LinkCommand with the border's data item.
 * Clicking the outline image opens it in a new image browser window. Checking a motor brand or
 * type sets its flag on the bound model and broadcasts a change, and every edit of the motor name
 * is broadcast with the box's full text.
 */
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using HandyControl.Data;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DalnoRio.Model.AC;
using DalnoRio.Properties.Langs;
using DalnoRio.ViewModel;
using ImageBrowser = HandyControl.Controls.ImageBrowser;
using UserControl = System.Windows.Controls.UserControl;

namespace DalnoRio.UserControl.AC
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
        /// 海拔改变后，计算密度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AltitudeTxtBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An invalid altitude shows a toast and keeps the stored Altitude and AirDensity.
            if (string.IsNullOrEmpty(AltitudeTxtBox.Text) || !double.TryParse(AltitudeTxtBox.Text, out _))
            {
                Growl.Error(new GrowlInfo { Message = Lang.CheckAltitudeTips, WaitTime = 1 });
                return;
            }
            // The temperature is the last one entered (20 °C until one is).
            double T = Convert.ToDouble(ViewModelLocator.Instance.ACRightContent.SelectionFanRequestModel.Temperature);
            // At 500 m the factor is 0.885^0.5 ≈ 0.9407, about 95320 Pa.
            double P = 101325.0 * Math.Pow(0.885, Convert.ToDouble(AltitudeTxtBox.Text) / 1000.0);

            //rou_a=1.2*Pa*Ta/Pt/Tt 
            //计算得出目标工况空气密度
            ViewModelLocator.Instance.ACRightContent.SelectionFanRequestModel.Altitude = AltitudeTxtBox.Text;
            // The result is rounded to three decimals. For example, 1000 m at 20 °C gives 1.2 × 0.885
            // ≈ 1.062.
            ViewModelLocator.Instance.ACRightContent.SelectionFanRequestModel.AirDensity = Math.Round(1.2 * P * 293.0 / 101325.0 / (T + 273.0), 3).ToString();
            // This token differs from the one the fan smart view sends.
            Messenger.Default.Send(true, MessageToken.RefreshAcSelectionRequestModel); // 海拔温度都调整后触发 
        }


        private void TemperatureTxtBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A lone minus sign and an empty box are skipped without a toast.
            if (TemperatureTxtBox.Text == "-")
                return;
            if (string.IsNullOrEmpty(TemperatureTxtBox.Text))
            {
                return;
            }

            if (!double.TryParse(TemperatureTxtBox.Text, out _))
            {
                Growl.Error(new GrowlInfo { Message = Lang.CheckTemperatureTips, WaitTime = 1 });
                return;
            }

            // Without a valid altitude nothing is stored, not even the temperature, so a later
            // altitude edit uses the older stored temperature.
            if (!double.TryParse(AltitudeTxtBox.Text, out _))
                return;

            double T = Convert.ToDouble(TemperatureTxtBox.Text);
            double P = 101325.0 * Math.Pow(0.885, Convert.ToDouble(AltitudeTxtBox.Text) / 1000.0);

            //rou_a=1.2*Pa*Ta/Pt/Tt 
            //计算得出目标工况空气密度
            ViewModelLocator.Instance.ACRightContent.SelectionFanRequestModel.Temperature = TemperatureTxtBox.Text;
            // At 0 m and 30 °C this gives 1.2 × 293 / 303 ≈ 1.160, stored as "1.16".
            ViewModelLocator.Instance.ACRightContent.SelectionFanRequestModel.AirDensity = Math.Round(1.2 * P * 293.0 / 101325.0 / (T + 273.0), 3).ToString();
            Messenger.Default.Send(true, MessageToken.RefreshAcSelectionRequestModel); // 海拔温度都调整后触发
        }

        private void TextBoxInt_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                double qTest;
                // The box's text plus the new input must parse as a number of zero or more, or the
                // keystroke is dropped; a non-TextBox sender throws and the empty catch lets the
                // input through.
                if (!double.TryParse((sender as System.Windows.Controls.TextBox).Text + e.Text, out qTest) || qTest < 0)

                {
                    e.Handled = true;
                }
            }
            catch (Exception)
            {

            }
        }

        private void FanInstallImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a border whose data item is an ACOutletModelInfoShowItem runs OuletCommand; any
            // other border is ignored.
            if (sender is Border border && border.DataContext is ACOutletModelInfoShowItem data)
            {
                ViewModelLocator.Instance.ACRightContent.OuletCommand.Execute(data);
            }
        }
        private void linkBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Link clicks need an ACOutletModelInfoItem as the data item, a different type from
            // the outlet click above.
            if (sender is Border border && border.DataContext is ACOutletModelInfoItem data)
            {
                ViewModelLocator.Instance.ACRightContent.LinkCommand.Execute(data);
            }
        }

        private void OutlineImgDisplayImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each click opens a new browser window, and the Uri constructor throws when
            // OutlineImage is null or not a valid absolute URI.
            var showImageBrowser = new ImageBrowser(new Uri(ViewModelLocator.Instance.ACRightContent.OutlineImage));
            showImageBrowser.Show();
        }

        /// <summary>
        /// The outline canvas Loaded and SizeChanged handlers do nothing.
        /// </summary>
        private void OutlineImgCanvas_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void OutlineImgCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void MotorBrand_Checked(object sender, RoutedEventArgs e)
        {
            // The checked brand or type is marked from the sender, so listeners see it whether or
            // not the IsChecked binding has written it back yet.
            switch ((sender as FrameworkElement)?.DataContext)
            {
                case ACMotorBrandGroupModel brand: brand.Checked = true; break;
                case ACMotorAccessortItemGroupModel type: type.IsCheckedType = true; break;
            }
            // The payload is an empty string; receivers learn of the change only from the token.
            Messenger.Default.Send<string>("", MessageToken.AcSelectionMotorBrandChanged);
        }

        private void currMotorName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Sent on every keystroke with the box's whole current text, not only when editing
            // ends.
            Messenger.Default.Send((sender as System.Windows.Controls.TextBox).Text, MessageToken.AcSelectionMotorNameChanged);
        }
    }
}
