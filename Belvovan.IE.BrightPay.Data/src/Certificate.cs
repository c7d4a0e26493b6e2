/*
 * Models a certificate file and its metadata, and raises a change notification whenever a property
 * value actually changes. The constructor takes an optional path, derives a display name from it
 * and checks that the file exists and can be classified as a certificate. Open then loads the file
 * with a password, rejects it if it has no private key, and reads the issuer, validity dates,
 * serial number, thumbprint and signature algorithm. Close forgets the password unless remembering
 * was requested. ToDictionary and FromDictionary persist only the properties not marked
 * IgnoreDataMember, and include the AES-encrypted password only when remembering is on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Annotations;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    public class Certificate : INotifyPropertyChanged
    {
        private string _filePath;
        private bool _isValid;
        private string _name;
        private CertificateType _type;
        private string _tain;
        private bool _isDefault;
        private string _password;
        private string _issuer;
        private DateTime _validFromDate;
        private DateTime _expiryDate;
        private string _serialNumber;
        private string _thumbprint;
        private string _signatureAlgorithm;
        /// <summary>
        /// This is not a property, so it is never persisted directly. FromDictionary rebuilds it
        /// from whether EncryptedPassword is present, and it decides both what Close clears and
        /// whether ToDictionary writes the encrypted password.
        /// </summary>
        private bool _isRememberPassword;

        public event PropertyChangedEventHandler PropertyChanged;

        public string FilePath
        {
            get => _filePath;
            set
            {
                if (value == _filePath) return;
                _filePath = value;
                OnPropertyChanged();
            }
        }

        [IgnoreDataMember]
        public bool IsValid
        {
            get => _isValid;
            set
            {
                if (value == _isValid) return;
                _isValid = value;
                OnPropertyChanged();
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                if (value == _name) return;
                _name = value;
                OnPropertyChanged();
            }
        }

        public CertificateType Type
        {
            get => _type;
            set
            {
                if (value == _type) return;
                _type = value;
                OnPropertyChanged();
            }
        }

        public string Tain
        {
            get => _tain;
            set
            {
                if (value == _tain) return;
                _tain = value;
                OnPropertyChanged();
            }
        }

        public bool IsDefault
        {
            get => _isDefault;
            set
            {
                if (value == _isDefault) return;
                _isDefault = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is the persisted form of Password: the Password setter writes it and the Password
        /// getter decrypts it lazily. Setting it directly raises no notification and leaves any
        /// cached clear password unchanged.
        /// </summary>
        public string EncryptedPassword { get; set; }

        [IgnoreDataMember]
        public string Password
        {
            // Decrypts on the first read and caches the result in _password. A blank
            // EncryptedPassword yields null, and while the cache is null, decryption is attempted
            // again on every read.
            get => _password ?? (_password = string.IsNullOrWhiteSpace(EncryptedPassword) ? null : DecryptPassword(EncryptedPassword, "PASSWORD_KEY_PLACEHOLDER"));
            set
            {
                if (value == _password) return;
                _password = value;
                // Keeps the encrypted copy in step with the clear one. Null or empty clears it, so
                // clearing Password also removes the password from what ToDictionary writes.
                EncryptedPassword = string.IsNullOrEmpty(_password) ? null : EncryptPassword(_password, "PASSWORD_KEY_PLACEHOLDER");
                OnPropertyChanged();
            }
        }

        [IgnoreDataMember]
        public string Issuer
        {
            get => _issuer;
            set
            {
                if (value == _issuer) return;
                _issuer = value;
                OnPropertyChanged();
            }
        }

        [IgnoreDataMember]
        public DateTime ValidFromDate
        {
            get => _validFromDate;
            set
            {
                if (value.Equals(_validFromDate)) return;
                _validFromDate = value;
                OnPropertyChanged();
            }
        }

        public DateTime ExpiryDate
        {
            get => _expiryDate;
            set
            {
                if (value.Equals(_expiryDate)) return;
                _expiryDate = value;
                OnPropertyChanged();
            }
        }

        [IgnoreDataMember]
        public string SerialNumber
        {
            get => _serialNumber;
            set
            {
                if (value == _serialNumber) return;
                _serialNumber = value;
                OnPropertyChanged();
            }
        }

        public string Thumbprint
        {
            get => _thumbprint;
            set
            {
                if (value == _thumbprint) return;
                _thumbprint = value;
                OnPropertyChanged();
            }
        }

        [IgnoreDataMember]
        public string SignatureAlgorithm
        {
            get => _signatureAlgorithm;
            set
            {
                if (value == _signatureAlgorithm) return;
                _signatureAlgorithm = value;
                OnPropertyChanged();
            }
        }

        public Certificate() : this(null, CertificateType.Employer)
        {
        }

        public Certificate(CertificateType type) : this(null, type)
        {
        }

        public Certificate(string filePath) : this(filePath, CertificateType.Employer)
        {
        }

        public Certificate(string filePath, CertificateType type)
        {
            FilePath = filePath;
            Type = type;

            // Name and validity are set only when a path is given; the parameterless and type-only
            // constructors leave them at their defaults.
            if (!string.IsNullOrEmpty(filePath))
            {
                var fileName = Path.GetFileNameWithoutExtension(filePath);
                // The display name is the file name without its extension, passed through
                // SubstringBefore on '$' when the name contains one and otherwise kept whole; for
                // example, C:\certs\Acme.p12 gives Acme.
                Name = fileName.IndexOf('$') > -1 ? fileName.SubstringBefore("$", StringComparison.Ordinal) : fileName;
                CheckIsValid();
            }
        }

        /// <summary>
        /// Checks only that the file exists and that its content type can be read. It never tries
        /// the password, so IsValid can be true here and still become false in Open.
        /// </summary>
        public void CheckIsValid()
        {
            if (string.IsNullOrEmpty(FilePath) || !File.Exists(FilePath))
            {
                IsValid = false;
                return;
            }
            if (!IsCertificate(FilePath))
            {
                IsValid = false;
                return;
            }

            IsValid = true;
        }

        public bool Open(string password, bool isRememberPassword)
        {
            // The password is stored and encrypted before it is tried, so a rejected password
            // still remains in Password after Open returns false.
            Password = password;
            _isRememberPassword = isRememberPassword;

            X509Certificate2 cert;
            try
            {
                // This throws on a wrong password or an unreadable file, and any exception marks
                // the certificate invalid.
                cert = GetX509Certificate(FilePath, Password);
            }
            catch (Exception)
            {
                IsValid = false;
                return false;
            }

            // A certificate that loads but has no private key is still rejected.
            if (!cert.HasPrivateKey)
            {
                IsValid = false;
                return false;
            }

            try
            {
                Issuer = cert.GetNameInfo(X509NameType.SimpleName, true);
                ValidFromDate = cert.NotBefore;
                ExpiryDate = cert.NotAfter;
                SerialNumber = cert.SerialNumber;
                Thumbprint = cert.Thumbprint;
                SignatureAlgorithm = cert.SignatureAlgorithm.FriendlyName;
            }
            catch (Exception)
            {
                IsValid = false;
                return false;
            }

            IsValid = true;
            return true;
        }

        public void Close()
        {
            // Clearing Password also clears EncryptedPassword through its setter, while loaded
            // details such as Issuer and Thumbprint stay set.
            if (!_isRememberPassword)
            {
                Password = null;
            }
        }

        public Dictionary<string, object> ToDictionary()
        {
            var dictionary = new Dictionary<string, object>();

            // Only properties without IgnoreDataMember are written: FilePath, Name, Type, Tain,
            // IsDefault, EncryptedPassword, ExpiryDate and Thumbprint.
            foreach (var propertyInfo in typeof(Certificate).GetProperties().Where(e => !Attribute.IsDefined(e, typeof(IgnoreDataMemberAttribute))))
            {
                // EncryptedPassword is skipped unless the password is to be remembered.
                if (!string.Equals(propertyInfo.Name, "EncryptedPassword", StringComparison.Ordinal) || _isRememberPassword)
                {
                    dictionary[propertyInfo.Name] = typeof(Certificate).GetProperty(propertyInfo.Name)?.GetValue(this);
                }
            }
            return dictionary;
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // propertyName is filled in by CallerMemberName, so each setter reports its own
            // property name.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public static Certificate FromDictionary(Dictionary<string, object> dictionary)
        {
            try
            {
                // Starts from the parameterless constructor, so Type is Employer unless the
                // dictionary sets it.
                var certificate = new Certificate();
                foreach (var key in dictionary.Keys)
                {
                    // Unknown keys are ignored. A value of the wrong type makes SetValue throw,
                    // and the catch below turns that, like a null dictionary, into a null result.
                    var propertyInfo = typeof(Certificate).GetProperty(key);
                    if (propertyInfo != null)
                    {
                        propertyInfo.SetValue(certificate, dictionary[key]);
                    }
                }
                // Remembering is inferred from the data: a saved encrypted password means it was
                // remembered when the dictionary was written.
                certificate._isRememberPassword = !string.IsNullOrEmpty(certificate.EncryptedPassword);
                certificate.CheckIsValid();
                return certificate;
            }
            catch
            {
                return null;
            }
        }

        public static bool IsCertificate(string filePath)
        {
            try
            {
                // The call is made only for its exception: any file it cannot classify counts as
                // not a certificate.
                X509Certificate2.GetCertContentType(filePath);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public static bool IsPasswordCorrect(string filePath, string password)
        {
            try
            {
                // Loads and discards the certificate, only to learn whether the password opens it.
                GetX509Certificate(filePath, password);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public static X509Certificate2 GetX509Certificate(string filePath, string password)
        {
            string hashedPassword;
            using (var md5 = MD5.Create())
            {
                // The file is opened not with the typed password but with the Base64 MD5 hash of
                // its ISO-8859-1 bytes, which is always 24 characters long. Characters outside
                // that code page are replaced before hashing, and a null password throws here.
                hashedPassword = Convert.ToBase64String(md5.ComputeHash(Encoding.GetEncoding("iso-8859-1").GetBytes(password)));
            }
            return new X509Certificate2(filePath, hashedPassword);
        }

        private static string EncryptPassword(string clearText, string key)
        {
            // The text is encoded as UTF-16, and DecryptPassword mirrors this when it turns the
            // bytes back into a string.
            var clearBytes = Encoding.Unicode.GetBytes(clearText);
            using (var aes = Aes.Create())
            {
                // Key and IV come from one PBKDF2 stream in a fixed order, 32 bytes then 16.
                // DecryptPassword must repeat the same key text, salt and order, or stored
                // passwords can no longer be decrypted.
                var pdb = new Rfc2898DeriveBytes(key, new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c });
                aes.Key = pdb.GetBytes(32);
                aes.IV = pdb.GetBytes(16);
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(clearBytes, 0, clearBytes.Length);
                        // Closing the CryptoStream flushes the final padded block before the
                        // buffer is read.
                        cs.Close();
                    }
                    clearText = Convert.ToBase64String(ms.ToArray());
                }
            }

            return clearText;
        }

        private static string DecryptPassword(string cipherText, string key)
        {
            // Spaces are read as '+', so text in which '+' became a space still decodes. Other
            // malformed Base64, or a wrong key, throws to the caller, here the Password getter.
            cipherText = cipherText.Replace(" ", "+");
            var cipherBytes = Convert.FromBase64String(cipherText);
            using (var aes = Aes.Create())
            {
                var pdb = new Rfc2898DeriveBytes(key, new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c });
                aes.Key = pdb.GetBytes(32);
                aes.IV = pdb.GetBytes(16);
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(cipherBytes, 0, cipherBytes.Length);
                        cs.Close();
                    }
                    cipherText = Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return cipherText;
        }
    }
}
