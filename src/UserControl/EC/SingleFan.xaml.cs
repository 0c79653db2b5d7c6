/*
 * Code-behind for a view with three parts: a right-hand panel that slides out of view and back,
 * two grid rows that collapse and expand, and two canvases whose sizes are pushed into the shared
 * SingleFan view model. The slide handlers share _columnDefinitionWidth. Slide-in saves the right
 * column's width and slide-out restores it. Their two buttons alternate visibility, so slide-out
 * can only follow a slide-in. Each canvas resize writes its size to the view model, then sends a
 * message on that canvas's own token.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Tools;
using HandyControl.Tools.Extension;
using LiveCharts.Wpf;
using DalnoRio.ViewModel;

namespace DalnoRio.UserControl.EC
{
    /// <summary>
    /// SingleFan.xaml 的交互逻辑
    /// </summary>
    public partial class SingleFan
    {
        /// <summary>
        /// Right column width saved by slide-in and written back by slide-out; it holds the default
        /// GridLength until the first slide-in.
        /// </summary>
        private GridLength _columnDefinitionWidth;
        private GridLength _rowDefinitionHeight;
        public SingleFan()
        {
            InitializeComponent();
            // The view starts with the panel shown, so only the slide-in button is reachable and
            // the width is always saved before slide-out can restore it.
            ButtonShiftIn.Show();
            ButtonShiftOut.Collapse();
        }
        private void ToggleRowVisibility(int rowIndex, bool isVisible)
        {
            // A star height of 1 shares the leftover space with the other star rows. Zero pixels
            // hides the row but keeps its definition, so the row indexes stay stable.
            GridMainContent.RowDefinitions[rowIndex].Height = isVisible ? new GridLength(1, GridUnitType.Star) : new GridLength(0, GridUnitType.Pixel);
        }
        private void ButtonPQShiftIn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // An ActualHeight of 1 or less counts as collapsed, and the same test picks both the
            // icon and the new state. For example, a height of 0 sets down.png and expands the
            // row, while a height of 180 sets up.png and collapses it.
            var pqRow = GridMainContent.RowDefinitions[3];
            var uriSource = new Uri(pqRow.ActualHeight <= 1 ? "pack://application:,,,/Resource/Img/down.png" : "pack://application:,,,/Resource/Img/up.png");
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.UriSource = uriSource;
            bitmap.EndInit();
            ButtonPQShiftIn.Source = bitmap;
            ToggleRowVisibility(3, pqRow.ActualHeight <= 1);
        }

        private void ButtonHzChartShiftIn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same toggle as the PQ row, applied to row 5 and its own button.
            var hzChartRow = GridMainContent.RowDefinitions[5];
            var uriSource = new Uri(hzChartRow.ActualHeight <= 1 ? "pack://application:,,,/Resource/Img/down.png" : "pack://application:,,,/Resource/Img/up.png");
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.UriSource = uriSource;
            bitmap.EndInit();
            ButtonHzChartShiftIn.Source = bitmap;
            ToggleRowVisibility(5, hzChartRow.ActualHeight <= 1);
        }

        private void ButtonShiftIn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ButtonShiftIn.Collapse();
            RightMainContent.Collapse();
            // Width.Value is used directly as the X offset. A 300-pixel column therefore slides
            // the panel 300 to the right; the offset matches the on-screen width only when the
            // column is sized in pixels.
            var targetValue = ColumnDefinitionRight.Width.Value;
            _columnDefinitionWidth = ColumnDefinitionRight.Width;
            var animation = AnimationHelper.CreateAnimation(targetValue, 100);
            // Stop drops the animated value when the animation ends, so the Completed handler pins
            // the final offset with SetCurrentValue to keep the panel where it stopped.
            animation.FillBehavior = FillBehavior.Stop;
            // Assigned null first so the lambda can refer to itself and unsubscribe, which keeps
            // it from running on any later completion of this animation.
            EventHandler onCompleted = null;
            onCompleted = (d, args) =>
            {
                animation.Completed -= onCompleted;
                RightMainContent.RenderTransform.SetCurrentValue(TranslateTransform.XProperty, targetValue);
                RightMainContent.BorderThickness = new Thickness(0);
                Grid.SetColumn(MainContent, 0);
                Grid.SetColumnSpan(MainContent, 3);
                // A default GridLength is Auto-sized, and with its content collapsed the column
                // takes no space while MainContent spans all three columns.
                ColumnDefinitionRight.Width = new GridLength();
                ButtonShiftOut.Show();
            };
            animation.Completed += onCompleted;
            RightMainContent.RenderTransform.BeginAnimation(TranslateTransform.XProperty, animation);
            MainContent.Margin = new Thickness(30, 10, 25, 10);
        }

        private void ButtonShiftOut_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ButtonShiftOut.Collapse();
            RightMainContent.Visibility = Visibility.Visible;
            // Slide-in left the column Auto with a Value of 0, so the target here is 0. In the
            // 300-pixel example, X animates from 300 back to 0.
            var targetValue = -ColumnDefinitionRight.Width.Value;
            var animation = AnimationHelper.CreateAnimation(targetValue, 100);
            animation.FillBehavior = FillBehavior.Stop;
            EventHandler onCompleted = null;
            onCompleted = (d, args) =>
            {
                animation.Completed -= onCompleted;
                RightMainContent.RenderTransform.SetCurrentValue(TranslateTransform.XProperty, targetValue);
                RightMainContent.BorderThickness = new Thickness(1);
                Grid.SetColumn(MainContent, 0);
                Grid.SetColumnSpan(MainContent, 1);
                // Restores the minimum and the width saved by slide-in, because slide-in replaced
                // the width with an Auto length.
                ColumnDefinitionRight.MinWidth = 240;
                ColumnDefinitionRight.Width = _columnDefinitionWidth;
                ButtonShiftIn.Show();
            };
            animation.Completed += onCompleted;
            RightMainContent.RenderTransform.BeginAnimation(TranslateTransform.XProperty, animation);
            //将左侧视图右侧边距调小
            MainContent.Margin = new Thickness(30, 10, 0, 10);
        }

        private void PQCanvas_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void PQCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The casts truncate fractional sizes; for example, 412.7 becomes 412.
            int newWidth = (int)PQCanvas.ActualWidth;
            int newHeight = (int)PQCanvas.ActualHeight;
            // A canvas that is collapsed or not yet measured reports 0, so the view model keeps
            // its last non-zero size.
            if (newWidth > 0 && newHeight > 0) // 确保新的宽度和高度都大于0，这样我们才会刷新图片
            {
                // 更新PQDisplayImage的大小以匹配Canvas
                PQDisplayImage.Width = newWidth;
                PQDisplayImage.Height = newHeight;

                // 获取SingleFan视图模型
                var singleFan = ViewModelLocator.Instance.SingleFan;
                // 更新SingleFan视图模型中的PQ图像宽度和高度
                singleFan.PQWidth = newWidth;
                // The message is sent only after both dimensions are stored, so receivers read a
                // matching width and height.
                singleFan.PQHeight = newHeight;

                // 发送消息，通知其他组件性能曲线图像大小已经改变
                Messenger.Default.Send(true, MessageToken.EcPQImageSizeChanged);
            }
        }

        private void MixCanvas_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void MixCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Mirrors the PQ handler, but uses the Mix image, the Mix size properties and the Mix
            // token.
            int newWidth = (int)MixCanvas.ActualWidth;
            int newHeight = (int)MixCanvas.ActualHeight;
            if (newWidth > 0 && newHeight > 0) // 确保新的宽度和高度都大于0，这样我们才会刷新图片
            {
                // 更新MixDisplayImage的大小以匹配Canvas
                MixDisplayImage.Width = newWidth;
                MixDisplayImage.Height = newHeight;

                // 获取SingleFan视图模型
                var singleFan = ViewModelLocator.Instance.SingleFan;
                // 更新SingleFan视图模型中的混合图像宽度和高度
                singleFan.MixWidth = newWidth;
                singleFan.MixHeight = newHeight;

                // 发送消息，通知其他组件混合图像大小已经改变
                Messenger.Default.Send(true, MessageToken.EcMixImageSizeChanged);
            }
        }
    }
}
