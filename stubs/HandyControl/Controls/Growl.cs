// Stand-in for HandyControl's Growl (not served): a toast in the top right corner of the screen, and a Yes/No question.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using HandyControl.Data;

namespace HandyControl.Controls
{
    public static class Growl
    {
        private static readonly List<Popup> OpenToasts = new List<Popup>();

        /// <summary>
        /// Shows on the desktop just as InfoGlobal does, whereas HandyControl's Info shows in the
        /// window's growl panel.
        /// </summary>
        public static void Info(GrowlInfo growlInfo) => ShowToast(growlInfo, Brushes.SteelBlue);

        public static void InfoGlobal(GrowlInfo growlInfo) => ShowToast(growlInfo, Brushes.SteelBlue);

        public static void Warning(GrowlInfo growlInfo) => ShowToast(growlInfo, Brushes.DarkOrange);

        public static void Error(GrowlInfo growlInfo) => ShowToast(growlInfo, Brushes.Firebrick);

        /// <summary>
        /// Asks Yes/No and hands the answer to the callback.
        /// </summary>
        public static void Ask(string message, Func<bool, bool> actionBeforeClose)
        {
            // This is modal and blocks until answered, and the callback's result is dropped,
            // whereas HandyControl's Ask is a growl that closes only when the callback returns
            // true.
            MessageBoxResult result = System.Windows.MessageBox.Show(message, string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Question);
            actionBeforeClose(result == MessageBoxResult.Yes);
        }

        private static void ShowToast(GrowlInfo growlInfo, Brush accent)
        {
            var border = new Border
            {
                Width = 320,
                Background = Brushes.White,
                BorderBrush = accent,
                BorderThickness = new Thickness(4, 1, 1, 1),
                Padding = new Thickness(12, 8, 12, 8),
                Child = new TextBlock { Text = growlInfo.Message, TextWrapping = TextWrapping.Wrap, Foreground = Brushes.Black }
            };
            Rect workArea = SystemParameters.WorkArea;
            var popup = new Popup
            {
                Child = border,
                Placement = PlacementMode.AbsolutePoint,
                HorizontalOffset = workArea.Right - border.Width - 10,
                VerticalOffset = workArea.Top + 10 + OpenToasts.Sum(p => ((FrameworkElement)p.Child).ActualHeight + 6),
                AllowsTransparency = true,
                StaysOpen = true
            };
            OpenToasts.Add(popup);
            popup.IsOpen = true;

            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(growlInfo.WaitTime) };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                popup.IsOpen = false;
                OpenToasts.Remove(popup);
            };
            timer.Start();
        }
    }
}
