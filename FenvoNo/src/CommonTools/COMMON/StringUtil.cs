/*
 * Converts strings to numbers, returning 0 when parsing fails, and finds the position of the last
 * character that is not an ASCII digit.
 */
using System;

namespace CommonTools.COMMON
{
    public class StringUtil
    {
        public static double String2Double(string data)
        {
            double result = 0;

            // On failure TryParse sets result to 0, so null, empty, malformed or out-of-range
            // input yields 0 instead of throwing.
            double.TryParse(data, out result);

            return result;
        }

        public static long String2Long(string data)
        {
            long result = 0;

            long.TryParse(data, out result);

            return result;
        }


        public static int String2Int(string data)
        {
            int result = 0;

            int.TryParse(data, out result);

            return result;
        }

        public static int LastNotNumberIndex(String data)
        {
            if (String.IsNullOrEmpty(data))
            {
                return -1;
            }
            else
            {
                char[] cs = data.ToCharArray();
                // Scans backwards, so "ab12" gives 1, while "123" falls through to -1.
                for (int i = cs.Length - 1; i >= 0; i--)
                {
                    // Only the ASCII digits '0' to '9' count as numbers.
                    if (cs[i] < '0' || cs[i] > '9')
                    {
                        return i;
                    }
                }
                return -1;
            }
        }
    }
}
