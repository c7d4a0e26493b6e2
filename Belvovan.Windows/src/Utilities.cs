using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;

namespace Belvovan.Windows
{
    public static class Utilities
    {
        private const int InternetOptionSuppressBehavior = 81;
        private const int InternetSuppressCookiePersist = 3;

        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetSetOption(IntPtr hInternet, int dwOption, ref int lpBuffer, int dwBufferLength);

        /// <summary>
        /// Returns whether the WebView2 runtime is installed; when it is not, tells the user so
        /// (on the given dispatcher).
        /// </summary>
        public static bool CheckWebView2RuntimeAvailability(Dispatcher dispatcher)
        {
            try
            {
                if (!string.IsNullOrEmpty(CoreWebView2Environment.GetAvailableBrowserVersionString()))
                    return true;
            }
            catch (Exception)
            {
            }
            dispatcher.BeginInvoke(new Action(() => new MessageDialog
            {
                Title = "Microsoft Edge WebView2",
                Message = "The Microsoft Edge WebView2 Runtime is not installed.",
                AdditionalInformation = "Please install the Microsoft Edge WebView2 Runtime from Microsoft and try again.",
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            }.ShowDialog()));
            return false;
        }

        /// <summary>
        /// Keeps the browser's data in the user's local application data folder, under the entry
        /// assembly's name, rather than next to the program.
        /// </summary>
        public static CoreWebView2CreationProperties GetDefaultWebView2CreationProperties()
        {
            string name = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name;
            return new CoreWebView2CreationProperties
            {
                UserDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), name, "WebView2")
            };
        }

        /// <summary>
        /// Stops WinINet (used by the WebBrowser control) from keeping cookies beyond the process.
        /// </summary>
        public static bool SuppressWininetBehavior()
        {
            int option = InternetSuppressCookiePersist;
            try
            {
                return InternetSetOption(IntPtr.Zero, InternetOptionSuppressBehavior, ref option, sizeof(int));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The primary screen size in device-independent units, e.g. "1920x1080".
        /// </summary>
        public static string GetPrimaryScreenSize()
        {
            return SystemParameters.PrimaryScreenWidth + "x" + SystemParameters.PrimaryScreenHeight;
        }
    }
}
