using System;
using System.Text;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The names and numbers the data file holds encoded (the Encrypted* columns, as the importers write
    /// them), and the previous year's annual leave figures an import reads beside this year's.
    /// </summary>
    public partial class Employee
    {
        public string Name
        {
            get { return Decode(EncryptedName, "FORENAME_KEY_PLACEHOLDER", 252); }
            set { EncryptedName = Encode(value, "FORENAME_KEY_PLACEHOLDER", 252); }
        }

        public string MiddleName
        {
            get { return Decode(EncryptedMiddleName, "MIDDLE_NAME_KEY_PLACEHOLDER", 1215); }
            set { EncryptedMiddleName = Encode(value, "MIDDLE_NAME_KEY_PLACEHOLDER", 1215); }
        }

        public string Surname
        {
            get { return Decode(EncryptedSurname, "SURNAME_KEY_PLACEHOLDER", 34); }
            set { EncryptedSurname = Encode(value, "SURNAME_KEY_PLACEHOLDER", 34); }
        }

        public string NationalInsuranceNumber
        {
            get { return Decode(EncryptedNationalInsuranceNumber, "NINO_KEY_PLACEHOLDER", 991); }
            set { EncryptedNationalInsuranceNumber = Encode(value, "NINO_KEY_PLACEHOLDER", 991); }
        }

        public string WorksNumber
        {
            get { return Decode(EncryptedWorksNumber, "WORKS_NUMBER_KEY_PLACEHOLDER", 19); }
            set { EncryptedWorksNumber = Encode(value, "WORKS_NUMBER_KEY_PLACEHOLDER", 19); }
        }

        /// <summary>
        /// The works number for sorting: a number padded with zeros to six digits, so that 9 comes
        /// before 10; any other works number as it is.
        /// </summary>
        public string SortableWorksNumber => int.TryParse(WorksNumber, out _) ? WorksNumber.PadLeft(6, '0') : WorksNumber;

        public string PassportNumber
        {
            get { return Decode(EncryptedPassportNumber, "PASSPORT_KEY_PLACEHOLDER", 19); }
            set { EncryptedPassportNumber = Encode(value, "PASSPORT_KEY_PLACEHOLDER", 19); }
        }

        /// <summary>
        /// The previous year's entitlement settings (year 1 of the file imported), kept while importing for the carry-over.
        /// </summary>
        public AnnualLeaveEntitlementCalculationMethod Import_AnnualLeaveEntitlementCalculationMethod { get; set; }

        public decimal Import_AnnualLeaveWeeksAllowance { get; set; }

        public decimal Import_NumberOfAnnualLeaveDaysInYear { get; set; }

        public decimal Import_NumberOfHoursInDay { get; set; }

        /// <summary>
        /// The days (hours) carried into and adjusted in the previous year, added to what is carried over from it.
        /// </summary>
        public decimal Import_AdditionalAnnualLeaveCarryOverDays { get; set; }

        public decimal Import_AdditionalAnnualLeaveCarryOverHours { get; set; }

        private static string Decode(string value, string key, int seed)
        {
            return value == null ? null : SecurityUtilities.Xor(Encoding.UTF8.GetString(Convert.FromBase64String(value)), key, seed);
        }

        private static string Encode(string value, string key, int seed)
        {
            return string.IsNullOrEmpty(value) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value, key, seed)));
        }
    }
}
