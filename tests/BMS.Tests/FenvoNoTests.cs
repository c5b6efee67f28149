/*
 * Drives the 历史记录 plugin end to end inside a live MainForm, with a DeviceStandIn process serving a
 * JSON data file on a pseudo serial port. Each test calls Start, which writes the record counts
 * into that data file, builds the host with only this plugin, opens the port and presses the
 * toolbar start button. The test then clicks the plugin's buttons and polls the plugin's private
 * fields through reflection until the view settles. The plugin's record and info types live in the
 * assembly the host loaded, so they are reached by name and reflection rather than referenced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BMS.Tests.Support;
using BMS_PC_Display;
using BMS_PC_Display.Core;
using BMS_PC_Display.Widgets;
using NPOI.HSSF.UserModel;
using Xunit;
using static BMS.Tests.HostTests;

namespace BMS.Tests
{
    /// <summary>历史记录 (FenvoNo) in the running host, against the device stand-in on /dev/ttyUSB30.</summary>
    public class FenvoNoTests : IDisposable
    {
        /// <summary>
        /// Must be the same path in three places: the DeviceStandIn command line, setSerialPort and
        /// the frames the device logs.
        /// </summary>
        private const string PortName = "/dev/ttyUSB30";
        /// <summary>
        /// Deleted in Start before the host is built and again in Dispose, so a test never starts
        /// from a plugin selection saved by an earlier one.
        /// </summary>
        private static readonly string PluginConfig = Path.Combine(Application.StartupPath, "plugins", "plugin-config.xml");
        private DeviceStandIn mDevice;
        private MainForm mHost;
        private Form mView;

        /// <summary>
        /// The host is closed before the device is disposed, while its port still exists; either
        /// may be null if Start failed early.
        /// </summary>
        public void Dispose()
        {
            mHost?.Close();
            mDevice?.Dispose();
            File.Delete(PluginConfig);
        }

        /// <summary>Device with running/warning record counts; the host with FenvoNo as its only plugin, on
        /// product type 0 (JSON lines, the host's default) or 1 (binary frames, what MelveRex chooses).</summary>
        private void Start(int run, int warn, int productType = 0)
        {
            // A fixed file name, so every Start overwrites the data of the previous test.
            string data = Path.Combine(Path.GetTempPath(), "fenvono-device.json");
            // Splices the stub device JSON after a historyRecord member by dropping the stub's
            // leading '{'. For example, run 205 and warn 7 give
            // {"historyRecord":{"num":205,"warnNum":7}, followed by the rest of the stub object.
            // The stub must begin with '{' after whitespace and have at least one member of its
            // own, or the comma leaves invalid JSON.
            File.WriteAllText(data, "{\"historyRecord\":{\"num\":" + run + ",\"warnNum\":" + warn + "},"
                + File.ReadAllText(Path.Combine(DeviceStandIn.RepoRoot, "stubs", "bms_device.json")).TrimStart().Substring(1));
            mDevice = new DeviceStandIn(PortName + " --data " + data);
            ProgramStart.Prepare();
            File.Delete(PluginConfig);
            // Both globals are set before MainForm is constructed.
            Global.ProductType = productType;
            Global.CommunicateMethd = 0;
            mHost = new MainForm();
            // Trims the plugin list after MainForm is built but before Show, so exactly one plugin
            // loads; the Single() below throws if that is not so.
            PluginLoader.getWholePluginList().RemoveAll(p => p.ModuleName != "历史记录");
            mHost.Show();
            Application.DoEvents();
            // The plugin's first child node is its form, and every View lookup reads private
            // fields of this form.
            mView = (Form)((APlugin)PluginLoader.getLoadedPluginList().Single()).ChildNodes[0];
            mHost.SetCurrentEnergyStorageDeviceAddress(1); // binary frames go to the pack at bus address 1
            // The port is set first, then the start button opens it.
            mHost.setSerialPort(PortName, "115200");
            Toolbar("toolStripButton1"); // 开始
            Application.DoEvents();
        }

        /// <summary>
        /// The toolbar buttons are private fields of MainForm, so they are found by field name and
        /// clicked directly.
        /// </summary>
        private void Toolbar(string button) => Field<ToolStripButton>(mHost, button).PerformClick();

        /// <summary>
        /// Fails the test when PumpUntil gives up; the default wait is 20 s.
        /// </summary>
        private static void Until(Func<bool> done, int ms = 20000) => Assert.True(MessageLoop.PumpUntil(done, ms));

        private T View<T>(string name) => Field<T>(mView, name);
        private void Click(string button) => View<Button>(button).PerformClick();
        // the plugin's own types come from out/plugins/FenvoNo.dll as the host loaded it
        private IList Runtime => View<IList>("RuntimeHistoryList");
        /// <summary>
        /// Typed as the non-generic IList because the element type exists only in the loaded plugin
        /// assembly.
        /// </summary>
        private IList Warn => View<IList>("WarnHistoryList");
        /// <summary>
        /// ColumnData follows the grid's column order: index 1 is the time, 2 the total voltage and
        /// 8 the state.
        /// </summary>
        private static List<string> Cells(object record) => (List<string>)record.GetType().GetProperty("ColumnData").GetValue(record);
        private object Info(string name)
        {
            // DeviceInfo is a singleton reached through its static GetInstance, and the property
            // is then read by name.
            Type type = mView.GetType().Assembly.GetType("FenvoNo.Bean.DeviceInfo");
            return type.GetProperty(name).GetValue(type.GetMethod("GetInstance").Invoke(null, null));
        }
        /// <summary>
        /// BtnRead is disabled while a read runs, so an enabled button marks the end of a read or a
        /// pause.
        /// </summary>
        private bool Idle => View<Button>("BtnRead").Enabled;

        private void ReadAll(int run, int warn)
        {
            Click("BtnRead");
            // Both counts and Idle are required, because the counts can reach their targets before
            // the read has finished.
            Until(() => Runtime.Count == run && Warn.Count == warn && Idle);
        }

        [Fact]
        public void ReadRtcShowsBoardClockAsLocalTimeAndSetRtcWritesThePcClock()
        {
            Start(0, 0);
            Click("BtnReadRTC");
            // Waits for a year to appear, which shows the reply has been formatted into the box.
            Until(() => View<TextBox>("TbRTC").Text.StartsWith("20"));
            DateTime shown = DateTime.ParseExact(View<TextBox>("TbRTC").Text, "yyyy/MM/dd HH:mm:ss", null);
            // The board clock must be shown in local time within 5 s of the PC.
            Assert.InRange((shown - DateTime.Now).TotalSeconds, -5, 5);

            string message = null;
            // Armed before the click, because the success box is modal and its own message loop
            // runs the timer.
            OnNextDialog(box => message = MessageOf(box));
            Click("BtnSetSystemRTC");
            Until(() => message != null);
            Assert.Equal("设置RTC成功", message);
            long pc = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // Range(-3, 4) yields offsets -3 to 0, so any time written up to 3 s before pc was
            // read is accepted.
            Assert.Contains(mDevice.Received(PortName), l => Enumerable.Range(-3, 4).Any(d => l.Contains("\"RW\": 1, \"time\": " + (pc + d) + "}")));
        }

        [Fact]
        public void ReadHistoryDecodesNewestFirstIntoBothGridsWithProgressAndPages()
        {
            Start(205, 7);
            ReadAll(205, 7);
            // The device info is filled in during the same read.
            Assert.Equal("BAT-R5-0001", Info("Identifier"));
            Assert.Equal("R5-15S-V1.0", Info("HwVersion"));
            var grid = View<DataGridView>("DgvRuntimeHistory");
            Assert.Equal(new[] { "序号", "时间", "总压(V)", "电流(A)", "SOC(%)", "最高单体(mV)", "最低单体(mV)", "温度(℃)", "状态" },
                grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
            // record 204 (the newest): time 1700000000 + 204*60 s, 52.04 V, 4.04 A, SOC 54, 3350+1, 3300-4 mV, 25 °C, state 0
            Assert.Equal(new[] { "1", "2023.11.15  01:37:20", "52.04", "4.04", "54", "3351", "3296", "25", "空闲" },
                Enumerable.Range(0, 9).Select(i => (string)grid.Rows[0].Cells[i].Value));
            Assert.Equal("2", (string)View<DataGridView>("DgvWarnHistory").Rows[1].Cells[0].Value);
            Assert.Equal("-1.50", (string)View<DataGridView>("DgvWarnHistory").Rows[1].Cells[3].Value);
            // The time strings sort ordinally by date, so a later time in row 0 than in row 204
            // means newest first.
            Assert.True(string.CompareOrdinal(Cells(Runtime[0])[1], Cells(Runtime[204])[1]) > 0);
            // Only one page of 100 rows is shown, out of 205 records.
            Assert.Equal(100, grid.Rows.Count);
            var bar = View<ProgressBar>("PbExRuntimeHistory");
            // DeclaredOnly picks the Text property declared on the plugin's progress bar type
            // itself, which shows read/total, instead of the inherited Control.Text.
            Assert.Equal("205/205", bar.GetType().GetProperty("Text", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly).GetValue(bar));
            Assert.Equal(205, bar.Value);
            Assert.Equal(7, View<ProgressBar>("PbExWarnHistory").Value);

            // 205 records at 100 a page give 3 pages, the last holding 5.
            Assert.Equal("3", View<TextBox>("TbRuntimeTotalPage").Text);
            Click("BtnRuntimeNextPage");
            // Page 2 starts at serial number 101.
            Until(() => (string)grid.Rows[0].Cells[0].Value == "101");
            View<TextBox>("TbRuntimePageJump").Text = "3";
            Click("BtnRuntimePageJump");
            // Page 3 holds records 201 to 205, so it has 5 rows.
            Until(() => grid.Rows.Count == 5 && (string)grid.Rows[0].Cells[0].Value == "201");
            Click("BtnRuntimePrePage");
            Until(() => View<TextBox>("TbRuntimeCurPage").Text == "2" && (string)grid.Rows[0].Cells[0].Value == "101");
            // A jump target that is not a number is ignored, and the page stays at 2 without any
            // wait.
            View<TextBox>("TbRuntimePageJump").Text = "x";
            Click("BtnRuntimePageJump");
            Assert.Equal("2", View<TextBox>("TbRuntimeCurPage").Text);
        }

        [Fact]
        public void WarningRecordsAloneAreReadWhenThereAreNoRunningRecords()
        {
            Start(0, 3);
            ReadAll(0, 3);
            // With no running records, only the warning grid fills.
            Assert.Equal(3, View<DataGridView>("DgvWarnHistory").Rows.Count);
        }

        [Fact]
        public void HistoryIsReadOverBinaryFramesToo()
        {
            // Product type 1 reads the same history over binary frames instead of JSON lines.
            Start(12, 7, productType: 1);
            ReadAll(12, 7);
            Assert.Equal("BAT-R5-0001", Info("Identifier")); // without the frame's NUL padding: it names the .xls file
            Assert.Equal("50.11", Cells(Runtime[0])[2]);
            Assert.Equal("放电", Cells(Runtime[0])[8]);
        }

        [Fact]
        public void PauseStopsAfterTheBatchInFlightAndContinueFinishesTheRead()
        {
            Start(205, 7);
            Click("BtnRead");
            Until(() => Runtime.Count > 0);
            // Pressed during a read, BtnContinue pauses it.
            Click("BtnContinue");
            Until(() => Idle);
            // Leaves time for the batch in flight to arrive before the count is sampled.
            Thread.Sleep(500);
            int paused = Runtime.Count;
            // About 500 ms more of pumping, during which the count must not grow.
            for (int i = 0; i < 25; i++) { Application.DoEvents(); Thread.Sleep(20); }
            Assert.Equal(paused, Runtime.Count);
            // The pause has to land strictly inside the read: at least one record, and fewer than
            // all 205.
            Assert.InRange(paused, 1, 204);
            Assert.Equal("继续", View<Button>("BtnContinue").Text);
            Click("BtnContinue");
            Until(() => Runtime.Count == 205 && Warn.Count == 7 && Idle);
        }

        [Fact]
        public void SaveWritesDeviceInfoRunningAndWarningSheets()
        {
            Start(12, 7);
            ReadAll(12, 7);
            string path = Path.Combine(Path.GetTempPath(), "fenvono-" + Path.GetRandomFileName() + ".xls");
            string message = null;
            // The timer ticks inside whichever modal dialog is open, first the save dialog and
            // then the result box.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The newest modal form is the one currently blocking the Save click.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog == null) return;
                // The result box ends the exchange: its text is kept, the timer stops, and closing
                // the box lets the Save click return.
                if (dialog is CustomMessageBox) { message = MessageOf(dialog); timer.Stop(); dialog.Close(); return; }
                // the save dialog: its file name box holds the proposed name <identifier>.xls
                ComboBox name = AllControls(dialog).OfType<ComboBox>().FirstOrDefault(c => c.Text == "BAT-R5-0001.xls");
                // Ticks until the proposed file name has appeared in the dialog.
                if (name == null) return;
                name.Text = path;
                // The save dialog's button is found by its text.
                AllControls(dialog).OfType<Button>().First(b => b.Text.Contains("Save")).PerformClick();
            };
            timer.Start();
            Click("BtnSave");
            Until(() => message != null);
            Assert.Equal("保存成功", message);
            using (var file = File.OpenRead(path))
            {
                var book = new HSSFWorkbook(file);
                Assert.Equal(new[] { "BMS信息", "运行数据", "告警数据" }, Enumerable.Range(0, book.NumberOfSheets).Select(i => book.GetSheetName(i)));
                Assert.Equal("电池编码", book.GetSheetAt(0).GetRow(0).GetCell(0).StringCellValue);
                Assert.Equal("BAT-R5-0001", book.GetSheetAt(0).GetRow(1).GetCell(0).StringCellValue);
                // 13 rows: the header plus 12 running records. The warning sheet below has the
                // header plus 7 rows, giving 8.
                Assert.Equal(13, book.GetSheetAt(1).PhysicalNumberOfRows);
                Assert.Equal("50.11", book.GetSheetAt(1).GetRow(1).GetCell(2).StringCellValue);
                Assert.Equal(8, book.GetSheetAt(2).PhysicalNumberOfRows);
            }
            File.Delete(path);
        }

        /// <summary>
        /// Depth first, every descendant follows its parent.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));

        [Fact]
        public void ClearAfterUnlockEmptiesTheDeviceHistoryAndTheView()
        {
            Start(12, 7);
            ReadAll(12, 7);
            // The clear button stays hidden until the password box is unlocked.
            Assert.False(View<Button>("BtnClearHistory").Visible);
            View<TextBox>("TbPassword").Text = "5678";
            Assert.True(View<Button>("BtnClearHistory").Visible);
            // Entering the password reveals the button and empties the box.
            Assert.Equal("", View<TextBox>("TbPassword").Text);
            // Confirms the clear prompt with its OK button.
            OnNextDialog(box => Field<Button>(box, "btnOK").PerformClick());
            Click("BtnClearHistory");
            Until(() => Runtime.Count == 0 && Warn.Count == 0 && View<DataGridView>("DgvRuntimeHistory").Rows.Count == 0);
            // Spaces are removed so the check holds however the device logs its JSON.
            Assert.Contains(mDevice.Received(PortName), l => l.Replace(" ", "").Contains("\"record\":65535"));
            Click("BtnRead");
            // A new read after the clear finds no records of either kind.
            Until(() => (int)Info("WarnHistoryNum") == 0 && Idle && Runtime.Count == 0);
        }

        [Fact]
        public void DisconnectResetsTheReadAndAHardwareChangeClearsTheView()
        {
            Start(205, 7);
            Click("BtnRead");
            Until(() => Runtime.Count > 0);
            Toolbar("toolStripButton3"); // 停止
            // Stopping the connection resets the read position and count at once, without pumping.
            Assert.Equal(0, (int)Info("CurDownloadRunHistoryIndex"));
            Assert.Equal(0, (int)Info("RunHistoryNum"));
            Toolbar("toolStripButton1");
            // Reopening may need a moment before the plugin is idle again.
            Until(() => Idle, 10000);
            ReadAll(205, 7);

            // Setting the same hardware again keeps the records; only a change of hardware clears
            // them.
            mHost.setHardware("R5-15S-V1.0");
            Application.DoEvents();
            Assert.Equal(205, Runtime.Count);
            mHost.setHardware("BWT-45100-15S-V1.0");
            Until(() => Runtime.Count == 0 && View<DataGridView>("DgvRuntimeHistory").Rows.Count == 0);
        }
    }
}
