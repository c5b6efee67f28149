using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace BMS.Tests
{
    /// <summary>Runs the window message loop, as the program's would, while a test waits.</summary>
    internal static class MessageLoop
    {
        /// <summary>Pumps until done() holds or the time is up; returns done().</summary>
        public static bool PumpUntil(Func<bool> done, int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Application.DoEvents();
            return done();
        }
    }
}
