/*
 * Produces a firmware output from a boot image and an application image through optional steps run
 * in a fixed order: merge the two at fixed offsets, append a CRC32 tail, write an MD5 text file,
 * zip the result with extra files, and copy the result into the output folder. Each step takes the
 * path produced by the step before it, falling back to the application file when nothing earlier
 * ran. Every intermediate file is written to a temp subfolder of the output folder, which is
 * deleted when Start finishes. Any step that returns null or an empty path makes Start return
 * null.
 */
using CommonTools;
using EvraRen.Utils;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace EvraRen.Controller
{
    /// <summary>
    /// boot(um) + app bin文件生成器
    /// </summary>
    public class BinFileOperator
    {
        private const string TAG = "BinFileOperator";

        /// <summary>
        /// boot(um) + app bin文件生成过程中使用的临时文件夹
        /// </summary>
        private const string TEMP_FOLDER = "bin_temp";

        /// <summary>
        /// 原Boot文件路径
        /// </summary>
        public string SourceBootFilePath;

        /// <summary>
        /// 原application文件路径
        /// </summary>
        public string SourceApplicationFilePath;

        /// <summary>
        /// 目标文件输出文件夹
        /// </summary>
        private string _TargetFileFolder;
        /// <summary>
        /// TargetFileFolder must be set before Start, because its setter is the only place the temp
        /// folder path is derived.
        /// </summary>
        public string TargetFileFolder
        {
            get => _TargetFileFolder;
            set
            {
                _TargetFileFolder = value;
                // For example, "out" gives "out\bin_temp"; a null value makes Path.Combine throw
                // here.
                TargetTempFileFolder = Path.Combine(_TargetFileFolder, TEMP_FOLDER);
            }
        }

        /// <summary>
        /// 目标文件输出临时文件夹
        /// </summary>
        private string TargetTempFileFolder;

        /// <summary>
        /// app打包其余文件项(.json文件)
        /// </summary>
        public string[] OtherFilePaths;

        /// <summary>
        /// 开始操作
        /// </summary>
        /// <returns>生成的目标文件</returns>
        public string Start(bool combineFile, bool encrypt, bool calcMd5, bool pack)
        {
            // The finally block removes the temp folder on every exit, including the early null
            // returns and exceptions.
            try
            {
                if (!Directory.Exists(TargetFileFolder))
                {
                    Directory.CreateDirectory(TargetFileFolder);
                }
                if (!Directory.Exists(TargetTempFileFolder))
                {
                    Directory.CreateDirectory(TargetTempFileFolder);
                }
                // This stays empty when combining is skipped, and the fallback below then supplies
                // the application path.
                string targetFile = "";
                string md5TextFilePath = "";

                /*(1) boot和app二进制文件合并: boot bin文件在前，app文件在后*/
                if (combineFile)
                {
                    // The boot image starts at byte 0 and the application at byte 20 * 1024 =
                    // 20480. A boot file shorter than that is padded with zeros, and a longer one
                    // makes CombineFiles fail and return null.
                    if (string.IsNullOrEmpty(targetFile = CombineFiles(
                        TargetTempFileFolder,
                        new string[] { SourceBootFilePath, SourceApplicationFilePath },
                        new int[] { 0, 20 * 1024 })))
                    {
                        Log.Error(TAG, "合并boot和应用程序失败");
                        return null;
                    }
                }

                /*(2) 增加文件版本二进制加密后缀*/
                if (string.IsNullOrEmpty(targetFile))
                {
                    // When no merge ran, the application file itself becomes the input to the
                    // later steps.
                    targetFile = SourceApplicationFilePath;
                }
                if (encrypt)
                {
                    // The result is a copy named <name>_crc32<ext> in the temp folder, so the
                    // source file is not modified.
                    if (string.IsNullOrEmpty(targetFile = AppendFileSuffix(targetFile, TargetTempFileFolder)))
                    {
                        Log.Error(TAG, "版本加密失败");
                        return null;
                    }
                }

                /*(3) 生成文件md5值*/
                if (string.IsNullOrEmpty(targetFile))
                {
                    targetFile = SourceApplicationFilePath;
                }
                if (calcMd5)
                {
                    // The MD5 covers whichever file is current at this point: the merged file, the
                    // CRC-tailed file, or the plain application file.
                    if (string.IsNullOrEmpty(md5TextFilePath = CalcFileMd5(targetFile, TargetTempFileFolder)))
                    {
                        Log.Error(TAG, "计算文件md5值失败");
                        return null;
                    }
                }

                /*(4) 打包 文件 + md5文件*/
                if (pack)
                {
                    // md5TextFilePath is empty when calcMd5 is false, and CreateZipArchive skips
                    // empty paths. A null OtherFilePaths makes Concat throw, which is caught below
                    // and returns null. The zip is named after its first entry, e.g.
                    // "boot_app_crc32_Archive.zip".
                    if (string.IsNullOrEmpty(targetFile = PackFile(TargetTempFileFolder, new string[] { targetFile, md5TextFilePath }.Concat(OtherFilePaths).ToArray())))
                    {
                        Log.Error(TAG, "打包失败");
                        return null;
                    }
                }

                /*(5) 将目标文件复制到实际目标文件夹*/
                string targetFileCopyPath = Path.Combine(TargetFileFolder, Path.GetFileName(targetFile));
                // Any existing file is deleted first because File.Copy without overwrite throws if
                // the destination exists.
                // 目标文件就是源文件(如仅计算MD5)时不删除也不复制
                bool isSourceFile = targetFileCopyPath == targetFile;
                // When every step was skipped and the application file already lies in the output
                // folder, the two paths are equal strings and the file is left in place.
                if (!isSourceFile && File.Exists(targetFileCopyPath))
                {
                    File.Delete(targetFileCopyPath);
                }
                // The copy has to happen before the finally block deletes the temp folder, or the
                // result would be lost.
                if (!isSourceFile) File.Copy(targetFile, targetFileCopyPath);
                // The MD5 text file is also placed beside the result, even when it was already
                // packed into the zip.
                if (!string.IsNullOrEmpty(md5TextFilePath))
                {
                    string md5CopyPath = Path.Combine(TargetFileFolder, Path.GetFileName(md5TextFilePath));
                    if (File.Exists(md5CopyPath))
                    {
                        File.Delete(md5CopyPath);
                    }
                    File.Copy(md5TextFilePath, md5CopyPath);
                }
                return targetFileCopyPath;
            }
            catch (Exception)
            {
                // Exceptions from this method are not logged here; callers only see null.
                return null;
            }
            finally
            {
                //需要删除临时文件夹
                if (Directory.Exists(TargetTempFileFolder))
                {
                    Directory.Delete(TargetTempFileFolder, true);
                }
            }
        }

        /// <summary>
        /// 合并文件
        /// </summary>
        /// <param name="sourceFiles">按顺序需要合并的文件</param>
        /// <param name="fileOffsets">文件偏移</param>
        private string CombineFiles(string targetFolder, string[] sourceFiles, int[] fileOffsets)
        {
            // Writes each source file at its absolute offset in one output and fills any gap with
            // zeros. Example: a 12000-byte boot file with offsets {0, 20480} gives 8480 zero
            // bytes, followed by the application.
            string targetFile = "";
            if (sourceFiles == null || fileOffsets == null || sourceFiles.Length != fileOffsets.Length)
            {
                Log.Error(TAG, "合并文件失败, 源文件及文件偏移不相符");
                return null;
            }
            try
            {
                if (!Directory.Exists(targetFolder))
                {
                    return null;
                }

                /*目标文件路径*/
                StringBuilder fileName = new StringBuilder();
                string mergeFileSuffix = "";
                // The output name joins the base names with "_" and takes the last file's
                // extension, e.g. "boot.bin" and "app.bin" give "boot_app.bin".
                foreach (string path in sourceFiles)
                {
                    if (!File.Exists(path))
                    {
                        return null;
                    }
                    fileName.Append(Path.GetFileNameWithoutExtension(path)).Append("_");
                    mergeFileSuffix = Path.GetExtension(path);
                }
                // This removes the trailing "_". An empty sourceFiles array would set the length
                // to -1 and throw, and the catch then returns null.
                fileName.Length = fileName.Length - 1;
                fileName.Append(mergeFileSuffix);
                targetFile = Path.Combine(targetFolder, fileName.ToString());

                if (File.Exists(targetFile))
                {
                    File.Delete(targetFile);
                }
                int cursor = 0;
                using (var fs = new FileStream(targetFile, FileMode.Create))
                {
                    for (int i = 0; i < sourceFiles.Length; i++)
                    {
                        string filePath = sourceFiles[i];
                        // Resetting to Normal lets FileStream open the file with its default
                        // read/write access even if it was read-only. The source files keep Normal
                        // attributes afterwards.
                        if (File.GetAttributes(filePath) != FileAttributes.Normal)
                        {
                            File.SetAttributes(filePath, FileAttributes.Normal);
                        }
                        int expectFileWriteCursor = fileOffsets[i];
                        using (var source = new FileStream(filePath, FileMode.Open))
                        {
                            // An offset below the bytes already written means the previous file
                            // ran past this slot. The throw sends control to the catch, which
                            // deletes the partial output.
                            if (expectFileWriteCursor < cursor)
                            {
                                throw new Exception("设置的文件编写索引大于当前文件的大小");
                            }
                            byte[] buf = null;
                            // Padding is written in chunks of at most 1024 bytes, e.g. 8480 = 8 ×
                            // 1024 + 192.
                            while (expectFileWriteCursor > cursor)
                            {
                                int extraWriteCount = (expectFileWriteCursor - cursor > 1024 ? 1024 : (expectFileWriteCursor - cursor));
                                buf = new byte[extraWriteCount];
                                fs.Write(buf, 0, extraWriteCount);
                                cursor += extraWriteCount;
                            }

                            buf = new byte[1024];
                            int count = 0;
                            // cursor tracks the absolute position in the output, so the next
                            // file's offset is measured against the real length written.
                            while ((count = source.Read(buf, 0, buf.Length)) > 0)
                            {
                                fs.Write(buf, 0, count);
                                cursor += count;
                            }
                        }
                    }
                }
                return targetFile;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, "合并文件失败: " + ex.ToString());
                // Deleting here ensures no half-written merge survives a failure.
                if (File.Exists(targetFile))
                {
                    File.Delete(targetFile);
                }
                return null;
            }
        }

        /// <summary>
        /// 文件后缀增加同样的版本crc32加密校验
        /// </summary>
        /// <param name="sourceFilePath">需要加密的文件</param>
        /// <param name="targetFolder">目标文件输出文件夹</param>
        private string AppendFileSuffix(string sourceFilePath, string targetFolder)
        {
            // Copies the source into targetFolder and appends the 12-byte tail that FileUtil
            // builds from the source's CRC32.
            try
            {
                if (!File.Exists(sourceFilePath))
                {
                    return null;
                }

                // The tail is computed from the source before any copy is made, so its CRC
                // describes the content without the tail.
                byte[] appendTailBytes = FileUtil.GetUpdateFileEncryptionTail(sourceFilePath);

                if (!Directory.Exists(targetFolder))
                {
                    Directory.CreateDirectory(targetFolder);
                }
                string targetFile = Path.Combine(targetFolder, Path.GetFileNameWithoutExtension(sourceFilePath) + "_crc32" + Path.GetExtension(sourceFilePath));
                // An existing output whose last bytes already equal the new tail is reused as is;
                // any other existing output is deleted and rebuilt.
                if (File.Exists(targetFile))
                {
                    if (!FileUtil.EqualUpdateFileTail(targetFile, appendTailBytes))
                    {
                        File.Delete(targetFile);
                    }
                }
                //后缀文件复制
                if (!File.Exists(targetFile))
                {
                    File.Copy(sourceFilePath, targetFile);
                    // The copy can carry a read-only flag from the source, which would block the
                    // append that follows.
                    if (File.GetAttributes(targetFile) != FileAttributes.Normal)
                    {
                        File.SetAttributes(targetFile, FileAttributes.Normal);
                    }
                    FileUtil.AppendFileBytes(targetFile, appendTailBytes);
                }

                return targetFile;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, "增加文件crc32后缀校验和失败: " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// 计算文件md5只
        /// </summary>
        private string CalcFileMd5(string sourceFilePath, string targetFolder)
        {
            try
            {
                // The hash is 32 lowercase hex characters; WriteLine below adds a line break after
                // it.
                string md5 = Md5Util.CalcMd5(sourceFilePath);
                string fileName = Path.GetFileNameWithoutExtension(sourceFilePath);
                // For example, "boot_app_crc32.bin" gives "boot_app_crc32_md5.txt" in the temp
                // folder.
                string md5TextFilePath = Path.Combine(targetFolder, fileName + "_md5.txt");
                if (File.Exists(md5TextFilePath))
                {
                    File.Delete(md5TextFilePath);
                }
                using (var sw = new StreamWriter(md5TextFilePath))
                {
                    sw.WriteLine(md5);
                }
                return md5TextFilePath;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, "计算文件md5失败, " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// 压缩文件
        /// </summary>
        private string PackFile(string targetFolder, params string[] sourceFilePath)
        {
            // Returns null on failure, which Start treats as a failed pack.
            return FileUtil.CreateZipArchive(targetFolder, sourceFilePath);
        }
    }
}
