using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using DalnoRio.Dll;
using DalnoRio.Properties.Langs;

namespace DalnoRio.ViewModel.AC
{
    /// <summary>
    /// The AC series filter: the series of the loaded data, each with a Lang.Default entry (the
    /// whole series) before its sub-series. The ticked entries become the request's SeriesNames.
    /// </summary>
    public class AcInputParamViewModel : ViewModelBase
    {
        public AcInputParamViewModel()
        {
            var menu = IxbedorAcDll.LoadMenu();
            if (menu?.Series != null)
            {
                foreach (var series in menu.Series)
                {
                    var subs = new List<SubFanSeries> { new SubFanSeries { Name = Lang.Default, MenuItemModel = new MenuItemModel { Series = series.Key } } };
                    subs.AddRange(series.Value.Select(name => new SubFanSeries { Name = name, MenuItemModel = new MenuItemModel { Series = series.Key } }));
                    // Every tick or untick, including those the window's exclusion rule makes,
                    // rewrites the request's series.
                    subs.ForEach(sub => sub.PropertyChanged += (s, e) => UpdateSeriesNames());
                    FanSeriesList.Add(new FanSeries { Name = series.Key, SubFanSeries = subs });
                }
            }
            Messenger.Default.Register<bool>(this, MessageToken.AcChangeFanSeriesChecked, p => UpdateSeriesNames());
        }

        public List<FanSeries> FanSeriesList { get; } = new List<FanSeries>();

        /// <summary>
        /// A ticked Default stands for its whole series, otherwise each ticked sub-series is named.
        /// </summary>
        private void UpdateSeriesNames()
        {
            var names = new List<string>();
            foreach (var series in FanSeriesList)
            {
                if (series.SubFanSeries[0].IsSelected)
                    names.Add(series.Name);
                else
                    names.AddRange(series.SubFanSeries.Where(p => p.IsSelected).Select(p => p.Name));
            }
            var rightContent = ViewModelLocator.Instance.ACRightContent;
            rightContent.SelectionFanRequestModel.SeriesNames = string.Join(",", names);
            rightContent.SelectionFanRequestModel.FanSeriesNameDisplay = string.Join(",", names);
            rightContent.RaisePropertyChanged(nameof(rightContent.SelectionFanRequestModel));
        }
    }
}
