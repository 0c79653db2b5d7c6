using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using HandyControl.Controls;
using HandyControl.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DalnoRio.Dll;
using DalnoRio.Dll.Model;
using DalnoRio.Properties.Langs;
using DalnoRio.Tools;

namespace DalnoRio.ViewModel.EC
{
    /// <summary>
    /// One row of the batch: the duty read from the template or the clipboard (Q in the request's
    /// QUnit, P in its PsOrPtUnit) and the best fan found for it, or why none was.
    /// </summary>
    public class EcSmartRowModel
    {
        public int Index { get; set; }
        public string EquipmentNo { get; set; }
        public double Q { get; set; }
        public double P { get; set; }

        public string FanName { get; set; }
        public string FanQ { get; set; }
        public string FanPs { get; set; }
        public string FanPt { get; set; }
        public string FanWcmi { get; set; }
        public string FanNscmi { get; set; }
        public int FanN { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// EC smart (batch) selection: rows of duties, selected one by one under the shared air
    /// conditions, each showing its best fan (the one drawing the least power at its duty).
    /// </summary>
    public class EcFanSmartViewModel : ViewModelFanBase<EcSmartRowModel>
    {
        public EcFanSmartViewModel() : base()
        {
            Messenger.Default.Register<bool>(this, MessageToken.RefreshEcSmartSelectionRequestModel, p =>
            {
                RaisePropertyChanged(nameof(SelectionFanRequestModel));
                Selection();
            });
        }

        /// <summary>
        /// The air conditions, units and pressure type shared by every row.
        /// </summary>
        public SelectionRequest SelectionFanRequestModel { get; } = new SelectionRequest();

        public RelayCommand SelectionCommand => new RelayCommand(Selection);

        public RelayCommand ImportCommand => new RelayCommand(Import);

        /// <summary>
        /// Rows copied from a spreadsheet: rows split by \r\n, cells by tab, in the template's
        /// column order (equipment no., flow, pressure).
        /// </summary>
        public void SettingPasteContent(string content)
        {
            DataList = ReadRows(content.Split(new[] { "\r\n" }, StringSplitOptions.None).Select(p => p.Split('\t')));
        }

        private void Import()
        {
            var ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.Filter = "Excel Files (*.xlsx;*.xls)|*.xlsx;*.xls";
            ofd.Title = Lang.SmartTemplateImport;
            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            DataTable dt = Path.GetExtension(ofd.FileName).Equals(".xls", StringComparison.OrdinalIgnoreCase)
                ? ExcelHelper.ImportExcelFile(ofd.FileName)
                : ExcelHelper.ImportExcelFileForXlsx(ofd.FileName);
            DataList = ReadRows(dt.Rows.Cast<DataRow>().Select(p => p.ItemArray.Select(c => c.ToString()).ToArray()));
        }

        /// <summary>
        /// The skipped rows of the last read, each its equipment no. and why, for the selection's warning.
        /// </summary>
        private List<string> skippedRows = new List<string>();

        /// <summary>
        /// Rows whose flow or pressure is not a number (e.g. copied header rows) are skipped and
        /// named in the selection's warning.
        /// </summary>
        private List<EcSmartRowModel> ReadRows(IEnumerable<string[]> rows)
        {
            var list = new List<EcSmartRowModel>();
            skippedRows = new List<string>();
            foreach (var cells in rows)
            {
                if (cells.Length < 3) continue;
                bool hasQ = double.TryParse(cells[1], out var q), hasP = double.TryParse(cells[2], out var p);
                if (!hasQ || !hasP)
                {
                    skippedRows.Add(cells[0].Trim() + ": " + (hasQ ? Lang.CheckStaticPressureTips : Lang.CheckAirVolumeTips));
                    continue;
                }
                list.Add(new EcSmartRowModel { Index = list.Count + 1, EquipmentNo = cells[0].Trim(), Q = q, P = p });
            }
            return list;
        }

        private void Selection()
        {
            foreach (var row in DataList)
            {
                var response = IxbedorEcDll.Selection(new SelectionRequest
                {
                    SeriesName = SelectionFanRequestModel.SeriesName,
                    Q = row.Q,
                    QUnit = SelectionFanRequestModel.QUnit,
                    P = row.P,
                    PsOrPtUnit = SelectionFanRequestModel.PsOrPtUnit,
                    PressureType = SelectionFanRequestModel.PressureType,
                    Density = SelectionFanRequestModel.Density,
                    Altitude = SelectionFanRequestModel.Altitude,
                    Temperature = SelectionFanRequestModel.Temperature,
                });
                var best = response.Items.OrderBy(p => p.OperatingPoint.Wcmi).FirstOrDefault();
                row.FanName = best?.Model.Name;
                row.FanQ = best == null ? null : Math.Round(best.OperatingPoint.Q * 3600, 2).ToString("F0");
                row.FanPs = best?.OperatingPoint.Ps.ToString("F1");
                row.FanPt = best?.OperatingPoint.Pt.ToString("F1");
                row.FanWcmi = best?.OperatingPoint.Wcmi.ToString("F2");
                row.FanNscmi = best?.OperatingPoint.nscmi.ToString("F1");
                row.FanN = best?.OperatingPoint.N ?? 0;
                row.Message = best != null ? null
                    : string.IsNullOrEmpty(response.Base.Message) ? Lang.ReminOfNoFanSelectionResult : response.Base.Message;
            }
            // A new list makes the grid read the rows again.
            DataList = new List<EcSmartRowModel>(DataList);
            if (skippedRows.Any())
                Growl.Warning(new GrowlInfo { Message = string.Join("\n", skippedRows), WaitTime = 3 });
        }
    }
}
