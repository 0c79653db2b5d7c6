// Stand-in for LiveCharts.Wpf's CartesianChart (not served): draws its column series plainly as bars, without animation or tooltips.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace LiveCharts.Wpf
{
    public class CartesianChart : Control
    {
        /// <summary>
        /// Series colours come only from this fixed list, picked by series index, whereas
        /// LiveCharts' ColumnSeries can set its own Fill, which this stub has no way to take.
        /// </summary>
        private static readonly Brush[] Palette =
        {
            Brushes.SteelBlue, Brushes.IndianRed, Brushes.SeaGreen, Brushes.DarkOrange, Brushes.MediumPurple, Brushes.SlateGray
        };

        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register(
            nameof(Series), typeof(SeriesCollection), typeof(CartesianChart), new PropertyMetadata(null, OnSeriesChanged));

        private AxesCollection axisX;
        private AxesCollection axisY;

        public CartesianChart()
        {
            AxisX = new AxesCollection();
            AxisY = new AxesCollection();
        }

        public SeriesCollection Series
        {
            get => (SeriesCollection)GetValue(SeriesProperty);
            set => SetValue(SeriesProperty, value);
        }

        /// <summary>
        /// AxisX and AxisY are plain properties here, not dependency properties as in LiveCharts,
        /// so a XAML binding cannot target them.
        /// </summary>
        public AxesCollection AxisX
        {
            get => axisX;
            set => axisX = Watch(axisX, value);
        }

        public AxesCollection AxisY
        {
            get => axisY;
            set => axisY = Watch(axisY, value);
        }

        private AxesCollection Watch(AxesCollection oldAxes, AxesCollection newAxes)
        {
            if (oldAxes != null)
            {
                oldAxes.CollectionChanged -= OnAxesChanged;
            }
            if (newAxes != null)
            {
                newAxes.CollectionChanged += OnAxesChanged;
                foreach (Axis axis in newAxes)
                {
                    Attach(axis);
                }
            }
            InvalidateVisual();
            return newAxes;
        }

        private void OnAxesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (Axis axis in e.NewItems?.Cast<Axis>() ?? Enumerable.Empty<Axis>())
            {
                Attach(axis);
            }
            InvalidateVisual();
        }

        /// <summary>
        /// Axes are not in the visual tree, so they take the chart's DataContext for their bindings.
        /// </summary>
        private void Attach(Axis axis)
        {
            axis.Chart = this;
            axis.SetBinding(DataContextProperty, new Binding(nameof(DataContext)) { Source = this });
        }

        private static void OnSeriesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chart = (CartesianChart)d;
            if (e.OldValue is SeriesCollection oldSeries)
            {
                oldSeries.CollectionChanged -= chart.OnDataChanged;
            }
            if (e.NewValue is SeriesCollection newSeries)
            {
                newSeries.CollectionChanged += chart.OnDataChanged;
            }
            chart.InvalidateVisual();
        }

        private void OnDataChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            double width = ActualWidth;
            double height = ActualHeight;
            if (Background != null)
            {
                dc.DrawRectangle(Background, null, new Rect(0, 0, width, height));
            }

            var series = (Series ?? new SeriesCollection()).Where(s => s.Values != null).ToList();
            foreach (ColumnSeries s in series)
            {
                s.Values.CollectionChanged -= OnDataChanged;
                s.Values.CollectionChanged += OnDataChanged;
            }

            // Only the first axis of each collection is read, whereas LiveCharts draws every axis
            // in AxisX and AxisY.
            Axis xAxis = AxisX?.FirstOrDefault();
            Axis yAxis = AxisY?.FirstOrDefault();
            double[][] values = series.Select(s => s.Values.Cast<object>().Select(v => Convert.ToDouble(v, CultureInfo.InvariantCulture)).ToArray()).ToArray();
            int count = Math.Max(values.Select(v => v.Length).DefaultIfEmpty(0).Max(), xAxis?.Labels?.Count ?? 0);
            double max = Math.Max(0, values.SelectMany(v => v).DefaultIfEmpty(0).Max());
            double min = Math.Min(0, values.SelectMany(v => v).DefaultIfEmpty(0).Min());
            if (max == min)
            {
                max = min + 1;
            }

            double left = 45 + (string.IsNullOrEmpty(yAxis?.Title) ? 0 : 18);
            double bottom = 22 + (string.IsNullOrEmpty(xAxis?.Title) ? 0 : 18);
            var plot = new Rect(left, 10, Math.Max(0, width - left - 10), Math.Max(0, height - bottom - 10));
            var axisPen = new Pen(Brushes.Gray, 1);
            var gridPen = new Pen(Brushes.LightGray, 0.5);
            Func<double, double> toY = v => plot.Bottom - (v - min) / (max - min) * plot.Height;

            // Five value steps on the Y axis with their labels.
            for (int i = 0; i <= 5; i++)
            {
                // The step is always a fifth of the range, unrounded, whereas LiveCharts works out
                // its separator step itself unless Separator.Step is set.
                double v = min + (max - min) * i / 5;
                double y = toY(v);
                dc.DrawLine(gridPen, new Point(plot.Left, y), new Point(plot.Right, y));
                FormattedText label = Text(v.ToString("0.##", CultureInfo.CurrentCulture));
                dc.DrawText(label, new Point(plot.Left - label.Width - 4, y - label.Height / 2));
            }
            dc.DrawLine(axisPen, plot.BottomLeft, plot.TopLeft);
            dc.DrawLine(axisPen, new Point(plot.Left, toY(0)), new Point(plot.Right, toY(0)));

            if (count > 0)
            {
                double slot = plot.Width / count;
                // The bars share 80% of their slot with no cap on width, whereas LiveCharts'
                // ColumnSeries caps a column at MaxColumnWidth, which defaults to 35.
                double barWidth = slot * 0.8 / Math.Max(1, values.Length);
                for (int i = 0; i < count; i++)
                {
                    for (int s = 0; s < values.Length; s++)
                    {
                        if (i >= values[s].Length)
                        {
                            continue;
                        }
                        double x = plot.Left + slot * i + slot * 0.1 + barWidth * s;
                        double y0 = toY(0);
                        double y1 = toY(values[s][i]);
                        dc.DrawRectangle(Palette[s % Palette.Length], null, new Rect(x, Math.Min(y0, y1), barWidth, Math.Abs(y1 - y0)));
                    }
                    string name = xAxis?.Labels != null && i < xAxis.Labels.Count ? xAxis.Labels[i] : i.ToString(CultureInfo.CurrentCulture);
                    FormattedText label = Text(name);
                    dc.DrawText(label, new Point(plot.Left + slot * i + (slot - label.Width) / 2, plot.Bottom + 4));
                }
            }

            if (!string.IsNullOrEmpty(xAxis?.Title))
            {
                FormattedText title = Text(xAxis.Title);
                dc.DrawText(title, new Point(plot.Left + (plot.Width - title.Width) / 2, plot.Bottom + 22));
            }
            if (!string.IsNullOrEmpty(yAxis?.Title))
            {
                FormattedText title = Text(yAxis.Title);
                dc.PushTransform(new RotateTransform(-90, 0, plot.Top + (plot.Height + title.Width) / 2));
                dc.DrawText(title, new Point(0, plot.Top + (plot.Height + title.Width) / 2));
                dc.Pop();
            }
        }

        private FormattedText Text(string text)
        {
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), FontSize, Foreground ?? Brushes.Black,
                VisualTreeHelper.GetDpi(this).PixelsPerDip);
        }
    }
}
