/*
 * Decodes hex-encoded device status words into lists of display texts, sorted into faults,
 * protections and warnings. Three static tables of DataInfo entries map each bit position to a
 * tag, a text and a category. AnalyzeFault, AnalyzeAfeFault and AnalyzeWarn parse a hex string,
 * test each bit and pass the matching entries to HandleDataInfo, which files the entry's current
 * text into one of three shared result lists. Results build up across calls until Clear runs, so
 * callers clear, analyze, then read the Get*Result lists. ChangeLanguage rewrites texts in place
 * and should run before analysis, since the lists store text rather than entries.
 */
using System;
using System.Collections.Generic;

namespace MelveRex.Controllers
{
    /// <summary>
    /// All state is static and shared. An entry's position in Faults, AfeFaults or Warns is the bit
    /// it answers to. The number inside a tag does not follow that position after index 5 (index 6
    /// carries status_0_5_protect), so match tags to bits by array position, not by tag name.
    /// </summary>
    public class Param
    {
        /// <summary>
        /// 故障数据列表
        /// </summary>
        private static DataInfo[] Faults = new DataInfo[]
        {
            new DataInfo(0,"status_0_0_protect", "总电压过压保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(1,"status_0_1_protect", "单体过压保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(2,"status_0_2_protect", "充电过流保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(3,"status_0_3_protect", "充电高温保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(4,"status_0_4_protect", "充电低温保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(5,"status_0_5_protect_new", "充电器反接保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(6,"status_0_5_protect", "仅充电柜充电保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(7,"status_0_6_protect", "禁止充电设置保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(8,"", "100" , DataInfo.DataInfoType.Protect),
            new DataInfo(9,"status_0_7_protect", "断开充电MOS保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(10,"status_0_8_protect", "总电压欠压保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(11,"status_0_9_protect", "单体欠压保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(12,"status_0_10_protect", "放电过流保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(13,"status_0_11_protect", "放电高温保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(14,"status_0_12_protect", "放电低温保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(15,"", "8000" , DataInfo.DataInfoType.Protect),
            new DataInfo(16,"status_0_14_protect", "SOC低保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(17,"status_0_15_protect", "禁止放电保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(18,"", "40000" , DataInfo.DataInfoType.Protect),
            new DataInfo(19,"status_0_16_protect", "断开放电MOS保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(20,"status_0_17_protect", "mos高温保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(21,"status_0_18_protect", "环境高温保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(22,"status_0_19_protect", "环境低温保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(23,"status_0_20_protect", "压差过大保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(24,"status_0_21_protect", "仓储模式保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(25,"status_0_22_fault", "MOS故障" , DataInfo.DataInfoType.Fault),
            new DataInfo(26,"status_0_23_protect", "温差过大保护" , DataInfo.DataInfoType.Protect),
            new DataInfo(27,"status_0_24_fault", "电芯热失控" , DataInfo.DataInfoType.Fault),
            new DataInfo(28,"status_0_25_fault", "电芯失效" , DataInfo.DataInfoType.Fault),
            new DataInfo(29,"status_0_26_protect", "AFE异常保护" , DataInfo.DataInfoType.Fault),
            new DataInfo(30,"status_0_27_fault", "保险丝熔断", DataInfo.DataInfoType.Fault),
       };

        /// <summary>
        /// AFE故障数据列表
        /// </summary>
        private static DataInfo[] AfeFaults = new DataInfo[]
        {
            new DataInfo(0,"status_1_0", "" , DataInfo.DataInfoType.Protect),
            new DataInfo(1,"status_1_1", "" , DataInfo.DataInfoType.Protect),
            new DataInfo(2,"status_1_2", "" , DataInfo.DataInfoType.Protect),
            new DataInfo(3,"status_1_3", "" , DataInfo.DataInfoType.Protect),
            new DataInfo(4,"status_1_4", "" , DataInfo.DataInfoType.Fault),
            new DataInfo(5,"status_1_5", "" , DataInfo.DataInfoType.Fault),
            new DataInfo(6,"status_1_6", "" , DataInfo.DataInfoType.Protect),
            new DataInfo(7,"status_1_7", "" , DataInfo.DataInfoType.Protect),
            new DataInfo(8,"" , "" , DataInfo.DataInfoType.Fault),
            new DataInfo(9,"" , "" , DataInfo.DataInfoType.Fault),
            new DataInfo(10,"", "" , DataInfo.DataInfoType.Fault),
            new DataInfo(11,"", "" , DataInfo.DataInfoType.Fault),
            new DataInfo(12,"" , "", DataInfo.DataInfoType.Fault),
            new DataInfo(13,"" , "", DataInfo.DataInfoType.Fault),
            new DataInfo(14,"" , "", DataInfo.DataInfoType.Fault),
            new DataInfo(15,"" , "", DataInfo.DataInfoType.Fault),
        };

        /// <summary>
        /// 警告数据列表
        /// </summary>
        private static DataInfo[] Warns = new DataInfo[]
        {
            new DataInfo(0,"status_0_0_warn", "总电压过压告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(1,"status_0_1_warn", "单体过压告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(2,"status_0_2_warn", "充电过流告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(3,"status_0_3_warn", "充电高温告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(4,"status_0_4_warn", "充电低温告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(5,"","20" , DataInfo.DataInfoType.Warn),
            new DataInfo(6,"status_0_5_warn", "仅充电柜充电告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(7,"status_0_6_warn", "禁止充电设置告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(8,"","100" , DataInfo.DataInfoType.Warn),
            new DataInfo(9,"status_0_7_warn", "断开充电MOS告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(10,"status_0_8_warn", "总电压欠压告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(11,"status_0_9_warn", "单体欠压告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(12,"status_0_10_warn", "放电过流告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(13,"status_0_11_warn", "放电高温告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(14,"status_0_12_warn", "放电低温告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(15,"","8000" , DataInfo.DataInfoType.Warn),
            new DataInfo(16,"status_0_14_warn", "SOC低告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(17,"status_0_15_warn", "禁止放电告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(18,"","40000" , DataInfo.DataInfoType.Warn),
            new DataInfo(19,"status_0_16_warn", "断开放电MOS告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(20,"status_0_17_warn", "mos高温告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(21,"status_0_18_warn", "环境高温告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(22,"status_0_19_warn", "环境低温告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(23,"status_0_20_warn", "压差过大告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(24,"status_0_21_warn", "仓储模式告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(25,"status_0_22_warn", "MOS故障告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(26,"status_0_23_warn", "温差过大告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(27,"status_0_24_warn", "电芯超高温告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(28,"status_0_25_warn", "电芯失效告警" , DataInfo.DataInfoType.Warn),
            new DataInfo(29,"status_0_26_warn", "AFE异常告警" , DataInfo.DataInfoType.Warn),
        };

        /// <summary>
        /// 其他提醒信息
        /// </summary>
        private static OtherNoticeInfo[] _OtherNoticeInfos = new OtherNoticeInfo[]
        {
            new OtherNoticeInfo("status_nothing", "无"),
        };

        /// <summary>
        /// These lists hold display strings, not DataInfo entries. The getters return these same
        /// list objects, not copies, so a later Clear also empties any list a caller is still
        /// holding.
        /// </summary>
        private static List<string> FaultResult =  new List<string>();
        private static List<string> ProtectResult =  new List<string>();
        private static List<string> WarnResult = new List<string>();

        /// <summary>
        /// Runs once, before Param is first used. Its only effect is the console message.
        /// </summary>
        static Param()
        {
            Console.WriteLine(" 构建 PARAM 静态类");
        }

        public static List<string> GetFaultResult()
        {
            return FaultResult;
        }

        public static List<string> GetProtectResult()
        {
            return ProtectResult;
        }

        public static List<string> GetWarnResult()
        {
            return WarnResult;
        }

        /// <summary>
        /// _OtherNoticeInfos has a single entry. This returns its translated text once
        /// ChangeLanguage has set DisplayName for "status_nothing"; until then it returns the
        /// built-in default.
        /// </summary>
        public static string GetNothingNotice()
        {
            if(string.IsNullOrEmpty(_OtherNoticeInfos[0].DisplayName))
            {
                return _OtherNoticeInfos[0].DefaultDisplayName;
            }

            return _OtherNoticeInfos[0].DisplayName;
        }

        /// <summary>
        /// Overwrites the text of every entry whose tag is a key in the dictionary. Entries with no
        /// matching key keep whatever text they already had, which may come from an earlier call.
        /// Texts already copied into the result lists do not change, so call Clear and analyze
        /// again after switching. The dictionary must not be null.
        /// </summary>
        public static void ChangeLanguage(Dictionary<string, string> translation)
        {
            foreach(DataInfo i in Faults)
            {
                if(translation.ContainsKey(i.tagKey))
                {
                    i.displayName = translation[i.tagKey];
                }
            }

            foreach (DataInfo i in AfeFaults)
            {
                if (translation.ContainsKey(i.tagKey))
                {
                    i.displayName = translation[i.tagKey];
                }
            }

            foreach (DataInfo i in Warns)
            {
                if (translation.ContainsKey(i.tagKey))
                {
                    i.displayName = translation[i.tagKey];
                }
            }

            // Notices keep the translation in DisplayName apart from DefaultDisplayName, so the
            // fallback in GetNothingNotice stays available.
            foreach(OtherNoticeInfo info in _OtherNoticeInfos)
            {
                if(translation.ContainsKey(info.TagKey))
                {
                    info.DisplayName = translation[info.TagKey];
                }
            }
        }

        /// <summary>
        /// Needed between analysis rounds, because the Analyze methods only add. Without it, a bit
        /// that has since cleared would stay listed.
        /// </summary>
        public static void Clear()
        {
            FaultResult.Clear();
            ProtectResult.Clear();
            WarnResult.Clear();
        }

        /// <summary>
        /// 是否禁止先火
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static Boolean IsForbidFireOpen(String data)
        {
            // A null or empty input counts as "not forbidden" instead of throwing.
            if (string.IsNullOrEmpty(data))
            {
                return false;
            }

            // Base-16 parsing accepts an optional "0x" prefix. It throws on non-hex characters, or
            // on more than 16 hex digits.
            long v = Convert.ToInt64(data, 16);

            // Tests bit 15 only. For example, "C000" gives 49152, where bit 15 is set, so the
            // result is true; "4000" gives 16384, so the result is false.
            return ((v >> 15) & 1) == 1;
        }

        /// <summary>
        /// The Faults table mixes Protect and Fault entries, so one word can add to both
        /// ProtectResult and FaultResult. The raw value is stored on the WarnCriticalValue instance
        /// before any bit is decoded, so it is stored even if no bit is set.
        /// </summary>
        public static void AnalyzeFault(String data)
        {
            if (string.IsNullOrEmpty(data))
                return;

            long v =  Convert.ToInt64(data, 16);
            Bean.WarnCriticalValue.GetInstance().FaultValue = v;

            // Checks one bit per table entry, bits 0 through 30. For example, "0801" gives 2049,
            // with bits 0 and 11 set, so the texts of Faults[0] and Faults[11] go into
            // ProtectResult.
            for (int i = 0; i < Faults.Length; i++)
            {
                // Bit 15 is never reported, even when set in the input.
                if (i == 15)
                {
                    continue;//跳过保留位
                }
                if (((v >> i) & 1) != 0)
                {
                    HandleDataInfo(Faults[i]);
                };
            }
        }

        /// <summary>
        /// The AFE word is not stored anywhere, unlike the fault and warning words. Entries whose
        /// text is empty are passed over. All AfeFaults texts start empty, so nothing is reported
        /// until ChangeLanguage supplies texts for tags status_1_0 to status_1_7.
        /// </summary>
        public static void AnalyzeAfeFault(String data)
        {
            if (string.IsNullOrEmpty(data))
                return;

            long v = Convert.ToInt64(data, 16);

            // Only bits 0 to 15 are examined; higher bits in the word are ignored.
            for (int i = 0; i < AfeFaults.Length; i++)
            {
                if (((v >> i) & 1) != 0)
                {
                    if (AfeFaults[i] != null && !string.IsNullOrEmpty(AfeFaults[i].displayName))
                    {
                        HandleDataInfo(AfeFaults[i]);
                    }
                };
            }
        }

        /// <summary>
        /// Follows the same path as AnalyzeFault. Every Warns entry has type Warn, so everything
        /// decoded here lands in WarnResult. The raw value goes to WarnValue first.
        /// </summary>
        public static void AnalyzeWarn(String data)
        {
            if (string.IsNullOrEmpty(data))
                return;

            long v = Convert.ToInt64(data, 16);
            Bean.WarnCriticalValue.GetInstance().WarnValue = v;

            // Warns has 30 entries, so bits 0 to 29 are tested, and bit 15 is skipped as below.
            for (int i = 0; i < Warns.Length; i++)
            {
                if (i == 15)
                {
                    // 跳过保留位
                    continue;
                }
                if (((v >> i) & 1) != 0)
                {
                    HandleDataInfo(Warns[i]);
                };
            }
        }

        /// <summary>
        /// The entry's category picks the list. Duplicates are detected by text, so two bits with
        /// identical text yield one line, and the order of first appearance is kept.
        /// </summary>
        private static void HandleDataInfo(DataInfo info)
        {
            switch (info.infoType)
            {
                case DataInfo.DataInfoType.Fault:
                    if (!FaultResult.Contains(info.displayName))
                    {
                        FaultResult.Add(info.displayName);
                    }
                    break;
                case DataInfo.DataInfoType.Warn:
                    if (!WarnResult.Contains(info.displayName))
                    {
                        WarnResult.Add(info.displayName);
                    }
                    break;
                case DataInfo.DataInfoType.Protect:
                    if (!ProtectResult.Contains(info.displayName))
                    {
                        ProtectResult.Add(info.displayName);
                    }
                    break;
                // Every DataInfoType value has its own case, so this branch does nothing for the
                // three defined categories.
                default:
                    break;
            }
        }

        /// <summary>
        /// Each Protect/Warn pair of helpers tests the same bits, because both tables put matching
        /// conditions at the same positions. These helpers take an already parsed number, not hex
        /// text. For example, 1024 has bit 10 set, so the result is true.
        /// </summary>
        public static bool IsTotalVoltageProtect(long value)
        { 
            return ((value >> 0) & 1) == 1L || ((value >> 10) & 1) == 1L;
        }

        public static bool IsTotalVoltageWarn(long value)
        {
            return ((value >> 0) & 1) == 1L || ((value >> 10) & 1) == 1L;
        }

        /// <summary>
        /// Bits 1 and 11 are the single-cell over- and under-voltage entries in both tables.
        /// </summary>
        public static bool IsSingleVoltageProtect(long value)
        {
            return ((value >> 1) & 1) == 1L || ((value >> 11) & 1) == 1L;
        }

        public static bool IsSingleVoltageWarn(long value)
        {
            return ((value >> 1) & 1) == 1L || ((value >> 11) & 1) == 1L;
        }

        /// <summary>
        /// Bits 2 and 12 are the charge and discharge over-current entries.
        /// </summary>
        public static bool IsCurrentProtect(long value)
        {
            return ((value >> 2) & 1) == 1L || ((value >> 12) & 1) == 1L;
        }

        public static bool IsCurrentWarn(long value)
        {
            return ((value >> 2) & 1) == 1L || ((value >> 12) & 1) == 1L;
        }

        /// <summary>
        /// Bits 3, 4, 13 and 14 are the charge and discharge high- and low-temperature entries in
        /// both tables. The method returns true if any one of them is set.
        /// </summary>
        public static bool IsVoltageTemperatureProtect(long value)
        {
            return ((value >> 3) & 1) == 1L || ((value >> 4) & 1) == 1L || ((value >> 13) & 1) == 1L || ((value >> 14) & 1) == 1L;
        }

        public static bool IsVoltageTemperatureWarn(long value)
        {
            return ((value >> 3) & 1) == 1L || ((value >> 4) & 1) == 1L || ((value >> 13) & 1) == 1L || ((value >> 14) & 1) == 1L;
        }

        /// <summary>
        /// Bit 20 is the MOS high-temperature entry in both tables.
        /// </summary>
        public static bool IsMosTemperatureProtect(long value)
        {
            return ((value >> 20) & 1) == 1L;
        }

        public static bool IsMosTemperatureWarn(long value)
        {
            return ((value >> 20) & 1) == 1L;
        }

        /// <summary>
        /// Bits 21 and 22 are the ambient high- and low-temperature entries.
        /// </summary>
        public static bool IsAirTemperatureProtect(long value)
        {
            return ((value >> 21) & 1) == 1L || ((value >> 22) & 1) == 1L;
        }

        public static bool IsAirTemperatureWarn(long value)
        {
            return ((value >> 21) & 1) == 1L || ((value >> 22) & 1) == 1L;
        }

        /// <summary>
        /// DisplayName stays null until ChangeLanguage finds TagKey in a dictionary, and
        /// GetNothingNotice relies on that.
        /// </summary>
        protected class OtherNoticeInfo
        {
            public string TagKey;
            public string DisplayName;
            public string DefaultDisplayName;

            public OtherNoticeInfo(string tagKey, string defaultDisplayName)
            {
                this.TagKey = tagKey;
                this.DefaultDisplayName = defaultDisplayName;
            }
        }
    }

    /// <summary>
    /// Table entries are mutable and shared by every caller. ChangeLanguage overwrites displayName
    /// in place and keeps no copy of the constructor's text, so the built-in text cannot be
    /// recovered from the entry once translated.
    /// </summary>
    public class DataInfo
    {
        /// <summary>
        /// Selects which result list HandleDataInfo adds the entry's text to.
        /// </summary>
        public enum DataInfoType
        {
            Fault,
            Protect,
            Warn
        }
        /// <summary>
        /// Mirrors the entry's index in its table, which is the bit that the Analyze methods test
        /// for it.
        /// </summary>
        public int flag;
        public string tagKey;
        public string displayName;
        public DataInfoType infoType;

        public DataInfo(int f, string tagKey,  string defaultDisplayName, DataInfoType t)
        {
            flag = f;
            // The text given at construction becomes the live displayName. For AFE entries it is
            // empty, and that is what keeps them from being reported.
            displayName = defaultDisplayName;
            this.tagKey = tagKey;
            infoType = t;
        }
    }
}
