/*
 * Keeps each result row's Checked flag and the view model's select-all flag in step with the row
 * checkboxes, and commits pending row edits when the grid unloads.
 */
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using HandyControl.Tools.Extension;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using DalnoRio.Model;
using DalnoRio.Model.AC;
using DalnoRio.Tools;
using DalnoRio.ViewModel;
namespace DalnoRio.UserControl.AC
{
    /// <summary>
    /// FanResult.xaml 的交互逻辑
    /// </summary>
    public partial class FanResult : System.Windows.Controls.UserControl
    {

        public FanResult()
        {
            InitializeComponent();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            ((ACFanDisplayModel)((CheckBox)sender).DataContext).Checked = true;
            // The full scan runs only while the select-all flag is off: with three rows, checking
            // the last unchecked one leaves no row with !Checked, so the flag turns on.
            if (!ViewModelLocator.Instance.ACFanResult.IsAllChecked)
            {
                if (!ViewModelLocator.Instance.ACFanResult.DataList.Any(p => !p.Checked))
                    ViewModelLocator.Instance.ACFanResult.IsAllChecked = true;
            }
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            ((ACFanDisplayModel)((CheckBox)sender).DataContext).Checked = false;
            // One unchecked row means not all are checked, so the flag is cleared, and it is
            // written only when it is currently set.
            if (ViewModelLocator.Instance.ACFanResult.IsAllChecked) { ViewModelLocator.Instance.ACFanResult.IsAllChecked = false; }
        }

        /// <summary>
        /// Commits an in-progress row edit so its values reach the bound items before the grid goes
        /// away.
        /// </summary>
        private void DataGrid_Unloaded(object sender, RoutedEventArgs e)
        {
            ((DataGrid)sender).CommitEdit(DataGridEditingUnit.Row, true);
        }

    }

}
