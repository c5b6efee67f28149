/*
 * Shows battery-pack monitoring records in a grid whose columns depend on display language and
 * hardware configuration. A controller passes rows in through AddDataGridViewRowData, a
 * configuration string through setColumnConfig and a language through ChangeViewLanguage. Each of
 * these queues its grid work onto the UI thread through runOnUiThread. Every column rebuild starts
 * from one of the two fixed title lists and passes it through FilterColumnTitles, so the stored
 * cfg and lang fields decide the layout. Row values are matched to columns by position, not by
 * name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BMS_PC_Display.Core;
using CalraNo.Controllers;
using CommonTools.Utils;
using System.Linq;
using CommonTools;
using System.Reflection;

namespace CalraNo
{
    public partial class CalraNoForm : Form, IProductTypeForm
    {
        /// <summary>
        /// Holds 43 titles in the same order as the English list. Rows are filled by index, so both
        /// lists must keep matching positions.
        /// </summary>
        private static readonly string[] DEFAULT_DGV_TITLES_CN = new string[] {
            "时间", "地址", "总电压(V)", "总电流(A)", "剩余容量(AH)", "满充容量(AH)", "SOC(%)", "最大压差(mV)",
            "最高电压(mV)", "最高电压序号", "最低电压(mV)", "最低电压序号", "电芯温差(℃)", "电芯温度1(℃)",
            "电芯温度2(℃)", "电芯温度3(℃)", "电芯温度4(℃)", "MOS温度(℃)", "环境温度(℃)", "电池1(mV)", "电池2(mV)", "电池3(mV)",
            "电池4(mV)", "电池5(mV)", "电池6(mV)", "电池7(mV)", "电池8(mV)", "电池9(mV)", "电池10(mV)", "电池11(mV)", "电池12(mV)",
            "电池13(mV)", "电池14(mV)", "电池15(mV)", "电池16(mV)", "电池17(mV)", "电池18(mV)", "电池19(mV)", "电池20(mV)",
            "电池状态", "故障", "告警", "保护"
        };

        /// <summary>
        /// FilterColumnTitles finds cell columns by the "Cell N" prefix and ambient temperature by
        /// "Amb.Temp", so renaming these titles changes what gets filtered.
        /// </summary>
        private static readonly string[] DEFAULT_DGV_TITLES_EN = new string[] {
            "Time", "Addr", "Voltage (V)", "Current (A)", "Remain Cap (Ah)", "Full Cap (Ah)", "SOC (%)", "Max Vdiff (mV)",
            "Max Cell (mV)", "Max No.", "Min Cell (mV)", "Min No.", "Temp Diff (°C)", "T1 (°C)", "T2 (°C)",
            "T3 (°C)", "T4 (°C)", "MOS T (°C)", "Amb.Temp (°C)", "Cell 1 (mV)", "Cell 2 (mV)", "Cell 3 (mV)", "Cell 4 (mV)", "Cell 5 (mV)",
            "Cell 6 (mV)", "Cell 7 (mV)", "Cell 8 (mV)", "Cell 9 (mV)", "Cell 10 (mV)", "Cell 11 (mV)", "Cell 12 (mV)", "Cell 13 (mV)",
            "Cell 14 (mV)", "Cell 15 (mV)", "Cell 16 (mV)", "Cell 17 (mV)", "Cell 18 (mV)", "Cell 19 (mV)", "Cell 20 (mV)",
            "Status", "Fault", "Warn", "Protect"
        };

        private string cfg;  // 记录当前 type，用于动态列过滤
        /// <summary>
        /// Null until ChangeViewLanguage runs. Any value other than "en" selects the Chinese titles
        /// when the columns are rebuilt.
        /// </summary>
        private string lang; // Record the current language
        /// <summary>
        /// Only setController assigns this field, and only when it is given a PluginController.
        /// </summary>
        private PluginController mPluginController;

        // Column filtering: trim out cells beyond the installed BMS config.
        // TT4825A (R3): hide cells 16..20. 10S200P (R5): hide 11..20 and insert extra temperature columns.
        private string[] FilterColumnTitles(string[] titles, string cfg)
        {
            // With no configuration yet, every column is shown, including all 20 cells.
            if (string.IsNullOrEmpty(cfg))
            {
                return titles;
            }

            // The name must match exactly, ignoring case. Titles starting with 电池16..电池20 or Cell
            // 16..Cell 20 are dropped, which leaves 38 of the 43 titles.
            if (cfg.Equals("TT4825A", StringComparison.OrdinalIgnoreCase)
                || cfg.Equals("R3", StringComparison.OrdinalIgnoreCase))
            {
                int maxCell = 15;
                return titles.Where(t =>
                {
                    for (int i = maxCell + 1; i <= 20; i++)
                    {
                        if (t.StartsWith($"电池{i}") || t.StartsWith($"Cell {i}"))
                        {
                            return false;
                        }
                    }
                    return true;
                }).ToArray();
            }

            // Only cells 1..10 are kept, so 33 titles remain before the two extra temperature
            // columns bring the total to 35.
            if (cfg.Equals("10S200P", StringComparison.OrdinalIgnoreCase)
                || cfg.Equals("R5", StringComparison.OrdinalIgnoreCase))
            {
                int maxCell = 10;
                var filtered = titles.Where(t =>
                {
                    for (int i = maxCell + 1; i <= 20; i++)
                    {
                        if (t.StartsWith($"电池{i}") || t.StartsWith($"Cell {i}"))
                        {
                            return false;
                        }
                    }
                    return true;
                }).ToList();

                // The method is not given the language, so it works it out from the titles
                // themselves.
                bool isCn = filtered.Any(t => t.Contains("电芯温度"));
                string ambientLabel = isCn ? "环境温度" : "Amb.Temp";
                int ambTempIndex = filtered.FindIndex(t => t.StartsWith(ambientLabel));
                // 10S200P 在环境温度列前后各插入一列额外温度。
                if (ambTempIndex >= 0)
                {
                    string extra1 = isCn ? "充放MOS温度(℃)" : "CHG/DSG T (°C)";
                    // Worked example in English: after filtering, Amb.Temp is at index 18.
                    // Inserting at 18 moves it to 19, and the second insert at 20 lands just after
                    // it. The result reads MOS T, CHG/DSG T, Amb.Temp, Heater T.
                    filtered.Insert(ambTempIndex, extra1);
                    string extra2 = isCn ? "加热膜温度(℃)" : "Heater T (°C)";
                    filtered.Insert(ambTempIndex + 2, extra2);
                }
                return filtered.ToArray();
            }

            return titles;
        }

        public void runOnUiThread(Action action)
        {
            // BeginInvoke queues the action and returns at once, so the grid may not have changed
            // yet when this returns. It also needs the form's window handle to exist.
            this.BeginInvoke(new MethodInvoker(() => { action();}));
        }

        public void setDifferentProductDisplay(string productType)
        {
        }

        public void setController(IPlugin controller)
        {
            // Other IPlugin implementations are ignored, and any controller stored earlier stays
            // in place.
            if (controller is PluginController)
            {
                mPluginController = (PluginController)controller;
            }
        }

        public CalraNoForm()
        {
            InitializeComponent();
        }

        private void CalraNoForm_Load(object sender, EventArgs e)
        {
            InitView();
            // This runs after InitView so the auto-size mode applies to the columns InitView has
            // just built.
            DgvParallelMonitoring.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            foreach (DataGridViewColumn column in DgvParallelMonitoring.Columns)
            {
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }
        }

        private void InitView()
        {
            // This first build picks its language from the installed OS UI culture, whereas later
            // rebuilds read the lang field.
            DgvParallelMonitoring.Columns.Clear();

            // Initialize DataGridView columns.
            var titles = System.Globalization.CultureInfo.InstalledUICulture.Name.Contains("zh")
                ? DEFAULT_DGV_TITLES_CN : DEFAULT_DGV_TITLES_EN;

            // Apply dynamic column filtering based on cell range.
            titles = FilterColumnTitles(titles, cfg);

            foreach (var text in titles)
            {
                this.DgvParallelMonitoring.Columns.Add(CreateTextBoxColumn(text));
            }
        }

        private const string TAG = "CalraNo-Form";

        // 将产品配置归一为 R3/R5 硬件口径。
        internal static string NormalizeHardwareConfig(string cfg, out bool known)
        {
            // BWT-45100 may appear anywhere in the string, but R3 must match the whole string. For
            // example, "BWT-45100-2" gives R3.
            if (cfg.IndexOf("BWT-45100", StringComparison.OrdinalIgnoreCase) >= 0
                || cfg.Equals("R3", StringComparison.OrdinalIgnoreCase))
            { known = true; return "R3"; }
            // Both checks are substring checks, so any value containing R5, such as "10S200P-A",
            // maps to R5. Anything else, such as TT4825A, is returned unchanged with known set to
            // false.
            if (cfg.IndexOf("10S200P", StringComparison.OrdinalIgnoreCase) >= 0
                || cfg.IndexOf("R5", StringComparison.OrdinalIgnoreCase) >= 0)
            { known = true; return "R5"; }
            known = false;
            return cfg;
        }

        public void AddDataGridViewRowData(List<string> row)
        {
            runOnUiThread(new Action(() =>
            {
                DataGridViewRow gridRow = new DataGridViewRow();
                gridRow.CreateCells(DgvParallelMonitoring);
                // Values beyond the column count are dropped, and when fewer values arrive the
                // trailing cells stay empty.
                int count = Math.Min(DgvParallelMonitoring.ColumnCount, row.Count);
                for (int i = 0; i < count; i++)
                {
                    gridRow.Cells[i].Value = row[i];
                }
                // The newest row goes on top. When the count passes 50, the bottom (oldest) row is
                // removed, so the grid never holds more than 50 rows.
                DgvParallelMonitoring.Rows.Insert(0, gridRow);

                if (DgvParallelMonitoring.Rows.Count > 50)
                {
                    DgvParallelMonitoring.Rows.RemoveAt(DgvParallelMonitoring.Rows.Count - 1);
                }
            }));
        }

        private void BtnClear_Click(object sender, EventArgs e)
        {
            // Only the rows are removed. The columns and cfg stay as they are, so later rows use
            // the current layout.
            DgvParallelMonitoring.Rows.Clear();
        }

        private void BtnOpenSaveFolder_Click(object sender, EventArgs e)
        {
            // This relies on setController having stored a PluginController beforehand.
            mPluginController.OpenSaveFolder();
        }

        // List<string[]>，其中每个成员是一个 DataGridView 的行
        private void UpdateColumnNames()
        {
            runOnUiThread(new Action(() =>
            {
                // Cell values are copied out as strings so they can be put back after the columns
                // are rebuilt. Null values become empty strings.
                List<string[]> rowData = new List<string[]>();
                foreach (DataGridViewRow row in DgvParallelMonitoring.Rows)
                {
                    string[] data = new string[row.Cells.Count];
                    for (int i = 0; i < row.Cells.Count; i++)
                    {
                        data[i] = row.Cells[i].Value?.ToString() ?? "";
                    }
                    rowData.Add(data);
                }


                DgvParallelMonitoring.Columns.Clear();

                var allTitles = "en".Equals(lang) ? DEFAULT_DGV_TITLES_EN : DEFAULT_DGV_TITLES_CN;

                // Apply dynamic filtering if a cfg (e.g., R5) has already been set.
                allTitles = FilterColumnTitles(allTitles, cfg);

                foreach (var columnName in allTitles)
                {
                    DgvParallelMonitoring.Columns.Add(CreateTextBoxColumn(columnName));
                }

                int newColumnCount = DgvParallelMonitoring.ColumnCount;
                foreach (var row in rowData)
                {
                    string[] newRow = new string[newColumnCount];
                    // Values are restored by position. If the new column set is shorter, the tail
                    // is cut off; if it is longer, the extra cells stay empty.
                    int count = Math.Min(row.Length, newColumnCount);
                    for (int i = 0; i < count; i++)
                    {
                        newRow[i] = row[i];
                    }
                    this.DgvParallelMonitoring.Rows.Add(newRow);
                }
            }));
        }

        internal void ChangeViewLanguage(string lang, Dictionary<string, string> translation)
        {
            // The language is stored before the queued work runs, so UpdateColumnNames picks the
            // matching title list.
            this.lang = lang;
            runOnUiThread(new Action(() =>
            {
                CsvUtil.TraverseControls(translation, this, true);
                // UpdateColumnNames queues its own UI-thread action, so the column rebuild runs
                // after this translation pass has finished.
                UpdateColumnNames();
            }));
        }

        /// <summary>
        /// A rebuild clears every row, so it happens only when IsSameHardwareConfig reports a
        /// change. this.cfg is updated on the calling thread before the queued rebuild runs.
        /// </summary>
        internal void setColumnConfig(string cfg)
        {
            // 归一硬件配置后比较, cfg 语义一致才保留数据, 避免以 R3/R5 为 cfg 判定误清空。
            if (IsSameHardwareConfig(this.cfg, cfg))
            {
                Log.Debug(TAG, $"setColumnConfig: cfg 未变化({this.cfg} → {cfg}), 保留现有数据");
                return;
            }
            Log.Debug(TAG, $"setColumnConfig: 硬件变化({this.cfg} → {cfg}), 重建列并清空旧数据");
            this.cfg = cfg;
            runOnUiThread(new Action(() =>
            {
                DgvParallelMonitoring.Columns.Clear();
                DgvParallelMonitoring.Rows.Clear();
                var titles = "en".Equals(lang) ? DEFAULT_DGV_TITLES_EN : DEFAULT_DGV_TITLES_CN;
                titles = FilterColumnTitles(titles, cfg);
                foreach (var col in titles)
                {
                    DgvParallelMonitoring.Columns.Add(CreateTextBoxColumn(col));
                }
            }));
        }

        private bool IsSameHardwareConfig(string cfg1, string cfg2)
        {
            // Two empty values count as unchanged, while going from empty to a value, or back,
            // counts as a change.
            if (string.IsNullOrEmpty(cfg1) && string.IsNullOrEmpty(cfg2)) return true;
            if (string.IsNullOrEmpty(cfg1) || string.IsNullOrEmpty(cfg2)) return false;

            bool ok1, ok2;
            string f1 = NormalizeHardwareConfig(cfg1, out ok1);
            string f2 = NormalizeHardwareConfig(cfg2, out ok2);
            // For example, going from "TT4825A" to "10S200P" returns true here, because TT4825A is
            // not recognised. The current columns and rows therefore stay as they are.
            if (!ok1 || !ok2) return true; //不确定, 按原行为不触发
            // For example, "BWT-45100-2" and "R3" both normalise to R3, so they count as the same
            // and the data is kept.
            return string.Equals(f1, f2, StringComparison.OrdinalIgnoreCase);
        }

        private DataGridViewTextBoxColumn CreateTextBoxColumn(string columnName)
        {
            // Columns are not sortable, so rows stay in the newest-first order that
            // AddDataGridViewRowData inserts them in.
            return new DataGridViewTextBoxColumn()
            {
                AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells,
                Name = columnName,
                SortMode = DataGridViewColumnSortMode.NotSortable,
            };
        }

        private void DgvParallelMonitoring_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
    }
}
