/*
 * Converts employer data files from another payroll program into new data files for this
 * application, doing the work on a BackgroundWorker so the caller is not blocked. Import gets
 * input paths through a callback, then the worker runs ImportFile once per path. ImportFile opens
 * the file either as a SQL Server database (.mdf) or through an OLE DB Access provider, fills an
 * Employer and lists of departments, employees and, for .mdf only, subcontractors, and passes them
 * to Entities.CreateDataFile. Reader columns are copied onto entity properties by name through the
 * reflection helper GetDataReaderFieldValue. Progress moves from DoWork and NextStep through
 * ReportProgress to OnProgress, with _currentStep and _totalNumberOfSteps shared between the
 * worker and the ProgressChanged handler, and cancellation is polled between files and between
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Importing;
using Belvovan.UK.Workings;
using Belvovan.Utilities;
using NationalInsuranceTable = Belvovan.UK.BrightPay.Data.NationalInsuranceTable;

namespace Belvovan.UK.BrightPay.Importing
{
    /// <summary>
    /// Implements IImporter by reading employer, department, employee and subcontractor records
    /// from source database files and writing one new data file per input. The caller supplies the
    /// callback properties; the class itself keeps only progress counters, the current worker and
    /// the current OLE DB connection.
    /// </summary>
    public class StarImporter : IImporter
    {
        public string ProductName
        {
            // Fixed display name returned to the caller; nothing in the import logic reads it.
            get { return "Star Payroll"; }
        }

        /// <summary>
        /// Called on the worker thread once per file, just before the output path is built;
        /// returning null puts the output next to the input file.
        /// </summary>
        public Func<string> GetOutputDirectoryPath { get; set; }
        /// <summary>
        /// Called once at the start of Import with the dialog settings built below; a null or empty
        /// array counts as a cancel and no worker is created.
        /// </summary>
        public Func<ImporterInputRequest, string[]> GetInputFilePaths { get; set; }
        public Func<List<ImporterOption>, List<ImporterOption>> GetSelectedOptions { get; set; }
        /// <summary>
        /// Queried many times per file on the worker thread. It picks the employer profile, whether
        /// tax codes are upgraded, which payroll year EeBals is read for, and whether the FPS and
        /// NI year-to-date queries run at all. It must be set before Import, and a change of answer
        /// part-way through one file gives mixed results.
        /// </summary>
        public Func<bool> IsImportYearToDateAmounts { get; set; }

        /// <summary>
        /// Receives every progress report raised by the ProgressChanged handler, which calls it
        /// without a null check, so it must be set before Import.
        /// </summary>
        public Action<ImporterProgress> OnProgress { get; set; }
        /// <summary>
        /// Invoked from the worker thread with the path of each data file that was written; a file
        /// stopped by cancellation returns null and is not reported.
        /// </summary>
        public Action<string> OnFileImported { get; set; }
        /// <summary>
        /// Called when the file selection comes back empty and when cancellation is seen after the
        /// file loop; the first of these calls it without a null check.
        /// </summary>
        public Action OnCancelled { get; set; }
        /// <summary>
        /// Receives the message of any exception that escapes the worker, including the open-error
        /// messages that ImportFile builds for files it cannot open.
        /// </summary>
        public Action<string> OnFailed { get; set; }

        /// <summary>
        /// Sizes the progress scale: each file gets this many step slots plus one overall slot, so
        /// three files give 3 × 4 + 1 = 13 steps.
        /// </summary>
        private const int NumberOfStepsPerEmployer = 4;

        /// <summary>
        /// Pause in milliseconds applied in each NextStep call; Import always overwrites this
        /// starting value before the worker runs.
        /// </summary>
        private volatile int _sleepBetweenSteps = 38;
        /// <summary>
        /// Volatile because these counters are written on the worker thread and, for _currentStep,
        /// also by the ProgressChanged handler on the thread that started the worker.
        /// </summary>
        private volatile int _totalNumberOfSteps;
        /// <summary>
        /// Step index that NextStep increments before computing a percentage; the ProgressChanged
        /// handler resets it to index × NumberOfStepsPerEmployer whenever DoWork reports the start
        /// of a file.
        /// </summary>
        private volatile int _currentStep;
        /// <summary>
        /// Payroll year used in the EeBals filter; it is recomputed for every employee from
        /// IsImportYearToDateAmounts.
        /// </summary>
        private volatile int _year;
        /// <summary>
        /// Count of files whose ImportFile call returned a path; the closing summary message is
        /// built from it.
        /// </summary>
        private volatile int _numberOfSuccessfulImports;
        private bool _isMdfFormat;

        /// <summary>
        /// Connection for the Access-format branch; ImportFile replaces it for each such file and
        /// again when the ACE provider fails and the Jet provider is tried.
        /// </summary>
        private OleDbConnection oleConnection;
        /// <summary>
        /// Created anew by each Import call; Cancel, NextStep and IsCancelled all reach the running
        /// worker through this field.
        /// </summary>
        private BackgroundWorker _worker;

        public StarImporter()
        {
        }

        /// <summary>
        /// Asks for input files, sizes the progress scale and the pause, wires the three
        /// BackgroundWorker events and starts the worker. It returns at once; every result comes
        /// back through the callbacks.
        /// </summary>
        public void Import()
        {
            // The path callback is checked here because no input can be obtained without it; the
            // other callbacks are not checked before the worker starts.
            if (GetInputFilePaths == null)
            {
                throw new NullReferenceException("'GetInputFilePaths' function cannot be null.");
            }

            // The filter offers both extensions, but ImportFile chooses the reader only by whether
            // the path ends in .mdf, so any other extension goes to the OLE DB branch.
            var filePaths = GetInputFilePaths(new ImporterInputRequest
            {
                Instructions = "Select one or more Star Payroll employer data files",
                WindowsFileSelectionFilter = "Star Payroll Employer Data Files|*.mcp;*.mdf",
                IsMultipleFilesAccepted = true
            });
            // An empty or missing selection is treated as the user backing out, so only
            // OnCancelled is raised and no worker is created.
            if (filePaths == null || filePaths.Length == 0)
            {
                OnCancelled();
                return;
            }

            // For example two files give 2 × 4 + 1 = 9; NextStep measures percentages against this
            // total.
            _totalNumberOfSteps = (filePaths.Length * NumberOfStepsPerEmployer) + 1;

            // The pause per step shrinks as the batch grows: 26 or more files get 0 ms, 11 to 25
            // files get 25 ms, and up to 10 files get 50 ms. With four or five steps per file, a
            // 10-file batch spends roughly two seconds in pauses.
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

            // ReportProgress needs WorkerReportsProgress and CancelAsync needs
            // WorkerSupportsCancellation; BackgroundWorker throws InvalidOperationException on
            // those calls otherwise.
            _worker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };

            // Runs on a thread-pool thread and processes files one at a time in selection order.
            // An exception from ImportFile is not caught here, so it ends the loop, skips the
            // summary and reaches RunWorkerCompleted as an error, leaving the remaining files
            // unprocessed.
            _worker.DoWork += (s, a) =>
                                  {
                                      for (var index = 0; index < filePaths.Length; index++)
                                      {
                                          // Cancellation is polled before each file here and
                                          // inside ImportFile through NextStep.
                                          if (_worker.CancellationPending)
                                          {
                                              break;
                                          }

                                          var filePath = filePaths[index];

                                          // The percentage is the share of files already finished,
                                          // so the second of three files reports floor(100 × 1 /
                                          // 3) = 33. The Step value lets the ProgressChanged
                                          // handler move _currentStep back to this file's first
                                          // slot.
                                          _worker.ReportProgress((int)(Math.Floor(100.0 * index / filePaths.Length)),
                                                                 new ProgressReport
                                                                     {
                                                                         Message = "Importing '" +
                                                                                   Path.GetFileName(filePath) + "'.",
                                                                         AdditionalInformation = "Reading file...",
                                                                         Step = index * NumberOfStepsPerEmployer
                                                                     }
                                              );

                                          // A null result means cancellation was seen inside the
                                          // file; such a file is neither reported nor counted.
                                          var resultFilePath = ImportFile(filePath);
                                          if (resultFilePath != null)
                                          {
                                              // Runs on the worker thread, so a handler that
                                              // touches UI objects has to marshal the call itself.
                                              OnFileImported?.Invoke(resultFilePath);
                                              _numberOfSuccessfulImports++;
                                          }
                                      }

                                      // OnCancelled is raised here on the worker thread. DoWork
                                      // never sets Cancel on its event arguments, so
                                      // RunWorkerCompleted sees Cancelled as false and does not
                                      // raise it a second time.
                                      if (_worker.CancellationPending)
                                      {
                                          OnCancelled();
                                          return;
                                      }

                                      // A single selected file that succeeded gets a message with
                                      // its own name; otherwise both counts go through
                                      // Int32Utilities.ToWordString for their written form. The
                                      // second line is left null when nothing succeeded and uses
                                      // singular or plural wording according to the success count.
                                      _worker.ReportProgress(100,
                                                             new ProgressReport
                                                                 {
                                                                     Message =
                                                                         filePaths.Length == 1 &&
                                                                         _numberOfSuccessfulImports == 1
                                                                             ? "The employer file '" +
                                                                               Path.GetFileName(filePaths[0]) +
                                                                               "' was imported successfully."
                                                                             : Int32Utilities.ToWordString(_numberOfSuccessfulImports, true) + " of " +
                                                                               Int32Utilities.ToWordString(filePaths.Length, false) +
                                                                               " employer files were imported successfully.",
                                                                     AdditionalInformation =
                                                                         _numberOfSuccessfulImports == 0
                                                                             ? null
                                                                             : (_numberOfSuccessfulImports == 1
                                                                                    ? "It has "
                                                                                    : "They have ") +
                                                                               "been added to the list of recent employers."
                                                                 }
                                          );
                                  };

            // Runs on the thread whose synchronization context was current when RunWorkerAsync was
            // called. DoWork sends ProgressReport objects and NextStep sends bare strings, and the
            // two shapes fill ImporterProgress differently.
            _worker.ProgressChanged += (s, a) =>
                                           {
                                               if (a.UserState is ProgressReport)
                                               {
                                                   var progress = (ProgressReport)a.UserState;
                                                   // ProgressPercentage becomes Value, and the report's
                                                   // two texts are passed through unchanged.
                                                   OnProgress(new ImporterProgress
                                                                  {
                                                                      Value = a.ProgressPercentage,
                                                                      Message = progress.Message,
                                                                      AdditionalInformation =
                                                                          progress.AdditionalInformation
                                                                  }
                                                       );
                                                   // Only the per-file reports from DoWork carry a
                                                   // Step; the final summary leaves it null, so the
                                                   // step counter is not touched at the end.
                                                   if (progress.Step != null)
                                                   {
                                                       _currentStep = (int)progress.Step;
                                                   }
                                               }
                                               else if (a.UserState is string)
                                               {
                                                   // NextStep strings carry no headline, so Message
                                                   // stays null and the text goes in
                                                   // AdditionalInformation.
                                                   OnProgress(new ImporterProgress
                                                                  {
                                                                      Value = a.ProgressPercentage,
                                                                      Message = null,
                                                                      AdditionalInformation = (string)a.UserState
                                                                  }
                                                       );
                                               }
                                           };

            // Ends the run: an escaped exception becomes an OnFailed call with its message, and a
            // normal finish needs no call because DoWork has already sent the summary.
            _worker.RunWorkerCompleted += (s, a) =>
                                              {
                                                  if (a.Error != null)
                                                  {
                                                      // Exception details are written to the console only
                                                      // while a debugger is attached; the caller always
                                                      // gets the message text.
                                                      if (Debugger.IsAttached)
                                                      {
                                                          Console.WriteLine(a.Error.Message);
                                                          Console.WriteLine(a.Error.StackTrace);
                                                      }

                                                      OnFailed?.Invoke(a.Error.Message);
                                                  }
                                                  else if (a.Cancelled)
                                                  {
                                                      OnCancelled?.Invoke();
                                                  }
                                              };

            // Starts DoWork on a pool thread and returns immediately.
            _worker.RunWorkerAsync();
        }

        /// <summary>
        /// Only requests cancellation: the worker stops at the next file boundary or NextStep call,
        /// so a query that is already running completes first.
        /// </summary>
        public void Cancel()
        {
            // Attempt cancel background process.
            if (_worker != null && _worker.IsBusy)
            {
                _worker.CancelAsync();
            }
        }

        /// <summary>
        /// Reads one source file into fresh entity objects and writes a new data file from them.
        /// Returns the written path, or null when cancellation is seen at any NextStep; open
        /// failures and query errors throw. The .mdf branch takes five steps, subcontractors
        /// included, the Access branch four, and both then finish with tax-code adjustment and
        /// output path selection.
        /// </summary>
        private string ImportFile(string importFilePath)
        {
            // A year-to-date import marks the employer with the accounting-office profile;
            // otherwise the regular profile is used.
            var employer = new Employer
            {
                Profile = IsImportYearToDateAmounts() ? EmployerProfile.AccountingOffice : EmployerProfile.Regular
            };
            // Filled by the importers below; departments must be read before employees because
            // employees are linked to them by Id.
            var employees = new List<Employee>();
            var departments = new List<Department>();
            var subcontractors = new List<Subcontractor>();

            // The extension check ignores case, so ".MDF" also goes down the SQL Server route.
            if (importFilePath.EndsWith(".mdf", StringComparison.OrdinalIgnoreCase))
            {
                _isMdfFormat = true;

                // Attaches the .mdf file to a local SQL Server Express user instance with Windows
                // authentication; the file path is placed straight into the connection string.
                var sqlConnection = new SqlConnection("Data Source =.\\SQLEXPRESS; AttachDbFilename = " + importFilePath + ";Integrated Security = True;Connect Timeout = 30;Trusted_Connection=True;User Instance = True;");
                try
                {
                    sqlConnection.Open();
                }
                catch (Exception ex)
                {
                    // On failure the original error goes to the console and is replaced by a
                    // message that names the file.
                    sqlConnection.Close();
                    Console.WriteLine(ex.ToString());
                    // The second format argument is a fixed year label that is used twice in the
                    // message.
                    throw new Exception(string.Format("The file '{0}' could not be opened. Please ensure it is " +
                                                      "a valid Star Payroll {1} file, and that it is not currently " +
                                                      "open in Star {1} or in use by another process.",
                                                      importFilePath, "2024/25"));
                }

                // Each NextStep both reports progress and checks for cancellation; returning null
                // here leaves this file uncounted and unreported.
                if (!NextStep("Importing employer..."))
                    return null;
                // Order matters only for departments and employees: ImportEmployeesSql links each
                // employee to the department list filled just before it.
                ImportEmployerSql(sqlConnection, employer);

                if (!NextStep("Importing departments..."))
                    return null;
                ImportDepartmentsSql(sqlConnection, departments);

                if (!NextStep("Importing employees..."))
                    return null;
                ImportEmployeesSql(sqlConnection, employees, departments);
               
                if (!NextStep("Importing subcontractors..."))
                    return null;
                // Subcontractors come from the same EeDetails table as employees, split off by the
                // SCStatus column; only this branch imports them.
                ImportSubcontractorsSql(sqlConnection, subcontractors);

                sqlConnection.Close();
            }
            else
            {
                try
                {
                    // The ACE provider is tried first; if it cannot open the file, the Jet
                    // provider is tried on a new connection object.
                    oleConnection =
                        new OleDbConnection(
                            string.Format("Provider=Microsoft.ACE.OLEDB.12.0; Data Source={0};", importFilePath));
                    try
                    {
                        oleConnection.Open();
                    }
                    catch (Exception oleException)
                    {
                        oleConnection =
                            new OleDbConnection(
                                string.Format("Provider=Microsoft.Jet.OLEDB.4.0; Data Source={0};", importFilePath));
                        try
                        {
                            oleConnection.Open();
                        }
                        catch (Exception)
                        {
                            oleConnection.Close();
                            // The logged exception is the one from the ACE attempt, not the Jet
                            // one.
                            Console.WriteLine(oleException.ToString());
                            // When both providers fail, the thrown message names the file and
                            // points to the 32-bit build.
                            throw new Exception(string.Format(
                                "The file '{0}' could not be opened. Please install the 32bit version " +
                                "of BrightPay and try again or contact the support team for assistance.",
                                importFilePath));
                        }
                    }
                }
                catch (Exception)
                {
                    // This outer catch also receives the exception thrown above. It closes the
                    // connection and rethrows, so the open error reaches the user.
                    oleConnection.Close();
                    throw;
                }

                // The Access branch has no subcontractor step, so it reports one step fewer per
                // file than the .mdf branch.
                if (!NextStep("Importing employer..."))
                    return null;
                ImportEmployer(oleConnection, employer);

                if (!NextStep("Importing departments..."))
                    return null;
                ImportDepartments(oleConnection, departments);

                if (!NextStep("Importing employees..."))
                    return null;
                ImportEmployees(oleConnection, employees, departments);

                oleConnection.Close();
            }

            // Runs for both branches once every employee is loaded.
            foreach (var employee in employees)
            {
                // Without year-to-date amounts, each code goes through
                // Constants.Tax.UpgradeTaxCode before the empty check below.
                if (!IsImportYearToDateAmounts())
                {
                    employee.TaxCode = Constants.Tax.UpgradeTaxCode(employee.TaxCode);
                }
                // An employee left with a null or empty code, for example one with no EeBals or
                // FPS row, receives this fixed default code.
                if (string.IsNullOrEmpty(employee.TaxCode))
                {
                    employee.TaxCode = "1250L";
                }
                // The import hook runs only after the tax code is final.
                employee.OnImportFromExternalSource();
            }

            // Called once per file on the worker thread.
            var outputDirectoryPath = GetOutputDirectoryPath();
            if (outputDirectoryPath == null)
            {
                outputDirectoryPath = Path.GetDirectoryName(importFilePath);
            }
            // The name comes from the input file with a new extension, so payroll.mcp gives the
            // candidate payroll.bpuk25 in the chosen folder, which FileUtilities.GetSequentialPath
            // then receives.
            var outputFilePath = FileUtilities.GetSequentialPath(Path.Combine(outputDirectoryPath, Path.GetFileNameWithoutExtension(importFilePath) + "." + "bpuk25"), 1);

            // This last step is checked before writing, so a cancel at this point leaves no output
            // file behind.
            if (!NextStep("Creating 2025/26 data file..."))
                return null;

            // Only after the file has been written is the path returned and counted by DoWork.
            Entities.CreateDataFile(outputFilePath, employer, departments, employees, subcontractors);

            return outputFilePath;
        }

        /// <summary>
        /// Adds one Department for each Depts row whose name is non-empty and not the literal
        /// [Default]; employees assigned to those rows end up with no department link. The SQL
        /// variant below is the same apart from the connection type.
        /// </summary>
        private void ImportDepartments(OleDbConnection connection, List<Department> departments)
        {
            var departmentCommand = connection.CreateCommand();
            departmentCommand.CommandText = "Select DeptName, DeptID From Depts";
            using (var departmentReader = departmentCommand.ExecuteReader())
            {
                while (departmentReader.Read())
                {
                    // ToString on a database null gives an empty string, so null names are caught
                    // by the same emptiness test.
                    if (!string.IsNullOrEmpty(departmentReader["DeptName"].ToString())
                        &&
                        departmentReader["DeptName"].ToString() != "[Default]"
                    )
                    {
                        var department = new Department();
                        // DeptID goes through the reflection helper, which converts the column
                        // value to the type of the Id property; a null DeptID leaves Id as
                        // constructed.
                        GetDataReaderFieldValue(departmentReader, "DeptID", department, "Id");
                        department.Name = departmentReader["DeptName"].ToString();
                        departments.Add(department);
                    }
                }
            }
        }

        /// <summary>
        /// Same filter and mapping as ImportDepartments, run against the SQL Server connection.
        /// </summary>
        private void ImportDepartmentsSql(SqlConnection sqlConnection, List<Department> departments)
        {
            var departmentCommand = sqlConnection.CreateCommand();
            departmentCommand.CommandText = "Select DeptName, DeptID From Depts";
            using (var departmentReader = departmentCommand.ExecuteReader())
            {
                while (departmentReader.Read())
                {
                    if (!string.IsNullOrEmpty(departmentReader["DeptName"].ToString())
                        &&
                        departmentReader["DeptName"].ToString() != "[Default]"
                    )
                    {
                        var department = new Department();
                        GetDataReaderFieldValue(departmentReader, "DeptID", department, "Id");
                        department.Name = departmentReader["DeptName"].ToString();
                        departments.Add(department);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a Subcontractor for every EeDetails row whose SCStatus text is not "0", each one
        /// set to irregular tax periods. ImportEmployeesSql reads the same rows and applies its own
        /// test on the same column.
        /// </summary>
        private void ImportSubcontractorsSql(SqlConnection sqlConnection, List<Subcontractor> subcontractors)
        {
            var subcontractorCommand = sqlConnection.CreateCommand();
            subcontractorCommand.CommandText = string.Format(
                    @"Select                          
                                    SCStatus,
                                    EeID,
                                    EEref,
                                    Forename,
                                    Surname,
                                    Title,
                                    EeAddr1,
                                    EeAddr2,
                                    EeAddr3,
                                    EeAddr4,  
                                    PayMethod,
                                    Frequency,
                                    BankCode,
                                    BankAcNo,
                                    BankAcName,
                                    SCUUniqueTaxRef
FROM EeDetails");
            using (var subcontractorReader = subcontractorCommand.ExecuteReader())
            {
                while (subcontractorReader != null && subcontractorReader.Read())
                {
                    var subcontractor = new Subcontractor();
                    // Rows whose SCStatus text is "0" are left for ImportEmployeesSql.
                    var subContractor = subcontractorReader["SCStatus"].ToString();
                    if (subContractor != "0")
                    {
                        subcontractor.PaymentScheduleType = SubcontractorPaymentScheduleType.IrregularTaxPeriods;
                        GetDataReaderFieldValue(subcontractorReader, "EeID", subcontractor, "Id");
                        GetDataReaderFieldValue(subcontractorReader, "EEref", subcontractor, "WorksNumber");
                        // Forename fills both Name and, two lines below, TradingName.
                        GetDataReaderFieldValue(subcontractorReader, "Forename", subcontractor, "Name");
                        GetDataReaderFieldValue(subcontractorReader, "Surname", subcontractor, "Surname");
                        GetDataReaderFieldValue(subcontractorReader, "Forename", subcontractor, "TradingName");
                        GetDataReaderFieldValue(subcontractorReader, "Title", subcontractor, "Title");
                        GetDataReaderFieldValue(subcontractorReader, "EeAddr1", subcontractor, "AddressLine1");
                        GetDataReaderFieldValue(subcontractorReader, "EeAddr2", subcontractor, "AddressLine2");
                        GetDataReaderFieldValue(subcontractorReader, "EeAddr3", subcontractor, "AddressLine3");
                        GetDataReaderFieldValue(subcontractorReader, "EeAddr4", subcontractor, "AddressLine4");

                        // PayMethod codes: 1 gives credit transfer, 2 and 3 give cheque, 4 gives
                        // cash; any other value leaves the default payment method.
                        if (subcontractorReader["PayMethod"].ToString() == "1")
                        {
                            subcontractor.PaymentMethod = PaymentMethod.CreditTransfer;
                        }
                        else if (subcontractorReader["PayMethod"].ToString() == "2")
                        {
                            subcontractor.PaymentMethod = PaymentMethod.Cheque;
                        }
                        else if (subcontractorReader["PayMethod"].ToString() == "3")
                        {
                            subcontractor.PaymentMethod = PaymentMethod.Cheque;
                        }
                        else if (subcontractorReader["PayMethod"].ToString() == "4")
                        {
                            subcontractor.PaymentMethod = PaymentMethod.Cash;
                        }

                        // Subcontractor periods are only weekly or monthly: 52 and 26 map to Week,
                        // while 12, 13 and 4 map to Month; other values leave the default.
                        if (subcontractorReader["Frequency"].ToString() == "12")
                        {
                            subcontractor.TaxPeriodTypeId = TaxPeriodTypeId.Month;
                        }
                        else if (subcontractorReader["Frequency"].ToString() == "52")
                        {
                            subcontractor.TaxPeriodTypeId = TaxPeriodTypeId.Week;
                        }
                        else if (subcontractorReader["Frequency"].ToString() == "26")
                        {
                            subcontractor.TaxPeriodTypeId = TaxPeriodTypeId.Week;
                        }
                        else if (subcontractorReader["Frequency"].ToString() == "13")
                        {
                            subcontractor.TaxPeriodTypeId = TaxPeriodTypeId.Month;
                        }
                        else if (subcontractorReader["Frequency"].ToString() == "4")
                        {
                            subcontractor.TaxPeriodTypeId = TaxPeriodTypeId.Month;
                        }

                        // Sort codes are stored as bare digits and hyphenated starting from the
                        // right, e.g. "123456" becomes "1234-56" after Insert(4) and "12-34-56"
                        // after Insert(2). Inserting at 4 first keeps index 2 pointing at the same
                        // place, and a code shorter than four characters makes Insert throw
                        // ArgumentOutOfRangeException.
                        var bankCode = subcontractorReader["BankCode"].ToString();
                        if (!string.IsNullOrEmpty(bankCode))
                        {
                            bankCode = bankCode.Insert(4, "-").Insert(2, "-");
                            subcontractor.PaymentBankSortCode = bankCode;
                        }
                        // A null UTR or account number column leaves that property unset.
                        GetDataReaderFieldValue(subcontractorReader, "SCUUniqueTaxRef", subcontractor, "Utr");
                        GetDataReaderFieldValue(subcontractorReader, "BankAcNo", subcontractor, "PaymentBankAccountNumber");
                        
                        subcontractors.Add(subcontractor);
                    }
                }
            }
        }

        /// <summary>
        /// Works in two passes. First every qualifying EeDetails row becomes an Employee with
        /// defaults and basic fields; then each kept employee gets its own queries for tax details,
        /// year-to-date figures when asked for, department link and student loan. The second pass
        /// relies on the Id set in the first, and the department link relies on the list filled by
        /// ImportDepartmentsSql.
        /// </summary>
        private void ImportEmployeesSql(SqlConnection sqlConnection,
                                     List<Employee> employees,
                                     List<Department> departments)
        {
            // Periods per year used to annualise PeriodRate; the weekly case multiplies by a
            // literal 52 further down.
            var monthsPerYear = 12m;
            var fortnightsPerYear = 26m;
            var fourWeekPeriodsPerYear = 13m;
            var quartersPerYear = 4m;

            var employeeCommand = sqlConnection.CreateCommand();
            // SCStatus is included so rows can be filtered below; the other columns feed the
            // employee properties of the same meaning.
            employeeCommand.CommandText = string.Format("SELECT\r\n                                    SCStatus,\r\n                                    EeID,\r\n                                    EEref,\r\n                                    Forename,\r\n                                    Surname,\r\n                                    Title,\r\n                                    EeAddr1,\r\n                                    EeAddr2,\r\n                                    EeAddr3,\r\n                                    EeAddr4,\r\n                                    Female,\r\n                                    PayMethod,\r\n                                    Frequency,\r\n                                    LeaveDate,\r\n                                    StartDate,\r\n                                    BirthDate,\r\n                                    DirStartDate,\r\n                                    NINumber,\r\n                                    NILetter,\r\n                                    BankCode,\r\n                                    BankAcNo,\r\n                                    BankAcName,\r\n                                    Postcode,\r\n                                    Country,\r\n                                    Email,\r\n                                    Passport_Number,\r\n                                    StartingDeclaration\r\n\r\n                                    FROM EeDetails");
            using (var employeeReader = employeeCommand.ExecuteReader())
            {
                while (employeeReader != null && employeeReader.Read())
                {
                    // Defaults set before any column is read: Monday to Friday worked, daily
                    // payment calculation, a leave year that starts on day 1, and leave counted in
                    // days per year.
                    var employee = new Employee
                                       {
                                           IsMondayWorked = true,
                                           IsTuesdayWorked = true,
                                           IsWednesdayWorked = true,
                                           IsThursdayWorked = true,
                                           IsFridayWorked = true,
                                           IsSaturdayWorked = false,
                                           IsSundayWorked = false,
                                           PaymentCalculationMethod = PaymentCalculationMethod.Daily,
                                           LeaveYearStartDay = 1,
                                           AnnualLeaveEntitlementCalculationMethod =
                                               AnnualLeaveEntitlementCalculationMethod.NumberOfAnnualLeaveDaysInYear,
                                       };

                    // Rows whose SCStatus text is "1" are skipped; every other value, including a
                    // database null (empty text), becomes an employee.
                    var active = employeeReader["SCStatus"].ToString();
                    if (active != "1")
                    {
                        GetDataReaderFieldValue(employeeReader, "EeID", employee, "Id");
                        GetDataReaderFieldValue(employeeReader, "EEref", employee, "WorksNumber");
                        GetDataReaderFieldValue(employeeReader, "Forename", employee, "Name");
                        GetDataReaderFieldValue(employeeReader, "Surname", employee, "Surname");
                        GetDataReaderFieldValue(employeeReader, "Title", employee, "Title");
                        GetDataReaderFieldValue(employeeReader, "EeAddr1", employee, "AddressLine1");
                        GetDataReaderFieldValue(employeeReader, "EeAddr2", employee, "AddressLine2");
                        GetDataReaderFieldValue(employeeReader, "EeAddr3", employee, "AddressLine3");
                        GetDataReaderFieldValue(employeeReader, "EeAddr4", employee, "AddressLine4");

                        // A set bit column reads as "True"; false, null or any other text gives
                        // Male.
                        if (employeeReader["Female"].ToString() == "True")
                        {
                            employee.Gender = Gender.Female;
                        }
                        else
                        {
                            employee.Gender = Gender.Male;
                        }

                        if (employeeReader["PayMethod"].ToString() == "1")
                        {
                            employee.PaymentMethod = PaymentMethod.CreditTransfer;
                        }
                        else if (employeeReader["PayMethod"].ToString() == "2")
                        {
                            employee.PaymentMethod = PaymentMethod.Cheque;
                        }
                        else if (employeeReader["PayMethod"].ToString() == "3")
                        {
                            employee.PaymentMethod = PaymentMethod.Cheque;
                        }
                        else if (employeeReader["PayMethod"].ToString() == "4")
                        {
                            employee.PaymentMethod = PaymentMethod.Cash;
                        }

                        // Frequency codes: 12 month, 52 week, 26 fortnight, 13 four-week, 4
                        // quarter, 1 twelve-month; any other value leaves PeriodTypeId at its
                        // default.
                        if (employeeReader["Frequency"].ToString() == "12")
                        {
                            employee.PeriodTypeId = PeriodTypeId.Month;
                        }
                        else if (employeeReader["Frequency"].ToString() == "52")
                        {
                            employee.PeriodTypeId = PeriodTypeId.Week;
                        }
                        else if (employeeReader["Frequency"].ToString() == "26")
                        {
                            employee.PeriodTypeId = PeriodTypeId.Fortnight;
                        }
                        else if (employeeReader["Frequency"].ToString() == "13")
                        {
                            employee.PeriodTypeId = PeriodTypeId.FourWeek;
                        }
                        else if (employeeReader["Frequency"].ToString() == "4")
                        {
                            employee.PeriodTypeId = PeriodTypeId.Quarter;
                        }
                        else if (employeeReader["Frequency"].ToString() == "1")
                        {
                            employee.PeriodTypeId = PeriodTypeId.TwelveMonth;
                        }

                        // An employee whose leave date comes before the start of the payroll
                        // calendar is discarded here, along with the fields already set on it.
                        GetDataReaderFieldValue(employeeReader, "LeaveDate", employee, "LeaveDate");
                        if (employee.LeaveDate < Constants.StartOfPayrollCalendar)
                            continue;
                        GetDataReaderFieldValue(employeeReader, "StartDate", employee, "StartDate");
                        GetDataReaderFieldValue(employeeReader, "BirthDate", employee, "DateOfBirth");

                        // A director start date before the payroll calendar start clears both
                        // director date properties but still flags the person as a director; a
                        // later date is copied through the helper. An empty column leaves the
                        // director fields as constructed.
                        var dirDateString = employeeReader["DirStartDate"].ToString();
                        if (!string.IsNullOrEmpty(dirDateString))
                        {
                            if (System.Convert.ToDateTime(dirDateString) < Constants.StartOfPayrollCalendar)
                            {
                                employee.DirectorStartDate = null;
                                employee.ActualDirectorStartDate = null;
                                employee.IsDirectorDuringYear = true;
                            }
                            else
                            {
                                GetDataReaderFieldValue(employeeReader, "DirStartDate", employee, "DirStartDate");
                                employee.IsDirectorDuringYear = true;
                            }
                        }

                        // This branch formats the NI number through Constants.Nic.FormatNino,
                        // whereas the Access branch copies it as read.
                        employee.NationalInsuranceNumber = Constants.Nic.FormatNino(employeeReader["NINumber"].ToString());

                        // Enum.TryParse fails on empty or unknown text, and that falls back to
                        // table A.
                        var nationalInsuranceTableString = employeeReader["NILetter"].ToString();
                        employee.NationalInsuranceTable = Enum.TryParse(nationalInsuranceTableString,
                                                                        out NationalInsuranceTable
                                                                                nationalInsuranceTable)
                                                              ? nationalInsuranceTable
                                                              : NationalInsuranceTable.A;

                        // Same right-to-left hyphenation as for subcontractors; an empty code is
                        // stored as an empty string rather than left unset.
                        var paymentBankSortCode = employeeReader["BankCode"].ToString();
                        if (!string.IsNullOrEmpty(paymentBankSortCode))
                        {
                            paymentBankSortCode = paymentBankSortCode.Insert(4, "-").Insert(2, "-");
                        }
                        employee.PaymentBankSortCode = paymentBankSortCode;
                        GetDataReaderFieldValue(employeeReader, "BankAcNo", employee, "PaymentBankAccountNumber");
                        GetDataReaderFieldValue(employeeReader, "Postcode", employee, "PostCode");

                        // Full names and the listed short forms map to the four countries; any
                        // other text leaves Country unchanged.
                        if (employeeReader["Country"].ToString() == "England" || employeeReader["Country"].ToString() == "Eng")
                        {
                            employee.Country = Country.England;
                        }
                        else if (employeeReader["Country"].ToString() == "Wales" || employeeReader["Country"].ToString() == "Wal")
                        {
                            employee.Country = Country.Wales;
                        }
                        else if (employeeReader["Country"].ToString() == "Scotland" || employeeReader["Country"].ToString() == "Scot")
                        {
                            employee.Country = Country.Scotland;
                        }
                        else if (employeeReader["Country"].ToString() == "Northern Ireland" || employeeReader["Country"].ToString() == "NI")
                        {
                            employee.Country = Country.NorthernIreland;
                        }

                        // The reader indexer falls back to a case-insensitive name match, so
                        // "EMail" reads the same Email column that was tested.
                        if (!string.IsNullOrEmpty(employeeReader["Email"].ToString()))
                        {
                            employee.EmailAddresses.Add(new EmailAddress()
                            {
                                Value = employeeReader["EMail"].ToString(),
                                IsPrimary = true,
                                Type = "Personal"
                            });
                        }
                        // Passport number and bank account name are copied only when their columns
                        // are non-null.
                        GetDataReaderFieldValue(employeeReader, "Passport_Number", employee, "PassportNumber");
                        GetDataReaderFieldValue(employeeReader, "BankAcName", employee, "PaymentBankAccountName");
                        var declaration = employeeReader["StartingDeclaration"].ToString();

                        // Declaration codes 1, 2 and 3 map to the three starter declarations; any
                        // other value leaves the declaration unset.
                        if (declaration == "1")
                        {
                            employee.StarterDeclaration = StarterDeclaration.FirstJobInTaxYear;
                        }
                        else if (declaration == "2")
                        {
                            employee.StarterDeclaration = StarterDeclaration.OnlyJob;
                        }
                        else if (declaration == "3")
                        {
                            employee.StarterDeclaration = StarterDeclaration.AdditionalJob;
                        }

                        employees.Add(employee);
                    }
                }
            }

            // Second pass: one set of queries per employee kept above, each built by formatting
            // the employee Id into the SQL text.
            foreach (var employee in employees)
            {
                var employeeDetailCommand = sqlConnection.CreateCommand();
                // A year-to-date import reads EeBals for the current payroll year; otherwise the
                // previous payroll year is used.
                _year = IsImportYearToDateAmounts() ? Constants.StartOfPayrollCalendar.Year : Constants.StartOfPreviousPayrollCalender.Year;
                employeeDetailCommand.CommandText = string.Format(string.Format("SELECT \r\n                                                        TaxCode,\r\n                                                        Week1,\r\n                                                        PrevP45Pay,\r\n                                                        PrevP45Tax\r\n\r\n                                                        FROM EeBals\r\n                                                        WHERE EeId = {0} AND PYear = {1}", employee.Id, _year));
                using (var employeeDetailReader = employeeDetailCommand.ExecuteReader())
                {
                    while (employeeDetailReader != null && employeeDetailReader.Read())
                    {

                        // This tax code can be replaced later by the FPS Tax_Code when
                        // year-to-date figures are imported, and then by the upgrade or default
                        // step in ImportFile.
                        GetDataReaderFieldValue(employeeDetailReader, "TaxCode", employee, "TaxCode");

                        var weekOneBasisString = employeeDetailReader["Week1"].ToString();
                        // The Week1 flag reads "-1" when set; only that exact text turns on
                        // period-one basis.
                        if (weekOneBasisString == "-1")
                        {
                            employee.IsPeriodOneBasis = true;
                        }

                        // Previous-employment pay and tax are copied only for employees who
                        // started after the payroll calendar began, and blank values leave them
                        // unset. Every matching EeBals row is applied in turn, so the last row
                        // wins.
                        if (employee.StartDate > Constants.StartOfPayrollCalendar)
                        {
                            var cumPayString = employeeDetailReader["PrevP45Pay"].ToString();
                            if (!string.IsNullOrEmpty(cumPayString))
                            {
                                employee.PreviousEmploymentCumulativePay = System.Convert.ToDecimal(cumPayString);
                            }
                            var cumTaxString = employeeDetailReader["PrevP45Tax"].ToString();
                            if (!string.IsNullOrEmpty(cumTaxString))
                            {
                                employee.PreviousEmploymentCumulativeTax = System.Convert.ToDecimal(cumTaxString);
                            }
                        }
                    }
                }

                // Year-to-date block: the latest FPS figures first, then NI totals grouped by
                // table letter.
                if (IsImportYearToDateAmounts())
                {
                    var fpsCommand = sqlConnection.CreateCommand();
                    // Takes the most recent FPS row for the employee. The date filter compares
                    // Payment_Date with the start of the payroll calendar as a date.
                    // All year-to-date starting figures come from this single row.
                    fpsCommand.CommandText = string.Format(string.Format(@"SELECT TOP 1 Payment_Date,
                                                                        EeID,
                                                                        Directors_NIC,
                                                                        Taxable_Pay_This_Employment_YTD,
                                                                        Tax_This_Employment_YTD,
                                                                        Student_Loan_YTD,
                                                                        Ee_PreTax_PensionContributions_YTD,
                                                                        Tax_Code,
                                                                        Statutory_Maternity_Pay_YTD,
                                                                        Statutory_Paternity_Pay_YTD,
                                                                        Statutory_Adoption_Pay_YTD,
                                                                        Shared_Parental_Pay_YTD,
                                                                        Standard_Hours_Per_Week,
                                                                        Employees_Reference,
                                                                        Irregular_Employment_Indicator,
																						Taxable_Pay_TP

                                                                        FROM IF_RTI_FPS 
                                                                        WHERE EeID = {0} AND Payment_Date >= '{1:yyyyMMdd}'
                                                                        ORDER BY Payment_Date DESC",
                                                        employee.Id, Constants.StartOfPayrollCalendar));
                    // Each column is copied only when non-null; TOP 1 means the loop body runs at
                    // most once.
                    using (var fpsReader = fpsCommand.ExecuteReader())
                    {
                        while (fpsReader != null && fpsReader.Read())
                        {
                            GetDataReaderFieldValue(fpsReader, "Taxable_Pay_This_Employment_YTD", employee, "StartingCumulativeTaxablePay");
                            GetDataReaderFieldValue(fpsReader, "Tax_This_Employment_YTD", employee, "StartingCumulativeTax");
                            GetDataReaderFieldValue(fpsReader, "Statutory_Maternity_Pay_YTD", employee, "StartingCumulativeStatutoryMaternityPay");
                            GetDataReaderFieldValue(fpsReader, "Statutory_Adoption_Pay_YTD", employee, "StartingCumulativeStatutoryAdoptionPay");
                            GetDataReaderFieldValue(fpsReader, "Statutory_Paternity_Pay_YTD", employee, "StartingCumulativeStatutoryPaternityPay");
                            GetDataReaderFieldValue(fpsReader, "Student_Loan_YTD", employee, "StartingCumulativeStudentLoanDeduction");
                            GetDataReaderFieldValue(fpsReader, "Shared_Parental_Pay_YTD", employee, "StartingCumulativeStatutorySharedParentalPay");
                            // The FPS tax code overwrites the one taken from EeBals.
                            GetDataReaderFieldValue(fpsReader, "Tax_Code", employee, "TaxCode");

                            // Hours band letters A to E map to the five HoursWorkedStatus values;
                            // other text leaves the status unchanged.
                            if (fpsReader["Standard_Hours_Per_Week"].ToString() == "A")
                            {
                                employee.HoursWorkedStatus = HoursWorkedStatus.LessThan16Hours;
                            }
                            else if (fpsReader["Standard_Hours_Per_Week"].ToString() == "B")
                            {
                                employee.HoursWorkedStatus = HoursWorkedStatus.Between16And24Hours;
                            }
                            else if (fpsReader["Standard_Hours_Per_Week"].ToString() == "C")
                            {
                                employee.HoursWorkedStatus = HoursWorkedStatus.Between24And30Hours;
                            }
                            else if (fpsReader["Standard_Hours_Per_Week"].ToString() == "D")
                            {
                                employee.HoursWorkedStatus = HoursWorkedStatus.MoreThan30Hours;
                            }
                            else if (fpsReader["Standard_Hours_Per_Week"].ToString() == "E")
                            {
                                employee.HoursWorkedStatus = HoursWorkedStatus.Other;
                            }

                            var irregularEmployment = fpsReader["Irregular_Employment_Indicator"].ToString();
                            // The text "-1" marks an irregular payment pattern; other values leave
                            // the setting as it was.
                            if (irregularEmployment == "-1")
                            {
                                employee.IsIrregularPaymentPattern = true;
                            }

                            // In this branch the FPS payroll ID comes from the FPS row; the Access
                            // branch takes it from EeRef instead.
                            GetDataReaderFieldValue(fpsReader, "Employees_Reference", employee, "FpsPayrollId");

                            var dirStatus = fpsReader["Directors_NIC"].ToString();
                            // Only the exact code "AN" sets the director flag; no other code
                            // clears it.
                            if (dirStatus == "AN")
                            {
                                employee.IsDirectorDuringYear = true;
                            }

                            // Unlike the helper calls above, this conversion has no null test: a
                            // database null makes Convert.ToDecimal throw, and the run then ends
                            // through the error path.
                            employee.PeriodRate = System.Convert.ToDecimal(fpsReader["Taxable_Pay_TP"]);

                            // Annualises by periods per year: 2,000 a month gives 24,000, 500 a
                            // week gives 26,000, 1,000 a fortnight gives 26,000 and 1,000 every
                            // four weeks gives 13,000. A twelve-month rate is already annual, and
                            // any other period type leaves AnnualRate unchanged.
                            if (employee.PeriodTypeId == PeriodTypeId.Month)
                            {
                                employee.AnnualRate = employee.PeriodRate * monthsPerYear;
                            }
                            else if (employee.PeriodTypeId == PeriodTypeId.Week)
                            {
                                employee.AnnualRate = employee.PeriodRate * 52;
                            }
                            else if (employee.PeriodTypeId == PeriodTypeId.Fortnight)
                            {
                                employee.AnnualRate = employee.PeriodRate * fortnightsPerYear;
                            }
                            else if (employee.PeriodTypeId == PeriodTypeId.FourWeek)
                            {
                                employee.AnnualRate = employee.PeriodRate * fourWeekPeriodsPerYear;
                            }
                            else if (employee.PeriodTypeId == PeriodTypeId.Quarter)
                            {
                                employee.AnnualRate = employee.PeriodRate * quartersPerYear;
                            }
                            else if (employee.PeriodTypeId == PeriodTypeId.TwelveMonth)
                            {
                                employee.AnnualRate = employee.PeriodRate;
                            }
                        }
                    }

                    var niSummaryCommand = sqlConnection.CreateCommand();
                    // Sums the employee's NICs rows for the current payroll year, one result row
                    // per table letter; rows with a null letter are excluded, so the conversion
                    // below always receives text.
                    niSummaryCommand.CommandText = string.Format(@"SELECT 
                                                            Letter,
                                                            SUM(TotalEarnings) AS YtdTotalEarnings,
                                                            SUM(EarningsToLEL) AS YtdEarningsToLEL,
                                                            SUM(EarningsLELToPET) AS YtdEarningsLELToPET,
                                                            SUM([EarningsSETToUEL]) AS YtdEarningsSETToUEL,
                                                            SUM(EarningsSETToUST) AS YtsEarningsSEETtoUST,
                                                            SUM(EeContributionsSplit1) AS YtdEeContributionsSplit1,
                                                            SUM(ErContributions) AS YtdErContributions

                                                            FROM NICs                                           
                                                            WHERE EeID = {0} AND PYear = {1} AND Letter IS NOT NULL Group BY Letter",
                                                           employee.Id, Constants.StartOfPayrollCalendar.Year);

                    using (var niSummaryReader = niSummaryCommand.ExecuteReader())
                    {
                        while (niSummaryReader != null && niSummaryReader.Read())
                        {
                            // Each letter row gets its own summary, added to the employee before
                            // its fields are filled; table A is both the starting value and the
                            // fallback.
                            var startingNationalInsuranceTableSummary = new StartingNationalInsuranceTableSummary
                            {
                                NationalInsuranceTable = NationalInsuranceTable.A
                            };
                            employee.StartingNationalInsuranceTableSummaries.Add(startingNationalInsuranceTableSummary);

                            // The conversion parses the letter into the enum, falling back to A
                            // when the text does not parse.
                            GetDataReaderFieldValue(niSummaryReader, "Letter", startingNationalInsuranceTableSummary, "NationalInsuranceTable", (v) =>
                            {
                                var letter = (string)v;
                                NationalInsuranceTable table;
                                return Enum.TryParse(letter, out table)
                                ? table
                                : NationalInsuranceTable.A;
                            });
                            GetDataReaderFieldValue(niSummaryReader, "YtdTotalEarnings", startingNationalInsuranceTableSummary, "NicablePay");
                            GetDataReaderFieldValue(niSummaryReader, "YtdEarningsToLEL", startingNationalInsuranceTableSummary, "EarningsToLel");
                            GetDataReaderFieldValue(niSummaryReader, "YtdEarningsLELToPET", startingNationalInsuranceTableSummary, "EarningsFromLelToPt");
                            // Earnings from the primary threshold to the upper limit combine two
                            // summed bands, e.g. 1,000 + 250 = 1,250; both sums must be non-null
                            // for the conversions to succeed.
                            var earningsfromptToUel = System.Convert.ToDecimal(niSummaryReader["YtdEarningsSETToUEL"]) + System.Convert.ToDecimal(niSummaryReader["YtsEarningsSEETtoUST"]);
                            startingNationalInsuranceTableSummary.EarningsFromPtToUel = earningsfromptToUel;
                            GetDataReaderFieldValue(niSummaryReader, "YtdEeContributionsSplit1", startingNationalInsuranceTableSummary, "EmployeeNIContribution");
                            
                            // Total NI is employee plus employer contributions, e.g. 400 + 460 =
                            // 860.
                            var totalisNi = System.Convert.ToDecimal(niSummaryReader["YtdEeContributionsSplit1"])
                                            + System.Convert.ToDecimal(niSummaryReader["YtdErContributions"]);
                            startingNationalInsuranceTableSummary.TotalNIContribution = totalisNi;
                        }
                    }
                }

                var employeeDepartmentCommand = sqlConnection.CreateCommand();
                // The department id is read again for each employee; only the first returned row
                // is used.
                employeeDepartmentCommand.CommandText = string.Format("Select DeptID from EeDetails Where EeID =  {0}", employee.Id);
                using (var employeeDepartmentReader = employeeDepartmentCommand.ExecuteReader())
                {
                    if (employeeDepartmentReader.Read())
                    {
                        string deptId = employeeDepartmentReader["DeptID"].ToString();
                        // Convert.ToInt64 runs for every department compared; an empty DeptID
                        // matches no department.
                        var foundDep = departments.FirstOrDefault(e => !string.IsNullOrEmpty(deptId) && e.Id == System.Convert.ToInt64(deptId));

                        // An employee whose department was skipped as blank or [Default], or not
                        // found, gets no association; a match becomes the single primary link with
                        // weighting 1.
                        if (foundDep != null)
                        {
                            employee.DepartmentAssociations.Add(new EmployeeDepartmentAssociation
                            {
                                Department = foundDep,
                                IsPrimary = true,
                                Weighting = 1
                            });
                        }
                    }
                }

                // Every student loan row for the employee is applied in order, so the last row
                // decides the plan and dates; a null stop date on that row leaves any earlier
                // value in place because the helper skips nulls.
                var studentLoanCommand = sqlConnection.CreateCommand();
                studentLoanCommand.CommandText = string.Format(@"SELECT
                                            EeId,
                                            StartDate,
                                            StopDate,
                                            SLPlanType

                                            FROM EeEffectiveStudentLoan
                                            WHERE EeId = {0}", employee.Id);

                using (var studentLoanReader = studentLoanCommand.ExecuteReader())
                {
                    while (studentLoanReader.Read())
                    {
                        var slPlan = studentLoanReader["SLPlanType"].ToString();
                        // Plan codes 1 and 2 map directly; any other code, an empty one included,
                        // sets NotApplicable.
                        if (slPlan == "1")
                        {
                            employee.StudentLoanPlan = StudentLoanPlan.Plan1;
                        }
                        else if (slPlan == "2")
                        {
                            employee.StudentLoanPlan = StudentLoanPlan.Plan2;
                        }
                        else
                        {
                            employee.StudentLoanPlan = StudentLoanPlan.NotApplicable;
                        }

                        GetDataReaderFieldValue(studentLoanReader, "StartDate", employee, "StudentLoanStartDate");
                        GetDataReaderFieldValue(studentLoanReader, "StopDate", employee, "StudentLoanStopDate");
                    }
                }
            }
        }

        /// <summary>
        /// Access-format counterpart of ImportEmployeesSql with the same two-pass shape. It differs
        /// in having no SCStatus filter, deciding leavers from the Leaver flag together with the
        /// leave date, filling FpsPayrollId from EeRef, copying the NI number unformatted, reading
        /// IrregularEmployment from EeDetails, and using Access syntax and combined columns in the
        /// FPS and NICs queries.
        /// </summary>
        private void ImportEmployees(OleDbConnection connection,
                                     List<Employee> employees,
                                     List<Department> departments)
        {
            var monthsPerYear = 12m;
            var fortnightsPerYear = 26m;
            var fourWeekPeriodsPerYear = 13m;
            var quartersPerYear = 4m;

            var employeeCommand = connection.CreateCommand();
            // Column names differ from the SQL branch (EeRef, Leaver, IrregularEmployment), and
            // SCStatus is not selected.
            employeeCommand.CommandText = string.Format("SELECT\r\n                                    EeID,\r\n\t\t\t\t\t\t\t\t\tEeRef,\r\n                                    Forename,\r\n                                    Surname,\r\n                                    Title,\r\n                                    EeAddr1,\r\n                                    EeAddr2,\r\n                                    EeAddr3,\r\n                                    EeAddr4,\r\n                                    Female,\r\n                                    PayMethod,\r\n                                    Frequency,\r\n                                    LeaveDate,\r\n\t\t\t\t\t\t\t\t\tLeaver,\r\n                                    StartDate,\r\n                                    BirthDate,\r\n                                    DirStartDate,\r\n                                    NINumber,\r\n                                    NILetter,\r\n                                    BankCode,\r\n                                    BankAcNo,\r\n                                    BankAcName,\r\n                                    Postcode,\r\n                                    Country,\r\n                                    Email,\r\n                                    Passport_Number,\r\n                                    StartingDeclaration,\r\n\t\t\t\t\t\t\t\t\tIrregularEmployment\r\n\r\n                                    FROM EeDetails");
            using (var employeeReader = employeeCommand.ExecuteReader())
            {
                while (employeeReader != null && employeeReader.Read())
                {
                    var employee = new Employee
                                       {
                                           IsMondayWorked = true,
                                           IsTuesdayWorked = true,
                                           IsWednesdayWorked = true,
                                           IsThursdayWorked = true,
                                           IsFridayWorked = true,
                                           IsSaturdayWorked = false,
                                           IsSundayWorked = false,
                                           PaymentCalculationMethod = PaymentCalculationMethod.Daily,
                                       };
                    // Rates start at zero and are replaced only from FPS data when year-to-date
                    // amounts are imported.
                    employee.PeriodRate = 0;
                    employee.AnnualRate = 0;
                    employee.LeaveYearStartDay = 1;
                    employee.AnnualLeaveEntitlementCalculationMethod =
                        AnnualLeaveEntitlementCalculationMethod.NumberOfAnnualLeaveDaysInYear;

                    GetDataReaderFieldValue(employeeReader, "EeID", employee, "Id");
                    GetDataReaderFieldValue(employeeReader, "EeRef", employee, "WorksNumber");
                    // EeRef fills both the works number and the FPS payroll ID.
                    GetDataReaderFieldValue(employeeReader, "EeRef", employee, "FpsPayrollId");
                    GetDataReaderFieldValue(employeeReader, "Forename", employee, "Name");
                    GetDataReaderFieldValue(employeeReader, "Surname", employee, "Surname");
                    GetDataReaderFieldValue(employeeReader, "Title", employee, "Title");
                    GetDataReaderFieldValue(employeeReader, "EeAddr1", employee, "AddressLine1");
                    GetDataReaderFieldValue(employeeReader, "EeAddr2", employee, "AddressLine2");
                    GetDataReaderFieldValue(employeeReader, "EeAddr3", employee, "AddressLine3");
                    GetDataReaderFieldValue(employeeReader, "EeAddr4", employee, "AddressLine4");

                    if (employeeReader["Female"].ToString() == "True")
                    {
                        employee.Gender = Gender.Female;
                    }
                    else
                    {
                        employee.Gender = Gender.Male;
                    }

                    if (employeeReader["PayMethod"].ToString() == "1")
                    {
                        employee.PaymentMethod = PaymentMethod.CreditTransfer;
                    }
                    else if (employeeReader["PayMethod"].ToString() == "2")
                    {
                        employee.PaymentMethod = PaymentMethod.Cheque;
                    }
                    else if (employeeReader["PayMethod"].ToString() == "3")
                    {
                        employee.PaymentMethod = PaymentMethod.Cheque;
                    }
                    else if (employeeReader["PayMethod"].ToString() == "4")
                    {
                        employee.PaymentMethod = PaymentMethod.Cash;
                    }

                    if (employeeReader["Frequency"].ToString() == "12")
                    {
                        employee.PeriodTypeId = PeriodTypeId.Month;
                    }
                    else if (employeeReader["Frequency"].ToString() == "52")
                    {
                        employee.PeriodTypeId = PeriodTypeId.Week;
                    }
                    else if (employeeReader["Frequency"].ToString() == "26")
                    {
                        employee.PeriodTypeId = PeriodTypeId.Fortnight;
                    }
                    else if (employeeReader["Frequency"].ToString() == "13")
                    {
                        employee.PeriodTypeId = PeriodTypeId.FourWeek;
                    }
                    else if (employeeReader["Frequency"].ToString() == "4")
                    {
                        employee.PeriodTypeId = PeriodTypeId.Quarter;
                    }
                    else if (employeeReader["Frequency"].ToString() == "1")
                    {
                        employee.PeriodTypeId = PeriodTypeId.TwelveMonth;
                    }

                    // Leaver handling traced: Leaver True with a date after the calendar start
                    // keeps the employee and sets LeaveDate; Leaver True with a date on or before
                    // the start skips the employee; Leaver False with a date keeps the employee
                    // without a LeaveDate; an empty date keeps the employee whatever the flag
                    // says.
                    var leaver = employeeReader["Leaver"].ToString();
                    var leaveDateString = employeeReader["LeaveDate"].ToString();
                    if (!string.IsNullOrEmpty(leaveDateString))
                    {
                        if (leaver == "True" && System.Convert.ToDateTime(leaveDateString) > Constants.StartOfPayrollCalendar)
                        {
                            employee.LeaveDate = System.Convert.ToDateTime(leaveDateString);
                        }
                        else if ( leaver == "True" && System.Convert.ToDateTime(leaveDateString) < Constants.StartOfPayrollCalendar || leaver == "True")
                        {
                            continue;
                        }
                    }
                        
                    GetDataReaderFieldValue(employeeReader, "StartDate", employee, "StartDate");
                    GetDataReaderFieldValue(employeeReader, "BirthDate", employee, "DateOfBirth");

                    // Same director rule as the SQL branch: any non-empty date flags a director,
                    // and only a date on or after the calendar start is copied.
                    var dirDateString = employeeReader["DirStartDate"].ToString();
                    if (!string.IsNullOrEmpty(dirDateString))
                    {
                        if (System.Convert.ToDateTime(dirDateString) < Constants.StartOfPayrollCalendar)
                        {
                            employee.DirectorStartDate = null;
                            employee.ActualDirectorStartDate = null;
                            employee.IsDirectorDuringYear = true;
                        }
                        else
                        {
                            GetDataReaderFieldValue(employeeReader, "DirStartDate", employee, "DirStartDate");
                            employee.IsDirectorDuringYear = true;
                        }
                        
                    }
                        
                    // The NI number is copied unchanged here, whereas the SQL branch formats it.
                    GetDataReaderFieldValue(employeeReader, "NINumber", employee, "NationalInsuranceNumber");

                    var nationalInsuranceTableString = employeeReader["NILetter"].ToString();
                    employee.NationalInsuranceTable = Enum.TryParse(nationalInsuranceTableString,
                                                                    out NationalInsuranceTable
                                                                            nationalInsuranceTable)
                                                          ? nationalInsuranceTable
                                                          : NationalInsuranceTable.A;

                    // Same hyphenation as the other branches, so "123456" is stored as "12-34-56".
                    var paymentBankSortCode = employeeReader["BankCode"].ToString();
                    if (!string.IsNullOrEmpty(paymentBankSortCode))
                    {
                        paymentBankSortCode = paymentBankSortCode.Insert(4, "-").Insert(2, "-");
                    }
                    employee.PaymentBankSortCode = paymentBankSortCode;

                    GetDataReaderFieldValue(employeeReader, "BankAcNo", employee, "PaymentBankAccountNumber");
                    GetDataReaderFieldValue(employeeReader, "Postcode", employee, "PostCode");

                    // The same country texts are recognised as in the SQL branch; anything else
                    // leaves Country unchanged.
                    if (employeeReader["Country"].ToString() == "England" || employeeReader["Country"].ToString() == "Eng")
                    {
                        employee.Country = Country.England;
                    }
                    else if (employeeReader["Country"].ToString() == "Wales" || employeeReader["Country"].ToString() == "Wal")
                    {
                        employee.Country = Country.Wales;
                    }
                    else if (employeeReader["Country"].ToString() == "Scotland" || employeeReader["Country"].ToString() == "Scot")
                    {
                        employee.Country = Country.Scotland;
                    }
                    else if (employeeReader["Country"].ToString() == "Northern Ireland" || employeeReader["Country"].ToString() == "NI")
                    {
                        employee.Country = Country.NorthernIreland;
                    }

                    if (!string.IsNullOrEmpty(employeeReader["Email"].ToString()))
                    {
                        employee.EmailAddresses.Add(new EmailAddress()
                        {
                            Value = employeeReader["EMail"].ToString(),
                            IsPrimary = true,
                            Type = "Personal"
                        });
                    }

                    GetDataReaderFieldValue(employeeReader, "Passport_Number", employee, "PassportNumber");
                    GetDataReaderFieldValue(employeeReader, "BankAcName", employee, "PaymentBankAccountName");
                    // Starter declaration codes are mapped as in the SQL branch.
                    var declaration = employeeReader["StartingDeclaration"].ToString();

                    if (declaration == "1")
                    {
                        employee.StarterDeclaration = StarterDeclaration.FirstJobInTaxYear;
                    }
                    else if (declaration == "2")
                    {
                        employee.StarterDeclaration =
                            StarterDeclaration.OnlyJob;
                    }
                    else if (declaration == "3")
                    {
                        employee.StarterDeclaration =
                            StarterDeclaration.AdditionalJob;
                    }

                    // The helper converts the column to the property's type; a null column leaves
                    // the flag as constructed, and the FPS data can still set it later.
                    GetDataReaderFieldValue(employeeReader, "IrregularEmployment", employee, "IsIrregularPaymentPattern");
                    employees.Add(employee);
                }
            }

            // Second pass, as in the SQL branch, but run through the OLE DB connection.
            foreach (var employee in employees)
            {
                var employeeDetailCommand = connection.CreateCommand();
                // Same year choice as in the SQL branch.
                _year = IsImportYearToDateAmounts() ? Constants.StartOfPayrollCalendar.Year : Constants.StartOfPreviousPayrollCalender.Year;
                employeeDetailCommand.CommandText = string.Format(string.Format("SELECT \r\n                                                        TaxCode,\r\n                                                        Week1,\r\n                                                        PrevP45Pay,\r\n                                                        PrevP45Tax\r\n\r\n                                                        FROM EeBals\r\n                                                        WHERE EeId = {0} AND PYear = {1}", employee.Id, _year));
                using (var employeeDetailReader = employeeDetailCommand.ExecuteReader())
                {
                    while (employeeDetailReader != null && employeeDetailReader.Read())
                    {
                        GetDataReaderFieldValue(employeeDetailReader, "TaxCode", employee, "TaxCode");

                        var weekOneBasisString = employeeDetailReader["Week1"].ToString();
                        if (weekOneBasisString == "-1")
                        {
                            employee.IsPeriodOneBasis = true;
                        }

                        // Previous-employment figures follow the same start-date rule as in the
                        // SQL branch.
                        if (employee.StartDate > Constants.StartOfPayrollCalendar)
                        {
                            var cumPayString = employeeDetailReader["PrevP45Pay"].ToString();
                            if (!string.IsNullOrEmpty(cumPayString))
                            {
                                employee.PreviousEmploymentCumulativePay = System.Convert.ToDecimal(cumPayString);
                            }
                            var cumTaxString = employeeDetailReader["PrevP45Tax"].ToString();
                            if (!string.IsNullOrEmpty(cumTaxString))
                            {
                                employee.PreviousEmploymentCumulativeTax = System.Convert.ToDecimal(cumTaxString);
                            }
                        }
                    }
                }

                if (IsImportYearToDateAmounts())
                {
                    var fpsCommand = connection.CreateCommand();
                    // Access form of the FPS query: the date literal is wrapped in # signs in
                    // year-month-day form, and the post-tax pension column is read as well.
                    fpsCommand.CommandText = string.Format(string.Format(@"SELECT TOP 1 Payment_Date,
                                                                        EeID,
                                                                        Directors_NIC,
                                                                        Taxable_Pay_This_Employment_YTD,
                                                                        Tax_This_Employment_YTD,
                                                                        Student_Loan_YTD,
                                                                        Ee_PreTax_PensionContributions_YTD,
																		Ee_PostTax_PensionContributions_YTD,
                                                                        Tax_Code,
                                                                        Statutory_Maternity_Pay_YTD,
                                                                        Statutory_Paternity_Pay_YTD,
                                                                        Statutory_Adoption_Pay_YTD,
                                                                        Shared_Parental_Pay_YTD,
                                                                        Standard_Hours_Per_Week,
                                                                        Employees_Reference,
                                                                        Irregular_Employment_Indicator,
																						Taxable_Pay_TP


                                                                        FROM IF_RTI_FPS 
                                                                        WHERE EeID = {0} AND Payment_Date >= #{1:yyyy-MM-dd}#
                                                                        ORDER BY Payment_Date DESC ",
                                                        employee.Id, Constants.StartOfPayrollCalendar));
                    using (var fpsReader = fpsCommand.ExecuteReader())
                    {
                        while (fpsReader != null && fpsReader.Read())
                        {
                            GetDataReaderFieldValue(fpsReader, "Taxable_Pay_This_Employment_YTD", employee, "StartingCumulativeTaxablePay");
                            GetDataReaderFieldValue(fpsReader, "Tax_This_Employment_YTD", employee, "StartingCumulativeTax");
                            GetDataReaderFieldValue(fpsReader, "Statutory_Maternity_Pay_YTD", employee, "StartingCumulativeStatutoryMaternityPay");
                            GetDataReaderFieldValue(fpsReader, "Statutory_Adoption_Pay_YTD", employee, "StartingCumulativeStatutoryAdoptionPay");
                            GetDataReaderFieldValue(fpsReader, "Statutory_Paternity_Pay_YTD", employee, "StartingCumulativeStatutoryPaternityPay");
                            GetDataReaderFieldValue(fpsReader, "Student_Loan_YTD", employee, "StartingCumulativeStudentLoanDeduction");
                            GetDataReaderFieldValue(fpsReader, "Shared_Parental_Pay_YTD", employee, "StartingCumulativeStatutorySharedParentalPay");
                            GetDataReaderFieldValue(fpsReader, "Tax_Code", employee, "TaxCode");

                            // Only this branch fills the starting employee pension, taken from the
                            // post-tax column.
                            GetDataReaderFieldValue(fpsReader, "Ee_PostTax_PensionContributions_YTD", employee, "StartingCumulativeEmployeePension");


                            if (fpsReader["Standard_Hours_Per_Week"].ToString() == "A")
                            {
                                employee.HoursWorkedStatus = HoursWorkedStatus.LessThan16Hours;
                            }
                            else if (fpsReader["Standard_Hours_Per_Week"].ToString() == "B")
                            {
                                employee.HoursWorkedStatus = HoursWorkedStatus.Between16And24Hours;
                            }
                            else if (fpsReader["Standard_Hours_Per_Week"].ToString() == "C")
                            {
                                employee.HoursWorkedStatus = HoursWorkedStatus.Between24And30Hours;
                            }
                            else if (fpsReader["Standard_Hours_Per_Week"].ToString() == "D")
                            {
                                employee.HoursWorkedStatus = HoursWorkedStatus.MoreThan30Hours;
                            }
                            else if (fpsReader["Standard_Hours_Per_Week"].ToString() == "E")
                            {
                                employee.HoursWorkedStatus = HoursWorkedStatus.Other;
                            }

                            // The FPS indicator can only set the irregular flag read in the first
                            // pass; it never clears it.
                            var irregularEmployment = fpsReader["Irregular_Employment_Indicator"].ToString();
                            if (irregularEmployment == "-1")
                            {
                                employee.IsIrregularPaymentPattern = true;
                            }

                            var dirStatus = fpsReader["Directors_NIC"].ToString();
                            if (dirStatus == "AN")
                            {
                                employee.IsDirectorDuringYear = true;
                            }

                            // The same null rule and annualising apply as in the SQL branch.
                            employee.PeriodRate = System.Convert.ToDecimal(fpsReader["Taxable_Pay_TP"]);

                            if (employee.PeriodTypeId == PeriodTypeId.Month)
                            {
                                employee.AnnualRate = employee.PeriodRate * monthsPerYear;
                            }
                            else if (employee.PeriodTypeId == PeriodTypeId.Week)
                            {
                                employee.AnnualRate = employee.PeriodRate * 52;
                            }
                            else if (employee.PeriodTypeId == PeriodTypeId.Fortnight)
                            {
                                employee.AnnualRate = employee.PeriodRate * fortnightsPerYear;
                            }
                            else if (employee.PeriodTypeId == PeriodTypeId.FourWeek)
                            {
                                employee.AnnualRate = employee.PeriodRate * fourWeekPeriodsPerYear;
                            }
                            else if (employee.PeriodTypeId == PeriodTypeId.Quarter)
                            {
                                employee.AnnualRate = employee.PeriodRate * quartersPerYear;
                            }
                            else if (employee.PeriodTypeId == PeriodTypeId.TwelveMonth)
                            {
                                employee.AnnualRate = employee.PeriodRate;
                            }
                        }
                    }

                    var niSummaryCommand = connection.CreateCommand();
                    // The Access query folds the PET-to-SET band into the LEL-to-PT figure, adds
                    // the two upper bands together, and merges both employee contribution splits
                    // into one column, so the values are read without further arithmetic.
                    niSummaryCommand.CommandText = string.Format(@"SELECT 
                                                            Letter,
                                                            SUM(TotalEarnings) AS YtdTotalEarnings,
                                                            SUM(EarningsToLEL) AS YtdEarningsToLEL,
                                                            SUM(EarningsLELToPET) + SUM(EarningsPETToSET) AS YtdEarningsLELToPET,
                                                            SUM(EarningsToFUST) + SUM(EarningsToVUST) AS YtdEarningsSETToUEL,
                                                            SUM(EeContributionsSplit1) + SUM(EeContributionsSplit2) AS YtdEeContributionsSplit1,
                                                            SUM(ErContributions) AS YtdErContributions

                                                            FROM NICs                                           
                                                            WHERE EeID = {0} AND PYear = {1} AND Letter IS NOT NULL Group BY Letter",
                                                           employee.Id, Constants.StartOfPayrollCalendar.Year);

                    using (var niSummaryReader = niSummaryCommand.ExecuteReader())
                    {
                        while (niSummaryReader != null && niSummaryReader.Read())
                        {
                            var startingNationalInsuranceTableSummary = new StartingNationalInsuranceTableSummary
                                                                            {
                                                                                NationalInsuranceTable = NationalInsuranceTable.A
                                                                            };
                            employee.StartingNationalInsuranceTableSummaries.Add(
                                startingNationalInsuranceTableSummary);

                            GetDataReaderFieldValue(niSummaryReader, "Letter", startingNationalInsuranceTableSummary, "NationalInsuranceTable", (v) =>
                            {
                                var letter = (string) v;
                                NationalInsuranceTable table;
                                return Enum.TryParse(letter, out table)
                                           ? table
                                           : NationalInsuranceTable.A;
                            });
                            GetDataReaderFieldValue(niSummaryReader, "YtdTotalEarnings",
                                                    startingNationalInsuranceTableSummary, "NicablePay");
                            GetDataReaderFieldValue(niSummaryReader, "YtdEarningsToLEL",
                                                    startingNationalInsuranceTableSummary, "EarningsToLel");
                            GetDataReaderFieldValue(niSummaryReader, "YtdEarningsLELToPET",
                                                    startingNationalInsuranceTableSummary, "EarningsFromLelToPt");
                            GetDataReaderFieldValue(niSummaryReader, "YtdEarningsSETToUEL",
                                                    startingNationalInsuranceTableSummary, "EarningsFromPtToUel");
                            GetDataReaderFieldValue(niSummaryReader, "YtdEeContributionsSplit1",
                                                    startingNationalInsuranceTableSummary, "EmployeeNIContribution");
                            // YtdEeContributionsSplit1 already holds both employee splits, so this
                            // total is both splits plus employer contributions.
                            var totalisNi = System.Convert.ToDecimal(niSummaryReader["YtdEeContributionsSplit1"])
                                            + System.Convert.ToDecimal(niSummaryReader["YtdErContributions"]);
                            startingNationalInsuranceTableSummary.TotalNIContribution = totalisNi;
                        }
                    }
                }

                var employeeDepartmentCommand = connection.CreateCommand();
                employeeDepartmentCommand.CommandText = string.Format("Select DeptID from EeDetails Where EeID =  {0}", employee.Id);
                using (var employeeDepartmentReader = employeeDepartmentCommand.ExecuteReader())
                {
                    if (employeeDepartmentReader.Read())
                    {
                        string deptId = employeeDepartmentReader["DeptID"].ToString();
                        // An empty DeptID matches nothing; any other text must parse as a whole
                        // number, or Convert.ToInt64 throws while departments are compared.
                        var foundDep = departments.FirstOrDefault(e => !string.IsNullOrEmpty(deptId) && e.Id == System.Convert.ToInt64(deptId));

                        if (foundDep != null)
                        {
                            employee.DepartmentAssociations.Add(new EmployeeDepartmentAssociation
                            {
                                Department = foundDep,
                                IsPrimary = true,
                                Weighting = 1
                            });
                        }
                    }
                }

                var studentLoanCommand = connection.CreateCommand();
                studentLoanCommand.CommandText = string.Format(@"SELECT
                                            EeId,
                                            StartDate,
                                            StopDate,
                                            SLPlanType

                                            FROM EeEffectiveStudentLoan
                                            WHERE EeId = {0}", employee.Id);

                using (var studentLoanReader = studentLoanCommand.ExecuteReader())
                {
                    // As in the SQL branch, each later row overwrites the plan and non-null dates
                    // from earlier rows.
                    while (studentLoanReader.Read())
                    {
                        var slPlan = studentLoanReader["SLPlanType"].ToString();
                        if (slPlan == "1")
                        {
                            employee.StudentLoanPlan = StudentLoanPlan.Plan1;
                        }
                        else if (slPlan == "2")
                        {
                            employee.StudentLoanPlan = StudentLoanPlan.Plan2;
                        }
                        else
                        {
                            employee.StudentLoanPlan = StudentLoanPlan.NotApplicable;
                        }

                        GetDataReaderFieldValue(studentLoanReader, "StartDate", employee, "StudentLoanStartDate");
                        GetDataReaderFieldValue(studentLoanReader, "StopDate", employee, "StudentLoanStopDate");
                    }
                }
            }
        }

        /// <summary>
        /// Copies the first [Employer Details] row onto the employer; a null or absent column
        /// leaves that property as constructed.
        /// </summary>
        private void ImportEmployer(OleDbConnection connection, Employer employer)
        {
            var employerCommand = connection.CreateCommand();
            employerCommand.CommandText = @"SELECT  Name,
                                            Adr1,
                                            Adr2,
                                            Adr3,
                                            Postcode,
                                            TaxDistCode,
                                            IRErRef,
                                            BACSPAYERef,
                                            UTR,
                                            EmailAddress,
                                            Telephone,
                                            PAYEAcName

                                            From [Employer Details]";
            using (var employerReader = employerCommand.ExecuteReader())
            {
                // Only the first row is read; any further rows are ignored.
                employerReader.Read();
                GetDataReaderFieldValue(employerReader, "Name", employer, "Name");
                GetDataReaderFieldValue(employerReader, "Adr1", employer, "AddressLine1");
                GetDataReaderFieldValue(employerReader, "Adr2", employer, "AddressLine2");
                GetDataReaderFieldValue(employerReader, "Adr3", employer, "AddressLine3");
                GetDataReaderFieldValue(employerReader, "Postcode", employer, "PostCode");
                // TaxDistCode and IRErRef become the two parts of the PAYE reference, and
                // BACSPAYERef becomes the accounts office reference.
                GetDataReaderFieldValue(employerReader, "TaxDistCode", employer, "EmployerPayeOfficeNumber");
                GetDataReaderFieldValue(employerReader, "IRErRef", employer, "EmployerPayeReferenceNumber");
                // Telephone and email become the HMRC contact details.
                GetDataReaderFieldValue(employerReader, "Telephone", employer, "HmrcContactPhone");
                GetDataReaderFieldValue(employerReader, "EmailAddress", employer, "HmrcContactEmail");
                GetDataReaderFieldValue(employerReader, "BACSPAYERef", employer, "AccountsOfficeReference");
                GetDataReaderFieldValue(employerReader, "UTR", employer, "Utr");

                employerReader.Close();
            }
        }

        /// <summary>
        /// Same mapping as ImportEmployer, plus the Small column for small employers' relief.
        /// </summary>
        private void ImportEmployerSql(SqlConnection sqlConnection, Employer employer)
        {
            var employerCommand = sqlConnection.CreateCommand();
            employerCommand.CommandText = @"SELECT  Name,
                                            Adr1,
                                            Adr2,
                                            Adr3,
                                            Postcode,
                                            TaxDistCode,
                                            IRErRef,
                                            BACSPAYERef,
                                            UTR,
                                            Small,
                                            EmailAddress,
                                            Telephone,
                                            PAYEAcName

                                            From [Employer Details]";
            using (var employerReader = employerCommand.ExecuteReader())
            {
                employerReader.Read();
                GetDataReaderFieldValue(employerReader, "Name", employer, "Name");
                GetDataReaderFieldValue(employerReader, "Adr1", employer, "AddressLine1");
                GetDataReaderFieldValue(employerReader, "Adr2", employer, "AddressLine2");
                GetDataReaderFieldValue(employerReader, "Adr3", employer, "AddressLine3");
                GetDataReaderFieldValue(employerReader, "Postcode", employer, "PostCode");
                GetDataReaderFieldValue(employerReader, "TaxDistCode", employer, "EmployerPayeOfficeNumber");
                GetDataReaderFieldValue(employerReader, "IRErRef", employer, "EmployerPayeReferenceNumber");
                GetDataReaderFieldValue(employerReader, "Telephone", employer, "HmrcContactPhone");
                GetDataReaderFieldValue(employerReader, "EmailAddress", employer, "HmrcContactEmail");
                GetDataReaderFieldValue(employerReader, "BACSPAYERef", employer, "AccountsOfficeReference");
                GetDataReaderFieldValue(employerReader, "UTR", employer, "Utr");
                // Only the text "False" turns the relief off; true, null (empty text) or any other
                // value turns it on.
                var smallString = employerReader["Small"].ToString();
                if(smallString == "False")
                {
                    employer.IsSmallEmployersRelief = false;
                }
                else
                {
                    employer.IsSmallEmployersRelief = true;
                }
                employerReader.Close();
            }
        }
        #region Private Methods

        /// <summary>
        /// Returns false without reporting when cancellation is pending; otherwise it pauses,
        /// advances the shared step counter and reports the new percentage with the text as extra
        /// information. For example, with 9 total steps and _currentStep at 4 the report is floor(5
        /// × 100 / 9) = 55.
        /// </summary>
        private bool NextStep(string info)
        {
            if (IsCancelled())
            {
                return false;
            }

            if (_sleepBetweenSteps > 0)
            {
                Thread.Sleep(_sleepBetweenSteps);
            }
            _worker.ReportProgress(GetPercentage(_totalNumberOfSteps, ++_currentStep), info);

            return true;
        }

        private bool IsCancelled()
        {
            // Also returns false when no worker has been created yet.
            if (_worker != null && _worker.CancellationPending)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rounds down, so step 5 of 13 gives 38. Import needs at least one file, so the total is
        /// at least 5 and the division is never by zero.
        /// </summary>
        private static int GetPercentage(int numberOfSteps, int step)
        {
            return (int)(Math.Floor(step * 100.0 / numberOfSteps));
        }

        /// <summary>
        /// Shorthand for copying a column onto a property of the same name.
        /// </summary>
        private static bool GetDataReaderFieldValue(DbDataReader dataReader, string fieldName, object target, Func<object, object> conversionFunction = null)
        {
            return GetDataReaderFieldValue(dataReader, fieldName, target, fieldName, conversionFunction);
        }

        /// <summary>
        /// Copies one reader column onto a named public property through reflection. Returns false
        /// when the column is absent or null, leaving the target untouched; returns true otherwise,
        /// including when the property does not exist and only a warning is printed.
        /// </summary>
        private static bool GetDataReaderFieldValue(DbDataReader dataReader, string fieldName, object target, string propertyName, Func<object, object> conversionFunction = null)
        {
            // Check if column exists or not
            bool fieldExists = false;
            // Column names are scanned case-insensitively first, so a missing column gives a
            // warning and false rather than an exception from the indexer.
            for (int i = 0; i < dataReader.FieldCount; i++)
            {
                if (string.Compare(dataReader.GetName(i), fieldName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    fieldExists = true;
                    break;
                }
            }

            if (!fieldExists)
            {
                Console.WriteLine("WARNING: '{0}' field does not exist in data reader.", fieldName);
                return false;
            }

            var value = dataReader[fieldName];
            // A database null is skipped before any conversion, so callers never need to check for
            // DBNull themselves.
            if (value == null || value is DBNull)
            {
                return false;
            }

            // A conversion function, when given, runs before the property-type conversion, so its
            // result still passes through Convert below.
            if (conversionFunction != null)
            {
                value = conversionFunction(value);
            }

            // GetProperty matches the exact, case-sensitive name of a public property.
            var propertyInfo = target.GetType().GetProperty(propertyName);
            if (propertyInfo == null)
            {
                Console.WriteLine("WARNING: '{0}' property does not exist on [{1}].", propertyName, target.GetType());
            }
            else
            {
                // long targets bypass Convert: a boxed int is widened, and anything else is
                // unboxed directly, which works only for a boxed long and throws
                // InvalidCastException for types such as short or decimal.
                if (propertyInfo.PropertyType == typeof(long) || propertyInfo.PropertyType == typeof(long?))
                {
                    if (value is int)
                    {
                        propertyInfo.SetValue(target, System.Convert.ToInt64((int)value), null);
                    }
                    else
                    {
                        propertyInfo.SetValue(target, (long)value, null);
                    }
                }
                else
                {
                    propertyInfo.SetValue(target, Convert(value, propertyInfo.PropertyType), null);
                }
            }

            return true;
        }

        /// <summary>
        /// Turns a reader value into the property type: it unwraps Nullable, turns whole numbers
        /// into enum values, uses Convert.ChangeType for everything else and labels dates as UTC.
        /// </summary>
        private static object Convert(object source, Type destinationType)
        {
            if (destinationType.IsGenericType && destinationType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                // A null source is returned as null only for nullable targets; the helper never
                // passes DBNull here because it returns before converting.
                if (source == null) return null;
                destinationType = Nullable.GetUnderlyingType(destinationType);
            }
            // Converting the integer to the enum first means ChangeType receives a value already
            // of the enum type and returns it unchanged.
            if (source is int && destinationType.IsEnum)
            {
                source = Enum.ToObject(destinationType, (int)source);
            }
            else if (source is long && destinationType.IsEnum)
            {
                source = Enum.ToObject(destinationType, (long)source);
            }
            // Strings, decimals and other IConvertible values are converted here; a value that
            // cannot be converted throws, and the exception goes up to the worker.
            var converted = System.Convert.ChangeType(source, destinationType);
            if (converted is DateTime)
            {
                DateTime sourceDateTime = (DateTime)converted;
                // SpecifyKind changes only the Kind label, not the clock value, so 09:00 read as
                // Unspecified stays 09:00 but is marked UTC.
                if (sourceDateTime.Kind != DateTimeKind.Utc)
                {
                    sourceDateTime = DateTime.SpecifyKind(sourceDateTime, DateTimeKind.Utc);
                }
                converted = sourceDateTime;
            }
            return converted;
        }

        #endregion
    }
}
