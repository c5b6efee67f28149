using CommonTools;

namespace MelveRex.Utils
{
    /// <summary>
    /// Search 交互阶段搜索起始地址解析工具类
    /// </summary>
    public static class SearchStartAddressParser
    {
        /// <summary>
        /// Search 交互中后续搜索起始地址寄存器
        /// </summary>
        public const byte MinSearchAddressRegister = 0x45;

        /// <summary>
        /// 读操作功能码
        /// </summary>
        private const byte ReadFunctionCode = 0x64;

        /// <summary>
        /// 最短响应长度：地址(1) + 功能码(1) + 寄存器(1) + 长度低(1) + 长度高(1) + 值(1) = 6
        /// </summary>
        private const int MinResponseLength = 6;

        /// <summary>
        /// 解析 0x45 读响应，提取后续搜索起始地址
        /// </summary>
        /// <param name="data">响应数据</param>
        /// <param name="expectedSourceAddress">期望的加密柜地址</param>
        /// <param name="minAddress">地址范围下限（含）</param>
        /// <param name="maxAddress">地址范围上限（含）</param>
        /// <param name="startAddress">输出：解析出的起始地址</param>
        /// <returns>解析成功返回 true，否则返回 false</returns>
        public static bool TryParseMinSearchAddress(byte[] data, int expectedSourceAddress, int minAddress, int maxAddress, out byte startAddress)
        {
            startAddress = 0;
            // The response must be at least 6 bytes, and the value is read at index 5. Null or
            // short input returns false with startAddress left at 0.
            if (data == null || data.Length < MinResponseLength)
            {
                return false;
            }

            // Byte 0 must be the device we asked. The cast keeps only the low 8 bits of
            // expectedSourceAddress.
            if (data[0] != (byte)expectedSourceAddress)
            {
                return false;
            }

            if (data[1] != ReadFunctionCode)
            {
                return false;
            }

            if (data[2] != MinSearchAddressRegister)
            {
                return false;
            }

            // Bytes 3 and 4 are the length field, and it must equal exactly one value byte.
            if (data[3] != 0x01 || data[4] != 0x00)
            {
                return false;
            }

            byte candidate = data[5];
            // Both bounds are inclusive. For example, with a range of 1..10, a candidate of 10 is
            // accepted and 11 is rejected.
            if (candidate < minAddress || candidate > maxAddress)
            {
                return false;
            }

            startAddress = candidate;
            return true;
        }
    }
}
