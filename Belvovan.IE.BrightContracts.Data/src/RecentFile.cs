/*
 * Represents one entry in a recently-opened list, raising change events before and after each
 * change to the six notifying properties. An entry is saved as "path|name" by ToString and read
 * back by FromString, or built from a SQLite file by FromFilePath, which reads the employer name
 * directly. Both readers catch failures while building the entry and return null. Query derives a
 * text key in QueryMatch whose three-digit prefix ranks where a search string matched the employer
 * name.
 */
namespace Belvovan.IE.BrightContracts.Data
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SQLite;

    public class RecentFile : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private const char StringDelimiter = '|';

        private const string StringDateFormat = "dd/MM/yyyy HH:mm:ss";

        private string _filePath;

        private string _employerName;

        private string _employerReference;

        private int _numberOfUnsentRtiSubmissions;

        private string _finalisedTo;

        private DateTime _lastOpenedDate;

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        public string FilePath
        {
            get
            {
                return _filePath;
            }

            set
            {
                OnPropertyChanging(nameof(FilePath));
                _filePath = value;
                OnPropertyChanged(nameof(FilePath));
            }
        }

        public string EmployerName
        {
            get
            {
                return _employerName;
            }

            set
            {
                OnPropertyChanging(nameof(EmployerName));
                _employerName = value;
                OnPropertyChanged(nameof(EmployerName));
            }
        }

        public string EmployerReference
        {
            get
            {
                return _employerReference;
            }

            set
            {
                OnPropertyChanging(nameof(EmployerReference));
                _employerReference = value;
                OnPropertyChanged(nameof(EmployerReference));
            }
        }

        public int NumberOfUnsentRtiSubmissions
        {
            get
            {
                return _numberOfUnsentRtiSubmissions;
            }

            set
            {
                OnPropertyChanging(nameof(NumberOfUnsentRtiSubmissions));
                _numberOfUnsentRtiSubmissions = value;
                OnPropertyChanged(nameof(NumberOfUnsentRtiSubmissions));
            }
        }
        
        public string FinalisedTo
        {
            get
            {
                return _finalisedTo;
            }

            set
            {
                OnPropertyChanging(nameof(FinalisedTo));
                _finalisedTo = value;
                OnPropertyChanged(nameof(FinalisedTo));
            }
        }

        public DateTime LastOpenedDate
        {
            get
            {
                return _lastOpenedDate;
            }

            set
            {
                OnPropertyChanging(nameof(LastOpenedDate));
                _lastOpenedDate = value;
                OnPropertyChanged(nameof(LastOpenedDate));
            }
        }

        public string QueryMatch { get; set; }

        /// <summary>
        /// Fields are set directly, so construction raises no change events; the other properties
        /// keep their defaults.
        /// </summary>
        public RecentFile(string filePath, string employerName)
        {
            _filePath = filePath;
            _employerName = employerName;
        }

        /// <summary>
        /// Examples for query "acme": "Acme Ltd" gives "000Acme Ltd", "Big Acme" gives "001Acme",
        /// and "Bigacme" (index 3) gives "004acme". An empty query or no match gives null.
        /// QueryMatch is a plain auto-property, so setting it raises no events.
        /// </summary>
        public void Query(string query)
        {
            if (string.IsNullOrEmpty(query))
            {
                QueryMatch = null;
                return;
            }
            // Case is compared under current-culture rules; EmployerName must be non-null whenever
            // the query is non-empty.
            var index = EmployerName.IndexOf(query, StringComparison.CurrentCultureIgnoreCase);
            // The 999 cap keeps the prefix at three digits (index 998 gives "999"); matches
            // further in count as no match.
            if (index > -1 && index < 999)
            {
                if (index == 0)
                {
                    QueryMatch = "000" + EmployerName;
                }
                else if (EmployerName[index - 1] == ' ')
                {
                    // Every match at the start of a later word shares rank 001, ahead of all
                    // mid-word matches, which rank 002 or higher.
                    QueryMatch = "001" + EmployerName.Substring(index);
                }
                else
                {
                    QueryMatch = (index + 1).ToString().PadLeft(3, '0') + EmployerName.Substring(index);
                }
            }
            else
            {
                QueryMatch = null;
            }
        }

        protected virtual void OnPropertyChanging(string propertyName)
        {
            // The event is raised only when a handler is attached.
            if (PropertyChanging != null)
            {
                PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public override string ToString()
        {
            // Only the path and employer name are written, so the other properties revert to
            // defaults after a round trip through FromString.
            return FilePath + StringDelimiter + EmployerName;
        }

        public static RecentFile FromString(string s)
        {
            // Input with no '|' gives one part, so split[1] throws and null is returned. Only the
            // first two parts are used, so a '|' inside the name cuts it short.
            var split = s.Split(StringDelimiter);
            try
            {
                return new RecentFile(split[0], split[1]);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Takes the Name from the first row of Employers. Any failure, such as an unreadable file,
        /// a missing table, or an empty table (Read returns false and GetString then throws),
        /// yields null.
        /// </summary>
        public static RecentFile FromFilePath(string filePath)
        {
            RecentFile r;
            try
            {
                using (var connection = new SQLiteConnection(string.Format("Data Source={0}", Entities.FormatAsSQLiteDataSource(filePath, true))))
                {
                    connection.Open();
                    var command = connection.CreateCommand();
                    command.CommandText = "SELECT [Name] FROM Employers";
                    using (var reader = command.ExecuteReader())
                    {
                        reader.Read();
                        r = new RecentFile(filePath, reader.GetString(0));
                        reader.Close();
                    }
                }
            }
            catch
            {
                return null;
            }
            return r;
        }
    }
}
