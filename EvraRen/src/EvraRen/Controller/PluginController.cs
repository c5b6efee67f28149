/*
 * Drives a firmware-upgrade tab: it stages the chosen firmware file, asks the device over serial
 * (485) or CAN for its protocol version, then hands the file to LocalUpdate, which sends data back
 * through the callbacks wired in the constructor. Progress and results come back through
 * UpdateDownloadProcent and DownloadResult, and DownloadSessionGate makes sure only the first
 * result of the current session triggers cleanup. For serial upgrades LocalUpdate can ask for a
 * temporary baud rate. change485Baudrate remembers the previous rate in _OriginalBaudrate and
 * restores it when the session ends. While a download runs, tab switching is blocked and an
 * unexpected port close counts as a failure.
 */
using BMS_PC_Display.Bean;
using BMS_PC_Display.CommunicateHandler.Can;
using BMS_PC_Display.CommunicateHandler.Can.Bean;
using BMS_PC_Display.Core;
using BMS_PC_Display.interfaces;
using BMS_PC_Display.Widgets;
using CommonTools;
using EvraRen.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Tools.Command.Cmd2;
namespace EvraRen.Controller
{
    [PluginInfo("EvraRen", "5.1", "tab_download_firmware", "QMX", true, 4, false)]
    class PluginController : APlugin, BroadcastReceiver
    {
        private const string TAG = "EvraRen-PluginController";
        private EvraRenForm _form;
        private LocalUpdate _LocalUpdate;
        /// <summary>
        /// 记录是否正在下载固件
        /// </summary>
        private bool _isDownloading;
        /// <summary>
        /// 是否是用户可见的
        /// </summary>
        private bool _isVisible;
        /// <summary>
        /// 固件暂存文件夹路径
        /// </summary>
        private static string CRC32_UPDATE_FOLDER_PATH = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\BMS\\upgrade\\local";
        /// <summary>
        /// 固件暂存文件路径
        /// </summary>
        private static string CRC32_UPDATE_FILE_PATH = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\BMS\\upgrade\\local\\LocalUpdate.bin";
        /// <summary>
        /// 请求获取系统信息最大重试次数
        /// </summary>
        private const int MAX_RETRY_TIME = 10;
        /// <summary>
        /// 请求获取系统信息的重试次数
        /// </summary>
        private int _retryGetUpdateVersionTime;
        /// <summary>
        /// 串口连接修改后通知HostForm更新状态,记录最新设置的串口名
        /// </summary>
        private string _SerialPortName;
        /// <summary>
        /// 串口连接修改后通知HostForm更新状态,记录最新设置的波特率
        /// </summary>
        private string _Baudrate;
        /// <summary>
        /// 串口的连接状态,在串口打开或者关闭时调用serialPortStateChange更新
        /// </summary>
        private bool _IsConnect;

        /// <summary>
        /// Retry count and timeout for each 485 upgrade frame, passed in the same argument
        /// positions where the version queries pass 3 and 2000.
        /// </summary>
        private const int OTA_485_RETRY_TIME = 3;
        private const int OTA_485_TIMEOUT_MILLISECOND = 8000;

        //请求获取系统信息协议
        private const string REQUEST_SYSTEM_INFO = "{\"protocol\":\"P_SYS_INFO\", \"RW\":\"0\"}";

        //版本信息关键字
        private const string SW_VERSION_KEY = "softVer";
        /// <summary>
        /// The same reply dictionary also carries softVer, and the version display is only updated
        /// when both keys are present.
        /// </summary>
        private const string FW_VERSION_KEY = "firmware";

        //请求升级的权限
        private const string PERMISSION_UPDATE = "com.brivador.update";

        //是否为系统关闭固件升级的串口
        private volatile bool _isExpectedSerialClose;
        //请求升级时Tab界面修改过波特率的话，需要设置回升级请求前的波特率
        private int _OriginalBaudrate;
        /// <summary>
        /// Hands out a session id per StartDownloadFirmware call, so callbacks and delayed tasks
        /// from an older attempt can recognise themselves and do nothing.
        /// </summary>
        private readonly DownloadSessionGate _DownloadSessionGate = new DownloadSessionGate();

        private const string START_MONITORING_ACTION = "com.brivador.start_monitoring";

        //Can升级流程需要等待请求是否支持Can升级的版本号请求获取到的结果是否为最新版本
        private TaskCompletionSource<string> _RequestCanProtocolVersion;
        //485升级流程需要等待请求是否支持485升级的版本号请求获取到的结果是否为最新版本
        private TaskCompletionSource<string> _Request485ProtocolVersion;

        //返回该模块的名称，使用模块的语言
        public override String ModuleName => "固件烧录";

        /// <summary>
        /// LocalUpdate receives this controller's send, baud-change, progress and result methods as
        /// callbacks, so every bus access it makes goes through mHostForm here.
        /// </summary>
        public PluginController()
        {
            _LocalUpdate = new LocalUpdate(this,
                SendSerialPortData,
                change485Baudrate,
                SendCanData, 
                UpdateDownloadProcent, 
                DownloadResult);
            // The base class supplies the product form, and this cast fails unless it is an
            // EvraRenForm.
            _form = (EvraRenForm)mProductTypeForm;
        }

        //注册UI
        public override IProductTypeForm getForm() {
            return new EvraRenForm();
        }

        public override void OnStart() { }
        public void OnReceiver(Intent intent) { }

        /*
 * 1.接收数据线程的串口数据数据回调,再EDT线程
 */
        public override void parseData(String portName, String data) { }

        /*
 * 1.接收数据线程的串口数据数据回调
 */
        public override void parseData(String portName, Dictionary<string, string> data) { }

        /*
         * 1.进行Tab切换时，会从EDT中回调
         * 2.打开/关闭serialPort，会从EDT中回调
         */
        public override void serialPortStateChange(bool isConnect, string serialportName, string serialportBaudRate)
        {
            _SerialPortName = serialportName;
            _Baudrate = serialportBaudRate;
            _IsConnect = isConnect;
            // 只有「非本工具主动关口」时才判失败：换波特率会先 stopSerialPort，此时 isConnect 必然为 false
            Log.Debug(TAG, "_isExpectedSerialClose: " + _isExpectedSerialClose + " ,_isDownloading: " + _isDownloading);
            // Example: the user pulls the port during a download and isConnect is false with no
            // expected close, so the session ends as failed. A close caused by change485Baudrate
            // is ignored because _isExpectedSerialClose is true at that moment.
            if (!_isExpectedSerialClose && !isConnect && _isDownloading)
            {
                DownloadResult(false);
            }
        }

        /*
         * 1.HostForm在EDT线程通知
         */
        public override void tabSelected(int from) {
            base.tabSelected(from);
            _isVisible = true;
        }

        /*
         * 1.HostForm在EDT线程通知
         */
        public override void tabUnSelected(int to) {
            base.tabUnSelected(to);
            _isVisible = false;
        }

        /*
         * 1.HostForm在EDT线程询问模块是否允许切换
         */
        public override bool TabSelectingCancel()
        {
            // Leaving the tab is refused only while a download is running and this tab is the one
            // shown, so background downloads never block other tabs' navigation.
            bool isCancel = _isDownloading && _isVisible;
            Log.Debug(TAG, "当前界面是否可见: " + _isVisible + " ,是否处于下载固件中: " + _isDownloading);
            if (isCancel)
            {
                _form.ShowMessageBox(_form._Translation["forbid_change_tab"], _form._Translation["notice"]);
            }
            return isCancel;
        }

        public override void ChangeLanguage(string lang) {
            _form.ChangeLanguage(lang);
        }

        /*
         * 1.下载成功之后,请求固件版本
         */
        private void GetVersionAfterUpgradeSuccess()
        {
            // Reads the device version after a successful upgrade. A reply counts only if it is a
            // P_SYS_INFO dictionary.
            mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_SYSTEM_INFO, 5, TAG, (Object result) => {
                return PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result), "protocol", "P_SYS_INFO");
            }, (cmd, result) =>
            {
                Dictionary<string, string> data = (Dictionary<string, string>)result;
                if (data.ContainsKey(SW_VERSION_KEY) && data.ContainsKey(FW_VERSION_KEY))
                {
                    _form.UpdateUpgradeSwVersion(data[SW_VERSION_KEY], data[FW_VERSION_KEY]);
                }
            }, (cmd) =>
            {
                // Each failed round re-sends the whole command recursively. With MAX_RETRY_TIME 10
                // the counter goes 0→10 over ten extra attempts, and the eleventh failure shows
                // the error box. DownloadResult resets the counter to 0 before each new query
                // chain.
                if (_retryGetUpdateVersionTime >= MAX_RETRY_TIME)
                {
                    _form.runOnUiThread(() =>
                    {
                        CustomMessageBox.Show(_form._Translation["request_fail"], _form._Translation["notice"], _form._Translation["ok"], System.Windows.Forms.MessageBoxIcon.Error);
                    });
                    return;
                }
                _retryGetUpdateVersionTime++;
                GetVersionAfterUpgradeSuccess();
            }, 3, 2000));
        }

        /*
         * 1.固件升级失败会通知
         */
        public void ShowUpgradeError(string message)
        {
            _form?.ShowUpgradeError(message);
        }

        /*
         * 1.LocalUpdate已经回复协议,EDT线程
         * 2.往升级串口中发送数据超过了重试次数,在EDT线程
         * 3.串口状态改变,用户主动关闭串口,EDT线程
         */
        public void DownloadResult(bool result)
        {
            // 仅允许本次升级的首个结果成功提交；迟到回调会在这里被丢弃
            if (!_DownloadSessionGate.TryComplete(out int sessionId))
            {
                Log.Debug(TAG, "忽略重复或迟到的升级结果: " + result);
                return;
            }

            // The serial session is aborted right away, before the one-second delay, so
            // LocalUpdate stops sending while the rest of the cleanup waits.
            _LocalUpdate.AbortSerialPortSession();
            Task.Run(() =>
            {
                // The rest of the cleanup runs on a pool thread after one second, and only if no
                // newer session has begun in the meantime. Otherwise the newer session keeps its
                // own state and baud rate.
                Thread.Sleep(1000);
                if (!_DownloadSessionGate.ExecuteIfCurrent(sessionId, () =>
                {
                    _retryGetUpdateVersionTime = 0;
                    _isDownloading = false;
                    Log.Debug(TAG, "更新固件结果: " + (result ? "成功" : "失败"));
                    _LocalUpdate.Cleanup();
                    // A non-zero _OriginalBaudrate means a temporary baud switch was made for this
                    // upgrade, so the port is put back to it.
                    if (_OriginalBaudrate != 0 && !change485Baudrate(_OriginalBaudrate, false))
                    {
                        Log.Error(TAG, "恢复原串口波特率失败, baudRate: " + _OriginalBaudrate);
                    }
                    _form.UpdateDownloadResult(result);
                    Intent intent = new Intent(PERMISSION_UPDATE);
                    intent.putExtra("state", false);
                    // Broadcasts the update permission with state false, matching the true sent
                    // when the download began.
                    mHostForm.sendBroadcast(intent);
                    if (result)
                    {
                        GetVersionAfterUpgradeSuccess();
                    }
                }))
                {
                    Log.Debug(TAG, "忽略旧升级会话的延迟清理任务, sessionId: " + sessionId);
                }
            });
        }

        private void UpdateDownloadProcent(int value, int max)
        {
            Log.Debug(TAG, "更新下载进度, max: " + max + " ,value: " + value);
            _form.UpdateDownloadProgress(value, max);
        }

        /*
         * LocalUpdate线程
         */
        private void SendCanData(int communicationVersion, uint sendUid, byte[] sendCommand, bool needReply)
        {
            // Runs on LocalUpdate's thread and only queues the frame. The CAN reply itself is
            // routed to _LocalUpdate.HandleCanData by the CanUpdateCommand.
            Log.Debug(TAG, "往Can中发送数据...... communicationVersion: " + communicationVersion + " ,sendUid: " + sendUid + " ,sendCommand: " + ByteUtil.Bytes2HexString(sendCommand));
            //通过CanClient发送数据
            mHostForm.SendPriorityCommand(new PriorityCommand(new CanUpdateCommand(communicationVersion, sendUid, sendCommand, (uint uid, byte[] data) =>
            {
                return _LocalUpdate.HandleCanData(uid, data);
            }, needReply), 15, TAG, (Object result) =>
            {
                //CanClient线程
                Log.Debug(TAG, "接受到Can的回复数据: " + ByteUtil.Bytes2HexString((byte[])result));
                // The priority command accepts any CAN reply. Matching is left to LocalUpdate
                // through HandleCanData.
                return true;
            }, (cmd, result) =>
            {
            }, (cmd) =>
            {
                // When the command gives up, LocalUpdate is closed with false, which is expected
                // to lead back to DownloadResult(false).
                _LocalUpdate.Close(false);
            }, 3, 2000));
        }

        /*
         * LocalUpdate线程
         */
        private bool change485Baudrate(int baudRate, bool isTemp)
        {
            Log.Debug(TAG, "修改串口波特率, baudRate: " + baudRate + " ,isTemp: " + isTemp + " ,_OriginalBaudrate: " + _OriginalBaudrate);
            // 请求前未连接串口时不允许临时切换
            if ((isTemp && !_IsConnect) || (!isTemp && _OriginalBaudrate == 0))
            {
                Log.Debug(TAG, "当前串口没有连接, 不允许切换波特率");
                return false;
            }

            // 固件升级阶段需要临时切到升级波特率，升级结束后再恢复到请求前记录的原波特率
            string portName = _SerialPortName; // 使用之前连接的串口名，防止状态修改带来的错误
            Log.Debug(TAG, "之前连接的串口名: " + portName);
            if (isTemp)
            {
                // 进入升级流程前先记录串口原来的波特率，便于升级完成后恢复
                if (!int.TryParse(_Baudrate, out _OriginalBaudrate) || _OriginalBaudrate <= 0)
                {
                    _OriginalBaudrate = 0;
                    Log.Error(TAG, "记录原串口波特率失败: " + _Baudrate);
                    return false;
                }
            }
            else if (baudRate != _OriginalBaudrate)
            {
                // 还原阶段强制写回请求前的波特率，防止上位机当前状态选的是其他波特率
                baudRate = _OriginalBaudrate;
            }

            // Raised before stopSerialPort so the disconnect callback it triggers is not treated
            // as a download failure, and lowered in finally even if reopening throws.
            _isExpectedSerialClose = true;
            bool isReconnected = false;
            // 换波特率前必须先关闭再打开串口，才能按新波特率重新初始化
            try
            {
                mHostForm.stopSerialPort();
                mHostForm.setSerialPort(portName, baudRate + "");
                mHostForm.startSerialPort();
                // Success needs both the flag refreshed by serialPortStateChange during
                // startSerialPort and a direct open check on the same port.
                isReconnected = _IsConnect && mHostForm.isSerialPortOpen(portName);
            }
            catch (Exception e)
            {
                Log.Error(TAG, "修改串口波特率并重新打开失败: " + e);
            }
            finally
            {
                _isExpectedSerialClose = false;
            }

            if (!isReconnected)
            {
                Log.Error(TAG, "修改串口波特率后未能重新连接, port: " + portName + " ,baudRate: " + baudRate);
                return false;
            }

            // After a temporary switch mid-download, the update-permission broadcast with state
            // true is sent again on the reopened port.
            if (isTemp && _isDownloading)
            {
                Intent intent = new Intent(PERMISSION_UPDATE);
                intent.putExtra("state", true);
                mHostForm.sendBroadcast(intent);
            }
            // _OriginalBaudrate is cleared only after a successful restore. A failed restore keeps
            // it, so a later restore call can still retry.
            if (!isTemp)
            {
                // 恢复完成后清空记录值，避免后续误把恢复或其他操作当成仍处于升级状态
                _OriginalBaudrate = 0;
            }

            return isReconnected;
        }

        /*
         * LocalUpdate线程
         */
        private void SendSerialPortData(byte[] sendCommand)
        {
            // Each 485 upgrade frame is queued with a higher priority value than the version
            // queries (15 against 5).
            Log.Debug(TAG, "往串口中发送数据...... " + ByteUtil.Bytes2HexString(sendCommand));
            mHostForm.SendPriorityCommand(new PriorityCommand(sendCommand, 15, TAG, (Object result) => {
                Log.Debug(TAG, "接受到485的回复数据: " + ByteUtil.Bytes2HexString((byte[])result));
                // The raw reply is fed into LocalUpdate's cache, and the command counts as
                // answered only when SerialPortAddCache returns true.
                return _LocalUpdate.SerialPortAddCache((byte[])result);
            }, (cmd, result) => {}, (cmd) => {
                // Giving up on a frame closes the serial session with a failure flag.
                _LocalUpdate.CloseSerialPortSession(false);
            }, OTA_485_RETRY_TIME, OTA_485_TIMEOUT_MILLISECOND));
        }

        private void GetCanCommunicationVersionAsync()
        {
            // Only a P_SYS_INFO reply that carries protocolVersion completes this query.
            mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_SYSTEM_INFO, 15, TAG, (Object result) => {
                Dictionary<string, string> data = PriorityCommand.HandleDictionaryReply<string, string>(result);
                if (PriorityCommand.IsContain(data, "protocol", "P_SYS_INFO") && data.ContainsKey("protocolVersion"))
                {
                    return true;
                }
                return false;
            }, (cmd, result) => {
                Dictionary<string, string> data = (Dictionary<string, string>)result;
                _RequestCanProtocolVersion.SetResult(data["protocolVersion"]);
            }, (cmd) => {
                // On failure the awaiting DownloadFirmware receives an empty string, which it
                // treats as "version unavailable" and stops.
                _RequestCanProtocolVersion.SetResult("");
            }, 3, 2000));
        }

        private void Get485CommunicationVersionAsync()
        {
            // Same query as the CAN variant, but it completes _Request485ProtocolVersion, which
            // DownloadFirmware creates fresh right before the call.
            mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_SYSTEM_INFO, 15, TAG, (Object result) => {
                Dictionary<string, string> data = PriorityCommand.HandleDictionaryReply<string, string>(result);
                if (PriorityCommand.IsContain(data, "protocol", "P_SYS_INFO") && data.ContainsKey("protocolVersion"))
                {
                    return true;
                }
                return false;
            }, (cmd, result) => {
                Dictionary<string, string> data = (Dictionary<string, string>)result;
                _Request485ProtocolVersion.SetResult(data["protocolVersion"]);
            }, (cmd) => {
                _Request485ProtocolVersion.SetResult("");
            }, 3, 2000));
        }

        /*
         * EDT线程
         */
        private async Task<bool> DownloadFirmware(int sessionId)
        {
            try
            {
                // The session is rechecked at each point after an await or before sending, so an
                // attempt already ended by DownloadResult never starts LocalUpdate.
                if (!_DownloadSessionGate.IsActive(sessionId))
                {
                    return false;
                }

                Intent intent = new Intent(PERMISSION_UPDATE);
                intent.putExtra("state", true);
                mHostForm.sendBroadcast(intent);

                _isDownloading = true;

                // Communication method 1 takes the CAN branch and any other value takes the serial
                // one.
                bool currentIsCan = mHostForm.GetCommunicationMethod() == 1;
                int productType = mHostForm.GetProductType();

                Log.Debug(TAG, "发送固件升级的请求, 当前是否为Can: " + currentIsCan);
                if (!currentIsCan)
                {
                    // Only product type 1 needs a parseable protocol version before a serial
                    // upgrade. Other types go straight to Send485UpdateRequest.
                    if (productType == 1)
                    {
                        _Request485ProtocolVersion = new TaskCompletionSource<string>();
                        Get485CommunicationVersionAsync();
                        string request485ProtocolVersion = await _Request485ProtocolVersion.Task;
                        if (string.IsNullOrEmpty(request485ProtocolVersion))
                        {
                            return false;    // 请求固件升级的协议版本失败
                        }
                        int request485Version = 0;
                        if (!int.TryParse(request485ProtocolVersion, out request485Version))
                        {
                            return false;    // 转换请求固件升级失败
                        }
                        if (!_DownloadSessionGate.IsActive(sessionId))
                        {
                            return false;
                        }
                    }

                    if (!_DownloadSessionGate.IsActive(sessionId))
                    {
                        return false;
                    }
                    _LocalUpdate.Send485UpdateRequest(CRC32_UPDATE_FILE_PATH);
                }
                else
                {
                    // A still-pending completion source is reused, so an earlier unanswered query
                    // and this one resolve the same awaited task.
                    if (_RequestCanProtocolVersion == null || _RequestCanProtocolVersion.Task.IsCompleted)
                    {
                        _RequestCanProtocolVersion = new TaskCompletionSource<string>();
                    }
                    GetCanCommunicationVersionAsync();
                    string requestCanProtocolVersion = await _RequestCanProtocolVersion.Task;
                    if (string.IsNullOrEmpty(requestCanProtocolVersion))
                    {
                        return false;    // 请求固件升级的协议版本失败
                    }
                    int requestCanVersion = 0;
                    if (!int.TryParse(requestCanProtocolVersion, out requestCanVersion))
                    {
                        return false;    // 转换请求固件升级失败
                    }
                    if (!_DownloadSessionGate.IsActive(sessionId))
                    {
                        return false;
                    }

                    // The parsed version is passed on, so LocalUpdate can pick the CAN frame
                    // format. Example: reply "2" gives requestCanVersion 2.
                    _LocalUpdate.SendCanUpdateRequest(CRC32_UPDATE_FILE_PATH, requestCanVersion);
                }
                // True only means the request was handed to LocalUpdate. The final outcome arrives
                // later through DownloadResult.
                return true;
            }
            catch (Exception e) 
            {
                Log.Error(TAG, "升级失败 " + e);
                return false;
            }
        }

        public async Task<bool> StartDownloadFirmware(string filePath)
        {
            // Beginning a new session invalidates the ids of earlier attempts before any file work
            // starts.
            int sessionId = _DownloadSessionGate.Begin();
            _isDownloading = true;
            try
            {
                // A file without the encryption tail gets a tailed copy made. A file that already
                // has one is copied as is over the staged file.
                if (!FileUtil.HasEncryptionTail(filePath))
                {
                    if (!AppendUpdateFileSuffix(filePath, CRC32_UPDATE_FOLDER_PATH, CRC32_UPDATE_FILE_PATH))
                    {
                        DownloadResult(false);
                        return false;
                    }
                }
                else
                {
                    if (File.Exists(CRC32_UPDATE_FILE_PATH))
                    {
                        File.Delete(CRC32_UPDATE_FILE_PATH);
                    }
                    if (!Directory.Exists(CRC32_UPDATE_FOLDER_PATH))
                    {
                        Directory.CreateDirectory(CRC32_UPDATE_FOLDER_PATH);
                    }
                    File.Copy(filePath, CRC32_UPDATE_FILE_PATH);
                }

                // If the session was superseded while staging, this returns false without
                // reporting a result, leaving reporting to whoever owns the current session.
                if (!_DownloadSessionGate.IsActive(sessionId))
                {
                    return false;
                }

                bool started = await DownloadFirmware(sessionId);
                if (!started)
                {
                    // Every early failure of the start path ends in DownloadResult(false), so the
                    // form and broadcast state are reset just as for a failed upgrade.
                    DownloadResult(false);
                }

                return started;
            }
            catch (Exception e)
            {
                Log.Error(TAG, "准备升级文件失败: " + e);
                DownloadResult(false);
                return false;
            }
        }

        /// <summary> 升级文件副本上追加尾部加密信息 </summary>
        /// <returns></returns>
        public bool AppendUpdateFileSuffix(string sourceFilePath, string targetFolder, string targetFile)
        {
            try
            {
                if (!File.Exists(sourceFilePath))
                {
                    return false;
                }

                // The tail is computed from the source, so it can identify whether the staged copy
                // already came from the same file.
                byte[] encryptionTail = FileUtil.GetUpdateFileEncryptionTail(sourceFilePath);
                if (!Directory.Exists(targetFolder))
                {
                    Directory.CreateDirectory(targetFolder);
                }
                // A staged file whose tail differs is from another firmware and is replaced. A
                // matching one is kept and reused without copying.
                if (File.Exists(targetFile) && !FileUtil.EqualUpdateFileTail(targetFile, encryptionTail))
                {
                    // 删除之前的升级文件
                    File.Delete(targetFile);
                }

                if (!File.Exists(targetFile))
                {
                    // 拷贝升级文件
                    File.Copy(sourceFilePath, targetFile);
                    // Any attribute other than Normal on the fresh copy is reset before the tail
                    // is appended.
                    if (File.GetAttributes(targetFile) != FileAttributes.Normal)
                    {
                        File.SetAttributes(targetFile, FileAttributes.Normal);
                    }
                    // 追加加密信息
                    FileUtil.AppendFileBytes(targetFile, encryptionTail);
                }

                return true;
            }
            catch
            {
                // Any I/O exception becomes false, which StartDownloadFirmware turns into
                // DownloadResult(false).
                return false;
            }
        }

        /*
         * 获取软件版本按钮,EDT线程
         */
        internal void ReadSwVersion()
        {
            mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_SYSTEM_INFO, 5, TAG, (Object result) => {
                return PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result), "protocol", "P_SYS_INFO");
            }, (cmd, result) => {
                Dictionary<string, string> data = (Dictionary<string, string>)result;
                // The keys are indexed directly, unlike GetVersionAfterUpgradeSuccess, so a reply
                // lacking softVer or firmware throws inside the callback.
                _form.UpdateTbSwVersion(data[SW_VERSION_KEY], data[FW_VERSION_KEY]);
            }, (cmd) => {
                _form.runOnUiThread(() => {
                    CustomMessageBox.Show(_form._Translation["request_fail"], _form._Translation["notice"], _form._Translation["ok"], System.Windows.Forms.MessageBoxIcon.Error);
                });
            }, 3, 2000));
        }

        /*
         * 请求下载时的获取软件版本,EDT线程
         */
        internal void DownloadReadSwVersion()
        {
            mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_SYSTEM_INFO, 5, TAG, (Object result) => {
                return PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result), "protocol", "P_SYS_INFO");
            }, (cmd, result) => {
                Dictionary<string, string> data = (Dictionary<string, string>)result;
                // Same query as ReadSwVersion, but the result goes to the upgrade area of the form
                // instead of the version text box.
                _form.UpdateUpgradeSwVersion(data[SW_VERSION_KEY], data[FW_VERSION_KEY]);
            }, (cmd) => {
                _form.runOnUiThread(() => {
                    CustomMessageBox.Show(_form._Translation["request_fail"], _form._Translation["notice"], _form._Translation["ok"], System.Windows.Forms.MessageBoxIcon.Error);
                });
            }, 3, 2000));
        }

        /*
         * 系统监控按钮,EDT线程
         */
        internal bool ConnectSerialPort()
        {
            // Reports the cached flag from the last serialPortStateChange without querying the
            // port.
            return _IsConnect;
        }
    }
}
