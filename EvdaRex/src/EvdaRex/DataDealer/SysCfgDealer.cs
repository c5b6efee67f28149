/*
 * Handles a P_SYS_CFG frame. Each known system setting found in the frame's key/value dictionary
 * is pushed to the settings form through its own update method. Unlike the P_VOL dealers, a key
 * that is absent skips its form call entirely, so fields not in the frame keep their current
 * display. Values are passed as raw strings with no parsing or scaling.
 */
using System.Collections.Generic;
using CommonTools;
using Tools.Dealer.NormalDeal;
using Tools.tools;

namespace EvdaRex.DataDealer
{
    class SysCfgDealer : AChildrenDealer
    {
        private const string TAG = "EvdaRex-SysCfgDealer";
        private const string PROTOCOL_KEY = "protocol";

        /// <summary>
        /// P_SYS_CFG
        /// </summary>
        private const string PROTOCOL_VALUE_P_SYS_CFG = "P_SYS_CFG";

        /// <summary>
        /// 充满静置时间
        /// </summary>
        public const string HVST = "HVST";
        /// <summary>
        /// 放电截至静置时间
        /// </summary>
        public const string LVST = "LVST";
        /// <summary>
        /// 单体正常静置电压
        /// </summary>
        public const string SSV = "SSV";
        /// <summary>
        /// 截至电压
        /// </summary>
        public const string CUT_OFF_V = "CUT_OFF_V";
        /// <summary>
        /// 截至电流
        /// </summary>
        public const string CUT_OFF_C = "CUT_OFF_C";
        /// <summary>
        /// 故障
        /// </summary>
        public const string FLT_FUN = "fltFun";

        /// <summary>
        /// 警告
        /// </summary>
        public const string WARN_FUN = "warnFun";

        /// <summary>
        /// 配置功能字 配置
        /// </summary>
        public const string CFG_FUN = "cfgFun";

        /// <summary>
        /// 被动均衡
        /// </summary>
        public const string PASSIVE_LIMIT = "passiveLimit";

        /// <summary>
        /// 品牌名称参数
        /// </summary>
        public const string BRAND_NAME = "BMS_M_BN";

        /// <summary>
        /// Keys for the inverter CAN and RS-485 settings, passed to updateInverterCan and
        /// updateInverter485.
        /// </summary>
        public const string P_CAN = "can";
        public const string P_485 = "485";

        /// <summary>
        /// Form that receives every update; it is set once in the constructor.
        /// </summary>
        private BrivadorParamSettingForm _form;
        
        public SysCfgDealer(BrivadorParamSettingForm form)
        {
            _form = form;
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
            // The protocol name is checked against all values, not a particular key. A frame needs
            // at least two entries.
            if (null != data && data.Count > 1 && data.ContainsValue(PROTOCOL_VALUE_P_SYS_CFG))
            {
                ParseSysCfg(data);
            }
            return data;
        }

        private void ParseSysCfg(Dictionary<string,string> data)
        {
            // Each update runs only when its key exists, in the order written here. A key that is
            // present but holds null passes null to the form.
            if (data.ContainsKey(HVST))
            {
                _form.UpdateHighVoltageSleepTime((data[HVST]));
            }
            if (data.ContainsKey(LVST))
            {
                _form.UpdateLowVoltageSleepTime((data[LVST]));
            }
            if (data.ContainsKey(SSV))
            {
                _form.UpdateSingleSleepVoltage((data[SSV]));
            }
            if (data.ContainsKey(CUT_OFF_V))
            {
                _form.UpdateCutOffVoltage(data[CUT_OFF_V]);
            }
            if (data.ContainsKey(CUT_OFF_C))
            {
                _form.UpdateCutOffCurrent(data[CUT_OFF_C]);
            }
            if (data.ContainsKey(CFG_FUN))
            {
                _form.UpdateCfgFun(data[CFG_FUN]);
            }
            if (data.ContainsKey(FLT_FUN))
            {
                _form.UpdateFaultFun(data[FLT_FUN]);
            }
            if (data.ContainsKey(WARN_FUN))
            {
                _form.UpdateWarnFun(data[WARN_FUN]);
            }
            if (data.ContainsKey(PASSIVE_LIMIT))
            {
                _form.UpdatePassiveLimit(data[PASSIVE_LIMIT]);
            }

            // The brand name, CAN and 485 branches use ContainsKey and then TryGetValue. The
            // result matches the indexer used above.
            if (data.ContainsKey(BRAND_NAME))
            {
                var str =string.Empty;
                data.TryGetValue(BRAND_NAME,out str);
                _form.ShowBrandName(str);
            }
            
            // Inverter CAN setting, passed through unchanged.
            if (data.ContainsKey(P_CAN))
            {
                var can =string.Empty;
                data.TryGetValue(P_CAN,out can);
                _form.updateInverterCan(can);
            }
            // Inverter 485 setting, passed through unchanged.
            if (data.ContainsKey(P_485))
            {
                var _485 =string.Empty;
                data.TryGetValue(P_485,out _485);
                _form.updateInverter485(_485);
            }
        }

        /// <summary>
        /// Form input is never claimed by this dealer; the method always returns false.
        /// </summary>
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
