// Stand-in for HandyControl's ImageBrowser (not served): a window showing one picture.
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace HandyControl.Controls
{
    public class ImageBrowser : Window
    {
        public ImageBrowser(Uri uri)
        {
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.UriSource = uri;
            bitmap.EndInit();

            Title = uri.IsAbsoluteUri && uri.IsFile ? Path.GetFileName(uri.LocalPath) : uri.ToString();
            Width = 800;
            Height = 600;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Background = Brushes.White;
            // Shows just the fitted picture, whereas HandyControl's browser also has zoom and
            // rotate tools.
            Content = new Image { Source = bitmap, Stretch = Stretch.Uniform, Margin = new Thickness(10) };
        }
    }
}
