/*
 * Builds a save-as dialog whose default title and filter target an Excel .xls file.
 */
using System.Windows.Forms;

namespace FenvoNo.Utils
{
    public static class Dialog
    {
        /// <summary>
        /// 对话框 “另存为”
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="title"></param>
        /// <param name="filter"></param>
        public static SaveFileDialog CreateSaveFileDialog(string fileName, string title = "导出Excel文件到", string filter = "Excel files(*.xls)|*.xls")
        {
            // The dialog is only configured here, not shown; the caller must call ShowDialog and
            // dispose of it.
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Title = title,
                FileName = fileName,
                Filter = filter
            };
            return saveFileDialog;
        }

    }
}
