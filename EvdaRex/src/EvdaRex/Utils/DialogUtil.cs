/*
 * Wraps the WinForms open and save file dialogs. Both return the chosen path, or an empty string
 * when the user does not confirm.
 */
using System.Windows.Forms;

namespace EvdaRex.Utils
{
    public class DialogUtil
    {
        public static string GetFilePath(string filter)
        {
            string filePath = string.Empty;

            OpenFileDialog dialog = new OpenFileDialog();
            // The filter uses the WinForms "Description|pattern" format, and a malformed string
            // makes this setter throw.
            dialog.Filter = filter; //设置所要选择的文件的类型

            if ((dialog.ShowDialog() == DialogResult.OK) && (dialog.FileName != null))
            {
                filePath = dialog.FileName;
            }

            return filePath;
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <returns></returns>
        public static string SaveFileDialog(string filter, string defaultName)
        {
            string filePath = string.Empty;

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = filter;
            // FilterIndex is 1-based, so this preselects the first filter entry.
            dialog.FilterIndex = 1; //保存文件类型 文件格式

            // After the dialog closes, the process's current directory is put back to what it was
            // before.
            dialog.RestoreDirectory = true;
            // defaultName is filled in as the suggested file name.
            dialog.FileName = defaultName;
            //判断用户是否正确的选择了文件 
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                filePath = dialog.FileName;
            }

            return filePath;
        }
    }
}
