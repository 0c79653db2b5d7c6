/*
 * Tracks the fan chosen on the AC pages and offers its accessories and belt pulley sets. Each fan
 * message on AcSelectionFanModel resets the motor accessory groups, the belt request and the
 * listed sets. The belt selection command merges the user's belt settings with the current fan's
 * and motor brand's values. It then calls IxbedorAcDll.BeltPulleySelection and lists the returned
 * sets. Picking a set writes it back onto CurrFan, so the command needs a fan message first.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using HandyControl.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DalnoRio.Dll;
using DalnoRio.Model.AC;
using DalnoRio.Properties.Langs;

namespace DalnoRio.ViewModel.AC
{
    /// <summary>
    /// The accessories of the current AC fan: its motor types, brands and specs (shown and chosen
    /// in the right content), and the belt pulley sets for the user's allowed fan speed difference,
    /// belt speed and centre distance.
    /// </summary>
    public class AcAccessorySelectionViewModel : ViewModelBase
    {
        public AcAccessorySelectionViewModel()
        {
            // This runs for every row chosen in the result list. A null fan, such as an empty
            // result, leaves no accessories, a centre distance of "250" and an empty belt list.
            Messenger.Default.Register<ACFanDisplayModel>(this, MessageToken.AcSelectionFanModel, fan =>
            {
                CurrFan = fan;
                MotorAccessoryItems = fan?.ConvertMotorAccessory();
                // A new request on each fan change discards the previous fan's belt settings. Only
                // the centre distance is seeded, from the fan's default or else "250".
                BeltPulleyRequestModel = new BeltPulleySelectionRequestModel
                {
                    CenterDistance = fan?.SelectionFanItem.AcSelectionFanItem.DefaultCenterDistance ?? "250",
                };
                // The list starts with the fan's already chosen set, so that set shows again when
                // the fan is reselected.
                BeltPulleyItems = fan?.BeltPulleySelectionItem == null ? new List<BeltPulleySelectionItem>() : new List<BeltPulleySelectionItem> { fan.BeltPulleySelectionItem };
            });
        }

        private ACFanDisplayModel currFan;

        public ACFanDisplayModel CurrFan
        {
            get => currFan;
            set => Set(ref currFan, value);
        }

        private ObservableCollection<ACMotorAccessortItemGroupModel> motorAccessoryItems;

        public ObservableCollection<ACMotorAccessortItemGroupModel> MotorAccessoryItems
        {
            get => motorAccessoryItems;
            set => Set(ref motorAccessoryItems, value);
        }

        private BeltPulleySelectionRequestModel beltPulleyRequestModel = new BeltPulleySelectionRequestModel();

        /// <summary>
        /// The user's belt settings (allowed fan speed difference, belt speed, centre distance); the
        /// fan's own values are added when the selection runs.
        /// </summary>
        public BeltPulleySelectionRequestModel BeltPulleyRequestModel
        {
            get => beltPulleyRequestModel;
            set => Set(ref beltPulleyRequestModel, value);
        }

        private List<BeltPulleySelectionItem> beltPulleyItems = new List<BeltPulleySelectionItem>();

        public List<BeltPulleySelectionItem> BeltPulleyItems
        {
            get => beltPulleyItems;
            set => Set(ref beltPulleyItems, value);
        }

        private BeltPulleySelectionItem selectedBeltPulley;

        /// <summary>
        /// The chosen set becomes the current fan's belt pulley set.
        /// </summary>
        public BeltPulleySelectionItem SelectedBeltPulley
        {
            get => selectedBeltPulley;
            set
            {
                Set(ref selectedBeltPulley, value);
                // A null selection, such as when the list is replaced, does not clear the fan's
                // stored set.
                if (value != null && CurrFan != null)
                    CurrFan.BeltPulleySelectionItem = value;
            }
        }

        public RelayCommand BeltPulleySelectionCommand => new RelayCommand(BeltPulleySelection);

        /// <summary>
        /// Fills the user's request with the current fan as SmartCaluActualWeight does and lists the
        /// sets the library returns; without any a warning is shown.
        /// </summary>
        private void BeltPulleySelection()
        {
            // Without a fan there are no fan values to send, so only a warning is shown.
            if (CurrFan == null)
            {
                Growl.Warning(new GrowlInfo { Message = Lang.ReminOfNoFanSelectionResult, WaitTime = 1 });
                return;
            }
            var fan = CurrFan.SelectionFanItem.AcSelectionFanItem;
            var brand = CurrFan.ACMotorBrandGroupModel;
            // The bound request object is filled in place. The user's fields are kept, and the fan
            // fields are overwritten on every run.
            var request = BeltPulleyRequestModel;
            request.SeriesName = fan.SeriesName;
            request.SubType = fan.SubType;
            request.ModelName = fan.ModelName;
            request.HzDataType = CurrFan.ACFanSelectionRequestModel.HzDataType1;
            request.FanSpeed = fan.FanSpeed;
            request.MotorPower = fan.MotorPower;
            request.StdFlow = fan.AirVolume;
            // An empty noise value is sent as "0", and so is an empty safety coefficient below.
            request.NormalSdBA = string.IsNullOrEmpty(fan.NormalSdBA) ? "0" : fan.NormalSdBA;
            request.TotalPress = fan.TotalPressure;
            request.StaticPress = fan.StaticPressure;
            request.TEFF = fan.TEFF;
            request.Brand = brand?.BrandName;
            // The motor type is taken from the brand's first spec, and it stays null when there is
            // no brand or spec.
            request.MotorType = brand?.Specs?.FirstOrDefault()?.TypeCode;
            request.Poles = fan.Pole;
            // The request always offers the same four belt profiles.
            request.BeltTypes = "SPA,SPB,SPC,SPZ";
            // The motor is the brand's current spec name, falling back to its first spec.
            request.Motor = brand?.CurrSpecsName ?? brand?.Specs?.FirstOrDefault()?.Specs;
            request.UserSetMotorSafeCoff = CurrFan.ACFanSelectionRequestModel.UserSetMotorSafeCoff;
            // The selection request keeps IsSmart as a string, and only the exact text "true"
            // counts as true.
            request.IsSmart = CurrFan.ACFanSelectionRequestModel.IsSmart == "true";
            request.MotorSafeCof = string.IsNullOrEmpty(fan.MotorSafeCoff) ? "0" : fan.MotorSafeCoff;
            request.NormalSpeedFlow = fan.NormalSpeedFlow;
            var response = IxbedorAcDll.BeltPulleySelection(request);
            // Results are listed only when Base is present and successful and Items is not null.
            // Any other response yields an empty list.
            BeltPulleyItems = response?.Base != null && response.Base.Success && response.Items != null ? response.Items.Select(p => p.BeltPulleySelectionItem).ToList() : new List<BeltPulleySelectionItem>();
            // The library's own message is preferred, with the generic no-accessory text as the
            // fallback.
            if (!BeltPulleyItems.Any())
                Growl.Warning(new GrowlInfo { Message = response?.Base?.Message ?? Lang.AcRemindOfNoAccessoryInfo, WaitTime = 1 });
        }
    }
}
