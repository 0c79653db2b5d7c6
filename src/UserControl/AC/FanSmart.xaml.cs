/*
 * Computes air density for the fan smart-selection request from the altitude and temperature
 * boxes, stores altitude, temperature and density as strings on the ACFanSmart view model's
 * AcSmartSelectionBaseRequestModel, then sends a refresh message. Each density handler reads the
 * other value back, either from the model or from the other box, so the last valid entry in either
 * box sets the density. A preview-input filter rejects typed text that would leave its box
 * non-numeric or negative. Ctrl+V with multi-row clipboard text goes to the view model's paste
 * handler instead of the box. Template download copies a bundled Excel file, chosen by the
 * EngineeringSelection flag, to a path the user picks.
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
using UserControl = System.Windows.Controls.UserControl;

namespace DalnoRio.UserControl.AC
{
    /// <summary>
    /// FanSmart.xaml 的交互逻辑
    /// </summary>
    public partial class FanSmart : System.Windows.Controls.UserControl
    {
        public FanSmart()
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
            // An empty or non-numeric altitude only shows an error toast, so Altitude and
            // AirDensity keep their previous values.
            if (string.IsNullOrEmpty(AltitudeTxtBox.Text) || !double.TryParse(AltitudeTxtBox.Text, out _))
            {
                Growl.Error(new GrowlInfo { Message = Lang.CheckAltitudeTips, WaitTime = 1 });
                return;
            }
            // Uses the last temperature entered (20 °C until one is).
            double T = Convert.ToDouble(ViewModelLocator.Instance.ACFanSmart.AcSmartSelectionBaseRequestModel.Temperature);
            // Pressure drops by a factor of 0.885 for each 1000 m: 0 m gives 101325 Pa, 1000 m
            // about 89673 Pa and 2000 m about 79360 Pa.
            double P = 101325.0 * Math.Pow(0.885, Convert.ToDouble(AltitudeTxtBox.Text) / 1000.0);

            //rou_a=1.2*Pa*Ta/Pt/Tt 
            //计算得出目标工况空气密度
            ViewModelLocator.Instance.ACFanSmart.AcSmartSelectionBaseRequestModel.Altitude = AltitudeTxtBox.Text;
            // Scales 1.2 kg/m³ at 101325 Pa and 20 °C to the target conditions. For example, 1000
            // m at 20 °C gives 1.2 × 0.885 ≈ 1.062.
            ViewModelLocator.Instance.ACFanSmart.AcSmartSelectionBaseRequestModel.AirDensity = Math.Round(1.2 * P * 293.0 / 101325.0 / (T + 273.0), 3).ToString();
            // The message goes out only after both Altitude and AirDensity are written, so a
            // receiver reading the model sees the new density with its altitude.
            Messenger.Default.Send(true, MessageToken.RefreshAcSmartSelectionRequestModel); // 海拔温度都调整后触发 
        }

        /// <summary>
        /// 温度改变后，计算密度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TemperatureTxtBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A lone minus sign and an empty box return without a toast, unlike the altitude box,
            // which reports an empty value.
            if (TemperatureTxtBox.Text == "-")
                return;
            if (string.IsNullOrEmpty(TemperatureTxtBox.Text))
            {
                return;
            }

            // Non-numeric text shows an error and leaves the stored Temperature and AirDensity
            // unchanged.
            if (!double.TryParse(TemperatureTxtBox.Text, out _))
            {
                Growl.Error(new GrowlInfo { Message = Lang.CheckTemperatureTips, WaitTime = 1 });
                return;
            }

            // When the altitude is not a number the temperature is not stored either, so a later
            // altitude edit computes with the older stored temperature, not this box's text.
            if (!double.TryParse(AltitudeTxtBox.Text, out _))
                return;

            // Here the temperature comes from the box. For example, 0 m at 20 °C gives 1.2 × 293 /
            // 293 = 1.200.
            double T = Convert.ToDouble(TemperatureTxtBox.Text);
            // This pressure formula is the same as the altitude handler's, and both must stay in
            // step or the density will depend on which box changed last.
            double P = 101325.0 * Math.Pow(0.885, Convert.ToDouble(AltitudeTxtBox.Text) / 1000.0);

            //rou_a=1.2*Pa*Ta/Pt/Tt 
            //计算得出目标工况空气密度
            ViewModelLocator.Instance.ACFanSmart.AcSmartSelectionBaseRequestModel.Temperature = TemperatureTxtBox.Text;
            // Density falls as absolute temperature rises: 1000 m at 0 °C gives 1.062 × 293 / 273
            // ≈ 1.140, stored as "1.14" because ToString drops trailing zeros and uses the current
            // culture's format.
            ViewModelLocator.Instance.ACFanSmart.AcSmartSelectionBaseRequestModel.AirDensity = Math.Round(1.2 * P * 293.0 / 101325.0 / (T + 273.0), 3).ToString();
            Messenger.Default.Send(true, MessageToken.RefreshAcSmartSelectionRequestModel); // 海拔温度都调整后触发
        }

        /// <summary>
        /// Judges each keystroke by appending it to the box's whole current text and parsing the
        /// result, whatever the caret position. For example "1" + "5" gives 15 and is allowed,
        /// while "1" + "a" does not parse and is blocked by setting Handled.
        /// </summary>
        private void TextBoxInt_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                double qTest;
                // A sender that is not a TextBox makes the cast null and throws, and the empty
                // catch then lets the input through unfiltered.
                if (!double.TryParse((sender as System.Windows.Controls.TextBox).Text + e.Text, out qTest) || qTest < 0)

                {
                    e.Handled = true;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Both check handlers only confirm the sender is a CheckBox and then return, so checking
        /// or unchecking changes no state here.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            if (checkBox is null) return;
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            if (checkBox is null) return;
        }

        /// <summary>
        /// Only Control with V and no other modifier is caught, so Ctrl+Shift+V pastes normally.
        /// </summary>
        private void pasteContentName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //判断是否为Ctrl+V组合键
            if (e.Key == Key.V && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                //判断剪切板中的内容是否包含回车换行符号
                string pasteContent = Clipboard.GetText();
                // Text containing a CRLF pair counts as multi-row data; text broken only by a bare
                // "\n" takes the single-line branch.
                if (pasteContent.Contains("\r\n"))
                {
                    // Setting Handled cancels the box's own paste, so the rows reach only
                    // SettingPasteContent.
                    e.Handled = true;
                    //调用处理剪切板内容的方法
                    ViewModelLocator.Instance.ACFanSmart.SettingPasteContent(Clipboard.GetText());
                }
                else
                {
                    // Single-line text gets a notice and then pastes normally, since Handled stays
                    // false.
                    Growl.InfoGlobal(new GrowlInfo
                    {
                        Message = Lang.RemindOfCopy,
                        WaitTime = 1
                    });
                    //还原ctrl +V操作
                    e.Handled = false;
                }
            }
        }

        private void splitButton_Click(object sender, RoutedEventArgs e)
        {
            splitButton.IsDropDownOpen = true;
        }

        private void TemplateDownload_Click(object sender, RoutedEventArgs e)
        {
            // The WinForms dialog is disposed when the method exits, including the early return
            // after a failed copy.
            using var sf = new System.Windows.Forms.SaveFileDialog();
            sf.FileName = "ac.smart.import.template.xlsx";
            // The flag is compared with the string "true", so any other text keeps the ac
            // template.
            if (ViewModelLocator.Instance.ACFanSmart.EngineeringSelection == "true")
            {
                sf.FileName = "pe.smart.import.template.xlsx";
            }
            sf.Filter = "Excel Files (*.xlsx)|*.xlsx"; //选择对话框的扩展名及文件类型

            var res = sf.ShowDialog();
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                // The bundled source is picked again with the same flag, so the copied file
                // matches the suggested name only if the flag did not change while the dialog was
                // open.
                var path = AppDomain.CurrentDomain.BaseDirectory + "lib\\report\\ac.smart.import.template.xlsx";
                if (ViewModelLocator.Instance.ACFanSmart.EngineeringSelection == "true")
                {
                    path = AppDomain.CurrentDomain.BaseDirectory + "lib\\report\\pe.smart.import.template.xlsx";
                }
                // The third argument lets the copy overwrite a file the user picked in the dialog.
                // A file that cannot be written (open elsewhere, read-only) is reported, not thrown.
                try
                {
                    System.IO.File.Copy(path, sf.FileName ?? "", true);
                }
                catch (Exception ex)
                {
                    Growl.Error(new GrowlInfo { Message = ex.Message, WaitTime = 2 });
                    return;
                }
                // The success box appears only when the copy returned without an exception.
                HandyControl.Controls.MessageBox.Show(Lang.DownSuccess, Lang.Remind, MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }
        }
    }
}
