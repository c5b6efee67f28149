/*
 * Supplies fixed option lists for a serial link through ICommunicate: baudrates as boxed ints and
 * collection intervals. Port names are not offered.
 */
using System;


using MelveRex.Communicate;
namespace MelveRex.Bean
{
    class _485_232Info : ICommunicate
    {
        public static readonly object[] SERIALPORT_BAUDRATES = { 1200, 2400, 4800, 9600, 19200, 38400, 115200 };
        private static readonly object[] INTERVAL_TIMES = { 4, 5, 8, 10, 15, 20, 30, 40, 50, 60 }; //数据采集时间间隔，以及波特率可更改

        public object[] GetBaudrate()
        {
            return SERIALPORT_BAUDRATES;
        }

        public object GetBaudrateDefault()
        {
            // Index 3 of the list, 9600. Reordering the array changes the default.
            return SERIALPORT_BAUDRATES[3];
        }

        public object[] GetIntervalTime()
        {
            return INTERVAL_TIMES;
        }

        public object[] GetPortName()
        {
            throw new NotSupportedException();
        }
    }
}
