/*
 * Code-behind for a fan detail view. It keeps the PQ and IQ images sized to their canvases, pushes
 * those pixel sizes to the shared ECFanDetail view model and announces each change through the
 * messenger so the images can be redrawn. It also slides the right-hand panel out and back with a
 * 100 ms translate animation, and collapses or expands grid rows 1 and 3. Pointer positions over
 * the PQ image are mapped to chart values through the view model's ECCurveContext. Those values
 * drive a hover label, set the operating point on a left click and reset it on a right click.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Data;
using HandyControl.Tools;
using HandyControl.Tools.Extension;
using LiveCharts;
using DalnoRio.ViewModel;

namespace DalnoRio.UserControl.EC;

public partial class FanDetail
{

    /// <summary>
    /// Holds the right column's width from just before it is collapsed, so that expanding can
    /// restore it.
    /// </summary>
    private GridLength _columnDefinitionWidth;

    public FanDetail()
    {
        InitializeComponent();
    }

    /// <summary>
    /// PQ区域发生改变时发送消息PQ图发生大小改变
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PQCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // The casts truncate the sizes, so 300.7 becomes 300. A zero size, as in a collapsed
        // layout pass, is skipped and sends no redraw message.
        var width = (int)PQCanvas.ActualWidth;
        var height = (int)PQCanvas.ActualHeight;
        if (width > 0 && height > 0)
        {
            PQDisplayImage.Width = width;
            PQDisplayImage.Height = height;
            ViewModelLocator.Instance.ECFanDetail.PQWidth = width;
            ViewModelLocator.Instance.ECFanDetail.PQHeight = height;
            Messenger.Default.Send(true, MessageToken.EcDetailPQImageSizeChanged);
        }
    }

    private void PQCanvas_Loaded(object sender, RoutedEventArgs e)
    {
    }

    /// <summary>
    /// 每次发生大小改变都发送消息，让Image也随着大小改变进行重绘
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void IQCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // This works the same way as the PQ handler, but it updates the IQ sizes and sends the IQ
        // message.
        var width = (int)IQCanvas.ActualWidth;
        var height = (int)IQCanvas.ActualHeight;
        if (width > 0 && height > 0)
        {
            IQDisplayImage.Width = width;
            IQDisplayImage.Height = height;
            ViewModelLocator.Instance.ECFanDetail.IQWidth = width;
            ViewModelLocator.Instance.ECFanDetail.IQHeight = height;
            Messenger.Default.Send(true, MessageToken.EcDetailIQImageSizeChanged);
        }
    }

    private void IQCanvas_Loaded(object sender, RoutedEventArgs e)
    {
    }

    /// <summary>
    /// 收缩
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ButtonShiftIn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Hides the button and the panel, then slides the panel right by the column's current
        // width.
        ButtonShiftIn.Collapse();
        RightMainContent.Collapse();


        //此时平移使用的是UI.Element的属性值
        var targetValue = ColumnDefinitionRight.Width.Value;

        //记录设定好的宽度值
        _columnDefinitionWidth = ColumnDefinitionRight.Width;


        // FillBehavior.Stop drops the animated value when the animation ends. The completion
        // handler then sets it as the current value, which keeps the panel in its end position.
        var animation = AnimationHelper.CreateAnimation(targetValue, 100);
        animation.FillBehavior = FillBehavior.Stop;

        EventHandler onCompleted = null;
        onCompleted = (d, args) =>
        {
            // The handler unsubscribes itself, so it runs once for this animation.
            animation.Completed -= onCompleted;
            RightMainContent.RenderTransform.SetCurrentValue(TranslateTransform.XProperty, targetValue);
            RightMainContent.BorderThickness = new Thickness(0);
            Grid.SetColumn(MainContent, 0);
            // MainContent now spans all three columns and fills the space the right column gave
            // up.
            Grid.SetColumnSpan(MainContent, 3);
            ColumnDefinitionRight.Width = new GridLength();
            ButtonShiftOut.Show();
        };
        animation.Completed += onCompleted;

        RightMainContent.RenderTransform.BeginAnimation(TranslateTransform.XProperty, animation);
        MainContent.Margin = new Thickness(30, 10, 25, 10);
    }

    /// <summary>
    /// 展开
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ButtonShiftOut_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // The panel is made visible before it animates, so that the slide can be seen.
        ButtonShiftOut.Collapse();

        RightMainContent.Visibility = Visibility.Visible;

        //此时平移使用的是UI.Element的属性值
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
            ColumnDefinitionRight.MinWidth = 240;
            // Puts back the width saved at collapse, with MinWidth 240 as the floor.
            ColumnDefinitionRight.Width = _columnDefinitionWidth;
            ButtonShiftIn.Show();
        };
        animation.Completed += onCompleted;

        RightMainContent.RenderTransform.BeginAnimation(TranslateTransform.XProperty, animation);
        MainContent.Margin = new Thickness(30, 10, 0, 10);
    }

    #region 鼠标交互

    /// <summary>
    /// The hover label is created lazily on the first mouse move. It is then reused and only moved
    /// and retexted.
    /// </summary>
    private TextBlock textBlock;

    /// <summary>
    /// 鼠标划出后，文字内容重置
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PQDisplayImage_MouseLeave(object sender, MouseEventArgs e)
    {
        // The label stays on the canvas and only its text is cleared.
        textBlock.Text = "";
    }

    /// <summary>
    /// 获取Px 点击位置
    /// 修改模拟量为点击位置的值
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PQDisplayImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // The click position is taken relative to the image, in the same pixel space that
        // GetValueByPx expects.
        var position = e.GetPosition(PQDisplayImage);
        var (componentX, componentY) = GetValueByPx(position.X, position.Y);
        ViewModelLocator.Instance.ECFanDetail.ChangeOperationPoint(componentX, componentY);
    }

    /// <summary>
    /// 重置运行点
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PQDisplayImage_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Whatever the click position, this resets the operating point through the view model.
        ViewModelLocator.Instance.ECFanDetail.ResetOperationPoint();
    }

    /// <summary>
    /// 在鼠标移动的过程中，更新Q点和ps点的值
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PQDisplayImage_MouseMove(object sender, MouseEventArgs e)
    {
        // Any exception raised while tracking the pointer is swallowed, so the hover label is
        // simply not updated for that move.
        try
        {
            //获取鼠标指针的位置
            var position = e.GetPosition(PQDisplayImage);
            //通过像素值求出该点的值
            var (componentX, componentY) = GetValueByPx(position.X, position.Y);

            //如果不存在则创建，如果存在则不创建
            if (textBlock == null)
            {
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(Colors.Red);
                // Places the label 120 px left of and 20 px above the pointer.
                Canvas.SetLeft(textBlock, position.X - 120);
                Canvas.SetTop(textBlock, position.Y - 20);
                textBlock.Text = $"[Q:{Math.Round(componentX, 2)},PS:{Math.Round(componentY, 2)}]";
                PQCanvas.Children.Add(textBlock);
            }
            else
            {
                // A negative Q or PS value blanks the label instead of showing it.
                if (componentX < 0 || componentY < 0)
                {
                    textBlock.Text = "";
                    return;
                }

                Canvas.SetLeft(textBlock, position.X - 120);
                Canvas.SetTop(textBlock, position.Y - 20);
                textBlock.Text = $"[Q:{Math.Round(componentX, 2)},PS:{Math.Round(componentY, 2)}]";
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// 通过点击位置获取图形中的值
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public (double componentX, double componentY) GetValueByPx(double x, double y)
    {
        // 将坐标转换为坐标系中的值
        // 为了将坐标转换到自动计算后的坐标
        var curveContext = ViewModelLocator.Instance.ECFanDetail.ECCurveContext;

        // Removes the left margin. Both axes then scale linearly across the plot area, which
        // excludes the side margins.
        x -= curveContext.LeftSpace;

        // For example, Width 600, LeftSpace 50, RightSpace 50, Xmin 0 and Xmax 1000 give x=300 →
        // 250/500*1000 = 500.
        double componentX = x / (curveContext.Width - curveContext.LeftSpace - curveContext.RightSpace) *
                            (curveContext.Xmax - curveContext.Xmin) + curveContext.Xmin;
        // Pixel y grows downward, so it is flipped. For example, Height 400, BottomSpace 50,
        // TopSpace 50, Ymin 0 and Ymax 300 give y=150 → (400-150-50)/300*300 = 200.
        double componentY = (curveContext.Height - y - curveContext.BottomSpace) /
                            (curveContext.Height - curveContext.BottomSpace - curveContext.TopSpace) *
                            (curveContext.Ymax - curveContext.Ymin) + curveContext.Ymin;

        return (componentX, componentY);
    }

    #endregion

    /// <summary>
    /// PQ图滑动收缩/隐藏
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ButtonPQShiftIn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // A row at most 1 px high counts as collapsed. Each click toggles the row and swaps the
        // arrow image to match.
        var rowDefinition = GridMainContent.RowDefinitions[1];

        var bitmapImage = new BitmapImage();
        bitmapImage.BeginInit();
        // The image is chosen from the state the row is in before it is toggled.
        bitmapImage.UriSource = new Uri(rowDefinition.ActualHeight <= 1
            ? "pack://application:,,,/Resource/Img/down.png"
            : "pack://application:,,,/Resource/Img/up.png");
        bitmapImage.EndInit();
        ButtonPQShiftIn.Source = bitmapImage;


        // Passing true expands the row to star height, and passing false sets it to 0 px.
        ToggleRowVisibility(1, rowDefinition.ActualHeight <= 1);
    }

    /// <summary>
    /// HzChart滑动收缩/隐藏
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ButtonHzChartShiftIn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // This works the same way as the PQ toggle, but it acts on row 3.
        var rowDefinition = GridMainContent.RowDefinitions[3];

        var bitmapImage = new BitmapImage();
        bitmapImage.BeginInit();
        bitmapImage.UriSource = new Uri(rowDefinition.ActualHeight <= 1
            ? "pack://application:,,,/Resource/Img/down.png"
            : "pack://application:,,,/Resource/Img/up.png");
        bitmapImage.EndInit();
        ButtonHzChartShiftIn.Source = bitmapImage;

        ToggleRowVisibility(3, rowDefinition.ActualHeight <= 1);
    }

    /// <summary>
    /// 通过设置行高为0 or *实现 展开或者收缩的效果
    /// </summary>
    /// <param name="rowIndex"></param>
    /// <param name="isVisible"></param>
    private void ToggleRowVisibility(int rowIndex, bool isVisible)
    {
        // A star height shares the remaining space with the other star rows, and 0 px hides the
        // row while it stays in the grid.
        GridMainContent.RowDefinitions[rowIndex].Height = isVisible
            ? new GridLength(1, GridUnitType.Star)
            : new GridLength(0, GridUnitType.Pixel);
    }
}
