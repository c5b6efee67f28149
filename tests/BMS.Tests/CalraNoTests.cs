/*
 * Builds the CalraNo plugin against an in-process IHostForm and checks the parallel-monitoring
 * grid and the day's xls files it writes. The constructor attaches the host, shows the plugin's
 * form and starts it, then waits until the grid has its 38 columns. ConnectDevice opens the pty
 * twice: once for writing, used by the queue's Execute, and once for reading, used by a background
 * thread. That thread splits the incoming text at "\r\n" and hands each JSON line first to the
 * queue's HandleData and then to parseData, the same path the host uses. Tests without
 * ConnectDevice call parseData directly with replies built by CellInfo. Pump runs the WinForms
 * message loop until a condition holds, because the plugin updates the grid on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BMS_PC_Display.Bean;
using BMS_PC_Display.Core;
using BMS_PC_Display.interfaces;
using BMS.Tests.Support;
using CalraNo.Controllers;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using Tools.Command;
using Tools.Command.Cmd2;
using Xunit;

namespace BMS.Tests
{
    /// <summary>
    /// 并机监控 (CalraNo): the plugin built as the loader builds it, its host calls made as the host makes
    /// them; replies come from the device stand-in over its pty, handed to the command queue and to
    /// parseData like the host's JSON serial transport does.
    /// </summary>
    public class CalraNoTests : IDisposable
    {
        /// <summary>
        /// PORT is the one path that DeviceStandIn and both FileStreams open. R3 and R5 are the
        /// hardware strings given to HardwareChanged: R3 gives the 38-column layout with 15 cells,
        /// and R5 gives 35 columns with 10 cells.
        /// </summary>
        private const string PORT = "/dev/ttyUSB50";
        private const string R3 = "BWT-45100-15S-V1.0", R5 = "R5-15S-V1.0";

        /// <summary>
        /// Every host call the tests rely on is backed by a public field that a test sets directly
        /// (Hardware, ProductType, Address, Queue, Receiver). The other calls do nothing or return
        /// fixed answers.
        /// </summary>
        private class Host : IHostForm
        {
            public string Hardware = R3;
            public int ProductType = 0;
            public byte Address = 3;
            public BroadcastReceiver Receiver;
            public Chrysanthemum2 Queue;
            /// <summary>
            /// Both overloads enqueue on the same Queue and ignore the port name. Queue is only
            /// assigned in ConnectDevice, so tests that send commands connect first.
            /// </summary>
            public void SendPriorityCommand(PriorityCommand priority) => Queue.EnqueueCommand(priority);
            public void SendPriorityCommand(string portName, PriorityCommand priorityCommand) => Queue.EnqueueCommand(priorityCommand);
            public string getHardware() => Hardware;
            public int GetProductType() => ProductType;
            public byte GetCurrentEnergyStorageDeviceAddress() => Address;
            /// <summary>
            /// Only the latest receiver is kept and the filter is ignored, so sendBroadcast hands
            /// any intent to it whatever its action.
            /// </summary>
            public void registerReceiver(BroadcastReceiver receiver, IntentFilter filter) => Receiver = receiver;
            public void StopPriorityCommand() { }
            public void StartPriorityCommand() { }
            public void ClearPriorityCommand() { }
            public void startSerialPort(params object[] args) { }
            public void stopSerialPort() { }
            public void setSerialPort(string serialPort, string baudRateStr) { }
            public bool SetSerialPorts(string[] serialPorts, int[] baudrates) => false;
            public bool isSerialPortOpen(string portName) => true;
            public string[] getAvailableSerialPortNames() => new[] { PORT };
            public string[] GetCommunicationPortNames() => new[] { PORT };
            public void SetCommunicationMethod(int method) { }
            public int GetCommunicationMethod() => 0;
            public void SetCommunicationParameter(object key, object value) { }
            public void SetProductType(int productType) => ProductType = productType;
            public void setHardware(string hardware) => Hardware = hardware;
            public void setPolling(bool isPolling) { }
            public void AddEnergyStorageDeviceAddress(int address) { }
            public void ClearEnergyStorageDeviceAddresses() { }
            public void SetCurrentEnergyStorageDeviceAddress(byte address) => Address = address;
            public byte GetHostComputerAddress() => 0xFA;
            /// <summary>
            /// The receiver runs on the caller's thread, so the plugin has handled the intent
            /// before sendBroadcast returns.
            /// </summary>
            public void sendBroadcast(Intent intent) => Receiver.OnReceiver(intent);
            public void unRegisterReceiver(BroadcastReceiver receiver) { }
            public void displayPluginConfigForm() { }
            public List<IPlugin> GetVisiblePluginInfoList() => new List<IPlugin>();
            public Version GetHostVersion() => new Version(1, 0);
            public void SetDisplayVersion(string version) { }
        }

        private readonly Host _host = new Host();
        private readonly PluginController _plugin;
        private readonly Form _form;
        private readonly DataGridView _grid;
        /// <summary>
        /// _device, _reader and _stop matter only after ConnectDevice. _stop is volatile because
        /// the reader thread polls it while Dispose sets it from the test thread.
        /// </summary>
        private DeviceStandIn _device;
        private Thread _reader;
        private volatile bool _stop;

        public CalraNoTests()
        {
            // As PluginLoader and the host do: create, set the host, show the tab's form, start,
            // language and hardware.
            _plugin = new PluginController();
            _plugin.FormLoader = _host;
            _form = (Form)_plugin.ChildNodes[0];
            _form.Show();
            _plugin.OnStart();
            _plugin.ChangeLanguage("cn");
            _plugin.HardwareChanged(_host.Hardware);
            // The grid is found by name anywhere in the control tree, because searchAllChildren is
            // true. Indexing [0] throws if no control has that name.
            _grid = (DataGridView)_form.Controls.Find("DgvParallelMonitoring", true)[0];
            // In the 38-column R3 layout, the address and totals fill indexes 0-18, cells 1-15
            // fill 19-33, and four status columns follow. The second Pump never succeeds, so it
            // simply runs the message loop for 200 ms before the test body starts.
            Pump(() => _grid.ColumnCount == 38);
            Pump(() => false, 200);
        }

        public void Dispose()
        {
            // The language goes back to cn first, because one test switches to en. The stop flag
            // and queue are next, so nothing more is written. Disposing the device closes the pty,
            // which makes the blocked Read fail and end the reader thread, which is then joined
            // for up to 3 s.
            _plugin.ChangeLanguage("cn");
            _stop = true;
            _host.Queue?.Stop();
            _device?.Dispose();
            _reader?.Join(3000);
            _form.Dispose();
        }

        /// <summary>
        /// Returns whether done became true within ms milliseconds. Several callers ignore the
        /// result and use it as a timed wait.
        /// </summary>
        private static bool Pump(Func<bool> done, int ms = 5000) => MessageLoop.PumpUntil(done, ms);

        /// <summary>
        /// Starts the device stand-in; commands go out as the transport's WriteLine, every reply line
        /// goes to the queue and to the plugin.
        /// </summary>
        private void ConnectDevice()
        {
            _device = new DeviceStandIn(PORT);
            // A buffer size of 1 keeps FileStream from holding bytes back, so each written line
            // reaches the pty as soon as it is flushed.
            var output = new FileStream(PORT, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            var input = new FileStream(PORT, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            // Execute is set before Start, so the first command taken from the queue already has
            // somewhere to go.
            _host.Queue = new Chrysanthemum2(50);
            _host.Queue.Execute = cmd =>
            {
                // SendCommand is cast to string and terminated with "\n". A command that is not a
                // string throws here, on the queue's thread.
                byte[] line = Encoding.ASCII.GetBytes((string)cmd.SendCommand + "\n");
                output.Write(line, 0, line.Length);
                output.Flush();
            };
            _host.Queue.Start();
            _reader = new Thread(() =>
            {
                var text = new StringBuilder();
                var buffer = new byte[4096];
                int n;
                // The loop ends when _stop is set or when Read returns 0, which happens at end of
                // stream or on an IOException.
                while (!_stop && (n = Read(input, buffer)) > 0)
                {
                    // A reply can arrive split across several reads, so bytes are accumulated and
                    // only complete lines are taken out below.
                    text.Append(Encoding.UTF8.GetString(buffer, 0, n));
                    // Each pass takes the text before the first "\r\n" and then removes it
                    // together with the two separator characters. For example, "{A}\r\n{B" yields
                    // {A} and leaves "{B" to wait for the next read.
                    for (int end; (end = text.ToString().IndexOf("\r\n")) >= 0; text.Remove(0, end + 2))
                    {
                        // Each line must be a flat JSON object with string values. The queue sees
                        // it first so it can complete its pending command. The plugin then gets
                        // its own dictionary, so keys that either side adds or removes do not
                        // reach the other.
                        var reply = JsonConvert.DeserializeObject<Dictionary<string, string>>(text.ToString(0, end));
                        _host.Queue.HandleData(reply);
                        _plugin.parseData(PORT, new Dictionary<string, string>(reply));
                    }
                }
            }) { IsBackground = true };
            _reader.Start();
        }

        private static int Read(Stream input, byte[] buffer)
        {
            try { return input.Read(buffer, 0, buffer.Length); }
            catch (IOException) { return 0; }  // the stand-in has closed the pty
        }

        /// <summary>
        /// Starts from the json.cellInfo section of stubs/bms_device.json, sets protocol to
        /// cellInfo, then applies the changes as key/value pairs. For example, CellInfo("vol",
        /// "50010") overrides vol only. An odd number of arguments throws on the missing value.
        /// </summary>
        private static Dictionary<string, string> CellInfo(params string[] changes)
        {
            var data = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(DeviceStandIn.RepoRoot, "stubs", "bms_device.json")))
                ["json"]["cellInfo"].ToObject<Dictionary<string, string>>();
            data["protocol"] = "cellInfo";
            for (int i = 0; i < changes.Length; i += 2) data[changes[i]] = changes[i + 1];
            return data;
        }

        /// <summary>
        /// The grid holds strings, so numbers are compared in their displayed format, such as
        /// "-1.20".
        /// </summary>
        private string Cell(int row, string column) => (string)_grid.Rows[row].Cells[column].Value;

        private string[] Titles() => _grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToArray();

        /// <summary>
        /// TodaysFile("Exchange", "15S.xls") gives SAVE_FOLDER/Exchange/ followed by today's date
        /// as yyyy-MM-dd, a dash and 15S.xls. A file checked across midnight would therefore be
        /// looked for under the new date.
        /// </summary>
        private static string TodaysFile(string sub, string name) => Path.Combine(PluginController.SAVE_FOLDER, sub,
            DateTime.Now.ToString("yyyy-MM-dd") + "-" + name);

        /// <summary>Header row and last row of the file, once its last row satisfies lastRow.</summary>
        private static string[][] Xls(string file, Func<string[], bool> lastRow)
        {
            string[][] rows = null;
            Pump(() =>
            {
                // The whole read is retried until lastRow accepts the last row. A file that is
                // missing, locked or half written throws and counts as not ready yet.
                try
                {
                    using (var fs = File.OpenRead(file))
                    {
                        var sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                        // Only row 0 (the header) and row LastRowNum are read, as string cell
                        // values. rows[0] is the header and rows[1] is the last line.
                        rows = new[] { sheet.GetRow(0), sheet.GetRow(sheet.LastRowNum) }
                            .Select(r => r.Cells.Select(c => c.StringCellValue).ToArray()).ToArray();
                    }
                    return lastRow(rows[1]);
                }
                catch (Exception)
                {
                    return false;  // being written
                }
            });
            return rows;
        }

        [Fact]
        public void EnteringTheTabRequestsTheHistoryRecordCountAndLogsTheReply()
        {
            ConnectDevice();
            var log = new StringWriter();
            var console = Console.Out;
            // The plugin may log from the reader or queue thread, so Console.Out is replaced with
            // a synchronized writer. The finally block restores it so that later tests write to
            // the real console.
            Console.SetOut(TextWriter.Synchronized(log));
            try
            {
                _plugin.tabSelected(0);
                Assert.True(Pump(() => log.ToString().Contains("tabSelected: cfgFile=config,")), log.ToString());
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void EachCellInfoReplyBecomesTheTopRowAndALineOfTheDaysXls()
        {
            ConnectDevice();
            string file = TodaysFile("Exchange", "15S.xls");
            // isReply accepts anything, so the first reply line completes the command. The same
            // line also reaches parseData and becomes the first row.
            _host.SendPriorityCommand(new PriorityCommand("{\"protocol\":\"cellInfo\"}", 3, "poll", r => true, (c, r) => { }, c => { }));
            Assert.True(Pump(() => _grid.RowCount == 1));
            // With product type 0 the address column shows 0, not the host's address 3; compare
            // StorageProductsShowTheDeviceAddress.
            Assert.Equal("0", Cell(0, "地址"));
            Assert.Equal("49.53", Cell(0, "总电压(V)"));
            Assert.Equal("-1.20", Cell(0, "总电流(A)"));
            Assert.Equal("83.89", Cell(0, "剩余容量(AH)"));
            Assert.Equal("98.00", Cell(0, "满充容量(AH)"));
            Assert.Equal("13", Cell(0, "最大压差(mV)"));
            Assert.Equal("3310", Cell(0, "最高电压(mV)"));
            Assert.Equal("5", Cell(0, "最高电压序号"));
            Assert.Equal("3297", Cell(0, "最低电压(mV)"));
            Assert.Equal("10", Cell(0, "最低电压序号"));
            Assert.Equal("3305", Cell(0, "电池15(mV)"));
            // The whole displayed row is captured. The xls check then waits until the file's last
            // line equals it cell for cell, and also requires the file's header to equal the
            // grid's column names.
            var row = _grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray();
            Assert.Equal(Titles(), Xls(file, last => last.SequenceEqual(row))[0]);

            // Newest on top, at most 50 rows; every reply is appended to the file.
            for (int i = 1; i <= 50; i++) _plugin.parseData(PORT, CellInfo("vol", (50000 + i * 10).ToString()));
            // vol 50000 + i * 10 runs from 50010 to 50500 mV and is shown as 50.01 to 50.50 V.
            // Seeing 50.50 on top means every call has been displayed.
            Assert.True(Pump(() => Cell(0, "总电压(V)") == "50.50"));
            // 51 rows arrived in total: the poll's row (49.53) plus 50 more. The limit of 50
            // dropped the oldest one, so 50.01 sits at the bottom.
            Assert.Equal(50, _grid.RowCount);
            Assert.Equal("50.01", Cell(49, "总电压(V)"));
            // Index 2 of a file row is total voltage, the same column order as the grid.
            Assert.Equal("50.50", Xls(file, last => last[2] == "50.50")[1][2]);
        }

        [Fact]
        public void ColumnsFollowTheHardwareProfile()
        {
            // In the R3 layout, battery 15 is column 33 and the four status columns take 34-37.
            Assert.Equal("电池15(mV)", Titles()[33]);
            Assert.Equal(new[] { "电池状态", "故障", "告警", "保护" }, Titles().Skip(34));

            // The host's answer and the plugin are switched together, because parseData also reads
            // getHardware; NoRowWithoutHardwareOrProductType shows that empty hardware yields no
            // row.
            _host.Hardware = R5;
            _plugin.HardwareChanged(R5);
            Assert.True(Pump(() => _grid.ColumnCount == 35));
            // C11 to C15 are removed so the reply matches a 10-cell pack.
            var tenCells = CellInfo();
            for (int i = 11; i <= 15; i++) tenCells.Remove("C" + i);
            _plugin.parseData(PORT, tenCells);
            Assert.True(Pump(() => _grid.RowCount == 1));
            // R5 adds two temperature columns, so battery 1 moves from index 19 to 21 and battery
            // 10 lands at 30. With the four status columns, that makes 35.
            Assert.Equal(new[] { "MOS温度(℃)", "充放MOS温度(℃)", "环境温度(℃)", "加热膜温度(℃)", "电池1(mV)" }, Titles().Skip(17).Take(5));
            Assert.Equal(new[] { "28.1", "27.6", "24", "23", "3301" }, Titles().Skip(17).Take(5).Select(t => Cell(0, t)));
            Assert.Equal("电池10(mV)", Titles()[30]);
            // The 10-cell profile writes its own file, 10S.xls, and its header matches the R5
            // grid.
            Assert.Equal(Titles(), Xls(TodaysFile("Exchange", "10S.xls"), last => true)[0]);
        }

        [Fact]
        public void MonitoringBroadcastPausesRowsClearEmptiesAndOpenFolderCallsExplorer()
        {
            // A false state stops parseData from adding rows. The 300 ms pump gives a late row the
            // chance to appear before the count is checked.
            _host.sendBroadcast(new Intent("com.brivador.start_monitoring").putExtra("state", false));
            _plugin.parseData(PORT, CellInfo());
            Pump(() => false, 300);
            Assert.Equal(0, _grid.RowCount);
            _host.sendBroadcast(new Intent("com.brivador.start_monitoring").putExtra("state", true));
            _plugin.parseData(PORT, CellInfo());
            Assert.True(Pump(() => _grid.RowCount == 1));

            ((Button)_form.Controls.Find("BtnClear", true)[0]).PerformClick();
            // Clear empties the grid inside the click, without any pumping.
            Assert.Equal(0, _grid.RowCount);

            // explorer.exe is found in the working directory (out/), as when the program runs there.
            string record = Path.Combine(Directory.GetCurrentDirectory(), "explorer.log");
            // The record is deleted first, so its presence afterwards proves this click ran
            // explorer. Its content is the path it was given.
            File.Delete(record);
            ((Button)_form.Controls.Find("BtnOpenSaveFolder", true)[0]).PerformClick();
            Assert.True(Pump(() => File.Exists(record)));
            Assert.Equal(PluginController.SAVE_FOLDER, File.ReadAllText(record).Trim());
        }

        [Fact]
        public void LanguageFileTranslatesButtonsTitlesAndStatusNames()
        {
            _plugin.ChangeLanguage("en");
            // ChangeLanguage renames the columns on the UI loop, hence the wait. After that, cells
            // must be found by their English names, such as "Protect".
            Assert.True(Pump(() => Titles()[2] == "Voltage (V)"));
            Assert.Equal("Open save folder", _form.Controls.Find("BtnOpenSaveFolder", true)[0].Text);
            // fault "1" has only bit 0 set, which maps to the pack overvoltage protection.
            _plugin.parseData(PORT, CellInfo("fault", "1"));
            Assert.True(Pump(() => _grid.RowCount == 1));
            Assert.Equal("Pack overvoltage protection", Cell(0, "Protect"));
        }

        [Fact]
        public void StatusWordsAreSplitIntoFaultWarnAndProtectColumns()
        {
            // fault bit 25 MOS fault (a fault), bit 0 (a protection); afeFault bit 1 short circuit;
            // warn bit 16 low SOC. Each reply starts from empty lists.
            _plugin.parseData(PORT, CellInfo("fault", "2000001", "afeFault", "2", "warn", "10000"));
            // The second reply carries only warn bit 0. It becomes row 0 above the first reply,
            // which moves to row 1.
            _plugin.parseData(PORT, CellInfo("warn", "1"));
            Assert.True(Pump(() => _grid.RowCount == 2));
            // The status words are hex: fault "2000001" sets bits 25 and 0. Bit 25 goes to the
            // fault column. Bit 0 goes to protect, joined by a comma with afeFault bit 1.
            Assert.Equal("MOS故障", Cell(1, "故障"));
            Assert.Equal("总电压过压保护,短路保护", Cell(1, "保护"));
            Assert.Equal("SOC低告警", Cell(1, "告警"));
            // Row 0 has empty fault and protect cells, so nothing from the first reply carried
            // over.
            Assert.Equal(new[] { "", "", "总电压过压告警" }, new[] { "故障", "保护", "告警" }.Select(t => Cell(0, t)));
        }

        [Fact]
        public void StorageProductsShowTheDeviceAddressAndUseTheLanguageInTheFileName()
        {
            // Product type 1 is a storage product. The address column shows the host's current
            // address, and the file goes under Storage with a CN- prefix.
            _host.ProductType = 1;
            _plugin.parseData(PORT, CellInfo());
            Assert.True(Pump(() => _grid.RowCount == 1));
            Assert.Equal("3", Cell(0, "地址"));
            // [1][1] is the address column of the file's last line.
            Assert.Equal("3", Xls(TodaysFile("Storage", "CN-15S.xls"), last => true)[1][1]);
        }

        [Fact]
        public void NoRowWithoutHardwareOrProductType()
        {
            // Empty hardware and, separately, product type -1 each suppress the row. The 300 ms
            // pump gives a wrongly added row time to appear.
            _host.Hardware = "";
            _plugin.parseData(PORT, CellInfo());
            _host.Hardware = R3;
            _host.ProductType = -1;
            _plugin.parseData(PORT, CellInfo());
            Pump(() => false, 300);
            Assert.Equal(0, _grid.RowCount);
        }
    }
}
