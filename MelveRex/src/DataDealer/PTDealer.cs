/*
 * Stores protection temperature thresholds from P_T packets in the WarnCriticalValue singleton,
 * whose state the cell-info dealer also writes. HandleData accepts a dictionary only when it has
 * more than one entry and its "protocol" key equals "P_T". ParseData then reads seven threshold
 * keys and converts each with ParseSafe. The dictionary is returned unchanged either way.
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
    /// 处理PT保护参数数据
    /// </summary>
    public class PTDealer : AChildrenDealer
    {
        private static readonly string TAG = "MelveRex-PTDealer";
        private const string PROTOCOL_KEY = "protocol";
        private const string PROTOCOL_VALUE_P_T = "P_T";


        /// <summary>
        /// Threshold keys are public constants so other code can address the same packet fields.
        /// </summary>
        public const string CHT = "CHT";
        public const string CLT = "CLT";
        public const string DHT = "DHT";
        public const string DLT = "DLT";
        public const string AHT = "AHT"; //信道A保护温度
        public const string ALT = "ALT";
        public const string MHT = "MHT";

        public override void FinishData(string portName)
        {

        }

        public override string HandleData(string portName, string data)
        {
            return null;
        }

        public override Dictionary<string, string> HandleData(string portName, Dictionary<string, string> data)
        {
            // Count > 1 rejects a packet that carries only the protocol entry; the exact-key test
            // means a "P_T" value under any other key is ignored.
            if (data != null && data.Count > 1 && data.ContainsKey(PROTOCOL_KEY) && PROTOCOL_VALUE_P_T.Equals(data[PROTOCOL_KEY]))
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
            string chtStr = "";
            dic.TryGetValue(CHT, out chtStr);
            // A missing key gives null and a non-integer gives a parse error, and both store
            // WarnCriticalValue.INVALID; "55" stores 55, while "5.5" stores INVALID.
            WarnCriticalValue.GetInstance().ChtProtect = NumberUtil.ParseSafe(chtStr, WarnCriticalValue.INVALID);

            dic.TryGetValue(CLT, out chtStr);
            WarnCriticalValue.GetInstance().CltProtect = NumberUtil.ParseSafe(chtStr, WarnCriticalValue.INVALID);

            dic.TryGetValue(DHT, out chtStr);
            WarnCriticalValue.GetInstance().DhtProtect = NumberUtil.ParseSafe(chtStr, WarnCriticalValue.INVALID);

            dic.TryGetValue(DLT, out chtStr);
            WarnCriticalValue.GetInstance().DltProtect = NumberUtil.ParseSafe(chtStr, WarnCriticalValue.INVALID);

            dic.TryGetValue(AHT, out chtStr);
            WarnCriticalValue.GetInstance().AhtProtect = NumberUtil.ParseSafe(chtStr, WarnCriticalValue.INVALID);

            dic.TryGetValue(ALT, out chtStr);
            WarnCriticalValue.GetInstance().AltProtect = NumberUtil.ParseSafe(chtStr, WarnCriticalValue.INVALID);

            dic.TryGetValue(MHT, out chtStr);
            WarnCriticalValue.GetInstance().MhtProtect = NumberUtil.ParseSafe(chtStr, WarnCriticalValue.INVALID);

            // Logs the whole singleton after all seven fields are set.
            Log.Debug(TAG, "处理数据后PT数据后, " + WarnCriticalValue.GetInstance().ToString());
        }

        public override bool HandleInputData(string portName, string key, object data)
        {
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
