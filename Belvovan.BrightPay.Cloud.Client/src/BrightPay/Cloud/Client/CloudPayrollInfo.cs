/*
 * Stores one CloudPayrollInfo record per cloud payroll ID as a .cloudinfo file in the cloud
 * payrolls folder. FilePath strips invalid file-name characters from the ID to build each file
 * name. Load retries a failing read, while Exists guards the load, save and delete steps. A blank
 * ID makes Exists return false and Load return null.
 */
using System;
using Belvovan.BrightPay.Cloud.Common.Services;
using System.IO;
using System.Threading;

namespace Belvovan.BrightPay.Cloud.Client
{
    public class CloudPayrollInfo
    {
        public string Name { get; set; }
        public string CloudPayrollID { get; set; }
        public string DbPath { get; set; }

        public static bool Exists(string sCloudPayrollID)
        {
            // Blank or whitespace IDs are rejected here, so no path is built for them.
            if (String.IsNullOrWhiteSpace(sCloudPayrollID)) return false;

            string sPath = FilePath(sCloudPayrollID);

            return FileService.FileExists(sPath);
        }

        public static CloudPayrollInfo Load(string sCloudPayrollID)
        {
            CloudPayrollInfo cloudPayrollInfo = null;

            if (String.IsNullOrWhiteSpace(sCloudPayrollID) == false)
            {
                // Counts failed attempts. A failure with iRetries at 0 or 1 sleeps one second and
                // loops again, so the third failure, after about two seconds of waiting, is
                // rethrown.
                int iRetries = 0;

                while (true)
                {
                    try
                    {
                        string sPath = FilePath(sCloudPayrollID);

                        if (Exists(sCloudPayrollID))
                        {
                            cloudPayrollInfo = XmlService.LoadObject<CloudPayrollInfo>(sPath, true);
                        }

                        // Reached after a successful load, or when the file is absent, in which
                        // case null is returned.
                        break;
                    }
                    catch
                    {
                        if (iRetries < 2)
                        {
                            Thread.Sleep(1000);
                            ++iRetries;
                        }
                        else
                        {
                            // Rethrows the third failure with its original stack trace.
                            throw;
                        }
                    }
                }
            }

            return cloudPayrollInfo;
        }

        public static void Save(CloudPayrollInfo cloudPayrollInfo)
        {
            // The file name comes from the object's CloudPayrollID, so it must be set before
            // saving.
            string sPath = FilePath(cloudPayrollInfo.CloudPayrollID);

            if (Exists(cloudPayrollInfo.CloudPayrollID))
            {
                // Any existing file is removed first, so the write starts from no file.
                FileService.DeleteFile(sPath, false);
            }

            XmlService.SaveObject(cloudPayrollInfo, sPath, true);
        }

        public static void Delete(string sCloudPayrollID)
        {
            string sPath = FilePath(sCloudPayrollID);

            if (Exists(sCloudPayrollID))
            {
                FileService.DeleteFile(sPath, false);
            }
        }

        private static string FilePath(string sCloudPayrollID)
        {
            // Unlike BrightPayCloudHelper.GetCloudPayrollInfoPath, the ID passes through
            // RemoveInvalidFileNameChars before the extension is added.
            return FolderConstants.CloudPayrollsFolderPath + Path.DirectorySeparatorChar + FileService.RemoveInvalidFileNameChars(sCloudPayrollID) + ".cloudinfo";
        }
    }
}
