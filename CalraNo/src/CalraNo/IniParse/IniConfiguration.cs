/*
 * Builds column definitions from an ini file and turns one data record into a row of output
 * strings. ParseIniFile creates one row object per section in file order, choosing the class by
 * the type key, and binds fault, protect and warn sections to a Param result list. Parse first
 * feeds the record's fault, afeFault and warn values to Param, then reads every valid column:
 * bound columns join their list with commas, and the others call HandleData. Output and headers
 * use only _validRows, which starts empty, so ResetValidColumns must run before Parse or
 * GetValidColumnAliasNames return anything.
 */
using System.Collections.Generic;
using CalraNo.Controllers;
using CalraNo.IniParse.RowData;

namespace CalraNo.IniParse
{
    /// <summary>
    /// 并机监控列配置: ini 中每个节是一列(按文件顺序), 节名为列名(数值列即数据键名)。
    /// 键: type(date/number/formula/fault/protect/warn), coefficient, data, decimalPlaces, aliasCN, aliasEN。
    /// fault/protect/warn 列输出 Param 解析 fault、afeFault、warn 得到的名称。
    /// </summary>
    internal class IniConfiguration
    {
        /// <summary>
        /// Every column in ini section order. It is filled only by ParseIniFile.
        /// </summary>
        private readonly List<IRowData> _rows = new List<IRowData>();

        // fault/protect/warn 列 → Param 的结果列表
        private readonly Dictionary<IRowData, List<string>> _paramColumns = new Dictionary<IRowData, List<string>>();

        /// <summary>
        /// The columns actually output. Until ResetValidColumns copies _rows, this list is empty
        /// and both Parse and GetValidColumnAliasNames return empty lists.
        /// </summary>
        private List<IRowData> _validRows = new List<IRowData>();

        public static IniConfiguration ParseIniFile(Tools.tools.IniFile iniFile)
        {
            var configuration = new IniConfiguration();
            foreach (string section in iniFile.ReadSections())
            {
                string type = iniFile.IniReadValue(section, "type");
                IRowData row;
                // Type matching is case-sensitive. A missing or unknown type, including "number",
                // falls through to NumberRowData.
                if ("date".Equals(type))
                {
                    row = new DateRowData();
                }
                else if ("formula".Equals(type))
                {
                    row = new FormulaRowData();
                }
                else if ("fault".Equals(type) || "protect".Equals(type) || "warn".Equals(type))
                {
                    // 只保存列名与别名, 值取自 Param
                    row = new DateRowData();
                    // Rows are dictionary keys by reference, so each section gets its own entry.
                    // The list obtained here is read again on every Parse call.
                    configuration._paramColumns[row] = "fault".Equals(type) ? Param.GetFaultResult()
                        : "protect".Equals(type) ? Param.GetProtectResult() : Param.GetWarnResult();
                }
                else
                {
                    row = new NumberRowData();
                }
                // All six keys are read for every type, whether or not that row class uses them.
                row.SetName(section);
                row.SetCoefficient(iniFile.IniReadValue(section, "coefficient"));
                row.SetData(iniFile.IniReadValue(section, "data"));
                row.SetDecimalPlaces(iniFile.IniReadValue(section, "decimalPlaces"));
                row.SetChineseAlias(iniFile.IniReadValue(section, "aliasCN"));
                row.SetEnglishAlias(iniFile.IniReadValue(section, "aliasEN"));
                configuration._rows.Add(row);
            }
            return configuration;
        }

        /// <summary>
        /// 输出列恢复为 ini 中的全部列
        /// </summary>
        public void ResetValidColumns()
        {
            // A new list is made, so later changes to _validRows never alter _rows.
            _validRows = new List<IRowData>(_rows);
        }

        public List<string> Parse(Dictionary<string, string> data)
        {
            string value;
            // A missing key passes null. These three calls run before any column is read, so the
            // param columns reflect this record.
            Param.AnalyzeFault(data.TryGetValue("fault", out value) ? value : null);
            Param.AnalyzeAfeFault(data.TryGetValue("afeFault", out value) ? value : null);
            Param.AnalyzeWarn(data.TryGetValue("warn", out value) ? value : null);
            var result = new List<string>();
            foreach (IRowData row in _validRows)
            {
                // For example, a bound list ["A", "B"] gives "A,B", and an empty list gives "".
                result.Add(_paramColumns.ContainsKey(row) ? string.Join(",", _paramColumns[row]) : row.HandleData(data));
            }
            return result;
        }

        public List<string> GetValidColumnAliasNames(string lang)
        {
            var names = new List<string>();
            foreach (IRowData row in _validRows)
            {
                // Only the exact string "en" selects English aliases. Any other value, including
                // null, gives Chinese.
                names.Add("en".Equals(lang) ? row.GetEnglishAlias() : row.GetChineseAlias());
            }
            return names;
        }
    }
}
