/*
 * Turns a raw reading into display text for one data item. Without a label table the reading is
 * printed as is with the unit; with one, the reading is an index into that table.
 */
using System;


namespace MelveRex.Bean
{
    public class GpsInfo
    {
        private String dataKey;
        private String displayName;
        private String[] param;
        private String unit;

        public GpsInfo(String dataKey, String displayName, String[] param, String unit)
        {
            this.dataKey = dataKey;
            this.displayName = displayName;
            this.param = param;
            this.unit = unit;
        }

        public String getDataKey()
        {
            return this.dataKey;
        }

        public String getDisplayName()
        {
            return this.displayName;
        }

        /// <summary>
        /// With param {"Off","On"} and unit "V", "1" gives "On V". "2", "-1" or "abc" give the
        /// prefixed error text, because failed conversions and negative indexes are caught.
        /// </summary>
        public String getParam(String p)
        {
            if (param == null)
            {
                return p + " " + unit;
            }

            try
            {
                int index = Convert.ToInt32(p);

                if (param != null && index < param.Length)
                {
                    return param[index] + " " + unit;
                }
            }
            catch (Exception)
            {
            }

            return "异常数值: " + p;
        }
    }
}
