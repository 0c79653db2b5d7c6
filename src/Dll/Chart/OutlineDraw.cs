/*
 * Renders a scaled plan of a fan layout into a WPF WriteableBitmap using GDI+. Update must be
 * called first to supply the target bitmap and its pixel size. Draw then wraps the bitmap's back
 * buffer as a GDI+ image, fits the space outline into it with FixWidthHeight, and labels the
 * outline with drawMark. It draws a circle and a dashed panel square for each fan in a grid, marks
 * the center distances between the first fans, and publishes the changed pixels. When IsWall is
 * false, Draw overwrites the layout fields with a single fan whose panel fills the whole space.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Media.Imaging;

namespace DalnoRio.Dll.Chart;

/// <summary>
/// This class draws the outline based on the provided configuration.
/// outline中, 实木墙面的示意图都按横板画
/// </summary>
public class OutlineDraw: IDraw
{
    /// <summary>
    /// Draw disposes this font and recreates it at a DPI-adjusted size on every call.
    /// </summary>
    private Font MARK_TEXT_FONT = new (
        "San Francisco",  
        12
    );
    private Pen IMPELLER_PEN = new (Color.DarkGray, 1);
    private Pen PANEL_PEN = new(Color.Black, 1)
    {
        DashStyle = DashStyle.Dash
    };
    private Pen BKLINE_PEN = new (Color.Black, 1);

    // 直径（m)
    public double ImpellerDiameter;
    // 风机数量
    public int FanCount;
    // 横向风机数量
    public int HorizontalCount;
    // 纵向风机数量
    public int VerticalCount;
    // 板宽（m)
    public double PanelWidth;
    // 横向中心间距（m)
    public double HorizontalCenterDistance;
    // 纵向中心间距（m)
    public double VerticalCenterDistance;
    // 横向空间大小（m)
    public double SpaceHorizontal;
    // 纵向空间大小（m)
    public double SpaceVertical;
    // 是否是墙面
    public bool IsWall { get; set; }
    
    /// <summary>
    /// Stays null until Update runs, and Draw does nothing while it is null.
    /// </summary>
    private WriteableBitmap? bitmap;
    // 图片宽 px
    public int Width;
    // 图片高 px
    public int Height;

    public void Update(
        int width, 
        int height,
        WriteableBitmap bitmap)
    {
        this.bitmap = bitmap;
        Width = width;
        Height = height;
    }

    /// <summary>
    /// Returns the largest size with the SpaceHorizontal:SpaceVertical aspect that fits inside the
    /// image after a 50 px margin on each side. For example, with an 800×600 image and spaces 4 and
    /// 2, the rate is 2 and the available area is 700×500. Since 700/2 = 350 is not greater than
    /// 500, the result is (700, 350).
    /// </summary>
    public (int, int) FixWidthHeight()
    {
        const int gap = 50;
        var rateWH =  SpaceHorizontal / SpaceVertical;
        var mayBeWidth = Width - gap * 2;
        var mayBeHeight = Height - gap * 2;

        // If fitting to the full width would make the outline too tall, height becomes the
        // limiting side instead.
        if (mayBeWidth / rateWH > mayBeHeight)
        {
            return ((int)(mayBeHeight * rateWH), mayBeHeight);
        }
        else
        {
            return (mayBeWidth, (int)(mayBeWidth / rateWH));
        }
    }



    /// <summary>
    /// Draws a double-headed dimension arrow between two points, shifted by diffX/diffY, with gray
    /// extension lines back to the original points. A horizontal line (y1 == y2) gets its label
    /// above or below it. Any other line gets a vertical label to the right of x1, or to the left
    /// of the shifted x.
    /// </summary>
    public void drawMark(Graphics graphics, int x1, int y1, int x2, int y2, string mark,
        int diffY = 0 , int diffX = 0, bool isRight = true, bool isTop = true)
    {
        using var bigArrow = new AdjustableArrowCap(4, 4, true);
        using var bigArrowPen = new Pen(Color.Black, 2);
        using var vertical = new StringFormat(StringFormatFlags.DirectionVertical);
        bigArrowPen.CustomEndCap = bigArrow;
        bigArrowPen.CustomStartCap = bigArrow;

        graphics.DrawLine(bigArrowPen, x1 + diffX, y1 + diffY, x2 + diffX, y2 + diffY);
        if (diffY != 0 || diffX != 0)
        {
            graphics.DrawLine(Pens.Gray, x1, y1, x1 + diffX, y1 + diffY);
            graphics.DrawLine(Pens.Gray, x2, y2, x2 + diffX, y2 + diffY);
        }

        var size = graphics.MeasureString(mark, MARK_TEXT_FONT);
        if (y1 == y2)
        {
            if (isTop)
            {
                graphics.DrawString(mark, MARK_TEXT_FONT, Brushes.Black,
                    new PointF((float)x1 + Math.Abs(x2 - x1) / 2 - size.Width / 2, 
                        y1 + diffY - size.Height - 4));
            }
            else
            {
                graphics.DrawString(mark, MARK_TEXT_FONT, Brushes.Black,
                    new PointF((float)x1 + Math.Abs(x2 - x1) / 2 - size.Width / 2, 
                        y1 + diffY + 4));
            }
            
        }
        else
        {
            if (isRight)
            {
                // The text is rotated, so the measured string width runs along the line and is
                // used to center the label vertically.
                graphics.DrawString(mark, MARK_TEXT_FONT, Brushes.Black, 
                    (float)x1 + 4,
                    (float)Math.Min(y1, y2) + Math.Abs(y2 - y1) / 2 - size.Width / 2,
                    vertical);
            }
            else
            {
                graphics.DrawString(mark, MARK_TEXT_FONT, Brushes.Black, 
                    (float)x1 - size.Height - 4 + diffX,
                    (float)Math.Min(y1, y2) + Math.Abs(y2 - y1) / 2 - size.Width / 2,
                    vertical);
            }
        }

        
    }

    public void Draw()
    {
        if (bitmap == null)
        {
            return;
        }

        // The back buffer may only be written between Lock and the Unlock at the end of Draw.
        bitmap.Lock(); // Lock bitmap to prevent race conditions.

        // The GDI+ image writes straight into the WPF back buffer. The WriteableBitmap must
        // therefore be 24 bits per pixel and at least Width×Height.
        Bitmap gdiBitmap = new Bitmap(
            Width,
            Height,
            bitmap.BackBufferStride,
            System.Drawing.Imaging.PixelFormat.Format24bppRgb,
            bitmap.BackBuffer);

        var graphics = Graphics.FromImage(gdiBitmap);
        graphics.Clear(Color.White);
        // Shrinks the font as DPI rises. At 96 DPI this gives (int)(12/(96/98)) = 12, and at 144
        // DPI it gives 8.
        var emSize = (int)(12.0 / (graphics.DpiX * 1.0 / 98));
        MARK_TEXT_FONT.Dispose();
        MARK_TEXT_FONT = new Font("San Francisco", emSize);

        // A non-wall layout is drawn as one fan whose panel is exactly the space size.
        if (!IsWall)
        {
            HorizontalCenterDistance = PanelWidth;
            VerticalCenterDistance = PanelWidth;
            SpaceHorizontal = PanelWidth;
            SpaceVertical = PanelWidth;
            HorizontalCount = 1;
            VerticalCount = 1;
            FanCount = 1;
        }
        // These are the grid's total extent in meters, used to center the grid inside the space.
        var totalHorizontal = HorizontalCenterDistance * HorizontalCount;
        var totalVertical = VerticalCenterDistance * VerticalCount;
        var (fixWidth, fixHeight) = FixWidthHeight();
        var startY = (Height - fixHeight) / 2;
        var startX = (Width - fixWidth) / 2;
        
        var outRect = new Rectangle(startX, startY, fixWidth, fixHeight);
        
        graphics.DrawRectangle(
            BKLINE_PEN,
            new Rectangle(startX, startY, fixWidth, fixHeight)
        );
        
        // Dimension marks for the space size sit 8 px below and 8 px to the right of the outline.
        this.drawMark(graphics, outRect.Left, outRect.Bottom + 8, outRect.Right, outRect.Bottom + 8, $"{SpaceHorizontal}", isTop: false);
        this.drawMark(graphics, outRect.Right + 8, outRect.Top, outRect.Right + 8, outRect.Bottom, $"{SpaceVertical}");
        

        // (int)瞬间转换为px
        var ratioHorizontal = SpaceHorizontal / fixWidth;
        // Both ratios are meters per pixel. Because FixWidthHeight keeps the aspect ratio, they
        // are equal, which lets the circle radius use the horizontal ratio alone.
        var ratioVertical = SpaceVertical / fixHeight;

        // The leftover space is split equally on both sides. For example, a 4 m space holding two
        // 1.5 m cells leaves 0.5 m, which is 0.25 m per side and about 43 px at a 700 px width.
        var gapXPX = (int)((SpaceHorizontal - totalHorizontal) / 2 / ratioHorizontal);
        var gapYPX = (int)((SpaceVertical - totalVertical) / 2 / ratioVertical);
        
        var widthPX = HorizontalCenterDistance / ratioHorizontal;
        var heightPX = VerticalCenterDistance / ratioVertical;

        var widthPanelPX = PanelWidth / ratioHorizontal;
        var impellerSize = (int)(ImpellerDiameter / 2 / ratioHorizontal);

        // Columns i and rows j are filled column by column. For example, a 2×2 grid with FanCount
        // 3 leaves column 1, row 1 empty.
        for (int i = 0; i < HorizontalCount; i++)
        {
            for (int j = 0; j < VerticalCount; j++)
            {
                // 如果没超过风机数量
                if (i * VerticalCount + j < FanCount)
                {
                     // This is the center of the fan's grid cell in pixels.
                     var cpX = (int)(startX + gapXPX + widthPX * i + widthPX / 2);
                    var cpY = (int)(startY + gapYPX + heightPX * j + heightPX / 2);
                    
                    graphics.DrawEllipse(
                        IMPELLER_PEN,
                        new Rectangle(
                            cpX - impellerSize,
                            cpY - impellerSize,
                            impellerSize * 2,
                            impellerSize * 2
                        )
                    );

                    var innerRect = new Rectangle(
                        (int)(cpX - widthPanelPX / 2), 
                        (int)(cpY - widthPanelPX / 2), 
                        (int)widthPanelPX, 
                        (int)widthPanelPX);
                    
                    graphics.DrawRectangle(
                        PANEL_PEN,
                        innerRect
                    );

                    // Marks the horizontal distance between the first two fans of the top row.
                    // Since both have the same y, diffY lifts the arrow to 8 px above the outline.
                    if (i == 1 && j == 0)
                    {
                        var t1X = (int)(startX + gapXPX + widthPX * 0 + widthPX / 2);
                        var t1Y = (int)(startY + gapYPX + heightPX * 0 + heightPX / 2);
                        this.drawMark(
                            graphics, t1X, t1Y, cpX, cpY, $"{HorizontalCenterDistance}",
                            startY - cpY - 8, isRight: true);
                    }

                    // Marks the vertical distance between the first two fans of the left column.
                    // diffX moves the arrow to 4 px left of the outline, and the label goes on its
                    // left.
                    if (i == 0 && j == 1)
                    {
                        var t2X = (int)(startX + gapXPX + widthPX * 0 + widthPX / 2);
                        var t2Y = (int)(startY + gapYPX + heightPX * 0 + heightPX / 2);
                        this.drawMark(
                            graphics, t2X, t2Y, cpX, cpY, $"{VerticalCenterDistance}",
                            diffX: startX - t2X - 4, isRight: false);
                    }
                }

               
            }
            
        }
        

        // Drawing is flushed and the GDI+ objects released before the area is marked dirty, so WPF
        // shows the finished pixels.
        graphics.Flush();
        graphics.Dispose();
        gdiBitmap.Dispose();
        
        this.bitmap.AddDirtyRect(new System.Windows.Int32Rect(0, 0, Width, Height));

        this.bitmap.Unlock();
    }
}
