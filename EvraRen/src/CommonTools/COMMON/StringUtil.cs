/*
 * Static helpers that turn strings into numbers without throwing, returning 0 on failure, and find
 * the last character in a string that is not an ASCII digit.
 */
namespace CommonTools.COMMON
{
    public class StringUtil
    {
        #region

        /// <summary>
        /// 字符串(单精度浮点数型)转化成双精度浮点数
        /// </summary>
        /// <param name="data">要转换的字符串</param>
        /// <returns>双精度浮点数型结果</returns>
        public static double String2Double(string data)
        {
            double result = 0.0;
            // A failed parse of null, empty, non-numeric or out-of-range text sets result to 0, so
            // a bad input and a real "0" give the same answer.
            double.TryParse(data, out result);
            return result;
        }

        /// <summary>
        /// 数值型字符串转换为整形
        /// </summary>
        /// <param name="data">要转换的字符串</param>
        /// <returns>整型转换结果</returns>
        public static long String2Long(string data)
        {
            long result = 0;
            // Text with a decimal point, such as "1.5", fails here and yields 0, as does any value
            // beyond the long range.
            long.TryParse(data, out result);
            return result;
        }

        /// <summary>
        /// 数值型类型字符串转换成整型
        /// </summary>
        /// <param name="data">要转换的字符串</param>
        /// <returns>int类型的转换结果</returns>
        public static int String2Int(string data)
        {
            int result = 0;
            int.TryParse(data, out result);
            return result;
        }

        /// <summary>
        /// 返回字符串中最后一个不是数字的索引
        /// </summary>
        /// <param name="data">要匹配的字符串</param>
        /// <returns>返回的索引或-1</returns>
        public static int LastNotNumberIndex(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return -1;
            }
            char[] dataEach = data.ToCharArray();
            for (int i = dataEach.Length - 1;i >= 0;i--)
            {
                // Scans from the end, counting only '0' to '9' as digits; "ab12" returns 1, and an
                // all-digit "123" returns -1.
                if (dataEach[i] < '0' || dataEach[i] > '9')
                {
                    return i;
                }
            }

            return -1;
        }
        #endregion
    }
}
