using System;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Employee
    {
        /// <summary>
        /// Called on each employee an importer read from another payroll's data, once its imported fields are complete.
        /// </summary>
        public void OnImportFromExternalSource()
        {
            if (string.IsNullOrEmpty(Name) || string.IsNullOrEmpty(Surname))
            {
                throw new Exception("Failed to read employee data.");
            }

            OnImport();
        }

        /// <summary>
        /// Called on each employee brought across from the previous year's BrightPay data file, after all its data is imported.
        /// </summary>
        public void OnImportFromBrightPayPreviousYear()
        {
            OnImport();
        }

        private void OnImport()
        {
            Name = Name.ToNameCase();
            Surname = Surname.ToNameCase();

            AddressLine1 = AddressLine1.ToNameCase();
            AddressLine2 = AddressLine2.ToNameCase();
            AddressLine3 = AddressLine3.ToNameCase();
            AddressLine4 = AddressLine4.ToNameCase();

            // Dates in or before 1900 are placeholders from the source and are cleared.
            if (DateOfBirth != null && DateOfBirth.Value.Year <= 1900)
            {
                DateOfBirth = null;
            }

            if (StartDate != null && StartDate.Value.Year <= 1900)
            {
                StartDate = null;
            }

            if (LeaveDate != null && LeaveDate.Value.Year <= 1900)
            {
                LeaveDate = null;
            }

            // Runs after the date clean-up so the starter status uses the cleared start date.
            UpdateIsStarter();
        }
    }
}
