using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using DalnoRio.Tools;

namespace DalnoRio.Tests
{
    /// <summary>
    /// AC outputs: the quotation workbook (fan, accessory and belt-pulley sheets) and the smart
    /// import templates.
    /// </summary>
    public class AcReportTests
    {
        private static string Shipped(params string[] parts) => Path.Combine(new[] { AppContext.BaseDirectory }.Concat(parts).ToArray());

        /// <summary>
        /// A row of the given header names, each value its own column's name with a mark.
        /// </summary>
        private static Dictionary<string, string> Row(IEnumerable<string> headers, string mark) => headers.ToDictionary(h => h, h => mark + h);

        private static List<string> Cells(IRow row) => Enumerable.Range(0, row.LastCellNum).Select(i => row.GetCell(i).StringCellValue).ToList();

        [Fact]
        public void QuotationSheetsHoldRowsInHeaderOrder()
        {
            TestStart.Init();
            // The keys the result page writes: the Chinese header, the English one under the octave band title.
            var fanHeaders = new[] { "序号", "设备编号", "设备类型", "流量", "全压", "静压", "风机型号", "风机品牌", "电机功率/极数", "电气特性", "风机转速", "出口风速", "全压效率％", "轴功率", "噪声LpA,1m", "噪声Lw(A)",
                "63 Hz", "125 Hz", "250 Hz", "500 Hz", "1k Hz", "2k Hz", "4k Hz", "8k Hz", "整机重量Kg", "外形尺寸", "数量（台）", "单价（元）", "小计(元)", "图纸文件名", "备注" };
            var accessoryHeaders = new[] { "序号", "设备编号", "风机型号", "配件类型", "配件品牌", "配件规格", "配件数量", "备注" };
            var beltHeaders = new[] { "序号", "设备编号", "风机型号", "电机皮带轮", "电机皮带轮锥套", "风机皮带轮", "风机皮带轮锥套", "皮带型号", "皮带根数", "配件品牌", "配件规格", "基座号", "中心距", "出风类型" };
            // A long remark (over 255 bytes a cell) widens its column only as far as a sheet allows.
            string remark = string.Concat(Enumerable.Repeat("现场安装备注，", 15));
            var fans = new List<Dictionary<string, string>> { Row(fanHeaders, "a"), Row(fanHeaders, remark) };
            var accessories = new List<Dictionary<string, string>> { Row(accessoryHeaders, "a"), Row(accessoryHeaders, remark), Row(accessoryHeaders, "c") };
            var belts = new List<Dictionary<string, string>> { Row(beltHeaders, remark) };

            XSSFWorkbook workbook = ExcelHelper.AcBuildSwitchData(fans, accessories, belts, "m³/h", "Pa");

            Assert.Equal(3, workbook.NumberOfSheets);
            var fanSheet = workbook.GetSheetAt(0);
            var (cnHeaders, enHeaders) = (Cells(fanSheet.GetRow(8)), Cells(fanSheet.GetRow(9)));
            Assert.Equal(fanHeaders.Length, enHeaders.Count);
            Assert.All(Enumerable.Range(0, fanHeaders.Length), k => Assert.Contains(fanHeaders[k], new[] { cnHeaders[k], enHeaders[k] }));
            for (int i = 0; i < fans.Count; i++)
                Assert.Equal(fans[i].Values, Cells(fanSheet.GetRow(10 + i)));
            foreach (var (index, headers, rows) in new[] { (1, accessoryHeaders, accessories), (2, beltHeaders, belts) })
            {
                var sheet = workbook.GetSheetAt(index);
                Assert.Equal(headers, Cells(sheet.GetRow(1)));
                for (int i = 0; i < rows.Count; i++)
                    Assert.Equal(rows[i].Values, Cells(sheet.GetRow(3 + i)));
                Assert.Null(sheet.GetRow(3 + rows.Count));
            }
        }

        [Fact]
        public void SmartTemplatesGiveTheColumnsRowsAreReadBy()
        {
            TestStart.Init();
            // AcFanSmartViewModel reads a pasted or imported row by these positions.
            var columns = new[] { "设备编号", "设计类型", "设计用途", "设计流量(m³/h)", "设计全压(Pa)", "设计静压(Pa)", "设计系列", "设计风机型号", "设计电机品牌", "设计电机规格",
                "设计电机功率(kW)", "设计中心距(mm)", "中心距限制", "设计功率(kW)", "设计噪音(dB(A))", "双机", "台数", "备注" };
            foreach (var template in new[] { "ac.smart.import.template.xlsx", "pe.smart.import.template.xlsx" })
            {
                DataTable dt = ExcelHelper.ImportExcelFileForXlsx(Shipped("lib", "report", template));

                Assert.Equal(columns, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(0, dt.Rows.Count);
            }
        }
    }
}
