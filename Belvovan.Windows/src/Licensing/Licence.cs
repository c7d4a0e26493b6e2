/*
 * Holds a licence's state and converts it to and from an encrypted string. ToString escapes the
 * fields into name=value pairs joined by '&' and encrypts them. Read decrypts such a string,
 * checks the pairs and resolves the type among those given. Encryption uses Rijndael with a key
 * and IV derived from a password formed once per process from the entry assembly's name and major
 * version and a fixed disk's identity, so a string decodes only where the same password is formed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using Belvovan.Utilities;

namespace Belvovan.Windows.Licensing
{
    public class Licence
    {
        /// <summary>
        /// UTC ticks when the licence period began. Activate and Deactivate reset it to now, and
        /// Read pulls a future value back to now.
        /// </summary>
        public long Ticks { get; internal set; }
        public LicenceType Type { get; set; }
        public string Key { get; set; }
        public string Reference { get; set; }
        public DateTime? InstallationDate { get; set; }

        /// <summary>
        /// Once set, only Activate or Deactivate clears it; ToString writes it out.
        /// </summary>
        private bool _isMarkedAsExpired;

        public Licence(LicenceType type)
            : this(DateTime.UtcNow.Ticks, type, string.Empty, string.Empty, false) { }

        public Licence(long ticks, LicenceType type, string key, string reference, bool isExpired)
        {
            Ticks = ticks;
            Type = type;
            Key = key;
            Reference = reference;
            _isMarkedAsExpired = isExpired;
        }
        
        /// <summary>
        /// A null Type.Ticks means no end and returns int.MaxValue. Otherwise any part day left
        /// counts as a whole day: 36 hours left gives ts.Days 1 and returns 2, and an end at or
        /// before now returns 0.
        /// </summary>
        public int GetNumberOfDaysRemaining()
        {
            if (Type.Ticks == null)
            {
                return int.MaxValue;
            }
            var ts = DateTimeUtilities.Utc(Ticks + Type.Ticks.Value).Subtract(
                DateTime.UtcNow);
            if (ts.Ticks <= 0)
            {
                return 0;
            }
            return ts.Days + 1;
        }

        public bool IsExpired()
        {
            if (_isMarkedAsExpired)
            {
                return true;
            }

            // With a null Type.Ticks the lifted sum is null and the comparison is false, so such a
            // licence is never marked expired here. A true result is kept.
            _isMarkedAsExpired = DateTime.UtcNow.Ticks > Ticks + Type.Ticks;

            return _isMarkedAsExpired;
        }
        
        public bool IsExpiredForFirstTime()
        {
            // True only on the call that first sets the flag, since the flag is read before
            // IsExpired can set it.
            return !_isMarkedAsExpired && IsExpired();
        }

        public override string ToString()
        {
            // Escaping keeps an '&' or '=' inside a key or reference from breaking Read's
            // splitting. The IsExpired pair appears only when flagged; a null format argument adds
            // nothing.
            return Encrypt(string.Format("{0}={1}&{2}={3}&{4}={5}&{6}={7}{8}",
                                         "Ticks",
                                         Uri.EscapeDataString(Ticks.ToString(CultureInfo.InvariantCulture)),
                                         "TypeIdentifier",
                                         Uri.EscapeDataString(Type.Name),
                                         "Key",
                                         Uri.EscapeDataString(Key),
                                         "Reference",
                                         Uri.EscapeDataString(Reference),
                                         _isMarkedAsExpired ? "&IsExpired=true" : null));
        }

        /// <summary>
        /// Starts a fresh period now under the given type and clears the expired flag.
        /// </summary>
        internal void Activate(LicenceType licenceType, string key, string reference)
        {
            Type = licenceType;
            Key = key;
            Reference = reference;
            Ticks = DateTime.UtcNow.Ticks;
            _isMarkedAsExpired = false;
        }

        internal void Deactivate(LicenceType rollbackLicenceType)
        {
            // Returns to the given type with no key or reference and restarts the period now.
            Type = rollbackLicenceType;
            Key = string.Empty;
            Reference = string.Empty;
            Ticks = DateTime.UtcNow.Ticks;
            _isMarkedAsExpired = false;
        }

        private static string _encryptionPassword;
        /// <summary>
        /// Formed on first use and cached for the process. The machine part comes from WMI: the
        /// first disk drive whose MediaType contains fixed and that has a SerialNumber supplies it,
        /// or failing that its Size with any Model appended. Any WMI failure is ignored.
        /// </summary>
        private static string EncryptionPassword
        {
            get
            {
                if (string.IsNullOrEmpty(_encryptionPassword))
                {
                    var appName = new AssemblyName(Assembly.GetEntryAssembly().FullName);
                    string serialNumber = null;
                    try
                    {
                        using (var diskDriveSearcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive"))
                        {
                            foreach (System.Management.ManagementObject diskDriveManagementObject in diskDriveSearcher.Get())
                            {
                                var propertyNames = diskDriveManagementObject.Properties.Cast<System.Management.PropertyData>().Select(e => e.Name).ToList();
                                if (propertyNames.Contains("MediaType") && diskDriveManagementObject["MediaType"] != null && diskDriveManagementObject["MediaType"].ToString().ToLower().Contains("fixed"))
                                {
                                    if (propertyNames.Contains("SerialNumber") && diskDriveManagementObject["SerialNumber"] != null)
                                    {
                                        serialNumber = diskDriveManagementObject["SerialNumber"].ToString();
                                        break;
                                    }
                                    if (propertyNames.Contains("Size") && diskDriveManagementObject["Size"] != null)
                                    {
                                        serialNumber = diskDriveManagementObject["Size"].ToString();
                                        if (propertyNames.Contains("Model") && diskDriveManagementObject["Model"] != null)
                                        {
                                            serialNumber += diskDriveManagementObject["Model"].ToString();
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    catch { }

                    // With no disk value a constant is used, so a password is still formed.
                    if (serialNumber == null)
                    {
                        serialNumber = "Alex was here!";
                    }

                    _encryptionPassword = (appName.Name + appName.Version.Major + serialNumber).ToBase32String();
                }
                return _encryptionPassword;
            }
        }

        /// <summary>
        /// Null or empty input throws. Key and IV are read in turn from one Rfc2898DeriveBytes
        /// stream over the password and a constant salt: 32 bytes, then 16, at RijndaelManaged's
        /// default sizes. Because both are fixed per password, equal plaintexts give equal
        /// ciphertexts. The output is Base64.
        /// </summary>
        private static string Encrypt(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                throw new ArgumentNullException("plainText");
            }

            string outStr;
            RijndaelManaged rijndael = null;

            try
            {
                var key = new Rfc2898DeriveBytes(EncryptionPassword, Encoding.UTF8.GetBytes("SALT_PLACEHOLDER"));

                rijndael = new RijndaelManaged();
                rijndael.Key = key.GetBytes(rijndael.KeySize / 8);
                rijndael.IV = key.GetBytes(rijndael.BlockSize / 8);

                var encryptor = rijndael.CreateEncryptor(rijndael.Key, rijndael.IV);

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        // Disposing the writer closes the CryptoStream, which writes the final
                        // padded block before ToArray reads the buffer. ToArray still works on a
                        // closed MemoryStream.
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                    }

                    outStr = Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
            finally
            {
                if (rijndael != null)
                {
                    // Clears the key material whether or not encryption succeeded.
                    rijndael.Clear();
                }
            }

            return outStr;
        }

        /// <summary>
        /// Reverses Encrypt with the same derived key and IV. Input that is not Base64 throws
        /// FormatException, and text from another password normally fails with a
        /// CryptographicException at the padding check.
        /// </summary>
        private static string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                throw new ArgumentNullException("cipherText");
            }

            RijndaelManaged rijndael = null;

            try
            {
                var key = new Rfc2898DeriveBytes(EncryptionPassword, Encoding.UTF8.GetBytes("SALT_PLACEHOLDER"));

                rijndael = new RijndaelManaged();
                rijndael.Key = key.GetBytes(rijndael.KeySize / 8);
                rijndael.IV = key.GetBytes(rijndael.BlockSize / 8);

                var decryptor = rijndael.CreateDecryptor(rijndael.Key, rijndael.IV);

                byte[] bytes = Convert.FromBase64String(cipherText);

                using (MemoryStream msDecrypt = new MemoryStream(bytes))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            return srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            finally
            {
                if (rijndael != null)
                {
                    rijndael.Clear();
                }
            }
        }

        internal static Licence Read(string licenceString, List<LicenceType> licenceTypes)
        {
            var decrypted = Decrypt(licenceString);
            // Pairs are split on '&' then '='. Names are trimmed, values are trimmed and
            // unescaped, and a repeated name makes ToDictionary throw.
            var keyAndValues = decrypted.Split('&')
                                        .Select(e => e.Split('='))
                                        .Where(e => e.Length != 0)
                                        .ToDictionary(keyAndValue => keyAndValue[0].Trim(),
                                                      keyAndValue => Uri.UnescapeDataString(keyAndValue[1].Trim()));
            long ticks;
            // All four pairs must be present and Ticks must parse as a long. IsExpired counts by
            // its presence alone.
            if (!keyAndValues.ContainsKey("Ticks")
                || !long.TryParse(keyAndValues["Ticks"], out ticks)
                || !keyAndValues.ContainsKey("TypeIdentifier")
                || !keyAndValues.ContainsKey("Key")
                || !keyAndValues.ContainsKey("Reference"))
            {
                throw new Exception("Invalid licence.");
            }

            var typeIdentifier = keyAndValues["TypeIdentifier"];
            var key = keyAndValues["Key"];
            var reference = keyAndValues["Reference"];
            var isExpired = keyAndValues.ContainsKey("IsExpired");

            // A start later than the clock is treated as starting now.
            if (ticks > DateTime.UtcNow.Ticks)
            {
                ticks = DateTime.UtcNow.Ticks;
            }

            // Names match ordinally. Formats are case-insensitive patterns that match anywhere in
            // the value unless anchored, and an empty key or reference is checked only against the
            // Required flags. Any failure switches to the first IsDefault type, which must exist
            // or First throws; the stored key and reference are kept.
            var type = licenceTypes.FirstOrDefault(e => string.Equals(typeIdentifier, e.Name, StringComparison.Ordinal));
            if (type == null
                || (type.IsKeyRequired && key.Length == 0)
                || (!string.IsNullOrEmpty(type.KeyFormat) && key.Length > 0 && !Regex.IsMatch(key, type.KeyFormat, RegexOptions.IgnoreCase))
                || (type.IsReferenceRequired && reference.Length == 0)
                || (!string.IsNullOrEmpty(type.ReferenceFormat) && reference.Length > 0 && !Regex.IsMatch(reference, type.ReferenceFormat, RegexOptions.IgnoreCase)))
            {
                type = licenceTypes.First(e => e.IsDefault);
            }

            return new Licence(ticks, type, keyAndValues["Key"], keyAndValues["Reference"], isExpired);
        }
    }
}
