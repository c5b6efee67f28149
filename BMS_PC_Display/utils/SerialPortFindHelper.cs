/*
 * Lists the serial ports that can be opened now. It tries to open each port and closes it again at
 * once, and leaves out any port whose Open throws.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace BMS_PC_Display.Utils
{
    public class SerialPortFindHelper
    {
        /// <summary>
        /// 系统中现在能打开的串口 (已被其他程序占用的不列出)。
        /// </summary>
        public static string[] getUnUsedSerialPortOnly()
        {
            List<string> result = new List<string>();
            foreach (string name in SerialPort.GetPortNames())
            {
                try
                {
                    using (SerialPort port = new SerialPort(name))
                    {
                        // Dispose at the end of the using block closes the port before its name is
                        // added.
                        port.Open();
                    }
                    result.Add(name);
                }
                catch (Exception)
                {
                }
            }
            return result.ToArray();
        }
    }
}
