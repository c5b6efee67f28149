/*
 * Converts strings to numbers leniently, returning 0 instead of throwing when the text cannot be
 * parsed. It also finds the position of the last non-digit character in a string.
 */
namespace CommonTools.COMMON
{
    public class StringUtil
    {
        /// <summary>
        /// 字符串转换成 double
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static double String2Double(string data)
        {
            double value = 0;
            // TryParse sets value to 0 on failure, so null, empty or malformed text yields 0.
            // Parsing follows the current culture's number format.
            double.TryParse(data, out value);
            return value;
        }

        /// <summary>
        /// 字符串转换成 long
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static long String2Long(string data)
        {
            long value = 0;
            long.TryParse(data, out value);
            return value;
        }

        /// <summary>
        /// 字符串转换成 int
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static int String2Int(string data)
        {
            // Text that overflows int also fails to parse and gives 0; for example, "3000000000"
            // returns 0.
            int value = 0;
            int.TryParse(data, out value);
            return value;
        }

        /// <summary>
        /// 字符串中不为数字的字符中最后一次出现的位置
        /// </summary>
        /// <param name="data"></param>
        /// <returns>小于 0，那就是字符串为空或者没有找到不为数字的字符串</returns>
        public static int LastNotNumberIndex(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return -1;
            }

            char[] charArray = data.ToCharArray();
            // The scan runs backwards and returns the first index whose character falls outside
            // '0'..'9'. For example, "AB12" gives 1 and "123" gives -1. Signs and dots count as
            // non-digits.
            for (int i = charArray.Length - 1; i >= 0; i -= 1)
            {
                if (charArray[i] < '0' || charArray[i] > '9')
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
