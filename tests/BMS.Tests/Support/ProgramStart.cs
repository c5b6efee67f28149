/*
 * Runs the application's startup setup once per process: it creates the per-user data folder,
 * passes its path to log4net, loads the log4net configuration from the startup folder, and
 * attaches the application's private thread-exception handler.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using log4net;
using log4net.Config;

namespace BMS.Tests
{
    /// <summary>What Program.Main sets up before it runs MainForm: the data folder, log4net, the exception handler.</summary>
    internal static class ProgramStart
    {
        private static bool sDone;
        public static readonly string AppDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NORLABEX BMS Tool");

        public static void Prepare()
        {
            // Later calls return here, so the handler is never attached twice.
            if (sDone) return;
            sDone = true;
            Directory.CreateDirectory(AppDataDir);
            // Set before Configure so the configuration can already use this property.
            GlobalContext.Properties["AppDataDir"] = AppDataDir;
            XmlConfigurator.Configure(new FileInfo(Path.Combine(Application.StartupPath, "log4net.config")));
            // If the type or method is not found, GetType or GetMethod returns null, and the
            // lookup or CreateDelegate throws.
            MethodInfo handler = typeof(BMS_PC_Display.MainForm).Assembly.GetType("BMS_PC_Display.Program")
                .GetMethod("Application_ThreadException", BindingFlags.NonPublic | BindingFlags.Static);
            Application.ThreadException += (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler), handler);
        }
    }
}
