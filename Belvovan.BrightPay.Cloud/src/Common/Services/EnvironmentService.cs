using System;

namespace Belvovan.BrightPay.Cloud.Common.Services
{
    /// <summary>
    /// Facts about the machine the client runs on, sent in the request headers.
    /// </summary>
    public static class EnvironmentService
    {
        public static string ComputerName
        {
            get { return Environment.MachineName; }
        }

        public static string UserName
        {
            get { return Environment.UserName; }
        }
    }
}
