using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using DalnoRio.Data;
using DalnoRio.Model.AC;

namespace DalnoRio.ViewModel.Main
{
    /// <summary>
    /// The current AC fan's other accessories, one group per accessory type. Choosing an item
    /// keeps the chosen accessories on the fan and recomputes its assembled weight.
    /// </summary>
    public class OtherAccessoryViewModel : ViewModelBase
    {
        private ACFanDisplayModel currFan;

        private List<ACOtherAccessortItemGroupModel> otherAccessoryItems = new List<ACOtherAccessortItemGroupModel>();

        public OtherAccessoryViewModel()
        {
            Messenger.Default.Register<ACFanDisplayModel>(this, MessageToken.AcSelectionFanModel, Load);
        }

        public List<ACOtherAccessortItemGroupModel> OtherAccessoryItems
        {
            get => otherAccessoryItems;
            set => Set(ref otherAccessoryItems, value);
        }

        /// <summary>
        /// Set by the accessory box of a group (its chosen name): when the name is new to that
        /// group, the group takes it and the weight is recomputed.
        /// </summary>
        public string ChangedItem
        {
            get => null;
            set
            {
                var group = OtherAccessoryItems.FirstOrDefault(p => p.Items.Contains(value));
                if (group == null || currFan == null || group.CurrItem == value)
                    return;
                group.CurrItem = value;
                Recalculate();
            }
        }

        private static bool IsCn => GlobalData.Instance.Config.Lang.Equals("cn", StringComparison.OrdinalIgnoreCase);

        private static string Name(ACOtherAccessoryItem item) => IsCn ? item.AccessoryCnName : item.AccessoryEnName;

        /// <summary>
        /// Groups the fan's accessory results by type code, names in the config language; the
        /// item the fan already holds is chosen, else the first of the type.
        /// </summary>
        private void Load(ACFanDisplayModel fan)
        {
            currFan = fan;
            OtherAccessoryItems = (fan?.ACOtherAccessoryResults ?? new List<ACOtherAccessoryResult>()).Select(p => p.Parameters).GroupBy(p => p.TypeCode).Select(g => new ACOtherAccessortItemGroupModel
            {
                TypeName = IsCn ? g.First().TypeCnName : g.First().TypeEnName,
                Items = g.Select(Name).ToList(),
                CurrItem = Name(g.FirstOrDefault(p => fan.OtherAccessoryItemList?.Contains(p) == true) ?? g.First()),
                ACOtherAccessoryItems = g.ToList(),
            }).ToList();
        }

        /// <summary>
        /// Keeps the chosen item of every group on the fan and recomputes its weight with its
        /// motor and the chosen linkage.
        /// </summary>
        private void Recalculate()
        {
            currFan.OtherAccessoryItemList = OtherAccessoryItems.Select(g => g.ACOtherAccessoryItems.First(p => Name(p) == g.CurrItem)).ToList();
            currFan.CaluActualWeight(currFan.ACMotorBrandGroupModel, currFan.LinkModelInfoItem, OtherAccessoryItems);
        }
    }
}
