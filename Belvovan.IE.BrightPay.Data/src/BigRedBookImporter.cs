using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Threading;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data {
    /// <summary>
    /// Scans a folder for employer databases, then imports the chosen employers into new data files
    /// on a background worker, raising property changes for progress and events for each import,
    /// cancellation and failure.
    /// </summary>
    public class BigRedBookImporter : INotifyPropertyChanging, INotifyPropertyChanged, IDisposable {

        #region Events
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<ItemEventArgs<ImportedEmployer>> EmployerImported;
        public event EventHandler Cancelled;
        public event EventHandler<ItemEventArgs<string>> Failed;
        #endregion

        #region Properties
        public string Message {
            get { return _message; }
            set {
                OnPropertyChanging("Message");
                _message = value;
                OnPropertyChanged("Message");
            }
        }
        public string AdditionalInformation {
            get { return _additionalInformation; }
            set {
                OnPropertyChanging("AdditionalInformation");
                _additionalInformation = value;
                OnPropertyChanged("AdditionalInformation");
            }
        }
        public double Progress {
            get { return _progress; }
            set {
                OnPropertyChanging("Progress");
                _progress = value;
                OnPropertyChanged("Progress");
            }
        }
        public string ImportFilePath { get; private set; }
        #endregion

        #region Fields
        /// <summary>
        /// Milliseconds paused before each progress step; ImportEmployers overwrites it from the
        /// batch size before work starts.
        /// </summary>
        private volatile int _sleepBetweenSteps = 42;
        private string _message;
        private string _additionalInformation;
        private double _progress;
        private BackgroundWorker _worker;
        private readonly string _importToPath;
        /// <summary>
        /// Static, so every instance shares the last value passed to a constructor; a second
        /// importer created before the first finishes changes what the first imports.
        /// </summary>
        private static volatile bool _importYearToDateTotals;
        /// <summary>
        /// Must match the steps counted per employer for the percentage to reach 100; only two
        /// NextStep calls are made per employer, so the bar advances in jumps.
        /// </summary>
        private const int NumberOfStepsPerEmployer = 6;
        private volatile int _currentStep;
        private volatile int _totalNumberOfSteps;
        private volatile int _numberOfSuccessfulImports;
        /// <summary>
        /// Text form of an empty date column as returned by the provider; start and finish dates
        /// equal to it are treated as unset.
        /// </summary>
        private string _defaultDate = "30-Dec-99 12:00:00 AM";
        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        private static string _connection;
        #endregion

        #region Constructors
        public BigRedBookImporter(string importFilePath, string importToPath, bool importYearToDateTotals) {
            ImportFilePath = importFilePath;
            _importToPath = importToPath;
            _importYearToDateTotals = importYearToDateTotals;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Walks every subfolder, not just the top level, and yields one employer per row of each
        /// Account.DBF found. Folders without that file are skipped; any provider error propagates
        /// to the caller.
        /// </summary>
        public List<BigRedBookEmployer> GetEmployers() {

            List<BigRedBookEmployer> employers = new List<BigRedBookEmployer>();
            List<string> databases = Directory.GetDirectories(ImportFilePath, "*", SearchOption.AllDirectories).ToList();
            // Removed by exact path string, so a trailing separator on ImportFilePath or a
            // different case leaves this folder in the list.
            databases.Remove(ImportFilePath + "\\BRBPay");
            foreach (string database in databases) {
                string connetionString = "Provider=VFPOLEDB;Data Source=" + database + ";";
                try {
                    string accountPath = Path.Combine(database, "Account.DBF");
                    if (File.Exists(accountPath)) {
                        using (OleDbConnection conn = new OleDbConnection(connetionString)) {
                            conn.Open();
                            OleDbCommand command = new OleDbCommand("SELECT CONAME FROM Account", conn);
                            // Reader and command are not disposed here; they close with the
                            // connection at the end of the using block.
                            OleDbDataReader dr = command.ExecuteReader();
                            while (dr.Read()) {
                                employers.Add(new BigRedBookEmployer(dr.GetString(0), database));
                            }
                        }
                    }
                }
                catch (System.Exception) {
                    throw;
                }
            }
            return employers;
        }
        public void ImportEmployers(List<BigRedBookEmployer> employers) {

            if (employers == null) throw new ArgumentNullException("'importableMicroPayEmployers' cannot be null.");
            // Larger batches pause less: over 25 employers none, 11 to 25 get 25 ms, 10 or fewer
            // get 50 ms per step.
            if (employers.Count > 25) {
                _sleepBetweenSteps = 0;
            }
            else if (employers.Count > 10) {
                _sleepBetweenSteps = 25;
            }
            else {
                _sleepBetweenSteps = 50;
            }

            // Shared across all employers: each loop pass replaces it, so only the last connection
            // is closed in RunWorkerCompleted and earlier ones are left open.
            OleDbConnection connection = null;

            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker.DoWork += (s, a) => {
                // With 3 employers this is 6 * 3 + 1 = 19 steps.
                _totalNumberOfSteps = (NumberOfStepsPerEmployer * employers.Count) + 1; // + 1 for the WorkerCompleted step
                foreach (BigRedBookEmployer employer in employers) {
                    var databasePath = employer.Path;

                    try {
                        connection = new OleDbConnection(String.Format("Provider=VFPOLEDB;Data Source=" + databasePath + ";"));
                        connection.Open();
                    }
                    catch (Exception) {
                        if (connection != null) connection.Dispose();
                        if (Failed != null)
                            Failed.Invoke(this, new ItemEventArgs<string>("The file could not be opened. Please make sure it is not already in use and that it is a valid BigRed Book database file."));
                        // Stops the whole batch, not just this employer; employers after it are
                        // not imported and the completion summary is not reported.
                        return;
                    }

                    // Percentage counts only successful imports, so after 1 of 4 succeeds the next
                    // report is 25 even if others failed.
                    _worker.ReportProgress((int)Math.Floor(100D * _numberOfSuccessfulImports / employers.Count), new ProgressReport {
                        Message = "Importing '" + employer.Name.ToString() + "'.",
                        Step = _numberOfSuccessfulImports * NumberOfStepsPerEmployer
                    });

                    // Null means cancellation was seen between steps; the loop then stops below.
                    ImportedEmployer importedEmployer = ImportEmployer(connection);
                    if (importedEmployer != null) {
                        // Raised on the worker thread, unlike ProgressChanged, so handlers that
                        // touch the UI must marshal themselves.
                        if (EmployerImported != null) EmployerImported.Invoke(this, new ItemEventArgs<ImportedEmployer>(importedEmployer));
                        _numberOfSuccessfulImports++;
                    }

                    if (IsCancelled()) {
                        a.Cancel = true;
                        return;
                    }
                }

                _worker.ReportProgress(100, new ProgressReport {
                    Message = string.Format("{0} employer{1} successfully imported from your Big Red Book Payroll.",
                        _numberOfSuccessfulImports.ToWordString(true), _numberOfSuccessfulImports == 1 ? " was" : "s were"),
                    AdditionalInformation = _numberOfSuccessfulImports == 0 ? null : (_numberOfSuccessfulImports == 1 ? "It has" : "They have") + " been added to the list of employers in BrightPay. " + "If you have imported from the Previous Tax year all Employees have been set to Emergency basis and you will need to update your RPN before running payroll."
                });
            };
            // Runs on the thread that started the worker, so property change events raised here
            // reach UI bindings safely.
            _worker.ProgressChanged += (s, a) => {
                Progress = a.ProgressPercentage;
                var progressReport = a.UserState as ProgressReport;
                if (progressReport != null) {
                    if (progressReport.Message != null) Message = progressReport.Message;
                    if (progressReport.AdditionalInformation != null) AdditionalInformation = progressReport.AdditionalInformation;
                    // Resets the step counter to the start of the current employer so NextStep
                    // counts on from there.
                    if (progressReport.Step.HasValue) _currentStep = progressReport.Step.Value;
                }
                else {
                    // NextStep passes a bare string as user state, which only updates
                    // AdditionalInformation.
                    var currentStepInfo = a.UserState as string;
                    if (currentStepInfo != null) AdditionalInformation = currentStepInfo;
                }

            };
            _worker.RunWorkerCompleted += (s, a) => {
                // Throws if the first employer's connection failed to open, because it was already
                // disposed and may be null when construction itself threw.
                connection.Close();
                connection.Dispose();
                if (a.Error != null) {
                    if (Failed != null) Failed.Invoke(this, new ItemEventArgs<string>(a.Error.Message));
                }
                else if (a.Cancelled && Cancelled != null) {
                    Cancelled.Invoke(this, EventArgs.Empty);
                }
            };
            _worker.RunWorkerAsync();
        }

        private ImportedEmployer ImportEmployer(OleDbConnection connection) {
            // Year-to-date totals imply continuing mid-year; otherwise the employer starts at the
            // beginning of the year.
            var employer = (_importYearToDateTotals == false) ? new Employer {
                Profile = EmployerProfile.StartOfYear
            } : new Employer {
                Profile = EmployerProfile.ContinueMidYear
            };

            var employees = new List<Employee>();

            ImportEmployer(connection, employer);
            if (!NextStep("Importing employer...")) return null;

            ImportEmployees(connection, employees);
            if (!NextStep("Importing employees...")) return null;

            foreach (var employee in employees) {
                // Each employee is given the full list, so this must run after all employees are
                // loaded.
                employee.OnImportFromExternalSource(employees);
            }

            // Name is stripped of characters invalid in file names; GetSequentialPath is given a
            // start of 1 so an existing file with this name is not overwritten.
            var path = (FileUtilities.GetSequentialPath(Path.Combine(_importToPath, FileUtilities.RemoveInvalidFilenameCharacters(employer.Name, "") + @"." + "bpie26"), 1));
            Entities.CreateDataFile(path, employer, null, null, null, null, null, null, null, null, null, employees, null);

            return new ImportedEmployer(path, employer.Name, employer.EmployerRegistrationNumber);
        }
        /// <summary>
        /// Reads every employee row, skipping those who left before the start of the payroll
        /// calendar, then optionally loads each one's year-to-date totals by works number.
        /// </summary>
        private void ImportEmployees(OleDbConnection connection, List<Employee> employees) {
            OleDbCommand command;

            command = connection.CreateCommand();
            command.CommandText = string.Format(@"SELECT 
                                                    EMPL_ID,           
                                                    EMPNO,
                                                    FNAME,
                                                    LNAME,
                                                    RSINO,
                                                    ADDR1,
                                                    ADDR2,
                                                    ADDR3,
                                                    COUNTY,
                                                    POSTCODE,
                                                    PAYPERIOD,
                                                    ATAXCREDIT,
                                                    ACUTOFF1,
                                                    STARTDATE,
                                                    DOB,
                                                    FINISHDATE,
                                                    PHONE,
                                                    TAXBASIS,
                                                    EXTFMUSC,
                                                    AUCUTOF1,
                                                    AUCUTOF2,
                                                    AUCUTOF3,
                                                    USCRATE1,
                                                    USCRATE2,
                                                    USCRATE3,
                                                    USCRATE4,
                                                    PAYMETHOD,
                                                    BANKNAME,
                                                    ACCNAME,
                                                    ACCNO,
                                                    SORTCODE,
                                                    CSO_CATE,
                                                    CSO_TYPE,
                                                    HRSFACT,
                                                    EMAIL_GEN,
                                                    EMAIL_PS,
                                                    DIRECTOR

                                                    FROM Employee");

            using (OleDbDataReader dr = command.ExecuteReader()) {

                while (dr.Read()) {
                    var employee = new Employee {
                        AnnualLeaveEntitlementCalculationMethod = AnnualLeaveEntitlementCalculationMethod.NumberOfDaysPerYear,
                        IsMondayWorked = true,
                        IsTuesdayWorked = true,
                        IsWednesdayWorked = true,
                        IsThursdayWorked = true,
                        IsFridayWorked = true,
                        LeaveYearStartDay = 1,
                        NumberOfAnnualLeaveDaysInYear = 20,

                        PaymentCalculationMethod = PaymentCalculationMethod.Periodly
                    };

                    if (!String.IsNullOrEmpty(dr["EMPL_ID"].ToString()))
                        employee.EmploymentId = dr["EMPL_ID"].ToString().Trim();
                    employee.WorksNumber = dr["EMPNO"].ToString().Trim();
                    employee.Name = dr["FNAME"].ToString().Trim();
                    employee.Surname = dr["LNAME"].ToString().Trim();
                    employee.AddressLine1 = dr["ADDR1"].ToString().Trim();
                    employee.AddressLine2 = dr["ADDR2"].ToString().Trim();
                    employee.AddressLine3 = dr["ADDR3"].ToString().Trim();
                    employee.AddressLine4 = dr["COUNTY"].ToString().Trim();
                    employee.Eircode = dr["POSTCODE"].ToString().Trim();
                    // Not trimmed, so padded codes match none of the branches and PeriodTypeId is
                    // left unset.
                    string payperiod = dr["PAYPERIOD"].ToString();
                    if (payperiod == "W")
                        employee.PeriodTypeId = PeriodTypeId.Week;
                    else if (payperiod == "M")
                        employee.PeriodTypeId = PeriodTypeId.Month;
                    else if (payperiod == "F")
                        employee.PeriodTypeId = PeriodTypeId.Fortnight;

                    string startDate = dr["STARTDATE"].ToString();
                    if (!String.IsNullOrEmpty(startDate) && startDate != _defaultDate)
                        employee.StartDate = System.Convert.ToDateTime(startDate);

                    string leaveDate = dr["FINISHDATE"].ToString();
                    if (leaveDate == _defaultDate)
                        leaveDate = null;
                    // A null leave date passes this test and Convert.ToDateTime(null) yields
                    // DateTime.MinValue, which becomes the LeaveDate.
                    if (String.IsNullOrEmpty(leaveDate) || !(System.Convert.ToDateTime(leaveDate) < Belvovan.IE.Workings.Constants.StartOfPayrollCalendar)) {
                        employee.LeaveDate = System.Convert.ToDateTime(leaveDate);

                        string paymethod = dr["PAYMETHOD"].ToString();
                        if (paymethod == "D")
                            employee.PaymentMethod = PaymentMethod.CreditTransfer;
                        else
                            employee.PaymentMethod = PaymentMethod.Cash;
                        // Default subclass; directors flagged Y are switched to S below.
                        employee.PrsiSubClassName = "A";
                        string dob = dr["DOB"].ToString();
                        if (!String.IsNullOrEmpty(dob))
                            employee.DateOfBirth = System.Convert.ToDateTime(dob);
                        string director = dr["DIRECTOR"].ToString();
                        if (director == "Y") {
                            employee.PrsiSubClassName = "S";
                            employee.Directorship = Directorship.Proprietary;
                        }
                        employee.PpsNumber = dr["RSINO"].ToString().Trim();
                        employee.PaymentBankSortCode = dr["SORTCODE"].ToString().Trim();
                        employee.PaymentBankAccountNumber = dr["ACCNO"].ToString().Trim();
                        employee.PaymentBankAccountName = dr["ACCNAME"].ToString().Trim();
                        employee.PaymentBankBranch = dr["BANKNAME"].ToString().Trim();
                        string genEmail = dr["EMAIL_GEN"].ToString().Trim();
                        if (!String.IsNullOrEmpty(genEmail))
                            employee.EmailAddresses.Add(new EmailAddress { Value = genEmail, IsPrimary = true, Type = "Work" });
                        // EMAIL_PS is stored as the document password for the employee's emailed
                        // documents.
                        employee.DocumentPassword = dr["EMAIL_PS"].ToString().Trim();
                        string phone = dr["PHONE"].ToString().Trim();
                        if (!String.IsNullOrEmpty(phone))
                            employee.PhoneNumbers.Add(new PhoneNumber { Value = phone, IsPrimary = true, Type = "Mobile" });
                        if (_importYearToDateTotals) {
                            string taxBasis = dr["TAXBASIS"].ToString();
                            if (taxBasis == "C")
                                employee.CalculationBasis = CalculationBasis.Cumulative;
                            else if (taxBasis == "E")
                                employee.CalculationBasis = CalculationBasis.Emergency;
                            else if (taxBasis == "W")
                                employee.CalculationBasis = CalculationBasis.WeekOne;
                            // Convert.ToDecimal throws on DBNull, so a missing figure here fails
                            // the whole worker.
                            employee.AnnualPayeCutOffPoint = System.Convert.ToDecimal(dr["ACUTOFF1"]);
                            employee.AnnualPayeCredit = System.Convert.ToDecimal(dr["ATAXCREDIT"]);
                            employee.AnnualUscCutOffPoint1 = System.Convert.ToDecimal(dr["AUCUTOF1"]);
                            employee.AnnualUscCutOffPoint2 = System.Convert.ToDecimal(dr["AUCUTOF2"]);
                            employee.AnnualUscCutOffPoint3 = System.Convert.ToDecimal(dr["AUCUTOF3"]);
                            if (payperiod == "M") {
                                // Credit and cut-off columns are crossed here: the period credit
                                // comes from ACUTOFF1 and the period cut-off from ATAXCREDIT,
                                // unlike the annual lines above. 12 periods a year; 40000 / 12
                                // gives about 3333.33.
                                employee.PeriodPayeCredit = (System.Convert.ToDecimal(dr["ACUTOFF1"]) / 12);
                                employee.PeriodPayeCutOffPoint = (System.Convert.ToDecimal(dr["ATAXCREDIT"]) / 12);
                                employee.PeriodUscCutOffPoint1 = (System.Convert.ToDecimal(dr["AUCUTOF1"]) / 12);
                                employee.PeriodUscCutOffPoint2 = (System.Convert.ToDecimal(dr["AUCUTOF2"]) / 12);
                                employee.PeriodUscCutOffPoint3 = (System.Convert.ToDecimal(dr["AUCUTOF3"]) / 12);
                            }
                            else if (payperiod == "W") {
                                // 52 weekly periods, crossed the same way as the monthly branch.
                                employee.PeriodPayeCredit = (System.Convert.ToDecimal(dr["ACUTOFF1"]) / 52);
                                employee.PeriodPayeCutOffPoint = (System.Convert.ToDecimal(dr["ATAXCREDIT"]) / 52);
                                employee.PeriodUscCutOffPoint1 = (System.Convert.ToDecimal(dr["AUCUTOF1"]) / 52);
                                employee.PeriodUscCutOffPoint2 = (System.Convert.ToDecimal(dr["AUCUTOF2"]) / 52);
                                employee.PeriodUscCutOffPoint3 = (System.Convert.ToDecimal(dr["AUCUTOF3"]) / 52);
                            }
                            else if (payperiod == "F") {
                                // 26 fortnightly periods, crossed the same way as the monthly
                                // branch.
                                employee.PeriodPayeCredit = (System.Convert.ToDecimal(dr["ACUTOFF1"]) / 26);
                                employee.PeriodPayeCutOffPoint = (System.Convert.ToDecimal(dr["ATAXCREDIT"]) / 26);
                                employee.PeriodUscCutOffPoint1 = (System.Convert.ToDecimal(dr["AUCUTOF1"]) / 26);
                                employee.PeriodUscCutOffPoint2 = (System.Convert.ToDecimal(dr["AUCUTOF2"]) / 26);
                                employee.PeriodUscCutOffPoint3 = (System.Convert.ToDecimal(dr["AUCUTOF3"]) / 26);
                            }
                            string extmpUsc = dr["EXTFMUSC"].ToString();
                            if (extmpUsc == "Y")
                                employee.UscStatus = UscStatus.Exempt;
                            else
                                employee.UscStatus = UscStatus.Ordinary;
                        }
                        else employee.CalculationBasis = CalculationBasis.Emergency;
                        string cso_label = dr["CSO_CATE"].ToString();
                        if (cso_label == "M")
                            employee.CsoRole = CsoRole.ManagerOrProfessional;
                        else if (cso_label == "C")
                            employee.CsoRole = CsoRole.ClericalOrSalesOrService;
                        else if (cso_label == "O")
                            employee.CsoRole = CsoRole.Other;
                        string cso_level = dr["CSO_TYPE"].ToString();
                        if (cso_level == "F")
                            employee.CsoJobType = CsoJobType.FullTime;
                        else if (cso_level == "P")
                            employee.CsoJobType = CsoJobType.PartTime;
                        else
                            employee.CsoJobType = CsoJobType.TraineeOrApprentice;

                        employee.CsoHoursPerWeek = System.Convert.ToDecimal(dr["HRSFACT"]);
                        employee.CsoIsMinimumWage = false;
                        employees.Add(employee);
                    }
                }
                dr.Close();

            }
            foreach (Employee employee in employees) {
                if (_importYearToDateTotals) {
                    command.CommandText = String.Format(@"SELECT
                                                        EMPNO,
                                                        GP_TODATE,
                                                        EE_RSI_TD,
                                                        ER_RSI_TD,
                                                        NETPAYTD,
                                                        CUMTXPD,
                                                        CUMPDLEVY,
                                                        LPT_PAID,
                                                        PRD_AMT,
                                                        BIK_AMT,
                                                        PRSA_EE,
                                                        PRSA_ER,
                                                        INSWEEKS,
                                                        PRSICLASS

                                                        FROM Payment
                                                        WHERE EMPNO = ?");
                    command.Parameters.Clear();
                    decimal worksNumber;
                    // EMPNO is matched as a number when the works number parses as one, else as
                    // text, so the parameter type follows the column's likely storage.
                    command.Parameters.AddWithValue("?", decimal.TryParse(employee.WorksNumber, out worksNumber) ? (object)worksNumber : employee.WorksNumber);
                    using (OleDbDataReader dr = command.ExecuteReader()) {
                        // Only the first Payment row per employee is used; further rows for the
                        // same EMPNO are ignored.
                        if (dr.Read()) {
                            // Column 0 is EMPNO; a null key means no usable totals row.
                            if (dr.GetValue(0) != DBNull.Value) {
                                GetDataReaderFieldValue(dr, "GP_TODATE", employee, "StartingCumulativeGrossPay");
                                GetDataReaderFieldValue(dr, "CUMTXPD", employee, "StartingCumulativePaye");
                                GetDataReaderFieldValue(dr, "EE_RSI_TD", employee, "StartingCumulativeEmployeePrsi");
                                GetDataReaderFieldValue(dr, "ER_RSI_TD", employee, "StartingCumulativeEmployerPrsi");
                                GetDataReaderFieldValue(dr, "CUMPDLEVY", employee, "StartingCumulativeUsc");
                                GetDataReaderFieldValue(dr, "NETPAYTD", employee, "StartingCumulativeNetPay");
                                GetDataReaderFieldValue(dr, "PRSA_EE", employee, "StartingCumulativeEmployeePension");
                                GetDataReaderFieldValue(dr, "PRSA_ER", employee, "StartingCumulativeEmployerPension");
                                // Gross pay to date seeds every taxable-pay cumulative as well,
                                // since no separate figures are read.
                                GetDataReaderFieldValue(dr, "GP_TODATE", employee, "StartingCumulativePensionablePay");
                                GetDataReaderFieldValue(dr, "GP_TODATE", employee, "StartingCumulativePayeablePay");
                                GetDataReaderFieldValue(dr, "GP_TODATE", employee, "StartingCumulativeEmployeePrsiablePay");
                                GetDataReaderFieldValue(dr, "GP_TODATE", employee, "StartingCumulativeEmployerPrsiablePay");
                                GetDataReaderFieldValue(dr, "GP_TODATE", employee, "StartingCumulativeUscablePay");
                                GetDataReaderFieldValue(dr, "BIK_AMT", employee, "StartingCumulativeNotionalPay");
                                GetDataReaderFieldValue(dr, "GP_TODATE", employee, "StartingCumulativeAscablePay");
                                GetDataReaderFieldValue(dr, "PRD_AMT", employee, "StartingCumulativeAsc");
                                GetDataReaderFieldValue(dr, "LPT_PAID", employee, "StartingCumulativeLpt");
                                if (!String.IsNullOrEmpty(dr["INSWEEKS"].ToString()))
                                    employee.StartingCumulativePrsiClasses.Add(new StartingCumulativePrsiClass { NumberOfWeeks = System.Convert.ToInt32(dr["INSWEEKS"]), PrisSubclass = dr["PRSICLASS"].ToString() });
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Fills the employer from the first Account row; with no rows the indexer throws after
        /// Read returns false.
        /// </summary>
        private void ImportEmployer(OleDbConnection connection, Employer employer) {

            OleDbCommand command;

            command = connection.CreateCommand();
            command.CommandText = String.Format(@"Select 
                                                            CONAME,
                                                            ADDR1, 
                                                            ADDR2, 
                                                            ADDR3,           
                                                            PHONENO, 
                                                            POSTCODE,
                                                            EMPREGNO,      
                                                            COMPEMAIL             

                                                            FROM Account");

            OleDbDataReader dr = command.ExecuteReader();
            dr.Read();
            employer.Name = dr["CONAME"].ToString().Trim();
            employer.AddressLine1 = dr["ADDR1"].ToString().Trim();
            employer.AddressLine2 = dr["ADDR2"].ToString().Trim();
            employer.AddressLine3 = dr["ADDR3"].ToString().Trim();
            employer.EmployerRegistrationNumber = dr["EMPREGNO"].ToString().Trim();
            employer.Eircode = dr["POSTCODE"].ToString().Trim();
            employer.PayslipEmailReplyTo = dr["COMPEMAIL"].ToString().Trim();
            employer.RevenueContactPhoneNumber = dr["PHONENO"].ToString().Trim();

        }
        /// <summary>
        /// Returns false once cancellation is pending, which makes ImportEmployer give up on the
        /// current employer without writing a file.
        /// </summary>
        private bool NextStep(string info) {
            if (IsCancelled()) return false;
            if (_sleepBetweenSteps > 0) Thread.Sleep(_sleepBetweenSteps);
            // Pre-increment so each step advances the count before the percentage is computed; 7
            // of 19 steps gives floor(700 / 19) = 36.
            _worker.ReportProgress(GetPercentage(_totalNumberOfSteps, ++_currentStep), info);
            return true;
        }

        /// <summary>
        /// Copies one reader column onto a named property through reflection. Returns false when
        /// the column is absent or null; a missing property is silently skipped but still returns
        /// true.
        /// </summary>
        private static bool GetDataReaderFieldValue(System.Data.Common.DbDataReader reader, string fieldName, object target, string propertyName, Func<object, object> conversionFunction = null) {
            var fieldFound = false;
            for (int x = 0; x < reader.FieldCount; x++) {
                if (string.Compare(reader.GetName(x), fieldName, StringComparison.OrdinalIgnoreCase) == 0) {
                    fieldFound = true;
                    break;
                }
            }
            if (!fieldFound) {
                Console.WriteLine("WARNING: '{0}' field does not exist in data reader.", fieldName);
                return false;
            }

            var value = reader[fieldName];
            if (value == null || value is DBNull) return false;
            if (conversionFunction != null) value = conversionFunction(value);  // convert if conversion function provided
            var propertyInfo = target.GetType().GetProperty(propertyName);
            if (propertyInfo != null) {
                // special case for long and Nullable<long>
                if (propertyInfo.PropertyType == typeof(long) || propertyInfo.PropertyType == typeof(long?)) {
                    if (value is int) {
                        propertyInfo.SetValue(target, System.Convert.ToInt64((int)value), null);
                    }
                    else {
                        // Unboxing cast, so a value boxed as any type other than long or int
                        // throws here.
                        propertyInfo.SetValue(target, (long)value, null);
                    }
                }
                else {
                    propertyInfo.SetValue(target, Convert(value, propertyInfo.PropertyType), null);
                }
            }
            return true;
        }
        /// <summary>
        /// Converts to the target type, unwrapping Nullable first, and stamps DateTime results as
        /// UTC without shifting the clock time.
        /// </summary>
        private static object Convert(object source, Type destinationType) {
            if (destinationType.IsGenericType && destinationType.GetGenericTypeDefinition() == typeof(Nullable<>)) {
                if (source == null) return null; // return null if this is a nullable type with no value
                destinationType = Nullable.GetUnderlyingType(destinationType); // get underlying type if type is nullable and has value
            }

            object convertedValue = System.Convert.ChangeType(source, destinationType);
            if (convertedValue is DateTime && ((DateTime)convertedValue).Kind != DateTimeKind.Utc)
                convertedValue = DateTime.SpecifyKind((DateTime)convertedValue, DateTimeKind.Utc); // force DateTime to be UTC

            return convertedValue;
        }
        private bool IsCancelled() {
            return _worker != null && _worker.CancellationPending;
        }
        /// <summary>
        /// Floors, so 100 is reached only when step equals numberOfSteps.
        /// </summary>
        private static int GetPercentage(int numberOfSteps, int step) {
            return (int)Math.Floor((step * 100D) / numberOfSteps);
        }
        /// <summary>
        /// Throws if called before ImportEmployers has created the worker.
        /// </summary>
        public bool Cancel() {
            if (_worker.IsBusy) {
                _worker.CancelAsync();
                return true;
            }
            return false;
        }
        #endregion

        #region Handlers
        private void OnPropertyChanging(string propertyName) {
            if (PropertyChanging != null) {
                PropertyChanging.Invoke(this, new PropertyChangingEventArgs(propertyName));
            }
        }
        private void OnPropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Disposal
        /// <summary>
        /// Deletes ImportFilePath, which GetEmployers treats as a folder; File.Delete does not
        /// remove a folder, and any error is swallowed.
        /// </summary>
        public void Dispose() {
            try { File.Delete(ImportFilePath); }
            catch {
                // ignored
            }
        }
        #endregion

        #region Nested Classes
        /// <summary>
        /// User state for ProgressChanged; null members leave the matching property unchanged.
        /// </summary>
        private class ProgressReport {
            public string Message { get; set; }
            public string AdditionalInformation { get; set; }

            public int? Step { get; set; }
        }
        #endregion
    }
}
