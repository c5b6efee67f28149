/*
 * Handles a P_VOL frame. The frame arrives as a key/value dictionary; the fields are split into
 * small ordered string arrays by group, and each array is handed to its matching Show method on
 * the settings form. Only the multi-value HandleData does any work, and every parse step reads
 * from the same dictionary without changing it. Missing keys become null entries, except the
 * total-pressure values, which are parsed as numbers, divided by PV_COEFFICIENT and so become "0".
 * The position of each value in an array is the only thing that tells the form which field it is.
 */
using System.Collections.Generic;
using CommonTools;
using Tools.Dealer.NormalDeal;
using Tools.tools;

namespace EvdaRex.DataDealer
{
    public class PVolDealer:AChildrenDealer
    {
        /// <summary>
        /// Tag passed to Log.Debug when a P_VOL frame is accepted.
        /// </summary>
        private const string TAG = "EvdaRex-PVolDealer";

        private const string PROTOCOL_KEY = "protocol";
        /// <summary>
        /// P_VOL
        /// </summary>
        private const string PROTOCOL_VALUE_P_VOL = "P_VOL";
        
        /// <summary>
        /// 均衡阈值(现在是均衡启动电压)
        /// </summary>
        public const string P_VOL_BSCD = "BSCD";
        /// <summary>
        /// 均衡回差
        /// </summary>
        public const string P_VOL_BSCDD = "BSCDD";
        /// <summary>
        /// 均衡恢复阈值(均衡截至电压) (mv)
        /// </summary>
        public const string P_VOL_SCD_R_D = "SCD_R_D";
        /// <summary>
        /// 均衡恢复时间(均衡截至时间) (s)
        /// </summary>
        public const string P_VOL_SCD_R_T = "SCD_R_T";

        /// <summary>
        /// COCD低过电流阈值(放电过流阈值)
        /// </summary>
        public const string P_VOL_DOCD = "DOCD";
        /// <summary>
        /// COCD回差(放电过流回差)
        /// </summary>
        public const string P_VOL_DOCDD = "DOCD_D";
        /// <summary>
        /// COCD恢复时间(放电过流恢复时间)( s )
        /// </summary>
        public const string P_VOL_DOCD_R_T = "DOCD_R_T";

        /// <summary>
        /// COCD低过电流阈值(充电过流2阈值)
        /// </summary>
        public const string P_VOL_BOCD = "BOCD";
        /// <summary>
        /// COCD回差(充电过流2回差)
        /// </summary>
        public const string P_VOL_BOCDD = "BOCDD";

        /// <summary>
        /// COCD高过电流阈值(充电过流阈值)
        /// </summary>
        public const string P_VOL_COCD = "COCD";
        /// <summary>
        /// COCD回差(充电过流回差)
        /// </summary>
        public const string P_VOL_COCDD = "COCD_D";
        /// <summary>
        /// COCD恢复时间(充电过流恢复时间)( s )
        /// </summary>
        public const string P_VOL_COCD_R_T = "COCD_R_T";

        /// <summary>
        /// 说明书上没有
        /// </summary>
        public const string P_VOL_COCD2 = "COCD2";
        /// <summary>
        /// 说明书上没有
        /// </summary>
        public const string P_VOL_COCD2_D = "COCD2_D";

        /// <summary>
        /// BS and BP are read by parseBS into positions 0 and 1 of the array given to ShowBSData.
        /// </summary>
        public const string P_VOL_BS = "BS";
        public const string P_VOL_BP = "BP";

        /// <summary>
        /// 说明书上没有
        /// </summary>
        public const string P_VOL_BSV = "BSV";
        /// <summary>
        /// 说明书上没有
        /// </summary>
        public const string P_VOL_BPV = "BPV";

        /// <summary>
        /// SCHV(电芯温度高保护值)
        /// </summary>
        public const string P_VOL_CHV = "CHV";
        /// <summary>
        /// SCHV(电芯温度低保护值)
        /// </summary>
        public const string P_VOL_CLV = "CLV";

        /// <summary>
        /// SDCV(压差保护值)
        /// </summary>
        public const string P_VOL_DCV = "DCV";
        /// <summary>
        /// SDCV(压差恢复值)
        /// </summary>
        public const string P_VOL_DCVR = "DCVR";
        /// <summary>
        /// SDCV(压差延时)
        /// </summary>
        public const string P_VOL_DCVD = "DCV_D";

        /// <summary>
        /// SPUV(总压低压值)
        /// </summary>
        public const string P_VOL_PUV = "PUV";
        /// <summary>
        /// SPUV(总压低压恢复值)
        /// </summary>
        public const string P_VOL_PUVR = "PUVR";
        /// <summary>
        /// SPUV(总压低压延时值)
        /// </summary>
        public const string P_VOL_PUVD = "PUVD";

        /// <summary>
        /// SPOV(总压高压值)
        /// </summary>
        public const string P_VOL_POV = "POV";
        /// <summary>
        /// SPOV(总压高压恢复值)
        /// </summary>
        public const string P_VOL_POVR = "POVR";
        /// <summary>
        /// SPOV(总压高压延时值)
        /// </summary>
        public const string P_VOL_POVD = "POVD";

        /// <summary>
        /// SCUV(单体低压值)
        /// </summary>
        public const string P_VOL_CUV = "CUV";
        /// <summary>
        /// SCUV(单体低压恢复值)
        /// </summary>
        public const string P_VOL_CUVR = "CUVR";
        /// <summary>
        /// SCUV(单体低压延时值)
        /// </summary>
        public const string P_VOL_CUVD = "CUVD";

        /// <summary>
        /// SCOV(单体过压值)
        /// </summary>
        public const string P_VOL_COV = "COV";
        /// <summary>
        /// SCOV(单体过压恢复值)
        /// </summary>
        public const string P_VOL_COVR = "COVR";
        /// <summary>
        /// SCOV(单体过压延时值)
        /// </summary>
        public const string P_VOL_COVD = "COVD";
        
        /// <summary>
        /// 模组总压偏差阈值
        /// </summary>
        public const string P_VOL_HSV = "HSV";
        /// <summary>
        /// Target of every Show call. There is no null check, so a null form throws at the first
        /// accepted frame.
        /// </summary>
        private BrivadorParamSettingForm mForm;
        /// <summary>
        /// 除以100可变为价值
        /// </summary>
        public const int PV_COEFFICIENT = 100;
        /// <summary>
        /// 类别
        /// </summary>
        /// <param name="form"></param>
        public PVolDealer(BrivadorParamSettingForm form)
        {
            // Only the form is kept; no other state is set up here.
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
            // Single-string input is not handled here; the method returns null whatever it
            // receives.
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
           
            // The protocol name is matched against any value in the dictionary, not against a
            // particular key. Count > 1 means a frame holding only one entry, such as the protocol
            // name alone, is ignored.
            if (null != data && data.Count > 1 && data.ContainsValue(PROTOCOL_VALUE_P_VOL))
            {
                Log.Debug(TAG, "deal data");
                // The parse steps only read data, so other dealers see the dictionary unchanged.
                parseParamData(data);
            }
            // The same dictionary instance is returned whether or not the frame was parsed.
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
           
            // Input from the form is never taken up by this dealer.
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
        /// 将P_VOL的数据解析成表格数据
        /// </summary>
        /// <param name="data"></param>
        private void parseParamData(Dictionary<string, string> data)
        {
            // The form is updated in this fixed order on each frame: cell over-voltage, cell
            // under-voltage, pack over-voltage, pack under-voltage, temperature and difference,
            // BS, current, balancing, then HSV.
            parseCOV(data);
            parseCUV(data);
            parsePOV(data);
            parsePUV(data);
            parseDCV(data);
            parseBS(data);
            parseCOCD(data);
            ParseBSCD(data);
            ParseOther(data);
        }

        private void ParseOther(Dictionary<string, string> data)
        {
            // A one-element array carries only the HSV value; it is null when HSV is missing.
            var info = new[] {string.Empty};
            string tempData;
            data.TryGetValue(P_VOL_HSV, out tempData);
            info[0] = tempData;

            mForm.ShowOtherVoltage(info);
        }

        /// <summary>
        /// 均衡相关
        /// </summary>
        /// <param name="data"></param>
        private void ParseBSCD(Dictionary<string, string> data)
        {
            // The string.Empty initial values are always overwritten, since TryGetValue sets its
            // out value to null when a key is missing.
            var info = new[] { string.Empty, string.Empty, string.Empty, string.Empty };
            string tempData;
            // Positions: 0 threshold, 1 hysteresis, 2 recovery voltage, 3 recovery time.
            data.TryGetValue(P_VOL_BSCD, out tempData);
            info[0] = tempData;
            data.TryGetValue(P_VOL_BSCDD, out tempData);
            info[1] = tempData;
            data.TryGetValue(P_VOL_SCD_R_D, out tempData);
            info[2] = tempData;
            data.TryGetValue(P_VOL_SCD_R_T, out tempData);
            info[3] = tempData;
            mForm.ShowBSCD(info);
        }

        /// <summary>
        /// 电流相关的数据
        /// </summary>
        /// <param name="data"></param>
        private void parseCOCD(Dictionary<string, string> data)
        {
            // Two arrays are filled from one frame. The first goes to ShowCOCDData, the second to
            // ShowDOCDData.
            var info = new[] {string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};
            string tempData;
            // Positions in info: 0 COCD, 1 COCD_D, 2 COCD_R_T, 3 COCD2, 4 COCD2_D.
            data.TryGetValue(P_VOL_COCD, out tempData);
            info[0] = tempData;
            data.TryGetValue(P_VOL_COCDD, out tempData);
            info[1] = tempData;
            data.TryGetValue(P_VOL_COCD_R_T, out tempData);
            info[2] = tempData;
            data.TryGetValue(P_VOL_COCD2, out tempData);
            info[3] = tempData;
            data.TryGetValue(P_VOL_COCD2_D, out tempData);
            info[4] = tempData;

            mForm.ShowCOCDData(info);
            // tempData is reused, but each TryGetValue overwrites it, so no value carries over
            // from the first array.
            var info2 = new[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            // Positions in info2: 0 DOCD, 1 DOCD_D, 2 DOCD_R_T, 3 BOCD, 4 BOCDD.
            data.TryGetValue(P_VOL_DOCD, out tempData);
            info2[0] = tempData;
            data.TryGetValue(P_VOL_DOCDD, out tempData);
            info2[1] = tempData;
            data.TryGetValue(P_VOL_DOCD_R_T, out tempData);
            info2[2] = tempData;
            data.TryGetValue(P_VOL_BOCD, out tempData);
            info2[3] = tempData;
            data.TryGetValue(P_VOL_BOCDD, out tempData);
            info2[4] = tempData;

            mForm.ShowDOCDData(info2);
        }

        /// <summary>
        /// 解析BS相关的数据
        /// </summary>
        /// <param name="data"></param>
        private void parseBS(Dictionary<string, string> data)
        {
            // Positions: 0 BS, 1 BP, 2 BSV, 3 BPV.
            var info = new[] {string.Empty, string.Empty, string.Empty, string.Empty };
            string tempData;
            data.TryGetValue(P_VOL_BS, out tempData);
            info[0] = tempData;
            data.TryGetValue(P_VOL_BP, out tempData);
            info[1] = tempData;
            data.TryGetValue(P_VOL_BSV, out tempData);
            info[2] = tempData;
            data.TryGetValue(P_VOL_BPV, out tempData);
            info[3] = tempData;

            mForm.ShowBSData(info);
        }

        /// <summary>
        /// 解析温度和压差相关的数据
        /// </summary>
        /// <param name="data"></param>
        private void parseDCV(Dictionary<string, string> data)
        {
            // Temperature limits take positions 0 and 1; the difference value, recovery and delay
            // take 2 to 4.
            var info = new[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            string tempData;
            data.TryGetValue(P_VOL_CHV, out tempData);
            info[0] = tempData;
            data.TryGetValue(P_VOL_CLV, out tempData);
            info[1] = tempData;
            data.TryGetValue(P_VOL_DCV, out tempData);
            info[2] = tempData;
            data.TryGetValue(P_VOL_DCVR, out tempData);
            info[3] = tempData;
            data.TryGetValue(P_VOL_DCVD, out tempData);
            info[4] = tempData;

            mForm.ShowDCVData(info);
        }
        /// <summary>
        /// 解析总压低压相关的数据
        /// </summary>
        /// <param name="data"></param>
        private void parsePUV(Dictionary<string, string> data)
        {
            // Only the first two values are scaled; the delay is passed through as received.
            var info = new[] { string.Empty, string.Empty, string.Empty};
            double tempData = 0;
            var str = string.Empty;
            data.TryGetValue(P_VOL_PUV, out str);
            // On a missing key str is null; double.TryParse then fails and sets tempData to 0, so
            // the entry becomes "0" and not null.
            double.TryParse(str, out tempData);
            // Divides by PV_COEFFICIENT: "5120" becomes 51.2. ToString uses the current culture,
            // so the decimal separator follows system settings.
            info[0] = (tempData / PV_COEFFICIENT).ToString();
            data.TryGetValue(P_VOL_PUVR, out str);
            double.TryParse(str, out tempData);
            info[1] = (tempData / PV_COEFFICIENT).ToString();
            data.TryGetValue(P_VOL_PUVD, out str);
            // Raw string, or null when PUVD is missing.
            info[2] = str;

            mForm.ShowPUVData(info);
        }

        /// <summary>
        /// 解析总压高压相关的数据
        /// </summary>
        /// <param name="data"></param>
        private void parsePOV(Dictionary<string, string> data)
        {
            // Same steps as parsePUV, using the POV, POVR and POVD keys.
            var info = new[] { string.Empty, string.Empty, string.Empty };
            double tempData = 0;
            var str = string.Empty;
            data.TryGetValue(P_VOL_POV, out str);
            double.TryParse(str, out tempData);
            // "5376" gives 53.76; a missing or non-numeric value gives "0".
            info[0] = (tempData / PV_COEFFICIENT).ToString();
            data.TryGetValue(P_VOL_POVR, out str);
            double.TryParse(str, out tempData);
            info[1] = (tempData / PV_COEFFICIENT).ToString();
            // The delay is not scaled.
            data.TryGetValue(P_VOL_POVD, out str);
            info[2] = str;

            mForm.ShowPOVData(info);
        }

        /// <summary>
        /// 解析电压相关的数据
        /// </summary>
        /// <param name="data"></param>
        private void parseCUV(Dictionary<string, string> data)
        {
            // Cell under-voltage values are passed as received, with no scaling.
            var info = new[] { string.Empty, string.Empty, string.Empty };
            string tempData;
            data.TryGetValue(P_VOL_CUV, out tempData);
            info[0] = tempData;
            data.TryGetValue(P_VOL_CUVR, out tempData);
            info[1] = tempData;
            data.TryGetValue(P_VOL_CUVD, out tempData);
            info[2] = tempData;

            mForm.ShowCUVData(info);
        }

        /// <summary>
        /// 解析电压相关的数据
        /// </summary>
        /// <param name="data"></param>
        private void parseCOV(Dictionary<string, string> data)
        {
            // Positions: 0 value, 1 recovery, 2 delay, all unscaled.
            var info = new[] { string.Empty, string.Empty, string.Empty };
            string tempData;
            data.TryGetValue(P_VOL_COV, out tempData);
            info[0] = tempData;
            data.TryGetValue(P_VOL_COVR, out tempData);
            info[1] = tempData;
            data.TryGetValue(P_VOL_COVD, out tempData);
            info[2] = tempData ;

            mForm.ShowCOVData(info);
        }
    }
}
