using System.Collections.Generic;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The employer annual return (P35) of the tax year as Employer.GetP35 works it out, read by its
    /// print template's field map (P35Document counts the rows of Employees) and by the end-of-year
    /// message: the employer, one row per employee a P14 is made for, and the year's National
    /// Insurance, statutory payments recovered, tax, student loan and CIS totals.
    /// </summary>
    public class P35
    {
        public int TaxYearEnding { get; set; }

        public string EmployerName { get; set; }

        public string EmployerPayeOfficeNumber { get; set; }

        public string EmployerPayeReferenceNumber { get; set; }

        public string EmployerContractedOutNumber { get; set; }

        /// <summary>
        /// Name, NationalInsuranceNumber, TotalNICs and Tax of each employee.
        /// </summary>
        public List<Dictionary<string, object>> Employees { get; set; }

        public decimal TotalNic { get; set; }

        /// <summary>
        /// Funding received from HMRC to pay the statutory payments.
        /// </summary>
        public decimal StatutoryPaymentsFunding { get; set; }

        public decimal Smp { get; set; }

        public decimal SmpCompensation { get; set; }

        public decimal Ospp { get; set; }

        public decimal OsppCompensation { get; set; }

        /// <summary>
        /// The box of Additional Statutory Paternity Pay, which Statutory Shared Parental Pay replaced.
        /// </summary>
        public decimal Aspp { get; set; }

        public decimal AsppCompensation { get; set; }

        public decimal Sap { get; set; }

        public decimal SapCompensation { get; set; }

        public decimal P14Tax { get; set; }

        /// <summary>
        /// Funding received from HMRC to pay tax refunds.
        /// </summary>
        public decimal TaxAdvance { get; set; }

        public decimal TotalTax => P14Tax + TaxAdvance;

        public decimal StudentLoan { get; set; }

        /// <summary>
        /// Tax deducted from the subcontractors paid.
        /// </summary>
        public decimal SubcontractorTax { get; set; }

        public decimal TotalPaid { get; set; }

        /// <summary>
        /// CIS deductions suffered by the employer as a subcontractor.
        /// </summary>
        public decimal CisDeductions { get; set; }

        public decimal TotalTaxAndNic => TotalNic + TotalTax;

        public decimal TotalNicsTaxAndStudentLoan => TotalTaxAndNic + StudentLoan;

        public decimal NetStatutoryPaymentsRecovered => Smp + SmpCompensation + Ospp + OsppCompensation + Aspp + AsppCompensation + Sap + SapCompensation - StatutoryPaymentsFunding;

        public decimal CombinedLessStatutoryRecovered => TotalNicsTaxAndStudentLoan - NetStatutoryPaymentsRecovered;

        public decimal TotalPayable => CombinedLessStatutoryRecovered + SubcontractorTax;

        public decimal TotalRemainingToPay => TotalPayable - TotalPaid;

        public decimal TotalAfterCisDeductions => TotalRemainingToPay - CisDeductions;
    }
}
