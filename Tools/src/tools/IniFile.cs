/*
 * Reads and writes INI files through the Windows kernel32 profile-string functions, using the path
 * given to the constructor. Single values are read into fixed 255-character buffers. Section and
 * key names are listed by asking the API for all names at once and splitting its zero-separated
 * result.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Tools.tools

{
    /////////////////////////////////////////////////////////////////////  
    //INI操作类  
    ///////////////////////////////////////////////////////////////////// 
    public class IniFile
    {
        public string Path;//INI文件名  

        //声明读写INI文件的API函数  
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// The StringBuilder overload serves single values. The byte[] overload below is used when
        /// a call returns several zero-separated names, or when a raw buffer is wanted.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string defVal, StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string defVal, byte[] retVal, int size, string filePath);


        //类的构造函数，传递INI文件名  
        public IniFile(string path)
        {
            Path = path;
        }

        // 写INI文件  
        public void IniWriteValue(string section, string key, string iValue)
        {
            WritePrivateProfileString(section, key, iValue, Path);
        }

        //读取INI文件指定  
        public string IniReadValue(string section, string key)
        {
            //每次从ini中读取多少字节  
            StringBuilder temp = new StringBuilder(255);

            //section=配置节点名称，key=键名，temp=上面，path=路径  
            GetPrivateProfileString(section, key, "", temp, 255, Path);
            // A missing key reads as the empty default. A value longer than the buffer comes back
            // cut short to fit the 255-character size.
            return temp.ToString();
        }


        //读取INI文件指定  
        public byte[] IniReadValues(string section, string key)
        {
            //每次从ini中读取多少字节  
            byte[] temp = new byte[255];

            //section=配置节点名称，key=键名，temp=上面，path=路径  
            GetPrivateProfileString(section, key, "", temp, 255, Path);


            // The whole 255-byte buffer is returned, including the zero bytes after the value, so
            // callers have to find where the value ends.
            return temp;
        }

        //验证文件是否存在  
        /// <summary>  
        /// 判断文件是否存在  
        /// </summary>  
        /// <returns>布尔值</returns>  
        public bool ExistINIFile()
        {
            return File.Exists(Path);
        }

        /**
 * 读取Ini文件中所有节点 读取文件Sections
 */
        public List<string> ReadSections()
        {
            return ReadSections(Path);
        }

        /**
         * 读取Ini文件中所有节点 读取文件Sections
         * @param iniFileName. ini文件地址
         */
        public List<string> ReadSections(string iniFileName)
        {
            List<string> result = new List<string>();
            byte[] buf = new byte[65536];
            // With null section and key, the API copies every section name, each ended by a zero
            // byte, and returns the number of characters copied.
            int len = GetPrivateProfileString(null, null, null, buf, buf.Length, iniFileName);
            int j = 0;
            for (int i = 0; i < len; i++)
            {
                // Example: a buffer holding A, 0, B, C, 0 with len 5 yields A and BC. Each zero
                // byte closes the name that starts after the previous one.
                if (buf[i] == 0)
                {
                    // Names are decoded with the system default ANSI code page, which matches the
                    // ANSI form of the API that DllImport binds to by default.
                    result.Add(Encoding.Default.GetString(buf, j, i - j));
                    j = i + 1;
                }
            }
            return result;
        }


        /**
     * 读取节点所有KEY
     * @param sectionName. 节点名字
     */
        public List<string> ReadKeys(string sectionName)
        {
            return ReadKeys(sectionName, Path);
        }

        /**
     * 读取节点所有KEY
     * @param sectionName. 节点名字
     */
        public List<string> ReadKeys(string sectionName, string iniFileName)
        {
            List<string> result = new List<string>();
            byte[] buf = new byte[65536];
            // With a section name and a null key, the API lists that section's key names in the
            // same zero-separated form, and they are split the same way.
            int len = GetPrivateProfileString(sectionName, null, null, buf, buf.Length, iniFileName);
            int j = 0;
            for (int i = 0; i < len; i++)
            {
                if (buf[i] == 0)
                {
                    result.Add(Encoding.Default.GetString(buf, j, i - j));
                    j = i + 1;
                }
            }
            return result;
        }
    }
}
