/*
 * Hashes a file's full contents with MD5 and returns 32 lowercase hex characters with no
 * separators.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace EvraRen.Utils
{
    internal class Md5Util
    {
        /// <summary>
        /// 计算文件MD5值
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <returns>MD5值</returns>
        public static string CalcMd5(string filePath)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(filePath))
                {
                    // BitConverter gives a form like "0A-1B"; removing the dashes and lowercasing
                    // turns that into "0a1b".
                    return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLower();
                }
            }
        }
    }
}
