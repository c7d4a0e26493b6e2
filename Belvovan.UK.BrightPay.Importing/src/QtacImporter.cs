/*
 * Imports companies and their employees from a SQL Server database file into new payroll data
 * files, one file per selected company. Import asks the host for the file and attaches it through
 * a local SQL Server Express user instance. It then lets the host pick companies read from
 * tblCompany, reads the database's tax year and hands the per-company work to a BackgroundWorker.
 * For each company the worker calls ImportEmployer, which fills an Employer and a list of Employee
 * objects through the reflection-based GetDataReaderFieldValue helper and writes them with
 * Entities.CreateDataFile. Progress flows from the worker through ProgressChanged into OnProgress,
 * and _currentStep is shared between NextStep on the worker and that handler. One open connection
 * serves every query; it is closed on the early-exit paths before the worker starts, and otherwise
 * in RunWorkerCompleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Importing;
using Belvovan.UK.Workings;
using Belvovan.Utilities;

using static Belvovan.UK.Workings.Constants;
using NationalInsuranceTable = Belvovan.UK.BrightPay.Data.NationalInsuranceTable;

namespace Belvovan.UK.BrightPay.Importing
{
    public partial class QtacImporter : IImporter
    {
        public string ProductName => "Qtac";
        /// <summary>
        /// Hooks supplied by the host. Import calls GetInputFilePaths and GetSelectedOptions
        /// synchronously before any background work starts, while GetOutputDirectoryPath and
        /// IsImportYearToDateAmounts are called later from the worker thread.
        /// </summary>
        public Func<string> GetOutputDirectoryPath { get; set; }
        public Func<ImporterInputRequest, string[]> GetInputFilePaths { get; set; }
        public Func<List<ImporterOption>, List<ImporterOption>> GetSelectedOptions { get; set; }
        public Func<bool> IsImportYearToDateAmounts { get; set; }
        /// <summary>
        /// OnProgress is called from the ProgressChanged handler and OnFileImported from inside
        /// DoWork for each written file. OnCancelled and OnFailed are called either directly from
        /// Import or from RunWorkerCompleted.
        /// </summary>
        public Action<ImporterProgress> OnProgress { get; set; }
        public Action<string> OnFileImported { get; set; }
        public Action OnCancelled { get; set; }
        public Action<string> OnFailed { get; set; }

        /// <summary>
        /// Created anew by each Import call and read by NextStep, IsCancelled and Cancel, so those
        /// only act on the most recent run.
        /// </summary>
        private BackgroundWorker _worker;
        /// <summary>
        /// Counts employers whose data file was written. It drives the per-employer percentage, the
        /// step base sent at each employer start and the closing summary.
        /// </summary>
        private volatile int _numberOfSuccessfulImports;
        /// <summary>
        /// Running step index. NextStep pre-increments it on the worker thread, and the
        /// ProgressChanged handler overwrites it with the Step of each ProgressReport, so each
        /// employer starts from a base of three times the successful imports so far.
        /// </summary>
        private volatile int _currentStep;
        /// <summary>
        /// Set in DoWork to three steps per employer plus one; GetPercentage divides by it.
        /// </summary>
        private volatile int _totalNumberOfSteps;
        /// <summary>
        /// Step budget per employer, the same value 3 that DoWork uses for the total and for each
        /// employer's starting step.
        /// </summary>
        private const int NumberOfStepsPerEmployer = 3;
        /// <summary>
        /// Tax year text read from tblLUTaxYear, compared with the two year names below to decide
        /// whether tax codes are upgraded and whether year-to-date amounts are imported.
        /// </summary>
        private string _taxYear;

        /// <summary>
        /// Year names built from StartOfPayrollCalendar. If that calendar starts in year N, the
        /// previous year reads as N-1 and N joined by a hyphen and the current year as N and N+1;
        /// _taxYear must match one of these exactly for its branch to run.
        /// </summary>
        private readonly string _nameOfPreviousYear = $@"{StartOfPayrollCalendar.Year - 1}-{StartOfPayrollCalendar.Year}";
        private readonly string _nameOfCurrentYear = $@"{StartOfPayrollCalendar.Year}-{StartOfPayrollCalendar.Year + 1}";
        
        /// <summary>
        /// Runs synchronously up to the point where the worker starts, so file selection,
        /// connection opening and company selection all happen on the caller's thread; the method
        /// then returns while employers are imported in the background.
        /// </summary>
        public void Import()
        {
            // Only this hook is checked up front, and the exception is raised before any
            // connection exists.
            if (GetInputFilePaths == null)
                throw new NullReferenceException("'GetInputFilePaths' function cannot be null.");

            // A single file is requested, and only the first returned path is used.
            var files = GetInputFilePaths(new ImporterInputRequest
            {
                Instructions = "Select Your Qtac Database File",
                WindowsFileSelectionFilter = "Qtac Data File|*.mdf",
                IsMultipleFilesAccepted = false
            });
            
            // A null or empty result counts as the user backing out and is reported as
            // cancellation, not failure.
            if (files == null || files.Length == 0)
            {
                OnCancelled();
                return;
            }
            
            var sourceFile = files[0]; //This is the sql database MDF file
            
            // Attaches the selected .mdf file to the local SQL Server Express instance as a user
            // instance, using Windows authentication.
            var connectionString = @"Data Source=.\SQLExpress;Integrated Security=true;AttachDbFilename="+sourceFile+ ";User Instance=true;";
            var connection = new SqlConnection(connectionString);
            
            // Opening is the first point where a bad, locked or non-database file shows up. The
            // connection is then released and a generic message goes to OnFailed, while the
            // exception text only goes to the console.
            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                connection.Close();
                connection.Dispose();
                Console.WriteLine(ex.ToString());
                OnFailed("The file could not be opened. Please make sure it is not already in use and that it is a valid Qtac database file.");
                return;
            }
            
            
            var selectedOptions = new List<ImporterOption>();
            
            
            //Get the company names as options for the user to select
            var company = connection.CreateCommand();
            company.CommandText =
                "Select lngPKCompany, strCompanyName From tblCompany";

            // Each company becomes an option keyed by its integer primary key and labelled with
            // its name; the worker casts the key back to int when it imports that employer.
            using (var reader = company.ExecuteReader())
            {
                while (reader.Read())
                {
                    selectedOptions.Add(new ImporterOption(reader.GetInt32(0), reader.GetString(1)));
                }
            }

            // The host returns the subset to import. A null or empty selection closes the
            // connection and reports cancellation, so no worker is created.
            var employers = GetSelectedOptions(selectedOptions);
            if (employers == null || employers.Count == 0)
            {
                connection.Close();
                connection.Dispose();
                OnCancelled();
                return;
            }
            
            //Get the Tax Year in the database
            var taxyear = connection.CreateCommand();
            // The tax year is taken from the row with sort order zero. Only the first row read is
            // used, and its text stays in _taxYear for the year-name comparisons made later for
            // each employer.
            taxyear.CommandText =
                "SELECT strTaxYear From tblLUTaxYear WHERE lngSortOrder = 0";

            using (var reader = taxyear.ExecuteReader())
            {
                reader.Read();
                _taxYear = reader["strTaxYear"].ToString();
            }


            // Progress reporting carries both the percentage reports from DoWork and the stage
            // strings from NextStep. Cancellation support is what makes Cancel and IsCancelled
            // work.
            _worker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            
            // Runs on a thread-pool thread and uses the same open connection as Import, so the
            // connection has to stay open until RunWorkerCompleted. Any exception thrown here ends
            // the run and arrives there as a.Error.
            _worker.DoWork += (s, a) =>
            {
                // Example: two employers give 3 * 2 + 1 = 7 steps.
                _totalNumberOfSteps = 3 * employers.Count + 1;

                foreach (var employer in employers)
                {
                    // The percentage counts only successful imports, so a skipped employer does
                    // not advance it. With two employers and one success so far, this reports
                    // floor(100 * 1 / 2) = 50 and a starting step of 3.
                    _worker.ReportProgress((int) Math.Floor(100.0 * _numberOfSuccessfulImports / employers.Count),
                        new ProgressReport()
                        {
                            Message = $"Importing '{employer.Value}'.",
                            Step = _numberOfSuccessfulImports * 3
                        });

                    // Returns the written file path, or null when NextStep found a pending
                    // cancellation before a stage.
                    var fileName = ImportEmployer(connection, (int) employer.Key); 

                    // Cancellation is checked after the employer call, so a file that call already
                    // wrote is neither announced nor counted. Breaking out of the loop still falls
                    // through to the summary report below.
                    if (_worker.CancellationPending)
                    {
                        a.Cancel = true;
                        break;
                    }

                    // Only a non-null path counts as a success and is passed to the host.
                    if (fileName != null)
                    {
                        OnFileImported?.Invoke(fileName);
                        _numberOfSuccessfulImports++;
                    }
                }

                // Sent once after the loop, whether the loop finished or broke for cancellation.
                // The wording switches between singular and plural with the success count, and
                // with zero successes no additional information is shown.
                _worker.ReportProgress(100, new ProgressReport()
                {
                    Message =
                        $"{_numberOfSuccessfulImports.ToWordString(true)} employer{(_numberOfSuccessfulImports == 1 ? " was" : "s were")} successfully imported from Qtac.",
                    AdditionalInformation =
                        _numberOfSuccessfulImports == 0
                            ? null
                            : (_numberOfSuccessfulImports == 1 ? "It has" : "They have") +
                        " been added to the list of employers in BrightPay."
                });
            };
            
            // Raised through the synchronization context captured when RunWorkerAsync was called,
            // such as a UI thread's. Two payload shapes arrive: a ProgressReport from DoWork and a
            // plain string from NextStep.
            _worker.ProgressChanged += (s, a) =>
            {
                switch (a.UserState)
                {
                    case ProgressReport report:
                        OnProgress(new ImporterProgress
                        {
                            Value = a.ProgressPercentage,
                            Message = report.Message,
                            AdditionalInformation = report.AdditionalInformation
                        });

                        // A report with a Step resets the shared step counter, so later NextStep
                        // calls continue from that employer's base. Example: with 7 total steps
                        // and a base of 3, the next NextStep reports step 4, which is floor(400 /
                        // 7) = 57 percent.
                        if (report.Step != null)
                            _currentStep = report.Step.Value;

                        break;
                    // Stage text from NextStep has no message of its own, so it is passed on as
                    // additional information along with the step percentage.
                    case string info:
                        OnProgress(new ImporterProgress
                        {
                            Value = a.ProgressPercentage,
                            Message = null,
                            AdditionalInformation = info
                        });
                        break;
                }
            };
            
            // Closing the connection here ends its life after a background run, whatever the
            // outcome. Errors take precedence over cancellation. A run that ends normally raises
            // neither callback, because success was already reported per file and in the summary.
            _worker.RunWorkerCompleted += (s, a) =>
            {
                connection.Close();
                connection.Dispose();

                if (a.Error != null)
                {
                    // Error details go to the console only while a debugger is attached; the host
                    // receives only the message.
                    if (Debugger.IsAttached)
                    {
                        Console.WriteLine(a.Error.Message);
                        Console.WriteLine(a.Error.StackTrace);
                    }

                    OnFailed?.Invoke(a.Error.Message);
                }
                else if (a.Cancelled)
                    OnCancelled?.Invoke();
            };
            
            // Starts DoWork and returns at once, so Import itself returns before any employer is
            // read.
            _worker.RunWorkerAsync();
            
        }

        /// <summary>
        /// This only requests cancellation, and returns false when no import is running. The worker
        /// notices it at the next step check or after the current employer finishes.
        /// </summary>
        public bool Cancel()
        {
            if (_worker != null && _worker.IsBusy)
            {
                _worker.CancelAsync();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The interface member discards the result, so callers going through IImporter cannot tell
        /// whether a run was active.
        /// </summary>
        void IImporter.Cancel() => Cancel();
        
        /// <summary>
        /// Runs the stages for one company in order: employer details, employees, an optional tax
        /// code upgrade, then the data file. Each NextStep call reports progress and checks for
        /// cancellation, and a pending cancellation returns null before any file is written.
        /// </summary>
        private string ImportEmployer(SqlConnection connection, int id)
        {
            // The profile follows the year-to-date hook: MonthlyScottish when it returns true,
            // Monthly otherwise.
            var employer = new Employer
            {
                Profile = IsImportYearToDateAmounts() ? EmployerProfile.MonthlyScottish : EmployerProfile.Monthly
            };

            var employees = new List<Employee>();

            if (!NextStep("Importing Employers"))
                return null;
            ImportEmployer(connection, employer, id);

            if (!NextStep("Importing Employees"))
                return null;
            ImportEmployees(connection, employees, id);
            
            // When the database still holds the previous tax year, each imported tax code is
            // passed through Tax.UpgradeTaxCode and each employee gets its external-import hook.
            // For the current year the codes are kept as read.
            if (_taxYear == _nameOfPreviousYear)
            {
                foreach (var employee in employees)
                {
                    employee.TaxCode = Tax.UpgradeTaxCode(employee.TaxCode);
                    
                    employee.OnImportFromExternalSource();
                }
            }
            
            // The name is the employer name with invalid filename characters removed plus the
            // .bpuk22 extension, placed in the host's output directory and passed to
            // GetSequentialPath with 1 as its second argument. The resulting path is the one both
            // written and returned.
            var fileName = FileUtilities.GetSequentialPath(Path.Combine(GetOutputDirectoryPath(), $"{employer.Name.RemoveInvalidFilenameCharacters("")}.bpuk22"), 1);
            
            // The employer and all kept employees are written together in one call.
            Entities.CreateDataFile(fileName, employer, employees);

            return fileName;
        }
        
        /// <summary>
        /// Builds one company's employee list in three passes over the shared connection. The first
        /// reads the employee rows, the second runs one bank query per kept employee, and the
        /// third, when year-to-date import is on and the database year is current, reads cumulative
        /// pay, tax basis and NI summaries. Later passes walk only the caller's list, so skipped
        /// rows get no further queries.
        /// </summary>
        private void ImportEmployees(SqlConnection connection, List<Employee> employees, int id)
        {
            // The empty date in the importing database for DateTime Fields.
            var emptyDateString = "01-Jan-1800 12:00:00 AM";

            // The source stores a missing date as this fixed value instead of NULL. Leave dates
            // and student loan stop dates are compared against it to decide when to set null.
            var emptyDate = DateTime.Parse(emptyDateString);
            
            // Target period type ids for PeriodTypeId; the source's own pay frequency codes are
            // mapped onto these further down.
            const int periodTypeWeekly = 1;
            const int periodTypeFortnightly = 2;
            const int periodTypeFourWeekly = 3;
            const int periodTypeMonthly = 5;
            const int periodTypeQuarterly = 7;
            const int periodTypeAnnually = 20;

            var employeeAllCommand = connection.CreateCommand();
            // Returns one row per employee of the company, selected by the @companyId parameter.
            employeeAllCommand.CommandText =
                string.Format(@"SELECT
                                                lngPKEmployee,
                                                strSurname,
                                                strForeNames,
                                                strSalutation,
                                                lngGender,
                                                strEmailAddress,
                                                strAddress1,
                                                strAddress2,
                                                strAddress3,
                                                strAddress4,
                                                strPostcode,
                                                strPhonenumber,
                                                lngMaritalStatus,
                                                dtmDOB,
                                                dtmJoinDate,
                                                dtmLeaveDate,
                                                strCurTaxCode,
                                                blnDirector,
                                                dtmDirectorDate,
                                                blnApplyDirectorNIRules,
                                                blnCumulativeTaxBasis,
                                                strNINumber, 
                                                blnIrregularPayment,
                                                strNormalHoursWorked,
                                                strPassportNo,
                                                strStaffNo,
                                                strEmailAddress,
                                                lngMaritalStatus, 
                                                strIRPRNumber,
                                                lngFKLUPayFrequency,
                                                lngFKLUNICode, 
                                                blnStudentLoan,
                                                lngenmStudentLoanPlanType,
                                                lngFKLUPaymentMethod, 
                                                dtmSloanStopDate

                                                FROM tblEmployee
                                                Where lngFKCompany = @companyId ");
            employeeAllCommand.Parameters.AddWithValue("@companyId", id);

            using (var employeeReader = employeeAllCommand.ExecuteReader())
            {
                while (employeeReader.Read())
                {
                    // Defaults set before any column is read. Mapped columns below overwrite
                    // fields, while a NULL column leaves the default or the Employee's own initial
                    // value.
                    var employee = new Employee
                    {
                        MinimumWageProfile = MinimumWageProfile.NationalMinimumWage,
                        PaymentCalculationMethod = PaymentCalculationMethod.Periodly,
                        LeaveYearStartDay = 1,
                        AnnualLeaveEntitlementCalculationMethod = AnnualLeaveEntitlementCalculationMethod.NumberOfAnnualLeaveDaysInYear,
                    };
                    
#region GetFields
                    // The id is read first because the bank and year-to-date queries later look
                    // each employee up by it.
                    GetDataReaderFieldValue(employeeReader, "lngPKEmployee", employee, nameof(Employee.Id));
                    GetDataReaderFieldValue(employeeReader, "strSurname", employee, nameof(Employee.Surname));
                    // If Surname is not populated, this is an empty record and is not imported.
                    if (string.IsNullOrEmpty(employee.Surname))
                        continue;
                    GetDataReaderFieldValue(employeeReader, "strForeNames", employee, nameof(Employee.Name));
                    // A row with no forename is skipped the same way, so an employee needs both
                    // names to be imported.
                    if (string.IsNullOrEmpty(employee.Name))
                        continue;
                    
                    // Only a gender value of 0 means male. Any other value gives female, including
                    // NULL, which converts to an empty string.
                    if (employeeReader["lngGender"].ToString() == "0")
                    { 
                        employee.Gender = Gender.Male;
                    }
                    else
                    {
                        employee.Gender = Gender.Female;
                    }
                    
                    GetDataReaderFieldValue(employeeReader, "strAddress1", employee, nameof(Employee.AddressLine1));
                    GetDataReaderFieldValue(employeeReader, "strAddress2", employee, nameof(Employee.AddressLine2));
                    GetDataReaderFieldValue(employeeReader, "strAddress3", employee, nameof(Employee.AddressLine3));
                    GetDataReaderFieldValue(employeeReader, "strAddress4", employee, nameof(Employee.AddressLine4));
                    GetDataReaderFieldValue(employeeReader, "strPostcode", employee, nameof(Employee.PostCode));
                    
                    // A non-empty phone number becomes the single primary personal number; an
                    // empty or NULL column adds nothing.
                    var phoneNumberValue = employeeReader["strPhonenumber"].ToString();
                    if (!string.IsNullOrEmpty(phoneNumberValue))
                    {
                        employee.PhoneNumbers.Add(new PhoneNumber
                        {
                            Value = phoneNumberValue,
                            IsPrimary = true,
                            Type = "Personal"
                        });
                    }
                    
                    // Dates go through Convert, which marks them as UTC without shifting the clock
                    // time.
                    GetDataReaderFieldValue(employeeReader, "dtmDOB", employee, nameof(Employee.DateOfBirth));
                    GetDataReaderFieldValue(employeeReader, "dtmJoinDate", employee, nameof(Employee.StartDate));
                    
                    
                    //NB: This date is not a nullable date therefore needs to be checked to work out if a worker has leaving date
                    var leaveDateValue = System.Convert.ToDateTime(employeeReader["dtmLeaveDate"]);
                    if (leaveDateValue == emptyDate) //No leaving date (This is the default)
                        employee.LeaveDate = null;
                    else
                    {
                        // A real leave date before StartOfPayrollCalendar drops the whole row.
                        // Dates on or after that start are kept, and so is any value earlier than
                        // the placeholder, because only values strictly between the two are
                        // skipped.
                        if (leaveDateValue > emptyDate && leaveDateValue < StartOfPayrollCalendar)
                            continue; //Skip these people as they left before this system year
                        GetDataReaderFieldValue(employeeReader, "dtmLeaveDate", employee, nameof(Employee.LeaveDate));
                    }

                    GetDataReaderFieldValue(employeeReader, "strCurTaxCode", employee, nameof(Employee.TaxCode));
                    GetDataReaderFieldValue(employeeReader, "blnDirector", employee, nameof(Employee.IsDirectorDuringYear));
                    // A NULL director date leaves DirectorStartDate unset, and the lifted
                    // comparison below is false for null, so nothing changes in that case.
                    GetDataReaderFieldValue(employeeReader, "dtmDirectorDate", employee, nameof(Employee.DirectorStartDate));
                    // A director start date before the start of the payroll calendar is cleared.
                    // Only later or equal dates are kept.
                    if (employee.DirectorStartDate < StartOfPayrollCalendar)
                    {
                        employee.DirectorStartDate = null;
                    }
                    // The actual director start date is cleared for every employee, whatever the
                    // source holds.
                    employee.ActualDirectorStartDate = null;

                    GetDataReaderFieldValue(employeeReader, "blnApplyDirectorNIRules", employee,
                        nameof(Employee.IsUsingAlternateDirectorNICalculation));
                    
                    //Add nico formatting to the NI column value to make it valid
                    employee.NationalInsuranceNumber =
                         Nic.FormatNino(employeeReader["strNINumber"].ToString());
                    
                    GetDataReaderFieldValue(employeeReader, "blnIrregularPayment", employee,
                        nameof(Employee.IsIrregularPaymentPattern));

                    var hoursWorkedStatus = employeeReader["strNormalHoursWorked"].ToString();
                    // Only the letters A to D map to specific statuses. Anything else, including
                    // an empty value, becomes Other.
                    if (hoursWorkedStatus == "A")
                        employee.HoursWorkedStatus = HoursWorkedStatus.LessThan16Hours;
                    else if (hoursWorkedStatus == "B")
                        employee.HoursWorkedStatus = HoursWorkedStatus.Between16And24Hours;
                    else if (hoursWorkedStatus == "C")
                        employee.HoursWorkedStatus = HoursWorkedStatus.Between24And30Hours;
                    else if (hoursWorkedStatus == "D")
                        employee.HoursWorkedStatus = HoursWorkedStatus.MoreThan30Hours;
                    else
                        employee.HoursWorkedStatus = HoursWorkedStatus.Other;

                    GetDataReaderFieldValue(employeeReader, "strPassportNo", employee, nameof(Employee.PassportNumber));
                    GetDataReaderFieldValue(employeeReader, "strStaffNo", employee, nameof(Employee.WorksNumber));

                    // Same rule as the phone number: a non-empty address becomes the single
                    // primary personal address.
                    var emailAddressValue = employeeReader["strEmailAddress"].ToString();
                    if (!string.IsNullOrEmpty(emailAddressValue))
                    {
                        employee.EmailAddresses.Add(new EmailAddress
                        {
                            Value = emailAddressValue,
                            IsPrimary = true,
                            Type = "Personal"
                        });
                    }

                    // Codes 0 to 3 map to named statuses. Every other value, including NULL read
                    // as an empty string, becomes DomesticPartnership.
                    var maritalStatus = employeeReader["lngMaritalStatus"].ToString();
                    if (maritalStatus == "0")
                        employee.MaritalStatus = MaritalStatus.Single;
                    else if (maritalStatus == "1")
                        employee.MaritalStatus = MaritalStatus.Married;
                    else if (maritalStatus == "2")
                        employee.MaritalStatus = MaritalStatus.Widowed;
                    else if (maritalStatus == "3")
                        employee.MaritalStatus = MaritalStatus.Divorced;
                    else
                        employee.MaritalStatus = MaritalStatus.DomesticPartnership;

                    GetDataReaderFieldValue(employeeReader, "strIRPRNumber", employee, nameof(Employee.FpsPayrollId));
                    
                    // Source frequency codes are remapped to different target ids: for example, 1
                    // becomes the monthly id 5 and 2 becomes the weekly id 1. Codes 6 and 7 both
                    // become annual, and any other value leaves PeriodTypeId at the Employee
                    // default.
                    var payFrequency = employeeReader["lngFKLUPayFrequency"].ToString();

                    if (payFrequency == "1")
                        employee.PeriodTypeId = periodTypeMonthly; 
                    else if (payFrequency == "2")
                        employee.PeriodTypeId = periodTypeWeekly;
                    else if (payFrequency == "3")
                        employee.PeriodTypeId = periodTypeFortnightly; 
                    else if (payFrequency == "4")
                        employee.PeriodTypeId = periodTypeFourWeekly;
                    else if (payFrequency == "5")
                        employee.PeriodTypeId = periodTypeQuarterly;
                    else if (payFrequency == "6")
                        employee.PeriodTypeId = periodTypeAnnually;
                    else if (payFrequency == "7")
                        employee.PeriodTypeId = periodTypeAnnually;

                    // The lambda receives the raw column value and unboxes it as int, so the
                    // column must hold an int. Codes map to tables in pairs, for example 2 or 5
                    // give D and 13 or 15 give V, and any code not listed falls back to A. A NULL
                    // code skips the lambda and leaves the table unchanged.
                    GetDataReaderFieldValue(employeeReader,"lngFKLUNICode",employee, nameof(Employee.NationalInsuranceTable),
                        v =>
                        {
                            if ((int)v == 1 || (int)v == 4)
                                return NationalInsuranceTable.A;
                            else if ((int)v == 2 || (int)v == 5)
                                return NationalInsuranceTable.D;
                            else if ((int)v == 13 || (int)v == 15)
                                return NationalInsuranceTable.V;
                            else if ((int)v == 14 || (int)v == 18)
                                return NationalInsuranceTable.S;
                            else if ((int)v == 3)
                                return NationalInsuranceTable.B;
                            else if ((int)v == 9)
                                return NationalInsuranceTable.L;
                            else 
                                return NationalInsuranceTable.A;
                        });
                    
                    var studentLoanPlanType = employeeReader["lngenmStudentLoanPlanType"].ToString();
                    // 1 = Plan 1
                    // 2 = Plan 2
                    if (studentLoanPlanType == "1")
                        employee.StudentLoanPlan = StudentLoanPlan.Plan1;
                    else if (studentLoanPlanType == "2")
                        employee.StudentLoanPlan = StudentLoanPlan.Plan2;
                    else
                        employee.StudentLoanPlan = StudentLoanPlan.NotApplicable;
                    
                    //NB: Again check for emptyDate, if so, then no stop date
                    var studentLoanStopDate = System.Convert.ToDateTime(employeeReader["dtmSloanStopDate"]);
                    if (studentLoanStopDate == emptyDate)
                        employee.StudentLoanStopDate = null;
                    else
                        GetDataReaderFieldValue(employeeReader, "dtmSloanStopDate", employee, nameof(Employee.StudentLoanStopDate));
                    
                    // Method code 1 gives Cheque, 2 gives Cash and 3 to 9 inclusive give
                    // CreditTransfer; anything else, such as 0 or 10, falls back to Cheque. As
                    // with the NI code, the value must be an int for the unboxing casts to
                    // succeed.
                    GetDataReaderFieldValue(employeeReader,"lngFKLUPaymentMethod",employee, nameof(Employee.PaymentMethod),
                        v =>
                        {
                            if ((int) v == 1)
                                return PaymentMethod.Cheque;
                    
                            if ((int) v == 2)
                                return PaymentMethod.Cash;
                    
                            if ((int) v >= 3 && (int) v <= 9)
                                return PaymentMethod.CreditTransfer;

                            return PaymentMethod.Cheque; //default Cheques

                        });

                    //Add to the Employee List<>
                    
                    employees.Add(employee);
                    
#endregion
                }

                // The reader has to be closed before more commands run on this connection; the
                // using block would also dispose it.
                employeeReader.Close();
            }
            
        

            //Get Bank Details
            foreach (var employee in employees)
            {
                // One query per employee, issued only after the employee reader is closed. The
                // LEFT OUTER JOINs return a row even without a bank account, and its NULL columns
                // then convert to empty strings, so those fields are set to empty text.
                var bankAccountCommand = connection.CreateCommand();
                bankAccountCommand.CommandText =
                    @"SELECT 

                                            tblBankAccount.strBankAccountNo,
                                            tblBankAccount.strBankAccountName,
                                            tblLUBank.strBankSortCode,
                                            tblLUBank.strBankName,
                                            tblLUBank.strBankBranch


                                            from tblEmployee
                                            LEFT OUTER JOIN tblBankAccount ON tblEmployee.lngFKBankAccount = tblBankAccount.lngPKBankAccount
                                            LEFT OUTER JOIN tblLUBank ON tblBankAccount.lngFKLUBank = tblLUBank.lngPKLUBank
                                            WHERE tblEmployee.lngPKEmployee = @employeeId";
                bankAccountCommand.Parameters.AddWithValue("@employeeId", employee.Id);
                
                using (var bankReader = bankAccountCommand.ExecuteReader())
                {
                    
                    // Only the first row is used; the filter on the employee key limits the result
                    // to that employee.
                    if (bankReader.Read())
                    {
                        employee.PaymentBankAccountName = bankReader["strBankAccountName"].ToString();
                        employee.PaymentBankAccountNumber = bankReader["strBankAccountNo"].ToString();
                        employee.PaymentBankSortCode = bankReader["strBankSortCode"].ToString();
                        employee.PaymentBankName = bankReader["strBankName"].ToString(); 
                        employee.PaymentBankBranch = bankReader["strBankBranch"].ToString();

                    }
                   
                }
            }


            // Import YTD Data
            if (IsImportYearToDateAmounts() && _taxYear == _nameOfCurrentYear)
            {
                // This pass runs only when the host asks for year-to-date amounts and the database
                // tax year equals the current year name. Otherwise the starting cumulative values
                // keep their defaults.
                foreach (var employee in employees)
                {
                    //Employee Cumulative Payments From The Current Tax Year
                    var employeeCumulativeCommand = connection.CreateCommand();
                    // Sums all of the employee's pay records except those with pay status 4.
                    // Grouping by employee means no row comes back when no such records exist, and
                    // then every starting amount is left as it was.
                    employeeCumulativeCommand.CommandText = string.Format(@"SELECT

                                                        SUM(dblGrossPay) AS YTDGross,
                                                        SUM(dblGrossPay) AS YTDTaxablePay,
                                                        SUM(dblTax) AS YTDTax,
                                                        SUM(dblSSP) AS YTDSSP,
                                                        SUM(dblSMP) AS YTDSMP,
                                                        SUM(dblSPP) AS YTDSPP,
                                                        SUM(dblSAP) AS YTDSAP,
                                                        SUM(dblSLoanDedn) AS YTDStudentLoan,
                                                        SUM(dblNetPay) AS YTDNetPay,
                                                        SUM(dblPensionablePay) AS YTDPensionableGross,
                                                        SUM(dblP45GP) AS P45Gross,
                                                        SUM(dblP45Tax) AS P45Tax,
                                                        SUM(dblPensionDeductions) AS YTDPensionEE


                                                        FROM tblPay
                                                        WHERE lngFKEmployee = @employeeId AND lngPayStatus != '4'
                                                        GROUP BY lngFKEmployee");
                    employeeCumulativeCommand.Parameters.AddWithValue("@employeeId", employee.Id);
                    
                    using (var currentCumulativeReader = employeeCumulativeCommand.ExecuteReader())
                    {
                        if (currentCumulativeReader.Read())
                        {
                            employee.StartingCumulativeGrossPay = System.Convert.ToDecimal(currentCumulativeReader["YTDGross"]);
                            employee.StartingCumulativeTaxablePay = System.Convert.ToDecimal(currentCumulativeReader["YTDTaxablePay"]);
                            employee.StartingCumulativeTax = System.Convert.ToDecimal(currentCumulativeReader["YTDTax"]);
                            employee.StartingCumulativeStatutorySickPay = System.Convert.ToDecimal(currentCumulativeReader["YTDSSP"]);
                            employee.StartingCumulativeStatutoryMaternityPay = System.Convert.ToDecimal(currentCumulativeReader["YTDSMP"]);
                            employee.StartingCumulativeStatutoryPaternityPay = System.Convert.ToDecimal(currentCumulativeReader["YTDSPP"]);
                            employee.StartingCumulativeStatutoryAdoptionPay = System.Convert.ToDecimal(currentCumulativeReader["YTDSAP"]);
                            employee.StartingCumulativeStudentLoanDeduction = System.Convert.ToDecimal(currentCumulativeReader["YTDStudentLoan"]);
                            employee.StartingCumulativeNetPay = System.Convert.ToDecimal(currentCumulativeReader["YTDNetPay"]);
                            employee.StartingCumulativeEmployeePensionablePay = System.Convert.ToDecimal(currentCumulativeReader["YTDPensionableGross"]);
                            employee.StartingCumulativeEmployeePensionablePay = System.Convert.ToDecimal(currentCumulativeReader["YTDPensionableGross"]);
                            // The P45 columns fill the previous-employment totals, not this
                            // employment's starting figures.
                            employee.PreviousEmploymentCumulativePay = System.Convert.ToDecimal(currentCumulativeReader["P45Gross"]);
                            employee.PreviousEmploymentCumulativeTax = System.Convert.ToDecimal(currentCumulativeReader["P45Tax"]);
                            employee.StartingCumulativeEmployeePension = System.Convert.ToDecimal(currentCumulativeReader["YTDPensionEE"]);
                        }

                        currentCumulativeReader.Close();
                    }
                    
                    // Takes the tax basis flag from the employee's most recent pay record by pay
                    // date. Only a value reading as 0 sets period-one basis; any other value, or
                    // having no pay record, leaves IsPeriodOneBasis as it was.
                    var cumulativeTaxBasisCommand = connection.CreateCommand();
                    cumulativeTaxBasisCommand.CommandText = string.Format(@"SELECT TOP 1 blnCumulativeTaxBasis FROM tblPay WHERE lngFKEmployee = @employeeId ORDER BY dtmPayDate DESC");
                    cumulativeTaxBasisCommand.Parameters.AddWithValue("@employeeId", employee.Id);
                    
                    using (var baseReader = cumulativeTaxBasisCommand.ExecuteReader())
                    {
                        if (baseReader.Read())
                        {
                            if (baseReader["blnCumulativeTaxBasis"].ToString() == "0")
                            {
                                employee.IsPeriodOneBasis = true;
                            }
                        }
                    }
                    
                    // Groups NI figures by NI code across the employee's pay records. The IS NOT
                    // NULL filter drops pay records with no NI rows, so every returned group has a
                    // code.
                    var niSummaryCommand = connection.CreateCommand();
                    niSummaryCommand.CommandText
                        = @"Select
                                            tblPayNI.lngFKLUNICode,
                                            SUM(tblPayNI.dblNIEarnings) AS YTDNicablePay,
          
                                            SUM(tblPayNI.dblNIEE) AS YTDNIEE,
                                            SUM(tblPayNI.dblNIER) AS YTDNIER,
                                            SUM(tblPayNI.dblNITotal) AS YTDTotalNI
                                         
                                            FROM tblPay
                                            LEFT OUTER JOIN tblPayNI ON tblPay.lngPKPay = tblPayNI.lngFKPay
                                            WHERE tblPay.lngFKEmployee = @employeeId AND tblPayNI.lngFKLUNICode IS NOT NULL Group BY tblPayNI.lngFKLUNICode";
                    niSummaryCommand.Parameters.AddWithValue("@employeeId", employee.Id);
                    
                    
                    using (var niSummaryReader = niSummaryCommand.ExecuteReader())
                    {

                        // Every grouped row is read. An employee whose pay history spans several
                        // NI codes gets one summary per code.
                        while (niSummaryReader.Read())
                        {
                            // Each summary starts as table A and is added to the employee's list
                            // before its fields are filled. The code mapping below then replaces
                            // the table, using the same pairs as the employee's own NI code.
                            var startingCumulativeNi = new StartingNationalInsuranceTableSummary
                            {
                                NationalInsuranceTable = NationalInsuranceTable.A
                            };
                            employee.StartingNationalInsuranceTableSummaries.Add(startingCumulativeNi);
                            GetDataReaderFieldValue(niSummaryReader, "lngFKLUNICode", startingCumulativeNi,
                                nameof(StartingNationalInsuranceTableSummary.NationalInsuranceTable), 
                                
                                v =>
                                {
                                    if ((int)v == 1 || (int)v == 4)
                                        return NationalInsuranceTable.A;
                                    else if ((int)v == 2 || (int)v == 5)
                                        return NationalInsuranceTable.D;
                                    else if ((int)v == 13 || (int)v == 15)
                                        return NationalInsuranceTable.V;
                                    else if ((int)v == 14 || (int)v == 18)
                                        return NationalInsuranceTable.S;
                                    else if ((int)v == 3)
                                        return NationalInsuranceTable.B;
                                    else if ((int)v == 9)
                                        return NationalInsuranceTable.L;
                                    else 
                                        return NationalInsuranceTable.A;
                                });
                            
                    
                            // Nicable pay, employee contribution and total contribution are copied
                            // separately for each code group.
                            GetDataReaderFieldValue(niSummaryReader, "YTDNicablePay", startingCumulativeNi,
                                nameof(StartingNationalInsuranceTableSummary.NicablePay));
                            GetDataReaderFieldValue(niSummaryReader, "YTDNIEE", startingCumulativeNi,
                                nameof(StartingNationalInsuranceTableSummary.EmployeeNIContribution));
                            GetDataReaderFieldValue(niSummaryReader, "YTDTotalNI", startingCumulativeNi,
                                nameof(StartingNationalInsuranceTableSummary.TotalNIContribution));
                        }

                        niSummaryReader.Close();
                    }
                    
                    
                }
            }
        }

        /// <summary>
        /// Reads the single company row for the given id and copies its name, address, references
        /// and joined tax district text onto the employer. The LEFT OUTER JOIN keeps a company that
        /// has no tax district, and in that case the district column is NULL and the office number
        /// is left unset.
        /// </summary>
        private void ImportEmployer(SqlConnection connection, Employer employer, int id)
        {
            //Get the Tax Office Name from the strTaxDistrict field
            var company = connection.CreateCommand();
            company.CommandText =
                "Select " +
                "tblCompany.lngPKCompany, " +
                "tblCompany.strCompanyName, " +
                "tblCompany.strAddress1, " +
                "tblCompany.strAddress2, " +
                "tblCompany.strAddress3, " +
                "tblCompany.strAddress4, " +
                "tblCompany.strPostcode, " +
                "tblCompany.strCountry, " +
                "tblCompany.lngFkTaxDistrict, " +
                "tblCompany.strTaxRef, " +
                "tblCompany.strAccountOfficeRef, " +
                "tblCompany.strSAUTR, " +
                "tblCompany.strCOTAXUTR, " +
                "tblTaxDistrict.strTaxDistrict " +
                Environment.NewLine +

                "From tblCompany " +
                Environment.NewLine +
                "LEFT OUTER JOIN tblTaxDistrict ON tblTaxDistrict.lngPKTaxDistrict = tblCompany.lngFkTaxDistrict" +
                Environment.NewLine +
                "WHERE lngPKCompany = @companyId;";
            company.Parameters.AddWithValue("@companyId", id);
            
            
            using (var companyReader = company.ExecuteReader())
            {
                // Only the first row is read; the primary key filter means at most one company
                // matches.
                companyReader.Read();

                GetDataReaderFieldValue(companyReader, "strCompanyName", employer, nameof(employer.Name));
                GetDataReaderFieldValue(companyReader, "strAddress1", employer, nameof(employer.AddressLine1));
                GetDataReaderFieldValue(companyReader, "strAddress2", employer, nameof(employer.AddressLine2));
                GetDataReaderFieldValue(companyReader, "strAddress3", employer, nameof(employer.AddressLine3));
                GetDataReaderFieldValue(companyReader, "strAddress4", employer, nameof(employer.AddressLine4));
                GetDataReaderFieldValue(companyReader, "strPostcode", employer, nameof(employer.PostCode));
                // The district name from tblTaxDistrict, not the company's district key, fills the
                // PAYE office number.
                GetDataReaderFieldValue(companyReader, "strTaxDistrict", employer, nameof(employer.EmployerPayeOfficeNumber));
                GetDataReaderFieldValue(companyReader, "strTaxRef", employer, nameof(employer.EmployerPayeReferenceNumber));
                GetDataReaderFieldValue(companyReader, "strAccountOfficeRef", employer,
                    nameof(employer.AccountsOfficeReference));
                GetDataReaderFieldValue(companyReader, "strSAUTR", employer, nameof(employer.Utr));
                GetDataReaderFieldValue(companyReader, "strCOTAXUTR", employer, nameof(employer.CotaxReference));
                
                companyReader.Close();
            }
        }

        /// <summary>
        /// Floors rather than rounds: step 3 of 7 gives floor(300 / 7) = 42. The step count must be
        /// non-zero.
        /// </summary>
        private static int GetPercentage(int numberOfSteps, int step) => (int) Math.Floor(step * 100.0 / numberOfSteps);

        /// <summary>
        /// Shorthand for the case where the column name and the property name are the same.
        /// </summary>
        private static bool GetDataReaderFieldValue(SqlDataReader dataReader, string fieldName, object target,
            Func<object, object> conversionFunction = null) =>
            GetDataReaderFieldValue(dataReader, fieldName, target, fieldName, conversionFunction);

        /// <summary>
        /// Copies one column of the current row onto a named property of target by reflection.
        /// Returns false, leaving the property untouched, when the column is missing (with a
        /// console warning) or its value is NULL. Otherwise returns true, even when target has no
        /// property of that name and nothing is set.
        /// </summary>
        private static bool GetDataReaderFieldValue(SqlDataReader dataReader, string fieldName, object target,
            string propertyName, Func<object, object> conversionFunction = null)
        {
            // Check if the field exists in the data reader.
            var exists = false;
            
            // Checks first that the column exists, ignoring case, because indexing the reader by
            // an unknown name throws rather than returning null.
            for (var i = 0; i < dataReader.FieldCount; i++)
            {
                if (string.Compare(dataReader.GetName(i), fieldName, StringComparison.OrdinalIgnoreCase) != 0)
                    continue;

                exists = true;
                break;
            }

            //if we can't find the field in the datareader, then it does not exist
            if (!exists)
            {
                Console.WriteLine(@"WARNING: '{0}' field does not exist in data reader.", fieldName);
                return false;
            }

            //get the value of the field from the datereader field
            var value = dataReader[fieldName];

            //if we can't find a value for the field, then returns false.
            if (value == null || value is DBNull)
                return false;

            // The conversion runs before the property type is looked at, so a lambda can return an
            // enum value that then goes through Convert to the property's type.
            if (conversionFunction != null)
                value = conversionFunction(value);

            
            //get property of the object with the given property name
            var property = target.GetType().GetProperty(propertyName);
            
            //if we find a match
            if (property != null)
            {
                // Long properties are handled separately: a boxed int is widened, and any other
                // value is unboxed as long, which succeeds only when it already is a long.
                if (property.PropertyType == typeof(long) || property.PropertyType == typeof(long?))
                {
                    // Integer values are widened for long properties.
                    if (value is int)
                        property.SetValue(target, System.Convert.ToInt64((int) value));
                    else
                        property.SetValue(target, (long) value);
                }
                else
                    property.SetValue(target, Convert(value, property.PropertyType));
            }

            return true;
        }
        
        /// <summary>
        /// Converts a value to the property type with Convert.ChangeType. For a nullable target the
        /// underlying type is used, and null passes through as null.
        /// </summary>
        private static object Convert(object source, Type destinationType)
        {
            if (destinationType.IsGenericType && destinationType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                if (source == null)
                    return null;

                destinationType = Nullable.GetUnderlyingType(destinationType);
            }

            var result = System.Convert.ChangeType(source, destinationType);

            // Any DateTime that is not already UTC is relabelled as UTC with SpecifyKind and keeps
            // its clock time: a value read as 10:00 stays 10:00 but is marked UTC.
            if (result is DateTime time)
            {
                if (time.Kind != DateTimeKind.Utc)
                    result = DateTime.SpecifyKind(time, DateTimeKind.Utc);
            }

            return result;
        }
        
        /// <summary>
        /// Called between the stages of one employer. Returns false without reporting when
        /// cancellation is pending; otherwise it advances the shared step and sends the stage text
        /// with the new percentage, which the ProgressChanged handler turns into additional
        /// information.
        /// </summary>
        private bool NextStep(string info)
        {
            if (IsCancelled())
                return false;
            _worker.ReportProgress(GetPercentage(_totalNumberOfSteps, ++_currentStep), info);
            return true;
        }
        
        /// <summary>
        /// False when no worker exists, so this only reflects a run started by Import.
        /// </summary>
        private bool IsCancelled() => _worker != null && _worker.CancellationPending;
    }
}
