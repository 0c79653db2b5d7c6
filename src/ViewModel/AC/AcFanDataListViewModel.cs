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
        /// Builds the rows of a selection result with their default assembled weight; the first
        /// row is checked and becomes the current fan.
        /// </summary>
        public void SelectionResultChanged(ACFanSelectionRequestModel request, List<AcSelectionResultItem> items)
        {
            var rows = new List<ACFanDisplayModel>();
            foreach (var item in items)
            {
                var row = CreateRow(rows.Count + 1, request, item, rows.Count == 0);
                row.CaluActualWeight();
                rows.Add(row);
            }
            DataList = rows;
            SelectedItem = rows.FirstOrDefault();
        }

        /// <summary>
        /// One result row (of the selection list or a smart run): position index, the config's
        /// colours by position (the last one from the sixteenth row on, as the EC list), the
        /// request and the fan's values.
        /// </summary>
        public static ACFanDisplayModel CreateRow(int index, ACFanSelectionRequestModel request, AcSelectionResultItem item, bool isChecked)
        {
            var fan = item.AcSelectionFanItem;
            var config = GlobalData.Instance.Config;
            return new ACFanDisplayModel
            {
                Index = index,
                ACFanSelectionRequestModel = request,
                SelectionFanItem = item,
                EquipmentNo = request.EquipmentNo,
                FullName = fan.FullName,
                RecommendPower = fan.RecommendPower,
                NameSolidColor = index > 15 ? config.SolidColorBrushs.Last() : config.SolidColorBrushs[index - 1],
                LineColor = index > 15 ? config.GlobalRgbColors.Last() : config.GlobalRgbColors[index - 1],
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
                Checked = isChecked,
            };
        }
    }
}
