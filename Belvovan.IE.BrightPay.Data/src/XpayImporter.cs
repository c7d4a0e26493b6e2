/*
 * Imports payroll database files into this application's own data files on a background worker,
 * and reports progress through bindable properties and events. Import takes a list of database
 * file paths. For each path, ImportFile attaches the file to a local SQL Server Express user
 * instance, reads the employer, departments, deduction types and employees into entity objects,
 * and writes them to a new file named after the employer through Entities.CreateDataFile. Between
 * reading stages, NextStep checks for cancellation, pauses, and reports a step count that the
 * ProgressChanged handler turns into Progress, Message and AdditionalInformation. Column values
 * are copied into properties by name through GetDataReaderFieldValue, which uses reflection plus
 * Convert.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Belvovan.Utilities;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
	#region class XpayImporter

	/// <summary>
	/// A single instance drives one Import run at a time: the step counters, the success count and
	/// _worker are all instance state that the run shares.
	/// </summary>
	public class XpayImporter : INotifyPropertyChanging, INotifyPropertyChanged
	{
		#region public member variables

		string _message;
		string _additionalInformation;
		double _progress;
		/// <summary>
		/// Each file reserves this many steps of the progress scale. The report sent at the start
		/// of file n resets the step counter to n times this value.
		/// </summary>
		const int NumberOfStepsPerEmployer = 44;
		/// <summary>
		/// Set by Import to 44 steps per file plus one. For two files it is 89, and GetPercentage
		/// divides by it.
		/// </summary>
		volatile int _totalNumberOfSteps;
		/// <summary>
		/// Incremented by NextStep on the worker thread and overwritten by the ProgressChanged
		/// handler whenever a ProgressReport carries a Step. This is why the field is volatile.
		/// </summary>
		volatile int _currentStep;
		/// <summary>
		/// Counts files whose ImportFile returned a non-null result. It feeds the final summary
		/// message.
		/// </summary>
		volatile int _numberOfSuccessfulImports;
		/// <summary>
		/// Folder in which ImportFile creates each output data file.
		/// </summary>
		readonly string _importToPath;
		/// <summary>
		/// Pause in milliseconds that NextStep takes before each progress report. Import overwrites
		/// this value according to how many files are being imported.
		/// </summary>
		volatile int _sleepBetweenSteps = 38;
		string _password;
		/// <summary>
		/// Created anew by each Import call. Cancel and NextStep read it, so Import must run before
		/// either of them.
		/// </summary>
		BackgroundWorker _worker;
		int _year = 2018;

		#endregion

		#region public events

		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raised on the worker thread once per file that was written successfully, carrying the
		/// output path, employer name and registration number.
		/// </summary>
		public event EventHandler<ItemEventArgs<ImportedEmployer>> EmployerImported;
		/// <summary>
		/// Raised from DoWork when the loop ends with cancellation pending. RunWorkerCompleted also
		/// raises it when the worker reports itself cancelled.
		/// </summary>
		public event EventHandler Cancelled;
		/// <summary>
		/// Raised with a message text, either from ImportFile when a file cannot be opened or from
		/// RunWorkerCompleted when DoWork throws.
		/// </summary>
		public event EventHandler<ItemEventArgs<string>> Failed;

		#endregion

		#region constructors

		/// <summary>
		/// Only stores the output folder. No work starts until Import is called.
		/// </summary>
		public XpayImporter(string importToPath)
		{
			_importToPath = importToPath;
		}

		#endregion

		#region public member methods

		/// <summary>
		/// Returns true only when a run is in progress and a cancel request was sent. The request
		/// is honoured at the next check in the file loop or in NextStep, not immediately. Call
		/// this only after Import has created the worker.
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
		/// Starts the import asynchronously and returns at once. Results arrive through
		/// EmployerImported, Cancelled, Failed and the property change events.
		/// </summary>
		public void Import(string[] filePaths)
		{
			// The extra step keeps the denominator above zero for an empty array. The scale is
			// only approximate, because ImportFile calls NextStep four times per file.
			_totalNumberOfSteps = (NumberOfStepsPerEmployer * filePaths.Length) + 1;

			// More files means shorter pauses: above 25 files there is no pause, 11 to 25 files
			// give 25 ms, and 10 or fewer give 50 ms.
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

			_worker = new BackgroundWorker
			{
				WorkerReportsProgress = true,
				WorkerSupportsCancellation = true,
			};

			_worker.DoWork += (s, a) =>
			{
				// Files are processed one after another. A file that fails to open or returns null
				// is skipped without stopping the rest.
				for (int n = 0; n < filePaths.Length; n++)
				{
					if (_worker.CancellationPending)
					{
						break;
					}

					string databaseFilePath = filePaths[n];

					// Percentage is based on the file index alone. For file index 1 of 2 it is
					// floor(100 * 1 / 2) = 50, and Step = 44 moves the step counter to that file's
					// block.
					_worker.ReportProgress((int)Math.Floor(100.0 * n / filePaths.Length),
						new ProgressReport
						{
							Message = "Importing '" + Path.GetFileName(databaseFilePath) + "'.",
							AdditionalInformation = "Reading file...",
							Step = (n * NumberOfStepsPerEmployer)
						});

					// Runs synchronously on the worker thread. It returns null on open failure or
					// when a NextStep check sees cancellation.
					ImportedEmployer importedEmployer = ImportFile(databaseFilePath);

					if (importedEmployer != null)
					{
						if (EmployerImported != null)
						{
							EmployerImported(this, new ItemEventArgs<ImportedEmployer>(importedEmployer));
						}

						_numberOfSuccessfulImports++;
					}
				}

				// Checked again after the loop, so that a cancel arriving during the last file
				// skips the summary report.
				if (_worker.CancellationPending)
				{
					if (Cancelled != null)
					{
						Cancelled(this, EventArgs.Empty);
					}

					return;
				}

				// When exactly one file was imported successfully, the message names that file;
				// otherwise it reports "X of Y". AdditionalInformation is null when nothing
				// succeeded, and because the handler ignores null fields, the last step text then
				// stays visible.
				_worker.ReportProgress(100, new ProgressReport
				{
					Message = (filePaths.Length == 1 && _numberOfSuccessfulImports == 1)
						? string.Format("The employer file '{0}' was imported successfully.", Path.GetFileName(filePaths[0]))
						: string.Format("{0} of {1} employer files were imported successfully.",
							Int32Utilities.ToWordString(_numberOfSuccessfulImports, true), Int32Utilities.ToWordString(filePaths.Length)),
					AdditionalInformation = (_numberOfSuccessfulImports == 0) ? null :
						((_numberOfSuccessfulImports == 1) ? "It has " : "They have ") + "been added to the list of recent employers. " +
						"If you have imported from the Previous Tax year all Employees have been set to Emergency basis and you will need to update your RPN before running payroll."
				});


			};

			// Runs where the BackgroundWorker marshals progress events, so the properties it sets,
			// and their change events, are not raised on the worker thread.
			_worker.ProgressChanged += (s, a) =>
			{
				Progress = a.ProgressPercentage;

				// Two payload kinds arrive here: a ProgressReport from DoWork, and a plain string
				// from NextStep.
				if (a.UserState is ProgressReport)
				{
					ProgressReport progressReport = (ProgressReport)a.UserState;

					// Null fields in a ProgressReport mean "leave unchanged", so a report can
					// update just some of the values.
					if (progressReport.Message != null)
					{
						Message = progressReport.Message;
					}

					if (progressReport.AdditionalInformation != null)
					{
						AdditionalInformation = progressReport.AdditionalInformation;
					}

					// Only file-start reports carry a Step. It realigns the counter that NextStep
					// increments to the start of the current file's block.
					if (progressReport.Step != null)
					{
						_currentStep = (int)progressReport.Step;
					}
				}
				else if (a.UserState is string)
				{
					// Step reports from NextStep replace only the detail line; Message keeps the
					// file name.
					AdditionalInformation = a.UserState as string;
				}
			};

			// Exceptions thrown anywhere in DoWork, including SQL errors after the connection
			// opened, surface here as a.Error rather than on the worker thread.
			_worker.RunWorkerCompleted += (s, a) =>
			{
				if (a.Error != null)
				{
					// Error details go to the console only while a debugger is attached. Otherwise
					// only the message reaches Failed.
					if (Debugger.IsAttached)
					{
						Console.WriteLine(a.Error.Message);
						Console.WriteLine(a.Error.StackTrace);
					}

					if (Failed != null)
					{
						Failed(this, new ItemEventArgs<string>(a.Error.Message));
					}
				}
				else if (a.Cancelled)
				{
					if (Cancelled != null)
					{
						Cancelled(this, EventArgs.Empty);
					}
				}
			};

			_worker.RunWorkerAsync();
		}

		#endregion

		#region private member methods

		/// <summary>
		/// Reads one database file and writes one output data file. Returns the description of the
		/// written file, or null if the file could not be opened or cancellation was seen between
		/// stages.
		/// </summary>
		ImportedEmployer ImportFile(string importFilePath)
		{
			// Windows authentication against the local SQLExpress instance, attaching the given
			// file in a user instance, so the file itself is the database being read.
			SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder
			{
				DataSource = ".\\SQLExpress",
				IntegratedSecurity = true,
				AttachDBFilename = importFilePath,
				UserInstance = true
			};

			SqlConnection connection = new SqlConnection(connectionStringBuilder.ConnectionString);

			// Any exception from Open is treated as an unreadable file. Failed is raised and null
			// is returned, so the caller counts no success and moves on.
			try
			{
				connection.Open();
			}
			catch(Exception)
			{

				if (connection != null)
				{
					connection.Dispose();
				}

				if (Failed != null)
				{
					Failed(this, new ItemEventArgs<string>("The file could not be opened. Please make sure Xpay software is installed on this computer and that it is a valid Xpay database file."));
				}

				connection.Close();

				return null;
			}

			// The employer starts with the start-of-year profile. ImportEmployer then fills its
			// name, address, contact and registration fields.
			Employer employer = new Employer
			{
				Profile = EmployerProfile.StartOfYear,
			};

			List<Department> departments = new List<Department>();
			List<PensionScheme> pensionSchemes = new List<PensionScheme>();
			List<BankAccount> bankAccounts = new List<BankAccount>();
			List<Employee> employees = new List<Employee>();
			List<Deduction> deductionTypes = new List<Deduction>();

			// The order matters: departments must be loaded before ImportEmployees, which links
			// employees by matching department names against that list. Each NextStep can end the
			// file early with null.
			if (!NextStep("Importing employer...")) { return null; }
			ImportEmployer(connection, employer, bankAccounts);
			if (!NextStep("Importing Departments...")) { return null; }
			ImportDepartments(connection, departments);
			if (!NextStep("Importing Deductions...")) { return null; }
			ImportDeductionTypes(connection, deductionTypes);
			if (!NextStep("Importing Employees...")) { return null; }
			ImportEmployees(connection, employees, departments);
			
		
			
				// Runs after every employee is loaded, because each call receives the complete
				// list.
				foreach (Employee employee in employees)
				{
					employee.OnImportFromExternalSource(employees);                    
				}

			connection.Close();
			connection.Dispose();

			// Output file name: the employer name with invalid filename characters removed, plus
			// the bpie21 extension, placed in the import folder and passed through
			// GetSequentialPath starting at number 1.
			string filePath = FileUtilities.GetSequentialPath(Path.Combine(_importToPath,
				FileUtilities.RemoveInvalidFilenameCharacters(employer.Name, "") + "." + "bpie21"),
				startNumber: 1);

			  // Collections are passed by position. This importer fills only the first, second, third
			  // and tenth slots, with departments, deduction types, the employer's bank account and employees.
			  Entities.CreateDataFile(filePath, employer, new IEnumerable[] { departments, deductionTypes, bankAccounts, null, null, null, null, null, null,
				employees, null });

			// The registration number here may be the fixed fallback set in ImportEmployer when
			// the source value was empty.
			return new ImportedEmployer(filePath, employer.Name, employer.EmployerRegistrationNumber);
		}

		/// <summary>
		/// Loads every row of the Deductions table as a Deduction. Only the description and the six
		/// "deducted before" flags are copied.
		/// </summary>
		private void ImportDeductionTypes(SqlConnection connection, List<Deduction> deductionTypes)
		{
			SqlCommand departmentCommand = connection.CreateCommand();

			departmentCommand.CommandText = string.Format(@"SELECT 
                                        DeductionItemName,
                                        PAYEcalculation,
                                        USCcalculation,
                                        EmployeePRSIcalculation,
                                        EmployerPRSIcalcaulation,
                                        PensionablePay,
                                        PRDcalculation

                                        FROM [Deductions]");

			using (SqlDataReader reader = departmentCommand.ExecuteReader())
			{
				while (reader != null && reader.Read())
				{
					Deduction deduction = new Deduction();

					deduction.Description = (reader["DeductionItemName"].ToString());



					// Each flag is set only when the column's text is exactly "1". Any other text
					// leaves it at its default, including DBNull, which ToString turns into an
					// empty string.
					var ispaye = (reader["PAYEcalculation"].ToString());
					if (ispaye == "1")
					{
						deduction.IsDeductedBeforePaye = true;
					}

					var isusc = (reader["USCcalculation"].ToString());
					if (isusc == "1")
					{
						deduction.IsDeductedBeforeUsc = true;
					}

					var iseepr = (reader["EmployeePRSIcalculation"].ToString());
					if (iseepr == "1")
					{
						deduction.IsDeductedBeforeEmployeePrsi = true;
					}

					var iserpr = (reader["EmployerPRSIcalcaulation"].ToString());
					if (iserpr == "1")
					{
						deduction.IsDeductedBeforeEmployerPrsi = true;
					}

					var pen = (reader["PensionablePay"].ToString());
					if (pen == "1")
					{
						deduction.IsDeductedBeforePension = true;
					}

					var asc = (reader["PRDcalculation"].ToString());
					if (asc == "1")
					{
						deduction.IsDeductedBeforeAsc = true;
					}

					deductionTypes.Add(deduction);
				}
			}
		}


		/// <summary>
		/// Loads every row of the Department table. Only the description is kept, as the
		/// department's Name.
		/// </summary>
		private void ImportDepartments(SqlConnection connection, List<Department> departments)
		{
			SqlCommand departmentCommand = connection.CreateCommand();

			departmentCommand.CommandText = string.Format(@"SELECT DepartmentDesc
                                                         



                                                    FROM [Department] ");

			using (SqlDataReader reader = departmentCommand.ExecuteReader())
			{
				while (reader != null && reader.Read())
				{
					Department department = new Department();

					// A DBNull description leaves Name unset, and such a department can never
					// match an employee in ImportEmployees.
					GetDataReaderFieldValue(reader, "DepartmentDesc", department, "Name");


					departments.Add(department);
				}
			}
		}

		/// <summary>
		/// Two passes. First, every non-deleted EmployeeDetails row becomes an Employee; only a
		/// subset of the selected columns is read. Second, once that reader is closed, the same
		/// command fetches each employee's department link and pay rates.
		/// </summary>
		private void ImportEmployees(SqlConnection connection, List<Employee> employees, List<Department> departments)
		{
			SqlCommand employeeIEWorkingsCommand = connection.CreateCommand();

			employeeIEWorkingsCommand.CommandText = string.Format(@"SELECT 
       [Id],
       [FirstName]
      ,[OtherNames]
      ,[EmployeeNo]
      ,[AddressLine1]
      ,[AddressLine2]
      ,[AddressLine3]
      ,[AddessLine4]
      ,[JobTitle]
      ,[Email]
      ,[PPSNumber]
      ,[DateOfBirth]
      ,[DateStarted]
      ,[DateLeft]
      ,[Gender]
      ,[Nationality]
      ,[ContactNo]
      ,[Division]
      ,[CostCentre]
      ,[Department]
      ,[Contract]
      ,[Director]    
      ,[PayPeriod]
      ,[PayBy]

      ,[Salary]
      ,[Annual]
      ,[StandardHours]
      ,[HolidayBasis]
      ,[HolidayEntitlementPerYear]
      ,[HolidayEntitlementTaken]
      ,[HolidayEntitlementLeft]
      ,[HolidayAdjustments]
      ,[ManualHolidayRate]
      ,[ManualRate]
      ,[ManualRateAmount]

      ,[BankName]
      ,[BranchAddress]
      ,[BIC]
      ,[IBAN]
      ,[SortCode]
      ,[AccountNo]
 
      ,[PAYE_Weekly1]

      ,[PAYE_Monthly1]

      ,[PAYE_Yearly1]

      ,[USC_Rate1]
      ,[USC_Rate2]
      ,[USC_Rate3]
      ,[USC_Rate4]
      ,[USC_Rate5]
      ,[USC_Weekly1]
      ,[USC_Weekly2]
      ,[USC_Weekly3]
      ,[USC_Weekly4]
      ,[USC_Monthly1]
      ,[USC_Monthly2]
      ,[USC_Monthly3]
      ,[USC_Monthly4]
      ,[USC_Yearly1]
      ,[USC_Yearly2]
      ,[USC_Yearly3]
      ,[USC_Yearly4]
      ,[Yearly]
      ,[Monthly]
      ,[Weekly]
      ,[TotalPayforPAYE]
      ,[TotalPayforUSC]
      ,[TotalPayforPRD]
      ,[Week_MonthNo]
      ,[TotalPAYEDeducted]
      ,[TotalUSCDeducted]
      ,[TotalPRDDeducted]
      ,[TotalLPTDeducted]
      ,[NoOfWeeks_Worked]
      ,[NoOfWeeks_Emergency]
      ,[Pay_Yearly]
      ,[Pay_Monthly]
      ,[Pay_Illness]
      ,[Pay_Employee]
      ,[Pay_Employer]
      ,[Tax_Reckonable]
      ,[Tax_Credits]
      ,[Tax_Paid]
      ,[PRSI_EmpReckonable]
      ,[PRSI_EmpPRSI]
      ,[PRSI_Reconable]
      ,[EmployeePRSI]
      ,[Employee_Pension]
      ,[Employer_Pension]
      ,[Due]
      ,[Pay]
      ,[Remaining]
      ,[ThisempReconable]
      ,[PrevempReconable]
      ,[TotalReconable]
      ,[USCPaid1]
      ,[USCPaid2]
      ,[USCPaid3]
      ,[USCPaid4]
      ,[ThisempPaid]
      ,[PrevempPaid]
      ,[TotalPaid]
      ,[JobTiltle]
      ,[StartingSalary]
      ,[EmploymentArragements]
      ,[NextReviewDate]
      ,[SecurePDFPassword]
      ,[Medical]
      ,[Notes]
      ,[Photo]
      ,[ExemptFromPAYE]
      ,[ExemptFromPRD]
      ,[ExemptFromUSC]
      ,[AppyMarginalRelief]
      ,[PRSIclass]
      ,[USCStatus]
      ,[TotalLPTDue]
      ,[LPTDueDate]
      ,[RecordStatus]
      ,[isactive]
      ,[WORKS_NUM]
      ,[DT_OF_CERT]
      ,[DT_CERT_BEGINS]
      ,[DT_CERT_ENDS]
      ,[TOTAL_PAY_TODATE]
      ,[TOTAL_TAX_TODATE]
      ,[TOTAL_USC_TAX_TODATE]
      ,[TOTAL_USC_PAY_TODATE]
      ,[WeeklyRatePerHour]
      ,[NoOfDaysPerWeek]
      ,[Payperiodtype]
      ,[PAYEDetails_Rate1_Recal]
      ,[PAYEDetails_Rate2_Recal]
      ,[PAYE_Weekly1_Recal]
      ,[PAYE_Weekly2_Recal]
      ,[PAYE_Monthly1_Recal]
      ,[PAYE_Monthly2_Recal]
      ,[PAYE_Yearly1_Recal]
      ,[PAYE_Yearly2_Recal]
      ,[USC_Rate1_Recal]
      ,[USC_Rate2_Recal]
      ,[USC_Rate3_Recal]
      ,[USC_Rate4_Recal]
      ,[USC_Rate5_Recal]
      ,[USC_Weekly1_Recal]
      ,[USC_Weekly2_Recal]
      ,[USC_Weekly3_Recal]
      ,[USC_Weekly4_Recal]
      ,[USC_Monthly1_Recal]
      ,[USC_Monthly2_Recal]
      ,[USC_Monthly3_Recal]
      ,[USC_Monthly4_Recal]
      ,[USC_Yearly1_Recal]
      ,[USC_Yearly2_Recal]
      ,[USC_Yearly3_Recal]
      ,[USC_Yearly4_Recal]
      ,[PreviousEmployerRegNo]
      ,[PreviousEmploymentLeaveDate]
      ,[P45PaidValue]
      ,[P45ContactName]
      ,[P45ContactTelephoneNum]
      ,[P45_ROSIssued]
      ,[P45EmployeeDecreased]
      ,[p45_3_ROSIssued]
      ,[P46_ROSIssued]
      ,[HolidayStandardhours]
      ,[Role]
      ,[Wages]
      ,[IsExcludedCSO]
      ,[BankReference]
      ,[Exempt53Weeks]
      ,[MedicalInsuranceEligible]
      ,[PRDStatus]
      ,[PRDType]
      ,[BankReference2]
      ,[AccountName]
      ,[EmploymentID]
      ,[PRSIExemptReasonID]
      ,[TotalPRSIEEDeducted]
      ,[TotalPRSIERDeducted]
      ,[TotalPRSIWeeks]
  FROM [EmployeeDetails]
  WHERE IsDeleted = 0");

			// The first reader must be disposed before the second pass reuses the command and
			// connection for new queries.
			using (SqlDataReader employeeIEWorkingsReader = employeeIEWorkingsCommand.ExecuteReader())
			{
				while(employeeIEWorkingsReader.Read() && employeeIEWorkingsReader != null)
				{
					// Defaults that hold unless a column overrides them: Monday to Friday worked,
					// periodic pay, leave year starting on day 1, and 20 leave days per year.
					Employee employee = new Employee()
					{
						IsMondayWorked = true,
						IsTuesdayWorked = true,
						IsWednesdayWorked = true,
						IsThursdayWorked = true,
						IsFridayWorked = true,
						IsSaturdayWorked = false,
						IsSundayWorked = false,
						PaymentCalculationMethod = PaymentCalculationMethod.Periodly,
						LeaveYearStartDay = 1,
						AnnualLeaveEntitlementCalculationMethod = AnnualLeaveEntitlementCalculationMethod.NumberOfDaysPerYear,
						NumberOfAnnualLeaveDaysInYear = 20
					};

					// Id is read first because the second pass passes it as the @employeeId
					// parameter. An int column is widened to long by GetDataReaderFieldValue.
					GetDataReaderFieldValue(employeeIEWorkingsReader, "Id", employee, "Id");
					employee.EmploymentStatus = EmploymentStatus.Other;
					GetDataReaderFieldValue(employeeIEWorkingsReader, "EmploymentID", employee, "EmploymentId");
					GetDataReaderFieldValue(employeeIEWorkingsReader, "FirstName", employee, "Name");
					GetDataReaderFieldValue(employeeIEWorkingsReader, "OtherNames", employee, "Surname");
					GetDataReaderFieldValue(employeeIEWorkingsReader, "EmployeeNo", employee, "Works");
					GetDataReaderFieldValue(employeeIEWorkingsReader, "AddressLine1", employee, "AddressLine1");
					GetDataReaderFieldValue(employeeIEWorkingsReader, "AddressLine2", employee, "AddressLine2");
					GetDataReaderFieldValue(employeeIEWorkingsReader, "AddressLine3", employee, "AddressLine3");
					GetDataReaderFieldValue(employeeIEWorkingsReader, "AddessLine4", employee, "AddressLine4");
					GetDataReaderFieldValue(employeeIEWorkingsReader, "JobTitle", employee, "JobTitle");
					var email = employeeIEWorkingsReader["Email"].ToString();
					if (!String.IsNullOrEmpty(email))
					{
						employee.EmailAddresses.Add(new EmailAddress() { Value = email, IsPrimary = true });
					}
					GetDataReaderFieldValue(employeeIEWorkingsReader, "PPSNumber", employee, "PpsNumber");
					GetDataReaderFieldValue(employeeIEWorkingsReader, "DateOfBirth", employee, "DateOfBirth");
					GetDataReaderFieldValue(employeeIEWorkingsReader, "DateStarted", employee, "StartDate");
					// An employee who left before Constants.StartOfPayrollCalendar is skipped
					// entirely by continue: never added to the list and never linked to
					// departments or rates. Leavers on or after that point keep their leave date.
					var leftdate = employeeIEWorkingsReader["DateLeft"].ToString();
					if (!string.IsNullOrEmpty(leftdate) && System.Convert.ToDateTime(leftdate) < Constants.StartOfPayrollCalendar)
						continue;
					if (!String.IsNullOrEmpty(leftdate))
					{
						
						employee.LeaveDate = (System.Convert.ToDateTime(leftdate));
					}

					// Only the exact text "Male" maps to Male. Any other value, empty included,
					// becomes Female.
					var gender = employeeIEWorkingsReader["Gender"].ToString();
					if (gender == "Male")
					{
						employee.Gender = Gender.Male;
					}
					else
					{
						employee.Gender = Gender.Female;
					}
					GetDataReaderFieldValue(employeeIEWorkingsReader, "Nationality", employee, "Nationality");
					var telnumber = employeeIEWorkingsReader["ContactNo"].ToString();
					if (!String.IsNullOrEmpty(telnumber))
					{
						employee.PhoneNumbers.Add(new PhoneNumber() { Value = telnumber, IsPrimary = true });
					}

					GetDataReaderFieldValue(employeeIEWorkingsReader, "TotalLPTDue", employee, "AnnualLpt");
					GetDataReaderFieldValue(employeeIEWorkingsReader, "Director", employee, "IsDirectorDuringYear");
					// "W", "M" and "F" map to weekly, monthly and fortnightly. Any other code,
					// empty included, falls back to weekly.
					var periodtype = employeeIEWorkingsReader["PayPeriod"].ToString();
					if (periodtype == "W")
					{
						employee.PeriodTypeId = PeriodTypeId.Week;
					}
					else if (periodtype == "M")
					{
						employee.PeriodTypeId = PeriodTypeId.Month;
					}
					else if (periodtype == "F")
					{
						employee.PeriodTypeId = PeriodTypeId.Fortnight;
					}
					else
					{
						employee.PeriodTypeId = PeriodTypeId.Week;
					}
					// Only "Cash" and "Cheque" are recognised. Every other value, empty included,
					// becomes credit transfer.
					var paytype = employeeIEWorkingsReader["PayBy"].ToString();

					if (paytype == "Cash") { employee.PaymentMethod = PaymentMethod.Cash; }
					else if (paytype == "Cheque") { employee.PaymentMethod = PaymentMethod.Cheque; }
					else { employee.PaymentMethod = PaymentMethod.CreditTransfer; }

					// Only the exact accrual text selects the eight-percent-of-hours method.
					// Everything else uses days per year.
					var holidaybasis = employeeIEWorkingsReader["HolidayBasis"].ToString();

					if (holidaybasis == "% Accrual of Hours Worked")
					{
						employee.AnnualLeaveEntitlementCalculationMethod = AnnualLeaveEntitlementCalculationMethod.EightPercentOfHoursWorked;
					}
					else if (holidaybasis == "Number of Days per Year")
					{
						employee.AnnualLeaveEntitlementCalculationMethod = AnnualLeaveEntitlementCalculationMethod.NumberOfDaysPerYear;
					}
					else
					{
						employee.AnnualLeaveEntitlementCalculationMethod = AnnualLeaveEntitlementCalculationMethod.NumberOfDaysPerYear;
					}

					// The yearly entitlement is copied only under the days-per-year method. A
					// DBNull value keeps the default of 20.
					if (employee.AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfDaysPerYear)
					{
						GetDataReaderFieldValue(employeeIEWorkingsReader, "HolidayEntitlementPerYear", employee, "NumberOfAnnualLeaveDaysInYear");
					}

					GetDataReaderFieldValue(employeeIEWorkingsReader, "BankName", employee, "PaymentBankBranch");
					GetDataReaderFieldValue(employeeIEWorkingsReader, "AccountNo", employee, "PaymentBankAccountNumber");
					GetDataReaderFieldValue(employeeIEWorkingsReader, "SortCode", employee, "PaymentBankSortCode");
					GetDataReaderFieldValue(employeeIEWorkingsReader, "IBAN", employee, "PaymentIban");
					GetDataReaderFieldValue(employeeIEWorkingsReader, "BIC", employee, "PaymentBic");
					
					// Every imported employee is put on the emergency basis with PRSI subclass A0
					// and ordinary status, whatever the source held. The final summary message
					// tells the user to update the RPN because of this.
					employee.CalculationBasis = CalculationBasis.Emergency;
					employee.PrsiSubClassName = "A0";
					employee.PrsiStatus = PrsiStatus.Ordinary;

					employees.Add(employee);
				}
			}

			foreach(Employee e in employees)
			{

				// Joins on DepartmentCode, then matches the returned description by name against
				// the departments already imported. When two departments share a name,
				// FirstOrDefault picks the first.
				employeeIEWorkingsCommand.CommandText = "SELECT DepartmentDesc FROM Department INNER JOIN EmployeeDetails ON Department.DepartmentCode = EmployeeDetails.Department WHERE EmployeeDetails.ID = @employeeId";
				employeeIEWorkingsCommand.Parameters.Clear();
				employeeIEWorkingsCommand.Parameters.AddWithValue("@employeeId", e.Id);

				using (SqlDataReader department = employeeIEWorkingsCommand.ExecuteReader())
				{
					while (department.Read())
					{


						// A description with no matching imported department is silently ignored,
						// leaving the employee without that association.
						var departmetass = departments.FirstOrDefault(d => d.Name == department["DepartmentDesc"].ToString());
						if (departmetass != null)
						{
							e.DepartmentAssociations.Add(new EmployeeDepartmentAssociation() { Department = departmetass, IsPrimary = true, Weighting = 1 });
						}
					}
				}

				// Rate rows flagged IsDeleted = 1 are excluded. Each remaining row becomes an
				// hourly rate with its name as the description.
				employeeIEWorkingsCommand.CommandText = "SELECT RateName, Amount FROM EmployeeSpecific_PayRates WHERE @employeeId = EmployeeID AND IsDeleted != 1";
				employeeIEWorkingsCommand.Parameters.Clear();
				employeeIEWorkingsCommand.Parameters.AddWithValue("@employeeId", e.Id);

				using (var RateReader = employeeIEWorkingsCommand.ExecuteReader())
				{
					while (RateReader.Read())
					{
						var rate = System.Convert.ToDecimal(RateReader["Amount"]);
						var name = RateReader["RateName"].ToString();
						e.HourlyRates.Add(new HourlyRate() { Rate = rate, Description = name });
					}
				}
			}

		}

		/// <summary>
		/// Fills the employer from the first EmployerSetup row only, and adds one primary bank
		/// account built from the same row to bankAccounts.
		/// </summary>
		private void ImportEmployer(SqlConnection connection, Employer employer, List<BankAccount> bankAccounts)
		{
			SqlCommand employerSetupCommand = connection.CreateCommand();

			employerSetupCommand.CommandText = string.Format(@"SELECT
                                                    [CompanyID]
                                                    ,[EmployerName]
                                                    ,[RegistrationNumber]
                                                    ,[Address1]
                                                    ,[Address2]
                                                    ,[Address3]
                                                    ,[Address4]
                                                    ,[Address5]
                                                
                                                    ,[EIRCode]
                                                    ,[ContactName]
                                                    ,[PositionJobTitle]
                                                    ,[Telephone]
                                                                                    
                                                    ,[Email]
                                                 
                                                    ,[AccountName]
                                                    ,[EmployerBIC]
                                                    ,[EmployerIBAN]
                                                    ,[SortCode]
                                                    ,[AccountNumber]
                                                    ,[BankName]
                                                    ,[BankAddress]
                                                    ,[SEPAOIN]
                                                 
                                                    FROM [EmployerSetup]");

			using (SqlDataReader reader = employerSetupCommand.ExecuteReader())
			{
				BankAccount bankAccount = new BankAccount
				{
					IsPrimary = true,
				};

				reader.Read();

				// When the registration number is empty, a fixed fallback value is stored instead.
				// The output file therefore always carries a registration number.
				var regid = reader["RegistrationNumber"].ToString();
				if (string.IsNullOrEmpty(regid))
				{
					employer.EmployerRegistrationNumber = "1234567T";
				}
				else
				{
					GetDataReaderFieldValue(reader, "RegistrationNumber", employer, "EmployerRegistrationNumber");
				}

				// Name feeds the output file name in ImportFile, so it should be set before that
				// path is built.
				GetDataReaderFieldValue(reader, "EmployerName", employer, "Name");
				GetDataReaderFieldValue(reader, "Address1", employer, "AddressLine1");
				GetDataReaderFieldValue(reader, "Address2", employer, "AddressLine2");
				GetDataReaderFieldValue(reader, "Address3", employer, "AddressLine3");
				GetDataReaderFieldValue(reader, "Address4", employer, "AddressLine4");
				GetDataReaderFieldValue(reader, "EIRCode", employer, "Eircode");
				GetDataReaderFieldValue(reader, "Email", employer, "ClientContactEmail");
				GetDataReaderFieldValue(reader, "Telephone", employer, "RevenueContactPhoneNumber");
				GetDataReaderFieldValue(reader, "ContactName", employer, "RevenueContactName");
				GetDataReaderFieldValue(reader, "SEPAOIN", bankAccount, "Bei");
				GetDataReaderFieldValue(reader, "SEPAReference", bankAccount, "Reference");
				GetDataReaderFieldValue(reader, "BankAddress", bankAccount, "Branch");
				GetDataReaderFieldValue(reader, "BankName", bankAccount, "Bank");
				GetDataReaderFieldValue(reader, "AccountName", bankAccount, "AccountName");
				GetDataReaderFieldValue(reader, "AccountNumber", bankAccount, "AccountNumber");
				GetDataReaderFieldValue(reader, "SortCode", bankAccount, "SortCode");
				GetDataReaderFieldValue(reader, "BankUserId", bankAccount, "UserId");
				GetDataReaderFieldValue(reader, "EmployerIBAN", bankAccount, "Iban");
				GetDataReaderFieldValue(reader, "EmployerBIC", bankAccount, "Bic");
				
				// The list ends up holding exactly one account, which CreateDataFile receives in
				// its third collection slot.
				bankAccounts.Add(bankAccount);

				reader.Close();
			}
		}

		/// <summary>
		/// Divides the annual cut-off by the periods in a year and rounds to the penny. For
		/// example, 44000 over a monthly basis gives 3666.666…, which rounds to 3666.67.
		/// </summary>
		public static void CalculatePeriodUscCutOffPoint1(Employee employee)
		{
			employee.PeriodUscCutOffPoint1 = (employee.AnnualUscCutOffPoint1 / GetBasisNumberInYear(employee.PeriodTypeId)).RoundToNearestPenny();
		}

		public static void CalculatePeriodUscCutOffPoint2(Employee employee)
		{
			// The null-conditional rounding lets a null annual cut-off produce a null period value
			// instead of failing.
			employee.PeriodUscCutOffPoint2 = (employee.AnnualUscCutOffPoint2 / GetBasisNumberInYear(employee.PeriodTypeId))?.RoundToNearestPenny();
		}

		public static void CalculatePeriodUscCutOffPoint3(Employee employee)
		{
			employee.PeriodUscCutOffPoint3 = (employee.AnnualUscCutOffPoint3 / GetBasisNumberInYear(employee.PeriodTypeId))?.RoundToNearestPenny();
		}

		void CalculatePeriodPAYECutOffPoint(Employee employee)
		{
			// Same division as the USC cut-offs. For example, 44000 on a weekly basis gives
			// 846.1538…, which rounds to 846.15.
			employee.PeriodPayeCutOffPoint = (employee.AnnualPayeCutOffPoint / GetBasisNumberInYear(employee.PeriodTypeId)).RoundToNearestPenny();
		}

		void CalculatePeriodPAYECredit(Employee employee)
		{
			employee.PeriodPayeCredit = (employee.AnnualPayeCredit / GetBasisNumberInYear(employee.PeriodTypeId)).RoundToNearestPenny();
		}

		/// <summary>
		/// Returns 12 only for the monthly id. Every other value, null included, gives 52.
		/// </summary>
		static decimal GetBasisNumberInYear(long? periodTypeId)
		{
			if (periodTypeId == PeriodTypeId.Month)
			{
				return 12;
			}

			return 52;
		}

		/// <summary>
		/// Maps a numeric code in text form to a PRSI class name. Checks run in sequence, so the
		/// last match wins, and an unmatched code keeps "A0". Codes "24" and "58" both give "J0".
		/// </summary>
		static string GetPrsiClass(string prsiClassCode)
		{
			string prsiClass = "A0";
			if (prsiClassCode == "2")
			{
				prsiClass = "A0";
			}
			if (prsiClassCode == "3")
			{
				prsiClass = "A1";
			}
			if (prsiClassCode == "4")
			{
				prsiClass = "A6";
			}
			if (prsiClassCode == "5")
			{
				prsiClass = "A7";
			}
			if (prsiClassCode == "6")
			{
				prsiClass = "A8";
			}
			if (prsiClassCode == "7")
			{
				prsiClass = "A9";
			}
			if (prsiClassCode == "8")
			{
				prsiClass = "AL";
			}
			if (prsiClassCode == "9")
			{
				prsiClass = "AX";
			}
			if (prsiClassCode == "24")
			{
				prsiClass = "J0";
			}
			if (prsiClassCode == "25")
			{
				prsiClass = "J1";
			}
			if (prsiClassCode == "29")
			{
				prsiClass = "S0";
			}
			if (prsiClassCode == "39")
			{
				prsiClass = "A4";
			}
			if (prsiClassCode == "40")
			{
				prsiClass = "M";
			}
			if (prsiClassCode == "44")
			{
				prsiClass = "S1";
			}
			if (prsiClassCode == "58")
			{
				prsiClass = "J0";
			}
			return prsiClass;
		}


		/// <summary>
		/// Returns false, without reporting anything, once cancellation is pending. ImportFile then
		/// abandons the current file with null.
		/// </summary>
		bool NextStep(string info)
		{
			if (IsCancelled())
			{
				return false;
			}

			// The pause length comes from Import and depends on the number of files.
			if (_sleepBetweenSteps > 0)
			{
				Thread.Sleep(_sleepBetweenSteps); // simulate time-consuming operation...
			}

			// The counter is incremented before computing the percentage. With 89 total steps and
			// the counter at 44, this reports 45, and floor(4500 / 89) = 50.
			_worker.ReportProgress(GetPercentage(_totalNumberOfSteps, ++_currentStep), info);

			return true;
		}

		/// <summary>
		/// The null check lets this be called before any worker exists, returning false.
		/// </summary>
		bool IsCancelled()
		{
			return _worker != null && _worker.CancellationPending;
		}

		/// <summary>
		/// Truncates toward zero, so the value reaches 100 only when step equals numberOfSteps.
		/// </summary>
		static int GetPercentage(int numberOfSteps, int step)
		{
			return (int)Math.Floor(step * 100.0 / numberOfSteps);
		}

		/// <summary>
		/// Copies one named column into one named property of target. Returns false when the column
		/// is absent (with a console warning) or the value is DBNull; in both cases the property
		/// keeps its current value. Returns true otherwise, even when target has no property of
		/// that name.
		/// </summary>
		static bool GetDataReaderFieldValue(DbDataReader reader, string fieldName, object target, string propertyName, Func<object, object> conversionFunction = null)
		{
			bool fieldExists = false;

			// Column names are matched without regard to case. The scan is linear, once per call.
			for (int n = 0; n < reader.FieldCount; n++)
			{
				if (string.Compare(reader.GetName(n), fieldName, StringComparison.OrdinalIgnoreCase) == 0)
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

			// reader[fieldName] uses the reader's own name lookup.
			object value = reader[fieldName];

			if (value == null || value is DBNull)
			{
				return false;
			}

			if (conversionFunction != null)
			{
				value = conversionFunction(value);
			}

			// Property names are matched exactly, and a missing property is skipped without error.
			PropertyInfo property = target.GetType().GetProperty(propertyName);

			if (property != null)
			{
				// long and long? targets get special handling: a boxed int is widened explicitly,
				// because an unboxing cast cannot change the type.
				if (property.PropertyType == typeof(long) || property.PropertyType == typeof(long?))
				{
					if (value is int)
					{
						property.SetValue(target, System.Convert.ToInt64((int)value), null);
					}
					else
					{
						// Any value other than an int must already be a boxed long here. An
						// unboxing cast does not widen, so a boxed short or decimal would throw.
						property.SetValue(target, (long)value, null);
					}
				}
				else
				{
					// Every other property type goes through Convert, which also handles nullable
					// targets and DateTime kind.
					property.SetValue(target, Convert(value, property.PropertyType), null);
				}
			}

			return true;
		}

		/// <summary>
		/// Convert an object to another type, which can also be a nullable type, eg int => int?
		/// </summary>
		static object Convert(object source, Type destinationType)
		{
			// For nullable targets, a null source stays null and conversion targets the underlying
			// type. For example, int? becomes int.
			if(destinationType.IsGenericType && destinationType.GetGenericTypeDefinition() == typeof(Nullable<>))
			{
				if(source == null) { return null; }

				destinationType = Nullable.GetUnderlyingType(destinationType);
			}

			// Convert.ChangeType needs the source to implement IConvertible for the target type,
			// or it throws.
			object propertyObject = System.Convert.ChangeType(source, destinationType);
			
			// DateTime values are relabelled as UTC with SpecifyKind. The clock value is kept as
			// read, not shifted.
			if (propertyObject is DateTime)
			{
				if (((DateTime)propertyObject).Kind != DateTimeKind.Utc)
				{
					propertyObject = DateTime.SpecifyKind((DateTime)propertyObject, DateTimeKind.Utc);
				}
			}

			return propertyObject;
		}

		/// <summary>
		/// Raised by the setters on every assignment, even when the new value equals the old one.
		/// </summary>
		void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		void OnPropertyChanging(string propertyName)
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
			}
		}

		#endregion

		#region properties

		/// <summary>
		/// Set only from the ProgressChanged handler, holding the file-level message or the final
		/// summary.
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
		/// Holds the latest 0 to 100 percentage from the worker. It is not reset when a new Import
		/// starts.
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

		#endregion

		#region nested types

		#region class ProgressReport

		/// <summary>
		/// Progress payload sent from DoWork. The handler applies only its non-null members.
		/// </summary>
		class ProgressReport
		{
			#region public member variables

			public string Message { get; set; }
			public string AdditionalInformation { get; set; }
			/// <summary>
			/// Nullable so that a report can leave the step counter untouched. Only file-start
			/// reports set it.
			/// </summary>
			public int? Step { get; set; }

			#endregion
		}

		#endregion

		#endregion
	}

	#endregion
}
