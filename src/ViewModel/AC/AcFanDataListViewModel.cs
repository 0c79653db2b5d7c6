using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using DalnoRio.Data;
using DalnoRio.Model.AC;

namespace DalnoRio.ViewModel.AC
{
    /// <summary>
    /// The AC selection result rows. The chosen row is the current fan of the AC pages and is sent
    /// on AcSelectionFanModel.
    /// </summary>
    public class AcFanDataListViewModel : ViewModelFanBase<ACFanDisplayModel>
    {
        public AcFanDataListViewModel() : base()
        {
        }

        private ACFanDisplayModel selectedItem;

        public ACFanDisplayModel SelectedItem
        {
            get => selectedItem;
            set
            {
                Set(ref selectedItem, value);
                Messenger.Default.Send(value, MessageToken.AcSelectionFanModel);
            }
        }

        public RelayCommand<ACFanDisplayModel> RowSelectionCommand => new RelayCommand<ACFanDisplayModel>(row => SelectedItem = row);

        /// <summary>
        /// Builds the rows of a selection result: position index, the config's colours by
        /// position (the last one from the sixteenth row on, as the EC list), the fan's values and
        /// its default assembled weight; the first row is checked and becomes the current fan.
        /// </summary>
        public void SelectionResultChanged(ACFanSelectionRequestModel request, List<AcSelectionResultItem> items)
        {
            var temp = new List<ACFanDisplayModel>();
            int i = 0;
            foreach (var item in items)
            {
                i++;
                var fan = item.AcSelectionFanItem;
                var row = new ACFanDisplayModel
                {
                    Index = i,
                    ACFanSelectionRequestModel = request,
                    SelectionFanItem = item,
                    EquipmentNo = request.EquipmentNo,
                    FullName = fan.FullName,
                    RecommendPower = fan.RecommendPower,
                    NameSolidColor = (i - 1) > 14 ? GlobalData.Instance.Config.SolidColorBrushs.Last() : GlobalData.Instance.Config.SolidColorBrushs[i - 1],
                    LineColor = (i - 1) > 14 ? GlobalData.Instance.Config.GlobalRgbColors.Last() : GlobalData.Instance.Config.GlobalRgbColors[i - 1],
                    AirVolume = fan.AirVolume,
                    TotalPress = fan.TotalPressure,
                    StaticPress = fan.StaticPressure,
                    FanSpeed = fan.FanSpeed,
                    TEFF = fan.TEFF,
                    SEFF = fan.SEFF,
                    FanNoise = fan.FanNoise,
                    OutVelocity = fan.OutVelocity,
                    InnerPower = fan.InnerPower,
                    MotorPower = fan.MotorPower,
                    Weight = fan.Weight,
                    Checked = i == 1,
                };
                row.CaluActualWeight();
                temp.Add(row);
            }
            DataList = temp;
            SelectedItem = temp.FirstOrDefault();
        }
    }
}
