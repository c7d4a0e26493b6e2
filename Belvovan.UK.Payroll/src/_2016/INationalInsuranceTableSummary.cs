/*
 * One table's settable band earnings, split at Lel, Pt, St and Uel, with employee and employer
 * contributions, an Order number and a Delete method that implementers supply.
 */
namespace Belvovan.UK.Payroll._2016
{
    public interface INationalInsuranceTableSummary
    {
        #region " Properties "

        NationalInsuranceTable NationalInsuranceTable { get; }

        decimal EarningsToLel { get; set; }

        decimal EarningsFromLelToPt { get; set; }

        decimal EarningsFromPtToSt { get; set; }

        decimal EarningsFromStToUel { get; set; }

        decimal EmployeeContribution { get; set; }

        decimal EmployerContribution { get; set; }

        int Order { get; set; }

        #endregion

        #region " Methods "

        void Delete();

        #endregion
    }
}
