using System;

namespace CalraNo.Utils
{
    public class NumberUtil
    {
        /// <summary>
        /// Returns whether double.Parse accepts the text (same logic as MelveRex's
        /// NumberUtil.IsDoubleNumber; a plugin cannot reference another plugin).
        /// </summary>
        public static bool IsDouble(string data)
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
    }
}
