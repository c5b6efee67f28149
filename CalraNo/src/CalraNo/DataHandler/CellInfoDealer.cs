/*
 * Turns each cellInfo dictionary into one record row: the ini configuration maps raw keys to
 * column values, and the row is shown in the form's grid and appended to a per-day Excel file.
 * ReloadIniConfig must load a configuration before records arrive; it picks the R5 or the default
 * ini file from the host form's hardware. The host form's product type decides whether column 1
 * holds zero or the storage device address, and which folder and file name are used. The remaining
 * dealer hooks do nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BMS_PC_Display.Core;
using Tools.Dealer.NormalDeal;
using CalraNo.Controllers;
using CalraNo.Utils;
using CalraNo.IniParse;

namespace CalraNo.DataHandler
{
    public class CellInfoDealer : AChildrenDealer
    {
        private const string TAG = "CalraNo-CellInfoDealer";

        private const string CONFIG_FILE_NAME = "\\configuration\\parallel-monitoring\\config.ini";

        private const string CONFIG_FILE_NAME_R5 = "\\configuration\\parallel-monitoring\\config-r5.ini";

        private const string PROTOCOL_VALUE = "cellInfo";

        private const string VOL_KEY = "vol";

        private const string CUR_KEY = "cur";

        private const string FULL_CAP = "fCap";

        private const string SOC = "SOC";

        private const string BAT_INFO_NEW_C_KEY = "C";

        private const string BAT_INFO_NEW_T_KEY = "T";

        private const string MOS_T_KEY = "mosT";

        private const string AIR_T_KEY = "airT";

        private const string SK_T_KEY = "skT";
       
        private const string BATST_KEY = "batSt";

        private const string WARN = "warn";

        private const string FAULT = "fault";

        private const string AFE_FAULT = "afeFault";

        private static readonly string[] BATST_STATE = { "异常", "放电", "充电", "空闲", "", "放电mos断开", "充电mos断开", "充放电mos都断开", "充电在位", "负载在位" };

        /// <summary>
        /// Path of the template workbook handed to ExcelHelper.
        /// </summary>
        private static readonly string RECORD_MODEL_FOLDER = string.Concat(Environment.CurrentDirectory, "\\templete-file\\empty-record.xls");

        /// <summary>
        /// Save paths end with a backslash so a file name can be appended directly.
        /// </summary>
        private static readonly string RECORD_SAVE_FOLDER = string.Concat(PluginController.SAVE_FOLDER, "\\");

        private static readonly string EXCHANGE_SAVE_FOLDER = string.Concat(RECORD_SAVE_FOLDER, "Exchange\\");

        private static readonly string STORAGE_SAVE_FOLDER = string.Concat(RECORD_SAVE_FOLDER, "Storage\\");

        private CalraNoForm mForm;

        private PluginController _PluginController;

        private ExcelHelper ExcelHelper;

        private IniConfiguration _iniConfiguration;

        private String _lang = "cn";

        private int _StringCount = 0;

        /// <summary>
        /// Column headers for the current language, rebuilt from the configuration for every
        /// record.
        /// </summary>
        private String[] _columnNames;

        public CellInfoDealer(PluginController pluginController, CalraNoForm form)
        {
            mForm = form;
            _PluginController = pluginController;
            ExcelHelper = new ExcelHelper(RECORD_MODEL_FOLDER, 10);
            // Loads the ini before the folders are made; if the controller's host form is null at
            // this point, the hardware string is empty.
            ReloadIniConfig();
            CommonTools.Log.Debug(TAG, "exchange type record save folder path: " + EXCHANGE_SAVE_FOLDER);
            CommonTools.Log.Debug(TAG, "storage type record save folder path: " + STORAGE_SAVE_FOLDER);
            // CreateDirectory also builds any missing parent folders, so SAVE_FOLDER does not have
            // to exist yet.
            if (!Directory.Exists(EXCHANGE_SAVE_FOLDER))
            {
                Directory.CreateDirectory(EXCHANGE_SAVE_FOLDER);
            }
            if (!Directory.Exists(STORAGE_SAVE_FOLDER))
            {
                Directory.CreateDirectory(STORAGE_SAVE_FOLDER);
            }
        }

        public void ReloadIniConfig()
        {
            // Empty string when the controller or its host form is null.
            string hardware = (_PluginController != null && _PluginController.mHostForm != null) ? _PluginController.mHostForm.getHardware() : "";
            bool isR5 = HardwareProfileResolver.Resolve(hardware) == HardwareProfile.R5;
            // Only an R5 profile selects config-r5.ini; every other profile uses config.ini under
            // the application's startup folder.
            string iniPath = System.Windows.Forms.Application.StartupPath + (isR5 ? CONFIG_FILE_NAME_R5 : CONFIG_FILE_NAME);
            CommonTools.Log.Debug(TAG, "ReloadIniConfig: hardware=" + hardware + ", isR5=" + isR5.ToString() + ", iniPath=" + iniPath);
            var iniFile = new Tools.tools.IniFile(iniPath);
            // When the file is missing, the previously loaded configuration stays in place
            // unchanged.
            if (iniFile.ExistINIFile())
            {
                _iniConfiguration = IniConfiguration.ParseIniFile(iniFile);
                _iniConfiguration.ResetValidColumns();
            }
            else
            {
                CommonTools.Log.Warn(TAG, "Config file not found: " + iniPath);
            }
        }

        public void ChangeLanguage(String lang)
        {
            // Clearing the cached names is enough, because the next record rebuilds them with
            // _lang.
            _columnNames = null;
            _lang = lang;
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
            // Only dictionaries whose protocol is cellInfo are processed; the dictionary is
            // returned unchanged in every case.
            if (data != null && data.ContainsKey("protocol") && PROTOCOL_VALUE.Equals(data["protocol"]))
            {
                // 单击「并机监测」进入页面但未选择产品类型时，监听状态开关仍可置为开（Form 的 productType 初值）；
                // 此时不拉取电池协议、不解析、不落库，避免与「无型号」语义冲突。
                if (_PluginController != null &&
                    _PluginController.mHostForm != null &&
                    String.IsNullOrEmpty(_PluginController.mHostForm.getHardware()))
                {
                    return data;
                }
                AnalyzeExchangeEnergyCellInfoData2(portName, data);
            }
            return data;
        }

        public override bool HandleInputData(string portName, string key, object data)
        {
            return false;
        }

        public override void InitData(string portName)
        {
        }

        public override void ParseIniFile(Tools.tools.IniFile iniFile)
        {

        }


        private void AnalyzeExchangeEnergyCellInfoData2(string portName, Dictionary<string, string> data)
        {
            // Empties Param's shared result lists before this record is parsed.
            Param.Clear();
            // One value per configured column, in the same order as the alias names fetched below.
            List<string> targetData = _iniConfiguration.Parse(data);
            int stringCount = GetStringCount(data);
            List<string> columnAliasNames =
                _iniConfiguration.GetValidColumnAliasNames(_lang);
            _columnNames = columnAliasNames.ToArray();
            CommonTools.Log.Debug(TAG, "保存并机记录, 获取当前串数为: " + stringCount);
            // Only product types 0 and 1 are handled; any other value shows and saves nothing.
            if (_PluginController.mHostForm.GetProductType() == 0)
            {
                CommonTools.Log.Debug(TAG, "current is exchange type product");
                // Column 1 is overwritten, so the configuration must yield at least two values.
                targetData[1] = "0";
                mForm.AddDataGridViewRowData(targetData);
                // One file per day and cell count; for example, a 16-cell record goes to
                // Exchange\yyyy-MM-dd-16S.xls with today's date.
                ExcelHelper.SaveData2ExcelWithColumnName(EXCHANGE_SAVE_FOLDER + DateTime.Now.ToString("yyyy-MM-dd") + "-" + stringCount.ToString() + "S.xls", _columnNames, targetData);
            }
            else if(_PluginController.mHostForm.GetProductType() == 1)
            {
                CommonTools.Log.Debug(TAG, "current is storage type product");
                targetData[1] = _PluginController.mHostForm.GetCurrentEnergyStorageDeviceAddress().ToString() + "";
                mForm.AddDataGridViewRowData(targetData);
                // Storage files also carry a language tag: EN only when _lang is exactly "en", and
                // CN for anything else.
                var lang = "en".Equals(_lang) ? "EN" : "CN";
                ExcelHelper.SaveData2ExcelWithColumnName(STORAGE_SAVE_FOLDER + DateTime.Now.ToString("yyyy-MM-dd") + "-" + lang + "-" + stringCount.ToString() + "S.xls", _columnNames, targetData);
            }
        }

        /// <summary>
        /// Counts consecutive keys C1, C2, ... and stops at the first gap: keys C1, C2 and C4 give
        /// 2, and no C1 gives 0.
        /// </summary>
        private int GetStringCount(Dictionary<string, string> dict)
        {
            var count = 0;
            while (dict.ContainsKey("C" + (count + 1).ToString()))
            {
                count++;
            }
            return count;
        }
    }
}
