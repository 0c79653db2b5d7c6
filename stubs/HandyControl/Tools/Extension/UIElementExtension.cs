// Stand-in for HandyControl's UIElement extensions (not served): show or collapse an element.
using System.Windows;

namespace HandyControl.Tools.Extension
{
    public static class UIElementExtension
    {
        public static void Show(this UIElement element) => element.Visibility = Visibility.Visible;

        public static void Collapse(this UIElement element) => element.Visibility = Visibility.Collapsed;
    }
}
