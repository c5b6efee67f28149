/*
 * Handles records marked P_W_T by reading a threshold and its R counterpart for seven temperature
 * groups and passing each pair to the owning settings form. HandleData checks the marker, and
 * ParseTemperatureWarn runs one parser per group. Each parser builds a two-element array and calls
 * the form's matching Show…WData method. This dealer logs nothing, and it returns the dictionary
 * unchanged whether or not it matched.
 */
using EvdaRex.Utils;
using System.Collections.Generic;
using Tools;
using Tools.Dealer.NormalDeal;
using Tools.tools;

namespace EvdaRex.DataDealer
{
    public class PTWarnDealer : AChildrenDealer
    {
        private const string PROTOCOL_VALUE_P_W_T = "P_W_T"; //温度告警设置

        /// <summary>
        /// The key strings differ from the constant names: CHTW is "CHT_W" and CHTWR is "CHTR_W".
        /// Lookups use these string values, so the same pattern holds for every group below.
        /// </summary>
        public const string CHTW = "CHT_W";
        public const string CHTWR = "CHTR_W";

        public const string CLTW = "CLT_W";
        public const string CLTWR = "CLTR_W";

        public const string DHTW = "DHT_W";
        public const string DHTWR = "DHTR_W";

        public const string DLTW = "DLT_W";
        public const string DLTWR = "DLTR_W";

        public const string AHTW = "AHT_W";
        public const string AHTWR = "AHTR_W";

        public const string ALTW = "ALT_W";
        public const string ALTWR = "ALTR_W";

        public const string MHTW = "MHT_W";
        public const string MHTWR = "MHTR_W";

        /// <summary>
        /// Set once in the constructor. Every parser writes its pair to this form.
        /// </summary>
        private BrivadorParamSettingForm mForm;

        public PTWarnDealer(BrivadorParamSettingForm form)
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
            // Parsing needs at least two entries and any value equal to P_W_T. The key holding the
            // marker is not checked.
            if (data != null && data.Count > 1 && data.ContainsValue(PROTOCOL_VALUE_P_W_T))
            {
                ParseTemperatureWarn(data);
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
        /// 解析温度告警条件数据
        /// </summary>
        /// <param name="data"></param>
        private void ParseTemperatureWarn(Dictionary<string, string> data)
        {
            // Seven groups are sent in this fixed order. There is no BHT group here, unlike the
            // P_T dealer.
            ParseCHTW(data);
            ParseCLTW(data);
            ParseDHTW(data);
            ParseDLTW(data);
            // ParseAHT and ParseALT read the AHT_W/AHTR_W and ALT_W/ALTR_W keys even though their
            // names lack the W.
            ParseAHT(data);
            ParseALT(data);
            ParseMHTW(data);
        }

        /// <summary>
        /// Every parser in this class uses the same layout: slot 0 is the _W key and slot 1 is the
        /// R_W key. A missing key leaves null in its slot, and the form is still called.
        /// </summary>
        private void ParseMHTW(Dictionary<string, string> data)
        {
            var value1 = string.Empty;
            var value2 = string.Empty;
            var value = new string[2];

            data.TryGetValue(MHTW, out value1);
            value[0] = value1;

            data.TryGetValue(MHTWR, out value2);
            value[1] = value2;

            this.mForm.ShowMHTWData(value);
        }

        private void ParseALT(Dictionary<string, string> data)
        {
            var value1 = string.Empty;
            var value2 = string.Empty;
            var value = new string[2];

            data.TryGetValue(ALTW, out value1);
            value[0] = value1;

            data.TryGetValue(ALTWR, out value2);
            value[1] = value2;

            this.mForm.ShowALTWData(value);
        }

        private void ParseAHT(Dictionary<string, string> data)
        {
            var value1 = string.Empty;
            var value2 = string.Empty;
            var value = new string[2];

            data.TryGetValue(AHTW, out value1);
            value[0] = value1;

            data.TryGetValue(AHTWR, out value2);
            value[1] = value2;

            this.mForm.ShowAHTWData(value);
        }

        /// <summary>
        /// 解析放电最低温度
        /// </summary>
        /// <param name="data"></param>
        private void ParseDLTW(Dictionary<string, string> data)
        {
            var value1 = string.Empty;
            var value2 = string.Empty;
            var value = new string[2];

            data.TryGetValue(DLTW, out value1);
            value[0] = value1;

            data.TryGetValue(DLTWR, out value2);
            value[1] = value2;

            this.mForm.ShowDLTWData(value);
        }

        /// <summary>
        /// 解析放电最高温度
        /// </summary>
        /// <param name="data"></param>
        private void ParseDHTW(Dictionary<string, string> data)
        {
            var value1 = string.Empty;
            var value2 = string.Empty;
            var value = new string[2];

            data.TryGetValue(DHTW, out value1);
            value[0] = value1;

            data.TryGetValue(DHTWR, out value2);
            value[1] = value2;

            this.mForm.ShowDHTWData(value);
        }

        /// <summary>
        /// 解析充电最低温度
        /// </summary>
        /// <param name="data"></param>
        private void ParseCLTW(Dictionary<string, string> data)
        {
            var value1 = string.Empty;
            var value2 = string.Empty;
            var value = new string[2];

            data.TryGetValue(CLTW, out value1);
            value[0] = value1;

            data.TryGetValue(CLTWR, out value2);
            value[1] = value2;

            this.mForm.ShowCLTWData(value);
        }

        /// <summary>
        /// 解析充电最高温度
        /// </summary>
        /// <param name="data"></param>
        private void ParseCHTW(Dictionary<string, string> data)
        {
            var value1 = string.Empty;
            var value2 = string.Empty;
            var value = new string[2];

            // CHT_W goes to slot 0 and CHTR_W to slot 1, the same order used by each warning
            // parser here.
            data.TryGetValue(CHTW, out value1);
            value[0] = value1;

            data.TryGetValue(CHTWR, out value2);
            value[1] = value2;

            this.mForm.ShowCHTWData(value);
        }
    }
}
