/*
 * Reads employers and their employees from a payroll SQLite database and writes each chosen
 * employer, with its current employees, to a new data file. GetEmployers fills ImportableEmployers
 * with id and name pairs sorted by name. ImportEmployers opens the database, starts a
 * BackgroundWorker and finds the latest year that has year-to-date tables. For each chosen
 * employer the worker reads the employer row, reads the employee rows through one joined query,
 * and saves a file. Column values reach object properties through GetDataReaderFieldValue, which
 * matches columns by name ignoring case and sets properties by reflection. Progress and outcome
 * come back through the notifying Message, AdditionalInformation and Progress properties and the
 * FileImported, Cancelled and Failed events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

using Belvovan.Utilities;

using TaxYearWorkings_UK = Belvovan.UK.Workings.Constants;

namespace Belvovan.UK.BrightPay.Data
{
	/// <summary>
	/// The worker, the detected year, the success counter and the step counters are instance
	/// fields, read both by the worker thread and by the progress handler.
	/// </summary>
	public class HmrcBasicToolsImporter1516 : IHmrcBasicToolsImporter, INotifyPropertyChanged, INotifyPropertyChanging
	{
		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;
		public event PropertyChangingEventHandler PropertyChanging;

		#endregion

		#region IHmrcBasicToolsImporter Members

		/// <summary>
		/// Raised from DoWork on the worker thread once per saved file, carrying the file path, the
		/// employer name and the joined office/reference pair.
		/// </summary>
		public event EventHandler<BrightPayImportEventArgs> FileImported;
		public event EventHandler Cancelled;
		/// <summary>
		/// Receives the worker's completion arguments when DoWork threw, for example the 'Data not
		/// found.' case or a failed query.
		/// </summary>
		public event RunWorkerCompletedEventHandler Failed;

		/// <summary>
		/// Each setter raises PropertyChanging before the store and PropertyChanged after it, even
		/// when the value is unchanged; the ProgressChanged handler is what sets them during an
		/// import.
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

		/// <summary>
		/// Holds the last whole percentage reported by the worker, from 0 to 100.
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
		/// Filled by GetEmployers; ImportEmployers works from its own list argument rather than
		/// reading this one.
		/// </summary>
		public List<HmrcBasicToolsEmployer> ImportableEmployers { get; set; }

		private string _message;
		private string _additionalInformation;
		private double _progress;

		#endregion

		#region Fields (Private)

		private BackgroundWorker _worker;
		/// <summary>
		/// Set by DoWork and then read when the employee query is built; both counters are touched
		/// by the worker thread and by the caller's thread.
		/// </summary>
		private volatile int _year;
		/// <summary>
		/// Counts saved files for the progress text and is not reset between runs on the same
		/// instance.
		/// </summary>
		private volatile int _numberOfSuccessfulImports;

		private readonly string _importFilePath;
		/// <summary>
		/// Target folder for the written files; an ImportEmployers argument can replace it for that
		/// run and for later ones.
		/// </summary>
		private string _importToPath;
		/// <summary>
		/// DoWork can switch this off when only an older year's tables exist, and it stays off for
		/// the instance afterwards.
		/// </summary>
		private bool _importYearToDateTotals;

		#endregion

		/// <summary>
		/// Only stores the settings; no file is opened until GetEmployers or ImportEmployers is
		/// called.
		/// </summary>
		public HmrcBasicToolsImporter1516(string importFilePath, string importToPath, bool importYearToDateTotals)
		{
			_importFilePath = importFilePath;
			_importToPath = importToPath;
			_importYearToDateTotals = importYearToDateTotals;
			this.ImportableEmployers = new List<HmrcBasicToolsEmployer>();
		}

		#region Public Functions

		/// <summary>
		/// Runs synchronously on the caller's thread. Reads the id and name of every employer row,
		/// then refills ImportableEmployers with those rows ordered by name; an empty table leaves
		/// the list empty.
		/// </summary>
		public void GetEmployers()
		{
			SQLiteConnection con = new SQLiteConnection(string.Format("Data Source={0}",
				Entities.FormatAsSQLiteDataSource(_importFilePath, true, 1024)));

			// A failure to open is replaced by a general exception with a user-facing message, so
			// the original error text is not passed on.
			try
			{
				con.Open();
			}
			catch (Exception)
			{
				con.Close();
				throw new Exception("The file could not be opened. Please make sure it is not already in use" +
					" and that it is a valid HMRC Basic PAYE Tools database file.");
			}

			List<HmrcBasicToolsEmployer> hmrcEmployers = new List<HmrcBasicToolsEmployer>();

			SQLiteCommand cmd = con.CreateCommand();
			cmd.CommandText =
				@"SELECT bptrti_employer.id, bptrti_employer.name FROM bptrti_employer";

			using (SQLiteDataReader dataReader = cmd.ExecuteReader())
			{
				while (dataReader.Read())
				{
					hmrcEmployers.Add(new HmrcBasicToolsEmployer(
						dataReader.GetInt32(0),
						dataReader.GetString(1)));
				}
			}

			cmd.Dispose();
			con.Close();
			con.Dispose();

			// The existing list object is cleared and refilled rather than replaced, so any holder
			// of a reference to it sees the new contents.
			this.ImportableEmployers.Clear();
			foreach (var hmrcEmployer in hmrcEmployers.OrderBy(e => e.Name))
			{
				this.ImportableEmployers.Add(hmrcEmployer);
			}
		}

		/// <summary>
		/// Validates the list, opens the database on the calling thread, then hands the open
		/// connection to a BackgroundWorker and returns at once; results arrive through events and
		/// property changes. An empty list still runs the year search and the final report.
		/// </summary>
		public void ImportEmployers(List<HmrcBasicToolsEmployer> importableHmrcEmployers, string importToPath = null)
		{
			if (importableHmrcEmployers == null)
			{
				throw new ArgumentNullException("'importableHmrcEmployers' cannot be null.");
			}

			// A null argument keeps the folder given to the constructor.
			if (importToPath != null)
			{
				_importToPath = importToPath;
			}

			#region Try To Open The File

			SQLiteConnection connection = new SQLiteConnection(string.Format("Data Source={0}",
				Entities.FormatAsSQLiteDataSource(_importFilePath, true, 1024)));

			try
			{
				connection.Open();
			}
			catch (Exception)
			{
				connection.Close();
				throw new Exception("The file could not be opened. Please make sure it is not already in use" +
					" and that it is a valid HMRC Basic PAYE Tools database file.");
			}

			#endregion

			// Progress reporting is enabled for NextStep, and cancellation is enabled for Cancel,
			// which calls CancelAsync.
			_worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

			_worker.DoWork +=
				(s, a) =>
				{
					int numberOfSteps = 0;

					#region Get Most Recent Imported Year

					// Searches downward from the payroll calendar's start year for the first year
					// that has a year-to-date pay table, because the employee query joins tables
					// named with that year. With a start year of 2016 and only the 2015 table
					// present, 2016 fails and the loop stops at 2015. If no table exists down to
					// 2012, the loop ends and the throw below reaches Failed.
					_year = TaxYearWorkings_UK.StartOfPayrollCalendar.Year;

					SQLiteCommand command = connection.CreateCommand();
					bool exists = false;
					while (!exists && _year >= 2012)
					{
						command.CommandText = string.Format("SELECT 1 FROM sqlite_master WHERE type='table' AND name='bptrti_payeytd{0}'", _year);
						using (SQLiteDataReader dataReader = command.ExecuteReader())
						{
							exists = dataReader.Read();
						}
						if (!exists)
						{
							_year--;
						}
					}

					if (!exists)
					{
						throw new Exception("Data not found.");
					}

					#endregion

					// Year-to-date figures are taken only when the found tables belong to the
					// calendar's start year. In the 2015 example above, employers get the basic
					// profile and no cumulative figures are read.
					if (_importYearToDateTotals &&
						_year < TaxYearWorkings_UK.StartOfPayrollCalendar.Year)
					{
						_importYearToDateTotals = false;
					}

					// There is one step per employer phase (read employer, read employees, save)
					// plus one. With 2 employers this gives 3 × 2 + 1 = 7, and NextStep turns each
					// step into a percentage of that total.
					numberOfSteps = NumberOfStepsPerEmployer * importableHmrcEmployers.Count + 1;
					_totalNumberOfSteps = numberOfSteps;

					foreach (HmrcBasicToolsEmployer employer in importableHmrcEmployers)
					{
						// Announces the employer and resets the shared step to where this
						// employer's three steps begin. After one saved employer out of two, Step
						// becomes 3 and the percentage is floor(100 × 1 / 2) = 50.
						_worker.ReportProgress(
							(int)Math.Floor(100.0 * _numberOfSuccessfulImports / importableHmrcEmployers.Count),
							new ProgressReport()
							{
								Message = "Importing '" + employer.Name.ToString() + "'.",
								Step = _numberOfSuccessfulImports * NumberOfStepsPerEmployer,
							});

						// Returns null only when a step check saw a pending cancellation, so the
						// cancellation test right after it then ends the loop.
						Tuple<string, string, string> result = ImportEmployer(connection, employer.Id);

						// Cancellation is checked after the call, so if cancel arrives just after
						// a file was saved, that file is neither reported through FileImported nor
						// counted.
						if (_worker.CancellationPending)
						{
							a.Cancel = true;
							break;
						}

						if (result != null)
						{
							if (FileImported != null)
							{
								FileImported(this, new BrightPayImportEventArgs(result.Item1, result.Item2, result.Item3));
							}
							_numberOfSuccessfulImports++;
						}
					}

					// The final report sets progress to 100 and also runs after a cancelling
					// break. With one import the text reads 'employer was' and the extra line
					// starts 'It has'. With zero imports AdditionalInformation is null, which the
					// handler ignores, so the earlier value stays.
					_worker.ReportProgress(100, new ProgressReport()
						{
							Message = string.Format("{0} employer{1} successfully imported from HMRC Basic PAYE Tools.",
								Int32Utilities.ToWordString(_numberOfSuccessfulImports, true), 
								(_numberOfSuccessfulImports == 1 ? " was" : "s were")),
							AdditionalInformation = _numberOfSuccessfulImports == 0 ? null : (_numberOfSuccessfulImports == 1 ? "It has" : "They have") + " been added to the list of employers in BrightPay.",
						});

					#region Tidy Up

					// Closes the connection that the calling thread opened.
					connection.Close();
					connection.Dispose();

					#endregion
				};

			// Runs on the synchronization context that was current when RunWorkerAsync was called.
			// A ProgressReport updates only its non-null parts and can move the shared step
			// counter. A plain string, as NextStep passes, becomes AdditionalInformation; a null
			// state changes only Progress.
			_worker.ProgressChanged +=
				(s, a) =>
				{
					this.Progress = a.ProgressPercentage;
					ProgressReport progressReport = a.UserState as ProgressReport;

					if (progressReport != null)
					{
						if (progressReport.Message != null)
						{
							this.Message = progressReport.Message;
						}
						if (progressReport.AdditionalInformation != null)
						{
							this.AdditionalInformation = progressReport.AdditionalInformation;
						}
						if (progressReport.Step.HasValue)
						{
							_currentStep = progressReport.Step.Value;
						}
					}
					else
					{
						string message = a.UserState as string;
						if (message != null)
						{
							this.AdditionalInformation = message;
						}
					}
				};

			// Only failure and cancellation raise events here; a normal finish is signalled by the
			// final progress report.
			_worker.RunWorkerCompleted +=
				(s, a) =>
				{
					if (a.Error != null)
					{
						if (this.Failed != null)
						{
							this.Failed(this, a);
						}
					}
					else if (a.Cancelled)
					{
						if (this.Cancelled != null)
						{
							this.Cancelled(this, EventArgs.Empty);
						}
					}
				};

			_worker.RunWorkerAsync();
		}

		/// <summary>
		/// Needs ImportEmployers to have created the worker first. Returns false when no import is
		/// running. Otherwise it only requests cancellation, which the worker notices at its next
		/// step check or after the current employer.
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

		#endregion

		#region Private Functions

		/// <summary>
		/// Runs the three phases for one employer and calls NextStep before each, so a cancellation
		/// stops the work before the next phase. On success it returns the saved path, the employer
		/// name, and the office and reference numbers joined by '/'. The profile is Complete only
		/// when year-to-date totals are being imported.
		/// </summary>
		private Tuple<string,string,string> ImportEmployer(SQLiteConnection connection, int id)
		{
			Employer employer = new Employer() { Profile = _importYearToDateTotals ? EmployerProfile.Complete : EmployerProfile.Basic };

			List<Employee> employees = new List<Employee>();

			#region Get Employer

			if (!NextStep())
			{
				return null;
			}

			ImportEmployer(connection, employer, id);

			#endregion

			#region Get Employees

			if (!NextStep())
			{
				return null;
			}

			ImportEmployees(connection, employees, id);

			// The import hook runs on each employee after all rows are mapped and before the file
			// is created.
			foreach (Employee employee in employees)
			{
				employee.OnImportFromExternalSource();
			}

			#endregion

			#region Save the File

			if (!NextStep())
			{
				return null;
			}

			// The file name is the employer name with invalid file-name characters removed, plus
			// the bpuk18 extension, placed in the target folder and passed through
			// FileUtilities.GetSequentialPath with 1.
			string fileName = FileUtilities.GetSequentialPath(
				Path.Combine(_importToPath, FileUtilities.RemoveInvalidFilenameCharacters(employer.Name, "") + "." + "bpuk18"), 1);
			// The data file receives the employer and a single collection that holds all of its
			// employees.
			Entities.CreateDataFile(fileName, employer, new IEnumerable[] { employees });

			#endregion

			Tuple<string, string, string> result = new Tuple<string, string, string>(
				fileName,
				employer.Name,
				employer.EmployerPayeOfficeNumber + "/" + employer.EmployerPayeReferenceNumber);

			return result;
		}

		/// <summary>
		/// Returns false without reporting when cancellation is pending. Otherwise it advances the
		/// shared step and reports it; step 3 of 7 gives floor(300 / 7) = 42 percent. The optional
		/// info string reaches AdditionalInformation through ProgressChanged.
		/// </summary>
		private bool NextStep(string info = null)
		{
			if (IsCancelled())
			{
				return false;
			}

			_worker.ReportProgress(GetPercentage(_totalNumberOfSteps, ++_currentStep), info);
			return true;
		}

		/// <summary>
		/// A missing worker counts as not cancelled.
		/// </summary>
		private bool IsCancelled()
		{
			return _worker != null && _worker.CancellationPending;
		}

		/// <summary>
		/// Reads the employer row with the given id and copies its columns onto the employer by
		/// reflection. The SQL splits payeref into two derived columns that fill the PAYE office
		/// and reference properties. Columns not mapped below, such as employernics, never reach
		/// the employer.
		/// </summary>
		private void ImportEmployer(SQLiteConnection connection, Employer employer, int id)
		{
			#region Get Employer

			SQLiteCommand cmd = connection.CreateCommand();
			cmd.CommandText =
			@"
				SELECT 
					bptrti_employer.id,
					bptrti_employer.employernics,
					bptrti_employer.accountsofficeref,
					bptrti_employer.name,
					bptrti_employer.cotaxref,
					bptrti_employer.address1,
					bptrti_employer.address2,
					bptrti_employer.address3,
					bptrti_employer.address4,
					bptrti_employer.postcode,
					bptrti_employer.sautr,
					bptrti_employer.payeref,

					substr(payeref, 0, 4) as EmpPayeOffice,
					substr(payeref, 5) as EmpPayeRef

				FROM bptrti_employer
				WHERE bptrti_employer.id = " + id + ";";

			using (SQLiteDataReader dataReader = cmd.ExecuteReader())
			{
				dataReader.Read();

				// Column names are matched ignoring case, so 'PostCode' and 'accountsOfficeref'
				// find the lower-case columns. The form without a property name uses the column
				// name as the property name.
				GetDataReaderFieldValue(dataReader, "id", employer, "Id");
				GetDataReaderFieldValue(dataReader, "name", employer, "Name");
				GetDataReaderFieldValue(dataReader, "address1", employer, "AddressLine1");
				GetDataReaderFieldValue(dataReader, "address2", employer, "AddressLine2");
				GetDataReaderFieldValue(dataReader, "address3", employer, "AddressLine3");
				GetDataReaderFieldValue(dataReader, "address4", employer, "AddressLine4");
				GetDataReaderFieldValue(dataReader, "PostCode", employer);
				GetDataReaderFieldValue(dataReader, "accountsOfficeref", employer, "AccountsOfficeReference");
				GetDataReaderFieldValue(dataReader, "cotaxref", employer, "CotaxReference");
				GetDataReaderFieldValue(dataReader, "sautr", employer, "Utr");
				GetDataReaderFieldValue(dataReader, "EmpPayeRef", employer, "EmployerPayeReferenceNumber");
				GetDataReaderFieldValue(dataReader, "EmpPayeOffice", employer, "EmployerPayeOfficeNumber");

				dataReader.Close();
			}

			#endregion
		}

		/// <summary>
		/// Builds one query that joins the employee table, the payrolled-employee table and the
		/// three year-to-date tables for the detected year, then maps each row to an Employee.
		/// Employees whose leave date falls before the payroll calendar start are left out.
		/// </summary>
		private void ImportEmployees(SQLiteConnection connection, ICollection<Employee> employees, int ids)
		{
			#region Declare Variables

			List<long> employeeIds = new List<long>();

			#endregion

			#region Get Employees

			SQLiteCommand cmd = connection.CreateCommand();
			// The CASE expressions turn source codes into numeric ids for enum casts. A code with
			// no WHEN branch gives NULL, which leaves that property unset; paymethod 'M1' gives
			// PeriodType 5, while an unlisted code leaves PeriodTypeId at its default. Constant
			// columns supply fixed defaults: Monday to Friday worked, weekend not worked, zero
			// rates. Where {1} is the calendar start, dates are compared with it as text. Earlier
			// director start dates become NULL, and P45 previous pay and tax become 0 for earlier
			// start dates.
			cmd.CommandText =
			@"
				SELECT 
					bptrti_employee_payrolled.id,
					bptrti_employee_payrolled.employee_id,
					bptrti_employee_payrolled.title,
					bptrti_employee_payrolled.forename,
					bptrti_employee_payrolled.forename2,
					bptrti_employee_payrolled.surname,
					bptrti_employee_payrolled.address1,
					bptrti_employee_payrolled.address2,
					bptrti_employee_payrolled.address3,
					bptrti_employee_payrolled.address4,
					bptrti_employee_payrolled.postcode,
					bptrti_employee_payrolled.dob,
					bptrti_employee_payrolled.gender,
					bptrti_employee_payrolled.paymethod,
					bptrti_employee_payrolled.niletter,
					bptrti_employee_payrolled.hoursworked,
					bptrti_employee_payrolled.nicmethod,
					bptrti_employee_payrolled.taxcode,
					bptrti_employee_payrolled.startdate,
					bptrti_employee_payrolled.dateofleaving,
					bptrti_employee_payrolled.startdec,
					bptrti_employee_payrolled.nino,
					bptrti_employee_payrolled.payrollid,
					bptrti_employee_payrolled.scon,
					bptrti_employee_payrolled.wk1mth1,
					bptrti_employee_payrolled.foreigncountry,
					bptrti_employee_payrolled.passportnumber,
					bptrti_employee_payrolled.irregularemploymentindicator,
					bptrti_employee_payrolled.studentloan,
					bptrti_employee_payrolled.actualdirector,
					bptrti_employee_payrolled.dateappointed,
					bptrti_employee_payrolled.startingbasis,
					bptrti_employee_payrolled.epm6,
					bptrti_employee_payrolled.eeacommcit,
					bptrti_employee_payrolled.intentiontostayinuk,

					bptrti_payeytd" + _year + @".id,
					bptrti_payeytd" + _year + @".employee_id,
					bptrti_payeytd" + _year + @".totalpayinthisemployment, 
					bptrti_payeytd" + _year + @".totaltaxinthisemployment, 

					bptrti_nicytd" + _year + @".id,
					bptrti_nicytd" + _year + @".employee_id,
					bptrti_nicytd" + _year + @".niletter,
					bptrti_nicytd" + _year + @".payfornicsytd, 
					bptrti_nicytd" + _year + @".lelytd,
					bptrti_nicytd" + _year + @".toptytd,
					bptrti_nicytd" + _year + @".touelytd,
					bptrti_nicytd" + _year + @".totalcontributionsytd,
					bptrti_nicytd" + _year + @".employeescontributionsytd,

					bptrti_slytd" + _year + @".id,
					bptrti_slytd" + _year + @".employee_id,
					bptrti_slytd" + _year + @".studentloandeductionytd,
					bptrti_slytd" + _year + @".sspytd,
					bptrti_slytd" + _year + @".smpytd,
					bptrti_slytd" + _year + @".sppytd,
					bptrti_slytd" + _year + @".shppytd,
					bptrti_slytd" + _year + @".sapytd,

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

					CASE intentiontostayinuk
						WHEN 'A' THEN 2
						WHEN 'B' THEN 3
						WHEN 'C' THEN 4
					END AS [SecondedId],

						CASE startingbasis
					WHEN 'seconded' THEN 1
					END AS [isSeconded],

					CASE epm6
						WHEN 'NULL' THEN 0
					END,

					CASE eeacommcit
						WHEN 'NULL' THEN 0
					END,

					CASE gender    
						WHEN 'M' THEN  1
						WHEN 'F' THEN  2                                                                                                 
					END AS [GenderNew],  

					CASE paymethod
						WHEN 'W1' THEN 1
						WHEN 'W2' THEN 2
						WHEN 'W4' THEN 3
						WHEN 'M1' THEN 5
						WHEN 'M3' THEN 7
						WHEN 'MA' THEN 20
						WHEN 'M6' THEN 7 
					END AS [PeriodType],

					CASE bptrti_employee_payrolled.niletter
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

					CASE bptrti_nicytd" + _year + @".niletter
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
						WHEN dateappointed < '{1}' THEN NULL
						ELSE dateappointed
					END AS [directorStart],

					CASE startdec
						WHEN 'A' THEN 1
						WHEN 'B' THEN 2
						WHEN 'C' THEN 3
					END AS [StarterDec],

					CASE
						WHEN startdate < '{1}' THEN 0
						ELSE p45previouspay
					END AS [p45previouspay],

					CASE
						WHEN startdate <'{1}' THEN 0
						ELSE p45previoustax
					END AS [p45previoustax]
                   
				FROM bptrti_employee
					INNER JOIN bptrti_employee_payrolled ON bptrti_employee.id = bptrti_employee_payrolled.employee_id
					LEFT JOIN bptrti_payeytd" + _year + @" ON bptrti_employee_payrolled.employee_id = bptrti_payeytd" + _year + @".employee_id 
					LEFT JOIN bptrti_nicytd" + _year + @" ON bptrti_nicytd" + _year + @".employee_id = bptrti_payeytd" + _year + @".employee_id 
					LEFT JOIN bptrti_slytd" + _year + @" ON bptrti_slytd" + _year + @".employee_id = bptrti_nicytd" + _year + @".employee_id 

				WHERE   
					bptrti_employee.employer_id = " + ids + @"
					AND (
						bptrti_employee_payrolled.dateofleaving IS NULL 
						OR bptrti_employee_payrolled.dateofleaving >= '{1}'
					)";

			// The SQL text goes through string.Format, which fills {1} with the calendar start as
			// yyyy-MM-dd, so any literal brace added to the SQL must be doubled. The year-specific
			// table names were already concatenated in.
			cmd.CommandText = string.Format(cmd.CommandText, 
				_year, 
				TaxYearWorkings_UK.StartOfPayrollCalendar.ToString("yyyy-MM-dd"));

			using (SQLiteDataReader dataReader = cmd.ExecuteReader())
			{
				while (dataReader.Read())
				{
					// The LEFT JOINs can return several rows for one employee. Only the first row
					// for each Id value is mapped, and later rows are skipped.
					long id = (long)dataReader["Id"];
					if (!employeeIds.Contains(id))
					{
						employeeIds.Add(id);

						Employee employee = new Employee();
						// Every imported employee gets the national minimum wage profile, since
						// the query has no column for it.
						employee.MinimumWageProfile = MinimumWageProfile.NationalMinimumWage;

						#region Set Properties

						GetDataReaderFieldValue(dataReader, "employee_id", employee, "Id");
						GetDataReaderFieldValue(dataReader, "title", employee, "Title");
						// Names, NI number and passport number are stored only in the Encrypted
						// properties. Each string goes through SecurityUtilities.Xor with a
						// per-field key and number, then to UTF-8 bytes and Base64. NULL columns
						// never reach these lambdas, so those properties stay unset.
						GetDataReaderFieldValue(dataReader, "forename", employee, "EncryptedName", (value) =>
							{
								return value != null 
									? System.Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value.ToString(), "FORENAME_KEY_PLACEHOLDER", 252)))
									: (object)null;
							});
						GetDataReaderFieldValue(dataReader, "forename2", employee, "EncryptedMiddleName", (value) =>
							{
								return value != null
									? System.Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value.ToString(), "MIDDLE_NAME_KEY_PLACEHOLDER", 1215)))
									: (object)null;
							});
						GetDataReaderFieldValue(dataReader, "surname", employee, "EncryptedSurname", (value) =>
							{
								return value != null
									? System.Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value.ToString(), "SURNAME_KEY_PLACEHOLDER", 34)))
									: (object)null;
							});
						GetDataReaderFieldValue(dataReader, "address1", employee, "AddressLine1");
						GetDataReaderFieldValue(dataReader, "address2", employee, "AddressLine2");
						GetDataReaderFieldValue(dataReader, "address3", employee, "AddressLine3");
						GetDataReaderFieldValue(dataReader, "address4", employee, "AddressLine4");
						GetDataReaderFieldValue(dataReader, "postcode", employee, "PostCode");
						// The ids 1 and 2 come from the CASE on 'M' and 'F' and are cast straight
						// to Gender, so the cast relies on Gender having those numeric values.
						GetDataReaderFieldValue(dataReader, "GenderNew", employee, "Gender", (v) => { return (Gender)(long)v; });
						GetDataReaderFieldValue(dataReader, "dob", employee, "DateOfBirth");
						GetDataReaderFieldValue(dataReader, "PeriodType", employee, "PeriodTypeId");
						GetDataReaderFieldValue(dataReader, "taxcode", employee, "TaxCode");
						GetDataReaderFieldValue(dataReader, "nino", employee, "EncryptedNationalInsuranceNumber", (value) =>
							{
								return value != null ? 
									System.Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value.ToString(), "NINO_KEY_PLACEHOLDER", 991))) :
									(object)null;
							});
						GetDataReaderFieldValue(dataReader, "CountryiD", employee, "Country", (v) => { return (Country)(long)v; });
						GetDataReaderFieldValue(dataReader, "Paymentid", employee, "PaymentMethod", (v) => { return (PaymentMethod)(long)v; });
						GetDataReaderFieldValue(dataReader, "PaymentCalculationMethodId", employee, "PaymentCalculationMethod", (v) => { return (PaymentCalculationMethod)(long)v; });
						GetDataReaderFieldValue(dataReader, "payrollid", employee, "FpsPayrollId");
						GetDataReaderFieldValue(dataReader, "wk1mth1", employee, "IsPeriodOneBasis");
						GetDataReaderFieldValue(dataReader, "foreigncountry", employee, "ForeignCountry");
						GetDataReaderFieldValue(dataReader, "IsMondayWorked", employee);
						GetDataReaderFieldValue(dataReader, "IsTuesdayWorked", employee);
						GetDataReaderFieldValue(dataReader, "IsWednesdayWorked", employee);
						GetDataReaderFieldValue(dataReader, "IsThursdayWorked", employee);
						GetDataReaderFieldValue(dataReader, "IsFridayWorked", employee);
						GetDataReaderFieldValue(dataReader, "IsSaturdayWorked", employee);
						GetDataReaderFieldValue(dataReader, "IsSundayWorked", employee);
						GetDataReaderFieldValue(dataReader, "AnnualLeaveEntitlementCalculationMethodId", employee, "AnnualLeaveEntitlementCalculationMethod",
							(v) => { return (AnnualLeaveEntitlementCalculationMethod)(long)v; });
						// The NI table id from the CASE, for example 'J' giving 8, is turned into
						// a table value by NationalInsuranceTableFromId.
						GetDataReaderFieldValue(dataReader, "NITableID", employee, "NationalInsuranceTable", (v) => HmrcBasicToolsImporter.NationalInsuranceTableFromId((long)v));
						GetDataReaderFieldValue(dataReader, "dateofleaving", employee, "LeaveDate");
						GetDataReaderFieldValue(dataReader, "HoursWorkedId", employee, "HoursWorkedStatus", (v) =>
							{
								return (HoursWorkedStatus)(long)v;
							});
						GetDataReaderFieldValue(dataReader, "passportnumber", employee, "EncryptedPassportNumber", (value) =>
							{
								return value != null
									? System.Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value.ToString(), "PASSPORT_KEY_PLACEHOLDER", 19)))
									: (object)null;
							});
						GetDataReaderFieldValue(dataReader, "irregularemploymentindicator", employee, "IsIrregularPaymentPattern");
						GetDataReaderFieldValue(dataReader, "studentloan", employee, "IsStudentLoanDeductable");
						GetDataReaderFieldValue(dataReader, "actualdirector", employee, "IsDirectorDuringYear");
						GetDataReaderFieldValue(dataReader, "IsAlternateDirector", employee, "IsUsingAlternateDirectorNICalculation");
						GetDataReaderFieldValue(dataReader, "Rate", employee, "PeriodRate");
						GetDataReaderFieldValue(dataReader, "Annual", employee, "AnnualRate");
						GetDataReaderFieldValue(dataReader, "directorStart", employee, "DirectorStartDate");
						GetDataReaderFieldValue(dataReader, "LeaveYearStartDay", employee);
						GetDataReaderFieldValue(dataReader, "startdate", employee, "StartDate");
						GetDataReaderFieldValue(dataReader, "StarterDec", employee, "StarterDeclaration", (v) =>
							{
								return (StarterDeclaration)(long)v;
							});
						GetDataReaderFieldValue(dataReader, "isSeconded", employee, "IsSecondationApplicable");
						GetDataReaderFieldValue(dataReader, "SecondedId", employee, "SecondedStatus", (v) =>
							{
								return (SecondedStatus)(long)v;
							});
						GetDataReaderFieldValue(dataReader, "epm6", employee, "IsEpm6Scheme");
						GetDataReaderFieldValue(dataReader, "eeacommcit", employee, "IsEeaCitizen");

						#region If Basic + Year-To-Date => Import Complete (i.e. YTD) Profile

						// Cumulative figures are copied only for year-to-date imports, and both
						// gross and taxable starting pay come from the same total pay column. The
						// summary is added to the list first and filled afterwards. Its table
						// starts as A and stays A when the year-to-date NI letter is missing or
						// unmapped.
						if (_importYearToDateTotals)
						{
							GetDataReaderFieldValue(dataReader, "p45previouspay", employee, "PreviousEmploymentCumulativePay");
							GetDataReaderFieldValue(dataReader, "p45previoustax", employee, "PreviousEmploymentCumulativeTax");

							GetDataReaderFieldValue(dataReader, "totalpayinthisemployment", employee, "StartingCumulativeGrossPay");
							GetDataReaderFieldValue(dataReader, "totalpayinthisemployment", employee, "StartingCumulativeTaxablePay");
							GetDataReaderFieldValue(dataReader, "totaltaxinthisemployment", employee, "StartingCumulativeTax");

							StartingNationalInsuranceTableSummary summary = new StartingNationalInsuranceTableSummary()
							{
								NationalInsuranceTable = NationalInsuranceTable.A
							};
							employee.StartingNationalInsuranceTableSummaries.Add(summary);
							GetDataReaderFieldValue(dataReader, "NicYTDTableID", summary, "NationalInsuranceTable", (v) => HmrcBasicToolsImporter.NationalInsuranceTableFromId((long)v));
							GetDataReaderFieldValue(dataReader, "payfornicsytd", summary, "NicablePay");
							GetDataReaderFieldValue(dataReader, "lelytd", summary, "EarningsToLel");
							GetDataReaderFieldValue(dataReader, "toptytd", summary, "EarningsFromLelToPt");
							GetDataReaderFieldValue(dataReader, "touelytd", summary, "EarningsFromPtToUel");
							GetDataReaderFieldValue(dataReader, "totalcontributionsytd", summary, "TotalNIContribution");
							GetDataReaderFieldValue(dataReader, "employeescontributionsytd", summary, "EmployeeNIContribution");

							GetDataReaderFieldValue(dataReader, "studentloandeductionytd", employee, "StartingCumulativeStudentLoanDeduction");
							GetDataReaderFieldValue(dataReader, "sspytd", employee, "StartingCumulativeStatutorySickPay");
							GetDataReaderFieldValue(dataReader, "smpytd", employee, "StartingCumulativeStatutoryMaternityPay");
							GetDataReaderFieldValue(dataReader, "sppytd", employee, "StartingCumulativeStatutoryPaternityPay");
							GetDataReaderFieldValue(dataReader, "shppytd", employee, "StartingCumulativeStatutorySharedParentalPay");
							GetDataReaderFieldValue(dataReader, "sapytd", employee, "StartingCumulativeStatutoryAdoptionPay");
						}

						#endregion

						employees.Add(employee);

						#endregion
					}
				}

				dataReader.Close();
			}

			#endregion
		}

		/// <summary>
		/// Rounds down to a whole percentage.
		/// </summary>
		private static int GetPercentage(int numberOfSteps, int step)
		{
			return (int)Math.Floor(step * 100.0 / numberOfSteps);
		}

		/// <summary>
		/// Shortcut for when the column and the property share a name.
		/// </summary>
		private static bool GetDataReaderFieldValue(SQLiteDataReader dataReader, string fieldName, object target,
			Func<object, object> conversionFunction = null)
		{
			return GetDataReaderFieldValue(dataReader, fieldName, target, fieldName, conversionFunction);
		}

		/// <summary>
		/// Returns false and sets nothing when the column is absent (after a console warning) or
		/// its value is NULL. Otherwise it applies the optional conversion and sets the named
		/// public property if the target has one. A missing property is skipped but still returns
		/// true. Properties of type long or long? accept Int32 or Int64 values; other types go
		/// through Convert.
		/// </summary>
		private static bool GetDataReaderFieldValue(SQLiteDataReader dataReader, string fieldName, object target, string propertyName,
			Func<object, object> conversionFunction = null)
		{
			bool fieldExists = false;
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

			object value = dataReader[fieldName];
			if (value == null || value is DBNull)
			{
				return false;
			}
			
			if (conversionFunction != null)
			{
				value = conversionFunction(value);
			}

			PropertyInfo property = target.GetType().GetProperty(propertyName);
			if (property != null)
			{
				if (property.PropertyType == typeof(long) || property.PropertyType == typeof(long?))
				{
					if (value is Int32)
					{
						property.SetValue(target, System.Convert.ToInt64((Int32)value));
					}
					else
					{
						property.SetValue(target, (long)value);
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
		/// Unwraps Nullable targets, changes the value with Convert.ChangeType and marks any
		/// DateTime as UTC with SpecifyKind. SpecifyKind relabels the kind without shifting the
		/// clock time, so a value read as 09:00 stays 09:00.
		/// </summary>
		private static object Convert(object source, Type destinationType)
		{
			if (destinationType.IsGenericType && destinationType.GetGenericTypeDefinition() == typeof(Nullable<>))
			{
				if (source == null)
					return null;
				destinationType = Nullable.GetUnderlyingType(destinationType);
			}

			object value = System.Convert.ChangeType(source, destinationType);

			if (value is DateTime)
			{
				if (((DateTime)value).Kind != DateTimeKind.Utc)
				{
					value = DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc);
				}
			}

			return value;
		}

	    private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private void OnPropertyChanging(string propertyName)
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Must equal the number of NextStep calls in ImportEmployer, because both the total step
		/// count and the per-employer step reset multiply by it.
		/// </summary>
		private const int NumberOfStepsPerEmployer = 3;

		/// <summary>
		/// NextStep increments this on the worker thread, and the ProgressChanged handler resets it
		/// from a ProgressReport's Step.
		/// </summary>
		private volatile int _currentStep;
		private volatile int _totalNumberOfSteps;

		#endregion

		#region Progress Report Class

		/// <summary>
		/// A custom class used to report progress during the asynchronous import process.
		/// </summary>
		class ProgressReport
		{
			/// <summary>
			/// Gets or sets the message that will be displayed to the user during the import's progress.
			/// </summary>
			public string Message { get; set; }

			/// <summary>
			/// Gets or sets the additional information that will be displayed to the user during the import's progress.
			/// </summary>
			public string AdditionalInformation { get; set; }

			/// <summary>
			/// Gets or sets the step that is currently being executed.
			/// </summary>
			public int? Step { get; set; }
		}

		#endregion
	}
}
