// Stand-in for LiveCharts.Wpf's Axis and AxesCollection (not served): an axis title and category labels.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace LiveCharts.Wpf
{
    /// <summary>
    /// Only Labels and Title exist here, whereas LiveCharts' Axis also has limits, separators and
    /// label formatters.
    /// </summary>
    public class Axis : FrameworkElement
    {
        public static readonly DependencyProperty LabelsProperty = DependencyProperty.Register(
            nameof(Labels), typeof(IList<string>), typeof(Axis), new PropertyMetadata(null, OnAxisChanged));

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            nameof(Title), typeof(string), typeof(Axis), new PropertyMetadata(null, OnAxisChanged));

        internal CartesianChart Chart { get; set; }

        public IList<string> Labels
        {
            get => (IList<string>)GetValue(LabelsProperty);
            set => SetValue(LabelsProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        private static void OnAxisChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Axis)d).Chart?.InvalidateVisual();
        }
    }

    public class AxesCollection : ObservableCollection<Axis>
    {
    }
}
