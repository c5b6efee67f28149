/*
 * Connects a handler to a serial port's incoming data. On Mono, a background polling thread calls
 * the same handler.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace CommonTools.COMMON
{
    /// <summary>
    /// 订阅串口的 DataReceived (重复订阅时只保留一次)。Mono 从不触发 DataReceived,
    /// 所以在 Mono 上另起一个线程, 串口打开期间有数据就调用同一个处理函数。
    /// </summary>
    public static class SerialPortReceivePump
    {
        public static void Attach(SerialPort port, SerialDataReceivedEventHandler handler)
        {
            // Removing an absent handler does nothing, so removing first leaves exactly one
            // subscription after repeated calls.
            port.DataReceived -= handler;
            port.DataReceived += handler;
            // Mono is detected by whether the Mono.Runtime type exists.
            if (Type.GetType("Mono.Runtime") == null) return;
            new Thread(() =>
            {
                try
                {
                    while (port.IsOpen)
                    {
                        // The handler gets null event arguments, so it must not read them. Polling
                        // runs every 10 ms until the port closes, and each Attach call on Mono
                        // starts its own thread.
                        if (port.BytesToRead > 0) handler(port, null);
                        Thread.Sleep(10);
                    }
                }
                catch (Exception)
                {
                    // 串口在读取时被关闭, 线程结束
                }
            }) { IsBackground = true }.Start();
        }
    }
}
