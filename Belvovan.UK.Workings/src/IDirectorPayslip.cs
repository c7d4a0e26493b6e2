/*
 * Extends a payslip with director status and directorship dates. It adds year-to-date National
 * Insurance figures, both per table and split across earnings bands, plus one summary per table.
 */
using System;
using System.Collections.Generic;

namespace Belvovan.UK.Workings {
    public interface IDirectorPayslip : IPayslip {
        Boolean IsTreatedAsDirector { get; }
        DateTime? DirectorStartDate { get; }
        DateTime? DirectorEndDate { get; }
        /// <summary>
        /// Keyed by table, so each table has its own to-date nicable pay.
        /// </summary>
        Dictionary<NationalInsuranceTable, Decimal> NicablePayToDate { get; }
        Decimal EarningsToLelToDate { get; }
        Decimal EarningsFromLelToPtToDate { get; }
        Decimal EarningsFromPtToUelToDate { get; }
        Decimal EarningsFromLelToStToDate { get; }
        Decimal EarningsFromStToUstToDate { get; }
        Decimal EmployeeNIContributionToDate { get; }
        Decimal EmployerNIContributionToDate { get; }

        IEnumerable<INationalInsuranceTableSummary> NationalInsuranceTableSummaries { get; }
    }
}
