using System;
using System.IO;

namespace CommonTools.COMMON
{
    /// <summary>
    /// Provides access to the per-user application data directory so that writable
    /// files (configuration, locale, cache) do not require special file-system
    /// permissions. Reading is still possible from the installation directory as
    /// a fallback so existing bundled seeds keep working.
    /// </summary>
    public static class AppDataDirectory
    {
        /// <summary>
        /// Per-user roaming ApplicationData folder, so writing needs no rights on the install
        /// folder.
        /// </summary>
        private static readonly string ROOT = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "NORLABEX BMS Tool");

        /// <summary>Writable root inside the per-user application data folder.</summary>
        public static string DataRoot
        {
            get
            {
                EnsureDirectory(ROOT);
                return ROOT;
            }
        }

        /// <param name="subDirs">Optional sub-folders, e.g. DataRoot\Locale.</param>
        public static string GetDataDirectory(params string[] subDirs)
        {
            // With no arguments, returns the root itself.
            string path = ROOT;
            foreach (string dir in subDirs)
            {
                path = Path.Combine(path, dir);
            }
            EnsureDirectory(path);
            return path;
        }

        /// <summary>
        /// Ensures a writable copy of <paramref name="relativePath"/> exists under
        /// the writable root. If it is missing, the file is copied from
        /// the installation directory so defaults are preserved.
        /// </summary>
        public static string GetWritableConfigPath(string relativePath)
        {
            // BaseDirectory is the folder the application runs from. relativePath may contain
            // subfolders, whose parent is created first.
            string bundledPath = Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory, relativePath);
            string writablePath = Path.Combine(ROOT, relativePath);

            EnsureDirectory(Path.GetDirectoryName(writablePath));

            // Copies only once. An existing user copy is never replaced by the bundled file. If
            // neither file exists, the writable path is still returned for the caller to create.
            if (!File.Exists(writablePath) && File.Exists(bundledPath))
            {
                try
                {
                    File.Copy(bundledPath, writablePath, true);
                }
                catch
                {
                    // Consumers can still fall back to the bundled file.
                    return bundledPath;
                }
            }

            return writablePath;
        }

        private static void EnsureDirectory(string path)
        {
            // GetDirectoryName returns null for a root path.
            if (string.IsNullOrEmpty(path) || Directory.Exists(path))
            {
                return;
            }

            try
            {
                // Failures are ignored, so a later file operation throws instead.
                Directory.CreateDirectory(path);
            }
            catch
            {
                // Directory creation is best effort; callers handle failures.
            }
        }
    }
}
