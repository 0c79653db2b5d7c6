/*
 * Code-behind for the fan wall view; it only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalnoRio.UserControl.EC;

public partial class FanWall
{
    public FanWall()
    {
        InitializeComponent();
    }
}
