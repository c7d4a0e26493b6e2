/*
 * Band earnings and contributions for one National Insurance table. The table is read-only and the
 * figures are writable; the interface also carries an Order value and a Delete operation.
 */
using System;

namespace Belvovan.UK.Workings {
    public interface INationalInsuranceTableSummary {
        NationalInsuranceTable NationalInsuranceTable { get; }
        Decimal EarningsToLel { get; set; }
        Decimal EarningsFromLelToPt { get; set; }
        Decimal EarningsFromPtToUel { get; set; }
        Decimal EarningsFromLelToSt { get; set; }
        Decimal EarningsFromStToUst { get; set; }
        Decimal EmployeeContribution { get; set; }
        Decimal EmployerContribution { get; set; }
        Int32 Order { get; set; }

        void Delete();
    }
}
