using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BMS.Tests.Support;
using BMS_PC_Display;
using BMS_PC_Display.Core;
using Xunit;

namespace BMS.Tests
{
    /// <summary>
    /// The calibration tab (plugins/PelmeNex.dll) loaded by the host as its only plugin, so the host
    /// talks JSON lines (product type 0), against the device stand-in's PelmeNex roles
    /// (stubs/device_pelmenex.py: the test board reads cells 12 mV, current 2 %, temperatures 3 degrees low).
    /// </summary>
    public class PelmeNexTests : IDisposable
    {
        private const string Standard = "/dev/ttyUSB70", Test = "/dev/ttyUSB71", Meter = "/dev/ttyUSB72";
        private static readonly string PluginConfig = Path.Combine(Application.StartupPath, "plugins", "plugin-config.xml");
        /// <summary>
        /// This settings file is written when the host closes and read at the next start. Tests
        /// delete it so each one starts from defaults.
        /// </summary>
        private static readonly string Ini = Path.Combine(CommonTools.COMMON.AppDataDirectory.DataRoot, "configuration", "calibrate", "configuration.ini");
        /// <summary>
        /// Instance and static fields, public and private, so Get can reach the tab's designer
        /// fields.
        /// </summary>
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private MainForm mHost;
        private IPlugin mPlugin;
        private Form mTab;
        private DeviceStandIn mDevice;

        public void Dispose()
        {
            mHost?.Close();
            mDevice?.Dispose();
            Environment.SetEnvironmentVariable("PELMENEX_CELLS", null);
            // PelmeNex.Global is static and lives as long as the process. Factory mode would carry
            // into the next test. SetGlobal needs mPlugin, hence the guard.
            if (mPlugin != null) SetGlobal("IsFactoryMode", false);
            File.Delete(PluginConfig);
            File.Delete(Ini);
        }

        private void Start()
        {
            // A stale plugin config could change which plugins the host loads.
            File.Delete(PluginConfig);
            // Host globals are static; these are reset before a new MainForm reads them.
            Global.ProductType = -1;
            Global.CommunicateMethd = 0;
            mHost = new MainForm();
            // as the program runs with PelmeNex.dll alone in plugins/
            PluginLoader.getWholePluginList().RemoveAll(p => p.ModuleName != "校准");
            // The plugin list is trimmed before Show, so the host loads only the remaining plugin.
            mHost.Show();
            Application.DoEvents();
            // Single also asserts that exactly one plugin was loaded.
            mPlugin = PluginLoader.getLoadedPluginList().Single();
            mTab = (Form)((APlugin)mPlugin).ChildNodes[0];
        }

        /// <summary>
        /// GetField searches the runtime type only, so private fields of a base class are not
        /// found. A missing name gives a null FieldInfo and a NullReferenceException.
        /// </summary>
        private static T Get<T>(object owner, string name) => (T)owner.GetType().GetField(name, All).GetValue(owner);
        private TextBox Box(string name) => Get<TextBox>(mTab, name);
        private void Click(string button) => Get<Button>(mTab, button).PerformClick();
        /// <summary>
        /// GetField without flags sees public fields only, both instance and static. The null
        /// target addresses the static field.
        /// </summary>
        private void SetGlobal(string name, object value) =>
            mPlugin.GetType().Assembly.GetType("PelmeNex.Global").GetField(name).SetValue(null, value);
        private object GetGlobal(string name) => mPlugin.GetType().Assembly.GetType("PelmeNex.Global").GetField(name).GetValue(null);

        /// <summary>Acts on the next visible dialog of the type (closed afterwards); the result says whether it came.</summary>
        private static Func<bool> When(string typeName, Action<Form> act)
        {
            // The flag is captured by the returned closure, so a caller can poll it or assert on
            // it once a modal loop has run.
            bool done = false;
            // A Forms timer ticks only while a message loop pumps. That can be Wait, or the modal
            // loop of a dialog the clicked button opened.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // LastOrDefault takes the most recently opened match. Hidden forms of the same
                // type are skipped.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == typeName && f.Visible);
                if (dialog == null) return;
                // The timer stops before act runs, because act may open a modal dialog whose loop
                // would otherwise tick this timer again.
                timer.Stop();
                done = true;
                // The finally closes the dialog even when an assertion inside act throws, so a
                // failing test does not leave a modal form blocking the loop.
                try { act(dialog); } finally { dialog.Close(); }
            };
            timer.Start();
            return () => done;
        }

        /// <summary>
        /// The timeout is given in seconds and turned into milliseconds, for example 40 becomes
        /// 40000. A timeout fails the test.
        /// </summary>
        private static void Wait(Func<bool> condition, int seconds = 40) => Assert.True(MessageLoop.PumpUntil(condition, seconds * 1000));

        private static string Text(Form messageBox) => Get<string>(messageBox, "msgbox_text");

        /// <summary>Clicks a button of the tab and returns the text of the message box that ends the job.</summary>
        private string Run(string button)
        {
            string message = null;
            // The watcher is armed before the click, because a modal box would block Click until
            // it is closed.
            var shown = When("MessageBoxForm", box => message = Text(box));
            Click(button);
            Wait(shown);
            return message;
        }

        private void ReferenceVoltages(int cells)
        {
            // Cell i gets 3300 + i, so cell 0 gets 3300 and cell 15 gets 3315. The boxes from
            // cells up to 29 are blanked, so no stale reference takes part.
            for (int i = 0; i < 30; i++) Box("TbStandardVol" + i).Text = i < cells ? (3300 + i).ToString() : "";
        }

        [Fact]
        public void NormalModeCalibratesVoltagesCurrentTemperaturesAndOffsetAndClearsAll()
        {
            mDevice = new DeviceStandIn(Test + " --role test");
            Start();
            mHost.setSerialPort(Test, "115200");
            mHost.startSerialPort();

            // 16 cells: C1..C15 by correction values, C16 through the AD coefficient
            ReferenceVoltages(16);
            Assert.Equal("校准成功", Run("BtnStartCalibration"));
            // The test board reads 12 mV low, so cell 1's correction is 12, and the corrected
            // reading equals the 3300 reference.
            Assert.Equal("12", Box("TbVolDiff0").Text);
            Assert.Equal("3300", Box("TbTestVol0").Text);
            // Integer division truncates: 3315000 / 3248 = 1020.6, so 1020.
            Assert.Equal("1020", Box("TbVolDiff15").Text); // 3315 * 1000 / 3248
            Assert.Contains(mDevice.Received(Test), l => l.Contains("\"adCcoeffi0\":1020"));

            Box("TbStandardCur").Text = "10000";
            Assert.Equal("校准成功", Run("BtnCurrentCalibrate"));
            // 10000 / 9800 = 1.0204; minus 1 and times 1000 gives 20.4, shown as 20.
            Assert.Equal("20", Box("TbCurrentDiff").Text); // (10000 / 9800 - 1) * 1000
            Assert.Equal("9996", Box("TbTestCurrent").Text);

            Box("TbStandardTemp0").Text = "25";
            Assert.Equal("校准成功", Run("BtnTempCalibrate1"));
            Assert.Equal("3", Box("TbTempDiff0").Text);
            Box("TbStandardTempMos").Text = "30";
            Assert.Equal("校准成功", Run("BtnTempMosCalibrate"));
            Assert.Equal("3", Box("TbTempDiffMos").Text);

            Box("TbSetOffset").Text = "7";
            Assert.Equal("校准成功", Run("BtnCurrentOffsetWrite"));
            Click("BtnCurrentOffsetRead");
            // The read is answered asynchronously, so the test waits for the box instead of
            // reading it right after the click.
            Wait(() => Box("TbCurrentCurrentOffset").Text == "7");

            // Clearing asks first. This watcher presses OK on the confirmation box.
            var confirmed = When("MessageBoxForm", box => box.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick());
            string cleared = null;
            Click("BtnClearAllCalibrate");
            // No Wait is needed: the confirmation box is modal, so its own loop ran the timer
            // before Click returned.
            Assert.True(confirmed());
            // A second message box reports the outcome after the confirmation box.
            Wait(When("MessageBoxForm", box => cleared = Text(box)));
            Assert.Equal("清除校准系数成功", cleared);
            Click("BtnCurrentOffsetRead");
            // After clearing, the offset reads back as 0, so the earlier 7 was removed on the
            // board.
            Wait(() => Box("TbCurrentCurrentOffset").Text == "0");
        }

        [Fact]
        public void NormalModeCalibratesTemperaturesOverTheBinaryLinkThatRealTimeMonitoringOpens()
        {
            mDevice = new DeviceStandIn(Test);
            Start();
            // as 实时监控 opens the port: storage product, binary frames
            mHost.SetProductType(1);
            mHost.SetCommunicationMethod(0);
            mHost.SetCurrentEnergyStorageDeviceAddress(1);
            mHost.setSerialPort(Test, "115200");
            mHost.startSerialPort();

            string block = ((byte)BMS_PC_Display.CommunicateHandler.Can.Application.BytesAddressEnum.CalibrationTemperature).ToString("x2");
            // 27 − 25.1 = 1.9 gives 2, and 20 − 25.1 = −5.1 gives −5.
            foreach (var (reference, offset) in new[] { ("27", 2), ("20", -5) }) // the board reads T1 25.1
            {
                Box("TbStandardTemp0").Text = reference;
                Assert.Equal("校准成功", Run("BtnTempCalibrate1"));
                Assert.Equal(offset.ToString(), Box("TbTempDiff0").Text);
                // The cast of the int −5 to byte wraps to 251, so "fb" must appear after the
                // frame's leading bytes.
                Assert.Contains(mDevice.Received(Test), l => l.StartsWith("01 65 " + block + " 0a 00 " + ((byte)offset).ToString("x2")));
            }
        }

        [Fact]
        public void NormalModeCalibratesCell17OfA17CellBoardThroughItsAdCoefficientOnly()
        {
            Environment.SetEnvironmentVariable("PELMENEX_CELLS", "17");
            mDevice = new DeviceStandIn(Test + " --role test");
            Start();
            mHost.setSerialPort(Test, "115200");
            mHost.startSerialPort();
            ReferenceVoltages(17);

            Assert.Equal("校准成功", Run("BtnVolCalibrate17"));
            Assert.Equal("1020", Box("TbVolDiff16").Text); // 3316 * 1000 / 3249
            // Only lines with RW 1 are writes, so reads do not count in the checks below.
            var writes = mDevice.Received(Test).Where(l => l.Contains("\"RW\":1")).ToArray();
            Assert.Contains(writes, l => l.Contains("\"adCcoeffi1\":1020"));
            // The 17-cell button writes only cell 17's coefficient: no cell-1 correction and no
            // first coefficient.
            Assert.DoesNotContain(writes, l => l.Contains("adCcoeffi0") || l.Contains("\"C1\""));
        }

        [Fact]
        public void FactoryRunStartsAtTheTestBoardsBootBannerAndSavesOneRecord()
        {
            ConnectFactoryRig("standard");
            // The record table keeps earlier runs, so only the count added by this run is checked.
            int before = Records().Count;

            // The result dialog ends the run. The empty action just lets When close it.
            var shown = When("TestResultDialog", dialog => { });
            PowerOnTestBoard();
            Wait(shown);
            // The record is saved after the dialog, so the test waits for the count and not just
            // for the dialog.
            Wait(() => Records().Count == before + 1);
            object record = Records()[before];
            // The record's time must fall within the last minute.
            Assert.InRange((DateTime)Prop(record, "Time"), DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.Equal(3300, Prop(record, "StandardC1"));
            Assert.Equal(12, Prop(record, "CoefficientC1"));
            Assert.Equal(200, Prop(record, "CurrentDiff"));
            Assert.Equal("1020", Box("TbVolDiff15").Text);
            Assert.Equal("20", Box("TbCurrentDiff").Text);
            // OUTP OFF is the last line of the meter commands written in ConnectFactoryRig.
            Wait(() => mDevice.Received(Meter).Contains("OUTP OFF")); // the output is switched off at the end
        }

        [Fact]
        public void FactoryRunEndsAsFailedWhenTheStandardBoardDoesNotAnswer()
        {
            // The meter role never answers a JSON command, so reading the standard board fails.
            ConnectFactoryRig("meter"); // a port that answers no JSON command
            PowerOnTestBoard();
            Wait(() => Get<Label>(mTab, "LabVoltageAndCurrentResult").Text == "NG :读取标准板信息失败");
            Assert.Contains("系数校准失败....读取标准板信息失败", Box("TbNotice").Text);
        }

        private void PowerOnTestBoard()
        {
            using (Process.Start("kill", "-USR1 " + Get<Process>(mDevice, "_process").Id)) { }
        }

        private void ConnectFactoryRig(string standardRole)
        {
            mDevice = new DeviceStandIn(Standard + " --role " + standardRole, Test + " --role test", Meter + " --role meter");
            Start();
            // In a fresh start the tab is in normal mode, so this click enters factory mode. The
            // settings below are set straight on the globals, skipping the settings form.
            Click("Btn_Mode_Change");
            SetGlobal("FactoryModeBootIdentifier", "BMS BOOT");
            SetGlobal("FactoryModeMaxVoltageDiff", 50);
            SetGlobal("FactoryModeMaxCurrentDiff", 500);
            Get<ComboBox>(mTab, "_cbStandardSp").Text = Standard;
            Get<ComboBox>(mTab, "_cbStandardBaudrate").Text = "115200";
            Get<ComboBox>(mTab, "_cbTestSp").Text = Test;
            Get<ComboBox>(mTab, "_cbTestBaudrate").Text = "115200";
            Get<ComboBox>(mTab, "_cbCurrentMachineSerialPort").Text = Meter;
            Get<ComboBox>(mTab, "_cbCurrentMachineBaudrate").Text = "9600";
            // Each line is a command for the meter, sent over its 9600-baud port.
            Box("TbCurrentStandardCmd").Lines = new[] { "CURR 10", "MEAS:CURR?", "OUTP OFF" };
            Click("_btnVoltageConnect");
            // Connecting is asynchronous. The button's text changes only once the rig is
            // connected.
            Wait(() => Get<Button>(mTab, "_btnVoltageConnect").Text == "断 开");
        }

        private IList Records()
        {
            // The records are read from the plugin's own SQLite helper, through its factory-mode
            // handler.
            object helper = Get<object>(Get<object>(mPlugin, "_factoryModeHandler"), "_sqliteHelper");
            Type record = mPlugin.GetType().Assembly.GetType("PelmeNex.Bean.CalibrateRecord");
            // Query is generic; MakeGenericMethod binds it to the plugin's record type, which this
            // test assembly cannot name.
            return (IList)helper.GetType().GetMethod("Query").MakeGenericMethod(record).Invoke(helper, new object[] { "select * from CalibrateRecord" });
        }

        private static object Prop(object owner, string name) => owner.GetType().GetProperty(name).GetValue(owner);

        [Fact]
        public void FactoryModeStartsNoRunWhileTheBootBannerIsUnsetOrEmpty()
        {
            Start();
            Click("Btn_Mode_Change");
            // The state machine that runs the factory sequence. Standby means no run has started.
            object machine = Get<object>(Get<object>(mPlugin, "_factoryModeHandler"), "_StateMachine");
            foreach (string banner in new[] { null, "" })
            {
                SetGlobal("FactoryModeBootIdentifier", banner);
                // The data holds the banner the other tests use, so a run would start if an empty
                // or null banner matched.
                mPlugin.parseData(Test, "BMS BOOT v1.0");
                Assert.Equal("Standby", machine.GetType().GetProperty("State").GetValue(machine).ToString());
            }
        }

        [Fact]
        public void LeavingFactoryModeTakesThePasswordAndTheSettingFormRefusesAnEmptyBanner()
        {
            Start();
            Click("Btn_Mode_Change");
            Assert.True((bool)GetGlobal("IsFactoryMode"));

            string refused = null;
            // Everything in this action runs inside the modal settings form's loop, so the nested
            // When fires while the form is open.
            var set = When("FactoryModeSetting", form =>
            {
                Get<TextBox>(form, "TbBootIdentifier").Text = "";
                var box = When("MessageBoxForm", b => refused = Text(b));
                ((Button)form.AcceptButton).PerformClick();
                Assert.True(box());
                Get<TextBox>(form, "TbBootIdentifier").Text = "BMS BOOT";
                Get<TextBox>(form, "TbMaxVoltageDiff").Text = "50";
                Get<TextBox>(form, "TbMaxCurrentDiff").Text = "500";
                ((Button)form.AcceptButton).PerformClick();
            });
            Click("_btnFactorySetting");
            // The outer When closes the settings form after its action, so Click has returned by
            // now.
            Assert.True(set());
            Assert.NotNull(refused);
            Assert.Equal("BMS BOOT", GetGlobal("FactoryModeBootIdentifier"));
            Assert.Equal(50, GetGlobal("FactoryModeMaxVoltageDiff"));
            Assert.Equal(500, GetGlobal("FactoryModeMaxCurrentDiff"));

            string wrong = null;
            // The first entry is wrong and must be refused; the second must be accepted and leave
            // factory mode.
            var password = When("PasswordForm", form =>
            {
                Get<TextBox>(form, "TbPassword").Text = "4321";
                var box = When("MessageBoxForm", b => wrong = Text(b));
                ((Button)form.AcceptButton).PerformClick();
                Assert.True(box());
                Get<TextBox>(form, "TbPassword").Text = "1234";
                ((Button)form.AcceptButton).PerformClick();
            });
            Click("Btn_Mode_Change");
            Assert.True(password());
            Assert.Equal("密码错误", wrong);
            Assert.False((bool)GetGlobal("IsFactoryMode"));
            // The button's text reads the same as before factory mode was entered.
            Assert.Equal("工厂模式", Get<Button>(mTab, "Btn_Mode_Change").Text);
        }

        [Fact]
        public void ReferenceValuesAndSettingsAreSavedAtHostClosingAndReadAtTheNextStart()
        {
            File.Delete(Ini);
            Start();
            // without a settings file: normal mode, the factory controls hidden
            Assert.False(Get<GroupBox>(mTab, "Gb_Calibrate").Visible);
            Assert.False(Get<Button>(mTab, "_btnFactorySetting").Visible);

            Box("TbStandardVol0").Text = "3321";
            Box("TbStandardTemp0").Text = "26";
            Box("TbStandardCur").Text = "9999";
            Click("Btn_Mode_Change");
            SetGlobal("FactoryModeBootIdentifier", "BOOT>");
            SetGlobal("FactoryModeMaxVoltageDiff", 40);
            Get<ComboBox>(mTab, "_cbTestSp").Text = Test;
            Box("TbCurrentStandardCmd").Lines = new[] { "CURR 10", "OUTP OFF" };
            // Closing the host is what writes the settings file.
            mHost.Close();
            string ini = File.ReadAllText(Ini);
            Assert.Contains("voltage0=3321", ini);
            Assert.Contains("mode=True", ini);
            // The command lines are joined with @ into one ini value.
            Assert.Contains("factory_current_cmd=CURR 10@OUTP OFF", ini);

            // The static globals are reset, so the checks after the restart prove the values came
            // from the file.
            SetGlobal("IsFactoryMode", false);
            SetGlobal("FactoryModeBootIdentifier", null);
            Start();
            Assert.Equal("3321", Box("TbStandardVol0").Text);
            Assert.Equal("26", Box("TbStandardTemp0").Text);
            Assert.Equal("9999", Box("TbStandardCur").Text);
            Assert.True((bool)GetGlobal("IsFactoryMode"));
            Assert.True(Get<GroupBox>(mTab, "Gb_Calibrate").Visible);
            Assert.Equal("BOOT>", GetGlobal("FactoryModeBootIdentifier"));
            Assert.Equal(40, GetGlobal("FactoryModeMaxVoltageDiff"));
            Assert.Equal(Test, Get<ComboBox>(mTab, "_cbTestSp").Text);
            Assert.Equal(new[] { "CURR 10", "OUTP OFF" }, Box("TbCurrentStandardCmd").Lines);
        }

        [Fact]
        public void ReferenceBoxesTakeDigitsOnlyAndCurrentAndTemperatureAlsoALeadingMinus()
        {
            Start();
            Assert.Equal(new[] { true, false, false }, Typed("TbStandardVol0", '5', '.', '-'));
            Assert.Equal(new[] { true, false, true }, Typed("TbStandardCur", '5', '.', '-'));
            Assert.Equal(new[] { true, false, true }, Typed("TbStandardTemp0", '5', '.', '-'));
        }

        /// <summary>Whether each key, typed into the empty box, is taken.</summary>
        private bool[] Typed(string box, params char[] keys) => keys.Select(key =>
        {
            var e = new KeyPressEventArgs(key);
            Box(box).Text = "";
            // OnKeyPress is protected, so it is invoked by reflection. This raises KeyPress on the
            // box and runs the tab's filter just as typing would.
            typeof(Control).GetMethod("OnKeyPress", All).Invoke(Box(box), new object[] { e });
            // A handler that sets Handled rejects the key, so not Handled means the key was taken.
            return !e.Handled;
        }).ToArray();
    }
}
