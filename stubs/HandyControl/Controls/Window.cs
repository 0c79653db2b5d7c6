// Stand-in for HandyControl's Window (not served): a plain WPF window.
namespace HandyControl.Controls
{
    public class Window : System.Windows.Window
    {
    }
}
