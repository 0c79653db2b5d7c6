/*
 * Turns the shared list of fan selection results into rows for a comparison table and tells other
 * views which fan is current. The constructor subscribes to two messenger tokens. A result-changed
 * message rebuilds the rows from GlobalData.Instance.EcFanCurrSelectionItemResult. A reset message
 * empties both the rows and that shared list. Each rebuild finds the best value of each column
 * across all results, colours the matching cells, then makes the first row current and broadcasts
 * it. Clicking a row goes through RowSelectionCommand, which marks that row current and broadcasts
 * it on the same two tokens.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using HandyControl.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DalnoRio.Model;
using DalnoRio.Data;
using DalnoRio.Dll.Model;
using DalnoRio.Properties.Langs;

namespace DalnoRio.ViewModel.EC
{
    public class FanDataListViewModel : ViewModelFanBase<FanDisplayModel>
    {
        public FanDataListViewModel() : base()
        {

            // The handler reads its rows from the global result list, not from the message, so
            // that list must be filled before this token is sent.
            Messenger.Default.Register<SelectionRequest>(this, MessageToken.EcSelectionResultChanged, SelectionResultChanged);
            // The bool payload is ignored. Replacing the shared list with an empty one means the
            // next result-changed message takes the warning branch until new results are stored.
            Messenger.Default.Register<bool>(this, MessageToken.EcFanSelectionReset, (p) =>
            {
                this.DataList = new();
                GlobalData.Instance.EcFanCurrSelectionItemResult = new();
            });
            // These header labels are set once here and nothing in this class changes them
            // afterwards.
            this.CurrHeaderPUnit = "静压";
            this.CurrHeaderQUnit = "流量";
        }

        #region property

        bool checkAll;

        /// <summary>
        /// Set raises a property-changed notification only when the value actually differs.
        /// </summary>
        public bool CheckAll
        {
            get { return checkAll; }
            set { Set(ref checkAll, value); }
        }

        private string currHeaderPUnit;

        public string CurrHeaderPUnit
        {
            get { return currHeaderPUnit; }
            set { Set(ref currHeaderPUnit, value); }
        }

        private string currHeaderQUnit;

        public string CurrHeaderQUnit
        {
            get { return currHeaderQUnit; }
            set { Set(ref currHeaderQUnit, value); }
        }

        #endregion property

        #region 通讯
        /// <summary>
        /// inputRequest only supplies conditions and units that are copied into every row; the rows
        /// themselves come from the shared result list.
        /// </summary>
        void SelectionResultChanged(SelectionRequest inputRequest)
        {
            #region 提示
            // This guard returns before the Min/Max calls below, which would throw on an empty
            // sequence. It sends an empty FanDisplayModel on the first token only, so listeners
            // show nothing selected.
            if (GlobalData.Instance.EcFanCurrSelectionItemResult == null || !GlobalData.Instance.EcFanCurrSelectionItemResult.Any())
            {
                this.DataList = new List<FanDisplayModel>();
                this.FanItemList = new List<SelectionItem>();
                this.SelectedItem = new();
                Messenger.Default.Send(SelectedItem, MessageToken.EcSelectionFanModel);
                Growl.Warning(new GrowlInfo() { Message = Lang.CheckFanSelectResultTips, WaitTime = 1 });
                return;
            }
            #endregion

            List<FanDisplayModel> rows = new();

            // Best values are computed once before the loop, and cells match them with exact ==,
            // so tied rows are all highlighted. Lower is best except for Pt, ntcmi and nscmi,
            // where higher is best.
            double minWcmi = GlobalData.Instance.EcFanCurrSelectionItemResult.Min(p => p.OperatingPoint.Wcmi);
            double minI = GlobalData.Instance.EcFanCurrSelectionItemResult.Min(p => p.OperatingPoint.I);
            int minN = GlobalData.Instance.EcFanCurrSelectionItemResult.Min(p => p.OperatingPoint.N);
            double minCV = GlobalData.Instance.EcFanCurrSelectionItemResult.Min(p => p.ControlVoltage);
            double maxNscmi = GlobalData.Instance.EcFanCurrSelectionItemResult.Max(p => p.OperatingPoint.nscmi);
            double maxNtcmi = GlobalData.Instance.EcFanCurrSelectionItemResult.Max(p => p.OperatingPoint.ntcmi);
            double minQ = GlobalData.Instance.EcFanCurrSelectionItemResult.Min(p => p.OperatingPoint.Q);
            double MaxPt = GlobalData.Instance.EcFanCurrSelectionItemResult.Max(p => p.OperatingPoint.Pt);
            double MinPv = GlobalData.Instance.EcFanCurrSelectionItemResult.Min(p => p.OperatingPoint.Pv);
            double MinLwAIn = GlobalData.Instance.EcFanCurrSelectionItemResult.Min(p => p.OperatingPoint.In_SWL.LwA);
            double MinLwAOut = GlobalData.Instance.EcFanCurrSelectionItemResult.Min(p => p.OperatingPoint.Out_SWL.LwA);
            // Both sound-pressure minima read the LwA member of In_SPL/Out_SPL.
            double MinLpAIn = GlobalData.Instance.EcFanCurrSelectionItemResult.Min(p => p.OperatingPoint.In_SPL.LwA);
            double MinLpAOut = GlobalData.Instance.EcFanCurrSelectionItemResult.Min(p => p.OperatingPoint.Out_SPL.LwA);
            // i is a 1-based row number. Colour tables are indexed with i - 1, and any row past
            // the fifteenth reuses the last colour. For example, row 16 gives 15 > 14, so it takes
            // Last().
            int i = 0;
            foreach (var item in GlobalData.Instance.EcFanCurrSelectionItemResult)
            {
                i++;
                // Values are rounded to two places and then formatted, so 12.345 becomes 12.35 and
                // then "12.4" under F1. Q is multiplied by 3600 before F0, so 0.5 becomes "1800".
                // The smallest Q is marked red, not green. Density, Altitude and Temperature use
                // .Value, so each must be set on the request. Only the first row starts checked.
                FanDisplayModel row = new FanDisplayModel()
                {
                    SelectionItem = item,
                    PowerVoltageRange = item.Model.Power,
                    FanType = item.FanType,
                    FanSeries = inputRequest.SeriesName,
                    ControlVoltage = Math.Round(item.ControlVoltage, 2).ToString("F1"),
                    CVColor = item.ControlVoltage == minCV ? Brushes.Green : Brushes.Black,
                    Density = inputRequest.Density.Value.ToString("F2"),
                    Altitude = inputRequest.Altitude.Value.ToString("F2"),
                    Temperature = inputRequest.Temperature.Value.ToString("F2"),
                    NameSolidColor = (i - 1) > 14 ? GlobalData.Instance.Config.SolidColorBrushs.Last() : GlobalData.Instance.Config.SolidColorBrushs[i - 1],
                    LineColor = (i - 1) > 14 ? GlobalData.Instance.Config.GlobalRgbColors.Last() : GlobalData.Instance.Config.GlobalRgbColors[i - 1],
                    NameColor = (i - 1) > 14 ? GlobalData.Instance.Config.GlobalColors.Last() : GlobalData.Instance.Config.GlobalColors[i - 1],
                    Index = i,
                    Name = item.Model.Name,
                    Q = Math.Round(item.OperatingPoint.Q * 3600, 2).ToString("F0"),
                    QUnit = inputRequest.QUnit,
                    QColor = item.OperatingPoint.Q == minQ ? Brushes.Red : Brushes.Black,
                    Pt = Math.Round(item.OperatingPoint.Pt, 2).ToString("F1"),
                    PtColor = item.OperatingPoint.Pt == MaxPt ? Brushes.Green : Brushes.Black,
                    Pv = Math.Round(item.OperatingPoint.Pv, 2).ToString("F1"),
                    PvColor = item.OperatingPoint.Pv == MinPv ? Brushes.Green : Brushes.Black,
                    Ps = Math.Round(item.OperatingPoint.Ps, 2).ToString("F1"),
                    PsUnit = inputRequest.PsOrPtUnit,
                    PsColor = Brushes.Black,
                    Wcmi = Math.Round(item.OperatingPoint.Wcmi, 2).ToString("F2"),
                    WcmiColor = item.OperatingPoint.Wcmi == minWcmi ? Brushes.Green : Brushes.Black,
                    Ntcmi = Math.Round(item.OperatingPoint.ntcmi, 2).ToString("F1"),
                    NtcmiColor = item.OperatingPoint.ntcmi == maxNtcmi ? Brushes.Green : Brushes.Black,
                    Nscmi = Math.Round(item.OperatingPoint.nscmi, 2).ToString("F1"),
                    NscmiColor = item.OperatingPoint.nscmi == maxNscmi ? Brushes.Green : Brushes.Black,
                    I = Math.Round(item.OperatingPoint.I, 2).ToString("F2"),
                    IColor = item.OperatingPoint.I == minI ? Brushes.Green : Brushes.Black,
                    N = item.OperatingPoint.N,
                    NColor = item.OperatingPoint.N == minN ? Brushes.Green : Brushes.Black,
                    LpAIn = Math.Round(item.OperatingPoint.In_SPL.LwA, 2).ToString("F1"),
                    LpAInColor = item.OperatingPoint.In_SPL.LwA == MinLpAIn ? Brushes.Green : Brushes.Black,
                    LpAOut = Math.Round(item.OperatingPoint.Out_SPL.LwA, 2).ToString("F1"),
                    LpAOutColor = item.OperatingPoint.Out_SPL.LwA == MinLpAOut ? Brushes.Green : Brushes.Black,
                    LwAIn = Math.Round(item.OperatingPoint.In_SWL.LwA, 2).ToString("F1"),
                    LwAInColor = item.OperatingPoint.In_SWL.LwA == MinLwAIn ? Brushes.Green : Brushes.Black,
                    LwAOut = Math.Round(item.OperatingPoint.Out_SWL.LwA, 2).ToString("F1"),
                    LwAOutColor = item.OperatingPoint.Out_SWL.LwA == MinLwAOut ? Brushes.Green : Brushes.Black,
                    Checked = i == 1,
                    IsWall = inputRequest.IsWall,
                    FanCount = item.Count,
                    FanHorizontalCount = item.HorizontalCount,
                    FanVerticalCount = item.VerticalCount,
                    WallLayOut = string.Format("{0} * {1}", item.HorizontalCount, item.VerticalCount),
                    WallSpaceWidth = inputRequest.SpaceWidth,
                    WallSpaceHeight = inputRequest.SpaceHeight
                };
                // Rows are collected locally and assigned in one step after the loop, so the bound
                // table sees a single change.
                rows.Add(row);
            }
            DataList = rows;
            // FanItemList refers to the same list object as the global result, so changes to
            // either one show in the other.
            FanItemList = GlobalData.Instance.EcFanCurrSelectionItemResult;
            // First() cannot fail here because the guard returned early for an empty result.
            SelectedItem = rows.First();
            // A rebuild announces the first row on both tokens, the same way a click on a row
            // does.
            Messenger.Default.Send(SelectedItem, MessageToken.EcSelectionFanModel);
            Messenger.Default.Send(SelectedItem, MessageToken.EcCheckBoxSelectionFanModel);
        }
        #endregion 通讯

        #region command

        /// <summary>
        /// These are plain auto-properties that raise no change notification, so only explicit
        /// messages tell other views about a new selection.
        /// </summary>
        public List<SelectionItem> FanItemList { get; set; }
        public FanDisplayModel SelectedItem { get; set; }
        /// <summary>
        /// The expression body builds a new RelayCommand on every read of the property.
        /// </summary>
        public RelayCommand<object> RowSelectionCommand => new RelayCommand<object>(RowSelection);
        void RowSelection(object parameter)
        {
            // Parameters that are not rows are ignored silently.
            if (parameter is not FanDisplayModel row) return;
            // Only the clicked row is set checked. Any other row keeps its current Checked value.
            row.Checked = true;
            SelectedItem = row;
            Messenger.Default.Send(SelectedItem, MessageToken.EcSelectionFanModel);
            Messenger.Default.Send(SelectedItem, MessageToken.EcCheckBoxSelectionFanModel);
        }
        #endregion command
    }
}
