/*
 * Sets a web request's proxy from the settings object stored under "Settings" in the current WPF
 * application's properties, and clears the proxy when those settings are absent, incomplete or
 * unusable.
 */
using System.Configuration;
using System.Net;
using System.Windows;

namespace Belvovan.Utilities
{
	public static class NetUtilities
	{
		public static void UseWindowsApplicationProxySettings(this System.Net.WebRequest request)
		{
			// With no running application, the request keeps whatever proxy it already had.
			if (System.Windows.Application.Current == null)
			{
				return;
			}
			System.Configuration.ApplicationSettingsBase applicationSettingsBase = System.Windows.Application.Current.Properties["Settings"] as System.Configuration.ApplicationSettingsBase;
			if (applicationSettingsBase != null)
			{
				if (applicationSettingsBase.Properties["ProxyPort"] == null || applicationSettingsBase.Properties["ProxyAddress"] == null || applicationSettingsBase.Properties["ProxyType"] == null)
				{
					request.Proxy = null;
				}
				else
				{
					// The stored value must be a boxed int, or this cast throws. Any value other
					// than NoProxy or ManualProxy leaves the request's proxy unchanged.
					Belvovan.Utilities.ProxyType proxyType = (Belvovan.Utilities.ProxyType)(int)applicationSettingsBase["ProxyType"];
					if (proxyType == Belvovan.Utilities.ProxyType.NoProxy)
					{
						request.Proxy = null;
					}
					else if (proxyType == Belvovan.Utilities.ProxyType.ManualProxy && applicationSettingsBase["ProxyAddress"] != null && applicationSettingsBase["ProxyPort"] != null)
					{
						try
						{
							// A non-numeric port such as "abc" makes int.Parse throw, and the
							// catch then clears the proxy.
							request.Proxy = new System.Net.WebProxy(applicationSettingsBase["ProxyAddress"].ToString(), int.Parse(applicationSettingsBase["ProxyPort"].ToString()));
						}
						catch
						{
							request.Proxy = null;
						}
					}
				}
			}
			else
			{
				request.Proxy = null;
			}
		}
	}
}
