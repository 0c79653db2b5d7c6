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
        /// <summary>
        /// Built anew on each read, i.e. each time the filter window opens.
        /// </summary>
        public List<EcFanSeries> SeriesList => LoadSeries();

        private List<EcFanSeries> seriesList = new List<EcFanSeries>();

        private List<EcFanSeries> LoadSeries()
        {
            var request = ViewModelLocator.Instance.ECRightContent.SelectionFanRequestModel;
            var chosen = request.SeriesName.Split(',', StringSplitOptions.RemoveEmptyEntries);
            // The same request without a series filter; a model is named after its series
            // ("ECB-250" is of the series "ECB").
            var unfiltered = JsonConvert.DeserializeObject<SelectionRequest>(JsonConvert.SerializeObject(request));
            unfiltered.SeriesName = "";
            unfiltered.ModelName = null;
            var response = IxbedorEcDll.Selection(unfiltered);
            seriesList = (response?.Items ?? new List<SelectionItem>())
                .Select(p => p.Model.Name.Split('-')[0])
                .Distinct()
                .Select(p => new EcFanSeries(p, chosen.Contains(p), SeriesChecked))
                .ToList();
            return seriesList;
        }

        private void SeriesChecked()
        {
            ViewModelLocator.Instance.ECRightContent.SelectionFanRequestModel.SeriesName =
                string.Join(",", seriesList.Where(p => p.IsSelected).Select(p => p.Name));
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
