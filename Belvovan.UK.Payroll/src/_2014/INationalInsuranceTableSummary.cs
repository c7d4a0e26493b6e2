/*
 * Holds one table's earnings in five settable bands, with employee and employer contributions, an
 * Order number and a Delete method that implementers supply.
 */
namespace Belvovan.UK.Payroll._2014
{
    public interface INationalInsuranceTableSummary
    {
        #region " Properties "

        /// <summary>
        /// Getter only, so a summary stays bound to one table.
        /// </summary>
        NationalInsuranceTable NationalInsuranceTable { get; }

        decimal EarningsToLel { get; set; }

        decimal EarningsFromLelToSt { get; set; }

        decimal EarningsFromStToPt { get; set; }

        decimal EarningsFromPtToUap { get; set; }

        decimal EarningsFromUapToUel { get; set; }

        decimal EmployeeContribution { get; set; }

        decimal EmployerContribution { get; set; }

        int Order { get; set; }

        #endregion

        #region " Methods "

        void Delete();

        #endregion
    }
}
