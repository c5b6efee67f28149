/*
 * Parsing helpers that test or convert strings by calling int.Parse or double.Parse and catching
 * any exception, so null, empty, malformed or overflowing input gives false or the default instead
 * of throwing.
 */
using System;

namespace MelveRex.Utils
{
    public static class NumberUtil
    {
        public static bool IsIntNumber(string data)
        {
            try
            {
                int.Parse(data);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        public static bool IsDoubleNumber(string data)
        {
            try
            {
                double.Parse(data);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Extension method: "42" gives 42, while "4.2" gives defaultResult.
        /// </summary>
        public static int ParseSafe(this string data, int defaultResult = 0)
        {
            try
            {
                return int.Parse(data);
            }
            catch (Exception ex)
            {
                return defaultResult;
            }
        }

    }
}
