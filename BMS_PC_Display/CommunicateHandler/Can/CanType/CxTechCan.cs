/*
 * Binds the abstract CAN operations to the native controlcan_cx.dll through P/Invoke, so a CX
 * adapter can be driven through the same ACanType interface as other adapters. Each override is a
 * stateless pass-through: the device type, device index and channel index arrive as arguments on
 * every call, and this class keeps no handle of its own. Interpreting the returned status, and
 * deciding what to do when it signals failure, is left to the caller.
 */
using System.Runtime.InteropServices;

namespace BMS_PC_Display.CommunicateHandler.Can.CanType
{
    /// <summary>
    /// ACanType driver that sends every call to controlcan_cx.dll; each call returns the DLL's uint
    /// status unchanged.
    /// </summary>
    public class CxTechCan : ACanType
    {
        private const string TAG = "CxTechCan";

        /// <summary>
        /// With no path given, Windows finds controlcan_cx.dll through its normal DLL search, so
        /// the file must sit beside the executable or on the search path, or the first call throws
        /// DllNotFoundException.
        /// </summary>
        [DllImport("controlcan_cx.dll")]
        public static extern uint VCI_OpenDevice(uint DeviceType, uint DeviceInd, uint Reserved);

        [DllImport("controlcan_cx.dll")]
        public static extern uint VCI_CloseDevice(uint DeviceType, uint DeviceInd);

        /// <summary>
        /// The config struct is passed by reference, so its field order and sizes must match the
        /// native structure exactly, or the DLL reads the timing and mask fields from the wrong
        /// offsets.
        /// </summary>
        [DllImport("controlcan_cx.dll")]
        public static extern uint VCI_InitCAN(uint DeviceType, uint DeviceInd, uint CANInd, ref VCI_INIT_CONFIG pInitConfig);

        [DllImport("controlcan_cx.dll")]
        public static extern uint VCI_ReadBoardInfo(uint DeviceType, uint DeviceInd, ref VCI_BOARD_INFO pInfo);

        [DllImport("controlcan_cx.dll")]
        public static extern uint VCI_GetReceiveNum(uint DeviceType, uint DeviceInd, uint CANInd);

        /// <summary>
        /// 清空缓存
        /// </summary>
        [DllImport("controlcan_cx.dll")]
        public static extern uint VCI_ClearBuffer(uint DeviceType, uint DeviceInd, uint CANInd);

        [DllImport("controlcan_cx.dll")]
        public static extern uint VCI_StartCAN(uint DeviceType, uint DeviceInd, uint CANInd);

        [DllImport("controlcan_cx.dll")]
        public static extern uint VCI_ResetCAN(uint DeviceType, uint DeviceInd, uint CANInd);

        [DllImport("controlcan_cx.dll")]
        public static extern uint VCI_Transmit(uint DeviceType, uint DeviceInd, uint CANInd, ref VCI_CAN_OBJ pSend, uint Len);

        /// <summary>
        /// pReceive must point to unmanaged memory large enough for Len VCI_CAN_OBJ records; the
        /// return value is the number of frames actually read.
        /// </summary>
        [DllImport("controlcan_cx.dll", CharSet = CharSet.Ansi)]
        public static extern uint VCI_Receive(uint DeviceType, uint DeviceInd, uint CANInd, System.IntPtr pReceive, uint Len, int WaitTime);

        /// <summary>
        /// Takes no channel index, so closing acts on the whole device and not on a single channel.
        /// </summary>
        public override uint CloseDevice(uint DeviceType, uint DeviceInd)
        {
            return VCI_CloseDevice(DeviceType, DeviceInd);
        }

        public override uint GetReceiveNum(uint DeviceType, uint DeviceInd, uint CANInd)
        {
            return VCI_GetReceiveNum(DeviceType, DeviceInd, CANInd);
        }

        public override uint InitCAN(uint DeviceType, uint DeviceInd, uint CANInd, ref VCI_INIT_CONFIG pInitConfig)
        {
            return VCI_InitCAN(DeviceType, DeviceInd, CANInd, ref pInitConfig);
        }

        public override uint OpenDevice(uint DeviceType, uint DeviceInd, uint Reserved)
        {
            return VCI_OpenDevice(DeviceType, DeviceInd, Reserved);
        }

        /// <summary>
        /// The IntPtr is handed through untouched, so the caller allocates the receive buffer,
        /// sizes it for Len frames and frees it afterwards.
        /// </summary>
        public override uint Receive(uint DeviceType, uint DeviceInd, uint CANInd, System.IntPtr pReceive, uint Len, int WaitTime)
        {
            return VCI_Receive(DeviceType, DeviceInd, CANInd, pReceive, Len, WaitTime);
        }

        public override uint StartCAN(uint DeviceType, uint DeviceInd, uint CANInd)
        {
            return VCI_StartCAN(DeviceType, DeviceInd, CANInd);
        }

        public override uint Transmit(uint DeviceType, uint DeviceInd, uint CANInd, ref VCI_CAN_OBJ pSend, uint Len)
        {
            return VCI_Transmit(DeviceType, DeviceInd, CANInd, ref pSend, Len);
        }

        public override uint ClearBuffer(uint DeviceType, uint DeviceInd, uint CANInd)
        {
            return VCI_ClearBuffer(DeviceType, DeviceInd, CANInd);
        }

        /// <summary>
        /// This value is the key that links the CX driver to the operator name parsed from a
        /// selected port name.
        /// </summary>
        public override string GetOperatorName()
        {
            // Registers this driver under "CX" in Device.OperatorDict and is the first part of its
            // port names.
            return "CX";
        }
    }
}
