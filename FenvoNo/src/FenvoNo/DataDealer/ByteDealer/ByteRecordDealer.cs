/*
 * Turns batches of fixed-length binary history records into rows of the form's tables.
 * ParseIniFile must run first. It reads one column definition per ini section and derives the
 * record length, and until it loads at least one column, HandleData rejects every batch.
 * UpdateColumnDisplayNames and UpdateColumnValueDisplayNames set header text and value aliases on
 * that same column list. HandleData slices each record by the columns' offsets, lets each column
 * format its bytes, and passes only the displayable values to the runtime or warning table.
 */
using System;
using System.Collections.Generic;
using CommonTools;
using CommonTools.COMMON;
using FenvoNo.DataDealer.ByteDealer.parser.data;
using FenvoNo.Utils;

namespace FenvoNo.DataDealer.ByteDealer
{
    /// <summary>
    /// 历史记录二进制数据解析: 按 configuration/history/*.ini 中的列配置(每个section一列:
    /// startIndex, length, dataType(date/signed/unsigned), coefficient, alias)把记录逐条解析成一行
    /// </summary>
    public class ByteRecordDealer
    {
        private const string TAG = "FenvoNo-ByteRecordDealer";

        /// <summary>
        /// json串口传输时二进制数据帧的结尾 "WF"(串口层已去掉其后的\r\n)
        /// </summary>
        private static readonly byte[] FRAME_SUFFIX = new byte[] { 0x57, 0x46 };

        private FenvoNoForm mForm;

        /// <summary>
        /// 按记录中的顺序排列的列
        /// </summary>
        private List<IRowData> mRowDataList = new List<IRowData>();

        /// <summary>
        /// 一条记录的字节长度 = 各列 startIndex + length 的最大值
        /// </summary>
        private int mRecordLength = 0;

        public ByteRecordDealer(FenvoNoForm form)
        {
            mForm = form;
        }

        public void ParseIniFile(string iniPath)
        {
            IniFile iniFile = new IniFile(iniPath);
            if (!iniFile.ExistINIFile())
            {
                Log.Error(TAG, "历史记录配置文件不存在: " + iniPath);
                return;
            }
            // The list and length are built in locals and swapped in at the end, so a missing file
            // or a setter that throws leaves the previous columns and record length in place.
            List<IRowData> rowDataList = new List<IRowData>();
            int recordLength = 0;
            foreach (string section in iniFile.ReadSections())
            {
                string dataType = iniFile.IniReadValue(section, "dataType");
                // Any dataType other than date, including an empty one, becomes a numeric column.
                IRowData rowData = "date".Equals(dataType) ? (IRowData)new DateRowData() : new NumberRowData();
                rowData.SetName(section);
                rowData.SetStartIndex(iniFile.IniReadValue(section, "startIndex"));
                rowData.SetLength(iniFile.IniReadValue(section, "length"));
                rowData.SetDataType(dataType);
                rowData.SetCoefficient(iniFile.IniReadValue(section, "coefficient"));
                rowData.SetAlias(iniFile.IniReadValue(section, "alias"));
                // Only the farthest column end counts. Example: columns at (startIndex 0, length
                // 4) and (4, 2) give a record length of 6. Gaps between columns are simply skipped
                // bytes.
                recordLength = Math.Max(recordLength, rowData.GetStartIndex() + rowData.GetLength());
                rowDataList.Add(rowData);
            }
            mRowDataList = rowDataList;
            mRecordLength = recordLength;
            Log.Debug(TAG, "解析历史记录配置: " + iniPath + " ,列数: " + rowDataList.Count + " ,记录长度: " + recordLength);
        }

        /// <summary>
        /// 表头: 有翻译的用翻译, 否则用ini中的alias
        /// </summary>
        public void UpdateColumnDisplayNames(Dictionary<string, string> translation)
        {
            List<string> columnNames = new List<string>();
            foreach (IRowData rowData in mRowDataList)
            {
                // Hidden columns are skipped here by the same test HandleData uses, so the header
                // count matches the number of values in each row.
                if (!rowData.GetDisplay())
                {
                    continue;
                }
                // Translations are looked up by section name. A null dictionary or a missing key
                // falls back to the column's alias.
                columnNames.Add(translation != null && translation.ContainsKey(rowData.GetName()) ? translation[rowData.GetName()] : rowData.GetAlias());
            }
            mForm.UpdateColumnNames(columnNames);
        }

        /// <summary>
        /// 数值别名: 语言文件中 "列名=原始值,cn,en" 的行
        /// </summary>
        public void UpdateColumnValueDisplayNames(Dictionary<string, Dictionary<string, string>> columnValueDisplayNames)
        {
            if (columnValueDisplayNames == null)
            {
                return;
            }
            foreach (IRowData rowData in mRowDataList)
            {
                if (columnValueDisplayNames.ContainsKey(rowData.GetName()))
                {
                    // Columns with no entry in the mapping keep the value aliases they already
                    // have.
                    rowData.AddValueAlias(columnValueDisplayNames[rowData.GetName()]);
                }
            }
        }

        /// <summary>
        /// 解析一批历史记录(记录首尾相接, json串口时以 "WF" 结尾); 不是完整的一批记录时返回false
        /// </summary>
        public bool HandleData(bool isRuntime, byte[] data)
        {
            // Zero means no configuration was loaded or the file had no sections.
            if (mRecordLength <= 0)
            {
                return false;
            }
            int length = data.Length;
            // The suffix is removed only when the raw length is not already a whole number of
            // records. Example: with a record length of 10, 32 bytes ending in the suffix become
            // 30 bytes, which is 3 records. 20 bytes are always read as 2 records, even if they
            // end in the same bytes.
            if (length % mRecordLength != 0 && ByteUtil.IsEndWith(data, FRAME_SUFFIX))
            {
                length -= FRAME_SUFFIX.Length;
            }
            // An empty batch or leftover bytes reject the whole batch, so no partial rows are ever
            // added.
            if (length == 0 || length % mRecordLength != 0)
            {
                return false;
            }

            for (int offset = 0; offset < length; offset += mRecordLength)
            {
                LinkedHashMap<string, string> linkedHashMap = new LinkedHashMap<string, string>();
                List<string> values = new List<string>();
                foreach (IRowData rowData in mRowDataList)
                {
                    byte[] temp = new byte[rowData.GetLength()];
                    Array.Copy(data, offset + rowData.GetStartIndex(), temp, 0, temp.Length);
                    // Each column is also given the values already parsed from earlier columns of
                    // this same record, keyed by name.
                    string value = rowData.HandleData(linkedHashMap, temp);
                    linkedHashMap.Put(rowData.GetName(), value);
                    if (rowData.GetDisplay())
                    {
                        values.Add(value);
                    }
                }
                // isRuntime selects the runtime table; otherwise the row goes to the warning
                // table.
                if (isRuntime)
                {
                    mForm.AddRuntimeHistoryRow(values, -1, -1);
                }
                else
                {
                    mForm.AddWarnHistoryRow(values, -1, -1);
                }
            }
            return true;
        }
    }
}
