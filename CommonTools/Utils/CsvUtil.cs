/*
 * Loads UI translations from a comma-separated file and applies them to WinForms controls. In each
 * data row the key is in the first column, and GetCsvLangIndex picks the value column from the
 * language code "cn" or "en". ReadLanguageFile keeps plain keys and skips keys that contain '='.
 * ReadComplexLanguageFile takes only those keys and splits "group=key" into a two-level
 * dictionary. TraverseControls walks a control tree and replaces the Text of each control whose
 * Tag text is a key.
 */
using System;
using System.Collections.Generic;
using System.IO; // 用于文件操作
using System.Text;
using System.Windows.Forms;
namespace CommonTools.Utils
{
    public class CsvUtil
    {

        /// <summary>
        /// 添加语言资源标识
        /// 改造所有需要多语言的控件的Tag属性，先设置一个标识符作为key
        /// </summary>
        public static void TraverseControls(Dictionary<string, string> translation, Control control, bool changeParent = true)
        {
            // The root's own Tag is used only when it has no parent, such as a top-level form, and
            // changeParent is true. Recursive calls pass true, but those controls always have a
            // parent, so only their children are translated.
            if (control.Parent == null && changeParent)
            {
                object objTag = control.Tag;
                if (objTag != null)
                {
                    string keyValue = objTag.ToString();
                    // 检查当前控件的文本是否需要翻译
                    if (translation.ContainsKey(keyValue))
                    {
                        // 如果需要翻译，则更新文本
                        control.Text = translation[keyValue];
                    }
                }
            }

            // 遍历当前控件的子控件
            foreach (Control childControl in control.Controls)
            {
                // Tag is turned into text with ToString, so any tag object works if its text
                // matches a key. Controls with a null or unmatched tag keep their Text.
                object objTag = childControl.Tag;
                if (objTag != null)
                {
                    string keyValue = objTag.ToString();
                    // 检查当前控件的文本是否需要翻译
                    if (translation.ContainsKey(keyValue))
                    {
                        // 如果需要翻译，则更新文本
                        childControl.Text = translation[keyValue];
                    }
                }
                // 如果子控件还有子控件，则递归调用TraverseControls函数
                if (childControl.Controls.Count > 0)
                {
                    TraverseControls(translation, childControl, true);
                }
            }
        }

        #region 从CSV读取语言

        public static Dictionary<string, Dictionary<string, string>> ReadComplexLanguageFile(string filePath, string lang)
        {
            // 确保文件存在
            if (!File.Exists(filePath))
            {
                // Returns null, not an empty dictionary, for a missing file and also for a read
                // error.
                return null;
            }
            Dictionary<string, Dictionary<string, string>> translation = new Dictionary<string, Dictionary<string, string>>();
            try
            {
                // Decodes as UTF-8; a byte order mark is also recognized.
                using (StreamReader sr = new StreamReader(filePath, Encoding.UTF8))
                {
                    int index = GetCsvLangIndex(lang);
                    // 读取CSV文件的每一行
                    while (!sr.EndOfStream)
                    {
                        string line = sr.ReadLine();
                        // Rows starting with '#' are comments; blank lines are skipped after this
                        // check.
                        if (line.StartsWith("#"))
                        {
                            continue;
                        }
                        if (string.IsNullOrWhiteSpace(line))
                        {
                            continue;
                        }
                        // 分割每一行的值
                        string[] values = line.Split(',');
                        // Both language columns must be present, so values[index] exists for index
                        // 1 or 2. Every comma splits, so a translation that contains a comma is
                        // cut at the first one.
                        if (values.Length < 3)
                        {
                            continue;
                        }
                        if (!values[0].Contains("="))
                        {
                            continue;
                        }

                        // For "Menu=Open,Open file,..." the keys are "Menu" and "Open", which
                        // stores translation["Menu"]["Open"]. Text after a second '=' is ignored,
                        // and a repeated pair keeps the last row's value.
                        string[] keys = values[0].Split('=');
                        if (!translation.ContainsKey(keys[0]))
                        {
                            translation[keys[0]] = new Dictionary<string, string>();
                        }
                        translation[keys[0]][keys[1]] = values[index];
                    }
                }
            }
            catch (Exception ex)
            {
                // 处理读取文件时可能发生的异常
                Console.WriteLine("读取2文件时发生错误：" + ex.Message);
                return null;
            }

            return translation;
        }


        /// <summary>
        /// 从CSV文件中读取翻译文本
        /// </summary>
        /// <param name="filePath">CSV文件的路径</param>
        /// <returns>包含翻译文本的字典，键是控件的ID，值是翻译后的文本</returns>
        public static Dictionary<string, string> ReadLanguageFile(string filePath, string lang)
        {
            // 确保文件存在
            if (!File.Exists(filePath))
            {
                return null;
            }
            Dictionary<string, string> translation = new Dictionary<string, string>();
            try
            {
                using (StreamReader sr = new StreamReader(filePath, Encoding.UTF8))
                {
                    int index = GetCsvLangIndex(lang);
                    // 读取CSV文件的每一行
                    while (!sr.EndOfStream)
                    {
                        string line = sr.ReadLine();
                        if (line.StartsWith("#"))
                        {
                            continue;
                        }
                        if (string.IsNullOrWhiteSpace(line))
                        {
                            continue;
                        }
                        // 分割每一行的值
                        string[] values = line.Split(',');
                        // Rows whose key contains '=' belong to the grouped format and are left
                        // out here.
                        if (values[0].Contains("="))
                        {
                            continue;
                        }
                        // Rows without the chosen column are skipped. A repeated key keeps the
                        // last row's value.
                        if (values.Length <= index)
                        {
                            continue;
                        }

                        translation[values[0]] = values[index];
                    }
                }
            }
            catch (Exception ex)
            {
                // 处理读取文件时可能发生的异常
                Console.WriteLine("读取文件时发生错误：" + ex.Message);
                return null;
            }

            return translation;
        }

        /// <summary>
        /// Only "en" selects column 2; any other code, null included, selects column 1.
        /// </summary>
        private static int GetCsvLangIndex(string lang)
        {
            switch (lang)
            {
                case "cn":
                    return 1;
                case "en":
                    return 2;
                default:
                    return 1;
            }
        }

        #endregion
    }
}
