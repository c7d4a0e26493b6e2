namespace Belvovan.UK.BrightPay.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.SQLite;

    /// <summary>
    /// One entry in the recent employer files list. Every property setter raises PropertyChanging
    /// before the store and PropertyChanged after it.
    /// </summary>
    public partial class RecentFile : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private const char StringDelimiter = '|';

        private string _filePath;

        private string _employerName;

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        [Description("File")]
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

        [Description("Employer")]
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
        /// FromString reverses this format. No field may contain '|', or the split misreads
        /// them.
        /// </summary>
        public override string ToString()
        {
            return string.Join(StringDelimiter.ToString(), FilePath, EmployerName, EmployerReference, LastOpenedDate.ToString("s"), CloudId, ClientLabelColour, ClientManager, ClientStatus);
        }

        public static RecentFile FromString(string s)
        {
            // With fewer than two pieces, indexing throws and null is returned; the pieces after
            // the employer name are read where they are present (a list written with two only).
            var split = s.Split(StringDelimiter);
            try
            {
                var recentFile = new RecentFile(split[0], split[1]);
                if (split.Length >= 8)
                {
                    recentFile.EmployerReference = split[2];
                    recentFile.LastOpenedDate = DateTime.Parse(split[3], System.Globalization.CultureInfo.InvariantCulture);
                    recentFile.CloudId = split[4].Length == 0 ? null : split[4];
                    recentFile.ClientLabelColour = split[5].Length == 0 ? null : split[5];
                    recentFile.ClientManager = split[6];
                    recentFile.ClientStatus = split[7];
                }

                return recentFile;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the employer's name, PAYE reference, cloud link and client details from the first
        /// Employers row of the file's SQLite database, opened now. Any failure, including an
        /// empty table where GetString throws, returns null.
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
                    command.CommandText = "SELECT [Name], [EmployerPayeOfficeNumber], [EmployerPayeReferenceNumber], [CloudId], [ClientLabelColour], [ClientManager], [ClientStatus] FROM Employers";
                    using (var reader = command.ExecuteReader())
                    {
                        reader.Read();
                        r = new RecentFile(filePath, reader.GetString(0))
                        {
                            EmployerReference = reader.IsDBNull(1) && reader.IsDBNull(2) ? null : reader[1] + "/" + reader[2],
                            LastOpenedDate = DateTime.Now,
                            CloudId = reader[3] as string,
                            ClientLabelColour = reader[4] as string,
                            ClientManager = reader[5] as string,
                            ClientStatus = reader[6] as string
                        };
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
