/*
 * Forwards GPS packets to the real-time monitoring form. HandleData treats a dictionary as a GPS
 * packet when any value equals "P_GPS_INFO". It logs a debug line and passes the whole dictionary
 * to UpdateGpsInfo without reading any key itself. It always returns the same dictionary, so the
 * next dealer still receives it, and the other overrides do nothing.
 */
using BMS_PC_Display;
using MelveRex.Controllers;
using MelveRex.Views;
using MelveRex.ViewModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CommonTools;
using Tools.Dealer.NormalDeal;
using Tools.tools;

namespace MelveRex.DataDealer
{
    /// <summary>
    /// 处理GPS数据
    /// </summary>
    public class GpsInfoDealer : AChildrenDealer
    {

        private const string TAG = "MelveRex-GpsInfoDealer";

        /// <summary>
        /// 数据包类型标识
        /// </summary>
        private const string PROTOCOL_VALUE = "P_GPS_INFO";


        /// <summary>
        /// Form set in the constructor and used for every GPS update.
        /// </summary>
        private ObdatiaRealTimeMonitoringForm mForm;

        public GpsInfoDealer(ObdatiaRealTimeMonitoringForm form)
        {
            mForm = form;
        }

        public override void FinishData(string portName)
        {

        }

        /// <summary>
        /// Returns null; only dictionary packets are handled.
        /// </summary>
        public override string HandleData(string portName, string data)
        {
            return null;
        }

        public override Dictionary<string, string> HandleData(string portName, Dictionary<string, string> data)
        {
            if (data != null && data.ContainsValue(PROTOCOL_VALUE))
            {
                //将接受数据发送至UI更新界面
                Log.Debug(TAG, "deal data *********");
                mForm.UpdateGpsInfo(data);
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

    }
}
