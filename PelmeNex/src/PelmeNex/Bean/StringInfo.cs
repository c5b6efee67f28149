/*
 * Collects repeated device replies for one calibration round and turns them into averages. Each
 * ParseVoltageCache call adds one sample of up to thirty per-string voltages into running sums and
 * counts that sample; ParseCurrentCache does the same for current. The StringVoltages and Current
 * getters divide the sums by the sample counts on first read and keep the result, so Clear must
 * run before a new round to reset sums, counts and the cached averages. The temperature and AD
 * coefficient parsers overwrite their values instead of adding to them. Every Parse method catches
 * its own exceptions and returns false.
 */
using System;
using System.Collections.Generic;
using CommonTools;
using PelmeNex.Utils;

namespace PelmeNex.Bean {
    /// <summary>
    /// 串数据信息
    /// </summary>
    internal class StringInfo {
        private const string TAG = "PelmeNex-StringInfo";
        /// <summary>
        /// Sets the size of the per-string arrays. Any input that reaches a 31st position makes the
        /// voltage parsers return false.
        /// </summary>
        private const int MAX_LENGTH = 30;
        /// <summary>
        /// Up to six T keys fit; a seventh makes ParseTemperatureCache fail.
        /// </summary>
        private const int MAX_TEMPERATURE_LENGTH = 6;
        private const string STRING_PREFIX = "C";
        private const string MOS_T = "mosT";
        private const string AIR_T = "airT";
        private const string TEMPERATURE_PREFIX = "T";
        private const string AD_C_COEFFI_PREFIX = "adCcoeffi";
        /// <summary>
        /// Subtracted from the string count to get AdStringCount: 16 strings give 1, and 17 give 2.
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

        /// <summary>
        /// ad校准系数
        /// </summary>
        private int[] _adCcoefficients = new int[2];
        /// <summary>
        /// 缓存的温度值
        /// </summary>
        private int[] _tTs = new int[MAX_TEMPERATURE_LENGTH];

        private bool _isSpecialString;
        private int _voltageCacheTime;
        private int _stringCount;
        private int _currentCache;
        /// <summary>
        /// int.MinValue marks the average current as not yet computed.
        /// </summary>
        private int _current = int.MinValue;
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
        /// Reads mosT and airT, then T1, T2 and so on until the first missing key, so keys T1 and
        /// T3 stop the loop after T1. All six slots of TTS are overwritten, with zeros past the
        /// last key. mosT and airT are assigned before the T loop, so if a T value fails to parse,
        /// they already hold the new values while TTS and TempStringCount keep the old ones.
        /// </summary>
        public bool ParseTemperatureCache(Dictionary<string, string> dic) {
            try {
                _mosT = int.Parse(dic[MOS_T]);
                _airT = int.Parse(dic[AIR_T]);

                int[] ts = new int[MAX_TEMPERATURE_LENGTH];
                int tCount = 0;
                string tStr = TEMPERATURE_PREFIX + (tCount + 1);
                while (dic.ContainsKey(tStr)) {
                    int t = int.Parse(dic[tStr]);
                    ts[tCount] = t;
                    tCount++;
                    tStr = TEMPERATURE_PREFIX + (tCount + 1);
                }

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

        public int AdStringCount
        {
            get
            {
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

        public int Current {
            get {
                // Computed once from the sums: samples of 100, 102 and 104 give 306 * 1.0 / 3 =
                // 102. Later samples do not change it until Clear resets _current or the setter
                // overwrites it.
                if (_current == int.MinValue) {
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
                // A zero in the first slot is taken to mean not yet averaged. Integer division
                // truncates, so a sum of 9905 over 3 samples gives 3301. Only the first
                // StringCount slots are filled.
                if (_stringVoltages[0] == 0) {
                    // 说明没有求平均过
                    for (int i = 0; i < _stringCount; i++) {
                        _stringVoltages[i] = _stringVoltageCaches[i] / _voltageCacheTime;
                    }
                }

                return _stringVoltages;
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
            // _calibrateIndex is not reset here and keeps its value across rounds.
            _isSpecialString = false;
            
            for (int i = 0; i < MAX_LENGTH; i++) {
                _stringVoltageCaches[i] = 0;
                _stringVoltages[i] = 0;
            }
            
            for(int i = 0; i < _adCcoefficients.Length; i++) {
                _adCcoefficients[i] = 0;
            }

            _voltageCacheTime = 0;

            _currentCache = 0;
            _currentCacheTime = 0;
            _current = int.MinValue;
            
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
        /// A value that fails int.Parse adds nothing and is not counted as a sample.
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
            // An entry that fails TryParse is stored as 0, because TryParse sets parseInt to 0,
            // and it still takes its slot. index counts only the parsable entries, so
            // ["3300","x","3310"] gives StringCount 2 with slots 3300, 0 and 3310. StringCount is
            // set only by the first call after Clear.
            try {
                int[] intData = new int[MAX_LENGTH];
                int parseInt = 0;
                int index = 0;
                for (int i = 0; i < data.Length; i++) {
                    if(int.TryParse(data[i], out parseInt)) {
                        index++;
                    }
                    intData[i] = parseInt;
                }
                if(_stringCount == 0) {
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
            // Reads C1, C2 and so on until the first missing key. Values are parsed into a local
            // array first, so a bad value or a key past C30 fails the call before any sum changes.
            try {
                int[] data = new int[MAX_LENGTH];
                int count = 0;
                string key = STRING_PREFIX + (count + 1);
                while (dic.ContainsKey(key)) {
                    int value = int.Parse(dic[key]);
                    data[count] = value;
                    count++;
                    key = STRING_PREFIX + (count + 1);
                }

                // Only the first successful sample after Clear sets the string count and
                // AdStringCount.
                if (_stringCount == 0) {
                    _stringCount = count;

                    // ad采集串数为 16号，17号
                    if (_stringCount == 16 || _stringCount == 17) {
                        _adStringCount = _stringCount - ADC_COEFFI_STRING_START_INDEX;
                    }
                }

                // Once any sample is flagged special, the flag stays set until Clear.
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
        /// Reads adCcoeffi0, adCcoeffi1 and so on into the two-slot array. A third key fails the
        /// call after the first two slots have been written. Slots with no key keep their earlier
        /// values until Clear.
        /// </summary>
        public bool ParseAdCcoefficient(Dictionary<string, string> dic) {
            try {
                int count = 0;
                string key = AD_C_COEFFI_PREFIX + count;
                while(dic.ContainsKey(key)) {
                    string valueStr = dic[key];
                    _adCcoefficients[count] = int.Parse(valueStr);
                    count++;
                    key = AD_C_COEFFI_PREFIX + count;
                }
            } catch(Exception ex) {
                Log.Debug(TAG, "解析校准系数数据出错, ex: " + ex.ToString());
                return false;
            }
            return true;
        }

    } // end of classs


}
