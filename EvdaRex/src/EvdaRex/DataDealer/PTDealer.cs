/*
 * Turns received key/value records marked P_T into groups of temperature parameters and pushes
 * each group to the owning settings form. HandleData checks the marker, and then parseTemperature
 * calls one parser per group. Each parser looks up a fixed list of keys, places the results by
 * position in a fixed-size array and calls the matching Show method on the form. A missing key
 * yields a null entry instead of skipping the call, so every group is sent each time a P_T record
 * arrives. The dictionary is never modified here and is returned as received.
 */
using EvdaRex.Utils;
using System.Collections.Generic;
using Tools;
using Tools.Dealer.NormalDeal;
using Tools.tools;

namespace EvdaRex.DataDealer
{
    public class PTDealer : AChildrenDealer
    {
        private const string TAG = "EvdaRex-PTDealer";

        private const string PROTOCOL_KEY = "protocol";
        private const string PROTOCOL_VALUE_P_T = "P_T"; //温度参数设置

        /// <summary>
        /// The BHT group has five keys, sent in this order as slots 0 to 4. BHT_D comes last at
        /// index 4, while the three-key groups below put their _D key at index 2.
        /// </summary>
        public const string BHT = "BHT";
        public const string BHT_R = "BHT_R";
        public const string BHTW = "BHTW";
        public const string BHTWR = "BHTWR";
        public const string BHT_D = "BHT_D";

        /// <summary>
        /// Each group from here to CHT has a base key, an R key and a _D key, sent as slots 0, 1
        /// and 2.
        /// </summary>
        public const string MHT = "MHT";
        public const string MHTR = "MHTR";
        public const string MHT_D = "MHT_D";

        public const string ALT = "ALT";
        public const string ALTR = "ALTR";
        public const string ALT_D = "ALT_D";

        public const string AHT = "AHT";
        public const string AHTR = "AHTR";
        public const string AHT_D = "AHT_D";

        public const string DLT = "DLT";
        public const string DLTR = "DLTR";
        public const string DLT_D = "DLT_D";

        public const string DHT = "DHT";
        public const string DHTR = "DHTR";
        public const string DHT_D = "DHT_D";

        public const string CLT = "CLT";
        public const string CLTR = "CLTR";
        public const string CLT_D = "CLT_D";

        public const string CHT = "CHT";
        public const string CHTR = "CHTR";
        public const string CHT_D = "CHT_D";

        /// <summary>
        /// HST and HPT belong to no group and are sent together by ParseOther.
        /// </summary>
        public const string HST = "HST";
        public const string HPT = "HPT";

        /// <summary>
        /// Receives every parsed group. It is set once in the constructor and used on each matching
        /// record.
        /// </summary>
        private BrivadorParamSettingForm mForm;

        public PTDealer(BrivadorParamSettingForm form)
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
            // Parsing starts only when the dictionary has at least two entries and any value
            // equals P_T. The protocol key itself is not checked. Otherwise nothing is sent to the
            // form.
            if (data != null && data.Count > 1 && data.ContainsValue(PROTOCOL_VALUE_P_T))
            {
                CommonTools.Log.Debug(TAG, "deal data");

                parseTemperature(data);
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

        private void parseTemperature(Dictionary<string, string> data)
        {
            // The groups are pushed in this fixed order, with CHT first and the ungrouped HST/HPT
            // last. Each call is independent, so a missing group only puts nulls in its own array.
            parseCHT(data);
            parseCLT(data);
            parseDHT(data);
            parseDLT(data);
            parseAHT(data);
            parseALT(data);
            parseMHT(data);
            parseBHT(data);

            ParseOther(data);
        }

        private void ParseOther(Dictionary<string, string> data)
        {
            // The empty-string initial values are replaced by TryGetValue, which writes null for a
            // missing key.
            var value1 = string.Empty;
            var value2 = string.Empty;
            var value = new string[2];

            data.TryGetValue(HST, out value1);
            value[0] = value1;

            data.TryGetValue(HPT, out value2);
            value[1] = value2;

            // Slot 0 is HST and slot 1 is HPT.
            this.mForm.ShowOtherT(value);
        }

        private void parseBHT(Dictionary<string, string> data)
        {
            var value1 = string.Empty;
            var value2 = string.Empty;
            var value3 = string.Empty;
            var value4 = string.Empty;
            var value5 = string.Empty;
            var value = new string[5];

            // BHT goes to slot 0, BHT_R to 1, BHTW to 2, BHTWR to 3 and BHT_D to 4.
            data.TryGetValue(BHT, out value1);
            value[0] = value1;

            data.TryGetValue(BHT_R, out value2);
            value[1] = value2;

            data.TryGetValue(BHTW, out value3);
            value[2] = value3;

            data.TryGetValue(BHTWR, out value4);
            value[3] = value4;

            data.TryGetValue(BHT_D, out value5);
            value[4] = value5;
            this.mForm.ShowBHTData(value);
        }

        /// <summary>
        /// This follows the three-slot pattern shared by parseMHT, parseALT, parseAHT, parseDLT,
        /// parseDHT, parseCLT and parseCHT. The base key goes to index 0, the R key to 1 and the _D
        /// key to 2.
        /// </summary>
        private void parseMHT(Dictionary<string, string> data)
        {
            var value1 = string.Empty;
            var value2 = string.Empty;
            var value3 = string.Empty;
            var value = new string[3];

            data.TryGetValue(MHT, out value1);
            value[0] = value1;

            data.TryGetValue(MHTR, out value2);
            value[1] = value2;

            data.TryGetValue(MHT_D, out value3);
            value[2] = value3;

            this.mForm.ShowMHTData(value);
        }

        private void parseALT(Dictionary<string, string> data)
        {
            var value1 = string.Empty;
            var value2 = string.Empty;
            var value3 = string.Empty;
            var value = new string[3];

            data.TryGetValue(ALT, out value1);
            value[0] = value1;

            data.TryGetValue(ALTR, out value2);
            value[1] = value2;

            data.TryGetValue(ALT_D, out value3);
            value[2] = value3;

            this.mForm.ShowALTData(value);
        }

        private void parseAHT(Dictionary<string, string> data)
        {
            var value1 = string.Empty;
            var value2 = string.Empty;
            var value3 = string.Empty;
            var value = new string[3];

            data.TryGetValue(AHT, out value1);
            value[0] = value1;

            data.TryGetValue(AHTR, out value2);
            value[1] = value2;

            data.TryGetValue(AHT_D, out value3);
            value[2] = value3;

            this.mForm.ShowAHTData(value);
        }

        private void parseDLT(Dictionary<string, string> data)
        {
            var value1 = string.Empty;
            var value2 = string.Empty;
            var value3 = string.Empty;
            var value = new string[3];

            data.TryGetValue(DLT, out value1);
            value[0] = value1;

            data.TryGetValue(DLTR, out value2);
            value[1] = value2;

            data.TryGetValue(DLT_D, out value3);
            value[2] = value3;

            this.mForm.ShowDLTData(value);
        }

        private void parseDHT(Dictionary<string, string> data)
        {
            var value1 = string.Empty;
            var value2 = string.Empty;
            var value3 = string.Empty;
            var value = new string[3];

            data.TryGetValue(DHT, out value1);
            value[0] = value1;

            data.TryGetValue(DHTR, out value2);
            value[1] = value2;

            data.TryGetValue(DHT_D, out value3);
            value[2] = value3;

            this.mForm.ShowDHTData(value);
        }

        private void parseCLT(Dictionary<string, string> data)
        {

            var value1 = string.Empty;
            var value2 = string.Empty;
            var value3 = string.Empty;
            var value = new string[3];

            data.TryGetValue(CLT, out value1);
            value[0] = value1;

            data.TryGetValue(CLTR, out value2);
            value[1] = value2;

            data.TryGetValue(CLT_D, out value3);
            value[2] = value3;

            this.mForm.ShowCLTData(value);
        }

        private void parseCHT(Dictionary<string, string> data)
        {
            var value1 = string.Empty;
            var value2 = string.Empty;
            var value3 = string.Empty;
            var value = new string[3];

            // CHT is read first because parseCHT is the first parser that parseTemperature calls.
            data.TryGetValue(CHT, out value1);
            value[0] = value1;

            data.TryGetValue(CHTR, out value2);
            value[1] = value2;

            data.TryGetValue(CHT_D, out value3);
            value[2] = value3;

            this.mForm.ShowCHTData(value);
        }
    }
}
