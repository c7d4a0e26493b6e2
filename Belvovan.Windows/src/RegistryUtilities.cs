/*
 * Writes a DWORD named after the running executable under the current user's
 * FEATURE_BROWSER_EMULATION key. That key selects the document mode for the Internet Explorer
 * browser control in processes with that executable name.
 */
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

// https://learn.microsoft.com/en-us/deployedge/edge-ie-mode-pinning-to-window
//
// Windows registry editor version 5.00
//
// [HKEY_CURRENT_USER\SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION]
// "Belvovan.Windows.exe"=dword:00002af8
//
//http://msdn.microsoft.com/en-us/library/ee330730(v=vs.85).aspx#browser_emulation

namespace Belvovan.Windows
{
	public static class RegistryUtilities
	{
        public static void AddFeatureBrowserEmulation()
        {
            using (RegistryKey rkeyBase = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default))
            {
                using (RegistryKey rkey = rkeyBase.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION", true))
                {
                    // The key is opened for writing, but it is not created; if it is absent,
                    // nothing is written.
                    if (rkey == null)
                        return;

                    // Only the file name is used, without its folder, so one value covers that
                    // executable name wherever it runs from.
                    rkey.SetValue(Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName), 0x00002af8, RegistryValueKind.DWord);
                }
            }
        }
    }
}
