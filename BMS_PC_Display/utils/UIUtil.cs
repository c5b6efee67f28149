/*
 * Sizes a form to the primary screen's working area, then maximizes it.
 */
using System.Windows.Forms;

namespace BMS_PC_Display.Utils
{
    public class UIUtil
    {
        /// <summary>
        /// 主窗口最大化打开 (插件界面比默认窗口大)。
        /// </summary>
        public static void initMainForm(Form form)
        {
            // Bounds are set first, so the form's normal size matches the working area.
            form.Bounds = Screen.PrimaryScreen.WorkingArea;
            form.WindowState = FormWindowState.Maximized;
        }
    }
}
