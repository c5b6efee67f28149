/*
 * Static helpers that convert minute and second counts held as strings, and check whether a name
 * is 1 to 8 ASCII letters or digits. Both conversions log the error and return 0 when parsing
 * fails.
 */
using System;
using Tools.tools;

namespace EvdaRex.Utils
{
    class CommonUtil
    {
        private const string TAG = "EvdaRex-CommonUtil";

        /// <summary>
        /// 工具方法： 秒转分钟
        /// </summary>
        /// <param name="second"></param>
        /// <returns></returns>
        public static int SecondConvertMinute(string second)
        {
            try
            {
                int minute = int.Parse(second);

                // Integer division truncates toward zero, so "119" gives 1 and "-90" gives -1.
                return minute / 60;
            }
            catch (Exception ex)
            {
                // A failed parse (null, non-numeric or outside the int range) returns 0. Callers
                // cannot tell this apart from a real input under 60.
                CommonTools.Log.Debug(TAG, "SecondConvertMinute 转换出错, ex: " + ex.ToString());
            }

            return 0;
        }

        /// <summary>
        /// 工具方法： 分钟转秒
        /// </summary>
        /// <param name="minute"></param>
        /// <returns></returns>
        public static int MinuteConvertSecond(string minute)
        {
            try
            {
                int second = int.Parse(minute);

                // For example, "5" gives 300.
                return second * 60;
            }
            catch (Exception ex)
            {
                CommonTools.Log.Debug(TAG, "MinuteConvertSecond 转换出错, ex: " + ex.ToString());
            }

            return 0;
        }


        /// <summary>
        /// 判断 名称(data)是否有效
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool IsValidName(string data)
        {
            // The anchors force the whole string to match, so "abc_1" and any 9-character name
            // fail. An empty string fails the {1,8} count, and a null input makes IsMatch throw.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^[a-zA-Z0-9]{1,8}$");
            return regex.IsMatch(data);
        }

    }
}
