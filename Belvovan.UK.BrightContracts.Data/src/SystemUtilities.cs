/*
 * Builds an identifying string for the machine from its first fixed hard disk, found through a WMI
 * query of Win32_DiskDrive. The drive's serial number is used when it is present; otherwise the
 * drive size is used, followed by the model when there is one. Any exception from the query is
 * swallowed. If no value was found, a fixed placeholder string is returned, so the result is never
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace Belvovan.UK.BrightContracts.Data
{
    public static class SystemUtilities
    {
        public static string GetHardDiskSerialNumber()
        {
            string result = null;

            try
            {
                using (ManagementObjectSearcher drives = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive"))
                {
                    foreach (ManagementObject drive in drives.Get())
                    {
                        List<string> properties = drive.Properties.Cast<PropertyData>().Select(e => e.Name).ToList();

                        // Each property's presence is checked before it is read. The media type
                        // test ignores case through ToLower, so a value such as "Fixed hard disk
                        // media" matches.
                        if (properties.Contains("MediaType") && drive["MediaType"] != null && drive["MediaType"].ToString().ToLower().Contains("fixed"))
                        {
                            if (properties.Contains("SerialNumber") && drive["SerialNumber"] != null)
                            {
                                result = drive["SerialNumber"].ToString();
                                // The loop stops at the first fixed drive that gives a value, so
                                // later drives are never examined.
                                break;
                            }
                            else if (properties.Contains("Size") && drive["Size"] != null)
                            {
                                // Size and model are joined with no separator, so a size of
                                // 500107862016 with model M yields "500107862016M".
                                result = drive["Size"].ToString();

                                if (properties.Contains("Model") && drive["Model"] != null)
                                {
                                    result += drive["Model"].ToString();
                                }
                                
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                ;
            }

            if (result == null)
            {
                result = "Alex was here!";
            }

            return result;
        }
    }
}
