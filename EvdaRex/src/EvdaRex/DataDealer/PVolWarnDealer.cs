/*
 * Handles a P_W_VOL frame. The frame's key/value warning thresholds are split into small ordered
 * string arrays, and each array goes to the matching Show method on the settings form. As with the
 * P_VOL dealer, only the multi-value HandleData acts; it reads the dictionary without changing it
 * and returns that same instance. Missing keys give null entries, except the pack over-voltage and
 * under-voltage warnings, which are divided by PV_COEFFICIENT and give "0" when absent or not
 * numeric.
 */
using System.Collections.Generic;
using CommonTools;
using Tools.Dealer.NormalDeal;
using Tools.tools;

namespace EvdaRex.DataDealer
{
    /// <summary>
    /// P_W_VOL
    /// </summary>
    public class PVolWarnDealer : AChildrenDealer
    {
        /// <summary>
        /// The protocol name that HandleData looks for among the frame's values.
        /// </summary>
        private const string PROTOCOL_VALUE_P_VOL = "P_W_VOL";
        
        /// <summary>
        /// 单体过压警告
        /// </summary>
        public const string P_VOL_COVW = "COV_W";
        /// <summary>
        /// 单体过压恢复警告
        /// </summary>
        public const string P_VOL_COVWR = "COVR_W";
        /// <summary>
        /// 单体低压警告
        /// </summary>
        public const string P_VOL_CUVW = "CUV_W";
        /// <summary>
        /// 单体低压恢复警告
        /// </summary>
        public const string P_VOL_CUVWR = "CUVR_W";
        /// <summary>
        /// 总压过压警告
        /// </summary>
        public const string P_VOL_POVW = "POV_W";
        /// <summary>
        /// 总压过压恢复警告
        /// </summary>
        public const string P_VOL_POVWR = "POVR_W";
        /// <summary>
        /// 总压低压警告
        /// </summary>
        public const string P_VOL_PUVW = "PUV_W";
        /// <summary>
        /// 总压低压恢复警告
        /// </summary>
        public const string P_VOL_PUVWR = "PUVR_W";
        /// <summary>
        /// 压差过压警告
        /// </summary>
        public const string P_VOL_DCVW = "DCV_W";
        /// <summary>
        /// 压差过压恢复警告
        /// </summary>
        public const string P_VOL_DCVWR = "DCVR_W";
        /// <summary>
        /// 充电过流警告
        /// </summary>
        public const string P_VOL_COCDW = "COCD_W";
        /// <summary>
        /// 充电过流恢复警告
        /// </summary>
        public const string P_VOL_COCD_W_R = "COCD_W_R";
        /// <summary>
        /// 放电过流警告
        /// </summary>
        public const string P_VOL_DOCDW = "DOCD_W";
        /// <summary>
        /// 放电过流恢复警告
        /// </summary>
        public const string P_VOL_DOCD_W_R = "DOCD_W_R";

        /// <summary>
        /// SOC低警告值和恢复值
        /// </summary>
        public const string P_VOL_SOCL_W = "SOCL_W";
        /// <summary>
        /// SOC低警告值和恢复值
        /// </summary>
        public const string P_VOL_SOCL_W_R = "SOCL_W_R";

        /// <summary>
        /// 十的指数倍
        /// </summary>
        public const int PV_COEFFICIENT = 100;

        /// <summary>
        /// Target of all Show calls; it is set once in the constructor.
        /// </summary>
        private BrivadorParamSettingForm mForm;
        /// <summary>
        /// 类别
        /// </summary>
        /// <param name="form"></param>
        public PVolWarnDealer(BrivadorParamSettingForm form)
        {
            // No null check here, so a null form fails only when a matching frame arrives.
            mForm = form;
        }
        
        /// <summary>
        /// 完成所有处理
        /// </summary>
        /// <param name="portName"></param>
        public override void FinishData(string portName)
        {
        }

        /// <summary>
        /// 处理单个数据
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public override string HandleData(string portName, string data)
        {
            // Single-string input is not handled; the result is null for any input.
            return null;
        }

        /// <summary>
        /// 处理多个数据
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public override Dictionary<string, string> HandleData(string portName, Dictionary<string, string> data)
        {
            // The protocol name may sit under any key. A frame with one entry or fewer is skipped.
            if (null != data && data.Count > 1 && data.ContainsValue(PROTOCOL_VALUE_P_VOL))
            {
                // Nothing is logged here, unlike the P_VOL dealer.
                ParseParamData(data);
            }
            // The dictionary is returned unchanged whether or not it was parsed.
            return data;
        }

        /// <summary>
        /// 处理输入数据
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="key"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public override bool HandleInputData(string portName, string key, object data)
        {
            // Form input is never claimed by this dealer.
            return false;
        }

        /// <summary>
        /// 无用
        /// </summary>
        /// <param name="portName"></param>
        public override void InitData(string portName)
        {
        }
        
        /// <summary>
        /// 解析配置文件中的数据
        /// </summary>
        /// <param name="iniFile"></param>
        public override void ParseIniFile(IniFile iniFile)
        {
        }

        /// <summary>
        /// 将P_W_VOL的数据解析成表格数据
        /// </summary>
        /// <param name="data"></param>
        private void ParseParamData(Dictionary<string, string> data)
        {
            // The form is updated in this order on each frame: cell over, cell under, pack over,
            // pack under, difference, current, then SOC.
            ParseCOVW(data);
            ParseCUVW(data);
            ParsePOVW(data);
            ParsePUVW(data);
            ParseDCVW(data);
            ParseCOCD(data);
            ParseSOCL(data);
        }

        private void ParseSOCL(Dictionary<string, string> data)
        {
            // Position 0 is the low-SOC warning, position 1 its recovery value; both are raw
            // strings or null.
            var info = new[] {string.Empty, string.Empty};
            string tempData;
            data.TryGetValue(P_VOL_SOCL_W, out tempData);
            info[0] = tempData;
            data.TryGetValue(P_VOL_SOCL_W_R, out tempData);
            info[1] = tempData;

            mForm.ShowSOCL(info);
        }

        private void ParseCOCD(Dictionary<string, string> data)
        {
            // Charge warnings take positions 0 and 1 and discharge warnings take 2 and 3, all in
            // one array for ShowCOCDWData.
            var info = new[] {string.Empty, string.Empty, string.Empty, string.Empty};
            string tempData;
            data.TryGetValue(P_VOL_COCDW, out tempData);
            info[0] = tempData;
            data.TryGetValue(P_VOL_COCD_W_R, out tempData);
            info[1] = tempData;
            data.TryGetValue(P_VOL_DOCDW, out tempData);
            info[2] = tempData;
            data.TryGetValue(P_VOL_DOCD_W_R, out tempData);
            info[3] = tempData;

            mForm.ShowCOCDWData(info);
        }

        /// <summary>
        /// 解析压差相关的数据
        /// </summary>
        /// <param name="data"></param>
        private void ParseDCVW(Dictionary<string, string> data)
        {
            // The "" initial values are replaced by TryGetValue, so a missing key yields null, not
            // an empty string.
            var info = new[] {"", ""};
            string tempData;
            data.TryGetValue(P_VOL_DCVW, out tempData);
            info[0] = tempData;
            data.TryGetValue(P_VOL_DCVWR, out tempData);
            info[1] = tempData;

            mForm.ShowDCVWData(info);
        }

        /// <summary>
        /// 解析总压欠压相关的数据
        /// </summary>
        /// <param name="data"></param>
        private void ParsePUVW(Dictionary<string, string> data)
        {
            // Both entries are numeric and scaled; the warning and recovery values share the
            // variable voltage.
            var info = new[] { "", "" };
            double voltage = 0;
            var str = string.Empty;
            data.TryGetValue(P_VOL_PUVW, out str);
            // A missing key leaves str null; TryParse then fails and sets voltage to 0, so the
            // entry reads "0".
            double.TryParse(str, out voltage);
            // Divides by PV_COEFFICIENT: "4800" becomes 48. The output follows current-culture
            // formatting.
            info[0] = (voltage / PV_COEFFICIENT).ToString(); 
            data.TryGetValue(P_VOL_PUVWR, out str);
            double.TryParse(str, out voltage);
            info[1] = (voltage / PV_COEFFICIENT).ToString(); 

            mForm.ShowPUVWData(info);
        }

        /// <summary>
        /// 解析总压过压相关的数据
        /// </summary>
        /// <param name="data"></param>
        private void ParsePOVW(Dictionary<string, string> data)
        {
            // Same steps as ParsePUVW for the POV_W and POVR_W keys; "5840" becomes 58.4.
            var info = new[] { "", "" };
            double voltage = 0;
            var str = string.Empty;
            data.TryGetValue(P_VOL_POVW, out str);
            double.TryParse(str, out voltage);
            info[0] = (voltage / PV_COEFFICIENT).ToString();  
            data.TryGetValue(P_VOL_POVWR, out str);
            double.TryParse(str, out voltage);
            info[1] = (voltage / PV_COEFFICIENT).ToString();  

            mForm.ShowPOVWData(info);
        }

        /// <summary>
        /// 解析欠压相关的数据
        /// </summary>
        /// <param name="data"></param>
        private void ParseCUVW(Dictionary<string, string> data)
        {
            // Cell under-voltage warnings are passed unscaled.
            var info = new[] {"", ""};
            string tempData;
            data.TryGetValue(P_VOL_CUVW, out tempData);
            info[0] = tempData;
            data.TryGetValue(P_VOL_CUVWR, out tempData);
            info[1] = tempData;

            mForm.ShowCUVWData(info);
        }

        /// <summary>
        /// 解析过压相关的数据
        /// </summary>
        /// <param name="data"></param>
        private void ParseCOVW(Dictionary<string, string> data)
        {
            // Cell over-voltage warnings are passed unscaled.
            var info = new[] {"", ""};
            string tempData;
            data.TryGetValue(P_VOL_COVW, out tempData);
            info[0] = tempData;
            data.TryGetValue(P_VOL_COVWR, out tempData);
            info[1] = tempData;

            mForm.ShowCOVWData(info);
        }
    }
}
