/*
 * Code-behind for a detail view that keeps two image areas sized to their containers and lets the
 * user slide a right-hand panel out of and back into the layout. The two SizeChanged handlers copy
 * each container's integer size into the fan-detail view model and send a message only when that
 * size changes. Shift-in saves the right column's width in a field and hides the panel, and
 * shift-out puts that width back.
 */
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using HandyControl.Data;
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
    /// <summary>
    /// FanDetail.xaml 的交互逻辑
    /// </summary>
    public partial class FanDetail : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Holds the right column width taken by shift-in just before the column is reset, for
        /// shift-out to write back; it is only meaningful after a shift-in.
        /// </summary>
        GridLength _columnDefinitionWidth; // global used to restore right panel whne shift in

        public FanDetail()
        {
            InitializeComponent();
        }


        private void PQCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {         
            // Sizes are truncated to int, so 640.7 becomes 640; a side of zero, as before layout
            // or while collapsed, skips the update entirely.
            var width = (int)PQCanvas.ActualWidth;
            var height = (int)PQCanvas.ActualHeight;
            if (width > 0 && height > 0)
            {
                PQDisplayImage.Width = width;
                PQDisplayImage.Height = height;
                // Only a change in the truncated size updates the view model and sends the
                // message, so a resize from 640.3 to 640.9 wide sends nothing.
                if (ViewModelLocator.Instance.ACFanDetail.PQWidth != width || ViewModelLocator.Instance.ACFanDetail.PQHeight != height)
                {
                    ViewModelLocator.Instance.ACFanDetail.PQWidth = width;
                    ViewModelLocator.Instance.ACFanDetail.PQHeight = height;
                    Messenger.Default.Send(true, MessageToken.AcDetailPQImageSizeChanged);
                }
            }
        }

        private void PQCanvas_Loaded(object sender, RoutedEventArgs e)
        {

        }


        private void ButtonShiftIn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ButtonShiftIn.Collapse();
            RightMainContent.Collapse();

            var targetValue = ColumnDefinitionRight.Width.Value;
            _columnDefinitionWidth = ColumnDefinitionRight.Width;  // assign to global
            DoubleAnimation animation = AnimationHelper.CreateAnimation(targetValue, 100);
            // With FillBehavior.Stop the animated value is released when the animation ends, which
            // is why the completion handler pins the final X with SetCurrentValue.
            animation.FillBehavior = FillBehavior.Stop;
            EventHandler onCompleted = null;
            onCompleted = (d, args) =>
            {
                // The handler detaches itself so it runs once, and the animation no longer holds
                // this closure.
                animation.Completed -= onCompleted;
                RightMainContent.RenderTransform.SetCurrentValue(TranslateTransform.XProperty, targetValue);
                RightMainContent.BorderThickness = new Thickness(0);
                Grid.SetColumn(MainContent, 0);
                Grid.SetColumnSpan(MainContent, 3);
                ColumnDefinitionRight.Width = new GridLength();

                ButtonShiftOut.Show();
            };
            animation.Completed += onCompleted;

            RightMainContent.RenderTransform.BeginAnimation(TranslateTransform.XProperty, animation);
            // The margin changes at once rather than after the animation; the right margin of 25
            // applies while the panel is hidden.
            MainContent.Margin = new Thickness(30, 10, 25, 10);
        }

        private void ButtonShiftOut_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ButtonShiftOut.Collapse();
            RightMainContent.Visibility = Visibility.Visible;
            var targetValue = -ColumnDefinitionRight.Width.Value;
            DoubleAnimation animation = AnimationHelper.CreateAnimation(targetValue, 100);
            animation.FillBehavior = FillBehavior.Stop;
            EventHandler onCompleted = null;
            onCompleted = (d, args) =>
            {
                animation.Completed -= onCompleted;
                RightMainContent.RenderTransform.SetCurrentValue(TranslateTransform.XProperty, targetValue);
                RightMainContent.BorderThickness = new Thickness(1);
                Grid.SetColumn(MainContent, 0);
                Grid.SetColumnSpan(MainContent, 1);
                ColumnDefinitionRight.MinWidth = 240; // recover the min width
                ColumnDefinitionRight.Width = _columnDefinitionWidth;
                ButtonShiftIn.Show();
            };
            animation.Completed += onCompleted;

            RightMainContent.RenderTransform.BeginAnimation(TranslateTransform.XProperty, animation);
            MainContent.Margin = new Thickness(30, 10, 0, 10);
        }

        private void EditSvt()
        {
            FindName("svgImage");
        }

        private void OutlineImg_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        private void OutlineImgDisplayImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // OutlineImage is parsed as a Uri, so a string the Uri constructor rejects throws here
            // before the browser opens.
            new ImageBrowser(new Uri(ViewModelLocator.Instance.ACFanDetail.OutlineImage)).Show();
        }

        private void OutlineGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Same truncate, skip-zero and change-only rules as the canvas handler, applied to the
            // outline image with its own message token.
            var width = (int)OutlineGrid.ActualWidth;
            var height = (int)OutlineGrid.ActualHeight;
            if (width > 0 && height > 0)
            {
                OutlineImg.Width = width;
                OutlineImg.Height = height;
                if (ViewModelLocator.Instance.ACFanDetail.OutlineWidth != width || ViewModelLocator.Instance.ACFanDetail.OutlineHeight != height)
                {
                    ViewModelLocator.Instance.ACFanDetail.OutlineWidth = width;
                    ViewModelLocator.Instance.ACFanDetail.OutlineHeight = height;
                    Messenger.Default.Send(true, MessageToken.AcDetailOutlineImageSizeChanged);
                }
            }
        }

        private void viewDxfFile_Click(object sender, RoutedEventArgs e)
        {
            ViewModelLocator.Instance.ACFanSelection.OpenDxfFile();
        }

        private void OutlineImg_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            string outlineMaxControlPath = "UserControl.AC.CadShowMax";
            // The window is created from its type path at run time; if the result is not a Window,
            // nothing happens and no messages are sent.
            if (AssemblyHelper.CreateInternalInstance(outlineMaxControlPath) is System.Windows.Window window)
            {
                Messenger.Default.Send(true, MessageToken.IsShowMainMask);
                Messenger.Default.Send(outlineMaxControlPath, MessageToken.SettingEcCurrPage);
                // The dialog is 80% of the main window, so 1600x900 gives 1280x720, and with the
                // main window as owner, ShowDialog blocks until it closes.
                window.Width = Application.Current.MainWindow.Width * 0.8;
                window.Height = Application.Current.MainWindow.Height * 0.8;
                window.Owner = Application.Current.MainWindow;
                window.ShowDialog();
            }
        }
    }
}
