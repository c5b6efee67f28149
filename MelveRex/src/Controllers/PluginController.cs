/*
 * Runs the real-time monitoring tab for an energy-storage battery system and drives its RS485/232
 * or CAN link. A System.Timers.Timer is the heartbeat. On each tick, RequestCellInfoOnce queues
 * five JSON requests through the host's priority-command queue; in polling mode the tick first
 * moves the host to the next pack address. Reply predicates test the parsed dictionary, and the
 * success and failure callbacks feed _receiveDataStatusHandler, update the form and, on a
 * P_SYS_CFG reply, resynchronise the board clock. Host callbacks and broadcasts (connect, unplug,
 * sleep, firmware update, language, hardware) start or stop the timer through StartMonitoring,
 * which rebroadcasts the monitoring state. Every message box reads its text from _Translation,
 * which ChangeLanguage loads from a CSV chosen by hardware profile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using BMS_PC_Display.Bean;
using BMS_PC_Display.Core;
using BMS_PC_Display.interfaces;
using BMS_PC_Display.Widgets;
using CommonTools;
using CommonTools.Utils;
using MelveRex.Bean;
using MelveRex.Communicate;
using MelveRex.Handler;
using MelveRex.Utils;
using MelveRex.Views;
using Tools.Command;
using Tools.Command.Cmd2;

namespace MelveRex.Controllers
{
	/**
	 * 插件实现类
	 */
	[PluginInfo("MelveRex", "5.4", "tab_realtime_monitoring", "RENNEVEX", true, 10, false)]
	public class PluginController : APlugin, BroadcastReceiver
	{
		private const string TAG = "MelveRex-PluginController";

		/// <summary>
		/// hostFormClosing reads and writes this settings file, whose path is built from a writable
		/// application-data configuration folder.
		/// </summary>
		public static readonly string SystemSettingSavePath =
			CommonTools.COMMON.AppDataDirectory.GetWritableConfigPath("configuration\\System_Setting.xml");

		// 实时监控Action
		private const string REALTIME_ACTION = "com.realtime.brivador";

		// 权限检测相关广播
		private const string PERMISSION_ACTION = "com.brivador.permission";
		/// <summary>
		/// OnReceiver handles these actions; PERMISSION_UPDATE carries a state flag that blocks any
		/// start of monitoring while it is set.
		/// </summary>
		private const string PERMISSION_SLEEP = "com.brivador.sleep";
		private const string PERMISSION_MONITOR = "com.brivador.monitor";
		private const string PERMISSION_UPDATE = "com.brivador.update";

		/** 发送数据 **/
		// 请求查看系统固件和硬件版本
		private const string SEND_REQ_P_SYS_INFO = "{\"protocol\":\"P_SYS_INFO\"}";

		// 请求获取电池信息
		private const string REQUEST_CELL_INFO = "{\"protocol\":\"cellInfo\"}";

		// 请求获取系统参数
		private const string SEND_REQ_P_SYS_CFG = "{\"protocol\":\"P_SYS_CFG\"}";

		// 请求设置系统固件和协议版本
		private const string SET_P_SYS_INFO = "{\"protocol\":\"P_SYS_INFO\",\"key\",\"value\"}";

		// 请求休眠
		private const string REQUEST_SLEEP = "{\"protocol\":\"P_SYS_CFG\",\"RW\":1,\"mode\":\"136\"}";

		// 设置充放电mos状态
		private const string REQUEST_CHARGE_MOS = "{\"protocol\":\"P_SET\",\"RW\":1,\"chg_bq\":\"cmValue\"}";

		/// <summary>
		/// ChangeDischargeMosState replaces the dmValue placeholder with 0 or 1, the same way
		/// ChangeChargeMosState replaces cmValue in the charge template.
		/// </summary>
		private const string REQUEST_DISCHARGE_MOS = "{\"protocol\":\"P_SET\",\"RW\":1,\"dis_bq\":\"dmValue\"}";

		private const string CLEAR_FAULT = "{\"protocol\":\"P_SET\",\"RW\":1,\"clrFault\": 1}";

		/// <summary>
		/// RebootBms sends this, and its reply predicate requires the reply to echo reset as 0.
		/// </summary>
		private const string RESET_DEVICE = "{\"protocol\":\"P_SET\",\"RW\":1,\"reset\":0}";

		/// <summary>
		/// AdjustBoardTime replaces timeValue with the PC's current Unix seconds; the placeholder
		/// is unquoted, so the value is sent as a JSON number.
		/// </summary>
		private const string SET_SYS_CFG_RTC_TIME = "{\"protocol\":\"P_SYS_CFG\", \"RW\": 1, \"time\": timeValue}";

		// 启动监控时广播
		private const string START_MONITORING_ACTION = "com.brivador.start_monitoring";

		// 语言文件夹名称
		private const string LANG_FOLDER = "resources";

		// 语言文件名称
		private const string LANG_FILE = "lang-realtimemonitoring.csv";
		/// <summary>
		/// ChangeLanguage picks this file when the hardware resolves to the R5 profile; every other
		/// known profile uses LANG_FILE.
		/// </summary>
		private const string LANG_FILE_R5 = "lang-realtimemonitoring-r5.csv";

		/// <summary>
		/// Seconds of drift between the board clock and the PC clock that AdjustBoardTime tolerates
		/// before it rewrites the board time.
		/// </summary>
		private const int TIME_VALID_RANGE = 30;

		/// <summary>
		/// The constructor casts this from the base class's mProductTypeForm, and all view updates
		/// in this class go through it.
		/// </summary>
		private ObdatiaRealTimeMonitoringForm mForm;

		/// <summary>
		/// Every dictionary that reaches parseData is passed to this handler to render into mForm.
		/// </summary>
		private DataHandler mDataHandler;

		/// <summary>
		/// Drives the periodic requests. Its Elapsed handler runs on a thread-pool thread and
		/// re-applies mFixRateInterval on every tick.
		/// </summary>
		public System.Timers.Timer mFixRateCellTimer = new System.Timers.Timer();

		// 标示协议是否打开串口
		private bool mIsConnect;

		// 标示是否处于监控电池状态
		private bool mIsMonitoring;

		// 固件升级期间防止启动监控（亮灯）
		private volatile bool _isFirmwareUpdating;

		/// <summary>
		/// Tick period in milliseconds. UpdateSendDataInterval stores seconds times 1000, so 2
		/// becomes 2000.
		/// </summary>
		private int mFixRateInterval = 1;

		/// <summary>
		/// Cleared on the first non-polling tick.
		/// </summary>
		private bool _isFirstIn = true;

		/// <summary>
		/// Tracks the three commands registered in the constructor and raises DataReceivedOvertime,
		/// whose handler clears the view.
		/// </summary>
		private ReceiveDataStatusHandler _receiveDataStatusHandler = new ReceiveDataStatusHandler();

		/** 获取限制范围 **/
		private const string REQUEST_P_W_VOL = "{\"protocol\":\"P_W_VOL\"}";
		/// <summary>
		/// Range requests sent by RequestVolProtect, RequestTProtect, RequestPWT and RequestPWVol.
		/// </summary>
		private const string REQUEST_P_VOL = "{\"protocol\":\"P_VOL\"}";
		private const string REQUEST_P_W_T = "{\"protocol\":\"P_W_T\"}";
		private const string REQUEST_P_T = "{\"protocol\":\"P_T\"}";
		/// <summary>
		/// RequestCellInfoOnce sends this and the heartbeat on every tick; their predicates accept
		/// any reply and their callbacks do nothing.
		/// </summary>
		private const string REQUEST_P_CHG_DIS_CUR = "{\"protocol\":\"P_CHG_DIS_CUR\",\"RW\":0}";
		private const string REQUEST_P_P_HEARTBEAT = "{\"protocol\":\"P_HEARTBEAT\",\"RW\":0}";
		private int _dataReceiveOverTime;
		/// <summary>
		/// 2020年1月1日 00:00:10 (UTC+8); Unix 时间戳
		/// </summary>
		private const long EPOCH_TIMESTAMP = 1577808010;
		/// <summary>
		/// Set on each successful connect and cleared after an unplug; NotifyDeviceEvent looks for
		/// this name among the ports still present.
		/// </summary>
		private string _connectSerialPortName;

		// 通讯方式接口
		private ICommunicate _CommunicateMethod;

		// 当前翻译后的语言
		private Dictionary<string, string> _Translation;

		// 当前设置的语言
		private String _CurrentLanguage;

		// 上次切换设备时使用的语言文件；切换到 Unknown 时沿用上次的文件，避免 Unknown 误映射为 lang-realtimemonitoring.csv
		private string _LastLanguageFile;

		/// <summary>
		/// UtcNow ticks recorded when startOrStopSerialPort opens a port; serialPortStateChange
		/// compares against it to tell a user-started connect from other connects.
		/// </summary>
		private long _LastStartSerialPortTime;

		/// <summary>
		/// When true, each tick targets the next address in Global.EnergyStorageAddressList, and
		/// mPollingIndex holds the current position.
		/// </summary>
		private bool mIsPolling;
		// 添加当前轮询索引
		private int mPollingIndex;

		/// <summary>
		/// Relies on mProductTypeForm already holding an ObdatiaRealTimeMonitoringForm, or the cast
		/// throws InvalidCastException. The three commands registered here are the ones whose
		/// replies RequestCellInfoOnce reports as received or timed out.
		/// </summary>
		public PluginController()
		{
			mForm = (ObdatiaRealTimeMonitoringForm)mProductTypeForm;
			mDataHandler = new DataHandler(mForm);
			mFixRateCellTimer.Elapsed += MFixRateCellTimer_Elapsed;
			_receiveDataStatusHandler.DataReceivedOvertime += _receiveDataStatusHandler_DataReceivedOvertime;
			_receiveDataStatusHandler.AddDataCmd(SEND_REQ_P_SYS_INFO);
			_receiveDataStatusHandler.AddDataCmd(SEND_REQ_P_SYS_CFG);
			_receiveDataStatusHandler.AddDataCmd(REQUEST_CELL_INFO);
			// Publishes this instance through Global.PluginController so other code can reach it.
			Global.PluginController = this;
		}

		private void _receiveDataStatusHandler_DataReceivedOvertime(object sender, EventArgs e)
		{
			Log.Debug(TAG, "接收数据超时啦............清空界面所有显示数据");
			// Called when the status handler reports a timeout on tracked commands; it wipes the
			// displayed values so stale readings do not stay on screen.
			mForm.ClearAllViewData();

		}

		// 添加轮询控制方法
		public void SetPollingMode(bool enable)
		{
			mIsPolling = enable;
			mHostForm.setPolling(enable);
			// Resetting the index means a re-enabled poll starts again at the first address in the
			// list.
			mPollingIndex = 0;

			if (enable)
			{
				Log.Debug(TAG, "启动轮询模式，遍历所有电池包地址");
				if(!mIsMonitoring)
				{
					// Polling uses the same timer, so the timer must be running; if monitoring is
					// already on, nothing is restarted.
					StartMonitoring(true);
				}
			}
			else
			{
				Log.Debug(TAG, "停止轮询模式，恢复单地址监控");
				mPollingIndex = 0;
			}
		}

		private void MFixRateCellTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			try
			{
				// Due to the 100ms rate setting, a single data transmission is considered here, and the dictionary container is not considered.
				Log.Debug(TAG, "请求发送一次获取cell info数据");
				// Re-applying the period here lets StartMonitoring() begin with a 100 ms first
				// tick and then fall back to the configured period.
				if (mFixRateCellTimer.Interval != mFixRateInterval)
				{
					mFixRateCellTimer.Interval = mFixRateInterval;
				}

				// 首次进入定时器时调用商用机协议定时器的方法
				bool bShang = true;

				if (mIsPolling)
				{
					// With an empty list, a polling tick sends nothing at all.
					if (Controllers.Global.EnergyStorageAddressList.Count == 0)
					{
						return;
					}
					// 1. 切换到下一个地址
					if (Global.EnergyStorageAddressList != null &&
						Global.EnergyStorageAddressList.Count > 0)
					{
						// Wraps the index in case the list shrank since the last tick.
						if (mPollingIndex >= Global.EnergyStorageAddressList.Count)
						{
							mPollingIndex = 0;
						}
						int nextAddr = Global.EnergyStorageAddressList[mPollingIndex];
						// An address outside 0..255 skips the switch, but the request below still
						// goes to whatever address the host currently holds.
						if (nextAddr >= 0 && nextAddr <= 255)
						{
							byte tmp = (byte)(nextAddr);
							mHostForm.SetCurrentEnergyStorageDeviceAddress(tmp);
							if (mForm != null)
							{
								mForm.HighlightPackByAddress(tmp);
							}
						}
					}
					
					// 3. 请求当前地址数据
					RequestCellInfoOnce();
					
					// 4. 移动到下一个地址（使用安全循环顺序遍历，避免随机数越界）
					mPollingIndex++;
					// With addresses [3, 7, 9], successive ticks go to 3, 7 and 9, and then back
					// to 3 once the index wraps from 3 to 0.
					if (mPollingIndex >= Global.EnergyStorageAddressList.Count)
					{
						mPollingIndex = 0; // 循环到起始地址
					}
					
					return;
				}
				// 发送请求cell数据
				if (_isFirstIn || bShang)
				{
					if (_isFirstIn)
					{
						_isFirstIn = false;
					}
					// bShang is set true above, so every non-polling tick sends one request batch;
					// _isFirstIn only records that the first tick has happened.
					RequestCellInfoOnce();
				}
			}
			catch (Exception error) {
	            // The exception is logged and the timer is not stopped, so the next tick runs as
	            // usual.
	            Log.Error(TAG, "UNHANDLED EXCEPTION in Timer: " + error);
	        }
		}

		public override string ModuleName => "实时监控";

		// UI实现接口, 必须继承, 长度和显示相关
		public override IProductTypeForm getForm()
		{
			// Returns a new form on each call; the instance this controller uses is the one cast
			// from mProductTypeForm in the constructor.
			return new ObdatiaRealTimeMonitoringForm();
		}

		// 切换产品监听回调, 必须继承, 监听后由UI刷新数据
		public override void tabSelected(int from)
		{
			Log.Debug(TAG, "tabSelected from" + from);
		}

		public override void NotifyDeviceEvent(bool flag)
		{
			// Acts only on a removal event while a port name is remembered, comparing that name
			// with the OS port list to see whether this device was the one unplugged.
			if (!flag && !string.IsNullOrEmpty(_connectSerialPortName)) // 断开串口连接
			{
				Log.Debug(TAG, "检测到有外挂设备断开连接,判断是否是已连接的串口");
				var serialPortNames = SerialPort.GetPortNames();
				var isMatchSerialPort = false;
				foreach (var serialPortName in serialPortNames)
				{
					if (serialPortName.Equals(_connectSerialPortName))
					{
						isMatchSerialPort = true;
						break;
					}
				}

				// If the port is still listed, another device was removed and the connection stays
				// up.
				mIsConnect = isMatchSerialPort;
				
				if (isMatchSerialPort == false)
				{
					// 正常监控情况，直接断开串口
					var isStartMonitoring = StartMonitoring(false);
					mForm.UpdateSendDataState(isStartMonitoring);
					mHostForm.stopSerialPort();
					_connectSerialPortName = string.Empty;
					// The notice and the port-list refresh run on the UI thread. _Translation must
					// already hold these keys, or the indexer throws KeyNotFoundException.
					mForm.runOnUiThread(() => 
					{
						CustomMessageBox.Show(_Translation["serial_port_disconnected"], _Translation["notice"],
							_Translation["ok"], MessageBoxIcon.Hand);
						mForm.CbSerialPort_Refresh();
					});
				}
			}
		}

		// 是否含有串口功能, 如果有串口功能, 协议控制串口的开启和关闭自动连接, 没有串口功能,需要自行处理
		public override bool containSerialPortFunction()
		{
			return true;
		}

		// 是否含有插件功能, 主程序显示判断
		public override bool containPluginFunction()
		{
			return true;
		}

		public override byte[] GetCompleteJsonSuffix()
		{
			// Byte sequence that ends a complete JSON reply, finishing with CR LF; OnStart hands
			// it to the host as json_suffix when its product and method condition holds.
			return new byte[] { 0x7d, (byte)'\r', (byte)'\n' };
		}

		public override void hostFormClosing()
		{
			base.hostFormClosing();
			// A missing or unreadable file yields null and is replaced with defaults, so closing
			// writes defaults plus the current port fields.
			SystemSetting systemSetting = MelveRex.Utils.XmlUtil.Deserialize2FromFile<SystemSetting>(SystemSettingSavePath);
			if (systemSetting == null) systemSetting = new SystemSetting();
			// Port name, baud rate and interval index go to the Serial section for RS485/232 and
			// to the Can section otherwise, so each method keeps its own last values.
			if (MelveRex.Controllers.Global.CommunicationMethod == (byte)CommunicationMethod.RS485_232)
			{
				systemSetting.Serial.SerialPortName = mForm.GetSerialPortName();
				systemSetting.Serial.Baudrate = mForm.GetBaudRate();
				systemSetting.Serial.IntervalIndex = mForm.GetIntervalIndex();
			}
			else
			{
				systemSetting.Can.CanportName = mForm.GetSerialPortName();
				systemSetting.Can.Baudrate = mForm.GetBaudRate();
				systemSetting.Can.IntervalIndex = mForm.GetIntervalIndex();
			}

			bool isSerializeSuccessed = MelveRex.Utils.XmlUtil.Serialize2File(systemSetting, SystemSettingSavePath);

			Log.Debug(TAG, "保存系统设置是否成功: " + isSerializeSuccessed);
		}

		// 更新当前界面的语言
		public override void ChangeLanguage(string lang)
		{
			Log.Debug(TAG, "ChangeLanguage: " + lang);
			// 每次都重新读, 不保存前一次的内容
			_CurrentLanguage = lang;
			// 切换语言当翻译文件
			HardwareProfile profile = HardwareProfileResolver.Resolve(mHostForm.getHardware());
			string languageFile;
			// Unknown hardware keeps the last file used; if no file has been used yet, LANG_FILE
			// is the fallback.
			if (profile == HardwareProfile.Unknown)
			{
				languageFile = _LastLanguageFile ?? LANG_FILE;
				Log.Debug(TAG, "ChangeLanguage: Unknown hardware, keep last languageFile: " + languageFile);
			}
			else
			{
				languageFile = profile == HardwareProfile.R5 ? LANG_FILE_R5 : LANG_FILE;
				_LastLanguageFile = languageFile;
			}
			// The path is built from the process working directory, not from the assembly's
			// location.
			_Translation = CsvUtil.ReadLanguageFile(Path.Combine(Directory.GetCurrentDirectory(), LANG_FOLDER, languageFile), lang);
			// When the file yields no entries, the view and Param keep their previous texts, even
			// though _CurrentLanguage has already been updated.
			if (_Translation == null || _Translation.Count == 0)
			{
				Log.Warn(TAG, $@"当前中英文件不存在, 不进行翻译");
				return;
			}

			mForm.ChangeViewLanguage(_Translation);
			Param.ChangeLanguage(_Translation);
		}

		// 更换产品类型, 同时修改顶部界面的版本号
		public override void HardwareChanged(string hardware)
		{
			HardwareProfile profile = HardwareProfileResolver.Resolve(hardware);
			Log.Debug(TAG, "HardwareChanged: hardware=\"" + hardware + "\" profile=" + profile);
			if (profile == HardwareProfile.Unknown)
			{
				Log.Debug(TAG, "HardwareChanged: Unknown, skip ApplyHardwareProfile");
			}
			else
			{
				mForm.ApplyHardwareProfile(profile);
				mForm.ResetProgressBarAfterHardware();
			}

			// 硬件类型变化会刷新当前语言文件, 这里需要重新翻译一次
			if (!string.IsNullOrEmpty(_CurrentLanguage))
			{
				// Translates again because the new profile may map to a different CSV; this is
				// skipped until ChangeLanguage has run once.
				ChangeLanguage(_CurrentLanguage);
			}
		}

		public void OnReceiver(Intent intent)
		{
			string action = intent.getAction();
			Log.Debug(TAG, "接收到广播: " + action);
			if (REALTIME_ACTION.Equals(action))
			{
				// The stop-send extra is only logged; this action stops monitoring whatever its
				// value.
				bool stop = (bool)intent.getExtra("stop-send");
				Log.Debug(TAG, "接受到停止发送数据的广播: clearCommunicateTime: " + stop);
				var isMonitoring = StartMonitoring(false);
				mForm.UpdateSendDataState(isMonitoring);
			}
			else if (PERMISSION_SLEEP.Equals(action))
			{
				Log.Debug(TAG, "接收到休眠广播");
				// need_send defaults to true. When it is false, RequestSleep only stops the timer
				// and clears the queue, without sending the sleep command.
				bool needSend = (bool)intent.getExtra("need_send", true);
				RequestSleep(needSend);
				var isMonitoring = StartMonitoring(false);
				mForm.UpdateSendDataState(isMonitoring);
			}
			else if (PERMISSION_MONITOR.Equals(action))
			{
				bool state = (bool)intent.getExtra("state");
				StartMonitoring(state);
				mForm.UpdateSendDataState(state);
			}
			else if (PERMISSION_UPDATE.Equals(action))
			{
				bool state = (bool)intent.getExtra("state", false);
				// The flag is set before StartMonitoring so that a start request during an update
				// is refused. When the update ends, it is cleared before the restart so the
				// restart is not blocked.
				_isFirmwareUpdating = state;
				// Without an open port the flag is still recorded, but monitoring is left as it
				// is.
				if (mIsConnect)
				{
					StartMonitoring(!state);
					mForm.UpdateSendDataState(!state);
					Log.Debug(TAG, "接收到升级广播, state: " + state);
				}
			}
		}

		/// <summary>
		/// String data is ignored; this plugin works only through the dictionary overload.
		/// </summary>
		public override void parseData(string portName, string data)
		{
		}

		// 主程序解析完数据后回调相关插件, 该处回调为字典数据, 由协议自行过滤
		public override void parseData(string portName, Dictionary<string, string> data)
		{
			mDataHandler.HandleData(portName, data);
		}

		public override void serialPortStateChange(bool isConnect, string serialportName, string serialportBaudRate)
		{
			// 需要清除存储空间容器, 防止下次启动出现问题
			base.serialPortStateChange(isConnect, serialportName, serialportBaudRate);
			Log.Debug(TAG, $"接收到串口数据改变, serialportName: {serialportName} ,isConnect: {isConnect}");
			// mIsConnect mirrors the host's report and decides whether startOrStopSerialPort opens
			// or closes the port.
			mIsConnect = isConnect;
			// The name is stored only on connect; on disconnect the old name is kept for
			// NotifyDeviceEvent unless that method has already cleared it.
			if (isConnect) _connectSerialPortName = serialportName;
			mForm.UpdateSerialPortState(isConnect);

			if (isConnect)
			{
				// Ties the host's priority-command processing to the connection state: started on
				// connect, stopped on disconnect.
				mHostForm.StartPriorityCommand();
				mForm.ShowProgressBarLoading();
			}
			else
			{
				mHostForm.StopPriorityCommand();
				mForm.ResetProgressBar();
			}
			if (Controllers.Global.ProductType == (byte)ProductType.StorageProduct && isConnect)
			{
				// Ticks are 100 ns. A connect reported 800 ms after the open call gives 8,000,000
				// ticks, under 2000 ms, so the search form opens. With no prior open call the
				// stamp is 0 and the span is huge.
				var time = new TimeSpan(DateTime.UtcNow.Ticks - _LastStartSerialPortTime);
				Log.Debug(TAG, $@"启动储能设备查询的时间: {time.TotalMilliseconds} ,_LastStartSerialPortTime: {_LastStartSerialPortTime}");
				if (time.TotalMilliseconds < 2000) // 用户点击搜索按钮时才会启动串口
				{
					mForm.ShowDeviceSearchForm();
				}

				mForm.EnabledSearchButton(isConnect);
			}

			if (Controllers.Global.ProductType == (byte)ProductType.StorageProduct && !isConnect)
			{
				mForm.EnabledSearchButton(isConnect);
			}
		}

		public override void tabUnSelected(int to)
		{
		}

		// 设置插件需要使用的数据
		public override void OnStart()
		{
			base.OnStart();
			InitHostVersion();
			IntentFilter myIntentFilter = new BMS_PC_Display.Bean.IntentFilter();
			myIntentFilter.addAction(REALTIME_ACTION);
			myIntentFilter.addAction(PERMISSION_ACTION);
			myIntentFilter.addAction(PERMISSION_SLEEP);
			myIntentFilter.addAction(PERMISSION_UPDATE);

			// Registers for the actions added above, so OnReceiver receives them.
			mHostForm.registerReceiver(this, myIntentFilter);
			// Fixes the product type to storage product and the link to RS485/232; the rest of the
			// class branches on these globals.
			Global.ProductType = (byte)ProductType.StorageProduct;
			mHostForm.SetProductType((int)ProductType.StorageProduct);
			Log.Debug(TAG, $@"选择的产品类型为: {Controllers.Global.ProductType}");

			Controllers.Global.CommunicationMethod = (byte)CommunicationMethod.RS485_232; // 通讯方式
			_CommunicateMethod = new _485_232Info();
			Log.Debug(TAG, $@"选择的通讯方式为: {Controllers.Global.CommunicationMethod}");
			mHostForm.SetCommunicationMethod(Controllers.Global.CommunicationMethod);

			mForm.InitSerialPortView();
			if ((Controllers.Global.ProductType == (byte)ProductType.UserProduct) && (Controllers.
				Global.CommunicationMethod ==
				(byte)CommunicationMethod.RS485_232))
			{
				mHostForm.SetCommunicationParameter("json_suffix", GetCompleteJsonSuffix());
			}
		}

		private string GetThisPluginVersion(List<BMS_PC_Display.Core.IPlugin> visiblePluginList)
		{
			// Falls back to 1.0 when the list is null or when no visible plugin shares this
			// plugin's NameCN.
			if (visiblePluginList == null)
			{
				return "1.0";
			}

			foreach (var iPlugin in visiblePluginList)
			{
				if (PluginInfo.NameCN.Equals(iPlugin.PluginInfo.NameCN))
				{
					return iPlugin.PluginInfo.Version;
				}
			}

			return "1.0";
		}

		private int[] SplitPluginVersion(string data)
		{
			// Reads only the first two dot-separated parts; a part that is missing or not an
			// integer becomes 1. For example, 5.4.2 gives [5,4], while 5 and 5.x both give [5,1].
			// A null string throws at Split, before the try.
			int[] result = new[] { 0, 0 };
			string[] versionList = data.Split('.');
			for (int i = 0; i < 2; i++)
			{
				try
				{
					result[i] = int.Parse(versionList[i]);
				}
				catch (Exception e)
				{
					Log.Error(TAG, $@"分割插件版本错误: {data}");
					result[i] = 1; // 左右兼容
				}
			}

			return result;
		}

		public string GetHostVersion()
		{
			return mHostForm.GetHostVersion().ToString();
		}

		private void InitHostVersion()
		{
			var visiblePluginList = mHostForm.GetVisiblePluginInfoList();
			int[] thisPluginVersion = SplitPluginVersion(GetThisPluginVersion(visiblePluginList));
			int[] hostVersion = SplitPluginVersion(GetHostVersion());
			// The shown version is V plus the host major, then the larger of the host minor and
			// the biggest major-version gap between this plugin and any other visible plugin. With
			// host 5.4, this plugin 5.4 and another plugin at 10.1, the gap of 5 beats 4, giving
			// V5.5.
			int maxSubVersion = hostVersion[1];
			int sumSubVersion = 0;
			// Unlike GetThisPluginVersion, this loop needs a non-null list.
			foreach (var iPlugin in visiblePluginList)
			{
				Log.Debug(TAG, "Name: " + iPlugin.PluginInfo.NameCN + " ,Version:" + iPlugin.PluginInfo.Version +
							   " ,Index:" + iPlugin.PluginInfo.Index);
				//主程序版本主版本以功能最多的那个插件为标准，其他插件主版本号和当前插件不允许相差过大，比如5.x，主程序与其他插件允许使用5.y，
				//其中y超过x3,会产生主版本变更，
				//主程序次版本以最大的那个编译版本为准
				if (!PluginInfo.NameCN.Equals(iPlugin.PluginInfo.NameCN))
				{
					int[] otherVersion = SplitPluginVersion(iPlugin.PluginInfo.Version);
					maxSubVersion = Math.Max(maxSubVersion, Math.Abs(otherVersion[0] - thisPluginVersion[0]));
					sumSubVersion += Math.Abs(otherVersion[1] - thisPluginVersion[1]);
				}
			}

			string showVersion = $@"V{hostVersion[0]}.{maxSubVersion}";

			mHostForm.SetDisplayVersion(showVersion);
		}

		/**********************************自定义方法************************************/
		public ICommunicate CommunicateMethod => _CommunicateMethod;
		
		// 标记防止并发调节时间
		private object _AdjustRtcLock = new object();

		// 记录上一个电池的id
		private string _LastIdentifier = "";

		// BMS 板子时间调整
		private void AdjustBoardTime(string identifier, string boardTimeStr)
		{
			// 使用锁，防止由于发送 P_SYS_CFG 过于频繁导致命令发送失败或者调整两次的问题
			lock (_AdjustRtcLock)
			{
				Log.Debug(TAG, $@"调整bms板子的时间, identifier: {identifier} ,_LastIdentifier: {_LastIdentifier}");
				try
				{
					// boardTime is in Unix seconds, taken from the P_SYS_CFG reply; a non-numeric
					// value throws and is handled by the catch below.
					long boardTime = long.Parse(boardTimeStr);
					long timeNowSec = (long)((DateTime.Now.ToUniversalTime() -
											  new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc))
						.TotalSeconds);
					Log.Debug(TAG, $@"AdjustBoardTime, boardTime: {boardTime} ,timeNowSec: {timeNowSec} ,diff: {Math.Abs(timeNowSec - boardTime)}");
					// With the board at 1,700,000,000 and the PC at 1,700,000,020, the 20 s gap is
					// within 30 and nothing is sent. At 1,700,000,040 the 40 s gap moves on to the
					// checks below.
					if (Math.Abs(timeNowSec - boardTime) <= TIME_VALID_RANGE)
					{
						Log.Debug(TAG, $@"bms 启动时间没有时间差, 不用设置");
						_LastIdentifier = identifier;
						return;
					}

					// A board time below EPOCH_TIMESTAMP is never overwritten, however far off it
					// is.
					if (boardTime < EPOCH_TIMESTAMP)
					{
						Log.Debug(TAG, $@"bms 启动时间没有超过10s, 不允许设置");
						return;
					}

					// The PC's current UTC seconds replace the placeholder, so the board is set to
					// PC time.
					string cmd = SET_SYS_CFG_RTC_TIME.Replace("timeValue", "" + timeNowSec);
					mHostForm.SendPriorityCommand(new PriorityCommand(cmd, 0, TAG,
						result =>
						{
							if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result),
								    "protocol",
								    "P_SYS_CFG"))
							{
								return true;
							}

							return false;
						}, (cmd, result) =>
						{
							Log.Debug(TAG, "自动更新rtc时间成功");
							// 成功后先将该 identify 保存下来
							_LastIdentifier = identifier;
						}, cmd =>
						{
							// 不成功需要重试时, 判断此时的 id 是否和上一次是一样的, 不一样的话保存下来
							if (!string.Equals(_LastIdentifier, identifier))
							{
								_LastIdentifier = identifier;
							}
						}, 3, 2000));
				}
				catch (Exception e)
				{
					Log.Error(TAG, "调整时间失败, ex: " + e);
					// 不成功需要重试时, 判断此时的 id 是否和上一次是一样的, 不一样的话保存下来
					if (!string.Equals(_LastIdentifier, identifier))
					{
						_LastIdentifier = identifier;
					}
				}
			}
		}

		private void RequestVolProtect()
		{
			Log.Debug(TAG, "请求发送获取串保护数值范围");
			// Queues a P_VOL read. The reply only has to echo the protocol name, and the success
			// callback does nothing with the values.
			mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_P_VOL, 1, TAG,
				result =>
				{
					if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result),
						    "protocol",
						    "P_VOL"))
					{
						Log.Debug(TAG, "解析 P_VOL 成功");
						return true;
					}

					return false;
				}, (cmd, result) => { }, null, 3, 2000));
		}

		public void RequestTProtect()
		{
			Log.Debug(TAG, "请求发送获取温度保护数值范围");
			// Follows the same pattern as RequestVolProtect, for P_T.
			mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_P_T, 1, TAG,
				result =>
				{
					if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result),
						    "protocol",
						    "P_T"))
					{
						return true;
					}

					return false;
				}, (cmd, result) => { }, null, 3, 2000));
		}

		public void RequestPWT()
		{
			Log.Debug(TAG, "请求发送获取温度告警数值范围");
			// Follows the same pattern as RequestVolProtect, for P_W_T.
			mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_P_W_T, 1, TAG,
				result =>
				{
					if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result),
						    "protocol",
						    "P_W_T"))
					{
						return true;
					}

					return false;
				}, (cmd, result) => { }, null, 3, 2000));
		}

		private void RequestPWVol()
		{
			Log.Debug(TAG, "请求发送获取串告警数值范围");
			// Follows the same pattern as RequestVolProtect, for P_W_VOL.
			mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_P_W_VOL, 1, TAG,
				result =>
				{
					Log.Debug(TAG, "判断P_W_VOL 是否处理");
					if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result),
						    "protocol",
						    "P_W_VOL"))
					{
						return true;
					}

					return false;
				}, (cmd, result) => { }, null, 3, 2000));
		}

		// 该处使用优先级命令, 因为会出现分包和拆包的情况, 需要在网络通讯层进行重试
		// 暂时认为 1s 内不会出现错乱的情况
		private void RequestCellInfoOnce()
		{
			Log.Debug(TAG, "发送请求定时监控");
			// Resets load progress to 0, then queues five commands in order: cellInfo, P_SYS_INFO,
			// P_SYS_CFG, P_CHG_DIS_CUR and heartbeat.
			mForm.UpdateLoadDataProgress(0);
			mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_CELL_INFO, 3, TAG,
				data =>
				{
					// A cellInfo reply is accepted only with more than 5 entries, so a reply
					// holding little beyond the protocol key does not count.
					Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(data);
					// 因为分包问题, 界面是否正常获取不做判断, 只要收到数据就行
					if (PriorityCommand.IsContain(dictionary, "protocol",
						    "cellInfo") &&
					    dictionary.Count > 5)
					{
						string message =
							String.Join(", ", dictionary.Select(kvp => $"{{{kvp.Key}={kvp.Value.ToString()}}}"));
						Log.Debug(TAG, $"发送cellInfo获取数据得到的内容: {message}");
						return true;
					}

					return false;
				}, (cmd, result) =>
				{
					// 如果都不出现异常, 先当作获取成功; 第一次不返回 command, 因为还没开始发第二次 cellInfo
					_receiveDataStatusHandler.ReceiveData((string)cmd);
				}, cmd =>
				{
					// 获取数据失败, 清空数据和状态
					mForm.UpdateLoadDataState(false);
					// cellInfo 获取失败后置
					_receiveDataStatusHandler.OvertimeData((string)cmd);
				}, 3, 2000));
			// A P_SYS_INFO failure clears only the system-info part of the view; success and
			// timeout are reported to the status handler the same way as for cellInfo.
			mHostForm.SendPriorityCommand(new PriorityCommand(SEND_REQ_P_SYS_INFO, 0, TAG,
				result =>
				{
					Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
					// 因为分包问题, 界面是否正常获取不做判断, 只要收到数据就行
					if (PriorityCommand.IsContain(dictionary, "protocol",
						    "P_SYS_INFO") &&
					    dictionary.Count > 5)
					{
						return true;
					}

					return false;
				}, (cmd, result) =>
				{
					// 如果都不出现异常, 先当作获取成功; 第一次不返回 command, 因为还没开始发第二次 cellInfo
					_receiveDataStatusHandler.ReceiveData((string)cmd);
				}, cmd =>
				{
					_receiveDataStatusHandler.OvertimeData((string)cmd);
					mForm.ClearSysInfoViewData();
				}, 3, 2000));
			mHostForm.SendPriorityCommand(new PriorityCommand(SEND_REQ_P_SYS_CFG, 0, TAG, result =>
			{
				Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
				// 因为分包问题, 界面是否正常获取不做判断, 只要收到数据就行
				if (PriorityCommand.IsContain(dictionary, "protocol",
					    "P_SYS_CFG") &&
				    dictionary.Count > 5)
				{
					return true;
				}

				return false;
			}, (cmd, result) =>
			{
				// result is cast to a dictionary. Both time and identifier must be present before
				// the board clock is checked, so a reply missing either one skips AdjustBoardTime.
				string boardTime = string.Empty, identifier = string.Empty;
				var retDic = (Dictionary<string, string>)result;
				if (retDic.TryGetValue("time", out boardTime) &&
				    retDic.TryGetValue("identifier", out identifier))
				{
					AdjustBoardTime(identifier, boardTime);
				}

				// 如果都不出现异常, 先当作获取成功; 第一次不返回 command, 因为还没开始发第二次 cellInfo
				_receiveDataStatusHandler.ReceiveData((string)cmd);
			}, cmd =>
			{
				// 获取数据失败, 清空数据和状态
				mForm.ClearSysCfgViewData();
				_receiveDataStatusHandler.OvertimeData((string)cmd);
			}, 3, 2000));
			// These last two commands accept any reply, and both their callbacks are empty.
			mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_P_CHG_DIS_CUR, 0, TAG, result =>
			{
				return true;
			}, (cmd, result) =>
			{
				// 只需发送不需要处理数据
			}, cmd =>
			{
				// 只需发送不需要处理数据
			}, 3, 2000));
			mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_P_P_HEARTBEAT, 0, TAG, result =>
			{
				return true;
			}, (cmd, result) =>
			{
				// 心跳只需发送不需要处理数据
			}, cmd =>
			{
				// 心跳只需发送不需要处理数据
			}, 3, 2000));
		}

		public void RebootBms()
		{
			// Success needs protocol P_SET and reset echoed as 0; either outcome shows a message
			// on the UI thread.
			mHostForm.SendPriorityCommand(new PriorityCommand(RESET_DEVICE, 5, TAG, result =>
			{
				Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
				// 因为分包问题, 界面是否正常获取不做判断, 只要收到数据就行
				if (PriorityCommand.IsContain(dictionary, "protocol",
					    "P_SET") &&
				    PriorityCommand.IsContain(dictionary, "reset", "0"))
				{
					return true;
				}

				return false;
			}, (cmd, result) => { mForm.runOnUiThread(() => CustomMessageBox.Show(_Translation["reboot_success"],
				_Translation["notice"], _Translation["ok"], MessageBoxIcon.Information)); }, cmd =>
			{
				mForm.runOnUiThread(() => CustomMessageBox.Show(_Translation["reboot_fail"], _Translation["notice"],
					_Translation["ok"], MessageBoxIcon.Error));
			}, 3, 2000));
		}

		/// <summary>
		/// 切换放电mos
		/// </summary>
		/// <param name="state">true 打开, false 关闭</param>
		public void ChangeDischargeMosState(bool state)
		{
			// 因为是关闭放电mos, 所以state的值是相反的
			string cmd = REQUEST_DISCHARGE_MOS.Replace("dmValue", state ? "0" : "1");
			// Accepts any P_SET reply that contains dis_bq, whatever its value; the form's MOS
			// indicator changes only on success.
			mHostForm.SendPriorityCommand(new PriorityCommand(cmd, 5, TAG, result =>
			{
				Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
				// 因为分包问题, 界面是否正常获取不做判断, 只要收到数据就行
				if (PriorityCommand.IsContain(dictionary, "protocol",
					    "P_SET") && dictionary.ContainsKey("dis_bq"))
				{
					return true;
				}

				return false;
			}, (cmd, result) =>
			{
				mForm.UpdateDischargeMosState(state);
				mForm.runOnUiThread(() => CustomMessageBox.Show(_Translation["set_success"], _Translation["notice"],
					_Translation["ok"], MessageBoxIcon.Information));
			}, cmd =>
			{
				mForm.runOnUiThread(() => CustomMessageBox.Show(_Translation["set_fail"], _Translation["notice"],
					_Translation["ok"], MessageBoxIcon.Error));
			}, 3, 2000));
		}

		/// <summary>
		/// 切换充电mos
		/// </summary>
		/// <param name="state">true 打开, false 关闭</param>
		public void ChangeChargeMosState(bool state)
		{
			// 因为充电mos是关闭, 所以state的值是相反的
			string cmd = REQUEST_CHARGE_MOS.Replace("cmValue", state ? "0" : "1");

			// Accepts any P_SET reply that contains chg_bq, whatever its value; the form's MOS
			// indicator changes only on success.
			mHostForm.SendPriorityCommand(new PriorityCommand(cmd, 5, TAG, result =>
			{
				Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
				// 因为分包问题, 界面是否正常获取不做判断, 只要收到数据就行
				if (PriorityCommand.IsContain(dictionary, "protocol",
					    "P_SET") && dictionary.ContainsKey("chg_bq"))
				{
					return true;
				}

				return false;
			}, (cmd, result) =>
			{
				mForm.UpdateChargeMosState(state);
				mForm.runOnUiThread(() => CustomMessageBox.Show(_Translation["set_success"], _Translation["notice"],
					_Translation["ok"], MessageBoxIcon.Information));
			}, cmd =>
			{
				mForm.runOnUiThread(() => CustomMessageBox.Show(_Translation["set_fail"], _Translation["notice"],
					_Translation["ok"], MessageBoxIcon.Error));
			}, 3, 2000));
		}

		/// <summary>
		/// 清除故障
		/// </summary>
		public void ClearFault()
		{
			// Only the protocol name is checked in the reply here.
			mHostForm.SendPriorityCommand(new PriorityCommand(CLEAR_FAULT, 5, TAG, result =>
			{
				Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
				// 因为分包问题, 界面是否正常获取不做判断, 只要收到数据就行
				if (PriorityCommand.IsContain(dictionary, "protocol",
					    "P_SET"))
				{
					return true;
				}

				return false;
			}, (cmd, result) => { mForm.runOnUiThread(() => CustomMessageBox.Show(_Translation["clear_fault_success"], _Translation["notice"],
				_Translation["ok"], MessageBoxIcon.Information)); }, cmd => { mForm.runOnUiThread(() => CustomMessageBox.Show(_Translation["clear_fault_fail"], _Translation["notice"],
				_Translation["ok"], MessageBoxIcon.Error)); }, 3, 2000));
		}

		public void RequestSleep(bool needSendSleep)
		{
			mFixRateCellTimer.Stop(); // 立即停止定时器
			// Clearing the queue drops pending periodic requests, so the sleep command is queued
			// on its own.
			mHostForm.ClearPriorityCommand();
			// With needSendSleep false, the method only halts traffic and returns.
			if (!needSendSleep)
			{
				return;
			}

			mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_SLEEP, 5, TAG, result =>
			{
				Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
				// 因为分包问题, 界面是否正常获取不做判断, 只要收到数据就行
				if (PriorityCommand.IsContain(dictionary, "protocol",
					    "P_SYS_CFG") &&
				    PriorityCommand.IsContain(dictionary, "mode", "136"))
				{
					return true;
				}

				return false;
			}, (cmd, result) =>
			{
				// On success, monitoring stops on the UI thread; StartMonitoring(false) returns
				// false, which selects the remove_line notice.
				mForm.runOnUiThread(() =>
				{
					var isMonitoring = StartMonitoring(false);
					mForm.UpdateSendDataState(isMonitoring);
					if (isMonitoring == false)
					{
						mForm.runOnUiThread(() => CustomMessageBox.Show(_Translation["remove_line"], _Translation["notice"],
							_Translation["ok"], MessageBoxIcon.Information));
					}
					else
					{
						mForm.runOnUiThread(() => CustomMessageBox.Show(_Translation["sleep_fail"], _Translation["notice"],
							_Translation["ok"], MessageBoxIcon.Error));
					}
				});
			}, cmd =>
			{
				mForm.runOnUiThread(() => CustomMessageBox.Show(_Translation["sleep_fail"], _Translation["notice"],
					_Translation["ok"], MessageBoxIcon.Error));
				// 休眠失败, 重新开启计时器
				if (mIsMonitoring)
				{
					mFixRateCellTimer.Start();
					Log.Debug(TAG, "当前处于监控状态,继续发送固定时间间隔请求");
				}
			}, 3, 2000));
		}
		public void UpdateSendDataInterval(int interval)
		{
			Log.Debug(TAG, "设置数据发送周期更新为: " + (interval * 1000));
			// interval is in seconds. If the timer is stopped, the new period takes effect through
			// the Elapsed handler on the first tick after a start.
			mFixRateInterval = interval * 1000;
			if (mFixRateCellTimer.Enabled)
			{
				// 如果计时器已经运行, 需要将时间立即更新
				mFixRateCellTimer.Interval = interval * 1000;
				Log.Debug(TAG, $@"固定时间定时器已经在运行, 修改其运行间隔为: {mFixRateCellTimer.Interval}");
			}
		}

		public bool startOrStopSerialPort(string serialPort, string baudrate)
		{
			// Toggles on mIsConnect, which serialPortStateChange keeps up to date.
			if (mIsConnect)
			{
				mHostForm.stopSerialPort();
			}
			else
			{
				// Stamped before opening so serialPortStateChange can measure the delay until the
				// connect callback.
				_LastStartSerialPortTime = DateTime.UtcNow.Ticks;
				if (Controllers.Global.CommunicationMethod == (byte)CommunicationMethod.RS485_232)
				{
					mHostForm.setSerialPort(serialPort, baudrate);
					mHostForm.startSerialPort();
				}
				else
				{
					CanInfo.TimeSetting info = CanInfo.SearchBaudrate(baudrate);
					// For CAN the port string is split on $, so A$2 gives device A and index 2. A
					// missing or non-numeric second part throws; the baud string is mapped to the
					// Time0 and Time1 values.
					string[] comInfo = serialPort.Split('$');
					mHostForm.startSerialPort(comInfo[0], uint.Parse(comInfo[1]), info.Time0,
						info.Time1);
				}
			}

			return mIsConnect;
		}

		/// <summary>
		/// 防止信号问题或主程序问题，导致轮询界面自动开启了监控
		/// </summary>
		/// <param name="state"></param>
		public bool StartMonitoring(bool state)
		{
			// 固件升级期间由 PERMISSION_UPDATE 全权管理监控（灭灯/恢复灯），
			// 防止协议层 6s IDLE 定时器或其他路径在升级过程中误启监控
			if (state && _isFirmwareUpdating)
			{
				Log.Debug(TAG, "固件升级期间忽略启动监控请求");
				return false;
			}

			if (state)
			{
				Log.Debug(TAG, "开始监控");
				// 不设置定时器时间, 交给定时器
				mFixRateCellTimer.Start();
			}
			else
			{
				Log.Debug(TAG, "停止监控");
				mFixRateCellTimer.Stop();
				// Stopping also clears queued commands, so no request left from the last tick is
				// still sent.
				mHostForm.ClearPriorityCommand();
			}

			mIsMonitoring = state;
			// This broadcast goes out only when the start was not refused above.
			Log.Debug(TAG, $@"发送监控状态改变的广播: {state}");
			// 发送给交互操作界面, 收到广播后会停止启动监控
			Intent intent = new Intent(START_MONITORING_ACTION);
			intent.putExtra("state", state);
			mHostForm.sendBroadcast(intent);
			return mIsMonitoring;
		}

		public bool StartMonitoring()
		{
			// This toggle overload does not check _isFirmwareUpdating and does not clear the queue
			// when it stops, unlike StartMonitoring(bool).
			if (mIsMonitoring)
			{
				mFixRateCellTimer.Stop();
			}
			else
			{
				// A 100 ms first tick sends the first batch quickly; that tick then restores
				// mFixRateInterval.
				mFixRateCellTimer.Interval = 100;
				mFixRateCellTimer.Start();
			}

			mIsMonitoring = !mIsMonitoring;
			Log.Debug(TAG, $"发送监控状态改变的广播: {mIsMonitoring}");
			// 发送给交互操作界面, 收到广播后会停止启动监控
			Intent intent = new Intent(START_MONITORING_ACTION);
			intent.putExtra("state", mIsMonitoring);
			mHostForm.sendBroadcast(intent);
			return mIsMonitoring;
		}

		// 设置相关数据
		public void SetData(string key, string value)
		{
			string cmd = SET_P_SYS_INFO.Replace("key", key)
			    .Replace("value", value);
		}

		internal string[] GetCommunicationPortName()
		{
			return mHostForm.GetCommunicationPortNames();
		}

		/// <summary>
		/// UpdateEnergyStorageAddress replaces replaceValue with the address string it is given.
		/// </summary>
		private const string SET_STORAGE_ADDRESS =
			"{\"protocol\":\"P_SYS_CFG_NEW\", \"RW\":\"1\",\"storageAddress\":\"replaceValue\"}";

		/// <summary>
		/// 更改储能设备的地址
		/// - 更改成功之后, 需要广播给交互操作界面
		/// </summary>
		/// <param name="index">地址, 范围是 1-16</param>
		/// 设置通信地址
		internal void UpdateEnergyStorageAddress(string index)
		{
			//发送工具也只是使用立即设置通信地址
			string cmd = SET_STORAGE_ADDRESS.Replace("replaceValue", index);
			mHostForm.SendPriorityCommand(new PriorityCommand(cmd, 5, TAG, result =>
			{
				Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
				// 因为分包问题, 界面是否正常获取不做判断, 只要收到数据就行

				if (PriorityCommand.IsContain(dictionary, "protocol",
					    "P_SYS_CFG_NEW"))

				{
					// Success requires the reply to echo the same storageAddress, with a null
					// index compared as an empty string; on success the device search form is
					// shown again.
					if (PriorityCommand.IsContain(dictionary, "storageAddress",
						    index ?? ""))
					{
						return true;
					}
				}

				return false;
			}, (cmd, result) => { mForm.ShowDeviceSearchForm(); }, cmd =>
			{
				mForm.runOnUiThread(() => CustomMessageBox.Show(_Translation["set_address_failed"], _Translation["notice"],
					_Translation["ok"], MessageBoxIcon.Error));
			}, 3, 2000));
		}
	}
}
