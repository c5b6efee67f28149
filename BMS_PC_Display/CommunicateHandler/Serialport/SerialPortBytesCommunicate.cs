/*
 * Drives one serial-port link that sends queued priority commands and turns the replies into
 * parsed key/value data. OpenDevice opens the first cached port and attaches ComDataReceived
 * through SerialPortReceivePump. It also starts a Chrysanthemum2 queue whose Execute handler,
 * ReliableSendCommand, writes each command to the port. ReliableSendCommand records the command
 * type in _LastSendCommandType and the protocol name in lastProtocol, and the receive side uses
 * both to choose between application-protocol parsing and raw-byte forwarding. Incoming bytes
 * collect in _SerialPortReceiveBuffer until ApplicationProtocol.Valid accepts them;
 * HandleApplicationCanByteBlock then either sends the second half of a read-then-write command or
 * hands the results to the queue and the loaded plugins.
 */
using BMS_PC_Display.CommunicateHandler.Can;
using BMS_PC_Display.CommunicateHandler.Can.Application;
using BMS_PC_Display.CommunicateHandler.Can.Bean;
using BMS_PC_Display.CommunicateHandler.Can.Handler;
using BMS_PC_Display.Core;
using BMS_PC_Display.Widgets;
using CommonTools;
using Newtonsoft.Json;
using CommonTools.COMMON;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using Tools.Command;
using Tools.Command.Cmd2;
using static Tools.Command.Cmd2.PriorityCommand;
using static Tools.Command.Chrysanthemum2;
using BMS_PC_Display.Utils;
using System.Threading;

namespace BMS_PC_Display.CommunicateHandler.Serialport
{
    /// <summary>
    /// Holds at most one open SerialPort at a time, along with the queue and the state that links
    /// each sent command to its reply.
    /// </summary>
    class SerialPortBytesCommunicate : ACommunicate
    {

        private const string TAG = "SerialPortBytesCommunicate";

        /// <summary>
        /// True while ComDataReceived is running; both close paths wait on it so the port is not
        /// closed under an in-progress read.
        /// </summary>
        private bool _IsSerialPortListening =false;
        /// <summary>
        /// Set for the length of a close so that a receive event arriving meanwhile returns at
        /// once.
        /// </summary>
        private bool _IsSerialPortClosing = false;

        /// <summary>
        /// True after a port opened; OpenDevice returns early while it is set, and closeSerialPort
        /// does nothing while it is clear.
        /// </summary>
        private bool _IsStartSerialPort=false;
        /// <summary>
        /// Created only on the first successful open and reused across later reopens, so Execute is
        /// subscribed only once.
        /// </summary>
        private Tools.Command.Chrysanthemum2 _Chrysanthemum;
        private System.IO.Ports.SerialPort _SerialPort;

        /// <summary>
        /// Grows as chunks arrive. It is emptied before each send, after a valid frame, after
        /// custom bytes are forwarded, and when it passes 2048 bytes.
        /// </summary>
        private byte[] _SerialPortReceiveBuffer = new byte[0];
        /// <summary>
        /// Written by ReliableSendCommand before each write and switched from ApplicationWriteRead
        /// to ApplicationWriteWrite after the read phase; it decides how the next reply is parsed.
        /// </summary>
        private Can.CommandType _LastSendCommandType;
        /// <summary>
        /// Write converters kept from a read-then-write request until its read reply arrives and
        /// the write frame is built from them.
        /// </summary>
        private List<ApplicationConverter> _WriteConverterCacheList;
        private CanApplicationHandler _ApplicationHandler;

/// <summary>
/// Protocol name of the last JSON command; parsed entries under any other key except SET_RESP are
/// dropped.
/// </summary>
private string lastProtocol = "";

        /// <summary>
        /// Set only by ChangeLanguage; the message-box texts in this class are looked up from it.
        /// </summary>
        private Dictionary<string, string> _Translation;

        public SerialPortBytesCommunicate()
        {
            _ApplicationHandler = CanApplicationHandler.CreateCanApplicationHandler();
        }

        /// <summary>
        /// args is not read. The method returns true at once if a port is already started;
        /// otherwise it opens the first cached port and reports success.
        /// </summary>
        public override bool OpenDevice(object[] args)
        {

            try
            {

                if (_IsStartSerialPort)
                {
                    return true;
                }


                Dictionary<string, SerialPort> cacheSerialPorts = SerialPortConfig.getCacheSerialPorts();
                Dictionary<string, SerialPort> startedSerialPorts = StartSingleSerialPort(cacheSerialPorts);

                // A null or empty result means nothing opened, so the queue is left untouched.
                _IsStartSerialPort = startedSerialPorts != null && startedSerialPorts.Count != 0;

                if (_IsStartSerialPort)
                {
                    // StartSingleSerialPort opens the first cache entry and returns the whole
                    // cache, so the first entry here is that same opened port.
                    _SerialPort = startedSerialPorts.FirstOrDefault().Value;

                    if (_Chrysanthemum == null)
                    {
                        _Chrysanthemum = new Tools.Command.Chrysanthemum2(50);
                        _Chrysanthemum.Execute += ReliableSendCommand;
                    }

                    // Start is skipped when the queue is already running.
                    if (!_Chrysanthemum.IsStart())
                    {
                        _Chrysanthemum.Start();
                        CommonTools.Log.Debug(TAG, "启动 bytes串口的Chrysanthemum");
                    }

                    NotifyConnectStateChange(true, startedSerialPorts.FirstOrDefault().Key, startedSerialPorts.FirstOrDefault().Value.BaudRate.ToString() ?? "");
                }

                return _IsStartSerialPort;
            }
            catch (Exception e)
            {
                // Any exception during opening leaves the object in the not-started state.
                CommonTools.Log.Error(TAG, "打开串口失败, " + e.Message);

                _IsStartSerialPort = false;
                return false;
            }



        }

        /// <summary>
        /// Lighter close: it notifies the disconnect and waits for a running receive while pumping
        /// window messages. It closes but does not dispose the port and does not stop the queue.
        /// </summary>
        public override bool CloseDevice(object[] args)
        {
            if (_SerialPort != null)
            {
                _IsSerialPortClosing = true;
                NotifyConnectStateChange(false, _SerialPort.PortName, _SerialPort.BaudRate.ToString() ?? "");

                if (_SerialPort.IsOpen)
                {
                    while (_IsSerialPortListening) { Application.DoEvents(); };
                    _SerialPort.Close();
                    CommonTools.Log.Debug(TAG, "close serial port.... port name: " + _SerialPort.PortName + " baudRate: " + _SerialPort.BaudRate.ToString());
                }

                _IsSerialPortClosing = false;
                _SerialPort = null;


            }

            _IsStartSerialPort = false;
            return true;

        }

        /// <summary>
        /// Queues a command only if the queue exists, holds fewer than 20 commands and args is a
        /// PriorityCommand. For example, with 20 already queued it logs and returns false.
        /// </summary>
        public override bool SendData(Object args)
        {

            if (_Chrysanthemum == null)
            {
                CommonTools.Log.Error(TAG, "_Chrysanthemum == null");
                return false;
            }




            if (_Chrysanthemum.GetCount() >= 20)
            {
                CommonTools.Log.Warn(TAG, "添加PriorityCommand失败, _Chrysanthemum2.Count 超过限定: " + _Chrysanthemum.GetCount());
                return false;
            }




            if (!(args is Tools.Command.Cmd2.PriorityCommand))
            {
                CommonTools.Log.Warn(TAG, "添加PriorityCommand失败, args[0] 不是PriorityCommand 类型");
                return false;
            }

            Tools.Command.Cmd2.PriorityCommand priorityCommand = (Tools.Command.Cmd2.PriorityCommand)args;
            _Chrysanthemum.EnqueueCommand(priorityCommand);

            return true;
        }

        /// <summary>
        /// Forwards to SendData only when the open port's name equals portName.
        /// </summary>
        public override bool SendData(string portName, Object args)
        {
            if (_SerialPort != null && _SerialPort.PortName.Equals(portName))
            {
                SendData(args);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the text directly with WriteLine, outside the queue. _LastSendCommandType is not
        /// changed, so any reply is parsed by the rules of the previous queued command.
        /// </summary>
        public override bool SendDataWithoutchrysanthemum2(string protName, string data)
        {
            if (_SerialPort != null && _SerialPort.PortName.Equals(protName))
            {
                if (_SerialPort.IsOpen)
                {
                    _SerialPort.WriteLine(data);
                    CommonTools.Log.Debug(TAG, "串口数据发送成功, 数据内容为: " + data);
                    return true;
                }
                else
                {
                    Console.WriteLine("SerialPortBytesCommunicate 错误,串口想发送数据,但是串口为空或者串口关闭了, 数据内容为: " + data);
                    CustomMessageBox.Show(_Translation["serial_port_not_selected"], _Translation["notice"], _Translation["ok"], MessageBoxIcon.Information);
                    return false;
                }


            }

            return false;

        }

        /// <summary>
        /// Receive handler attached in StartSingleSerialPort. It appends each chunk to the buffer
        /// and parses only once a complete frame is present.
        /// </summary>
        public void ComDataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            if (_IsSerialPortClosing)
            {
                CommonTools.Log.Debug(TAG, "正在关闭串口, 不做任何处理");
                return;
            }

            try
            {
                _IsSerialPortListening = true;
                SerialPort port = (SerialPort)sender;

                if (!port.IsOpen) return;
                string portName = port.PortName;

                // Reads every byte available now and appends it. For example, 10 buffered bytes
                // plus 6 new ones give a 16-byte buffer.
                int bytesToRead = port.BytesToRead;
                byte[] data = new byte[bytesToRead];
                port.Read(data, 0, data.Length);

                // 将新数据追加到缓冲区末尾 
                int oldLength = _SerialPortReceiveBuffer.Length;
                Array.Resize(ref _SerialPortReceiveBuffer, oldLength + data.Length);
                Array.Copy(data, 0, _SerialPortReceiveBuffer, oldLength, data.Length);



                // 【增加保护】如果缓冲区数据过大且一直匹配不到，则强制清空防止堵塞
                if (_SerialPortReceiveBuffer.Length > 2048)
                {
                    CommonTools.Log.Warn(TAG, "缓冲区数据过大且未识别，执行强制清空");
                    Array.Resize(ref _SerialPortReceiveBuffer, 0);
                    return;
                }

                CommonTools.Log.Debug(TAG, "串口接收到数据内容: " + ByteUtil.Bytes2HexString(_SerialPortReceiveBuffer));

                if (_LastSendCommandType == Can.CommandType.ApplicationReadOnly || _LastSendCommandType == Can.CommandType.ApplicationWriteRead
                        || _LastSendCommandType == Can.CommandType.ApplicationWriteWrite || _LastSendCommandType == Can.CommandType.ApplicationWriteOnly)
                {
                    // 验证数据完整性
                    var applicationProtocol = ApplicationProtocol.Valid(_SerialPortReceiveBuffer);
                    // A null result means the frame is still incomplete; the buffer is kept so the
                    // next chunk is appended and checked again.
                    if (applicationProtocol == null)
                    {
                        CommonTools.Log.Error(TAG, "串口 bytes 数据没有接收完全, 当前无效");
                        return;
                    } 
                    
                    CommonTools.Log.Debug(TAG, "*****接收到只是读取的数据内容");

                    // 关键：本次处理【成功且匹配】了，现在统一清空缓存，下次重新攒数据
                    Array.Resize(ref _SerialPortReceiveBuffer, 0);

                    HandleApplicationCanByteBlock(applicationProtocol);
                }
                else if (_LastSendCommandType == Can.CommandType.CustomBytes)
                {
                    // Custom-byte replies are passed on whole with no completeness check, then
                    // discarded.
                    _Chrysanthemum.HandleData(_SerialPortReceiveBuffer);
                    Array.Resize(ref _SerialPortReceiveBuffer, 0);
                }
                else
                {
                    // In this branch the buffer is not cleared; it keeps growing until the 2048
                    // limit or the next send clears it.
                    CommonTools.Log.Error(TAG, "接受到的数据类型不对, _lastSendCommand: " + _LastSendCommandType.ToString());
                }



            }
            catch (Exception ex)
            {
                CommonTools.Log.Error(TAG, " 特殊异常情况, 后续再解决. " + ex.ToString());
                return;
            }
            finally
            {
                // Always reset, including on early returns, so a waiting close can proceed.
                _IsSerialPortListening = false;
            }

            
        }



        /// <summary>
        /// Turns each block of a validated frame into parsed values with _ApplicationHandler. It
        /// then either sends the write phase of a read-then-write command or delivers the values to
        /// the queue and the plugins.
        /// </summary>
        private void HandleApplicationCanByteBlock(ApplicationProtocol applicationProtocol)
        {
            try
            {
                ApplicationProtocol.ByteBlock[] byteBlocks = applicationProtocol.Blocks;
                Dictionary<string, Dictionary<string, string>> protocolValue = new Dictionary<string, Dictionary<string, string>>();

                for (int i = 0; i < byteBlocks.Length; i++)
                {
                    // A null result is logged and that block is skipped; the other blocks are
                    // still processed.
                    object obj = _ApplicationHandler.ParseCanByte(byteBlocks[i].Address, byteBlocks[i].Data);
                    if (obj == null)
                    {
                        CommonTools.Log.Error(TAG, "转换can数据为字符串数组出错...., address: " + byteBlocks[i].Address.ToString() + " ,Data: "+ ByteUtil.Bytes2HexString(byteBlocks[i].Data));
                        continue;
                    }

                    if (obj is Dictionary<string, Dictionary<string, string>>)
                    {
                        foreach (KeyValuePair<string, Dictionary<string, string>> item in (Dictionary<string, Dictionary<string, string>>)obj)
                        {
                            // SET_RESP entries are always kept, and other keys only when they
                            // match the protocol that was sent. Entries with the same key from
                            // several blocks are merged into one dictionary.
                            if (item.Key.Equals("SET_RESP"))
                            {
                                protocolValue.Add(item.Key, item.Value);
                            }
                            else
                            {
                                if (lastProtocol != item.Key) continue;
                            }

                            if (!protocolValue.ContainsKey(item.Key))
                            {
                                protocolValue.Add(item.Key, item.Value);
                                continue;
                            }

                            protocolValue[item.Key] = CommonUtil.MergeDictionary(protocolValue[item.Key], item.Value);
                        }
                    }
                    else
                    {
                        // Byte-array results go to the queue unchanged, and only dictionary
                        // results are collected.
                        if (obj is byte[])
                        {
                            _Chrysanthemum.HandleData(obj);
                        }
                    }
                }

                // For a read-then-write, this reply ends the read phase. The type switches to
                // ApplicationWriteWrite so the next reply takes the delivery branch, and the write
                // frame is built from the cached converters. The parsed read values are not
                // delivered.
                if (_LastSendCommandType == Can.CommandType.ApplicationWriteRead)
                {
                    CommonTools.Log.Debug(TAG, "*****读取了之前的数据, 现在把需要写入的数据发送给bms");
                    _LastSendCommandType = Can.CommandType.ApplicationWriteWrite;

                    byte[] bytes = ApplicationProtocol.Build(Global.EnergyStorageDeviceAddress, ApplicationProtocol.FUNC_CODE_WRITE, CanApplicationHandler.ConstructWriteBytes(_WriteConverterCacheList));

                    // A 50 ms pause before the write frame; it is written straight to the port,
                    // not through the queue.
                    Thread.Sleep(50);
                    CommonTools.Log.Debug(TAG, "*****延时50ms, 写数据中的实际发送数据内容:  " + ByteUtil.Bytes2HexString(bytes));
                    _SerialPort.Write(bytes, 0, bytes.Length);
                }
                else
                {
                    // Each collected protocol is delivered twice to the queue, as a JSON string
                    // and as a dictionary copy. Every loaded plugin then gets both forms, tagged
                    // with the port name.
                    foreach (KeyValuePair<string, Dictionary<string, string>> item in protocolValue)
                    {

                        string values = JsonConvert.SerializeObject(item.Value);
                        _Chrysanthemum.HandleData(values);
                        CommonTools.Log.Debug(TAG, "接收到的数据内容为: " + values);

                        Dictionary<string, string> stringKeyValues = new Dictionary<string, string>(item.Value);
                        _Chrysanthemum.HandleData(stringKeyValues);
                        foreach (IPlugin plugin in PluginLoader.getLoadedPluginList())
                        {
                            plugin.parseData(_SerialPort.PortName, values);

                            Dictionary<string, string> stringKeyValue = new Dictionary<string, string>(item.Value);
                            plugin.parseData(_SerialPort.PortName, stringKeyValue);
                        }
                        
                    }
                }

                CommonTools.Log.Debug(TAG, "本次应用层数据处理完成........");
            }
            catch (Exception e)
            {
                CommonTools.Log.Error(TAG, "HandleCanByteBlock 出现异常: " + e.Message);
                Dictionary<string, string> keyValues = new Dictionary<string, string>() { { "protocol", "SET_RESP" }, { "CODE", "109" } };
                _Chrysanthemum.HandleData(keyValues);
            }
        }


        /// <summary>
        /// Same dispatch as ComDataReceived, but for one array that is already complete. It does
        /// not touch _SerialPortReceiveBuffer, so nothing is accumulated across calls.
        /// </summary>
        public void HandleReceive(byte[] receiveData)
        {
            CommonTools.Log.Debug(TAG, "接收到数据内容: " + ByteUtil.Bytes2HexString(receiveData));

            if (_LastSendCommandType == Can.CommandType.ApplicationReadOnly || _LastSendCommandType == Can.CommandType.ApplicationWriteRead
                    || _LastSendCommandType == Can.CommandType.ApplicationWriteWrite || _LastSendCommandType == Can.CommandType.ApplicationWriteOnly)
            {

                CommonTools.Log.Debug(TAG, "*****接收到只是读取的数据内容");
                var applicationProtocol = ApplicationProtocol.Valid(receiveData);
                if (applicationProtocol == null)
                {
                    CommonTools.Log.Error(TAG, "验证接收数据有效性失败, 接收到的数据block为空, "+ ByteUtil.Bytes2HexString(receiveData));
                    return;
                }

                HandleApplicationCanByteBlock(applicationProtocol);
            }
            else if (_LastSendCommandType == Can.CommandType.CustomBytes)
            {
                _Chrysanthemum.HandleData(receiveData);
            }
            else
            {
                CommonTools.Log.Error(TAG, "接受到的数据类型不对, _lastSendCommand: " + _LastSendCommandType.ToString());
            }
        }



        /// <summary>
        /// Drops the queued commands without stopping the queue.
        /// </summary>
        public override void ClearPriorityCommand()
        {
            if (_Chrysanthemum != null)
            {
                _Chrysanthemum.Clear();
            }
        }

        /// <summary>
        /// Names of the configured cached ports, as opposed to the system port list below.
        /// </summary>
        public override String[] GetAvailablePortNames()
        {
            return SerialPortConfig.getCacheSerialPorts().Keys.ToArray();
        }

        /// <summary>
        /// Every port name the operating system reports, whether or not it is configured.
        /// </summary>
        public override String[] GetCommunicationPortNames()
        {
            return System.IO.Ports.SerialPort.GetPortNames();
        }

        public override bool IsCommunicateStart()
        {
            return _IsStartSerialPort;
        }

        /// <summary>
        /// Compares only the name of the held port and does not check IsOpen.
        /// </summary>
        public override bool IsPortOpen(String portName)
        {
            return _SerialPort != null && _SerialPort.PortName.Equals(portName);
        }

        /// <summary>
        /// Has no effect.
        /// </summary>
        public override void SetParameter(Object key, Object value)
        {
            
        }

        /// <summary>
        /// Calls Start without first checking IsStart, unlike StopPriorityCommand.
        /// </summary>
        public override void StartPriorityCommand()
        {
            if (_Chrysanthemum != null)
            {
                _Chrysanthemum.Start();
            }
        }

        public override void StopPriorityCommand()
        {
            if (_Chrysanthemum != null && _Chrysanthemum.IsStart())
            {
                _Chrysanthemum.Stop();
            }
        }



        /// <summary>
        /// Only the first cache entry is tried. On success the whole cache is returned; if the port
        /// is null, already open or fails to open, a notice is shown and an empty dictionary is
        /// returned.
        /// </summary>
        private Dictionary<String, SerialPort> StartSingleSerialPort(Dictionary<String, SerialPort> cacheSerialPorts)
        {
            if (cacheSerialPorts != null && cacheSerialPorts.Count != 0)
            {
                KeyValuePair<string, SerialPort> needToOpenSerialPort = cacheSerialPorts.First();
                CommonTools.Log.Debug(TAG, "串口 开始");

                SerialPort serialPort = needToOpenSerialPort.Value;
                if (serialPort != null && !serialPort.IsOpen)
                {
                    try
                    {


                        serialPort.Open();
                        // Discarding the driver buffers before attaching the handler keeps stale
                        // bytes out of the first reply.
                        serialPort.DiscardInBuffer();         // 清空系统底层缓冲区
                        serialPort.DiscardOutBuffer();
                        SerialPortReceivePump.Attach(serialPort, ComDataReceived);
                        return cacheSerialPorts;
                    }
                    catch (Exception e)
                    {
                        CommonTools.Log.Error(TAG, "打开串口失败,原因为: " + e.ToString());
                        CustomMessageBox.Show(string.Format(_Translation["serial_port_in_use"], needToOpenSerialPort.Key), _Translation["notice"], _Translation["ok"], MessageBoxIcon.Information);
                    }
                }
                else
                {
                    CustomMessageBox.Show(string.Format(_Translation["serial_port_in_use"], needToOpenSerialPort.Key), _Translation["notice"], _Translation["ok"], MessageBoxIcon.Information);
                }


            }

            return new Dictionary<string, SerialPort>();

        }

        /// <summary>
        /// Run by the queue for each command. It writes the command and sets the state the receive
        /// side needs in order to read the reply.
        /// </summary>
        private void ReliableSendCommand(PriorityCommand cmd)
        {

            if (_SerialPort == null || !_SerialPort.IsOpen)
            {
                CommonTools.Log.Error(TAG, "发送失败：串口未打开或对象为空");
                // 停止底层心跳，否则会引发 Timer 异常卡死
                closeSerialPort();
                return;
            }


            CommonTools.Log.Debug(TAG, "发送数据前先清空缓存中的数据, 串口号: " + _SerialPort.PortName);
            // The buffer and protocol name are reset before the write, so leftover bytes or the
            // previous protocol cannot mix into this reply.
            Array.Resize(ref _SerialPortReceiveBuffer, 0);
            lastProtocol = "";

            if (cmd.SendCommand == null)
            {
                CommonTools.Log.Error(TAG, "****错误, cmd.SendCommand 为空,不发送任何数据");
                return;
            }

                
            if (cmd.SendCommand.GetType() == typeof(String))
            {
                // A string command must be a JSON object with a "protocol" key; the remaining
                // pairs describe the request passed to ParseJsonString2CanByte2.
                Dictionary<string, string> protocol = JsonConvert.DeserializeObject<Dictionary<string, string>>((String)cmd.SendCommand);

                lastProtocol = protocol["protocol"];

                CommonTools.Log.Debug(TAG, "********************执行当前新的Reliable Command, protocol: " + lastProtocol);
                CanRequest canRequest = _ApplicationHandler.ParseJsonString2CanByte2(protocol);
                // Stored before the write so that a fast reply is already routed by this command's
                // type.
                _LastSendCommandType = canRequest.CommandType;


                byte[] values = null;
                // Write-only requests send the write frame at once and keep no converters. Other
                // requests send a read frame first and keep the converters for the write phase in
                // HandleApplicationCanByteBlock.
                if (canRequest.CommandType == Can.CommandType.ApplicationWriteOnly)
                {
                    values = ApplicationProtocol.Build(Global.EnergyStorageDeviceAddress, ApplicationProtocol.FUNC_CODE_WRITE,CanApplicationHandler.ConstructWriteBytes(canRequest.WriteConverterList));
                    _WriteConverterCacheList = null;
                }
                else
                {
                    values = ApplicationProtocol.Build(Global.EnergyStorageDeviceAddress, ApplicationProtocol.FUNC_CODE_READ, canRequest.ReadBytes);
                    _WriteConverterCacheList = canRequest.WriteConverterList;
                }

                CommonTools.Log.Debug(TAG, "储能串口发送的数据为: " + ByteUtil.Bytes2HexString(values));

                try
                {
                    _SerialPort.Write(values, 0, values.Length);
                }
                catch (Exception ex)
                {
                    CommonTools.Log.Error(TAG, "串口发送异常，可能硬件已拔除: " + ex.Message);
                    closeSerialPort();
                }
            }
            else if (cmd.SendCommand.GetType() == typeof(Byte[]))
            {
                // Raw byte commands are written as they are, and their reply is routed to the
                // queue unparsed.
                byte[] sendCommand = (Byte[])cmd.SendCommand;
                _LastSendCommandType = Can.CommandType.CustomBytes;

                CommonTools.Log.Debug(TAG, "储能串口发送 自定义 数据为: " + ByteUtil.Bytes2HexString(sendCommand));
                _SerialPort.Write(sendCommand, 0, sendCommand.Length);
            }
            else
            {
                CommonTools.Log.Error(TAG, "****错误, cmd.SendCommand 类型不正确, 类型为: " + cmd.SendCommand.GetType()?.ToString());
            }
        }

        /// <summary>
        /// Full teardown, used on send failures. In order, it notifies the UI, stops the queue,
        /// waits at most 20 times 10 ms for a running receive, then closes and disposes the port
        /// and clears the started flag.
        /// </summary>
        public void closeSerialPort()
        {
            if (!_IsStartSerialPort) return;
            CommonTools.Log.Debug(TAG, "开始执行关闭串口流程...");

            // 提取串口参数用于日志展示
            string portName = _SerialPort?.PortName ?? "Unknown";
            string baudRate = _SerialPort?.BaudRate.ToString() ?? "0";

            // 提前通知界面断连（防止 Close/Dispose 阻塞导致状态更新滞后）
            NotifyConnectStateChange(false, portName, baudRate);

            // 1. 停止后台心跳定时器
            if (_Chrysanthemum != null && _Chrysanthemum.IsStart())
            {
                _Chrysanthemum.Stop();
            }

            if (_SerialPort != null)
            {
                try
                {
                    _IsSerialPortClosing = true;

                    // 2. 防死锁：等待串口监听流程安全结束（最大允许 200ms）
                    int waitCount = 0;
                    while (_IsSerialPortListening && waitCount < 20)
                    {
                        waitCount++;
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }

                    // 3. 安全关闭硬件端口（防止硬件已物理拔除导致 IOException 卡死）
                    if (_SerialPort.IsOpen)
                    {
                        _SerialPort.Close();
                    }
                }
                catch (Exception ex)
                {
                    CommonTools.Log.Error(TAG, "关闭串口硬件时发生异常(可能已拔除): " + ex.Message);
                }
                finally
                {
                    // 4. 彻底释放资源，将事件句柄和全局引用清理干净
                    _SerialPort.Dispose();
                    _SerialPort = null;
                    _IsSerialPortClosing = false;
                }
            }

            // Cleared even when no port was held, so a later OpenDevice reopens from the cache.
            _IsStartSerialPort = false;



            CommonTools.Log.Debug(TAG, "串口关闭流程执行完毕。");
        }

        /// <summary>
        /// Replaces the lookup table used for every message box shown by this class.
        /// </summary>
        public override void ChangeLanguage(Dictionary<string, string> translation)
        {
            this._Translation = translation;
        }

        /// <summary>
        /// Logs the profile and passes it on to the application handler, which does the CAN parsing
        /// and request building.
        /// </summary>
        public void ApplyHardwareProfile(HardwareProfile profile)
        {
            CommonTools.Log.Debug(TAG, "ApplyHardwareProfile: " + profile.ToString());
            _ApplicationHandler.ApplyHardwareProfile(profile);
        }
    }
}
