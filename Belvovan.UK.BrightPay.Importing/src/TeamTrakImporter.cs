/*
 * Converts one or more selected payroll database backups into new payroll data files, one output
 * file per input. Import asks the host for file paths through the delegate properties, then starts
 * a BackgroundWorker whose loop calls ImportFile for each path. ImportFile attaches the file to a
 * local SQL Server Express instance and fills an Employer, its departments and its employees
 * through ImportEmployer, ImportDepartments and ImportEmployees, then writes them with
 * Entities.CreateDataFile. Column values are copied onto model properties by name through the
 * reflective GetDataReaderFieldValue and Convert helpers. Progress is shared through the volatile
 * step counters, and Cancel only raises a flag that the loop and NextStep check between steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Importing;
using Belvovan.UK.Workings;
using Belvovan.Utilities;
using NationalInsuranceTable = Belvovan.UK.BrightPay.Data.NationalInsuranceTable;

namespace Belvovan.UK.BrightPay.Importing
{
    /// <summary>
    /// Implements IImporter. One instance keeps its worker and counters in fields, so each Import
    /// call replaces the previous worker and works with the same step and success counters.
    /// </summary>
    public class TeamTrakImporter : IImporter
    {
        #region Fields

        // When doing multicore access to the _sleepBetweenSteps field, ensure the use of 'volatile' modifier to prevent access via CPU cache
        private volatile int _sleepBetweenSteps = 38;

        /// <summary>
        /// Matches the four NextStep calls made by ImportFile for one file: employer, departments,
        /// employees and data file creation.
        /// </summary>
        private const int NumberOfStepsPerEmployer = 4;

        private volatile int _totalNumberOfSteps;

        private volatile int _currentStep;

        private volatile int _year;

        private volatile int _numberOfSuccessfulImports;

        private BackgroundWorker _worker;

        #endregion Fields

        // Constructor
        public TeamTrakImporter()
        {
        }

        #region Properties

        /// <summary>
        /// Returns the generic friendly name of the 3rd-party product from which employers can be imported.
        /// </summary>
        public string ProductName => "TeamTrak";

        /// <summary>
        /// Called once per imported file. A null result makes ImportFile write the output next to
        /// the source file.
        /// </summary>
        public Func<string> GetOutputDirectoryPath { get; set; }

        /// <summary>
        /// A required delegate that is called when the importer wants the user to select effect input files.
        /// </summary>
        public Func<ImporterInputRequest, string[]> GetInputFilePaths { get; set; }

        public Func<List<ImporterOption>, List<ImporterOption>> GetSelectedOptions { get; set; }

        /// <summary>
        /// Read both when the employer profile is chosen and again for each employee. When it
        /// returns true, tax codes are not passed through the upgrade step.
        /// </summary>
        public Func<bool> IsImportYearToDateAmounts { get; set; }

        /// <summary>
        /// The optional <see cref="Action{T}"/> delegate to execute during import progress.
        /// </summary>
        public Action<ImporterProgress> OnProgress { get; set; }

        /// <summary>
        /// Receives the output path of each file that ImportFile finished. It is called on the
        /// worker thread from inside DoWork, not through ProgressChanged.
        /// </summary>
        public Action<string> OnFileImported { get; set; }

        /// <summary>
        /// The <see cref="Action{T}"/> delegate to execute if import fails, with optional exception message.
        /// </summary>
        public Action<string> OnFailed { get; set; }

        /// <summary>
        /// Invoked directly when the file prompt returns nothing and when the loop stops on a
        /// cancellation request.
        /// </summary>
        public Action OnCancelled { get; set; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Returns once the worker has started. All reading, conversion and writing happens on the
        /// worker thread, and results arrive through the OnProgress, OnFileImported, OnFailed and
        /// OnCancelled delegates.
        /// </summary>
        public void Import()
        {
            // GetInputFilePaths is the only delegate checked before use here.
            if (GetInputFilePaths == null)
                throw new NullReferenceException("'GetInputFilePaths' function cannot be null.");

            var filePaths = GetInputFilePaths(new ImporterInputRequest
            {
                Instructions = string.Format("Select one or Team Trak employer backup files"),
                WindowsFileSelectionFilter = "TeamTrak Employer backup Files|*.bak;*.mdf",
                IsMultipleFilesAccepted = true
            });

            // If user cancelled then there is nothing to do
            if (filePaths == null || filePaths.Length == 0)
            {
                // An empty array is treated the same as a null result, so the user dismissing the
                // prompt ends the import without starting a worker.
                OnCancelled();
                return;
            }

            // Example: 3 files give 4 × 3 + 1 = 13 steps. The final report at 100 percent accounts
            // for the extra step.
            _totalNumberOfSteps = (NumberOfStepsPerEmployer * filePaths.Length) + 1; // Too allow for completion

            // Fewer files get a longer pause per step, so small imports still show visible
            // progress. Example: 12 files take the middle branch and sleep 25 ms at each of the 48
            // file steps, while 30 files do not sleep at all.
            if (filePaths.Length > 25)
                _sleepBetweenSteps = 0;
            else if (filePaths.Length > 10)
                _sleepBetweenSteps = 25;
            else
                _sleepBetweenSteps = 50;

            // Cancellation support lets CancelAsync set CancellationPending. Progress reporting is
            // needed both for the per-file reports here and for the string reports sent by
            // NextStep.
            _worker = new BackgroundWorker()
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };

            _worker.DoWork += (s, a) =>
            {
                // Files are processed in order, one at a time. An exception thrown by ImportFile
                // leaves this loop, so later files are not attempted and RunWorkerCompleted
                // receives the error.
                for (int r = 0; r < filePaths.Length; r++)
                {
                    // A cancellation requested during a file is also seen by NextStep, which makes
                    // ImportFile return null. The loop then stops here before the next file
                    // begins.
                    if (_worker.CancellationPending)
                        break;

                    var importFilePath = filePaths[r];
                    // The percentage counts finished files. Example: with r = 1 of 3 files,
                    // floor(100 × 1 / 3) = 33. Step resets the shared counter to the first step of
                    // this file, 4 × r, in the ProgressChanged handler.
                    _worker.ReportProgress((int)Math.Floor((100.0 * r) / filePaths.Length), new ProgressReport
                    {
                        Message = string.Format("Importing '{0}'.", Path.GetFileName(importFilePath)),
                        AdditionalInformation = "Reading file...",
                        Step = NumberOfStepsPerEmployer * r
                    });
                    // A null result means the file was stopped by cancellation. Such a file is
                    // neither reported to OnFileImported nor counted as a success.
                    var file = ImportFile(importFilePath);

                    if (file != null)
                    {
                        OnFileImported?.Invoke(file);
                        _numberOfSuccessfulImports++;
                    }
                }

                // Choosing between the cancelled call and the summary depends only on the pending
                // flag. A cancel that arrives after the last file has finished still reports as
                // cancelled.
                if (_worker.CancellationPending)
                    OnCancelled();
                else
                    _worker.ReportProgress(100, new ProgressReport
                    {
                        Message = filePaths.Length == 1 && _numberOfSuccessfulImports == 1
                            ? string.Format("The employer file '{0}' was imported successfully.", Path.GetFileName(filePaths[0]))
                            : string.Format("{0} of {1} employer files were imported successfully.",
                                Int32Utilities.ToWordString(_numberOfSuccessfulImports, true),
                                Int32Utilities.ToWordString(filePaths.Length, false)),
                        AdditionalInformation = _numberOfSuccessfulImports == 0 ? null : string.Format("{0} been added to the list of recent employers.", _numberOfSuccessfulImports == 1 ? "It has" : "They have")
                    });
            };

            // Handles two kinds of report. The loop in DoWork sends a ProgressReport with a
            // message and a step, and NextStep sends a plain string that only updates the
            // additional information line.
            _worker.ProgressChanged += (s, a) =>
            {
                if (a.UserState is ProgressReport progressReport)
                {
                    OnProgress(new ImporterProgress
                    {
                        Value = a.ProgressPercentage,
                        Message = progressReport.Message,
                        AdditionalInformation = progressReport.AdditionalInformation
                    });

                    // Only ProgressReport carries a step. Setting it here keeps NextStep's
                    // increments relative to the start of the current file, so the percentage
                    // matches the file position even if an earlier file stopped early.
                    if (progressReport.Step.HasValue)
                        _currentStep = progressReport.Step.Value;
                }
                else
                    if (a.UserState is string additionalInformation)
                {
                    OnProgress(new ImporterProgress
                    {
                        Value = a.ProgressPercentage,
                        Message = null,
                        AdditionalInformation = additionalInformation
                    });
                }
            };

            // Exceptions thrown inside DoWork arrive here as a.Error, including the open failure
            // raised by ImportFile, and their message goes to OnFailed.
            _worker.RunWorkerCompleted += (s, a) =>
            {
                if (a.Error != null)
                {
                    // The diagnostic output is only written when a debugger is attached, so normal
                    // runs report failures through OnFailed alone.
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        // To help diagnose import failures
                        Console.WriteLine(a.Error.Message);
                        Console.WriteLine(a.Error.StackTrace);
                    }

                    OnFailed?.Invoke(a.Error.Message);
                }
                else if (a.Cancelled)
                    OnCancelled?.Invoke();
            };

            _worker.RunWorkerAsync();
        }

        /// <summary>
        /// Only requests cancellation. The worker stops at its next check in the loop or in
        /// NextStep, so a query already running still finishes first.
        /// </summary>
        public void Cancel()
        {
            if (_worker != null && _worker.IsBusy)
                _worker.CancelAsync();
        }

        /// <summary>
        /// Returns the output file path on success, or null if cancellation was seen at one of the
        /// four NextStep checks. Any database or file error is thrown to the caller.
        /// </summary>
        private string ImportFile(string importFilePath)
        {
            // Import TeamTrak file

            var employer = new Employer
            {
                Profile = IsImportYearToDateAmounts() ? EmployerProfile.PayrollProofYearToDate : EmployerProfile.PayrollProof
            };

            // The employer above takes the year-to-date profile when IsImportYearToDateAmounts
            // returns true. These lists are filled by the import helpers below and then written
            // together.
            var employees = new List<Employee>();
            var departments = new List<Department>();

            // Connect to SQL first
            SqlConnection sqlConnection = new SqlConnection($"Data Source =.\\SQLEXPRESS; AttachDbFilename = {(importFilePath)};Integrated Security = True;Connect Timeout = 30;Trusted_Connection=True;User Instance = True;");

            // The connection string attaches the selected file to the local SQL Server Express
            // instance as a user instance, using Windows authentication. The file therefore must
            // not be attached or locked elsewhere when it is opened.
            try
            {
                sqlConnection.Open();
            }
            catch (Exception ex)
            {
                // The original exception is only written to the console. The caller receives the
                // new exception, whose message names the file.
                sqlConnection.Close();
                Console.WriteLine(ex.ToString());
                throw new Exception($"The file '{importFilePath}' could not be opened. Please ensure it is a valid TeamTrak Backup file, and that it is not currently open in Star 2024/25 or in use by another process.");
            }

            // Import employer
            if (!NextStep("Importing employer..."))
                return null;

            // Firstly import the employer
            ImportEmployer(sqlConnection, employer);

            // Import departments
            if (!NextStep("Importing departments..."))
                return null;

            // Departments are loaded before employees because ImportEmployees looks them up by Id
            // to build department associations.
            ImportDepartments(sqlConnection, departments);

            // Import employees
            if (!NextStep("Importing employees..."))
                return null;

            // Every query, including the per-employee ones, runs on this single open connection.
            // It is closed only after the employee import completes.
            ImportEmployees(sqlConnection, employees, departments);
            // The connection is released before post-processing and before the data file is
            // written, since nothing later reads from the database.
            sqlConnection.Close();

            foreach (var employee in employees)
            {
                // Upgrading codes is skipped for year-to-date imports, so those keep the tax code
                // exactly as read.
                if (!IsImportYearToDateAmounts())
                {
                    // Upgrade any deprecated NI tax code
                    employee.TaxCode = Constants.Tax.UpgradeTaxCode(employee.TaxCode);
                }

                // Correct any blank or mismatch-type NI and tax codes
                if (string.IsNullOrEmpty(employee.TaxCode))
                {
                    // A fallback code is given to any employee with no tax code, including those
                    // with no legislative row at all.
                    employee.TaxCode = "1257L";
                }

                // Called after the tax code corrections, so any work it does sees the final code.
                employee.OnImportFromExternalSource();
            }

            // Write to file
            var outputDirectoryPath = GetOutputDirectoryPath();
            // Example: for a source file at C:\data\acme.bak with no directory returned, the
            // output goes under C:\data.
            if (outputDirectoryPath == null)
                outputDirectoryPath = Path.GetDirectoryName(importFilePath);

            // The output is named after the source file with the .bpuk25 extension.
            // FileUtilities.GetSequentialPath turns that name into the final path, with 1 as its
            // second argument.
            var outputFilePath = FileUtilities.GetSequentialPath(Path.Combine(outputDirectoryPath, $"{Path.GetFileNameWithoutExtension(importFilePath)}.bpuk25"), 1);

            if (!NextStep("Creating 2025/26 data file..."))
                return null;

            // Reached only after the fourth NextStep check, so a cancellation seen there leaves no
            // output file.
            Entities.CreateDataFile(outputFilePath, employer, departments, employees, null);

            // A non-null path tells DoWork the file succeeded.
            return outputFilePath;
        }

        /// <summary>
        /// Works in two passes. It first reads EmployeeMaster into new Employee objects, then runs
        /// two parameterised queries per kept employee, keyed on WorksNumber, for legislative and
        /// previous-employment data.
        /// </summary>
        private void ImportEmployees(SqlConnection sqlConnection, List<Employee> employees, List<Department> departments)
        {
            // ImportEmployeeMaster
            SqlCommand command = sqlConnection.CreateCommand();
            command.CommandText = string.Format(@"SELECT [Company]
                                                  ,[EmpCode]
                                                  ,[EmployeeSurname]
                                                  ,[EmployeeForename]
                                                  ,[EmployeeForename2]
                                                  ,[EmployeeAddressLine1]
                                                  ,[EmployeeAddressLine2]
                                                  ,[EmployeeAddressLine3]
                                                  ,[EmployeePostCode]
                                                  ,[EmployeeGender]
                                                  ,[FrequencyDesc]
                                                  ,[EmployeeMasterBirthDate]
                                                  ,[EmployeeMasterStartDate]
                                                  ,[EmployeeMasterLeavingDate]
                                                  ,[EmployeeMasterPayrollNumber]
                                                  ,[MaritalStatusMaritalStatus]
                                                  ,[CountyCounty]
                                                  ,[AddressableTitleAddressableTitle]
                                                  ,[EmployeeMasterEmailAddress]
                                                  ,[DepartmentName]
                                                  ,[EmployeeMasterTelephoneNumber]
                                                  ,[EmployeeMasterTaxedToYear]
                                                  ,[EmployeeMasterTaxedToPeriod]
                                                  ,[EmployeeMasterEmployeeAddressLine4]
                                                  ,[EmployeeMasterSMPSPPSAP]
                                                  ,[EmployeeMasterePayslipEmailAddress]
                                                  ,[DepartmentNameDescription]
                                                  ,[EmployeeMasterInternalCandidate]
                                                  ,[EmployeeMasterPrintedPayslip]

                                                  FROM [EmployeeMaster]");

            using (var reader = command.ExecuteReader())
            {
                // The null-conditional check treats a null reader the same as an empty result set.
                while (reader?.Read() == true)
                {
                    // These defaults cover work pattern, pay method and leave settings, which the
                    // query does not supply. GetDataReaderFieldValue leaves a property unchanged
                    // when its column is null, so defaults also survive empty columns.
                    var employee = new Employee { IsMondayWorked = true, IsTuesdayWorked = true, IsWednesdayWorked = true, IsThursdayWorked = true, IsFridayWorked = true, IsSaturdayWorked = false, IsSundayWorked = false, PaymentCalculationMethod = PaymentCalculationMethod.Hourly, PeriodRate = 0, AnnualRate = 0, LeaveYearStartDay = 1, AnnualLeaveEntitlementCalculationMethod = AnnualLeaveEntitlementCalculationMethod.NumberOfAnnualLeaveDaysInYear};
                    // Each call copies one column onto the named Employee property by reflection.
                    // The column name and the property name may differ.
                    GetDataReaderFieldValue(reader, "EmpCode", employee, "WorksNumber");
                    GetDataReaderFieldValue(reader, "EmployeeForename", employee, "Name");
                    GetDataReaderFieldValue(reader, "EmployeeForename2", employee, "MiddleName");
                    GetDataReaderFieldValue(reader, "EmployeeSurname", employee, "Surname");
                    GetDataReaderFieldValue(reader, "EmployeeAddressLine1", employee, "AddressLine1");
                    GetDataReaderFieldValue(reader, "EmployeeAddressLine2", employee, "AddressLine2");
                    GetDataReaderFieldValue(reader, "EmployeeAddressLine3", employee, "AddressLine3");
                    GetDataReaderFieldValue(reader, "EmployeePostCode", employee, "PostCode");

                    // Any value other than the exact text "Female", including null or empty, is
                    // mapped to Male.
                    if (reader["EmployeeGender"].ToString() == "Female")
                        employee.Gender = Gender.Female;
                    else
                        employee.Gender = Gender.Male;

                    // Only the value "1" sets a monthly period. Every other value leaves
                    // PeriodTypeId at its default.
                    if (reader["FrequencyDesc"].ToString() == "1")
                        employee.PeriodTypeId = PeriodTypeId.Month;

                    GetDataReaderFieldValue(reader, "EmployeeMasterLeavingDate", employee, "LeaveDate");

                    // The check happens before the employee is added to the list, so skipped
                    // leavers get no department link and no legislative or P45 data. A null
                    // leaving date leaves the property at its default before the comparison.
                    if (employee.LeaveDate < Constants.StartOfPayrollCalendar)
                        continue;  // SKIP employees that left BEFORE start of 2025-26

                    GetDataReaderFieldValue(reader, "EmployeeMasterStartDate", employee, "StartDate");
                    GetDataReaderFieldValue(reader, "EmployeeMasterBirthDate", employee, "DateOfBirth");
                    GetDataReaderFieldValue(reader, "EmployeeMasterPayrollNumber", employee, "FpsPayrollId");

                    // Associate with department
                    {
                        var deptId = reader["DepartmentName"].ToString();
                        // An empty or non-numeric DepartmentName matches no department. Departments
                        // skipped on import ("Unknown" or blank) simply leave the employee without
                        // an association.
                        var department = long.TryParse(deptId, out var deptIdValue) ? departments.FirstOrDefault(e => e.Id == deptIdValue) : null;
                        // At most one association is created, marked primary with full weighting,
                        // so the employee is costed entirely to that department.
                        if (department != null)
                        {
                            employee.DepartmentAssociations.Add(new EmployeeDepartmentAssociation
                            {
                                Department = department,
                                IsPrimary = true,
                                Weighting = 1.0M
                            });
                        }
                    }

                    // The codes "1" to "4" map to specific statuses, and any other value,
                    // including blank, maps to None.
                    var marital = reader["MaritalStatusMaritalStatus"].ToString();

                    if (marital == "1")
                        employee.MaritalStatus = MaritalStatus.Single;
                    else if (marital == "2")
                        employee.MaritalStatus = MaritalStatus.Married;
                    else if (marital == "3")
                        employee.MaritalStatus = MaritalStatus.Widowed;
                    else if (marital == "4")
                        employee.MaritalStatus = MaritalStatus.DomesticPartnership;
                    else
                        employee.MaritalStatus = MaritalStatus.None;

                    employees.Add(employee);
                }
            }

            // Then we need to import EmployeeUKLegislative details
            // ImportEmployeeUKLegislative

            foreach (var employee in employees)
            {
                // One legislative query and one P45 query run for each kept employee. The number
                // of database round trips therefore grows with the number of employees.
                SqlCommand employeeUKLegislativeCommand = sqlConnection.CreateCommand();
                employeeUKLegislativeCommand.CommandText = string.Format(@"SELECT [Company]
                                                      ,[EmpCode]
                                                      ,[TaxCode]
                                                      ,[TaxCodeWM1]
                                                      ,[TaxCodeScottish]
                                                      ,[NICode]
                                                      ,[NINumber]
                                                   
                                                      ,[NIDirector]
                                                   
                                                      ,[DirectorDateAppointed]
                                                      ,[DirectorDateTerminated]
                                                      ,[DirectorProRata]
                                             
                                                      ,[StudentLoan]

                                                      ,[StudentLoanEndDate]
                                                      ,[NICodePreviously]
                                                      ,[StudentLoanType]
                                                      ,[PostGradLoan]
                                                      ,[PostGradNotifiedDate]
                                                      ,[PostGradEndDate]
                                                  FROM [EmployeeUKLegislative] WHERE [EmpCode] = @empCode");
                // A null WorksNumber is sent as DBNull. Under SQL equality rules that matches no
                // rows, so such an employee keeps its defaults.
                employeeUKLegislativeCommand.Parameters.AddWithValue("@empCode", (object)employee.WorksNumber ?? DBNull.Value);
                using (var reader = employeeUKLegislativeCommand.ExecuteReader())
                {
                    // If several rows share the same EmpCode, each row overwrites the previous
                    // one, and the last row read wins.
                    while (reader.Read())
                    {
                        // TeamTrak produces an 8 digi Tax Code but only does 4 digits in BrightPay so must split the code. We have elected to omit the first 2 digits
                        {
                            // The test looks for "00" anywhere in the code. Any code containing it
                            // has its first two characters removed, wherever the "00" sits, and
                            // other codes are copied unchanged.
                            var taxCode = reader["TaxCode"].ToString();
                            if (taxCode.Contains("00"))
                                employee.TaxCode = taxCode.Remove(0, 2);
                            else employee.TaxCode = taxCode;
                        }

                        // The WM1 column sets the period-one basis flag through the generic
                        // converter, so its stored type must convert to the property's type.
                        GetDataReaderFieldValue(reader, "TaxCodeWM1", employee, "IsPeriodOneBasis");

                        {
                            var nationalInsuranceTable = reader["NICode"].ToString();

                            // Enum.TryParse accepts an enum member name or a numeric string. A
                            // blank, null or unknown code falls back to table A below.
                            if (Enum.TryParse(nationalInsuranceTable, out NationalInsuranceTable brightPayNationalInsuranceTable))
                            {
                                employee.NationalInsuranceTable = brightPayNationalInsuranceTable;
                            }
                            else
                            {
                                // If the conversion fails, set it to a default value
                                employee.NationalInsuranceTable = NationalInsuranceTable.A;
                            }
                        }

                        {
                            var nino = reader["NINumber"].ToString();
                            // Constants.Nic.FormatNino receives the raw text, which is an empty
                            // string when the column is null.
                            employee.NationalInsuranceNumber = Constants.Nic.FormatNino(nino);
                        }

                        GetDataReaderFieldValue(reader, "NIDirector", employee, "IsDirectorDuringYear");

                        GetDataReaderFieldValue(reader, "DirectorDateAppointed", employee, "DirectorStartDate");

                        {
                            var loan = reader["StudentLoanType"].ToString();

                            // Only the codes "1" and "2" set a plan. Any other value clears the
                            // plan to NotApplicable, even when the employee had one from an
                            // earlier row.
                            if (loan == "1")
                            {
                                employee.StudentLoanPlan = StudentLoanPlan.Plan2;
                            }
                            else if (loan == "2")
                            {
                                employee.StudentLoanPlan = StudentLoanPlan.Plan4;
                            }
                            else
                                employee.StudentLoanPlan = StudentLoanPlan.NotApplicable;
                        }

                        // Null end dates leave the stop date and the director end date unchanged.
                        GetDataReaderFieldValue(reader, "StudentLoanEndDate", employee, "StudentLoanStopDate");
                        GetDataReaderFieldValue(reader, "DirectorDateTerminated", employee, "DirectorEndDate");
                        GetDataReaderFieldValue(reader, "DirectorDateTerminated", employee, "DirectorEndDate");

                        {
                            var postGraduateLoan = reader["PostGradLoan"].ToString();

                            // Only the value "1" sets a postgraduate plan. Other values leave the
                            // property as it was, unlike the student loan mapping above.
                            if (postGraduateLoan == "1")
                            {
                                employee.PostgraduateLoanPlan = PostgraduateLoanPlan.Default;
                            }

                        }
                    }
                }

                // Reads previous-employment figures only for the tax year given by
                // Constants.StartOfPayrollCalendar.Year, so rows for other years are ignored.
                SqlCommand p45yToDateCommand = sqlConnection.CreateCommand();
                p45yToDateCommand.CommandText = string.Format(@"SELECT [EmpCode], 
                                                    [P45EnglishYTDPay], 
                                                    [P45EnglishYTDTax], 
                                                    [P45TaxYear],
                                                    [P45RTICircumstance]
                                                    FROM [EmployeeUKP45YTD] WHERE EmpCode = @empCode AND  P45TaxYear = @taxYear");
                p45yToDateCommand.Parameters.AddWithValue("@empCode", (object)employee.WorksNumber ?? DBNull.Value);
                p45yToDateCommand.Parameters.AddWithValue("@taxYear", Constants.StartOfPayrollCalendar.Year);

                using (var reader = p45yToDateCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Only the pay and tax figures are copied. The query also returns other
                        // columns, such as P45TaxYear, that are not mapped here.
                        GetDataReaderFieldValue(reader, "P45EnglishYTDPay", employee, "PreviousEmploymentCumulativePay");
                        GetDataReaderFieldValue(reader, "P45EnglishYTDTax", employee, "PreviousEmploymentCumulativeTax");

                        {
                            var starterDeclaration = reader["P45RTICircumstance"].ToString();

                            // "b" and "c" select specific declarations, and any other value falls
                            // back to FirstJobInTaxYear. Employees without a matching P45 row keep
                            // their default declaration.
                            if (starterDeclaration == "b")
                            {
                                employee.StarterDeclaration = StarterDeclaration.OnlyJob;
                            }
                            else if (starterDeclaration == "c")
                            {
                                employee.StarterDeclaration = StarterDeclaration.AdditionalJob;
                            }
                            else
                                employee.StarterDeclaration = StarterDeclaration.FirstJobInTaxYear;
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Adds one Department per named row. Its Id comes from DescCode so that ImportEmployees
        /// can match each employee's DepartmentName text against it.
        /// </summary>
        private void ImportDepartments(SqlConnection sqlConnection, List<Department> departments)
        {
            SqlCommand command = sqlConnection.CreateCommand();
            command.CommandText = string.Format(@"SELECT  [DescCode]
                                                          ,[DepartmentName]
                                                     
                                                        FROM [Departments]");
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Rows with a blank name or the name "Unknown" are left out. Employees
                    // pointing at those codes end up with no association.
                    if (!string.IsNullOrEmpty(reader["DepartmentName"].ToString()) && reader["DepartmentName"].ToString() != "Unknown")
                    {
                        Department department = new Department();
                        // Convert.ToUInt32 throws on a null, negative or non-numeric DescCode.
                        // That exception fails this file and, through DoWork, the whole batch.
                        department.Id = System.Convert.ToUInt32(reader["DescCode"]);
                        department.Name = reader["DepartmentName"].ToString();
                        departments.Add(department);
                    }
                }
            }
        }

        private void ImportEmployer(SqlConnection sqlConnection, Employer employer)
        {
            // Query the database
            SqlCommand command = sqlConnection.CreateCommand();
            // The left joins keep the company row even when the tax office, contact or
            // auto-enrolment tables have no matching row. Their columns then come back null and
            // are skipped by GetDataReaderFieldValue.
            command.CommandText = ($@"SELECT [CompanyDetails].[Company]
                                              ,[CompanyDetails].[DescCode]
                                              ,[CompanyDetails].[CompanyName]
                                              ,[CompanyDetails].[CompanyAddressLine1]
                                              ,[CompanyDetails].[CompanyAddressLine2]
                                              ,[CompanyDetails].[CompanyAddressLine3]
                                              ,[CompanyDetails].[CompanyPostCode]
                                              ,[CompanyDetails].[CompanyTelephoneNumber]
                                              ,[CompanyDetails].[CompanyDetailsTradingAs]
                                              ,[CompanyDetails].[CompanyDetailsWebAddress]
                                              ,[CompanyDetails].[CompanyDetailsFaxNumber]
                                              ,[CompanyDetails].[BankSortCode]
                                              ,[CompanyDetails].[CompanyBankAccountName]
                                              ,[CompanyDetails].[CompanyDetailsBankAccountNo]
                                              ,[CompanyDetails].[CountyCounty]
                                              ,[CompanyDetails].[CompanyDetailsCompanyAddressLine4]
                                              ,[CompanyDetails].[CompanyDetailsCMAEmployerReference]
                                              ,[InlandRevenueDetails].[Company]
                                              ,[InlandRevenueDetails].[DescCode]
                                              ,[InlandRevenueDetails].[TaxDistrictName]
                                              ,[InlandRevenueDetails].[TaxDistrictNumber]
                                              ,[InlandRevenueDetails].[TaxReference]
							                  ,[P60ContactDetails].[Company]
							                  ,[P60ContactDetails].[DescCode]
							                  ,[P60ContactDetails].[P60ContactDetailsSurname]
							                  ,[P60ContactDetails].[P60ContactDetailsForename]
							                  ,[P60ContactDetails].[P60ContactDetailsEmailAddress]
							                  ,[P60ContactDetails].[P60ContactDetailsTelephoneNumber]
							                  ,[P60ContactDetails].[P60ContactDetailsCurrency]
							                  ,[P60ContactDetails].[P60ContactDetailsSchemeType]
							                  ,[P60ContactDetails].[AddressableTitleAddressableTitle]
							                  ,[P60ContactDetails].[P60ContactDetailsUniqueID]
							                  ,[P60ContactDetails].[P60ContactDetailsCessationDate]
							                  ,[P60ContactDetails].[P60ContactDetailsHMRCUserID]
							                  ,[P60ContactDetails].[P60ContactDetailsHMRCPassword]
							                  ,[UKAutoEnrolmentThresholds].[AutoEnrStagingDate]

                                              FROM [CompanyDetails] 
LEFT JOIN [InlandRevenueDetails] ON [CompanyDetails].[Company] = [InlandRevenueDetails].[Company]
LEFT JOIN [P60ContactDetails] ON [InlandRevenueDetails].[Company] = [P60ContactDetails].[Company]
LEFT JOIN [UKAutoEnrolmentThresholds] ON [P60ContactDetails].[Company] = [UKAutoEnrolmentThresholds].[Company]");
            using (var reader = command.ExecuteReader())
            {
                // Only the first joined row is used. If the query returns no rows, the first field
                // read throws, because the reader has no current row.
                reader.Read();
                GetDataReaderFieldValue(reader, "CompanyName", employer, "Name");
                GetDataReaderFieldValue(reader, "CompanyAddressLine1", employer, "AddressLine1");
                GetDataReaderFieldValue(reader, "CompanyAddressLine2", employer, "AddressLine2");
                GetDataReaderFieldValue(reader, "CompanyAddressLine3", employer, "AddressLine3");
                GetDataReaderFieldValue(reader, "CompanyPostCode", employer, "PostCode");
                GetDataReaderFieldValue(reader, "TaxDistrictNumber", employer, "EmployerPayeOfficeNumber");
                GetDataReaderFieldValue(reader, "TaxReference", employer, "EmployerPayeReferenceNumber");
                GetDataReaderFieldValue(reader, "P60ContactDetailsForename", employer, "HmrcContactName");
                GetDataReaderFieldValue(reader, "P60ContactDetailsSurname", employer, "HmrcContactSurname");
                GetDataReaderFieldValue(reader, "P60ContactDetailsHMRCUserID", employer, "HmrcSenderId");
                GetDataReaderFieldValue(reader, "P60ContactDetailsHMRCPassword", employer, "HmrcPassword");
                GetDataReaderFieldValue(reader, "P60ContactDetailsEmailAddress", employer, "HmrcContactEmail");
                GetDataReaderFieldValue(reader, "P60ContactDetailsTelephoneNumber", employer, "HmrcContactPhone");
                // A null staging date leaves AeStagingDate unset.
                GetDataReaderFieldValue(reader, "AutoEnrStagingDate", employer, "AeStagingDate");
                reader.Close();
            }
        }

        /// <summary>
        /// Returns false when cancellation is pending so that ImportFile can stop. Otherwise it
        /// pauses, advances the shared step and reports it with info as the additional information
        /// line.
        /// </summary>
        private bool NextStep(string info)
        {
            if (IsCancelled())
                return false;

            if (_sleepBetweenSteps > 0)
                System.Threading.Thread.Sleep(_sleepBetweenSteps);

            // Example: with 13 total steps, the third file (r = 2) starts at step 8, and its first
            // NextStep reports floor(900 / 13) = 69 percent.
            _worker.ReportProgress(GetPercentage(_totalNumberOfSteps, ++_currentStep), info);
            return true;
        }

        /// <summary>
        /// A worker that has not been created yet counts as not cancelled.
        /// </summary>
        private bool IsCancelled()
        {
            return _worker != null && _worker.CancellationPending;
        }

        /// <summary>
        /// Floors rather than rounds, so a step only reaches 100 when it equals the total. Example:
        /// step 12 of 13 gives floor(1200 / 13) = 92.
        /// </summary>
        private static int GetPercentage(int numberOfSteps, int step)
        {
            return (int)Math.Floor((step * 100.0) / numberOfSteps);
        }

        /// <summary>
        /// Gets a field value from a <see cref="System.Data.SqlClient.SqlDataReader"/> if the field exists and is not null or <see cref="System.DBNull"/> and assigns this value to a corresponding property of a given <see cref="Employee"/>.
        /// </summary>
        /// <param name="dataReader">The <see cref="System.Data.SqlClient.SqlDataReader"/> containing the underlying data.</param>
        /// <param name="fieldName">The name of the field column.</param>
        /// <param name="target">The <see cref="Employee"/> upon which the assignment will be made.</param>
        private static bool GetDataReaderFieldValue(DbDataReader dataReader, string fieldName, object target, Func<object, object> conversionFunction = null)
        {
            // Passes fieldName as the property name, for the case where the column and the
            // property share a name.
            return GetDataReaderFieldValue(dataReader, fieldName, target, fieldName, conversionFunction);
        }

        /// <summary>
        /// Gets a field value from a <see cref="System.Data.SqlClient.SqlDataReader"/> if the field exists and is not null or <see cref="System.DBNull"/> and assigns this value to a corresponding property of a given <see cref="Employee"/>.
        /// </summary>
        /// <param name="dataReader">The <see cref="System.Data.SqlClient.SqlDataReader"/> containing the underlying data.</param>
        /// <param name="fieldName">The name of the field column.</param>
        /// <param name="target">The <see cref="Employee"/> upon which the assignment will be made.</param>
        /// <param name="propertyName">The name of the <see cref="Employee"/> property to assign.</param>
        private static bool GetDataReaderFieldValue(DbDataReader dataReader, string fieldName, object target,
            string propertyName, Func<object, object> conversionFunction = null)
        {
            // Columns are matched by a linear, case-insensitive search over the reader's fields,
            // so a missing column can be reported instead of throwing from the indexer.
            bool exists = false;

            for (int i = 0; i < dataReader.FieldCount; i++)
            {
                if (string.Compare(dataReader.GetName(i), fieldName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    exists = true;
                    break;
                }
            }

            // We cannot guarantee a column exists in the data reader!
            if (!exists)
            {
                // A missing column only writes a warning and returns false, leaving the target
                // property unchanged.
                Console.WriteLine("WARNING: '{0}' field does not exist in data reader.", fieldName);
                return false;
            }

            var value = dataReader[fieldName];

            // Null and DBNull values also return false without assigning anything, which keeps
            // defaults and values set earlier.
            if (value == null || value is DBNull)
                return false;

            // The optional conversion runs before the type handling below, so its result must suit
            // the property type.
            if (conversionFunction != null)
                value = conversionFunction(value);

            var propertyInfo = target.GetType().GetProperty(propertyName);

            // A missing property only writes a warning, and the method still returns true even
            // though nothing was assigned.
            if (propertyInfo == null)
                Console.WriteLine("WARNING: '{0}' property does not exist on [{1}].", propertyName, target.GetType());

            // BrightPay assigns 'long' for FK whereas Star assigns 'int'. Note, you cannot assign 'int' primitive to object field which is long -
            // so do this special case bit....
            else
            if (propertyInfo.PropertyType == typeof(long) || propertyInfo.PropertyType == typeof(long?))
            {
                // A boxed int cannot be unboxed straight to long, so it is widened first. Any
                // other boxed value must already be a long, or the cast throws
                // InvalidCastException.
                if (value is int)
                    propertyInfo.SetValue(target, System.Convert.ToInt64((int)value), null);
                else
                    propertyInfo.SetValue(target, (long)value, null);
            }
            else
                propertyInfo.SetValue(target, Convert(value, propertyInfo.PropertyType), null);

            return true;
        }

        /// <summary>
        /// Turns a database value into destinationType, handling nullable targets, numeric enum
        /// values and DateTime kind, and throws if Convert.ChangeType cannot convert it.
        /// </summary>
        private static object Convert(object source, Type destinationType)
        {
            // Looks like the enum conversion needs this extra bit of type checking
            if (destinationType.IsGenericType && destinationType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                // A null source into a nullable target yields null. Otherwise the underlying type
                // is used for the conversion, because Convert.ChangeType cannot target
                // Nullable<T>.
                if (source == null)
                    return null;

                destinationType = Nullable.GetUnderlyingType(destinationType);
            }

            // Note: We may be getting 'int' fields into 'long' properties etc.
            if (source is int && destinationType.IsEnum)
                source = Enum.ToObject(destinationType, (int)source);
            else if (source is long && destinationType.IsEnum)
                source = Enum.ToObject(destinationType, (long)source);

            // Works for IConvertible sources, for example a decimal into an int. Unsupported
            // pairs, such as a string into an enum, throw InvalidCastException.
            var destinationValue = System.Convert.ChangeType(source, destinationType);

            // SpecifyKind only relabels the kind without shifting the clock time. Example: 09:00
            // with Unspecified kind becomes 09:00 UTC.
            if (destinationValue is DateTime && ((DateTime)destinationValue).Kind != DateTimeKind.Utc)
                destinationValue = DateTime.SpecifyKind((DateTime)destinationValue, DateTimeKind.Utc);

            return destinationValue;
        }

        #endregion Methods
    }
}
