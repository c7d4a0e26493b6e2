/*
 * Plain data holder for one NI earnings band: its lower and upper limits, plus employee and
 * employer contribution and rebate rates, each keyed by NI table.
 */
namespace Belvovan.UK.Payroll._2014 {
  using System.Collections.Generic;

  internal class NicBand {

    public decimal LowerLimit;

    public decimal UpperLimit;

    public Dictionary<NationalInsuranceTable, decimal> EmployeeContributionRates;

    public Dictionary<NationalInsuranceTable, decimal> EmployeeRebateRates;

    public Dictionary<NationalInsuranceTable, decimal> EmployerContributionRates;

    public Dictionary<NationalInsuranceTable, decimal> EmployerRebateRates;

  }

}
