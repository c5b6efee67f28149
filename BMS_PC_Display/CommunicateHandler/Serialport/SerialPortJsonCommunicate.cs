/*
 * Runs a set of serial ports as one communication channel whose replies end in known byte
 * suffixes, either as JSON text or as byte frames. OpenDevice opens the cached ports, either only
 * the first one or all of them, and attaches ComDataReceived to each. It also gives each port in
 * the returned set its own Chrysanthemum2 command queue, whose Execute callback
 * ReliableSendCommand writes the commands to the port. SendData queues PriorityCommand objects and
 * refuses them once 20 are pending. ComDataReceived buffers incoming bytes per port until a suffix
 * completes a message, then hands the message to that port's queue and, for JSON, to every loaded
 * plugin.
 */
using CommonTools.COMMON;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Timers;
using System.Linq;
using BMS_PC_Display;
using CommonTools;
using Tools.Command;
using BMS_PC_Display.Utils;
using BMS_PC_Display.Core;
using BMS_PC_Display.utils;
using System.Text;
using Tools.Command.Cmd2;

namespace BMS_PC_Display.CommunicateHandler.Serialport
{
    class SerialPortJsonCommunicate : ACommunicate
    {
        private const string TAG = "SerialPortJsonCommunicate";
        private MainForm _MainForm;
        /// <summary>
        /// Keyed by port name. Entries are created on the first open and kept across close and
        /// reopen, so a reopened port reuses its queue, and the Execute handler is added only once.
        /// </summary>
        private Dictionary<string, Chrysanthemum2> _Chrysanthemum2Dict;
        /// <summary>
        /// Set when at least one port opened. While it is true, OpenDevice returns at once;
        /// closeSerialPort does nothing until it is true.
        /// </summary>
        private bool _IsStartSerialPort = false;
        /// <summary>
        /// Handshake with the close paths. ComDataReceived returns at once while
        /// _IsSerialPortClosing is set. The close loops wait, pumping UI messages, until a running
        /// handler clears _IsSerialPortListening in its finally block.
        /// </summary>
        private bool _IsSerialPortListening = false;
        private bool _IsSerialPortClosing = false;

        /// <summary>
        /// Every cached port from SerialPortConfig, including any that failed to open; the send
        /// lookups and the close loops work on this whole set.
        /// </summary>
        private Dictionary<string, System.IO.Ports.SerialPort> _SerialPortList;

        private bool mIsStartSerialPort;
        /// <summary>
        /// Terminators tested against the end of a port's buffer. A buffer ending in
        /// SINGLE_LINE_CHARGE_SUFFIX is discarded. One ending in COMPLETE_BYTES_SUFFIX is a byte
        /// frame, and one ending in COMPLETE_JSON_SUFFIX is JSON. The byte suffix itself ends in
        /// 0x0d 0x0a, so it has to be tested first.
        /// </summary>
        private readonly byte[] SINGLE_LINE_CHARGE_SUFFIX = new byte[] { 0x7d, 0x0a };
        /// <summary>
        /// Static and not readonly so that SetParameter can replace it; a change applies to every
        /// instance.
        /// </summary>
        private static byte[] COMPLETE_JSON_SUFFIX = new byte[] { 0x0d, 0x0a };
        private readonly byte[] COMPLETE_BYTES_SUFFIX = new byte[] { 0x57, 0x46, 0x0d, 0x0a };

        /// <summary>
        /// Per-port receive buffer. Each received chunk grows it, and it is emptied after a
        /// complete message and before each send.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentDictionary<string, byte[]> mSerialPortCacheData = new System.Collections.Concurrent.ConcurrentDictionary<string, byte[]>();

        public SerialPortJsonCommunicate(MainForm mainForm)
        {
            _MainForm = mainForm;
        }

        /// <summary>
        /// args[0] is cast to bool: false opens only the first cached port, true tries all of them.
        /// Null or empty args, or a non-bool first element, throws inside the try and returns
        /// false. Each port in the returned set gets a started queue and a connect notification
        /// with its baud rate.
        /// </summary>
        public override bool OpenDevice(object[] args)
        {
            try
            {
                if (_IsStartSerialPort)
                {
                    return true;
                }

                // Reloaded from the configuration on each open and stored even if no port then
                // opens.
                _SerialPortList = SerialPortConfig.getCacheSerialPorts();
                Dictionary<string, SerialPort> result = null;
                if (!(bool)args[0])
                {
                    result = this.StartSingleSerialPort(_SerialPortList);
                }
                else
                {
                    result = this.StartMultiSerialPortMenu(_SerialPortList);
                }

                _IsStartSerialPort = result != null && result.Count != 0;

                if (_IsStartSerialPort)
                {
                    if (_Chrysanthemum2Dict == null)
                    {
                        _Chrysanthemum2Dict = new Dictionary<string, Chrysanthemum2>();
                    }
                    foreach (KeyValuePair<string, SerialPort> keyValuePair in result)
                    {
                        Chrysanthemum2 chrysanthemum;
                        if (_Chrysanthemum2Dict.ContainsKey(keyValuePair.Key))
                        {
                            chrysanthemum = _Chrysanthemum2Dict[keyValuePair.Key];
                        }
                        else
                        {
                            // A queue is created only the first time a port name is seen.
                            // Subscribing here, and not on every open, keeps a second
                            // ReliableSendCommand handler from being added.
                            chrysanthemum = new Chrysanthemum2(50);
                            chrysanthemum.Execute += this.ReliableSendCommand;
                            this._Chrysanthemum2Dict.Add(keyValuePair.Key, chrysanthemum);
                        }

                        if (!chrysanthemum.IsStart())
                        {
                            chrysanthemum.Start();
                            Log.Debug(TAG, "启动 json串口 " + keyValuePair.Key + " 的 Chrysanthemum");
                        }
                        NotifyConnectStateChange(true, keyValuePair.Key, keyValuePair.Value.BaudRate + "");
                    }
                }

                return _IsStartSerialPort;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, "打开串口失败, " + ex.Message);
                _IsStartSerialPort = false;
                return false;
            }
        }

        /// <summary>
        /// Closes every open cached port but leaves the queues running; closeSerialPort stops the
        /// queues first. Every cached port gets a disconnect notification, open or not.
        /// </summary>
        public override bool CloseDevice(object[] args)
        {
            if (_SerialPortList != null)
            {
                _IsSerialPortClosing = true;
                foreach (SerialPort port in _SerialPortList.Values)
                {
                    NotifyConnectStateChange(false, port.PortName, port.BaudRate + "");
                    if (port != null && port.IsOpen == true)
                    {
                        // Pumps Windows messages until a receive handler that is already running
                        // finishes, so Close never runs in the middle of one.
                        while (_IsSerialPortListening)
                        {
                            System.Windows.Forms.Application.DoEvents();
                        }
                        port.Close();
                        Log.Debug(TAG, "close serial port.... port name: " + port.PortName + " baudRate: " + port.BaudRate);
                    }
                }
                _IsSerialPortClosing = false;
            }
            _IsStartSerialPort = false;
            return true;
        }

        /// <summary>
        /// Leaves PortName unset, so ReliableSendCommand writes to the first cached port; the
        /// command waits on that port's queue, where its reply arrives.
        /// </summary>
        public override bool SendData(object args)
        {
            if (this._Chrysanthemum2Dict == null || this._Chrysanthemum2Dict.Count <= 0)
            {
                Log.Warn(TAG, "添加PriorityCommand失败, _Chrysanthemum2 没启动");
                return false;
            }
            if (args == null)
            {
                Log.Warn(TAG, "添加PriorityCommand失败, args 数据为空");
                return false;
            }
            Chrysanthemum2 _Chrysanthemum2 = null;
            // Takes the queue of the first cached port. If that port never opened, it has no
            // queue: TryGetValue leaves _Chrysanthemum2 null, GetCount throws, and the catch
            // returns false.
            foreach (KeyValuePair<string, SerialPort> keyValuePair in _SerialPortList)
            {
                _Chrysanthemum2Dict.TryGetValue(keyValuePair.Key, out _Chrysanthemum2);
                break;
            }

            try
            {
                // With 20 or more commands pending, the new one is refused. The type check comes
                // after, so a full queue is reported even for a wrong argument type.
                if (_Chrysanthemum2.GetCount() >= 20)
                {
                    Log.Warn(TAG, "添加PriorityCommand失败, _Chrysanthemum2.Count 超过限定: " + _Chrysanthemum2.GetCount());
                    return false;
                }
                if (!(args is PriorityCommand))
                {
                    Log.Warn(TAG, "添加PriorityCommand失败, args[0] 不是PriorityCommand 类型");
                    return false;
                }
                PriorityCommand cmd = (PriorityCommand)args;

                _Chrysanthemum2.EnqueueCommand(cmd);
                return true;
            }
            catch (Exception e)
            {
                Log.Debug(TAG, "串口发送数据SendData 失败, exception: " + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same checks as the single-argument overload, but it looks the queue up by name. It also
        /// stamps cmd.PortName, so ReliableSendCommand writes to this port and not the first one.
        /// </summary>
        public override bool SendData(string portName, object args)
        {
            if (_Chrysanthemum2Dict == null || !_Chrysanthemum2Dict.ContainsKey(portName))
            {
                Log.Warn(TAG, "添加PriorityCommand失败, _Chrysanthemum2Dict不包含端口: " + portName);
                return false;
            }
            if (args == null)
            {
                Log.Warn(TAG, "添加PriorityCommand失败, args 数据为空");
                return false;
            }
            Chrysanthemum2 _Chrysanthemum2 = _Chrysanthemum2Dict[portName];

            try
            {
                if (_Chrysanthemum2.GetCount() >= 20)
                {
                    Log.Warn(TAG, portName + " 添加PriorityCommand失败, _Chrysanthemum2.Count 超过限定: " + _Chrysanthemum2.GetCount());
                    return false;
                }
                if (!(args is PriorityCommand))
                {
                    Log.Warn(TAG, portName + " 添加PriorityCommand失败, args[0] 不是PriorityCommand 类型");
                    return false;
                }
                PriorityCommand cmd = (PriorityCommand)args;
                cmd.PortName = portName;

                _Chrysanthemum2.EnqueueCommand(cmd);
                return true;
            }
            catch (Exception e)
            {
                Log.Debug(TAG, "串口发送数据SendData 失败, exception: " + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Bypasses the queues and writes the string at once with WriteLine. An unknown port name
        /// returns false silently; a known port that is null or closed also shows a prompt first.
        /// </summary>
        public override bool SendDataWithoutchrysanthemum2(string portName, string data)
        {
            if (this._SerialPortList != null && this._SerialPortList.ContainsKey(portName))
            {
                SerialPort comDevice;
                _SerialPortList.TryGetValue(portName, out comDevice);
                if (comDevice != null && comDevice.IsOpen)
                {
                    comDevice.WriteLine(data);
                    Console.WriteLine(TAG + " 串口数据发送成功, 数据内容为: " + data);
                    BMS_PC_Display.Utils.LogHelper.Info("串口数据发送成功, 数据内容为: " + data);
                    return true;
                }
                else
                {
                    Console.WriteLine(TAG + " 错误,串口想发送数据,但是串口为空或者串口关闭了, 数据内容为: " + data);
                    System.Windows.Forms.MessageBox.Show("请先选择串口", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
            return false;
        }

        /// <summary>
        /// Receive handler attached to each opened port through SerialPortReceivePump. Each call
        /// reads the waiting bytes and passes that raw chunk to the port's queue. It then appends
        /// the chunk to the port's buffer and uses the buffer's ending to decide whether a full
        /// message has arrived; incomplete data stays buffered for the next call. Exceptions are
        /// logged and swallowed.
        /// </summary>
        public void ComDataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            if (_IsSerialPortClosing)
            {
                return;
            }
            try
            {
                _IsSerialPortListening = true;

                SerialPort port = (SerialPort)sender;
                String portName = port.PortName;

                byte[] bytes = new byte[port.BytesToRead];
                port.Read(bytes, 0, bytes.Length);
                Chrysanthemum2 chrysanthemum = null;
                // A port without a queue is still buffered, and its JSON still reaches the
                // plugins; the null-conditional calls just skip the queue.
                if (_Chrysanthemum2Dict.ContainsKey(portName))
                {
                    chrysanthemum = _Chrysanthemum2Dict[portName];
                }
                // The raw chunk reaches the queue on every call, before any framing, and a
                // complete message is passed again below.
                chrysanthemum?.HandleData(bytes);

                byte[] cache;
                mSerialPortCacheData.TryGetValue(portName, out cache);
                if (cache == null)
                {
                    cache = new byte[0];
                    mSerialPortCacheData[portName] = cache;
                }
                // Appends the chunk: a 6-byte buffer plus a 4-byte chunk becomes 10 bytes, with
                // the chunk at indices 6–9.
                int dataBalanceStart = cache.Length;
                Array.Resize<byte>(ref cache, (dataBalanceStart + bytes.Length));
                Array.Copy(bytes, 0, cache, dataBalanceStart, bytes.Length);

                // Only the tail is tested, so a terminator followed by more bytes in the same
                // chunk completes nothing and the bytes keep accumulating.
                if (ByteUtil.EndWith(cache, SINGLE_LINE_CHARGE_SUFFIX))
                {
                    Log.Debug(TAG, "一线冲内容, 不做处理,删除");
                    Array.Resize<byte>(ref cache, 0);
                    mSerialPortCacheData[portName] = cache;
                }
                else
                {
                    if (ByteUtil.EndWith(cache, COMPLETE_BYTES_SUFFIX))
                    {
                        // Drops only the last two bytes, so the frame given to the queue still
                        // ends with 0x57 0x46; a 12-byte buffer becomes 10 bytes.
                        Array.Resize<byte>(ref cache, (cache.Length - 2));
                        chrysanthemum?.HandleData(cache);
                        Array.Resize<byte>(ref cache, 0);
                        mSerialPortCacheData[portName] = cache;
                    }
                    else if (ByteUtil.EndWith(cache, COMPLETE_JSON_SUFFIX) && !ByteUtil.EndWith(cache, COMPLETE_BYTES_SUFFIX))
                    {
                        Log.Debug(TAG, "json得内容,分发给各个控件处理");
                        // Strips the two terminator bytes and decodes the rest as ASCII, which
                        // turns any byte above 0x7f into '?'.
                        Array.Resize<byte>(ref cache, (cache.Length - 2));
                        String receiveContent = Encoding.ASCII.GetString(cache);
                        // Empties the buffer before dispatch, so an exception in parsing or in a
                        // plugin still leaves the port ready for the next message.
                        Array.Resize<byte>(ref cache, 0);
                        mSerialPortCacheData[portName] = cache;

                        Log.Debug(TAG, " ,串口名字: " + portName + " ,完整的数据为: " + receiveContent);
                        BMS_PC_Display.Utils.LogHelper.Info("串口名字: " + portName + " ,完整的数据为: " + receiveContent);
                        chrysanthemum?.HandleData(receiveContent);
                        Log.Debug(TAG, "receiveContent: " + receiveContent);
                        // The queue gets the same content twice, first as a string and then as the
                        // dictionary. If deserialization throws, neither the dictionary nor any
                        // plugin is reached.
                        Dictionary<string, string> result = JsonUtil.deserializeStringToDictionary(receiveContent);
                        chrysanthemum?.HandleData(result);

                        List<IPlugin> list = PluginLoader.getLoadedPluginList();
                        foreach (IPlugin plugin in list)
                        {
                            {
                                String temp = receiveContent;
                                plugin.parseData(portName, temp);
                                // Each plugin gets its own copy of the dictionary, so its changes
                                // are not seen by the next plugin. If JsonUtil returned null, this
                                // constructor throws and dispatch ends in the catch.
                                Dictionary<string, string> result2 = new Dictionary<string, string>(result);
                                plugin.parseData(portName, result2);
                            }
                        }
                    }
                    else
                    {
                        Log.Debug(TAG, " ****************此数据没有读取完成,不作处理");
                        // Array.Resize created a new array the dictionary does not hold yet, so
                        // the grown buffer must be stored back.
                        mSerialPortCacheData[portName] = cache;
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Error(TAG, " 特殊异常情况, 后续再解决. " + exception.ToString());
            }
            finally
            {
                // Cleared in finally so a close loop never waits on a handler that threw.
                _IsSerialPortListening = false;
            }
        }

        /// <summary>
        /// Opens only the first cached port and attaches the receive handler. On success it returns
        /// the whole cached dictionary, so OpenDevice gives every cached port a queue and a connect
        /// notification. A port that is already open, or fails to open, shows a prompt and yields
        /// an empty dictionary.
        /// </summary>
        private Dictionary<string, SerialPort> StartSingleSerialPort(Dictionary<string, SerialPort> cacheSerialPorts)
        {
            if (cacheSerialPorts != null && cacheSerialPorts.Count != 0)
            {
                KeyValuePair<string, SerialPort> port = cacheSerialPorts.First<KeyValuePair<string, SerialPort>>();
                Log.Debug(TAG, "串口 开始");
                SerialPort device = port.Value;
                if (device != null && device.IsOpen == false)
                {
                    try
                    {
                        device.Open();
                        SerialPortReceivePump.Attach(device, ComDataReceived);
                        return cacheSerialPorts;
                    }
                    catch (Exception exception)
                    {
                        Log.Error(TAG, "打开串口失败,原因为: " + exception.ToString());
                        System.Windows.Forms.MessageBox.Show("串口 " + port.Key + " 已经在其他应用中打开,请关闭后再打开", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("串口 " + port.Key + " 已经在其他应用中打开,请关闭后再打开", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
            return new Dictionary<string, SerialPort>();
        }

        /// <summary>
        /// Tries every cached port and returns only those that opened, keyed by PortName. Each
        /// failure or already-open port shows its own prompt and the loop goes on; a null
        /// dictionary throws into OpenDevice's catch.
        /// </summary>
        private Dictionary<string, SerialPort> StartMultiSerialPortMenu(Dictionary<string, SerialPort> cacheSerialPorts)
        {
            Dictionary<string, SerialPort> dictionary = new Dictionary<string, SerialPort>();
            foreach (SerialPort device in cacheSerialPorts.Values)
            {
                if (device != null && device.IsOpen == false)
                {
                    try
                    {
                        device.Open();
                        SerialPortReceivePump.Attach(device, ComDataReceived);
                        dictionary.Add(device.PortName, device);
                    }
                    catch (Exception exception)
                    {
                        Log.Error(TAG, "多串口打开失败,原因为: " + exception.ToString());
                        System.Windows.Forms.MessageBox.Show("多串口 " + device.PortName + " 已经在其他应用中打开,请关闭后再打开", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("多串口 " + device.PortName + " 已经在其他应用中打开,请关闭后再打开", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Called by a port's Chrysanthemum2 through Execute. Picks the named port, or the first
        /// cached port when PortName is empty, and empties that port's buffer so the reply is
        /// framed from a clean start. It writes a string with WriteLine and a byte[] as is; any
        /// other SendCommand type is only logged.
        /// </summary>
        private void ReliableSendCommand(Tools.Command.Cmd2.PriorityCommand cmd)
        {
            SerialPort serialPort = null;
            String portName = cmd.PortName;
            if (string.IsNullOrEmpty(portName))
            {
                foreach (KeyValuePair<string, SerialPort> keyValuePair in this._SerialPortList)
                {
                    serialPort = keyValuePair.Value;
                    break;
                }
            }
            else
            {
                if (_SerialPortList.ContainsKey(portName))
                {
                    serialPort = _SerialPortList[portName];
                }
            }

            if (serialPort != null && serialPort.IsOpen)
            {
                Log.Debug(TAG, "发送数据前先清空缓存中的数据, 串口号: " + serialPort.PortName);
                byte[] cache;
                mSerialPortCacheData.TryGetValue(serialPort.PortName, out cache);
                // Array.Resize on a null reference creates an empty array, so this also sets up
                // the buffer of a port that has received nothing yet.
                Array.Resize<byte>(ref cache, 0);
                mSerialPortCacheData[serialPort.PortName] = cache;

                if (cmd.SendCommand == null)
                {
                    Log.Error(TAG, "****错误, cmd.SendCommand 为空,不发送任何数据");
                    return;
                }

                if (cmd.SendCommand.GetType() == typeof(string))
                {
                    serialPort.WriteLine((string)cmd.SendCommand);
                }
                else if (cmd.SendCommand.GetType() == typeof(byte[]))
                {
                    byte[] tempData = (byte[])cmd.SendCommand;
                    serialPort.Write(tempData, 0, tempData.Length);
                }
                else
                {
                    Log.Error(TAG, "****错误, cmd.SendCommand 类型不正确, 类型为: " + cmd.SendCommand.GetType()?.ToString());
                }
            }
            else
            {
                // With no usable port, the whole channel shuts down: every queue is stopped and
                // every port is closed.
                this.closeSerialPort();
                Log.Error(TAG, " 错误,串口想发送数据,但是串口为空或者串口关闭了, 数据内容为: " + cmd.SendCommand?.ToString());
            }
        }

        /// <summary>
        /// Full shutdown: stops every running queue, then closes the ports with the same
        /// wait-for-handler loop as CloseDevice.
        /// </summary>
        public void closeSerialPort()
        {
            if (!_IsStartSerialPort)
                return;
            foreach (KeyValuePair<string, Chrysanthemum2> keyValuePair in this._Chrysanthemum2Dict)
            {
                if (keyValuePair.Value.IsStart())
                {
                    keyValuePair.Value.Stop();
                    Log.Debug(TAG, "停止 " + keyValuePair.Key + " 的 Chrysanthemum");
                }
            }

            if (_SerialPortList != null)
            {
                _IsSerialPortClosing = true;
                foreach (SerialPort port in _SerialPortList.Values)
                {
                    NotifyConnectStateChange(false, port.PortName, port.BaudRate + "");
                    if (port != null && port.IsOpen == true)
                    {
                        while (_IsSerialPortListening)
                        {
                            System.Windows.Forms.Application.DoEvents();
                        }
                        port.Close();
                        Log.Debug(TAG, "close serial port.... port name: " + port.PortName + " baudRate: " + port.BaudRate);
                    }
                }
                _IsSerialPortClosing = false;
            }

            _IsStartSerialPort = false;
        }

        /// <summary>
        /// Changes only each queue's running state; the ports stay open.
        /// </summary>
        public override void StopPriorityCommand()
        {
            if (this._Chrysanthemum2Dict != null)
            {
                foreach (KeyValuePair<string, Chrysanthemum2> keyValuePair in this._Chrysanthemum2Dict)
                {
                    if (keyValuePair.Value.IsStart())
                    {
                        keyValuePair.Value.Stop();
                    }
                }
            }
        }

        public override void StartPriorityCommand()
        {
            if (this._Chrysanthemum2Dict != null)
            {
                foreach (KeyValuePair<string, Chrysanthemum2> keyValuePair in this._Chrysanthemum2Dict)
                {
                    if (!keyValuePair.Value.IsStart())
                    {
                        keyValuePair.Value.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Empties every port's queue; the ports and receive buffers are left as they are.
        /// </summary>
        public override void ClearPriorityCommand()
        {
            if (this._Chrysanthemum2Dict == null || this._Chrysanthemum2Dict.Count == 0)
            {
                return;
            }
            foreach (KeyValuePair<string, Chrysanthemum2> keyValuePair in this._Chrysanthemum2Dict)
            {
                keyValuePair.Value.Clear();
            }
        }

        public override bool IsCommunicateStart()
        {
            return _IsStartSerialPort;
        }

        /// <summary>
        /// Only the key "json_suffix" is handled, and its byte[] value replaces the JSON terminator
        /// for all instances. Other keys are ignored; a non-string key throws on the cast.
        /// </summary>
        public override void SetParameter(object k, object v)
        {
            if ("json_suffix".Equals((string)k))
            {
                COMPLETE_JSON_SUFFIX = (byte[])v;
            }
        }

        /// <summary>
        /// Ports the system reports now, whether or not they are configured.
        /// </summary>
        public override String[] GetCommunicationPortNames()
        {
            return SerialPort.GetPortNames();
        }

        /// <summary>
        /// False until a port has been opened, and for names not among the ports cached at the last
        /// open.
        /// </summary>
        public override bool IsPortOpen(string portName)
        {
            return _SerialPortList != null &&
                _SerialPortList.ContainsKey(portName) &&
                _SerialPortList[portName].IsOpen;
        }

        /// <summary>
        /// Reads the configuration again, so the result can differ from _SerialPortList as it was
        /// captured at the last open.
        /// </summary>
        public override String[] GetAvailablePortNames()
        {
            return SerialPortConfig.getCacheSerialPorts().Keys.ToArray();
        }

        public override void ChangeLanguage(Dictionary<string, string> translation)
        {
        }
    }
}
