/*
 * Collects the EC fans picked on the result page into DataList and exports them. Each fan sent
 * with the EcCheckBoxSelectionFanModel token reaches AddFan, which skips a repeat of the same
 * model, Q and Ps. The quotation workbook takes only the checked rows, one QuotationRow each,
 * while the project file saves the whole list through SaveProjectFile's JSON settings and opening
 * one swaps that list in. A technical report draws one fan's PQ curve through
 * SingleFanViewModel.DrawCurve and fills the Word template with it. Each time the list is
 * replaced, IsAllChecked is worked out again from the rows.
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
using DalnoRio.Model;
using DalnoRio.Properties.Langs;
using DalnoRio.Tools;

namespace DalnoRio.ViewModel.EC
{
    /// <summary>
    /// The chosen EC fans, with their exports: quotation workbook, Word technical report and
    /// project file.
    /// </summary>
    public class FanResultViewModel : ViewModelFanBase<FanDisplayModel>
    {
        /// <summary>
        /// Pixel size of the PQ curve in the report; it is used both to draw the curve and to size
        /// the picture placed in the Word file.
        /// </summary>
        private const int PQWidth = 600;
        private const int PQHeight = 400;

        public FanResultViewModel() : base()
        {
            // Each fan sent with this token goes to AddFan.
            Messenger.Default.Register<FanDisplayModel>(this, MessageToken.EcCheckBoxSelectionFanModel, AddFan);
        }

        private bool isAllChecked;

        /// <summary>
        /// The all-check box; setting it leaves the rows alone (CheckAllCommand ticks them).
        /// </summary>
        public bool IsAllChecked
        {
            get => isAllChecked;
            set => Set(ref isAllChecked, value);
        }

        public RelayCommand CheckAllCommand => new RelayCommand(() =>
        {
            // Each row takes the box's current value, so unticking the box also clears every row.
            foreach (var item in DataList) item.Checked = IsAllChecked;
        });

        public RelayCommand ExportQuotationCommand => new RelayCommand(ExportQuotation);

        public RelayCommand<FanDisplayModel> TechnicalReportCommand => new RelayCommand<FanDisplayModel>(TechnicalReport);

        public RelayCommand SaveProjectCommand => new RelayCommand(() =>
        {
            // The whole list is saved, checked rows or not, together with each row's Checked flag.
            var data = JsonConvert.SerializeObject(new SaveProjectFile { EcFanSelectionResult = DataList }, SaveProjectFile.JsonSettings);
            // The success message shows only when SaveFileDta returns true.
            if (FileHelper.SaveFileDta("EC", data))
                Growl.Info(new GrowlInfo { Message = Lang.SaveSuccess, WaitTime = 1 });
        });

        public RelayCommand OpenProjectCommand => new RelayCommand(() =>
        {
            var data = FileHelper.OpenFileDta();
            // A null or empty read ends here and leaves the list unchanged.
            if (string.IsNullOrEmpty(data)) return;
            var project = JsonConvert.DeserializeObject<SaveProjectFile>(data, SaveProjectFile.JsonSettings);
            // If the JSON has no EC list, or reads as null, the current list is kept.
            if (project?.EcFanSelectionResult == null) return;
            DataList = project.EcFanSelectionResult;
            // The Any test is needed because All on an empty list is true, which would tick the
            // box with no rows.
            IsAllChecked = DataList.Any() && DataList.All(p => p.Checked);
        });

        /// <summary>
        /// A fan already in the list (same model at the same duty) is not added again.
        /// </summary>
        private void AddFan(FanDisplayModel fan)
        {
            // A repeat is matched on the Name, Q and Ps strings, so the same model at another air
            // volume is added as a new row.
            if (DataList.Any(p => p.Name == fan.Name && p.Q == fan.Q && p.Ps == fan.Ps)) return;
            // The list is replaced with a new one instead of being changed in place.
            DataList = DataList.Append(fan).ToList();
            // The box shows as ticked only if every row, the new one included, is checked.
            IsAllChecked = DataList.All(p => p.Checked);
        }

        private void ExportQuotation()
        {
            // Only the checked rows are exported.
            var rows = DataList.Where(p => p.Checked).ToList();
            if (!rows.Any())
            {
                // With no checked rows, the user is warned and no dialog opens.
                Growl.Warning(new GrowlInfo { Message = Lang.ReminOfNoFanSelectionResult, WaitTime = 1 });
                return;
            }
            var sfd = new System.Windows.Forms.SaveFileDialog();
            // The suggested name carries a timestamp to the second, so two exports in the same
            // second suggest the same name.
            sfd.FileName = "EC_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx";
            sfd.Filter = "Excel Files (*.xlsx)|*.xlsx";
            // If the dialog is cancelled, nothing is written.
            if (sfd.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            // The rows show Q in m³/h and pressures in Pa whatever the request's units were.
            var workbook = ExcelHelper.BuildSwitchData(rows.Select(QuotationRow).ToList(), ConstDefine.MhUnit, "Pa");
            // File.Create overwrites a file that already has the chosen name.
            using (var fs = File.Create(sfd.FileName))
            {
                workbook.Write(fs);
            }
            Growl.Info(new GrowlInfo { Message = Lang.ExportSuccess, WaitTime = 1 });
        }

        /// <summary>
        /// One quotation row, its values in the order of BuildSwitchData's header columns.
        /// </summary>
        private static Dictionary<string, string> QuotationRow(FanDisplayModel fan, int i)
        {
            // The index comes from the indexed overload of Select, so a row's item number is its
            // place among the checked rows, counting from 1 (the first is "1").
            var model = fan.SelectionItem.Model;
            var swl = fan.SelectionItem.OperatingPoint.Out_SWL;
            // The empty values still fill their cells, so later columns stay under their headers.
            return new Dictionary<string, string>
            {
                { "item", (i + 1).ToString() },
                { "Equipment no.", "" },
                { "Equipment Type", fan.FanType },
                { "Air volume", fan.Q },
                { "Total Pre.", fan.Pt },
                { "Static Pre.", fan.Ps },
                { "Model", fan.Name },
                { "Brand", "" },
                { "Kw", model.RatedPower.ToString() },
                { "P", "" },
                { "Elec Supply V/Ph/Hz", fan.PowerVoltageRange },
                { "FRPM", fan.N.ToString() },
                { "m/s", "" },
                { "T.E.", fan.Ntcmi },
                { "S.E.", fan.Nscmi },
                { "Brake Power", "" },
                { "Usage Frequency", "" },
                { "Input Power", fan.Wcmi },
                { "Control voltage", fan.ControlVoltage },
                { "Number of combinations", fan.FanCount.ToString() },
                { "LpA", fan.LpAOut },
                { "LwA", fan.LwAOut },
                { "63 Hz", swl.Hz63.ToString("F1") },
                { "125 Hz", swl.Hz125.ToString("F1") },
                { "250 Hz", swl.Hz250.ToString("F1") },
                { "500 Hz", swl.Hz500.ToString("F1") },
                { "1k Hz", swl.Hz1000.ToString("F1") },
                { "2k Hz", swl.Hz2000.ToString("F1") },
                { "4k Hz", swl.Hz4000.ToString("F1") },
                { "8k Hz", swl.Hz8000.ToString("F1") },
                { "Total Weight", model.Weight.ToString() },
                { "l*w*h", "" },
                { "Quantity", "1" },
                { "Unit Price", "" },
                { "Extended Value", "" },
                { "Remarks", "" },
            };
        }

        /// <summary>
        /// Fills the shipped Word template with the fan's values («key» fields) and its PQ curve
        /// ($PQ) and saves it where the user picks.
        /// </summary>
        private void TechnicalReport(FanDisplayModel fan)
        {
            var sfd = new System.Windows.Forms.SaveFileDialog();
            // The suggested file name is the fan's model name.
            sfd.FileName = fan.Name + ".docx";
            sfd.Filter = "Word Files (*.docx)|*.docx";
            if (sfd.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            // A null picture means nothing was drawn, and the response's message gives the reason.
            var (curve, picture) = SingleFanViewModel.DrawCurve(fan, fan.SelectionItem.OperatingPoint, "PQ", PQWidth, PQHeight);
            if (picture == null)
            {
                // The error stays on screen for two seconds, longer than the one-second success
                // messages.
                Growl.Error(new GrowlInfo { Message = curve.Base.Message, WaitTime = 2 });
                return;
            }

            var docx = new DocxUtil();
            // The template is read from the lib/report folder under the application's base
            // directory.
            docx.Open(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lib", "report", "ec.technical.report.docx"));
            // Each field key in the template is replaced with the fan's value for it.
            foreach (var field in ReportFields(fan))
                docx.ReplaceText(field.Key, field.Value);
            // InsertPic takes 587 units per 38.4 px; these give the picture its drawn size.
            docx.InsertPic("PQ", (int)(PQWidth * 587 / 38.4), (int)(PQHeight * 587 / 38.4), picture);
            // The filled copy goes to the chosen path.
            docx.Save(sfd.FileName);
            Growl.Info(new GrowlInfo { Message = Lang.ExportSuccess, WaitTime = 1 });
        }

        /// <summary>
        /// The «key» fields of the technical report template.
        /// </summary>
        private static Dictionary<string, string> ReportFields(FanDisplayModel fan) => new Dictionary<string, string>
        {
            { "Name", fan.Name },
            { "FanType", fan.FanType },
            { "PowerVoltageRange", fan.PowerVoltageRange },
            { "FanCount", fan.FanCount.ToString() },
            { "Q", fan.Q },
            { "Ps", fan.Ps },
            { "Pt", fan.Pt },
            { "Pv", fan.Pv },
            { "Wcmi", fan.Wcmi },
            { "Ntcmi", fan.Ntcmi },
            { "Nscmi", fan.Nscmi },
            { "I", fan.I },
            { "N", fan.N.ToString() },
            { "ControlVoltage", fan.ControlVoltage },
            { "LwAOut", fan.LwAOut },
            { "Density", fan.Density },
            { "Altitude", fan.Altitude },
            { "Temperature", fan.Temperature },
        };
    }
}
