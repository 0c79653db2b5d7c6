using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using DalnoRio.Dll;
using DalnoRio.Dll.Model;

namespace DalnoRio.ViewModel.EC
{
    /// <summary>
    /// The EC series filter: the series of the loaded data that can meet the current request,
    /// ticked ones going into the request's SeriesName (comma separated; none ticked means all).
    /// </summary>
    public class InputParamViewModel : ViewModelBase
    {
        private List<EcFanSeries> seriesList;

        /// <summary>
        /// Built anew on each read, i.e. each time the filter window opens, from the series the
        /// library reports for each model (OtherParams["Series"]).
        /// </summary>
        public List<EcFanSeries> SeriesList
        {
            get
            {
                var request = ViewModelLocator.Instance.ECRightContent.SelectionFanRequestModel;
                var chosen = request.SeriesName.Split(',', StringSplitOptions.RemoveEmptyEntries);
                // The same request without a series filter.
                var unfiltered = JsonConvert.DeserializeObject<SelectionRequest>(JsonConvert.SerializeObject(request));
                unfiltered.SeriesName = "";
                seriesList = IxbedorEcDll.Selection(unfiltered).Items
                    .Select(p => p.Model.OtherParams["Series"])
                    .Distinct()
                    .Select(p => new EcFanSeries(p, chosen.Contains(p), SeriesChecked))
                    .ToList();
                return seriesList;
            }
        }

        private void SeriesChecked()
        {
            var rightContent = ViewModelLocator.Instance.ECRightContent;
            rightContent.SelectionFanRequestModel.SeriesName = string.Join(",", seriesList.Where(p => p.IsSelected).Select(p => p.Name));
            // The request does not notify, so the panel showing its series is told here.
            rightContent.RaisePropertyChanged(nameof(RightContentViewModel.SelectionFanRequestModel));
        }
    }

    public class EcFanSeries : ViewModelBase
    {
        private readonly Action changed;

        public EcFanSeries(string name, bool isSelected, Action changed)
        {
            Name = name;
            this.isSelected = isSelected;
            this.changed = changed;
        }

        public string Name { get; }

        private bool isSelected;

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (Set(ref isSelected, value)) changed();
            }
        }
    }
}
