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
	}
}
