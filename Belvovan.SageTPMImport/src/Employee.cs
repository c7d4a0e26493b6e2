/*
 * Reads every row of the EMPLMAST table over an already open OleDb connection into Employee
 * objects, turning one-letter codes into the words the XML export writes and stored numbers into
 * decimals. The class is both the record type and its loader: ReadEmployees runs on a throwaway
 * instance and appends new instances to the caller's list. Pay frequency is not stored per row.
 * The caller passes the employer's frequency code, and every employee gets the same value.
 * Employer.ReadCompany opens the connection and leaves it open, so it must run first on the same
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace Belvovan.SageTPMImport
{
    class Employee
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PPSN { get; set; }
        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string AddressLine3 { get; set; }

        public string AddressLine4 { get; set; }

        /// <summary>
        /// Stays null when BIRTH_DATE is DBNull or empty; GetXml then writes an empty DateofBirth
        /// element.
        /// </summary>
        public DateTime? DOB { get; set; }

        public string TelePhone { get; set; }

        public string BankAcNo { get; set; }

        public string SortCode { get; set; }

        public string BankName { get; set; }

        public string Branch { get; set; }

        /// <summary>
        /// Holds Cumulative, Emergency or Week1. Any other TAX_STATUS code leaves it null.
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
        /// Holds one of Weekly, Fortnightly or Monthly, taken from the frequency argument of
        /// ReadEmployees and shared by every employee in the list.
        /// </summary>
        public string PayFrequency { get; set; }

        /// <summary>
        /// Holds Cash, Cheque or BANK. Any other PAY_METHOD code leaves it null, which exports as
        /// an empty element.
        /// </summary>
        public string PayMethod { get; set; }

        public DateTime? StartDate { get; set; }

        public decimal P45Gross { get; set; }

        public decimal p45Tax { get; set; }

        public decimal p45USCGross { get; set; }

        public decimal p45USC { get; set; }

        public string PRSIClass { get; set; }

        public bool IsDirector { get; set; }

        public string WorksNo { get; set; }

        public string Email { get; set; }

        public string EmailPass { get; set; }

        /// <summary>
        /// True only when PRD_STATUS is exactly "C"; otherwise it keeps the default false.
        /// </summary>
        public bool DeductPRD { get; set; }
        /// <summary>
        /// USCCOP_1_A to USCCOP_3_A are read unchanged from USC_CTOFF1 to USC_CTOFF3 and exported
        /// as USCBand1 to USCBand3.
        /// </summary>
        public decimal USCCOP_1_A { get; set; }

        public decimal USCCOP_2_A { get; set; }

        public decimal USCCOP_3_A { get; set; }

        /// <summary>
        /// The four rate fields get 0 in place of a stored -1, so no -1 reaches the output.
        /// </summary>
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

        /// <summary>
        /// Always set to the text "False" by ReadEmployees, not to a bool.
        /// </summary>
        public string CSOMinWage { get; set; }

        public decimal CSOhours { get; set; }



        /// <summary>
        /// Builds one new Employee per row and adds it to employees. Existing entries are kept, so
        /// a list passed twice accumulates rows. The instance this is called on is not filled in.
        /// The first Convert.ToDecimal or Convert.ToDateTime that fails throws out of the loop. The
        /// rows read before that stay in the list, and the reader is not closed.
        /// </summary>
        public void ReadEmployees(OleDbConnection connection, List<Employee> employees, string frequency)

        {

            // The code maps "W" to Weekly and "F" to Fortnightly. Anything else, including null or
            // an empty string, falls through to Monthly.
            string payFrequency;

            if (frequency == "W")

            {

                payFrequency = "Weekly";

            }

            else if (frequency == "F")

            {

                payFrequency = "Fortnightly";

            }

            else

            {

                payFrequency = "Monthly";

            }



            // The query has no WHERE clause, so every employee row is exported. string.Format has
            // no arguments here and returns the text as it stands.
            var command = new OleDbCommand(

            string.Format(@"SELECT 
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
DIRECTOR,
RSI_NO,
BANK_CODE,
AC_CODE,
AC_NAME,
EMAIL_ADDR,
EMAIL_PASS,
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
CSO_STDHRS




                                                                FROM EMPLMAST"), connection);

            // ExecuteReader needs the connection to be open already. ReadEmployees does not open
            // it itself.
            var reader = command.ExecuteReader();

            while (reader.Read())

            {

                var employee = new Employee();

                employee.PayFrequency = payFrequency;

                // ToString on a DBNull column gives an empty string, so the text fields read this
                // way are never null.
                employee.WorksNo = reader["EMPLOYEE"].ToString();

                employee.FirstName = reader["FIRST"].ToString();




                employee.LastName = reader["NAME"].ToString();



                employee.AddressLine1 = reader["ADDR1"].ToString();

                employee.AddressLine2 = reader["ADDR2"].ToString();



                employee.AddressLine3 = reader["ADDR3"].ToString();

                employee.AddressLine4 = reader["ADDR4"].ToString();

                // Matching is exact and case-sensitive. A lowercase or padded code matches none of
                // the branches, and PayMethod stays null.
                var payMethodCode = reader["PAY_METHOD"].ToString();

                if (payMethodCode == "C")

                {

                    employee.PayMethod = "Cash";

                }

                else if (payMethodCode == "Q")

                {

                    employee.PayMethod = "Cheque";

                }

                else if (payMethodCode == "P")

                {

                    employee.PayMethod = "BANK";

                }

                var taxBasisCode = reader["TAX_STATUS"].ToString();



                if (taxBasisCode == "N")

                {

                    employee.TaxBasis = "Cumulative";

                }

                else if (taxBasisCode == "E")

                {

                    employee.TaxBasis = "Emergency";

                }

                else if (taxBasisCode == "W")

                {

                    employee.TaxBasis = "Week1";

                }



                employee.PRSIClass = reader["PRSI_CODE"].ToString();

                // This check catches both DBNull and an empty value before the conversion, because
                // either one would make Convert.ToDateTime fail.
                if (!string.IsNullOrEmpty(reader["BIRTH_DATE"].ToString()))

                {

                    employee.DOB = Convert.ToDateTime(reader["BIRTH_DATE"]);

                }

                if (reader["DIRECTOR"].ToString() == "Y")

                {

                    employee.IsDirector = true;

                }

                else

                {

                    employee.IsDirector = false;

                }

                // Only the PPSN value is trimmed. The other text columns keep any padding the
                // table stores.
                employee.PPSN = reader["RSI_NO"].ToString().Trim();

                employee.SortCode = reader["BANK_CODE"].ToString();



                employee.BankAcNo = reader["AC_CODE"].ToString();

                employee.BankName = reader["AC_NAME"].ToString();

                employee.Email = reader["EMAIL_ADDR"].ToString();



                employee.EmailPass = reader["EMAIL_PASS"].ToString();

                employee.TelePhone = reader["MOBILE"].ToString();
                if(reader["PRD_STATUS"].ToString() == "C")
                {

                    employee.DeductPRD = true;
                }



                // Convert.ToDecimal throws on DBNull. A null in any of the numeric columns read
                // this way aborts the whole read, and Main's error box is shown.
                employee.AnnualCutOff = Convert.ToDecimal(reader["TAX_CTOFF1"]);

                employee.AnnualTaxCredit = Convert.ToDecimal(reader["YEARLY_TCR"]);

                // The rate is compared as text. "-1" becomes 0, and any other value such as "4" is
                // parsed to 4m. The parse uses the current culture's number format.
                var uscrate1 = reader["USC_RATE1"].ToString();

                if (uscrate1 == "-1")

                {

                    employee.UscRate1 = 0;

                }

                else

                {

                    employee.UscRate1 = Convert.ToDecimal(uscrate1);

                }

                var uscrate2 = reader["USC_RATE2"].ToString();

                if (uscrate2 == "-1")

                {

                    employee.UscRate2 = 0;

                }

                else

                {

                    employee.UscRate2 = Convert.ToDecimal(uscrate2);

                }

                var uscrate3 = reader["USC_RATE3"].ToString();

                if (uscrate3 == "-1")

                {

                    employee.UscRate3 = 0;

                }

                else

                {

                    employee.UscRate3 = Convert.ToDecimal(uscrate3);

                }

                // The fourth rate is converted directly and a stored -1 is then written out as 0,
                // as for the first three rates.
                employee.UscRate4 = Convert.ToDecimal(reader["USC_RATE4"]);

                if (employee.UscRate4 == -1)

                {

                    employee.UscRate4 = 0;

                }



                employee.USCCOP_1_A = Convert.ToDecimal(reader["USC_CTOFF1"]);





                employee.USCCOP_2_A = Convert.ToDecimal(reader["USC_CTOFF2"]);





                employee.USCCOP_3_A = Convert.ToDecimal(reader["USC_CTOFF3"]);



                // Both exemption flags become true only for "Y" and otherwise stay false.
                if (reader["TAX_EXEMPT"].ToString() == "Y")

                {

                    employee.isPAYEExempt = true;

                }



                if (reader["USC_EXEMPT"].ToString() == "Y")

                {

                    employee.isUSCExempt = true;

                }

                // The code maps M to Manager, C to Clerical and P to Other. Any other CSO_CAT
                // value leaves the type null.
                var csoType = reader["CSO_CAT"].ToString();

                if (csoType == "M")

                {

                    employee.CSOEmployeeType = "Manager";

                }

                else if (csoType == "C")

                {

                    employee.CSOEmployeeType = "Clerical";

                }

                else if (csoType == "P")

                {

                    employee.CSOEmployeeType = "Other";

                }

                // The code maps F to Full Time, P to Part Time and O to Apprentice. Other codes
                // leave the class null.
                var csoClass = reader["CSO_E_BAS"].ToString();

                if (csoClass == "F")

                {

                    employee.CSOEmployeeClass = "Full Time";

                }

                else if (csoClass == "P")

                {

                    employee.CSOEmployeeClass = "Part Time";

                }

                else if (csoClass == "O")

                {

                    employee.CSOEmployeeClass = "Apprentice";

                }

                employee.CSOhours = Convert.ToDecimal(reader["CSO_STDHRS"]);

                employee.CSOMinWage = "False";





                employees.Add(employee);

            }

            // Only the reader is closed. The connection stays open for its owner.
            reader.Close();

        }
    }
}
