/*
 * Reads one employer's header from a fixed-layout company file. After a 1384-byte skip it takes
 * the company name, four address lines, the registration number and a one-character pay frequency,
 * each at a fixed width with single-byte separators. It keeps its own static stream and end flag,
 * separate from Employee's, and the helpers depend on ReadCompany having opened that stream.
 */
using System;
using System.Text;
using System.IO;

namespace Belvovan.QuickPayTPMImport
{
    public class Employer
    {
        private static readonly char[] TrimChars = { ' ', '\r', '\n', '\0' };
        private static FileStream _fileStream;
        private static bool _isEndOfFile;
        public string Name { get; set; }
        public string RegNumber { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressLine4 { get; set; }
        public string Eircode { get; set; }
        public string Frequency { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }

        /// <summary>
        /// A missing file leaves every property null, and Employee.ReadEmployees then treats the
        /// null frequency as Monthly. Eircode, Email and PhoneNumber are not filled here.
        /// </summary>
        internal void ReadCompany(string companyFile)
        {
            if (File.Exists(companyFile))
            {
                _fileStream = new FileStream(companyFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                SkipBytes(1384);
                //Company Name
                Name = ReadString(43);
                SkipBytes(1);
                //Address Line1
                AddressLine1 = ReadString(30);
                SkipBytes(1);
                //Address Line2
                AddressLine2 = ReadString(30);
                SkipBytes(1);
                //Address Line3
                AddressLine3 = ReadString(30);
                SkipBytes(1);
                //Address Line4
                AddressLine4 = ReadString(30);
                SkipBytes(1);
                //RegNumber
                RegNumber = ReadString(9);
                // Skips to offset 1572, where the frequency code sits.
                SkipBytes(11);
                Frequency = ReadString(1);

                _fileStream.Close();
            }
        }

        /// <summary>
        /// Same trimming rule as Employee.ReadString: a blank field comes back as null.
        /// </summary>
        public static string ReadString(int length)
        {
            var bytes = ReadBytes(length);
            var fieldText = Encoding.Default.GetString(bytes);
            if (!string.IsNullOrEmpty(fieldText))
                fieldText = fieldText.Trim(TrimChars);

            if (!string.IsNullOrEmpty(fieldText))
                return fieldText;
            return null;
        }

        public static byte[] ReadBytes(int length)
        {
            var bytes = new byte[length];
            _fileStream.Read(bytes, 0, length);
            _isEndOfFile = _fileStream.Position >= _fileStream.Length;
            return bytes;
        }

        private static void SkipBytes(int length)
        {
            _fileStream.Seek(length, SeekOrigin.Current);
            _isEndOfFile = _fileStream.Position >= _fileStream.Length;
        }
    }
}
