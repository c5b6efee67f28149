/*
 * The main window hosts plugins through IHostForm: plugins add tab pages and toolbar buttons, send
 * serial data, queue priority commands, exchange broadcasts and read or write the shared values in
 * Global, and most of these calls are forwarded to FrmMainController. The load handler builds the
 * controller's state, then sets the language, appearance, tab handlers, fonts and port watching.
 * Port presence is watched two ways: WM_DEVICECHANGE messages for port devices and a two-second
 * timer that compares port-name lists, and both report through NotifyPluginDeviceEvent. Tab
 * switches can be vetoed by the plugin of the page being left, are blocked while polling, and are
 * reported to the controller with the old and new indices.
 */
using BMS_PC_Display.Bean;
using BMS_PC_Display.Bean.DeviceNotification;
using BMS_PC_Display.Core;
using BMS_PC_Display.Utils;
using BMS_PC_Display.View;
using BMS_PC_Display.Widgets;
using CommonTools;
using CommonTools.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Tools.Command.Cmd;
using Tools.Command.Cmd2;
using BroadcastReceiver = BMS_PC_Display.interfaces.BroadcastReceiver;
using File = System.IO.File;
using Random = System.Random;
using SerialPort = System.IO.Ports.SerialPort;
using TabControlCancelEventArgs = System.Windows.Forms.TabControlCancelEventArgs;
using Timer = System.Windows.Forms.Timer;

namespace BMS_PC_Display
{
    //主窗体
    public partial class MainForm : Form, BMS_PC_Display.Core.IHostForm
    {
        private const string TAG = "TAG-FrmMain ";
        /// <summary>
        /// Windows device-change message and the two wParam event codes that WndProc reacts to;
        /// other event codes are ignored.
        /// </summary>
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private FrmMainController mController;
        /// <summary>
        /// Starts at 0 to match the designer's SelectedIndex = 0; reloadPlugins and
        /// change2LastSelectedTab reset it when pages are replaced.
        /// </summary>
        private int mLastSelectedTabIndex = 0;//上一个被选中的标签序号,用于判断是否需要停止操作或恢复操作
        private int mCurSelectedTabIndex = 0;//当前这个被选中的标签序号,用于判断是否需要停止操作或恢复操作
        private const string DEFAULT_FORM_NAME = "BMS测试工具";

        private string _hostVersion;
        private DeviceNotificationManager _deviceNotificationManager;
        private System.Windows.Forms.Timer _portCheckTimer;
        /// <summary>
        /// Port names seen on the previous timer tick; each tick compares against it and then
        /// replaces it.
        /// </summary>
        private List<string> _lastPortList = new List<string>();

        //插件是否 会 每次加载都重新设置序号? 如果插件每次都 重新加载并设置序号 会导致多次叠加插件菜单
        private List<System.Windows.Forms.ToolStripItem> mPluginCacheMenuItem = new List<System.Windows.Forms.ToolStripItem>();

        public MainForm()
        {
            // InitializeComponent must run first because initWindowAppearance sets Icon and Text
            // on the created form; the controller is created last and receives this form.
            InitializeComponent();
            initWindowAppearance();
            mController = new FrmMainController(this);
        }

        /// <summary>
        /// Reads optional branding from the plugins folder next to the executable: app_icon.ico
        /// becomes the window icon, and the first line of app_info.txt becomes the title, or
        /// DEFAULT_FORM_NAME when that line is empty. A missing file leaves the current value
        /// unchanged, and any exception is logged instead of thrown.
        /// </summary>
        private void initWindowAppearance()
        {
            string customPluginPath = Application.StartupPath + "\\plugins\\";
            try
            {
                string iconSaveIconPath = customPluginPath + "app_icon.ico";
                if (File.Exists(iconSaveIconPath))
                {
                    setApplicationIcon(iconSaveIconPath);
                }

                string SaveAppInfoPath = customPluginPath + "app_info.txt";
                if (File.Exists(SaveAppInfoPath))
                {
                    string firstLine = FileUtil.readTxtContentByLine(SaveAppInfoPath, 0);
                    if (string.IsNullOrEmpty(firstLine))
                    {
                        this.Text = DEFAULT_FORM_NAME;
                    }
                    else
                    {
                        this.Text = firstLine;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error("MainForm", $"initWindowAppearance 失败: {e.Message}");
            }
        }

        /// <summary>
        /// Walks the control tree depth-first: TextBoxes get the font and the window background
        /// colour, RichTextBoxes only the font. Recursing on HasChildren reaches controls inside
        /// panels and inside plugin forms already parented to tab pages; controls created after the
        /// call keep their own font.
        /// </summary>
        private void SetInputFont(Control parent, Font font)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is TextBox textBox)
                {
                    textBox.Font = font;
                    textBox.BackColor = SystemColors.Window;
                }
                else if (control is RichTextBox)
                {
                    control.Font = font;
                }

                if (control.HasChildren)
                {
                    SetInputFont(control, font); // 递归设置子控件字体
                }
            }
        }

        /// <summary>
        /// Same recursive walk as SetInputFont, applied to Labels only.
        /// </summary>
        private void SetLabelFont(Control parent, Font font)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is Label)
                {
                    control.Font = font;
                }

                if (control.HasChildren)
                {
                    SetLabelFont(control, font); // 递归设置子控件字体
                }
            }
        }

        /// <summary>
        /// Runs once when the form loads; registerHandler must come after the first tab page is
        /// shown and the language is set, and the timer starts last, after the initial port list is
        /// captured.
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            mController.init();
            showFirstTabPage();
            SetLanguage("cn");
            // 语言表会改标题, 再按 app_info.txt 设置一次
            initWindowAppearance();
            initTheme();
            initVersion();
            registerHandler();//顺序需要注意

            // Start and plugin management begin enabled and stop disabled, the same states
            // startSerialPort(false) gives these three buttons.
            toolStripButton1.Enabled = true;
            toolStripButton3.Enabled = false;
            mTsbPluginsControl.Enabled = true;
            UIUtil.initMainForm(this);
            toolStripButton2.Visible = false;
            // FormClosing ends up with two handlers: formClosing, added earlier in
            // registerHandler, runs first and closes the ports and the controller; this one then
            // unregisters device notifications and stops the timer.
            FormClosing += MainForm_FormClosing;
            _deviceNotificationManager = new DeviceNotificationManager(this);

            SetInputFont(this, new Font("Consolas", 10.5f));

            // Capturing the list before the timer starts keeps ports present at startup from being
            // reported as insertions on the first tick.
            _lastPortList = SerialPort.GetPortNames().ToList();
            _portCheckTimer = new System.Windows.Forms.Timer();
            // Ticks every 2000 ms on the UI thread, since this is a Windows Forms timer.
            _portCheckTimer.Interval = 2000;
            _portCheckTimer.Tick += PortCheckTimer_Tick;
            _portCheckTimer.Start();
        }
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Log.Debug(TAG, "宿主窗体关闭");
            _deviceNotificationManager?.UnregisterDeviceNotification();
            _portCheckTimer?.Stop();
        }

        /// <summary>
        /// Compares the current port names with the previous tick's: each vanished name raises one
        /// removal event and each new name one insertion event. Example: [COM3] followed by [COM4]
        /// gives one removal for COM3 and one insertion for COM4. If an exception is thrown, it is
        /// written to the console and _lastPortList keeps the older list, so the next tick compares
        /// against that.
        /// </summary>
        private void PortCheckTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                var currentList = SerialPort.GetPortNames().ToList();

                // 检查被拔出
                foreach (string port in _lastPortList)
                {
                    if (!currentList.Contains(port))
                    {
                        Log.Info(TAG, $"检测到串口消失: {port}");
                        // BeginInvoke posts the removal to run after this tick returns, while
                        // insertions below run at once, so within one tick insertions reach the
                        // controller before removals.
                        BeginInvoke(new Action(() => mController.NotifyPluginDeviceEvent(false)));
                    }
                }

                // 检查被插入
                foreach (string port in currentList)
                {
                    if (!_lastPortList.Contains(port))
                    {
                        Log.Info(TAG, $"检测到新串口插入: {port}");
                        mController.NotifyPluginDeviceEvent(true);
                    }
                }

                _lastPortList = currentList;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"扫描串口列表异常: {ex.Message}");
            }
        }

        /// <summary>
        /// The base window procedure runs first. Afterwards, arrival and removal-complete
        /// broadcasts whose header reports device type 3 are re-read as a port structure to get the
        /// port name, and are passed to the controller. The timer poll reports the same kinds of
        /// change independently.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_DEVICECHANGE)//设备状态改变
            {
                switch (m.WParam.ToInt32())
                {
                    case DBT_DEVICEARRIVAL:
                    case DBT_DEVICEREMOVECOMPLETE:
                        
                        // Only the common header is read at first; the larger DEV_BROADCAST_PORT
                        // layout is read from lParam only after the device type has been checked.
                        DEV_BROADCAST_HDR hdr = (DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_HDR));

                        if (hdr.dbch_devicetype == 3)//type 3为串口
                        {
                            DEV_BROADCAST_PORT com = (DEV_BROADCAST_PORT)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_PORT));
                            if (m.WParam.ToInt32() == DBT_DEVICEARRIVAL)
                            {
                                Console.WriteLine($"{TAG}Serial port {com.dbcp_name} has been inserted");
                                mController.NotifyPluginDeviceEvent(true); // 设备插入时通知插件
                            }
                            else
                            {
                                Console.WriteLine($"Serial port {com.dbcp_name} has been removed");
                                // Task.Run followed by BeginInvoke moves the removal out of this
                                // message handler and runs it later on the UI thread.
                                Task.Run(() =>
                                {
                                    this.BeginInvoke(new Action(() => mController.NotifyPluginDeviceEvent(false)));
                                });
                            }
                        }
                        break;
                }
            }
        }

        #region 处理插件注入的 - UI
        /**
         * 删除插件注入的菜单
         */
        public void removeToolStripItemByName(ToolStripItem toolStripItem)
        {
            // Removes the given item instance from the top toolbar, whether a plugin or the
            // designer created it.
            this.mTopToolStrip.Items.Remove(toolStripItem);
        }

        public void hideToolStripItemByName(string name)
        {
            // Matches the displayed Text, not the Name property, so every item whose text equals
            // name is hidden; showToolStripItemByName does the reverse with the same match.
            foreach (ToolStripItem item in mTopToolStrip.Items)
            {
                if (item.Text == name && item.Visible == true)
                {
                    item.Visible = false;
                }
            }
        }

        public void showToolStripItemByName(string name)
        {
            foreach (ToolStripItem item in mTopToolStrip.Items)
            {
                if (item.Text == name && item.Visible == false)
                {
                    item.Visible = true;
                }
            }
        }

        /// <summary>
        /// Creates a toolbar button for a plugin and inserts it at position 0, so the most recently
        /// added button is leftmost, then records it for removeAllMenuTab. The returned item can be
        /// passed to removeToolStripItemByName.
        /// </summary>
        public ToolStripItem insertMenuTab(string name, Image iconImage, System.Windows.Forms.Form childMenuForm, EventHandler callback, ToolStripItemDisplayStyle displayStyle)
        {
            ToolStripButton toolStripButtonTemp = new ToolStripButton(name)
            {
                DisplayStyle = displayStyle,
                Image = iconImage
            };
            toolStripButtonTemp.Click += callback;
            mTopToolStrip.Items.Insert(0, toolStripButtonTemp);
            mPluginCacheMenuItem.Add(toolStripButtonTemp);
            return toolStripButtonTemp;
        }

        /// <summary>
        /// Removes only the buttons recorded by insertMenuTab, leaving the designer buttons, and
        /// empties the cache so a reload does not remove them twice.
        /// </summary>
        public void removeAllMenuTab()
        {
            foreach (ToolStripItem one in mPluginCacheMenuItem)
            {
                mTopToolStrip.Items.Remove(one);
            }
            mPluginCacheMenuItem.Clear();
        }

        /// <summary>
        /// Hiding grows the tab control upward by the toolbar height, and showTopToolStrip reverses
        /// this; the Visible checks stop repeated calls from shifting the layout twice. Example: a
        /// 25 px toolbar and a tab control at Top 25 with Height 500 become Top 0, Height 525.
        /// </summary>
        public void hideTopToolStrip()
        {
            if (mTopToolStrip.Visible)
            {
                mTabControl.Height = mTabControl.Height + mTopToolStrip.Height;
                mTabControl.Top = mTabControl.Top - mTopToolStrip.Height;
                mTopToolStrip.Hide();
            }
        }

        public void showTopToolStrip()
        {
            if (mTopToolStrip.Visible == false)
            {
                mTopToolStrip.Show();
                mTabControl.Top = mTabControl.Top + mTopToolStrip.Height;
                mTabControl.Height = mTabControl.Height - mTopToolStrip.Height;
            }
        }

        //插入TabPage
        public void InsertTabPage(string tabPageName, int pluginIndex, string tag, System.Windows.Forms.Form childForm)
        {
            // Embeds a plugin form as a borderless child filling a new page; TopLevel must be
            // false before Parent is set, because a top-level form cannot be added to another
            // control. Each page is inserted at index 0 and selected, so the last plugin inserted
            // ends up first, which is the reverse mapping mTabController_Selecting relies on.
            TabPage tab = new TabPage();
            tab.Text = tabPageName;
            tab.Tag = tag;
            childForm.FormBorderStyle = FormBorderStyle.None;
            childForm.TopLevel = false;
            childForm.Parent = tab;
            childForm.ControlBox = false;
            childForm.Dock = DockStyle.Fill;
            childForm.Show();
            // 插到前面
            mTabControl.TabPages.Insert(0, tab);
            mTabControl.SelectTab(0);
        }

        public void removeAllTabPage()
        {
            // Removes every page without resetting the tab index fields; reloadPlugins resets
            // mCurSelectedTabIndex itself.
            mTabControl.TabPages.Clear();
        }

        #endregion

        private void initVersion()
        {
        }

        private void initTheme()
        {
        }

        //发送数据
        public void sendDataFromPlugin(string name, string data)
        {
            Console.WriteLine($"{TAG}sendDataFromPlugin() portName: {name} data: {data}");
            mController.sendDataBySerialPort(name, data);
        }

        //发送数据 从 offset 位置开始 发送 count 个字节
        public void sendDataFromPlugin(string name, byte[] data, int offset, int count)
        {
            // Logs the whole buffer decoded as UTF-8, not only the offset..count slice that is
            // passed on.
            System.Console.WriteLine($"{TAG}sendDataFromPlugin() date: {System.Text.Encoding.UTF8.GetString(data)} ,offset: {offset} ,count: {count}");
            mController.sendDataBySerialPort(name, data, offset, count);
        }

        private void registerHandler()
        {
            // Selecting fires before the index changes and can cancel the switch;
            // SelectedIndexChange runs alongside the designer's handler.
            mTabControl.SelectedIndexChanged += new EventHandler(mTabController_SelectedIndexChange);
            mTabControl.Selecting += new TabControlCancelEventHandler(mTabController_Selecting);
            this.FormClosing += new FormClosingEventHandler(formClosing);
        }

        //防止直接切换标签卡片的处理方式
        private void mTabController_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Maps the current tab to its plugin in reverse, assuming pages were inserted in
            // loaded-plugin order. Example: 3 loaded plugins and current tab 0 give pluginIndex 2,
            // the last in the list. An index of -1 gives pluginIndex equal to the count, which is
            // out of range, so the check is skipped and the switch allowed. The plugin of the page
            // being left, not the one being entered, decides through TabSelectingCancel.
            List<IPlugin> loadedPlugins = PluginLoader.getLoadedPluginList();
            int pluginIndex = PluginLoader.getLoadedPluginCount() - 1 - mCurSelectedTabIndex;
            if (loadedPlugins == null || pluginIndex < 0 || pluginIndex >= loadedPlugins.Count)
            {
                return;
            }
            IPlugin plugInfo = loadedPlugins[pluginIndex];
            e.Cancel = plugInfo.TabSelectingCancel();
        }

        //标签变化处理
        private void mTabController_SelectedIndexChange(object sender, EventArgs e)
        {
            // While polling, only tabs whose first control type name contains RealTimeMonitoring
            // or CalraNo (the parallel-monitoring form) may be shown. Any other tab is reverted before the plugin
            // callbacks run.
            if (Global.isPolling)
            {
                TabPage currentTab = mTabControl.SelectedTab;
                if (currentTab != null && currentTab.Controls.Count > 0)
                {
                    string typeName =
                        currentTab.Controls[0].GetType().FullName;
                    if (!(typeName.Contains("RealTimeMonitoring") || typeName.Contains(
                            "CalraNo"))) // 检查类型名称是否包含 "RealTimeMonitoring" 或 "CalraNo"
                    {
                        CustomMessageBox.Show(_Translation["polling_switch_warning"], _Translation["notice"], _Translation["ok"],
                            MessageBoxIcon.Warning);
                        // Reverting raises this handler again for the earlier tab;
                        // mCurSelectedTabIndex has not been updated yet, so it still holds that
                        // tab's index, and returning skips the controller callbacks for the
                        // refused tab.
                        if (mCurSelectedTabIndex >= 0 && mCurSelectedTabIndex < mTabControl.TabPages.Count)
                        {
                            mTabControl.SelectedIndex = mCurSelectedTabIndex; // 强制选择当前有效的标签页
                        }

                        return;
                    }
                }
            }

            // Unselect is reported with the old and new indices before the fields move;
            // mLastSelectedTabIndex then takes the old value, select is reported, and
            // mCurSelectedTabIndex advances last. Example: moving from tab 2 to tab 0 calls
            // onTabUnSelectedChange(2, 0) and onTabSelectedChange(0, 2), leaving last = 2 and
            // current = 0.
            mController.onTabUnSelectedChange(mCurSelectedTabIndex, mTabControl.SelectedIndex);
            int newTabIndex = mTabControl.SelectedIndex;
            mLastSelectedTabIndex = mCurSelectedTabIndex;
            mController.onTabSelectedChange(newTabIndex, mLastSelectedTabIndex);
            mCurSelectedTabIndex = newTabIndex;
        }

        /// <summary>
        /// Returns the first page whose first control's full type name contains the keyword, or
        /// null, using the same test as the polling check.
        /// </summary>
        private TabPage FindTabByType(string typeKeyword)
        {
            foreach (TabPage tab in mTabControl.TabPages)
            {
                if (tab.Controls.Count > 0 && tab.Controls[0].GetType().FullName.Contains(typeKeyword))
                {
                    return tab;
                }
            }

            return null;
        }

        /// <summary>
        /// 串口设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mTsbSPSetting_Click(object sender, EventArgs e)
        {
            // The controller's multi-port flag decides which dialog opens; either one is obtained
            // through InstanceObject and shown modally.
            Console.WriteLine($"{TAG} mTsbSPSetting_Click() 是否有多串口插件: {mController.GetIsMultiSerialPort()}");
            if (mController.GetIsMultiSerialPort())
            {
                MultiSerialPortSelectForm.InstanceObject().ShowDialog();
            }
            else
            {
                SingleSerialPortSelectForm.InstanceObject().ShowDialog();
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            //开始：当前在哪个页面就开始哪个页面
            mController.setSerialPortStart();
        }

        /// <summary>
        /// true disables start, plugin management and port settings and enables stop; false
        /// reverses all four.
        /// </summary>
        public void startSerialPort(bool isStart)
        {
            toolStripButton1.Enabled = !isStart;
            toolStripButton3.Enabled = isStart;
            mTsbPluginsControl.Enabled = !isStart;
            mTsbSPSetting.Enabled = !isStart;
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            //停止
            System.Console.WriteLine($"{TAG}串口 停止");
            startSerialPort(false);
            closeSerialPort();
        }

        /// <summary>
        /// Registered in registerHandler before the load handler adds MainForm_FormClosing, so
        /// ports are closed and closeingExe is called before device notifications are unregistered.
        /// </summary>
        private void formClosing(object sender, FormClosingEventArgs e)
        {
            System.Console.WriteLine($"{TAG}宿主窗口正在关闭");
            closeSerialPort();
            mController.closeingExe();
        }

        //closeSerialPort
        private void closeSerialPort()
        {
            mController.closeSerialPort();
        }

        public bool isSerialPortOpen(string portName)
        {
            return mController.isSerialPortOpen(portName);
        }

        public string getProductType()
        {
            return "";
        }



        //刷新可用的串口id
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
        }

        public string[] getAvailableSerialPortNames()
        {
            return mController.getAvailableSerialPortNames();
        }

        //打开插件列表界面
        private void mTsbPluginsControl_Click(object sender, EventArgs e)
        {
            displayPluginForm();
        }

        /**
 * 刷新插件加载数量以及插件管理界面
 */
        private void displayPluginForm()
        {
            // 创建 PluginSettingDisplayForm 实例，并传入刷新方法
            var pluginSettingForm = new PluginSettingDisplayForm
            {
                RefreshPluginsLoad = new Action(reloadPlugins) // 将 reloadPlugins 方法作为回调传入
            };

            // 显示插件设置界面
            pluginSettingForm.ShowDialog();
        }

        private void reloadPlugins()
        {
            // Views, menus and receivers are removed before InitPlugins creates new ones, so pages
            // and buttons are not added twice; showFirstTabPage runs last to hide every page
            // except the selected one.
            mController.removeAllPluginView();
            // Mono 清空标签页时把选中序号置为 -1, 插入新页面时 mTabController_Selecting 会越界
            mCurSelectedTabIndex = 0;
            mController.removeAllPluginMenu();
            mController.removeAllBroadcastReceiver();
            mController.InitPlugins();
            showFirstTabPage();
        }

        /// <summary>
        /// Mono 在第 0 位插入页面后仍显示原来的页面: 只显示选中的第一页
        /// (TabPage.Visible 在 Mono 中不起作用, 按 Control 设置)
        /// </summary>
        private void showFirstTabPage()
        {
            foreach (Control page in mTabControl.TabPages)
            {
                page.Visible = page == mTabControl.SelectedTab;
            }
        }

        //语言
        private void mTsbLanguage_Click(object sender, EventArgs e)
        {
            CustomMessageBox.Show(_Translation["feature_not_available"], _Translation["notice"], _Translation["ok"], MessageBoxIcon.Asterisk);
        }

        //升级
        private void mTsbUpdate_Click(object sender, EventArgs e)
        {
            // Requires MLocalAutoUpdate.exe in the base directory and a chosen file path, and
            // shows an error and returns if either is missing.
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            if (!File.Exists(baseDir + "MLocalAutoUpdate.exe"))
            {
                CustomMessageBox.Show(_Translation["update_program_missing"], _Translation["error"], _Translation["ok"], MessageBoxIcon.Error);
                return;
            }

            string path = FileUtil.selectFile();
            if (string.IsNullOrEmpty(path))
            {
                CustomMessageBox.Show(_Translation["update_path_invalid"], _Translation["error"], _Translation["ok"], MessageBoxIcon.Error);
                return;
            }
            // runLocalUpdateExe runs on a new foreground thread with the chosen path;
            // Application.Exit closes the forms, but the process stays alive until that thread
            // finishes.
            Thread updateThread = new Thread(new ParameterizedThreadStart(mController.runLocalUpdateExe));
            updateThread.Start(path);
            Application.Exit();
        }

        //从插件界面切换到主界面
        public void change2LastSelectedTab()
        {
            // Returns to the previous tab when that index still exists; otherwise both index
            // fields reset to 0 and tab 0 is selected. Example: a last index of 3 with only 2
            // pages falls back to 0. Changing SelectedIndex raises
            // mTabController_SelectedIndexChange, which updates the fields again.
            if (mTabControl.TabCount > mLastSelectedTabIndex)
            {
                mTabControl.SelectedIndex = mLastSelectedTabIndex;
            }
            else
            {
                mLastSelectedTabIndex = 0;
                mCurSelectedTabIndex = 0;
                mTabControl.SelectedIndex = 0;
            }
        }

        /**
         * 设置串口 和 波特率
         */
        public void setSerialPort(string serialPort, string baudRateStr)
        {
            // Both arguments must be non-empty, otherwise nothing changes. The cache is cleared so
            // only this port remains. If baudRateStr does not parse, TryParse sets baudRate to 0,
            // replacing the 115200 default, and 0 is passed to builder.
            int baudRate = 115200;
            if (!String.IsNullOrEmpty(serialPort) && !String.IsNullOrEmpty(baudRateStr))
            {
                SerialPortConfig.clearCacheSerialPort();
                int.TryParse(baudRateStr, out baudRate);
                SerialPortConfig.builder(serialPort, baudRate);
            }
        }

        /// <summary>
        /// Pairs ports with baud rates by index; null arrays or unequal lengths return false and
        /// leave the cache untouched, otherwise the cache is replaced. Example: [COM1, COM2] with
        /// [9600, 115200] registers COM1 at 9600 and COM2 at 115200; empty arrays clear the cache
        /// and return true.
        /// </summary>
        public bool SetSerialPorts(string[] serialPorts, int[] baudrates)
        {
            if (serialPorts == null || baudrates == null || serialPorts.Length != baudrates.Length)
            {
                return false;
            }
            //只保存当前使用的串口 故清空所有
            SerialPortConfig.clearCacheSerialPort();
            for (int i = 0; i < serialPorts.Length; i++)
            {
                SerialPortConfig.builder(serialPorts[i], baudrates[i]);
            }

            return true;
        }

        //开始轮询发送命令
        public void startSerialPort(params object[] args)
        {
            // A single bool argument binds to the bool overload above, which only changes button
            // states, so this overload is reached with other argument lists.
            mController.setSerialPortStart(args);
        }

        public void stopSerialPort()
        {
            closeSerialPort();
        }

        /**
       * 给插件使用-显示插件管理界面
       */
        public void displayPluginConfigForm()
        {
            Console.WriteLine($"{TAG} 插件要求显示插件管理界面");
            // The management window opens only while getIsStartSerialPortOPpen returns false.
            if (!mController.getIsStartSerialPortOPpen())
            {
                displayPluginForm();
            }
        }

        /**
        * 给插件使用-返回所有可用的串口
        */
        public List<string> getAllSerialPorts()
        {
            // The cached port comes first only when exactly one is cached; with two or more cached
            // ports none of them are listed, and only the unused ports from SerialPortFindHelper
            // follow.
            List<string> allSerialPorts = new List<string>();

            Dictionary<string, SerialPort> cacheSerialPorts = SerialPortConfig.getCacheSerialPorts();
            if (cacheSerialPorts != null && cacheSerialPorts.Count == 1)
            {
                var kvp = cacheSerialPorts.First();
                allSerialPorts.Add(kvp.Key);
            }

            var availableSerialPorts = SerialPortFindHelper.getUnUsedSerialPortOnly();
            foreach (string str in availableSerialPorts)
            {
                allSerialPorts.Add(str);
            }

            return allSerialPorts;
        }

        public void sendBroadcast(Intent intent)
        {
            mController.sendBroadcast(intent);
        }
        public void registerReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            mController.registerReceiver(receiver, filter);
        }
        public void unRegisterReceiver(BroadcastReceiver receiver)
        {
            mController.unRegisterReceiver(receiver);
        }

        //由宿主提供设置标题栏及任务栏样式的接口
        public void setApplicationIcon(string iconPath)
        {
            // A missing or invalid icon file is logged and the current icon is kept.
            try
            {
                //icon文件路径
                Icon = new Icon(iconPath);
            }
            catch (Exception e)
            {
                Log.Error("MainForm", $"setApplicationIcon 加载图标失败: {iconPath} , 原因: {e.Message}");
            }

        }

        public void runOnUiThread(Action action)
        {
            // Invoke blocks the caller until action has finished on the UI thread, and an
            // exception thrown by action is rethrown to the caller.
            Invoke(new MethodInvoker(() =>
            {
                action.Invoke();
            }));
        }
        //插件要求宿主发送可靠数据(点对点传输)
        public void SendOnceReliableDataFromPlugin(OnceCommand cmd)
        {
        }

        /// <summary>
        /// The priority-command methods forward to the controller; the overload with portName names
        /// the target port, and this one leaves the port to the controller.
        /// </summary>
        public void SendPriorityCommand(PriorityCommand priority)
        {
            mController.EnqueuePriorityCommand(priority);
        }

        public void SendPriorityCommand(string portName, PriorityCommand priorityCommand)
        {
            mController.EnqueuePriorityCommand(portName, priorityCommand);
        }

        public void StopPriorityCommand()
        {
            mController.StopPriorityCommand();
        }

        public void StartPriorityCommand()
        {
            mController.StartPriorityCommand();
        }

        public void ClearPriorityCommand()
        {
            mController.ClearPriorityCommand();
        }

        public int GetHostToolStripHeight()
        {
            return mTopToolStrip.Height;
        }

        public int GetHostToolStripWidth()
        {
            return mTopToolStrip.Width;
        }

        // 获取插件信息列表
        //插件要求获取宿主已加载的插件信息
        public List<IPlugin> GetVisiblePluginInfoList()
        {
            //返回加载的插件列表
            return PluginLoader.getLoadedPluginList();
        }
        /// <summary>
        /// The whole list, unlike GetVisiblePluginInfoList, which returns only the loaded plugins.
        /// </summary>
        public List<IPlugin> GetAllPluginInfoList()
        {
            //返回加载的插件列表
            return PluginLoader.getWholePluginList();
        }
        public Version GetHostVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version;
        }
        /// <summary>
        /// Rebuilds the title from the same literal as DEFAULT_FORM_NAME plus the version;
        /// _hostVersion is also appended by ChangeHostLanguage on later language changes.
        /// </summary>
        public void SetDisplayVersion(string version)
        {
            _hostVersion = version;
            Text = "BMS测试工具 " + _hostVersion;
        }

        //语言变化的处理
        public void SetLanguage(string lang)
        {
            // The host's own texts go to the controller first, then to every plugin in the whole
            // list, loaded or not.
            mController.ChangeLanguage(lang);
            //循环所有的插件
            foreach (IPlugin plugin in PluginLoader.getWholePluginList())
            {
                // 未加载的插件窗体还没有窗口句柄, 其界面更新会抛异常: 记录后继续下一个插件
                try
                {
                    plugin.ChangeLanguage(lang);
                }
                catch (Exception e)
                {
                    Log.Error(TAG, $"插件语言切换失败: {plugin.ModuleName} , 原因: {e.Message}");
                }
            }
        }

        /// <summary>
        /// Null until ChangeHostLanguage runs; the message boxes index it directly, so a missing
        /// key throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string> _Translation;

        /// <summary>
        /// The form's Tag, set in the designer, is the key for the translated title, followed by a
        /// space and _hostVersion. Without that key the title falls back to DEFAULT_FORM_NAME with
        /// no version; before SetDisplayVersion runs, _hostVersion is null and the title ends in a
        /// trailing space.
        /// </summary>
        public void ChangeHostLanguage(Dictionary<string, string> translation)
        {
            string displayName = DEFAULT_FORM_NAME;
            if (!string.IsNullOrEmpty((string)this.Tag))
            {
                if (translation.ContainsKey((string)this.Tag))
                {
                    displayName = translation[(string)this.Tag] + " " + _hostVersion;
                }
            }

            this.Text = displayName;
            CsvUtil.TraverseControls(translation, this, false);

            _Translation = translation;
        }

        public void SetCommunicationMethod(int method)
        {
            mController.SetCommunicateMethod(method);
        }

        public int GetCommunicationMethod()
        {
            return mController.GetCommunicateMethod();
        }

        public void SetCommunicationParameter(object key, object value)
        {
            mController.SetCommunicateParameter(key, value);
        }

        public string[] GetCommunicationPortNames()
        {
            return mController.GetCommunicationPortNames();
        }

        public void SetProductType(int productType)
        {
            mController.SetProductType(productType);
        }

        public int GetProductType()
        {
            return mController.GetProductType();
        }

        public void setHardware(string hardware)
        {
            mController.setHardware(hardware);
        }

        public string getHardware()
        {
            return mController.getHardware();
        }

        /// <summary>
        /// Each of the three list methods creates the shared list in Global when it is null; Add
        /// does not check for duplicates, so an address can appear more than once.
        /// </summary>
        public void AddEnergyStorageDeviceAddress(int address)
        {
            if (Global.EnergyStorageDeviceAddressList == null)
            {
                Global.EnergyStorageDeviceAddressList = new List<int>();
            }

            Global.EnergyStorageDeviceAddressList.Add(address);
        }

        public List<int> GetEnergyStorageDeviceAddresses()
        {
            if (Global.EnergyStorageDeviceAddressList == null)
            {
                Global.EnergyStorageDeviceAddressList = new List<int>();
            }

            // Returns a copy, so callers cannot change the shared list through the result.
            return new List<int>(Global.EnergyStorageDeviceAddressList);
        }

        public void ClearEnergyStorageDeviceAddresses()
        {
            if (Global.EnergyStorageDeviceAddressList == null)
            {
                Global.EnergyStorageDeviceAddressList = new List<int>();
            }

            Global.EnergyStorageDeviceAddressList.Clear();
        }

        public void SetCurrentEnergyStorageDeviceAddress(byte address)
        {
            Global.EnergyStorageDeviceAddress = address;
        }

        public byte GetCurrentEnergyStorageDeviceAddress()
        {
            return Global.EnergyStorageDeviceAddress;
        }

        public byte GetHostComputerAddress()
        {
            return Global.LOCAL_ENERGY_STORAGE_DEVICE_ADDRESS;
        }

        /// <summary>
        /// Changes the value every reader of Global sees from then on.
        /// </summary>
        public void SetHostComputerAddress(byte address)
        {
            Global.LOCAL_ENERGY_STORAGE_DEVICE_ADDRESS = address;
        }

        private void mTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// While true, mTabController_SelectedIndexChange refuses tabs other than the monitoring
        /// forms.
        /// </summary>
        public void setPolling(bool isPolling)
        {
            Global.isPolling = isPolling;
        }
    }
}
