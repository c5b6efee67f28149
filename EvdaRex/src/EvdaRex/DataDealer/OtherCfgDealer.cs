/*
 * Picks out received key/value records that carry the P_SOC marker and passes their four SOC
 * threshold values to the owning settings form for display. Only the dictionary overload of
 * HandleData does any work. The other overrides are empty or return null or false. The dictionary
 * is returned unchanged whether or not it matched.
 */
using System.Collections.Generic;
using EvdaRex.Utils;
using Tools;
using Tools.Dealer.NormalDeal;
using Tools.tools;

namespace EvdaRex.DataDealer
{
    public class OtherCfgDealer : AChildrenDealer
    {
        private const string TAG = "EvdaRex-OtherCfgDealer";

        private const string PROTOCOL_KEY = "protocol";
        private const string PROTOCOL_VALUE_P_SOC = "P_SOC"; //SOC阈值设置

        public const string P_SOC_CUT_OFF = "P_SOC_CUT_OFF";
        public const string P_SOC_DIS_REC = "P_SOC_DIS_REC";
        public const string P_SOC_C_B = "P_SOC_C_B";
        public const string P_SOC_C_REC = "P_SOC_C_REC";

        private BrivadorParamSettingForm mForm;

        public OtherCfgDealer(BrivadorParamSettingForm form)
        {
            mForm = form;
        }

        public override void FinishData(string portName)
        {
        }

        public override string HandleData(string portName, string data)
        {
            return null;
        }

        public override Dictionary<string, string> HandleData(string portName, Dictionary<string, string> data)
        {
            // The marker is matched against values, not against the protocol key, so any entry
            // whose value is P_SOC starts parsing. A dictionary with a single entry is ignored
            // even if that entry is the marker.
            if (data != null && data.Count > 1 && data.ContainsValue(PROTOCOL_VALUE_P_SOC))
            {
                CommonTools.Log.Debug(TAG, "deal soc setting data");

                parseSOC(data);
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
        /// TryGetValue sets its out value to null when a key is missing, so the initial empty
        /// strings are overwritten and absent keys leave null in their slot. The form still
        /// receives a four-element array.
        /// </summary>
        private void parseSOC(Dictionary<string, string> data)
        {
            string value1 = string.Empty;
            string value2 = string.Empty;
            string value3 = string.Empty;
            string value4 = string.Empty;
            string[] value = new string[4];

            // The slots are P_SOC_CUT_OFF, P_SOC_DIS_REC, P_SOC_C_B and P_SOC_C_REC at indexes 0
            // to 3. The form gets positions, not keys, so reordering these steps changes what each
            // slot holds.
            data.TryGetValue(P_SOC_CUT_OFF, out value1);
            value[0] = value1;

            data.TryGetValue(P_SOC_DIS_REC, out value2);
            value[1] = value2;

            data.TryGetValue(P_SOC_C_B, out value3);
            value[2] = value3;

            data.TryGetValue(P_SOC_C_REC, out value4);
            value[3] = value4;

            mForm.ShowSOCData(value);
        }
    }
}
