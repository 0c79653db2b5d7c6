/*
 * Exercises the EC import and export helpers. ExcelHelper.ImportExcelFileForXlsx reads the shipped
 * smart template and a workbook built on the spot, and BuildSwitchData lays dictionary rows out as
 * the quotation sheet. DocxUtil opens the shipped technical report, fills a field, inserts a curve
 * picture from IxbedorEcDll.DrawCurve and saves it, and the result is read back with NPOI. Each
 * test calls TestStart.Init itself. Files written to the temp folder get unique names and are
 * deleted after reading.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using NPOI.XWPF.UserModel;
using Xunit;
using DalnoRio.Dll;
using DalnoRio.Dll.Model;
using DalnoRio.Tools;

namespace DalnoRio.Tests
{
    /// <summary>
    /// EC smart selection (template import) and the EC result exports (quotation workbook, Word
    /// technical report).
    /// </summary>
    public class EcSmartAndResultTests
    {
        /// <summary>
        /// Joins the parts under the test output folder, for example lib, report and a template
        /// name.
        /// </summary>
        private static string Shipped(params string[] parts) => Path.Combine(new[] { AppContext.BaseDirectory }.Concat(parts).ToArray());

        [Fact]
        public void ShippedTemplateImportsWithFlowAndPressureColumns()
        {
            TestStart.Init();
            DataTable dt = ExcelHelper.ImportExcelFileForXlsx(Shipped("lib", "report", "ec.smart.import.template.xlsx"));

            Assert.Equal(new[] { "设备编号", "流量(m³/h)", "压力(Pa)" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // The shipped template carries one sample row whose flow and pressure both parse as
            // positive numbers.
            var cells = dt.Rows[0].ItemArray.Select(c => c.ToString()).ToArray();
            Assert.True(double.Parse(cells[1]) > 0 && double.Parse(cells[2]) > 0);

            // A blank heading keeps its column, and a row wider than the headings keeps every cell.
            var workbook = new XSSFWorkbook();
            var sheet = workbook.CreateSheet();
            // Headings go into cells 0 and 2 only, leaving cell 1 blank. Row 1 is never created,
            // so the data row sits at index 2.
            sheet.CreateRow(0).CreateCell(0).SetCellValue("设备编号");
            sheet.GetRow(0).CreateCell(2).SetCellValue("压力(Pa)");
            var row = sheet.CreateRow(2);
            string[] values = { "F-1", "3000", "250", "备用" };
            for (int i = 0; i < values.Length; i++)
                row.CreateCell(i).SetCellValue(values[i]);
            // The name is a fresh GUID, and the file is deleted as soon as it has been imported.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            using (var fs = File.Create(file)) workbook.Write(fs);
            dt = ExcelHelper.ImportExcelFileForXlsx(file);
            File.Delete(file);
            // The blank heading still produces a column, so the pressure heading stays third, at
            // index 2.
            Assert.Equal("压力(Pa)", dt.Columns[2].ColumnName);
            // All four values come back in the table's first row, including the one without a
            // heading. The uncreated sheet row 1 adds no table row.
            Assert.Equal(values, dt.Rows[0].ItemArray.Select(c => c.ToString()));
        }

        [Fact]
        public void QuotationPutsRowsFromRowTenInHeaderOrder()
        {
            TestStart.Init();
            // Each row's values are written in their insertion order. The second row's Equipment
            // Type repeats a phrase 15 times to make a long cell.
            var rows = new List<Dictionary<string, string>>
            {
                new Dictionary<string, string> { { "item", "1" }, { "Equipment no.", "" }, { "Equipment Type", "轴流" }, { "Air volume", "3000" } },
                new Dictionary<string, string> { { "item", "2" }, { "Equipment no.", "" }, { "Equipment Type", string.Concat(Enumerable.Repeat("后倾离心风机，", 15)) }, { "Air volume", "4500" } },
            };

            XSSFWorkbook workbook = ExcelHelper.BuildSwitchData(rows, "m³/h", "Pa");
            var sheet = workbook.GetSheetAt(0);

            // Headings sit on row 8 in Chinese and row 9 in English, with the flow unit appended,
            // so Air volume becomes "Air volume (m³/h)". Data starts at row 10.
            Assert.Equal("序号", sheet.GetRow(8).GetCell(0).StringCellValue);
            Assert.Equal("Air volume (m³/h)", sheet.GetRow(9).GetCell(3).StringCellValue);
            for (int i = 0; i < rows.Count; i++)
                Assert.Equal(rows[i].Values, Enumerable.Range(0, 4).Select(j => sheet.GetRow(10 + i).GetCell(j).StringCellValue));
            // The two rows fill rows 10 and 11, so row 12 must not exist.
            Assert.Null(sheet.GetRow(12));
        }

        [Fact]
        public void TechnicalReportTemplateGetsFieldAndCurvePicture()
        {
            TestStart.Init();
            var (curve, picture) = IxbedorEcDll.DrawCurve(new DrawCurveRequest { Width = 600, Height = 400, ModelName = "ECB-250", CurveType = "PQ", Q = 0.5, P = 300 });
            Assert.True(curve.Base.Success);
            var docx = new DocxUtil();
            docx.Open(Shipped("lib", "report", "ec.technical.report.docx"));

            // ReplaceText returns true once it has found the field. The check below then requires
            // that no «Name» or $PQ marker is left in the saved document.
            Assert.True(docx.ReplaceText("Name", "ECB-250"));
            // 9171 by 6114 is the size InsertPic is given, the same 3:2 ratio as the 600 by 400
            // curve, since 9171 / 6114 is 1.5.
            Assert.True(docx.InsertPic("PQ", 9171, 6114, picture));
            string saved = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".docx");
            docx.Save(saved);

            using (var fs = File.OpenRead(saved))
            {
                var doc = new XWPFDocument(fs);
                // Text is gathered from both table cells and body paragraphs, so the filled field
                // is found wherever it sits.
                var texts = doc.Tables.SelectMany(t => t.Rows).SelectMany(r => r.GetTableCells()).Select(c => c.GetText())
                    .Concat(doc.Paragraphs.Select(p => p.Text)).ToList();
                Assert.Contains("ECB-250", texts);
                Assert.DoesNotContain(texts, t => t.Contains("«Name»") || t.Contains("$PQ"));
                // Exactly one picture may exist: the single curve inserted above, with no other
                // picture in the saved file.
                Assert.Single(doc.AllPictures);
            }
            File.Delete(saved);
        }
    }
}
