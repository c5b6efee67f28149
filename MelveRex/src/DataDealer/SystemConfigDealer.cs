/*
 * Parses P_SYS_CFG dictionaries and pushes battery and device settings onto the monitoring form:
 * full and remaining capacity, identifier, device serial number, the charger-connect charge switch
 * and the BMS clock. Capacities arrive in hundredths and are shown with one decimal. The charge
 * switch falls back to a bit of cfgFun when forbidChgSw is absent or empty. The clock arrives as a
 * count of seconds, which is added to a local-time starting point before display.
 */
using System;
using System.Collections.Generic;
using Tools.Dealer.NormalDeal;
using Tools.tools;
using MelveRex.Views;

namespace MelveRex.DataDealer
{
    public class SystemConfigDealer : AChildrenDealer
    {
        private const string TAG = "MelveRex-SystemConfigDealer";

        /// <summary>
        /// Matched against dictionary values, not keys, in HandleData.
        /// </summary>
        private const string PROTOCOL_VALUE = "P_SYS_CFG";

        private const string DESIGN_CAP_KEY = "designCap";
        private const string FULL_CAP_KEY = "fullCap";

        //--------均衡控制参数（暂时保留） ----BEGIN
        private static readonly string SLEEP_TIME_KEY = "sleepTime";
        //--------均衡控制参数（暂时保留） ----END


        //-------短路保护参数 --------BEGIN
        private static readonly string SCD_TIME_KEY = "scdTime";
        private static readonly string SCD_MAX_COUNT_KEY = "scdMaxCnt";
        //-------短路保护参数 --------END


        //-----软件设定参数-----BEGIN
        private static readonly string CELLS_NUM_KEY = "cellsNum";
        private static readonly string AD_CCOEFFI_0_KEY = "adCcoeffi0";
        private static readonly string AD_CCOEFFI_1_KEY = "adCcoeffi1";
        //-----软件设定参数-----END

        //-----保护参数设定----BEGIN
        private static readonly string ESLT_KEY = "ESLT";
        private static readonly string SLPWT_KEY = "SLPWT";
        private static readonly string LVST_KEY = "LVST";
        private static readonly string HVST_KEY = "HVST";

        //-------设备ID和远程服务器参数设定------BEGIN
        private static readonly string IDENTIFIER_KEY = "identifier";

        private static readonly string SERVER_ADDR_KEY = "severAddr";
        private static readonly string PORT_KEY = "port";
        private static readonly string ACCOUNT_KEY = "Accout";
        private static readonly string PASSWD_KEY = "Passwd";

        private static readonly string SOC_KEY = "SOC";
        private static readonly string DIFF_V_KEY = "diffV";
        private static readonly string CAP_KEY = "cap";

        //使能
        private static readonly string EN = "EN";

        private static readonly string DEVICE_SN = "deviceSN";

        private static readonly string CELLS_NUM = "cellsNum";

        private static readonly string LI_TYPE = "liType";

        //收充电器接入充电开关
        private static readonly string CHARGE_SV = "forbidChgSw";
        private static readonly string CHARGE_SV_CLOSE = "0"; //收充电器接入充电禁用
        private static readonly string CHARGE_SV_OPEN = "1";  //收充电器接入充电启用

        //禁火时间 N * 1s
        private static readonly string FORBID_FIRE = "forbidFire";
        private static readonly string FORBID_FIRE_CLOSE = "0";

        private static readonly string LEFT_CAP_KEY = "leftCap";

        //系统时间戳
        private static readonly string BMS_TIME_KEY = "time";

        //定义起始时间为1970年
        private DateTime StartTime = TimeZone.CurrentTimeZone.ToLocalTime(
            new DateTime(1970, 1, 1));

        private ObdatiaRealTimeMonitoringForm mForm;
        /// <summary>
        /// The form is stored once, and each matching frame calls its Update methods directly.
        /// </summary>
        public SystemConfigDealer(ObdatiaRealTimeMonitoringForm form)
        {
            mForm = form;
        }

        public override string HandleData(string portName, string data)
        {
            return null;
        }

        public override Dictionary<string, string> HandleData(string portName, Dictionary<string, string> data)
        {
            if (data != null && data.ContainsValue(PROTOCOL_VALUE))
            {
                // Logs straight to the console instead of through CommonTools.Log, which the rest
                // of the class uses.
                Console.WriteLine("MelveRex-SystemConfigDealer deal data *********************");

                //解析SYS_CFG数据
                analyzeSysConfigData(portName, data);
            }
            // The same dictionary instance comes back whether or not it matched.
            return data;
        }

        public override void InitData(string portName)
        {
        }

        public override void ParseIniFile(IniFile iniFile)
        {

        }

        private void analyzeSysConfigData(string portName, Dictionary<string, string> data)
        {
            // value keeps the raw fullCap string to the end of the method, because the SOC branch
            // below reuses it to compute remaining capacity.
            string value = "";
            //------------------电池组参数设定---------BEGIN
            //满电容量
            data.TryGetValue(FULL_CAP_KEY, out value);
            // fullCap is in hundredths, so "12340" becomes 123.4 and is shown as "123.4". An
            // absent or empty entry blanks the field rather than keeping the last value.
            if (!string.IsNullOrEmpty(value))
            {
                double fullCap = StringUtil.String2Double(value) / 100;
                mForm.UpdateFullCap(fullCap.ToString("0.0"));
            }
            else
            {
                mForm.UpdateFullCap("");
            }

            //--------均衡控制参数（暂时保留） ----BEGIN
            //睡眠保持时间
            string sleepTime = "";
            data.TryGetValue(SLEEP_TIME_KEY, out sleepTime);
            //--------均衡控制参数（暂时保留） ----END


            //-------短路保护参数 -------BEGIN
            //短路状态保持时间
            string scdTime = "";
            data.TryGetValue(SCD_TIME_KEY, out scdTime);

            //短路保护最大次数
            string scdMaxCount = "";
            data.TryGetValue(SCD_MAX_COUNT_KEY, out scdMaxCount);
            //-------短路保护参数 ------END


            //------电池串数
            string cellsNum = "";
            data.TryGetValue(CELLS_NUM_KEY, out cellsNum);


            //-----软件设定参数-----BEGIN
            //ADC系数0
            string adCcoeffi0 = "";
            data.TryGetValue(AD_CCOEFFI_0_KEY, out adCcoeffi0);

            //ADC系数1
            string adCcoeffi1 = "";
            data.TryGetValue(AD_CCOEFFI_1_KEY, out adCcoeffi1);
            //-----软件设定参数-----END

            //-----保护参数设定----BEGIN
            //均衡启动压差
            string eslt = "";
            data.TryGetValue(ESLT_KEY, out eslt);

            //单体欠压均衡终止压差
            string slpwtvalue = "";
            data.TryGetValue(SLPWT_KEY, out slpwtvalue);

            //均衡开始静置时间
            string lvstvalue = "";
            data.TryGetValue(LVST_KEY, out lvstvalue);

            //均衡停止充电时间
            string hvstvalue = "";
            data.TryGetValue(HVST_KEY, out hvstvalue);
            //-----保护参数设定---END


            //-------设备ID和远程服务器参数设定------BEGIN
            string identifier = "";
            data.TryGetValue(IDENTIFIER_KEY, out identifier);
            mForm.UpdateIdentifier(identifier);

            string deviceSN = "";
            data.TryGetValue(DEVICE_SN, out deviceSN);
            // identifier and deviceSN are forwarded as read, so a missing key passes null to the
            // form.
            mForm.UpdateDeviceSn(deviceSN);

            string severAddr = "";
            data.TryGetValue(SERVER_ADDR_KEY, out severAddr);

            string port = "";
            data.TryGetValue(PORT_KEY, out port);

            string acc = "";
            data.TryGetValue(ACCOUNT_KEY, out acc);

            string pass = "";
            data.TryGetValue(PASSWD_KEY, out pass);

            // ----剩余电量

            //SOC * 实时满电容量
            if (data.ContainsKey(LEFT_CAP_KEY))
            {
                // leftCap, when present, wins over the SOC calculation. ContainsKey guards the
                // indexer, and the same hundredths scaling applies, so "5000" shows as "50.0".
                double d = StringUtil.String2Double(data[LEFT_CAP_KEY]) / 100;
                mForm.UpdateRemainingCap(d.ToString("0.0"));
            }
            else if (data.ContainsKey(SOC_KEY))
            {
                string socv = "";
                data.TryGetValue(SOC_KEY, out socv);
                // Without leftCap, remaining capacity is SOC percent times full capacity: SOC "80"
                // with fullCap "10000" gives 80 * 100 / 100 = 80.0. If neither key is present, the
                // form's remaining capacity is not updated at all.
                double socd = StringUtil.String2Double(socv);
                double socFullCap = StringUtil.String2Double(value) / 100;
                mForm.UpdateRemainingCap((socd * socFullCap / 100).ToString("0.0"));
            }


            string diffV = "";
            data.TryGetValue(DIFF_V_KEY, out diffV);

            string cap = "";
            data.TryGetValue(CAP_KEY, out cap);

            //--均衡功能参数设定---------

            string en = "";
            data.TryGetValue(EN, out en);

            string cells = "";
            data.TryGetValue(CELLS_NUM, out cells);
            StringUtil.String2Int(cells);

            string liType = "";
            data.TryGetValue(LI_TYPE, out liType);
            StringUtil.String2Int(liType);

            //收充电器接入, 充电开关
            string change_sv = "";
            data.TryGetValue(CHARGE_SV, out change_sv);
            CommonTools.Log.Debug(TAG, "change_sv origin state: " + change_sv);

            //判定是否为基站版
            if (string.IsNullOrEmpty(change_sv))
            {
                //基站版协议
                string cfgFun = "";
                // An absent or empty forbidChgSw is taken as the base-station protocol, where the
                // switch is bit 5 of the integer in cfgFun.
                data.TryGetValue("cfgFun", out cfgFun);
                if (!string.IsNullOrEmpty(cfgFun))
                {
                    CommonTools.Log.Debug(TAG, "get cfgFun state: " + cfgFun);
                    int bsBoardState = 0;
                    int.TryParse(cfgFun, out bsBoardState);
                    // For example, cfgFun "32" gives (32 >> 5) & 1 = 1, and "31" gives 0. A value
                    // that int.TryParse rejects leaves bsBoardState at 0, so the switch reads "0".
                    change_sv = ((bsBoardState >> 5) & 0x01) + "";
                }
                else
                {
                    CommonTools.Log.Error(TAG, "no get cfgFun state: " + cfgFun);
                }
            }

            CommonTools.Log.Debug(TAG, "change_sv real state: " + change_sv);
            // Only "1", the CHARGE_SV_OPEN value, shows charging on charger connect as enabled.
            // "0", an empty string, or null when both keys are missing all show it as disabled.
            mForm.UpdateChargeMatch("1".Equals(change_sv));

            //系统时间
            string bmsTime = "";
            data.TryGetValue(BMS_TIME_KEY, out bmsTime);
            // An absent or empty time leaves the displayed BMS clock unchanged.
            if (!string.IsNullOrEmpty(bmsTime))
            {
                // time is a count of seconds added to StartTime, the epoch field set up in local
                // time when the dealer is created. The result is shown as yyyy/MM/dd HH:mm:ss.
                long bmsSecond = StringUtil.String2Long(bmsTime);
                //在1970年的起始时间上加上秒数
                string dateTimeStr = StartTime.AddSeconds(bmsSecond).ToString("yyyy/MM/dd HH:mm:ss");

                mForm.UpdateBmsTime(dateTimeStr);
            }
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
