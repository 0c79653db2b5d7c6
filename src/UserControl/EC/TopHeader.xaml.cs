/*
 * Hosts the EC top header view; apart from loading its markup it adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalnoRio.UserControl.EC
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
