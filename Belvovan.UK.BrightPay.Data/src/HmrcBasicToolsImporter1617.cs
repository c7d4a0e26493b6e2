/*
 * Reads employers and their current employees out of an HMRC Basic PAYE Tools SQLite database and
 * writes each chosen employer, with its employees, to a new payroll data file. GetEmployers lists
 * the employers found in the source so a caller can choose from ImportableEmployers.
 * ImportEmployers then runs the import on a BackgroundWorker: it finds the newest tax-year table
 * set present, then for each employer reads the employer row, reads the employee rows and writes
 * the file, one progress step each. Progress and messages pass from the worker through
 * ReportProgress into the ProgressChanged handler, which sets the bindable Message,
 * AdditionalInformation and Progress properties, while results arrive through FileImported,
 * Cancelled and Failed. Every column value is copied onto a model object by reflection through
 * GetDataReaderFieldValue, which matches the column by name, skips nulls, applies an optional
 * converter and coerces the value to the property type.
 */
namespace Belvovan.UK.BrightPay.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SQLite;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    using Belvovan.Utilities;
    using Belvovan.UK.Workings;

    /// <summary>
    /// One instance holds one source path, a destination folder and the year-to-date choice. The
    /// property change events let a UI bind to the progress properties while an import runs.
    /// </summary>
    public class HmrcBasicToolsImporter1617 : IHmrcBasicToolsImporter, INotifyPropertyChanged, INotifyPropertyChanging
    {

        #region class private fields

        /// <summary>
        /// A new worker is created on every ImportEmployers call, and Cancel and NextStep act on
        /// whichever worker was created last.
        /// </summary>
        private BackgroundWorker _worker;
        /// <summary>
        /// Two-digit year suffix used to build every year-specific table name, such as
        /// employers_r17_employer. It is set on the worker thread before any query that
        /// interpolates it. The counters below are volatile because the worker thread and the
        /// ProgressChanged handler both touch them.
        /// </summary>
        private volatile int _year;
        /// <summary>
        /// Counts the files written. It drives both the per-employer percentage and the final
        /// summary wording.
        /// </summary>
        private volatile int _numberOfSuccessfulImports;
        /// <summary>
        /// Advanced by NextStep on the worker thread. ProgressChanged moves it back to a multiple
        /// of NumberOfStepsPerEmployer when a ProgressReport carries a Step.
        /// </summary>
        private volatile int _currentStep;
        /// <summary>
        /// Set to three steps per employer plus one. For 4 employers it is 13, so each step is
        /// worth about 7.7 percent.
        /// </summary>
        private volatile int _totalNumberOfSteps;
        /// <summary>
        /// Must match the three NextStep gates in ImportEmployer(SQLiteConnection, int), or the
        /// percentages will not reach the expected values.
        /// </summary>
        private const int NumberOfStepsPerEmployer = 3;
        private string _message;
        private string _additionalInformation;
        private double _progress;
        /// <summary>
        /// Fixed for the life of the instance. GetEmployers and ImportEmployers both open this
        /// file.
        /// </summary>
        private readonly string _importFilePath;
        /// <summary>
        /// Not readonly, because ImportEmployers may replace it with a destination passed by its
        /// caller.
        /// </summary>
        private string _importToPath;
        /// <summary>
        /// May be switched off on the worker thread when the newest year found in the source is
        /// older than the current payroll calendar year.
        /// </summary>
        private bool _importYearToDateTotals;

        #endregion

        #region class public properties

        /// <summary>
        /// Changing is raised before the field is stored and Changed after it. The setter is called
        /// only from the ProgressChanged handler, which BackgroundWorker raises on the context that
        /// started it when one exists.
        /// </summary>
        public string Message
        {
            get => _message;

            set
            {
                OnPropertyChanging("Message");

                _message = value;

                OnPropertyChanged("Message");
            }
        }

        public string AdditionalInformation
        {
            get => _additionalInformation;

            set
            {
                OnPropertyChanging("AdditionalInformation");

                _additionalInformation = value;

                OnPropertyChanged("AdditionalInformation");
            }
        }

        public double Progress
        {
            get => _progress;

            set
            {
                OnPropertyChanging("Progress");

                _progress = value;

                OnPropertyChanged("Progress");
            }
        }

        /// <summary>
        /// Refilled by GetEmployers in name order. ImportEmployers works on the list passed to it
        /// and does not read this one.
        /// </summary>
        public List<HmrcBasicToolsEmployer> ImportableEmployers { get; set; }

        #endregion

        #region class public events

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// Raised directly inside DoWork, so handlers run on the background thread and not on the
        /// UI context.
        /// </summary>
        public event EventHandler<BrightPayImportEventArgs> FileImported;
        /// <summary>
        /// Raised from RunWorkerCompleted when the worker ended with a cancellation and no error.
        /// </summary>
        public event EventHandler Cancelled;
        /// <summary>
        /// Receives the worker's own completion arguments, so handlers can read the exception from
        /// Error.
        /// </summary>
        public event RunWorkerCompletedEventHandler Failed;

        #endregion

        #region class public methods

        /// <summary>
        /// Only stores its arguments. The source file is first touched by GetEmployers or
        /// ImportEmployers.
        /// </summary>
        public HmrcBasicToolsImporter1617(String importFilePath, String importToPath, Boolean importYearToDateTotals)
        {
            _importFilePath = importFilePath;
            _importToPath = importToPath;
            _importYearToDateTotals = importYearToDateTotals;
            ImportableEmployers = new List<HmrcBasicToolsEmployer>();
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. It reads the id and name of each employer in
        /// the source and replaces the contents of ImportableEmployers with them, sorted by name.
        /// An empty employer table leaves the list empty.
        /// </summary>
        public void GetEmployers()
        {
            // The path is passed through Entities.FormatAsSQLiteDataSource before it goes into the
            // connection string.
            var connection = new SQLiteConnection($"Data Source={Entities.FormatAsSQLiteDataSource(_importFilePath)}");
            try
            {
                connection.Open();
            }
            catch (Exception)
            {
                // Any failure to open is replaced with a user-facing message. The original
                // exception is not attached.
                connection.Close();
                throw new Exception("The file could not be opened. Please make sure it is not already in use and that it is a valid HMRC Basic PAYE Tools database file.");
            }

            // Rows are collected locally first, so if the query throws, ImportableEmployers keeps
            // its previous contents because Clear is never reached.
            var employers = new List<HmrcBasicToolsEmployer>();
            
            var command = connection.CreateCommand();
            command.CommandText = "SELECT bpt_shared_employerpcd.id, bpt_shared_employerpcd.name FROM bpt_shared_employerpcd";
            using (var dataReader = command.ExecuteReader())
            {
                while (dataReader.Read())
                {
                    // Column 0 is read as an int and column 1 as a string. A NULL name would make
                    // GetString throw.
                    employers.Add(new HmrcBasicToolsEmployer(dataReader.GetInt32(0), dataReader.GetString(1)));
                }
            }

            command.Dispose();
            connection.Close();
            connection.Dispose();

            ImportableEmployers.Clear();

            // OrderBy is stable, so employers with the same name keep the order in which the table
            // returned them.
            foreach (var employer in employers.OrderBy(e => e.Name))
            {
                ImportableEmployers.Add(employer);
            }

        }

        /// <summary>
        /// Validates the list and opens the source on the caller's thread, so open failures throw
        /// synchronously. It then starts the worker and returns at once. From then on the worker
        /// owns the connection and closes it at the end of DoWork.
        /// </summary>
        public void ImportEmployers(List<HmrcBasicToolsEmployer> importableHmrcEmployers, String importToPath = null)
        {
            if (importableHmrcEmployers == null)
            {
                throw new ArgumentNullException("'importableHmrcEmployers' cannot be null.");
            }

            // Null keeps the destination given to the constructor. A non-null value replaces it
            // for this run and for later runs.
            if (importToPath != null)
            {
                _importToPath = importToPath;
            }

            var connection = new SQLiteConnection($"Data Source={Entities.FormatAsSQLiteDataSource(_importFilePath)}");
            try
            {
                connection.Open();
            }
            catch (Exception)
            {
                connection.Close();
                throw new Exception("The file could not be opened. Please make sure it is not already in use and that it is a valid HMRC Basic PAYE Tools database file.");
            }

            // Progress reporting and cancellation are both enabled, because NextStep reports
            // progress and Cancel calls CancelAsync.
            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker.DoWork += (s, a) =>
            {

                #region find the most recent year with valid payroll data

                // The search starts at the payroll calendar's start year minus 2000 and probes
                // downwards. For example, a 2017 start gives 17 first.
                _year = Constants.StartOfPayrollCalendar.Year - 2000;

                var command = connection.CreateCommand();

                var found = false;
                // The search stops below 16. Example: if the start year gives 17 but only _r16
                // tables exist, the first probe fails, _year becomes 16 and the second probe
                // succeeds. If neither exists, _year ends at 15 and the run fails.
                while (!found && _year >= 16)
                {
                    // Only the presence of the payeytd table is checked. The other tables for that
                    // year are queried later on the assumption that they are present too.
                    command.CommandText =
                        $"SELECT 1 FROM sqlite_master WHERE type='table' AND name='employee_ytd_data_r{_year}_payeytd'";
                    using (var dataReader = command.ExecuteReader())
                    {
                        found = dataReader.Read();
                    }

                    if (!found)
                    {
                        _year -= 1;
                    }

                }

                if (!found)
                {
                    // Thrown inside DoWork, so it reaches the caller as RunWorkerCompleted's Error
                    // and therefore through the Failed event.
                    throw new Exception("Data not found.");
                }

                // Year-to-date figures are kept only when the data's year equals the current
                // payroll calendar year. When older data is found, they are dropped and
                // ImportEmployer gives the employer the UkPayrollStart profile instead.
                if (_importYearToDateTotals)
                {
                    if (_year < Constants.StartOfPayrollCalendar.Year - 2000)
                    {
                        _importYearToDateTotals = false;
                    }
                }

                #endregion

                // The extra step keeps the total at least 1, so GetPercentage never divides by
                // zero even with an empty list.
                _totalNumberOfSteps = NumberOfStepsPerEmployer * importableHmrcEmployers.Count + 1;

                foreach (var employer in importableHmrcEmployers)
                {
                    // The percentage here is by employers done, so with 1 of 4 done it reports 25.
                    // Step resets _currentStep to successes times 3, the number of steps already
                    // taken when no employer was skipped.
                    _worker.ReportProgress(
                        (Int32)Math.Floor(100.0 * _numberOfSuccessfulImports / importableHmrcEmployers.Count),
                        new ProgressReport
                        {
                            Message = "Importing '" + employer.Name + "'.",
                            Step = _numberOfSuccessfulImports * NumberOfStepsPerEmployer
                        });

                    // Returns null only when cancellation is noticed at one of its step gates.
                    // Query or file exceptions end the whole run through Failed.
                    var fileInfo = ImportEmployer(connection, employer.Id);

                    // Cancellation is checked after each employer. Setting Cancel makes
                    // RunWorkerCompleted report Cancelled and so raise the Cancelled event.
                    if (_worker.CancellationPending)
                    {
                        a.Cancel = true;
                        break;
                    }

                    if (fileInfo != null)
                    {
                        // The arguments carry the file path, the employer name and the
                        // office/reference pair built by ImportEmployer.
                        FileImported?.Invoke(this, new BrightPayImportEventArgs(fileInfo.Item1, fileInfo.Item2, fileInfo.Item3));
                        _numberOfSuccessfulImports += 1;
                    }
                }

                // Example: 3 imports pick "s were", so the text reads "employers were". 1 picks "
                // was". With 0, AdditionalInformation is null, so the handler leaves the previous
                // text in place.
                _worker.ReportProgress(
                    100,
                    new ProgressReport
                    {
                        Message = String.Format(
                            "{0} employer{1} successfully imported from HMRC Basic PAYE Tools.",
                            Int32Utilities.ToWordString(_numberOfSuccessfulImports, true),
                            _numberOfSuccessfulImports == 1 ? " was" : "s were"),
                        AdditionalInformation =
                            _numberOfSuccessfulImports == 0
                                ? null
                                : (_numberOfSuccessfulImports == 1 ? "It has" : "They have") +
                                  " been added to the list of employers in BrightPay."
                    });

                // Reached both after the loop finishes and after a cancellation break, so the
                // summary report is also sent when the run was cancelled.
                connection.Close();
                connection.Dispose();
            };
            // Accepts either a ProgressReport or a plain string. NextStep passes its info argument
            // as UserState, and when that is null neither branch matches, so only Progress
            // changes.
            _worker.ProgressChanged += (s, a) =>
            {
                Progress = a.ProgressPercentage;

                if (a.UserState is ProgressReport)
                {
                    var report = a.UserState as ProgressReport;

                    if (report.Message != null)
                    {
                        // Each report field is applied only when it is non-null, so a report can
                        // update one field and leave the others unchanged.
                        Message = report.Message;
                    }

                    if (report.AdditionalInformation != null)
                    {
                        AdditionalInformation = report.AdditionalInformation;
                    }

                    // This write happens on the handler's thread, while NextStep increments the
                    // same field on the worker.
                    if (report.Step != null)
                    {
                        _currentStep = (Int32)report.Step;
                    }
                }
                else if (a.UserState is String)
                {
                    var report = a.UserState as String;

                    AdditionalInformation = report;
                }
            };
            // Error is checked before Cancelled. A successful run raises nothing here; callers see
            // success through FileImported and a Progress of 100.
            _worker.RunWorkerCompleted += (s, a) =>
            {
                if (a.Error != null)
                {
                    Failed?.Invoke(this, a);
                }
                else if (a.Cancelled)
                {
                    Cancelled?.Invoke(this, EventArgs.Empty);
                }
            };
            _worker.RunWorkerAsync();
        }

        /// <summary>
        /// Returns true only while the worker is running. The request takes effect at the next
        /// NextStep gate or at the check after the current employer, not immediately.
        /// </summary>
        public Boolean Cancel()
        {
            if (_worker.IsBusy)
            {
                _worker.CancelAsync();
                return true;
            }

            return false;
        }

        #endregion

        #region class private methods

        /// <summary>
        /// Builds one employer and its employees, then writes them to a new file. The three
        /// NextStep gates each return null when cancellation is pending, so a cancel part-way
        /// through an employer writes no file. The profile depends on whether year-to-date totals
        /// are still being imported.
        /// </summary>
        private Tuple<String, String, String> ImportEmployer(SQLiteConnection connection, int id)
        {
            var employer = new Employer() { Profile = (_importYearToDateTotals ? EmployerProfile.UkPayroll : EmployerProfile.UkPayrollStart) };
            var employees = new List<Employee>();

            if (!NextStep()) return null;
            ImportEmployer(connection, employer, id);
            if (!NextStep()) return null;
            ImportEmployees(connection, employees, id);
            foreach (var employee in employees)
            {
                // Called on each employee after all rows have been mapped and before the file is
                // created.
                employee.OnImportFromExternalSource();
            }

            if (!NextStep()) return null;
            
            // The file is named after the employer with invalid filename characters removed and is
            // placed in the destination folder. FileUtilities.GetSequentialPath chooses the final
            // path from that candidate.
            var path = FileUtilities.GetSequentialPath(System.IO.Path.Combine(_importToPath, FileUtilities.RemoveInvalidFilenameCharacters(employer.Name) + ".bpuk18"), 1);
            Entities.CreateDataFile(path, employer, employees);
            // The third item joins office number and reference with a slash, for example
            // "123/AB456".
            return new Tuple<string, string, string>(path, employer.Name,
                    employer.EmployerPayeOfficeNumber + "/" + employer.EmployerPayeReferenceNumber);
        }

        /// <summary>
        /// Reports nothing and returns false when cancellation is pending. Otherwise it increments
        /// the step and reports a percentage. Example: with a total of 13, moving to step 5 gives
        /// floor(38.46), which is 38.
        /// </summary>
        private Boolean NextStep(string info = null)
        {
            if (IsCancelled()) return false;
            _worker.ReportProgress(GetPercentage(_totalNumberOfSteps, ++_currentStep), info);
            return true;
        }

        /// <summary>
        /// Returns false before any worker exists, so the step gates pass when no import has
        /// started.
        /// </summary>
        private Boolean IsCancelled() => _worker != null && _worker.CancellationPending;

        /// <summary>
        /// Reads the single row for one employer id. The LEFT OUTER JOIN keeps the employer even
        /// without a row for the chosen year, in which case the address columns are NULL and those
        /// properties stay unset.
        /// </summary>
        private void ImportEmployer(SQLiteConnection connection, Employer employer, int id)
        {
            var command = connection.CreateCommand();
            command.CommandText =
                $@"
				SELECT 
					bpt_shared_employerpcd.id,
                    bpt_shared_employerpcd.name,
                    bpt_shared_employerpcd.payeref,
					bpt_shared_employerpcd.accountsofficeref,		
					bpt_shared_employerpcd.cotaxref,
                    bpt_shared_employerpcd.sautr,

					employers_r{_year}_employer.address1,
					employers_r{_year}_employer.address2,
					employers_r{_year}_employer.address3,
					employers_r{_year}_employer.address4,
					employers_r{_year}_employer.postcode,

					substr(payeref, 0, 4) as EmpPayeOffice,
					substr(payeref, 5) as EmpPayeRef

				FROM bpt_shared_employerpcd
                LEFT OUTER JOIN employers_r{_year}_employer ON bpt_shared_employerpcd.id = employers_r{_year}_employer.employerpcd_ptr_id
				WHERE bpt_shared_employerpcd.id = {id};";
            // In SQLite, substr with a start of 0 returns one character fewer than the length
            // given. So for payeref "123/AB456", EmpPayeOffice is "123" and EmpPayeRef, which
            // starts at position 5, is "AB456".
            using (var dataReader = command.ExecuteReader())
            {
                dataReader.Read();

                GetDataReaderFieldValue(dataReader, "id", employer, nameof(employer.Id));
                GetDataReaderFieldValue(dataReader, "name", employer, nameof(employer.Name));
                GetDataReaderFieldValue(dataReader, "address1", employer, nameof(employer.AddressLine1));
                GetDataReaderFieldValue(dataReader, "address2", employer, nameof(employer.AddressLine2));
                GetDataReaderFieldValue(dataReader, "address3", employer, nameof(employer.AddressLine3));
                GetDataReaderFieldValue(dataReader, nameof(employer.AddressLine4), employer);
                // This overload uses one name for both the column and the property. It still finds
                // the "postcode" column because the column lookup ignores case.
                GetDataReaderFieldValue(dataReader, nameof(employer.PostCode), employer);

                // The column is found despite the different capitals, because the name comparison
                // ignores case.
                GetDataReaderFieldValue(dataReader, "accountsOfficeref", employer, nameof(employer.AccountsOfficeReference));
                GetDataReaderFieldValue(dataReader, "cotaxref", employer, nameof(employer.CotaxReference));
                GetDataReaderFieldValue(dataReader, "sautr", employer, nameof(employer.Utr));
                // Both values come from the substr aliases above, not from the payeref column
                // itself.
                GetDataReaderFieldValue(dataReader, "EmpPayeRef", employer, nameof(employer.EmployerPayeReferenceNumber));
                GetDataReaderFieldValue(dataReader, "EmpPayeOffice", employer, nameof(employer.EmployerPayeOfficeNumber));

                dataReader.Close();
            }
        }
        /// <summary>
        /// Runs one query that joins each payrolled employee of the employer with shared personal
        /// details and the three year-to-date tables. It keeps employees who have no leaving date
        /// or who leave on or after the payroll calendar start. Many columns are constants or CASE
        /// mappings to numeric ids, which the C# side casts to enums. When the joins yield several
        /// rows for one employee, only the first row is used.
        /// </summary>
        private void ImportEmployees(SQLiteConnection connection, ICollection<Employee> employees, int ids)
        {

            // Holds the employee ids already mapped, so repeated rows from the year-to-date joins
            // are skipped. Contains is a linear search.
            var employeeKeys = new List<long>();

            var command = connection.CreateCommand();
            command.CommandText = String.Format(
                    $@"SELECT 
				
					employees_r{_year}_employeepayrolled.employeepayrolledpcd_ptr_id,
					employees_r{_year}_employeepayrolled.title,
					employees_r{_year}_employeepayrolled.forename,
					employees_r{_year}_employeepayrolled.forename2,
					employees_r{_year}_employeepayrolled.surname,
					employees_r{_year}_employeepayrolled.address1,
					employees_r{_year}_employeepayrolled.address2,
					employees_r{_year}_employeepayrolled.address3,
					employees_r{_year}_employeepayrolled.address4,
					employees_r{_year}_employeepayrolled.postcode,
					employees_r{_year}_employeepayrolled.foreigncountry,
					employees_r{_year}_employeepayrolled.gender,
                    employees_r{_year}_employeepayrolled.passportnumber,
                    employees_r{_year}_employeepayrolled.payrollid,
                    employees_r{_year}_employeepayrolled.actualdirector,
                    employees_r{_year}_employeepayrolled.dateappointed,
                    employees_r{_year}_employeepayrolled.nicmethod,
                    employees_r{_year}_employeepayrolled.startingbasis,
                    employees_r{_year}_employeepayrolled.startdec,
                    employees_r{_year}_employeepayrolled.intentiontostayinuk,
                    employees_r{_year}_employeepayrolled.epm6,
                    employees_r{_year}_employeepayrolled.eeacommcit,
                    employees_r{_year}_employeepayrolled.hoursworked,
                    employees_r{_year}_employeepayrolled.paymethod,					
					employees_r{_year}_employeepayrolled.irregularemploymentindicator,			
					employees_r{_year}_employeepayrolled.taxcode,
                    employees_r{_year}_employeepayrolled.wk1mth1,
                    employees_r{_year}_employeepayrolled.niletter,
                    employees_r{_year}_employeepayrolled.studentloanplantype,
                    employees_r{_year}_employeepayrolled.studentloanplantypestartdate,
                    bpt_shared_employeepayrolledpcd.employee_ptr_id,
                    bpt_shared_employeepayrolledpcd.dob,
                    bpt_shared_employeepayrolledpcd.startdate,
                    bpt_shared_employeepayrolledpcd.dateofleaving,				
                    bpt_shared_employeepayrolledpcd.nino,
	                employee_ytd_data_r{_year}_payeytd.id,
					employee_ytd_data_r{_year}_payeytd.employee_id,
					employee_ytd_data_r{_year}_payeytd.totalpayinthisemployment, 
					employee_ytd_data_r{_year}_payeytd.totaltaxinthisemployment,
	                employee_ytd_data_r{_year}_nicytd.id,
					employee_ytd_data_r{_year}_nicytd.employee_id,
					employee_ytd_data_r{_year}_nicytd.niletter,
					employee_ytd_data_r{_year}_nicytd.payfornicsytd, 
					employee_ytd_data_r{_year}_nicytd.lelytd,
					employee_ytd_data_r{_year}_nicytd.toptytd,
					employee_ytd_data_r{_year}_nicytd.touelytd, 
                    employee_ytd_data_r{_year}_nicytd.tostytd,        
					employee_ytd_data_r{_year}_nicytd.totalcontributionsytd,
					employee_ytd_data_r{_year}_nicytd.employeescontributionsytd,

	                employee_ytd_data_r{_year}_slytd.id,
					employee_ytd_data_r{_year}_slytd.employee_id,
					employee_ytd_data_r{_year}_slytd.studentloandeductionytd,
					employee_ytd_data_r{_year}_slytd.sspytd,
					employee_ytd_data_r{_year}_slytd.smpytd,
					employee_ytd_data_r{_year}_slytd.sppytd,
					employee_ytd_data_r{_year}_slytd.shppytd,
					employee_ytd_data_r{_year}_slytd.sapytd,

	                1 as CountryiD,
					1 as Paymentid,
					1 as PaymentCalculationMethodid,                                               
					1 as IsMondayWorked,
					1 as IsTuesdayWorked,
					1 as IsWednesdayWorked,
					1 as IsThursdayWorked,
					1 as IsFridayWorked,   
					0 as IsSaturdayWorked,
					0 as IsSundayWorked,   
					1 as AnnualLeaveEntitlementCalculationMethodId,                              
					1 as LeaveYearStartDay,
					0 as Rate,
					0 as Annual,

                   (employee_ytd_data_r{_year}_nicytd.touelytd + employee_ytd_data_r{_year}_nicytd.tostytd) AS UELYTD, 

					CASE intentiontostayinuk
						WHEN 'A' THEN 2
						WHEN 'B' THEN 3
						WHEN 'C' THEN 4
					END AS [SecondedId],

                    CASE studentloanplantype
                        WHEN '01' THEN 2
                        WHEN '02' THEN 3
                    END AS [StudentLoanType],

                    CASE eeacommcit
                        WHEN 'NULL' THEN 0
                    END,

					CASE gender    
						WHEN 'M' THEN  1
						WHEN 'F' THEN  2                                                                                                 
					END AS [GenderNew],  

                    CASE taxcode
                        WHEN 'NULL' THEN '1100L'
						END,

                    CASE wk1mth1
                        WHEN 'NULL' THEN 0
                        END,

                    CASE paymethod
                        WHEN 'NULL' THEN 1
						WHEN 'W1' THEN 1
						WHEN 'W2' THEN 2
						WHEN 'W4' THEN 3
						WHEN 'M1' THEN 5
						WHEN 'M3' THEN 7
						WHEN 'MA' THEN 20
						WHEN 'M6' THEN 7 
					END AS [PeriodType],

		            CASE employee_ytd_data_r{_year}_nicytd.niletter
						WHEN 'A' THEN 1
						WHEN 'B' THEN 2
						WHEN 'C' THEN 3
						WHEN 'D' THEN 4
						WHEN 'E' THEN 5
						WHEN 'J' THEN 8
						WHEN 'L' THEN 9
						WHEN 'X' THEN 11
						WHEN 'I' THEN 12
						WHEN 'k' THEN 13
						WHEN 'M' THEN 14
						WHEN 'Z' THEN 15
					END AS [NicYTDTableID],
         

			        CASE employees_r{_year}_employeepayrolled.niletter
                        WHEN 'NULL' THEN 1
						WHEN 'A' THEN 1
						WHEN 'B' THEN 2
						WHEN 'C' THEN 3
						WHEN 'D' THEN 4
						WHEN 'E' THEN 5
						WHEN 'J' THEN 8
						WHEN 'L' THEN 9
						WHEN 'X' THEN 11
						WHEN 'I' THEN 12
						WHEN 'k' THEN 13
						WHEN 'M' THEN 14
						WHEN 'Z' THEN 15
					END AS [NITableID],

	                    CASE hoursworked
						WHEN 'A' THEN 1
						WHEN 'B' THEN 2
						WHEN 'C' THEN 3
						WHEN 'D' THEN 4
						WHEN 'E' THEN 5
					END AS [HoursWorkedId],

	                CASE nicmethod
						WHEN 'AL' THEN 1
					END AS [IsAlternateDirector],

                    CASE 
						WHEN dateappointed <'{Constants.StartOfPayrollCalendar:yyyy-MM-dd}' THEN NULL
						ELSE dateappointed
					END AS [directorStart],

	                CASE startdec
						WHEN 'A' THEN 1
						WHEN 'B' THEN 2
						WHEN 'C' THEN 3
					END AS [StarterDec],

                    CASE
						WHEN startdate < '{Constants.StartOfPayrollCalendar:yyyy-MM-dd}' THEN 0
						ELSE p45previouspay
					END AS [p45previouspay],

		            CASE
						WHEN startdate <'{Constants.StartOfPayrollCalendar:yyyy-MM-dd}' THEN 0
						ELSE p45previoustax
					END AS [p45previoustax]
		
                From  bpt_shared_employee
                INNER JOIN employees_r{_year}_employeepayrolled ON bpt_shared_employee.id = employees_r{_year}_employeepayrolled.employeepayrolledpcd_ptr_id

                LEFT JOIN bpt_shared_employeepayrolledpcd ON employees_r{_year}_employeepayrolled.employeepayrolledpcd_ptr_id = bpt_shared_employeepayrolledpcd.employee_ptr_id
                LEFT JOIN employee_ytd_data_r{_year}_payeytd ON bpt_shared_employeepayrolledpcd.employee_ptr_id = employee_ytd_data_r{_year}_payeytd.employee_id 
                LEFT JOIN employee_ytd_data_r{_year}_nicytd ON employee_ytd_data_r{_year}_nicytd.employee_id = employee_ytd_data_r{_year}_payeytd.employee_id 
                LEFT JOIN employee_ytd_data_r{_year}_slytd ON employee_ytd_data_r{_year}_slytd.employee_id = employee_ytd_data_r{_year}_nicytd.employee_id 

                WHERE
	            bpt_shared_employee.employer_id  = {ids}
					AND (
						bpt_shared_employeepayrolledpcd.dateofleaving IS NULL 
						OR bpt_shared_employeepayrolledpcd.dateofleaving >= '{Constants.StartOfPayrollCalendar:yyyy-MM-dd}'
					)");
            using (var dataReader = command.ExecuteReader())
            {
                while (dataReader.Read())
                {

                    // System.Data.SQLite returns integer columns as Int64, hence the direct cast.
                    // The inner join guarantees that this id is present.
                    var key = (long)dataReader["employeepayrolledpcd_ptr_id"];

                    // The first row for an employee wins. Later rows for the same id, including
                    // any different year-to-date values, are ignored.
                    if (!employeeKeys.Contains(key))
                    {

                        employeeKeys.Add(key);

                        // The minimum wage profile is not in the source, so every imported
                        // employee gets this value.
                        var employee = new Employee { MinimumWageProfile = MinimumWageProfile.NationalMinimumWage };

                        GetDataReaderFieldValue(dataReader, "employeepayrolledpcd_ptr_id", employee, nameof(employee.Id));
                        GetDataReaderFieldValue(dataReader, "title", employee, nameof(employee.Title));
                        // The forename is passed through SecurityUtilities.Xor with a key and
                        // number specific to this field, then turned into UTF-8 bytes and stored
                        // as Base64. Reading it back needs the same key and number. A NULL column
                        // never reaches the lambda, because nulls are filtered out first.
                        GetDataReaderFieldValue(dataReader, "forename", employee, nameof(employee.EncryptedName), value =>
                        {

                            if (value != null)
                            {
                                return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value.ToString(), "FORENAME_KEY_PLACEHOLDER", 252)));
                            }
                            return null;
                        });
                        GetDataReaderFieldValue(dataReader, "forename2", employee, nameof(employee.EncryptedMiddleName), value =>
                        {
                            if (value != null)
                            {
                                return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value.ToString(), "MIDDLE_NAME_KEY_PLACEHOLDER", 1215)));
                            }
                            return null;
                        });

                        GetDataReaderFieldValue(dataReader, "surname", employee, nameof(employee.EncryptedSurname),
                            value =>
                            {
                                if (value != null)
                                {
                                    return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value.ToString(), "SURNAME_KEY_PLACEHOLDER", 34)));
                                }
                                return null;
                            });

                        GetDataReaderFieldValue(dataReader, "address1", employee, nameof(employee.AddressLine1));
                        GetDataReaderFieldValue(dataReader, "address2", employee, nameof(employee.AddressLine2));
                        GetDataReaderFieldValue(dataReader, "address3", employee, nameof(employee.AddressLine3));
                        GetDataReaderFieldValue(dataReader, "address4", employee, nameof(employee.AddressLine4));
                        GetDataReaderFieldValue(dataReader, "postcode", employee, nameof(employee.PostCode));

                        // The SQL CASE yields 1 for 'M' and 2 for 'F' as Int64. Any other code
                        // gives NULL, which leaves Gender unset.
                        GetDataReaderFieldValue(dataReader, "GenderNew", employee, nameof(employee.Gender),
                            v => (Gender) (Int64) v);
                        GetDataReaderFieldValue(dataReader, "dob", employee, nameof(employee.DateOfBirth));

                        // Example: a paymethod of 'M1' becomes 5. Codes that are not listed give
                        // NULL and leave the property at its default.
                        GetDataReaderFieldValue(dataReader, "PeriodType", employee, nameof(employee.PeriodTypeId));
                        GetDataReaderFieldValue(dataReader, "taxcode", employee, nameof(employee.TaxCode));

                        GetDataReaderFieldValue(dataReader, "nino", employee, nameof(employee.EncryptedNationalInsuranceNumber), value => {
                            if (value != null)
                            {
                                return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value.ToString(), "NINO_KEY_PLACEHOLDER", 991)));
                            }
                            return null;
                        });

                        // CountryiD, Paymentid and PaymentCalculationMethodid are constant 1
                        // columns in the query, so every employee gets the same enum value for
                        // each.
                        GetDataReaderFieldValue(dataReader, "CountryiD", employee, nameof(employee.Country),
                            v => (Country) (Int64) v);
                        GetDataReaderFieldValue(dataReader, "Paymentid", employee, nameof(employee.PaymentMethod),
                            v => (PaymentMethod) (Int64) v);
                        // The alias ends in "id" in the SQL. It still matches because column names
                        // are compared without regard to case.
                        GetDataReaderFieldValue(dataReader, "PaymentCalculationMethodId", employee,
                            nameof(employee.PaymentCalculationMethod),
                            v => (PaymentCalculationMethod) (Int64) v);
                        GetDataReaderFieldValue(dataReader, "payrollid", employee, nameof(employee.FpsPayrollId));
                        GetDataReaderFieldValue(dataReader, "wk1mth1", employee,
                            nameof(employee.IsPeriodOneBasis));
                        GetDataReaderFieldValue(dataReader, "foreigncountry", employee,
                            nameof(employee.ForeignCountry));
                        // The day columns are constants: 1 for Monday to Friday and 0 for the
                        // weekend. The property names equal the aliases, and Convert turns each
                        // value into the property's type.
                        GetDataReaderFieldValue(dataReader, "IsMondayWorked", employee);
                        GetDataReaderFieldValue(dataReader, "IsTuesdayWorked", employee);
                        GetDataReaderFieldValue(dataReader, "IsWednesdayWorked", employee);
                        GetDataReaderFieldValue(dataReader, "IsThursdayWorked", employee);
                        GetDataReaderFieldValue(dataReader, "IsFridayWorked", employee);
                        GetDataReaderFieldValue(dataReader, "IsSaturdayWorked", employee);
                        GetDataReaderFieldValue(dataReader, "IsSundayWorked", employee);
                        GetDataReaderFieldValue(dataReader, "AnnualLeaveEntitlementCalculationMethodId", employee,
                            nameof(employee.AnnualLeaveEntitlementCalculationMethod),
                            v => (AnnualLeaveEntitlementCalculationMethod) (Int64) v);
                        // NITableID comes from the CASE on the employee's NI letter.
                        // HmrcBasicToolsImporter.NationalInsuranceTableFromId maps that id to a
                        // table.
                        GetDataReaderFieldValue(dataReader, "NITableID", employee, nameof(employee.NationalInsuranceTable), v => HmrcBasicToolsImporter.NationalInsuranceTableFromId((Int64) v));

                        GetDataReaderFieldValue(dataReader, "dateofleaving", employee, nameof(employee.LeaveDate));
                        GetDataReaderFieldValue(dataReader, "HoursWorkedId", employee,
                            nameof(employee.HoursWorkedStatus), v => (HoursWorkedStatus) (Int64) v);
                        GetDataReaderFieldValue(dataReader, "passportnumber", employee,
                            nameof(employee.EncryptedPassportNumber), value => {
                                if (value != null)
                                {
                                    return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value.ToString(), "PASSPORT_KEY_PLACEHOLDER", 19)));
                                }
                                return null;
                            });

                        GetDataReaderFieldValue(dataReader, "irregularemploymentindicator", employee,
                            nameof(employee.IsIrregularPaymentPattern));
                        GetDataReaderFieldValue(dataReader, "StudentLoanType", employee,
                            nameof(employee.StudentLoanPlan), v => (StudentLoanPlan) (Int64) v);
                        GetDataReaderFieldValue(dataReader, "studentloanplantypestartdate", employee,
                            nameof(employee.StudentLoanStartDate));
                        GetDataReaderFieldValue(dataReader, "actualdirector", employee,
                            nameof(employee.IsDirectorDuringYear));
                        GetDataReaderFieldValue(dataReader, "IsAlternateDirector", employee,
                            nameof(employee.IsUsingAlternateDirectorNICalculation));

                        // Rate and Annual are constant 0 columns, so both pay rates start at zero.
                        GetDataReaderFieldValue(dataReader, "Rate", employee, nameof(employee.PeriodRate));

                        GetDataReaderFieldValue(dataReader, "Annual", employee, nameof(employee.AnnualRate));

                        // The SQL sets directorStart to NULL for appointments before the payroll
                        // calendar start, so DirectorStartDate is only filled for appointments
                        // within the year.
                        GetDataReaderFieldValue(dataReader, "directorStart", employee,
                            nameof(employee.DirectorStartDate));

                        GetDataReaderFieldValue(dataReader, "LeaveYearStartDay", employee);

                        GetDataReaderFieldValue(dataReader, "startdate", employee, nameof(employee.StartDate));

                        GetDataReaderFieldValue(dataReader, "StarterDec", employee, nameof(employee.StarterDeclaration),
                            v => (StarterDeclaration) (Int64) v);

                        GetDataReaderFieldValue(dataReader, "isSeconded", employee,
                            nameof(employee.IsSecondationApplicable));
                        GetDataReaderFieldValue(dataReader, "SecondedId", employee,
                            nameof(employee.SecondedStatus), v => (SecondedStatus) (Int64) v);

                        GetDataReaderFieldValue(dataReader, "epm6",
                            employee, nameof(employee.IsEpm6Scheme));

                        GetDataReaderFieldValue(dataReader, "eeacommcit", employee,
                            nameof(employee.IsEeaCitizen));

                        // Uses the flag after the year check in DoWork, so older data never
                        // contributes starting totals.
                        if (_importYearToDateTotals)
                        {
                            // For starters who began before the payroll calendar start, the query
                            // returns 0 for these previous-employment figures instead of the
                            // stored values.
                            GetDataReaderFieldValue(dataReader, "p45previouspay", employee,
                                nameof(employee.PreviousEmploymentCumulativePay));
                            GetDataReaderFieldValue(dataReader, "p45previoustax", employee,
                                nameof(employee.PreviousEmploymentCumulativeTax));
                            // Gross pay and taxable pay both start from the same source column.
                            GetDataReaderFieldValue(dataReader, "totalpayinthisemployment", employee,
                                nameof(employee.StartingCumulativeGrossPay));
                            GetDataReaderFieldValue(dataReader, "totalpayinthisemployment", employee,
                                nameof(employee.StartingCumulativeTaxablePay));
                            GetDataReaderFieldValue(dataReader, "totaltaxinthisemployment", employee,
                                nameof(employee.StartingCumulativeTax));

                            // The summary defaults to table A and is added before its fields are
                            // set. The stored reference is filled in place, and a NULL
                            // NicYTDTableID leaves it at A.
                            var summary = new StartingNationalInsuranceTableSummary{NationalInsuranceTable = NationalInsuranceTable.A
};
                            employee.StartingNationalInsuranceTableSummaries.Add(summary);

                            GetDataReaderFieldValue(dataReader, "NicYTDTableID", summary,
                                nameof(summary.NationalInsuranceTable), v => HmrcBasicToolsImporter.NationalInsuranceTableFromId((Int64) v));
                            GetDataReaderFieldValue(dataReader, "payfornicsytd", summary,
                                nameof(summary.NicablePay));
                            GetDataReaderFieldValue(dataReader, "lelytd", summary,
                                nameof(summary.EarningsToLel));
                            GetDataReaderFieldValue(dataReader, "toptytd", summary,
                                nameof(summary.EarningsFromLelToPt));
                            // UELYTD is touelytd plus tostytd computed in SQL. If either is NULL
                            // the sum is NULL and this field is skipped.
                            GetDataReaderFieldValue(dataReader, "UELYTD", summary,
                                nameof(summary.EarningsFromPtToUel));
                            GetDataReaderFieldValue(dataReader, "totalcontributionsytd", summary,
                                nameof(summary.TotalNIContribution));
                            GetDataReaderFieldValue(dataReader, "employeescontributionsytd", summary,
                                nameof(summary.EmployeeNIContribution));

                            GetDataReaderFieldValue(dataReader, "studentloandeductionytd", employee,
                                nameof(employee.StartingCumulativeStudentLoanDeduction));

                            GetDataReaderFieldValue(dataReader, "sspytd", employee,
                                nameof(employee.StartingCumulativeStatutorySickPay));
                            GetDataReaderFieldValue(dataReader, "smpytd", employee,
                                nameof(employee.StartingCumulativeStatutoryMaternityPay));
                            GetDataReaderFieldValue(dataReader, "sppytd", employee,
                                nameof(employee.StartingCumulativeStatutoryPaternityPay));
                            GetDataReaderFieldValue(dataReader, "shppytd", employee,
                                nameof(employee.StartingCumulativeStatutorySharedParentalPay));
                            GetDataReaderFieldValue(dataReader, "sapytd", employee,
                                nameof(employee.StartingCumulativeStatutoryAdoptionPay));
                        }

                        employees.Add(employee);
                    }
                }
                dataReader.Close();
            }
        }

        #endregion

        #region class private static methods

        /// <summary>
        /// Floors rather than rounds. Example: 2 steps of 3 gives floor(66.67), which is 66.
        /// </summary>
        private static Int32 GetPercentage(int numberOfSteps, int step)
        {
            return (int)Math.Floor(step * 100.0 / numberOfSteps);
        }

        /// <summary>
        /// Use this when the column alias and the property name are the same text.
        /// </summary>
        private static bool GetDataReaderFieldValue(SQLiteDataReader dataReader, string fieldName, object target, Func<object, object> conversionFunction = null)
        {
            return GetDataReaderFieldValue(dataReader, fieldName, target, fieldName, conversionFunction);
        }

        /// <summary>
        /// Looks up the column without regard to case. A missing column writes a console warning
        /// and returns false. DBNull or null also returns false without touching the target.
        /// Otherwise the converter runs and the result is coerced to the property's type. A missing
        /// property is skipped silently and still returns true.
        /// </summary>
        private static bool GetDataReaderFieldValue(SQLiteDataReader dataReader, string fieldName, object target, string propertyName, Func<object, object> conversionFunction = null)
        {

            var found = false;
            for (var i = 0; i < dataReader.FieldCount; i++)
            {
                if (string.Compare(dataReader.GetName(i), fieldName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                Console.WriteLine($"WARNING: '{fieldName}' field does not exist in data reader.");
                return false;
            }

            // The value is read by name again after the check, so the check only decides whether a
            // warning is written.
            var value = dataReader[fieldName];

            if (value is DBNull || value == null) return false;

            if (conversionFunction != null)
            {
                value = conversionFunction(value);
            }

            // GetProperty matches public properties by exact, case-sensitive name, unlike the
            // column lookup above.
            var property = target.GetType().GetProperty(propertyName);
            if (property != null)
            {
                // Int32 values are widened first. Any other value is unboxed directly as Int64,
                // which suits the Int64 that SQLite returns for integer columns.
                if (property.PropertyType == typeof(Int64) || property.PropertyType == typeof(Int64?))
                {
                    if (value is Int32)
                    {
                        property.SetValue(target, System.Convert.ToInt64((Int32)value));
                    }
                    else
                    {
                        property.SetValue(target, (Int64)value);
                    }
                }
                else
                {
                    property.SetValue(target, Convert(value, property.PropertyType));
                }
            }

            return true;
        }

        /// <summary>
        /// Unwraps Nullable&lt;T&gt; to T and converts with Convert.ChangeType, which returns a
        /// value unchanged when it already has the target type. A DateTime that is not UTC is
        /// relabelled as UTC without shifting its clock value, so 00:00 stays 00:00.
        /// </summary>
        private static object Convert(object source, Type destinationType)
        {
            if (destinationType.IsGenericType && destinationType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                // Callers have already filtered out null, so this only matters for direct use.
                if (source == null)
                {
                    return null;
                }

                destinationType = Nullable.GetUnderlyingType(destinationType);
            }

            var destination = System.Convert.ChangeType(source, destinationType);

            if (destination is DateTime time)
            {
                if (time.Kind != DateTimeKind.Utc)
                {
                    destination = DateTime.SpecifyKind(time, DateTimeKind.Utc);
                }
            }

            return destination;
        }


        #endregion

        #region class private events

        /// <summary>
        /// Raised on whichever thread runs the property setter.
        /// </summary>
        private void OnPropertyChanged(String propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void OnPropertyChanging(String propertyName)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        #endregion

        #region class ProgressReport

        /// <summary>
        /// Carries an optional message, optional extra text and an optional step from DoWork to the
        /// ProgressChanged handler. Each null member means that part is left unchanged.
        /// </summary>
        private class ProgressReport
        {

            public String Message { get; set;} 
            public String AdditionalInformation { get; set; }
            public Int32? Step { get; set; }

        }

        #endregion

    }

}
