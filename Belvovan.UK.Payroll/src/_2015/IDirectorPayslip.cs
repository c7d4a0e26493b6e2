/*
 * Extends the payslip contract with read-only director data: director status, optional start and
 * end dates, and to-date nicable pay per table. It also holds to-date earnings in bands split at
 * Lel, Pt, St, Uap and Uel, to-date contributions and per-table summaries.
 */
namespace Belvovan.UK.Payroll._2015
{
    using System;
    using System.Collections.Generic;

    public interface IDirectorPayslip : IPayslip
    {
        #region " Properties "

        bool IsTreatedAsDirector { get; }

        DateTime? DirectorStartDate { get; }

        DateTime? DirectorEndDate { get; }

        Dictionary<NationalInsuranceTable, decimal> NicablePayToDate { get; }

        decimal EarningsToLelToDate { get; }

        decimal EarningsFromLelToPtToDate { get; }

        decimal EarningsFromPtToStToDate { get; }

        decimal EarningsFromStToUapToDate { get; }

        decimal EarningsFromUapToUelToDate { get; }

        decimal EmployeeNIContributionToDate { get; }

        decimal EmployerNIContributionToDate { get; }

        IEnumerable<INationalInsuranceTableSummary> NationalInsuranceTableSummaries { get; }

        #endregion
    }
}
