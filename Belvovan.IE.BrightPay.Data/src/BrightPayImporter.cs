/*
 * Converts a batch of previous-year SQLite payroll files into new data files on a
 * BackgroundWorker, writing one output file per input path. Import sets up the progress scale and
 * a per-step delay, then the worker calls ImportFile for each path in turn. ImportFile opens the
 * source, upgrading a temporary copy when its schema version is old. It then runs a fixed sequence
 * of readers, each guarded by NextStep, and writes everything collected through
 * Entities.CreateDataFile. NextStep and the ProgressChanged handler share the step counters, and
 * the handler turns each report into the Message, AdditionalInformation and Progress properties.
 * Cancel depends on the worker that Import creates, and a cancel request is only noticed between
 * files or at the next NextStep.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Data.SQLite;
using System.Data.Common;
using Belvovan.IE.Workings;
using Ionic.Zip;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class BrightPayImporter : INotifyPropertyChanged, INotifyPropertyChanging
    {
        private string _message;
        /// <summary>
        /// Headline status text, such as the file currently being imported or the final summary. It
        /// is set only from the ProgressChanged handler, and its setter raises PropertyChanging
        /// before the assignment and PropertyChanged after it.
        /// </summary>
        public string Message
        {
            get { return _message; }
            set
            {
                OnPropertyChanging("Message");
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        private string _additionalInformation;
        /// <summary>
        /// Secondary status line. It receives each step text passed to NextStep and the closing
        /// explanation, and a report carrying null leaves the previous text in place.
        /// </summary>
        public string AdditionalInformation
        {
            get { return _additionalInformation; }
            set
            {
                OnPropertyChanging("AdditionalInformation");
                _additionalInformation = value;
                OnPropertyChanged("AdditionalInformation");
            }
        }

        private double _progress;
        /// <summary>
        /// Percentage taken from each ReportProgress call. Between files it is floor(100 * i / n);
        /// within a file it comes from GetPercentage over the whole batch's step count.
        /// </summary>
        public double Progress
        {
            get { return _progress; }
            set
            {
                OnPropertyChanging("Progress");
                _progress = value;
                OnPropertyChanged("Progress");
            }
        }

        /// <summary>
        /// Equals the number of NextStep calls in ImportFile, from schedule settings through
        /// creating the output file. If a step is added or removed without changing this value, the
        /// percentages drift from the real position.
        /// </summary>
        private const int NumberOfStepsPerEmployer = 46;
        /// <summary>
        /// The step counters are written by the worker thread in NextStep and by the
        /// ProgressChanged handler, which the BackgroundWorker raises through the synchronization
        /// context captured when the worker starts.
        /// </summary>
        private volatile int _totalNumberOfSteps;
        private volatile int _currentStep;
        private volatile int _numberOfSuccessfulImports;
        /// <summary>
        /// Delay in milliseconds that NextStep adds before each step. Import chooses it from the
        /// batch size.
        /// </summary>
        private volatile int _sleepBetweenSteps;
        /// <summary>
        /// Output folder for the new data files. When it is null, each file is written beside its
        /// source.
        /// </summary>
        private readonly string _importToPath;
        private BackgroundWorker _worker;

        /// <summary>
        /// Source files whose DatabaseVersion is below this value are upgraded through a temporary
        /// copy before reading.
        /// </summary>
        private const int CurrentDatabaseVersion = 2;

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// Raised directly inside DoWork, so handlers run on the worker thread. The arguments carry
        /// the output path, the employer name and the registration number returned by ImportFile.
        /// </summary>
        public event EventHandler<BrightPayImportEventArgs> FileImported;
        /// <summary>
        /// Raised from DoWork on the worker thread when the loop stops for a pending cancellation.
        /// It can also be raised from RunWorkerCompleted.
        /// </summary>
        public event EventHandler Cancelled;
        /// <summary>
        /// Receives the completion arguments when an exception escapes DoWork. Because ImportFile
        /// throws rather than returning null on errors, the first failing file ends the whole
        /// batch.
        /// </summary>
        public event RunWorkerCompletedEventHandler Failed;

        public BrightPayImporter(string importToPath)
        {
            _importToPath = importToPath;
        }

        public void Import(string[] filePaths)
        {
            // One extra step is added beyond the per-file steps. For example, 2 files give 46 * 2
            // + 1 = 93 steps, and the second file's steps run from 47 onward.
            _totalNumberOfSteps = BrightPayImporter.NumberOfStepsPerEmployer * filePaths.Length + 1;

            // Larger batches get a shorter delay. With 10 files the delay is 10 * 46 * 50 ms = 23
            // s in total, with 11 files it is 11 * 46 * 25 ms ≈ 12.7 s, and above 25 files there
            // is none.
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

            // Progress reporting must be enabled, or ReportProgress in DoWork and NextStep would
            // throw. Cancellation support is needed for Cancel's CancelAsync.
            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker.DoWork += (s, a) =>
                {
                    for (int i = 0; i < filePaths.Length; i++)
                    {
                        // Cancellation is checked before each file, and inside a file at every
                        // NextStep.
                        if (_worker.CancellationPending)
                            break;

                        string importFilePath = filePaths[i];
                        // The coarse per-file percentage: for the second of 3 files (i = 1), 100 *
                        // 1 / 3.0 floors to 33. Step = i * 46 realigns _currentStep to the file's
                        // first step once the handler applies it, so a file that stopped early
                        // does not shift later files.
                        _worker.ReportProgress((int)Math.Floor(100 * i / (double)filePaths.Length), new ProgressReport { Message = $"Importing '{Path.GetFileName(importFilePath)}'.", AdditionalInformation = "Reading file...", Step = i * NumberOfStepsPerEmployer });
                        // Returns null only when cancelled during the file. Any error is thrown as
                        // an Exception with a user-facing message and ends DoWork.
                        var importedFile = ImportFile(importFilePath);
                        if (importedFile != null)
                        {
                            FileImported?.Invoke(this, new BrightPayImportEventArgs(importedFile.Item1, importedFile.Item2, importedFile.Item3));
                            _numberOfSuccessfulImports++;
                        }
                    }

                    if (_worker.CancellationPending)
                    {
                        Cancelled?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        // Final summary. A single successful file is named, and otherwise the text
                        // reads "N of M". When nothing succeeded, AdditionalInformation is null,
                        // which the handler skips, so the last step text stays on screen.
                        _worker.ReportProgress(100, new ProgressReport
                        {
                            Message = filePaths.Length == 1 && _numberOfSuccessfulImports == 1 ?
                                $"The employer file '{Path.GetFileName(filePaths[0])}' was imported successfully." :
                                $"{Int32Utilities.ToWordString(_numberOfSuccessfulImports, true)} of {Int32Utilities.ToWordString(filePaths.Length, false)} employer files were imported successfully.",
                            AdditionalInformation = _numberOfSuccessfulImports == 0 ?
                                null :
                                $"{(_numberOfSuccessfulImports == 1 ? "It has " : "They have ")}" +
                                $"been added to the list of recent employers. The password to open {(_numberOfSuccessfulImports == 1 ? "the" : "each imported")} file remains the same as it was in " +
                                "2025. Please note that any employees who left in the 2025 year were not imported. " +
                                "All other employees (including those with no payslips in 2025) were imported."
                            });
                    }
                };
            _worker.ProgressChanged += (s, a) =>
                {
                    // Runs through the synchronization context captured by RunWorkerAsync, so in a
                    // UI application these property changes arrive on the UI thread.
                    Progress = a.ProgressPercentage;
                    // UserState takes one of two shapes. A ProgressReport comes from DoWork, and
                    // only its non-null fields are applied. A plain string comes from NextStep and
                    // becomes AdditionalInformation.
                    if (a.UserState is ProgressReport progressReport)
                    {
                        if (progressReport.Message != null)
                            Message = progressReport.Message;
                        if (progressReport.AdditionalInformation != null)
                            AdditionalInformation = progressReport.AdditionalInformation;
                        if (progressReport.Step != null)
                            _currentStep = progressReport.Step.Value;
                    }
                    else if (a.UserState is string information)
                    {
                        AdditionalInformation = information;
                    }
                };
            // Runs after DoWork ends. Errors are printed to the console only while a debugger is
            // attached, then forwarded to Failed.
            _worker.RunWorkerCompleted += (s, a) =>
                {
                    if (a.Error != null)
                    {
                        if (Debugger.IsAttached)
                        {
                            Console.WriteLine(a.Error.Message);
                            Console.WriteLine(a.Error.StackTrace);
                        }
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
        /// Only requests cancellation and returns at once. The return value is true when a run was
        /// in progress to signal and false when the worker was idle.
        /// </summary>
        public bool Cancel()
        {
            if (_worker.IsBusy)
            {
                _worker.CancelAsync();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Converts one source file and returns the output path, employer name and registration
        /// number. It returns null when cancelled at any step, and throws an Exception with a
        /// user-facing message when the source cannot be opened or upgraded.
        /// </summary>
        private Tuple<string, string, string> ImportFile(string importFilePath)
        {
            // The data source string is built by Entities.FormatAsSQLiteDataSource from the path
            // with the extra arguments true and 1024.
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + Entities.FormatAsSQLiteDataSource(importFilePath, true, 1024) + ";");

            // --- Opening a connection for so many imports in one operation causes connection errors, so open new ones for each import ---
            try
            {
                connection.Open();

                using (SQLiteCommand commandCacheSize = connection.CreateCommand())
                {
                    try
                    {
                        // Enlarges the page cache for this connection only, to help the many reads
                        // that follow.
                        commandCacheSize.CommandText = "PRAGMA cache_size = 10000";
                        commandCacheSize.ExecuteNonQuery();

                        commandCacheSize.CommandText = "SELECT COUNT([Id]) FROM [Employees]";
                        long numberOfEmployees = (long)commandCacheSize.ExecuteScalar();
                        // For sources with more than 100 employees, indexes are created on the
                        // payslip and hourly-payment join columns. These indexes are written into
                        // the source file itself, and IF NOT EXISTS makes a repeat import of the
                        // same file skip them.
                        if (numberOfEmployees > 100)
                        {
                            commandCacheSize.CommandText = "CREATE INDEX IF NOT EXISTS [IX_ImportIndex1] ON Payslips (EmployeeId);";
                            commandCacheSize.ExecuteNonQuery();
                            commandCacheSize.CommandText = "CREATE INDEX IF NOT EXISTS [IX_ImportIndex2] ON Payslips (PeriodId);";
                            commandCacheSize.ExecuteNonQuery();
                            commandCacheSize.CommandText = "CREATE INDEX IF NOT EXISTS [IX_ImportIndex3] ON Payslips (EmployeeId, PeriodId);";
                            commandCacheSize.ExecuteNonQuery();
                            commandCacheSize.CommandText = "CREATE INDEX IF NOT EXISTS [IX_ImportIndex4] ON HourlyPayments (PayslipId);";
                            commandCacheSize.ExecuteNonQuery();
                        }
                    }
                    catch { }
                }
            }
            catch (SQLiteException se)
            {
                // SQLite open errors are mapped by message prefix to a missing-file message, a
                // generic read message for a password mismatch, or the general "could not be
                // opened" text. The catch (Exception) below does not catch the exceptions thrown
                // here, because a throw inside one catch clause is not handled by a sibling catch.
                string message = se.Message;
                if (message.StartsWith("The database file cannot be found."))
                {
                    connection.Close();
                    throw new Exception($"The file '{importFilePath}' could not be found. Please ensure it is available. If the file is on a portable or network drive, please ensure the drive is connected.");
                }
                if (message.StartsWith("The specified password does not match the database password."))
                {
                    connection.Close();
                    throw new Exception($"An error occurred reading the source file.");
                }

                connection.Close();
                throw new Exception($"The file '{importFilePath}' could not be opened. Please ensure it is a valid BrightPay 2025 file, and that it is not currently open in BrightPay 2025 or in use by another process.");
            }
            catch (Exception)
            {
                connection.Close();
                throw new Exception($"The file '{importFilePath}' could not be opened. Please ensure it is a valid BrightPay 2025 file, and that it is not currently open in BrightPay 2025 or in use by another process.");
            }
            // -------------------------------------------------------------------

            try
            {
                SQLiteCommand commandUpgrade = connection.CreateCommand();
                // Reads the schema version from the Employers table through ExecuteScalar, which
                // returns the first column of the first row. Files at CurrentDatabaseVersion or
                // newer keep the original connection.
                commandUpgrade.CommandText = "SELECT [DatabaseVersion] FROM [Employers]";
                long numberDatabaseVersion = (long)commandUpgrade.ExecuteScalar();
                if (numberDatabaseVersion < CurrentDatabaseVersion)
                {

                    // The source connection is closed before the copy, so the upgrade runs on a
                    // connection to the temporary file alone.
                    connection.Close();

                    // If a data file remains open in bpu.i.e or bpe, the upgrade will fail. Presumably this is because the current open
                    // connection somehow inhibits the connection created to perform the update. It is necessary to copy the file in order
                    // to perform the upgrade otherwise bpu.i.e will get an exception and halt (bpe  is not affected as it is a blocking function).
                    string tempImportFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dat");
                    // The temporary name is a GUID in "N" format, 32 hex digits with no dashes, so
                    // it does not collide with existing files. The source file is not changed by
                    // the upgrade.
                    File.Copy(importFilePath, tempImportFilePath);

                    // Upgrade database using the copy
                    connection = new SQLiteConnection("Data Source=" + Entities.FormatAsSQLiteDataSource(tempImportFilePath, true, 1024) + ";");
                    connection.Open();
                    // Every read below uses this upgraded copy instead of the source file.
                    UpgradeDatabase(connection);
                }

            }
            catch (Exception ex)
            {
                // Failures in the version check, the copy or the upgrade are wrapped, with the
                // original exception kept as the inner exception.
                connection.Close();
                throw new Exception($"The file '{importFilePath}' could not be opened. Please ensure it is a valid BrightPay 2025 file, and that it is not currently open in BrightPay 2025 or in use by another process.", ex);
            }


            List<PeriodType> importPeriodTypes = new List<PeriodType>();

            // The employer is fixed at Id 1 and marked as an import from the previous year before
            // its fields are read from the source.
            Employer importEmployer = new Employer
            {
                Id = 1,
                IsImportFromPreviousYear = true
            };
            List<Department> importDepartments = new List<Department>();
            List<AdditionType> importAdditionTypes = new List<AdditionType>();
            List<DeductionType> importDeductionTypes = new List<DeductionType>();
            List<HourlyRate> importHourlyRates = new List<HourlyRate>();
            List<DailyRate> importDailyRates = new List<DailyRate>();
            List<PieceRate> importPieceRates = new List<PieceRate>();
            List<BankAccount> importBankAccounts = new List<BankAccount>();
            List<PensionScheme> importPensionSchemes = new List<PensionScheme>();
            List<SavingsScheme> importSavingsSchemes = new List<SavingsScheme>();
            List<NominalLedgerMapping> importNominalLedgerMappings = new List<NominalLedgerMapping>();
            List<Employee> importEmployees = new List<Employee>();
            List<Report> importReports = new List<Report>();
            List<EmployerCalendarNote> importEmployerCalendarNotes = new List<EmployerCalendarNote>();
            List<SavedString> importSavedStrings = new List<SavedString>();

            // Filled by ImportEmployees. Each payment, deduction and note reader then looks up
            // entries by their long key, so employees must be imported before any payslip step.
            Dictionary<long, PayslipRecord> payslipRecords = new Dictionary<long, PayslipRecord>();
            // Collected by the payslip readers and consumed by WriteEmployeeRepeatableItems, which
            // must therefore run after all of them.
            Dictionary<long, List<Dictionary<string, object>>> payslipSettings = new Dictionary<long, List<Dictionary<string, object>>>();

            // ----------------------
            //        Header
            // ----------------------

            try
            {
            // Each step first calls NextStep, which returns false on cancellation. Returning null
            // from inside this try still runs the finally block, so the connection is disposed.
            if (!NextStep("Importing schedule settings...")) return null;
            ImportPeriodTypes(connection, importPeriodTypes);

            // ----------------------
            //        Employer
            // ----------------------

            if (!NextStep("Importing employer...")) return null;
            ImportEmployer(connection, importEmployer);

            // ----------------------
            //         Rates
            // ----------------------

            if (!NextStep("Importing departments...")) return null;
            // Departments and hourly and daily rates are loaded before employees because
            // ImportEmployees receives those lists.
            ImportDepartments(connection, importDepartments);

            if (!NextStep("Importing addition types...")) return null;
            ImportAdditionTypes(connection, importAdditionTypes);

            if (!NextStep("Importing deduction types...")) return null;
            ImportDeductionTypes(connection, importDeductionTypes);

            if (!NextStep("Importing hourly rates...")) return null;
            ImportHourlyRates(connection, importHourlyRates);

            if (!NextStep("Importing daily rates...")) return null;
            ImportDailyRates(connection, importDailyRates);

            if (!NextStep("Importing piece rates...")) return null;
            ImportPieceRates(connection, importPieceRates);

            // ----------------------
            //        Schemes
            // ----------------------

            if (!NextStep("Importing bank accounts...")) return null;
            ImportBankAccounts(connection, importBankAccounts);

            if (!NextStep("Importing pension schemes...")) return null;
            ImportPensionSchemes(connection, importPensionSchemes);

            if (!NextStep("Importing savings schemes...")) return null;
            ImportSavingsSchemes(connection, importSavingsSchemes);

            if (!NextStep("Importing journals...")) return null;
            ImportNominalLedgerMappings(connection, importNominalLedgerMappings);
            // Reads the ledger items into the mappings just loaded, so it must follow
            // ImportNominalLedgerMappings.
            ImportNominalLedgerItems(connection, importNominalLedgerMappings);

            // ----------------------
            //        Employees
            // ----------------------

            if (!NextStep("Importing employees...")) return null;
            ImportEmployees(connection, importEmployees, payslipRecords, importDepartments, importHourlyRates, importDailyRates);

            // ----------------------
            //       Payslips
            // ----------------------

            if (!NextStep("Importing period payments...")) return null;
            ImportPeriodPayments(connection, payslipRecords, payslipSettings);

            if (!NextStep("Importing daily payments...")) return null;
            ImportDailyPayments(connection, payslipRecords, payslipSettings);

            if (!NextStep("Importing hourly payments...")) return null;
            ImportHourlyPayments(connection, payslipRecords, payslipSettings);

            if (!NextStep("Importing piece payments...")) return null;
            ImportPiecePayments(connection, payslipRecords, payslipSettings);

            if (!NextStep("Importing additions..")) return null;
            ImportAdditions(connection, payslipRecords, payslipSettings);

            if (!NextStep("Importing deductions...")) return null;
            ImportDeductions(connection, payslipRecords, payslipSettings);

            if (!NextStep("Importing pension scheme deductions...")) return null;
            ImportPensionSchemeDeductions(connection, payslipRecords, payslipSettings);

            if (!NextStep("Importing pension scheme deductions...")) return null;
            ImportCwpsDeductions(connection, payslipRecords, payslipSettings);

            if (!NextStep("Importing pension scheme deductions...")) return null;
            ImportNeciDeductions(connection, payslipRecords, payslipSettings);

            if (!NextStep("Importing savings scheme transactions...")) return null;
            ImportSavingsSchemeTransactions(connection, payslipRecords, payslipSettings);

            if (!NextStep("Importing payslip notes...")) return null;
            ImportNotes(connection, payslipRecords, payslipSettings);

            if (!NextStep("Importing payslip settings ...")) return null;
            // Applies the settings gathered from the payslip steps to the imported employees.
            WriteEmployeeRepeatableItems(importEmployees, payslipRecords, payslipSettings);


            // ----------------------
            //  Employee Properties
            // ----------------------

            if (!NextStep("Importing email addresses...")) return null;
            // The employee property readers below all add to the importEmployees list built
            // earlier, so their order relative to one another is free, but they must follow
            // ImportEmployees.
            ImportEmailAddressses(connection, importEmployees);

            if (!NextStep("Importing phone numbers...")) return null;
            ImportPhoneNumbers(connection, importEmployees);

            if (!NextStep("Importing emergency contacts...")) return null;
            ImportEmergencyContacts(connection, importEmployees);

            if (!NextStep("Importing maternity leaves...")) return null;
            ImportMaternityLeaves(connection, importEmployees);

            if (!NextStep("Importing paternity leaves...")) return null;
            ImportPaternityLeaves(connection, importEmployees);

            if (!NextStep("Importing adoption leaves...")) return null;
            ImportAdoptionLeaves(connection, importEmployees);

            if (!NextStep("Importing parent's leaves...")) return null;
            ImportParentsLeaves(connection, importEmployees);

            if (!NextStep("Importing benefits in kind...")) return null;
            ImportAnnualBenefitableItems(connection, importEmployees);

            if (!NextStep("Importing benefits in kind...")) return null;
            ImportVehicles(connection, importEmployees);

            if (!NextStep("Importing benefits in kind...")) return null;
            ImportAccommodations(connection, importEmployees);

            if (!NextStep("Importing benefits in kind...")) return null;
            ImportLoans(connection, importEmployees);

            if (!NextStep("Importing benefits in kind...")) return null;
            ImportOneOffBenefitableItems(connection, importEmployees);

            if (!NextStep("Importing benefits in kind...")) return null;
            ImportRemoteWorkingAllowances(connection, importEmployees);

            if (!NextStep("Importing benefits in kind...")) return null;
            ImportTravelAndSubsistenceExpenses(connection, importEmployees);

            if (!NextStep("Importing calendar events...")) return null;
            ImportDays(connection, importEmployees);


            // ----------------------
            //     Payments History
            // ----------------------

            if (!NextStep("Importing payments history...")) return null;
            // Past payslips are attached to the already-imported employees.
            ImportPastPayslips(connection, importEmployees);

            // ----------------------
            //       Reports
            // ----------------------

            if (!NextStep("Importing reports...")) return null;
            ImportReports(connection, importReports);
            // Column associations are read into the reports just loaded. Their column names still
            // hold source ids, which the CreateDataFile callback rewrites.
            ImportReportColumnAssociations(connection, importReports);

            // ----------------------
            //   Employer  Calendar
            // ----------------------

            if (!NextStep("Importing employer calendar notes...")) return null;
            ImportEmployerCalendarNotes(connection, importEmployerCalendarNotes);

            // ----------------------
            //        Caches
            // ----------------------

            if (!NextStep("Importing caches...")) return null;
            ImportSavedStrings(connection, importSavedStrings);

            // ----------------------
            // Upgrade Previous Year
            // ----------------------

            if (!NextStep("Upgrading data...")) return null;
            // Lets each employee adjust its imported data for the new year before saving.
            foreach (Employee employee in importEmployees)
            {
                employee.OnImportFromBrightPayPreviousYear();
            }

            // Closes on the success path. The finally block disposes the connection on every path,
            // including a cancel return or an exception from a reader.
            connection.Close();
            }
            finally
            {
                connection.Dispose();
            }

            // ----------------------
            //     Save New File
            // ----------------------

            if (!NextStep("Creating 2026 data file...")) return null;

            // A null output folder falls back to the source file's own directory.
            string sourceDirectory = _importToPath ?? Path.GetDirectoryName(importFilePath);

            // The name is built from the source file's base name with the .bpie26 extension and
            // passed through FileUtilities.GetSequentialPath with a starting value of 1.
            string filePath = FileUtilities.GetSequentialPath(Path.Combine(sourceDirectory, $"{Path.GetFileNameWithoutExtension(importFilePath)}.bpie26"), 1);
            // The collected entities are passed as one object list in this order: period types,
            // departments, hourly, daily and piece rates, addition and deduction types, pension
            // and savings schemes, bank accounts, ledger mappings, employees, reports, calendar
            // notes and saved strings. The callback then receives the new file's context for the
            // fix-ups below.
            Entities.CreateDataFile(filePath, importEmployer, Enumerable.ToList(Enumerable.Concat<object>(Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(
            Enumerable.Cast<object>(importPeriodTypes), importDepartments), importHourlyRates), importDailyRates), importPieceRates), importAdditionTypes), importDeductionTypes), importPensionSchemes), importSavingsSchemes), importBankAccounts), importNominalLedgerMappings), importEmployees), importReports), importEmployerCalendarNotes), importSavedStrings)), context =>
                {
                    // Materialised once so that the same association objects are scanned and
                    // edited across all the rewrite loops below.
                    var importReportColumnAssociations = context.ReportColumnAssociations.ToList();

                    // Rewrites report columns that refer to a source rate id so they use the id
                    // assigned in the new file. For example, with ImportedId 7 and new Id 3,
                    // "[HourlyRate|7|" becomes "[HourlyRate|3|". The trailing "|" stops id 1 from
                    // matching "[HourlyRate|12|".
                    foreach (HourlyRate hourlyRate in context.HourlyRates.Where(e => e.ImportedId != null))
                    {
                        var oldPrefix = $"[HourlyRate|{hourlyRate.ImportedId.Value}|";

                        foreach (var reportColumnAssociation in importReportColumnAssociations.Where(e => e.ColumnName.StartsWith(oldPrefix))) // Performance
                        {
                            reportColumnAssociation.ColumnName = reportColumnAssociation.ColumnName.Replace(oldPrefix, $"[HourlyRate|{hourlyRate.Id}|");
                        }
                    }

                    // The same prefix rewrite is repeated for daily rates, piece rates, addition
                    // and deduction types, and pension and savings schemes, each with its own
                    // bracketed type name.
                    foreach (DailyRate hourlyRate in context.DailyRates.Where(e => e.ImportedId != null))
                    {
                        var oldPrefix = $"[DailyRate|{hourlyRate.ImportedId.Value}|";

                        foreach (var reportColumnAssociation in importReportColumnAssociations.Where(e => e.ColumnName.StartsWith(oldPrefix))) // Performance
                        {
                            reportColumnAssociation.ColumnName = reportColumnAssociation.ColumnName.Replace(oldPrefix, $"[DailyRate|{hourlyRate.Id}|");
                        }
                    }

                    foreach (PieceRate hourlyRate in context.PieceRates.Where(e => e.ImportedId != null))
                    {
                        var oldPrefix = $"[PieceRate|{hourlyRate.ImportedId.Value}|";

                        foreach (var reportColumnAssociation in importReportColumnAssociations.Where(e => e.ColumnName.StartsWith(oldPrefix))) // Performance
                        {
                            reportColumnAssociation.ColumnName = reportColumnAssociation.ColumnName.Replace(oldPrefix, $"[PieceRate|{hourlyRate.Id}|");
                        }
                    }

                    foreach (AdditionType hourlyRate in context.AdditionTypes.Where(e => e.ImportedId != null))
                    {
                        var oldPrefix = $"[AdditionType|{hourlyRate.ImportedId.Value}|";

                        foreach (var reportColumnAssociation in importReportColumnAssociations.Where(e => e.ColumnName.StartsWith(oldPrefix))) // Performance
                        {
                            reportColumnAssociation.ColumnName = reportColumnAssociation.ColumnName.Replace(oldPrefix, $"[AdditionType|{hourlyRate.Id}|");
                        }
                    }

                    foreach (DeductionType hourlyRate in context.DeductionTypes.Where(e => e.ImportedId != null))
                    {
                        var oldPrefix = $"[DeductionType|{hourlyRate.ImportedId.Value}|";

                        foreach (var reportColumnAssociation in importReportColumnAssociations.Where(e => e.ColumnName.StartsWith(oldPrefix))) // Performance
                        {
                            reportColumnAssociation.ColumnName = reportColumnAssociation.ColumnName.Replace(oldPrefix, $"[DeductionType|{hourlyRate.Id}|");
                        }
                    }


                    foreach (PensionScheme hourlyRate in context.PensionSchemes.Where(e => e.ImportedId != null))
                    {
                        var oldPrefix = $"[PensionScheme|{hourlyRate.ImportedId.Value}|";

                        foreach (var reportColumnAssociation in importReportColumnAssociations.Where(e => e.ColumnName.StartsWith(oldPrefix))) // Performance
                        {
                            reportColumnAssociation.ColumnName = reportColumnAssociation.ColumnName.Replace(oldPrefix, $"[PensionScheme|{hourlyRate.Id}|");
                        }
                    }

                    foreach (SavingsScheme hourlyRate in context.SavingsSchemes.Where(e => e.ImportedId != null))
                    {
                        var oldPrefix = $"[SavingsScheme|{hourlyRate.ImportedId.Value}|";

                        foreach (var reportColumnAssociation in importReportColumnAssociations.Where(e => e.ColumnName.StartsWith(oldPrefix))) // Performance
                        {
                            reportColumnAssociation.ColumnName = reportColumnAssociation.ColumnName.Replace(oldPrefix, $"[SavingsScheme|{hourlyRate.Id}|");
                        }
                    }

                    // Needed for journal id references to be created properly etc.
                    foreach (NominalLedgerItem nominalLedgerItem in context.NominalLedgerMappings.SelectMany(e => e.Items).Where(e => e.ImportedDepartmentId != null).ToList()) // Performance (.Where().ToList())
                    {
                        // Matches the source department id against each new department's
                        // ImportedId. When no department matches, DepartmentId becomes null.
                        nominalLedgerItem.DepartmentId = context.Departments.FirstOrDefault(e => e.ImportedId == nominalLedgerItem.ImportedDepartmentId)?.Id;
                    }

                    // Create My Future Fund Report
                    Report myFutureFundReport = new Report
                    {
                        Name = "My Future Fund",
                        ShowIndividualResultsForEachPeriod = true,
                        ShowSumResultsForEachPeriod = true,
                        ShowSumResultsForAllPeriods = true,
                        IsSaved = true,
                        CloudIsVisible = true,
                        IsFavourite = true
                    };
                    // Two new reports are added to every converted file: one with per-period
                    // enrolment and contribution columns, and a year-to-date version with
                    // cumulative contribution columns.
                    myFutureFundReport.AddColumn("AeEnrolmentStatus");
                    myFutureFundReport.AddColumn("AeEnrolmentDate");
                    myFutureFundReport.AddColumn("AeEmployeeContribution");
                    myFutureFundReport.AddColumn("AeEmployerContribution");
                    myFutureFundReport.AddColumn("AeTotalContribution");
                    context.Reports.AddObject(myFutureFundReport);

                    Report myFutureFundYearReport = new Report
                    {
                        Name = "My Future Fund (Year to Date)",
                        ShowResultsFor = ReportShowResultsFor.Items,
                        ShowIndividualResultsForEachPeriod = true,
                        ShowSumResultsForEachPeriod = true,
                        ShowSumResultsForAllPeriods = true,
                        IsSaved = true,
                        CloudIsVisible = true,
                        IsFavourite = false
                    };
                    myFutureFundYearReport.AddColumn("CumulativeAeEmployeeContribution");
                    myFutureFundYearReport.AddColumn("CumulativeAeEmployerContribution");
                    myFutureFundYearReport.AddColumn("CumulativeAeTotalContribution");
                    context.Reports.AddObject(myFutureFundYearReport);

                    // Persists the rewritten column names, the department links and the two new
                    // reports in a single save.
                    context.SaveChanges();
                }, true);

            // Read after saving, so the name and registration number are those loaded by
            // ImportEmployer.
            return new Tuple<string, string, string>(filePath, importEmployer.Name, importEmployer.EmployerRegistrationNumber);
        }

        /// <summary>
        /// Returns false without reporting when cancellation is pending. Otherwise it waits the
        /// configured delay, advances the shared step counter and reports the step text.
        /// </summary>
        private bool NextStep(string info)
        {
            if (IsCancelled())
                return false;

            if (_sleepBetweenSteps > 0)
            {
                Thread.Sleep(_sleepBetweenSteps);
            }

            // The pre-increment makes the first step of the first file report step 1. The text is
            // passed as a plain string, which the handler assigns to AdditionalInformation.
            _worker.ReportProgress(GetPercentage(_totalNumberOfSteps, ++_currentStep), info);
            return true;
        }

        private bool IsCancelled()
        {
            // The null check lets this return false instead of throwing before Import has created
            // the worker.
            return _worker != null && _worker.CancellationPending;
        }
    }
}
