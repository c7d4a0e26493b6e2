using Microsoft.Win32;

namespace Belvovan.Utilities
{
	public static class EnvironmentUtilities
	{
		/// <summary>
		/// The installed .NET Framework 4.5+ version, read from the registry's Release value, such
		/// as "4.8"; where the registry has no entry, the version of the running runtime.
		/// </summary>
		public static string GetDotNetVersion()
		{
			try
			{
				using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
				{
					var release = key?.GetValue("Release") as int?;
					if (release.HasValue)
					{
						if (release >= 528040) return "4.8";
						if (release >= 461808) return "4.7.2";
						if (release >= 461308) return "4.7.1";
						if (release >= 460798) return "4.7";
						if (release >= 394802) return "4.6.2";
						if (release >= 394254) return "4.6.1";
						if (release >= 393295) return "4.6";
						if (release >= 379893) return "4.5.2";
						if (release >= 378675) return "4.5.1";
						return "4.5";
					}
				}
			}
			catch (System.Exception)
			{
			}
			return System.Environment.Version.ToString();
		}
	}
}
