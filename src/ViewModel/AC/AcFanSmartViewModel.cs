using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using HandyControl.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DalnoRio.Dll;
using DalnoRio.Model.AC;
using DalnoRio.Properties.Langs;
using DalnoRio.Tools;

namespace DalnoRio.ViewModel.AC
{
    /// <summary>
    /// AC smart (batch) and engineering selection: rows pasted or imported in the template's column
    /// order, shared conditions from the base request, one selection per row; the fans found go to
    /// the AC result page.
    /// </summary>
    public class AcFanSmartViewModel : ViewModelBase
    {
        /// <summary>
        /// The rows of the last run, replaced on the result page by the next run.
        /// </summary>
        private List<ACFanDisplayModel> smartResults = new List<ACFanDisplayModel>();

        public AcFanSmartViewModel()
        {
            Messenger.Default.Register<ACFanSelectionRequestModel>(this, MessageToken.AcSelectionRequestModel, p => EngineeringSelection = p.EngineeringSelection);
            Messenger.Default.Register<string>(this, MessageToken.AcSelectionType, p => EngineeringSelection = p);
            Messenger.Default.Register<bool>(this, MessageToken.RefreshAcSmartSelectionRequestModel, p =>
            {
                RaisePropertyChanged(nameof(AcSmartSelectionBaseRequestModel));
                Selection();
            });
        }

        public AcSmartSelectionBaseRequest AcSmartSelectionBaseRequestModel { get; } = new AcSmartSelectionBaseRequest();

        private string engineeringSelection = "false";

        /// <summary>
        /// "true" for engineering selection (the project template, engineering results).
        /// </summary>
        public string EngineeringSelection
        {
            get => engineeringSelection;
            set => Set(ref engineeringSelection, value);
        }

        public List<string> HzValues { get; } = new List<string> { "50", "60" };

        private List<AcSmartSelectionRequestModel> smartRequestList = new List<AcSmartSelectionRequestModel>();

        public List<AcSmartSelectionRequestModel> SmartRequestList
        {
            get => smartRequestList;
            set => Set(ref smartRequestList, value);
        }

        public RelayCommand ImportCommand => new RelayCommand(Import);

        /// <summary>
        /// Runs the rows and shows the result page.
        /// </summary>
        public RelayCommand SelectionCommand => new RelayCommand(() =>
        {
            Selection();
            Messenger.Default.Send(AssemblyHelper.CreateInternalInstance("UserControl.AC.FanResult"), MessageToken.LoadShowContent);
            Messenger.Default.Send("UserControl.AC.FanResult", MessageToken.SettingAcCurrPage);
        });

        /// <summary>
        /// Reads tab-separated rows (as copied from the template) into requests.
        /// </summary>
        public void SettingPasteContent(string content)
        {
            SmartRequestList = content.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Select((line, i) => CreateRequest(line.Split('\t'), i + 1)).ToList();
        }

        /// <summary>
        /// Reads the rows of an .xlsx or .xls file made from the template.
        /// </summary>
        private void Import()
        {
            var ofd = new System.Windows.Forms.OpenFileDialog { Filter = "Excel Files (*.xlsx;*.xls)|*.xlsx;*.xls" };
            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            DataTable table = ofd.FileName.EndsWith(".xls", StringComparison.OrdinalIgnoreCase) ? ExcelHelper.ImportExcelFile(ofd.FileName) : ExcelHelper.ImportExcelFileForXlsx(ofd.FileName);
            SmartRequestList = table.Rows.Cast<DataRow>().Select((row, i) => CreateRequest(row.ItemArray.Select(p => p.ToString()).ToArray(), i + 1)).ToList();
        }

        /// <summary>
        /// One row in the template's column order: equipment no., category, usage, flow (m³/h),
        /// total pressure, static pressure (Pa), series, fan model, motor brand, motor spec, motor
        /// power, centre distance, its limitation, power, noise, double fan, count, remark.
        /// </summary>
        private AcSmartSelectionRequestModel CreateRequest(string[] cells, int index)
        {
            string Cell(int i) => i < cells.Length ? cells[i].Trim() : "";
            var request = new AcSmartSelectionRequestModel
            {
                Index = index,
                EquipmentNo = Cell(0),
                DesignCatergory = Cell(1),
                DesignUsage = Cell(2),
                DesignFlow = Cell(3),
                DesignTPress = Cell(4),
                DesignSPress = Cell(5),
                DesignSeries = Cell(6),
                DesignFanModel = Cell(7),
                DesignMotorBrand = Cell(8),
                DesignMotorSpec = Cell(9),
                DesignMotorPower = Cell(10),
                DesignCentreDistance = Cell(11),
                DesignCentreDistanceLimitation = Cell(12),
                DesignPower = Cell(13),
                DesignNoise = Cell(14),
                DesignDoubleFan = Cell(15),
                DesignDoubleFanDisplay = Cell(15),
                Cnt = Cell(16),
                Remark = Cell(17),
            };
            SetBaseValues(request);
            return request;
        }

        /// <summary>
        /// The values shared by every row; frequencies coded as ConvertParams codes them.
        /// </summary>
        private void SetBaseValues(AcSmartSelectionRequestModel request)
        {
            var b = AcSmartSelectionBaseRequestModel;
            b.HzDataType1 = b.HzDataType1Value == "50" ? "0" : "1";
            b.HzDataType2 = b.HzDataType2Value == "50" ? "0" : "1";
            request.AirDensity = b.AirDensity;
            request.HzDataType1 = b.HzDataType1;
            request.HzDataType2 = b.HzDataType2;
            request.NormalFanSpeed = b.NormalFanSpeed;
            request.IsProjectFan = EngineeringSelection == "true" ? "true" : "false";
            request.MotorSafeCoff = "0";
            request.UserSetMotorSafeCoff = "false";
            request.DbPLimitRS = b.DbPLimitRS;
            request.DbMotorSpdMin = b.dbMotorSpdMin;
            request.DbMotorSpdMax = b.dbMotorSpdMax;
            request.OutVelocityIndex = b.OutVelocityIndex.ToString();
            request.EfficiencyIndex = b.EfficiencyIndex.ToString();
            request.NoiseIndex = b.NoiseIndex.ToString();
        }

        /// <summary>
        /// Selects a fan for every row and builds its result row as the AC list does, with motor,
        /// accessories, outline and belt pulleys; rows without a fan, or whose flow or pressure is
        /// not a number, are named in a warning.
        /// </summary>
        private void Selection()
        {
            if (!SmartRequestList.Any())
                return;
            var b = AcSmartSelectionBaseRequestModel;
            var rows = new List<ACFanDisplayModel>();
            var messages = new List<string>();
            foreach (var request in SmartRequestList)
            {
                SetBaseValues(request);
                var isPt = !string.IsNullOrEmpty(request.DesignTPress);
                bool hasQ = double.TryParse(request.DesignFlow, out _), hasP = double.TryParse(isPt ? request.DesignTPress : request.DesignSPress, out _);
                if (!hasQ || !hasP)
                {
                    messages.Add(request.Index + " " + request.EquipmentNo + ": " + (hasQ ? Lang.CheckStaticPressureTips : Lang.CheckAirVolumeTips));
                    continue;
                }
                var response = IxbedorAcDll.SmartSelection(request);
                var item = response?.Base != null && response.Base.Success ? response.Items?.FirstOrDefault() : null;
                if (item == null)
                {
                    messages.Add(request.Index + " " + request.EquipmentNo + ": " + response?.Base?.Message);
                    continue;
                }
                var selectionRequest = new ACFanSelectionRequestModel
                {
                    EquipmentNo = request.EquipmentNo,
                    EngineeringSelection = request.IsProjectFan,
                    DesignCatergory = request.DesignCatergory,
                    Usage = request.DesignUsage,
                    SeriesNames = request.DesignSeries,
                    AirDensity = b.AirDensity,
                    Altitude = b.Altitude,
                    Temperature = b.Temperature,
                    HzDataType1Value = b.HzDataType1Value,
                    HzDataType2Value = b.HzDataType2Value,
                    SinglePower = b.SinglePower,
                    ThreePower = b.ThreePower,
                    IsSmart = "true",
                    InputQValue = request.DesignFlow,
                    InputPsOrPt = isPt ? Lang.Pt : Lang.Ps,
                    InputPsOrPtValue = isPt ? request.DesignTPress : request.DesignSPress,
                };
                selectionRequest.ConvertParams();
                var row = AcFanDataListViewModel.CreateRow(rows.Count + 1, selectionRequest, item, true);
                row.Remark = request.Remark;
                row.SmartCaluActualWeight(b.HzDataType1);
                rows.Add(row);
            }
            ViewModelLocator.Instance.ACFanResult.AddResults(rows, EngineeringSelection == "true", smartResults);
            smartResults = rows;
            if (messages.Any())
                Growl.Warning(new GrowlInfo { Message = Lang.ReminOfNoFanSelectionResult + "\n" + string.Join("\n", messages), WaitTime = 3 });
        }
    }
}
