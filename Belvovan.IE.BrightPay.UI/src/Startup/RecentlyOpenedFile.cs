using System;
using System.Globalization;

namespace Belvovan.IE.BrightPay.UI.Startup
{
    /// <summary>
    /// An employer file in the recently opened list, kept in the settings as
    /// "name|path|dd/MM/yyyy HH:mm:ss|notes" (the notes hold the employer registration number).
    /// </summary>
    public class RecentlyOpenedFile : IComparable<RecentlyOpenedFile>
    {
        public const char StringDelimiter = '|';
        public const string StringDateFormat = "dd/MM/yyyy HH:mm:ss";

        private string _name;

        public string FilePath { get; set; }

        public DateTime LastOpenedDate { get; set; }

        public string Notes { get; set; }

        public string FileName
        {
            get
            {
                string result = FilePath.Substring(FilePath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
                if (result.IndexOf('.') > 0)
                    result = result.Substring(0, result.LastIndexOf('.'));
                return result;
            }
        }

        public string Name
        {
            get { return _name ?? FileName; }
            set { _name = value; }
        }

        public RecentlyOpenedFile(string identifier, string filePath, DateTime lastOpenedDate, string notes)
        {
            Name = identifier;
            FilePath = filePath;
            LastOpenedDate = lastOpenedDate;
            Notes = notes;
        }

        public int CompareTo(RecentlyOpenedFile other)
        {
            return string.Compare(FileName, other.FileName, StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return Name + StringDelimiter + FilePath + StringDelimiter + LastOpenedDate.ToString(StringDateFormat, CultureInfo.InvariantCulture)
                   + (string.IsNullOrEmpty(Notes) ? string.Empty : StringDelimiter + Notes.Replace(StringDelimiter.ToString(), ""));
        }

        /// <summary>
        /// Null when the string is not in the stored form.
        /// </summary>
        public static RecentlyOpenedFile FromString(string s)
        {
            string[] parts = s.Split(StringDelimiter);
            DateTime date;

            if (parts.Length < 3 || !DateTime.TryParseExact(parts[2], StringDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return null;

            return new RecentlyOpenedFile(parts[0], parts[1], date, parts.Length > 3 ? parts[3] : null);
        }
    }
}
