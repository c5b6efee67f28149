/*
 * Picks out dictionaries that carry the P_W_T marker among their values and copies seven
 * temperature alarm limits from them into the shared WarnCriticalValue instance. Every other
 * override does nothing or returns null or false. The dictionary itself is returned unchanged
 * whether or not it matched.
 */
using System.Collections.Generic;
using Tools.Dealer.NormalDeal;
using Tools.tools;

namespace MelveRex.DataDealer
{
    public class PWTDealer : AChildrenDealer
    {
        private static readonly string TAG = "MelveRex-PWTDealer";

        private static readonly string PROTOCOL_VALUE = "P_W_T";

        public override void FinishData(string portName)
        {

        }

        public override string HandleData(string portName, string data)
        {
            return null;
        }

        public override Dictionary<string, string> HandleData(string portName, Dictionary<string, string> data)
        {
            // The marker is looked for among the values, not the keys, so the protocol name can
            // sit under any key. A null dictionary is passed through untouched.
            if (data != null && data.ContainsValue(PROTOCOL_VALUE))
            {
                CommonTools.Log.Debug(TAG, "deal dictionary data ********");
                //解析数据
                analyzeData(data);
            }
            return data;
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

        /// <summary>
        /// Keys of the alarm limits inside a P_W_T dictionary. The C, A, D and M prefixes follow
        /// the charge, discharge, device and balance comments below, HT marks the upper limit and
        /// LT the lower one, and balance has only an upper limit.
        /// </summary>
        public const string CHTW = "CHT_W";
        public const string CLTW = "CLT_W";
        public const string AHTW = "AHT_W";
        public const string ALTW = "ALT_W";
        public const string DHTW = "DHT_W";
        public const string DLTW = "DLT_W";
        public const string MHTW = "MHT_W";

        private void analyzeData(Dictionary<string, string> dic)
        {
            // Each limit is overwritten on every matching frame. When a key is absent, TryGetValue
            // sets value to null, so that limit is set from whatever ParseSafe yields for null
            // instead of keeping its earlier value.
            string value = "";
            //充电温度报警上限值
            dic.TryGetValue(CHTW, out value);
            Bean.WarnCriticalValue.GetInstance().ChtWarn =
                Utils.NumberUtil.ParseSafe(value, Bean.WarnCriticalValue.INVALID);

            //充电温度报警下限值
            dic.TryGetValue(CLTW, out value);
            Bean.WarnCriticalValue.GetInstance().CltWarn =
                Utils.NumberUtil.ParseSafe(value, Bean.WarnCriticalValue.INVALID);

            //放电温度报警上限值
            dic.TryGetValue(AHTW, out value);
            Bean.WarnCriticalValue.GetInstance().AhtWarn =
                Utils.NumberUtil.ParseSafe(value, Bean.WarnCriticalValue.INVALID);

            //放电温度报警下限值
            dic.TryGetValue(ALTW, out value);
            Bean.WarnCriticalValue.GetInstance().AltWarn =
                Utils.NumberUtil.ParseSafe(value, Bean.WarnCriticalValue.INVALID);

            //设备温度报警上限值
            dic.TryGetValue(DHTW, out value);
            Bean.WarnCriticalValue.GetInstance().DhtWarn =
                Utils.NumberUtil.ParseSafe(value, Bean.WarnCriticalValue.INVALID);

            //设备温度报警下限值
            dic.TryGetValue(DLTW, out value);
            Bean.WarnCriticalValue.GetInstance().DltWarn =
                Utils.NumberUtil.ParseSafe(value, Bean.WarnCriticalValue.INVALID);

            //均衡温度报警上限值
            dic.TryGetValue(MHTW, out value);
            Bean.WarnCriticalValue.GetInstance().MhtWarn =
                Utils.NumberUtil.ParseSafe(value, Bean.WarnCriticalValue.INVALID);

            CommonTools.Log.Debug(TAG, "处理数据后PWT数据后, " + Bean.WarnCriticalValue.GetInstance().ToString());
        }
    }
}
