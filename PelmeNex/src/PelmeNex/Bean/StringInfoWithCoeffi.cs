/*
 * Collects repeated samples of per-cell voltages and current into running sums and turns them into
 * integer averages the first time they are read. Temperatures, calibration coefficients, AD
 * coefficients and a sampling bit mask are overwritten by each parse instead of summed. A caller
 * is expected to call Clear, feed samples through the Parse methods, then read Current and
 * StringVoltages. Once read, those averages stay fixed until Clear or a setter changes them. Most
 * parsers catch their own errors and return false, leaving the sums untouched when parsing fails
 * before the accumulation step.
 */
using System;
using System.Collections.Generic;
using CommonTools;
using PelmeNex.Utils;

namespace PelmeNex.Bean {
    /// <summary>
    /// 串数据信息
    /// </summary>
    internal class StringInfoWithCoeffi {
        private const string TAG = "PelmeNex-StringInfoWithCoeffi";
        /// <summary>
        /// Caps every per-cell array; a reply with more than 30 cell keys or array entries makes
        /// the parse throw inside its try and return false.
        /// </summary>
        private const int MAX_LENGTH = 30;
        private const int MAX_TEMPERATURE_LENGTH = 6;
        private const string VOLTAGE_STRING_PREFIX = "C";
        private const string MOS_T = "mosT";
        private const string AIR_T = "airT";
        private const string TEMPERATURE_PREFIX = "T";
        private const string AD_C_COEFFI_PREFIX = "adCcoeffi";
        /// <summary>
        /// Subtracted from the cell count to get AdStringCount: 16 cells give 1 and 17 give 2,
        /// while any other count leaves it at 0.
        /// </summary>
        public const int ADC_COEFFI_STRING_START_INDEX = 15;

        public const int CALIBVOLTAGE_RATION_INDEX_ALL = -1;

        /// <summary>
        /// 缓存的串电压之和
        /// </summary>
        private int[] _stringVoltageCaches = new int[MAX_LENGTH];

        /// <summary>
        /// 得到的串电压值
        /// </summary>
        private int[] _stringVoltages = new int[MAX_LENGTH];
        private int[] _stringVoltageCalibrates = new int[MAX_LENGTH];

        /// <summary>
        /// ad校准系数
        /// </summary>
        private int[] _adCcoefficients = new int[2];
        /// <summary>
        /// 缓存的温度值
        /// </summary>
        private int[] _tTs = new int[MAX_TEMPERATURE_LENGTH];

        /// <summary>
        /// Zero-based positions of the set bits from the last
        /// ParseStorageEnergyResistanceSamplingBit call; Clear does not empty it.
        /// </summary>
        private List<int> _StorageEnergyResistanceSampleBitList = new List<int>();

        private bool _isSpecialString;
        /// <summary>
        /// Number of voltage samples summed so far, and the divisor used by StringVoltages.
        /// </summary>
        private int _voltageCacheTime;
        private int _stringCount;
        private int _currentCache;
        private int _current;
        private int _currentCacheTime;
        private int _adStringCount;
        private int _calibrateIndex;
        private int _mosT;
        private int _airT;
        private int _tCount;

        public int MosT {
            get {
                return _mosT;
            }
            set {
                _mosT = value;
            }
        }

        public int AirT {
            get {
                return _airT;
            }

            set {
                _airT = value;
            }
        }

        /// <summary>
        /// Returns the live array, so the values a caller holds change on the next temperature
        /// parse or Clear.
        /// </summary>
        public int[] TTS {
            get {
                return _tTs;
            }
        }

        public int TempStringCount {
            get {
                return _tCount;
            }
        }

        /// <summary>
        /// Math.Round uses banker's rounding here, so 25.1 gives 25, 25.5 gives 26 and 24.5 gives
        /// 24. A seventh T key throws after mosT and airT are already updated but before the T
        /// array is copied, so false comes back with mixed old and new values.
        /// </summary>
        public bool ParseTemperatureCache(Dictionary<string, string> dict) {
            try {
                // 二进制帧的温度带一位小数 (25.1), 取整后与 json 的整数温度一样计算
                _mosT = (int)Math.Round(double.Parse(dict[MOS_T]));
                _airT = (int)Math.Round(double.Parse(dict[AIR_T]));

                int[] ts = new int[MAX_TEMPERATURE_LENGTH];
                int tCount = 0;
                string tStr = TEMPERATURE_PREFIX + (tCount + 1);
                while (dict.ContainsKey(tStr)) {
                    int t = (int)Math.Round(double.Parse(dict[tStr]));
                    ts[tCount] = t;
                    tCount++;
                    tStr = TEMPERATURE_PREFIX + (tCount + 1);
                }

                // Copying the whole local array zeroes the slots beyond tCount; for example, T1 to
                // T3 present leaves slots 3 to 5 at 0.
                for (int i = 0; i < ts.Length; i++) {
                    _tTs[i] = ts[i];
                }

                _tCount = tCount;

            } catch (Exception ex) {
                Log.Debug(TAG, "解析串温度数据出错, ex: " + ex.ToString());
                return false;
            }
            return true;
        }
        public bool IsSpecialString {
            get {
                return _isSpecialString;
            }
        }

        public int AdStringCount {
            get {
                return _adStringCount;
            }
        }

        public int CalibrateIndex {
            get {
                return _calibrateIndex;
            }

            set {
                _calibrateIndex = value;
            }
        }

        public int StringCount {
            get {
                return _stringCount;
            }
        }

        public int CacheTime {
            get {
                return _voltageCacheTime;
            }
        }

        /// <summary>
        /// Unlike StringInfo, 0 marks "not averaged", so a true average of 0 is recomputed on every
        /// read. With no samples this still divides 0 by 0.
        /// </summary>
        public int Current {
            get {
                // After a non-zero average is stored, later ParseCurrentCache calls no longer
                // change it until Clear or the setter resets it to 0. Example: samples -5 and 4
                // give (int)(-0.5) = 0, which is recomputed on every read.
                if (_current == 0) {
                    // 求平均电流
                    _current = (int)(_currentCache * 1.0 / _currentCacheTime);
                }
                return _current;
            }
            set {
                _current = value;
            }
        }

        public int[] StringVoltages {
            get {
                // Recomputed only while cell 1 averages to 0, so later samples do not change the
                // result until Clear. Integer division truncates, so 6601 over 2 samples gives
                // 3300. Right after Clear the count is 0, the loop does not run and zeros are
                // returned.
                if (_stringVoltages[0] == 0) {
                    // 说明没有求平均过
                    for (int i = 0; i < _stringCount; i++) {
                        _stringVoltages[i] = _stringVoltageCaches[i] / _voltageCacheTime;
                    }
                }

                return _stringVoltages;
            }
        }

        public int[] VoltageCalibrate {
            get {
                // Returns the live array filled by ParseCalibrateCoefficient, where index 0 holds
                // key C1.
                return _stringVoltageCalibrates;
            }
        }

        public int[] AdCcoefficents {
            get {
                return _adCcoefficients;
            }
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        public void Clear() {
            // CalibrateIndex and the sampling-bit list are left as they were.
            _isSpecialString = false;

            for (int i = 0; i < MAX_LENGTH; i++) {
                _stringVoltageCaches[i] = 0;
                _stringVoltages[i] = 0;
                _stringVoltageCalibrates[i] = 0;
            }

            for (int i = 0; i < _adCcoefficients.Length; i++) {
                _adCcoefficients[i] = 0;
            }

            _voltageCacheTime = 0;

            _currentCache = 0;
            _currentCacheTime = 0;
            // Resetting to 0 re-arms the lazy average in Current.
            _current = 0;

            _stringCount = 0;

            _adStringCount = 0;

            _tCount = 0;
            _mosT = 0;
            _airT = 0;
            for (int i = 0; i < MAX_TEMPERATURE_LENGTH; i++) {
                _tTs[i] = 0;
            }
        }

        /// <summary>
        /// Each successful call adds one sample to the sum and count that Current divides; an
        /// unparseable string changes neither.
        /// </summary>
        public bool ParseCurrentCache(string curStr) {
            try {
                int current = int.Parse(curStr);
                _currentCache += current;
                _currentCacheTime++;
                return true;
            } catch (Exception ex) {
                Log.Debug(TAG, "解析电流数据出错, ex: " + ex.ToString());
                return false;
            }

        }
        /// <summary>
        /// 解析电压数据，并且加到值上
        /// </summary>
        /// <param name="data">采集的电压数据</param>
        /// <returns>true 解析成功，否则解析失败</returns>
        public bool ParseVoltageCache(string[] data) {
            try {
                // More than 30 entries throw before anything is summed, and the catch returns
                // false without logging.
                int[] intData = new int[MAX_LENGTH];
                int parseInt = 0;
                int index = 0;
                for (int i = 0; i < data.Length; i++) {
                    // A failed TryParse sets parseInt to 0, so an unreadable entry adds 0 to its
                    // cell and is not counted; index is the number of readable entries, not the
                    // last position.
                    if (int.TryParse(data[i], out parseInt)) {
                        index++;
                    }
                    intData[i] = parseInt;
                }
                // The first sample after Clear fixes StringCount; later samples with more or fewer
                // entries still add into all 30 cells.
                if (_stringCount == 0) {
                    _stringCount = index;
                }
                for (int i = 0; i < intData.Length; i++) {
                    _stringVoltageCaches[i] += intData[i];
                }
                _voltageCacheTime++;
                return true;
            } catch {
                return false;
            }

        }

        /// <summary>
        /// 解析电压数据，并且加到值上
        /// </summary>
        /// <param name="dic">采集的电压数据</param>
        /// <returns>true 解析成功，否则解析失败</returns>
        public bool ParseVoltageCache(Dictionary<string, string> dic) {
            try {
                int[] data = new int[MAX_LENGTH];
                int count = 0;
                string key = VOLTAGE_STRING_PREFIX + (count + 1);
                // Keys must run C1, C2 and so on without gaps, and the loop stops at the first
                // missing number, so C1, C2, C4 counts 2 cells and ignores C4.
                while (dic.ContainsKey(key)) {
                    int value = int.Parse(dic[key]);
                    data[count] = value;
                    count++;
                    key = VOLTAGE_STRING_PREFIX + (count + 1);
                }

                if (_stringCount == 0) {
                    _stringCount = count;

                    // ad采集串数为 16号，17号
                    if (_stringCount == 16 || _stringCount == 17) {
                        _adStringCount = _stringCount - ADC_COEFFI_STRING_START_INDEX;
                    }
                }

                // OR-ing keeps the flag set from earlier samples. If IsSpecialStrings throws,
                // StringCount may already be fixed even though nothing was summed.
                _isSpecialString = _isSpecialString || CommonUtil.IsSpecialStrings(dic);

                for (int i = 0; i < data.Length; i++) {
                    _stringVoltageCaches[i] += data[i];
                }
                _voltageCacheTime++;
            } catch (Exception ex) {
                Log.Debug(TAG, "解析串电压数据出错, ex: " + ex.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// 0000 0000 0000 0000 0000 0000 0011 1111
        /// 1, 2, 3, 4, 5, 6
        /// </summary>
        public bool ParseStorageEnergyResistanceSamplingBit(string data) {
            // The list is replaced on each call, not merged.
            _StorageEnergyResistanceSampleBitList.Clear();
            // int.Parse sits outside any try, so a bad string throws to the caller after the list
            // has already been emptied; otherwise the method returns true. Example: "63" is binary
            // 111111 and stores positions 0 to 5; a negative value also sets position 31.
            int dataInt = int.Parse(data);
            for (int i = 0; i < 32; i++) {
                if (((dataInt >> i) & 0x1) == 1) {
                    _StorageEnergyResistanceSampleBitList.Add(i);
                }
            }
            return true;
        }

        /// <summary>
        /// 是否能量电阻采样bit
        /// </summary>
        public bool IsStorageEnergyResistanceSampleBit(int index) {
            // index is a zero-based bit position, matching what the parser stores; before any
            // parse the list is empty and this returns false.
            foreach (var item in _StorageEnergyResistanceSampleBitList) {
                if (item == index) {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Reads C1, C2, ... into the coefficient slots; earlier slots past the new count keep
        /// their old values until Clear().
        /// </summary>
        public bool ParseCalibrateCoefficient(Dictionary<string, string> dict) {
            try {
                int count = 0;
                string key = VOLTAGE_STRING_PREFIX + (count + 1);
                // Uses the same C1, C2 and so on keys as the voltage parser; a 31st key throws
                // after the first 30 slots are written, so false can come back with the array
                // already changed.
                while (dict.ContainsKey(key)) {
                    string valueStr = dict[key];
                    _stringVoltageCalibrates[count] = int.Parse(valueStr);
                    count++;
                    key = VOLTAGE_STRING_PREFIX + (count + 1);
                }
            } catch (Exception ex) {
                Log.Debug(TAG, "解析电压Calibrate校准系数数据出错, ex: " + ex.ToString());
                return false;
            }
            return true;
        }

        public bool ParseAdCcoefficient(Dictionary<string, string> dic) {
            try {
                int count = 0;
                // Unlike the C keys, these are numbered from 0, so adCcoeffi0 and adCcoeffi1 fill
                // the two slots.
                string key = AD_C_COEFFI_PREFIX + count;
                while (dic.ContainsKey(key)) {
                    string valueStr = dic[key];
                    _adCcoefficients[count] = int.Parse(valueStr);
                    count++;
                    key = AD_C_COEFFI_PREFIX + count;
                }
            } catch (Exception ex) {
                Log.Debug(TAG, "解析校准系数数据出错, ex: " + ex.ToString());
                return false;
            }
            return true;
        }

    } // end of classs


}
