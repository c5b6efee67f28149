/*
 * Runs a request and acknowledge protocol over CAN frames with a Stateless state machine: entry
 * actions send frames, and HandleData turns incoming frames into triggers. Four exchanges share
 * the machine and the send buffer. A normal send (start frame with length and checksum, data
 * slices of up to 8 bytes, finish frame, each acknowledged) and the matching normal receive use
 * fixed IDs. A custom command goes out slice by slice on a caller-chosen ID, and an update
 * transfer goes out one slice per reply or all frames at once. Each public send first fires Init,
 * abandoning any exchange in progress, then loads the buffer and fires its starting trigger.
 */
using BMS_PC_Display.CommunicateHandler.Can.Bean;
using BMS_PC_Display.Utils;
using CommonTools;
using log4net;
using log4net.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using Tools;

namespace BMS_PC_Display.CommunicateHandler.Can.Handler
{
    public class CanProtocolHandler
    {
        private const string TAG = "CanProtocolHandler"; // 当前类的TAG

        public delegate void SendDataCallback(UInt32 id, byte[] data); // 发送数据的委托,当前层发送数据给下一个处理层

        public delegate void ReceiveDataDelegate(byte[] data); // 接收到数据后交给上一层处理

        // 状态
        private enum State
        {
            /// <summary>
            /// First, Second and ThirdRequest are the sending side of a normal transfer and First,
            /// Second and ThirdReply the receiving side; Success and Fail are fired from HandleData
            /// only while in ThirdRequest.
            /// </summary>
            Init = 0,
            FirstRequest = 1,
            FirstReply = 2,
            SecondRequest = 3,
            SecondReply = 4,
            ThirdRequest = 5,
            ThirdReply = 6,

            CustomRequest = 7, // 自定义指令
            CustomReply = 8,
            CustomFinish = 9,

            /// <summary>
            /// UpdateV1Request and UpdateV1Reply carry update transfers of both communication
            /// versions; the entry action of UpdateV1Request picks the framing.
            /// </summary>
            UpdateV1Request = 10, // 升级指令
            UpdateV1Reply = 11,
            UpdateV1Finish = 12,

            Success = 13,
            Fail = 14
        }

        // 触发状态发生变化的条件
        private enum Trigger
        {
            /// <summary>
            /// Each trigger is fired from a public send method, from HandleData or from inside an
            /// entry action, and can only move the machine in states whose configuration permits
            /// it.
            /// </summary>
            Init = 0,
            RequestFirst = 1,
            ReplyFirst = 2,
            RequestSecond = 3,
            ReplySecond = 4,
            RequestThird = 5,
            ReplyThird = 6,


            CustomRequest = 7,
            CustomNext = 8,
            CustomFinish = 9,

            UpdateV1Request = 10,
            UpdateV1Next = 11,
            UpdateV1Finish = 12,


            Success = 13,
            Fail = 14
        }

        private const UInt32 OTA_ID_START = 0x3f0; // ota开始
        private const UInt32 OTA_ID_FILE_START = 0x3f2; // ota文件开始
        private const UInt32 OTA_ID_FILE_END = 0x3f8; // ota文件结束


        /// <summary>
        /// Each sender ID is one below the ID that acknowledges it: 0x3d0 and 0x3d1 for the start,
        /// 0x3d2 and 0x3d3 for data, 0x3d4 and 0x3d5 for the finish. This class both sends and
        /// acknowledges them, acting as sender or receiver.
        /// </summary>
        private const UInt32 NORMAL_ID_SEND_START = 0x3d0;
        private const UInt32 NORMAL_ID_REMOTE_RECEIVE_START = 0x3d1;
        private const UInt32 NORMAL_ID_SEND_DATA = 0x3d2;
        private const UInt32 NORMAL_ID_REMOTE_RECEIVE_DATA = 0x3d3;
        private const UInt32 NORMAL_ID_SEND_FINISH = 0x3d4;
        private const UInt32 NORMAL_ID_REMOTE_RECEIVE_FINISH = 0x3d5;

        //状态机
        private Stateless.StateMachine<State, Trigger> _StateMachine = new Stateless.StateMachine<State, Trigger>(State.Init);


        #region Send

        private byte _LocalAddress = 0; // 我方模块地址
        private byte _RemoteAddress = 0; // 对方模块地址
        private int _CommunicationVersion = 0; // 升级过程中的通讯版本, 10: 一包一帧,即一个数据包封装成一个帧, 其他: 一个数据包封装成多个帧
        private UInt32 _CustomSendUid = 0; // 自定义发送数据时的UID
        private List<byte> _SendByteList = new List<byte>(); // 待发送的字节数据
        private int _SendByteCount = 0; // 待发送的数据总字节数
        private int _SendByteCrc = 0; // 待发送的数据总字节校验和
        /// <summary>
        /// Only HandleData advances it, after an accepted reply; entry actions read it to cut the
        /// next slice, and FirstRequest or the custom and update send methods set it back to 0.
        /// </summary>
        private int _SendBytePosition = 0; // 待发送的数据总字节当前发送的位置
        /// <summary>
        /// The custom and update delegates are replaced by the next send of their kind but never
        /// cleared, and HandleData asks the custom one first for every frame that has none of the
        /// six fixed IDs.
        /// </summary>
        private CanCommand.HandleReceiveDelegate _CustomHandleReceive = null;
        private CanUpdateCommand.HandleReceiveDelegate _UpdateHandleReceive = null;

        #endregion


        #region Receive

        private List<byte> _ReceiveByteList = new List<byte>(); // 待接收的字节数据
        /// <summary>
        /// Length declared by the last start frame received; data frames stop adding bytes once
        /// _ReceiveBytePosition reaches it.
        /// </summary>
        private int _ReceiveByteCount = 0; // 待接收的数据总字节数
        private int _ReceiveByteCrc = 0; // 待接收的数据总字节校验和
        private int _ReceiveBytePosition = 0; // 待接收的数据总字节当前发送的位置

        #endregion

        private SendDataCallback _SendDataDelegate; // 发送数据
        private ReceiveDataDelegate _ReceiveDataCallback; // 接收到回令后的回调函数
        private Action _CustomCommandFinishCallback = null; // 自定义指令的回调函数
        private Action _SuccessAction; // 发送数据成功
        private Action _FailAction; // 发送数据失败
        
        /// <summary>
        /// Stores the callbacks and configures the machine once. Every state the machine rests in
        /// permits Init, so any public send and any incoming start frame can restart it.
        /// CustomRequest has no Init transition, but it never rests, because its entry action fires
        /// CustomNext.
        /// </summary>
        public CanProtocolHandler(SendDataCallback sendDataDelegate, ReceiveDataDelegate receiveDataDelegate, Action CustomCommandFinishCallback, Action successAction,
            Action failAction)
        {
            _SendDataDelegate = sendDataDelegate;
            _ReceiveDataCallback = receiveDataDelegate;
            _CustomCommandFinishCallback = CustomCommandFinishCallback;
            _SuccessAction = successAction;
            _FailAction = failAction;

            // 初始化状态机
            _StateMachine.Configure(State.Init)
                .PermitReentry(Trigger.Init)
                .Permit(Trigger.RequestFirst, State.FirstRequest)
                .Permit(Trigger.ReplyFirst, State.FirstReply)
                .Permit(Trigger.CustomRequest, State.CustomRequest)
                .Permit(Trigger.UpdateV1Request, State.UpdateV1Request)
                .OnEntry(() => { })
                .OnExit(() => { });

            // 更新V1
            _StateMachine.Configure(State.UpdateV1Request)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.UpdateV1Next, State.UpdateV1Reply)
                .OnEntry(() =>
                {
                    // 将byte列表中的数据发送出去
                    CommonTools.Log.Debug(TAG, "将缓存队列中的数据发送到对端, communicationVersion: " + _CommunicationVersion + "data: " + _SendByteList.ToArray().Bytes2HexString());
                    // Version V1 sends one slice of up to 8 bytes from _SendBytePosition per
                    // accepted reply, as the custom path does; any other version sends the whole
                    // buffer at once as consecutive 8-byte frames.
                    if (_CommunicationVersion == (int) ChangeVersionUpdateModel.ChangeVersionUpdateModelV1)
                    {
                        // ******************v1通信版本1********************
                        int nextSendLength = _SendByteList.Count - _SendBytePosition >= 8 ? 8 : _SendByteList.Count - _SendBytePosition;
                        // With 20 bytes the slices start at 0, 8 and 16 and are 8, 8 and 4 bytes
                        // long; an empty buffer gives a zero-length frame.
                        byte[] sendArray = new byte[nextSendLength]; //剩余的包数据
                        for (int i = 0; i < nextSendLength; i++)
                        {
                            sendArray[i] = _SendByteList[_SendBytePosition + i];
                        }

                        // The entry action fires UpdateV1Next itself, so the machine comes to rest
                        // in UpdateV1Reply, the state from which the UpdateV1Next fired by
                        // HandleData leads back here for the next slice.
                        _StateMachine.Fire(Trigger.UpdateV1Next);
                        _SendDataDelegate?.Invoke(_CustomSendUid, sendArray);
                    }
                    else
                    {
                        // ******************v2通信版本2********************
                        byte[] sendArray = new byte[8]; // 发送的数据
                        // One 8-byte buffer is filled and emitted when its eighth byte is written
                        // or the last byte is reached. With 20 bytes that gives three frames:
                        // bytes 0 to 7, 8 to 15, and 16 to 19 followed by four zero bytes, because
                        // the buffer is zeroed at each frame start and always sent whole.
                        for (int i = 0; i < _SendByteList.Count; i++)
                        {
                            // 每次i等于8的时候才做数据的封装处理
                            if (i % 8 == 0)
                            {
                                sendArray[0] = 0x00;
                                sendArray[1] = 0x00;
                                sendArray[2] = 0x00;
                                sendArray[3] = 0x00;
                                sendArray[4] = 0x00;
                                sendArray[5] = 0x00;
                                sendArray[6] = 0x00;
                                sendArray[7] = 0x00;
                            }

                            sendArray[i % 8] = _SendByteList[i];
                            if (i % 8 == 7 || i == _SendByteList.Count - 1)
                            {
                                // The same array is handed over for every frame and refilled
                                // afterwards, so the send delegate must use or copy it before
                                // returning.
                                _SendDataDelegate?.Invoke(_CustomSendUid, sendArray);
                            }
                        }

                        // Fired only after all frames have gone out; in this version HandleData
                        // answers an accepted reply with the finish callback instead of another
                        // slice.
                        _StateMachine.Fire(Trigger.UpdateV1Next);
                    }
                });

            // UpdateV1Next from here goes back to UpdateV1Request, which then sends the slice at
            // the position HandleData has already advanced.
            _StateMachine.Configure(State.UpdateV1Reply)
                .Permit(Trigger.UpdateV1Next, State.UpdateV1Request)
                .Permit(Trigger.Init, State.Init)
                .OnEntry(() =>
                {
                });

            // 自定义指令
            _StateMachine.Configure(State.CustomRequest)
                .Permit(Trigger.CustomNext, State.CustomReply)
                .OnEntry(() =>
                {
                    // The slice at _SendBytePosition goes out on the caller's ID; the position
                    // moves only when HandleData accepts a reply, so each reply releases exactly
                    // one slice.
                    int nextSendLength = _SendByteList.Count - _SendBytePosition >= 8 ? 8 : _SendByteList.Count - _SendBytePosition;
                    byte[] sendArray = new byte[nextSendLength]; //剩余的包数据
                    for (int i = 0; i < nextSendLength; i++)
                    {
                        sendArray[i] = _SendByteList[_SendBytePosition + i];
                    }

                    // Firing CustomNext here makes the machine rest in CustomReply, which permits
                    // both the next CustomNext and Init.
                    _StateMachine.Fire(Trigger.CustomNext);
                    _SendDataDelegate?.Invoke(_CustomSendUid, sendArray);
                })
                .OnExit(() => { });
            _StateMachine.Configure(State.CustomReply)
                .Permit(Trigger.CustomNext, State.CustomRequest)
                .Permit(Trigger.Init, State.Init)
                .OnEntry(() =>
                {
                })
                .OnExit(() =>
                {
                    
                });

            _StateMachine.Configure(State.FirstRequest)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Fail, State.Fail)
                .Permit(Trigger.RequestSecond, State.SecondRequest)
                .OnEntry(() =>
                {
                    // 修改发送请求的字节数
                    CommonTools.Log.Debug(TAG, "发送方数据: " + _SendByteList.ToArray().Bytes2HexString());
                    _SendByteCrc = 0; // 重置通讯校验和
                    _SendBytePosition = 0;
                    // Start frame layout: bytes 0 and 1 are the addresses, bytes 2 and 3 the
                    // buffer length big-endian, and bytes 4 to 7 the checksum big-endian. The
                    // addresses are filled only when ProductType is 1 and stay zero otherwise.
                    byte[] sendArray = new byte[8]; // 发送的数据
                    if (Global.ProductType == 1)
                    {
                        sendArray[0] = Global.LOCAL_ENERGY_STORAGE_DEVICE_ADDRESS;// 主机地址
                        sendArray[1] = Global.EnergyStorageDeviceAddress;// 通信板地址
                    }

                    // Only the low 16 bits of the length fit: 20 bytes give 0x00 0x14, while 70000
                    // bytes would go out as 0x1170, that is 4464.
                    sendArray[2] = (byte)(_SendByteList.Count >> 8);
                    sendArray[3] = (byte)(_SendByteList.Count);
                    // CalcCrc never exceeds 0xFFFF, so bytes 4 and 5 are always zero and the
                    // checksum sits in bytes 6 and 7.
                    _SendByteCrc = CalcCrc(_SendByteList.ToArray());
                    sendArray[4] = (byte)(_SendByteCrc >> 24);
                    sendArray[5] = (byte)(_SendByteCrc >> 16);
                    sendArray[6] = (byte)(_SendByteCrc >> 8);
                    sendArray[7] = (byte)(_SendByteCrc);
                    _SendDataDelegate?.Invoke(NORMAL_ID_SEND_START, sendArray);
                })
                .OnExit(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.SendStart Exit....");
                });

            // PermitReentry makes each RequestSecond rerun this entry action, which is how the
            // next slice goes out after HandleData has moved the position.
            _StateMachine.Configure(State.SecondRequest)
                .Permit(Trigger.Init, State.Init)
                .PermitReentry(Trigger.RequestSecond)
                .Permit(Trigger.RequestThird, State.ThirdRequest)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    // With 10 bytes to send, the first pass sends 8 bytes from position 0 and the
                    // second pass sends 2 bytes from position 8.
                    int nextSendLength = _SendByteList.Count - _SendBytePosition >= 8 ? 8 : _SendByteList.Count - _SendBytePosition;
                    CommonTools.Log.Debug(TAG, "发送字节数据: 接下来需要读取的字节数据长度为: " + nextSendLength + " ,_SendByteList.Count: " + _SendByteList.Count + " ,_SendBytePosition: " + _SendBytePosition);
                    byte[] sendArray = new byte[nextSendLength]; //剩余的包数据
                    for (int i = 0; i < nextSendLength; i++)
                    {
                        sendArray[i] = _SendByteList[_SendBytePosition + i];
                    }

                    _SendDataDelegate?.Invoke(NORMAL_ID_SEND_DATA, sendArray);
                })
                .OnExit(() => { });
            _StateMachine.Configure(State.ThirdRequest)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Success, State.Success)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.SendFinish....");
                    // The finish frame carries only the two addresses, and it carries them
                    // whatever ProductType is.
                    _SendDataDelegate?.Invoke(NORMAL_ID_SEND_FINISH, new byte[2] { Global.LOCAL_ENERGY_STORAGE_DEVICE_ADDRESS, Global.EnergyStorageDeviceAddress });
                })
                .OnExit(() =>
                {
                    
                });

            _StateMachine.Configure(State.FirstReply)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Fail, State.Fail)
                .Permit(Trigger.ReplySecond, State.SecondReply)
                .OnEntry(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.FirstReply....");
                    // 清空之前的数据
                    _ReceiveByteList.Clear();
                    // The start frame is acknowledged on 0x3d1 with the addresses and a zero
                    // status byte; the sending side of this class answers 0x3d1 with its first
                    // slice.
                    _SendDataDelegate?.Invoke(NORMAL_ID_REMOTE_RECEIVE_START, new byte[] { Global.LOCAL_ENERGY_STORAGE_DEVICE_ADDRESS, Global.EnergyStorageDeviceAddress, 0x00 });
                })
                .OnExit(() => { });
                
            // PermitReentry lets each accepted data frame rerun this entry action, so every slice
            // gets its own 0x3d3 acknowledgement.
            _StateMachine.Configure(State.SecondReply)
                .Permit(Trigger.Init, State.Init)
                .PermitReentry(Trigger.ReplySecond)
                .Permit(Trigger.ReplyThird, State.ThirdReply)
                .OnEntry(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.SecondReply....");
                    _SendDataDelegate?.Invoke(NORMAL_ID_REMOTE_RECEIVE_DATA, new byte[] { Global.LOCAL_ENERGY_STORAGE_DEVICE_ADDRESS, Global.EnergyStorageDeviceAddress, 0x00 });
                })
                .OnExit(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.SecondReply Exit....");
                });

            _StateMachine.Configure(State.ThirdReply)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Success, State.Success)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    // 接收完成对接收的数据进行CRC
                    byte isCrcError = 0x00; // 代表没有错误
                    // At least two bytes are needed because the last two received bytes are taken
                    // as a CRC16 of everything before them; shorter data sets the error flag.
                    if (_ReceiveByteList.Count < 2)
                    {
                        CommonTools.Log.Error(TAG, "校验失败, 接收的数据长度不足: " + _ReceiveByteList.Count);
                        isCrcError = 0x01; // 校验错误
                    }
                    else
                    {
                        // With 10 received bytes, bytes 0 to 7 are checked, and bytes 8 and 9 must
                        // equal the computed CRC in the order GetCRC16 returns it.
                        byte[] dataArray = new byte[_ReceiveByteList.Count - 2];
                        Array.Copy(_ReceiveByteList.ToArray(), 0, dataArray, 0, dataArray.Length);
                        byte[] calcCrc16 = VerifyUtil.GetCRC16(dataArray, 0, dataArray.Count());
                        byte[] receiveCrc16 = new byte[2];
                        Array.Copy(_ReceiveByteList.ToArray(), _ReceiveByteList.Count - 2, receiveCrc16, 0, receiveCrc16.Length);
                        if (calcCrc16 == null || !calcCrc16.SequenceEqual(receiveCrc16))
                        {
                            CommonTools.Log.Error(TAG, "校验失败, calcCrc16: " + (calcCrc16 == null ? "" : calcCrc16.Bytes2HexString()) + " ,receiveCrc16: " + receiveCrc16.Bytes2HexString());
                            isCrcError = 0x01; // 校验错误
                        }
                    }
                    // The third byte reports the result to the remote, 0 for a match and 1 for an
                    // error; the receive callback still gets the whole buffer, trailing CRC bytes
                    // included, whatever the result.
                    _SendDataDelegate?.Invoke(NORMAL_ID_REMOTE_RECEIVE_FINISH, new byte[] { Global.LOCAL_ENERGY_STORAGE_DEVICE_ADDRESS, Global.EnergyStorageDeviceAddress, isCrcError });

                    // 根据CRC(或者说读取数据的状态值)来处理 接收过来的数据
                    _ReceiveDataCallback?.Invoke(_ReceiveByteList.ToArray());
                })
                .OnExit(() => { });
            _StateMachine.Configure(State.Success)
                .Permit(Trigger.Init, State.Init)
                .OnEntry(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.Success....");
                    _SuccessAction?.Invoke();
                })
                .OnExit(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.Success Exit....");
                });
            _StateMachine.Configure(State.Fail)
                .Permit(Trigger.Init, State.Init)
                .OnEntry(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.Fail....");
                    _FailAction?.Invoke();
                })
                .OnExit(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.Fail Exit....");
                });
        }

        /// <summary>
        /// 外部调用的发送数据
        /// </summary>
        /// <param name="data"></param>
        public void SendData(byte[] data)
        {
            // Init returns the machine to its start state so that RequestFirst is permitted; the
            // position and checksum are reset by the FirstRequest entry action rather than here,
            // and a null array makes AddRange throw.
            _StateMachine.Fire(Trigger.Init);
            _SendByteList.Clear(); // 清空待发送的数据
            _SendByteList.AddRange(data);
            _StateMachine.Fire(Trigger.RequestFirst);
        }

        /// <summary>
        /// 升级指令外部调用
        /// </summary>
        /// <param name="version"></param>
        /// <param name="sendUid"></param>
        /// <param name="sendData"></param>
        /// <param name="handleReceiveDelegate"></param>
        public void SendUpdateDataWithReceiveDelegate(int version, uint sendUid, byte[] sendData, CanUpdateCommand.HandleReceiveDelegate handleReceiveDelegate)
        {
            CommonTools.Log.Debug(TAG, "发送升级指令, version: " + version + " ,uid: " + sendUid + " ,sendData: " + sendData.Bytes2HexString());
            _StateMachine.Fire(Trigger.Init);
            _SendByteList.Clear(); // 清空待发送的数据
            _SendBytePosition = 0;
            _SendByteList.AddRange(sendData);
            // Both the UpdateV1Request entry action and HandleData branch on this value; any value
            // other than ChangeVersionUpdateModelV1 selects the all-frames-at-once form.
            _CommunicationVersion = version;
            _CustomSendUid = sendUid; // 写入自定义指令的UID
            _UpdateHandleReceive = handleReceiveDelegate;

            if (version == (int) ChangeVersionUpdateModel.ChangeVersionUpdateModelV1)
            {
                // 升级方案一
                CommonTools.Log.Debug(TAG, "按照普通一发一收的方式发送数据....");
            }
            else
            {
                // 升级方案二
                CommonTools.Log.Debug(TAG, "按照一包N帧的数据方式发送数据....");
            }

            _StateMachine.Fire(Trigger.UpdateV1Request);
        }

        /// <summary>
        /// 自定义指令外部调用
        /// </summary>
        /// <param name="sendUid"></param>
        /// <param name="sendData"></param>
        /// <param name="handleReceiveDelegate"></param>
        public void SendDataWithReceiveDelegate(uint sendUid, byte[] sendData, CanCommand.HandleReceiveDelegate handleReceiveDelegate)
        {
            CommonTools.Log.Debug(TAG, "发送自定义指令, uid: " + sendUid + " ,sendData: " + sendData.Bytes2HexString());
            _StateMachine.Fire(Trigger.Init);
            _SendByteList.Clear(); // 清空待发送的数据
            _SendBytePosition = 0;
            _SendByteList.AddRange(sendData);
            _CustomSendUid = sendUid; // 写入自定义指令的UID
            _CustomHandleReceive = handleReceiveDelegate;
            // From Init, CustomRequest sends the first slice right away on sendUid.
            _StateMachine.Fire(Trigger.CustomRequest);
        }

        /// <summary>
        /// 处理接收到的信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        public void HandleData(uint id, byte[] data)
        {
            // The fixed protocol IDs are matched first, so a custom or update ID equal to one of
            // 0x3d0 to 0x3d5 never reaches the receive delegates; a frame matched by nothing is
            // ignored.
            CommonTools.Log.Debug(TAG, "接收到回复的数据: id: " + id + " ,data: " + data.Bytes2HexString());

            if (id == NORMAL_ID_SEND_START)
            {
                // A start frame shorter than 8 bytes is ignored, as is one whose addresses are not
                // the mirror of ours when ProductType is 1: byte 0 must be the remote address and
                // byte 1 the local one.
                if (data == null || data.Length < 8)
                {
                    return;
                }
                // 校验地址
                if (Global.ProductType == 1 && (data[0] != (Global.EnergyStorageDeviceAddress) || data[1] != Global.LOCAL_ENERGY_STORAGE_DEVICE_ADDRESS))
                {
                    return;
                }

                // Big-endian decode: count bytes 00 14 give a length of 20.
                _ReceiveByteCount = (data[2] << 8 | data[3]);
                _ReceiveByteCrc = (data[4] << 24 | data[5] << 16 | data[6] << 8 | data[7]);
                _ReceiveBytePosition = 0;
                // Init first abandons whatever was running, a send in progress included, so that
                // ReplyFirst is permitted.
                _StateMachine.Fire(Trigger.Init);
                _StateMachine.Fire(Trigger.ReplyFirst);
            }
            else if (id == NORMAL_ID_SEND_DATA)
            {
                // At most 8 bytes are taken, and never more than the part of the declared count
                // still missing: with a count of 10, the first frame supplies 8 bytes and the
                // second only 2, even if it carries 8.
                int nextSendLength = _ReceiveByteCount - _ReceiveBytePosition >= 8 ? 8 : _ReceiveByteCount - _ReceiveBytePosition;
                // A frame shorter than the expected slice is dropped without advancing; data
                // frames get no address check.
                if (data == null || nextSendLength < 0 || data.Length < nextSendLength)
                {
                    return;
                }
                // 如果能够读取8个字节, 则直接添加
                // 如果读取的字节小于8个则添加应该读取的个数字节
                if (nextSendLength >= 8)
                {
                    _ReceiveByteList.AddRange(data.Take(nextSendLength));
                }
                else
                {
                    byte[] tempArr = new byte[nextSendLength];
                    Array.Copy(data, 0, tempArr, 0, nextSendLength);
                    _ReceiveByteList.AddRange(tempArr);
                }
                _ReceiveBytePosition += nextSendLength;

                // Data frames are expected only after a start frame: ReplySecond is permitted only
                // in FirstReply and SecondReply.
                _StateMachine.Fire(Trigger.ReplySecond);
            }
            else if (id == NORMAL_ID_SEND_FINISH)
            {
                // 校验地址
                if (Global.ProductType == 1 && (data == null || data.Length < 2 || data[0] != Global.EnergyStorageDeviceAddress || data[1] != Global.LOCAL_ENERGY_STORAGE_DEVICE_ADDRESS))
                {
                    return;
                }
                // ReplyThird runs the CRC check, acknowledges the finish frame and hands the data
                // up.
                _StateMachine.Fire(Trigger.ReplyThird);
            }
            else if (id == NORMAL_ID_REMOTE_RECEIVE_START)
            {
                // 校验地址
                if (Global.ProductType == 1 && (data == null || data.Length < 2 || data[0] != Global.EnergyStorageDeviceAddress || data[1] != Global.LOCAL_ENERGY_STORAGE_DEVICE_ADDRESS))
                {
                    return;
                }

                // The remote has accepted our start frame, and RequestSecond moves FirstRequest to
                // SecondRequest, which sends the slice at position 0.
                _StateMachine.Fire(Trigger.RequestSecond);
            }
            else if (id == NORMAL_ID_REMOTE_RECEIVE_DATA)
            {
                // 校验地址
                if (Global.ProductType == 1 && (data == null || data.Length < 2 || data[0] != Global.EnergyStorageDeviceAddress || data[1] != Global.LOCAL_ENERGY_STORAGE_DEVICE_ADDRESS))
                {
                    return;
                }

                // The acknowledged slice length is recomputed and added: for 20 bytes the position
                // goes 0, 8, 16, 20, and reaching 20 sends the finish frame instead of another
                // slice.
                int nextSendLength = _SendByteList.Count - _SendBytePosition >= 8 ? 8 : _SendByteList.Count - _SendBytePosition;
                _SendBytePosition += nextSendLength;
                if (_SendBytePosition < _SendByteList.Count)
                {
                    _StateMachine.Fire(Trigger.RequestSecond);
                }
                else
                {
                    _StateMachine.Fire(Trigger.RequestThird);
                }
            }
            else if (id == NORMAL_ID_REMOTE_RECEIVE_FINISH)
            {
                // 校验地址
                if (Global.ProductType == 1 && (data == null || data.Length < 2 || data[0] != Global.EnergyStorageDeviceAddress || data[1] != Global.LOCAL_ENERGY_STORAGE_DEVICE_ADDRESS))
                {
                    return;
                }

                // The remote side's finish acknowledgement ends the send in Success, or in Fail
                // when the remote reports a checksum error; otherwise the machine returns to Init.
                if (!_StateMachine.IsInState(State.ThirdRequest))
                {
                    _StateMachine.Fire(Trigger.Init);
                }
                else if (data != null && data.Length > 2 && data[2] != 0x00)
                {
                    _StateMachine.Fire(Trigger.Fail);
                }
                else
                {
                    _StateMachine.Fire(Trigger.Success);
                }
            }
            else if (_CustomHandleReceive != null && _CustomHandleReceive(id, data))
            {
                // 解析自定义指令(或自定义指令回令)
                CommonTools.Log.Debug(TAG, "接收到自定义指令的回令, id: " + id + " ,data: " + data.Bytes2HexString());
                // The position advances as on the normal path, but the caller's delegate decides
                // which frames count as replies; after the last slice the finish callback runs and
                // the machine stays in CustomReply.
                int nextSendLength = _SendByteList.Count - _SendBytePosition >= 8 ? 8 : _SendByteList.Count - _SendBytePosition;
                _SendBytePosition += nextSendLength;
                if (_SendBytePosition < _SendByteList.Count)
                {
                    _StateMachine.Fire(Trigger.CustomNext);
                }
                else
                {
                    _CustomCommandFinishCallback?.Invoke();
                }
            }
            else if (_UpdateHandleReceive != null && _UpdateHandleReceive(id, data))
            {
                // 解析自定义指令(或自定义指令回令)
                if (_CommunicationVersion == (int) ChangeVersionUpdateModel.ChangeVersionUpdateModelV1)
                {
                    // v1通信版本1
                    int nextSendLength = _SendByteList.Count - _SendBytePosition >= 8 ? 8 : _SendByteList.Count - _SendBytePosition;
                    _SendBytePosition += nextSendLength;
                    CommonTools.Log.Debug(TAG, "接收到 自定义 指令的回令,计算后得出下次发送的字节数组索引为: " + _SendBytePosition +
                        " ,_ByteList.Count: " + _SendByteList.Count);
                    if (_SendBytePosition < _SendByteList.Count)
                    {
                        // The update path fires UpdateV1Next, which UpdateV1Reply permits, to
                        // send the next slice.
                        _StateMachine.Fire(Trigger.UpdateV1Next);
                    }
                    else
                    {
                        // The finish callback is shared with the custom path, and the machine
                        // stays in UpdateV1Reply until the next Init.
                        _CustomCommandFinishCallback?.Invoke();
                    }
                }
                else
                {
                    // v2通信版本2
                    _CustomCommandFinishCallback?.Invoke();
                }
            }
        }

        /// <summary>
        /// 计算CRC16
        /// </summary>
        /// <param name="cBuffer"></param>
        /// <returns></returns>
        private int CalcCrc(byte[] cBuffer)
        {
            // This is a reflected CRC-16 with initial value 0xFFFF, polynomial 0xA001 and no final
            // XOR, the variant Modbus uses. The result lies between 0 and 0xFFFF, and an empty
            // buffer gives 0xFFFF.
            int crc = 0xffff;
            int polynomial = 0xA001;

            for (int i = 0; i < cBuffer.Length; i++)
            {
                crc = crc ^ cBuffer[i];
                // Each byte is XORed into the low byte and then shifted out one bit at a time, and
                // the polynomial is applied whenever a 1 bit drops off.
                for (int j = 0; j < 8; j++)
                {
                    if ((crc & 0x0001) == 1)
                    {
                        crc = (crc >> 1) ^ polynomial;
                    }
                    else
                    {
                        crc = crc >> 1;
                    }
                }
            }

            return crc;
        }

        public byte LocalAddress { get => _LocalAddress; set => _LocalAddress = value; }
        public byte RemoteAddress { get => _RemoteAddress; set => _RemoteAddress = value; }
    }
}
