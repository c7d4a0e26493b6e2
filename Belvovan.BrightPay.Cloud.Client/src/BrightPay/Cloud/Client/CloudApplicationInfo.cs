/*
 * Keeps one record, made of CustomerID, KeyName and KeySecret, in a file named appinfo inside the
 * cloud payrolls folder. Load, Save and Delete all locate that file through the FilePath and
 * Exists static properties, so every caller shares the same single file.
 */
using System.IO;
using Belvovan.BrightPay.Cloud.Common.Services;

namespace Belvovan.BrightPay.Cloud.Client
{
    public class CloudApplicationInfo
    {
        public string CustomerID { get; set; }
        public string KeyName { get; set; }
        public string KeySecret { get; set; }

        public static bool Exists
        {
            get
            {
                return FileService.FileExists(FilePath);
            }
        }

        public static CloudApplicationInfo Load()
        {
            CloudApplicationInfo cloudAppInfo = null;

            // With no file present, Load returns null, so callers must check the result.
            if (Exists)
            {
                cloudAppInfo = XmlService.LoadObject<CloudApplicationInfo>(FilePath, true);
            }

            return cloudAppInfo;
        }

        public static void Save(CloudApplicationInfo cloudAppInfo)
        {
            // Any existing file is deleted before writing, so each save starts from no file.
            if (Exists)
            {
                FileService.DeleteFile(FilePath, false);
            }

            XmlService.SaveObject(cloudAppInfo, FilePath, true);
        }

        public static void Delete()
        {
            if (Exists)
            {
                FileService.DeleteFile(FilePath, false);
            }
        }

        private static string FilePath
        {
            get
            {
                return Path.Combine(FolderConstants.CloudPayrollsFolderPath, "appinfo");
            }
        }
    }
}
