/*
 * Converts text to numbers without throwing, and finds the last character in a string that is not
 * an ASCII digit.
 */
using System;

namespace CommonTools.COMMON
{
    public class StringUtil
    {
        public static double String2Double(string data)
        {
            double rel = 0.0;

            // Any unparsable input, null included, yields 0, because TryParse sets rel to 0 when
            // it fails.
            double.TryParse(data, out rel);
            return rel;
        }

        public static long String2Long(string data)
        {
            long rel = 0;

            Int64.TryParse(data, out rel);
            return rel;
        }

        public static int String2Int(string data)
        {
            int rel = 0;

            Int32.TryParse(data, out rel);
            return rel;
        }

        /// <summary>
        /// 返回最后一位非数字的索引
        /// </summary>
        public static int LastNotNumberIndex(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return -1;
            }

            char[] datasplit = data.ToCharArray();
            // Scans from the end, so "ab12" returns 1 and "123" returns -1.
            for (int i = datasplit.Length - 1; i >= 0; i--)
            {
                // Only ASCII 0-9 count as digits.
                if (datasplit[i] < '0' || datasplit[i] > '9')
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
