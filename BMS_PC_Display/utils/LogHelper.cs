/*
 * Static entry points that pass info and error messages to one log4net logger named
 * "BMS_PC_Display", created once when the class is first used.
 */
using log4net;

namespace BMS_PC_Display.Utils
{
    /// <summary>
    /// 写入 log4net 日志 (配置见 log4net.config)。
    /// </summary>
    public class LogHelper
    {
        private static readonly ILog sLog = LogManager.GetLogger("BMS_PC_Display");

        public static void Info(string msg)
        {
            sLog.Info(msg);
        }

        public static void Error(string msg)
        {
            sLog.Error(msg);
        }
    }
}
