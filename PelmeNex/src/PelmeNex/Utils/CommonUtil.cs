/*
 * Compares a standard reading with a test reading and returns integer results for cell
 * temperatures, MOS temperature, air temperature, cell voltages and current. The comparison
 * overloads take either StringInfo or StringInfoWithCoeffi as the test side. Temperature and
 * voltage results are standard minus test, so a positive value means the test reading is lower.
 * For a special string, the voltage helpers return a ratio instead of a difference for cells 15
 * and 16. IsSpecialStrings separately checks a field dictionary for a key pattern.
 */
using PelmeNex.Bean;
using System;
using System.Collections.Generic;

namespace PelmeNex.Utils
{
    /// <summary>
    /// 通用处理
    /// </summary>
    internal class CommonUtil
    {
        private const string TAG = "CommonUtil";
        private const string STRING_PREFIX = "C";
        /// <summary>
        /// True only when key "C16" is present and "C18" is absent. For example, keys C1 to C16
        /// give true, keys C1 to C18 give false, and a dictionary without C16 gives false. A null
        /// dictionary throws on ContainsKey.
        /// </summary>
        public static bool IsSpecialStrings(Dictionary<string, string> dic)
        {
            const string indexC16 = STRING_PREFIX + "16";
            const string indexC18 = STRING_PREFIX + "18";
            if (dic.ContainsKey(indexC16) && (!dic.ContainsKey(indexC18)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 计算温度差值
        /// </summary>
        /// <param name="standard">标准值</param>
        /// <param name="test">测试值</param>
        /// <param name="index">当前索引</param>
        /// <returns></returns>
        public static int CalcStringTemperature(StringInfo standard, StringInfo test, int index)
        {
            // The same index picks the same sensor in both readings and must be valid for both TTS
            // collections; for example, standard 250 and test 245 give 5.
            return standard.TTS[index] - test.TTS[index];
        }


        /// <summary>
        /// 计算温度差值
        /// </summary>
        /// <param name="standard">标准值</param>
        /// <param name="test">测试值</param>
        /// <param name="index">当前索引</param>
        /// <returns></returns>
        public static int CalcStringTemperature(StringInfo standard, StringInfoWithCoeffi test, int index)
        {
            return standard.TTS[index] - test.TTS[index];
        }

        /// <summary>
        /// 计算温度差值
        /// </summary>
        /// <param name="standard">标准值</param>
        /// <param name="test">测试值</param>
        /// <returns></returns>
        public static int CalcMosTemperature(StringInfo standard, StringInfo test)
        {
            // Uses the same sign rule as the sensor difference: a positive value means the test
            // MOS temperature is lower.
            return standard.MosT - test.MosT;
        }

        /// <summary>
        /// 计算温度差值
        /// </summary>
        /// <param name="standard">标准值</param>
        /// <param name="test">测试值</param>
        /// <returns></returns>
        public static int CalcMosTemperature(StringInfo standard, StringInfoWithCoeffi test)
        {
            return standard.MosT - test.MosT;
        }

        /// <summary>
        /// 计算温度差值
        /// </summary>
        /// <param name="standard">标准值</param>
        /// <param name="test">测试值</param>
        /// <returns></returns>
        public static int CalcAirTemperature(StringInfo standard, StringInfo test)
        {
            return standard.AirT - test.AirT;
        }

        /// <summary>
        /// 计算温度差值
        /// </summary>
        /// <param name="standard">标准值</param>
        /// <param name="test">测试值</param>
        /// <returns></returns>
        public static int CalcAirTemperature(StringInfo standard, StringInfoWithCoeffi test)
        {
            return standard.AirT - test.AirT;
        }

        /// <summary>
        /// 计算电压差值
        /// </summary>
        /// <param name="standard">标准值</param>
        /// <param name="test">测试值</param>
        /// <param name="index">当前索引</param>
        /// <param name="isStorageEnergy">测试储能是否通过</param>
        /// <returns></returns>
        public static int CalcVoltageDiffWithCoeffi(StringInfo standard, StringInfoWithCoeffi test, int index, bool isStorageEnergy = false)
        {
            // If the string is special, isStorageEnergy is false and the index is 15 or 16, the
            // result is a scaled value. It is the standard voltage times the ADC coefficient
            // (indexed from ADC_COEFFI_STRING_START_INDEX), divided by the test voltage with
            // integer division. For example, standard 3300, coefficient 1000 and test 3000 give
            // 1100. A test voltage of 0 throws DivideByZeroException. Every other case, including
            // isStorageEnergy being true, takes the path below.
            if (test.IsSpecialString)
            {
                if (index == 15 || index == 16)
                {
                    if (!isStorageEnergy)
                    {
                        return standard.StringVoltages[index] * test.AdCcoefficents[index - StringInfoWithCoeffi.ADC_COEFFI_STRING_START_INDEX] / test.StringVoltages[index];
                    }
                }
            }
            CommonTools.Log.Debug(TAG, $"CalcVoltageDiffWithCoeffi, index: {index}" +
                $" ,isStorageEnergy: {isStorageEnergy}" +
                $" ,standard.StringVoltages: {standard.StringVoltages[index]}" +
                $" ,test.StringVoltages: {test.StringVoltages[index]}" +
                $" ,test.VoltageCalibrate: {test.VoltageCalibrate[index]}");
            // Normal path: the raw difference plus the calibration offset already held for that
            // cell; for example, standard 3300, test 3290 and VoltageCalibrate 5 give 15.
            return standard.StringVoltages[index] - test.StringVoltages[index] + test.VoltageCalibrate[index];
        }

        /// <summary>
        /// 计算电压差值
        /// </summary>
        /// <param name="standard">标准值</param>
        /// <param name="test">测试值</param>
        /// <param name="index">当前索引</param>
        /// <param name="isStorageEnergy">测试储能是否通过</param>
        /// <returns></returns>
        public static int CalcVoltageDiff(StringInfo standard, StringInfo test, int index, bool isStorageEnergy)
        {
            // Differs from CalcVoltageDiffWithCoeffi only on the normal path, which here adds no
            // stored calibration offset; isStorageEnergy also has no default.
            if (test.IsSpecialString)
            {
                if ((index == 15 || index == 16) && !isStorageEnergy)
                {
                    // Like CalcVoltageDiffWithCoeffi, this scales cells 15 and 16 only when
                    // isStorageEnergy is false.
                    return standard.StringVoltages[index] * test.AdCcoefficents[index - StringInfo.ADC_COEFFI_STRING_START_INDEX] / test.StringVoltages[index];
                }
            }
            // Example: standard 3300 and test 3290 give 10.
            return standard.StringVoltages[index] - test.StringVoltages[index];
        }

        /// <summary>
        /// 计算电流误差值
        /// </summary>
        /// <param name="standard">标准值</param>
        /// <param name="test">测试值</param>
        /// <returns></returns>
        public int CalcCurrentDiff(StringInfo standard, StringInfo test)
        {
            // Gives the relative current error in parts per thousand, never negative and truncated
            // by the cast. For example, standard 1010 with test 1000 gives 10, and so does 990
            // with 1000. Doubles keep the ratio from being lost to integer division.
            return (int)(Math.Abs((double)standard.Current / (double)test.Current - 1) * 1000);
        }
    }
}
