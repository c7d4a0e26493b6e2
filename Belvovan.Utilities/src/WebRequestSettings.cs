namespace Belvovan.Utilities
{
	/// <summary>
	/// The proxy the program's own web requests go through, as the user set it: a proxy is used only when both the
	/// address and the port are given.
	/// </summary>
	public static class WebRequestSettings
	{
		public static ProxyType ProxyType { get; set; }

		public static string ProxyAddress { get; set; }

		public static int? ProxyPort { get; set; }

		/// <summary>
		/// Sends the request through the user's proxy: none, the one given (address and port), or
		/// the system's.
		/// </summary>
		public static void SetUserProxySettings(System.Net.HttpWebRequest webRequest)
		{
			if (ProxyType == ProxyType.NoProxy)
			{
				webRequest.Proxy = null;
			}
			else if (ProxyType == ProxyType.ManualProxy && ProxyPort.HasValue && !string.IsNullOrWhiteSpace(ProxyAddress))
			{
				webRequest.Proxy = new System.Net.WebProxy(ProxyAddress, ProxyPort.Value);
			}
		}
	}
}
