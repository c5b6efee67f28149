/*
 * Computes two 4-byte check values over a slice of a buffer: a byte-sum checksum packed
 * little-endian through ByteUtil.long24Bytes, and a bitwise CRC-32. The methods treat len
 * differently: checkSum takes it literally, while Crc32 reads 0 as "to the end" and returns null
 * for a bad range.
 */
using System;
using System.Text;

namespace FenvoNo.Utils
{
    public class CommonUtil
    {
        /// <summary>
        /// 计算校验和
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="start"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static byte[] checkSum(byte[] buffer, int start = 0, int len = 0)
        {

            // With the default len of 0 nothing is summed and the result is four zero bytes; bytes
            // 01 02 sum to 3 and give {03, 00, 00, 00}.
            long sum = 0;
            for (int i = start; i < (start + len); i++)
            {
                sum = (sum + (buffer[i] & 0xff)) % 0xffffffffL;
            }

            return ByteUtil.long24Bytes(sum);
        }

        public static byte[] Crc32(byte[] buffer, int start = 0, int len = 0)
        {
            if (buffer == null || buffer.Length == 0)
            {
                return null;
            }
            if (start < 0)
            {
                return null;
            }
            if (len == 0)
            {
                len = buffer.Length - start;
            }
            int end = start + len;
            if (end > buffer.Length)
            {
                return null;
            }
            // Shifts each byte in most significant bit first with polynomial 0x04C11DB7, starting
            // from all ones with no final inversion; the returned bytes follow BitConverter's
            // machine byte order.
            uint remainder = 0xffffffff;
            for (int i = start; i < end; i++)
            {
                remainder ^= (uint)buffer[i] << 24;
                for (int j = 0; j < 8; j++)
                {
                    if ((remainder & 0x80000000) > 0)
                    {
                        remainder = (remainder << 1) ^ 0x04c11db7;
                    }
                    else
                    {
                        remainder <<= 1;
                    }
                }
            }
            return BitConverter.GetBytes(remainder);
        }
    }
}
