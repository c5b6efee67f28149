/*
 * Converts strings to numbers, returning 0 instead of throwing, and finds the last non-digit
 * character in a string.
 */
using System;

namespace Tools.tools
{
    public class StringUtil
    {

        /**
       * 将String转换成double类型值, 如果失败返回0d
       * @param data 
       */
        public static double String2Double(string data)
        {
            double result = 0d;
            // TryParse sets result to 0 on failure, so null, empty or malformed text all yield 0d.
            // Parsing follows the current culture's number format.
            Double.TryParse(data, out result);
            return result;
        }

        /**
        * 将String转换成long类型值, 如果失败返回0L
        * @param data 
        */
        public static long String2Long(string data)
        {
            long result = 0L;
            // Values outside the long range also fail to parse and yield 0L.
            long.TryParse(data, out result);
            return result;
        }

        /**
        * 将String转换成int类型值, 如果失败返回0
        * @param data 
        */
        public static int String2Int(string data)
        {
            int result = 0;
            // Text outside the int range, such as 3000000000, fails to parse and yields 0.
            int.TryParse(data, out result);
            return result;
        }

        /**
        * 查找字符串,从尾部开始找,找到最后一个不是数字的下标值
        * @return 如果传入的串是空的,返回-1;如果数字后面有其他的非数字字符,则返回那个非数字字符的下标值, 如果全部是数字,返回-1
        * @param data 
        */
        public static int LastNotNumberIndex(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return -1;
            }
            char[] _CharArray = data.ToCharArray();
            for (int i = _CharArray.Length - 1; i >= 0; i--)
            {
                // Only the ASCII characters 0 to 9 count as digits. Example: for ab12 the scan
                // from the end skips 2 and 1 and returns 1, the index of b.
                if (_CharArray[i] < '0' || _CharArray[i] > '9')
                {
                    return i;
                }
            }
            return -1;
        }

    }
}
