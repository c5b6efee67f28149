/*
 * Connects the main form, the loaded plugins and one communication object. The constructor loads
 * plugins and reads the product type; init then runs InitPlugins, creates a default communication
 * object if none exists yet, and caches serial port settings. Opening, closing, sending and the
 * priority command queue all go through _CommunicateMethod, which SetCommunicateMethod picks from
 * the method and Global.ProductType. Most of these calls use it without a null check, so it must
 * be created first. Shared state such as hardware, product type and the port-open flag lives in
 * Global, and broadcasts go to receivers whose filter lists the intent's action.
 */
using BMS_PC_Display.Bean;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using BMS_PC_Display.Utils;
using IntentFilter = BMS_PC_Display.Bean.IntentFilter;
using BMS_PC_Display.interfaces;
using CommonTools;
using BMS_PC_Display.View;
using System.Linq;
using SerialPort = System.IO.Ports.SerialPort;
using BMS_PC_Display.Core;
using CommonTools.Utils;
using System.IO;
using Tools.Command.Cmd2;
using BMS_PC_Display.CommunicateHandler.Serialport;
using BMS_PC_Display.CommunicateHandler;
using BMS_PC_Display.CommunicateHandler.Can;

namespace BMS_PC_Display
{
    public class FrmMainController
    {

        private const string TAG = "TAG-FrmMainController ";
        public const string PLUGIN_FOLDER_NAME = "\\plugins\\";
        public const string LOAD_PLUGIN_CONFIG = "plugin-config.xml";
        public const string APP_DEFAULT_NAME = "BMS测试工具";
        public const string APP_ICON_FILE = "app_icon.ico";
        public const string APP_INFO_FILE = "app_info.txt";
        private MainForm mFrmMainForm;
        /// <summary>
        /// PLUGIN_FOLDER_NAME has a backslash on both sides, so the file name can be appended
        /// directly. For example, with a startup path of C:\App the config path is
        /// C:\App\plugins\plugin-config.xml.
        /// </summary>
        private readonly string ABSOLUTE_PLUGIN_FOLDER_PATH = Application.StartupPath + PLUGIN_FOLDER_NAME;
        private readonly string ABSOLUTE_PLUGIN_CONFIG_FILE_PATH = Application.StartupPath + PLUGIN_FOLDER_NAME + LOAD_PLUGIN_CONFIG;
        /// <summary>
        /// Each receiver is a key, so it can be registered only once, with a single filter.
        /// </summary>
        private Dictionary<BroadcastReceiver, IntentFilter> mBroadcastDictionary = new Dictionary<BroadcastReceiver, IntentFilter>();
        /// <summary>
        /// Written by InitPlugins as the OR of every plugin's getIsMultiSerialPort. It decides
        /// which settings XML initData reads, and it is passed to OpenDevice for the JSON serial
        /// implementation.
        /// </summary>
        private bool mIsAnyPluginMultiSerialPort = false;
        private const string ERROR_LOG_FOLDER_NAME = "ErrLog";
        private const string ERROR_LOG_FILE_PREFIX_NAME = "ErrLog";
        private const string ERROR_LOG_FILE_SUFFIX_NAME = ".log";
        private const string PRODUCT_TYPE_FILE_NAME = "product-type.txt";
        /// <summary>
        /// Holds only the first line of product-type.txt. It stays null if the file is missing and
        /// is passed unchanged to each plugin in InitPlugins.
        /// </summary>
        private string mProductType;
        private const string LANG_FOLDER = "resources";
        private const string LANG_FILE = "lang-host.csv";
        /// <summary>
        /// Stays null until SetCommunicateMethod creates an implementation.
        /// </summary>
        private CommunicateHandler.ICommunicate _CommunicateMethod;
        public FrmMainController(MainForm form)
        {
            this.mFrmMainForm = form;
            
            // loadAllPlugins scans the plugin folder, then loadPlugin reads the config file;
            // InitPlugins calls loadPlugin with the same path again.
            PluginLoader.loadAllPlugins(this.mFrmMainForm, ABSOLUTE_PLUGIN_FOLDER_PATH);
            PluginLoader.loadPlugin(ABSOLUTE_PLUGIN_CONFIG_FILE_PATH);
            //product-type.txt
            var productTypeFilePath = Application.StartupPath + "\\" + PRODUCT_TYPE_FILE_NAME;
            if (File.Exists(productTypeFilePath))
            {
                using (var reader = new StreamReader(productTypeFilePath))
                {
                    // Only the first line is used; an empty file gives null.
                    mProductType = reader.ReadLine();
                }
            }
        }
        /// <summary>
        /// The order matters: InitPlugins runs first, so the fallback below only applies if no
        /// communication object exists yet. initData runs last because it reads
        /// mIsAnyPluginMultiSerialPort, which InitPlugins sets.
        /// </summary>
        public void init()
        {
            this.InitPlugins();
            // 没有插件选择产品类型和通信方式时, 使用主程序的默认值: RS-485, 产品类型 0 (JSON 串口)
            if (_CommunicateMethod == null)
            {
                // The product type is settled before the method is chosen, because
                // SetCommunicateMethod picks the serial implementation from Global.ProductType.
                if (Global.ProductType == -1) SetProductType(Global.PRODUCT_TYPE_EXCHANGE_POWER);
                SetCommunicateMethod(Global.CommunicateMethd);
            }
            this.initData();
        }

        /// <summary>
        /// Requires _CommunicateMethod to be set.
        /// </summary>
        public string[] getAvailableSerialPortNames() => _CommunicateMethod.GetAvailablePortNames();

        public void NotifyPluginDeviceEvent(bool connect)
        {
            foreach (var plugin in PluginLoader.getLoadedPluginList())
            {
                plugin.NotifyDeviceEvent(connect);
            }
        }



        /// <summary>
        /// setHardware(string.Empty) resets the hardware profile and notifies plugins, unless it is
        /// already empty. The JSON serial implementation ignores args and gets only the multi-port
        /// flag, while CAN and bytes get args as passed. Any other implementation leaves the result
        /// false, and that result drives both the form and Global.isSerialPortOpen.
        /// </summary>
        public void setSerialPortStart(params object[] args)
        {
            setHardware(string.Empty);
            bool openDeviceResult = false;
            if (_CommunicateMethod is SerialPortJsonCommunicate)
            {
                openDeviceResult = _CommunicateMethod.OpenDevice(new object[] { mIsAnyPluginMultiSerialPort });
            }
            else if (_CommunicateMethod is CanCommunicate)
            {
                openDeviceResult = _CommunicateMethod.OpenDevice(args);
            }
            else if (_CommunicateMethod is SerialPortBytesCommunicate)
            {
                openDeviceResult = _CommunicateMethod.OpenDevice(args);
            }
            mFrmMainForm.startSerialPort(openDeviceResult);
            Global.isSerialPortOpen = openDeviceResult;
        }

        /// <summary>
        /// Tab indexes map to plugins in reverse order: with 3 plugins, tab 0 is plugin 2. An index
        /// of -1 means there was no tab and is skipped.
        /// </summary>
        public void onTabUnSelectedChange(int lastSelectedIndex, int nowSelectedIndex)
        {
            if (lastSelectedIndex > -1)
            {
                PluginLoader.getLoadedPluginList()[PluginLoader.getLoadedPluginCount() - 1 - lastSelectedIndex].tabUnSelected(nowSelectedIndex);
            }
        }

        /// <summary>
        /// Uses the same reversed mapping as onTabUnSelectedChange, so tab selectedIndex goes to
        /// plugin count-1-selectedIndex.
        /// </summary>
        public void onTabSelectedChange(int selectedIndex, int lastSelectedIndex)
        {
            if (selectedIndex > -1)
            {
                PluginLoader.getLoadedPluginList()[PluginLoader.getLoadedPluginCount() - 1 - selectedIndex].tabSelected(lastSelectedIndex);
            }
        }

        public void closeSerialPort()
        {
            // The flag is cleared before the device closes, and queued priority commands are
            // dropped before CloseDevice.
            Global.isSerialPortOpen = false;
            if (_CommunicateMethod != null)
            {
                _CommunicateMethod.ClearPriorityCommand();
                _CommunicateMethod.CloseDevice(null);
            }
            setHardware(string.Empty);
        }

        public void SetProductType(int productType)
        {
            Global.ProductType = productType;
            Log.Debug(TAG, $"产品类型设置为: {productType}");
            // Only product type 0 forces the energy-storage device address to 1; other types leave
            // it as it is.
            if (productType == 0)
            {
                Global.EnergyStorageDeviceAddress = 1;
            }
        }

        public int GetProductType()
        {
            return Global.ProductType;
        }

        public void setHardware(string hardware)
        {
            var normalizedHardware = HardwareProfileResolver.Normalize(hardware);
            // The value is normalized and then compared ordinally. An unchanged value returns
            // early, so the profile is reapplied and plugins are notified only on a real change.
            if (string.Equals(Global.hardware, normalizedHardware, StringComparison.Ordinal))
            {
                return;
            }

            Global.hardware = normalizedHardware;
            var hardwareProfile = HardwareProfileResolver.Resolve(normalizedHardware);
            // Only the bytes serial implementation receives the resolved profile.
            if (_CommunicateMethod is SerialPortBytesCommunicate serialPortBytesCommunicate)
            {
                serialPortBytesCommunicate.ApplyHardwareProfile(hardwareProfile);
            }

            // Uses the whole plugin list rather than only the loaded list, and notifies only
            // plugins derived from APlugin.
            foreach (var plugin in PluginLoader.getWholePluginList())
            {
                if (plugin is APlugin aPlugin)
                {
                    aPlugin.HardwareChanged(normalizedHardware);
                }
            }
        }

        public string getHardware()
        {
            return Global.hardware;
        }

        //通讯方式: 0 - 串口, 1 - Can
        public void SetCommunicateMethod(int method)
        {
            if (Global.CommunicateMethd != method)
            {
                Global.CommunicateMethd = method;
            }
            // A CAN object is created only when the current one is not already CAN, so repeated
            // calls keep it. The serial variants are rebuilt on every call with method 0 and
            // product type 0 or 1. Any other combination, such as method 0 with product type 2,
            // leaves _CommunicateMethod unchanged.
            if (method == 1 && !(_CommunicateMethod is CanCommunicate))
            {
                _CommunicateMethod = new CanCommunicate();
            }
            else if (method == 0 && Global.ProductType == 0)
            {
                _CommunicateMethod = new SerialPortJsonCommunicate(mFrmMainForm);
            }
            else if (method == 0 && Global.ProductType == 1)
            {
                _CommunicateMethod = new SerialPortBytesCommunicate();
            }
        }

        public int GetCommunicateMethod()
        {
            return Global.CommunicateMethd;
        }

        public bool getIsStartSerialPortOPpen()
        {
            return _CommunicateMethod.IsCommunicateStart();
        }

        public bool isSerialPortOpen(string portName)
        {
            return _CommunicateMethod.IsPortOpen(portName);
        }


        /// <summary>
        /// Multi-port plugins read the multi-port settings file and others read
        /// SingleSerialPortSetting.xml, both under the data root. Each entry is cached through
        /// SerialPortConfig.builder, which skips names it already holds.
        /// </summary>
        private void initData()
        {
            List<SerialPortModel> serialPortModels = null;
            if (mIsAnyPluginMultiSerialPort)
            {
                serialPortModels = XmlUtil.parseSerialPortXml(Path.Combine(CommonTools.COMMON.AppDataDirectory.DataRoot, MultiSerialPortSelectForm.MULTI_PORT_SERIAL_PORT_SETTING_XML_FILE_NAME), false);
            }
            else
            {
                serialPortModels = XmlUtil.parseSerialPortXml(Path.Combine(CommonTools.COMMON.AppDataDirectory.DataRoot, "SingleSerialPortSetting.xml"), true);
            }
            foreach (var serialPortModel in serialPortModels)
            {
                SerialPortConfig.builder(serialPortModel.SerialPort, serialPortModel.BaurdRate);
            }
        }

        public void sendDataBySerialPort(string portName, string data)
        {
            this._CommunicateMethod.SendDataWithoutchrysanthemum2(portName, data);
        }

        /// <summary>
        /// This overload only logs an error; nothing is sent.
        /// </summary>
        public void sendDataBySerialPort(string portName, byte[] buffer, int offset, int count)
        {
            CommonTools.Log.Error(TAG, $"sendDataBySerialPort() 该接口已被废弃....");
        }

        public void EnqueuePriorityCommand(PriorityCommand priorityCommand)
        {
            // Without a port name, the implementation chooses the target.
            _CommunicateMethod.SendData(priorityCommand);
        }

        public void EnqueuePriorityCommand(string portName, PriorityCommand priorityCommand)
        {
            _CommunicateMethod.SendData(portName, priorityCommand);
        }

        public void StopPriorityCommand()
        {
            _CommunicateMethod.StopPriorityCommand();
        }
        public void StartPriorityCommand()
        {
            _CommunicateMethod.StartPriorityCommand();
        }

        public void ClearPriorityCommand()
        {
            _CommunicateMethod.ClearPriorityCommand();
        }

        public bool GetIsMultiSerialPort()
        {
            return mIsAnyPluginMultiSerialPort;
        }

        /// <summary>
        /// Each plugin is set up in turn: host data, menu items, tab pages, the capability flags,
        /// the product type, then OnStart. An exception skips only the rest of that plugin, so
        /// menus or tabs it added before failing stay in place.
        /// </summary>
        public void InitPlugins()
        {
            PluginLoader.loadPlugin(ABSOLUTE_PLUGIN_CONFIG_FILE_PATH);
            bool tempIsMultiPort = false;
            bool containSerialPortPlugin = false;
            bool hasHostPlugin = false;
            foreach (IPlugin basePlugin in PluginLoader.getLoadedPluginList())
            {
                try
                {
                    basePlugin.initDataAboutHost();
                    //初始化菜单
                    if (basePlugin.ChildMenuNodes.Count != 0)
                    {
                        for (int k = 0; k < basePlugin.ChildMenuNodes.Count; k++)
                        {
                            CustomMenuItem customMenuItem = basePlugin.ChildMenuNodes.ElementAt(k);
                            // A display type of 0 gives Image, 1 gives Text, and any other value
                            // gives ImageAndText. The created item is stored back on the menu
                            // entry.
                            ToolStripItem menuItem = mFrmMainForm.insertMenuTab(customMenuItem.getMenuName(), customMenuItem.getIconImage(), customMenuItem.getMenuForm(), customMenuItem.getMenuClickEventHandler(), customMenuItem.getDisplayType() == 0 ? ToolStripItemDisplayStyle.Image : customMenuItem.getDisplayType() == 1 ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText);
                            customMenuItem.setToolStripItem(menuItem);
                        }
                    }
                    //初始化页面
                    if (basePlugin.ChildNodes.Count != 0)
                    {
                        for (int j = 0; j < basePlugin.ChildNodes.Count; j++)
                        {
                            // Every child form of one plugin is inserted with the same module
                            // name, index and TAG. Each node must be a Form or the cast throws and
                            // the plugin is skipped.
                            mFrmMainForm.InsertTabPage(basePlugin.ModuleName, basePlugin.PluginInfo.Index, basePlugin.PluginInfo.TAG, (Form)basePlugin.ChildNodes.ElementAt(j));
                        }
                    }
                    // These ORs short-circuit: once a flag is true, the check is no longer called
                    // for later plugins.
                    containSerialPortPlugin = containSerialPortPlugin || basePlugin.containSerialPortFunction();
                    hasHostPlugin = hasHostPlugin || basePlugin.containPluginFunction();
                    // The non-short-circuit | means getIsMultiSerialPort is called on every plugin
                    // that gets this far.
                    tempIsMultiPort = basePlugin.getIsMultiSerialPort() | tempIsMultiPort;
                    basePlugin.setProductType(mProductType);
                    basePlugin.OnStart();
                }
                catch (Exception e)
                {
                    Log.Error(TAG, $"插件初始化失败, 已跳过: {(basePlugin == null ? "unknown" : basePlugin.ModuleName)} , 原因: {e.Message}");
                }
            }

            // The field is written only after the loop, so it reflects every plugin that reached
            // this point.
            mIsAnyPluginMultiSerialPort = tempIsMultiPort;
            // 如果工具中既包含串口的功能,也包含通用插件的功能,则隐藏工具主界面顶部的 访问串口按钮 和 快捷命令 按钮, 反之不隐藏
            if (containSerialPortPlugin && hasHostPlugin)
            {
                mFrmMainForm.hideTopToolStrip();
            }
            else
            {
                mFrmMainForm.showTopToolStrip();
            }
            // The second pass runs only after every plugin has started and the toolbar state is
            // set.
            foreach (IPlugin basePlugin in PluginLoader.getLoadedPluginList())
            {
                try
                {
                    basePlugin.OnAllPluginInitComplete();
                }
                catch (Exception e)
                {
                    Log.Error(TAG, $"插件 OnAllPluginInitComplete 失败, 已跳过: {(basePlugin == null ? "unknown" : basePlugin.ModuleName)} , 原因: {e.Message}");
                }
            }
        }

        public void SetCommunicateParameter(object key, object value)
        {
            // The null-conditional calls mean both methods do nothing, or return null, before a
            // communication object exists.
            _CommunicateMethod?.SetParameter(key, value);
        }

        public string[] GetCommunicationPortNames()
        {
            return _CommunicateMethod?.GetCommunicationPortNames();
        }

        /// <summary>
        /// 广播相关
        /// </summary>
        /// <param name="intent"></param>
        public void sendBroadcast(Intent intent)
        {
            // The loop works over a ToList copy, so OnReceiver may register or unregister
            // receivers without breaking it. An empty or null action reaches no one.
            foreach (KeyValuePair<BroadcastReceiver, IntentFilter> item in mBroadcastDictionary.ToList())
            {
                if (!string.IsNullOrEmpty(intent.getAction()) && item.Value.getActions().Contains(intent.getAction()))
                {
                    item.Key.OnReceiver(intent);
                }
            }
        }

        public void registerReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            Console.WriteLine("TAG-FrmMainController registerReceiver()");
            // A duplicate registration is ignored and keeps the first filter.
            if (mBroadcastDictionary.ContainsKey(receiver))
            {
                Console.WriteLine("TAG-FrmMainController registerReceiver() receiver has benn register!!!");
                return;
            }
            mBroadcastDictionary.Add(receiver, filter);
        }

        public void unRegisterReceiver(BroadcastReceiver receiver)
        {
            if (mBroadcastDictionary.ContainsKey(receiver))
            {
                mBroadcastDictionary.Remove(receiver);
            }
        }

        public void removeAllPluginView()
        {
            mFrmMainForm.removeAllTabPage();
        }

        public void removeAllPluginMenu()
        {
            mFrmMainForm.removeAllMenuTab();
        }

        public void removeAllBroadcastReceiver()
        {
            mBroadcastDictionary.Clear();
        }

        /// <summary>
        /// 运行程序自动更新程序
        /// </summary>
        /// <param name="parObject"></param>
        public void runLocalUpdateExe(object parObject)
        {
            // The launcher receives parObject.ToString() as its command line, so parObject must
            // not be null.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
            {
                FileName = "MLocalAutoUpdate.exe",
                Arguments = parObject.ToString()
            });
        }

        public void closeingExe()
        {
            // There is no try/catch here, so an exception in one plugin stops the rest from being
            // notified.
            foreach (IPlugin basePlugin in PluginLoader.getLoadedPluginList())
            {
                basePlugin.hostFormClosing();
            }
        }

        public void ChangeLanguage(string lang)
        {
            // The language file is found from the current working directory, not the startup path.
            // A missing or empty result leaves every text unchanged.
            var result = CsvUtil.ReadLanguageFile(Path.Combine(Directory.GetCurrentDirectory(), LANG_FOLDER, LANG_FILE), lang);
            if (result == null || result.Count == 0)
            {
                Log.Warn(TAG, $"当前中英文件不存在, 不进行翻译");
                return;
            }
            // The form is translated first, then the communication object, which must be set at
            // this point.
            mFrmMainForm.ChangeHostLanguage(result);
            this._CommunicateMethod.ChangeLanguage(result);
        }
    }
}
