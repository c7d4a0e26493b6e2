/*
 * Reads payroll records from per-employer OLE DB databases and writes each employer, with its
 * departments and employees, out as a new data file. The work runs on a BackgroundWorker and
 * reports back through bindable properties and events. GetEmployers lists the employer codes from
 * PAYDATA. The caller passes the chosen employers to ImportEmployers, which opens one subfolder
 * database per employer, builds the objects through ImportEmployer and raises EmployerImported for
 * each file written. The worker thread and the ProgressChanged handler share state through
 * volatile fields and ProgressReport objects, and the PAYCOMP read must come before the employee
 * read because it stores the pay frequency those rows depend on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
  public class MicropayImporter : INotifyPropertyChanging, INotifyPropertyChanged, IDisposable
  {
    /// <summary>
    /// FIN_DATE values that convert to this date are treated as "no leave date", so such employees
    /// keep LeaveDate unset.
    /// </summary>
    private static DateTime _defaultDate = new DateTime(1899, 12, 30);

    private string _message;
    private string _additionalInformation;
    private double _progress;

    private BackgroundWorker _worker;

    private readonly string _importToPath;
    /// <summary>
    /// Static, so it is shared by every instance; each constructor call overwrites it, and the most
    /// recently constructed importer decides whether year-to-date figures are read.
    /// </summary>
    private static volatile bool _importYearToDateTotals;
    /// <summary>
    /// Used to size the progress range: total steps are 6 per employer plus 1, so 3 employers give
    /// 19 steps. Each employer's block starts at successful imports × 6.
    /// </summary>
    private const int NumberOfStepsPerEmployer = 6;
    /// <summary>
    /// Written from two sides: ProgressChanged resets it to the start of an employer's block, and
    /// NextStep increments it on the worker thread before computing a percentage.
    /// </summary>
    private volatile int _currentStep;
    private volatile int _totalNumberOfSteps;
    /// <summary>
    /// Counts only employers whose data file was created; drives both the per-employer percentage
    /// and the wording of the final report.
    /// </summary>
    private volatile int _numberOfSuccessfulImports;
    /// <summary>
    /// Text form of the same sentinel date, compared against FIN_DATE as a string before any
    /// conversion is attempted.
    /// </summary>
    private static string _date = "30/12/1899 00:00:00";
    /// <summary>
    /// Filled by the PAYCOMP read in ImportEmployer(connection, employer) and then passed to
    /// ImportEmployees to pick each employee's period type, so it holds the frequency of the
    /// employer currently being imported.
    /// </summary>
    private string _Frequency;
    
    public event PropertyChangingEventHandler PropertyChanging;

    public event PropertyChangedEventHandler PropertyChanged;

    public event EventHandler<ItemEventArgs<ImportedEmployer>> EmployerImported;

    public event EventHandler Cancelled;

    public event EventHandler<ItemEventArgs<string>> Failed;

    /// <summary>
    /// Setter raises PropertyChanging before and PropertyChanged after the store; during an import
    /// it is assigned from the ProgressChanged handler, not from the worker thread.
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
    /// Used as the OLE DB data source for GetEmployers and as the parent folder of each employer
    /// database; Dispose also tries to delete this path.
    /// </summary>
    public string ImportFilePath { get; private set; }

    /// <summary>
    /// Milliseconds NextStep sleeps before each report; ImportEmployers replaces this starting
    /// value according to how many employers are imported.
    /// </summary>
    private volatile int _sleepBetweenSteps = 42;
    
    /// <summary>
    /// Only stores its arguments; no database is opened until GetEmployers or ImportEmployers is
    /// called.
    /// </summary>
    public MicropayImporter(string importFilePath, string importToPath, bool importYearToDateTotals)
    {
      ImportFilePath = importFilePath;
      _importToPath = importToPath;
      _importYearToDateTotals = importYearToDateTotals;
    }

    /// <summary>
    /// Any exception from the delete is swallowed, so Dispose never throws because the path is
    /// missing or locked.
    /// </summary>
    public void Dispose()
    {
      try
      {
        File.Delete(ImportFilePath);
      }
      catch
      {
        // Ignored.
      }
    }

    /// <summary>
    /// Opens ImportFilePath as the data source and wraps each CODE value from PAYDATA in a
    /// MicropayEmployer, in reader order. The catch only rethrows, so connection or query errors
    /// reach the caller unchanged.
    /// </summary>
    public List<MicropayEmployer> GetEmployers()
    {
      List<MicropayEmployer> tempEmployers = new List<MicropayEmployer>();

	
  string connectionString = "Provider=VFPOLEDB;Data Source=" + ImportFilePath + ";";
      
      try
      {
        using (OleDbConnection connection = new OleDbConnection(connectionString))
        {
          connection.Open();
          OleDbCommand command = new OleDbCommand("SELECT CODE FROM PAYDATA", connection);
          OleDbDataReader results = command.ExecuteReader();
          while (results.Read())
          {
            tempEmployers.Add(new MicropayEmployer(results.GetString(0)));
          }
        }
      }
      catch (Exception)
      {
        throw;
      }

      return tempEmployers;
    }

    /// <summary>
    /// Returns as soon as the worker starts; results arrive only through EmployerImported, Failed,
    /// Cancelled and the progress properties. The delay tiers are: more than 25 employers gives no
    /// sleep, 11 to 25 gives 25 ms and 10 or fewer gives 50 ms.
    /// </summary>
    public void ImportEmployers(List<MicropayEmployer> employers)
    {
      if (employers == null)
        throw new ArgumentNullException("'importableMicroPayEmployers' cannot be null.");
      if (employers.Count > 25)
        _sleepBetweenSteps = 0;
      else if (employers.Count > 10)
        _sleepBetweenSteps = 25;
      else
        _sleepBetweenSteps = 50;

      // Captured by all three lambdas and reassigned for each employer; the completed handler
      // closes whichever connection was assigned last.
      OleDbConnection connection = null;
      _worker = new BackgroundWorker {WorkerReportsProgress = true, WorkerSupportsCancellation = true};
      _worker.DoWork += (s, a) =>
      {
        // For example, 4 employers give 6 × 4 + 1 = 25 steps.
        _totalNumberOfSteps = NumberOfStepsPerEmployer * employers.Count + 1;

        foreach (MicropayEmployer employer in employers)
        {
          // Each employer's database is a subfolder of ImportFilePath named after the employer's
          // Name.
          string databasePath = ImportFilePath + "\\" + employer.Name;

          // If an open fails, Failed is raised and DoWork returns, which ends the whole run.
          // RunWorkerCompleted then sees neither an error nor a cancellation, so no second event
          // is raised.
          try
          {
            connection = new OleDbConnection(string.Format("Provider=VFPOLEDB;Data Source=" + databasePath + ";"));
            connection.Open();
          }
          catch (Exception)
          {
            if (connection != null)
              connection.Dispose();
            if (Failed != null)
              Failed(this, new ItemEventArgs<string>("The file could not be opened. Please make sure it is not already in use and that it is a valid MicroPay database file."));
            return;
          }

          // Percentage is taken before this employer's work: with 2 successes out of 5 employers
          // it reports floor(40.0) = 40. Step moves _currentStep to the start of this employer's
          // block.
          _worker.ReportProgress((int)Math.Floor(100.0 * _numberOfSuccessfulImports / employers.Count), new ProgressReport
          {
            Message = "Importing '" + employer.Name.ToString() + "'.",
            Step = _numberOfSuccessfulImports * NumberOfStepsPerEmployer
          });

          // Null when cancellation is seen at the first step; in that case no event is raised and
          // the cancel check below ends the loop.
          ImportedEmployer importedEmployer = ImportEmployer(connection);
          
          if (importedEmployer != null)
          {
            if (EmployerImported != null)
              EmployerImported(this, new ItemEventArgs<ImportedEmployer>(importedEmployer));
            _numberOfSuccessfulImports++;
          }

          // Cancellation is checked once per employer after its import, so an employer already
          // being written is finished first.
          if (IsCancelled())
          {
            a.Cancel = true;
            return;
          }
        }

        // Wording is singular or plural by count. AdditionalInformation stays null when nothing
        // was imported, and because ProgressChanged ignores null values, any earlier information
        // text stays in place.
        _worker.ReportProgress(
          100,
          new ProgressReport
          {
            Message = string.Format("{0} employer{1} successfully imported from your MicroPay file.",
                                    Int32Utilities.ToWordString(_numberOfSuccessfulImports, true),
                                    _numberOfSuccessfulImports == 1 ? " was" : "s were"),
            AdditionalInformation =
              _numberOfSuccessfulImports == 0
                ? null
                : (_numberOfSuccessfulImports == 1 ? "It has" : "They have") +
                  " been added to the list of employers in BrightPay. If you have imported from the Previous Tax year all Employees have been set to Emergency basis and you will need to update your RPN before running payroll.",
          });
      };
      // UserState is either a ProgressReport from DoWork or a plain string from NextStep. Each is
      // copied into the bindable properties here, so property-change events come from this handler
      // rather than from the worker thread.
      _worker.ProgressChanged += (s, a) =>
      {
        Progress = a.ProgressPercentage;
        ProgressReport progressReport = a.UserState as ProgressReport;
        if (progressReport != null)
        {
          if (progressReport.Message != null)
            Message = progressReport.Message;
          if (progressReport.AdditionalInformation != null)
            AdditionalInformation = progressReport.AdditionalInformation;
          // Only the per-employer report carries Step, so NextStep's increments restart from the
          // beginning of each employer's block.
          if (progressReport.Step.HasValue)
            _currentStep = progressReport.Step.Value;
        }
        else
        {
          var infoString = a.UserState as string;
          if (infoString != null)
            AdditionalInformation = infoString;
        }
      };
      // An exception thrown inside DoWork, such as a failing query in ImportEmployer, arrives here
      // as a.Error and is reported through Failed with its message.
      _worker.RunWorkerCompleted += (s, a) =>
      {
        if (connection != null)
        {
          connection.Close();
          connection.Dispose();
        }

        if (a.Error != null)
        {
          if (Failed != null)
            Failed(this, new ItemEventArgs<string>(a.Error.Message));
        }
        else if (a.Cancelled)
        {
          if (Cancelled != null)
            Cancelled(this, EventArgs.Empty);
        }
      };

      _worker.RunWorkerAsync();
    }

    /// <summary>
    /// Builds one employer end to end: the profile is chosen from the year-to-date flag, PAYCOMP,
    /// PAYDEPT and EMPLMAST are read, and the result is written to a new data file. Only the single
    /// NextStep call here can return null on cancellation.
    /// </summary>
    private ImportedEmployer ImportEmployer(OleDbConnection connection)
    {
      Employer employer;
      
      if (!_importYearToDateTotals)
        employer = new Employer {Profile = EmployerProfile.StartOfYear};
      else
        employer = new Employer {Profile = EmployerProfile.ContinueMidYear};

      List<Employee> employees = new List<Employee>();
      List<Department> departments = new List<Department>();

   if (!NextStep("Importing employer..."))
        return null;
      // Must run before ImportEmployees because it sets _Frequency, which decides every employee's
      // period type.
      ImportEmployer(connection, employer);

      ImportDepartments(connection, departments);

      ImportEmployees(connection, employees,_Frequency,departments);
   
      // Each employee is given the complete list only after all rows are read, so this step sees
      // every imported colleague.
      foreach (Employee employee in employees)
        employee.OnImportFromExternalSource(employees);

      // The file name is the employer name with invalid filename characters removed, placed under
      // _importToPath with the fixed extension, and passed through
      // FileUtilities.GetSequentialPath.
      string importedDataFilePath = FileUtilities.GetSequentialPath(Path.Combine(_importToPath,
                                                                          FileUtilities.RemoveInvalidFilenameCharacters
                                                                          (employer.Name, "")) + "." +
                                                             "bpie26", 1);

      // Only the employer and the employee list are supplied; every other collection argument is
      // null.
      Entities.CreateDataFile(importedDataFilePath, employer, null, null, null, null, null, null, null, null, null,
                              employees, null);

      // The returned record carries the written path, name and registration number that
      // EmployerImported hands to listeners.
      return new ImportedEmployer(importedDataFilePath, employer.Name, employer.EmployerRegistrationNumber);
    }
    /// <summary>
    /// Rows with an empty CODE are skipped, and only NAME is kept, so later department matching is
    /// done by name alone.
    /// </summary>
    private void ImportDepartments(OleDbConnection connection, List<Department> departments)
    {
      OleDbCommand command = connection.CreateCommand();
      command.CommandText = string.Format(@"SELECT CODE, NAME FROM PAYDEPT");
      OleDbDataReader dr = command.ExecuteReader();
      while (dr.Read())
      {
        if (!string.IsNullOrEmpty(dr["CODE"].ToString()))
        {
          Department department = new Department();
          department.Name = dr["NAME"].ToString();
          
          departments.Add(department);
        }
      }
    }
    /// <summary>
    /// Works in two passes: first each EMPLMAST row becomes an Employee, then every kept employee
    /// gets a department lookup and, when year-to-date import is on, the figures from its latest
    /// PAYHIST row.
    /// </summary>
    private void ImportEmployees(OleDbConnection connection, List<Employee> employees,string frequency,List<Department> departments  )
    {
        // "W" maps to 1 and "F" to 2; any other frequency, including an empty one, is treated as
        // monthly (5).
        long periodType;
        if (frequency == "W") periodType = 1;
        else if (frequency == "F") periodType = 2;
        else periodType = 5; // monthly
       
        OleDbCommand command = connection.CreateCommand();
      command.CommandText = string.Format(@"SELECT 
													EMPLOY_ID,
                                                                EMPLOYEE,
                                                                NAME,
                                                                FIRST,
                                                                ADDR1,
                                                                ADDR2,
                                                                ADDR3,
                                                                ADDR4,
                                                                PAY_METHOD,
                                                                TAX_STATUS,
                                                                TFA_PERIOD,
                                                                PRSI_CODE,
                                                                BIRTH_DATE,
                                                                START_DATE,
                                                                GENDER,
                                                                FIN_DATE,
                                                                DIRECTOR,
                                                                RSI_NO,
                                                                BANK_CODE,
                                                                AC_CODE,
                                                                AC_NAME,
                                                                EMAIL_ADDR,
                                                                EMAIL_PASS,
                                                                TELEPHONE,
                                                                MOBILE,
                                                                PRD_STATUS,
                                                                TAX_CTOFF1,
                                                                YEARLY_TCR,
                                                                USC_RATE1,
                                                                USC_RATE2,
                                                                USC_RATE3,
                                                                USC_RATE4,
                                                                USC_CTOFF1,
                                                                USC_CTOFF2,
                                                                USC_CTOFF3,
                                                                TAX_EXEMPT,
                                                                USC_EXEMPT,
                                                                CSO_CAT,
                                                                CSO_E_BAS,
                                                                CSO_STDHRS,
                                                                TOTAL_LPT,
													HRLY_RATE1,
													IBAN,
													BIC,
													GROSS_P45,
													TAX_P45,
													GRS_USC_PE,
													USC_PE





                                                                FROM EMPLMAST");
      using (OleDbDataReader dr = command.ExecuteReader())
      {
        while (dr.Read())
        {
          // Defaults applied to every imported employee: a Monday to Friday week, 20 leave days
          // per year and periodic payment.
          Employee employee = new Employee
          {
            AnnualLeaveEntitlementCalculationMethod = AnnualLeaveEntitlementCalculationMethod.NumberOfDaysPerYear,
            IsMondayWorked = true,
            IsTuesdayWorked = true,
            IsWednesdayWorked = true,
            IsThursdayWorked = true,
            IsFridayWorked = true,
            LeaveYearStartDay = 1,
            NumberOfAnnualLeaveDaysInYear = 20,
            PaymentCalculationMethod = PaymentCalculationMethod.Periodly,
          };

          employee.EmploymentStatus = EmploymentStatus.Other;
          employee.EmploymentId = dr["EMPLOY_ID"].ToString().Trim();
          employee.PeriodTypeId = periodType;
          employee.WorksNumber = dr["EMPLOYEE"].ToString().Trim();
          employee.Name = dr["FIRST"].ToString().Trim();
          employee.Surname = dr["NAME"].ToString().Trim();
          // Rows missing either a first name or a surname are skipped entirely and never added to
          // the list.
          if (!string.IsNullOrEmpty(employee.Name) && !string.IsNullOrEmpty(employee.Surname))
          {
            employee.AddressLine1 = dr["ADDR1"].ToString().Trim();
            employee.AddressLine2 = dr["ADDR2"].ToString().Trim();
            employee.AddressLine3 = dr["ADDR3"].ToString().Trim();
            employee.AddressLine4 = dr["ADDR4"].ToString().Trim();
            string startDate = dr["START_DATE"].ToString();
            // An empty START_DATE leaves StartDate unset instead of failing conversion.
            if (!string.IsNullOrEmpty(startDate))
            {
              employee.StartDate = System.Convert.ToDateTime(startDate);
            }
            employee.PreviousEmploymentPayeablePay = System.Convert.ToDecimal(dr["GROSS_P45"]);
            employee.PreviousEmploymentPaye = System.Convert.ToDecimal(dr["TAX_P45"]);
            employee.PreviousEmploymentUscablePay = System.Convert.ToDecimal(dr["GRS_USC_PE"]);
            employee.PreviousEmploymentUsc = System.Convert.ToDecimal(dr["USC_PE"]);
            string finDate = dr["FIN_DATE"].ToString();
            // A leave date is set only when FIN_DATE is non-empty and not the sentinel. If it
            // falls before Constants.StartOfPayrollCalendar, continue drops the employee, so only
            // recent leavers are kept.
            if (!string.IsNullOrEmpty(finDate) && finDate != _date && System.Convert.ToDateTime(finDate) != _defaultDate)
            {
              if (System.Convert.ToDateTime(finDate) < Constants.StartOfPayrollCalendar)
                continue; // ignore ex-employees
              employee.LeaveDate = System.Convert.ToDateTime(finDate);
            }
            string payMethod = dr["PAY_METHOD"].ToString();
            // "C" gives cash and "Q" cheque; any other value, including empty, gives credit
            // transfer.
            if (payMethod == "C")//cash
              employee.PaymentMethod = PaymentMethod.Cash;
            else if (payMethod == "Q")//cheque
              employee.PaymentMethod = PaymentMethod.Cheque;
            else
              employee.PaymentMethod = PaymentMethod.CreditTransfer;

            // "E" becomes subclass "A", "S" stays "S" and also marks a proprietary directorship;
            // any other code is copied as it is.
            if (dr["PRSI_CODE"].ToString() == "E")
              employee.PrsiSubClassName = "A";
            else if (dr["PRSI_CODE"].ToString() == "S")
            {
              employee.PrsiSubClassName = "S";
              employee.Directorship = Directorship.Proprietary;
            }
            else
              employee.PrsiSubClassName = dr["PRSI_CODE"].ToString();
            // Values other than "M" or "F" leave Gender unset.
            string gender = dr["Gender"].ToString();
            if (gender == "M")
              employee.Gender = Gender.Male;
            else if (gender == "F")
              employee.Gender = Gender.Female;
            employee.DateOfBirth = System.Convert.ToDateTime(dr["BIRTH_DATE"]);

            // Uses the raw PRSI_CODE, not the mapped subclass: a director whose code contains "A"
            // becomes non-proprietary, and one whose code contains "S" becomes proprietary. Other
            // codes leave the directorship as already set.
            if (dr["DIRECTOR"].ToString() == "Y")
            {
              if (dr["PRSI_CODE"].ToString().Contains("A"))
                employee.Directorship = Directorship.NonProprietary;
              else if (dr["PRSI_CODE"].ToString().Contains("S"))
                employee.Directorship = Directorship.Proprietary;
            }

            employee.PpsNumber = dr["RSI_NO"].ToString().Trim();
            employee.PaymentBankSortCode = dr["BANK_CODE"].ToString().Trim();
            employee.PaymentBankAccountNumber = dr["AC_CODE"].ToString().Trim();
            employee.PaymentBankAccountName = dr["AC_NAME"].ToString().Trim();
            employee.PaymentBic = dr["BIC"].ToString().Trim();
            employee.PaymentIban = dr["IBAN"].ToString().Trim();
            string workEmail = dr["EMAIL_ADDR"].ToString().Trim();
            if (!string.IsNullOrEmpty(workEmail))
              employee.EmailAddresses.Add(new EmailAddress { Value = workEmail,IsPrimary = true,Type = "Work" });
            employee.DocumentPassword = dr["EMAIL_PASS"].ToString().Trim();
            string mobileNumber = dr["MOBILE"].ToString().Trim();
            if (!string.IsNullOrEmpty(mobileNumber))
              employee.PhoneNumbers.Add(new PhoneNumber {Value = mobileNumber,IsPrimary = true,Type = "Mobile"});
            string prdStatus = dr["PRD_STATUS"].ToString();
            string homeNumber = dr["TELEPHONE"].ToString();
            if (!string.IsNullOrWhiteSpace(homeNumber))
              employee.PhoneNumbers.Add(new PhoneNumber { Value = homeNumber, IsPrimary = false, Type = "Home" });
            // Only PRD_STATUS "C" turns on the pre-2013 scheme; every other value sets not
            // applicable.
            if (prdStatus == "C")
              employee.AscCalculationMethod = AscCalculationMethod.Pre2013SatScheme;
            else
              employee.AscCalculationMethod = AscCalculationMethod.NotApplicable;
            employee.HourlyRate = System.Convert.ToDecimal(dr["HRLY_RATE1"]);

            // With year-to-date import the tax basis comes from TAX_STATUS ("N" cumulative, "E"
            // emergency, "W" week one; other values leave it unset). Without it every employee is
            // put on emergency basis.
            if (_importYearToDateTotals)
            {
              string taxStatus = dr["TAX_STATUS"].ToString();
              if (taxStatus == "N")
                employee.CalculationBasis = CalculationBasis.Cumulative;
              else if (taxStatus == "E")
                employee.CalculationBasis = CalculationBasis.Emergency;
              else if (taxStatus == "W")
                employee.CalculationBasis = CalculationBasis.WeekOne;

              employee.AnnualPayeCutOffPoint = System.Convert.ToDecimal(dr["TAX_CTOFF1"]);
              employee.AnnualPayeCredit = System.Convert.ToDecimal(dr["YEARLY_TCR"]);
              employee.AnnualUscCutOffPoint1 = System.Convert.ToDecimal(dr["USC_CTOFF1"]);
              string uscCtoff2 = dr["USC_CTOFF2"].ToString();
              // A USC_CTOFF2 text of "-1.00" is read as "no second and third band", so both
              // cut-off points are set to null instead of converted.
              if (uscCtoff2 == "-1.00")
              {
                employee.AnnualUscCutOffPoint2 = null;
                employee.AnnualUscCutOffPoint3 = null;
              }
              else
              {
                employee.AnnualUscCutOffPoint2 = System.Convert.ToDecimal(dr["USC_CTOFF2"]);
                employee.AnnualUscCutOffPoint3 = System.Convert.ToDecimal(dr["USC_CTOFF3"]);
              }
              // weekly(1), fortnightly(2) or monthly(5)
              if (periodType == 5)
              {
                employee.PeriodPayeCredit = System.Convert.ToDecimal(dr["YEARLY_TCR"]) / 12;
                employee.PeriodPayeCutOffPoint = System.Convert.ToDecimal(dr["TAX_CTOFF1"]) / 12;
                employee.PeriodUscCutOffPoint1 = System.Convert.ToDecimal(dr["USC_CTOFF1"]) / 12;
                if (uscCtoff2 == "-1.00")
                {
                  employee.PeriodUscCutOffPoint2 = null;
                  employee.PeriodUscCutOffPoint3 = null;
                }
                else
                {
                  employee.PeriodUscCutOffPoint2 = System.Convert.ToDecimal(dr["USC_CTOFF2"]) / 12;
                  employee.PeriodUscCutOffPoint3 = System.Convert.ToDecimal(dr["USC_CTOFF3"]) / 12;
                }
              }
              else if (periodType == 1)
              {
                employee.PeriodPayeCutOffPoint = System.Convert.ToDecimal(dr["TAX_CTOFF1"]) / 52;
                employee.PeriodPayeCredit = System.Convert.ToDecimal(dr["YEARLY_TCR"]) / 52;
                employee.PeriodUscCutOffPoint1 = System.Convert.ToDecimal(dr["USC_CTOFF1"]) / 52;
                if (uscCtoff2 == "-1.00")
                {
                  employee.PeriodUscCutOffPoint2 = null;
                  employee.PeriodUscCutOffPoint3 = null;
                }
                else
                {
                  employee.PeriodUscCutOffPoint2 = System.Convert.ToDecimal(dr["USC_CTOFF2"]) / 52;
                  employee.PeriodUscCutOffPoint3 = System.Convert.ToDecimal(dr["USC_CTOFF3"]) / 52;
                }
              }
              else if (periodType == 2)
              {
                employee.PeriodPayeCredit = System.Convert.ToDecimal(dr["YEARLY_TCR"]) / 26;
                employee.PeriodPayeCutOffPoint = System.Convert.ToDecimal(dr["TAX_CTOFF1"]) / 26;
                employee.PeriodUscCutOffPoint1 = System.Convert.ToDecimal(dr["USC_CTOFF1"]) / 26;
                if (uscCtoff2 == "-1.00")
                {
                  employee.PeriodUscCutOffPoint2 = null;
                  employee.PeriodUscCutOffPoint3 = null;
                }
                else
                {
                  employee.PeriodUscCutOffPoint2 = System.Convert.ToDecimal(dr["USC_CTOFF2"]) / 26;
                  employee.PeriodUscCutOffPoint3 = System.Convert.ToDecimal(dr["USC_CTOFF3"]) / 26;
                }
              }

              // Only "Y" changes these flags; any other value leaves the employee's existing
              // defaults.
              string taxExempt = dr["TAX_EXEMPT"].ToString();
              if (taxExempt == "Y")
                employee.HasPayeMarginalRateRelief = true;
              string uscExempt = dr["USC_EXEMPT"].ToString();
              if (uscExempt == "Y")
                employee.UscStatus = UscStatus.Exempt;
            }
            else
              employee.CalculationBasis = CalculationBasis.Emergency;

            // "M", "C" and "P" map to CSO roles; other values leave CsoRole unset.
            string csoRole = dr["CSO_CAT"].ToString();
            if (csoRole == "M")
              employee.CsoRole = CsoRole.ManagerOrProfessional;
            else if (csoRole == "C")
              employee.CsoRole = CsoRole.ClericalOrSalesOrService;
            else if (csoRole == "P")
              employee.CsoRole = CsoRole.Other;
            // "F", "P" and "O" map to CSO job types; other values leave CsoJobType unset.
            string csoJobType = dr["CSO_E_BAS"].ToString();
            if (csoJobType == "F")
              employee.CsoJobType = CsoJobType.FullTime;
            else if (csoJobType == "P")
              employee.CsoJobType = CsoJobType.PartTime;
            else if (csoJobType == "O")
              employee.CsoJobType = CsoJobType.TraineeOrApprentice;
            // These branches compare against the PeriodTypeId constants, not the local periodType.
            // CSO_STDHRS is per pay period and is turned into weekly hours: 173.33 monthly gives
            // 173.33 × 12 / 52 ≈ 40, and 80 fortnightly gives 80 × 26 / 52 = 40.
            if (employee.PeriodTypeId == PeriodTypeId.Month) // monthly
            {
              decimal csoStdHoursPerWeek = System.Convert.ToDecimal(dr["CSO_STDHRS"]);
              employee.CsoHoursPerWeek = (csoStdHoursPerWeek * 12) / 52;
            }
            else if (employee.PeriodTypeId == PeriodTypeId.Fortnight) // fortnightly
            {
              decimal csoStdHoursPerWeek = System.Convert.ToDecimal(dr["CSO_STDHRS"]);
              employee.CsoHoursPerWeek = (csoStdHoursPerWeek * 26) / 52;

            }
            else if (employee.PeriodTypeId == PeriodTypeId.Week) // weekly
            {
              decimal csoStdHoursPerWeek = System.Convert.ToDecimal(dr["CSO_STDHRS"]);
              employee.CsoHoursPerWeek = csoStdHoursPerWeek;
             
            }

           employee.CsoIsMinimumWage = false;
           


            // AnnualLpt is set last, just before the employee is added.
            employee.AnnualLpt = System.Convert.ToDecimal(dr["TOTAL_LPT"]);
        
            employees.Add(employee);


          }




        }
        dr.Close();
      }

      // The same command object is reused for every query, so Parameters must be cleared before
      // each new parameter is added. OLE DB binds "?" by position, so the parameter name has no
      // effect.
      foreach (Employee employee in employees)
      {
        // Finds the employee's department by joining on EMPLMAST.DEPT, then matches its NAME
        // against the list read from PAYDEPT. With duplicate names the first match wins, and a
        // name not in the list adds no association.
        command.CommandText = @"SELECT PAYDEPT.NAME FROM PAYDEPT INNER JOIN EMPLMAST ON PAYDEPT.CODE = EMPLMAST.DEPT WHERE EMPLMAST.EMPLOYEE = ?";
        command.Parameters.Clear();
        command.Parameters.AddWithValue("@employee", (object)employee.WorksNumber ?? DBNull.Value);
        using (OleDbDataReader dr = command.ExecuteReader())
        {
          while (dr.Read())
          {
            Department dep = departments.FirstOrDefault(e => e.Name == dr["NAME"].ToString());
            if (dep != null)
            {
              employee.DepartmentAssociations.Add(new EmployeeDepartmentAssociation
              {
                Department = dep,
                IsPrimary = true,
                Weighting = 1
              });
            }
          }
        }




        // Takes only the newest PAYHIST row by PAY_DATE. It is skipped when PAY_DATE is null or
        // not after Constants.StartOfPayrollCalendar, so those employees start with no cumulative
        // totals.
        if (_importYearToDateTotals)
        {

          command.CommandText = @"SELECT TOP 1
                                                    PAY_DATE,
                                                    GROSS_TY,
                                                    PENS_TY,
                                                    TAXBL_TY,
                                                    TAX_TY,
                                                    PRSI_CODE,
                                                    INS_WKS,
                                                    PRSI_R_TY,
                                                    PRSI_TY,
                                                    BIK_YTD,
                                                    LEVY_TD,
                                                    PRD_TD,
                                                    GRS_PRD_TD,
                                                    LPT_YTD,
TOTAL_LPT,
LPT_TP


                                            FROM PAYHIST WHERE EMPLOYEE = ?                                              
                                            ORDER BY PAY_DATE DESC";
          command.Parameters.Clear();
          command.Parameters.AddWithValue("@employee", (object)employee.WorksNumber ?? DBNull.Value);
          using (OleDbDataReader dr = command.ExecuteReader())
          {
            if (dr.Read())
            {
              if (dr.GetValue(0) != DBNull.Value)
              {
                DateTime payDate = System.Convert.ToDateTime(dr["PAY_DATE"]);
                // ignore if employee is not active in current tax year
                if (payDate > Constants.StartOfPayrollCalendar)
                {
                  string grossTy = dr["GROSS_TY"].ToString();
              
                  // Each call copies one column into the named property by reflection. GROSS_TY
                  // feeds both cumulative gross pay and cumulative payable pay.
                  GetDataReaderFieldValue(dr, "GROSS_TY", employee, "StartingCumulativeGrossPay");
                  GetDataReaderFieldValue(dr, "TAX_TY", employee, "StartingCumulativePaye");
                  GetDataReaderFieldValue(dr, "PRSI_TY", employee, "StartingCumulativeEmployeePrsi");
                  GetDataReaderFieldValue(dr, "PRSI_R_TY", employee, "StartingCumulativeEmployerPrsi");
                  GetDataReaderFieldValue(dr, "LEVY_TD", employee, "StartingCumulativeUsc");
                  GetDataReaderFieldValue(dr, "PENS_TY", employee, "StartingCumulativeEmployeePension");
                  GetDataReaderFieldValue(dr, "GROSS_TY", employee, "StartingCumulativePayeablePay");

                  // PENS_TY plus GROSS_TY, for example 200 + 10000 = 10200, is assigned to the
                  // pensionable, both PRSI-able and USC-able starting totals.
                  decimal pensionablePay = System.Convert.ToDecimal(dr["PENS_TY"]) + System.Convert.ToDecimal(dr["GROSS_TY"]);
                  employee.StartingCumulativePensionablePay =
                    employee.StartingCumulativeEmployeePrsiablePay = employee.StartingCumulativeEmployerPrsiablePay = employee.StartingCumulativeUscablePay = pensionablePay;
                    // Insured weeks times LPT_TP, for example 20 × 5 = 100, becomes the starting
                    // LPT total.
                    decimal lpt = (System.Convert.ToDecimal(dr["INS_WKS"]))*System.Convert.ToDecimal(dr["LPT_TP"]);
                  employee.StartingCumulativeLpt = lpt;
                  GetDataReaderFieldValue(dr, "BIK_YTD", employee, "StartingCumulativeNotionalPay");
                  GetDataReaderFieldValue(dr, "GRS_PRD_TD", employee, "StartingCumulativeAscablePay");
                  GetDataReaderFieldValue(dr, "PRD_TD", employee, "StartingCumulativeAsc");
                  string prsiCode = dr["PRSI_Code"].ToString();
                 
                    // A single PRSI class entry is recorded, holding the insured-week count and
                    // the raw PRSI code from this history row.
                    if (!string.IsNullOrEmpty(dr["INS_WKS"].ToString()))
                    employee.StartingCumulativePrsiClasses.Add(new StartingCumulativePrsiClass { NumberOfWeeks = System.Convert.ToInt32(dr["INS_WKS"]), PrisSubclass = dr["PRSI_CODE"].ToString() });
                     
                    }


                }
              }
            }
          }

        
      }
    }

    /// <summary>
    /// Reads only the first PAYCOMP row. If the table has no rows, reading the columns throws, and
    /// the exception reaches RunWorkerCompleted as an error.
    /// </summary>
    private void ImportEmployer(OleDbConnection connection, Employer employer)
    {

		OleDbCommand command = connection.CreateCommand();
      command.CommandText = string.Format(@"Select 
                                                  NAME, 
                                                  ADDRESS1, 
                                                  ADDRESS2, 
                                                  ADDRESS3, 
                                                  ADDRESS4, 
                                                  REGD_NO, 
                                                  EIRCODE,
                                                  FREQUENCY,
                                                  EMAIL,
                                                  TELEPHONE

                                                  FROM PAYCOMP");
      OleDbDataReader dr = command.ExecuteReader();
      dr.Read();

      employer.Name = dr["NAME"].ToString().Trim();
      employer.AddressLine1 = dr["ADDRESS1"].ToString().Trim();
      employer.AddressLine2 = dr["ADDRESS2"].ToString().Trim();
      employer.AddressLine3 = dr["ADDRESS3"].ToString().Trim();
      employer.AddressLine4 = dr["ADDRESS4"].ToString().Trim();
      employer.EmployerRegistrationNumber = dr["REGD_NO"].ToString().Trim();
      employer.Eircode = dr["EIRCODE"].ToString().Trim();
      // Stored on the importer rather than the employer so that ImportEmployees can use it for
      // this employer's employees.
      _Frequency = dr["FREQUENCY"].ToString().Trim();
      employer.PayslipEmailReplyTo = dr["EMAIL"].ToString().Trim();
      employer.RevenueContactPhoneNumber = dr["TELEPHONE"].ToString().Trim();
    }


    /// <summary>
    /// Returns false without reporting once cancellation is pending. Otherwise it optionally
    /// sleeps, advances _currentStep and reports a percentage with a plain string, which
    /// ProgressChanged places in AdditionalInformation.
    /// </summary>
    private bool NextStep(string info)
    {
      if (IsCancelled())
        return false;
      if (_sleepBetweenSteps > 0)
        Thread.Sleep(_sleepBetweenSteps);
      _worker.ReportProgress(GetPercentage(_totalNumberOfSteps, ++_currentStep), info);
      return true;
    }
    /// <summary>
    /// False until ImportEmployers has created the worker.
    /// </summary>
    private bool IsCancelled()
    {
      return _worker != null && _worker.CancellationPending;
    }

    /// <summary>
    /// Rounds down: step 7 of 19 gives floor(36.84) = 36.
    /// </summary>
    private static int GetPercentage(int numberOfSteps, int step)
    {
      return (int)Math.Floor(step * 100.0 / numberOfSteps);
    }

    /// <summary>
    /// Returns false when the column is missing (matched case-insensitively, with a console
    /// warning) or holds null or DBNull, leaving the property untouched. A property name not found
    /// on the target is skipped silently and still returns true. Long targets take a direct cast,
    /// with int values widened first; other types go through Convert.
    /// </summary>
    private static bool GetDataReaderFieldValue(DbDataReader reader, string fieldName, object target, string propertyName, Func<object, object> conversionFunction = null)
    {
      bool fieldExists = false;
      for (int i = 0; i < reader.FieldCount; i++)
      {
        if (string.Compare(reader.GetName(i), fieldName, StringComparison.OrdinalIgnoreCase) == 0)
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

      var value = reader[fieldName];
      if (value == null || value is DBNull)
        return false;
      if (conversionFunction != null)
        value = conversionFunction(value);

      PropertyInfo propertyInfo = target.GetType().GetProperty(propertyName);
      if (propertyInfo != null)
      {
        // need to convert from int to long
        if (propertyInfo.PropertyType == typeof(long) || propertyInfo.PropertyType == typeof(long?))
        {
          if (value is int)
            propertyInfo.SetValue(target, System.Convert.ToInt64((int)value), null);
          else
            propertyInfo.SetValue(target, (long)value, null);
        }
        else
          propertyInfo.SetValue(target, Convert(value, propertyInfo.PropertyType), null);
      }
      return true;
    }

    /// <summary>
    /// Nullable targets are unwrapped to their underlying type before System.Convert.ChangeType. A
    /// resulting DateTime is relabelled as UTC with DateTime.SpecifyKind, which keeps the clock
    /// time and does not shift it.
    /// </summary>
    private static object Convert(object source, Type destinationType)
    {
      if (destinationType.IsGenericType && destinationType.GetGenericTypeDefinition() == typeof(Nullable<>))
      {
        if (source == null)
          return null;
        destinationType = Nullable.GetUnderlyingType(destinationType);
      }

      object returnValue = System.Convert.ChangeType(source, destinationType);
      if (returnValue is DateTime)
      {
        if (((DateTime)returnValue).Kind != DateTimeKind.Utc)
          returnValue = DateTime.SpecifyKind((DateTime)returnValue, DateTimeKind.Utc);
      }
      return returnValue;
    }

    /// <summary>
    /// Raised before a bindable property's value changes, so listeners still see the old value.
    /// </summary>
    private void OnPropertyChanging(string propertyName)
    {
      if (PropertyChanging != null)
        PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
    }

    /// <summary>
    /// Raised after the new value is stored.
    /// </summary>
    private void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Must only be called after ImportEmployers has created the worker. It only requests a stop;
    /// the worker notices at its next check, and the Cancelled event follows from
    /// RunWorkerCompleted.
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
    /// Carries the per-employer update from DoWork to ProgressChanged. Null members mean "leave as
    /// is", and only the per-employer report sets Step.
    /// </summary>
    private class ProgressReport
    {
      public string Message { get; set; }
      public string AdditionalInformation { get; set; }
      public int? Step { get; set; }
    }
  }
}
