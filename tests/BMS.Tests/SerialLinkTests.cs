using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BMS.Tests.Support;
using BMS_PC_Display;
using BMS_PC_Display.CommunicateHandler.Can;
using BMS_PC_Display.CommunicateHandler.Can.Application;
using BMS_PC_Display.Core;
using Tools.Command.Cmd2;
using Xunit;

namespace BMS.Tests
{
    /// <summary>
    /// The host's two serial transports against the device stand-in, driven through IHostForm as a
    /// plugin drives them. The host runs with one test plugin (Probe) that records what plugins hear.
    /// </summary>
    public class SerialLinkTests : IDisposable
    {
        private const string PortA = "/dev/ttyUSB80", PortB = "/dev/ttyUSB81";
        private static readonly string PluginConfig = Path.Combine(Application.StartupPath, "plugins", "plugin-config.xml");
        private readonly DeviceStandIn mDevice = new DeviceStandIn(PortA, PortB);
        private readonly Probe mProbe = new Probe();
        private readonly MainForm mHost;

        public SerialLinkTests()
        {
            mHost = new MainForm();
            // the host starts with the test plugin alone (the plugin config is written anew from it)
            File.Delete(PluginConfig);
            PluginLoader.getWholePluginList().Clear();
            PluginLoader.getWholePluginList().Add(mProbe);
            // Probe is given the host before loading, so its mHostForm later drives the same host.
            mProbe.FormLoader = mHost;
            mProbe.PluginInfo = new PluginInfoAttribute("probe", "1.0", "probe", "test", true, 99, true);
            mHost.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            mHost.Close();
            mDevice.Dispose();
            File.Delete(PluginConfig);
        }

        public class ProbeForm : Form, IProductTypeForm
        {
            public void setController(IPlugin controller) { }
            public void setDifferentProductDisplay(string productType) { }
        }

        /// <summary>A plugin that records what the host tells plugins; it uses several ports.</summary>
        public class Probe : APlugin
        {
            /// <summary>
            /// Concurrent queues, because the test thread reads them while the host is adding to
            /// them.
            /// </summary>
            public readonly ConcurrentQueue<string> Heard = new ConcurrentQueue<string>();
            public readonly ConcurrentQueue<Dictionary<string, string>> Dicts = new ConcurrentQueue<Dictionary<string, string>>();
            public override string ModuleName => "probe";
            public override IProductTypeForm getForm() => new ProbeForm();
            public override bool getIsMultiSerialPort() => true;
            public override void parseData(string portName, string data) => Heard.Enqueue(portName + " " + data);
            /// <summary>
            /// The port name is added to the host's own dictionary, so a test can tell which port a
            /// map came from.
            /// </summary>
            public override void parseData(string portName, Dictionary<string, string> data) { data["port"] = portName; Dicts.Enqueue(data); }
            public override void HardwareChanged(string hardware) => Heard.Enqueue("hardware " + hardware);
            public override void serialPortStateChange(bool isConnect, string serialportName, string serialportBaudRate)
            {
                // The base call keeps APlugin's handling. The recorded line reads, for example,
                // "state True /dev/ttyUSB80 115200".
                base.serialPortStateChange(isConnect, serialportName, serialportBaudRate);
                Heard.Enqueue($"state {isConnect} {serialportName} {serialportBaudRate}");
            }
        }

        /// <summary>
        /// Either callback sets Done, so exactly one of Reply and Failure is filled.
        /// </summary>
        private class Result { public object Reply, Failure; public readonly ManualResetEventSlim Done = new ManualResetEventSlim(); }

        /// <summary>Sends one command as a plugin does; the reply must be a map of the protocol (or bytes when protocol is null).</summary>
        private Result Send(object command, string protocol, string port = null, int timeout = 2000)
        {
            var result = new Result();
            // The matcher decides which reply belongs to the command. With no protocol it takes
            // any raw byte array; otherwise it takes a map whose protocol equals the given one.
            // The unanswered ping in the failure test is sent three times.
            var cmd = new PriorityCommand(command, 1, "test",
                reply => protocol == null ? reply is byte[] : PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(reply), "protocol", protocol),
                (c, reply) => { result.Reply = reply; result.Done.Set(); }, c => { result.Failure = c; result.Done.Set(); }, 3, timeout);
            if (port == null) mHost.SendPriorityCommand(cmd); else mHost.SendPriorityCommand(port, cmd);
            // The wait is longer than all retries together, so a missing callback fails here
            // rather than hanging the run.
            Assert.True(result.Done.Wait(15000), "no answer to " + command);
            return result;
        }

        /// <summary>
        /// IsType also fails if the reply is raw bytes rather than a map.
        /// </summary>
        private Dictionary<string, string> Read(string protocol) =>
            Assert.IsType<Dictionary<string, string>>(Send("{\"protocol\":\"" + protocol + "\"}", protocol).Reply);

        private void StartBinary()
        {
            // Product type 1, method 0 and address 1 select the binary frame link to pack 1.
            mHost.SetProductType(1);
            mHost.SetCommunicationMethod(0);
            mHost.SetCurrentEnergyStorageDeviceAddress(1);
            mHost.setSerialPort(PortA, "115200");
            mHost.startSerialPort();
            Assert.Contains("state True " + PortA + " 115200", mProbe.Heard);
        }

        /// <summary>Plugins hear a reply (and the device logs a command) just after the command ends: wait a little.</summary>
        private static void Heard<T>(IEnumerable<T> heard, Func<T, bool> match) =>
            Assert.True(SpinWait.SpinUntil(() => heard.Any(match), 3000), "not heard");

        private static string Hex(byte[] frame) => BitConverter.ToString(frame).Replace("-", " ").ToLower();

        [Fact]
        public void JsonLinesGoToEachPortAndRepliesReachTheCommandAndThePlugins()
        {
            mHost.SetProductType(0);
            mHost.SetCommunicationMethod(0);
            // Both ports open at the same baud rate, and Probe hears one open notification for
            // each.
            Assert.True(mHost.SetSerialPorts(new[] { PortA, PortB }, new[] { 115200, 115200 }));
            mHost.startSerialPort();
            Assert.Contains("state True " + PortA + " 115200", mProbe.Heard);
            Assert.Contains("state True " + PortB + " 115200", mProbe.Heard);

            var info = (Dictionary<string, string>)Send("{\"protocol\":\"P_SYS_INFO\"}", "P_SYS_INFO", PortA).Reply;
            Assert.Equal("1.2.3", info["softVer"]);
            Heard(mDevice.Received(PortA), l => l == "{\"protocol\":\"P_SYS_INFO\"}");
            var vol = (Dictionary<string, string>)Send("{\"protocol\":\"P_VOL\"}", "P_VOL", PortB).Reply;
            Assert.Equal("3650", vol["COV"]);
            // Nothing sent to PortA appears in PortB's log.
            Assert.Empty(mDevice.Received(PortB).Where(l => l.Contains("P_SYS_INFO")));
            // a command without a port name goes to the first port and waits there for its reply
            Assert.Equal("98", ((Dictionary<string, string>)Send("{\"protocol\":\"P_SYS_INFO\"}", "P_SYS_INFO").Reply)["SOH"]);

            Heard(mProbe.Heard, l => l.StartsWith(PortA + " {") && l.Contains("\"softVer\":\"1.2.3\""));
            Heard(mProbe.Dicts, d => d["port"] == PortB && d["protocol"] == "P_VOL" && d["COV"] == "3650");
        }

        [Fact]
        public void JsonCommandFailsOnSetRespAndAfterItsRetriesWhenUnanswered()
        {
            mHost.SetProductType(0);
            mHost.SetCommunicationMethod(0);
            mHost.setSerialPort(PortA, "115200");
            mHost.startSerialPort();

            // An answered command can still fail. Its failure callback gets the string checked
            // here.
            Assert.Equal("SET_RESP_1", Send("{\"protocol\":\"P_NONE\"}", "P_NONE").Failure);
            // With a 300 ms timeout and nothing to match, the failure callback gets the command
            // itself after the retries.
            Assert.Equal("ping", Send("ping", "ping", timeout: 300).Failure);
            Assert.Equal(3, mDevice.Received(PortA).Count(l => l == "ping"));
        }

        [Fact]
        public void BinaryReadFrameDecodesToOneMapPerProtocolAndRawBytesCommandsGetTheRawReply()
        {
            StartBinary();
            var info = Read("P_SYS_INFO");
            // One binary read frame gives all of these fields in the single P_SYS_INFO map.
            Assert.Equal(new[] { "1", "98", "1.2.3", "52000", "12" }, new[] { info["protocolVersion"], info["SOH"], info["softVer"], info["chgTotal"], info["circle"] });
            Heard(mDevice.Received(PortA), l => l == "01 64 06 01 04 05 08 1d 2b 5e eb");
            Heard(mProbe.Heard, l => l.StartsWith(PortA + " {") && l.Contains("\"softVer\":\"1.2.3\""));
            Heard(mProbe.Dicts, d => d["protocol"] == "P_SYS_INFO" && d["chgTotal"] == "52000");
            // a field that two protocols share (deviceSN, circle) is in the map of each
            var cfg = Read("P_SYS_CFG");
            Assert.Equal("BMS-0001", cfg["deviceSN"]); // without the block's zero padding
            Assert.Equal("12", cfg["circle"]);
            // A read of SET_RESP ends in failure, as on the JSON link.
            Assert.Equal("SET_RESP_1", Send("{\"protocol\":\"SET_RESP\"}", "SET_RESP").Failure);

            // device search: a raw read of the DeviceAddress block of pack 2
            byte[] search = ApplicationProtocol.Build(2, ApplicationProtocol.FUNC_CODE_READ, new[] { (byte)BytesAddressEnum.DeviceAddress });
            // With a null protocol the matcher takes the raw frame, so Valid can parse it here.
            var reply = (byte[])Send(search, null).Reply;
            Assert.Equal(new byte[] { 2 }, ApplicationProtocol.Valid(reply).Blocks.Single().Data);
        }

        [Fact]
        public void BinaryWriteReadsTheBlockFirstThenWritesItWholeAndWriteOnlyBlocksAreWrittenAtOnce()
        {
            StartBinary();
            Send("{\"protocol\":\"calibrate\",\"RW\":\"1\",\"T2\":\"3\"}", "calibrate");
            byte block = (byte)BytesAddressEnum.CalibrationTemperature;
            Heard(mDevice.Received(PortA), l => l.StartsWith(Hex(new byte[] { 1, 0x65, block, 10, 0, 0, 3, 0, 0, 0, 0, 0, 0, 0, 0 })));
            // The first logged frame reads the block back before any write.
            Assert.StartsWith(Hex(new byte[] { 1, 0x64, 1, block }), mDevice.Received(PortA).First());
            var calibrate = Read("calibrate");
            // Only T2 changed; the other fields of the block are still 0.
            Assert.Equal(new[] { "0", "3", "0", "0" }, new[] { calibrate["T1"], calibrate["T2"], calibrate["T8"], calibrate["mosT"] });

            Send("{\"protocol\":\"P_SET\",\"RW\":\"1\",\"clrFault\":\"1\"}", "P_SET");
            // This block is written straight away, with no read first.
            Heard(mDevice.Received(PortA), l => l.StartsWith(Hex(new byte[] { 1, 0x65, (byte)BytesAddressEnum.OtherSet, 4, 0, 4 })));
        }

        [Fact]
        public void BinaryWriteOfAValueThatCannotBeConvertedFailsAndLeavesTheNextWriteOfItsBlockIntact()
        {
            StartBinary();
            // An empty value cannot be converted, so the write fails within its 500 ms timeout.
            Assert.NotNull(Send("{\"protocol\":\"P_VOL\",\"RW\":1,\"COVD\":\"\"}", "P_VOL", timeout: 500).Failure);
            // The next write succeeds, and reading it back below shows that its value arrived
            // unchanged.
            Assert.Null(Send("{\"protocol\":\"P_W_VOL\",\"RW\":1,\"COV_W\":\"3600\"}", "P_W_VOL").Failure);
            Assert.Equal("3600", Read("P_W_VOL")["COV_W"]);
        }

        [Fact]
        public void HardwareProfileReachesThePluginsAndSwitchesTheTemperatureLayout()
        {
            StartBinary();
            var r5 = Read("cellInfo");
            // With no hardware profile set, the default layout has MOS and pre-MOS temperatures.
            Assert.Equal(new[] { "25.1", "28.1", "27.6" }, new[] { r5["T1"], r5["mosT"], r5["pmosT"] });

            mHost.setHardware("BWT-45100-15S-V1.0");
            // setHardware also passes the profile name on to the plugins.
            Assert.Contains("hardware BWT-45100-15S-V1.0", mProbe.Heard);
            var r3 = Read("cellInfo");
            Assert.Equal("25.1", r3["T1"]);
            Assert.Equal("0", r3["mosT"]); // R3: the 16-byte cell area comes first, MOS after it
            Assert.False(r3.ContainsKey("pmosT"));

            mHost.setHardware("R5-15S-V1.0");
            // Switching back to an R5 profile restores the default layout.
            Assert.Equal("28.1", Read("cellInfo")["mosT"]);
        }

        [Fact]
        public void StartAndStopFromTheToolbarAndFromAPluginOpenAndCloseThePort()
        {
            mHost.SetProductType(0);
            mHost.SetCommunicationMethod(0);
            mHost.setSerialPort(PortA, "115200");
            // The toolbar buttons are private fields of MainForm.
            ToolStripButton Button(string name) =>
                (ToolStripButton)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mHost);

            // Starting from the toolbar opens the port set above and notifies the plugins just as
            // a plugin call does.
            Button("toolStripButton1").PerformClick();
            Assert.True(mHost.isSerialPortOpen(PortA));
            Assert.Contains("state True " + PortA + " 115200", mProbe.Heard);
            Button("toolStripButton3").PerformClick();
            Assert.False(mHost.isSerialPortOpen(PortA));
            Assert.Contains("state False " + PortA + " 115200", mProbe.Heard);

            // mHostForm was set by the host when Probe was loaded, so this is the plugin's own
            // path to the host.
            mProbe.mHostForm.startSerialPort();
            Assert.True(mHost.isSerialPortOpen(PortA));
            Assert.Equal("1.2.3", Read("P_SYS_INFO")["softVer"]);
            mProbe.mHostForm.stopSerialPort();
            Assert.False(mHost.isSerialPortOpen(PortA));
            // Both ways of stopping notify the plugins, one close each.
            Assert.Equal(2, mProbe.Heard.Count(l => l == "state False " + PortA + " 115200"));
        }

        [Fact]
        public void ApplicationFrameWithABadCrcIsNotTaken()
        {
            byte[] frame = ApplicationProtocol.Build(1, ApplicationProtocol.FUNC_CODE_WRITE, new byte[] { 16, 1, 0, 5 });
            // An intact frame parses back to its one block with data 5.
            Assert.Equal(new byte[] { 5 }, ApplicationProtocol.Valid(frame).Blocks.Single().Data);
            // Flipping one bit of the frame makes the CRC check fail.
            frame[5] ^= 1;
            Assert.Null(ApplicationProtocol.Valid(frame));
        }
    }
}
