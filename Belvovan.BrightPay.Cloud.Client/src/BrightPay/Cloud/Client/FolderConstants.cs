/*
 * Builds the per-platform folder where cloud payroll data lives. The path joins a platform root,
 * the company folder on Windows only, the application folder, a jurisdiction-specific folder and
 * the major version. The Sessions folder sits beneath it.
 */
using System;
using System.IO;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.BrightPay.Cloud.Client
{
    public class FolderConstants
    {
        public const string AppDataSubFolder = "Belvovan Software Ltd";
        public const string ApplicationFolder = "BrightPay";

        public static string CloudPayrollsFolderName
        {
            get {
                // Irish data goes to its own folder, so "IE" payrolls never share files with other
                // jurisdictions.
                if (CloudContext.JurisdictionCode == "IE") return "Cloud_IE";
                return "Cloud";                
            }
        }

        public static string CloudPayrollsFolderPath
        {
            get
            {
                // Unix and MacOSX both use MacInfo.ApplicationSupportFolder, which must be
                // assigned first. Path.Combine throws ArgumentNullException if it is still null.
                if (Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX)
                {
                    return Path.Combine(MacInfo.ApplicationSupportFolder, ApplicationFolder, CloudPayrollsFolderName, VersionConstants.BrightPayMajorVersion);
                }
                else
                {
                    // Windows joins with backslashes under CommonApplicationData. For major
                    // version "6" this ends in \Belvovan Software Ltd\BrightPay\Cloud\6.
                    return string.Format(@"{0}\{1}\{2}\{3}\{4}", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), AppDataSubFolder, ApplicationFolder, CloudPayrollsFolderName, VersionConstants.BrightPayMajorVersion);
                }
            }
        }

        /// <summary>
        /// Edit session files (EditSessionData) sit in their own folder under the cloud payrolls folder.
        /// </summary>
        public static string SessionsFolderPath
        {
            get { return Path.Combine(CloudPayrollsFolderPath, "Sessions"); }
        }
    }
}
