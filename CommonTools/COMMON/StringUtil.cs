/*
 * Lenient string-to-number conversions that return 0 whenever parsing fails, plus a backward scan
 * for the last non-digit character.
 */
using System;

namespace CommonTools.COMMON
{
    public class StringUtil
    {
        //字符串转换为double，转换之前需要先判断
        public static double String2Double(string data)
        {
            // A failed or null parse yields 0, the same result as a real "0".
            double result = 0;
            Double.TryParse(data, out result);
            return result;
        }

        //字符串转换为long，转换之前需要先判断
        public static long String2Long(string data)
        {
            long result = 0;
            long.TryParse(data, out result);
            return result;
        }

        //字符串转换为int，转换之前需要先判断
        public static int String2Int(string data)
        {
            int result = 0;
            int.TryParse(data, out result);
            return result;
        }

        //倒序找第一个不是数字的下标
        public static int LastNotNumberIndex(string data)
        {
            // Only ASCII 0-9 count as digits. Example: "AB12" gives 1, while "123", empty and null
            // give -1.
            if (string.IsNullOrEmpty(data))
            {
                return -1;
            }
            var array = data.ToCharArray();
            for (int i = array.Length - 1; i >= 0; i--)
            {
                var charOne = array[i];
                if (charOne < 0x30 || charOne > 0x39)//不是数字
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
