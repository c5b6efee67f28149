/*
 * Drives the 参数设置 plugin inside a real MainForm against a DeviceStandIn on one serial port, and
 * checks both what the view shows and the exact JSON lines the DeviceStandIn received. Each test
 * gets a fresh host: the constructor writes a one-plugin config, resets the Global statics, opens
 * the port and takes the plugin's single view, and Dispose undoes this. Private controls and
 * fields are reached by reflection through small helpers. Clicks that end in a CustomMessageBox go
 * through Message, which reads and closes the box. Replies arrive asynchronously, so tests wait
 * for them with Until, which pumps the message loop.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BMS.Tests.Support;
using BMS_PC_Display;
using BMS_PC_Display.Core;
using BMS_PC_Display.Widgets;
using Tools.Command.Cmd2;
using Xunit;

namespace BMS.Tests
{
    /// <summary>参数设置 (EvdaRex) in the running host, over the JSON transport to the device stand-in on /dev/ttyUSB40.</summary>
    public class EvdaRexTests : IDisposable
    {
        /// <summary>
        /// The port the DeviceStandIn listens on; the host is pointed at the same name, and Sent
        /// filters the received lines by it.
        /// </summary>
        private const string PortName = "/dev/ttyUSB40";
        /// <summary>
        /// Wide enough to reach the private fields and methods of the view, the plugin and the
        /// message box as well as the public ones.
        /// </summary>
        private const BindingFlags All = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// The host reads this file when it starts; the constructor overwrites it and Dispose
        /// deletes it, so no test inherits another's plugin list.
        /// </summary>
        private static readonly string PluginConfig = Path.Combine(Application.StartupPath, "plugins", "plugin-config.xml");
        /// <summary>
        /// A field initializer runs before the constructor body, so the device side already exists
        /// when the host opens the port.
        /// </summary>
        private readonly DeviceStandIn mDevice = new DeviceStandIn(PortName);
        private readonly MainForm mHost;
        private readonly APlugin mPlugin;
        private readonly Form mView;

        public EvdaRexTests()
        {
            // the host with this plugin alone, on its default transport (product type 0: JSON lines)
            File.WriteAllText(PluginConfig, "<LoadPlugins><plugin visible=\"true\" version=\"5.1\">参数设置</plugin></LoadPlugins>");
            // Global is static and shared by all tests, so both values are reset before each new
            // MainForm reads them.
            Global.ProductType = -1;
            Global.CommunicateMethd = 0;
            mHost = new MainForm();
            // The whole list is pruned after construction and before Show, so only 参数设置 is loaded;
            // the Single call below throws if anything else got through.
            PluginLoader.getWholePluginList().RemoveAll(p => p.ModuleName != "参数设置");
            mHost.Show();
            Application.DoEvents();
            // The port has to be set before it is started; the view reaches the device only
            // through this host connection.
            mHost.setSerialPort(PortName, "115200");
            mHost.startSerialPort();
            mPlugin = (APlugin)PluginLoader.getLoadedPluginList().Single();
            // The plugin's first child node is its form, and View reads that form's private
            // controls.
            mView = (Form)mPlugin.ChildNodes[0];
        }

        public void Dispose()
        {
            // The port is stopped before the form closes and before the DeviceStandIn is disposed,
            // so the host never writes to a port that is already gone.
            mHost.stopSerialPort();
            mHost.Close();
            mDevice.Dispose();
            File.Delete(PluginConfig);
        }

        /// <summary>
        /// Invokes a method by name, private or not. If the name is wrong, GetMethod returns null
        /// and the call throws a NullReferenceException.
        /// </summary>
        private static object Call(object owner, string method, params object[] args) => owner.GetType().GetMethod(method, All).Invoke(owner, args);
        private static void Set(object owner, string field, object value) => owner.GetType().GetField(field, All).SetValue(owner, value);
        /// <summary>
        /// Reads the ID property of a combo box item, such as "1" for the selected 485 protocol.
        /// </summary>
        private static string Id(object item) => (string)item.GetType().GetProperty("ID").GetValue(item);

        /// <summary>
        /// Fails the test if the condition has not come true within the limit, 15 s by default,
        /// while the message loop keeps running.
        /// </summary>
        private static void Until(Func<bool> done, int ms = 15000) => Assert.True(MessageLoop.PumpUntil(done, ms));

        /// <summary>
        /// Looks up a control by the name of its field in the view form, for example "mTb_COV", not
        /// by the control's Name property.
        /// </summary>
        private T View<T>(string name) => (T)mView.GetType().GetField(name, All).GetValue(mView);
        private string Text(string box) => View<TextBox>(box).Text;
        private void Enter(string box, string text) => View<TextBox>(box).Text = text;
        /// <summary>
        /// DoEvents lets the tab-change handlers run before the next step reads or clicks anything.
        /// </summary>
        private void Tab(int index) { View<TabControl>("TabControl").SelectedIndex = index; Application.DoEvents(); }
        /// <summary>
        /// A fresh snapshot on every use. Later indexes such as Sent[5] count from the first
        /// command the host sent in this test.
        /// </summary>
        private string[] Sent => mDevice.Received(PortName).ToArray();

        /// <summary>Clicks a button as the user does: its tab is brought to the front first.</summary>
        private void Press(string button)
        {
            // Walks all the way up the parent chain, so a button inside nested tab pages brings
            // every enclosing page to the front.
            Control b = View<Button>(button);
            for (Control c = b; c != null; c = c.Parent)
            {
                if (c is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
            }
            Application.DoEvents();
            ((Button)b).PerformClick();
        }

        /// <summary>Runs the action and returns the text of the message box it leads to (then closed).</summary>
        private static string Message(Action act)
        {
            string message = null;
            // The timer ticks on the UI thread every 50 ms. If act shows the box modally, the
            // box's own message loop runs the timer; otherwise the pumping in Until does.
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // LastOrDefault takes the most recently opened visible box, so an older hidden
                    // one is never read.
                    CustomMessageBox box = Application.OpenForms.OfType<CustomMessageBox>().LastOrDefault(f => f.Visible);
                    if (box == null) return;
                    // The timer stops before Close, so a tick that comes late cannot read a box
                    // that is already closed.
                    timer.Stop();
                    message = ((Label)box.GetType().GetField("lblMessage", All).GetValue(box)).Text;
                    box.Close();
                };
                timer.Start();
                act();
                // If no box appears within 15 s, Until fails the test instead of returning null.
                Until(() => message != null);
            }
            return message;
        }

        private string Click(string button) => Message(() => Press(button));

        private void ReadAll()
        {
            // The counter is cleared by reflection before each read-all, so an earlier operation
            // in the same test cannot change how this one runs.
            Set(mView, "OperationCnt", 0);
            Press("mBtn_Read");
            // Each of the three boxes is filled by a different reply, so the wait lasts until all
            // of those replies have come in.
            Until(() => Text("mTb_COV") != "" && Text("mTB_MHTWR") != "" && Text("brand_name_input") != "");
        }

        private void Login(string password)
        {
            // The login flag is cleared first, so each call checks the new password from a
            // logged-out state; DoEvents lets the text-change handler run.
            Set(mView, "IsLogin", false);
            View<TextBox>("TbPassword").Text = password;
            Application.DoEvents();
        }

        [Fact]
        public void PasswordShowsTheWriteButtonsAndTheRecoveryPasswordAlsoFactoryReset()
        {
            Tab(1);
            Assert.False(View<Button>("mBtn_BS_Write").Visible);
            Assert.False(View<Button>("mBtn_Write_Batch").Visible);
            // Shows the heat-film rows so the test can check that their write button is still
            // hidden without a login.
            mPlugin.HardwareChanged("R5-15S-V1.0"); // heat-film rows shown: their write buttons still need the login
            Application.DoEvents();
            Assert.True(View<TextBox>("mTb_HST").Visible);
            Assert.False(View<Button>("mBtn_HST_Write").Visible);

            Login("123");
            Assert.False(View<Button>("mBtn_BS_Write").Visible);
            Login("1234");
            Assert.True(View<Button>("mBtn_BS_Write").Visible);
            Assert.True(View<Button>("mBtn_HST_Write").Visible);
            Assert.True(View<Button>("mBtn_Write_Batch").Visible);
            Assert.False(View<Button>("BtnSetFactory").Visible);
            // An accepted password is wiped from the box.
            Assert.Equal("", Text("TbPassword"));

            Login("5678");
            Assert.True(View<Button>("mBtn_BS_Write").Visible);
            Assert.True(View<Button>("BtnSetFactory").Visible);
        }

        [Fact]
        public void ReadAllFillsEveryTabAndLaterReadsAskOnlyForTheSelectedTab()
        {
            ReadAll();
            Assert.Equal("3650", Text("mTb_COV"));
            // The device sends 5475 and the view divides by 100, giving 54.75.
            Assert.Equal("54.75", Text("mTb_POV"));   // P_VOL POV 5475 is shown /100
            Assert.Equal("42", Text("mTb_PUVW"));
            Assert.Equal("-20", Text("mTB_DLT"));
            Assert.Equal("3000", Text("mTb_HSV"));
            Assert.Equal("10", Text("mTb_HPT"));
            // The passive limit is filled after the other boxes, so it needs its own wait.
            Until(() => Text("TbPassiveLimit") == "100");
            Assert.Equal("3600", Text("TbHighVoltageSleep"));
            Assert.Equal("NORLABEX", Text("brand_name_input"));
            Assert.Equal("1", Id(View<ComboBox>("CB_Inverter_485").SelectedItem));
            Assert.Equal(new[] { "P_VOL", "P_W_VOL", "P_T", "P_W_T", "P_SYS_CFG" },
                Sent.Select(s => s.Split('"')[3]).ToArray());

            Tab(2);
            Press("mBtn_Read");
            // The box is emptied as soon as the read is sent, and filled again only when the reply
            // comes back.
            Assert.Equal("", Text("TbHighVoltageSleep"));
            Until(() => Text("TbHighVoltageSleep") == "3600");
            // The five read-all commands plus one P_SYS_CFG read for the selected tab.
            Assert.Equal(6, Sent.Length);
            Assert.Equal("{\"protocol\":\"P_SYS_CFG\",\"RW\":0}", Sent[5]);
        }

        [Fact]
        public void FieldWriteSucceedsOnTheEchoAndFieldReadRefillsItsBox()
        {
            Login("1234");
            Enter("mTb_COV", "3660");
            Assert.Equal("参数设置成功", Click("mBtn_COV_Write"));
            // The box takes volts and the write sends hundredths: 54.8 is sent as "5480".
            Enter("mTb_POVW", "54.8");
            Assert.Equal("参数设置成功", Click("mBtn_POVW_Write"));
            Enter("discharge_cut_off_soc_input_field", "8");
            Assert.Equal("参数设置成功", Click("discharge_cut_off_soc_btn_write"));
            Enter("mTb_HST", "5");
            Assert.Equal("参数设置成功", Click("mBtn_HST_Write"));
            Enter("mTB_CLT_D", "300");   // a delay of 1-60000 like the others, not a signed byte
            // The box's leave handling is run directly because no focus change happens in the
            // test; the write then sends the value as typed.
            Call(View<TextBox>("mTB_CLT_D"), "OnLeave", EventArgs.Empty);
            Assert.Equal("参数设置成功", Click("mBtn_CLTD_Write"));
            Assert.Equal(new[]
            {
                "{\"protocol\":\"P_VOL\",\"RW\":1,\"COV\":\"3660\"}",
                "{\"protocol\":\"P_W_VOL\",\"RW\":1,\"POV_W\":\"5480\"}",
                "{\"protocol\":\"P_SOC\",\"RW\":1,\"P_SOC_CUT_OFF\":\"8\"}",
                "{\"protocol\":\"P_T\",\"RW\":1,\"HST\":\"5\"}",
                "{\"protocol\":\"P_T\",\"RW\":1,\"CLT_D\":\"300\"}",
            }, Sent);

            Enter("charge_recovery_soc_input_field", "");
            Press("charge_recovery_soc_btn_read");
            // One read of the recovery value also refills the cut-off box from the same P_SOC
            // reply, and that box shows the 8 written earlier.
            Until(() => Text("charge_recovery_soc_input_field") == "95");
            Assert.Equal("8", Text("discharge_cut_off_soc_input_field"));
            Press("mBtn_COV_Read");
            // As with the read-all, the box is empty until the reply arrives.
            Assert.Equal("", Text("mTb_COV"));
            Until(() => Text("mTb_COV") == "3660");

            // a brand name of 1-8 letters or digits only; anything else is refused without sending
            Enter("brand_name_input", "AB CD");
            // The space makes the name invalid. The filter below finds only the ACME01 write,
            // which shows that nothing was sent for this name.
            Assert.Equal("参数设置失败", Click("brand_name_write_btn"));
            Enter("brand_name_input", "ACME01");
            Assert.Equal("参数设置成功", Click("brand_name_write_btn"));
            // Item 2 of the CAN list goes out as "can":"2", together with the 485 choice "0".
            View<ComboBox>("CB_Inverter_Can").SelectedIndex = 2;
            Assert.Equal("参数设置成功", Click("BtnInverterWrite"));
            Assert.Equal(new[]
            {
                "{\"protocol\":\"P_SYS_CFG\", \"RW\":1, \"BMS_M_BN\":\"ACME01\"}",
                "{\"protocol\":\"P_SYS_CFG\",\"RW\":1,\"can\":\"2\",\"485\":\"0\"}",
            }, Sent.Where(s => s.Contains("\"RW\":1") && s.Contains("P_SYS_CFG")).ToArray());
        }

        [Fact]
        public void BitWordsShowBitByBitAndWritesKeepTheBitsNotShown()
        {
            Login("1234");
            ReadAll();
            // Check boxes are filled later than text boxes, so the test waits on the first of
            // them. 1545 = 1024 + 512 + 8 + 1.
            Until(() => View<CheckBox>("CbLed").Checked);   // cfgFun 1545: bits 0 3 9 10
            Assert.True(View<CheckBox>("CbProtectSocLow").Checked);
            Assert.True(View<CheckBox>("CbEqualization").Checked);
            Assert.True(View<CheckBox>("CbBuzzer").Checked);
            Assert.False(View<CheckBox>("CbPowerUpCapacity").Checked);
            Assert.True(View<CheckBox>("CbWarnBSocLow").Checked);   // warnFun bit 16
            Assert.True(View<CheckBox>("CbProtectMosTemp").Checked); // fltFun bit 20

            View<CheckBox>("CbPowerUpCapacity").Checked = true;
            // Ticking the power-up capacity box sets bit 1: 1545 + 2 = 1547. The other bits are
            // kept as read.
            Assert.Equal("参数设置成功", Click("BtnFunctionSettingWrite"));
            View<CheckBox>("CbWarnBSocLow").Checked = false;
            Assert.Equal("参数设置成功", Click("BtnWarnSettingWrite"));
            // Clearing bit 16 (65536) gives the written warnFun 15760415.
            Assert.Contains("{\"protocol\":\"P_SYS_CFG\",\"RW\":1,\"cfgFun\":\"1547\"}", Sent);
            Assert.Contains("{\"protocol\":\"P_SYS_CFG\",\"RW\":1,\"warnFun\":\"15760415\"}", Sent);

            // bit 5 of fltFun has no check box: a read keeps it and the next write sends it back
            mHost.SendPriorityCommand(new PriorityCommand("{\"protocol\":\"P_SYS_CFG\",\"RW\":1,\"fltFun\":\"15760447\"}", 1, "test", null, null, null));
            Until(() => Sent.Last().Contains("15760447"));
            Press("BtnWarnSettingRead");
            // A read clears the check boxes first, so the box shows unchecked until the reply sets
            // it again.
            Assert.False(View<CheckBox>("CbWarnTotalVoltageHigh").Checked);
            Until(() => View<CheckBox>("CbWarnTotalVoltageHigh").Checked);
            // The DeviceStandIn now reports the warnFun written above, with bit 16 clear.
            Assert.False(View<CheckBox>("CbWarnBSocLow").Checked);
            View<CheckBox>("CbProtectMosTemp").Checked = false;
            Assert.Equal("参数设置成功", Click("BtnProtectSettingWrite"));
            // Only bit 20 is cleared: 15760447 - 1048576 = 14711871. Bit 5 is sent back unchanged.
            Assert.Equal("{\"protocol\":\"P_SYS_CFG\",\"RW\":1,\"fltFun\":\"" + (15760447 - (1 << 20)) + "\"}", Sent.Last());
        }

        [Fact]
        public void BatchWriteSendsTheFiveCommandsInOrderEachAfterTheReplyToTheLast()
        {
            Login("1234");
            ReadAll();
            // The batch takes some values from the last read, so it waits until the read-all has
            // filled the last box.
            Until(() => Text("TbPassiveLimit") != "");
            int before = Sent.Length;
            Enter("mTb_COV", "3655");
            Assert.Equal("参数设置成功", Click("mBtn_Write_Batch"));
            // The batch button is disabled while the batch runs and enabled again once it ends.
            Until(() => View<Button>("mBtn_Write_Batch").Enabled);
            string[] batch = Sent.Skip(before).ToArray();
            Assert.Equal(new[] { "P_W_VOL", "P_VOL", "P_T", "P_W_T", "P_SYS_CFG" }, batch.Select(s => s.Split('"')[3]).ToArray());
            // In the batch, P_VOL carries COV as a bare number; single writes send it quoted.
            Assert.Contains("\"COV\":3655,", batch[1]);
            // The brand name comes from the read-all and is written back unchanged.
            Assert.Contains("\"BMS_M_BN\":\"NORLABEX\"", batch[4]);
            // each command goes out only after the device answered the one before it
            string[] lines = mDevice.Lines.Where(l => l.Contains(PortName)).ToArray();
            for (int i = 1; i < batch.Length; i++)
            {
                int sent = Array.FindIndex(lines, l => l.EndsWith(batch[i]));
                // The line just before each send must be the reply to the previous batch command,
                // so no command goes out before the one ahead of it has been answered.
                Assert.Contains(" -> {\"protocol\":\"" + batch[i - 1].Split('"')[3] + "\"", lines[sent - 1]);
            }

            // a command the device refuses ends the batch with the failure message
            before = Sent.Length;
            Enter("mTb_COVW", "");
            // With that box empty, the batch stops after its first command and shows the failure
            // text.
            Assert.Equal("参数设置失败", Click("mBtn_Write_Batch"));
            Assert.Single(Sent.Skip(before));
        }

        [Fact]
        public void FactoryResetSendsPSetAndReportsSuccess()
        {
            Login("5678");
            Assert.Equal("恢复出厂设置成功", Click("BtnSetFactory"));
            // The factory reset sends exactly one command and no read follows it.
            Assert.Equal(new[] { "{\"protocol\":\"P_SET\",\"RW\":1,\"defaultPara\":1}" }, Sent);
        }

        [Fact]
        public void ExportWritesAllValuesToAnIniFileAndImportFillsThemBackIn()
        {
            ReadAll();
            // The export writes the values the view has read, so it waits for the last box and
            // then for the P_SOC values.
            Until(() => Text("TbPassiveLimit") == "100");
            Press("discharge_cut_off_soc_btn_read");
            Until(() => Text("charge_recovery_soc_input_field") == "95");
            string file = Path.Combine(Path.GetTempPath(), "evdarex-" + Path.GetRandomFileName() + ".ini");
            try
            {
                // The file path is set by reflection so the export skips the file dialog and
                // writes to a temp file.
                Set(mPlugin, "InitFilePath", file);
                Assert.Equal("参数已导出", Message(() => Call(mPlugin, "SaveAllConfig2FileInWorkerThread", 0)));
                string ini = File.ReadAllText(file);
                foreach (string line in new[] { "[P_VOL]", "COV=3650", "POV=5475", "SOCL_W=20", "[P_T]", "DLT=-20", "MHTR_W=75",
                    "[P_SYS_CFG]", "BMS_M_BN=\"NORLABEX\"", "cfgFun=1545", "485=1", "[P_SOC]", "P_SOC_C_REC=95" })
                {
                    // The trailing "\n" makes each entry match a whole line, so "COV=3650" cannot
                    // match as the start of a longer value.
                    Assert.Contains(line + "\n", ini);
                }

                File.WriteAllText(file, ini.Replace("COV=3650", "COV=3700").Replace("POV=5475", "POV=5500")
                    .Replace("DLT=-20", "DLT=-22").Replace("BMS_M_BN=\"NORLABEX\"", "BMS_M_BN=\"ACME\"")
                    .Replace("cfgFun=1545", "cfgFun=1547").Replace("P_SOC_C_REC=95", "P_SOC_C_REC=90"));
                // The path is set again for the import, which reads the edited file.
                Set(mPlugin, "InitFilePath", file);
                Call(mPlugin, "LoadConfigInWorkerThread", 0);
                // The P_SOC value is filled last, so the checks after this wait see the other
                // boxes already filled.
                Until(() => Text("charge_recovery_soc_input_field") == "90");
                Assert.Equal("3700", Text("mTb_COV"));
                // POV=5500 in hundredths is shown as 5500 / 100 = 55.
                Assert.Equal("55", Text("mTb_POV"));
                Assert.Equal("-22", Text("mTB_DLT"));
                Assert.Equal("ACME", Text("brand_name_input"));
                // The cut-off was not edited in the file, so the exported value 5 comes back.
                Assert.Equal("5", Text("discharge_cut_off_soc_input_field"));
                // cfgFun 1547 in the file sets bit 1, so the power-up capacity box ends up ticked.
                Until(() => View<CheckBox>("CbPowerUpCapacity").Checked);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void InverterProtocolsAndTextsComeFromTheShippedFilesInTheChosenLanguage()
        {
            var can = View<ComboBox>("CB_Inverter_Can");
            // Each item shows as its ID and its text; the list comes from the shipped protocol
            // file.
            Assert.Equal(new[] { "0:无", "1:CAN 协议 1", "2:CAN 协议 2" }, can.Items.Cast<object>().Select(i => Id(i) + ":" + i).ToArray());
            Assert.Equal("电压电流温度", View<TabPage>("tabPage1").Text);
            // Controls[0] of a row's parent is the row's label.
            Assert.Equal("单体过压保护 (mV)", View<TextBox>("mTb_COV").Parent.Controls[0].Text);

            mPlugin.ChangeLanguage("en");
            // The new language is applied asynchronously, so the test waits on the tab title
            // before checking the other texts.
            Until(() => View<TabPage>("tabPage1").Text == "Voltage current temperature");
            Assert.Equal("Cell overvoltage protection (mV)", View<TextBox>("mTb_COV").Parent.Controls[0].Text);
            Assert.Equal("Read", View<Button>("mBtn_COV_Read").Text);
            Assert.Equal("CAN protocol 1", can.Items[1].ToString());
            Login("1234");
            Enter("brand_name_input", "?");
            // The failure text is in English now as well.
            Assert.Equal("Writing parameters failed", Click("brand_name_write_btn"));
        }

        [Fact]
        public void ProductTypeAndHardwareProfileFromTheHostChooseWhatIsShown()
        {
            Tab(2);
            var limit = View<ComboBox>("CBStorageEnergyLimit");
            // The check box is visible at first under product type 0, which the constructor set.
            Assert.True(View<CheckBox>("CbCurrentLimitModule").Visible);   // product type 0: battery swap
            Assert.False(limit.Visible);

            // a storage product: the storage limit list (none / positive / passive) replaces the check box
            mHost.SetProductType(1);
            mPlugin.ChangeLanguage("cn");
            // _IsFirstIn is set by reflection so that tabSelected rebuilds the view as on a first
            // visit, now for product type 1.
            Set(mPlugin, "_IsFirstIn", true);
            mPlugin.tabSelected(0);
            Until(() => limit.Visible);
            Assert.False(View<CheckBox>("CbCurrentLimitModule").Visible);
            Assert.Equal(new[] { "无", "正向限流", "被动限流" }, limit.Items.Cast<object>().Select(limit.GetItemText).ToArray());
            ReadAll();
            // Bits 2 and 12 of 1545 are both clear, so the list shows item 0.
            Until(() => limit.SelectedIndex == 0 && Text("TbPassiveLimit") == "100");   // cfgFun 1545: bits 2 and 12 clear
            limit.SelectedIndex = 2;
            Login("1234");
            Assert.Equal("参数设置成功", Click("BtnFunctionSettingWrite"));
            // Choosing item 2 (passive) sets bit 12: 1545 | 4096 = 5641. The shift binds tighter
            // than |.
            Assert.Equal("{\"protocol\":\"P_SYS_CFG\",\"RW\":1,\"cfgFun\":\"" + (1545 | 1 << 12) + "\"}", Sent.Last());

            // the hardware profile: heat-film rows and the config section follow it
            mPlugin.HardwareChanged("R5-15S-V1.0");
            Application.DoEvents();
            Assert.True(View<CheckBox>("CbHeat").Visible);
            Assert.True(View<GroupBox>("GBPassiveLimit").Visible);
            // The private setters are called directly to hide both parts; the storage limit list
            // is hidden along with the config section.
            Call(mView, "SetHeatFilmVisible", false);
            Call(mView, "SetConfigSectionVisible", false);
            Application.DoEvents();
            Assert.False(View<CheckBox>("CbHeat").Visible);
            Assert.False(View<GroupBox>("GBPassiveLimit").Visible);
            Assert.False(limit.Visible);
        }
    }
}
