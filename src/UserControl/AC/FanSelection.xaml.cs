/*
 * Code-behind for a fan selection view. It fits the curve and outline images to their containers,
 * writes the curve sizes to the shared ACFanSelection view model and broadcasts a message when
 * they change. It slides the right-hand panel out and back in with a translate animation, then
 * rearranges the grid columns. It also opens the outline in an image viewer or in a CAD window
 * created by type name. The saved column width is shared between the two slide handlers. Only one
 * shift button is visible at a time, so a collapse always runs before an expand.
 */
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using HandyControl.Tools;
using HandyControl.Tools.Extension;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DalnoRio.Model;
using DalnoRio.Model.AC;
using DalnoRio.Tools;
using DalnoRio.ViewModel;

namespace DalnoRio.UserControl.AC
{
    /// FanSelection.xaml 的交互逻辑
    public partial class FanSelection : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Right column width saved when the panel collapses and restored when it expands; it holds
        /// the default GridLength until the first collapse.
        /// </summary>
        System.Windows.GridLength _columnDefinitionWidth;
        public FanSelection()
        {
            InitializeComponent();

            // Starts in the expanded state, so the collapse handler runs before the expand handler
            // and fills _columnDefinitionWidth first.
            ButtonShiftIn.Show();
            ButtonShiftOut.Collapse();
        }

        private void PQCanvas_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            int width = (int)PQCanvas.ActualWidth;
            int height = (int)PQCanvas.ActualHeight;
            // ActualWidth is 0 before layout, so this guard avoids publishing a zero size; the
            // cast truncates, e.g. 300.7 becomes 300.
            if (width > 0 && height > 0)
            {
                PQDisplayImage.Width = width;
                PQDisplayImage.Height = height;
                ViewModelLocator.Instance.ACFanSelection.PQWidth = width;
                ViewModelLocator.Instance.ACFanSelection.PQHeight = height;
                // Unlike the chart handler, this sends the message on every size change, even when
                // the size is unchanged.
                Messenger.Default.Send(true, MessageToken.AcPQImageSizeChanged);
            }
        }

        private void PQCanvas_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void ButtonShiftIn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ButtonShiftIn.Collapse();
            RightMainContent.Collapse();

            // The slide distance is Width.Value, e.g. a 300 pixel column moves the panel 300 to
            // the right.
            var targetValue = ColumnDefinitionRight.Width.Value;
            _columnDefinitionWidth = ColumnDefinitionRight.Width;
            var animation = AnimationHelper.CreateAnimation(targetValue, 100);
            // With FillBehavior.Stop the animated value is released at the end, so the completion
            // handler pins the final offset with SetCurrentValue.
            animation.FillBehavior = FillBehavior.Stop;
            // The handler is declared as null first so the lambda can unsubscribe itself and runs
            // only once.
            EventHandler completed = null;
            completed = (d, args) =>
            {
                animation.Completed -= completed;
                RightMainContent.RenderTransform.SetCurrentValue(System.Windows.Media.TranslateTransform.XProperty, targetValue);
                RightMainContent.BorderThickness = new Thickness(0);
                Grid.SetColumn(MainContent, 0);
                Grid.SetColumnSpan(MainContent, 3);
                // A default GridLength is Auto with value 0, so with its content collapsed the
                // column takes no space and the main content fills all three columns.
                ColumnDefinitionRight.Width = new GridLength();
                ButtonShiftOut.Show();
            };
            animation.Completed += completed;
            RightMainContent.RenderTransform.BeginAnimation(System.Windows.Media.TranslateTransform.XProperty, animation);

            // The margin changes at once, before the animation finishes.
            MainContent.Margin = new Thickness(30, 10, 25, 10);
        }

        private void ButtonShiftOut_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ButtonShiftOut.Collapse();

            RightMainContent.Visibility = Visibility.Visible;

            // After a collapse the width was reset to a value of 0, so the target is 0 and the
            // panel slides from its +300 offset back into place.
            var targetValue = -ColumnDefinitionRight.Width.Value;
            var animation = AnimationHelper.CreateAnimation(targetValue, 100);
            animation.FillBehavior = FillBehavior.Stop;
            EventHandler completed = null;
            completed = (d, args) =>
            {
                animation.Completed -= completed;
                RightMainContent.RenderTransform.SetCurrentValue(System.Windows.Media.TranslateTransform.XProperty, targetValue);
                RightMainContent.BorderThickness = new Thickness(1);
                Grid.SetColumn(MainContent, 0);
                Grid.SetColumnSpan(MainContent, 1);
                // The minimum of 240 is set before the saved width is restored.
                ColumnDefinitionRight.MinWidth = 240;
                ColumnDefinitionRight.Width = _columnDefinitionWidth;
                ButtonShiftIn.Show();
            };
            animation.Completed += completed;
            RightMainContent.RenderTransform.BeginAnimation(System.Windows.Media.TranslateTransform.XProperty, animation);
            MainContent.Margin = new Thickness(30, 10, 0, 10);
        }
        private void OutlineImg_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // The size is read from OutlineGrid, the container, not from the image that raised the
            // event.
            int width = (int)OutlineGrid.ActualWidth;
            int height = (int)OutlineGrid.ActualHeight;
            if (width > 0 && height > 0)
            {
                OutlineImg.Width = width;
                OutlineImg.Height = height;
                OutlineImg.UpdateRenderTransform();
            }
        }

        private void OutlineImgDisplayImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The Uri constructor throws if OutlineImage is null or not an absolute URI.
            var window = new ImageBrowser(new System.Uri(ViewModelLocator.Instance.ACFanSelection.OutlineImage))
            {

            };
            window.Show();
        }

        private void viewDxfFile_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModelLocator.Instance.ACFanSelection.OpenDxfFile();
        }

        private void OutlineImg_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var outlineMaxControlPath = "UserControl.AC.CadShowMax";
            // The window type is created from its name; if the result is not a Window, the cast
            // gives null and nothing opens.
            var window = AssemblyHelper.CreateInternalInstance(outlineMaxControlPath) as System.Windows.Window;
            if (window is not null)
            {
                // The mask and page messages are sent before ShowDialog, which blocks until the
                // window closes.
                Messenger.Default.Send<bool>(true, MessageToken.IsShowMainMask);
                Messenger.Default.Send<string>(outlineMaxControlPath, MessageToken.SettingEcCurrPage);

                // The window is 80% of the main window, e.g. 1200×800 gives 960×640.
                window.Width = Application.Current.MainWindow.Width * 0.8;
                window.Height = Application.Current.MainWindow.Height * 0.8;
                window.Owner = Application.Current.MainWindow;
                window.ShowDialog();
            }
        }

        private void PQChartCanvas_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            int width = (int)PQChartCanvas.ActualWidth;
            int height = (int)PQChartCanvas.ActualHeight;
            if (width > 0 && height > 0)
            {
                PQChartDisplayImage.Width = width;
                PQChartDisplayImage.Height = height;
                // The view model is written and the message sent only when the size differs, so a
                // layout pass at the same size sends nothing.
                if (ViewModelLocator.Instance.ACFanSelection.PQChartWidth != width || ViewModelLocator.Instance.ACFanSelection.PQChartHeight != height)
                {
                    ViewModelLocator.Instance.ACFanSelection.PQChartWidth = width;
                    ViewModelLocator.Instance.ACFanSelection.PQChartHeight = height;

                    Messenger.Default.Send(true, MessageToken.AcFanSelectionPQChartImageSizeChanged);
                }
            }
        }

        private void PQChartCanvas_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
