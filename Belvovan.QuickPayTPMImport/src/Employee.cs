/*
 * Parses a fixed-layout binary employee file into Employee objects, one record after another,
 * until the stream ends or a record has a blank surname. ReadEmployees opens the file into the
 * static stream and walks each record with alternating SkipBytes and ReadString calls, so every
 * offset depends on the exact order of those calls. ReadString, ReadBytes and SkipBytes share that
 * static stream and the end-of-file flag. Only one file can be read at a time, and the helpers
 * work only after ReadEmployees has opened the stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Belvovan.QuickPayTPMImport
{
    internal class Employee
    {
        /// <summary>
        /// Padding characters stripped from both ends of every fixed-width field.
        /// </summary>
        private static readonly char[] TrimChars = {' ', '\r', '\n', '\0'};
        /// <summary>
        /// Shared by all instances; ReadEmployees opens and closes it, and the helpers below read
        /// from its current position.
        /// </summary>
        private static FileStream _fileStream;
        /// <summary>
        /// Recomputed after every read or skip as position &gt;= length, and this is what ends the
        /// record loop.
        /// </summary>
        private static bool _isEndOfFile;
        private long? _frequencyId;
        public string EmploymentId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PPSN { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressLine4 { get; set; }
        public DateTime? DOB { get; set; }
        public string TelePhone { get; set; }
        public string BankAcNo { get; set; }
        public string SortCode { get; set; }
        public string BankName { get; set; }
        public string Branch { get; set; }
        public string TaxBasis { get; set; }
        public bool isTerminated { get; set; }
        public DateTime? DateofLeaving { get; set; }
        public string PayFrequency { get; set; }
        public string PayMethod { get; set; }
        public DateTime? StartDate { get; set; }
        public decimal p45USCGross { get; set; }
        public decimal p45USC { get; set; }
        public string PRSIClass { get; set; }
        public bool IsDirector { get; set; }
        public string WorksNo { get; set; }
        public string Email { get; set; }
        public string EmailPass { get; set; }
        public bool DeductPRD { get; set; }
        public decimal EEPension { get; set; }
        public decimal ERPension { get; set; }
        public decimal EEPrsa { get; set; }
        public decimal ERPrsa { get; set; }
        public string CSOEmployeeType { get; set; }
        public string CSOEmployeeClass { get; set; }
        public string CSOMinWage { get; set; }
        public decimal CSOhours { get; set; }
        public string PaymentBic { get; set; }
        public string PaymentIban { get; set; }



        /// <summary>
        /// Appends one new Employee per record to the caller's list; the instance this is called on
        /// only acts as a reader and is not filled. frequency is the one-character code from
        /// Employer.ReadCompany. The file must exist, since FileMode.Open throws otherwise.
        /// </summary>
        internal void ReadEmployees(string employeeFile, List<Employee> employees, string frequency)
        {
            _fileStream = new FileStream(employeeFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            // An empty file sets the flag at once, so no record is read.
            _isEndOfFile = _fileStream.Position >= _fileStream.Length;

            // Any code other than W or F maps to Monthly, including null when the company file
            // gave none.
            string pay;
            if (frequency == "W") pay = "Weekly";
            else if (frequency == "F") pay = "Fortnightly";
            else pay = "Monthly";

            // Each pass consumes a full record of 25114 bytes, the sum of every skip and read
            // below, so record n starts at byte 25114 × n. Changing any width shifts every later
            // field and every later record.
            while (!_isEndOfFile)
            {
                var employee = new Employee();
                // Every imported employee gets the same fixed id.
                employee.EmploymentId = "1";
                SkipBytes(2); //SkipBytes 2
                employee.LastName = ReadString(20);
                // A blank surname is taken as the end of the data, even if bytes remain.
                if (string.IsNullOrEmpty(employee.LastName))
                {
                    _isEndOfFile = true;
                }
                else
                {
                    SkipBytes(32);

                    //Address1
                    var addressLine1 = ReadString(25);
                    if (!string.IsNullOrEmpty(addressLine1))
                        employee.AddressLine1 = addressLine1;

                    SkipBytes(1); //SkipBytes 1
                                  //Address2
                    var addressLine2 = ReadString(25);
                    if (!string.IsNullOrEmpty(addressLine2))
                        employee.AddressLine2 = addressLine2;

                    SkipBytes(1); //SkipBytes 1
                                  //Address3
                    var addressLine3 = ReadString(25);
                    if (!string.IsNullOrEmpty(addressLine3))
                        employee.AddressLine3 = addressLine3;

                    SkipBytes(1); //SkipBytes 1
                                  //Address4
                    var addressLine4 = ReadString(25);
                    if (!string.IsNullOrEmpty(addressLine4))
                        employee.AddressLine4 = addressLine4;

                    SkipBytes(1); //SkipBytes 1
                                  //Tele
                    var tel = ReadString(15);
                    if (!string.IsNullOrEmpty(tel))
                        employee.TelePhone = tel;

                    SkipBytes(29);

                    var ppsn = ReadString(9);
                    if (!string.IsNullOrEmpty(ppsn))
                        employee.PPSN = ppsn;

                    SkipBytes(1); //SkipBytes 1                             


                    var prsiClass = ReadString(2);
                    if (!string.IsNullOrEmpty(prsiClass))
                        employee.PRSIClass = prsiClass;

                    SkipBytes(55);
                                   //PaymentBank Sortcode
                    var bankSortCode = ReadString(6);
                    // A sort code of six underscores counts as empty, so that employee is paid in
                    // cash.
                    if (bankSortCode == "______")
                        bankSortCode = null;

                    // The pay method depends only on the sort code, so an account number without a
                    // sort code still yields Cash.
                    if (!string.IsNullOrEmpty(bankSortCode))
                    {
                        employee.PayMethod = "BANK";
                        employee.SortCode = bankSortCode;
                    }
                    else
                    {
                        employee.PayMethod = "Cash";
                    }


                    SkipBytes(3); //SkipBytes 3
                                  //PaymentBank AccountNUmber
                    var bankAcNo = ReadString(8);
                    if (!string.IsNullOrEmpty(bankAcNo))
                        employee.BankAcNo = bankAcNo;

                    SkipBytes(3); //SkipBytes 3
                                  //Bank Name 
                    var bankName = ReadString(25);
                    if (!string.IsNullOrEmpty(bankName))
                        employee.BankName = bankName;

                    // With the fields before it, this skip puts the first name at offset 2036
                    // within the record.
                    SkipBytes(1722); // All the way to the first name


                    //First Name
                    var first = ReadString(15);

                    employee.FirstName = first;

                    // This skip puts the IBAN at offset 25024 within the record.
                    SkipBytes(22973); // All the way to the IBAN

                    //Employee IBAN
                    var iban = ReadString(37);
                    if (!string.IsNullOrEmpty(iban))
                        employee.PaymentIban = iban;


                    SkipBytes(4); // All the way to the BIC

                    //Employee BIC
                    var bic = ReadString(11);
                    if (!string.IsNullOrEmpty(bic))
                        employee.PaymentBic = bic;

                    // Ends the record at byte 25114, so the next pass starts on the next record's
                    // two leading bytes.
                    SkipBytes(38); // All the way to the start of the next employee

                    // Tax basis is not read from the file; every employee is given Emergency.
                    employee.TaxBasis = "Emergency";

                    employee.PayFrequency = pay;

                    employees.Add(employee);
                }
            }
            _fileStream.Close();
            _frequencyId = null;
        }

        /// <summary>
        /// Reads length bytes, decodes them with Encoding.Default and strips TrimChars from both
        /// ends. A field that is blank after trimming comes back as null, so callers only test for
        /// null or empty. For example, "Smith" followed by 15 spaces in the 20-byte surname field
        /// yields "Smith".
        /// </summary>
        public static string ReadString(int length)
        {
            var bytes = ReadBytes(length);
            var fieldText = Encoding.Default.GetString(bytes);
            if (!string.IsNullOrEmpty(fieldText))
                fieldText = fieldText.Trim(TrimChars);

            if (!string.IsNullOrEmpty(fieldText))
                return fieldText;
            return null;
        }

        /// <summary>
        /// Advances the shared stream by up to length bytes. If fewer bytes remain, the unfilled
        /// tail of the array stays zero, and ReadString trims that away.
        /// </summary>
        public static byte[] ReadBytes(int length)
        {
            var bytes = new byte[length];
            _fileStream.Read(bytes, 0, length);
            _isEndOfFile = _fileStream.Position >= _fileStream.Length;
            return bytes;
        }

        /// <summary>
        /// Moves relative to the current position. Seeking past the end is allowed, and the
        /// end-of-file flag then becomes true.
        /// </summary>
        private static void SkipBytes(int length)
        {
            _fileStream.Seek(length, SeekOrigin.Current);
            _isEndOfFile = _fileStream.Position >= _fileStream.Length;
        }
    }
}
