/*
 * Reads comma-separated language files and applies their text to WinForms controls. Column 0 holds
 * the key, and GetCsvLangIndex picks the text column: 1 for cn and 2 for en. Plain keys go into
 * the flat table built by ReadLanguageFile, while keys of the form group=name go into the nested
 * table built by ReadComplexLanguageFile. TraverseControls sets each control's Text from a table,
 * using the control's Tag as the key and recursing through child controls. Lines starting with #
 * and blank lines are skipped, and fields are split at every comma with no quoting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace CommonTools.Utils
{
     class CsvUtil
    {
        public static void TraverseControls(Dictionary<string, string> translation, Control control, bool changeParent = true)
        {
            //changeParent：针对某些控件的父控件不是Form或者Panel时传入false，例如tabControl的tab页
            if (control.Parent == null && changeParent)
            {
                object key = control.Tag;
                if (key != null)
                {
                    string keystr = key.ToString();
                    // Controls whose Tag is not in the table keep their current text.
                    if (translation.ContainsKey(keystr))
                        control.Text = translation[keystr];
                }
            }

            foreach (Control ctrl in control.Controls)
            {
                object key = ctrl.Tag;
                if (key != null)
                {
                    string keystr = key.ToString();
                    if (translation.ContainsKey(keystr))
                        ctrl.Text = translation[keystr];
                }

                // Recursion passes the default changeParent, but nested controls have parents, so
                // the root check never applies to them.
                if (ctrl.Controls.Count > 0)
                    TraverseControls(translation, ctrl);
            }
        }

        public static Dictionary<string, Dictionary<string, string>> ReadComplexLanguageFile(string filePath, string lang)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }

            Dictionary<string, Dictionary<string, string>> dictionary = new Dictionary<string, Dictionary<string, string>>();

            try
            {
                using (StreamReader reader = new StreamReader(filePath, Encoding.UTF8))
                {
                    var langIndex = GetCsvLangIndex(lang);

                    while (!reader.EndOfStream)
                    {
                        string line = reader.ReadLine();
                        if (!line.StartsWith("#") && !string.IsNullOrWhiteSpace(line))
                        {
                            string[] parts = line.Split(',');
                            // Example: the line "Mode=Auto,a,b" read with en stores
                            // dictionary["Mode"]["Auto"] = "b"; requiring at least three fields
                            // ensures column 2 exists.
                            if (parts.Length >= 3 && parts[0].Contains("="))
                            {
                                // Only the first two '=' segments are used; any text after a
                                // second '=' is dropped.
                                var keyPart = parts[0].Split('=');

								if (!dictionary.ContainsKey(keyPart[0]))
								{
									dictionary[keyPart[0]] = new Dictionary<string, string>();
								}
								// A later line with the same group and name overwrites the earlier
								// value.
								dictionary[keyPart[0]][keyPart[1]] = parts[langIndex];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error discards everything read so far and returns null.
                Console.WriteLine("读取2文件时发生错误：" + ex.Message);
                return null;
            }
            return dictionary;
        }


        public static Dictionary<string, string> ReadLanguageFile(string filePath, string lang)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }

            Dictionary<string, string> dictionary = new Dictionary<string, string>();

            try
            {
                using (StreamReader reader = new StreamReader(filePath, Encoding.UTF8))
                {
					int langIndex = GetCsvLangIndex(lang);

					while (!reader.EndOfStream)
                    {
                        string line = reader.ReadLine();
                        if (!line.StartsWith("#") && !string.IsNullOrWhiteSpace(line))//跳过
						{                            //注释和空白行
                            string[] parts = line.Split(',');
                            // Keys containing '=' belong to the grouped format and are skipped
                            // here.
                            if (!parts[0].Contains("="))
                            {
                                // The field count is not checked: a line with too few columns
                                // throws, and the catch below returns null for the whole file. For
                                // duplicate keys the last value wins.
                                dictionary[parts[0]] = parts[langIndex];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("读取文件时发生错误：" + ex.Message);
                return null;
            }
            return dictionary;
        }

        static int GetCsvLangIndex(string lang)
        {
            switch (lang)
            {
                case "cn": return 1;
                case "en": return 2;
                // Unknown language codes fall back to column 1.
                default: return 1;
            }
        }
    }
}
