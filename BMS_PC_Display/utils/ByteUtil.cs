/*
 * Byte helpers: hex formatting, a suffix test, and fixed-length UTF-8 encoding with truncation or
 * zero padding.
 */
using System.Linq;

namespace BMS_PC_Display.Utils
{
    public static class ByteUtil
    {
        public static string Bytes2HexString(this byte[] data)
        {
            // Each byte becomes two uppercase hex digits, joined by ", ": {0x0A, 0xFF} gives "0A,
            // FF", and an empty array gives "".
            return string.Join(", ", data.Select(b => b.ToString("X2")));
        }

        public static bool EndWith(byte[] source, byte[] end)
        {
            if (source == null || end == null)
                return false;

            if (source.Length < end.Length)
                return false;
            // Compares the last end.Length bytes: source {1,2,3} and end {2,3} start at index 1
            // and match, and an empty end always matches.
            int index = source.Length - end.Length;
            for (int i = 0;i< end.Length;i++)
            {
                if (source[index + i] != end[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The result always has desiredLength bytes: "ab" with 4 gives 61 62 00 00, while a longer
        /// string is cut, which can split a multi-byte character.
        /// </summary>
        public static byte[] ConvertStringToByteArray(string inputString, int desiredLength)
        {
            // 如果字符串为空或null，返回目标长度的空数组
            if (string.IsNullOrEmpty(inputString))
                return new byte[desiredLength];

            // 创建目标长度的字节数组
            byte[] resultArray = new byte[desiredLength];

            // 获取UTF-8字符编码的字节数组
            byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(inputString);

            // 计算实际复制长度（不超过目标长度）
            System.Array.Copy(utf8Bytes, resultArray, System.Math.Min(desiredLength, utf8Bytes.Length));

            // 如果目标长度大于字符串长度，剩余部分填充0
            if (desiredLength > utf8Bytes.Length)
            {
                for (int i = utf8Bytes.Length; i < desiredLength; i++)
                {
                    resultArray[i] = 0; // 值类型成员直接赋值
                }
            }

            return resultArray;
        }
    }
}
