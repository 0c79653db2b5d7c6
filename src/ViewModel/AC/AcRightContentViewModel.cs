using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using HandyControl.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using DalnoRio.Data;
using DalnoRio.Dll;
using DalnoRio.Model.AC;
using DalnoRio.Properties.Langs;

namespace DalnoRio.ViewModel.AC
{
    /// <summary>
    /// The right side of the AC pages: the selection inputs and the current fan's outlet and
    /// linkage choices, which decide its outline and assembled weight.
    /// </summary>
    public class AcRightContentViewModel : ViewModelBase
    {
        public AcRightContentViewModel()
        {
            Messenger.Default.Register<ACFanSelectionRequestModel>(this, MessageToken.AcSelectionRequestModel, p =>
            {
                // The series filter keeps its ticks, so the new request keeps the series too.
                p.SeriesNames = SelectionFanRequestModel.SeriesNames;
                p.FanSeriesNameDisplay = SelectionFanRequestModel.FanSeriesNameDisplay;
                SelectionFanRequestModel = p;
            });
            Messenger.Default.Register<bool>(this, MessageToken.RefreshAcSelectionRequestModel, p => Selection());
            Messenger.Default.Register<ACFanDisplayModel>(this, MessageToken.AcSelectionFanModel, CurrFanChanged);
            // A motor type or brand radio button was checked: only a brand other than the fan's
            // motor changes anything.
            Messenger.Default.Register<string>(this, MessageToken.AcSelectionMotorBrandChanged, p =>
            {
                if (currFan != null && CurrMotorBrand() != currFan.ACMotorBrandGroupModel)
                    ChangeOutline();
            });
            // A brand's motor name box follows its spec; only the checked brand's name counts.
            Messenger.Default.Register<string>(this, MessageToken.AcSelectionMotorNameChanged, name =>
            {
                if (currFan != null && name == CurrMotorBrand()?.CurrMotorName)
                    ChangeOutline();
            });
        }

        private ACFanSelectionRequestModel selectionFanRequestModel = new ACFanSelectionRequestModel();

        public ACFanSelectionRequestModel SelectionFanRequestModel
        {
            get => selectionFanRequestModel;
            set => Set(ref selectionFanRequestModel, value);
        }

        public List<string> QUnits { get; } = new List<string> { "m³/h", "m³/s", "l/s", "cfm" };
        public List<string> PsOrPtUnits { get; } = new List<string> { "Pa", "mmH2O", "kgf/cm2", "inH2O" };
        public List<string> PsOrPts { get; } = new List<string> { Lang.Ps, Lang.Pt };

        public RelayCommand SelectionCommand => new RelayCommand(Selection);

        private ACFanDisplayModel currFan;

        private List<ACOutletModelInfoShowItem> outletItems = new List<ACOutletModelInfoShowItem>();

        /// <summary>
        /// The current fan's outlets, each with its linkages.
        /// </summary>
        public List<ACOutletModelInfoShowItem> OutletItems
        {
            get => outletItems;
            set => Set(ref outletItems, value);
        }

        private ACOutletModelInfoShowItem currOutlet;

        public ACOutletModelInfoShowItem CurrOutlet
        {
            get => currOutlet;
            set => Set(ref currOutlet, value);
        }

        private string outlineImage;

        public string OutlineImage
        {
            get => outlineImage;
            set => Set(ref outlineImage, value);
        }

        public RelayCommand<ACOutletModelInfoShowItem> OuletCommand => new RelayCommand<ACOutletModelInfoShowItem>(outlet =>
        {
            SelectOutlet(outlet, outlet.LinkItems?.FirstOrDefault());
            ChangeOutline();
        });

        public RelayCommand<ACOutletModelInfoItem> LinkCommand => new RelayCommand<ACOutletModelInfoItem>(link =>
        {
            SelectOutlet(CurrOutlet, link);
            ChangeOutline();
        });

        /// <summary>
        /// Runs the AC selection on the request and hands the items, with a copy of the request, to
        /// the result list; without any item the list is emptied and a warning shown. A flow or
        /// pressure that is not a number selects nothing and is named in a warning.
        /// </summary>
        private void Selection()
        {
            bool hasQ = double.TryParse(SelectionFanRequestModel.InputQValue, out _), hasP = double.TryParse(SelectionFanRequestModel.InputPsOrPtValue, out _);
            if (!hasQ || !hasP)
            {
                Growl.Warning(new GrowlInfo { Message = hasQ ? Lang.CheckStaticPressureTips : Lang.CheckAirVolumeTips, WaitTime = 1 });
                return;
            }
            SelectionFanRequestModel.ConvertParams();
            var response = IxbedorAcDll.Selection(SelectionFanRequestModel);
            var items = response?.Base != null && response.Base.Success ? response.Items : null;
            if (items == null || !items.Any())
            {
                Growl.Warning(new GrowlInfo { Message = response?.Base?.Success == false ? response.Base.Message : Lang.CheckFanSelectResultTips, WaitTime = 1 });
                items = new List<AcSelectionResultItem>();
            }
            ViewModelLocator.Instance.ACFanDataList.SelectionResultChanged(JsonConvert.DeserializeObject<ACFanSelectionRequestModel>(JsonConvert.SerializeObject(SelectionFanRequestModel)), items);
        }

        /// <summary>
        /// Shows the new current fan's outlets grouped by outlet code; its earlier choice, or else
        /// the first outlet and linkage, is chosen again.
        /// </summary>
        private void CurrFanChanged(ACFanDisplayModel fan)
        {
            currFan = fan;
            OutletItems = (fan?.ACOutletModelInfoItems ?? new List<ACOutletModelInfoItem>()).GroupBy(p => p.OutletCode).Select(g => new ACOutletModelInfoShowItem
            {
                OutletCode = g.Key,
                OutletName = g.First().OutletName,
                OutletPic = g.First().OutletPic,
                LinkItems = g.Where(p => !string.IsNullOrEmpty(p.LinkageCode)).ToList()
            }).ToList();
            var outlet = OutletItems.FirstOrDefault(p => p.OutletCode == fan?.OutletModelInfoItem?.OutletCode) ?? OutletItems.FirstOrDefault();
            var link = outlet?.LinkItems.FirstOrDefault(p => p == fan.LinkModelInfoItem) ?? outlet?.LinkItems.FirstOrDefault();
            SelectOutlet(outlet, link);
            ChangeOutline();
        }

        /// <summary>
        /// Marks the chosen outlet and linkage and keeps them on the current fan.
        /// </summary>
        private void SelectOutlet(ACOutletModelInfoShowItem outlet, ACOutletModelInfoItem link)
        {
            foreach (var item in OutletItems)
            {
                item.BorderColor = item == outlet ? Brushes.Red : Brushes.Transparent;
                foreach (var linkItem in item.LinkItems)
                    linkItem.BorderColor = linkItem == link ? Brushes.Red : Brushes.Transparent;
            }
            CurrOutlet = outlet;
            if (currFan != null)
            {
                currFan.OutletModelInfoItem = outlet;
                currFan.LinkModelInfoItem = link;
            }
        }

        /// <summary>
        /// Keeps the checked motor brand as the current fan's motor, requests its outline for the
        /// chosen outlet, linkage and motor, recomputes its assembled weight and renders the
        /// outline anew.
        /// </summary>
        private void ChangeOutline()
        {
            if (currFan != null)
            {
                var brand = CurrMotorBrand();
                currFan.ACMotorBrandGroupModel = brand;
                currFan.ACOutlineDimensionItem = IxbedorAcDll.GetOutlineDimension(new ACOutlineDimensionRequest
                {
                    OutletCode = currFan.OutletModelInfoItem?.OutletCode ?? "",
                    LinkageCode = currFan.LinkModelInfoItem?.LinkageCode ?? "",
                    MotorName = brand?.CurrMotorName,
                    FanModelPartNames = currFan.SelectionFanItem.AcSelectionFanItem.FanModelPartNames,
                });
                currFan.CaluActualWeight(brand, currFan.LinkModelInfoItem, OtherAccessoryGroups());
            }
            var selection = ViewModelLocator.Instance.ACFanSelection;
            selection.UpdateOutline(currFan);
            OutlineImage = selection.OutlineImage;
            ViewModelLocator.Instance.ACFanDetail.UpdateOutline(currFan);
        }

        /// <summary>
        /// The checked brand of the checked motor type of the current fan.
        /// </summary>
        private ACMotorBrandGroupModel CurrMotorBrand()
        {
            return currFan?.ConvertMotorAccessory().FirstOrDefault(p => p.IsCheckedType)?.Brands?.FirstOrDefault(p => p.Checked);
        }

        /// <summary>
        /// The current fan's chosen other accessories, each as its own group; by default the first
        /// accessory, as CaluActualWeight() counts it.
        /// </summary>
        private List<ACOtherAccessortItemGroupModel> OtherAccessoryGroups()
        {
            var isCn = GlobalData.Instance.Config.Lang.Equals("cn", StringComparison.OrdinalIgnoreCase);
            var items = currFan.OtherAccessoryItemList ?? currFan.ACOtherAccessoryResults?.Take(1).Select(p => p.Parameters).ToList();
            return items?.Select(p => new ACOtherAccessortItemGroupModel
            {
                TypeName = isCn ? p.TypeCnName : p.TypeEnName,
                CurrItem = isCn ? p.AccessoryCnName : p.AccessoryEnName,
                ACOtherAccessoryItems = new List<ACOtherAccessoryItem> { p },
            }).ToList();
        }
    }
}
