/*
 * Binds every abstract operation of ACanType to the same-named VCI_ export of the native
 * controlcan_zlg.dll. Each override passes its arguments through unchanged and returns the raw
 * native result. ACanType then reads 1 as success. GetOperatorName supplies "Zlg", which prefixes
 * the port names this adapter reports.
 */
using System.Runtime.InteropServices;

namespace BMS_PC_Display.CommunicateHandler.Can.CanType
{
    public class ZlgCan : ACanType
    {
        /// <summary>
        /// These extern methods are public and static, so callers can also reach the native library
        /// directly, without an instance.
        /// </summary>
        [DllImport("controlcan_zlg.dll")]
        public static extern uint VCI_OpenDevice(uint DeviceType, uint DeviceInd, uint Reserved);

        [DllImport("controlcan_zlg.dll")]
        public static extern uint VCI_CloseDevice(uint DeviceType, uint DeviceInd);

        [DllImport("controlcan_zlg.dll")]
        public static extern uint VCI_InitCAN(uint DeviceType, uint DeviceInd, uint CANInd, ref VCI_INIT_CONFIG pInitConfig);

        /// <summary>
        /// No override here calls this or VCI_ResetCAN. They can only be invoked statically.
        /// </summary>
        [DllImport("controlcan_zlg.dll")]
        public static extern uint VCI_ReadBoardInfo(uint DeviceType, uint DeviceInd, ref VCI_BOARD_INFO pInfo);

        [DllImport("controlcan_zlg.dll")]
        public static extern uint VCI_GetReceiveNum(uint DeviceType, uint DeviceInd, uint CANInd);

        [DllImport("controlcan_zlg.dll")]
        public static extern uint VCI_ClearBuffer(uint DeviceType, uint DeviceInd, uint CANInd);

        [DllImport("controlcan_zlg.dll")]
        public static extern uint VCI_StartCAN(uint DeviceType, uint DeviceInd, uint CANInd);

        [DllImport("controlcan_zlg.dll")]
        public static extern uint VCI_ResetCAN(uint DeviceType, uint DeviceInd, uint CANInd);

        [DllImport("controlcan_zlg.dll")]
        public static extern uint VCI_Transmit(uint DeviceType, uint DeviceInd, uint CANInd, ref VCI_CAN_OBJ pSend, uint Len);

        /// <summary>
        /// pReceive is passed as a raw pointer. The caller allocates and frees the buffer that the
        /// native call fills.
        /// </summary>
        [DllImport("controlcan_zlg.dll", CharSet = CharSet.Ansi)]
        public static extern uint VCI_Receive(uint DeviceType, uint DeviceInd, uint CANInd, System.IntPtr pReceive, uint Len, int WaitTime);

        /// <summary>
        /// Reserved is forwarded as given. ACanType.Open and GetPortNames always pass 0.
        /// </summary>
        public override uint OpenDevice(uint DeviceType, uint DeviceInd, uint Reserved)
        {
            return VCI_OpenDevice(DeviceType, DeviceInd, Reserved);
        }

        public override uint CloseDevice(uint DeviceType, uint DeviceInd)
        {
            return VCI_CloseDevice(DeviceType, DeviceInd);
        }

        public override uint InitCAN(uint DeviceType, uint DeviceInd, uint CANInd, ref VCI_INIT_CONFIG pInitConfig)
        {
            return VCI_InitCAN(DeviceType, DeviceInd, CANInd, ref pInitConfig);
        }

        public override uint GetReceiveNum(uint DeviceType, uint DeviceInd, uint CANInd)
        {
            return VCI_GetReceiveNum(DeviceType, DeviceInd, CANInd);
        }

        public override uint StartCAN(uint DeviceType, uint DeviceInd, uint CANInd)
        {
            return VCI_StartCAN(DeviceType, DeviceInd, CANInd);
        }

        public override uint Transmit(uint DeviceType, uint DeviceInd, uint CANInd, ref VCI_CAN_OBJ pSend, uint Len)
        {
            return VCI_Transmit(DeviceType, DeviceInd, CANInd, ref pSend, Len);
        }

        /// <summary>
        /// The native return value is forwarded unchanged. The base receive loop uses it as the
        /// count of frames to read from pReceive.
        /// </summary>
        public override uint Receive(uint DeviceType, uint DeviceInd, uint CANInd, System.IntPtr pReceive, uint Len,
                                     int WaitTime)
        {
            return VCI_Receive(DeviceType, DeviceInd, CANInd, pReceive, Len, WaitTime);
        }

        public override uint ClearBuffer(uint DeviceType, uint DeviceInd, uint CANInd)
        {
            return VCI_ClearBuffer(DeviceType, DeviceInd, CANInd);
        }

        /// <summary>
        /// The base class puts this at the start of port names and uses it as the log tag in
        /// GetPortNames.
        /// </summary>
        public override string GetOperatorName()
        {
            return "Zlg";
        }
    }
}
