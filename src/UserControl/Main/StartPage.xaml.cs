/*
 * A start page control whose constructor only loads its XAML content; it has no other logic.
 */
namespace DalnoRio.UserControl.Main
{
    /// <summary>
    /// StartPage.xaml 的交互逻辑
    /// </summary>
    public partial class StartPage : System.Windows.Controls.UserControl
    {
        public StartPage()
        {
            InitializeComponent();
        }
    }
}
