/*
 * Keeps a licence as a start time, a licence type, a key and a reference, and turns it to and from
 * an encrypted Base64 string. ToString writes the fields as URL-escaped name=value pairs joined by
 * '&' and encrypts them, and Read decrypts and parses them back, checking them against a supplied
 * list of LicenceType values. Both paths derive the same AES key and IV from the static UUID,
 * ProductName and ProductVersionMajor, so these must be set before either is first called. Expiry
 * is judged by comparing the elapsed ticks with the type's optional duration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.OSX.Support
{
    public class Licence
    {
        /// <summary>
        /// Every stored tick count is an offset from this fixed date, so Ticks values are smaller
        /// than raw DateTime ticks and must have TickBase added back before use as a DateTime.
        /// </summary>
        internal static readonly long TickBase = new DateTime(1980, 11, 5).Ticks;

        /// <summary>
        /// Once set, this flag stays true: the IsExpired getter only ever sets it to true, and Read
        /// restores it from the serialized string.
        /// </summary>
        private bool _isExpired;

        public long Ticks { get; internal set; }
        public LicenceType Type { get; set; }
        public string Key { get; set; }
        public string Reference { get; set; }

        public static string UUID { get; set; }
        public static string ProductName { get; set; }
        public static string ProductVersionMajor { get; set; }
        private static string Salt { get; set; } = "SALT_PLACEHOLDER";

        public DateTime DateTime => new DateTime(TickBase + Ticks);

        public bool IsExpired
        {
            // A null Type.Ticks means the type never expires. The assignment inside the expression
            // latches the result, so an expired licence stays expired even if the clock is later
            // turned back.
            get { return _isExpired || (_isExpired = (Type.Ticks != null && TicksNow() > Ticks + Type.Ticks)); }
            set { _isExpired = value; }
        }

        public Licence(LicenceType type) : this(TicksNow(), type, type.DefaultKey, type.DefaultReference)
        {
        }

        public Licence(LicenceType type, string key, string reference) : this(TicksNow(), type, key, reference)
        {
        }

        public Licence(long ticks, LicenceType type, string key, string reference)
        {
            Ticks = ticks;
            Type = type;
            Key = key;
            Reference = reference;
        }

        /// <summary>
        /// Rounds partial days up. For example, 1.5 days left gives Days 1, returned as 2; 0.2 days
        /// left gives 1; any time at or past the end gives 0. A type with no duration gives
        /// int.MaxValue.
        /// </summary>
        public int GetNumberOfDaysRemaining()
        {
            if (Type.Ticks == null) return int.MaxValue;
            var result = new DateTime(Ticks + TickBase + Type.Ticks.Value).Subtract(DateTime.Now);
            return result.Ticks <= 0 ? 0 : result.Days + 1;
        }

        public static long TicksNow()
        {
            return DateTime.Now.Ticks - TickBase;
        }

        /// <summary>
        /// Reading !_isExpired before the getter matters: the getter latches the flag, so this
        /// returns true only on the first call after expiry is detected and false on later calls.
        /// </summary>
        public bool IsExpiredForFirstTime()
        {
            return !_isExpired && IsExpired;
        }

        public override string ToString()
        {
            // The IsExpired pair is added only from the stored flag, not the property, so expiry
            // not yet detected by the getter is not written.
            return Encrypt($"{nameof(Ticks)}={Uri.EscapeDataString(Ticks.ToString(CultureInfo.InvariantCulture))}&" +
                           $"TypeIdentifier={Uri.EscapeDataString(Type.Identifier)}&{nameof(Key)}={Uri.EscapeDataString(Key)}&" +
                           $"{nameof(Reference)}={Uri.EscapeDataString(Reference)}" +
                           $"{(_isExpired ? $"&{nameof(IsExpired)}=true" : null)}");
        }

        private static string _encryptionPassword;
        /// <summary>
        /// Built once and cached; later changes to UUID, ProductName or ProductVersionMajor do not
        /// alter it. Throws ArgumentNullException if any of them is null on first use.
        /// </summary>
        private static string EncryptionPassword
        {
            get
            {
                if (string.IsNullOrEmpty(_encryptionPassword))
                {
                    if (UUID == null) throw new ArgumentNullException(nameof(UUID));
                    if (ProductName == null) throw new ArgumentNullException(nameof(ProductName));
                    if (ProductVersionMajor == null) throw new ArgumentNullException(nameof(ProductVersionMajor));
                    _encryptionPassword = (ProductName + ProductVersionMajor + UUID).ToBase32String();
                }
                return _encryptionPassword;
            }
        }

        private static string Encrypt(string plainText)
        {
            if (string.IsNullOrEmpty(plainText)) throw new ArgumentNullException(nameof(plainText));
            RijndaelManaged cipher = null;
            try
            {
                // Same password and salt give the same key and IV every time, so identical plain
                // text always encrypts to the same string.
                var key = new Rfc2898DeriveBytes(EncryptionPassword, Encoding.UTF8.GetBytes(Salt));
                cipher = new RijndaelManaged();
                // Key bytes must be read before IV bytes, in the same order as in Decrypt. With
                // RijndaelManaged defaults this takes 32 key bytes then 16 IV bytes.
                cipher.Key = key.GetBytes(cipher.KeySize / 8);
                cipher.IV = key.GetBytes(cipher.BlockSize / 8);
                var encryptor = cipher.CreateEncryptor(cipher.Key, cipher.IV);
                using (var cryptoStream = new MemoryStream())
                {
                    using (var encrypt = new CryptoStream(cryptoStream, encryptor, CryptoStreamMode.Write))
                    {
                        using (var sw = new StreamWriter(encrypt))
                        {
                            sw.Write(plainText);
                        }
                    }
                    // The CryptoStream is disposed before this line, which writes the final padded
                    // block; reading the array earlier would lose it.
                    return Convert.ToBase64String(cryptoStream.ToArray());
                }
            }
            finally
            {
                cipher?.Clear();
            }
        }

        private static string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText)) throw new ArgumentNullException(nameof(cipherText));
            RijndaelManaged cipher = null;
            try
            {
                // Must match Encrypt exactly, including the order of the two GetBytes calls, or
                // decryption fails or yields garbage.
                var key = new Rfc2898DeriveBytes(EncryptionPassword, Encoding.UTF8.GetBytes(Salt));
                cipher = new RijndaelManaged();
                cipher.Key = key.GetBytes(cipher.KeySize / 8);
                cipher.IV = key.GetBytes(cipher.BlockSize / 8);
                var decryptor = cipher.CreateDecryptor(cipher.Key, cipher.IV);
                var buffer = Convert.FromBase64String(cipherText);
                using (var stream = new MemoryStream(buffer))
                {
                    using (var cryptoStream = new CryptoStream(stream, decryptor, CryptoStreamMode.Read))
                    {
                        using (var sr = new StreamReader(cryptoStream))
                        {
                            return sr.ReadToEnd();
                        }
                    }
                }
            }
            finally
            {
                cipher?.Clear();
            }
        }

        public static Licence Read(string licenceString, List<LicenceType> licenceTypes)
        {
            var rawText = Decrypt(licenceString);
            // A key that appears twice makes ToDictionary throw.
            var dict = rawText.Split('&').Select(e => e.Split('=')).Where(e => e.Length > 0).
                ToDictionary(keyAndValue => keyAndValue[0].Trim(), keyAndValue => Uri.UnescapeDataString(keyAndValue[1].Trim()));
            long ticks;
            // Missing fields or a non-numeric Ticks value reject the whole string with a plain
            // Exception.
            if (!dict.ContainsKey("Ticks") || !long.TryParse(dict["Ticks"], out ticks) ||
                !dict.ContainsKey("TypeIdentifier") || !dict.ContainsKey(nameof(Key)) || !dict.ContainsKey(nameof(Reference)))
                throw new Exception(@"Invalid license");
            var typeIdentifier = dict["TypeIdentifier"];
            var key = dict[nameof(Key)];
            var reference = dict[nameof(Reference)];
            var isExpired = dict.ContainsKey(nameof(IsExpired));
            // A start time later than now is reduced to now, so the remaining time can never
            // exceed the type's full duration.
            if (ticks > TicksNow()) ticks = TicksNow();
            // Identifier matching is ordinal, so case differences do not match.
            var licenceType = licenceTypes.FirstOrDefault(e => string.CompareOrdinal(typeIdentifier, e.Identifier) == 0);
            // An unknown type, a missing required key or reference, or a value failing its
            // case-insensitive format pattern sends the licence to the default type rather than
            // throwing. First throws if no type in the list is marked IsDefault.
            if (licenceType == null || licenceType.IsKeyRequired && key.Length == 0 ||
                !string.IsNullOrEmpty(licenceType.KeyFormat) && key.Length > 0 &&
                !Regex.IsMatch(key, licenceType.KeyFormat, RegexOptions.IgnoreCase) ||
                licenceType.IsReferenceRequired && reference.Length == 0 ||
                !string.IsNullOrEmpty(licenceType.ReferenceFormat) && reference.Length > 0 &&
                !Regex.IsMatch(reference, licenceType.ReferenceFormat, RegexOptions.IgnoreCase))
                licenceType = licenceTypes.First(e => e.IsDefault);
            // The original key and reference are kept even when the type fell back to the default.
            return new Licence(ticks, licenceType, dict["Key"], dict["Reference"]) { _isExpired = isExpired };
        }
    }

    public class LicenceRestrictionException : Exception
    {
        public LicenceRestrictionException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Describes one kind of licence: whether a key and reference are needed, the regex each must
    /// match, and an optional duration in ticks, where null means no expiry.
    /// </summary>
    public class LicenceType
    {
        public string Identifier { get; set; }
        public string Name { get; set; }
        public bool IsKeyRequired { get; set; }
        public string KeyFormat { get; set; }
        public bool IsReferenceRequired { get; set; }
        public string ReferenceFormat { get; set; }
        public long? Ticks { get; set; }
        public bool IsDefault { get; set; }
        public string DefaultKey { get; set; }
        public string DefaultReference { get; set; }

        public string KeyInvalidMessage { get; set; }
        public string KeyInvalidAdditionalInformation { get; set; }
        public string ReferenceValidationMessage { get; set; }
        public string ReferenceValidationAdditionalInformation { get; set; }
        public string KeyReferencePairNotAcceptedMessage { get; set; }
        public string KeyReferencePairNotAcceptedAdditionalInformation { get; set; }
        public string KeyExpiredMessage { get; set; }
        public string KeyExpiredAdditionalInformation { get; set; }

        public LicenceType(string identifier, string name, bool isKeyRequired, string keyFormat, bool isReferenceRequired,
            string referenceFormat, long? ticks, bool isDefault)
        {
            Identifier = identifier;
            Name = name;
            IsKeyRequired = isKeyRequired;
            KeyFormat = keyFormat;
            IsReferenceRequired = isReferenceRequired;
            ReferenceFormat = referenceFormat;
            Ticks = ticks;
            IsDefault = isDefault;
            // Empty defaults give Licence(LicenceType) empty, non-null key and reference strings,
            // which the URL escaping in ToString needs.
            DefaultKey = string.Empty;
            DefaultReference = string.Empty;
        }
    }
}
