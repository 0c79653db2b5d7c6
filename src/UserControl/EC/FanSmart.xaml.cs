using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using HandyControl.Data;
using MessageBox = HandyControl.Controls.MessageBox;
using DalnoRio.ViewModel;

namespace DalnoRio.UserControl.EC;

public partial class FanSmart
{
    public FanSmart()
    {
        InitializeComponent();
    }

    #region 联动矩阵计算数值

    /// <summary>
    /// 文本框中输入海拔值
    /// 2024/10/08 为 相应的海拔增加温度和密度并联动矩阵计算
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void AltitudeTxtBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        // On empty or non-numeric input, a short error toast is shown and the stored altitude and
        // density are kept.
        if (string.IsNullOrEmpty(AltitudeTxtBox.Text) || !double.TryParse(AltitudeTxtBox.Text, out var altitude))
        {
            Growl.Error(new GrowlInfo
            {
                Message = Properties.Langs.Lang.CheckAltitudeTips,
                WaitTime = 1
            });
            return;
        }

        // The temperature is the last one entered (20 °C until one is), and pressure falls by a
        // factor of 0.885 per 1000 m.
        var temperature = Convert.ToDouble(ViewModelLocator.Instance.ECFanSmart.SelectionFanRequestModel.Temperature);
        var pressure = 101325 * Math.Pow(0.885, Convert.ToDouble(AltitudeTxtBox.Text) / 1000);

        ViewModelLocator.Instance.ECFanSmart.SelectionFanRequestModel.Altitude = Convert.ToDouble(AltitudeTxtBox.Text);
        // The density is 1.2 kg/m³ corrected for pressure and for absolute temperature against 293
        // K. For example, at 1000 m and 20 °C this gives 89673 Pa, so density ≈ 1.2*0.885 ≈ 1.062.
        ViewModelLocator.Instance.ECFanSmart.SelectionFanRequestModel.Density =
            Math.Round(1.2 * pressure * 293 / 101325 / (temperature + 273), 3);
        Messenger.Default.Send(true, MessageToken.RefreshEcSmartSelectionRequestModel);
    }

    /// <summary>
    /// 文本框中输入海拔温度
    /// 2024/10/08 为 相应的海拔增加温度和密度并联动矩阵计算
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TemperatureTxtBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        // A lone "-" is allowed while a negative temperature is being typed, and no error is shown
        // for it.
        if (TemperatureTxtBox.Text == "-" || string.IsNullOrEmpty(TemperatureTxtBox.Text)) return;
        if (!double.TryParse(TemperatureTxtBox.Text, out _))
        {
            Growl.Error(new GrowlInfo
            {
                Message = Properties.Langs.Lang.CheckTemperatureTips,
                WaitTime = 1
            });
            return;
        }

        var temperature = Convert.ToDouble(TemperatureTxtBox.Text);
        // The last valid altitude, so an empty or unfinished altitude box does not stop the temperature.
        var pressure = 101325 * Math.Pow(0.885, Convert.ToDouble(ViewModelLocator.Instance.ECFanSmart.SelectionFanRequestModel.Altitude) / 1000);

        ViewModelLocator.Instance.ECFanSmart.SelectionFanRequestModel.Temperature = Convert.ToDouble(TemperatureTxtBox.Text);
        ViewModelLocator.Instance.ECFanSmart.SelectionFanRequestModel.Density =
            Math.Round(1.2 * pressure * 293 / 101325 / (temperature + 273), 3);
        Messenger.Default.Send(true, MessageToken.RefreshEcSmartSelectionRequestModel);
    }

    #endregion


    /// <summary>
    /// 限制用户在TextBox中只输入正整数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TextBoxInt_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
        try
        {
            // 检查输入是否是数字
            if (!double.TryParse((sender as System.Windows.Controls.TextBox).Text + e.Text, out var number) || number < 0)
                // 如果不是数字，取消输入
                e.Handled = true;
        }
        catch (Exception)
        {
        }
    }

    #region 联动智能选型的指标条件

    private void CheckBox_Checked(object sender, RoutedEventArgs e)
    {
        _ = (sender as System.Windows.Controls.CheckBox).DataContext;
    }

    private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
    {
        _ = (sender as System.Windows.Controls.CheckBox).DataContext;
    }

    #endregion


    /// <summary>
    /// Excel批量导入模块粘贴内容
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void pasteContentName_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        if (e.Key == Key.V && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
        {
            // Only multi-line clipboard text is taken as a batch import; anything else pastes
            // normally after a hint.
            if (System.Windows.Clipboard.GetText().Contains("\r\n"))
            {
                e.Handled = true; // 阻止默认的粘贴行为
                ViewModelLocator.Instance.ECFanSmart.SettingPasteContent(System.Windows.Clipboard.GetText());
            }
            else
            {
                Growl.InfoGlobal(new GrowlInfo
                {
                    Message = Properties.Langs.Lang.RemindOfCopy,
                    WaitTime = 1
                });
                e.Handled = false;
            }
        }
    }

    /// <summary>
    /// 模板下载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TemplateDownload_Click(object sender, RoutedEventArgs e)
    {
        //创建一个保存文件对话框
        using SaveFileDialog saveFileDialog = new SaveFileDialog();

        saveFileDialog.FileName = "ec.smart.import.template.xlsx"; //默认文件名
        saveFileDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";

        if (saveFileDialog.ShowDialog() == DialogResult.OK)
        {
            //保存到选择的位置
            // A file that cannot be written (open elsewhere, read-only) is reported, not thrown.
            try
            {
                File.Copy(AppDomain.CurrentDomain.BaseDirectory + @"lib\report\ec.smart.import.template.xlsx",
                    saveFileDialog.FileName ?? "", true);
            }
            catch (Exception ex)
            {
                Growl.Error(new GrowlInfo { Message = ex.Message, WaitTime = 2 });
                return;
            }

            MessageBox.Show(Properties.Langs.Lang.DownSuccess, Properties.Langs.Lang.Remind,
                MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None);
        }
    }
}
