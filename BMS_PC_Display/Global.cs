/*
 * Process-wide static settings shared across the program: the communication and product-type
 * selectors, device addresses, the polling flag and serial-port state.
 */
using System.Collections.Generic;

namespace BMS_PC_Display
{
    public class Global
    {
        public static byte LOCAL_ENERGY_STORAGE_DEVICE_ADDRESS = 0xFA;//本机储能设备地址
        public const int COMMUNICATE_485 = 0;
        public const int COMMUNICATE_CAN = 1;

        public const int PRODUCT_TYPE_EXCHANGE_POWER = 0;
        public const int PRODUCT_TYPE_STORAGE_ENERGY = 1;
        public static int CommunicateMethd = COMMUNICATE_485;//当前通信方式
        /// <summary>
        /// -1 equals neither product-type constant, so no product type matches until one is
        /// assigned.
        /// </summary>
        public static int ProductType = -1;//储能设备类型等
        public static List<int> EnergyStorageDeviceAddressList = null;
        public static byte EnergyStorageDeviceAddress = 0;
        public static bool isPolling = false;//是否进度轮巡查询
        public static string hardware = "";
        public static bool isSerialPortOpen = false;
    }
}
