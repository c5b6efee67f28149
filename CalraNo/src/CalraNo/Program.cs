using System;
using System.Windows.Forms;
using CalraNo; // 确保能访问 CalraNoForm.cs

namespace CalraNo
{
    /// <summary>
    /// 应用程序的主入口点。
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs the main thread in a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // 在运行之前，通常设置以启用 Windows XP 视觉样式
            Application.EnableVisualStyles();
            // This must run before any window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);

            // 创建并运行主窗体
            Application.Run(new CalraNoForm());
        }
    }
}
