using MelveRex.Controllers;
using System.Collections.Generic;

namespace MelveRex.Controllers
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

    /// <summary>
    /// 产品类型 (取值同 Global.PRODUCT_TYPE_*)
    /// </summary>
    static class ProductType
    {
        public const int UserProduct = Global.PRODUCT_TYPE_EXCHANGE_BATTERY;
        public const int StorageProduct = Global.PRODUCT_TYPE_ENERGY_STORAGE;
    }

    /// <summary>
    /// 数据通信方式 (取值同 Global.COMMUNICATION_METHOD_*)
    /// </summary>
    static class CommunicationMethod
    {
        public const int RS485_232 = Global.COMMUNICATION_METHOD_485;
        public const int CAN = Global.COMMUNICATION_METHOD_CAN;
    }

    /// <summary>
    /// 主程序产品类型 (与 IHostForm.GetProductType() 比较)
    /// </summary>
    static class EProductType
    {
        public const int Obdatia = Global.PRODUCT_TYPE_EXCHANGE_BATTERY;
        public const int Brivador = Global.PRODUCT_TYPE_ENERGY_STORAGE;
    }
}
