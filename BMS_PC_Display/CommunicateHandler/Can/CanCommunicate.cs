/*
 * Drives one CAN adapter. OpenDevice picks an adapter operator from Device, then initialises and
 * starts it. It then builds a pipeline of CanProtocolHandler, _Chrysanthemum2 and
 * CanHandlerWrapper. Outgoing commands enter through SendData, which only enqueues PriorityCommand
 * objects into _Chrysanthemum2. ReliableSendCommand, subscribed to its Execute event, hands each
 * command to the wrapper, which encodes it and calls the protocol handler, whose send callback
 * writes frames through the open operator. Received data flows from the protocol handler's receive
 * callback back into the wrapper. The pipeline objects are created once and survive CloseDevice,
 * so reopening reuses them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BMS_PC_Display.CommunicateHandler.Can.Handler;
using BMS_PC_Display.CommunicateHandler.Can.CanType;
using BMS_PC_Display.Utils;
using Newtonsoft.Json;
using CommonTools;
using BMS_PC_Display.Core;
using Tools.Command;
using Tools.Command.Cmd2;

namespace BMS_PC_Display.CommunicateHandler.Can
{
    public class CanCommunicate : ACommunicate
    {
        private const string TAG = "CanCommunicate";
        /// <summary>
        /// Assigned only after Start succeeds in OpenDevice and reset to null by CloseDevice; the
        /// send paths check it before touching the adapter.
        /// </summary>
        private ACanType _CanOperator;
        private Chrysanthemum2 _Chrysanthemum2;
        private CanProtocolHandler _CanProtocolHandler;
        private CanApplicationHandler _CanApplicationHandler;
        private CanHandlerWrapper _CanHandlerWrapper;
        /// <summary>
        /// A single reusable frame that the protocol handler's send callback overwrites for every
        /// outgoing frame; its Data array is fixed at 8 bytes.
        /// </summary>
        private VCI_CAN_OBJ _SendCanObj;

        public override bool OpenDevice(object[] args)
        {
            try
            {
                // When the adapter is already open this returns true without reading args, so a
                // second call cannot switch adapter or timing until CloseDevice runs.
                if (_CanOperator != null && _CanOperator.IsOpen)
                {
                    return true;
                }
                // args holds the combined port name string, a uint passed to Open, and the Timing0
                // and Timing1 bytes; the casts below unbox, so each value must be boxed as exactly
                // that type or an InvalidCastException ends up in the catch.
                if (args == null || args.Length < 4)
                {
                    return false;
                }
                // The port name must split into exactly two parts: the first keys
                // Device.OperatorDict, the second keys Device.VCI_NAME_DICTIONARY, which holds
                // only VCI_USBCAN1.
                string[] operatorPortName = ACanType.SplitPortName((string)args[0]);
                if (operatorPortName == null || operatorPortName.Length != 2)
                {
                    return false;
                }
                if (!Device.OperatorDict.ContainsKey(operatorPortName[0]))
                {
                    throw new Exception("Can设备种类错误,非ZLG或CX");
                }
                if (!Device.VCI_NAME_DICTIONARY.ContainsKey(operatorPortName[1]))
                {
                    throw new Exception("Can设备索引不在范围中");
                }
                ACanType myCanOperator = Device.OperatorDict[operatorPortName[0]];
                if (!myCanOperator.Open(Device.VCI_NAME_DICTIONARY[operatorPortName[1]], (uint)args[1], 0))
                {
                    throw new Exception("打开Can失败");
                }
                VCI_INIT_CONFIG init_config;
                init_config = default(VCI_INIT_CONFIG);
                init_config.AccCode = 0;
                init_config.AccMask = 0xFFFFFFFF;
                init_config.Timing0 = (byte)args[2];
                init_config.Timing1 = (byte)args[3];
                init_config.Filter = (byte)0;
                init_config.Mode = (byte)0;
                // A failed Init closes the adapter before throwing, so it is not left open.
                if (!myCanOperator.Init(ref init_config))
                {
                    myCanOperator.Close();
                    throw new Exception("Init Can 失败");
                }
                // A failed buffer clear is only logged; opening continues.
                if (!myCanOperator.Clear())
                {
                    Log.Error(TAG, "清理CAN buffer失败, VCI_ClearBuffer, devType: "
                        + myCanOperator.DevType.ToString() + " ,devInd: " + myCanOperator.DevInd.ToString()
                        + " ,canInd: " + myCanOperator.CanInd.ToString());
                }
                // InitData runs before _CanOperator is assigned, so the handlers exist before any
                // frame can be sent; the protocol handler is then attached to the operator.
                if (myCanOperator.Start())
                {
                    InitData();
                    _CanOperator = myCanOperator;
                    _CanOperator.SetCanProtocolHandler(_CanProtocolHandler);

                    NotifyConnectStateChange(true, "can", "baudrate");
                }
                else
                {
                    Log.Warn(TAG, "打开Can设备失败.............");
                    // On Start failure the adapter is closed and _CanOperator is not assigned from
                    // it.
                    myCanOperator.Close();
                    MessageBox.Show("该Can口已经在其他应用中打开,请关闭后再打开", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, "打开Can设备异常, " + ex.Message);
                MessageBox.Show("该Can口已经在其他应用中打开,请关闭后再打开", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        // 发送交给CanHandlerWrapper
        private void ReliableSendCommand(PriorityCommand command)
        {
            try
            {
                Log.Debug(TAG, "获取 PriorityCommand 命令......");
                // Runs through _Chrysanthemum2's Execute event; while the adapter is closed the
                // command is dropped without sending.
                if (_CanOperator == null || (!_CanOperator.IsOpen))
                {
                    return;
                }
                object sendCommand = command.SendCommand;
                if (sendCommand == null)
                {
                    Log.Error(TAG, "发送数据错误, sendCommand == null");
                    return;
                }
                // The wrapper decodes SendCommand by its runtime type; exceptions it raises, such
                // as from malformed JSON, are caught and logged here.
                this._CanHandlerWrapper?.Send(sendCommand);
            }
            catch (Exception ex)
            {
                Log.Error(TAG, "ReliableSendCommand 发送数据出现异常: " + ex.ToString());
            }
        }

        public override bool CloseDevice(Object[] args)
        {
            // Errors from Close are swallowed; the finally block always reports disconnection and
            // clears _CanOperator, so the method returns true even if Close threw. _Chrysanthemum2
            // is left running and the handlers are kept.
            try
            {
                if (_CanOperator != null)
                {
                    _CanOperator.Close();
                }
            }
            catch
            {

            }
            finally
            {
                NotifyConnectStateChange(false, "can", "baudrate");
                _CanOperator = null;
            }
            return true;
        }

        public override bool SendData(object args)
        {
            if (_CanOperator == null || (!_CanOperator.IsOpen))
            {
                return false;
            }
            if (_Chrysanthemum2 == null || (!_Chrysanthemum2.IsStart()))
            {
                Log.Warn(TAG, "添加PriorityCommand失败, _Chrysanthemum2 没启动");
                return false;
            }
            if (args == null)
            {
                Log.Warn(TAG, "添加PriorityCommand失败, args 数据为空");
                return false;
            }
            try
            {
                // Once GetCount reaches 20, new commands are rejected with false instead of being
                // queued.
                if (_Chrysanthemum2.GetCount() >= 20)
                {
                    Log.Warn(TAG, "添加PriorityCommand失败, _Chrysanthemum2.Count 超过限定: " + _Chrysanthemum2.GetCount().ToString());
                    return false;
                }
                // Only PriorityCommand objects are queued; ReliableSendCommand later reads their
                // SendCommand.
                if (!(args is PriorityCommand))
                {
                    Log.Warn(TAG, "添加PriorityCommand失败, args[0] 不是PriorityCommand 类型");
                    return false;
                }

                PriorityCommand priorityCommand = (PriorityCommand)args;
                _Chrysanthemum2.EnqueueCommand(priorityCommand);
                return true;
            }
            catch (Exception ex)
            {
                Log.Debug(TAG, "串口发送数据SendData 失败, exception: " + ex.ToString());
                return false;
            }
        }

        public override void StopPriorityCommand()
        {
            // Guarded by IsStart, so repeated calls do nothing; before the first OpenDevice
            // _Chrysanthemum2 is null and nothing happens.
            if (_Chrysanthemum2 != null && _Chrysanthemum2.IsStart())
            {
                _Chrysanthemum2.Stop();
            }
        }

        public override void StartPriorityCommand()
        {
            if (_Chrysanthemum2 != null && (!_Chrysanthemum2.IsStart()))
            {
                _Chrysanthemum2.Start();
            }
        }


        public override void ClearPriorityCommand()
        {
            if (_Chrysanthemum2 != null)
            {
                _Chrysanthemum2.Clear();
            }
        }

        public override bool IsCommunicateStart()
        {
            return _CanOperator != null && _CanOperator.IsOpen;
        }

        public override void SetParameter(object key, object value)
        {
            // Keys other than "remote_address" and "local_address", and non-string keys, are
            // ignored. value is unboxed, so it must be a boxed byte, and _CanProtocolHandler
            // exists only after InitData, so this needs an earlier successful OpenDevice.
            string stringKey = key as string;
            if (stringKey != null)
            {
                if (!(stringKey == "remote_address"))
                {
                    if (!(stringKey == "local_address"))
                    {
                        return;
                    }
                    _CanProtocolHandler.LocalAddress = (byte)value;
                }
                else
                {
                    _CanProtocolHandler.RemoteAddress = (byte)value;
                }
            }
        }

        public override string[] GetCommunicationPortNames()
        {
            List<string> retList = new List<string>();
            // Concatenates the port names reported by each registered operator, in dictionary
            // order.
            foreach (KeyValuePair<string, ACanType> pair in Device.OperatorDict)
            {
                retList.AddRange(pair.Value.GetPortNames());
            }
            return retList.ToArray();
        }

        public override bool IsPortOpen(string portName)
        {
            // portName is ignored: only one CAN adapter is tracked, so this reports the same state
            // as IsCommunicateStart.
            return _CanOperator != null && _CanOperator.IsOpen;
        }

        public override bool SendData(string portName, object args)
        {
            // Only one CAN adapter is supported, so sends addressed to a port name always fail.
            Log.Error(TAG, "CAN口当前只支持一个");
            return false;
        }

        public override bool SendDataWithoutchrysanthemum2(string protName, string data)
        {
            return false;
        }

        public override string[] GetAvailablePortNames()
        {
            return new string[] { "Can" };
        }

        private void InitCanProtocolHandler()
        {
            // Built once; later opens reuse the handler and its callbacks, which read
            // _CanOperator, _CanHandlerWrapper and _Chrysanthemum2 through this at call time.
            if (_CanProtocolHandler != null)
            {
                return;
            }
            //初始化 发送的描述结构体, 通过 _CanOperator.Send() 方法发送数据
            this._SendCanObj = default(VCI_CAN_OBJ);
            this._SendCanObj.SendType = 0;
            this._SendCanObj.RemoteFlag = 0;
            this._SendCanObj.ExternFlag = 0;
            this._SendCanObj.Data = new byte[8];

            _CanProtocolHandler = new CanProtocolHandler((uint uid, byte[] data) =>
            {
                try
                {
                    // A null or empty payload is sent as 8 zero bytes, so DataLen becomes 8 rather
                    // than 0.
                    if (data == null || data.Length == 0)
                    {
                        data = new byte[8];
                        data[0] = 0x0;
                    }
                    Log.Debug(TAG, "通过CAN接口发送数据: uid: " + uid.ToString() + " ,data: " + ByteUtil.Bytes2HexString(data));
                    this._SendCanObj.ID = uid;
                    // Example: a 3-byte payload sets DataLen to 3 and overwrites Data[0..2], while
                    // Data[3..7] keep what the previous frame left. A payload longer than 8 bytes
                    // runs past the fixed array and ends in the catch, so nothing is sent.
                    this._SendCanObj.DataLen = (byte)data.Length;
                    for (int i = 0; i < data.Length; i++)
                    {
                        this._SendCanObj.Data[i] = data[i];
                    }
                    if (_CanOperator != null)
                    {
                        // Sends one frame (count 1); if _CanOperator is null the frame is skipped
                        // without logging.
                        _CanOperator.Send(ref _SendCanObj, 1);
                    }
                }
                catch (Exception)
                {
                    Log.Debug(TAG, "发送数据失败, " + ByteUtil.Bytes2HexString(data));
                }
            }, (byte[] receiveData) =>
            {
                // Receive callback: bytes go to the wrapper, which routes them by the type of the
                // last command it sent.
                _CanHandlerWrapper?.HandleReceive(receiveData);
            }, () =>
            {
                Log.Debug(TAG, "自定义命令处理完成, Chrysanthemum2 完成处理....");
                // Completion callback: an empty byte array is passed to
                // _Chrysanthemum2.HandleData.
                _Chrysanthemum2.HandleData(new byte[] { });
            }, null, null);
        }



        private void InitChrysanthemum()
        {
            if (_Chrysanthemum2 == null)
            {
                // Created and subscribed once, so ReliableSendCommand is not attached twice across
                // reopen cycles; a stopped instance is restarted below.
                _Chrysanthemum2 = new Chrysanthemum2(0);
                _Chrysanthemum2.Execute += ReliableSendCommand;
            }
            if (!_Chrysanthemum2.IsStart())
            {
                _Chrysanthemum2.Start();
                Log.Debug(TAG, "启动 Chrysanthemum");
            }
        }

        private void InitCanHandlerWrapper()
        {
            if (_CanHandlerWrapper == null)
            {
                // Stores the references passed here, so _CanProtocolHandler and _Chrysanthemum2
                // must already exist; InitData calls it last for that reason.
                _CanHandlerWrapper = new CanHandlerWrapper(_CanProtocolHandler, CanApplicationHandler.CreateCanApplicationHandler(), _Chrysanthemum2);
            }
        }

        private void InitData()
        {
            // Order matters: the wrapper's constructor takes the protocol handler and
            // _Chrysanthemum2, so both are created first. Each step skips creation if already
            // done, and InitChrysanthemum also restarts a stopped _Chrysanthemum2.
            InitCanProtocolHandler();

            InitChrysanthemum();

            InitCanHandlerWrapper();
        }

        public override void ChangeLanguage(Dictionary<string, string> translation)
        {
        }
    }
}
