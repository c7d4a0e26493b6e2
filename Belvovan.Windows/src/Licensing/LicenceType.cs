/*
 * Describes one kind of licence for Licence to apply: its name, whether a key and reference must
 * be present and which patterns they must match, and an optional lifetime. It also marks whether
 * it is the fallback used when a stored licence fails its type's rules, and holds message texts
 * for each kind of rejection.
 */
namespace Belvovan.Windows.Licensing
{
    public class LicenceType
    {
        public string Name { get; set; }
        public bool IsKeyRequired { get; set; }
        public string KeyFormat { get; set; }
        public bool IsReferenceRequired { get; set; }
        public string ReferenceFormat { get; set; }
        /// <summary>
        /// Null means the licence never expires; otherwise this is the period length added to
        /// Licence.Ticks.
        /// </summary>
        public long? Ticks { get; set; }
        public bool IsDefault { get; set; }
        public string KeyInvalidMessage { get; set; }
        public string KeyInvalidAdditionalInformation { get; set; }
        public string ReferenceInvalidMessage { get; set; }
        public string ReferenceInvalidAdditionalInformation { get; set; }
        public string KeyReferencePairInvalidMessage { get; set; }
        public string KeyReferencePairInvalidAdditionalInformation { get; set; }
        public string KeyExpiredMessage { get; set; }
        public string KeyExpiredAdditionalInformation { get; set; }

        public LicenceType(string name)
            : this(name, false, null, false, null) { }

        /// <summary>
        /// A key is required exactly when a non-empty format is given; the reference is not
        /// required.
        /// </summary>
        public LicenceType(string name, string keyFormat)
            : this(name, !string.IsNullOrEmpty(keyFormat), keyFormat, false, null) { }

        public LicenceType(string name, string keyFormat, string referenceFormat)
            : this(name, !string.IsNullOrEmpty(keyFormat), keyFormat, !string.IsNullOrEmpty(referenceFormat), referenceFormat) { }

        public LicenceType(string name, bool isKeyRequired, string keyFormat, bool isReferenceRequired, string referenceFormat)
        {
            Name = name;
            IsKeyRequired = isKeyRequired;
            KeyFormat = keyFormat;
            IsReferenceRequired = isReferenceRequired;
            ReferenceFormat = referenceFormat;
        }
    }
}
