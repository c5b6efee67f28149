/*
 * Runs the history tab: it sends requests through the host's priority command queue, reads device
 * identity and versions, then downloads runtime and warning history in batches that
 * ByteRecordDealer decodes for the form. A read is a chain of callbacks: ReadHistory,
 * RequestDeviceIdentifier, RequestSwHwVersion, RequestRecordCount for runtime then warnings, then
 * GetNextHistory, which alternates batch requests until both download indexes on the shared
 * DeviceInfo reach zero. IsReadingHistory and IsContinue gate the chain, allow pause and resume,
 * and block tab switching. It also remembers the last read hardware profile, and offers RTC read,
 * RTC set and history erase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BMS_PC_Display.Core;
using BMS_PC_Display.utils;
using BMS_PC_Display.Widgets;
using CommonTools;
using CommonTools.Utils;
using Tools.Command.Cmd2;
using FenvoNo.Bean;
using FenvoNo.DataDealer.ByteDealer;
using System.IO;

namespace FenvoNo.Controller
{
    [PluginInfo("FenvoNo", "5.1", "tab_hostory", "Dev", true, 8, false)]
    public class PluginController : APlugin
    {
        private const string TAG = "FenvoNo-PluginController";

        // 配置文件夹路径仍使用外部 configuration\history
        private const string CONFIGURATION_FOLDER = "configuration";
        private const string HISTORY_FOLDER = "history";
        // 默认配置文件名
        private const string DEFAULT_CONFIG_FILE_NAME = "config";

        // 中英语言文件夹和文件名
        private const string LANG_FOLDER = "resources";
        private const string LANG_FILE = "lang-historyrecord.csv";

        /// <summary>
        /// Requests are JSON strings; placeholders such as timeValue, indexValue and perNumValue
        /// are replaced with plain string Replace before sending.
        /// </summary>
        private static readonly string REQUEST_SYS_CFG = "{\"protocol\":\"P_SYS_CFG\"}";
        private static readonly string REQUEST_SYS_INFO = "{\"protocol\":\"P_SYS_INFO\"}";
        // [RTC时间设置]
        private static readonly string SET_SYS_CFG_RTC_TIME = "{\"protocol\":\"P_SYS_CFG\", \"RW\": 1, \"time\": timeValue}";
        // :运行历史记录数量控制命令--一次性读失败后保留(协议废弃原因)
        private static readonly string REQUEST_RUNTIME_HISTORY_RECORD = "{\"protocol\":\"historyRecord\",\"RW\":\"1\", \"format\":0,\"storeType\":1, \"record\":65533}";
        // :按下标读取指定运行历史记录条数命令
        private static readonly string REQUEST_RUNTIME_RECORD_BY_INDEX_PER_NUM = "{\"protocol\":\"historyRecord\",\"RW\":\"1\",\"storeType\":1,\"record\":indexValue,\"perNum\":perNumValue}";
        // :警告历史记录数量控制命令--一次性读失败后保留(协议废弃原因)
        private static readonly string REQUEST_WARN_HISTORY_RECORD = "{\"protocol\":\"historyRecord\",\"RW\":\"1\", \"format\":0,\"storeType\":0, \"record\":65533}";
        // :按下标读取指定警告历史记录条数命令
        private static readonly string REQUEST_WARN_RECORD_BY_INDEX_PER_NUM = "{\"protocol\":\"historyRecord\",\"RW\":\"1\",\"storeType\":0,\"record\":indexValue,\"perNum\":perNumValue}";
        //:擦除运行和警告记录
        private static readonly string CLEAR_HISTORY_RECORD = "{\"protocol\":\"historyRecord\", \"RW\":1, \"record\":65535}";

        /// <summary>
        /// All UI updates go through this form.
        /// </summary>
        private FenvoNoForm mForm;

        /// <summary>
        /// True while a download chain is active; it stops a second ReadHistory and, while the tab
        /// is visible, stops tab switching.
        /// </summary>
        private bool IsReadingHistory = false;
        /// <summary>
        /// When false, GetNextHistory returns without sending, which is how a pause or a failure
        /// halts the chain.
        /// </summary>
        private bool IsContinue = true;

        /// <summary>
        /// Decodes the binary batch replies; it is set up again from an ini file each time record
        /// counts are read.
        /// </summary>
        private ByteRecordDealer mByteRecordDealer = null;

        /// <summary>
        /// Set by tab selection events; TabSelectingCancel refuses a switch only while this tab is
        /// shown.
        /// </summary>
        private bool IsVisible = false;

        /// <summary>
        /// 记录最近一次成功读取历史记录(身份信息/SW-HW版本)时设备的硬件型号
        /// - _lastReadHardwareProfile: 上次读取的硬件型号
        /// - _hasReadHardware: 是否曾经成功读取过(用于判断首次识别是否应该视为"切换")
        /// </summary>
        private HardwareProfile _lastReadHardwareProfile;
        private bool _hasReadHardware = false;

        /// <summary>
        /// Filled by ChangeLanguage; message texts are read from it by key, so those keys must
        /// exist in the language file.
        /// </summary>
        public Dictionary<string, string> _Translation;

        public Dictionary<string, Dictionary<string, string>> _ColumnValueDisplayDictionary;

        /// <summary>
        /// Turn counter for GetNextHistory; reset to 0 before each download and on disconnect.
        /// </summary>
        int curDownloadType = 0;

        public PluginController() :
            base()
        {
            mForm = (FenvoNoForm)mProductTypeForm;

            //适配hex/ByteDealer协议传输方式
            mByteRecordDealer = new ByteRecordDealer(mForm);

        }

        public override string ModuleName
        {
            get
            {
                return "历史记录";
            }
        }

        public override IProductTypeForm getForm()
        {
            return new FenvoNoForm();
        }

        public override void OnStart()
        {

            base.OnStart();
            Log.Debug(TAG, "读取参数配置");

        }

        public override void serialPortStateChange(bool isConnect, string serialportName, string serialportBaudRate)
        {
            base.serialPortStateChange(isConnect, serialportName, serialportBaudRate);

            // On disconnect the running chain is abandoned: ChangeReadingHistoryState(false)
            // clears both flags, then IsContinue is set back to true so a later resume or read is
            // not blocked, and all counters are zeroed.
            if (!isConnect)
            {
                //串口失去连接后，重置状态判断
                ChangeReadingHistoryState(false);
                IsContinue = true;
                curDownloadType = 0;
                DeviceInfo.GetInstance().RunHistoryNum = 0;
                DeviceInfo.GetInstance().WarnHistoryNum = 0;
                DeviceInfo.GetInstance().CurDownloadRunHistoryIndex = 0;
                DeviceInfo.GetInstance().CurDownloadWarnHistoryIndex = 0;
                Log.Debug(TAG, "serialPortStateChange: isConnect=false, reset state");
            }
        }

        /// <summary>
        /// Compares the newly reported hardware with the profile recorded by the last successful
        /// version read, and clears the shown history only when the two differ.
        /// </summary>
        public override void HardwareChanged(string hardware)
        {
            HardwareProfile curProfile = HardwareProfileResolver.Resolve(hardware);

            if (curProfile == HardwareProfile.Unknown)
            {
                // hardware 无法识别时不做任何处理(避免误伤)
                Log.Debug(TAG, "HardwareChanged: hardware=" + hardware + ", 无法识别, 保留现有历史记录");
                return;
            }

            if (!_hasReadHardware)
            {
                // 之前还没读过任何历史记录, 仅首次识别硬件时不需要清理
                Log.Debug(TAG, "HardwareChanged: 首次识别硬件 " + curProfile + ", 无需清理");
                return;
            }

            if (_lastReadHardwareProfile != curProfile)
            {
                // 确实发生了硬件切换, 清空上次读取的历史记录
                Log.Debug(TAG, "HardwareChanged: 硬件切换 " + _lastReadHardwareProfile + " → " + curProfile + ", 清空上次读取的历史记录");
                mForm.ClearHistoryViewInUIThread();
                // Reset so that further hardware notices are ignored until a new read records a
                // profile again.
                _hasReadHardware = false;
            }
            else
            {
                Log.Debug(TAG, "HardwareChanged: 硬件未变(" + curProfile + "), 保留现有历史记录");
            }
        }

        public override void parseData(string portName, string data)
        {
        }

        public override void parseData(string portName, Dictionary<string, string> data)
        {
        }

        public override void tabSelected(int from)
        {
            IsVisible = true;
        }

        public override void tabUnSelected(int to)
        {
            IsVisible = false;
        }

        public override void ChangeLanguage(string lang)
        {
            // Reads the same csv twice: once as a flat key-to-text map for labels and messages,
            // and once as a nested map used to translate column values.
            _Translation = CsvUtil.ReadLanguageFile(Path.Combine(Directory.GetCurrentDirectory(), LANG_FOLDER, LANG_FILE), lang);
            if (_Translation == null || _Translation.Count == 0)
            {
                // When nothing is read the form and dealer keep their current texts, but
                // _Translation now holds the empty or null result.
                Log.Warn(TAG, "当前中英文件不存在, 不进行翻译");
                return;
            }

            mForm.ChangeViewLanguage(_Translation);
            mByteRecordDealer.UpdateColumnDisplayNames(_Translation);

            _ColumnValueDisplayDictionary = CsvUtil.ReadComplexLanguageFile(Path.Combine(Directory.GetCurrentDirectory(), LANG_FOLDER, LANG_FILE), lang);
            mByteRecordDealer.UpdateColumnValueDisplayNames(_ColumnValueDisplayDictionary);
        }

        public override bool TabSelectingCancel()
        {
            // Example: reading while this tab is visible gives true, so the switch is cancelled
            // and a notice is shown; reading while another tab is shown blocks nothing.
            bool result = IsReadingHistory && IsVisible;
            Log.Debug(TAG, "TabSelectingCancel, 当前界面是否处于可见状态: " + IsVisible + " ,IsReadingHistory: " + IsReadingHistory + " ,cancel: " + result);
            if (result)
            {
                mForm.ShowNoticeMessageBox(_Translation["messagebox_cannot_change_other_tab"], _Translation["messagebox_notice"]);
            }
            return result;
        }

        public void RequestRTC()
        {
            // The first lambda decides from the protocol field whether a reply belongs to this
            // request, the second receives the matched reply as a dictionary, and the third
            // handles failure.
            mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_SYS_CFG, 5, TAG, result =>
            {
                Dictionary<string, string> data = PriorityCommand.HandleDictionaryReply<string, string>(result);
                if (PriorityCommand.IsContain(data, "protocol", "P_SYS_CFG"))
                {
                    return true;
                }
                return false;
            }, (cmd, result) =>
            {
                Dictionary<string, string> data = (Dictionary<string, string>)result;
                mForm.UpdateRTCTime(data["time"]);

            }, cmd =>
            {
                mForm.runOnUiThread(() =>
                {
                    CustomMessageBox.Show(_Translation["messagebox_get_rtc_fail"], _Translation["messagebox_notice"], _Translation["ok"], System.Windows.Forms.MessageBoxIcon.Error);
                });
            }, 3, 2000));
        }

        public bool ChangeContinue()
        {
            // Pausing clears both flags so the next GetNextHistory call does nothing; resuming
            // sets them and asks for the next batch at once. Returns the new state, true meaning
            // running.
            IsContinue = !IsContinue;
            IsReadingHistory = IsContinue;
            if (IsContinue)
            {
                GetNextHistory();
            }
            return IsContinue;
        }

        private void ChangeReadingHistoryState(bool state)
        {
            // Both flags always take the same value here, and the read and save buttons are
            // enabled only when continue is not. Progress bars are zeroed only when a read starts,
            // so a finished or failed read keeps its last counts.
            IsReadingHistory = state;
            IsContinue = state;
            mForm.UpdateBtnReadState(!state);
            mForm.UpdateBtnContinueState(state);
            mForm.UpdateBtnSaveState(!state);
            //百分比清理进度条显示
            //读取状态--保持
            if (state)
            {
                mForm.UpdateRuntimeHistoryProgressBar(0, 0);
                mForm.UpdateWarnHistoryProgressBar(0, 0);
            }


        }

        public void SetRTCTimeFromPC()
        {
            // Current UTC time as whole seconds since the Unix epoch, written into the timeValue
            // slot of the request.
            TimeSpan ts = DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0);
            long standardizedDateSeconds = (long)ts.TotalSeconds;
            string message = SET_SYS_CFG_RTC_TIME.Replace("timeValue", standardizedDateSeconds + "");
            mHostForm.SendPriorityCommand(new PriorityCommand(message, 20, TAG, result =>
            { //结果处理
                Dictionary<string, string> data = PriorityCommand.HandleDictionaryReply<string, string>(result);
                if (PriorityCommand.IsContain(data, "protocol", "P_SYS_CFG"))
                {
                    return true;
                }
                return false;
            }, (cmd, result) =>
            {
                Dictionary<string, string> data = (Dictionary<string, string>)result;
                string sysRtcTime = data["time"];
                mForm.UpdateRTCTime(sysRtcTime);
                // int.Parse throws if the device returns a time that is not an integer.
                int rtcSeconds = int.Parse(sysRtcTime);
                long pcSeconds = (long)(DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
                // The set counts as successful when the device clock reads back within 10 seconds
                // of the PC clock; example: PC 1000 and device 1007 pass, device 1012 fails.
                bool setRtcSuccess = Math.Abs(pcSeconds - rtcSeconds) <= 10;
                mForm.runOnUiThread(() =>
                {
                    CustomMessageBox.Show(setRtcSuccess ? _Translation["messagebox_set_rtc_success"] : _Translation["messagebox_set_rtc_fail"], _Translation["messagebox_notice"], _Translation["ok"],
                    setRtcSuccess ? System.Windows.Forms.MessageBoxIcon.Information : System.Windows.Forms.MessageBoxIcon.Error);
                });
            }, cmd =>
            { //错误处理
                mForm.runOnUiThread(() =>
                {
                    CustomMessageBox.Show(_Translation["messagebox_set_rtc_fail"], _Translation["messagebox_notice"], _Translation["ok"], System.Windows.Forms.MessageBoxIcon.Error);
                });
            }, 3, 2000));
        }

        /// <summary>
        /// 点击历史记录的读取 --信息读取完毕后 开始读取历史记录
        /// </summary>        
        public void ReadHistory()
        {
            // Returns early so a second chain is not started while one is already active.
            if (IsReadingHistory)
            {
                Log.Error(TAG, "当前已在读取历史记录中...., IsReadingHistory: " + IsReadingHistory);
                return;
            }
            //清空信息--Clear历史记录在请求完RT Historyrecorder时调用清理
            DeviceInfo.GetInstance().Clear();
            //请求设备基础信息
            RequestDeviceIdentifier();
        }

        /// <summary>
        /// 读取历史记录 设备Identifier 与 设备的唯一SN
        /// </summary>
        private void RequestDeviceIdentifier()
        {
            mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_SYS_CFG, 5, TAG, result =>
            {
                Dictionary<string, string> data = PriorityCommand.HandleDictionaryReply<string, string>(result);
                if (PriorityCommand.IsContain(data, "protocol", "P_SYS_CFG"))
                {
                    return true;
                }
                return false;
            }, (cmd, result) =>
            {
                Dictionary<string, string> data = (Dictionary<string, string>)result;
                // The reading state begins only after the device answers this first request; on
                // failure the state is reset to idle.
                ChangeReadingHistoryState(true);
                DeviceInfo.GetInstance().Identifier = data["identifier"];
                // Both serial fields take the same deviceSN value.
                DeviceInfo.GetInstance().Sn1 = data["deviceSN"];
                DeviceInfo.GetInstance().Sn2 = data["deviceSN"];
                RequestSwHwVersion();
            }, cmd =>
            {//错误回调
                ChangeReadingHistoryState(false);
            }, 3, 2000));
        }

        /// <summary>
        /// 读取历史记录 设备软硬件版本及其他信息
        /// </summary>
        public void RequestSwHwVersion()
        {
            mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_SYS_INFO, 5, TAG, result =>
            {
                Dictionary<string, string> data = PriorityCommand.HandleDictionaryReply<string, string>(result);
                if (PriorityCommand.IsContain(data, "protocol", "P_SYS_INFO"))
                {
                    return true;
                }
                return false;
            }, (cmd, result) =>
            {//读取硬件信息
                Dictionary<string, string> data = (Dictionary<string, string>)result;
                DeviceInfo.GetInstance().SwVersion = data["softVer"];
                DeviceInfo.GetInstance().HwVersion = data["hardVer"];
                DeviceInfo.GetInstance().ReadTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // 记录本次读取所属的硬件型号, 用于后续判断是否发生硬件切换
                HardwareProfile curProfile = HardwareProfileResolver.Resolve(data["hardVer"]);
                if (curProfile != HardwareProfile.Unknown)
                {
                    _lastReadHardwareProfile = curProfile;
                    _hasReadHardware = true;
                    Log.Debug(TAG, "记录本次读取的硬件型号: " + curProfile + " (hardVer=" + data["hardVer"] + ")");
                }

                //查看运行记录数量
                RequestRecordCount(0);
            }, cmd =>
            {//错误回调
                ChangeReadingHistoryState(false);
            }, 3, 2000));
        }

        /// <summary>
        /// 获取下载历史记录缓冲区-准备下载的记录条数
        /// </summary>
        private int CalcDownloadCountByIndex(int index, int perNum)
        {
            // Sizes the batch so that, once it is subtracted, the index lands on a multiple of
            // perNum and later batches are full. Example with perNum 5: index 12 gives 2 (index
            // becomes 10), then 5 and 5; index 10 gives 5. Index 0 gives 1 and a negative index
            // gives 0.
            Log.Debug(TAG, "计算下载记录的数量, index: " + index + " ,perNum: " + perNum);
            if (index == 0) return 1;
            else if (index < 0) return 0;
            int remainder = index % perNum;
            return (remainder != 0) ? remainder : perNum;
        }

        /// <summary>
        /// 获取历史记录
        /// 按下标读取指定警告历史记录条数
        /// </summary>
        private void GetWarnHistory(int perNum = 5)
        {
            // A negative index means this list is done, so control goes straight back to
            // GetNextHistory.
            if (DeviceInfo.GetInstance().CurDownloadWarnHistoryIndex < 0)
            {
                GetNextHistory();
                return;
            }

            // The index is lowered before sending, and the lowered value goes out as the record
            // position with the batch size; example: index 12 with perNum 5 sends record 10 and
            // perNum 2.
            int num = CalcDownloadCountByIndex(DeviceInfo.GetInstance().CurDownloadWarnHistoryIndex, perNum);
            DeviceInfo.GetInstance().CurDownloadWarnHistoryIndex -= num;
            string message = REQUEST_WARN_RECORD_BY_INDEX_PER_NUM
                .Replace("indexValue", DeviceInfo.GetInstance().CurDownloadWarnHistoryIndex + "")
                .Replace("perNumValue", num + "");
            Log.Debug(TAG, "发送获取告警历史记录数据命令: " + message);
            mHostForm.SendPriorityCommand(new PriorityCommand(message, 5, TAG, result =>
            {
                // A reply matches only when it carries bytes that the dealer accepts; HandleData
                // decodes it during matching, with false used for warning batches and true for
                // runtime ones.
                byte[] data = PriorityCommand.HandleBytesReply(result);
                return data != null && mByteRecordDealer.HandleData(false, data);
            }, (cmd, result) =>
            {//成功回调
                Log.Debug(TAG, "获取告警历史记录成功,继续获取下一条");
                // Each successful batch continues the chain through this callback; there is no
                // loop.
                GetNextHistory();
            }, cmd =>
            {//错误回调
                // A failed batch stops the read; the index was already lowered, so resuming
                // through ChangeContinue goes on with the next batch rather than repeating this
                // one.
                mForm.ShowNoticeMessageBox(_Translation["messagebox_get_warning_overtime"], _Translation["messagebox_error"]);
                ChangeReadingHistoryState(false);
            }, 3, 2000));
        }

        /// <summary>
        /// 获取历史记录
        /// 按下标读取指定运行历史记录条数
        /// REQUEST_RUNTIME_RECORD_BY_INDEX_PER_NUM
        /// </summary>
        private void GetRuntimeHistory(int perNum = 5)
        {
            if (DeviceInfo.GetInstance().CurDownloadRunHistoryIndex < 0)
            {
                GetNextHistory();
                return;
            }

            int num = CalcDownloadCountByIndex(DeviceInfo.GetInstance().CurDownloadRunHistoryIndex, perNum);
            // Lowered before sending, in the same way as the warning index.
            DeviceInfo.GetInstance().CurDownloadRunHistoryIndex -= num;

            string message = REQUEST_RUNTIME_RECORD_BY_INDEX_PER_NUM
                .Replace("indexValue", DeviceInfo.GetInstance().CurDownloadRunHistoryIndex + "")
                .Replace("perNumValue", num + "");

            Log.Debug(TAG, "发送获取运行历史记录数据命令: " + message);
            mHostForm.SendPriorityCommand(new PriorityCommand(message, 5, TAG, result =>
            {
                byte[] data = PriorityCommand.HandleBytesReply(result);
                // Decoded as runtime data because the flag is true.
                return data != null && mByteRecordDealer.HandleData(true, data);
            }, (cmd, result) =>
            {//成功回调
                Log.Debug(TAG, "获取事件历史记录成功,继续获取下一条");
                GetNextHistory();
            }, cmd =>
            {//错误回调
                mForm.ShowNoticeMessageBox(_Translation["messagebox_get_event_overtime"], _Translation["messagebox_error"]);
                ChangeReadingHistoryState(false);
            }, 3, 2000));
        }

        /// <summary>
        /// 获取下一批历史记录的数据读取--交替读取警告和运行历史记录
        /// </summary>
        private void GetNextHistory()
        {
            // Returns silently when paused or after a failure.
            if (!IsContinue)
            {
                return;
            }
            // Even values of curDownloadType fetch runtime records and odd values (or an even value
            // once the runtime list is exhausted) fetch warnings.
            // The counter advances only when the other list still has records left, so once one
            // list is exhausted the other is read on every turn.
            int type = curDownloadType % 2;
            // Example with both lists non-empty and the counter at 0: the counter becomes 1 and
            // runtime is read; the next call sees type 1, the counter becomes 2 and warnings are
            // read.
            if (type == 0 && DeviceInfo.GetInstance().CurDownloadWarnHistoryIndex > 0)
            {
                curDownloadType++;
            }
            else if (type == 1 && DeviceInfo.GetInstance().CurDownloadRunHistoryIndex > 0)
            {
                curDownloadType++;
            }

            Log.Debug(TAG, "获取下一组历史记录: " + type + " ,CurDownloadRunHistoryIndex: " + DeviceInfo.GetInstance().CurDownloadRunHistoryIndex + " ,CurDownloadWarnHistoryIndex: " + DeviceInfo.GetInstance().CurDownloadWarnHistoryIndex);
            if (type == 0 && DeviceInfo.GetInstance().CurDownloadRunHistoryIndex > 0)
            {
                GetRuntimeHistory(5);
            }
            else if (DeviceInfo.GetInstance().CurDownloadWarnHistoryIndex > 0)
            {
                GetWarnHistory(5);
            }
            else if (DeviceInfo.GetInstance().CurDownloadRunHistoryIndex <= 0 && DeviceInfo.GetInstance().CurDownloadWarnHistoryIndex <= 0)
            {
                // Both indexes are zero or below, so reading ends and the read and save buttons
                // are enabled again.
                ChangeReadingHistoryState(false);
            }
        }

        /// <summary>
        /// 读取 运行记录/警告 历史数量 0:运行 1:警告
        /// </summary>
        private void RequestRecordCount(int index)
        {
            // Only 0 and 1 are handled; any other value returns without sending.
            string message = "";
            switch (index)
            {
                case 0: message = REQUEST_RUNTIME_HISTORY_RECORD; break;
                case 1: message = REQUEST_WARN_HISTORY_RECORD; break;
                default: break;
            }
            if (string.IsNullOrEmpty(message))
            {
                return;
            }
            mHostForm.SendPriorityCommand(new PriorityCommand(message, 5, TAG, result =>
            {
                Dictionary<string, string> data = PriorityCommand.HandleDictionaryReply<string, string>(result);
                if (PriorityCommand.IsContain(data, "protocol", "historyRecord"))
                {
                    return true;
                }
                return false;
            }, (cmd, result) =>
            {
                Dictionary<string, string> data = (Dictionary<string, string>)result;
                // The reply may name an ini file in cfgFile; trailing NUL characters are trimmed
                // and .ini is appended, otherwise config.ini is used.
                string configFileName = DEFAULT_CONFIG_FILE_NAME;
                if (data.ContainsKey("cfgFile"))
                {
                    configFileName = data["cfgFile"].TrimEnd('\0');
                }
                configFileName = configFileName + ".ini";

                // 从configuration/history/文件夹下读取ini配置文件
                string configFilePath = Path.Combine(System.Windows.Forms.Application.StartupPath.ToString(), CONFIGURATION_FOLDER, HISTORY_FOLDER, configFileName);
                //解析ini配置 
                mByteRecordDealer.ParseIniFile(configFilePath);
                //适配多语言--在解析完ini之后调用---如果放在APlugin调用无数据，没有字典对应生成表头
                mByteRecordDealer.UpdateColumnDisplayNames(_Translation);
                mByteRecordDealer.UpdateColumnValueDisplayNames(_ColumnValueDisplayDictionary);
                // The runtime count reply triggers the warning count request, and the warning
                // reply starts downloading, so both totals and both indexes are set before the
                // first batch.
                if (index == 0)
                {
                    //运行记录数量
                    DeviceInfo.GetInstance().RunHistoryNum = int.Parse(data["num"]);
                    //更新运行历史记录总数
                    mForm.UpdateRuntimeHistoryProgressBar(0, DeviceInfo.GetInstance().RunHistoryNum);
                    RequestRecordCount(1);
                }
                else if (index == 1)
                {
                    //警告记录数量
                    DeviceInfo.GetInstance().WarnHistoryNum = int.Parse(data["num"]);
                    //更新警告历史记录总数
                    mForm.UpdateWarnHistoryProgressBar(0, DeviceInfo.GetInstance().WarnHistoryNum);
                    // Reset so every download begins on a runtime turn.
                    curDownloadType = 0;
                    GetNextHistory();
                }
            }, cmd =>
            {
                ChangeReadingHistoryState(false);
            }, 3, 2000));
        }

        /// <summary>
        /// On a matching reply only the on-screen history is cleared; the DeviceInfo counters are
        /// left unchanged.
        /// </summary>
        internal void ClearHistory()
        {
            mHostForm.SendPriorityCommand(new PriorityCommand(CLEAR_HISTORY_RECORD, 5, TAG, result =>
            {
                Dictionary<string, string> data = PriorityCommand.HandleDictionaryReply<string, string>(result);
                if (PriorityCommand.IsContain(data, "protocol", "historyRecord"))
                {
                    return true;
                }
                return false;
            },
            (cmd, result) =>
            { 
                mForm.ClearHistoryViewInUIThread();
               
            }, cmd =>
            {
                mForm.runOnUiThread(() =>
                {
                    CustomMessageBox.Show(_Translation["messagebox_history_clear_fail"], _Translation["messagebox_notice"], _Translation["ok"], System.Windows.Forms.MessageBoxIcon.Error);
                });
            }, 3, 2000));
        }
    }
}
