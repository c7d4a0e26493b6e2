/*
 * Finds, loads, saves and deletes a CloudPayrollInfo record by cloud payroll ID.
 * GetCloudPayrollInfoPath maps each ID to a .cloudinfo file in the cloud payrolls folder, and the
 * other methods build on that path. Reads and writes go through XmlService, and existence checks
 * and deletes go through FileService.
 */
using System.IO;
using Belvovan.BrightPay.Cloud.Common.Services;

namespace Belvovan.BrightPay.Cloud.Client
{
    public class BrightPayCloudHelper
    {
        public static string GetCloudPayrollInfoPath(string sCloudPayrollID)
        {
            // The ID is used exactly as given, so ID "42" gives the folder path, a separator, then
            // "42.cloudinfo".
            return FolderConstants.CloudPayrollsFolderPath + Path.DirectorySeparatorChar + sCloudPayrollID + ".cloudinfo";
        }

        public static CloudPayrollInfo LoadCloudPayrollInfoFromPath(string sPath)
        {
            // Returns null instead of loading when no file exists at the given path.
            if (FileService.FileExists(sPath))
            {
                return XmlService.LoadObject<CloudPayrollInfo>(sPath, true);
            }

            return null;
        }

        /// <summary>
        /// Same result as LoadCloudPayrollInfoFromPath, but the path is derived from the ID.
        /// </summary>
        public static CloudPayrollInfo LoadCloudPayrollInfo(string sCloudPayrollID)
        {
            string sPath = GetCloudPayrollInfoPath(sCloudPayrollID);

            if (FileService.FileExists(sPath) == true)
            {
                return XmlService.LoadObject<CloudPayrollInfo>(sPath, true);
            }

            return null;
        }

        public static void SaveCloudPayrollInfo(CloudPayrollInfo cloudPayrollInfo)
        {
            // The file name comes from the object's own CloudPayrollID, so that must be set before
            // saving.
            string sPath = GetCloudPayrollInfoPath(cloudPayrollInfo.CloudPayrollID);

            FileService.CreateFolder(FolderConstants.CloudPayrollsFolderName);
            XmlService.SaveObject(cloudPayrollInfo, sPath, true);
        }

        public static void DeleteCloudPayrollInfo(string sCloudPayrollID)
        {
            string sPath = GetCloudPayrollInfoPath(sCloudPayrollID);
            FileService.DeleteFile(sPath, false);
        }
    }
}
