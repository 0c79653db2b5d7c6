// Stand-in for LiveCharts.Wpf's ColumnSeries (not served): one named series of values drawn as bars.
namespace LiveCharts.Wpf
{
    public class ColumnSeries
    {
        public string Title { get; set; }

        public IChartValues Values { get; set; }
    }
}
