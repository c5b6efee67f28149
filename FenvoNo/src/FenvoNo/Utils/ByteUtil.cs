/*
 * Converts between byte arrays and numbers and compares byte arrays, using static methods that
 * keep no state. long24Bytes and byte2Long are a little-endian pair. FindSignedValue and
 * FindUnSignedValue use BitConverter, so they follow the machine's byte order. The comparison
 * helpers report a null argument as a mismatch.
 */
using System;
using System.Linq;

namespace FenvoNo.Utils
{
    public class ByteUtil
    {
        /// <summary>
        /// 字节数组转十六进制字符串
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string Bytes2HexString(byte[] data)
        {
            // Each byte becomes two uppercase hex digits, joined by comma and space, so {0x0A,
            // 0xFF} gives "0A, FF"; an empty array gives an empty string and null makes Select
            // throw.
            return string.Join(", ", data.Select(b => b.ToString("X2")));
        }
        /// <summary>
        /// 判断指定的原数组开头的字节是否与目标数组相同
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public static bool IsStartWith(byte[] source, byte[] target)
        {
            if (source == null || target == null)
            {
                return false;
            }
            // An empty target passes this check and the loop, so any non-null source starts with
            // it.
            if (source.Length < target.Length)
            {
                return false;
            }
            for (int i = 0; i < target.Length; i++)
            {
                if (source[i] != target[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断指定的原数组结尾数据是否与目标数组相同
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public static bool IsEndWith(byte[] source, byte[] target)
        {
            if (source == null || target == null)
            {
                return false;
            }
            if (source.Length < target.Length)
            {
                return false;
            }
            //指定截取结尾字符的起始下标
            int startIndex = source.Length - target.Length;
            // With source length 5 and target length 2, startIndex is 3 and source[3..4] is
            // compared with target[0..1].
            for (int i = 0; i < target.Length; i++)
            {
                if (source[startIndex + i] != target[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 输出4字节的byte数组（低位在前）
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] long24Bytes(long data)
        {
            byte[] arr = new byte[4];
            for (int i = 0; i < arr.Length; i++)
            {
                // Byte i takes bits 8i to 8i+7, so 0x12345678 gives {78, 56, 34, 12}; any bits
                // above the low 32 are dropped.
                arr[i] = (byte)((data >> (i * 8)) & 0xff);
            }
            return arr;
        }
        /// <summary>
        /// 将byte[] 转成long类型（低位在前）
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static long byte2Long(byte[] data)
        {
            long result = 0;
            // Walking from the last byte down makes data[0] the lowest byte, so {78, 56, 34, 12}
            // gives 0x12345678; an empty array gives 0, and past eight bytes the earliest-shifted
            // bytes fall off the top.
            for (int i = data.Length - 1; i >= 0; i--)
            {
                result <<= 8;
                result |= (data[i]) & 0xff;
            }
            return result;
        }
        /// <summary>
        /// 有符号解析 --8/16/32/64 转为 signedByte/signedShort/signedInt/signedLong
        /// </summary>
        /// <param name="length"></param>
        /// <param name="temps"></param>
        /// <returns></returns>
        public static long FindSignedValue(int length, byte[] temps)
        {

            // Only lengths 1, 2, 4 and 8 are decoded, from the start of temps in machine byte
            // order; any other length returns 0, which looks the same as a decoded zero, and an
            // array shorter than length throws.
            switch (length)
            {
                case 1:
                    return (sbyte)temps[0];
                case 2:
                    return BitConverter.ToInt16(temps, 0);
                case 4:
                    return BitConverter.ToInt32(temps, 0);
                case 8:
                    return BitConverter.ToInt64(temps, 0);
                default:
                    return 0;
            }
        }

        public static ulong FindUnSignedValue(int length, byte[] temps)
        {
            // Decodes the same way as FindSignedValue, but a null or too-short array is logged and
            // turned into 0 instead of throwing.
            try {
                switch (length)
                {
                    case 1:
                        return (byte)temps[0];
                    case 2:
                        return BitConverter.ToUInt16(temps, 0);
                    case 4:
                        return BitConverter.ToUInt32(temps, 0);
                    case 8:
                        return BitConverter.ToUInt64(temps, 0);
                    default:
                        return 0;
                }
            }catch (Exception ex)
            {
                CommonTools.Log.Debug("err", " err: " + ex.ToString());
            }
            return 0;
        }

        public static bool Equal(byte[] a, byte[] b)
        {
            // Two nulls also compare as not equal.
            if(a == null || b == null)
            {
                return false;
            }
            if(a.Length != b.Length)
            {
                return false;
            }
            for(int i =0;i < a.Length;i++)
            {
                if(a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
