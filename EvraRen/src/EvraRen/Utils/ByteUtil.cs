/*
 * Static helpers for byte formatting, fixed-width endian encoding, concatenation, content
 * comparison and a CRC-16/X-25 checksum. None of them holds state, so they can be called in any
 * order.
 */
using System.Linq;

namespace EvraRen.Utils
{
    internal class ByteUtil
    {
        /// <summary>
        /// 字节数组转十六进制字符串, 例如 {0x0A, 0xFF} 得到 "0A, FF"
        /// </summary>
        public static string Bytes2HexString(byte[] data)
        {
            return string.Join(", ", data.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// int转2字节小端(低字节在前)
        /// </summary>
        public static byte[] Int2LittleEndian(int value)
        {
            // Only the low 16 bits survive the casts, so higher bits are dropped; for example,
            // 0x12345 gives {0x45, 0x23}.
            return new byte[] { (byte)value, (byte)(value >> 8) };
        }

        /// <summary>
        /// uint转4字节大端(高字节在前)
        /// </summary>
        public static byte[] UInt32ToBigEndian(uint value)
        {
            return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        /// <summary>
        /// 按顺序拼接字节数组
        /// </summary>
        public static byte[] Combine(params byte[][] arrays)
        {
            return arrays.SelectMany(a => a).ToArray();
        }

        /// <summary>
        /// 判断两个字节数组内容是否相同
        /// </summary>
        public static bool Equal(byte[] a, byte[] b)
        {
            // A null array never matches, not even another null, and the lengths must match before
            // any byte is compared.
            if (a == null || b == null || a.Length != b.Length)
            {
                return false;
            }
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// CRC-16/X-25: 多项式0x1021(反转0x8408), 初值0xFFFF, 结果异或0xFFFF; 返回2字节, 低字节在前
        /// </summary>
        public static byte[] CRC_16_X25(byte[] data)
        {
            int crc = 0xFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                // Bit-reflected form: each bit shifted out as 1 folds the reversed polynomial back
                // in.
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0x8408 : crc >> 1;
                }
            }
            crc ^= 0xFFFF;
            // An empty input gives 0xFFFF ^ 0xFFFF = 0, so {0x00, 0x00}.
            return new byte[] { (byte)crc, (byte)(crc >> 8) };
        }
    }
}
