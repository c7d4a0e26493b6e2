using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Text.RegularExpressions;
using Belvovan.BrightPay.Cloud.Common.Constants;

namespace Belvovan.BrightPay.Cloud.Common.Services
{
    /// <summary>
    /// This file contains classes and methods for manipulating and querying text.
    /// </summary>
    public static class TextService
    {
        #region - Locals -
        //Text file size constants.
        private const long c_iBytesInTB = 1099511627776;
        /// <summary>
        /// Binary multiples, each 1024 times the one below it: 1 KB is 2^10 bytes, 1 MB 2^20, 1 GB
        /// 2^30 and 1 TB 2^40.
        /// </summary>
        private const long c_iBytesInGb = 1073741824;
        private const long c_iBytesInMb = 1048576;
        private const long c_iBytesInKb = 1024;
        #endregion

        #region - Public Methods -
        /// <summary>
        /// Encodes a string to a byte array using utf8 encoding.
        /// </summary>
        /// <param name="sString"></param>
        /// <returns></returns>
        public static Byte[] GetBytes(string sString)
        {
            return Encoding.UTF8.GetBytes(sString);
        }

        /// <summary>
        /// Converts a byte array to a string using utf-8.
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string GetString(byte[] bytes)
        {
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Converts a byte array to a string using utf-8.
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="iLength"> The number of bytes to convert in the array. </param>
        /// <returns></returns>
        public static string GetString(Byte[] bytes, int iLength)
        {
            // iLength must not exceed the array length. Only the first iLength bytes are decoded.
            return Encoding.UTF8.GetString(bytes, 0, iLength);
        }

        /// <summary>
        /// Reads a string from the given stream.
        /// </summary>
        /// <param name="stream">The stream to read from.</param>
        /// <param name="length">The number of bytes to encoded in the string.</param>
        /// <returns></returns>
        public static string ReadString(Stream stream, int length)
        {
            // Reads length bytes, or fewer if the stream ends first, then decodes them as UTF-8.
            byte[] bits = new byte[length];
            int totalRead = 0;

            // Stream.Read may return fewer bytes than asked for, so reading continues from the
            // offset reached until the buffer is full or the stream ends.
            while (totalRead < length)
            {
                int read = stream.Read(bits, totalRead, bits.Length - totalRead);
                if (read == 0) break;
                totalRead += read;
            }

            return GetString(bits, totalRead);
        }

        /// <summary>
        /// Returns the second-to-last entry of the path hierarchy, so "c:\a\b" gives "c:\a". A path
        /// with a single segment, such as "c:", gives an empty string.
        /// </summary>
        public static string GetParentFolderPath(string sPath)
        {
            List<String> hierarchy = GetPathHierarchy(sPath);

            if (hierarchy.Count() > 1)
            {
                return hierarchy[hierarchy.Count() - 2];
            }

            return String.Empty;
        }

        /// <summary>
        /// Cuts at the last backslash only, so "c:\a\f.txt" gives "c:\a". A path with no backslash,
        /// or whose only backslash is the first character, gives an empty string.
        /// </summary>
        public static string GetFolderNameForFile(string sFilePath)
        {
            string parentFolderPath = string.Empty;
            string parentFolderName = string.Empty;

            int lastSlashPos = sFilePath.LastIndexOf('\\');
            if (lastSlashPos > 0)
            {
                parentFolderPath = sFilePath.Substring(0, lastSlashPos);
            }
            else
            {
                parentFolderPath = string.Empty;//no parent
            }

            return parentFolderPath;
        }

        /// <summary>
        /// Gets the name of a folder from its path. For example, if the given path is c:\a\b\ then
        /// this function will return b
        /// </summary>
        /// <param name="sFolderPath"></param>
        /// <returns></returns>
        public static string GetFolderName(string sFolderPath)
        {
            string parentFolderPath = string.Empty;

            // Trailing slashes of both kinds are removed so "c:\a\b\" yields "b" rather than an
            // empty name. The search that follows looks only for backslashes.
            string sFolderPathTrimmed = sFolderPath.TrimEnd(new char[] { '\\', '/' });

            int lastSlashPos = sFolderPathTrimmed.LastIndexOf('\\');
            if (lastSlashPos > 0)
            {
                parentFolderPath = sFolderPathTrimmed.Substring(lastSlashPos + 1, sFolderPathTrimmed.Length - (lastSlashPos + 1));
            }
            else
            {
                parentFolderPath = sFolderPathTrimmed;
            }

            return parentFolderPath;
        }

        /// <summary>
        /// Returns a list of strings specifying the hierarchy of folders
        /// from the root to the deepest sub folder. The last item will be
        /// the given path trimmed of trailing slashes.
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        public static List<String> GetPathHierarchy(string sPath)
        {
            // Forward slashes become backslashes before splitting, so "c:/a/b/" gives "c:",
            // "c:\a", "c:\a\b".
            string sPathTrimmed = sPath.Replace("/", "\\").TrimEnd(new char[] { '\\', '/' });
            List<String> hierarchy = new List<String>();
            List<string> objParts = new List<String>(sPathTrimmed.Split(new char[] { '\\' }));

            string currentPath = String.Empty;

            foreach (string objPart in objParts)
            {
                if (currentPath == string.Empty)
                {
                    currentPath = objPart;
                }
                else
                {
                    currentPath = currentPath + @"\" + objPart;
                }
                hierarchy.Add(currentPath);
            }

            return hierarchy;
        }

        /// <summary>
        /// Gets a file's extension.
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        public static string GetExtension(string sPath)
        {
            string extension = string.Empty;

            // The last dot is used and is kept in the result, so "f.tar.gz" gives ".gz". With no
            // dot the result is empty.
            int dotPos = sPath.LastIndexOf(".");
            if (dotPos != -1)
            {
                extension = sPath.Substring(dotPos, sPath.Length - dotPos);
            }

            return extension;
        }

        /// <summary>
        /// Returns true if the given list contains the given value, case insensitive.
        /// </summary>
        /// <param name="lst">The list to check.</param>
        /// <param name="value">The value to check.</param>
        /// <returns>True if the given list contains the given value, false otherwise.</returns>
        public static bool ListContains(List<string> lst, string value)
        {
            // System.StringComparer is written in full because this class declares its own
            // StringComparer field, which would otherwise hide it. Matching follows the current
            // culture.
            return lst.Contains(value, System.StringComparer.Create(CultureInfo.CurrentCulture, true));
        }

        /// <summary>
        /// The text is UTF-8 encoded, encrypted and returned as base64 so it can be stored as text.
        /// DecryptStringAES reverses these steps and needs the same key.
        /// </summary>
        public static string EncryptStringAES(string sText, string sKey)
        {
            AesEncryptor encryptor = new AesEncryptor(sKey);
            byte[] textBytes = TextService.GetBytes(sText);
            byte[] encryptedBytes = encryptor.Encrypt(textBytes, 0, textBytes.Length);
            string encryptedBase64 = Convert.ToBase64String(encryptedBytes);
            return encryptedBase64;
        }

        public static string DecryptStringAES(string sEncryptedText, string sKey)
        {
            AesEncryptor encryptor = new AesEncryptor(sKey);
            byte[] dataBytes = Convert.FromBase64String(sEncryptedText);
            byte[] dataDecryped = encryptor.Decrypt(dataBytes, 0, dataBytes.Length);
            string sTextDecrypted = GetString(dataDecryped);
            return sTextDecrypted;
        }

        #region Standard Function Customizations

        /// <summary>
        /// Gets the appropriate name to display for an employee - from given first name, surname.
        /// </summary>
        /// <param name="sFirstName"></param>
        /// <param name="sMiddleName">unused</param>
        /// <param name="sSurname"></param>
        /// <returns></returns>
        public static string GetDisplayName(string sFirstName, string sMiddleName, string sSurname)
        {
            // sMiddleName is ignored. Blank or whitespace parts are skipped, and the final Trim
            // drops the leading space left when only a surname is given: ("", "", "Lee") gives
            // "Lee".
            StringBuilder name = new StringBuilder();

            if (!String.IsNullOrWhiteSpace(sFirstName))
                name.Append(sFirstName);
            if (!String.IsNullOrWhiteSpace(sSurname))
                name.Append(" ").Append(sSurname);

            return name.ToString().Trim();
        }

        /// <summary>
        /// Gets the appropriate display name to use on the payslip - this includes the middle name
        /// </summary>
        /// <param name="sFirstName"></param>
        /// <param name="sMiddleName"></param>
        /// <param name="sSurname"></param>
        /// <returns></returns>
        public static string GetDisplayNameForPayslip(string sFirstName, string sMiddleName, string sSurname)
        {
            // Same rules as GetDisplayName, with the middle name between: ("Ann", "Marie", "Lee")
            // gives "Ann Marie Lee".
            StringBuilder name = new StringBuilder();
            if (!String.IsNullOrWhiteSpace(sFirstName))
                name.Append(sFirstName);
            if (!String.IsNullOrWhiteSpace(sMiddleName))
                name.Append(" ").Append(sMiddleName);
            if (!String.IsNullOrWhiteSpace(sSurname))
                name.Append(" ").Append(sSurname);

            return name.ToString().Trim();
        }

        /// <summary>
        /// Gets the appropriate address line to use in reports and payslip.
        /// </summary>
        /// <param name="addressLines">List of the address lines.</param>
        /// <param name="sPostCode">String defining the postcode.</param>
        /// <param name="sCountry">String defining the country.</param>
        /// <returns>String for display address.</returns>
        public static string GetDisplayAddress(string sPostCode, string sCountry, params string[] addressLines)
        {
            // Non-blank parts are joined with ", " in this order: address lines, postcode,
            // country. ("AB1 2CD", "UK", "1 Main St", "") gives "1 Main St, AB1 2CD, UK". If every
            // part is blank the result is empty.
            StringBuilder address = new StringBuilder();

            bool hasValue = false;

            foreach (string value in addressLines)
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (hasValue) address.Append(", ");
                    address.Append(value);
                    hasValue = true;
                }
            }

            if (!string.IsNullOrWhiteSpace(sPostCode))
            {
                if (hasValue) address.Append(", ");
                address.Append(sPostCode);
                hasValue = true;
            }

            if (!string.IsNullOrWhiteSpace(sCountry))
            {
                if (hasValue) address.Append(", ");
                address.Append(sCountry);
                hasValue = true;
            }

            return address.ToString();
        }

        public static void ParseName(string sName, out string prefix, out string first, out string middle, out string last, out string suffix)
        {
            prefix = "";
            first = "";
            middle = "";
            last = "";
            suffix = "";

            // The lookbehind splits after each dot, comma or space and keeps that character at the
            // end of its part. "Dr. John Smith, Jr." splits into "Dr.", " ", "John ", "Smith,", "
            // ", "Jr." plus blanks. A trailing comma marks a surname-first name below.
            List<string> nameParts = Regex.Split(sName, @"(?<=[., ])").ToList();

            // Blank parts are removed from the end backwards, so RemoveAt does not shift entries
            // that have not been checked yet.
            for (int i = nameParts.Count - 1; i >= 0; i--)
                if (nameParts[i].Trim() == "") nameParts.RemoveAt(i);

            if (nameParts.Count > 0)
            {
                string[] possiblePrefixes = { "mr", "mrs", "ms", "dr", "miss", "sir", "madam", "mayor", "president" };
                // Dots, commas and case are ignored only for the test. The stored prefix keeps
                // them, as in "Dr.".
                string firstPart = nameParts.First().Replace(".", "").Replace(",", "").Trim().ToLower();
                if (possiblePrefixes.Contains(firstPart))
                {
                    prefix = nameParts[0].Trim();
                    nameParts.RemoveAt(0);
                }
            }

            if (nameParts.Count > 0)
            {
                string[] possibleSuffixes = { "jr", "sr", "i", "ii", "iii", "iv", "v", "vi", "vii", "viii", "ix", "x", "xi", "xii", "xiii", "xiv", "xv" };
                // A last part such as "Jr." or a Roman numeral up to "xv" becomes the suffix, so a
                // last part of just "I", "V" or "X" is taken as one too. The suffix keeps its dot
                // but loses any comma.
                string lastPart = nameParts.Last().Replace(".", "").Replace(",", "").Trim().ToLower();
                if (possibleSuffixes.Contains(lastPart))
                {
                    suffix = nameParts.Last().Replace(",", "").Trim();
                    nameParts.RemoveAt(nameParts.Count - 1);
                }
            }

            if (nameParts.Count == 0) return;

            // A single remaining part is the surname after a prefix ("Mr Smith") and the first
            // name otherwise.
            if (nameParts.Count == 1)
            {
                if (prefix == "")
                    first = nameParts.First().Replace(",", "").Trim();
                else
                    last = nameParts.First().Replace(",", "").Trim();
                return;
            }

            // "Smith, John Paul" puts "Smith" in last and "John Paul" in first. In this form
            // middle stays empty.
            if (nameParts.First().EndsWith(",")) //last name first
            {
                last = nameParts.First().Replace(",", "").Trim();
                for (int i = 1; i < nameParts.Count; i++)
                    first = first + nameParts[i].Replace(",", "").Trim() + " ";
                first = first.Trim();
            }
            else //first name first
            {
                // "John Paul Smith" gives first "John", middle "Paul" and last "Smith". Every part
                // between the first and the last goes into middle.
                first = nameParts.First().Replace(",", "").Trim();
                last = nameParts.Last().Replace(",", "").Trim();
                for (int i = 1; i < nameParts.Count - 1; i++)
                    middle = middle + nameParts[i].Replace(",", "").Trim() + " ";
                middle = middle.Trim();
            }

        }

        #endregion

        #region - Case insensitive comparison -
        /// <summary>
        /// Orders strings without regard to case, using the current culture. BinarySearch depends
        /// on this ordering, so a list must be sorted with it before it is searched.
        /// </summary>
        public class StringComparerType : IComparer<string>
        {
            //Compare Case Insensitive
            public bool Equals(string x, string y)
            {
                return TextService.StringsEqual(x, y);
            }
            //Compare Case Insensitive
            public int GetHashCode(string obj)
            {
                return base.GetHashCode();
            }
            //Compare Case Insensitive
            public int Compare(string x, string y)
            {
                return String.Compare(x, y, true);
            }
        }

        public static StringComparerType StringComparer = new StringComparerType();

        /// <summary>
        /// Case insensitive equality comparison of strings.
        /// </summary>
        /// <param name="s1">First string to compare.</param>
        /// <param name="s2">Second string to compare.</param>
        /// <returns>True if s1 is equal to s2 else false.</returns>
        public static bool StringsEqual(string s1, string s2)
        {
            return string.Equals(s1, s2, StringComparison.OrdinalIgnoreCase);
        }

        public static bool StringsEqualNoSpaces(string s1, string s2)
        {
            // Null equals only null. Otherwise ordinary spaces are removed before a
            // case-insensitive compare, so "AB 12" equals "ab12". Other whitespace is kept.
            if (s1 == null || s2 == null) return s1 == s2;

            return string.Equals(s1.Replace(" ", string.Empty), s2.Replace(" ", string.Empty), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Case insensitive checks if a string starts with a given value.
        /// </summary>
        /// <param name="sStart">The beginning of the string to check</param>
        /// <param name="sValue">The string to check.</param>
        /// <returns>True if the given string starts with the given value.</returns>
        public static bool StartsWith(string sStart, string sValue)
        {
            // The prefix comes first and the string to test second.
            return sValue.StartsWith(sStart, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Case insensitive check if one string contains another.
        /// </summary>
        /// <param name="sString"></param>
        /// <param name="sContainedValue"></param>
        /// <returns></returns>
        public static bool Contains(string sString, string sContainedValue)
        {
            // Both strings are lowered using the current culture before the search. Either being
            // null throws.
            return sString.ToLower().Contains(sContainedValue.ToLower());
        }
        #endregion

        #region - Tax update formatting  -
        /// <summary>
        /// Converts bytes into a human readable string.
        /// </summary>
        /// <param name="iBytes"></param>
        /// <returns></returns>
        public static string ConvertBytesForReport(long iBytes)
        {
            decimal iSize;
            decimal value = Convert.ToDecimal(iBytes);
            string sUnit;

            if (iBytes == 0)
            {
                iSize = 0;
                sUnit = "bytes";
            }
            else
            {
                // Each unit applies only above its threshold, so exactly 1024 bytes reports "1024
                // bytes" and 1536 reports "1.5 KB". Values are rounded to two places with banker's
                // rounding and formatted in the current culture. Negative input falls through to
                // bytes.
                if (iBytes > c_iBytesInTB)
                {
                    iSize = Decimal.Round(value / c_iBytesInTB, 2);
                    sUnit = "TB";
                }
                else if (iBytes > c_iBytesInGb)
                {
                    iSize = Decimal.Round(value / c_iBytesInGb, 2);
                    sUnit = "GB";
                }
                else if (iBytes > c_iBytesInMb)
                {
                    iSize = Decimal.Round(value / c_iBytesInMb, 2);
                    sUnit = "MB";
                }
                else if (iBytes > c_iBytesInKb)
                {
                    iSize = Decimal.Round(value / c_iBytesInKb, 2);
                    sUnit = "KB";
                }
                else
                {
                    iSize = iBytes;
                    sUnit = "bytes";
                }
            }

            return iSize.ToString() + " " + sUnit;
        }

        public static bool IsRegexMatch(string s, Regex regex)
        {
            return regex.IsMatch(s);
        }
        #endregion

        #region - String manipulation -
        /// <summary>
        /// Truncates a string to the given length.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        public static string Truncate(this string value, int maxLength)
        {
            // value must not be null and maxLength must not be negative. A string already within
            // the limit is returned unchanged.
            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }

        /// <summary>
        /// Trims a string, null safe.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string Trim(string value)
        {
            return value?.Trim();
        }

        /// <summary>
        /// Trims and converts to lower-case a string, null safe.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string TrimAndLower(string value)
        {
            return value?.Trim().ToLower();
        }

        /// <summary>
        /// Converts the given text to base 64 using UTF 8 encoding
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string ConvertToBase64(string text)
        {
            return Convert.ToBase64String(TextService.GetBytes(text));
        }

        /// <summary>
        /// Converts the given base 64 string to text using UTF 8
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string ConvertFromBase64(string text)
        {
            return TextService.GetString(Convert.FromBase64String(text));
        }

        /// <summary>
        /// Checks validity of an email address.
        /// </summary>
        /// <param name="inputEmail"></param>
        /// <returns></returns>
        public static bool IsValidEmail(string inputEmail)
        {
            if (string.IsNullOrWhiteSpace(inputEmail)) return false;

            // Anchored at both ends. The local part allows letters, digits and _ - . + '. After
            // the @ comes either dotted labels or a bracketed numeric address, ending in letters
            // or up to three digits.
            string strRegex = @"^([a-zA-Z0-9_\-\.\+\']+)@((\[[0-9]{1,3}" +
                  @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                  @".)+))([a-zA-Z]+|[0-9]{1,3})(\]?)$";
            Regex re = new Regex(strRegex);
            if (re.IsMatch(inputEmail))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Formats a mobile number to be in international format (+44 or +353)
        /// </summary>
        /// <param name="phone"></param>
        /// <returns></returns>
        public static string FormatMobileNumber(string phone)
        {
            if (string.IsNullOrWhiteSpace(phone)) return string.Empty;

            // Spaces are removed first, so the prefix tests see "07700900123" for "07700 900123".
            string n = phone.Replace(" ", string.Empty);

            // A leading 07 is read as a UK mobile and 08 as an Irish one. TrimStart drops every
            // leading zero, so "07700900123" gives "+447700900123". Any other input is returned
            // with only its spaces removed.
            if (n.StartsWith("07"))
            {
                n = "+44" + n.TrimStart('0');       // UK number
            }
            else if (n.StartsWith("08"))
            {
                n = "+353" + n.TrimStart('0');      // IE number
            }
            else if (n.StartsWith("0044"))
            {
                n = "+44" + n.Substring(4);        // UK number
            }
            else if (n.StartsWith("00353"))
            {
                n = "+353" + n.Substring(5);       // IE number
            }

            return n;
        }

        /// <summary>
        /// Converts a string value to name case for example TEST NAME -> Test Name
        /// </summary>
        /// <param name="value">The string to convert.</param>
        /// <returns>The converted value.</returns>
        public static string ToNameCase(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return value;
            char[] arr = new char[value.Length];
            bool cap = true;

            for (int i = 0; i < value.Length; i++)
            {
                if (cap) // start of word (first letter)
                {
                    arr[i] = char.ToUpper(value[i]);
                    cap = false;
                }
                else // not start of word
                {
                    arr[i] = char.ToLower(value[i]);
                }

                // A space or hyphen starts a new word, so "ANNE-MARIE" gives "Anne-Marie".
                if (arr[i] == ' ' || arr[i] == '-') // next word will be first letter
                {
                    cap = true;
                }
                else if (i > 0) // during word characters
                {
                    // These checks read arr, which already holds the new casing, so they fire only
                    // when the letter before began a word. "O'NEILL" gives "O'Neill" and
                    // "MCDONALD" gives "McDonald". Straight and curly apostrophes both count.
                    if (((arr[i] == '\'' || arr[i] == '’') &&
                        (arr[i - 1] == 'O' || arr[i - 1] == 'D' || arr[i - 1] == 'L' || arr[i - 1] == 'Ó')) ||
                        (arr[i] == 'c' && arr[i - 1] == 'M'))
                    {
                        cap = true;
                    }
                    else if (i > 1 && arr[i] == 'c' && arr[i - 1] == 'a' && arr[i - 2] == 'M')
                    {
                        cap = true;
                    }
                }
            }

            return new string(arr);
        }

        public static string FirstCharToLowerCase(string text)
        {
            // text must hold at least one character; an empty string throws.
            return char.ToLowerInvariant(text[0]) + text.Substring(1);
        }

        #endregion

        #region - Resource files -

        public static string ReadEmbeddedResourceFile(System.Reflection.Assembly assembly, string fileName)
        {
            string sFileContents = string.Empty;

            // fileName is the full manifest resource name. An unknown name makes the StreamReader
            // constructor throw.
            using (System.IO.StreamReader stmReader = new System.IO.StreamReader(assembly.GetManifestResourceStream(fileName)))
            {
                sFileContents = stmReader.ReadToEnd();
            }

            return sFileContents;
        }

        /// <summary>
        /// Returns a list of character ranges (numbers and letters) based on given letters frequency
        /// The start/end points are the highest/lowest ordinal occurring letters in each grouping of occurrences
        /// so wildcard search terms that use the ranges should include the same wildcards on either side.
        /// </summary>
        /// <param name="letters">List of letters (duplicates allowed)</param>
        /// <param name="maxItemsInRange">Max number of lettersurrences in any range</param>
        /// <returns></returns>
        public static List<CharacterRange> GetCharacterLetterAndNumberRanges(List<string> letters, int maxItemsInRange)
        {
            List<CharacterRange> results = new List<CharacterRange>();
            // Digit ranges come before letter ranges.
            results.AddRange(GetCharacterRanges(letters, maxItemsInRange, true));
            results.AddRange(GetCharacterRanges(letters, maxItemsInRange, false));
            return results;
        }

        /// <summary>
        /// Returns a list of character ranges based on given letter frequency
        /// The start/end points are the highest/lowest ordinal occurring letters in each grouping of occurrences
        /// so wildcard search terms that use the ranges should include the same wildcards on either side.
        /// </summary>
        /// <param name="letters">List of letters (duplicates allowed)</param>
        /// <param name="maxItemsInRange">Max number of alphabetical occurrences in any range</param>
        /// <returns></returns>
        public static List<CharacterRange> GetCharacterRanges(List<string> letters, int maxItemsInRange, bool numeric = false)
        {
            // Counts each distinct string. Only single lowercase letters or digits match the
            // alphabet below, so other entries are not counted.
            var counts = (from grp in letters.GroupBy(c => c)
                          select new { Letter = grp.Key, Count = grp.Count() }).ToList();

            var alpha = numeric ? "0123456789" : "abcdefghijklmnopqrstuvwxyz";
            int count = 0;
            int total = 0;
            string start = string.Empty;
            List<string> lastCharList = new List<string>();

            foreach (char letter in alpha)
            {
                if (start.EndsWith(letter.ToString()))
                    continue;

                var charCount = counts.Where(g => g.Letter == letter.ToString()).Select(g => g.Count).DefaultIfEmpty(0).FirstOrDefault();
                total += charCount;
                // Characters join the current range while its count stays within maxItemsInRange.
                // A character that alone exceeds the limit still gets a range of its own, and
                // characters with no occurrences are included. With a=3, b=2, c=4 and a limit of 5
                // the ranges are a–b and c–z.
                if (count + charCount <= maxItemsInRange || start == string.Empty)
                {
                    start += letter.ToString();
                    count += charCount;
                }
                else
                {
                    lastCharList.Add(start);
                    start = letter.ToString();
                    count = charCount;
                }
            }

            if (start != string.Empty)
                lastCharList.Add(start);

            List<CharacterRange> result = new List<CharacterRange>();
            if (total > 0)
            {
                foreach (string last in lastCharList)
                {
                    // A range is stored by its first and last character. A one-character range has
                    // the same start and end.
                    if (last.Length == 1)
                        result.Add(new CharacterRange { Start = last, End = last });
                    else
                        result.Add(new CharacterRange { Start = last[0].ToString(), End = last[last.Length - 1].ToString() });
                }
            }
            return result;
        }

        #endregion
        #endregion
    }
}
