/*
 * Converts one or more employer database files from the previous year into new data files on a
 * BackgroundWorker, reporting progress through bindable properties and events. Import sizes the
 * step count and pause from the number of files, then starts a worker whose DoWork calls
 * ImportFile once per path. ImportFile opens the SQLite source, upgrading a temporary copy first
 * if the schema is old, and reads each kind of record into in-memory lists. It then writes them to
 * a new file and re-points report column names at the newly assigned ids. Between stages NextStep
 * checks for cancellation, pauses, and pushes a progress string, which the ProgressChanged handler
 * copies into Message, AdditionalInformation and Progress.
 */
namespace Belvovan.UK.BrightPay.Importing
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data.SQLite;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Threading;
	using Belvovan.UK.BrightPay.Data;
	using Belvovan.Utilities;
	using File = System.IO.File;

	public partial class BrightPayImporter : INotifyPropertyChanged, INotifyPropertyChanging
	{
		/// <summary>
		/// Must equal the number of NextStep calls ImportFile makes for one file (47, counting the
		/// final "Creating ... data file" step), so the overall percentage reaches the end of a
		/// file's share exactly when that file finishes.
		/// </summary>
		private const int NumberOfStepsPerEmployer = 47;
		private string _message;
		private string _additionalInformation;
		/// <summary>
		/// Holds the percentage 0 to 100 that the ProgressChanged handler copies from
		/// ReportProgress.
		/// </summary>
		private double _progress;
		/// <summary>
		/// Set once by Import to 47 per file plus one; for 3 files this is 142. It is the
		/// denominator NextStep passes to GetPercentage.
		/// </summary>
		private volatile int _totalNumberOfSteps;
		/// <summary>
		/// Shared between the worker thread, where NextStep pre-increments it, and the
		/// ProgressChanged handler, which resets it to the first step of each file from
		/// ProgressReport.Step; hence volatile.
		/// </summary>
		private volatile int _currentStep;
		/// <summary>
		/// Incremented on the worker thread for each file whose ImportFile returns a non-null
		/// result, and read when building the final summary message.
		/// </summary>
		private volatile int _numberOfSuccessfulImports;
		/// <summary>
		/// Milliseconds NextStep sleeps before each step; Import always overwrites this default
		/// with 0, 25 or 50.
		/// </summary>
		private volatile int _sleepBetweenSteps = 38;
		/// <summary>
		/// Target folder for new data files; when null, each new file is written beside its source
		/// file.
		/// </summary>
		private string _importToPath;
		/// <summary>
		/// Created fresh by each Import call; Cancel and IsCancelled read it.
		/// </summary>
		private BackgroundWorker _worker;
		/// <summary>
		/// Source files whose DatabaseVersion is below this value are upgraded on a temporary copy
		/// before they are read.
		/// </summary>
		private const int CurrentDatabaseVersion = 39;

		public event PropertyChangedEventHandler PropertyChanged;
		public event PropertyChangingEventHandler PropertyChanging;
		/// <summary>
		/// Raised on the worker thread, not through the synchronisation context, once for each file
		/// that imported successfully.
		/// </summary>
		public event EventHandler<BrightPayImportEventArgs> FileImported;
		/// <summary>
		/// Can be raised from inside DoWork on the worker thread when the loop stops because
		/// cancellation was requested.
		/// </summary>
		public event EventHandler Cancelled;
		/// <summary>
		/// Receives the worker's completion arguments whenever DoWork threw, for example from any
		/// ImportFile error, which also ends the rest of the batch.
		/// </summary>
		public event RunWorkerCompletedEventHandler Failed;

		/// <summary>
		/// Each setter raises PropertyChanging before storing the value and PropertyChanged after,
		/// so bound listeners see both the old and the new value.
		/// </summary>
		public string Message
		{
			get { return this._message; }
			set
			{
				this.OnPropertyChanging(nameof(Message));
				this._message = value;
				this.OnPropertyChanged(nameof(Message));
			}
		}

		public string AdditionalInformation
		{
			get { return this._additionalInformation; }
			set
			{
				this.OnPropertyChanging(nameof(AdditionalInformation));
				this._additionalInformation = value;
				this.OnPropertyChanged(nameof(AdditionalInformation));
			}
		}

		public double Progress
		{
			get { return this._progress; }
			set
			{
				this.OnPropertyChanging(nameof(Progress));
				this._progress = value;
				this.OnPropertyChanged(nameof(Progress));
			}
		}

		/// <summary>
		/// Passing null for importToPath makes each new file be saved in its source file's folder.
		/// </summary>
		public BrightPayImporter(string importToPath)
		{
			this._importToPath = importToPath;
		}

		/// <summary>
		/// Returns as soon as the worker starts; results arrive through FileImported, Cancelled,
		/// Failed and the bound properties. An empty array gives 1 step, skips the loop and reports
		/// a zero-of-zero summary.
		/// </summary>
		public void Import(string[] filePaths)
		{
			// With 2 files this is 47 * 2 + 1 = 95.
			this._totalNumberOfSteps = (NumberOfStepsPerEmployer * filePaths.Length) + 1;
			// If the number of files is large we minimise the pause between steps so it isn't stupidly slow. If the number of files is small the increased number of steps is negated.
			if (filePaths.Length > 25)
			{
				this._sleepBetweenSteps = 0;
			}
			else if (filePaths.Length > 10)
			{
				this._sleepBetweenSteps = 25;
			}
			else
			{
				this._sleepBetweenSteps = 50;
			}

			// ProgressChanged and RunWorkerCompleted are raised through the synchronisation
			// context that is current when RunWorkerAsync runs, so in a UI application the
			// property setters run on the UI thread.
			this._worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
			this._worker.DoWork += (s, a) =>
			{
				for (int i = 0; i < filePaths.Length; i++)
				{
					// Cancellation is only noticed here, between files, and inside ImportFile at
					// each NextStep.
					if (this._worker.CancellationPending)
					{
						break;
					}

					string filePath = filePaths[i];
					// The percentage is each file's starting share: file index 1 of 3 gives
					// floor(33.33) = 33. Step sets _currentStep to 47 * i so NextStep counts on
					// from this file's first step.
					this._worker.ReportProgress((int)Math.Floor(100.0 * i / filePaths.Length), new ProgressReport { Message = $"Importing '{Path.GetFileName(filePath)}'.", AdditionalInformation = "Reading file...", Step = i * NumberOfStepsPerEmployer });
					// A null result means the file was cancelled part-way; it is neither raised as
					// imported nor counted. Exceptions are not caught here, so they end DoWork and
					// reach RunWorkerCompleted.
					var info = this.ImportFile(filePath);
					if (info != null)
					{
						FileImported?.Invoke(this, new BrightPayImportEventArgs(info.Item1, info.Item2, info.Item3));
						this._numberOfSuccessfulImports++;
					}
				}

				// In this cancellation path the final summary report is not sent.
				if (this._worker.CancellationPending)
				{
					this.Cancelled?.Invoke(this, EventArgs.Empty);
					return;
				}

				// With one file imported the message names that file; otherwise it counts in
				// words, for example two of three. When nothing imported, AdditionalInformation is
				// null, which the ProgressChanged handler skips, leaving the previous text on
				// screen.
				this._worker.ReportProgress(100, new ProgressReport
				{
					Message = filePaths.Length == 1 && this._numberOfSuccessfulImports == 1
							? $"The employer file '{Path.GetFileName(filePaths[0])}' was imported successfully."
							: $"{Int32Utilities.ToWordString(this._numberOfSuccessfulImports, true)} of {Int32Utilities.ToWordString(filePaths.Length, false)} employer files were imported successfully.",
					AdditionalInformation = this._numberOfSuccessfulImports == 0 ? null
							: $"{(this._numberOfSuccessfulImports == 1 ? "It has " : "They have ")}been added to the list of recent employers. The password to open {(this._numberOfSuccessfulImports == 1 ? "the" : "each imported")} file remains the same as it was in 2017/18. Please note that any employees who left in the 2017/18 year were not imported. All other employees (including those with no payslips in 2017/18) were imported."
				});
			};
			this._worker.ProgressChanged += (s, a) =>
			{
				this.Progress = a.ProgressPercentage;
				// DoWork sends a ProgressReport, while NextStep sends a plain string that only
				// replaces AdditionalInformation.
				var progressReport = a.UserState as ProgressReport;
				if (progressReport != null)
				{
					// Null members are skipped so a report can update some fields without clearing
					// the others.
					if (progressReport.Message != null)
					{
						this.Message = progressReport.Message;
					}
					if (progressReport.AdditionalInformation != null)
					{
						this.AdditionalInformation = progressReport.AdditionalInformation;
					}
					if (progressReport.Step != null)
					{
						this._currentStep = progressReport.Step.Value;
					}
				}
				else
				{
					string progressString = a.UserState as string;
					if (progressString != null)
					{
						this.AdditionalInformation = progressString;
					}
				}
			};
			// Only errors and cancellation are handled here; normal completion has already been
			// reported by the final 100 percent progress report.
			this._worker.RunWorkerCompleted += (s, a) =>
			{
				if (a.Error != null)
				{
					if (Debugger.IsAttached)
					{
						Console.WriteLine(a.Error.Message);
						Console.WriteLine(a.Error.StackTrace);
					}
					this.Failed?.Invoke(this, a);
				}
				else if (a.Cancelled)
				{
					this.Cancelled?.Invoke(this, EventArgs.Empty);
				}
			};
			this._worker.RunWorkerAsync();
		}

		/// <summary>
		/// Returns true only if the worker was busy and cancellation was requested. The request is
		/// cooperative, so the current step finishes first.
		/// </summary>
		public bool Cancel()
		{
			if (this._worker.IsBusy)
			{
				this._worker.CancelAsync();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the new file path, the employer name and "office/reference" as the three items
		/// FileImported passes on, or null when cancelled between steps. Errors are rethrown as
		/// exceptions with a user-facing message.
		/// </summary>
		private Tuple<string, string, string> ImportFile(string importFilePath)
		{
			// The same data-source formatting is used again for the temporary upgrade copy below.
			SQLiteConnection sqliteConnection = new SQLiteConnection(string.Format("Data Source={0};", Entities.FormatAsSQLiteDataSource(importFilePath, true, 1024)));
			try
			{
				sqliteConnection.Open();
				using (SQLiteCommand command = sqliteConnection.CreateCommand())
				{
					// Every statement in this block only tunes performance, so any failure here is
					// swallowed and the import goes ahead without the larger cache or the indexes.
					try
					{
						command.CommandText = "PRAGMA cache_size = 10000";
						command.ExecuteNonQuery();
						command.CommandText = "SELECT COUNT([Id]) FROM [Employees]";
						var count = (long)command.ExecuteScalar();
						// The indexes are only built for files with more than 100 employees. They
						// are created in the source database itself; IF NOT EXISTS makes a second
						// import of the same file skip them.
						if (count > 100)
						{
							command.CommandText = "CREATE INDEX IF NOT EXISTS [IX_ImportIndex1] ON Payslips (EmployeeId);";
							command.ExecuteNonQuery();
							command.CommandText = "CREATE INDEX IF NOT EXISTS [IX_ImportIndex2] ON Payslips (PeriodId);";
							command.ExecuteNonQuery();
							command.CommandText = "CREATE INDEX IF NOT EXISTS [IX_ImportIndex3] ON Payslips (EmployeeId, PeriodId);";
							command.ExecuteNonQuery();
							command.CommandText = "CREATE INDEX IF NOT EXISTS [IX_ImportIndex4] ON HourlyPayments (PayslipId);";
							command.ExecuteNonQuery();
							command.CommandText = "CREATE INDEX IF NOT EXISTS [IX_ImportIndex5] ON Payslips (AeEnrolmentId);";
							command.ExecuteNonQuery();
							command.CommandText = "CREATE INDEX IF NOT EXISTS [IX_ImportIndex6] ON Payslips (AeEnrolmentId, PeriodId);";
							command.ExecuteNonQuery();
						}
					}
					catch
					{
						// Ignore performance issues
					}
				}
			}
			catch (SQLiteException ex)
			{
				// The SQLite error text is matched by prefix to choose a friendlier message. An
				// exception thrown from this catch is not caught by the sibling catch (Exception)
				// below; it leaves ImportFile.
				var message = ex.Message;
				if (message.StartsWith("The database file cannot be found."))
				{
					sqliteConnection.Close();
					throw new Exception(string.Format("The file '{0}' could not be found. Please ensure it is available. If the file is on a portable or network drive, please ensure the drive is connected.", importFilePath));
				}
				else if (message.StartsWith("The specified password does not match the database password."))
				{
					sqliteConnection.Close();
					// A password mismatch is reported with a generic read error rather than the
					// file-not-found or file-in-use text.
					throw new Exception("An error occurred reading the source file.");
				}
				else
				{
					sqliteConnection.Close();
					throw new Exception(string.Format("The file '{0}' could not be opened. Please ensure it is a valid BrightPay {1} file, and that it is not currently open in BrightPay {1} or in use by another process.", importFilePath, "2017/18"));
				}
			}
			catch (Exception)
			{
				// Any non-SQLite failure while opening gets the same "could not be opened"
				// message, without the original exception attached.
				sqliteConnection.Close();
				throw new Exception(string.Format("The file '{0}' could not be opened. Please ensure it is a valid BrightPay {1} file, and that it is not currently open in BrightPay {1} or in use by another process.", importFilePath, "2017/18"));
			}

			try
			{
				var getVersionCommand = sqliteConnection.CreateCommand();
				getVersionCommand.CommandText = "SELECT [DatabaseVersion] FROM [Employers]";
				// ExecuteScalar returns the first row's value, so only the first Employers row
				// decides whether an upgrade is needed.
				var dbVersion = (long)getVersionCommand.ExecuteScalar();
				if (dbVersion < CurrentDatabaseVersion)
				{
					// The source file is closed and copied, then the copy is upgraded, so the
					// original file is never changed by UpgradeDatabase. From here on
					// sqliteConnection points at the temporary copy, which every later step reads.
					sqliteConnection.Close();
					var tempFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dat");
					File.Copy(importFilePath, tempFilePath);
					sqliteConnection = new SQLiteConnection(string.Format("Data Source={0};", Entities.FormatAsSQLiteDataSource(tempFilePath, true, 1024)));
					sqliteConnection.Open();
					this.UpgradeDatabase(sqliteConnection);
				}
			}
			catch (Exception ex)
			{
				sqliteConnection.Close();
				// Here, unlike the opening errors, the original exception is kept as the inner
				// exception.
				throw new Exception(string.Format("The file '{0}' could not be opened. Please ensure it is a valid BrightPay {1} file, and that it is not currently open in BrightPay {1} or in use by another process.", importFilePath, "2017/18"), ex);
			}

			// The imported employer is created with Id 1 and flagged as coming from the previous
			// year before any source values are read into it.
			Employer importEmployer = new Employer { Id = 1, IsImportFromPreviousYear = true };
			var importDepartments = new List<Department>();
			var importAdditionTypes = new List<AdditionType>();
			var importDeductionTypes = new List<DeductionType>();
			var importHourlyRates = new List<HourlyRate>();
			var importDailyRates = new List<DailyRate>();
			var importPieceRates = new List<PieceRate>();
			var importBankAccounts = new List<BankAccount>();
			var importPensionSchemes = new List<PensionScheme>();
			var importAeAccounts = new List<AeAccount>();
			var importAeQualifyingSchemes = new List<AeQualifyingScheme>();
			var importSavingsSchemes = new List<SavingsScheme>();
			var importNominalLedgerMappings = new List<NominalLedgerMapping>();
			var importEmployees = new List<Employee>();
			var importSubcontractors = new List<Subcontractor>();
			var importReports = new List<Report>();
			var importHmrcPayments = new List<HmrcPayment>();
			var importSavedStrings = new List<SavedString>();
			// Payment rows gathered by the steps below are collected in these dictionaries, keyed
			// by a long value, before WriteEmployeeRepeatableItems and
			// WriteSubcontractorRepeatableItems apply them to the employees and subcontractors.
			var payslipRecords = new Dictionary<long, PayslipRecord>();
			var employeeRepeatableItems = new Dictionary<long, List<Dictionary<string, object>>>();
			var subcontractorPayslipRecords = new Dictionary<long, SubcontractorPayslipRecord>();
			var subcontractorRepeatableItems = new Dictionary<long, List<Dictionary<string, object>>>();

			// Each early return of null on cancellation still runs the finally block, so the
			// source connection is closed on every exit.
			try
			{
			// Import employer
			if (!this.NextStep("Importing employer..."))
			{
				return null;
			}
			ImportEmployer(sqliteConnection, importEmployer);

			// Import departments
			if (!this.NextStep("Importing departments..."))
			{
				return null;
			}
			ImportDepartments(sqliteConnection, importDepartments);

			// Import transaction types
			if (!this.NextStep("Importing addition types..."))
			{
				return null;
			}
			ImportAdditionTypes(sqliteConnection, importAdditionTypes);
			if (!this.NextStep("Importing deduction types..."))
			{
				return null;
			}
			ImportDeductionTypes(sqliteConnection, importDeductionTypes);
			if (!this.NextStep("Importing hourly rates..."))
			{
				return null;
			}
			ImportHourlyRates(sqliteConnection, importHourlyRates);
			if (!this.NextStep("Importing daily rates..."))
			{
				return null;
			}
			ImportDailyRates(sqliteConnection, importDailyRates);
			if (!this.NextStep("Importing piece rates..."))
			{
				return null;
			}
			ImportPieceRates(sqliteConnection, importPieceRates);

			// Import bank accounts
			if (!this.NextStep("Importing bank accounts..."))
			{
				return null;
			}
			ImportBankAccounts(sqliteConnection, importBankAccounts);

			// Import pension schemes
			if (!this.NextStep("Importing pension schemes..."))
			{
				return null;
			}
			ImportPensionSchemes(sqliteConnection, importPensionSchemes);


			// Import auto enrolment accounts
			if (!this.NextStep("Importing auto enrolment accounts..."))
			{
				return null;
			}
			ImportAeAccounts(sqliteConnection, importAeAccounts);

			// Import auto enrolment qualifying schemes
			if (!this.NextStep("Importing auto enrolment qualifying schemes..."))
			{
				return null;
			}
			// Must follow ImportAeAccounts because it takes the already filled account list.
			ImportAeQualifyingSchemes(sqliteConnection, importAeAccounts, importAeQualifyingSchemes);

			// Import savings schemes
			if (!this.NextStep("Importing savings schemes..."))
			{
				return null;
			}
			ImportSavingsSchemes(sqliteConnection, importSavingsSchemes);

			// Import nominal ledger mappings
			if (!this.NextStep("Importing journals..."))
			{
				return null;
			}
			ImportNominalLedgerMappings(sqliteConnection, importNominalLedgerMappings);
			// Reads ledger items into the mappings just loaded, so it must come second.
			ImportNominalLedgerItems(sqliteConnection, importNominalLedgerMappings);

			// Import employees
			if (!this.NextStep("Importing employees..."))
			{
				return null;
			}
			// Needs the departments, hourly rates and daily rates imported above, and fills
			// payslipRecords, which all payment steps below depend on.
			ImportEmployees(sqliteConnection, importEmployees, payslipRecords, importDepartments, importHourlyRates, importDailyRates);

			// Import subcontractors
			if (!this.NextStep("Importing subcontractors..."))
			{
				return null;
			}
			ImportSubcontractors(sqliteConnection, importSubcontractors, subcontractorPayslipRecords, importDepartments);

			// Load up all payments history
			if (!this.NextStep("Importing period payments..."))
			{
				return null;
			}
			// These payment, deduction, pension, savings and note steps add to the payslip and
			// repeatable-item dictionaries; they must all finish before the two Write calls
			// further down.
			ImportPeriodPayments(sqliteConnection, payslipRecords, employeeRepeatableItems, subcontractorPayslipRecords, subcontractorRepeatableItems);
			if (!this.NextStep("Importing daily payments..."))
			{
				return null;
			}
			ImportDailyPayments(sqliteConnection, payslipRecords, employeeRepeatableItems, subcontractorPayslipRecords, subcontractorRepeatableItems);
			if (!this.NextStep("Importing hourly payments..."))
			{
				return null;
			}
			ImportHourlyPayments(sqliteConnection, payslipRecords, employeeRepeatableItems, subcontractorPayslipRecords, subcontractorRepeatableItems);
			if (!this.NextStep("Importing piece payments..."))
			{
				return null;
			}
			ImportPiecePayments(sqliteConnection, payslipRecords, employeeRepeatableItems, subcontractorPayslipRecords, subcontractorRepeatableItems);

			if (!this.NextStep("Importing additions.."))
			{
				return null;
			}
			ImportAdditions(sqliteConnection, payslipRecords, employeeRepeatableItems, subcontractorPayslipRecords, subcontractorRepeatableItems);
			if (!this.NextStep("Importing deductions..."))
			{
				return null;
			}
			ImportDeductions(sqliteConnection, payslipRecords, employeeRepeatableItems, subcontractorPayslipRecords, subcontractorRepeatableItems);
			if (!this.NextStep("Importing pension scheme deductions..."))
			{
				return null;
			}
			ImportPensionSchemeDeductions(sqliteConnection, payslipRecords, employeeRepeatableItems);
			if (!this.NextStep("Importing auto enrolment qualifying scheme deductions..."))
			{
				return null;
			}
			ImportAeQualifyingSchemeDeductions(sqliteConnection, payslipRecords, employeeRepeatableItems);
			if (!this.NextStep("Importing savings scheme transactions..."))
			{
				return null;
			}
			ImportSavingsSchemeTransactions(sqliteConnection, payslipRecords, employeeRepeatableItems);
			if (!this.NextStep("Importing payslip notes..."))
			{
				return null;
			}
			ImportNotes(sqliteConnection, payslipRecords, employeeRepeatableItems);

			// Deal with repeatable items
			if (!this.NextStep("Importing payslip settings ..."))
			{
				return null;
			}
			WriteEmployeeRepeatableItems(importEmployees, payslipRecords, employeeRepeatableItems);
			if (!this.NextStep("Importing subcontractor payment settings ..."))
			{
				return null;
			}
			WriteSubcontractorRepeatableItems(importSubcontractors, subcontractorPayslipRecords, subcontractorRepeatableItems);

			// Import email addresses
			if (!this.NextStep("Importing email addresses..."))
			{
				return null;
			}
			// Email addresses and phone numbers are attached to both the employees and the
			// subcontractors, so both lists must already be filled.
			ImportEmailAddressses(sqliteConnection, importEmployees, importSubcontractors);

			// Import phone numbers
			if (!this.NextStep("Importing phone numbers..."))
			{
				return null;
			}
			ImportPhoneNumbers(sqliteConnection, importEmployees, importSubcontractors);

			// Import emergency contacts
			if (!this.NextStep("Importing emergency contacts..."))
			{
				return null;
			}
			ImportEmergencyContacts(sqliteConnection, importEmployees);

			// Import company cars
			if (!this.NextStep("Importing cars..."))
			{
				return null;
			}
			ImportBenefits(sqliteConnection, importEmployees);

			// Import attachment orders
			if (!this.NextStep("Importing attachment orders..."))
			{
				return null;
			}
			ImportAttachmentOrders(sqliteConnection, importEmployees);

			// Import sick leaves
			if (!this.NextStep("Importing sick leaves..."))
			{
				return null;
			}
			ImportSickLeaves(sqliteConnection, importEmployees);

			// Import maternity leaves
			if (!this.NextStep("Importing maternity leaves..."))
			{
				return null;
			}
			ImportMaternityLeaves(sqliteConnection, importEmployees);

			// Import paternity leaves
			if (!this.NextStep("Importing paternity leaves..."))
			{
				return null;
			}
			this.ImportPaternityLeaves(sqliteConnection, importEmployees);

			// Import paternity leaves for adoption
			if (!this.NextStep("Importing paternity leaves (adoption)..."))
			{
				return null;
			}
			this.ImportPaternityLeavesForAdoption(sqliteConnection, importEmployees);

			// Import adoption leaves
			if (!this.NextStep("Importing adoption leaves..."))
			{
				return null;
			}
			this.ImportAdoptionLeaves(sqliteConnection, importEmployees);

			// Import shared parental leaves
			if (!this.NextStep("Importing shared parental leaves..."))
			{
				return null;
			}
			this.ImportSharedParentalLeaves(sqliteConnection, importEmployees);

			// Import shared parental leaves for adoption
			if (!this.NextStep("Importing shared parental leaves (adoption)..."))
			{
				return null;
			}
			ImportSharedParentalLeavesForAdoption(sqliteConnection, importEmployees);

			// Import calendar events
			if (!this.NextStep("Importing calendar events..."))
			{
				return null;
			}
			ImportDays(sqliteConnection, importEmployees);

			// Import AE details
			if (!this.NextStep("Importing automatic enrolment settings..."))
			{
				return null;
			}
			// Needs importAeQualifyingSchemes, which were loaded before the employees.
			ImportAeEnrolments(sqliteConnection, importEmployees, importAeQualifyingSchemes);
			ImportAeAccountFieldValues(sqliteConnection, importEmployees);

			// Import past payslips
			if (!this.NextStep("Importing payments history..."))
			{
				return null;
			}
			ImportPastPayslips(sqliteConnection, importEmployees);

			// Import reports
			if (!this.NextStep("Importing reports..."))
			{
				return null;
			}
			ImportReports(sqliteConnection, importReports);
			// Column associations are read into the reports just loaded.
			ImportReportColumnAssociations(sqliteConnection, importReports);

			// Import the HMRC payment schedule
			if (!this.NextStep("Importing HMRC payment schdeule..."))
			{
				return null;
			}
			ImportHmrcPayments(sqliteConnection, importHmrcPayments);

			// Import caches
			if (!this.NextStep("Importing caches..."))
			{
				return null;
			}
			ImportSavedStrings(sqliteConnection, importSavedStrings);

			if (!this.NextStep("Upgrading data..."))
			{
				return null;
			}
			// Runs after every other step so each employee's conversion sees all of its imported
			// data.
			foreach (var employee in importEmployees)
			{
				employee.OnImportFromBrightPayPreviousYear();
			}

			}
			finally
			{
				// Runs on success, on cancellation and when any import helper throws; the source,
				// or its temporary copy, is closed before the new file is written.
				sqliteConnection.Close();
				sqliteConnection.Dispose();
			}

			if (!this.NextStep(string.Format("Creating {0} data file...", "2018/19")))
			{
				return null;
			}
			// When a target folder was given, every new file goes there; otherwise beside its
			// source file.
			var pathToSaveDataFileTo = this._importToPath ?? Path.GetDirectoryName(importFilePath);
			string newFilePath = FileUtilities.GetSequentialPath(Path.Combine(pathToSaveDataFileTo, Path.GetFileNameWithoutExtension(importFilePath) + ".bpuk18"), 1);
			// All staged lists are flattened into one object list. In the new file the rates,
			// types and schemes get their own ids, which is why report column names still hold old
			// ids and are rewritten below.
			Entities.CreateDataFile(newFilePath, importEmployer, importDepartments.Cast<object>().Concat(importHourlyRates).Concat(importDailyRates).Concat(importPieceRates)
				.Concat(importAdditionTypes).Concat(importDeductionTypes).Concat(importPensionSchemes).Concat(importAeAccounts)
				.Concat(importAeQualifyingSchemes).Concat(importSavingsSchemes).Concat(importBankAccounts).Concat(importNominalLedgerMappings)
				.Concat(importEmployees).Concat(importSubcontractors).Concat(importReports).Concat(importHmrcPayments).Concat(importSavedStrings).ToList());
			// The new file is reopened so the saved entities can be read back with their assigned
			// Id alongside ImportedId.
			using (var createdEntities = Entities.FromFile(newFilePath)) new Action<Entities>(
				context =>
				{
					// Loaded once so every loop below edits the same tracked objects, and
					// SaveChanges persists all the renames together.
					var reportColumnAssociations = context.ReportColumnAssociations.ToList();
					foreach (var hourlyRate in context.HourlyRates.Where(e => e.ImportedId != null))
					{
						// For example, an hourly rate with ImportedId 7 saved with Id 3 turns
						// "[HourlyRate|7|..." into "[HourlyRate|3|...". The trailing bar stops id
						// 7 from also matching 70.
						var prefix = $"[HourlyRate|{hourlyRate.ImportedId.Value}|";
						// ToList takes the matches before any ColumnName is changed, so the filter
						// is not re-evaluated against renamed columns during the loop.
						foreach (var reportColumnAssociation in reportColumnAssociations.Where(e => e.ColumnName.StartsWith(prefix)).ToList())
						{
							reportColumnAssociation.ColumnName = reportColumnAssociation.ColumnName.Replace(prefix, $"[HourlyRate|{hourlyRate.Id}|");
						}
					}
					foreach (var dailyRate in context.DailyRates.Where(e => e.ImportedId != null))
					{
						var prefix = $"[DailyRate|{dailyRate.ImportedId.Value}|";
						foreach (var reportColumnAssociation in reportColumnAssociations.Where(e => e.ColumnName.StartsWith(prefix)).ToList())
						{
							reportColumnAssociation.ColumnName = reportColumnAssociation.ColumnName.Replace(prefix, $"[DailyRate|{dailyRate.Id}|");
						}
					}
					foreach (var pieceRate in context.PieceRates.Where(e => e.ImportedId != null))
					{
						var prefix = $"[PieceRate|{pieceRate.ImportedId.Value}|";
						foreach (var reportColumnAssociation in reportColumnAssociations.Where(e => e.ColumnName.StartsWith(prefix)).ToList())
						{
							reportColumnAssociation.ColumnName = reportColumnAssociation.ColumnName.Replace(prefix, $"[PieceRate|{pieceRate.Id}|");
						}
					}
					foreach (var additionType in context.AdditionTypes.Where(e => e.ImportedId != null))
					{
						var prefix = $"[AdditionType|{additionType.ImportedId.Value}|";
						foreach (var reportColumnAssociation in reportColumnAssociations.Where(e => e.ColumnName.StartsWith(prefix)).ToList())
						{
							reportColumnAssociation.ColumnName = reportColumnAssociation.ColumnName.Replace(prefix, $"[AdditionType|{additionType.Id}|");
						}
					}
					foreach (var deductionType in context.DeductionTypes.Where(e => e.ImportedId != null))
					{
						var prefix = $"[DeductionType|{deductionType.ImportedId.Value}|";
						foreach (var reportColumnAssociation in reportColumnAssociations.Where(e => e.ColumnName.StartsWith(prefix)).ToList())
						{
							reportColumnAssociation.ColumnName = reportColumnAssociation.ColumnName.Replace(prefix, $"[DeductionType|{deductionType.Id}|");
						}
					}
					foreach (var pensionScheme in context.PensionSchemes.Where(e => e.ImportedId != null))
					{
						var prefix = $"[PensionScheme|{pensionScheme.ImportedId.Value}|";
						foreach (var reportColumnAssociation in reportColumnAssociations.Where(e => e.ColumnName.StartsWith(prefix)).ToList())
						{
							reportColumnAssociation.ColumnName = reportColumnAssociation.ColumnName.Replace(prefix, $"[PensionScheme|{pensionScheme.Id}|");
						}
					}
					foreach (var aeQualifyingScheme in context.AeQualifyingSchemes.Where(e => e.ImportedId != null))
					{
						var prefix = $"[AeQualifyingScheme|{aeQualifyingScheme.ImportedId.Value}|";
						foreach (var reportColumnAssociation in reportColumnAssociations.Where(e => e.ColumnName.StartsWith(prefix)).ToList())
						{
							reportColumnAssociation.ColumnName = reportColumnAssociation.ColumnName.Replace(prefix, $"[AeQualifyingScheme|{aeQualifyingScheme.Id}|");
						}
					}
					foreach (var savingsScheme in context.SavingsSchemes.Where(e => e.ImportedId != null))
					{
						var prefix = $"[SavingsScheme|{savingsScheme.ImportedId.Value}|";
						foreach (var reportColumnAssociation in reportColumnAssociations.Where(e => e.ColumnName.StartsWith(prefix)).ToList())
						{
							reportColumnAssociation.ColumnName = reportColumnAssociation.ColumnName.Replace(prefix, $"[SavingsScheme|{savingsScheme.Id}|");
						}
					}
					// Nothing is saved if an exception occurs before this point, but the new file
					// has already been created by CreateDataFile.
					context.SaveChanges();
				})(createdEntities);

			// The PAYE office number and reference number are joined with a slash for display.
			return new Tuple<string, string, string>(newFilePath, importEmployer.Name, importEmployer.EmployerPayeOfficeNumber + "/" + importEmployer.EmployerPayeReferenceNumber);
		}

		/// <summary>
		/// Returns false when cancellation is pending, so the caller stops and returns null.
		/// Otherwise it pauses for the current delay and sends the step text as a plain string,
		/// which only updates AdditionalInformation.
		/// </summary>
		private bool NextStep(string info)
		{
			if (this.IsCancelled())
			{
				return false;
			}
			if (this._sleepBetweenSteps > 0)
			{
				Thread.Sleep(this._sleepBetweenSteps);
			}
			// The counter is pre-incremented, so the first step of file 0 reports step 1 of the
			// total, not step 0.
			this._worker.ReportProgress(GetPercentage(this._totalNumberOfSteps, ++this._currentStep), info);
			return true;
		}

		/// <summary>
		/// Returns false, not an error, when no worker has been created yet.
		/// </summary>
		private bool IsCancelled()
		{
			return this._worker != null && this._worker.CancellationPending;
		}
	}
}
