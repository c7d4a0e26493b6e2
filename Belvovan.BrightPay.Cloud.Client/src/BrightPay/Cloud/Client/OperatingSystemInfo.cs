/*
 * Reports the platform: Unix and MacOSX both count as "Macintosh", and anything else counts as
 * "Windows". MacInfo holds a settable Application Support path. FolderConstants reads that path
 * when building Mac folders.
 */
using System;

namespace Belvovan.BrightPay.Cloud.Client
{
    public class MacInfo
    {
        public static string ApplicationSupportFolder { get; set; }
    }

    public static class OperatingSystemInfo
    {
        public static string Name
        {
            get {
                if (Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX)
                    return "Macintosh";
                else return "Windows";
            }
        }

        public static string Version
        {
            get { return Environment.OSVersion.VersionString; }
        }
    }
}
