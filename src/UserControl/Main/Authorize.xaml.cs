/*
 * A user control whose code only loads its XAML layout at construction.
 */
namespace DalnoRio.UserControl.Main
{
    /// <summary>
    /// Authorize.xaml 的交互逻辑
    /// </summary>
    public partial class Authorize : System.Windows.Controls.UserControl
    {
        public Authorize()
        {
            InitializeComponent();
        }
    }
}
