using System;
using System.IO;
using System.Linq;

namespace Belvovan.BrightPay.Cloud.Common.Services
{
    /// <summary>
    /// File and folder helpers used by the cloud client.
    /// </summary>
    public static class FileService
    {
        public static bool FileExists(string sPath)
        {
            return File.Exists(sPath);
        }

        public static bool FolderExists(string sFolderPath)
        {
            return Directory.Exists(sFolderPath);
        }

        public static void CreateFolder(string sFolderPath)
        {
            if (!Directory.Exists(sFolderPath))
            {
                Directory.CreateDirectory(sFolderPath);
            }
        }

        /// <summary>
        /// Creates the folder that will hold the file, when it does not exist yet.
        /// A path with no folder part (relative to the current folder) needs nothing created.
        /// </summary>
        public static void CreateFolderForFilePath(string sFilePath)
        {
            string sFolderPath = Path.GetDirectoryName(sFilePath);
            if (!string.IsNullOrEmpty(sFolderPath))
            {
                CreateFolder(sFolderPath);
            }
        }

        /// <summary>
        /// Deletes a file if it exists. With bThrowException false a file that cannot be deleted is left in place silently.
        /// </summary>
        public static void DeleteFile(string sPath, bool bThrowException = true)
        {
            try
            {
                if (File.Exists(sPath))
                {
                    File.Delete(sPath);
                }
            }
            catch
            {
                if (bThrowException)
                    throw;
            }
        }

        public static byte[] ReadAllBytes(string sPath)
        {
            return File.ReadAllBytes(sPath);
        }

        public static DateTime GetLastModified(string sPath)
        {
            return File.GetLastWriteTime(sPath);
        }

        public static DateTime GetLastModifiedUtc(string sPath)
        {
            return File.GetLastWriteTimeUtc(sPath);
        }

        /// <summary>
        /// Removes the characters that may not appear in a file name, so an identifier can be used as one.
        /// </summary>
        public static string RemoveInvalidFileNameChars(string sFileName)
        {
            char[] invalid = Path.GetInvalidFileNameChars();
            return new string(sFileName.Where(c => !invalid.Contains(c)).ToArray());
        }
    }
}
