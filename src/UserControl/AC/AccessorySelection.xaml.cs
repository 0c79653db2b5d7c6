/*
 * Hosts an accessory selection view whose BeltPulleyName element gets a maximum height each time
 * the control resizes.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalnoRio.UserControl.AC
{
    /// <summary>
    /// AccessorySelection.xaml 的交互逻辑
    /// </summary>
    public partial class AccessorySelection : System.Windows.Controls.UserControl
    {
        public AccessorySelection()
        {
            InitializeComponent();
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The cap follows the screen work area rather than the control, so a 1080-pixel work
            // area gives 580.
            BeltPulleyName.MaxHeight = ( SystemParameters.WorkArea.Height-500 );
        }
    }
}
