/*
 * Keeps a static cache of SerialPort objects keyed by port name. builder fills it with the given
 * baud rate and fixed none parity, 8 data bits, one stop bit and ASCII encoding. Each instance
 * also holds a port name and baud rate of its own, and a static field stores the last port set by
 * callers.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;

namespace BMS_PC_Display
{
    public class SerialPortConfig
    {
        /// <summary>
        /// This is public and writable, unlike the private defaults below.
        /// </summary>
        public static int DEFAULT_BAUD_RATE = 115200;
        private static Parity DEFAULT_PARITY = Parity.None;
        private static int DEFAULT_DATABIT = 8;
        private static StopBits DEFAULT_STOP_BITS = StopBits.One;
        private string mPortName;
        /// <summary>
        /// The instance default is separate from DEFAULT_BAUD_RATE; changing one does not change
        /// the other.
        /// </summary>
        private int mBaudRate = 115200;
        private static SerialPort mLastSerialPort;

        /// <summary>
        /// 可以一直往串口列表中添加,集合中的元素只能由builder方法添加,另外集合中可以用来缓存上次打开的串口
        /// </summary>
        private static Dictionary<string, SerialPort> mSerialPortList = new Dictionary<string, SerialPort>();

        public SerialPortConfig()
        {
        }
        /// <summary>
        /// A name that is already cached keeps its first SerialPort and baud rate, and the new
        /// baudRate is ignored. Ports are created but not opened, and the returned dictionary is
        /// the live cache.
        /// </summary>
        public static Dictionary<string, SerialPort> builder(string portName, int baudRate)
        {
            if (!mSerialPortList.Keys.Contains(portName))
            {
                SerialPort mSerialPort = new SerialPort(portName);
                mSerialPort.BaudRate = baudRate;
                mSerialPort.Parity = DEFAULT_PARITY;
                mSerialPort.DataBits = DEFAULT_DATABIT;
                mSerialPort.StopBits = DEFAULT_STOP_BITS;
                mSerialPort.Encoding = Encoding.ASCII;
                mSerialPortList.Add(portName, mSerialPort);
            }
            return mSerialPortList;
        }

        public static Dictionary<string, SerialPort> getCacheSerialPorts()
        {
            return mSerialPortList;
        }

        public static bool isContainSerialPort(string portName)
        {
            // The query name is trimmed before lookup.
            return mSerialPortList.ContainsKey(portName.Trim());
        }

        /// <summary>
        /// Open ports are closed before the cache is emptied; mLastSerialPort is not cleared.
        /// </summary>
        public static void clearCacheSerialPort()
        {
            foreach (var sp in mSerialPortList.Values)
            {
                if (sp != null && sp.IsOpen)
                {
                    sp.Close();
                }
            }
            mSerialPortList.Clear();
        }

        public void setPortName(string portName)
        {
            mPortName = portName;
        }

        public String getPortName()
        {
            return mPortName;
        }

        public void setBaudRate(int baudRate)
        {
            mBaudRate = baudRate;
        }

        public int getBaudRate()
        {
            return mBaudRate;
        }

        public static SerialPort getLastSerialPort()
        {
            return mLastSerialPort;
        }

        public static void setLastSerialPort(SerialPort serialPort)
        {
            mLastSerialPort = serialPort;
        }
    }
}
