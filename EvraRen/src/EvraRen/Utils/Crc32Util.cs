/*
 * Computes a file's CRC-32 one bit at a time with no lookup table, after loading the whole file
 * into memory. A missing file throws from File.ReadAllBytes.
 */
using System.IO;

namespace EvraRen.Utils
{
    internal class Crc32Util
    {
        /// <summary>
        /// 计算整个文件的CRC32(IEEE: 多项式0x04C11DB7(反转0xEDB88320), 初值及结果异或0xFFFFFFFF)
        /// </summary>
        public static uint GetFileCRC32(string filePath)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in File.ReadAllBytes(filePath))
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return ~crc;
        }
    }
}
