/*
 * Collects what temperature calibration works with: JSON command templates for a calibrate write
 * and a cellInfo request, the field names and index positions of the air and MOS temperatures, and
 * the plugin controller and form supplied by the constructor.
 */
using CommonTools;
using PelmeNex.Bean;
using System;
using System.IO.Ports;
using System.Windows.Forms;
using PelmeNex.Controllers;

namespace PelmeNex.Utils
{
    /// <summary>
    /// 温度校准
    /// </summary>
    internal class TemperatureCalibrate
    {
        /// <summary>
        /// {value1} is a placeholder for a field name and must be replaced before use. The template
        /// sets that field to 0 with RW "1", whereas the cellInfo request uses RW "0".
        /// </summary>
        private const string INIT_SINGLE_CURRENT_CALIBRATE = "{\"protocol\":\"calibrate\",\"RW\":\"1\",\"{value1}\":0}";
        private const string REQUEST_TEMPERATURE_INFO = "{\"protocol\":\"cellInfo\",\"RW\":\"0\"}";
        //校准温度
        private const string TEMPERATURE_CALIBRATION_COMMAND = ",\"{value1}\":{value2}";

        /// <summary>
        /// Index positions 6 and 7 pair with the field names airT and mosT declared below.
        /// </summary>
        public const int AIR_T_INDEX = 6;//环境温度索引位
        public const int MOS_T_INDEX = 7;//MOS温度索引位
        private const string AIR_T_NAME = "airT";
        private const string MOS_T_NAME = "mosT";

        private PluginController _pluginController;
        private PelmeNexForm _form;

        public TemperatureCalibrate(PluginController pluginController, PelmeNexForm form)
        {
            this._pluginController = pluginController;
            this._form = form;
        }

        //初始化测试温度系数
        public void InitTestTemperatureCoefficient(Action successCallback = null, Action failCallback = null)
        {

        }

        //取得待调试温度原始值
        private void GetTestTemperature(Action successCallback = null, Action failCallback = null)
        {
        }

        /// <summary>
        /// 自动校正温度
        /// </summary>
        /// <param name="successCallback">成功回调</param>
        /// <param name="failCallback">失败回调</param>
        private void CalibrateAllTemperature(Action successCallback = null, Action failCallback = null)
        {
        }

        //请求监控板关键参数指令
        private void RequestCellInfo()
        {
        }
    }
}
