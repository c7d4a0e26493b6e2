using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.BrightPay.Cloud.Data
{
    /// <summary>
    /// Provides static information about the environment BrightPay is running in.
    /// </summary>
    public static class CloudContext
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance of BrightPay is running in the cloud.
        /// </summary>
        public static bool IsRunningInCloud { get; set; }

        /// <summary>
        /// Gets or sets the code of the currently logged on jurisdiction.
        /// </summary>
        public static string JurisdictionCode { get; set; }

        /// <summary>
        /// Gets or sets the year ending of the current Tax Year.
        /// </summary>
        public static int YearEnding { get; set; }
    }
}
