/*
 * Integer codes that choose which calibration a command runs, plus a string index of -1 that means
 * all strings are calibrated instead of a single one.
 */
namespace PelmeNex.Constants {
    /// <summary>
    /// 校准类型 (NormalModeHandler.CmdType)
    /// </summary>
    internal static class CalibrationType {
        // 电压电流同时校准
        public const int CALIBRATION_VOLTAGE = 0;
        // 电压校准 (单串或全部)
        public const int CALIBRATION_VOLTAGE_SINGLE = 1;
        public const int CALIBRATION_CURRENT = 2;
        public const int CALIBRATION_TEMPERATURE = 3;
        public const int CALIBRATION_CURRENT_OFFSET = 4;
        // 校准全部串
        public const int CALIBRATE_ALL_STRING_INDEX = -1;
    }
}
