/*
 * Turns each parsed system-info message into display updates on the monitoring form. HandleData
 * picks dictionaries whose values include the P_SYS_INFO tag and passes them to
 * analyzeSysInfoData. That method reads each field by key and calls the matching form update
 * method in a fixed sequence. Besides the form reference, the only state is StartTime, the epoch
 * converted to local time once when the dealer is constructed. The remaining overrides do nothing
 * or return null or false.
 */
using System;
using System.Collections.Generic;
using Tools.Dealer.NormalDeal;
using Tools.tools;
using MelveRex.Views;

namespace MelveRex.DataDealer
{
    /// <summary>
    /// Handles "P_SYS_INFO" messages and shows versions, last update time, SOH, cycle count,
    /// balance bits and GPS version. Manufacturer and factory date are read but never shown.
    /// </summary>
    public class SystemInfoDealer : AChildrenDealer
    {
        private const string TAG = "MelveRex-SystemInfoDealer";

        private const string PROTOCOL_VALUE = "P_SYS_INFO";

        private const string SOFT_VERSION_KEY = "softVer";

        private const string HARD_VERSION_KEY = "hardVer";

        private const string FIRMWARE_KEY = "firmware";

        /// <summary>
        /// The value is seconds since the 1970 epoch (UTC, the board clock), shown in local time.
        /// </summary>
        private const string LAST_UPDATE_TIME_KEY = "otaTime";

        private const string MANUFACTURER_KEY = "manufacturer";

        private const string FACTORY_DATE_KEY = "factoryDate";

        private const string SOH_KEY = "SOH";

        private static readonly string CIRCLE_KEY = "circle";

        private static readonly string BAL_KEY = "bal";

        private static readonly string GPS_SW = "gpsVer";

        /// <summary>
        /// Every update call goes through this form, so the constructor must receive a non-null
        /// form or any matching message throws.
        /// </summary>
        private ObdatiaRealTimeMonitoringForm mForm;

        //定义起始时间为1970年
        private DateTime StartTime = TimeZone.CurrentTimeZone.ToLocalTime(
            new DateTime(1970, 1, 1));

        public SystemInfoDealer(ObdatiaRealTimeMonitoringForm form)
        {
            mForm = form;
        }

        public override string HandleData(string portName, string data)
        {
            return null;
        }

       //处理数据
        public override Dictionary<string, string> HandleData(string portName, Dictionary<string, string> data)
        {
            // ContainsValue searches values, not keys, so the tag is recognised under any key; a
            // null dictionary is returned as null without parsing.
            if (data != null && data.ContainsValue(PROTOCOL_VALUE))
            {
                Console.WriteLine("MelveRex-SystemInfoDealer deal data *********************");

                //解析SYS_INFO数据
                analyzeSysInfoData(portName, data);
            }
            // The dictionary is returned as received, unmodified, whether or not it matched.
            return data;
        }


        public override void InitData(string portName)
        {
            
        }

        public override void ParseIniFile(IniFile iniFile)
        {

        }

        private void analyzeSysInfoData(string portName, Dictionary<string, string> data)
        {
            //软件版本
            string softVer = "";
            data.TryGetValue(SOFT_VERSION_KEY, out softVer);
            // When a key is missing, TryGetValue sets the out variable to null, replacing the ""
            // start value, so the form receives null; the same holds for every field below except
            // otaTime, which is guarded.
            mForm.UpdateSoftwareVersion(softVer);


            //硬件版本
            string hardVer = "";
            data.TryGetValue(HARD_VERSION_KEY, out hardVer);
            mForm.UpdateHardwareVersion(hardVer);

            //固件版本
            string firmware = "";
            data.TryGetValue(FIRMWARE_KEY, out firmware);
            mForm.UpdateFirmware(firmware);

            //最后更新时间
            string otaTimeStr = "";
            data.TryGetValue(LAST_UPDATE_TIME_KEY, out otaTimeStr);
            // A missing or empty otaTime leaves the previous value on screen. Zero or a negative
            // value shows "--".
            if (!string.IsNullOrEmpty(otaTimeStr))
            {
                //从1970年起的秒数

                long otaTime = StringUtil.String2Long(otaTimeStr); 
                
                // The seconds are added to StartTime. In a UTC+8 zone, StartTime is 1970/01/01
                // 08:00:00, so otaTime 86400 is shown as 1970/01/02 08:00:00.
                if(otaTime > 0)
                {
                    //在1970年的起始时间上加上秒数
                    string dateTimeStr = StartTime.AddSeconds(otaTime).ToString("yyyy/MM/dd HH:mm:ss");
                    mForm.UpdateLastUpdateTime(dateTimeStr);
                }
                else
                {
                    mForm.UpdateLastUpdateTime("--");
                }

            }

            //厂商信息
            string manufacturer = "";
            data.TryGetValue(MANUFACTURER_KEY, out manufacturer);
            //电池出厂日期
            string factoryDate = "";
            data.TryGetValue(FACTORY_DATE_KEY, out factoryDate);

            //电池健康状态
            string soh = "";
            data.TryGetValue(SOH_KEY, out soh);
            mForm.UpdateSoh(soh);

            //循环次数
            string circle = "";
            data.TryGetValue(CIRCLE_KEY, out circle);
            mForm.UpdateRecycleTime(circle);

            //均衡状态
            string bal = "";
            data.TryGetValue(BAL_KEY, out bal);
            // The balance field is hexadecimal, so "1F" becomes 31. An unparsable string falls
            // back to 0.
            try
            {
                // A missing bal key gives null, which Convert.ToInt32 turns into 0 without
                // throwing. Eight hex digits such as "FFFFFFFF" wrap to -1, and longer values
                // overflow into the catch.
                int balInt = Convert.ToInt32(bal, 16);
                mForm.UpdateBalance(balInt);
            }
            catch
            {
                mForm.UpdateBalance(0);
            }

            //GPS固件版本
            string gpsSw = "";
            data.TryGetValue(GPS_SW, out gpsSw);
            // The GPS firmware version is shown in the form's DTU software field.
            mForm.UpdateDtuSw(gpsSw);
        }

        public override void FinishData(string portName)
        {

        }

        public override bool HandleInputData(string portName, string key, object data)
        {
            return false;
        }
    }
}
