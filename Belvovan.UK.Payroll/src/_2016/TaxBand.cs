namespace Belvovan.UK.Payroll._2016
{
    /// <summary>
    /// Represents a band of tax in the calcualiton context.
    /// </summary>
    public struct TaxBand
    {
        /// <summary>
        /// Gets or sets the lower limit for this band.
        /// </summary>
        public decimal LowerLimit { get; set; }

        /// <summary>
        /// Gets or sets the Upper limit for this band.
        /// </summary>
        public decimal UpperLimit { get; set; }

        /// <summary>
        /// Gets or sets the rate for this band.
        /// </summary>
        public decimal Rate { get; set; }
    }
}
