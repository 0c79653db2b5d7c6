/*
 * Builds NPOI workbooks that lay out lists of string dictionaries as quotation sheets, and reads
 * the first sheet of an .xls or .xlsx file back into a DataTable of strings. BuildSwitchData
 * writes one sheet. AcBuildSwitchData writes a narrower version of that sheet plus two more sheets
 * for accessories and belt pulleys, sharing its cell styles across all three. On the first sheet,
 * both export methods fill a fixed header block in rows 0–9, read a PNG logo from the
 * application's base directory, append one row per dictionary from row 10, and finish with a pass
 * that widens columns to fit the longest UTF-8 text. The two import methods run the same steps and
 * differ only in the workbook class that parses the file.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace DalnoRio.Tools
{
    /// <summary>
    /// Excel导入导出帮助类
    /// </summary>
    public class ExcelHelper
    {
        /// <summary>
        /// Creates a single-sheet workbook: rows 0–7 hold a title and fourteen label cells, rows
        /// 8–9 hold paired Chinese and English headings over 36 columns, and each dictionary in
        /// list becomes one row from row 10 down. qUnit is spliced into the air-volume heading and
        /// psOrPtUnit into both pressure headings. A null list throws at list.Count, and an empty
        /// list yields only the header block. Reading the logo throws if the PNG cannot be read
        /// from the Resource\Img folder under the base directory.
        /// </summary>
        public static XSSFWorkbook BuildSwitchData(List<Dictionary<string, string>> list,string qUnit,string psOrPtUnit)
        {
            // 创建一个Excel工作簿
            XSSFWorkbook workbook = new XSSFWorkbook();

            // 在工作簿中创建一个新的工作表
            ISheet sheet = workbook.CreateSheet("风机报价清单");
            //创建样式
            XSSFCellStyle style = (XSSFCellStyle)workbook.CreateCellStyle();
            //样式类型
            style.Alignment = HorizontalAlignment.Center;   //水平位置
            style.VerticalAlignment = VerticalAlignment.Center; //垂直位置
            style.BorderBottom = BorderStyle.None; //下边框
            style.BorderTop = BorderStyle.None;//上边框
            style.BorderLeft = BorderStyle.None;//左边框
            style.BorderRight = BorderStyle.None;//右边框
            //字体类型
            IFont font = workbook.CreateFont();
            // Each style gets its own font object because a font is a workbook-level entry that
            // styles refer to; changing one shared font's size or weight would change every style
            // that points at it.
            font.FontName = "宋体";
            font.IsBold = true;
            font.FontHeightInPoints = 15;//字体大小
            style.SetFont(font);

            // Bold 9-point style for the fourteen label cells in rows 1–7, without borders in this
            // method.
            XSSFCellStyle style1 = (XSSFCellStyle)workbook.CreateCellStyle();
            //样式类型
            style1.Alignment = HorizontalAlignment.Center;   //水平位置
            style1.VerticalAlignment = VerticalAlignment.Center; //垂直位置
            style1.BorderBottom = BorderStyle.None; //下边框
            style1.BorderTop = BorderStyle.None;//上边框
            style1.BorderLeft = BorderStyle.None;//左边框
            style1.BorderRight = BorderStyle.None;//右边框
            //字体类型
            IFont font1 = workbook.CreateFont();
            font1.FontName = "宋体";
            font1.IsBold = true;
            font1.FontHeightInPoints = 9;//字体大小
            style1.SetFont(font1);

            // Non-bold 9-point style, used here only for the data cells from row 10 on.
            XSSFCellStyle style2 = (XSSFCellStyle)workbook.CreateCellStyle();
            //样式类型
            style2.Alignment = HorizontalAlignment.Center;   //水平位置
            style2.VerticalAlignment = VerticalAlignment.Center; //垂直位置
            style2.BorderBottom = BorderStyle.None; //下边框
            style2.BorderTop = BorderStyle.None;//上边框
            style2.BorderLeft = BorderStyle.None;//左边框
            style2.BorderRight = BorderStyle.None;//右边框
            //字体类型
            IFont font2 = workbook.CreateFont();
            font2.FontName = "宋体";
            font2.FontHeightInPoints = 9;//字体大小
            style2.SetFont(font2);

            // 在工作表中创建一个新的行
            XSSFRow rowTitle = (XSSFRow)sheet.CreateRow(0);
            // The title cell is merged across columns 0–33, so it spans 34 columns while the
            // heading rows below run to column 35.
            CellRangeAddress regionTitle = new CellRangeAddress(0, 0, 0, 33);
            sheet.AddMergedRegion(regionTitle);
            ICell cellTitle = rowTitle.CreateCell(0);
            cellTitle.CellStyle = style;
            cellTitle.SetCellValue("Quotation / 报价单");
            // Each tuple pairs a left-hand label (Item1, written at column 0) with a right-hand
            // text (Item2, written at column 29) for one of rows 1–7.
            List<Tuple<string,string>> titleCellValue = new List<Tuple<string,string>>()
            {
                new Tuple<string,string>("To/收件公司:","示例风机股份有限公司"),
                new Tuple<string,string>("Fax-No/传真号码:","Tel/电话:"),
                new Tuple<string,string>("Attn/收件人 :","Fax/传真:"),
                new Tuple<string,string>("Date/日期:","Contact/联系人:"),
                new Tuple<string,string>("Pages/页数:","Dept./部门:"),
                new Tuple<string,string>("Quotation-No./报价编号:","E-mail:"),
                new Tuple<string,string>("Project Name./项目名称:","http://www.fan-maker.example"),
            };
            // i runs from 1 to 7 and picks tuple i - 1, so the seven tuples fill rows 1–7 in list
            // order; an eighth tuple would stay unused unless the bound is raised, and fewer than
            // seven would throw ArgumentOutOfRangeException.
            for (int i = 1; i < 8; i++)
            {
                XSSFRow rowTitle1 = (XSSFRow)sheet.CreateRow(i);
                // Each left label spans columns 0–5 of its row; only the first cell of a merged
                // range shows a value, which is why the text goes into column 0.
                CellRangeAddress regionTitle1 = new CellRangeAddress(i, i, 0, 5);
                sheet.AddMergedRegion(regionTitle1);
                ICell cellTitle1 = rowTitle1.CreateCell(0);
                cellTitle1.CellStyle = style1;
                cellTitle1.SetCellValue(titleCellValue[i-1].Item1);

                // The right-hand text spans columns 29–32 and is written into column 29, the first
                // cell of that range.
                CellRangeAddress regionTitle2 = new CellRangeAddress(i, i, 29, 32);
                sheet.AddMergedRegion(regionTitle2);
                ICell cellTitle2 = rowTitle1.CreateCell(29);
                cellTitle2.CellStyle = style1;
                cellTitle2.SetCellValue(titleCellValue[i-1].Item2);
            }

            // 读取要添加到工作簿的图片
            byte[] imageBytes = File.ReadAllBytes(AppDomain.CurrentDomain.BaseDirectory + "Resource\\Img\\yilidaexport.png");

            // 在工作簿中添加图片
            int pictureIndex = workbook.AddPicture(imageBytes, PictureType.PNG);
            // Creates the sheet's drawing layer, where the picture is placed by an anchor instead
            // of inside a cell.
            XSSFDrawing drawing = (XSSFDrawing)sheet.CreateDrawingPatriarch();
            // The anchor takes the offsets first (dx1, dy1, dx2, dy2) and then the start and end
            // cells, so the logo runs from column 33, row 0 to column 36, row 3, next to the title
            // block.
            XSSFClientAnchor anchor = new XSSFClientAnchor(20, 20, 20, 20, 33, 0, 36, 3);
            XSSFPicture picture = (XSSFPicture)drawing.CreatePicture(anchor, pictureIndex);


            // Freezes the first ten rows (0–9), so the title block and both heading rows stay in
            // view while data rows from 10 on scroll; the leading 0 means no columns are frozen.
            sheet.CreateFreezePane(0, 10);//冻结行

            // 在工作表中创建一个新的行
            XSSFRow row = (XSSFRow)sheet.CreateRow(8);
            // 在工作表中创建一个新的行
            XSSFRow row1 = (XSSFRow)sheet.CreateRow(9);

            // Only the Chinese heading row 8 gets a fixed height; row 9 keeps the default.
            row.HeightInPoints = 20.5f;//行高

            // Heading style, without borders in this method, applied to both heading rows and to
            // the merged octave-band label.
            XSSFCellStyle head_style = (XSSFCellStyle)workbook.CreateCellStyle();
            //样式类型
            head_style.Alignment = HorizontalAlignment.Center;   //水平位置
            head_style.VerticalAlignment = VerticalAlignment.Center; //垂直位置
            //字体类型
            IFont hfont = workbook.CreateFont();
            hfont.FontName = "宋体";
            hfont.IsBold = true;
            hfont.FontHeightInPoints = 9;//字体大小
            head_style.SetFont(hfont);

            // Chinese headings for row 8, one entry per column. They must stay aligned by position
            // with strList1 and with the data dictionaries, because all three are written by
            // index.
            List<string> strList = new List<string>();
            strList.Add("序号");
            strList.Add("设备编号");
            strList.Add("设备类型");
            strList.Add("流量");
            strList.Add("全压");
            strList.Add("静压");
            strList.Add("风机型号");
            strList.Add("风机品牌");
            strList.Add("电机功率");
            strList.Add("级数");
            strList.Add("电气特性");
            strList.Add("风机转速");
            strList.Add("出口风速");
            strList.Add("全压效率％");
            strList.Add("静压效率％");
            strList.Add("轴功率");
            strList.Add("使用频率");
            strList.Add("输入总功率");
            strList.Add("控制电压(V)");
            strList.Add("风机组合数");
            strList.Add("噪声LpA,1m");
            strList.Add("噪声Lw(A)");
            // The eight blank entries occupy columns 22–29, the octave-band columns that the
            // merged label written after the loop spans; they make sure those cells exist and
            // carry the heading style.
            strList.Add("");
            strList.Add("");
            strList.Add("");
            strList.Add("");
            strList.Add("");
            strList.Add("");
            strList.Add("");
            strList.Add("");
            strList.Add("整机重量Kg");
            strList.Add("外形尺寸");
            strList.Add("数量（台）");
            strList.Add("单价（元）");
            strList.Add("小计(元)");
            strList.Add("备注");

            // English headings for row 9, at the same 36 positions as strList. The unit arguments
            // are concatenated as given, so a null unit just leaves empty parentheses.
            List<string> strList1 = new List<string>()
            {
                "item",
                "Equipment no.",
                "Equipment Type",
                "Air volume ("+qUnit+")",
                "Total Pre. ("+psOrPtUnit+")",
                "Static Pre. ("+psOrPtUnit+")",
                "Model",
                "Brand",
                "Kw",
                "P",
                "Elec Supply V/Ph/Hz",
                "FRPM",
                "m/s",
                "T.E.",
                "S.E.",
                "Brake Power",
                "Usage Frequency",
                "Input Power",
                "Control voltage",
                "Number of combinations",
                "dB(A)",
                "dB(A)",
                "63 Hz",
                "125 Hz",
                "250 Hz",
                "500 Hz",
                "1k Hz",
                "2k Hz",
                "4k Hz",
                "8k Hz",
                "Total Weight",
                "l*w*h",
                "Quantity",
                "Unit Price",
                "Extended Value ",
                "Remarks"
            };

            // Writes row 8 by position; index is reused for row 9, so it is reset before that
            // loop.
            int index = 0;
            foreach (string str in strList)
            {
                XSSFCell cell = (XSSFCell)row.CreateCell(index);
                cell.CellStyle = head_style;
                cell.SetCellValue(str);
                index++;
            }

            // Merges row 8 over columns 22–29, so one label covers the eight band columns, 63 Hz
            // to 8k Hz, written in row 9.
            CellRangeAddress regionTitle3 = new CellRangeAddress(8, 8, 22, 29);
            sheet.AddMergedRegion(regionTitle3);
            // GetCell returns the cell that the loop above created at index 22; run before that
            // loop, it would return null and the style assignment would throw.
            ICell cellTitle3 = row.GetCell(22);
            cellTitle3.CellStyle = head_style;
            cellTitle3.SetCellValue("8倍频程噪声Lw(A)");

            index = 0;
            foreach (string str in strList1)
            {
                XSSFCell cell = (XSSFCell)row1.CreateCell(index);
                cell.CellStyle = head_style;
                cell.SetCellValue(str);
                // AutoSizeColumn runs while only rows 0–9 exist, so it sizes to the header block;
                // data widths are handled by the pass at the end.
                sheet.AutoSizeColumn(index);
                index++;
            }

            // 遍历数据列表，将每一行数据写入工作表
            for (int i = 0; i < list.Count; i++)
            {
                // Dictionary i lands in row i + 10, directly below the frozen heading rows; for
                // example, the third dictionary (i = 2) goes to row 12.
                XSSFRow rowTable = (XSSFRow)sheet.CreateRow(i + 10);
                rowTable.HeightInPoints = 20f;//行高
                int col = 0;
                // Values are written in the order the dictionary enumerates them, from column 0
                // on, and keys are never written. The caller's entry order therefore has to match
                // the heading order, and values beyond the 36th go past the last heading column.
                foreach (var item in list[i].Values)
                {
                    XSSFCell cellTable = (XSSFCell)rowTable.CreateCell(col);
                    cellTable.CellStyle = style2;
                    cellTable.SetCellValue(item);
                    col++;
                }
            }

            // Final width pass over every row of the sheet, including the title and label rows.
            // LastRowNum is zero-based, hence the <=, and GetRow returns null for rows never
            // created, which are skipped.
            for (int j = 0; j <= sheet.LastRowNum; j++)
            {
                IRow row3 = sheet.GetRow(j);
                if (row3 != null)
                {
                    // LastCellNum is one past the last cell's index, and -1 for a row without
                    // cells, which skips the loop; GetCell returns null for gaps.
                    for (int k = 0; k < row3.LastCellNum; k++)
                    {
                        ICell cell = row3.GetCell(k);
                        if (cell != null)
                        {
                            string value = cell.ToString();
                            // Width is estimated from the UTF-8 byte count, so each Chinese
                            // character counts as three. For example, 设备编号 measures 12 bytes, and
                            // a narrower column becomes (12 + 1) * 256 = 3328 units. Merged text
                            // counts only toward its first column, so the title and left labels
                            // widen column 0.
                            int length = System.Text.Encoding.UTF8.GetBytes(value).Length;
                            int width = sheet.GetColumnWidth(k);
                            // Column widths are measured in 1/256 of a character, hence the factor
                            // 256; the extra one character of padding is added only when the
                            // column grows, up to the 255 characters a column may have.
                            if (length * 256 > width)
                            {
                                sheet.SetColumnWidth(k, Math.Min(length + 1, 255) * 256);
                            }
                        }
                    }
                }
            }

            // The workbook is returned unsaved; writing it to a stream or file is left to the
            // caller.
            return workbook;
        }

        /// <summary>
        /// Same header-block layout as BuildSwitchData, but with 31 columns, thin borders on label,
        /// heading and data cells, and two extra sheets. fanList fills the first sheet from row 10,
        /// accessoryList fills the accessory sheet from row 3, and beltPulleyList fills the
        /// belt-pulley sheet from row 3. A null list throws when its loop reads Count, after the
        /// earlier sheets have already been built.
        /// </summary>
        public static XSSFWorkbook AcBuildSwitchData(List<Dictionary<string, string>> fanList, List<Dictionary<string, string>> accessoryList,List<Dictionary<string,string>> beltPulleyList ,string qUnit, string psOrPtUnit)
        {
            // 创建一个Excel工作簿
            XSSFWorkbook workbook = new XSSFWorkbook();

            // 在工作簿中创建一个新的工作表
            ISheet sheet = workbook.CreateSheet("风机报价清单");
            //创建样式
            XSSFCellStyle style = (XSSFCellStyle)workbook.CreateCellStyle();
            //样式类型
            style.Alignment = HorizontalAlignment.Center;   //水平位置
            style.VerticalAlignment = VerticalAlignment.Center; //垂直位置
            style.BorderBottom = BorderStyle.None; //下边框
            style.BorderTop = BorderStyle.None;//上边框
            style.BorderLeft = BorderStyle.None;//左边框
            style.BorderRight = BorderStyle.None;//右边框
            //字体类型
            IFont font = workbook.CreateFont();
            font.FontName = "宋体";
            font.IsBold = true;
            font.FontHeightInPoints = 15;//字体大小
            style.SetFont(font);

            XSSFCellStyle style1 = (XSSFCellStyle)workbook.CreateCellStyle();
            //样式类型
            style1.Alignment = HorizontalAlignment.Center;   //水平位置
            style1.VerticalAlignment = VerticalAlignment.Center; //垂直位置
            // Unlike BuildSwitchData, the label, data and heading styles here draw thin borders on
            // all four sides.
            style1.BorderBottom = BorderStyle.Thin; //下边框
            style1.BorderTop = BorderStyle.Thin;//上边框
            style1.BorderLeft = BorderStyle.Thin;//左边框
            style1.BorderRight = BorderStyle.Thin;//右边框
            //字体类型
            IFont font1 = workbook.CreateFont();
            font1.FontName = "宋体";
            font1.IsBold = true;
            font1.FontHeightInPoints = 9;//字体大小
            style1.SetFont(font1);

            XSSFCellStyle style2 = (XSSFCellStyle)workbook.CreateCellStyle();
            //样式类型
            style2.Alignment = HorizontalAlignment.Center;   //水平位置
            style2.VerticalAlignment = VerticalAlignment.Center; //垂直位置
            style2.BorderBottom = BorderStyle.Thin; //下边框
            style2.BorderTop = BorderStyle.Thin;//上边框
            style2.BorderLeft = BorderStyle.Thin;//左边框
            style2.BorderRight = BorderStyle.Thin;//右边框
            //字体类型
            IFont font2 = workbook.CreateFont();
            font2.FontName = "宋体";
            font2.FontHeightInPoints = 9;//字体大小
            style2.SetFont(font2);

            // 在工作表中创建一个新的行
            XSSFRow rowTitle = (XSSFRow)sheet.CreateRow(0);
            // The title is merged across columns 0–27 for the 31-column layout.
            CellRangeAddress regionTitle = new CellRangeAddress(0, 0, 0, 27);
            sheet.AddMergedRegion(regionTitle);
            ICell cellTitle = rowTitle.CreateCell(0);
            cellTitle.CellStyle = style;
            cellTitle.SetCellValue("Quotation / 报价单");
            List<Tuple<string, string>> titleCellValue = new List<Tuple<string, string>>()
            {
                new Tuple<string,string>("To/收件公司:","示例风机股份有限公司"),
                new Tuple<string,string>("Fax-No/传真号码:","Tel/电话:"),
                new Tuple<string,string>("Attn/收件人 :","Fax/传真:"),
                new Tuple<string,string>("Date/日期:","Contact/联系人:"),
                new Tuple<string,string>("Pages/页数:","Dept./部门:"),
                new Tuple<string,string>("Quotation-No./报价编号:","E-mail:"),
                new Tuple<string,string>("Project Name./项目名称:","http://www.fan-maker.example"),
            };
            // Left labels span columns 0–4 and right-hand texts span columns 25–28, both narrower
            // than in BuildSwitchData, and they use the bordered style1.
            for (int i = 1; i < 8; i++)
            {
                XSSFRow rowTitleLine = (XSSFRow)sheet.CreateRow(i);
                CellRangeAddress regionTitle1 = new CellRangeAddress(i, i, 0, 4);
                sheet.AddMergedRegion(regionTitle1);
                ICell cellTitle1 = rowTitleLine.CreateCell(0);
                cellTitle1.CellStyle = style1;
                cellTitle1.SetCellValue(titleCellValue[i - 1].Item1);

                CellRangeAddress regionTitle2 = new CellRangeAddress(i, i, 25, 28);
                sheet.AddMergedRegion(regionTitle2);
                ICell cellTitle2 = rowTitleLine.CreateCell(25);
                cellTitle2.CellStyle = style1;
                cellTitle2.SetCellValue(titleCellValue[i - 1].Item2);
            }

            // 读取要添加到工作簿的图片
            byte[] imageBytes = File.ReadAllBytes(AppDomain.CurrentDomain.BaseDirectory + "Resource\\Img\\yilidaexport.png");

            // 在工作簿中添加图片
            int pictureIndex = workbook.AddPicture(imageBytes, PictureType.PNG);
            XSSFDrawing drawing = (XSSFDrawing)sheet.CreateDrawingPatriarch();
            // The anchor runs from column 29, row 0 to column 30, row 2, with larger end offsets,
            // which places the logo right of the right-hand labels that end at column 28.
            XSSFClientAnchor anchor = new XSSFClientAnchor(20, 20, 60, 60, 29, 0, 30, 2);
            XSSFPicture picture = (XSSFPicture)drawing.CreatePicture(anchor, pictureIndex);


            // Same freeze as in BuildSwitchData: rows 0–9 stay in view above the fan data.
            sheet.CreateFreezePane(0, 10);//冻结行

            // 在工作表中创建一个新的行
            XSSFRow row = (XSSFRow)sheet.CreateRow(8);
            // 在工作表中创建一个新的行
            XSSFRow row1 = (XSSFRow)sheet.CreateRow(9);

            row.HeightInPoints = 20.5f;//行高

            XSSFCellStyle head_style = (XSSFCellStyle)workbook.CreateCellStyle();
            //样式类型
            head_style.Alignment = HorizontalAlignment.Center;   //水平位置
            head_style.VerticalAlignment = VerticalAlignment.Center; //垂直位置
            head_style.BorderBottom = BorderStyle.Thin; //下边框
            head_style.BorderTop = BorderStyle.Thin;//上边框
            head_style.BorderLeft = BorderStyle.Thin;//左边框
            head_style.BorderRight = BorderStyle.Thin;//右边框
            //字体类型
            IFont hfont = workbook.CreateFont();
            hfont.FontName = "宋体";
            hfont.IsBold = true;
            hfont.FontHeightInPoints = 9;//字体大小
            head_style.SetFont(hfont);

            // 31 Chinese headings. Power and poles share position 8, positions 16–23 stay blank
            // under the merged octave-band label, and position 29 is the drawing-name column.
            List<string> strList = new List<string>();
            strList.Add("序号");
            strList.Add("设备编号");
            strList.Add("设备类型");
            strList.Add("流量");
            strList.Add("全压");
            strList.Add("静压");
            strList.Add("风机型号");
            strList.Add("风机品牌");
            strList.Add("电机功率/极数");
            strList.Add("电气特性");
            strList.Add("风机转速");
            strList.Add("出口风速");
            strList.Add("全压效率％");
            strList.Add("轴功率");
            strList.Add("噪声LpA,1m");
            strList.Add("噪声Lw(A)");
            strList.Add("");
            strList.Add("");
            strList.Add("");
            strList.Add("");
            strList.Add("");
            strList.Add("");
            strList.Add("");
            strList.Add("");
            strList.Add("整机重量Kg");
            strList.Add("外形尺寸");
            strList.Add("数量（台）");
            strList.Add("单价（元）");
            strList.Add("小计(元)");
            strList.Add("图纸文件名");
            strList.Add("备注");

            // English row 9, aligned position by position with strList, with 63 Hz to 8k Hz at
            // positions 16–23.
            List<string> strList1 = new List<string>()
            {
                "item",
                "Equipment no.",
                "Equipment Type",
                "Air volume ("+qUnit+")",
                "Total Pre. ("+psOrPtUnit+")",
                "Static Pre. ("+psOrPtUnit+")",
                "Model",
                "Brand",
                "Kw/P",
                "Elec Supply V/Ph/Hz",
                "FRPM",
                "m/s",
                "T.E.",
                "Brake Power",
                "dB(A)",
                "dB(A)",
                "63 Hz",
                "125 Hz",
                "250 Hz",
                "500 Hz",
                "1k Hz",
                "2k Hz",
                "4k Hz",
                "8k Hz",
                "Total Weight",
                "l*w*h",
                "Quantity",
                "Unit Price",
                "Extended Value ",
                "Drawing Name",
                "Remarks"
            };

            int index = 0;
            foreach (string str in strList)
            {
                XSSFCell cell = (XSSFCell)row.CreateCell(index);
                cell.CellStyle = head_style;
                cell.SetCellValue(str);
                index++;
            }

            // The octave-band label spans columns 16–23 here; as before, it must follow the loop
            // that created cell 16, or GetCell returns null.
            CellRangeAddress regionTitle3 = new CellRangeAddress(8, 8, 16, 23);
            sheet.AddMergedRegion(regionTitle3);
            ICell cellTitle3 = row.GetCell(16);
            cellTitle3.CellStyle = head_style;
            cellTitle3.SetCellValue("8倍频程噪声Lw(A)");

            index = 0;
            foreach (string str in strList1)
            {
                XSSFCell cell = (XSSFCell)row1.CreateCell(index);
                cell.CellStyle = head_style;
                cell.SetCellValue(str);
                // As in BuildSwitchData, auto-sizing sees only the header rows, and the later pass
                // accounts for the data.
                sheet.AutoSizeColumn(index);
                index++;
            }

            // 遍历风机列表，将每一行数据写入工作表
            for (int i = 0; i < fanList.Count; i++)
            {
                // Fan dictionary i goes to row i + 10 under the same frozen block; values are
                // placed by enumeration order, with no key lookup.
                XSSFRow rowTable = (XSSFRow)sheet.CreateRow(i + 10);
                rowTable.HeightInPoints = 20f;//行高
                int col = 0;
                // A dictionary with more values than the 31 headings spills into unlabelled
                // columns, and one with fewer leaves the trailing heading columns empty.
                foreach (var item in fanList[i].Values)
                {
                    XSSFCell cellTable = (XSSFCell)rowTable.CreateCell(col);
                    cellTable.CellStyle = style2;
                    cellTable.SetCellValue(item);
                    col++;
                }
            }

            // Width pass for the fan sheet only; each later sheet needs its own pass because
            // column widths belong to a sheet.
            for (int j = 0; j <= sheet.LastRowNum; j++)
            {
                IRow row3 = sheet.GetRow(j);
                if (row3 != null)
                {
                    for (int k = 0; k < row3.LastCellNum; k++)
                    {
                        ICell cell = row3.GetCell(k);
                        if (cell != null)
                        {
                            string value = cell.ToString();
                            int length = System.Text.Encoding.UTF8.GetBytes(value).Length;
                            int width = sheet.GetColumnWidth(k);
                            if (length * 256 > width)
                            {
                                sheet.SetColumnWidth(k, Math.Min(length + 1, 255) * 256);
                            }
                        }
                    }
                }
            }



            // The accessory sheet reuses style, head_style and style2 from the fan sheet, which
            // works because cell styles belong to the workbook rather than to a sheet.
            XSSFSheet sheet1 = (XSSFSheet)workbook.CreateSheet("风机配件清单");
            XSSFRow rowTitle1 = (XSSFRow)sheet1.CreateRow(0);
            // The title is merged over columns 0–7, matching the eight accessory headings.
            CellRangeAddress regionTitle4 = new CellRangeAddress(0, 0, 0, 7);
            sheet1.AddMergedRegion(regionTitle4);
            ICell cellTitle4 = rowTitle1.CreateCell(0);
            cellTitle4.CellStyle = style;
            cellTitle4.SetCellValue("风机配件清单");
            List<string> accHeadList = new List<string>();
            accHeadList.Add("序号");
            accHeadList.Add("设备编号");
            accHeadList.Add("风机型号");
            accHeadList.Add("配件类型");
            accHeadList.Add("配件品牌");
            accHeadList.Add("配件规格");
            accHeadList.Add("配件数量");
            accHeadList.Add("备注");

            List<string> accHeadList1 = new List<string>()
            {
                "Item",
                "Equipment no.",
                "Model",
                "Fittings Type",
                "Brand",
                "Specs",
                "Quantity",
                "Remarks",
            };

            // Freezes rows 0–2: the title and the two heading rows, which start at row 1 on this
            // sheet instead of row 8.
            sheet1.CreateFreezePane(0, 3);//冻结行

            // 在工作表中创建一个新的行
            XSSFRow accrow = (XSSFRow)sheet1.CreateRow(1);
            // 在工作表中创建一个新的行
            XSSFRow accrow1 = (XSSFRow)sheet1.CreateRow(2);

            // Here the fixed 20.5-point height goes on title row 0, whereas the fan sheet sets it
            // on heading row 8.
            rowTitle1.HeightInPoints = 20.5f;//行高

            // Chinese headings go to row 1 and English ones to row 2. No AutoSizeColumn call is
            // made on this sheet, so widths come only from the pass below.
            index = 0;
            foreach (string str in accHeadList)
            {
                XSSFCell cell = (XSSFCell)accrow.CreateCell(index);
                cell.CellStyle = head_style;
                cell.SetCellValue(str);
                index++;
            }

            index = 0;
            foreach (string str in accHeadList1)
            {
                XSSFCell cell = (XSSFCell)accrow1.CreateCell(index);
                cell.CellStyle = head_style;
                cell.SetCellValue(str);
                index++;
            }

            // 遍历配件列表，将每一行数据写入工作表
            for (int i = 0; i < accessoryList.Count; i++)
            {
                // Accessory dictionary i lands in row i + 3, right under the frozen rows; an empty
                // accessoryList leaves just the header.
                XSSFRow accrowTable = (XSSFRow)sheet1.CreateRow(i + 3);
                accrowTable.HeightInPoints = 20f;//行高
                int col = 0;
                foreach (var item in accessoryList[i].Values)
                {
                    XSSFCell cellTable = (XSSFCell)accrowTable.CreateCell(col);
                    cellTable.CellStyle = style2;
                    cellTable.SetCellValue(item);
                    col++;
                }
            }

            // The same UTF-8 width pass, applied to the accessory sheet, with the same
            // 255-character cap.
            for (int j = 0; j <= sheet1.LastRowNum; j++)
            {
                IRow row3 = sheet1.GetRow(j);
                if (row3 != null)
                {
                    for (int k = 0; k < row3.LastCellNum; k++)
                    {
                        ICell cell = row3.GetCell(k);
                        if (cell != null)
                        {
                            string value = cell.ToString();
                            int length = System.Text.Encoding.UTF8.GetBytes(value).Length;
                            int width = sheet1.GetColumnWidth(k);
                            if (length * 256 > width)
                            {
                                sheet1.SetColumnWidth(k, Math.Min(length + 1, 255) * 256);
                            }
                        }
                    }
                }
            }

            // Third sheet for belt-pulley data, built the same way as the accessory sheet but with
            // 14 columns.
            XSSFSheet sheet2 = (XSSFSheet)workbook.CreateSheet("皮带轮配件清单");
            XSSFRow belt_pulley_row = (XSSFRow)sheet2.CreateRow(0);
            // The title is merged over columns 0–13 for the 14 headings.
            CellRangeAddress belt_pulley_region = new CellRangeAddress(0, 0, 0, 13);
            sheet2.AddMergedRegion(belt_pulley_region);
            ICell belt_pulley_cell = belt_pulley_row.CreateCell(0);
            belt_pulley_cell.CellStyle = style;
            belt_pulley_cell.SetCellValue("皮带轮配件清单");
            List<string> belt_pulley_headers = new List<string>();
            belt_pulley_headers.Add("序号");
            belt_pulley_headers.Add("设备编号");
            belt_pulley_headers.Add("风机型号");
            belt_pulley_headers.Add("电机皮带轮");
            belt_pulley_headers.Add("电机皮带轮锥套");
            belt_pulley_headers.Add("风机皮带轮");
            belt_pulley_headers.Add("风机皮带轮锥套");
            belt_pulley_headers.Add("皮带型号");
            belt_pulley_headers.Add("皮带根数");
            belt_pulley_headers.Add("配件品牌");
            belt_pulley_headers.Add("配件规格");
            belt_pulley_headers.Add("基座号");
            belt_pulley_headers.Add("中心距");
            belt_pulley_headers.Add("出风类型");

            List<string> belt_pulley_headers1 = new List<string>()
            {
                "Item",
                "Equipment no.",
                "Model",
                "Motor Pulley",
                "Motor Pulley Sleeve",
                "Fan Pulley",
                "Fan Pulley Sleeve",
                "Belt Type",
                "Belt Count",
                "Brand",
                "Spec",
                "Base No.",
                "Center Distance",
                "Outlet Type"
            };

            // Rows 0–2 are frozen, as on the accessory sheet.
            sheet2.CreateFreezePane(0, 3);//冻结行

            // 在工作表中创建一个新的行
            XSSFRow belt_pulley_row1 = (XSSFRow)sheet2.CreateRow(1);
            // 在工作表中创建一个新的行
            XSSFRow belt_pulley_row2 = (XSSFRow)sheet2.CreateRow(2);

            // The fixed height again goes on the title row only.
            belt_pulley_row.HeightInPoints = 20.5f;//行高

            index = 0;
            foreach (string str in belt_pulley_headers)
            {
                XSSFCell cell = (XSSFCell)belt_pulley_row1.CreateCell(index);
                cell.CellStyle = head_style;
                cell.SetCellValue(str);
                index++;
            }

            index = 0;
            foreach (string str in belt_pulley_headers1)
            {
                XSSFCell cell = (XSSFCell)belt_pulley_row2.CreateCell(index);
                cell.CellStyle = head_style;
                cell.SetCellValue(str);
                index++;
            }

            // 遍历皮带轮列表，将每一行数据写入工作表
            for (int i = 0; i < beltPulleyList.Count; i++)
            {
                // Belt-pulley dictionary i goes to row i + 3 of sheet2; the variable name is the
                // same as in the accessory loop, but these rows belong to sheet2.
                XSSFRow accrowTable = (XSSFRow)sheet2.CreateRow(i + 3);
                accrowTable.HeightInPoints = 20f;//行高
                int col = 0;
                foreach (var item in beltPulleyList[i].Values)
                {
                    XSSFCell cellTable = (XSSFCell)accrowTable.CreateCell(col);
                    cellTable.CellStyle = style2;
                    cellTable.SetCellValue(item);
                    col++;
                }
            }

            // Width pass for the belt-pulley sheet.
            for (int j = 0; j <= sheet2.LastRowNum; j++)
            {
                IRow row3 = sheet2.GetRow(j);
                if (row3 != null)
                {
                    for (int k = 0; k < row3.LastCellNum; k++)
                    {
                        ICell cell = row3.GetCell(k);
                        if (cell != null)
                        {
                            string value = cell.ToString();
                            int length = System.Text.Encoding.UTF8.GetBytes(value).Length;
                            int width = sheet2.GetColumnWidth(k);
                            if (length * 256 > width)
                            {
                                sheet2.SetColumnWidth(k, Math.Min(length + 1, 255) * 256);
                            }
                        }
                    }
                }
            }
            // Returns the three-sheet workbook unsaved, in the order fan list, accessories, belt
            // pulleys.
            return workbook;
        }

        /// <summary>
        /// xls格式的Excel导入到DataTable
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static DataTable ImportExcelFile(string filePath)
        {
            // Columns are added by name only, so each has the default string type and every stored
            // value is text.
            DataTable dt = new DataTable();
            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // HSSFWorkbook parses the binary .xls format; .xlsx files go through
                // ImportExcelFileForXlsx. The workbook is loaded into memory, so the stream can
                // close when the using block ends.
                HSSFWorkbook workbook = new HSSFWorkbook(stream);
                // Only the first sheet is read; if it has no row 0, GetRow returns null and the
                // Cells access below throws.
                ISheet sheet = workbook.GetSheetAt(0);
                // Cells lists only cells that exist, so a blank cell in row 0 gets an unnamed column
                // and the later headings keep their place; DataTable throws on a repeated heading name.
                foreach (ICell item in sheet.GetRow(0).Cells)
                {
                    while (dt.Columns.Count < item.ColumnIndex) dt.Columns.Add();
                    // For example, with headings only in columns A and C, ColumnIndex is 0 and
                    // then 2. After A the table has one column, so one unnamed column is added
                    // before C's heading takes index 2.
                    dt.Columns.Add(item.ToString());
                }
                // Data starts at row 2: row 0 supplies the column names and row 1 is never read.
                for (int i = 2; i <= sheet.LastRowNum; i++)
                {

                    IRow row = sheet.GetRow(i);
                    if (row != null)
                    {
                        // A row wider than the headings gets unnamed columns for its extra cells.
                        while (dt.Columns.Count < row.LastCellNum) dt.Columns.Add();
                        // By this point Columns.Count is at least LastCellNum, so every index j
                        // below is valid.
                        DataRow dr = dt.NewRow();
                        for (int j = 0; j < row.LastCellNum; j++)
                        {
                            ICell cell = row.GetCell(j);
                            // Missing cells inside the row become empty strings, while columns
                            // past this row's last cell keep the DBNull that NewRow starts with.
                            if (cell == null)
                            {
                                dr[j] = "";
                            }
                            else
                            {
                                // The value is whatever ICell.ToString gives for the cell, so
                                // numbers arrive as text.
                                dr[j] = cell.ToString();
                            }

                        }
                        // Rows that were never created are skipped, so the table can have fewer
                        // rows than the sheet's row range.
                        dt.Rows.Add(dr);
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// xlsx格式的Excel导入到DataTable
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static DataTable ImportExcelFileForXlsx(string filePath)
        {
            DataTable dt = new DataTable();
            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // Same steps as ImportExcelFile, except that XSSFWorkbook parses the zipped .xlsx
                // format; only the first sheet is read, and a missing row 0 throws.
                XSSFWorkbook workbook = new XSSFWorkbook(stream);
                ISheet sheet = workbook.GetSheetAt(0);
                // Blank heading cells get unnamed columns here too, and repeated heading names make
                // Columns.Add throw.
                foreach (ICell item in sheet.GetRow(0).Cells)
                {
                    while (dt.Columns.Count < item.ColumnIndex) dt.Columns.Add();
                    dt.Columns.Add(item.ToString());
                }
                // Again, row 1 is skipped and reading starts at row 2.
                for (int i = 2; i <= sheet.LastRowNum; i++)
                {

                    IRow row = sheet.GetRow(i);
                    if (row != null)
                    {
                        while (dt.Columns.Count < row.LastCellNum) dt.Columns.Add();
                        DataRow dr = dt.NewRow();
                        // j stays below Columns.Count because the table was widened to LastCellNum
                        // just above; missing cells become empty strings.
                        for (int j = 0; j < row.LastCellNum; j++)
                        {
                            ICell cell = row.GetCell(j);
                            if (cell == null)
                            {
                                dr[j] = "";
                            }
                            else
                            {
                                dr[j] = cell.ToString();
                            }

                        }
                        dt.Rows.Add(dr);
                    }
                }
            }
            // Every column holds strings, so callers must parse any numbers or dates themselves.
            return dt;
        }
    }
}
