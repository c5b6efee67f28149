/*
 * Runs the firmware-download (固件烧录) view inside a real MainForm host against a DeviceStandIn
 * process on a serial port, plus a CAN socket when a CAN protocol is chosen. Each test calls Start
 * first, which writes the device's JSON data, launches the device, builds the host, opens or skips
 * the port and selects the download tab. The test then drives controls found by field name, pumps
 * the message loop with Until, and checks three things: the view's labels, the image file the
 * device wrote, and the device's log lines. Broadcasts with action com.brivador.update are
 * collected in mBroadcasts throughout the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using BMS.Tests.Support;
using BMS_PC_Display;
using BMS_PC_Display.Bean;
using BMS_PC_Display.Core;
using BMS_PC_Display.interfaces;
using Newtonsoft.Json.Linq;
using Xunit;
using static BMS.Tests.HostTests;

namespace BMS.Tests
{
    /// <summary>固件烧录 (EvraRen) in the running host, against the device stand-in on /dev/ttyUSB60.</summary>
    public class EvraRenTests : IDisposable
    {
        /// <summary>
        /// The same port name is given to the device on its command line, to the host's
        /// setSerialPort, and used as the key into the cached port configs.
        /// </summary>
        private const string PortName = "/dev/ttyUSB60";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own random temp folder
        /// for device data, firmware files, the CAN socket and the received image.
        /// </summary>
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "evraren-" + Path.GetRandomFileName());
        /// <summary>
        /// Holds the "state" extra of each update broadcast in arrival order; every read and write
        /// locks the list itself.
        /// </summary>
        private readonly List<string> mBroadcasts = new List<string>();
        private DeviceStandIn mDevice;
        private MainForm mHost;
        private Form mView;

        /// <summary>
        /// Adds each broadcast's "state" extra, or "none" when it is absent, to the shared list
        /// under the same lock the tests use.
        /// </summary>
        private class Receiver : BroadcastReceiver
        {
            public List<string> Got;
            public void OnReceiver(Intent intent) { lock (Got) Got.Add(intent.getExtra("state", "none").ToString()); }
        }

        public EvraRenTests() { Directory.CreateDirectory(mDir); }

        /// <summary>
        /// Stops the serial port before closing the host and ends the device before the recursive
        /// delete, which also removes the CAN socket and image.bin.
        /// </summary>
        public void Dispose()
        {
            mHost?.stopSerialPort();
            mHost?.Close();
            mDevice?.Dispose();
            Directory.Delete(mDir, true);
        }

        /// <summary>Device with its "evraren" options and battery SOC; the host on product type 0 (JSON) or 1 (binary), port open or not.</summary>
        private void Start(int productType = 0, bool askBaud = false, string soc = "85.6", bool open = true, int canProtocol = 0)
        {
            // Begins from the repository's stub device data and edits only SOC, the optional
            // ProtocolVersion block and the evraren options before writing a private copy to this
            // test's folder.
            var data = JObject.Parse(File.ReadAllText(Path.Combine(DeviceStandIn.RepoRoot, "stubs", "bms_device.json")));
            data["json"]["cellInfo"]["SOC"] = soc;
            if (canProtocol != 0) data["blocks"]["ProtocolVersion"] = JArray.Parse("[[\"u8\", " + canProtocol + "]]");
            // image_file tells the device where to write what it receives. request_reply is "AA"
            // only when askBaud is set, and that is the case in which the RS485 test expects
            // "update baud 19200" in the log.
            data["evraren"] = new JObject { ["image_file"] = Path.Combine(mDir, "image.bin"), ["request_reply"] = askBaud ? "AA" : "DA" };
            File.WriteAllText(Path.Combine(mDir, "device.json"), data.ToString());
            string can = Path.Combine(mDir, "can.sock");
            // The socket path goes both to the device's --can argument and into BMS_CAN_SOCKET in
            // this process, so that host and device name the same socket.
            Environment.SetEnvironmentVariable("BMS_CAN_SOCKET", can);
            mDevice = new DeviceStandIn(PortName + " --data " + Path.Combine(mDir, "device.json") + " --can " + can);

            // Removes any plugin-config.xml in the plugins folder before the host is built, so the
            // plugin list is not shaped by a file left from an earlier run.
            File.Delete(Path.Combine(Application.StartupPath, "plugins", "plugin-config.xml"));
            mHost = new MainForm();
            // a second tab to try to leave to; the real-time tab stays out: its unplug notice waits for a click
            PluginLoader.getWholePluginList().RemoveAll(p => p.ModuleName != "固件烧录" && p.ModuleName != "参数设置");
            mHost.Show();
            Application.DoEvents();
            // Product type, device address and communication method are all set before the port is
            // configured and opened. The method is 1 only when a CAN protocol is given.
            mHost.SetProductType(productType);
            mHost.SetCurrentEnergyStorageDeviceAddress(1); // the pack the device search found
            mHost.SetCommunicationMethod(canProtocol == 0 ? 0 : 1);
            mHost.setSerialPort(PortName, "115200");
            // For CAN the host opens the adapter directly with these arguments and the toolbar
            // button is not used; open=false leaves a serial host with no port at all.
            if (canProtocol != 0) mHost.startSerialPort("Zlg-VCI_USBCAN1", 0u, (byte)0x00, (byte)0x1C);
            else if (open) OpenPort();
            var filter = new IntentFilter();
            filter.addAction("com.brivador.update");
            // The receiver is registered only after the port is opened, so broadcasts sent while
            // opening are not collected.
            mHost.registerReceiver(new Receiver { Got = mBroadcasts }, filter);
            IPlugin plugin = PluginLoader.getLoadedPluginList().First(p => p.ModuleName == "固件烧录");
            // The download view is the plugin's first child node. The tab selected is the one
            // whose controls contain that view.
            mView = (Form)((APlugin)plugin).ChildNodes[0];
            var tabs = Field<TabControl>(mHost, "mTabControl");
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(t => t.Controls.Contains(mView));
            Application.DoEvents();
        }

        private void OpenPort() => Field<ToolStripButton>(mHost, "toolStripButton1").PerformClick(); // 开始

        /// <summary>
        /// PumpUntil keeps the message loop running for up to ms milliseconds. On timeout with
        /// expect true, done is asserted once more so the test fails at that point; with expect
        /// false it only waits.
        /// </summary>
        private static void Until(Func<bool> done, int ms = 30000, bool expect = true)
        {
            if (!MessageLoop.PumpUntil(done, ms) && expect) Assert.True(done());
        }

        private T View<T>(string name) => Field<T>(mView, name);
        private string Text(string name) => View<Control>(name).Text;
        private string DeviceLog => string.Join("\n", mDevice.Lines);

        /// <summary>
        /// Seeding Random with the size makes the content repeatable: two files of the same size,
        /// such as chosen.bin and dropped.bin, hold identical bytes and differ only by name.
        /// </summary>
        private string Firmware(int size, string name = "app.bin")
        {
            string path = Path.Combine(mDir, name);
            var bytes = new byte[size];
            new Random(size).NextBytes(bytes);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>CRC-32 (zip) that the tail carries.</summary>
        private static uint Crc32(byte[] data)
        {
            // Reflected CRC-32 with polynomial 0xEDB88320, initial value all ones and a final
            // inversion, processed bit by bit. The tests write its result big-endian into bytes 4
            // to 7 of the 12-byte tail.
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }

        /// <summary>
        /// Lower-case hex digest; the tests compare it to the host's file case-insensitively.
        /// </summary>
        private static string Md5(byte[] data) => string.Concat(MD5.Create().ComputeHash(data).Select(b => b.ToString("x2")));

        /// <summary>Unlocks the panel, chooses the file and starts the download; the next message box is caught.</summary>
        private Func<string> Download(string file)
        {
            // Typing "upgrade" unlocks the download panel; the first test shows this.
            View<TextBox>("mTb_Password").Text = "upgrade";
            View<TextBox>("TbDownloadFilePath").Text = file;
            string message = null;
            // The dialog hook is set before the click because the result box appears only after
            // the download finishes. The returned function yields null until that box has been
            // caught.
            OnNextDialog(box => message = MessageOf(box));
            View<Button>("BtnDownload").PerformClick();
            return () => message;
        }

        [Fact]
        public void PasswordUpgradeOpensTheDownloadPanelAnd5678AlsoTheFileTool()
        {
            Start(open: false);
            Assert.True(View<GroupBox>("mGb_Password").Visible);
            // One character short leaves the password group visible, so the full password must
            // match.
            View<TextBox>("mTb_Password").Text = "upgrad";
            Assert.True(View<GroupBox>("mGb_Password").Visible);
            View<TextBox>("mTb_Password").Text = "upgrade";
            Assert.False(View<GroupBox>("mGb_Password").Visible);
            Assert.True(View<GroupBox>("mGb_Update").Visible);
            Assert.False(View<GroupBox>("Gb_Tool").Visible);

            // A fresh instance of the view is needed because the hosted one already hid its
            // password group after "upgrade". This copy is not in the host, so it is closed here.
            mView = (Form)Activator.CreateInstance(mView.GetType());
            mView.Show();
            View<TextBox>("mTb_Password").Text = "5678";
            Assert.False(View<GroupBox>("mGb_Password").Visible);
            Assert.True(View<GroupBox>("Gb_Tool").Visible);
            mView.Close();
        }

        [Fact]
        public void ReadShowsTheBoardsSoftwareAndFirmwareVersions()
        {
            Start();
            View<Button>("BtnReadSwVersion").PerformClick();
            // The read happens in the background, so the test waits for the software box to fill
            // before checking both versions.
            Until(() => Text("TbSwVersion") != "");
            Assert.Equal("1.2.3", Text("TbSwVersion"));
            Assert.Equal("FW-R5-1.2.3", Text("TbHwVersion"));
        }

        [Fact]
        public void FirmwareFileIsChosenInTheDialogOrDroppedOnTheBox()
        {
            Start(open: false);
            string chosen = Firmware(100, "chosen.bin"), dropped = Firmware(100, "dropped.bin");
            OnNextDialog(dialog =>
            {
                var controls = new List<Control>();
                // Walks the dialog's whole control tree, because the editable file-name combo box
                // sits inside nested containers.
                void All(Control c) { foreach (Control child in c.Controls) { controls.Add(child); All(child); } }
                All(dialog);
                controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = chosen;
                dialog.AcceptButton.PerformClick();
            });
            View<Button>("BtnFileSelector").PerformClick();
            Until(() => Text("TbDownloadFilePath") == chosen);

            var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { dropped }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
            // OnDragDrop is protected on Control, so it is called through reflection to deliver
            // the file-drop data to the path box.
            typeof(Control).GetMethod("OnDragDrop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(View<TextBox>("TbDownloadFilePath"), new object[] { drop });
            Until(() => Text("TbDownloadFilePath") == dropped);
        }

        [Fact]
        public void DownloadOverRs485SwitchesBaudWhenAskedSendsEveryChunkAndReadsTheVersionsAgain()
        {
            Start(askBaud: true);
            string file = Firmware(20000);
            var message = Download(file);
            // The button is disabled right after the click and is enabled again only after the
            // download ends, as asserted further down.
            Assert.False(View<Button>("BtnDownload").Enabled);
            Until(() => Text("LabelDownloadResult") == "OK");
            Until(() => Text("LabSwVersion") == "1.2.3" && message() != null);
            Assert.Equal("FW-R5-1.2.3", Text("LabFwVersion"));
            Assert.Equal("固件烧录成功", message());
            // Worked value: 20000 + 12 = 20012 bytes, and 20012 / 512 = 39.09, which rounds up to
            // 40 packs, matching the 40 declared in the device log.
            Assert.Equal(40, View<ProgressBar>("PbDownload").Maximum); // (20000 + 12-byte tail) / 512, rounded up
            Assert.Equal(40, View<ProgressBar>("PbDownload").Value);
            Assert.True(int.TryParse(Text("LabelCostTime"), out _));
            Assert.True(View<Button>("BtnDownload").Enabled);

            // the device got the file plus its tail (magic bytes, CRC32 it checked), at 19200 baud
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(mDir, "image.bin")).Take(20000));
            // The device log may lag behind the view, so this waits up to 5 s for the success line
            // without failing and lets the asserts below decide.
            Until(() => DeviceLog.Contains("-> success"), 5000, false);
            Assert.Contains("update baud 19200", DeviceLog);
            Assert.Contains("image 20012 bytes in 40 packs (declared 40), tail and CRC32 ok -> success", DeviceLog);
            Assert.DoesNotContain("not understood", DeviceLog);
            // The download ran at 19200, yet afterwards the cached config for the port reads
            // 115200 again.
            Assert.Equal(115200, SerialPortConfig.getCacheSerialPorts()[PortName].BaudRate);
            // Three state broadcasts are expected from this download, in this order.
            lock (mBroadcasts) Assert.Equal(new[] { "True", "True", "False" }, mBroadcasts);
        }

        [Fact]
        public void StorageProductDownloadsAtItsUpdateBaudWithAddressesAndSendsATailedFileAsItIs()
        {
            Start(productType: 1);
            string file = Firmware(3000);
            byte[] body = File.ReadAllBytes(file);
            uint crc = Crc32(body);
            // The file already ends in a tail with its own CRC-32, so the image the device
            // receives must equal it byte for byte, with no second tail added.
            File.WriteAllBytes(file, body.Concat(new byte[] { 0x10, 0x03, 0xAA, 0xAA, (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc, 0x55, 0x55, 0x55, 0x55 }).ToArray());
            var message = Download(file);
            Until(() => Text("LabelDownloadResult") != "--");
            Until(() => message() != null);
            Assert.Equal("OK", Text("LabelDownloadResult"));
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(mDir, "image.bin")));
            // Worked value: 3000 + 12 = 3012 bytes, and 3012 / 512 = 5.88, which rounds up to 6
            // packs.
            Assert.Contains("<- ab fa 01 06 00 da ff 06 00", DeviceLog); // host 0xFA to pack 1, 6 packs
            Assert.Contains("update baud 38400", DeviceLog); // 56000: a custom divisor over B38400
            Assert.DoesNotContain("not understood", DeviceLog);
            Assert.Equal("固件烧录成功", message());
            Assert.NotEqual("--", Text("LabSwVersion"));
        }

        [Theory]
        [InlineData(10)] // one 6-byte slice per frame and acknowledgement
        [InlineData(2)] // 20 slices per command, sent as a burst of frames
        public void DownloadOverCanSendsStartInfoSlicesAndEndFramesInBothSliceModes(int protocolVersion)
        {
            Start(productType: 1, canProtocol: protocolVersion);
            string file = Firmware(1000);
            var message = Download(file);
            Until(() => Text("LabelDownloadResult") != "--");
            Assert.Equal("OK", Text("LabelDownloadResult"));
            Until(() => message() != null);
            Assert.Equal("固件烧录成功", message());
            Assert.Equal("1.2.3", Text("LabSwVersion"));
            // Worked value: 1000 + 12 = 1012 bytes, and 1012 / 6 = 168.67, which rounds up to 169
            // slices. The maximum is the same in both slice modes.
            Assert.Equal(169, View<ProgressBar>("PbDownload").Maximum); // 6-byte slices of the 1012-byte staged file

            // Rebuilds the staged file the host sends, the body plus its tail, so the CRC16 can be
            // worked out the same way the device log reports it.
            byte[] staged = File.ReadAllBytes(file).Concat(new byte[12]).ToArray();
            uint crc = Crc32(File.ReadAllBytes(file));
            new byte[] { 0x10, 0x03, 0xAA, 0xAA, (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc, 0x55, 0x55, 0x55, 0x55 }.CopyTo(staged, 1000);
            // The bytes of GetCRC16 are printed in the order returned, in lower-case hex with no
            // dashes, to match the format of the device log.
            string crc16 = BitConverter.ToString(BMS_PC_Display.Utils.VerifyUtil.GetCRC16(staged, 0, staged.Length)).Replace("-", "").ToLower();
            Until(() => DeviceLog.Contains("can OTA end"), 5000, false); // the stand-in's log arrives on its own
            Assert.Contains("can OTA file end: 1012 bytes, CRC " + crc16, DeviceLog);
            Assert.Contains("can OTA end", DeviceLog);
        }

        [Fact]
        public void DownloadNeedsAnOpenPortAndFailsWhenTheBatteryIsLow()
        {
            // SOC "5" makes the device refuse, but the first attempt never reaches it because no
            // port is open, and the button stays enabled.
            Start(soc: "5", open: false);
            var message = Download(Firmware(600));
            Until(() => message() != null);
            Assert.Equal("串口未打开", message());
            Assert.True(View<Button>("BtnDownload").Enabled);

            OpenPort();
            message = Download(Firmware(600));
            Until(() => Text("LabelDownloadResult") == "FAIL" && message() != null);
            Assert.Equal("电量低，升级失败", message());
            Assert.Contains("update refused: battery low", DeviceLog);
            // No host frame whose fourth byte is db may appear in the log once the update was
            // refused.
            Assert.DoesNotMatch("<- ab .. .. db ", DeviceLog);
            // Only two broadcasts follow the refused download; the test waits for both before
            // checking their order.
            Until(() => { lock (mBroadcasts) return mBroadcasts.Count == 2; });
            lock (mBroadcasts) Assert.Equal(new[] { "True", "False" }, mBroadcasts);
        }

        [Fact]
        public void TabCannotBeLeftDuringADownloadAndALostPortFailsIt()
        {
            Start();
            var tabs = Field<TabControl>(mHost, "mTabControl");
            TabPage mine = tabs.SelectedTab;
            // Worked value: 100000 + 12 = 100012 bytes, and 100012 / 512 = 195.3, so 196 packs.
            // The test waits until more than two have gone, so the download is surely under way.
            var message = Download(Firmware(100000));
            Until(() => View<ProgressBar>("PbDownload").Value > 2);
            TabPage other = tabs.TabPages.Cast<TabPage>().FirstOrDefault(t => t != mine);
            // The check for leaving the tab runs only if a second tab was loaded; the stop and
            // failure steps below run in any case.
            if (other != null)
            {
                tabs.SelectedTab = other;
                Until(() => message() != null);
                Assert.Equal("正在烧录固件，不能切换界面", message());
                Assert.Same(mine, tabs.SelectedTab);
            }

            Field<ToolStripButton>(mHost, "toolStripButton3").PerformClick(); // 停止: the port goes away
            Until(() => Text("LabelDownloadResult") == "FAIL");
            // The progress stopped short of the 196 packs, and the device never logged success.
            Assert.True(View<ProgressBar>("PbDownload").Value < 196);
            Assert.DoesNotContain("-> success", DeviceLog);
            Until(() => { lock (mBroadcasts) return mBroadcasts.LastOrDefault() == "False"; });
            // Once the download has failed, the tab can be left again.
            if (other != null)
            {
                tabs.SelectedTab = other;
                Application.DoEvents();
                Assert.Same(other, tabs.SelectedTab);
            }
        }

        [Fact]
        public void FileToolMergesBootAndApplicationAppendsTheCrcTailWritesTheMd5AndZips()
        {
            Start(open: false);
            View<TextBox>("mTb_Password").Text = "5678";
            string boot = Firmware(3000, "boot.bin"), app = Firmware(5000, "app.bin"), notes = Firmware(10, "notes.json");
            string output = Path.Combine(mDir, "out");
            View<TextBox>("Tb_Boot_File_Path").Text = boot;
            View<TextBox>("Tb_Application_File_Path").Text = app;
            View<TextBox>("Tb_Other_File").Text = notes;
            View<TextBox>("Tb_Output_File_Path").Text = output;
            foreach (var box in new[] { "CbCombineBootAndApplication", "CbEncrypt", "CbCalcMd5", "CbPack" }) View<CheckBox>(box).Checked = true;
            string explorerLog = Path.Combine(Application.StartupPath, "explorer.log");
            File.Delete(explorerLog);
            var dialogs = new List<string>(); // an error box ("文件操作失败") is closed and noted instead of blocking
            // Every 100 ms the timer closes any open modal form and records its title, so an error
            // box cannot block the run. An empty list then means no box was shown.
            var closer = new System.Windows.Forms.Timer { Interval = 100 };
            closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => { dialogs.Add(f.Text); f.Close(); });
            closer.Start();
            try
            {
                View<Button>("BtnRun").PerformClick();
                Assert.Empty(dialogs);

                string zip = Path.Combine(output, "boot_app_crc32_Archive.zip");
                // The host writes the path it opens into explorer.log in the startup folder.
                // Waiting for that file is how the test knows the run has finished.
                Until(() => File.Exists(explorerLog));
                Assert.Contains(zip, File.ReadAllText(explorerLog));
                string unpacked = Path.Combine(mDir, "unpacked");
                ZipFile.ExtractToDirectory(zip, unpacked);
                Assert.Equal(new[] { "boot_app_crc32.bin", "boot_app_crc32_md5.txt", "notes.json" },
                    Directory.GetFiles(unpacked).Select(Path.GetFileName).OrderBy(n => n));
                byte[] image = File.ReadAllBytes(Path.Combine(unpacked, "boot_app_crc32.bin"));
                // Worked value: boot padded with zeros to 20 × 1024 = 20480 bytes, plus 5000 bytes
                // of application, plus the 12-byte tail, gives 25492 bytes.
                Assert.Equal(20 * 1024 + 5000 + 12, image.Length);
                Assert.Equal(File.ReadAllBytes(boot), image.Take(3000));
                Assert.All(image.Skip(3000).Take(20 * 1024 - 3000), b => Assert.Equal(0, b));
                Assert.Equal(File.ReadAllBytes(app), image.Skip(20 * 1024).Take(5000));
                // The CRC covers everything except the tail, while the MD5 below covers the whole
                // image including the tail.
                uint crc = Crc32(image.Take(image.Length - 12).ToArray());
                Assert.Equal(new byte[] { 0x10, 0x03, 0xAA, 0xAA, (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc, 0x55, 0x55, 0x55, 0x55 },
                    image.Skip(image.Length - 12));
                Assert.Equal(Md5(image), File.ReadAllText(Path.Combine(unpacked, "boot_app_crc32_md5.txt")).Trim(), StringComparer.OrdinalIgnoreCase);
                // The MD5 file is also left in the output folder, not only inside the zip.
                Assert.True(File.Exists(Path.Combine(output, "boot_app_crc32_md5.txt")));

                // MD5 alone, output beside the source: the source stays, its MD5 is written next to it
                View<TextBox>("Tb_Output_File_Path").Text = "";
                View<TextBox>("Tb_Other_File").Text = "";
                foreach (var box in new[] { "CbCombineBootAndApplication", "CbEncrypt", "CbPack" }) View<CheckBox>(box).Checked = false;
                File.Delete(explorerLog);
                View<Button>("BtnRun").PerformClick();
                Assert.Empty(dialogs);
                Until(() => File.Exists(explorerLog));
                Assert.True(File.Exists(app));
                Assert.Equal(Md5(File.ReadAllBytes(app)), File.ReadAllText(Path.Combine(mDir, "app_md5.txt")).Trim(), StringComparer.OrdinalIgnoreCase);
            }
            finally
            {
                // The timer is stopped even when an assert fails, so it cannot keep closing forms
                // in later tests.
                closer.Stop();
            }
        }
    }
}
