/*
 * Supplies fixed option lists for a CAN link through ICommunicate and maps a baudrate label to a
 * pair of timing bytes. SearchBaudrate switches on the same strings held in CAN_BAUDRATE, so a
 * label picked from GetBaudrate can be passed straight to it.
 */
using System;


using MelveRex.Communicate;
namespace MelveRex.Bean
{
    class CanInfo : ICommunicate
    {
        /// <summary>
        /// GetBaudrateDefault picks by position, so inserting or removing entries before index 5
        /// changes the default. The array is a string[] handed out as object[], so storing a
        /// non-string in it throws ArrayTypeMismatchException.
        /// </summary>
        private static readonly string[] CAN_BAUDRATE = { "5Kbps", "10Kbps", "20Kbps", "40Kbps", "50Kbps", "80Kbps", "100Kbps", "125Kbps", "200Kbps", "250Kbps", "400Kbps", "500Kbps", "666Kbps", "800Kbps", "1000Kbps" };
        /// <summary>
        /// Like the baudrate list, this one static array is returned to every caller, so a write
        /// into it is seen by all of them.
        /// </summary>
        private static readonly object[] INTERVAL_TIMES = { 2, 3, 4, 5, 8, 10, 15, 20, 30, 40, 50, 60 }; //数据采集时间间隔，以及波特率可更改

        public object[] GetBaudrate()
        {
		    return CAN_BAUDRATE;
        }

        public object GetBaudrateDefault()
        {
            // Index 5, currently "80Kbps".
            return CAN_BAUDRATE[5];
        }

        public object[] GetIntervalTime()
        {
            return INTERVAL_TIMES;
        }

        public object[] GetPortName()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Matching is exact and case-sensitive. Any other string, null included, matches no case
        /// and returns both bytes as zero. Example: "125Kbps" gives Time0 = 3, Time1 = 28.
        /// </summary>
        public static TimeSetting SearchBaudrate(string baudrate)
        {
            TimeSetting time = new TimeSetting();

            switch (baudrate)
            {
                case "5Kbps":
                    time.Time0 = 191;
                    time.Time1 = 255;
                    break;

                case "10Kbps":
                    time.Time0 = 49;
                    time.Time1 = 28;
                    break;

                case "20Kbps":
                    time.Time0 = 24;
                    time.Time1 = 28;
                    break;

                case "40Kbps":
                    time.Time0 = 135;
                    time.Time1 = 255;
                    break;

                case "50Kbps":
                    time.Time0 = 9;
                    time.Time1 = 28;
                    break;

                case "80Kbps":
                    time.Time0 = 131;
                    time.Time1 = 255;
                    break;

                case "100Kbps":
                    time.Time0 = 4;
                    time.Time1 = 28;
                    break;

                case "125Kbps":
                    time.Time0 = 3;
                    time.Time1 = 28;
                    break;

                case "200Kbps":
                    time.Time0 = 129;
                    time.Time1 = 250;
                    break;

                case "250Kbps":
                    time.Time0 = 1;
                    time.Time1 = 28;
                    break;

                case "400Kbps":
                    time.Time0 = 128;
                    time.Time1 = 250;
                    break;

                case "500Kbps":
                    time.Time0 = 0;
                    time.Time1 = 28;
                    break;

                case "666Kbps":
                    time.Time0 = 128;
                    time.Time1 = 182;
                    break;

                case "800Kbps":
                    time.Time0 = 0;
                    time.Time1 = 22;
                    break;

                case "1000Kbps":
                    time.Time0 = 0;
                    time.Time1 = 20;
                    break;
            }

            return time;
        }

        /// <summary>
        /// A struct, so each result is an independent copy.
        /// </summary>
        public struct TimeSetting
        {
            public byte Time0;
            public byte Time1;
        }
    }
}
