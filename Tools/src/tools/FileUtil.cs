/*
 * Wraps the Windows Forms open and save dialogs, each filtered to one file suffix, and makes sure
 * a file and its folder exist on disk. Both dialogs return an empty string when the user cancels.
 */
using System.IO;
using System.Windows.Forms;

namespace Tools.tools
{
    public class FileUtil
    {
        /**
        * 打开文件选择对话框,获取文件名字; 用来选择需要解析的文件
        * @param suffix 后缀定义
        * @return 返回字符串
        */
        public static string OpenFileChooser(string suffix)
        {
            string LogFileName = string.Empty;
            OpenFileDialog mOpenFileDialog = new OpenFileDialog();
            // Example: the suffix txt gives the filter Files (*.txt)|*.txt, so only that extension
            // is listed.
            mOpenFileDialog.Filter = "Files (*." + suffix + ")|*." + suffix;
            if (mOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                LogFileName = mOpenFileDialog.FileName;
            }
            return LogFileName;
        }

        /**
        * 保存文件用的对话框
        * @param suffix. 文件的后缀
        */
        public static string SaveFileDialog(string suffix)
        {
            string LogFileName = "";
            SaveFileDialog sveDialog = new SaveFileDialog();
            sveDialog.Filter = "配置信息 (*." + suffix + ") | *." + suffix;
            sveDialog.FilterIndex = 1;
            // RestoreDirectory makes the dialog put the process's current directory back after it
            // closes.
            sveDialog.RestoreDirectory = true;
            if (sveDialog.ShowDialog() ==DialogResult.OK)
            {
                LogFileName = sveDialog.FileName.ToString();
                string path = LogFileName.Substring(LogFileName.LastIndexOf("\\") + 1);

            }


            return LogFileName;
        }

        public static void CreateFileIfNotExist(string fileName)
        {
            // The folder is everything before the last backslash. A name with no backslash makes
            // LastIndexOf return -1, and Substring then throws.
            int n = fileName.LastIndexOf("\\");
            string path = fileName.Substring(0, n);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            if (!File.Exists(fileName))
            {
                // Create returns an open stream, which is disposed at once so the new empty file
                // is not left open.
                File.Create(fileName).Dispose();
            }
        }
    }
}
