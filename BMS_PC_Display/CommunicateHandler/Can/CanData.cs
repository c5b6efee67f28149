/*
 * Holds the CAN device type codes and two static lookup tables that CanCommunicate.OpenDevice uses
 * to turn a port name into an adapter operator and a device type. The static constructor fills
 * both tables on first access to Device: VCI_NAME_DICTIONARY gets one entry, and OperatorDict gets
 * one instance of each of the two ACanType implementations, keyed by operator name.
 * CHGDESIPANDPORT is a marshalable struct with fixed-length byte arrays.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BMS_PC_Display.CommunicateHandler.Can.CanType;

namespace BMS_PC_Display.CommunicateHandler.Can
{
    public struct Device
    {
        public const uint VCI_PCI5121 = 1;
        public const uint VCI_PCI9810 = 2;
        public const uint VCI_USBCAN1 = 3;
        public const uint VCI_USBCAN2 = 4;
        public const uint VCI_PCI9820 = 5;
        public const uint VCI_CAN232 = 6;
        public const uint VCI_PCI5110 = 7;
        public const uint VCI_CANLITE = 8;
        public const uint VCI_ISA9620 = 9;
        public const uint VCI_ISA5420 = 10;
        public const uint VCI_PC104CAN = 11;
        public const uint VCI_CANETUDP = 12;
        /// <summary>
        /// VCI_CANETUDP and VCI_CANETE share the code 12, so the code alone cannot tell them apart.
        /// </summary>
        public const uint VCI_CANETE = 12;
        public const uint VCI_DNP9810 = 13;
        public const uint VCI_PCI9840 = 14;
        public const uint VCI_PC104CAN2 = 15;
        public const uint VCI_PCI9820I = 16;
        public const uint VCI_CANETTCP = 17;
        public const uint VCI_PEC9920 = 18;
        public const uint VCI_PCI5010U = 19;
        public const uint VCI_USBCAN_E_U = 20;
        public const uint VCI_USBCAN_2E_U = 21;
        public const uint VCI_PCI5020U = 22;
        public const uint VCI_EG20T_CAN = 23;
        public const uint VCI_PCIE9221 = 24;
        public const uint VCI_CANDTU200 = 32;

        public static Dictionary<string, uint> VCI_NAME_DICTIONARY;
        /// <summary>
        /// The operator instances are shared: every open with a given operator name goes through
        /// the same object.
        /// </summary>
        public static Dictionary<string, ACanType> OperatorDict;

        static Device()
        {
            VCI_NAME_DICTIONARY = new Dictionary<string, uint>();
            OperatorDict = new Dictionary<string, ACanType>();
            VCI_NAME_DICTIONARY.Add("VCI_USBCAN1", VCI_USBCAN1);
            ACanType zlgCan = new ZlgCan();
            ACanType cxCan = new CxTechCan();
            // Dictionary.Add throws on a duplicate key, so the two operators must report different
            // names or type initialisation fails.
            OperatorDict.Add(zlgCan.GetOperatorName(), zlgCan);
            OperatorDict.Add(cxCan.GetOperatorName(), cxCan);
        }
    }


    public struct CHGDESIPANDPORT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] szpwd;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] szdesip;
        public int desport;
        /// <summary>
        /// Init allocates the arrays at their SizeConst lengths of 10 and 20; a default struct
        /// leaves them null.
        /// </summary>
        public void Init()
        {
            szpwd = new byte[10];
            szdesip = new byte[20];
        }
    }
}
