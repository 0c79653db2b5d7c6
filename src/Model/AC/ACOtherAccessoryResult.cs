/*
 * Holds other accessories returned by the service, all as strings, and a wrapper with one item
 * under Parameters. It also holds a group model for one accessory type, which keeps display
 * strings in Items, the full records in ACOtherAccessoryItems and the current pick in CurrItem.
 * None of these raise change notifications.
 */
using System.Collections.Generic;

namespace DalnoRio.Model.AC
{
    public class ACOtherAccessoryItem
    {
        public string AccessoryCnName { get; set; }
        public string AccessoryCode { get; set; }
        public string AccessoryEnName { get; set; }
        public string Brand { get; set; }
        public string Count { get; set; }
        public string Must { get; set; }
        public string Specs { get; set; }
        public string TypeCnName { get; set; }
        public string TypeCode { get; set; }
        public string TypeEnName { get; set; }
        public string Weight { get; set; }
    }

    public class ACOtherAccessoryResult
    {
        public ACOtherAccessoryItem Parameters { get; set; }
    }

    public class ACOtherAccessortItemGroupModel
    {
        public string TypeName { get; set; }

        public string CurrItem { get; set; }

        public List<string> Items { get; set; }

        public List<ACOtherAccessoryItem> ACOtherAccessoryItems { get; set; }
    }

}
