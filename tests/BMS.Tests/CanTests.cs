/*
 * Runs the host's CAN transport end to end. The constructor writes a copy of the device data
 * without one block, starts DeviceStandIn with that data and a CAN socket, and exports the socket
 * path before MainForm is created. The probe plugin is the only plugin loaded. Product type 1,
 * address 1 and communication method 1 are then set, after which the host lists CAN adapters as
 * its ports. Open starts one adapter channel. Send and Update push PriorityCommands through the
 * host and block on a Result until either the completion or the failure callback fires. The
 * assertions look at replies, the probe's Heard and Dicts, and the device's own log of received
 * frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BMS.Tests.Support;
using BMS_PC_Display;
using BMS_PC_Display.CommunicateHandler.Can.Bean;
using BMS_PC_Display.Core;
using BMS_PC_Display.Utils;
using Newtonsoft.Json.Linq;
using Tools.Command.Cmd2;
using Xunit;

namespace BMS.Tests
{
    /// <summary>
    /// The host's CAN transport (CanCommunicate) through the adapter stand-ins libcontrolcan_zlg.so /
    /// libcontrolcan_cx.so and the device stand-in's CAN side (bms_device.py --can), driven through
    /// IHostForm as a plugin drives it, with the test plugin of SerialLinkTests listening.
    /// </summary>
    public class CanTests : IDisposable
    {
        /// <summary>
        /// Socket is the Unix socket path passed to the device with --can and to the host through
        /// BMS_CAN_SOCKET, so both sides meet there.
        /// </summary>
        private const string Port = "/dev/ttyUSB90", Socket = "/tmp/bms-can-tests.sock";
        private static readonly string PluginConfig = Path.Combine(Application.StartupPath, "plugins", "plugin-config.xml");
        private static readonly string Data = Path.Combine(Path.GetTempPath(), "bms-can-tests.json");
        private readonly DeviceStandIn mDevice;
        /// <summary>
        /// Heard collects the text lines the host passes to plugins, and Dicts collects the parsed
        /// dictionaries.
        /// </summary>
        private readonly SerialLinkTests.Probe mProbe = new SerialLinkTests.Probe();
        private readonly MainForm mHost;

        public CanTests()
        {
            // the device's data without the P_FAULT block: reading it gets the device's error reply
            var data = JObject.Parse(File.ReadAllText(Path.Combine(DeviceStandIn.RepoRoot, "stubs", "bms_device.json")));
            ((JObject)data["blocks"]).Remove("BMSStatisticalTimes");
            File.WriteAllText(Data, data.ToString());
            mDevice = new DeviceStandIn(Port + " --data " + Data + " --can " + Socket);
            // The variable is set before MainForm is built, so the CAN transport finds the socket
            // when it starts.
            Environment.SetEnvironmentVariable("BMS_CAN_SOCKET", Socket);
            mHost = new MainForm();
            // Deleting the config and replacing the whole plugin list leaves only the probe. Its
            // FormLoader and PluginInfo are set by hand because no loader built it.
            File.Delete(PluginConfig);
            PluginLoader.getWholePluginList().Clear();
            PluginLoader.getWholePluginList().Add(mProbe);
            mProbe.FormLoader = mHost;
            mProbe.PluginInfo = new PluginInfoAttribute("probe", "1.0", "probe", "test", true, 99, true);
            mHost.Show();
            Application.DoEvents();
            mHost.SetProductType(1);
            mHost.SetCurrentEnergyStorageDeviceAddress(1);
            // Method 1 is chosen last, after product type and address. From then on
            // GetCommunicationPortNames returns the adapter list checked below.
            mHost.SetCommunicationMethod(1);
        }

        public void Dispose()
        {
            // The port is stopped before the form closes and the device ends. The config and data
            // files are removed so other test classes start clean.
            mHost.stopSerialPort();
            mHost.Close();
            mDevice.Dispose();
            File.Delete(PluginConfig);
            File.Delete(Data);
        }

        private void Open(string name)
        {
            // A name such as X$1 splits into the adapter name X and channel 1, parsed as uint. The
            // two trailing bytes are passed unchanged.
            string[] parts = name.Split('$');
            mHost.startSerialPort(parts[0], uint.Parse(parts[1]), (byte)0x00, (byte)0x1C);
            Assert.True(mHost.isSerialPortOpen(name));
        }

        /// <summary>
        /// Done is set by either callback, so a waiter tells the outcome by which of Reply and
        /// Failure is non-null.
        /// </summary>
        private class Result { public object Reply, Failure; public readonly ManualResetEventSlim Done = new ManualResetEventSlim(); }

        private Result Send(object command, Func<object, bool> isReply)
        {
            var result = new Result();
            // Priority 1 with three attempts of 2000, as in the queue's retry test. The 15 s wait
            // leaves room for all three attempts and then the failure.
            mHost.SendPriorityCommand(new PriorityCommand(command, 1, "test", reply => isReply(reply),
                (c, reply) => { result.Reply = reply; result.Done.Set(); }, c => { result.Failure = c; result.Done.Set(); }, 3, 2000));
            Assert.True(result.Done.Wait(15000), "no answer to " + command);
            return result;
        }

        private Result SendJson(string json, string protocol) =>
            Send(json, reply => PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(reply), "protocol", protocol));

        /// <summary>One firmware-update frame as EvraRen sends it; returns the device's acknowledgement (on id + 1).</summary>
        private byte[] Update(int version, uint uid, params byte[] data)
        {
            byte[] ack = null;
            // There are two checks. The queue accepts any byte[] reply, while the command's own
            // callback takes only data from uid + 1 and stores it in ack. A non-null Failure means
            // no acknowledgement arrived.
            var result = Send(new CanUpdateCommand(version, uid, data, (id, d) => { if (id != uid + 1) return false; ack = d; return true; }),
                reply => reply is byte[]);
            Assert.Null(result.Failure);
            return ack;
        }

        [Fact]
        public void AdaptersOfBothKindsAreListedAndOneOpensAndClosesWithThePluginsTold()
        {
            var adapters = new[] { "Zlg-VCI_USBCAN1$0", "Zlg-VCI_USBCAN1$1", "CX-VCI_USBCAN1$0", "CX-VCI_USBCAN1$1" };
            // There are two adapter kinds with channels 0 and 1 each. Listing a second time gives
            // the same four names.
            Assert.Equal(adapters, mHost.GetCommunicationPortNames());
            // listing closes every adapter it opened, so they are all there again
            Assert.Equal(adapters, mHost.GetCommunicationPortNames());

            Open("CX-VCI_USBCAN1$1");
            // Opening reports state True to plugins, and stopping reports state False. After
            // stopping, the "can" port reads as closed.
            Assert.Contains("state True can baudrate", mProbe.Heard);
            mHost.stopSerialPort();
            Assert.Contains("state False can baudrate", mProbe.Heard);
            Assert.False(mHost.isSerialPortOpen("can"));
        }

        [Fact]
        public void ReadAndWriteCommandsAreAnsweredFromThePackMemoryAndADeviceErrorFailsTheCommand()
        {
            Open("Zlg-VCI_USBCAN1$0");
            // The values come from the device's data file. The host adds communication_type "can"
            // to the reply.
            var info = (Dictionary<string, string>)SendJson("{\"protocol\":\"P_SYS_INFO\"}", "P_SYS_INFO").Reply;
            Assert.Equal(new[] { "1", "98", "1.2.3", "52000" }, new[] { info["protocolVersion"], info["SOH"], info["softVer"], info["chgTotal"] });
            Assert.Equal("can", info["communication_type"]);
            // The probe receives the reply in two forms: as a text line "can {json}" and as a
            // dictionary whose port is "can".
            Assert.Contains(mProbe.Heard, l => l.StartsWith("can {") && l.Contains("\"softVer\":\"1.2.3\""));
            Assert.Contains(mProbe.Dicts, d => d["port"] == "can" && d["protocol"] == "P_SYS_INFO");

            // a write reads its block first, then writes it whole
            SendJson("{\"protocol\":\"calibrate\",\"RW\":\"1\",\"T2\":\"3\"}", "calibrate");
            // The device logs received CAN data as hex. One of those lines must start with this
            // byte sequence.
            Assert.Contains(mDevice.Received("can"), l => l.StartsWith("01 65 26 0a 00 00 03"));
            var calibrate = (Dictionary<string, string>)SendJson("{\"protocol\":\"calibrate\"}", "calibrate").Reply;
            // Only T2 was written, yet T1 and mosT still read 0, so the rest of the block went
            // back unchanged.
            Assert.Equal(new[] { "0", "3", "0" }, new[] { calibrate["T1"], calibrate["T2"], calibrate["mosT"] });
            SendJson("{\"protocol\":\"calibrate\",\"RW\":\"1\",\"T3\":\"-4\"}", "calibrate");
            // A negative value survives the write and read round trip.
            Assert.Equal("-4", ((Dictionary<string, string>)SendJson("{\"protocol\":\"calibrate\"}", "calibrate").Reply)["T3"]);

            // With the block removed in the constructor, the device answers P_FAULT with an error.
            // The queue reports that as the failure SET_RESP_1 instead of a reply.
            Assert.Equal("SET_RESP_1", SendJson("{\"protocol\":\"P_FAULT\"}", "P_FAULT").Failure);
        }

        [Fact]
        public void FirmwareUpdateFramesAreEachAcknowledgedAndTheImageArrivesWhole()
        {
            byte[] image = Enumerable.Range(1, 13).Select(i => (byte)i).ToArray();
            Open("Zlg-VCI_USBCAN1$0");
            Assert.Equal(new byte[] { 0 }, Update(10, 0x3F0, 0, 1, 2, 1, 0, 0, 0, 0));
            Assert.Equal(new byte[] { 0 }, Update(10, 0x3F2, 0, 0, 0, 1, 1, 1, 1, 1));
            Assert.Equal(new byte[] { 0 }, Update(10, 0x3F2, 1, 0, 0, 0, (byte)image.Length, 0, 0, 0));
            Assert.Equal(new byte[] { 0 }, Update(10, 0x3F2, 2, 0, 0, 0, 0, 0, 0, 0));
            // one 6-byte slice per frame and acknowledgement, each behind its index
            for (int index = 1; index <= 3; index++)
            {
                // Each frame has byte 0 zero, byte 1 the index, and bytes 2-7 for up to six image
                // bytes. Index 1 carries image[0..5] and index 2 image[6..11]. Index 3 carries
                // only image[12], because Math.Min(6, 13 - 12) is 1, and the rest stays zero.
                byte[] slice = new byte[8];
                slice[1] = (byte)index;
                Array.Copy(image, (index - 1) * 6, slice, 2, Math.Min(6, image.Length - (index - 1) * 6));
                // Each acknowledgement echoes the index between two zero bytes.
                Assert.Equal(new byte[] { 0, (byte)index, 0 }, Update(10, 0x3F4, slice));
            }
            Assert.Equal(new byte[] { 0 }, Update(10, 0x3F8, new byte[8]));
            Assert.Equal(new byte[] { 0 }, Update(10, 0x3FA, new byte[8]));
            // The CRC16 of the 13 bytes is formatted as lowercase hex without dashes. It must
            // match the line the device logged at the end of the file, which shows the image
            // arrived whole and in order.
            string crc = BitConverter.ToString(VerifyUtil.GetCRC16(image, 0, image.Length)).Replace("-", "").ToLower();
            Assert.Contains(mDevice.Lines, l => l.EndsWith("can OTA file end: 13 bytes, CRC " + crc));
        }

        [Fact]
        public void UpdateSlicesOfOtherVersionsGoAsOneBurstWithOneAcknowledgement()
        {
            Open("Zlg-VCI_USBCAN1$0");
            // The same set-up frames as above, sent with version 20.
            Update(20, 0x3F0, 0, 1, 2, 1, 0, 0, 0, 0);
            Update(20, 0x3F2, 1, 0, 0, 0, 150, 0, 0, 0);
            // 20 slices of [index][6 bytes] in one command: 20 frames, one acknowledgement of the last index
            byte[] burst = Enumerable.Range(1, 20).SelectMany(i => new byte[] { 0, (byte)i, 9, 9, 9, 9, 9, (byte)i }).ToArray();
            // Twenty slices of 8 bytes make a 160-byte command. A single acknowledgement comes
            // back, carrying index 20, the last one.
            Assert.Equal(new byte[] { 0, 20, 0 }, Update(20, 0x3F4, burst));
        }
    }
}
