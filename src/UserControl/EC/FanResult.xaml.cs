/*
 * Keeps the result view model's IsAllChecked flag in step with the per-row check boxes. A check
 * sets the row model's flag and raises IsAllChecked only when no item in DataList is left
 * unchecked. An uncheck clears that row's flag and drops IsAllChecked. When the grid unloads, any
 * pending row edit is committed.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DalnoRio.ViewModel;
using DalnoRio.Model;

namespace DalnoRio.UserControl.EC;

public partial class FanResult
{
    public FanResult()
    {
        InitializeComponent();
    }


    private void CheckBox_Checked(object sender, RoutedEventArgs e)
    {
        ((FanDisplayModel)((CheckBox)sender).DataContext).Checked = true;
        //已经是全选状态
        if (ViewModelLocator.Instance.ECFanResult.IsAllChecked) return;

        //存在未选中的项
        if (ViewModelLocator.Instance.ECFanResult.DataList.Any((p => p.Checked == false))) return;

        // Reached only when every row is checked.
        ViewModelLocator.Instance.ECFanResult.IsAllChecked = true;
    }

    private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
    {
        ((FanDisplayModel)((CheckBox)sender).DataContext).Checked = false;

        //只要非全选，直接修改绑定值
        if (ViewModelLocator.Instance.ECFanResult.IsAllChecked)
        {
            //是全选
            ViewModelLocator.Instance.ECFanResult.IsAllChecked = false;
        }
    }

    /// <summary>
    /// Commits the row being edited so its value is kept when the grid unloads.
    /// </summary>
    private void fanResultDataGrid_Unloaded(object sender, RoutedEventArgs e)
    {
        ((DataGrid)sender).CommitEdit(DataGridEditingUnit.Row, true);
    }
}
