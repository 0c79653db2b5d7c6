/*
 * Code-behind for a header view that only loads its XAML layout and adds no handlers or state.
 */
using System.Windows;
using System.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;

namespace DalnoRio.UserControl.AC
{
    /// <summary>
    /// TopHeader.xaml 的交互逻辑
    /// </summary>
    public partial class TopHeader : System.Windows.Controls.UserControl
    {
        public TopHeader()
        {
            InitializeComponent();

        }
    }
}
