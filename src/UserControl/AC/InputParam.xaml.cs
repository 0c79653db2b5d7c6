/*
 * Code-behind for a window where fan sub-series are picked with check boxes grouped under each
 * series. Within one series, the "Default" entry and the other entries exclude each other.
 * Checking Default clears the others, and checking any other entry clears Default, while
 * unchecking clears nothing. Selection state lives in
 * ViewModelLocator.Instance.ACInputParam.FanSeriesList. A message goes out only when an entry was
 * actually cleared, and closing the window sends false under the IsShowMainMask token.
 */
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using DalnoRio.Properties.Langs;
using DalnoRio.ViewModel;
using DalnoRio.ViewModel.AC;

namespace DalnoRio.UserControl.AC
{
    /// <summary>
    /// 轴流风机输入方式
    /// </summary>
    public partial class InputParam : HandyControl.Controls.Window
    {
        public InputParam()
        {
            InitializeComponent();
        }

        private void acInputParam_Closed(object sender, EventArgs e)
        {
            Messenger.Default.Send(false, MessageToken.IsShowMainMask);
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Both handlers pass the check box's DataContext, which must be a SubFanSeries,
            // because SetCheckBox reads it without a null check.
            SubFanSeries subFanSeries = (sender as CheckBox).DataContext as SubFanSeries;
            SetCheckBox(subFanSeries);
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            SubFanSeries subFanSeries = (sender as CheckBox).DataContext as SubFanSeries;
            SetCheckBox(subFanSeries);
        }

        /// <summary>
        /// Example: a series holds Default, A and B with A checked. Checking Default clears A, sets
        /// changed, and sends AcChangeFanSeriesChecked.
        /// </summary>
        private void SetCheckBox(SubFanSeries currSubFanSeries)
        {
            bool changed = false;

            if (currSubFanSeries.Name == Lang.Default) //点击的是默认
            {
                foreach (FanSeries fanSeries in ViewModelLocator.Instance.ACInputParam.FanSeriesList)
                {
                    // The clicked entry's series is found by comparing names with
                    // MenuItemModel.Series. Only the first matching series is processed.
                    if (fanSeries.Name == currSubFanSeries.MenuItemModel.Series)//系列
                    {
                        foreach (var subFanSeries in fanSeries.SubFanSeries)
                        {
                            if (subFanSeries.Name != Lang.Default && subFanSeries.IsSelected && currSubFanSeries.IsSelected) //如果当前点击的是默认，则试着选中默认下其他的选项取消选中,排除取消选中的情况
                            {
                                // If this change comes back as an Unchecked event, the nested
                                // SetCheckBox call does nothing, since the item it receives is no
                                // longer selected.
                                subFanSeries.IsSelected = false;
                                changed = true;
                            }
                        }
                        break;
                    }
                }
            }
            else //点击的是其他，
            {
                foreach (FanSeries fanSeries in ViewModelLocator.Instance.ACInputParam.FanSeriesList)
                {
                    if (fanSeries.Name == currSubFanSeries.MenuItemModel.Series) //系列
                    {
                        foreach (var subFanSeries in fanSeries.SubFanSeries)
                        {
                            if (subFanSeries.Name == Lang.Default && subFanSeries.IsSelected && currSubFanSeries.IsSelected) //如果默认下为选中状态，则选中默认下的项取消选中,排除取消选中的情况
                            {
                                subFanSeries.IsSelected = false;
                                changed = true;
                            }
                        }
                        break;
                    }
                }
            }

            // Listeners hear about the change only when another entry was cleared, not for the
            // click itself.
            if (changed) //说明发生了修改，那么把修改的信号发出去
            {
                Messenger.Default.Send(true, MessageToken.AcChangeFanSeriesChecked);
            }
        }

        private void splitButton_Click(object sender, RoutedEventArgs e)
        {
            // Clicking the button body opens the drop-down too, not only its arrow.
            splitButton.IsDropDownOpen = true;
        }
    }
}
