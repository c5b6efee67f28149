/*
 * Holds three static lookup tables that turn hexadecimal status words into named protect, fault
 * and warn entries, and collects those names in three shared result lists. AnalyzeFault,
 * AnalyzeAfeFault and AnalyzeWarn each parse a hex string and test one bit per table index. Each
 * of them passes every matching entry to HandleDataInfo, which files the display name by the
 * entry's type rather than by the table it came from. The lists keep growing across calls until
 * Clear empties them, so a caller clears, analyzes, then reads through the getters. ChangeLanguage
 * rewrites display names in place, so it affects only names added after it runs.
 */
using CalraNo.Utils;
using System;
using System.Collections.Generic;

namespace CalraNo.Controllers
{
    /// <summary>
    /// All state is static, so every caller in the process shares the same tables and result lists;
    /// there is no instance state.
    /// </summary>
    public class Param
    {
        /// <summary>
        /// Table for the main status word. Each entry's array index is the bit number AnalyzeFault
        /// tests for it, and its flag repeats that index. Most entries are Protect; the Fault-typed
        /// ones go to FaultResult instead.
        /// </summary>
        private static DataInfo[] Faults;
        /// <summary>
        /// Seven entries for bits 0 to 6 of the separate word parsed by AnalyzeAfeFault.
        /// </summary>
        private static DataInfo[] AfeFaults;
        /// <summary>
        /// Thirty Warn-typed entries, one for each of bits 0 to 29 of the word parsed by
        /// AnalyzeWarn.
        /// </summary>
        private static DataInfo[] Warns;

        /// <summary>
        /// Display names of Fault-typed entries found since the last Clear, in ascending bit order
        /// within each call; callers get this same list through GetFaultResult.
        /// </summary>
        private static List<string> FaultResult;
        /// <summary>
        /// Display names of Protect-typed entries since the last Clear, from any of the three
        /// tables.
        /// </summary>
        private static List<string> ProtectResult;
        /// <summary>
        /// Display names of Warn-typed entries since the last Clear; only the Warns table feeds it.
        /// </summary>
        private static List<string> WarnResult;

        /// <summary>
        /// Runs once, before the first member access, so the tables and empty lists always exist
        /// when any public method runs. Slots are filled by index, and an entry's position, not its
        /// flag, decides which bit selects it.
        /// </summary>
        static Param()
        {
            Faults = new DataInfo[31];
            Faults[0] = new DataInfo(0, "status_0_0_protect", "总电压过压保护", DataInfo.DataInfoType.Protect);
            Faults[1] = new DataInfo(1, "status_0_1_protect", "单体过压保护", DataInfo.DataInfoType.Protect);
            Faults[2] = new DataInfo(2, "status_0_2_protect", "充电过流保护", DataInfo.DataInfoType.Protect);
            Faults[3] = new DataInfo(3, "status_0_3_protect", "充电高温保护", DataInfo.DataInfoType.Protect);
            Faults[4] = new DataInfo(4, "status_0_4_protect", "充电低温保护", DataInfo.DataInfoType.Protect);
            Faults[5] = new DataInfo(5, "status_0_5_protect_new", "充电器反接保护", DataInfo.DataInfoType.Protect);
            Faults[6] = new DataInfo(6, "status_0_5_protect", "仅充电柜充电保护", DataInfo.DataInfoType.Protect);
            Faults[7] = new DataInfo(7, "status_0_6_protect", "禁止充电设置保护", DataInfo.DataInfoType.Protect);
            // Slots 8, 15 and 18 carry an empty tagKey and a numeric default name; they still
            // occupy their bit positions, which keeps every later entry at its own bit.
            Faults[8] = new DataInfo(8, "", "100", DataInfo.DataInfoType.Protect);
            Faults[9] = new DataInfo(9, "status_0_7_protect", "断开充电MOS保护", DataInfo.DataInfoType.Protect);
            Faults[10] = new DataInfo(10, "status_0_8_protect", "总电压欠压保护", DataInfo.DataInfoType.Protect);
            Faults[11] = new DataInfo(11, "status_0_9_protect", "单体欠压保护", DataInfo.DataInfoType.Protect);
            Faults[12] = new DataInfo(12, "status_0_10_protect", "放电过流保护", DataInfo.DataInfoType.Protect);
            Faults[13] = new DataInfo(13, "status_0_11_protect", "放电高温保护", DataInfo.DataInfoType.Protect);
            Faults[14] = new DataInfo(14, "status_0_12_protect", "放电低温保护", DataInfo.DataInfoType.Protect);
            Faults[15] = new DataInfo(15, "", "8000", DataInfo.DataInfoType.Protect);
            Faults[16] = new DataInfo(16, "status_0_14_protect", "SOC低保护", DataInfo.DataInfoType.Protect);
            Faults[17] = new DataInfo(17, "status_0_15_protect", "禁止放电保护", DataInfo.DataInfoType.Protect);
            Faults[18] = new DataInfo(18, "", "40000", DataInfo.DataInfoType.Protect);
            Faults[19] = new DataInfo(19, "status_0_16_protect", "断开放电MOS保护", DataInfo.DataInfoType.Protect);
            Faults[20] = new DataInfo(20, "status_0_17_protect", "mos高温保护", DataInfo.DataInfoType.Protect);
            Faults[21] = new DataInfo(21, "status_0_18_protect", "环境高温保护", DataInfo.DataInfoType.Protect);
            Faults[22] = new DataInfo(22, "status_0_19_protect", "环境低温保护", DataInfo.DataInfoType.Protect);
            Faults[23] = new DataInfo(23, "status_0_20_protect", "压差过大保护", DataInfo.DataInfoType.Protect);
            Faults[24] = new DataInfo(24, "status_0_21_protect", "仓储模式保护", DataInfo.DataInfoType.Protect);
            // Entries typed Fault here (25 and 27 to 30) land in FaultResult even though they
            // share this table with the protect entries.
            Faults[25] = new DataInfo(25, "status_0_22_fault", "MOS故障", DataInfo.DataInfoType.Fault);
            Faults[26] = new DataInfo(26, "status_0_23_protect", "温差过大保护", DataInfo.DataInfoType.Protect);
            Faults[27] = new DataInfo(27, "status_0_24_fault", "超高温故障", DataInfo.DataInfoType.Fault);
            Faults[28] = new DataInfo(28, "status_0_25_fault", "电芯故障", DataInfo.DataInfoType.Fault);
            Faults[29] = new DataInfo(29, "status_0_26_protect", "AFE异常保护", DataInfo.DataInfoType.Fault);
            Faults[30] = new DataInfo(30, "status_0_27_fault", "保险丝熔断", DataInfo.DataInfoType.Fault);

            AfeFaults = new DataInfo[7];
            AfeFaults[0] = new DataInfo(0, "status_1_0", "放电过流保护2", DataInfo.DataInfoType.Protect);
            AfeFaults[1] = new DataInfo(1, "status_1_1", "短路保护", DataInfo.DataInfoType.Protect);
            AfeFaults[2] = new DataInfo(2, "status_1_2", "单体过压保护2", DataInfo.DataInfoType.Protect);
            AfeFaults[3] = new DataInfo(3, "status_1_3", "单体欠压保护2", DataInfo.DataInfoType.Protect);
            // Bits 4 and 5 share one default name, so a word with both bits set adds that name
            // twice to FaultResult.
            AfeFaults[4] = new DataInfo(4, "status_1_4", "AFE异常", DataInfo.DataInfoType.Fault);
            AfeFaults[5] = new DataInfo(5, "status_1_5", "AFE异常", DataInfo.DataInfoType.Fault);
            AfeFaults[6] = new DataInfo(6, "status_1_6", "充电过流保护2", DataInfo.DataInfoType.Protect);

            Warns = new DataInfo[30];
            Warns[0] = new DataInfo(0, "status_0_0_warn", "总电压过压告警", DataInfo.DataInfoType.Warn);
            Warns[1] = new DataInfo(1, "status_0_1_warn", "单体过压告警", DataInfo.DataInfoType.Warn);
            Warns[2] = new DataInfo(2, "status_0_2_warn", "充电过流告警", DataInfo.DataInfoType.Warn);
            Warns[3] = new DataInfo(3, "status_0_3_warn", "充电高温告警", DataInfo.DataInfoType.Warn);
            Warns[4] = new DataInfo(4, "status_0_4_warn", "充电低温告警", DataInfo.DataInfoType.Warn);
            // Slots 5, 8, 15 and 18 have an empty tagKey and a numeric default name, but they are
            // reported like any other bit when set.
            Warns[5] = new DataInfo(5, "", "20", DataInfo.DataInfoType.Warn);
            Warns[6] = new DataInfo(6, "status_0_5_warn", "仅充电柜充电告警", DataInfo.DataInfoType.Warn);
            Warns[7] = new DataInfo(7, "status_0_6_warn", "禁止充电设置告警", DataInfo.DataInfoType.Warn);
            Warns[8] = new DataInfo(8, "", "100", DataInfo.DataInfoType.Warn);
            Warns[9] = new DataInfo(9, "status_0_7_warn", "断开充电MOS告警", DataInfo.DataInfoType.Warn);
            Warns[10] = new DataInfo(10, "status_0_8_warn", "总电压欠压告警", DataInfo.DataInfoType.Warn);
            Warns[11] = new DataInfo(11, "status_0_9_warn", "单体欠压告警", DataInfo.DataInfoType.Warn);
            Warns[12] = new DataInfo(12, "status_0_10_warn", "放电过流告警", DataInfo.DataInfoType.Warn);
            Warns[13] = new DataInfo(13, "status_0_11_warn", "放电高温告警", DataInfo.DataInfoType.Warn);
            Warns[14] = new DataInfo(14, "status_0_12_warn", "放电低温告警", DataInfo.DataInfoType.Warn);
            Warns[15] = new DataInfo(15, "", "8000", DataInfo.DataInfoType.Warn);
            Warns[16] = new DataInfo(16, "status_0_14_warn", "SOC低告警", DataInfo.DataInfoType.Warn);
            Warns[17] = new DataInfo(17, "status_0_15_warn", "禁止放电告警", DataInfo.DataInfoType.Warn);
            Warns[18] = new DataInfo(18, "", "40000", DataInfo.DataInfoType.Warn);
            Warns[19] = new DataInfo(19, "status_0_16_warn", "断开放电MOS告警", DataInfo.DataInfoType.Warn);
            Warns[20] = new DataInfo(20, "status_0_17_warn", "mos高温告警", DataInfo.DataInfoType.Warn);
            Warns[21] = new DataInfo(21, "status_0_18_warn", "环境高温告警", DataInfo.DataInfoType.Warn);
            Warns[22] = new DataInfo(22, "status_0_19_warn", "环境低温告警", DataInfo.DataInfoType.Warn);
            Warns[23] = new DataInfo(23, "status_0_20_warn", "压差过大告警", DataInfo.DataInfoType.Warn);
            Warns[24] = new DataInfo(24, "status_0_21_warn", "仓储模式告警", DataInfo.DataInfoType.Warn);
            Warns[25] = new DataInfo(25, "status_0_22_warn", "MOS故障告警", DataInfo.DataInfoType.Warn);
            Warns[26] = new DataInfo(26, "status_0_23_warn", "温差过大告警", DataInfo.DataInfoType.Warn);
            Warns[27] = new DataInfo(27, "status_0_24_warn", "超高温告警", DataInfo.DataInfoType.Warn);
            Warns[28] = new DataInfo(28, "status_0_25_warn", "电芯告警", DataInfo.DataInfoType.Warn);
            Warns[29] = new DataInfo(29, "status_0_26_warn", "AFE异常告警", DataInfo.DataInfoType.Warn);

            // Created empty here. Clear only empties them and never replaces them, so references
            // handed out by the getters stay valid.
            FaultResult = new List<string>();
            ProtectResult = new List<string>();
            WarnResult = new List<string>();

            Console.WriteLine(" 构建 PARAM 静态类");
        }

        /// <summary>
        /// Returns the live list itself, not a copy, so later Analyze or Clear calls change what
        /// the caller holds.
        /// </summary>
        public static List<string> GetFaultResult() { return FaultResult; }
        public static List<string> GetProtectResult() { return ProtectResult; }
        public static List<string> GetWarnResult() { return WarnResult; }

        // 清除故障、保护、示警统计数据
        public static void Clear()
        {
            FaultResult.Clear();
            ProtectResult.Clear();
            WarnResult.Clear();
        }

        /// <summary>
        /// Replaces an entry's displayName when the dictionary contains its tagKey, and leaves
        /// other entries on their current name. The same dictionary is applied to all three tables.
        /// Because entries are shared objects, the new names apply to every later Analyze call,
        /// while names already in the result lists stay as they were.
        /// </summary>
        public static void ChangeLanguage(Dictionary<string, string> translation)
        {
            foreach (DataInfo info in Faults)
            {
                if (translation.ContainsKey(info.tagKey))
                {
                    info.displayName = translation[info.tagKey];
                }
            }
            foreach (DataInfo info in AfeFaults)
            {
                if (translation.ContainsKey(info.tagKey))
                {
                    info.displayName = translation[info.tagKey];
                }
            }
            foreach (DataInfo info in Warns)
            {
                if (translation.ContainsKey(info.tagKey))
                {
                    info.displayName = translation[info.tagKey];
                }
            }
        }

        /// <summary>
        /// Parses data as base 16 into a long and reports bit i through Faults[i] for i from 0 to
        /// 30; higher bits are ignored. Null or empty input adds nothing, and text that is not hex
        /// throws from Convert.ToInt64. Example: "1001" is 0x1001, bits 0 and 12, so Faults[0] and
        /// Faults[12] are both added to ProtectResult.
        /// </summary>
        public static void AnalyzeFault(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return;
            }
            var s = Convert.ToInt64(data, 16);
            for (int i = 0; i < Faults.Length; i++)
            {
                // Bit 15 is never reported by this method, even when set, while AnalyzeWarn still
                // checks its own slot 15.
                if (i == 15)
                {
                    continue;
                }
                // Shift binds tighter than &, so this tests bit i alone.
                if ((s >> i & 1) != 0)
                {
                    HandleDataInfo(Faults[i]);
                }
            }
        }

        /// <summary>
        /// Same bit test as AnalyzeFault over bits 0 to 6, with no skipped bit. Example: "41" is
        /// 0x41, bits 0 and 6, which adds two Protect names.
        /// </summary>
        public static void AnalyzeAfeFault(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return;
            }
            var s = Convert.ToInt64(data, 16);
            for (int i = 0; i < AfeFaults.Length; i++)
            {
                if ((s >> i & 1) != 0)
                {
                    HandleDataInfo(AfeFaults[i]);
                }
            }
        }

        /// <summary>
        /// Tests bits 0 to 29, and each set bit adds its Warns entry to WarnResult; higher bits are
        /// ignored.
        /// </summary>
        public static void AnalyzeWarn(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return;
            }
            var s = Convert.ToInt64(data, 16);
            for (int i = 0; i < Warns.Length; i++)
            {
                if ((s >> i & 1) != 0)
                {
                    HandleDataInfo(Warns[i]);
                }
            }
        }

        /// <summary>
        /// Routes by the entry's type, not by its source table; a type outside the three cases adds
        /// nothing. Duplicate names are not filtered.
        /// </summary>
        private static void HandleDataInfo(DataInfo info)
        {
            switch (info.infoType)
            {
                case DataInfo.DataInfoType.Fault:
                    FaultResult.Add(info.displayName);
                    break;
                case DataInfo.DataInfoType.Protect:
                    ProtectResult.Add(info.displayName);
                    break;
                case DataInfo.DataInfoType.Warn:
                    WarnResult.Add(info.displayName);
                    break;
            }
        }
    }

    /// <summary>
    /// Mutable record for one status bit. displayName starts as the default passed here and is the
    /// only field changed later, by Param.ChangeLanguage.
    /// </summary>
    public class DataInfo
    {
        /// <summary>
        /// Equals the entry's array index in every table above; the Analyze methods select entries
        /// by position and never read this field.
        /// </summary>
        public int flag;
        /// <summary>
        /// Key looked up in the translation dictionary passed to Param.ChangeLanguage.
        /// </summary>
        public string tagKey;
        public string displayName;
        public DataInfoType infoType;

        public DataInfo(int f, string tagKey, string defaultDisplayName, DataInfoType t)
        {
            this.flag = f;
            this.tagKey = tagKey;
            this.displayName = defaultDisplayName;
            this.infoType = t;
        }

        /// <summary>
        /// Decides which of Param's three result lists receives an entry's displayName.
        /// </summary>
        public enum DataInfoType
        {
            Fault = 0,
            Protect = 1,
            Warn = 2,
        }
    }
}
