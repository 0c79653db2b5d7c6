/*
 * Holds one AC fan selection result row for display. Raw values arrive as strings, and read-only
 * properties turn them into rounded text, unit-converted text or warning colours for binding. Many
 * display properties read SelectionFanItem or ACFanSelectionRequestModel, so both must be set
 * before the row is bound. Three weight routines combine fan, base, motor and accessory weights
 * into ActualWeight. Two of them first query IxbedorAcDll for motor, other-accessory and outlet
 * data and store the results on the row. SmartCaluActualWeight also fills the default motor group,
 * the outline dimension and the belt pulley item, and ConvertMotorAccessory groups the stored
 * motor results by type and brand for the accessory screen, caching them in MotorAccessoryItems.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DalnoRio.Data;
using DalnoRio.Dll;
using DalnoRio.Properties.Langs;
using DalnoRio.Tools;
using DalnoRio.ViewModel;

namespace DalnoRio.Model.AC
{
    /// <summary>
    /// Only Checked raises PropertyChanged, plus ActualWeight after the three-argument
    /// CaluActualWeight. The other properties are plain auto-properties, so changing them after
    /// binding does not by itself refresh a view.
    /// </summary>
    public class ACFanDisplayModel:ViewModelBase
    {
        public int Index { get; set; }

        /// <summary>
        /// 设备位号
        /// </summary>
        public string EquipmentNo { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 是否显示多速段曲线图
        /// </summary>
        public bool IsShowMultiSpeedCurve { get; set; }

        /// <summary>
        /// Supplies QUnit and PsOrPtUnit for the converted displays, and HzDataType1 and
        /// UserSetMotorSafeCoff for the accessory requests. The two loading weight routines read it
        /// without a null check.
        /// </summary>
        public ACFanSelectionRequestModel ACFanSelectionRequestModel { get; set; }

        /// <summary>
        /// Source of catalogue values such as wind speed limits, price, base weight, series and
        /// category names, read by many display properties and by every weight routine. A null
        /// value here, or a null AcSelectionFanItem, makes those members throw
        /// NullReferenceException.
        /// </summary>
        public AcSelectionResultItem SelectionFanItem { get; set; }

        public BeltPulleySelectionItem BeltPulleySelectionItem { get; set; }

        /// <summary>
        /// Motor type, brand and spec used by the three-argument weight routine. After
        /// SmartCaluActualWeight it is also read by the outline and belt requests, and
        /// SmartCaluActualWeight replaces it only when it finds a default motor.
        /// </summary>
        public ACMotorBrandGroupModel ACMotorBrandGroupModel { get; set; }

        /// <summary>
        /// Rebuilt by SmartCaluActualWeight and holds at most the first returned other accessory.
        /// </summary>
        public List<ACOtherAccessoryItem> OtherAccessoryItemList { get; set; }

        public ACOutlineDimensionItem ACOutlineDimensionItem { get; set; }

        private bool isChecked;

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool Checked
        {
            get => isChecked;
            set
            {
                // Set raises PropertyChanged only when the value differs. CaluActualWeight() reads
                // this flag to decide whether to push the motor groups to the accessory selection
                // view model.
                Set(ref isChecked, value);
            }
        }


        /// <summary>
        /// 全名
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// 推荐电机
        /// </summary>
        public string RecommendPower { get; set; }

        /// <summary>
        /// 名称背景颜色
        /// </summary>
        public SolidColorBrush NameSolidColor { get; set; }

        /// <summary>
        /// 线颜色
        /// </summary>
        public string LineColor { get; set; }

        /// <summary>
        /// 送风量
        /// </summary>
        public string AirVolume { get; set; }

        public string AirVolumeDisplay => UnitHelper.ConvertQReturn(Convert.ToDouble(AirVolume), ACFanSelectionRequestModel?.QUnit).ToString("F0");

        /// <summary>
        /// Price is shown with two decimals, e.g. 1500 becomes "1500.00".
        /// </summary>
        public string PriceDisplay => SelectionFanItem.AcSelectionFanItem.Price.ToString("F2");

        /// <summary>
        /// Same number as AirVolumeDisplay. With no request model the unit text is empty, because
        /// concatenating a null string adds nothing.
        /// </summary>
        public string AirVolumeDisplayAndUnit => UnitHelper.ConvertQReturn(Convert.ToDouble(AirVolume), ACFanSelectionRequestModel?.QUnit).ToString("F0") + " " + ACFanSelectionRequestModel?.QUnit;

        /// <summary>
        /// 总压
        /// </summary>
        public string TotalPress { get; set; }


        /// <summary>
        /// Unconverted counterpart of TotalPressDisplay: the stored value rounded to a whole number
        /// without applying PsOrPtUnit.
        /// </summary>
        public string TotalPressResultDisplay => Convert.ToDouble(TotalPress).ToString("F0");

        /// <summary>
        /// 总压(结果显示)
        /// </summary>
        public string TotalPressDisplay => UnitHelper.ConvertPsReturn(Convert.ToDouble(TotalPress), ACFanSelectionRequestModel?.PsOrPtUnit).ToString("F0");

        /// <summary>
        /// 总压(结果显示带单位)
        /// </summary>
        public string TotalPressDisplayAndUnit => UnitHelper.ConvertPsReturn(Convert.ToDouble(TotalPress), ACFanSelectionRequestModel?.PsOrPtUnit).ToString("F0") + " " + ACFanSelectionRequestModel?.PsOrPtUnit;

        /// <summary>
        /// 静压
        /// </summary>
        public string StaticPress { get; set; }
        /// <summary>
        /// 静压（结果显示）
        /// </summary>
        public string StaticPressDisplay => UnitHelper.ConvertPsReturn(Convert.ToDouble(StaticPress), ACFanSelectionRequestModel?.PsOrPtUnit).ToString("F0");

        /// <summary>
        /// Unconverted static pressure rounded to a whole number; StaticPressDisplay is the
        /// unit-converted form.
        /// </summary>
        public string StaticPressResultDisplay => Convert.ToDouble(StaticPress).ToString("F0") ?? "";

        public string StaticPressDisplayAndUnit => UnitHelper.ConvertPsReturn(Convert.ToDouble(StaticPress), ACFanSelectionRequestModel?.PsOrPtUnit).ToString("F0") + "  " + ACFanSelectionRequestModel?.PsOrPtUnit;

        /// <summary>
        /// 风机转速
        /// </summary>
        public string FanSpeed { get; set; }

        public string FanSpeedDisplay => Convert.ToDouble(FanSpeed).ToString("F0");

        /// <summary>
        /// 全压效率
        /// </summary>
        public string TEFF { get; set; }

        /// <summary>
        /// Total efficiency keeps one decimal (e.g. "78.46" becomes "78.5"), while SEFFDisplay
        /// rounds static efficiency to a whole number.
        /// </summary>
        public string TEFFDisplay => Convert.ToDouble(TEFF).ToString("F1");

        /// <summary>
        /// 静压效率
        /// </summary>
        public string SEFF { get; set; }

        public string SEFFDisplay => Convert.ToDouble(SEFF).ToString("F0");

        /// <summary>
        /// 噪声
        /// </summary>
        public string FanNoise { get; set; }

        public string FanNoiseDisplay => Convert.ToDouble(FanNoise).ToString("F0");

        /// <summary>
        /// 出口风速
        /// </summary>
        public string OutVelocity { get; set; }

        public string OutVelocityDisplay => Convert.ToDouble(OutVelocity).ToString("F2");

        /// <summary>
        /// 出口风速
        /// </summary>
        public SolidColorBrush OutVelocitySolidColor
        {
            get
            {
                // The bounds are inclusive: with MinWindSpeed 5 and MaxWindSpeed 12, a velocity of
                // 12 shows black and 12.01 shows red. A null bound converts to 0, so a null
                // MaxWindSpeed marks any positive velocity red.
                if (Convert.ToDouble(OutVelocity) < Convert.ToDouble(SelectionFanItem.AcSelectionFanItem.MinWindSpeed) || Convert.ToDouble(OutVelocity) > Convert.ToDouble(SelectionFanItem.AcSelectionFanItem.MaxWindSpeed))
                {
                    return Brushes.Red;
                }
                else
                {
                    return Brushes.Black;
                }
            }
        }

        /// <summary>
        /// 功率
        /// </summary>
        public string InnerPower { get; set; }

        /// <summary>
        /// In selection mode "1" the stored text is shown as is. Otherwise it is parsed and shown
        /// with two decimals, e.g. "3.456" becomes "3.46".
        /// </summary>
        public string InnerPowerDisplay => SelectionFanItem.AcSelectionFanItem.SelectionMode == "1" ? InnerPower : Convert.ToDouble(InnerPower).ToString("F2") ?? "";

        /// <summary>
        /// 电机功率（修正）
        /// </summary>
        public string MotorPower { get; set; }

        public string MotorPowerDisplay => MotorPower;

        /// <summary>
        /// 重量
        /// </summary>
        public string Weight { get; set; }

        /// <summary>
        /// These unit displays read the catalogue item in SelectionFanItem, not this row's own
        /// FanSpeed, OutVelocity or InnerPower properties. They can therefore differ from the plain
        /// Display properties when the row values differ from the catalogue.
        /// </summary>
        public string NormalSpeedFlowDisplayAndUnit => Convert.ToDouble(SelectionFanItem.AcSelectionFanItem.NormalSpeedFlow).ToString("F2") + " " + ConstDefine.MhUnit;

        public string TEFFDisplayAndUnit => TEFFDisplay + " " + ConstDefine.PercentUnit;

        public string SEFFDisplayAndUnit => SEFFDisplay + " " + ConstDefine.PercentUnit;

        public string FanSpeedDisplayAndUnit => Convert.ToDouble(SelectionFanItem.AcSelectionFanItem.FanSpeed).ToString("F0") + " " + ConstDefine.SpeedUnit;

        public string OutVelocityDisplayAndUnit => Convert.ToDouble(SelectionFanItem.AcSelectionFanItem.OutVelocity).ToString("F2") + " " + ConstDefine.VelocityUnit;

        /// <summary>
        /// The conditional operator binds looser than +, so in selection mode "1" the raw
        /// InnerPower text is shown without the kW unit. Only the other branch gets two decimals
        /// and the unit.
        /// </summary>
        public string InnerPowerDisplayAndUnit => SelectionFanItem.AcSelectionFanItem.SelectionMode == "1" ? SelectionFanItem.AcSelectionFanItem.InnerPower : Convert.ToDouble(SelectionFanItem.AcSelectionFanItem.InnerPower).ToString("F2") + " " + ConstDefine.KwUnit;

        public string VoltDisplayAndUnit => SelectionFanItem.AcSelectionFanItem.Volt + " " + ConstDefine.PowerUnit;

        public string MaxSpeedDisplayAndUnit => SelectionFanItem.AcSelectionFanItem.MaxSpeed + " " + ConstDefine.SpeedUnit;

        /// <summary>
        /// Renders the range as min, a dash and max, followed by the temperature unit, e.g.
        /// "-20-40" then the unit.
        /// </summary>
        public string TemptureDisplayAndUnit => SelectionFanItem.AcSelectionFanItem.MinTempture + "-" + SelectionFanItem.AcSelectionFanItem.MaxTempture + " " + ConstDefine.TempUnit;

        public string ImplDiamDisplayAndUnit => SelectionFanItem.AcSelectionFanItem.ImplDiam + " mm";

        public string WeightDisplayAndUnit => Weight + " " + ConstDefine.KgUnit;

        /// <summary>
        /// ActualWeight is filled by the weight routines. Until one of them runs, this shows only
        /// the unit.
        /// </summary>
        public string ActualWeightDisplayAndUnit => ActualWeight + " " + ConstDefine.KgUnit;

        public string MaxWindSpeedDisplayAndUnit => SelectionFanItem.AcSelectionFanItem.MaxWindSpeed + " m/s";

        public string ActualWeight { get; set; }

        public List<ACMotorAccessoryResult> ACMotorAccessoryResults { get; set; }

        /// <summary>
        /// Maps a motor type code to its default brand code. ConvertMotorAccessory and both loading
        /// weight routines index it directly by type code.
        /// </summary>
        public Dictionary<string, string> DefaultMotorBrandCodes { get; set; }

        /// <summary>
        /// Built and cached by ConvertMotorAccessory. Its checked type and brand drive
        /// MotorSpeedDisplayAndUnit.
        /// </summary>
        public ObservableCollection<ACMotorAccessortItemGroupModel> MotorAccessoryItems { get; set; }

        public string MotorSpeedDisplayAndUnit
        {
            get
            {
                // Takes the first checked motor type, then its first checked brand. The spec shown
                // is the one whose name equals that brand's CurrSpecsName.
                var motorBrandInfo = MotorAccessoryItems?.FirstOrDefault(p => p.IsCheckedType)?.Brands?.FirstOrDefault(p => p.Checked);
                if (motorBrandInfo != null)
                {
                    var motorSpec = motorBrandInfo.Specs?.FirstOrDefault(p => p.Specs == motorBrandInfo.CurrSpecsName);
                    // If no spec matches, MotorSpeed is null and the result is just " r/min". With
                    // no checked brand the result is empty.
                    return motorSpec?.MotorSpeed + " r/min";
                }
                return "";
            }
        }

        public List<ACOtherAccessoryResult> ACOtherAccessoryResults { get; set; }

        public List<ACOutletModelInfoItem> ACOutletModelInfoItems { get; set; }

        public ACOutletModelInfoShowItem OutletModelInfoItem { get; set; }

        public ACOutletModelInfoItem LinkModelInfoItem { get; set; }

        /// <summary>
        /// Recomputes ActualWeight from choices already made on screen, without calling
        /// IxbedorAcDll. The motor counts with its chosen spec's weight, and each accessory group
        /// adds the item whose name in the current language equals CurrItem. Which weights are
        /// summed depends on the structural scheme and linkage code, as in the other two routines,
        /// but here the linkage code is compared with exact case.
        /// </summary>
        public void CaluActualWeight(ACMotorBrandGroupModel aCMotorBrandGroupModel, ACOutletModelInfoItem linkModelInfoItem, List<ACOtherAccessortItemGroupModel> otherAccessortItemGroupModel)
        {
            double fanWeight = Convert.ToDouble(Weight);
            // An empty or null base weight counts as 0. Weight itself is parsed directly, so an
            // empty Weight throws FormatException.
            double baseWeight = string.IsNullOrEmpty(SelectionFanItem.AcSelectionFanItem.BaseWeight) ? 0 : Convert.ToDouble(SelectionFanItem.AcSelectionFanItem.BaseWeight);
            double motorWeight = 0;
            double otherWeight = 0;
            // Motor weight is counted only when the group's CurrSpecsName names one of its specs;
            // otherwise it stays 0.
            if (aCMotorBrandGroupModel != null && aCMotorBrandGroupModel.SpecsName != null && aCMotorBrandGroupModel.Specs.Any(p => p.Specs == aCMotorBrandGroupModel.CurrSpecsName))
            {
                motorWeight = Convert.ToDouble(aCMotorBrandGroupModel.Specs.FirstOrDefault(p => p.Specs == aCMotorBrandGroupModel.CurrSpecsName).Weight);
            }
            if (otherAccessortItemGroupModel != null)
            {
                // A config language of "cn", in any letter case, matches accessories by Chinese
                // name; any other value matches by English name.
                var isCn = GlobalData.Instance.Config.Lang.Equals("cn", StringComparison.OrdinalIgnoreCase);
                foreach (var item in otherAccessortItemGroupModel)
                {
                    // Groups without a current choice, or whose choice matches no item, add
                    // nothing.
                    if (!string.IsNullOrEmpty(item.CurrItem))
                    {
                        if (item.ACOtherAccessoryItems.Any(p => isCn ? p.AccessoryCnName == item.CurrItem : p.AccessoryEnName == item.CurrItem))
                        {
                            otherWeight += Convert.ToDouble(item.ACOtherAccessoryItems.FirstOrDefault(p => isCn ? p.AccessoryCnName == item.CurrItem : p.AccessoryEnName == item.CurrItem).Weight);
                        }
                    }
                }
            }
            // && binds tighter than ||, so a null scheme alone gives fan weight only. Example with
            // fan 120, motor 45, base 30 and other 8: a null scheme, or scheme "A" with "II1",
            // gives "120.0". Any other scheme with "II1", "II2" or "II3" gives "195.0". Anything
            // else, including a null link item, gives "203.0".
            if (SelectionFanItem.AcSelectionFanItem.StructuralSchemeName == null || SelectionFanItem.AcSelectionFanItem.StructuralSchemeName.Equals("A", StringComparison.OrdinalIgnoreCase)
                                   && linkModelInfoItem != null && linkModelInfoItem.LinkageCode == "II1")
            {
                ActualWeight = fanWeight.ToString("F1");
            }
            else if (linkModelInfoItem != null && (linkModelInfoItem.LinkageCode == "II1" || linkModelInfoItem.LinkageCode == "II2" || linkModelInfoItem.LinkageCode == "II3"))
            {
                ActualWeight = (fanWeight + motorWeight + baseWeight).ToString("F1");
            }
            else
            {
                ActualWeight = (fanWeight + motorWeight + baseWeight + otherWeight).ToString("F1");
            }

            // Notifies the view of the new weight. CaluActualWeight() and SmartCaluActualWeight
            // set ActualWeight without raising these notifications.
            RaisePropertyChanged("ActualWeightDisplayAndUnit");
            RaisePropertyChanged("ActualWeight");
        }

        /// <summary>
        /// Reloads motor, other-accessory and outlet data for the row's fan from IxbedorAcDll,
        /// stores them on the row, and derives default weights from them rather than from screen
        /// choices. Each stored list is replaced only when its call returns items; otherwise the
        /// earlier list stays.
        /// </summary>
        public void CaluActualWeight()
        {
            double fanWeight = Convert.ToDouble(Weight);
            double baseWeight = string.IsNullOrEmpty(SelectionFanItem.AcSelectionFanItem.BaseWeight) ? 0 : Convert.ToDouble(SelectionFanItem.AcSelectionFanItem.BaseWeight);
            double motorWeight = 0;
            double otherWeight = 0;

            // HzDataType is read from the request model, so ACFanSelectionRequestModel must be
            // set. A null or empty safety coefficient is sent as "0".
            var resMotorAccessory = IxbedorAcDll.MotorAccessoryItem(new ACMotorAccessoryRequestModel
            {
                SeriesName = SelectionFanItem.AcSelectionFanItem.SeriesName,
                CatergoryName = SelectionFanItem.AcSelectionFanItem.CatergoryName,
                IsDoubleSpeed = SelectionFanItem.AcSelectionFanItem.IsDoubleSpeed,
                SelectionMode = SelectionFanItem.AcSelectionFanItem.SelectionMode,
                MotorName = SelectionFanItem.AcSelectionFanItem.MotorName,
                Pole = SelectionFanItem.AcSelectionFanItem.Pole,
                InnerPower = SelectionFanItem.AcSelectionFanItem.InnerPower,
                MotorPower = SelectionFanItem.AcSelectionFanItem.MotorPower,
                Speed = SelectionFanItem.AcSelectionFanItem.FanSpeed,
                MotorSafeCoff = string.IsNullOrEmpty(SelectionFanItem.AcSelectionFanItem.MotorSafeCoff) ? "0" : SelectionFanItem.AcSelectionFanItem.MotorSafeCoff,
                HzDataType = ACFanSelectionRequestModel.HzDataType1,
            });
            if (resMotorAccessory != null && resMotorAccessory.Items != null)
            {
                ACMotorAccessoryResults = resMotorAccessory.Items;
                DefaultMotorBrandCodes = resMotorAccessory.DefaultBrandCodes;
                // ConvertMotorAccessory returns the cached MotorAccessoryItems when it already
                // holds groups. The accessory screen therefore gets freshly grouped results only
                // on the first load for this row.
                if (Checked)
                {
                    ViewModelLocator.Instance.ACAccessorySelection.MotorAccessoryItems = ConvertMotorAccessory();
                }
                // A single returned motor is marked as the default, changing that result's
                // IsDefault in place, so the default lookups below can find it.
                if (ACMotorAccessoryResults.Count == 1)
                {
                    ACMotorAccessoryResults.FirstOrDefault().Parameters.IsDefault = "T";
                }

                // When DefaultMotorBrandCodes is null, this match is not used for the weight, and
                // motor weight stays 0.
                var motorAccessoryItem = ACMotorAccessoryResults.FirstOrDefault(p => p.Parameters.IsDefault.Equals("T", StringComparison.OrdinalIgnoreCase));
                if (DefaultMotorBrandCodes != null)
                {
                    // Replaces the plain default with the default item of the default type and
                    // brand. The dictionary indexer throws KeyNotFoundException if
                    // DefaultMotorTypeCode has no entry; if nothing matches, no motor weight is
                    // counted.
                    motorAccessoryItem = ACMotorAccessoryResults.FirstOrDefault(p => p.Parameters.TypeCode == SelectionFanItem.AcSelectionFanItem.DefaultMotorTypeCode && p.Parameters.Brand == DefaultMotorBrandCodes[SelectionFanItem.AcSelectionFanItem.DefaultMotorTypeCode] && p.Parameters.IsDefault.Equals("T", StringComparison.OrdinalIgnoreCase));
                    motorWeight = Convert.ToDouble(motorAccessoryItem?.Parameters.Weight);
                }
            }

            var resOtherAccessory = IxbedorAcDll.OtherAccessoryItem(new ACOtherAccessoryRequestModel
            {
                CatergoryCode = SelectionFanItem.AcSelectionFanItem.CatergoryCode,
                FanModelPartNames = SelectionFanItem.AcSelectionFanItem.FanModelPartNames,
            });
            if (resOtherAccessory != null && resOtherAccessory.Items != null)
            {
                ACOtherAccessoryResults = resOtherAccessory.Items;
                // Only the first returned accessory's weight is counted, none when the list is empty.
                var otherAccessoryItem = ACOtherAccessoryResults.FirstOrDefault();
                otherWeight = Convert.ToDouble(otherAccessoryItem?.Parameters.Weight);
            }

            string linkageCode = "";
            // The outlet data depends only on the structural scheme name.
            var resOutletInfo = IxbedorAcDll.GetOutletModeInfo(new ACOutletModeInfoRequest
            {
                StructuralSchemeName = SelectionFanItem.AcSelectionFanItem.StructuralSchemeName,
            });
            if (resOutletInfo != null && resOutletInfo.Base.Success && resOutletInfo.Items != null)
            {
                ACOutletModelInfoItems = resOutletInfo.Items;
                // The linkage code comes from the first outlet item only. It stays "" when the
                // call fails or has no item, which leads to the all-weights branch.
                linkageCode = ACOutletModelInfoItems.FirstOrDefault()?.LinkageCode ?? "";
            }

            // Same weight rules as the three-argument overload, but the linkage code here ignores
            // case and comes from the first outlet item. An empty code falls to the last branch.
            if (SelectionFanItem.AcSelectionFanItem.StructuralSchemeName == null || (SelectionFanItem.AcSelectionFanItem.StructuralSchemeName.Equals("A", StringComparison.OrdinalIgnoreCase)
                && !string.IsNullOrEmpty(linkageCode) && linkageCode.Equals("II1", StringComparison.OrdinalIgnoreCase)))
            {
                ActualWeight = fanWeight.ToString("F1");
            }
            else if (!string.IsNullOrEmpty(linkageCode) && (linkageCode.Equals("II1", StringComparison.OrdinalIgnoreCase) || linkageCode.Equals("II2", StringComparison.OrdinalIgnoreCase)
                                   || linkageCode.Equals("II3", StringComparison.OrdinalIgnoreCase)))
            {
                ActualWeight = (fanWeight + motorWeight + baseWeight).ToString("F1");
            }
            else
            {
                ActualWeight = (fanWeight + motorWeight + baseWeight + otherWeight).ToString("F1");
            }
        }

        /// <summary>
        /// Besides the weights, this picks the default motor as ACMotorBrandGroupModel, keeps the
        /// first other accessory, fetches the outline dimension and runs a belt pulley selection,
        /// so the row carries a full default configuration. hzDataType1 is passed only to the belt
        /// pulley request; the motor request still takes HzDataType1 from
        /// ACFanSelectionRequestModel.
        /// </summary>
        public void SmartCaluActualWeight(string hzDataType1)
        {
            double fanWeight = Convert.ToDouble(Weight);
            double baseWeight = string.IsNullOrEmpty(SelectionFanItem.AcSelectionFanItem.BaseWeight) ? 0 : Convert.ToDouble(SelectionFanItem.AcSelectionFanItem.BaseWeight);
            double motorWeight = 0;
            double otherWeight = 0;
            // Unlike in CaluActualWeight(), this request carries no MotorName.
            var resMotorAccessory = IxbedorAcDll.MotorAccessoryItem(new ACMotorAccessoryRequestModel
            {
                SeriesName = SelectionFanItem.AcSelectionFanItem.SeriesName,
                CatergoryName = SelectionFanItem.AcSelectionFanItem.CatergoryName,
                IsDoubleSpeed = SelectionFanItem.AcSelectionFanItem.IsDoubleSpeed,
                SelectionMode = SelectionFanItem.AcSelectionFanItem.SelectionMode,
                Pole = SelectionFanItem.AcSelectionFanItem.Pole,
                InnerPower = SelectionFanItem.AcSelectionFanItem.InnerPower,
                MotorPower = SelectionFanItem.AcSelectionFanItem.MotorPower,
                Speed = SelectionFanItem.AcSelectionFanItem.FanSpeed,
                MotorSafeCoff = string.IsNullOrEmpty(SelectionFanItem.AcSelectionFanItem.MotorSafeCoff) ? "0" : SelectionFanItem.AcSelectionFanItem.MotorSafeCoff,
                HzDataType = ACFanSelectionRequestModel.HzDataType1,
            });
            if (resMotorAccessory != null && resMotorAccessory.Items != null)
            {
                ACMotorAccessoryResults = resMotorAccessory.Items;
                var motorAccessoryItem = ACMotorAccessoryResults.FirstOrDefault(p => p.Parameters.IsDefault.Equals("T", StringComparison.OrdinalIgnoreCase));
                //默认品牌
                if (DefaultMotorBrandCodes != null)
                {
                    // DefaultMotorBrandCodes is not reloaded here, so this uses whatever a
                    // previous load left. The same KeyNotFoundException rule applies as in
                    // CaluActualWeight().
                    motorAccessoryItem = ACMotorAccessoryResults.FirstOrDefault(p => p.Parameters.TypeCode == SelectionFanItem.AcSelectionFanItem.DefaultMotorTypeCode && p.Parameters.Brand == DefaultMotorBrandCodes[SelectionFanItem.AcSelectionFanItem.DefaultMotorTypeCode] && p.Parameters.IsDefault.Equals("T", StringComparison.OrdinalIgnoreCase));
                }
                // Without a default motor (none flagged, or none of the default type and brand) the
                // row gets no motor group and no motor weight.
                if (motorAccessoryItem != null)
                {
                    // The group holds just this one spec and is checked, so the three-argument
                    // weight routine and the belt request read that spec directly.
                    ACMotorBrandGroupModel aCMotorBrand = new ACMotorBrandGroupModel
                    {
                        GroupName = motorAccessoryItem.Parameters.TypeCode,
                        BrandName = motorAccessoryItem.Parameters.Brand,
                        Specs = new List<ACMotorAccessoryItem>() { motorAccessoryItem.Parameters },
                        SpecsName = new List<string>() { motorAccessoryItem.Parameters.Specs },
                        Checked = true
                    };
                    // Set only when the match is itself flagged default, which the lookups above
                    // require. CurrMotorName later names the motor in the outline dimension
                    // request.
                    if (motorAccessoryItem.Parameters.IsDefault.Equals("T", StringComparison.OrdinalIgnoreCase))
                    {
                        aCMotorBrand.CurrMotorName = motorAccessoryItem.Parameters.MotorFrameSize;
                        aCMotorBrand.CurrSpecsName = motorAccessoryItem.Parameters.Specs;
                    }

                    this.ACMotorBrandGroupModel = aCMotorBrand;
                    motorWeight = Convert.ToDouble(motorAccessoryItem.Parameters.Weight);
                }
            }

            // Reset on every call, so it holds at most one item: the first returned other
            // accessory.
            OtherAccessoryItemList = new List<ACOtherAccessoryItem>();
            var resOtherAccessory = IxbedorAcDll.OtherAccessoryItem(new ACOtherAccessoryRequestModel
            {
                CatergoryCode = SelectionFanItem.AcSelectionFanItem.CatergoryCode,
                FanModelPartNames = SelectionFanItem.AcSelectionFanItem.FanModelPartNames,
            });
            // Requiring Any() lets the lines below take the first item without a null check.
            if (resOtherAccessory != null && resOtherAccessory.Items != null && resOtherAccessory.Items.Any())
            {
                ACOtherAccessoryResults = resOtherAccessory.Items;
                var otherAccessoryItem = ACOtherAccessoryResults.FirstOrDefault();
                OtherAccessoryItemList.Add(otherAccessoryItem.Parameters);
                otherWeight = Convert.ToDouble(otherAccessoryItem.Parameters.Weight);
            }

            string outletCode = "";
            string linkageCode = "";
            var resOutletInfo = IxbedorAcDll.GetOutletModeInfo(new ACOutletModeInfoRequest
            {
                StructuralSchemeName = SelectionFanItem.AcSelectionFanItem.StructuralSchemeName,
            });
            // Both codes come from the first outlet item and stay "" when the call fails or
            // returns no items.
            if (resOutletInfo != null && resOutletInfo.Base.Success && resOutletInfo.Items != null)
            {
                ACOutletModelInfoItems = resOutletInfo.Items;
                linkageCode = ACOutletModelInfoItems.FirstOrDefault()?.LinkageCode ?? "";
                outletCode = ACOutletModelInfoItems.FirstOrDefault()?.OutletCode ?? "";
            }

            //存在机壳的 电机重量需求计算机壳 要触发一下
            var dimension = IxbedorAcDll.GetOutlineDimension(new ACOutlineDimensionRequest
            {
                OutletCode = outletCode,
                LinkageCode = linkageCode,
                FanModelPartNames = SelectionFanItem.AcSelectionFanItem.FanModelPartNames,
                MotorName = ACMotorBrandGroupModel?.CurrMotorName,
            });
            // Stored as returned, replacing any earlier value.
            ACOutlineDimensionItem = dimension;

            // Motor brand, type and spec come from ACMotorBrandGroupModel. It keeps its previous
            // value when no default motor was found above, and these fields are null when it was
            // never set. Candidate belts are limited to the four listed belt types.
            var request = new BeltPulleySelectionRequestModel()
            {
                BeSetFanSpedRt = true,
                SeriesName = SelectionFanItem.AcSelectionFanItem.SeriesName,
                SubType = SelectionFanItem.AcSelectionFanItem.SubType,
                ModelName = SelectionFanItem.AcSelectionFanItem.ModelName,
                HzDataType = hzDataType1,
                FanSpeed = SelectionFanItem.AcSelectionFanItem.FanSpeed,
                MotorPower = SelectionFanItem.AcSelectionFanItem.MotorPower,
                StdFlow = SelectionFanItem.AcSelectionFanItem.AirVolume,
                NormalSdBA = string.IsNullOrEmpty(SelectionFanItem.AcSelectionFanItem.NormalSdBA) ? "0" : SelectionFanItem.AcSelectionFanItem.NormalSdBA,
                TotalPress = SelectionFanItem.AcSelectionFanItem.TotalPressure,
                StaticPress = SelectionFanItem.AcSelectionFanItem.StaticPressure,
                TEFF = SelectionFanItem.AcSelectionFanItem.TEFF,
                Brand = ACMotorBrandGroupModel?.BrandName,
                MotorType = ACMotorBrandGroupModel?.Specs?.FirstOrDefault()?.TypeCode,
                Poles = SelectionFanItem.AcSelectionFanItem.Pole,
                BeltTypes = "SPA,SPB,SPC,SPZ",
                Motor = ACMotorBrandGroupModel?.Specs?.FirstOrDefault()?.Specs,
                UserSetMotorSafeCoff = ACFanSelectionRequestModel.UserSetMotorSafeCoff,
                CenterDistance = SelectionFanItem.AcSelectionFanItem.DefaultCenterDistance,
                IsSmart = true,
                MotorSafeCof = string.IsNullOrEmpty(SelectionFanItem.AcSelectionFanItem.MotorSafeCoff) ? "0" : SelectionFanItem.AcSelectionFanItem.MotorSafeCoff,
                NormalSpeedFlow = SelectionFanItem.AcSelectionFanItem.NormalSpeedFlow,
            };
            var response = IxbedorAcDll.BeltPulleySelection(request);
            if (response != null && response.Base.Success && response.Items != null)
            {
                // Only the first returned selection is kept. An empty but successful Items list
                // makes First() throw InvalidOperationException, and a failed call leaves the
                // previous item in place.
                BeltPulleySelectionItem = response.Items.First().BeltPulleySelectionItem;
            }

            // Same weight rules as CaluActualWeight(); the outline and belt results do not change
            // the weight.
            if (SelectionFanItem.AcSelectionFanItem.StructuralSchemeName == null || (SelectionFanItem.AcSelectionFanItem.StructuralSchemeName.Equals("A", StringComparison.OrdinalIgnoreCase)
                 && !string.IsNullOrEmpty(linkageCode) && linkageCode.Equals("II1", StringComparison.OrdinalIgnoreCase)))
            {
                ActualWeight = fanWeight.ToString("F1");
            }
            else if (!string.IsNullOrEmpty(linkageCode) && (linkageCode.Equals("II1", StringComparison.OrdinalIgnoreCase) || linkageCode.Equals("II2", StringComparison.OrdinalIgnoreCase)
                                   || linkageCode.Equals("II3", StringComparison.OrdinalIgnoreCase)))
            {
                ActualWeight = (fanWeight + motorWeight + baseWeight).ToString("F1");
            }
            else
            {
                ActualWeight = (fanWeight + motorWeight + baseWeight + otherWeight).ToString("F1");
            }
        }

        /// <summary>
        /// Groups ACMotorAccessoryResults by motor type code and then by brand into view groups;
        /// each brand collects its specs in result order. The cached collection is returned unless
        /// it is empty or isUpdateByLanguage forces a rebuild, which re-reads the current language
        /// for type names.
        /// </summary>
        public ObservableCollection<ACMotorAccessortItemGroupModel> ConvertMotorAccessory(bool isUpdateByLanguage = false)
        {
            if (MotorAccessoryItems != null && MotorAccessoryItems.Any() && !isUpdateByLanguage)
            {
                return MotorAccessoryItems;
            }
            // The collection is replaced, not cleared, and no notification is raised, so a binding
            // to the old instance does not see the rebuild. With no motor results the new
            // collection stays empty.
            MotorAccessoryItems = new ObservableCollection<ACMotorAccessortItemGroupModel>();
            if (ACMotorAccessoryResults != null && ACMotorAccessoryResults.Any())
            {
                var motorTypes = ACMotorAccessoryResults.Select(result => result.Parameters.TypeCode).Distinct().ToList();
                // A default type code missing from the results is replaced by the first type
                // found. This writes into the shared catalogue item, so later
                // DefaultMotorBrandCodes lookups in the weight routines use that code too.
                if (!motorTypes.Contains(SelectionFanItem.AcSelectionFanItem.DefaultMotorTypeCode))
                {
                    SelectionFanItem.AcSelectionFanItem.DefaultMotorTypeCode = motorTypes[0];
                }
                var isCn = GlobalData.Instance.Config.Lang.Equals("cn", StringComparison.OrdinalIgnoreCase);
                //生成MotorTypeItem
                var dict = new Dictionary<string, ACMotorAccessortItemGroupModel>();
                int index = 0;
                // index counts every result, not every group, so without default brand codes only
                // the brand of the very first result is checked. Example: results (T1, B1), (T1,
                // B2), (T2, B1) give a T1 group with B1 checked and B2 unchecked, and a T2 group
                // whose B1 is unchecked.
                foreach (var item in ACMotorAccessoryResults)
                {
                    if (!dict.ContainsKey(item.Parameters.TypeCode))
                    {
                        //生成MotorTypeBrandItem

                        var brandItem = new ACMotorBrandGroupModel
                        {
                            GroupName = item.Parameters.TypeCode,
                            BrandName = item.Parameters.Brand,
                            Specs = new List<ACMotorAccessoryItem>() { item.Parameters },
                            SpecsName = new List<string>() { item.Parameters.Specs },

                        };
                        if (DefaultMotorBrandCodes == null || DefaultMotorBrandCodes.Count() == 0)
                        {
                            brandItem.Checked = index == 0;
                        }
                        else
                        {
                            // With default codes, a brand is checked when it is its type's default
                            // brand. A type code missing from the dictionary throws
                            // KeyNotFoundException.
                            brandItem.Checked = DefaultMotorBrandCodes[item.Parameters.TypeCode] == item.Parameters.Brand;
                        }
                        // If several specs of one brand are flagged default, the last one in
                        // result order sets CurrMotorName and CurrSpecsName.
                        if (item.Parameters.IsDefault.Equals("T", StringComparison.OrdinalIgnoreCase))
                        {
                            brandItem.CurrMotorName = item.Parameters.MotorFrameSize;
                            brandItem.CurrSpecsName = item.Parameters.Specs;
                        }
                        // Only the type equal to DefaultMotorTypeCode is checked and shows its
                        // brands; the other types are collapsed.
                        dict[item.Parameters.TypeCode] = new ACMotorAccessortItemGroupModel
                        {
                            TypeName = isCn ? item.Parameters.TypeCnName : item.Parameters.TypeEnName,
                            IsCheckedType = SelectionFanItem.AcSelectionFanItem.DefaultMotorTypeCode == item.Parameters.TypeCode,
                            ShowBrandtVisibility = SelectionFanItem.AcSelectionFanItem.DefaultMotorTypeCode == item.Parameters.TypeCode ? Visibility.Visible : Visibility.Collapsed,
                            Brands = new ObservableCollection<ACMotorBrandGroupModel>()
                            {
                                brandItem
                            }
                        };
                    }
                    else
                    {
                        //生成MotorTypeBrandItem
                        var brandItem = dict[item.Parameters.TypeCode].Brands.FirstOrDefault(p => p.BrandName == item.Parameters.Brand);
                        if (brandItem != null)
                        {
                            brandItem.Specs.Add(item.Parameters);
                            brandItem.SpecsName.Add(item.Parameters.Specs);
                            if (item.Parameters.IsDefault.Equals("T", StringComparison.OrdinalIgnoreCase))
                            {
                                brandItem.CurrMotorName = item.Parameters.MotorFrameSize;
                                brandItem.CurrSpecsName = item.Parameters.Specs;
                            }
                        }
                        else
                        {
                            var newBrandItem = new ACMotorBrandGroupModel
                            {
                                GroupName = item.Parameters.TypeCode,
                                BrandName = item.Parameters.Brand,
                                Specs = new List<ACMotorAccessoryItem>() { item.Parameters },
                                SpecsName = new List<string>() { item.Parameters.Specs },
                            };
                            if (DefaultMotorBrandCodes == null || DefaultMotorBrandCodes.Count() == 0)
                            {
                                newBrandItem.Checked = index == 0;
                            }
                            else
                            {
                                newBrandItem.Checked = DefaultMotorBrandCodes[item.Parameters.TypeCode] == item.Parameters.Brand;
                            }
                            if (item.Parameters.IsDefault.Equals("T", StringComparison.OrdinalIgnoreCase))
                            {
                                newBrandItem.CurrMotorName = item.Parameters.MotorFrameSize;
                                newBrandItem.CurrSpecsName = item.Parameters.Specs;
                            }
                            dict[item.Parameters.TypeCode].Brands.Add(newBrandItem);
                        }
                    }
                    index++;
                }

                foreach (var item in dict)
                {
                    MotorAccessoryItems.Add(item.Value);
                }
            }
            return MotorAccessoryItems;
        }

        /// <summary>
        /// CustomInfo and ProjectInfo both start as the Lang.Default resource text.
        /// </summary>
        public string CustomInfo { get; set; } = Lang.Default;

        public string ProjectInfo { get; set; } = Lang.Default;
    }
}
