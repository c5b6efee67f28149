/*
 * Reads voltage-protection packets from a key/value dictionary and writes their four limits into
 * the shared WarnCriticalValue singleton. HandleData checks that the packet is a "P_VOL" packet,
 * hands it to ParseData, and returns the dictionary unchanged whether or not it matched, so later
 * dealers still receive it. Each matching packet overwrites all four limits.
 */
using MelveRex.Bean;
using MelveRex.Utils;
using System;
using System.Collections.Generic;
using CommonTools;
using Tools.Dealer.NormalDeal;
using Tools.tools;

namespace MelveRex.DataDealer
{
    /// <summary>
    /// 处理PVol保护参数数据
    /// </summary>
    public class PVolDealer : AChildrenDealer
    {
        private static readonly string TAG = "MelveRex-PVolDealer";
        private const string PROTOCOL_KEY = "protocol";
        private const string PROTOCOL_VALUE_P_VOL = "P_VOL";

        public const string P_VOL_COV = "COV";
        public const string P_VOL_CUV = "CUV";
        public const string P_VOL_POV = "POV";
        public const string P_VOL_PUV = "PUV";

        public override void FinishData(string portName)
        {

        }

        public override string HandleData(string portName, string data)
        {
            // Plain string packets are not handled here, so null is returned.
            return null;
        }

        public override Dictionary<string, string> HandleData(string portName, Dictionary<string, string> data)
        {
            // The packet needs "protocol" equal to "P_VOL" plus at least one other entry.
            if (data != null && data.Count > 1 && data.ContainsKey(PROTOCOL_KEY) && PROTOCOL_VALUE_P_VOL.Equals(data[PROTOCOL_KEY]))
            {
                ParseData(data);
            }

            return data;
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="dic"></param>
        private void ParseData(Dictionary<string, string> dic)
        {
            // One variable is reused for all four keys. TryGetValue sets it to null when a key is
            // missing, so no value carries over from the previous key.
            string parseValue = "";
            dic.TryGetValue(P_VOL_COV, out parseValue);
            WarnCriticalValue.GetInstance().CovProtect = NumberUtil.ParseSafe(parseValue, WarnCriticalValue.INVALID);
            dic.TryGetValue(P_VOL_CUV, out parseValue);
            WarnCriticalValue.GetInstance().CuvProtect = NumberUtil.ParseSafe(parseValue, WarnCriticalValue.INVALID);
            dic.TryGetValue(P_VOL_POV, out parseValue);
            // Pack limits are scaled by 10, and cell limits are not. For example, 560 becomes
            // 5600. A missing value stays INVALID, so comparisons against INVALID
            // still match these two.
            var povValue = NumberUtil.ParseSafe(parseValue, WarnCriticalValue.INVALID);
            // The INVALID check comes before scaling so that the sentinel itself is never
            // multiplied by 10.
            WarnCriticalValue.GetInstance().PovProtect = povValue == WarnCriticalValue.INVALID ? povValue : povValue * 10;
            dic.TryGetValue(P_VOL_PUV, out parseValue);
            var puvValue = NumberUtil.ParseSafe(parseValue, WarnCriticalValue.INVALID);
            WarnCriticalValue.GetInstance().PuvProtect = puvValue == WarnCriticalValue.INVALID ? puvValue : puvValue * 10;

            // The log is written only after all four limits are stored, so it shows the updated
            // state.
            Log.Debug(TAG, "处理数据后PVol数据后, " + WarnCriticalValue.GetInstance().ToString());
        }

        public override bool HandleInputData(string portName, string key, object data)
        {
            // Returning false leaves every input value for other handlers.
            return false;
        }

        public override void InitData(string portName)
        {

        }

        public override void ParseIniFile(IniFile iniFile)
        {

        }
    }
}
