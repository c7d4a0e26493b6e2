/*
 * Reads one company's employee records from an OLE DB source into new Employee objects, then fills
 * in each one from its Wages rows. ReadEmployees maps each Employee column onto a property through
 * GetDataReaderFieldValue, which finds the column by name, skips NULLs and passes the rest to
 * convert. After that reader is closed, it runs five queries per employee: summed totals, weeks
 * per PRSI class, highest period numbers, latest pay date and one PRSI class. It then derives a
 * pension entry from the sums. Results go into the caller's list; the small classes at the end are
 * the elements of the per-employee lists.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.Reflection;

namespace Belvovan.CollsoftTPMImport
{
    /// <summary>
    /// One employee as built by ReadEmployees from the Employee and Wages tables. A property whose
    /// column is NULL or absent keeps its default: null for strings, nullable dates and lists, 0
    /// for numbers and false for flags.
    /// </summary>
    class Employee
    {
        public string Guid { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PPSN { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressLine4 { get; set; }
        /// <summary>
        /// Nullable, so a NULL DOB stays null; a present date passes through convert, which labels
        /// it UTC without shifting its clock time.
        /// </summary>
        public DateTime? DOB { get; set; }
        public string TelePhone { get; set; }
        public string BankAcNo { get; set; }
        public string SortCode { get; set; }
        public string BankName { get; set; }
        public string Branch { get; set; }
        /// <summary>
        /// Holds the query's text ('Cumulative', 'W1/M1' or 'Emer'), not the stored code, because
        /// the IIF alias is the later column with this name.
        /// </summary>
        public string TaxBasis { get; set; }

        public bool isTerminated { get; set; }
        public DateTime? DateofLeaving { get; set; }
        public decimal AnnualTaxCredit { get; set; }
        public decimal MonthlyTaxCredit { get; set; }
        public decimal WeeklyTaxCredit { get; set; }
        public decimal AnnualCutOff { get; set; }
        public decimal MonthlyCutOff { get; set; }
        public decimal WeeklyCutOff { get; set; }

        /// <summary>
        /// Holds the IIF text such as 'Weekly' or 'Monthly'; the last-period step compares it with
        /// exactly 'Monthly', so changing that SQL text changes which period number is kept.
        /// </summary>
        public string PayFrequency { get; set; }
        public string PayMethod { get; set; }
        public DateTime? StartDate { get; set; }
        public decimal P45Gross { get; set; }
        public decimal p45Tax { get; set; }
        public decimal p45USCGross { get; set; }
        public decimal p45USC { get; set; }
        /// <summary>
        /// Never read from a column: it is set to true only when the PRSI class picked from Wages
        /// is S0 or S1, and otherwise stays false.
        /// </summary>
        public bool IsDirector { get; set; }
        public string WorksNo { get; set; }
        public string Email { get; set; }
        public string EmailPass { get; set; }
        public bool DeductPRD { get; set; }
        public decimal USCCOP_1_A { get; set; }
        public decimal USCCOP_2_A { get; set; }
        public decimal USCCOP_3_A { get; set; }
        /// <summary>
        /// The USC rates are percentages because the query multiplies the stored value by 100.
        /// UscRate3 and UscRate4 are nullable because they are set to null when USCCOP_2_A or
        /// USCCOP_3_A, respectively, is 0.
        /// </summary>
        public decimal UscRate1 { get; set; }
        public decimal UscRate2 { get; set; }
        public decimal? UscRate3 { get; set; }
        public decimal? UscRate4 { get; set; }
        public bool isUSCExempt { get; set; }
        public bool isPAYEExempt { get; set; }
        public decimal LPTAmount { get; set; }
        public string PensionType { get; set; }
        /// <summary>
        /// EEPension, ERPension, EEPrsa and ERPrsa are sums over all Wages rows, filled in the
        /// totals step, and they decide which Pension entry, if any, is created.
        /// </summary>
        public decimal EEPension { get; set; }
        public decimal ERPension { get; set; }
        public decimal EEPrsa { get; set; }
        public decimal ERPrsa { get; set; }
        /// <summary>
        /// Each YTD value is a SUM over every Wages row of the employee, with no date filter; when
        /// there are no rows the sums are NULL and the values stay 0.
        /// </summary>
        public decimal YTDGross { get; set; }
        public decimal YTDTax { get; set; }
        public decimal YTDPrsiEE { get; set; }
        public decimal YTDPrsiER { get; set; }
        public decimal YTDUsc { get; set; }
        public decimal YTDNet { get; set; }
        public decimal YTDPensionablePay { get; set; }
        public decimal YTDPAYEableGross { get; set; }
        public decimal YTDPRSIableGross { get; set; }
        public decimal YTDPRSIableERGross { get; set; }
        public decimal YTDUscableGross { get; set; }
        public decimal YTDPRD { get; set; }
        public decimal YTDLPT { get; set; }
        public decimal YTDBIK { get; set; }
        public decimal YTDIllnessBenefit { get; set; }
        /// <summary>
        /// CSOEmployeeType is derived from EHECSGrade and CSOEmployeeClass from EHECSEmployeeType;
        /// the query turns both codes into text such as 'Clerical' or 'Part Time'.
        /// </summary>
        public string CSOEmployeeType { get; set; }
        public string CSOEmployeeClass { get; set; }
        public string CSOMinWage { get; set; }
        /// <summary>
        /// Sum of Wages.NumWeeks, brought to Int32 by Convert.ChangeType in convert, whatever
        /// numeric type the provider returns for the sum.
        /// </summary>
        public Int32 TotalInsurableWeeks { get; set; }

        /// <summary>
        /// One entry per distinct non-NULL PRSI class in Wages, with its summed weeks; stays null,
        /// not empty, when no such rows exist.
        /// </summary>
        public List<StartingCumulativePrsiClass> StartingCumulativePrsiClasses { get; set; }
        /// <summary>
        /// Gets one entry per employee, since the MAX query without GROUP BY returns a single row;
        /// the value is a month or week number depending on PayFrequency.
        /// </summary>
        public List<LastPeriodProcessed> LastPeriodProcessed { get; set; }
        /// <summary>
        /// Filled from the newest PayDate in Wages; stays null when the employee has no Wages rows.
        /// </summary>
        public List<LastPayrollDate> LastPayrollDate { get; set; }
        /// <summary>
        /// Holds the PRSI class that sorts last by its text, not the most recently used one; stays
        /// null when the employee has no Wages rows.
        /// </summary>
        public List<PRSIClass> PRSIClass { get; set; }
        /// <summary>
        /// At most one entry, of type 'RBS' or 'PRSA'; stays null in every other case, for example
        /// when EEPension and EEPrsa are both positive or both 0.
        /// </summary>
        public List<Pension> Pensions { get; set; }


        /// <summary>
        /// Appends one new Employee per row whose CompanyGUID equals guids, then enriches every
        /// employee in the list, including any the caller added earlier. The instance this is
        /// called on is not filled in. The connection must already be open, and employees must not
        /// be null.
        /// </summary>
        public void ReadEmployees(OleDbConnection connection, List<Employee> employees, string guids)
        {
            var cmd = connection.CreateCommand();
            // Each IIF turns a stored code into text, e.g. PayFrequency -1 becomes 'Weekly' and 2
            // becomes '4- Weekly'. EHECSMinimumWage gives 'AtOrBelow' only for -1 and 'Above' for
            // any other code, 0 included. The USC rates are multiplied by 100, so a stored 0.02
            // arrives as 2.
            cmd.CommandText = @"Select Employee.EmployeeGUID,
                                                    Employee.Firstname,
                                                    Employee.Surname,
                                                    Employee.PPS,
                                                    Employee.DOB,
                                                    Employee.Addr1,
                                                    Employee.Addr2,
                                                    Employee.Addr3,
                                                    Employee.Addr4,
                                                    Employee.Tel,
                                                    Employee.Bank,
                                                    Employee.AccountName,
                                                    Employee.BankACNO,
                                                    Employee.SortCode,
                                                    Employee.Branch,
                                                    Employee.TaxBasis,
                                                    Employee.Terminated,
                                                    Employee.Ceased,
                                                    Employee.TFAAnnual,
                                                    Employee.TFAMonthly,
                                                    Employee.TFAWeekly,
                                                    Employee.CutOffAnnual,
                                                    Employee.CutOffMonthly,
                                                    Employee.CutOffWeekly, 
                                                    Employee.EmpExempt,
                                                    Employee.MedicalCard,
                                                    Employee.PayFrequency,
                                                    Employee.PayMethod,
                                                    Employee.Commenced,
                                                    Employee.PrevGross,
                                                    Employee.PrevTax,
                                                    Employee.PrevUSCPay,
                                                    Employee.PrevUSC,
                                                    Employee.PRSIClass,
                                                    Employee.WorksNo,
                                                    Employee.Email,
                                                    Employee.EmailPwd,
                                                    Employee.DeductPRD,
                                                    Employee.PRDCalcMethod,
                                                    Employee.USCCOP_1_A,
                                                    Employee.USCCOP_2_A,
                                                    Employee.USCCOP_3_A,
                                                    (Employee.USCRate1*100) AS UscRate1,
                                                    (Employee.USCRate2*100) AS UscRate2,
                                                    (Employee.USCRate3*100) AS UscRate3,
                                                    (Employee.USCRate4*100) AS UscRate4,
                                                    Employee.USCExempt,
                                                    Employee.PAYEExempt,
                                                    Employee.MarginalRelief,
                                                    Employee.EHECSGrade, 
                                                    Employee.EHECSEmployeeType,
                                                    Employee.EHECSMinimumWage, 
                                                    Employee.EHECSHoursPerWeek, 
                                                    Employee.LPT,
                                                    Employee.BIC,
                                                    Employee.IBAN,
                                                    Employee.Nationality,
                                                    Employee.StartLPT,
                                                    

                                                    IIF(Employee.PayMethod = 0, 'Cheque' , IIF(Employee.PayMethod = 2, 'Credit Transfer', IIF(Employee.PayMethod = 1, 'Cash', ))) AS PayMethod,
                                                    IIF(PayFrequency = -1, 'Weekly', IIF(PayFrequency = 0, 'Monthly', IIF(PayFrequency = 1, 'Fortnightly',  IIF(PayFrequency = 2, '4- Weekly', )))) AS PayFrequency,
                                                    IIF(Employee.TaxBasis = 0, 'Cumulative', IIF(Employee.TaxBasis = 1, 'W1/M1', IIF(Employee.TaxBasis = 2, 'Emer', ))) AS TaxBasis,
                                                    IIF(Employee.EHECSGrade = 0, 'Other', IIF(Employee.EHECSGrade = 1, 'Clerical', IIF(Employee.EHECSGrade = 2, 'Manager', ))) AS CSOEmployeeType,
                                                    IIF(Employee.EHECSEmployeeType = 0, 'Full Time', IIF(Employee.EHECSEmployeeType = 1, 'Part Time', IIF(Employee.EHECSEmployeeType = 2, 'Apprentice', IIF(Employee.EHECSEmployeeType = 3, 'Other', IIF(Employee.EHECSEmployeeType = 4, 'Excluded'))))) AS CSOEmployeeClass,
                                                    IIF(Employee.EHECSMinimumWage = -1, 'AtOrBelow','Above' ) AS CSOMinWage

                                                    From Employee
                                                        
                                                    WHERE Employee.CompanyGUID = ?";
            // OLE DB binds ? placeholders by position, so the parameter name is ignored and the
            // order of AddWithValue calls must follow the order of the ? marks. A null guids is
            // replaced with an empty string so that a value is always bound.
            cmd.Parameters.AddWithValue("@CompanyGUID", guids ?? string.Empty);
            using (OleDbDataReader reader = cmd.ExecuteReader())
            {
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        // Each row gets a fresh object; properties whose column is NULL keep their
                        // defaults, because GetDataReaderFieldValue returns without setting them.
                        var employee = new Employee();

                        // Field names are matched without regard to case. If two columns have
                        // the same name, the last of them is read.
                        GetDataReaderFieldValue(reader, "EmployeeGUID", employee, nameof(Guid));
                        GetDataReaderFieldValue(reader, "Firstname", employee, nameof(FirstName));
                        GetDataReaderFieldValue(reader, "Surname", employee, nameof(LastName));

                        GetDataReaderFieldValue(reader, "Addr1", employee, nameof(AddressLine1));
                        GetDataReaderFieldValue(reader, "Addr2", employee, nameof(AddressLine2));
                        GetDataReaderFieldValue(reader, "Addr3", employee, nameof(AddressLine3));
                        GetDataReaderFieldValue(reader, "Addr4", employee, nameof(AddressLine4));

                        GetDataReaderFieldValue(reader, "DOB", employee, nameof(DOB));
                        GetDataReaderFieldValue(reader, "PPS", employee, nameof(PPSN));
                        GetDataReaderFieldValue(reader, "Tel", employee, nameof(TelePhone));
                        GetDataReaderFieldValue(reader, "BankACNO", employee, nameof(BankAcNo));
                        GetDataReaderFieldValue(reader, "SortCode", employee, nameof(SortCode));
                        GetDataReaderFieldValue(reader, "Bank", employee, nameof(BankName));
                        GetDataReaderFieldValue(reader, "Branch", employee, nameof(Branch));
                        GetDataReaderFieldValue(reader, "Terminated", employee, nameof(isTerminated));
                        // The SELECT returns TaxBasis twice, first the raw code and then the IIF
                        // text; the later column wins, so the property gets e.g. 'W1/M1' for code
                        // 1. PayFrequency and PayMethod below are read the same way.
                        GetDataReaderFieldValue(reader, "TaxBasis", employee, nameof(TaxBasis));
                        GetDataReaderFieldValue(reader, "Ceased", employee, nameof(DateofLeaving));
                        GetDataReaderFieldValue(reader, "TFAAnnual", employee, nameof(AnnualTaxCredit));
                        GetDataReaderFieldValue(reader, "TFAMonthly", employee, nameof(MonthlyTaxCredit));
                        GetDataReaderFieldValue(reader, "TFAWeekly", employee, nameof(WeeklyTaxCredit));
                        GetDataReaderFieldValue(reader, "CutOffAnnual", employee, nameof(AnnualCutOff));
                        GetDataReaderFieldValue(reader, "CutOffMonthly", employee, nameof(MonthlyCutOff));
                        GetDataReaderFieldValue(reader, "CutOffWeekly", employee, nameof(WeeklyCutOff));
                        GetDataReaderFieldValue(reader, "PayFrequency", employee, nameof(PayFrequency));
                        GetDataReaderFieldValue(reader, "PayMethod", employee, nameof(PayMethod));
                        GetDataReaderFieldValue(reader, "Commenced", employee, nameof(StartDate));
                        GetDataReaderFieldValue(reader, "PrevGross", employee, nameof(P45Gross));
                        GetDataReaderFieldValue(reader, "PrevTax", employee, nameof(p45Tax));
                        GetDataReaderFieldValue(reader, "PrevUSCPay", employee, nameof(p45USCGross));
                        GetDataReaderFieldValue(reader, "PrevUSC", employee, nameof(p45USC));
                        GetDataReaderFieldValue(reader, "WorksNo", employee, nameof(WorksNo));
                        GetDataReaderFieldValue(reader, "Email", employee, nameof(Email));
                        GetDataReaderFieldValue(reader, "EmailPwd", employee, nameof(EmailPass));
                        GetDataReaderFieldValue(reader, "DeductPRD", employee, nameof(DeductPRD));
                        GetDataReaderFieldValue(reader, "USCCOP_1_A", employee, nameof(USCCOP_1_A));
                        GetDataReaderFieldValue(reader, "USCCOP_2_A", employee, nameof(USCCOP_2_A));
                        GetDataReaderFieldValue(reader, "USCCOP_3_A", employee, nameof(USCCOP_3_A));  
                        // These rates arrive already multiplied by 100; UscRate1 and UscRate2 are
                        // read unconditionally.
                        GetDataReaderFieldValue(reader, "UscRate1", employee, nameof(UscRate1));
                        GetDataReaderFieldValue(reader, "UscRate2", employee, nameof(UscRate2));
                        // UscRate3 is kept only when the USCCOP_2_A amount read just above is
                        // non-zero, so this check must stay after that read. Example: USCCOP_2_A =
                        // 0 leaves UscRate3 null even if the column holds a rate, while USCCOP_2_A
                        // = 12000 with a stored rate of 0.045 gives 4.5. A NULL USCCOP_2_A counts
                        // as 0.
                        if (employee.USCCOP_2_A == 0)
                        {
                            employee.UscRate3 = null;
                        }
                        else
                        {
                            GetDataReaderFieldValue(reader, "UscRate3", employee, nameof(UscRate3));
                        }

                        // Same rule for the fourth rate, keyed on USCCOP_3_A; a NULL UscRate4
                        // column also leaves the property null even when the amount is non-zero.
                        if (employee.USCCOP_3_A == 0)
                        {
                            
                            employee.UscRate4 = null;
                        } else
                        {
                            GetDataReaderFieldValue(reader, "UscRate4", employee, nameof(UscRate4));
                        }
                        
                        GetDataReaderFieldValue(reader, "USCExempt", employee, nameof(isUSCExempt));
                        GetDataReaderFieldValue(reader, "PAYEExempt", employee, nameof(isPAYEExempt));
                        GetDataReaderFieldValue(reader, "LPT", employee, nameof(LPTAmount));
                        GetDataReaderFieldValue(reader, "CSOEmployeeType", employee, nameof(CSOEmployeeType));
                        GetDataReaderFieldValue(reader, "CSOEmployeeClass", employee, nameof(CSOEmployeeClass));
                        GetDataReaderFieldValue(reader, "CSOMinWage", employee, nameof(CSOMinWage));

                        employees.Add(employee);
                    }
                    // All employees are collected and this reader closed before the per-employee
                    // queries start on the same connection.
                    reader.Close();
                }
            }


            #region get special values

            // Loops over the whole list, so employees that were in it before this call are queried
            // as well; each one runs five Wages queries in turn.
            foreach (var employee in employees)
            {
                var ytdCommand = connection.CreateCommand();
                // An aggregate without GROUP BY returns exactly one row even when the employee has
                // no Wages rows; its sums are then NULL and the properties keep 0.
                ytdCommand.CommandText = @"Select
                                                    SUM(Wages.BasicPay) AS YTDGross,
                                                    SUM(Wages.Tax) AS YTDTax,
                                                    SUM(Wages.PRSIEE) AS YTDPRSIEE,
                                                    SUM(Wages.PRSIEM) AS YTDPRSIER,
                                                    SUM(Wages.IncomeLevy) AS YTDUSC,
                                                    SUM(Wages.Net) AS YTDNET,    
                                                    SUM(Wages.PensionablePay) AS YTDPensionablePay,
                                                    SUM(Wages.PaySubjectToTax) AS YTDPAYEableGross,
                                                    SUM(Wages.PaySubjectToPRSI) AS YTDPRSIableEEGross,
                                                    SUM(Wages.PaySubjectToPRSIER) AS YTDPRSIableERGross,
                                                    SUM(Wages.PaySubjectToIncomeLevy) AS YTDUSCableGross,
                                                    SUM(Wages.PRD) AS YTDPRD,
                                                    SUM(Wages.LPT) AS YTDLPT,
                                                    SUM(Wages.BIK) AS YTDBIK,
                                                    Sum(Wages.PensionEE) AS YTDPensionEE,
                                                    Sum(Wages.PensionER) AS YTDPensionER,
                                                    Sum(Wages.PRSAEE) AS YTDPrsaEE,
                                                    SUM(Wages.PRSAER) AS YTDPrsaER,
                                                    SUM(Wages.DisBenEE + Wages.DisBenER) AS YTDIllnessBenfit,
                                                    SUM(Wages.NumWeeks) AS YTDInsWeeks
                                                    FROM Wages
                                                    Where Wages.EmployeeGUID = ?";
                ytdCommand.Parameters.AddWithValue("@EmployeeGUID", employee.Guid ?? string.Empty);
                using (var rdr = ytdCommand.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        // Target properties are given as string literals, not nameof. GetProperty
                        // matches them with case, and a name that does not exist is skipped
                        // silently, so a renamed property would just stop being filled.
                        GetDataReaderFieldValue(rdr, "YTDGross", employee, "YTDGross");
                        GetDataReaderFieldValue(rdr, "YTDTax", employee, "YTDTax");
                        GetDataReaderFieldValue(rdr, "YTDPRSIEE", employee, "YTDPrsiEE");
                        GetDataReaderFieldValue(rdr, "YTDPRSIER", employee, "YTDPrsiER");
                        GetDataReaderFieldValue(rdr, "YTDUSC", employee, "YTDUsc");
                        GetDataReaderFieldValue(rdr, "YTDNET", employee, "YTDNet");
                        GetDataReaderFieldValue(rdr, "YTDPensionablePay", employee, "YTDPensionablePay");
                        GetDataReaderFieldValue(rdr, "YTDPAYEableGross", employee, "YTDPAYEableGross");
                        // The alias YTDPRSIableEEGross is stored in YTDPRSIableGross; the column
                        // and property names differ here and must be kept in step by hand.
                        GetDataReaderFieldValue(rdr, "YTDPRSIableEEGross", employee, "YTDPRSIableGross");
                        GetDataReaderFieldValue(rdr, "YTDPRSIableERGross", employee, "YTDPRSIableERGross");
                        GetDataReaderFieldValue(rdr, "YTDUSCableGross", employee, "YTDUscableGross");
                        GetDataReaderFieldValue(rdr, "YTDPRD", employee, "YTDPRD");
                        GetDataReaderFieldValue(rdr, "YTDLPT", employee, "YTDLPT");
                        GetDataReaderFieldValue(rdr, "YTDBIK", employee, "YTDBIK");
                        // The summed pension and PRSA contributions go into EEPension, ERPension,
                        // EEPrsa and ERPrsa, which the Pension step reads.
                        GetDataReaderFieldValue(rdr, "YTDPensionEE", employee, "EEPension");
                        GetDataReaderFieldValue(rdr, "YTDPensionER", employee, "ERPension");
                        GetDataReaderFieldValue(rdr, "YTDPrsaEE", employee, "EEPrsa");
                        // The SQL alias is YTDPrsaER; the column lookup ignores case, so
                        // 'YTDPrsaEr' still finds it.
                        GetDataReaderFieldValue(rdr, "YTDPrsaEr", employee, "ERPrsa");
                        GetDataReaderFieldValue(rdr, "YTDIllnessBenfit", employee, "YTDIllnessBenefit");
                        GetDataReaderFieldValue(rdr, "YTDInsWeeks", employee, "TotalInsurableWeeks");
                    }
                        
                }
                #endregion

                #region get starting prsi classes

                var prsiWeeksCommand = connection.CreateCommand();
                // Sums NumWeeks per distinct PRSI class, ignoring rows without a class. Example:
                // rows (A1, 4), (A1, 5) and (S1, 2) give two entries, A1 with 9 weeks and S1 with
                // 2.
                prsiWeeksCommand.CommandText = "SELECT PRSIClass, sum(NumWeeks) AS [Count] FROM Wages WHERE Wages.EmployeeGUID = ? AND PRSIClass IS NOT NULL GROUP BY PRSIClass";
                prsiWeeksCommand.Parameters.AddWithValue("@EmployeeGUID", employee.Guid ?? string.Empty);

                using (var rdr = prsiWeeksCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        string prsiclass = rdr["PRSIClass"].ToString();
                        // The sum is parsed from its text form, so it must be a whole number: a
                        // NULL sum (empty text) or a value such as '4.5' makes Convert.ToInt32
                        // throw FormatException.
                        int count = Convert.ToInt32(rdr["Count"].ToString());


                        // The list is created on the first row only, so an employee with no
                        // classed Wages rows keeps a null list.
                        if (employee.StartingCumulativePrsiClasses == null)
                        {
                            employee.StartingCumulativePrsiClasses = new List<StartingCumulativePrsiClass>();
                        }

                        employee.StartingCumulativePrsiClasses.Add(new StartingCumulativePrsiClass()
                        {
                            PrisSubclass = prsiclass,
                            NumberOfWeeks = count
                        });
                    }
                }
                #endregion

                #region "get last period processed"

                var lastPeriodCommand = connection.CreateCommand();
                lastPeriodCommand.CommandText = "Select MAX(WeekNo) AS [MaxWeekNo], MAX(MonthNo) AS [MaxMonthNo] From Wages WHERE Wages.EmployeeGUID = ?";
                lastPeriodCommand.Parameters.AddWithValue("@EmployeeGUID", employee.Guid ?? string.Empty);
                using (var rdr = lastPeriodCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        string MaxWeek = rdr["MaxWeekNo"].ToString();
                        string MaxMonth = rdr["MaxMonthNo"].ToString();

                        // With no Wages rows both maxima are NULL and read as empty text. If
                        // either is empty, both are set to 0, e.g. MaxWeek '12' with MaxMonth ''
                        // gives 0 for both.
                        if ((MaxWeek == "") || (MaxMonth == ""))
                        {
                            MaxWeek = 0.ToString();
                            MaxMonth = 0.ToString();
                        }

                        // Only the exact text 'Monthly' selects the month number; Weekly,
                        // Fortnightly, '4- Weekly' and a null frequency all use the week number.
                        // Example: a max MonthNo of 6 and WeekNo of 26 give 6 for a monthly
                        // employee and 26 for a fortnightly one.
                        if (employee.PayFrequency == "Monthly")
                        {
                            if (employee.LastPeriodProcessed == null)
                            {
                                employee.LastPeriodProcessed = new List<LastPeriodProcessed>();
                            }
                            employee.LastPeriodProcessed.Add(new LastPeriodProcessed()
                            {
                                LastPeriod = Convert.ToInt32(MaxMonth)
                            });

                        } else
                        {
                            if (employee.LastPeriodProcessed == null)
                            {
                                employee.LastPeriodProcessed = new List<LastPeriodProcessed>();
                            }
                            employee.LastPeriodProcessed.Add(new LastPeriodProcessed()
                            {
                                LastPeriod = Convert.ToInt32(MaxWeek)
                            });

                        }
                    }
                }
             
                #endregion

                #region last payroll date
                var lastPayDateCommand = connection.CreateCommand();
                // Sorting PayDate descending and taking the top row yields the newest pay date;
                // with no Wages rows the loop does not run and LastPayrollDate stays null.
                lastPayDateCommand.CommandText = "select TOP 1 PayDate AS LastPayDate From Wages WHERE Wages.EmployeeGUID = ? order by PayDate desc";
                lastPayDateCommand.Parameters.AddWithValue("@EmployeeGUID", employee.Guid ?? string.Empty);
                using (var rdr = lastPayDateCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // The date is rebuilt from its text form using the current culture and,
                        // unlike convert, keeps an unspecified Kind rather than UTC. A NULL
                        // PayDate gives empty text, which Convert.ToDateTime rejects with
                        // FormatException.
                        DateTime LastPayDate = Convert.ToDateTime(rdr["LastPayDate"].ToString());

                        if (employee.LastPayrollDate == null)
                        {
                            employee.LastPayrollDate = new List<LastPayrollDate>();
                        }
                        employee.LastPayrollDate.Add(new LastPayrollDate()
                        {
                            LastPayDate = LastPayDate
                        });
                    }
                }

                #endregion

                #region PRSI Class
                var prsiClassCommand = connection.CreateCommand();
                // Groups by class and sorts the class text descending, so TOP 1 is the class that
                // sorts last, not the latest one used. Example: classes A1 and S1 give S1, so
                // IsDirector is set; classes A1 and J9 give J9.
                prsiClassCommand.CommandText = "select TOP 1 PRSIClass From Wages Where Wages.EmployeeGUID = ?  Group By PRSIClass order by PRSIClass desc";
                prsiClassCommand.Parameters.AddWithValue("@EmployeeGUID", employee.Guid ?? string.Empty);

                using (var rdr = prsiClassCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        string postClass = rdr["PRSIClass"].ToString();

                        if ((postClass == "S0") || (postClass == "S1"))
                        {
                            employee.IsDirector = true;
                        }

                        if (employee.PRSIClass == null)
                        {
                            employee.PRSIClass = new List<PRSIClass>();
                        }
                        employee.PRSIClass.Add(new PRSIClass()
                        {
                            PrsiClass = postClass
                        });
                    }
                }
                #endregion

                #region Pension
                // Exactly one of the two kinds must have employee contributions. EEPension 1200
                // with EEPrsa 0 gives an 'RBS' entry holding the pension sums; EEPension 0 with
                // EEPrsa 300 gives a 'PRSA' entry holding the PRSA sums.
                if ((employee.EEPension > 0) && (employee.EEPrsa == 0))
                {
                    string type = "RBS";

                    if (employee.Pensions == null)
                    {
                        employee.Pensions = new List<Pension>();
                    }

                    employee.Pensions.Add(new Pension()
                    {
                        YTDPensionEE = employee.EEPension,
                        YTDPensionER = employee.ERPension,
                        Type = type
                    });
                } else if ((employee.EEPension == 0) && (employee.EEPrsa > 0))
                {
                    // The PRSA sums fill the same YTDPensionEE and YTDPensionER fields. When
                    // EEPension and EEPrsa are both positive or both 0, no entry is made and
                    // Pensions stays null, so employer-only contributions are not recorded either.
                    string type = "PRSA";

                    if (employee.Pensions == null)
                    {
                        employee.Pensions = new List<Pension>();
                    }

                    employee.Pensions.Add(new Pension()
                    {
                        YTDPensionEE = employee.EEPrsa,
                        YTDPensionER = employee.ERPrsa,
                        Type = type
                    });
                }
                #endregion
            }
        }

        /// <summary>
        /// Copies one reader column into the named property of target using reflection. It returns
        /// false, and leaves the property unchanged, when the column is missing or holds null or
        /// DBNull. A property name that does not exist on target is skipped without any error, yet the
        /// method still returns true.
        /// </summary>
        private static bool GetDataReaderFieldValue(DbDataReader reader, string fieldName, object target, string propertyName, Func<object, object> conversionFunction = null)
        {
            bool found = false;
            int fieldOrdinal = -1;
            // The columns are scanned first because reader[fieldName] throws an exception when the
            // name is absent. The last column with a matching name is used.
            for (int ordinal = 0; ordinal < reader.FieldCount; ordinal++)
            {
                if (string.Compare(reader.GetName(ordinal), fieldName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    found = true;
                    fieldOrdinal = ordinal;
                }
            }

            if (!found)
            {
                // A missing column is reported on the console and not treated as an error; the
                // caller carries on with the next field.
                Console.WriteLine("WARNING: '{0}' field does not exist in data reader.", fieldName);
                return false;
            }

            var value = reader.GetValue(fieldOrdinal);
            // A NULL read from the database arrives as DBNull.Value; returning here is what leaves
            // such properties at their defaults.
            if (value == null || value is DBNull)
                return false;

            // The optional conversion runs before the type conversion below; every call in this
            // file omits it.
            if (conversionFunction != null)
            {
                value = conversionFunction(value);
            }

            // GetProperty matches the name with case and finds only public properties, unlike the
            // case-insensitive column search above.
            PropertyInfo propertyInfo = target.GetType().GetProperty(propertyName);
            if (propertyInfo != null)
            {
                // Long targets bypass convert: a boxed int is widened first, and any other value
                // is unboxed with a (long) cast. That cast works only when the boxed value is
                // already a long, so a boxed short or decimal throws InvalidCastException.
                if (propertyInfo.PropertyType == typeof(long) || propertyInfo.PropertyType == typeof(long?))
                {
                    if (value is int)
                        propertyInfo.SetValue(target, Convert.ToInt64((int)value), null);
                    else
                        propertyInfo.SetValue(target, (long)value, null);
                }
                else
                {
                    // All other property types, nullable ones included, go through convert.
                    propertyInfo.SetValue(target, convert(value, propertyInfo.PropertyType), null);
                }
            }
            return true;
        }

        /// <summary>
        /// Turns a database value into destinationType with Convert.ChangeType, first unwrapping
        /// Nullable&lt;T&gt;, so that, for example, a double 4.5 bound for a decimal? property
        /// becomes decimal 4.5.
        /// </summary>
        private static object convert(object source, Type destinationType)
        {
            if (destinationType.IsGenericType && destinationType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                if (source == null)
                    return null;

                destinationType = Nullable.GetUnderlyingType(destinationType);
            }

            // Convert.ChangeType returns the value unchanged when it is already of the target
            // type; otherwise the value must implement IConvertible, or InvalidCastException is
            // thrown.
            var convertedObject = Convert.ChangeType(source, destinationType);

            // Every DateTime is relabelled as UTC with SpecifyKind, which changes only the Kind:
            // midnight stays midnight, and a Local value is not shifted to UTC.
            if (convertedObject is DateTime)
            {
                if (((DateTime)convertedObject).Kind != DateTimeKind.Utc)
                {
                    convertedObject = DateTime.SpecifyKind((DateTime)convertedObject, DateTimeKind.Utc);
                }
            }

            return convertedObject;
        }

    }

    /// <summary>
    /// Element of StartingCumulativePrsiClasses: one PRSI class text in PrisSubclass and its summed
    /// NumWeeks.
    /// </summary>
    class StartingCumulativePrsiClass
    {
        public int NumberOfWeeks { get; set; }
        public string PrisSubclass { get; set; }
    }

    /// <summary>
    /// Element of LastPeriodProcessed; LastPeriod is a month number for monthly pay and a week
    /// number otherwise, and 0 when there is no wage history.
    /// </summary>
    class LastPeriodProcessed
    {
        public int LastPeriod { get; set; }
    }

    /// <summary>
    /// Element of LastPayrollDate, holding the newest Wages PayDate.
    /// </summary>
    class LastPayrollDate
    {
        public DateTime LastPayDate { get; set; }
    }

    /// <summary>
    /// Element of the PRSIClass list, holding the class text picked by the TOP 1 query.
    /// </summary>
    class PRSIClass
    {
        public string PrsiClass { get; set; }
    }

    /// <summary>
    /// Element of Pensions; YTDPensionEE and YTDPensionER hold either the pension sums or the PRSA
    /// sums, as Type says.
    /// </summary>
    class Pension
    {
        public decimal YTDPensionEE { get; set; }
        public decimal YTDPensionER { get; set; }
        public string Type { get; set; }
    }
}
