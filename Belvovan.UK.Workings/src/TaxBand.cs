using Belvovan.Utilities;

namespace Belvovan.UK.Workings {
    /// <summary>
    /// A mutable struct holding one tax band's limits and rate; assignments copy it.
    /// </summary>
    public struct TaxBand {
        public decimal LowerLimit { get; set; }
        public decimal UpperLimit { get; set; }
        public decimal Rate { get; set; }
    }
}
