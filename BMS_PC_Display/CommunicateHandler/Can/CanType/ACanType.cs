/*
 * Wraps a CAN adapter's raw native calls in a bool-returning API and runs a background loop that
 * receives frames. Subclasses supply the raw calls, and each returns 1 on success. Open stores the
 * device type and index, which Init, Clear, Start, Send and Close then reuse. The expected order
 * is SetCanProtocolHandler, Open, Init, then Start. Start launches a task that polls for frames
 * while _IsOpen is true and passes each frame's ID and payload to the protocol handler. Close
 * clears _IsOpen, which ends that loop.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using BMS_PC_Display.CommunicateHandler.Can.Handler;

namespace BMS_PC_Display.CommunicateHandler.Can.CanType
{
    public abstract class ACanType

    {
        private const string TAG = "ACanType";
        /// <summary>
        /// Any native result other than 1 counts as failure, including this 0.
        /// </summary>
        private const int CAN_COMMAND_FAIL = 0;
        private const int CAN_COMMAND_SUCCESS = 1;
        /// <summary>
        /// Separates the operator name from the rest of a port name, both when GetPortNames builds
        /// one and when SplitPortName splits it.
        /// </summary>
        private const char CONNECT_SYMBOL = '-';

        private uint _DevType;
        private uint _DevInd;
        /// <summary>
        /// This class has no setter for this field, so it keeps its default 0 and every
        /// channel-level call addresses channel index 0.
        /// </summary>
        private uint _CanInd;
        /// <summary>
        /// Read by the receive loop on its own task; the loop runs only while this is true.
        /// </summary>
        private bool _IsOpen;
        private CanProtocolHandler _CanProtocolHandler;

        public abstract uint OpenDevice(uint DeviceType, uint DeviceInd, uint Reserved);

        public abstract uint CloseDevice(uint DeviceType, uint DeviceInd);

        public abstract uint InitCAN(uint DeviceType, uint DeviceInd, uint CANInd, ref VCI_INIT_CONFIG pInitConfig);

        public abstract uint GetReceiveNum(uint DeviceType, uint DeviceInd, uint CANInd);

        public abstract uint StartCAN(uint DeviceType, uint DeviceInd, uint CANInd);

        public abstract uint ClearBuffer(uint DeviceType, uint DeviceInd, uint CANInd);

        public abstract uint Transmit(uint DeviceType, uint DeviceInd, uint CANInd, ref VCI_CAN_OBJ pSend, uint Len);

        /// <summary>
        /// pReceive must point to unmanaged memory large enough for Len VCI_CAN_OBJ frames.
        /// StartReceiveLooper treats the return value as the number of frames written.
        /// </summary>
        public abstract uint Receive(uint DeviceType, uint DeviceInd, uint CANInd, IntPtr pReceive, uint Len, int WaitTime);

        public abstract string GetOperatorName();

        public void SetCanProtocolHandler(CanProtocolHandler _canProtocolHandler)
        {
            this._CanProtocolHandler = _canProtocolHandler;
        }

        /// <summary>
        /// _DevType and _DevInd are stored only on success, so a failed Open leaves the previous
        /// values in place.
        /// </summary>
        public bool Open(uint DeviceType, uint DeviceInd, uint Reserved)
        {
            this._IsOpen = OpenDevice(DeviceType, DeviceInd, 0) == (uint)CAN_COMMAND_SUCCESS;
            if (_IsOpen)
            {
                this._DevType = DeviceType;
                this._DevInd = DeviceInd;
            }
            return this._IsOpen;
        }

        /// <summary>
        /// Uses the indices stored by Open. On failure it closes the device, so Open must be called
        /// again before retrying.
        /// </summary>
        public bool Init(ref VCI_INIT_CONFIG pInitConfig)
        {
            bool ret = InitCAN(this._DevType, this._DevInd, this._CanInd, ref pInitConfig) == (uint)CAN_COMMAND_SUCCESS;
            if (!ret)
            {
                Close();
            }
            return ret;
        }

        public bool Clear()
        {
            return ClearBuffer(this._DevType, this._DevInd, this._CanInd) == (uint)CAN_COMMAND_SUCCESS;
        }

        /// <summary>
        /// Each successful call starts another receive task. The task only loops if _IsOpen is
        /// already true, so Open must succeed first.
        /// </summary>
        public bool Start()
        {
            bool ret = StartCAN(this._DevType, this._DevInd, this._CanInd) == (uint)CAN_COMMAND_SUCCESS;
            if (ret)
            {
                Task task = new Task(StartReceiveLooper);
                task.Start();
            }
            return ret;
        }

        public bool Send(ref VCI_CAN_OBJ pSend, uint Len)
        {
            return Transmit(this._DevType, this._DevInd, this._CanInd, ref pSend, Len) == (uint)CAN_COMMAND_SUCCESS;
        }

        /// <summary>
        /// _IsOpen is cleared before CloseDevice runs, so the receive loop stops at its next check
        /// even if CloseDevice fails.
        /// </summary>
        public bool Close()
        {
            this._IsOpen = false;
            return CloseDevice(this._DevType, this._DevInd) == (uint)CAN_COMMAND_SUCCESS;
        }

        public uint DevType { get { return this._DevType; } }

        public uint DevInd { get { return this._DevInd; } }

        public uint CanInd { get { return this._CanInd; } }

        public bool IsOpen { get { return this._IsOpen; } }

        /// <summary>
        /// For example, "Zlg-X$2" gives ["Zlg", "X$2"]. A dictionary key containing '-' would
        /// produce extra parts.
        /// </summary>
        public static string[] SplitPortName(string portName)
        {
            if (portName == null)
            {
                return null;
            }
            return portName.Split(CONNECT_SYMBOL);
        }

        /// <summary>
        /// Probes each entry of Device.VCI_NAME_DICTIONARY by opening and then closing the device.
        /// An exception skips the rest of that entry's indices but not the other entries.
        /// </summary>
        public List<string> GetPortNames()
        {
            List<string> portNames = new List<string> { };
            foreach (var vci_type in Device.VCI_NAME_DICTIONARY)
            {
                try
                {
                    // Only device indices 0 to 4 are probed.
                    for (uint devInd = 0; devInd < 5; devInd++)
                    {
                        if (OpenDevice(vci_type.Value, devInd, 0) == (uint)CAN_COMMAND_SUCCESS)
                        {
                            CommonTools.Log.Debug(GetOperatorName(), "CAN端口名: " + vci_type.Value + " ,devInd: " + devInd);
                            // Builds names like "Zlg-<key>$3": the operator name, '-', the
                            // dictionary key, '$', and the device index.
                            portNames.Add(GetOperatorName() + CONNECT_SYMBOL + vci_type.Key + "$" + devInd);
                            CloseDevice(vci_type.Value, devInd);
                        }
                    }
                }
                catch
                {
                    CommonTools.Log.Debug(GetOperatorName(), "打开异常, index: " + vci_type.Value + " ,name: " + vci_type.Key);
                }
            }
            return portNames;
        }

        /// <summary>
        /// Runs on the task created by Start and polls roughly every millisecond. Any exception is
        /// ignored, and the loop carries on.
        /// </summary>
        private void StartReceiveLooper()
        {
            CommonTools.Log.Debug(TAG, "开启接收循环...._IsOpen: " + _IsOpen);
            while (_IsOpen)
            {
                try
                {
                    uint reNum = 0;
                    reNum = GetReceiveNum(this._DevType, this._DevInd, this._CanInd);
                    if (reNum == 0)
                    {
                        // The finally block still runs here, so an empty poll also sleeps 1 ms.
                        continue;
                    }

                    // Room for at most 50 frames per read, 50 × SizeOf(VCI_CAN_OBJ) bytes. Receive
                    // waits up to 100 ms.
                    uint reLen = 50;
                    IntPtr pt = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(VCI_CAN_OBJ)) * (int)reLen);
                    reNum = Receive(this._DevType, this._DevInd, this._CanInd, pt, reLen, 100);
                    for (int i = 0; i < reNum; i++)
                    {
                        // The frame offset is added to the whole buffer pointer (64-bit safe).
                        VCI_CAN_OBJ obj = (VCI_CAN_OBJ)Marshal.PtrToStructure(IntPtr.Add(pt, i * Marshal.SizeOf(typeof(VCI_CAN_OBJ))), typeof(VCI_CAN_OBJ));
                        // Copies only the first DataLen bytes of the Data array, so a frame with
                        // DataLen 3 yields a 3-byte payload.
                        var data = new byte[obj.DataLen];
                        for (int index = 0; index < data.Length; index++)
                        {
                            data[index] = obj.Data[index];
                        }
                        // If SetCanProtocolHandler was never called, this throws. The catch below
                        // then absorbs the exception.
                        _CanProtocolHandler.HandleData(obj.ID, data);
                    }
                    Marshal.FreeHGlobal(pt);
                }
                catch (Exception){}
                finally
                {
                    // Keeps the poll from spinning at full speed.
                    Thread.Sleep(1); //sleep 1 毫秒
                }
            }
        }
    }
}
