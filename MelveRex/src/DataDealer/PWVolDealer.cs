/*
 * Reads four voltage alarm limits from dictionaries whose values include P_W_VOL and stores them
 * in the shared WarnCriticalValue instance. The limits under POV_W and PUV_W are multiplied by ten
 * before they are stored, while COV_W and CUV_W are stored as parsed.
 */
using System.Collections.Generic;
using Tools.Dealer.NormalDeal;
using Tools.tools;

namespace MelveRex.DataDealer
{
    public class PWVolDealer : AChildrenDealer
    {
        private static readonly string TAG = "MelveRex-PWVolDealer";

        private const string PROTOCOL_VALUE_P_VOL = "P_W_VOL";

        public override void FinishData(string portName)
        {

        }

        public override string HandleData(string portName, string data)
        {
            return null;
        }

        public override Dictionary<string, string> HandleData(string portName, Dictionary<string, string> data)
        {
            // Count > 1 skips a dictionary that holds only the marker entry, since it could carry
            // no limits. The marker is matched against values, not keys.
            if (data != null && data.Count > 1 && data.ContainsValue(PROTOCOL_VALUE_P_VOL))
            {
                //解析数据
                ParseData(data);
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

        public const string P_VOL_COVW = "COV_W";
        public const string P_VOL_CUVW = "CUV_W";
        public const string P_VOL_POVW = "POV_W";
        public const string P_VOL_PUVW = "PUV_W";

        private void ParseData(Dictionary<string, string> dic)
        {
            string value = "";
            // A key missing from the frame still overwrites the stored limit, because TryGetValue
            // leaves value null and ParseSafe is called anyway.
            dic.TryGetValue(P_VOL_COVW, out value);
            Bean.WarnCriticalValue.GetInstance().CovWarn =
                Utils.NumberUtil.ParseSafe(value, Bean.WarnCriticalValue.INVALID);

            dic.TryGetValue(P_VOL_CUVW, out value);
            Bean.WarnCriticalValue.GetInstance().CuvWarn =
                Utils.NumberUtil.ParseSafe(value, Bean.WarnCriticalValue.INVALID);

            dic.TryGetValue(P_VOL_POVW, out value);
            // A missing POV_W stays INVALID; only a received value is scaled.
            var povWarn = Utils.NumberUtil.ParseSafe(value, Bean.WarnCriticalValue.INVALID);
            // Checking for INVALID first keeps the sentinel intact instead of multiplying it, so a
            // received "36" is stored as 360.
            Bean.WarnCriticalValue.GetInstance().PovWarn =
                povWarn == Bean.WarnCriticalValue.INVALID ? povWarn : povWarn * 10;

            dic.TryGetValue(P_VOL_PUVW, out value);
            var puvWarn = Utils.NumberUtil.ParseSafe(value, Bean.WarnCriticalValue.INVALID);
            // PUV_W follows the same rule as POV_W: INVALID passes through, and any parsed number
            // is scaled by ten.
            Bean.WarnCriticalValue.GetInstance().PuvWarn =
                puvWarn == Bean.WarnCriticalValue.INVALID ? puvWarn : puvWarn * 10;

            CommonTools.Log.Debug(TAG, "处理数据后PWVol数据后, " + Bean.WarnCriticalValue.GetInstance().ToString());
        }
    }
}
