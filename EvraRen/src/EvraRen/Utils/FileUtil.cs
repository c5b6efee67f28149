/*
 * Static helpers for zipping files, appending bytes, and building or checking a 12-byte file tail.
 * The tail is a fixed 4-byte head, four bytes derived from the file's CRC32, and a fixed 4-byte
 * end. Most helpers change file attributes so FileStream can open files with write access; some
 * restore the original attributes and others leave the file set to Normal.
 */
using CommonTools;
using System;
using System.IO;
using System.IO.Compression;

namespace EvraRen.Utils
{
    internal class FileUtil
    {
        /// <summary>
        /// 创建压缩包
        /// </summary>
        /// <param name="outputZipFolder">输出压缩包文件夹</param>
        /// <param name="filePaths">需要打包的所有文件路径</param>
        public static string CreateZipArchive(string outputZipFolder, params string[] filePaths)
        {
            // The zip name comes from the first path. An empty filePaths array throws on the index
            // below and returns null without deleting anything.
            string outZipFilePath = null;
            bool archiveCreated = false;
            try
            {
                //检查压缩包文件夹是否为空, 为空则创建
                if (!Directory.Exists(outputZipFolder))
                {
                    Directory.CreateDirectory(outputZipFolder);
                }

                //拼接压缩包文件路径
                outZipFilePath = Path.Combine(outputZipFolder, Path.GetFileNameWithoutExtension(filePaths[0]) + "_Archive" +  ".zip");

                //C#打开一个压缩文件
                using (ZipArchive zipArchive = ZipFile.Open(outZipFilePath, ZipArchiveMode.Create))
                {
                    // ZipFile.Open in Create mode fails if the zip already exists. This flag keeps
                    // the catch from deleting a file that this call did not create.
                    archiveCreated = true;
                    foreach (var filePath in filePaths)
                    {
                        // Missing or empty paths are skipped without error, such as the empty MD5
                        // path when no hash was computed.
                        if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                        {
                            continue;
                        }
                        FileAttributes fileAttribute = File.GetAttributes(filePath);
                        // Only the read-only bit is cleared for the read, and the original
                        // attributes are put back after the entry is written.
                        if ((fileAttribute & FileAttributes.ReadOnly) != 0)
                        {
                            fileAttribute = (FileAttributes)((int)fileAttribute & ~(int)FileAttributes.ReadOnly);
                            File.SetAttributes(filePath, fileAttribute);
                        }
                        //移除只读属性
                        ZipArchiveEntry zipArchiveEntry = zipArchive.CreateEntry(Path.GetFileName(filePath));

                        //将需要打包的文件拷贝到压缩包文件中
                        using (var fileToCompressStream = new FileStream(filePath, FileMode.Open))
                        {
                            using (var zipEntryStream = zipArchiveEntry.Open())
                            {
                                fileToCompressStream.CopyTo(zipEntryStream);
                            }
                        }

                        File.SetAttributes(filePath, fileAttribute);
                    }
                }
                return outZipFilePath;
            }
            catch (System.Exception ex)
            {
                Log.Error("FileUtil", "创建压缩包失败: " + ex.ToString());
                if (archiveCreated && File.Exists(outZipFilePath))
                {
                    File.Delete(outZipFilePath);
                }
                return null;
            }
        }

        /// <param name="filePath">需要压缩文件路径</param>
        /// <param name="md5Hash">文件md5值</param>
        public static void CreateZipArchive(string filePath, string md5Hash, string outputZipPath)
        {
            //C#打开一个压缩文件
            using (ZipArchive zipArchive = ZipFile.Open(outputZipPath, ZipArchiveMode.Create))
            {
                //文件内容写入压缩包
                zipArchive.CreateEntryFromFile(filePath, Path.GetFileName(filePath));

                //md5值写入压缩包
                ZipArchiveEntry md5ZipArchiveEntry = zipArchive.CreateEntry("MD5.txt");
                // The hash is written into the entry "MD5.txt" with no line break. This differs
                // from the text file produced in BinFileOperator.
                using (var md5StreamWriter = new StreamWriter(md5ZipArchiveEntry.Open()))
                {
                    md5StreamWriter.Write(md5Hash);
                }
            }
        }

        /// <summary>
        /// md5写入到文本文件
        /// </summary>
        public static void SaveMd5ToTextFile(string md5Hash, string filePath)
        {
            // StreamWriter(path) replaces any existing file at that path.
            using (var md5StreamWriter = new StreamWriter(filePath))
            {
                md5StreamWriter.Write(md5Hash);
            }
        }


        public static void AppendFileBytes(string filePath, byte[] data)
        {
            // The attributes are set to Normal here and are not restored afterwards.
            if (File.GetAttributes(filePath) != FileAttributes.Normal)
            {
                File.SetAttributes(filePath, FileAttributes.Normal);
            }
            using (var fs = new FileStream(filePath, FileMode.Append))
            {
                using (var bw = new BinaryWriter(fs))
                {
                    fs.Seek(fs.Length, SeekOrigin.Begin);
                    bw.Write(data);
                    bw.Flush();
                }
            }
        }

        #region encryption
        /// <summary>
        /// 判断是否为有效加密文件
        /// </summary>
        public static bool EqualUpdateFileTail(string filePath, byte[] appendTailBytes)
        {
            // A missing file returns false before the try, so the finally never touches its
            // attributes.
            if (!File.Exists(filePath))
            {
                return false;
            }
            FileAttributes fileAttributes = File.GetAttributes(filePath);
            try
            {
                if (fileAttributes != FileAttributes.Normal)
                {
                    File.SetAttributes(filePath, FileAttributes.Normal);
                }
                var tailByteData = new byte[appendTailBytes.Length];
                using (var fs = new FileStream(filePath, FileMode.Open))
                {
                    using (var br = new BinaryReader(fs))
                    {
                        // A file shorter than the tail makes this Seek throw, and the catch
                        // returns false.
                        fs.Seek(fs.Length - appendTailBytes.Length, SeekOrigin.Begin);
                        tailByteData = br.ReadBytes(appendTailBytes.Length);
                    }
                }
                return ByteUtil.Equal(tailByteData, appendTailBytes);
            }
            catch { return false; }
            finally
            {
                File.SetAttributes(filePath, fileAttributes);
            }
        }

        /// <summary>
        /// 获取升级文件加密尾
        /// </summary>
        public static byte[] GetUpdateFileEncryptionTail(string filePath)
        {
            // Bytes 4 to 7 of this array are overwritten with the four bytes
            // ByteUtil.UInt32ToBigEndian returns for the file's CRC32; the other eight bytes stay
            // fixed.
            byte[] appendTailBytes = new byte[] { 0x10, 0x03, 0xAA, 0xAA, 0, 0, 0, 0, 0x55, 0x55, 0x55, 0x55 };
            Buffer.BlockCopy(ByteUtil.UInt32ToBigEndian(Crc32Util.GetFileCRC32(filePath)), 0, appendTailBytes, 4, 4);
            return appendTailBytes;
        }

        /// <summary>
        /// 判断文件是否存在加密后缀
        /// </summary>
        public static bool HasEncryptionTail(string filePath)
        {
            // Only the fixed head (12 to 9 bytes before the end) and the fixed end (last 4 bytes)
            // are compared; the CRC bytes are not checked. A missing file throws from
            // GetAttributes, outside the try. A file under 12 bytes fails the Seek, which is
            // logged and returns false.
            FileAttributes fileAttributes = File.GetAttributes(filePath);
            try
            {
                if (fileAttributes != FileAttributes.Normal)
                {
                    File.SetAttributes(filePath, FileAttributes.Normal);
                }
                using (var fs = new FileStream(filePath, FileMode.Open))
                {
                    var expectTail = new byte[] { 0x10, 0x03, 0xAA, 0xAA };
                    fs.Seek(-12, SeekOrigin.End);
                    for (int i = 0; i < expectTail.Length; i++)
                    {
                        var readValue = (byte)fs.ReadByte();
                        if (expectTail[i] != readValue)
                        {
                            return false;
                        }
                    }

                    expectTail = new byte[] { 0x55, 0x55, 0x55, 0x55 };
                    fs.Seek(-4, SeekOrigin.End);
                    for (int i = 0; i < expectTail.Length; i++)
                    {
                        var readValue = (byte)fs.ReadByte();
                        if (expectTail[i] != readValue)
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                Log.Error("FileUtil", "判断文件是否指定字节结尾失败");
            }
            finally
            {
                File.SetAttributes(filePath, fileAttributes);
            }
            return false;
        }

        #endregion
    }
}
