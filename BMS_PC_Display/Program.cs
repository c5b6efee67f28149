/*
 * Prepares a per-user application data folder and gives its path to log4net as a property before
 * loading log4net.config. It then routes unhandled exceptions from the UI thread and from the
 * AppDomain to LogHelper and runs MainForm. Both exception handlers only write a log line.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using System.IO;
using BMS_PC_Display.Utils;
using CommonTools;

namespace BMS_PC_Display
{
    internal static class Program
    {
        /// <summary>
        ///  应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // CreateDirectory does nothing if the folder already exists.
            var appDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NORLABEX BMS Tool");
            Directory.CreateDirectory(appDataDir);
            // The property is set before XmlConfigurator.Configure so it is available when the
            // configuration is applied.
            GlobalContext.Properties["AppDataDir"] = appDataDir;
            // The config path is relative, so it resolves against the current working directory.
            XmlConfigurator.Configure(new FileInfo("log4net.config"));
            //捕获异常处理
            Application.ThreadException += Application_ThreadException;
            // CatchException sends UI-thread exceptions to ThreadException instead of ending the
            // app; this must be set before any form is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            // This handler only logs; for exceptions on non-UI threads the runtime still
            // terminates the process.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
        /// <summary>
        /// 处理Windows窗体应用程序中未处理的异常，这些异常发生在UI主线程上。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Records the local time as yyyy-MM-dd HH:mm:ss together with the message and stack
            // trace.
            WritePersistenceLog("UI主线程异常 " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " Message：" + e.Exception.Message + " StackTrace：" + e.Exception.StackTrace);
        }
        /// <summary>
        /// 处理Windows窗体应用程序中未处理的异常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            WritePersistenceLog("未捕获的异常 " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + e.ExceptionObject.ToString());
        }

        /// <summary>
        /// 记录异常捕获并写入文件中
        /// </summary>
        /// <param name="log"></param>
        public static void WritePersistenceLog(string log)
        {
            LogHelper.Error(log);
        }
    }
}
