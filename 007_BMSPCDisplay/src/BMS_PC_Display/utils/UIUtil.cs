using System.Windows.Forms;

namespace BMS_PC_Display.Utils
{
    public class UIUtil
    {
        /// <summary>
        /// 主窗口在屏幕中间打开。
        /// </summary>
        public static void initMainForm(Form form)
        {
            form.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
