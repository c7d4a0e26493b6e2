/*
 * Extends the payslip contract with read-only director data: director status, optional start and
 * end dates, to-date band earnings, to-date contributions and per-table summaries. Its to-date
 * figures keep Lel to Pt as one band.
 */
using System;
using System.Collections.Generic;

namespace Belvovan.UK.Payroll._2014
{
    public interface IDirectorPayslip : IPayslip
    {
        #region " Properties "

        bool IsTreatedAsDirector { get; }

        DateTime? DirectorStartDate { get; }

        DateTime? DirectorEndDate { get; }

        /// <summary>
        /// Keyed by table, so each table holds a single to-date total.
        /// </summary>
        Dictionary<NationalInsuranceTable, decimal> NicablePayToDate { get; }

        decimal EarningsToLelToDate { get; }

        decimal EarningsFromLelToPtToDate { get; }

        decimal EarningsFromPtToUapToDate { get; }

        decimal EarningsFromUapToUelToDate { get; }

        decimal EmployeeNIContributionToDate { get; }

        decimal EmployerNIContributionToDate { get; }

        IEnumerable<INationalInsuranceTableSummary> NationalInsuranceTableSummaries { get; }

        #endregion
    }
}
