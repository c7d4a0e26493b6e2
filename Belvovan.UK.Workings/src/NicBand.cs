using System.Collections.Generic;

namespace Belvovan.UK.Workings {
    /// <summary>
    /// An earnings band: its lower and upper limits, with contribution rates keyed by table.
    /// </summary>
    internal class NicBand {
        public decimal LowerLimit;
        public decimal UpperLimit;
        public Dictionary<NationalInsuranceTable, decimal> ContributionRates;
    }
}
