/*
 * Extends the payslip contract with read-only director data: director status, optional start and
 * end dates, to-date nicable pay per table, to-date contributions and per-table summaries. To-date
 * earnings fall into four bands, with St to Uel held as one band.
 */
namespace Belvovan.UK.Payroll._2016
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

        decimal EarningsFromStToUelToDate { get; }

        decimal EmployeeNIContributionToDate { get; }

        decimal EmployerNIContributionToDate { get; }

        IEnumerable<INationalInsuranceTableSummary> NationalInsuranceTableSummaries { get; }

        #endregion
    }
}
