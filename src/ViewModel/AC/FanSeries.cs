using GalaSoft.MvvmLight;
using System.Collections.Generic;

namespace DalnoRio.ViewModel.AC
{
    /// <summary>
    /// One AC series of the filter with its sub-series, the first being Lang.Default (the whole
    /// series).
    /// </summary>
    public class FanSeries
    {
        public string Name { get; set; }

        public List<SubFanSeries> SubFanSeries { get; set; }
    }

    public class SubFanSeries : ViewModelBase
    {
        public string Name { get; set; }

        private bool isSelected;

        public bool IsSelected
        {
            get => isSelected;
            set => Set(ref isSelected, value);
        }

        /// <summary>
        /// The series this entry belongs to.
        /// </summary>
        public MenuItemModel MenuItemModel { get; set; }
    }

    public class MenuItemModel
    {
        public string Series { get; set; }
    }
}
