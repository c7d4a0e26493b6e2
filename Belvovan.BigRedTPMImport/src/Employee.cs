/*
 * Loads every row of the Employee table through an OLE DB connection into new Employee objects and
 * appends them to a list the caller supplies. Single-letter codes become descriptive strings, and
 * monthly amounts are multiplied by 12 to give annual ones. Rows whose finish date falls before
 * StartOfYear are left out; the remaining rows become either current or terminated employees.
 * ReadEmployees opens the connection itself and closes it when the loop ends, so it must be handed
 * a closed connection.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace Belvovan.BigRedTPMImport
{
    /// <summary>
    /// Holds one employee record. Properties that ReadEmployees does not set, such as the weekly
    /// and monthly figures and the pension fields, keep their defaults of null, zero or false.
    /// </summary>
    class Employee
    {

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PPSN { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressLine4 { get; set; }
        public string Eircode { get; set; }
        public DateTime? DOB { get; set; }
        public string TelePhone { get; set; }
        public string BankAcNo { get; set; }
        public string SortCode { get; set; }
        public string BankName { get; set; }
        public string Branch { get; set; }
        public string TaxBasis { get; set; }
        public bool isTerminated { get; set; }
        public DateTime? DateofLeaving { get; set; }
        /// <summary>
        /// Filled as the monthly credit times 12; for example, an MTAXCREDIT of 275 is stored as
        /// 3300.
        /// </summary>
        public decimal AnnualTaxCredit { get; set; }
        public decimal MonthlyTaxCredit { get; set; }
        public decimal WeeklyTaxCredit { get; set; }
        public decimal AnnualCutOff { get; set; }
        public decimal MonthlyCutOff { get; set; }
        public decimal WeeklyCutOff { get; set; }

        public string PayFrequency { get; set; }
        public string PayMethod { get; set; }
        public DateTime? StartDate { get; set; }
        public string PRSIClass { get; set; }
        public bool IsDirector { get; set; }
        public string WorksNo { get; set; }
        public string Email { get; set; }
        public string EmailPass { get; set; }
        public bool DeductPRD { get; set; }
        /// <summary>
        /// These three bands are annual cut-offs, each built from its monthly column times 12.
        /// </summary>
        public decimal USCCOP_1_A { get; set; }
        public decimal USCCOP_2_A { get; set; }
        public decimal USCCOP_3_A { get; set; }
        public decimal UscRate1 { get; set; }
        public decimal UscRate2 { get; set; }
        public decimal? UscRate3 { get; set; }
        public decimal? UscRate4 { get; set; }
        public bool isUSCExempt { get; set; }
        public bool isPAYEExempt { get; set; }
        public decimal LPTAmount { get; set; }
        public string PensionType { get; set; }
        public decimal EEPension { get; set; }
        public decimal ERPension { get; set; }
        public decimal EEPrsa { get; set; }
        public decimal ERPrsa { get; set; }
        public string CSOEmployeeType { get; set; }
        public string CSOEmployeeClass { get; set; }
        public bool CSOMinWage { get; set; }
        public decimal CSOhours { get; set; }

        /// <summary>
        /// Any finish date earlier than this makes ReadEmployees skip the row, so people who left
        /// before the year began are not imported.
        /// </summary>
        private static DateTime StartOfYear = new DateTime(2017, 1, 1);
        /// <summary>
        /// A finish date equal to this value means no finish date is stored, so it is turned into
        /// null and the employee counts as current.
        /// </summary>
        private static DateTime dataBaseDefautDate = new DateTime(1899, 12, 30);

        /// <summary>
        /// The instance this is called on is not changed; each row produces a fresh Employee.
        /// Entries are added to the list after anything already in it.
        /// </summary>
        public void ReadEmployees(OleDbConnection connection, List<Employee> employees)
        {
            const string queryAllEmployees = @"SELECT 
                                                               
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
WTAXCREDIT,
MTAXCREDIT,
MCUTOFF,
STARTDATE,
DOB,
FINISHDATE,
PHONE,
TAXBASIS,
EXTFMUSC,
MUCUTOF1,
MUCUTOF2,
MUCUTOF3,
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

FROM Employee";

            // OleDbConnection.Open throws if the connection is already open, so callers must pass
            // it in closed.
            connection.Open(); 

            var cmd = new OleDbCommand(queryAllEmployees, connection);

            var employeeReader = cmd.ExecuteReader();
            while (employeeReader.Read())
            {
                 var emp = new Employee();
                
                // DBNull.ToString() returns an empty string, so empty text columns become ""
                // instead of throwing.
                emp.WorksNo = employeeReader["EMPNO"].ToString().Trim();
                emp.FirstName = employeeReader["FNAME"].ToString().Trim();
                emp.LastName = employeeReader["LNAME"].ToString().Trim();
                emp.PPSN= employeeReader["RSINO"].ToString().Trim();
                emp.AddressLine1 = employeeReader["ADDR1"].ToString().Trim();
                emp.AddressLine2 = employeeReader["ADDR2"].ToString().Trim();
                emp.AddressLine3 = employeeReader["ADDR3"].ToString().Trim();
                emp.AddressLine4 = employeeReader["COUNTY"].ToString().Trim();
                emp.Eircode = employeeReader["POSTCODE"].ToString().Trim();
                // Any code other than W, M or F leaves PayFrequency null.
                var payFreq = employeeReader["PAYPERIOD"].ToString().Trim();
                if (payFreq == "W" )
                {
                    emp.PayFrequency = "Weekly" ;
                }
                if(payFreq == "M")
                {
                    emp.PayFrequency = "Monthly";
                }
                if(payFreq == "F")
                {
                    emp.PayFrequency = "Fortnightly";
                }
                // Convert.ToDecimal and Convert.ToDateTime throw on DBNull, so one empty numeric
                // or date column ends the whole read and the exception reaches Main's catch.
                emp.AnnualTaxCredit = Convert.ToDecimal(employeeReader["MTAXCREDIT"])*12;
                emp.AnnualCutOff = Convert.ToDecimal(employeeReader["MCUTOFF"])*12;
                emp.DOB = Convert.ToDateTime(employeeReader["DOB"]);
                // finDate is worked out here and copied to the employee below, setting
                // DateofLeaving and isTerminated.
                DateTime? finDate = Convert.ToDateTime(employeeReader["FINISHDATE"]);
                if (finDate == dataBaseDefautDate)
                {
                    finDate = null;
                }
                else if (finDate < StartOfYear)
                {
                    // Skips the half-filled object before it is added, so the row never reaches
                    // the list.
                    continue;
                }
          
                emp.DateofLeaving = finDate;
                // A stored finish date inside the year gives true; the placeholder date, already
                // turned into null above, gives false.
                emp.isTerminated = finDate != null;
                emp.TelePhone = employeeReader["PHONE"].ToString().Trim() ;
                var taxBasis = employeeReader["TAXBASIS"].ToString().Trim() ;
                if (taxBasis == "C")
                {
                    emp.TaxBasis = "Cumulative";
                }
                if(taxBasis == "W")
                {
                    emp.TaxBasis = "Week1";
                }
                if(taxBasis == "E")
                {
                    emp.TaxBasis = "Emergency";
                }
       
                // Only an exact "Y" marks the employee exempt; otherwise the flag stays false.
                if(employeeReader["EXTFMUSC"].ToString().Trim() == "Y")
                {
                    emp.isUSCExempt = true;
                }
                emp.USCCOP_1_A = Convert.ToDecimal(employeeReader["MUCUTOF1"]) * 12;
                emp.USCCOP_2_A = Convert.ToDecimal(employeeReader["MUCUTOF2"]) * 12;
                emp.USCCOP_3_A = Convert.ToDecimal(employeeReader["MUCUTOF3"]) * 12;
                emp.UscRate1 = Convert.ToDecimal(employeeReader["USCRATE1"]);
                emp.UscRate2 = Convert.ToDecimal(employeeReader["USCRATE2"]);
                emp.UscRate3 = Convert.ToDecimal(employeeReader["USCRATE3"]);
                emp.UscRate4 = Convert.ToDecimal(employeeReader["USCRATE4"]);
                // The value is not trimmed, so only an exact "D" gives Credit Transfer; any other
                // value, including an empty one, gives Cash.
                if (employeeReader["PAYMETHOD"].ToString() == "D")
                {
                    emp.PayMethod = "Credit Transfer";
                }
                else
                {
                    emp.PayMethod = "Cash";
                }
                // Columns are cross-mapped here: BANKNAME goes to Branch and ACCNAME goes to
                // BankName.
                emp.Branch = employeeReader["BANKNAME"].ToString().Trim();
                emp.BankName = employeeReader["ACCNAME"].ToString().Trim();
                emp.BankAcNo = employeeReader["ACCNO"].ToString().Trim();
                emp.SortCode = employeeReader["SORTCODE"].ToString().Trim() ;
                var catEmp = employeeReader["CSO_CATE"].ToString().Trim() ;
                if (catEmp == "M")
                {
                    emp.CSOEmployeeType = "Manager";
                }
                else if (catEmp == "C")
                {
                    emp.CSOEmployeeType = "Clerical";
                }
                else if (catEmp == "O")
                {
                    emp.CSOEmployeeType = "Other";
                }
                // This value is not trimmed, and anything other than an exact "F" or "P",
                // including empty, falls through to Apprentice.
                var typeEmp = employeeReader["CSO_TYPE"].ToString();
                if (typeEmp == "F")
                {
                    emp.CSOEmployeeClass = "Full Time";
                }
                else if (typeEmp == "P")
                {
                    emp.CSOEmployeeClass = "Part Time";
                }
                else
                {
                    emp.CSOEmployeeClass = "Apprentice";
                }
                emp.CSOhours = Convert.ToDecimal(employeeReader["HRSFACT"]);
                // CSOMinWage and PRSIClass are fixed values here, not read from the table.
                emp.CSOMinWage = false;
                emp.Email = employeeReader["EMAIL_GEN"].ToString().Trim();
                emp.EmailPass = employeeReader["EMAIL_PS"].ToString().Trim();
                if (employeeReader["DIRECTOR"].ToString() == "Y")
                {
                    emp.IsDirector = true;
                }
                emp.PRSIClass = "A1";
                employees.Add(emp);
            }
            employeeReader.Close();
            // Closing the connection leaves it ready to be opened again.
            connection.Close();
        }
    }
}
