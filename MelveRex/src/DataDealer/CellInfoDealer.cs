/*
 * Turns one parsed cell-information packet, a key/value dictionary, into calls on the real-time
 * monitoring form. HandleData recognizes the packet by a value equal to "cellInfo". It skips the
 * packet while the global hardware string is empty. Otherwise analyzeCellInfoData sends the form
 * total voltage and current, per-cell voltages and temperatures with their extremes, auxiliary
 * temperatures and switch flags. It then stores batSt in the WarnCriticalValue singleton, where
 * updateOutputInfo reads it back to choose the efficiency formula, and ends with parseFaultData
 * for fault, protection, warning, SOC and full-charge display. The dictionary is always returned
 * unchanged, so later dealers still see it.
 */
using MelveRex.Bean;
using MelveRex.Controllers;
using MelveRex.Handler;
using MelveRex.Utils;
using MelveRex.Views;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using CommonTools;
using Tools.Dealer.NormalDeal;
using Tools.tools;

namespace MelveRex.DataDealer
{
    /// <summary>
    /// 处理01数据
    /// </summary>
    public class CellInfoDealer : AChildrenDealer
    {

        /// <summary>
        /// Log tag passed to Log.Debug by this dealer.
        /// </summary>
        private const string TAG = "MelveRex-CellInfoDealer";

        /// <summary>
        /// 数据包类型--01
        /// </summary>
        private const string PROTOCOL_VALUE = "cellInfo";
        /// <summary>
        /// 总电压
        /// </summary>
        private const string VOL_KEY = "vol"; //v
        /// <summary>
        /// 总电流
        /// </summary>
        private const string CUR_KEY = "cur"; //aA 

        /// <summary>
        /// 各串电压 
        /// </summary>
        private const string BAT_INFO_NEW_C_KEY = "C"; //C1~Ca，mV
        /// <summary>
        /// 各串温度
        /// </summary>
        private const string BAT_INFO_NEW_T_KEY = "T";//T1~T4，℃，特别说明：信道A的温度数量需要根据电池包数确定，6个电池包时为T1~T4，7个电池包信道A为T1~T6，8个电池包信道A为T1~T8，多信道都是8个电池包的，B/C/D板有4个温度的话信道A为T1~T4,5个温度的话信道A为T1~T5，剩下的信道都是T1~T5

        /// <summary>
        /// 温度1
        /// </summary>
        private const string T1_KEY = "T1";
        /// <summary>
        /// 温度2
        /// </summary>
        private const string T2_KEY = "T2";
        /// <summary>
        /// 温度3
        /// </summary>
        private const string T3_KEY = "T3";
        /// <summary>
        /// 温度4
        /// </summary>
        private const string T4_KEY = "T4";

        /// <summary>
        /// mos温度
        /// </summary>
        private const string MOS_T_KEY = "mosT";
        /// <summary>
        /// Pmos温度
        /// </summary>
        private const string PMOS_T_KEY = "pmosT";
        /// <summary>
        /// 加热mos温度
        /// </summary>
        private const string HEAT_T_KEY = "heatT";
        /// <summary>
        /// 环境温度
        /// </summary>
        private const string AIR_T_KEY = "airT";
        /// <summary>
        /// 均衡温度
        /// </summary>
        private const string BAL_T_KEY = "balT";




        /// <summary>
        /// 充电MOS
        /// </summary>
        private const string INFO_CM_KEY = "CM";
        /// <summary>
        /// 放电mos
        /// </summary>
        private const string INFO_DM_KEY = "DM";
        /// <summary>
        /// 限充限放
        /// </summary>
        private const string INFO_LM_KEY = "LM";
        /// <summary>
        /// 加热
        /// </summary>
        private const string INFO_HEATING = "heating";
        /// <summary>
        /// 满充
        /// </summary>
        private const string INFO_FULL_CHARGER = "fullCharger";
        /// <summary>
        /// Key of the trip unit flag; like the other switch flags, any value other than "0" shows
        /// as on.
        /// </summary>
        private const string INFO_TRIP_UNIT = "tripUnit";
        /// <summary>
        /// 告警
        /// </summary>
        private const string INFO_WARN_KEY = "warm";
        /// <summary>
        /// 保护
        /// </summary>
        private const string INFO_FAULT_KEY = "flag0";

        private const string INFO_BQ_FAULT_KEY = "flag1";
        /// <summary>
        /// 状态
        /// </summary>
        private const string BATST_KEY = "batSt";
        /// <summary>
        /// Keys of the hex fault, AFE fault and warning strings that parseFaultData hands to Param.
        /// </summary>
        private const string WARN = "warn";
        private const string FAULT = "fault";
        private const string AFE_FAULT = "afeFault";
        /// <summary>
        /// Key of the SOC text; the full-charge check in parseFaultData needs it to equal
        /// FULL_CHARGE_SOC_VALUE exactly, so "100.0" does not match.
        /// </summary>
        private const string SOC_KEY = "SOC";
        private const string FULL_CHARGE_SOC_VALUE = "100";
        /// <summary>
        /// 母线电压（充电电压/发电电压）
        /// </summary>
        private const string BUS_VOL_KEY = "busVol";
        /// <summary>
        /// 母线电流（充电电流/发电电流）
        /// </summary>
        private const string BUS_CUR_KEY = "busCur";

        /// <summary>
        /// 母线数据除数
        /// </summary>
        private const double BUS_VOL_DIVISOR = 100.0;
        /// <summary>
        /// Raw busCur is in tenths of an ampere, so "105" becomes 10.5 A; busVol is divided by 100,
        /// so "4820" becomes 48.2 V.
        /// </summary>
        private const double BUS_CUR_DIVISOR = 10.0;
        /// <summary>
        /// batSt 状态值
        /// </summary>
        private const int BAT_ST_DISCHARGE = 1; // 发电
        /// <summary>
        /// With BAT_ST_DISCHARGE, this is one of only two batSt values for which an efficiency is
        /// computed.
        /// </summary>
        private const int BAT_ST_CHARGE = 2;     // 充电

        /// <summary>
        /// 效率计算的最小功率阈值(W)
        /// </summary>
        private const double MIN_POWER_FOR_EFFICIENCY = 0.5;
        /// <summary>
        /// Shown instead of an efficiency when power is too low or batSt is neither charging nor
        /// discharging.
        /// </summary>
        private const string EMPTY_VALUE = "--";

        private static readonly String[] BATST_STATE = {
            "异常",
            "放电",
            "充电",
            "空闲",
            "",
            "放电mos断开",
            "充电mos断开",
            "充放电mos都断开",
            "充电在位",
            "负载在位"
        };

        /// <summary>
        /// Form that receives every update; set once in the constructor.
        /// </summary>
        private ObdatiaRealTimeMonitoringForm mForm;

        public CellInfoDealer(ObdatiaRealTimeMonitoringForm form)
        {
            mForm = form;
        }

        public override void FinishData(string portName)
        {

        }

        /// <summary>
        /// The string overload does no work and returns null; cell data is handled only by the
        /// dictionary overload.
        /// </summary>
        public override string HandleData(string portName, string data)
        {
            return null;
        }

        /// <summary>
        /// A packet matches when any value, under any key, equals "cellInfo"; the same dictionary
        /// object is returned whether or not it was parsed.
        /// </summary>
        public override Dictionary<string, string> HandleData(string portName, Dictionary<string, string> data)
        {
            if (data != null && data.ContainsValue(PROTOCOL_VALUE))
            {
                // Until the global hardware string is filled in, cell packets pass through without
                // updating the form.
                if (string.IsNullOrEmpty(BMS_PC_Display.Global.hardware))
                {
                    return data;
                }
                analyzeCellInfoData(portName, data);
            }

            return data;
        }

        /// <summary>
        /// Returns false without handling any input.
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
        /// <summary>
        /// 解析01指令数据
        /// </summary>
        /// <param name="data"></param>
        private void analyzeCellInfoData(string portName, Dictionary<string, string> data)
        {
            // Raw total voltage text, which updateOutputInfo treats as millivolts; a missing key
            // leaves it null through TryGetValue, and that null is passed on.
            string v = "";
            data.TryGetValue(VOL_KEY, out v);
            mForm.UpdateTotalVoltage(v);

            string current = "";
            data.TryGetValue(CUR_KEY, out current);
            // cur arrives in milliamperes; for example "-2500" gives -2.5, shown as "-2.50".
            double cA = Tools.tools.StringUtil.String2Double(current) / 1000f;
            mForm.UpdateTotalCurrent(cA.ToString("0.00"));


            // Sentinels start at the opposite extremes so the first parsed cell replaces both;
            // they are shown only when eVol has entries.
            double maxVol = double.MinValue;
            string maxVolIndex = "";
            double minVol = double.MaxValue;
            string minVolIndex = "";

            double maxTemp = double.MinValue;
            double minTemp = double.MaxValue;

            var eVol = new List<SingleVoltageInfo>();
            var eTemp = new List<SingleTemperatureInfo>();
            // Only keys of the form C<integer> and T<integer> are taken: "CM", or "T" alone, fail
            // IsIntNumber on the rest of the key, and lowercase keys such as "cur" never start
            // with "C" or "T".
            foreach (KeyValuePair<string, string> pair in data)
            {
                //演示发现问题，所以增加该判断
                if (pair.Key.StartsWith("C") && NumberUtil.IsIntNumber(pair.Key.Substring(1)))
                {
                    int index = 0;
                    try
                    {
                        // IsIntNumber has already accepted this text, so the catch only skips the
                        // key if parsing still fails.
                        index = int.Parse(pair.Key.Substring(1));
                    }
                    catch (Exception)
                    {
                        continue;
                    }

                    double dataValue = 0;
                    // An unparseable voltage stays 0 and is still listed and counted in the
                    // extremes.
                    double.TryParse(pair.Value, out dataValue);
                    // Values are displayed as parsed doubles with unit "V"; nothing here rescales
                    // them.
                    eVol.Add(new SingleVoltageInfo(index, dataValue.ToString(), "V", Color.White));
                    //2021-12-20添加电压最大值和最小值的记录
                    if (maxVol < dataValue)
                    {
                        // Strict comparisons keep whichever tied key was enumerated first; the
                        // stored index is the text after "C", e.g. "12" for key C12.
                        maxVol = dataValue;
                        maxVolIndex = pair.Key.Substring(1);
                    }
                    if (minVol > dataValue)
                    {
                        minVol = dataValue;
                        minVolIndex = pair.Key.Substring(1);
                    }
                }
                else if (pair.Key.StartsWith("T") && NumberUtil.IsIntNumber(pair.Key.Substring(1)))
                {
                    int index = 0;
                    try
                    {
                        index = int.Parse(pair.Key.Substring(1));
                    }
                    catch (Exception)
                    {
                        continue;
                    }

                    double dataValue = 0;
                    double.TryParse(pair.Value, out dataValue);
                    // Temperatures keep the raw text for display, while the parsed value, 0 if
                    // unparseable, feeds the extremes.
                    eTemp.Add(new SingleTemperatureInfo(index, pair.Value, "℃", Color.White));
                    //2021-12-20添加温度最大值和最小值的记录
                    if (maxTemp < dataValue)
                    {
                        maxTemp = dataValue;
                    }
                    if (minTemp > dataValue)
                    {
                        minTemp = dataValue;
                    }
                }
            }

            Log.Debug(TAG, "更新串电压数据...count:" + eVol.Count);
            // Both lists go to the form even when empty.
            mForm.UpdateEachVoltageInfo(eVol);
            mForm.UpdateEachTempInfo(eTemp);

            // This guard keeps the MinValue/MaxValue sentinels from reaching the form; cells 3.31,
            // 3.28 and 3.35 give a difference of about 0.07, highest 3.35 and lowest 3.28.
            if (eVol.Count > 0)
            {
                mForm.UpdateMaxVoltageDiff((maxVol - minVol).ToString());
                mForm.UpdateHighestVoltage(maxVolIndex, maxVol.ToString());
                mForm.UpdateLowestVoltage(minVolIndex, minVol.ToString());
            }

            // Same guard for temperatures; with T1 = 25 and T2 = 31 the difference shown is "6".
            if (eTemp.Count > 0)
            {
                mForm.UpdateTemperatureDiff((maxTemp - minTemp).ToString() ?? "");
            }

            // Auxiliary temperatures fall back to "-" when their key is absent.
            var mosT = Tools.tools.DictionaryUtil.GetValue(data, MOS_T_KEY, "-");
            mForm.UpdateMosTemperature(mosT);

            var PmosT = Tools.tools.DictionaryUtil.GetValue(data, PMOS_T_KEY, "-");
            mForm.UpdatePmosTemperature(PmosT);

            var heatT = Tools.tools.DictionaryUtil.GetValue(data, HEAT_T_KEY, "-");
            mForm.UpdateHeatTemperature(heatT);

            var airT = Tools.tools.DictionaryUtil.GetValue(data, AIR_T_KEY, "-");
            mForm.UpdateAirTemperature(airT);


            Tools.tools.DictionaryUtil.GetValue(data, BAL_T_KEY, "-");




            // Each flag is on for any value except the exact string "0"; a missing key defaults to
            // "0" and so reads as off.
            var cm = Tools.tools.DictionaryUtil.GetValue(data, INFO_CM_KEY, "0");
            mForm.UpdateChargeMosState(!"0".Equals(cm));
            var dm = Tools.tools.DictionaryUtil.GetValue(data, INFO_DM_KEY, "0");
            mForm.UpdateDischargeMosState(!"0".Equals(dm));
            var lm = Tools.tools.DictionaryUtil.GetValue(data, INFO_LM_KEY, "0");
            mForm.UpdateLimitingState(!"0".Equals(lm));
            var heating = Tools.tools.DictionaryUtil.GetValue(data, INFO_HEATING, "0");
            mForm.UpdateHeating(!"0".Equals(heating));

            var fullcharge = Tools.tools.DictionaryUtil.GetValue(data, INFO_FULL_CHARGER, "0");
            // The second argument is false here; parseFaultData later calls UpdateFullCharge again
            // with true and its own SOC-based condition.
            mForm.UpdateFullCharge(!"0".Equals(fullcharge), false);
            var tripUnit = Tools.tools.DictionaryUtil.GetValue(data, INFO_TRIP_UNIT, "0");
            mForm.UpdateTripUnit(!"0".Equals(tripUnit));

            var batSt = Tools.tools.DictionaryUtil.GetValue(data, BATST_KEY, "0");
            var batStIntValue = 0;
            // A non-numeric batSt leaves 0, which matches none of the states tested below.
            int.TryParse(batSt, out batStIntValue);
            mForm.UpdateValidCharge(batStIntValue == BAT_ST_CHARGE);

            // The charger indicator is on for batSt 2, 9 or 11, while the valid-charge flag above
            // needs exactly BAT_ST_CHARGE.
            mForm.UpdateCharger(batStIntValue == 2 || batStIntValue == 9 || batStIntValue == 11);
            mForm.UpdateValidDisCharge(batStIntValue == BAT_ST_DISCHARGE);

            // 记录 batSt 状态，再更新母线数据
            WarnCriticalValue.GetInstance().ChargeState = batStIntValue;
            // Must follow the ChargeState assignment, because updateOutputInfo reads the state
            // back from the singleton instead of taking it as an argument.
            updateOutputInfo(data, v, cA);


            // Runs after the switch flags, so its full-charge update is the later of the two
            // calls.
            parseFaultData(data);

            // Marks loading as complete after every parsed packet.
            mForm.UpdateLoadDataProgress(100);
            mForm.UpdateLoadDataState(true);

        }

        /// <summary>
        /// 解析母线数据、充/发电效率，并通知 UI 更新
        /// 2026-04-02
        /// 修改：效率计算现在基于 batSt，不再依赖 cA 的正负判断
        /// </summary>
        /// <param name="data">01 指令数据包</param>
        /// <param name="batteryVolStr">电池电压字符串(mV)</param>
        /// <param name="batteryCurA">电池电流(A)</param>
        private void updateOutputInfo(Dictionary<string, string> data, string batteryVolStr, double batteryCurA)
        {
            string busVolStr = "";
            string busCurStr = "";
            // Both bus values are required; if either key is missing, the method returns before
            // output voltage, current or efficiency are updated for this packet.
            if (!data.TryGetValue(BUS_VOL_KEY, out busVolStr) ||
                !data.TryGetValue(BUS_CUR_KEY, out busCurStr))
            {
                return;
            }

            double busV = Tools.tools.StringUtil.String2Double(busVolStr) / BUS_VOL_DIVISOR;
            double busA = Tools.tools.StringUtil.String2Double(busCurStr) / BUS_CUR_DIVISOR;

            mForm.UpdateOutputVoltage(busV.ToString("0.0"));
            mForm.UpdateOutputCurrent(busA.ToString("0.0"));

            // 计算效率（基于 batSt，不再依赖 cA）
            double batteryW = Tools.tools.StringUtil.String2Double(batteryVolStr) / 1000.0 * batteryCurA;
            // Battery power is total voltage in mV divided by 1000, times the signed current, so
            // 51200 mV and -10 A give -512 W; bus power from 48.2 V and 10.5 A is 506.1 W.
            double busW = busV * busA;

            // 从缓存读取 batSt 状态
            int state = WarnCriticalValue.GetInstance().ChargeState;

            // 功率过低时效率计算无意义，显示 --
            if (Math.Abs(batteryW) < MIN_POWER_FOR_EFFICIENCY || Math.Abs(busW) < MIN_POWER_FOR_EFFICIENCY)
            {
                mForm.UpdateOutputEfficiency(EMPTY_VALUE);
                return;
            }

            double efficiency;
            // Absolute values make the result independent of current sign: with the powers above
            // and batSt 1, 506.1 / 512 × 100 gives "98.8"; with batSt 2 the ratio is inverted and
            // gives "101.2", since nothing caps it at 100.
            if (state == BAT_ST_DISCHARGE)   // 发电：|母线功率| / |电池功率|
            {
                efficiency = Math.Abs(busW) / Math.Abs(batteryW) * 100;
            }
            else if (state == BAT_ST_CHARGE)     // 充电：|电池功率| / |母线功率|
            {
                efficiency = Math.Abs(batteryW) / Math.Abs(busW) * 100;
            }
            else
            {
                // batSt 为空闲或其他状态，不计算
                mForm.UpdateOutputEfficiency(EMPTY_VALUE);
                return;
            }

            mForm.UpdateOutputEfficiency(efficiency.ToString("0.0"));
            // Logged only when an efficiency was computed.
            Log.Debug(TAG, "输出信息: 母线 " + busV.ToString("0.0") + "V/" + busA.ToString("0.0") + "A, P母线=" + busW.ToString("0.0") + "W, P电池=" + batteryW.ToString("0.0") + "W, batSt=" + state + ", 效率=" + efficiency.ToString("0.0") + "%");
        }

        private void parseFaultData(Dictionary<string, string> data)
        {
            // Param is cleared before this packet's fault, AFE fault and warning strings are
            // analyzed into it, and its three result lists are read only after all three analyses.
            Param.Clear();
            string faultStr = "";
            // faultStr is reused for all three keys; a missing key sets it to null before the
            // matching analysis.
            data.TryGetValue(FAULT, out faultStr);
            // The over-voltage check is taken from the fault string before faultStr is overwritten
            // by the AFE fault and warning values.
            bool value = IsTotalOrSingleOverVol(faultStr);
            Console.WriteLine("Error Value: " + faultStr);
            Param.AnalyzeFault(faultStr);
            mForm.UpdateForbidFire(Param.IsForbidFireOpen(faultStr));
            data.TryGetValue(AFE_FAULT, out faultStr);
            Param.AnalyzeAfeFault(faultStr);

            data.TryGetValue(WARN, out faultStr);
            Param.AnalyzeWarn(faultStr);

            // 更新UI
            mForm.UpdateFaultNotice(Param.GetFaultResult().Count != 0
                                    ? string.Join(",", Param.GetFaultResult())
                                    : Param.GetNothingNotice());
            // Each notice shows its results joined by commas, or Param's nothing-notice text when
            // the list is empty.
            mForm.UpdateProtectNotice(Param.GetProtectResult().Count != 0
                                      ? string.Join(",", Param.GetProtectResult())
                                      : Param.GetNothingNotice());
            mForm.UpdateWarnNotice(Param.GetWarnResult().Count != 0
                                   ? string.Join(",", Param.GetWarnResult())
                                   : Param.GetNothingNotice());

            string SOCStr = "";
            data.TryGetValue(SOC_KEY, out SOCStr);
            mForm.UpdateSoc(SOCStr);

            // Full charge shows only when bit 0 or bit 1 of the fault value is set and SOC is
            // exactly "100".
            mForm.UpdateFullCharge(value && FULL_CHARGE_SOC_VALUE.Equals(SOCStr), true);
        }

        /// <summary>
        /// Description:总电压或体电压过压判断  2024-07-16 改成16进制 无论几个bit都能判断
        /// Date:2023-09-14
        /// </summary>
        private bool IsTotalOrSingleOverVol(string data)
        {
            // Null or empty input means no fault bits are set.
            if (string.IsNullOrEmpty(data))
            {
                return false;
            }

            // The text is read as hexadecimal, so its width does not matter; text that is not
            // valid hex makes Convert.ToInt64 throw, and nothing here catches it.
            long number = Convert.ToInt64(data, 16); // 将16进制的数串转换为长整型数
            // Only bits 0 and 1 are tested: "3" and "1A" (binary 11010) return true, while "4"
            // returns false.
            for (int i = 0; i < 2; i++)
            {
                if (((number >> i) & 1) == 1)
                {
                    return true; // 如果检测到1，则直接返回true
                }
            }

            return false;
        }
    }
}
