// Stand-in for LiveCharts' SeriesCollection (not served): the series a chart draws.
using System.Collections.ObjectModel;
using LiveCharts.Wpf;

namespace LiveCharts
{
    public class SeriesCollection : ObservableCollection<ColumnSeries>
    {
    }
}
