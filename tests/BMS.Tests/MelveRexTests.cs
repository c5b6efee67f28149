/*
 * Runs the 实时监控 PluginController inside a real MainForm against a DeviceStandIn on a pseudo port.
 * Each check reads either the form's controls or the hex frames the device logs. Connect chains
 * the setup: start the device, build the host with this controller as its only plugin, refresh and
 * pick the port, open it and wait for the modal pack search to open and then close. Because the
 * device log arrives asynchronously, frame checks poll by prefix. The system-setting file is
 * captured when the fixture is built and is restored or deleted in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BMS.Tests.Support;
using BMS_PC_Display;
using BMS_PC_Display.Bean;
using BMS_PC_Display.Core;
using BMS_PC_Display.interfaces;
using MelveRex.Controllers;
using MelveRex.Views;
using Tools.Command.Cmd2;
using Xunit;

namespace BMS.Tests
{
    /// <summary>
    /// 实时监控 (MelveRex) in the host program: it picks the binary RS-485 transport (product type 1),
    /// so every request goes as an application frame to the device stand-in and comes back decoded.
    /// </summary>
    public class MelveRexTests : IDisposable
    {
        private const string PORT = "/dev/ttyUSB20";
        private static readonly string PluginConfig = Path.Combine(Application.StartupPath, "plugins", "plugin-config.xml");
        /// <summary>
        /// Read when xUnit builds the fixture for each test, before any test writes the file.
        /// </summary>
        private readonly string mSavedSetting = File.Exists(PluginController.SystemSettingSavePath) ? File.ReadAllText(PluginController.SystemSettingSavePath) : null;
        private MainForm mHost;
        private PluginController mPlugin;
        private Form mForm;
        private DeviceStandIn mDevice;

        public void Dispose()
        {
            // The cell timer is stopped first so no polling runs while the host closes.
            mPlugin?.mFixRateCellTimer.Stop();
            // Pumps 3.2 s only when a host exists, letting the form's pending timer fire before
            // Close.
            Pump(() => false, mHost == null ? 0 : 3200); // the form's 3-s progress reset timer after a hardware change
            mHost?.Close();
            BMS_PC_Display.Global.isPolling = false; // the next program starts without polling
            mDevice?.Dispose();
            File.Delete(PluginConfig);
            if (mSavedSetting != null) File.WriteAllText(PluginController.SystemSettingSavePath, mSavedSetting);
            else File.Delete(PluginController.SystemSettingSavePath);
        }

        /// <summary>
        /// Unlike Until in the other classes, this returns the result instead of failing, so
        /// callers assert with their own message.
        /// </summary>
        private static bool Pump(Func<bool> done, int ms = 5000) => MessageLoop.PumpUntil(done, ms);

        /// <summary>
        /// Searches all descendants, and throws if no control has that name.
        /// </summary>
        private T Find<T>(string name) where T : Control => (T)mForm.Controls.Find(name, true)[0];

        private string Text(string name) => Find<Control>(name).Text.Trim();

        /// <summary>The host with this plugin alone, built as the loader builds it.</summary>
        private void Start()
        {
            mHost = new MainForm();
            File.Delete(PluginConfig);
            mPlugin = new PluginController();
            PluginLoader.getWholePluginList().Clear();
            PluginLoader.getWholePluginList().Add(mPlugin);
            mPlugin.FormLoader = mHost;
            mPlugin.PluginInfo = typeof(PluginController).GetCustomAttribute<PluginInfoAttribute>();
            mHost.Show();
            Application.DoEvents();
            // Available only after Show has built the plugin's view.
            mForm = (Form)mPlugin.ChildNodes[0];
        }

        /// <summary>Refreshes the port list, opens the port; the pack search runs and closes itself.</summary>
        private void Connect()
        {
            // The device starts before the host so its port exists when the list is refreshed.
            mDevice = new DeviceStandIn(PORT);
            Start();
            var ports = Find<ComboBox>("CbSerialPort");
            // Runs the drop-down handler, which refills the port list.
            HostTests.Click(mForm, "CbSerialPort_DropDown");
            Assert.Contains(PORT, ports.Items.Cast<object>().Select(o => o.ToString()));
            ports.SelectedItem = PORT;
            Search(() => Find<Button>("BtnSerialPort").PerformClick());
        }

        /// <summary>Runs what opens the modal search dialog; returns once it has closed itself.</summary>
        private void Search(Action open)
        {
            bool seen = false;
            var timer = new Timer { Interval = 50 };
            // seen latches true on the first tick that finds the search dialog, so the wait cannot
            // pass before the dialog has appeared.
            timer.Tick += (s, e) => seen |= Application.OpenForms.OfType<DeviceSearchForm>().Any();
            timer.Start();
            open();
            // Passes once the dialog has been seen and has then closed, within 20 s.
            Assert.True(Pump(() => seen && !Application.OpenForms.OfType<DeviceSearchForm>().Any(), 20000), "search");
            timer.Stop();
        }

        /// <summary>The pack buttons the search enabled.</summary>
        private string[] Packs() => HostTests.Field<List<RadioButton>>(mForm, "_PackBtnList").Where(b => b.Enabled).Select(b => b.Text).ToArray();

        /// <summary>Waits until the stand-in has logged a frame starting so (its output comes in asynchronously).</summary>
        private bool Sent(string prefix) => Pump(() => Frames(prefix).Any());

        /// <summary>
        /// Every logged line that begins with the prefix.
        /// </summary>
        private string[] Frames(string prefix) => mDevice.Received(PORT).Where(l => l.StartsWith(prefix)).ToArray();

        private string Message(Action act)
        {
            string message = null;
            // Armed before act, because the message box is modal.
            HostTests.OnNextDialog("CustomMessageBox", box => message = HostTests.MessageOf(box));
            act();
            // Returns null if no message box appears within 8 s.
            Pump(() => message != null, 8000);
            return message;
        }

        [Fact]
        public void LoadsAsFirstTabReadsItsSettingsSavesThemOnExitAndSelectsBinaryRs485()
        {
            // Gives the baud rate 19200 and interval index 2, both checked below.
            File.WriteAllText(PluginController.SystemSettingSavePath,
                "<System_Setting><Serial 串口=\"\" 波特率=\"19200\" 时间间隔=\"2\" /><Can /></System_Setting>");
            mHost = new MainForm();
            mHost.Show();
            Application.DoEvents();
            TabPage first = HostTests.Field<TabControl>(mHost, "mTabControl").TabPages[0];
            Assert.Equal("tab_realtime_monitoring", first.Tag);
            // The plugin chooses product type 1 and communication method 0.
            Assert.Equal(1, mHost.GetProductType());
            Assert.Equal(0, mHost.GetCommunicationMethod());
            mForm = (Form)first.Controls[0];
            Assert.Equal("19200", Text("CbBaudRate"));
            Assert.Equal(2, Find<ComboBox>("CbIntervalTime").SelectedIndex);

            // Changes the interval to index 4, then closing the host saves it.
            Find<ComboBox>("CbIntervalTime").SelectedIndex = 4;
            mHost.Close();
            // Set to null so Dispose neither closes the host again nor pumps.
            mHost = null;
            Assert.Contains("时间间隔=\"4\"", File.ReadAllText(PluginController.SystemSettingSavePath));
        }

        [Fact]
        public void OpeningThePortFindsThePacksAndPollsTheFirstOneUntilClosed()
        {
            Connect();
            // packs 1 and 2 answer; after three misses (3, 4, 5) the search stops
            Assert.Equal(new[] { "1", "2" }, Packs());
            Assert.True(Sent("05 64 01 10") && Sent("01 64 05 04"));
            // No request beginning 06 64 01 10 is logged, so the search stops after pack 5.
            Assert.Empty(Frames("06 64 01 10"));
            Assert.Equal("1", Text("TbAddress"));

            // cellInfo is shown once the hardware (P_SYS_INFO) is known
            Assert.True(Pump(() => Text("TbTotalVoltage") == "49.53", 15000), "voltage: " + Text("TbTotalVoltage"));
            Assert.Equal("85.6", Text("TbSOC"));
            Assert.Equal("3301", Text("TbSingleVol1"));
            Assert.Equal("25.1", Text("TbTemperature1"));
            Assert.Equal("R5-15S-V1.0", Text("TbHardwareVersion"));
            Assert.Equal("98.0", Text("TbFullCap"));
            Assert.Equal("无", Text("TbFaultNotice"));
            Assert.True(Sent("01 64 01 22")); // P_CHG_DIS_CUR
            Assert.True(Sent("01 64 01 23")); // P_HEARTBEAT
            Assert.Empty(Frames("02 64 05 04")); // only the chosen pack is polled

            Find<Button>("BtnMonitor").PerformClick();
            // Turning monitoring off stops the cell timer.
            Assert.False(mPlugin.mFixRateCellTimer.Enabled);
            Assert.True(Pump(() => Find<Button>("BtnSerialPort").Enabled)); // the port closes only while not monitoring
            Find<Button>("BtnSerialPort").PerformClick();
            Assert.True(Pump(() => Text("BtnSerialPort") == "打开串口" && Find<ComboBox>("CbSerialPort").Enabled));
        }

        [Fact]
        public void PollingCheckboxPollsEveryFoundPack()
        {
            Connect();
            Find<CheckBox>("pollingCheckbox").Checked = true;
            // Needs a frame to pack 2 and more than one to pack 1, so both packs are polled
            // repeatedly.
            Assert.True(Pump(() => Frames("02 64 05 04").Length > 0 && Frames("01 64 05 04").Length > 1, 20000));
        }

        [Fact]
        public void DeviceActionsReachTheBoardAndReportTheResult()
        {
            Connect();
            Assert.Equal("重启成功", Message(() => Find<Button>("BtnReboot").PerformClick()));
            Assert.Equal("解除故障成功", Message(() => Find<Button>("BtnClearFault").PerformClick()));
            Assert.Equal("设置成功", Message(() => Find<Button>("BtnDisconnectChargeMos").PerformClick()));
            Assert.Equal("设置成功", Message(() => Find<Button>("BtnConnectDischargeMos").PerformClick()));
            // OtherSet (block 0x21) written with reset, clrFault, chg_bq 1, dis_bq 0
            Assert.True(Sent("01 65 21 04 00 01 00") && Sent("01 65 21 04 00 04 00"));
            Assert.True(Sent("01 65 21 04 00 00 02") && Sent("01 65 21 04 00 00 04"));

            // Shutting down also stops the cell timer.
            Assert.Equal("BMS已关机，请拔掉通信线", Message(() => Find<Button>("BtnSleep").PerformClick()));
            Assert.False(mPlugin.mFixRateCellTimer.Enabled);

            // the new bus address is written (DeviceAddress, 0x10) and the search runs again
            Find<ComboBox>("CbChangeAddress").Text = "3";
            Search(() => Find<Button>("BtnChangeAddress").PerformClick());
            Assert.True(Sent("01 65 10 01 00 03"));
            // After pack 1 moves to address 3, the search finds packs 2 and 3.
            Assert.Equal(new[] { "2", "3" }, Packs());
        }

        [Fact]
        public void BoardClockMoreThan30sOffIsSetToTheHostClock()
        {
            Connect();
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // Sets the board clock an hour behind, well past the 30-s limit.
            mHost.SendPriorityCommand(new PriorityCommand("{\"protocol\":\"P_SYS_CFG\",\"RW\":1,\"time\":" + (now - 3600) + "}",
                9, "test", r => true, null, null));
            // Waits for at least two clock writes: the test's own and the host's correction.
            Assert.True(Pump(() => Frames("01 65 03 04 00").Length >= 2, 20000));
            string[] last = Frames("01 65 03 04 00").Last().Split(new[] { "01 65 03 04 00 " }, StringSplitOptions.None)[1].Split(' ');
            // The four bytes after the prefix are little-endian, so they are reversed before
            // parsing; 78 56 34 12 give 0x12345678.
            long written = Convert.ToInt64(last[3] + last[2] + last[1] + last[0], 16);
            // The corrected time must lie between 5 s before and 30 s after now.
            Assert.InRange(written, now - 5, now + 30);
        }

        [Fact]
        public void HardwareSwitchesTheR5LayoutAndLanguageFile()
        {
            Start();
            mHost.setHardware("BWT-45100-15S-V1.0");
            // Other hardware shows cell 17 and hides the output group; R5 does the reverse below.
            Assert.True(Pump(() => Find<TextBox>("TbSingleVol17").Visible && !Find<GroupBox>("groupBoxOutput").Visible));
            Assert.Equal("lang-realtimemonitoring.csv", HostTests.Field<string>(mPlugin, "_LastLanguageFile"));

            mHost.setHardware("R5-15S-V1.0");
            Assert.True(Pump(() => !Find<TextBox>("TbSingleVol17").Visible && Find<GroupBox>("groupBoxOutput").Visible));
            Assert.Equal("lang-realtimemonitoring-r5.csv", HostTests.Field<string>(mPlugin, "_LastLanguageFile"));

            mPlugin.ChangeLanguage("en");
            // Language switches apply to the visible text.
            Assert.True(Pump(() => Text("BtnSleep") == "Shut down"));
            mPlugin.ChangeLanguage("cn");
            Assert.True(Pump(() => Text("BtnSleep") == "关机"));
        }

        [Fact]
        public void UnpluggedPortIsClosedWithANoticeAndMonitoringStaysOff()
        {
            Connect();
            Find<Button>("BtnMonitor").PerformClick(); // monitoring off
            Assert.False(mPlugin.mFixRateCellTimer.Enabled);
            // Disposing the device removes the port, and the host reports the disconnect.
            Assert.Equal("串口已断开", Message(() => { mDevice.Dispose(); mDevice = null; }));
            Assert.False(mPlugin.mFixRateCellTimer.Enabled);
            // The port list is enabled again once the port has closed.
            Assert.True(Pump(() => Find<ComboBox>("CbSerialPort").Enabled));
        }

        private class Receiver : BroadcastReceiver
        {
            public readonly List<object> States = new List<object>();
            /// <summary>
            /// Keeps each state extra in the order received.
            /// </summary>
            public void OnReceiver(Intent intent) => States.Add(intent.getExtra("state"));
        }

        [Fact]
        public void FirmwareUpdateBroadcastPausesAndResumesMonitoring()
        {
            Connect();
            var listener = new Receiver();
            var filter = new IntentFilter();
            filter.addAction("com.brivador.start_monitoring");
            mHost.registerReceiver(listener, filter);

            mHost.sendBroadcast(new Intent("com.brivador.update").putExtra("state", true));
            Assert.False(mPlugin.mFixRateCellTimer.Enabled);
            mHost.sendBroadcast(new Intent("com.brivador.update").putExtra("state", false));
            Assert.True(mPlugin.mFixRateCellTimer.Enabled);
            // The pause and the resume each tell start_monitoring listeners the new state: false,
            // then true.
            Assert.Equal(new object[] { false, true }, listener.States);

            // the monitor button tells the listeners the state it switched to
            Find<Button>("BtnMonitor").PerformClick();
            Assert.Equal(false, listener.States.Last());
        }
    }
}
