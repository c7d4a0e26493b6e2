/*
 * Lazily reads the entry assembly's version string once and caches it, then derives and caches the
 * major part from it. There is no locking, so two threads may both compute the value, but they get
 * the same result.
 */
using System.Reflection;

namespace Belvovan.BrightPay.Cloud.Client
{
    public class VersionConstants
    {
        private static string _BrightPayVersion = null;
        public static string BrightPayVersion
        {
            get
            {
                if (null == _BrightPayVersion)
                {
                    _BrightPayVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
                }
                return _BrightPayVersion;
            }
        }

        private static string _BrightPayMajorVersion = null;
        public static string BrightPayMajorVersion 
        {
            get
            {
                if (null == _BrightPayMajorVersion)
                {
                    var s = BrightPayVersion;
                    s = s.TrimStart(new char[] { '0', '.' });
                    _BrightPayMajorVersion = s.Substring(0, s.IndexOf('.'));
                }
                return _BrightPayMajorVersion;
            }
        }
    }
}
