using GalaSoft.MvvmLight;
using System.Collections.Generic;

namespace DalnoRio.ViewModel
{
    /// <summary>
    /// Base of the view models that show a list of fans.
    /// </summary>
    public class ViewModelFanBase<T> : ViewModelBase
    {
        private List<T> dataList = new List<T>();

        public ViewModelFanBase()
        {
        }

        public List<T> DataList
        {
            get => dataList;
            set => Set(ref dataList, value);
        }
    }
}
