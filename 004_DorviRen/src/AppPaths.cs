/*
 * Finds the per-user folders where settings and logs live, under the roaming application-data
 * folder. Each property creates its folder on every read, so callers can write to the path
 * straight away. Config and log paths are built on UserDataRoot. TryCopyLegacyFile copies a
 * settings file from an older location into the new one once.
 */
using System;
using System.IO;

namespace DorviRen
{
    internal static class AppPaths
    {
        public static string UserDataRoot
        {
            get
            {
                var root = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "QUARILIX",
                    "Playout");

                Directory.CreateDirectory(root);
                return root;
            }
        }

        public static string ConfigRoot
        {
            get
            {
                var root = Path.Combine(UserDataRoot, "Config");
                Directory.CreateDirectory(root);
                return root;
            }
        }

        public static string LogsRoot
        {
            get
            {
                var root = Path.Combine(UserDataRoot, "Logs");
                Directory.CreateDirectory(root);
                return root;
            }
        }

        public static string ConfigFile(string fileName)
        {
            return Path.Combine(ConfigRoot, fileName);
        }

        public static string LogFile(string fileName)
        {
            return Path.Combine(LogsRoot, fileName);
        }

        public static void TryCopyLegacyFile(string oldPath, string newPath)
        {
            try
            {
                // Copies only when the old file exists and the new one does not, so an existing
                // new file is never overwritten and repeated calls do nothing.
                if (File.Exists(oldPath) && !File.Exists(newPath))
                {
                    // Path.GetDirectoryName gives null for a root path; in that case the user data
                    // root is created instead.
                    Directory.CreateDirectory(Path.GetDirectoryName(newPath) ?? UserDataRoot);
                    File.Copy(oldPath, newPath);
                }
            }
            catch
            {
                // Ignore migration issues; defaults will be used.
            }
        }
    }
}
