/*
 * Derives a string meant to identify the machine. An app setting picks the first source to try,
 * and each source that yields nothing falls through to the next. The sources are a caller-supplied
 * delegate, then the serial of a fixed disk read through WMI, then a network MAC address. It also
 * reads total visible memory through WMI. The WMI helpers swallow exceptions and return null or 0
 * instead.
 */
using System.Net.NetworkInformation;
using System;
using System.Management;
using System.Linq;
using System.Configuration;

namespace Belvovan.Utilities
{
	public static class SystemUtilities
	{
		public static Func<string> GetOverridingUniqueMachineId { get; set; }

		public static string GetUniqueMachineId()
		{
			// A missing setting, or one that is not an integer, selects method 1.
			if (!int.TryParse(ConfigurationManager.AppSettings["UniqueMachineIdMethod"] ?? "1", out int method))
				method = 1;

			// The methods cascade downward, so 0 with no override falls to the disk and then to
			// the MAC. A value outside 0–2 skips every source.
			if (method == 0)
			{
				try
				{
					string result = GetOverridingUniqueMachineId?.Invoke();
					if (!string.IsNullOrEmpty(result))
						return result;
				}
				catch
				{
					//no op;
				}

				// An exception or an empty result from the override is ignored here.
				method = 1;
			}
			if (method == 1)
			{
				string hdnum = GetHardDiskSerialNumber();
				if (!string.IsNullOrEmpty(hdnum))
					return hdnum;

				method = 2;
			}

			if (method == 2)
			{
				string macaddy = GetMacAddress();
				if (!string.IsNullOrEmpty(macaddy))
					return macaddy;
			}

			// A fixed constant is returned when every source tried yields nothing.
			return "Alex was here!";
		}

		public static string GetHardDiskSerialNumber()
		{
			string hdnum = null;
			try
			{
				string select_hd_info = "SELECT * FROM Win32_DiskDrive";
				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(select_hd_info))
				{
					foreach (ManagementBaseObject wmi_HD in searcher.Get())
					{
						// Property names are collected first so the indexer is never asked for a
						// property this drive object lacks.
						var props = wmi_HD.Properties.Cast<PropertyData>().Select(e => e.Name).ToList();

						if (props.Contains("MediaType") && wmi_HD["MediaType"] != null && wmi_HD["MediaType"].ToString().ToLower().Contains("fixed"))
						{
							if (props.Contains("SerialNumber") && wmi_HD["SerialNumber"] != null)
							{
								hdnum = wmi_HD["SerialNumber"].ToString();
								break;
							}
							else if (props.Contains("Size") && wmi_HD["Size"] != null)
							{
								// A fixed drive with no serial is identified by its size followed
								// by its model text, concatenated without a separator.
								hdnum = wmi_HD["Size"].ToString();

								if (props.Contains("Model") && wmi_HD["Model"] != null)
								{
									hdnum += wmi_HD["Model"].ToString();
								}
								break;
							}
						}
					}
				}
			}
			catch
			{
				// no op
			}
			return hdnum;
		}

		public static string GetMacAddress()
		{
			// Interfaces without an address yield an empty string, which sorts last, so the
			// highest address in string order is chosen. The result is null when there are no
			// interfaces.
			return NetworkInterface.GetAllNetworkInterfaces()
				.Select(nic => nic.GetPhysicalAddress().ToString())
				.OrderByDescending(e => e)
				.FirstOrDefault();
		}

		public static ulong GetTotalPhysicalMemory()
		{
			try
			{
				ObjectQuery wmiQuery = new ObjectQuery("SELECT * FROM CIM_OperatingSystem");
				ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiQuery);
				foreach (ManagementObject mo in searcher.Get())
				{
					// Takes the first instance's value, which WMI reports in kilobytes. A failed
					// unboxing or query, or no instance at all, gives 0.
					return (ulong)mo["TotalVisibleMemorySize"];
				}
			}
			catch
			{
				// no op
			}

			return 0;
		}

	}

}
