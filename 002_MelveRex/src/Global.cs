using MelveRex.Controllers;
using System.Collections.Generic;

namespace MelveRex
{
    class Global
    {
        /// <summary>
        /// 产品类型
        /// </summary>
        public const int PRODUCT_TYPE_EXCHANGE_BATTERY = 0;     // 换电
        public const int PRODUCT_TYPE_ENERGY_STORAGE = 1;       // 储能
        
        /// <summary>
        /// 数据通信方式
        /// </summary>
        public const int COMMUNICATION_METHOD_485 = 0;     // 485
        public const int COMMUNICATION_METHOD_CAN = 1;     // CAN

        /// <summary>
        /// 储能设备地址
        /// </summary>
        public const int ENERGY_STORAGE_ADDRESS_MIN = 1;     // 地址1
        /// <summary>
        /// Valid addresses run 1..72 inclusive, and byte entries in EnergyStorageAddressList can
        /// hold them.
        /// </summary>
        public const int ENERGY_STORAGE_ADDRESS_MAX = 72;    // 地址72

        /// <summary>
        /// 当前产品类型
        /// </summary>
        public static int ProductType;

        /// <summary>
        /// 当前通信方式
        /// </summary>
        public static int CommunicationMethod = COMMUNICATION_METHOD_485;

        /// <summary>
        /// 存储储能设备地址列表
        /// </summary>
        public static List<byte> EnergyStorageAddressList;

        public static PluginController PluginController = null;
    }
}
