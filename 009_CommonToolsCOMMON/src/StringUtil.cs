/*
 * Converts strings to numbers, yielding 0 instead of throwing when parsing fails, and finds where
 * a string's trailing run of ASCII digits begins.
 */
namespace CommonTools.COMMON
{
    public class StringUtil
    {
        /// <summary>
        /// string转Double
        /// </summary>
        /// <param name="data">原始数据</param>
        /// <returns>转换后的结果</returns>
        public static double String2Double(string data)
        {
            double value = 0;
            // TryParse leaves value at 0 on failure, so null, empty or malformed input returns 0,
            // indistinguishable from a real "0".
            double.TryParse(data, out value);
            return value;
        }
        /// <summary>
        /// string转Long
        /// </summary>
        /// <param name="data">原始数据</param>
        /// <returns>转换后的结果</returns>
        public static long String2Long(string data)
        {
            long value = 0;
            long.TryParse(data, out value);
            return value;
        }
        /// <summary>
        /// string转int
        /// </summary>
        /// <param name="data">原始数据</param>
        /// <returns>转换后的结果</returns>
        public static int String2Int(string data)
        {
            int value = 0;
            int.TryParse(data, out value);
            return value;
        }

        /// <summary>
        /// Scans backwards for the last non-digit, e.g. "ab12" gives 1; all-digit input like "123"
        /// gives -1, same as null or empty.
        /// </summary>
        public static int LastNotNumberIndex(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return -1;
            }
            char[] chars = data.ToCharArray();
            for (int i = chars.Length - 1; i >= 0; i--)
            {
                // Only '0' to '9' count as digits, so signs, dots and other Unicode digits end the
                // run.
                if (chars[i] < '0' || chars[i] > '9')
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
