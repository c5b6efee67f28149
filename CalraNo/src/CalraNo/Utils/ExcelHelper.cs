/*
 * Appends one row to the first sheet of an .xls workbook. The workbook is loaded from the target
 * file, else from the template, else created empty. A header row is written only when the sheet
 * has no rows, and then the whole workbook is rewritten to the target path.
 */
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace CalraNo.Utils
{
    /// <summary>
    /// 向 .xls 文件追加一行数据; 文件不存在时由模板(没有模板则新建)创建, 并写入列名行。
    /// </summary>
    public class ExcelHelper
    {
        private readonly string _templateFilePath;

        private readonly int _columnWidth;

        public ExcelHelper(string templateFilePath, int columnWidth)
        {
            _templateFilePath = templateFilePath;
            _columnWidth = columnWidth;
        }

        public void SaveData2ExcelWithColumnName(string filePath, string[] columnNames, List<string> rowData)
        {
            IWorkbook workbook;
            // An existing target file is used before the template. The template is only read and
            // is never modified.
            string source = File.Exists(filePath) ? filePath : _templateFilePath;
            if (File.Exists(source))
            {
                using (var fs = new FileStream(source, FileMode.Open, FileAccess.Read))
                {
                    workbook = new HSSFWorkbook(fs);
                }
            }
            else
            {
                workbook = new HSSFWorkbook();
            }
            ISheet sheet = workbook.NumberOfSheets > 0 ? workbook.GetSheetAt(0) : workbook.CreateSheet();
            // A template or file that already has rows keeps its own header, and columnNames is
            // ignored.
            if (sheet.PhysicalNumberOfRows == 0)
            {
                IRow header = sheet.CreateRow(0);
                for (int i = 0; i < columnNames.Length; i++)
                {
                    header.CreateCell(i).SetCellValue(columnNames[i]);
                    // The width unit is 1/256 of a character, so a columnWidth of 20 becomes 5120.
                    sheet.SetColumnWidth(i, _columnWidth * 256);
                }
            }
            // After a header is written at row 0, LastRowNum is 0, so the first data row goes to
            // row 1.
            IRow row = sheet.CreateRow(sheet.LastRowNum + 1);
            for (int i = 0; i < rowData.Count; i++)
            {
                row.CreateCell(i).SetCellValue(rowData[i]);
            }
            // The read stream is already closed, so the same file can be truncated and rewritten
            // here.
            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fs);
            }
        }
    }
}
