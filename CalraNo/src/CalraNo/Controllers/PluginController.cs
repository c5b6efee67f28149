/*
 * Plugin entry point for the parallel monitoring tab. It owns one CellInfoDealer, registered in a
 * DealerManager, and forwards every dictionary reply from a port while the monitoring flag is on.
 * A broadcast receiver registered in OnStart flips that flag. Language changes fan out to the
 * form, Param's tables and the dealer. Hardware changes reload the dealer's ini file before the
 * form's column layout is switched, and selecting the tab sends a history-record request whose
 * reply is only logged.
 */
using BMS_PC_Display.Bean;
using BMS_PC_Display.Core;
using BMS_PC_Display.interfaces;
using CommonTools.Utils;
using CalraNo.DataHandler;
using System;
using System.Collections.Generic;
using System.IO;
using Tools.Command.Cmd2;
using Tools.Dealer;

namespace CalraNo.Controllers
{
    [PluginInfoAttribute(
        "CalraNo",         // 模块名称
        "5.1",                              // 模块版本号
        "tab_multi_monitoring",             // 模块标签
        "DevTeam",                          // 开发者 
        true,                               // 是否使用公共模块
        9,                                  // 模块加载顺序
        false                               // 模块的形态 true：进行当前产品列表，false：独立的公共模块
    )]
    public class PluginController : APlugin, BroadcastReceiver
    {
        private static readonly string TAG = "CalraNo-PluginController";

        /// <summary>
        /// Root folder for saved records; the constructor creates it, and CellInfoDealer builds its
        /// Exchange and Storage subfolders under it.
        /// </summary>
        public static readonly string SAVE_FOLDER = CommonTools.COMMON.AppDataDirectory.GetDataDirectory(new string[] { "monitor-record" });

        private static readonly string CONFIG_FILE_NAME = "\\parallel_monitoring\\config.ini";

        /// <summary>
        /// Action matched in OnReceiver; OnStart registers the same string as the receiver's
        /// filter.
        /// </summary>
        private static readonly string START_MONITORING_ACTION = "com.brivador.start_monitoring";

        private static readonly string DEFAULT_CONFIG_FILE_NAME = "config";

        /// <summary>
        /// JSON request sent by tabSelected; the reply check only looks for protocol historyRecord.
        /// </summary>
        private readonly static string REQUEST_RUNTIME_HISTORY_RECORD = "{\"protocol\":\"historyRecord\",\"RW\":\"1\", \"format\":0,\"storeType\":1, \"record\":65533}";

        private static readonly string LANG_FOLDER = "resources";

        private static readonly string LANG_FILE = "lang-parallelmonitoring.csv";

        private CalraNoForm mForm;

        private CellInfoDealer cellInfoDealer;

        /// <summary>
        /// Gate read by parseData; it starts true and is overwritten by each start-monitoring
        /// broadcast.
        /// </summary>
        private bool HandleData = true;

        private DealerManager DealerManager = new DealerManager();

        public PluginController()
        {
            // mProductTypeForm must already be a CalraNoForm when the base constructor finishes,
            // or this cast throws.
            mForm = (CalraNoForm)mProductTypeForm;
            // The dealer is created after mForm is set because it keeps that form to add rows to.
            cellInfoDealer = new CellInfoDealer(this, mForm);
            // Registration with DealerManager is the only link in this class between parseData and
            // the dealer.
            DealerManager.AddNormalDealer(cellInfoDealer);
            if (!System.IO.Directory.Exists(SAVE_FOLDER))
            {
                System.IO.Directory.CreateDirectory(SAVE_FOLDER);
            }
        }

        public override string ModuleName
        {
            get
            {
                return "并机监控";
            }
        }

        /// <summary>
        /// Builds a new form instance on every call.
        /// </summary>
        public override IProductTypeForm getForm()
        {
            return new CalraNoForm();
        }

        /// <summary>
        /// Plain-text data is ignored; only the dictionary overload does any work.
        /// </summary>
        public override void parseData(string portName, string data)
        {
        }

        public override void parseData(string portName, Dictionary<string, string> data)
        {
            // While a broadcast has set the flag to false, incoming dictionaries are dropped
            // rather than kept for later.
            if (HandleData)
            {
                DealerManager.DealData(portName, data);
            }
        }

        public override void OnStart()
        {
            base.OnStart();
            CommonTools.Log.Debug(TAG, "注册监控广播接收者");
            var intentFilter = new IntentFilter();
            intentFilter.addAction(START_MONITORING_ACTION);
            mHostForm.registerReceiver(this, intentFilter);
        }

        public override void tabUnSelected(int to)
        {
            base.tabUnSelected(to);
        }

        public override void tabSelected(int from)
        {
            try
            {
                // Sends one priority command with three handlers. The first accepts a reply only
                // if its protocol field is historyRecord, the second handles the accepted reply,
                // and the third does nothing.
                mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_RUNTIME_HISTORY_RECORD,
                5, TAG, (result) =>
                {
                    if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result), "protocol", "historyRecord"))
                    {
                        return true;
                    }
                    return false;
                }, (cmd, result) =>
                {
                    // 并机监测页签不用 card 配置重建列布局；
                    // 列结构与别名由 HardwareChanged → setColumnConfig 维持。
                    Dictionary<string, string> readData = (Dictionary<string, string>)result;
                    string cfgFile = DEFAULT_CONFIG_FILE_NAME;
                    // A missing cfgFile leaves the default name, and a present one has its
                    // trailing NUL characters cut off; either way the value is only logged, not
                    // applied.
                    if (readData.ContainsKey("cfgFile"))
                    {
                        cfgFile = readData["cfgFile"].TrimEnd('\u0000');
                    }
                    CommonTools.Log.Debug(TAG, "tabSelected: cfgFile=" + cfgFile + ", 列结构与 ini 配置由 HardwareChanged 维持, 此处不重建列");
                }, (cmd) =>
                {
                }, 3, 2000));
            }
            catch (Exception)
            {
            }
        }

        public void OpenSaveFolder()
        {
            // Opens SAVE_FOLDER in Windows Explorer; the constructor has already created the
            // folder.
            System.Diagnostics.Process.Start("explorer.exe", SAVE_FOLDER);
        }

        public void OnReceiver(BMS_PC_Display.Bean.Intent intent)
        {
            var action = intent.getAction();
            CommonTools.Log.Debug(TAG, "接收到广播: " + action);
            if (START_MONITORING_ACTION.Equals(action))
            {
                // The extra must be a boxed bool; any other value makes the cast throw and leaves
                // HandleData unchanged.
                HandleData = (bool)intent.getExtra("state");
            }
        }

        /**
         * 文件格式 CSV
         * cn,en
         * 中文,英文
         */
        public override void ChangeLanguage(string lang)
        {
            // Looks for the CSV under the process's current directory, so the working directory
            // decides whether translation happens.
            Dictionary<string, string> rowRelations = CommonTools.Utils.CsvUtil.ReadLanguageFile(Path.Combine(Directory.GetCurrentDirectory(), LANG_FOLDER, LANG_FILE), lang);
            if (rowRelations == null || rowRelations.Count == 0)
            {
                CommonTools.Log.Warn(TAG, "当前中英文件不存在, 不进行翻译");
                return;
            }
            // Order: form labels first, then Param's shared status names, then the dealer's
            // language, which also drops its cached column names.
            mForm.ChangeViewLanguage(lang, rowRelations);
            Param.ChangeLanguage(rowRelations);
            cellInfoDealer.ChangeLanguage(lang);
        }

        public override void HardwareChanged(string hardware)
        {
            if (string.IsNullOrEmpty(hardware))
            {
                CommonTools.Log.Debug(TAG, "HardwareChanged: hardware empty, skip");
                return;
            }
            // Reloaded before the column switch. To choose its ini file, the dealer reads the
            // hardware string from the host form, not from this argument.
            cellInfoDealer.ReloadIniConfig();
            string cfg;
            // R3 and R5 profiles map to fixed config names; any other profile passes the raw
            // hardware string through unchanged.
            switch (HardwareProfileResolver.Resolve(hardware))
            {
                case HardwareProfile.R3:
                    cfg = "R3";
                    break;
                case HardwareProfile.R5:
                    cfg = "R5";
                    break;
                default:
                    cfg = hardware;
                    break;
            }
            CommonTools.Log.Debug(TAG, "HardwareChanged: hardware=" + hardware + " → cfg=" + cfg);
            mForm.setColumnConfig(cfg);
        }
    }
}
