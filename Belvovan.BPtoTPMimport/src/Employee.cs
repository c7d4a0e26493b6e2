/*
 * Reads every employee and their payroll history from a SQLite payroll database into Employee
 * objects, with one loader per schema layout whose queries differ only in some column names. A
 * loader reads the Employees rows, decodes the encoded name, surname, PPS number and works number,
 * and appends one Employee per row to the caller's list. It then walks the whole list, running
 * per-employee queries for the latest payslip settings, primary phone and email, pension type and
 * last period. It finishes with AddPayslips, which adds year-to-date totals, PRSI weeks, the last
 * pay date and the first PRSI class. Column values reach properties through
 * GetDataReaderFieldValue, which skips NULLs and converts types by reflection.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Text;

using Belvovan.Utilities;

namespace Belvovan.BPtoTPMimport
{
    /// <summary>
    /// Serves both as the record being filled and as the host of the loading methods, which use
    /// only their parameters, so any Employee instance can run them. Properties are set by
    /// reflection from string names passed to GetDataReaderFieldValue, so renaming a property here
    /// stops it being filled: the lookup prints a console warning and moves on rather than failing.
    /// Collection properties start out null and are created only when the first matching row
    /// arrives, so callers must treat null as "no rows".
    /// </summary>
    class Employee
    {

        /// <summary>
        /// Gets or sets a unique identifier for the employee.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the first (given) name of the employee.
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name (surname) of the employee.
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the first line of the employee's address.
        /// </summary>
        public string AddressLine1 { get; set; }

        /// <summary>
        /// Gets or sets the second line of the employee's address.
        /// </summary>
        public string AddressLine2 { get; set; }

        /// <summary>
        /// Gets or sets the third line of the employee's address.
        /// </summary>
        public string AddressLine3 { get; set; }

        /// <summary>
        /// Gets or sets the fourth line of the employee's address.
        /// </summary>
        public string AddressLine4 { get; set; }

        /// <summary>
        /// Gets or sets the eircode of the employee.
        /// </summary>
        public string Eircode { get; set; }

        /// <summary>
        /// Gets or sets the employee's PPS number.
        /// </summary>
        public string PPSN { get; set; }

        /// <summary>
        /// Gets or sets the employee's date of birth..
        /// </summary>
        public DateTime? DOB { get; set; }

        /// <summary>
        /// Gets or sets the employee's bank account number.
        /// </summary>
        public string BankAcNo { get; set; }

        /// <summary>
        /// Gets or sets the sort code for the employee's bank account.
        /// </summary>
        public string SortCode { get; set; }

        /// <summary>
        /// Gets or sets the name of the bank for the employee's bank account.
        /// </summary>
        public string BankName { get; set; }

        /// <summary>
        /// Gets or sets the branch the employee's bank account.
        /// </summary>
        public string Branch { get; set; }

        /// <summary>
        /// States whether the employee is exempt from PAYE, USC, both or neither
        /// </summary>
        public string ExemptionState { get; set; }

        /// <summary>
        /// Indicates whether the employee has an exemption certificate or revenue order.
        /// </summary>
        public bool hasExclusionOrder { get; set; }

        /// <summary>
        /// Indicates whether the employee has an A1 certificate on file.
        /// </summary>
        public bool hasA1 { get; set; }

        /// <summary>
        /// Gets or sets the leave date, if applicable.
        /// </summary>
        public DateTime? DateofLeaving { get; set; }

        /// <summary>
        /// Gets or sets the date the employee started, if applicable.
        /// </summary>
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// Employee is not employed on the full processing date
        /// </summary>
        public bool isTerminated { get; set; }

        /// <summary>
        /// Gets or sets a bool whether the employee is a director.
        /// </summary>
        public bool IsDirector { get; set; }

        /// <summary>
        /// CalculationBasis receives the text label chosen by the payslip query's CASE
        /// ('Cumulative', 'W1/M1' or 'Emer'). It becomes an empty string when a payslip exists but
        /// its code matches none of them, because the reader's DBNull turns into "" through
        /// ToString. AnnualTaxCredit and AnnualCutOff are copied in AddPayslips from
        /// AnnualPayeCredit and AnnualPayeCutOffPoint of the row SQLite returns for the aggregate
        /// query.
        /// </summary>
        public string CalculationBasis { get; set; }
        public decimal AnnualTaxCredit { get; set; }
        public decimal AnnualCutOff { get; set; }
        /// <summary>
        /// The three USC cut-off points come from AnnualUscCutOffPoint1 to 3 and stay 0 when the
        /// column is NULL. AddPayslips reads the second and third just before deciding whether
        /// UscRate3 and UscRate4 get a value, so a zero cut-off means that band has no rate.
        /// </summary>
        public decimal USCCOP_1_A { get; set; }
        public decimal USCCOP_2_A { get; set; }
        public decimal USCCOP_3_A { get; set; }

        /// <summary>
        /// UscRate1 and UscRate2 are given the same fixed values on every AddPayslips run. UscRate3
        /// and UscRate4 are nullable so that a band whose cut-off is 0 can be left as null instead
        /// of carrying a rate.
        /// </summary>
        public double UscRate1 { get; set; }
        public double UscRate2 { get; set; }
        public double? UscRate3 { get; set; }
        public double? UscRate4 { get; set; }

        /// <summary>
        /// PayFrequency holds the label made by the Employees query's CASE on PeriodTypeId (codes
        /// 1, 2, 3 and 5). Any other code gives NULL, and the property then stays null. Only the
        /// exact text "Monthly" makes the last-period step use month numbers. PayMethod is the
        /// payment method label from the latest payslip, or "" when its code is outside 1 to 3.
        /// </summary>
        public string PayFrequency { get; set; }
        public string PayMethod { get; set; }
        /// <summary>
        /// P45Gross, p45Tax, p45USCGross and p45USC are copied from the Employees
        /// PreviousEmployment columns for PAYE-able pay, PAYE, USC-able pay and USC. Each keeps 0
        /// when its column is NULL.
        /// </summary>
        public decimal P45Gross { get; set; }
        public decimal p45Tax { get; set; }
        public decimal p45USCGross { get; set; }
        public decimal p45USC { get; set; }
        /// <summary>
        /// WorksNo is decoded from EncryptedWorksNumber the same way as the name fields.
        /// EmailPassword is the DocumentPassword column, copied without decoding.
        /// </summary>
        public string WorksNo { get; set; }
        public string EmailPassword { get; set; }
        /// <summary>
        /// DeductPRD is false for PrdCalculationMethod 1 and true for 2, 3 and 4. It stays false
        /// for any other code, because the CASE then yields NULL and the property is left
        /// untouched.
        /// </summary>
        public bool DeductPRD { get; set; }

        /// <summary>
        /// Gets or sets whether the employee is a civil service employee
        /// </summary>
        public bool IsCeScheme { get; set; }

        /// <summary>
        /// Gets or sets a bool discerning whether employee is liable for USC or not this tax year at all (may have another employment paying them USC)   
        /// </summary>
        public bool isUSCExempt { get; set; }

        /// <summary>
        /// Gets or sets a bool discerning whether employee is liable for PAYE or not this tax year at all (may have another employment paying them PAYE)
        /// </summary>
        public bool isPAYEExempt { get; set; }

        /// <summary>
        /// Gets or sets the amount of LPT remaining to be paid from this employee
        /// </summary>
        public decimal LPTAmount { get; set; }

        /// <summary>
        /// Gets or sets the Gross amount of Pay and benefit First Payroll 
        /// </summary>
        public decimal YTDGross { get; set; }

        /// <summary>
        /// Gets or sets the Tax amount for Employee First Payroll. 
        /// </summary>
        public decimal YTDTax { get; set; }


        /// <summary>
        /// Gets or sets the amount of PRSI contribution by the Employee. First Payroll
        /// </summary>
        public decimal YTDPrsiEE { get; set; }

        /// <summary>
        /// Gets or sets the amount of PRSI contribution by Employer for this Employee for this payrolling period. First Payroll
        /// </summary>
        public decimal YTDPrsiER { get; set; }

        /// <summary>
        /// Gets or sets the amount of USC contribution by Employer for this Employee for this payrolling period. First Payroll
        /// </summary>
        public decimal YTDUsc { get; set; }

        /// <summary>
        /// Gets or sets the nett Pay for this Employee after all deductions. First Payroll
        /// </summary>
        public decimal YTDNet { get; set; }

        /// <summary>
        /// Gets or sets the amount of Pension contribution by the Employee. First Payroll
        /// </summary>
        public decimal YTDPensionEE { get; set; }

        /// <summary>
        /// Gets or sets the amount of Pension contribution by Employer. First Payroll
        /// </summary>
        public decimal YTDPensionER { get; set; }

        /// <summary>
        /// Gets or sets the amount of Pensionable Pay for this Employee first Payroll.
        /// </summary>
        public decimal YTDPensionablePay { get; set; }

        /// <summary>
        /// Gets or sets the YTD PAYEable Gross. First Payroll
        /// </summary>
        public decimal YTDPAYEableGross { get; set; }

        /// <summary>
        /// Gets or sets the YTD PRSIable Gross. First Payroll
        /// </summary>
        public decimal YTDPRSIableGross { get; set; }

        /// <summary>
        /// Gets or sets the YTD PRSIable Gross for Employer. First Payroll
        /// </summary>
        public decimal YTDPRSIableERGross { get; set; }

        /// <summary>
        /// Gets or sets the YTD USCable Gross. First Payroll
        /// </summary>
        public decimal YTDUscableGross { get; set; }

        /// <summary>
        /// Gets or sets the YTD PrdApplied. First Payroll
        /// </summary>
        public decimal YTDPRD { get; set; }

        /// <summary>
        /// Gets or sets the YTD LPT deductions. First Payroll
        /// </summary>
        public decimal YTDLPT { get; set; }

        /// <summary>
        /// Gets or sets the YTD IllnessBenefit. First Payroll
        /// </summary>
        public decimal YTDIllnessBenefit { get; set; }

        /// <summary>
        /// Gets or sets the YTD NotionalPay. First Payroll
        /// </summary>
        public decimal YTDNotionalPay { get; set; }


        /// <summary>
        /// Gets or sets the CSO Employee Type.
        /// </summary>
        public string CSOEmployeeType { get; set; }

        /// <summary>
        /// Gets or sets the CSO Class for the employee.
        /// </summary>
        public string CSOEmployeeClass { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the employee is on minimum wage.
        /// </summary>
        public string CSOMinWage { get; set; }

        /// <summary>
        /// Gets or sets the number of hours the employee has worked.
        /// </summary>
        public decimal CSOHoursWorked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the employee is excluded from CSO reporting
        /// </summary>
        public bool IsCSOExcluded { get; set; }



        /// <summary>
        /// Gets or sets the total insurable weeks for an employee.
        /// </summary>
        /// <remarks>This is the number of PRSI weeks accrued for both old and new PRSI calculation bases</remarks>
        public int TotalInsurableWeeks { get; set; }

        /// <summary>
        /// Gets or sets a collection of cumulative PRSI classes.
        /// </summary>
        public List<StartingCumulativePrsiClass> StartingCumulativePrsiClasses { get; set; }

        /// <summary>
        /// Gets or sets a collection of PRSI Classes for specific weeks.
        /// </summary>
        public List<PRSIClass> PRSIClasses { get; set; }

        /// <summary>
        /// Gets or Sets a collection of the employee's Phone Numbers
        /// </summary>
        public List<PhoneNumber> PhoneNumbers { get; set; }

        /// <summary>
        /// Gets or sets a collection of the Email addresses
        /// </summary>
        public List<Email> Emails { get; set; }

        /// <summary>
        /// Gets or sets the last processed period. for employee.
        /// </summary>
        public List<LastPeriodProcessed> LastPeriodProcesssed { get; set; }

        /// <summary>
        /// Gets or sets the previous payment dates.
        /// </summary>
        public List<LastPayrollDate> LastPayrollDates { get; set; }

        /// <summary>
        /// Gets or sets the pension type for the employee..
        /// </summary>
        public List<Pension> PensionType { get; set; }

        /// <summary>
        /// Gets a list of employees based on the 2017 version of TransparentPay
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="employees"></param>
        public void GetEmplyoees2017(SQLiteConnection connection, List<Employee> employees)
        {
            //---------- Employee Details ----------

            SQLiteCommand command = connection.CreateCommand();
            // The CASE expressions turn stored codes into text, so GetDataReaderFieldValue can
            // hand them to string properties or, for the 'True'/'False' columns, to bool
            // properties through Convert.ChangeType. A code that the CASE does not list produces
            // NULL, and the matching property then keeps its default.
            command.CommandText = string.Format(@"Select Employees.Id,
                                                        Employees.EncryptedName,
                                                        Employees.EncryptedSurname,
                                                        Employees.AddressLine1,
                                                        Employees.AddressLine2,
                                                        Employees.AddressLine3,
                                                        Employees.AddressLine4,
                                                        Employees.Eircode,
                                                        Employees.DateOfBirth,
                                                        Employees.EncryptedPpsNumber,
                                                        Employees.DocumentPassword,
                                                        Employees.LeaveDate,
                                                        Employees.StartDate,
                                                        Employees.IsDirectorDuringYear,                                          
                                                        Employees.PeriodTypeId,
                                                        Employees.PrsiType,
                                                        Employees.PreviousEmploymentPayeablePay,
                                                        Employees.PreviousEmploymentPaye,
                                                        Employees.PreviousEmploymentUscablePay,
                                                        Employees.PreviousEmploymentUsc,
                                                        Employees.EncryptedWorksNumber,
                                                        Employees.EncryptedWorksNumber,
                                                        Employees.PrdCalculationMethod,
                                                           
                                                        CASE Employees.PeriodTypeId
                                                        WHEN 1 THEN 'Weekly'
                                                        WHEN 2 THEN 'Forthnightly'
                                                        WHEN 3 THEN '4-WEekly'
                                                        WHEN 5 THEN 'Monthly'
                                                        END AS [PaymentFrequency],


                                                        CASE IsDirectorDuringYear
                                                        When 1 THEN 'True'
                                                        WHEN 0 THEN 'False'
                                                        END AS [IsDirector],

                                                        CASE Employees.PrdCalculationMethod
                                                        WHEN 1 THEN 'False'
                                                        WHEN 2 THEN 'True'
                                                        WHEN 3 THEN 'True'
                                                        WHEN 4 THEN 'True'
                                                        END AS [DeductPRD]

                                                        From Employees; ");

            // The employee reader stays open through the whole second pass and the call to
            // AddPayslips, so those further commands run on the same connection while it is still
            // open. It is closed at the end of this block.
            using (SQLiteDataReader dataReader = command.ExecuteReader())
            {
                if (dataReader != null)
                {
                    while (dataReader.Read())
                    {
                        // One Employee is built per Employees row, in the order SQLite returns
                        // them. It is added to the list only after every field is set, so a
                        // conversion that throws part way through a row ends the method, leaving
                        // the earlier rows already in the list.
                        Employee detailResult = new Employee();
                        GetDataReaderFieldValue(dataReader, "Id", detailResult, "Id");
                        // The stored name is Base64 text: it is decoded to bytes, read as UTF-8,
                        // and the string is passed with a key string and a number to
                        // SecurityUtilities.Xor, whose result becomes FirstName. The surname, PPS
                        // number and works number go through the same chain, each with its own key
                        // and number, so changing how one is stored touches only its own lambda.
                        // Text that is not valid Base64 makes FromBase64String throw. A NULL
                        // column never reaches the lambda, because GetDataReaderFieldValue returns
                        // before calling it.
                        GetDataReaderFieldValue(dataReader, "EncryptedName", detailResult, "FirstName", value => { if (value != null) return SecurityUtilities.Xor(Encoding.UTF8.GetString(System.Convert.FromBase64String(value.ToString())), "NAME_KEY_PLACEHOLDER", 252); else return null; });
                        GetDataReaderFieldValue(dataReader, "EncryptedSurname", detailResult, "LastName", value => { if (value != null) return SecurityUtilities.Xor(Encoding.UTF8.GetString(System.Convert.FromBase64String(value.ToString())), "SURNAME_KEY_PLACEHOLDER", 34); else return null; });
                        GetDataReaderFieldValue(dataReader, "AddressLine1", detailResult, "AddressLine1");
                        GetDataReaderFieldValue(dataReader, "AddressLine2", detailResult, "AddressLine2");
                        GetDataReaderFieldValue(dataReader, "AddressLine3", detailResult, "AddressLine3");
                        GetDataReaderFieldValue(dataReader, "AddressLine4", detailResult, "AddressLine4");
                        GetDataReaderFieldValue(dataReader, "Eircode", detailResult, "Eircode");
                        GetDataReaderFieldValue(dataReader, "EncryptedPpsNumber", detailResult, "PPSN", value => { if (value != null) return SecurityUtilities.Xor(Encoding.UTF8.GetString(System.Convert.FromBase64String(value.ToString())), "PPSN_KEY_PLACEHOLDER", 991); else return null; });
                        // DateOfBirth and StartDate go through Convert, which marks every DateTime
                        // as UTC. DOB and StartDate therefore carry DateTimeKind.Utc, with the
                        // clock value unchanged.
                        GetDataReaderFieldValue(dataReader, "DateOfBirth", detailResult, "DOB");
                        GetDataReaderFieldValue(dataReader, "StartDate", detailResult, "StartDate");
                        GetDataReaderFieldValue(dataReader, "DocumentPassword", detailResult, "EmailPassword");

                        /// Check leave date and process accordingly
                        GetDataReaderFieldValue(dataReader, "LeaveDate", detailResult, "DateofLeaving");
                        // DateofLeaving must be read before this test. A lifted comparison on a
                        // nullable date is false when the date is null, so an employee with no
                        // leave date is not terminated. Otherwise only a date strictly before
                        // today counts: a leave date of yesterday sets isTerminated, and one of
                        // today does not. DateTime comparison ignores Kind, so the UTC label added
                        // by Convert does not shift the date against the local DateTime.Today.
                        if (detailResult.DateofLeaving < DateTime.Today)
                        {
                            detailResult.isTerminated = true;
                        }
                        else
                            detailResult.isTerminated = false;


                        // IsDirector and DeductPRD arrive as the text 'True' or 'False' from the
                        // query's CASE, and Convert.ChangeType parses that text into the bool
                        // properties. PaymentFrequency arrives as text and is copied straight into
                        // PayFrequency, which the last-period step later compares with "Monthly".
                        GetDataReaderFieldValue(dataReader, "IsDirector", detailResult, "IsDirector");
                        GetDataReaderFieldValue(dataReader, "DeductPRD", detailResult, "DeductPRD");
                        GetDataReaderFieldValue(dataReader, "PaymentFrequency", detailResult, "PayFrequency");

                        // PrsiType is read directly and compared as text, so a stored integer 3
                        // matches through ToString, and a NULL, whose ToString is empty, does not.
                        // IsCeScheme is only ever set to true here, so every other type leaves it
                        // at the default false.
                        if (dataReader["PrsiType"].ToString() == "3")
                            detailResult.IsCeScheme = true;

                        GetDataReaderFieldValue(dataReader, "PreviousEmploymentPayeablePay", detailResult, "P45Gross");
                        GetDataReaderFieldValue(dataReader, "PreviousEmploymentPaye", detailResult, "p45Tax");
                        GetDataReaderFieldValue(dataReader, "PreviousEmploymentUscablePay", detailResult, "p45USCGross");
                        GetDataReaderFieldValue(dataReader, "PreviousEmploymentUsc", detailResult, "p45USC");
                        GetDataReaderFieldValue(dataReader, "EncryptedWorksNumber", detailResult, "WorksNo", value => { if (value != null) return SecurityUtilities.Xor(Encoding.UTF8.GetString(System.Convert.FromBase64String(value.ToString())), "WORKS_NUMBER_KEY_PLACEHOLDER", 19); else return null; });

                        employees.Add(detailResult);
                    }

                    // The second pass starts only after every Employees row has been read, and it
                    // walks the entire list passed in. Employees already in the list before this
                    // call are therefore queried again, and further phone, email, pension and
                    // period entries are appended to them.
                    foreach (var resultEmployee in employees)
                    {
                        SQLiteCommand payslipCommand = connection.CreateCommand();
                        // Picks the single payslip with IsOpen = 0 and the highest PeriodId for
                        // this employee, so these settings reflect only the most recent such
                        // payslip. The raw code columns carry an Id-suffixed alias, which leaves
                        // the plain names to the CASE labels that the loop reads.
                        payslipCommand.CommandText = @"Select   
                                                        Payslips.CalculationBasis AS CalculationBasisId, 
                                                        Payslips.ExemptionState AS ExemptionStateId,   
                                                        Payslips.CSOJobType AS CSOJobTypeId,
                                                        Payslips.CSORole AS CSORoleId,
                                                        Payslips.PaymentMethod AS PaymentMethodId, 

                                                        CASE Payslips.PaymentMethod
                                                        WHEN 1 THEN 'Cash'
                                                        WHEN 2 THEN 'Cheque'
                                                        WHEN 3 THEN 'Credit Transfer'
                                                        END AS [PaymentMethod],

                                                        CASE Payslips.CSOJobType
                                                        WHEN 1 THEN 'Full Time'
                                                        WHEN 2 THEN 'Part-Time'
                                                        WHEN 3 THEN 'Trainee/Apprentice'
                                                        WHEN 4 THEN 'Other'
                                                        END AS [CSOJobType],

                                                        CASE Payslips.CSORole
                                                        WHEN 1 THEN 'Manager/Professional'
                                                        WHEN 2 THEN 'Clerical/Sales/Service'
                                                        WHEN 3 THEN 'Other'
                                                        END AS [CSORole],

                                                        CASE Payslips.ExemptionState
                                                        WHEN 1 THEN 'N/A'
                                                        WHEN 2 THEN 'PAYE Exempt'
                                                        WHEN 3 THEN 'USC Exempt'
                                                        WHEN 4 THEN 'PAYE & USC Exempt'
                                                        WHEN 5 THEN 'PAYE Exclusion without A1'
                                                        WHEN 6 THEN 'PAYE Exclusion with A1'
                                                        END AS ExemptionState,

                                                        CASE Payslips.CalculationBasis
                                                        WHEN 1 THEN 'Cumulative'
                                                        WHEN 2 THEN 'W1/M1'
                                                        WHEN 3 THEN 'Emer'
                                                        END AS CalculationBasis
                                                        From Payslips WHERE Payslips.EmployeeId = @EmployeeId AND IsOpen = 0 Order by PeriodId desc limit 1";
                        payslipCommand.Parameters.AddWithValue("@EmployeeId", resultEmployee.Id);
                        using (SQLiteDataReader payslipReader = payslipCommand.ExecuteReader())
                        {
                            // Because of LIMIT 1, this loop runs at most once. With no matching
                            // payslip, the employee's CalculationBasis, ExemptionState, CSO fields
                            // and PayMethod stay null. A payslip whose code is outside a CASE list
                            // sets the field to an empty string instead, because ToString of
                            // DBNull gives "".
                            while (payslipReader.Read())
                            {
                                resultEmployee.CalculationBasis = payslipReader["CalculationBasis"].ToString();
                                resultEmployee.ExemptionState = payslipReader["ExemptionState"].ToString();
                                // The four flags are derived from the exemption label and are only
                                // ever set to true, so a new Employee keeps false for any label
                                // not named. Code 5 ('PAYE Exclusion without A1') sets
                                // hasExclusionOrder, isUSCExempt and isPAYEExempt but not hasA1.
                                // Code 6 sets all four. Code 3 or 4 sets only isUSCExempt. Code 1
                                // ('N/A') and code 2 ('PAYE Exempt') set none of them.
                                if ((resultEmployee.ExemptionState == "PAYE Exclusion without A1") || (resultEmployee.ExemptionState == "PAYE Exclusion with A1"))
                                    resultEmployee.hasExclusionOrder = true;
                                if (resultEmployee.ExemptionState == "PAYE Exclusion with A1")
                                    resultEmployee.hasA1 = true;
                                if ((resultEmployee.ExemptionState == "USC Exempt") || (resultEmployee.ExemptionState == "PAYE & USC Exempt") || (resultEmployee.ExemptionState == "PAYE Exclusion without A1") || (resultEmployee.ExemptionState == "PAYE Exclusion with A1"))
                                    resultEmployee.isUSCExempt = true;
                                if ((resultEmployee.ExemptionState == "PAYE Exclusion without A1") || (resultEmployee.ExemptionState == "PAYE Exclusion with A1"))
                                    resultEmployee.isPAYEExempt = true;
                                // CSOEmployeeType and CSOEmployeeClass take the CASE labels for
                                // the job type codes (1 to 4) and the role codes (1 to 3), or ""
                                // for any other stored code.
                                resultEmployee.CSOEmployeeType = payslipReader["CSOJobType"].ToString();
                                resultEmployee.CSOEmployeeClass = payslipReader["CSORole"].ToString();
                                // The raw PaymentMethod column is selected under its own alias,
                                // so this name returns the text label rather than the numeric
                                // code.
                                resultEmployee.PayMethod = payslipReader["PaymentMethod"].ToString();
                            }
                        }

                        // Only phone numbers flagged IsPrimary = 1 are read, each with its type
                        // label. If an employee has more than one primary row, each becomes its
                        // own entry, in the order SQLite returns them.
                        SQLiteCommand phoneCommand = connection.CreateCommand();
                        phoneCommand.CommandText = @"Select Value, Type AS TypeId ,IsPrimary,
                            CASE Type
                            WHEN 1 THEN 'Office'
                            WHEN 2 THEN 'Work Mobile'
                            WHEN 3 THEN 'Home'
                            WHEn 4 THEN 'Personal Mobile'
                            END AS [Type]

                        From PhoneNumbers WHERE PhoneNumbers.EmployeeId =  @EmployeeId AND IsPrimary = 1 ";
                        phoneCommand.Parameters.AddWithValue("@EmployeeId", resultEmployee.Id);
                        using (SQLiteDataReader phoneReader = phoneCommand.ExecuteReader())
                        {
                            while (phoneReader.Read())
                            {
                                string phoneNumber = phoneReader["Value"].ToString();
                                string type = phoneReader["Type"].ToString();
                                // The list is created only on the first row, so an employee with
                                // no primary number keeps a null PhoneNumbers rather than an empty
                                // list.
                                if (resultEmployee.PhoneNumbers == null)
                                    resultEmployee.PhoneNumbers = new List<PhoneNumber>();
                                resultEmployee.PhoneNumbers.Add(new PhoneNumber
                                {
                                    PhoneNum = phoneNumber,
                                    Type = type
                                });
                            }
                        }

                        // Email addresses follow the same pattern as the phone query: only primary
                        // addresses are read, type 1 is labelled 'Work' and type 2 'Personal', and
                        // any other type gives an empty Type string. The lazily created Emails
                        // list stays null when nothing matches.
                        SQLiteCommand emailCommand = connection.CreateCommand();
                        emailCommand.CommandText = @"Select EmailAddresses.EmployeeId, Value, Type AS TypeId, IsPrimary,
                            CASE Type
                            WHEN 1 THEN 'Work'
                            WHEN 2 THEN 'Personal'                 
                            END AS [Type]
                            From EmailAddresses WHERE @EmployeeId = EmailAddresses.EmployeeId AND  IsPrimary = 1;";
                        emailCommand.Parameters.AddWithValue("@EmployeeId", resultEmployee.Id);

                        using (SQLiteDataReader emailReader = emailCommand.ExecuteReader())
                        {
                            while (emailReader.Read())
                            {
                                string emailAddress = emailReader["Value"].ToString();
                                string type = emailReader["Type"].ToString();
                                if (resultEmployee.Emails == null)
                                    resultEmployee.Emails = new List<Email>();
                                resultEmployee.Emails.Add(new Email
                                {
                                    EmailAddress = emailAddress,
                                    Type = type
                                });
                            }
                        }

                        // Finds the pension scheme types that appear on the employee's payslip
                        // deductions and keeps only the highest type number, so at most one
                        // Pension entry is added. For example, deductions under types 1 and 2 give
                        // the single label 'PRSA'. The WHERE on Payslips.EmployeeId drops rows
                        // where the LEFT JOINs found no payslip, and the query does not filter on
                        // IsOpen.
                        SQLiteCommand pensionCommand = connection.CreateCommand();
                        pensionCommand.CommandText = @"Select Distinct PensionSchemeType,
                                            CASE PensionSchemeType
                                            WHEN 1 THEN 'RBS'
                                            WHEN 2 THEN 'PRSA'
                                            WHEN 3 THEN 'RAC'
                                            END AS [PensionType]

                                            From PensionSchemes 
                                            LEFT JOIN PensionSchemeDeductions ON PensionSchemeDeductions.PensionSchemeId = PensionSchemes.Id
                                            LEFT JOIN Payslips ON Payslips.Id = PensionSchemeDeductions.PayslipId
                                            Where Payslips.EmployeeId = @EmployeeId  Order by PensionSchemeType desc Limit 1";
                        pensionCommand.Parameters.AddWithValue("@EmployeeId", resultEmployee.Id);
                        // LIMIT 1 means this loop adds at most one Pension. An employee with no
                        // deductions leaves PensionType null.
                        using (SQLiteDataReader pensionReader = pensionCommand.ExecuteReader())
                        {
                            while (pensionReader.Read())
                            {
                                string pensionType = pensionReader["PensionType"].ToString();
                                if (resultEmployee.PensionType == null)
                                    resultEmployee.PensionType = new List<Pension>();
                                resultEmployee.PensionType.Add(new Pension
                                {
                                    PensionType = pensionType
                                });
                            }
                        }

                        // MAX without GROUP BY returns exactly one row, even when the employee has
                        // no payslips with IsOpen = 0. The values are then NULL, ToString turns
                        // them into "", and the empty-text checks below skip adding anything.
                        SQLiteCommand periodCommand = connection.CreateCommand();
                        periodCommand.CommandText = @"Select MAX(TaxMonthNumber) AS [LastMonth], 
                                                    Max(TaxWeekNumber) AS [LastWeek]
                                                    From Payslips WHERE Payslips.EmployeeId = @EmployeeId AND IsOpen = 0";
                        periodCommand.Parameters.AddWithValue("@EmployeeId", resultEmployee.Id);
                        using (SQLiteDataReader periodReader = periodCommand.ExecuteReader())
                        {
                            while (periodReader.Read())
                            {
                                string weekNum = periodReader["LastWeek"].ToString();
                                string monthNum = periodReader["LastMonth"].ToString();
                                // A monthly employee with a month number gets the highest month.
                                // Anyone else gets the highest week, provided LastPeriodProcesssed
                                // is still null, which it is for an employee added by this call.
                                // For example, a weekly employee whose last payslip is week 34
                                // gets LastPeriod 34, and a monthly one with months up to 8 gets
                                // 8. A monthly employee whose month value is empty falls through
                                // to the week branch. Convert.ToInt32 needs the text to be a whole
                                // number.
                                if (resultEmployee.PayFrequency == "Monthly" && monthNum != "")
                                {
                                    if (resultEmployee.LastPeriodProcesssed == null)
                                        resultEmployee.LastPeriodProcesssed = new List<LastPeriodProcessed>();
                                    resultEmployee.LastPeriodProcesssed.Add(new LastPeriodProcessed
                                    {
                                        LastPeriod = System.Convert.ToInt32(monthNum)
                                    });
                                }
                                else if (resultEmployee.LastPeriodProcesssed == null && weekNum != "")
                                {
                                    resultEmployee.LastPeriodProcesssed = new List<LastPeriodProcessed>();
                                    resultEmployee.LastPeriodProcesssed.Add(new LastPeriodProcessed
                                    {
                                        LastPeriod = System.Convert.ToInt32(weekNum)
                                    });
                                }
                            }
                        }
                    }

                    //---update payslip details

                    AddPayslips(connection, employees);

                    dataReader.Close();
                }
            }
        }

        /// <summary>
        /// Gets a list of employees based on the 2016 version of TransparentPay
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="employees"></param>
        public void GetEmployees2016(SQLiteConnection connection, List<Employee> employees)
        {
            //---------- Employee Details ----------
            SQLiteCommand command = connection.CreateCommand();
            // Same steps as the loader above, for a schema whose code columns end in Id
            // (PrsiTypeId, PrdCalculationMethodId). The later queries read PhoneNumberTypeId,
            // EmailAddressTypeId, PensionSchemeTypeId, RevenueMonthNumber and RevenueWeekNumber
            // instead of their counterparts. Any change to the decoding, leave-date or
            // exemption-flag logic has to be made in both loaders to keep their results alike.
            command.CommandText = string.Format(@"Select Employees.Id,
                                                        Employees.EncryptedName,
                                                        Employees.EncryptedSurname,
                                                        Employees.AddressLine1,
                                                        Employees.AddressLine2,
                                                        Employees.AddressLine3,
                                                        Employees.AddressLine4,
                                                        Employees.Eircode,
                                                        Employees.DateOfBirth,
                                                        Employees.EncryptedPpsNumber,
                                                        Employees.DocumentPassword,
                                                        Employees.LeaveDate,
                                                        Employees.StartDate,
                                                        Employees.IsDirectorDuringYear,                                          
                                                        Employees.PeriodTypeId,
                                                        Employees.PrsiTypeId,
                                                        Employees.PreviousEmploymentPayeablePay,
                                                        Employees.PreviousEmploymentPaye,
                                                        Employees.PreviousEmploymentUscablePay,
                                                        Employees.PreviousEmploymentUsc,
                                                        Employees.EncryptedWorksNumber,
                                                        Employees.EncryptedWorksNumber,
                                                        Employees.PrdCalculationMethodId,

                                                        CASE Employees.PeriodTypeId
                                                        WHEN 1 THEN 'Weekly'
                                                        WHEN 2 THEN 'Forthnightly'
                                                        WHEN 3 THEN '4-WEekly'
                                                        WHEN 5 THEN 'Monthly'
                                                        END AS [PaymentFrequency],


                                                        CASE IsDirectorDuringYear
                                                        When 1 THEN 'True'
                                                        WHEN 0 THEN 'False'
                                                        END AS [IsDirector],

                                                        CASE Employees.PrdCalculationMethodId
                                                        WHEN 1 THEN 'False'
                                                        WHEN 2 THEN 'True'
                                                        WHEN 3 THEN 'True'
                                                        WHEN 4 THEN 'True'
                                                        END AS [DeductPRD]

                                                        From Employees; ");
            using (SQLiteDataReader dataReader = command.ExecuteReader())
            {
                if (dataReader != null)
                {
                    while (dataReader.Read())
                    {
                        Employee detailResult = new Employee();
                        GetDataReaderFieldValue(dataReader, "Id", detailResult, "Id");
                        GetDataReaderFieldValue(dataReader, "EncryptedName", detailResult, "FirstName", value => { if (value != null) return SecurityUtilities.Xor(Encoding.UTF8.GetString(System.Convert.FromBase64String(value.ToString())), "NAME_KEY_PLACEHOLDER", 252); else return null; });
                        GetDataReaderFieldValue(dataReader, "EncryptedSurname", detailResult, "LastName", value => { if (value != null) return SecurityUtilities.Xor(Encoding.UTF8.GetString(System.Convert.FromBase64String(value.ToString())), "SURNAME_KEY_PLACEHOLDER", 34); else return null; });
                        GetDataReaderFieldValue(dataReader, "AddressLine1", detailResult, "AddressLine1");
                        GetDataReaderFieldValue(dataReader, "AddressLine2", detailResult, "AddressLine2");
                        GetDataReaderFieldValue(dataReader, "AddressLine3", detailResult, "AddressLine3");
                        GetDataReaderFieldValue(dataReader, "AddressLine4", detailResult, "AddressLine4");
                        GetDataReaderFieldValue(dataReader, "Eircode", detailResult, "Eircode");
                        GetDataReaderFieldValue(dataReader, "EncryptedPpsNumber", detailResult, "PPSN", value => { if (value != null) return SecurityUtilities.Xor(Encoding.UTF8.GetString(System.Convert.FromBase64String(value.ToString())), "PPSN_KEY_PLACEHOLDER", 991); else return null; });
                        GetDataReaderFieldValue(dataReader, "DateOfBirth", detailResult, "DOB");
                        GetDataReaderFieldValue(dataReader, "StartDate", detailResult, "StartDate");
                        GetDataReaderFieldValue(dataReader, "DocumentPassword", detailResult, "EmailPassword");


                        /// Check leave date and process accordingly
                        GetDataReaderFieldValue(dataReader, "LeaveDate", detailResult, "DateofLeaving");
                        if (detailResult.DateofLeaving < DateTime.Today)
                        {
                            detailResult.isTerminated = true;
                        }
                        else
                            detailResult.isTerminated = false;


                        GetDataReaderFieldValue(dataReader, "IsDirector", detailResult, "IsDirector");
                        GetDataReaderFieldValue(dataReader, "DeductPRD", detailResult, "DeductPRD");
                        GetDataReaderFieldValue(dataReader, "PaymentFrequency", detailResult, "PayFrequency");

                        // Here the PRSI type code is in PrsiTypeId. The text comparison with "3"
                        // works the same way as in the other loader.
                        if (dataReader["PrsiTypeId"].ToString() == "3")
                            detailResult.IsCeScheme = true;


                        GetDataReaderFieldValue(dataReader, "PreviousEmploymentPayeablePay", detailResult, "P45Gross");
                        GetDataReaderFieldValue(dataReader, "PreviousEmploymentPaye", detailResult, "p45Tax");
                        GetDataReaderFieldValue(dataReader, "PreviousEmploymentUscablePay", detailResult, "p45USCGross");
                        GetDataReaderFieldValue(dataReader, "PreviousEmploymentUsc", detailResult, "p45USC");
                        GetDataReaderFieldValue(dataReader, "EncryptedWorksNumber", detailResult, "WorksNo", value => { if (value != null) return SecurityUtilities.Xor(Encoding.UTF8.GetString(System.Convert.FromBase64String(value.ToString())), "WORKS_NUMBER_KEY_PLACEHOLDER", 19); else return null; });

                        employees.Add(detailResult);
                    }

                    foreach (var resultEmployee in employees)
                    {
                        SQLiteCommand payslipCommand = connection.CreateCommand();
                        // In this schema the code columns already end in Id, so they are selected
                        // under their own names, and the CASE aliases read by the loop do not
                        // clash with them.
                        payslipCommand.CommandText = @"Select   
                                                        Payslips.CalculationBasisId, 
                                                        Payslips.ExemptionStateId,   
                                                        Payslips.CSOJobTypeId,
                                                        Payslips.CSORoleId,
                                                        Payslips.PaymentMethodId, 

                                                        CASE Payslips.PaymentMethodId
                                                        WHEN 1 THEN 'Cash'
                                                        WHEN 2 THEN 'Cheque'
                                                        WHEN 3 THEN 'Credit Transfer'
                                                        END AS [PaymentMethod],

                                                        CASE Payslips.CSOJobTypeId
                                                        WHEN 1 THEN 'Full Time'
                                                        WHEN 2 THEN 'Part-Time'
                                                        WHEN 3 THEN 'Trainee/Apprentice'
                                                        WHEN 4 THEN 'Other'
                                                        END AS [CSOJobType],

                                                        CASE Payslips.CSORoleId
                                                        WHEN 1 THEN 'Manager/Professional'
                                                        WHEN 2 THEN 'Clerical/Sales/Service'
                                                        WHEN 3 THEN 'Other'
                                                        END AS [CSORole],

                                                        CASE Payslips.ExemptionStateId
                                                        WHEN 1 THEN 'N/A'
                                                        WHEN 2 THEN 'PAYE Exempt'
                                                        WHEN 3 THEN 'USC Exempt'
                                                        WHEN 4 THEN 'PAYE & USC Exempt'
                                                        WHEN 5 THEN 'PAYE Exclusion without A1'
                                                        WHEN 6 THEN 'PAYE Exclusion with A1'
                                                        END AS ExemptionState,

                                                        CASE Payslips.CalculationBasisId
                                                        WHEN 1 THEN 'Cumulative'
                                                        WHEN 2 THEN 'W1/M1'
                                                        WHEN 3 THEN 'Emer'
                                                        END AS CalculationBasis
                                                        From Payslips WHERE Payslips.EmployeeId = @EmployeeId AND IsOpen = 0 Order by PeriodId desc limit 1";
                        payslipCommand.Parameters.AddWithValue("@EmployeeId", resultEmployee.Id);
                        using (SQLiteDataReader payslipReader = payslipCommand.ExecuteReader())
                        {
                            while (payslipReader.Read())
                            {
                                resultEmployee.CalculationBasis = payslipReader["CalculationBasis"].ToString();
                                resultEmployee.ExemptionState = payslipReader["ExemptionState"].ToString();
                                if ((resultEmployee.ExemptionState == "PAYE Exclusion without A1") || (resultEmployee.ExemptionState == "PAYE Exclusion with A1"))
                                    resultEmployee.hasExclusionOrder = true;

                                if (resultEmployee.ExemptionState == "PAYE Exclusion with A1")
                                    resultEmployee.hasA1 = true;

                                if ((resultEmployee.ExemptionState == "USC Exempt") || (resultEmployee.ExemptionState == "PAYE & USC Exempt") || (resultEmployee.ExemptionState == "PAYE Exclusion without A1") || (resultEmployee.ExemptionState == "PAYE Exclusion with A1"))
                                    resultEmployee.isUSCExempt = true;

                                if ((resultEmployee.ExemptionState == "PAYE Exclusion without A1") || (resultEmployee.ExemptionState == "PAYE Exclusion with A1"))
                                    resultEmployee.isPAYEExempt = true;

                                resultEmployee.CSOEmployeeType = payslipReader["CSOJobType"].ToString();
                                resultEmployee.CSOEmployeeClass = payslipReader["CSORole"].ToString();
                                resultEmployee.PayMethod = payslipReader["PaymentMethod"].ToString();
                            }
                        }

                        SQLiteCommand phoneCommand = connection.CreateCommand();
                        // The phone type is read from PhoneNumberTypeId. The CASE still aliases
                        // its label as Type, so the reading loop is identical to the other
                        // loader's.
                        phoneCommand.CommandText = @"Select Value, PhoneNumberTypeId ,IsPrimary,
                            CASE PhoneNumberTypeId
                            WHEN 1 THEN 'Office'
                            WHEN 2 THEN 'Work Mobile'
                            WHEN 3 THEN 'Home'
                            WHEn 4 THEN 'Personal Mobile'
                            END AS [Type]

                        From PhoneNumbers WHERE PhoneNumbers.EmployeeId =  @EmployeeId AND IsPrimary = 1 ";
                        phoneCommand.Parameters.AddWithValue("@EmployeeId", resultEmployee.Id);
                        using (SQLiteDataReader phoneReader = phoneCommand.ExecuteReader())
                        {
                            while (phoneReader.Read())
                            {
                                string phoneNumber = phoneReader["Value"].ToString();
                                string type = phoneReader["Type"].ToString();
                                if (resultEmployee.PhoneNumbers == null)
                                    resultEmployee.PhoneNumbers = new List<PhoneNumber>();
                                resultEmployee.PhoneNumbers.Add(new PhoneNumber
                                {
                                    PhoneNum = phoneNumber,
                                    Type = type
                                });
                            }
                        }

                        SQLiteCommand emailCommand = connection.CreateCommand();
                        // The email type comes from EmailAddressTypeId and is labelled under the
                        // alias Type, as in the other loader.
                        emailCommand.CommandText = @"Select EmailAddresses.EmployeeId, Value, EmailAddressTypeId, IsPrimary,
                            CASE EmailAddressTypeId
                            WHEN 1 THEN 'Work'
                            WHEN 2 THEN 'Personal'                 
                            END AS [Type]
                            From EmailAddresses WHERE @EmployeeId = EmailAddresses.EmployeeId AND  IsPrimary = 1;";
                        emailCommand.Parameters.AddWithValue("@EmployeeId", resultEmployee.Id);

                        using (SQLiteDataReader emailReader = emailCommand.ExecuteReader())
                        {
                            while (emailReader.Read())
                            {
                                string emailAddress = emailReader["Value"].ToString();
                                string type = emailReader["Type"].ToString();
                                if (resultEmployee.Emails == null)
                                    resultEmployee.Emails = new List<Email>();
                                resultEmployee.Emails.Add(new Email
                                {
                                    EmailAddress = emailAddress,
                                    Type = type
                                });
                            }
                        }
                        SQLiteCommand pensionCommand = connection.CreateCommand();
                        // Selects the same single highest scheme type as the other loader, ordered
                        // here by PensionSchemeTypeId.
                        pensionCommand.CommandText = @"Select Distinct PensionSchemeTypeId,
                                            CASE PensionSchemeTypeId
                                            WHEN 1 THEN 'RBS'
                                            WHEN 2 THEN 'PRSA'
                                            WHEN 3 THEN 'RAC'
                                            END AS [PensionType]

                                            From PensionSchemes 
                                            LEFT JOIN PensionSchemeDeductions ON PensionSchemeDeductions.PensionSchemeId = PensionSchemes.Id
                                            LEFT JOIN Payslips ON Payslips.Id = PensionSchemeDeductions.PayslipId
                                            Where Payslips.EmployeeId = @EmployeeId  Order by PensionSchemeTypeId desc Limit 1";
                        pensionCommand.Parameters.AddWithValue("@EmployeeId", resultEmployee.Id);
                        using (SQLiteDataReader pensionReader = pensionCommand.ExecuteReader())
                        {
                            while (pensionReader.Read())
                            {
                                string pensionType = pensionReader["PensionType"].ToString();
                                if (resultEmployee.PensionType == null)
                                    resultEmployee.PensionType = new List<Pension>();
                                resultEmployee.PensionType.Add(new Pension
                                {
                                    PensionType = pensionType
                                });
                            }
                        }

                        SQLiteCommand periodCommand = connection.CreateCommand();
                        // Period numbers come from RevenueMonthNumber and RevenueWeekNumber here.
                        // The aliases LastMonth and LastWeek keep the selection logic below
                        // unchanged.
                        periodCommand.CommandText = @"Select MAX(RevenueMonthNumber) AS [LastMonth], 
                                                    Max(RevenueWeekNumber) AS [LastWeek]
                                                    From Payslips WHERE Payslips.EmployeeId = @EmployeeId AND IsOpen = 0";
                        periodCommand.Parameters.AddWithValue("@EmployeeId", resultEmployee.Id);
                        using (SQLiteDataReader periodReader = periodCommand.ExecuteReader())
                        {
                            while (periodReader.Read())
                            {
                                string weekNum = periodReader["LastWeek"].ToString();
                                string monthNum = periodReader["LastMonth"].ToString();
                                if (resultEmployee.PayFrequency == "Monthly" && monthNum != "")
                                {
                                    if (resultEmployee.LastPeriodProcesssed == null)
                                        resultEmployee.LastPeriodProcesssed = new List<LastPeriodProcessed>();
                                    resultEmployee.LastPeriodProcesssed.Add(new LastPeriodProcessed
                                    {
                                        LastPeriod = System.Convert.ToInt32(monthNum)
                                    });
                                }
                                else if (resultEmployee.LastPeriodProcesssed == null && weekNum != "")
                                {
                                    resultEmployee.LastPeriodProcesssed = new List<LastPeriodProcessed>();
                                    resultEmployee.LastPeriodProcesssed.Add(new LastPeriodProcessed
                                    {
                                        LastPeriod = System.Convert.ToInt32(weekNum)
                                    });
                                }
                            }
                        }
                    }

                    // AddPayslips runs once, after the whole list has been through the
                    // per-employee queries, so it also covers every employee in the list.
                    AddPayslips(connection, employees);
                    dataReader.Close();
                }
            }

        }

        /// <summary>
        /// Adds the latest Payslip for each employee.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="employees">The employees.</param>
        public void AddPayslips(SQLiteConnection connection, List<Employee> employees)
        {
            //---update payslip details
            foreach (Employee employee in employees)
            {
                // For each employee in the list, four queries run in turn: the aggregate payslip
                // row for cut-offs, CSO data, bank details and year-to-date sums; PRSI weeks
                // grouped by subclass; the latest pay date; and the subclass of the earliest
                // payslip. Each query looks only at payslips with IsOpen = 0.
                SQLiteCommand payslipCommand = connection.CreateCommand();
                // Aggregates with no GROUP BY collapse all of the employee's closed payslips into
                // one row. The sums are therefore year-to-date totals, the rate and bank columns
                // come from the row picked by max(PeriodId), and ORDER BY/LIMIT do nothing.
                payslipCommand.CommandText = @"Select AnnualPayeCredit, 
                                                AnnualPayeCutOffPoint, 
                                                AnnualUscCutOffPoint1,  
                                                AnnualUscCutOffPoint2,  
                                                AnnualUscCutOffPoint3,                                           
                                                CSOIsMinimumWage,
                                                CSOIsExcluded,
                                                CsoHoursPerWeek,
                                                PaymentBankAccountNumber,
                                                PaymentBankAccountName,
                                                PaymentBankSortCode,
                                                PaymentBankBranch,                                              
                                                AnnualLpt,
                                                PreviousEmploymentLpt,
                                                (AnnualLpt - PreviousEmploymentLpt) AS LPTRemaining,
                                                Payslips.EmployeeId, 
                                                Payslips.IsOpen,
                                                max(Payslips.PeriodId) AS LatestPeriodId,
                                                sum(Payslips.GrossPay) As YTDGrossPay,
                                                sum(Payslips.paye) AS YTDPaye,
                                                sum(payslips.EmployeePrsi) AS YTDPrsiEE,
                                                sum(payslips.EmployerPrsi) AS YTDPrsiER,
                                                sum(Payslips.Usc) AS YTDUsc,
                                                sum(Payslips.NetPay) AS YTDNet,
                                                sum(Payslips.EmployeePension + Payslips.EmployeeAdditionalVoluntaryPension) As YTDEEPension,
                                                sum(Payslips.EmployerPension) AS YTDERPension,
                                                sum(Payslips.PensionablePay) AS YTDPensionablePay,
                                                sum(Payslips.PayeablePay) AS YTDPayeablePay,
                                                sum(Payslips.EmployeePrsiablePay) AS YTDEEPrsiablePay,
                                                sum(payslips.EmployerPrsiablePay) AS YTDERPrsiablePay,
                                                sum(payslips.UscablePay) AS YTDUscablePay,
                                                sum(Payslips.Prd) AS YTDPrd,
                                                sum(Payslips.Lpt) AS YTDLpt,
                                                sum(Payslips.IllnessBenefit) AS YTDIllnessBenefit,
                                                sum(Payslips.NotionalPay) AS YTDNotionalPay,
                                                sum(Payslips.InsurableWeeks) AS TotalInsurableWeeks,

                                                CASE CSOIsMinimumWage
                                                WHEN 0 THEN 'Above'
                                                WHEN 1 THEN 'AtOrBelow'
                                                END AS [CSOMinWage],

                                                CASE CSOIsExcluded
                                                WHEN 1 THEN 'True'
                                                WHEN 2 THEN 'False'
                                                END AS [IsCSOExcluded]

                                            FROM Payslips WHERE Payslips.EmployeeId = @EmployeeId AND IsOpen = 0 Order by PeriodId desc limit 1 ";
                payslipCommand.Parameters.AddWithValue("@EmployeeId", employee.Id);

                using (SQLiteDataReader dataReader = payslipCommand.ExecuteReader())
                {
                    // The aggregate query returns one row even when the employee has no payslips
                    // with IsOpen = 0. Every column is then NULL, so all properties read through
                    // GetDataReaderFieldValue keep their defaults. UscRate1 and UscRate2 are still
                    // set, and UscRate3 and UscRate4 become null because both cut-offs are 0.
                    while (dataReader.Read())
                    {
                        GetDataReaderFieldValue(dataReader, "AnnualPayeCredit", employee, "AnnualTaxCredit");
                        GetDataReaderFieldValue(dataReader, "AnnualPayeCutOffPoint", employee, "AnnualCutOff");
                        GetDataReaderFieldValue(dataReader, "AnnualUscCutOffPoint1", employee, "USCCOP_1_A");

                        // These two rates are fixed here rather than read from the database, and
                        // they are set whatever the cut-off values are.
                        employee.UscRate1 = 1;
                        employee.UscRate2 = 3;


                        GetDataReaderFieldValue(dataReader, "AnnualUscCutOffPoint2", employee, "USCCOP_2_A");

                        // USCCOP_2_A must be read first, because this test uses it. A cut-off of
                        // 0, including a NULL column that left the default, gives UscRate3 null.
                        // Any non-zero cut-off gives 5.5.
                        if (employee.USCCOP_2_A == 0)
                            employee.UscRate3 = null;
                        else employee.UscRate3 = 5.5;

                        // The fourth band follows the same rule with the third cut-off: 0 leaves
                        // UscRate4 null, and any other value gives it 8.
                        GetDataReaderFieldValue(dataReader, "AnnualUscCutOffPoint3", employee, "USCCOP_3_A");
                        if (employee.USCCOP_3_A == 0)
                            employee.UscRate4 = null;
                            else employee.UscRate4 = 8;
                        // CSOMinWage receives the CASE label, 'Above' for 0 and 'AtOrBelow' for 1.
                        // IsCSOExcluded gets 'True' for a stored 1 and 'False' for a stored 2,
                        // converted to bool; any other stored value gives NULL, so the property
                        // keeps false. CsoHoursPerWeek is converted to the decimal CSOHoursWorked.
                        GetDataReaderFieldValue(dataReader, "CSOMinWage", employee, "CSOMinWage");
                        GetDataReaderFieldValue(dataReader, "CsoHoursPerWeek", employee, "CSOHoursWorked");
                        GetDataReaderFieldValue(dataReader, "IsCSOExcluded", employee, "IsCSOExcluded");
                        GetDataReaderFieldValue(dataReader, "PaymentBankAccountName", employee, "BankName");
                        GetDataReaderFieldValue(dataReader, "PaymentBankAccountNumber", employee, "BankAcNo");
                        GetDataReaderFieldValue(dataReader, "PaymentBankSortCode", employee, "SortCode");
                        GetDataReaderFieldValue(dataReader, "PaymentBankBranch", employee, "Branch");
                        // LPTRemaining is computed in SQL as AnnualLpt minus
                        // PreviousEmploymentLpt, for example 300 − 100 = 200. If either column is
                        // NULL, the difference is NULL and LPTAmount stays 0.
                        GetDataReaderFieldValue(dataReader, "LPTRemaining", employee, "LPTAmount");
                        // Each YTD sum covers all of the employee's payslips with IsOpen = 0. SUM
                        // ignores NULL entries, so a sum is NULL only when every entry is NULL,
                        // and the property then keeps 0. The pension figure adds EmployeePension
                        // and EmployeeAdditionalVoluntaryPension per payslip before summing, so a
                        // payslip where either is NULL contributes nothing to that sum.
                        GetDataReaderFieldValue(dataReader, "YTDGrossPay", employee, "YTDGross");
                        GetDataReaderFieldValue(dataReader, "YTDPaye", employee, "YTDTax");
                        GetDataReaderFieldValue(dataReader, "YTDPrsiEE", employee, "YTDPrsiEE");
                        GetDataReaderFieldValue(dataReader, "YTDPrsiER", employee, "YTDPrsiER");
                        GetDataReaderFieldValue(dataReader, "YTDUsc", employee, "YTDUsc");
                        GetDataReaderFieldValue(dataReader, "YTDNet", employee, "YTDNet");
                        GetDataReaderFieldValue(dataReader, "YTDEEPension", employee, "YTDPensionEE");
                        GetDataReaderFieldValue(dataReader, "YTDERPension", employee, "YTDPensionER");
                        GetDataReaderFieldValue(dataReader, "YTDPensionablePay", employee, "YTDPensionablePay");
                        GetDataReaderFieldValue(dataReader, "YTDPayeablePay", employee, "YTDPAYEableGross");
                        GetDataReaderFieldValue(dataReader, "YTDEEPrsiablePay", employee, "YTDPRSIableGross");
                        GetDataReaderFieldValue(dataReader, "YTDERPrsiablePay", employee, "YTDPRSIableERGross");
                        GetDataReaderFieldValue(dataReader, "YTDUscablePay", employee, "YTDUscableGross");
                        GetDataReaderFieldValue(dataReader, "YTDPrd", employee, "YTDPRD");
                        GetDataReaderFieldValue(dataReader, "YTDLpt", employee, "YTDLPT");
                        GetDataReaderFieldValue(dataReader, "YTDIllnessBenefit", employee, "YTDIllnessBenefit");
                        GetDataReaderFieldValue(dataReader, "YTDNotionalPay", employee, "YTDNotionalPay");
                        // TotalInsurableWeeks is the sum of InsurableWeeks over the same payslips,
                        // converted to int. The next query splits those weeks by subclass.
                        GetDataReaderFieldValue(dataReader, "TotalInsurableWeeks", employee, "TotalInsurableWeeks");
                    }
                }

                SQLiteCommand PRSIClassesCommand = connection.CreateCommand();
                // Groups the payslips with IsOpen = 0 by PRSI subclass name and sums their
                // insurable weeks, skipping payslips with no subclass name. For example, A1
                // payslips with 3 and 4 weeks and an AO payslip with 2 weeks give the rows (A1, 7)
                // and (AO, 2).
                PRSIClassesCommand.CommandText = @"SELECT  EmployeePrsiSubclassName, sum(InsurableWeeks) AS numberofweeks FROM Payslips WHERE Payslips.EmployeeId = @EmployeeId AND EmployeePrsiSubclassName IS NOT NULL AND Payslips.IsOpen = '0' GROUP BY EmployeePrsiSubclassName ";
                PRSIClassesCommand.Parameters.AddWithValue("@EmployeeId", employee.Id);
                using (SQLiteDataReader dataReader = PRSIClassesCommand.ExecuteReader())
                {

                    while (dataReader.Read())
                    {
                        string prsiClass = dataReader["EmployeePrsiSubclassName"].ToString();
                        // The sum is read as text and parsed, so it must be a whole number. A
                        // group whose InsurableWeeks are all NULL gives an empty string, which
                        // Convert.ToInt32 cannot parse.
                        int insurableWeeksCount = System.Convert.ToInt32(dataReader["numberofweeks"].ToString());

                        // Subclass names written with the letter O are rewritten with the digit
                        // zero: 'AO' becomes 'A0', and likewise 'SO' and 'JO'. All other names
                        // pass through unchanged. The same three replacements are repeated for the
                        // first-payslip class below, and the two sets must be kept in step.
                        if (prsiClass == "AO")
                        {
                            prsiClass = "A0";
                        }

                        if (prsiClass == "SO")
                        {
                            prsiClass = "S0";
                        }

                        if (prsiClass == "JO")
                        {
                            prsiClass = "J0";
                        }

                        // Each group adds one entry, so the example above ends with A1 at 7 weeks
                        // and A0 at 2. The list stays null when no payslip has a subclass name.
                        if (employee.StartingCumulativePrsiClasses == null)
                            employee.StartingCumulativePrsiClasses = new List<StartingCumulativePrsiClass>();
                        employee.StartingCumulativePrsiClasses.Add(new StartingCumulativePrsiClass
                        {
                            PrisSubclass = prsiClass,
                            NumberOfWeeks = insurableWeeksCount
                        });
                    }
                }

                SQLiteCommand commandPaydate = connection.CreateCommand();
                // Takes the single latest PayDate among payslips with IsOpen = 0, as SQLite orders
                // the stored values.
                commandPaydate.CommandText = @"Select PayDate From Payslips WHERE Payslips.EmployeeId = @EmployeeId AND IsOpen = 0 Order by PayDate Desc Limit 1 ";
                commandPaydate.Parameters.AddWithValue("@EmployeeId", employee.Id);
                using (SQLiteDataReader dataReader = commandPaydate.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // The date is turned into text and parsed back with Convert.ToDateTime,
                        // which uses the current culture's formats, so the stored form must parse
                        // there. Unlike values read through Convert, this one keeps whatever Kind
                        // parsing gives and is not marked UTC.
                        DateTime payDate = System.Convert.ToDateTime(dataReader["PayDate"].ToString());
                        if (employee.LastPayrollDates == null)
                            employee.LastPayrollDates = new List<LastPayrollDate>();
                        employee.LastPayrollDates.Add(new LastPayrollDate
                        {
                            LastPayDate = payDate
                        });
                    }
                }

                SQLiteCommand commandPRSIclass = connection.CreateCommand();
                // Ascending PeriodId with LIMIT 1 picks the earliest payslip with IsOpen = 0,
                // unlike the descending queries above. PRSIClasses therefore gets at most one
                // entry per call: the subclass on that payslip.
                commandPRSIclass.CommandText = @"Select EmployeePrsiSubclassName from Payslips Where Payslips.EmployeeId = @EmployeeId and IsOpen = 0 Order by PeriodId Limit 1 ";
                commandPRSIclass.Parameters.AddWithValue("@EmployeeId", employee.Id);
                using (SQLiteDataReader dataReader = commandPRSIclass.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // A NULL subclass name becomes an empty string here and is still added,
                        // because this query has no null filter, unlike the grouped query above.
                        var prsiClass = dataReader["EmployeePrsiSubclassName"].ToString();
                       
                        if (prsiClass == "AO")
                        {
                            prsiClass = "A0";
                        }

                        if (prsiClass == "SO")
                        {
                            prsiClass = "S0";
                        }

                        if (prsiClass == "JO")
                        {
                            prsiClass = "J0";
                        }

                        if (employee.PRSIClasses == null)
                            employee.PRSIClasses = new List<PRSIClass>();
                        employee.PRSIClasses.Add(new PRSIClass
                        {
                            PrsiClass = prsiClass
                        });
                    }
                }
            }
        }



        /// <summary>
        /// Extracts a data reader value and assigns it to a named property on an object.
        /// </summary>
        /// <param name="dataReader"></param>
        /// <param name="fieldName"></param>
        /// <param name="target"></param>
        /// <param name="propertyName"></param>
        /// <param name="conversionFunction"></param>
        /// <remarks>
        /// This method will convert to or from Nullable types.
        /// </remarks>
        /// <returns></returns>
        private static bool GetDataReaderFieldValue(SQLiteDataReader dataReader, string fieldName, object target, string propertyName, Func<object, object> conversionFunction = null)
        {
            // The column check ignores case. A missing column is reported on the console, and the
            // method returns false without touching the target; callers in this file ignore the
            // return value.
            bool found = false;
            for (int i = 0; i < dataReader.FieldCount; i++)
            {
                if (String.Compare(dataReader.GetName(i), fieldName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                Console.WriteLine(@"WARNING: '{0}' field does not exist in data reader.", fieldName);
                return false;
            }

            // A NULL column arrives as DBNull and leaves the property unchanged, which is why
            // defaults such as 0, false and null survive for missing data. The conversion function
            // is never called in that case.
            var dataValue = dataReader[fieldName];
            if (dataValue == null || dataValue is DBNull)
            {
                return false;
            }

            // The optional conversion function runs on the raw value before any type conversion.
            // Its result, a string in the decoding lambdas, is what Convert then turns into the
            // property type.
            if (conversionFunction != null)
                dataValue = conversionFunction(dataValue);

            // The lookup is by exact, case-sensitive property name on the runtime type of target.
            var propertyInfo = target.GetType().GetProperty(propertyName);
            // A missing property only prints a warning, and the method still returns true, so the
            // return value does not show that nothing was set.
            if (propertyInfo == null)
            {
                Console.WriteLine(@"WARNING: '{0}' property does not exist on [{1}].",
                    propertyName, target.GetType());
            }
            // This code just assigns an Int if it is assigned to a  Long... 
            // something that C# doesn't allow!
            else if (propertyInfo.PropertyType == typeof(long) || propertyInfo.PropertyType == typeof(long?))
            {
                // For long and long? properties, the value is written directly: a boxed int is
                // widened with ToInt64, and anything else is unboxed as long.
                if (dataValue is int)
                {
                    propertyInfo.SetValue(target, System.Convert.ToInt64((int)dataValue), null);
                }
                else
                {
                    propertyInfo.SetValue(target, (long)dataValue, null);
                }
            }
            else
            {
                // All other properties go through Convert, which handles nullable targets and
                // DateTime kinds. For example, the text 'True' becomes true for a bool property,
                // and an integer column value becomes an int for Id through ChangeType.
                propertyInfo.SetValue(target, Convert(dataValue, propertyInfo.PropertyType), null);
            }

            return true;
        }

        /// <summary>
        /// Converts a reader value to a property type: a Nullable&lt;T&gt; target is unwrapped to
        /// T, the value goes through System.Convert.ChangeType, and any DateTime result is marked
        /// as UTC. Because this method is named Convert, the rest of the class writes
        /// System.Convert in full to reach the framework class.
        /// </summary>
        private static object Convert(object source, Type destinationType)
        {

            // For a nullable target, a null source gives null; DBNull never arrives here because
            // the caller filters it out first. The underlying type is then used, so a DateTime?
            // property receives a plain DateTime that its setter accepts.
            if (destinationType.IsGenericType && (destinationType.GetGenericTypeDefinition() == typeof(Nullable<>)))
            {
                if (source == null)
                    return null;

                destinationType = Nullable.GetUnderlyingType(destinationType);
            }

            // ChangeType requires a value that can convert to the target, such as a double to
            // decimal or the string 'Weekly' to string. A value that cannot be converted throws,
            // and the exception passes up through the loader.
            var result = System.Convert.ChangeType(source, destinationType);

            if (result is DateTime)
            {
                var dtResult = (DateTime)result;
                // SpecifyKind only relabels: a stored 1990-05-01 00:00 stays 1990-05-01 00:00 but
                // is marked UTC, with no time-zone shift. Values already marked UTC are left as
                // they are.
                if (dtResult.Kind != DateTimeKind.Utc)
                    result = DateTime.SpecifyKind(dtResult, DateTimeKind.Utc);
            }

            return result;
        }

        /// <summary>
        /// One entry per PRSI subclass, holding the insurable weeks summed over payslips with
        /// IsOpen = 0, with the letter-O names already rewritten with a zero.
        /// </summary>
        internal class StartingCumulativePrsiClass
        {
            public int NumberOfWeeks { get; set; }
            public string PrisSubclass { get; set; }
        }

        /// <summary>
        /// Holds a PRSI subclass name. AddPayslips adds at most one per call, taken from the
        /// employee's earliest payslip with IsOpen = 0.
        /// </summary>
        internal class PRSIClass
        {
            public string PrsiClass { get; set; }
        }

        /// <summary>
        /// Type receives the text label produced by the phone query's CASE, such as 'Home', not the
        /// numeric code. It is an empty string for a code outside 1 to 4.
        /// </summary>
        internal class PhoneNumber
        {
            /// <summary>
            /// Gets or sets the Phone NUmber
            /// </summary>
            public string PhoneNum { get; set; }

            /// <summary>
            /// 1 - Office, 2 - Work Mobile, 3 - Home, 4 - Personal Mobile
            /// </summary>
            public string Type { get; set; }
        }

        /// <summary>
        /// As with phone numbers, Type holds the label 'Work' or 'Personal' from the email query,
        /// or an empty string for any other code.
        /// </summary>
        internal class Email
        {
            /// <summary>
            /// Gets or sets the Email address.
            /// </summary>
            public string EmailAddress { get; set; }

            /// <summary>
            /// 1 - Work, 2 - Personal
            /// </summary>
            public string Type { get; set; }
        }

        /// <summary>
        /// Holds the highest month number for monthly employees, otherwise the highest week number,
        /// taken from payslips with IsOpen = 0.
        /// </summary>
        internal class LastPeriodProcessed
        {
            public int LastPeriod { get; set; }
        }

        /// <summary>
        /// Holds the latest PayDate parsed from payslips with IsOpen = 0. At most one is added per
        /// AddPayslips call.
        /// </summary>
        internal class LastPayrollDate
        {
            public DateTime LastPayDate { get; set; }
        }
        /// <summary>
        /// Holds the label 'RBS', 'PRSA' or 'RAC' for the highest scheme type found on the
        /// employee's payslip deductions, or an empty string for any other type.
        /// </summary>
        internal class Pension
        {
            public string PensionType { get; set; }
        }
    }
}
