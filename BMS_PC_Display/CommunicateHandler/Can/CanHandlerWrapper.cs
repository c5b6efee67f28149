/*
 * Translates queued commands into CAN protocol frames and routes replies back. Send checks the
 * command's runtime type (JSON string, CanCommand, CanUpdateCommand or raw bytes), builds and
 * sends the frame, and records _LastSendCommandType. HandleReceive uses that field to decide
 * whether a reply is parsed as application blocks or passed raw to _Chrysanthemum2. Application
 * replies are parsed block by block, filtered to the protocol that was requested, and delivered to
 * _Chrysanthemum2 and every loaded plugin. This state lives in single fields, so each reply is
 * matched against the most recently sent command.
 */
using BMS_PC_Display.CommunicateHandler.Can.Application;
using BMS_PC_Display.CommunicateHandler.Can.Bean;
using BMS_PC_Display.CommunicateHandler.Can.Handler;
using BMS_PC_Display.Utils;
using CommonTools;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Tools.Command;

namespace BMS_PC_Display.CommunicateHandler.Can
{
    public class CanHandlerWrapper
    {
        private const string TAG = "CanHandlerWrapper";

        /// <summary>
        /// Protocol name of the last JSON command; it is reset to empty on every Send and used to
        /// filter reply fields.
        /// </summary>
        private string lastProtocol = "";

        private CanProtocolHandler _ProtocolHandler;

        private CanApplicationHandler _ApplicationHandler;

        private Chrysanthemum2 _Chrysanthemum2;

        /// <summary>
        /// Decides how HandleReceive treats the next reply; it moves from ApplicationWriteRead to
        /// ApplicationWriteWrite during the two-step write.
        /// </summary>
        private CommandType _LastSendCommandType;

        /// <summary>
        /// 用户配置读写的时候
        /// </summary>
        private List<ApplicationConverter> _WriteConverterCacheList;


        public CanHandlerWrapper(CanProtocolHandler protocolHandler, CanApplicationHandler applicationHandler, Chrysanthemum2 chrysanthemum2) 
        {
            this._ProtocolHandler = protocolHandler;
            this._ApplicationHandler = applicationHandler;
            this._Chrysanthemum2 = chrysanthemum2;
        }

        public void Send(object sendCommand)
        {
            // Cleared first so that a non-string command does not inherit the previous command's
            // protocol filter.
            lastProtocol = "";
            if (sendCommand is string)
            {
                // The JSON must be a flat string-to-string object with a "protocol" key; a missing
                // key or bad JSON throws to the caller.
                Dictionary<string, string> commandData = JsonConvert.DeserializeObject<Dictionary<string, string>>((string)sendCommand);
                lastProtocol = commandData["protocol"];
                CommonTools.Log.Debug(TAG, "********************执行当前新的Reliable Command, protocol: " + lastProtocol);
                CanRequest canResult = _ApplicationHandler.ParseJsonString2CanByte2(commandData);
                _LastSendCommandType = canResult.CommandType;
                byte[] buffer = null;
                // Write-only commands go out directly as a write frame. Any other kind starts with
                // a read frame, and its write converters are cached so a WriteRead command can
                // send its write after the read reply arrives.
                if (canResult.CommandType == CommandType.ApplicationWriteOnly)
                {
                    buffer = ApplicationProtocol.Build(Global.EnergyStorageDeviceAddress, ApplicationProtocol.FUNC_CODE_WRITE, CanApplicationHandler.ConstructWriteBytes(canResult.WriteConverterList));
                    _WriteConverterCacheList = null;
                }
                else
                {
                    buffer = ApplicationProtocol.Build(Global.EnergyStorageDeviceAddress, ApplicationProtocol.FUNC_CODE_READ, canResult.ReadBytes);
                    _WriteConverterCacheList = canResult.WriteConverterList;
                }
                CommonTools.Log.Debug(TAG, "协议字段: " + lastProtocol + " ,发送字符串数据: " + (string)sendCommand + " ,数据类型是: " + canResult.CommandType.ToString() + " ,发送的字节内容: " + ByteUtil.Bytes2HexString(buffer));
                _ProtocolHandler.SendData(buffer);
                return;
            }
            if (sendCommand is CanCommand)
            {
                _LastSendCommandType = CommandType.CustomBytes;
                CanCommand canCommand = (CanCommand)sendCommand;
                CommonTools.Log.Debug(TAG, "发送Custom的Can数据, uid: " + canCommand.Uid.ToString() + " ,data: " + ByteUtil.Bytes2HexString(canCommand.Data));
                // Custom and update commands carry their own receive delegate, which is handed to
                // the protocol handler along with the frame.
                _ProtocolHandler.SendDataWithReceiveDelegate(canCommand.Uid, canCommand.Data, canCommand.HandleReceive);
                return;
            }
            if (sendCommand is CanUpdateCommand)
            {
                _LastSendCommandType = CommandType.CustomBytes;
                CanUpdateCommand canUpdateCommand = (CanUpdateCommand)sendCommand;
                CommonTools.Log.Debug(TAG, "发送update的Can数据, uid: " + canUpdateCommand.Uid.ToString() + " ,data: " + ByteUtil.Bytes2HexString(canUpdateCommand.Data));
                _ProtocolHandler.SendUpdateDataWithReceiveDelegate(canUpdateCommand.CommunicationVersion, canUpdateCommand.Uid, canUpdateCommand.Data, canUpdateCommand.HandleReceive);
                return;
            }
            if (sendCommand is byte[])
            {
                _LastSendCommandType = CommandType.CustomBytes;
                byte[] value = (byte[])sendCommand;
                CommonTools.Log.Debug(TAG, "发送自定义应用层数据");
                _ProtocolHandler.SendData(value);
                return;
            }
            // For an unrecognised type nothing is sent and the type is logged; HandleReceive then
            // rejects the next reply as an unknown type.
            _LastSendCommandType = CommandType.Unknow;
            CommonTools.Log.Debug(TAG, "发送命令的类型错误....." + sendCommand.GetType().ToString());
        }

        public void HandleReceive(byte[] receiveData)
        {
            CommonTools.Log.Debug(TAG, "接收到数据内容: " + ByteUtil.Bytes2HexString(receiveData));
            // All four application command types expect an application frame in reply; Valid
            // returns null when the bytes do not form one, and the reply is dropped.
            if (_LastSendCommandType == CommandType.ApplicationReadOnly || _LastSendCommandType == CommandType.ApplicationWriteRead || _LastSendCommandType == CommandType.ApplicationWriteWrite || _LastSendCommandType == CommandType.ApplicationWriteOnly)
            {
                CommonTools.Log.Debug(TAG, "*****接收到只是读取的数据内容");
                ApplicationProtocol applicationProtocol = ApplicationProtocol.Valid(receiveData);
                if (applicationProtocol == null)
                {
                    CommonTools.Log.Error(TAG, "验证接收数据有效性失败, 接收到的数据block为空, " + ByteUtil.Bytes2HexString(receiveData));
                    return;
                }
                HandleApplicationCanByteBlock(applicationProtocol);
                return;
            }
            if (_LastSendCommandType == CommandType.CustomBytes)
            {
                // Replies to custom bytes are not parsed here; _Chrysanthemum2 gets the raw bytes.
                _Chrysanthemum2.HandleData(receiveData);
                return;
            }
            CommonTools.Log.Error(TAG, "接受到的数据类型不对, _lastSendCommand: " + _LastSendCommandType.ToString());
        }

        private void HandleApplicationCanByteBlock(ApplicationProtocol applicationProtocol)
        {
            try
            {
                ApplicationProtocol.ByteBlock[] blocks = applicationProtocol.Blocks;
                // Collects one field dictionary per protocol key across all blocks, so fields
                // spread over several blocks end up in one dictionary.
                Dictionary<string, Dictionary<string, string>> resultMap = new Dictionary<string, Dictionary<string, string>>();
                for (int i = 0; i < blocks.Length; i++)
                {
                    // ParseCanByte returns either a protocol-keyed dictionary of fields or raw
                    // bytes; raw bytes go straight to _Chrysanthemum2, and null is logged and
                    // skipped.
                    object convertResult = _ApplicationHandler.ParseCanByte(blocks[i].Address, blocks[i].Data);
                    if (convertResult == null)
                    {
                        CommonTools.Log.Error(TAG, "转换can数据为字符串数组出错...., address: " + blocks[i].Address.ToString() + " ,Data: " + ByteUtil.Bytes2HexString(blocks[i].Data));
                        continue;
                    }
                    if (convertResult is Dictionary<string, Dictionary<string, string>>)
                    {
                        foreach (KeyValuePair<string, Dictionary<string, string>> item in (Dictionary<string, Dictionary<string, string>>)convertResult)
                        {
                            // Keeps only the entries whose key equals the protocol of the command
                            // in flight, plus SET_RESP (the device's error reply, which fails the
                            // command); fields for other protocols in the same reply are discarded.
                            if (!(lastProtocol != item.Key) || item.Key == "SET_RESP")
                            {
                                if (!resultMap.ContainsKey(item.Key))
                                {
                                    resultMap.Add(item.Key, item.Value);
                                }
                                else
                                {
                                    // When a protocol key appeared in an earlier block, its fields
                                    // are merged with CommonUtil.MergeDictionary rather than
                                    // replaced.
                                    resultMap[item.Key] = CommonUtil.MergeDictionary(resultMap[item.Key], item.Value);
                                }
                            }
                        }
                    }
                    else if (convertResult is byte[])
                    {
                        _Chrysanthemum2.HandleData(convertResult);
                    }
                }
                // Two-step write: for ApplicationWriteRead the read reply only acts as a trigger.
                // The state moves to ApplicationWriteWrite and the cached converters are sent as a
                // write frame. The read results are not delivered; the reply to this write arrives
                // under ApplicationWriteWrite and is delivered below.
                if (_LastSendCommandType == CommandType.ApplicationWriteRead)
                {
                    CommonTools.Log.Debug(TAG, "*****读取了之前的数据, 现在把需要写入的数据发送给bms");
                    _LastSendCommandType = CommandType.ApplicationWriteWrite;
                    byte[] content = ApplicationProtocol.Build(Global.EnergyStorageDeviceAddress, ApplicationProtocol.FUNC_CODE_WRITE, CanApplicationHandler.ConstructWriteBytes(_WriteConverterCacheList));
                    CommonTools.Log.Debug(TAG, "*****写数据中的实际发送数据内容:  " + ByteUtil.Bytes2HexString(content));
                    _ProtocolHandler.SendData(content);
                    return;
                }
                foreach (KeyValuePair<string, Dictionary<string, string>> item2 in resultMap)
                {
                    // Each protocol's fields are delivered twice, as a JSON string and as a
                    // dictionary; a fresh copy is made so consumers do not share the instance held
                    // in resultMap.
                    string contentS = JsonConvert.SerializeObject(item2.Value);
                    _Chrysanthemum2.HandleData(contentS);
                    CommonTools.Log.Debug(TAG, "接收到的数据内容为: " + contentS);
                    Dictionary<string, string> value = new Dictionary<string, string>(item2.Value);
                    _Chrysanthemum2.HandleData(value);
                    // Every loaded plugin receives the same pair tagged "can", each with its own
                    // dictionary copy.
                    foreach (Core.IPlugin item3 in Core.PluginLoader.getLoadedPluginList())
                    {
                        item3.parseData("can", contentS);
                        Dictionary<string, string> dictionary = new Dictionary<string, string>(item2.Value);
                        item3.parseData("can", dictionary);
                    }
                }
                CommonTools.Log.Debug(TAG, "本次应用层数据处理完成........");
            }
            catch (Exception ex)
            {
                // Any exception while parsing or delivering is logged with its message only, and
                // the rest of the reply is abandoned; in the WriteRead case a throw inside the
                // block loop means the write frame is never sent.
                CommonTools.Log.Error(TAG, "HandleCanByteBlock 出现异常: " + ex.Message);
            }
        }

    }
}
