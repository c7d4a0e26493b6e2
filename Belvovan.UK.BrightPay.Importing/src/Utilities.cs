/*
 * Holds two fixed, ordered lists of field names for CSV payroll import, one for each of two
 * layouts. Each list names 59 fields, and the two differ only in where two cumulative pay fields
 * sit. The class has no behaviour of its own, so callers read the arrays directly.
 */
using System;

namespace Belvovan.UK.BrightPay.Importing
{
    /// <summary>
    /// Static holder only. Both arrays are public, non-readonly fields, so any code can replace an
    /// array or overwrite an entry, and every other reader then sees that change.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Order is part of the data: index 0 is FpsPayrollId, index 40 is JobTitle, index 41 is
        /// StartingCumulativeTaxablePay, index 46 is StartingCumulativePensionablePay and index 58
        /// is StartingCumulativePostgraduateLoanDeduction.
        /// </summary>
        public static String[] IrisCsvImportFieldNames = new String[] { "FpsPayrollId", "Title", "Name", "MiddleName", "Surname", "AddressLine1", "AddressLine2", "AddressLine3", "AddressLine4", "Postcode", "Country", "Gender", "DateOfBirth", "PassportNumber", "MaritalStatus", "Import_EmailAddress", "DocumentPassword", "Import_PhoneNumber", "StartDate", "PreviousEmploymentCumulativePay", "PreviousEmploymentCumulativeTax", "LeaveDate", "PeriodTypeId", "PeriodRate", "HourlyRate", "PaymentMethod", "PaymentBankAccountName", "PaymentBankAccountNumber", "PaymentBankBranch", "PaymentBankName", "PaymentBankSortCode", "TaxCode", "IsPeriodOneBasis", "NationalInsuranceTable", "StudentLoanPlan", "StudentLoanStartDate", "StudentLoanStopDate", "NationalInsuranceNumber", "IsDirectorDuringYear", "HoldRTITypeCode", "JobTitle", "StartingCumulativeTaxablePay", "StartingCumulativeStatutorySickPay", "StartingCumulativeStatutoryMaternityPay", "StartingCumulativeStatutoryPaternityPay", "StartingCumulativeStatutoryAdoptionPay", "StartingCumulativePensionablePay", "StartingCumulativeFreePay", "Import_StartingCumulativeNicablePay", "Import_StartingCumulativeEarningsToLel", "Import_StartingCumulativeEarningsFromLelToPt", "Import_StartingCumulativeEarningsFromPtToUel", "Import_StartingCumulativeEarningsAboveUel", "Import_StartingCumulativeEmployeeContribution", "Import_StartingCumulativeEmployerContribution", "StartingCumulativeTax", "StartingCumulativeStudentLoanDeduction", "StartingCumulativeNetPay", "StartingCumulativePostgraduateLoanDeduction" };
        /// <summary>
        /// Holds the same 59 names as IrisCsvImportFieldNames except that indexes 41 and 46 are
        /// swapped: here 41 is StartingCumulativePensionablePay and 46 is
        /// StartingCumulativeTaxablePay. The lists are separate arrays, so a name added to only one
        /// of them puts every later position out of step with the other list.
        /// </summary>
        public static String[] IrisBureauCsvImportFieldNames = new String[] { "FpsPayrollId", "Title", "Name", "MiddleName", "Surname", "AddressLine1", "AddressLine2", "AddressLine3", "AddressLine4", "Postcode", "Country", "Gender", "DateOfBirth", "PassportNumber", "MaritalStatus", "Import_EmailAddress", "DocumentPassword", "Import_PhoneNumber", "StartDate", "PreviousEmploymentCumulativePay", "PreviousEmploymentCumulativeTax", "LeaveDate", "PeriodTypeId", "PeriodRate", "HourlyRate", "PaymentMethod", "PaymentBankAccountName", "PaymentBankAccountNumber", "PaymentBankBranch", "PaymentBankName", "PaymentBankSortCode", "TaxCode", "IsPeriodOneBasis", "NationalInsuranceTable", "StudentLoanPlan", "StudentLoanStartDate", "StudentLoanStopDate", "NationalInsuranceNumber", "IsDirectorDuringYear", "HoldRTITypeCode", "JobTitle", "StartingCumulativePensionablePay", "StartingCumulativeStatutorySickPay", "StartingCumulativeStatutoryMaternityPay", "StartingCumulativeStatutoryPaternityPay", "StartingCumulativeStatutoryAdoptionPay", "StartingCumulativeTaxablePay", "StartingCumulativeFreePay", "Import_StartingCumulativeNicablePay", "Import_StartingCumulativeEarningsToLel", "Import_StartingCumulativeEarningsFromLelToPt", "Import_StartingCumulativeEarningsFromPtToUel", "Import_StartingCumulativeEarningsAboveUel", "Import_StartingCumulativeEmployeeContribution", "Import_StartingCumulativeEmployerContribution", "StartingCumulativeTax", "StartingCumulativeStudentLoanDeduction", "StartingCumulativeNetPay", "StartingCumulativePostgraduateLoanDeduction" };
    }
}
