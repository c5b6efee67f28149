/*
 * Reads the balance value from INFO packets and shows it on the monitoring form. HandleData
 * matches any dictionary that contains the value "INFO" and calls AyalyzeInfo. It then returns the
 * dictionary unchanged for the following dealers, and the remaining overrides do nothing.
 */
using System.Collections.Generic;
using MelveRex.Views;
using System.Runtime.CompilerServices;
using Tools.Dealer.NormalDeal;
using Tools.tools;

namespace MelveRex.DataDealer
{
    /// <summary>
    /// 处理23数据
    /// </summary>
    class InfoDealer : AChildrenDealer
    {
        public InfoDealer(ObdatiaRealTimeMonitoringForm form)
        {
            mForm = form;
        }

        /// <summary>
        /// 数据包类型标识
        /// </summary>
        private static readonly string PROTOCOL_VALUE = "INFO";

        /// <summary>
        /// Key of the balance value read from the packet.
        /// </summary>
        private const string BAL_KEY = "bal";

        private ObdatiaRealTimeMonitoringForm mForm;

        public override void FinishData(string portName)
        {

        }

        public override string HandleData(string portName, string data)
        {
            return null;
        }

        public override Dictionary<string, string> HandleData(string portName, Dictionary<string, string> data)
        {
            // The match is on any value in the dictionary, not on a particular key.
            if (data != null && data.ContainsValue(PROTOCOL_VALUE))
            {
                AyalyzeInfo(data);
            }

            return data;
        }

        /// <summary>
        /// 解析Info数据
        /// </summary>
        /// <param name="data"></param>
        private void AyalyzeInfo(Dictionary<string, string> data)
        {
            string bal = "";

            data.TryGetValue(BAL_KEY, out bal);

            int balValue = 0;

            // A missing or non-integer bal leaves balValue at 0, so the form gets 0; "5" is passed
            // as 5.
            int.TryParse(bal, out balValue);

            mForm.UpdateBalance(balValue);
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
