/*
 * One table's settable earnings, split at Lel, Pt, St, Uap and Uel, with employee and employer
 * contributions. It also carries a settable Order number and a Delete method that implementers
 * supply.
 */
namespace Belvovan.UK.Payroll._2015
{
    public interface INationalInsuranceTableSummary
    {
        #region " Properties "

        NationalInsuranceTable NationalInsuranceTable { get; }

        decimal EarningsToLel { get; set; }

        decimal EarningsFromLelToPt { get; set; }

        decimal EarningsFromPtToSt { get; set; }

        decimal EarningsFromStToUap { get; set; }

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
