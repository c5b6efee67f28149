//DllImport命名空间
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;


namespace CommonTools.COMMON
{
    /// <summary>
    /// Wraps the Windows kernel32 private-profile functions. Instance methods without a file
    /// argument use the file named by Path; the overloads that take a file name read that file
    /// instead.
    /// </summary>
    public class IniFile
    {

        /// <summary>
        /// Public and writable, so changing it after construction redirects all later reads and
        /// writes.
        /// </summary>
        public string Path;

        //声明INI文件的写操作函数 WritePrivateProfileString()
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section,
          string key, string val, string filePath);

        //声明INI文件的读操作函数 GetPrivateProfileString()

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section,
                  string key, string defVal, StringBuilder retVal,
             int size, string filePath);

        /// <summary>
        /// ANSI byte-array overload used by the list readers. With a null section or key, the API
        /// fills the buffer with several names, each ended by a zero byte, which a StringBuilder
        /// would cut at the first zero.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        static extern int GetPrivateProfileString(string section, string key, string defVal, byte[] retVal,
            int size, string filePath);

        //类的构造函数，传递INI文件名
        public IniFile(string path)
        {
            Path = path;
        }

        /// <summary>
        /// 读取INI文件指定
        /// </summary>
        /// <returns>List<string></returns>
        public List<string> ReadSections()
        {
            return ReadSections(Path);
        }

        /// <summary>
        /// 读取INI文件指定
        /// </summary>
        /// <param name="iniFileName">INI文件名</param>
        /// <returns>List<string></returns>
        public List<string> ReadSections(string iniFileName)
        {
            List<string> result = new List<string>();
            byte[] buf = new byte[65536];
            // A null section asks for all section names. len is the count of bytes written,
            // excluding the final terminator.
            int len = GetPrivateProfileString(null, null, null, buf, buf.Length, iniFileName);
            int j = 0;
            // Splits at each zero byte and decodes with the system default ANSI code page. For the
            // bytes "A\0B\0" it adds "A" (j=0, i=1), then "B" (j=2, i=3).
            for (int i = 0; i < len; i++)
                if (buf[i] == 0)
                {
                    result.Add(Encoding.Default.GetString(buf, j, i - j));
                    j = i + 1;
                }
            return result;
        }

        /// <summary>
        /// 读取INI文件中Section下指定的节点(node)
        /// </summary>
        /// <param name="sectionName">INI文件中的段落</param>
        /// <returns>List<string></returns>
        public List<string> ReadKeys(string sectionName)
        {
            return ReadKeys(sectionName, Path);
        }
    /// <summary>
    /// 读取INI文件中Section下指定的节点(node)
    /// </summary>
        public List<string> ReadKeys(string sectionName, string iniFileName)
        {
            List<string> result = new List<string>();
            byte[] buf = new byte[65536];
            // A null key lists every key name in sectionName, split the same way as in
            // ReadSections.
            int len = GetPrivateProfileString(sectionName, null, null, buf, buf.Length, iniFileName);
            int j = 0;
            for (int i = 0; i < len; i++)
                if (buf[i] == 0)
                {
                    result.Add(Encoding.Default.GetString(buf, j, i - j));
                    j = i + 1;
                }
            return result;
        }



        //写INI文件
        public void IniWriteValue(string section, string key, string iValue)
        {
            // Creates or replaces key in section of the file at Path. The API's return value is
            // ignored.
            WritePrivateProfileString(section, key, iValue, Path);
        }

        //读取INI文件指定
        public string IniReadValue(string section, string key)
        {
            StringBuilder temp = new StringBuilder(255);
            // Reads at most 254 characters plus a terminator. A missing key or section yields the
            // empty default.
            int i = GetPrivateProfileString(section, key, "", temp, 255, Path);
            return temp.ToString();

        }
        public byte[] IniReadValues(string section, string key)
        {
            // Returns the whole 255-byte buffer, not only the bytes read: the value is followed by
            // zero bytes, and the count i is not passed back.
            byte[] temp = new byte[255];
            int i = GetPrivateProfileString(section, key, "", temp, 255, Path);
            return temp;

        }

        //检查INI文件是否存在
        public bool ExistINIFile()
        {
            return System.IO.File.Exists(Path);

        }

    }
}
