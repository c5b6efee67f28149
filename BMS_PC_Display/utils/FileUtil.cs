/*
 * Wraps two file tasks for WinForms callers: reading one zero-based line of a text file, and
 * letting the user pick a file through a modal open dialog.
 */
using System.IO;
using System.Windows.Forms;

namespace BMS_PC_Display.Utils
{
    public class FileUtil
    {
        /// <summary>
        /// 读取文本文件的第 lineIndex 行; 没有这一行时返回 null。
        /// </summary>
        public static string readTxtContentByLine(string path, int lineIndex)
        {
            // The whole file is read on every call, and a missing file throws instead of returning
            // null.
            string[] lines = File.ReadAllLines(path);
            // A negative index passes this check and throws IndexOutOfRangeException.
            return lineIndex < lines.Length ? lines[lineIndex] : null;
        }

        /// <summary>
        /// 选择文件; 取消时返回空字符串。
        /// </summary>
        public static string selectFile()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : string.Empty;
            }
        }
    }
}
