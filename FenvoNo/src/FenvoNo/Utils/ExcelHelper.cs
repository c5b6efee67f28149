/*
 * Writes history to an xls workbook with three sheets in a fixed order: device info, runtime
 * records and warning records. Each sheet puts its header list on row 0 and its data on the rows
 * below it. All cells share one style object, built from a default CellStyleModel. The workbook is
 * built fully in memory and written to the file only at the end.
 */
using System.Collections.Generic;
using System.IO;
using FenvoNo.Bean;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace FenvoNo.Utils
{
    /// <summary>
    /// 历史记录导出为Excel(.xls): 设备信息、运行数据、告警数据三个sheet
    /// </summary>
    public class ExcelHelper
    {
        public static void ExportToExcel(List<string> deviceInfoHeaderNameList, List<string> runtimeSheetHeaderNameList, List<string> warnSheetHeaderNameList,
            DeviceInfo deviceInfo, List<Record> runtimeHistoryList, List<Record> warnHistoryList, string filePath,
            string deviceInfoSheetName, string runtimeSheetName, string warnSheetName)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            ICellStyle cellStyle = CreateCellStyle(workbook, new CellStyleModel());

            ISheet deviceInfoSheet = workbook.CreateSheet(deviceInfoSheetName);
            // The second row has six device fields in a fixed order, so the header list should
            // name them in that same order.
            WriteRow(deviceInfoSheet, 0, deviceInfoHeaderNameList, cellStyle);
            WriteRow(deviceInfoSheet, 1, new List<string> { deviceInfo.Identifier, deviceInfo.HwVersion, deviceInfo.SwVersion,
                deviceInfo.Sn1, deviceInfo.Sn2, deviceInfo.ReadTime }, cellStyle);

            WriteRecordSheet(workbook.CreateSheet(runtimeSheetName), runtimeSheetHeaderNameList, runtimeHistoryList, cellStyle);
            WriteRecordSheet(workbook.CreateSheet(warnSheetName), warnSheetHeaderNameList, warnHistoryList, cellStyle);

            // FileMode.Create replaces any existing file, and the using block closes the stream
            // even when Write throws.
            using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fs);
            }
        }

        private static void WriteRecordSheet(ISheet sheet, List<string> headerNameList, List<Record> recordList, ICellStyle cellStyle)
        {
            WriteRow(sheet, 0, headerNameList, cellStyle);
            for (int i = 0; i < recordList.Count; i++)
            {
                // The offset of one keeps record rows below the header on row 0.
                WriteRow(sheet, i + 1, recordList[i].ColumnData, cellStyle);
            }
        }

        private static void WriteRow(ISheet sheet, int rowIndex, List<string> values, ICellStyle cellStyle)
        {
            IRow row = sheet.CreateRow(rowIndex);
            for (int i = 0; i < values.Count; i++)
            {
                ICell cell = row.CreateCell(i);
                cell.SetCellValue(values[i]);
                // Every cell gets the same style instance rather than a new style per cell.
                cell.CellStyle = cellStyle;
            }
        }

        private static ICellStyle CreateCellStyle(IWorkbook workbook, CellStyleModel model)
        {
            ICellStyle cellStyle = workbook.CreateCellStyle();
            if (model.IsSetFont)
            {
                cellStyle.SetFont(model.Font);
            }
            // Each border side is set only when its flag is on, and all enabled sides use the
            // model's single border style and color.
            if (model.BorderStyleB) { cellStyle.BorderBottom = model.BorderStyle; cellStyle.BottomBorderColor = model.ColorIndex; }
            if (model.BorderStyleL) { cellStyle.BorderLeft = model.BorderStyle; cellStyle.LeftBorderColor = model.ColorIndex; }
            if (model.BorderStyleR) { cellStyle.BorderRight = model.BorderStyle; cellStyle.RightBorderColor = model.ColorIndex; }
            if (model.BorderStyleT) { cellStyle.BorderTop = model.BorderStyle; cellStyle.TopBorderColor = model.ColorIndex; }
            // Horizontal and vertical alignment are set together under one flag.
            if (model.IsAlignment)
            {
                cellStyle.Alignment = model.HorizontalAlignment;
                cellStyle.VerticalAlignment = model.VerticalAlignment;
            }
            return cellStyle;
        }
    }
}
