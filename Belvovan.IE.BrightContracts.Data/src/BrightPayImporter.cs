/*
 * Converts SQLite payroll databases into the application's own data files on a background thread,
 * and exposes bindable Message, AdditionalInformation and Progress properties while it runs.
 * Import sets the step budget and pacing, then the worker calls ImportFile for each path in turn.
 * ImportFile opens the source, reads the employer and then the employees with their phone numbers
 * and email addresses, closes the connection and writes a new file through
 * Entities.CreateDataFile. The reading helpers copy columns onto same-named properties by
 * reflection. Progress goes from the worker through ReportProgress and NextStep to the
 * ProgressChanged handler, and completion raises Failed or Cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using Belvovan.Utilities;
using Belvovan.IE.BrightContracts.Data;

using EmailAddress = Belvovan.IE.BrightContracts.Data.EmailAddress;

namespace Belvovan.IE.BrightContracts.Data
{
    
    /// <summary>
    /// Imports BrightPay databases.
    /// </summary>
    public class BrightPayImporter : INotifyPropertyChanged, INotifyPropertyChanging
    {
        #region Events

        /// <summary>
        /// Notifies when property value has changed. Required for WPF data binding support via System.ComponentModel.INotifyPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Notifies when property value is changing. Required for WPF data binding support via System.ComponentModel.INotifyPropertyChanging.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Occurs when an existing BrightPay database is read.
        /// </summary>
        public event EventHandler<BrightPayImportEventArgs> FileImported;

        /// <summary>
        /// Occurs when the import is cancelled.
        /// </summary>
        public event EventHandler Cancelled;

        /// <summary>
        /// Occurs when the import fails.
        /// </summary>
        public event RunWorkerCompletedEventHandler Failed;

        #endregion

        #region Fields
        
        private string _message;
        private string _additionalInformation;
        private double _progress;
        /// <summary>
        /// Step budget for each file, used to size _totalNumberOfSteps and as the per-file base
        /// step (index * 41); ImportFile itself advances only three steps through NextStep.
        /// </summary>
        private const int NumberOfStepsPerEmployer = 41;
        /// <summary>
        /// Static, so every imported employer in every importer gets this same password, and the
        /// summary message quotes it to the user.
        /// </summary>
        private static string _defaultPassword = "Password";
        /// <summary>
        /// Volatile because the worker thread reads it in NextStep while it is set from Import on
        /// the calling thread.
        /// </summary>
        private volatile int _totalNumberOfSteps;
        /// <summary>
        /// Written both by NextStep on the worker thread and by the ProgressChanged handler when a
        /// ProgressReport carries a Step, so the two threads share it.
        /// </summary>
        private volatile int _currentStep;
        /// <summary>
        /// Import always overwrites this initial value, choosing the pause from the number of
        /// files.
        /// </summary>
        private volatile int _sleepBetweenSteps = 42;
        /// <summary>
        /// Counts files that produced an output file; the summary text and the choice of singular
        /// or plural wording both depend on it.
        /// </summary>
        private volatile int _numberOfSuccessfulImports;
        /// <summary>
        /// May be null, in which case ImportFile writes each output file next to its source file.
        /// </summary>
        private readonly string _importToPath;

        /// <summary>
        /// Created anew by every Import call; NextStep and IsCancelled read cancellation and report
        /// progress through whichever worker is current.
        /// </summary>
        private BackgroundWorker _worker;

        #endregion

        #region Properties
    
        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                OnPropertyChanging("Message");
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        /// <summary>
        /// Gets or sets the additional information.
        /// </summary>
        /// <value>The additional information.</value>
        public string AdditionalInformation
        {
            get
            {
                return _additionalInformation;
            }
            set
            {
                OnPropertyChanging("AdditionalInformation");
                _additionalInformation = value;
                OnPropertyChanged("AdditionalInformation");
            }
        }

        /// <summary>
        /// Gets or sets the progress.
        /// </summary>
        /// <value>The progress.</value>
        public double Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                OnPropertyChanging("Progress");
                _progress = value;
                OnPropertyChanged("Progress");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initialises a new instance of the <see cref="BrightPayImporter"/> class.
        /// </summary>
        /// <param name="importToPath">The path to import the file(s) to.</param>
        public BrightPayImporter(string importToPath)
        {
            // When the folder does not exist, a fixed-name folder under the user's personal
            // documents folder is created, yet _importToPath still stores the given path
            // unchanged.
            if (Directory.Exists(importToPath) == false)
            {
                string defaultDocumentDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Bright Contracts");
                Directory.CreateDirectory(defaultDocumentDirectory);
            }

            _importToPath = importToPath;
        }

        #endregion
        #region Imports

        /// <summary>
        /// Imports the specified files asynchronously.
        /// </summary>
        /// <param name="filePaths">The file paths.</param>
        public void Import(string[] filePaths)
        {
            // One extra step on top of the per-file budget, e.g. 3 files give 41 * 3 + 1 = 124
            // total steps.
            _totalNumberOfSteps = (NumberOfStepsPerEmployer * filePaths.Length) + 1;
            // The pause in NextStep is shortened for larger batches: over 25 files none, 11 to 25
            // files 25 ms, otherwise 50 ms.
            if (filePaths.Length > 25)
            {
                _sleepBetweenSteps = 0;
            }
            else if (filePaths.Length > 10)
            {
                _sleepBetweenSteps = 25;
            }
            else
            {
                _sleepBetweenSteps = 50;
            }

            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker.DoWork += (s, a) =>
                {
                    // Files are processed strictly in order, and cancellation is checked only
                    // before each file and inside NextStep.
                    for (int filePathIndex = 0; filePathIndex < filePaths.Length; filePathIndex++)
                    {
                        if (_worker.CancellationPending == true)
                        {
                            break;
                        }

                        string filePath = filePaths[filePathIndex];
                        // Percentage here is by file index, e.g. file index 1 of 4 gives floor(100
                        // * 1 / 4) = 25; Step resets _currentStep to index * 41 so NextStep counts
                        // up from that base.
                        _worker.ReportProgress((int)Math.Floor(100.0 * ((double)filePathIndex) / (double)(filePaths.Length)), new ProgressReport { Message = "Importing '" + Path.GetFileName(filePath) + "'.", AdditionalInformation = "Reading file...", Step = (filePathIndex * NumberOfStepsPerEmployer) });
                        
                        // An exception from ImportFile ends DoWork, so later files are skipped and
                        // RunWorkerCompleted receives the error; a null result means cancellation
                        // during that file.
                        var result = ImportFile(filePath);
                        if (result != null)
                        {
                            if (FileImported != null)
                            {
                                // Raised on the worker thread, not through the BackgroundWorker's
                                // synchronisation context, so handlers that touch UI must marshal
                                // themselves.
                                FileImported(this, new BrightPayImportEventArgs(result.Item1, result.Item2));
                            }
                            _numberOfSuccessfulImports++;
                        }
                    }

                    // The work is marked cancelled here, and the summary report below is then
                    // skipped.
                    if (_worker.CancellationPending == true)
                    {
                        a.Cancel = true;
                        return;
                    }

                    // With exactly one file that succeeded the message names it; otherwise it
                    // reads "N of M". With zero successes AdditionalInformation is null, and the
                    // handler then keeps the previous text.
                    _worker.ReportProgress(100, new ProgressReport { Message = filePaths.Length == 1 && _numberOfSuccessfulImports == 1 ? string.Format("The employer file '{0}' was imported successfully.", Path.GetFileName(filePaths[0])) : string.Format("{0} of {1} employer files were imported successfully.", _numberOfSuccessfulImports.ToWordString(true), filePaths.Length.ToWordString(false)) , AdditionalInformation = _numberOfSuccessfulImports == 0 ? null : (_numberOfSuccessfulImports == 1 ? "It " : "They ") + "will be added to the list of recent employers. The password to open " + (_numberOfSuccessfulImports == 1 ? "the" : "each imported") + " file is now " + _defaultPassword + ".We advise a new password is set by going to File > Change Password. All other employees (including those with no payslips in were imported."});
                };

            _worker.ProgressChanged += (s, a) =>
                {
                    // Runs on the context that started the worker (the UI thread when one exists),
                    // so the bindable setters and their change events fire there.
                    Progress = a.ProgressPercentage;

                    ProgressReport report = a.UserState as ProgressReport;
                    if (report != null)
                    {
                        if (report.Message != null)
                        {
                            Message = report.Message;
                        }
                        if (report.AdditionalInformation != null)
                        {
                            AdditionalInformation = report.AdditionalInformation;
                        }
                        // A null Step leaves _currentStep alone, which lets the final summary
                        // report avoid moving the step counter.
                        if (report.Step != null)
                        {
                            _currentStep = report.Step.Value;
                        }
                        return;
                    }

                    // Plain string states come from NextStep and only replace
                    // AdditionalInformation, leaving Message as the last file's heading.
                    string additionalInformation = a.UserState as string;
                    if (additionalInformation != null)
                    {
                        AdditionalInformation = additionalInformation;
                    }
                };

            _worker.RunWorkerCompleted += (s, a) =>
                {
                    // On normal completion neither event is raised; listeners see success only
                    // through the 100% report and FileImported.
                    if (a.Error != null)
                    {
                        if (Failed != null)
                        {
                            Failed(this, a);
                        }
                    }
                    else if (a.Cancelled == true)
                    {
                        if (Cancelled != null)
                        {
                            Cancelled(this, EventArgs.Empty);
                        }
                    }
                };

            _worker.RunWorkerAsync();
        }

        private Tuple<string, string> ImportFile(string importFilePath)
        {
            // Entities.FormatAsSQLiteDataSource turns the file path into the Data Source value of
            // the connection string.
            SQLiteConnection connection = new SQLiteConnection(string.Format("Data Source={0};", Entities.FormatAsSQLiteDataSource(importFilePath, false)));
            try
            {
                connection.Open();
            }
            catch (SQLiteException sqlLite)
            {
                string message = sqlLite.Message;
                // Known SQLite error texts are turned into user-facing messages; each branch
                // closes the connection before throwing, since the caller never receives it.
                if (message.StartsWith("The database file cannot be found."))
                {
                    connection.Close();
                    throw new Exception(String.Format("The file '{0}' could not be found. Please ensure it is available. If the file is on a portable or network drive, please ensure the drive is connected.", importFilePath));
                }
                if (message.StartsWith("The specified password does not match the database password."))
                {
                    connection.Close();
                    throw new Exception("An error occurred reading the source file.");
                }

                connection.Close();
                throw new Exception(String.Format("The file '{0}' could not be opened. Please ensure it is a valid BrightPay file, and that it is not currently open in BrightPay or in use by another process.", importFilePath));
            }
            catch (Exception)
            {
                connection.Close();
                throw new Exception(String.Format("The file '{0}' could not be opened. Please ensure it is a valid BrightPay file, and that it is not currently open in BrightPay or in use by another process.", importFilePath));
            }

            Belvovan.IE.BrightContracts.Data.Employer employer = new Belvovan.IE.BrightContracts.Data.Employer();
            List<Employee> employees = new List<Employee>();

            // The finally block closes and disposes the source connection whether reading
            // completes, throws or returns early on cancellation, and before the output file is
            // written.
            try
            {
            if (NextStep("Importing employer...") == false)
            {
                return null;
            }
            ImportEmployer(connection, employer);
            
            if (NextStep("Importing employees...") == false)
            {
                return null;
            }
            ImportEmployees(connection,      employees);
            }
            finally
            {
                connection.Close();
                connection.Dispose();
            }

            if (NextStep(String.Format("Creating BrightContracts data file...")) == false)
            {
                return null;
            }
            // Output folder is _importToPath, or the source file's own folder when that is null.
            string directory = _importToPath;
            if (directory == null)
            {
                directory = Path.GetDirectoryName(importFilePath);
            }
            // The output name is the source name with a .bcie extension, e.g. "payroll.db" becomes
            // "payroll.bcie" in the chosen folder, before being passed to
            // FileUtilities.GetSequentialPath.
            string fullPath = FileUtilities.GetSequentialPath(Path.Combine(directory, Path.GetFileNameWithoutExtension(importFilePath) + "." + "bcie"), 1);
            Entities.CreateDataFile(fullPath, employer, employees);

            // The pair (output path, employer name) becomes the FilePath and Name of the
            // FileImported event.
            return new Tuple<string, string>(fullPath, employer.Name);
        }

        /// <summary>
        /// Fills the given list in two passes: first every employee row from one reader, then the
        /// phone numbers and email addresses for each, because the child queries run only after the
        /// first reader is closed.
        /// </summary>
        private static void ImportEmployees(SQLiteConnection connection, List<Employee> employees)
        {
            string employeeSelect = "\r\n\t\t\t\tSELECT\r\n\t\t\t\t\tId,\r\n\t\t\t\t\tGuid,\r\n\t\t\t\t\tTitle,\r\n\t\t\t\t\tEncryptedName,\r\n\t\t\t\t\tEncryptedMiddleName,\r\n\t\t\t\t\tEncryptedSurname,\r\n\t\t\t\t\tAddressLine1,\r\n\t\t\t\t\tAddressLine2, \r\n\t\t\t\t\tAddressLine3,\r\n\t\t\t\t\tAddressLine4,\r\n                    DateOfBirth,\r\nCounty,\r\n\t\t\t\t    Gender\r\n\r\n\t\t\t\t    FROM Employees";
            SQLiteCommand command = connection.CreateCommand();
            command.CommandText = string.Format(employeeSelect);
            using (SQLiteDataReader dataReader = command.ExecuteReader())
            {
                while (dataReader.Read())
                {
                    Employee employee = new Employee();

                    GetDataReaderFieldValue(dataReader, "Id", employee);
                    GetDataReaderFieldValue(dataReader, "Guid", employee);
                    GetDataReaderFieldValue(dataReader, "Title", employee);
                     // Each encrypted name column is base64-decoded, read as UTF-8 text and passed
                     // to SecurityUtilities.Xor with its own key string and number; the three
                     // columns use different arguments, so they must stay paired as written. A
                     // null column becomes an empty string before decoding.
                     employee.Name = SecurityUtilities.Xor((Encoding.UTF8.GetString(System.Convert.FromBase64String(dataReader["EncryptedName"].ToString()))), "Nla_Ier3efoANoathlusPiUFri?yO1wRienLemo6poaDlawo$5ria8iaglaMiaCl", 252);
                     employee.MiddleName = SecurityUtilities.Xor((Encoding.UTF8.GetString(System.Convert.FromBase64String(dataReader["EncryptedMiddleName"].ToString()))), "qI@swl*wluthieglAwr#echo&=outR4e?riasluswIeB$uxOeChlukietoesoaKi", 1215);
                     employee.Surname = SecurityUtilities.Xor((Encoding.UTF8.GetString(System.Convert.FromBase64String(dataReader["EncryptedSurname"].ToString()))), "p3Iut5iaqie$PleboAswleth1anlU6rLAc#IejIEp@ie$rietroup-u2Lunoepro", 34);

                     GetDataReaderFieldValue(dataReader, "AddressLine1", employee);
                     GetDataReaderFieldValue(dataReader, "AddressLine2", employee);
                    // County is stored as a numeric code in text form and turned into a name by
                    // GetCounty.
                    string county = dataReader["County"].ToString();

                    if (string.IsNullOrEmpty(dataReader["AddressLine3"].ToString()))
                    
                    {
                        employee.AddressLine3 = GetCounty(county);
                    }
                    else
                    {
                        GetDataReaderFieldValue(dataReader, "AddressLine3", employee);
                            
                    }
                   if (!string.IsNullOrEmpty(dataReader["AddressLine3"].ToString()))
                    {
                        employee.AddressLine4 = GetCounty(county);   
                    }

                    //check gender
                    if (dataReader["Gender"].ToString() == "1")
                    {
                        // Only the text "1" maps to Male; any other value, including a null
                        // column, becomes Female.
                        employee.GenderId = GenderId.Male;
                    }
                    else
                    {
                        employee.GenderId = GenderId.Female;
                    }
                    GetDataReaderFieldValue(dataReader, "DateOfBirth", employee);
                    // Image, StartDate and LeaveDate are not in the query above, so these calls
                    // log a warning and return false, leaving those properties at whatever
                    // Employee sets by default.
                    GetDataReaderFieldValue(dataReader, "Image", employee);
                    GetDataReaderFieldValue(dataReader, "StartDate", employee);
                    GetDataReaderFieldValue(dataReader, "LeaveDate", employee);

                    employees.Add(employee);
                }
                dataReader.Close();
            }

            foreach (Employee employee in employees)
            {
                // One query per employee, matched on the Id copied from the row earlier, so the
                // child lookups depend on that Id assignment having succeeded.
                SQLiteCommand phoneNumberCommand = connection.CreateCommand();
                phoneNumberCommand.CommandText = string.Format("SELECT Value, Type, IsPrimary From PhoneNumbers where @EmployeeId = PhoneNumbers.EmployeeId ");
                phoneNumberCommand.Parameters.AddWithValue("@EmployeeId", employee.Id);
                using (SQLiteDataReader dataReader = phoneNumberCommand.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        string telephoneNumberValue = dataReader["Value"].ToString();
                        string telephoneNumberType = dataReader["Type"].ToString();
                        // Convert.ToBoolean throws on a DBNull IsPrimary, and such an exception
                        // fails the whole file import.
                        bool telephoneNumberPrimary = System.Convert.ToBoolean(dataReader["IsPrimary"]);
                        // Rows with an empty or null Value are dropped; Type is kept as raw text.
                        if (!String.IsNullOrEmpty(telephoneNumberValue))
                        {
                            employee.PhoneNumbers.Add(new PhoneNumber { Value = telephoneNumberValue, Type = telephoneNumberType, IsPrimary = telephoneNumberPrimary });
                        }
                    }
                }

                SQLiteCommand emailAddressCommand = connection.CreateCommand();
                emailAddressCommand.CommandText = string.Format("Select Value, Type, IsPrimary From EmailAddresses WHERE @EmployeeId = EmailAddresses.EmployeeId ");
                emailAddressCommand.Parameters.AddWithValue("@EmployeeId", employee.Id);
                using (SQLiteDataReader dataReader = emailAddressCommand.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        string emailAddressesValue = dataReader["Value"].ToString();
                        string emailAddressesType = dataReader["Type"].ToString();
                        bool emailAdressesPrimary = System.Convert.ToBoolean(dataReader["IsPrimary"]);

                        if (!String.IsNullOrEmpty(emailAddressesValue))
                        {
                            employee.EmailAddresses.Add(new EmailAddress { Value = emailAddressesValue, Type = emailAddressesType, IsPrimary = emailAdressesPrimary });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the text codes "0" to "31" to county names, e.g. "9" returns "Dublin"; the
        /// comparison is exact, so "09" or " 9" are not matched.
        /// </summary>
        private static string GetCounty(string county)
        {
            if (county =="0") {
            return "Antrim";
            }
            if (county == "1")
            {
                return "Armagh";
            }
            if (county == "2")
            {
                return "Carlow";
            }
            if (county == "3")
            {
                return "Cavan";
            }
            if (county == "4")
            {
                return "Clare";
            }
            if (county == "5")
            {
                return "Cork";
            }
            if (county == "6")
            {
                return "Derry";
            }
            if (county == "7")
            {
                return "Donegal";
            }
            if (county == "8")
            {
                return "Down";
            }
            if (county == "9")
            {
                return "Dublin";
            }
            if (county == "10")
            {
                return "Fermanagh";
            }
            if (county == "11")
            {
                return "Galway";
            }
            if (county == "12")
            {
                return "Kerry";
            }
            if (county == "13")
            {
                return "Kildare";
            }
            if (county == "14")
            {
                return "Kilkenny";
            }
            if (county == "15")
            {
                return "Laois";
            }
            if (county == "16")
            {
                return "Leitrim";
            }
            if (county == "17")
            {
                return "Limerick";
            }
            if (county == "18")
            {
                return "Longford";
            }
            if (county == "19")
            {
                return "Louth";
            }
            if (county == "20")
            {
                return "Mayo";
            }
            if (county == "21")
            {
                return "Meath";
            }
            if (county == "22")
            {
                return "Monaghan";
            }
            if (county == "23")
            {
                return "Offaly";
            }
            if (county == "24")
            {
                return "Roscommon";
            }
            if (county == "25")
            {
                return "Sligo";
            }
            if (county == "26")
            {
                return "Tipperary";
            }
            if (county == "27")
            {
                return "Tyrone";
            }
            if (county == "28")
            {
                return "Waterford";
            }
            if (county == "29")
            {
                return "Westmeath";
            }
            if (county == "30")
            {
                return "Wexford";
            }
            if (county == "31")
            {
                return "Wicklow";
            }
            // Any unmatched code, including null or empty, yields an empty string, which still
            // becomes the address line it is assigned to.
            return "";
        }


        /// <summary>
        /// Fills the given employer from the Employers table; the password column is selected but
        /// not read, and the default password is set instead.
        /// </summary>
        private static void ImportEmployer(SQLiteConnection connection, Belvovan.IE.BrightContracts.Data.Employer employer)
        {
            string employeeSelect = "SELECT \r\n                                                    GUID,\r\n                                                    EncryptedPassword,\r\n                                                    Name,\r\n                                                    TradeName,\r\n                                                    AddressLine1,\r\n                                                    AddressLine2,\r\n                                                    AddressLine3,\r\n                                                    AddressLine4 \r\n                                                    FROM Employers";

            SQLiteCommand command = connection.CreateCommand();
            command.CommandText = string.Format(employeeSelect);
            using (SQLiteDataReader dataReader = command.ExecuteReader())
            {
                // Only the first row is used; the return value of Read is not checked, so any
                // further rows are ignored.
                dataReader.Read();

                GetDataReaderFieldValue(dataReader, "Guid", employer);
                employer.Password = _defaultPassword;
                GetDataReaderFieldValue(dataReader, "Name", employer);
                GetDataReaderFieldValue(dataReader, "TradeName", employer);
                GetDataReaderFieldValue(dataReader, "AddressLine1", employer);
                if (string.IsNullOrEmpty(employer.AddressLine1))
                {
                    employer.AddressLine1 = " ";
                }
                GetDataReaderFieldValue(dataReader, "AddressLine2", employer);
                if (string.IsNullOrEmpty(employer.AddressLine2))
                {
                    employer.AddressLine2 = " ";
                }
                GetDataReaderFieldValue(dataReader, "AddressLine3", employer);
                GetDataReaderFieldValue(dataReader, "AddressLine4", employer);
                // Every imported employer gets template 0.
                employer.TemplateId = 0;
                dataReader.Close();
            }

        }
        #endregion
        #region importer

        /// <summary>
        /// Advances to the next step and reports the progress.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns>True if the the cancellation isn't pending</returns>
        private bool NextStep(string info)
        {
            // Returns false without reporting or sleeping once cancellation is pending; ImportFile
            // then returns null for the current file.
            if (IsCancelled() == true)
            {
                return false;
            }

            if (_sleepBetweenSteps > 0)
            {
                Thread.Sleep(_sleepBetweenSteps);
            }

            // Prefix increment means the step is counted before the percentage, e.g. 2 files give
            // 83 total steps, and moving from step 41 to 42 reports floor(4200 / 83) = 50%.
            _worker.ReportProgress(GetPercentage(_totalNumberOfSteps, ++_currentStep), info);
            return true;
        }

        /// <summary>
        /// Determines whether this instance is cancelled.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is cancelled; otherwise, <c>false</c>.
        /// </returns>
        private bool IsCancelled()
        {
            // Returns false before the first Import, because no worker exists yet.
            return _worker != null && _worker.CancellationPending == true;
        }


        /// <summary>
        /// Floors rather than rounds, e.g. step 1 of 124 gives floor(0.806) = 0%.
        /// </summary>
        private static int GetPercentage(int numberOfSteps, int step)
        {
            return (int)Math.Floor(step * 100.0 / (double)numberOfSteps);
        }

        /// <summary>
        /// Reads the given field from the data reader and sets the property of the same name on the given object.
        /// </summary>
        /// <param name="dataReader">The data reader.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="target">The object we are adding these values to.</param>
        /// <param name="conversionFunction">An optional conversion applied to the value, e.g. decryption.</param>
        /// <returns>True if the field was found and had a value; otherwise false</returns>
        private static bool GetDataReaderFieldValue(SQLiteDataReader dataReader, string fieldName, object target, Func<object, object> conversionFunction = null)
        {
            // Uses the column name as the property name too, so column and property must share a
            // name.
            return GetDataReaderFieldValue(dataReader, fieldName, target, fieldName, conversionFunction);
        }

        /// <summary>
        /// Reads the given field from the data reader and sets the given property on the given object.
        /// </summary>
        /// <param name="dataReader">The data reader.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="target">The object we are adding these values to.</param>
        /// <param name="propertyName">Name of the property to set.</param>
        /// <param name="conversionFunction">An optional conversion applied to the value, e.g. decryption.</param>
        /// <returns>True if the field was found and had a value; otherwise false</returns>
        private static bool GetDataReaderFieldValue(SQLiteDataReader dataReader, string fieldName, object target, string propertyName, Func<object, object> conversionFunction = null)
        {
            bool foundField = false;
            // Column lookup ignores case, so "Guid" matches a column selected as "GUID".
            for (int i = 0; i < dataReader.FieldCount; i++)
            {
                if (string.Compare(dataReader.GetName(i), fieldName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    foundField = true;
                    break;
                }                
            }

            if (foundField == false)
            {
                // A missing column is only written to the console; the target property keeps its
                // previous value.
                Console.WriteLine("WARNING: '{0}' field does not exist in data reader.", fieldName);
                return false;
            }

            object value = dataReader[fieldName];

            // Null or DBNull returns false before any conversion, so nullable properties are never
            // explicitly set to null here.
            if (value == null || value is DBNull)
            {
                return false;
            }

            if (conversionFunction != null)
            {
                value = conversionFunction(value);
            }

            // Reflection looks up a public instance property whose name matches exactly, including
            // case.
            PropertyInfo property = target.GetType().GetProperty(propertyName);
            if (property == null)
            {
                // A missing property is only written to the console, and the method still returns
                // true.
                Console.WriteLine("WARNING: '{0}' property does not exist on [{1}].", propertyName, target.GetType());
            }
            else
            {
                // Integer properties (long or long?) accept a boxed int by widening it; any other
                // value is unboxed directly as long.
                if (property.PropertyType == typeof(long) || property.PropertyType == typeof(long?))
                {
                    if (value is int)
                    {
                        property.SetValue(target, System.Convert.ToInt64(((int)value)), null);
                    }
                    else
                    {
                        property.SetValue(target, ((long)value), null);
                    }
                }
                else
                {
                    // All other property types go through Convert, which handles nullable targets
                    // and date kinds.
                    property.SetValue(target, Convert(value, property.PropertyType), null);
                }
            }

            return true;
        }

        /// <summary>
        /// Converts the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="destinationType">Type of the destination.</param>
        /// <returns>The given value converted to the given type</returns>
        private static object Convert(object source, Type destinationType)
        {
            // Nullable targets are converted to their underlying type, because ChangeType cannot
            // target Nullable<T> directly.
            if (destinationType.IsGenericType && destinationType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                if (source == null)
                {
                    return null;
                }

                destinationType = Nullable.GetUnderlyingType(destinationType);
            }

            object value = System.Convert.ChangeType(source, destinationType);
            // SpecifyKind only relabels the value: a clock time of 09:00 stays 09:00 but is marked
            // UTC, with no time-zone shift.
            if (value is DateTime && ((DateTime)value).Kind != DateTimeKind.Utc)
            {
                value = DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc);
            }

            return value;
        }

        #endregion
        #region Property Changed Events

        /// <summary>
        /// Carries a file heading, detail text and an optional absolute step from DoWork to the
        /// ProgressChanged handler in one report.
        /// </summary>
        private class ProgressReport
        {
            public string Message { get; set; }
            public string AdditionalInformation { get; set; }
            public int? Step { get; set; }
        }
        
        /// <summary>
        /// Called when a property has changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void OnPropertyChanged(string propertyName)
        {
            // Raised on whichever thread sets the property; during an import that is the thread
            // the ProgressChanged handler runs on.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Called when a property is about to change.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void OnPropertyChanging(string propertyName)
        {
            // Raised before the backing field changes, so handlers still read the old value
            // through the property.
            if (PropertyChanging != null)
            {
                PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }
        #endregion
    }
}
