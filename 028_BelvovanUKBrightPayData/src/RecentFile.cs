namespace Belvovan.UK.BrightPay.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.SQLite;

    /// <summary>
    /// One entry in the recent employer files list. Every property setter raises PropertyChanging
    /// before the store and PropertyChanged after it.
    /// </summary>
    public class RecentFile : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private const char StringDelimiter = '|';

        private string _filePath;

        private string _employerName;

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

        public RecentFile(string filePath, string employerName)
        {
            _filePath = filePath;
            _employerName = employerName;
        }

        protected virtual void OnPropertyChanging(string propertyName)
        {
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

        /// <summary>
        /// FromString reverses this format. Neither field may contain '|', or the split misreads
        /// them.
        /// </summary>
        public override string ToString()
        {
            return FilePath + StringDelimiter + EmployerName;
        }

        public static RecentFile FromString(string s)
        {
            // Only the first two pieces are used. With fewer than two, indexing throws and null is
            // returned.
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
        /// Reads the employer name from the first Employers row of the file's SQLite database. Any
        /// failure, including an empty table where GetString throws, returns null.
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
