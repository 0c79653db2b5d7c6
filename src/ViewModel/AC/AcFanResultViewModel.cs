/*
 * Keeps two result lists, normal and engineering, and shows a copy of one of them in DataList
 * according to EngineeringSelection. The selection list and smart runs add rows through
 * AddResults, and a smart run's earlier rows are removed first. Report, quotation, tick-all and
 * project saving all work on the shown list only. Opening a project restores each list it contains
 * and then refreshes the view.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using HandyControl.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DalnoRio.Data;
using DalnoRio.Model;
using DalnoRio.Model.AC;
using DalnoRio.Properties.Langs;
using DalnoRio.Tools;
using DalnoRio.Tools.Report;

namespace DalnoRio.ViewModel.AC
{
    /// <summary>
    /// The AC result page: the fans chosen in the selection list and the smart-selection rows,
    /// kept apart for normal and engineering selection. The ticked rows go to the PDF report or
    /// the quotation workbook; the list goes to a project file and back.
    /// </summary>
    public class AcFanResultViewModel : ViewModelFanBase<ACFanDisplayModel>
    {
        /// <summary>
        /// These are the backing lists. DataList is always a fresh copy of one of them, so
        /// reordering or replacing DataList leaves them intact.
        /// </summary>
        private readonly List<ACFanDisplayModel> acResults = new List<ACFanDisplayModel>();
        private readonly List<ACFanDisplayModel> engineerResults = new List<ACFanDisplayModel>();

        public AcFanResultViewModel() : base()
        {
            // Both messages set the flag, and setting it refreshes the shown list.
            Messenger.Default.Register<ACFanSelectionRequestModel>(this, MessageToken.AcSelectionRequestModel, p => EngineeringSelection = p.EngineeringSelection);
            Messenger.Default.Register<string>(this, MessageToken.AcSelectionType, p => EngineeringSelection = p);
        }

        private string engineeringSelection = "false";

        /// <summary>
        /// "true" shows the engineering results, anything else the normal ones.
        /// </summary>
        public string EngineeringSelection
        {
            get => engineeringSelection;
            set
            {
                engineeringSelection = value;
                Refresh();
            }
        }

        private bool isAllChecked;

        /// <summary>
        /// State of the tick-all box only; rows are ticked by CheckAllCommand.
        /// </summary>
        public bool IsAllChecked
        {
            get => isAllChecked;
            set => Set(ref isAllChecked, value);
        }

        /// <summary>
        /// Only the shown rows are ticked or cleared; the hidden list keeps its rows' ticks.
        /// </summary>
        public RelayCommand CheckAllCommand => new RelayCommand(() => DataList.ForEach(p => p.Checked = IsAllChecked));

        public RelayCommand ReportCommand => new RelayCommand(OutputReport);

        public RelayCommand QuotationCommand => new RelayCommand(OutputQuotation);

        public RelayCommand SaveCommand => new RelayCommand(SaveProject);

        public RelayCommand OpenCommand => new RelayCommand(OpenProject);

        /// <summary>
        /// Adds the rows not yet in the normal or engineering results; the replaced rows (an earlier
        /// smart run) leave first.
        /// </summary>
        public void AddResults(IEnumerable<ACFanDisplayModel> rows, bool engineering, List<ACFanDisplayModel> replaced = null)
        {
            // Example: if normal results hold A and B and a new smart run sends C with replaced =
            // [A], A is removed, then C is added, giving B and C. Rows already present are not
            // added twice.
            var list = engineering ? engineerResults : acResults;
            list.RemoveAll(p => replaced?.Contains(p) == true);
            // The filter reads list while AddRange writes to it, so ToList takes a snapshot first;
            // a lazy sequence would be changed while it is being enumerated.
            list.AddRange(rows.Where(p => !list.Contains(p)).ToList());
            Refresh();
        }

        private void Refresh()
        {
            // A new list instance is created on each refresh rather than handing out the backing
            // list.
            DataList = new List<ACFanDisplayModel>(EngineeringSelection == "true" ? engineerResults : acResults);
        }

        private List<ACFanDisplayModel> TickedRows()
        {
            // Ticks are read from the shown list, so ticked rows of the other selection type are
            // not exported.
            var rows = DataList.Where(p => p.Checked).ToList();
            if (!rows.Any())
                Growl.Warning(new GrowlInfo { Message = Lang.ReminOfNoFanSelectionResult, WaitTime = 1 });
            return rows;
        }

        private static string SaveFilePath(string name, string filter)
        {
            // The suggested name gets a timestamp to the second. Cancelling returns null, and
            // callers then stop.
            var sfd = new System.Windows.Forms.SaveFileDialog { FileName = name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss"), Filter = filter };
            return sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK ? sfd.FileName : null;
        }

        /// <summary>
        /// One PDF page per ticked fan, laid out by its drive kind.
        /// </summary>
        private void OutputReport()
        {
            var rows = TickedRows();
            // The dialog opens only when something is ticked, so a null path means either no rows
            // or a cancelled dialog.
            var path = rows.Any() ? SaveFilePath("AcFanReport", "PDF (*.pdf)|*.pdf") : null;
            if (path == null)
                return;
            new AcFanReportPdf().Run(rows, path);
            Growl.Info(new GrowlInfo { Message = Lang.ExportSuccess, WaitTime = 1 });
        }

        /// <summary>
        /// The quotation workbook: the ticked fans, their motors and other accessories, and their
        /// belt pulley sets, each row's values in its sheet's header order. Prices are filled only
        /// with the price permission.
        /// </summary>
        private void OutputQuotation()
        {
            var rows = TickedRows();
            var path = rows.Any() ? SaveFilePath("AcQuotation", "Excel Files (*.xlsx)|*.xlsx") : null;
            if (path == null)
                return;
            // The language decides whether accessory types are written with their Chinese or
            // English names.
            var isCn = GlobalData.Instance.Config.Lang.Equals("cn", StringComparison.OrdinalIgnoreCase);
            var fans = new List<Dictionary<string, string>>();
            var accessories = new List<Dictionary<string, string>>();
            var belts = new List<Dictionary<string, string>>();
            int i = 0;
            // Every row's flow and pressure are converted with the first ticked row's units. Rows
            // chosen under other units still use these.
            var request = rows.First().ACFanSelectionRequestModel;
            foreach (var row in rows)
            {
                // i numbers the fan sheet only. The accessory and belt sheets number their rows by
                // their own list counts, across all fans.
                i++;
                var fan = row.SelectionFanItem.AcSelectionFanItem;
                // Keys are the sheet's header texts. Weight prefers the assembled ActualWeight
                // over the catalogue Weight. With a quantity of 1, unit price and subtotal are the
                // same value.
                var fanRow = new Dictionary<string, string>
                {
                    ["序号"] = i.ToString(), ["设备编号"] = row.EquipmentNo ?? "", ["设备类型"] = fan.CatergoryName ?? "",
                    ["流量"] = UnitHelper.ConvertQReturn(Convert.ToDouble(row.AirVolume), request?.QUnit).ToString("F0"),
                    ["全压"] = UnitHelper.ConvertPsReturn(Convert.ToDouble(row.TotalPress), request?.PsOrPtUnit).ToString("F0"),
                    ["静压"] = UnitHelper.ConvertPsReturn(Convert.ToDouble(row.StaticPress), request?.PsOrPtUnit).ToString("F0"),
                    ["风机型号"] = row.FullName ?? "", ["风机品牌"] = fan.SeriesName ?? "", ["电机功率/极数"] = row.MotorPower + "/" + fan.Pole,
                    ["电气特性"] = fan.ElectricalCharacteristics ?? "", ["风机转速"] = row.FanSpeedDisplay, ["出口风速"] = row.OutVelocityDisplay,
                    ["全压效率％"] = row.TEFFDisplay, ["轴功率"] = row.InnerPowerDisplay, ["噪声LpA,1m"] = fan.LpA ?? "", ["噪声Lw(A)"] = fan.dBA ?? "",
                    ["63 Hz"] = fan.dBA_1 ?? "", ["125 Hz"] = fan.dBA_2 ?? "", ["250 Hz"] = fan.dBA_3 ?? "", ["500 Hz"] = fan.dBA_4 ?? "",
                    ["1k Hz"] = fan.dBA_5 ?? "", ["2k Hz"] = fan.dBA_6 ?? "", ["4k Hz"] = fan.dBA_7 ?? "", ["8k Hz"] = fan.dBA_8 ?? "",
                    ["整机重量Kg"] = row.ActualWeight ?? row.Weight ?? "", ["外形尺寸"] = row.ACOutlineDimensionItem?.LWH ?? "", ["数量（台）"] = "1",
                    ["单价（元）"] = GlobalData.Instance.HasPermission ? row.PriceDisplay : "",
                    ["小计(元)"] = GlobalData.Instance.HasPermission ? row.PriceDisplay : "",
                    ["图纸文件名"] = row.ACOutlineDimensionItem?.FileName ?? "", ["备注"] = row.Remark ?? "",
                };
                fans.Add(fanRow);

                var motor = row.ACMotorBrandGroupModel;
                // Each accessory becomes a tuple of type, brand, spec and count. A missing
                // accessory list gives no rows rather than failing.
                var accessoryRows = (row.OtherAccessoryItemList ?? new List<ACOtherAccessoryItem>()).Select(p => (type: isCn ? p.TypeCnName : p.TypeEnName, p.Brand, p.Specs, p.Count)).ToList();
                // The motor is put first with a count of "1", taking its type name from the
                // brand's first spec.
                if (motor != null)
                    accessoryRows.Insert(0, (type: isCn ? motor.Specs?.FirstOrDefault()?.TypeCnName : motor.Specs?.FirstOrDefault()?.TypeEnName, motor.BrandName, motor.CurrSpecsName, "1"));
                foreach (var accessory in accessoryRows)
                {
                    accessories.Add(new Dictionary<string, string>
                    {
                        ["序号"] = (accessories.Count + 1).ToString(), ["设备编号"] = row.EquipmentNo ?? "", ["风机型号"] = row.FullName ?? "",
                        ["配件类型"] = accessory.type ?? "", ["配件品牌"] = accessory.Brand ?? "", ["配件规格"] = accessory.Specs ?? "",
                        ["配件数量"] = accessory.Count ?? "", ["备注"] = "",
                    });
                }

                var belt = row.BeltPulleySelectionItem;
                // Fans with no chosen belt pulley set get no row on the belt sheet.
                if (belt != null)
                {
                    belts.Add(new Dictionary<string, string>
                    {
                        ["序号"] = (belts.Count + 1).ToString(), ["设备编号"] = row.EquipmentNo ?? "", ["风机型号"] = row.FullName ?? "",
                        ["电机皮带轮"] = belt.MotorDiam ?? "", ["电机皮带轮锥套"] = belt.MotorConeSleeve ?? "",
                        ["风机皮带轮"] = belt.FanDiam ?? "", ["风机皮带轮锥套"] = belt.FanConeSleeve ?? "",
                        ["皮带型号"] = belt.BeltType ?? "", ["皮带根数"] = belt.BeltCount ?? "",
                        ["配件品牌"] = motor?.BrandName ?? "", ["配件规格"] = motor?.CurrSpecsName ?? "", ["基座号"] = motor?.CurrMotorName ?? "",
                        ["中心距"] = belt.CenterDistance ?? "", ["出风类型"] = row.OutletModelInfoItem?.OutletName ?? "",
                    });
                }
            }
            // The units are passed so the sheet headers match the converted values. File.Create
            // overwrites an existing file, and the using block closes it after writing.
            var workbook = ExcelHelper.AcBuildSwitchData(fans, accessories, belts, request?.QUnit, request?.PsOrPtUnit);
            using (var stream = File.Create(path))
            {
                workbook.Write(stream);
            }
            Growl.Info(new GrowlInfo { Message = Lang.ExportSuccess, WaitTime = 1 });
        }

        /// <summary>
        /// Writes the shown list as the normal or engineering results of a project file.
        /// </summary>
        private void SaveProject()
        {
            var file = new SaveProjectFile();
            // Only the shown list is saved. The other result property of the file stays unset.
            if (EngineeringSelection == "true")
                file.AcEngineerFanSelectionResult = DataList;
            else
                file.AcFanSelectionResult = DataList;
            if (FileHelper.SaveFileDta("AcFanResult", JsonConvert.SerializeObject(file, SaveProjectFile.JsonSettings)))
                Growl.Info(new GrowlInfo { Message = Lang.SaveSuccess, WaitTime = 1 });
        }

        /// <summary>
        /// Restores the normal and engineering results a project file holds.
        /// </summary>
        private void OpenProject()
        {
            var text = FileHelper.OpenFileDta();
            // Empty text, as when nothing is chosen, leaves the lists untouched.
            if (string.IsNullOrEmpty(text))
                return;
            var file = JsonConvert.DeserializeObject<SaveProjectFile>(text, SaveProjectFile.JsonSettings);
            // Each list is replaced only when the file contains it, so a file with just normal
            // results keeps the current engineering results.
            if (file?.AcFanSelectionResult != null)
            {
                acResults.Clear();
                acResults.AddRange(file.AcFanSelectionResult);
            }
            if (file?.AcEngineerFanSelectionResult != null)
            {
                engineerResults.Clear();
                engineerResults.AddRange(file.AcEngineerFanSelectionResult);
            }
            Refresh();
        }
    }
}
